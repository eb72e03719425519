/*
 * Connects the settings panels of a serial display tool to an LD960Display device. It reads the
 * firmware version, the code page list and the command mode list to fill combo boxes, and it
 * pushes code page tables, compound-word maps, raw command text and 320×32 images through
 * COMMONCOM. Each operation reads the port name and baud index from ConnectSet when it runs and
 * reuses one SerialPort. The firmware version decides which list layout and which download routine
 * apply. DownToDP_Click chains the code page download, Send1B40, the compound-word downloads and a
 * final LoadCodepageList, and the four Compound flags on AdvancedSetting steer CreatCompoundMap
 * during DowFN_Click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using CommonClass;
using Jalvirix_LD960BASESet;
using Jalvirix_LD960GRAPSet;
using Jalvirix_LD960ADVSet;
using Jalvirix_LD960FILE;

using Displaymodule;

using System.IO;
using System.Resources;

namespace ElveRa
{
    /// <summary>
    /// Holds references to the settings panels and the device object that the caller passes in, and
    /// does not create them. Every method therefore writes straight into the caller's controls and
    /// reads the device's cached query results.
    /// </summary>
    public class LD960EVENT
    {
        /// <summary>
        /// Container that owns serialPort1; InitializeComponent creates it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Source of the port name (ComPort.Text) and the baud selection (Baud.SelectedIndex),
        /// which every device call below reads afresh.
        /// </summary>
        public ConnectionSetting ConnectSet;
        /// <summary>
        /// Resource manager handed in by the form. DownToDP_Click and Old960DownFN_Click use it to
        /// pull the embedded code page and compound-word byte blocks out by name.
        /// </summary>
        ComponentResourceManager resources;

        /// <summary>
        /// Settings panels whose controls the methods below read and rewrite directly.
        /// </summary>
        LD960BASESet BasicSetting;
        LD960GRAPSet GraphicSetting;
        LD960ADVSet AdvancedSetting;
        /// <summary>
        /// Built in InitializeComponent from the device and three of the settings panels.
        /// </summary>
        LD960FILE LD960File;

        /// <summary>
        /// Helper that performs the transfers; every download or send method hands it serialPort1
        /// together with the port name and the baud index.
        /// </summary>
        public COMMONCOM CommonCOM;
        

        //Serial Port 
        public SerialPort serialPort1;
        /// <summary>
        /// Device object. Its query methods fill version, codepagelistdata and commandmodelistdata,
        /// and this class then reads those values to build the combo boxes.
        /// </summary>
        LD960Display LD960device;

        /// <summary>
        /// All references are stored before InitializeComponent runs, because that method builds
        /// LD960FILE from LD960device, ConnectSet, BasicSetting and AdvancedSetting; calling it
        /// first would pass null fields.
        /// </summary>
        public LD960EVENT(LD960Display device, ConnectionSetting pConnectSet, LD960BASESet pBasicSetting, LD960GRAPSet pGraphicSetting, LD960ADVSet pAdvancedSetting, ComponentResourceManager FormResources)
        {
            //setting the getsetting form class
            LD960device = device;
            ConnectSet = pConnectSet;
            BasicSetting = pBasicSetting;
            GraphicSetting = pGraphicSetting;
            AdvancedSetting = pAdvancedSetting;

            resources = FormResources;
            InitializeComponent();
            
        }

        //實作宣告初始化
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort1.DtrEnable = true;

            LD960File = new LD960FILE(LD960device, ConnectSet, BasicSetting, AdvancedSetting);
            CommonCOM = new COMMONCOM();
        }

        #region Open Port Function

        /// <summary>
        /// Queries the device and rebuilds the code page list in BasicSetting.Ifont and the command
        /// list in AdvancedSetting.Command. It returns false after a failure, usually with a
        /// message box, and true otherwise. The firmware version is read first and decides the
        /// layout: above 302400 both lists come from the device; otherwise the command names and
        /// compound-word choices are fixed in code and only the code page names are read.
        /// </summary>
        public bool LoadCodepageList()
        {
            // Reload stays disabled while the port is queried. The query-failure paths and the
            // success path after clear enable it again; the outer exception handlers do not.
            BasicSetting.Reload.Enabled = false;
            int baudarete;
            // Baud index 1 selects 19200; any other index, including -1 for no selection, gives
            // 9600.
            if (ConnectSet.Baud.SelectedIndex != 1)
            {
                baudarete = 9600;
            }
            else
            {
                baudarete = 19200;
            }

            // ArgumentOutOfRangeException is handled before ArgumentException because it derives
            // from it, and C# requires the derived type to be caught first.
            try
            {
                //Getting software version info
                if (LD960device.getFirmwareversion(ConnectSet.ComPort.Text, baudarete, 800) == false)
                {
                    MessageBox.Show("Fail to confirm device,please check the baudrate or device state and click obtain setting again.");
                    BasicSetting.Reload.Enabled = true;
                    return false;
                }
                else
                {
                    // The version is shown as its plain decimal value. The same number is compared
                    // against thresholds below and in DownToDP_Click and DowFN_Click.
                    BasicSetting.Firmversion.Text = Convert.ToString(LD960device.version);
                }

                // A failed list query returns false without a message box of its own.
                if (LD960device.getCodepagelist(ConnectSet.ComPort.Text, baudarete, 1000) == false)
                {
                    BasicSetting.Reload.Enabled = true;
                    return false;
                }

                //Clear the monitor
                LD960device.clear(ConnectSet.ComPort.Text, baudarete);
                BasicSetting.Reload.Enabled = true;

                #region Set Storage data list in Basic Setting.

                // In this branch the compound-word combo and its label are hidden, and both the
                // command list and the code page names are filled from device data.
                if (LD960device.version > 302400)
                {
                    BasicSetting.Ifont.Items.Clear();
                    BasicSetting.CompoundWord.Visible = false;
                    BasicSetting.label2.Visible = false;

                    #region Get command mode list.
                    // LoadCommandList runs its own query and its result is ignored here, so a
                    // command-list failure does not stop the code page list from loading.
                    LoadCommandList();
                    #endregion

                    #region Get list of code page name in VFD
                    if (LD960device.codepagelistdata.Count > 0)
                    {

                        // The last entry serves as the state record: its first byte is matched
                        // against each name entry's first byte to pick the selection.
                        Byte[] bytestate = LD960device.codepagelistdata[LD960device.codepagelistdata.Count - 1];
                        string CodepageName = "";
                        // The loop stops at Count - 2, so the last two entries are never listed as
                        // names; with 6 entries only indices 0 to 3 are read.
                        for (int i = 0; i < LD960device.codepagelistdata.Count - 2; i++)
                        {
                            Byte[] ByteName = LD960device.codepagelistdata[i];
                            CodepageName = "";
                            try
                            {
                                // The name starts at byte 2 and leaves out the final byte, so a
                                // 10-byte entry yields the 7 bytes at indices 2 to 8. An entry
                                // shorter than 3 bytes gives a negative count, which throws and
                                // ends the whole load with false.
                                CodepageName = System.Text.Encoding.ASCII.GetString(ByteName, 2, ByteName.Length - 3);//對應name長度
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                MessageBox.Show("Get Codepage List error");
                                return false;
                            }

                            BasicSetting.Ifont.Items.Add(CodepageName);
                            // When several entries share the state byte, the last match wins
                            // because SelectedIndex is overwritten each time.
                            if (ByteName[0] == bytestate[0])
                            {
                                BasicSetting.Ifont.SelectedIndex = BasicSetting.Ifont.Items.Count - 1;
                            }
                        }
                    }
                    #endregion
                }
                #endregion
                else
                {
                    #region compound word list and command list from code page list file
                    #region Bind the compound word combo box
                    // In this branch the five compound-word choices are fixed in code and shown,
                    // and Disable is preselected.
                    BasicSetting.CompoundWord.Items.Clear();
                    BasicSetting.CompoundWord.Items.Add("Disable");
                    BasicSetting.CompoundWord.Items.Add("Traditional Chinese");
                    BasicSetting.CompoundWord.Items.Add("Simple Chinese");
                    BasicSetting.CompoundWord.Items.Add("Korean");
                    BasicSetting.CompoundWord.Items.Add("Japanese");

                    BasicSetting.CompoundWord.SelectedIndex = 0;
                    BasicSetting.CompoundWord.Visible = true;
                    BasicSetting.label2.Visible = true;
                    #endregion

                    #region Bind the code page combo box
                    BasicSetting.Ifont.Items.Clear();
                    // The command list is also fixed here rather than read from the device, and
                    // index 0 is selected.
                    string[] CommandBind = { "ULTIMATE (Default)", "LD540", "EPSON", "UTC-Standard", "UTC-Enchange", "AEDEX", "ADM788", "DSP800", "CD5220", "EMAX", "LOGIC Control" };
                    AdvancedSetting.Command.Items.Clear();
                    AdvancedSetting.Command.Items.AddRange(CommandBind);
                    AdvancedSetting.Command.SelectedIndex = 0;      //Decide the command symbol.
                    #endregion

                    #region 儲存code page name

                    #region Compare CodepageList file to sort codepage name.

                    // Holds the first entry, which is listed first and is kept out of both the
                    // filter and the sort.
                    string NonAnu_Code_1252 = "";
                    List<string> Codepath = new System.Collections.Generic.List<string>();
                    for (int i = 0; i < LD960device.codepagelistdata.Count; i++)
                    {
                        Byte[] bytestate = LD960device.codepagelistdata[i];
                        string CodepageName = "";
                        int Cpaint = 0;
                        try
                        {
                            // The scan runs from index 1 to the end and keeps overwriting Cpaint,
                            // so Cpaint ends at the last 0x0D byte; with no 0x0D it stays 0.
                            for (int j = 1; j < bytestate.Length; j++)
                            {
                                if (bytestate[j] == 0x0D)
                                {
                                    Cpaint = j;
                                }
                            }

                            // Both pieces are cut around Cpaint. For a 7-byte entry with 0x0D at
                            // index 3, the first piece is bytes 1 to 3 and the bracketed piece is
                            // bytes 3 to 5, so the final byte is never shown. When Cpaint is 0 the
                            // first piece is empty and the bracket holds bytes 0 to the
                            // second-last byte. An empty entry throws here and ends the load with
                            // false after Reload is enabled again.
                            CodepageName = System.Text.Encoding.ASCII.GetString(bytestate, 1, Cpaint);
                            //數字
                            CodepageName += "[";
                            CodepageName += System.Text.Encoding.ASCII.GetString(bytestate, Cpaint, bytestate.Length - Cpaint - 1);
                            CodepageName += "]";
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            MessageBox.Show("Get Codepage List error");
                            BasicSetting.Reload.Enabled = true;
                            return false;
                        }
                        // Entry 0 is set aside and added first, whatever its name.
                        if (i == 0)
                        {
                            NonAnu_Code_1252 = CodepageName;
                        }
                        else
                        {
                            // Entries naming CP936, CP950, CP932 or CP949 are left out; the empty
                            // branch means only the other entries are kept.
                            if (CodepageName.Contains("CP936") || CodepageName.Contains("CP950") || CodepageName.Contains("CP932") || CodepageName.Contains("CP949"))
                            {
                            }
                            else
                            {
                                Codepath.Add(CodepageName);
                            }
                        }

                    }
                    // Sorting uses the default string comparer and covers only the filtered names,
                    // so entry 0 stays on top.
                    Codepath.Sort();//Fill the order to Codepage List combe box.
                    #endregion
                    // Entry 0 goes first and index 0 is selected, so after a reload the first
                    // device entry is the current choice in this branch.
                    BasicSetting.Ifont.Items.Add(NonAnu_Code_1252);
                    for (int i = 0; i < Codepath.Count; i++)
                    {
                        BasicSetting.Ifont.Items.Add(Codepath[i]);
                    }

                    BasicSetting.Ifont.SelectedIndex = 0;
                    #endregion
                    #endregion
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
                return false;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                MessageBox.Show("Serial port properties are not vaild value.");
                return false;
            }
            catch (System.ArgumentException)
            {
                MessageBox.Show("Serial port name are not vaild value.");
                return false;
            }
            catch (System.IO.IOException)
            {

                MessageBox.Show("The port is in an invalid state.");
                return false;
            }
            catch (System.InvalidOperationException)
            {

                MessageBox.Show("The specified port is already open.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills AdvancedSetting.Command from the device's command mode list and selects the entry
        /// whose first byte matches the first byte of the last entry. It returns false with a
        /// message when the query fails, and false with no message when the list is empty or the
        /// selection throws; otherwise it returns true. The combo is cleared first, so a failed
        /// query leaves it empty.
        /// </summary>
        public bool LoadCommandList()
        {
            AdvancedSetting.Command.Items.Clear();
            int baudarete;
            // Here baud index 0 gives 9600 and any other index, including -1, gives 19200.
            if (ConnectSet.Baud.SelectedIndex == 0)
            {
                baudarete = 9600;
            }
            else
            {
                baudarete = 19200;
            }

            try
            {
                #region Get command mode list.
                if (LD960device.getCommandmodelist(ConnectSet.ComPort.Text, baudarete, 1000) == false)
                {
                    MessageBox.Show("Fail to get command mode info.");
                    return false;
                }

                if (LD960device.commandmodelistdata.Count > 0)
                {
                    Byte[] bytestate = LD960device.commandmodelistdata[LD960device.commandmodelistdata.Count - 1];
                    // Every entry except the last is a name; the last only supplies the state
                    // byte, so a one-entry list adds nothing to the combo.
                    for (int i = 0; i < LD960device.commandmodelistdata.Count - 1; i++)
                    {
                        Byte[] ByteName = LD960device.commandmodelistdata[i];
                        string CommandModeName = "";
                        try
                        {
                            // Name bytes run from index 1 to the second-last byte, so a 6-byte
                            // entry gives 4 characters. A decode failure shows a message but still
                            // adds an empty string and carries on.
                            CommandModeName = System.Text.Encoding.ASCII.GetString(ByteName, 1, ByteName.Length - 2);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            MessageBox.Show("Get Command List error");
                        }

                        AdvancedSetting.Command.Items.Add(CommandModeName);//對應name長度
                        // The last matching entry wins, because SelectedIndex is overwritten on
                        // each match.
                        if (ByteName[0] == bytestate[0])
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
                }
                else
                {
                    return false;
                }
                #endregion
            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
                return false;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                MessageBox.Show("Serial port properties are not vaild value.");
                return false;
            }
            catch (System.ArgumentException)
            {
                MessageBox.Show("Serial port name are not vaild value.");
                return false;
            }
            catch (System.IO.IOException)
            {

                MessageBox.Show("The port is in an invalid state.");
                return false;
            }
            catch (System.InvalidOperationException)
            {

                MessageBox.Show("The specified port is already open.");
                return false;
            }


            return true;
        }

        /// <summary>
        /// Replaces chosen positions of a byte array with 0x20, depending on index, and returns the
        /// same array, which it modifies in place. Indexes 9, 11, 12 and 13, and any value not
        /// listed, leave the array unchanged. Cases 14, 20, 24 and 26 write index 127, so for those
        /// cases the array needs at least 128 bytes.
        /// </summary>
        public byte[] skipdata(byte[] inputdata, int index)
        {
            switch (index)
            {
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
                    // The loop bounds are written from 128 upward and shifted down by 128. Values
                    // 129 to 143 set indices 1 to 15, except 5 (i = 133); 152 to 159 set 24 to 31;
                    // 219 to 222 set 91 to 94; and 252 to 255 set 124 to 127.
                    for (int i = 129; i < 144; i++)
                    {
                        if (i != 133)
                        {
                            inputdata[i - 128] = 0x20;
                        }
                    }
                    inputdata[16] = 0x20;
                    for (int i = 152; i < 160; i++)
                    {
                        inputdata[i - 128] = 0x20;
                    }
                    for (int i = 219; i < 223; i++)
                    {
                        inputdata[i - 128] = 0x20;
                    }
                    for (int i = 252; i < 256; i++)
                    {
                        inputdata[i - 128] = 0x20;
                    }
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
                case 20:
                    inputdata[27] = 0x20;
                    inputdata[28] = 0x20;
                    inputdata[31] = 0x20;
                    inputdata[38] = 0x20;
                    inputdata[127] = 0x20;
                    break;
                case 21:

                    // i from 128 to 133 sets indices 0 to 5.
                    for (int i = 128; i < 134; i++)
                    {
                        inputdata[i - 128] = 0x20;
                    }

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
                    // Each pass sets two indices, i - 16 and i, so indices 12 to 15 and 28 to 31
                    // are both covered.
                    for (uint i = 28; i < 32; i++)
                    {
                        inputdata[i - 16] = 0x20;
                        inputdata[i] = 0x20;
                    }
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
                    for (uint i = 28; i < 32; i++)
                    {
                        inputdata[i - 16] = 0x20;
                        inputdata[i] = 0x20;
                    }
                    // 0xD9 to 0xDF minus 128 sets indices 89 to 95.
                    for (int i = 0xD9; i < 0xE0; i++)
                    {
                        inputdata[i - 128] = 0x20;
                    }
                    inputdata[16] = 0x20;
                    inputdata[24] = 0x20;
                    inputdata[26] = 0x20;
                    inputdata[123] = 0x20;
                    inputdata[124] = 0x20;
                    inputdata[127] = 0x20;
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
                    inputdata[14]= 0x20;
                    inputdata[15] = 0x20;
                    inputdata[16] = 0x20;
                    inputdata[26] = 0x20;
                    inputdata[29] = 0x20;
                    inputdata[30] = 0x20;
                    break;
                default:
                    break;
            }
            return inputdata;
        }

        /// <summary>
        /// Builds the double-byte Unicode table for the first compound flag that is set, checked in
        /// the order traditional Chinese, simplified Chinese, Korean, Japanese, and returns null
        /// when no flag is set. Each branch lists every lead/trail byte pair in the ranges given
        /// for its code page, in order and two bytes per pair. It then converts the whole buffer
        /// from that code page to big-endian UTF-16.
        /// </summary>
        public byte[] CreatCompoundMap()
        {
            if (AdvancedSetting.CompoundTCflag)
            {
                // Lead bytes 161 to 249 are 89 values, each with 63 trail bytes (64 to 126) plus
                // 94 more (161 to 254). That gives 89 × 157 = 13973 pairs, or 27946 bytes, which
                // fills the array exactly.
                byte[] b = new byte[27946];
                Encoding encReal = Encoding.Unicode; // 使用 Unicode format 來存放字串
                Encoding encWrite = Encoding.GetEncoding(950); // 寫檔的 encoding 用 big5
                int num = 0;
                for (int i1 = 161; i1 < 250; i1++)
                {
                    for (int i = 64; i < 127; i++)
                    {
                        b[num * 2] = (byte)i1;
                        b[num * 2 + 1] = (byte)i;
                        num++;
                    }
                    for (int i = 161; i < 255; i++)
                    {
                        b[num * 2] = (byte)i1;
                        b[num * 2 + 1] = (byte)i;
                        num++;
                    }
                }
                // When each pair decodes to a single UTF-16 unit, the result is as long as the
                // input; DowFN_Click copies it into a 0xC000-byte block.
                return Encoding.Convert(encWrite,
                                        Encoding.BigEndianUnicode,
                                        b);
            }
            else if (AdvancedSetting.CompoundSCflag)
            {
                // 126 lead bytes (129 to 254), each with 63 + 127 trail bytes, give 23940 pairs,
                // or 47880 bytes.
                byte[] c = new byte[47880];
                Encoding encReal = Encoding.Unicode; // 使用 Unicode format 來存放字串
                Encoding encWrite = Encoding.GetEncoding(936);
                int num = 0;

                for (int i1 = 129; i1 < 255; i1++)
                {
                    for (int i = 64; i < 127; i++)
                    {
                        c[num * 2] = (byte)i1;
                        c[num * 2 + 1] = (byte)i;
                        num++;
                    }
                    for (int i = 128; i < 255; i++)
                    {
                        c[num * 2] = (byte)i1;
                        c[num * 2 + 1] = (byte)i;
                        num++;
                    }
                }

                return Encoding.Convert(encWrite,
                                     Encoding.BigEndianUnicode,
                                     c);
            }
            else if (AdvancedSetting.CompoundKoflag)
            {
                // 126 lead bytes, each with 58 trail bytes (65 to 122) plus 126 (129 to 254), give
                // 23184 pairs, or 46368 bytes.
                byte[] d = new byte[46368];
                Encoding encReal = Encoding.Unicode; // 使用 Unicode format 來存放字串
                Encoding encWrite = Encoding.GetEncoding(949);
                int num = 0;
                for (int i1 = 129; i1 < 255; i1++)
                {
                    for (int i = 65; i < 123; i++)
                    {
                        d[num * 2] = (byte)i1;
                        d[num * 2 + 1] = (byte)i;
                        num++;
                    }
                    for (int i = 129; i < 255; i++)
                    {
                        d[num * 2] = (byte)i1;
                        d[num * 2 + 1] = (byte)i;
                        num++;
                    }
                }
                return Encoding.Convert(encWrite,
                                     Encoding.BigEndianUnicode,
                                     d);
            }
            else if (AdvancedSetting.CompoundJpflag)
            {
                // Two lead ranges, 129 to 159 (31 values) and 224 to 252 (29 values), each with 63
                // + 125 trail bytes, give 60 × 188 = 11280 pairs, or 22560 bytes.
                byte[] a = new byte[22560];
                Encoding encReal = Encoding.Unicode; // 使用 Unicode format 來存放字串
                Encoding encWrite = Encoding.GetEncoding(932);
                int num = 0;
                for (int i1 = 129; i1 < 160; i1++)
                {
                    for (int i = 64; i < 127; i++)
                    {
                        a[num * 2] = (byte)i1;
                        a[num * 2 + 1] = (byte)i;
                        num++;
                    }
                    for (int i = 128; i < 253; i++)
                    {
                        a[num * 2] = (byte)i1;
                        a[num * 2 + 1] = (byte)i;
                        num++;
                    }
                }
                // num carries on from the first range, so the second range's pairs follow straight
                // after in the same buffer.
                for (int i1 = 224; i1 < 253; i1++)
                {
                    for (int i = 64; i < 127; i++)
                    {
                        a[num * 2] = (byte)i1;
                        a[num * 2 + 1] = (byte)i;
                        num++;
                    }
                    for (int i = 128; i < 253; i++)
                    {
                        a[num * 2] = (byte)i1;
                        a[num * 2 + 1] = (byte)i;
                        num++;
                    }
                }
                return Encoding.Convert(encWrite,
                                       Encoding.BigEndianUnicode,
                                       a);
            }
            // Reached only when all four flags are false. DowFN_Click calls this only while at
            // least one flag is still set.
            return null;
        }
        #endregion

        #region Update the code page and compound word to device.
        /// <summary>
        /// Clears the code page combo, downloads the code page block chosen by firmware version,
        /// calls Send1B40, runs the compound-word download and finally reloads the lists. A failed
        /// code page download shows a message and returns before the reload, which leaves the combo
        /// empty. The reload at the end runs whatever the compound-word step did.
        /// </summary>
        public void DownToDP_Click()
        {
            #region Download the code page.
            BasicSetting.Ifont.Items.Clear();
            // Below 300000 the embedded block LD960_206codepage is sent with a length argument of
            // 311296. Newer firmware gets the codepagelistdata block through a different routine
            // that also receives the version.
            if (LD960device.version < 300000)
            {
                var byteBlock = (byte[])resources.GetObject("LD960_206codepage");

                AdvancedSetting.DownStateLabel.Text = "Download Codepage Data.";
                // Every CommonCOM call receives the baud combo index, not a baud value.
                if (CommonCOM.DownloadCodepage(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, byteBlock, 311296, AdvancedSetting.FUprogressBar) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                    return;
                }
                else
                {
                    MessageBox.Show("Codepage Download Completely and start download Compound word");
                    AdvancedSetting.DownStateLabel.Text = "";
                    // The progress bar is reset to 1 between the two stages, and again after the
                    // compound-word step.
                    AdvancedSetting.FUprogressBar.Value = 1;

                    //Send target baud rate
                    CommonCOM.Send1B40(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex);

                    // Version 206000 exactly takes the single-block compound-word download; other
                    // versions below 300000 take the per-code-page loop.
                    if (LD960device.version == 206000)
                    {
                        Old960DownFN_Click();
                    }
                    else
                    {
                        DowFN_Click();
                    }
                }
            }
            else
            {
                Byte[] bytestate = (byte[])resources.GetObject("codepagelistdata");
                AdvancedSetting.DownStateLabel.Text = "Download Codepage Data.";
                if (CommonCOM.NewLCM960DownloadCodepage(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, bytestate, 30, AdvancedSetting.FUprogressBar, LD960device.version, 0) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                    return;
                }
                else
                {
                    MessageBox.Show("Codepage Download Completely and start download Compound word");
                    AdvancedSetting.DownStateLabel.Text = "";
                    AdvancedSetting.FUprogressBar.Value = 1;

                    //Send target baud rate
                    CommonCOM.Send1B40(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex);

                    DowFN_Click();
                }
            }
            #endregion

            //Load code page list on Basic Set.
            LoadCodepageList();
        }

        /// <summary>
        /// Sends four compound-word blocks, one per code page, in the order 950, 936, 949, 932. All
        /// four flags are set first. Each pass builds the map for the first flag still set and then
        /// clears that flag, so the map and the header always refer to the same code page. A failed
        /// transfer returns at once and leaves the later flags set.
        /// </summary>
        public void DowFN_Click()
        {
            AdvancedSetting.CompoundTCflag = true;
            AdvancedSetting.CompoundSCflag = true;
            AdvancedSetting.CompoundKoflag = true;
            AdvancedSetting.CompoundJpflag = true;
            // Four passes match the four flags; a fifth pass would reach the error branch.
            for (int i = 0; i < 4; i++)
            {
                // Each block is 0xC000 (49152) bytes. The converted map starts at 0, the header
                // sits at 0xBE00, and unused bytes stay zero. The largest map input, 47880 bytes,
                // ends below 0xBE00 (48640).
                var newbytes = new byte[0xC000];
                // CreatCompoundMap must run before the flag is cleared below; otherwise the block
                // would hold the next code page's map under this one's header.
                byte[] cblock = CreatCompoundMap();
                for (int h = 0; h < cblock.Length; h++)
                {
                    newbytes[h] = (byte)cblock[h];
                }
                Jalvirix_LD960ADVSet.LD960ADVSet Adv = AdvancedSetting;
                Byte pmpmode;
                if (Adv.CompoundTCflag)
                {
                    pmpmode = 0xF1;
                    Adv.CompoundTCflag = false;
                    // Header layout: the mode byte at 0xBE00, 0x0D at 0xBE01, the six name
                    // characters at 0xBE02 to 0xBE07, and an end byte at 0xBE08.
                    newbytes[0xBE00] = 0xF1;
                    newbytes[0xBE01] = 0x0D;
                    string pmpname = "CP-950";
                    for (int j = 0; j < pmpname.Length; j++)
                    {
                        // The index works out to 0xBE02 + j. On the last character (j = 5) the end
                        // byte is written one place further on, at 0xBE08.
                        newbytes[0xBE02 - 1 + j + 1] = (byte)pmpname[j];
                        if (j == pmpname.Length - 1)
                        {
                            newbytes[0xBE02 + j + 1] = 0x0A;
                        }
                    }
                    AdvancedSetting.DownStateLabel.Text = "Download CP-950 data.";
                }
                else if (Adv.CompoundSCflag)
                {
                    pmpmode = 0xF2;
                    Adv.CompoundSCflag = false;
                    newbytes[0xBE00] = 0xF2;
                    newbytes[0xBE01] = 0x0D;
                    string pmpname = "CP-936";
                    for (int j = 0; j < pmpname.Length; j++)
                    {
                        newbytes[0xBE02 - 1 + j + 1] = (byte)pmpname[j];
                        if (j == pmpname.Length - 1)
                        {
                            newbytes[0xBE02 + j + 1] = 0x0A;
                        }
                    }
                    AdvancedSetting.DownStateLabel.Text = "Download CP-936 Data.";
                }
                else if (Adv.CompoundKoflag)
                {
                    pmpmode = 0xF3;
                    Adv.CompoundKoflag = false;
                    newbytes[0xBE00] = 0xF3;
                    newbytes[0xBE01] = 0x0D;
                    string pmpname = "CP-949";
                    for (int j = 0; j < pmpname.Length; j++)
                    {
                        newbytes[0xBE02 - 1 + j + 1] = (byte)pmpname[j];
                        if (j == pmpname.Length - 1)
                        {
                            newbytes[0xBE02 + j + 1] = 0x0A;
                        }
                    }
                    AdvancedSetting.DownStateLabel.Text = "Download CP-949 Data.";
                }
                else if (Adv.CompoundJpflag)
                {
                    pmpmode = 0xF4;
                    Adv.CompoundJpflag = false;
                    newbytes[0xBE00] = 0xF4;
                    newbytes[0xBE01] = 0x0D;
                    string pmpname = "CP-932";
                    for (int j = 0; j < pmpname.Length; j++)
                    {
                        newbytes[0xBE02 - 1 + j + 1] = (byte)pmpname[j];
                        if (j == pmpname.Length - 1)
                        {
                            // The CP-932 header ends with 0x0B where the other three use 0x0A.
                            newbytes[0xBE02 + j + 1] = 0x0B;
                        }
                    }
                    AdvancedSetting.DownStateLabel.Text = "Download CP-932 Data.";
                }
                else
                {
                    MessageBox.Show("CompoundWord File Error.");
                    return;
                }

                // Above 250000 the newer routine is used and receives the mode byte and the
                // version. Otherwise the older routine sends the same 49152-byte block without
                // them.
                if (LD960device.version > 250000)
                {
                    if (CommonCOM.LCM960DownloadCompoundWord(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, newbytes, 49152, AdvancedSetting.FUprogressBar, false, pmpmode, LD960device.version, 0) == false)
                    {
                        MessageBox.Show("Connecting Error !!");
                        return;
                    }
                }
                else
                {
                    if (CommonCOM.DownloadCompoundWord(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, newbytes, 49152, AdvancedSetting.FUprogressBar, false) == false)
                    {
                        MessageBox.Show("Connecting Error !!");
                        return;
                    }
                }
            }
            // The finish message and Send1B40 run only after all four blocks succeed.
            MessageBox.Show("Update Finish !! VFD will restart!!");
            AdvancedSetting.FUprogressBar.Value = 1;
            AdvancedSetting.DownStateLabel.Text = "";
            //Send target baud rate
            CommonCOM.Send1B40(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex);
        }

        /// <summary>
        /// Sends the combined resource TC+SC+Koren+JIS as one 0x122000-byte block; DownToDP_Click
        /// calls this for firmware 206000. The resource is copied into a zero-filled buffer of that
        /// size, and the length passed (1187840) equals 0x122000, so any space past the resource
        /// goes out as zeros. A resource larger than the buffer makes the copy throw.
        /// </summary>
        public void Old960DownFN_Click()
        {
            var newbytes = new byte[0x122000];
            var BigFive = (byte[])resources.GetObject("TC+SC+Koren+JIS");
                
            for (int h = 0; h < BigFive.Length; h++)
            {
                newbytes[h] = (byte)BigFive[h];
            }
            if (CommonCOM.DownloadCompoundWord(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, newbytes, 1187840, AdvancedSetting.FUprogressBar, false) == false)
            {
                MessageBox.Show("Connecting Error !!");
            }
            else
            {

                MessageBox.Show("Update Finish !! VFD will restart!!");
                AdvancedSetting.FUprogressBar.Value = 1;
                AdvancedSetting.DownStateLabel.Text = "";
                //Send target baud rate
                CommonCOM.Send1B40(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex);
            }
        }
        #endregion

        #region Send CMD text to device
        /// <summary>
        /// Sends the text in SendCMD through CommonCOM.SendText when it is not empty. Odd-length
        /// text gets a trailing 0 written back into the text box before sending, so "12345" goes
        /// out as "123450" and the box then shows the padded value.
        /// </summary>
        public void Send_Click()
        {
            if (AdvancedSetting.SendCMD.Text.Length != 0)
            {
                if (AdvancedSetting.SendCMD.Text.Length % 2 != 0)
                {
                    AdvancedSetting.SendCMD.Text += "0";
                }
                if (CommonCOM.SendText(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, AdvancedSetting.SendCMD.Text) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                }
            }
        }
        #endregion

        #region Download Graphic function
        //Preview file for debugging.
        public unsafe void FilePreview_Click()
        {
            Jalvirix_LD960GRAPSet.LD960GRAPSet Graph = GraphicSetting;
            // Nothing happens, and no message is shown, unless both ShowImageData and
            // SourceImageData are set.
            if (Graph.ShowImageData != null && Graph.SourceImageData != null)
            {
                // 320 × 32 pixels at one bit each is 10240 bits, or 1280 bytes.
                Byte[] VFD_Img = new byte[320 * 32 / 8];
                // The buffer passed to OutImg, with the arguments 0 and 1 as given, is what gets
                // sent below.
                Graph.OutImg(VFD_Img, 0, 1);

                if (CommonCOM.ImageFilePreview(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, GraphicSetting.GPprogressBar, VFD_Img) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                }
                else
                {
                    MessageBox.Show("Download Image Successfully!!!");
                }
            }
        }

        public unsafe void DowGraToVFD_Click()
        {
            Jalvirix_LD960GRAPSet.LD960GRAPSet Graph = GraphicSetting;
            if (Graph.ShowImageData != null && Graph.SourceImageData != null)
            {
                Byte[] VFD_Img = new byte[320 * 32 / 8];
                Graph.OutImg(VFD_Img, 0, 1);

                Graph = GraphicSetting;
                // Same path as the preview, but through ImageDowGraToVFD, which also receives the
                // selected scrolling speed index.
                if (CommonCOM.ImageDowGraToVFD(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, Graph.ScrollingSpeed.SelectedIndex, Graph.GPprogressBar, VFD_Img) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                }
                else
                {
                    MessageBox.Show("Download Image Successfully!!!");
                }
            }
        }

        //Download Graphic List to VFD
        public unsafe void DownGraListToVFD_Click()
        {

            // Packs every image in Imglist into one buffer of 1280 bytes per image and sends them
            // with the image count. Unlike the single-image methods, it does not check
            // ShowImageData or SourceImageData.
            Byte[] VFD_Img = new byte[320 * 32 / 8];
            Byte[] VFD_ImgAll = new byte[GraphicSetting.Imglist.Items.Count * 320 * 32 / 8];
            // count advances by 10240 bits per image, so count / 8 is the byte offset: image 2
            // starts at 2560. An empty list sends a zero-length buffer with a count of 0.
            for (int j = 0, count = 0; j < GraphicSetting.Imglist.Items.Count; j++, count += 320 * 32)
            {
                // The list selection is moved to each item before OutImg is called, and it stays
                // on the last item afterwards.
                GraphicSetting.Imglist.SelectedIndex = j;
                GraphicSetting.OutImg(VFD_Img, 0, 1);
                for (int i = 0; i < 320 * 32 / 8; i++)
                {
                    VFD_ImgAll[(count / 8) + i] = VFD_Img[i];
                }
            }
            Jalvirix_LD960GRAPSet.LD960GRAPSet Graph = GraphicSetting;

            if (CommonCOM.ImageListDowGraToVFD(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, Graph.Imglist.Items.Count, Graph.GPprogressBar, VFD_ImgAll) == false)
            {
                MessageBox.Show("Connecting Error !!");
            }
            else
            {
                MessageBox.Show("Download Image Successfully!!!");
            }
        }

        //Show Graphic Entry to VFD
        public void ShowGraEnt_Click()
        {
            // Sends the show-graphic command with the scroll checkbox as 1 or 0, plus the selected
            // speed index and graphic number index. The helper's result is not checked, so a
            // failure shows no message.
            CommonCOM.ShowGraEnt(serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, GraphicSetting.ShowGraScr.Checked ? 1 : 0, GraphicSetting.GrapSpd.SelectedIndex, GraphicSetting.GrapNo.SelectedIndex);
        }
        #endregion

    }
}
