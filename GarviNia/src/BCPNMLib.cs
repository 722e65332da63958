/*
 * Writes configuration values into a firmware image and picks a modulation and FEC setting from
 * CINR measurements. parseExec takes one config line with colon-separated fields: hex offset, byte
 * length, type and value. It converts the value to bytes by type and copies exactly that many
 * bytes into the buffer at the offset. CinrToPAM checks each CINR sample against a per-FEC,
 * per-PAM threshold table and totals the bits the enabled PAMs could carry. It scales each total
 * by the FEC load, keeps the FEC with the highest result, and returns that FEC's per-PAM counts,
 * name and bit rate.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;

namespace GarviNia
{
    public class BCPNMLib
    {
        /// <summary>
        /// ファームウェアバイナリファイルへ設定情報を書き込む
        /// </summary>
        /// <param name="buffer">書き込み対象バッファ</param>
        /// <param name="sconfig">1行あたりのフォーマット</param>
        public static bool parseExec(byte[] buffer, string sconfig)
        {
            // フォーマット : オフセットアドレス , バイト長 , 形式 , :  , 値
            // 30 : #から後ろはコメント
            int commentPos = sconfig.IndexOf("#");
            // A line whose first character is '#' is all comment and counts as success without
            // writing anything.
            if (commentPos == 0)
            {
                return true;
            }
            string subString = sconfig;
            // Text after a '#' is dropped before splitting, so the four fields are read only from
            // the part before it.
            if (commentPos > 0)
            {
                // コメント分切り落とし
                subString = sconfig.Substring(0, commentPos);
            }
            string[] keyvalues = subString.Split(':');

            // Command部分取り出し
            string sAddr = keyvalues[0].Replace(" ", "");
            // The offset must start with "0x"; otherwise the line is rejected with false and the
            // buffer is untouched.
            if (!sAddr.StartsWith("0x", StringComparison.Ordinal))
            {
                return false;
            }
            // For example, "0x1A0" gives offset 416.
            int addr = Convert.ToInt32(sAddr.Substring(2), 16);

            // Value部分
            int size = Convert.ToInt32(keyvalues[1].Replace(" ", ""));
            int posstart, posend;
            string value = keyvalues[3];

            // newvalue starts zero-filled at the declared size, so shorter values are padded with
            // zero bytes.
            byte[] newvalue = new byte[size];
            byte[] tmpvalue = null;
            int copyLength = 0;
            string sType = keyvalues[2].Replace(" ", "").ToLower();

            switch (sType)
            {
                case "text":
                    // Only the text between the first two double quotes is used, cut to size; for
                    // example "ABC" with size 5 gives 41 42 43 00 00.
                    posstart = value.IndexOf("\"") + 1;
                    posend = value.IndexOf("\"", posstart);
                    tmpvalue = Encoding.ASCII.GetBytes(value.Substring(posstart, posend - posstart));
                    copyLength = (tmpvalue.Length > size) ? (size) : (tmpvalue.Length);
                    Array.Copy(tmpvalue, newvalue, copyLength);
                    break;
                case "pass":
                    // Unlike text, unused bytes here are 0xFF, so empty quotes leave the whole
                    // field as 0xFF.
                    newvalue = Enumerable.Repeat((byte)0xFF, size).ToArray();
                    posstart = value.IndexOf("\"") + 1;
                    posend = value.IndexOf("\"", posstart);
                    if (posend - posstart > 0)
                    {
                        tmpvalue = Encoding.ASCII.GetBytes(value.Substring(posstart, posend - posstart));
                        copyLength = (tmpvalue.Length > size) ? (size) : (tmpvalue.Length);
                        Array.Copy(tmpvalue, newvalue, copyLength);
                        byte[] SIDkey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                        // SIDkey is indexed by position, so a size above 16 throws
                        // IndexOutOfRangeException.
                        for (int i = 0; i < size; i++)
                        {
                            newvalue[i] = (byte)(newvalue[i] ^ SIDkey[i]);
                        }
                    }
                    break;
                case "hex":
                    // Hex digit pairs are read left to right but stored from the last byte
                    // backwards; for example "1234" with size 2 gives 34 12.
                    string hextext = value.Replace(" ", "");
                    for (int i = 0; i < size; i++)
                    {
                        string subhex = hextext.Substring(2 * i, 2);
                        newvalue[size - i - 1] = (byte)Convert.ToInt32(subhex, 16);
                        // Stops after the last full pair, so a short value fills only the top
                        // bytes and the lower ones stay zero.
                        if ((2 * i + 2) >= hextext.Length )
                        {
                            break;
                        }
                    }
                    break;
                case "byte":
                    // Space-separated hex tokens are written in order; empty tokens from repeated
                    // spaces are skipped, and writing stops once size bytes are filled.
                    string[] tmpvalues = value.Trim().Split(' ');
                    int offsetBegin = 0;
                    for (int i = 0; i < tmpvalues.Length; i++)
                    {
                        if (tmpvalues[i] != "")
                        {
                            newvalue[offsetBegin++] = (byte)Convert.ToInt32(tmpvalues[i], 16);
                            if (offsetBegin >= size)
                            {
                                break;
                            }
                        }
                    }
                    break;
                case "ip":
                    // GetAddressBytes returns the address in network byte order and replaces
                    // newvalue with its own array.
                    newvalue = System.Net.IPAddress.Parse(value.Replace(" ", "")).GetAddressBytes();
                    break;
                // An unknown type returns false before anything is written.
                default:
                    return false;
            }
            // Exactly size bytes go to the buffer, whatever length the converted value had.
            Array.Copy(newvalue, 0, buffer, addr, size);
            return true;
        }

        /// <summary>
        /// CinrToPAM looks only at the highest set bit of the mask it is given.
        /// </summary>
        [Flags]
        public enum PAM_ENABLED_BIT
        {
            PAM_32 = 0x20,
            PAM_16 = 0x10,
            PAM_8 = 0x8,
            PAM_4 = 0x4,
            PAM_2 = 0x2,
            PAM_D2 = 0x1,
        }

        /// <summary>
        /// Bits carried per sample for each PAM, in the same order as pamname.
        /// </summary>
        private static int[] PamBAassignBit = { 10, 8, 6, 4, 2, 1 };
        /// <summary>
        /// Parallel to FECbitLoad; the last four entries are the LDPC modes.
        /// </summary>
        private static string[] FECName = { "RS", "RS+1/2", "RS+2/3", "RS+3/4", "RS+4/5", "RS+5/6", "RS+6/7", "RS+7/8", "LDPC(1/2)", "LDPC(2/3)", "LDPC(3/4)", "LDPC(4/5)" };
        private static float[] FECbitLoad = { 255.0f / 255.0f, 0.46862745f, 0.6248366f, 0.7029412f, 0.7498039f, 0.78104573f, 0.80336136f, 0.82009804f, 0.5f, 0.6666667f, 0.75f, 0.8f };

        private static string[] pamname = { "32PAM", "16PAM", "8PAM", "4PAM", "2PAM", "D2PAM" };

        /// <summary>
        /// CINRテーブルの平均値をもとにPAMに応じた送信量を求める
        /// </summary>
        /// <param name="cinr">CINRテーブルの平均値</param>
        /// <param name="LDPCenabled">LDPCを対象とするかどうか</param>
        /// <param name="PAMenableBit">対象とするPAM</param>
        /// <param name="thresh">閾値テーブル</param>
        public static void CinrToPAM(float[] cinr, bool LDPCenabled, int PAMenableBit, int [,]thresh, out int[] pamcount, out string fecname, out float bitrate)
        {
            // thresh must have at least 12 rows and 6 columns, matching FECName and pamname.
            int fecnum = FECName.Length;

            // The highest enabled PAM selects a fixed group of PAMs: 32PAM enables 32PAM down to
            // 2PAM, and every lower choice enables itself down to D2PAM.
            bool[] pamflag = new bool[] { false, false, false, false, false, false };
            if ((PAMenableBit & (int)PAM_ENABLED_BIT.PAM_32) != 0)
            {
                pamflag[0] = pamflag[1] = pamflag[2] = pamflag[3] = pamflag[4] = true;
            }
            else if ((PAMenableBit & (int)PAM_ENABLED_BIT.PAM_16) != 0)
            {
                pamflag[1] = pamflag[2] = pamflag[3] = pamflag[4] = pamflag[5] = true;
            }
            else if ((PAMenableBit & (int)PAM_ENABLED_BIT.PAM_8) != 0)
            {
                pamflag[2] = pamflag[3] = pamflag[4] = pamflag[5] = true;
            }
            else if ((PAMenableBit & (int)PAM_ENABLED_BIT.PAM_4) != 0)
            {
                pamflag[3] = pamflag[4] = pamflag[5] = true;
            }
            else if ((PAMenableBit & (int)PAM_ENABLED_BIT.PAM_2) != 0)
            {
                pamflag[4] = pamflag[5] = true;
            }
            else if ((PAMenableBit & (int)PAM_ENABLED_BIT.PAM_D2) != 0)
            {
                pamflag[5] = true;
            }
            // Thresholds are stored in quarter units; for example, 40 becomes 10.0.
            float[][] CINR_Threshold_TAB = new float[fecnum][];
            for (int segid = 0; segid < fecnum; segid++)
            {
                CINR_Threshold_TAB[segid] = new float[pamname.Length];
                for (int pamid = 0; pamid < pamname.Length; pamid++)
                {
                    CINR_Threshold_TAB[segid][pamid] = (float)(thresh[segid, pamid] * 0.25);
                }
            }


            float[] CINR_assignBits = new float[fecnum];
            float[] ori_CINR_assignBits = new float[fecnum];
            int[][] CINR_PAM_Counts = new int[fecnum][];

            // Without LDPC, only the first eight FEC entries are evaluated.
            if (LDPCenabled == false)
            {
                fecnum -= 4;
            }
            for (int segcnt = 0; segcnt < fecnum; segcnt++)
            {
                CINR_assignBits[segcnt] = 0;
                CINR_PAM_Counts[segcnt] = new int[CINR_Threshold_TAB[segcnt].Length];
                for (int pamcnt = 0; pamcnt < CINR_Threshold_TAB[segcnt].Length; pamcnt++)
                {
                    CINR_PAM_Counts[segcnt][pamcnt] = 0;
                }
                // Each sample is tried against the enabled PAMs from highest to lowest, and the
                // first threshold it exceeds wins. For example, if the 16PAM threshold is 10 and
                // the 8PAM threshold is 8, a sample of 9.0 adds 6 bits and one 8PAM count. A
                // sample that passes no threshold adds nothing.
                for (int samplecnt = 0; samplecnt < cinr.Length; samplecnt++)
                {
                    for (int pamcnt = 0; pamcnt < CINR_Threshold_TAB[segcnt].Length; pamcnt++)
                    {
                        if (pamflag[pamcnt] == false)
                        {
                            continue;

                        }
                        // 32PAM is only considered for the first FEC entry, plain RS.
                        if (pamcnt == 0&&segcnt!=0)
                        {
                            continue;

                        }
                        if ((float)cinr[samplecnt] > CINR_Threshold_TAB[segcnt][pamcnt])
                        {
                            CINR_assignBits[segcnt] += (float)PamBAassignBit[pamcnt];
                            CINR_PAM_Counts[segcnt][pamcnt]++;
                            break;
                        }
                    }
                }
            }

            // FEC補正
            for (int segcnt = 0; segcnt < fecnum; segcnt++)
            {
                CINR_assignBits[segcnt] *= FECbitLoad[segcnt];
                // The scaled totals are kept before the limits below are applied, so RS can still
                // use its value after being zeroed.
                ori_CINR_assignBits[segcnt] = CINR_assignBits[segcnt];
            }
            // The RS total is discarded below 1802, RS+n/m totals are discarded at 1842 or more,
            // and LDPC totals are left as they are.
            for (int segcnt = 0; segcnt < fecnum; segcnt++)
            {
                if (segcnt == 0)
                {
                    if (CINR_assignBits[segcnt] < 1802.0)
                    {
                        CINR_assignBits[segcnt] = 0;
                    }
                }
                else if ((segcnt > 0) && (segcnt < 8))
                {
                    if (CINR_assignBits[segcnt] >= 1842.0)
                    {
                        CINR_assignBits[segcnt] = 0;
                    }
                }
                else
                {
                    break;
                }
            }

            // 最大の送信ビット数を検出
            float MaxassignBits = 0;
            int MaxsegID = 0;
            // The strict comparison keeps the earliest FEC when two totals tie.
            for (int segcnt = 0; segcnt < fecnum; segcnt++)
            {
                if (CINR_assignBits[segcnt] > MaxassignBits)
                {
                    MaxassignBits = CINR_assignBits[segcnt];
                    MaxsegID = segcnt;
                }
            }

            // 全部ゼロならRSに
            if (MaxassignBits == 0)
            {
                // When every total is zero, RS is reported.
                MaxsegID = 0;
            }

            // RSなら補正
            if(MaxsegID==0)
            {
                // RS is rated from its saved total times 239/255, so 2040 becomes 1912.
                MaxassignBits = ori_CINR_assignBits[0] * 239.0f / 255.0f;
            }

            fecname = FECName[MaxsegID];
            // The reported counts come from the chosen FEC's row.
            pamcount = new int[PamBAassignBit.Length];
            for (int pamcnt = 0; pamcnt < PamBAassignBit.Length; pamcnt++)
            {
                pamcount[pamcnt] = CINR_PAM_Counts[MaxsegID][pamcnt];
            }
            // For example, 1912 bits gives 1912 / 2 / 8.192, about 116.7.
            bitrate = (float)((float)MaxassignBits / 2.0 / 8.192);

        }
    }
}
