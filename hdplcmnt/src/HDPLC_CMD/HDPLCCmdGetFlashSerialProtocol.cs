/*
 * Reads the serial protocol settings from device flash on builds where Build.IsE4() holds. A
 * request of four zero bytes is sent, and the 32-byte reply is decoded field by field. It yields
 * one-byte settings, two delimiter lengths clamped to four, two four-byte delimiters, two MAC
 * addresses as text, and a silent timeout whose high byte comes last.
 */
using System;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashSerialProtocol : AbstractHDPLCCmd
    {
        protected const int CMD_LEN32 = 32;

        public int Result = -1;
        public int Protocol = -1;
        public int IsMaster = -1;
        public int SilentTimeout = -1;
        public int SilentTimeoutUnit = -1;
        public int TerminalOffset = -1;
        public int StartDelimiterLen = -1;
        public int EndDelimiterLen = -1;
        /// <summary>
        /// Starts at 0xFF instead of -1 and keeps that value until a valid reply is unpacked.
        /// </summary>
        public int RS485Priority = 0xFF;

        public byte[] StartDelimiter;
        public byte[] EndDelimiter;
        public string PostMacAddr;
        public string EthMacAddr;

        public HDPLCCmdGetFlashSerialProtocol(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_SERIAL_PROTOCOL, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            byte[] rand_data = new byte[4];
            rand_data[0] = 0;
            rand_data[1] = 0;
            rand_data[2] = 0;
            rand_data[3] = 0;
            return rand_data;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // The accepted length is taken from GetParamSize, which is 32 here.
            int cmdlen = GetParamSize();

            if (read_data == null || read_data.Length != cmdlen)
            {
                return false;
            }

            int index = 0;

            Result = read_data[index++];
            Protocol = read_data[index++];
            IsMaster = read_data[index++];
            // Only the low byte of the timeout is at byte 3; its high byte is added at the end of
            // the method.
            SilentTimeout = read_data[index++];
            TerminalOffset = read_data[index++];

            // StartDelimiter Length
            StartDelimiterLen = 4;
            // Lengths of 4 or more are clamped to 4 to match the four-byte delimiter arrays: 7
            // becomes 4, while 2 stays 2.
            ushort staLen = read_data[index++];
            if (staLen < 4)
            {
                StartDelimiterLen = staLen;
            }

            // EndDelimiter Length
            EndDelimiterLen = 4;
            ushort endLen = read_data[index++];
            if (endLen < 4)
            {
                EndDelimiterLen = endLen;
            }

            RS485Priority = read_data[index++];

            // Both delimiter arrays always receive all four bytes as sent (bytes 8 to 15),
            // whatever the length fields say.
            StartDelimiter = new Byte[4];
            StartDelimiter[0] = read_data[index++];
            StartDelimiter[1] = read_data[index++];
            StartDelimiter[2] = read_data[index++];
            StartDelimiter[3] = read_data[index++];

            EndDelimiter = new Byte[4];
            EndDelimiter[0] = read_data[index++];
            EndDelimiter[1] = read_data[index++];
            EndDelimiter[2] = read_data[index++];
            EndDelimiter[3] = read_data[index++];

            // Bytes 16 to 21 and bytes 22 to 27 become colon-separated upper-case hex strings.
            PostMacAddr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
                                          read_data[index++], read_data[index++], read_data[index++],
                                          read_data[index++], read_data[index++], read_data[index++]);

            EthMacAddr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
                                          read_data[index++], read_data[index++], read_data[index++],
                                          read_data[index++], read_data[index++], read_data[index++]);

            SilentTimeoutUnit = read_data[index++];

            // After the unit at byte 28, byte 29 is the timeout's high byte: low 0x10 and high
            // 0x02 give 0x0210 = 528. Bytes 30 and 31 are not read.
            int timeDl = read_data[index++];
            SilentTimeout += (timeDl << 8);

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        /// <summary>
        /// パラメータ書き込みでの戻り値を返す。
        /// パラメータ書き込みでは複数項目あるため、コマンド関数毎のサイズを返却する。
        /// </summary>
        /// <returns></returns>
        public override int GetParamSize(byte[] read_data = null)
        {
            return CMD_LEN32;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsE4();
        }
    }
}
