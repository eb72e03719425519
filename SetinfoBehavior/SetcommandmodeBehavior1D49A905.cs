/*
 * Sends the command mode command and reports whether the display acknowledged it. The method opens
 * the port, drains old input, writes the 5-byte frame with cm_number in the last byte, and waits
 * up to 2000 ms for a reply. It returns true only when the first reply byte is 0xAA.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;


namespace SetinfoBehavior
{

    //Behavior pattern setcommandmode(return data is not complement data) class
    //Function:Set command mode(LCM-960)
    internal class SetcommandmodeBehavior1D49A905 : ISetCommandmodeBehavior
    {

        public SetcommandmodeBehavior1D49A905()
        {
        }

        /// <summary>
        /// Set command mode parameter
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="cm_number">command mode number</param>
        /// impelmentation interface ISetCommandmodeBehavior commandmodeSetvalue()
        /// <returns></returns>
        public bool commandmodeSetvalue(string portname, int baudrate, int cm_number)
        {

            using SerialPort _serial = new SerialPort(portname, baudrate);
         
            // Byte 4 is overwritten with cm_number, keeping only its low 8 bits.
            byte[] command1data = new byte[] { 0x1d, 0x49, 0xA9, 0x05, 0x00 };
            byte[] responcedata1 = new byte[1];

            command1data[4] = (byte)cm_number;
            _serial.Open();

            // Discards old input so the byte read after the write is this command's reply.
            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }

            _serial.Write(command1data, 0, command1data.Length);
            DateTime readStartTime = System.DateTime.Now;

            // Loops until at least one byte is waiting, giving up after 2000 ms with the port
            // closed.
            do
            {
                DateTime currentTime = System.DateTime.Now;
                TimeSpan elapsedTimeSpan = currentTime - readStartTime;
                if (elapsedTimeSpan.TotalMilliseconds > 2000)
                {
                    _serial.Close();
                    return false;
                }
            } while (_serial.BytesToRead < 1);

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
