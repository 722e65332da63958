/*
 * Builds a command that writes serial interface settings. PackWriteData sends baud rate, parity,
 * stop bit and data bit as one byte each in a 4-byte payload, and UnpackReadData keeps the status
 * byte of the 4-byte reply.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashSerialIF : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        public int Baudrate = -1;
        public int Parity = -1;
        public int StopBit = -1;
        public int DataBit = -1;

        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashSerialIF(string mac, BuildInfo build_info, int baudrate, int parity, int stop_bit, int data_bit)
            : base(VCID_IDX.SET_FLASH_SERIALIF, mac, build_info)
        {
            this.Baudrate = baudrate;
            this.Parity = parity;
            this.StopBit = stop_bit;
            this.DataBit = data_bit;
        }

        public override byte[] PackWriteData()
        {
            byte[] send_data = new byte[CMD_LEN];
            int idx = 0;

            // The order is fixed at bytes 0–3, and each value keeps only its low 8 bits, so an int
            // such as 9600 (0x2580) is sent as 0x80.
            send_data[idx++] = (byte)(Baudrate & 0xFF);
            send_data[idx++] = (byte)(Parity & 0xFF);
            send_data[idx++] = (byte)(StopBit & 0xFF);
            send_data[idx++] = (byte)(DataBit & 0xFF);
            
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
            // Result is the reply's first byte; bytes 1–3 are not read.
            Result = read_data[idx++];
            
            return true;
        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
