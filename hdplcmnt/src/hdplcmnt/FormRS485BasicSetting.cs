/*
 * Edits the serial port, protocol framing, connection role and address-analysis settings for one
 * or more terminals, then writes them to all of them in one save. Notify must run before the form
 * is shown, because the Shown handler fills the MAC list from the list Notify stores. Selecting
 * index 0 in that list loads CurrentTerm, and most handlers read it for BCP2 checks and stored
 * defaults. The radio and value-change handlers keep enabled states, defaults and the silent-time
 * preview consistent. btnSet_Click reads the controls back into a SQLiteDataItemPLCTerminal, using
 * the same encodings DrawTerminalInfo decodes, and sends it through ObjHDPLCManager.
 */
using HDPLC_MANAGER;
using SQLITE_ACCESS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace hdplcmnt
{
    public partial class FormRS485BasicSetting : Form
    {
        #region 定数　

        /** MNGパケット用共通項目 **/

        // ビット長
        private const int HDPLC_MNG_BIT_LENGTH_DATA_BIT_7BIT               = (1);
        /// <summary>
        /// BitLength codes, stored as 1 or 2 rather than the bit count; any other stored value
        /// leaves both data-bit radios unchecked.
        /// </summary>
        private const int HDPLC_MNG_BIT_LENGTH_DATA_BIT_8BIT               = (2);

        // プロトコルタイプ
        private const int HDPLC_MNG_PROTOCOL_TYPE_MODBUS_RTU               = (0);
        /// <summary>
        /// ProtocolType codes. rBtnProtocolType_CheckedChanged locks most framing fields for the
        /// two Modbus values and opens them only for the user-defined value.
        /// </summary>
        private const int HDPLC_MNG_PROTOCOL_TYPE_MODBUS_ASCII             = (1);
        private const int HDPLC_MNG_PROTOCOL_TYPE_USER_DEFINED             = (2);

        // マスタースレーブ
        private const int HDPLC_MNG_IS_MASTER_SLAVE                        = (0);
        /// <summary>
        /// IsMaster codes: 0 selects the serial client radio, 1 the serial server and 3 the
        /// Ethernet server. DrawTerminalInfo clears all three radios for any other stored value.
        /// </summary>
        private const int HDPLC_MNG_IS_MASTER_MASTER_SERIAL                = (1);
        private const int HDPLC_MNG_IS_MASTER_MASTER_ETHERNET              = (3);

        /// <summary>
        /// Written as RS485Priority on save: TX for the serial client, RX for either server role.
        /// </summary>
        private const int HDPLC_MNG_RS485_PRIORITY_TX                      = (1);
        private const int HDPLC_MNG_RS485_PRIORITY_RX                      = (255);

        /// <summary>
        /// EnableAnalysis codes. On display, any stored value other than 1 shows as disabled.
        /// </summary>
        private const int HDPLC_MNG_ANALYSIS_ADDRESS_ENABLE                = (1);
        private const int HDPLC_MNG_ANALYSIS_ADDRESS_DISABLE               = (0);

        /** 送受信データのアドレス位置の指定（HDPLC_MNG_PROTOCOL_TYPE_MODBUS_RTUの場合） **/
        private const int ADDR_ANALYSIS_SRC_OFFSET_MODBUS_RTU              = (0);
        /// <summary>
        /// Fixed Modbus RTU address layout, applied as source length 1, source offset 0 and
        /// destination offset 0; the destination length follows the source length.
        /// </summary>
        private const int ADDR_ANALYSIS_SRC_LENGTH_MODBUS_RTU              = (1);
        private const int ADDR_ANALYSIS_DST_OFFSET_MODBUS_RTU              = (0);

        /** 送受信データのアドレス位置の指定（HDPLC_MNG_PROTOCOL_TYPE_MODBUS_ASCIIの場合） **/
        private const int ADDR_ANALYSIS_SRC_OFFSET_MODBUS_ASCII            = (1);
        /// <summary>
        /// Fixed Modbus ASCII address layout: 2-byte addresses at offset 1 for both source and
        /// destination.
        /// </summary>
        private const int ADDR_ANALYSIS_SRC_LENGTH_MODBUS_ASCII            = (2);
        private const int ADDR_ANALYSIS_DST_OFFSET_MODBUS_ASCII            = (1);

        /** RS485通信切り替え文字のオフセット指定（HDPLC_MNG_PROTOCOL_TYPE_MODBUS_ASCIIの場合） **/
        private const int DELIMITER_TERMINAL_OFFSET_MODBUS_ASCII           = (0);

        /** SilentTimeoutの変換値（レジスタ値）の最小/最大 **/
        private const int SILENT_TIMEOUT_CONV_VAL_MIN                      = (4);
        /// <summary>
        /// SILENT_TIMEOUT_CONV_VAL_MIN is used as a character count of 4. It is the RTU default on
        /// BCP2 terminals and the fallback when a stored timeout lies outside the control's range.
        /// </summary>
        private const int SILENT_TIMEOUT_CONV_VAL_MAX                      = (2000);
        #endregion

        #region メンバー

        /// <summary>
        /// Set only through Notify; nothing in this form reads it.
        /// </summary>
        protected DrawGridView ObjDrawGridView;
        protected HDPLCManager ObjHDPLCManager;

        /// <summary>
        /// Stays BCP2_ONLY until Notify supplies the real mix. It picks the baud list, the
        /// silent-timeout label, the red below-minimum warning and the mixed-terminal save
        /// warnings.
        /// </summary>
        protected Define.MIXED_BCP MixedBCP = Define.MIXED_BCP.BCP2_ONLY;
        /// <summary>
        /// The first 16 entries of the designer baud list, in the same order, so a combo index
        /// means the same rate in both lists.
        /// </summary>
        protected String[] baudBCP1 = { "1200 bps", "2400 bps", "4800 bps", "7200 bps", "9600 bps", "14400 bps", "19200 bps", "38400 bps", "57600 bps", "115200 bps", "230400 bps", "333333 bps", "666666 bps", "1000000 bps", "2000000 bps", "4000000 bps" };

        /// <summary>
        /// MAC addresses the save and restart act on. After a failed save or restart it is replaced
        /// by the failed subset, so the next save targets only those terminals.
        /// </summary>
        protected List<String> UpdateMacList;
        /// <summary>
        /// Terminal built from the current list selection. Handlers read it for IsBCP2 and stored
        /// defaults, and it is null until the first selection loads.
        /// </summary>
        protected HDPLCMngPLCTerminal CurrentTerm;

        /// <summary>
        /// Kept so that repeated help clicks reuse one open help window instead of opening another.
        /// </summary>
        private FormRS485ProtocolHelp ObjformRS485ProtocolHelp;
        #endregion

        #region メンバー関数
        /// <summary>
        /// Builds the controls only; Notify has to supply the manager, MAC list and BCP mix before
        /// the form is shown.
        /// </summary>
        public FormRS485BasicSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the collaborators and adapts the controls to the terminal mix. For BCP1_ONLY it
        /// replaces the baud list with baudBCP1, which drops the four rates above 4000000 bps. For
        /// BCP2_ONLY it shows the 1.5-character minimum, hides the 4 ms note and raises both
        /// address-length maximums from 5 to 6. A mixed setting keeps the designer defaults.
        /// </summary>
        public void Notify(HDPLCManager managerobj, DrawGridView gridobj, List<String> maclist, Define.MIXED_BCP mixedbcp, Define.MIXED_BCP mixedbcpAll)
        {
            this.ObjHDPLCManager = managerobj;
            this.ObjDrawGridView = gridobj;
            this.UpdateMacList = maclist;
            this.MixedBCP = mixedbcp;
            if (MixedBCP == Define.MIXED_BCP.BCP1_ONLY)
            {
                // 対応ボーレートを絞り込む
                this.comboBoxBaudrate.Items.Clear();
                foreach (String item in baudBCP1)
                {
                    this.comboBoxBaudrate.Items.Add(item);
                }
            }
            else if (MixedBCP == Define.MIXED_BCP.BCP2_ONLY)
            {
                this.labelSilentTimeoutCharLenUnit.Text = "文字 (1.5～65279)";
                this.labelNote.Visible = false;

                this.numUpDownExSrcAddrLen.Maximum = 6;
                this.numUpDownExDstAddrLen.Maximum = 6;
            }
        }

        /// <summary>
        /// True only when the serial server radio is selected.
        /// </summary>
        public Boolean GetCheckRS485MasterConnect()
        {
            return rBtnSerialServer.Checked;
        }
        /// <summary>
        /// True only when the Ethernet server radio is selected.
        /// </summary>
        public Boolean GetCheckRS485InEthMACAddr()
        {
            return rBtnEtherServer.Checked;
        }
        /// <summary>
        /// Returns the masked text with prompt characters and colons included, because the designer
        /// sets TextMaskFormat to IncludePromptAndLiterals.
        /// </summary>
        public String GetTextRS485InEthMACAddr()
        {
            return (macAddressInputRS485InEth.Text);
        }
        public void SetTextRS485InEthMACAddr(String mac)
        {
            macAddressInputRS485InEth.Text = mac;
        }
        public String GetTextPostDstMACAddr()
        {
            return (macAddressInputPost.Text);
        }

        public void SetTextPostDstMACAddr(String mac)
        {
            macAddressInputPost.Text = mac;
        }

        /// <summary>
        /// Sets the role radios from two flags. A false MasterConnectFlg selects the serial client.
        /// True with InEthFlg selects the Ethernet server. True without InEthFlg selects the serial
        /// server on non-BCP2 terminals. On BCP2 terminals it moves an Ethernet server selection to
        /// the serial client and otherwise leaves the radios as they are.
        /// </summary>
        public void SetSerialMasterDeviceConnect(Boolean MasterConnectFlg, Boolean InEthFlg)
        {
            if (MasterConnectFlg)
            {
                if (InEthFlg)
                {
                    // "Ethernetマスタ接続" 
                    rBtnSerialClient.Checked = false;
                    rBtnSerialServer.Checked = false;
                    rBtnEtherServer.Checked = true;
                }
                else
                {
                    // Reads CurrentTerm, so it can only run once a terminal has been selected in
                    // the list.
                    if (!CurrentTerm.IsBCP2())
                    {
                        // "マスタ接続" 
                        rBtnSerialClient.Checked = false;
                        rBtnSerialServer.Checked = true;
                        rBtnEtherServer.Checked = false;
                    }
                    else
                    {
                        // 第3世代PLINEでシリアル端末から設定終了
                        if (rBtnEtherServer.Checked)
                        {
                            rBtnSerialClient.Checked = true;
                            rBtnSerialServer.Checked = false;
                            rBtnEtherServer.Checked = false;
                        }
                    }
                }
            }
            else
            {
                // "Slave" 
                rBtnSerialClient.Checked = true;
                rBtnSerialServer.Checked = false;
                rBtnEtherServer.Checked = false;
            }
            
        }

        /** 端末情報更新 **/
        protected void UpdateTerminalInfo()
        {
            // Null when no list entry is selected, and that null is passed straight to the manager
            // lookup.
            String MacAddr = GetSelectString();

            HDPLCMngPLCTerminal ref_term = GetTerminalInfo(MacAddr);
            // When the lookup finds nothing, CurrentTerm keeps the previous terminal and the
            // controls are not redrawn.
            if (ref_term != null)
            {
                // Builds a new HDPLCMngPLCTerminal from the looked-up entry and draws it. Later
                // handlers take their defaults from this object, not from the controls.
                this.CurrentTerm = new HDPLCMngPLCTerminal((SQLiteDataItemPLCTerminal)ref_term);

                DrawTerminalInfo(this.CurrentTerm);
            }
        }

        /// <summary>
        /// Shows a stored integer in a numeric field. -1 blanks the field, and any other value
        /// outside Minimum..Maximum becomes 1. For example, an offset of 300 against the 0..255
        /// range is shown as 1, not 0.
        /// </summary>
        protected void SetNumericUpDown(NumericUpDownEx target, int value)
        {
            if (value == -1)
            {
                target.Text = "";
            }
            else if (value < target.Minimum || value > target.Maximum)
            {
                // The out-of-range fallback is 1 even for the offset fields, whose minimum is 0.
                target.Value = 1;
            }
            else
            {
                target.Value = value;
            }
        }
        
        /** 端末情報描画 **/
        protected void DrawTerminalInfo(HDPLCMngPLCTerminal obj)
        {
            // Baud is stored one-based against the combo order; Baud 5 selects index 4, which is
            // "9600 bps" in the designer list. btnSet_Click writes SelectedIndex + 1, the inverse
            // mapping.
            comboBoxBaudrate.SelectedIndex = (obj.Baud - 1);

            switch (obj.BitLength)
            {
                case HDPLC_MNG_BIT_LENGTH_DATA_BIT_7BIT:
                {
                    rBtnDataBit7.Checked = true;
                    rBtnDataBit8.Checked = false;
                    break;
                }
                case HDPLC_MNG_BIT_LENGTH_DATA_BIT_8BIT:
                {
                    rBtnDataBit7.Checked = false;
                    rBtnDataBit8.Checked = true;
                    break;
                }
                default:
                {
                    rBtnDataBit7.Checked = false;
                    rBtnDataBit8.Checked = false;
                    break;
                }
            }
            // Parity is also one-based: stored 1 selects "None" at index 0. GetBytePerChar treats
            // any index above 0 as adding a parity bit.
            comboBoxParityType.SelectedIndex = (obj.Parity - 1);

            switch (obj.StopBit)
            {
                case (1):
                {
                    rBtnStopBit1.Checked = true;
                    rBtnStopBit2.Checked = false;
                    break;
                }
                case (2):
                {
                    rBtnStopBit1.Checked = false;
                    rBtnStopBit2.Checked = true;
                    break;
                }
                default:
                {
                    rBtnStopBit1.Checked = false;
                    rBtnStopBit2.Checked = false;
                    break;
                }
            }

            // Setting these radios raises rBtnProtocolType_CheckedChanged. That handler then
            // overwrites the framing and address fields with protocol defaults or CurrentTerm
            // values.
            switch (obj.ProtocolType)
            {
                case (HDPLC_MNG_PROTOCOL_TYPE_MODBUS_RTU):
                {
                    rBtnProtocolTypeRTU.Checked = true;
                    rBtnProtocolTypeASCII.Checked = false;
                    rBtnProtocolTypeUSER.Checked = false;

                    break;
                }
                case (HDPLC_MNG_PROTOCOL_TYPE_MODBUS_ASCII):
                {
                    rBtnProtocolTypeRTU.Checked = false;
                    rBtnProtocolTypeASCII.Checked = true;
                    rBtnProtocolTypeUSER.Checked = false;

                    break;
                }
                case (HDPLC_MNG_PROTOCOL_TYPE_USER_DEFINED):
                {
                    rBtnProtocolTypeRTU.Checked = false;
                    rBtnProtocolTypeASCII.Checked = false;
                    rBtnProtocolTypeUSER.Checked = true;

                    break;
                }
                default:
                {
                    rBtnProtocolTypeRTU.Checked = false;
                    rBtnProtocolTypeASCII.Checked = false;
                    rBtnProtocolTypeUSER.Checked = false;

                    break;
                }
            }

            // Picks the framing mode. Non-BCP2 terminals use silent timing when SilentTimeout is
            // non-zero; a zero is what btnSet_Click writes in delimiter mode. BCP2 terminals use
            // delimiters only when both delimiter lengths are 1..4.
            if (!obj.IsBCP2())
            {
                if (obj.SilentTimeout != 0)
                {
                    rBtnCtrlSilent.Checked = true;
                    rBtnCtrlDelimiter.Checked = false;
                    textStartDelimiter.Text = "";
                    textEndDelimiter.Text = "";
                }
                else
                {
                    rBtnCtrlSilent.Checked = false;
                    rBtnCtrlDelimiter.Checked = true;
                    textStartDelimiter.Text = String.Format("{0}", obj.StartChar);
                    textEndDelimiter.Text = String.Format("{0}", obj.StopChar);
                }
            }
            else
            {
                // Both lengths must pass. For example, StartCharLen 2 with StopCharLen 0 falls
                // back to silent mode with empty delimiter fields.
                if (1 <= obj.StartCharLen && obj.StartCharLen <= 4 && 1 <= obj.StopCharLen && obj.StopCharLen <= 4)
                {
                    rBtnCtrlSilent.Checked = false;
                    rBtnCtrlDelimiter.Checked = true;
                    textStartDelimiter.Text = String.Format("{0}", obj.StartChar);
                    textEndDelimiter.Text = String.Format("{0}", obj.StopChar);
                }
                else
                {
                    rBtnCtrlSilent.Checked = true;
                    rBtnCtrlDelimiter.Checked = false;
                    textStartDelimiter.Text = "";
                    textEndDelimiter.Text = "";
                }
            }

            // If SilentTimeout is outside the control's 1–65279 range, NumericUpDownEx takes the
            // nearest bound and blanks the field. A stored 0, meaning delimiter mode on BCP1, is one
            // such case.
            numUpDownExSilentTimeoutCharLen.Value = obj.SilentTimeout;

            // Assigns Value directly, with no range guard like SetNumericUpDown's.
            numUpDownExTerminalOfst.Value = obj.Offset;

            // The serial client radio is relabelled because the same IsMaster value 0 is described
            // differently on BCP2 terminals.
            if (!obj.IsBCP2())
            {
                this.rBtnSerialClient.Text = "シリアル\nクライアント";
            }
            else
            {
                this.rBtnSerialClient.Text = "シリアル\nサーバ/クライアント";
            }

            // Setting these radios raises rBtnIsMaster_CheckedChanged, which enables the matching
            // MAC fields and address-analysis group.
            switch (obj.IsMaster)
            {
                case (HDPLC_MNG_IS_MASTER_SLAVE):
                {
                    rBtnSerialClient.Checked = true;
                    rBtnSerialServer.Checked = false;
                    rBtnEtherServer.Checked = false;
                    break;
                }
                case (HDPLC_MNG_IS_MASTER_MASTER_SERIAL):
                {
                    rBtnSerialClient.Checked = false;
                    rBtnSerialServer.Checked = true;
                    rBtnEtherServer.Checked = false;
                    break;
                }
                case (HDPLC_MNG_IS_MASTER_MASTER_ETHERNET):
                {
                    rBtnSerialClient.Checked = false;
                    rBtnSerialServer.Checked = false;
                    rBtnEtherServer.Checked = true;
                    break;
                }
                default:
                {
                    rBtnSerialClient.Checked = false;
                    rBtnSerialServer.Checked = false;
                    rBtnEtherServer.Checked = false;
                    break;
                }
            }

            // Both MAC fields are filled whatever the role; only their Enabled state depends on
            // the role radios.
            macAddressInputPost.Text = String.Format("{0}", obj.PostMacAddr);
            macAddressInputRS485InEth.Text = String.Format("{0}", obj.EthMacAddr);

            // 端末解析設定情報の描画
            if (obj.EnableAnalysis == HDPLC_MNG_ANALYSIS_ADDRESS_ENABLE)
            {
                SetCheckDstAddrAnalysis((Boolean)true);
            }
            else
            {
                SetCheckDstAddrAnalysis((Boolean)false);
            }
            // シリアル端末解析周りの設定

            SetSerialAddressAnalysisText(obj.SrcAddrLen, obj.SrcAddrOfst, obj.DstAddrOfst);
        }

        /// <summary>
        /// The parameter order is length, source offset, destination offset. The destination length
        /// is not set here; it follows the source length through numUpDownExSrcAddrLen_TextChanged.
        /// </summary>
        protected void SetSerialAddressAnalysisText(int src_len, int src_ofst, int dst_ofst)
        {
            SetNumericUpDown(numUpDownExSrcAddrOfst, src_ofst);
            SetNumericUpDown(numUpDownExSrcAddrLen, src_len);
            SetNumericUpDown(numUpDownExDstAddrOfst, dst_ofst);
        }

        protected void SetCheckDstAddrAnalysis(Boolean is_checked)
        {
            if (is_checked == (Boolean)true)
            {
                rBtnSerialAddrAnalysisEnable.Checked = (Boolean)true;
                rBtnSerialAddrAnalysisDisable.Checked = (Boolean)false;
            }
            else
            {
                rBtnSerialAddrAnalysisEnable.Checked = (Boolean)false;
                rBtnSerialAddrAnalysisDisable.Checked = (Boolean)true;
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch, so any current selection is dropped.
        /// </summary>
        protected void DrawMacList(List<String> mac_list)
        {
            listBoxMac.Items.Clear();
            foreach (String item in mac_list)
            {
                listBoxMac.Items.Add(item);
            }
        }

        /// <summary>
        /// ListBox.SelectedItem is null when nothing is selected, so this then returns null.
        /// </summary>
        protected String GetSelectString()
        {
            return (String)listBoxMac.SelectedItem;
        }

        protected HDPLCMngPLCTerminal GetTerminalInfo(String mac)
        {
            return ObjHDPLCManager.GetTerminalInfo(mac);
        }

        /// <summary>
        /// Modbus RTU and ASCII use fixed address layouts, so only their source and destination
        /// subgroups are locked. For user-defined framing both subgroups open. The outer analysis
        /// group is then always enabled on BCP2 terminals, but on older terminals only for a server
        /// role.
        /// </summary>
        protected void UpdateEnableAddrAnalysis()
        {
            if (rBtnProtocolTypeRTU.Checked || rBtnProtocolTypeASCII.Checked)
            {
                this.groupBoxAddrAnalysisSrc.Enabled = false;
                this.groupBoxAddrAnalysisDst.Enabled = false;
                // Returns before touching groupBoxAddrAnalysis, so the outer group keeps whatever
                // Enabled state it last had.
                return;
            }

            this.groupBoxAddrAnalysisSrc.Enabled = true;
            this.groupBoxAddrAnalysisDst.Enabled = true;
            // Reads CurrentTerm, so this must run only after a terminal is loaded.
            if (!CurrentTerm.IsBCP2())
            {
                if (rBtnSerialServer.Checked || rBtnEtherServer.Checked)
                {
                    groupBoxAddrAnalysis.Enabled = true;
                }
                else
                {
                    groupBoxAddrAnalysis.Enabled = false;
                }
            }
            else
            {
                groupBoxAddrAnalysis.Enabled = true;
            }
            return;
        }

        /// <summary>
        /// Refreshes the read-only milliseconds preview for the silent character count, or clears
        /// it in delimiter mode.
        /// </summary>
        protected void checkSilentTime()
        {
            if (rBtnCtrlSilent.Checked)
            {
                // The red warning is skipped when only BCP2 terminals are being set, matching
                // Notify hiding the 4 ms note in that case.
                if (MixedBCP != Define.MIXED_BCP.BCP2_ONLY && numUpDownExSilentTimeoutCharLen.Value < GetSilentCharMin())
                {
                    this.ConvertedTime.BackColor = Color.Red;
                }
                else
                {
                    this.ConvertedTime.BackColor = SystemColors.Control;
                }
                // ms = characters × bits per character × 1000 / baud. For example, 4 characters of
                // 8N1 (10 bits) at 9600 bps gives 40000 / 9600 = 4.1667. The int cast drops a BCP2
                // half step, so 1.5 is computed as 1.
                float time = (float)((int)numUpDownExSilentTimeoutCharLen.Value * GetBytePerChar() * 1000) / SilentChar.GetBaudRate(comboBoxBaudrate.SelectedIndex, MixedBCP);
                this.ConvertedTime.Text = time.ToString("F4");
            }
            else
            {
                this.ConvertedTime.BackColor = SystemColors.Control;
                this.ConvertedTime.Text = "";
            }
        }

        /// <summary>
        /// Counts the bits of one serial character rather than bytes: one bit, then 7 or 8 data
        /// bits, one parity bit when parity is not "None", then 1 or 2 stop bits. For example, 8
        /// data bits, even parity and 2 stop bits give 1 + 8 + 1 + 2 = 12.
        /// </summary>
        protected int GetBytePerChar()
        {
            int byteNum = 1;
            if (rBtnDataBit7.Checked)
            {
                byteNum += 7;
            }
            else
            {
                byteNum += 8;
            }
            // Index 0 is "None"; every other parity entry counts one extra bit.
            if (comboBoxParityType.SelectedIndex > 0)
            {
                byteNum += 1;
            }
            if (rBtnStopBit2.Checked)
            {
                byteNum += 2;
            }
            else
            {
                byteNum += 1;
            }
            return byteNum;
        }

        /// <summary>
        /// Smallest character count lasting at least 4 ms: ceil(baud × 4 / (bits × 1000)). At
        /// 115200 bps and 10 bits, 460800 / 10000 = 46.08 rounds up to 47, which is about 4.08 ms.
        /// </summary>
        protected decimal GetSilentCharMin()
        {
            return Math.Ceiling((decimal)(SilentChar.GetBaudRate(comboBoxBaudrate.SelectedIndex, MixedBCP) * 4) / (decimal)(GetBytePerChar() * 1000));
        }

        #endregion

        #region イベント
        // Form
        private void FormRS485BasicSetting_Shown(object sender, EventArgs e)
        {
            // Selecting index 0 raises listBoxMac_SelectedIndexChanged, which loads CurrentTerm.
            // That has to happen before the version check below, and it requires UpdateMacList to
            // hold at least one entry.
            Cursor = Cursors.WaitCursor;
            // 表に選択されたターミナルのMACアドレスを一覧で表示する
            DrawMacList(this.UpdateMacList);
            // デフォルトを第1Idxにする
            this.listBoxMac.SelectedIndex = 0;

            // Only the first listed terminal decides whether the six faster rates stay. Remove
            // does nothing for a string that is not in the list.
            if (!CurrentTerm.IsVersion1045a())
            {
                this.comboBoxBaudrate.Items.Remove("230400 bps");
                this.comboBoxBaudrate.Items.Remove("333333 bps");
                this.comboBoxBaudrate.Items.Remove("666666 bps");
                this.comboBoxBaudrate.Items.Remove("1000000 bps");
                this.comboBoxBaudrate.Items.Remove("2000000 bps");
                this.comboBoxBaudrate.Items.Remove("4000000 bps");
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Disposes explicitly on close, so this form cannot be shown again once closed.
        /// </summary>
        private void FormRS485BasicSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose();
        }
        
        /** プロトコルタイプ設定 **/
        private void rBtnProtocolType_CheckedChanged(object sender, EventArgs e)
        {
            // プロトコルタイプ設定変更の基本ルール
            if (rBtnProtocolTypeRTU.Checked == true)
            {
                // サイレント時間orデリミター設定無効
                this.rBtnCtrlSilent.Enabled = false;
                // The RTU branch locks every framing control, because RTU always uses silent
                // timing with a derived length.
                this.rBtnCtrlDelimiter.Enabled = false;
                // サイレント時間入力欄無効
                this.numUpDownExSilentTimeoutCharLen.Enabled = false;
                // デリミターオフセット入力欄無効
                this.numUpDownExTerminalOfst.Enabled = false;
                // デリミター入力欄無効
                this.textStartDelimiter.Enabled = false;
                this.textEndDelimiter.Enabled = false;

                // サイレント時間にチェック
                this.rBtnCtrlSilent.Checked = true;
                // Checking the silent radio raises rBtnCtrl_CheckedChanged. Outside user-defined
                // mode that handler only refreshes the time preview.
                this.rBtnCtrlDelimiter.Checked = false;

                // サイレント時間:3.5文字
                if (!CurrentTerm.IsBCP2())
                {
                    // Non-BCP2 terminals get the 4 ms minimum for the current baud and character
                    // format, for example 47 at 115200 bps 8N1. BCP2 terminals get a fixed 4
                    // characters.
                    this.numUpDownExSilentTimeoutCharLen.Value = GetSilentCharMin();
                }
                else
                {
                    this.numUpDownExSilentTimeoutCharLen.Value = SILENT_TIMEOUT_CONV_VAL_MIN;
                }

                // スタートデリミター：無効
                this.textStartDelimiter.Text = "";
                // エンドデリミター：無効
                this.textEndDelimiter.Text = "";
                // デリミターオフセット：現在値
                this.numUpDownExTerminalOfst.Value = CurrentTerm.Offset;

                // アドレス解析開始位置：0 byte
                // アドレス解析サイズ：1 byte
                SetSerialAddressAnalysisText(ADDR_ANALYSIS_SRC_LENGTH_MODBUS_RTU,
                                             ADDR_ANALYSIS_SRC_OFFSET_MODBUS_RTU,
                                             ADDR_ANALYSIS_DST_OFFSET_MODBUS_RTU);
            }
            else
            {
                // The ASCII branch forces delimiter framing with fixed hex delimiter text, offset
                // 0, and 2-byte addresses at offset 1.
                if (rBtnProtocolTypeASCII.Checked == true)
                {
                    // サイレント時間orデリミター設定無効
                    this.rBtnCtrlSilent.Enabled = false;
                    this.rBtnCtrlDelimiter.Enabled = false;
                    // サイレント時間入力欄無効
                    this.numUpDownExSilentTimeoutCharLen.Enabled = false;
                    // デリミターオフセット入力欄無効
                    this.numUpDownExTerminalOfst.Enabled = false;
                    // デリミター入力欄無効
                    this.textStartDelimiter.Enabled = false;
                    this.textEndDelimiter.Enabled = false;

                    // デリミターにチェック
                    this.rBtnCtrlSilent.Checked = false;
                    // In delimiter mode the silent field is blanked instead of given a value;
                    // btnSet_Click then saves SilentTimeout as 0.
                    this.rBtnCtrlDelimiter.Checked = true;

                    // サイレント時間：空欄
                    this.numUpDownExSilentTimeoutCharLen.Text = "";

                    // スタートデリミター：3A
                    this.textStartDelimiter.Text = "3A";
                    // エンドデリミター：0D0A
                    this.textEndDelimiter.Text = "0D0A";
                    // デリミターオフセット：＋0 byte
                    this.numUpDownExTerminalOfst.Value = DELIMITER_TERMINAL_OFFSET_MODBUS_ASCII;

                    // アドレス解析開始位置：1 byte
                    // アドレス解析サイズ：2 byte
                    SetSerialAddressAnalysisText(ADDR_ANALYSIS_SRC_LENGTH_MODBUS_ASCII,
                                                 ADDR_ANALYSIS_SRC_OFFSET_MODBUS_ASCII,
                                                 ADDR_ANALYSIS_DST_OFFSET_MODBUS_ASCII);
                }
                else
                {
                    // サイレント時間orデリミター設定有効
                    this.rBtnCtrlSilent.Enabled = true;
                    // In user-defined mode the fields are refilled from CurrentTerm, not from what
                    // was on screen, so switching away from a Modbus type and back restores the
                    // stored terminal values.
                    this.rBtnCtrlDelimiter.Enabled = true;
                    if (rBtnCtrlSilent.Checked)
                    {
                        // サイレント時間入力欄有効
                        this.numUpDownExSilentTimeoutCharLen.Enabled = true;
                        // デリミター入力欄無効
                        this.textStartDelimiter.Enabled = false;
                        this.textEndDelimiter.Enabled = false;
                        // デリミターオフセット入力欄無効
                        this.numUpDownExTerminalOfst.Enabled = false;

                        // A stored SilentTimeout outside 1–65279 leaves the field blank at the
                        // nearest bound (NumericUpDownEx); rBtnCtrl_CheckedChanged range-checks
                        // before assigning, but this path does not.
                        this.numUpDownExSilentTimeoutCharLen.Value = CurrentTerm.SilentTimeout;
                        // スタートデリミター：無効
                        this.textStartDelimiter.Text = "";
                        // エンドデリミター：無効
                        this.textEndDelimiter.Text = "";
                    }
                    else
                    {
                        // サイレント時間入力欄無効
                        this.numUpDownExSilentTimeoutCharLen.Enabled = false;
                        // デリミター入力欄有効
                        this.textStartDelimiter.Enabled = true;
                        this.textEndDelimiter.Enabled = true;
                        // デリミターオフセット入力欄有効
                        this.numUpDownExTerminalOfst.Enabled = true;

                        // スタートデリミター：現在値
                        this.textStartDelimiter.Text = String.Format("{0}", CurrentTerm.StartChar);
                        // エンドデリミター：現在値
                        this.textEndDelimiter.Text = String.Format("{0}", CurrentTerm.StopChar);
                        // A stored delimiter of FFFFFFFF is shown as an empty field, so saving
                        // without changes writes an empty delimiter instead.
                        if (this.textStartDelimiter.Text == "FFFFFFFF")
                        {
                            this.textStartDelimiter.Text = "";
                        }
                        if (this.textEndDelimiter.Text == "FFFFFFFF")
                        {
                            this.textEndDelimiter.Text = "";
                        }
                    }

                    // デリミターオフセット
                    this.numUpDownExTerminalOfst.Value = CurrentTerm.Offset;
                    // アドレス解析開始位置
                    // アドレス解析サイズ
                    SetSerialAddressAnalysisText(CurrentTerm.SrcAddrLen,
                                                 CurrentTerm.SrcAddrOfst,
                                                 CurrentTerm.DstAddrOfst);
                }
            }

            // This handler can run more than once per selection change, because both the newly
            // checked radio and the unchecked one raise CheckedChanged. Every decision is taken
            // from the current Checked states, so repeated runs end in the same layout.
            UpdateEnableAddrAnalysis();
        }

        /** サイレント時間orデリミター設定 **/
        private void rBtnCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Only user-defined framing lets the silent/delimiter choice change field states; for
            // the Modbus types the protocol handler has already fixed them.
            if (rBtnProtocolTypeUSER.Checked == true)
            {
                if (rBtnCtrlSilent.Checked == true)
                {
                    // サイレント時間入力欄有効
                    this.numUpDownExSilentTimeoutCharLen.Enabled = true;
                    
                    // A blank field means it was cleared by delimiter mode. It is refilled with
                    // the stored timeout when that lies within 1..65279, and with 4 otherwise, for
                    // example a stored 0.
                    if (numUpDownExSilentTimeoutCharLen.Text == "")
                    {
                        if (numUpDownExSilentTimeoutCharLen.Minimum <= CurrentTerm.SilentTimeout &&
                            CurrentTerm.SilentTimeout <= numUpDownExSilentTimeoutCharLen.Maximum)
                        {
                            // サイレントタイムアウトに既定値をセットする
                            numUpDownExSilentTimeoutCharLen.Value = CurrentTerm.SilentTimeout;
                        }
                        else
                        {
                            // サイレント時間:3.5文字
                            numUpDownExSilentTimeoutCharLen.Value = SILENT_TIMEOUT_CONV_VAL_MIN;
                        }
                    }

                    // スタートデリミター：無効
                    this.textStartDelimiter.Text = "";
                    // エンドデリミター：無効
                    this.textEndDelimiter.Text = "";
                    // デリミター入力欄無効
                    this.textStartDelimiter.Enabled = false;
                    // Delimiter fields are cleared when switching to silent mode and are not
                    // refilled when switching back, so the user must re-enter them.
                    this.textEndDelimiter.Enabled = false;
                    // デリミターオフセット入力欄無効
                    this.numUpDownExTerminalOfst.Enabled = false;
                }
                else
                {
                    // サイレント時間入力欄無効
                    this.numUpDownExSilentTimeoutCharLen.Enabled = false;
                    // デリミター入力欄有効
                    this.textStartDelimiter.Enabled = true;
                    this.textEndDelimiter.Enabled = true;
                    // デリミターオフセット入力欄有効
                    this.numUpDownExTerminalOfst.Enabled = true;

                    // サイレントタイムアウトを空欄にする
                    this.numUpDownExSilentTimeoutCharLen.Text = "";
                }
            }

            // Runs for every protocol type so that the preview matches the mode.
            checkSilentTime();
        }

        /// <summary>
        /// Enables the MAC fields that the selected role uses. The destination MAC is editable for
        /// both server roles, and for the client role only on BCP2 terminals. The Ethernet-side MAC
        /// is editable only for the Ethernet server.
        /// </summary>
        private void rBtnIsMaster_CheckedChanged(object sender, EventArgs e)
        {
            if (rBtnSerialServer.Checked)
            {
                // 送信先をシリアル転送先(PRODUCT)にしている場合のMACアドレスを入力可に
                this.macAddressInputPost.Enabled = true;
                // 送信先をEthernet側(NW-MNG)にしている場合のMACアドレスを入力不可に
                this.macAddressInputRS485InEth.Enabled = false;
            }
            else if(rBtnEtherServer.Checked)
            {
                // 送信先をシリアル転送先(PRODUCT)にしている場合のMACアドレスを入力可に
                this.macAddressInputPost.Enabled = true;
                // 送信先をEthernet側(NW-MNG)にしている場合のMACアドレスを入力可に
                this.macAddressInputRS485InEth.Enabled = true;
            }
            else
            {
                if (!CurrentTerm.IsBCP2())
                {
                    // 送信先をシリアル転送先(PRODUCT)にしている場合のMACアドレスを不可に
                    this.macAddressInputPost.Enabled = false;
                }
                else
                {
                    this.macAddressInputPost.Enabled = true;
                }
                // 送信先をEthernet側(NW-MNG)にしている場合のMACアドレスを入力不可に
                this.macAddressInputRS485InEth.Enabled = false;
            }

            // The role also decides whether the outer address-analysis group is enabled on older
            // terminals.
            UpdateEnableAddrAnalysis();
        }

        // 保存ボタン押下
        private void btnSet_Click(object sender, EventArgs e)
        {
            // 数値チェック
            if (!System.Text.RegularExpressions.Regex.IsMatch(
                textStartDelimiter.Text, "^[0-9A-F]*$",
             System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                // Reached when the start text has a non-hex character. The pattern accepts empty
                // text, so blank delimiters pass, and the field's MaxLength keeps the text at 8
                // digits or fewer.
                MessageBox.Show("スタートデリミターが16進数になっていません。");
                return;
            }
            if (!System.Text.RegularExpressions.Regex.IsMatch(
                textEndDelimiter.Text, "^[0-9A-F]*$",
             System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                MessageBox.Show("エンドデリミターが16進数になっていません。");
                return;
            }

            // サイレントタイムアウトのチェック
            if (MixedBCP == Define.MIXED_BCP.BCP1_BCP2_MIXED)
            {
                // In a mixed BCP1/BCP2 set, a silent count below 2 only triggers a notice; the
                // save still goes ahead with the entered value.
                if (!CurrentTerm.IsBCP2())
                {
                    if ((this.numUpDownExSilentTimeoutCharLen.Value) < 2)
                    {
                        MessageBox.Show("クアトロコアPLINEが混在しています。\nクアトロコアPLINEのサイレントタイムアウトは1.5バイトに設定されます。");
                    }
                }
                else
                {
                    if (this.numUpDownExSilentTimeoutCharLen.Value < 2)
                    {
                        MessageBox.Show("第3世代PLINEが混在しています。\n第3世代PLINEのサイレントタイムアウトは1バイトに設定されます。");
                    }
                }
            }

            // The wait cursor covers the whole synchronous save, which runs on the UI thread.
            Cursor.Current = Cursors.WaitCursor;

            // 画面入力からテーブルに格納する情報を生成
            // 共通項目
            SQLiteDataItemPLCTerminal reg_data = new SQLiteDataItemPLCTerminal();
            // ボーレート
            reg_data.Baud = comboBoxBaudrate.SelectedIndex + 1;
            // データビット
            if (rBtnDataBit7.Checked)
            {
                reg_data.BitLength = HDPLC_MNG_BIT_LENGTH_DATA_BIT_7BIT;
            }
            // If neither data-bit radio is checked, for example after an unknown stored code,
            // BitLength is never assigned here. The same applies to StopBit and ProtocolType
            // further down.
            if (rBtnDataBit8.Checked)
            {
                reg_data.BitLength = HDPLC_MNG_BIT_LENGTH_DATA_BIT_8BIT;
            }
            // パリティタイプ
            reg_data.Parity = comboBoxParityType.SelectedIndex + 1;
            // ストップビット
            if (rBtnStopBit2.Checked)
            {
                reg_data.StopBit = (2);
            }
            if (rBtnStopBit1.Checked)
            {
                reg_data.StopBit = (1);
            }

            // プロトコルタイプ
            if (rBtnProtocolTypeRTU.Checked)
            {
                // These empty RTU delimiters are overwritten below from the text fields, which the
                // RTU handler has already blanked.
                reg_data.ProtocolType = HDPLC_MNG_PROTOCOL_TYPE_MODBUS_RTU;
                // スタートデリミターを空にする
                reg_data.StartChar = "";
                // エンドデリミターを空にする
                reg_data.StopChar = "";
            }
            if (rBtnProtocolTypeASCII.Checked)
            {
                reg_data.ProtocolType = HDPLC_MNG_PROTOCOL_TYPE_MODBUS_ASCII;
            }
            if (rBtnProtocolTypeUSER.Checked)
            {
                reg_data.ProtocolType = HDPLC_MNG_PROTOCOL_TYPE_USER_DEFINED;
            }

            // サイレントタイムアウト（単位：文字）
            if (rBtnCtrlSilent.Checked)
            {
                // Truncation turns a BCP2 half step such as 1.5 into 1.
                reg_data.SilentTimeout = (int)(Math.Truncate(numUpDownExSilentTimeoutCharLen.Value));
            }
            else
            {
                // A zero timeout is the delimiter-mode marker that DrawTerminalInfo reads back on
                // non-BCP2 terminals.
                reg_data.SilentTimeout = 0;
            }
            // スタートデリミター
            if (!String.IsNullOrEmpty(textStartDelimiter.Text))
            {
                // Odd-length hex gets a leading zero so it splits into whole bytes; for example
                // "D0A" becomes "0D0A".
                if ((textStartDelimiter.Text.Length % 2) == 0)
                {
                    reg_data.StartChar = textStartDelimiter.Text;
                }
                else
                {
                    reg_data.StartChar = "0" + textStartDelimiter.Text;
                }
            }
            else
            {
                reg_data.StartChar = "";
            }
            // The length is counted in hex digits, not bytes, so "0D0A" stores 4.
            reg_data.StartCharLen = reg_data.StartChar.Length;
            // エンドデリミター
            if (!String.IsNullOrEmpty(textEndDelimiter.Text))
            {
                if ((textEndDelimiter.Text.Length % 2) == 0)
                {
                    reg_data.StopChar = textEndDelimiter.Text;
                }
                else
                {
                    reg_data.StopChar = "0" + textEndDelimiter.Text;
                }
            }
            else
            {
                reg_data.StopChar = "";
            }
            reg_data.StopCharLen = reg_data.StopChar.Length;
            // エンドデリミターオフセット
            reg_data.Offset = (int)numUpDownExTerminalOfst.Value;
            
            // Ethernetマスタ
            if (rBtnEtherServer.Checked)
            {
                // The role checks are independent ifs; if no role radio is checked, IsMaster and
                // RS485Priority are never assigned here.
                reg_data.IsMaster = (HDPLC_MNG_IS_MASTER_MASTER_ETHERNET);
                reg_data.RS485Priority = HDPLC_MNG_RS485_PRIORITY_RX;
            }
            // シリアルマスタ 
            if (rBtnSerialServer.Checked)
            {
                reg_data.IsMaster = (HDPLC_MNG_IS_MASTER_MASTER_SERIAL);
                reg_data.RS485Priority = HDPLC_MNG_RS485_PRIORITY_RX;
            }
            // シリアルスレーブ
            if (rBtnSerialClient.Checked)
            {
                // Clients get the TX priority code 1, and both server roles get the RX code 255.
                reg_data.IsMaster = (HDPLC_MNG_IS_MASTER_SLAVE);
                reg_data.RS485Priority = HDPLC_MNG_RS485_PRIORITY_TX;
            }
            // 送信先MACアドレス
            reg_data.PostMacAddr = macAddressInputPost.Text;
            // 送信先EthernetMACアドレス
            reg_data.EthMacAddr = macAddressInputRS485InEth.Text;

            // 送信先MACアドレス解析
            if (rBtnSerialAddrAnalysisEnable.Checked)
            {
                reg_data.EnableAnalysis = HDPLC_MNG_ANALYSIS_ADDRESS_ENABLE;
            }
            if (rBtnSerialAddrAnalysisDisable.Checked)
            {
                reg_data.EnableAnalysis = HDPLC_MNG_ANALYSIS_ADDRESS_DISABLE;
            }
            // シリアル端末解析開始オフセット
            reg_data.SrcAddrOfst = (int)numUpDownExSrcAddrOfst.Value;
            // 送信元MACアドレスサイズ
            reg_data.SrcAddrLen = (int)numUpDownExSrcAddrLen.Value;
            // シリアル端末解析送信先開始オフセット
            reg_data.DstAddrOfst = (int)numUpDownExDstAddrOfst.Value;
            
            // The three update flags are combined by addition into one mask that selects what the
            // manager updates.
            UInt32 UpdateFlg = (HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_SERIALIF +
                                        HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL +
                                        HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_ANALYSIS);

            // The same reg_data is sent to every MAC in UpdateMacList, and pBar shows the
            // progress.
            ObjHDPLCManager.UpdatePersonalInfo(reg_data, this.UpdateMacList, UpdateFlg, this.pBar);
            
            Cursor.Current = Cursors.Default;
            
            // Success means no terminal failed; the manager's failed list is used again below to
            // narrow the targets.
            if (ObjHDPLCManager.GetFaildMacListCount() == 0)
            {
                MessageBox.Show("基本設定が完了しました。");
                
                // 再起動
                if (MessageBox.Show("設定を有効にするには、再起動が必要です。\r\n再起動しますか？", "再起動の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // The new settings only take effect after a restart, which targets the same
                    // MAC list.
                    Boolean ret = ObjHDPLCManager.ResetSys(this.UpdateMacList, this.pBar);
                    Cursor.Current = Cursors.Default;
                    
                    if (ret == true)
                    {
                        MessageBox.Show("再起動が完了しました。");
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Only the terminals that failed to restart stay listed and targeted, so
                        // the next save or restart retries just those.
                        UpdateMacList = ObjHDPLCManager.GetFaildMacList();
                        this.DrawMacList(UpdateMacList);
                    }
                }
                else
                {
                    // ウィンドウを閉じる
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show("基本設定に失敗しました。");
                // After a partial failure the list shrinks to the failed MACs, so terminals that
                // succeeded are not written again.
                UpdateMacList = ObjHDPLCManager.GetFaildMacList();
                this.DrawMacList(UpdateMacList);
            }
        }

        /** プロトコル設定ヘルプボタン押下 **/
        private void buttonProtocolSettingHelp_Click(object sender, EventArgs e)
        {
            // Opens the help modelessly and only when no live instance exists, so repeated clicks
            // do not stack windows.
            if (ObjformRS485ProtocolHelp == null ||
                ObjformRS485ProtocolHelp.IsDisposed)
            {
                ObjformRS485ProtocolHelp = new FormRS485ProtocolHelp();
                ObjformRS485ProtocolHelp.Show();
            }
        }

        /** RS485マスター機器接続の確認方法ヘルプボタン押下 **/
        private void buttonRS485MasterDevHelp_Click(object sender, EventArgs e)
        {
            // The help dialog gets the BCP2 flag and a reference to this form, whose public
            // getters, setters and SetSerialMasterDeviceConnect work on the role radios and MAC
            // fields.
            FormRS485DeviceHelp ObjFormRS485DeviceHelp = new FormRS485DeviceHelp(CurrentTerm.IsBCP2());
            ObjFormRS485DeviceHelp.NotifyFormPersonalSet(this);
            ObjFormRS485DeviceHelp.ShowDialog();

            // Forms shown with ShowDialog are hidden, not disposed, when closed, so the dialog is
            // disposed here.
            ObjFormRS485DeviceHelp.Dispose();
        }

        /** リストボックス選択 **/
        private void listBoxMac_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every selection change redraws all controls from the chosen terminal, discarding
            // unsaved edits.
            UpdateTerminalInfo();
        }

        /** 送信先/送信元の解析サイズ変更 **/
        private void numUpDownExSrcAddrLen_TextChanged(object sender, EventArgs e)
        {
            // Source and destination address lengths are kept equal. Each TextChanged copies its
            // value to the other, and the exchange ends when both already match.
            this.numUpDownExDstAddrLen.Value = this.numUpDownExSrcAddrLen.Value;
        }

        /** 送信先/送信元の解析サイズ変更 **/
        private void numUpDownExDstAddrLen_TextChanged(object sender, EventArgs e)
        {
            this.numUpDownExSrcAddrLen.Value = this.numUpDownExDstAddrLen.Value;
        }

        /** サイレントタイムアウトの入力値変更 **/
        private void numUpDownExSilentTimeoutSize_ValueChanged(object sender, EventArgs e)
        {
            // On BCP2 terminals any count below 2 snaps to 1.5 and the field switches to half
            // steps; 2 or more is truncated to a whole number with unit steps. For example,
            // stepping 2 down gives 1.5, stepping 1.5 up gives 2, and stepping 1.5 down to 1 snaps
            // back to 1.5.
            if (CurrentTerm.IsBCP2())
            {
                if (numUpDownExSilentTimeoutCharLen.Value < 2)
                {
                    numUpDownExSilentTimeoutCharLen.DecimalPlaces = 1;
                    numUpDownExSilentTimeoutCharLen.Increment = 0.5M;
                    // Setting Value here raises this handler again, but 1.5 falls into the same
                    // branch and leaves the value unchanged.
                    numUpDownExSilentTimeoutCharLen.Value = 1.5M;
                }
                else
                {
                    numUpDownExSilentTimeoutCharLen.Value = Math.Truncate(numUpDownExSilentTimeoutCharLen.Value);
                    numUpDownExSilentTimeoutCharLen.DecimalPlaces = 0;
                    numUpDownExSilentTimeoutCharLen.Increment = 1;
                }
            }

            // Recomputed after any snapping so the preview uses the final value.
            checkSilentTime();
        }

        /// <summary>
        /// Both Validated and TextChanged refresh the preview, because the baud rate is the divisor
        /// of the time formula and a term of the minimum check.
        /// </summary>
        private void comboBoxBaudrate_Validated(object sender, EventArgs e)
        {
            checkSilentTime();
        }

        private void comboBoxBaudrate_TextChanged(object sender, EventArgs e)
        {
            checkSilentTime();
        }

        /// <summary>
        /// Data bits, parity and stop bits change the bit count per character, so each of them
        /// refreshes the preview.
        /// </summary>
        private void rBtnDataBit_CheckedChanged(object sender, EventArgs e)
        {
            checkSilentTime();
        }

        private void comboBoxParityType_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            checkSilentTime();
        }

        private void comboBoxParityType_TextChanged(object sender, EventArgs e)
        {
            checkSilentTime();
        }

        private void rBtnStopBit_CheckedChanged(object sender, EventArgs e)
        {
            checkSilentTime();
        }
        #endregion

    }
}
