namespace hdplcmnt
{
    partial class FormRS485GroupIDSetting
    {
        private System.ComponentModel.IContainer components = null;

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
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.checkBoxGroupIDBroadcast = new System.Windows.Forms.CheckBox();
            this.label33 = new System.Windows.Forms.Label();
            this.numUpDownExGroupID = new NumericUpDownEx();
            this.label32 = new System.Windows.Forms.Label();
            this.btnSetGroupID = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.listBoxMac = new System.Windows.Forms.ListBox();
            this.groupBox15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExGroupID)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.checkBoxGroupIDBroadcast);
            this.groupBox15.Controls.Add(this.label33);
            this.groupBox15.Controls.Add(this.numUpDownExGroupID);
            this.groupBox15.Location = new System.Drawing.Point(29, 56);
            this.groupBox15.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox15.Size = new System.Drawing.Size(302, 80);
            this.groupBox15.TabIndex = 1;
            this.groupBox15.TabStop = false;
            // 
            // checkBoxGroupIDBroadcast
            // 
            this.checkBoxGroupIDBroadcast.AutoSize = true;
            this.checkBoxGroupIDBroadcast.Location = new System.Drawing.Point(189, 34);
            this.checkBoxGroupIDBroadcast.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxGroupIDBroadcast.Name = "checkBoxGroupIDBroadcast";
            this.checkBoxGroupIDBroadcast.Size = new System.Drawing.Size(96, 16);
            this.checkBoxGroupIDBroadcast.TabIndex = 1;
            this.checkBoxGroupIDBroadcast.Text = "ブロードキャスト";
            this.checkBoxGroupIDBroadcast.UseVisualStyleBackColor = true;
            this.checkBoxGroupIDBroadcast.CheckedChanged += new System.EventHandler(this.checkBoxGroupIDBroadcast_CheckedChanged);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(16, 35);
            this.label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(54, 12);
            this.label33.TabIndex = 12;
            this.label33.Text = "グループID";
            // 
            // numUpDownExGroupID
            // 
            this.numUpDownExGroupID.Location = new System.Drawing.Point(74, 33);
            this.numUpDownExGroupID.Margin = new System.Windows.Forms.Padding(2);
            this.numUpDownExGroupID.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numUpDownExGroupID.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDownExGroupID.Name = "numUpDownExGroupID";
            this.numUpDownExGroupID.Size = new System.Drawing.Size(90, 19);
            this.numUpDownExGroupID.TabIndex = 0;
            this.numUpDownExGroupID.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(26, 24);
            this.label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(123, 12);
            this.label32.TabIndex = 16;
            this.label32.Text = "グループIDを設定します。";
            // 
            // btnSetGroupID
            // 
            this.btnSetGroupID.Location = new System.Drawing.Point(228, 165);
            this.btnSetGroupID.Margin = new System.Windows.Forms.Padding(2);
            this.btnSetGroupID.Name = "btnSetGroupID";
            this.btnSetGroupID.Size = new System.Drawing.Size(103, 36);
            this.btnSetGroupID.TabIndex = 2;
            this.btnSetGroupID.Text = "保存";
            this.btnSetGroupID.UseVisualStyleBackColor = true;
            this.btnSetGroupID.Click += new System.EventHandler(this.btnSetGroupID_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(271, 12);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.Text = "ヘルプ";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(28, 206);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(303, 11);
            this.pBar.TabIndex = 19;
            // 
            // listBoxMac
            // 
            this.listBoxMac.FormattingEnabled = true;
            this.listBoxMac.ItemHeight = 12;
            this.listBoxMac.Location = new System.Drawing.Point(366, 3);
            this.listBoxMac.Name = "listBoxMac";
            this.listBoxMac.Size = new System.Drawing.Size(179, 220);
            this.listBoxMac.TabIndex = 0;
            this.listBoxMac.SelectedIndexChanged += new System.EventHandler(this.listBoxMac_SelectedIndexChanged);
            // 
            // FormRS485GroupIDSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(547, 229);
            this.Controls.Add(this.listBoxMac);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.groupBox15);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.btnSetGroupID);
            this.Name = "FormGroupIDSetting";
            this.Text = "グループID設定";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormGroupIDSetting_FormClosed);
            this.Shown += new System.EventHandler(this.FormGroupIDSetting_Shown);
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExGroupID)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.CheckBox checkBoxGroupIDBroadcast;
        private System.Windows.Forms.Label label33;
        private NumericUpDownEx numUpDownExGroupID;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Button btnSetGroupID;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.ListBox listBoxMac;
    }
}
