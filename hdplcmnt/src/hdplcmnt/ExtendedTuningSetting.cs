/*
 * Gathers four parts (QoS policy, CE, BC and CE threshold settings) behind one flat set of
 * properties, and moves their values between a terminal info record, CSV text and CSV files. Each
 * part is built with NotifyPropertyChanged as its callback, so its changes surface as this
 * object's PropertyChanged event and PropertyChenged delegate. Reset puts the value fields back to
 * unset markers or defaults, and every importer calls it first, so anything its source lacks stays
 * unset. Per-group enable flags decide which fields ApplyCurrentSettingsToPLCTerminal writes, and
 * the Req and IsValid properties read those same flags. CSV work goes to
 * ExtendedTuningSettingCSVAccess, which holds the same CE threshold part as this object.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace hdplcmnt
{
    public class ExtendedTuningSetting: INotifyPropertyChanged, IDisposable
    {
        // クラスフィールド
        // ******************************
        // 構成要素
        protected ExtendedTuningSettingQoSPolicy ObjQoSPolicy;          // インスタンス
        protected ExtendedTuningSettingCE        ObjCE;                 // インスタンス
        protected ExtendedTuningSettingBC        ObjBC;                 // インスタンス
        protected ExtendedTuningSettingCEThreshold ObjCEThres;          // インスタンス
        /// <summary>
        /// Built around ObjCEThres rather than around this object, so it reaches thresholds through
        /// that part and receives this object as an argument for everything else.
        /// </summary>
        protected ExtendedTuningSettingCSVAccess   ObjCSVAccess;        // インスタンス

        // public 関数ポインタ
        public PropertyChangedMethod     PropertyChenged;

        // 取得/設定 用プロパティ
        // ******************************
        // QosPolicy状態プロパティ
        // ==============================
        public int CtrlRetry
        {
            // The properties in this region only forward to a part object; this class adds no
            // checks of its own, so any range checking or change notification belongs to the
            // part's setter.
            get
            {
                return ObjQoSPolicy.CtrlRetry;
            }
            set
            {
                ObjQoSPolicy.CtrlRetry = value;
            }
        }

        public int DataRetry
        {
            get
            {
                return ObjQoSPolicy.DataRetry;
            }
            set
            {
                ObjQoSPolicy.DataRetry = value;
            }
        }

        public int DofRetry
        {
            get
            {
                return ObjQoSPolicy.DofRetry;
            }
            set
            {
                ObjQoSPolicy.DofRetry = value;
            }
        }

        public ulong CtrlLifeTime
        {
            get
            {
                return ObjQoSPolicy.CtrlLifeTime;
            }
            set
            {
                ObjQoSPolicy.CtrlLifeTime = value;
            }
        }

        public ulong DataLifeTime
        {
            get
            {
                return ObjQoSPolicy.DataLifeTime;
            }
            set
            {
                ObjQoSPolicy.DataLifeTime = value;
            }
        }

        public ulong  DataKeepTime
        {
            get
            {
                return ObjQoSPolicy.DataKeepTime;
            }
            set
            {
                ObjQoSPolicy.DataKeepTime = value;
            }
        }

        // CE状態プロパティ
        // ==============================
        public bool CEFunctionSet
        {
            get
            {
                return ObjCE.CEFunctionSet;
            }
            set
            {
                ObjCE.CEFunctionSet = value;
            }
        }

        public bool VariantIntervalSet
        {
            get
            {
                return ObjCE.VariantIntervalSet;
            }
            set
            {
                ObjCE.VariantIntervalSet = value;
            }
        }
        public bool WERRFunctionSet
        {
            get
            {
                return ObjCE.WERRFunctionSet;
            }
            set
            {
                ObjCE.WERRFunctionSet = value;
            }
        }

        public int CEFlgWerr
        {
            get
            {
                return ObjCE.CEFlgWerr;
            }
            set
            {
                ObjCE.CEFlgWerr = value;
            }
        }

        public decimal AdjustThresh
        {
            // Holds the value already scaled to 0.25 steps; the terminal record carries four times
            // this number, and the conversion happens only in SetSettingsFromPLCTerminalInfo and
            // ApplyCurrentSettingsToPLCTerminal.
            get
            {
                return ObjCE.AdjustThresh;
            }
            set
            {
                ObjCE.AdjustThresh = value;
            }
        }

        public int CEInterval
        {
            get
            {
                return ObjCE.CEInterval;
            }
            set
            {
                ObjCE.CEInterval = value;
            }
        }

        public int TmAgingTime
        {
            get
            {
                return ObjCE.TmAgingTime;
            }
            set
            {
                ObjCE.TmAgingTime = value;
            }
        }

        public int CERetryTrigger
        {
            get
            {
                return ObjCE.CERetryTrigger;
            }
            set
            {
                ObjCE.CERetryTrigger = value;
            }
        }

        public int FCINRRetryTrigger
        {
            get
            {
                return ObjCE.FCINRRetryTrigger;
            }
            set
            {
                ObjCE.FCINRRetryTrigger = value;
            }
        }

        // BC状態プロパティ
        // ==============================
        public int BCconFlg
        {
            get
            {
                return ObjBC.BCconFlg;
            }
            set
            {
                ObjBC.BCconFlg = value;
            }
        }

        public int BCconMaxconNum
        {
            get
            {
                return ObjBC.BCconMaxconNum;
            }
            set
            {
                ObjBC.BCconMaxconNum = value;
            }
        }

        public uint BCconWaitLimit
        {
            get
            {
                return ObjBC.BCconWaitLimit;
            }
            set
            {
                ObjBC.BCconWaitLimit = value;
            }
        }

        public int  BCpriority
        {
            get
            {
                return ObjBC.BCpriority;
            }
            set
            {
                ObjBC.BCpriority = value;
            }
        }

        public uint BCconFLWaitLimit
        {
            get
            {
                return ObjBC.BCconFLWaitLimit;
            }
            set
            {
                ObjBC.BCconFLWaitLimit = value;
            }
        }

        public uint BCconENQWaitLimit
        {
            get
            {
                return ObjBC.BCconENQWaitLimit;
            }
            set
            {
                ObjBC.BCconENQWaitLimit = value;
            }
        }

        // CE閾値プロパティ
        // ==============================
        public CeThresholdData CeThresh
        {
            get
            {
                return ObjCEThres.CeThresh;
            }
            // Replaces the object held inside ObjCEThres; since ObjCSVAccess reaches thresholds
            // through ObjCEThres, CSV export and import see the new object too.
            set
            {
                ObjCEThres.CeThresh = value;
            }
        }

        // 設定有効状態プロパティ
        // ==============================
        public bool  DepEnabled
        {
            get
            {
                return ObjQoSPolicy.DepEnabled;
            }
            set
            {
                ObjQoSPolicy.DepEnabled = value;
            }
        }

        public bool  CepEnabled
        {
            get
            {
                return ObjCE.CepEnabled;
            }
            set
            {
                ObjCE.CepEnabled = value;
            }
        }

        public bool  BCEnabled
        {
            get
            {
                return ObjBC.BCEnabled;
            }
            set
            {
                ObjBC.BCEnabled = value;
            }
        }

        public bool  CepThreshEnabled
        {
            get
            {
                return ObjCEThres.CepThreshEnabled;
            }
            set
            {
                ObjCEThres.CepThreshEnabled = value;
            }
        }

        // 設定必要フラグプロパティ
        // ==============================
        public bool ReqQosPolicy
        {
            // Read-only alias of DepEnabled; each Req property reports the same flag as its
            // enabled property above and cannot change it.
            get
            {
                return ObjQoSPolicy.DepEnabled;
            }
        }

        public bool ReqCE
        {
            get
            {
                return ObjCE.CepEnabled;
            }
        }

        public bool ReqBC
        {
            get
            {
                return ObjBC.BCEnabled;
            }
        }

        public bool ReqCEThreshold
        {
            get
            {
                return ObjCEThres.CepThreshEnabled;
            }
        }

        // 設定妥当性プロパティ
        // ==============================
        public bool IsValidHDPLCMAC
        { 
            get
            {
                // A disabled group counts as invalid. Otherwise each field is compared with the
                // unset marker that Reset writes, so after Reset followed by setting DepEnabled
                // true this stays false until all six fields have real values.
                if ( !ReqQosPolicy )
                {
                    return false;
                }
                return (ObjQoSPolicy.CtrlRetry != -1  &&
                        ObjQoSPolicy.DataRetry != -1  &&
                        ObjQoSPolicy.DofRetry != -1   &&
                        ObjQoSPolicy.CtrlLifeTime != 1099511627775  &&
                        ObjQoSPolicy.DataLifeTime != 1099511627775  &&
                        ObjQoSPolicy.DataKeepTime != 1099511627775  );
            }
        }

        public bool IsValidCE
        {
            get
            {
                if ( !ReqCE )
                {
                    return false;
                }
                // 65535 is the unset marker for AdjustThresh, which the CE setter stores without
                // rounding or range checking.
                return (ObjCE.AdjustThresh != (decimal)65535      &&
                        ObjCE.CEFlgWerr != -1                     &&
                        ObjCE.CEInterval != -1                    &&
                        ObjCE.TmAgingTime != -1                   &&
                        ObjCE.CERetryTrigger != -1                &&
                        ObjCE.FCINRRetryTrigger != -1             );
            }
        }

        public bool IsValidBC
        {
            get
            {
                if ( !ReqBC )
                {
                    return false;
                }
                // Reset gives these BC fields in-range defaults rather than -1, so right after
                // Reset the result depends only on BCEnabled.
                return (BCconFlg != -1         &&
                        ObjBC.BCconMaxconNum != -1  &&
                        ObjBC.BCpriority != -1      );
            }
        }

        public bool IsValidCEThreshold
        {
            get
            {
                if ( !ReqCEThreshold )
                {
                    return false;
                }
                // The threshold grid counts as valid only when no cell is -1. The loop bounds come
                // from the array itself, so any size works, and an empty array gives true.
                int[,]  ints = ObjCEThres.CeThresh.ExportToInt();
                int  imax = ints.GetUpperBound(0);
                int  jmax = ints.GetUpperBound(1);
                for (int  i = ints.GetLowerBound(0); i <= imax; i++)
                {
                    for (int  j = ints.GetLowerBound(1); j <= jmax; j++)
                    {
                        if ( ints[i, j] == -1 )
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// When true, NotifyPropertyChanged sends nothing at all: neither the event nor the
        /// PropertyChenged call.
        /// </summary>
        public bool DisableNotifyPropertyChanged
        {
            get; set;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // Delegate宣言
        // **********************************
        // INotifyPropertyChenged用
        public delegate void PropertyChangedMethod(object sender, string propertyName);


        // 構築／消滅処理
        // **********************************
        public ExtendedTuningSetting()
        {
            // 内部オブジェクト生成
            ObjQoSPolicy = new ExtendedTuningSettingQoSPolicy(NotifyPropertyChanged);
            // Passing NotifyPropertyChanged to every part routes each part's change reports
            // through this object's single notification path.
            ObjCE = new ExtendedTuningSettingCE(NotifyPropertyChanged);
            ObjBC = new ExtendedTuningSettingBC(NotifyPropertyChanged);
            ObjCEThres = new ExtendedTuningSettingCEThreshold(NotifyPropertyChanged);
            // Must come after ObjCEThres is created, because it keeps that part. Reset runs only
            // once all parts exist, since it writes into each of them. During construction no
            // handler can be subscribed yet, so the notifications Reset triggers stop in
            // NotifyPropertyChanged before reaching PropertyChenged, which is still null.
            ObjCSVAccess = new ExtendedTuningSettingCSVAccess(ObjCEThres);


            // 状態初期化
            this.Reset();

            
            // PropertyChanged関数ポインタ
            PropertyChenged = PropertyChangInstance;

            

        }

        /// <summary>
        /// The finalizer passes false, so the threshold part is only dropped, not disposed.
        /// </summary>
        ~ExtendedTuningSetting()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the CE threshold part is released. After the first call the field is null, so later
        /// calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if ( ObjCEThres != null )
            {
                if ( disposing )
                {
                    ObjCEThres.Dispose();
                }
                ObjCEThres = null;
            }
        }

        // メンバー関数
        // **********************************
        // リセット
        public void Reset()
        {
            // 各パラメータ設定処理
            // ==============================
            // QosPolicy
            ObjQoSPolicy.CtrlRetry   = -1;                         // 未設定状態
            // -1 for retry counts and 1099511627775 for lifetimes are the unset markers that
            // IsValidHDPLCMAC tests for; changing a marker here means changing it there as well.
            ObjQoSPolicy.DataRetry   = -1;                         // 未設定状態
            ObjQoSPolicy.DofRetry    = -1;                         // 未設定状態
            ObjQoSPolicy.CtrlLifeTime = 1099511627775;             // 未設定状態
            ObjQoSPolicy.DataLifeTime = 1099511627775;             // 未設定状態
            ObjQoSPolicy.DataKeepTime = 1099511627775;             // 未設定状態

            // CE
            ObjCE.CEFunctionSet = false;                        // 初期(無効)
            ObjCE.VariantIntervalSet = false;                  // 初期(無効)
            ObjCE.WERRFunctionSet = false;                     // 初期(無効)
            ObjCE.CEFlgWerr = -1;                               // 未設定状態
            // The CE setter stores 65535 as given, bypassing its rounding and range check.
            ObjCE.AdjustThresh = (decimal)65535;                // 未設定状態
            ObjCE.CEInterval = -1;                              // 未設定状態
            ObjCE.TmAgingTime = -1;                             // 未設定状態
            ObjCE.CERetryTrigger = -1;                          // 未設定状態
            ObjCE.FCINRRetryTrigger = -1;                       // 未設定状態

            // BC
            ObjBC.BCconFlg = 1;                                 // デフォルト値("1")
            // BC starts from working defaults, each inside the bounds its setter passes on.
            ObjBC.BCconMaxconNum = 32;                          // デフォルト値"32"
            ObjBC.BCconWaitLimit = 40000;                       // デフォルト値"40000"
            ObjBC.BCpriority = 1;                               // デフォルト値"1"
            ObjBC.BCconFLWaitLimit = 30000;                     // デフォルト値"30000"
            ObjBC.BCconENQWaitLimit = 2048;                     // デフォルト値"2048"

            // CE閾値
            ObjCEThres.Reset();

            // 内部オブジェクトからイベント駆動されない場合の状態設定
            // ==============================
            ObjQoSPolicy.DepEnabled = false;               // 初期化(無効)
            // Only these three enable flags are set here; BCEnabled keeps its current value.
            ObjCE.CepEnabled = false;                       // 初期化(無効)
            ObjCEThres.CepThreshEnabled = false;            // 初期化(無効)



        }

        // TERMINAL.INFからのプロパティをセット
        public void SetSettingsFromPLCTerminalInfo( HDPLC_MANAGER.HDPLCMngPLCTerminal info )
        {
            // 一応リセットしておく
            Reset();
            
            // Reset has just run, so DepEnabled, CepEnabled and CepThreshEnabled stay false after
            // this method, which never sets them.
            ObjQoSPolicy.CtrlRetry = info.CtrlRetry;
            ObjQoSPolicy.DataRetry = info.DataRetry;
            ObjQoSPolicy.DofRetry = info.DofRetry;
            // When the IsVersion1045b check fails and the record holds exactly 2000000 as
            // CtrlLifeTime and 4294967295 as DataLifeTime, the two values are treated as exchanged
            // and stored swapped; any other pair is copied as is.
            if (!info.IsVersion1045b() && info.CtrlLifeTime == 2000000 && info.DataLifeTime == 4294967295)
            {
                // info_manager_sol_3_6_4とinfo_manager_sol_3_6_3_tagの後方互換対応
                ObjQoSPolicy.CtrlLifeTime = info.DataLifeTime;
                ObjQoSPolicy.DataLifeTime = info.CtrlLifeTime;
            }
            else
            {
                ObjQoSPolicy.CtrlLifeTime = info.CtrlLifeTime;
                ObjQoSPolicy.DataLifeTime = info.DataLifeTime;
            }
            ObjQoSPolicy.DataKeepTime = info.DataKeepTime;

            // Only 1 means on; 0 and any other number give false.
            ObjCE.CEFunctionSet = (info.CEFunctionSet == 1 ? true : false);
            ObjCE.VariantIntervalSet = (info.VariantIntervalSet == 1 ? true : false);
            ObjCE.WERRFunctionSet = (info.WERRFunctionSet == 1 ? true : false);
            ObjCE.CEFlgWerr = info.CEFlgWerr;
            // Raw units become 0.25 steps: a raw 10 gives 2.5, and a raw 7 gives 1.75.
            ObjCE.AdjustThresh = info.AdjustThresh * (decimal)0.25;
            ObjCE.CEInterval = info.CEInterval;
            ObjCE.TmAgingTime = info.TmAgingTime;
            ObjCE.CERetryTrigger = info.CERetryTrigger;
            ObjCE.FCINRRetryTrigger = info.FCINRRetryTrigger;

            ObjBC.BCconFlg = info.BCconFlg;
            ObjBC.BCconMaxconNum = info.BCconMaxconNum;
            ObjBC.BCconWaitLimit = info.BCconWaitLimit;
            ObjBC.BCpriority = info.BCpriority;
            ObjBC.BCconFLWaitLimit = info.BCconFLWaitLimit;
            ObjBC.BCconENQWaitLimit = info.BCconENQWaitLimit;

            // The raw integer grid is copied into the existing threshold object rather than
            // replacing it.
            ObjCEThres.CeThresh.ImportFromInt(info.Thresh);

            return;
        }

        // 現在の設定をTERMINAL.INFにセット
        public HDPLC_MANAGER.HDPLCMngPLCTerminal ApplyCurrentSettingsToPLCTerminal( HDPLC_MANAGER.HDPLCMngPLCTerminal info )
        {
            // Only groups whose enable flag is set are written; fields of disabled groups keep
            // whatever the incoming info already held.
            if ( ObjQoSPolicy.DepEnabled )
            {
            info.CtrlRetry = ObjQoSPolicy.CtrlRetry;
            info.DataRetry = ObjQoSPolicy.DataRetry;
            info.DofRetry = ObjQoSPolicy.DofRetry;
            info.CtrlLifeTime = ObjQoSPolicy.CtrlLifeTime;
            info.DataLifeTime = ObjQoSPolicy.DataLifeTime;
            info.DataKeepTime = ObjQoSPolicy.DataKeepTime;
            }
            if ( ObjCE.CepEnabled )
            {
            // Convert.ToInt16 maps true to 1 and false to 0, matching the import mapping.
            info.CEFunctionSet = Convert.ToInt16( ObjCE.CEFunctionSet );
            info.VariantIntervalSet = Convert.ToInt16( ObjCE.VariantIntervalSet );
            info.WERRFunctionSet = Convert.ToInt16( ObjCE.WERRFunctionSet );
            info.CEFlgWerr = ObjCE.CEFlgWerr;
            // Dividing by 0.25 multiplies by four, undoing the import scaling: 2.5 becomes 10.
            info.AdjustThresh = ObjCE.AdjustThresh / (decimal)0.25;
            info.CEInterval = ObjCE.CEInterval;
            info.TmAgingTime = ObjCE.TmAgingTime;
            info.CERetryTrigger = ObjCE.CERetryTrigger;
            info.FCINRRetryTrigger = ObjCE.FCINRRetryTrigger;
            }
            if ( ObjBC.BCEnabled )
            {
            info.BCconFlg = ObjBC.BCconFlg;
            info.BCconMaxconNum = ObjBC.BCconMaxconNum;
            info.BCconWaitLimit = ObjBC.BCconWaitLimit;
            info.BCpriority = ObjBC.BCpriority;
            info.BCconFLWaitLimit = ObjBC.BCconFLWaitLimit;
            info.BCconENQWaitLimit = ObjBC.BCconENQWaitLimit;
            }
            if ( ObjCEThres.CepThreshEnabled )
            {
            info.Thresh = ObjCEThres.CeThresh.ExportToInt();
            }

            // The same info is handed back so the caller gets the updated values from the return.
            return info;
        }

        // CSVファイルへエクスポート
        public void ExportSettingsToCsvFile( string filePath )
        {
            // A StreamWriter opened with a path creates the file or overwrites an existing one.
            using (StreamWriter  sw = new StreamWriter(filePath))
            {
                ObjCSVAccess.ExportSettingsWithCsvFormat(this, sw);
            }
        }

        // CSV形式文字列にエクスポート
        public string GetSettingsAsCsvString()
        {
            using (StringWriter  sw = new StringWriter())
            {
                ObjCSVAccess.ExportSettingsWithCsvFormat(this, sw);
                // Returns everything written to the StringWriter, in the same format as the file
                // export.
                return sw.GetStringBuilder().ToString();
            }
        }

        // CSVファイルからインポート
        public void ImportSettingsFromCsvFile( string filePath )
        {
            using (StreamReader  sr = new StreamReader(filePath))
            {
                // Reset runs only after the file has opened, so a path that cannot be opened
                // leaves the current settings untouched; groups absent from the file stay unset
                // and disabled.
                this.Reset();
                ObjCSVAccess.ImportSettingsWithCsvFormat(this, sr);
            }
        }

        // CSV形式文字列からインポート
        public void ImportSettingsFromCsvString( string csvString )
        {
            using (StringReader  sr = new StringReader(csvString))
            {
                this.Reset();
                // Same order as the file import: reset first, then read.
                ObjCSVAccess.ImportSettingsWithCsvFormat(this, sr);
            }
        }


        /// <summary>
        /// Empty default target, so PropertyChenged is never null once construction has finished.
        /// </summary>
        private void PropertyChangInstance(object sender, string propertyName)
        {
        }

        /// <summary>
        /// Raises the PropertyChanged event, then calls the PropertyChenged delegate, which by
        /// default points at an empty method.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // イベントが登録されていれば発生させる
            if ( (PropertyChanged != null) && !(DisableNotifyPropertyChanged) ) 
            {
                // Both calls happen only while at least one handler is subscribed to
                // PropertyChanged and notifications are not disabled; a replaced PropertyChenged
                // target is skipped whenever nobody listens to the event.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                PropertyChenged(this, propertyName);
            }
        }

        public void CheckNull(object value, [CallerMemberName] string propertyName = "")
        {
            if (value == null)
            {
                // The parameter name in the exception is the calling member's name, supplied
                // through CallerMemberName.
                throw new ArgumentNullException(propertyName);
            }
        }
    }
}
