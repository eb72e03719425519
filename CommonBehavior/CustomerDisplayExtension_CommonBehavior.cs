/*
 * Sends fixed command bytes to a customer display over a serial port and converts message text to
 * and from bytes by code page number. The reset and clear classes each open the named port at the
 * given baud rate, write their bytes and close the port again, so no port stays open between
 * calls. The converter looks up an Encoding from the number and falls back to ASCII when that
 * number is out of range. It is used both to encode outgoing message text and to decode bytes read
 * back from the display. The last class meets two interfaces only by throwing
 * NotImplementedException.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;


namespace CommonBehavior
{
    /// <summary>
    /// 共通呼び出しリセットParam付のresetボードをたたく動く動作クラス
    /// </summary>
    /// <remarks>
    /// Behavior呼出し用関数から呼出されるResetコマンド実行処理の実装クラスです。
    /// </remarks>
    class ResetdisplayBehavior1C41 : DISPLAY.IResetBehavior
    {
        /// <summary>
        /// リセット処理実体
        /// </summary>
        /// <remarks>
        /// DISPLAY.CustomerDisplayクラスのinterface名 DISPLAY.IResetBehaviorの実体クラスです。
        /// </remarks>
        /// <param name="portname"></param>
        /// <param name="baudrate"></param>
        public void resetdisplay(string portname, int baudrate)
        {
            using SerialPort serialport = new SerialPort(portname, baudrate);

            // The two bytes go out as one write with no reply read, so the call returns as soon as
            // the write finishes, not when the display has acted.
            byte[] cmd =    {0x1c, 0x41};

            // Nothing here catches exceptions, so a port that is missing or already in use makes
            // Open throw straight to the caller.
            serialport.Open();
            serialport.Write(cmd, 0, cmd.Length);
            // Close runs before the using declaration disposes the port, so the port is free again
            // when the method returns.
            serialport.Close();


        }

    }

    /// <summary>
    /// 共通呼び出し clearボードをたたく動く動作クラス
    /// </summary>
    /// <remarks>
    /// Behavior呼出し用関数から呼出されるClearコマンド実行処理の実装クラスです。
    /// </remarks>
    class CleardisplayBehavior0C : DISPLAY.IClearScreenBehavior
    {
        /// <summary>
        /// クリア処理実体
        /// </summary>
        /// <remarks>
        /// DISPLAY.CustomerDisplayクラスのinterface名 DISPLAY.IClearScreenBehaviorの実体クラスです。
        /// </remarks>
        /// <param name="portname"></param>
        /// <param name="baudrate"></param>
        public void cleardisplay(string portname, int baudrate)
        {
            using SerialPort serialport = new SerialPort(portname, baudrate);

            // Same open, write and close sequence as reset; only the two command bytes differ.
            byte[] cmd = { 0x00, 0x0c};

            serialport.Open();
            serialport.Write(cmd, 0, cmd.Length);
            serialport.Close();


        }

    }


    /// <summary>
    /// WELCOMEメッセージ -> 16進数文字 の変換を行うBehavior処理実体
    /// </summary>
    /// <remarks>
    /// Behavior呼出し用関数から呼出されるWelcomeメッセージ変換処理の実装クラスです。
    /// </remarks>
    class WelcomeconvertBehavior : DISPLAY.IWelcomeStringConvertBehavior
    {
      
        /// <summary>
        /// 文字列を16進数に変換する動作処理実体
        /// </summary>
        /// <remarks>
        /// DISPLAY.CustomerDisplayクラスのinterface名DISPLAY.IWelcomeStringConvertBehaviorの実体クラスです。<br></br>
        /// WELCOMEメッセージの取得/バイト変換/取得したバイト配列を文字列にするラッパー系のメソッドを含んでいます。
        /// </remarks>
        /// <param name="encodenum">エンコード変換する側の番号</param>
        /// <param name="message">エンコードを行いたい文字列情報本体</param>
        /// <returns></returns>
        public byte[] converthex(int encodenum ,string message)
        {
            // Converts text to bytes, for example with code page -1 or 70000, which are out of
            // range and so leave enc as ASCII.
            int enCordeNumber = encodenum;
            System.Text.Encoding enc = System.Text.Encoding.ASCII;

            try
            {
                // Only ArgumentOutOfRangeException is caught; a number within range that has no
                // encoding on the machine throws NotSupportedException to the caller.
                enc = System.Text.Encoding.GetEncoding(enCordeNumber);
            }
            catch (System.ArgumentOutOfRangeException )
            {
                 // 0未満、あるいは、0xffff（65535）を超えている
            }
                // With the ASCII fallback, characters outside ASCII come out as '?' bytes.
                return enc.GetBytes(message);
            
        }

        /// <summary>
        /// バイト列から文字列を取得する動作処理実体
        /// </summary>
        /// <remarks>
        /// DISPLAY.CustomerDisplayクラスのinterface名DISPLAY.IWelcomeStringConvertBehaviorの実体クラスです。<br></br>
        /// WELCOMEメッセージの取得/バイト変換/取得したバイト配列を文字列にするラッパー系のメソッドを含んでいます。
        /// </remarks>
        /// <param name="encodenum">エンコード変換する側の番号</param>
        /// <param name="message">エンコードを行いたい文字列情報本体</param>
        /// <returns></returns>
        public string convertstring(int encodenum, byte[] message)
        {
            int enCordeNumber = encodenum;

            byte[] analize;
            // An odd-length input loses its last byte before decoding, so 5 bytes decode as 4 and
            // 4 bytes decode as all 4.
            if (message.Length % 2 > 0)
            {
                analize = new byte[message.Length - 1];
                for (int i = 0; i < message.Length - 1; i++)
                {
                    analize[i] = message[i];
                }
            }
            else {

                analize = new byte[message.Length ];
                for (int i = 0; i < message.Length ; i++)
                {
                    analize[i] = message[i];
                }
            }


            // Same lookup and ASCII fallback as converthex, so encoding and decoding with one
            // number use the same code page.
            System.Text.Encoding enc = System.Text.Encoding.ASCII ;
            try
            {
                enc = System.Text.Encoding.GetEncoding(enCordeNumber);
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // 0未満、あるいは、0xffff（65535）を超えている
            }

                // Decodes the trimmed copy, so the caller's array is not changed.
                return enc.GetString (analize);

        }


    }

    /// <summary>
    /// 未実装コマンド共通処理
    /// </summary>
    /// <remarks>
    /// Behavior呼出し用関数から呼出される未実装／存在しないコマンド処理の共通クラスです。
    /// </remarks>
    class NotImplementBehavior : DISPLAY.IDownloadAllsetBehavior,
                                   DISPLAY.IGetAllsetBehavior
    {
        /// <summary>
        /// 未実装／存在しないコマンド処理
        /// </summary>
        /// <remarks>
        /// DISPLAY.CustomerDisplayクラスのinterface名 DISPLAY.IDownloadAllsetBehaviorの実体クラスです。
        /// </remarks>
        /// <param name="portname"></param>
        /// <param name="baudrate"></param>
        /// <param name="setdata"></param>
        /// <returns></returns>
        public bool downloadSetvalue(string portname, int baudrate, byte[] setdata)
        {
            // Any call throws, so a display given this behavior cannot download settings.
            throw new NotImplementedException();
        }


        /// <summary>
        /// 未実装／存在しないコマンド処理
        /// </summary>
        /// <remarks>
        /// DISPLAY.CustomerDisplayクラスのinterface名 DISPLAY.IGetAllsetBehaviorの実体クラスです。
        /// </remarks>
        /// <param name="portname">シリアルポート名</param>
        /// <param name="baudrate">設定済みのシリアルボーレート値</param>
        /// <param name="buffer">取得設定値の格納用バフアーへの参照</param>
        /// <returns>読込み／設定が おおよそ処理が行えたかどうかの判定値</returns>
        public bool getsetvalue(string portname, int baudrate, ref byte[] buffer, int timeout)
        {
            // Any call throws, and buffer is left as the caller passed it.
            throw new NotImplementedException();
        }



    }


} // CommonBehavior
