/*
 * Clears the multi-hop log. The 4-byte request carries the command type and parameter followed by
 * two zero bytes, and the 4-byte reply must echo both before the command counts as answered.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdClrMHPLog : AbstractHDPLCCmd
    {
        public int Result = -1;

        protected const int CMD_LEN = 4;

        public HDPLCCmdClrMHPLog(String mac,
                                   BuildInfo build_info)
            : base(VCID_IDX.CLR_MHP_LOG, mac, build_info) {

        }

        public override byte[] PackWriteData()
        {

            // Built as a literal and copied into a fresh array of the same length, so the bytes
            // sent are the literal's.
            byte[] wdata = { ((byte)CommandType),
                            ((byte)CommandParam),
                            0x00, 0x00 };

            byte[] write_data = new byte[wdata.Length];
            Array.Copy(wdata, write_data, wdata.Length);

            return write_data;
        }


        public override bool UnpackReadData(byte[] read_data)
        {
            int command;
            int param;

            if (read_data == null || (read_data.Length != CMD_LEN))
            {
                return false;
            }
            int idx = 0;
            command = ((int)read_data[idx++]);
            param = ((int)read_data[idx++]);
            // Result is taken before the echo is checked. After a mismatched reply it therefore
            // holds that reply's third byte, even though false is returned.
            Result = ((int)read_data[idx++]);


            if (this.CommandType != command || this.CommandParam != param)
            {
                return false;
            }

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
