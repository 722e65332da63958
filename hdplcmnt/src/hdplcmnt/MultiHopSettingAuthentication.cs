/*
 * Holds the parameters of an authentication command for a multi-hop setting as properties that
 * report each change through the notification method given to the constructor. Five integer
 * parameters are written through the base class's SetValue together with a lower and an upper
 * bound. Six boolean flags, one for each integer parameter plus AuthEnabled, use a compare, store
 * and notify pattern. The flags are stored apart from the values they accompany, and nothing here
 * links an Enabled flag to its integer or requires the properties to be set in any order.
 */
namespace hdplcmnt
{
    /// <summary>
    /// [Authentication コマンド] のプロパティ
    /// </summary>
    public class MultiHopSettingAuthentication : AbstractMultiHopSetting
    {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="func"></param>
        public MultiHopSettingAuthentication(NotifyPropertyChangedMethod func) : base(func) { }

        #region コマンドパラメータメンバー

        private int _Auth_fixWaitTimeRatio;
        public int Auth_fixWaitTimeRatio
        {
            get { return this._Auth_fixWaitTimeRatio; }
            // The bounds 0 and 255 passed to SetValue span the range of one unsigned byte; the
            // random and retry ratios use the same range.
            set { SetValue(value, ref _Auth_fixWaitTimeRatio, 0, 255); }
        }

        private int _Auth_randomWaitTimeRatio;
        public int Auth_randomWaitTimeRatio
        {
            get { return _Auth_randomWaitTimeRatio; }
            set { SetValue(value, ref _Auth_randomWaitTimeRatio, 0, 255); }
        }

        private int _Auth_retryWaitTimeRatio;
        public int Auth_retryWaitTimeRatio
        {
            get { return _Auth_retryWaitTimeRatio; }
            set { SetValue(value, ref _Auth_retryWaitTimeRatio, 0, 255); }
        }

        private int _Auth_waitTimeSlotWidth;
        public int Auth_waitTimeSlotWidth
        {
            get { return _Auth_waitTimeSlotWidth; }
            // Unlike the ratios, the slot width's lower bound is 1, so zero is outside the range
            // passed; the upper bound 65535 is the largest unsigned 16-bit value.
            set { SetValue(value, ref _Auth_waitTimeSlotWidth, 1, 65535); }
        }

        private int _Auth_Timeout;
        public int Auth_Timeout
        {
            get { return this._Auth_Timeout; }
            // The timeout's lower bound is 5 rather than 0, with 255 again as the upper bound.
            set { SetValue(value, ref _Auth_Timeout, 5, 255); }
        }

        /// <summary>
        /// 認証再送＋タイムアウトを有効にする
        /// </summary>
        private bool _AuthEnabled;
        public bool AuthEnabled
        {
            get { return _AuthEnabled; }
            set
            {
                // Returning when the value is unchanged means a repeated assignment raises no
                // notification; setting true twice notifies only once.
                if (value == _AuthEnabled) { return; }
                _AuthEnabled = value;
                // The property name is written out as a string, so renaming the property means
                // updating this string to match.
                NotifyPropertyChanged("AuthEnabled");
            }
        }

        /// <summary>
        /// 固定待ち時間の係数を有効にする
        /// </summary>
        private bool _Auth_fixWaitTimeRatioEnabled;
        public bool Auth_fixWaitTimeRatioEnabled
        {
            get { return _Auth_fixWaitTimeRatioEnabled; }
            set
            {
                if (value == _Auth_fixWaitTimeRatioEnabled) { return; }
                _Auth_fixWaitTimeRatioEnabled = value;
                NotifyPropertyChanged("Auth_fixWaitTimeRatioEnabled");
            }
        }

        /// <summary>
        /// ランダム待ち時間の係数を有効にする
        /// </summary>
        private bool _Auth_randomWaitTimeRatioEnabled;
        public bool Auth_randomWaitTimeRatioEnabled
        {
            get { return _Auth_randomWaitTimeRatioEnabled; }
            set
            {
                if (value == _Auth_randomWaitTimeRatioEnabled) { return; }
                _Auth_randomWaitTimeRatioEnabled = value;
                NotifyPropertyChanged("Auth_randomWaitTimeRatioEnabled");
            }
        }

        /// <summary>
        /// リトライ毎に加算される待ち時間の係数を有効にする
        /// </summary>
        private bool _Auth_retryWaitTimeRatioEnabled;
        public bool Auth_retryWaitTimeRatioEnabled
        {
            get { return _Auth_retryWaitTimeRatioEnabled; }
            set
            {
                if (value == _Auth_retryWaitTimeRatioEnabled) { return; }
                _Auth_retryWaitTimeRatioEnabled = value;
                NotifyPropertyChanged("Auth_retryWaitTimeRatioEnabled");
            }
        }

        /// <summary>
        /// 待ち時間スロット幅を有効にする
        /// </summary>
        private bool _Auth_waitTimeSlotWidthEnabled;
        public bool Auth_waitTimeSlotWidthEnabled
        {
            get { return _Auth_waitTimeSlotWidthEnabled; }
            set
            {
                if (value == _Auth_waitTimeSlotWidthEnabled) { return; }
                _Auth_waitTimeSlotWidthEnabled = value;
                NotifyPropertyChanged("Auth_waitTimeSlotWidthEnabled");
            }
        }

        /// <summary>
        /// 認証タイムアウト時間を有効にする
        /// </summary>
        private bool _Auth_TimeoutEnabled;
        public bool Auth_TimeoutEnabled
        {
            get { return _Auth_TimeoutEnabled; }
            set
            {
                if (value == _Auth_TimeoutEnabled) { return; }
                _Auth_TimeoutEnabled = value;
                NotifyPropertyChanged("Auth_TimeoutEnabled");
            }
        }

        #endregion

    }
}
