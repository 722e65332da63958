/*
 * Reads the network-log setting from flash with a four-byte zero request; the reply must be
 * exactly 4 bytes, with the result at offset 0 and the setting at offset 1.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashNetLogFunc : AbstractHDPLCCmd
    {
        /// <summary>
        /// Starts at 0 rather than -1, so an instance that has not been parsed reads as setting 0.
        /// </summary>
        public int NetLogFunc = 0;

        // write length
        protected const int WRITE_LEN = 4; // dummy data:4byte

        // 応答長
        protected const int CMD_LEN = 4;

        // 取得値
        public int Result = -1;             // 処理結果

        public HDPLCCmdGetFlashNetLogFunc(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASH_NETLOGFUNC, mac, build_info)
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
            NetLogFunc = read_data[idx++];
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
    }
}
