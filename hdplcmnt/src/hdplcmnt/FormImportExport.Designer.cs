namespace hdplcmnt
{
	partial class FormImportExport
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.listBoxMaclist = new System.Windows.Forms.ListBox();
			this.buttonImport = new System.Windows.Forms.Button();
			this.buttonExport = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.pBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// listBoxMaclist
			// 
			this.listBoxMaclist.FormattingEnabled = true;
			this.listBoxMaclist.ItemHeight = 12;
			this.listBoxMaclist.Location = new System.Drawing.Point(210, 1);
			this.listBoxMaclist.Name = "listBoxMaclist";
			this.listBoxMaclist.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.listBoxMaclist.Size = new System.Drawing.Size(160, 256);
			this.listBoxMaclist.TabIndex = 5;
			// 
			// buttonImport
			// 
			this.buttonImport.Location = new System.Drawing.Point(40, 147);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(127, 45);
			this.buttonImport.TabIndex = 4;
			this.buttonImport.Text = "設定の復元";
			this.buttonImport.UseVisualStyleBackColor = true;
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// buttonExport
			// 
			this.buttonExport.Location = new System.Drawing.Point(40, 46);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new System.Drawing.Size(127, 41);
			this.buttonExport.TabIndex = 3;
			this.buttonExport.Text = "設定の保存";
			this.buttonExport.UseVisualStyleBackColor = true;
			this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
			// 
			// openFileDialog
			// 
			this.openFileDialog.FileName = "PLINE_SupportTool_MultiHop.ini";
			this.openFileDialog.Filter = "設定ファイル (*.ini)|*.ini";
			// 
			// pBar
			// 
			this.pBar.Location = new System.Drawing.Point(13, 236);
			this.pBar.Name = "pBar";
			this.pBar.Size = new System.Drawing.Size(191, 10);
			this.pBar.TabIndex = 6;
			// 
			// FormImportExport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(372, 258);
			this.Controls.Add(this.pBar);
			this.Controls.Add(this.listBoxMaclist);
			this.Controls.Add(this.buttonImport);
			this.Controls.Add(this.buttonExport);
			this.Name = "FormImportExport";
			this.Text = "設定保存・復元";
			this.Shown += new System.EventHandler(this.FormImportExport_Shown);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListBox listBoxMaclist;
		private System.Windows.Forms.Button buttonImport;
		private System.Windows.Forms.Button buttonExport;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.ProgressBar pBar;
	}
}
