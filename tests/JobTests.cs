/*
 * Each test creates its own Ui inside a using block and checks what the page leaves behind: the
 * latest entries of Said, the text and indexes in the controls, and lines in Log or Screen.
 * Several tests click GetSetVFD first, so later steps start from values read from the display. The
 * file tests write to a temporary path and delete it at the end.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>One test a job of the LCM940 page, pressing the program's own controls.</summary>
    public class JobTests
    {
        [Fact]
        public void WindowShowsItsPartsDragsByTitleAndClosesOnlyOnYes()
        {
            using (var ui = new Ui())
            {
                var title = ui.Form.TitleBar;
                // MainForm places the title bar's picture box directly on the form and the
                // connection group in panel1 below it. The tab control starts on the basic page,
                // index 0.
                Assert.Same(ui.Form, title.pictureBox1.Parent);
                Assert.Same(ui.Form.panel1, ui.Connect.groupBox1.Parent);
                Assert.Equal(0, Ui.Get<TabControl>(ui.Page, "tabControl1").SelectedIndex);

                int left = ui.Form.Left, top = ui.Form.Top;
                // A left-button drag from (100,10) to (110,15) must move the form by the same
                // (10,5).
                Ui.Raise(title.pictureBox1, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 10, 0));
                Ui.Raise(title.pictureBox1, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 110, 15, 0));
                Ui.Raise(title.pictureBox1, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 110, 15, 0));
                Assert.Equal(new[] { left + 10, top + 5 }, new[] { ui.Form.Left, ui.Form.Top });

                var up = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                // The first release on Cls only asks, and the form is still visible after it.
                Ui.Raise(title.Cls, "OnMouseUp", up);
                Assert.Equal("Exit IXVEVO VFD Display Now?", ui.Said.Last());
                Assert.True(ui.Form.Visible);
                // Once the answer is Yes, the same release hides the form.
                ui.Answer(DialogResult.Yes);
                Ui.Raise(title.Cls, "OnMouseUp", up);
                Assert.False(ui.Form.Visible);
            }
        }

        [Fact]
        public void AdvancedPageAsksFirstAndBasicPageDoesNot()
        {
            using (var ui = new Ui())
            {
                var tabs = Ui.Get<TabControl>(ui.Page, "tabControl1");
                // Without a Yes, the advanced tab stays closed and the question is the last
                // message.
                Ui.Click(Ui.Get<PictureBox>(ui.Page, "AdvSet"));
                Assert.Equal("This page is for advanced settings.\nAre you sure to continue?", ui.Said.Last());
                Assert.Equal(0, tabs.SelectedIndex);

                ui.OpenAdvanced();
                Assert.Equal(1, tabs.SelectedIndex);
                int asked = ui.Said.Count;
                // Returning to the basic page asks nothing, because the message count taken before
                // the click is unchanged.
                Ui.Click(Ui.Get<PictureBox>(ui.Page, "BaseSet"));
                Assert.Equal(0, tabs.SelectedIndex);
                Assert.Equal(asked, ui.Said.Count);
            }
        }

        [Fact]
        public void ObtainSettingFillsThePageFromTheDisplay()
        {
            using (var ui = new Ui())
            {
                // One click must fill every field checked below, and TrimEnd lets the welcome line
                // come back with trailing spaces.
                Ui.Click(ui.Connect.GetSetVFD);
                Assert.Equal("Device Information Successfully Retrieved", ui.Said.Last());
                Assert.Equal("WELCOME", ui.Basic.Line1_String.Text.TrimEnd());
                // Six digits from the display are scaled by ten.
                Assert.Equal("1600000", ui.Basic.Firmversion.Text);
                Assert.Equal(new[] { "CP-437", "Katakana", "CP-1252", "CP-1258", "CP-866" }, ui.Basic.Ifont.Items.Cast<string>());
                Assert.Equal("CP-437", ui.Basic.Ifont.Text);
                Assert.Equal("ULTIMATE", ui.Advanced.Command.Text);
                Assert.Equal(0, ui.Advanced.standby.SelectedIndex);
            }
            // On a slow line the first byte of a reply arrives alone; here it is the selected code
            // page 11, 0x0B, the byte that ends the list.
            using (var ui = new Ui(split: true))
            {
                // The set must succeed first, and the obtain that follows passes only if a lone
                // leading 0x0B is not taken as the end of the list.
                Assert.True(ui.Form.LM940device.setCodepagevalue(ui.Port, 9600, 11));
                Ui.Click(ui.Connect.GetSetVFD);
                Assert.Equal("Device Information Successfully Retrieved", ui.Said.Last());
            }
        }

        [Fact]
        public void DownloadSettingIsReadBackByTheNextObtain()
        {
            using (var ui = new Ui())
            {
                Ui.Click(ui.Connect.GetSetVFD);
                ui.Basic.Ifont.SelectedIndex = 3;
                ui.Advanced.Command.SelectedIndex = 2;
                ui.Advanced.standby.SelectedIndex = 7;
                ui.Basic.Line1_String.Text = "HELLO";
                ui.Basic.Line2_String.Text = "WORLD";
                Ui.Click(ui.Connect.DowSetToVFD);
                Assert.Equal("Device information successfully downloaded.", ui.Said.Last());
                Assert.Contains("set character set = 16", ui.Log);

                // Clearing the lines and standby first proves the values below come from the
                // display and not from the page.
                ui.Basic.Line1_String.Text = ui.Basic.Line2_String.Text = "";
                ui.Advanced.standby.SelectedIndex = 0;
                Ui.Click(ui.Connect.GetSetVFD);
                Assert.Equal(new[] { "HELLO", "WORLD" }, new[] { ui.Basic.Line1_String.Text.TrimEnd(), ui.Basic.Line2_String.Text.TrimEnd() });
                // Index 3 of the list obtained earlier is CP-1258, so that name comes back.
                Assert.Equal("CP-1258", ui.Basic.Ifont.Text);
                Assert.Equal("UTC-Enchange", ui.Advanced.Command.Text);
                Assert.Equal(7, ui.Advanced.standby.SelectedIndex);
            }
        }

        [Fact]
        public void DefaultSettingAsksThenRestores()
        {
            using (var ui = new Ui())
            {
                ui.Basic.Line1_String.Text = "changed";
                // Without a Yes, the default request only shows its notice and leaves the line as
                // typed.
                Ui.Click(ui.Connect.SetAllDef);
                Assert.Equal("Utility AP will restore to default.", ui.Said.Last());
                Assert.Equal("changed", ui.Basic.Line1_String.Text);
                ui.Answer(DialogResult.Yes);
                Ui.Click(ui.Connect.SetAllDef);
                // The default first line has leading and trailing spaces, so it is compared
                // without trimming.
                Assert.Equal("  IXVEVO LM940 Display  ", ui.Basic.Line1_String.Text);
            }
        }

        [Fact]
        public void SavedSettingFileLoadsBack()
        {
            using (var ui = new Ui())
            {
                Ui.Click(ui.Connect.GetSetVFD);
                // Baud rate stays at index 0, which is why the second byte of the file is 0.
                ui.Basic.Ifont.SelectedIndex = 2;
                ui.Advanced.Command.SelectedIndex = 4;
                ui.Advanced.standby.SelectedIndex = 5;
                ui.Basic.Line1_String.Text = "AB";
                ui.Basic.Line2_String.Text = "C";
                string path = Ui.Temp(".set");
                ui.Answer(path);
                Ui.Click(ui.Connect.SaveSetFile);
                // The file holds the indexes 2, 0, 4, 5, then "AB" as UTF-16LE 41 00 42 00
                // followed by FF FF, then "C" as 43 00 followed by FF FF. That is 4 + 6 + 4 = 14
                // bytes, the size SaveSetFile_Click computes.
                Assert.Equal(new byte[] { 2, 0, 4, 5, 0x41, 0, 0x42, 0, 0xFF, 0xFF, 0x43, 0, 0xFF, 0xFF }, File.ReadAllBytes(path));

                // Everything is zeroed first, so the load alone must bring back the saved indexes
                // and lines.
                ui.Basic.Ifont.SelectedIndex = ui.Advanced.Command.SelectedIndex = ui.Advanced.standby.SelectedIndex = 0;
                ui.Basic.Line1_String.Text = ui.Basic.Line2_String.Text = "";
                ui.Answer(path);
                Ui.Click(ui.Connect.LoadSetFile);
                Assert.Equal(new[] { 2, 4, 5 }, new[] { ui.Basic.Ifont.SelectedIndex, ui.Advanced.Command.SelectedIndex, ui.Advanced.standby.SelectedIndex });
                Assert.Equal(new[] { "AB", "C" }, new[] { ui.Basic.Line1_String.Text, ui.Basic.Line2_String.Text });
                File.Delete(path);
            }
        }

        [Fact]
        public void ReloadReadsTheCodepageListAgain()
        {
            using (var ui = new Ui())
            {
                // Reload alone, with no obtain before it, must query the list again, leave five
                // entries and the firmware text, and leave the button enabled.
                Ui.Click(ui.Basic.Reload);
                Assert.Contains("get code page list", ui.Log);
                Assert.Equal(5, ui.Basic.Ifont.Items.Count);
                Assert.Equal("1600000", ui.Basic.Firmversion.Text);
                Assert.True(ui.Basic.Reload.Enabled);
            }
        }

        [Fact]
        public void DownloadCodepageAddsTheCompoundWordPages()
        {
            using (var ui = new Ui())
            {
                Ui.Click(ui.Connect.GetSetVFD);
                ui.OpenAdvanced();
                // After the code page download, the four compound word pages from DowFN_Click
                // follow, so the list grows from five names to nine.
                Ui.Click(ui.Advanced.DownToDP);
                Assert.Contains("Codepage Download Completely and start download Compound word", ui.Said);
                Assert.Contains("Update Finish !! LCM will restart!!", ui.Said);
                Assert.Contains("code page tables: 15360 bytes", ui.Log);
                // F4 is the last page byte and CP-932 the last name in DowFN_Click's tables.
                Assert.Contains("compound word table F4 stored as CP-932", ui.Log);
                Assert.Equal(new[] { "CP-437", "Katakana", "CP-1252", "CP-1258", "CP-866", "CP-950", "CP-936", "CP-949", "CP-932" }, ui.Basic.Ifont.Items.Cast<string>());
            }
        }

        [Fact]
        public void DownloadFontSendsTheWholeFile()
        {
            using (var ui = new Ui())
            {
                ui.OpenAdvanced();
                // The font file is 2097152 zero bytes, and the log must show all of them sent.
                string path = Ui.Temp(".unic", new byte[2097152]);
                ui.Answer(path);
                Ui.Click(ui.Advanced.DownUniC);
                Assert.Equal("Update Finish !!", ui.Said.Last());
                Assert.Contains("font: 2097152 bytes", ui.Log);
                File.Delete(path);
            }
        }

        [Fact]
        public void SendPutsTheHexCommandOnTheDisplayByButtonAndByEnter()
        {
            using (var ui = new Ui())
            {
                ui.OpenAdvanced();
                // Each pair of hex digits is one byte, so the five pairs give the five characters
                // the screen check expects.
                ui.Advanced.SendCMD.Text = "48454C4C4F";
                Ui.Click(ui.Advanced.Send);
                ui.Until(() => ui.Screen == "screen: 'HELLO'", 3000);

                ui.Advanced.SendCMD.Text = "21";
                // Return in the box sends as well; the new byte appears after HELLO and the box is
                // cleared.
                Ui.Raise(ui.Advanced.SendCMD, "OnKeyUp", new KeyEventArgs(Keys.Return));
                ui.Until(() => ui.Screen == "screen: 'HELLO!'", 3000);
                Assert.Equal("", ui.Advanced.SendCMD.Text);
            }
        }
    }
}
