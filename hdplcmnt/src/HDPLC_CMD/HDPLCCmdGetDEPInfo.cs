/*
 * Sends a four-byte all-zero request and unpacks a reply of 16 to 19 bytes: a result byte, three
 * one-byte retry counts and three 32-bit times. The command is available only on E4 builds that
 * are also multi-hop or match Ver1046. The overload tests the version ID it is given in place of
 * the build's own.
 */
using GarviNia;
using hdplcmnt;
using System;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetDEPInfo : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 16;

        // 設定値
        // なし

        // 取得値
        public int Result = -1;           // 処理結果
        public int CtrlRetry = -1;        // 制御コマンドのリトライ回数
        public int DataRetry = -1;        // データコマンドのリトライ回数
        public int DofRetry = -1;         // Dofのリトライ回数
        public uint CtrlLifetime = 0;     // 制御コマンドの寿命Time
        public uint DataLifetime = 0;     // データコマンドの寿命Time
        public uint DataKeeptime = 0;     // データコマンドのフラグ保持Time

        public HDPLCCmdGetDEPInfo(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_DEP_INFO, mac, build_info)
        {
            Result = -1;
        }

        public override byte[] PackWriteData()
        {
            // 固定で全て0
            return new byte[4];
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // Up to three trailing bytes beyond the 16 are accepted and ignored.
            if (read_data == null || ((read_data.Length < CMD_LEN)||(read_data.Length>CMD_LEN+3)))
            {
                return false;
            }
            int w_work_len;

            w_work_len = 0;
            // The first byte is the result, with no echoed command bytes; the retry counts follow
            // at offsets 1 to 3.
            Result = read_data[w_work_len++];
            CtrlRetry = read_data[w_work_len++];
            DataRetry = read_data[w_work_len++];
            DofRetry = read_data[w_work_len++];
            // The times at offsets 4, 8 and 12 are read with BitConverter, which uses the host's
            // byte order.
            CtrlLifetime = BitConverter.ToUInt32(read_data, w_work_len);
            w_work_len += 4;
            DataLifetime = BitConverter.ToUInt32(read_data, w_work_len);
            w_work_len += 4;
            DataKeeptime = BitConverter.ToUInt32(read_data, w_work_len);
            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsE4() &&
                (Build.IsMultiHop() ||
                 hdplcmnt.VersionInfo.IsVersionID(
                     Build.FirmVer.GetVersionID(),
                     hdplcmnt.VersionInfo.VERSIONID.Ver1046));
        }
        public override bool IsValidFirmVersion(int versionID)
        {
            return Build.IsE4() &&
                (Build.IsMultiHop() ||
                 hdplcmnt.VersionInfo.IsVersionID(
                     versionID,
                     hdplcmnt.VersionInfo.VERSIONID.Ver1046));
        }

        /// <summary>
        /// Always 16, whatever read_data holds.
        /// </summary>
        public override int GetParamSize(byte[] read_data = null)
        {
            return CMD_LEN;
        }
    }
}
