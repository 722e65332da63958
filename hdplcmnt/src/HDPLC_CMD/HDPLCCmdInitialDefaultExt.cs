/*
 * Extended form of the defaulting request: besides the 4-byte zero-reply check, it sends a reboot
 * flag and a 32-bit value naming the areas to initialise. The constructor turns the bool into 0 or
 * 1 and stores the area value. PackWriteData lays both out in an 8-byte request, and
 * UnpackReadData keeps only the result byte of a 4-byte reply.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// パラメータのデフォルト化コマンド(拡張版)
    /// </summary>
    public class HDPLCCmdInitialDefaultExt : AbstractHDPLCCmd
    {

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// リセットフラグ
        /// </summary>
        public int rebootFlag;

        /// <summary>
        /// 初期化領域情報
        /// </summary>
        public uint initAreaInfo;

        /// <summary>
        /// デフォルト化コマンドのパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdInitialDefaultExt(string mac, BuildInfo build_info, bool reboot_Flg, uint init_areaInfo) : base(VCID_IDX.INITIAL_DEFAULT_EXT, mac, build_info)
        {
            // The bool becomes the byte value the request expects: 1 for true, 0 for false.
            this.rebootFlag = (reboot_Flg == true)? 1 : 0;
            this.initAreaInfo = init_areaInfo;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>        
        public override byte[] PackWriteData()
        {
            // Byte 0 is the reboot flag and bytes 1–3 are zero. initAreaInfo follows in
            // little-endian order in bytes 4–7, so 0x00010203 is sent as 03 02 01 00.
            return new byte[] {
                (byte) this.rebootFlag,
		        0x00,
		        0x00,
		        0x00,
                (byte) (this.initAreaInfo >> 0*8),
                (byte) (this.initAreaInfo >> 1*8),
                (byte) (this.initAreaInfo >> 2*8),
                (byte) (this.initAreaInfo >> 3*8)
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
            // Replies that are null or not exactly 4 bytes are rejected.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            idx = 0;

            // Only the first byte, the result code, is stored.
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
