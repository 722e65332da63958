/*
 * Confirmation dialog that initializes a list of PLINE adapters, split on load into 4-AC (IsBCP2)
 * and Gen.3 groups, with non-IsAlreliaDC 4-AC units further split by password kind. Notify must be
 * called before Load, since Load reads the manager and Maclist. OK runs a chain: the
 * special-password command set, then the default-password command set, then RunInitial. Each
 * command stage runs asynchronously through SetSysCmdlist. Its callback moves back to the UI
 * thread and starts the next stage only if no MAC failed. After a failed reset, Maclist and the
 * groups shrink to the failed MACs, so pressing OK again retries only those.
 */
namespace hdplcmnt
{
    using HDPLC_CMD;
    using HDPLC_MANAGER;
    using SQLITE_ACCESS;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormInitial : Form
    {
        private IContainer components;
        protected DrawGridView ObjDrawGridView;
        protected HDPLCManager ObjHDPLCManager;
        protected List<string> Maclist;
        /// <summary>
        /// These four groups are rebuilt by SortMaclist; MaclistQuatro also holds every MAC in the
        /// two password groups.
        /// </summary>
        protected List<string> MaclistQuatroACAlrelia = new List<string>();
        protected List<string> MaclistQuatroACDefault = new List<string>();
        protected List<string> MaclistQuatro = new List<string>();
        protected List<string> MaclistGen3 = new List<string>();
        private Panel panel1;
        private Panel panel2;
        private ProgressBar pBar;
        private Button button2;
        private Button button1;
        private Panel panel3;
        private PictureBox pictureBoxIcon;
        private TextBox textBox2;
        private MacList macListX;
        // -- 初期化時の送信データ
        private string notdat = "FCFFFF00F0FF3FF0FFFF03FCFFFFFFFF0FFFFFFFFFFFFFFF0FC0FFFFFFFFFFFF3FF0FFFFFFFF0F00FCFFFFFFFFFFFFF0FFFFFFFFFF0300000000000000000000";

        public FormInitial()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must run before Load, which passes these objects to macListX and sorts Maclist into
        /// groups.
        /// </summary>
        public void Notify(HDPLCManager managerobj, DrawGridView gridobj, List<string> maclist)
        {
            this.ObjHDPLCManager = managerobj;
            this.ObjDrawGridView = gridobj;
            this.Maclist = maclist;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // An empty list does nothing; a null list throws because Notify was not called.
            if (this.Maclist.Count <= 0) return;
            Cursor.Current = Cursors.WaitCursor;

            // Empty stages are skipped, so the chain starts at the first non-empty stage; the
            // special-password stage starts the default stage from its own callback.
            if (this.MaclistQuatroACAlrelia.Count > 0)
            {
                SetUseTableIndexAndNotchMapPassAlrelia();
            }
            else if (this.MaclistQuatroACDefault.Count > 0)
            {
                SetUseTableIndexAndNotchMapPassDefault();
            }
            else
            {
                RunInitial();
            }
            return;
        }

        private void SetUseTableIndexAndNotchMapPassAlrelia()
        {
            this.macListX.ClearSelected();
            // The whole form stays disabled until a callback reports failure or RunInitial
            // finishes.
            this.Enabled = false;

            List<string> syscmds = new List<string>();
            // Unlock comes first and lock last, so the table index and both notch-table settings
            // sit between them.
            syscmds.Add(string.Format("uf_powerctrl unlock {0}", "YOUR_POWERCTRL_PASSWORD_SPECIAL"));
            syscmds.Add("uf_powerctrlindex set 0");                       // 使用テーブルをデフォルトに設定
            syscmds.Add("uf_not2to28 set " + this.notdat + " 0");           // ノッチNo.変換テーブルをデフォルトに設定
            syscmds.Add("uf_not2to28 set " + this.notdat);                  // ノッチNo.変換テーブルをデフォルトに設定
            syscmds.Add("uf_powerctrl lock");

            // Nothing else is called on obj; the result arrives only as the failed-MAC list passed
            // to the callback.
            SetSysCmdlist obj = new SetSysCmdlist(ObjHDPLCManager, this.macListX.SortedMacList(this.MaclistQuatroACAlrelia), syscmds, new SetSysCmdlist.ansSetSyscmdCallback(CallBackSysCmdlistPassAlrelia));
        }

        protected void CallBackSysCmdlistPassAlrelia(List<string> errmaclist)
        {
            // The callback may run off the UI thread, so it re-enters through BeginInvoke with the
            // same list before touching controls.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Callback(CallBackSysCmdlistPassAlrelia), new object[] { errmaclist });
                return;
            }

            // Only a failure-free stage continues the chain; any failure stops before any reset,
            // and OK restarts from the first stage because the groups are unchanged.
            if (errmaclist.Count == 0)
            {
                if (this.MaclistQuatroACDefault.Count > 0)
                {
                    SetUseTableIndexAndNotchMapPassDefault();
                }
                else
                {
                    RunInitial();
                }
            }
            else
            {
                string msg = "初期化に失敗したPLINEがあります。\r\nご確認下さい。\r\n";
                foreach (string fail in errmaclist)
                {
                    msg = msg + fail + "\r\n";
                }
                Cursor.Current = Cursors.Default;
                MessageBox.Show(msg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Enabled = true;
            }

            return;
        }

        private void SetUseTableIndexAndNotchMapPassDefault()
        {
            this.macListX.ClearSelected();
            this.Enabled = false;

            List<string> syscmds = new List<string>();
            // Same sequence as the special-password stage, differing only in the unlock password.
            syscmds.Add(string.Format("uf_powerctrl unlock {0}", "YOUR_POWERCTRL_PASSWORD_DEFAULT"));
            syscmds.Add("uf_powerctrlindex set 0");                       // 使用テーブルをデフォルトに設定
            syscmds.Add("uf_not2to28 set " + this.notdat + " 0");           // ノッチNo.変換テーブルをデフォルトに設定
            syscmds.Add("uf_not2to28 set " + this.notdat);                  // ノッチNo.変換テーブルをデフォルトに設定
            syscmds.Add("uf_powerctrl lock");

            SetSysCmdlist obj = new SetSysCmdlist(ObjHDPLCManager, this.macListX.SortedMacList(this.MaclistQuatroACDefault), syscmds, new SetSysCmdlist.ansSetSyscmdCallback(CallBackSysCmdlistPassDefault));
        }

        protected void CallBackSysCmdlistPassDefault(List<string> errmaclist)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Callback(CallBackSysCmdlistPassDefault), new object[] { errmaclist });
                return;
            }

            // An empty failure list is the only path to RunInitial from this stage.
            if (errmaclist.Count == 0)
            {
                RunInitial();
            }
            else
            {
                string msg = "初期化に失敗したPLINEがあります。\r\nご確認下さい。\r\n";
                foreach (string fail in errmaclist)
                {
                    msg = msg + fail + "\r\n";
                }
                Cursor.Current = Cursors.Default;
                MessageBox.Show(msg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Enabled = true;
            }

            return;
        }

        private void RunInitial()
        {
            // Both start true, so an empty group counts as success.
            bool result4AC = true;
            bool result3 = true;

            // -- 初期化実行
            if (this.MaclistQuatro.Count > 0)
            {
                // Every 4-AC adapter is reset here, including those that skipped the password
                // pre-steps (IsAlreliaDC).
                result4AC = this.ObjHDPLCManager.InitialDefaultExt(
                    this.macListX.SortedMacList(this.MaclistQuatro),
                    3758618623u,
                    true,
                    this.pBar);

                if (!result4AC)
                {
                    // Maclist now holds only the 4-AC MACs the manager reports as failed.
                    this.Maclist = this.ObjHDPLCManager.GetFaildMacList();
                }
            }

            if (this.MaclistGen3.Count > 0)
            {
                result3 = this.ObjHDPLCManager.InitialDefault(
                    this.macListX.SortedMacList(this.MaclistGen3),
                    HDPLCCmdInitialDefaultWithReset.INITALMODE.FULL,
                    true,
                    this.pBar);

                // If 4-AC fails with [A] and Gen.3 fails with [B], Maclist becomes [A, B]; if only
                // Gen.3 fails, it becomes [B].
                if (!result3)
                {
                    if (!result4AC)
                    {
                        this.Maclist.AddRange(this.ObjHDPLCManager.GetFaildMacList());
                    }
                    else
                    {
                        this.Maclist = this.ObjHDPLCManager.GetFaildMacList();
                    }
                }
            }

            Cursor.Current = Cursors.Default;
            if ( result4AC && result3)
            {
                // 初期化完了
                MessageBox.Show("PLINEの初期化が正常に終了しました。");

                this.Enabled = true;    // 無効のままのフォームは閉じない(Mono)
                Close();
                return;
            }

            // 初期化に失敗したPLINEをリストアップする
            this.macListX.DrawMacList(this.Maclist);
            // Re-sorting narrows every group to the failed MACs, so the next OK also repeats the
            // password stages for failed 4-AC units.
            this.SortMaclist(this.Maclist);

            this.Enabled = true;
            MessageBox.Show("初期化に失敗したPLINEがあります。\r\nご確認下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void FormInitial_Load(object sender, EventArgs e)
        {
            // The system warning icon is drawn onto a bitmap sized to the picture box.
            Bitmap baseImage = new Bitmap(pictureBoxIcon.Width, pictureBoxIcon.Height);
            Graphics g = Graphics.FromImage(baseImage);
            g.DrawIcon(SystemIcons.Warning, 0, 0);
            g.Dispose();

            pictureBoxIcon.Image = baseImage;

            this.macListX.Notify(this.ObjHDPLCManager, this.macListX.Height, this.Maclist, null, MacList.FILTER.NONOE, MacList.DRAWTERMINFO.CLONE);
            SortMaclist(this.Maclist);
        }

        private void SortMaclist(List<string> maclist)
        {
            this.MaclistQuatro.Clear();
            this.MaclistQuatroACAlrelia.Clear();
            this.MaclistQuatroACDefault.Clear();
            this.MaclistGen3.Clear();

            HDPLCMngPLCTerminal term;
            foreach (string mac in maclist) 
            {
                term = this.ObjHDPLCManager.GetTerminalInfo(mac);
                // MACs without terminal info join no group but stay in Maclist; if all are like
                // that, OK reaches RunInitial with both results true and reports success.
                if (term == null) continue;

                if (term.IsBCP2())
                {
                    this.MaclistQuatro.Add(mac);     // 4-AC

                    // IsAlreliaDC units skip both password stages but are still reset because they
                    // remain in MaclistQuatro.
                    if (!term.IsAlreliaDC())
                    {
                        if (term.IsAlreliaPassword())
                        {
                            this.MaclistQuatroACAlrelia.Add(mac);     // 4-AC 専用パスワード品
                        }
                        else
                        {
                            this.MaclistQuatroACDefault.Add(mac);     // 4-AC 標準パスワード品
                        }
                    }
                }
                else
                {
                    this.MaclistGen3.Add(mac);      // Gen.3
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.macListX = new hdplcmnt.MacList();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(573, 200);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.macListX);
            this.panel2.Controls.Add(this.pBar);
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(573, 200);
            this.panel2.TabIndex = 0;
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(12, 151);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(386, 12);
            this.pBar.TabIndex = 10;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(122, 83);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(29, 83);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel3.Controls.Add(this.pictureBoxIcon);
            this.panel3.Controls.Add(this.textBox2);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(410, 77);
            this.panel3.TabIndex = 0;
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new System.Drawing.Point(29, 19);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(44, 42);
            this.pictureBoxIcon.TabIndex = 7;
            this.pictureBoxIcon.TabStop = false;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(94, 19);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(301, 42);
            this.textBox2.TabIndex = 6;
            this.textBox2.Text = "\r\nPLINEを初期化します。よろしいですか？";
            // 
            // macListX
            // 
            this.macListX.Dock = System.Windows.Forms.DockStyle.Right;
            this.macListX.Location = new System.Drawing.Point(413, 0);
            this.macListX.Margin = new System.Windows.Forms.Padding(0);
            this.macListX.Name = "macListX";
            this.macListX.SelectedItem = null;
            this.macListX.selectIndex = -1;
            this.macListX.Size = new System.Drawing.Size(160, 200);
            this.macListX.TabIndex = 11;
            // 
            // FormInitial
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(573, 200);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInitial";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FormInitial_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Lets BeginInvoke re-enter either SetSysCmdlist callback on the UI thread.
        /// </summary>
        protected delegate void Callback(List<string> maclist);
    }
}
