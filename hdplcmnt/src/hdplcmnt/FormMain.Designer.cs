using System;
using System.Windows.Forms;
using System.Drawing;

namespace hdplcmnt
{
    partial class FormMain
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
            this.buttonConnect = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.IPAddrPLC = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttonModeSettingOpen_AC = new System.Windows.Forms.Button();
            this.buttonModeSettingOpen_DC = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonRS485GroupIDSettingOpen = new System.Windows.Forms.Button();
            this.buttonRS485BasicSettingOpen = new System.Windows.Forms.Button();
            this.buttonTopologyOpen = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.buttonSecondaryMasterOpen = new System.Windows.Forms.Button();
            this.buttonFirmwareUpdateOpenPLC2 = new System.Windows.Forms.Button();
            this.buttonFirmwareUpdateOpenDCRW = new System.Windows.Forms.Button();
            this.buttonImportExportOpen = new System.Windows.Forms.Button();
            this.buttonConnectControlTerminalOpen = new System.Windows.Forms.Button();
            this.buttonConnectControlMasterOpen = new System.Windows.Forms.Button();
            this.buttonInitial = new System.Windows.Forms.Button();
            this.buttonFirmwareUpdateOpen = new System.Windows.Forms.Button();
            this.buttonIPAddressSettingOpen = new System.Windows.Forms.Button();
            this.buttonReboot = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.buttonEtherSpeedTest = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbtnParallelRequest = new System.Windows.Forms.RadioButton();
            this.rbtnSequentialRequest = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.IPAddrHost = new System.Windows.Forms.TextBox();
            this.cBoxHostIPAutoSelect = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.splitContainerFilter = new System.Windows.Forms.SplitContainer();
            this.cBoxSearchType = new System.Windows.Forms.ComboBox();
            this.cBoxSearchHop = new System.Windows.Forms.ComboBox();
            this.cBoxSearchFirmVer = new System.Windows.Forms.ComboBox();
            this.cBoxSearchRxSpeed = new System.Windows.Forms.ComboBox();
            this.cBoxSearchTxSpeed = new System.Windows.Forms.ComboBox();
            this.cBoxSearchMode = new System.Windows.Forms.ComboBox();
            this.cBoxSearchGroupID = new System.Windows.Forms.ComboBox();
            this.cBoxSearchMachineName = new System.Windows.Forms.ComboBox();
            this.cBoxSearchMac = new System.Windows.Forms.ComboBox();
            this.cBoxSearchSimpleName = new System.Windows.Forms.ComboBox();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBoxAll = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelNo = new System.Windows.Forms.Label();
            this.buttonSortSimpleName = new System.Windows.Forms.Button();
            this.buttonSortMac = new System.Windows.Forms.Button();
            this.buttonSortMachineName = new System.Windows.Forms.Button();
            this.buttonSortGroupID = new System.Windows.Forms.Button();
            this.buttonSortMode = new System.Windows.Forms.Button();
            this.buttonSortTxSpeed = new System.Windows.Forms.Button();
            this.buttonSortRxSpeed = new System.Windows.Forms.Button();
            this.buttonSortFirmVer = new System.Windows.Forms.Button();
            this.buttonSortHop = new System.Windows.Forms.Button();
            this.buttonSortType = new System.Windows.Forms.Button();
            this.checkBoxFilterDisplay = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerFilter)).BeginInit();
            this.splitContainerFilter.Panel1.SuspendLayout();
            this.splitContainerFilter.Panel2.SuspendLayout();
            this.splitContainerFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonConnect
            // 
            this.buttonConnect.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonConnect.Location = new System.Drawing.Point(189, 62);
            this.buttonConnect.Margin = new System.Windows.Forms.Padding(2);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(171, 99);
            this.buttonConnect.TabIndex = 2;
            this.buttonConnect.Text = "接続確認";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(39, 162);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "PLINEのIPアドレス";
            // 
            // IPAddrPLC
            // 
            this.IPAddrPLC.Location = new System.Drawing.Point(52, 176);
            this.IPAddrPLC.Margin = new System.Windows.Forms.Padding(2);
            this.IPAddrPLC.Name = "IPAddrPLC";
            this.IPAddrPLC.Size = new System.Drawing.Size(92, 19);
            this.IPAddrPLC.TabIndex = 3;
            this.IPAddrPLC.Text = "192.168.0.249";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            this.splitContainer1.Panel1.Controls.Add(this.groupBox3);
            this.splitContainer1.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1.Controls.Add(this.buttonConnect);
            this.splitContainer1.Panel1.Controls.Add(this.IPAddrPLC);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainerFilter);
            this.splitContainer1.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(1151, 713);
            this.splitContainer1.SplitterDistance = 292;
            this.splitContainer1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Window;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.tabControl1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(388, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(761, 290);
            this.panel3.TabIndex = 19;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(757, 286);
            this.tabControl1.TabIndex = 17;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.buttonModeSettingOpen_AC);
            this.tabPage1.Controls.Add(this.buttonModeSettingOpen_DC);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.buttonTopologyOpen);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(749, 256);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "メイン";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // buttonModeSettingOpen_AC
            // 
            this.buttonModeSettingOpen_AC.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonModeSettingOpen_AC.Location = new System.Drawing.Point(447, 148);
            this.buttonModeSettingOpen_AC.Name = "buttonModeSettingOpen_AC";
            this.buttonModeSettingOpen_AC.Size = new System.Drawing.Size(147, 83);
            this.buttonModeSettingOpen_AC.TabIndex = 5;
            this.buttonModeSettingOpen_AC.Text = "モード設定\r\n(AC用)";
            this.buttonModeSettingOpen_AC.UseVisualStyleBackColor = true;
            this.buttonModeSettingOpen_AC.Click += new System.EventHandler(this.buttonModeSettingOpen_AC_Click);
            // 
            // buttonModeSettingOpen_DC
            // 
            this.buttonModeSettingOpen_DC.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonModeSettingOpen_DC.Location = new System.Drawing.Point(447, 37);
            this.buttonModeSettingOpen_DC.Name = "buttonModeSettingOpen_DC";
            this.buttonModeSettingOpen_DC.Size = new System.Drawing.Size(147, 83);
            this.buttonModeSettingOpen_DC.TabIndex = 4;
            this.buttonModeSettingOpen_DC.Text = "モード設定\r\n(DC用)";
            this.buttonModeSettingOpen_DC.UseVisualStyleBackColor = true;
            this.buttonModeSettingOpen_DC.Click += new System.EventHandler(this.buttonModeSettingOpen_DC_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonRS485GroupIDSettingOpen);
            this.groupBox1.Controls.Add(this.buttonRS485BasicSettingOpen);
            this.groupBox1.Location = new System.Drawing.Point(224, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(189, 238);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "RS485設定";
            // 
            // buttonRS485GroupIDSettingOpen
            // 
            this.buttonRS485GroupIDSettingOpen.Enabled = false;
            this.buttonRS485GroupIDSettingOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonRS485GroupIDSettingOpen.Location = new System.Drawing.Point(22, 137);
            this.buttonRS485GroupIDSettingOpen.Name = "buttonRS485GroupIDSettingOpen";
            this.buttonRS485GroupIDSettingOpen.Size = new System.Drawing.Size(147, 83);
            this.buttonRS485GroupIDSettingOpen.TabIndex = 2;
            this.buttonRS485GroupIDSettingOpen.Text = "グループID設定";
            this.buttonRS485GroupIDSettingOpen.UseVisualStyleBackColor = true;
            this.buttonRS485GroupIDSettingOpen.Click += new System.EventHandler(this.buttonRS485GroupIDSettingOpen_Click);
            // 
            // buttonRS485BasicSettingOpen
            // 
            this.buttonRS485BasicSettingOpen.Enabled = false;
            this.buttonRS485BasicSettingOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonRS485BasicSettingOpen.Location = new System.Drawing.Point(22, 28);
            this.buttonRS485BasicSettingOpen.Name = "buttonRS485BasicSettingOpen";
            this.buttonRS485BasicSettingOpen.Size = new System.Drawing.Size(147, 83);
            this.buttonRS485BasicSettingOpen.TabIndex = 1;
            this.buttonRS485BasicSettingOpen.Text = "基本設定";
            this.buttonRS485BasicSettingOpen.UseVisualStyleBackColor = true;
            this.buttonRS485BasicSettingOpen.Click += new System.EventHandler(this.buttonRS485BasicSettingOpen_Click);
            // 
            // buttonTopologyOpen
            // 
            this.buttonTopologyOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonTopologyOpen.Location = new System.Drawing.Point(49, 34);
            this.buttonTopologyOpen.Name = "buttonTopologyOpen";
            this.buttonTopologyOpen.Size = new System.Drawing.Size(147, 83);
            this.buttonTopologyOpen.TabIndex = 2;
            this.buttonTopologyOpen.Text = "トポロジー表示";
            this.buttonTopologyOpen.UseVisualStyleBackColor = true;
            this.buttonTopologyOpen.Click += new System.EventHandler(this.buttonTopologyOpen_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.buttonSecondaryMasterOpen);
            this.tabPage2.Controls.Add(this.buttonFirmwareUpdateOpenPLC2);
            this.tabPage2.Controls.Add(this.buttonFirmwareUpdateOpenDCRW);
            this.tabPage2.Controls.Add(this.buttonImportExportOpen);
            this.tabPage2.Controls.Add(this.buttonConnectControlTerminalOpen);
            this.tabPage2.Controls.Add(this.buttonConnectControlMasterOpen);
            this.tabPage2.Controls.Add(this.buttonInitial);
            this.tabPage2.Controls.Add(this.buttonFirmwareUpdateOpen);
            this.tabPage2.Controls.Add(this.buttonIPAddressSettingOpen);
            this.tabPage2.Controls.Add(this.buttonReboot);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(749, 256);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "高度な設定";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // buttonSecondaryMasterOpen
            // 
            this.buttonSecondaryMasterOpen.Enabled = false;
            this.buttonSecondaryMasterOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonSecondaryMasterOpen.Location = new System.Drawing.Point(216, 104);
            this.buttonSecondaryMasterOpen.Name = "buttonSecondaryMasterOpen";
            this.buttonSecondaryMasterOpen.Size = new System.Drawing.Size(135, 58);
            this.buttonSecondaryMasterOpen.TabIndex = 24;
            this.buttonSecondaryMasterOpen.Text = "セカンダリマスタ\r\n設定";
            this.buttonSecondaryMasterOpen.UseVisualStyleBackColor = true;
            this.buttonSecondaryMasterOpen.Click += new System.EventHandler(this.buttonSecondaryMasterOpen_Click);
            // 
            // buttonFirmwareUpdateOpenPLC2
            // 
            this.buttonFirmwareUpdateOpenPLC2.Enabled = false;
            this.buttonFirmwareUpdateOpenPLC2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonFirmwareUpdateOpenPLC2.Location = new System.Drawing.Point(572, 23);
            this.buttonFirmwareUpdateOpenPLC2.Name = "buttonFirmwareUpdateOpenPLC2";
            this.buttonFirmwareUpdateOpenPLC2.Size = new System.Drawing.Size(135, 58);
            this.buttonFirmwareUpdateOpenPLC2.TabIndex = 23;
            this.buttonFirmwareUpdateOpenPLC2.Text = "ファームウェア\r\nアップデート\r\nTH-PLC2";
            this.buttonFirmwareUpdateOpenPLC2.UseVisualStyleBackColor = true;
            this.buttonFirmwareUpdateOpenPLC2.Click += new System.EventHandler(this.buttonFirmwareUpdateOpenPLC2_Click);
            // 
            // buttonFirmwareUpdateOpenDCRW
            // 
            this.buttonFirmwareUpdateOpenDCRW.Enabled = false;
            this.buttonFirmwareUpdateOpenDCRW.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonFirmwareUpdateOpenDCRW.Location = new System.Drawing.Point(572, 104);
            this.buttonFirmwareUpdateOpenDCRW.Name = "buttonFirmwareUpdateOpenDCRW";
            this.buttonFirmwareUpdateOpenDCRW.Size = new System.Drawing.Size(135, 58);
            this.buttonFirmwareUpdateOpenDCRW.TabIndex = 22;
            this.buttonFirmwareUpdateOpenDCRW.Text = "ファームウェア\r\nアップデート\r\nTH-PLC-DCRW";
            this.buttonFirmwareUpdateOpenDCRW.UseVisualStyleBackColor = true;
            this.buttonFirmwareUpdateOpenDCRW.Click += new System.EventHandler(this.buttonFirmwareUpdateOpenDCRW_Click);
            // 
            // buttonImportExportOpen
            // 
            this.buttonImportExportOpen.Enabled = false;
            this.buttonImportExportOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonImportExportOpen.Location = new System.Drawing.Point(395, 104);
            this.buttonImportExportOpen.Name = "buttonImportExportOpen";
            this.buttonImportExportOpen.Size = new System.Drawing.Size(135, 58);
            this.buttonImportExportOpen.TabIndex = 21;
            this.buttonImportExportOpen.Text = "設定保存・復元";
            this.buttonImportExportOpen.UseVisualStyleBackColor = true;
            this.buttonImportExportOpen.Click += new System.EventHandler(this.buttonImportExportOpen_Click);
            // 
            // buttonConnectControlTerminalOpen
            // 
            this.buttonConnectControlTerminalOpen.Enabled = false;
            this.buttonConnectControlTerminalOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonConnectControlTerminalOpen.Location = new System.Drawing.Point(42, 104);
            this.buttonConnectControlTerminalOpen.Name = "buttonConnectControlTerminalOpen";
            this.buttonConnectControlTerminalOpen.Size = new System.Drawing.Size(135, 58);
            this.buttonConnectControlTerminalOpen.TabIndex = 20;
            this.buttonConnectControlTerminalOpen.Text = "接続制御設定\r\n(Terminal)";
            this.buttonConnectControlTerminalOpen.UseVisualStyleBackColor = true;
            this.buttonConnectControlTerminalOpen.Click += new System.EventHandler(this.buttonConnectControlTerminalOpen_Click);
            // 
            // buttonConnectControlMasterOpen
            // 
            this.buttonConnectControlMasterOpen.Enabled = false;
            this.buttonConnectControlMasterOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonConnectControlMasterOpen.Location = new System.Drawing.Point(42, 23);
            this.buttonConnectControlMasterOpen.Name = "buttonConnectControlMasterOpen";
            this.buttonConnectControlMasterOpen.Size = new System.Drawing.Size(135, 58);
            this.buttonConnectControlMasterOpen.TabIndex = 19;
            this.buttonConnectControlMasterOpen.Text = "接続制御設定\r\n(Master)";
            this.buttonConnectControlMasterOpen.UseVisualStyleBackColor = true;
            this.buttonConnectControlMasterOpen.Click += new System.EventHandler(this.buttonConnectControlMasterOpen_Click);
            // 
            // buttonInitial
            // 
            this.buttonInitial.Enabled = false;
            this.buttonInitial.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonInitial.Location = new System.Drawing.Point(395, 183);
            this.buttonInitial.Name = "buttonInitial";
            this.buttonInitial.Size = new System.Drawing.Size(135, 58);
            this.buttonInitial.TabIndex = 18;
            this.buttonInitial.Text = "設定初期化";
            this.buttonInitial.UseVisualStyleBackColor = true;
            this.buttonInitial.Click += new System.EventHandler(this.buttonInitial_Click);
            // 
            // buttonFirmwareUpdateOpen
            // 
            this.buttonFirmwareUpdateOpen.Enabled = false;
            this.buttonFirmwareUpdateOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonFirmwareUpdateOpen.Location = new System.Drawing.Point(572, 183);
            this.buttonFirmwareUpdateOpen.Name = "buttonFirmwareUpdateOpen";
            this.buttonFirmwareUpdateOpen.Size = new System.Drawing.Size(135, 58);
            this.buttonFirmwareUpdateOpen.TabIndex = 17;
            this.buttonFirmwareUpdateOpen.Text = "ファームウェア\r\nアップデート\r\n他機種";
            this.buttonFirmwareUpdateOpen.UseVisualStyleBackColor = true;
            this.buttonFirmwareUpdateOpen.Click += new System.EventHandler(this.buttonFirmwareUpdateOpen_Click);
            // 
            // buttonIPAddressSettingOpen
            // 
            this.buttonIPAddressSettingOpen.Enabled = false;
            this.buttonIPAddressSettingOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonIPAddressSettingOpen.Location = new System.Drawing.Point(216, 23);
            this.buttonIPAddressSettingOpen.Name = "buttonIPAddressSettingOpen";
            this.buttonIPAddressSettingOpen.Size = new System.Drawing.Size(135, 58);
            this.buttonIPAddressSettingOpen.TabIndex = 15;
            this.buttonIPAddressSettingOpen.Text = "IPアドレス設定";
            this.buttonIPAddressSettingOpen.UseVisualStyleBackColor = true;
            this.buttonIPAddressSettingOpen.Click += new System.EventHandler(this.buttonIPAddressSettingOpen_Click);
            // 
            // buttonReboot
            // 
            this.buttonReboot.Enabled = false;
            this.buttonReboot.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonReboot.Location = new System.Drawing.Point(395, 23);
            this.buttonReboot.Name = "buttonReboot";
            this.buttonReboot.Size = new System.Drawing.Size(135, 58);
            this.buttonReboot.TabIndex = 16;
            this.buttonReboot.Text = "再起動";
            this.buttonReboot.UseVisualStyleBackColor = true;
            this.buttonReboot.Click += new System.EventHandler(this.buttonReboot_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.buttonEtherSpeedTest);
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(749, 256);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "速度測定";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // buttonEtherSpeedTest
            // 
            this.buttonEtherSpeedTest.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonEtherSpeedTest.Location = new System.Drawing.Point(177, 87);
            this.buttonEtherSpeedTest.Name = "buttonEtherSpeedTest";
            this.buttonEtherSpeedTest.Size = new System.Drawing.Size(147, 83);
            this.buttonEtherSpeedTest.TabIndex = 3;
            this.buttonEtherSpeedTest.Text = "Ethernet速度\r\n測定ツール";
            this.buttonEtherSpeedTest.UseVisualStyleBackColor = true;
            this.buttonEtherSpeedTest.Click += new System.EventHandler(this.buttonEtherSpeedTest_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbtnParallelRequest);
            this.groupBox3.Controls.Add(this.rbtnSequentialRequest);
            this.groupBox3.Location = new System.Drawing.Point(239, 201);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(121, 83);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "アクセス方式";
            this.groupBox3.Visible = false;
            // 
            // rbtnParallelRequest
            // 
            this.rbtnParallelRequest.Checked = true;
            this.rbtnParallelRequest.Location = new System.Drawing.Point(10, 24);
            this.rbtnParallelRequest.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnParallelRequest.Name = "rbtnParallelRequest";
            this.rbtnParallelRequest.Size = new System.Drawing.Size(106, 20);
            this.rbtnParallelRequest.TabIndex = 0;
            this.rbtnParallelRequest.TabStop = true;
            this.rbtnParallelRequest.Text = "パラレル";
            this.rbtnParallelRequest.UseVisualStyleBackColor = true;
            this.rbtnParallelRequest.CheckedChanged += new System.EventHandler(this.rbtnParallelRequest_CheckedChanged);
            // 
            // rbtnSequentialRequest
            // 
            this.rbtnSequentialRequest.Location = new System.Drawing.Point(10, 50);
            this.rbtnSequentialRequest.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnSequentialRequest.Name = "rbtnSequentialRequest";
            this.rbtnSequentialRequest.Size = new System.Drawing.Size(106, 20);
            this.rbtnSequentialRequest.TabIndex = 1;
            this.rbtnSequentialRequest.Text = "シーケンシャル";
            this.rbtnSequentialRequest.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.IPAddrHost);
            this.groupBox2.Controls.Add(this.cBoxHostIPAutoSelect);
            this.groupBox2.Location = new System.Drawing.Point(32, 62);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(136, 82);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ホストPCのIPアドレス";
            // 
            // IPAddrHost
            // 
            this.IPAddrHost.Enabled = false;
            this.IPAddrHost.Location = new System.Drawing.Point(21, 25);
            this.IPAddrHost.Margin = new System.Windows.Forms.Padding(2);
            this.IPAddrHost.Name = "IPAddrHost";
            this.IPAddrHost.Size = new System.Drawing.Size(92, 19);
            this.IPAddrHost.TabIndex = 0;
            this.IPAddrHost.Text = "192.168.0.1";
            // 
            // cBoxHostIPAutoSelect
            // 
            this.cBoxHostIPAutoSelect.Checked = true;
            this.cBoxHostIPAutoSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBoxHostIPAutoSelect.Location = new System.Drawing.Point(21, 49);
            this.cBoxHostIPAutoSelect.Name = "cBoxHostIPAutoSelect";
            this.cBoxHostIPAutoSelect.Size = new System.Drawing.Size(109, 20);
            this.cBoxHostIPAutoSelect.TabIndex = 1;
            this.cBoxHostIPAutoSelect.Text = "オートセレクト";
            this.cBoxHostIPAutoSelect.UseVisualStyleBackColor = true;
            this.cBoxHostIPAutoSelect.CheckedChanged += new System.EventHandler(this.cBoxHostIPAutoSelect_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(330, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "接続先PLINEのIPアドレスを指定し、接続確認ボタンを押して下さい。";
            // 
            // splitContainerFilter
            // 
            this.splitContainerFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerFilter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerFilter.Location = new System.Drawing.Point(3, 33);
            this.splitContainerFilter.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainerFilter.Name = "splitContainerFilter";
            this.splitContainerFilter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerFilter.Panel1
            // 
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchType);
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchHop);
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchFirmVer);
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchRxSpeed);
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchTxSpeed);
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchMode);
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchGroupID);
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchMachineName);
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchMac);
            this.splitContainerFilter.Panel1.Controls.Add(this.cBoxSearchSimpleName);
            // 
            // splitContainerFilter.Panel2
            // 
            this.splitContainerFilter.Panel2.Controls.Add(this.dataGridView);
            this.splitContainerFilter.Size = new System.Drawing.Size(1142, 376);
            this.splitContainerFilter.SplitterDistance = 25;
            this.splitContainerFilter.SplitterWidth = 1;
            this.splitContainerFilter.TabIndex = 12;
            this.splitContainerFilter.TabStop = false;
            // 
            // cBoxSearchType
            // 
            this.cBoxSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxSearchType.FormattingEnabled = true;
            this.cBoxSearchType.Items.AddRange( new object[] {
                                                                  "",
                                                                  "Complete",
                                                                  "Multihop"});
            this.cBoxSearchType.Location = new System.Drawing.Point(1006, 2);
            this.cBoxSearchType.Name = "cBoxSearchType";
            this.cBoxSearchType.Size = new System.Drawing.Size(80, 20);
            this.cBoxSearchType.TabIndex = 30;
            this.cBoxSearchType.SelectedIndexChanged += new System.EventHandler(this.cBoxSearchType_SelectedIndexChanged);
            // 
            // cBoxSearchHop
            // 
            this.cBoxSearchHop.FormattingEnabled = true;
            this.cBoxSearchHop.Location = new System.Drawing.Point(956, 2);
            this.cBoxSearchHop.Name = "cBoxSearchHop";
            this.cBoxSearchHop.Size = new System.Drawing.Size(50, 20);
            this.cBoxSearchHop.TabIndex = 29;
            this.cBoxSearchHop.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cBoxSearchKeyDown);
            // 
            // cBoxSearchFirmVer
            // 
            this.cBoxSearchFirmVer.DropDownWidth = 200;
            this.cBoxSearchFirmVer.FormattingEnabled = true;
            this.cBoxSearchFirmVer.IntegralHeight = false;
            this.cBoxSearchFirmVer.Location = new System.Drawing.Point(786, 2);
            this.cBoxSearchFirmVer.Name = "cBoxSearchFirmVer";
            this.cBoxSearchFirmVer.Size = new System.Drawing.Size(170, 20);
            this.cBoxSearchFirmVer.TabIndex = 15;
            this.cBoxSearchFirmVer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cBoxSearchKeyDown);
            // 
            // cBoxSearchRxSpeed
            // 
            this.cBoxSearchRxSpeed.DropDownWidth = 80;
            this.cBoxSearchRxSpeed.FormattingEnabled = true;
            this.cBoxSearchRxSpeed.Location = new System.Drawing.Point(711, 2);
            this.cBoxSearchRxSpeed.Name = "cBoxSearchRxSpeed";
            this.cBoxSearchRxSpeed.Size = new System.Drawing.Size(75, 20);
            this.cBoxSearchRxSpeed.TabIndex = 13;
            this.cBoxSearchRxSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cBoxSearchKeyDown);
            // 
            // cBoxSearchTxSpeed
            // 
            this.cBoxSearchTxSpeed.FormattingEnabled = true;
            this.cBoxSearchTxSpeed.IntegralHeight = false;
            this.cBoxSearchTxSpeed.Location = new System.Drawing.Point(636, 2);
            this.cBoxSearchTxSpeed.Name = "cBoxSearchTxSpeed";
            this.cBoxSearchTxSpeed.Size = new System.Drawing.Size(75, 20);
            this.cBoxSearchTxSpeed.TabIndex = 11;
            this.cBoxSearchTxSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cBoxSearchKeyDown);
            // 
            // cBoxSearchMode
            // 
            this.cBoxSearchMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxSearchMode.FormattingEnabled = true;
            this.cBoxSearchMode.Items.AddRange( new object[] {
                                                                  "",
                                                                  "Master",
                                                                  "Terminal",
                                                                  "Repeater(Master)",
                                                                  "Repeater(Terminal)"});
            this.cBoxSearchMode.Location = new System.Drawing.Point(541, 2);
            this.cBoxSearchMode.Name = "cBoxSearchMode";
            this.cBoxSearchMode.Size = new System.Drawing.Size(95, 20);
            this.cBoxSearchMode.TabIndex = 9;
            this.cBoxSearchMode.SelectedIndexChanged += new System.EventHandler(this.cBoxSearchMode_SelectedIndexChanged);
            // 
            // cBoxSearchGroupID
            // 
            this.cBoxSearchGroupID.FormattingEnabled = true;
            this.cBoxSearchGroupID.Location = new System.Drawing.Point(471, 2);
            this.cBoxSearchGroupID.Name = "cBoxSearchGroupID";
            this.cBoxSearchGroupID.Size = new System.Drawing.Size(70, 20);
            this.cBoxSearchGroupID.TabIndex = 7;
            this.cBoxSearchGroupID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cBoxSearchKeyDown);
            // 
            // cBoxSearchMachineName
            // 
            this.cBoxSearchMachineName.FormattingEnabled = true;
            this.cBoxSearchMachineName.Location = new System.Drawing.Point(321, 2);
            this.cBoxSearchMachineName.Name = "cBoxSearchMachineName";
            this.cBoxSearchMachineName.Size = new System.Drawing.Size(150, 20);
            this.cBoxSearchMachineName.TabIndex = 5;
            this.cBoxSearchMachineName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cBoxSearchKeyDown);
            // 
            // cBoxSearchMac
            // 
            this.cBoxSearchMac.FormattingEnabled = true;
            this.cBoxSearchMac.Location = new System.Drawing.Point(171, 2);
            this.cBoxSearchMac.Name = "cBoxSearchMac";
            this.cBoxSearchMac.Size = new System.Drawing.Size(150, 20);
            this.cBoxSearchMac.TabIndex = 3;
            this.cBoxSearchMac.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cBoxSearchKeyDown);
            // 
            // cBoxSearchSimpleName
            // 
            this.cBoxSearchSimpleName.FormattingEnabled = true;
            this.cBoxSearchSimpleName.Location = new System.Drawing.Point(71, 2);
            this.cBoxSearchSimpleName.Name = "cBoxSearchSimpleName";
            this.cBoxSearchSimpleName.Size = new System.Drawing.Size(100, 20);
            this.cBoxSearchSimpleName.TabIndex = 1;
            this.cBoxSearchSimpleName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cBoxSearchKeyDown);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.ColumnHeadersVisible = false;
            this.dataGridView.Location = new System.Drawing.Point(3, 3);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 21;
            this.dataGridView.Size = new System.Drawing.Size(199, 134);
            this.dataGridView.TabIndex = 9;
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellClick);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortSimpleName);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortMac);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortMachineName);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortGroupID);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortMode);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortTxSpeed);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortRxSpeed);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortFirmVer);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortHop);
            this.flowLayoutPanel1.Controls.Add(this.buttonSortType);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxFilterDisplay);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1142, 26);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBoxAll);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(30, 21);
            this.panel2.TabIndex = 0;
            // 
            // checkBoxAll
            // 
            this.checkBoxAll.AutoSize = true;
            this.checkBoxAll.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxAll.Location = new System.Drawing.Point(0, 0);
            this.checkBoxAll.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.checkBoxAll.Name = "checkBoxAll";
            this.checkBoxAll.Size = new System.Drawing.Size(30, 21);
            this.checkBoxAll.TabIndex = 0;
            this.checkBoxAll.UseVisualStyleBackColor = true;
            this.checkBoxAll.CheckedChanged += new System.EventHandler(this.checkBoxAll_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelNo);
            this.panel1.Location = new System.Drawing.Point(36, 3);
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(35, 21);
            this.panel1.TabIndex = 4;
            // 
            // labelNo
            // 
            this.labelNo.Location = new System.Drawing.Point(0, 0);
            this.labelNo.Margin = new System.Windows.Forms.Padding(0);
            this.labelNo.Name = "labelNo";
            this.labelNo.Size = new System.Drawing.Size(35, 21);
            this.labelNo.TabIndex = 1;
            this.labelNo.Text = "No.";
            this.labelNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonSortSimpleName
            // 
            this.buttonSortSimpleName.Location = new System.Drawing.Point(71, 0);
            this.buttonSortSimpleName.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortSimpleName.Name = "buttonSortSimpleName";
            this.buttonSortSimpleName.Size = new System.Drawing.Size(100, 23);
            this.buttonSortSimpleName.TabIndex = 16;
            this.buttonSortSimpleName.Text = "Simple name";
            this.buttonSortSimpleName.UseVisualStyleBackColor = true;
            this.buttonSortSimpleName.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // buttonSortMac
            // 
            this.buttonSortMac.Location = new System.Drawing.Point(171, 0);
            this.buttonSortMac.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortMac.Name = "buttonSortMac";
            this.buttonSortMac.Size = new System.Drawing.Size(150, 23);
            this.buttonSortMac.TabIndex = 17;
            this.buttonSortMac.Text = "MAC Address";
            this.buttonSortMac.UseVisualStyleBackColor = true;
            this.buttonSortMac.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // buttonSortMachineName
            // 
            this.buttonSortMachineName.Location = new System.Drawing.Point(321, 0);
            this.buttonSortMachineName.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortMachineName.Name = "buttonSortMachineName";
            this.buttonSortMachineName.Size = new System.Drawing.Size(150, 23);
            this.buttonSortMachineName.TabIndex = 18;
            this.buttonSortMachineName.Text = "Device name";
            this.buttonSortMachineName.UseVisualStyleBackColor = true;
            this.buttonSortMachineName.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // buttonSortGroupID
            // 
            this.buttonSortGroupID.Location = new System.Drawing.Point(471, 0);
            this.buttonSortGroupID.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortGroupID.Name = "buttonSortGroupID";
            this.buttonSortGroupID.Size = new System.Drawing.Size(70, 23);
            this.buttonSortGroupID.TabIndex = 19;
            this.buttonSortGroupID.Text = "Group ID";
            this.buttonSortGroupID.UseVisualStyleBackColor = true;
            this.buttonSortGroupID.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // buttonSortMode
            // 
            this.buttonSortMode.Location = new System.Drawing.Point(541, 0);
            this.buttonSortMode.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortMode.Name = "buttonSortMode";
            this.buttonSortMode.Size = new System.Drawing.Size(95, 23);
            this.buttonSortMode.TabIndex = 20;
            this.buttonSortMode.Text = "Mode";
            this.buttonSortMode.UseVisualStyleBackColor = true;
            this.buttonSortMode.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // buttonSortTxSpeed
            // 
            this.buttonSortTxSpeed.Location = new System.Drawing.Point(636, 0);
            this.buttonSortTxSpeed.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortTxSpeed.Name = "buttonSortTxSpeed";
            this.buttonSortTxSpeed.Size = new System.Drawing.Size(75, 23);
            this.buttonSortTxSpeed.TabIndex = 21;
            this.buttonSortTxSpeed.Text = "TX Speed";
            this.buttonSortTxSpeed.UseVisualStyleBackColor = true;
            this.buttonSortTxSpeed.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // buttonSortRxSpeed
            // 
            this.buttonSortRxSpeed.Location = new System.Drawing.Point(711, 0);
            this.buttonSortRxSpeed.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortRxSpeed.Name = "buttonSortRxSpeed";
            this.buttonSortRxSpeed.Size = new System.Drawing.Size(75, 23);
            this.buttonSortRxSpeed.TabIndex = 22;
            this.buttonSortRxSpeed.Text = "RX Speed";
            this.buttonSortRxSpeed.UseVisualStyleBackColor = true;
            this.buttonSortRxSpeed.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // buttonSortFirmVer
            // 
            this.buttonSortFirmVer.Location = new System.Drawing.Point(786, 0);
            this.buttonSortFirmVer.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortFirmVer.Name = "buttonSortFirmVer";
            this.buttonSortFirmVer.Size = new System.Drawing.Size(170, 23);
            this.buttonSortFirmVer.TabIndex = 23;
            this.buttonSortFirmVer.Text = "Firmware";
            this.buttonSortFirmVer.UseVisualStyleBackColor = true;
            this.buttonSortFirmVer.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // buttonSortHop
            // 
            this.buttonSortHop.Location = new System.Drawing.Point(956, 0);
            this.buttonSortHop.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortHop.Name = "buttonSortHop";
            this.buttonSortHop.Size = new System.Drawing.Size(50, 23);
            this.buttonSortHop.TabIndex = 24;
            this.buttonSortHop.Text = "Hop";
            this.buttonSortHop.UseVisualStyleBackColor = true;
            this.buttonSortHop.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // buttonSortType
            // 
            this.buttonSortType.Location = new System.Drawing.Point(1006, 0);
            this.buttonSortType.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSortType.Name = "buttonSortType";
            this.buttonSortType.Size = new System.Drawing.Size(80, 23);
            this.buttonSortType.TabIndex = 262;
            this.buttonSortType.Text = "Type";
            this.buttonSortType.UseVisualStyleBackColor = true;
            this.buttonSortType.Click += new System.EventHandler(this.buttonSortListClick);
            // 
            // checkBoxFilterDisplay
            // 
            this.checkBoxFilterDisplay.Location = new System.Drawing.Point(1089, 3);
            this.checkBoxFilterDisplay.Name = "checkBoxFilterDisplay";
            this.checkBoxFilterDisplay.Size = new System.Drawing.Size(51, 20);
            this.checkBoxFilterDisplay.TabIndex = 261;
            this.checkBoxFilterDisplay.Text = "Filter";
            this.checkBoxFilterDisplay.UseVisualStyleBackColor = true;
            this.checkBoxFilterDisplay.CheckedChanged += new System.EventHandler(this.checkBoxFilterDisplay_CheckedChanged);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1151, 713);
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormMain";
            this.Text = "prinoto株式会社　PLINEサポートツール";
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.splitContainerFilter.Panel1.ResumeLayout(false);
            this.splitContainerFilter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerFilter)).EndInit();
            this.splitContainerFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private Button buttonConnect;
        private Label label3;
        private TextBox IPAddrPLC;
        private SplitContainer splitContainer1;
        private Button buttonIPAddressSettingOpen;
        private Label label5;
        private SplitContainer splitContainerFilter;
        private ComboBox cBoxSearchHop;
        private ComboBox cBoxSearchFirmVer;
        private ComboBox cBoxSearchRxSpeed;
        private ComboBox cBoxSearchTxSpeed;
        private ComboBox cBoxSearchMode;
        private ComboBox cBoxSearchGroupID;
        private ComboBox cBoxSearchMachineName;
        private ComboBox cBoxSearchMac;
        private ComboBox cBoxSearchSimpleName;
        private DataGridView dataGridView;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel panel2;
        public CheckBox checkBoxAll;
        private Panel panel1;
        private Label labelNo;
        private Button buttonSortSimpleName;
        private Button buttonSortMac;
        private Button buttonSortMachineName;
        private Button buttonSortGroupID;
        private Button buttonSortMode;
        private Button buttonSortTxSpeed;
        private Button buttonSortRxSpeed;
        private Button buttonSortFirmVer;
        private Button buttonSortHop;
        private CheckBox checkBoxFilterDisplay;
        private GroupBox groupBox2;
        private TextBox IPAddrHost;
        private CheckBox cBoxHostIPAutoSelect;
        private GroupBox groupBox3;
        private RadioButton rbtnParallelRequest;
        public RadioButton rbtnSequentialRequest;
        private Button buttonRS485BasicSettingOpen;
        private Button buttonReboot;
        private Panel panel3;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button buttonTopologyOpen;
        private TabPage tabPage2;
        private Button buttonImportExportOpen;
        private Button buttonConnectControlTerminalOpen;
        private Button buttonConnectControlMasterOpen;
        private Button buttonInitial;
        private Button buttonFirmwareUpdateOpen;
        private Button buttonFirmwareUpdateOpenDCRW;
        private GroupBox groupBox1;
        private Button buttonRS485GroupIDSettingOpen;
        private TabPage tabPage3;
        private Button buttonEtherSpeedTest;
        private ComboBox cBoxSearchType;
        private Button buttonSortType;
        private Button buttonModeSettingOpen_DC;
        private Button buttonModeSettingOpen_AC;
        private Button buttonFirmwareUpdateOpenPLC2;
        private Button buttonSecondaryMasterOpen;
    }
}
