/*
 * Fills the code-page and command-mode drop-downs of a settings form by querying an attached
 * display through its driver object, whose query methods take the port name and baud rate from the
 * connection form. LoadCodepageList first confirms the device by reading its firmware version,
 * then either asks the device for its code-page records or falls back to a fixed list chosen by
 * version range. Device records arrive as byte arrays in lists kept on the driver object, with an
 * id in byte 0; for newer firmware the last record carries the current selection, matched by that
 * id byte. For firmware 150000 and up, LoadCodepageList also calls LoadCommandList, which can also
 * be run on its own to refill the command box.
 */
namespace Jalvirix_LD220EVENT
{
    using Displaymodule;
    using CommonClass;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Ports;
    using System.Windows.Forms;

    /// <summary>
    /// Ties the connection, command and welcome-message forms to the display driver; the driver
    /// keeps the version and the record lists that the methods here read after each query.
    /// </summary>
    public class LD220EVENT
    {
        private CommonClass.COMMONCOM CommonCOM;
        private Jalvirix_LD220CMDSet.LD220CMDSet CommandSetting;
        private CommonClass.ConnectionSetting ConnectSet;
        private System.ComponentModel.IContainer components;
        public bool checkinternullflag;
        private Displaymodule.LDLM220Display LD220Display;
        public System.IO.Ports.SerialPort serialPort1;
        private Jalvirix_LD220WELMSG.LD220WELMSG WelcomeMessage;

        /// <summary>
        /// None of the four collaborators is checked for null, and later calls use them directly,
        /// so each must be non-null; the port is created inside the component container with DTR
        /// enabled.
        /// </summary>
        public LD220EVENT(Displaymodule.LDLM220Display device, CommonClass.ConnectionSetting pConnectSet, Jalvirix_LD220CMDSet.LD220CMDSet pCommandSetting, Jalvirix_LD220WELMSG.LD220WELMSG pWelcomeMessage)
        {
            this.LD220Display = device;
            this.ConnectSet = pConnectSet;
            this.CommandSetting = pCommandSetting;
            this.WelcomeMessage = pWelcomeMessage;
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort1.DtrEnable = true;
            this.CommonCOM = new CommonClass.COMMONCOM();
        }

        /// <summary>
        /// Repeats the constructor's setup, replacing the container, port and COMMONCOM instance;
        /// anyone holding the earlier serialPort1 reference keeps the old object.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort1.DtrEnable = true;
            this.CommonCOM = new CommonClass.COMMONCOM();
        }

        /// <summary>
        /// Returns false when the device cannot be confirmed or the code-page records are empty or
        /// malformed, and true otherwise. A caught port exception is shown to the user and the
        /// method then carries on, using whatever version and record data the driver object already
        /// holds.
        /// </summary>
        public bool LoadCodepageList()
        {
            byte[] bytes;
            byte[] getselectdata = null;
            int index;
            int i;
            int j;
            string text = "";
            // The port speed is 9600, or 19200 only when the baud drop-down is at index 1.
            int baudrate = 9600;
            if (this.ConnectSet.Baud.SelectedIndex != 1)
            {
                baudrate = 9600;
            }
            else
            {
                baudrate = 19200;
            }
            try
            {
                // Stops Reload from being clicked while the device is queried; each return below
                // enables it again.
                this.CommandSetting.Reload.Enabled = false;
                // On a false result the method returns before Ifont is touched, so the previous
                // code-page list stays on screen.
                if (!this.LD220Display.getFirmwareversion(this.ConnectSet.ComPort.Text, baudrate, 1000))
                {
                    MessageBox.Show("Fail to confirm device,please check the baudrate or device state and click obtain setting again.");
                    this.CommandSetting.Reload.Enabled = true;
                    return false;
                }
                // Firmware 7700 and up reports its code pages itself; older firmware gets
                // a fixed list below.
                if (this.LD220Display.version >= 7700)
                {
                    this.LD220Display.getCodepagelist(this.ConnectSet.ComPort.Text, baudrate, 1000);
                    this.LD220Display.clear(this.ConnectSet.ComPort.Text, baudrate);
                    // Firmware below 150000 cannot report command modes, so a fixed list
                    // is used with index 1 ("EPSON (Default)") selected.
                    if (this.LD220Display.version < 150000)
                    {
                        this.CommandSetting.Command.Items.Clear();
                        this.CommandSetting.Command.Items.AddRange(new object[] { "LD220", "EPSON (Default)", "UTC-Standard", "UTC-Enchange", "AEDEX", "ADM788", "DSP800", "CD5220", "EMAX", "Logic Control" });
                        this.CommandSetting.Command.SelectedIndex = 1;
                    }
                    else
                    {
                        // Its result is not checked, so a failed command-mode read still lets the
                        // code-page list load.
                        this.LoadCommandList();
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Access is denied to the port.");
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("Serial port properties are not vaild value.");
            }
            catch (ArgumentException)
            {
                MessageBox.Show("Serial port name are not vaild value.");
            }
            catch (IOException)
            {
                MessageBox.Show("The port is in an invalid state.");
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show("The specified port is already open.");
            }
            // Reached both after success and after a caught port error; in the error case the
            // version checked below is the one the driver held before this call.
            this.CommandSetting.Reload.Enabled = true;
            // Ifont is cleared here even after a port error, so it is refilled from older driver
            // data or from a fixed list.
            this.CommandSetting.Ifont.Items.Clear();
            int version = this.LD220Display.version;
            if (version >= 7700)
            {
                // For newer firmware an empty record list ends the load with Ifont left empty.
                if (this.LD220Display.codepagelistdata.Count <= 0)
                {
                    MessageBox.Show("Codepage Data Error!!");
                    this.CommandSetting.Reload.Enabled = true;
                    return false;
                }
                string firstname = "";
                List<string> list = new List<string>();
                for (index = 0; index < this.LD220Display.codepagelistdata.Count; index++)
                {
                    bytes = this.LD220Display.codepagelistdata[index];
                    text = "";
                    i = 0;
                    try
                    {
                        // Scans from byte 1 for the first carriage return (13); i stays 0 when
                        // there is none, so the decoding below then starts at index 0 and includes
                        // the id byte.
                        for (j = 1; j < bytes.Length; j++)
                        {
                            if (bytes[j] == 13)
                            {
                                i = j;
                                break;
                            }
                        }
                        // The last record holds the device's current selection and is compared by
                        // id byte only. getselectdata is set only on this path, so it stays null for
                        // older firmware.
                        if (version >= 150000)
                        {
                            getselectdata = this.LD220Display.codepagelistdata[this.LD220Display.codepagelistdata.Count - 1];
                            text = System.Text.Encoding.ASCII.GetString(bytes, i, (bytes.Length - i) - 1);
                        }
                        else
                        {
                            // The name part takes i bytes from index 1, and the bracketed part
                            // runs from index i up to but not including the last byte. When the
                            // carriage return is at index 1, the text is instead everything
                            // between the id byte and the last byte, e.g. bytes 1 to 4 of a 6-byte
                            // record.
                            if (i != 1)
                            {
                                text = System.Text.Encoding.ASCII.GetString(bytes, 1, i) + "[" + System.Text.Encoding.ASCII.GetString(bytes, i, (bytes.Length - i) - 1) + "]";
                            }
                            else
                            {
                                text = System.Text.Encoding.ASCII.GetString(bytes, 1, bytes.Length - 2);
                            }
                            text = text.Replace(" ", "");
                        }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // An empty record makes one of the counts negative, which throws here and
                        // abandons the whole list.
                        MessageBox.Show("Get Codepage List error");
                        this.CommandSetting.Reload.Enabled = true;
                        return false;
                    }
                    // Older firmware: the first record's text is kept apart, even when empty, and
                    // the other non-empty texts are collected for sorting.
                    if (version < 150000)
                    {
                        if (index == 0)
                        {
                            firstname = text;
                        }
                        else if (text != "")
                        {
                            list.Add(text);
                        }
                    }
                    else
                    {
                        // The last record, which also holds the selection, is decoded and listed
                        // here too when its text is non-empty.
                        if (text != "")
                        {
                            this.CommandSetting.Ifont.Items.Add(text);
                        }
                        // Selects the item added most recently; if the matching record's text was
                        // empty, that is the previous item, or none when nothing has been added
                        // yet. A later match overrides an earlier one, and when nothing matches,
                        // no item is selected after the Clear above.
                        if ((bytes[0] == getselectdata[0]) && (index != (this.LD220Display.codepagelistdata.Count - 1)))
                        {
                            this.CommandSetting.Ifont.SelectedIndex = this.CommandSetting.Ifont.Items.Count - 1;
                        }
                    }
                }
                // The held-back first record is listed and selected even when no other record is.
                if (getselectdata == null)
                {
                    // Only the records after the first are sorted, with the default string
                    // comparison; the first record stays on top as item 0.
                    list.Sort();
                    this.CommandSetting.Ifont.Items.Add(firstname);
                    for (i = 0; i < list.Count; i++)
                    {
                        this.CommandSetting.Ifont.Items.Add(list[i]);
                    }
                    this.CommandSetting.Ifont.SelectedIndex = 0;
                }
            }
            else
            {
                // Firmware 7000 to 7100, inclusive, gets the shorter 26-entry
                // list. All other firmware below 7700 gets the 36-entry list.
                if ((version >= 7000) && (version <= 7100))
                {
                    this.CommandSetting.Ifont.Items.AddRange(new object[] { 
                        "US English [CP-437](Default)", "Int'l English [CP-1252]", "Bosnia [CP-852]", "Bulgaria [CP-1252]", "Czech [CP-1252]", "Danish [CP-1252]", "Dutch [CP-1252]", "Finnish [CP-1252]", "French [CP-1252]", "German [CP-1252]", 
                        "Greek [CP-1253]", "Hebrew [CP-1255]", "Hungarian [CP-852]", "Irish [CP-1252]", "Italian [CP-1252]", "Katakana [Katakana]", "Latvian [CP-1257]", "Lithuanian [CP-1257]", "Norwegian [CP-1252]", "Polish [CP-852]", 
                        "Portuguese [CP-1252]", "Romania [CP-852]", "Russian [CP-866]", "Slovak [CP-852]", "Spanish [CP-1252]", "Swedish [CP-1252]"
                     });
                }
                else
                {
                    this.CommandSetting.Ifont.Items.AddRange(new object[] {
                        "US English [CP-437](Default)", "Int'l English [CP-1252]", "Bosnia [CP-852]", "Bulgaria [CP-1252]", "Croatian [CP-852]", "Czech [CP-1252]", "Danish [CP-1252]", "Dutch [CP-1252]", "Estonian [CP-1257]", "Faroese [CP-1252]", 
                        "Finnish [CP-1252]", "Flemish [CP-1252]", "French [CP-1252]", "Fr Canadian [CP-863]", "German [CP-1252]", "Greek [CP-1253]", "Hebrew [CP-1255]", "Hungarian [CP-852]", "Icelandic [CP-1252]", "Indonesian [CP-1252]", 
                        "Irish [CP-1252]", "Italian [CP-1252]", "Katakana [Katakana]", "Latvian [CP-1257]", "Lithuanian [CP-1257]", "Nordic [CP-865]", "Norwegian [CP-1252]", "Polish [CP-852]", "Portuguese [CP-1252]", "Romania [CP-852]", 
                        "Russian [CP-866]", "Slovene [CP-852]", "Slovak [CP-852]", "Spanish [CP-1252]", "Swedish [CP-1252]", "850+Euro Sign at 0xD5 [CP-858]"
                    });
                }
                // For both fixed lists the first entry, the one marked Default, is selected.
                this.CommandSetting.Ifont.SelectedIndex = 0;
            }
            this.CommandSetting.Reload.Enabled = true;
            return true;
        }

        /// <summary>
        /// Returns true only when the device sent at least one record and selecting an item did not
        /// throw. The Command box is cleared first, so on a false result it is left empty or only
        /// partly filled.
        /// </summary>
        public bool LoadCommandList()
        {
            this.CommandSetting.Command.Items.Clear();
            int baudrate = 9600;
            // Any Baud index other than 0 gives 19200 here, e.g. index 2 gives 19200, while
            // LoadCodepageList picks 19200 only for index 1.
            if (this.ConnectSet.Baud.SelectedIndex != 0)
            {
                baudrate = 19200;
            }
            else
            {
                baudrate = 9600;
            }
            try
            {
                // The command-mode records land in commandmodelistdata on the driver object, and
                // only that list is read below.
                if (!this.LD220Display.getCommandmodelist(this.ConnectSet.ComPort.Text, baudrate, 1000))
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
            catch (IOException)
            {
                MessageBox.Show("The port is in an invalid state.");
                return false;
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show("The specified port is already open.");
                return false;
            }
            if (this.LD220Display.commandmodelistdata.Count > 0)
            {
                // The last record is the device's current mode; only its id byte is used, for
                // matching.
                byte[] getcommandselectdata = this.LD220Display.commandmodelistdata[this.LD220Display.commandmodelistdata.Count - 1];
                // Stops before the last index, so the selection record itself is never listed;
                // with just one record, the box stays empty but true is returned.
                for (int i = 0; i < (this.LD220Display.commandmodelistdata.Count - 1); i++)
                {
                    byte[] bytes = this.LD220Display.commandmodelistdata[i];
                    string str = "";
                    try
                    {
                        // Drops the id byte and the last byte; e.g. a 7-byte record yields the 5
                        // bytes at indexes 1 to 5.
                        str = System.Text.Encoding.ASCII.GetString(bytes, 1, bytes.Length - 2);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // After the error is shown, an empty string is still added, so item
                        // positions keep following record order.
                        MessageBox.Show("Get Command List error");
                    }
                    this.CommandSetting.Command.Items.Add(str);
                    // Matching uses the id byte alone, and a later match replaces an earlier
                    // selection.
                    if (bytes[0] == getcommandselectdata[0])
                    {
                        try
                        {
                            this.CommandSetting.Command.SelectedIndex = this.CommandSetting.Command.Items.Count - 1;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }
    }
}
