/*
 * Reads a MAC address list and filter mode stored in flash. The 1032-byte reply holds a result
 * byte, three skipped bytes, a 16-bit little-endian entry count, a function byte and a filter-mode
 * byte. Entries of 8 bytes follow: a registration flag, a spare byte and a 6-byte MAC that
 * Utility.ByteToMac turns into text.
 */
using System.Collections.Generic;
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashAfc : AbstractHDPLCCmd
    {
        // 応答長
        protected const int CMD_LEN = 1032;

        // 設定値
        // なし

        // 取得値
        public int Result = -1;         // 処理結果
        public List<string> MacAddressList;   // BAXを透過させるEthernet端末のMACアドレスリスト
        public int MacFiltering = -1;

        public HDPLCCmdGetFlashAfc(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_FLASH_AFC, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            // 固定で全て0
            return new byte[4];
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            // A new list is made on each call, and it stays empty when the count check below
            // fails.
            MacAddressList = new List<string>();
            {
                int w_work_len = 0;

                int cmd_read_len;
                Result = read_data[w_work_len++];
                w_work_len = w_work_len + 3;


                {
                    cmd_read_len = read_data[w_work_len++];
                    cmd_read_len += read_data[w_work_len++] << 8;

                    byte byFunc = read_data[w_work_len++];
                    byte macFilterMode = read_data[w_work_len++];

                    // MacFiltering is 2 or 3 only when the function byte is 1 and the mode byte is
                    // 2 or 3; every other combination gives 0.
                    if(byFunc != 0x01)
                    {
                        MacFiltering = 0;
                    }
                    //アドレスフィルターフラグ
                    else if (macFilterMode == 2 || macFilterMode == 3)
                    {
                        MacFiltering = macFilterMode;
                    }
                    else
                    {
                        // MACフィルタが設定されていない
                        MacFiltering = 0;
                    }

                    // The count, taken at six bytes per entry, is compared with the bytes left
                    // after the 8-byte header (1024 here); a larger product fails the parse.
                    if (cmd_read_len * 6 > (read_data.Length - w_work_len))
                    {
                        return false;
                    }


                    string w_mac;
                    byte[] w_data = new byte[6];

                    for (int i = 0; i < cmd_read_len; i++)
                    {
                        //Mac登録状態フラグ, 予備低
                        byte macFlag = read_data[w_work_len++];
                        // The flag and spare bytes are stepped over before the six MAC bytes are
                        // copied.
                        w_work_len++;
                        Array.Copy(read_data, w_work_len, w_data, 0, 6);
                        w_work_len = w_work_len + 6;
                        Utility.ByteToMac(w_data, out w_mac);
                        MacAddressList.Add(w_mac);
                    }
                }
            }

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsE4();
        }

        public override int GetParamSize(byte[] read_data = null)
        {
            // 固定の応答長
            return CMD_LEN;
        }
    }
}
