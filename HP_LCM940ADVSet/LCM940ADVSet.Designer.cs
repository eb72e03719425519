namespace HP_LCM940ADVSet
{
    using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.IO;
	public partial class LCM940ADVSet
    {
        public Label DownStateLabel;
		private IContainer components;
		private ComponentResourceManager resources;
		private TabControl tabControl;
        private String TempStringData;
		public string FontPath;
        public string FirmPath;
		private TabPage tabPage1;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
		private Label label9;
		private Label InterCharacterLabel;
		public ComboBox Command;
		public ComboBox BaudRate;
		public ComboBox standby;
		public ComboBox Passthru;
		public ComboBox InterCharacterCombo;
        public Panel Codepage_panel;
		public bool CompoundTCflag;
		public bool CompoundSCflag;
		public bool CompoundKoflag;
		public bool CompoundJpflag;
		private Label label11;
		public TextBox SendCMD;
        public Button Reload;
		public Button AddItem;
        public Button DownToDP;
        public Button DownUniC;
        public Label FUFilepath;
        public Button InsFonFil;
        public Button DowFN;
        public Button Send;
        public ProgressBar FUprogressBar;

		public ComboBox[] CodepageID;
		public TextBox[] CodepageName1;
		public TextBox[] CodepageName2;
		public Label[] FileName;
		public Button[] DeleteButton;

        private Displaymodule.LCM960Display LM940device;

        public LCM940ADVSet(Displaymodule.LCM960Display device, TabControl TABCTRL, ComponentResourceManager FormResources)
        {
            resources = FormResources;
            tabControl = TABCTRL;
            LM940device = device;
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
            this.label1.Text = "Command Setting:";           
			// 
            // label2
            // 
            this.label2 = new System.Windows.Forms.Label();
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(166, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 15);
            this.label2.Text = "Baud Rate Setting:";            
			// 
            // label3
            // 
            this.label3 = new System.Windows.Forms.Label();
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(334, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(190, 15);
            this.label3.Text = "Time To enter Screensaver Mode:";    
			// 
            // InterCharacterLabel
            // 
            this.InterCharacterLabel = new System.Windows.Forms.Label(); 
            this.InterCharacterLabel.AutoSize = true;
            this.InterCharacterLabel.Location = new System.Drawing.Point(550, 5);
            this.InterCharacterLabel.Name = "InterCharacterLabel";
            this.InterCharacterLabel.Size = new System.Drawing.Size(190, 15);
            this.InterCharacterLabel.Text = "International Character:";
			this.InterCharacterLabel.Visible = false;
			// 
            // label4
            // 
            this.label4 = new System.Windows.Forms.Label();
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 12);
            this.label4.Text = "Font Update";             
			// 
            // label6
            // 
            this.label6 = new System.Windows.Forms.Label();
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(26, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 12);
            this.label6.Text = "Country";
			this.label6.Visible = false;
            // 
            // label7
            // 
            this.label7 = new System.Windows.Forms.Label();
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(140, 72);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 12);
            this.label7.Text = "Codepage";            
			// 
            // label9
            // 
            this.label9 = new System.Windows.Forms.Label();
            this.label9.AutoSize = true;
            this.label9.Location =  new System.Drawing.Point(5,  270);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 12);
            this.label9.Text = "Compound Word";
			this.label9.Visible = false;
			// 
            // label11
            // 
            this.label11 = new System.Windows.Forms.Label();
			this.label11.Font = new Font("Arial", 8f);
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(5, 354);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 12);
            this.label11.Text = "Send Command";           
			// 
            // FUFilepath
            // 
            this.FUFilepath = new System.Windows.Forms.Label();
            this.FUFilepath.AutoSize = true;
            this.FUFilepath.Location = new System.Drawing.Point(112, 270);
            this.FUFilepath.Name = "FUFilepath";
            this.FUFilepath.Size = new System.Drawing.Size(54, 12);
            this.FUFilepath.Text = "File path : ";
			this.FUFilepath.Visible = false;
			//
			// Command
			//
			this.Command = new System.Windows.Forms.ComboBox();
			this.Command.DropDownStyle = ComboBoxStyle.DropDownList;
      		this.Command.Location = new System.Drawing.Point(6,23);
			this.Command.Name = "Command";
			this.Command.Size = new System.Drawing.Size(141, 23);
			//
			// BaudRate
			//
			this.BaudRate = new System.Windows.Forms.ComboBox();
			this.BaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
			this.BaudRate.Location = new System.Drawing.Point(167, 23);
			this.BaudRate.Name = "BaudRate";
			this.BaudRate.Size = new System.Drawing.Size(142, 23);
			//
			// standby
			//
			this.standby = new System.Windows.Forms.ComboBox();
			this.standby.DropDownStyle = ComboBoxStyle.DropDownList;
			this.standby.Location = new System.Drawing.Point(336, 23);
			this.standby.Name = "standby";
			this.standby.Size = new System.Drawing.Size(186, 23);
			//
			// InterCharacterCombo;
			//
			this.InterCharacterCombo = new System.Windows.Forms.ComboBox();
			this.InterCharacterCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.InterCharacterCombo.Location = new System.Drawing.Point(550, 23);
			this.InterCharacterCombo.Name = "InterCharacterCombo";
			this.InterCharacterCombo.Size = new System.Drawing.Size(186, 23);
			this.InterCharacterCombo.Visible = false;
			//
			// Passthru;
			//
			this.Passthru = new System.Windows.Forms.ComboBox();
			this.Passthru.DropDownStyle = ComboBoxStyle.DropDownList;
			this.Passthru.Location = new System.Drawing.Point(544, 26);
			this.Passthru.Name = "Passthru";
			this.Passthru.Size = new System.Drawing.Size(121, 20);
 			//
			// Codepage_panel
			//
			this.Codepage_panel = new System.Windows.Forms.Panel();
			this.Codepage_panel.BorderStyle = BorderStyle.Fixed3D;
			this.Codepage_panel.Location = new Point(7,87);
			this.Codepage_panel.Name = "Codepage_panel";
			this.Codepage_panel.Size = new Size(755,134);
			this.Codepage_panel.AutoScroll = true;
			//
			// SendCMD;
			//
			this.SendCMD = new System.Windows.Forms.TextBox();
			this.SendCMD.CharacterCasing = CharacterCasing.Upper;
			this.SendCMD.Location = new Point(87,351);
			this.SendCMD.Name = "SendCMD";
			this.SendCMD.Size = new Size(557,22);
            //
            // Reload;
            //
            this.Reload = new System.Windows.Forms.Button();
            this.Reload.Location = new Point(687, 61);
            this.Reload.Name = "Reload";
            this.Reload.Size = new Size(75, 23);
            this.Reload.Text = "Reload";
            this.Reload.UseVisualStyleBackColor = true;
			//
			// AddItem;
            //
            this.AddItem = new System.Windows.Forms.Button();
            this.AddItem.Location = new Point(520, 227);
            this.AddItem.Name = "AddItem";
            this.AddItem.Size = new Size(75, 23);
            this.AddItem.TabIndex = 96;
            this.AddItem.Text = "Add Item";
            this.AddItem.UseVisualStyleBackColor = true;
            this.AddItem.Click += new EventHandler(AddItem_Click);
            //
            // DownToDP;
            //
            this.DownToDP = new System.Windows.Forms.Button();
            this.DownToDP.Location = new Point(401, 300);
            this.DownToDP.Name = "DownToDP";
            this.DownToDP.Size = new Size(161, 23);
            this.DownToDP.Text = "Download Codepage";
            this.DownToDP.UseVisualStyleBackColor = true;
            // 
            // DownUniC;
            //
            this.DownUniC = new System.Windows.Forms.Button();
            this.DownUniC.Location = new Point(601, 300);
            this.DownUniC.Name = "DownUniC";
            this.DownUniC.Size = new Size(161, 23);
            this.DownUniC.Text = "Download Font";
            this.DownUniC.UseVisualStyleBackColor = true;
            // 
            // Download state
            // 
            this.DownStateLabel = new System.Windows.Forms.Label();
            this.DownStateLabel.AutoSize = true;
            this.DownStateLabel.Location = new System.Drawing.Point(10, 300);
            this.DownStateLabel.Name = "Download State";
            this.DownStateLabel.Size = new System.Drawing.Size(54, 12);
            this.DownStateLabel.Text = "";            
            // 
            // InsFonFil;
            // 
            this.InsFonFil = new System.Windows.Forms.Button();
            this.InsFonFil.Location = new Point(117, 300);
            this.InsFonFil.Name = "InsFonFil";
            this.InsFonFil.Size = new Size(161, 23);
            this.InsFonFil.Text = "Insert File";
            this.InsFonFil.UseVisualStyleBackColor = true;
            this.InsFonFil.Click += new EventHandler(InsFonFil_Click);
            this.InsFonFil.Visible = false;
            // 
            // DowFN;
            // 
            this.DowFN = new System.Windows.Forms.Button();
            this.DowFN.Location = new Point(312, 300);
            this.DowFN.Name = "DowFN";
            this.DowFN.Size = new Size(161, 23);
            this.DowFN.Text = "Download To Display";
            this.DowFN.UseVisualStyleBackColor = true;
            this.DowFN.Enabled = false;
            this.DowFN.Visible = false;
            //
            // Send
            //
            this.Send = new System.Windows.Forms.Button();
            this.Send.Location = new Point(652, 350);
            this.Send.Name = "Send";
            this.Send.Size = new Size(110, 22);
            this.Send.TabIndex = 89;
            this.Send.Text = "Send";
            this.Send.UseVisualStyleBackColor = true;
            //
            // FUprogressBar
            //
            this.FUprogressBar = new System.Windows.Forms.ProgressBar();
            this.FUprogressBar.ImeMode = ImeMode.NoControl;
            this.FUprogressBar.Location = new Point(6, 376);
            this.FUprogressBar.Name = "FUprogressBar";
            this.FUprogressBar.Size = new Size(759, 23);
            tabControl.Controls.Add(tabPage1);
            tabPage1.Controls.Add(this.label1);
            tabPage1.Controls.Add(this.label2);
            tabPage1.Controls.Add(this.label3);
            tabPage1.Controls.Add(this.label4);
            tabPage1.Controls.Add(this.label6);
            tabPage1.Controls.Add(this.label7);
            tabPage1.Controls.Add(this.label9);
            tabPage1.Controls.Add(this.InterCharacterLabel);
            tabPage1.Controls.Add(this.label11);
            tabPage1.Controls.Add(this.FUFilepath);
            tabPage1.Controls.Add(this.DownStateLabel);
            tabPage1.Controls.Add(this.Command);
            tabPage1.Controls.Add(this.BaudRate);
            tabPage1.Controls.Add(this.standby);
			tabPage1.Controls.Add(this.InterCharacterCombo);
            tabPage1.Controls.Add(this.Codepage_panel);
             tabPage1.Controls.Add(this.SendCMD);
             tabPage1.Controls.Add(this.Reload);
            tabPage1.Controls.Add(this.AddItem);
            tabPage1.Controls.Add(this.DownToDP);
            tabPage1.Controls.Add(this.DownUniC);
            tabPage1.Controls.Add(this.InsFonFil);
            tabPage1.Controls.Add(this.DowFN);
            tabPage1.Controls.Add(this.Send);
            tabPage1.Controls.Add(this.FUprogressBar);
			CodepageID = new ComboBox[128];
            CodepageName1 = new TextBox[128];
            CodepageName2 = new TextBox[128];
            DeleteButton = new Button[128];
			//For codepage panel 
			for(int i = 0,j = 5 ;j < 3845;j = j + 30,i++)
			{
				CodepageID[i] = new ComboBox();
				CodepageName1[i] = new TextBox();
				CodepageName2[i] = new TextBox();
				DeleteButton[i] = new Button();
				for(int k = 0; k <128; k++ )
					CodepageID[i].Items.Add(Convert.ToString(k));
				CodepageName1[i].Top = j;
				CodepageName1[i].Left = 10;
				CodepageName1[i].Width = 100;
				CodepageName1[i].BackColor = Color.FromArgb(192,255,255);
				CodepageName2[i].Top = j;
				CodepageName2[i].Left = 130;
				CodepageName2[i].Width = 100;
				CodepageName2[i].BackColor = Color.FromArgb(192,255,255);
				DeleteButton[i].Top = j;
				DeleteButton[i].Left = 260;
				DeleteButton[i].Width = 80;
				DeleteButton[i].Text = "Delete";
				DeleteButton[i].Tag = i;
				DeleteButton[i].Click += new EventHandler(DeleteButton_Click);
				
				Codepage_panel.Controls.Add(CodepageName1[i]);
				Codepage_panel.Controls.Add(CodepageName2[i]);
				if(i >46)
					Codepage_panel.Controls.Add(DeleteButton[i]);
			}
			
			//For Rom_product
			Command.Items.Add("LD540");
			Command.Items.Add("UTC-Standard");
			Command.Items.Add("UTC-Enchange");
			Command.Items.Add("AEDEX");
			Command.Items.Add("ADM788");
			Command.Items.Add("DSP800");
			Command.Items.Add("CD5220");
			Command.Items.Add("EMAX");
			Command.Items.Add("LOGIC Control");
			Command.Items.Add("ULTIMATE (Default)");
			Command.Items.Add("EPSON");
            

			//For RomBaud_rate
			BaudRate.Items.Add("9600,N,8,1 (Default)");
			BaudRate.Items.Add("19200,n,8,1");

			//For RomInterChar
			InterCharacterCombo.Items.Add("USA");
			InterCharacterCombo.Items.Add("France");
			InterCharacterCombo.Items.Add("Germany");
			InterCharacterCombo.Items.Add("U.K.");
			InterCharacterCombo.Items.Add("Denmark I");
			InterCharacterCombo.Items.Add("Sweden");
			InterCharacterCombo.Items.Add("Italy");
			InterCharacterCombo.Items.Add("Spain I");
			InterCharacterCombo.Items.Add("Japan");
			InterCharacterCombo.Items.Add("Norway");
			InterCharacterCombo.Items.Add("Denmark II");
			InterCharacterCombo.Items.Add("Spain II");
			InterCharacterCombo.Items.Add("Latin America");
			InterCharacterCombo.Items.Add("Korea");
			InterCharacterCombo.Items.Add("Slovenia/Croatia");
			InterCharacterCombo.Items.Add("China");
			InterCharacterCombo.Items.Add("Vietnam");
			InterCharacterCombo.Items.Add("Arabia");

            //For Passthru
            Passthru.Items.Add("None (Default)");
            Passthru.Items.Add("Passthru with ESC/POS");
			Passthru.Items.Add("Passthru without ESC/POS");

            //For RomStandBy
			standby.Items.Add("None (Default)");
			standby.Items.Add("5 second");
			standby.Items.Add("10 second");
			standby.Items.Add("20 second");
			standby.Items.Add("30 second");
			standby.Items.Add("45 second");
			standby.Items.Add("1 minute");
			standby.Items.Add("5 minutes");
			standby.Items.Add("10 minutes");
			standby.Items.Add("15 minutes");
			standby.Items.Add("20 minutes");
			standby.Items.Add("25 minutes");
			standby.Items.Add("30 minutes");
			standby.Items.Add("35 minutes");
			standby.Items.Add("40 minutes");
			standby.Items.Add("45 minutes");
			visiableadvance(false);
		}
        public void InitCode()
		{
			for(int i = 0 ;i < 128;i++)
			{
				CodepageName1[i].Text = "";
				CodepageName2[i].Text = "";
				CodepageName1[i].Visible = false;
				CodepageName2[i].Visible = false;
				DeleteButton[i].Visible = false;
			}
		}
        public void visiableadvance(bool flag)
		{
			Codepage_panel.Visible = flag;
			label4.Visible = flag;
			label6.Visible = flag;
			label7.Visible = flag;
			label9.Visible = flag;
			AddItem.Visible = flag;
			Reload.Visible = flag;
        }
		private void CodepageID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int idx;
			int SelectTag = Convert.ToInt32(((ComboBox)sender).Tag);
			for(idx = 0;idx < 128;idx++)
			{
				if((SelectTag != idx)&&(CodepageID[idx].SelectedIndex == CodepageID[SelectTag].SelectedIndex)&&(CodepageID[SelectTag].SelectedIndex != 0))
				{
					CodepageID[SelectTag].SelectedIndex = 0;
					MessageBox.Show("Duplicated sequence.");
					break;
				}
			}
		}
        private void DeleteButton_Click(object sender, System.EventArgs e)
		{
			int l = Convert.ToInt32(((Button)sender).Tag);
			CodepageName1[l].Text = "";
			CodepageName2[l].Text = "";
			CodepageName1[l].Visible = false;
			CodepageName2[l].Visible = false;
			DeleteButton[l].Visible = false;
		}
        private void InsFonFil_Click(object sender, System.EventArgs e)
		{
			using OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = "Font Files(*.960)|*.960";
			fileDialog.FileName = "";
			fileDialog.ShowDialog();
			if (fileDialog.FileName != "")
			{
				if ((fileDialog.FileName[fileDialog.FileName.Length -3] == '9') && (fileDialog.FileName[fileDialog.FileName.Length -2] == '6') && (fileDialog.FileName[fileDialog.FileName.Length -1] == '0'))
				{
					FileInfo fileinfo = new FileInfo(fileDialog.FileName);
					if (fileinfo.Exists == false)
					{
						FUFilepath.Text = "File path : ";
						DowFN.Enabled = false;
						MessageBox.Show("File Error!!\n(Didn't exist)");
					}
					else if (fileinfo.Length != 49152)
					{
						FUFilepath.Text = "File path : ";
						DowFN.Enabled = false;
						MessageBox.Show("File Error!!\n(Size error)");
					}
					else 
					{
						if(fileinfo.Name.Contains("Chinese(TC)"))
							CompoundTCflag = true;
						else if(fileinfo.Name.Contains("Chinese(SC)"))
							CompoundSCflag = true;
						else if(fileinfo.Name.Contains("Korean"))
							CompoundKoflag = true;
						else if(fileinfo.Name.Contains("Japanese"))
							CompoundJpflag = true;
						
						String path;
						path = fileDialog.FileName;
						FontPath = path;
						FUFilepath.Text = "File path : " + path;
						DowFN.Enabled = true;
					}
				}	
				else
				{
					FUFilepath.Text = "File path : ";
					DowFN.Enabled = false;
					MessageBox.Show("File Error!!\n(InsFontFile Compound error)");
				}
			}
		}
    }
}
