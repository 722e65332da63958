/*
 * Packs the port mode, a VLAN enable flag, eight pairs of VLAN ID and priority, and a native VLAN
 * ID into a 24-byte payload. The 4-byte reply gives a single result byte. The two arrays are kept
 * by reference as passed to the constructor and are only read when PackWriteData runs.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// VLAN情報設定コマンドクラス
    /// </summary>
    public class HDPLCCmdSetFlashVLanInfo : AbstractHDPLCCmd
    {
        //--- For Write Action ---//
        public int VlanEnabled;
        public int PortMode;
        public int[] VlanId;
        public int NativeVlanId;
        public int[] PriorityCodePoint;

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;

        //--- For Reply Action ---//
        //--- Result ---//
        public int Result = -1;

        //******************************************************
        public HDPLCCmdSetFlashVLanInfo(string mac, hdplcmnt.BuildInfo build_info, int vlanenabled, int portmode, int[] priotorycodepoint, int[] vlanid, int nativevlanid): 
            base(AbstractHDPLCCmd.VCID_IDX.SET_VLAN_INFO, mac, build_info)
        {
            this.PortMode = portmode;
            this.VlanEnabled = vlanenabled;
            this.PriorityCodePoint = priotorycodepoint;
            this.VlanId = vlanid;
            this.NativeVlanId = nativevlanid;
        }

        public override byte[] PackWriteData()
        {
            byte[] write_data = new byte[24];
            int Num = 0;

            write_data[Num++] = (byte)this.PortMode;                                        // PortMode
            write_data[Num++] = (byte)this.VlanEnabled;                                     // VlanEnabled
            write_data[Num++] = 0;                                                          // Padding
            write_data[Num++] = 0;                                                          // Padding

            // VlanId and PriorityCodePoint must each have at least eight elements, or indexing
            // throws. Bytes 4-19 hold the eight two-byte entries.
            for (int i = 0; i < 8; i++ )
            {
                write_data[Num++] = (byte)(this.VlanId[i] & 0xFF);                          // VlanId[x](lo)
                // The second byte holds the priority in bits 5-7 and VLAN ID bits 8-11 in bits
                // 0-3. Only the low 3 bits of the priority survive the byte cast. Example: VLAN
                // 0x123 with priority 5 gives bytes 0x23 and 0xA1.
                write_data[Num++] = (byte)((this.PriorityCodePoint[i] << 5) |
                                           ((this.VlanId[i] >> 8) & 0x0F));                 // PriorityCodePoint[x](3bit)|VlanId[x](hi)(4bit)
            }

            write_data[Num++] = (byte)(this.NativeVlanId & 0xFF);                           // NativeVlanId(lo)
            // The native VLAN ID fills bytes 20-21, with its high part cut to 4 bits. Bytes 22-23
            // stay zero.
            write_data[Num++] = (byte)((this.NativeVlanId >> 8) & 0x0F);                    // NativeVlanId(hi)

            return write_data;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // Null, or any length other than 4, returns false and keeps Result at -1 or its
            // previous value.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int Num = 0;
            //-----------
            this.Result = read_data[Num++];
            //-----------
            return true;
        }

        public override int GetResult()
        {
            return this.Result;
        }
    }
}
