/*
 * Two commands read a device's IP stack settings. The IPv4 command sends an area mode and decodes
 * a 24-byte reply into dotted-decimal strings and a DHCP flag. The IPv6 command sends four zero
 * bytes and decodes a 336-byte reply into four address and prefix entries. Both accept only their
 * exact reply length, and GetParamSize reports it for callers that slice a combined reply.
 */
using System;
using hdplcmnt;


namespace HDPLC_CMD
{
    public class HDPLCCmdGetIPstackInfoIPv4 : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 24;

        #region Public Properties

        /// <summary>
        /// 処理結果
        /// </summary>
        public int Result = -1;
        public int AreaMode;

        public string IPv4_IPAddress = "";
        public string IPv4_SubNetMask = "";
        public string IPv4_DefaultGW = "";
        public string IPv4_PrimaryDNS = "";
        public string IPv4_SecondaryDNS = "";
        public int EnableIPv4_DHCP;

        #endregion

        #region Construct/Destruct

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCCmdGetIPstackInfoIPv4(string mac, BuildInfo build_info,int area_mode=0)
            : base(VCID_IDX.GET_IPSTACK_INFO, mac, build_info)
        {
            this.AreaMode = area_mode;
        }

        #endregion

        /// <summary>
        /// 送信データ取得
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
			// Only the low byte of AreaMode is sent.
			return new byte[] { (byte)(AreaMode), 0, 0, 0 };
        }

        /// <summary>
        /// 受信データセット
        /// </summary>
        /// <param name="read_data">受信データ</param>
        /// <returns>結果（true:成功/false:失敗）</returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            // 24 bytes = a 4-byte header plus five 4-byte addresses. The addresses are read in the
            // order IP, mask, primary DNS, secondary DNS, gateway, which differs from the order
            // the fields are declared.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            //パラメータ
            int i = 0;
            Result = read_data[i++];
            i++;                        //AreaMode
            i++;                        //ReserveRegion
			// The flag is inverted: a 1 in the reply gives EnableIPv4_DHCP 0, and any other value,
			// including 0, gives 1.
			if (read_data[i++] == 1)
			{
				this.EnableIPv4_DHCP = 0x00;
			}
			else
			{
				this.EnableIPv4_DHCP = 0x01;
			}
            //IPアドレス
            this.IPv4_IPAddress = String.Format("{0}.{1}.{2}.{3}", read_data[i++], read_data[i++], read_data[i++], read_data[i++]);
            //サブネットマスク
            this.IPv4_SubNetMask = String.Format("{0}.{1}.{2}.{3}", read_data[i++], read_data[i++], read_data[i++], read_data[i++]);
            //DNSプライマリアドレス
            this.IPv4_PrimaryDNS = String.Format("{0}.{1}.{2}.{3}", read_data[i++], read_data[i++], read_data[i++], read_data[i++]);
            //DNSセカンダリーアドレス
            this.IPv4_SecondaryDNS = String.Format("{0}.{1}.{2}.{3}", read_data[i++], read_data[i++], read_data[i++], read_data[i++]);
            //Defaultゲートウェイ
            this.IPv4_DefaultGW = String.Format("{0}.{1}.{2}.{3}", read_data[i++], read_data[i++], read_data[i++], read_data[i++]);
           
            return true;
        }

        /// <summary>
        /// 処理結果を返す
        /// </summary>
        /// <returns>処理結果</returns>
        public override int GetResult()
        {
            return Result;
        }

        /// <summary>
        /// IPstackかどうか
        /// </summary>
        /// <returns>true:IPstack/false:non IPstack</returns>
        public override bool IsValidFirmVersion()
        {
            return Build.IsIPstack();
        }

        public override int GetParamSize(byte[] read_data = null)
        {
            return CMD_LEN;
        }
    }

    /// <summary>
    /// [IPv6]ネットワークステータス確認要求コマンド
    /// </summary>
    public class HDPLCCmdGetIPstackInfoIPv6 : AbstractHDPLCCmd
    {
        /// <summary>
        /// Header of 4 bytes, then four entries of 48 bytes; the rest of the 336 is not read.
        /// </summary>
        protected const int CMD_LEN = 336;	//コマンドサイズ=336Byte


        /// <summary>
        /// 処理結果
        /// </summary>
        public int Result = -1;
        /// <summary>
        /// Each unpack replaces all four entries with new ip6AddrPrefixEntry objects.
        /// </summary>
        public ip6AddrPrefixEntry[] ipv6Info = new ip6AddrPrefixEntry[4];


        #region AbstractHDPLCCmd members

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCCmdGetIPstackInfoIPv6(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_IPSTACK_INFO_IPV6, mac, build_info)
        {
           
        }

        /// <summary>
        /// 送信データ取得
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            return new byte[] { 0, 0, 0, 0 };
        }

        /// <summary>
        /// 受信データセット
        /// </summary>
        /// <param name="read_data">受信データ</param>
        /// <returns>結果（true:成功/false:失敗）</returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            //パラメータ
            int i = 0;
            // Byte 0 is the result. Bytes 1-3 are skipped, and entries start at byte 4.
            Result = read_data[i++];
            i++;                        
            i++;                        
            i++;
            // Each 48-byte entry is a 16-byte prefix, the prefix length, a reserved byte, the
            // prefix state, a reserved byte, a 16-byte address and 12 skipped bytes. The four
            // entries end at byte 196.
            for(int ii=0; ii< 4; ii++)
            {
                ipv6Info[ii] = new ip6AddrPrefixEntry();
                // The copy relies on a new entry's addrPrefix and ip6Addr arrays having room for
                // 16 bytes each.
                for(int iii = 0; iii < 16; iii++)
                {
                    this.ipv6Info[ii].addrPrefix[iii] = read_data[i++];
                }
                this.ipv6Info[ii].addrPrefixLen =  read_data[i++];
                i++;
                this.ipv6Info[ii].addrPrefixState =  read_data[i++];
                i++;

                for (int iii = 0; iii < 16; iii++)
                {
                    this.ipv6Info[ii].ip6Addr[iii] = read_data[i++];
                }
                i += 12;
            }

            return true;
        }

        /// <summary>
        /// 処理結果を返す
        /// </summary>
        /// <returns>処理結果</returns>
        public override int GetResult()
        {
            return Result;
        }

        /// <summary>
        /// IPstackかどうか
        /// </summary>
        /// <returns>true:IPstack/false:non IPstack</returns>
        public override bool IsValidFirmVersion()
        {
            return Build.IsIPstack();
        }

        public override int GetParamSize(byte[] read_data = null)
        {
            return CMD_LEN;
        }
        #endregion

    }
}
