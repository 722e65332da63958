/*
 * Lets the user give the checked master units one shared pass list or block list of terminal MACs.
 * Shown collects the checked masters, then sets up the list editor and the master picker, which
 * gets UpdateTerminalInfo as its callback. Picking a master starts a chain of two requests: the
 * limit mode, then the registered list. The form stays disabled until that chain ends. Each answer
 * is re-posted to the UI thread before its callback body runs. Save writes the same mode and list
 * to each target master in turn, keeping the failed ones as the next targets, and offers a restart
 * once all succeed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace hdplcmnt
{
    /// <summary>
    /// Connection-limit window for master units: which terminals may connect to the checked
    /// masters (pass list or block list). Twin of FormConnectControlTerminal. Notify must be called
    /// before Shown, because Shown builds the unit lists from the grid and ObjHDPLCManager.
    /// </summary>
    public class FormConnectControlMaster : Form
    {
        /// <summary>
        /// Supplies the checked MACs and all known MACs, plus the value formatting; set by Notify.
        /// </summary>
        protected DrawGridView ObjDrawGridView = null;

        /// <summary>
        /// Resolves a MAC to its terminal record and carries every request, restart and
        /// failed-restart list.
        /// </summary>
        protected HDPLC_MANAGER.HDPLCManager ObjHDPLCManager = null;
        /// <summary>
        /// Built in Shown, and replaced after a failed save or a failed restart, so the next Save
        /// only targets what is left.
        /// </summary>
        protected List<string> MasterMacList = null;            //設定対象Masterのmacリスト
        /// <summary>
        /// Rebuilt at the start of each save run and filled by CallBackAnsSetTermMAC.
        /// </summary>
        protected List<string> FailedMacList = null;            //設定に失敗したMasterのmacリスト
        /// <summary>
        /// Used as a queue: each request goes to index 0, and its answer removes index 0 before the
        /// next request is sent.
        /// </summary>
        protected List<string> SetMacList = null;               //設定中のMasterのmacリスト
        /// <summary>
        /// Set by GetLimitFunc and read by RequestGetTermMACList, so the second request always
        /// targets the master of the first.
        /// </summary>
        protected HDPLC_MANAGER.HDPLCMngPLCTerminal CurrentTerm = null;    //選択されているMaster
        /// <summary>
        /// Starts true and is only ever ANDed, so with no checked masters it stays true.
        /// </summary>
        protected bool IsBCP2 = true;

        public FormConnectControlMaster()
        {
            InitializeComponent();
        }

        //親画面から画面を使うのに必要なものをセットする関数
        public void Notify(HDPLC_MANAGER.HDPLCManager manageobj, DrawGridView gridobj)
        {
            this.ObjHDPLCManager = manageobj;
            this.ObjDrawGridView = gridobj;
        }

        /// <summary>
        /// The checked units that are masters. The BCP2 flag is ANDed across them, so one older
        /// master hides the block list for the whole batch.
        /// </summary>
        protected void setMasterList()
        {
            // Replaced rather than appended to, so each call starts from the grid's current
            // checks.
            MasterMacList = new List<string>();

            foreach (string mac in ObjDrawGridView.GetCheckedMacList())
            {
                HDPLC_MANAGER.HDPLCMngPLCTerminal term = ObjHDPLCManager.GetTerminalInfo(mac);
                // MACs unknown to the manager and units not in master mode are silently left out.
                if (term == null || !term.IsMasterMode()) continue;
                MasterMacList.Add(mac);
                // Example: with three checked masters where one reports false, the flag ends false
                // for all three.
                IsBCP2 = IsBCP2 & term.IsBCP2();
            }
        }

        /// <summary>
        /// Offers every known terminal of the grid that is not registered yet: answering ones in
        /// the first list box, silent ones (休止) in the second.
        /// </summary>
        protected void SetTermList()
        {
            foreach (string mac in ObjDrawGridView.GetMacList())
            {
                HDPLC_MANAGER.HDPLCMngPLCTerminal term = ObjHDPLCManager.GetTerminalInfo(mac);
                // Skipping MACs already registered keeps a terminal from showing in two boxes at
                // once.
                if (term == null || PassBlocklistX.IsRegistInList(mac)) continue;
                // SKIP matches neither case, so masters are never offered as candidates.
                switch (RevertMacList(mac, term))
                {
                    case PassBlocklist.LISTBOX_KIND.LISTBOX_1:
                        PassBlocklistX.ListAdd1(mac);
                        break;
                    case PassBlocklist.LISTBOX_KIND.LISTBOX_2:
                        PassBlocklistX.ListAdd2(mac);
                        break;
                }
            }
        }

        /// <summary>
        /// Called back by macListX when a master is picked, and reloads the editor for that master.
        /// </summary>
        protected void UpdateTerminalInfo(HDPLC_MANAGER.HDPLCMngPLCTerminal term)
        {
            GetLimitFunc(term);
        }

        /// <summary>
        /// Disables the form until the two answers (limit mode, then registered list) are in.
        /// </summary>
        protected void GetLimitFunc(HDPLC_MANAGER.HDPLCMngPLCTerminal term)
        {
            // Re-enabled only at the end of the chain, in CallBackGetTermMACList, or early when
            // the mode answer is null.
            Enabled = false;
            // Cleared first so entries from the previously picked master do not mix with the new
            // ones.
            PassBlocklistX.AlltListClear();
            CurrentTerm = term;

            var evt = new HDPLC_MANAGER.ReqMultiHopGetCONAPPParamEvent();
            evt.MacAddr = term.Mac;
            // The mode answer starts the second request, so the two are never in flight together.
            evt.CallBack = CallBackGetCONAPPparam;
            ObjHDPLCManager.Request(evt);
        }

        //接続Terminal取得
        protected void RequestGetTermMACList()
        {
            var evt = new HDPLC_MANAGER.ReqMultiHopGetTermMACListEvent();
            // Sends the flag combined over all checked masters, not the picked master's own flag.
            evt.IsBCP2 = IsBCP2;
            evt.MasterMacAddr = CurrentTerm.Mac;
            evt.CallBack = CallBackGetTermMACList;
            ObjHDPLCManager.Request(evt);
        }

        //設定: 選択中のMasterすべてに、1台ずつ順に同じリストを書き込む
        protected void RequestSetTermMAC()
        {
            Cursor = Cursors.WaitCursor;
            Enabled = false;
            macListX.ClearSelected();
            // The save order comes from the master picker's sorting of the target list.
            SetMacList = macListX.SortedMacList(MasterMacList);
            FailedMacList = new List<string>();
            // Only the first request is sent here; CallBackAnsSetTermMAC sends each following one.
            RequestSetTermMACNext();
        }

        /// <summary>
        /// Expects SetMacList to be non-empty; it reads the editor's current mode and list for each
        /// master, so all masters get identical settings.
        /// </summary>
        protected void RequestSetTermMACNext()
        {
            var evt = new HDPLC_MANAGER.ReqMultiHopSetTermMACListEvent();
            evt.MasterMacAddr = SetMacList[0];
            evt.TermLimitFunc = (int)PassBlocklistX.WLBLchecked;
            evt.TermMacList = PassBlocklistX.RegistList;
            evt.CallBack = CallBackAnsSetTermMAC;
            ObjHDPLCManager.Request(evt);
        }

        /// <summary>
        /// Terminals go back to the first list box when they answered, to the second when they are
        /// silent; masters are dropped.
        /// </summary>
        protected PassBlocklist.LISTBOX_KIND RevertMacList(string Mac, HDPLC_MANAGER.HDPLCMngPLCTerminal term)
        {
            // Also handed to PassBlocklistX in Shown, so the editor sorts entries with the same
            // rule.
            if (term.IsMasterMode()) return PassBlocklist.LISTBOX_KIND.SKIP;
            if (term.IsGet == 1) return PassBlocklist.LISTBOX_KIND.LISTBOX_1;
            return PassBlocklist.LISTBOX_KIND.LISTBOX_2;
        }

        /// <summary>
        /// Signature used to re-post the manager's answers onto the UI thread with BeginInvoke.
        /// </summary>
        protected delegate void DelegateCallback(AbstractEventArgs e);

        protected void CallBackAnsSetTermMAC(AbstractEventArgs e)
        {
            // Answers may arrive off the UI thread; the body only runs after the re-post, since it
            // touches controls.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DelegateCallback(CallBackAnsSetTermMAC), e);
                return;
            }
            var evt = (HDPLC_MANAGER.AnsMultiHopSetTermMACListEvent)e;
            // Any non-zero Result counts as a failure. Example: for targets A, B and C where B
            // fails, FailedMacList ends as [B].
            if (evt.Result != 0) FailedMacList.Add(SetMacList[0]);
            SetMacList.RemoveAt(0);
            // Only the answer for the last master gets past this point.
            if (SetMacList.Count > 0)
            {
                RequestSetTermMACNext();
                return;
            }

            // The cursor and the form are restored only after every master has answered.
            Cursor = Cursors.Default;
            Enabled = true;
            if (FailedMacList.Count == 0)
            {
                MessageBox.Show("接続制御設定(Master用)が完了しました。");

                if (MessageBox.Show("設定を有効にするには、再起動が必要です。\r\n再起動しますか？", "再起動の確認",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                 == DialogResult.Yes)
                {
                    // After a fully successful save, the restart covers all target masters; its
                    // bool tells whether each of them restarted.
                    bool reset_result = ObjHDPLCManager.ResetSys(macListX.SortedMacList(MasterMacList), null);
                    Cursor.Current = Cursors.Default;

                    if (reset_result)
                    {
                        MessageBox.Show("再起動が完了しました。");
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The target list becomes the manager's failed-restart list and is
                        // redrawn, so a further Save covers only those masters.
                        MasterMacList = ObjHDPLCManager.GetFaildMacList();
                        macListX.DrawMacList(MasterMacList);
                    }
                }
                else
                {
                    Close();
                }
            }
            else
            {
                MessageBox.Show("接続制御設定(Master用)に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Saving again retries only the failed masters.
                MasterMacList = FailedMacList;
                // Shows only the failed masters, matching what Save will now target.
                macListX.DrawMacList(MasterMacList);
            }
        }

        //接続Terminal取得関数
        protected void CallBackGetTermMACList(AbstractEventArgs evt)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DelegateCallback(CallBackGetTermMACList), evt);
                return;
            }
            var ansEvt = (HDPLC_MANAGER.AnsMultiHopGetTermMACListEvent)evt;
            // An answer without a list leaves RegistList as it is.
            if (ansEvt != null && ansEvt.TermMacList != null)
            {
                PassBlocklistX.RegistList = ansEvt.TermMacList;
            }
            // Must follow the RegistList assignment, because SetTermList skips MACs that are
            // already registered.
            SetTermList();
            Enabled = true;
        }

        protected void CallBackGetCONAPPparam(AbstractEventArgs evt)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DelegateCallback(CallBackGetCONAPPparam), evt);
                return;
            }
            var ansEvt = (HDPLC_MANAGER.AnsMultiHopGetCONAPPParamEvent)evt;
            // A null answer ends the chain without asking for the registered list.
            if (ansEvt == null)
            {
                Enabled = true;
                return;
            }
            // The mode arrives as an int and is cast straight to the editor's enum.
            PassBlocklistX.WLBLchecked = (PassBlocklist.LIMITFUNC)ansEvt.LimitFunc;
            RequestGetTermMACList();
        }

        /// <summary>
        /// setMasterList must run first, because IsBCP2 is final only after it and the editor
        /// receives it.
        /// </summary>
        private void FormConnectControlMaster_Shown(object sender, EventArgs e)
        {
            setMasterList();

            PassBlocklistX.Notify(ObjHDPLCManager, IsBCP2, "TermPLBLlist",
                                  "TerminalのMACアドレスのパスリスト/ブロックリスト",
                                  "登録済みTerminal", "休止Terminal", "新規追加Terminal",
                                  RevertMacList, 1024);
            // The automatic master list is a terminal-side mode only.
            PassBlocklistX.WLBLdisable(PassBlocklist.LIMITFUNC.AUTOMTLIST);

            // MASTER_ONLY restricts the picker to masters; picking one calls UpdateTerminalInfo.
            macListX.Notify(ObjHDPLCManager, macListX.Height, MasterMacList, UpdateTerminalInfo,
                            hdplcmnt.MacList.FILTER.MASTER_ONLY,
                            hdplcmnt.MacList.DRAWTERMINFO.CLONE);
        }

        private void BtnSet_Click(object sender, EventArgs e)
        {
            // With no target masters left there is nothing to send, so Save does nothing.
            if (MasterMacList.Count == 0) return;
            RequestSetTermMAC();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.BtnSet = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.PassBlocklistX = new hdplcmnt.PassBlocklist();
            this.macListX = new hdplcmnt.MacList();
            this.SuspendLayout();
            // 
            // BtnSet
            // 
            this.BtnSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.BtnSet.Location = new System.Drawing.Point(421, 461);
            this.BtnSet.Name = "BtnSet";
            this.BtnSet.Size = new System.Drawing.Size(103, 36);
            this.BtnSet.TabIndex = 4;
            this.BtnSet.Text = "保存";
            this.BtnSet.UseVisualStyleBackColor = true;
            this.BtnSet.Click += new System.EventHandler(this.BtnSet_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 9);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(155, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "接続できるTerminalを制限します。";
            // 
            // PassBlocklistX
            // 
            this.PassBlocklistX.Location = new System.Drawing.Point(13, 38);
            this.PassBlocklistX.MaxListNum = 1024;
            this.PassBlocklistX.Name = "PassBlocklistX";
            this.PassBlocklistX.RegistListSingle = "";
            this.PassBlocklistX.Size = new System.Drawing.Size(534, 417);
            this.PassBlocklistX.TabIndex = 13;
            this.PassBlocklistX.WLBLchecked = hdplcmnt.PassBlocklist.LIMITFUNC.DISABLE;
            // 
            // macListX
            // 
            this.macListX.Location = new System.Drawing.Point(550, 9);
            this.macListX.Margin = new System.Windows.Forms.Padding(0);
            this.macListX.Name = "macListX";
            this.macListX.SelectedItem = null;
            this.macListX.selectIndex = -1;
            this.macListX.Size = new System.Drawing.Size(160, 488);
            this.macListX.TabIndex = 14;
            // 
            // FormConnectControlMaster
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(715, 509);
            this.Controls.Add(this.macListX);
            this.Controls.Add(this.BtnSet);
            this.Controls.Add(this.PassBlocklistX);
            this.Controls.Add(this.label5);
            this.Name = "FormConnectControlMaster";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "接続制御設定(Master用)";
            this.Shown += new System.EventHandler(this.FormConnectControlMaster_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Button BtnSet;
        private System.Windows.Forms.Label label5;
        private PassBlocklist PassBlocklistX;
        private MacList macListX = null;

        private IContainer components;
    }
}
