/*
 * Reads the CINR map toward a target MAC, together with an AGC byte. The 8-byte request carries
 * the converted target MAC in bytes 0-5. The exactly 868-byte reply has the result code in byte 0,
 * the raw AGC in byte 1, two skipped bytes, then 432 16-bit values, low byte first. Only builds
 * passing Build.IsVer2_100b() accept the command.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetCinrmapExt : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 868;
        public int Result = -1;
        public int[] Cinr;
        public int AgcResult;
        protected const int CINR_NUM = 432;
        String TargetMac = "";

        public HDPLCCmdGetCinrmapExt(String mac,
            BuildInfo build_info,
            String targetMac
            )
            :
            base(VCID_IDX.GET_CINRMAP_EXT, mac, build_info)
        {
            TargetMac = targetMac;
        }


        public override byte[] PackWriteData()
        {
            byte[] write_deta = Utility.Str2Byte(this.TargetMac, ":", 16, 6);
            byte[] write_data = new byte[8];
            // Only the first six converted bytes are copied; bytes 6-7 stay zero.
            for (int i = 0; i < 6; i++)
            {
                write_data[i] = write_deta[i];
            }
            return write_data;
        }


        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || (read_data.Length != CMD_LEN))
            {
                return false;
            }
            int idx = 0;
            Result = ((int)read_data[idx++]);
            this.AgcResult = ((int)read_data[idx++]);
            idx += 2;
            this.Cinr = new int[CINR_NUM];
            for (int i = 0; i < CINR_NUM; i++)
            {
                this.Cinr[i] = ((int)read_data[idx++]);
                this.Cinr[i] += ((int)read_data[idx++]) * 256;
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

        public float GetCinr(int idx)
        {
            double cinr;
            if (Cinr[idx] != 0)
            {
                // Same decibel conversion as the other CINR map command, with 0 mapping to 50.
                cinr = -10 * Math.Log10((double)(Cinr[idx]) / 65535);
            }
            else
            {
                cinr = 50;
            }
            return (float)cinr;
        }

        public int GetAGC()
        {
            // AgcResult starts at 0, not -1, so before any reply this gives -27. Raw 50 gives 23,
            // and raw 120 gives 93, capped at 64. The reference here is always 27, whatever the
            // build.
            int agc = this.AgcResult;
            if (agc < 0)
            {
                agc = 0;
            }
            // 感度基準値27を引いてAGCに変換
            agc -= 27;
            if (agc > 64)
            {
                agc = 64;
            }

            return agc;
        }
        public override bool IsValidFirmVersion()
        {
            return Build.IsVer2_100b();
        }
    }
}
