/*
 * Holds one PLC terminal's identity, link status, firmware details and device settings as public
 * fields, and turns them into SQL text for inserting, updating and deleting a table row. The
 * default constructor fills every field with a starting value and allocates fixed-size arrays. Set
 * and Clone copy all fields and give the target its own copies of the arrays, and Equals compares
 * field by field. All three SQL builders walk the fields in one fixed order and write each array
 * element as its own column. The table's columns and any column-name array passed in must
 * therefore follow that same order, with the key column holding Mac first.
 */
using System;

/// <summary>
/// PLC端末情報のデータ構造クラスです。
/// </summary>
namespace SQLITE_ACCESS
{
    /// <summary>
    /// PLC端末情報格納クラス
    /// 端末の接続情報等を保持するデータ構造を定義するのに使用する。
    /// </summary>
    public class SQLiteDataItemPLCTerminal : SQLiteDataItem
    {
        /// <summary>
        /// 接続状態：不明
        /// </summary>
        public const int MODE_NON = -1;
        /// <summary>
        /// 接続状態：M
        /// </summary>
        public const int MODE_MASTER = 1;
        /// <summary>
        /// 接続状態：T
        /// </summary>
        public const int MODE_TERMINAL = 2;
        /// <summary>
        /// 接続状態：rM
        /// </summary>
        public const int MODE_REPEATER_MASTER = 3;
        /// <summary>
        /// 接続状態：rT
        /// </summary>
        public const int MODE_REPEATER_TERMINAL = 4;

        /// <summary>
        /// リピータ状態：不明
        /// </summary>
        public const int REPEATER_ID_NON = -1;
        /// <summary>
        /// リピータ状態：親機or子機
        /// </summary>
        public const int REPEATER_ID_NOTREPEATER = 1;
        /// <summary>
        /// リピータ状態：リピータ機
        /// </summary>
        public const int REPEATER_ID_REPEATER = 2;

        /// <summary>
        /// マルチホップ設定値　OFF
        /// </summary>
        public const int MULTIHOP_FUNCTION_DISABLE = 0;
        /// <summary>
        /// マルチホップ設定値　ON
        /// </summary>
        public const int MULTIHOP_FUNCTION_ENABLE = 1;

        // ======================================== 変数定義 ========================================
        // PLC端末情報データ
        /// <summary>
        /// PLC MAC
        /// </summary>
        public string Mac;
        /// <summary>
        /// 形番
        /// </summary>
        public string SimpleName;
        /// <summary>
        /// 機器名称
        /// </summary>
        public string MachineName;
        /// <summary>
        /// グループ
        /// </summary>
        public int GroupID;
        /// <summary>
        /// 接続状態
        /// </summary>
        public int Mode;
        /// <summary>
        /// 送信速度
        /// </summary>
        public float TxSpeed;
        /// <summary>
        /// 受信速度
        /// </summary>
        public float RxSpeed;
        /// <summary>
        /// ホップ数
        /// </summary>
        public int Hop;
        /// <summary>
        /// 経路コスト
        /// </summary>
        public int RouteCost;
        /// <summary>
        /// アクティブ面 バージョン
        /// </summary>
        public string ActiveFirmVer;
        /// <summary>
        /// アクティブ面 日時
        /// </summary>
        public string ActiveFirmDateTime;
        /// <summary>
        /// プライマリ面 バージョン
        /// </summary>
        public string PrimaryFirmVer;
        /// <summary>
        /// プライマリ面 日時
        /// </summary>
        public string PrimaryFirmDateTime;
        /// <summary>
        /// セカンダリ面 バージョン
        /// </summary>
        public string SecondaryFirmVer;
        /// <summary>
        /// セカンダリ面 日時
        /// </summary>
        public string SecondaryFirmDateTime;
        /// <summary>
        /// アクティブ面 製品バージョン
        /// </summary>
        public string ActiveFirmProductVer;
        /// <summary>
        /// プライマリ面 製品バージョン
        /// </summary>
        public string PrimaryFirmProductVer;
        /// <summary>
        /// セカンダリ面 製品バージョン
        /// </summary>
        public string SecondaryFirmProductVer;
        /// <summary>
        /// ブートバージョン
        /// </summary>
        public string BootVer;
        /// <summary>
        /// e4object機能フラグ
        /// </summary>
        public int E4Function;
        /// <summary>
        /// マルチホップ機能フラグ
        /// </summary>
        public int MultihopFunction;
        /// <summary>
        /// IPスタック機能フラグ
        /// </summary>
        public int IPstackFunction;
        /// <summary>
        /// QuickStartup機能フラグ
        /// </summary>
        public int QuickStartupFunction;
        /// <summary>
        /// MhpEasy機能フラグ
        /// </summary>
        public int MhpEasyFunction;
        /// <summary>
        /// 送信MODE
        /// </summary>
        public int SendMode;
        /// <summary>
        /// 送信先設定
        /// </summary>
        public int SendType;
        /// <summary>
        /// 接続M
        /// </summary>
        public string MasterMac;
        /// <summary>
        /// リピータ判定
        /// </summary>
        public int RepeaterID;
        /// <summary>
        /// 送信確立率
        /// </summary>
        public int SuccessRate;
        /// <summary>
        /// 情報取得状態(0:取得済、1:5分以上前に取得済、2:未取得）
        /// </summary>
        public int IsGet;
        /// <summary>
        /// 管理コード（S/N）
        /// </summary>
        public string SerialNo;
        /// <summary>
        /// 命令セット区分 
        /// </summary>
        public int InstructionSet;
        /// <summary>
        /// VLAN機能フラグ
        /// </summary>
        public int VLanFunction;
        /// <summary>
        /// SSL機能フラグ
        /// </summary>
        public int SSLFunction;
        /// <summary>
        /// 署名機能フラグ
        /// </summary>
        public int SignatureFunction;
        /// <summary>
        /// リレー制限機能フラグ
        /// </summary>
        public int MacFilterFunction;
        /// <summary>
        /// CMSRバージョン
        /// </summary>
        public int CMSRversion;
        /// <summary>
        /// BCP Version（仕様不明につき保留）
        /// </summary>
        public int BCPversion;


        // 共通設定
        /// <summary>
        /// RBのIPアドレス
        /// </summary>
        public string IP;
        /// <summary>
        /// RBのサブネットマスク
        /// </summary>
        public string Mask;

        /// <summary>
        /// アンテナ測定レベル：レベル0
        /// </summary>
        public int PhyLv0;
        /// <summary>
        /// アンテナ測定レベル：レベル1
        /// </summary>
        public int PhyLv1;
        /// <summary>
        /// アンテナ測定レベル：レベル2
        /// </summary>
        public int PhyLv2;
        /// <summary>
        /// アンテナ測定レベル：レベル3
        /// </summary>
        public int PhyLv3;

        /// <summary>
        /// 送信幅設定テーブル：レベル0
        /// </summary>
        public int PlcSendLv0;
        /// <summary>
        /// 送信幅設定テーブル：レベル1
        /// </summary>
        public int PlcSendLv1;
        /// <summary>
        /// 送信幅設定テーブル：レベル2
        /// </summary>
        public int PlcSendLv2;
        /// <summary>
        /// 送信幅設定テーブル：レベル3
        /// </summary>
        public int PlcSendLv3;

        /// <summary>
        /// 親機からのBcFrame送信タイミング
        /// </summary>
        public int FrameSendType;
        /// <summary>
        /// PLC端末選局中でのビーコンフレーム受信時に即座に端末登録を行なうか判定する
        /// </summary>
        public int RegistType;
        /// <summary>
        /// 繰り返し動作周期周期
        /// </summary>
        public int LoopCycle;
        /// <summary>
        /// リセットフラグ(0:通常動作、1:強制リセット)
        /// </summary>
        public int EnableReset;
        /// <summary>
        /// ヘルスタイン動作の周期
        /// </summary>
        public int HealthTime;
        /// <summary>
        /// PLC/WLANログ出力機能
        /// </summary>
        public int EnableNetLog;
        /// <summary>
        /// SERIAL系の当社LED制御機能
        /// </summary>
        public int EnableSerLED;

        /// <summary>
        /// IPv6用　IPv6
        /// </summary>
        public int[] IPv6;
        /// <summary>
        /// IPv4定義（0：static、1：DHCP）
        /// </summary>
        public int EnableIPv4_DHCP;
        /// <summary>
        /// IPv4用　IPアドレス
        /// </summary>
        public string IPv4_IPAddress;
        /// <summary>
        /// IPv4用　SubNetMask
        /// </summary>
        public string IPv4_SubNetMask;
        /// <summary>
        /// IPv4用　DefaultGW
        /// </summary>
        public string IPv4_DefaultGW;
        /// <summary>
        /// IPv4用　PrimaryDNS
        /// </summary>
        public string IPv4_PrimaryDNS;
        /// <summary>
        /// IPv4用　SecondaryDNS
        /// </summary>
        public string IPv4_SecondaryDNS;

        /// <summary>
        /// VLAN（EthIf）用　EnableTag
        /// </summary>
        public int VlanEnabled;
        /// <summary>
        /// （EthIf）用　PortMode
        /// </summary>
        public int PortMode;
        /// <summary>
        /// （EthIf）用　PriorityCodePoint
        /// </summary>
        public int[] PriorityCodePoint;
        /// <summary>
        /// （EthIf）用　VlanId
        /// </summary>
        public int[] VlanId;
        /// <summary>
        /// （EthIf）用　NativeVlanId
        /// </summary>
        public int NativeVlanId;


        /// <summary>
        ///  リレー制限機能：リレー制限モード(デフォルト:OFF）
        /// </summary>
        public int MacFilterMode;
        /// <summary>
        /// リレー制限機能：MACアドレス指定フィルタ
        /// </summary>
        public string[] MacFilterAddr;


        /// <summary>
        /// （SERIAL）用　Baud
        /// </summary>
        public int Baud;
        /// <summary>
        /// （SERIAL）用　BitLength
        /// </summary>
        public int BitLength;
        /// <summary>
        /// （SERIAL）用　Parity
        /// </summary>
        public int Parity;
        /// <summary>
        /// （SERIAL）用　StopBit
        /// </summary>
        public int StopBit;
        /// <summary>
        /// （SERIAL）用　ProtocolType
        /// </summary>
        public int ProtocolType;
        /// <summary>
        /// （SERIAL）用　SilentTimeout
        /// </summary>
        public int SilentTimeout;
        /// <summary>
        /// （SERIAL）用　SilentTimeoutUnit
        /// </summary>
        public int SilentTimeoutUnit;
        /// <summary>
        /// （SERIAL）用　StartChar
        /// </summary>
        public string StartChar;
        /// <summary>
        /// （SERIAL）用　StopChar
        /// </summary>
        public string StopChar;
        /// <summary>
        /// （SERIAL）用　StartCharLen
        /// </summary>
        public int StartCharLen;
        /// <summary>
        /// （SERIAL）用　StopCharLen
        /// </summary>
        public int StopCharLen;
        /// <summary>
        /// （SERIAL）用　Offset
        /// </summary>
        public int Offset;

        /// <summary>
        ///  親機総括（IPStackなし版）設定 PLC-RF-RS485接続コネクタアドレス情報用　IsMaster
        /// </summary>
        public int IsMaster;
        /// <summary>
        /// （SERIAL）用　POST MACアドレス（親機総括設定）
        /// </summary>
        public string PostMacAddr;
        /// <summary>
        /// （SERIAL）用　ETH MACアドレス（親機総括設定）
        /// </summary>
        public string EthMacAddr;
        /// <summary>
        /// （SERIAL）用　総括データ解析機能フラグ
        /// </summary>
        public int EnableAnalysis;
        /// <summary>
        /// （SERIAL）用　SRCアドレスオフセット
        /// </summary>
        public int SrcAddrOfst;
        /// <summary>
        /// （SERIAL）用　SRCアドレス長
        /// </summary>
        public int SrcAddrLen;
        /// <summary>
        /// （SERIAL）用　DSTアドレスオフセット
        /// </summary>
        public int DstAddrOfst;

        /// <summary>
        /// （SERIAL）用　RS485優先度フラグ
        /// </summary>
        public int RS485Priority;


        /// <summary>
        ///  マルチホップ制御関連用　Helloスロット間隔
        /// </summary>
        public int HelloInterval;

        ///  Toポロジ通知スロットフレーム間隔
        ///  親機、rM/子機、rT
        public int TopologyReportInterval;
        /// <summary>
        /// 経路情報有効時間
        /// </summary>
        public int RouteValidCount;
        /// <summary>
        ///  Hello間隔コントロールの比率
        /// </summary>
        public int SlowModeRatio;
        /// <summary>
        /// Hello最大連続受信数
        /// </summary>
        public int HelloMaxCount;
        /// <summary>
        ///  リンク品質算出Alpha値
        /// </summary>
        public int LinkRawcostAlpha;
        /// <summary>
        ///  経路コスト算出Alpha値
        /// </summary>
        public int RouteCostAlpha;
        /// <summary>
        /// Link状態遷移Notified方向優位度
        /// </summary>
        public int LinkNotifiedAdvantage;
        /// <summary>
        ///  link状態遷移に対する最大リンク数
        /// </summary>
        public int Link2WayAdvantage;
        /// <summary>
        /// リンク品質ペナルティ値
        /// </summary>
        public int LinkRawcostPenalty;
        /// <summary>
        ///  リンク品質Notified方向閾値
        /// </summary>
        public int LinkRawcostNotifiedThreshold;
        /// <summary>
        /// リンク品質低閾値
        /// </summary>
        public int LinkRawcostLowerThreshold;
        /// <summary>
        /// リンク品質高閾値
        /// </summary>
        public string LinkupperHighPriority;
        /// <summary>
        /// マルチホップ動作中一斉同報UC通信フレームMax再送回数
        /// </summary>
        public int MaxUCSendCount;
        /// <summary>
        /// fl広報制御一時待機スロット数
        /// </summary>
        public int FLWaitSlotnum;
        /// <summary>
        /// マルチホップ動作中一斉同報フレームリレー制御の制御方式選択
        /// </summary>
        public int Uc_Seq_Mode;
        /// <summary>
        /// マルチホップ動作中一斉同報フレームリレー制御の制御方式選択
        /// </summary>
        public int Fl_Seq_Mode;
        /// <summary>
        /// 一斉報通信のリレー限界値
        /// </summary>
        public int Max_Fl_Relay_Num;
        /// <summary>
        /// LQの送受信状態
        /// </summary>
        public int LinkRawCostHighPriorityValid;
        /// <summary>
        /// LQの送受信状態
        /// </summary>
        public int LinkRawCostHighPriorityInvalid;
        /// <summary>
        /// 端末通信許可
        /// </summary>
        public int TermComEnabled;
        /// <summary>
        /// 基本通信LQの送受信状態
        /// </summary>
        public int LinkRawCostNeighborValid;
        /// <summary>
        /// 基本通信LQの送受信状態
        /// </summary>
        public int LinkRawCostNeighborInvalid;
        /// <summary>
        /// 基本通信LQの送受信状態[E0B]
        /// </summary>
        public int LinkRawCostRouteErrThreshold;
        /// <summary>
        /// 端末情報の判別方法
        /// </summary>
        public int TermLimitFunc;
        /// <summary>
        /// 端末情報の判別方法
        /// </summary>
        public int MstLimitFunc;
        /// <summary>
        /// PLC側 MAC
        /// </summary>
        public string PlcMacAddr;

        /// <summary>
        /// ユニキャスト制御ビーコン送信リトライ回数
        /// </summary>
        public int CtrlRetry;
        /// <summary>
        /// ユニキャストデータビーコン送信リトライ回数
        /// </summary>
        public int DataRetry;
        /// <summary>
        /// ビーコンのリトライ不要化判定端末台数
        /// </summary>
        public int DofRetry;
        /// <summary>
        /// ユニキャスト制御ビーコン送信有効期間
        /// </summary>
        public ulong CtrlLifeTime;
        /// <summary>
        /// ユニキャストデータビーコン送信有効期間
        /// </summary>
        public ulong DataLifeTime;
        /// <summary>
        /// RTSStock保持期間
        /// </summary>
        public ulong DataKeepTime;

        /// <summary>
        /// 再送/再送間隔制御方式切替フラグ
        /// </summary>
        public int CEFunctionSet;
        /// <summary>
        /// 再送間隔制御機能のレベル判定値変動周期
        /// </summary>
        public int VariantIntervalSet;
        /// <summary>
        /// デフォルトWERA無効化設定
        /// </summary>
        public int WERRFunctionSet;
        /// <summary>
        /// 上記スレッド値を承認、決定した設定値
        /// </summary>
        public int CEFlgWerr;
        /// <summary>
        /// 調整閾値
        /// </summary>
        public decimal AdjustThresh;
        /// <summary>
        /// 判定周期
        /// </summary>
        public int CEInterval;
        /// <summary>
        /// 応答時間を記憶する時間上限
        /// </summary>
        public int TmAgingTime;
        /// <summary>
        /// １回の調整で再送回数を切り替える誤り率
        /// </summary>
        public int CERetryTrigger;
        /// <summary>
        /// 最大-FCINR判定値
        /// </summary>
        public int FCINRRetryTrigger;
        /// <summary>
        /// 劣化判定値
        /// </summary>
        public int[,] Thresh;

        //クアトロ独自機能
        /// <summary>
        /// クアトロ認証固定待ち時間比率
        /// </summary>
        public int Auth_fixWaitTimeRatio;
        /// <summary>
        /// クアトロ認証ランダム待ち時間比率
        /// </summary>
        public int Auth_randomWaitTimeRatio;
        /// <summary>
        /// クアトロ認証リトライ待ち時間比率
        /// </summary>
        public int Auth_retryWaitTimeRatio;
        /// <summary>
        /// クアトロ認証スロット幅
        /// </summary>
        public int Auth_waitTimeSlotWidth;
        /// <summary>
        /// クアトロ認証タイムアウト
        /// </summary>
        public int Auth_Timeout;
        /// <summary>
        /// クアトロ周波数設定
        /// </summary>
        public int QuatroAfeClk;
        /// <summary>
        /// クアトロ分割設定
        /// </summary>
        public int QuatroDivNum;
        /// <summary>
        /// クアトロ対向チャンネル設定
        /// </summary>
        public int QuatroChNum;
        /// <summary>
        /// クアトロ長距離モード設定
        /// </summary>
        public int QuatroLongRangeMode;
        /// <summary>
        /// クアトロPLC変調周波数減湿
        /// </summary>
        public int QuatroPlcClkSel;

        // 新基本通信
        /// <summary>
        /// 新基本通信機能
        /// </summary>
        public int BCconFlg;
        /// <summary>
        /// 新基本通信連結集合台数
        /// </summary>
        public int BCconMaxconNum;
        /// <summary>
        /// 新基本通信連結要求待機時間
        /// </summary>
        public uint BCconWaitLimit;
        /// <summary>
        /// 新基本通信 優先度設定値
        /// </summary>
        public int BCpriority;
        /// <summary>
        /// 新基本通信 FL待機時間
        /// </summary>
        public uint BCconFLWaitLimit;
        /// <summary>
        /// 新基本通信 連結要確認 -> 連結要返信間の 応答時間
        /// </summary>
        public uint BCconENQWaitLimit;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SQLiteDataItemPLCTerminal()
        {
            // Starting values for a terminal that has not been read yet. Most text fields start
            // empty, and many numeric fields start at -1, the same value MODE_NON and
            // REPEATER_ID_NON use. A few settings start at concrete non-negative numbers. Equals,
            // Set and the SQL builders read every array field without a null check, so the arrays
            // allocated here give each new object non-null arrays of the expected lengths.
            Mac = "";
            SimpleName = "";
            MachineName = "";
            // GroupID and Mode both start at -1. With Mode at MODE_NON, IsMasterMode and
            // IsTerminalMode both return false until a real mode is stored.
            GroupID = -1;
            Mode = MODE_NON;
            // The speeds are floats starting at -1. The SQL builders format them with one decimal
            // place, so with a period decimal separator this default is written as the quoted text
            // '-1.0'.
            TxSpeed = -1;
            RxSpeed = -1;
            // Hop and RouteCost start at 0 rather than -1, so a fresh object and one that reported
            // zero hops and zero cost are equal under Equals and produce the same SQL for these
            // two columns.
            Hop = 0;
            RouteCost = 0;
            ActiveFirmVer = "";
            ActiveFirmDateTime = "";
            PrimaryFirmVer = "";
            PrimaryFirmDateTime = "";
            SecondaryFirmVer = "";
            SecondaryFirmDateTime = "";
            ActiveFirmProductVer = "";
            PrimaryFirmProductVer = "";
            SecondaryFirmProductVer = "";
            BootVer = "";
            // Capability flags start at -1, not 0. Equals can then tell an object whose flags were
            // never filled apart from one whose flags were stored as 0. The SQL text writes the -1
            // as it stands.
            E4Function = -1;
            MultihopFunction = -1;
            IPstackFunction = -1;
            QuickStartupFunction = -1;
            MhpEasyFunction = -1;
            SendMode = -1;
            SendType = -1;
            MasterMac = "";
            // REPEATER_ID_NON is -1, so IsRepeater returns false for a fresh object. It also
            // returns false for REPEATER_ID_NOTREPEATER; only REPEATER_ID_REPEATER (2) makes it
            // true.
            RepeaterID = REPEATER_ID_NON;
            SuccessRate = -1;
            // IsGet starts at 0 and InstructionSet starts at 0, unlike the neighbouring capability
            // flags, which start at -1.
            IsGet = 0;
            SerialNo = "";
            InstructionSet = 0;
            VLanFunction = -1;
            SSLFunction = -1;
            SignatureFunction = -1;
            MacFilterFunction = -1;
            CMSRversion = -1;
            // The hex literal 0x01 is just the int 1, and ToString writes it as 1 in every SQL
            // builder.
            BCPversion = 0x01;
            IP = "";
            Mask = "";
            // The four levels start at the ascending values 0, 5, 16 and 45. Each is copied,
            // compared and written as its own numeric column, so adding a fifth level means
            // changing Set, Clone, Equals and all three SQL builders together.
            PhyLv0 = 0;
            PhyLv1 = 5;
            PhyLv2 = 16;
            PhyLv3 = 45;

            // All four send-width levels start at 0.
            PlcSendLv0 = 0;
            PlcSendLv1 = 0;
            PlcSendLv2 = 0;
            PlcSendLv3 = 0;

            // FrameSendType and RegistType both start at 2 and LoopCycle at 10. The reset, health,
            // log and LED settings that follow start at 0.
            FrameSendType = 2;
            RegistType = 2;
            LoopCycle = 10;
            EnableReset = 0;
            HealthTime = 0;
            EnableNetLog = 0;
            EnableSerLED = 0;

            // Eight zeros. The SQL builders write one column per element using IPv6.Length, so the
            // array length decides how many columns this part takes. An object whose IPv6 array
            // has a different length shifts every later column.
            IPv6 = new int[8];
            EnableIPv4_DHCP = 0;
            IPv4_IPAddress = "";
            IPv4_SubNetMask = "";
            IPv4_DefaultGW = "";
            IPv4_PrimaryDNS = "";
            IPv4_SecondaryDNS = "";

            VlanEnabled = 0;
            // 0xFF is the int 255, which is the number the SQL text carries for PortMode.
            PortMode = 0xFF;
            // Eight zeros. The SQL loops run over VlanId.Length but also index PriorityCodePoint
            // with the same i. The two arrays must stay the same length, or the loops go past the
            // end of PriorityCodePoint.
            PriorityCodePoint = new int[8];
            // Each of the eight VLAN ids starts at 15. In the SQL text they alternate with
            // PriorityCodePoint: PCP[0], VlanId[0], PCP[1], VlanId[1], and so on, which makes 16
            // columns for the defaults.
            VlanId = new int[] { 15, 15, 15, 15, 15, 15, 15, 15 };
            NativeVlanId = 1;

            //  リレー制限機能：リレー制限モード(デフォルト:OFF）
            MacFilterMode = -1;

            // Thirty-two filter entries, each set to the all-ones broadcast MAC text. Each entry
            // becomes its own quoted, escaped column in the SQL. Changing the count changes the
            // column layout for every field written after the filter list.
            MacFilterAddr = new string[]
            {
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff",
                "ff:ff:ff:ff:ff:ff"
            };
            // Serial defaults: Baud starts at 9 and BitLength at 1, and the parity, stop bit,
            // protocol and timeout fields start at 0. These are stored numbers, not literal baud
            // rates or bit counts.
            Baud = 9;
            BitLength = 1;
            Parity = 0;
            StopBit = 0;
            ProtocolType = 0;
            SilentTimeout = 0;
            SilentTimeoutUnit = 0;
            // The start and stop characters start empty and are written as '' in the SQL. Their
            // lengths are separate int fields, and nothing here keeps a length in step with its
            // string.
            StartChar = "";
            StopChar = "";
            StartCharLen = 0;
            StopCharLen = 0;
            Offset = 0;

            IsMaster = 0;
            PostMacAddr = "";
            EthMacAddr = "";
            EnableAnalysis = 0;
            SrcAddrOfst = 0;
            // SrcAddrLen starts at 1 while both offsets start at 0.
            SrcAddrLen = 1;
            DstAddrOfst = 0;
            // RS485Priority starts at 255, the largest value one unsigned byte can hold, and is
            // written as 255.
            RS485Priority = 255;

            // The multihop tuning values all start at -1, so a fresh object writes -1 for each of
            // them.
            HelloInterval = -1;
            TopologyReportInterval = -1;
            RouteValidCount = -1;
            SlowModeRatio = -1;
            HelloMaxCount = -1;
            LinkRawcostAlpha = -1;
            RouteCostAlpha = -1;
            LinkNotifiedAdvantage = -1;
            Link2WayAdvantage = -1;
            LinkRawcostPenalty = -1;
            LinkRawcostNotifiedThreshold = -1;
            LinkRawcostLowerThreshold = -1;
            // LinkupperHighPriority is a string despite its threshold-like name. It starts empty,
            // and the SQL builders write it quoted and escaped rather than as a bare number.
            LinkupperHighPriority = "";
            MaxUCSendCount = -1;
            FLWaitSlotnum = -1;
            Uc_Seq_Mode = -1;
            Fl_Seq_Mode = -1;
            Max_Fl_Relay_Num = -1;
            LinkRawCostHighPriorityValid = -1;
            LinkRawCostHighPriorityInvalid = -1;
            TermComEnabled = -1;
            LinkRawCostNeighborValid = -1;
            LinkRawCostNeighborInvalid = -1;
            LinkRawCostRouteErrThreshold = -1;
            // The two limit functions start at 0 rather than -1, and PlcMacAddr starts empty.
            TermLimitFunc = 0;
            MstLimitFunc = 0;
            PlcMacAddr = "";

            // The three retry counts start at -1. The SQL builders write them as signed numbers.
            CtrlRetry = -1;
            DataRetry = -1;
            DofRetry = -1;
            // 0xFFFFFFFFFFUL has its lowest 40 bits set, which is 1099511627775 as an unsigned
            // long. ToString writes that decimal value, so all three lifetimes appear as
            // 1099511627775 in the SQL text.
            CtrlLifeTime = 0xFFFFFFFFFFUL;
            DataLifeTime = 0xFFFFFFFFFFUL;
            DataKeepTime = 0xFFFFFFFFFFUL;

            // The three set flags start at 0, and the CE values after AdjustThresh start at -1.
            CEFunctionSet = 0;
            VariantIntervalSet = 0;
            WERRFunctionSet = 0;
            CEFlgWerr = -1;
            // AdjustThresh is a decimal. The integer 65535 converts to decimal exactly, and
            // ToString writes it as 65535 with no fraction digits.
            AdjustThresh = 65535;
            CEInterval = -1;
            TmAgingTime = -1;
            CERetryTrigger = -1;
            FCINRRetryTrigger = -1;
            // A 12-by-6 table holding 72 ints. The SQL builders walk it with foreach, which visits
            // a rectangular array row by row: the first seven values written are 144, 120, 97, 73,
            // 46, 38 and then 94 from the second row. The table therefore takes 72 consecutive
            // columns.
            Thresh = new int[12, 6]{ { 144, 120, 97, 73, 46, 38 },
                                     {  94,  74, 54, 34, 12,  4 },
                                     { 108,  86, 65, 43, 19, 11 },
                                     { 114,  92, 71, 48, 23, 15 },
                                     { 119,  97, 74, 52, 27, 19 },
                                     { 121,  99, 77, 54, 28, 20 },
                                     { 124, 102, 79, 56, 30, 22 },
                                     { 127, 104, 81, 58, 32, 24 },
                                     {  86,  68, 49, 31, 10,  2 },
                                     {  99,  80, 59, 40, 16,  8 },
                                     { 106,  86, 66, 45, 21, 13 },
                                     { 111,  91, 70, 48, 24, 16 } };

            //クアトロ独自機能
            Auth_fixWaitTimeRatio = -1;
            // The authentication ratios, slot width and timeout start at -1, like the earlier
            // unset fields.
            Auth_randomWaitTimeRatio = -1;
            Auth_retryWaitTimeRatio = -1;
            Auth_waitTimeSlotWidth = -1;
            Auth_Timeout = -1;
            // QuatroDivNum and QuatroChNum start at 1, and the clock, long-range and clock-select
            // settings start at 0.
            QuatroAfeClk = 0;
            QuatroDivNum = 1;
            QuatroChNum = 1;
            QuatroLongRangeMode = 0;
            QuatroPlcClkSel = 0;

            // BCconFlg, BCconMaxconNum and BCpriority are ints starting at -1, while the three
            // wait limits are uints.
            BCconFlg = -1;
            BCconMaxconNum = -1;
            // uint.MaxValue is 4294967295. An unsigned field cannot hold -1, so the largest value
            // is used as the starting value for the three wait limits, and the SQL writes that
            // number.
            BCconWaitLimit = uint.MaxValue;
            BCpriority = -1;
            BCconFLWaitLimit = uint.MaxValue;
            BCconENQWaitLimit = uint.MaxValue;
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="obj">複写元オブジェクト</param>
        public SQLiteDataItemPLCTerminal(SQLiteDataItemPLCTerminal obj)
        {
            // Builds the copy by calling Set only, without first running the default constructor's
            // assignments. This works because Set assigns each field declared in this class. A
            // field added later but left out of Set would keep the C# default (null, 0) in copies.
            // obj must not be null.
            Set(obj);
        }

        /// <summary>
        /// 引数の値をメンバ変数に設定します。
        /// </summary>
        /// <param name="obj">複写元オブジェクト</param>
        public void Set(SQLiteDataItemPLCTerminal obj)
        {
            // Overwrites this object's fields with obj's in declaration order. Value fields and
            // strings are copied directly; strings are immutable, so the two objects can share
            // them without either changing the other. obj and each of its array fields must be
            // non-null, because the array fields are cloned.
            Mac = obj.Mac;
            SimpleName = obj.SimpleName;
            MachineName = obj.MachineName;
            GroupID = obj.GroupID;
            Mode = obj.Mode;
            // Float values are copied bit for bit, so Equals afterwards sees the speeds as equal.
            TxSpeed = obj.TxSpeed;
            RxSpeed = obj.RxSpeed;
            Hop = obj.Hop;
            RouteCost = obj.RouteCost;
            ActiveFirmVer = obj.ActiveFirmVer;
            ActiveFirmDateTime = obj.ActiveFirmDateTime;
            PrimaryFirmVer = obj.PrimaryFirmVer;
            PrimaryFirmDateTime = obj.PrimaryFirmDateTime;
            SecondaryFirmVer = obj.SecondaryFirmVer;
            SecondaryFirmDateTime = obj.SecondaryFirmDateTime;
            ActiveFirmProductVer = obj.ActiveFirmProductVer;
            PrimaryFirmProductVer = obj.PrimaryFirmProductVer;
            SecondaryFirmProductVer = obj.SecondaryFirmProductVer;
            BootVer = obj.BootVer;
            E4Function = obj.E4Function;
            MultihopFunction = obj.MultihopFunction;
            IPstackFunction = obj.IPstackFunction;
            QuickStartupFunction = obj.QuickStartupFunction;
            MhpEasyFunction = obj.MhpEasyFunction;
            SendMode = obj.SendMode;
            SendType = obj.SendType;
            MasterMac = obj.MasterMac;
            RepeaterID = obj.RepeaterID;
            SuccessRate = obj.SuccessRate;
            IsGet = obj.IsGet;
            SerialNo = obj.SerialNo;
            InstructionSet = obj.InstructionSet;
            VLanFunction = obj.VLanFunction;
            SSLFunction = obj.SSLFunction;
            SignatureFunction = obj.SignatureFunction;
            MacFilterFunction = obj.MacFilterFunction;
            CMSRversion = obj.CMSRversion;
            BCPversion = obj.BCPversion;
            IP = obj.IP;
            Mask = obj.Mask;
            PhyLv0 = obj.PhyLv0;
            PhyLv1 = obj.PhyLv1;
            PhyLv2 = obj.PhyLv2;
            PhyLv3 = obj.PhyLv3;

            PlcSendLv0 = obj.PlcSendLv0;
            PlcSendLv1 = obj.PlcSendLv1;
            PlcSendLv2 = obj.PlcSendLv2;
            PlcSendLv3 = obj.PlcSendLv3;

            FrameSendType = obj.FrameSendType;
            RegistType = obj.RegistType;
            LoopCycle = obj.LoopCycle;
            EnableReset = obj.EnableReset;
            HealthTime = obj.HealthTime;
            EnableNetLog = obj.EnableNetLog;
            EnableSerLED = obj.EnableSerLED;

            // Array.Clone makes a new array with the same elements. The copy then owns its own
            // IPv6 buffer, and later writes to one object's elements do not show up in the other.
            // The new array's length is obj's length, not the default eight.
            IPv6 = (int[])obj.IPv6.Clone();
            EnableIPv4_DHCP = obj.EnableIPv4_DHCP;
            IPv4_IPAddress = obj.IPv4_IPAddress;
            IPv4_SubNetMask = obj.IPv4_SubNetMask;
            IPv4_DefaultGW = obj.IPv4_DefaultGW;
            IPv4_PrimaryDNS = obj.IPv4_PrimaryDNS;
            IPv4_SecondaryDNS = obj.IPv4_SecondaryDNS;

            VlanEnabled = obj.VlanEnabled;
            PortMode = obj.PortMode;
            // PriorityCodePoint and VlanId are cloned separately. The copy only keeps the
            // equal-length pairing that the SQL loops need if obj already had it.
            PriorityCodePoint = (int[])obj.PriorityCodePoint.Clone();
            VlanId = (int[])obj.VlanId.Clone();
            NativeVlanId = obj.NativeVlanId;

            //  リレー制限機能：リレー制限モード(デフォルト:OFF）
            MacFilterMode = obj.MacFilterMode;
            // A string[] clone is shallow, but the elements are immutable strings, so the copy is
            // independent in practice. Replacing an entry in one array leaves the other unchanged.
            MacFilterAddr = (string[])obj.MacFilterAddr.Clone();

            Baud = obj.Baud;
            BitLength = obj.BitLength;
            Parity = obj.Parity;
            StopBit = obj.StopBit;
            ProtocolType = obj.ProtocolType;
            SilentTimeout = obj.SilentTimeout;
            SilentTimeoutUnit = obj.SilentTimeoutUnit;
            StartChar = obj.StartChar;
            StopChar = obj.StopChar;
            StartCharLen = obj.StartCharLen;
            StopCharLen = obj.StopCharLen;
            Offset = obj.Offset;

            IsMaster = obj.IsMaster;
            PostMacAddr = obj.PostMacAddr;
            EthMacAddr = obj.EthMacAddr;
            EnableAnalysis = obj.EnableAnalysis;
            SrcAddrOfst = obj.SrcAddrOfst;
            SrcAddrLen = obj.SrcAddrLen;
            DstAddrOfst = obj.DstAddrOfst;
            RS485Priority = obj.RS485Priority;


            HelloInterval = obj.HelloInterval;
            TopologyReportInterval = obj.TopologyReportInterval;
            RouteValidCount = obj.RouteValidCount;
            SlowModeRatio = obj.SlowModeRatio;
            HelloMaxCount = obj.HelloMaxCount;
            LinkRawcostAlpha = obj.LinkRawcostAlpha;
            RouteCostAlpha = obj.RouteCostAlpha;
            LinkNotifiedAdvantage = obj.LinkNotifiedAdvantage;
            Link2WayAdvantage = obj.Link2WayAdvantage;
            LinkRawcostPenalty = obj.LinkRawcostPenalty;
            LinkRawcostNotifiedThreshold = obj.LinkRawcostNotifiedThreshold;
            LinkRawcostLowerThreshold = obj.LinkRawcostLowerThreshold;
            LinkupperHighPriority = obj.LinkupperHighPriority;
            MaxUCSendCount = obj.MaxUCSendCount;
            FLWaitSlotnum = obj.FLWaitSlotnum;
            Uc_Seq_Mode = obj.Uc_Seq_Mode;
            Fl_Seq_Mode = obj.Fl_Seq_Mode;
            Max_Fl_Relay_Num = obj.Max_Fl_Relay_Num;
            LinkRawCostHighPriorityValid = obj.LinkRawCostHighPriorityValid;
            LinkRawCostHighPriorityInvalid = obj.LinkRawCostHighPriorityInvalid;
            TermComEnabled = obj.TermComEnabled;
            LinkRawCostNeighborValid = obj.LinkRawCostNeighborValid;
            LinkRawCostNeighborInvalid = obj.LinkRawCostNeighborInvalid;
            LinkRawCostRouteErrThreshold = obj.LinkRawCostRouteErrThreshold;
            TermLimitFunc = obj.TermLimitFunc;
            MstLimitFunc = obj.MstLimitFunc;
            PlcMacAddr = obj.PlcMacAddr;

            CtrlRetry = obj.CtrlRetry;
            DataRetry = obj.DataRetry;
            DofRetry = obj.DofRetry;
            CtrlLifeTime = obj.CtrlLifeTime;
            DataLifeTime = obj.DataLifeTime;
            DataKeepTime = obj.DataKeepTime;

            CEFunctionSet = obj.CEFunctionSet;
            VariantIntervalSet = obj.VariantIntervalSet;
            WERRFunctionSet = obj.WERRFunctionSet;
            CEFlgWerr = obj.CEFlgWerr;
            AdjustThresh = obj.AdjustThresh;
            CEInterval = obj.CEInterval;
            TmAgingTime = obj.TmAgingTime;
            CERetryTrigger = obj.CERetryTrigger;
            FCINRRetryTrigger = obj.FCINRRetryTrigger;
            // Cloning a rectangular array keeps both dimensions, so the copy is 12 by 6 whenever
            // obj's table is.
            Thresh = (int[,])obj.Thresh.Clone();

            //クアトロ独自機能
            Auth_fixWaitTimeRatio = obj.Auth_fixWaitTimeRatio;
            Auth_randomWaitTimeRatio = obj.Auth_randomWaitTimeRatio;
            Auth_retryWaitTimeRatio = obj.Auth_retryWaitTimeRatio;
            Auth_waitTimeSlotWidth = obj.Auth_waitTimeSlotWidth;
            Auth_Timeout = obj.Auth_Timeout;
            QuatroAfeClk = obj.QuatroAfeClk;
            QuatroDivNum = obj.QuatroDivNum;
            QuatroChNum = obj.QuatroChNum;
            QuatroLongRangeMode = obj.QuatroLongRangeMode;
            QuatroPlcClkSel = obj.QuatroPlcClkSel;

            // The last group is copied like the rest, which ends the field list. Keep this list in
            // the same order as the declarations and the SQL builders so a missing field is easy
            // to spot.
            BCconFlg = obj.BCconFlg;
            BCconMaxconNum = obj.BCconMaxconNum;
            BCconWaitLimit = obj.BCconWaitLimit;
            BCpriority = obj.BCpriority;
            BCconFLWaitLimit = obj.BCconFLWaitLimit;
            BCconENQWaitLimit = obj.BCconENQWaitLimit;
        }

        /// <summary>
        /// PLC端末情報のクローンを作成します。
        /// </summary>
        /// <returns>PLC端末情報のクローンのオブジェクト</returns>
        public SQLiteDataItemPLCTerminal Clone()
        {
            // Starts from a default-constructed object and then overwrites every field. The
            // default arrays allocated by the constructor are immediately replaced by clones of
            // this object's arrays. The result is equal to this object under Equals and shares no
            // array with it.
            SQLiteDataItemPLCTerminal obj = new SQLiteDataItemPLCTerminal();
            obj.Mac = Mac;
            obj.SimpleName = SimpleName;
            obj.MachineName = MachineName;
            obj.GroupID = GroupID;
            obj.Mode = Mode;
            // Speeds, counters and flags are value types, so assigning them copies the value.
            obj.TxSpeed = TxSpeed;
            obj.RxSpeed = RxSpeed;
            obj.Hop = Hop;
            obj.RouteCost = RouteCost;
            obj.ActiveFirmVer = ActiveFirmVer;
            obj.ActiveFirmDateTime = ActiveFirmDateTime;
            obj.PrimaryFirmVer = PrimaryFirmVer;
            obj.PrimaryFirmDateTime = PrimaryFirmDateTime;
            obj.SecondaryFirmVer = SecondaryFirmVer;
            obj.SecondaryFirmDateTime = SecondaryFirmDateTime;
            obj.ActiveFirmProductVer = ActiveFirmProductVer;
            obj.PrimaryFirmProductVer = PrimaryFirmProductVer;
            obj.SecondaryFirmProductVer = SecondaryFirmProductVer;
            obj.BootVer = BootVer;
            obj.E4Function = E4Function;
            obj.MultihopFunction = MultihopFunction;
            obj.IPstackFunction = IPstackFunction;
            obj.QuickStartupFunction = QuickStartupFunction;
            obj.MhpEasyFunction = MhpEasyFunction;
            obj.SendMode = SendMode;
            obj.SendType = SendType;
            obj.MasterMac = MasterMac;
            obj.RepeaterID = RepeaterID;
            obj.SuccessRate = SuccessRate;
            obj.IsGet = IsGet;
            obj.SerialNo = SerialNo;
            obj.InstructionSet = InstructionSet;
            obj.VLanFunction = VLanFunction;
            obj.SSLFunction = SSLFunction;
            obj.SignatureFunction = SignatureFunction;
            obj.MacFilterFunction = MacFilterFunction;
            obj.CMSRversion = CMSRversion;
            obj.BCPversion = BCPversion;
            obj.IP = IP;
            obj.Mask = Mask;
            obj.PhyLv0 = PhyLv0;
            obj.PhyLv1 = PhyLv1;
            obj.PhyLv2 = PhyLv2;
            obj.PhyLv3 = PhyLv3;

            obj.PlcSendLv0 = PlcSendLv0;
            obj.PlcSendLv1 = PlcSendLv1;
            obj.PlcSendLv2 = PlcSendLv2;
            obj.PlcSendLv3 = PlcSendLv3;

            obj.FrameSendType = FrameSendType;
            obj.RegistType = RegistType;
            obj.LoopCycle = LoopCycle;
            obj.EnableReset = EnableReset;
            obj.HealthTime = HealthTime;
            obj.EnableNetLog = EnableNetLog;
            obj.EnableSerLED = EnableSerLED;

            // The clone's IPv6 array is a fresh copy with this object's length, replacing the
            // eight-element array the constructor just made.
            obj.IPv6 = (int[])IPv6.Clone();
            obj.EnableIPv4_DHCP = EnableIPv4_DHCP;
            obj.IPv4_IPAddress = IPv4_IPAddress;
            obj.IPv4_SubNetMask = IPv4_SubNetMask;
            obj.IPv4_DefaultGW = IPv4_DefaultGW;
            obj.IPv4_PrimaryDNS = IPv4_PrimaryDNS;
            obj.IPv4_SecondaryDNS = IPv4_SecondaryDNS;

            obj.VlanEnabled = VlanEnabled;
            obj.PortMode = PortMode;
            // Both VLAN arrays are cloned, so the clone keeps whatever length pairing this object
            // has.
            obj.PriorityCodePoint = (int[])PriorityCodePoint.Clone();
            obj.VlanId = (int[])VlanId.Clone();
            obj.NativeVlanId = NativeVlanId;

            //  リレー制限機能：リレー制限モード(デフォルト:OFF）
            obj.MacFilterMode = MacFilterMode;
            // A shallow clone of the filter list; the entries are shared immutable strings.
            obj.MacFilterAddr = (string[])MacFilterAddr.Clone();

            obj.Baud = Baud;
            obj.BitLength = BitLength;
            obj.Parity = Parity;
            obj.StopBit = StopBit;
            obj.ProtocolType = ProtocolType;
            obj.SilentTimeout = SilentTimeout;
            obj.SilentTimeoutUnit = SilentTimeoutUnit;
            obj.StartChar = StartChar;
            obj.StopChar = StopChar;
            obj.StartCharLen = StartCharLen;
            obj.StopCharLen = StopCharLen;
            obj.Offset = Offset;

            obj.IsMaster = IsMaster;
            obj.PostMacAddr = PostMacAddr;
            obj.EthMacAddr = EthMacAddr;
            obj.EnableAnalysis = EnableAnalysis;
            obj.SrcAddrOfst = SrcAddrOfst;
            obj.SrcAddrLen = SrcAddrLen;
            obj.DstAddrOfst = DstAddrOfst;
            obj.RS485Priority = RS485Priority;

            obj.HelloInterval = HelloInterval;
            obj.TopologyReportInterval = TopologyReportInterval;
            obj.RouteValidCount = RouteValidCount;
            obj.SlowModeRatio = SlowModeRatio;
            obj.HelloMaxCount = HelloMaxCount;
            obj.LinkRawcostAlpha = LinkRawcostAlpha;
            obj.RouteCostAlpha = RouteCostAlpha;
            obj.LinkNotifiedAdvantage = LinkNotifiedAdvantage;
            obj.Link2WayAdvantage = Link2WayAdvantage;
            obj.LinkRawcostPenalty = LinkRawcostPenalty;
            obj.LinkRawcostNotifiedThreshold = LinkRawcostNotifiedThreshold;
            obj.LinkRawcostLowerThreshold = LinkRawcostLowerThreshold;
            obj.LinkupperHighPriority = LinkupperHighPriority;
            obj.MaxUCSendCount = MaxUCSendCount;
            obj.FLWaitSlotnum = FLWaitSlotnum;
            obj.Uc_Seq_Mode = Uc_Seq_Mode;
            obj.Fl_Seq_Mode = Fl_Seq_Mode;
            obj.Max_Fl_Relay_Num = Max_Fl_Relay_Num;
            obj.LinkRawCostHighPriorityValid = LinkRawCostHighPriorityValid;
            obj.LinkRawCostHighPriorityInvalid = LinkRawCostHighPriorityInvalid;
            obj.TermComEnabled = TermComEnabled;
            obj.LinkRawCostNeighborValid = LinkRawCostNeighborValid;
            obj.LinkRawCostNeighborInvalid = LinkRawCostNeighborInvalid;
            obj.LinkRawCostRouteErrThreshold = LinkRawCostRouteErrThreshold ;
            obj.TermLimitFunc = TermLimitFunc;
            obj.MstLimitFunc = MstLimitFunc;
            obj.PlcMacAddr = PlcMacAddr;

            obj.CtrlRetry = CtrlRetry;
            obj.DataRetry = DataRetry;
            obj.DofRetry = DofRetry;
            obj.CtrlLifeTime = CtrlLifeTime;
            obj.DataLifeTime = DataLifeTime;
            obj.DataKeepTime = DataKeepTime;

            obj.CEFunctionSet = CEFunctionSet;
            obj.VariantIntervalSet = VariantIntervalSet;
            obj.WERRFunctionSet = WERRFunctionSet;
            obj.CEFlgWerr = CEFlgWerr;
            obj.AdjustThresh = AdjustThresh;
            obj.CEInterval = CEInterval;
            obj.TmAgingTime = TmAgingTime;
            obj.CERetryTrigger = CERetryTrigger;
            obj.FCINRRetryTrigger = FCINRRetryTrigger;
            // The threshold table is cloned with its 12-by-6 shape, so editing a cell in the clone
            // leaves this object's table alone.
            obj.Thresh = (int[,])Thresh.Clone();

            //クアトロ独自機能
            obj.Auth_fixWaitTimeRatio = Auth_fixWaitTimeRatio;
            obj.Auth_randomWaitTimeRatio = Auth_randomWaitTimeRatio;
            obj.Auth_retryWaitTimeRatio = Auth_retryWaitTimeRatio;
            obj.Auth_waitTimeSlotWidth = Auth_waitTimeSlotWidth;
            obj.Auth_Timeout = Auth_Timeout;
            obj.QuatroAfeClk = QuatroAfeClk;
            obj.QuatroDivNum = QuatroDivNum;
            obj.QuatroChNum = QuatroChNum;
            obj.QuatroLongRangeMode = QuatroLongRangeMode;
            obj.QuatroPlcClkSel = QuatroPlcClkSel;

            obj.BCconFlg = BCconFlg;
            obj.BCconMaxconNum = BCconMaxconNum;
            obj.BCconWaitLimit = BCconWaitLimit;
            obj.BCpriority = BCpriority;
            obj.BCconFLWaitLimit = BCconFLWaitLimit;
            obj.BCconENQWaitLimit = BCconENQWaitLimit;

            // Returns a new object that shares no array with this one and holds the same values,
            // so Equals(this) is true for it.
            return obj;
        }

        /// <summary>
        /// メンバ変数と引数の値が等しいか判定処理
        /// </summary>
        /// <param name="data">判定値</param>
        /// <returns>等しい場合true</returns>
        public bool Equals(SQLiteDataItemPLCTerminal data)
        {
            // One && chain compares each field with data's, so it stops at the first difference.
            // Strings use value equality, floats and the decimal compare numerically, and arrays
            // go through the IsSame helpers, which compare element by element. data must not be
            // null. This overload takes the concrete type, so it is only picked when the
            // argument's static type is SQLiteDataItemPLCTerminal.
            if (Mac == data.Mac &&
                SimpleName == data.SimpleName &&
                MachineName == data.MachineName &&
                GroupID == data.GroupID &&
                Mode == data.Mode &&
                TxSpeed == data.TxSpeed &&
                RxSpeed == data.RxSpeed &&
                Hop == data.Hop &&
                RouteCost == data.RouteCost &&
                ActiveFirmVer == data.ActiveFirmVer &&
                ActiveFirmDateTime == data.ActiveFirmDateTime &&
                PrimaryFirmVer == data.PrimaryFirmVer &&
                PrimaryFirmDateTime == data.PrimaryFirmDateTime &&
                SecondaryFirmVer == data.SecondaryFirmVer &&
                SecondaryFirmDateTime == data.SecondaryFirmDateTime &&
                ActiveFirmProductVer == data.ActiveFirmProductVer &&
                PrimaryFirmProductVer == data.PrimaryFirmProductVer &&
                SecondaryFirmProductVer == data.SecondaryFirmProductVer &&
                BootVer == data.BootVer &&
                E4Function == data.E4Function &&
                MultihopFunction == data.MultihopFunction &&
                IPstackFunction == data.IPstackFunction &&
                QuickStartupFunction == data.QuickStartupFunction &&
                MhpEasyFunction == data.MhpEasyFunction &&
                SendMode == data.SendMode &&
                SendType == data.SendType &&
                MasterMac == data.MasterMac &&
                RepeaterID == data.RepeaterID &&
                SuccessRate == data.SuccessRate &&
                IsGet == data.IsGet &&
                SerialNo == data.SerialNo &&
                InstructionSet == data.InstructionSet &&
                VLanFunction == data.VLanFunction &&
                SSLFunction == data.SSLFunction &&
                SignatureFunction == data.SignatureFunction &&
                MacFilterFunction == data.MacFilterFunction &&
                CMSRversion == data.CMSRversion &&
                BCPversion == data.BCPversion &&
                IP == data.IP &&
                Mask == data.Mask &&
                PhyLv0 == data.PhyLv0 &&
                PhyLv1 == data.PhyLv1 &&
                PhyLv2 == data.PhyLv2 &&
                PhyLv3 == data.PhyLv3 &&
                PlcSendLv0 == data.PlcSendLv0 &&
                PlcSendLv1 == data.PlcSendLv1 &&
                PlcSendLv2 == data.PlcSendLv2 &&
                PlcSendLv3 == data.PlcSendLv3 &&
                FrameSendType == data.FrameSendType &&
                RegistType == data.RegistType &&
                LoopCycle == data.LoopCycle &&
                EnableReset == data.EnableReset &&
                HealthTime == data.HealthTime &&
                EnableNetLog == data.EnableNetLog &&
                EnableSerLED == data.EnableSerLED &&
                IsSameIPv6(IPv6, data.IPv6) &&
                EnableIPv4_DHCP == data.EnableIPv4_DHCP &&
                IPv4_IPAddress == data.IPv4_IPAddress &&
                IPv4_SubNetMask == data.IPv4_SubNetMask &&
                IPv4_DefaultGW == data.IPv4_DefaultGW &&
                IPv4_PrimaryDNS == data.IPv4_PrimaryDNS &&
                IPv4_SecondaryDNS == data.IPv4_SecondaryDNS &&
                VlanEnabled == data.VlanEnabled &&
                PortMode == data.PortMode &&
                IsSameVlan(PriorityCodePoint, data.PriorityCodePoint) &&
                IsSameVlan(VlanId, data.VlanId) &&
                NativeVlanId == data.NativeVlanId &&
                //  リレー制限機能：リレー制限モード(デフォルト:OFF）
                MacFilterMode == data.MacFilterMode &&
                IsSameMacFilter(MacFilterAddr, data.MacFilterAddr) &&
                Baud == data.Baud &&
                BitLength == data.BitLength &&
                Parity == data.Parity &&
                StopBit == data.StopBit &&
                ProtocolType == data.ProtocolType &&
                SilentTimeout == data.SilentTimeout &&
                SilentTimeoutUnit == data.SilentTimeoutUnit &&
                StartChar == data.StartChar &&
                StopChar == data.StopChar &&
                StartCharLen == data.StartCharLen &&
                StopCharLen == data.StopCharLen &&
                Offset == data.Offset &&

                IsMaster == data.IsMaster &&
                PostMacAddr == data.PostMacAddr &&
                EthMacAddr == data.EthMacAddr &&
                EnableAnalysis == data.EnableAnalysis &&
                SrcAddrOfst == data.SrcAddrOfst &&
                SrcAddrLen == data.SrcAddrLen &&
                DstAddrOfst == data.DstAddrOfst &&
                RS485Priority == data.RS485Priority &&

                HelloInterval == data.HelloInterval &&
                TopologyReportInterval == data.TopologyReportInterval &&
                RouteValidCount == data.RouteValidCount &&
                SlowModeRatio == data.SlowModeRatio &&
                HelloMaxCount == data.HelloMaxCount &&
                LinkRawcostAlpha == data.LinkRawcostAlpha &&
                RouteCostAlpha == data.RouteCostAlpha &&
                LinkNotifiedAdvantage == data.LinkNotifiedAdvantage &&
                Link2WayAdvantage == data.Link2WayAdvantage &&
                LinkRawcostPenalty == data.LinkRawcostPenalty &&
                LinkRawcostNotifiedThreshold == data.LinkRawcostNotifiedThreshold &&
                LinkRawcostLowerThreshold == data.LinkRawcostLowerThreshold &&
                LinkupperHighPriority == data.LinkupperHighPriority &&
                MaxUCSendCount == data.MaxUCSendCount &&
                FLWaitSlotnum == data.FLWaitSlotnum &&
                Uc_Seq_Mode == data.Uc_Seq_Mode &&
                Fl_Seq_Mode == data.Fl_Seq_Mode &&
                Max_Fl_Relay_Num == data.Max_Fl_Relay_Num &&
                LinkRawCostHighPriorityValid == data.LinkRawCostHighPriorityValid &&
                LinkRawCostHighPriorityInvalid == data.LinkRawCostHighPriorityInvalid &&
                TermComEnabled == data.TermComEnabled &&
                LinkRawCostNeighborValid == data.LinkRawCostNeighborValid &&
                LinkRawCostNeighborInvalid == data.LinkRawCostNeighborInvalid &&
                LinkRawCostRouteErrThreshold == data.LinkRawCostRouteErrThreshold &&
                TermLimitFunc == data.TermLimitFunc &&
                MstLimitFunc == data.MstLimitFunc &&
                PlcMacAddr == data.PlcMacAddr &&

                CtrlRetry == data.CtrlRetry &&
                DataRetry == data.DataRetry &&
                DofRetry == data.DofRetry &&
                CtrlLifeTime == data.CtrlLifeTime &&
                DataLifeTime == data.DataLifeTime &&
                DataKeepTime == data.DataKeepTime &&

                CEFunctionSet == data.CEFunctionSet &&
                VariantIntervalSet == data.VariantIntervalSet &&
                WERRFunctionSet == data.WERRFunctionSet &&
                CEFlgWerr == data.CEFlgWerr &&
                AdjustThresh == data.AdjustThresh &&
                CEInterval == data.CEInterval &&
                TmAgingTime == data.TmAgingTime &&
                CERetryTrigger == data.CERetryTrigger &&
                FCINRRetryTrigger == data.FCINRRetryTrigger &&
                IsSameThresh(Thresh, data.Thresh)&&
                //クアトロ独自機能
                Auth_fixWaitTimeRatio == data.Auth_fixWaitTimeRatio &&
                Auth_randomWaitTimeRatio == data.Auth_randomWaitTimeRatio &&
                Auth_retryWaitTimeRatio == data.Auth_retryWaitTimeRatio &&
                Auth_waitTimeSlotWidth == data.Auth_waitTimeSlotWidth &&
                Auth_Timeout == data.Auth_Timeout &&
                QuatroAfeClk == data.QuatroAfeClk &&
                QuatroDivNum == data.QuatroDivNum &&
                QuatroChNum == data.QuatroChNum &&
                QuatroLongRangeMode == data.QuatroLongRangeMode &&
                QuatroPlcClkSel == data.QuatroPlcClkSel &&

                BCconFlg == data.BCconFlg &&
                BCconMaxconNum == data.BCconMaxconNum &&
                BCconWaitLimit == data.BCconWaitLimit &&
                BCpriority == data.BCpriority &&
                BCconFLWaitLimit == data.BCconFLWaitLimit &&
                BCconENQWaitLimit == data.BCconENQWaitLimit
                )
            {
                // Reached only when every compared field and every array element matched.
                return true;
            }
            else
            {
                // Any single differing field, including a differing IPv6, VLAN, filter or
                // threshold element, ends here.
                return false;
            }
        }

        /// <summary>
        /// インサート用SQL文を生成
        /// </summary>
        /// <param name="table_name">テーブル名</param>
        /// <returns>SQL文</returns>
        public override string GetSqlForInsert(string table_name)
        {
            // Builds a positional INSERT with no column list. Each value must therefore sit at the
            // same index as its table column: with the constructor's array sizes there are 271
            // values, Mac first and BCconENQWaitLimit last. Text fields go between single quotes
            // after EscapeSql, and numbers go in bare, apart from the two speeds. table_name is
            // used as given.
            string sql_str = "";

            // INSERT    INTO  TABLE         VALUES (VALUE1
            sql_str = "INSERT INTO " + table_name + " VALUES (";
            // 基本項目
            sql_str = sql_str + "'" + EscapeSql(Mac) + "',";              // ' VALUE1 ', ' VALUE2 '
            // Each text value is wrapped as '...' after EscapeSql doubles any embedded single
            // quote. For example, ab'c is written as 'ab''c'. A null string gives '' because
            // concatenating null adds nothing.
            sql_str = sql_str + "'" + EscapeSql(SimpleName) + "',";              // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(MachineName) + "',";             // ' VALUE1 ', ' VALUE2 '
            // Integer fields are appended as bare decimal numbers with no quotes, so -1 stays -1.
            sql_str = sql_str + GroupID.ToString() + ",";                 // VALUE1 , VALUE2 
            sql_str = sql_str + Mode.ToString() + ",";                    // VALUE1 , VALUE2 
            // The speeds use the format 0.0, which rounds to one decimal place, and are quoted. A
            // stored 12.34 is written as '12.3' when the separator is a period, so the stored text
            // can differ slightly from the in-memory float.
            sql_str = sql_str + "'" + TxSpeed.ToString("0.0") + "',";          // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + RxSpeed.ToString("0.0") + "',";          // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + Hop.ToString() + ",";                     // VALUE1 , VALUE2 
            sql_str = sql_str + RouteCost.ToString() + ",";               // VALUE1 , VALUE2 
            sql_str = sql_str + "'" + EscapeSql(ActiveFirmVer) + "',";            // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(ActiveFirmDateTime) + "',";       // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(PrimaryFirmVer) + "',";         // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(PrimaryFirmDateTime) + "',";      // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(SecondaryFirmVer) + "',";       // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(SecondaryFirmDateTime) + "',";    // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(ActiveFirmProductVer) + "',";         // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(PrimaryFirmProductVer) + "',";       // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(SecondaryFirmProductVer) + "',";     // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(BootVer) + "',";                  // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + E4Function.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + MultihopFunction.ToString() + ",";        // VALUE1 , VALUE2 
            sql_str = sql_str + IPstackFunction.ToString() + ",";         // VALUE1 , VALUE2 
            sql_str = sql_str + QuickStartupFunction.ToString() + ",";    // VALUE1 , VALUE2 
            sql_str = sql_str + MhpEasyFunction.ToString() + ",";         // VALUE1 , VALUE2 
            sql_str = sql_str + SendMode.ToString() + ",";                // VALUE1 , VALUE2 
            sql_str = sql_str + SendType.ToString() + ",";                // VALUE1 , VALUE2 
            sql_str = sql_str + "'" + EscapeSql(MasterMac) + "',";                // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + RepeaterID.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + SuccessRate.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + IsGet.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + "'" + EscapeSql(SerialNo) + "',";       // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + InstructionSet.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str = sql_str + VLanFunction.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str = sql_str + SSLFunction.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + SignatureFunction.ToString() + ",";       // VALUE1 , VALUE2 
            sql_str = sql_str + MacFilterFunction.ToString() + ",";       // VALUE1 , VALUE2 
            sql_str = sql_str + CMSRversion.ToString() + ",";             // VALUE1 , VALUE2 
            // BCPversion is written as a bare number, 1 for the constructor's default.
            sql_str = sql_str + BCPversion.ToString() + ",";		        // VALUE1 , VALUE2 
            sql_str = sql_str + "'" + EscapeSql(IP) + "',";               // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(Mask) + "',";             // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + PhyLv0.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + PhyLv1.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + PhyLv2.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + PhyLv3.ToString() + ",";              // VALUE1 , VALUE2 

            sql_str = sql_str + PlcSendLv0.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str = sql_str + PlcSendLv1.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str = sql_str + PlcSendLv2.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str = sql_str + PlcSendLv3.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str = sql_str + FrameSendType.ToString() + ",";           // VALUE1 , VALUE2 
            sql_str = sql_str + RegistType.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + LoopCycle.ToString() + ",";               // VALUE1 , VALUE2 
            sql_str = sql_str + EnableReset.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + HealthTime.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + EnableNetLog.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str = sql_str + EnableSerLED.ToString() + ",";            // VALUE1 , VALUE2 
            // One value per IPv6 element. With the default eight zeros this appends 0, eight
            // times, each followed by a comma.
            for (int i = 0; i < IPv6.Length; i++)
            {
                sql_str = sql_str + IPv6[i].ToString() + ",";          // VALUE1 , VALUE2 
            }
            sql_str = sql_str + EnableIPv4_DHCP.ToString() + ",";         // VALUE1 , VALUE2 
            sql_str = sql_str + "'" + EscapeSql(IPv4_IPAddress) + "',";           // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(IPv4_SubNetMask) + "',";          // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(IPv4_DefaultGW) + "',";           // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(IPv4_PrimaryDNS) + "',";          // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(IPv4_SecondaryDNS) + "',";        // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + VlanEnabled.ToString() + ",";             // VALUE1 , VALUE2
            sql_str = sql_str + PortMode.ToString() + ",";                // VALUE1 , VALUE2
            // Writes the pairs interleaved: PCP[0], VlanId[0], PCP[1], VlanId[1], and so on. With
            // the default arrays that is 0,15 repeated eight times, 16 values in all. The loop
            // bound comes from VlanId, so PriorityCodePoint must be at least as long.
            for (int i = 0; i < VlanId.Length; i++)
            {
                sql_str = sql_str + PriorityCodePoint[i].ToString() + ",";                 // VALUE1 , VALUE2
                sql_str = sql_str + VlanId[i].ToString() + ",";                            // VALUE1 , VALUE2
            }
            sql_str = sql_str + NativeVlanId.ToString() + ",";                // VALUE1 , VALUE2
            //  リレー制限機能：リレー制限モード(デフォルト:OFF）
            sql_str = sql_str + MacFilterMode.ToString() + ",";                // VALUE1 , VALUE2
            // Each filter entry becomes a quoted, escaped value. The default 32 entries add 32
            // columns at this position.
            for (int i = 0; i < MacFilterAddr.Length; i++)
            {
                sql_str = sql_str + "'" + EscapeSql(MacFilterAddr[i]) + "',";                         // VALUE1 , VALUE2
            }
            sql_str = sql_str + Baud.ToString() + ",";                    // VALUE1 , VALUE2 
            sql_str = sql_str + BitLength.ToString() + ",";               // VALUE1 , VALUE2 
            sql_str = sql_str + Parity.ToString() + ",";                  // VALUE1 , VALUE2 
            sql_str = sql_str + StopBit.ToString() + ",";                 // VALUE1 , VALUE2 
            sql_str = sql_str + ProtocolType.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str = sql_str + SilentTimeout.ToString() + ",";           // VALUE1 , VALUE2 
            sql_str = sql_str + SilentTimeoutUnit.ToString() + ",";       // VALUE1 , VALUE2 
            sql_str = sql_str + "'" + EscapeSql(StartChar) + "',";        // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(StopChar) + "',";        // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + StartCharLen.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str = sql_str + StopCharLen.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + Offset.ToString() + ",";                  // VALUE1 , VALUE2 
            // The master-summary settings follow the serial settings. The two MAC strings are
            // quoted and the offsets and length are bare numbers.
            sql_str = sql_str + IsMaster.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str = sql_str + "'" + EscapeSql(PostMacAddr) + "',";       // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + "'" + EscapeSql(EthMacAddr) + "',";        // ' VALUE1 ', ' VALUE2 '
            sql_str = sql_str + EnableAnalysis.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str = sql_str + SrcAddrOfst.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + SrcAddrLen.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + DstAddrOfst.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + RS485Priority.ToString() + ",";           // VALUE1 , VALUE2 

            sql_str = sql_str + HelloInterval.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + TopologyReportInterval.ToString() + ",";    // VALUE1 , VALUE2 
            sql_str = sql_str + RouteValidCount.ToString() + ",";           // VALUE1 , VALUE2 
            sql_str = sql_str + SlowModeRatio.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + HelloMaxCount.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + LinkRawcostAlpha.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str = sql_str + RouteCostAlpha.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str = sql_str + LinkNotifiedAdvantage.ToString() + ",";     // VALUE1 , VALUE2 
            sql_str = sql_str + Link2WayAdvantage.ToString() + ",";         // VALUE1 , VALUE2 
            sql_str = sql_str + LinkRawcostPenalty.ToString() + ",";        // VALUE1 , VALUE2 
            sql_str = sql_str + LinkRawcostNotifiedThreshold.ToString() + ",";// VALUE1 , VALUE2 
            sql_str = sql_str + LinkRawcostLowerThreshold.ToString() + ",";   // VALUE1 , VALUE2 
            // Unlike the surrounding multihop numbers, this field is a string and is quoted.
            sql_str = sql_str + "'" + EscapeSql(LinkupperHighPriority) + "',";           // VALUE1 , VALUE2 
            sql_str = sql_str + MaxUCSendCount.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + FLWaitSlotnum.ToString() + ",";               // VALUE1 , VALUE2 
            sql_str = sql_str + Uc_Seq_Mode.ToString() + ",";                 // VALUE1 , VALUE2 
            sql_str = sql_str + Fl_Seq_Mode.ToString() + ",";                 // VALUE1 , VALUE2 
            sql_str = sql_str + Max_Fl_Relay_Num.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str = sql_str + LinkRawCostHighPriorityValid.ToString() + ",";// VALUE1 , VALUE2 
            sql_str = sql_str + LinkRawCostHighPriorityInvalid.ToString() + ",";//VALUE1 , VALUE2 
            sql_str = sql_str + TermComEnabled.ToString() + ",";                // VALUE1 , VALUE2 
            sql_str = sql_str + LinkRawCostNeighborValid.ToString() + ",";      // VALUE1 , VALUE2 
            sql_str = sql_str + LinkRawCostNeighborInvalid.ToString() + ",";    // VALUE1 , VALUE2 
            sql_str = sql_str + LinkRawCostRouteErrThreshold.ToString() + ","; // VALUE1 , VALUE2 
            sql_str = sql_str + TermLimitFunc.ToString() + ",";                 // VALUE1 , VALUE2 
            sql_str = sql_str + MstLimitFunc.ToString() + ",";                  // VALUE1 , VALUE2 
            // PlcMacAddr is quoted like the other MAC strings.
            sql_str = sql_str + "'" + EscapeSql(PlcMacAddr) + "',";              // VALUE1 , VALUE2 

            sql_str = sql_str + CtrlRetry.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + DataRetry.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str = sql_str + DofRetry.ToString() + ",";              // VALUE1 , VALUE2 
            // The unsigned longs are written in decimal. The default 0xFFFFFFFFFF appears as
            // 1099511627775, which is larger than int can hold, so the column needs a 64-bit type
            // to keep it.
            sql_str = sql_str + CtrlLifeTime.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str = sql_str + DataLifeTime.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str = sql_str + DataKeepTime.ToString() + ",";            // VALUE1 , VALUE2 

            sql_str = sql_str + CEFunctionSet.ToString() + ",";                // VALUE1 , VALUE2 
            sql_str = sql_str + VariantIntervalSet.ToString() + ",";           // VALUE1 , VALUE2 
            sql_str = sql_str + WERRFunctionSet.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str = sql_str + CEFlgWerr.ToString() + ",";                    // VALUE1 , VALUE2 
            // The decimal is written with ToString, so 65535 appears as 65535. A fractional value
            // would carry its fraction digits and the current culture's decimal separator.
            sql_str = sql_str + AdjustThresh.ToString() + ",";                 // VALUE1 , VALUE2 
            sql_str = sql_str + CEInterval.ToString() + ",";                   // VALUE1 , VALUE2 
            sql_str = sql_str + TmAgingTime.ToString() + ",";                  // VALUE1 , VALUE2 
            sql_str = sql_str + CERetryTrigger.ToString() + ",";               // VALUE1 , VALUE2 
            // No trailing comma here, because the Thresh loop below adds its comma before each
            // value. The comma is moved from after each value to before it so the list stays
            // comma-separated across the switch.
            sql_str = sql_str + FCINRRetryTrigger.ToString();                  // VALUE1 , VALUE2 
            // foreach over the 12-by-6 table yields the 72 cells row by row. The text continues
            // ,144,120,97,73,46,38,94,... for the defaults. The table's column order must follow
            // that row-major order.
            foreach (int value in this.Thresh)
            {
                sql_str += ",";                     // , VALUE
                sql_str += value.ToString();        // VALUE1 , VALUE2 
            }
            // Closes the Thresh run with the comma that separates its last cell from the first
            // authentication value.
            sql_str += ",";                                                         // , VALUE
            // クアトロ固有

            
            sql_str = sql_str + Auth_fixWaitTimeRatio.ToString() + ",";        // VALUE1 , VALUE2 
            sql_str = sql_str + Auth_randomWaitTimeRatio.ToString() + ",";     // VALUE1 , VALUE2 
            sql_str = sql_str + Auth_retryWaitTimeRatio.ToString() + ",";      // VALUE1 , VALUE2 
            sql_str = sql_str + Auth_waitTimeSlotWidth.ToString() + ",";       // VALUE1 , VALUE2 
            sql_str = sql_str + Auth_Timeout.ToString() + ",";                 // VALUE1 , VALUE2 

            sql_str = sql_str + QuatroAfeClk.ToString() + ",";                 // VALUE1 , VALUE2 
            sql_str = sql_str + QuatroDivNum.ToString() + ",";                   // VALUE1 , VALUE2 
            sql_str = sql_str + QuatroChNum.ToString() + ",";                // VALUE1 , VALUE2 
            sql_str = sql_str + QuatroLongRangeMode.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str = sql_str + QuatroPlcClkSel.ToString() + ",";                      // VALUE1 , VALUE2 

            sql_str = sql_str + BCconFlg.ToString() + ",";                     // VALUE1 , VALUE2 
            sql_str = sql_str + BCconMaxconNum.ToString() + ",";               // VALUE1 , VALUE2 
            // The uint wait limits are written in decimal; the default uint.MaxValue appears as
            // 4294967295.
            sql_str = sql_str + BCconWaitLimit.ToString() + ",";               // VALUE1 , VALUE2 
            sql_str = sql_str + BCpriority.ToString() + ",";                   // VALUE1 , VALUE2 
            sql_str = sql_str + BCconFLWaitLimit.ToString() + ",";             // VALUE1 , VALUE2 
            // The last value has no comma, so the list can be closed directly with the
            // parenthesis.
            sql_str = sql_str + BCconENQWaitLimit.ToString();                   // VALUE1 , VALUE2 
            sql_str += ")";

            // With the default array sizes the statement holds 271 comma-separated values inside
            // VALUES ( ... ).
            return sql_str;
        }

        /// <summary>
        /// アップデート用SQL文を生成
        /// </summary>
        /// <param name="table_name">テーブル名</param>
        /// <returns>SQL文</returns>
        public override string GetSqlForUpdate(string table_name, string[] col_name_array)
        {
            // Builds UPDATE ... SET name=value pairs in the same field order as GetSqlForInsert,
            // taking column names by position from col_name_array. Entry 0 is kept for the WHERE
            // clause and entries from 1 on label each value, so the array must list the table's
            // columns in insert order. With the default array sizes it needs 271 entries, the last
            // used index being 270. A shorter array throws IndexOutOfRangeException while the text
            // is being built.
            string sql_str = "";

            // UPDATE    TABLE SET    NAME1  =
            sql_str = "UPDATE " + table_name + " SET ";

            int cnt = 0;

            // NAME1 = VALUE1  , NAME2 = VALUE2 
            cnt = 1;
            // Each step reads the name at cnt and then advances it, so the first pair is
            // col_name_array[1]='SimpleName value', using the same quoting and escaping as the
            // insert.
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SimpleName) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(MachineName) + "',";
            sql_str += col_name_array[cnt++] + "=" + GroupID.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + Mode.ToString() + ",";
            // The speeds keep the quoted one-decimal format used by the insert, so a row inserted
            // and then updated with the same value stores the same text.
            sql_str += col_name_array[cnt++] + "='" + TxSpeed.ToString("0.0") + "',";
            sql_str += col_name_array[cnt++] + "='" + RxSpeed.ToString("0.0") + "',";
            sql_str += col_name_array[cnt++] + "=" + Hop.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + RouteCost.ToString() + ",";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(ActiveFirmVer) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(ActiveFirmDateTime) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PrimaryFirmVer) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PrimaryFirmDateTime) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SecondaryFirmVer) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SecondaryFirmDateTime) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(ActiveFirmProductVer) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PrimaryFirmProductVer) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SecondaryFirmProductVer) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(BootVer) + "',";
            sql_str += col_name_array[cnt++] + "=" + E4Function.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + MultihopFunction.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + IPstackFunction.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + QuickStartupFunction.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + MhpEasyFunction.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + SendMode.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + SendType.ToString() + ",";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(MasterMac) + "',";
            sql_str += col_name_array[cnt++] + "=" + RepeaterID.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + SuccessRate.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + IsGet.ToString() + ",";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SerialNo) + "',";
            sql_str += col_name_array[cnt++] + "=" + InstructionSet.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + VLanFunction.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + SSLFunction.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + SignatureFunction.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + MacFilterFunction.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + CMSRversion.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + BCPversion.ToString() + ",";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IP) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(Mask) + "',";
            sql_str += col_name_array[cnt++] + "=" + PhyLv0.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + PhyLv1.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + PhyLv2.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + PhyLv3.ToString() + ",";

            sql_str += col_name_array[cnt++] + "=" + PlcSendLv0.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + PlcSendLv1.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + PlcSendLv2.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + PlcSendLv3.ToString() + ",";

            sql_str += col_name_array[cnt++] + "=" + FrameSendType.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + RegistType.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + LoopCycle.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + EnableReset.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + HealthTime.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + EnableNetLog.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + EnableSerLED.ToString() + ",";
            // Each IPv6 element uses the next column name. With eight elements this consumes eight
            // consecutive entries of col_name_array.
            for (int i = 0; i < IPv6.Length; i++)
            {
                sql_str += col_name_array[cnt++] + "=" + IPv6[i].ToString() + ",";
            }
            sql_str += col_name_array[cnt++] + "=" + EnableIPv4_DHCP.ToString() + ",";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_IPAddress) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_SubNetMask) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_DefaultGW) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_PrimaryDNS) + "',";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_SecondaryDNS) + "',";
            sql_str += col_name_array[cnt++] + "=" + VlanEnabled.ToString() + ",";
            sql_str += col_name_array[cnt++] + "=" + PortMode.ToString() + ",";
            // Two names are consumed per pass, first for PriorityCodePoint[i] and then for
            // VlanId[i]. The column-name list must alternate the same way; with the default arrays
            // this takes 16 names.
            for (int i = 0; i < VlanId.Length; i++)
            {
                sql_str += col_name_array[cnt++] + "=" + PriorityCodePoint[i].ToString() + ",";
                sql_str += col_name_array[cnt++] + "=" + VlanId[i].ToString() + ",";
            }
            sql_str += col_name_array[cnt++] + "=" + NativeVlanId.ToString() + ",";
            //  リレー制限機能：リレー制限モード(デフォルト:OFF）
            sql_str += col_name_array[cnt++] + "=" + MacFilterMode.ToString() + ",";
            // One name per filter entry: 32 names for the default list, each value quoted and
            // escaped.
            for (int i = 0; i < MacFilterAddr.Length; i++)
            {
                sql_str += col_name_array[cnt++] + "='" + EscapeSql(MacFilterAddr[i]) + "',";

            }
            sql_str += col_name_array[cnt++] + "=" + Baud.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + BitLength.ToString() + ",";         // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Parity.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + StopBit.ToString() + ",";           // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + ProtocolType.ToString() + ",";      // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + SilentTimeout.ToString() + ",";     // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + SilentTimeoutUnit.ToString() + ","; // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(StartChar) + "',";      // ' VALUE1 ', ' VALUE2 '
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(StopChar) + "',";       // ' VALUE1 ', ' VALUE2 '
            sql_str += col_name_array[cnt++] + "=" + StartCharLen.ToString() + ",";      // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + StopCharLen.ToString() + ",";       // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Offset.ToString() + ",";            // VALUE1 , VALUE2 

            sql_str += col_name_array[cnt++] + "=" + IsMaster.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PostMacAddr) + "',";     // ' VALUE1 ', ' VALUE2 '
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(EthMacAddr) + "',";      // ' VALUE1 ', ' VALUE2 '
            sql_str += col_name_array[cnt++] + "=" + EnableAnalysis.ToString() + ",";    // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + SrcAddrOfst.ToString() + ",";       // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + SrcAddrLen.ToString() + ",";        // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + DstAddrOfst.ToString() + ",";       // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + RS485Priority.ToString() + ",";       // VALUE1 , VALUE2 

            sql_str += col_name_array[cnt++] + "=" + HelloInterval.ToString() + ",";         // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + TopologyReportInterval.ToString() + ",";// VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + RouteValidCount.ToString() + ",";       // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + SlowModeRatio.ToString() + ",";         // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + HelloMaxCount.ToString() + ",";         // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkRawcostAlpha.ToString() + ",";      // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + RouteCostAlpha.ToString() + ",";        // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkNotifiedAdvantage.ToString() + ",";// VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Link2WayAdvantage.ToString() + ",";     // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkRawcostPenalty.ToString() + ",";    // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkRawcostNotifiedThreshold.ToString() + ","; // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkRawcostLowerThreshold.ToString() + ",";    // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(LinkupperHighPriority) + "',";                // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + MaxUCSendCount.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + FLWaitSlotnum.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Uc_Seq_Mode.ToString() + ",";               // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Fl_Seq_Mode.ToString() + ",";               // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Max_Fl_Relay_Num.ToString() + ",";          // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostHighPriorityValid.ToString() + ","; // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostHighPriorityInvalid.ToString() + ","; // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + TermComEnabled.ToString() + ",";                 // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostNeighborValid.ToString() + ",";       // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostNeighborInvalid.ToString() + ",";     // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostRouteErrThreshold.ToString() + ","; // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + TermLimitFunc.ToString() + ",";                 // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + MstLimitFunc.ToString() + ",";                  // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PlcMacAddr) + "',";                             // VALUE1 , VALUE2 

            sql_str += col_name_array[cnt++] + "=" + CtrlRetry.ToString() + ",";                      // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + DataRetry.ToString() + ",";                      // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + DofRetry.ToString() + ",";                       // VALUE1 , VALUE2 
            // The ulong lifetimes are written in decimal, so the defaults become 1099511627775, as
            // in the insert.
            sql_str += col_name_array[cnt++] + "=" + CtrlLifeTime.ToString() + ",";                   // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + DataLifeTime.ToString() + ",";                   // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + DataKeepTime.ToString() + ",";                      // VALUE1 , VALUE2 

            sql_str += col_name_array[cnt++] + "=" + CEFunctionSet.ToString() + ",";                       // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + VariantIntervalSet.ToString() + ",";                  // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + WERRFunctionSet.ToString() + ",";                     // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + CEFlgWerr.ToString() + ",";                           // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + AdjustThresh.ToString() + ",";                        // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + CEInterval.ToString() + ",";                          // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + TmAgingTime.ToString() + ",";                         // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + CERetryTrigger.ToString() + ",";                      // VALUE1 , VALUE2 
            // No comma after FCINRRetryTrigger; the Thresh loop puts its separator before each
            // pair, exactly as in the insert.
            sql_str += col_name_array[cnt++] + "=" + FCINRRetryTrigger.ToString();                         // VALUE1 , VALUE2 
            // The table is visited row by row and each cell takes the next column name. With 12 by
            // 6 this uses 72 consecutive names, and the first pair written is name=144 for the
            // default table.
            foreach (int value in this.Thresh)
            {
                sql_str += ",";                     // , VALUE
                sql_str += col_name_array[cnt++] + "=" + value.ToString();                                // VALUE1 , VALUE2 
            }
            // Separates the last Thresh pair from the first authentication pair.
            sql_str += ",";                                                         // , VALUE
            //クアトロ独自機能

            sql_str += col_name_array[cnt++] + "=" + Auth_fixWaitTimeRatio.ToString() + ",";               // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Auth_randomWaitTimeRatio.ToString() + ",";            // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Auth_retryWaitTimeRatio.ToString() + ",";             // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Auth_waitTimeSlotWidth.ToString() + ",";              // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + Auth_Timeout.ToString() + ",";                        // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + QuatroAfeClk.ToString() + ",";                        // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + QuatroDivNum.ToString() + ",";                              // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + QuatroChNum.ToString() + ",";                       // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + QuatroLongRangeMode.ToString() + ",";                   // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + QuatroPlcClkSel.ToString() + ",";                              // VALUE1 , VALUE2 

            sql_str += col_name_array[cnt++] + "=" + BCconFlg.ToString() + ",";                            // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + BCconMaxconNum.ToString() + ",";                      // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + BCconWaitLimit.ToString() + ",";                      // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + BCpriority.ToString() + ",";                          // VALUE1 , VALUE2 
            sql_str += col_name_array[cnt++] + "=" + BCconFLWaitLimit.ToString() + ",";                    // VALUE1 , VALUE2 
            // The final pair has no comma, so the WHERE clause can follow directly.
            sql_str += col_name_array[cnt++] + "=" + BCconENQWaitLimit.ToString();                          // VALUE1 , VALUE2 

            // WHERE   KEY          =    VALUE
            sql_str += " WHERE " + col_name_array[0] + "='" + EscapeSql(Mac) + "'";

            // For the default array sizes the SET list holds 270 pairs, one for every field except
            // Mac.
            return sql_str;
        }
        /// <summary>
        /// 削除用SQL文を生成
        /// </summary>
        /// <param name="table_name">テーブル名</param>
        /// <returns>SQL文</returns>
        public override string GetSqlForRemove(string table_name, string[] col_name_array)
        {
            // Builds a DELETE whose WHERE clause ANDs together an equality test for every field,
            // Mac included, in insert order. A row is removed only if each stored column equals
            // this object's current value. Changing any field after reading the row, or storing
            // text that differs from the formatted value, leaves the row in place. col_name_array
            // needs 271 entries for the default array sizes.
            string sql_str = "";

            // DELETE FROM  TABLE         WHERE    KEY1
            sql_str = "DELETE FROM " + table_name + " WHERE ";

            int cnt = 0;

            // キー
            cnt = 0;
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(Mac) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SimpleName) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(MachineName) + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + GroupID.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Mode.ToString() + " AND ";
            // The speeds are matched as the same quoted one-decimal text the insert wrote, so a
            // stored value compares equal only if it was written with the same formatting.
            sql_str += col_name_array[cnt++] + "='" + TxSpeed.ToString("0.0") + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + RxSpeed.ToString("0.0") + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + Hop.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + RouteCost.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(ActiveFirmVer) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(ActiveFirmDateTime) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PrimaryFirmVer) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PrimaryFirmDateTime) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SecondaryFirmVer) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SecondaryFirmDateTime) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(ActiveFirmProductVer) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PrimaryFirmProductVer) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SecondaryFirmProductVer) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(BootVer) + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + E4Function.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + MultihopFunction.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + IPstackFunction.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + QuickStartupFunction.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + MhpEasyFunction.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SendMode.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SendType.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(MasterMac) + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + RepeaterID.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SuccessRate.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + IsGet.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(SerialNo) + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + InstructionSet.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + VLanFunction.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SSLFunction.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SignatureFunction.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + MacFilterFunction.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + CMSRversion.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + BCPversion.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IP) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(Mask) + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + PhyLv0.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + PhyLv1.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + PhyLv2.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + PhyLv3.ToString() + " AND ";
            
            sql_str += col_name_array[cnt++] + "=" + PlcSendLv0.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + PlcSendLv1.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + PlcSendLv2.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + PlcSendLv3.ToString() + " AND ";

            sql_str += col_name_array[cnt++] + "=" + FrameSendType.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + RegistType.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LoopCycle.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + EnableReset.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + HealthTime.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + EnableNetLog.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + EnableSerLED.ToString() + " AND ";
            // Each IPv6 element adds its own AND condition on the next column name.
            for (int i = 0; i < IPv6.Length; i++)
            {
                sql_str += col_name_array[cnt++] + "=" + IPv6[i].ToString() + " AND ";
            }
            sql_str += col_name_array[cnt++] + "=" + EnableIPv4_DHCP.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_IPAddress) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_SubNetMask) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_DefaultGW) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_PrimaryDNS) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(IPv4_SecondaryDNS) + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + VlanEnabled.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + PortMode.ToString() + " AND ";
            // Conditions alternate PriorityCodePoint and VlanId, consuming two names per pass as
            // in the other builders.
            for (int i = 0; i < VlanId.Length; i++)
            {
                sql_str += col_name_array[cnt++] + "=" + PriorityCodePoint[i].ToString() + " AND ";
                sql_str += col_name_array[cnt++] + "=" + VlanId[i].ToString() + " AND ";
            }
            sql_str += col_name_array[cnt++] + "=" + NativeVlanId.ToString() + " AND ";
            //  リレー制限機能：リレー制限モード(デフォルト:OFF）
            sql_str += col_name_array[cnt++] + "=" + MacFilterMode.ToString() + " AND ";
            // Each filter entry adds a quoted, escaped equality condition, 32 of them by default.
            for (int i = 0; i < MacFilterAddr.Length; i++)
            {
                sql_str += col_name_array[cnt++] + "='" + EscapeSql(MacFilterAddr[i]) + "' AND ";
            }
            sql_str += col_name_array[cnt++] + "=" + Baud.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + BitLength.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Parity.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + StopBit.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + ProtocolType.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SilentTimeout.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SilentTimeoutUnit.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(StartChar) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(StopChar) + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + StartCharLen.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + StopCharLen.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Offset.ToString() + " AND ";

            sql_str += col_name_array[cnt++] + "=" + IsMaster.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PostMacAddr) + "' AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(EthMacAddr) + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + EnableAnalysis.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SrcAddrOfst.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SrcAddrLen.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + DstAddrOfst.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + RS485Priority.ToString() + " AND ";

            sql_str += col_name_array[cnt++] + "=" + HelloInterval.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + TopologyReportInterval.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + RouteValidCount.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + SlowModeRatio.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + HelloMaxCount.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkRawcostAlpha.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + RouteCostAlpha.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkNotifiedAdvantage.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Link2WayAdvantage.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkRawcostPenalty.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkRawcostNotifiedThreshold.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkRawcostLowerThreshold.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(LinkupperHighPriority) + "' AND ";
            sql_str += col_name_array[cnt++] + "=" + MaxUCSendCount.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + FLWaitSlotnum.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Uc_Seq_Mode.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Fl_Seq_Mode.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Max_Fl_Relay_Num.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostHighPriorityValid.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostHighPriorityInvalid.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + TermComEnabled.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostNeighborValid.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostNeighborInvalid.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + LinkRawCostRouteErrThreshold.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + TermLimitFunc.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + MstLimitFunc.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "='" + EscapeSql(PlcMacAddr) + "' AND ";

            sql_str += col_name_array[cnt++] + "=" + CtrlRetry.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + DataRetry.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + DofRetry.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + CtrlLifeTime.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + DataLifeTime.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + DataKeepTime.ToString() + " AND ";

            sql_str += col_name_array[cnt++] + "=" + CEFunctionSet.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + VariantIntervalSet.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + WERRFunctionSet.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + CEFlgWerr.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + AdjustThresh.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + CEInterval.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + TmAgingTime.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + CERetryTrigger.ToString() + " AND ";
            // No AND here; the Thresh loop puts " AND " before each of its conditions.
            sql_str += col_name_array[cnt++] + "=" + FCINRRetryTrigger.ToString();
            // Adds 72 conditions for the default table, one per cell in row-major order, each
            // preceded by AND.
            foreach (int value in this.Thresh)
            {
                sql_str += " AND ";
                sql_str += col_name_array[cnt++] + "=" + value.ToString();
            }
            // Joins the last Thresh condition to the first authentication condition.
            sql_str += " AND ";
            sql_str += col_name_array[cnt++] + "=" + Auth_fixWaitTimeRatio.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Auth_randomWaitTimeRatio.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Auth_retryWaitTimeRatio.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Auth_waitTimeSlotWidth.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + Auth_Timeout.ToString()+ " AND " ;
            sql_str += col_name_array[cnt++] + "=" + QuatroAfeClk.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + QuatroDivNum.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + QuatroChNum.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + QuatroLongRangeMode.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + QuatroPlcClkSel.ToString() + " AND ";

            sql_str += col_name_array[cnt++] + "=" + BCconFlg.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + BCconMaxconNum.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + BCconWaitLimit.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + BCpriority.ToString() + " AND ";
            sql_str += col_name_array[cnt++] + "=" + BCconFLWaitLimit.ToString() + " AND ";
            // The final condition has no trailing AND, so the WHERE clause ends cleanly.
            sql_str += col_name_array[cnt++] + "=" + BCconENQWaitLimit.ToString();


            // With the default array sizes the WHERE clause contains 271 conditions joined by 270
            // ANDs.
            return sql_str;
        }

        /// <summary>
        /// True for the two master-side modes only. MODE_TERMINAL, MODE_REPEATER_TERMINAL, MODE_NON
        /// and any other stored number all give false.
        /// </summary>
        public bool IsMasterMode()
        {
            // For example, Mode 3 (MODE_REPEATER_MASTER) gives true and Mode 2 gives false.
            if (Mode == MODE_MASTER || Mode == MODE_REPEATER_MASTER)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True for MODE_TERMINAL (2) or MODE_REPEATER_TERMINAL (4). Since those differ from the
        /// master modes, no Mode value makes both this and IsMasterMode true, though MODE_NON makes
        /// both false.
        /// </summary>
        public bool IsTerminalMode()
        {
            if (Mode == MODE_TERMINAL || Mode == MODE_REPEATER_TERMINAL)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads RepeaterID, not Mode. A terminal whose Mode is MODE_REPEATER_MASTER still reports
        /// false here unless RepeaterID is REPEATER_ID_REPEATER (2).
        /// </summary>
        public bool IsRepeater()
        {
            if (RepeaterID == REPEATER_ID_REPEATER)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Walks expect's two dimensions and returns false at the first differing cell. actual must
        /// be at least as large in both dimensions, or indexing throws. Cells in actual beyond
        /// expect's bounds are not compared, so equality here follows expect's shape.
        /// </summary>
        protected bool IsSameThresh(int[,] expect, int[,] actual)
        {
            for (int i = 0; i < expect.GetLength(0); i++)
            {
                for (int j = 0; j < expect.GetLength(1); j++)
                {
                    // The first mismatch ends the comparison; for example, a change only in the
                    // second cell of the first row returns false after two reads.
                    if (expect[i, j] != actual[i, j])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares element by element up to expect.Length. Equals calls it for both
        /// PriorityCodePoint and VlanId. actual must be at least that long, and any extra trailing
        /// elements in actual are ignored.
        /// </summary>
        protected bool IsSameVlan(int[] expect, int[] actual)
        {
            for (int i = 0; i < expect.Length; i++)
            {
                if (expect[i] != actual[i])
                {
                    return false;
                }
            }
            return true;
        }

        //  リレー制限機能：リレー制限モード(デフォルト:OFF）
        protected bool IsSameMacFilter(string[] expect, string[] actual)
        {
            // The loop runs over expect's length, so the result depends only on the first
            // expect.Length entries of actual, which must exist.
            for (int i = 0; i < expect.Length; i++)
            {
                // C#'s string != compares contents, so two separately built strings with the same
                // characters count as equal, and two nulls also count as equal.
                if (expect[i] != actual[i])
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// The same element-wise check as IsSameVlan, used by Equals for the IPv6 array; actual
        /// must be at least as long as expect.
        /// </summary>
        protected bool IsSameIPv6(int[] expect, int[] actual)
        {
            // With the default eight-element arrays this makes at most eight comparisons and stops
            // at the first difference.
            for (int i = 0; i < expect.Length; i++)
            {
                if (expect[i] != actual[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// SQL文字列リテラル用に単一引用符をエスケープします。
        /// </summary>
        /// <param name="value">対象文字列</param>
        /// <returns>エスケープ後の文字列</returns>
        private static string EscapeSql(string value)
        {
            // A null value is returned as null. The callers then concatenate it between quotes,
            // which yields '' because C# string concatenation treats null as empty.
            if (value == null)
            {
                return value;
            }
            // Doubling each single quote is how a standard SQL string literal holds a quote
            // character. For example, x'y becomes x''y and is stored as x'y once the statement is
            // parsed. Other characters pass through unchanged.
            return value.Replace("'", "''");
        }

    }

}
