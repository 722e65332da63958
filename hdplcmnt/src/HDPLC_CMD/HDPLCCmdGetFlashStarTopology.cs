/*
 * Reads the star topology setting from device flash on builds where Build.IsE4() holds, sending
 * four zero bytes and taking the result code and the setting from the first two bytes of a 4-byte
 * reply.
 */
namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashStarTopology : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 4;

        public int Result = -1;
        public int StarTopology = -1;

        public HDPLCCmdGetFlashStarTopology(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_STARTOPOLOGY, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new byte[] { 0, 0, 0, 0 };
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // Any length other than 4 is rejected, and StarTopology stays at -1 or its earlier
            // value.
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            Result = read_data[idx++];
            StarTopology = read_data[idx++];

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
