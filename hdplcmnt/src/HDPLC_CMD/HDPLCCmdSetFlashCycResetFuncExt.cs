/*
 * Packs the idle-reset on/off value and the self-diagnosis time into a 4-byte request sent under
 * the extended command id, and reads the result code from byte 0 of a 4-byte reply. Only the
 * command id passed to the base class differs from the non-extended reset-function command.
 */
using hdplcmnt;


namespace HDPLC_CMD
{
    /// <summary>
    /// 夜間無操作時リセット機能設定値設定コマンド(拡張版)
    /// </summary>
    public class HDPLCCmdSetFlashCycResetFuncExt : AbstractHDPLCCmd
    {
        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// 夜間無操作時リセット機能のオンオフ
        /// </summary>
        public int CycResetFunc = -1;

        /// <summary>
        /// 自己診断時間
        /// </summary>
        public int HealthCheck = -1;

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetFlashCycResetFuncExt(string mac, BuildInfo build_info, int cyc_reset_func, int health_time) : base(VCID_IDX.SET_FLASH_CYCRESETFUNC_EXT, mac, build_info)
        {
            // Both values are stored as given and are cut to 8 bits only when the request is
            // packed.
            this.CycResetFunc = cyc_reset_func;
            this.HealthCheck = health_time;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>        
        public override byte[] PackWriteData()
        {
            // Byte 0 is the on/off value and byte 1 the diagnosis time. Bytes 2–3 stay zero.
            byte[] data = new byte[4];
            int idx = 0;

            // Masking with 0xFF keeps the low byte, so -1 is sent as 0xFF.
            data[idx++] = (byte)(this.CycResetFunc & 0xFF);
            data[idx++] = (byte)(this.HealthCheck & 0xFF);

            return data;
        }

        /// <summary>
        /// データ読み出しパラメータ取得
        /// </summary>
        /// <param name="read_data"></param>
        /// <returns></returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx = 0;
            // A null reply or one that is not 4 bytes long is rejected and Result is left
            // unchanged.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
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
    }
}
