/*
 * Asks a device how many QoS policies are stored in flash by sending four zero bytes and reading
 * the count from the 4-byte reply; the command counts as supported only where Build.IsVer1045b()
 * holds.
 */
namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashQosPolicyNum : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 4;

        public int Result = -1;
        public int PolicyNum = -1;

        public HDPLCCmdGetFlashQosPolicyNum(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_QOS_POLICY_NUM, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new byte[4] { 0, 0, 0, 0 };
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // The reply must be exactly 4 bytes long.
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            // Byte 0 is the result code and byte 1 is the count, so a count above 255 cannot be
            // carried; bytes 2 and 3 are not read.
            Result = read_data[idx++];
            PolicyNum = read_data[idx++];

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsVer1045b();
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
