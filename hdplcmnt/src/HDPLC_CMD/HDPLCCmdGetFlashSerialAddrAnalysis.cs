/*
 * Reads the serial address analysis settings from device flash on builds where Build.IsE4() holds.
 * A request of four zero bytes goes out, and the 16-byte reply is split into a result code and
 * four one-byte fields.
 */
namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashSerialAddrAnalysis : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 16;

        public int Result = -1;
        public int AddrAnalysis = -1;
        public int SrcAddrOffset = -1;
        public int SrcAddrLen = -1;
        public int DstAddrOffset = -1;

        public HDPLCCmdGetFlashSerialAddrAnalysis(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_SERIAL_ADDR_ANALYSIS, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new byte[4] { 0, 0, 0, 0 };
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // The reply must be exactly 16 bytes; on any other length the fields keep their -1
            // defaults or earlier values.
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            Result = read_data[idx++];
            // Bytes 1 to 3 are skipped, so the four settings start at byte 4.
            idx++;
            idx++;
            idx++;

            AddrAnalysis = read_data[idx++];
            SrcAddrOffset = read_data[idx++];
            SrcAddrLen = read_data[idx++];
            // DstAddrOffset is byte 7; bytes 8 to 15 are not read.
            DstAddrOffset = read_data[idx++];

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
