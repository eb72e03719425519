/*
 * Builds the basic-settings tab and adds it to the given tab control. The tab holds the code page,
 * firmware, standby and two welcome-line fields and a Reload button. The compound word box and its
 * label are created hidden, and Ifont starts with no items.
 */
namespace HP_LCM940BASESet
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    public class LCM940BASESet
    {
        private IContainer components;
        private ComponentResourceManager resources;
        private TabControl tabControl;
        private TabPage tabPage1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        public ComboBox Ifont;
        public ComboBox CompoundWord;
        public ComboBox standbymode;
        public Label Firmversion;
        public TextBox Line1_String;
        public TextBox Line2_String;
        public Button Reload;

        /// <summary>
        /// The page is built at once, so its controls exist as soon as this returns.
        /// </summary>
        public LCM940BASESet(TabControl TABCTRL, ComponentResourceManager FormResources)
        {
            resources = FormResources;
            tabControl = TABCTRL;
            InitializeComponent();
        }
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            tabPage1 = new System.Windows.Forms.TabPage();
            tabPage1.Font = new Font("Arial", 9f);
            tabPage1.Location = new System.Drawing.Point(4, 4);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new System.Drawing.Size(768, 399);
            tabPage1.Text = "tabPage1";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1 = new System.Windows.Forms.Label();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 15);
            this.label1.Text = "Codepage:";
            // 
            // label2
            // 
            this.label2 = new System.Windows.Forms.Label();
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(334, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 15);
            this.label2.Text = "Compound Word:";
            this.label2.Visible = false;
            // 
            // label3
            // 
            this.label3 = new System.Windows.Forms.Label();
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(550, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 15);
            this.label3.Text = "Firmware Version:";
            // 
            // label4
            // 
            this.label4 = new System.Windows.Forms.Label();
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 15);
            this.label4.Text = "Standby Mode:";
            // 
            // label5
            // 
            this.label5 = new System.Windows.Forms.Label();
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 115);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 15);
            this.label5.Text = "Welcome Message Line 1:";
            // 
            // label6
            // 
            this.label6 = new System.Windows.Forms.Label();
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 170);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 15);
            this.label6.Text = "Welcome Message Line 2:";
            //
            // Ifont
            //
            this.Ifont = new System.Windows.Forms.ComboBox();
            this.Ifont.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Ifont.Location = new System.Drawing.Point(6, 23);
            this.Ifont.Name = "Ifont";
            this.Ifont.Size = new System.Drawing.Size(300, 23);
            //
            // CompoundWord
            //
            this.CompoundWord = new System.Windows.Forms.ComboBox();
            this.CompoundWord.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CompoundWord.Location = new System.Drawing.Point(336, 23);
            this.CompoundWord.Name = "CompoundWord";
            this.CompoundWord.Size = new System.Drawing.Size(186, 23);
            this.CompoundWord.Visible = false;
            //
            // Firmversion
            //
            this.Firmversion = new System.Windows.Forms.Label();
            this.Firmversion.BorderStyle = BorderStyle.FixedSingle;
            this.Firmversion.Location = new System.Drawing.Point(550, 23);
            this.Firmversion.Name = "Firmversion";
            this.Firmversion.Size = new System.Drawing.Size(130, 23);
            this.Firmversion.Text = "";
            //
            // standbymode
            //
            this.standbymode = new System.Windows.Forms.ComboBox();
            this.standbymode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.standbymode.Location = new System.Drawing.Point(6, 78);
            this.standbymode.Name = "standbymode";
            this.standbymode.Size = new System.Drawing.Size(186, 23);
            //
            // Line1_String
            //
            this.Line1_String = new System.Windows.Forms.TextBox();
            this.Line1_String.Location = new Point(6, 133);
            this.Line1_String.Name = "Line1_String";
            this.Line1_String.Size = new Size(557, 22);
            //
            // Line2_String
            //
            this.Line2_String = new System.Windows.Forms.TextBox();
            this.Line2_String.Location = new Point(6, 188);
            this.Line2_String.Name = "Line2_String";
            this.Line2_String.Size = new Size(557, 22);
            //
            // Reload;
            //
            this.Reload = new System.Windows.Forms.Button();
            this.Reload.Location = new Point(687, 23);
            this.Reload.Name = "Reload";
            this.Reload.Size = new Size(75, 23);
            this.Reload.Text = "Reload";
            this.Reload.UseVisualStyleBackColor = true;
            tabControl.Controls.Add(tabPage1);
            tabPage1.Controls.Add(this.label1);
            tabPage1.Controls.Add(this.label2);
            tabPage1.Controls.Add(this.label3);
            tabPage1.Controls.Add(this.label4);
            tabPage1.Controls.Add(this.label5);
            tabPage1.Controls.Add(this.label6);
            tabPage1.Controls.Add(this.Ifont);
            tabPage1.Controls.Add(this.CompoundWord);
            tabPage1.Controls.Add(this.Firmversion);
            tabPage1.Controls.Add(this.standbymode);
            tabPage1.Controls.Add(this.Line1_String);
            tabPage1.Controls.Add(this.Line2_String);
            tabPage1.Controls.Add(this.Reload);

            //For CompoundWord
            CompoundWord.Items.Add("Disable");
            CompoundWord.Items.Add("Traditional Chinese");
            CompoundWord.Items.Add("Simple Chinese");
            CompoundWord.Items.Add("Korean");
            CompoundWord.Items.Add("Japanese");

            //For standby mode
            standbymode.Items.Add("Off");
            standbymode.Items.Add("On");
        }
    }
}
