/*
 * Reads the serial LED function setting from device flash with a request of four zero bytes and a
 * 4-byte reply, on builds where Build.IsE4() holds.
 */
using System;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashSerLEDFunc : AbstractHDPLCCmd
    {
        /// <summary>
        /// Starts at 0 rather than -1, so 0 is also what remains if no valid reply is unpacked.
        /// </summary>
        public int SerLEDFunc = 0;
        protected const int WRITE_LEN = 4;
        protected const int CMD_LEN = 4;

        public int Result = -1;

        public HDPLCCmdGetFlashSerLEDFunc(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_SERLEDFUNC, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new Byte[] { 0, 0, 0, 0 };
        }


        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int index = 0;

            // Byte 0 is the result and byte 1 is the setting; bytes 2 and 3 are not read.
            Result = read_data[index++];
            SerLEDFunc = read_data[index++];

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }


        public override bool IsValidFirmVersion()
        {
            return Build.IsE4();
        }
    }
}
