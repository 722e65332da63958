/*
 * Reads the PHY rate toward the PLC whose MAC is given, by one of two routes chosen by
 * Build.IsE4(). E4 builds send a binary request on the GET_CE_PHY_RATE VCID and get back a 4-byte
 * rate that is divided by 1000. Other builds send the ASCII text command uf_phyrate on the
 * SYSTEMCMD VCID and parse a number from the text reply. PackWriteData and UnpackReadData each
 * repeat the choice and set VCID, so both sides agree as long as Build stays the same. PhyRate is
 * -1 when no rate is known.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetCEPHYRate : AbstractHDPLCCmd
    {
        public int Result = -1;
        public int PhyRate = -1;
        public string PLC_MAC_Address = "";

        /// <summary>
        /// 8 bytes for the binary request; also the base of the text buffer size.
        /// </summary>
        protected const int WRITE_LEN = 8;
        protected const int MAC_LEN = 6;
        protected const int CMD_LEN = 8;
        protected const int CMD_MIN_LEN = 4;

        //*
        //* コンストラクタ
        //*
        public HDPLCCmdGetCEPHYRate(
            String mac, BuildInfo build_info, String plc_mac_address)
                : base(VCID_IDX.GET_CE_PHY_RATE, mac, build_info)
        {
            PLC_MAC_Address = plc_mac_address;
        }


        //*
        //* 送信データを作成
        //*
        public override byte[] PackWriteData()
        {
            if (IsUseExtCmd())
            {
                VCID = GetVCID(VCID_IDX.GET_CE_PHY_RATE, Build);
                return PackWriteDataExtCmd();
            }
            else
            {
                VCID = GetVCID(VCID_IDX.SYSTEMCMD, Build);
                return PackWriteDataSysCmd();
            }
        }


        //*
        //* 受信データを解析
        //*
        public override bool UnpackReadData(byte[] read_data)
        {
            if (IsUseExtCmd())
            {
                VCID = GetVCID(VCID_IDX.GET_CE_PHY_RATE, Build);
                return UnpackReadDataExtCmd(read_data);
            }
            else
            {
                VCID = GetVCID(VCID_IDX.SYSTEMCMD, Build);
                return UnpackReadDataSysCmd(read_data);
            }
        }



        public override int
        GetResult()
        {
            return Result;
        }

        /// <summary>
        /// Empty while the rate is unknown; otherwise, for example, 120 becomes 120Mbps.
        /// </summary>
        public String GetPhyRateText()
        {

            if (PhyRate == -1)
            {
                return "";
            }

            return String.Format("{0}Mbps", PhyRate);
        }

        public int GetPhyRate()
        {
            return PhyRate;
        }

        //////////
        // protected


        //*
        //* 拡張監視EPLCやまなみを使用してデータの送信
        //*
        protected byte[] PackWriteDataExtCmd()
        {
            // Bytes 0-5 take the converted MAC, and bytes 6-7 stay zero.
            byte[] write_data = new byte[WRITE_LEN];
            
            byte[] mac_array = Utility.Str2Byte(PLC_MAC_Address, ":", 16, MAC_LEN);
            int idx = 0;

            Array.Copy(mac_array, idx, write_data, 0, mac_array.Length);
            idx += MAC_LEN;
            return write_data;
        }


        //*
        //* ユーザーファイルコマンドを使用にてデータの送信
        //*
        protected byte[] PackWriteDataSysCmd()
        {
            // A 40-byte buffer. The text uf_phyrate get with its trailing space (15 bytes), the
            // MAC without colons (12 for a six-byte MAC) and the suffix -mbps with its leading
            // space (6) fill 33 bytes, and the remaining 7 stay zero.
            byte[] write_data = new byte[WRITE_LEN + (MAC_LEN * 2) + 20];
            int len;

            byte[] cmd1 = System.Text.Encoding.ASCII.GetBytes("uf_phyrate get ");
            byte[] mac = System.Text.Encoding.ASCII.GetBytes(PLC_MAC_Address.Replace(":", ""));
            byte[] cmd2 = System.Text.Encoding.ASCII.GetBytes(" -mbps");

            len = 0;
            Array.Copy(cmd1, 0, write_data , len, cmd1.Length);
            len += cmd1.Length;

            Array.Copy(mac, 0, write_data, len, mac.Length);
            len += mac.Length;

            Array.Copy(cmd2, 0, write_data, len, cmd2.Length);

            return write_data;
        }


        //*
        //* 拡張監視EPLCやまなみを使用してデータの受信
        //*
        protected bool UnpackReadDataExtCmd(byte[] read_data)
        {
            if (read_data == null || (read_data.Length != CMD_LEN))
            {
                return false;
            }

            int idx = 0;

            // Byte 0 is the result, bytes 1-3 are skipped, and bytes 4-7 are the rate, low byte
            // first, then integer-divided by 1000. For example, C0 D4 01 00 is 120000, giving 120.
            Result = ((int)read_data[idx++]);
            idx += 3;
            PhyRate = ((int)read_data[idx++]);
            PhyRate += ((int)read_data[idx++]) << 8;
            PhyRate += ((int)read_data[idx++]) << 16;
            PhyRate += ((int)read_data[idx++]) << 24;
            PhyRate /= 1000;
            return true;
        }


        //*
        //* ユーザーファイルコマンドを使用にてデータの受信
        //*
        protected bool UnpackReadDataSysCmd(byte[] read_data)
        {
            if (read_data == null || (read_data.Length < CMD_MIN_LEN))
            {
                return false;
            }

            // The text path has no result byte, so Result is 0 for any reply of at least 4 bytes,
            // including an ERROR reply.
            Result = 0;

            //////////
            // 受信データの解析
            //  受信データを文字列へ変換
            string res_str = System.Text.Encoding.ASCII.GetString(read_data);

            // ERROR チェック
            if (res_str.IndexOf("ERROR") != -1)
            {
                PhyRate = -1;
                return false;
            }

            // 文字数値部を抽出する
            res_str = System.Text.RegularExpressions.Regex.Replace(res_str, "^(\\s?\\d+)(\\s?\\w+)", "$1");

            // 値をセット
            if (Int32.TryParse(res_str, out PhyRate))
            {
                return true;
            }
            else
            {
                // TryParse leaves 0 on failure, so -1 is restored to mark the rate as unknown.
                PhyRate = -1;
                return false;
            }
        }


        //*
        //* 拡張コマンド(EPLCやまなみ)を使用するかどうかの判定
        //* true：使用する
        //* false：使用しない
        //*
        protected bool IsUseExtCmd()
        {
            // Any non-E4 build takes the text command path.
            if (Build.IsE4() == false)
            {
                // e4以外ならHK
                return false;
            }

            return true;
        }
    }
}
