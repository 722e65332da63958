/*
 * Reads broadcast-connection settings whose reply grows with the firmware. GetCmdLen expects 8
 * bytes, 12 when IsVer2_100c holds, or 16 when IsVer2_100e holds, and UnpackReadData requires that
 * exact length. It reads a result byte, three one-byte settings and a little-endian 32-bit wait
 * limit. The FL and ENQ limits are read only under those same build checks.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashBccon : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 8;
        protected const int CMD_LENEX = 12;
        protected const int CMD_LENEX2 = 16;

        // 設定値
        // なし

        // 取得値
        public int Result = -1;         // 処理結果
        public int bcconFlag = -1;
        public int bcconMaxNum = -1;
        public int bcPriority = -1;
        /// <summary>
        /// The limits start at 0xFFFFFFFF and keep that value when their field is not parsed for
        /// this build.
        /// </summary>
        public uint bcconWaitLimit = 0xffffffff;
        public uint bcconFLWaitLimit = 0xffffffff;
        public uint bcconENQWaitLimit = 0xffffffff;

        public HDPLCCmdGetFlashBccon(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASH_BCCON, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            // 固定で全て0
            return new byte[4];
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != GetCmdLen())
            {
                return false;
            }
            int idx = 0;

            Result = read_data[idx++];
            bcconFlag = read_data[idx++];
            bcconMaxNum = read_data[idx++];
            bcPriority = read_data[idx++];
            // Each byte is shifted and added; the uint cast keeps bit 31 when the top byte is 0x80
            // or more.
            bcconWaitLimit = (uint)read_data[idx++];
            bcconWaitLimit += (uint)(read_data[idx++] << 8);
            bcconWaitLimit += (uint)(read_data[idx++] << 16);
            bcconWaitLimit += (uint)(read_data[idx++] << 24);

            if (Build.IsVer2_100c())
            {
                bcconFLWaitLimit = (uint)read_data[idx++];
                bcconFLWaitLimit += (uint)(read_data[idx++] << 8);
                bcconFLWaitLimit += (uint)(read_data[idx++] << 16);
                bcconFLWaitLimit += (uint)(read_data[idx++] << 24);
            }

            if (Build.IsVer2_100e())
            {
                bcconENQWaitLimit = (uint)read_data[idx++];
                bcconENQWaitLimit += (uint)(read_data[idx++] << 8);
                bcconENQWaitLimit += (uint)(read_data[idx++] << 16);
                bcconENQWaitLimit += (uint)(read_data[idx++] << 24);
            }

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            // Only BCPv2 builds support this command.
            return Build.IsBCPv2();
        }

        public override int GetParamSize(byte[] read_data = null)
        {
            return GetCmdLen();
        }

        private int GetCmdLen()
        {
            int len = CMD_LEN;
            // The 2_100e check is tested first, so it decides the length when both checks hold.
            if (Build.IsVer2_100e())
            {
                len = CMD_LENEX2;
            }
            else if (Build.IsVer2_100c())
            {
                len = CMD_LENEX;
            }
            return len;
        }
    }
}
