/*
 * Builds a command that writes the serial protocol settings as a 32-byte record. The constructor
 * stores each setting. PackWriteData sizes the buffer from GetSendDataSize and writes the fields
 * in a fixed order, including two 4-byte delimiter slots and two 6-byte MAC addresses.
 * UnpackReadData keeps the status byte of a 4-byte reply, and the command is accepted only when
 * Build.IsE4() holds.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdSetFlashSerialProtocol : AbstractHDPLCCmd
    {
        // コマンド種別インデックス
        protected const int CMD_LEN = 4;          // コマンド要求データ長[byte]
        protected const int CMD_SEND_LEN32 = 32;  // サプリ以外で送信するデータ長

        public int Protocol = -1;
        public int IsMaster = -1;
        public int SilentTimeout = -1;
        public int SilentTimeoutUnit = -1;
        public int TerminalOffset = -1;
        public int StartDelimiterLen = -1;
        public int EndDelimiterLen = -1;
        /// <summary>
        /// The constructor always replaces this 255 default with its argument.
        /// </summary>
        public int RS485Priority = 255;
        public int Result = -1;

        public byte[] StartDelimiter;
        public byte[] EndDelimiter;
        public string PostMacAddr;
        public string EthMacAddr;

        /// <summary>
        /// 機能概要：コンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        public HDPLCCmdSetFlashSerialProtocol(string mac, BuildInfo build_info, int protocol, int is_master, int silent_timeout, int silent_timeout_unit, int terminal_offset, int start_delimiter_len, int end_delimiter_len, int rs485priority, byte[] start_delimiter, byte[] end_delimiter, string post_mac_addr, string eth_mac_addr)
            : base(VCID_IDX.SET_FLASH_SERIAL_PROTOCOL, mac, build_info)
        {
            this.Protocol = protocol;
            this.IsMaster = is_master;
            this.SilentTimeout = silent_timeout;    //UARTサプリのときはタイムアウト回数（1＝1回線切れる程度）、UDPサプリ、DLMSのときはタイムアウト時間
            this.SilentTimeoutUnit = silent_timeout_unit; //UARTサプリのときはタイムアウト回数（1＝1回線切れる程度）、UDPサプリ、DLMSのときはタイムアウト時間の単位
            this.TerminalOffset = terminal_offset;
            this.StartDelimiterLen = start_delimiter_len;
            this.EndDelimiterLen = end_delimiter_len;
            this.StartDelimiter = start_delimiter;
            this.EndDelimiter = end_delimiter;
            this.RS485Priority = rs485priority;
            this.PostMacAddr = post_mac_addr;
            this.EthMacAddr = eth_mac_addr;
        }

        public override byte[] PackWriteData()
        {
            int send_data_idx = 0;
            byte[] send_data;
            // GetSendDataSize returns 32. The fields below fill offsets 0–29 and leave 30–31 zero.
            int send_data_len = GetSendDataSize();

            send_data_idx = 0;

            send_data = new byte[send_data_len];
            send_data[send_data_idx++] = (byte)(Protocol & 0xFF);
            send_data[send_data_idx++] = (byte)(IsMaster & 0xFF);
            // Offset 2 gets only the low byte of SilentTimeout; its next byte goes to offset 29.
            send_data[send_data_idx++] = (byte)(SilentTimeout & 0xFF);
            send_data[send_data_idx++] = (byte)(TerminalOffset & 0xFF);    //終端IDオフセットは通常でも使うらしい（Setupコマンドで認識してもらうために）
            // Offsets 4–6 carry the two delimiter lengths and RS485Priority as given; the lengths
            // are not compared with the delimiter arrays.
            send_data[send_data_idx++] = (byte)(StartDelimiterLen & 0xFF);
            send_data[send_data_idx++] = (byte)(EndDelimiterLen & 0xFF);
            send_data[send_data_idx++] = (byte)(RS485Priority & 0xFF);
            send_data[send_data_idx++] = (byte)(0x00);//リザーブ
            // Offsets 8–11 hold up to four start-delimiter bytes, zero-padded. A null array gives
            // four zeros, and bytes past the fourth are dropped, so {0x02} becomes 02 00 00 00.
            for (int i = 0; i < 4; i++)
            {
                if (StartDelimiter == null)
                {
                    send_data[send_data_idx++] = (byte)(0x00);
                }
                else if (StartDelimiter.Length > i)
                {
                    send_data[send_data_idx++] = (byte)(((int)StartDelimiter[i]) & 0xFF);
                }
                else
                {
                    send_data[send_data_idx++] = (byte)(0x00);
                }
            }

            // Offsets 12–15 hold the end delimiter, with the same padding and null rule.
            for (int i = 0; i < 4; i++)
            {
                if (EndDelimiter == null)
                {
                    send_data[send_data_idx++] = (byte)(0x00);
                }
                else if (EndDelimiter.Length > i)
                {
                    send_data[send_data_idx++] = (byte)(((int)EndDelimiter[i]) & 0xFF);
                }
                else
                {
                    send_data[send_data_idx++] = (byte)(0x00);
                }
            }

            // PostMacAddr goes to offsets 16–21 and EthMacAddr to 22–27, each converted with
            // separator ':', radix 16 and six parts. The index advances by 6 whatever length
            // Str2Byte returns.
            byte[] poststa = Utility.Str2Byte(PostMacAddr, ":", 16, 6);
            Array.Copy(poststa, 0, send_data, send_data_idx, poststa.Length);
            send_data_idx += 6;

            byte[] ethsta = Utility.Str2Byte(EthMacAddr, ":", 16, 6);
            Array.Copy(ethsta, 0, send_data, send_data_idx, ethsta.Length);
            send_data_idx += 6;
            // Offset 28 is the timeout unit, and offset 29 holds bits 8–15 of SilentTimeout; for
            // 300 (0x012C), offset 2 is 0x2C and offset 29 is 0x01.
            send_data[send_data_idx++] = (byte)(SilentTimeoutUnit & 0xFF);
            send_data[send_data_idx++] = (byte)(((int)SilentTimeout >> 8) & 0xFF);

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

        public override bool IsValidFirmVersion()
        {
            return Build.IsE4();
        }

        /// <summary>
        /// Fixed at 32 bytes, the length PackWriteData allocates.
        /// </summary>
        public int GetSendDataSize()
        {
            return CMD_SEND_LEN32;    // 32バイト固定だった
        }

    }
}
