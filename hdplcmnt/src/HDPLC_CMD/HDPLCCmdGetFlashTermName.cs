/*
 * Reads the terminal name from device flash on builds where Build.IsE4() holds, sending four zero
 * bytes and decoding a 36-byte reply.
 */
namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashTermName : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 36;
        protected const int TERM_NAME_LEN = 32;

        public int Result = -1;
        public string TermName = "";

        public HDPLCCmdGetFlashTermName(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_TERMNAME, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new byte[4] { 0,0,0,0 };
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // The reply must be exactly 36 bytes: a 4-byte header, of which only the result byte
            // is used, and a 32-byte name field.
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            Result = read_data[idx++];
            ++idx;
            ++idx;
            ++idx ;

            // Utility.Byte2Str converts the name from bytes 4 to 35; TermName stays an empty
            // string if the reply is rejected.
            TermName = hdplcmnt.Utility.Byte2Str(read_data, idx, TERM_NAME_LEN);
            idx += TERM_NAME_LEN;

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
