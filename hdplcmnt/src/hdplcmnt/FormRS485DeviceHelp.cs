/*
 * Question wizard that finds where the RS485 master device is connected. NotifyFormPersonalSet
 * must be called before the form is shown: it loads the current settings and shows the first page.
 * Yes, No and Next move forward through GoTo, which pushes the current page onto History, and Back
 * pops it. The answers are kept in MasterConnect, InEth, EthMac and PostMac. Apply writes them to
 * the basic settings form, but only the MAC fields that the result page listed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace hdplcmnt
{
    /// <summary>
    /// RS485マスター機器接続の確認方法。質問に答えながら、RS485マスター機器がどこに接続されて
    /// いるかを確認し、その答えを基本設定画面 (FormRS485BasicSetting) のシリアルデバイス接続フラグと
    /// MACアドレスに反映する。
    /// </summary>
    public class FormRS485DeviceHelp : Form
    {
        // ページ番号 (RS485help01～05 の画像に対応)
        private const int PAGE_ETHER = 0;         // マスター機器はEthernet側か
        private const int PAGE_ETHER_MAC = 1;     // EthernetサーバのMACアドレス
        private const int PAGE_SERIAL = 2;        // マスター機器はこのPLINEのRS485ポートか
        private const int PAGE_POST_MAC = 3;      // シリアルデータ転送先MACアドレス
        private const int PAGE_RESULT = 4;        // 確認結果

        /// <summary>
        /// Indexed by the page constants, so the order must match PAGE_ETHER through PAGE_RESULT.
        /// </summary>
        private static readonly string[] Questions = {
            "RS485マスター機器は、Ethernet側（PCなど）に接続されていますか？",
            "EthernetサーバのMACアドレスを入力してください。",
            "RS485マスター機器は、このPLINEのRS485ポートに接続されていますか？",
            "シリアルデータ転送先のMACアドレスを入力してください。",
            "以下の内容を基本設定画面に反映します。",
        };

        protected FormRS485BasicSetting ObjFormPersonalSet;
        protected bool IsBCP2;
        protected int Page;
        /// <summary>
        /// Holds earlier pages for Back; it is empty on the first page, which disables Back.
        /// </summary>
        protected Stack<int> History = new Stack<int>();
        protected bool MasterConnect;
        protected bool InEth;

        private PictureBox pictureBoxHelp;
        private Label labelQuestion;
        private MacAddressInput macAddressInput;
        private Button buttonBack;
        private Button buttonYes;
        private Button buttonNo;
        private Button buttonNext;
        private Button buttonApply;
        private Button buttonCancel;
        private string EthMac;
        private string PostMac;

        public FormRS485DeviceHelp(bool isBCP2)
        {
            this.InitializeComponent();
            this.IsBCP2 = isBCP2;
        }

        /// <summary>
        /// 表示前に呼ぶこと。現在の設定を初期値として読み込む。
        /// </summary>
        public void NotifyFormPersonalSet(FormRS485BasicSetting obj)
        {
            this.ObjFormPersonalSet = obj;
            this.EthMac = obj.GetTextRS485InEthMACAddr();
            this.PostMac = obj.GetTextPostDstMACAddr();
            this.InEth = obj.GetCheckRS485InEthMACAddr();
            // An Ethernet-side master counts as connected, so InEth implies MasterConnect.
            this.MasterConnect = this.InEth || obj.GetCheckRS485MasterConnect();
            this.ShowPage(PAGE_ETHER);
        }

        private Image GetPageImage(int page)
        {
            switch (page)
            {
                case PAGE_ETHER: return Properties.Resources.RS485help01;
                case PAGE_ETHER_MAC: return Properties.Resources.RS485help02;
                case PAGE_SERIAL: return Properties.Resources.RS485help03;
                case PAGE_POST_MAC: return Properties.Resources.RS485help04;
                // The default case covers PAGE_RESULT and any other value.
                default: return Properties.Resources.RS485help05;
            }
        }

        private void ShowPage(int page)
        {
            this.Page = page;
            this.pictureBoxHelp.Image = GetPageImage(page);
            this.labelQuestion.Text = Questions[page];

            bool question = (page == PAGE_ETHER || page == PAGE_SERIAL);
            bool mac_input = (page == PAGE_ETHER_MAC || page == PAGE_POST_MAC);
            // Yes/No appear only on the two question pages and Next only on the MAC pages; No,
            // Next and Apply share one position, and only one of them is visible on a given page.
            this.buttonYes.Visible = question;
            this.buttonNo.Visible = question;
            this.buttonNext.Visible = mac_input;
            this.buttonApply.Visible = (page == PAGE_RESULT);
            this.buttonBack.Enabled = (this.History.Count > 0);
            this.macAddressInput.Visible = mac_input;

            // The input is filled from the stored value, so returning to a MAC page shows the
            // address entered earlier.
            if (page == PAGE_ETHER_MAC)
            {
                this.macAddressInput.Text = this.EthMac;
            }
            else if (page == PAGE_POST_MAC)
            {
                this.macAddressInput.Text = this.PostMac;
            }
            else if (page == PAGE_RESULT)
            {
                string flag;
                // No master gives the client flag (server/client on BCP2), an Ethernet master
                // gives Ethernet server, and a master on this port gives serial server
                // (server/client on BCP2).
                if (!this.MasterConnect)
                    flag = this.IsBCP2 ? "シリアル サーバ/クライアント" : "シリアル クライアント（スレーブ機器を接続）";
                else if (this.InEth)
                    flag = "Ethernet サーバ";
                else
                    flag = this.IsBCP2 ? "シリアル サーバ/クライアント" : "シリアル サーバ";
                this.labelQuestion.Text = Questions[page] + "\r\nシリアルデバイス接続フラグ： " + flag;
                if (this.InEth)
                    this.labelQuestion.Text += "\r\nEthernetサーバのMACアドレス： " + this.EthMac;
                if (this.AsksPostMac())
                    this.labelQuestion.Text += "\r\nシリアルデータ転送先MACアドレス： " + this.PostMac;
            }
        }

        /// <summary>
        /// 転送先MACアドレスは、基本設定画面で入力可能になる場合だけ尋ねる
        /// (マスター接続時、またはBCP2の場合)。
        /// </summary>
        private bool AsksPostMac()
        {
            // For example, with no master and not BCP2 this returns false: the transfer MAC page
            // is skipped and Apply leaves that field unchanged.
            return this.MasterConnect || this.IsBCP2;
        }

        private void GoTo(int page)
        {
            // The current page is pushed before the new one is shown, so Back returns here.
            this.History.Push(this.Page);
            this.ShowPage(page);
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            this.MasterConnect = true;
            // Yes on the Ethernet question means an Ethernet-side master; Yes on the serial
            // question means this port, so InEth becomes false.
            this.InEth = (this.Page == PAGE_ETHER);
            this.GoTo(this.InEth ? PAGE_ETHER_MAC : PAGE_POST_MAC);
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            // No on the first question only moves to the serial question; the flags change when
            // that question is answered.
            if (this.Page == PAGE_ETHER)
            {
                this.GoTo(PAGE_SERIAL);
                return;
            }
            this.MasterConnect = false;
            this.InEth = false;
            this.GoTo(this.AsksPostMac() ? PAGE_POST_MAC : PAGE_RESULT);
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Next is refused until the input reports its mask complete.
            if (!this.macAddressInput.MaskCompleted)
            {
                MessageBox.Show("MACアドレスを正しく入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Only the two MAC pages show Next, so the else branch handles the transfer MAC page.
            if (this.Page == PAGE_ETHER_MAC)
            {
                this.EthMac = this.macAddressInput.Text;
                this.GoTo(PAGE_POST_MAC);
            }
            else
            {
                this.PostMac = this.macAddressInput.Text;
                this.GoTo(PAGE_RESULT);
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Back changes only the page; flags and MACs keep their values until the question is
            // answered again.
            this.ShowPage(this.History.Pop());
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            this.ObjFormPersonalSet.SetSerialMasterDeviceConnect(this.MasterConnect, this.InEth);
            // The Ethernet MAC is written only when the master is on the Ethernet side, matching
            // what the result page showed.
            if (this.InEth)
            {
                this.ObjFormPersonalSet.SetTextRS485InEthMACAddr(this.EthMac);
            }
            if (this.AsksPostMac())
            {
                this.ObjFormPersonalSet.SetTextPostDstMACAddr(this.PostMac);
            }
            // Cancel carries DialogResult.Cancel and is the CancelButton, so Esc or Cancel closes
            // the form without writing anything.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.pictureBoxHelp = new System.Windows.Forms.PictureBox();
            this.labelQuestion = new System.Windows.Forms.Label();
            this.macAddressInput = new hdplcmnt.MacAddressInput();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxHelp
            // 
            this.pictureBoxHelp.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxHelp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxHelp.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxHelp.Name = "pictureBoxHelp";
            this.pictureBoxHelp.Size = new System.Drawing.Size(520, 300);
            this.pictureBoxHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxHelp.TabIndex = 0;
            this.pictureBoxHelp.TabStop = false;
            // 
            // labelQuestion
            // 
            this.labelQuestion.Location = new System.Drawing.Point(12, 322);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(520, 76);
            this.labelQuestion.TabIndex = 1;
            // 
            // macAddressInput
            // 
            this.macAddressInput.Location = new System.Drawing.Point(14, 401);
            this.macAddressInput.Name = "macAddressInput";
            this.macAddressInput.Size = new System.Drawing.Size(130, 19);
            this.macAddressInput.TabIndex = 2;
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(12, 436);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 28);
            this.buttonBack.TabIndex = 3;
            this.buttonBack.Text = "< 戻る";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonYes
            // 
            this.buttonYes.Location = new System.Drawing.Point(295, 436);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 28);
            this.buttonYes.TabIndex = 4;
            this.buttonYes.Text = "はい";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            // 
            // buttonNo
            // 
            this.buttonNo.Location = new System.Drawing.Point(376, 436);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(75, 28);
            this.buttonNo.TabIndex = 5;
            this.buttonNo.Text = "いいえ";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(376, 436);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 28);
            this.buttonNext.TabIndex = 6;
            this.buttonNext.Text = "次へ >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(376, 436);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 28);
            this.buttonApply.TabIndex = 7;
            this.buttonApply.Text = "反映";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(457, 436);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 28);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormRS485DeviceHelp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(544, 471);
            this.Controls.Add(this.pictureBoxHelp);
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.macAddressInput);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRS485DeviceHelp";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RS485マスター機器接続の確認方法";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
