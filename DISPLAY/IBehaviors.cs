using System.Collections.Generic;

namespace DISPLAY
{
    /// <summary>
    /// 一括データダウンロード 動作インターフェース
    /// </summary>
    public interface IDownloadAllsetBehavior
    {
        bool downloadSetvalue(string portname, int baudrate, byte[] setdata);
    }

    /// <summary>
    /// コードページ設定 動作インターフェース
    /// </summary>
    public interface ISetCodepageBehavior
    {
        bool codepageSetvalue(string portname, int baudrate, int cp_number);
    }

    /// <summary>
    /// ディスプレイ表示モード設定 動作インターフェース
    /// </summary>
    public interface ISetScreenmodeBehavior
    {
        bool screenmodeSetvalue(string portname, int baudrate, int sm_number);
    }

    /// <summary>
    /// シリアル通信速度設定 動作インターフェース
    /// </summary>
    public interface ISetBaudrateBehavior
    {
        bool baudrateSetvalue(string portname, int baudrate, int br_number);
    }

    /// <summary>
    /// ディスプレイ表示メッセージ設定 動作インターフェース
    /// </summary>
    public interface ISetWelcomemessageBehavior
    {
        bool messageSetvalue(string portname, int baudrate, int lineindex, int type, byte[] data);
    }

    /// <summary>
    /// コマンドセット選択設定 動作インターフェース
    /// </summary>
    public interface ISetCommandmodeBehavior
    {
        bool commandmodeSetvalue(string portname, int baudrate, int cm_number);
    }

    /// <summary>
    /// スタンバイモード設定 動作インターフェース
    /// </summary>
    public interface ISetStandbymodeBehavior
    {
        bool standbymodeSetvalue(string portname, int baudrate, int stbm_mode, byte[] settime);
    }

    /// <summary>
    /// 文字コード変換設定 動作インターフェース
    /// </summary>
    public interface ISetCharacterBehavior
    {
        bool characterSetvalue(string portname, int baudrate, int ic_number);
    }

    /// <summary>
    /// WELCOMEメッセージ表示モード設定 動作インターフェース
    /// </summary>
    public interface ISetWelcomeMessageType
    {
        bool welcometypeSetvalue(string portname, int baudrate, int type);
    }

    /// <summary>
    /// スタンバイ時LOGO関連設定 動作インターフェース
    /// </summary>
    public interface ISetStandbyLogoBehavior
    {
        bool standbylogoset(string portname, int baudrate, int marqueetype, int start, int end);
    }

    /// <summary>
    /// 文字列スクロール速度設定 動作インターフェース
    /// </summary>
    public interface ISetScrollSpeedBehavior
    {
        bool scrollspeedset(string portname, int baudrate, int speedmode);
    }

    /// <summary>
    /// コードページリスト取得 動作インターフェース
    /// </summary>
    public interface IGetCodepagelistBehavior
    {
        bool getcodepagelist(string portname, int baudrate, List<byte[]> listbuffer, int timeout);
    }

    /// <summary>
    /// コマンドセットリスト取得 動作インターフェース
    /// </summary>
    public interface IGetCommandmodelistBehavior
    {
        bool getcommandmodelist(string portname, int baudrate, List<byte[]> listbuffer, int timeout);
    }

    /// <summary>
    /// WELCOMEメッセージ取得 動作インターフェース
    /// </summary>
    public interface IGetWelcomeMessageBehavior
    {
        bool getwelcomemessage(string portname, int baudrate, ref byte[] databuffer, int linenumber, int timeout);
    }

    /// <summary>
    /// ファームバージョン取得 動作インターフェース
    /// </summary>
    public interface IGetFirmwareversionBehavior
    {
        bool getfirmwareversion(string portname, int baudrate, ref int version, int timeout, ref int readlength);
    }

    /// <summary>
    /// スタンバイモード関連設定値取得 動作インターフェース
    /// </summary>
    public interface IGetStandbymodeBehavior
    {
        bool getstandbymode(string portname, int baudrate, ref int mode, ref byte[] settime, int timeout);
    }

    /// <summary>
    /// ディスプレイ動作設定値一括取得 動作インターフェース
    /// </summary>
    public interface IGetAllsetBehavior
    {
        bool getsetvalue(string portname, int baudrate, ref byte[] buffer, int timeout);
    }

    /// <summary>
    /// WELCOMEメッセージ表示モード取得 動作インターフェース
    /// </summary>
    public interface IGetWelcomeMessageType
    {
        bool getwelcomemessagetypevalue(string portname, int baudrate, ref int type, int timeout);
    }

    /// <summary>
    /// スタンバイ時LOGOの設定値取得 動作インターフェース
    /// </summary>
    public interface IGetStandbyLogoBehavior
    {
        bool getstandbylogovalue(string portname, int baudrate, ref int marqueetype, ref int start, ref int end, int timeout);
    }

    /// <summary>
    /// 文字列スクロール速度設定値取得 動作インターフェース
    /// </summary>
    public interface IGetScrollSpeedBehavior
    {
        bool getscrollspeed(string portname, int baudrate, ref int speedmode, int timeout);
    }

    /// <summary>
    /// MQ RESET動作 動作インターフェース
    /// </summary>
    public interface IResetBehavior
    {
        void resetdisplay(string portname, int baudrate);
    }

    /// <summary>
    /// MQ 表示データ消去 動作インターフェース
    /// </summary>
    public interface IClearScreenBehavior
    {
        void cleardisplay(string portname, int baudrate);
    }

    /// <summary>
    /// 文字列16進数文字列変換動作 動作インターフェース
    /// </summary>
    public interface IWelcomeStringConvertBehavior
    {
        byte[] converthex(int encodenum, string message);

        string convertstring(int encodenum, byte[] message);
    }

    /// <summary>
    /// 機種名、VID,PID設定値 動作インターフェース
    /// </summary>
    public interface ISetEEpromBehavior
    {
        bool setpidvalue(string portname, int baudrate, byte[] pidname);

        bool setvidvalue(string portname, int baudrate, byte[] vidname);
    }
}
