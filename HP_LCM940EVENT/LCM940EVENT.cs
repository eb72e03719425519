/*
 * Connects a settings UI to a serial-attached display. It reads the device's code page list,
 * command-mode list, welcome lines and standby setting into the basic and advanced settings
 * controls, and writes the chosen values back. Device exchanges go through the display object,
 * which keeps the fetched lists (codepagelistdata, commandmodelistdata) and the firmware version
 * for later calls to index into. Code page download and raw sends go through COMMONCOM with this
 * class's own SerialPort. GetSetVFD_Click needs LoadCodepageList and LoadCommandList to succeed
 * first, and DowSetToVFD_Click relies on those lists having filled the Ifont and Command combo
 * boxes in list order. Helpers also pack settings into a caller's buffer, blank fixed byte
 * positions, and build a double-byte-to-UTF-16 table for one CJK encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using CommonClass;

namespace HP_LCM940EVENT
{
    public partial class LCM940EVENT
    {
        /// <summary>
        /// Container that owns serialPort1; both are created together in the constructor and again
        /// in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
		//FOR RESOURCE
        private System.ComponentModel.ComponentResourceManager resources;
        
        //
        public CommonClass.ConnectionSetting ConnectSet;
        /// <summary>
        /// The basic and advanced settings objects are passed in by the caller, and their controls
        /// are read and written directly by every method here.
        /// </summary>
        private HP_LCM940BASESet.LCM940BASESet BasicSetting;
        private HP_LCM940ADVSet.LCM940ADVSet AdvancedSetting;
        /// <summary>
        /// Used only by DownToDP_Click and Send_Click, together with serialPort1; every other
        /// device exchange goes through LM940device, which takes a port name and speed instead of a
        /// SerialPort.
        /// </summary>
        public CommonClass.COMMONCOM CommonCOM;
        //
        public System.IO.Ports.SerialPort serialPort1;
        //
        private Displaymodule.LCM960Display LM940device;

        /// <summary>
        /// Only stores the references it is given and builds the serial port (DTR on) and COMMONCOM
        /// helper; nothing is opened or sent until a click handler runs.
        /// </summary>
        public LCM940EVENT(Displaymodule.LCM960Display device , ConnectionSetting pConnectSet,HP_LCM940BASESet.LCM940BASESet pBasicSetting,HP_LCM940ADVSet.LCM940ADVSet pAdvancedSetting ,System.ComponentModel.ComponentResourceManager FormResources)
        {

            this.LM940device = device;
            this.ConnectSet = pConnectSet;
            this.BasicSetting = pBasicSetting;
            this.AdvancedSetting = pAdvancedSetting;
            this.resources = FormResources;

            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort1.DtrEnable = true;
            this.CommonCOM = new CommonClass.COMMONCOM();
        }
        /// <summary>
        /// Rebuilds the container, port and COMMONCOM exactly as the constructor does, so calling
        /// it replaces those instances; anything that took the public serialPort1 or CommonCOM
        /// earlier keeps the old objects.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort1.DtrEnable = true;
            this.CommonCOM = new CommonClass.COMMONCOM();
        }

        //Get Setting button click
        public void GetSetVFD_Click()
        {
            int disp_baud_rate;
            byte[] VFD_Buff;
            byte[] temp_Line1Str;
            byte[] StandbyPT = null;

            // Both lists must load before any reading starts, because their fill order is what
            // later ties combo box indexes to entries in the device lists.
            if (LoadCodepageList() == false)
            {
                MessageBox.Show("connect error.");
                return;
            }

            if (LoadCommandList() == false)
            {
                MessageBox.Show("connect error.");
                return;
            }

            // Speed rule shared by every LM940device call in this class: Baud index 0 means 9600
            // and any other index means 19200.
            if (ConnectSet.Baud.SelectedIndex != 0)
                disp_baud_rate = 19200;
            else
                disp_baud_rate = 9600;

            // The handlers below cover only the listed serial-port exceptions; any other exception
            // leaves this method, and a failure partway through leaves the earlier controls
            // already updated.
            try
            {
                //get Line1 string value
                temp_Line1Str = new byte[41];  //get 40 bytes
                if (this.LM940device.getWelcomemessage(ConnectSet.ComPort.Text, disp_baud_rate, temp_Line1Str, 1, 1000) == true)
                    BasicSetting.Line1_String.Text = this.LM940device.convertString(1200, temp_Line1Str);

                //get Line2 string value
                VFD_Buff = new byte[41];  //get 40 bytes
                if (this.LM940device.getWelcomemessage(ConnectSet.ComPort.Text, disp_baud_rate, VFD_Buff, 2, 1000) == true)
                    BasicSetting.Line2_String.Text = this.LM940device.convertString(1200, VFD_Buff);
                // The advanced BaudRate choice comes from the connection speed, not from the
                // device: 9600 gives index 0 and 19200 gives index 1, which DowSetToVFD_Click
                // later turns into 3 or 4.
                if (disp_baud_rate == 9600)
                    AdvancedSetting.BaudRate.SelectedIndex = 0;
                else
                    AdvancedSetting.BaudRate.SelectedIndex = 1;

                // Screen saver mode	
                StandbyPT = new Byte[2];
                // pval is filled by getStandbymode but not read afterwards; only the first byte of
                // StandbyPT picks the selection.
                int pval = 0;
                if (this.LM940device.getStandbymode(ConnectSet.ComPort.Text, disp_baud_rate, ref pval, ref StandbyPT, 1000) == true)
                {
                    // This is the reverse of the mapping in DowSetToVFD_Click, keyed on the first
                    // byte only. For example, index 7 is written as 0x2C,0x01, and reading back
                    // 0x2C restores index 7. A byte not listed here leaves the current selection
                    // unchanged.
                    switch (StandbyPT[0])
                    {
                        case 0x00:
                            AdvancedSetting.standby.SelectedIndex = 0;
                            break;
                        case 0x05:
                            AdvancedSetting.standby.SelectedIndex = 1;
                            break;
                        case 0x08:
                            AdvancedSetting.standby.SelectedIndex = 12;   //clock 08:00h	AM
                            break;
                        case 0x0A:
                            AdvancedSetting.standby.SelectedIndex = 2;
                            break;
                        case 0x14:
                            AdvancedSetting.standby.SelectedIndex = 3;
                            break;
                        case 0x1E:
                            AdvancedSetting.standby.SelectedIndex = 4;
                            break;
                        case 0x2C:
                            AdvancedSetting.standby.SelectedIndex = 7;    // clock 08:00h  PM
                            break;
                        case 0x2D:
                            AdvancedSetting.standby.SelectedIndex = 5;
                            break;
                        case 0x34:
                            AdvancedSetting.standby.SelectedIndex = 13;    //clock 9:00h  AM
                            break;
                        case 0x3C:
                            AdvancedSetting.standby.SelectedIndex = 6;
                            break;
                        case 0x58:
                            AdvancedSetting.standby.SelectedIndex = 8;    //clock 10:00h  AM
                            break;
                        case 0x60:
                            AdvancedSetting.standby.SelectedIndex = 14;    //clock 9:00h  PM
                            break;
                        case 0x84:
                            AdvancedSetting.standby.SelectedIndex = 9;  //clock 11:00h
                            break;
                        case 0x8C:
                            AdvancedSetting.standby.SelectedIndex = 15;  //user setting
                            break;
                        case 0xB0:
                            AdvancedSetting.standby.SelectedIndex = 10;  //clock 12:00h
                            break;
                        case 0xDC:
                            AdvancedSetting.standby.SelectedIndex = 11;  //clock 1:00h
                            break;
                        default:
                            break;
                    }
                }



                // clear is sent only after all reads have run, and the success message follows
                // even when individual reads returned false.
                this.LM940device.clear(ConnectSet.ComPort.Text, disp_baud_rate);
                System.Windows.Forms.MessageBox.Show("Device Information Successfully Retrieved", "");
            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
            }
            catch (System.ArgumentOutOfRangeException )
            {
                // ArgumentOutOfRangeException derives from ArgumentException, so its handler has
                // to come first; C# rejects a more general catch placed ahead of a derived one.
                MessageBox.Show("Serial port properties are not vaild value.");
            }
            catch (System.ArgumentException )
            {
                MessageBox.Show("Serial port name are not vaild value.");
            }
            catch (System.IO.IOException )
            {
                MessageBox.Show("The port is in an invalid state.");
            }
            catch (System.InvalidOperationException )
            {
                MessageBox.Show("The specified port is already open.");
            }

        }

        public void DowSetToVFD_Click()
        {
            byte[] CMDModebuffer;
            int STANDBYMode;
            byte[] ScreenBuffer;

            byte[] Line1;
            byte[] Line2;

            int baudrate;

            // Turns the BaudRate index into the value sent to the device: index 0 gives 3 and
            // index 1 gives 4. The current link still uses disp_baud_rate from the connection
            // setting.
            baudrate = AdvancedSetting.BaudRate.SelectedIndex + 3;
            int disp_baud_rate;
            if (ConnectSet.Baud.SelectedIndex != 0)
                disp_baud_rate = 19200;
            else
                disp_baud_rate = 9600;

            try
            {
                //set Codepage value
                byte[] codepageselectdata = LM940device.codepagelistdata[BasicSetting.Ifont.SelectedIndex];
                // Ifont item k was added from codepagelistdata[k] by LoadCodepageList, so the
                // selected index picks the matching entry and its first byte is the code page id.
                // With no selection the index is -1, the list lookup throws
                // ArgumentOutOfRangeException, and the "properties" message is shown.
                if (this.LM940device.setCodepagevalue(ConnectSet.ComPort.Text, disp_baud_rate, codepageselectdata[0]) == false)
                {
                    MessageBox.Show("Connecting Error !! Fail to download codepage setting");
                    return;
                }


                // The name text is bytes 2 through Length-2 of the entry. The checks run in this
                // order and the first match wins, so a name containing "950" or no listed number
                // sends 0. The result of setCharactervalue is not checked, so the download
                // continues either way.
                if (System.Text.Encoding.ASCII.GetString(codepageselectdata, 2, codepageselectdata.Length - 3).Contains("1258") == true)
                    this.LM940device.setCharactervalue(ConnectSet.ComPort.Text, disp_baud_rate, 16);
                else if (System.Text.Encoding.ASCII.GetString(codepageselectdata, 2, codepageselectdata.Length - 3).Contains("kana") == true)
                    this.LM940device.setCharactervalue(ConnectSet.ComPort.Text, disp_baud_rate, 8);
                else if (System.Text.Encoding.ASCII.GetString(codepageselectdata, 2, codepageselectdata.Length - 3).Contains("936") == true)
                    this.LM940device.setCharactervalue(ConnectSet.ComPort.Text, disp_baud_rate, 15);
                else if (System.Text.Encoding.ASCII.GetString(codepageselectdata, 2, codepageselectdata.Length - 3).Contains("949") == true)
                    this.LM940device.setCharactervalue(ConnectSet.ComPort.Text, disp_baud_rate, 13);
                else if (System.Text.Encoding.ASCII.GetString(codepageselectdata, 2, codepageselectdata.Length - 3).Contains("932") == true)
                    this.LM940device.setCharactervalue(ConnectSet.ComPort.Text, disp_baud_rate, 8);
                else
                    this.LM940device.setCharactervalue(ConnectSet.ComPort.Text, disp_baud_rate, 0);

                // Settings go out in a fixed order: code page, character value, baud, command
                // mode, standby, then both welcome lines. A false result stops at that step and
                // leaves the earlier steps already written to the device.
                if (this.LM940device.setBaudratevalue(ConnectSet.ComPort.Text, disp_baud_rate, baudrate) == false)
                {
                    MessageBox.Show("Connecting Error !! Fail to download baudrate setting");
                    return;
                }
                //set command mode value
                CMDModebuffer = LM940device.commandmodelistdata[AdvancedSetting.Command.SelectedIndex];
                // Command item k matches commandmodelistdata[k] because LoadCommandList adds one
                // item per entry in order, even when a name fails to decode.
                if (this.LM940device.setCommandmodevalue(ConnectSet.ComPort.Text, disp_baud_rate, CMDModebuffer[0]) == false)
                {
                    MessageBox.Show("Connecting Error !! Fail to download Command mode setting");
                    return;
                }


                ScreenBuffer = new Byte[2];


                // Defaults to mode 1 with both buffer bytes zero, which is what is sent if the
                // standby index falls outside 0 to 15 (for example -1 when nothing is selected).
                STANDBYMode = 1;


                // Each index writes a fixed two-byte pair that GetSetVFD_Click maps back by its
                // first byte. For example, index 12 writes 0x08,0x07, and reading 0x08 later
                // selects 12 again.
                switch (AdvancedSetting.standby.SelectedIndex)
                {
                    // Index 0 is the only case that switches the mode to 0; it sends the buffer
                    // still holding zeros.
                    case 0:
                        STANDBYMode = 0;
                        break;

                    case 1:
                        ScreenBuffer[0] = 0x05;
                        ScreenBuffer[1] = 0x00;
                        break;
                    case 2:
                        ScreenBuffer[0] = 0x0A;
                        ScreenBuffer[1] = 0x00;
                        break;
                    case 3:
                        ScreenBuffer[0] = 0x14;
                        ScreenBuffer[1] = 0x00;
                        break;

                    case 4:
                        ScreenBuffer[0] = 0x1E;
                        ScreenBuffer[1] = 0x00;
                        break;
                    case 5:
                        ScreenBuffer[0] = 0x2D;
                        ScreenBuffer[1] = 0x00;
                        break;

                    case 6:
                        ScreenBuffer[0] = 0x3C;
                        ScreenBuffer[1] = 0x00;
                        break;
                    case 7:
                        ScreenBuffer[0] = 0x2C;
                        ScreenBuffer[1] = 0x01;
                        break;
                    case 8:
                        ScreenBuffer[0] = 0x58;
                        ScreenBuffer[1] = 0x02;
                        break;
                    case 9:
                        ScreenBuffer[0] = 0x84;
                        ScreenBuffer[1] = 0x03;
                        break;
                    case 10:
                        ScreenBuffer[0] = 0xB0;    //clock 12:00;
                        ScreenBuffer[1] = 0x04;
                        break;
                    case 11:
                        ScreenBuffer[0] = 0xDC;
                        ScreenBuffer[1] = 0x05;
                        break;
                    case 12:
                        ScreenBuffer[0] = 0x08;
                        ScreenBuffer[1] = 0x07;
                        break;
                    case 13:
                        ScreenBuffer[0] = 0x34;
                        ScreenBuffer[1] = 0x08;
                        break;
                    case 14:
                        ScreenBuffer[0] = 0x60;
                        ScreenBuffer[1] = 0x09;
                        break;
                    case 15:
                        //UserSetting;
                        ScreenBuffer[0] = 0x8C;
                        ScreenBuffer[1] = 0x0A;
                        break;
                }

                if (this.LM940device.setStandbymodevalue(ConnectSet.ComPort.Text, disp_baud_rate, STANDBYMode, ScreenBuffer) == false)
                {
                    MessageBox.Show("Connecting Error !! Fail to download Screensaver mode");
                    return;
                }

                Line2 = this.LM940device.convertHex(1200, BasicSetting.Line1_String.Text);
                Line1 = this.LM940device.convertHex(1200, BasicSetting.Line2_String.Text);

                if (this.LM940device.setWelcomemessagevalue(ConnectSet.ComPort.Text, disp_baud_rate, 1, 0, Line2) == false)
                {
                    MessageBox.Show("Connecting Error !! Fail to download welcome Message setting");
                    return;
                }
                if (this.LM940device.setWelcomemessagevalue(ConnectSet.ComPort.Text, disp_baud_rate, 2, 0, Line1) == false)
                {
                    MessageBox.Show("Connecting Error !! Fail to download welcome Message setting");
                    return;
                }

                // reset runs only after every write above has succeeded, since each failure
                // returns before reaching it.
                this.LM940device.reset(ConnectSet.ComPort.Text, disp_baud_rate);

                MessageBox.Show("Device information successfully downloaded.");
            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
            }
            catch (System.ArgumentOutOfRangeException)
            {
                MessageBox.Show("Serial port properties are not vaild value.");
            }
            catch (System.ArgumentException)
            {
                MessageBox.Show("Serial port name are not vaild value.");
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("The port is in an invalid state.");
            }
            catch (System.InvalidOperationException)
            {
                MessageBox.Show("The specified port is already open.");
            }
        }

        //Function output file button click SaveFile
        public unsafe void savesettingtofile(sbyte* VFDWriteBuff)
        {
            *VFDWriteBuff = (sbyte)BasicSetting.Ifont.SelectedIndex;
            *(VFDWriteBuff + 1) = (sbyte)AdvancedSetting.BaudRate.SelectedIndex;
            *(VFDWriteBuff + 2) = (sbyte)AdvancedSetting.Command.SelectedIndex;

            *(VFDWriteBuff + 3) = (sbyte)AdvancedSetting.standby.SelectedIndex;

            byte[] temp_Line1Str = this.LM940device.convertHex(1200, BasicSetting.Line1_String.Text);

            for (int i = 0; i < temp_Line1Str.Length; i++)
            {
                *(VFDWriteBuff + 4 + i) = (sbyte)temp_Line1Str[i];
            }
            int end_loop = temp_Line1Str.Length + 4;
            *(VFDWriteBuff + end_loop) = (sbyte)-1;
            *(VFDWriteBuff + end_loop + 1) = (sbyte)-1;

            byte[] temp_Line2Str = this.LM940device.convertHex(1200, BasicSetting.Line2_String.Text);

            for (int i = 0; i < temp_Line2Str.Length; i++)
            {
                *(VFDWriteBuff + end_loop + 2 + i) = (sbyte)temp_Line2Str[i];
            }

            *(VFDWriteBuff + temp_Line2Str.Length + end_loop + 2) = (sbyte)-1;
            *(VFDWriteBuff + temp_Line2Str.Length + end_loop + 3) = (sbyte)-1;
        }

        //LoadsystemInfo
        public bool LoadCodepageList()
        {
            // Reload stays disabled until this method returns. Every return path below turns it
            // back on.
            BasicSetting.Reload.Enabled = false;
            // Same speed rule as elsewhere: 9600 for Baud index 0, otherwise 19200.
            int disp_baud_rate;
            if (ConnectSet.Baud.SelectedIndex != 0)
                disp_baud_rate = 19200;
            else
                disp_baud_rate = 9600;

            byte[] tempcodepagelistdata;

            string tempcodepagename_ascii;  //for ascii
            // Holds the same 9600 or 19200 value under a different name and is passed where the
            // other methods pass disp_baud_rate.
            int disp_wait_time = disp_baud_rate;


            try
            {
                //get firmware version
                if (LM940device.getFirmwareversion(ConnectSet.ComPort.Text, disp_wait_time, 800) == false)
                {
                    // Firmware version is read first. When it cannot be read, the method stops
                    // before the code page list is touched, so Ifont keeps its items.
                    MessageBox.Show("Fail to confirm device,please check the baudrate or device state and click obtain setting again.");
                    BasicSetting.Reload.Enabled = true;
                    return false;
                }

            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
                BasicSetting.Reload.Enabled = true;
                return false;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                MessageBox.Show("Serial port properties are not vaild value.");
                BasicSetting.Reload.Enabled = true;
                return false;
            }
            catch (System.ArgumentException)
            {
                MessageBox.Show("Serial port name are not vaild value.");
                BasicSetting.Reload.Enabled = true;
                return false;
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("The port is in an invalid state.");
                BasicSetting.Reload.Enabled = true;
                return false;
            }
            catch (System.InvalidOperationException)
            {
                MessageBox.Show("The specified port is already open.");
                BasicSetting.Reload.Enabled = true;
                return false;
            }

            //Print firmware version
            BasicSetting.Firmversion.Text = Convert.ToString(LM940device.version);

            // From here on Ifont is cleared, so any later false return leaves it empty until a
            // successful reload.
            BasicSetting.CompoundWord.SelectedIndex = 0;
            AdvancedSetting.InterCharacterCombo.Enabled = true;
            //Get Codepage list
            BasicSetting.Ifont.Items.Clear();

            try
            {
                // A false result returns without a message. Exceptions from this call are only
                // shown, and execution falls through to the Count check, which then decides using
                // whatever codepagelistdata holds.
                if (this.LM940device.getCodepagelist(ConnectSet.ComPort.Text, disp_wait_time, 1000) == false)
                {
                    BasicSetting.Reload.Enabled = true;
                    return false;
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
            }
            catch (System.ArgumentOutOfRangeException)
            {
                MessageBox.Show("Serial port properties are not vaild value.");
            }
            catch (System.ArgumentException)
            {
                MessageBox.Show("Serial port name are not vaild value.");
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("The port is in an invalid state.");
            }
            catch (System.InvalidOperationException)
            {
                MessageBox.Show("The specified port is already open.");
            }

            // Returns true only when the device list has at least one entry. A list that is not
            // empty but has fewer than three entries adds no items and still returns true.
            if (this.LM940device.codepagelistdata.Count > 0)
            {
                AdvancedSetting.InitCode();
                // The last list entry is not a code page to show; its first byte is the currently
                // selected code page id and is compared against each listed entry.
                byte[] getselectdata = this.LM940device.codepagelistdata[this.LM940device.codepagelistdata.Count - 1];
                // Lists entries 0 through Count-3. For example, with Count 5, entries 0 to 2
                // become Ifont items, entry 4 gives the selection, and entry 3 is neither shown
                // nor compared.
                for (int i = 0; i < (this.LM940device.codepagelistdata.Count - 2); i++)
                {
                    tempcodepagelistdata = this.LM940device.codepagelistdata[i];
                    tempcodepagename_ascii = "";
                    try
                    {
                        // Takes Length-3 bytes from offset 2, so a 10-byte entry gives a
                        // 7-character name. An entry shorter than 3 bytes makes the count or
                        // offset invalid and throws, which ends the load with false.
                        tempcodepagename_ascii = System.Text.Encoding.ASCII.GetString(tempcodepagelistdata, 2, (tempcodepagelistdata.Length - 3));//change to unicode
                    }
                    catch (System.ArgumentOutOfRangeException ee)
                    {
                        MessageBox.Show("Get Codepage List error");
                        BasicSetting.Reload.Enabled = true;
                        return false;
                    }
                    BasicSetting.Ifont.Items.Add(tempcodepagename_ascii);
                    // When several entries share the selected id, the last of them ends up
                    // selected, because each match overwrites the selection.
                    if (tempcodepagelistdata[0] == getselectdata[0])
                        BasicSetting.Ifont.SelectedIndex = BasicSetting.Ifont.Items.Count - 1;


                    // Only names without 936, 950, 932 or 949 fill the advanced code page rows.
                    // The row index is the list index i, so skipped entries leave their rows
                    // unchanged, and CodepageName1 and CodepageID must each have at least Count-2
                    // elements.
                    if (tempcodepagename_ascii.Contains("936") == false && tempcodepagename_ascii.Contains("950") == false &&
                    tempcodepagename_ascii.Contains("932") == false && tempcodepagename_ascii.Contains("949") == false)
                    {
                        AdvancedSetting.CodepageName1[i].Text = tempcodepagename_ascii;
                        AdvancedSetting.CodepageName1[i].Visible = true;
                        AdvancedSetting.CodepageName1[i].ReadOnly = true;
                        // The id byte is used directly as the combo index, so the combo needs more
                        // items than the largest id or the assignment throws.
                        AdvancedSetting.CodepageID[i].SelectedIndex = tempcodepagelistdata[0];
                    }
                    

                }
                BasicSetting.Reload.Enabled = true;
                return true;
            }
            else
            {
                MessageBox.Show("Fail to load Codepage list, please download codepage again.");
                BasicSetting.Reload.Enabled = true;
                return false;
            }
        }

        //LoadInfo
        public bool LoadCommandList()
        {
            // The items are cleared before the device is queried, so a failed query leaves the
            // Command list empty.
            AdvancedSetting.Command.Items.Clear();
            int disp_baud_rate;
            if (ConnectSet.Baud.SelectedIndex != 0)
                disp_baud_rate = 19200;
            else
                disp_baud_rate = 9600;

            byte[] tempcommandlistdata;

            string tempcommandname_ascii;
            
            try
            {
                // Unlike LoadCodepageList, this method never disables Reload; the false path below
                // only turns it on.
                if (this.LM940device.getCommandmodelist(ConnectSet.ComPort.Text, disp_baud_rate, 1000) == false)
                {
                    MessageBox.Show("Fail to get command mode info.");
                    BasicSetting.Reload.Enabled = true;
                    return false;
                }


            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
            }
            catch (System.ArgumentOutOfRangeException)
            {
                MessageBox.Show("Serial port properties are not vaild value.");
            }
            catch (System.ArgumentException)
            {
                MessageBox.Show("Serial port name are not vaild value.");
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("The port is in an invalid state.");
            }
            catch (System.InvalidOperationException)
            {
                MessageBox.Show("The specified port is already open.");
            }


            // An empty list returns false without a message. GetSetVFD_Click then shows its
            // generic "connect error." message.
            if (this.LM940device.commandmodelistdata.Count > 0)
            {

                // As with the code page list, the last entry carries the currently selected
                // command id in its first byte. Here every other entry (0 to Count-2) is listed.
                byte[] getcommandselectdata = this.LM940device.commandmodelistdata[this.LM940device.commandmodelistdata.Count - 1];
                for (int x = 0; x < this.LM940device.commandmodelistdata.Count - 1; x++)
                {
                    tempcommandlistdata = this.LM940device.commandmodelistdata[x];
                    tempcommandname_ascii = "";
                    try
                    {

                        // The name is the entry without its first and last bytes. For example, a
                        // 6-byte entry gives 4 characters from offset 1.
                        tempcommandname_ascii = System.Text.Encoding.ASCII.GetString(tempcommandlistdata, 1, (tempcommandlistdata.Length - 2));//change to unicode
                    }
                    catch (System.ArgumentOutOfRangeException ee)
                    {
                        MessageBox.Show("Get Command List error");
                    }
                    // The item is added even if decoding failed (as an empty string), which keeps
                    // Command item k lined up with commandmodelistdata[k].
                    AdvancedSetting.Command.Items.Add(tempcommandname_ascii);
                    // A later entry with the same id moves the selection to itself. An
                    // out-of-range selection ends the load with false, and the items added so far
                    // are kept.
                    if (tempcommandlistdata[0] == getcommandselectdata[0])
                    {
                        try
                        {

                            AdvancedSetting.Command.SelectedIndex = AdvancedSetting.Command.Items.Count - 1;
                        }
                        catch (System.ArgumentOutOfRangeException ee)
                        {
                            return false;
                        }
                    }
                }
                return true;

            }
            else
            {
                // Reached when the list is empty, including after a caught exception from
                // getCommandmodelist.
                return false;
            }

        }
        //Modifyskiplist
        public byte[] skipdata(byte[] inputdata, int index)
        {
            // Overwrites fixed byte positions of the given array with spaces, in place, and
            // returns that same array. The position set depends on index, and an index with no
            // case leaves the data unchanged. The array must reach the highest position a case
            // writes (127 for cases 20, 24 and 26), or IndexOutOfRangeException is thrown.
            switch (index)
            {
                case 8://Welcome Guide
                    inputdata[103] = (byte)' ';
                    inputdata[114] = (byte)' ';
                    break;
                case 9://Window7 Starter
                    break;

                case 10://WindowsXP
                    inputdata[1] = (byte)' ';
                    inputdata[13] = (byte)' ';
                    inputdata[15] = (byte)' ';
                    inputdata[16] = (byte)' ';
                    inputdata[29] = (byte)' ';
                    break;
                case 11://Windows8
                    break;
                case 12://Win8.1
                    break;
                case 13://Wincow8.1 
                    break;
                case 14://Windows8  
                    // The loop runs i from 129 to 143 and writes i-128, so positions 1 to 15 are
                    // blanked except 5 (skipped at i == 133). The later loops blank 24 to 31, 91
                    // to 94 and 124 to 127.
                    for (int i = (129); i < (129 + 15); i++)
                        if (i != 133)
                            inputdata[i - 128] = (byte)' ';
                    inputdata[16] = (byte)' ';
                    for (int i = 152; i < 160; i++)
                        inputdata[i - 128] = (byte)' ';
                    for (int i = 219; i < 223; i++)
                        inputdata[i - 128] = (byte)' ';
                    for (int i = 252; i < 256; i++)
                        inputdata[i - 128] = (byte)' ';
                    break;
                case 15://Welcome(ENG/CHS/ESP/ENG ; G723-63940)
                    inputdata[0] = (byte)' ';
                    inputdata[1] = (byte)' ';
                    inputdata[4] = (byte)' ';
                    inputdata[6] = (byte)' ';
                    inputdata[13] = (byte)' ';
                    inputdata[14] = (byte)' ';
                    inputdata[15] = (byte)' ';
                    inputdata[16] = (byte)' ';
                    break;
                case 16://Windows7
                    break;
                case 17://Windows7 Professional Edition
                    break;
                case 18://Windows7 Ultimate Edition
                    break;
                case 19:
                    break;
                case 20://Windows7 Enterprise
                    inputdata[27] = (byte)' ';
                    inputdata[28] = (byte)' ';
                    inputdata[31] = (byte)' ';
                    inputdata[38] = (byte)' ';
                    inputdata[127] = (byte)' ';
                    break;
                case 21://Windows7 Home
                    // Writes positions 0 to 5 (i from 128 to 133, minus 128).
                    for (int i = (128); i < (128 + 6); i++)
                        inputdata[i - 128] = (byte)' ';
                    inputdata[7] = (byte)' ';
                    inputdata[19] = (byte)' ';
                    inputdata[20] = (byte)' ';
                    break;
                case 22:
                    inputdata[1] = (byte)' ';
                    inputdata[3] = (byte)' ';
                    inputdata[8] = (byte)' ';
                    inputdata[16] = (byte)' ';
                    inputdata[24] = (byte)' ';
                    break;
                case 23:
                    inputdata[24] = (byte)' ';
                    break;
                case 24://Windows7 Starter
                    inputdata[1] = (byte)' ';
                    inputdata[8] = (byte)' ';
                    inputdata[10] = (byte)' ';
                    // Each pass blanks two positions 16 apart: i from 28 to 31 covers 28 to 31 and
                    // also 12 to 15.
                    for (uint i = 28; i < 28 + 4; i++)
                    {
                        inputdata[i - 16] = (byte)' ';
                        inputdata[i] = (byte)' ';
                    }

                    inputdata[16] = (byte)' ';
                    inputdata[24] = (byte)' ';
                    inputdata[26] = (byte)' ';
                    inputdata[42] = (byte)' ';
                    inputdata[82] = (byte)' ';
                    inputdata[127] = (byte)' ';
                    break;

                case 25://LCM_WIN_7_HP
                    inputdata[1] = (byte)' ';
                    inputdata[13] = (byte)' ';
                    inputdata[14] = (byte)' ';
                    inputdata[15] = (byte)' ';
                    inputdata[16] = (byte)' ';
                    inputdata[29] = (byte)' ';
                    inputdata[30] = (byte)' ';
                    break;
                case 26://Windows7 QS
                    inputdata[1] = (byte)' ';
                    inputdata[8] = (byte)' ';
                    inputdata[10] = (byte)' ';
                    for (uint i = 28; i < (28 + 4); i++)
                    {
                        inputdata[i - 16] = (byte)' ';
                        inputdata[i] = (byte)' ';
                    }
                    // This second loop adds positions 89 to 95 (i from 217 to 223, minus 128).
                    for (int i = (217); i < (217 + 7); i++)
                        inputdata[i - 128] = (byte)' ';

                    inputdata[16] = (byte)' ';
                    inputdata[24] = (byte)' ';
                    inputdata[26] = (byte)' ';
                    inputdata[123] = (byte)' ';
                    inputdata[124] = (byte)' ';
                    inputdata[127] = (byte)' ';
                    break;
                case 27:
                    break;
                case 28://Windows7 English multi-line
                    inputdata[1] = (byte)' ';
                    inputdata[3] = (byte)' ';
                    inputdata[10] = (byte)' ';
                    inputdata[8] = (byte)' ';
                    inputdata[12] = (byte)' ';
                    inputdata[16] = (byte)' ';
                    inputdata[26] = (byte)' ';
                    inputdata[24] = (byte)' ';
                    inputdata[28] = (byte)' ';
                    inputdata[31] = (byte)' ';
                    inputdata[33] = (byte)' ';
                    inputdata[37] = (byte)' ';
                    break;
                case 29://Windows7-Japanese
                    inputdata[1] = (byte)' ';
                    inputdata[10] = (byte)' ';
                    inputdata[13] = (byte)' ';
                    inputdata[14] = (byte)' ';
                    inputdata[15] = (byte)' ';
                    inputdata[16] = (byte)' ';
                    inputdata[26] = (byte)' ';
                    inputdata[29] = (byte)' ';
                    inputdata[30] = (byte)' ';
                    break;
            }
            // The return value is the input array itself, so the caller's array already holds the
            // changes.
            return inputdata;
        }
        //CreatCompoundMap
        public byte[] CreatCompoundMap()
        {
            int sIndex = 0;
            byte[] strcompoundstring;
            HP_LCM940ADVSet.LCM940ADVSet ddi = this.AdvancedSetting;

            // The flags are checked in a fixed order (traditional, simplified, Korean, Japanese),
            // so only the first flag that is set produces a table.
            if (ddi.CompoundTCflag == true)
            {
                // Size check: leads 0xA1 to 0xF9 are 89 values, and trails 0x40 to 0x7E plus 0xA1
                // to 0xFE are 63 + 94 = 157 values. That gives 89 × 157 = 13973 codes of 2 bytes
                // each, 27946 = 0x6D2A bytes, exactly filled by the loops.
                strcompoundstring = new byte[0x6D2A]; //Traditional Chinese big5 : 89 lead bytes * 157 trail bytes * 2
                System.Text.Encoding fromEncoding = System.Text.Encoding.Unicode;
                System.Text.Encoding gb = System.Text.Encoding.GetEncoding(950);

                sIndex = 0;
                // Writes every lead/trail pair in order: the lead byte at sIndex*2 and the trail
                // byte at sIndex*2+1. The table order therefore follows lead first, then trail.
                for (int i = 0xA1; i < 0xFA; i++)
                {
                    for (int j = 0x40; j < 0x7F; j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }

                    for (int j = 0xA1; j < 0xFF; j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }
                }

                // Decodes the whole run of pairs with code page 950 and re-encodes it as
                // big-endian UTF-16. Pairs the decoder cannot map come through as its replacement
                // character instead of failing.
                return System.Text.Encoding.Convert(gb, System.Text.Encoding.BigEndianUnicode, strcompoundstring);
            }
            else if (ddi.CompoundSCflag == true)
            {
                // Leads 0x81 to 0xFE are 126 values, and trails 0x40 to 0x7E plus 0x80 to 0xFE are
                // 63 + 127 = 190 values. That gives 126 × 190 = 23940 pairs, which matches the
                // array size.
                strcompoundstring = new byte[23940 * 2]; //Simplified Chinese GBK encoding GB2312 plus GBK 12288
                System.Text.Encoding fromEncoding = System.Text.Encoding.Unicode;
                System.Text.Encoding gb = System.Text.Encoding.GetEncoding(936);

                sIndex = 0;
                for (int i = 0x81; i < 0xFF; i++)
                {
                    for (int j = 0x40; j < 0x7F; j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }

                    for (int j = 0x80; j < 0xFF; j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }

                }
                return System.Text.Encoding.Convert(gb, System.Text.Encoding.BigEndianUnicode, strcompoundstring);

            }
            else if (ddi.CompoundKoflag == true)
            {
                // Leads 0x81 to 0xFE are 126 values, and trails 0x41 to 0x7A plus 0x81 to 0xFE are
                // 58 + 126 = 184 values. That gives 126 × 184 = 23184 pairs, so the loops fill the
                // array exactly.
                strcompoundstring = new byte[23184 * 2]; //Korean:  {0x81-0xfe}  × {0x41-0x7a, 0x81-0xfe} = 23184

                System.Text.Encoding unicode = System.Text.Encoding.Unicode;
                System.Text.Encoding gb = System.Text.Encoding.GetEncoding(949);

                sIndex = 0;
                for (int i = 0x81; i < 0xFF; i++)
                {
                    for (int j = 0x41; j < (0x7a + 1); j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }

                    for (int j = 0x81; j < 0xFF; j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }

                }

                return System.Text.Encoding.Convert(gb, System.Text.Encoding.BigEndianUnicode, strcompoundstring);
            }
            else if (ddi.CompoundJpflag == true)
            {
                // Two lead ranges, 0x81 to 0x9F (31 values) and 0xE0 to 0xFC (29 values), each
                // with trails 0x40 to 0x7E plus 0x80 to 0xFC (63 + 125 = 188). That gives 60 × 188
                // = 11280 pairs.
                strcompoundstring = new byte[11280 * 2];       //Japanese JS X 0208 change encode to SHIFT_JIS -> cp932  (8836)
                System.Text.Encoding fromEncoding = System.Text.Encoding.Unicode;
                System.Text.Encoding gb = System.Text.Encoding.GetEncoding(932);

                sIndex = 0;
                for (int i = 0x81; i < 0xA0; i++)
                {
                    for (int j = 0x40; j < 0x7F; j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }

                    for (int j = 0x80; j < 0xFD; j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }

                }

                // sIndex carries on from the first lead range, so the second range's pairs follow
                // directly after it in the same array.
                for (int i = 0xE0; i < 0xFD; i++)
                {
                    for (int j = 0x40; j < 0x7F; j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }

                    for (int j = 0x80; j < 0xFD; j++)
                    {
                        strcompoundstring[sIndex * 2] = (byte)i;
                        strcompoundstring[sIndex * 2 + 1] = (byte)j;
                        sIndex++;
                    }

                }

                return System.Text.Encoding.Convert(gb, System.Text.Encoding.BigEndianUnicode, strcompoundstring);
            }
            // With no compound flag set, there is no table and callers get null.
            return null;
        }
        
        //Download code page and compound mapping
        public void DownToDP_Click()
        {
            // Ifont is emptied before the download. It is refilled only by the LoadCodepageList
            // call on success, so a failed download leaves it empty.
            BasicSetting.Ifont.Items.Clear();
            // The code page data sent to the device comes from the form's resources, not from the
            // device list.
            byte[] Buff = (byte[])this.resources.GetObject("codepagelistdata");
            AdvancedSetting.DownStateLabel.Text = "Download Codepage Data.";

            // This call takes the raw Baud index, not 9600 or 19200. It also uses
            // LM940device.version, which is only set once LoadCodepageList has read the firmware.
            if (CommonCOM.NewLCM960DownloadCodepage(this.serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, Buff, 30
                , AdvancedSetting.FUprogressBar, 0, this.LM940device.version) == false)
            {
                MessageBox.Show("Connecting Error !!");
                return;
            }
            else
            {
                MessageBox.Show("Codepage Download Completely and start download Compound word");
                AdvancedSetting.DownStateLabel.Text = "";
                // The progress bar is reset before the compound word step reuses it.
                AdvancedSetting.FUprogressBar.Value = 1;
                CommonCOM.Send1B40(this.serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex);

                // The compound word download runs only after a successful code page download.
                DowFN_Click();

                // Reloads the list so Ifont and the advanced rows show what the device now
                // reports; its return value is not used here.
                LoadCodepageList();
             }
        }


        //Function Transmit button click
        public void Send_Click()
        {
            // Empty text sends nothing and shows no message.
            if (AdvancedSetting.SendCMD.Text.Length != 0)
            {
                // Odd-length text is padded to an even length, and the padding is written back
                // into the text box. For example, "1B4" becomes "1B40" both on screen and in what
                // is sent.
                if (AdvancedSetting.SendCMD.Text.Length % 2 != 0)
                {
                    AdvancedSetting.SendCMD.Text += "0";
                }
                // Sends through this class's serialPort1 with the raw Baud index, the same way the
                // code page download does.
                if (CommonCOM.SendText(this.serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, AdvancedSetting.SendCMD.Text) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                }
            }
    }


    }
}
