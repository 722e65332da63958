/*
 * Builds and queries a WinForms tree of terminals from the topology link list. Masters become root
 * nodes and other terminals become children under the root whose text contains their master's MAC;
 * every node text starts with a "[nn] " hop prefix and carries the MAC so it can be read back with
 * a regex. NotifyTreeView and NotifyTopologyData must be called before Create or SetTreeView,
 * since both fields are used without null checks there. ObjNodeList keeps every node added, roots
 * and children, and the check, count and selection queries walk that list. The lookup helpers scan
 * LinkList and take the first link whose end matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace hdplcmnt
{
    public class DrawTopologyTreeView
    {
        /// <summary>
        /// Pairs a link with the hop count of its destination end so the links can be sorted by hop
        /// before nodes are added.
        /// </summary>
        public class HopLink
        {
            public  int hop;
            public  DrawTopologyLinkInfo    link;

            public  HopLink(int h, DrawTopologyLinkInfo li)
            {
                this.hop = h;
                this.link = li;
            }
        }

        protected TreeView  ObjTreeView;
        protected DrawTopologyData ObjDrawTopologyData;
        /// <summary>
        /// Flat list of every root and child node added; cleared together with the tree in
        /// SetTreeView so the two stay in step.
        /// </summary>
        protected List<TreeNode> ObjNodeList = new List<TreeNode>();

        public DrawTopologyTreeView() { }

        public void Create()
        {
            SetTreeView();
        }

        /// <summary>
        /// Only top-level nodes are searched, so a terminal that is not a root, or a MAC not in the
        /// tree, is reported as collapsed.
        /// </summary>
        public virtual bool IsCollapse(DrawTopologyMacInfo mac_info)
        {
            foreach (TreeNode node in ObjTreeView.Nodes)
            {
                if (node.Text.Contains(mac_info.Mac))
                {
                    return !node.IsExpanded;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first "xx:xx:xx:xx:xx:xx" hex group found in the label; a label with no such
        /// group gives an empty string because an unsuccessful Match has an empty value.
        /// </summary>
        public virtual string LabelToMac( string label)
        {
            if (label != string.Empty)
            {
                return Regex.Match(label, @"([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2}").ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Within each link the From end is checked before the Dst end; the first link naming the
        /// MAC decides the result, and an unknown MAC gives "".
        /// </summary>
        public string GetLinkupperHighPriority(string mac)
        {
            foreach (List<DrawTopologyLinkInfo> list in ObjDrawTopologyData.LinkList)
            {
                foreach (DrawTopologyLinkInfo link_info in list)
                {
                    if (link_info.FromMac.Mac == mac)
                    {
                        return link_info.FromMac.LinkupperHighPriority;
                    }
                    else if (link_info.DstMac.Mac == mac)
                    {
                        return link_info.DstMac.LinkupperHighPriority;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Only links with ConnectType 1 (PLC in CONNECT_TYPE) are followed; returns the From end
        /// of the first such link whose Dst is the MAC, or "" when there is none.
        /// </summary>
        public string GetBeforeMacAddr(string mac)
        {
            foreach (List<DrawTopologyLinkInfo> list in ObjDrawTopologyData.LinkList)
            {
                foreach (DrawTopologyLinkInfo link_info in list)
                {
                    if (link_info.ConnectType == 1 && link_info.DstMac.Mac == mac)
                    {
                        return link_info.FromMac.Mac;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns null only when the MAC appears in no link; otherwise the list of MACs under the
        /// same master with the MAC itself removed, which may be empty.
        /// </summary>
        public virtual List<string> GetSameNetworkMacList(string mac)
        {
            List<string> same_network_mac_list = null;
            string master_mac = "";

            // ツリー上から、端末の属しているネットワークのマスターMACアドレスを検索する
            master_mac = SearchMasterMac(mac);
            if (master_mac == "")
            {
                return null;
            }

            // 同一ネットワーク内のMACアドレスのリストを取得する
            same_network_mac_list = GetNetworkMacList(master_mac);

            // 同一ネットワークの端末リストから、自身のMACアドレスを除く
            RemoveMacList(same_network_mac_list, mac);

            return same_network_mac_list;
        }

        /// <summary>
        /// Also disables the control so it takes no input while updates are made; ResumeLayout
        /// re-enables it and must be called to undo both.
        /// </summary>
        public void SuspendLayout()
        {
            ObjTreeView.Enabled = false;
            ObjTreeView.SuspendLayout();
        }
        public void ResumeLayout()
        {
            ObjTreeView.ResumeLayout();
            ObjTreeView.Enabled = true;
        }

        /// <summary>
        /// The search stops at the first inner list that contains the MAC at either end. The label
        /// has the two-character sequence backslash-n removed, then gets " (mac)" appended unless
        /// it is exactly the MAC; for example label "Room\nPC" becomes "RoomPC
        /// (aa:bb:cc:dd:ee:ff)". An unknown MAC gives "".
        /// </summary>
        public string GetDstMacLabel(string mac)
        {
            string dst_mac_label = "";
            foreach (List<DrawTopologyLinkInfo> list in ObjDrawTopologyData.LinkList)
            {
                DrawTopologyMacInfo mac_info = null;
                foreach (DrawTopologyLinkInfo link_info in list)
                {
                    if (mac == link_info.FromMac.Mac)
                    {
                        mac_info = link_info.FromMac;
                        break;
                    }
                    else if (mac == link_info.DstMac.Mac)
                    {
                        mac_info = link_info.DstMac;
                        break;
                    }
                }
                if (mac_info != null)
                {
                    dst_mac_label = ObjDrawTopologyData.GetLabel(mac_info);
                    dst_mac_label = dst_mac_label.Replace(@"\n", "");
                    if (dst_mac_label == mac)
                    {
                        return dst_mac_label;
                    }
                    else
                    {
                        return (dst_mac_label += " (" + mac + ")");
                    }
                }
            }
            return dst_mac_label;
        }

        /// <summary>
        /// MACs with no label are skipped, so the result can be shorter than the input and its
        /// positions need not match the input's.
        /// </summary>
        public virtual List<string> GetDstMacLabelList(List<string> mac_list)
        {
            List<string> dst_mac_label_list = new List<string>();
            string dst_mac_label = "";

            foreach (string mac in mac_list)
            {
                dst_mac_label = GetDstMacLabel(mac);
                if (dst_mac_label != "")
                {
                    dst_mac_label_list.Add(dst_mac_label);
                }
            }
            return dst_mac_label_list;
        }

        public void NotifyTreeView(TreeView obj)
        {
            this.ObjTreeView = obj;
        }
        public void NotifyTopologyData(DrawTopologyData obj)
        {
            this.ObjDrawTopologyData = obj;
        }

        /// <summary>
        /// Rebuilds the whole tree from LinkList. All links are flattened and sorted by destination
        /// hop ascending; a first pass adds a root for every master end, and a second pass adds
        /// every non-master end under its master's root. Two passes are needed because a child can
        /// only be placed once its root exists.
        /// </summary>
        public void SetTreeView()
        {
            int img_idx = 0;

            ObjTreeView.SuspendLayout();

            ObjTreeView.Nodes.Clear();
            ObjNodeList.Clear();

            List<HopLink>   linklist = new List<HopLink>();

            foreach (List<DrawTopologyLinkInfo> lst in ObjDrawTopologyData.LinkList)
            {
                foreach (DrawTopologyLinkInfo lnk in lst)
                {
                    linklist.Add(new HopLink(lnk.DstMac.Hop, lnk));
                }
            }

            // List.Sort is not stable, so links with equal hop may come out in any order; a.hop -
            // b.hop puts lower hops first.
            linklist.Sort

            (
                delegate(HopLink a, HopLink b)
                {
                    return (a.hop - b.hop);
                }
            );

            foreach (HopLink lnk2 in linklist)
            {
                DrawTopologyLinkInfo link_info = lnk2.link;
                // A master appearing in several links still yields one root because AddRootNode
                // skips a text already present; the hop shown is that of the first link reaching
                // it in sorted order.
                if (link_info.FromMac.IsMaster() == true)
                {
                    img_idx = link_info.FromMac.GetImageIndex();
                    string term = ObjDrawTopologyData.GetLabel(link_info.FromMac);
                    // The MAC is appended when the label lacks it so LabelToMac can later recover
                    // the MAC from the node text.
                    if (!term.Contains(link_info.FromMac.Mac))
                    {
                        term += " (" + link_info.FromMac.Mac + ")";
                    }
                    AddRootNode( term, img_idx, link_info.FromMac.Hop);
                }
                if (link_info.DstMac.IsMaster() == true)
                {
                    img_idx = link_info.DstMac.GetImageIndex();
                    string term = ObjDrawTopologyData.GetLabel(link_info.DstMac);
                    if (!term.Contains(link_info.DstMac.Mac))
                    {
                        term += " (" + link_info.DstMac.Mac + ")";
                    }
                    AddRootNode( term, img_idx, link_info.DstMac.Hop);
                }
            }

            foreach (HopLink lnk2 in linklist)
            {
                DrawTopologyLinkInfo link_info = lnk2.link;
                if (link_info.FromMac.IsMaster() == false)
                {
                    img_idx = link_info.FromMac.GetImageIndex();

                    string master = link_info.FromMasterMac.Mac;
                    string term = ObjDrawTopologyData.GetLabel(link_info.FromMac);
                    if (!term.Contains(link_info.FromMac.Mac))
                    {
                        term += " (" + link_info.FromMac.Mac + ")";
                    }

                    // ROOT
                    foreach (TreeNode node in ObjTreeView.Nodes)
                    {
                        if (node.Text.Contains( master ) == true)
                        {
                            // Substring(5) strips the "[nn] " prefix, which is five characters
                            // while the hop is 0 to 99, because AddSubNode compares root texts
                            // without it.
                            AddSubNode( node.Text.Substring(5), term, img_idx, link_info.FromMac.Hop );
                            break;
                        }
                    }
                }

                if (link_info.DstMac.IsMaster() == false)
                {
                    img_idx = link_info.DstMac.GetImageIndex();

                    string master = link_info.DstMasterMac.Mac;
                    string term = ObjDrawTopologyData.GetLabel(link_info.DstMac);
                    if (!term.Contains(link_info.DstMac.Mac))
                    {
                        term += " (" + link_info.DstMac.Mac + ")";
                    }

                    // ROOT
                    foreach (TreeNode node in ObjTreeView.Nodes)
                    {
                        if (node.Text.Contains( master ) == true)
                        {
                            AddSubNode( node.Text.Substring(5), term, img_idx, link_info.DstMac.Hop);
                            break;
                        }
                    }
                }
            }
            ObjTreeView.ExpandAll();

            // Children are added only under existing roots, so when the list is not empty its
            // first entry is always the first root added.
            if ((ObjTreeView.SelectedNode == null) && (ObjNodeList.Count > 0))
            {
                ObjTreeView.SelectedNode = ObjNodeList[0];
            }

            ObjTreeView.ResumeLayout();
        }

        /// <summary>
        /// Does nothing when the list or tree view is missing; each node is matched by the MAC
        /// extracted from its text, so every node showing a listed MAC changes state.
        /// </summary>
        public void SetTreeViewItemCheck(List<string> MacList, bool checkState)
        {
            if ((MacList == null) || (ObjTreeView == null))
            {
                return;
            }
            ObjTreeView.SuspendLayout();
            foreach( TreeNode node in ObjNodeList )
            {     
                if (MacList.Contains(LabelToMac(node.Text)) == true)
                {
                    node.Checked = checkState;
                }
            }

            ObjTreeView.ResumeLayout();
        }

        /// <summary>
        /// Nodes whose text contains no MAC add an empty string to the result.
        /// </summary>
        public List<string> GetCheckedMacList(bool state)
        {
            List<string> checked_mac_list = new List<string>();

            foreach (TreeNode node in ObjNodeList)
            {
                if (node.Checked == state)
                {
                    checked_mac_list.Add(LabelToMac(node.Text));
                }
            }
            return checked_mac_list;
        }

        /// <summary>
        /// Gives the same number as GetCheckedMacList(state).Count without building the list.
        /// </summary>
        public int GetCheckedMacListCount(bool state)
        {
            int count = 0;

            foreach (TreeNode node in ObjNodeList)
            {
                if (node.Checked == state)
                {
                    count ++;
                }
            }
            return count;
        }

        /// <summary>
        /// Only nodes in ObjNodeList are checked; with no selection the result is an empty string.
        /// </summary>
        public string GetSelectedMac()
        {
            foreach (TreeNode node in ObjNodeList)
            {
                if (node.IsSelected)
                {
                    return LabelToMac(node.Text);
                }
            }
            return string.Empty;
        }

        public List<TreeNode>   GetCheckedNodeList(bool checked_state)
        {
            List<TreeNode>  chk_list = new List<TreeNode>();
            foreach (TreeNode node in ObjNodeList)
            {
                if (node.Checked == checked_state)
                {
                    chk_list.Add(node);
                }
            }
            return chk_list;
        }

        /// <summary>
        /// Adds a root unless one with the same text, ignoring its "[nn] " prefix, already exists;
        /// since the hop is not compared, a terminal reached at two hop counts keeps the first one.
        /// </summary>
        protected void AddRootNode(string text, int img_idx, int Hop)
        {
            TreeNode    node;
            // \nを接続図の画面に入れないようにするための対応 ->　addNode(tn, Text)の
            // テキストを修正するため、ここで分離しておく
            string t = text.Replace( @"\n", "");
            foreach( TreeNode tn in ObjTreeView.Nodes ) {
                if (t == tn.Text.Substring(5)) {            // tn.Text has "[nn] ..."
                    return;
                }
            }


                //新規ノード作成
                node = new TreeNode();
                node.Text = "[" + Hop.ToString("D2")+ "] " + t;
                node.ImageIndex = img_idx;
                node.SelectedImageIndex = img_idx;
                //ノードを追加
                ObjTreeView.Nodes.Add(node);
                ObjNodeList.Add(node);  // リストに追加

        }

        /// <summary>
        /// The new child goes under every root whose text without prefix equals master_text;
        /// AddRootNode keeps root texts unique, so that is at most one. A child whose text matches
        /// an existing child of that root is not added again.
        /// </summary>
        protected void AddSubNode(string master_text, string term_text, int img_idx, int Hop)
        {
            TreeNode    node;
            // \nを接続図の画面に入れないようにするための対応 ->　addNode(tn, Text)の
            // テキストを修正するため、ここで分離しておく
            string t = master_text.Replace( @"\n", "");
            // \nを接続図の画面に入れないようにするためのタメの対応 -> addSubNode(tn, subText)の
            // テキストを修正するため、ここで分離しておく
            string st = term_text.Replace( @"\n", "");

            foreach( TreeNode tn in ObjTreeView.Nodes )
            {
                // if( t == tn.Text )のようにするとマッチしない
                // tn.Textからとってきた情報にはrootNodeにだけ"[XX] " というものがついている。
                if (t == tn.Text.Substring(5)) {
                    foreach( TreeNode stn in tn.Nodes )
                    {
                        if (st == stn.Text.Substring(5)) {  
                            return;
                        }
                    }

                        //新規ノード作成
                        node = new TreeNode();
                        node.Text = "[" + Hop.ToString("D2")+ "] " + st;
                        node.ImageIndex = img_idx;
                        node.SelectedImageIndex = img_idx;
                        //ノードを追加
                        tn.Nodes.Add(node);
                        ObjNodeList.Add(node);  // リストに追加
                }
            }
        }

        /// <summary>
        /// The master is read from whichever end of the first matching link is the MAC; "" when the
        /// MAC is in no link.
        /// </summary>
        protected string SearchMasterMac(string mac)
        {
            foreach (List<DrawTopologyLinkInfo> list in ObjDrawTopologyData.LinkList)
            {
                foreach (DrawTopologyLinkInfo link_info in list)
                {
                    if (mac == link_info.FromMac.Mac)
                    {
                        return link_info.FromMasterMac.Mac;
                    }
                    else if (mac == link_info.DstMac.Mac)
                    {
                        return link_info.DstMasterMac.Mac;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Collects each end whose own master field equals master_mac, checking both ends of every
        /// link; AddMacList keeps each MAC once.
        /// </summary>
        protected List<string> GetNetworkMacList(string master_mac)
        {
            List<string> mac_list = new List<string>();

            foreach (List<DrawTopologyLinkInfo> list in ObjDrawTopologyData.LinkList)
            {
                foreach (DrawTopologyLinkInfo link_info in list)
                {
                    if (master_mac == link_info.FromMasterMac.Mac)
                    {
                        AddMacList(mac_list, link_info.FromMac.Mac);
                    }
                    if (master_mac == link_info.DstMasterMac.Mac)
                    {
                        AddMacList(mac_list, link_info.DstMac.Mac);
                    }
                }
            }
            return mac_list;
        }

        /// <summary>
        /// Linear scan for an exact match; returns false for a null list or a MAC already present,
        /// true after adding.
        /// </summary>
        protected bool AddMacList(List<string> mac_list, string mac)
        {
            if (mac_list == null) return false;

            foreach (string m in mac_list)
            {
                if (m == mac)
                {
                    return false;
                }
            }
            mac_list.Add(mac);
            return true;
        }

        /// <summary>
        /// Returns right after Remove because continuing a foreach over a list that has been
        /// changed throws InvalidOperationException; only the first match is removed.
        /// </summary>
        protected bool RemoveMacList(List<string> mac_list, string mac)
        {
            if (mac_list == null) return false;

            foreach (string m in mac_list)
            {
                if (m == mac)
                {
                    mac_list.Remove(m);
                    return true;
                }
            }
            return false;
        }

    }
}
