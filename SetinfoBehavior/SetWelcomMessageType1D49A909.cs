/*
 * Sends the welcome message type command and reports whether the display acknowledged it. The
 * method opens the port, drains old input, writes a 5-byte frame ending in the type, and waits up
 * to 1000 ms for one reply byte. It returns true only when that byte is 0xAA.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;


namespace SetinfoBehavior
{

    //Behavior pattern setwelcomemessagetype(return data is not complement data) class
    //Function:Set welcome message type(LD-960)
    internal class SetWelcomMessageType1D49A909 : ISetWelcomeMessageType
    {
        public SetWelcomMessageType1D49A909()
        {
        }



        /// <summary>
        /// setting welcomemessage type parameter
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="type">welcomemessage type number</param>
        /// <returns></returns>
        public bool welcometypeSetvalue(string portname, int baudrate, int type)
        {

            using SerialPort _serial = new SerialPort(portname, baudrate);

         
            // Byte 4 is replaced by the type, keeping only its low 8 bits.
            byte[] command1data = new byte[] { 0x1d, 0x49, 0xA9, 0x09, 0x00 };
            byte[] responcedata1 = new byte[1];

            command1data[4] = (byte)type;
            _serial.Open();

            // Leftover bytes are read and dropped so they are not taken as the reply.
            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }

            _serial.Write(command1data, 0, command1data.Length);
            DateTime firstdatetime = System.DateTime.Now;
          
            // Waits up to 1000 ms. On timeout the port is closed before returning false.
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
