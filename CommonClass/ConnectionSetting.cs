/*
 * Builds a black group box of connection and settings controls inside the supplied panel: a COM
 * port label, a baud drop-down, and five buttons. No event handlers are attached here; callers
 * reach the controls through the public fields.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.CSharp;
using System.ComponentModel;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
namespace CommonClass;
public class ConnectionSetting
{
    private IContainer? components;

    private ComponentResourceManager? resources;

    private Panel? panel;

    public GroupBox? groupBox1;

    public Label? ComPort;

    public ComboBox? Baud;

    public Button? GetSetVFD;

    public Button? DowSetToVFD;

    public Button? LoadSetFile;

    public Button? SaveSetFile;

    public Button? SetAllDef;

    public ConnectionSetting(Panel PANEL, ComponentResourceManager FormResources)
    {
        this.resources = FormResources;
        // InitializeComponent adds the group box to this panel, so the panel must be set first.
        this.panel = PANEL;
        this.InitializeComponent();
    }

    public void InitializeComponent()
    {
        this.components = new Container();
        this.groupBox1 = new GroupBox();
        this.groupBox1.Anchor = AnchorStyles.None;
        this.groupBox1.BackColor = System.Drawing.Color.Black;
        this.groupBox1.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold);
        this.groupBox1.ForeColor = System.Drawing.Color.White;
        this.groupBox1.Location = new System.Drawing.Point(1, 0);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(772, 78);
        this.groupBox1.TabStop = false;
        this.ComPort = new Label();
        this.ComPort.BorderStyle = BorderStyle.FixedSingle;
        this.ComPort.Font = new System.Drawing.Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ComPort.Location = new System.Drawing.Point(6, 21);
        this.ComPort.Name = "ComPort";
        this.ComPort.Size = new System.Drawing.Size(100, 23);
        this.ComPort.Text = "COM";
        this.ComPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Baud = new ComboBox();
        this.Baud.DropDownStyle = ComboBoxStyle.DropDownList;
        this.Baud.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold);
        this.Baud.ForeColor = System.Drawing.Color.Black;
        this.Baud.FormattingEnabled = true;
        this.Baud.Location = new System.Drawing.Point(6, 47);
        this.Baud.Name = "Baud";
        this.Baud.Size = new System.Drawing.Size(100, 26);
        this.Baud.TabIndex = 0;
        this.GetSetVFD = new Button();
        this.GetSetVFD.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold);
        this.GetSetVFD.ForeColor = System.Drawing.Color.Black;
        this.GetSetVFD.ImeMode = ImeMode.NoControl;
        this.GetSetVFD.Location = new System.Drawing.Point(127, 21);
        this.GetSetVFD.Name = "GetSetVFD";
        this.GetSetVFD.Size = new System.Drawing.Size(144, 46);
        this.GetSetVFD.TabIndex = 1;
        this.GetSetVFD.Text = "Obtain Setting from Display";
        this.GetSetVFD.UseVisualStyleBackColor = true;
        this.DowSetToVFD = new Button();
        this.DowSetToVFD.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold);
        this.DowSetToVFD.ForeColor = System.Drawing.Color.Black;
        this.DowSetToVFD.ImeMode = ImeMode.NoControl;
        this.DowSetToVFD.Location = new System.Drawing.Point(275, 21);
        this.DowSetToVFD.Name = "DowSetToVFD";
        this.DowSetToVFD.Size = new System.Drawing.Size(144, 46);
        this.DowSetToVFD.TabIndex = 2;
        this.DowSetToVFD.Text = "Download Setting to Display";
        this.DowSetToVFD.UseVisualStyleBackColor = true;
        this.LoadSetFile = new Button();
        this.LoadSetFile.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold);
        this.LoadSetFile.ForeColor = System.Drawing.Color.Black;
        this.LoadSetFile.ImeMode = ImeMode.NoControl;
        this.LoadSetFile.Location = new System.Drawing.Point(431, 21);
        this.LoadSetFile.Name = "LoadSetFile";
        this.LoadSetFile.Size = new System.Drawing.Size(93, 46);
        this.LoadSetFile.TabIndex = 3;
        this.LoadSetFile.Text = "Load Setting File";
        this.LoadSetFile.UseVisualStyleBackColor = true;
        this.SaveSetFile = new Button();
        this.SaveSetFile.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold);
        this.SaveSetFile.ForeColor = System.Drawing.Color.Black;
        this.SaveSetFile.ImeMode = ImeMode.NoControl;
        this.SaveSetFile.Location = new System.Drawing.Point(528, 21);
        this.SaveSetFile.Name = "SaveSetFile";
        this.SaveSetFile.Size = new System.Drawing.Size(93, 46);
        this.SaveSetFile.TabIndex = 4;
        this.SaveSetFile.Text = "Save Setting File";
        this.SaveSetFile.UseVisualStyleBackColor = true;
        this.SetAllDef = new Button();
        this.SetAllDef.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold);
        this.SetAllDef.ForeColor = System.Drawing.Color.Black;
        this.SetAllDef.ImeMode = ImeMode.NoControl;
        this.SetAllDef.Location = new System.Drawing.Point(633, 21);
        this.SetAllDef.Name = "SetAllDef";
        this.SetAllDef.Size = new System.Drawing.Size(128, 46);
        this.SetAllDef.TabIndex = 5;
        this.SetAllDef.Text = "Default Setting";
        this.SetAllDef.UseVisualStyleBackColor = true;
        this.panel.Controls.Add(this.groupBox1);
        this.groupBox1.Controls.Add(this.ComPort);
        this.groupBox1.Controls.Add(this.Baud);
        this.groupBox1.Controls.Add(this.GetSetVFD);
        this.groupBox1.Controls.Add(this.DowSetToVFD);
        this.groupBox1.Controls.Add(this.LoadSetFile);
        this.groupBox1.Controls.Add(this.SaveSetFile);
        this.groupBox1.Controls.Add(this.SetAllDef);
        this.Baud.Items.Add("9600,n,8,1");
        this.Baud.Items.Add("19200,n,8,1");
    }
}
