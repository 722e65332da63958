/*
 * Reads one page of a device's neighbour log: a write pointer and 60 fixed slots of per-neighbour
 * counters. Index and Area go into the request. UnpackReadData accepts only a 1208-byte reply,
 * resets every slot and then fills all 60 from the reply. HasData(int) tests one slot against an
 * all-ones pattern, HasValidData tests whether anything at all is nonzero, and HasData(params
 * object[]) tests arbitrary boxed values.
 */
using System;
using hdplcmnt;

using System.Linq;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetNetworkLog : AbstractHDPLCCmd
    {
		// 20Byte * 60 = 1200Byte + 8Byte(Result, WritePoint, Reserved) = 1208Byte
        protected const int CMD_LEN = 1208;

        #region Public Properties

        /// <summary>
        /// 処理結果
        /// </summary>
        public int Index = -1;
        public int Area;
        public int Result = -1;
        public int WritePoint;
        public ushort[] Count;
        public string[] neighborMACAddr;
        public byte[] rxLinkCost;
        public byte[] txLinkCost;
        public ulong[] totalSendFailure;
        public ulong[] totalSend;
        #endregion

        #region Construct/Destruct

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCCmdGetNetworkLog(string mac, BuildInfo build_info, int index,int area)
            : base(VCID_IDX.GET_NETWORK_LOG, mac, build_info)
        {
            this.Index = index;
            this.Area = area;
            // All six arrays have 60 slots, matching the records in one reply. They are allocated
            // once and overwritten by each unpack.
            Count = new ushort[60];
            neighborMACAddr = new string[60];
            rxLinkCost = new byte[60];
            txLinkCost = new byte[60];
            totalSendFailure = new ulong[60];
            totalSend = new ulong[60];
        }
        #endregion

        /// <summary>
        /// 送信データ取得
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            int index = 0;
            byte[] cmd = new byte[4];
            // Only the low byte of Index and of Area is sent, and bytes 2-3 stay zero.
            cmd[index++] = (byte)(Index & 0x00FF);
            cmd[index++] = (byte)(Area & 0x00FF);
            return cmd;
        }

        /// <summary>
        /// 受信データセット
        /// </summary>
        /// <param name="read_data">受信データ</param>
        /// <returns>結果（true:成功/false:失敗）</returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            int i = 0;
            // The header is the result, 3 reserved bytes, WritePoint little-endian in bytes 4-5
            // and 2 reserved bytes. Records start at byte 8.
            this.Result = (int)read_data[i++];
            i += 3;
            this.WritePoint = (int)read_data[i++];
            this.WritePoint += ((int)read_data[i++]) << 8;
            i += 2;
            
            // 内容探る前にリストをクリア
            for (int k = 0; k < 60; k++)
            {
                Count[k] = 0;
                neighborMACAddr[k] = "000000000000";
                rxLinkCost[k] = 0;
                txLinkCost[k] = 0;
                totalSendFailure[k] = 0;
                totalSend[k] = 0;
            }
            // Each 20-byte record holds a count (2 bytes, low first) and a neighbour address (6
            // bytes, kept as 12 hex digits without separators). Then come the receive and transmit
            // link costs, 2 reserved bytes and two 4-byte little-endian totals. 8 + 60 × 20 =
            // 1208.
            for (int j = 0; j < 60; j++)
            {
                Count[j] = read_data[i++];
                Count[j] += (ushort)(read_data[i++] << 8);

                neighborMACAddr[j] = read_data[i++].ToString("X2") + read_data[i++].ToString("X2") + read_data[i++].ToString("X2") 
                                + read_data[i++].ToString("X2") + read_data[i++].ToString("X2") + read_data[i++].ToString("X2"); // 6Byte

                rxLinkCost[j] = read_data[i++];
                txLinkCost[j] = read_data[i++];
                i++;
                i++;
				
                // For example, the bytes 0x10,0x27,0,0 give 0x2710 = 10000.
                totalSendFailure[j] = (ulong)(read_data[i++]);
                totalSendFailure[j] += (ulong)(read_data[i++] << 8);
                totalSendFailure[j] += (ulong)(read_data[i++] << 16);
                totalSendFailure[j] += (ulong)(read_data[i++] << 24);

                totalSend[j] = (ulong)(read_data[i++]);
                totalSend[j] += (ulong)(read_data[i++] << 8);
                totalSend[j] += (ulong)(read_data[i++] << 16);
                totalSend[j] += (ulong)(read_data[i++] << 24);
            }

            return true;
        }

        /// <summary>
        /// 処理結果を返す
        /// </summary>
        /// <returns>処理結果</returns>
        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            return this.Build.IsE4();
        }

        /// <summary>
        /// [プロパティ]デバイス毎のデータを見て、ログ記録数取得コマンドレスポンスの各データが存在するかどうか
        /// </summary>
        /// <returns>
        /// true:存在する
        /// false：存在しない
        /// </returns>
        public bool HasData(int idx)
        {
            // 変数宣言
            String zero= String.Empty;
            // A null address leaves zero empty, so the pattern below cannot match and the slot
            // counts as having data.
            if (this.neighborMACAddr[idx] != null)
            {
                zero = this.neighborMACAddr[idx].Replace("0", "");
            }

            // A slot is reported empty only when every field matches this pattern. Since the
            // address string is 12 characters, stripping '0' yields FFFFFFFFFFFF only for an all-F
            // address.
            if (this.Count[idx] == (int)CMD_MASK &&
                zero == "FFFFFFFFFFFF" && 
                this.rxLinkCost[idx] == 0xFF &&
                this.txLinkCost[idx] == 0xFF &&
                this.totalSendFailure[idx] == ulong.MaxValue &&
                this.totalSend[idx] == ulong.MaxValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// [プロパティ]ログ記録数取得コマンドレスポンスの各データ全て見て、データが存在するかどうか
        /// </summary>
        /// <returns>
        /// true:存在する
        /// false：存在しない
        /// </returns>
        public bool HasValidData()
        {

            // Checks stop at the first nonzero value. An address counts as nonzero if it holds any
            // character other than '0', and null addresses are skipped. After construction and
            // before any unpack, every value is zero or null, so the result is false.
            if (this.WritePoint != 0)
            {
                return true;
            }


            foreach (var item in this.Count)
            {
                if (item!= 0)
                {
                    return true;
                }
            }
            foreach (var item in this.neighborMACAddr)
            {
                if (item != null && item.Replace("0", "").Length > 0)
                {
                    return true;
                }
            }

            foreach (var item in this.rxLinkCost)
            {
                if (item != 0)
                {
                    return true;
                }
            }

            foreach (var item in this.txLinkCost)
            {
                if (item != 0)
                {
                    return true;
                }
            }

            foreach (var item in this.totalSendFailure)
            {
                if (item != 0)
                {
                    return true;
                }
            }

            foreach (var item in this.totalSend)
            {
                if (item != 0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 任意のデータが存在するかどうか
        /// </summary>
        /// <param name="data">チェックしたいデータ</param>
        /// <returns>true:存在する false：存在しない</returns>
        public bool HasData(params object[] data)
        {
            // A null array returns false, and an empty one falls through the loop and also returns
            // false.
            if (data == null)
            {
                return false;
            }

            foreach (var item in data)
            {

                // Each element is unboxed as ulong, so it must be a boxed ulong; a boxed int or
                // byte raises InvalidCastException. A call such as HasData(5) binds to
                // HasData(int) rather than to this overload.
                if ((ulong)item != 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
