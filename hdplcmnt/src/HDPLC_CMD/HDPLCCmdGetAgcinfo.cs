/*
 * Reads the AGC setting. The request is four zero bytes, and the exactly 4-byte reply gives a
 * result code and a raw AGC byte. GetAGC turns that byte into a level, using a reference that
 * depends on whether the build is BCP version 2.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetAgcinfo : AbstractHDPLCCmd
    {
        public int Result = -1;
        public int AgcResult = -1;
        bool isBCP2 = false;
        protected const int CMD_LEN = 4;

        public HDPLCCmdGetAgcinfo(String mac,
                                       BuildInfo build_info)
            : base(VCID_IDX.GET_AGCINFO, mac, build_info)
        {
            // Fixed at construction, so GetAGC always uses the build given here.
            isBCP2 = build_info.IsBCPv2();
        }


        public override byte[] PackWriteData()
        {
            byte[] write_data = new byte[CMD_LEN];
            return write_data;
        }


        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || (read_data.Length != CMD_LEN))
            {
                return false;
            }

            int idx = 0;
            Result = ((int)read_data[idx++]);
            AgcResult = ((int)read_data[idx++]);

            return true;
        }

        public override int
        GetResult()
        {
            return Result;
        }

        public int GetAGC()
        {
            // Only the unparsed -1 can be negative here. For BCPv2, raw 100 gives 73, capped at
            // 64, and raw 30 gives 3. Otherwise, raw 40 gives 28, and raw 70 gives 58, capped at
            // 48. There is no lower clamp, so raw 5 gives -22 or -7.
            int agc = AgcResult;
            if (agc < 0)
            {
                agc = 0;
            }
            
            // 感度基準値を引いてAGCに変換
            if (isBCP2)
            {
                agc -= 27;
                if (agc > 64)
                {
                    agc = 64;
                }
            }
            else
            {
                agc -= 12;
                if (agc > 48)
                {
                    agc = 48;
                }
            }
             

            return agc;
        }
    }
}
