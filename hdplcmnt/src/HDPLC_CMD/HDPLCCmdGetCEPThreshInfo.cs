/*
 * Reads CE threshold values into a 12 by 6 table. The request is four zero bytes (76 - 72). The
 * reply must be exactly 76 bytes: a result code in byte 0, three skipped bytes, then 72 unsigned
 * bytes. Firmware support follows the same rule as the CE information command: E4, and either
 * multi-hop or Ver1046.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetCEPThreshInfo : AbstractHDPLCCmd
    {
        public int Result = -1;
        public Int32[,] Thresh;
        protected const int CMD_LEN = 76;


        //*
        //* コンストラクタ
        //*
        public HDPLCCmdGetCEPThreshInfo(
    String mac, BuildInfo build_info)
        : base(VCID_IDX.GET_CEP_THRESH_INFO, mac, build_info)
        {
        }


        //*
        //* 送信データを作成
        //*
        public override byte[]
        PackWriteData()
        {
            return new byte[CMD_LEN - 72];
        }


        //*
        //* 受信データを解析
        //*
        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || (read_data.Length != CMD_LEN))
            {
                return false;
            }

            int idx = 0;
            Result = ((int)read_data[idx++]);
            idx += 3;
            // A new table is made for each reply and filled row by row, so Thresh[i, j] comes from
            // byte 4 + 6i + j; for example, Thresh[2, 3] comes from byte 19.
            this.Thresh = new Int32[12, 6];

            for (int i = 0; i < 12; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                   this.Thresh[i, j] = ((int)read_data[idx++]);
                }
            }

            return true;
        }

        //*
        //* Result の値を返却
        //*
        public override int GetResult()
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
        /// Same check with a caller-supplied version ID.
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
            // Fixed at 76, the only reply length accepted.
            return CMD_LEN;
        }
    }
}
