/*
 * Sends the standby mode command and reports whether the display acknowledged it. The frame length
 * depends on the mode: mode 1 sends the 7-byte frame with the two time bytes, and any other mode
 * sends only the first 5 bytes. The method then waits up to 2000 ms for a reply byte and returns
 * true only if it is 0xAA.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;


namespace SetinfoBehavior
{
    //Behavior pattern setstandbymode(return data is not complement data) class
    //Function:SetStandby mode(LCM-960)
    internal class SetstandbymodeBehavior1D49A908 : ISetStandbymodeBehavior
    {

        public SetstandbymodeBehavior1D49A908()
        {
        }

        /// <summary>
        /// setting standby mode parameter
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="stbm_mode">standby mode value</param>
        /// <param name="settime">standby time parameter</param>
        /// impelmentation interface ISetStandbymodeBehavior standbymodeSetvalue()
        /// <returns></returns>
        public bool standbymodeSetvalue(string portname, int baudrate, int stbm_mode, byte[] settime)
        {
            using SerialPort _serial = new SerialPort(portname, baudrate);
          

            // Bytes 5 and 6 carry the standby time and are only transmitted when the mode is 1.
            byte[] command1data = new byte[] { 0x1d, 0x49, 0xA9, 0x08, 0x00, 0x00, 0x00 };
            byte[] responcedata1 = new byte[1] ;

            command1data[4] = (byte)stbm_mode;

            // settime is checked before the port is opened, so a null or one-byte array returns
            // false without any serial traffic.
            if(settime == null || settime.Length < 2)
            {
                return false;
            }

            command1data[5] = settime[0];
            command1data[6] = settime[1];

            _serial.Open();

            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }
            // For example, mode 1 with time bytes 0x00 0x1E writes all 7 bytes, while mode 0
            // writes 0x1d 0x49 0xA9 0x08 0x00 and the time is not sent.
            if(stbm_mode == 1)
            {
                _serial.Write(command1data, 0, command1data.Length);
            }
            else
            {
                _serial.Write(command1data, 0, 5);
            }
            
            DateTime firstdatetime = System.DateTime.Now;
          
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
