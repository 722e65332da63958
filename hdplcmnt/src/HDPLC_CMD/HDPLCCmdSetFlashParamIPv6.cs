/*
 * Builds a flash-parameter write that sets a global IPv6 address. It uses the same 12-byte
 * little-endian header as the IPv4 command but with size 4, followed by the eight 16-bit address
 * groups, for 28 bytes in all. The address arrives as eight ints through the constructor.
 * UnpackReadData keeps the status byte of the 4-byte reply for GetResult.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashParamIPv6 : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        /// <summary>グローバルIPv6アドレス</summary>
        public int[] Ipv6Addr;
        /// <summary>実行結果</summary>
        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashParamIPv6(string mac, BuildInfo build_info, int[] ipv6_addr)
            : base(VCID_IDX.SET_FLASHPARAM, mac, build_info)
        {
            // The array is stored by reference, not copied, so changes the caller makes before
            // PackWriteData runs show up in the payload.
            this.Ipv6Addr = ipv6_addr;
        }

        public override byte[] PackWriteData()
        {
            //  u_int16_t iSector;      // パラメータ種別
            //  u_int16_t iNumber;      // パラメータ項目
            //  u_int32_t iSize;        // パラメータデータサイズ
            //  u_int32_t iOffset;      // パラメータデータオフセット
            //  u_int32_t iVal1;        // ユーザv6アドレス1-4
            //  u_int32_t iVal2;        // ユーザv6アドレス5-8

            const int PARAM_SECTOR = 0x01;                  // パラメータ種別　IPアドレス／MASK
            const int PARAM_ITEM = 304;                     // パラメータ項目　ユーザIPv6アドレス
            // With sector 0x01 and item 304 shared with the IPv4 and name commands, size 4 and
            // offset 8 give the header bytes 01 00 30 01 04 00 00 00 08 00 00 00.
            const int PARAM_DATASIZE = 4;                   // パラメータデータサイズ(各ユーザ要求項目は全て同じ固定値)
            const int PARAM_OFFSET = 8;                     // パラメータデータオフセット(各ユーザ要求項目は全て同じ固定値)
            int send_data_idx = 0;
            // 28 bytes is exactly the 12-byte header plus 8 groups of 2 bytes.
            byte[] send_data = new byte[28];

            // パラメータ種別．ユーザIP設定
            send_data[send_data_idx] = (byte)((PARAM_SECTOR & 0x00FF) >> 0);
            send_data_idx++;
            send_data[send_data_idx] = (byte)((PARAM_SECTOR & 0xFF00) >> 8);
            send_data_idx++;
            // パラメータ項目．
            send_data[send_data_idx] = (byte)((PARAM_ITEM & 0x00FF) >> 0);
            send_data_idx++;
            send_data[send_data_idx] = (byte)((PARAM_ITEM & 0xFF00) >> 8);
            send_data_idx++;
            // パラメータデータサイズ
            send_data[send_data_idx] = (byte)((PARAM_DATASIZE & 0x000000FF) >> 0);
            send_data_idx++;
            send_data[send_data_idx] = (byte)((PARAM_DATASIZE & 0x0000FF00) >> 8);
            send_data_idx++;
            send_data[send_data_idx] = (byte)((PARAM_DATASIZE & 0x00FF0000) >> 16);
            send_data_idx++;
            send_data[send_data_idx] = (byte)((PARAM_DATASIZE & 0xFF000000) >> 24);
            send_data_idx++;
            // パラメータデータオフセット
            send_data[send_data_idx] = (byte)((PARAM_OFFSET & 0x000000FF) >> 0);
            send_data_idx++;
            send_data[send_data_idx] = (byte)((PARAM_OFFSET & 0x0000FF00) >> 8);
            send_data_idx++;
            send_data[send_data_idx] = (byte)((PARAM_OFFSET & 0x00FF0000) >> 16);
            send_data_idx++;
            send_data[send_data_idx] = (byte)((PARAM_OFFSET & 0xFF000000) >> 24);
            send_data_idx++;

            // ユーザIPv6アドレス
            for (int i = 0; i < 8; i++)
            {
                // Unlike the header, each group goes out high byte first and only its low 16 bits
                // are used; for example, group 0x2001 becomes 0x20, 0x01. Ipv6Addr needs at least
                // eight entries, or the indexing throws IndexOutOfRangeException.
                send_data[send_data_idx] = (byte)((Ipv6Addr[i] & 0xFF00) >> 8);
                send_data[send_data_idx + 1] = (byte)((Ipv6Addr[i] & 0x00FF) >> 0);
                send_data_idx += 2;
            }

            return send_data;

        }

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
    }
}
