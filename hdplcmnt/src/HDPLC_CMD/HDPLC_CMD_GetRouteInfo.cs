/*
 * Reads a device's multi-hop routing table a page at a time. For each route it builds the chain of
 * nodes from the local device through its relays to the destination. HDPLCCmdGetRouteInfo sends
 * the page request and uses GetParamSize to compute the reply length it expects, which also sets
 * EntryNum. It then reads a header whose layout depends on IsNewFormat and hands each entry to
 * RouteEntry.SetRouteEntry. SetRouteEntry reports how many bytes it consumed, so the caller can
 * step to the next entry.
 */
using System;
using hdplcmnt;
using System.Collections.Generic;


namespace HDPLC_CMD
{
    public class RouteNode
    {
        public string Mac = "";
        /// <summary>
        /// -1 marks a link cost absent from the reply. Relay nodes never get a send cost.
        /// </summary>
        public int LinkCostRcv = -1;
        public int LinkCostSend = -1;
        
        public RouteNode()
        {

        }
	}

    public class RouteEntry
    {
        public int RouteCost = -1;
        public int Hop = -1;
        public int RouteType = -1;
        public List<RouteNode> RouteNode = new List<RouteNode>();

        /// <summary>
        /// Returns the bytes consumed, or 0 when fewer than 12 bytes remain at idx or the relay
        /// records do not fit. An entry is the destination address (6 bytes), the route cost
        /// little-endian (2), the hop count, the route type, and the receive and send link costs.
        /// Hop - 1 relay records of 8 bytes follow.
        /// </summary>
        public int SetRouteEntry(string mac, byte[] read_data, int idx)
        {
            int start_idx = idx;
            if (read_data.Length - idx < 12)
            {
                return 0;
            }

            //Route-Entry追加
            RouteNode self = new RouteNode();
			// The local node is added before the relay bounds check, so a 0 returned by that check
			// still leaves it in RouteNode.
			self.Mac = mac;
			this.RouteNode.Add(self);

            //MAC取得
            RouteNode node = new RouteNode();
            node.Mac = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx++], read_data[idx++], 
					read_data[idx++], read_data[idx++], read_data[idx++], read_data[idx++]);

            //ルートコスト取得
            this.RouteCost = (int)read_data[idx++];
            this.RouteCost += ((int)read_data[idx++] << 8);

            //Hop値取得
            this.Hop = (int)read_data[idx++];

            //ルートタイプ取得
            this.RouteType = (int)read_data[idx++];

            node.LinkCostRcv = (int)read_data[idx++];
            node.LinkCostSend = (int)read_data[idx++];

            // Hop 0 or 1 needs no relay bytes, and Hop 3 needs 16.
            if (read_data.Length - idx < ((this.Hop - 1) * 8))
            {
                return 0;
            }

            //Hop中継器情報を取得
            for (int i = 0; i < this.Hop - 1; i++)
            {
                RouteNode node2 = new RouteNode();

				//リピータMACアドレス取得
				node2.Mac = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", 
											read_data[idx++], 
											read_data[idx++], 
											read_data[idx++],
											read_data[idx++], 
											read_data[idx++], 
											read_data[idx++]);

				node2.LinkCostRcv = (int)read_data[idx++];
				node2.LinkCostSend = -1;
				// Each relay record is an address, a receive cost and one skipped byte.
				idx++;

				this.RouteNode.Add(node2);
            }
			// The destination goes last, giving the order self, relays as they appear in the
			// reply, destination. Hop 3 yields four nodes and returns 12 + 16 = 28.
			this.RouteNode.Add(node);
            return (idx - start_idx);
        }
    }

    public class HDPLCCmdGetRouteInfo : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 8;
        protected const int CMD_LEN_MIN = 8;
        protected const int CMD_LEN_MIN2 = 12;
        protected const int CMD_LEN_MAX = 1440;

        public List<RouteEntry> RouteEntry;
        public const int COM_TYPE_GET_ROUTE		= 0x00;
        public const int COM_TYPE_GET_NEXT_ROUTE	= 0x01;

        #region Public Properties

        /// <summary>
        /// 処理結果
        /// </summary>
        public int ComType = -1;
        public int StartEntry = -1;
        public int RcvComType = -1;
        public int Result = -1;
        public int RcvStartEntry = -1;
        public int EntryNum = -1;
        public int TotalEntryNum = -1;


        #endregion

        #region Construct/Destruct

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCCmdGetRouteInfo(string mac, BuildInfo build_info, int com_type, int start_entry)
            : base(VCID_IDX.GET_ROUTE_INFO, mac, build_info)
        {
			this.ComType = com_type;
			this.StartEntry = start_entry;
        }
        #endregion

        /// <summary>
        /// 送信データ取得
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            int idx = 0;
            byte[] cmd = new byte[4];

            // The request is the communication type, a reserved byte and the start entry, low byte
            // first. Only 16 bits of StartEntry are sent.
            cmd[idx++] = (byte)ComType;
		    idx++;
		    cmd[idx++] = (byte)this.StartEntry;
		    cmd[idx++] = (byte)(this.StartEntry >> 8);

            return cmd;
        }

        /// <summary>
        /// 受信データセット
        /// </summary>
        /// <param name="read_data">受信データ</param>
        /// <returns>結果（true:成功/false:失敗）</returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx=0, i, paramSize;
			RouteEntry rcvRouteEntry = new RouteEntry();

			// GetParamSize comes before the null check because it handles null itself by returning
			// the minimum header size. It also sets EntryNum from the reply.
			paramSize = GetParamSize(read_data);
            if (read_data == null || read_data.Length < paramSize)
            {
                return false;
            }

            //パラメータ
            idx = 0;
			this.RcvComType     = (int)read_data[idx++];
			this.Result			= (int)read_data[idx++];
			idx+=2;
			// The new header (12 bytes) has total, start and count as 16-bit little-endian values
			// at bytes 4-9, then 2 reserved bytes. The old header (8 bytes) has a one-byte start,
			// a one-byte count, then a 16-bit total.
			if(this.IsNewFormat())
			{
                this.TotalEntryNum  = (int)read_data[idx++];
                this.TotalEntryNum += ((int)read_data[idx++])<<8;
                this.RcvStartEntry  = (int)read_data[idx++];
                this.RcvStartEntry += ((int)read_data[idx++])<<8;
                this.EntryNum = (int)read_data[idx++];
                this.EntryNum += ((int)read_data[idx++])<<8;
                idx+=2;
			}
			else
			{
				this.RcvStartEntry  = (int)read_data[idx++];
				this.EntryNum		= (int)read_data[idx++];
				this.TotalEntryNum  = (int)read_data[idx++];
                this.TotalEntryNum += ((int)read_data[idx++])<<8;
			}

            this.RouteEntry = new List<RouteEntry>();
			// idx advances by whatever SetRouteEntry returns, so entries are read back to back
			// after the header.
			for(i=0; i<this.EntryNum;i++)
			{
				rcvRouteEntry = new RouteEntry();
				idx += rcvRouteEntry.SetRouteEntry(Mac, read_data, idx);
				this.RouteEntry.Add(rcvRouteEntry);
			}

            return true;
        }

        public override int GetParamSize(byte[] read_data=null)
        {
			// Missing data, or data shorter than the header, yields just the header size: 12 for
			// the new format and 8 for the old.
			if(read_data == null || read_data.Length < (this.IsNewFormat() ? CMD_LEN_MIN2 : CMD_LEN_MIN))
			{
				if(this.IsNewFormat())
				{
					return CMD_LEN_MIN2;
				}
					return CMD_LEN_MIN;
			}
            
			// totalLen first moves to the count field, then ends at the header size. For each
			// entry it jumps 8 bytes to the hop byte, then 4 to the entry's end, plus 8 per relay.
			// With the new format and one entry of Hop 2, it goes 12, then 20 where the hop byte
			// is read, then 24, then 32.
			int i, j, totalLen=4;
			int numHop;
			
			if(this.IsNewFormat())
			{
				totalLen += 4;
				this.EntryNum = (int)read_data[totalLen++];
				this.EntryNum += ((int)read_data[totalLen++])<<8;
			}
			else
			{
				totalLen++;
				this.EntryNum = (int)read_data[totalLen++];
			}
            totalLen += 2;

            for (i = 0; i < EntryNum; i++)
            {
                totalLen += 8;
                // If the hop byte lies at or past the end of the data, counting stops and the
                // length reached so far is returned.
                if (totalLen >= read_data.Length)
                {
                    break;
                }
                numHop = (int)read_data[totalLen];
                totalLen += 4;
                for (j = 0; j < (numHop - 1); j++)
                {
                    totalLen += 8;
                }
            }
            return totalLen;
        }
        
        public override bool IsValidFirmVersion()
        {
            return this.Build.IsMultiHop();
        }
        /// <summary>
        /// Ver2.**(New)以降は、New。
        /// </summary>
        /// <returns></returns>
        public bool IsNewFormat()
        {
            // The new layout is chosen whenever the build is multi-hop, the same test
            // IsValidFirmVersion uses.
            return (this.IsValidFirmVersion());
        }
        /// <summary>
        /// 処理結果を返す
        /// </summary>
        /// <returns>処理結果</returns>
        public override int GetResult()
        {
            return Result;
        }

    }
}
