/*
 * Sends the code page command and reports whether the display acknowledged it. The method opens
 * the port, drains old input, writes the 5-byte frame ending in cp_number, and waits up to 2000 ms
 * for one reply byte. It returns true only if that byte is 0xAA, and the using declaration
 * disposes the port on every return path.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;



namespace SetinfoBehavior
{

    //Behavior pattern setcodapage(return data is not complement data) class
    //Function:Set code page(LCM-960)
    internal class SetcodepageBehavior1D49A904 : ISetCodepageBehavior
    {

        public SetcodepageBehavior1D49A904()
        {
        }

        /// <summary>
        /// setting codepge parameeter
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="cp_number">code page number</param>
        /// impelmentation interface ISetCodepageBehavior codepageSetvalue()
        /// <returns></returns>
        public bool codepageSetvalue(string portname, int baudrate, int cp_number)
        {

            using SerialPort _serial = new SerialPort(portname, baudrate);


     
            // Byte 4 is a placeholder replaced with cp_number. The display classes pass the first
            // byte of a code page list entry here.
            byte[] command1data = new byte[] { 0x1d, 0x49, 0xA9, 0x04, 0x00 };
            byte[] responcedata1 = new byte[1] ;

            command1data[4] = (byte)cp_number;
            _serial.Open();

            // Clears stale bytes so the single byte read below answers this command.
            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }

            _serial.Write(command1data, 0 ,command1data.Length);
            DateTime firstdatetime = System.DateTime.Now;
          
            // Spins until data arrives or 2000 ms pass. A timeout closes the port and returns
            // false.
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
