/*
 * Reads extended version information on builds where Build.IsVer1045b() holds. After a request of
 * four zero bytes, the 300-byte reply is decoded into a boot version and, for each of the active,
 * primary and secondary images, a product version, a firmware version, a date and a time. Unlike
 * the shorter version command, the header is only four bytes and the fields follow one another
 * with no gaps. An empty active version is again replaced by the primary one.
 */
using System;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetImgversionExt : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 300;
        protected const int VERSION_LEN = 32;
        protected const int DATE_LEN = 12;
        protected const int TIME_LEN = 12;

        public int Result = -1;
        public string BootVersion = "";
        public string ActiveFirmVersion = "";
        public string ActiveFirmDate = "";
        public string ActiveFirmTime = "";
        public string PrimaryFirmVersion = "";
        public string PrimaryFirmDate = "";
        public string PrimaryFirmTime = "";
        public string SecondaryFirmVersion = "";
        public string SecondaryFirmDate = "";
        public string SecondaryFirmTime = "";
        public string ActiveFirmProductVersion = "";
        public string PrimaryFirmProductVersion = "";
        public string SecondaryFirmProductVersion = "";

        public HDPLCCmdGetImgversionExt(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_IMGVERSION_EXT, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new Byte[4] { 0, 0, 0, 0 };
        }
        public override bool UnpackReadData(byte[] read_data)
        {
            // The reply must be exactly 300 bytes: 4 header bytes, a 32-byte boot version, and
            // three blocks of 32 + 32 + 12 + 12 = 88 bytes.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int index = 0;

            Result = read_data[index++];
            ++index;
            ++index;
            ++index;

            // The boot version follows the header directly at byte 4, and the active block starts
            // at byte 36.
            BootVersion = hdplcmnt.Utility.Byte2Str(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            ActiveFirmProductVersion = hdplcmnt.Utility.Byte2Str(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            ActiveFirmVersion = hdplcmnt.Utility.Byte2Str(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            ActiveFirmDate = hdplcmnt.Utility.Byte2Str(read_data, index, DATE_LEN);
            index += DATE_LEN;

            ActiveFirmTime = hdplcmnt.Utility.Byte2Str(read_data, index, TIME_LEN);
            index += TIME_LEN;

            // The primary block starts at byte 124, and the secondary block starts at byte 212.
            PrimaryFirmProductVersion = hdplcmnt.Utility.Byte2Str(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            PrimaryFirmVersion = hdplcmnt.Utility.Byte2Str(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            PrimaryFirmDate = hdplcmnt.Utility.Byte2Str(read_data, index, DATE_LEN);
            index += DATE_LEN;

            PrimaryFirmTime = hdplcmnt.Utility.Byte2Str(read_data, index, TIME_LEN);
            index += TIME_LEN;

            // The secondary block is converted with Utility.Byte2ASCII, while the other fields use
            // Utility.Byte2Str, so any difference between those helpers shows up only in the
            // secondary strings.
            SecondaryFirmProductVersion = hdplcmnt.Utility.Byte2ASCII(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            SecondaryFirmVersion = hdplcmnt.Utility.Byte2ASCII(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            SecondaryFirmDate = hdplcmnt.Utility.Byte2ASCII(read_data, index, DATE_LEN);
            index += DATE_LEN;

            SecondaryFirmTime = hdplcmnt.Utility.Byte2ASCII(read_data, index, TIME_LEN);
            index += TIME_LEN;

            // Only the firmware version is substituted; the product version, date and time of the
            // active image stay as read.
            if (ActiveFirmVersion == "")
            {
                ActiveFirmVersion = PrimaryFirmVersion;
            }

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
