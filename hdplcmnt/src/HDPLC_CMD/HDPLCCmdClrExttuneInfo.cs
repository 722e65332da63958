/*
 * Clears the extended tuning information. The request is four zero bytes and the answer must be
 * exactly 12 bytes, of which only the first, the result code, is kept.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdClrExttuneInfo : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 12;

        public int Result = -1;

        public HDPLCCmdClrExttuneInfo(String mac, BuildInfo build_info)
            : base(VCID_IDX.CLEAR_EXTTUNE_INFO, mac, build_info) {
        }

        public override byte[] PackWriteData()
        {
            // CMD_LEN - 8 gives the 4-byte request, while 12 is the reply size.
            return new byte[CMD_LEN - 8];
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || (read_data.Length != CMD_LEN))//読み出しデータの長さチェック
            {
                return false;
            }
            int idx = 0;
            Result = ((int)read_data[idx++]);
            return true;
        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
