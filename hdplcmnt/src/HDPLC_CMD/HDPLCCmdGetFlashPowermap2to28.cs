/*
 * Requests one entry of the flash power map, chosen by the index given at construction, and
 * decodes the 436-byte reply into a result code, a level byte and a 432-byte table.
 */
using System;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashPowermap2to28 : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 436;

        public int Index = -1;
        public int Result = -1;
        public int Level = -1;
        public Byte[] PowerTable;

        public HDPLCCmdGetFlashPowermap2to28(string mac, hdplcmnt.BuildInfo build_info, int index) : base(VCID_IDX.GET_FLASH_POWERMAP_2TO28, mac, build_info)
        {
            Index = index;
        }

        public override byte[] PackWriteData()
        {
            byte[] rand_data = new byte[4];
            // Only the low 8 bits of Index are sent, so 300 becomes 44; the other three bytes are
            // zero.
            rand_data[0] = (byte)Index;
            rand_data[1] = 0;
            rand_data[2] = 0;
            rand_data[3] = 0;

            return rand_data;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int index = 0;

            // Byte 0 is the result and byte 2 the level; bytes 1 and 3 are skipped, and the table
            // starts at byte 4, so 4 + 432 = 436.
            Result = read_data[index++];
            ++index;
            Level = read_data[index++];
            ++index;

            // PowerTable stays null until a reply of the right length has been unpacked.
            PowerTable = new byte[432];
            for (int i = 0; i < 432; i++)
            {
                PowerTable[i] = read_data[index++];
            }

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
