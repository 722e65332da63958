/*
 * UserControl that shows MAC address strings in a list box and reports the selected terminal to a
 * caller. Notify stores the manager, the draw callback, the master/terminal filter and the clone
 * mode, fills the list through DrawMacList and selects the first item. Each selection change that
 * reaches listBoxMac_SelectedIndexChanged goes through NotifySelectedTerm. That method looks the
 * MAC up in the manager, hands the terminal (a Clone or the manager's own object) to the callback
 * and records the MAC in LatestSelectedMac. DrawMacList uses that field to reselect the same MAC
 * after a rebuild. The other public methods convert, search and sort MAC lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace hdplcmnt
{
    /// <summary>
    /// PLC端末のリスト
    /// </summary>
    public class MacList : UserControl
    {
        /// <summary>
        /// NotifySelectedTerm passes this callback either a Clone of the manager's terminal or the
        /// terminal itself, as chosen by DRAWTERMINFO.
        /// </summary>
        public delegate void DrawTerminalInfo(HDPLC_MANAGER.HDPLCMngPLCTerminal term);
        public enum DRAWTERMINFO { NONE, CLONE }
        /// <summary>
        /// NONOE lists every address; the other two values keep only masters or only non-masters,
        /// as IsMasterMode reports for each terminal.
        /// </summary>
        public enum FILTER { NONOE, MASTER_ONLY, TERMINAL_ONLY }

        protected DrawTerminalInfo DrawTerminalInfoFunc;                //表示用の関数のポインタ
        protected HDPLC_MANAGER.HDPLCManager ObjHDPLCManager;           //HDPLCManagerのポインタ
        protected FILTER MaclistFilter;                                        //リスト項目のタイプ
        /// <summary>
        /// An empty string means there is no MAC to reselect when DrawMacList rebuilds the list.
        /// </summary>
        protected string LatestSelectedMac = "";           //最後に表示した端末情報
        protected DRAWTERMINFO isDrawTermInfoClone = DRAWTERMINFO.CLONE;            //端末情報は、クローンか？

        private IContainer components;                             //デザイナで利用するもの？
        private ListBox listBoxMac;                                        //リストボックス情報

        /// <summary>
        /// リストボックスで選択されているインデックス位置を取得
        /// </summary>
        public int SelectedIndex
        {
            get { return listBoxMac.SelectedIndex; }
        }

        /// <summary>
        /// リストボックスのアイテムを取得
        /// </summary>
        public ListBox.ObjectCollection Items
        {
            get { return listBoxMac.Items; }
        }

        /// <summary>
        /// リストボックスで選択されているアイテムを取得
        /// </summary>
        public object SelectedItem
        {
            get { return listBoxMac.SelectedItem; }
            set { listBoxMac.SelectedItem = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MacList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 情報をセットする
        /// </summary>
        /// <param name="obj">HDPLC_Managerのポインタ</param>
        /// <param name="height">リストの高さ</param>
        /// <param name="maclist">MACアドレスのリスト</param>
        /// <param name="func">表示用の関数ポインタ</param>
        /// <param name="maclistfilter">端末のタイプ（マスタ・端末）</param>
        /// <param name="isClone">複製から表示を行うか否か</param>
        public void Notify(HDPLC_MANAGER.HDPLCManager obj, int height, List<string> maclist,
            DrawTerminalInfo func, FILTER maclistfilter = FILTER.NONOE, DRAWTERMINFO isClone = DRAWTERMINFO.CLONE)
        {
            //パラメータを保存する
            ObjHDPLCManager = obj;
            // The manager, callback, filter and clone mode are all stored before DrawMacList and
            // the selection below. The filter needs the manager, and the selection raises the
            // event that uses the callback and clone mode.
            DrawTerminalInfoFunc = func;
            SetHeight(height);
            MaclistFilter = maclistfilter;
            isDrawTermInfoClone = isClone;

            //リストボックスの再構築
            DrawMacList(maclist);

            //１つ選択しておく
            if (listBoxMac.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged when the index changes, so the
                // callback runs for the first MAC. This replaces any reselection DrawMacList just
                // made.
                listBoxMac.SelectedIndex = 0;                   //１つめ選択しておく
                LatestSelectedMac = this.GetSelectStrig();     //端末情報を１つ目に更新
                listBoxMac.Focus();                           //フォーカスを移動
            }
        }

        /// <summary>
        /// 高さを更新
        /// </summary>
        /// <param name="height"></param>
        public void SetHeight(int height)
        {
            this.Height = height;
            listBoxMac.Height = height;     //透明カーソルが移動して元に戻らない現象抑止↓も可
            listBoxMac.Update();
        }

        /// <summary>
        /// 端末情報を取得する
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        public HDPLC_MANAGER.HDPLCMngPLCTerminal GetTerminalInfo(string mac)
        {
            return ObjHDPLCManager.GetTerminalInfo(mac);
        }

        /// <summary>
        /// リストボックスで選択されている端末情報を取得する
        /// </summary>
        /// <returns></returns>
        public HDPLC_MANAGER.HDPLCMngPLCTerminal GetSelectedTerminalInfo()
        {
            return ObjHDPLCManager.GetTerminalInfo((string)listBoxMac.SelectedItem);
        }

        /// <summary>
        /// 選択状態のクリアー
        /// </summary>
        public void ClearSelected()
        {
            // Emptying LatestSelectedMac stops the next DrawMacList from reselecting the old MAC.
            LatestSelectedMac = "";
            listBoxMac.SelectedItems.Clear();
        }

        /// <summary>
        ///  MacアドレスのListから端末情報のListを取得する
        /// </summary>
        /// <param name="maclist">MACアドレスリスト</param>
        /// <param name="bclone">複製か？</param>
        /// <returns></returns>
        public List<HDPLC_MANAGER.HDPLCMngPLCTerminal> GetTerminalInfoList(List<string> maclist, bool bclone = true)
        {
            // MACs for which the manager returns null are skipped, so the result can be shorter
            // than maclist; the order of the rest is kept. With bclone true, the default, each
            // entry is term.Clone().
            List<HDPLC_MANAGER.HDPLCMngPLCTerminal> termlist = new List<HDPLC_MANAGER.HDPLCMngPLCTerminal>();

            foreach (string mac in maclist)
            {
                var term = GetTerminalInfo(mac);     //端末情報を取得する
                if (term != null)
                {
                    //端末情報の複製を保存する
                    if (bclone)
                    {
                        termlist.Add(term.Clone());
                    }
                    else
                    {
                        termlist.Add(term);
                    }
                }
            }
            //端末情報のリストを返す
            return termlist;
        }

        /// <summary>
        /// 選択された端末のリストを端末と親子関係を含んでソートした結果を戻す
        /// </summary>
        /// <param name="checkedMacList">端末情報</param>
        /// <returns>ソートしたMac情報</returns>
        public List<string> SortedMacList(List<string> checkedMacList)
        {
            // An empty input returns a new empty list without asking the manager.
            if (checkedMacList.Count == 0)
            {
                return new List<string>();
            }

            List<string> sorted_mac;
            HDPLC_MANAGER.HDPLCMngPLCTerminal term;

            //list of FormMain.HopMac
            List<FormMain.HopMac> hop_list = new List<FormMain.HopMac>();

            foreach (string mac in checkedMacList)
            {
                term = this.ObjHDPLCManager.GetTerminalInfo(mac);
                if (term != null)
                {
                    // MACs unknown to the manager are left out here, so they can reach the result
                    // only through the manager's SortMacList branch.
                    hop_list.Add(new FormMain.HopMac(term.Hop, mac, false));
                }
            }
            // Sorts by hop, largest first: hops 0, 2, 1 become 2, 1, 0. List.Sort does not keep
            // the order of equal hops.
            hop_list.Sort((a, b) => b.hop - a.hop);

            // With at least two known terminals and a largest hop of 0, the manager's SortMacList
            // orders the full checked list. A single terminal, or a largest hop other than 0,
            // takes the hop order built here.
            if ((hop_list.Count > 1) && (hop_list[0].hop == 0))
            {
                //システム名称でマスタが含まれているか
                sorted_mac = ObjHDPLCManager.SortMacList(checkedMacList);
            }
            else
            {
                sorted_mac = new List<string>();
                foreach (FormMain.HopMac sort in hop_list)
                {
                    sorted_mac.Add(sort.mac);
                }
            }

            return sorted_mac;
        }

        /// <summary>
        /// リストアイテムをリストで戻す
        /// </summary>
        /// <returns></returns>
        public List<string> GetMaclist()
        {
            // Copies the items in display order, casting each to string, which holds for items
            // added by DrawMacList.
            List<string> mac_list = new List<string>();

            for (int i = 0; i < listBoxMac.Items.Count; i++)
            {
                mac_list.Add((string)listBoxMac.Items[i]);
            }

            return mac_list;
        }

        /// <summary>
        /// MACアドレスリストを表示する
        /// </summary>
        /// <param name="mac_list"></param>
        public void DrawMacList(List<string> mac_list)
        {
            // A null list leaves the current items and selection untouched; any other list, even
            // an empty one, replaces them.
            if (mac_list == null)
            {
                return;
            }

            listBoxMac.Items.Clear();

            foreach (string mac in mac_list)
            {
                //全てを表示する
                if (MaclistFilter == FILTER.NONOE)
                {
                    listBoxMac.Items.Add(mac);
                }
                else
                {
                    HDPLC_MANAGER.HDPLCMngPLCTerminal term;
                    // With a filter set, each MAC is looked up and IsMasterMode is called on the
                    // result, so every MAC must be known to the manager.
                    term = GetTerminalInfo(mac);

                    //マスタ表示
                    if (MaclistFilter == FILTER.MASTER_ONLY)
                    {
                        //マスタ情報のみ表示
                        if (term.IsMasterMode())
                        {
                            listBoxMac.Items.Add(mac);
                        }
                    }
                    else //端末表示
                    {
                        //端末のみ表示
                        if (term.IsMasterMode() == false)
                        {
                            listBoxMac.Items.Add(mac);
                        }
                    }
                }
            }

            //①可能なら最後に表示した端末情報を選択する。
            if ((LatestSelectedMac != "") && (listBoxMac.Items.Contains(LatestSelectedMac) == true))
            {
                // Selecting the MAC raises SelectedIndexChanged, so the callback runs again for
                // the restored terminal.
                listBoxMac.SelectedItem = LatestSelectedMac;
            }
        }

        /// <summary>
        /// リストの選択位置を設定
        /// </summary>
        public int selectIndex
        {
            get
            {
                return listBoxMac.SelectedIndex;
            }
            set
            {
                // Setting this raises the change event just as a user selection does, so the
                // callback runs; selectIndexWithoutChangedEvent avoids that.
                listBoxMac.SelectedIndex = value;
            }
        }

        /// <summary>
        /// リストの選択位置を変更した際に表示更新を抑止
        /// </summary>
        public int selectIndexWithoutChangedEvent
        {
            set
            {
                //Whiteに戻したとき、移動した時点で違う場所になっていた問題修正(優先この処理を止めておく)
                listBoxMac.SelectedIndexChanged -= listBoxMac_SelectedIndexChanged;
                // The handler is detached for this assignment, so neither the callback nor
                // LatestSelectedMac is updated by this change.
                this.listBoxMac.SelectedIndex = value;
                listBoxMac.SelectedIndexChanged += listBoxMac_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// リストボックスで選択されてるMacアドレスを取得する
        /// </summary>
        public string GetSelectStrig()
        {
            // Returns null when nothing is selected.
            return (string)listBoxMac.SelectedItem;
        }

        /// <summary>
        /// Macアドレス一致を探す
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="maclist"></param>
        /// <returns></returns>
        public int getMatchedIndex(string mac, List<string> maclist)
        {
            // Linear search using ordinal, case-sensitive string equality that returns the first
            // matching index, or -1 when none matches; "b" in [a, b, b] gives 1.
            for (int i = 0; i < maclist.Count; i++)
            {
                if (mac == maclist[i])
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// 結果ステータスが0以外の場合の端末Macアドレスリストを取得する
        /// </summary>
        /// <param name="MacList"></param>
        /// <param name="RstList"></param>
        /// <returns></returns>
        public List<string> FailedMacList(List<string> MacList, List<int> RstList)
        {
            int i;

            List<string> Failedlist = new List<string>();
            // Pairs the two lists by index, so MacList needs at least as many entries as RstList.
            // Results [0, 3, 0] with MACs [a, b, c] give [b].
            for (i = 0; i < RstList.Count; i++)
            {
                if (RstList[i] != 0)
                {
                    Failedlist.Add(MacList[i]);
                }
            }

            return Failedlist;
        }

        /// <summary>
        /// コールバック情報を呼び出す
        /// </summary>
        public void NotifySelectedTerm()
        {
            //ポインタが有るとき
            if (DrawTerminalInfoFunc != null)
            {
                //リストで選択されているかを確認する
                string selected_mac = GetSelectStrig();
                HDPLC_MANAGER.HDPLCMngPLCTerminal term;

                //端末情報を取得する
                term = ObjHDPLCManager.GetTerminalInfo(selected_mac);
                // A MAC the manager does not know leaves the callback uncalled and
                // LatestSelectedMac unchanged.
                if (term != null)
                {
                    //端末情報を表示する
                    if (isDrawTermInfoClone == DRAWTERMINFO.CLONE)
                    {
                        DrawTerminalInfoFunc(term.Clone());
                    }
                    else
                    {
                        DrawTerminalInfoFunc(term);
                    }

                    LatestSelectedMac = selected_mac;
                }
            }
        }

        #region インタフェース

        /// <summary>
        /// Macリストボックスの選択を変更した時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxMac_SelectedIndexChanged(object sender, EventArgs e)
        {
            NotifySelectedTerm();
        }

        #endregion

        /// <summary>
        /// デザイナで利用する
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナで利用する
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxMac = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBoxMac
            // 
            this.listBoxMac.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxMac.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxMac.FormattingEnabled = true;
            this.listBoxMac.ItemHeight = 15;
            this.listBoxMac.Location = new System.Drawing.Point(0, 0);
            this.listBoxMac.Margin = new System.Windows.Forms.Padding(0);
            this.listBoxMac.Name = "listBoxMac";
            this.listBoxMac.Size = new System.Drawing.Size(160, 160);
            this.listBoxMac.TabIndex = 16;
            this.listBoxMac.SelectedIndexChanged += new System.EventHandler(this.listBoxMac_SelectedIndexChanged);
            // 
            // MacList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBoxMac);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MacList";
            this.Size = new System.Drawing.Size(160, 160);
            this.ResumeLayout(false);
        }
    }
}
