namespace hdplcmnt
{
    partial class FormFirmwareUpdateDCRW
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxBootloader = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxNewVersion = new System.Windows.Forms.TextBox();
            this.fileName = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.versionUp = new System.Windows.Forms.Button();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.fileSelect = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.listBoxMaclist = new System.Windows.Forms.ListBox();
            this.textBoxState = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBoxBootloader
            // 
            this.checkBoxBootloader.AutoSize = true;
            this.checkBoxBootloader.Enabled = false;
            this.checkBoxBootloader.Location = new System.Drawing.Point(612, 95);
            this.checkBoxBootloader.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxBootloader.Name = "checkBoxBootloader";
            this.checkBoxBootloader.Size = new System.Drawing.Size(89, 16);
            this.checkBoxBootloader.TabIndex = 16;
            this.checkBoxBootloader.Text = "ブートローダー";
            this.checkBoxBootloader.UseVisualStyleBackColor = true;
            this.checkBoxBootloader.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(414, 75);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(103, 12);
            this.label15.TabIndex = 15;
            this.label15.Text = "アップデートバージョン";
            // 
            // textBoxNewVersion
            // 
            this.textBoxNewVersion.Location = new System.Drawing.Point(521, 72);
            this.textBoxNewVersion.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxNewVersion.Name = "textBoxNewVersion";
            this.textBoxNewVersion.ReadOnly = true;
            this.textBoxNewVersion.Size = new System.Drawing.Size(180, 19);
            this.textBoxNewVersion.TabIndex = 14;
            // 
            // fileName
            // 
            this.fileName.Location = new System.Drawing.Point(41, 39);
            this.fileName.Margin = new System.Windows.Forms.Padding(2);
            this.fileName.Name = "fileName";
            this.fileName.Size = new System.Drawing.Size(660, 19);
            this.fileName.TabIndex = 9;
            this.fileName.TextChanged += new System.EventHandler(this.fileName_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(39, 25);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(136, 12);
            this.label9.TabIndex = 13;
            this.label9.Text = "ファームウェアイメージファイル";
            // 
            // versionUp
            // 
            this.versionUp.Enabled = false;
            this.versionUp.Location = new System.Drawing.Point(649, 138);
            this.versionUp.Margin = new System.Windows.Forms.Padding(2);
            this.versionUp.Name = "versionUp";
            this.versionUp.Size = new System.Drawing.Size(112, 62);
            this.versionUp.TabIndex = 12;
            this.versionUp.Text = "アップデート開始";
            this.versionUp.UseVisualStyleBackColor = true;
            this.versionUp.Click += new System.EventHandler(this.buttonVersionUp_Click);
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(41, 219);
            this.pBar.Margin = new System.Windows.Forms.Padding(2);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(720, 18);
            this.pBar.TabIndex = 11;
            this.pBar.Visible = false;
            // 
            // fileSelect
            // 
            this.fileSelect.Location = new System.Drawing.Point(705, 39);
            this.fileSelect.Margin = new System.Windows.Forms.Padding(2);
            this.fileSelect.Name = "fileSelect";
            this.fileSelect.Size = new System.Drawing.Size(56, 19);
            this.fileSelect.TabIndex = 10;
            this.fileSelect.Text = "選択";
            this.fileSelect.UseVisualStyleBackColor = true;
            this.fileSelect.Click += new System.EventHandler(this.buttonFileSelect_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "ROM files (*.rom,*.img)|*.rom;*.img|All files (*.*)|*.*";
            this.openFileDialog.RestoreDirectory = true;
            this.openFileDialog.Title = "ファームウェアイメージファイル選択";
            // 
            // listBoxMaclist
            // 
            this.listBoxMaclist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxMaclist.FormattingEnabled = true;
            this.listBoxMaclist.ItemHeight = 12;
            this.listBoxMaclist.Location = new System.Drawing.Point(800, 0);
            this.listBoxMaclist.Name = "listBoxMaclist";
            this.listBoxMaclist.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxMaclist.Size = new System.Drawing.Size(222, 256);
            this.listBoxMaclist.TabIndex = 22;
            // 
            // textBoxState
            // 
            this.textBoxState.Location = new System.Drawing.Point(119, 75);
            this.textBoxState.Name = "textBoxState";
            this.textBoxState.ReadOnly = true;
            this.textBoxState.Size = new System.Drawing.Size(100, 19);
            this.textBoxState.TabIndex = 13;
            this.textBoxState.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(43, 79);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 12);
            this.label1.TabIndex = 23;
            this.label1.Text = "更新タイプ";
            this.label1.Visible = false;
            // 
            // FormFirmwareUpdateDCRW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1022, 256);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxState);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.listBoxMaclist);
            this.Controls.Add(this.checkBoxBootloader);
            this.Controls.Add(this.fileSelect);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.fileName);
            this.Controls.Add(this.versionUp);
            this.Controls.Add(this.textBoxNewVersion);
            this.Name = "FormFirmwareUpdateDCRW";
            this.Text = "ファームウェアアップデート TH-PLC-DCRW";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormFirmwareUpdate_FormClosed);
            this.Shown += new System.EventHandler(this.FormVerUp_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.CheckBox checkBoxBootloader;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxNewVersion;
        private System.Windows.Forms.TextBox fileName;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button versionUp;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.Button fileSelect;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ListBox listBoxMaclist;
        private System.Windows.Forms.TextBox textBoxState;
        private System.Windows.Forms.Label label1;
    }
}
