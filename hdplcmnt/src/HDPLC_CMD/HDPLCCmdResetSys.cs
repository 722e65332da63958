/*
 * Sends a device reset request made of four zero bytes and takes the result code from the first
 * byte of a 4-byte reply. Result keeps -1 until a reply of the right length is unpacked.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// 端末リセット要求コマンド
    /// </summary>
    public class HDPLCCmdResetSys : AbstractHDPLCCmd
    {

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// リセットコマンドのパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdResetSys(string mac, BuildInfo build_info) : base(VCID_IDX.RESET_SYS, mac, build_info)
        {
        }
        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            // The reset request has no parameters; the four bytes are zero padding.
            return new byte[] {
                0x00, 
                0x00, 
                0x00, 
                0x00 
            };
        }

        /// <summary>
        /// データ読み出しパラメータ取得
        /// </summary>
        /// <param name="read_data"></param>
        /// <returns></returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx = 0;
            // A null reply, or one that is not exactly 4 bytes, returns false without touching
            // Result.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            idx = 0;

            // Only byte 0 is meaningful; the remaining three bytes are ignored.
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
