/*
 * Dialog that sets the IP address and subnet mask on every PLINE in a MAC list through
 * HDPLCManager. The caller must call NotifyHDPLCManager and NotifyMacList before showing it,
 * because Shown reads MacList and selecting a MAC queries the manager. Selecting a MAC fills the
 * text boxes with that terminal's stored values. Saving sends the typed values to the whole list,
 * then offers a system reset. Inputs stay disabled while work runs and are re-enabled by
 * InputFormEnabled(true).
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

    public class FormIPAddressSetting : Form
    {
        private IContainer components;
        protected HDPLCManager ObjHDPLCManager;
        /// <summary>
        /// Built in SelectedMacView only when the manager finds the selected MAC; otherwise it
        /// keeps the previous terminal.
        /// </summary>
        protected HDPLCMngPLCTerminal CurrentTerm = null;
        /// <summary>
        /// Targets of both the update and the reset; after a failed reset it is replaced by the
        /// failed MACs only.
        /// </summary>
        protected List<string> MacList;
        private Label label8;
        private TextBox textSubnetMask;
        private Label label2;
        private Button btnSetIPAddr;
        private TextBox textIPAddr;
        private Label label1;
        private ListBox listBoxMacAddr;
        private ProgressBar pBar;

        public void NotifyHDPLCManager(HDPLCManager obj)
        {
            this.ObjHDPLCManager = obj;
        }

        public void NotifyMacList(List<string> maclist)
        {
            this.MacList = maclist;
        }

        public FormIPAddressSetting()
        {
            this.InitializeComponent();
        }

        protected void ShowMacList()
        {
            this.listBoxMacAddr.Items.Clear();
            // MacList must already be set by NotifyMacList; a null list throws here.
            foreach (string mac in this.MacList)
            {
                this.listBoxMacAddr.Items.Add(mac);
            }
        }

        protected void SelectedMacView(string mac)
        {
            HDPLCMngPLCTerminal term = this.ObjHDPLCManager.GetTerminalInfo(mac);
            if (term != null)
            {
                // When the lookup returns null, the text boxes keep whatever the previously
                // selected MAC showed.
                this.CurrentTerm = new HDPLCMngPLCTerminal((SQLiteDataItemPLCTerminal)term);

                this.textIPAddr.Text = this.CurrentTerm.IP.ToString();
                this.textSubnetMask.Text = this.CurrentTerm.Mask.ToString();
            }

            // This is where the inputs disabled in Shown are first re-enabled, because Shown
            // selects index 0 and that lands here.
            this.InputFormEnabled(true);
            Cursor.Current = Cursors.Default;
        }
        protected void RequestSetIPAddr()
        {
            // Only IP and Mask are filled; the flag below limits the update to those common
            // fields.
            HDPLCMngPLCTerminal nextSetTerm = new HDPLCMngPLCTerminal();
            nextSetTerm.IP = this.textIPAddr.Text;
            nextSetTerm.Mask = this.textSubnetMask.Text;

            uint flg = 0;
            flg = HDPLCTerminalInfoUpdater.UPDATE_FLG_COMMON_IP_MASK;
            // The same IP and mask go to every MAC in MacList, not only the one selected; pBar
            // shows progress during this blocking call.
            this.ObjHDPLCManager.UpdateCommonInfo(nextSetTerm, this.MacList, flg, this.pBar);

            Cursor.Current = Cursors.Default;
            if (this.ObjHDPLCManager.GetFaildMacListCount() == 0)
            {
                MessageBox.Show("IPアドレス設定を保存しました。");

                // 再起動
                if (MessageBox.Show("設定を有効にするには、再起動が必要です。\r\n再起動しますか？", "再起動の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)
                    == System.Windows.Forms.DialogResult.Yes)
                {
                    // リセット実行
                    bool result = this.ObjHDPLCManager.ResetSys(this.MacList, this.pBar);

                    Cursor.Current = Cursors.Default;
                    if (result)
                    {
                        MessageBox.Show("再起動が完了しました。");
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // Narrowing MacList means the next save and reset target only the PLINEs
                        // that failed to restart.
                        this.MacList = this.ObjHDPLCManager.GetFaildMacList();
                        this.ShowMacList();
                        this.InputFormEnabled(true);
                    }
                }
                else
                {
                    // フォームクローズ
                    Close();
                }
            }
            else
            {
                // エラーダイアログ表示
                List<string> failMacList = this.ObjHDPLCManager.GetFaildMacList();
                // Each failed MAC is appended on its own line; MacList is left whole, so a retry
                // sends to every MAC again.
                string failMessage = "IPアドレス設定に失敗したPLINEがあります。\r\nご確認下さい。";
                foreach (string mac in failMacList)
                {
                    failMessage = failMessage + "\r\n" + mac;
                }

                MessageBox.Show(failMessage);

                // ボタン、テキストボックスを復活
                this.InputFormEnabled(true);
            }
        }

        protected void InputFormEnabled(bool enabled)
        {
            this.btnSetIPAddr.Enabled = enabled;
            this.listBoxMacAddr.Enabled = enabled;
            this.textIPAddr.Enabled = enabled;
            this.textSubnetMask.Enabled = enabled;
        }

        private void FormIPAddressSetting_Shown(object sender, EventArgs e)
        {
            this.InputFormEnabled(false);
            Cursor.Current = Cursors.WaitCursor;

            // An empty list closes the dialog at once.
            if (this.MacList.Count == 0)
            {
                Close();
                return;
            }

            this.ShowMacList();
            // Selecting index 0 raises SelectedIndexChanged, which loads the first terminal and
            // re-enables the inputs; without it the form stays disabled.
            this.listBoxMacAddr.SelectedIndex = 0;
        }

        private void btnSetIPAddr_Click(object sender, EventArgs e)
        {
            // Disabled so the list and fields cannot change during the blocking update;
            // RequestSetIPAddr re-enables them or closes the form.
            this.InputFormEnabled(false);
            Cursor.Current = Cursors.WaitCursor;

            // IPアドレス保存
            this.RequestSetIPAddr();
        }

        private void listBoxMacAddr_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem can be null, for instance while ShowMacList clears Items.
            if (listBoxMacAddr.SelectedItem == null) return;
            this.SelectedMacView(listBoxMacAddr.SelectedItem.ToString());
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
            this.label8 = new System.Windows.Forms.Label();
            this.textSubnetMask = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSetIPAddr = new System.Windows.Forms.Button();
            this.textIPAddr = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listBoxMacAddr = new System.Windows.Forms.ListBox();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(20, 31);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(244, 12);
            this.label8.TabIndex = 13;
            this.label8.Text = "本製品のIPアドレスとサブネットマスクを設定します。";
            // 
            // textSubnetMask
            // 
            this.textSubnetMask.Location = new System.Drawing.Point(133, 119);
            this.textSubnetMask.Margin = new System.Windows.Forms.Padding(2);
            this.textSubnetMask.Name = "textSubnetMask";
            this.textSubnetMask.Size = new System.Drawing.Size(86, 19);
            this.textSubnetMask.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(50, 122);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "サブネットマスク";
            // 
            // btnSetIPAddr
            // 
            this.btnSetIPAddr.Location = new System.Drawing.Point(161, 173);
            this.btnSetIPAddr.Margin = new System.Windows.Forms.Padding(2);
            this.btnSetIPAddr.Name = "btnSetIPAddr";
            this.btnSetIPAddr.Size = new System.Drawing.Size(103, 36);
            this.btnSetIPAddr.TabIndex = 9;
            this.btnSetIPAddr.Text = "保存";
            this.btnSetIPAddr.UseVisualStyleBackColor = true;
            this.btnSetIPAddr.Click += new System.EventHandler(this.btnSetIPAddr_Click);
            // 
            // textIPAddr
            // 
            this.textIPAddr.Location = new System.Drawing.Point(132, 82);
            this.textIPAddr.Margin = new System.Windows.Forms.Padding(2);
            this.textIPAddr.Name = "textIPAddr";
            this.textIPAddr.Size = new System.Drawing.Size(87, 19);
            this.textIPAddr.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 84);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "IPアドレス";
            // 
            // listBoxMacAddr
            // 
            this.listBoxMacAddr.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listBoxMacAddr.FormattingEnabled = true;
            this.listBoxMacAddr.ItemHeight = 12;
            this.listBoxMacAddr.Location = new System.Drawing.Point(295, 2);
            this.listBoxMacAddr.Name = "listBoxMacAddr";
            this.listBoxMacAddr.Size = new System.Drawing.Size(160, 232);
            this.listBoxMacAddr.TabIndex = 14;
            this.listBoxMacAddr.SelectedIndexChanged += new System.EventHandler(this.listBoxMacAddr_SelectedIndexChanged);
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(3, 213);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(286, 10);
            this.pBar.TabIndex = 15;
            // 
            // FormIPAddressSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(458, 235);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.listBoxMacAddr);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textSubnetMask);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSetIPAddr);
            this.Controls.Add(this.textIPAddr);
            this.Controls.Add(this.label1);
            this.Name = "FormIPAddressSetting";
            this.Text = "IPアドレス設定";
            this.Shown += new System.EventHandler(this.FormIPAddressSetting_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
