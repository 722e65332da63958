/*
 * Holds a PLC terminal's multi-hop communication settings: CMSR routing parameters, restriction
 * filter (CONAPP) values and time-division authentication values. It moves them between the
 * terminal record, a CSV file or string, and a CMSR set-register command. The public properties
 * forward to three holder objects built in the constructor, so this class itself keeps only the
 * notification switch and handlers. Integer settings use -1 as a not-entered marker written by
 * Reset. Each setting also has a per-item Enabled flag: the IsValid properties reject an enabled
 * -1, while CMSRParam and ApplyCurrentSettingsToPLCTerminal copy only enabled items. Load paths
 * call Reset first, so anything the source leaves out stays at its reset value, and the holders
 * are handed NotifyPropertyChanged as their change callback.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace hdplcmnt
{
    /// <summary>
    /// マルチホップ通信設定 ビジネスロジック
    /// </summary>
    public class MultiHopSetting : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// リンクコスト閾値の選択項目
        /// </summary>
        public static readonly string[] LINK_THRESHOLD_ITEM = { "40Mbps", "55Mbps" };

        //CMSRの管理データ
        protected MultiHopSettingCMSR ObjCMSR;

        //CONAPPの管理データ
        protected MultiHopSettingCONAPP ObjCONAPP;

        //CSVIOの管理データ
        protected MultiHopSettingCSVAccess ObjCSVAccess;

        //時分割認証の管理データ
        protected MultiHopSettingAuthentication ObjAuthentication;
        #region 変更通知デリゲート

        /// <summary>
        /// 属性の変更通知捕捉用のハンドラ
        /// </summary>
        /// <param name="sender">変更通知イベントの送信元</param>
        /// <param name="propertyName">変更された属性名</param>
        public delegate void PropertyChangedMethod(object sender, string propertyName);

        /// <summary>
        /// 属性の変更通知捕捉用のハンドラ
        /// </summary>
        public PropertyChangedMethod PropertyChenged;
        #endregion

        #region CMSRの属性

        /// <summary>
        /// Hello動作状態保持時間(秒)
        /// </summary>
        public int HelloInterval
        {
            // This property has no backing field; reads and writes go straight to the CMSR holder.
            // A value set here is what IsValidCMSR, CMSRParam, ApplyCurrentSettingsToPLCTerminal
            // and the CSV export later see. Reset puts -1 here, and IsValidCMSR treats that as not
            // entered only while HelloIntervalEnabled is true.
            get { return ObjCMSR.HelloInterval; }
            set { ObjCMSR.HelloInterval = value; }
        }

        /// <summary>
        /// TopologyReport動作状態通知時間(秒)
        /// </summary>
        public int TopologyReportInterval
        {
            // CMSRParam sends this under TOPOLOGYREPORT_INTERVAL only when
            // TopologyReportIntervalEnabled is true. With the flag off, the value is neither sent
            // nor copied to the terminal record, whatever it holds.
            get { return ObjCMSR.TopologyReportInterval; }
            set { ObjCMSR.TopologyReportInterval = value; }
        }

        /// <summary>
        /// 経路情報の有効期限閾値
        /// </summary>
        public int RouteValidCount
        {
            // This value is paired with RouteValidCountEnabled. The pair decides on its own
            // whether this one setting is checked, sent and written back, independent of the other
            // CMSR items.
            get { return ObjCMSR.RouteValidCount; }
            set { ObjCMSR.RouteValidCount = value; }
        }

        /// <summary>
        /// 低速動作比率(TopologyReport通知周期)
        /// </summary>
        public int SlowModeRatio
        {
            get { return ObjCMSR.SlowModeRatio; }
            set { ObjCMSR.SlowModeRatio = value; }
        }

        /// <summary>
        /// Helloメッセージ送信回数
        /// </summary>
        public int HelloMaxCount
        {
            get { return ObjCMSR.HelloMaxCount; }
            set { ObjCMSR.HelloMaxCount = value; }
        }

        /// <summary>
        /// リンク品質の推定平均伝送速度の次数
        /// </summary>
        public int LinkRawcostAlpha
        {
            get { return ObjCMSR.LinkRawcostAlpha; }
            set { ObjCMSR.LinkRawcostAlpha = value; }
        }

        /// <summary>
        /// 合計コストの次数
        /// </summary>
        public int RouteCostAlpha
        {
            get { return ObjCMSR.RouteCostAlpha; }
            set { ObjCMSR.RouteCostAlpha = value; }
        }

        /// <summary>
        /// 対称時のリンク品質の推定伝送速度の余剰伝送速度
        /// </summary>
        public int LinkNotifiedAdvantage
        {
            get { return ObjCMSR.LinkNotifiedAdvantage; }
            set { ObjCMSR.LinkNotifiedAdvantage = value; }
        }

        /// <summary>
        /// 片方向時のリンク品質の推定伝送速度の余剰伝送速度
        /// </summary>
        public int Link2WayAdvantage
        {
            get { return ObjCMSR.Link2WayAdvantage; }
            set { ObjCMSR.Link2WayAdvantage = value; }
        }

        /// <summary>
        /// リンク品質の推定伝送速度のペナルティ
        /// </summary>
        public int LinkRawcostPenalty
        {
            get { return ObjCMSR.LinkRawcostPenalty; }
            set { ObjCMSR.LinkRawcostPenalty = value; }
        }

        /// <summary>
        /// 向通知済み状態時のリンク品質の推定伝送速度の初期値
        /// </summary>
        public int LinkRawcostNotifiedThreshold
        {
            get { return ObjCMSR.LinkRawcostNotifiedThreshold; }
            set { ObjCMSR.LinkRawcostNotifiedThreshold = value; }
        }

        /// <summary>
        /// 向通知済み状態時のリンク品質の推定伝送速度の現在速度の下限値
        /// </summary>
        public int LinkRawcostLowerThreshold
        {
            get { return ObjCMSR.LinkRawcostLowerThreshold; }
            set { ObjCMSR.LinkRawcostLowerThreshold = value; }
        }

        /// <summary>
        /// マルチホップ設定MAC
        /// </summary>
        public MacAddress LinkupperHighPriority
        {
            // Unlike the integer settings, this is a MacAddress. Reset replaces it with a new
            // MacAddress instead of -1, and IsValidCMSR tests its string form for emptiness.
            // CMSRParam sends its RawAddress cast to long, and ApplyCurrentSettingsToPLCTerminal
            // stores its string form in the record.
            get { return ObjCMSR.LinkupperHighPriority; }
            set { ObjCMSR.LinkupperHighPriority = value; }
        }

        /// <summary>
        /// ユニキャスト最大送信回数
        /// </summary>
        public int MaxUCSendCount
        {
            // CMSRParam sends this whether or not the version 2 flag is passed, unlike the three
            // relay settings that follow it.
            get { return ObjCMSR.MaxUCSendCount; }
            set { ObjCMSR.MaxUCSendCount = value; }
        }

        /// <summary>
        /// フラッディング送信の待機スロット数
        /// </summary>
        public int FLWaitSlotnum
        {
            get { return ObjCMSR.FLWaitSlotnum; }
            set { ObjCMSR.FLWaitSlotnum = value; }
        }

        /// <summary>
        /// ユニキャスト中継モード
        /// </summary>
        public int Uc_Seq_Mode
        {
            // CMSRParam adds this only when isCMSRver2 is true. ApplyCurrentSettingsToPLCTerminal
            // copies it whenever Uc_Seq_ModeEnabled is set, with no version check, and IsValidCMSR
            // also checks it for -1 regardless of version.
            get { return ObjCMSR.Uc_Seq_Mode; }
            set { ObjCMSR.Uc_Seq_Mode = value; }
        }

        /// <summary>
        /// マルチキャスト中継モード
        /// </summary>
        public int Fl_Seq_Mode
        {
            get { return ObjCMSR.Fl_Seq_Mode; }
            set { ObjCMSR.Fl_Seq_Mode = value; }
        }

        /// <summary>
        /// マルチキャスト最大中継回数
        /// </summary>
        public int Max_Fl_Relay_Num
        {
            get { return ObjCMSR.Max_Fl_Relay_Num; }
            set { ObjCMSR.Max_Fl_Relay_Num = value; }
        }

        /// <summary>
        /// 制限フィルタ値（端末）
        /// </summary>
        public bool TermLimitFunc
        {
            // This is stored in the CONAPP holder, not in CMSR. SetSettingsFromPLCTerminalInfo
            // fills it only from a master-mode record, and ApplyCurrentSettingsToPLCTerminal
            // writes it back inverted only in that mode. For a terminal-mode record it keeps the
            // false set by Reset.
            get { return ObjCONAPP.TermLimitFunc; }
            set { ObjCONAPP.TermLimitFunc = value; }
        }

        /// <summary>
        /// 制限フィルタ値（親機）
        /// </summary>
        public bool MstLimitFunc
        {
            // This is the terminal-mode counterpart of TermLimitFunc. It is loaded and written
            // back only when the record is not in master mode, with the same inversion on the way
            // out.
            get { return ObjCONAPP.MstLimitFunc; }
            set { ObjCONAPP.MstLimitFunc = value; }
        }

        /// <summary>
        /// MACアドレス設定(CONAPP)
        /// </summary>
        public MacAddress PlcMacAddr
        {
            // This is loaded only from a terminal-mode record. IsValidCONAPP refuses the CONAPP
            // group while its string form is empty. ApplyCurrentSettingsToPLCTerminal writes that
            // string form back only for a terminal-mode record with ConappEnabled set.
            get { return ObjCONAPP.PlcMacAddr; }
            set { ObjCONAPP.PlcMacAddr = value; }
        }

        /// <summary>
        /// 時分割認証通知における待ち時間の割合設定値(固定)
        /// </summary>
        public int Auth_fixWaitTimeRatio
        {
            // This is stored in the authentication holder and never goes into CMSRParam. Reset
            // sets it to -1. IsValidAuthentication rejects that marker only while
            // Auth_fixWaitTimeRatioEnabled is true, and the terminal record receives the value
            // only under the same flag.
            get { return ObjAuthentication.Auth_fixWaitTimeRatio; }
            set { ObjAuthentication.Auth_fixWaitTimeRatio = value; }
        }

        /// <summary>
        /// 時分割認証通知における待ち時間の割合設定値(ランダム)
        /// </summary>
        public int Auth_randomWaitTimeRatio
        {
            get { return ObjAuthentication.Auth_randomWaitTimeRatio; }
            set { ObjAuthentication.Auth_randomWaitTimeRatio = value; }
        }

        /// <summary>
        /// 時分割認証通知のリトライ時の待ち時間の係数設定値
        /// </summary>
        public int Auth_retryWaitTimeRatio
        {
            get { return ObjAuthentication.Auth_retryWaitTimeRatio; }
            set { ObjAuthentication.Auth_retryWaitTimeRatio = value; }
        }

        /// <summary>
        /// 時分割認証通知の回答待ち時間の単位設定値
        /// </summary>
        public int Auth_waitTimeSlotWidth
        {
            get { return ObjAuthentication.Auth_waitTimeSlotWidth; }
            set { ObjAuthentication.Auth_waitTimeSlotWidth = value; }
        }

        /// <summary>
        /// 時分割認証通知のタイムアウト時間の設定値
        /// </summary>
        public int Auth_Timeout
        {
            get { return ObjAuthentication.Auth_Timeout; }
            set { ObjAuthentication.Auth_Timeout = value; }
        }
        #endregion

        #region CMSR version-up対応
        /// <summary>
        /// リンク品質の推定伝送速度のHighPriority初回値
        /// </summary>
        public int LinkRawCostHighPriorityValid
        {
            // This belongs to the second CMSR group. CMSRParam sends it only when isCMSRver2 is
            // true and LinkRawCostHighPriorityValidEnabled is set; the CSV and terminal-record
            // paths handle it like the other integers.
            get { return ObjCMSR.LinkRawCostHighPriorityValid; }
            set { ObjCMSR.LinkRawCostHighPriorityValid = value; }
        }

        /// <summary>
        /// リンク品質の推定伝送速度のHighPriority有効時間
        /// </summary>
        public int LinkRawCostHighPriorityInvalid
        {
            get { return ObjCMSR.LinkRawCostHighPriorityInvalid; }
            set { ObjCMSR.LinkRawCostHighPriorityInvalid = value; }
        }

        /// <summary>
        /// 双方向リンクホールド時間（on/off）
        /// </summary>
        /// <remarks>
        /// falseで送信する時だけはVERSION_NG、それ以外はすべてVERSION_COMPLETE
        /// </remarks>
        public bool TermComEnabled
        {
            // The stored int is exposed as a bool that is true only when it equals
            // VERSION_COMPLETE. After Reset the stored value is -1, so this reads false, exactly
            // as a stored VERSION_NG would. IsValidCMSR, CMSRParam and the terminal record all use
            // the stored int, not this bool.
            get { return ObjCMSR.TermComEnabled == (int)HDPLC_CMD.PLCParamDataDef.eTermComEnabled.VERSION_COMPLETE; }
            // true stores VERSION_COMPLETE and false stores VERSION_NG, so writing through this
            // property overwrites the -1 left by Reset with one of the two enum values.
            set { ObjCMSR.TermComEnabled = value ? (int)HDPLC_CMD.PLCParamDataDef.eTermComEnabled.VERSION_COMPLETE : (int)HDPLC_CMD.PLCParamDataDef.eTermComEnabled.VERSION_NG; }
        }

        /// <summary>
        /// 生存している隣接強化待ち受け時間（データSUMによる隣接維持判定時間）
        /// </summary>
        public int LinkRawCostNeighborValid
        {
            // This is another second-group value: it is sent only with isCMSRver2, but it is
            // loaded, validated and written to the terminal record like any first-group value.
            get { return ObjCMSR.LinkRawCostNeighborValid; }
            set { ObjCMSR.LinkRawCostNeighborValid = value; }
        }

        /// <summary>
        /// 生存していない隣接経路切断待ち受け時間（データSUMによる隣接維持判定時間）
        /// </summary>
        public int LinkRawCostNeighborInvalid
        {
            get { return ObjCMSR.LinkRawCostNeighborInvalid; }
            set { ObjCMSR.LinkRawCostNeighborInvalid = value; }
        }

        /// <summary>
        /// 隣接品質情報の経路影響度
        /// </summary>
        public int LinkRawCostRouteErrThreshold
        {
            get { return ObjCMSR.LinkRawCostRouteErrThreshold; }
            set { ObjCMSR.LinkRawCostRouteErrThreshold = value; }
        }
        #endregion

        #region CMSRの有効、無効
        /// <summary>
        /// CMSR有効時のみ入力値を装置へ適用
        /// </summary>
        public bool CMSREnabled
        {
            // This is the master switch for the CMSR group. ReqCMSR reads the same flag, and
            // IsValidCMSR returns false at once while it is false. Reset clears it and
            // CMSRcheckedReset does not. CMSRParam and ApplyCurrentSettingsToPLCTerminal never
            // read it; they follow only the per-item flags.
            get { return ObjCMSR.CMSREnabled; }
            set { ObjCMSR.CMSREnabled = value; }
        }

        /// <summary>
        /// Hello動作状態保持時間(秒)
        /// </summary>
        public bool HelloIntervalEnabled
        {
            // This is the per-item flag for HelloInterval, held apart from the value. It gates
            // IsValidCMSR's -1 check, CMSRParam and ApplyCurrentSettingsToPLCTerminal for that one
            // setting. Reset leaves per-item flags untouched; only CMSRcheckedReset clears them.
            get { return ObjCMSR.HelloIntervalEnabled; }
            set { ObjCMSR.HelloIntervalEnabled = value; }
        }

        /// <summary>
        /// TopologyReport動作状態通知時間(秒)
        /// </summary>
        public bool TopologyReportIntervalEnabled
        {
            get { return ObjCMSR.TopologyReportIntervalEnabled; }
            set { ObjCMSR.TopologyReportIntervalEnabled = value; }
        }

        /// <summary>
        /// 経路情報の有効期限閾値
        /// </summary>
        public bool RouteValidCountEnabled
        {
            get { return ObjCMSR.RouteValidCountEnabled; }
            set { ObjCMSR.RouteValidCountEnabled = value; }
        }

        /// <summary>
        /// 低速動作比率(TopologyReport通知周期)
        /// </summary>
        public bool SlowModeRatioEnabled
        {
            get { return ObjCMSR.SlowModeRatioEnabled; }
            set { ObjCMSR.SlowModeRatioEnabled = value; }
        }

        /// <summary>
        /// Helloメッセージ送信回数
        /// </summary>
        public bool HelloMaxCountEnabled
        {
            get { return ObjCMSR.HelloMaxCountEnabled; }
            set { ObjCMSR.HelloMaxCountEnabled = value; }
        }

        /// <summary>
        /// リンク品質の推定平均伝送速度の次数
        /// </summary>
        public bool LinkRawcostAlphaEnabled
        {
            get { return ObjCMSR.LinkRawcostAlphaEnabled; }
            set { ObjCMSR.LinkRawcostAlphaEnabled = value; }
        }

        /// <summary>
        /// 合計コストの次数
        /// </summary>
        public bool RouteCostAlphaEnabled
        {
            get { return ObjCMSR.RouteCostAlphaEnabled; }
            set { ObjCMSR.RouteCostAlphaEnabled = value; }
        }

        /// <summary>
        /// 対称時のリンク品質の推定伝送速度の余剰伝送速度
        /// </summary>
        public bool LinkNotifiedAdvantageEnabled
        {
            get { return ObjCMSR.LinkNotifiedAdvantageEnabled; }
            set { ObjCMSR.LinkNotifiedAdvantageEnabled = value; }
        }

        /// <summary>
        /// 片方向時のリンク品質の推定伝送速度の余剰伝送速度
        /// </summary>
        public bool Link2WayAdvantageEnabled
        {
            get { return ObjCMSR.Link2WayAdvantageEnabled; }
            set { ObjCMSR.Link2WayAdvantageEnabled = value; }
        }

        /// <summary>
        /// リンク品質の推定伝送速度のペナルティ
        /// </summary>
        public bool LinkRawcostPenaltyEnabled
        {
            get { return ObjCMSR.LinkRawcostPenaltyEnabled; }
            set { ObjCMSR.LinkRawcostPenaltyEnabled = value; }
        }

        /// <summary>
        /// 向通知済み状態時のリンク品質の推定伝送速度の初期値
        /// </summary>
        public bool LinkRawcostNotifiedThresholdEnabled
        {
            get { return ObjCMSR.LinkRawcostNotifiedThresholdEnabled; }
            set { ObjCMSR.LinkRawcostNotifiedThresholdEnabled = value; }
        }

        /// <summary>
        /// 向通知済み状態時のリンク品質の推定伝送速度の現在速度の下限値
        /// </summary>
        public bool LinkRawcostLowerThresholdEnabled
        {
            get { return ObjCMSR.LinkRawcostLowerThresholdEnabled; }
            set { ObjCMSR.LinkRawcostLowerThresholdEnabled = value; }
        }

        /// <summary>
        /// マルチホップ設定MAC
        /// </summary>
        public bool LinkupperHighPriorityEnabled
        {
            // This flag covers the MAC setting. When it is true, IsValidCMSR tests the MAC's
            // string form instead of a -1 marker.
            get { return ObjCMSR.LinkupperHighPriorityEnabled; }
            set { ObjCMSR.LinkupperHighPriorityEnabled = value; }
        }

        /// <summary>
        /// ユニキャスト最大送信回数
        /// </summary>
        public bool MaxUCSendCountEnabled
        {
            get { return ObjCMSR.MaxUCSendCountEnabled; }
            set { ObjCMSR.MaxUCSendCountEnabled = value; }
        }

        /// <summary>
        /// フラッディング送信の待機スロット数
        /// </summary>
        public bool FLWaitSlotnumEnabled
        {
            get { return ObjCMSR.FLWaitSlotnumEnabled; }
            set { ObjCMSR.FLWaitSlotnumEnabled = value; }
        }

        /// <summary>
        /// ユニキャスト中継モード
        /// </summary>
        public bool Uc_Seq_ModeEnabled
        {
            get { return ObjCMSR.Uc_Seq_ModeEnabled; }
            set { ObjCMSR.Uc_Seq_ModeEnabled = value; }
        }

        /// <summary>
        /// マルチキャスト中継モード
        /// </summary>
        public bool Fl_Seq_ModeEnabled
        {
            get { return ObjCMSR.Fl_Seq_ModeEnabled; }
            set { ObjCMSR.Fl_Seq_ModeEnabled = value; }
        }

        /// <summary>
        /// マルチキャスト最大中継回数
        /// </summary>
        public bool Max_Fl_Relay_NumEnabled
        {
            get { return ObjCMSR.Max_Fl_Relay_NumEnabled; }
            set { ObjCMSR.Max_Fl_Relay_NumEnabled = value; }
        }

        /// <summary>
        /// CONAPP有効時のみ入力値を装置へ適用
        /// </summary>
        public bool ConappEnabled
        {
            // This is the master switch for CONAPP, read again by ReqCONAPP. Unlike the CMSR
            // switch, ApplyCurrentSettingsToPLCTerminal does read it: while it is false, no filter
            // value or MAC address reaches the terminal record. CONAPP has no per-item flags.
            get { return ObjCONAPP.ConappEnabled; }
            set { ObjCONAPP.ConappEnabled = value; }
        }

        /// <summary>
        /// 時分割認証有効時のみ入力値を装置へ適用
        /// </summary>
        public bool AuthEnabled
        {
            // This is the master switch for authentication, read by ReqAuthentication and
            // therefore by IsValidAuthentication. ApplyCurrentSettingsToPLCTerminal does not read
            // it and copies the authentication values by their per-item flags alone.
            get { return ObjAuthentication.AuthEnabled; }
            set { ObjAuthentication.AuthEnabled = value; }
        }

        /// <summary>
        /// 時分割認証通知における待ち時間の割合設定値(固定)のチェックON/OFF
        /// </summary>
        public bool Auth_fixWaitTimeRatioEnabled
        {
            // This is the per-item flag for Auth_fixWaitTimeRatio. AUTHcheckedReset clears it
            // together with the other authentication flags, while Reset leaves it as it was.
            get { return ObjAuthentication.Auth_fixWaitTimeRatioEnabled; }
            set { ObjAuthentication.Auth_fixWaitTimeRatioEnabled = value; }
        }

        /// <summary>
        /// 時分割認証通知における待ち時間の割合設定値(ランダム)のチェックON/OFF
        /// </summary>
        public bool Auth_randomWaitTimeRatioEnabled
        {
            get { return ObjAuthentication.Auth_randomWaitTimeRatioEnabled; }
            set { ObjAuthentication.Auth_randomWaitTimeRatioEnabled = value; }
        }

        /// <summary>
        /// 時分割認証通知のリトライ時の待ち時間の係数設定値のチェックON/OFF
        /// </summary>
        public bool Auth_retryWaitTimeRatioEnabled
        {
            get { return ObjAuthentication.Auth_retryWaitTimeRatioEnabled; }
            set { ObjAuthentication.Auth_retryWaitTimeRatioEnabled = value; }
        }

        /// <summary>
        /// 時分割認証通知の回答待ち時間の単位設定値のチェックON/OFF
        /// </summary>
        public bool Auth_waitTimeSlotWidthEnabled
        {
            get { return ObjAuthentication.Auth_waitTimeSlotWidthEnabled; }
            set { ObjAuthentication.Auth_waitTimeSlotWidthEnabled = value; }
        }

        /// <summary>
        /// 時分割認証通知のタイムアウト時間の設定値のチェックON/OFF
        /// </summary>
        public bool Auth_TimeoutEnabled
        {
            get { return ObjAuthentication.Auth_TimeoutEnabled; }
            set { ObjAuthentication.Auth_TimeoutEnabled = value; }
        }
        #endregion

        #region CMSR version-up対応
        /// <summary>
        /// リンク品質の推定伝送速度のHighPriority初回値
        /// </summary>
        public bool LinkRawCostHighPriorityValidEnabled
        {
            // When this flag is set, IsValidCMSR checks the paired value for -1. That check still
            // applies if CMSRParam is later called with isCMSRver2 false and leaves the value out
            // of the command.
            get { return ObjCMSR.LinkRawCostHighPriorityValidEnabled; }
            set { ObjCMSR.LinkRawCostHighPriorityValidEnabled = value; }
        }

        /// <summary>
        /// リンク品質の推定伝送速度のHighPriority有効時間
        /// </summary>
        public bool LinkRawCostHighPriorityInvalidEnabled
        {
            get { return ObjCMSR.LinkRawCostHighPriorityInvalidEnabled; }
            set { ObjCMSR.LinkRawCostHighPriorityInvalidEnabled = value; }
        }

        /// <summary>
        /// 双方向リンクホールド時間（on/off）
        /// </summary>
        public bool TermComEnabledEnabled
        {
            // This decides whether TermComEnabled is handled at all; TermComEnabled itself holds
            // the on/off value. With this false, the stored value is not checked, sent or copied
            // to the terminal record, whatever the bool property reads.
            get { return ObjCMSR.TermComEnabledEnabled; }
            set { ObjCMSR.TermComEnabledEnabled = value; }
        }

        /// <summary>
        /// 生存している隣接強化待ち受け時間（データSUMによる隣接維持判定時間）
        /// </summary>
        public bool LinkRawCostNeighborValidEnabled
        {
            get { return ObjCMSR.LinkRawCostNeighborValidEnabled; }
            set { ObjCMSR.LinkRawCostNeighborValidEnabled = value; }
        }

        /// <summary>
        /// 生存していない隣接経路切断待ち受け時間（データSUMによる隣接維持判定時間）
        /// </summary>
        public bool LinkRawCostNeighborInvalidEnabled
        {
            get { return ObjCMSR.LinkRawCostNeighborInvalidEnabled; }
            set { ObjCMSR.LinkRawCostNeighborInvalidEnabled = value; }
        }

        /// <summary>
        /// 隣接品質情報の経路影響度
        /// </summary>
        public bool LinkRawCostRouteErrThresholdEnabled
        {
            get { return ObjCMSR.LinkRawCostRouteErrThresholdEnabled; }
            set { ObjCMSR.LinkRawCostRouteErrThresholdEnabled = value; }
        }
        #endregion

        #region 装置へ設定可能な設定値の取得
        /// <summary>
        /// CMSRを設定可能?
        /// </summary>
        public bool ReqCMSR
        {
            // This is a read-only view of CMSREnabled. Switching the group on or off has to go
            // through CMSREnabled, which has the setter.
            get { return ObjCMSR.CMSREnabled; }
        }

        /// <summary>
        /// CONAPPを設定可能?
        /// </summary>
        public bool ReqCONAPP
        {
            // This reads ConappEnabled with no setter of its own, and IsValidCONAPP starts from
            // it.
            get { return ObjCONAPP.ConappEnabled; }
        }

        /// <summary>
        /// 時分割認証を設定可能?
        /// </summary>
        public bool ReqAuthentication
        {
            // This reads AuthEnabled with no setter of its own, and IsValidAuthentication starts
            // from it.
            get { return ObjAuthentication.AuthEnabled; }
        }

        /// <summary>
        /// 入力値内容は装置へ通知可能な値か
        /// </summary>
        public bool IsValidCMSR
        {
            get
            {
                // The group switch is checked first, so a switched-off group is reported as not
                // sendable even if every value is filled in.
                if (ReqCMSR == false)
                {       // CMSRが無効の時
                    return false;               // CMSRを設定させない
                }

                // 各値の入力値を確認(ENABLEDがtrueかつ、初期値-1が入力されている場合はNG)
                if ((ObjCMSR.HelloIntervalEnabled && (ObjCMSR.HelloInterval == -1))                                                                      // CMSRの属性の値が-1であるならば
                    || (ObjCMSR.TopologyReportIntervalEnabled && (ObjCMSR.TopologyReportInterval == -1))
                    || (ObjCMSR.RouteValidCountEnabled && (ObjCMSR.RouteValidCount == -1))
                    || (ObjCMSR.SlowModeRatioEnabled && (ObjCMSR.SlowModeRatio == -1))
                    || (ObjCMSR.HelloMaxCountEnabled && (ObjCMSR.HelloMaxCount == -1))
                    || (ObjCMSR.LinkRawcostAlphaEnabled && (ObjCMSR.LinkRawcostAlpha == -1))
                    || (ObjCMSR.RouteCostAlphaEnabled && (ObjCMSR.RouteCostAlpha == -1))
                    || (ObjCMSR.LinkNotifiedAdvantageEnabled && (ObjCMSR.LinkNotifiedAdvantage == -1))
                    || (ObjCMSR.Link2WayAdvantageEnabled && (ObjCMSR.Link2WayAdvantage == -1))
                    || (ObjCMSR.LinkRawcostPenaltyEnabled && (ObjCMSR.LinkRawcostPenalty == -1))
                    || (ObjCMSR.LinkRawcostNotifiedThresholdEnabled && (ObjCMSR.LinkRawcostNotifiedThreshold == -1))
                    || (ObjCMSR.LinkRawcostLowerThresholdEnabled && (ObjCMSR.LinkRawcostLowerThreshold == -1))
                    || (ObjCMSR.LinkupperHighPriorityEnabled && (ObjCMSR.LinkupperHighPriority.ToString() == ""))              //親機MAC値が空ならば
                    || (ObjCMSR.MaxUCSendCountEnabled && (ObjCMSR.MaxUCSendCount == -1))
                    || (ObjCMSR.FLWaitSlotnumEnabled && (ObjCMSR.FLWaitSlotnum == -1))
                    || (ObjCMSR.Uc_Seq_ModeEnabled && (ObjCMSR.Uc_Seq_Mode == -1))
                    || (ObjCMSR.Fl_Seq_ModeEnabled && (ObjCMSR.Fl_Seq_Mode == -1))
                    || (ObjCMSR.Max_Fl_Relay_NumEnabled && (ObjCMSR.Max_Fl_Relay_Num == -1))
                    || (ObjCMSR.LinkRawCostHighPriorityValidEnabled && (ObjCMSR.LinkRawCostHighPriorityValid == -1))
                    || (ObjCMSR.LinkRawCostHighPriorityInvalidEnabled && (ObjCMSR.LinkRawCostHighPriorityInvalid == -1))
                    || (ObjCMSR.TermComEnabledEnabled && (ObjCMSR.TermComEnabled == -1))
                    || (ObjCMSR.LinkRawCostNeighborValidEnabled && (ObjCMSR.LinkRawCostNeighborValid == -1))
                    || (ObjCMSR.LinkRawCostNeighborInvalidEnabled && (ObjCMSR.LinkRawCostNeighborInvalid == -1))
                || (ObjCMSR.LinkRawCostRouteErrThresholdEnabled && (ObjCMSR.LinkRawCostRouteErrThreshold == -1))
                )
                {
                    // Example: after Reset, with HelloIntervalEnabled true and HelloInterval still
                    // -1, the first term is true and the getter returns false here. With the flag
                    // false, the same -1 is ignored. The MAC term fails only when the MAC's string
                    // form is empty. The second-group items are checked whatever the device
                    // version.
                    return false;                                                    // CMSRを設定させない
                }
                // This is reached when CMSR is on and no enabled item holds its marker. Values are
                // not range-checked here, so for HelloInterval a 0 or a 500 passes just as a 10
                // does.
                return true;                                                        // それ以外の場合はCMSRを設定させる
            }
        }

        /// <summary>
        /// 入力値内容は装置へ通知可能な値か
        /// </summary>
        public bool IsValidCONAPP
        {
            get
            {
                // ReqCONAPP is ConappEnabled. Past this check, the ConappEnabled term in the next
                // condition is therefore always true, and the result depends only on the MAC
                // address's string form.
                if (ReqCONAPP == false)
                {       // 制限フィルタが無効の時
                    return false;               // 制限フィルタは設定させない
                }

                // 入力値を確認(有効変数がtrueかつ、親機MAC値が空の場合はNG)
                if (ObjCONAPP.ConappEnabled && (ObjCONAPP.PlcMacAddr.ToString() == ""))
                {                                // 親機MAC値が空ならば
                    // An empty MAC string form refuses the whole CONAPP group. The filter booleans
                    // are not inspected, so any combination of them passes once a MAC is present.
                    return false;                                                    // 制限フィルタを設定させない
                }
                return true;                                                        // それ以外の場合は制限フィルタを設定させる
            }
        }

        /// <summary>
        /// 入力値内容は装置へ通知可能な値か
        /// </summary>
        public bool IsValidAuthentication
        {
            get
            {
                // This mirrors the CMSR check: authentication switched off is never sendable,
                // regardless of its values.
                if (ReqAuthentication == false)
                {       // 時分割認証が無効の時
                    return false;               // 時分割認証は設定させない
                }

                // 各値の入力値を確認(ENABLEDがtrueかつ、初期値-1が入力されている場合はNG)
                if ((ObjAuthentication.Auth_fixWaitTimeRatioEnabled && (ObjAuthentication.Auth_fixWaitTimeRatio == -1))
                    || (ObjAuthentication.Auth_randomWaitTimeRatioEnabled && (ObjAuthentication.Auth_randomWaitTimeRatio == -1))
                    || (ObjAuthentication.Auth_retryWaitTimeRatioEnabled && (ObjAuthentication.Auth_retryWaitTimeRatio == -1))
                    || (ObjAuthentication.Auth_waitTimeSlotWidthEnabled && (ObjAuthentication.Auth_waitTimeSlotWidth == -1))
                    || (ObjAuthentication.Auth_TimeoutEnabled && (ObjAuthentication.Auth_Timeout == -1))
                )
                {
                    // Example: AuthEnabled true, Auth_TimeoutEnabled true and Auth_Timeout left at
                    // -1 from Reset ends here with false. Clearing Auth_TimeoutEnabled instead
                    // lets the same state pass.
                    return false;                                                    // 時分割認証を設定させない
                }
                // As with CMSR, only the -1 marker is rejected; any other integer is accepted
                // without a range check.
                return true;                                                        // それ以外の場合は時分割認証を設定させる
            }
        }
        #endregion

        #region デバイスへの値の保存(データ生成)
        /// <summary>
        /// Builds the CMSR set-register command from the current values, adding one (parameter id,
        /// value) entry per enabled setting. It reads neither CMSREnabled nor IsValidCMSR, so an
        /// enabled item still holding -1 is added as -1. Example: with only HelloIntervalEnabled
        /// and Uc_Seq_ModeEnabled set and isCMSRver2 false, the command gets one entry,
        /// HELLO_INTERVAL. With every flag off it carries no parameters.
        /// </summary>
        public HDPLC_CMD.MHPParamCMSR CMSRParam(bool isCMSRver2)
        {
            // MHP設定パラメータを生成
            HDPLC_CMD.MHPParamCMSR ret = new HDPLC_CMD.MHPParamCMSR(null
                , HDPLC_CMD.PLC_CMD_ID_M1.MHP_CMSR_SET_REG
                , HDPLC_CMD.PLC_CMD_ID.MAX_PLC_CMD_ID);
            // This is called once, before any Add. Entries are then added in the fixed order
            // written below, not in the order their flags were set.
            ret.CreateParamSizeDictionary(null);

            // 送信条件を満たしているパラメータを格納
            if (ObjCMSR.HelloIntervalEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.HELLO_INTERVAL, ObjCMSR.HelloInterval);
            }
            if (ObjCMSR.TopologyReportIntervalEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.TOPOLOGYREPORT_INTERVAL, ObjCMSR.TopologyReportInterval);
            }
            if (ObjCMSR.RouteValidCountEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.ROUTE_VALIDCOUNT, ObjCMSR.RouteValidCount);
            }
            if (ObjCMSR.SlowModeRatioEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.SLOWMODE_RATIO, ObjCMSR.SlowModeRatio);
            }
            if (ObjCMSR.HelloMaxCountEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.HELLO_MAXCOUNT, ObjCMSR.HelloMaxCount);
            }
            if (ObjCMSR.LinkRawcostAlphaEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_RAWCOST_ALPHA, ObjCMSR.LinkRawcostAlpha);
            }
            if (ObjCMSR.RouteCostAlphaEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.ROUTE_COST_ALPHA, ObjCMSR.RouteCostAlpha);
            }
            if (ObjCMSR.LinkNotifiedAdvantageEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_NOTIFIED_ADVANTAGE, ObjCMSR.LinkNotifiedAdvantage);
            }
            if (ObjCMSR.Link2WayAdvantageEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_2WAY_ADVANTAGE, ObjCMSR.Link2WayAdvantage);
            }
            if (ObjCMSR.LinkRawcostPenaltyEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_RAWCOST_PENALTY, ObjCMSR.LinkRawcostPenalty);
            }
            if (ObjCMSR.LinkRawcostNotifiedThresholdEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_RAWCOST_NOTIFIEDTHRESHOLD, ObjCMSR.LinkRawcostNotifiedThreshold);
            }
            if (ObjCMSR.LinkRawcostLowerThresholdEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_RAWCOST_LOWERTHRESHOLD, ObjCMSR.LinkRawcostLowerThreshold);
            }
            if (ObjCMSR.LinkupperHighPriorityEnabled)
            {
                // The MAC address goes in as its RawAddress cast to long, while every other entry
                // is an int value.
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_UPPER_HIGH_PRIORITY, (long)ObjCMSR.LinkupperHighPriority.RawAddress);
            }
            if (ObjCMSR.MaxUCSendCountEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.MAX_UCSEND_COUNT, ObjCMSR.MaxUCSendCount);
            }
            if (ObjCMSR.FLWaitSlotnumEnabled)
            {
                ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.FL_WAIT_SLOT_NUM, ObjCMSR.FLWaitSlotnum);
            }
            // With isCMSRver2 false, the entries below are skipped even when their flags are set.
            // The same object can therefore yield a shorter command without changing any flag.
            if (isCMSRver2)
            {   // CMSR2.0以降のみ
                if (ObjCMSR.Uc_Seq_ModeEnabled)
                {
                    ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.UCAST_RELAY_MODE, ObjCMSR.Uc_Seq_Mode);
                }
                if (ObjCMSR.Fl_Seq_ModeEnabled)
                {
                    ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.MCAST_RELAY_MODE, ObjCMSR.Fl_Seq_Mode);
                }
                if (ObjCMSR.Max_Fl_Relay_NumEnabled)
                {
                    ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.MCAST_MAX_RELAY_NUM, ObjCMSR.Max_Fl_Relay_Num);
                }
                if (ObjCMSR.LinkRawCostHighPriorityValidEnabled)
                {
                    ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_RAWCOST_HIGH_PRIORITY_VALID, ObjCMSR.LinkRawCostHighPriorityValid);
                }
                if (ObjCMSR.LinkRawCostHighPriorityInvalidEnabled)
                {
                    ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_RAWCOST_HIGH_PRIORITY_INVALID, ObjCMSR.LinkRawCostHighPriorityInvalid);
                }
                if (ObjCMSR.TermComEnabledEnabled)
                {
                    // This sends the stored int: VERSION_COMPLETE or VERSION_NG once the bool
                    // property was written, or -1 if only Reset or a load set it. It does not send
                    // the bool the property exposes.
                    ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.BIDIRECTIONAL_LINK_HOLD, ObjCMSR.TermComEnabled);
                }
                if (ObjCMSR.LinkRawCostNeighborValidEnabled)
                {
                    ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_RAWCOST_NEIGHBOR_VALID, ObjCMSR.LinkRawCostNeighborValid);
                }
                if (ObjCMSR.LinkRawCostNeighborInvalidEnabled)
                {
                    ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_RAWCOST_NEIGHBOR_INVALID, ObjCMSR.LinkRawCostNeighborInvalid);
                }
                if (ObjCMSR.LinkRawCostRouteErrThresholdEnabled)
                {
                    ret.Add((int)HDPLC_CMD.PLCParamDataDef.eMHP_CMSR_PARAM_ID.LINK_RAWCOST_ROUTE_ERR_THRESHOLD, ObjCMSR.LinkRawCostRouteErrThreshold);
                }
            }

            // A new command object is built on every call, so later changes to the settings do not
            // alter a command already returned.
            return ret;
        }
        #endregion

        #region 装置と作業ファイル（テーブル）へのコピー
        /// <summary>
        /// プロパティ変更通知の抑止
        /// </summary>
        public bool DisableNotifyPropertyChanged
        {
            // The default is false, so notifications flow until a caller sets this.
            // NotifyPropertyChanged reads it on every call, and nothing in this class sets it.
            get;
            set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MultiHopSetting()
        {
            //CMSRを生成
            ObjCMSR = new MultiHopSettingCMSR(new AbstractMultiHopSetting.NotifyPropertyChangedMethod(this.NotifyPropertyChanged));

            //CONAPPを生成
            ObjCONAPP = new MultiHopSettingCONAPP(new AbstractMultiHopSetting.NotifyPropertyChangedMethod(this.NotifyPropertyChanged));

            //CSVIOを生成
            ObjCSVAccess = new MultiHopSettingCSVAccess();

            //時分割認証を生成
            ObjAuthentication = new MultiHopSettingAuthentication(new AbstractMultiHopSetting.NotifyPropertyChangedMethod(this.NotifyPropertyChanged));

            // 属性値を初期化
            Reset();

            // 変更通知ハンドラを設定
            PropertyChenged = new PropertyChangedMethod(this.PropertyChangInstance);
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MultiHopSetting()
        {
            // The finalizer passes false, so an override of Dispose(bool) can tell it is not
            // running under Dispose(). The base override is empty.
            Dispose(false);
        }

        /// <summary>
        /// リソースの解放
        /// </summary>
        public void Dispose()
        {
            // This forwards to the virtual overload with true. A derived class releases its
            // resources by overriding Dispose(bool).
            Dispose(true);
        }

        /// <summary>
        /// リソースの解放
        /// </summary>
        /// <param name="disposing">Dispose()からの呼び出しか</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// CMSR、制限フィルタ、時分割認証の各属性へ値を初期化セット、また属性の有効フラグを無効にセット
        /// </summary>
        public void Reset()
        {
            // CMSR属性へ値を初期化セット
            ObjCMSR.HelloInterval = -1;
            // -1 on each integer is the not-entered marker that the IsValid properties test. The
            // constructor runs Reset before anyone can subscribe to PropertyChanged, so any
            // notification from the holders during that first Reset finds no subscriber and is
            // dropped.
            ObjCMSR.TopologyReportInterval = -1;
            ObjCMSR.RouteValidCount = -1;
            ObjCMSR.SlowModeRatio = -1;
            ObjCMSR.HelloMaxCount = -1;
            ObjCMSR.LinkRawcostAlpha = -1;
            ObjCMSR.RouteCostAlpha = -1;
            ObjCMSR.LinkNotifiedAdvantage = -1;
            ObjCMSR.Link2WayAdvantage = -1;
            ObjCMSR.LinkRawcostPenalty = -1;
            ObjCMSR.LinkRawcostNotifiedThreshold = -1;
            ObjCMSR.LinkRawcostLowerThreshold = -1;
            // The MAC gets a fresh MacAddress instead of -1, and IsValidCMSR detects a not-entered
            // MAC through its string form.
            ObjCMSR.LinkupperHighPriority = new MacAddress();  // 初期化
            ObjCMSR.MaxUCSendCount = -1;
            ObjCMSR.FLWaitSlotnum = -1;
            ObjCMSR.Uc_Seq_Mode = -1;
            ObjCMSR.Fl_Seq_Mode = -1;
            ObjCMSR.Max_Fl_Relay_Num = -1;
            ObjCMSR.LinkRawCostHighPriorityValid = -1;
            ObjCMSR.LinkRawCostHighPriorityInvalid = -1;
            // With -1 stored here, the TermComEnabled bool property reads false until a load or
            // the property setter replaces it.
            ObjCMSR.TermComEnabled = -1;
            ObjCMSR.LinkRawCostNeighborValid = -1;
            ObjCMSR.LinkRawCostNeighborInvalid = -1;
            ObjCMSR.LinkRawCostRouteErrThreshold = -1;

            // CONAPP属性へ値を初期化セット
            ObjCONAPP.TermLimitFunc = false;            // 制限フィルタ解除OFF
            ObjCONAPP.MstLimitFunc = false;             // 制限フィルタ解除OFF
            // The connected-master MAC is replaced the same way, and IsValidCONAPP tests its
            // string form.
            ObjCONAPP.PlcMacAddr = new MacAddress();        // 初期化

            // 時分割認証属性へ値を初期化セット
            ObjAuthentication.Auth_fixWaitTimeRatio = -1;
            // Reset marks the authentication values as not entered with the same -1 marker.
            ObjAuthentication.Auth_randomWaitTimeRatio = -1;
            ObjAuthentication.Auth_retryWaitTimeRatio = -1;
            ObjAuthentication.Auth_waitTimeSlotWidth = -1;
            // Reset does not clear the per-item Enabled flags; of the flags, only the three group
            // switches below are changed. A per-item flag set before Reset survives it, and
            // CMSRcheckedReset and AUTHcheckedReset clear those separately.
            ObjAuthentication.Auth_Timeout = -1;

            // CMSR属性の有効フラグを無効にセット
            ObjCMSR.CMSREnabled = false;

            // CONAPP属性の有効フラグを無効にセット
            ObjCONAPP.ConappEnabled = false;

            // 時分割認証属性の有効フラグを無効にセット
            ObjAuthentication.AuthEnabled = false;
        }

        /// <summary>
        /// CMSRの作業ファイル用の値初期化
        /// </summary>
        public void CMSRcheckedReset()
        {
            // CMSR属性の有効フラグを無効にセット
            ObjCMSR.HelloIntervalEnabled = false;
            // This method clears every per-item CMSR flag and leaves the values, CMSREnabled, and
            // the CONAPP and authentication state alone. Afterwards CMSRParam yields an empty
            // command, ApplyCurrentSettingsToPLCTerminal copies no CMSR value, and IsValidCMSR
            // simply equals CMSREnabled.
            ObjCMSR.TopologyReportIntervalEnabled = false;
            ObjCMSR.RouteValidCountEnabled = false;
            ObjCMSR.SlowModeRatioEnabled = false;
            ObjCMSR.HelloMaxCountEnabled = false;
            ObjCMSR.LinkRawcostAlphaEnabled = false;
            ObjCMSR.RouteCostAlphaEnabled = false;
            ObjCMSR.LinkNotifiedAdvantageEnabled = false;
            ObjCMSR.Link2WayAdvantageEnabled = false;
            ObjCMSR.LinkRawcostPenaltyEnabled = false;
            ObjCMSR.LinkRawcostNotifiedThresholdEnabled = false;
            ObjCMSR.LinkRawcostLowerThresholdEnabled = false;
            ObjCMSR.LinkupperHighPriorityEnabled = false;
            ObjCMSR.MaxUCSendCountEnabled = false;
            ObjCMSR.FLWaitSlotnumEnabled = false;
            ObjCMSR.Uc_Seq_ModeEnabled = false;
            ObjCMSR.Fl_Seq_ModeEnabled = false;
            ObjCMSR.Max_Fl_Relay_NumEnabled = false;
            ObjCMSR.LinkRawCostHighPriorityValidEnabled = false;
            ObjCMSR.LinkRawCostHighPriorityInvalidEnabled = false;
            ObjCMSR.TermComEnabledEnabled = false;
            ObjCMSR.LinkRawCostNeighborValidEnabled = false;
            ObjCMSR.LinkRawCostNeighborInvalidEnabled = false;
            ObjCMSR.LinkRawCostRouteErrThresholdEnabled = false;
        }

        /// <summary>
        /// 時分割認証の作業ファイル用の値初期化
        /// </summary>
        public void AUTHcheckedReset()
        {
            // 時分割認証属性の有効フラグを無効にセット
            ObjAuthentication.Auth_fixWaitTimeRatioEnabled = false;
            // After these five flags are cleared, IsValidAuthentication simply equals AuthEnabled,
            // and no authentication value is copied to the terminal record.
            ObjAuthentication.Auth_randomWaitTimeRatioEnabled = false;
            ObjAuthentication.Auth_retryWaitTimeRatioEnabled = false;
            ObjAuthentication.Auth_waitTimeSlotWidthEnabled = false;
            ObjAuthentication.Auth_TimeoutEnabled = false;
        }

        /// <summary>
        /// デバイス情報（デバイス管理ファイルから取得した端末情報）からシステム記憶上へ当該デバイス情報の読込
        /// </summary>
        /// <param name="info">端末情報の構造体</param>
        public void SetSettingsFromPLCTerminalInfo(HDPLC_MANAGER.HDPLCMngPLCTerminal info)
        {
            // 属性値を初期化
            Reset();

            // Reset has just run, so every value below replaces a -1. No flag is set here:
            // CMSREnabled, ConappEnabled and AuthEnabled are false after loading, and the per-item
            // flags keep whatever state they had before.
            ObjCMSR.HelloInterval = info.HelloInterval;                                     //リンクの生存確認に使用するHelloを送信するインターバル (1 ～ 60秒)
            ObjCMSR.TopologyReportInterval = info.TopologyReportInterval;                   //TOPOLOGY_REPORTが経路情報を通知するインターバル (15 ～ 120秒)
            ObjCMSR.RouteValidCount = info.RouteValidCount;                                 //経路情報を有効とする判定の閾値。この値を超えた場合、経路情報を無効とする。TOPOLOGY_REPORTが経路情報を通知する回数により評価 (3 ～ 10回)
            ObjCMSR.SlowModeRatio = info.SlowModeRatio;                                     //低速動作時にLINK_NOTIFAYを送信するためのTOPOLOGY_REPORT送信回数の比率(1回～60回)
            ObjCMSR.HelloMaxCount = info.HelloMaxCount;                                     //Hello無応答1回に付き、何回Helloを送信するか(1回～10回)
            ObjCMSR.LinkRawcostAlpha = info.LinkRawcostAlpha;                               //LINK_RAWCOSTの指数移動平均の次数(1回～60回)
            ObjCMSR.RouteCostAlpha = info.RouteCostAlpha;                                   //ROUTE_COSTの指数移動平均の次数(1回～60回)
            ObjCMSR.LinkNotifiedAdvantage = info.LinkNotifiedAdvantage;                     //向通知済み状態の時のRouting Cost算出に使用する余裕度(0回～15回)
            ObjCMSR.Link2WayAdvantage = info.Link2WayAdvantage;                             //双方向通信確認フェース状態の時のRouting Cost算出に使用する余裕度(0回～15回)
            ObjCMSR.LinkRawcostPenalty = info.LinkRawcostPenalty;                           //このノードとリンクした時のRouting Cost算出に使用するペナルティ(0回～15回)
            ObjCMSR.LinkRawcostNotifiedThreshold = info.LinkRawcostNotifiedThreshold;       //向通知済み状態へ遷移させる際のRouting Cost閾値(0回～15回)
            ObjCMSR.LinkRawcostLowerThreshold = info.LinkRawcostLowerThreshold;             //向通知済み状態を継続する際のRouting Cost閾値(0回～15回)
            // If MacAddress.Parse throws, the load stops here. The values above are already
            // copied, and those below stay at their reset values.
            ObjCMSR.LinkupperHighPriority = MacAddress.Parse(info.LinkupperHighPriority);   // 親機MAC値
            ObjCMSR.MaxUCSendCount = info.MaxUCSendCount;
            ObjCMSR.FLWaitSlotnum = info.FLWaitSlotnum;
            ObjCMSR.Uc_Seq_Mode = info.Uc_Seq_Mode;
            ObjCMSR.Fl_Seq_Mode = info.Fl_Seq_Mode;
            ObjCMSR.Max_Fl_Relay_Num = info.Max_Fl_Relay_Num;
            ObjCMSR.LinkRawCostHighPriorityValid = info.LinkRawCostHighPriorityValid;
            ObjCMSR.LinkRawCostHighPriorityInvalid = info.LinkRawCostHighPriorityInvalid;
            // The raw int is copied from the record, so the bool property reads true only if that
            // int equals VERSION_COMPLETE.
            ObjCMSR.TermComEnabled = info.TermComEnabled;
            ObjCMSR.LinkRawCostNeighborValid = info.LinkRawCostNeighborValid;
            ObjCMSR.LinkRawCostNeighborInvalid = info.LinkRawCostNeighborInvalid;
            ObjCMSR.LinkRawCostRouteErrThreshold = info.LinkRawCostRouteErrThreshold;

            // The record's mode picks which filter fields are loaded. Only a record value of
            // exactly 2 becomes true; any other number becomes false. The fields for the other
            // mode keep Reset's false and fresh MacAddress.
            if (info.IsMasterMode())
            {   // 親機
                // CONAPP属性値を設定
                ObjCONAPP.TermLimitFunc = (info.TermLimitFunc == 2);    // 2:制限フィルタ解除ON
            }
            else
            {   // 端末
                // CONAPP属性値を設定
                ObjCONAPP.MstLimitFunc = (info.MstLimitFunc == 2);      // 2:制限フィルタ解除ON
                // The MAC is read only in terminal mode. A master-mode record's PlcMacAddr is
                // never parsed and so cannot make the load fail.
                ObjCONAPP.PlcMacAddr = MacAddress.Parse(info.PlcMacAddr);   // 接続親機MAC値
            }

            // 時分割認証属性値を設定
            ObjAuthentication.Auth_fixWaitTimeRatio = info.Auth_fixWaitTimeRatio;
            // The authentication values are loaded in both modes, after the mode-specific CONAPP
            // fields.
            ObjAuthentication.Auth_randomWaitTimeRatio = info.Auth_randomWaitTimeRatio;
            ObjAuthentication.Auth_retryWaitTimeRatio = info.Auth_retryWaitTimeRatio;
            ObjAuthentication.Auth_waitTimeSlotWidth = info.Auth_waitTimeSlotWidth;
            ObjAuthentication.Auth_Timeout = info.Auth_Timeout;
        }

        /// <summary>
        /// システム上の現在値からデバイス情報（デバイス管理ファイルから取得した端末情報）へ書込
        /// </summary>
        /// <param name="info">端末情報の構造体</param>
        /// <returns>端末情報の構造体</returns>
        public HDPLC_MANAGER.HDPLCMngPLCTerminal ApplyCurrentSettingsToPLCTerminal(HDPLC_MANAGER.HDPLCMngPLCTerminal info)
        {
            // 有効な属性値のみ端末情報構造体へコピー
            if (ObjCMSR.HelloIntervalEnabled)
            {
                // This method overwrites only the fields whose per-item flag is set. Every other
                // field of info stays as it came in, and the same info is returned. CMSREnabled is
                // not read, so a per-item flag alone is enough. Example: HelloIntervalEnabled true
                // with CMSREnabled false still copies HelloInterval, even -1.
                info.HelloInterval = ObjCMSR.HelloInterval;         //リンクの生存確認に使用するHelloインターバル (1 ～ 60秒)
            }
            if (ObjCMSR.TopologyReportIntervalEnabled)
            {
                info.TopologyReportInterval = ObjCMSR.TopologyReportInterval;// TOPOLOGY_REPORTの通知インターバル (15 ～ 120秒)
            }
            if (ObjCMSR.RouteValidCountEnabled)
            {
                info.RouteValidCount = ObjCMSR.RouteValidCount;     //経路情報有効期限の閾値(TOPOLOGY_REPORT, LINK_NOTIFYにより、延長) (3 ～ 10回)
            }
            if (ObjCMSR.SlowModeRatioEnabled)
            {
                info.SlowModeRatio = ObjCMSR.SlowModeRatio;         //低速動作時、TOPOLOGY_REPORTをN回送信するごとに、LINK_NOTIFYを送信 (1 ～ 60回)
            }
            if (ObjCMSR.HelloMaxCountEnabled)
            {
                info.HelloMaxCount = ObjCMSR.HelloMaxCount;         //隣接ノード探索時のHello最大送信回数(1 ～ 10回)
            }
            if (ObjCMSR.LinkRawcostAlphaEnabled)
            {
                info.LinkRawcostAlpha = ObjCMSR.LinkRawcostAlpha;   //LINK_RAWCOSTの指数移動平均の次数(1回～60回)
            }
            if (ObjCMSR.RouteCostAlphaEnabled)
            {
                info.RouteCostAlpha = ObjCMSR.RouteCostAlpha;       //ROUTE_COSTの指数移動平均の次数(1回～60回)
            }
            if (ObjCMSR.LinkNotifiedAdvantageEnabled)
            {
                info.LinkNotifiedAdvantage = ObjCMSR.LinkNotifiedAdvantage; //NOTIFIED状態の時のRouting Cost算出に使用する余裕度(0回～15回)
            }
            if (ObjCMSR.Link2WayAdvantageEnabled)
            {
                info.Link2WayAdvantage = ObjCMSR.Link2WayAdvantage; //2WAY状態の時のRouting Cost算出に使用する余裕度(0回～15回)
            }
            if (ObjCMSR.LinkRawcostPenaltyEnabled)
            {
                info.LinkRawcostPenalty = ObjCMSR.LinkRawcostPenalty;   //リンク時のRouting Cost算出に使用するペナルティ(0回～15回)
            }
            if (ObjCMSR.LinkRawcostNotifiedThresholdEnabled)
            {
                info.LinkRawcostNotifiedThreshold = ObjCMSR.LinkRawcostNotifiedThreshold;   //NOTIFIED状態へ遷移させる際のRouting Cost閾値(0回～15回)
            }
            if (ObjCMSR.LinkRawcostLowerThresholdEnabled)
            {
                info.LinkRawcostLowerThreshold = ObjCMSR.LinkRawcostLowerThreshold; //NOTIFIED状態を継続する際のRouting Cost閾値(0回～15回)
            }
            if (ObjCMSR.LinkupperHighPriorityEnabled)
            {
                // The record stores the MAC as the string form of MacAddress, the same form
                // SetSettingsFromPLCTerminalInfo parses back.
                info.LinkupperHighPriority = ObjCMSR.LinkupperHighPriority.ToString(); //マルチホップ設定MAC
            }
            if (ObjCMSR.MaxUCSendCountEnabled)
            {
                info.MaxUCSendCount = ObjCMSR.MaxUCSendCount;
            }
            if (ObjCMSR.FLWaitSlotnumEnabled)
            {
                info.FLWaitSlotnum = ObjCMSR.FLWaitSlotnum;
            }
            // This and the other second-group items are copied without any version check, unlike
            // CMSRParam.
            if (ObjCMSR.Uc_Seq_ModeEnabled)
            {
                info.Uc_Seq_Mode = ObjCMSR.Uc_Seq_Mode;
            }
            if (ObjCMSR.Fl_Seq_ModeEnabled)
            {
                info.Fl_Seq_Mode = ObjCMSR.Fl_Seq_Mode;
            }
            if (ObjCMSR.Max_Fl_Relay_NumEnabled)
            {
                info.Max_Fl_Relay_Num = ObjCMSR.Max_Fl_Relay_Num;
            }
            if (ObjCMSR.LinkRawCostHighPriorityValidEnabled)
            {
                info.LinkRawCostHighPriorityValid = ObjCMSR.LinkRawCostHighPriorityValid;
            }
            if (ObjCMSR.LinkRawCostHighPriorityInvalidEnabled)
            {
                info.LinkRawCostHighPriorityInvalid = ObjCMSR.LinkRawCostHighPriorityInvalid;
            }
            if (ObjCMSR.TermComEnabledEnabled)
            {
                info.TermComEnabled = ObjCMSR.TermComEnabled;
            }
            if (ObjCMSR.LinkRawCostNeighborValidEnabled)
            {
                info.LinkRawCostNeighborValid = ObjCMSR.LinkRawCostNeighborValid;
            }
            if (ObjCMSR.LinkRawCostNeighborInvalidEnabled)
            {
                info.LinkRawCostNeighborInvalid = ObjCMSR.LinkRawCostNeighborInvalid;
            }
            if (ObjCMSR.LinkRawCostRouteErrThresholdEnabled)
            {
                info.LinkRawCostRouteErrThreshold = ObjCMSR.LinkRawCostRouteErrThreshold;
            }
            // The whole CONAPP block depends on the group switch. While it is false, the record's
            // filter fields and MAC keep their incoming values.
            if (ObjCONAPP.ConappEnabled)
            {
                // The mode is taken from the record being written, not from the stored settings.
                // Which filter field is written depends on that record.
                if (info.IsMasterMode())
                {       // 親機
                    if (ObjCONAPP.TermLimitFunc)
                    {   // 端末制限フィルタ解除ON
                        // Example: a master record loaded with TermLimitFunc 2 reads true here and
                        // is written back as LIMITFILTER_OFF; a false is written as
                        // LIMITFILTER_ON.
                        info.TermLimitFunc = (int)HDPLC_CMD.PLCParamDataDef.eTermLimitFlag.LIMITFILTER_OFF;     // 装置へはON/OFFを逆にして設定
                    }
                    else
                    {   // UI上は端末制限フィルタ解除OFF
                        info.TermLimitFunc = (int)HDPLC_CMD.PLCParamDataDef.eTermLimitFlag.LIMITFILTER_ON;      // 装置へはON/OFFを逆にして設定
                    }
                }
                else
                {       // 端末
                    if (ObjCONAPP.MstLimitFunc)
                    {   // 親機制限フィルタ解除ON
                        info.MstLimitFunc = (int)HDPLC_CMD.PLCParamDataDef.eTermLimitFlag.LIMITFILTER_OFF;      // 装置へはON/OFFを逆にして設定
                    }
                    else
                    {   // 親機制限フィルタ解除OFF
                        info.MstLimitFunc = (int)HDPLC_CMD.PLCParamDataDef.eTermLimitFlag.LIMITFILTER_ON;      // 装置へはON/OFFを逆にして設定
                    }
                    // The MAC is written only for terminal mode, and its string form is written
                    // even if it was never entered.
                    info.PlcMacAddr = ObjCONAPP.PlcMacAddr.ToString();              //接続親機MAC値
                }
            }
            // The authentication values depend only on their per-item flags; AuthEnabled does not
            // gate them here.
            if (ObjAuthentication.Auth_fixWaitTimeRatioEnabled)
            {
                info.Auth_fixWaitTimeRatio = ObjAuthentication.Auth_fixWaitTimeRatio;   //時分割認証（固定の待ち時間の割合）
            }
            if (ObjAuthentication.Auth_randomWaitTimeRatioEnabled)
            {
                info.Auth_randomWaitTimeRatio = ObjAuthentication.Auth_randomWaitTimeRatio; //時分割認証（ランダムの待ち時間の割合）
            }
            if (ObjAuthentication.Auth_retryWaitTimeRatioEnabled)
            {
                info.Auth_retryWaitTimeRatio = ObjAuthentication.Auth_retryWaitTimeRatio;   //時分割認証（リトライ時の待ち時間の割合）
            }
            if (ObjAuthentication.Auth_waitTimeSlotWidthEnabled)
            {
                info.Auth_waitTimeSlotWidth = ObjAuthentication.Auth_waitTimeSlotWidth; //時分割認証（回答待ち時間の単位）
            }
            if (ObjAuthentication.Auth_TimeoutEnabled)
            {
                info.Auth_Timeout = ObjAuthentication.Auth_Timeout; //時分割認証（タイムアウト時間）
            }

            // The returned info is the same parameter after the enabled fields were written into
            // it.
            return info;
        }
        #endregion

        #region マルチホップ通信設定用CSVファイル入出力
        #region IO基礎部
        /// <summary>
        /// マルチホップ通信設定用CSVファイル出力
        /// </summary>
        /// <param name="filePath">出力ファイルパス</param>
        /// <param name="isCMSRv2">CMSRのVersion2に対応しているかどうか</param>
        public void ExportSettingsToCsvFile(string filePath, bool isCMSRv2)
        {
            // CSVファイルを出力
            using (StreamWriter sw = new StreamWriter(filePath))
            {
                // StreamWriter creates or overwrites the file. Leaving the using block flushes and
                // closes it, even when the export throws part way. Passing this gives the CSV
                // helper the current values of all three holders.
                ObjCSVAccess.ExportSettingsWithCsvFormat(this, sw, isCMSRv2);
            }
        }

        /// <summary>
        /// マルチホップ設定のCSVファイルの内容(文字列)を取得
        /// </summary>
        /// <param name="isCMSRv2">CMSRのVersion2に対応しているかどうか</param>
        /// <returns>テーブルファイルの内容(文字列)</returns>
        public string GetSettingsAsCsvString(bool isCMSRv2)
        {
            using (StringWriter sw = new StringWriter())
            {
                // This runs the same export as the file version, but into memory.
                ObjCSVAccess.ExportSettingsWithCsvFormat(this, sw, isCMSRv2);
                // The builder holds everything written so far, so the returned string is the
                // complete CSV text.
                return sw.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// マルチホップ通信設定用CSVファイル入力
        /// </summary>
        /// <param name="filePath">入力ファイルパス</param>
        /// <param name="isCMSRv2">CMSRのVersion2に対応しているかどうか</param>
        public void ImportSettingsFromCsvFile(string filePath, bool isCMSRv2)
        {
            // CSVファイルを読み込み
            using (StreamReader sr = new StreamReader(filePath))
            {
                // インポート前に全て初期化する
                Reset();
                // Reset runs only after the file has opened, so a missing file throws from
                // StreamReader and leaves the current settings untouched. Once opened, the import
                // starts from -1 values and cleared group switches, while per-item flags are not
                // cleared by Reset.
                ObjCSVAccess.ImportSettingsWithCsvFormat(this, sr, isCMSRv2);
            }
        }
        /// <summary>
        /// マルチホップ通信設定のCSVファイル入力
        /// </summary>
        /// <param name="csvString">CSVファイルの文字列</param>
        /// <param name="isCMSRv2">CMSRのVersion2に対応しているかどうか</param>
        public void ImportSettingsFromCsvString(string csvString, bool isCMSRv2)
        {
            // CSV文字列を読み込み
            using (StringReader sr = new StringReader(csvString))
            {
                // インポート前に全て初期化する
                Reset();
                // StringReader throws on a null csvString before Reset runs, so the current
                // settings stay unchanged in that case.
                ObjCSVAccess.ImportSettingsWithCsvFormat(this, sr, isCMSRv2);
            }
        }
        #endregion

        #region プロパティ変更通知受信処理

        /// <summary>
        /// プロパティの変更を通知するイベント
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性の変更通知を受けた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="propertyName"></param>
        private void PropertyChangInstance(object sender, string propertyName)
        {
        }

        /// <summary>
        /// 属性の変更を通知する
        /// </summary>
        /// <param name="propertyName">プロパティ属性名</param>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Notification is suppressed while DisableNotifyPropertyChanged is set, for example
            // during bulk loads. The PropertyChanged event is raised, and the PropertyChenged
            // delegate is also called.
            if (PropertyChanged != null
                && !this.DisableNotifyPropertyChanged)
            {
                // The event is raised first and the delegate is called second, both with the same
                // property name. The constructor points PropertyChenged at PropertyChangInstance,
                // which has an empty body, unless a caller replaces that public field.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                this.PropertyChenged(this, propertyName);
            }
        }

        /// <summary>
        /// NULLをチェックする
        /// </summary>
        /// <param name="value">チェック対象の値</param>
        /// <param name="propertyName">属性値の名前</param>
        public void CheckNull(object value, [CallerMemberName] string propertyName = "")
        {
            // The check is by reference only, so an empty string or a default MacAddress passes.
            if (value == null)
            {
                // ParamName is the caller's member name unless one is passed. Called from a
                // property setter, it names that property.
                throw new ArgumentNullException(propertyName);
            }
        }
        #endregion

        #endregion
    }
}
