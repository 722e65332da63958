/*
 * Requests a debug log from SDRAM (mode 0) or flash (mode 1) and unpacks it into four parallel
 * integer arrays, one entry per log record. The request carries only the mode byte. The reply must
 * be exactly GetParamSize bytes: a result byte, a reserved gap that depends on the build, then
 * records of four little-endian 32-bit words. GetLogLength sets the record count.
 */
using GarviNia;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetDebugLog : AbstractHDPLCCmd
    {
        //Log mode
        public const int LOG_MODE_SDRAM = 0;
        public const int LOG_MODE_FLASH = 1;

        /// <summary>
        /// Both modes expect a 1000-byte reply. Flash on E4 fills it exactly (1 + 7 + 62*16 =
        /// 1000), while SDRAM reads only 20*16 = 320 record bytes and ignores the rest.
        /// </summary>
        protected const int CMD_LEN_62REC = 1000;
        protected const int CMD_LEN_20REC = 1000;
        protected const int REC_LEN_62 = 62;
        protected const int REC_LEN_20 = 20;

        //LogValue Param
        public int LogMode;
        public int[] DLog0;
        public int[] DLog1;
        public int[] DLog2;
        public int[] DLog3;

        //結果
        public int Result = -1;

        public HDPLCCmdGetDebugLog(string mac, BuildInfo build_info, int log_mode = LOG_MODE_SDRAM)
    : base(VCID_IDX.GET_DEBUG_LOG, mac, build_info)
        {
            LogMode = log_mode;
        }

        public override byte[] PackWriteData()
        {
            byte[] w_ret = new byte[4];

            // Only the low byte of LogMode is sent.
            w_ret[0] = (byte)(LogMode);
            w_ret[1] = (byte)0;
            w_ret[2] = (byte)0;
            w_ret[3] = (byte)0;
            return w_ret;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            int w_index;
            int w_work_len;
            int w_cmd_len = GetParamSize();
            int w_log_len = GetLogLength();

            if (read_data == null || read_data.Length != w_cmd_len)
            {
                return false;
            }
            w_index = 0;
            Result = read_data[w_index++];
            w_index += GetReservedSize();

            // The arrays are reallocated on each call, so earlier results are replaced rather than
            // appended to.
            DLog0 = new int[w_log_len];
            DLog1 = new int[w_log_len];
            DLog2 = new int[w_log_len];
            DLog3 = new int[w_log_len];

            for (w_work_len = 0; w_work_len < w_log_len; w_work_len++)
            {
                // Each value is built little-endian in int arithmetic, so a top byte of 0x80 or
                // more gives a negative number.
                DLog0[w_work_len] = read_data[w_index++] + (read_data[w_index++] << 8) + (read_data[w_index++] << 16) + (read_data[w_index++] << 24);
                DLog1[w_work_len] = read_data[w_index++] + (read_data[w_index++] << 8) + (read_data[w_index++] << 16) + (read_data[w_index++] << 24);
                DLog2[w_work_len] = read_data[w_index++] + (read_data[w_index++] << 8) + (read_data[w_index++] << 16) + (read_data[w_index++] << 24);
                DLog3[w_work_len] = read_data[w_index++] + (read_data[w_index++] << 8) + (read_data[w_index++] << 16) + (read_data[w_index++] << 24);
            }

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override int GetParamSize(byte[] read_data = null)
        {
            int w_len = CMD_LEN_20REC;

            // An unknown mode keeps the 1000-byte default.
            switch (LogMode)
            {
                case LOG_MODE_SDRAM:
                    // 20 Record 保持
                    w_len = CMD_LEN_20REC;
                    break;
                case LOG_MODE_FLASH:
                    // 62 Record 保持
                    w_len = CMD_LEN_62REC;
                    break;
                default:
                    break;
            }

            return w_len;
        }
        public bool IsValidSDRAM()
        {
            return true;
        }
        public bool IsValidFLASH()
        {
            // Flash logs are offered only on E4 builds.
            return Build.IsE4();
        }

        public int GetLogLength()
        {
            // Any mode other than 0 is read as 62 records, the same as flash.
            if(LogMode == LOG_MODE_SDRAM)
            {
                return REC_LEN_20;
            }
            else
            {
                return REC_LEN_62;
            }
            
        }

        protected int GetReservedSize()
        {
            int w_len = 0;

            // The reserved gap after the result byte is 3 bytes on non-E4 builds and 7 on E4.
            if (!Build.IsE4())
            {
                w_len = 3;
            }
            else
            {
                w_len = 7;
            }

            return w_len;
        }

    }
}
