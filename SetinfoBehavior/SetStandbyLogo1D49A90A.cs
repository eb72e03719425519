/*
 * Sends the standby logo command with three parameters and reports whether the display
 * acknowledged it. After draining stale input, the method writes a 7-byte frame and waits up to
 * 1000 ms for a reply byte. It returns true only when that byte is 0xAA, and a timeout closes the
 * port and returns false.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;


namespace SetinfoBehavior
{

    //Behavior pattern setstandbylogo(return data is not complement data) class
    //Function:Set standby logo(LD-960)
    internal class SetStandbyLogo1D49A90A : ISetStandbyLogoBehavior
    {

        public SetStandbyLogo1D49A90A()
        {
        }

        /// <summary>
        /// setting standby logo parameter
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="marqueetype">marqueetype number</param>
        /// <param name="start">start number</param>
        /// <param name="end">end number</param>
        /// <returns></returns>
        public bool standbylogoset(string portname, int baudrate, int marqueetype, int start, int end)
        {
            using SerialPort _serial = new SerialPort(portname, baudrate);


            // Bytes 4, 5 and 6 are placeholders for marqueetype, start and end, each cut to its
            // low 8 bits, so 300 would go out as 44.
            byte[] command1data = new byte[] { 0x1d, 0x49, 0xA9, 0x0A, 0x00, 0x00 , 0x00 };
            byte[] responcedata1 = new byte[1];

            command1data[4] = (byte)marqueetype;
            command1data[5] = (byte)start;
            command1data[6] = (byte)end;

            _serial.Open();

            // Clears anything already waiting so the byte read after the write belongs to this
            // command.
            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }

            _serial.Write(command1data, 0, command1data.Length);
            DateTime firstdatetime = System.DateTime.Now;

            // Busy-waits on the clock until at least one byte arrives or 1000 ms pass.
            do
            {
                DateTime currentdatetime = System.DateTime.Now;
                if ((currentdatetime - firstdatetime).TotalMilliseconds > 1000)
                {
                    _serial.Close();
                    return false;
                }

            } while (_serial.BytesToRead <= 0);
            _serial.Read(responcedata1, 0, responcedata1.Length);
            _serial.Close();

            if (responcedata1[0] == 0xAA)
            {
                return true;
            }
            else
            {
                return false;
            }

        }


    }
}
