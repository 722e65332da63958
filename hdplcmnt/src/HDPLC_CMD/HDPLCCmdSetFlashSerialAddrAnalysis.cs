/*
 * Builds a command that writes serial address-analysis settings. PackWriteData packs the on/off
 * setting and three offset and length values into a 12-byte payload, and UnpackReadData keeps the
 * status byte of a 4-byte reply. IsValidFirmVersion limits the command to builds where
 * Build.IsE4() holds.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashSerialAddrAnalysis : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        /// <summary>アドレス解析設定</summary>
        public int AddrAnalysis = -1;
        /// <summary>送信元アドレスオフセット位置(Onの場合)</summary>
        public int SrcAddrOffset = -1;
        /// <summary>送信元アドレスバイト数</summary>
        public int SrcAddrLen = -1;
        /// <summary>送信先アドレスオフセット位置(Onの場合)</summary>
        public int DstAddrOffset = -1;

        /// <summary>実行結果</summary>
        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashSerialAddrAnalysis(string mac, BuildInfo build_info, int addr_analysis, int src_addr_offset, int src_addr_len, int dst_addr_offset)
            : base(VCID_IDX.SET_FLASH_SERIAL_ADDR_ANALYSIS, mac, build_info)
        {
            this.AddrAnalysis = addr_analysis;
            this.SrcAddrOffset = src_addr_offset;
            this.SrcAddrLen = src_addr_len;
            this.DstAddrOffset = dst_addr_offset;
        }

        public override byte[] PackWriteData()
        {
            int idx = 0;

            idx = 0;
            // Byte 0 is AddrAnalysis, 1 is SrcAddrOffset, 2 is SrcAddrLen and 3 is DstAddrOffset,
            // each cut to its low 8 bits; for example, an offset of 260 is sent as 4.
            byte[] send_data = new byte[12];
            send_data[idx++] = (byte)(AddrAnalysis & 0xFF);
            send_data[idx++] = (byte)(SrcAddrOffset & 0xFF);
            send_data[idx++] = (byte)(SrcAddrLen & 0xFF);
            send_data[idx++] = (byte)(DstAddrOffset & 0xFF);
            // Byte 4 carries SrcAddrLen a second time; bytes 5–11 are zero.
            send_data[idx++] = (byte)(SrcAddrLen & 0xFF);
            send_data[idx++] = (byte)0;
            send_data[idx++] = (byte)0;
            send_data[idx++] = (byte)0;
            send_data[idx++] = (byte)0;
            send_data[idx++] = (byte)0;    // ユーザ要求:10byte目以降の値は無視してよい
            send_data[idx++] = (byte)0;
            send_data[idx++] = (byte)0;
            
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
            // Byte 0 of the 4-byte reply becomes Result for GetResult.
            Result = read_data[idx++];
            
            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsE4();
        }
    }
}
