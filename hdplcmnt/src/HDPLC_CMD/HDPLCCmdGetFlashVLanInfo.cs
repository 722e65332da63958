/*
 * Reads the VLAN configuration from device flash on builds where Build.IsVLan() holds. Four zero
 * bytes are sent, and the 24-byte reply yields a result code, a port mode, an enable flag, eight
 * packed priority and ID entries, and a native ID.
 */
namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashVLanInfo : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 24;

        public int Result = -1;
        public int PortMode;
        public int VlanEnabled;
        public int[] PriorityCodePoint = new int[8];
        public int[] VlanId = new int[8];
        public int NativeVlanId;

        public HDPLCCmdGetFlashVLanInfo(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_VLAN_INFO, mac, build_info)
        {

        }

        /// <summary>
        /// GetVLanInfoコマンド：VLAN情報の取得を行う。<br/>
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            return new byte[] { 0, 0, 0, 0 };
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            Result = read_data[idx++];

            // Byte 1 is skipped; the port mode and the enable flag are bytes 2 and 3, and the
            // entries start at byte 4.
            ++idx;
            PortMode = read_data[idx++];
            VlanEnabled = read_data[idx++];

            for (int i = 0; i < 8; ++i)
            {
                // Each entry is two bytes, low byte first. The priority is the top 3 bits of the
                // second byte, and the ID is 12 bits made from the first byte and the low nibble
                // of the second. For 64 A1 the priority is 5 and the ID is 0x164 = 356; bit 4 of
                // the second byte is not used.
                PriorityCodePoint[i] = read_data[idx + 1] >> 5;
                VlanId[i] = (read_data[idx] | ((read_data[idx + 1] & 0x0F) << 8));
                idx += 2;
            }

            // Bytes 20 and 21, after the eight entries, hold the native ID, with the same 12-bit
            // packing, as the Set writes it.
            NativeVlanId = read_data[idx] | ((read_data[idx + 1] & 0x0F) << 8);

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsVLan();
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
