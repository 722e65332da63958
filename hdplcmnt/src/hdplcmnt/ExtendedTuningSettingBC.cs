/*
 * Holds the BC settings. Each numeric value is passed to the base class's SetValue together with a
 * fixed lower and upper bound, and each flag notifies only when it actually changes.
 * ExtendedTuningSetting forwards its BC properties here and gives this part its initial values
 * through Reset.
 */
namespace hdplcmnt
{
    public class ExtendedTuningSettingBC : AbstractMultiHopSetting
    {
        // クラスフィールドの定義
        // ******************************
        // BC状態プロパティ
        // ------------------------------
        private bool  _BCconFlgSet;
        /// <summary>
        /// These flags change only through their own properties; no value setter in this class
        /// touches them.
        /// </summary>
        private bool  _BCconMaxconNumSet;
        private bool  _BCconWaitLimitSet;
        private bool  _BCprioritySet;
        private bool  _BCconFLWaitLimitSet;
        private bool  _BCEnabled;
        private int   _BCconFlg;
        private int   _BCconMaxconNum;
        private uint  _BCconWaitLimit;
        private int   _BCpriority;
        private uint  _BCconFLWaitLimit;
        private uint  _BCconENQWaitLimit;

        // コンストラクタ／デストラクタ
        // ******************************
        public ExtendedTuningSettingBC(NotifyPropertyChangedMethod func) : base(func)
        {
        }

        // 取得/設定 用プロパティ
        // ******************************
        // BC状態プロパティ
        // ==============================
        // _BCconFlgSet
        public bool BCconFlgSet
        {
            get
            {
                return _BCconFlgSet;
            }
            set
            {
                // Assigning the current value again sends no notification.
                if (value != _BCconFlgSet)
                {
                    _BCconFlgSet = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // _BCconMaxconNumSet
        public bool BCconMaxconNumSet
        {
            get
            {
                return _BCconMaxconNumSet;
            }
            set
            {
                if (value != _BCconMaxconNumSet)
                {
                    _BCconMaxconNumSet = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // _BCconWaitLimitSet
        public bool BCconWaitLimitSet
        {
            get
            {
                return _BCconWaitLimitSet;
            }
            set
            {
                if (value != _BCconWaitLimitSet)
                {
                    _BCconWaitLimitSet = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // _BCprioritySet
        public bool BCprioritySet
        {
            get
            {
                return _BCprioritySet;
            }
            set
            {
                if (value != _BCprioritySet)
                {
                    _BCprioritySet = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // _BCconFLWaitLimitSet
        public bool BCconFLWaitLimitSet
        {
            get
            {
                return _BCconFLWaitLimitSet;
            }
            set
            {
                if (value != _BCconFLWaitLimitSet)
                {
                    _BCconFLWaitLimitSet = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // _BCEnabled
        public bool BCEnabled
        {
            get
            {
                return _BCEnabled;
            }
            set
            {
                if (value != _BCEnabled)
                {
                    _BCEnabled = value;
                    // ApplyCurrentSettingsToPLCTerminal writes the BC fields only while this is
                    // true.
                    NotifyPropertyChanged();
                }
            }
        }

        // _BCconFlg
        public int BCconFlg
        {
            get
            {
                return _BCconFlg;
            }
            set
            {
                // Bounds 0 and 1; the default Reset uses is 1.
                SetValue(value, ref _BCconFlg, 0, 1);
            }
        }

        // _BCconMaxconNum
        public int BCconMaxconNum
        {
            get
            {
                return _BCconMaxconNum;
            }
            set
            {
                // Bounds 1 and 32; Reset uses the upper bound 32 as its default.
                SetValue(value, ref _BCconMaxconNum, 1, 32);
            }
        }

        // _BCconWaitLimit
        public uint BCconWaitLimit
        {
            get
            {
                return _BCconWaitLimit;
            }
            set
            {
                // Bounds 0 to 1000000, cast to uint to match the field type; Reset's default is
                // 40000.
                SetValue(value, ref _BCconWaitLimit, (uint)0, (uint)1000000);
            }
        }

        // _BCpriority
        public int BCpriority
        {
            get
            {
                return _BCpriority;
            }
            set
            {
                // Bounds 0 to 15; Reset's default is 1.
                SetValue(value, ref _BCpriority, 0, 15);
            }
        }

        // _BCconFLWaitLimit
        public uint  BCconFLWaitLimit
        {
            get
            {
                return _BCconFLWaitLimit;
            }
            set
            {
                // Same bounds as BCconWaitLimit; Reset's default is 30000.
                SetValue(value, ref _BCconFLWaitLimit, (uint)0, (uint)1000000);
            }
        }

        // _BCconENQWaitLimit
        public uint  BCconENQWaitLimit
        {
            get
            {
                return _BCconENQWaitLimit;
            }
            set
            {
                // The upper bound here is 100000, a tenth of the other wait limits; Reset's
                // default is 2048.
                SetValue(value, ref _BCconENQWaitLimit, (uint)0, (uint)100000);
            }
        }
    }
}
