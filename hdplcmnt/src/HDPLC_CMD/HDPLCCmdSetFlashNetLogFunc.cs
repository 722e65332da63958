/*
 * Builds a command that writes the terminal-log function setting as one byte in a 4-byte payload.
 * It keeps the status byte of the 4-byte reply and is accepted only when Build.IsE4() holds.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashNetLogFunc : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        /// <summary>通信端末ログ機能</summary>
        public int NetLogFunc = -1;
        /// <summary>実行結果</summary>
        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashNetLogFunc(string mac, BuildInfo build_info, int net_log_func)
            : base(VCID_IDX.SET_FLASH_NETLOGFUNC, mac, build_info)
        {
            this.NetLogFunc = net_log_func;
        }

        public override byte[] PackWriteData()
        {
            byte[] send_data = new byte[CMD_LEN];
            int idx = 0;
            
            // Only the low 8 bits are sent; bytes 1–3 are left zero.
            send_data[idx++] = (byte)(NetLogFunc & 0xFF);
            
            return send_data;

        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // コマンド応答の最低ヘッダ長をチェック
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;
            // Result takes byte 0 of the reply; this command reads nothing from bytes 1–3.
            Result = read_data[idx++];

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsE4();
        }
    }
}
