using System.Collections.Generic;

namespace DISPLAY
{
    /// <summary>
    /// Customer Display抽象クラス
    /// </summary>
    public abstract class customerdisplay
    {
        /// <summary>
        /// 一括データダウンロード用 動作ファンクタ変数
        /// </summary>
        protected IDownloadAllsetBehavior downloadallsetbehavior;

        /// <summary>
        /// コードページ設定 動作ファンクタ変数
        /// </summary>
        protected ISetCodepageBehavior codepagesetbehavior;

        /// <summary>
        /// ディスプレイ表示モード設定 動作ファンクタ変数
        /// </summary>
        protected ISetScreenmodeBehavior screenmodesetbehavior;

        /// <summary>
        /// シリアル通信速度設定 動作ファンクタ変数
        /// </summary>
        protected ISetBaudrateBehavior baudratesetbehavior;

        /// <summary>
        /// ディスプレイ表示メッセージ設定 動作ファンクタ変数
        /// </summary>
        protected ISetWelcomemessageBehavior welcomemessagesetbehavior;

        /// <summary>
        /// コマンドセット選択設定 動作ファンクタ変数
        /// </summary>
        protected ISetCommandmodeBehavior commandmodesetbehavior;

        /// <summary>
        /// スタンバイモード設定 動作ファンクタ変数
        /// </summary>
        protected ISetStandbymodeBehavior standbymodesetbehavior;

        /// <summary>
        /// 文字コード変換設定 動作ファンクタ変数
        /// </summary>
        protected ISetCharacterBehavior charactersetbehavior;

        /// <summary>
        /// WELCOMEメッセージ表示モード設定 動作ファンクタ変数
        /// </summary>
        protected ISetWelcomeMessageType welcomemessagetypesetbehavior;

        /// <summary>
        /// スタンバイ時LOGO関連設定 動作ファンクタ変数
        /// </summary>
        protected ISetStandbyLogoBehavior standbylogosetbehavior;

        /// <summary>
        /// 文字列スクロール速度設定 動作ファンクタ変数
        /// </summary>
        protected ISetScrollSpeedBehavior scrollspeedsetbehavior;


        /// <summary>
        /// コードページリスト取得 動作ファンクタ変数
        /// </summary>
        protected IGetCodepagelistBehavior getcodepagelistbehavior;

        /// <summary>
        /// コマンドセットリスト取得 動作ファンクタ変数
        /// </summary>
        protected IGetCommandmodelistBehavior getcommandmodelistbehavior;

        /// <summary>
        /// WELCOMEメッセージ取得 動作ファンクタ変数
        /// </summary>
        protected IGetWelcomeMessageBehavior getwelcomemessagebehavior;

        /// <summary>
        /// ファームバージョン取得 動作ファンクタ変数
        /// </summary>
        protected IGetFirmwareversionBehavior getfirmwareversionbehavior;

        /// <summary>
        /// スタンバイモード関連設定値取得 動作ファンクタ変数
        /// </summary>
        protected IGetStandbymodeBehavior getstandbymodebehavior;
        
        /// <summary>
        /// ディスプレイ動作設定値一括取得 動作ファンクタ変数
        /// </summary>
        protected IGetAllsetBehavior getallsetvaluebehavior;

        /// <summary>
        /// WELCOMEメッセージ表示モード取得 動作ファンクタ変数
        /// </summary>
        protected IGetWelcomeMessageType getwelcomemessagetpyebehavior;

        /// <summary>
        /// スタンバイ時LOGOの設定値取得 動作ファンクタ変数
        /// </summary>
        protected IGetStandbyLogoBehavior getstandbylogobehavior;

        /// <summary>
        /// 文字列スクロール速度設定値取得 動作ファンクタ変数
        /// </summary>
        protected IGetScrollSpeedBehavior getscrollspeedbehavior;


        /// <summary>
        /// 表示者プログラムドメイン内で保持するファームバージョン
        /// </summary>
        private int firmwareVersion;

        /// <summary>
        /// ファームバージョン取得Requestに対する取得データ長
        /// </summary>
        private int versionlength;

        /// <summary>
        /// MQ RESET動作 動作ファンクタ変数
        /// </summary>
        protected IResetBehavior resetbehavior;

        /// <summary>
        /// MQ 表示データ消去 動作ファンクタ変数
        /// </summary>
        protected IClearScreenBehavior clearscreenbehavior;

        /// <summary>
        /// 文字列16進数文字列変換動作 動作ファンクタ変数
        /// </summary>
        protected IWelcomeStringConvertBehavior welcomestringconvertbehavior;

        /// <summary>
        /// 機種名、VID,PID設定値 動作ファンクタ変数
        /// </summary>
        protected ISetEEpromBehavior seteeprombehavior;


        /// <summary>
        /// コードページ情報リストバッファ
        /// </summary>
        private List<byte[]> codepageList = new List<byte[]>();

        /// <summary>
        /// コマンドセット情報リストバッファ
        /// </summary>
        private List<byte[]> commadmodeList = new List<byte[]>();

        /// <summary>
        /// 取得したコードページ情報リストバッファプロパティ
        /// </summary>
        /// <remarks>
        /// コードページ情報リストのプロパティです。
        /// </remarks>
        /// <value>
        /// byteの配列[]の、List型ジェネリッククラス変数が返されます。
        /// </value>
        public List<byte[]> codepagelistdata
        {
            get
            {
                // The same list instance is handed to the codepage behavior, which clears and
                // refills it, so callers holding this reference see each new result and should
                // read it only after getCodepagelist returns true.
                return codepageList;
            }
        }
        
        /// <summary>
        /// 取得したコマンドセットリストバッファプロパティ
        /// </summary>
        /// <remarks>
        /// コマンドセットリストのバッファです。
        /// </remarks>
        /// <value>
        /// byteの配列[]の、List型ジェネリッククラス変数が返されます。
        /// </value>
        public List<byte[]> commandmodelistdata
        {
            get
            {
                // Shared with the command set behavior in the same way: it is cleared and refilled
                // in place, and its last element holds the selected command set index rather than
                // a name.
                return commadmodeList;
            }
        }

        /// <summary>
        /// デバイスのポート名プロパティ
        /// </summary>
        private string portName = "COM1";

        /// <summary>
        /// ポート名設定バッファの get; set; プロパティ
        /// </summary>
        /// <remarks>
        /// ポート名設定バッファの get; set; プロパティです。
        /// </remarks>
        /// <value>
        /// string型COMポート名が返されます。
        /// </value>
        public string deviceportname {
            get {
                // Defaults to COM1; nothing here checks the name, and the behaviors receive the
                // port name as an argument, so this value matters only where callers pass it
                // through.
                return portName;
            }
            set {
                portName = value;
            }
        }

        /// <summary>
        /// デバイスボーレートプロパティ
        /// </summary>
        private int baudRate = 9600;

        /// <summary>
        /// ボーレート設定バッファの get; set; プロパティ
        /// </summary>
        /// <remarks>
        /// ボーレート設定バッファの get; set; プロパティです。
        /// </remarks>
        /// <value>
        /// int型ボーレート値が返されます。
        /// </value>
        public int devicebaudrate {
            get {
                // Defaults to 9600 and is not validated; an unsupported rate surfaces only when a
                // behavior constructs and opens its SerialPort.
                return baudRate;
            }
            set {
                baudRate = value;
            }
        }

        /// <summary>
        /// 取得したファームバージョン設定プロパティ
        /// </summary>
        /// <remarks>
        /// 取得したファームバージョン設定の get; set; プロパティです。
        /// </remarks>
        /// <value>
        /// int型バージョン情報が返されます。
        /// </value>
        public int version
        {
            get
            {
                // Written by reference through getFirmwareversion, so it holds 0 after a failed
                // parse and keeps its old value only when no behavior call has run.
                return firmwareVersion;
            }
            set
            {
                firmwareVersion = value;
            }
        }

        /// <summary>
        /// 取得したバージョン情報の文字列長情報プロパティ
        /// </summary>
        /// <remarks>
        ///バージョン情報から得た文字列長プロパティです。
        /// </remarks>
        public int getversionlength
        {
            get
            {
                // Count of raw bytes received for the last firmware request, set even when parsing
                // fails; for example a three-byte reply leaves 3 here and the call returns false.
                return versionlength;
            }
        }



        /// <summary>
        /// 一括データダウンロードBehavior呼出し用
        /// </summary>
        public virtual bool downloadallSetvalue(string portname, int baudrate, byte[] setdata)
        {
            // Every wrapper dereferences its behavior field directly, so a subclass must assign
            // each field it exposes or the call throws NullReferenceException.
            return downloadallsetbehavior.downloadSetvalue(portname, baudrate, setdata);
        }

        /// <summary>
        /// コードページ設定Behavior呼出し用
        /// </summary>
        public bool setCodepagevalue(string portname, int baudrate, int cp_number)
        {
            return codepagesetbehavior.codepageSetvalue(portname, baudrate, cp_number);
        }

        /// <summary>
        /// スクリーンモード設定Behavior呼出し用
        /// </summary>
        public bool setScreenmodevalue(string portname, int baudrate, int sm_number)
        {
            return screenmodesetbehavior.screenmodeSetvalue(portname, baudrate, sm_number);
        }

       /// <summary>
        /// BaudRate設定Behavior呼出し用
        /// </summary>
        public bool setBaudratevalue(string portname, int baudrate, int br_number)
        {
            return baudratesetbehavior.baudrateSetvalue(portname, baudrate, br_number);
        }

        /// <summary>
        /// WelcomeMessage設定Behavior呼出し用
        /// </summary>
        public bool setWelcomemessagevalue(string portname, int baudrate, int lineindex, int type, byte[] data)
        {
            return welcomemessagesetbehavior.messageSetvalue(portname, baudrate, lineindex, type, data);
        }

        /// <summary>
        /// Initialize command mode Behavior呼出し用
        /// </summary>
        public bool setCommandmodevalue(string portname, int baudrate, int cm_number)
        {
            return commandmodesetbehavior.commandmodeSetvalue(portname, baudrate, cm_number);
        }

        /// <summary>
        /// standbyMode Behavior呼出し用
        /// </summary>
        public bool setStandbymodevalue(string portname, int baudrate, int stbm_mode, byte[] settime)
        {
            return standbymodesetbehavior.standbymodeSetvalue(portname, baudrate, stbm_mode, settime);
        }



        /// <summary>
        /// コードページリスト取得Behavior呼出し用
        /// </summary>
        public virtual bool getCodepagelist(string portname, int baudrate, int timeout)
        {
            // Passes the private list so the behavior fills it; results are read through
            // codepagelistdata rather than returned.
            return getcodepagelistbehavior.getcodepagelist(portname, baudrate, codepageList, timeout);
        }

        /// <summary>
        /// コマンドセットリスト取得Behavior呼出し用
        /// </summary>
        public bool getCommandmodelist(string portname, int baudrate, int timeout)
        {
            return getcommandmodelistbehavior.getcommandmodelist(portname, baudrate, commadmodeList, timeout);
        }

        /// <summary>
        /// WELCOMEメッセージ取得Behavior呼出し用
        /// </summary>
        public bool getWelcomemessage(string portname, int baudrate, byte[] databuffer, int linenumber, int timeout)
        {
            // databuffer is passed by value into a ref parameter, so only the array contents reach
            // the caller; a replaced array would be lost, and the behavior writes into the given
            // one.
            return getwelcomemessagebehavior.getwelcomemessage(portname, baudrate, ref databuffer, linenumber, timeout);
        }

        /// <summary>
        /// Firmware Version取得 Behavior呼出し用
        /// </summary>
        public virtual bool getFirmwareversion(string portname, int baudrate, int timeout)
        {
            // Both fields are updated through ref, so version and getversionlength reflect this
            // call once it returns, whatever the result.
            return getfirmwareversionbehavior.getfirmwareversion(portname, baudrate, ref firmwareVersion, timeout, ref versionlength);
        }

        /// <summary>
        /// standbyModeの設定値取得 Behavior呼出し用
        /// </summary>
        public bool getStandbymode(string portname, int baudrate, ref int mode, ref byte[] settime, int timeout)
        {
            // settime must already be an array of at least two bytes, because the behavior indexes
            // it rather than allocating it.
            return getstandbymodebehavior.getstandbymode(portname, baudrate, ref mode, ref settime, timeout);
        }

        /// <summary>
        /// Resetボードpost処理を対象とするBehavior呼出し用
        /// </summary>
        public void reset(string portname, int baudrate)
        {
            resetbehavior.resetdisplay(portname, baudrate);
        }

        /// <summary>
        /// 文字コード変換設定 コマンド実行用実装
        /// </summary>
        public bool setCharactervalue(string portname, int baudrate, int ic_number)
        {
            return charactersetbehavior.characterSetvalue(portname, baudrate, ic_number);
        }



        /// <summary>
        /// ディスプレイクリア MQコマンド実行用実装
        /// </summary>
        public void clear(string portname, int baudrate)
        {
            clearscreenbehavior.cleardisplay(portname, baudrate);
        }



        /// <summary>
        /// 16進数文字列変換コマンド実行用実装
        /// </summary>
        public byte[] convertHex(int encode, string message)
        {
            // encode is a codepage number; an out-of-range value falls back to ASCII inside the
            // behavior instead of throwing.
            return welcomestringconvertbehavior.converthex(encode, message);
        }

        /// <summary>
        /// 16進数データから文字列データ変換コマンド実行用実装
        /// </summary>
        public string convertString(int encode, byte[] message)
        {
            // The behavior drops a trailing odd byte before decoding, so a five-byte input decodes
            // only four bytes.
            return welcomestringconvertbehavior.convertstring(encode, message);
        }




        /// <summary>
        ///ディスプレイ動作情報一括取得Behavior用 動作ファンクタ呼び出し処理
        /// </summary>
        public virtual bool getallsetvalue(string portname, int baudrate, ref byte[] buffer, int timeout)
        {
            // Settings dumps differ by model; a NotImplementBehavior assignment makes this throw
            // NotImplementedException.
            return getallsetvaluebehavior.getsetvalue(portname, baudrate, ref buffer, timeout);
        }

        /// <summary>
        ///  製品名PID設定値行う動作ファンクタ呼び出し処理
        /// </summary>
        public bool setpidvalue(string portname, int baudrate, byte[] pidname)
        {
            return seteeprombehavior.setpidvalue(portname, baudrate, pidname);
        }

        /// <summary>
        ///  製品VID設定値行う動作ファンクタ呼び出し処理
        /// </summary>
        public bool setvidvalue(string portname, int baudrate, byte[] vidname)
        {
            return seteeprombehavior.setvidvalue(portname, baudrate, vidname);
        }



        /// <summary>
        /// WELCOMEメッセージ表示モード設定コマンド発行するファンクタBehavior用 動作ファンクタ呼出処理
        /// </summary>
        public bool setWelcomemessagetype(string portname, int baudrate, int type)
        {
            return welcomemessagetypesetbehavior.welcometypeSetvalue(portname, baudrate, type);
        }

        /// <summary>
        /// WELCOMEメッセージ表示モード取得コマンド発行するファンクタBehavior用 動作ファンクタ呼出し実行処理
        /// </summary>
        public bool getWelcommessagetype(string portname, int baudrate, ref int type, int timeout)
        {
            return getwelcomemessagetpyebehavior.getwelcomemessagetypevalue(portname, baudrate, ref type, timeout);

        }

        /// <summary>
        /// スタンバイ時LOGO設定発行するファンクタBehavior用 動作ファンクタ呼出し処理
        /// </summary>
        public bool setStandbyLogovalue(string portname, int baudrate, int marqueetype, int start, int end)
        {
            return standbylogosetbehavior.standbylogoset(portname, baudrate, marqueetype, start, end);
        }

        /// <summary>
        /// スタンバイ時LOGO取得するファンクタBehavior用 動作ファンクタ呼出し処理
        /// </summary>
        public bool getStandbyLogovalue(string portname, int baudrate, ref int marqueetype, ref int start, ref int end, int timeout)
        {
            return getstandbylogobehavior.getstandbylogovalue(portname, baudrate, ref marqueetype, ref start, ref end, timeout);
        }

        /// <summary>
        ///文字列スクロール速度設定発行するファンクタBehavior用 動作ファンクタ呼出し処理
        /// </summary>
        public bool setScrollspeedmode(string portname, int baudrate, int speedmode)
        {
            return scrollspeedsetbehavior.scrollspeedset(portname, baudrate, speedmode);
        }

        /// <summary>
        /// 文字列スクロール速度取得するファンクタBehavior用 動作ファンクタ呼出し処理
        /// </summary>
        public bool getScrollspeedmode(string portname, int baudrate, ref int speedmode, int timeout)
        {
            return getscrollspeedbehavior.getscrollspeed(portname, baudrate, ref speedmode, timeout);
        }
    }
}
