/*
 * Configures and drives an LCM960 customer display over a serial port by filling the inherited
 * behavior fields and overriding four customerdisplay methods. getFirmwareversion sets the shared
 * version field that the other overrides branch on, so it needs to run before them. While version
 * is still 0, getCodepagelist picks the 1D4970 reader and the download and read-back overrides
 * fall back to the base methods. On newer firmware, downloadallSetvalue unpacks a flat settings
 * array and calls one setter per setting, stopping at the first that fails, and getallsetvalue
 * rebuilds that layout from separate queries.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using CommonBehavior;
using DISPLAY;
using GetinfoBehavior;
using SetinfoBehavior;

namespace Displaymodule
{
    public class LCM960Display : customerdisplay
    {
        /// <summary>
        /// Fills the behavior fields of the base class. getCodepagelist replaces the code page list
        /// reader chosen here, so that choice holds only until the first call to it.
        /// </summary>
        public LCM960Display()
        {
            downloadallsetbehavior = new DownloadAllSetBehaviorLCM960();
            getallsetvaluebehavior = new GetAllSettingLCM960();
            codepagesetbehavior = new SetcodepageBehavior1D49A904();
            screenmodesetbehavior = new SetscreenmodeBehavior1D49A902();
            welcomemessagesetbehavior = new SetwelcomemessageBehvaior1D49A907();
            baudratesetbehavior = new SetbaudrateBehavior1D49A901();
            commandmodesetbehavior = new SetcommandmodeBehavior1D49A905();
            standbymodesetbehavior = new SetstandbymodeBehavior1D49A908();
            charactersetbehavior = new SetCharacterBehavior1D49A903();


            getcodepagelistbehavior = new GetCodepageBehavior1D4970();
            getcommandmodelistbehavior = new GetCommandmodelistBehavior1D49A805();
            getwelcomemessagebehavior = new GetWelcomemessageBehavior1D49A807();
            getfirmwareversionbehavior = new GetFirwareversionBehavior1D4904();
            getstandbymodebehavior = new GetStandbymodeBehavior1D49A808();

            resetbehavior = new ResetdisplayBehavior1C41();
            clearscreenbehavior = new CleardisplayBehavior0C();
            welcomestringconvertbehavior = new WelcomeconvertBehavior();
            
        }

        /// <summary>
        /// Picks the code page list reader by firmware version, then defers to the base method.
        /// Below 158000, or exactly 657300 or 627000, gives 1D4970, and anything else gives
        /// 1D49A804. So version 160000 uses 1D49A804, and the 0 left by a failed firmware read uses
        /// 1D4970.
        /// </summary>
        public override bool getCodepagelist(string portname, int baudrate, int timeout)
        {
            if (version < 158000 || version == 657300 || version == 627000)
            {
                getcodepagelistbehavior = new GetCodepageBehavior1D4970();
            }
            else
            {
                getcodepagelistbehavior = new GetCodepageBehavior1D49A804();
            }

            return base.getCodepagelist(portname, baudrate, timeout);
        }

        public override bool getFirmwareversion(string portname, int baudrate, int timeout)
        {
            // Cleared first so that a failed read leaves 0, which routes downloadallSetvalue and
            // getallsetvalue to their base fallbacks.
            version = 0;


            if (base.getFirmwareversion(portname, baudrate, timeout))
            {
                // A six-long version reading is scaled by ten, so 15800 becomes 158000 before the
                // other overrides compare it with thresholds such as 158000.
                if(getversionlength == 6)
                {
                    version *= 10;
                }
                
                return true;
            }
            return false;


        }

        public override bool downloadallSetvalue(string portname, int baudrate, byte[] setdata)
        {
            if (version > 158000 && version != 657300 && version != 627000)
            {
                if (!setBaudratevalue(portname, baudrate, setdata[0]))
                {
                    return false;
                }

                if (!setCodepagevalue(portname, baudrate, setdata[4]))
                {
                    return false;
                }

                // Finds the list entry whose first byte is the chosen code page. With no match the
                // index stays 0, so codepagelistdata must hold at least one entry.
                int codepagearrynum = 0;
                for (int i = 0; i < codepagelistdata.Count; i++)
                {
                    byte[] value = codepagelistdata[i];
                    if (value[0] == setdata[4])
                    {
                        codepagearrynum = i;
                        break;
                    }
                }

                // The entry's name is decoded as ASCII from byte 2, dropping the first two bytes
                // and the last one. The first matching substring picks the character value: 1258
                // gives 16, kana gives 8, 936 gives 15, 949 gives 13, 932 gives 8, and anything
                // else gives 0. The result of setCharactervalue is not checked, so the download
                // continues either way.
                if (System.Text.Encoding.ASCII.GetString(codepagelistdata[codepagearrynum], 2, codepagelistdata[codepagearrynum].Length - 3).Contains("1258"))
                {

                    setCharactervalue(portname, baudrate, 16);
                }
                else if (System.Text.Encoding.ASCII.GetString(codepagelistdata[codepagearrynum], 2, codepagelistdata[codepagearrynum].Length - 3).Contains("kana"))
                {
                    setCharactervalue(portname, baudrate, 8);
                }
                else if (System.Text.Encoding.ASCII.GetString(codepagelistdata[codepagearrynum], 2, codepagelistdata[codepagearrynum].Length - 3).Contains("936"))
                {
                    setCharactervalue(portname, baudrate, 15);
                }
                else if (System.Text.Encoding.ASCII.GetString(codepagelistdata[codepagearrynum], 2, codepagelistdata[codepagearrynum].Length - 3).Contains("949"))
                {
                    setCharactervalue(portname, baudrate, 13);
                }
                else if (System.Text.Encoding.ASCII.GetString(codepagelistdata[codepagearrynum], 2, codepagelistdata[codepagearrynum].Length - 3).Contains("932"))
                {
                    setCharactervalue(portname, baudrate, 8);
                }
                else
                {
                    setCharactervalue(portname, baudrate, 0);
                }

                if (!setCommandmodevalue(portname, baudrate, setdata[5]))
                {
                    return false;
                }

                byte[] standbytimedate = { setdata[7], setdata[8] };
                if (!setStandbymodevalue(portname, baudrate, setdata[6], standbytimedate))
                {
                    return false;
                }

                // The first line starts at offset 23 and ends at the 0xAA 0x00 marker, or at a
                // 0xAA that is the last byte.
                int first_array_line_word_number = 0;
                // The count is rewritten as i - 23 + 1 on each non-marker byte, so it ends as the
                // length up to the marker, or up to the end of setdata if no marker is found.
                // Example: 'A', 'B', 0xAA, 0x00 at 23 to 26 gives 2.
                for (int i = 23; i < setdata.Length; i++)
                {
                    if (setdata[i] == 0xAA && (i + 1 == setdata.Length || setdata[i + 1] == 0x00))
                    {
                        break;
                    }
                    else
                    {
                        first_array_line_word_number = i - 23 + 1;
                    }
                }

                byte[] first_line_arry = new byte[first_array_line_word_number];
                for (int i = 0; i < first_array_line_word_number; i++)
                {
                    first_line_arry[i] = setdata[23 + i];
                }
               
                int second_array_line_word_number = 0;
                for (int i = 23 + first_array_line_word_number + 2; i < setdata.Length; i++)
                {
                    if (setdata[i] == 0xAA && (i + 1 == setdata.Length || setdata[i + 1] == 0x00))
                    {
                        break;
                    }
                    else
                    {
                        second_array_line_word_number = i - (23 + first_array_line_word_number + 2) + 1;
                    }
                }

                byte[] second_line_arry = new byte[second_array_line_word_number];
                for (int i = 0; i < second_array_line_word_number; i++)
                {
                    second_line_arry[i] = setdata[23 + first_array_line_word_number + 2 + i];
                }


                if (!setWelcomemessagevalue(portname, baudrate, 1, setdata[10], first_line_arry))
                {
                    return false;
                }

                if (!setWelcomemessagevalue(portname, baudrate, 2, setdata[12], second_line_arry))
                {
                    return false;
                }


                // Reset is sent only after both welcome lines were accepted, and its result does
                // not change the true return.
                reset(portname, baudrate);

                return true;
            }
            else
            {
                return base.downloadallSetvalue(portname, baudrate, setdata);
            }
        }

        /// <summary>
        /// Uses the same version test as downloadallSetvalue and writes back into the offsets that
        /// method reads. Each query here uses a fixed 1000 ms, and timeout reaches only the base
        /// call.
        /// </summary>
        public override bool getallsetvalue(string portname, int baudrate, ref byte[] buffer, int timeout)
        {
            if (version > 158000 && version != 657300 && version != 627000)
            {

                int tmpstandbymode = 0;
                byte[] standbytime = new byte[2];
                if (!getStandbymode(portname, baudrate, ref tmpstandbymode, ref standbytime, 1000))
                {
                    return false;
                }

                // Standby mode and its two time bytes go to 6, 7 and 8, the offsets
                // downloadallSetvalue reads them from.
                buffer[6] = (byte)tmpstandbymode;
                buffer[7] = standbytime[0];
                buffer[8] = standbytime[1];



                byte[] firstwelcomemessage = new byte[128];
                byte[] secondwelcomemessage = new byte[128];

                if (!getWelcomemessage(portname, baudrate, firstwelcomemessage, 1, 1000))
                {
                    return false;
                }

                if (!getWelcomemessage(portname, baudrate, secondwelcomemessage, 2, 1000))
                {
                    return false;
                }

                int end_firstwelcomemessage_textnumber = 0;

                for (int i = 0; i < firstwelcomemessage.Length / 2; i++)
                {
                    if (firstwelcomemessage[2 * i] == 0x00 && firstwelcomemessage[2 * i + 1] == 0x00)
                    {
                        break;
                    }
                    end_firstwelcomemessage_textnumber = end_firstwelcomemessage_textnumber + 2;
                    buffer[2 * i + 23] = firstwelcomemessage[2 * i];
                    buffer[2 * i + 23 + 1] = firstwelcomemessage[2 * i + 1];
                    
                }
                int end_secondwelcomemessage_textnumber = 0;
                for (int i = 0; i < secondwelcomemessage.Length / 2; i++)
                {
                    if (secondwelcomemessage[2 * i] == 0x00 && secondwelcomemessage[2 * i + 1] == 0x00)
                    {
                        break;
                    }
                    end_secondwelcomemessage_textnumber = end_secondwelcomemessage_textnumber + 2;
                    buffer[2 * i + 23 + end_firstwelcomemessage_textnumber] = secondwelcomemessage[2 * i];
                    buffer[2 * i + 23 + 1 + end_firstwelcomemessage_textnumber] = secondwelcomemessage[2 * i + 1];
                }

                return true;

            }
            else
            {
                return base.getallsetvalue(portname, baudrate, ref buffer, timeout);
            }

        }




    }
}
