/*
 * Builds a custom title bar and close button onto a given form. Title_MouseDown records a drag
 * flag at offset 0 and the press point at offsets 4 and 8 of a block of unmanaged memory. While
 * that flag is nonzero, Title_MouseMove shifts the form by the pointer's distance from that point,
 * and Title_MouseUp clears the flag. The close button swaps among three image list entries as the
 * mouse enters, presses and leaves, and on release asks Yes/No before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.CSharp;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
namespace CommonClass;
public class CloseForm
{
    private IContainer? components;

    private ComponentResourceManager? resources;

    private Form? Form;

    private unsafe MoveForm* MoveFormCtrl;

    public ImageList? imageList;

    public PictureBox? Cls;

    public PictureBox? pictureBox1;

    public unsafe CloseForm(Form FORM, ComponentResourceManager FormResources)
    {
        this.resources = FormResources;
        this.Form = FORM;
        // The block is sized to MoveForm and released only by the finalizer, so its lifetime
        // follows this object's garbage collection.
        this.MoveFormCtrl = (MoveForm*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(MoveForm));
        *(sbyte*)this.MoveFormCtrl = 0;
        this.InitializeComponent();
    }

    unsafe ~CloseForm()
    {
        System.Runtime.InteropServices.Marshal.FreeHGlobal((nint)this.MoveFormCtrl);
    }

    public void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.imageList = new ImageList(this.components);
        this.imageList.ImageStream = (ImageListStreamer)this.resources.GetObject("imageList2.ImageStream");
        this.imageList.TransparentColor = Color.FromArgb(8, 0, 8);
        this.imageList.Images.SetKeyName(0, "ItemX_1.bmp");
        this.imageList.Images.SetKeyName(1, "ItemX_2.bmp");
        this.imageList.Images.SetKeyName(2, "ItemX_3.bmp");
        this.Cls = new PictureBox();
        this.Cls.Image = this.imageList.Images[1];
        this.Cls.Location = new System.Drawing.Point(745, 6);
        this.Cls.Name = "Cls";
        this.Cls.Size = new System.Drawing.Size(17, 16);
        this.Cls.TabStop = false;
        this.Cls.MouseLeave += Close_MouseLeave;
        this.Cls.MouseDown += Close_MouseDown;
        this.Cls.MouseEnter += Close_MouseEnter;
        this.Cls.MouseUp += Close_MouseUp;
        this.pictureBox1 = new PictureBox();
        this.pictureBox1.Image = (Image)this.resources.GetObject("pictureBox1.Image");
        this.pictureBox1.Location = new System.Drawing.Point(0, 0);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(774, 30);
        this.pictureBox1.TabStop = false;
        this.pictureBox1.MouseMove += Title_MouseMove;
        this.pictureBox1.MouseDown += Title_MouseDown;
        this.pictureBox1.MouseUp += Title_MouseUp;
        this.Form.Controls.Add(this.Cls);
        this.Form.Controls.Add(this.pictureBox1);
    }

    public unsafe void Title_MouseDown(object? sender, MouseEventArgs e)
    {
        *(sbyte*)this.MoveFormCtrl = 1;
        *(int*)((nint)this.MoveFormCtrl + 4) = e.X;
        *(int*)((nint)this.MoveFormCtrl + 8) = e.Y;
    }

    public unsafe void Title_MouseMove(object? sender, MouseEventArgs e)
    {
        // Because the form moves along with the pointer, each move is measured from the same grab
        // point; for example, pressing at X=10 and moving to X=15 shifts Left by 5.
        if (*(byte*)this.MoveFormCtrl != 0)
        {
            this.Form.Left += e.X - *(int*)((nint)this.MoveFormCtrl + 4);
            this.Form.Top += e.Y - *(int*)((nint)this.MoveFormCtrl + 8);
        }
    }

    public unsafe void Title_MouseUp(object? sender, MouseEventArgs e)
    {
        *(sbyte*)this.MoveFormCtrl = 0;
    }

    private void Close_MouseEnter(object? sender, EventArgs e)
    {
        // Image index 0 is hover, 1 is the normal image set at startup, and 2 is pressed.
        this.Cls.Image = this.imageList.Images[0];
    }

    private void Close_MouseLeave(object? sender, EventArgs e)
    {
        this.Cls.Image = this.imageList.Images[1];
    }

    private void Close_MouseDown(object? sender, MouseEventArgs e)
    {
        this.Cls.Image = this.imageList.Images[2];
    }

    private void Close_MouseUp(object? sender, MouseEventArgs e)
    {
        // The default button is No (Button2); any result other than No closes the form.
        if (MessageBox.Show("Exit IXVEVO VFD Display Now?", "IXVEVO VFD Display", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.No)
        {
            this.Form.Close();
        }
    }
}
