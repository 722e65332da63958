/*
 * Packs an IPv4 address setup into a 24-byte payload and reads the single result byte of the
 * 4-byte reply. The constructor stores a DHCP flag and five dotted address strings. PackWriteData
 * converts each string with Utility.Str2Byte and lays the four-byte results out in a fixed order.
 * UnpackReadData keeps only the reply's first byte, as Result.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// IPアドレス設定(IPv4)コマンドクラス
    /// </summary>
    public class HDPLCCmdSetIPstackInfoIPv4 : AbstractHDPLCCmd
    {
        //--- For Write Action ---//
        public int EnableIPv4_DHCP = 0;
        public string IPv4_IPAddress = "";
        public string IPv4_SubNetMask = "";
        public string IPv4_DefaultGW = "";
        public string IPv4_PrimaryDNS = "";
        public string IPv4_SecondaryDNS = "";

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;

        //--- For Reply Action ---//
        //--- Result ---//
        public int Result = -1;

        //******************************************************
        public HDPLCCmdSetIPstackInfoIPv4(string mac, hdplcmnt.BuildInfo build_info, int enableipv4_DHCP, string ipv4_IPAddress, string ipv4_SubNetMask, string ipv4_DefaultGW, string ipv4_PrimaryDNS, string ipv4_SecondaryDNS)
            : base(AbstractHDPLCCmd.VCID_IDX.SET_IPSTACK_INFO, mac, build_info)
        {
            this.EnableIPv4_DHCP = enableipv4_DHCP;
            this.IPv4_IPAddress = ipv4_IPAddress;
            this.IPv4_SubNetMask = ipv4_SubNetMask;
            this.IPv4_DefaultGW = ipv4_DefaultGW;
            this.IPv4_PrimaryDNS = ipv4_PrimaryDNS;
            this.IPv4_SecondaryDNS = ipv4_SecondaryDNS;
        }

        public override byte[] PackWriteData()
        {
            //MACアドレスでの対象指定、及びIPv4以外のIP生成方法設定は利用しない為、nullで要素数24のwrite_dataを作成する。
            byte[] write_data = new byte[24];
            int idx = 0;

            // The flag is inverted on the wire: a field value of 1 writes 0, and any other value,
            // including 0, writes 1.
            write_data[idx++] = (byte)((this.EnableIPv4_DHCP == 1) ? 0 : 1);    //仕様書上:0-Disable 1-Enable(TM-S841/TM-S843/TM-S1002)
            write_data[idx++] = (byte)0;                                        //仕様書上:0-Disable 1-Enable(TM-S941/TM-S943)
            write_data[idx++] = (byte)0;                                        //Padding
            write_data[idx++] = (byte)0;                                        //Padding
            byte[] tmp = new byte[4];
            //-- MyIP -- 
            tmp = hdplcmnt.Utility.Str2Byte(this.IPv4_IPAddress, ".", 10, 4);
            for (int i = 0; i < 4; i++)
            {
                write_data[idx++] = tmp[i];
            }
            //-- MyNetMask -- 
            tmp = hdplcmnt.Utility.Str2Byte(this.IPv4_SubNetMask, ".", 10, 4);
            for (int i = 0; i < 4; i++)
            {
                write_data[idx++] = tmp[i];
            }
            //-- MyDNS1 -- 
            tmp = hdplcmnt.Utility.Str2Byte(this.IPv4_PrimaryDNS, ".", 10, 4);
            for (int i = 0; i < 4; i++)
            {
                write_data[idx++] = tmp[i];
            }

            //-- MyDNS2 -- 
            tmp = hdplcmnt.Utility.Str2Byte(this.IPv4_SecondaryDNS, ".", 10, 4);
            for (int i = 0; i < 4; i++)
            {
                write_data[idx++] = tmp[i];
            }

            //-- MyDfltGW -- 
            tmp = hdplcmnt.Utility.Str2Byte(this.IPv4_DefaultGW, ".", 10, 4);
            for (int i = 0; i < 4; i++)
            {
                write_data[idx++] = tmp[i];
            }

            return write_data;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // Null, or any length other than 4, returns false and leaves Result unchanged.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            //-----------// idx++必須
            int idx = 0;
            //-----------

            this.Result = read_data[idx++];

            return true;
        }

        /// <summary>
        /// GetResult
        /// </summary>
        /// <returns>成功結果をint型で返す 0:SUCCESS</returns>
        public override int GetResult()
        {
            return this.Result;
        }
    }
}
