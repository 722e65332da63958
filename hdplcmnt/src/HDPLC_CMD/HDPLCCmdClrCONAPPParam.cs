/*
 * Asks the device to clear its CONAPP parameters with a 4-byte request whose first two bytes are
 * the command type and parameter. The 4-byte answer must echo those two bytes before its third
 * byte is taken as Result. The command is offered only for multi-hop firmware.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdClrCONAPPParam : AbstractHDPLCCmd
    {
        public int Result = -1;

        protected const int CMD_LEN = 4;

        public HDPLCCmdClrCONAPPParam(String mac,
                                      BuildInfo build_info)
            : base(VCID_IDX.CLR_CONAPP_PARAM, mac, build_info)
        {
        }

        /// <summary>
        /// Lets another VCID reuse the same framing.
        /// </summary>
        public HDPLCCmdClrCONAPPParam(VCID_IDX vcid,
                                      String mac,
                                      BuildInfo build_info)
            : base(vcid, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            int idx = 0;
            byte[] write_data = new byte[CMD_LEN];

            write_data[idx++] =((byte)CommandType);
            write_data[idx++] =((byte)CommandParam);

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
            command  = ((int)read_data[idx++]);
            param    = ((int)read_data[idx++]);

            // On a mismatch, Result keeps its previous value, which is -1 if no reply was accepted
            // yet.
            if (this.CommandType != command || this.CommandParam != param)
            {
                return false;
            }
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
