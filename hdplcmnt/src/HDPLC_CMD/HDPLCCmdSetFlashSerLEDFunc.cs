/*
 * Builds a command that writes the serial physical-layer status display setting as one byte in a
 * 4-byte payload. It keeps the status byte of the 4-byte reply as Result and is accepted only when
 * Build.IsE4() holds.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashSerLEDFunc : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        /// <summary>シリアル物理層状態表示機能</summary>
        public int SerLEDFunc = -1;
        /// <summary>実行結果</summary>
        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashSerLEDFunc(string mac, BuildInfo build_info, int ser_led_func)
            : base(VCID_IDX.SET_FLASH_SERLEDFUNC, mac, build_info)
        {
            this.SerLEDFunc = ser_led_func;
        }

        public override byte[] PackWriteData()
        {
            byte[] send_data = new byte[CMD_LEN];
            int idx = 0;

            // Only the low 8 bits go out, so 0x101 is sent as 0x01; bytes 1–3 stay zero.
            send_data[idx++] = (byte)(SerLEDFunc & 0xFF);
            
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
            // For a null reply or any length other than 4, the method has already returned false,
            // and Result keeps -1 or its earlier value.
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
