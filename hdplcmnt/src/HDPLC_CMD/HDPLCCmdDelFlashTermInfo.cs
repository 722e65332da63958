/*
 * Deletes a terminal entry stored in flash, identified by a MAC text and a 32-bit hash. The first
 * byte of an exactly 4-byte reply is recorded as Result.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdDelFlashTermInfo : AbstractHDPLCCmd
    {
        public int Result = -1;

        public string DelHashMac = "";
        public UInt32 Hash;
        protected const int MAC_LEN = 6;
        protected const int WRITE_LEN = 24;
        protected const int CMD_LEN = 4;

        //*
        //* コンストラクタ
        //*
        public HDPLCCmdDelFlashTermInfo(
        String mac, BuildInfo build, String del_hash_mac, UInt32 hash)
                : base(VCID_IDX.DEL_FLASH_TERM_INFO, mac, build)
        {
            DelHashMac = del_hash_mac;
            Hash = hash;
        }


        public override byte[] PackWriteData()
        {
            // The 24-byte request puts the converted MAC in bytes 0-5 and the hash in bytes 8-11,
            // low byte first. Bytes 6-7 and 12-23 stay zero.
            byte[] write_data = new byte[WRITE_LEN];
            
            byte[] mac_array = Utility.Str2Byte(DelHashMac, ":", 16, MAC_LEN);  
            int idx = 0;

            Array.Copy(mac_array, idx, write_data, 0, mac_array.Length);
            idx += MAC_LEN;
            idx += 2;
            // The buffer starts zeroed, so += stores each byte unchanged: hash 0xAABBCCDD puts DD
            // CC BB AA into bytes 8-11.
            write_data[idx++] += (byte)((this.Hash & 0x000000FF));
            write_data[idx++] += (byte)((this.Hash & 0x0000FF00) >> 8);
            write_data[idx++] += (byte)((this.Hash & 0x00FF0000) >> 16);
            write_data[idx++] += (byte)((this.Hash & 0xFF000000) >> 24);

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

            return true;
        }

        //*
        //* Result の値を返却
        //*
        public override int
        GetResult()
        {
            return Result;
        }


    }
}
