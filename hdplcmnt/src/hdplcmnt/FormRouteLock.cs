/*
 * Builds one grid row per MAC passed to Notify, skipping unknown terminals and master terminals,
 * and keeps the real MAC in each row's Tag. The set button collects only the rows whose chosen
 * label differs from the current label. Those requests are then sent as a chain: each answer
 * arrives in the callback, is moved to the UI thread, records any failure, advances RequestCounter
 * and sends the next request. After the last answer the form is enabled again. If any request
 * succeeded, a topology redraw is queued for after this dialog closes, and any failures are
 * reported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HDPLC_MANAGER;

namespace hdplcmnt
{
    /// <summary>
    /// 優先経路設定。トポロジー画面でチェックした端末 (Master以外) ごとに、優先する上位端末
    /// (LinkUpperHighPriority) を同じネットワークの端末から選んで設定する。「なし」は解除
    /// (00:00:00:00:00:00) を書き込む。設定は1台ずつ順に要求し、終わったらトポロジーを更新する。
    /// </summary>
    public class FormRouteLock : Form
    {
        protected const string NO_LOCK = "なし";
        /// <summary>
        /// Sent as the upper MAC whenever LabelToMac returns an empty string for the chosen label.
        /// </summary>
        protected const string ZERO_MAC = "00:00:00:00:00:00";

        protected FormTopology ObjFormTopology;
        protected HDPLCManager ObjHDPLCManager;
        protected DrawGridView ObjDrawGridView;
        protected DrawTopology ObjDrawTopology;
        protected List<string> Maclist;
        // 設定要求の対象 (端末MAC, 優先経路MAC) と結果
        protected List<KeyValuePair<string, string>> RequestList = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Index into RequestList of the request whose answer is awaited; the callback uses it to
        /// attribute a failure, so only one request may be outstanding at a time.
        /// </summary>
        protected int RequestCounter;
        /// <summary>
        /// Target MACs (RequestList keys) whose answer had a non-zero Result.
        /// </summary>
        protected List<string> FailedList = new List<string>();

        private DataGridView dataGridViewRoute;
        private DataGridViewTextBoxColumn columnTerminal;
        private DataGridViewTextBoxColumn columnUpper;
        private DataGridViewTextBoxColumn columnCurrent;
        private DataGridViewComboBoxColumn columnNew;
        private Label labelInfo;
        private Button buttonSet;
        private Button buttonCancel;

        public FormRouteLock()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 表示前に呼ぶこと。maclist はトポロジーのツリーでチェックされている端末。
        /// </summary>
        public void Notify(FormTopology owner, HDPLCManager managerobj, DrawGridView gridobj, DrawTopology topologyobj, List<string> maclist)
        {
            this.ObjFormTopology = owner;
            this.ObjHDPLCManager = managerobj;
            this.ObjDrawGridView = gridobj;
            this.ObjDrawTopology = topologyobj;
            this.Maclist = maclist;
        }

        private string GetLabel(string mac)
        {
            // Any MAC that MacToInt turns into 0, such as ZERO_MAC, is shown as NO_LOCK, so a
            // cleared priority and the NO_LOCK choice compare equal when set is pressed.
            if (Utility.MacToInt(mac) == 0) return NO_LOCK;
            // Falls back to the raw MAC when the topology has no label for it.
            string label = this.ObjDrawTopology.GetDstMacLabel(mac);
            return (label == "") ? mac : label;
        }

        private void FormRouteLock_Shown(object sender, EventArgs e)
        {
            foreach (string mac in this.Maclist)
            {
                HDPLCMngPLCTerminal term = this.ObjHDPLCManager.GetTerminalInfo(mac);
                if (term == null || term.IsMasterMode()) continue;

                // This label fills the read-only current column and is also the combo's initial
                // value, so an untouched row is skipped when set is pressed.
                string current = GetLabel(this.ObjDrawTopology.GetLinkupperHighPriority(mac));
                int row = this.dataGridViewRoute.Rows.Add(GetLabel(mac), GetLabel(this.ObjDrawTopology.GetBeforeMacAddr(mac)), current);
                // The visible cells hold labels, so Tag keeps the MAC that the request must
                // target.
                this.dataGridViewRoute.Rows[row].Tag = mac;

                // 候補は同じネットワークの端末 (自身を除く)
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)this.dataGridViewRoute.Rows[row].Cells[this.columnNew.Index];
                cell.Items.Add(NO_LOCK);
                List<string> candidates = this.ObjDrawTopology.GetSameNetworkMacList(mac);
                if (candidates != null)
                {
                    foreach (string candidate in candidates)
                    {
                        cell.Items.Add(GetLabel(candidate));
                    }
                }
                // A combo cell whose Value is missing from Items makes the grid raise DataError,
                // so the current label is added when the candidates lack it.
                if (!cell.Items.Contains(current))
                {
                    cell.Items.Add(current);
                }
                cell.Value = current;
            }
            // With no eligible terminal, all being unknown or master, the set button stays
            // disabled.
            this.buttonSet.Enabled = (this.dataGridViewRoute.Rows.Count > 0);
        }

        private void buttonSet_Click(object sender, EventArgs e)
        {
            // Commits a combo choice that is still being edited, so its Value is the one read
            // below.
            this.dataGridViewRoute.EndEdit();
            this.RequestList.Clear();
            this.FailedList.Clear();
            foreach (DataGridViewRow row in this.dataGridViewRoute.Rows)
            {
                string newlabel = (string)row.Cells[this.columnNew.Index].Value;
                if (newlabel == (string)row.Cells[this.columnCurrent.Index].Value) continue;
                // The chosen label is mapped back to a MAC; an empty result is sent as ZERO_MAC.
                string upper = this.ObjDrawTopology.LabelToMac(newlabel);
                this.RequestList.Add(new KeyValuePair<string, string>((string)row.Tag, (upper == "") ? ZERO_MAC : upper));
            }
            if (this.RequestList.Count == 0)
            {
                MessageBox.Show("変更された優先経路はありません。");
                return;
            }

            // The form stays disabled until the last answer arrives; the counter restarts at 0 so
            // that each press begins with the first request.
            this.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            this.RequestCounter = 0;
            RequestSetLinkUpperHighPriority(this.RequestList[0]);
        }

        protected void RequestSetLinkUpperHighPriority(KeyValuePair<string, string> req)
        {
            // Each request carries this form's callback, and that callback is what sends the next
            // request.
            ReqMultiHopSetLinkUpperHighPriorityEvent obj = new ReqMultiHopSetLinkUpperHighPriorityEvent();
            obj.TargetMacAddr = req.Key;
            obj.LinkUpperHighPriority = req.Value;
            obj.CallBack = new AbstractEventArgs.DelegateCallback(CallBackAnsSetLinkUpperHighPriority);
            this.ObjHDPLCManager.Request(obj);
        }

        protected void CallBackAnsSetLinkUpperHighPriority(AbstractEventArgs e)
        {
            // 受信スレッドから呼ばれた場合は、画面のスレッドへ処理を移す
            if (this.InvokeRequired)
            {
                // Reruns this method on the UI thread with the same event object, letting the
                // receiving thread return at once.
                this.BeginInvoke(new AbstractEventArgs.DelegateCallback(CallBackAnsSetLinkUpperHighPriority), new object[] { e });
                return;
            }

            // A Result of 0 counts as success; any other value marks the current target as failed.
            AnsMultiHopSetLinkUpperHighPriorityEvent ans = (AnsMultiHopSetLinkUpperHighPriorityEvent)e;
            if (ans.Result != 0)
            {
                this.FailedList.Add(this.RequestList[this.RequestCounter].Key);
            }

            // 1台ずつ順に設定する
            this.RequestCounter++;
            if (this.RequestCounter < this.RequestList.Count)
            {
                RequestSetLinkUpperHighPriority(this.RequestList[this.RequestCounter]);
                return;
            }

            this.Cursor = Cursors.Default;
            this.Enabled = true;
            // Runs only if at least one request succeeded; the handler is attached here so the
            // redraw is posted to the topology form once, after this dialog closes.
            if (this.FailedList.Count < this.RequestList.Count)
            {
                // 設定値はDBに書き込まれているので、表示を更新する。この画面の表示中はトポロジー画面が
                // 無効 (Mono) で描かれないので、閉じた後に描き直す
                this.FormClosed += (s, a) => this.ObjFormTopology.BeginInvoke(new MethodInvoker(this.ObjFormTopology.UpdateTopology));
                this.ObjDrawGridView.Update();
            }
            // The dialog closes only when every request succeeded. Otherwise it stays open, and
            // the current column still holds the old labels, so pressing set again resends every
            // changed row, including those that succeeded.
            if (this.FailedList.Count == 0)
            {
                MessageBox.Show("優先経路を設定しました。");
                Close();
                return;
            }
            string msg = "優先経路の設定に失敗したPLINEがあります。\r\nご確認下さい。\r\n";
            foreach (string fail in this.FailedList)
            {
                msg = msg + fail + "\r\n";
            }
            MessageBox.Show(msg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.dataGridViewRoute = new System.Windows.Forms.DataGridView();
            this.columnTerminal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnUpper = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCurrent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnNew = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.labelInfo = new System.Windows.Forms.Label();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRoute)).BeginInit();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(12, 9);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(760, 18);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "チェックした端末の優先経路（優先して接続する上位端末）を選択してください。「なし」を選ぶと解除します。";
            // 
            // dataGridViewRoute
            // 
            this.dataGridViewRoute.AllowUserToAddRows = false;
            this.dataGridViewRoute.AllowUserToDeleteRows = false;
            this.dataGridViewRoute.AllowUserToResizeRows = false;
            this.dataGridViewRoute.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRoute.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnTerminal,
            this.columnUpper,
            this.columnCurrent,
            this.columnNew});
            this.dataGridViewRoute.Location = new System.Drawing.Point(12, 30);
            this.dataGridViewRoute.Name = "dataGridViewRoute";
            this.dataGridViewRoute.RowHeadersVisible = false;
            this.dataGridViewRoute.RowTemplate.Height = 21;
            this.dataGridViewRoute.Size = new System.Drawing.Size(760, 280);
            this.dataGridViewRoute.TabIndex = 1;
            // 
            // columnTerminal
            // 
            this.columnTerminal.HeaderText = "端末";
            this.columnTerminal.Name = "columnTerminal";
            this.columnTerminal.ReadOnly = true;
            this.columnTerminal.Width = 190;
            // 
            // columnUpper
            // 
            this.columnUpper.HeaderText = "現在の上位端末";
            this.columnUpper.Name = "columnUpper";
            this.columnUpper.ReadOnly = true;
            this.columnUpper.Width = 180;
            // 
            // columnCurrent
            // 
            this.columnCurrent.HeaderText = "現在の優先経路";
            this.columnCurrent.Name = "columnCurrent";
            this.columnCurrent.ReadOnly = true;
            this.columnCurrent.Width = 180;
            // 
            // columnNew
            // 
            this.columnNew.HeaderText = "新しい優先経路";
            this.columnNew.Name = "columnNew";
            this.columnNew.Width = 190;
            // 
            // buttonSet
            // 
            this.buttonSet.Location = new System.Drawing.Point(616, 317);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(75, 28);
            this.buttonSet.TabIndex = 2;
            this.buttonSet.Text = "設定";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(697, 317);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 28);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormRouteLock
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(784, 355);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.dataGridViewRoute);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRouteLock";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "優先経路設定";
            this.Shown += new System.EventHandler(this.FormRouteLock_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRoute)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
