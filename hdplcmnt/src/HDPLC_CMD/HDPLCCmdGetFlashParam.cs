/*
 * Builds the eight-byte request that reads the flash parameter named by ParamCode; this class
 * defines no reply parsing.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashParam : AbstractHDPLCCmd
    {
        // コマンド設定値
        public Int32 ParamCode = -1;

        public HDPLCCmdGetFlashParam(string mac, BuildInfo build_info, int paramCode)
            : base(VCID_IDX.GET_FLASHPARAM, mac, build_info)
        {
            ParamCode = paramCode;
        }

        public override byte[] PackWriteData()
        {
            int dataIndex = 0;
            int readOffset = 1;
            // The request holds offset 1 and size 304 as 16-bit little-endian values, then
            // ParamCode as a 32-bit little-endian value. For example, 304 = 0x0130 gives bytes
            // 0x30, 0x01, and a ParamCode of -1 would give four 0xFF bytes.
            int readSize = 304;
            byte[] writeData = new byte[8];

            dataIndex = 0;
            {
                writeData[dataIndex++] = (byte)(readOffset & 0xFF);
                writeData[dataIndex++] = (byte)(readOffset >> 8 & 0xFF);

                writeData[dataIndex++] = (byte)(readSize & 0xFF);
                writeData[dataIndex++] = (byte)(readSize >> 8 & 0xFF);

                writeData[dataIndex++] = (byte)(ParamCode & 0xFF);
                writeData[dataIndex++] = (byte)(ParamCode >> 8 & 0xFF);
                writeData[dataIndex++] = (byte)(ParamCode >> 16 & 0xFF);
                writeData[dataIndex++] = (byte)(ParamCode >> 24 & 0xFF);
            }
            return writeData;
        }
    }
}
