/*
 * Reads the device's build features. The request is four zero bytes. The reply, 12 to 516 bytes
 * long, has a result code in byte 0 and, from byte 6 on, pairs of a tag byte and a value byte.
 * UnpackReadData first resets every field, then walks the pairs and stores each known tag's value
 * in its field, skipping unknown tags. MacFilterFunction has no tag of its own and is derived from
 * the BCP version.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetBuildInfo : AbstractHDPLCCmd
    {
        public int Result = -1;
        public int OS = -1;
        public int MultihopFunction = -1;
        public int SerialBridgeFunction = -1;
        public int E4Function = -1;
        public int IPstackFunction = -1;
        public int QuickStartupFunction = -1;
        public int MhpEasyFunction = -1;
        public int InstructionSet;   //instructionSetは上位2bitをインストラクションセットのフラグに使用
        public int VLanFunction = -1;
        public int SSLFunction = -1;
        public int SignatureFunction = -1;
        public int MacFilterFunction = -1;
        public int CMSRversion = -1;
        /// <summary>
        /// Starts at 1 rather than -1, the same value the parser assumes when no BCP version tag is
        /// present.
        /// </summary>
        public int BCPversion = 1;

        protected const int CMD_LEN_LOW = 12;//機能表示
        protected const int CMD_LEN_MAX = 516;//機能表示初版＋拡張可能領域付き
        /// <summary>
        /// Byte offset of the first tag; bytes 1-5 are not read.
        /// </summary>
        protected const int CMD_PARAM_TOP = 6;

        protected const int PARAM_OS = 1;
        protected const int PARAM_MULTI_HOP = 2;
        protected const int PARAM_SERIAL_BRIDGE = 3;
        protected const int PARAM_E4 = 4;
        protected const int PARAM_IPSTACK = 5;
        protected const int PARAM_QUICKSTARTUP = 6;
        protected const int PARAM_MHPEASY = 7;
        protected const int INSTRUCTIONSET = 8;
        protected const int PARAM_VLAN = 9;
        protected const int PARAM_SSL = 10;
        protected const int PARAM_SIGNATURE = 11;
        protected const int PARAM_BCPVERSION = 12;
        protected const int PARAM_CMSRVERSION = 13;

        //*
        //* コンストラクタ
        //*
        public HDPLCCmdGetBuildInfo(
    String mac, BuildInfo build_info)
                : base(VCID_IDX.GET_BUILD_INFO, mac, build_info)
        {
        }


        //*
        //* 送信データを作成
        //*
        public override byte[] PackWriteData()
        {
            // 12 - 8 gives a 4-byte request.
            return (new byte[CMD_LEN_LOW - 8]);
        }


        //*
        //* 受信データを解析
        //*
        public override bool UnpackReadData(byte[] read_data)
        {
            // The reset happens before the length check, so even a rejected reply clears earlier
            // values. A tag missing from the reply leaves its field at this default: -1 for most
            // fields, 0 for InstructionSet, and 1 for CMSRversion and BCPversion. This differs
            // from the -1 that CMSRversion starts with.
            Result = -1;
            OS = -1;
            MultihopFunction = -1;
            SerialBridgeFunction = -1;
            E4Function = -1;
            IPstackFunction = -1;
            QuickStartupFunction = -1;
            MhpEasyFunction = -1;
            InstructionSet = 0;
            VLanFunction = -1;
            SSLFunction = -1;
            SignatureFunction = -1;
            MacFilterFunction = -1;
            CMSRversion = 1;
            BCPversion = 1;
            if (read_data == null || (read_data.Length < CMD_LEN_LOW) 
                || (read_data.Length > CMD_LEN_MAX))
            {
                return false;
            }

            int idx = 0;
            int offset;
            Result = ((int)read_data[idx++]);

            // Each step consumes one tag and its value. Bytes 02 01 0C 02 at offset 6 set
            // MultihopFunction to 1 and BCPversion to 2, which also sets MacFilterFunction to 1.
            for (offset = CMD_PARAM_TOP; offset < read_data.Length; offset+=2)
            {
                // A repeated tag overwrites the earlier value; tag 0 and unknown tags are skipped.
                switch (read_data[offset])
                {
                    case PARAM_OS:
                        OS = read_data[offset + 1];
                        break;

                    case PARAM_MULTI_HOP:
                        MultihopFunction = read_data[offset + 1];
                        break;

                    case PARAM_SERIAL_BRIDGE:
                        SerialBridgeFunction = read_data[offset + 1];
                        break;

                    case PARAM_E4:
                        E4Function = read_data[offset + 1];
                        break;

                    case PARAM_IPSTACK:
                        IPstackFunction = read_data[offset + 1];
                        break;

                    case PARAM_QUICKSTARTUP:
                        QuickStartupFunction = read_data[offset + 1];
                        break;

                    case PARAM_MHPEASY:
                        MhpEasyFunction = read_data[offset + 1];
                        break;

                    case INSTRUCTIONSET:// インストラクションセットのサポート項目
                        InstructionSet = read_data[offset + 1];
                        break;
                    case PARAM_VLAN:
                        VLanFunction = read_data[offset + 1];
                        break;
                    case PARAM_SSL:
                        SSLFunction = read_data[offset + 1];
                        break;
                    case PARAM_SIGNATURE:
                        SignatureFunction = read_data[offset + 1];
                        break;

                    case PARAM_BCPVERSION:
                        BCPversion = read_data[offset + 1];
                        // MacFilterFunction is set only here. A BCP version of 2 or more sets it
                        // to 1, and if no such tag appears it stays -1.
                        if (BCPversion >= 2)
                        {
                            MacFilterFunction = 1;
                        }
                        break;

                    case PARAM_CMSRVERSION:
                        CMSRversion = read_data[offset + 1];
                        break;
                    default:
                        break;
                }
            }
            return true;
        }


        //*
        //* Result の値を返却
        //*
        public override int
        GetResult()
        {
            return Result;
        }

        /// <summary>
        /// Accepted for any firmware version.
        /// </summary>
        public override bool IsValidFirmVersion()
        {
            return true;
        }
    }
}
