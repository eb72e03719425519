/*
 * Drives an LD960 customer display the same way as LCM960Display, adding welcome message type,
 * standby logo and scroll speed to the settings it writes and reads back. getFirmwareversion sets
 * the shared version field that the other three overrides branch on, so it needs to run before
 * them. Firmware above 302400, other than 606000 and 651000, takes the per-setting path in
 * downloadallSetvalue and getallsetvalue, with text from offset 37 of the settings array. Any
 * other version, including the 0 left by a failed read, goes to the base implementation.
 */
using System;
using System.Windows.Forms;
using CommonBehavior;
using DISPLAY;
using GetinfoBehavior;
using SetinfoBehavior;
using System.IO.Ports;

namespace Displaymodule
{
    public class LD960Display : customerdisplay
    {
        /// <summary>
        /// Sets the same core behaviors as LCM960Display, plus setters and getters for welcome
        /// message type, standby logo and scroll speed, which LCM960Display leaves unset.
        /// </summary>
        public LD960Display()
        {
            downloadallsetbehavior = new DownloadAllSetBehaviorLD960();
            getallsetvaluebehavior = new GetAllSettingLD960();
            codepagesetbehavior = new SetcodepageBehavior1D49A904();
            screenmodesetbehavior = new SetscreenmodeBehavior1D49A902();
            welcomemessagesetbehavior = new SetwelcomemessageBehvaior1D49A907();
            baudratesetbehavior = new SetbaudrateBehavior1D49A901();
            commandmodesetbehavior = new SetcommandmodeBehavior1D49A905();
            standbymodesetbehavior = new SetstandbymodeBehavior1D49A908();
            charactersetbehavior = new SetCharacterBehavior1D49A903();
            welcomemessagetypesetbehavior = new SetWelcomMessageType1D49A909();
            standbylogosetbehavior = new SetStandbyLogo1D49A90A();
            scrollspeedsetbehavior = new SetScrollSpeed1D49A90B();



            getcodepagelistbehavior = new GetCodepageBehavior1D4970();
            getcommandmodelistbehavior = new GetCommandmodelistBehavior1D49A805();
            getwelcomemessagebehavior = new GetWelcomemessageBehavior1D49A807();
            getfirmwareversionbehavior = new GetFirwareversionBehavior1D4904();
            getstandbymodebehavior = new GetStandbymodeBehavior1D49A808();
            getstandbylogobehavior = new GetStandbyLogo1D49A80A();
            getwelcomemessagetpyebehavior = new GetWelcomeMessageType1D49A809();
            getscrollspeedbehavior = new GetScrollSpeed1D49A80B();



            resetbehavior = new ResetdisplayBehavior1C41();
            clearscreenbehavior = new CleardisplayBehavior0C();
            welcomestringconvertbehavior = new WelcomeconvertBehavior();


        }


        public override bool getFirmwareversion(string portname, int baudrate, int timeout)
        {
            // Reset to 0 first, so a failed read routes later calls to the base paths.
            version = 0;


            if (base.getFirmwareversion(portname, baudrate, timeout))
            {
                // A six-long reading is scaled by ten, so 30240 becomes 302400 before it is
                // compared with the thresholds in the other overrides.
                if (getversionlength == 6)
                {
                    version *= 10;
                }

                return true;
            }
            return false;


        }

        public override bool getCodepagelist(string portname, int baudrate, int timeout)
        {
            // Below 302400, or exactly 606000 or 651000, uses the 1D4970 reader, and anything else
            // uses 1D49A804. Version 302400 itself gets 1D49A804 here but takes the base paths in
            // downloadallSetvalue and getallsetvalue, whose tests use a strict greater-than.
            if (version < 302400 || version == 606000 || version == 651000)
            {
                getcodepagelistbehavior = new GetCodepageBehavior1D4970();
            }
            else
            {
                getcodepagelistbehavior = new GetCodepageBehavior1D49A804();
            }

            return base.getCodepagelist(portname, baudrate, timeout);
        }


        //downloadallsetvalue()では、統合機能ダウンロード用。
        public override bool downloadallSetvalue(string portname, int baudrate, byte[] setdata)
        {
            // Offsets in setdata: [2] baud rate, [3] code page, [4] command mode, [5] standby mode
            // with [6] and [7] as its time, [8] welcome message type, [9] logo number, [10] start
            // point, [11] and [12] the line index and type for the first welcome line, [13] and
            // [14] those for the second, [15] scroll speed, and text from 37. Any setter returning
            // false ends the download at once.
            if (version > 302400 && version != 606000 && version != 651000)
            {
                if (!setBaudratevalue(portname, baudrate, setdata[2]))
                {
                    return false;
                }

                if (!setCodepagevalue(portname, baudrate, setdata[3]))
                {
                    return false;
                }

                // Matches the chosen code page against each entry's first byte. With no match the
                // first entry is used, so codepagelistdata must not be empty.
                int codepagearrynum = 0;
                for (int i = 0; i < codepagelistdata.Count; i++)
                {
                    byte[] value = codepagelistdata[i];
                    if (value[0] == setdata[3])
                    {
                        codepagearrynum = i;
                        break;
                    }
                }

                // The name is read as ASCII from byte 2 up to, but not including, the last byte.
                // The first matching substring wins: 1258 gives 16, kana gives 8, 936 gives 15,
                // 949 gives 13, 932 gives 8, and anything else gives 0. The return of
                // setCharactervalue is ignored.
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

                if (!setCommandmodevalue(portname, baudrate, setdata[4]))
                {
                    return false;
                }

                byte[] standbytimedate = { setdata[6], setdata[7] };
                if (!setStandbymodevalue(portname, baudrate, setdata[5], standbytimedate))
                {
                    return false;
                }

                // Marquee type is always sent as 1. The welcome message type is set before the
                // standby logo.
                int logonumber = setdata[9];
                int startpointsurvice = setdata[10];
                int marqueetype = 1;
                int welcomemessagetype = setdata[8];

                if (!setWelcomemessagetype(portname, baudrate, welcomemessagetype))
                {
                    return false;
                }

                if (!setStandbyLogovalue(portname, baudrate, marqueetype, logonumber, startpointsurvice))
                {
                    return false;
                }

                int scrollspeedvalue = setdata[15];
                if (!setScrollspeedmode(portname, baudrate, scrollspeedvalue))
                {
                    return false;
                }

                int first_array_line_word_number = 0;
                // Line 1 text runs from 37 up to the 0xAA 0x00 marker, or up to a 0xAA that is the
                // last byte.
                for (int i = 37; i < setdata.Length; i++)
                {
                    if (setdata[i] == 0xAA && (i + 1 == setdata.Length || setdata[i + 1] == 0x00))
                    {
                        break;
                    }
                    else
                    {
                        first_array_line_word_number = i - 37 + 1;
                    }
                }

                byte[] first_line_arry = new byte[first_array_line_word_number];
                for (int i = 0; i < first_array_line_word_number; i++)
                {
                    first_line_arry[i] = setdata[37 + i];
                }

                int second_array_line_word_number = 0;
                for (int i = 37 + first_array_line_word_number + 2; i < setdata.Length; i++)
                {
                    if (setdata[i] == 0xAA && (i + 1 == setdata.Length || setdata[i + 1] == 0x00))
                    {
                        break;
                    }
                    else
                    {
                        second_array_line_word_number = i - (37 + first_array_line_word_number + 2) + 1;
                    }
                }

                byte[] second_line_arry = new byte[second_array_line_word_number];
                for (int i = 0; i < second_array_line_word_number; i++)
                {
                    second_line_arry[i] = setdata[37 + first_array_line_word_number + 2 + i];
                }


                // Unlike LCM960, both the line index and the type come from setdata: [11] and [12]
                // here, [13] and [14] for the second line.
                if (!setWelcomemessagevalue(portname, baudrate, setdata[11], setdata[12], first_line_arry))
                {
                    return false;
                }

                if (!setWelcomemessagevalue(portname, baudrate, setdata[13], setdata[14], second_line_arry))
                {
                    return false;
                }


                // Reset follows the last setting, and its outcome does not affect the true return.
                reset(portname, baudrate);

                return true;
            }
            else
            {
                return base.downloadallSetvalue(portname, baudrate, setdata);
            }
        }

        /// <summary>
        /// Reads settings back into the download layout with fixed 1000 ms timeouts. timeout is
        /// used only on the base path.
        /// </summary>
        public override bool getallsetvalue(string portname, int baudrate, ref byte[] buffer, int timeout)
        {
            if (version > 302400 && version != 606000 && version != 651000)
            {

                int tmpstandbymode = 0;
                byte[] standbytime = new byte[2];
                if (!getStandbymode(portname, baudrate, ref tmpstandbymode, ref standbytime, 1000))
                {
                    return false;
                }

                buffer[5] = (byte)tmpstandbymode;
                buffer[6] = standbytime[0];
                buffer[7] = standbytime[1];

                int marqueeinterval = 0;
                int marqueetype = 0;
                int start = 0;
                int welcomemessagetype = 0;
                // The start value from getStandbyLogovalue is read but not stored. marqueeinterval
                // goes to 9 and marqueetype goes to 10.
                if (!getWelcommessagetype(portname, baudrate, ref welcomemessagetype, 1000))
                {
                    return false;
                }

                if (!getStandbyLogovalue(portname, baudrate, ref start, ref marqueeinterval, ref marqueetype, 1000))
                {
                    return false;
                }

                buffer[8] = (byte)welcomemessagetype;
                buffer[9] = (byte)marqueeinterval;
                buffer[10] = (byte)marqueetype;

                int scrollspeedvalue = 0;
                if (!getScrollspeedmode(portname, baudrate, ref scrollspeedvalue, 1000))
                {
                    return false;
                }

                buffer[15] = (byte)scrollspeedvalue;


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
                    buffer[2 * i + 37] = firstwelcomemessage[2 * i];
                    buffer[2 * i + 37 + 1] = firstwelcomemessage[2 * i + 1];
              
                }
                buffer[12] = firstwelcomemessage[127];

                int end_secondwelcomemessage_textnumber = 0;
                for (int i = 0; i < secondwelcomemessage.Length / 2; i++)
                {
                    if (secondwelcomemessage[2 * i] == 0x00 && secondwelcomemessage[2 * i + 1] == 0x00)
                    {
                        break;
                    }
                    end_secondwelcomemessage_textnumber = end_secondwelcomemessage_textnumber + 2;
                    buffer[2 * i + 37 + end_firstwelcomemessage_textnumber] = secondwelcomemessage[2 * i];
                    buffer[2 * i + 37 + 1 + end_firstwelcomemessage_textnumber] = secondwelcomemessage[2 * i + 1];
                }
                buffer[14] = secondwelcomemessage[127];
                return true;

            }
            else
            {
                return base.getallsetvalue(portname, baudrate, ref buffer, timeout);
            }

        }
 

    }




}
