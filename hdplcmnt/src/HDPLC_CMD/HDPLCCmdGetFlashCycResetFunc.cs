/*
 * Reads the cyclic-reset setting from flash: a four-byte zero request and a reply of exactly 4
 * bytes holding the result, the timeout flag and the health time, one byte each.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashCycResetFunc : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 4;

        // 設定値
        // なし

        // 取得値
        public int Result = -1;           // 処理結果
        public int CycResetFunc = -1;     // サイクリック自動調整中のtimeout有無
        public int HealthTime = -1;       // 死活時間

        public HDPLCCmdGetFlashCycResetFunc(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASH_CYCRESETFUNC, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            // 固定で全て0
            return new byte[4];
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int w_work_len = 0;

            Result = read_data[w_work_len++];
            CycResetFunc = read_data[w_work_len++];
            // HealthTime is a single byte, so it ranges from 0 to 255; byte 3 is not read.
            HealthTime = read_data[w_work_len++];

            return true;

        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            // Offered only on E4 builds.
            return Build.IsE4();
        }
    }
}
