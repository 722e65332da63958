/*
 * Builds a command that writes a 16-byte key. The constructor copies the caller's key into Key,
 * and PackWriteData sends those 16 bytes unchanged. UnpackReadData takes the first byte of an
 * exactly 4-byte reply as Result, which GetResult returns.
 */
using System;
using hdplcmnt;
namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashIndividualKey : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int KEY_LEN = 16;         // 設定する鍵データ長[byte]
        protected const int KEY_INDEX = 0;
        protected const int WRITE_LEN = KEY_LEN;
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]

        /// <summary>設定する鍵データ</summary>
        public byte[] Key = new byte[KEY_LEN];

        /// <summary>実行結果</summary>
        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashIndividualKey(string mac, BuildInfo build_info, byte[] key)
            : base(VCID_IDX.SET_FLASH_INDIVIDUAL_KEY, mac, build_info)
        {
            // Copies exactly 16 bytes, so later changes to the caller's array do not reach Key.
            // Array.Copy throws if key is null or shorter than 16, and any extra bytes are
            // ignored.
            Array.Copy(key, Key, Key.Length);
        }

        public override byte[] PackWriteData()
        {
            byte[] send_data = new byte[WRITE_LEN];
            Array.Copy(Key, 0, send_data, 0, KEY_LEN);
            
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
            // Only byte 0 of the 4-byte reply is read.
            Result = read_data[idx++];
            
            return true;
        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
