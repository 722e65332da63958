/*
 * Reads CE parameters. The request is four zero bytes. The reply, 12 to 15 bytes long, holds a
 * result code, a WERR flag, a flag byte that Expand splits into three 0/1 fields, a signed
 * threshold and four 16-bit values; any bytes past 12 are ignored. The command is valid only on E4
 * builds that are also multi-hop or match version Ver1046.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetCEPInfo : AbstractHDPLCCmd
    {
        public int Result = -1;
        /// <summary>
        /// These stay -1 until a reply is unpacked.
        /// </summary>
        public int CEFuncSet = -1;
        public int VariantIntervalSet = -1;
        public int WERRFuncSet = -1;
        public int CEFlgWerr = -1;
        public int AdjustThresh = -1;
        public int CEInterval = -1;
        public int TmAgingTime = -1;
        public int CERetryTrigger = -1;
        public int FCINRRetryTrigger = -1;

        protected const int CMD_LEN = 12;

        protected const byte BIT_CE_FUNC_SET = 1;
        protected const byte BIT_VARIANT_INTERVAL_SET = 2;
        protected const byte BIT_WERR_FUNC_SET = 4;

        //*
        //* コンストラクタ
        //*
        public HDPLCCmdGetCEPInfo(
    String mac, BuildInfo build_info)
        : base(VCID_IDX.GET_CEP_INFO, mac, build_info)
        {
            Result = -1;
        }


        //*
        //* 送信データを作成
        //*
        public override byte[]
        PackWriteData()
        {
            return new byte[CMD_LEN - 8];
        }


        //*
        //* 受信データを解析
        //*
        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || (read_data.Length < CMD_LEN) || (read_data.Length > CMD_LEN + 3))
            {
                return false;
            }

            int idx = 0;
            Result = ((int)read_data[idx++]);
            // Byte 1 is stored unchanged, and byte 2 is the flag byte passed to Expand.
            this.CEFlgWerr = ((int)read_data[idx++]);
            Expand(read_data[idx++]);
            // Read as a signed byte, so 0xFE gives -2.
            this.AdjustThresh = ((int)(sbyte)read_data[idx++]);
            // Bytes 4-11 are four unsigned 16-bit values in the byte order BitConverter uses on
            // the host; for example, 10 00 is 16 on a little-endian host.
            this.CEInterval = BitConverter.ToUInt16(read_data, idx);
            idx += 2;
            this.TmAgingTime = BitConverter.ToUInt16(read_data, idx);
            idx += 2;
            this.CERetryTrigger = BitConverter.ToUInt16(read_data, idx);
            idx += 2;
            this.FCINRRetryTrigger = BitConverter.ToUInt16(read_data, idx);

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
        //*
        //* ファームウェアバージョンが対応バージョンであるかの確認
        //*
        public override bool IsValidFirmVersion()
        {
            if (Build.IsE4()
                && (Build.IsMultiHop()
            || VersionInfo.IsVersionID(Build.FirmVer.GetVersionID(), VersionInfo.VERSIONID.Ver1046)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same rule, but the caller supplies the version ID instead of it being read from
        /// Build.FirmVer.
        /// </summary>
        public override bool IsValidFirmVersion(int versionID)
        {
            if (Build.IsE4()
                && (Build.IsMultiHop()
            || VersionInfo.IsVersionID(versionID, VersionInfo.VERSIONID.Ver1046)))
            {
                return true;
            }
            return false;
        }
        //*
        //* パラメータサイズを返却する
        //*
        public override int GetParamSize(byte[] read_data = null)
        {
            // Fixed at 12, the shortest reply accepted.
            return CMD_LEN;
        }

        /// <summary>
        /// Only bits 0-2 are read, and higher bits are ignored. Flag 0x05 sets CEFuncSet and
        /// WERRFuncSet to 1 and VariantIntervalSet to 0.
        /// </summary>
        protected void Expand(byte variant_ce_flag)
        {
            CEFuncSet = 0;
            if ((variant_ce_flag & BIT_CE_FUNC_SET) == BIT_CE_FUNC_SET)
            {
                CEFuncSet = 1;
            }

            VariantIntervalSet = 0;
            if ((variant_ce_flag & BIT_VARIANT_INTERVAL_SET) == BIT_VARIANT_INTERVAL_SET)
            {
                VariantIntervalSet = 1;
            }

            WERRFuncSet = 0;
            if ((variant_ce_flag & BIT_WERR_FUNC_SET) == BIT_WERR_FUNC_SET)
            {
                WERRFuncSet = 1;
            }
            return;
        }
    }
}
