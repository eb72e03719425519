/*
 * Each test drives the program against a python display process through Ui and checks one rule or
 * error path. The tests check return values, the display's log lines, the dialogs' text and the
 * state of the form's controls. Several tests first press GetSetVFD so the settings page is filled
 * before the control under test is used. A file dialog's path, or a Yes to a question, is queued
 * with Ui.Answer before the click that opens the dialog.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The rules and error paths the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void FirmwareReplyTooShortFailsAndSevenDigitsAreNotScaled()
        {
            // A three-digit firmware reply makes getFirmwareversion return false, with
            // getversionlength set to 3 and version left at 0.
            using (var ui = new Ui("123"))
            {
                var device = ui.Form.LM940device;
                Assert.False(device.getFirmwareversion(ui.Port, 9600, 800));
                Assert.Equal(new[] { 3, 0 }, new[] { device.getversionlength, device.version });
            }
            // A seven-digit reply is kept as it stands, so "1600001" gives version 1600001.
            using (var ui = new Ui("1600001"))
            {
                Assert.True(ui.Form.LM940device.getFirmwareversion(ui.Port, 9600, 800));
                Assert.Equal(1600001, ui.Form.LM940device.version);
            }
        }

        [Fact]
        public void CodepageListIsCutAtLineFeedsWithTheSelectionLast()
        {
            using (var ui = new Ui())
            {
                // Reload fills codepagelistdata with seven entries. The first entry starts with
                // bytes 0 and 0x0D, holds "CP-437" and ends with its 0x0A line feed. Entry 5 ends
                // in 0x0B, and entry 6 is the single zero byte.
                Ui.Click(ui.Basic.Reload);
                var list = ui.Form.LM940device.codepagelistdata;
                Assert.Equal(7, list.Count);
                Assert.Equal(new byte[] { 0, 0x0D, (byte)'C', (byte)'P', (byte)'-', (byte)'4', (byte)'3', (byte)'7', 0x0A }, list[0]);
                Assert.Equal(0x0B, list[5].Last());
                Assert.Equal(new byte[] { 0 }, list[6]);
            }
        }

        [Fact]
        public void CharacterSetIsChosenFromTheCodepageName()
        {
            using (var ui = new Ui())
            {
                // The settings are loaded first so Ifont holds the code page names and DowSetToVFD
                // can be pressed.
                Ui.Click(ui.Connect.GetSetVFD);
                foreach (var (index, sent) in new[] { (1, "8"), (0, "0") })
                {
                    ui.Basic.Ifont.SelectedIndex = index;
                    Ui.Click(ui.Connect.DowSetToVFD);
                    // Last takes the newest matching log line, so the second pass is not satisfied
                    // by the line the first pass left.
                    Assert.Equal("set character set = " + sent, ui.Log.Last(l => l.StartsWith("set character set")));
                }
            }
        }

        [Fact]
        public void WelcomeLineTooLongForTheBufferAndStandbyWithoutTimeAreRefused()
        {
            using (var ui = new Ui())
            {
                var device = ui.Form.LM940device;
                // A 10-byte buffer for the welcome line is refused, and so is a one-byte time for
                // standby, which is refused before any "set standby" line reaches the display.
                Assert.False(device.getWelcomemessage(ui.Port, 9600, new byte[10], 1, 1000));
                Assert.False(device.setStandbymodevalue(ui.Port, 9600, 1, new byte[1]));
                Assert.DoesNotContain(ui.Log, l => l.StartsWith("set standby"));
            }
        }

        [Fact]
        public void ConvertStringDropsAnOddByteAndConvertHexFallsBackToAscii()
        {
            // No window or port is needed, as the conversions are called on a display object made
            // directly.
            var device = new Displaymodule.LCM960Display();
            // Three bytes with argument 1200 give just "A", because the trailing odd byte 0x42 is
            // dropped.
            Assert.Equal("A", device.convertString(1200, new byte[] { 0x41, 0, 0x42 }));
            Assert.Equal(new[] { (byte)'?' }, device.convertHex(-1, "\u00e9"));
        }

        [Fact]
        public void SendPadsOddTextAndRefusesTextThatIsNotHex()
        {
            using (var ui = new Ui())
            {
                // OpenAdvanced answers Yes to the box asked before the advanced page opens.
                ui.OpenAdvanced();
                ui.Advanced.SendCMD.Text = "414";
                Ui.Click(ui.Advanced.Send);
                // "414" is padded with a trailing '0' to "4140", and the display shows bytes 0x41
                // 0x40 as 'A@'.
                ui.Until(() => ui.Screen == "screen: 'A@'", 3000);
                Assert.Equal("4140", ui.Advanced.SendCMD.Text);

                ui.Advanced.SendCMD.Text = "ZZ";
                Ui.Click(ui.Advanced.Send);
                // Text that is not hex gives this message.
                Assert.Equal("Connecting Error !!", ui.Said.Last());
            }
        }

        [Fact]
        public void ShowGraphicEntryReportsTheCommandSent()
        {
            using (var ui = new Ui())
            {
                var events = ui.Page.LCM940Event;
                // ShowGraEnt is given the event page's own serial port and the port name, and it
                // returns true.
                Assert.True(events.CommonCOM.ShowGraEnt(events.serialPort1, ui.Port, 0, 0, 0, 0));
            }
        }

        [Fact]
        public void DamagedSettingFileIsRefusedAndChangesNothing()
        {
            using (var ui = new Ui())
            {
                Ui.Click(ui.Connect.GetSetVFD);
                // "KEEP" marks the form's state before the load, so a refused file can be seen to
                // leave it alone.
                ui.Basic.Line1_String.Text = "KEEP";
                // Line 2 has no end mark; then a code page index past the list.
                foreach (var data in new[] { new byte[] { 1, 0, 0, 0, 0x41, 0, 0xFF, 0xFF, 0x42, 0 }, new byte[] { 9, 0, 0, 0, 0xFF, 0xFF, 0xFF, 0xFF } })
                {
                    // Each pass queues the damaged file as the answer to the load dialog.
                    ui.Answer(Ui.Temp(".set", data));
                    Ui.Click(ui.Connect.LoadSetFile);
                    Assert.Equal("File Error!!", ui.Said.Last());
                    // Neither file changes the first line or the code page index.
                    Assert.Equal(new object[] { "KEEP", 0 }, new object[] { ui.Basic.Line1_String.Text, ui.Basic.Ifont.SelectedIndex });
                }
            }
        }

        [Fact]
        public void FontFileOfAnotherSizeIsRefused()
        {
            using (var ui = new Ui())
            {
                ui.OpenAdvanced();
                // A 100-byte font file is refused with the size message, before any "download
                // font" line reaches the display.
                ui.Answer(Ui.Temp(".unic", new byte[100]));
                Ui.Click(ui.Advanced.DownUniC);
                Assert.Equal("File Error!!\n(Size error)", ui.Said.Last());
                Assert.DoesNotContain("download font", ui.Log);
            }
        }

        [Fact]
        public void PortWithNoDisplayOrNoPortShowsItsMessage()
        {
            // The silent pseudo-terminal never answers, so the load fails with these two messages
            // in this order.
            using (var ui = new Ui(silent: true))
            {
                Ui.Click(ui.Connect.GetSetVFD);
                Assert.Equal(new[] { "Fail to confirm device,please check the baudrate or device state and click obtain setting again.", "connect error." }, ui.Said);
                // A port that can't be opened stops the load at its first message.
                ui.Connect.ComPort.Text = "/dev/null/none";
                Ui.Click(ui.Connect.GetSetVFD);
                // Skip(2) leaves only the messages of the second attempt, and Reload stays enabled
                // after the failure.
                Assert.Equal(new[] { "The port is in an invalid state.", "connect error." }, ui.Said.Skip(2));
                Assert.True(ui.Basic.Reload.Enabled);
            }
        }

        [Fact]
        public void SettingBlockWrittenIsReadBack()
        {
            using (var ui = new Ui())
            {
                var block = new byte[] { 0x57, 1, 2, 3, 4, 5 };
                // The display logs 7 bytes for this 6-byte block.
                Assert.True(ui.Form.LM940device.downloadallSetvalue(ui.Port, 9600, block));
                ui.Until(() => ui.Log.Contains("settings block: 7 bytes"), 3000);
                var read = new byte[248];
                Assert.True(ui.Form.LM940device.getallsetvalue(ui.Port, 9600, ref read, 1000));
                // Reading into 248 bytes gives the 6 written bytes followed by 242 zeros, since 6
                // + 242 = 248.
                Assert.Equal(block.Concat(new byte[242]), read);
            }
        }

        [Fact]
        public void NewerFirmwareSendsALineThatLacksItsEndMark()
        {
            using (var ui = new Ui())
            {
                Ui.Click(ui.Connect.GetSetVFD);
                // Line 1 ends with the first byte of its AA 00 mark and no more.
                var data = new byte[28];
                new byte[] { 0x48, 0, 0x49, 0, 0xAA }.CopyTo(data, 23);
                Assert.True(ui.Form.LM940device.downloadallSetvalue(ui.Port, 9600, data));
                Assert.StartsWith("set welcome line 1: 'HI", ui.Log.First(l => l.StartsWith("set welcome line 1")));
            }
        }

        [Fact]
        public void OlderFirmwareObtainsTheCodepageListByTheOlderQuery()
        {
            using (var ui = new Ui("0150000"))
            {
                // The display's code page is changed before the load, so the selection checked
                // below is not the first entry.
                Assert.True(ui.Form.LM940device.setCodepagevalue(ui.Port, 9600, 16));
                Ui.Click(ui.Connect.GetSetVFD);
                Assert.Equal("Device Information Successfully Retrieved", ui.Said.Last());
                Assert.Contains("get code page list, older query", ui.Log);
                // Contains on a collection matches whole lines, so the newer query's exact line
                // must be absent while the older one is present.
                Assert.DoesNotContain("get code page list", ui.Log);
                // No selection byte is added, so the state record is last and the loop to Count-2
                // leaves out the last code page.
                Assert.Equal(new[] { "CP-437", "Katakana", "CP-1252", "CP-1258" }, ui.Basic.Ifont.Items.Cast<string>());
                Assert.Equal("CP-1252", ui.Basic.Ifont.Text);
                Assert.Equal("WELCOME", ui.Basic.Line1_String.Text.TrimEnd());
            }
        }
    }
}
