/*
 * Reads the master's MAC address from flash. After a four-byte zero request, the reply must be
 * exactly 12 bytes, with the result at offset 0 and the MAC at offsets 4 to 9; the last two bytes
 * are not read.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashMasterID : AbstractHDPLCCmd
    {
        // write length
        protected const int WRITE_LEN = 4; // dummy data:4byte

        // 応答長
        protected const int CMD_LEN = 12;

        // 取得値
        public int Result = -1;             // 処理結果
        public string MasterMac = "";

        public HDPLCCmdGetFlashMasterID(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASH_MASTER_ID, mac, build_info)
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
            idx = idx + 3;
            // Formatted as six uppercase two-digit hex pairs joined by colons.
            MasterMac = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}"
                    , read_data[idx++]
                    , read_data[idx++]
                    , read_data[idx++]
                    , read_data[idx++]
                    , read_data[idx++]
                    , read_data[idx++]);
            return true;

        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
