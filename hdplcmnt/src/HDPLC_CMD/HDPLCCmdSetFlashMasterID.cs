/*
 * Builds a command that writes a master MAC address. PackWriteData sends 8 bytes: the six address
 * bytes, then two zero dummy bytes. UnpackReadData takes the result from the first byte of a
 * 4-byte reply.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashMasterID : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int MAC_IDX = 0;
        protected const int MAC_LEN = 6;
        protected const int WRITE_LEN = MAC_LEN + 2;      // 送信するマスタMAC + Dummy(2)
        protected const int CMD_LEN = 4;              // コマンド要求データ長[byte]

        public string SetMasterMac;

        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashMasterID(string mac, BuildInfo build_info, string set_master_mac)
            : base(VCID_IDX.SET_FLASH_MASTER_ID, mac, build_info)
        {
            SetMasterMac = set_master_mac;
        }

        public override byte[] PackWriteData()
        {
            byte[] send_data = new byte[WRITE_LEN];
            
            // The address string is converted with separator ':', radix 16 and six parts. Only its
            // first six bytes are copied, so bytes 6–7 stay zero.
            Array.Copy(Utility.Str2Byte(SetMasterMac, ":", 16, MAC_LEN), 0, send_data,0,MAC_LEN);

            return send_data;

        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // コマンド応答の最低ヘッダ長をチェック
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int idx = 0;
            Result = read_data[idx++];
            
            return true;
        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
