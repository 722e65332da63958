/*
 * Builds a command that writes one extended QoS policy as a 252-byte record. PackWriteData
 * serializes QosPolicyID and the fields of the QosRule given to the constructor at fixed offsets:
 * a policy header up to offset 83, a destination match block at 84–127, a source match block at
 * 128–171, then zeros to the end. Multi-byte integers go out least significant byte first, and MAC
 * strings pass through Utility.Str2Byte with an all-zero fallback. UnpackReadData keeps the status
 * byte of a 4-byte reply, GetParamSize reports that 4-byte length, and IsValidFirmVersion defers
 * to Build.IsVer1045b().
 */
using hdplcmnt;
namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashQosPolicyExt : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        /// <summary>設定するQosポリシーID</summary>
        public int QosPolicyID;
        /// <summary>設定するQos設定データ</summary>
        public QosRule QosParam;

        /// <summary>実行結果</summary>
        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashQosPolicyExt(string mac, BuildInfo build_info, int policyID, QosRule qos)
            : base(VCID_IDX.SET_FLASH_QOS_POLICY_EXT, mac, build_info)
        {
            this.QosPolicyID = policyID;
            // The rule object is held by reference, so its fields are read only when PackWriteData
            // runs.
            this.QosParam = qos;
        }

        public override byte[] PackWriteData()
        {
            byte[] send_data;
            int send_data_idx = 0;
            // A new byte array is zero-filled by the runtime, so every byte not written below is
            // already 0.
            send_data = new byte[252];

            // Offsets 0–3 hold the policy id, low byte first; id 258 (0x102) is written 02 01 00
            // 00.
            send_data[send_data_idx++] = (byte)((QosPolicyID & 0x000000FF) >> 0);
            send_data[send_data_idx++] = (byte)((QosPolicyID & 0x0000FF00) >> 8);
            send_data[send_data_idx++] = (byte)((QosPolicyID & 0x00FF0000) >> 16);
            send_data[send_data_idx++] = (byte)((QosPolicyID & 0xFF000000) >> 24);

            send_data[send_data_idx++] = 0;   //reserve. 設定無視.
            send_data[send_data_idx++] = 0;   //reserve. 設定無視.

            // Offset 6 is the constant 1, so the record is sent as enabled whatever the rule
            // holds.
            send_data[send_data_idx++] = 1;   //有効フラグ. Qosは必ず有効にしておく.

            // Offset 7 takes the low 8 bits of Priority. LifeTime follows at 8–11 and KeepTime at
            // 12–15, each low byte first.
            send_data[send_data_idx++] = (byte)QosParam.Priority;
            send_data[send_data_idx++] = (byte)((QosParam.LifeTime & 0x000000FF) >> 0);//コピー
            send_data[send_data_idx++] = (byte)((QosParam.LifeTime & 0x0000FF00) >> 8);
            send_data[send_data_idx++] = (byte)((QosParam.LifeTime & 0x00FF0000) >> 16);
            send_data[send_data_idx++] = (byte)((QosParam.LifeTime & 0xFF000000) >> 24);
            send_data[send_data_idx++] = (byte)((QosParam.KeepTime & 0x000000FF) >> 0);
            send_data[send_data_idx++] = (byte)((QosParam.KeepTime & 0x0000FF00) >> 8);
            send_data[send_data_idx++] = (byte)((QosParam.KeepTime & 0x00FF0000) >> 16);
            send_data[send_data_idx++] = (byte)((QosParam.KeepTime & 0xFF000000) >> 24);
            // Offsets 16–23 are zero.
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            // Offsets 24–27 hold Packetsize, low byte first.
            send_data[send_data_idx++] = (byte)((QosParam.Packetsize & 0x000000FF) >> 0);
            send_data[send_data_idx++] = (byte)((QosParam.Packetsize & 0x0000FF00) >> 8);
            send_data[send_data_idx++] = (byte)((QosParam.Packetsize & 0x00FF0000) >> 16);
            send_data[send_data_idx++] = (byte)((QosParam.Packetsize & 0xFF000000) >> 24);
            // Offset 28 is MaxConcatenation, offset 29 is the constant 1, offset 30 is ReOrdering
            // and offset 31 is zero.
            send_data[send_data_idx++] = (byte)(QosParam.MaxConcatenation);
            send_data[send_data_idx++] = 1;   //aggregation
            send_data[send_data_idx++] = (byte)(QosParam.ReOrdering); //Reodering
            send_data[send_data_idx++] = (byte)0;
            // Offsets 32–35 hold VenderDefinitionField, low byte first, followed by four zero
            // bytes at 36–39.
            send_data[send_data_idx++] = (byte)((QosParam.VenderDefinitionField & 0x000000FF) >> 0);
            send_data[send_data_idx++] = (byte)((QosParam.VenderDefinitionField & 0x0000FF00) >> 8);
            send_data[send_data_idx++] = (byte)((QosParam.VenderDefinitionField & 0x00FF0000) >> 16);
            send_data[send_data_idx++] = (byte)((QosParam.VenderDefinitionField & 0xFF000000) >> 24);
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            // Offset 40 is the constant 1, and offsets 41–59 are zero.
            send_data[send_data_idx++] = (byte)1;  //QOS優先
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            // Offset 60 carries the protocol byte, and offset 61 is zero.
            send_data[send_data_idx++] = (byte)QosParam.Protocol;
            send_data[send_data_idx++] = (byte)0;
            // Offsets 62–63 hold EtherType, 64–65 vlanProtolID and 66–67 vlanID, each as a 16-bit
            // value low byte first; for example, EtherType 0x0800 goes out as 00 08.
            send_data[send_data_idx++] = (byte)((QosParam.EtherType & 0x00FF) >> 0);
            send_data[send_data_idx++] = (byte)((QosParam.EtherType & 0xFF00) >> 8);
            send_data[send_data_idx++] = (byte)((QosParam.vlanProtolID & 0x00FF) >> 0);
            send_data[send_data_idx++] = (byte)((QosParam.vlanProtolID & 0xFF00) >> 8);
            send_data[send_data_idx++] = (byte)((QosParam.vlanID & 0x00FF) >> 0);
            send_data[send_data_idx++] = (byte)((QosParam.vlanID & 0xFF00) >> 8);
            // Offset 68 is Cos, followed by zeros at 69–71.
            send_data[send_data_idx++] = (byte)(QosParam.Cos);
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            // Offsets 72 and 73 carry DSCPvalue and DSCPmask. Offsets 74–83 are zero, which ends
            // the header at offset 83.
            send_data[send_data_idx++] = (byte)QosParam.DSCPvalue;
            send_data[send_data_idx++] = (byte)QosParam.DSCPmask;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;
            send_data[send_data_idx++] = (byte)0;

            // Dstパラメータ設定
            send_data[send_data_idx++] = (byte)QosParam.validFlgDst;

            // validFlgDst was just written at offset 84; this byte at 85 is reserved, and the
            // 44-byte destination block runs to offset 127.
            send_data[send_data_idx++] = 0;   //Reserved

            // When Str2Byte returns null, six zero bytes are used instead, so the indexing below
            // never touches a null array.
            byte[] macdst = Utility.Str2Byte(QosParam.MacAddrDst, ":", 16, 6);
            if (macdst == null)
            {
                macdst = new byte[6];
                macdst[0] = (byte)0;
                macdst[1] = (byte)0;
                macdst[2] = (byte)0;
                macdst[3] = (byte)0;
                macdst[4] = (byte)0;
                macdst[5] = (byte)0;
            }

            // Offsets 86–91 hold the destination MAC in the order Str2Byte returned it.
            send_data[send_data_idx++] = macdst[0];
            send_data[send_data_idx++] = macdst[1];
            send_data[send_data_idx++] = macdst[2];
            send_data[send_data_idx++] = macdst[3];
            send_data[send_data_idx++] = macdst[4];
            send_data[send_data_idx++] = macdst[5];

            // The address at 92–95 and the mask at 96–99 are copied byte for byte, so both arrays
            // need at least four entries.
            send_data[send_data_idx++] = QosParam.DestinationIPadr[0];
            send_data[send_data_idx++] = QosParam.DestinationIPadr[1];
            send_data[send_data_idx++] = QosParam.DestinationIPadr[2];
            send_data[send_data_idx++] = QosParam.DestinationIPadr[3];
            send_data[send_data_idx++] = QosParam.DestinationIPmask[0];
            send_data[send_data_idx++] = QosParam.DestinationIPmask[1];
            send_data[send_data_idx++] = QosParam.DestinationIPmask[2];
            send_data[send_data_idx++] = QosParam.DestinationIPmask[3];

            //reserved
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            // Offsets 124–125 hold DesinationPort low byte first, so port 80 becomes 50 00;
            // offsets 126–127 are zero.
            send_data[send_data_idx++] = (byte)((QosParam.DesinationPort & 0x00FF) >> 0);
            send_data[send_data_idx++] = (byte)((QosParam.DesinationPort & 0xFF00) >> 8);
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;

            // Srcパラメータ設定

            send_data[send_data_idx++] = (byte)QosParam.validFlgSrc;

            // The source block mirrors the destination block 44 bytes later: validFlgSrc sits at
            // 128 and this reserved byte at 129.
            send_data[send_data_idx++] = 0;   //Reserved

            // The same null fallback applies here; the source MAC lands at offsets 130–135.
            byte[] macsrc = Utility.Str2Byte(QosParam.MacAddrSrc, ":", 16, 6);
            if (macsrc == null)
            {
                macsrc = new byte[6];
                macsrc[0] = (byte)0;
                macsrc[1] = (byte)0;
                macsrc[2] = (byte)0;
                macsrc[3] = (byte)0;
                macsrc[4] = (byte)0;
                macsrc[5] = (byte)0;
            }

            send_data[send_data_idx++] = macsrc[0];
            send_data[send_data_idx++] = macsrc[1];
            send_data[send_data_idx++] = macsrc[2];
            send_data[send_data_idx++] = macsrc[3];
            send_data[send_data_idx++] = macsrc[4];
            send_data[send_data_idx++] = macsrc[5];

            // The source address goes to 136–139 and its mask to 140–143.
            send_data[send_data_idx++] = QosParam.SourceIPadr[0];
            send_data[send_data_idx++] = QosParam.SourceIPadr[1];
            send_data[send_data_idx++] = QosParam.SourceIPadr[2];
            send_data[send_data_idx++] = QosParam.SourceIPadr[3];
            send_data[send_data_idx++] = QosParam.SourceIPmask[0];
            send_data[send_data_idx++] = QosParam.SourceIPmask[1];
            send_data[send_data_idx++] = QosParam.SourceIPmask[2];
            send_data[send_data_idx++] = QosParam.SourceIPmask[3];

            //reserved
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = (byte)((QosParam.SourcePort & 0x00FF) >> 0);
            send_data[send_data_idx++] = (byte)((QosParam.SourcePort & 0xFF00) >> 8);
            send_data[send_data_idx++] = 0;
            send_data[send_data_idx++] = 0;


            //残りはreserved
            for (int i = send_data_idx; i < 252; i++)
                send_data[i] = (byte)0;

            // The loop above rewrites offsets 172–251, which a new array already holds as zero;
            // the record length stays 252.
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
            // Result takes the first reply byte. A null or non-4-byte reply returns false before
            // this point and leaves Result unchanged.
            Result = read_data[idx++];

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
        /// Returns 4 whatever read_data holds, which matches the exact reply length UnpackReadData
        /// accepts.
        /// </summary>
        public override int GetParamSize(byte[] read_data =null)
        {
            return CMD_LEN;
        }
    }
}
