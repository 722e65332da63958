/*
 * Reads the boot and firmware version strings of a device with a request of four zero bytes and a
 * 224-byte reply. The reply holds a boot version and three firmware blocks, for the active,
 * primary and secondary images. Each block is a 32-byte version, a 12-byte date and a 12-byte
 * time, and four-byte gaps between them are skipped. An empty active version is filled in from the
 * primary one.
 */
using System;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetImgversion : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 224;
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

        public HDPLCCmdGetImgversion(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_IMGVERSION, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            return new Byte[4] { 0, 0, 0, 0 };
        }
        public override bool UnpackReadData(byte[] read_data)
        {
            // Only a 224-byte reply is decoded; otherwise every string keeps its empty or earlier
            // value.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int index = 0;

            Result = read_data[index++];
            // The result byte is followed by 11 skipped bytes, so the boot version starts at byte
            // 12.
            ++index;
            ++index;
            ++index;

            ++index;
            ++index;
            ++index;
            ++index;

            ++index;
            ++index;
            ++index;
            ++index;

            BootVersion = hdplcmnt.Utility.Byte2Str(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            // A four-byte gap comes before each firmware block. The active block starts at byte
            // 48, the primary at 108 and the secondary at 168, and the secondary time ends exactly
            // at byte 224.
            ++index;
            ++index;
            ++index;
            ++index;

            ActiveFirmVersion = hdplcmnt.Utility.Byte2Str(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            ActiveFirmDate = hdplcmnt.Utility.Byte2Str(read_data, index, DATE_LEN);
            index += DATE_LEN;

            ActiveFirmTime = hdplcmnt.Utility.Byte2Str(read_data, index, TIME_LEN);
            index += TIME_LEN;

            ++index;
            ++index;
            ++index;
            ++index;

            PrimaryFirmVersion = hdplcmnt.Utility.Byte2Str(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            PrimaryFirmDate = hdplcmnt.Utility.Byte2Str(read_data, index, DATE_LEN);
            index += DATE_LEN;

            PrimaryFirmTime = hdplcmnt.Utility.Byte2Str(read_data, index, TIME_LEN);
            index += TIME_LEN;

            ++index;
            ++index;
            ++index;
            ++index;

            SecondaryFirmVersion = hdplcmnt.Utility.Byte2Str(read_data, index, VERSION_LEN);
            index += VERSION_LEN;

            SecondaryFirmDate = hdplcmnt.Utility.Byte2Str(read_data, index, DATE_LEN);
            index += DATE_LEN;

            SecondaryFirmTime = hdplcmnt.Utility.Byte2Str(read_data, index, TIME_LEN);
            index += TIME_LEN;

            // Only the version string is filled in this way; the active date and time stay as
            // read.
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
