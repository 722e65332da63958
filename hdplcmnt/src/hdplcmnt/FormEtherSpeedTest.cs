/*
 * Measures TCP throughput between this PC and a peer. The start button runs a background thread
 * with either SendLoop, which connects and writes a 64 KiB buffer repeatedly for a set time, or
 * ReceiveLoop, which listens and reads from each sender in turn until that sender closes. Both
 * hand a transfer delegate to Measure, which sums the bytes and reports per-second and average
 * rates through Report; Report marshals to the UI thread with BeginInvoke. StopFlag, Listener and
 * Client are shared between the UI thread and the worker. StopTest sets the flag and closes the
 * sockets so blocked calls throw, and Finished resets the controls when the worker ends.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace hdplcmnt
{
    /// <summary>
    /// Ethernet throughput between this PC and another one over TCP. One side runs 受信 (waits on
    /// the port and reads everything), the other 送信 (connects and writes for the given seconds);
    /// both report Mbps every second and the average at the end.
    /// </summary>
    public class FormEtherSpeedTest : Form
    {
        /// <summary>
        /// Each write in send mode and each read buffer in receive mode is 65536 bytes.
        /// </summary>
        private const int BUFFER_SIZE = 65536;

        private Thread Worker = null;
        /// <summary>
        /// Written by the UI thread and polled by the worker; volatile stops the worker from
        /// caching a stale value.
        /// </summary>
        private volatile bool StopFlag = false;
        /// <summary>
        /// Listener and Client are created by the worker and closed from the UI thread by StopTest
        /// to unblock it.
        /// </summary>
        private TcpListener Listener = null;
        private TcpClient Client = null;

        public FormEtherSpeedTest()
        {
            InitializeComponent();
        }

        protected delegate void DelegateReport(string msg);

        /// <summary>
        /// Appends one line to the result box; callable from the worker thread.
        /// </summary>
        protected void Report(string msg)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DelegateReport(Report), msg);
                return;
            }
            textBoxResult.AppendText(msg + "\r\n");
        }

        protected void Finished()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(Finished));
                return;
            }
            buttonStart.Text = "開始";
            groupBoxSetting.Enabled = true;
        }

        protected static string Mbps(long bytes, long ms)
        {
            // A zero interval is clamped to 1 ms so the division never gives an infinite or NaN
            // rate.
            if (ms <= 0) ms = 1;
            // bytes * 8 gives bits, and bits per millisecond equals kbit/s, so dividing by 1000
            // gives Mbit/s; for example, 12,500,000 bytes in 1000 ms is 100,000,000 / 1000 / 1000
            // = 100.00 Mbps.
            return (bytes * 8.0 / ms / 1000.0).ToString("0.00") + " Mbps";
        }

        /// <summary>
        /// Calls transfer until it returns 0, the time limit passes (limitMs 0: no limit) or Stop is
        /// pressed, reporting the rate of each second and the average.
        /// </summary>
        protected void Measure(Func<int> transfer, long limitMs)
        {
            Stopwatch sw = Stopwatch.StartNew();
            long total = 0, lastBytes = 0, lastMs = 0;
            int n;
            // The stop and time checks run before transfer, so no transfer starts once the limit
            // has passed. A receiver's Read returns 0 when the peer closes, which ends the loop;
            // the sender's delegate always returns the buffer length, so only time, Stop or an
            // exception ends it.
            while (!StopFlag && (limitMs <= 0 || sw.ElapsedMilliseconds < limitMs) && (n = transfer()) > 0)
            {
                total += n;
                long ms = sw.ElapsedMilliseconds;
                // The check runs once per transfer, so an interval can be a little over a second
                // (say 1020 ms); the rate uses the actual interval, and the label is the whole
                // seconds elapsed.
                if (ms - lastMs >= 1000)
                {
                    Report(string.Format("{0,4} 秒: {1}", ms / 1000, Mbps(total - lastBytes, ms - lastMs)));
                    lastBytes = total;
                    lastMs = ms;
                }
            }
            // This line covers the whole run, including the last partial second; an exception
            // thrown by transfer skips it.
            Report(string.Format("平均: {0} ({1} bytes / {2} ms)", Mbps(total, sw.ElapsedMilliseconds), total, sw.ElapsedMilliseconds));
        }

        protected void SendLoop(IPAddress ip, int port, int seconds)
        {
            try
            {
                Client = new TcpClient();
                Client.Connect(ip, port);
                Report("送信開始: " + ip + ":" + port);
                NetworkStream stream = Client.GetStream();
                byte[] buf = new byte[BUFFER_SIZE];
                // seconds * 1000L gives the limit in milliseconds; every completed Write counts
                // the full buffer.
                Measure(() => { stream.Write(buf, 0, buf.Length); return buf.Length; }, seconds * 1000L);
            }
            catch (Exception ex)
            {
                // Once StopTest has set the flag, exceptions caused by closing the sockets are not
                // shown as errors.
                if (!StopFlag) Report("エラー: " + ex.Message);
            }
            finally
            {
                Client.Close();
                // Finished runs on every exit path and posts the control reset to the UI thread.
                Finished();
            }
        }

        /// <summary>
        /// Serves one sender after another until Stop is pressed.
        /// </summary>
        protected void ReceiveLoop(int port)
        {
            try
            {
                Listener = new TcpListener(IPAddress.Any, port);
                Listener.Start();
                Report("待ち受け中: port " + port);
                // The flag is checked only between connections, so Stop while waiting relies on
                // StopTest stopping the listener, which ends AcceptTcpClient with an exception.
                while (!StopFlag)
                {
                    // Client is replaced by each accepted connection, so StopTest closes the one
                    // being measured.
                    using (Client = Listener.AcceptTcpClient())
                    {
                        Report("受信開始: " + Client.Client.RemoteEndPoint);
                        NetworkStream stream = Client.GetStream();
                        byte[] buf = new byte[BUFFER_SIZE];
                        // A limit of 0 means no time limit: the receiver reads until the sender
                        // closes or Stop is pressed.
                        Measure(() => stream.Read(buf, 0, buf.Length), 0);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!StopFlag) Report("エラー: " + ex.Message);
            }
            finally
            {
                Listener.Stop();
                Finished();
            }
        }

        /// <summary>
        /// Closing the sockets wakes a worker blocked in Accept, Read or Write.
        /// </summary>
        protected void StopTest()
        {
            // The flag is set before closing, so the worker's catch block already sees the stop
            // when the closed socket makes its call throw.
            StopFlag = true;
            if (Listener != null) Listener.Stop();
            if (Client != null) Client.Close();
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            // The same button starts a test and, while the worker is alive, stops it.
            if (Worker != null && Worker.IsAlive)
            {
                StopTest();
                return;
            }

            int port = (int)numericUpDownPort.Value;
            IPAddress ip = null;
            // The IP is parsed only in send mode; the receiver leaves ip null and never uses it.
            if (radioButtonSend.Checked && !IPAddress.TryParse(textBoxIP.Text.Trim(), out ip))
            {
                MessageBox.Show("測定先IPアドレスが正しくありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            StopFlag = false;
            // Cleared before the new thread starts so StopTest acts only on sockets created by
            // this run.
            Listener = null;
            Client = null;
            if (radioButtonSend.Checked)
            {
                int seconds = (int)numericUpDownTime.Value;
                // The time is read here on the UI thread and captured by the lambda, so the worker
                // never touches the control.
                Worker = new Thread(() => SendLoop(ip, port, seconds));
            }
            else
            {
                Worker = new Thread(() => ReceiveLoop(port));
            }
            // As a background thread, the worker does not keep the process alive.
            Worker.IsBackground = true;
            buttonStart.Text = "停止";
            // Settings stay locked while a test runs; Finished re-enables them.
            groupBoxSetting.Enabled = false;
            Worker.Start();
        }

        private void radioButtonSend_CheckedChanged(object sender, EventArgs e)
        {
            // The receiver listens on every local address and runs until stopped.
            textBoxIP.Enabled = numericUpDownTime.Enabled = radioButtonSend.Checked;
        }

        private void FormEtherSpeedTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Waits for the worker so that it does not post to a disposed form.
            StopTest();
            // The wait for the worker is limited to 2000 ms, so closing cannot hang on a worker
            // that does not end.
            if (Worker != null) Worker.Join(2000);
        }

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
            this.groupBoxSetting = new System.Windows.Forms.GroupBox();
            this.radioButtonSend = new System.Windows.Forms.RadioButton();
            this.radioButtonReceive = new System.Windows.Forms.RadioButton();
            this.labelIP = new System.Windows.Forms.Label();
            this.textBoxIP = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.labelTime = new System.Windows.Forms.Label();
            this.numericUpDownTime = new System.Windows.Forms.NumericUpDown();
            this.buttonStart = new System.Windows.Forms.Button();
            this.textBoxResult = new System.Windows.Forms.TextBox();
            this.groupBoxSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTime)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxSetting
            // 
            this.groupBoxSetting.Controls.Add(this.radioButtonSend);
            this.groupBoxSetting.Controls.Add(this.radioButtonReceive);
            this.groupBoxSetting.Controls.Add(this.labelIP);
            this.groupBoxSetting.Controls.Add(this.textBoxIP);
            this.groupBoxSetting.Controls.Add(this.labelPort);
            this.groupBoxSetting.Controls.Add(this.numericUpDownPort);
            this.groupBoxSetting.Controls.Add(this.labelTime);
            this.groupBoxSetting.Controls.Add(this.numericUpDownTime);
            this.groupBoxSetting.Location = new System.Drawing.Point(12, 12);
            this.groupBoxSetting.Name = "groupBoxSetting";
            this.groupBoxSetting.Size = new System.Drawing.Size(360, 150);
            this.groupBoxSetting.TabIndex = 0;
            this.groupBoxSetting.TabStop = false;
            this.groupBoxSetting.Text = "測定設定";
            // 
            // radioButtonSend
            // 
            this.radioButtonSend.AutoSize = true;
            this.radioButtonSend.Checked = true;
            this.radioButtonSend.Location = new System.Drawing.Point(16, 22);
            this.radioButtonSend.Name = "radioButtonSend";
            this.radioButtonSend.Size = new System.Drawing.Size(140, 16);
            this.radioButtonSend.TabIndex = 0;
            this.radioButtonSend.TabStop = true;
            this.radioButtonSend.Text = "送信 (測定先へ送る)";
            this.radioButtonSend.UseVisualStyleBackColor = true;
            this.radioButtonSend.CheckedChanged += new System.EventHandler(this.radioButtonSend_CheckedChanged);
            // 
            // radioButtonReceive
            // 
            this.radioButtonReceive.AutoSize = true;
            this.radioButtonReceive.Location = new System.Drawing.Point(180, 22);
            this.radioButtonReceive.Name = "radioButtonReceive";
            this.radioButtonReceive.Size = new System.Drawing.Size(150, 16);
            this.radioButtonReceive.TabIndex = 1;
            this.radioButtonReceive.Text = "受信 (このPCで待ち受け)";
            this.radioButtonReceive.UseVisualStyleBackColor = true;
            // 
            // labelIP
            // 
            this.labelIP.AutoSize = true;
            this.labelIP.Location = new System.Drawing.Point(14, 55);
            this.labelIP.Name = "labelIP";
            this.labelIP.Size = new System.Drawing.Size(100, 12);
            this.labelIP.TabIndex = 2;
            this.labelIP.Text = "測定先IPアドレス";
            // 
            // textBoxIP
            // 
            this.textBoxIP.Location = new System.Drawing.Point(130, 52);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(120, 19);
            this.textBoxIP.TabIndex = 3;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(14, 87);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(60, 12);
            this.labelPort.TabIndex = 4;
            this.labelPort.Text = "ポート番号";
            // 
            // numericUpDownPort
            // 
            this.numericUpDownPort.Location = new System.Drawing.Point(130, 85);
            this.numericUpDownPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.Size = new System.Drawing.Size(80, 19);
            this.numericUpDownPort.TabIndex = 5;
            this.numericUpDownPort.Value = new decimal(new int[] { 5001, 0, 0, 0 });
            // 
            // labelTime
            // 
            this.labelTime.AutoSize = true;
            this.labelTime.Location = new System.Drawing.Point(14, 119);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(80, 12);
            this.labelTime.TabIndex = 6;
            this.labelTime.Text = "測定時間(秒)";
            // 
            // numericUpDownTime
            // 
            this.numericUpDownTime.Location = new System.Drawing.Point(130, 117);
            this.numericUpDownTime.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.numericUpDownTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownTime.Name = "numericUpDownTime";
            this.numericUpDownTime.Size = new System.Drawing.Size(80, 19);
            this.numericUpDownTime.TabIndex = 7;
            this.numericUpDownTime.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(384, 20);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(88, 36);
            this.buttonStart.TabIndex = 1;
            this.buttonStart.Text = "開始";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // textBoxResult
            // 
            this.textBoxResult.Location = new System.Drawing.Point(12, 172);
            this.textBoxResult.Multiline = true;
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxResult.Size = new System.Drawing.Size(460, 220);
            this.textBoxResult.TabIndex = 2;
            // 
            // FormEtherSpeedTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 404);
            this.Controls.Add(this.textBoxResult);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.groupBoxSetting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormEtherSpeedTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ethernet速度測定ツール";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEtherSpeedTest_FormClosing);
            this.groupBoxSetting.ResumeLayout(false);
            this.groupBoxSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox groupBoxSetting;
        private System.Windows.Forms.RadioButton radioButtonSend;
        private System.Windows.Forms.RadioButton radioButtonReceive;
        private System.Windows.Forms.Label labelIP;
        private System.Windows.Forms.TextBox textBoxIP;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.NumericUpDown numericUpDownPort;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.NumericUpDown numericUpDownTime;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.TextBox textBoxResult;
        private IContainer components = null;
    }
}
