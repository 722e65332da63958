/*
 * Holds one link between two terminals: the MAC info of each end, the MAC info of each end's
 * network master, the connect type, a detail value and the send and receive PHY rates with their
 * indexes. SetObj fills the four MAC infos and the connect type and detail from database rows, and
 * marks the link as joining two networks when the two masters differ. The rate indexes, rates and
 * per-end success indexes are set through separate calls. Clone builds an independent link by
 * cloning each MAC info.
 */
using SQLITE_ACCESS;

namespace hdplcmnt
{
    public class DrawTopologyLinkInfo
    {
        public DrawTopologyMacInfo  FromMac;
        public DrawTopologyMacInfo  FromMasterMac;
        public DrawTopologyMacInfo  DstMac;
        public DrawTopologyMacInfo  DstMasterMac;
        public int ConnectType;
        public bool IsLinkedNetwork;
        public int SendPhyRateIdx;
        public int RcvPhyRateIdx;
        public float SendPhyRate;
        public float RcvPhyRate;
        public int Detail;

        // ConnectType の値: 1 は通常の親子経路 (DrawTopologyTreeView.GetBeforeMacAddr)
        public enum CONNECT_TYPE { ETHER = 0, PLC = 1, SET_UP = 2 }

        public enum PHYRATE_TYPE
        {
            SEND,
            RECEIVE,
        }

        public DrawTopologyLinkInfo()
        {
            FromMac = new DrawTopologyMacInfo();
            FromMasterMac = new DrawTopologyMacInfo() ;
            DstMac = new DrawTopologyMacInfo() ;
            DstMasterMac = new DrawTopologyMacInfo() ;
            // -1 is none of the CONNECT_TYPE values, so a link not yet filled by SetObj matches no
            // connect type; the rate index 4 and the rate -1 equal the fallbacks that
            // GetPhyRateIndex and GetPhyRate return for an unknown type.
            ConnectType = -1;
            SendPhyRateIdx = 4;
            RcvPhyRateIdx = 4;
            SendPhyRate = -1;
            RcvPhyRate = -1;
            IsLinkedNetwork = false;
            Detail = 0;
        }

        /// <summary>
        /// Each of the four MAC infos is taken from its own Clone call instead of sharing the
        /// reference; the remaining fields are value types and are assigned directly.
        /// </summary>
        public DrawTopologyLinkInfo Clone()
        {
            DrawTopologyLinkInfo link = new DrawTopologyLinkInfo();

            link.FromMac = this.FromMac.Clone();
            link.FromMasterMac = this.FromMasterMac.Clone();
            link.DstMac = this.DstMac.Clone();
            link.DstMasterMac = this.DstMasterMac.Clone();
            link.ConnectType = this.ConnectType;
            link.IsLinkedNetwork = this.IsLinkedNetwork;
            link.SendPhyRateIdx = this.SendPhyRateIdx;
            link.RcvPhyRateIdx  = this.RcvPhyRateIdx;
            link.SendPhyRate = this.SendPhyRate;
            link.RcvPhyRate = this.RcvPhyRate;
            link.Detail = this.Detail;

            return link;
        }
        public void SetObj(SQLiteDataItemLink link, SQLiteDataItemPLCTerminal from, SQLiteDataItemPLCTerminal dst, SQLiteDataItemPLCTerminal from_master, SQLiteDataItemPLCTerminal dst_master)
        {
            this.FromMac.SetObj(from);
            this.DstMac.SetObj(dst);
            this.FromMasterMac.SetObj(from_master);
            this.DstMasterMac.SetObj(dst_master);
            // Compared only after both master MAC infos are filled above; different masters mean
            // the two ends sit in separate networks, equal ones (including two empty MACs) mean
            // the same network.
            if (this.FromMasterMac.Mac != this.DstMasterMac.Mac)
            {
                this.IsLinkedNetwork = true;
            }
            else
            {
                this.IsLinkedNetwork = false;
            }
            this.ConnectType = link.ConnectType;
            this.Detail = link.Detail;
        }

        public void SetPhyRateIdx(int send_phy_rate_idx, int rcv_phy_rate_idx)
        {
            this.SendPhyRateIdx = send_phy_rate_idx;
            this.RcvPhyRateIdx = rcv_phy_rate_idx;
        }

        /// <summary>
        /// Same name as the int overload but stores the measured rates, not the indexes; C# picks
        /// the overload by argument type, so int arguments reach the index version and float
        /// arguments reach this one.
        /// </summary>
        public void SetPhyRateIdx(float send_phy_rate, float rcv_phy_rate)
        {
            this.SendPhyRate = send_phy_rate;
            this.RcvPhyRate = rcv_phy_rate;
        }

        /// <summary>
        /// Success indexes are kept on the end MAC infos rather than on the link, so each end
        /// carries its own value.
        /// </summary>
        public void SetSuccessRateIdx(int from_success_idx, int dst_success_idx)
        {
            this.FromMac.SuccessRateIdx = from_success_idx;
            this.DstMac.SuccessRateIdx = dst_success_idx;
        }

        /// <summary>
        /// The else branch is reached only by a PHYRATE_TYPE value cast from an integer other than
        /// SEND or RECEIVE.
        /// </summary>
        public virtual int GetPhyRateIndex(PHYRATE_TYPE type)
        {
            if (type == PHYRATE_TYPE.SEND)
            {
                return this.SendPhyRateIdx;
            }
            else if (type == PHYRATE_TYPE.RECEIVE)
            {
                return this.RcvPhyRateIdx;
            }
            else
            {
                return 4;
            }
        }

        public virtual float GetPhyRate(PHYRATE_TYPE type)
        {
            if (type == PHYRATE_TYPE.SEND)
            {
                return this.SendPhyRate;
            }
            else if (type == PHYRATE_TYPE.RECEIVE)
            {
                return this.RcvPhyRate;
            }
            else
            {
                return -1;
            }
        }
    }
}
