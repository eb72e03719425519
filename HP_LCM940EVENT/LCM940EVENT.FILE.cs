using System;
using System.IO;
using System.Windows.Forms;

namespace HP_LCM940EVENT
{
    public partial class LCM940EVENT
    {
        // One filter serves both the save and the load dialog.
        private const string SettingFileFilter = "Setting File|*.set";

        //Download compound word tables
        public void DowFN_Click()
        {
            // All four flags are set first; each pass builds its map from the flags still set and
            // then clears its own, so the passes send TC, SC, Ko and Jp in that order.
            AdvancedSetting.CompoundTCflag = true;
            AdvancedSetting.CompoundSCflag = true;
            AdvancedSetting.CompoundKoflag = true;
            AdvancedSetting.CompoundJpflag = true;

            if (LM940device.version == 0)
            {
                MessageBox.Show("Cannot Confirm Device Firmware version.");
                return;
            }

            byte[] pages = { 0xF1, 0xF2, 0xF3, 0xF4 };
            string[] names = { "CP-950", "CP-936", "CP-949", "CP-932" };
            for (int u = 0; u < 4; u++)
            {
                byte[] CompoundWord = new byte[49152];
                byte[] Compoudmap = CreatCompoundMap();
                for (int i = 0; i < Compoudmap.Length; i++)
                {
                    CompoundWord[i] = Compoudmap[i];
                }

                if (u == 0)
                    AdvancedSetting.CompoundTCflag = false;
                else if (u == 1)
                    AdvancedSetting.CompoundSCflag = false;
                else if (u == 2)
                    AdvancedSetting.CompoundKoflag = false;
                else
                    AdvancedSetting.CompoundJpflag = false;

                // The header at 0xBF00 is the page byte, CR and the name, ended by LF; the last
                // page ends its name with 0x0B instead.
                CompoundWord[0xBF00] = pages[u];
                CompoundWord[0xBF01] = 0x0D;
                for (int tc = 0; tc < names[u].Length; tc++)
                {
                    CompoundWord[tc + 48898] = (byte)names[u][tc];
                }
                CompoundWord[48898 + names[u].Length] = (byte)(u == 3 ? 0x0B : 0x0A);
                AdvancedSetting.DownStateLabel.Text = "Download " + names[u] + " Data.";

                if (CommonCOM.LCM960DownloadCompoundWord(this.serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex, CompoundWord, 49152, AdvancedSetting.FUprogressBar, false, pages[u], 0, this.LM940device.version) == false)
                {
                    MessageBox.Show("Connecting Error !!");
                    return;
                }
            }

            MessageBox.Show("Update Finish !! LCM will restart!!");
            AdvancedSetting.FUprogressBar.Value = 1;
            AdvancedSetting.DownStateLabel.Text = "";
            CommonCOM.Send1B40(this.serialPort1, ConnectSet.ComPort.Text, ConnectSet.Baud.SelectedIndex);
        }

        //Function output file button click SaveFile
        public unsafe void SaveSetFile_Click()
        {
            using SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.FileName = "";
            saveFileDialog1.Filter = SettingFileFilter;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            // Four setting bytes, then each line followed by its FF FF pair.
            int size = 4 + this.LM940device.convertHex(1200, BasicSetting.Line1_String.Text).Length + 2
                + this.LM940device.convertHex(1200, BasicSetting.Line2_String.Text).Length + 2;
            byte[] VFDWriteBuff = new byte[size];
            fixed (byte* pBuff = VFDWriteBuff)
            {
                savesettingtofile((sbyte*)pBuff);
            }
            File.WriteAllBytes(saveFileDialog1.FileName, VFDWriteBuff);
        }

        //Function input file button click LoadFile
        public void LoadSetFile_Click()
        {
            using OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = SettingFileFilter;
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            byte[] FileData = File.ReadAllBytes(openFileDialog1.FileName);

            // The layout savesettingtofile writes: four list indexes, then line 1 and line 2, each
            // ended by an FF FF pair on a character boundary.
            int end1 = -1, end2 = -1;
            for (int i = 4; i + 1 < FileData.Length; i += 2)
            {
                if (FileData[i] == 0xFF && FileData[i + 1] == 0xFF)
                {
                    if (end1 < 0)
                        end1 = i;
                    else
                    {
                        end2 = i;
                        break;
                    }
                }
            }

            if (end2 < 0 || end2 + 2 != FileData.Length
                || FileData[0] >= BasicSetting.Ifont.Items.Count || FileData[1] >= AdvancedSetting.BaudRate.Items.Count
                || FileData[2] >= AdvancedSetting.Command.Items.Count || FileData[3] >= AdvancedSetting.standby.Items.Count)
            {
                MessageBox.Show("File Error!!");
                return;
            }

            byte[] Line1 = new byte[end1 - 4];
            byte[] Line2 = new byte[end2 - end1 - 2];
            Array.Copy(FileData, 4, Line1, 0, Line1.Length);
            Array.Copy(FileData, end1 + 2, Line2, 0, Line2.Length);

            BasicSetting.Ifont.SelectedIndex = FileData[0];
            AdvancedSetting.BaudRate.SelectedIndex = FileData[1];
            AdvancedSetting.Command.SelectedIndex = FileData[2];
            AdvancedSetting.standby.SelectedIndex = FileData[3];
            BasicSetting.Line1_String.Text = this.LM940device.convertString(1200, Line1);
            BasicSetting.Line2_String.Text = this.LM940device.convertString(1200, Line2);
        }
    }
}
