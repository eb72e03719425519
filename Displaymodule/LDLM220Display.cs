/*
 * Drives an LDLM220 customer display, overriding only the code page list choice, the settings
 * download and the settings read-back of customerdisplay. There is no getFirmwareversion override,
 * so version is whatever the base class holds. Version 150000 and above uses the per-setting path,
 * which sends baud rate, code page, character value, command mode and two fixed-length welcome
 * lines. Lower versions go to the base methods.
 */
using System;
using System.Windows.Forms;
using CommonBehavior;
using DISPLAY;
using GetinfoBehavior;
using SetinfoBehavior;


namespace Displaymodule
{
    public class LDLM220Display : customerdisplay
    {
        public LDLM220Display()
        {
            getallsetvaluebehavior = new GetAllSetting1BEE();
            getcodepagelistbehavior = new GetCodepageBehavior1D4970();
            getcommandmodelistbehavior = new GetCommandmodelistBehavior1D49A805();
            getwelcomemessagebehavior = new GetWelcomemessageBehavior1D49A807();
            getfirmwareversionbehavior = new GetFirwareversionBehavior1D4904();
            getstandbymodebehavior = new GetStandbymodeBehavior1D49A808();
            downloadallsetbehavior = new DownloadAllSetBehavior1BEF();
            codepagesetbehavior = new SetcodepageBehavior1D49A904();
            screenmodesetbehavior = new SetscreenmodeBehavior1D49A902();
            welcomemessagesetbehavior = new SetwelcomemessageBehvaior1D49A907();
            baudratesetbehavior = new SetbaudrateBehavior1D49A901();
            commandmodesetbehavior = new SetcommandmodeBehavior1D49A905();
            standbymodesetbehavior = new SetstandbymodeBehavior1D49A908();
            charactersetbehavior = new SetCharacterBehavior1D49A903();
            resetbehavior = new ResetdisplayBehavior1C41();
            clearscreenbehavior = new CleardisplayBehavior0C();
            welcomestringconvertbehavior = new WelcomeconvertBehavior();
        }

        public override bool getCodepagelist(string portname, int baudrate, int timeout)
        {
            // Only versions from 7700 up to, but not including, 130000 use the 1D4970 reader.
            // Everything else, including 0, uses 1D49A804.
            if (version >= 7700 && version < 130000)
            {
                getcodepagelistbehavior = new GetCodepageBehavior1D4970();
            }
            else
            {
                getcodepagelistbehavior = new GetCodepageBehavior1D49A804();
            }

            return base.getCodepagelist(portname, baudrate, timeout);
        }


        public override bool downloadallSetvalue(string portname, int baudrate, byte[] setdata)
        {

            // setdata[1] is the baud rate, and [3] is an index into codepagelistdata rather than a
            // code page number. The entry's first byte is what gets sent, so [3] must be below the
            // list's count.
            if (version >= 150000)
            {
                if(!setBaudratevalue(portname, baudrate, setdata[1]))
                {
                    return false;
                }

                byte[] codepagevalue = codepagelistdata[setdata[3]];
                if (!setCodepagevalue(portname, baudrate, codepagevalue[0]))
                {
                    return false;
                }


                // Uses the same name-to-character-value mapping as the other display classes, and
                // its result is not checked.
                if (System.Text.Encoding.ASCII.GetString(codepagevalue, 2, codepagevalue.Length - 3).Contains("1258"))
                {
                    
                    setCharactervalue(portname, baudrate, 16);
                }
                else if (System.Text.Encoding.ASCII.GetString(codepagevalue, 2, codepagevalue.Length - 3).Contains("kana"))
                {
                    setCharactervalue(portname, baudrate, 8);
                }
                else if (System.Text.Encoding.ASCII.GetString(codepagevalue, 2, codepagevalue.Length - 3).Contains("936"))
                {
                    setCharactervalue(portname, baudrate, 15);
                }
                else if (System.Text.Encoding.ASCII.GetString(codepagevalue, 2, codepagevalue.Length - 3).Contains("949"))
                {
                    setCharactervalue(portname, baudrate, 13);
                }
                else if (System.Text.Encoding.ASCII.GetString(codepagevalue, 2, codepagevalue.Length - 3).Contains("932"))
                {
                    setCharactervalue(portname, baudrate, 8);
                }
                else
                {
                    setCharactervalue(portname, baudrate, 0);
                }

                // setdata[5] is the command mode. This path sends no standby, logo or scroll
                // setting.
                if(!setCommandmodevalue(portname, baudrate, setdata[5]))
                {
                    return false;
                }

                byte[] welcomemessage1 = new byte[20];
                for(int i = 0; i < 20; i++)
                {
                    welcomemessage1[i] = setdata[6 + i];
                }
                
                byte[] welcomemessage2 = new byte[40];
                for (int i = 0; i < 40; i++)
                {
                    welcomemessage2[i] = setdata[26 + i];
                }



                if (!setWelcomemessagevalue(portname, baudrate, 1, 0 , welcomemessage1))
                {
                    return false; 
                }

                if(!setWelcomemessagevalue(portname, baudrate, 2, 1, welcomemessage2))
                {
                    return false;
                }

                // This path finishes without calling reset.
                return true;
            }
            else
            {
                return base.downloadallSetvalue(portname, baudrate, setdata);
            }
        }


        /// <summary>
        /// Reads both welcome lines using the caller's timeout and writes them into buffer from
        /// offset 7.
        /// </summary>
        public override bool getallsetvalue(string portname, int baudrate, ref byte[] buffer, int timeout)
        {

            if (version >= 150000)
            {
                byte[] welcommessage1 = new byte[128];
                byte[] welcommessage2 = new byte[128];
                if (!getWelcomemessage(portname, baudrate, welcommessage1, 1, timeout))
                {
                    return false;
                }

                if (!getWelcomemessage(portname, baudrate, welcommessage2, 2, timeout))
                {
                    return false;
                }
                int welcommessage1lengh = 0;

                // Scans one byte at a time and stops at the first byte that starts a 0x00 0x00
                // pair. A message 'A', 'B', 0, 0 copies 2 bytes to 7 and 8.
                for(int i = 0; i < welcommessage1.Length; i++)
                {
                    if(welcommessage1[i] == 0x00 && welcommessage1[i+1] == 0x00)
                    {
                        break;
                    }
                    else
                    {
                        welcommessage1lengh++;
                        buffer[7 + i] = welcommessage1[i];
                    }
                }


                
                int welcommessage2lengh = 0;
                for (int i = 0; i < welcommessage2.Length; i++)
                {
                    if (welcommessage2[i] == 0x00 && welcommessage2[i + 1] == 0x00)
                    {
                        break;
                    }
                    else
                    {
                        welcommessage2lengh++;
                        buffer[i + 7 + welcommessage1lengh - 1] = welcommessage2[i];
                    }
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
