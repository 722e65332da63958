/*
 * Reads four speed test threshold levels from device flash on builds where Build.IsE4() holds.
 * Four zero bytes are sent, and the 20-byte reply gives a result code followed by four 32-bit
 * little-endian thresholds.
 */
namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashSpeedtestThreshold : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 20;

        public int Result = -1;
        public int ThresholdLv0 = -1;
        public int ThresholdLv1 = -1;
        public int ThresholdLv2 = -1;
        public int ThresholdLv3 = -1;

        public HDPLCCmdGetFlashSpeedtestThreshold(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_SPEEDTEST_THRESHOLD, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new byte[] { 0, 0, 0, 0 };
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // The reply must be 20 bytes: a 4-byte header and four 4-byte values.
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            Result = read_data[idx++];
            // Bytes 1 to 3 are padding, so the thresholds sit at bytes 4, 8, 12 and 16.
            ++idx;
            ++idx;
            ++idx;

            // Each value is assembled low byte first, so bytes 10 27 00 00 give 0x2710 = 10000.
            // The shifts are done on int, so a top byte of 0x80 or more gives a negative result.
            ThresholdLv0 = read_data[idx++] +
                            (read_data[idx++] << 8) +
                            (read_data[idx++] << 16) +
                            (read_data[idx++] << 24);

            ThresholdLv1 = read_data[idx++] +
                            (read_data[idx++] << 8) +
                            (read_data[idx++] << 16) +
                            (read_data[idx++] << 24);

            ThresholdLv2 = read_data[idx++] +
                            (read_data[idx++] << 8) +
                            (read_data[idx++] << 16) +
                            (read_data[idx++] << 24);
            ThresholdLv3 = read_data[idx++] +
                            (read_data[idx++] << 8) +
                            (read_data[idx++] << 16) +
                            (read_data[idx++] << 24);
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
        /// <summary>
        /// パラメータ書き込みでの戻り値を返す。
        /// パラメータ書き込みでは複数項目あるため、コマンド関数毎のサイズを返却する。
        /// </summary>
        /// <returns></returns>
        public override int GetParamSize(byte[] read_data = null)
        {
            return CMD_LEN;
        }
    }
}
