/*
 * Reads a 32-bit value from flash. After a four-byte zero request, the reply must be exactly 20
 * bytes, with the result at offset 0 and the value at offsets 4 to 7, low byte first; the
 * remaining bytes are not read.
 */
using hdplcmnt;
using System;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashIndividualKey : AbstractHDPLCCmd
    {
        // write length
        protected const int WRITE_LEN = 4; // dummy data:4byte

        // 応答長
        protected const int CMD_LEN = 20;

        // 取得値
        public int Result = -1;             // 処理結果
        public UInt32 Hash;

        public HDPLCCmdGetFlashIndividualKey(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASH_INDIVIDUAL_KEY, mac, build_info)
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

            int w_idx = 0;

            Result = read_data[w_idx++];
            w_idx = w_idx + 3;
            // The bytes are added onto Hash, which is 0 on a new instance, so the four additions
            // build the value low byte first.
            Hash += read_data[w_idx++];
            Hash += (UInt32)read_data[w_idx++] << 8;
            Hash += (UInt32)read_data[w_idx++] << 16;
            Hash += (UInt32)read_data[w_idx++] << 24;
            return true;

        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
