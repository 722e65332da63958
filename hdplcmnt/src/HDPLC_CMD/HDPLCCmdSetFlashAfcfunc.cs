/*
 * Sends a single AFC on/off value to an E4 build as the first byte of a 4-byte request, and stores
 * the first byte of a 4-byte reply as the result code. Result and AfcFunc keep -1 until they are
 * set by the constructor or a successful unpack.
 */
using hdplcmnt;

namespace HDPLC_CMD
{ 
    /// <summary>
    /// AFC機能設定コマンド
    /// </summary>
    public class HDPLCCmdSetFlashAfcfunc : AbstractHDPLCCmd
    {

        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// AFC機能のオンオフ
        /// </summary>
        public int AfcFunc = -1;

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetFlashAfcfunc(string mac, BuildInfo build_info,  int afc_func) : base(VCID_IDX.SET_FLASH_AFCFUNC, mac, build_info)
        {
            this.AfcFunc = afc_func;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>        
        public override byte[] PackWriteData()
        {
            // Bytes 1–3 stay zero from array initialisation.
            byte[] data = new byte[4];

            int idx = 0;
            
            // Only the low 8 bits are sent, so 0x101 would go out as 0x01.
            data[idx++] = (byte) (this.AfcFunc & 0xFF);
            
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
            // A null reply or one that is not 4 bytes long fails and leaves Result as it was.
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

        /// <summary>
        /// 拡張コマンドが使用できるバイルドか
        /// </summary>
        /// <returns></returns>
        public override bool IsValidFirmVersion()
        {
            // The command is allowed only on BCPv2-independent E4 builds, as checked by
            // Build.IsE4.
            return Build.IsE4();
        }
    }
}
