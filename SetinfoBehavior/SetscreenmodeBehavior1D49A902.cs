/*
 * Sends the screen mode command and reports whether the display acknowledged it. The method opens
 * the port, drains old input, writes the 5-byte frame ending in sm_number, and waits up to 2000 ms
 * for a reply byte. It returns true only when that byte is 0xAA.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;


namespace SetinfoBehavior
{

    //Behavior pattern setscreenmode(return data is not complement data) class
    //Function:Set screen mode(LCM-960)
    internal class SetscreenmodeBehavior1D49A902 : ISetScreenmodeBehavior
    {

        public SetscreenmodeBehavior1D49A902()
        {
        }

        /// <summary>
        /// setting screen mode paramerter
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="sm_number">screen mode number</param>
        /// impelmentation interface ISetScreenmodeBehavior screenmodeSetvalue()
        /// <returns></returns>
        public bool screenmodeSetvalue(string portname, int baudrate, int sm_number)
        {
            using SerialPort _serial = new SerialPort(portname, baudrate);



            // Byte 4 is a placeholder set from sm_number, keeping its low 8 bits.
            byte[] command1data = new byte[] { 0x1d, 0x49, 0xA9, 0x02, 0x00 };
            byte[] responcedata1 = new byte[1];

            command1data[4] = (byte)sm_number;
            _serial.Open();

            // Drains old bytes so they cannot be taken for the reply.
            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }

            _serial.Write(command1data, 0, command1data.Length);
            DateTime firstdatetime = System.DateTime.Now;

            // Waits up to 2000 ms for any byte. A timeout closes the port and returns false.
            do
            {
                DateTime currentdatetime = System.DateTime.Now;
                if ((currentdatetime - firstdatetime).TotalMilliseconds > 2000)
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
