using System;
using System.IO.Ports;
using System.Windows.Forms;
using DISPLAY;


namespace SetinfoBehavior
{
    //Behavior pattern downloadallset(return data is not complement data) class
    //Function:Download all setting block(LCM-960)
    internal class DownloadAllSetBehaviorLCM960 : IDownloadAllsetBehavior
    {

        public DownloadAllSetBehaviorLCM960()
        {
        }

        /// <summary>
        /// download setting block
        /// </summary>
        /// <param name="portname">port name</param>
        /// <param name="baudrate">baudrate</param>
        /// <param name="setdata">setting block data</param>
        /// impelmentation interface IDownloadAllsetBehavior downloadSetvalue()
        /// <returns></returns>
        public bool downloadSetvalue(string portname, int baudrate, byte[] setdata)
        {
            // Start, data and end requests, as GetAllSettingLCM960 reads the same block: the start
            // request is answered with six id bytes, the data with 0xAA.
            using SerialPort _serial = new SerialPort(portname, baudrate);

            byte[] cmd_first = { 0x1d, 0x49, 0x15, 0x01 };
            byte[] cmd_second = { 0x1d, 0x49, 0x15, 0x03 };
            byte[] cmd_close = { 0x1d, 0x49, 0x15, 0x1f };
            byte[] lastbetedata = { 0x00 };

            byte[] response = new byte[6];

            _serial.Open();

            while (_serial.BytesToRead > 0)
            {
                _serial.ReadByte();
            }

            _serial.Write(cmd_first, 0, cmd_first.Length);
            DateTime readStartTime = System.DateTime.Now;

            do
            {
                DateTime currentdatetime = System.DateTime.Now;
                if ((currentdatetime - readStartTime).TotalMilliseconds > 2000)
                {
                    _serial.Close();
                    return false;
                }
            } while (_serial.BytesToRead <= 5);

            _serial.Read(response, 0, response.Length);

            // The setting block is followed by a trailing zero byte.
            _serial.Write(cmd_second, 0, cmd_second.Length);
            _serial.Write(setdata, 0, setdata.Length);
            _serial.Write(lastbetedata, 0, lastbetedata.Length);

            readStartTime = System.DateTime.Now;
            do
            {
                DateTime currentdatetime = System.DateTime.Now;
                if ((currentdatetime - readStartTime).TotalMilliseconds > 3000)
                {
                    _serial.Close();
                    return false;
                }
            } while (_serial.BytesToRead <= 0);

            _serial.Read(response, 0, 1);

            if (response[0] != 0xAA)
            {
                _serial.Close();
                return false;
            }

            // The end request makes the display store the block; it sends no reply.
            _serial.Write(cmd_close, 0, cmd_close.Length);
            _serial.Close();
            return true;
        }


    }
}
