/*
 * Talks to a serial-attached display or printer using byte commands. Each public device method
 * points the caller's SerialPort at a named port at 9600 or 19200 baud, probes it with
 * CheckComPort, and opens it again. It then drains stale input, writes a command and polls
 * BytesToRead against a millisecond deadline. Replies are turned into label text, strings or
 * caller buffers, or checked for an 0xAA acknowledge, and most methods close the port before they
 * return. Downloads send 256-byte blocks and wait for per-block replies, some after moving the
 * link to 115200 baud through Change115200 and ChangeDef or by setting BaudRate directly. Progress
 * bars and labels are updated in place, so callers run these methods on the thread that owns those
 * controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
namespace CommonClass
{
    /// <summary>
    /// Keeps no device state between calls. Every method gets the SerialPort to use and overwrites
    /// its PortName and BaudRate itself. A caller that shares one SerialPort across calls therefore
    /// sees those properties as the last method left them.
    /// </summary>
    public class COMMONCOM
    {
        private System.ComponentModel.IContainer components;
        public COMMONCOM()
        {
            this.components = new System.ComponentModel.Container();
        }
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        /// <summary>
        /// 28?/960 category model use this command to check serial number
        /// Via printer cover issue command "1D 49 44" to check serial number
        /// </summary>
        public void CheckSerialNumber(SerialPort serialPort, string COMName, int BaudRate, Label serialtxt)
        {
            // Sends 1D 'I' 'D' and expects a 12-byte reply within 200 ms. Only bytes 1 through 10
            // become text, so the first and last reply bytes are dropped. Each byte becomes the
            // char with the same code, so 0x41 shows as 'A'. On a port error or a timeout the
            // method simply returns: serialtxt is left unchanged and the caller gets no failure
            // signal.
            int i;
            byte[] Cmd_CheckSerialNumberBuff = new byte[3];
            byte[] CheckSerialNumberOutbuff = new byte[12];
            Cmd_CheckSerialNumberBuff[0] = 0x1D;
            Cmd_CheckSerialNumberBuff[1] = (byte)'I';
            Cmd_CheckSerialNumberBuff[2] = (byte)'D';

            serialPort.PortName = COMName;
            // BaudRate is a selector, not a rate. 0 chooses 9600, and any other value, such as 1
            // or even 115200, chooses 19200. The same 0-or-other choice appears wherever a method
            // sets the default rate.
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }


            // CheckComPort opens the port, drains it and, with true, closes it again, showing a
            // message box if opening fails. On success the port is opened a second time for the
            // real exchange. On failure it may still be open from before the call (the
            // already-open case), so it is closed under an IsOpen test.
            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return;
            }
            else
                serialPort.Open();


            int i32BuffSize;
            // Input that arrived before the command, such as leftovers from an earlier exchange,
            // is read and discarded. That way the byte count checked below counts only the reply.
            // Bytes that arrive after this BytesToRead snapshot are not removed.
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }
            // Waits until the driver has sent all three bytes before timing the reply, so the
            // 200 ms window starts after transmission.
            serialPort.Write(Cmd_CheckSerialNumberBuff, 0, 3);
            while (serialPort.BytesToWrite != 0) ;


            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            // Polls instead of blocking on Read: the loop ends as soon as 12 bytes are waiting or
            // once 200 ms have passed. Subtracting two TickCount values still gives the right
            // elapsed time when TickCount wraps past Int32.MaxValue, because int subtraction is
            // unchecked by default.
            while ((Environment.TickCount - timer1) <= 200)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 12)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return;
            }

            serialPort.Read(CheckSerialNumberOutbuff, 0, 12);
            string strCheckSerialNumber = "";
            i = 1;
            do
            {
                strCheckSerialNumber += System.Convert.ToString(System.Convert.ToChar(CheckSerialNumberOutbuff[i]));
                i = i + 1;
            } while (i != 11);
            serialtxt.Text = strCheckSerialNumber;

            if (serialPort.IsOpen)
                serialPort.Close();

        }
        /// <summary>
        /// Same exchange as CheckSerialNumber, with the same 1D 'I' 'D' command and 200 ms limit,
        /// but it waits for 18 bytes. Bytes 1 through 16 become a 16-character string. A device
        /// that sends only 12 bytes makes this call time out and leaves the label unchanged; a
        /// short reply is never partly shown.
        /// </summary>
        public void CheckSerialNumber16(SerialPort serialPort, string COMName, int BaudRate, Label serialtxt)
        {
            int i;
            byte[] Cmd_CheckSerialNumberBuff = new byte[3];
            byte[] CheckSerialNumberOutbuff = new byte[18];
            Cmd_CheckSerialNumberBuff[0] = 0x1D;
            Cmd_CheckSerialNumberBuff[1] = (byte)'I';
            Cmd_CheckSerialNumberBuff[2] = (byte)'D';

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return;
            }
            else
                serialPort.Open();

            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }
            serialPort.Write(Cmd_CheckSerialNumberBuff, 0, 3);
            while (serialPort.BytesToWrite != 0) ;


            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= 200)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 18)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return;
            }

            serialPort.Read(CheckSerialNumberOutbuff, 0, 18);
            string strCheckSerialNumber = "";
            i = 1;
            do
            {
                strCheckSerialNumber += System.Convert.ToString(System.Convert.ToChar(CheckSerialNumberOutbuff[i]));
                i = i + 1;
            } while (i != 17);
            serialtxt.Text = strCheckSerialNumber;

            if (serialPort.IsOpen)
                serialPort.Close();
        }
        /// <summary>
        /// Check is LD220 model 
        /// Via printer cover issue command "1D 49 04" to check
        /// </summary>
        public unsafe bool CheckIsLD220(SerialPort serialPort, string COMName, int BaudRate, int* version)
        {
            // Sends 1D 'I' 04 and reads a five-byte reply. Each byte is folded into *version as a
            // decimal digit: the old value is multiplied by 10, then the byte minus 48 is added.
            // Starting from 0, the bytes '0','1','2','3','4' give 1234, while a starting value of
            // 7 gives 701234, so the caller sets *version to 0 first. The result is true whenever
            // five bytes arrived; a non-digit byte still adds its code minus 48.
            int i;
            byte[] Cmd_CheckLD220Buff = new byte[3];
            byte[] CheckLD220BuffOut = new byte[5];
            Cmd_CheckLD220Buff[0] = 0x1D;
            Cmd_CheckLD220Buff[1] = (byte)'I';
            Cmd_CheckLD220Buff[2] = 0x04;

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }


            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();


            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }

            serialPort.Write(Cmd_CheckLD220Buff, 0, 3);
            while (serialPort.BytesToWrite != 0) ;

            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            // Allows up to 2000 ms for the 5-byte version reply. If it does not arrive,
            // false is returned and *version is left untouched.
            while ((Environment.TickCount - timer1) <= 2000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 5)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            serialPort.Read(CheckLD220BuffOut, 0, 5);
            i = 0;
            do
            {
                *version = *version * 10 + CheckLD220BuffOut[i] - '0';
                i = i + 1;
            } while (i != 5);

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;

        }
        /// <summary>
        /// Sends 1B EE, then expects a 127-byte settings block within 3000 ms. The block is
        /// accepted only if its first byte is 170 (0xAA). All of it, that first byte included, is
        /// copied to cVFDReadBuff, which must have room for 127 sbytes. The byte-to-sbyte cast
        /// keeps the bits, so a stored 170 reads back as -86.
        /// </summary>
        public unsafe bool LD220_GetSetting(SerialPort serialPort, string COMName, int BaudRate, sbyte* cVFDReadBuff)
        {
            int i;
            byte[] Cmd_ReadSettingbuff = new byte[2];
            byte[] cReadBuff = new byte[127];
            Cmd_ReadSettingbuff[0] = 0x1B;
            Cmd_ReadSettingbuff[1] = 0xEE;
            serialPort.PortName = COMName;

            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();

            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }
            // Each pass writes one byte at offset i and spins until BytesToWrite reaches 0. The
            // device therefore gets the two command bytes as two separate writes rather than one
            // buffer.
            i = 0;
            do
            {
                serialPort.Write(Cmd_ReadSettingbuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i != 2);


            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= 3000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 127)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            serialPort.Read(cReadBuff, 0, 127);
            // A reply of the right length but the wrong first byte returns false and leaves the
            // caller's buffer untouched, since the copy comes after this test.
            if (cReadBuff[0] != 170)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            i = 0;
            do
            {
                *(cVFDReadBuff + i) = (sbyte)cReadBuff[i];
                i = i + 1;
            } while (i != 127);

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// Same sequence as LD220_GetSetting, but with command 1B EC and a 157-byte block. The
        /// caller's buffer needs 157 sbytes and receives the leading 170 along with the rest.
        /// </summary>
        public unsafe bool LD960_GetSetting(SerialPort serialPort, string COMName, int BaudRate, sbyte* cVFDReadBuff)
        {
            int i;
            byte[] Cmd_ReadSettingbuff = new byte[2];
            byte[] cReadBuff = new byte[157];
            Cmd_ReadSettingbuff[0] = 0x1B;
            Cmd_ReadSettingbuff[1] = 0xEC;
            serialPort.PortName = COMName;

            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();

            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }
            i = 0;
            do
            {
                serialPort.Write(Cmd_ReadSettingbuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i != 2);


            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= 3000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 157)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            serialPort.Read(cReadBuff, 0, 157);
            if (cReadBuff[0] != 170)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            i = 0;
            do
            {
                *(cVFDReadBuff + i) = (sbyte)cReadBuff[i];
                i = i + 1;
            } while (i != 157);

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// LCM960 use this function to get printer's setting
        /// </summary>
        public unsafe bool LCM960_GetSetting(SerialPort serialPort, string COMName, int BaudRate, sbyte* cVFDReadBuff, float version)
        {
            // Runs three commands that share the prefix 1D 'I' 15 and differ in their fourth byte.
            // With 01 the device returns a six-byte id, which is only drained; 02 requests the
            // parameter block; 1F is sent last. The block must start with 'W' before it is copied.
            // 248 sbytes are always copied into cVFDReadBuff. For a 109-byte reply, the last 139
            // of them are the zeros the new cReadBuff starts with.
            int i;
            // Only Cmd_GetParameterbuff gets an array in this declaration; the other two command
            // arrays are allocated on the next lines, before any use.
            byte[] Cmd_CheckPIDbuff, Cmd_RestartPrinterbuff, Cmd_GetParameterbuff = new byte[4];
            byte[] cId = new byte[6];
            byte[] cReadBuff = new byte[248];
            Cmd_CheckPIDbuff = new byte[4];
            Cmd_RestartPrinterbuff = new byte[4];
            Cmd_CheckPIDbuff[0] = 0x1D;
            Cmd_CheckPIDbuff[1] = (byte)'I';
            Cmd_CheckPIDbuff[2] = 0x15;
            Cmd_CheckPIDbuff[3] = 0x01;
            Cmd_RestartPrinterbuff[0] = 0x1D;
            Cmd_RestartPrinterbuff[1] = (byte)'I';
            Cmd_RestartPrinterbuff[2] = 0x15;
            //This code is because LCM960 use old update source in mass product
            Cmd_RestartPrinterbuff[3] = 0x1F;
            Cmd_GetParameterbuff[0] = 0x1D;
            Cmd_GetParameterbuff[1] = (byte)'I';
            Cmd_GetParameterbuff[2] = 0x15;
            Cmd_GetParameterbuff[3] = 0x02;
            serialPort.PortName = COMName;

            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();

            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }

            //Get Printer Id;
            i = 0;
            // The id command goes out one byte at a time. Its six-byte reply is read into cId only
            // to clear it from the input before the parameter request; its content is never
            // checked.
            do
            {
                serialPort.Write(Cmd_CheckPIDbuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i < 4);

            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= 3000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 6)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            serialPort.Read(cId, 0, cId.Length);
            //End
            //Get Parameter;
            i = 0;
            do
            {
                serialPort.Write(Cmd_GetParameterbuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i < 4);

            // version is a float compared with the double literal 1.3. 1.3f widens to about
            // 1.29999995, so a caller passing 1.3f lands in this 109-byte branch, while 1.4f takes
            // the 248-byte branch. Both branches allow 3000 ms for the block.
            if (version < 1.3)
            {
                bool received2 = false;
                int timer2;
                timer2 = Environment.TickCount;
                while ((Environment.TickCount - timer2) <= 3000)
                {
                    Application.DoEvents();
                    if (serialPort.BytesToRead >= 109)
                    {
                        received2 = true;
                        break;
                    }
                }
                if (!received2)
                {
                    if (serialPort.IsOpen)
                        serialPort.Close();
                    return false;
                }
                serialPort.Read(cReadBuff, 0, 109);
            }
            else
            {
                bool received3 = false;
                int timer3;
                timer3 = Environment.TickCount;
                while ((Environment.TickCount - timer3) <= 3000)
                {
                    Application.DoEvents();
                    if (serialPort.BytesToRead >= 248)
                    {
                        received3 = true;
                        break;
                    }
                }
                if (!received3)
                {
                    if (serialPort.IsOpen)
                        serialPort.Close();
                    return false;
                }
                serialPort.Read(cReadBuff, 0, 248);
            }

            // 'W' is compared as its character code, 87. A mismatch returns false before anything
            // is copied and before the final command is sent.
            if (cReadBuff[0] != 'W')
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            i = 0;
            do
            {
                *(cVFDReadBuff + i) = (sbyte)cReadBuff[i];
                i = i + 1;
            } while (i < 248);
            //End

            //Exit and Update
            int i32Buffsize;
            // After a good read, 1D 'I' 15 1F is sent byte by byte. Nothing waits for a reply, so
            // only bytes already waiting at that moment are drained before the close.
            i = 0;
            do
            {
                serialPort.Write(Cmd_RestartPrinterbuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i < 4);

            i32Buffsize = serialPort.BytesToRead;
            if (i32Buffsize > 0)
            {
                byte[] buff = new byte[i32Buffsize];
                serialPort.Read(buff, 0, i32Buffsize);
            }

            //End
            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        public unsafe bool LCM960_SetSetting(SerialPort serialPort, string COMName, int BaudRate, sbyte* cVFDWriteBuff, double version)
        {
            // The write side of LCM960_GetSetting. It reads the id with 1D 'I' 15 01, then sends
            // 1D 'I' 15 03, the parameter bytes and one zero byte. It then waits up to 3000 ms for
            // a one-byte 0xAA reply and finishes with 1D 'I' 15 1F and a drain. All 248 bytes are
            // copied from cVFDWriteBuff before the port is touched, so the buffer must hold 248
            // sbytes even when fewer are sent. Negative sbytes keep their bit pattern, so -86 goes
            // out as 0xAA.
            int i;
            byte[] Cmd_CheckPIDbuff, Cmd_SetParameterbuff, Cmd_RestartPrinterbuff, cWriteBuff;
            byte[] cId = new byte[6];
            byte[] buBuffer = new byte[1];
            int i32Buffersize;
            cWriteBuff = new byte[248];
            i = 0;
            do
            {
                cWriteBuff[i] = (byte)(*(cVFDWriteBuff + i));
                i = i + 1;
            } while (i != 248);
            Cmd_CheckPIDbuff = new byte[4];
            Cmd_SetParameterbuff = new byte[4];
            Cmd_RestartPrinterbuff = new byte[4];
            Cmd_SetParameterbuff[0] = 0x1D;
            Cmd_SetParameterbuff[1] = (byte)'I';
            Cmd_SetParameterbuff[2] = 0x15;
            Cmd_SetParameterbuff[3] = 0x03;
            buBuffer[0] = 0;
            Cmd_CheckPIDbuff[0] = 0x1D;
            Cmd_CheckPIDbuff[1] = (byte)'I';
            Cmd_CheckPIDbuff[2] = 0x15;
            Cmd_CheckPIDbuff[3] = 0x01;
            Cmd_RestartPrinterbuff[0] = 0x1D;
            Cmd_RestartPrinterbuff[1] = (byte)'I';
            Cmd_RestartPrinterbuff[2] = 0x15;
            Cmd_RestartPrinterbuff[3] = 0x1F;
            serialPort.PortName = COMName;

            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }


            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();


            i32Buffersize = serialPort.BytesToRead;
            if (i32Buffersize > 0)
            {
                byte[] buff = new byte[i32Buffersize];
                serialPort.Read(buff, 0, i32Buffersize);
            }
            i = 0;

            do
            {
                serialPort.Write(Cmd_CheckPIDbuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i < 4);

            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= 3000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 6)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            serialPort.Read(cId, 0, cId.Length);

            i = 0;
            do
            {
                serialPort.Write(Cmd_SetParameterbuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i < 4);

            // version is a double here, so only values strictly above 1.3 send all 248 bytes; 1.3
            // itself and anything lower send just the first 103. Each byte is written alone and
            // waits for the driver queue to empty.
            if (version > 1.3)
            {
                int j;
                j = 0;
                do
                {
                    serialPort.Write(cWriteBuff, j, 1);
                    while (serialPort.BytesToWrite != 0) ;
                    j = j + 1;
                } while (j < 248);
            }
            else
            {
                int j;
                j = 0;
                do
                {
                    serialPort.Write(cWriteBuff, j, 1);
                    while (serialPort.BytesToWrite != 0) { };
                    j = j + 1;
                } while (j < 103);
            }
            // The zero byte from buBuffer follows the parameter bytes in both branches and is sent
            // before any reply is awaited.
            serialPort.Write(buBuffer, 0, 1);
            while (serialPort.BytesToWrite != 0) ;


            //Wait for printer response 3 seconds
            if (!this.CheckComPortBuffSize(serialPort, 1, 3000, false))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            // cId is reused as a one-byte reply buffer; only its first element is overwritten and
            // tested. Any value other than 0xAA returns false without sending the final command.
            serialPort.Read(cId, 0, 1);
            if (cId[0] != 0xAA)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            i = 0;
            do
            {
                // ComPortWrite does the same write-then-spin as the inline loops, one byte per
                // call here. The drain that follows clears only what has already arrived.
                this.ComPortWrite(serialPort, Cmd_RestartPrinterbuff, i, 1);
                i = i + 1;
            } while (i < 4);

            ClearComPortBuff(serialPort);

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// Sends the four bytes 1D 'I' 06 01 one at a time and waits up to 3000 ms for eight reply
        /// bytes. All eight become characters of the returned string, one char per byte code. A
        /// port error and a timeout both return the empty string, so the return value alone cannot
        /// tell them apart; a port error also shows a message box from CheckComPort.
        /// </summary>
        public string LD220_GetSN(SerialPort serialPort, string COMName, int BaudRate)
        {
            int i;
            byte[] Cmd_ReadSerialNumberbuff = new byte[4];
            Cmd_ReadSerialNumberbuff[0] = 0x1D;
            Cmd_ReadSerialNumberbuff[1] = (byte)'I';
            Cmd_ReadSerialNumberbuff[2] = 6;
            Cmd_ReadSerialNumberbuff[3] = 1;
            serialPort.PortName = COMName;

            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (this.CheckComPort(serialPort, true) == false)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return "";
            }
            else
                serialPort.Open();

            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }
            i = 0;
            do
            {
                serialPort.Write(Cmd_ReadSerialNumberbuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i != 4);

            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= 3000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 8)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return "";
            }

            byte[] cId = new byte[8];
            serialPort.Read(cId, 0, 8);
            string sId;
            sId = "";
            i = 0;
            do
            {
                sId += System.Convert.ToString(System.Convert.ToChar(cId[i]));
                i = i + 1;
            } while (i != 8);
            if (serialPort.IsOpen)
                serialPort.Close();
            return sId;
        }
        /// <summary>
        /// This function only use to 28? or 930 firwmare update
        /// </summary>
        public bool DownloadCodepage(SerialPort serialPort, string COMName, int BaudRate, byte[] VFDWriteBuff, int DownloadSize, ProgressBar FUprogressBar)
        {
            // Sends a data image at 115200 baud. Change115200 switches the link, and the
            // eight-byte command 1B EB 01 'L' 'D' '9' '6' '0' opens the download. The data then
            // goes out in 256-byte blocks, and ChangeDef brings the link back to the selected
            // default rate. The progress bar Maximum is DownloadSize and each write adds its byte
            // count, so a full run ends exactly at DownloadSize.
            FUprogressBar.Maximum = DownloadSize;
            FUprogressBar.Value = 0;

            byte[] Cmd_DownloadBuff = new byte[8];
            Cmd_DownloadBuff[0] = 0x1B;
            Cmd_DownloadBuff[1] = 0xEB;
            Cmd_DownloadBuff[2] = 0x01;
            Cmd_DownloadBuff[3] = (byte)'L';
            Cmd_DownloadBuff[4] = (byte)'D';
            Cmd_DownloadBuff[5] = (byte)'9';
            Cmd_DownloadBuff[6] = (byte)'6';
            Cmd_DownloadBuff[7] = (byte)'0';

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();

            int i, j, k;
            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }

            // Change115200 gets 20000 ms to see the device answer. On failure the port may be left
            // open at 115200; ChangeDef is still sent before the close, and its result is ignored.
            if (!Change115200(serialPort, true, 20000))
            {
                // With TimeOut 0, each wait inside ChangeDef lasts only until the tick count moves
                // past the start. In practice it sends its command and returns almost at once
                // unless a byte is already waiting. The same zero-timeout call is used on every
                // failure path after the switch.
                ChangeDef(serialPort, COMName, BaudRate, false, 0);
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            i = 0;
            do
            {
                serialPort.Write(Cmd_DownloadBuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i != 8);

            // The device's answer to the download command may take up to 20000 ms. Its content is
            // never examined: any byte counts, and everything waiting is drained before the first
            // block.
            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= 20000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    received = true;
                    break;
                }
            }

            if (!received)
            {
                ChangeDef(serialPort, COMName, BaudRate, false, 0);
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            byte[] buff1;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                buff1 = new byte[i32BuffSize];
                serialPort.Read(buff1, 0, i32BuffSize);
            }
            i = 0;
            if (DownloadSize > 0)
            {
                k = DownloadSize;
                while (true)
                {
                    // j is 256 while a full block still fits before the end; otherwise it is k,
                    // the bytes left. For DownloadSize 600 the writes are 256, 256 and 88 bytes.
                    // For 512 they are 256 and 256, because at i = 256 the remainder k is itself
                    // 256. Only writes of exactly 256 bytes wait for an acknowledge, so a shorter
                    // final block gets none. VFDWriteBuff must hold DownloadSize bytes.
                    if (i + 256 < DownloadSize)
                    {
                        j = 256;
                    }
                    else
                    {
                        j = k;
                    }
                    serialPort.Write(VFDWriteBuff, i, j);
                    while (serialPort.BytesToWrite != 0) ;
                    FUprogressBar.Value = FUprogressBar.Value + j;
                    if (j == 256)
                    {
                        int timer2;
                        timer2 = Environment.TickCount;
                        do
                        {
                            if ((Environment.TickCount - timer2) > 15000)
                            {
                                ChangeDef(serialPort, COMName, BaudRate, false, 0);
                                if (serialPort.IsOpen)
                                    serialPort.Close();
                                return false;
                            }
                            //Wait 15 s
                            Application.DoEvents();
                        } while (serialPort.BytesToRead < 1);
                        i32BuffSize = serialPort.BytesToRead;
                        byte[] cBuff = new byte[i32BuffSize];
                        serialPort.Read(cBuff, 0, i32BuffSize);
                        // The wait loop exits only once a byte is waiting, so cBuff has at least
                        // one element. Every waiting byte is read, but only the first is tested
                        // against 0xAA.
                        if (cBuff[0] != 0xAA)
                        {
                            ChangeDef(serialPort, COMName, BaudRate, false, 0);
                            if (serialPort.IsOpen)
                                serialPort.Close();
                            return false;
                        }
                    }
                    // i advances by 256 even after a shorter last block, so the i >= DownloadSize
                    // test then ends the loop. The negative k left at that point is never used.
                    i = i + 256;
                    k = k - 256;
                    if (i >= DownloadSize)
                    {
                        break;
                    }
                }
            }
            // Switching back to the normal baud rate must be answered within 15000 ms. If
            // it is not, the call reports failure even though all blocks were sent.
            if (!ChangeDef(serialPort, COMName, BaudRate, true, 15000))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// This function only use to LCM960 firmware update
        /// </summary>
        public bool LCM960DownloadCodepage(SerialPort serialPort, string COMName, int BaudRate, byte[] VFDWriteBuff, int codepagecount, ProgressBar FUprogressBar)
        {
            // Stays at the selected 9600 or 19200 rate throughout. After 1C BC and an answer
            // within 20000 ms, it sends codepagecount * 3 blocks of 256 bytes from consecutive
            // offsets, so VFDWriteBuff must hold codepagecount * 768 bytes; codepagecount 2 means
            // six blocks covering bytes 0 to 1535. Each block waits up to 15000 ms for one reply
            // byte. A reply other than 0xAA neither stops the transfer nor changes the result; it
            // only skips that progress step.
            byte[] Cmd1Buff;
            int i, j, k, l, downloadsize;
            // The progress bar counts blocks, not bytes. Minimum and Value start at 1, Step is 1,
            // and each 0xAA reply advances it once.
            downloadsize = codepagecount * 3;
            FUprogressBar.Maximum = downloadsize;
            FUprogressBar.Value = 1;
            FUprogressBar.Minimum = 1;
            FUprogressBar.Step = 1;
            Cmd1Buff = new byte[2];
            byte[] Cmd_ConfirmAPPBuff = new byte[1];
            Cmd1Buff[0] = 0x1C;
            Cmd1Buff[1] = 0xBC;

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }


            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();

            int buffsize;
            buffsize = serialPort.BytesToRead;
            if (buffsize > 0)
            {
                byte[] buff = new byte[buffsize];
                serialPort.Read(buff, 0, buffsize);
            }
            // 1C BC goes out one byte at a time. Its answer may take up to 20000 ms and is drained
            // without inspection.
            i = 0;
            do
            {
                serialPort.Write(Cmd1Buff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i != 2);
            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= 20000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            int buffsize1;
            buffsize1 = serialPort.BytesToRead;
            if (buffsize1 > 0)
            {
                byte[] bufss = new byte[buffsize1];
                serialPort.Read(bufss, 0, buffsize1); 
            }
            l = 0;
            k = downloadsize;
            if (k > 0)
            {
                do
                {
                    // Block l always starts at byte l * 256 and is always a full 256 bytes; unlike
                    // DownloadCodepage there is no shorter final block.
                    serialPort.Write(VFDWriteBuff, l * 256, 256);
                    while (serialPort.BytesToWrite != 0) ;
                    int timer2;
                    timer2 = Environment.TickCount;
                    do
                    {
                        if ((Environment.TickCount - timer2) > 15000)
                        {
                            if (serialPort.IsOpen)
                                serialPort.Close();
                            return false;
                        }
                        //Wait 15 s
                        Application.DoEvents();
                    } while (serialPort.BytesToRead < 1);
                    serialPort.Read(Cmd_ConfirmAPPBuff, 0, 1);
                    if (Cmd_ConfirmAPPBuff[0] == 0xAA)
                    {
                        FUprogressBar.PerformStep();
                    }

                    l = l + 1;
                } while (l < k);
            }

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// Like LCM960DownloadCodepage, but it sends codepagecount * 2 blocks, which is
        /// codepagecount * 512 bytes of VFDWriteBuff, and it may switch to 115200 baud partway
        /// through. DefBaudRate is read from the port before this method changes anything. It is
        /// written back after the block loop and when a block times out. The firmware numbers
        /// LD960Firmv and LCM960Firmv decide whether an 0xAA byte is sent at the new rate, once for
        /// each number that qualifies.
        /// </summary>
        public bool NewLCM960DownloadCodepage(SerialPort serialPort, string COMName, int BaudRate, byte[] VFDWriteBuff, int codepagecount, ProgressBar FUprogressBar, double LD960Firmv, double LCM960Firmv)
        {
            byte[] ComBuff;
            int i, j, k, l;
            int DefBaudRate = serialPort.BaudRate;
            FUprogressBar.Maximum = codepagecount * 2;
            FUprogressBar.Value = 1;
            FUprogressBar.Minimum = 1;
            FUprogressBar.Step = 1;
            ComBuff = new byte[3];
            byte[] Buff = new byte[1];
            ComBuff[0] = 0x1C;
            ComBuff[1] = 0xBC;
            ComBuff[2] = 0xAA;

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }


            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();

            int buffsize;
            buffsize = serialPort.BytesToRead;
            if (buffsize > 0)
            {
                byte[] buff = new byte[buffsize];
                serialPort.Read(buff, 0, buffsize);
            }
            // Only the first two bytes of ComBuff, 1C BC, are sent here at the default rate.
            // ComBuff[2], the 0xAA, is sent on its own after a rate change.
            i = 0;
            do
            {
                serialPort.Write(ComBuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i != 2);

            // For an LD960Firmv above 300000 other than exactly 302000, the method pauses 500 ms.
            // It then changes BaudRate on the open port and sends 0xAA at 115200, needing a reply
            // within 20000 ms. That reply byte is not read, so it also satisfies the general wait
            // further down.
            if ((LD960Firmv != 0) && (LD960Firmv > 300000) && (LD960Firmv != 302000))
            {
                System.Threading.Thread.Sleep(500);
                serialPort.BaudRate = 115200;
                serialPort.Write(ComBuff, 2, 1);
                while (serialPort.BytesToWrite != 0) ;

                bool received = false;
                int timer1;
                timer1 = Environment.TickCount;
                while ((Environment.TickCount - timer1) <= 20000)
                {
                    Application.DoEvents();
                    if (serialPort.BytesToRead >= 1)
                    {
                        received = true;
                        break;
                    }
                }
                if (!received)
                {
                    if (serialPort.IsOpen)
                        serialPort.Close();
                    return false;
                }
            }
            // The LCM960Firmv test can run in the same call as the one above. If the rate is
            // already 115200, setting it again changes nothing, but a second 0xAA is still sent
            // and another reply awaited.
            if ((LCM960Firmv != 0) && (LCM960Firmv > 157000))
            {
                System.Threading.Thread.Sleep(500);
                serialPort.BaudRate = 115200;
                serialPort.Write(ComBuff, 2, 1);
                while (serialPort.BytesToWrite != 0) ;

                bool received = false;
                int timer1;
                timer1 = Environment.TickCount;
                while ((Environment.TickCount - timer1) <= 20000)
                {
                    Application.DoEvents();
                    if (serialPort.BytesToRead >= 1)
                    {
                        received = true;
                        break;
                    }
                }
                if (!received)
                {
                    if (serialPort.IsOpen)
                        serialPort.Close();
                    return false;
                }
            }
            // If neither firmware test matched, this is the first wait for the device's answer to
            // 1C BC, at the default rate. Everything waiting is drained afterwards.
            bool received2 = false;
            int timer2;
            timer2 = Environment.TickCount;
            while ((Environment.TickCount - timer2) <= 20000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    received2 = true;
                    break;
                }
            }
            if (!received2)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            int buffsize1;
            buffsize1 = serialPort.BytesToRead;
            if (buffsize1 > 0)
            {
                byte[] bufss = new byte[buffsize1];
                serialPort.Read(bufss, 0, buffsize1);
            }
            l = 0;
            // k is the block count. For codepagecount 3 it is 6, so bytes 0 to 1535 are sent and
            // the progress bar, running from 1 to a Maximum of 6, steps once per 0xAA reply.
            k = codepagecount * 2;
            if (k > 0)
            {
                do
                {
                    serialPort.Write(VFDWriteBuff, l * 256, 256);
                    while (serialPort.BytesToWrite != 0) ;

                    // Each block must be acknowledged within 15000 ms or the download
                    // stops. A reply byte other than 0xAA does not stop it; the progress bar just
                    // does not step for that block.
                    if (!CheckComPortBuffSize(serialPort, 1, 15000, true))
                    {
                        if (serialPort.IsOpen)
                            serialPort.Close();
                        // The saved rate is set after Close, so the SerialPort object is left
                        // configured with its earlier rate for the next call.
                        serialPort.BaudRate = DefBaudRate;
                        return false;
                    }
                    else
                        serialPort.Read(Buff, 0, 1);
                    if (Buff[0] == 0xAA)
                    {
                        FUprogressBar.PerformStep();
                    }
                    l = l + 1;
                } while (l < k);
            }
            serialPort.BaudRate = DefBaudRate;
            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// Same 115200-baud sequence as DownloadCodepage, with the same chunking and the same
        /// closing ChangeDef with 15000 ms. The third command byte is 0x03 or 0x02, chosen by
        /// unicflag. VFDWriteBuff must hold DownloadSize bytes. For DownloadSize 1000 the writes
        /// are 256, 256, 256 and 232 bytes, and the last one gets no acknowledge.
        /// </summary>
        public bool DownloadCompoundWord(SerialPort serialPort, string COMName, int BaudRate, byte[] VFDWriteBuff, int DownloadSize, ProgressBar FUprogressBar, bool unicflag)
        {
            FUprogressBar.Maximum = DownloadSize;
            FUprogressBar.Value = 0;
            byte[] Cmd_DownloadBuff = new byte[8];
            Cmd_DownloadBuff[0] = 0x1B;
            Cmd_DownloadBuff[1] = 0xEB;
            //If uni flag is ture means user wants to download compound word to unicode address
            if (unicflag)
                Cmd_DownloadBuff[2] = 0x03;
            else
                Cmd_DownloadBuff[2] = 0x02;
            Cmd_DownloadBuff[3] = (byte)'L';
            Cmd_DownloadBuff[4] = (byte)'D';
            Cmd_DownloadBuff[5] = (byte)'9';
            Cmd_DownloadBuff[6] = (byte)'6';
            Cmd_DownloadBuff[7] = (byte)'0';
            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();


            int i, j, k;
            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }

            // From here on, every failure sends ChangeDef with a zero timeout before closing, just
            // as in DownloadCodepage.
            if (!Change115200(serialPort, true, 20000))
            {
                ChangeDef(serialPort, COMName, BaudRate, false, 0);
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            i = 0;
            do
            {
                serialPort.Write(Cmd_DownloadBuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i != 8);

            bool received = false;
            int timer1;
            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= 20000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    received = true;
                    break;
                }
            }

            if (!received)
            {
                ChangeDef(serialPort, COMName, BaudRate, false, 0);
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            byte[] buff1;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                buff1 = new byte[i32BuffSize];
                serialPort.Read(buff1, 0, i32BuffSize);
            }
            i = 0;
            if (DownloadSize > 0)
            {
                k = DownloadSize;
                while (true)
                {
                    if ((i + 256) < DownloadSize)
                    {
                        j = 256;
                    }
                    else
                    {
                        j = k;
                    }
                    serialPort.Write(VFDWriteBuff, i, j);
                    while (serialPort.BytesToWrite != 0) ;
                    FUprogressBar.Value = FUprogressBar.Value + j;
                    // Full 256-byte blocks wait up to 8000 ms for an acknowledge whose
                    // first byte must be 0xAA.
                    if (j == 256)
                    {
                        int timer2;
                        timer2 = Environment.TickCount;
                        do
                        {
                            if ((Environment.TickCount - timer2) > 8000)
                            {
                                ChangeDef(serialPort, COMName, BaudRate, false, 0);
                                if (serialPort.IsOpen)
                                    serialPort.Close();
                                return false;
                            }
                            //Wait 8 s
                            Application.DoEvents();
                        } while (serialPort.BytesToRead < 1);
                        i32BuffSize = serialPort.BytesToRead;
                        byte[] cBuff = new byte[i32BuffSize];
                        serialPort.Read(cBuff, 0, i32BuffSize);
                        if (cBuff[0] != 0xAA)
                        {
                            ChangeDef(serialPort, COMName, BaudRate, false, 0);
                            if (serialPort.IsOpen)
                                serialPort.Close();
                            return false;
                        }
                    }
                    i = i + 256;
                    k = k - 256;
                    if (i >= DownloadSize)
                    {
                        break;
                    }
                }
            }
            if (!ChangeDef(serialPort, COMName, BaudRate, true, 15000))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        ///This function only use to LCM960 firmware update
        /// </summary>
        public bool LCM960DownloadFontWord(SerialPort serialPort, string COMName, int BaudRate, byte[] VFDWriteBuff, ProgressBar FUprogressBar, double LD960Firmv, double LCM960Firmv)
        {
            // Sends a fixed 2097152-byte image as 8192 blocks of 256 bytes after the 1C CC
            // command, matching the progress bar Maximum of 8192. VFDWriteBuff must hold at least
            // 2097152 bytes. Each block waits up to 15000 ms for one reply byte and steps the bar
            // only on 0xAA. DefBaudRate is read before any change and is restored when a block
            // times out and at the end.
            int i, j;
            int i32RemainSize;
            int DefBaudRate;
            DefBaudRate = serialPort.BaudRate;
            FUprogressBar.Maximum = 8192;
            FUprogressBar.Value = 1;
            FUprogressBar.Step = 1;
            FUprogressBar.Minimum = 1;
            byte[] Cmd_1Buff = new byte[3];
            byte[] Cmd_ConfirmDownloadBuff = new byte[1];
            Cmd_1Buff[0] = 0x1C;
            Cmd_1Buff[1] = 0xCC;
            Cmd_1Buff[2] = 0xAA;

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();


            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }
            i = 0;
            do
            {
                serialPort.Write(Cmd_1Buff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i != 2);

            // The switch to 115200 runs when LCM960Firmv exceeds 130000, or when LD960Firmv
            // exceeds 3 and is not exactly equal to the double 3.022. Its wait allows 40000 ms and
            // reads exactly one reply byte, so the wait below needs a further byte.
            if ((LCM960Firmv > 130000) || (((LD960Firmv > 3) && (LD960Firmv != 3.022))))
            {
                System.Threading.Thread.Sleep(300);
                serialPort.BaudRate = 115200;
                serialPort.Write(Cmd_1Buff, 2, 1);
                while (serialPort.BytesToWrite != 0) ;

                bool received = false;
                int timer1;
                timer1 = Environment.TickCount;
                while ((Environment.TickCount - timer1) <= 40000)
                {
                    Application.DoEvents();
                    if (serialPort.BytesToRead >= 1)
                    {
                        received = true;
                        break;
                    }
                }
                if (!received)
                {
                    if (serialPort.IsOpen)
                        serialPort.Close();
                    return false;
                }
                serialPort.Read(Cmd_ConfirmDownloadBuff, 0, 1);
            }

            // Whether or not the switch ran, at least one more byte must arrive within 40000 ms.
            // Everything waiting is then drained, and a 200 ms pause comes before the first block.
            bool received2 = false;
            int timer2;
            timer2 = Environment.TickCount;
            while ((Environment.TickCount - timer2) <= 40000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    received2 = true;
                    break;
                }
            }
            if (!received2)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            i32RemainSize = serialPort.BytesToRead;
            if (i32RemainSize > 0)
            {
                byte[] i32Buff;
                i32Buff = new byte[i32RemainSize];
                serialPort.Read(i32Buff, 0, i32RemainSize);
            }
            System.Threading.Thread.Sleep(200);

            i = 0;

            do
            {
                serialPort.Write(VFDWriteBuff, i, 256);
                while (serialPort.BytesToWrite != 0) ;
                int timer3;
                timer3 = Environment.TickCount;
                do
                {
                    if ((Environment.TickCount - timer3) > 15000)
                    {
                        serialPort.BaudRate = DefBaudRate;
                        if (serialPort.IsOpen)
                            serialPort.Close();
                        return false;
                    }
                    //Wait 15 s
                    Application.DoEvents();
                } while (serialPort.BytesToRead < 1);
                serialPort.Read(Cmd_ConfirmDownloadBuff, 0, 1);
                if (Cmd_ConfirmDownloadBuff[0] == 0xAA)
                    FUprogressBar.PerformStep();
                // i counts bytes, so the last block sent starts at offset 2096896, the 8192nd
                // block.
                i = i + 256;

            } while (i < 2097152);

            serialPort.BaudRate = DefBaudRate;
            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// This function only use to LCM960 firmware update
        /// </summary>
        public bool LCM960DownloadCompoundWord(SerialPort serialPort, string COMName, int BaudRate, byte[] VFDWriteBuff, int DownloadSize, ProgressBar FUprogressBar, bool unicflag, byte compounddownloadcmd, double LD960Firmv, double LCM960Firmv)
        {
            // Sends 1C BD followed by compounddownloadcmd, may switch to 115200 with 0xAA, and
            // then writes 192 blocks of 256 bytes (49152 bytes of VFDWriteBuff) through
            // ComPortWrite. Each switch here has one retry: if no byte comes within 3000 ms, 0xAA
            // is sent again and CheckComPortBuffSize allows another 3000 ms. DefBaudRate is
            // captured before BaudRate changes. It is restored on a block timeout and at the end,
            // and a 300 ms pause follows the final close.
            int i, j;
            byte[] Cmd_DownloadBuff = new byte[4];
            Cmd_DownloadBuff[0] = 0x1C;
            Cmd_DownloadBuff[1] = 0xBD;
            Cmd_DownloadBuff[2] = compounddownloadcmd;
            Cmd_DownloadBuff[3] = 0xAA;
            serialPort.PortName = COMName;
            int DefBaudRate;
            DefBaudRate = serialPort.BaudRate;
            FUprogressBar.Maximum = 192;
            FUprogressBar.Value = 1;
            FUprogressBar.Step = 1;
            FUprogressBar.Minimum = 1;

            if (BaudRate == 0)
                serialPort.BaudRate = 9600;
            else
                serialPort.BaudRate = 19200;


            if (this.CheckComPort(serialPort, true) == false)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();


            int i32Buffsize;
            int i32Remainsize;
            i32Buffsize = serialPort.BytesToRead;
            if (i32Buffsize > 0)
            {
                byte[] buffer = new byte[i32Buffsize];
                serialPort.Read(buffer, 0, i32Buffsize);
            }
            i = 0;
            do
            {
                serialPort.Write(Cmd_DownloadBuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                i = i + 1;
            } while (i != 3);
            // An LD960Firmv above 300000, other than exactly 302200, triggers the switch, and the
            // LCM960Firmv block below can also run in the same call. A reply byte received here is
            // not read, so it satisfies the 2000 ms ready wait at once.
            if ((LD960Firmv != 0) && (LD960Firmv > 300000) && (LD960Firmv != 302200))
            {
                System.Threading.Thread.Sleep(300);
                serialPort.BaudRate = 115200;

                serialPort.Write(Cmd_DownloadBuff, 3, 1);
                while (serialPort.BytesToWrite != 0) ;
                bool received = false;
                int timer1;
                timer1 = Environment.TickCount;
                while ((Environment.TickCount - timer1) <= 3000)
                {
                    Application.DoEvents();
                    if (serialPort.BytesToRead >= 1)
                    {
                        received = true;
                        break;
                    }
                }
                if (!received)
                {
                    serialPort.Write(Cmd_DownloadBuff, 3, 1);
                    while (serialPort.BytesToWrite != 0) ;

                    if (!CheckComPortBuffSize(serialPort, 1, 3000, true))
                    {
                        if (serialPort.IsOpen)
                            serialPort.Close();
                        return false;
                    }
                }

            }
            if ((LCM960Firmv != 0) && (LCM960Firmv > 157000))
            {
                System.Threading.Thread.Sleep(300);
                serialPort.BaudRate = 115200;

                serialPort.Write(Cmd_DownloadBuff, 3, 1);
                while (serialPort.BytesToWrite != 0) ;
                bool received = false;
                int timer2;
                timer2 = Environment.TickCount;
                while ((Environment.TickCount - timer2) <= 3000)
                {
                    Application.DoEvents();
                    if (serialPort.BytesToRead >= 1)
                    {
                        received = true;
                        break;
                    }
                }
                if (!received)
                {
                    serialPort.Write(Cmd_DownloadBuff, 3, 1);
                    while (serialPort.BytesToWrite != 0) ;

                    if (!CheckComPortBuffSize(serialPort, 1, 3000, true))
                    {
                        if (serialPort.IsOpen)
                            serialPort.Close();
                        return false;
                    }
                }
            }
            // The display must signal ready within 2000 ms. Its reply is drained before
            // the first block.
            bool received3 = false;
            int timer;
            timer = Environment.TickCount;
            while ((Environment.TickCount - timer) <= 2000)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    received3 = true;
                    break;
                }
            }
            if (!received3)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            i32Remainsize = serialPort.BytesToRead;
            if (i32Remainsize > 0)
            {
                byte[] i32Buffer = new byte[i32Remainsize];
                serialPort.Read(i32Buffer, 0, i32Remainsize);
            }

            i = 0;
            do
            {
                ComPortWrite(serialPort, VFDWriteBuff, i, 256);
                // A block with no reply within 2000 ms stops the download and shows a
                // message, unlike the other downloads, which fail silently.
                if (!CheckComPortBuffSize(serialPort, 1, 2000, true))
                {
                    System.Windows.Forms.MessageBox.Show("Download Compound word without response.");
                    if (serialPort.IsOpen)
                        serialPort.Close();

                    serialPort.BaudRate = DefBaudRate;
                    return false;
                }
                else
                    serialPort.Read(Cmd_DownloadBuff, 0, 1);
                // Cmd_DownloadBuff[0] now holds the reply byte in place of the 0x1C command byte,
                // which is not sent again. Only 0xAA steps the progress bar; other values let the
                // download continue.
                if (Cmd_DownloadBuff[0] == 0xAA)
                    FUprogressBar.PerformStep();
                // Offsets run 0, 256, ..., 48896, which gives the 192 blocks the progress bar
                // Maximum counts.
                i = i + 256;

            } while (i < 49152);

            serialPort.BaudRate = DefBaudRate;
            if (serialPort.IsOpen)
                serialPort.Close();
            System.Threading.Thread.Sleep(300);
            return true;
        }
        /// <summary>
        /// Applies the same PortName and 0-means-9600, else-19200 choice that the other methods
        /// write inline. In this class only SendText calls it, paired with ExitFunction.
        /// </summary>
        private void EnterFunction(SerialPort serialPort, string COMName, int BaudRate)
        {
            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

        }
        private void ExitFunction(SerialPort serialPort)
        {
            if (serialPort.IsOpen)
                serialPort.Close();
        }
        /// <summary>
        /// Probes the port. Opening it turns a bad name, denied access or an already-open port into
        /// an exception, and each one is shown in a message box and becomes false.
        /// ArgumentOutOfRangeException derives from ArgumentException, and C# requires the more
        /// derived catch first, so the order of these two catches must stay as it is. On success
        /// the port is drained and, when ClosePort is true, closed again.
        /// </summary>
        private bool CheckComPort(SerialPort serialPort, bool ClosePort)
        {
            try
            {
                serialPort.Open();
                ClearComPortBuff(serialPort);
                if (ClosePort)
                    serialPort.Close();
                // (1 != 0) is simply the constant true.
                return (1 != 0);
            }
            catch (UnauthorizedAccessException)
            {
                System.Windows.Forms.MessageBox.Show("Access is denied to the port.");
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                System.Windows.Forms.MessageBox.Show("One or more of the properties for this instance are invalid.");
                return false;
            }
            catch (ArgumentException)
            {
                System.Windows.Forms.MessageBox.Show("The port name does not begin with COM.");
                return false;
            }
            catch (System.IO.IOException)
            {
                System.Windows.Forms.MessageBox.Show("The port is in an invalid state.");
                return false;
            }
            catch (InvalidOperationException)
            {
                System.Windows.Forms.MessageBox.Show("The specified port on the current instance of the SerialPort is already open.");
                return false;
            }
        }
        public bool CheckComPortBuffSize(SerialPort serialPort, int BuffSize, int TimeOut, bool Show)
        {
            //Check if printer has buffersize data to transfer with time out 
            int timer1;
            // Unlike the inline waits, this returns without reading. The caller reads the waiting
            // bytes afterwards, and any bytes beyond BuffSize stay queued for later reads.
            timer1 = Environment.TickCount;
            // Returns as soon as BuffSize bytes are waiting, or returns false once TimeOut ms
            // have passed. DoEvents keeps the form responsive, so UI events can run while
            // this waits.
            while ((Environment.TickCount - timer1) <= TimeOut)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= BuffSize)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Reads and discards only the bytes counted by BytesToRead at that moment, and always
        /// returns true. The port must be open, because BytesToRead and Read on a closed SerialPort
        /// throw InvalidOperationException.
        /// </summary>
        public bool ClearComPortBuff(SerialPort serialPort)
        {
            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);

            }
            return true;
        }
        /// <summary>
        /// Writes BuffSize bytes from Offset and spins until the driver's output queue is empty,
        /// without DoEvents, so the UI does not respond during the send. With the default 8 data
        /// bits, no parity and one stop bit, 256 bytes at 9600 baud take about 267 ms. Always
        /// returns true.
        /// </summary>
        private bool ComPortWrite(SerialPort serialPort, byte[] Buff, int Offset, int BuffSize)
        {
            serialPort.Write(Buff, Offset, BuffSize);
            while (serialPort.BytesToWrite != 0) ;
            return true;
        }
        /// <summary>
        /// Sends 1C '&gt;' 03 at the current rate and waits up to TimeOut ms for any answer. It
        /// then closes the port, sets BaudRate to 115200, reopens it and waits again for a byte at
        /// the new rate. The port is left open at 115200 whether this returns true or false, so
        /// callers restore or close it. The port must already be open on entry, because Write comes
        /// first.
        /// </summary>
        private bool Change115200(SerialPort serialPort, bool ShowMessage, int TimeOut)
        {
            byte[] Cmd_restartbuff = new byte[3];
            Cmd_restartbuff[0] = 0x1C;
            Cmd_restartbuff[1] = (byte)'>';
            Cmd_restartbuff[2] = 3;
            serialPort.Write(Cmd_restartbuff, 0, 3);
            while (serialPort.BytesToWrite != 0) ;


            int i32BuffSize;
            int timer1;
            int timer2;
            bool received = false;

            timer1 = Environment.TickCount;
            while ((Environment.TickCount - timer1) <= TimeOut)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    //Printer will response message when restart to 115200
                    received = true;
                    break;
                }
            }
            // When nothing arrives at the old rate, the wait at 115200 is cut to 1000 ms
            // instead of repeating the full timeout.
            if (!received)
                TimeOut = 1000;

            // Bytes received at the old rate are read out before the rate changes, so they are not
            // taken as the answer at 115200.
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buffer = new byte[i32BuffSize];
                serialPort.Read(buffer, 0, i32BuffSize);
            }
            serialPort.Close();
            serialPort.BaudRate = 115200;
            serialPort.Open();
            received = false;
            timer2 = Environment.TickCount;
            while ((Environment.TickCount - timer2) <= TimeOut)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
                return false;

            int i32ReadBuffS;
            i32ReadBuffS = serialPort.BytesToRead;
            if (i32ReadBuffS > 0)
            {
                byte[] b32ReadBuff = new byte[i32ReadBuffS];
                serialPort.Read(b32ReadBuff, 0, i32ReadBuffS);
            }
            return true;
        }
        /// <summary>
        /// The reverse of Change115200. It sends 1C '&gt;' 04 at the current rate and waits up to
        /// TimeOut ms. It then closes the port, reapplies COMName and the 9600-or-19200 choice,
        /// reopens it and waits up to TimeOut ms again. If the first answer never comes, it returns
        /// false at once and leaves the port open at its current rate without reopening.
        /// </summary>
        private bool ChangeDef(SerialPort serialPort, string COMName, int BaudRate, bool ShowMessage, int TimeOut)
        {
            byte[] Cmd_restartbuff = new byte[3];
            Cmd_restartbuff[0] = 0x1C;
            Cmd_restartbuff[1] = (byte)'>';
            Cmd_restartbuff[2] = 4;

            serialPort.Write(Cmd_restartbuff, 0, 3);
            while (serialPort.BytesToWrite != 0) ;

            int i32BuffSize;
            int timer1;
            int timer2;
            bool received = false;
            timer1 = Environment.TickCount;
            // With the TimeOut of 0 that failure paths pass, each wait lasts only until the tick
            // count moves past the start.
            while ((Environment.TickCount - timer1) <= TimeOut)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
                return false;

            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buffer = new byte[i32BuffSize];
                serialPort.Read(buffer, 0, i32BuffSize);
            }
            serialPort.Close();
            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }


            serialPort.Open();

            received = false;
            timer2 = Environment.TickCount;
            while ((Environment.TickCount - timer2) <= TimeOut)
            {
                Application.DoEvents();
                if (serialPort.BytesToRead >= 1)
                {
                    received = true;
                    break;
                }
            }
            if (!received)
                return false;

            int i32ReadBuffSize;
            i32ReadBuffSize = serialPort.BytesToRead;
            if (i32ReadBuffSize > 0)
            {
                byte[] b32ReadBuffS = new byte[i32ReadBuffSize];
                serialPort.Read(b32ReadBuffS, 0, i32ReadBuffSize);
            }

            return true;
        }
        /// <summary>
        /// Writes 1B 40 and closes without waiting for any reply. A true result means only that the
        /// port opened and the two bytes left the driver queue.
        /// </summary>
        public bool Send1B40(SerialPort serialPort, string COMName, int BaudRate)
        {
            int i32BuffSize;
            byte[] Cmd_restartbuff = new byte[2];
            Cmd_restartbuff[0] = 0x1B;
            Cmd_restartbuff[1] = 0x40;

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (this.CheckComPort(serialPort, true) == false)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();

            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }

            serialPort.Write(Cmd_restartbuff, 0, 2);
            while (serialPort.BytesToWrite != 0) ;

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        public bool SendText(SerialPort serialPort, string COMName, int BaudRate, string Text)
        {
            // Text holds two hex digits per byte; anything that is not hex is not sent.
            byte[] Cmd_textbuff = new byte[Text.Length / 2];
            // An odd-length Text drops its last character, so "1B4" sends only 0x1B. Pairs are
            // parsed without a 0x prefix and in either case. Any bad pair returns false before the
            // port is touched, and an empty Text still opens and closes the port and returns true.
            for (int i = 0; i < Cmd_textbuff.Length; i++)
            {
                if (!byte.TryParse(Text.Substring(i * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out Cmd_textbuff[i]))
                    return false;
            }

            // EnterFunction and ExitFunction carry the same port setup and close that the other
            // methods write inline. The drain after the second open clears anything that arrived
            // in between.
            EnterFunction(serialPort, COMName, BaudRate);
            if (this.CheckComPort(serialPort, true) == false)
            {
                ExitFunction(serialPort);
                return false;
            }
            serialPort.Open();
            ClearComPortBuff(serialPort);
            ComPortWrite(serialPort, Cmd_textbuff, 0, Cmd_textbuff.Length);
            ExitFunction(serialPort);
            return true;
        }
        /// <summary>
        /// Sends 1C '7' (28 is 0x1C), then 1280 image bytes through Send960ImageData without
        /// waiting for any acknowledge, then the byte 13 from Imagefile[2]. VFDWriteBuff needs at
        /// least 1280 bytes, and the progress Maximum of 1280 matches one step per byte.
        /// </summary>
        public bool ImageFilePreview(SerialPort serialPort, string COMName, int BaudRate, ProgressBar SGprogressBar, byte[] VFDWriteBuff)
        {
            SGprogressBar.Maximum = 1280;
            SGprogressBar.Value = 0;
            byte[] Imagefile = new byte[3];
            Imagefile[0] = 28;
            Imagefile[1] = (byte)('7');
            Imagefile[2] = 13;

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();


            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }

            // Only the first two bytes of Imagefile are sent now. Index 2 is held back and sent
            // after the image data.
            serialPort.Write(Imagefile, 0, 2);
            while (serialPort.BytesToWrite != 0) ;
            //Send image data
            if (!this.Send960ImageData(serialPort, VFDWriteBuff, SGprogressBar, false))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            //Preview end;
            serialPort.Write(Imagefile, 2, 1);
            while (serialPort.BytesToWrite != 0) ;

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// Sends 1C '8', the caller's 1280 image bytes with acknowledges, then 1280 zero bytes,
        /// then ScrollingSpeed, so the progress Maximum of 2560 covers both passes. The zero pass
        /// overwrites the first 1280 bytes of the caller's VFDWriteBuff, so the image is gone from
        /// that array on return. ScrollingSpeed is cast to byte and keeps its low eight bits, so
        /// 300 is sent as 44.
        /// </summary>
        public bool ImageDowGraToVFD(SerialPort serialPort, string COMName, int BaudRate, int ScrollingSpeed, ProgressBar SGprogressBar, byte[] VFDWriteBuff)
        {
            SGprogressBar.Maximum = 2560;
            SGprogressBar.Value = 0;
            byte[] ImageDowGra = new byte[3];
            ImageDowGra[0] = 28;
            ImageDowGra[1] = (byte)'8';
            ImageDowGra[2] = (byte)ScrollingSpeed;

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }

            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();

            int i, i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }

            serialPort.Write(ImageDowGra, 0, 2);
            while (serialPort.BytesToWrite != 0) ;
            //Send image data
            if (!this.Send960ImageData(serialPort, VFDWriteBuff, SGprogressBar, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            //Send clear zero buffer
            i = 0;
            do
            {
                VFDWriteBuff[i] = 0;
                i = i + 1;
            } while (i < 1280);
            if (!this.Send960ImageData(serialPort, VFDWriteBuff, SGprogressBar, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }

            //DownGra has finish send command to printer
            serialPort.Write(ImageDowGra, 2, 1);
            while (serialPort.BytesToWrite != 0) ;

            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// Sends 1C ':' and then, for each of Count images, its one-based number followed by its
        /// 1280 bytes with acknowledges, and ends with 255. k grows by 10240 per image and is
        /// divided by 8, so image i (from 0) starts at byte i * 1280. The second image therefore
        /// starts at 1280, and VFDWriteBuff must hold Count * 1280 bytes, the same total as the
        /// progress Maximum Count * 10240 / 8.
        /// </summary>
        public bool ImageListDowGraToVFD(SerialPort serialPort, string COMName, int BaudRate, int Count, ProgressBar SGprogressBar, byte[] VFDWriteBuff)
        {
            SGprogressBar.Maximum = (Count * 10240) / 8;
            SGprogressBar.Value = 0;
            byte[] ImageListDowGra = new byte[4];
            byte[] ImageDownLoad = new byte[1280];
            ImageListDowGra[0] = 28;
            ImageListDowGra[1] = (byte)(':');
            ImageListDowGra[3] = 255;
            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }


            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();

            int i, j, k, l, m, BuffSize;
            BuffSize = serialPort.BytesToRead;
            if (BuffSize > 0)
            {
                byte[] buff = new byte[BuffSize];
                serialPort.Read(buff, 0, BuffSize);
            }

            serialPort.Write(ImageListDowGra, 0, 2);
            while (serialPort.BytesToWrite != 0) ;


            i = 0;
            if (Count > 0)
            {
                k = 0;
                do
                {
                    // The image number keeps only its low eight bits, so a 256th image would be
                    // numbered 0. Any bytes the device sent after the number are drained before
                    // the image data goes out.
                    ImageListDowGra[2] = (byte)(i + 1);
                    serialPort.Write(ImageListDowGra, 2, 1);
                    while (serialPort.BytesToWrite != 0) ;
                    BuffSize = serialPort.BytesToRead;
                    if (BuffSize > 0)
                    {
                        byte[] buff = new byte[BuffSize];
                        serialPort.Read(buff, 0, BuffSize);
                    }

                    j = 0;
                    l = k / 8;
                    do
                    {
                        ImageDownLoad[j] = VFDWriteBuff[l + j];
                        j = j + 1;
                    } while (j < 1280);
                    if (!this.Send960ImageData(serialPort, ImageDownLoad, SGprogressBar, true))
                    {
                        if (serialPort.IsOpen)
                            serialPort.Close();
                        return false;
                    }

                    i = i + 1;
                    k = k + 10240;
                } while (i < Count);
            }

            serialPort.Write(ImageListDowGra, 3, 1);
            while (serialPort.BytesToWrite != 0) ;
            if (serialPort.IsOpen)
                serialPort.Close();
            return true;
        }
        /// <summary>
        /// Builds a 4- or 5-byte command starting 1C ';'. A nonzero ShowGraScr adds 'A', the image
        /// number and GrapSpd; zero adds 'B' and the image number, and i holds how many bytes to
        /// send. GrapNo is zero-based and is sent plus one, so GrapNo 0 goes out as 1. Nothing is
        /// read back.
        /// </summary>
        public bool ShowGraEnt(SerialPort serialPort, string COMName, int BaudRate, int ShowGraScr, int GrapSpd, int GrapNo)
        {
            byte[] Show_Ent = new byte[5];
            int i;
            Show_Ent[0] = 28;
            Show_Ent[1] = (byte)';';
            i = 4;
            if (ShowGraScr != 0)
            {
                Show_Ent[2] = (byte)('A');
                Show_Ent[4] = (byte)(GrapSpd);
                i = 5;
            }
            else
            {
                Show_Ent[2] = (byte)('B');
            }
            Show_Ent[3] = (byte)(GrapNo + 1);

            serialPort.PortName = COMName;
            if (BaudRate == 0)
            {
                serialPort.BaudRate = 9600;
            }
            else
            {
                serialPort.BaudRate = 19200;
            }


            if (!this.CheckComPort(serialPort, true))
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
                return false;
            }
            else
                serialPort.Open();


            int i32BuffSize;
            i32BuffSize = serialPort.BytesToRead;
            if (i32BuffSize > 0)
            {
                byte[] buff = new byte[i32BuffSize];
                serialPort.Read(buff, 0, i32BuffSize);
            }

            serialPort.Write(Show_Ent, 0, i);
            while (serialPort.BytesToWrite != 0) ;
            if (serialPort.IsOpen)
                serialPort.Close();
            return true;

        }
        /// <summary>
        /// This function for image file and image download to vfd use
        /// </summary>
        private bool Send960ImageData(SerialPort serialPort, byte[] VFDWriteBuff, ProgressBar SGprogressBar, bool Check)
        {
            // Sends exactly 1280 bytes of VFDWriteBuff one at a time and adds 1 to the progress
            // bar per byte, so callers set Maximum to cover every pass. A ProgressBar throws
            // ArgumentOutOfRangeException when Value goes above Maximum. The method neither opens
            // nor closes the port; on a timeout or a wrong reply it returns false and the caller
            // closes the port.
            int i;
            i = 0;
            do
            {
                serialPort.Write(VFDWriteBuff, i, 1);
                while (serialPort.BytesToWrite != 0) ;
                SGprogressBar.Value = SGprogressBar.Value + 1;
                // When Check is set, every 256th byte (i = 255, 511, ..., 1279) waits up to 6000
                // ms for a reply whose first byte is 0xAA, which gives five acknowledges
                // per image. A preview passes false and sends the data without waiting.
                if ((i % 256 == 255) && (Check))
                {
                    int timer1;
                    timer1 = Environment.TickCount;
                    do
                    {
                        if ((Environment.TickCount - timer1) > 6000)
                        {
                            return false;
                        }
                        //Wait 6 s
                        Application.DoEvents();
                    } while (serialPort.BytesToRead < 1);
                    int i32BuffSize;
                    i32BuffSize = serialPort.BytesToRead;
                    byte[] buff = new byte[i32BuffSize];
                    // Reading every waiting byte clears the whole reply, so leftover bytes cannot
                    // satisfy the wait for the next 256-byte block.
                    serialPort.Read(buff, 0, i32BuffSize);
                    if (buff[0] != 0xAA)
                        return false;
                }
                i = i + 1;
            } while (i < 1280);
            return true;
        }

    }
}
