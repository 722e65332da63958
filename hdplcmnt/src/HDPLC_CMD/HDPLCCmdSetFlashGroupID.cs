/*
 * Sends a group ID to an E4 build as the first byte of a 4-byte request, and stores byte 0 of a
 * 4-byte reply as the result code. Result stays -1 until a reply of the right length has been
 * unpacked.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// グループID設定値設定コマンド
    /// </summary>
    public class HDPLCCmdSetFlashGroupID : AbstractHDPLCCmd
    {
        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// グループID
        /// </summary>
        public int GroupID = -1;

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetFlashGroupID(string mac, BuildInfo build_info, int group_id) : base(VCID_IDX.SET_FLASH_GROUPID, mac, build_info)
        {
            this.GroupID = group_id;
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
            
            // Only the low 8 bits of the ID are sent: 258 goes out as 0x02.
            data[idx++] = (byte)(this.GroupID & 0xFF);
            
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
            // The reply must be exactly 4 bytes long.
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
            // The command is allowed only on E4 builds.
            return Build.IsE4();
        }
    }
}
