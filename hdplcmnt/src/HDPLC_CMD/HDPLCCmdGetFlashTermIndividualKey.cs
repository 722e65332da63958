/*
 * Asks the device for the 32-bit individual key hash that it holds in flash for another terminal,
 * identified by the MAC address string given to the constructor.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashTermIndividualKey : AbstractHDPLCCmd
    {
        public string GetHashMac = "";
        public uint Hash = 0;
        protected const int WRITE_LEN = 8;
        protected const int CMD_LEN = 20;

        public int Result = -1;
        public HDPLCCmdGetFlashTermIndividualKey(string mac, string get_hash_mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_TERM_INDIVIDUAL_KEY, mac, build_info)
        {
            GetHashMac = get_hash_mac;
        }

        public override byte[] PackWriteData()
        {
            // The request is 8 bytes long: the parsed MAC bytes go at the front, and the rest stay
            // zero.
            byte[] rand_data = new Byte[8];

            byte[] mac = Utility.Str2Byte(GetHashMac, ":", 16, 6);
            Array.Copy(mac, 0, rand_data, 0, mac.Length);

            return rand_data;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int index = 0;

            Result = read_data[index++];
            ++index;
            ++index;
            ++index;

            // Bytes 4 to 7 are added to Hash low byte first. Because the code adds rather than
            // assigns, Hash equals the reply's value only when it is still 0 beforehand, as on a
            // new instance. Bytes 8 to 19 are not read.
            this.Hash += read_data[index++];
            this.Hash += (uint)read_data[index++] << 8;
            this.Hash += (uint)read_data[index++] << 16;
            this.Hash += (uint)read_data[index++] << 24;
            return true;
        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
