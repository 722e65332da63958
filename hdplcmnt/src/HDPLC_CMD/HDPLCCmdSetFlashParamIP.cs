/*
 * Builds a flash-parameter write that sets the terminal's IPv4 address and mask. PackWriteData
 * writes a 12-byte little-endian header (sector, item, size, offset), then four address bytes and
 * four mask bytes. UnpackReadData keeps the status byte of a 4-byte reply. The IPv6 and name
 * commands in this namespace use the same command id, sector and item, and differ only in the size
 * and offset fields and in the payload that follows.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashParamIP : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        /// <summary>端末IPアドレス</summary>
        public string IpAddr = "";
        /// <summary>端末IPマスク</summary>
        public string IpMask = "";
        /// <summary>実行結果</summary>
        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashParamIP(string mac, BuildInfo build_info, string ip_addr, string ip_mask)
            : base(VCID_IDX.SET_FLASHPARAM, mac, build_info)
        {
            this.IpAddr = ip_addr;
            this.IpMask = ip_mask;
        }

        public override byte[] PackWriteData()
        {
            //  u_int16_t iSector;      // パラメータ種別
            //  u_int16_t iNumber;      // パラメータ項目
            //  u_int32_t iSize;        // パラメータデータサイズ
            //  u_int32_t iOffset;      // パラメータデータオフセット
            //  u_int32_t iVal1;        // ユーザIP
            //  u_int32_t iVal2;        // ユーザMASK
            //  u_int32_t iVal3;        // リダイレクトIP
            //  u_int32_t iVal4;        // リダイレクトMASK

            const int PARAM_SECTOR = 0x01;                  // パラメータ種別　IPアドレス／MASK
            // Item 304 is 0x0130 and is written low byte first as 0x30, 0x01; sector 0x01 goes out
            // as 0x01, 0x00.
            const int PARAM_ITEM = 304;                     // パラメータ項目　IPアドレス／MASK
            const int PARAM_DATASIZE = 1;                   // パラメータデータサイズ(各ユーザ要求項目は全て同じ固定値)
            // Size 1 with offset 8 is what differs from the IPv6 request (size 4, offset 8) and
            // the name request (size 3, offset 32), since the other header fields are identical.
            const int PARAM_OFFSET = 8;                     // パラメータデータオフセット(各ユーザ要求項目は全て同じ固定値)
            int send_data_idx = 0;
            // Only bytes 0–19 are filled below. The rest of the 1036-byte buffer stays zero,
            // including the redirect address and mask slots at 20–27 listed in the layout above.
            byte[] send_data = new byte[1036];
            byte[] ip_addr;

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
            // Each 32-bit field is written least significant byte first: size 1 becomes 01 00 00
            // 00 and offset 8 becomes 08 00 00 00.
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

            // ユーザIPアドレス
            ip_addr = new byte[4];
            // The address is converted with separator '.', radix 10 and four parts, and the four
            // bytes land at offsets 12–15 in the order returned.
            ip_addr = Utility.Str2Byte(IpAddr, ".", 10, 4);
            for (int i = 0; i < 4; i++)
            {
                send_data[send_data_idx] = ip_addr[i];
                send_data_idx++;
            }
            // ユーザマスク
            ip_addr = Utility.Str2Byte(IpMask, ".", 10, 4);
            // The mask follows at offsets 16–19 in the same way.
            for (int i = 0; i < 4; i++)
            {
                send_data[send_data_idx] = ip_addr[i];
                send_data_idx++;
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
