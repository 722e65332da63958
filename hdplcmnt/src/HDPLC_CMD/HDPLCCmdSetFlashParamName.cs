/*
 * Builds a flash-parameter write that sets the terminal name. The payload is the shared 12-byte
 * little-endian header (sector 0x01, item 304, size 3, offset 32) followed by a fixed 32-byte name
 * field. PackWriteData fills that field from TermName, and UnpackReadData stores the reply's first
 * byte as Result when the reply is exactly 4 bytes.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashParamName : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        /// <summary>端末名称</summary>
        public string TermName = "";
        /// <summary>実行結果</summary>
        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashParamName(string mac, BuildInfo build_info, string term_name)
            : base(VCID_IDX.SET_FLASHPARAM, mac, build_info)
        {
            this.TermName = term_name;
        }

        public override byte[] PackWriteData()
        {
            //  u_int16_t iSector;      // パラメータ種別
            //  u_int16_t iNumber;      // パラメータ項目
            //  u_int32_t iSize;        // パラメータデータサイズ
            //  u_int32_t iOffset;      // パラメータデータオフセット
            //  u_char cValue[N];       // ユーザsetfunc名称( MAX:32 )

            const int PARAM_SECTOR = 0x01;                  // パラメータ種別
            const int PARAM_ITEM = 304;                     // パラメータ項目
            const int PARAM_DATASIZE = 3;                   // パラメータデータサイズ(各ユーザ要求項目は全て同じ固定値)
            // Offset 32 is written as 20 00 00 00 and size 3 as 03 00 00 00. These two fields are
            // what set this request apart from the IPv4 and IPv6 requests built with the same
            // command id.
            const int PARAM_OFFSET = 32;                    // パラメータデータオフセット(各ユーザ要求項目は全て同じ固定値)
            int send_data_idx = 0;

            // Only bytes 0–43 are written (12 header bytes plus 32 name bytes); the rest of the
            // 1036-byte buffer stays zero.
            byte[] send_data = new byte[1036];

            // パラメータ種別．ユーザsetfunc名称設定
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

            // ユーザsetfunc名称
            for (int i = 0; i < 32; i++)
            {
                // The field is always 32 bytes: a shorter name is zero-padded and a longer one is
                // cut at 32 characters, so "AB" gives 0x41, 0x42 and then 30 zero bytes. TermName
                // must not be null, because its Length is read on every pass.
                if (i < TermName.Length)
                {
                    // Each char is narrowed to its low 8 bits, so characters above U+00FF lose
                    // their high byte; for example, U+3042 is sent as 0x42.
                    send_data[send_data_idx] = (byte)TermName[i];
                    send_data_idx++;
                }
                else
                {
                    send_data[send_data_idx] = 0;
                    send_data_idx++;
                }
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
