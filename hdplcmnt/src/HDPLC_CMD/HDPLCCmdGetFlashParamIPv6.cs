/*
 * Reads the IPv6 flash parameter of a device by passing the IPV6 parameter index to its base
 * class, then decodes the 24-byte reply into a result code, a size and eight 16-bit address
 * groups. The command counts as supported only on builds where Build.IsBCPv2() holds.
 */
using System.Windows.Forms;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashParamIPv6 : HDPLCCmdGetFlashParam
    {
        protected const int CMD_LEN = 24;

        public int Result = -1;
        public int UserParamSize = -1;
        public int[] Ipv6Addr = new int[8];

        public HDPLCCmdGetFlashParamIPv6(string mac, hdplcmnt.BuildInfo build_info) : base(mac, build_info, (int)FlashParamIdx.IPV6)
        {

        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // Any reply that is not exactly 24 bytes (an 8-byte header plus 16 address bytes) is
            // rejected, and the public fields keep their prior values.
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            Result = read_data[idx++];

            ParamCode = read_data[idx++];
            // The byte just read is replaced, so ParamCode reports the IPV6 index whatever the
            // reply carries; bytes 2 and 3 are then skipped.
            ParamCode = (int)FlashParamIdx.IPV6;
            idx++;
            idx++;

            // Bytes 4 to 7 hold a little-endian size: 10 00 00 00 gives 16.
            UserParamSize = read_data[idx++] +
                  (read_data[idx++] << 8) +
                  (read_data[idx++] << 16) +
                  (read_data[idx++] << 24);

            for (int i = 0; i < 8; ++i)
            {
                // Address groups are big-endian, unlike the size: bytes 20 01 give 0x2001 = 8193.
                Ipv6Addr[i] = (read_data[idx++] << 8) +
                              read_data[idx++];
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

        /// <summary>
        /// 指定された機能が有効か否かを返す
        /// </summary>
        /// <returns>true:有効 false:無効（未サポートの機能）</returns>
        public override bool IsValidFirmVersion()
        {
            return Build.IsBCPv2();
        }
    }
}
