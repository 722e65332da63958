/*
 * Builds the MAC filter write command. PackWriteData lays out a 252-byte table: a 4-byte header,
 * then 31 eight-byte entries, with user addresses first and broadcast fillers after.
 * UnpackReadData keeps the status byte of the 4-byte reply. IsValidFirmVersion ties the command to
 * Build.IsMacFilter().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using hdplcmnt;
namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashMacFilter : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        public int MacFilterMode = -1;/* 0:Disable 1:Enable*/
        public List<string> Macfilteraddrlist;/* "XX:XX:XX:XX:XX:XX"形式に変換したMacAddrのリスト 最大31個分 */

        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashMacFilter(string mac, BuildInfo build_info, int macfiltermode, List<string> macfilteraddrlist)
            : base(VCID_IDX.SET_MAC_FILT, mac, build_info)
        {
            this.MacFilterMode = macfiltermode;
            this.Macfilteraddrlist = macfilteraddrlist;

        }

        /// <summary>
        /// 機能概要：送信データを生成
        /// </summary>
        /// <returns>送信データ配列</returns>
        public override byte[] PackWriteData()
        {
            // 送信データ長は252固定
            byte[] send_data = new byte[252];
            // The 252 bytes are the 4-byte header (mode, then three zero bytes) plus 31 entries of
            // 8 bytes. With two user addresses, the entries start at offsets 4 and 12, and the 29
            // fillers run from offset 20 to 251.
            byte[] address;
            int send_data_idx = 0;

            // MACフィルタモード
            send_data[send_data_idx++] = (byte)MacFilterMode;

            // Reserved
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;//常時登録

            /* ユーザ設定したMacアドレス */
            foreach (string adr in Macfilteraddrlist)
            {
                // A user entry is marked with 1 in its first byte and 0 in its second, and the six
                // address bytes follow.
                send_data[send_data_idx] = 1;
                send_data_idx++;
                send_data[send_data_idx] = 0;
                send_data_idx++;

                // Str2Byte is called with separator ':', radix 16 and six parts, which matches the
                // XX:XX:XX:XX:XX:XX form the list holds; its first six bytes are copied.
                address = Utility.Str2Byte(adr, ":", 16, 6);
                for (int i = 0; i < 6; i++)
                {
                    send_data[send_data_idx] = address[i];
                    send_data_idx++;
                }
            }

            /*残りをbroadcast設定にしておく*/
            for (int i = Macfilteraddrlist.Count(); i < 31; i++)
            {
                // Fillers are marked 0, 0 and carry FF:FF:FF:FF:FF:FF, so for any list of up to 31
                // addresses the table ends with exactly 31 entries.
                send_data[send_data_idx] = 0;
                send_data_idx++;
                send_data[send_data_idx] = 0;
                send_data_idx++;

                for (int j = 0; j < 6; j++)
                {
                    send_data[send_data_idx] = (byte)0xFF;
                    send_data_idx++;
                }
            }

            return send_data;

        }
        /// <summary>
        /// 機能概要：受信データを解析
        /// </summary>
        /// <returns>解析成功の可否</returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            // コマンド応答の最低ヘッダ長をチェック
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;
            Result = read_data[idx++];

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsMacFilter();
        }
    }
}
