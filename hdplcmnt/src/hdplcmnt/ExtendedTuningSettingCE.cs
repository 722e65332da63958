/*
 * Holds the CE settings: three on/off flags, the numeric triggers and intervals, AdjustThresh in
 * 0.25 steps, and the CepEnabled group flag. Numeric values pass through the base class's SetValue
 * with fixed bounds, while AdjustThresh has its own setter with a sentinel case, rounding and a
 * range check.
 */
namespace hdplcmnt
{
    public class ExtendedTuningSettingCE : AbstractMultiHopSetting
    {
        // クラスフィールドの定義
        // ******************************
        // CE状態プロパティ
        // ------------------------------
        private bool    _CEFunctionSet;
        private bool    _VariantIntervalSet;
        private bool    _WERRFunctionSet;
        private int     _CEFlgWerr;
        private decimal _AdjustThresh;
        private int     _CEInterval;
        private int     _TmAgingTime;
        private int     _CERetryTrigger;
        private int     _FCINRRetryTrigger;
        private bool    _CepEnabled;

        // コンストラクタ／デストラクタ
        // ******************************
        public ExtendedTuningSettingCE( NotifyPropertyChangedMethod func ) : base(func)
        {
        }

        // 取得/設定 用プロパティ
        // ******************************
        // CE状態プロパティ
        // ==============================
        // _CEFunctionSet
        public bool CEFunctionSet
        {
            get
            {
                return _CEFunctionSet;
            }
            set
            {
                if (value != _CEFunctionSet)
                {
                    _CEFunctionSet = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // _VariantIntervalSet
        public bool VariantIntervalSet
        {
            get
            {
                return _VariantIntervalSet;
            }
            set
            {
                if (value != _VariantIntervalSet)
                {
                    _VariantIntervalSet = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // _WERRFunctionSet
        public bool WERRFunctionSet
        {
            get
            {
                return _WERRFunctionSet;
            }
            set
            {
                if (value != _WERRFunctionSet)
                {
                    _WERRFunctionSet = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // _CEFlgWerr
        public int CEFlgWerr
        {
            get
            {
                return _CEFlgWerr;
            }
            set
            {
                // Bounds 0 to 100, the same bounds that CERetryTrigger and FCINRRetryTrigger use.
                SetValue(value, ref _CEFlgWerr, 0, 100);
            }
        }

        // _AdjustThresh
        public decimal AdjustThresh
        {
            get
            {
                return _AdjustThresh;
            }
            set
            {
                // 65535 is the unset marker that Reset writes; it is stored without rounding or
                // range checking, and it notifies even when the value is unchanged.
                if (value == (decimal)65535)
                {
                    // 設定未指定の場合
                    _AdjustThresh = value;
                    NotifyPropertyChanged();
                    return;
                }
                // 指定値を最も近い 0.25 倍数に丸める
                decimal adjusted = RoundDecimalByUnit(value, (decimal)0.25);
                // The range check runs on the rounded value, not on the value passed in; the
                // bounds -32 and 31.75 are both multiples of 0.25.
                CheckValueRange(adjusted, (decimal)(-32), (decimal)31.75, "AdjustThresh");
                // Only a change in the rounded value is stored and reported.
                if (adjusted != _AdjustThresh)
                {
                    _AdjustThresh = adjusted;
                    NotifyPropertyChanged();
                }
            }
        }

        // _CEInterval
        public int CEInterval
        {
            get
            {
                return _CEInterval;
            }
            set
            {
                // Bounds 0 to 65535, the same as TmAgingTime.
                SetValue(value, ref _CEInterval, 0, 65535);
            }
        }

        // _TmAgingTime
        public int TmAgingTime
        {
            get
            {
                return _TmAgingTime;
            }
            set
            {
                SetValue(value, ref _TmAgingTime, 0, 65535);
            }
        }

        // _CERetryTrigger
        public int CERetryTrigger
        {
            get
            {
                return _CERetryTrigger;
            }
            set
            {
                SetValue(value, ref _CERetryTrigger, 0, 100);
            }
        }

        // _FCINRRetryTrigger
        public int FCINRRetryTrigger
        {
            get
            {
                return _FCINRRetryTrigger;
            }
            set
            {
                SetValue(value, ref _FCINRRetryTrigger, 0, 100);
            }
        }

        // _CepEnabled
        public bool CepEnabled
        {
            get
            {
                return _CepEnabled;
            }
            set
            {
                if (value != _CepEnabled)
                {
                    _CepEnabled = value;
                    // ApplyCurrentSettingsToPLCTerminal writes the CE fields only while this is
                    // true, and CSV import sets it once every CE field has been assigned.
                    NotifyPropertyChanged();
                }
            }
        }
    }
}
