/*
 * Requests a page of parameter records starting at StartEntry and parses the reply header into
 * entry counts before passing the record area to CONAPPParam. PackWriteData puts StartEntry into
 * the last two bytes of an eight-byte request. UnpackReadData needs at least 12 bytes, checks the
 * echoed command, reads three little-endian 16-bit counts and returns whatever CONAPPParam.Set
 * reports.
 */
using GarviNia;
using hdplcmnt;

namespace HDPLC_CMD
{

    public class HDPLCCmdGetCONAPPRecordParam : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 12;
        // 応答内容のレコード分サイズ
        protected const int REC_SIZE = 6;
        // 応答内容のValue分開始位置
        protected const int VALUE_OFFSET = 12;

        // 設定値
        public int StartEntry = -1;

        // 取得値
        public int Result = -1;          // 処理結果
        public int TotalEntryNum = -1;   // 取得可能なレコード数
        public int ReadStartEntry = -1;  // 取得レコード先頭番号
        public int EntryNum = -1;        // レコード数
        public CONAPPParam Param;        // パラメータレコード

        public HDPLCCmdGetCONAPPRecordParam(string mac, BuildInfo build_info, int start_entry)
            : base(VCID_IDX.GET_CONAPP_RECORDPARAM, mac, build_info)
        {
            StartEntry = start_entry;
        }

        public HDPLCCmdGetCONAPPRecordParam(VCID_IDX vcid, string mac, BuildInfo build_info, int start_entry)
            : base(vcid, mac, build_info)
        {
            StartEntry = start_entry;
        }

        public override byte[] PackWriteData()
        {
            int idx = 0;
            byte[] w_ret = new byte[8];

            w_ret[idx++] = (byte)(CommandType);
            w_ret[idx++] = (byte)(CommandParam);

            // Bytes 2 and 3 are 8 and 0, byte 4 is 3, and byte 5 is left at 0.
            w_ret[idx++] = 8;
            w_ret[idx++] = 0;
            w_ret[idx++] = 3; // fixed value
            idx++;            // reserve fixed value
            // StartEntry is sent low byte first, and only its low 16 bits; for example, 300
            // becomes 0x2C, 0x01.
            w_ret[idx++] = (byte)(StartEntry & 0xff);
            w_ret[idx++] = (byte)(StartEntry >> 8);
            return w_ret;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            int idx = 0;
            byte[] w_Data = new byte[REC_SIZE];
            // Cleared first, so Param is null after any early failure.
            Param = null;

            // パケットの最小サイズ
            if (read_data == null || read_data.Length < CMD_LEN)
            {
                return false;
            }

            idx = 0;
            int w_get_cmd_type = read_data[idx++];
            int w_get_cmd_param = read_data[idx++];
            // Result is stored before the echo check, so a mismatched reply still leaves the
            // device's result byte here.
            Result = read_data[idx++];
            idx++;
            if (CommandType != w_get_cmd_type || CommandParam != w_get_cmd_param)
            {
                return false;
            }

            // 固定値
            idx++;
            idx++;

            // The counts are little-endian 16-bit values at offsets 6, 8 and 10; for example,
            // bytes 05 01 give 261.
            TotalEntryNum = read_data[idx++];
            TotalEntryNum = (read_data[idx++] << 8) + TotalEntryNum;
            ReadStartEntry = read_data[idx++];
            ReadStartEntry = (read_data[idx++] << 8) + ReadStartEntry;
            EntryNum = read_data[idx++];
            EntryNum = (read_data[idx++] << 8) + EntryNum;

            // Records start at offset 12 and are 6 bytes each; a nonzero Result does not stop this
            // parse.
            Param = new CONAPPParam(VALUE_OFFSET, REC_SIZE);
            Param.SetOffset(VALUE_OFFSET);
            return Param.Set(read_data);
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsMultiHop() || Build.IsBCPv2();
        }
    }
}
