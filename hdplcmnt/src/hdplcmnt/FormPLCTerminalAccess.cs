/*
 * Progress dialog for building terminal information. The caller must first supply the manager, the
 * topology form and the access method; Shown then sends the build request with OnNotifyBuildStatus
 * as its callback. Status notifications arrive from the build thread, are moved to the UI thread,
 * are forwarded to the topology form, update the bar and label, and close the dialog on
 * completion. Closing is gated by IsComplete and IsCancelRequested: the first close attempt or
 * Cancel press sends a cancel request, and a second press closes the dialog without waiting.
 */
using System;
using System.Windows.Forms;
using HDPLC_MANAGER;

namespace hdplcmnt
{
    /// <summary>
    /// トポロジー更新時の端末情報取得。表示と同時に端末情報構築をマネージャに要求し、進捗を表示する。
    /// 構築状況はトポロジー画面 (FormTopology.OnNotifyBuildStatus) にも渡し、完了したら閉じる。
    /// キャンセルは端末アクセスキャンセルを要求し、完了通知を待って閉じる。
    /// </summary>
    public class FormPLCTerminalAccess : Form
    {
        protected HDPLCManager ObjHDPLCManager;
        protected FormTopology ObjFormTopology;
        protected bool IsRouteUpdate;
        protected bool IsSequential;
        protected bool IsComplete;
        protected bool IsCancelRequested;

        private Label labelStatus;
        private ProgressBar pBar;
        private Button buttonCancel;

        protected delegate void DelegateFormUpdate(AbstractEventArgs e);

        public FormPLCTerminalAccess()
        {
            this.InitializeComponent();
        }

        public void NotifyHDPLCManager(HDPLCManager obj)
        {
            this.ObjHDPLCManager = obj;
        }

        public void NotifyFormTopology(FormTopology obj)
        {
            this.ObjFormTopology = obj;
        }

        /// <summary>
        /// 取得方法の指定
        /// </summary>
        /// <param name="isRouteUpdate">true: 経路情報の更新 (REQUEST_TERMINAL_INFO_ROUTE_UPDATE)、false: 端末情報の構築</param>
        /// <param name="isSequential">true: 順次アクセス、false: 並列アクセス</param>
        public void SetAccessMethod(bool isRouteUpdate, bool isSequential)
        {
            this.IsRouteUpdate = isRouteUpdate;
            this.IsSequential = isSequential;
        }

        private void FormPLCTerminalAccess_Shown(object sender, EventArgs e)
        {
            // The access method is passed to the manager before the request is sent.
            this.ObjHDPLCManager.SetAccessMethod(this.IsSequential);

            EventArgsRequestTerminalInfoBuild ev = new EventArgsRequestTerminalInfoBuild();
            // Without a route update, the event keeps the ID its constructor sets.
            if (this.IsRouteUpdate)
            {
                ev.EventID = EVENT_ID.REQUEST_TERMINAL_INFO_ROUTE_UPDATE;
            }
            ev.CallBack = this.OnNotifyBuildStatus;
            this.ObjHDPLCManager.Request(ev);
        }

        protected void OnNotifyBuildStatus(AbstractEventArgs e)
        {
            // 完了前に閉じた後の通知は捨てる
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            // 構築スレッドから呼ばれるので、画面のスレッドへ処理を移す
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DelegateFormUpdate(OnNotifyBuildStatus), new object[] { e });
                return;
            }

            EventArgsNotifyBuildStatus ev = (EventArgsNotifyBuildStatus)e;
            this.ObjFormTopology.OnNotifyBuildStatus(ev);

            // The bar is updated only once terminals are found. Value is capped at Maximum, so a
            // GetNum of 7 with a FindNum of 5 shows 5 instead of going out of range.
            if (ev.FindNum > 0)
            {
                this.pBar.Maximum = ev.FindNum;
                this.pBar.Value = Math.Min(ev.GetNum, ev.FindNum);
            }
            this.labelStatus.Text = string.Format("PLINE情報を取得しています。 ({0} / {1})", ev.GetNum, ev.FindNum);

            if (ev.Complete)
            {
                // IsComplete is set before Close so FormClosing lets the close through.
                this.IsComplete = true;
                Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // キャンセル要求後も完了通知が来ない場合は、もう一度押すと閉じる
            if (this.IsCancelRequested)
            {
                this.IsComplete = true;
                Close();
                return;
            }
            this.IsCancelRequested = true;
            this.buttonCancel.Text = "閉じる";
            this.labelStatus.Text = "キャンセルしています。";
            this.ObjHDPLCManager.Request(new EventArgsRequestTerminalAccessCancel());
        }

        private void FormPLCTerminalAccess_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 構築が完了するまでは、最初の閉じる操作をキャンセルとして扱う
            if (!this.IsComplete && !this.IsCancelRequested)
            {
                // Cancelling the close and routing it to the Cancel handler sets
                // IsCancelRequested, so the next close is not blocked.
                e.Cancel = true;
                buttonCancel_Click(sender, e);
            }
        }

        private void InitializeComponent()
        {
            this.labelStatus = new System.Windows.Forms.Label();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(12, 15);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(360, 18);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "PLINE情報を取得しています。";
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(12, 40);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(360, 16);
            this.pBar.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(297, 68);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormPLCTerminalAccess
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(384, 103);
            this.ControlBox = false;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPLCTerminalAccess";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "トポロジー更新";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPLCTerminalAccess_FormClosing);
            this.Shown += new System.EventHandler(this.FormPLCTerminalAccess_Shown);
            this.ResumeLayout(false);

        }
    }
}
