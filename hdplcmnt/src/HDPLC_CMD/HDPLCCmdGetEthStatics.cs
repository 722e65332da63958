/*
 * Reads receive-side Ethernet counters. The request is four zero bytes. UnpackReadData takes the
 * result byte at offset 0, then five little-endian 32-bit frame and octet counters widened to
 * ulong, then three 16-bit error counters.
 */
using GarviNia;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetEthStatics : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 36;

        // 取得値
        public int Result = -1;         // 処理結果
        public ulong  rxframecount_gb;
        public ulong  rxoctetcount_gb;
        public ulong  rxunicastframes_g;
        public ulong  rxbroadcastframes_g;
        public ulong  rxmulticastframes_g;
        public ushort rxalignmenterror;
        public ushort rxrunterror;
        public ushort rxjabbererror;

        public HDPLCCmdGetEthStatics(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_ETH_STATICS, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            // 固定で全て0
            return new byte[4];
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            int cmd_len = GetParamSize(null);
            // 引数チェック
            if (read_data == null)
            {
                return false;
            }

            // Only null is rejected; the reads reach byte 35, so an array shorter than CMD_LEN
            // (36) throws IndexOutOfRangeException.
            int idx = 0;
            Result = read_data[idx];
            idx = idx+4;

            // The 32-bit counters sit at offsets 4, 8, 12, 16 and 20, low byte first.
            rxframecount_gb = read_data[idx] | (ulong)read_data[idx + 1] << 8 | (ulong)read_data[idx + 2] << 16 | (ulong)read_data[idx + 3] << 24;
            idx = idx + 4;
            rxoctetcount_gb = read_data[idx] | (ulong)read_data[idx + 1] << 8 | (ulong)read_data[idx + 2] << 16 | (ulong)read_data[idx + 3] << 24;
            idx = idx + 4;
            rxunicastframes_g = read_data[idx] | (ulong)read_data[idx + 1] << 8 | (ulong)read_data[idx + 2] << 16 | (ulong)read_data[idx + 3] << 24;
            idx = idx + 4;
            rxbroadcastframes_g = read_data[idx] | (ulong)read_data[idx + 1] << 8 | (ulong)read_data[idx + 2] << 16 | (ulong)read_data[idx + 3] << 24;
            idx = idx + 4;
            rxmulticastframes_g = read_data[idx] | (ulong)read_data[idx + 1] << 8 | (ulong)read_data[idx + 2] << 16 | (ulong)read_data[idx + 3] << 24;
            // Skipping 6 puts the alignment error count at offset 26; the runt and jabber counts
            // follow at 30 and 34, each 2 bytes read from a 4-byte slot.
            idx = idx + 6;
            rxalignmenterror = (ushort)(read_data[idx] | read_data[idx + 1] << 8);
            idx = idx + 4;
            rxrunterror = (ushort)(read_data[idx] | read_data[idx + 1] << 8);
            idx = idx + 4;
            rxjabbererror = (ushort)(read_data[idx] | read_data[idx + 1] << 8);

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override int GetParamSize(byte[] read_data = null)
        {
            // 固定の応答長
            return CMD_LEN;
        }
    }
}
