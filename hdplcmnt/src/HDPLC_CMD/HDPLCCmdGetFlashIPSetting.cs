/*
 * Reads the stored IP address and subnet mask. After a four-byte zero request, the reply must be
 * exactly 12 bytes: the result at offset 0, three skipped bytes, then offsets 4 to 7 and 8 to 11
 * formatted as dotted decimal.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashIPSetting : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 12;

        // 設定値
        // なし

        // 取得値
        public int Result = -1;         // 処理結果
        public string IpAddr = "";
        public string IpMask = "";

        public HDPLCCmdGetFlashIPSetting(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASH_IPSETTING, mac, build_info)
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

            int idx = 0;
            Result = read_data[idx++];
            idx++;
            idx++;
            idx++;
            IpAddr = string.Format("{0}.{1}.{2}.{3}", read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++]);
            IpMask = string.Format("{0}.{1}.{2}.{3}", read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++]);
            return true;

        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            // E4 builds only.
            return Build.IsE4();
        }

        public override int GetParamSize(byte[] read_data = null)
        {
            // 固定の応答長
            return CMD_LEN;
        }
    }
}
