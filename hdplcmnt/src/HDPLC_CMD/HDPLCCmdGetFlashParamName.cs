/*
 * Reads the name flash parameter of a device by passing the NAME parameter index to its base
 * class, then decodes the 40-byte reply into a result code, a size and a 32-byte name field.
 */
using System.Windows.Forms;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashParamName : HDPLCCmdGetFlashParam
    {
        protected const int CMD_LEN = 40;
        protected const int TERM_NAME_LEN = 32;

        public int Result = -1;
        public int UserParamSize = -1;
        public string TermName = "";

        public HDPLCCmdGetFlashParamName(string mac, hdplcmnt.BuildInfo build_info) : base(mac, build_info, (int)FlashParamIdx.NAME)
        {

        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // Only a 40-byte reply is accepted, which is 8 header bytes plus the 32-byte name.
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            Result = read_data[idx++];

            ParamCode = read_data[idx++];
            // The reply's code byte is overwritten with the NAME index, and bytes 2 and 3 are
            // skipped.
            ParamCode = (int)FlashParamIdx.NAME;
            idx++;
            idx++;

            // Bytes 4 to 7 form UserParamSize, low byte first.
            UserParamSize = read_data[idx++] +
                  (read_data[idx++] << 8) +
                  (read_data[idx++] << 16) +
                  (read_data[idx++] << 24);

            // The name field takes bytes 8 to 39, which is the rest of the reply.
            TermName = hdplcmnt.Utility.Byte2Str(read_data, idx, TERM_NAME_LEN);
            idx += TERM_NAME_LEN;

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
            return CMD_LEN;
        }
    }
}
