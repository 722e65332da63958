/*
 * Fetches the list of MAC addresses seen at the Ethernet end of the device. The reply must be
 * exactly 388 bytes: a result byte and three skipped bytes, then six-byte MAC slots read in order
 * until an all-zero slot.
 */
using GarviNia;
using hdplcmnt;
using System;
using System.Collections.Generic;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetEthlinkedPLC : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 388;

        // 応答内容のMAC分サイズ
        protected const int MAC_LEN = 6;

        // 取得値
        public int Result = -1;         // 処理結果
        public List<string> MacList;    // Ethernet先端から取得したMACリスト

        public HDPLCCmdGetEthlinkedPLC(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_ETHLINKED_PLC, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            // 固定で全て0
            return new byte[4];
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if ((read_data == null)|| (read_data.Length != CMD_LEN))
            {
                return false;
            }

            int w_work_len = 0;
            string w_mac;
            Result = read_data[w_work_len++];
            w_work_len = w_work_len + 3;
            MacList = new List<string>();
            // Slots are read while a full 6 bytes remain; (388 - 4) / 6 = 64 slots fit exactly.
            while (w_work_len + MAC_LEN <= read_data.Length)
            {
                w_mac = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}"
                        , read_data[w_work_len++]
                        , read_data[w_work_len++]
                        , read_data[w_work_len++]
                        , read_data[w_work_len++]
                        , read_data[w_work_len++]
                        , read_data[w_work_len++]);

                // An all-zero MAC ends the list and later slots are not read, so MacList can end
                // up empty.
                if (w_mac == "00:00:00:00:00:00")
                {
                    // 00:00:00:00:00:00 以降はnull
                    break;
                }
                MacList.Add(w_mac);
            }

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            // 本コマンドはCONNECTのみ対応
            return Build.IsE4();
        }

        public override int GetParamSize(byte[] read_data = null)
        {
            // 固定の応答長
            return CMD_LEN;
        }
    }
}
