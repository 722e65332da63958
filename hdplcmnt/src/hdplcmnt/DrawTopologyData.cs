/*
 * Builds a grouped list of links for drawing a topology, using the REF_LINK and PLC_TERMINAL
 * tables of an attached SQLite manager. NotifySQLiteManager has to run before Create or
 * GetLinkList, because ObjSQLiteManager starts as null and is dereferenced without a check. Create
 * turns each link row into a DrawTopologyLinkInfo: it resolves both end terminals and their master
 * terminals, then adds physical-rate and success-rate level indexes. Those indexes are computed
 * from the thresholds passed to SetPhyRateLevel and SetSuccessRateLevel. Finished links are
 * grouped in LinkList by the from side's master MAC, and GetLabel picks a display string by label
 * type.
 */
using System;
using System.Collections.Generic;
namespace hdplcmnt
{
    /// <summary>
    /// Holds one drawn segment from S to E, plus the MAC strings of the two link ends it stands
    /// for.
    /// </summary>
    public class LinePosition
    {
        public System.Drawing.PointF S;
        public System.Drawing.PointF E;

        public string fromMac = "";
        public string destMac = "";
    }

    public class DrawTopologyData
    {
        /// <summary>
        /// Each inner list holds links whose FromMasterMac.Mac is the same. Groups appear in the
        /// order their first link arrived, and Create clears and rebuilds the whole list.
        /// </summary>
        public List<List<DrawTopologyLinkInfo>> LinkList;

        // データベース
        protected SQLITE_MANAGER.SQLiteManager ObjSQLiteManager = null;

        /// <summary>
        /// Success-rate levels: QLEVEL_NON (0) is returned only when no rate was obtained, and 1 to
        /// 4 are rising bands.
        /// </summary>
        public const int QLEVEL_3 = 4;
        public const int QLEVEL_2 = 3;
        public const int QLEVEL_1 = 2;
        public const int QLEVEL_0 = 1;
        public const int QLEVEL_NON = 0;

        /// <summary>
        /// Physical-rate levels use the same 1 to 4 band values, and CalcPhyRateIndex never returns
        /// PHYRATE_NON.
        /// </summary>
        public const int PHYRATE_3 = 4;
        public const int PHYRATE_2 = 3;
        public const int PHYRATE_1 = 2;
        public const int PHYRATE_0 = 1;
        public const int PHYRATE_NON = 0;

        protected DrawTopology.LABEL_TYPE LabelType = DrawTopology.LABEL_TYPE.SIMPLE_NAME;
        /// <summary>
        /// Four thresholds that the index lookups expect in ascending order. Only SetPhyRateLevel
        /// replaces them.
        /// </summary>
        protected int[] PhyRateLevel = new int[4];

        protected int[] SuccessRateLevel = new int[4];

        public DrawTopologyData()
        {
            this.LinkList = new List<List<DrawTopologyLinkInfo>>();
        }

        #region public method

        public void SetPhyRateLevel(int[] phy_rate_level)
        {
            if (phy_rate_level == null)
            {
                return;
            }

            // Arrays of any length other than 4 are ignored and the previous thresholds stay. A
            // valid array is copied, so later edits to the caller's array have no effect.
            if (phy_rate_level.Length != 4)
            {
                return;
            }

            phy_rate_level.CopyTo(this.PhyRateLevel, 0);
        }

        public void SetSuccessRateLevel(int[] success_rate_level)
        {
            if (success_rate_level == null)
            {
                return;
            }

            // Same rule as SetPhyRateLevel: only a 4-element array replaces the thresholds, by
            // copy.
            if (success_rate_level.Length != 4)
            {
                return;
            }

            success_rate_level.CopyTo(this.SuccessRateLevel, 0);
        }

        public bool Create()
        {
            // Rows are read by index from 0 to count-1. Rows that cannot be resolved come back as
            // null and AddLinkList drops them.
            int cnt = this.ObjSQLiteManager.GetItemCount(SQLITE_MANAGER.SQLiteManager.TABLE_TYPE.REF_LINK);

            this.LinkList.Clear();
            for (int i = 0; i < cnt; i++)
            {
                DrawTopologyLinkInfo link_info = this.CreateDrawTopologyInfo(i);
                this.AddLinkList(link_info);
            }

            // Returns false both for an empty table and when no row could be resolved to a link.
            if (this.LinkList.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the raw link rows in table index order. It does no terminal lookups or grouping
        /// and leaves LinkList untouched.
        /// </summary>
        public List<SQLITE_ACCESS.SQLiteDataItemLink> GetLinkList()
        {
            int plc_term_cnt = 0;
            int i = 0;
            List<SQLITE_ACCESS.SQLiteDataItemLink> mac_list = new List<SQLITE_ACCESS.SQLiteDataItemLink>();

            plc_term_cnt = this.ObjSQLiteManager.GetItemCount(SQLITE_MANAGER.SQLiteManager.TABLE_TYPE.REF_LINK);

            for (i = 0; i < plc_term_cnt; i++)
            {
                SQLITE_ACCESS.SQLiteDataItemLink item;
                item = this.GetLink(i);
                mac_list.Add(item);
            }

            return mac_list;
        }

        /// <summary>
        /// ラベルを求める。
        /// </summary>
        public string GetLabel(DrawTopologyMacInfo mac_info)
        {
            return this.GetLabel(mac_info, this.LabelType);
        }

        /// <summary>
        /// ラベルを求める。
        /// </summary>
        public string GetLabel(DrawTopologyMacInfo mac_info, DrawTopology.LABEL_TYPE label)
        {
            string item = null;
            // Any label type not listed falls back to SimpleName.
            switch (label)
            {
                case DrawTopology.LABEL_TYPE.MAC_ADDR:
                    item = mac_info.Mac;
                    break;
                case DrawTopology.LABEL_TYPE.MACHINE_NAME:
                    item = mac_info.MachineName;
                    break;
                case DrawTopology.LABEL_TYPE.SIMPLE_NAME:
                default:
                    item = mac_info.SimpleName;
                    break;
            }

            return item;
        }

        /// <summary>
        /// SQLiteマネージャを紐付ける。
        /// </summary>
        public void NotifySQLiteManager(SQLITE_MANAGER.SQLiteManager obj)
        {
            // Must be called before Create, GetLinkList or any protected lookup, since they all
            // use this manager.
            this.ObjSQLiteManager = obj;
        }

        /// <summary>
        /// ラベルタイプを指定する。
        /// </summary>
        public void SetLabelType(DrawTopology.LABEL_TYPE label_type)
        {
            // Affects only the one-argument GetLabel. It does not rebuild LinkList.
            this.LabelType = label_type;
        }

        /// <summary>
        /// ラベルタイプを取得する。
        /// </summary>
        public DrawTopology.LABEL_TYPE GetLabelType()
        {
            return this.LabelType;
        }
        #endregion

        #region protected method

        /// <summary>
        /// リンク情報を取得する。
        /// </summary>
        /// <param name="idx">リンク情報のインデックス</param>
        protected SQLITE_ACCESS.SQLiteDataItemLink GetLink(int idx)
        {
            return (SQLITE_ACCESS.SQLiteDataItemLink)this.ObjSQLiteManager.GetItem(SQLITE_MANAGER.SQLiteManager.TABLE_TYPE.REF_LINK, idx);
        }

        /// <summary>
        /// 端末情報を取得する。
        /// </summary>
        /// <param name="mac">MAC アドレス</param>
        protected SQLITE_ACCESS.SQLiteDataItemPLCTerminal GetTermInfo(string mac)
        {
            // A probe item with only Mac set is passed to SearchItem as the search key.
            // CreateDrawTopologyInfo treats a null result as "not found".
            SQLITE_ACCESS.SQLiteDataItemPLCTerminal item = new SQLITE_ACCESS.SQLiteDataItemPLCTerminal();
            item.Mac = mac;
            return (SQLITE_ACCESS.SQLiteDataItemPLCTerminal)this.ObjSQLiteManager.SearchItem(SQLITE_MANAGER.SQLiteManager.TABLE_TYPE.PLC_TERMINAL, item);
        }

        /// <summary>
        /// 物理速度レベルのインデックスを計算する。
        /// </summary>
        protected int CalcPhyRateIndex(float phy_rate)
        {
            // A rate of exactly -1 maps to the top level before any threshold is checked.
            if (phy_rate == -1)
            {
                return (DrawTopologyData.PHYRATE_3);
            }

            // Example with thresholds {10,20,30,40}: rate 5 gives 1 here, rate 45 gives 4 at the
            // next test, rate 25 matches the loop at i=1 (20<=25<30) and returns 2, and rate 35
            // returns 3. Rates below the first threshold and rates in [10,20) both yield 1.
            if (this.PhyRateLevel[0] > phy_rate)
            {
                return (DrawTopologyData.PHYRATE_0);
            }
            else if (this.PhyRateLevel[3] < phy_rate)
            {
                return (DrawTopologyData.PHYRATE_3);
            }

            for (int i = 0; i < this.PhyRateLevel.Length - 1; i++)
            {
                if ((this.PhyRateLevel[i] <= phy_rate) && (this.PhyRateLevel[i + 1] > phy_rate))
                {
                    return (i + 1);
                }
            }

            // Reached when the rate equals the last threshold exactly (40 in the example), which
            // gives the top level.
            return (DrawTopologyData.PHYRATE_3);
        }

        /// <summary>
        /// 転送成功レベルのインデックスを計算する。
        /// </summary>
        /// <param name="success_rate">転送成功率</param>
        /// <param name="is_get">正常応答率取得結果</param>
        protected int CalcSuccessRateIndex(float success_rate, int is_get)
        {
            // When is_get is 0 the rate is ignored and QLEVEL_NON is returned. Otherwise the
            // banding is the same as in CalcPhyRateIndex.
            if (is_get == 0)
            {
                return (DrawTopologyData.QLEVEL_NON);
            }

            if (success_rate == -1)
            {
                return (DrawTopologyData.QLEVEL_3);
            }

            if (this.SuccessRateLevel[0] > success_rate)
            {
                return (DrawTopologyData.QLEVEL_0);
            }
            else if (this.SuccessRateLevel[3] < success_rate)
            {
                return (DrawTopologyData.QLEVEL_3);
            }

            // Example with thresholds {50,70,80,90}: rate 75 matches at i=1 and returns 2
            // (QLEVEL_1), and rate 90 matches no band and falls through to QLEVEL_3.
            for (int i = 0; i < this.SuccessRateLevel.Length - 1; i++)
            {
                if ((this.SuccessRateLevel[i] <= success_rate) && (this.SuccessRateLevel[i + 1] > success_rate))
                {
                    return (i + 1);
                }
            }

            return (DrawTopologyData.QLEVEL_3);
        }

        /// <summary>
        /// Draw Topology の情報を作成する。
        /// </summary>
        /// <param name="idx">リンク情報のインデックス</param>
        protected DrawTopologyLinkInfo CreateDrawTopologyInfo(int idx)
        {
            SQLITE_ACCESS.SQLiteDataItemLink m_link = null;

            SQLITE_ACCESS.SQLiteDataItemPLCTerminal m_term_node1 = null;
            SQLITE_ACCESS.SQLiteDataItemPLCTerminal m_term_node2 = null;
            SQLITE_ACCESS.SQLiteDataItemPLCTerminal m_term_level1 = null;
            SQLITE_ACCESS.SQLiteDataItemPLCTerminal m_term_level2 = null;
            DrawTopologyLinkInfo dtl_info = new DrawTopologyLinkInfo();

            m_link = this.GetLink(idx);
            // FromMac becomes node1 and DstMac becomes node2. This order is kept through SetObj
            // and SetDrawTopologyLinkInfoParam.
            m_term_node1 = this.GetTermInfo(m_link.FromMac);

            m_term_node2 = this.GetTermInfo(m_link.DstMac);

            // Null is returned when an end terminal is missing, has an empty MasterMac, or has a
            // master terminal that cannot be found. AddLinkList discards every such null.
            if ((m_term_node1 == null) || (m_term_node2 == null))
            {
                return null;
            }

            if ((m_term_node1.MasterMac == "") || (m_term_node2.MasterMac == ""))
            {
                return null;
            }

            m_term_level1 = this.GetTermInfo(m_term_node1.MasterMac);
            m_term_level2 = this.GetTermInfo(m_term_node2.MasterMac);

            if ((m_term_level1 == null) || (m_term_level2 == null))
            {
                return null;
            }

            // Attaches the five rows first, then fills in the computed level indexes on the same
            // object.
            dtl_info.SetObj(m_link, m_term_node1, m_term_node2, m_term_level1, m_term_level2);
            this.SetDrawTopologyLinkInfoParam(m_link, m_term_node1, m_term_node2, ref dtl_info);
            return dtl_info;
        }

        /// <summary>
        /// Draw Topology のパラメータを計算する。
        /// </summary>
        /// <param name="link">リンク情報</param>
        /// <param name="from_term">送信元端末</param>
        /// <param name="dst_term">宛先端末</param>
        /// <param name="draw_info">描画情報</param>
        protected void SetDrawTopologyLinkInfoParam(SQLITE_ACCESS.SQLiteDataItemLink link, SQLITE_ACCESS.SQLiteDataItemPLCTerminal from_term, SQLITE_ACCESS.SQLiteDataItemPLCTerminal dst_term, ref DrawTopologyLinkInfo draw_info)
        {
            int phy_from_idx = 0, phy_dst_idx = 0;
            int success_from_idx = 0, success_dst_idx = 0;

            // Level indexes are computed from the uncorrected link rates, one for each direction.
            phy_from_idx = this.CalcPhyRateIndex(link.FromDstPhyRate);
            phy_dst_idx = this.CalcPhyRateIndex(link.DstFromPhyRate);

            // Each end's success level comes from its own terminal's SuccessRate and IsGet.
            success_from_idx = this.CalcSuccessRateIndex(from_term.SuccessRate, from_term.IsGet);
            success_dst_idx = this.CalcSuccessRateIndex(dst_term.SuccessRate, dst_term.IsGet);

            // Each direction's rate is passed to Quatro.CorrectSpeed together with its sending
            // terminal. The corrected floats go to the float overload of SetPhyRateIdx, while the
            // int overload receives the level indexes.
            float tmpFromDstPhyRate = Quatro.CorrectSpeed(link.FromDstPhyRate, from_term);
            float tmpDstFromPhyRate = Quatro.CorrectSpeed(link.DstFromPhyRate, dst_term);

            draw_info.SetPhyRateIdx(phy_from_idx, phy_dst_idx);
            draw_info.SetPhyRateIdx(tmpFromDstPhyRate, tmpDstFromPhyRate);
            draw_info.SetSuccessRateIdx(success_from_idx, success_dst_idx);
        }

        /// <summary>
        /// Draw Topology のリストに追加する。
        /// </summary>
        protected void AddLinkList(DrawTopologyLinkInfo link_info)
        {
            // Null entries come from CreateDrawTopologyInfo when it could not resolve a link.
            if (link_info == null)
            {
                return;
            }

            // The first link always starts the first group.
            if (this.LinkList.Count == 0)
            {
                List<DrawTopologyLinkInfo> list2 = new List<DrawTopologyLinkInfo>();
                list2.Add(link_info);
                this.LinkList.Add(list2);
                return;
            }

            // A linear search of the groups that compares each group's first link by
            // FromMasterMac.Mac. Empty groups are skipped.
            foreach (List<DrawTopologyLinkInfo> list in this.LinkList)
            {
                if (list.Count == 0)
                {
                    continue;
                }

                if (list[0].FromMasterMac.Mac == link_info.FromMasterMac.Mac)
                {
                    list.Add(link_info);
                    return;
                }
            }

            // When no group matches, a new group is appended at the end, which keeps groups in
            // first-appearance order.
            List<DrawTopologyLinkInfo> list3 = new List<DrawTopologyLinkInfo>();
            list3.Add(link_info);
            this.LinkList.Add(list3);
        }
        #endregion
    }
}
