/*
 * Builds a command that writes four speed-test threshold levels. The constructor takes them from
 * an array, and PackWriteData packs them as four 32-bit little-endian values in a 16-byte payload.
 * UnpackReadData keeps the status byte of a 4-byte reply.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashSpeedtestThreshold : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        public int ThresholdLv0 = -1;
        public int ThresholdLv1 = -1;
        public int ThresholdLv2 = -1;
        public int ThresholdLv3 = -1;

        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashSpeedtestThreshold(string mac, BuildInfo build_info, int[] thrshold_lv)
            : base(VCID_IDX.SET_FLASH_SPEEDTEST_THRESHOLD, mac, build_info)
        {
            // Only the first four entries are read. An array with fewer than four throws
            // IndexOutOfRangeException, and a null array throws NullReferenceException.
            ThresholdLv0 = thrshold_lv[0];
            ThresholdLv1 = thrshold_lv[1];
            ThresholdLv2 = thrshold_lv[2];
            ThresholdLv3 = thrshold_lv[3];
        }

        public override byte[] PackWriteData()
        {
            // 16 bytes is 4 thresholds of 4 bytes each, with level 0 at offsets 0–3 through level
            // 3 at 12–15.
            byte[] send_data = new byte[16];
            int idx = 0;

            // Values go out low byte first: 1000 (0x3E8) is sent as E8 03 00 00. -1 is sent as FF
            // FF FF FF, because the arithmetic shift keeps the sign bits and the mask trims each
            // to one byte.
            send_data[idx++] = (byte)(ThresholdLv0 & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv0 >> 8) & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv0 >> 16) & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv0 >> 24) & 0xFF);
            send_data[idx++] = (byte)(ThresholdLv1 & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv1 >> 8) & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv1 >> 16) & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv1 >> 24) & 0xFF);
            send_data[idx++] = (byte)(ThresholdLv2 & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv2 >> 8) & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv2 >> 16) & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv2 >> 24) & 0xFF);
            send_data[idx++] = (byte)(ThresholdLv3 & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv3 >> 8) & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv3 >> 16) & 0xFF);
            send_data[idx++] = (byte)((ThresholdLv3 >> 24) & 0xFF);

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
            // The first byte of the 4-byte reply is the result; any other length returns false
            // before this point.
            Result = read_data[idx++];
            
            return true;
        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
