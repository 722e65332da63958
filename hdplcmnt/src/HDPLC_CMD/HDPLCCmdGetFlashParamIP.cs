/*
 * Reads the IP settings through the generic flash-parameter command ID. PackWriteData sends the
 * same eight-byte layout as HDPLCCmdGetFlashParam with parameter code 1, and UnpackReadData
 * expects exactly 16 bytes back. The reply holds a result byte, three skipped bytes, a
 * little-endian 32-bit size, and then the address and mask as four bytes each.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashParamIP : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 16;

        // 応答データ
        protected const int MAC_LEN = 6;

        //戻り値
        public int Result = -1;
        public int UserParamSize = -1;
        public string IpAddr = "";
        public string IpMask = "";

        public HDPLCCmdGetFlashParamIP(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASHPARAM, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            int dataIndex = 0;
            int readOffset = 1;
            int readSize = 304;
            // Code 1 is fixed here; the offset and size are encoded the same way as in the generic
            // flash-parameter request.
            int paramCode = 1;
            byte[] writeData = new byte[8];

            dataIndex = 0;
            {
                writeData[dataIndex++] = (byte)(readOffset & 0xFF);
                writeData[dataIndex++] = (byte)(readOffset >> 8 & 0xFF);

                writeData[dataIndex++] = (byte)(readSize & 0xFF);
                writeData[dataIndex++] = (byte)(readSize >> 8 & 0xFF);

                writeData[dataIndex++] = (byte)(paramCode & 0xFF);
                writeData[dataIndex++] = (byte)(paramCode >> 8 & 0xFF);
                writeData[dataIndex++] = (byte)(paramCode >> 16 & 0xFF);
                writeData[dataIndex++] = (byte)(paramCode >> 24 & 0xFF);

            }
            return writeData;
        }
        public override bool UnpackReadData(byte[] read_data)
        {
            //読め出したデータが有効でない場合エラー

            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            //以降を応答用のパラメータに解析する
            int idx = 0;

            Result = read_data[idx++];
            idx++;
            idx++;
            idx++;

            // Read from offsets 4 to 7, low byte first; for example, 30 01 00 00 gives 304.
            UserParamSize = read_data[idx++] + (read_data[idx++] << 8) + (read_data[idx++] << 16) + (read_data[idx++] << 24);

            // The address is at offsets 8 to 11 and the mask at 12 to 15, each byte printed in
            // decimal.
            IpAddr = string.Format("{0}.{1}.{2}.{3}", read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++]);
            IpMask = string.Format("{0}.{1}.{2}.{3}", read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++]);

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
