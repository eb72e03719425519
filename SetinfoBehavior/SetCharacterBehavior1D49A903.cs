/*
 * Sends one character-value command and reports whether the display acknowledged it. The method
 * opens the port, drains any waiting input, and writes four fixed bytes followed by the value. It
 * then waits up to 1000 ms for a reply byte and returns true only if that byte is 0xAA. The using
 * declaration disposes the port on every return path.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;


namespace SetinfoBehavior
{

    //Behavior pattern setcharacter(return data is not complement data) class
    //Function:Set character(LCM-960)
    internal class SetCharacterBehavior1D49A903:ISetCharacterBehavior
    {

        public SetCharacterBehavior1D49A903()
        {

        }

        /// <summary>
        /// setting character parameter
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="ic_number">character value</param>
        /// impelmentation interface ISetCharacterBehavior characterSetvalue()
        /// <returns></returns>
        public bool characterSetvalue(string portname, int baudrate, int ic_number)
        {
            using SerialPort _serial = new SerialPort(portname, baudrate);
         

            // Byte 4 is a placeholder overwritten with ic_number. The cast keeps only the low 8
            // bits, so 256 would go out as 0.
            byte[] command1data = new byte[] { 0x1d, 0x49, 0xA9, 0x03, 0x00 };
            byte[] responcedata1 = new byte[1] ;

            command1data[4] = (byte)ic_number;
            _serial.Open();

            // Stale input is discarded first so the single byte read below is the reply to this
            // command.
            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }

            _serial.Write(command1data, 0, command1data.Length);
            DateTime firstdatetime = System.DateTime.Now;
          
            // Polls BytesToRead in a tight loop. On timeout the port is closed and false is
            // returned without reading anything.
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
