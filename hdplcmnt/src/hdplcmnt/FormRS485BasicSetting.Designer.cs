namespace hdplcmnt
{
    partial class FormRS485BasicSetting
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

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.btnSetProtocol = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.textEndDelimiter = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.textStartDelimiter = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.labelSilentTimeoutCharLenUnit = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.rBtnSerialClient = new System.Windows.Forms.RadioButton();
            this.rBtnEtherServer = new System.Windows.Forms.RadioButton();
            this.rBtnSerialServer = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rBtnProtocolTypeUSER = new System.Windows.Forms.RadioButton();
            this.rBtnProtocolTypeASCII = new System.Windows.Forms.RadioButton();
            this.rBtnProtocolTypeRTU = new System.Windows.Forms.RadioButton();
            this.buttonProtocolSettingHelp = new System.Windows.Forms.Button();
            this.buttonRS485Help = new System.Windows.Forms.Button();
            this.rBtnCtrlSilent = new System.Windows.Forms.RadioButton();
            this.rBtnCtrlDelimiter = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelNote = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ConvertedTime = new System.Windows.Forms.TextBox();
            this.numUpDownExSilentTimeoutCharLen = new NumericUpDownEx();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numUpDownExTerminalOfst = new NumericUpDownEx();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.listBoxMac = new System.Windows.Forms.ListBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.macAddressInputPost = new MacAddressInput();
            this.macAddressInputRS485InEth = new MacAddressInput();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.groupBoxDataBit = new System.Windows.Forms.GroupBox();
            this.rBtnDataBit7 = new System.Windows.Forms.RadioButton();
            this.rBtnDataBit8 = new System.Windows.Forms.RadioButton();
            this.comboBoxBaudrate = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxStopBit = new System.Windows.Forms.GroupBox();
            this.rBtnStopBit2 = new System.Windows.Forms.RadioButton();
            this.rBtnStopBit1 = new System.Windows.Forms.RadioButton();
            this.comboBoxParityType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxAddrAnalysis = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxAddrAnalysisDst = new System.Windows.Forms.GroupBox();
            this.numUpDownExDstAddrLen = new NumericUpDownEx();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.numUpDownExDstAddrOfst = new NumericUpDownEx();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBoxAddrAnalysisSrc = new System.Windows.Forms.GroupBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.numUpDownExSrcAddrLen = new NumericUpDownEx();
            this.numUpDownExSrcAddrOfst = new NumericUpDownEx();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.rBtnSerialAddrAnalysisDisable = new System.Windows.Forms.RadioButton();
            this.rBtnSerialAddrAnalysisEnable = new System.Windows.Forms.RadioButton();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExSilentTimeoutCharLen)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExTerminalOfst)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBoxDataBit.SuspendLayout();
            this.groupBoxStopBit.SuspendLayout();
            this.groupBoxAddrAnalysis.SuspendLayout();
            this.groupBoxAddrAnalysisDst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExDstAddrLen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExDstAddrOfst)).BeginInit();
            this.groupBoxAddrAnalysisSrc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExSrcAddrLen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExSrcAddrOfst)).BeginInit();
            this.groupBox9.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSetProtocol
            // 
            this.btnSetProtocol.Location = new System.Drawing.Point(759, 705);
            this.btnSetProtocol.Margin = new System.Windows.Forms.Padding(2);
            this.btnSetProtocol.Name = "btnSetProtocol";
            this.btnSetProtocol.Size = new System.Drawing.Size(103, 36);
            this.btnSetProtocol.TabIndex = 29;
            this.btnSetProtocol.Text = "保存";
            this.btnSetProtocol.UseVisualStyleBackColor = true;
            this.btnSetProtocol.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(413, 278);
            this.label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(149, 12);
            this.label24.TabIndex = 52;
            this.label24.Text = "EthernetサーバのMACアドレス";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(396, 251);
            this.label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(166, 12);
            this.label23.TabIndex = 50;
            this.label23.Text = "シリアルデータ転送先MACアドレス";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(128, 82);
            this.label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(49, 12);
            this.label22.TabIndex = 49;
            this.label22.Text = "(16進数)";
            // 
            // textEndDelimiter
            // 
            this.textEndDelimiter.Location = new System.Drawing.Point(101, 61);
            this.textEndDelimiter.Margin = new System.Windows.Forms.Padding(2);
            this.textEndDelimiter.MaxLength = 8;
            this.textEndDelimiter.Name = "textEndDelimiter";
            this.textEndDelimiter.Size = new System.Drawing.Size(76, 19);
            this.textEndDelimiter.TabIndex = 15;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(23, 64);
            this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(74, 12);
            this.label21.TabIndex = 47;
            this.label21.Text = "エンドデリミター";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(128, 42);
            this.label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(49, 12);
            this.label20.TabIndex = 46;
            this.label20.Text = "(16進数)";
            // 
            // textStartDelimiter
            // 
            this.textStartDelimiter.Location = new System.Drawing.Point(101, 21);
            this.textStartDelimiter.Margin = new System.Windows.Forms.Padding(2);
            this.textStartDelimiter.MaxLength = 8;
            this.textStartDelimiter.Name = "textStartDelimiter";
            this.textStartDelimiter.Size = new System.Drawing.Size(76, 19);
            this.textStartDelimiter.TabIndex = 14;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(15, 24);
            this.label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(82, 12);
            this.label19.TabIndex = 44;
            this.label19.Text = "スタートデリミター";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(374, 63);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(80, 12);
            this.label16.TabIndex = 39;
            this.label16.Text = "バイト（0～255）";
            // 
            // labelSilentTimeoutCharLenUnit
            // 
            this.labelSilentTimeoutCharLenUnit.AutoSize = true;
            this.labelSilentTimeoutCharLenUnit.Location = new System.Drawing.Point(107, 26);
            this.labelSilentTimeoutCharLenUnit.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSilentTimeoutCharLenUnit.Name = "labelSilentTimeoutCharLenUnit";
            this.labelSilentTimeoutCharLenUnit.Size = new System.Drawing.Size(89, 12);
            this.labelSilentTimeoutCharLenUnit.TabIndex = 38;
            this.labelSilentTimeoutCharLenUnit.Text = "文字 (1～65279)";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(199, 63);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(116, 12);
            this.label11.TabIndex = 34;
            this.label11.Text = "エンドデリミターオフセット";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.rBtnSerialClient);
            this.groupBox5.Controls.Add(this.rBtnEtherServer);
            this.groupBox5.Controls.Add(this.rBtnSerialServer);
            this.groupBox5.Location = new System.Drawing.Point(24, 235);
            this.groupBox5.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox5.Size = new System.Drawing.Size(357, 73);
            this.groupBox5.TabIndex = 17;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "シリアルデバイス接続フラグ";
            // 
            // rBtnSerialClient
            // 
            this.rBtnSerialClient.AutoSize = true;
            this.rBtnSerialClient.Location = new System.Drawing.Point(13, 27);
            this.rBtnSerialClient.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnSerialClient.Name = "rBtnSerialClient";
            this.rBtnSerialClient.Size = new System.Drawing.Size(110, 28);
            this.rBtnSerialClient.TabIndex = 19;
            this.rBtnSerialClient.Text = "シリアル\r\nサーバ/クライアント";
            this.rBtnSerialClient.UseVisualStyleBackColor = true;
            this.rBtnSerialClient.CheckedChanged += new System.EventHandler(this.rBtnIsMaster_CheckedChanged);
            // 
            // rBtnEtherServer
            // 
            this.rBtnEtherServer.AutoSize = true;
            this.rBtnEtherServer.Location = new System.Drawing.Point(248, 27);
            this.rBtnEtherServer.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnEtherServer.Name = "rBtnEtherServer";
            this.rBtnEtherServer.Size = new System.Drawing.Size(66, 28);
            this.rBtnEtherServer.TabIndex = 18;
            this.rBtnEtherServer.Text = "Ethernet\r\nサーバ";
            this.rBtnEtherServer.UseVisualStyleBackColor = true;
            this.rBtnEtherServer.CheckedChanged += new System.EventHandler(this.rBtnIsMaster_CheckedChanged);
            // 
            // rBtnSerialServer
            // 
            this.rBtnSerialServer.AutoSize = true;
            this.rBtnSerialServer.Location = new System.Drawing.Point(146, 27);
            this.rBtnSerialServer.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnSerialServer.Name = "rBtnSerialServer";
            this.rBtnSerialServer.Size = new System.Drawing.Size(59, 28);
            this.rBtnSerialServer.TabIndex = 17;
            this.rBtnSerialServer.Text = "シリアル\r\nサーバ";
            this.rBtnSerialServer.UseVisualStyleBackColor = true;
            this.rBtnSerialServer.CheckedChanged += new System.EventHandler(this.rBtnIsMaster_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(29, 19);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(420, 12);
            this.label6.TabIndex = 29;
            this.label6.Text = "シリアルで使用するプロトコルの設定やEthernet-RS485ネットワーク用の設定を行います。";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rBtnProtocolTypeUSER);
            this.groupBox4.Controls.Add(this.rBtnProtocolTypeASCII);
            this.groupBox4.Controls.Add(this.rBtnProtocolTypeRTU);
            this.groupBox4.Location = new System.Drawing.Point(25, 28);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox4.Size = new System.Drawing.Size(380, 63);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "プロトコルタイプ";
            // 
            // rBtnProtocolTypeUSER
            // 
            this.rBtnProtocolTypeUSER.AutoSize = true;
            this.rBtnProtocolTypeUSER.Location = new System.Drawing.Point(247, 30);
            this.rBtnProtocolTypeUSER.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnProtocolTypeUSER.Name = "rBtnProtocolTypeUSER";
            this.rBtnProtocolTypeUSER.Size = new System.Drawing.Size(88, 16);
            this.rBtnProtocolTypeUSER.TabIndex = 9;
            this.rBtnProtocolTypeUSER.Text = "User defined";
            this.rBtnProtocolTypeUSER.UseVisualStyleBackColor = true;
            this.rBtnProtocolTypeUSER.CheckedChanged += new System.EventHandler(this.rBtnProtocolType_CheckedChanged);
            // 
            // rBtnProtocolTypeASCII
            // 
            this.rBtnProtocolTypeASCII.AutoSize = true;
            this.rBtnProtocolTypeASCII.Location = new System.Drawing.Point(131, 30);
            this.rBtnProtocolTypeASCII.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnProtocolTypeASCII.Name = "rBtnProtocolTypeASCII";
            this.rBtnProtocolTypeASCII.Size = new System.Drawing.Size(95, 16);
            this.rBtnProtocolTypeASCII.TabIndex = 8;
            this.rBtnProtocolTypeASCII.Text = "Modbus ASCII";
            this.rBtnProtocolTypeASCII.UseVisualStyleBackColor = true;
            this.rBtnProtocolTypeASCII.CheckedChanged += new System.EventHandler(this.rBtnProtocolType_CheckedChanged);
            // 
            // rBtnProtocolTypeRTU
            // 
            this.rBtnProtocolTypeRTU.AutoSize = true;
            this.rBtnProtocolTypeRTU.Location = new System.Drawing.Point(16, 30);
            this.rBtnProtocolTypeRTU.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnProtocolTypeRTU.Name = "rBtnProtocolTypeRTU";
            this.rBtnProtocolTypeRTU.Size = new System.Drawing.Size(89, 16);
            this.rBtnProtocolTypeRTU.TabIndex = 7;
            this.rBtnProtocolTypeRTU.Text = "Modbus RTU";
            this.rBtnProtocolTypeRTU.UseVisualStyleBackColor = true;
            this.rBtnProtocolTypeRTU.CheckedChanged += new System.EventHandler(this.rBtnProtocolType_CheckedChanged);
            // 
            // buttonProtocolSettingHelp
            // 
            this.buttonProtocolSettingHelp.Location = new System.Drawing.Point(410, 38);
            this.buttonProtocolSettingHelp.Name = "buttonProtocolSettingHelp";
            this.buttonProtocolSettingHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonProtocolSettingHelp.TabIndex = 10;
            this.buttonProtocolSettingHelp.Text = "ヘルプ";
            this.buttonProtocolSettingHelp.UseVisualStyleBackColor = true;
            this.buttonProtocolSettingHelp.Click += new System.EventHandler(this.buttonProtocolSettingHelp_Click);
            // 
            // buttonRS485Help
            // 
            this.buttonRS485Help.Location = new System.Drawing.Point(719, 246);
            this.buttonRS485Help.Name = "buttonRS485Help";
            this.buttonRS485Help.Size = new System.Drawing.Size(75, 23);
            this.buttonRS485Help.TabIndex = 22;
            this.buttonRS485Help.Text = "ヘルプ";
            this.buttonRS485Help.UseVisualStyleBackColor = true;
            this.buttonRS485Help.Click += new System.EventHandler(this.buttonRS485MasterDevHelp_Click);
            // 
            // rBtnCtrlSilent
            // 
            this.rBtnCtrlSilent.AutoSize = true;
            this.rBtnCtrlSilent.Location = new System.Drawing.Point(16, 18);
            this.rBtnCtrlSilent.Name = "rBtnCtrlSilent";
            this.rBtnCtrlSilent.Size = new System.Drawing.Size(14, 13);
            this.rBtnCtrlSilent.TabIndex = 11;
            this.rBtnCtrlSilent.TabStop = true;
            this.rBtnCtrlSilent.UseVisualStyleBackColor = true;
            this.rBtnCtrlSilent.CheckedChanged += new System.EventHandler(this.rBtnCtrl_CheckedChanged);
            // 
            // rBtnCtrlDelimiter
            // 
            this.rBtnCtrlDelimiter.AutoSize = true;
            this.rBtnCtrlDelimiter.Location = new System.Drawing.Point(271, 18);
            this.rBtnCtrlDelimiter.Name = "rBtnCtrlDelimiter";
            this.rBtnCtrlDelimiter.Size = new System.Drawing.Size(14, 13);
            this.rBtnCtrlDelimiter.TabIndex = 12;
            this.rBtnCtrlDelimiter.TabStop = true;
            this.rBtnCtrlDelimiter.UseVisualStyleBackColor = true;
            this.rBtnCtrlDelimiter.CheckedChanged += new System.EventHandler(this.rBtnCtrl_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.rBtnCtrlDelimiter);
            this.groupBox2.Controls.Add(this.rBtnCtrlSilent);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Location = new System.Drawing.Point(25, 96);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(769, 134);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labelNote);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.ConvertedTime);
            this.groupBox3.Controls.Add(this.numUpDownExSilentTimeoutCharLen);
            this.groupBox3.Controls.Add(this.labelSilentTimeoutCharLenUnit);
            this.groupBox3.Location = new System.Drawing.Point(36, 18);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(217, 105);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "サイレントインターバル";
            // 
            // labelNote
            // 
            this.labelNote.AutoSize = true;
            this.labelNote.ForeColor = System.Drawing.Color.Red;
            this.labelNote.Location = new System.Drawing.Point(20, 82);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(143, 12);
            this.labelNote.TabIndex = 66;
            this.labelNote.Text = "4ms以上で設定してください。";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 12);
            this.label7.TabIndex = 65;
            this.label7.Text = "変換値（ms）";
            // 
            // ConvertedTime
            // 
            this.ConvertedTime.Location = new System.Drawing.Point(90, 59);
            this.ConvertedTime.Name = "ConvertedTime";
            this.ConvertedTime.ReadOnly = true;
            this.ConvertedTime.Size = new System.Drawing.Size(100, 19);
            this.ConvertedTime.TabIndex = 64;
            // 
            // numUpDownExSilentTimeoutCharLen
            // 
            this.numUpDownExSilentTimeoutCharLen.Location = new System.Drawing.Point(39, 24);
            this.numUpDownExSilentTimeoutCharLen.Margin = new System.Windows.Forms.Padding(2);
            this.numUpDownExSilentTimeoutCharLen.Maximum = new decimal(new int[] { 65279, 0, 0, 0 });
            this.numUpDownExSilentTimeoutCharLen.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDownExSilentTimeoutCharLen.Name = "numUpDownExSilentTimeoutCharLen";
            this.numUpDownExSilentTimeoutCharLen.Size = new System.Drawing.Size(64, 19);
            this.numUpDownExSilentTimeoutCharLen.TabIndex = 13;
            this.numUpDownExSilentTimeoutCharLen.Value = new decimal(new int[] { 4, 0, 0, 0 });
            this.numUpDownExSilentTimeoutCharLen.ValueChanged += new System.EventHandler(this.numUpDownExSilentTimeoutSize_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.textEndDelimiter);
            this.groupBox1.Controls.Add(this.textStartDelimiter);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.numUpDownExTerminalOfst);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Location = new System.Drawing.Point(291, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(463, 105);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "デリミター設定";
            // 
            // numUpDownExTerminalOfst
            // 
            this.numUpDownExTerminalOfst.Location = new System.Drawing.Point(319, 61);
            this.numUpDownExTerminalOfst.Margin = new System.Windows.Forms.Padding(2);
            this.numUpDownExTerminalOfst.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numUpDownExTerminalOfst.Name = "numUpDownExTerminalOfst";
            this.numUpDownExTerminalOfst.Size = new System.Drawing.Size(51, 19);
            this.numUpDownExTerminalOfst.TabIndex = 16;
            this.numUpDownExTerminalOfst.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(16, 746);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(847, 10);
            this.pBar.TabIndex = 63;
            // 
            // listBoxMac
            // 
            this.listBoxMac.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxMac.FormattingEnabled = true;
            this.listBoxMac.ItemHeight = 15;
            this.listBoxMac.Location = new System.Drawing.Point(887, 2);
            this.listBoxMac.Name = "listBoxMac";
            this.listBoxMac.Size = new System.Drawing.Size(164, 724);
            this.listBoxMac.TabIndex = 0;
            this.listBoxMac.SelectedIndexChanged += new System.EventHandler(this.listBoxMac_SelectedIndexChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.groupBox4);
            this.groupBox7.Controls.Add(this.groupBox5);
            this.groupBox7.Controls.Add(this.groupBox2);
            this.groupBox7.Controls.Add(this.label23);
            this.groupBox7.Controls.Add(this.buttonRS485Help);
            this.groupBox7.Controls.Add(this.label24);
            this.groupBox7.Controls.Add(this.buttonProtocolSettingHelp);
            this.groupBox7.Controls.Add(this.macAddressInputPost);
            this.groupBox7.Controls.Add(this.macAddressInputRS485InEth);
            this.groupBox7.Location = new System.Drawing.Point(31, 175);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(831, 328);
            this.groupBox7.TabIndex = 7;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "シリアルプロトコル設定";
            // 
            // macAddressInputPost
            // 
            this.macAddressInputPost.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.macAddressInputPost.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.macAddressInputPost.Location = new System.Drawing.Point(575, 248);
            this.macAddressInputPost.Mask = "AA:AA:AA:AA:AA:AA";
            this.macAddressInputPost.Name = "macAddressInputPost";
            this.macAddressInputPost.Size = new System.Drawing.Size(120, 19);
            this.macAddressInputPost.TabIndex = 20;
            this.macAddressInputPost.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.macAddressInputPost.ValidatingType = typeof(MacAddress);
            // 
            // macAddressInputRS485InEth
            // 
            this.macAddressInputRS485InEth.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.macAddressInputRS485InEth.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.macAddressInputRS485InEth.Location = new System.Drawing.Point(575, 275);
            this.macAddressInputRS485InEth.Mask = "AA:AA:AA:AA:AA:AA";
            this.macAddressInputRS485InEth.Name = "macAddressInputRS485InEth";
            this.macAddressInputRS485InEth.Size = new System.Drawing.Size(120, 19);
            this.macAddressInputRS485InEth.TabIndex = 21;
            this.macAddressInputRS485InEth.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.macAddressInputRS485InEth.ValidatingType = typeof(MacAddress);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.groupBoxDataBit);
            this.groupBox8.Controls.Add(this.comboBoxBaudrate);
            this.groupBox8.Controls.Add(this.label1);
            this.groupBox8.Controls.Add(this.groupBoxStopBit);
            this.groupBox8.Controls.Add(this.comboBoxParityType);
            this.groupBox8.Controls.Add(this.label2);
            this.groupBox8.Location = new System.Drawing.Point(31, 64);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(831, 105);
            this.groupBox8.TabIndex = 1;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "通信ポート設定";
            // 
            // groupBoxDataBit
            // 
            this.groupBoxDataBit.Controls.Add(this.rBtnDataBit7);
            this.groupBoxDataBit.Controls.Add(this.rBtnDataBit8);
            this.groupBoxDataBit.Location = new System.Drawing.Point(216, 36);
            this.groupBoxDataBit.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxDataBit.Name = "groupBoxDataBit";
            this.groupBoxDataBit.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxDataBit.Size = new System.Drawing.Size(188, 55);
            this.groupBoxDataBit.TabIndex = 2;
            this.groupBoxDataBit.TabStop = false;
            this.groupBoxDataBit.Text = "データビット";
            // 
            // rBtnDataBit7
            // 
            this.rBtnDataBit7.AutoSize = true;
            this.rBtnDataBit7.Location = new System.Drawing.Point(28, 25);
            this.rBtnDataBit7.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnDataBit7.Name = "rBtnDataBit7";
            this.rBtnDataBit7.Size = new System.Drawing.Size(52, 16);
            this.rBtnDataBit7.TabIndex = 2;
            this.rBtnDataBit7.TabStop = true;
            this.rBtnDataBit7.Tag = "1";
            this.rBtnDataBit7.Text = "7ビット";
            this.rBtnDataBit7.UseVisualStyleBackColor = true;
            this.rBtnDataBit7.CheckedChanged += new System.EventHandler(this.rBtnDataBit_CheckedChanged);
            // 
            // rBtnDataBit8
            // 
            this.rBtnDataBit8.AutoSize = true;
            this.rBtnDataBit8.Location = new System.Drawing.Point(100, 25);
            this.rBtnDataBit8.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnDataBit8.Name = "rBtnDataBit8";
            this.rBtnDataBit8.Size = new System.Drawing.Size(52, 16);
            this.rBtnDataBit8.TabIndex = 3;
            this.rBtnDataBit8.TabStop = true;
            this.rBtnDataBit8.Tag = "2";
            this.rBtnDataBit8.Text = "8ビット";
            this.rBtnDataBit8.UseVisualStyleBackColor = true;
            this.rBtnDataBit8.CheckedChanged += new System.EventHandler(this.rBtnDataBit_CheckedChanged);
            // 
            // comboBoxBaudrate
            // 
            this.comboBoxBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBaudrate.FormattingEnabled = true;
            this.comboBoxBaudrate.Items.AddRange(new object[] {
            "1200 bps",
            "2400 bps",
            "4800 bps",
            "7200 bps",
            "9600 bps",
            "14400 bps",
            "19200 bps",
            "38400 bps",
            "57600 bps",
            "115200 bps",
            "230400 bps",
            "333333 bps",
            "666666 bps",
            "1000000 bps",
            "2000000 bps",
            "4000000 bps",
            "6000000 bps",
            "8000000 bps",
            "10000000 bps",
            "12000000 bps"});
            this.comboBoxBaudrate.Location = new System.Drawing.Point(79, 36);
            this.comboBoxBaudrate.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxBaudrate.Name = "comboBoxBaudrate";
            this.comboBoxBaudrate.Size = new System.Drawing.Size(105, 20);
            this.comboBoxBaudrate.TabIndex = 1;
            this.comboBoxBaudrate.TextChanged += new System.EventHandler(this.comboBoxBaudrate_TextChanged);
            this.comboBoxBaudrate.Validated += new System.EventHandler(this.comboBoxBaudrate_Validated);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 39);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 12);
            this.label1.TabIndex = 38;
            this.label1.Text = "ボーレート";
            // 
            // groupBoxStopBit
            // 
            this.groupBoxStopBit.Controls.Add(this.rBtnStopBit2);
            this.groupBoxStopBit.Controls.Add(this.rBtnStopBit1);
            this.groupBoxStopBit.Location = new System.Drawing.Point(601, 36);
            this.groupBoxStopBit.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxStopBit.Name = "groupBoxStopBit";
            this.groupBoxStopBit.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxStopBit.Size = new System.Drawing.Size(169, 55);
            this.groupBoxStopBit.TabIndex = 5;
            this.groupBoxStopBit.TabStop = false;
            this.groupBoxStopBit.Text = "ストップビット";
            // 
            // rBtnStopBit2
            // 
            this.rBtnStopBit2.AutoSize = true;
            this.rBtnStopBit2.Location = new System.Drawing.Point(102, 25);
            this.rBtnStopBit2.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnStopBit2.Name = "rBtnStopBit2";
            this.rBtnStopBit2.Size = new System.Drawing.Size(52, 16);
            this.rBtnStopBit2.TabIndex = 6;
            this.rBtnStopBit2.TabStop = true;
            this.rBtnStopBit2.Tag = "2";
            this.rBtnStopBit2.Text = "2ビット";
            this.rBtnStopBit2.UseVisualStyleBackColor = true;
            this.rBtnStopBit2.CheckedChanged += new System.EventHandler(this.rBtnStopBit_CheckedChanged);
            // 
            // rBtnStopBit1
            // 
            this.rBtnStopBit1.AutoSize = true;
            this.rBtnStopBit1.Location = new System.Drawing.Point(22, 25);
            this.rBtnStopBit1.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnStopBit1.Name = "rBtnStopBit1";
            this.rBtnStopBit1.Size = new System.Drawing.Size(52, 16);
            this.rBtnStopBit1.TabIndex = 5;
            this.rBtnStopBit1.TabStop = true;
            this.rBtnStopBit1.Tag = "1";
            this.rBtnStopBit1.Text = "1ビット";
            this.rBtnStopBit1.UseVisualStyleBackColor = true;
            this.rBtnStopBit1.CheckedChanged += new System.EventHandler(this.rBtnStopBit_CheckedChanged);
            // 
            // comboBoxParityType
            // 
            this.comboBoxParityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxParityType.FormattingEnabled = true;
            this.comboBoxParityType.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even",
            "Fixed to 1",
            "Fixed to 0"});
            this.comboBoxParityType.Location = new System.Drawing.Point(488, 39);
            this.comboBoxParityType.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxParityType.Name = "comboBoxParityType";
            this.comboBoxParityType.Size = new System.Drawing.Size(92, 20);
            this.comboBoxParityType.TabIndex = 4;
            this.comboBoxParityType.TextChanged += new System.EventHandler(this.comboBoxParityType_TextChanged);
            this.comboBoxParityType.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxParityType_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(420, 42);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 12);
            this.label2.TabIndex = 39;
            this.label2.Text = "パリティタイプ";
            // 
            // groupBoxAddrAnalysis
            // 
            this.groupBoxAddrAnalysis.Controls.Add(this.label3);
            this.groupBoxAddrAnalysis.Controls.Add(this.groupBoxAddrAnalysisDst);
            this.groupBoxAddrAnalysis.Controls.Add(this.groupBoxAddrAnalysisSrc);
            this.groupBoxAddrAnalysis.Controls.Add(this.groupBox9);
            this.groupBoxAddrAnalysis.Location = new System.Drawing.Point(31, 509);
            this.groupBoxAddrAnalysis.Name = "groupBoxAddrAnalysis";
            this.groupBoxAddrAnalysis.Size = new System.Drawing.Size(831, 181);
            this.groupBoxAddrAnalysis.TabIndex = 23;
            this.groupBoxAddrAnalysis.TabStop = false;
            this.groupBoxAddrAnalysis.Text = "アドレス解析設定";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(552, 137);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(190, 24);
            this.label3.TabIndex = 38;
            this.label3.Text = "※アドレスサイズは、送信元と送信先で\r\n同じ設定になります。";
            // 
            // groupBoxAddrAnalysisDst
            // 
            this.groupBoxAddrAnalysisDst.Controls.Add(this.numUpDownExDstAddrLen);
            this.groupBoxAddrAnalysisDst.Controls.Add(this.label4);
            this.groupBoxAddrAnalysisDst.Controls.Add(this.label5);
            this.groupBoxAddrAnalysisDst.Controls.Add(this.label36);
            this.groupBoxAddrAnalysisDst.Controls.Add(this.numUpDownExDstAddrOfst);
            this.groupBoxAddrAnalysisDst.Controls.Add(this.label28);
            this.groupBoxAddrAnalysisDst.Location = new System.Drawing.Point(198, 95);
            this.groupBoxAddrAnalysisDst.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxAddrAnalysisDst.Name = "groupBoxAddrAnalysisDst";
            this.groupBoxAddrAnalysisDst.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxAddrAnalysisDst.Size = new System.Drawing.Size(349, 66);
            this.groupBoxAddrAnalysisDst.TabIndex = 27;
            this.groupBoxAddrAnalysisDst.TabStop = false;
            this.groupBoxAddrAnalysisDst.Text = "送信先アドレス";
            // 
            // numUpDownExDstAddrLen
            // 
            this.numUpDownExDstAddrLen.Location = new System.Drawing.Point(231, 35);
            this.numUpDownExDstAddrLen.Margin = new System.Windows.Forms.Padding(2);
            this.numUpDownExDstAddrLen.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numUpDownExDstAddrLen.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDownExDstAddrLen.Name = "numUpDownExDstAddrLen";
            this.numUpDownExDstAddrLen.Size = new System.Drawing.Size(40, 19);
            this.numUpDownExDstAddrLen.TabIndex = 28;
            this.numUpDownExDstAddrLen.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDownExDstAddrLen.TextChanged += new System.EventHandler(this.numUpDownExDstAddrLen_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(275, 37);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 12);
            this.label4.TabIndex = 31;
            this.label4.Text = "バイト";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(195, 37);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 12);
            this.label5.TabIndex = 30;
            this.label5.Text = "サイズ";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(139, 37);
            this.label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(32, 12);
            this.label36.TabIndex = 29;
            this.label36.Text = "バイト";
            // 
            // numUpDownExDstAddrOfst
            // 
            this.numUpDownExDstAddrOfst.Location = new System.Drawing.Point(89, 35);
            this.numUpDownExDstAddrOfst.Margin = new System.Windows.Forms.Padding(2);
            this.numUpDownExDstAddrOfst.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numUpDownExDstAddrOfst.Name = "numUpDownExDstAddrOfst";
            this.numUpDownExDstAddrOfst.Size = new System.Drawing.Size(46, 19);
            this.numUpDownExDstAddrOfst.TabIndex = 27;
            this.numUpDownExDstAddrOfst.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(33, 37);
            this.label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(47, 12);
            this.label28.TabIndex = 3;
            this.label28.Text = "オフセット";
            // 
            // groupBoxAddrAnalysisSrc
            // 
            this.groupBoxAddrAnalysisSrc.Controls.Add(this.label35);
            this.groupBoxAddrAnalysisSrc.Controls.Add(this.label34);
            this.groupBoxAddrAnalysisSrc.Controls.Add(this.numUpDownExSrcAddrLen);
            this.groupBoxAddrAnalysisSrc.Controls.Add(this.numUpDownExSrcAddrOfst);
            this.groupBoxAddrAnalysisSrc.Controls.Add(this.label26);
            this.groupBoxAddrAnalysisSrc.Controls.Add(this.label27);
            this.groupBoxAddrAnalysisSrc.Location = new System.Drawing.Point(198, 30);
            this.groupBoxAddrAnalysisSrc.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxAddrAnalysisSrc.Name = "groupBoxAddrAnalysisSrc";
            this.groupBoxAddrAnalysisSrc.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxAddrAnalysisSrc.Size = new System.Drawing.Size(349, 61);
            this.groupBoxAddrAnalysisSrc.TabIndex = 25;
            this.groupBoxAddrAnalysisSrc.TabStop = false;
            this.groupBoxAddrAnalysisSrc.Text = "送信元アドレス";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(275, 34);
            this.label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(32, 12);
            this.label35.TabIndex = 29;
            this.label35.Text = "バイト";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(139, 34);
            this.label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(32, 12);
            this.label34.TabIndex = 29;
            this.label34.Text = "バイト";
            // 
            // numUpDownExSrcAddrLen
            // 
            this.numUpDownExSrcAddrLen.Location = new System.Drawing.Point(231, 32);
            this.numUpDownExSrcAddrLen.Margin = new System.Windows.Forms.Padding(2);
            this.numUpDownExSrcAddrLen.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numUpDownExSrcAddrLen.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDownExSrcAddrLen.Name = "numUpDownExSrcAddrLen";
            this.numUpDownExSrcAddrLen.Size = new System.Drawing.Size(40, 19);
            this.numUpDownExSrcAddrLen.TabIndex = 26;
            this.numUpDownExSrcAddrLen.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDownExSrcAddrLen.TextChanged += new System.EventHandler(this.numUpDownExSrcAddrLen_TextChanged);
            // 
            // numUpDownExSrcAddrOfst
            // 
            this.numUpDownExSrcAddrOfst.Location = new System.Drawing.Point(89, 32);
            this.numUpDownExSrcAddrOfst.Margin = new System.Windows.Forms.Padding(2);
            this.numUpDownExSrcAddrOfst.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numUpDownExSrcAddrOfst.Name = "numUpDownExSrcAddrOfst";
            this.numUpDownExSrcAddrOfst.Size = new System.Drawing.Size(46, 19);
            this.numUpDownExSrcAddrOfst.TabIndex = 25;
            this.numUpDownExSrcAddrOfst.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(33, 34);
            this.label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(47, 12);
            this.label26.TabIndex = 1;
            this.label26.Text = "オフセット";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(195, 34);
            this.label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(34, 12);
            this.label27.TabIndex = 2;
            this.label27.Text = "サイズ";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.rBtnSerialAddrAnalysisDisable);
            this.groupBox9.Controls.Add(this.rBtnSerialAddrAnalysisEnable);
            this.groupBox9.Location = new System.Drawing.Point(19, 30);
            this.groupBox9.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox9.Size = new System.Drawing.Size(165, 61);
            this.groupBox9.TabIndex = 23;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "シリアルアドレス解析設定";
            // 
            // rBtnSerialAddrAnalysisDisable
            // 
            this.rBtnSerialAddrAnalysisDisable.AutoSize = true;
            this.rBtnSerialAddrAnalysisDisable.Location = new System.Drawing.Point(97, 31);
            this.rBtnSerialAddrAnalysisDisable.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnSerialAddrAnalysisDisable.Name = "rBtnSerialAddrAnalysisDisable";
            this.rBtnSerialAddrAnalysisDisable.Size = new System.Drawing.Size(47, 16);
            this.rBtnSerialAddrAnalysisDisable.TabIndex = 24;
            this.rBtnSerialAddrAnalysisDisable.TabStop = true;
            this.rBtnSerialAddrAnalysisDisable.Text = "無効";
            this.rBtnSerialAddrAnalysisDisable.UseVisualStyleBackColor = true;
            // 
            // rBtnSerialAddrAnalysisEnable
            // 
            this.rBtnSerialAddrAnalysisEnable.AutoSize = true;
            this.rBtnSerialAddrAnalysisEnable.Location = new System.Drawing.Point(21, 31);
            this.rBtnSerialAddrAnalysisEnable.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnSerialAddrAnalysisEnable.Name = "rBtnSerialAddrAnalysisEnable";
            this.rBtnSerialAddrAnalysisEnable.Size = new System.Drawing.Size(47, 16);
            this.rBtnSerialAddrAnalysisEnable.TabIndex = 23;
            this.rBtnSerialAddrAnalysisEnable.TabStop = true;
            this.rBtnSerialAddrAnalysisEnable.Text = "有効";
            this.rBtnSerialAddrAnalysisEnable.UseVisualStyleBackColor = true;
            // 
            // FormRS485BasicSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1052, 773);
            this.Controls.Add(this.groupBoxAddrAnalysis);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.listBoxMac);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.btnSetProtocol);
            this.Controls.Add(this.label6);
            this.Name = "FormRS485BasicSetting";
            this.Text = "基本設定";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormRS485BasicSetting_FormClosed);
            this.Shown += new System.EventHandler(this.FormRS485BasicSetting_Shown);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExSilentTimeoutCharLen)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExTerminalOfst)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBoxDataBit.ResumeLayout(false);
            this.groupBoxDataBit.PerformLayout();
            this.groupBoxStopBit.ResumeLayout(false);
            this.groupBoxStopBit.PerformLayout();
            this.groupBoxAddrAnalysis.ResumeLayout(false);
            this.groupBoxAddrAnalysis.PerformLayout();
            this.groupBoxAddrAnalysisDst.ResumeLayout(false);
            this.groupBoxAddrAnalysisDst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExDstAddrLen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExDstAddrOfst)).EndInit();
            this.groupBoxAddrAnalysisSrc.ResumeLayout(false);
            this.groupBoxAddrAnalysisSrc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExSrcAddrLen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownExSrcAddrOfst)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSetProtocol;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox textEndDelimiter;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox textStartDelimiter;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label labelSilentTimeoutCharLenUnit;
        private NumericUpDownEx numUpDownExTerminalOfst;
        private System.Windows.Forms.Label label11;
        private NumericUpDownEx numUpDownExSilentTimeoutCharLen;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton rBtnSerialClient;
        private System.Windows.Forms.RadioButton rBtnEtherServer;
        private System.Windows.Forms.RadioButton rBtnSerialServer;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton rBtnProtocolTypeUSER;
        private System.Windows.Forms.RadioButton rBtnProtocolTypeASCII;
        private System.Windows.Forms.RadioButton rBtnProtocolTypeRTU;
        private MacAddressInput macAddressInputPost;
        private MacAddressInput macAddressInputRS485InEth;
        private System.Windows.Forms.Button buttonProtocolSettingHelp;
        private System.Windows.Forms.Button buttonRS485Help;
        private System.Windows.Forms.RadioButton rBtnCtrlSilent;
        private System.Windows.Forms.RadioButton rBtnCtrlDelimiter;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.ListBox listBoxMac;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox groupBoxDataBit;
        private System.Windows.Forms.RadioButton rBtnDataBit7;
        private System.Windows.Forms.RadioButton rBtnDataBit8;
        private System.Windows.Forms.ComboBox comboBoxBaudrate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxStopBit;
        private System.Windows.Forms.RadioButton rBtnStopBit2;
        private System.Windows.Forms.RadioButton rBtnStopBit1;
        private System.Windows.Forms.ComboBox comboBoxParityType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxAddrAnalysis;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.RadioButton rBtnSerialAddrAnalysisDisable;
        private System.Windows.Forms.RadioButton rBtnSerialAddrAnalysisEnable;
        private System.Windows.Forms.GroupBox groupBoxAddrAnalysisSrc;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private NumericUpDownEx numUpDownExSrcAddrLen;
        private NumericUpDownEx numUpDownExSrcAddrOfst;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBoxAddrAnalysisDst;
        private NumericUpDownEx numUpDownExDstAddrLen;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label36;
        private NumericUpDownEx numUpDownExDstAddrOfst;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox ConvertedTime;
        private System.Windows.Forms.Label labelNote;
        private System.Windows.Forms.Label label7;
    }
}
