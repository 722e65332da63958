/*
 * Holds the parameters of the CMSR command as properties that announce their own changes:
 * twenty-three integer values, one MAC address, a master switch, and one boolean switch paired
 * with each of those twenty-four values. Integer setters hand the new value, the backing field by
 * reference and a lower and upper bound to SetValue in the base class, so every integer field
 * changes only through that call. The MAC-address setter compares by reference, calls CheckNull,
 * and then stores and notifies. Boolean setters return early on an unchanged value, store it, then
 * call NotifyPropertyChanged with the property's own name. No field has an initializer, so a new
 * instance reads 0, false and null until its setters run.
 */
namespace hdplcmnt
{
    /// <summary>
    /// [CMSR コマンド] のプロパティ
    /// </summary>
    public class MultiHopSettingCMSR : AbstractMultiHopSetting
    {
        #region コマンドパラメータメンバー


        #region Tab

        #region 基本設定

        /// <summary>
        /// The Hello interval has bounds 1 to 360, so zero is never accepted.
        /// </summary>
        private int _HelloInterval;
        /// <summary>
        /// The setter does no checking or notifying of its own; the value, this field by reference
        /// and the bounds 1 and 360 all go to SetValue, so any rule for out-of-range input lives
        /// there and not in this class.
        /// </summary>
        public int HelloInterval
        {
            get
            {
                return this._HelloInterval;
            }

            set
            {
                // The ref argument is what lets SetValue change the field; a plain assignment here
                // would bypass the bounds and whatever SetValue does after writing.
                SetValue(value, ref _HelloInterval, 1, 360);
            }
        }

        /// <summary>
        /// The topology report interval has bounds 10 to 1800. Its lower bound of 10 is the largest
        /// minimum in this class.
        /// </summary>
        private int _TopologyReportInterval;
        public int TopologyReportInterval
        {
            get
            {
                return this._TopologyReportInterval;
            }

            set
            {
                // With the pair 10 and 1800, a caller writing 5 or 1801 hands SetValue a number
                // outside the bounds it receives, so callers should not assume the field then
                // holds the number they wrote.
                SetValue(value, ref _TopologyReportInterval, 10, 1800);
            }
        }

        private int _RouteValidCount;
        /// <summary>
        /// RouteValidCount, HelloMaxCount and Max_Fl_Relay_Num are the three values bounded 1 to
        /// 255, the widest range here that leaves out zero.
        /// </summary>
        public int RouteValidCount
        {
            get { return _RouteValidCount; }
            // Same single-call pattern as HelloInterval; only the bounds passed to SetValue differ
            // between the integer setters.
            set { SetValue(value, ref _RouteValidCount, 1, 255); }
        }

        /// <summary>
        /// The slow mode ratio is limited to 1 to 10.
        /// </summary>
        private int _SlowModeRatio;
        public int SlowModeRatio
        {
            get { return _SlowModeRatio; }
            set { SetValue(value, ref _SlowModeRatio, 1, 10); }
        }

        private int _HelloMaxCount;
        /// <summary>
        /// Shares the 1 to 255 pair with RouteValidCount but is stored and switched separately;
        /// nothing in this class ties the two together.
        /// </summary>
        public int HelloMaxCount
        {
            get { return _HelloMaxCount; }
            set { SetValue(value, ref _HelloMaxCount, 1, 255); }
        }

        #endregion

        #region LinkCost算出設定

        /// <summary>
        /// The link raw-cost alpha allows 0, while the route cost alpha below starts at 1. The two
        /// ranges differ and must not be merged.
        /// </summary>
        private int _LinkRawcostAlpha;
        public int LinkRawcostAlpha
        {
            get { return _LinkRawcostAlpha; }
            set { SetValue(value, ref _LinkRawcostAlpha, 0, 10); }
        }

        private int _RouteCostAlpha;
        /// <summary>
        /// The upper bound 100 is ten times LinkRawcostAlpha's upper bound of 10, so a number such
        /// as 50 falls inside this range but outside the one given for LinkRawcostAlpha.
        /// </summary>
        public int RouteCostAlpha
        {
            get { return _RouteCostAlpha; }
            set { SetValue(value, ref _RouteCostAlpha, 1, 100); }
        }

        /// <summary>
        /// Both advantage values run from 0 to 100.
        /// </summary>
        private int _LinkNotifiedAdvantage;
        public int LinkNotifiedAdvantage
        {
            get { return _LinkNotifiedAdvantage; }
            set { SetValue(value, ref _LinkNotifiedAdvantage, 0, 100); }
        }

        private int _Link2WayAdvantage;
        public int Link2WayAdvantage
        {
            get { return _Link2WayAdvantage; }
            set { SetValue(value, ref _Link2WayAdvantage, 0, 100); }
        }

        private int _LinkRawcostPenalty;
        /// <summary>
        /// LinkRawcostPenalty and LinkRawcostNotifiedThreshold use the bounds 0 to 255, as do
        /// FLWaitSlotnum and the five extended-setting values other than TermComEnabled.
        /// </summary>
        public int LinkRawcostPenalty
        {
            get { return _LinkRawcostPenalty; }
            set { SetValue(value, ref _LinkRawcostPenalty, 0, 255); }
        }

        private int _LinkRawcostNotifiedThreshold;
        /// <summary>
        /// Zero is inside the bounds here, so a stored 0 is a valid setting and is not the same as
        /// LinkRawcostNotifiedThresholdEnabled being false.
        /// </summary>
        public int LinkRawcostNotifiedThreshold
        {
            get { return _LinkRawcostNotifiedThreshold; }
            set { SetValue(value, ref _LinkRawcostNotifiedThreshold, 0, 255); }
        }

        /// <summary>
        /// This threshold, Uc_Seq_Mode and Fl_Seq_Mode each accept only 1 or 2.
        /// </summary>
        private int _LinkRawcostLowerThreshold;
        public int LinkRawcostLowerThreshold
        {
            get { return _LinkRawcostLowerThreshold; }
            set { SetValue(value, ref _LinkRawcostLowerThreshold, 1, 2); }
        }

        /// <summary>
        /// The MAC-address setters compare by reference, not by content. A new MacAddress instance
        /// with the same bytes still replaces the field and raises a notification.
        /// </summary>
        private MacAddress _LinkupperHighPriority;
        public MacAddress LinkupperHighPriority
        {
            get { return _LinkupperHighPriority; }
            // Unlike the integer setters, this one handles its own change check and notification
            // instead of going through SetValue.
            set
            {
                // This check runs before CheckNull. While the field has never been set and is
                // still null, assigning null returns here without reaching CheckNull.
                if (ReferenceEquals(value, _LinkupperHighPriority)) { return; }
                // The property name is passed as a string literal, so renaming the property means
                // updating this literal and the one given to NotifyPropertyChanged below.
                CheckNull(value, "LinkupperHighPriority");
                // The field is replaced and the change announced only after CheckNull returns; if
                // CheckNull throws, the old address stays in place and no notification is raised.
                _LinkupperHighPriority = value;
                NotifyPropertyChanged("LinkupperHighPriority");
            }
        }

        #endregion

        #region UC中継制御

        /// <summary>
        /// The UC send count is limited to 1 to 3.
        /// </summary>
        private int _MaxUCSendCount;
        public int MaxUCSendCount
        {
            get { return _MaxUCSendCount; }
            set { SetValue(value, ref _MaxUCSendCount, 1, 3); }
        }

        #endregion

        #region FL中継制御

        /// <summary>
        /// The FL wait slot number allows 0, unlike the other relay-control values, which start at
        /// 1.
        /// </summary>
        private int _FLWaitSlotnum;
        public int FLWaitSlotnum
        {
            get { return _FLWaitSlotnum; }
            set { SetValue(value, ref _FLWaitSlotnum, 0, 255); }
        }

        private int _Uc_Seq_Mode;
        /// <summary>
        /// Held as a plain int, so the two modes are only the numbers 1 and 2 passed as bounds; no
        /// named type limits the value in this class.
        /// </summary>
        public int Uc_Seq_Mode
        {
            get { return _Uc_Seq_Mode; }
            set { SetValue(value, ref _Uc_Seq_Mode, 1, 2); }
        }

        private int _Fl_Seq_Mode;
        public int Fl_Seq_Mode
        {
            get { return _Fl_Seq_Mode; }
            set { SetValue(value, ref _Fl_Seq_Mode, 1, 2); }
        }

        private int _Max_Fl_Relay_Num;
        /// <summary>
        /// The last of the FL relay settings; its range of 1 to 255 excludes zero, whereas
        /// FLWaitSlotnum in the same group starts at 0.
        /// </summary>
        public int Max_Fl_Relay_Num
        {
            get { return _Max_Fl_Relay_Num; }
            set { SetValue(value, ref _Max_Fl_Relay_Num, 1, 255); }
        }

        #endregion

        #region 拡張設定

        /// <summary>
        /// LinkRawCostHighPriorityValid and LinkRawCostHighPriorityInvalid have identical 0 to 255
        /// bounds and separate switches; nothing in this class compares the two, so their relative
        /// order is left to whoever sets them.
        /// </summary>
        private int _LinkRawCostHighPriorityValid;
        public int LinkRawCostHighPriorityValid
        {
            get { return _LinkRawCostHighPriorityValid; }
            set { SetValue(value, ref _LinkRawCostHighPriorityValid, 0, 255); }
        }

        private int _LinkRawCostHighPriorityInvalid;
        public int LinkRawCostHighPriorityInvalid
        {
            get { return _LinkRawCostHighPriorityInvalid; }
            set { SetValue(value, ref _LinkRawCostHighPriorityInvalid, 0, 255); }
        }

        /// <summary>
        /// This value is an int, despite the Enabled suffix in its name: an eTermComEnabled code
        /// (0 or 1).
        /// </summary>
        private int _TermComEnabled;
        public int TermComEnabled
        {
            get { return _TermComEnabled; }
            set
            {
                // Of the four two-value ranges in this class (this one and the three bounded 1 to
                // 2), this is the only one that starts at 0.
                SetValue(value, ref _TermComEnabled, 0, 1);
            }
        }

        /// <summary>
        /// Mirrors the high-priority Valid and Invalid pair above: same 0 to 255 bounds, separate
        /// switches, and no check between the two values.
        /// </summary>
        private int _LinkRawCostNeighborValid;
        public int LinkRawCostNeighborValid
        {
            get { return _LinkRawCostNeighborValid; }
            set { SetValue(value, ref _LinkRawCostNeighborValid, 0, 255); }
        }

        private int _LinkRawCostNeighborInvalid;
        public int LinkRawCostNeighborInvalid
        {
            get { return _LinkRawCostNeighborInvalid; }
            set { SetValue(value, ref _LinkRawCostNeighborInvalid, 0, 255); }
        }

        private int _LinkRawCostRouteErrThreshold;
        public int LinkRawCostRouteErrThreshold
        {
            get { return _LinkRawCostRouteErrThreshold; }
            // Last of the integer values; like the other 0 to 255 settings, zero is a valid stored
            // value and differs from its switch being off.
            set { SetValue(value, ref _LinkRawCostRouteErrThreshold, 0, 255); }
        }

        #endregion

        #endregion

        /// <summary>
        /// CMSRを有効にする
        /// </summary>
        private bool _CMSREnabled;
        /// <summary>
        /// This is the master switch for the CMSR command. The per-parameter switches that follow
        /// decide which of the values above go with it.
        /// </summary>
        public bool CMSREnabled
        {
            get { return _CMSREnabled; }
            set
            {
                // Without this early return, every write of the current value would raise a
                // notification even though nothing changed.
                if (value == _CMSREnabled) { return; }
                // The field is stored before the notification, so a handler that reads CMSREnabled
                // during NotifyPropertyChanged sees the new value.
                _CMSREnabled = value;
                NotifyPropertyChanged("CMSREnabled");
            }
        }

        // 各プロパティに対応する各チェックボックス
        private bool _HelloIntervalEnabled;
        public bool HelloIntervalEnabled
        {
            get { return _HelloIntervalEnabled; }
            set
            {
                // Writing the value already held returns at once, so the screen can write back
                // without starting a loop of notifications.
                if (value == _HelloIntervalEnabled) { return; }
                // The string passed to NotifyPropertyChanged must match the property name exactly,
                // or a screen bound by name misses the change.
                _HelloIntervalEnabled = value;
                NotifyPropertyChanged("HelloIntervalEnabled");
            }
        }

        /// <summary>
        /// Every switch from here down follows the three steps shown for HelloIntervalEnabled; a
        /// switch records only its flag and never touches the value it pairs with, so setting it to
        /// false leaves TopologyReportInterval as it was.
        /// </summary>
        private bool _TopologyReportIntervalEnabled;
        public bool TopologyReportIntervalEnabled
        {
            get { return _TopologyReportIntervalEnabled; }
            set
            {
                if (value == _TopologyReportIntervalEnabled) { return; }
                _TopologyReportIntervalEnabled = value;
                NotifyPropertyChanged("TopologyReportIntervalEnabled");
            }
        }

        private bool _RouteValidCountEnabled;
        public bool RouteValidCountEnabled
        {
            get { return _RouteValidCountEnabled; }
            set
            {
                // Same pattern as the switches above; the literal passed to NotifyPropertyChanged
                // is the only thing besides the field that differs from one switch to the next.
                if (value == _RouteValidCountEnabled) { return; }
                _RouteValidCountEnabled = value;
                NotifyPropertyChanged("RouteValidCountEnabled");
            }
        }

        private bool _SlowModeRatioEnabled;
        public bool SlowModeRatioEnabled
        {
            get { return _SlowModeRatioEnabled; }
            set
            {
                if (value == _SlowModeRatioEnabled) { return; }
                _SlowModeRatioEnabled = value;
                NotifyPropertyChanged("SlowModeRatioEnabled");
            }
        }

        private bool _HelloMaxCountEnabled;
        public bool HelloMaxCountEnabled
        {
            get { return _HelloMaxCountEnabled; }
            set
            {
                if (value == _HelloMaxCountEnabled) { return; }
                _HelloMaxCountEnabled = value;
                NotifyPropertyChanged("HelloMaxCountEnabled");
            }
        }

        /// <summary>
        /// LinkRawcostAlpha accepts 0, so a value of 0 with this switch true is a different state
        /// from the switch being false.
        /// </summary>
        private bool _LinkRawcostAlphaEnabled;
        public bool LinkRawcostAlphaEnabled
        {
            get { return _LinkRawcostAlphaEnabled; }
            set
            {
                if (value == _LinkRawcostAlphaEnabled) { return; }
                _LinkRawcostAlphaEnabled = value;
                NotifyPropertyChanged("LinkRawcostAlphaEnabled");
            }
        }

        private bool _RouteCostAlphaEnabled;
        public bool RouteCostAlphaEnabled
        {
            get { return _RouteCostAlphaEnabled; }
            set
            {
                // Pairs with RouteCostAlpha; because the two alpha values have separate switches,
                // either one can be left out independently of the other.
                if (value == _RouteCostAlphaEnabled) { return; }
                _RouteCostAlphaEnabled = value;
                NotifyPropertyChanged("RouteCostAlphaEnabled");
            }
        }

        private bool _LinkNotifiedAdvantageEnabled;
        public bool LinkNotifiedAdvantageEnabled
        {
            get { return _LinkNotifiedAdvantageEnabled; }
            set
            {
                if (value == _LinkNotifiedAdvantageEnabled) { return; }
                _LinkNotifiedAdvantageEnabled = value;
                NotifyPropertyChanged("LinkNotifiedAdvantageEnabled");
            }
        }

        private bool _Link2WayAdvantageEnabled;
        public bool Link2WayAdvantageEnabled
        {
            get { return _Link2WayAdvantageEnabled; }
            set
            {
                if (value == _Link2WayAdvantageEnabled) { return; }
                _Link2WayAdvantageEnabled = value;
                NotifyPropertyChanged("Link2WayAdvantageEnabled");
            }
        }

        private bool _LinkRawcostPenaltyEnabled;
        public bool LinkRawcostPenaltyEnabled
        {
            get { return _LinkRawcostPenaltyEnabled; }
            set
            {
                // Pairs with LinkRawcostPenalty; toggling this flag raises a notification for the
                // flag alone, not for the penalty value.
                if (value == _LinkRawcostPenaltyEnabled) { return; }
                _LinkRawcostPenaltyEnabled = value;
                NotifyPropertyChanged("LinkRawcostPenaltyEnabled");
            }
        }

        private bool _LinkRawcostNotifiedThresholdEnabled;
        public bool LinkRawcostNotifiedThresholdEnabled
        {
            get { return _LinkRawcostNotifiedThresholdEnabled; }
            set
            {
                if (value == _LinkRawcostNotifiedThresholdEnabled) { return; }
                _LinkRawcostNotifiedThresholdEnabled = value;
                NotifyPropertyChanged("LinkRawcostNotifiedThresholdEnabled");
            }
        }

        private bool _LinkRawcostLowerThresholdEnabled;
        public bool LinkRawcostLowerThresholdEnabled
        {
            get { return _LinkRawcostLowerThresholdEnabled; }
            set
            {
                // Pairs with LinkRawcostLowerThreshold, whose 1 or 2 value remains stored while
                // this switch is false.
                if (value == _LinkRawcostLowerThresholdEnabled) { return; }
                _LinkRawcostLowerThresholdEnabled = value;
                NotifyPropertyChanged("LinkRawcostLowerThresholdEnabled");
            }
        }

        /// <summary>
        /// This switch controls whether the LinkupperHighPriority MAC address is sent. It is
        /// independent of whether that address is set.
        /// </summary>
        private bool _LinkupperHighPriorityEnabled;
        public bool LinkupperHighPriorityEnabled
        {
            get { return _LinkupperHighPriorityEnabled; }
            set
            {
                if (value == _LinkupperHighPriorityEnabled) { return; }
                _LinkupperHighPriorityEnabled = value;
                NotifyPropertyChanged("LinkupperHighPriorityEnabled");
            }
        }

        private bool _MaxUCSendCountEnabled;
        public bool MaxUCSendCountEnabled
        {
            get { return _MaxUCSendCountEnabled; }
            set
            {
                // Pairs with MaxUCSendCount, the only value in the UC relay group, so this is the
                // group's single switch.
                if (value == _MaxUCSendCountEnabled) { return; }
                _MaxUCSendCountEnabled = value;
                NotifyPropertyChanged("MaxUCSendCountEnabled");
            }
        }

        private bool _FLWaitSlotnumEnabled;
        public bool FLWaitSlotnumEnabled
        {
            get { return _FLWaitSlotnumEnabled; }
            set
            {
                // FLWaitSlotnum accepts 0, so, as with LinkRawcostAlpha, a stored 0 and a false
                // switch remain two distinct states.
                if (value == _FLWaitSlotnumEnabled) { return; }
                _FLWaitSlotnumEnabled = value;
                NotifyPropertyChanged("FLWaitSlotnumEnabled");
            }
        }

        private bool _Uc_Seq_ModeEnabled;
        public bool Uc_Seq_ModeEnabled
        {
            get { return _Uc_Seq_ModeEnabled; }
            set
            {
                // Uc_Seq_ModeEnabled and Fl_Seq_ModeEnabled are independent flags even though
                // their values share the 1 or 2 range.
                if (value == _Uc_Seq_ModeEnabled) { return; }
                _Uc_Seq_ModeEnabled = value;
                NotifyPropertyChanged("Uc_Seq_ModeEnabled");
            }
        }

        private bool _Fl_Seq_ModeEnabled;
        public bool Fl_Seq_ModeEnabled
        {
            get { return _Fl_Seq_ModeEnabled; }
            set
            {
                if (value == _Fl_Seq_ModeEnabled) { return; }
                _Fl_Seq_ModeEnabled = value;
                NotifyPropertyChanged("Fl_Seq_ModeEnabled");
            }
        }

        private bool _Max_Fl_Relay_NumEnabled;
        public bool Max_Fl_Relay_NumEnabled
        {
            get { return _Max_Fl_Relay_NumEnabled; }
            set
            {
                // Pairs with Max_Fl_Relay_Num; writing the same value twice raises one
                // notification, not two, because of the early return.
                if (value == _Max_Fl_Relay_NumEnabled) { return; }
                _Max_Fl_Relay_NumEnabled = value;
                NotifyPropertyChanged("Max_Fl_Relay_NumEnabled");
            }
        }

        private bool _LinkRawCostHighPriorityValidEnabled;
        public bool LinkRawCostHighPriorityValidEnabled
        {
            get { return _LinkRawCostHighPriorityValidEnabled; }
            set
            {
                // The Valid and Invalid high-priority switches are separate, so either value can
                // be included without the other.
                if (value == _LinkRawCostHighPriorityValidEnabled) { return; }
                _LinkRawCostHighPriorityValidEnabled = value;
                NotifyPropertyChanged("LinkRawCostHighPriorityValidEnabled");
            }
        }

        private bool _LinkRawCostHighPriorityInvalidEnabled;
        public bool LinkRawCostHighPriorityInvalidEnabled
        {
            get { return _LinkRawCostHighPriorityInvalidEnabled; }
            set
            {
                if (value == _LinkRawCostHighPriorityInvalidEnabled) { return; }
                _LinkRawCostHighPriorityInvalidEnabled = value;
                NotifyPropertyChanged("LinkRawCostHighPriorityInvalidEnabled");
            }
        }

        /// <summary>
        /// This switch pairs with TermComEnabled, which is why the name ends in Enabled twice.
        /// </summary>
        private bool _TermComEnabledEnabled;
        public bool TermComEnabledEnabled
        {
            get { return _TermComEnabledEnabled; }
            set
            {
                // This compares against the property rather than the field. The property getter
                // returns the field, so the result is the same.
                if (value == TermComEnabledEnabled) { return; }
                // The field is written only after the comparison has read it through the getter,
                // so the check always sees the value from before this call.
                _TermComEnabledEnabled = value;
                NotifyPropertyChanged("TermComEnabledEnabled");
            }
        }

        private bool _LinkRawCostNeighborValidEnabled;
        public bool LinkRawCostNeighborValidEnabled
        {
            get { return _LinkRawCostNeighborValidEnabled; }
            set
            {
                // Pairs with LinkRawCostNeighborValid; like the high-priority pair, the Valid and
                // Invalid neighbor switches are not linked.
                if (value == _LinkRawCostNeighborValidEnabled) { return; }
                _LinkRawCostNeighborValidEnabled = value;
                NotifyPropertyChanged("LinkRawCostNeighborValidEnabled");
            }
        }

        private bool _LinkRawCostNeighborInvalidEnabled;
        public bool LinkRawCostNeighborInvalidEnabled
        {
            get { return _LinkRawCostNeighborInvalidEnabled; }
            set
            {
                if (value == _LinkRawCostNeighborInvalidEnabled) { return; }
                _LinkRawCostNeighborInvalidEnabled = value;
                NotifyPropertyChanged("LinkRawCostNeighborInvalidEnabled");
            }
        }

        private bool _LinkRawCostRouteErrThresholdEnabled;
        public bool LinkRawCostRouteErrThresholdEnabled
        {
            get { return _LinkRawCostRouteErrThresholdEnabled; }
            set
            {
                // The last switch, pairing with LinkRawCostRouteErrThreshold; any new parameter
                // added to this class needs both a bounded value and a switch written in this same
                // pattern, with the name literal matching the property.
                if (value == _LinkRawCostRouteErrThresholdEnabled) { return; }
                _LinkRawCostRouteErrThresholdEnabled = value;
                NotifyPropertyChanged("LinkRawCostRouteErrThresholdEnabled");
            }
        }

        #endregion        //#region コマンドパラメータメンバー

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="func"></param>
        public MultiHopSettingCMSR(NotifyPropertyChangedMethod func) : base(func) { }
    }
}
