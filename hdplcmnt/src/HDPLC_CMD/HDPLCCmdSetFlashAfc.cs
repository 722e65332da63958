/*
 * Writes a MAC filtering mode and a list of MAC addresses to an E4 build as one fixed 1032-byte
 * request. PackWriteData first turns the filtering setting into a mode byte, an AFC mode byte and
 * a per-entry address code. It then writes the entry count, the two modes and one 8-byte entry per
 * address, and fills the rest of the buffer with 0xFF. The reply is a 4-byte block whose first
 * byte becomes Result.
 */
using System;
using hdplcmnt;
using System.Collections.Generic;
using System.Linq;

namespace HDPLC_CMD
{
    /// <summary>
    /// AFC設定コマンド
    /// </summary>
    public class HDPLCCmdSetFlashAfc : AbstractHDPLCCmd
    {
        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// MACフィルタリング設定
        /// </summary>
        public int MacFiltering = -1;

        /// <summary>
        /// MACアドレスリスト
        /// </summary>
        public List<string> MacAddressList;

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetFlashAfc(string mac, BuildInfo build_info, int macfiltering , List<string> maclist) : base(VCID_IDX.SET_FLASH_AFC, mac, build_info)
        {
            this.MacFiltering = macfiltering;
            // The list is kept by reference and enumerated only when PackWriteData runs.
            this.MacAddressList = maclist;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            byte macfilteringmode = (byte)0x00;
            byte afcmode = (byte)0x00;
            byte adrcode = (byte)0xff;
            // Setting 2 gives (mode 1, AFC 2, code 0x01) and setting 3 gives (1, 3, 0x00). Every
            // other value, including the -1 default, gives (0, 0, 0xFF).
            if (MacFiltering == 0x02)
            {
                macfilteringmode = (byte)0x01;
                afcmode = (byte)0x02;
                adrcode = (byte)0x01;
            }
            else if (MacFiltering == 0x03)
            {
                macfilteringmode = (byte)0x01;
                afcmode = (byte)0x03;
                adrcode = (byte)0x00;
            }
            else
            {
                macfilteringmode = (byte)0x00;
                afcmode = (byte)0x00;
                adrcode = (byte)0xff;
            }
            // After the 4-byte header, the 1032-byte buffer has room for 128 complete 8-byte
            // entries.
            byte[] mac = new byte[1032];

            int idx = 0;

            // Bytes 0–1 hold the entry count little-endian: 3 addresses give 03 00.
            mac[idx++] = (byte)MacAddressList.Count();
            mac[idx++] = (byte)((MacAddressList.Count() >> 8) & 0xFF); 

            mac[idx++] = macfilteringmode;
            mac[idx++] = afcmode;

            // Each entry is the address code, a zero byte, then the 6 MAC bytes parsed from
            // colon-separated text.
            foreach (string macstr in MacAddressList)
            {
                mac[idx++] = adrcode;     // ADR=0xff MAC=0x01 blank=0x00
                mac[idx++] = 0x00;     
                Array.Copy(Utility.Str2Byte(macstr, ":", 16, 6), 0, mac, idx, 6);
                idx += 6;
            }

            // Everything after the last entry becomes 0xFF. With 2 addresses, entries fill bytes
            // 4–19 and bytes 20–1031 are 0xFF.
            while (idx < mac.Length)
            {
                mac[idx++] = 0xFF;   // 残りはfill
            }
            return mac;
        }

        /// <summary>
        /// データ読み出しパラメータ取得
        /// </summary>
        /// <param name="read_data"></param>
        /// <returns></returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx = 0;
            // Only an exactly 4-byte reply is accepted.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            idx = 0;

            this.Result = read_data[idx++];
            return true;
        }

        /// <summary>
        /// リターンコードを返す
        /// </summary>
        /// <returns></returns>
        public override int GetResult()
        {
            return this.Result;
        }

        /// <summary>
        /// 拡張コマンドが使用できるバイルドか
        /// </summary>
        /// <returns></returns>
        public override bool IsValidFirmVersion()
        {
            // The command is allowed only on E4 builds.
            return Build.IsE4();
        }
    }
}
