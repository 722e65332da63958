/*
 * Reads the MAC filter mode and registered addresses from flash. The reply must be exactly 252
 * bytes: a result byte, a skipped byte, the mode byte and another skipped byte. Then come 31
 * entries of 8 bytes each (4 + 31*8 = 252): a registration flag, a spare byte and a 6-byte MAC.
 */
using System;
using System.Collections.Generic;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashMacFilter : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 252;

        // 設定値
        // なし

        // 取得値
        public int Result = -1;             // 処理結果
        /// <summary>
        /// Bit masks for reading MacFilterMode: bit 0 set means the function is disabled, and bits
        /// 1 and 2 both set select exclusion of the listed addresses.
        /// </summary>
        [Flags]
        public enum MACFILTER
        {
            FUNC_FLAG_MASK              = 0x0001, // 機能フラグ
            FUNC_FLAG_ENABLE            = 0x0000, // 機能フラグ：有効
            FUNC_FLAG_DISABLE           = 0x0001, // 機能フラグ：無効
            MODE_FILTERINGMODET_MASK    = 0x0006, // アドレスフィルタフラグ
            MODE_FILTERINGMODET_INVERSE = 0x0006, // アドレスフィルタフラグ：除外するMACアドレス
        }
        public int MacFilterMode = -1;
        /// <summary>
        /// Created once with the instance and not cleared in UnpackReadData, so a second unpack on
        /// the same instance appends to it.
        /// </summary>
        public List<string> MacFilterAddr = new List<string>();

        public HDPLCCmdGetFlashMacFilter(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_MAC_FILT, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            // 固定で全て0
            return new byte[4];
        }

        public override bool UnpackReadData(byte[] read_data)
        {

            if(read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;

            // 処理結果
            Result = read_data[idx++];
            idx = idx + 1;

            MacFilterMode = read_data[idx++];

            idx = idx + 1;

            //MACフィルター
            // MACアドレスが FF:FF:FF:FF:FF:FF の時点で読み込みを止める
            string w_mac;
            for (int i = 0; i < 31; i++)
            {
                //Mac登録状態フラグ, 予備低
                idx = idx + 2;
                // Only entries whose flag byte is 1 are formatted; the others are stepped over at
                // the same 8-byte stride.
                if (read_data[idx - 2] == 1)
                {
                    w_mac = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx], read_data[idx + 1], read_data[idx + 2]
                         , read_data[idx + 3], read_data[idx + 4], read_data[idx + 5]);
                    // An all-FF address among the flagged entries ends the scan without being
                    // added.
                    if(w_mac == "FF:FF:FF:FF:FF:FF")
                    {
                        break;
                    }
                    MacFilterAddr.Add(w_mac);
                }
                idx = idx + 6;
            }

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsMacFilter();
        }

        public override int GetParamSize(byte[] read_data = null)
        {
            // 固定の応答長
            return CMD_LEN;
        }
    }
}
