/*
 * Builds a command that writes one setting value. PackWriteData sends a 4-byte payload holding the
 * low byte of KPAFunc, and UnpackReadData stores the status byte from a 4-byte reply for
 * GetResult.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashKPAFunc : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        /// <summary>KPA暗号化方式</summary>
        public int KPAFunc = -1;
        /// <summary>実行結果</summary>
        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashKPAFunc(string mac, BuildInfo build_info, int kpa_func)
            : base(VCID_IDX.SET_FLASH_KPAFUNC, mac, build_info)
        {
            this.KPAFunc = kpa_func;
        }

        public override byte[] PackWriteData()
        {
            byte[] send_data = new byte[CMD_LEN];
            int idx = 0;

            // Only bits 0–7 are sent and bytes 1–3 stay zero; for example, 0x105 goes out as 0x05.
            send_data[idx++] = (byte)(KPAFunc & 0xFF);
            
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
            // Byte 0 becomes Result (0–255) and bytes 1–3 are ignored. On a null or wrong-length
            // reply, Result keeps its earlier value, or -1 if nothing was parsed yet.
            Result = read_data[idx++];
            
            return true;
        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
