/*
 * Reads the list of terminal MAC addresses kept in device flash with a request of four zero bytes.
 * The 772-byte reply holds a result code, a count and six-byte addresses, which are turned into
 * colon-separated hex strings.
 */
using System;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashTermMACAddr : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 772;
        protected const int MAC_ADDR_LEN = 6;

        public int Result = -1;
        /// <summary>
        /// Stays empty until a reply is unpacked; after that it has exactly as many entries as the
        /// count byte.
        /// </summary>
        public string[] MacAddrArray = new string[0];

        public HDPLCCmdGetFlashTermMACAddr(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_TERM_MACADDR, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new Byte[4] { 0, 0, 0, 0 };
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int index = 0;

            Result = read_data[index++];
            // The count is byte 1, and addresses start at byte 4 after two skipped bytes; 772
            // bytes leave room for (772 - 4) / 6 = 128 addresses.
            int cntTemp = read_data[index++];
            ++index;
            ++index;

            MacAddrArray = new string[cntTemp];

            for (int i = 0; i < cntTemp; ++i)
            {
                MacAddrArray[i] = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
                                          read_data[index], read_data[index + 1], read_data[index + 2],
                                          read_data[index + 3], read_data[index + 4], read_data[index + 5]);
                index += 6;
            }

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }


    }
}
