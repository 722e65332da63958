/*
 * Reads a flash-stored function switch: a four-byte all-zero request and a reply of exactly 4
 * bytes, with the result at offset 0 and the 0 or 1 setting at offset 1.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashAfcfunc : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 4;

        // 設定値
        // なし

        // 取得値
        public int Result = -1;         // 処理結果
        public int AfcFunc = -1;        // 0～1：無効～有効

        public HDPLCCmdGetFlashAfcfunc(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASH_AFCFUNC, mac, build_info)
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
            // Bytes 2 and 3 of the reply are not read.
            AfcFunc = read_data[w_work_len++];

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
