/*
 * Wraps one CeThresholdData grid together with the CepThreshEnabled flag. The grid is created with
 * the object, reset in place by Reset and released by Dispose, and the setter swaps in a different
 * object only after passing it to CheckNull.
 */
using System;

namespace hdplcmnt
{
    public class ExtendedTuningSettingCEThreshold : AbstractMultiHopSetting, IDisposable
    {
        // クラスフィールドの定義
        // ******************************
        // CE閾値プロパティ
        private CeThresholdData  _CeThresh;

        // 設定有効状態プロパティ
        private bool  _CepThreshEnabled;

        // コンストラクタ／デストラクタ
        // ******************************
        public ExtendedTuningSettingCEThreshold(NotifyPropertyChangedMethod func) : base(func)
        {
            // Created here so that Reset and the CeThresh getter have an object from the start.
            _CeThresh = new CeThresholdData();
        }

        public void Dispose()
        {
            // The grid is disposed, but the field keeps its reference.
            if (_CeThresh != null)
            {
                _CeThresh.Dispose();
            }
        }

        // メンバー関数
        // **********************************
        // リセット
        public void Reset()
        {
            _CeThresh.Reset();
        }

        // 取得/設定 用プロパティ
        // ******************************
        // CE閾値プロパティ
        // ==============================
        public CeThresholdData  CeThresh
        {
            get
            {
                return _CeThresh;
            }
            set
            {
                // References are compared, so setting the same object again does nothing, and
                // CheckNull is reached only for a different value, including null while a grid is
                // held.
                if (value != _CeThresh)
                {
                    CheckNull(value);
                    _CeThresh = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // 設定有効状態プロパティ
        // ==============================
        // _CepThreshEnabled
        public bool  CepThreshEnabled
        {
            get
            {
                return _CepThreshEnabled;
            }
            set
            {
                if (value != _CepThreshEnabled)
                {
                    _CepThreshEnabled = value;
                    NotifyPropertyChanged();
                }
            }
        }
    }
}
