/*
 * A dialog that limits which Master MAC addresses the chosen Terminal devices may connect to,
 * through a pass list or block list. On Shown, the MAC list passed in through Notify is split into
 * Master and Terminal lists, and the two child controls are set up. Picking a terminal sends an
 * asynchronous request for its limit setting. The reply fills the pass/block control with a single
 * Master MAC or, when every known terminal is version 1045b, starts a second request for the
 * registered Master list. Save sends one of two set requests, chosen by that same flag, and then
 * offers a reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace hdplcmnt
{
    public class FormConnectControlTerminal : Form
    {
        protected DrawGridView ObjDrawGridView = null;

        protected HDPLC_MANAGER.HDPLCManager ObjHDPLCManager = null;
        protected List<string> MacList = null;                  //端末選択リストより入力されたMACリスト
        protected List<string> TermMacList = null;              //Terminalのmacリスト
        protected List<string> MasterMacList = null;            //Masterのmacリスト
        protected HDPLC_MANAGER.HDPLCMngPLCTerminal CurrentTerm = null;    //選択されている端末
        /// <summary>
        /// Starts true and is ANDed over every terminal the manager knows, so one older terminal
        /// makes it false for the whole dialog.
        /// </summary>
        protected bool TermIsVersin1045b = true;
        /// <summary>
        /// ANDed only over terminals that pass the E4/multihop check in setTermList, unlike the
        /// version flag.
        /// </summary>
        protected bool IsBCP2 = true;


        private FormConnectControlTerminalHelp ObjFormConnectControlTerminalHelp = null;
        
        public FormConnectControlTerminal()
        {
            InitializeComponent();
        }

        //親画面から画面を使うのに必要なものをセットする関数
        public void Notify(HDPLC_MANAGER.HDPLCManager manageobj, DrawGridView gridobj, List<string> maclist)
        {
            // Must be called before the form is shown, because the Shown handler reads MacList and
            // ObjHDPLCManager through setTermList.
            this.ObjHDPLCManager = manageobj;
            this.ObjDrawGridView = gridobj;
            this.MacList = maclist;       //端末選択リスト
        }

        protected void UpdateTerminalInfo(HDPLC_MANAGER.HDPLCMngPLCTerminal term)
        {
            GetLimitFunc(term);
        }

        /// <summary>
        /// Rebuilds both lists from MacList. Both flags are only ever lowered, never reset to true.
        /// </summary>
        protected void setTermList()
        {
            MasterMacList = new List<string>();
            TermMacList = new List<string>();

            foreach (string mac in MacList)
            {
                HDPLC_MANAGER.HDPLCMngPLCTerminal term = ObjHDPLCManager.GetTerminalInfo(mac);
                // MACs the manager does not know are skipped and change neither flag.
                if (term == null) continue;
                // The version check comes before the capability filter, so a terminal with
                // E4Function 0 still lowers this flag but is neither listed nor counted for
                // IsBCP2.
                TermIsVersin1045b = TermIsVersin1045b & term.IsVersion1045b();
                if (term.E4Function != 1 || term.MultihopFunction != 1) continue;
                if (term.IsMasterMode()) MasterMacList.Add(mac);
                else TermMacList.Add(mac);
                IsBCP2 = IsBCP2 & term.IsBCP2();
            }
        }

        /// <summary>
        /// Adds Masters to list 1 and Terminals to list 2, skipping any MAC already registered so
        /// repeated calls add no duplicates.
        /// </summary>
        protected void SetMacList()
        {
            foreach (string mac in MasterMacList)
            {
                if (!PassBlocklistX.IsRegistInList(mac))
                {
                    PassBlocklistX.ListAdd1(mac);
                }
            }
            foreach (string mac in TermMacList)
            {
                if (!PassBlocklistX.IsRegistInList(mac))
                {
                    PassBlocklistX.ListAdd2(mac);
                }
            }
        }

        protected HDPLC_MANAGER.HDPLCMngPLCTerminal GetPLCTerminal(string mac)
        {
            return ObjHDPLCManager.GetTerminalInfo(mac);
        }

        protected void GetLimitFunc(HDPLC_MANAGER.HDPLCMngPLCTerminal term)
        {
            // The form stays disabled until CallBackGetCONAPPparam runs. CurrentTerm is kept
            // because that callback receives only the answer event.
            Enabled = false;
            PassBlocklistX.AlltListClear();
            CurrentTerm = term;

            var evt = new HDPLC_MANAGER.ReqMultiHopGetCONAPPParamEvent();
            evt.MacAddr = term.Mac;
            evt.CallBack = CallBackGetCONAPPparam;
            ObjHDPLCManager.Request(evt);
        }

        protected void DrawTerminalInfo(HDPLC_MANAGER.HDPLCMngPLCTerminal term, PassBlocklist.LIMITFUNC LimitFunc)
        {
            PassBlocklistX.WLBLchecked = LimitFunc;

            // Without 1045b support only one Master MAC can be held, taken from the terminal's
            // PlcMacAddr.
            if (!TermIsVersin1045b)
            {
                PassBlocklistX.RegistListSingle = term.PlcMacAddr;
            }
            else
            {
                // The reply arrives later and assigns RegistList, so SetMacList below runs before
                // that list is filled.
                RequestGetMasterMACList();
            }

            SetMacList();
        }

        //設定
        protected void RequestSetMasterMAC()
        {
            // The wait cursor is only set back to default in CallBackAnsSetMasterMAC.
            Cursor = Cursors.WaitCursor;
            macListX.ClearSelected();

            // Both branches send the same sorted terminal list and limit mode. They differ only in
            // sending one Master MAC or a list, plus the BCP2 flag.
            if (!TermIsVersin1045b)
            {
                var evt = new HDPLC_MANAGER.ReqMultiHopSetMasterMACEvent();
                evt.MasterMacAddr = PassBlocklistX.RegistListSingle;
                evt.TermMacList = macListX.SortedMacList(TermMacList);
                evt.MasterLimitFunc = (int)PassBlocklistX.WLBLchecked;
                evt.CallBack = CallBackAnsSetMasterMAC;
                ObjHDPLCManager.Request(evt);
            }
            else
            {
                var evt = new HDPLC_MANAGER.ReqMultiHopSetMasterMACExEvent();
                evt.IsBCP2 =  IsBCP2;
                evt.MasterMacList = PassBlocklistX.RegistList;
                evt.TermMacList = macListX.SortedMacList(TermMacList);
                evt.MasterLimitFunc = (int)PassBlocklistX.WLBLchecked;
                evt.CallBack = CallBackAnsSetMasterMAC;
                ObjHDPLCManager.Request(evt);
            }
        }

        //接続Master取得
        protected void RequestGetMasterMACList()
        {
            var evt = new HDPLC_MANAGER.ReqMultiHopGetTermMACListEvent();

            // Cleared first, so if the reply is null or empty the list stays empty rather than
            // stale.
            PassBlocklistX.RegistListClear();

            evt.IsBCP2 =  IsBCP2;

            // The Master MAC sent is whatever is currently selected in macListX.
            evt.MasterMacAddr = macListX.GetSelectStrig();
            evt.CallBack = CallBackGetMasterMACList;
            Enabled = false;
            ObjHDPLCManager.Request(evt);
        }

        protected PassBlocklist.LISTBOX_KIND RevertMacList(string Mac, HDPLC_MANAGER.HDPLCMngPLCTerminal term)
        {
           // The list box is chosen only by the terminal's mode: Master mode goes to list 1, all
           // others to list 2.
           if (term.IsMasterMode()) return PassBlocklist.LISTBOX_KIND.LISTBOX_1;
           return PassBlocklist.LISTBOX_KIND.LISTBOX_2;
        }

        protected delegate void DelegateCallback(AbstractEventArgs e);

        protected void CallBackAnsSetMasterMAC(AbstractEventArgs e)
        {
            // A reply may arrive off the UI thread. BeginInvoke posts the same method to the UI
            // thread, where it takes the else branch.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DelegateCallback(CallBackAnsSetMasterMAC), e);
            }
            else
            {
                var evt = (HDPLC_MANAGER.AnsMultiHopSetMasterMACEvent)e;
                // TermMacList is narrowed to the MACs that failed, so an empty result means every
                // terminal accepted the setting.
                TermMacList = macListX.FailedMacList(evt.TermMacList, evt.RsltList);
                Cursor = Cursors.Default;
                if (TermMacList.Count == 0)
                {
                    MessageBox.Show("接続制御設定(Terminal用)が完了しました。");

                    if (MessageBox.Show("設定を有効にするには、再起動が必要です。\r\n再起動しますか？", "再起動の確認",
                         MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                     == DialogResult.Yes)
                    {
                        // The reset goes to every terminal from the request, not only to the
                        // remaining list.
                        bool reset_result = ObjHDPLCManager.ResetSys(macListX.SortedMacList(evt.TermMacList), null);
                        Cursor.Current = Cursors.Default;

                        if (reset_result)
                        {
                            MessageBox.Show("再起動が完了しました。");
                            Close();
                        }
                        else
                        {
                            MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // The failed MACs are redrawn and become TermMacList, so pressing Save
                            // again targets only those.
                            TermMacList = ObjHDPLCManager.GetFaildMacList();
                            macListX.DrawMacList(TermMacList);
                        }
                    }
                    else
                    {
                        Close();
                    }
                }
                else
                {
                    MessageBox.Show("接続制御設定(Terminal用)に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The failed terminals stay in TermMacList, so the next Save resends only to
                    // them.
                    macListX.DrawMacList(TermMacList);
                }
            }
        }

        //接続Master取得関数
        protected void CallBackGetMasterMACList(AbstractEventArgs evt)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DelegateCallback(CallBackGetMasterMACList), evt);
            }
            else
            {
                var ansEvt = (HDPLC_MANAGER.AnsMultiHopGetTermMACListEvent)evt;
                // In either null case the form is re-enabled and the registered list stays as it
                // was cleared.
                if (ansEvt == null || ansEvt.TermMacList == null)
                {
                    Enabled = true;
                    return;
                }
                PassBlocklistX.RegistList = ansEvt.TermMacList;
                Enabled = true;
            }
        }


        protected void CallBackGetCONAPPparam(AbstractEventArgs evt)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DelegateCallback(CallBackGetCONAPPparam), evt);
            }
            else
            {
                var ansEvt = (HDPLC_MANAGER.AnsMultiHopGetCONAPPParamEvent)evt;
                if (ansEvt == null)
                {
                    Enabled = true;
                    return;
                }
                // The integer LimitFunc is cast to the control's enum and drives what
                // DrawTerminalInfo shows.
                DrawTerminalInfo(CurrentTerm, (PassBlocklist.LIMITFUNC)ansEvt.LimitFunc);
                Enabled = true;
            }
        }

        
        private void FormConnectControlTerminal_Shown(object sender, EventArgs e)
        {
            // Must run first, so that IsBCP2 and TermMacList are final before they are handed to
            // the two controls.
            setTermList();

            PassBlocklistX.Notify(ObjHDPLCManager, IsBCP2, "PLBLlist",
                                  "MasterのMACアドレスのパスリスト/ブロックリスト",
                                  "MasterのMACアドレスのリスト", "登録済みTerminal", "新規追加Master",
                                  RevertMacList, 1024);

            // macListX shows only Terminals, and each selection calls UpdateTerminalInfo.
            macListX.Notify(ObjHDPLCManager, macListX.Height, TermMacList, UpdateTerminalInfo,
                            hdplcmnt.MacList.FILTER.NONOE,
                            hdplcmnt.MacList.DRAWTERMINFO.CLONE);
        }

        private void BtnSet_Click(object sender, EventArgs e)
        {
            RequestSetMasterMAC();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Keeps at most one help window. A new one is created only if none exists or the last
            // one was closed.
            if (ObjFormConnectControlTerminalHelp == null || ObjFormConnectControlTerminalHelp.IsDisposed)
            {
                ObjFormConnectControlTerminalHelp = new FormConnectControlTerminalHelp();
                ObjFormConnectControlTerminalHelp.Show();
            }
        }
    
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the controls and wires the Click and Shown handlers. The initial RegistList is
        /// read from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConnectControlTerminal));
            this.BtnSet = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.PassBlocklistX = new hdplcmnt.PassBlocklist();
            this.macListX = new hdplcmnt.MacList();
            this.buttonHelp = new System.Windows.Forms.Button();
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
            this.label5.Text = "接続先のMasterを制限します。";
            // 
            // PassBlocklistX
            // 
            this.PassBlocklistX.Location = new System.Drawing.Point(13, 38);
            this.PassBlocklistX.MaxListNum = 1024;
            this.PassBlocklistX.Name = "PassBlocklistX";
            this.PassBlocklistX.RegistList = ((System.Collections.Generic.List<string>)(resources.GetObject("PassBlocklistX.RegistList")));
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
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(472, 9);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 15;
            this.buttonHelp.Text = "ヘルプ";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // FormConnectControlTerminal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(715, 509);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.macListX);
            this.Controls.Add(this.BtnSet);
            this.Controls.Add(this.PassBlocklistX);
            this.Controls.Add(this.label5);
            this.Name = "FormConnectControlTerminal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "接続制御設定(Terminal用)";
            this.Shown += new System.EventHandler(this.FormConnectControlTerminal_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Button BtnSet;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Label label5;
        private PassBlocklist PassBlocklistX;
        private MacList macListX = null;

        private IContainer components;
    }
}
