/*
 * Converts a serial baud rate into a silent-character length through parallel tables: the rate's
 * position in the BCP1 or BCP2 rate table is used as the index into SilentCharLen. The BCP1 table
 * is chosen only for Define.MIXED_BCP.BCP1, and every other value uses the longer BCP2 table.
 * Failed lookups in Baud2SilentCharLen and GetSilentCharLen return -1.
 */
using HDPLC_MANAGER;
using SQLITE_ACCESS;

namespace hdplcmnt
{
    public class SilentChar
    {
        /// <summary>
        /// ボーレートからサイレントタイムを返す
        /// </summary>
        public static int Baud2SilentCharLen(int baud_rate, Define.MIXED_BCP mixedBCP)
        {
            // Example: 9600 sits at index 4 in both rate tables, so the result is
            // SilentCharLen[4], which is 5. A rate listed only for BCP2, such as 6000000, returns
            // -1 under BCP1.
            int idx = GetBaudRateIdx(baud_rate, mixedBCP);
            if (idx == -1)
            {
                return -1;
            }

            int silent_char_len = GetSilentCharLen(idx);
            if (silent_char_len == -1)
            {
                return -1;
            }

            return silent_char_len;
        }

        public static int GetSilentCharLen(int idx)
        {
            // Any index outside SilentCharLen returns -1 instead of throwing.
            if (idx < 0 || idx >= SilentCharLen.Length)
            {
                return -1;
            }

            return SilentCharLen[idx];
        }

        /// <summary>
        /// ボーレートを返す
        /// </summary>
        public static int GetBaudRate(int baud_rate_index, Define.MIXED_BCP mixedBCP)
        {
            int[] baudrate_table;
            if (mixedBCP == Define.MIXED_BCP.BCP1)
            {
                baudrate_table = BaudRate_BCP1;
            }
            else
            {
                baudrate_table = BaudRate_BCP2;
            }

            // Out-of-range indexes return 1 rather than -1; BCP1 accepts 0 to 15 and BCP2 accepts
            // 0 to 19.
            if (baud_rate_index < 0 || baud_rate_index >= baudrate_table.Length)
            {
                return 1;
            }

            return baudrate_table[baud_rate_index];
        }

        /// <summary>
        /// ボーレートからインデックスを返す
        /// </summary>
        protected static int GetBaudRateIdx(int baud_rate, Define.MIXED_BCP mixedBCP)
        {
            int[] baudrate_table;
            if (mixedBCP == Define.MIXED_BCP.BCP1)
            {
                baudrate_table = BaudRate_BCP1;
            }
            else
            {
                baudrate_table = BaudRate_BCP2;
            }

            // Linear search for an exact match. The first matching position is returned, and rates
            // not in the table give -1.
            for (int i = 0; i < baudrate_table.Length; ++i)
            {
                if (baudrate_table[i] == baud_rate)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Sixteen rates, each at the same position it holds in BaudRate_BCP2.
        /// </summary>
        protected static int[] BaudRate_BCP1 = {
                                               1200 , 2400 , 4800 , 7200 , 9600 , 14400 , 19200 , 38400 , 57600 , 115200 , 230400, 333333, 666666, 1000000, 2000000, 4000000
                                               };


        /// <summary>
        /// The first 16 entries equal BaudRate_BCP1 in the same order, so an index means the same
        /// rate under either table.
        /// </summary>
        protected static int[] BaudRate_BCP2 = {
                                               1200 , 2400 , 4800 , 7200 , 9600 , 14400 , 19200 , 38400 , 57600 , 115200 , 230400, 333333,
                                               666666, 1000000, 2000000, 4000000, 6000000, 8000000, 10000000, 12000000
                                               };

        /// <summary>
        /// Entry i belongs to the rate at position i of the rate tables; its 20 entries match
        /// BaudRate_BCP2's length, so every BCP2 index has a value.
        /// </summary>
        protected static int[] SilentCharLen = {
                                               1 , // 1/60s
                                               2 , // 1/30s
                                               3 , // 1/20s
                                               4 , // 1/15s
                                               5 , // 1/12s
                                               8 , // 1/8s
                                               10 , // 1/6s
                                               20 , // 1/3s
                                               29 , // 0.5s
                                               58 , // 1s
                                               116 , // 2s
                                               167 , // 3s
                                               334 , // 6s
                                               500 , // 10s
                                               1000 , // 20s
                                               2000 , // 40s
                                               3000 , // 60s
                                               4000 , // 80s
                                               5000 , // 100s
                                               6000   // 120s
                                               };

    };
}
