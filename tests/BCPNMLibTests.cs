/*
 * Tests BCPNMLib's two routines. parseExec takes one text line of offset, length, type and value,
 * writes the value into a zeroed buffer and returns whether it accepted the line. CinrToPAM sorts
 * 200 equal CINR samples into the six PAM levels against a 12-entry threshold table, then picks
 * the FEC entry that carries the most bits and reports the counts, the FEC name and the bit rate.
 */
using System.Linq;
using GarviNia;
using Xunit;

namespace Tests
{
    public class BCPNMLibParseExecTests
    {
        /// <summary>
        /// The buffer starts all zero, so any byte the line does not write stays 0. The helper
        /// asserts parseExec's accept flag before returning the buffer.
        /// </summary>
        private static byte[] Write(string line, bool expected, int length = 8)
        {
            byte[] buffer = new byte[length];
            Assert.Equal(expected, BCPNMLib.parseExec(buffer, line));
            return buffer;
        }

        [Fact]
        public void WritesEachTypeAtItsOffset()
        {
            // text writes only as many characters as the length allows (3 of "ABCDEF" at offset
            // 2). pass pads the rest of its length with 0xFF. hex stores "12 34" reversed as 0x34
            // 0x12. byte stops after length tokens, so 0d is dropped. ip puts the four dotted
            // numbers at offsets 4 to 7.
            Assert.Equal(new byte[] { 0, 0, 0x41, 0x42, 0x43, 0, 0, 0 }, Write("0x2 : 3 : text : \"ABCDEF\"", true));
            Assert.Equal(new byte[] { 0x61, 0x62, 0xFF, 0xFF, 0, 0, 0, 0 }, Write("0x0 : 4 : pass : \"ab\"", true));
            Assert.Equal(new byte[] { 0x34, 0x12, 0, 0, 0, 0, 0, 0 }, Write("0x0 : 2 : hex : 12 34", true));
            Assert.Equal(new byte[] { 0, 0x0A, 0x0B, 0x0C, 0, 0, 0, 0 }, Write("0x1 : 3 : byte : 0a  0b 0c 0d", true));
            Assert.Equal(new byte[] { 0, 0, 0, 0, 127, 0, 0, 1 }, Write("0x4 : 4 : ip : 127.0.0.1", true));
        }

        [Fact]
        public void CommentLineWritesNothingAndTrailingCommentIsCut()
        {
            // A line starting with # is accepted but writes nothing. After a value, # cuts the
            // rest of the line, so only 7f is parsed.
            Assert.All(Write("# 0x0 : 1 : byte : ff", true), b => Assert.Equal(0, b));
            Assert.Equal(0x7F, Write("0x0 : 1 : byte : 7f # note", true)[0]);
        }

        [Fact]
        public void RefusesOffsetWithoutPrefixAndUnknownType()
        {
            // A refused line leaves the buffer untouched. Both an offset without 0x and an unknown
            // type such as word are refused.
            Assert.All(Write("10 : 1 : byte : 01", false), b => Assert.Equal(0, b));
            Assert.All(Write("0x0 : 1 : word : 01", false), b => Assert.Equal(0, b));
        }
    }

    public class BCPNMLibCinrToPAMTests
    {
        // Thresholds in quarter dB: 32/16/8/4/2/D2 PAM. The RS entries (0-7) need 25 dB for 16PAM,
        // the LDPC entries (8-11) only 20 dB.
        private static int[,] Thresholds()
        {
            int[,] thresh = new int[12, 6];
            for (int seg = 0; seg < 12; seg++)
            {
                // Columns are 32, 16, 8, 4, 2 and D2 PAM, in the order pamcount uses. For example,
                // 100 quarter dB is 25 dB and 80 is 20 dB.
                int[] row = { 120, seg < 8 ? 100 : 80, 60, 40, 20, 0 };
                for (int pam = 0; pam < 6; pam++)
                {
                    thresh[seg, pam] = row[pam];
                }
            }
            return thresh;
        }

        private static float[] Samples(float cinr) => Enumerable.Repeat(cinr, 200).ToArray();

        [Fact]
        public void ChoosesTheFecWithTheMostBits()
        {
            // 21 dB is 84 quarter dB: below the RS entries' 100 for 16PAM but above 60 for 8PAM,
            // so every sample lands in index 2.
            BCPNMLib.CinrToPAM(Samples(21.0f), false, (int)BCPNMLib.PAM_ENABLED_BIT.PAM_16, Thresholds(),
                out int[] pamcount, out string fecname, out float bitrate);

            // 200 samples of 8PAM (6 bits) = 1200 bits: RS is dropped below 1802, RS+7/8 keeps the most.
            Assert.Equal("RS+7/8", fecname);
            Assert.Equal(new[] { 0, 0, 200, 0, 0, 0 }, pamcount);
            // The expected rate is the chosen entry's bit total times its code-rate factor,
            // halved, then divided by 8.192.
            Assert.Equal(1200 * 0.82009804f / 2 / 8.192f, bitrate, 3);
        }

        [Fact]
        public void LdpcEntriesCountOnlyWhenEnabled()
        {
            // With LDPC enabled, 84 passes the LDPC entries' 80, so all 200 samples reach 16PAM
            // (index 1) at 8 bits each, 1600 bits.
            BCPNMLib.CinrToPAM(Samples(21.0f), true, (int)BCPNMLib.PAM_ENABLED_BIT.PAM_16, Thresholds(),
                out int[] pamcount, out string fecname, out float bitrate);

            Assert.Equal("LDPC(4/5)", fecname);
            Assert.Equal(new[] { 0, 200, 0, 0, 0, 0 }, pamcount);
            Assert.Equal(1600 * 0.8f / 2 / 8.192f, bitrate, 3);
        }

        [Fact]
        public void OnlyTheHighestEnabledPamBitCounts()
        {
            // 4PAM is the highest bit: 8PAM and 16PAM are not used although the samples reach them.
            int bits = (int)(BCPNMLib.PAM_ENABLED_BIT.PAM_4 | BCPNMLib.PAM_ENABLED_BIT.PAM_D2);
            // With 4PAM as the highest enabled level, the 84-quarter-dB samples pass 40 and all
            // fall into index 3.
            BCPNMLib.CinrToPAM(Samples(21.0f), false, bits, Thresholds(), out int[] pamcount, out _, out _);
            Assert.Equal(new[] { 0, 0, 0, 200, 0, 0 }, pamcount);

            // With 32PAM as the highest bit D2PAM is off: samples that only pass D2PAM count nowhere,
            // and with no bits at all the result falls back to RS.
            bits = (int)(BCPNMLib.PAM_ENABLED_BIT.PAM_32 | BCPNMLib.PAM_ENABLED_BIT.PAM_D2);
            // 1 dB is 4 quarter dB, under 2PAM's 20, and D2PAM is off, so no level takes the
            // samples.
            BCPNMLib.CinrToPAM(Samples(1.0f), false, bits, Thresholds(), out pamcount, out string fecname, out float bitrate);
            Assert.Equal(new int[6], pamcount);
            Assert.Equal("RS", fecname);
            Assert.Equal(0f, bitrate);
        }
    }
}
