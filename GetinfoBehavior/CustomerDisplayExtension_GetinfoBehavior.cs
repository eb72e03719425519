/*
 * Reads settings and lists back from a customer display over a serial port and unpacks the
 * replies. Each method opens its own port, discards bytes already waiting, writes a fixed command
 * and polls BytesToRead until an end marker, a byte count or a time limit is reached, then closes
 * the port and puts the bytes into ref arguments, the caller's list or the caller's buffer. In
 * most loops the start time restarts whenever bytes arrive, so timeout bounds the silence between
 * chunks rather than the whole exchange. The two model-specific all-settings readers use fixed
 * 2000 and 1000 ms limits instead. False means a time limit passed or the reply failed a check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;


namespace GetinfoBehavior
{

    /// <summary>
    /// ディスプレイからのCodepage情報の取得処理を行う動作クラス
    /// </summary>
    /// <remarks>
    /// -Behavior呼出し用関数から呼出されるCodepage取得処理の実装クラス<br></br>
    /// 取得するCodepage情報は、可変数のLF+CodeNameが返される。<br></br>
    /// </remarks>
    class GetCodepageBehavior1D49A804 : DISPLAY.IGetCodepagelistBehavior
    {
        /// <summary>
        /// Codepageを含む フォーマットでlistbuffer する処理
        /// </summary>
        /// <remarks>
        /// 先頭バイトは選択中のCodepage番号としてリスト末尾に格納する<br></br>
        /// </remarks>
        /// <param name="portname">string型のシリアルポート名</param>
        /// <param name="baudrate">Int32表現の通信ボーレート値</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getcodepagelist(string portname, int baudrate, List<byte[]> listbuffer, int timeout)
        {
            // Old entries are dropped, so after the call the list holds only this reply's entries.
            if (listbuffer.Count > 0)
            {
                listbuffer.Clear();
            }

            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1d, 0x49, 0xa8, 0x04 };

            // The reply is assembled in place; count is how many bytes are filled so far.
            byte[] read_buffer = new byte[2048];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                // Bytes left over from earlier traffic are thrown away so they are not taken as
                // the start of this reply.
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);

            // startTime is moved forward after each chunk, so a display that keeps sending is
            // never timed out, however long the whole reply takes.
            DateTime startTime = System.DateTime.Now;

            int count = 0;
            while (true)
            {
             
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    serialport.Close();
                    return false;
                }
                // Pumps window messages so the UI stays responsive while polling; UI event
                // handlers can run here in the middle of the exchange.
                Application.DoEvents();
                
                if (serialport.BytesToRead > 0)
                {
                    // Appends the new bytes after the ones already held by reading at offset
                    // count.
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);
                    
                    // The reply ends at a 0x0b that does not directly follow 0x0a; a first chunk of
                    // a single byte is never the end.
                    if (count > 1 && read_buffer[count - 1] == 0x0b && read_buffer[count - 2] != 0x0a)
                    {
                        break;
                    }
                    // Restarting the clock makes timeout an idle limit between chunks.
                    startTime = System.DateTime.Now;
                }

            }
            serialport.Close();

            // listbufferに格納

            byte[] codepageIndex = { read_buffer[0] };

            // The first byte is the index held back above, so parsing starts at 1. Example: 02 'A'
            // 'B' 'C' 'D' 0A 'E' 'F' 'G' 'H' 0B gives [A B C D 0A], [E F G H 0B], then [02].
            List<Byte> codepage = new List<Byte>();
            int lf_point = 1, index = 1;
            for (int i = 1; i < count; i++)
            {
                index = i;

                codepage.Add(read_buffer[i]);

                // An LF splits only when it is more than 3 bytes past the previous split, so the
                // first split needs i of 5 or more; a closer LF stays inside the entry as data.
                // The LF stays at the end of its entry.
                if (read_buffer[i] == 0x0a && index - lf_point > 3 )
                {
                    lf_point = i;

                    listbuffer.Add(codepage.ToArray());

                    codepage.Clear();
                }
                // The closing 0x0b adds the last entry without moving lf_point; bytes after the
                // last split that end with neither byte are not added.
                if (read_buffer[i] == 0x0b && index - lf_point > 3 )
                {
                    listbuffer.Add(codepage.ToArray());

                    codepage.Clear();

                }

            }

            // The selected-codepage byte goes last, so callers find it at Count - 1 after the name
            // entries.
            listbuffer.Add(codepageIndex);

            return true;

        }

    }
    /// <summary>
    /// ディスプレイからのCodepage情報の取得処理を行う動作クラス(EOT検出)
    /// </summary>
    /// <remarks>
    /// - Behavior呼出し用関数から呼出されるCodepage取得処理の実装クラス<br></br>
    /// 取得するCodepage情報は、可変数のLF+CodeNameが返される。
    /// </remarks>
    class GetCodepageBehavior1D4970 : DISPLAY.IGetCodepagelistBehavior
    {
        /// <summary>
        /// Codepageを含む フォーマットでlistbuffer する処理
        /// </summary>
        /// <remarks>
        /// LF受信ごとに AAh を返信して次のデータを要求する<br></br>
        /// </remarks>
        /// <param name="portname">string型のシリアルポート名</param>
        /// <param name="baudrate">Int32表現の通信ボーレート値</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getcodepagelist(string portname, int baudrate, List<byte[]> listbuffer, int timeout)
        {
            // Old entries are dropped so the list holds only this reply.
            if (listbuffer.Count > 0)
            {
                listbuffer.Clear();
            }

            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1d, 0x49, 0x70 };

            // The single byte written back to the display while the reply comes in.
            byte[] buffer = { 0xaa };
            byte[] read_buffer = new byte[2048];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);

            DateTime startTime = System.DateTime.Now;

            int count = 0;
            while (true)
            {

                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    serialport.Close();
                    return false;
                }
                {
                    // Pumps window messages before each check of the port, as well as after it.
                    Application.DoEvents();
                }


                if (serialport.BytesToRead > 0)
                {
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);
                    
                    // count > 1 keeps count - 2 inside the buffer. The acknowledge is sent only when
                    // a chunk happens to end on LF, so an LF in the middle of a chunk is not
                    // acknowledged.
                    if ( count > 1 && read_buffer[count - 1] == 0x0a && read_buffer[count - 2] != 0x0a)
                    {
                        // An acknowledge goes out only when a chunk happens to end on LF; a
                        // display that waits for it before sending more will then send the next
                        // part.
                        serialport.Write(buffer, 0, 1);
                    }
                    
                    // The final 0x0b is acknowledged too, and then reading stops.
                    if ( count > 1 && read_buffer[count - 1] == 0x0b && read_buffer[count - 2] != 0x0a)
                    {
                        serialport.Write(buffer, 0, 1);
                        break;
                    }
                    // Restarting the clock makes timeout an idle limit between chunks.
                    startTime = System.DateTime.Now;

                }
                    Application.DoEvents();

            }
            serialport.Close();

            // listbufferに格納

            List<Byte> codepage = new List<Byte>();

            // Parsing starts at 0 with lf_point at 1, so the first byte stays in the first entry,
            // no index entry is added, and the first LF must be at i of 5 or more to split.
            int lf_point = 1, index = 1;

            for (int i = 0; i < count; i++)
            {
                index = i;
                codepage.Add(read_buffer[i]);

                // Same split rule as the other codepage reader: an LF more than 3 bytes past the
                // last split ends an entry and stays at its end.
                if (read_buffer[i] == 0x0a && index - lf_point > 3 )
                {
                    lf_point = i;

                    listbuffer.Add(codepage.ToArray());

                    codepage.Clear();
                }
                // The closing 0x0b adds the last entry without moving lf_point.
                if (read_buffer[i] == 0x0b && index - lf_point > 3 )
                {
                    listbuffer.Add(codepage.ToArray());

                    codepage.Clear();
                }

            }
            // True once the end marker arrived, even if no entry met the length rule and the list
            // is empty.
            return true;

        }

    }



    /// <summary>
    /// Commandmode情報の取得処理を行う動作クラス
    /// </summary>
    /// <remarks>
    /// - Behavior呼出し用関数から呼出されるCommandmode取得処理の実装クラス。<br></br>
    /// 取得するCommandmode情報は、可変数のLF+CommandmodeNameが返される。<br></br>
    /// </remarks>
    class GetCommandmodelistBehavior1D49A805 : DISPLAY.IGetCommandmodelistBehavior
    {

        /// <summary>
        /// Commandmodeを取得する処理を行う
        /// </summary>
        /// <remarks>
        /// 先頭バイトは選択中のCommandmode番号としてリスト末尾に格納する<br></br>
        /// </remarks>
        /// <param name="portname">string型のシリアルポート名</param>
        /// <param name="baudrate">Int32表現の通信ボーレート値</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getcommandmodelist(string portname, int baudrate, List<byte[]> listbuffer, int timeout)
        {

            // バッファクリアもしとく
            if (listbuffer.Count > 0)
            {
                // Old entries are dropped so the list holds only this reply.
                listbuffer.Clear();
            }


            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1d, 0x49, 0xa8, 0x05 };
            // The commandmode reply is gathered in a 512-byte buffer, a quarter of the codepage
            // readers' size.
            byte[] read_buffer = new byte[512];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);

            DateTime startTime = System.DateTime.Now;
            int count = 0;
            while (true)
            {
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    serialport.Close();

                    return false;
                }
                if (serialport.BytesToRead > 0)
                {
                    // Appends the new bytes after those already held.
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);

                    // The same end test as the codepage list.
                    if (count > 1 && read_buffer[count - 1] == 0x0b && read_buffer[count - 2] != 0x0a)
                    {
                        break;
                    }
                    // Restarting the clock makes timeout an idle limit between chunks.
                    startTime = System.DateTime.Now;
                }
                // Pumps window messages on every pass, whether or not bytes arrived.
                Application.DoEvents();
            }

            serialport.Close();

            // The first byte is the selected commandmode number; it is added as the last list
            // entry.
            byte[] modeIndex = { read_buffer[0] };

            // listbufferに格納

            List<Byte> codemode = new List<Byte>();
            int lf_point = 1, index = 1;
            // Same entry split as the codepage list: start at 1, split at an LF more than 3 bytes
            // past the last split, and close the last entry at 0x0b.
            for (int i = 1; i < count; i++)
            {
                // バッファの切り替え リスト化した値を　一時的にlistbufferにいったん溜める
                index = i;

                codemode.Add(read_buffer[i]);

                if (read_buffer[i] == 0x0a && index - lf_point > 3 )
                {
                    lf_point = i;
                    listbuffer.Add(codemode.ToArray());

                    codemode.Clear();
                }
                if (read_buffer[i] == 0x0b && index - lf_point > 3 )
                {
                    listbuffer.Add(codemode.ToArray());

                    codemode.Clear();

                }
            }
            // The mode byte goes last, so callers read it at Count - 1.
            listbuffer.Add(modeIndex);
            return true;

        }

    }

    /// <summary>
    /// Welcome Messageのデータ取得に呼び出される動作処理に含まれる動作用のクラス
    /// </summary>
    /// <remarks>
    /// CustomerDisplay.csのgetwelcomemessageの動作記載に対するインターフェースの実装クラス。
    /// </remarks>
    class GetWelcomemessageBehavior1D49A807 : DISPLAY.IGetWelcomeMessageBehavior
    {
        /// <summary>
        /// WELCOMEメッセージ取得処理を行う処理本体。
        /// </summary>
        /// <remarks>
        /// -D49A807 nn に対する実行処理。nnは、行方向の数値<br></br>
        /// 応答の先頭は AAh で始まる<br></br>
        /// </remarks>
        /// <param name="portname">-string型のシリアルポート名</param>
        /// <param name="baudrate">Int32表現の通信ボーレート値</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>返される 結果判定用データが送付されているかどうかの判定のみのメソッド</returns>
        public bool getwelcomemessage(string portname, int baudrate, ref byte[] databuffer, int linenumber, int timeout)
        {

            // バッファに格納できるかの判定用
            // バッファがnullだったら 処理を早めに終了にする
            if (databuffer == null)
            {
                // A null buffer returns false before the port is opened.
                return false;
            }

            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1d, 0x49, 0xa8, 0x07, 0x00 };
            // Only the low byte of linenumber is sent, so 258 sends 0x02.
            cmd[4] = ((byte)linenumber);
            // The reply must fit in 128 bytes.
            byte[] read_buffer = new byte[128];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }

            serialport.Write(cmd, 0, cmd.Length);
            DateTime startTime = System.DateTime.Now;

            int count = 0;
            while (true)
            {
                
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    serialport.Close();

                    return false;
                }
                if (serialport.BytesToRead > 0)
                {
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);
                    // The reply begins with 0xAA, so count != 1 keeps that first byte alone from
                    // ending the read; reading stops at the next chunk that ends in 0xAA.
                    if (read_buffer[count - 1] == 0xAA && count != 1)
                    {
                        break;
                    }

                    // Restarting the clock makes timeout an idle limit between chunks. This loop
                    // does not pump window messages.
                    startTime = System.DateTime.Now;
                }
            }
            serialport.Close();

            // バッファに格納できるかの判定用
            if ((count - 2) > databuffer.Length || read_buffer[0] != 0xAA)
            {
                return false;
            }

            // The reply must start with 0xAA and its bytes after the first two must fit in
            // databuffer. The second byte is saved and written to the buffer's last element after
            // the copy. Example: AA 01 'H' 'I' AA gives count 5, copies H I AA to
            // databuffer[0..2], then sets the last element to 01.
            byte result_data = read_buffer[1];

            // byte[]配列を 先頭二つを切り捨てたデータを入れる
            for (int i = 0; i < count - 2; i++)
            {
                // The copied bytes include the closing 0xAA; when databuffer is exactly count - 2
                // long, that last copied byte is then overwritten by the result byte.
                databuffer[i] = read_buffer[i + 2];

            }
            // バッファ末尾に応答の2バイト目を格納しておく
            databuffer[databuffer.Length - 1] = result_data;

            return true;
        }
    }

    /// <summary>
    /// Firmware Version情報取得を行う動作記述
    /// </summary>
    /// <remarks>
    /// CustomerDisplay.csのgetFirmwareversionの動作記載に対するインターフェースの実装クラス
    /// </remarks>
    class GetFirwareversionBehavior1D4904 : DISPLAY.IGetFirmwareversionBehavior
    {
        /// <summary>
        /// ファームバージョン取得動作処理
        /// </summary>
        /// <remarks>
        /// Behavior呼出し用関数から呼出されるファームバージョン取得処理の実装。 <br></br>
        /// -D4904 に対する実行処理 <br></br>
        /// タイムアウトまで受信したASCII数字列を数値に変換する <br></br>
        /// </remarks>
        /// <param name="portname">-string型のシリアルポート名</param>
        /// <param name="baudrate">Int32表現の通信ボーレート値</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getfirmwareversion(string portname, int baudrate, ref int version, int timeout, ref int readlength)
        {
            using SerialPort serialport = new SerialPort(portname, baudrate);

            // The 30-byte buffer holds the whole reply.
            byte[] cmd = { 0x1d, 0x49, 0x04 };
            byte[] read_buffer = new byte[30];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);
            
            DateTime startTime = System.DateTime.Now;
            int count = 0;
            // There is no end marker; the loop exits only after timeout ms pass with no new bytes,
            // so each call waits at least timeout ms.
            while (true)
            {
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    break;
                }

                if (serialport.BytesToRead > 0)
                {
                    // Restarting the clock keeps the loop running while the display is still
                    // sending.
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);
                    startTime = System.DateTime.Now;

                }
                Application.DoEvents();
            }
            serialport.Close();

            // version is set to 0 first, so any false return leaves it 0.
            version = 0;
            // readlength gets the byte count even when parsing fails.
            readlength = count;
            string result = "0";
            try
            {
                // At least 4 bytes are needed; 3 or fewer return false.
                if (count > 3)
                {
                    result = Encoding.ASCII.GetString(read_buffer, 0 /* Offset */, count);
                }
                else
                {
                    return false;
                }
                // The received bytes are read as ASCII decimal text, so "0105" gives 105 and any
                // letter makes Convert throw FormatException.
                version = Convert.ToInt32(result);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
            catch (DecoderFallbackException)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Standbymode情報取得に特化した動作記述クラス
    /// </summary>
    /// <remarks>
    /// CustomerDisplay.csのgetStandbymodeの動作記載に対するインターフェースの実装クラス
    /// </remarks>
    class GetStandbymodeBehavior1D49A808 : DISPLAY.IGetStandbymodeBehavior
    {
        /// <summary>
        /// Stanbymode情報 の取得実処理
        /// </summary>
        /// <remarks>
        /// Standbymodeコマンド全体を取得するための処理の実体
        /// -D49A808 mm hh mm.  mmは、スタンドバイモード。hh はHO SET TIME（時）、mmは分で、00.00 to 23.59 (The value sent must be binary codes.)。
        /// </remarks>
        /// <param name="portname">string型のシリアルポート名</param>
        /// <param name="baudrate">baudrateは、実際のシリアル通信レートを数値化したデータ</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getstandbymode(string portname, int baudrate, ref int mode, ref byte[] settime, int timeout)
        {
            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1d, 0x49, 0xa8, 0x08 };
            // The reply must fit in 20 bytes.
            byte[] read_buffer = new byte[20];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);

            DateTime startTime = System.DateTime.Now;
            int count = 0;
            while (true)
            {

                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    serialport.Close();

                    return false;
                }

                if (serialport.BytesToRead > 0)
                {
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);
                    
                    // The read ends at a chunk whose last byte is 0xaa; there is no time limit on
                    // the whole exchange and no window-message pumping.
                    if (read_buffer[count - 1] == 0xaa )
                    {
                        break;
                    }
                    // Restarting the clock makes timeout an idle limit between chunks.
                    startTime = System.DateTime.Now;

                }
            }

            serialport.Close();

            // Values are copied only when 1 to 19 bytes arrived; otherwise mode and settime keep
            // what the caller passed.
            if (count > 0 && count < read_buffer.Length)
            {
                // Byte 0 is the mode and bytes 1 and 2 go to settime[0] and settime[1], so settime
                // must have at least 2 elements.
                mode = (read_buffer[0]);
                settime[0] = (read_buffer[1]);
                settime[1] = (read_buffer[2]);
            }

            // True whenever the end marker arrived, even when the range check skipped the copy.
            return true;

        }

    }

    /// <summary>
    /// Welcome Message表示モードの取得に特化した動作記述
    /// </summary>
    /// <remarks>
    /// CustomerDisplay.csのgetWelcomeMessageTypevalueの動作記載に対するインターフェースの実装クラス
    /// </remarks>
    class GetWelcomeMessageType1D49A809 : DISPLAY.IGetWelcomeMessageType
    {
        /// <summary>
        /// getwelcomemessagetypevalueの実動作処理
        /// </summary>
        /// <remarks>
        ///-String型のシリアルポート名 <br></br>
        ///baudrateは、実際のシリアル通信レートを数値化したデータ <br></br>
        ///timeout判定値 タイムアウト判定値。<br></br>
        /// </remarks>
        /// <param name="portname">-String型のシリアルポート名</param>
        /// <param name="baudrate">baudrateは、実際のシリアル通信レートを数値化したデータ</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getwelcomemessagetypevalue(string portname, int baudrate, ref int type, int timeout)
        {
            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1d, 0x49, 0xa8, 0x09 };
            // The reply must fit in 20 bytes; it ends at a chunk whose last byte is 0xaa.
            byte[] read_buffer = new byte[20];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);


            DateTime startTime = System.DateTime.Now;
            int count = 0;
            while (true)
            {
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    serialport.Close();

                    return false;
                }
                if (serialport.BytesToRead > 0)
                {
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);
                    
                    if (read_buffer[count - 1] == 0xaa)
                    {
                        break;
                    }
                    startTime = System.DateTime.Now;

                }
            }
            serialport.Close();

            // type is set from byte 0 only when 1 to 19 bytes arrived; otherwise it keeps the
            // caller's value.
            if (count > 0 && count < read_buffer.Length)
            {
                type = (read_buffer[0]);
            }

            // True whenever the end marker arrived, whether or not type was set.
            return true;
        }

    }
 
    /// <summary>
    /// ScrollSpeed情報を 特化して取得する動作記述
    /// </summary>
    /// <remarks>
    /// CustomerDisplay.csのgetScrollspeedmodeの動作記載に対するインターフェースの実装クラス
    /// </remarks>
    class GetScrollSpeed1D49A80B : DISPLAY.IGetScrollSpeedBehavior
    {
        /// <summary>
        /// getScrollspeedmodeの実動作処理
        /// </summary>
        /// <remarks>
        /// -Stirng型 ポート名 <br></br>
        /// baudrateは、実際のシリアル通信レートを数値化したデータ <br></br>
        /// timeout判定値 タイムアウト判定値 <br></br>
        /// </remarks>
        /// <param name="portname">-String型のシリアルポート名</param>
        /// <param name="baudrate">baudrateは、実際のシリアル通信レートを数値化したデータ</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getscrollspeed(string portname, int baudrate, ref int speedmode, int timeout)
        {

            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1d, 0x49, 0xa8, 0x0b };
            // The reply must fit in 20 bytes; it ends at a chunk whose last byte is 0xaa.
            byte[] read_buffer = new byte[20];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);

            DateTime startTime = System.DateTime.Now;
            int count = 0;
            while (true)
            {
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    serialport.Close();

                    return false;
                }

                if (serialport.BytesToRead > 0)
                {
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);
                    
                    if (read_buffer[count - 1] == 0xaa)
                    {
                        break;
                    }
                    startTime = System.DateTime.Now;

                }
            }

            serialport.Close();

            // speedmode is set from byte 0 only when 1 to 19 bytes arrived; otherwise it keeps the
            // caller's value.
            if (count > 0 && count < read_buffer.Length)
            {
                speedmode = (read_buffer[0]);
            }

            return true;
        }

    }

    /// <summary>
    /// StandbyLOGO情報を取得する動作記述
    /// </summary>
    /// <remarks>
    /// CustomerDisplay.csのgetStandbyLogovalueの動作記載に対するインターフェースの実装クラス
    /// </remarks>
    class GetStandbyLogo1D49A80A : DISPLAY.IGetStandbyLogoBehavior
    {
        /// <summary>
        /// getStandbyLogovalueの実動作処理
        /// </summary>
        /// <remarks>
        /// -string型シリアルポート名 <br></br>
        /// baudrateは、実際のシリアル通信レートを数値化したデータ <br></br>
        /// timeout判定値 タイムアウト判定値 <br></br>
        /// </remarks>
        /// <param name="portname">-String型のシリアルポート名</param>
        /// <param name="baudrate">baudrateは、実際のシリアル通信レートを数値化したデータ</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getstandbylogovalue(string portname, int baudrate, ref int marqueetype, ref int start, ref int end, int timeout)
        {

            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1d, 0x49, 0xa8, 0x0a };
            // The reply must fit in 20 bytes; it ends at a chunk whose last byte is 0xaa.
            byte[] read_buffer = new byte[20];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);

            DateTime startTime = System.DateTime.Now;
            int count = 0 ;
            while (true)
            {
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    serialport.Close();

                    return false;
                }

                if (serialport.BytesToRead > 0)
                {
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);
                    
                    if (read_buffer[count - 1] == 0xaa )
                    {
                        break;
                    }
                    startTime = System.DateTime.Now;

                }
            }

            serialport.Close();

            if (count > 0 && count < read_buffer.Length)
            {
                // 配列の添字の始まりは、0であるのを忘れない
                marqueetype = (read_buffer[0]);
                // Bytes 1 and 2 become start and end, set only together with marqueetype; outside
                // 1 to 19 bytes all three keep the caller's values.
                start = (read_buffer[1]);
                end = (read_buffer[2]);
            }

            // True whenever the end marker arrived, whether or not the values were set.
            return true;
        }

    }

    /// <summary>
    /// ディスプレイ動作値を一括取得する動作記述クラス
    /// </summary>
    /// <remarks>
    /// CustomerDisplay.csのgetallsetvalueの動作記載に対するインターフェースの実装クラス <br></br>
    /// 127バイト以上受信した時点で受信を終了する<br></br>
    /// </remarks>
    class GetAllSetting1BEE : DISPLAY.IGetAllsetBehavior
    {
        /// <summary>
        /// 一括取得機能実処理
        /// </summary>
        /// <remarks>
        /// - 引数パラメータドキュメント<br></br>
        /// portnameはstring型のシリアルポート名<br></br>
        /// baudrateは、通信ボーレート値<br></br>
        /// bufferは 取得データを格納するための byteバッファ値<br></br>
        /// bufferがnull、またはtimeoutが0の場合は取得を行わない<br></br>
        /// </remarks>
        /// <param name="portname">-string型のシリアルポート名</param>
        /// <param name="baudrate">baudrateは、通信ボーレート値</param>
        /// <param name="buffer">取得データを格納するためのbyteバッファ</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getsetvalue(string portname, int baudrate, ref byte[] buffer, int timeout)
        {

            // バッファに格納できるかの判定用
            if (buffer == null || timeout == 0)
            {
                // A null buffer or a zero timeout returns false before the port is opened.
                return false;
            }

            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1b, 0xee };
            // 128 bytes leaves room for the fixed-length reply this loop waits for.
            byte[] read_buffer = new byte[128];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);

            DateTime startTime = System.DateTime.Now;
            int count = 0;
            while (true)
            {
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                if (tsSpan.TotalMilliseconds > timeout)
                {
                    serialport.Close();
                    return false;
                }

                if (serialport.BytesToRead > 0)
                {
                    count += serialport.Read(read_buffer, count, serialport.BytesToRead);
                    
                    // No end marker is used; reading stops once 127 or more bytes have arrived,
                    // however the last chunk splits.
                    if (count >= 127)
                    {
                        break;
                    }
                    // Restarting the clock makes timeout an idle limit between chunks.
                    startTime = System.DateTime.Now;

                }
            }

            serialport.Close();

            // 配列の添字の始まりは、0であるのを忘れない
            if (buffer.Length < count)
            {
                // The caller's buffer must hold every byte received, for example at least 127 when
                // exactly 127 arrived.
                return false;
            }

            // Only count bytes are copied; the rest of buffer is left as it was.
            for (int i = 0; i < count; i++)
            {
                buffer[i] = read_buffer[i];
            }

            return true;

        }

    }

    /// <summary>
    /// LCM960対応のディスプレイ動作値一括取得クラス
    /// </summary>
    /// <remarks>
    /// CustomerDisplay.csのgetallsetvalueの動作記載に対するインターフェースの実装クラス <br></br>
    /// 他機種とは動作が異なっているので、特化した処理が必要。<br></br>
    /// </remarks>
    class GetAllSettingLCM960 : DISPLAY.IGetAllsetBehavior
    {
        /// <summary>
        /// LCM960対応のGetAllSettingLCM960
        /// </summary>
        /// <remarks>
        /// -開始要求、データ要求、終了要求の3コマンドで読み出す <br></br>
        /// </remarks>
        /// <param name="portname">-String型のシリアルポート名</param>
        /// <param name="baudrate">baudrateは、実際のシリアル通信レートを数値化したデータ</param>
        /// <param name="buffer">取得データを格納するためのbyteバッファ</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getsetvalue(string portname, int baudrate, ref byte[] buffer, int timeout)
        {

            // A null buffer or a zero timeout returns false; timeout is not used after this check,
            // since both waits below have fixed limits.
            if (buffer == null || timeout == 0)
            {
                return false;
            }

            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd_first = { 0x1d, 0x49, 0x15, 0x01 };
            byte[] cmd_second = { 0x1d, 0x49, 0x15, 0x02 };
            byte[] cmd_close = { 0x1d, 0x49, 0x15, 0x1f };

            // Holds the reply to the first command, which must be read off the port before the
            // data request is sent.
            byte[] response = new byte[6];

            serialport.Open();

            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }

            // The three commands must go in this order: first, then second, then close.
            serialport.Write(cmd_first, 0, cmd_first.Length);
            DateTime startTime = System.DateTime.Now;

            // タイムアウト判定自体は行われていない
            do
            {
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                // Busy-waits without pumping window messages until at least 6 bytes are waiting,
                // giving up after a fixed 2000 ms.
                if (tsSpan.TotalMilliseconds > 2000)
                {
                    serialport.Close();
                    return false;
                }
            }
            while (serialport.BytesToRead <= 5);

            // Reads 6 bytes to clear the first reply off the port; their content is not checked.
            serialport.Read(response, 0, response.Length);

            serialport.Write(cmd_second, 0, cmd_second.Length);

            startTime = System.DateTime.Now;
            do
            {
                
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                // Waits until at least 109 bytes are waiting, giving up after a fixed 1000 ms.
                if (tsSpan.TotalMilliseconds > 1000)
                {
                    serialport.Close();
                    return false;
                }
            }
            while (serialport.BytesToRead <= 108);

            // If more bytes arrived than buffer holds, nothing is read and the call fails.
            if (serialport.BytesToRead <= buffer.Length)
            {
                // All waiting bytes are read at once, starting at buffer[0]; bytes that arrive
                // after this read are not taken.
                serialport.Read(buffer, 0, serialport.BytesToRead);
            }
            else
            {
                serialport.Close();
                return false;
            }

            // The data must begin with 0x57; otherwise the call fails without sending the close
            // command.
            if (buffer[0] != 0x57)
            {
                serialport.Close();
                return false;
            }

            // After a good read the close command is sent and anything it brings back is drained,
            // so the display's reply does not stay on the port.
            serialport.Write(cmd_close, 0, cmd_close.Length);
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }

            serialport.Close();
            return true;
        }

    }

    /// <summary>
    /// D960　対応のGetAllSettingD960　実装クラス
    /// </summary>
    /// <remarks>
    /// -156バイトを超えて受信するまで待機する <br></br>
    /// </remarks>
    class GetAllSettingLD960 : DISPLAY.IGetAllsetBehavior
    {
        /// <summary>
        /// GetAllSettingLD960の実体<br></br>
        /// </summary>
        /// <remarks>
        /// CustomerDisplay.csのgetallsetvalueの動作記載に対するインターフェースの実装クラス <br></br>
        /// </remarks>
        /// <param name="portname">-String型のシリアルポート名</param>
        /// <param name="baudrate">baudrateは、実際のシリアル通信レートを数値化したデータ</param>
        /// <param name="buffer">取得データを格納するためのbyteバッファ</param>
        /// <param name="timeout">タイムアウト判定値</param>
        /// <returns>読込み／取得 おおよそ処理が行えたかどうかの判定値</returns>
        public bool getsetvalue(string portname, int baudrate, ref byte[] buffer, int timeout)
        {
            // A null buffer or a zero timeout returns false; timeout is not used after this check.
            if (buffer == null || timeout == 0)
            {
                return false;
            }

            using SerialPort serialport = new SerialPort(portname, baudrate);

            byte[] cmd = { 0x1b, 0xec };

            // The port was created on the line above, so it is closed here and Open always runs.
            if (!serialport.IsOpen)
            {
                serialport.Open();
            }
            
            /* 受信ポートクリア */
            while (serialport.BytesToRead > 0)
            {
                serialport.ReadByte();
            }
            serialport.Write(cmd, 0, cmd.Length);

            DateTime startTime = System.DateTime.Now;

            // タイムアウト判定自体は行われていない

            do
            {
                DateTime endTime = System.DateTime.Now;
                TimeSpan tsSpan = endTime - startTime;
                // Busy-waits without pumping window messages until at least 157 bytes are waiting,
                // giving up after a fixed 1000 ms.
                if (tsSpan.TotalMilliseconds > 1000)
                {
                    serialport.Close();
                    return false;
                }
            }
            while (serialport.BytesToRead <= 156);


            // The caller's buffer must hold every byte waiting, at least 157.
            if (buffer.Length < serialport.BytesToRead)
            {
                serialport.Close();
                return false;
            }

            // Bytes land from buffer[0]; the data check runs after the port is closed.
            serialport.Read(buffer, 0, serialport.BytesToRead);

            serialport.Close();

            // mybuffer[0] =AA がくるはず
            if (buffer[0] != 0xaa)
            {
                // A reply that does not start with 0xaa returns false, but the bytes already
                // copied stay in buffer.
                return false;

            }

            return true;

        }
    }

} // GetinfoBehavior
