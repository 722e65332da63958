/*
 * Reads the device serial number from flash with a request of four zero bytes. In the 36-byte
 * reply, bytes 4 to 35 hold the number as ASCII, ended by a zero byte or by the end of the field.
 * The command counts as supported only where the firmware version ID matches Ver1046, checked
 * either from the build info or from a given ID.
 */
using System.Text;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashSerialNo : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 36;

        public int Result = -1;
        public string SerialNo = "";

        public HDPLCCmdGetFlashSerialNo(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_SERIALNO, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new byte[] { 0,0,0,0 };
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            // The bytes are gathered here first, so that the string covers only what comes before
            // the terminator.
            byte[] tmp = new byte[32];
            int idx = 0;
            Result = read_data[idx++];
            ++idx;
            ++idx;
            ++idx;

            SerialNo = "";
            int tmpIdx = 0;
            // tmpIdx counts the copied bytes: for 41 42 43 00 the loop stops at the zero with
            // tmpIdx 3, giving "ABC"; with no zero byte, all 32 bytes are taken.
            for (; tmpIdx<32; ++tmpIdx)
            {
                if(read_data[idx] == 0)
                {
                    break;
                }
                tmp[tmpIdx] = read_data[idx++];
            }

            SerialNo = System.Text.Encoding.ASCII.GetString(tmp, 0, tmpIdx);

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return hdplcmnt.VersionInfo.IsVersionID(Build.FirmVer.GetVersionID(),hdplcmnt.VersionInfo.VERSIONID.Ver1046);
        }
        public override bool IsValidFirmVersion(int versionID)
        {
            return hdplcmnt.VersionInfo.IsVersionID(versionID, hdplcmnt.VersionInfo.VERSIONID.Ver1046);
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
