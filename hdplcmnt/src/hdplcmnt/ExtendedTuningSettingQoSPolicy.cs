/*
 * Holds QoS tuning values for a multi-hop setting: three retry counts, three unbounded 64-bit
 * times and one flag. The retry counts are written through the base class's SetValue with bounds 0
 * and 255. The time and flag setters assign and call NotifyPropertyChanged only when the new value
 * differs.
 */
using System;

namespace hdplcmnt
{
    public class ExtendedTuningSettingQoSPolicy : AbstractMultiHopSetting
    {
        public ExtendedTuningSettingQoSPolicy(NotifyPropertyChangedMethod func) : base(func) { }

        private int _CtrlRetry = 0;
        /// <summary>
        /// The bounds 0 and 255 go to SetValue along with the field by reference, so writes to the
        /// retry counts are routed through the base class instead of being assigned here.
        /// </summary>
        public int CtrlRetry { get { return _CtrlRetry; } set { SetValue(value, ref _CtrlRetry, 0, 255); } }

        private int _DataRetry = 0;
        public int DataRetry { get { return _DataRetry; } set { SetValue(value, ref _DataRetry, 0, 255); } }

        private int _DofRetry = 0;
        public int DofRetry { get { return _DofRetry; } set { SetValue(value, ref _DofRetry, 0, 255); } }

        private UInt64 _CtrlLifeTime = 0;
        /// <summary>
        /// Unlike the retry counts, the times accept any 64-bit value; setting 5 and then 5 again
        /// raises no second notification.
        /// </summary>
        public UInt64 CtrlLifeTime { get { return _CtrlLifeTime; } set { if (value != _CtrlLifeTime) { _CtrlLifeTime = value; NotifyPropertyChanged("CtrlLifeTime"); } } }

        private UInt64 _DataLifeTime = 0;
        public UInt64 DataLifeTime { get { return _DataLifeTime; } set { if (value != _DataLifeTime) { _DataLifeTime = value; NotifyPropertyChanged("DataLifeTime"); } } }

        private UInt64 _DataKeepTime = 0;
        public UInt64 DataKeepTime { get { return _DataKeepTime; } set { if (value != _DataKeepTime) { _DataKeepTime = value; NotifyPropertyChanged("DataKeepTime"); } } }

        private bool _DepEnabled = false;
        /// <summary>
        /// The flag follows the same compare-then-notify pattern, passing its own property name as
        /// the notification key.
        /// </summary>
        public bool DepEnabled { get { return _DepEnabled; } set { if (value != _DepEnabled) { _DepEnabled = value; NotifyPropertyChanged("DepEnabled"); } } }
    }
}
