/*
 * Reads one extended QoS policy from device flash. The policy ID given to the constructor is sent
 * as a four-byte little-endian request, and UnpackReadData fills a QosRule from fixed offsets in
 * the 252-byte reply. Multi-byte integers are little-endian. Each read relies on C# evaluating
 * operands left to right, so the chained idx++ steps walk the bytes in order. The command counts
 * as supported only where Build.IsVer1045b() holds.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashQosPolicyExt : AbstractHDPLCCmd
    {
        public int QosPolicyID;

        protected const int CMD_LEN = 252;

        public int Result = -1;
        public hdplcmnt.QosRule QosParam = new hdplcmnt.QosRule();

        public HDPLCCmdGetFlashQosPolicyExt(string mac, hdplcmnt.BuildInfo build_info, int policyID) : base(VCID_IDX.GET_FLASH_QOS_POLICY_EXT, mac, build_info)
        {
            this.QosPolicyID = policyID;
        }

        public override byte[] PackWriteData()
        {
            byte[] param = new byte[4];
            // For example, ID 258 is sent as 02 01 00 00.
            param[0] = (byte)(QosPolicyID & 0xff);
            param[1] = (byte)((QosPolicyID >> 8) & 0xff);
            param[2] = (byte)((QosPolicyID >> 16) & 0xff);
            param[3] = (byte)((QosPolicyID >> 24) & 0xff);

            return param;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // A reply of any length other than 252 bytes is rejected before any field of QosParam
            // is touched.
            if (read_data is null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            Result = read_data[idx++];
            // The policy ID comes from the request, not from the reply; bytes 1 to 6 are skipped,
            // so Priority is byte 7.
            QosParam.policyID = QosPolicyID;
            idx += 3;
            idx++;
            idx++;
            idx++;

            QosParam.Priority = read_data[idx++];
            // LifeTime is bytes 8 to 11 and KeepTime is bytes 12 to 15. The top byte is shifted
            // and cast to uint on its own, so a top byte of 0x80 or more gives a large unsigned
            // value rather than a negative sum.
            QosParam.LifeTime = (uint)(read_data[idx++] + (read_data[idx++] << 8) + (read_data[idx++] << 16)) + (uint)(read_data[idx++] << 24);
            QosParam.KeepTime = (uint)(read_data[idx++] + (read_data[idx++] << 8) + (read_data[idx++] << 16)) + (uint)(read_data[idx++] << 24);
            idx += 8;
            // After 8 skipped bytes, Packetsize is bytes 24 to 27, followed by MaxConcatenation at
            // byte 28 and ReOrdering at byte 30.
            QosParam.Packetsize = read_data[idx++] + (read_data[idx++] << 8) + (read_data[idx++] << 16) + (read_data[idx++] << 24);
            QosParam.MaxConcatenation = read_data[idx++];
            ++idx;
            QosParam.ReOrdering = read_data[idx++];
            ++idx;
            // VenderDefinitionField is bytes 32 to 35; the next 24 bytes are skipped, so the
            // classifier block starts at byte 60.
            QosParam.VenderDefinitionField = (uint)(read_data[idx++] + (read_data[idx++] << 8) + (read_data[idx++] << 16)) + (uint)(read_data[idx++] << 24);
            idx += 4;
            idx++;
            idx += 19;

            QosParam.Protocol = read_data[idx++];
            ++idx;
            // Two-byte fields are little-endian too: bytes 00 08 give 0x0800.
            QosParam.EtherType = read_data[idx++] + (read_data[idx++] << 8);
            QosParam.vlanProtolID = read_data[idx++] + (read_data[idx++] << 8);
            QosParam.vlanID = read_data[idx++] + (read_data[idx++] << 8);
            QosParam.Cos = read_data[idx++];
            idx += 3;
            // DSCPvalue and DSCPmask are bytes 72 and 73; ten bytes follow that are not read, so
            // the destination block starts at byte 84.
            QosParam.DSCPvalue = read_data[idx++];
            QosParam.DSCPmask = read_data[idx++];
            idx += 10;

            QosParam.validFlgDst = read_data[idx++];
            ++idx;
            // The destination MAC is bytes 86 to 91, formatted as colon-separated upper-case hex
            // pairs such as 00:1A:2B:3C:4D:5E.
            QosParam.MacAddrDst = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++]);

            QosParam.DestinationIPadr[0] = read_data[idx++];
            QosParam.DestinationIPadr[1] = read_data[idx++];
            QosParam.DestinationIPadr[2] = read_data[idx++];
            QosParam.DestinationIPadr[3] = read_data[idx++];
            QosParam.DestinationIPmask[0] = read_data[idx++];
            QosParam.DestinationIPmask[1] = read_data[idx++];
            QosParam.DestinationIPmask[2] = read_data[idx++];
            QosParam.DestinationIPmask[3] = read_data[idx++];
            // 24 bytes are skipped after the IPv4 address and mask, which puts the destination
            // port at bytes 124 and 125.
            idx += 24;
            QosParam.DesinationPort = read_data[idx++] + (read_data[idx++] << 8);
            idx += 2;

            // The source block repeats the destination layout from byte 128 and ends with the port
            // at bytes 168 and 169; the last 82 bytes of the reply are not read.
            QosParam.validFlgSrc = read_data[idx++];
            ++idx;
            QosParam.MacAddrSrc = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++]);

            QosParam.SourceIPadr[0] = read_data[idx++];
            QosParam.SourceIPadr[1] = read_data[idx++];
            QosParam.SourceIPadr[2] = read_data[idx++];
            QosParam.SourceIPadr[3] = read_data[idx++];
            QosParam.SourceIPmask[0] = read_data[idx++];
            QosParam.SourceIPmask[1] = read_data[idx++];
            QosParam.SourceIPmask[2] = read_data[idx++];
            QosParam.SourceIPmask[3] = read_data[idx++];
            idx += 24;
            QosParam.SourcePort = read_data[idx++] + (read_data[idx++] << 8);
            idx += 2;

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsVer1045b();
        }

        /// <summary>
        /// パラメータ書き込みでの戻り値を返す。
        /// パラメータ書き込みでは複数項目あるため、コマンド関数毎のサイズを返却する。
        /// </summary>
        /// <returns></returns>
        public override int GetParamSize(byte[] read_data = null)
        {
            return CMD_LEN;
        }

    }
}
