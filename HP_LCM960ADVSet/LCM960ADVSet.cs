/*
 * Builds one settings tab for the display and attaches it to a tab control owned by the caller,
 * which the constructor receives together with the device and the form resources. The tab offers
 * dropdowns for command set, baud rate and screensaver delay, and a command entry box. It also
 * holds a scrollable panel of 128 prebuilt codepage rows that start cleared and hidden. A
 * font-file picker checks a chosen file, then records its path and a language flag in public
 * fields for other code to read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace HP_LCM960ADVSet
{
	public partial class LCM960ADVSet
	{
		#region Controls and variable

		private System.ComponentModel.IContainer components;
		private System.ComponentModel.ComponentResourceManager resources;

		/// <summary>
		/// Supplied by the host form; InitializeComponent adds the new page to it, so this must be
		/// set before that call.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl;
        
        private string TempStringData;
		/// <summary>
		/// Set only when a picked font file passes every check; the failure paths leave any earlier
		/// path in place.
		/// </summary>
		public	string	FontPath;
		public	string	FirmPath;

		/// <summary>
		/// Set by InsFonFil_Click from the font file name; nothing here sets them back to false.
		/// </summary>
		public	bool	CompoundTCflag, CompoundSCflag, CompoundKoflag, CompoundJpflag;
		

		private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label InterCharacterLabel;
        public System.Windows.Forms.Label DownStateLabel;
		private System.Windows.Forms.Label label11;
        public System.Windows.Forms.Label FUFilepath;
		
		public System.Windows.Forms.ComboBox Command;
		public System.Windows.Forms.ComboBox BaudRate;
        public System.Windows.Forms.ComboBox standby;
        public System.Windows.Forms.ComboBox Passthru;
		public System.Windows.Forms.ComboBox InterCharacterCombo;

		

		public	System.Windows.Forms.Panel Codepage_panel;
		public	System.Windows.Forms.TextBox SendCMD;
		public	System.Windows.Forms.Button Reload;
		public	System.Windows.Forms.Button AddItem;
		public	System.Windows.Forms.Button DownToDP;
		public	System.Windows.Forms.Button DownUniC;
		public	System.Windows.Forms.Button InsFonFil;
		public	System.Windows.Forms.Button DowFN;
		public	System.Windows.Forms.Button Send;
		public	System.Windows.Forms.ProgressBar FUprogressBar;

		
		/// <summary>
		/// InitializeComponent fills CodepageID, both name arrays and DeleteButton with 128 entries
		/// each, and the same index refers to one row across all of them.
		/// </summary>
		public	System.Windows.Forms.ComboBox[] CodepageID;
		public	System.Windows.Forms.TextBox[] CodepageName1;
		public	System.Windows.Forms.TextBox[] CodepageName2;
		public	System.Windows.Forms.Label[] FileName;
		public	System.Windows.Forms.Button[] DeleteButton;

        private Displaymodule.LCM960Display LCM960device;

		#endregion

		#region Initialization

        public LCM960ADVSet(Displaymodule.LCM960Display device, System.Windows.Forms.TabControl TABCTRL, System.ComponentModel.ComponentResourceManager FormResources)
		{
            LCM960device = device;
			resources = FormResources;
			tabControl = TABCTRL;
			// Runs last because it reads tabControl, which must already be assigned.
			InitializeComponent();
		}

		/// <summary>
		/// Rows start at top 5 and are placed 30 pixels apart, and the loop stops once k reaches
		/// 3845. That builds rows 0 to 127, the last at top 3815. Only rows above 46 get their
		/// Delete button added to the panel, so the first 47 rows have none. Calling this again
		/// would build a second page and new arrays.
		/// </summary>
		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			
			tabPage1 = new System.Windows.Forms.TabPage();
            tabPage1.Font = new System.Drawing.Font("Arial", 9);
			this.tabPage1.Location = new System.Drawing.Point(4, 4);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(768, 399);
			this.tabPage1.Text = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;

			this.label1 = new System.Windows.Forms.Label();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 15);
			this.label1.Text = "Command Setting:";

			this.label2 = new System.Windows.Forms.Label();
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(166, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(109, 15);
			this.label2.Text = "Baud Rate Setting:";

			this.label3 = new System.Windows.Forms.Label();
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(334, 5);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(190, 15);
			this.label3.Text = "Time To enter Screensaver Mode:";

			this.InterCharacterLabel = new System.Windows.Forms.Label();
			this.InterCharacterLabel.AutoSize = true;
			this.InterCharacterLabel.Location = new System.Drawing.Point(550, 5);
			this.InterCharacterLabel.Name = "InterCharacterLabel";
			this.InterCharacterLabel.Size = new System.Drawing.Size(190, 15);
			this.InterCharacterLabel.Text = "International Character:";
			this.InterCharacterLabel.Visible = false;

			this.label4 = new System.Windows.Forms.Label();
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 54);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(62, 12);
			this.label4.Text = "Font Update";

			this.label6 = new System.Windows.Forms.Label();
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(26, 72);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 12);
			this.label6.Text = "Country";

			this.label7 = new System.Windows.Forms.Label();
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(140, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(52, 12);
			this.label7.Text = "Codepage";

			this.label9 = new System.Windows.Forms.Label();
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(5, 270);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 12);
			this.label9.Text = "Compound Word";
			this.label9.Visible = false;

            this.label11 = new System.Windows.Forms.Label();
            this.label11.Font = new System.Drawing.Font("Arial", 8f);
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(5, 354);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 12);
            this.label11.Text = "Send Command";

            this.FUFilepath = new System.Windows.Forms.Label();
			this.FUFilepath.AutoSize = true;
            this.FUFilepath.Location = new System.Drawing.Point(112, 270);
			this.FUFilepath.Name = "FUFilepath";
            this.FUFilepath.Size = new System.Drawing.Size(54, 12);
            this.FUFilepath.Text = "File path : ";
			this.FUFilepath.Visible = false;

			//combobox
			this.Command = new System.Windows.Forms.ComboBox();
			this.Command.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Command.Location = new System.Drawing.Point(6, 23);
			this.Command.Name = "Command";
			this.Command.Size = new System.Drawing.Size(141, 23);
			this.Command.Items.Add("LD540");
			this.Command.Items.Add("UTC-Standard");
			this.Command.Items.Add("UTC-Enchange");
			this.Command.Items.Add("AEDEX");
			this.Command.Items.Add("ADM788");
			this.Command.Items.Add("DSP800");
			this.Command.Items.Add("CD5220");
			this.Command.Items.Add("EMAX");
			this.Command.Items.Add("LOGIC Control");
			this.Command.Items.Add("ULTIMATE (Default)");
			this.Command.Items.Add("EPSON");

			this.BaudRate = new System.Windows.Forms.ComboBox();
			this.BaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.BaudRate.Location = new System.Drawing.Point(167, 23);
			this.BaudRate.Name = "BaudRate";
			this.BaudRate.Size = new System.Drawing.Size(142, 23);
			this.BaudRate.Items.Add("9600,N,8,1 (Default)");
			this.BaudRate.Items.Add("19200,n,8,1");

            this.standby = new System.Windows.Forms.ComboBox();
            this.standby.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.standby.Location = new System.Drawing.Point(336, 23);
            this.standby.Name = "standby";
            this.standby.Size = new System.Drawing.Size(186, 23);
            this.standby.Items.Add("None (Default)");
            this.standby.Items.Add("5 second");
            this.standby.Items.Add("10 second");
            this.standby.Items.Add("20 second");
            this.standby.Items.Add("30 second");
            this.standby.Items.Add("45 second");
            this.standby.Items.Add("1 minute");
            this.standby.Items.Add("5 minutes");
            this.standby.Items.Add("10 minutes");
            this.standby.Items.Add("15 minutes");
            this.standby.Items.Add("20 minutes");
            this.standby.Items.Add("25 minutes");
            this.standby.Items.Add("30 minutes");
            this.standby.Items.Add("35 minutes");
            this.standby.Items.Add("40 minutes");
            this.standby.Items.Add("45 minutes");

			this.InterCharacterCombo = new System.Windows.Forms.ComboBox();
			this.InterCharacterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.InterCharacterCombo.Location = new System.Drawing.Point(550, 23);
			this.InterCharacterCombo.Name = "InterCharacterCombo";
			this.InterCharacterCombo.Size = new System.Drawing.Size(186, 23);
			this.InterCharacterCombo.Items.Add("USA");
			this.InterCharacterCombo.Items.Add("France");
			this.InterCharacterCombo.Items.Add("Germany");
			this.InterCharacterCombo.Items.Add("U.K.");
			this.InterCharacterCombo.Items.Add("Denmark I");
			this.InterCharacterCombo.Items.Add("Sweden");
			this.InterCharacterCombo.Items.Add("Italy");
			this.InterCharacterCombo.Items.Add("Spain I");
			this.InterCharacterCombo.Items.Add("Japan");
			this.InterCharacterCombo.Items.Add("Norway");
			this.InterCharacterCombo.Items.Add("Denmark II");
			this.InterCharacterCombo.Items.Add("Spain II");
			this.InterCharacterCombo.Items.Add("Latin America");
			this.InterCharacterCombo.Items.Add("Korea");
			this.InterCharacterCombo.Items.Add("Slovenia/Croatia");
			this.InterCharacterCombo.Items.Add("China");
			this.InterCharacterCombo.Items.Add("Vietnam");
            this.InterCharacterCombo.Items.Add("Arabia");
			this.InterCharacterCombo.Visible = false;

            this.Passthru = new System.Windows.Forms.ComboBox();
            this.Passthru.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Passthru.Location = new System.Drawing.Point(544, 26);
            this.Passthru.Name = "Passthru";
            this.Passthru.Size = new System.Drawing.Size(121, 20);
            this.Passthru.Items.Add("None (Default)");
            this.Passthru.Items.Add("Passthru with ESC/POS");
            this.Passthru.Items.Add("Passthru without ESC/POS");

			//Panel
			Codepage_panel = new System.Windows.Forms.Panel();
            Codepage_panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			Codepage_panel.Location = new System.Drawing.Point(7, 87);
			Codepage_panel.Name = "Codepage_panel";
			Codepage_panel.Size = new System.Drawing.Size(755, 134);
            Codepage_panel.AutoScroll = true;

			this.SendCMD = new System.Windows.Forms.TextBox();
			this.SendCMD.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.SendCMD.Location = new System.Drawing.Point(87, 351);
			this.SendCMD.Name = "SendCMD";
			this.SendCMD.Size = new System.Drawing.Size(557, 22);

            this.Reload = new System.Windows.Forms.Button();
			this.Reload.Location = new System.Drawing.Point(687, 61);
			this.Reload.Name = "Reload";
			this.Reload.Size = new System.Drawing.Size(75, 23);
			this.Reload.Text = "Reload";
			this.Reload.UseVisualStyleBackColor = true;

			this.AddItem = new System.Windows.Forms.Button();
			this.AddItem.Location = new System.Drawing.Point(520, 227);
			this.AddItem.Name = "AddItem";
			this.AddItem.Size = new System.Drawing.Size(75, 23);
			this.AddItem.TabIndex = 96;
			this.AddItem.Text = "Add Item";
			this.AddItem.UseVisualStyleBackColor = true;
			this.AddItem.Click += new System.EventHandler(this.AddItem_Click);

			this.DownToDP = new System.Windows.Forms.Button();
			this.DownToDP.Location = new System.Drawing.Point(401, 300);
			this.DownToDP.Name = "DownToDP";
			this.DownToDP.Size = new System.Drawing.Size(161, 23);
			this.DownToDP.Text = "Download Codepage";
			this.DownToDP.UseVisualStyleBackColor = true;

			this.DownUniC = new System.Windows.Forms.Button();
			this.DownUniC.Location = new System.Drawing.Point(601, 300);
			this.DownUniC.Name = "DownUniC";
			this.DownUniC.Size = new System.Drawing.Size(161, 23);
			this.DownUniC.Text = "Download Font";
			this.DownUniC.UseVisualStyleBackColor = true;

            this.DownStateLabel = new System.Windows.Forms.Label();
			this.DownStateLabel.AutoSize = true;
			this.DownStateLabel.Location = new System.Drawing.Point(10, 300);
            this.DownStateLabel.Name = "Download State";
			this.DownStateLabel.Size = new System.Drawing.Size(54, 12);
            this.DownStateLabel.Text = "";

			this.InsFonFil = new System.Windows.Forms.Button();
			this.InsFonFil.Location = new System.Drawing.Point(117, 300);
			this.InsFonFil.Name = "InsFonFil";
			this.InsFonFil.Size = new System.Drawing.Size(161, 23);
			this.InsFonFil.Text = "Insert File";
			this.InsFonFil.UseVisualStyleBackColor = true;
			this.InsFonFil.Visible = false;
			this.InsFonFil.Click += new System.EventHandler(this.InsFonFil_Click);

			this.DowFN = new System.Windows.Forms.Button();
			this.DowFN.Location = new System.Drawing.Point(312, 300);
			this.DowFN.Name = "DowFN";
			this.DowFN.Size = new System.Drawing.Size(161, 23);
			this.DowFN.Text = "Download To Display";
			this.DowFN.UseVisualStyleBackColor = true;
			this.DowFN.Enabled = false;
			this.DowFN.Visible = false;

			this.Send = new System.Windows.Forms.Button();
			this.Send.Location = new System.Drawing.Point(652, 350);
			this.Send.Name = "Send";
			this.Send.Size = new System.Drawing.Size(110, 22);
			this.Send.TabIndex = 89;
			this.Send.Text = "Send";
			this.Send.UseVisualStyleBackColor = true;

			this.FUprogressBar = new System.Windows.Forms.ProgressBar();
			this.FUprogressBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.FUprogressBar.Location = new System.Drawing.Point(6, 376);
			this.FUprogressBar.Name = "FUprogressBar";
			this.FUprogressBar.Size = new System.Drawing.Size(759, 23);

            tabControl.Controls.Add(tabPage1);
            tabPage1.Controls.Add(label1);
            tabPage1.Controls.Add(label2);
            tabPage1.Controls.Add(label3);
            tabPage1.Controls.Add(label4);
            tabPage1.Controls.Add(label6);
            tabPage1.Controls.Add(label7);
            tabPage1.Controls.Add(label9);
            tabPage1.Controls.Add(InterCharacterLabel);   
            tabPage1.Controls.Add(label11);
            tabPage1.Controls.Add(FUFilepath);
            tabPage1.Controls.Add(DownStateLabel);
            tabPage1.Controls.Add(Command);
            tabPage1.Controls.Add(BaudRate);
            tabPage1.Controls.Add(standby);
            tabPage1.Controls.Add(InterCharacterCombo);
            tabPage1.Controls.Add(Codepage_panel);
            tabPage1.Controls.Add(SendCMD);
            tabPage1.Controls.Add(Reload);
            tabPage1.Controls.Add(AddItem);
            tabPage1.Controls.Add(DownToDP);
            tabPage1.Controls.Add(DownUniC);
            tabPage1.Controls.Add(InsFonFil);
            tabPage1.Controls.Add(DowFN);
            tabPage1.Controls.Add(Send);
            tabPage1.Controls.Add(FUprogressBar);

			
			int i = 0;
			int k = 5;
			CodepageID = new System.Windows.Forms.ComboBox[128];
			CodepageName1 = new System.Windows.Forms.TextBox[128];
			CodepageName2 = new System.Windows.Forms.TextBox[128];
			DeleteButton = new System.Windows.Forms.Button[128];
            do
            {
				CodepageID[i] = new System.Windows.Forms.ComboBox();
				CodepageName1[i] = new System.Windows.Forms.TextBox();
				CodepageName2[i] = new System.Windows.Forms.TextBox();
				DeleteButton[i] = new System.Windows.Forms.Button();
				
				int j = 0;
				do
				{
					CodepageID[i].Items.Add( Convert.ToString(j)  );
					j++;
				}while( j < 128 );

				CodepageName1[i].Top = k;
				CodepageName1[i].Left = 10;
				CodepageName1[i].Width = 100;
				CodepageName1[i].BackColor = System.Drawing.Color.FromArgb(192, 255, 255);
				CodepageName2[i].Top = k;
				CodepageName2[i].Left = 130;
				CodepageName2[i].Width = 100;
				CodepageName2[i].BackColor = System.Drawing.Color.FromArgb(192, 255, 255);
				DeleteButton[i].Top = k;
				DeleteButton[i].Left = 260;
				DeleteButton[i].Width = 80;
				DeleteButton[i].Text =  "Delete";
				DeleteButton[i].Tag = i;
				DeleteButton[i].Click += new EventHandler(this.DeleteButton_Click);
				
				Codepage_panel.Controls.Add(  CodepageName1[i] );
				Codepage_panel.Controls.Add(  CodepageName2[i] );
				if(i > 46)
					Codepage_panel.Controls.Add(  DeleteButton[i] );
				
				i++;
				k += 30;
			}while( k < 3845 );
			
            //set visiable advance ctrl
			InitCode();
			visiableadvance( false );
		}

		/// <summary>
		/// Clears and hides all 128 codepage rows; the Delete buttons are hidden too, so rows only
		/// reappear when other code sets them visible.
		/// </summary>
		public	void	InitCode()
		{
			// Loops over indexes 0 to 127, so it needs the arrays built by InitializeComponent.
			int i = 0;
			do
			{
				CodepageName1[i].Text = "";
				CodepageName2[i].Text = "";
				CodepageName1[i].Visible = false;
				CodepageName2[i].Visible = false;
				DeleteButton[i].Visible = false;
				i++;
			}while( i < 128 );
		}

		/// <summary>
		/// Shows or hides only the codepage editing group; the command, baud rate, screensaver and
		/// send controls stay visible either way.
		/// </summary>
		public void visiableadvance(bool flag)
		{
			Codepage_panel.Visible = flag;
			label4.Visible	= flag;
			label6.Visible	= flag;
			label7.Visible	= flag;
			label9.Visible	= flag;
			AddItem.Visible	= flag;
			Reload.Visible	= flag;
		}

		#endregion

		#region Function

		/// <summary>
		/// The Tag holds the row index set when the rows were built, so a Delete button always
		/// clears its own row, and the row's slot in the arrays is kept for reuse.
		/// </summary>
		private void DeleteButton_Click(object sender, System.EventArgs e) 
		{
			
			// Convert.ToInt32 unboxes the int stored in Tag; a button with a non-numeric Tag would
			// throw here.
			int index = Convert.ToInt32(((Button)sender).Tag);

			// Only the row's two text boxes and its button are reset; CodepageID for the row keeps
			// its state.
			CodepageName1[index].Text = "";
			CodepageName2[index].Text = "";
			CodepageName1[index].Visible = false;
			CodepageName2[index].Visible = false;
			DeleteButton[index].Visible = false;			

		}

		// Function : Insert font file
		private void InsFonFil_Click(object sender, System.EventArgs e)
		{
			
			// Only files ending in "960" that are exactly 48 KB (49152 bytes) are accepted; any
			// failure clears the path and disables the download button.
			System.Windows.Forms.OpenFileDialog OpenFile;
            OpenFile = new OpenFileDialog();
			OpenFile.Filter = "Font Files(*.960)|*.960";
			OpenFile.FileName = "";
			// Cancelling leaves FileName empty, so nothing changes and no message appears.
			OpenFile.ShowDialog();
			if( OpenFile.FileName != "" )
				if(OpenFile.FileName[ OpenFile.FileName.Length-3 ] == '9' &&
					OpenFile.FileName[ OpenFile.FileName.Length-2 ] == '6' &&
					OpenFile.FileName[ OpenFile.FileName.Length-1 ] == '0' )
				{
					// The extension test reads only the last three characters, so any name ending
					// in 960 passes, with or without the dot.
					System.IO.FileInfo di = new System.IO.FileInfo(OpenFile.FileName);
					if( !di.Exists )
					{
						FUFilepath.Text = "File path : ";
						DowFN.Enabled = false;
						System.Windows.Forms.MessageBox.Show("File Error!!\n(Didn't exist)");
					}
					else if(di.Length!=1024*48)
					{
						FUFilepath.Text = "File path : ";
						DowFN.Enabled = false;
						System.Windows.Forms.MessageBox.Show("File Error!!\n(Size error)");
					}
					else
					{
						// Only the first matching language flag is set, and flags are never
						// cleared here, so a flag from an earlier file stays true.
						if(di.Name.Contains("Chinese(TC)"))
						{CompoundTCflag = true;}
						else if(di.Name.Contains("Chinese(SC)"))
						{CompoundSCflag = true;}
						else if(di.Name.Contains("Korean"))
						{CompoundKoflag = true;}
						else if(di.Name.Contains("Japanese"))
						{CompoundJpflag = true;}

						// FontPath is written only on this path, and DowFN is enabled only here.
						string	path = OpenFile.FileName;
						FontPath = path;
						FUFilepath.Text = "File path : " + path;
						DowFN.Enabled = true;
					}
				}
				else
				{
					FUFilepath.Text = "File path : ";
					DowFN.Enabled = false;
					System.Windows.Forms.MessageBox.Show("File Error!!\n(InsFontFile Compound error)");
				}
			
			// Runs after every branch, including a cancelled dialog; the message boxes are modal,
			// so they are closed before this line runs.
			OpenFile.Dispose();
		}

		#endregion
	}
}
