/*
 * Clears the multi-hop authentication parameters with an all-zero 4-byte request, and records the
 * first byte of an exactly 4-byte reply as Result. The command is limited to multi-hop firmware.
 */
using System;
using hdplcmnt;


namespace HDPLC_CMD
{
    public class HDPLCCmdClrMHPAuthParam : AbstractHDPLCCmd
    {
        public int Result = -1;

        protected const int CMD_LEN = 4;

        public HDPLCCmdClrMHPAuthParam(String mac,
                                   BuildInfo build_info)
            : base(VCID_IDX.CLR_MHP_AUTHPARAM, mac, build_info) {

        }

        public override byte[] PackWriteData()
        {

            int idx = 0;
            byte[] write_data = new byte[CMD_LEN];

            // Unlike the multi-hop parameter and log clears, no command type or parameter is
            // echoed here; all four bytes are zero.
            write_data[idx++] = 0;
            write_data[idx++] = 0;
            write_data[idx++] = 0;
            write_data[idx++] = 0;
            return write_data;
        }


        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || (read_data.Length != CMD_LEN))
            {
                return false;
            }
            int idx = 0;
            // The reply's first byte is the device's result code; the other three are not read.
            Result = ((int)read_data[idx++]);

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsMultiHop();
        }
    }
}
