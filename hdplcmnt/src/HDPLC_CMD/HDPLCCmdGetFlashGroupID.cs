/*
 * Reads the network group number from flash with a four-byte zero request; the reply must be
 * exactly 4 bytes, with the result at offset 0 and the group at offset 1.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashGroupID : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 4;

        // 設定値
        // なし

        // 取得値
        public int Result = -1;           // 処理結果
        public int GroupID = -1;            // ネットワークグループ0～15

        public HDPLCCmdGetFlashGroupID(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASH_GROUPID, mac, build_info)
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
            // Stored as a raw byte, so any value from 0 to 255 is kept without a range check.
            GroupID = read_data[w_work_len++];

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
