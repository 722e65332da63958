/*
 * Builds a command that writes a transmit-power map. PackWriteData packs the index and level
 * bytes, two reserved bytes, the power table and the password into a 452-byte buffer.
 * UnpackReadData keeps the status byte of a 4-byte reply.
 */
using System;
using hdplcmnt;
namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashPowermap2to28 : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]
        
        /// <summary>TXPower設定1からのIndex</summary>
        public int Index = -1;
        /// <summary>送信出力レベル(2-28)</summary>
        public int Level = -1;
        /// <summary>TXPOWERマップ（128byte）</summary>
        public byte[] PowerTable;
        /// <summary>パスワード（0-44 byte）</summary>
        public byte[] Password;

        public int Result = -1;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashPowermap2to28(string mac, BuildInfo build_info, int index, int level, byte[] power_table, byte[] password)
            : base(VCID_IDX.SET_FLASH_POWERMAP_2TO28, mac, build_info)
        {
            this.Index = index;
            this.Level = level;
            this.PowerTable = power_table;
            this.Password = password;
        }

        public override byte[] PackWriteData()
        {
            byte[] send_data = new byte[452];
            int idx = 0;

            send_data[idx++] = (byte)Index;       // 設定1(デフォルト２～２８)
            send_data[idx++] = (byte)Level;   // 送信出力レベル(デフォルト２)

            // The two skipped bytes stay zero, so the table starts at offset 4.
            idx += 2;       // reserved : 2byte

            for (int i = 0; i < PowerTable.Length; i++)
            {
                send_data[idx++] = PowerTable[i];
            }

            // The password starts right after the table, so its offset depends on
            // PowerTable.Length; a 128-byte table puts it at 132. Bytes after the password stay
            // zero, and the two arrays together must fit in 448 bytes.
            for (int i = 0; i < Password.Length; i++)
            {
                send_data[idx++] = Password[i];
            }

            return send_data;

        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // コマンド応答の最低ヘッダ長をチェック
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            // Reads byte 0 directly; the length check above guarantees it exists.
            Result = read_data[0];

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }
    }
}
