/*
 * Holds the CONAPP command parameters as properties that notify on change: two limit flags, a PLC
 * MAC address and a flag that enables CONAPP. Each setter returns early on an unchanged value, and
 * otherwise stores the new value and reports the property name through the delegate given to the
 * constructor.
 */
namespace hdplcmnt
{
    /// <summary>
    /// [CONAPP コマンド] のプロパティ
    /// </summary>
    public class MultiHopSettingCONAPP : AbstractMultiHopSetting
    {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="func"></param>
        public MultiHopSettingCONAPP(NotifyPropertyChangedMethod func) : base(func) { }

        #region コマンドパラメータメンバー

        private bool _TermLimitFunc;
        public bool TermLimitFunc
        {
            get { return _TermLimitFunc; }
            set
            {
                if (value == _TermLimitFunc) { return; }
                _TermLimitFunc = value;
                NotifyPropertyChanged("TermLimitFunc");
            }
        }

        private bool _MstLimitFunc;
        public bool MstLimitFunc
        {
            get { return _MstLimitFunc; }
            set
            {
                if (value == _MstLimitFunc) { return; }
                _MstLimitFunc = value;
                NotifyPropertyChanged("MstLimitFunc");
            }
        }

        private MacAddress _PlcMacAddr;
        public MacAddress PlcMacAddr
        {
            get { return _PlcMacAddr; }
            set
            {
                // The comparison is by reference, so a separate MacAddress instance with the same
                // contents still replaces the field and notifies; assigning null while the field
                // already holds null returns here before CheckNull runs.
                if (ReferenceEquals(value, _PlcMacAddr)) { return; }
                // CheckNull runs before the assignment, so whatever it does with a null value
                // happens while the old address is still stored.
                CheckNull(value, "PlcMacAddr");
                _PlcMacAddr = value;
                NotifyPropertyChanged("PlcMacAddr");
            }
        }
        #endregion

        /// <summary>
        /// CONAPPを有効にする
        /// </summary>
        private bool _ConappEnabled;
        public bool ConappEnabled
        {
            get { return _ConappEnabled; }
            set
            {
                if (value == _ConappEnabled) { return; }
                _ConappEnabled = value;
                NotifyPropertyChanged("ConappEnabled");
            }
        }

    }
}
