/*
 * Confirmation dialog. Notify supplies the manager, the grid and the MAC list, and Load shows that
 * list in a MacList control. On OK, the list, ordered by that control's SortedMacList, goes to
 * HDPLCManager.ResetSys along with the progress bar. The call runs synchronously inside the click
 * handler, so the form is disabled and shows a wait cursor until it returns. On success the dialog
 * closes; on failure the manager's failed list replaces Maclist, is redrawn, and is reported in an
 * error box.
 */
namespace hdplcmnt
{
    using HDPLC_MANAGER;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that restarts the listed adapters, deepest hop first so that no adapter loses the
    /// route to a deeper one before that one has been restarted.
    /// </summary>
    public class FormReboot : Form
    {
        private IContainer components;
        protected DrawGridView ObjDrawGridView;
        protected HDPLCManager ObjHDPLCManager;
        /// <summary>
        /// After a partial failure this holds only the failed MACs, so it is always the set the
        /// next OK will restart.
        /// </summary>
        protected List<string> Maclist;
        private Panel panel1;
        private Panel panel2;
        private ProgressBar pBar;
        private Button button2;
        private Button button1;
        private Panel panel3;
        private PictureBox pictureBoxIcon;
        private TextBox textBox2;
        private MacList macListX;

        public FormReboot()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must be called before the form is shown, because Load and the OK button both read these
        /// references.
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
            // An empty list returns before the UI is touched; a null list would throw here, so
            // Notify must have been given one.
            if (this.Maclist.Count <= 0) return;

            this.macListX.ClearSelected();
            // Disabling the form blocks a second OK while the blocking ResetSys call is running.
            this.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;

            // -- 再起動実行
            bool result = this.ObjHDPLCManager.ResetSys(this.macListX.SortedMacList(this.Maclist), this.pBar);

            Cursor.Current = Cursors.Default;
            this.Enabled = true;
            if (result)
            {
                MessageBox.Show("再起動が完了しました。");
                Close();
                return;
            }

            // 再起動に失敗したPLINEをリストアップする。もう一度OKを押すとそれだけを再起動する
            this.Maclist = this.ObjHDPLCManager.GetFaildMacList();
            this.macListX.DrawMacList(this.Maclist);

            string msg = "再起動に失敗したPLINEがあります。\r\nご確認下さい。\r\n";
            // Appends each failed MAC on its own line; for example, two failures give the two
            // header lines plus two MAC lines.
            foreach (string fail in this.Maclist)
            {
                msg = msg + fail + "\r\n";
            }
            MessageBox.Show(msg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void FormReboot_Load(object sender, EventArgs e)
        {
            // The warning icon is drawn at the top-left of a bitmap sized to the picture box; only
            // the Graphics is disposed, because the bitmap becomes the picture box image.
            Bitmap baseImage = new Bitmap(pictureBoxIcon.Width, pictureBoxIcon.Height);
            Graphics g = Graphics.FromImage(baseImage);
            g.DrawIcon(SystemIcons.Warning, 0, 0);
            g.Dispose();

            pictureBoxIcon.Image = baseImage;

            // Fills the list control once from the MACs passed to Notify, sized to the control's
            // own height; the retry path redraws it with DrawMacList instead.
            this.macListX.Notify(this.ObjHDPLCManager, this.macListX.Height, this.Maclist, null, MacList.FILTER.NONOE, MacList.DRAWTERMINFO.CLONE);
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
            this.textBox2.Text = "\r\nPLINEを再起動します。よろしいですか？";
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
            // FormReboot
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(573, 200);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormReboot";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "再起動";
            this.Load += new System.EventHandler(this.FormReboot_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
