/*
 * Reads a CINR map. The request is four zero bytes. The reply must be exactly 868 bytes: a result
 * code, three skipped bytes and 432 16-bit values, low byte first (4 + 432 x 2 = 868).
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetCinrmap2to28 : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 868;
        public int Result = -1;
        public int[] Cinr;
        protected const int CINR_NUM = 432;

        public HDPLCCmdGetCinrmap2to28(String mac,
            BuildInfo build_info
            )
            :
            base(VCID_IDX.GET_CINRMAP_2TO28, mac, build_info)
        {
        }


        public override byte[] PackWriteData()
        {
            byte[] write_data = new byte[4];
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
            idx += 3;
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

        /// <summary>
        /// Needs a successful UnpackReadData first, since Cinr is created there.
        /// </summary>
        public float GetCinr(int idx)
        {
            double cinr;
            if (Cinr[idx] != 0)
            {
                // Converts to decibels as -10 log10(value / 65535), so 65535 gives 0 and 6554
                // gives about 10.0. Zero would make the logarithm infinite, so it maps to a fixed
                // 50.
                cinr = -10 * Math.Log10((double)(Cinr[idx]) / 65535);
            }
            else
            {
                cinr = 50;
            }
            return (float)cinr;
        }

    }
}
