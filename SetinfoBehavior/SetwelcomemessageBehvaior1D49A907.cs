/*
 * Writes one welcome message line in two acknowledged steps. It first sends a 6-byte header
 * holding the line index and type and waits up to 1000 ms for a reply. Only if that reply starts
 * with 0xAA does it send the text plus two zero bytes and wait up to 5000 ms for a second reply.
 * True comes back only when both replies start with 0xAA. A timeout or any other first byte closes
 * the port and returns false, and the text is never sent if the header is refused.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;


namespace SetinfoBehavior
{

    //Behavior pattern setwelcomemessage(return data is not complement data) class
    //Function:Set welcome message(LCM-960)
    internal class SetwelcomemessageBehvaior1D49A907 : ISetWelcomemessageBehavior
    {

        public SetwelcomemessageBehvaior1D49A907()
        {
        }

        /// <summary>
        /// setting welcomemessage parameter
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="lineindex">line number</param>
        /// <param name="type">type number</param>
        /// <param name="data">welcomemessage data</param>
        /// impelmentation interface ISetWelcomemessageBehavior messageSetvalue()
        /// <returns></returns>
        public bool messageSetvalue(string portname, int baudrate, int lineindex, int type, byte[] data)
        {

            using SerialPort _serial = new SerialPort(portname, baudrate);
          
            // Bytes 4 and 5 are overwritten with the line index and type, each cut to its low 8
            // bits.
            byte[] command1data = new byte[] { 0x1d, 0x49, 0xA9, 0x07, 0x01, 0x00 };
            // The two zero bytes end the text after data. The display classes' getallsetvalue
            // likewise treats a 0x00 0x00 pair as the end of a read-back message.
            byte[] lastbetedata = new byte[] { 0x00, 0x00 };
            byte[] responcedata1 = new byte[10];

            command1data[4] = (byte)lineindex;
            command1data[5] = (byte)type;


            _serial.Open();

            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }

            _serial.Write(command1data, 0, command1data.Length);

            DateTime readStartTime = System.DateTime.Now;
            int byteReadCount = 0;

            do
            {
                DateTime currentdatetime = System.DateTime.Now;
                TimeSpan elapsedTimeSpan = currentdatetime - readStartTime;
                if (elapsedTimeSpan.TotalMilliseconds > 1000)
                {
                    _serial.Close();
                    return false;
                }
            } while (_serial.BytesToRead <= 0);

            // Reads every byte waiting into the 10-byte buffer. Only the first byte decides
            // whether the text is sent.
            byteReadCount += _serial.Read(responcedata1, byteReadCount, _serial.BytesToRead);

        
            if (responcedata1[0] == 0xAA)
            {
                _serial.Write(data ,0, data.Length);
                _serial.Write(lastbetedata ,0, lastbetedata.Length);

                readStartTime = System.DateTime.Now;
                // The count is reset so the second reply also lands at index 0, which makes
                // responcedata1[0] the text acknowledgement rather than the header one.
                byteReadCount = 0;

                do
                {
                    DateTime currentdatetime = System.DateTime.Now;
                    TimeSpan elapsedTimeSpan = currentdatetime - readStartTime;
                    if (elapsedTimeSpan.TotalMilliseconds > 5000)
                    {
                        _serial.Close();
                        return false;
                    }
                } while (_serial.BytesToRead <= 0);

                byteReadCount += _serial.Read(responcedata1, byteReadCount, _serial.BytesToRead);


                _serial.Close();

                // Once the port is closed, only this second first byte decides the result.
                if (responcedata1[0] == 0xAA)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                _serial.Close();
                return false;
            }

        }


    }
}
