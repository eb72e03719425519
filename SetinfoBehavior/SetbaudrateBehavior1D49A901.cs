/*
 * Sends the baud rate command and reports whether the display acknowledged it. The method opens
 * the port at the given rate, drains old input, writes the 5-byte frame with br_number last, and
 * waits up to 2000 ms for a reply byte. It returns true only when that byte is 0xAA.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;

namespace SetinfoBehavior
{

    //Behavior pattern setbaudrate(return data is not complement data) class
    //Function:Setting baudrate(LCM-960)
    internal class SetbaudrateBehavior1D49A901 : ISetBaudrateBehavior
    {
        public SetbaudrateBehavior1D49A901()
        {
        }

        /// <summary>
        /// setting baudrate value
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="br_number">baudrate number</param>
        /// impelmentation interface ISetBaudrateBehavior baudrateSetvalue()
        /// <returns></returns>
        public bool baudrateSetvalue(string portname, int baudrate, int br_number)
        {

            using SerialPort _serial = new SerialPort(portname, baudrate);

     
            // Byte 4 is overwritten with br_number, so a value above 255 loses its high bits.
            byte[] command1data = new byte[] { 0x1d, 0x49, 0xA9, 0x01, 0x00 };
            byte[] responcedata1 = new byte[1] ;

            command1data[4] = (byte)br_number;
            _serial.Open();

            // Drained first so the reply byte is not mixed up with earlier traffic.
            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }

            _serial.Write(command1data, 0, command1data.Length);
            DateTime firstdatetime = System.DateTime.Now;
           
            // The reply is read at the rate the port was opened with, not at the rate being set.
            // The wait allows 2000 ms.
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
