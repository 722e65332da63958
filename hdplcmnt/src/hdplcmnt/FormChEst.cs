/*
 * Runs channel estimation between a chosen source terminal and one destination in a dialog, then
 * shows each side's CINR graph, PHY rate and AGC. The caller sets the dialog up with Notify and
 * SetFromDstMac before showing it. A start builds a ReqChEstEvent whose callback,
 * CallBackAnsChEst, is invoked from the measuring thread and moves itself onto the UI thread. Each
 * answer is drawn, logged when CINR debugging is on, and ends the measurement when it is not
 * marked Repeat. Closing during a measurement is postponed until the final answer arrives, using
 * the Measuring and CloseRequested flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using HDPLC_MANAGER;

namespace hdplcmnt
{
    /// <summary>
    /// CINR (Channel Estimate)。トポロジー画面で選んだ端末 (From) と同じネットワークの端末 (Dst)
    /// の間で回線推定を行い、両端のキャリアごとのCINR、物理レート、AGCを表示する。
    /// 繰り返し測定では停止するまで測定を続け、グラフに最小値 (緑) と最大値 (赤) も描く。
    /// PAMをチェックすると、端末の閾値 (Thresh) からPAMごとのキャリア数、FEC、ビットレートを推定する。
    /// </summary>
    public class FormChEst : Form
    {
        public enum STARTUP
        {
            /// <summary>表示後、測定開始ボタンを待つ</summary>
            NONE,
            /// <summary>表示と同時に測定を開始する</summary>
            START
        }

        // CinrToPAM の pamcount の並び
        private static readonly string[] PamNames = { "32PAM", "16PAM", "8PAM", "4PAM", "2PAM", "D2PAM" };

        protected HDPLCManager ObjHDPLCManager;
        protected HDPLCMngPLCTerminal FromTerm;
        protected STARTUP Startup;
        protected bool CinrDebug;
        protected string CinrLogPath;
        protected string CinrLogFile;
        protected string FromMac;
        protected string StartDstMac;
        protected List<string> DstMacList = new List<string>();
        /// <summary>
        /// True from a start until an answer arrives with Repeat false.
        /// </summary>
        protected bool Measuring;
        /// <summary>
        /// Set when the user tries to close during a measurement; the final answer then closes the
        /// form.
        /// </summary>
        protected bool CloseRequested;
        protected DrawChEstGraph GraphFrom;
        protected DrawChEstGraph GraphDst;

        private Label labelFrom;
        private Label labelDst;
        private ComboBox comboBoxDst;
        private CheckBox checkBoxRepeat;
        private CheckBox checkBoxPAM;
        private ComboBox comboBoxPAM;
        private CheckBox checkBoxLDPC;
        private Button buttonStart;
        private Button buttonStop;
        private Label labelResultFrom;
        private Label labelResultDst;
        private Chart chartFrom;
        private Chart chartDst;

        public FormChEst(bool pamEnable, STARTUP startup)
        {
            this.InitializeComponent();
            this.checkBoxPAM.Checked = pamEnable;
            // Index 1 is 16PAM in PamNames, which is the list the combo box is filled from.
            this.comboBoxPAM.SelectedIndex = 1;     // 16PAM (D2PAMまでを対象にする)
            this.Startup = startup;
            this.GraphFrom = new DrawChEstGraph(this.chartFrom);
            this.GraphDst = new DrawChEstGraph(this.chartDst);
        }

        /// <summary>PAM推定のチェック状態 (閉じる時にトポロジー画面が保存する)</summary>
        public bool PamChecked
        {
            get { return this.checkBoxPAM.Checked; }
        }

        /// <summary>
        /// 表示前に呼ぶこと。owner は使用しない。
        /// </summary>
        /// <param name="dstMac">最初に選択しておく送信先MAC (空なら先頭)</param>
        /// <param name="reserved">呼び出し元は常に0を渡す。使用しない。</param>
        public void Notify(FormTopology owner, HDPLCManager managerobj, HDPLCMngPLCTerminal fromterm,
                           bool cinrDebug, string cinrLogPath, string dstMac, int reserved)
        {
            // Only stores references. FormChEst_Shown checks FromTerm, so this must run before the
            // form is shown.
            this.ObjHDPLCManager = managerobj;
            this.FromTerm = fromterm;
            this.CinrDebug = cinrDebug;
            this.CinrLogPath = cinrLogPath;
            this.StartDstMac = dstMac;
        }

        public void SetFromDstMac(string fromMac, string fromLabel, List<string> dstMacList, List<string> dstLabelList)
        {
            this.FromMac = fromMac;
            this.labelFrom.Text = "From： " + fromLabel;
            this.DstMacList.Clear();
            this.comboBoxDst.Items.Clear();
            if (dstMacList != null)
            {
                // ラベルの無いMACは GetDstMacLabelList で除かれるので、ラベルからMACを引き直す
                foreach (string label in dstLabelList)
                {
                    // Takes the first MAC that appears as a substring of the label. A label with
                    // no matching MAC is skipped, so DstMacList and the combo box items always
                    // stay at the same indexes.
                    string mac = dstMacList.Find(m => label.Contains(m));
                    if (mac == null) continue;
                    this.DstMacList.Add(mac);
                    this.comboBoxDst.Items.Add(label);
                }
            }
            // If StartDstMac is not in the list, idx is -1 and the first entry is selected
            // instead.
            int idx = this.DstMacList.IndexOf(this.StartDstMac);
            if (this.comboBoxDst.Items.Count > 0)
            {
                this.comboBoxDst.SelectedIndex = (idx < 0) ? 0 : idx;
            }
        }

        private void FormChEst_Shown(object sender, EventArgs e)
        {
            // With no source terminal or no destination, the start button stays disabled, so
            // StartChEst never runs with an empty selection.
            if (this.FromTerm == null || this.comboBoxDst.Items.Count == 0)
            {
                this.buttonStart.Enabled = false;
                MessageBox.Show("測定できる端末がありません。");
                return;
            }
            if (this.Startup == STARTUP.START)
            {
                StartChEst();
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            StartChEst();
        }

        protected void StartChEst()
        {
            // The combo box index is also the DstMacList index, because SetFromDstMac fills both
            // together.
            string dst_mac = this.DstMacList[this.comboBoxDst.SelectedIndex];
            if (this.ObjHDPLCManager.GetTerminalInfo(dst_mac) == null)
            {
                MessageBox.Show("送信先の端末情報がありません。");
                return;
            }
            // The controls are locked before the request goes out, and unlocked again below if the
            // manager refuses it.
            SetMeasuring(true);
            this.GraphFrom.Initial();
            this.GraphDst.Initial();
            this.CinrLogFile = null;
            if (this.CinrDebug)
            {
                // Example: source MAC 00:11:22:33:44:55 and destination AA:BB:CC:DD:EE:FF give
                // CINR_001122334455_AABBCCDDEEFF_ followed by the start time as yyyyMMddHHmmss,
                // then .csv, in CinrLogPath.
                this.CinrLogFile = Path.Combine(this.CinrLogPath,
                    string.Format("CINR_{0}_{1}_{2:yyyyMMddHHmmss}.csv", this.FromMac.Replace(":", ""), dst_mac.Replace(":", ""), DateTime.Now));
            }

            ReqChEstEvent ev = new ReqChEstEvent();
            ev.FromMac = this.FromMac;
            ev.DstMac = dst_mac;
            ev.Repeat = this.checkBoxRepeat.Checked;
            // The same callback handles every repeated answer and the final one.
            ev.CallBack = new AbstractEventArgs.DelegateCallback(CallBackAnsChEst);
            // 前の測定が終わっていなければ受け付けられない
            if (!this.ObjHDPLCManager.Request(ev))
            {
                SetMeasuring(false);
                MessageBox.Show("測定中のため開始できません。しばらくしてから再度実行して下さい。");
            }
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            RequestCancel();
        }

        protected void RequestCancel()
        {
            // Disabled at once, so the cancel can be sent only once per measurement.
            this.buttonStop.Enabled = false;
            ReqChEstCanEvent ev = new ReqChEstCanEvent();
            // キャンセル時は最後の測定結果が Repeat=false で返る
            ev.CallBack = new AbstractEventArgs.DelegateCallback(CallBackAnsChEst);
            this.ObjHDPLCManager.Request(ev);
        }

        protected void SetMeasuring(bool measuring)
        {
            this.Measuring = measuring;
            this.buttonStart.Enabled = !measuring;
            // Stop is offered only for repeated measurements; a single measurement just waits for
            // its answer.
            this.buttonStop.Enabled = measuring && this.checkBoxRepeat.Checked;
            this.comboBoxDst.Enabled = !measuring;
            this.checkBoxRepeat.Enabled = !measuring;
        }

        protected void CallBackAnsChEst(AbstractEventArgs e)
        {
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            // 測定スレッドから呼ばれるので、画面のスレッドへ処理を移す
            if (this.InvokeRequired)
            {
                // Posts the same call to the UI thread and returns; the posted call then runs with
                // InvokeRequired false.
                this.BeginInvoke(new AbstractEventArgs.DelegateCallback(CallBackAnsChEst), new object[] { e });
                return;
            }

            AnsChEstEvent ans = (AnsChEstEvent)e;
            // 測定していない時のキャンセル応答はデータを持たない
            if (ans.FromCINR != null || ans.DstCINR != null)
            {
                // The destination combo box is disabled while measuring, so the current selection
                // still names the terminal being measured.
                string dst_mac = this.DstMacList[this.comboBoxDst.SelectedIndex];
                HDPLCMngPLCTerminal dst_term = this.ObjHDPLCManager.GetTerminalInfo(dst_mac);

                this.labelResultFrom.Text = "From側  " + DrawResult(this.GraphFrom, this.FromTerm, ans.FromSuccess, ans.FromCINR, ans.FromPhyRate, ans.FromAGC);
                this.labelResultDst.Text = "Dst側  " + DrawResult(this.GraphDst, dst_term, ans.DstSuccess, ans.DstCINR, ans.DstPhyRate, ans.DstAGC);
                WriteLog(ans);
            }

            // An answer without Repeat ends the measurement. If a close was postponed, the form
            // closes now, and FormClosing lets it through because Measuring is false by then.
            if (!ans.Repeat)
            {
                SetMeasuring(false);
                if (this.CloseRequested)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// 片側の結果をグラフに描き、表示する文字列を返す
        /// </summary>
        protected string DrawResult(DrawChEstGraph graph, HDPLCMngPLCTerminal term, bool success, float[] cinr, int phy_rate, int agc)
        {
            if (!success || cinr == null || term == null)
            {
                return "取得できませんでした。";
            }

            float min, max;
            // If the frequency range cannot be found from the terminal's mode, it is calculated
            // from the terminal's clock and channel settings.
            if (Quatro.GetFrequencyRange(term, out min, out max) == Quatro.QUATROMODE.X_ERR)
            {
                Quatro.calcMinMaxFeq(term.QuatroAfeClk, term.QuatroDivNum, term.QuatroChNum, term.QuatroPlcClkSel, out min, out max);
            }
            float[] cinr_all = new float[DrawChEstGraph.CINR_NUM];
            // The graph always gets CINR_NUM values: a shorter array is padded with zeros, and a
            // longer one is cut at CINR_NUM.
            Array.Copy(cinr, cinr_all, Math.Min(cinr.Length, cinr_all.Length));
            graph.RefreshScreen();
            // The repeat flag is passed with the values, so repeated measurements also draw the
            // minimum and maximum curves.
            graph.DrawCinrWithMinMax(cinr_all, this.checkBoxRepeat.Checked, min, max, 0, DrawChEstGraph.CINR_NUM - 1);

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("PHYレート： {0} Mbps    AGC： {1}", Quatro.CorrectPhyrate(phy_rate, term.QuatroPlcClkSel),
                            (agc == HDPLCTerminalInfoChEstGetter.INVALID_AGCVALUE) ? "-" : agc.ToString());
            if (this.checkBoxPAM.Checked)
            {
                int[] pamcount;
                string fecname;
                float bitrate;
                // 選択した最大PAMのビット (32PAM=0x20 … D2PAM=0x01)
                int pam_bit = (int)GarviNia.BCPNMLib.PAM_ENABLED_BIT.PAM_32 >> this.comboBoxPAM.SelectedIndex;
                // The PAM estimate uses the CINR array as received, not the padded copy, together
                // with this terminal's thresholds.
                GarviNia.BCPNMLib.CinrToPAM(cinr, this.checkBoxLDPC.Checked, pam_bit, term.Thresh, out pamcount, out fecname, out bitrate);
                sb.Append("\r\n");
                for (int i = 0; i < pamcount.Length; i++)
                {
                    // pamcount[i] is labelled with PamNames[i], so both must list the PAM types in
                    // the same order.
                    sb.AppendFormat("{0}:{1}  ", PamNames[i], pamcount[i]);
                }
                sb.AppendFormat("  FEC： {0}    ビットレート： {1:f1} Mbps", fecname, bitrate);
            }
            return sb.ToString();
        }

        protected void WriteLog(AnsChEstEvent ans)
        {
            // CinrLogFile is set only when a measurement starts with CINR debugging on, so
            // otherwise nothing is written.
            if (this.CinrLogFile == null)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            // Each answer adds two CSV rows, one per side: the time, the side, the success flag,
            // the PHY rate, the AGC, and then every CINR value if there are any.
            sb.AppendFormat("{0:yyyy/MM/dd HH:mm:ss},From,{1},{2},{3}", DateTime.Now, ans.FromSuccess, ans.FromPhyRate, ans.FromAGC);
            if (ans.FromCINR != null) sb.Append("," + string.Join(",", ans.FromCINR));
            sb.AppendLine();
            sb.AppendFormat("{0:yyyy/MM/dd HH:mm:ss},Dst,{1},{2},{3}", DateTime.Now, ans.DstSuccess, ans.DstPhyRate, ans.DstAGC);
            if (ans.DstCINR != null) sb.Append("," + string.Join(",", ans.DstCINR));
            sb.AppendLine();
            // AppendAllText creates the file on the first answer and appends to it after that.
            File.AppendAllText(this.CinrLogFile, sb.ToString());
        }

        private void FormChEst_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 測定中は、応答 (繰り返しなら停止後の応答) を待ってから閉じる。
            // 応答が来ない時は、もう一度閉じる操作をすれば閉じる。
            if (this.Measuring && !this.CloseRequested)
            {
                e.Cancel = true;
                this.CloseRequested = true;
                // For a single measurement, no cancel is sent; the pending answer ends the
                // measurement and closes the form.
                if (this.buttonStop.Enabled)
                {
                    RequestCancel();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each graph helper is disposed together with the form.
                this.GraphFrom.Dispose();
                this.GraphDst.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both charts share one size and x position; only the name and the y position differ.
        /// </summary>
        private static Chart CreateChart(string name, int y)
        {
            Chart chart = new Chart();
            chart.ChartAreas.Add(new ChartArea("ChartArea1"));
            chart.Location = new System.Drawing.Point(12, y);
            chart.Name = name;
            chart.Size = new System.Drawing.Size(860, 210);
            return chart;
        }

        /// <summary>
        /// comboBoxPAM is filled from PamNames, so the shift in DrawResult and the labels in the
        /// result text follow this same order.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFrom = new System.Windows.Forms.Label();
            this.labelDst = new System.Windows.Forms.Label();
            this.comboBoxDst = new System.Windows.Forms.ComboBox();
            this.checkBoxRepeat = new System.Windows.Forms.CheckBox();
            this.checkBoxPAM = new System.Windows.Forms.CheckBox();
            this.comboBoxPAM = new System.Windows.Forms.ComboBox();
            this.checkBoxLDPC = new System.Windows.Forms.CheckBox();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.labelResultFrom = new System.Windows.Forms.Label();
            this.labelResultDst = new System.Windows.Forms.Label();
            this.chartFrom = CreateChart("chartFrom", 112);
            this.chartDst = CreateChart("chartDst", 376);
            ((System.ComponentModel.ISupportInitialize)(this.chartFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDst)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFrom
            // 
            this.labelFrom.Location = new System.Drawing.Point(12, 12);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(330, 18);
            this.labelFrom.TabIndex = 0;
            this.labelFrom.Text = "From：";
            // 
            // labelDst
            // 
            this.labelDst.Location = new System.Drawing.Point(348, 12);
            this.labelDst.Name = "labelDst";
            this.labelDst.Size = new System.Drawing.Size(40, 18);
            this.labelDst.TabIndex = 1;
            this.labelDst.Text = "Dst：";
            // 
            // comboBoxDst
            // 
            this.comboBoxDst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDst.Location = new System.Drawing.Point(390, 9);
            this.comboBoxDst.Name = "comboBoxDst";
            this.comboBoxDst.Size = new System.Drawing.Size(320, 20);
            this.comboBoxDst.TabIndex = 2;
            // 
            // checkBoxRepeat
            // 
            this.checkBoxRepeat.Location = new System.Drawing.Point(12, 38);
            this.checkBoxRepeat.Name = "checkBoxRepeat";
            this.checkBoxRepeat.Size = new System.Drawing.Size(90, 20);
            this.checkBoxRepeat.TabIndex = 3;
            this.checkBoxRepeat.Text = "繰り返し";
            this.checkBoxRepeat.UseVisualStyleBackColor = true;
            // 
            // checkBoxPAM
            // 
            this.checkBoxPAM.Location = new System.Drawing.Point(110, 38);
            this.checkBoxPAM.Name = "checkBoxPAM";
            this.checkBoxPAM.Size = new System.Drawing.Size(60, 20);
            this.checkBoxPAM.TabIndex = 4;
            this.checkBoxPAM.Text = "PAM";
            this.checkBoxPAM.UseVisualStyleBackColor = true;
            // 
            // comboBoxPAM
            // 
            this.comboBoxPAM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPAM.Items.AddRange(PamNames);
            this.comboBoxPAM.Location = new System.Drawing.Point(172, 37);
            this.comboBoxPAM.Name = "comboBoxPAM";
            this.comboBoxPAM.Size = new System.Drawing.Size(80, 20);
            this.comboBoxPAM.TabIndex = 5;
            // 
            // checkBoxLDPC
            // 
            this.checkBoxLDPC.Location = new System.Drawing.Point(262, 38);
            this.checkBoxLDPC.Name = "checkBoxLDPC";
            this.checkBoxLDPC.Size = new System.Drawing.Size(60, 20);
            this.checkBoxLDPC.TabIndex = 6;
            this.checkBoxLDPC.Text = "LDPC";
            this.checkBoxLDPC.UseVisualStyleBackColor = true;
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(716, 5);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(75, 28);
            this.buttonStart.TabIndex = 7;
            this.buttonStart.Text = "測定開始";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Enabled = false;
            this.buttonStop.Location = new System.Drawing.Point(797, 5);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(75, 28);
            this.buttonStop.TabIndex = 8;
            this.buttonStop.Text = "停止";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // labelResultFrom
            // 
            this.labelResultFrom.Location = new System.Drawing.Point(12, 64);
            this.labelResultFrom.Name = "labelResultFrom";
            this.labelResultFrom.Size = new System.Drawing.Size(860, 46);
            this.labelResultFrom.TabIndex = 9;
            // 
            // labelResultDst
            // 
            this.labelResultDst.Location = new System.Drawing.Point(12, 328);
            this.labelResultDst.Name = "labelResultDst";
            this.labelResultDst.Size = new System.Drawing.Size(860, 46);
            this.labelResultDst.TabIndex = 11;
            // 
            // FormChEst
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(884, 598);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.labelDst);
            this.Controls.Add(this.comboBoxDst);
            this.Controls.Add(this.checkBoxRepeat);
            this.Controls.Add(this.checkBoxPAM);
            this.Controls.Add(this.comboBoxPAM);
            this.Controls.Add(this.checkBoxLDPC);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.labelResultFrom);
            this.Controls.Add(this.chartFrom);
            this.Controls.Add(this.labelResultDst);
            this.Controls.Add(this.chartDst);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChEst";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CINR (Channel Estimate)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormChEst_FormClosing);
            this.Shown += new System.EventHandler(this.FormChEst_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.chartFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDst)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
