/*
 * Builds and drives a settings screen for an LCM display. Two picture-box buttons on the host
 * panel switch a bottom-aligned tab control between a basic and an advanced settings page, and a
 * connection-settings group adds port, file and default buttons. Every click is passed to an
 * LCM940EVENT instance that holds the device, the connection settings and both pages, while this
 * class disables the host panels around each call and re-enables them afterwards. SelectItem
 * records the page on show and decides which of three images each button displays.
 * InitializeComponent needs the panel and resources that the constructor stores first, and it ends
 * by calling SetDef to reset all controls.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

using Displaymodule;
using HP_LCM940BASESet;
using HP_LCM940ADVSet;
using HP_LCM940EVENT;
namespace HP_LCM940
{
    public class LCM940
    {
        #region Define
        private System.ComponentModel.IContainer components;
        System.ComponentModel.ComponentResourceManager resources;
        System.Windows.Forms.Panel panel;

        /// <summary>
        /// Index of the page on show, 0 for basic and 1 for advanced, matching the picture boxes'
        /// Tag values; the mouse handlers compare against it so the selected button keeps its
        /// image.
        /// </summary>
        int SelectItem;

        public CommonClass.ConnectionSetting ConnectSet;             // 連線設定             
        public HP_LCM940BASESet.LCM940BASESet BasicSetting;                      // 基本
        HP_LCM940ADVSet.LCM940ADVSet AdvancedSetting;                // 進階
        public HP_LCM940EVENT.LCM940EVENT LCM940Event;
        #endregion Define
        #region Form建立
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.PictureBox BaseSet;
        private System.Windows.Forms.PictureBox ColorSet;
        private System.Windows.Forms.PictureBox AdvSet;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// The same device object goes to the advanced page and the event object, and its version
        /// is passed to the Unicode download.
        /// </summary>
        private LCM960Display LM940device;
        #endregion

        /// <summary>
        /// The panel, flow panel and resource manager are stored before InitializeComponent, which
        /// uses all three to load images, add controls and build the child settings objects.
        /// </summary>
        public LCM940(LCM960Display device, System.Windows.Forms.Panel PANEL, System.Windows.Forms.FlowLayoutPanel FLOWPANEL, System.ComponentModel.ComponentResourceManager FormResources)
        {
            LM940device = device;
            panel = PANEL;
            flowLayoutPanel1 = FLOWPANEL;
            resources = FormResources;
            InitializeComponent();
        }

        /// <summary>
        /// The nine images come in three groups of three: basic uses indices 0 to 2 and advanced
        /// uses 6 to 8. ConnectSet and both pages are created before LCM940EVENT because its
        /// constructor receives them. Handlers are wired only after those objects exist, and SetDef
        /// runs last because it touches all of them. The final ItemSize of (0,1) with Fixed size
        /// mode shrinks the tab headers, so pages are switched through the picture boxes.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageList
            //
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(this.resources.GetObject("imageList3.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(0)))), ((int)(((byte)(8)))));
            this.imageList.Images.SetKeyName(0, "BaseSetMove.bmp");
            this.imageList.Images.SetKeyName(1, "BaseSet.bmp");
            this.imageList.Images.SetKeyName(2, "BaseChk.bmp");
            this.imageList.Images.SetKeyName(3, "GrphSetMove.bmp");
            this.imageList.Images.SetKeyName(4, "GrphSet.bmp");
            this.imageList.Images.SetKeyName(5, "GrphChk.bmp");
            this.imageList.Images.SetKeyName(6, "AdvSetMove.bmp");
            this.imageList.Images.SetKeyName(7, "AdvSet.bmp");
            this.imageList.Images.SetKeyName(8, "AdvSetChk.bmp");

            #region 基本設定
            // 
            // BaseSet
            //           
            this.BaseSet = new System.Windows.Forms.PictureBox();
            this.BaseSet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BaseSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BaseSet.Location = new System.Drawing.Point(10, 82);
            this.BaseSet.Name = "BaseSet";
            this.BaseSet.Size = new System.Drawing.Size(100, 35);
            this.BaseSet.TabStop = false;
            this.BaseSet.Tag = "0";
            this.BaseSet.MouseLeave += new System.EventHandler(this.CMDSet_MouseLeave);
            this.BaseSet.Click += new System.EventHandler(this.CMDSet_Click);
            this.BaseSet.MouseEnter += new System.EventHandler(this.CMDSet_MouseEnter);
            #endregion

            #region 進階設定
            // 
            // AdvSet
            // 
            this.AdvSet = new System.Windows.Forms.PictureBox();
            this.AdvSet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AdvSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.AdvSet.Location = new System.Drawing.Point(666, 82);
            this.AdvSet.Name = "AdvSet";
            this.AdvSet.Size = new System.Drawing.Size(100, 35);
            this.AdvSet.TabStop = false;
            this.AdvSet.Tag = "1";
            this.AdvSet.MouseLeave += new System.EventHandler(this.CMDSet_MouseLeave);
            this.AdvSet.Click += new System.EventHandler(this.CMDSet_Click);
            this.AdvSet.MouseEnter += new System.EventHandler(this.CMDSet_MouseEnter);
            #endregion

            #region TabControl
            // 
            // tabControl1
            // 
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;      //TabAlignment.Bottom,表示選項卡是在控件下緣出現
            this.tabControl1.ItemSize = new System.Drawing.Size(3, 3);
            this.tabControl1.Location = new System.Drawing.Point(0, 119);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(776, 415);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.ItemSize = new System.Drawing.Size(0, 1);
            #endregion
            #region Panel設定
            panel.Controls.Add(this.BaseSet);
            panel.Controls.Add(this.AdvSet);
            #endregion
            #region 插入連線設定控制項
            ConnectSet = new CommonClass.ConnectionSetting(panel, resources);
            ConnectSet.groupBox1.Text = "Connection Setting ( LCM Display )";
            ConnectSet.SetAllDef.Text = "Advance / Basic\nDefault Setting";
            #endregion
            #region 插入節記本控制項
            panel.Controls.Add(this.tabControl1);
            BasicSetting = new LCM940BASESet(tabControl1, resources);
            AdvancedSetting = new LCM940ADVSet(LM940device, tabControl1, resources);
            #endregion
            LCM940Event = new LCM940EVENT(LM940device, ConnectSet, BasicSetting, AdvancedSetting, resources);


            #region 插入使用事件
            //更新設定
            ConnectSet.GetSetVFD.Click += new System.EventHandler(this.GetSetVFD_Click);
            //回寫設定
            ConnectSet.DowSetToVFD.Click += new System.EventHandler(this.DowSetToVFD_Click);
            //還原預設值
            ConnectSet.SetAllDef.Click += new System.EventHandler(this.SetAllDef_Click);
            //讀檔案
            ConnectSet.LoadSetFile.Click += new System.EventHandler(this.LoadSetFile_Click);
            //存檔案
            ConnectSet.SaveSetFile.Click += new System.EventHandler(this.SaveSetFile_Click);

            //更新
            BasicSetting.Reload.Click += new System.EventHandler(this.Reload_Click);
            AdvancedSetting.Reload.Click += new System.EventHandler(this.Reload_Click);

            AdvancedSetting.DownToDP.Click += new System.EventHandler(this.DownToDP_Click);
            AdvancedSetting.DownUniC.Click += new System.EventHandler(this.DownUniC_Click);            
            AdvancedSetting.DowFN.Click += new System.EventHandler(this.DowFN_Click);
            
            //Send資料至VFD
            AdvancedSetting.Send.Click += new System.EventHandler(this.Send_Click);
            AdvancedSetting.SendCMD.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Send_KeyUp);
            #endregion

            SetDef();
        }

        #region 將相關參數復原成預設值
        /// <summary>
        /// Sets every combo to index 0 and writes the two default display lines. Ifont and Command
        /// are checked for items first because SelectedIndex 0 on an empty list throws. The other
        /// combos are expected to already hold items.
        /// </summary>
        public void SetDef()
        {            
            tabControl1.SelectedIndex = 0;

            SelectItem = 0;
            // Image 0 is the selected basic image and 7 the unselected advanced image, the same
            // pair ChkItem sets for Index 0.
            this.BaseSet.Image = imageList.Images[0];
            this.AdvSet.Image = imageList.Images[7];

            tabControl1.SelectedIndex = 0;            
            ConnectSet.Baud.SelectedIndex = 0;
            //console setting
            if (BasicSetting.Ifont.Items.Count > 0) BasicSetting.Ifont.SelectedIndex = 0;
            BasicSetting.standbymode.SelectedIndex = 0;
            //command setting
            AdvancedSetting.InterCharacterCombo.SelectedIndex = 0;
            if (AdvancedSetting.Command.Items.Count > 0) AdvancedSetting.Command.SelectedIndex = 0;
            AdvancedSetting.BaudRate.SelectedIndex = 0;
            AdvancedSetting.standby.SelectedIndex = 0;
            BasicSetting.Line1_String.Text = "  IXVEVO LM940 Display  ";
            BasicSetting.Line2_String.Text = "  Have a Nice Day   ";
        }
        #endregion

        #region 上排項目選擇
        /// <summary>
        /// Index 0 gives basic image 0 and advanced image 7. Index 1 gives basic image 1 and
        /// advanced image 6. Any other index leaves both buttons on their unselected images, 1 and
        /// 7.
        /// </summary>
        public void ChkItem(int Index)
        {
            tabControl1.SelectedIndex = Index;
            SelectItem = Index;
            if (Index == 0)
                this.BaseSet.Image = imageList.Images[0];
            else
            {
                this.BaseSet.Image = imageList.Images[1];
                if (Index == 1)
                {
                    this.AdvSet.Image = imageList.Images[6];
                    return;
                }
            }
            this.AdvSet.Image = imageList.Images[7];
        }
        #endregion

        #region 上排項目選擇事件
        #region 進階設定確認視窗
        private void CMDSet_Click(object sender, System.EventArgs e)
        {
            // The warning appears only when moving to the advanced page from another page, and
            // Button2 makes No the default, so pressing Enter cancels.
            if ((((System.Windows.Forms.PictureBox)sender).Name == "AdvSet") && SelectItem != 1)
            {
                if (System.Windows.Forms.MessageBox.Show("This page is for advanced settings.\nAre you sure to continue?",
                                                "IXVEVO LCM Display",
                                                System.Windows.Forms.MessageBoxButtons.YesNo,
                                                System.Windows.Forms.MessageBoxIcon.Exclamation,
                                                 System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
            }
            // Tag "0" or "1" becomes the page index passed to ChkItem.
            ChkItem(Convert.ToInt16(((PictureBox)sender).Tag));
        }
        #endregion

        #region 項目選點時變色
        private void CMDSet_MouseEnter(object sender, System.EventArgs e)
        {
            // The selected button is skipped so hovering does not replace its selected image.
            if (SelectItem != Convert.ToInt16(((PictureBox)sender).Tag))
            {
                // Hover images are 2 for basic and 8 for advanced. The advanced block starts at 6
                // rather than 3, so Tag 1 needs +5 (1*3+5=8) while Tag 0 uses +2 (0*3+2=2).
                if (Convert.ToInt16(((PictureBox)sender).Tag) == 1)
                    ((PictureBox)sender).Image = imageList.Images[Convert.ToInt16(((PictureBox)sender).Tag) * 3 + 5];
                else
                    ((PictureBox)sender).Image = imageList.Images[Convert.ToInt16(((PictureBox)sender).Tag) * 3 + 2];
            }
        }
        #endregion

        #region 項目選離時復原
        private void CMDSet_MouseLeave(object sender, System.EventArgs e)
        {
            if (SelectItem != Convert.ToInt16((((PictureBox)sender).Tag)))
            {
                // Restores the unselected image: Tag 1 gives 1*3+4=7 and Tag 0 gives 0*3+1=1.
                if (Convert.ToInt16(((PictureBox)sender).Tag) == 1)
                    ((PictureBox)sender).Image = imageList.Images[Convert.ToInt16(((PictureBox)sender).Tag) * 3 + 4];
                else
                    ((PictureBox)sender).Image = imageList.Images[Convert.ToInt16(((PictureBox)sender).Tag) * 3 + 1];
            }
        }
        #endregion
        #endregion

        #region 連線設定
            #region 讀取Port設定值
            private void GetSetVFD_Click(object sender, EventArgs e)
            {
                // Disabling both panels blocks further clicks while the event object's call runs
                // on this thread; they are enabled again once it returns.
                panel.Enabled = false;
                flowLayoutPanel1.Enabled = false;
                // The read is skipped when serialPort1 is already open.
                if (!LCM940Event.serialPort1.IsOpen) LCM940Event.GetSetVFD_Click();
                flowLayoutPanel1.Enabled = true;
                panel.Enabled = true;
            }
            #endregion

            #region 回寫Port設定值
            private void DowSetToVFD_Click(object sender, EventArgs e)
            {
                panel.Enabled = false;
                flowLayoutPanel1.Enabled = false;
                LCM940Event.DowSetToVFD_Click();
                flowLayoutPanel1.Enabled = true;
                panel.Enabled = true;
            }
            #endregion

            #region 提示視窗
            private void SetAllDef_Click(object sender, System.EventArgs e)
            {
                // Defaults are restored only after the user answers Yes; No is the default button.
                if (System.Windows.Forms.MessageBox.Show("Utility AP will restore to default.",
                                                "IXVEVO LCM Display",
                                                System.Windows.Forms.MessageBoxButtons.YesNo,
                                                System.Windows.Forms.MessageBoxIcon.Warning,
                                                System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;

                SetDef();
            }
            #endregion
                                 
            #region 載入參數檔案
            private void LoadSetFile_Click(object sender, EventArgs e)
            {
                panel.Enabled = false;
                flowLayoutPanel1.Enabled = false;
                LCM940Event.LoadSetFile_Click();                
                panel.Enabled = true;
                flowLayoutPanel1.Enabled = true;                                
            }
            #endregion

            #region 存檔
            private void SaveSetFile_Click(object sender, EventArgs e)
            {
                panel.Enabled = false;                
                flowLayoutPanel1.Enabled = false;                
                LCM940Event.SaveSetFile_Click();
                panel.Enabled = true;                
                flowLayoutPanel1.Enabled = true;                
            }
            #endregion
        #endregion

        #region 更新
        /// <summary>
        /// Shared by the Reload buttons of both pages; the codepage list is reloaded only while the
        /// port is closed.
        /// </summary>
        private void Reload_Click(object sender, EventArgs e)
        {
            panel.Enabled = false;
            flowLayoutPanel1.Enabled = false;            
            if (!LCM940Event.serialPort1.IsOpen) LCM940Event.LoadCodepageList();            
            panel.Enabled = true;
            flowLayoutPanel1.Enabled = true;
        }
        #endregion

        #region 下載DPFont
        private void DownToDP_Click(object sender, EventArgs e)
        {
            panel.Enabled = false;
            flowLayoutPanel1.Enabled = false;            
            // As with reading settings, the DP font download runs only when serialPort1 is not
            // already open.
            if (!LCM940Event.serialPort1.IsOpen) LCM940Event.DownToDP_Click();
            panel.Enabled = true;
            flowLayoutPanel1.Enabled = true;
        }
        #endregion
                
        #region 下載FN
        private void DowFN_Click(object sender, EventArgs e)
        {
            panel.Enabled = false;
            flowLayoutPanel1.Enabled = false;            
            LCM940Event.DowFN_Click();
            panel.Enabled = true;
            flowLayoutPanel1.Enabled = true;            
        }
        #endregion

        #region Send資料至Display
        private void Send_Click(object sender, EventArgs e)
        {
            panel.Enabled = false;
            flowLayoutPanel1.Enabled = false;
            LCM940Event.Send_Click(); 
            panel.Enabled = true;
            flowLayoutPanel1.Enabled = true;
            AdvancedSetting.Send.Focus();
        }

        private void Send_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter with non-empty text sends the command, then the box is cleared and refocused
            // for the next entry.
            if (e.KeyData == Keys.Return && AdvancedSetting.SendCMD.Text != "")
            {
                panel.Enabled = false;
                flowLayoutPanel1.Enabled = false;
                LCM940Event.Send_Click();
                panel.Enabled = true;
                flowLayoutPanel1.Enabled = true;
                AdvancedSetting.SendCMD.Text = "";
                AdvancedSetting.SendCMD.Focus();
            }
        }
        #endregion

        #region 下載UNIC
        /// <summary>
        /// The user picks a .unic file, which must exist and be exactly 2097152 bytes (2 × 1024 ×
        /// 1024). It is read whole into memory and passed to LCM960DownloadFontWord with the port
        /// name, baud index, progress bar and device version. The bool result chooses between the
        /// finish and the connection-error message.
        /// </summary>
        private void DownUniC_Click(object sender, System.EventArgs e)
        {
            using OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "Uincode File|*.unic";
            openFileDialog1.ShowDialog();

            // An empty FileName means no file was chosen, so nothing happens.
            if (openFileDialog1.FileName != "")
            {
            // 載入UNIC檔
                FileInfo fi = new FileInfo(openFileDialog1.FileName);
                if (!fi.Exists)
                {
                    MessageBox.Show("File Error!!\n(Didn't exist)");
                    return;
                }
                else
                {
                    
                    if (fi.Length != 2097152)
                    {
                        MessageBox.Show("File Error!!\n(Size error)");
                        return;
                    }
                }

                using FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read);
                byte[] FileData = new byte[fs.Length];
                fs.Read(FileData, 0, (int)fs.Length);
                fs.Close();

                // Only panel is disabled here; flowLayoutPanel1 stays enabled during the download.
                panel.Enabled = false;

                if (LCM940Event.CommonCOM.LCM960DownloadFontWord(LCM940Event.serialPort1, LCM940Event.ConnectSet.ComPort.Text, LCM940Event.ConnectSet.Baud.SelectedIndex, FileData, AdvancedSetting.FUprogressBar, 0, LM940device.version))
                {
                    MessageBox.Show("Update Finish !!");
                }
                else
                    MessageBox.Show("Connecting Error !!");
                panel.Enabled = true;
            }
        }
        #endregion
    }
}
