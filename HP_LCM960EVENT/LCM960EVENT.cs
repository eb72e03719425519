/*
 * Talks to a display module over a serial port on behalf of a settings form. It reads the firmware
 * version, character-set list and command-mode list into combo boxes, and it downloads code-page
 * and compound-word tables to the device. The device's version value, which LoadCodepageList shows
 * after getFirmwareversion succeeds, picks the path for the list and download steps. Below 158000
 * the code uses fixed lists and tables stored in resources; from 158000 up the lists come from the
 * device and CreatCompoundMap builds the compound-word tables at run time. DownToDP_Click chains
 * the stages: code-page download, Send1B40, four compound-word downloads, then LoadCodepageList to
 * refresh the UI. The four Compound*flag fields on AdvancedSetting are state shared by the
 * download loops and CreatCompoundMap.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using System.IO;

using Displaymodule;
using HP_LCM960FILE;
using CommonClass;


using HP_LCM960BASESet;
using HP_LCM960ADVSet;
namespace HP_LCM960EVENT
{
    public class LCM960EVENT
    {
        private IContainer components;
        private ComponentResourceManager resources;
        public ConnectionSetting ConnectSet;
        private LCM960BASESet BasicSetting;
        private LCM960ADVSet AdvancedSetting;
        private LCM960FILE LCM960File;
        public COMMONCOM CommonCOM;
        private LCM960Display LCM960device;
        /// <summary>
        /// Created in InitializeComponent inside components with DTR enabled. It is passed to every
        /// CommonCOM call. The list reads go through LCM960device with a port name and rate
        /// instead.
        /// </summary>
        public SerialPort serialPort1;

      
        /// <summary>
        /// Keeps the shared settings controls and the form's resource manager, then builds the port
        /// and helpers. DownToDP_Click and OldDowFN_Click read their table blobs from these
        /// resources, so they must be the form's own.
        /// </summary>
        public LCM960EVENT(LCM960Display device, ConnectionSetting pConnectSet, LCM960BASESet pBasicSetting, LCM960ADVSet pAdvancedSetting, ComponentResourceManager FormResources)
        {
            LCM960device = device;
            ConnectSet = pConnectSet;
            BasicSetting = pBasicSetting;
            AdvancedSetting = pAdvancedSetting;
            resources = FormResources;
            
            this.InitializeComponent();
        }
  
        /// <summary>
        /// The container is created first so the new SerialPort is registered in it. LCM960FILE
        /// receives the same device and settings objects this class holds.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new Container();
            SerialPort port = new SerialPort(this.components);

            this.serialPort1 = port;

            serialPort1.DtrEnable = true;
            LCM960File = new LCM960FILE(LCM960device, ConnectSet, BasicSetting, AdvancedSetting);
            CommonCOM = new COMMONCOM();
            
        }
        /// <summary>
        /// Load Codepage list and adjust UI
        /// </summary>
        public bool LoadCodepageList()
        { 
            // Reads firmware version and character-set list from the device and rebuilds the
            // character-set combo box. The layout depends on the firmware. From 158000 up the list
            // and command modes come from the device. Below 158000, a fixed compound-word list
            // and a fixed command list are shown. Reload is disabled for the whole call and
            // re-enabled on every exit except a port exception.
            int baudrate;
            string text2="";
            
            BasicSetting.Reload.Enabled = false; 


            // Only the resolved rate goes to the device reads. The download and send methods below
            // pass Baud.SelectedIndex to CommonCOM unchanged.
            if (this.ConnectSet.Baud.SelectedIndex == 1)
            {
                baudrate = 19200;
            }
            else
            {
                baudrate = 9600;
            }
           
           

           
            try
            {
                // The version read uses an 800 timeout and the list read uses 1000. On a false
                // result Reload is re-enabled so the user can try again.
                if (!LCM960device.getFirmwareversion(this.ConnectSet.ComPort.Text, baudrate, 800))
                {
                    MessageBox.Show("Fail to confirm device,please check the baudrate or device state and click obtain setting again.");
                    this.BasicSetting.Reload.Enabled = true;
                    return false;

                }
                this.BasicSetting.Firmversion.Text = Convert.ToString(LCM960device.version);
                if (!LCM960device.getCodepagelist(this.ConnectSet.ComPort.Text, baudrate, 1000))
                {
                    this.BasicSetting.Reload.Enabled = true;
                    return false;
                }



             

            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                // This clause must stay before the ArgumentException clause, because
                // ArgumentOutOfRangeException derives from it and the compiler rejects a catch
                // that an earlier one already covers.
                MessageBox.Show("Serial port properties are not vaild value.");
                return false;
            }
            catch (ArgumentException)
            {
                MessageBox.Show("Serial port name are not vaild value.");
                return false;
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("The port is in an invalid state.");
                return false;
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show("The specified port is already open.");
                return false;
            }




            // From 158000 up, the compound-word selector is hidden and the character-set list is
            // rebuilt from the device's entries.
            if (LCM960device.version >= 158000)
            {
                BasicSetting.makevisiable(false);
                this.BasicSetting.Ifont.Items.Clear();
                this.BasicSetting.CompoundWord.Visible = false;
                this.BasicSetting.label2.Visible = false;

                // A failed command-list read only re-enables Reload early; the character-set list
                // below is still filled.
                if (!LoadCommandList())
                {
                    this.BasicSetting.Reload.Enabled = true;
                }
                
                if (LCM960device.codepagelistdata.Count > 0)
                {
                    // The last entry is never listed. Its first byte is compared with each listed
                    // entry's first byte to find the set to preselect.
                    byte[] codepage0 = LCM960device.codepagelistdata[LCM960device.codepagelistdata.Count - 1];
                    string charactersetname;
                    // The loop stops before Count - 2, so the last two entries are skipped. With
                    // Count of 1 or 2 no names are added and the method still returns true.
                    for (int i = 0; i < LCM960device.codepagelistdata.Count - 2; i++)
                    {

                        byte[] codepage = LCM960device.codepagelistdata[i];
                        charactersetname = "";
                        try
                        {
                            // Drops the first two bytes and the last byte, so a 10-byte entry
                            // gives bytes 2 to 8, seven characters. An entry shorter than 3 bytes
                            // makes the count negative and goes to the catch.
                            charactersetname = Encoding.ASCII.GetString(codepage, 2, codepage.Length - 3);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            MessageBox.Show("Get Codepage List error");
                            BasicSetting.Reload.Enabled = true;
                            return false;

                        }
                        this.BasicSetting.Ifont.Items.Add(charactersetname);
                        // When several entries match, the last one added stays selected. When none
                        // match, nothing is selected, because the list was cleared above.
                        if (codepage[0] == codepage0[0])
                        {
                            this.BasicSetting.Ifont.SelectedIndex = this.BasicSetting.Ifont.Items.Count - 1;
                        }


                    }
                    this.BasicSetting.Reload.Enabled = true;
                    return true;
                }
                else
                {
                    MessageBox.Show("Fail to load Codepage list, please download codepage again.");
                    this.BasicSetting.Reload.Enabled = true;
                    return false;
                }

            }
            else
            {
                // Below 158000, the compound-word selector is shown with a fixed choice list
                // starting at Disable, and the command list is fixed as well.
                BasicSetting.makevisiable(true);
                this.BasicSetting.CompoundWord.Items.Clear();
                this.BasicSetting.CompoundWord.Items.Add("Disable");
                this.BasicSetting.CompoundWord.Items.Add("Traditional Chinese");
                this.BasicSetting.CompoundWord.Items.Add("Simple Chinese");
                this.BasicSetting.CompoundWord.Items.Add("Korean");
                this.BasicSetting.CompoundWord.Items.Add("Japanese");
                this.BasicSetting.CompoundWord.SelectedIndex = 0;
                this.BasicSetting.CompoundWord.Visible = true;
                this.BasicSetting.label2.Visible = true;
                   

                
                this.BasicSetting.Ifont.Items.Clear();


                AdvancedSetting.Command.Items.Clear();
                AdvancedSetting.Command.Items.AddRange(new object[] { "LD540", "UTC-Standard", "UTC-Enchange", "AEDEX", "ADM788", "DSP800", "CD5220", "EMAX", "LOGIC Control", "ULTIMATE (Default)", "EPSON" });
                
                // Index 9 is "ULTIMATE (Default)" in the list just added.
                AdvancedSetting.Command.SelectedIndex = 9;
               


                string english0 = "";
                List<string> codepagelist = new List<string>();

                for (int i = 0; i < LCM960device.codepagelistdata.Count; i++)
                {

                    byte[] codepage = LCM960device.codepagelistdata[i];
                    text2 = "";
                    int cp2space=0;
                    try
                    {
                        // Records the last carriage return at index 1 or later. With none,
                        // cp2space stays 0.
                        for (int tc = 1; tc < codepage.Length; tc++)
                        {
                            
                            if (codepage[tc] == '\r')
                            {
                                cp2space = tc;
                            }
                        }
                        // The first part reads cp2space bytes from index 1; the bracketed part
                        // reads from cp2space up to, but not including, the last byte. For a
                        // 10-byte entry with '\r' at 5: indices 1-5, then "[" + indices 5-8 + "]".
                        // With no '\r' the first part is empty and the brackets hold indices 0 to
                        // Length-2. An empty entry throws into the catch.
                        text2 = Encoding.ASCII.GetString(codepage, 1, cp2space) + "[" + Encoding.ASCII.GetString(codepage, cp2space, codepage.Length - cp2space - 1) + "]";
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        MessageBox.Show("Get Codepage List error");
                        BasicSetting.Reload.Enabled = true;
                        return false;

                    }
                    // The first entry is held apart so it ends up first in the list, ahead of the
                    // sorted rest. Later entries that name any of the four double-byte code pages
                    // are left out.
                    if (i == 0)
                    {
                        english0 = text2;
                    }
                    else if (!text2.Contains("CP936") && !text2.Contains("CP950") && !text2.Contains("CP932") && !text2.Contains("CP949"))
                    {
                        codepagelist.Add(text2);
                    }


                }
                
                // Uses the default string comparer, which is culture-sensitive.
                codepagelist.Sort();
                // Added even when the device list is empty, which gives one blank item that index
                // 0 then selects.
                this.BasicSetting.Ifont.Items.Add(english0);
                for (int tc = 0; tc < codepagelist.Count; tc++)
                {
                    this.BasicSetting.Ifont.Items.Add(codepagelist[tc]);
                }
                
                        this.BasicSetting.Ifont.SelectedIndex = 0;
                this.BasicSetting.Reload.Enabled = true;
            }
            return true;
        }

        /// <summary>
        /// Fills AdvancedSetting.Command from the device and selects the current mode. The list is
        /// cleared first, so any failure leaves it empty. LoadCodepageList calls this only on
        /// firmware 158000 and up.
        /// </summary>
        public bool LoadCommandList()
        {
            AdvancedSetting.Command.Items.Clear();
            int baudrate;
            byte[] data;
            string text;


            // As in LoadCodepageList, index 1 selects 19200 and any other index selects 9600.
            if (ConnectSet.Baud.SelectedIndex != 1)
            {
                baudrate = 9600;
            }
            else
            {
                baudrate = 19200;
            }


            try
            {
                // Uses a 1000 timeout, the same as the code-page list read.
                if (!LCM960device.getCommandmodelist(this.ConnectSet.ComPort.Text, baudrate, 1000))
                {
                    MessageBox.Show("Fail to get command mode info.");
                    return false;
                }

            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("Serial port properties are not vaild value.");
                return false;
            }
            catch (ArgumentException)
            {
                MessageBox.Show("Serial port name are not vaild value.");
                return false;
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("The port is in an invalid state.");
                return false;
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show("The specified port is already open.");
                return false;
            }




            // An empty list returns false with no message. The caller then re-enables Reload and
            // carries on.
            if (LCM960device.commandmodelistdata.Count > 0)
            {
                // The last entry marks the current mode through its first byte and is not itself
                // listed.
                byte[] data0 = LCM960device.commandmodelistdata[LCM960device.commandmodelistdata.Count - 1];

                // Count - 1 excludes only that marker, where the code-page loop stops one entry
                // earlier.
                for (int i = 0; i < LCM960device.commandmodelistdata.Count - 1; i++)
                {


                    
                    data = LCM960device.commandmodelistdata[i];
                    text = "";
                    try
                    {
                        // Drops the first and last byte, so an 8-byte entry gives indices 1-6. On
                        // a too-short entry the message shows, but the loop goes on and adds an
                        // empty item.
                        text = Encoding.ASCII.GetString(data, 1, data.Length - 2);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        MessageBox.Show("Get Command List error");
                    }
                    AdvancedSetting.Command.Items.Add(text);
                    // If several entries match the marker, the last match stays selected.
                    if (data[0] == data0[0])
                    {
                        try
                        {
                            AdvancedSetting.Command.SelectedIndex = AdvancedSetting.Command.Items.Count - 1;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            return false;
                        }
                    }

                }

                

                return true;



            }
            else
            {

               
                return false;
            }

        }


       //for new codepage
        public byte[] skipdata(byte[] inputdata, int index)
        {
            
            // Writes 0x20 over chosen positions of the passed array in place and returns that same
            // array. Index picks the set of positions; 9, 11-13, 16-19, 27, 30, 31 and any
            // unlisted index leave the array unchanged.
            switch (index)
            {
                // The highest position written is 114 here and 127 in cases 20, 24 and 26. The
                // array must be longer than that or an IndexOutOfRangeException is thrown.
                case 8:
                    inputdata[103] = 0x20;
                    inputdata[114] = 0x20;
                    break;
                case 9:
                    break;
                case 10:
                    inputdata[1] = 0x20;
                    inputdata[13] = 0x20;
                    inputdata[15] = 0x20;
                    inputdata[16] = 0x20;
                    inputdata[29] = 0x20;
                    break;
                case 11:
                    break;
                case 12:
                   break;
                case 13:
                   break;
                case 14:
                    // Positions written as N - 128 stand for codes 128 to 255 mapped onto indices
                    // 0 to 127, so 129 - 128 is index 1 and 255 - 128 is index 127.
                    inputdata[129 - 128] = 0x20;
                    inputdata[130 - 128] = 0x20;
                    inputdata[131 - 128] = 0x20;
                    inputdata[132 - 128] = 0x20;
                    inputdata[134 - 128] = 0x20;
                    inputdata[135 - 128] = 0x20;
                    inputdata[136 - 128] = 0x20;
                    inputdata[137 - 128] = 0x20;
                    inputdata[138 - 128] = 0x20;
                    inputdata[139 - 128] = 0x20;
                    inputdata[140 - 128] = 0x20;
                    inputdata[141 - 128] = 0x20;
                    inputdata[142 - 128] = 0x20;
                    inputdata[143 - 128] = 0x20;

                    // Index 16 is 144 - 128. This leaves index 5 (133 - 128) as the only gap in
                    // indices 1 to 16.
                    inputdata[16] = 0x20;

                    inputdata[152 - 128] = 0x20;
                    inputdata[153 - 128] = 0x20;
                    inputdata[154 - 128] = 0x20;
                    inputdata[155 - 128] = 0x20;
                    inputdata[156 - 128] = 0x20;
                    inputdata[157 - 128] = 0x20;
                    inputdata[158 - 128] = 0x20;
                    inputdata[159 - 128] = 0x20;

                    inputdata[219 - 128] = 0x20;
                    inputdata[220 - 128] = 0x20;
                    inputdata[221 - 128] = 0x20;
                    inputdata[222 - 128] = 0x20;

                    inputdata[252 - 128] = 0x20;
                    inputdata[253 - 128] = 0x20;
                    inputdata[254 - 128] = 0x20;
                    inputdata[255 - 128] = 0x20;

                    break;
                case 15:
                    inputdata[0] = 0x20;
                    inputdata[1] = 0x20;
                    inputdata[4] = 0x20;
                    inputdata[6] = 0x20;
                    inputdata[13] = 0x20;
                    inputdata[14] = 0x20;
                    inputdata[15] = 0x20;
                    inputdata[16] = 0x20;
                    break;
                case 16:
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    break;
                case 20:
                    inputdata[27] = 0x20;
                    inputdata[28] = 0x20;
                    inputdata[31] = 0x20;
                    inputdata[38] = 0x20;
                    inputdata[127] = 0x20;
                    break;
                case 21:
                    inputdata[128 - 128] = 0x20;
                    inputdata[129 - 128] = 0x20;
                    inputdata[130 - 128] = 0x20;
                    inputdata[131 - 128] = 0x20;
                    inputdata[132 - 128] = 0x20;
                    inputdata[133 - 128] = 0x20;
                    inputdata[7] = 0x20;
                    inputdata[19] = 0x20;
                    inputdata[20] = 0x20;
                    break;
                case 22:
                    inputdata[1] = 0x20;
                    inputdata[3] = 0x20;
                    inputdata[8] = 0x20;
                    inputdata[16] = 0x20;
                    inputdata[24] = 0x20;
                    break;
                case 23:
                    inputdata[24] = 0x20;
                    break;
                case 24:
                    inputdata[1] = 0x20;
                    inputdata[8] = 0x20;
                    inputdata[10] = 0x20;
                    
                    // 28 - 16 to 31 - 16 are indices 12 to 15, and the next four lines cover 28 to
                    // 31.
                    inputdata[28 - 16] = 0x20;
                    inputdata[29 - 16] = 0x20;
                    inputdata[30 - 16] = 0x20;
                    inputdata[31 - 16] = 0x20;
                    inputdata[28] = 0x20;
                    inputdata[29] = 0x20;
                    inputdata[30] = 0x20;
                    inputdata[31] = 0x20;


                    inputdata[16] = 0x20;
                    
                    inputdata[24] = 0x20;
                    inputdata[26] = 0x20;
                    inputdata[42] = 0x20;
                    inputdata[82] = 0x20;
                    inputdata[127] = 0x20;
                    break;
                case 25:
                    inputdata[1] = 0x20;
                    inputdata[13] = 0x20;
                    inputdata[14] = 0x20;
                    inputdata[15] = 0x20;
                    inputdata[16] = 0x20;
                    inputdata[29] = 0x20;
                    inputdata[30] = 0x20;
                    break;
                case 26:
                    inputdata[1] = 0x20;
                    inputdata[8] = 0x20;
                    inputdata[10] = 0x20;
                    inputdata[28 - 16] = 0x20;
                    inputdata[29 - 16] = 0x20;
                    inputdata[30 - 16] = 0x20;
                    inputdata[31 - 16] = 0x20;
                    inputdata[28] = 0x20;
                    inputdata[29] = 0x20;
                    inputdata[30] = 0x20;
                    inputdata[31] = 0x20;
                    // 217 - 128 to 223 - 128 are indices 89 to 95.
                    inputdata[217 - 128] = 0x20;
                    inputdata[218 - 128] = 0x20;
                    inputdata[219 - 128] = 0x20;
                    inputdata[220 - 128] = 0x20;
                    inputdata[221 - 128] = 0x20;
                    inputdata[222 - 128] = 0x20;
                    inputdata[223 - 128] = 0x20;



                    inputdata[16] = 0x20;
                    inputdata[24] = 0x20;
                    inputdata[26] = 0x20;
                    inputdata[123] = 0x20;
                    inputdata[124] = 0x20;
                    inputdata[127] = 0x20;
                    break;
                case 27:
                    break;
                case 28:
                    inputdata[1] = 0x20;
                    inputdata[3] = 0x20;
                    inputdata[10] = 0x20;
                    inputdata[8] = 0x20;
                    inputdata[12] = 0x20;
                    inputdata[16] = 0x20;
                    inputdata[26] = 0x20;
                    inputdata[24] = 0x20;
                    inputdata[28] = 0x20;
                    inputdata[31] = 0x20;
                    inputdata[33] = 0x20;
                    inputdata[37] = 0x20;
                    break;
                case 29:
                    inputdata[1] = 0x20;
                    inputdata[10] = 0x20;
                    inputdata[13] = 0x20;
                    inputdata[14] = 0x20;
                    inputdata[15] = 0x20;
                    inputdata[16] = 0x20;
                    inputdata[26] = 0x20;
                    inputdata[29] = 0x20;
                    inputdata[30] = 0x20;
                    break;
                case 30:
                    break;
                case 31:
                    break;
            }
            
            return inputdata;
        }


        //Creat 4 compoud word
        public byte[] CreatCompoundMap()
        {
            // Checks the four flags in the order TC, SC, Ko, Jp, builds only the first one that is
            // set, and returns null when none is set. Each branch writes every lead/trail byte
            // pair in its ranges into a buffer sized to hold exactly those pairs. It then converts
            // the whole buffer to UTF-16 big-endian with Encoding.Convert.
            int count;
            int i;
            int j;
            byte[] TC_CompoundWord_Big5;
            byte[] SC_CompoundWord_Big5;
            byte[] Ko_CompoundWord_EUC;
            byte[] Jp_CompoundWord_Shift_JIS;
            if (AdvancedSetting.CompoundTCflag)
            {
                // 89 leads (0xA1-0xF9) times 157 trails (63 from 0x40-0x7E plus 94 from 0xA1-0xFE)
                // gives 13973 pairs, which is 27946 bytes.
                TC_CompoundWord_Big5 = new byte[27946];
                Encoding big5 = Encoding.GetEncoding("big5");
                count = 0;
       
                for (i = 0xA1; i < 0xFA; i++)
                {
                    for (j = 0x40; j < 0x7f; j++)
                    {
                        TC_CompoundWord_Big5[count * 2] = (byte)i;
                        TC_CompoundWord_Big5[count * 2 + 1] = (byte)j;
                        count=count+1;
                    }
                    for (j = 0xA1; j < 0xFF; j++)
                    {
                        TC_CompoundWord_Big5[count*2] = (byte)i;
                        TC_CompoundWord_Big5[count*2+1] = (byte)j;
                        count = count + 1;

                    }
                }

                // The result length follows the decoded character count at 2 bytes per UTF-16
                // unit, so it need not equal the input length.
                return Encoding.Convert(big5, Encoding.BigEndianUnicode, TC_CompoundWord_Big5);


            }

            if (AdvancedSetting.CompoundSCflag)
            {
                // 126 leads (0x81-0xFE) times 190 trails (63 from 0x40-0x7E plus 127 from
                // 0x80-0xFE) gives 23940 pairs, which is 47880 bytes.
                SC_CompoundWord_Big5 = new byte[47880];
                Encoding big5 = Encoding.GetEncoding(936);
                count = 0;

                for (i = 0x81; i < 0xFF; i++)
                {
                    for (j = 0x40; j < 0x7f; j++)
                    {
                        SC_CompoundWord_Big5[count * 2] = (byte)i;
                        SC_CompoundWord_Big5[count * 2 + 1] = (byte)j;
                        count=count+1;
                    }
                    for (j = 0x80; j < 0xFF; j++)
                    {
                        SC_CompoundWord_Big5[count * 2] = (byte)i;
                        SC_CompoundWord_Big5[count * 2 + 1] = (byte)j;
                        count=count+1;
                    }
                }
                return Encoding.Convert(big5, Encoding.BigEndianUnicode, SC_CompoundWord_Big5);
            }

            if (AdvancedSetting.CompoundKoflag)
            {
                // 126 leads times 184 trails (58 from 0x41-0x7A plus 126 from 0x81-0xFE) gives
                // 23184 pairs, which is 46368 bytes.
                Ko_CompoundWord_EUC = new byte[46368];
                Encoding Ko = Encoding.GetEncoding(949);
                count = 0;
               
                for (i = 0x81; i < 0xFF; i++)
                {
                    for (j = 0x41; j < 0x7b; j++)
                    {
                        Ko_CompoundWord_EUC[count * 2] = (byte)i;
                        Ko_CompoundWord_EUC[count * 2 + 1] = (byte)j;
                        count = count + 1;
                    }
                    for (j = 0x81; j < 0xFF; j++)
                    {
                        Ko_CompoundWord_EUC[count * 2] = (byte)i;
                        Ko_CompoundWord_EUC[count * 2 + 1] = (byte)j;
                        count = count + 1;
                    }
                }
                return Encoding.Convert(Ko, Encoding.BigEndianUnicode, Ko_CompoundWord_EUC);
            }

            if (AdvancedSetting.CompoundJpflag)
            {
                // Two lead ranges, 31 bytes (0x81-0x9F) and 29 bytes (0xE0-0xFC), each take 188
                // trails (63 from 0x40-0x7E plus 125 from 0x80-0xFC). That is 60 x 188 = 11280
                // pairs, or 22560 bytes.
                Jp_CompoundWord_Shift_JIS = new byte[22560];
                Encoding big5 = Encoding.GetEncoding("Shift_JIS");
                count = 0;

                for (i = 0x81; i < 0xA0; i++)
                {
                    for (j = 0x40; j < 0x7F; j++)
                    {
                        Jp_CompoundWord_Shift_JIS[count * 2] = (byte)i;
                        Jp_CompoundWord_Shift_JIS[count * 2 + 1] = (byte)j;
                        count++;
                    }
                    for (j = 0x80; j < 0xFD; j++)
                    {
                        Jp_CompoundWord_Shift_JIS[count * 2] = (byte)i;
                        Jp_CompoundWord_Shift_JIS[count * 2 + 1] = (byte)j;
                        count++;
                    }
                }
                // count carries on from the first range, so the second block follows directly with
                // no gap.
                for (i = 0xE0; i < 0xFD; i++)
                {
                    for (j = 0x40; j < 0x7F; j++)
                    {
                        Jp_CompoundWord_Shift_JIS[count * 2] = (byte)i;
                        Jp_CompoundWord_Shift_JIS[count * 2 + 1] = (byte)j;
                        count++;
                    }
                    for (j = 0x80; j < 0xFD; j++)
                    {
                        Jp_CompoundWord_Shift_JIS[count * 2] = (byte)i;
                        Jp_CompoundWord_Shift_JIS[count * 2 + 1] = (byte)j;
                        count++;
                    }
                }

                return Encoding.Convert(big5, Encoding.BigEndianUnicode, Jp_CompoundWord_Shift_JIS);
            }

            return null;


        }

        public void DownToDP_Click()
        {
            
            // A version of 0 stops here with a message before any port traffic.
            if (LCM960device.version == 0)
            {
                MessageBox.Show("Cannot Confirm Device Firmware version.");
                return;
            }

            byte[] from;


            // Below 158000, the stored table goes out with argument 34, followed by the stored
            // compound-word tables. From 158000 up, the other stored table goes out with 30 and
            // the version, followed by compound words built at run time.
            if (LCM960device.version < 158000)
            {
                from = (byte[])this.resources.GetObject("LCM960_1271codepage");
                this.AdvancedSetting.DownStateLabel.Text = "Download Codepage Data.";

                if (CommonCOM.LCM960DownloadCodepage(this.serialPort1, this.ConnectSet.ComPort.Text, this.ConnectSet.Baud.SelectedIndex, from, 34, AdvancedSetting.FUprogressBar) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                    return;
                }
                else
                {
                    
                    MessageBox.Show("Codepage Download Completely and start download Compound word");
                    this.AdvancedSetting.DownStateLabel.Text = "";
                    // The progress bar is set back to 1 between stages.
                    this.AdvancedSetting.FUprogressBar.Value = 1;
                    CommonCOM.Send1B40(serialPort1, this.ConnectSet.ComPort.Text, this.ConnectSet.Baud.SelectedIndex);
                    OldDowFN_Click();
                }
            }
            else
            {

                from = (byte[])this.resources.GetObject("codepagelistdata");
                this.AdvancedSetting.DownStateLabel.Text = "Download Codepage Data.";
                
                if (CommonCOM.NewLCM960DownloadCodepage(this.serialPort1, this.ConnectSet.ComPort.Text, this.ConnectSet.Baud.SelectedIndex, from, 30, AdvancedSetting.FUprogressBar, 0, LCM960device.version) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                    return;
                }
                else
                {
                    
                    MessageBox.Show("Codepage Download Completely and start download Compound word");
                    this.AdvancedSetting.DownStateLabel.Text = "";
                    this.AdvancedSetting.FUprogressBar.Value = 1;
                    CommonCOM.Send1B40(serialPort1, this.ConnectSet.ComPort.Text, this.ConnectSet.Baud.SelectedIndex);
                    DowFN_Click();
                }

            }
            // The compound-word methods return nothing, so this refresh runs whether or not they
            // succeeded. A failed code-page download returns before reaching it.
            LoadCodepageList();

        }

        /// <summary>
        /// Download Compound Word (Old Codepage)
        /// </summary>
        public void OldDowFN_Click()
        {
            // Setting all four flags and clearing one per pass sends TC, SC, Korean and Japanese
            // in that order on pages 0xF1 to 0xF4. With four passes the error branch is not
            // reached.
            AdvancedSetting.CompoundTCflag = true;
            AdvancedSetting.CompoundSCflag = true;
            AdvancedSetting.CompoundKoflag = true;
            AdvancedSetting.CompoundJpflag = true;

            byte[] CompoundWord;
            byte page;
            for (int o = 0; o < 4; o++)
            {
                if (AdvancedSetting.CompoundTCflag)
                {
                    page = 0xf1;
                    CompoundWord = (byte[])this.resources.GetObject("Chinese(TC)");
                    AdvancedSetting.CompoundTCflag = false;
                    AdvancedSetting.DownStateLabel.Text = "Download CP-950 data.";
                }
                else if (AdvancedSetting.CompoundSCflag)
                {
                    page = 0xf2;
                    CompoundWord = (byte[])this.resources.GetObject("Chinese(SC)");
                    AdvancedSetting.CompoundSCflag = false;
                    AdvancedSetting.DownStateLabel.Text = "Download CP-936 Data.";
                }
                else if (AdvancedSetting.CompoundKoflag)
                {
                    page = 0xf3;
                    CompoundWord = (byte[])this.resources.GetObject("Korean");
                    AdvancedSetting.CompoundKoflag = false;
                    AdvancedSetting.DownStateLabel.Text = "Download CP-949 Data.";
                }
                else if (AdvancedSetting.CompoundJpflag)
                {
                    page = 0xf4;
                    CompoundWord = (byte[])this.resources.GetObject("Japanese");
                    AdvancedSetting.CompoundJpflag = false;
                    AdvancedSetting.DownStateLabel.Text = "Download CP-932 Data.";
                }
                else
                {
                    MessageBox.Show("CompoundWord File Error.");
                    return;
                }

                // Each table goes out as a 49152-byte block with version 0, unlike DowFN_Click.
                // Any failed pass stops the remaining passes and skips Send1B40.
                if (CommonCOM.LCM960DownloadCompoundWord(this.serialPort1, this.ConnectSet.ComPort.Text, this.ConnectSet.Baud.SelectedIndex, CompoundWord, 49152, AdvancedSetting.FUprogressBar, false, page, 0, 0) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                   
                    return;
                }
            }

            // Send1B40 is sent only after all four passes have succeeded.
            MessageBox.Show("Update Finish !! LCM will restart!!");
            AdvancedSetting.FUprogressBar.Value = 1;
            AdvancedSetting.DownStateLabel.Text = "";
            CommonCOM.Send1B40(serialPort1, this.ConnectSet.ComPort.Text, this.ConnectSet.Baud.SelectedIndex);
        }

        /// <summary>
        /// Download Compound Word (Code page)
        /// </summary>
        public void DowFN_Click()
        {
            // The flags are set before the version check, so an early return leaves all four set.
            AdvancedSetting.CompoundTCflag = true;
            AdvancedSetting.CompoundSCflag = true;
            AdvancedSetting.CompoundKoflag = true;
            AdvancedSetting.CompoundJpflag = true;

            if (LCM960device.version == 0)
            {
            MessageBox.Show("Cannot Confirm Device Firmware version.");
            return;
            }

            byte[] CompoundWord;
            string text;
            byte page;
            for (int u = 0; u < 4; u++)
            {
                // Each pass starts from a fresh zero-filled buffer. The map is copied to its start
                // and the rest stays zero.
                CompoundWord = new byte[49152];
                // The map is built before this pass's flag is cleared below, so it covers the same
                // language the if chain then picks.
                byte[] Compoudmap = CreatCompoundMap();
                for (int i = 0; i < Compoudmap.Length; i++)
                {
                    CompoundWord[i]=Compoudmap[i];
                }

                text = string.Empty;
                if (AdvancedSetting.CompoundTCflag)
                {
                    page = 0xf1;
                    AdvancedSetting.CompoundTCflag = false;
                    // The trailer starts at 0xBF00 (48896): the page byte, 0x0D, the six name
                    // characters at 48898-48903, then an end byte at 48904 (tc 5 + 48899). Map
                    // bytes at 48896 or later are overwritten, and a map longer than 49152 bytes
                    // makes the copy loop throw.
                    CompoundWord[0xBF00] = 0xF1;
                    CompoundWord[0xBF01] = 0x0D;
                    text = "CP-950";
                    for (int tc = 0; tc < text.Length; tc++)
                    {
                        CompoundWord[tc + 48898] = (byte)text[tc];
                        if (tc == text.Length - 1)
                        {
                            CompoundWord[tc + 48899] = 0x0A;
                        }
                    }
                    AdvancedSetting.DownStateLabel.Text = "Download CP-950 data.";
                }
                else if (AdvancedSetting.CompoundSCflag)
                {
                    page = 0xf2;
                    AdvancedSetting.CompoundSCflag = false;
                    CompoundWord[0xBF00] = 0xF2;
                    CompoundWord[0xBF01] = 0x0D;
                    text = "CP-936";
                    for (int tc = 0; tc < text.Length; tc++)
                    {
                        CompoundWord[tc + 48898] = (byte)text[tc];
                        if (tc == text.Length - 1)
                        {
                            CompoundWord[tc + 48899] = 0x0A;
                        }
                    }
                    AdvancedSetting.DownStateLabel.Text = "Download CP-936 Data.";
                }
                else if (AdvancedSetting.CompoundKoflag)
                {
                    page = 0xf3;
                    AdvancedSetting.CompoundKoflag = false;
                    CompoundWord[0xBF00] = 0xF3;
                    CompoundWord[0xBF01] = 0x0D;
                    text = "CP-949";
                    for (int tc = 0; tc < text.Length; tc++)
                    {
                        CompoundWord[tc + 48898] = (byte)text[tc];
                        if (tc == text.Length-1)
                        {
                            CompoundWord[tc + 48899] = 0x0A;
                        }
                    }
                    AdvancedSetting.DownStateLabel.Text = "Download CP-949 Data.";
                }
                else if (AdvancedSetting.CompoundJpflag)
                {
                    page = 0xf4;
                    AdvancedSetting.CompoundJpflag = false;
                    CompoundWord[0xBF00] = 0xF4;
                    CompoundWord[0xBF01] = 0x0D;
                    text = "CP-932";
                    for (int tc = 0; tc < text.Length; tc++)
                    {
                        CompoundWord[tc + 48898] = (byte)text[tc];
                        if (tc == text.Length - 1)
                        {
                            // The CP-932 trailer ends in 0x0B, where the other three end in 0x0A.
                            CompoundWord[tc + 48899] = 0x0B;
                        }
                    }
                    AdvancedSetting.DownStateLabel.Text = "Download CP-932 Data.";
                }
                else
                {
                    MessageBox.Show("CompoundWord File Error.");
                    return;
                }

                
                // Passes the firmware version, where the stored-table path passes 0.
                if (CommonCOM.LCM960DownloadCompoundWord(this.serialPort1, this.ConnectSet.ComPort.Text, this.ConnectSet.Baud.SelectedIndex, CompoundWord, 49152, AdvancedSetting.FUprogressBar, false, page, 0, LCM960device.version) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                    return;
                }
            }

            MessageBox.Show("Update Finish !! VFD will restart!!");
            AdvancedSetting.FUprogressBar.Value = 1;
            AdvancedSetting.DownStateLabel.Text = "";
            CommonCOM.Send1B40(serialPort1, this.ConnectSet.ComPort.Text, this.ConnectSet.Baud.SelectedIndex);
        }



     
        
        

        
        /// <summary>
        /// Send Text to device
        /// </summary>
        public void Send_Click()
        {
            // Empty text sends nothing. An odd length gets a '0' appended and written back to the
            // box, so "ABC" becomes "ABC0" and the sent text always has an even length.
            if (AdvancedSetting.SendCMD.Text.Length != 0)
            {
                if (AdvancedSetting.SendCMD.Text.Length % 2 != 0)
                {
                    AdvancedSetting.SendCMD.Text = AdvancedSetting.SendCMD.Text + '0';
                }
                // Only a false result from SendText shows an error; the port is given with the raw
                // baud index.
                if (CommonCOM.SendText(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, AdvancedSetting.SendCMD.Text) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                }
            }

            
        }
    }
}
