/*
 * Sends channel-estimation settings to an E4 build. The constructor stores nine values.
 * PackWriteData packs them into a 12-byte request, folding three on/off settings into the bit
 * field built by Compress and cutting the interval and count values to 16 bits. The reply is a
 * 4-byte block whose first byte becomes Result.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// チャンネル推定パラメータ設定コマンド
    /// </summary>
    public class HDPLCCmdSetCEPInfo : AbstractHDPLCCmd
    {

        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetCEPInfo(string mac, BuildInfo build_info, int ce_func_set, int variant_interval_set, int werr_func_set, int ce_flg_werr, decimal adjust_thresh, int ce_interval,
         int tm_aging_time, int ce_retry_trigger, int fcinr_retry_trigger) : base(VCID_IDX.SET_CEP_INFO, mac, build_info)
        {
            // The fields are declared below the constructor with -1 or decimal.MaxValue defaults,
            // and every one of them is overwritten here.
            this.CEFuncSet = ce_func_set;
            this.VariantIntervalSet = variant_interval_set;
            this.WERRFuncSet = werr_func_set;
            this.CEFlgWerr = ce_flg_werr;
            this.AdjustThresh = adjust_thresh;
            this.CEInterval = ce_interval;
            this.TmAgingTime = tm_aging_time;
            this.CERetryTrigger = ce_retry_trigger;
            this.FCINRRetryTrigger = fcinr_retry_trigger;
        }

        /// <summary>
        /// チャンネル推定設定情報
        /// </summary>
        public int CEFuncSet = -1;

        /// <summary>
        /// バリアントインターバル設定情報
        /// </summary>
        public int VariantIntervalSet = -1;

        /// <summary>
        /// WERRによるCEP更新設定情報
        /// </summary>
        public int WERRFuncSet = -1;

        /// <summary>
        /// チャンネル推定の閾値
        /// </summary>
        public decimal AdjustThresh = decimal.MaxValue;

        /// <summary>
        /// WERR時のチャンネル推定フラグ
        /// </summary>
        public int CEFlgWerr = -1;

        /// <summary>
        /// チャンネル推定の更新間隔
        /// </summary>
        public int CEInterval = -1;

        /// <summary>
        /// TM時間
        /// </summary>
        public int TmAgingTime = -1;

        /// <summary>
        /// SGCのCSrereqがCE発行のトリガーとなる回数
        /// </summary>
        public int CERetryTrigger = -1;

        /// <summary>
        /// FCINREQ連続受信によるCE発行トリガー回数
        /// </summary>
        public int FCINRRetryTrigger = -1;

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;


        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>        
        public override byte[] PackWriteData()
        {
            // Request layout: byte 0 flag bits, byte 1 threshold, byte 2 WERR flag, byte 3 zero,
            // then four 2-byte values at offsets 4, 6, 8 and 10.
            byte[] data = new byte[12];
            int idx = 0;
            data[idx++] = this.Compress(this.CEFuncSet, this.VariantIntervalSet, this.WERRFuncSet);
            // The decimal-to-byte conversion drops the fraction, so 12.7 becomes 12. A value
            // outside 0–255 makes C# throw OverflowException.
            data[idx++] = (byte)this.AdjustThresh;
            data[idx++] = (byte)this.CEFlgWerr;
            idx++;
            // Only the first two bytes of BitConverter.GetBytes are copied. On a little-endian
            // host these are the low 16 bits, so 300 is sent as 2C 01.
            Array.Copy(BitConverter.GetBytes(this.CEInterval), 0, data, idx, 2);
            idx += 2;
            Array.Copy(BitConverter.GetBytes(this.TmAgingTime), 0, data, idx, 2);
            idx += 2;
            Array.Copy(BitConverter.GetBytes(this.CERetryTrigger), 0, data, idx, 2);
            idx += 2;
            Array.Copy(BitConverter.GetBytes(this.FCINRRetryTrigger), 0, data, idx, 2);

            return data;
        }

        /// <summary>
        /// リターンコードだけなので何もしない
        /// </summary>
        /// <param name="read_data"></param>
        /// <returns></returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx;
            // Only an exactly 4-byte reply is accepted.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            /* パラメータ読み出し */
            idx = 0;
            this.Result = read_data[idx++];
            return true;
        }

        /// <summary>
        /// リターンコードを返す
        /// </summary>
        /// <returns></returns>
        public override int GetResult()
        {
            return this.Result;
        }

        /// <summary>
        /// 拡張コマンドが使用できるバイルドか
        /// </summary>
        /// <returns></returns>
        public override bool IsValidFirmVersion()
        {
            // The command is allowed only on E4 builds.
            return Build.IsE4();
        }

        /// <summary>
        /// CEP設定値を圧縮する
        /// </summary>
        /// <param name="ce_func_set"></param>
        /// <param name="variant_interval_set"></param>
        /// <param name="werr_func_set"></param>
        /// <returns></returns>
        protected byte Compress(int ce_func_set, int variant_interval_set, int werr_func_set)
        {
            // Only bit 0 of each argument is used. The three values fill bits 0–2 and bits 3–7 are
            // always set by 0xF8. For example, (1, 0, 1) gives 0xF8 | 0x01 | 0x04 = 0xFD.
            return (byte)(0xf8 | (byte)(ce_func_set & 0x01) | (byte)((variant_interval_set & 0x01) << 1)
 | (byte)((werr_func_set & 0x01) << 2));
        }
    }
}
