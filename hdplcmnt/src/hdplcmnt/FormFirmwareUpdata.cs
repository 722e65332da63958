/*
 * Updates the firmware or bootloader of PLC devices through an HDPLCManager and shows per-device
 * progress; QosRule is a separate record of QoS rule fields with a member-wise copy. Notify must
 * run before the form is shown, because the Shown handler filters the passed MAC list by model,
 * requests build info and splits the devices into signature and non-signature lists. Choosing a
 * file runs size, version, CRC and signature checks that decide whether the start button is
 * enabled. Starting sends one shared request for the non-signature devices first. Its callback
 * then starts the signature phase with the same buffer, reports failures for a retry, or offers to
 * restart every updated device.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using HDPLC_MANAGER;
using HDPLC_ACCESS;

namespace hdplcmnt
{
    public class QosRule
    {
        public int policyID;
        public int Priority;
        public uint LifeTime;
        public uint KeepTime;
        public int Packetsize;
        public int MaxConcatenation;
        public int ReOrdering;

        public int Cos;
        public int vlanProtolID;
        public int vlanID;
        public int EtherType;
        public int Protocol;
        public int DSCPvalue;
        public int DSCPmask;

        public int validFlgDst;
        public string MacAddrDst;
        public byte[] DestinationIPadr = new byte[4];
        public byte[] DestinationIPmask = new byte[4];
        public int DesinationPort;

        public int validFlgSrc;
        public string MacAddrSrc;
        public byte[] SourceIPadr = new byte[4];
        public byte[] SourceIPmask = new byte[4];
        public int SourcePort;

        public uint VenderDefinitionField;

        /// <summary>
        /// Copies every field member-wise. The four IP byte arrays are assigned by reference, so
        /// after the call both rules share the same arrays and a change to one array's bytes shows
        /// in both.
        /// </summary>
        public void copy(QosRule qos)
        {
            this.policyID = qos.policyID;
            this.Priority = qos.Priority;
            this.LifeTime = qos.LifeTime;
            this.KeepTime = qos.KeepTime;
            this.Packetsize = qos.Packetsize;
            this.MaxConcatenation = qos.MaxConcatenation;
            this.ReOrdering = qos.ReOrdering;
            this.Cos = qos.Cos;
            this.vlanProtolID = qos.vlanProtolID;
            this.vlanID = qos.vlanID;
            this.EtherType = qos.EtherType;
            this.Protocol = qos.Protocol;
            this.DSCPvalue = qos.DSCPvalue;
            this.DSCPmask = qos.DSCPmask;
            this.validFlgDst = qos.validFlgDst;
            this.MacAddrDst = qos.MacAddrDst;
            this.DestinationIPadr = qos.DestinationIPadr;
            this.DestinationIPmask = qos.DestinationIPmask;
            this.DesinationPort = qos.DesinationPort;
            this.validFlgSrc = qos.validFlgSrc;
            this.MacAddrSrc = qos.MacAddrSrc;
            this.SourceIPadr = qos.SourceIPadr;
            this.SourceIPmask = qos.SourceIPmask;
            this.SourcePort = qos.SourcePort;
            this.VenderDefinitionField = qos.VenderDefinitionField;
        }
    }

    public partial class FormFirmwareUpdate : Form
    {
        /// <summary>
        /// Signature used to re-post the answer callback to the UI thread with BeginInvoke.
        /// </summary>
        protected delegate void DelegateCallback(AbstractEventArgs e);   
        protected delegate void DelegateProgressBar(object sender, EventArgs e);

        /// <summary>
        /// Which of the two update phases is running. The non-signature phase goes first when it
        /// has devices, and the callback moves to SIGNATURE_UPDATING only after that phase finishes
        /// with no failures.
        /// </summary>
        protected enum STATE
        {
            NON_SIGNATURE_UPDATING   = 0,
            SIGNATURE_UPDATING   = 1
        }
        protected STATE _UpdateState;

        /// <summary>
        /// Set only by an ADMIN command-line argument; it shows the bootloader checkbox and lets
        /// files smaller than BOOTLOADER_SIZE + 2048 through as bootloader images.
        /// </summary>
        protected bool admin = false;
        /// <summary>
        /// Model the form was opened for, from Notify; it filters the device list and is the
        /// fallback model when the list is empty.
        /// </summary>
        protected bool BCP2_mode = false;
        protected DrawGridView ObjDrawGridView;
        protected HDPLC_MANAGER.HDPLCManager ObjHDPLCManager;
        /// <summary>
        /// MAC list as passed to Notify, before filtering by model.
        /// </summary>
        protected List<string> MaclistTmp;
        protected List<string> SignatureMacList = new List<string>();
        protected List<string> NonSignatureMaclist = new List<string>();
        /// <summary>
        /// Working list: the filtered devices, then the devices of the running phase, then after a
        /// finished phase only the ones that failed.
        /// </summary>
        protected List<string> Maclist;
        /// <summary>
        /// Devices to restart after both phases succeed; it is replaced by the manager's failed
        /// list when a restart fails.
        /// </summary>
        protected List<string> ResetMaclist = new List<string>();
        /// <summary>
        /// One request object reused for both phases and for retries; its type, buffer, MAC list
        /// and callback are rewritten each time.
        /// </summary>
        protected ReqFirmUpEvent evt = new ReqFirmUpEvent();
        protected FormMain ObjFormMain;
        /// <summary>
        /// Model read when a file is checked and used when the firmware type is chosen.
        /// </summary>
        protected bool isBCP2 = false;

        public FormFirmwareUpdate()
        {
            InitializeComponent();

            string[] args;
            args = Environment.GetCommandLineArgs();
            foreach (string strArg in args)
            {
                // Only an argument that compares equal to ADMIN turns on admin mode; the loop
                // stops at the first match.
                if (strArg.CompareTo("ADMIN") == 0)
                {
                    this.admin = true;
                    this.checkBoxBootloader.Visible = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Must be called before the form is shown, since the Shown handler uses the manager and
        /// MAC list stored here; each call appends a model suffix to the title.
        /// </summary>
        public void Notify(FormMain mainobj ,HDPLCManager manageobj, DrawGridView gridviewobj, List<string> maclist, bool isBCP2)
        {
            if (isBCP2)
            {
                this.Text = this.Text + " TH-PLC2";
            }
            else
            {
                this.Text = this.Text + " 他機種";
            }
            this.BCP2_mode = isBCP2;
            ObjFormMain = mainobj;
            ObjHDPLCManager = manageobj;
            ObjDrawGridView = gridviewobj;
            MaclistTmp = maclist;
        }

        protected STATE UpdateState
        {
            get { return this._UpdateState; }
            // Setting the state also writes the phase name into textBoxState, which the designer
            // leaves hidden.
            set
            {
                this._UpdateState = value;
                if (this._UpdateState == STATE.NON_SIGNATURE_UPDATING)
                {
                    textBoxState.Text = "Non signature";
                }
                else
                {
                    textBoxState.Text = "Signature";
                }
            }
        }
        /// <summary>
        /// Needs Maclist already built by setTermList, since the progress maximum is its device
        /// count.
        /// </summary>
        protected void SetDefault()
        {
            this.groupBoxProgress.Visible = false;
            this.versionUp.Enabled = false;
            this.circularProgressBarUpdate.Value = 0;
            this.circularProgressBarUpdate.Maximum = Maclist.Count;
        }

        protected void SetDisplay(bool is_enabled)
        {
            this.fileName.Enabled = is_enabled;
            this.fileSelect.Enabled = is_enabled;
            this.versionUp.Enabled = is_enabled;
        }

        /// <summary>
        /// Counts a result of 0 as success and HDPLCAccess.FAILED as failure; any other value
        /// counts as neither. For results {0, FAILED, 0, 7} the bar and boxes show 2 succeeded and
        /// 1 failed.
        /// </summary>
        protected void UpdateProgress(AnsFirmUpEvent ev)
        {
            int i;
            int success = 0;
            int failed = 0;

            for (i = 0; i < ev.RstList.Count; i++)
            {
                if (ev.RstList[i] == 0)
                {
                    success++;
                }
                else if (ev.RstList[i] == HDPLCAccess.FAILED)
                {
                    failed++;
                }
            }

            this.circularProgressBarUpdate.Values(success, failed);
            this.textBoxSucceeded.Text = success.ToString();
            this.textBoxFailed.Text = failed.ToString();
        }

        protected void UpdateMacListFirmUp(AnsFirmUpEvent ev)
        {
            UpdateProgress(ev);
            // Maclist becomes what macListX.FailedMacList returns for the answer's MAC and result
            // lists; the callback treats an empty result as a fully successful phase.
            Maclist = this.macListX.FailedMacList(ev.MacList, ev.RstList);
        }

        /// <summary>
        /// Each error path disables the start button. A Cancel answer to a warning returns and
        /// leaves the button as fileName_TextChanged set it.
        /// </summary>
        private void versonOfimage()
        {
            using (FileStream fs3 = new FileStream(this.fileName.Text, FileMode.Open, FileAccess.Read))
            {
                int fileSize = (int)fs3.Length;
                int offsetVersion; 
                string strVersion;
                bool isEncrypt = false;

                List<HDPLCMngPLCTerminal> MaclistInfo = macListX.GetTerminalInfoList(Maclist, false);
                // The model is taken from the first device only, which assumes Maclist holds a
                // single model. An empty Maclist takes the model the form was opened for.
                isBCP2 = MaclistInfo.Count > 0 ? MaclistInfo[0].IsBCP2() : BCP2_mode;
                // The version string sits at 0x30 in firmware images and BCP2 bootloaders, and at
                // 0xde0 in other bootloaders.
                if (this.checkBoxBootloader.Checked == false)
                {
                    offsetVersion = 0x30;
                }
                else if (isBCP2)
                {
                    offsetVersion = 0x30;
                }
                else
                {
                    offsetVersion = 0xde0;
                }

                // Ensures the 32 version bytes exist. Since the smallest offset is 0x30, a file
                // passing here has at least 80 bytes, so bytes 32 to 35 read below for the length
                // are present.
                if (fileSize < offsetVersion + 32)
                {
                    System.Windows.Forms.MessageBox.Show("ERROR：ファイルサイズが小さすぎます。");
                    this.versionUp.Enabled = false;
                    return;
                }

                byte[] DataArray = new byte[fileSize];
                fs3.Read(DataArray, 0, fileSize);

                // ファームウェアプログラムが暗号化されていないかチェックする
                if (DataArray[0] == 2 || (DataArray[0] == 0x83 && DataArray[0 + 1] == 0x47 && DataArray[0 + 2] == 0x33 && DataArray[0 + 3] == 0xFE))
                {
                    isEncrypt = true;
                }
                else if (DataArray[0] == 0x3 &&
                         DataArray[0 + 1] == 0 &&
                         DataArray[0 + 2] == 0 &&
                         DataArray[0 + 3] == 0)
                {
                    // A first word of 03 00 00 00 only warns. Cancel is the default button, and
                    // answering it returns without showing a version.
                    if (System.Windows.Forms.MessageBox.Show("このファイルが正しくない可能性があります。", "WARNING",
                                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                                        System.Windows.Forms.MessageBoxIcon.Exclamation,
                                        System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                }

                if (isEncrypt)
                {
                    // Encrypted images show no version, and the CRC and signature checks below are
                    // skipped for them.
                    this.textBoxNewVersion.Text = "Encrypted firmware";
                }
                else
                {
                    strVersion = Utility.Byte2Str(DataArray, offsetVersion, 32);
                    this.textBoxNewVersion.Text = strVersion;
                }

                fs3.Close();

                if (checkBoxBootloader.Checked == false)
                {
                    // ファームのみ更新
                    if (!isEncrypt)
                    {
                        // アップデートするファームウェアにCRCが付いたファームのみ受け付ける
                        UInt32 textlen = ((((UInt32)DataArray[35]) << 24) & 0xFF000000) |
                                         ((((UInt32)DataArray[34]) << 16) & 0x00FF0000) |
                                         ((((UInt32)DataArray[33]) << 8) & 0x0000FF00) | (((UInt32)DataArray[32]) & 0x000000FF);

                        // Bytes 32 to 35 are read little-endian and only the low 24 bits are kept
                        // as the covered length, which also keeps textlen + 4 from overflowing.
                        // For bytes 00 10 00 05 the value 0x05001000 becomes 4096.
                        textlen &= 0x00FFFFFF;
                        // The stored CRC takes the four bytes right after the covered length. With
                        // textlen 4096 it is at bytes 4096 to 4099, so the file needs at least
                        // 4100 bytes.
                        if (textlen + 4 > (UInt32)fileSize)
                        {
                            System.Windows.Forms.MessageBox.Show("ERROR：CRCが一致しません。");
                            this.versionUp.Enabled = false;
                            return;
                        }
                        // Computed by Utility.calc_crc from offset 0 with length textlen, then
                        // compared with the stored value read little-endian from textlen onward.
                        UInt32 funcrc = Utility.calc_crc(DataArray, 0, textlen);
                        UInt32 crc = ((((UInt32)DataArray[textlen + 3]) << 24) & 0xFF000000) |
                                     ((((UInt32)DataArray[textlen + 2]) << 16) & 0x00FF0000) |
                                     ((((UInt32)DataArray[textlen + 1]) << 8) & 0x0000FF00) |
                                     (((UInt32)DataArray[textlen + 0]) & 0x000000FF);

                        if (funcrc != crc)
                        {
                            System.Windows.Forms.MessageBox.Show("ERROR：CRCが一致しません。");
                            this.versionUp.Enabled = false;
                            return;
                        }

                        // 署名がチェックする
                        if (fileSize == (textlen + 4))
                        {
                            // Reached when nothing follows the CRC. The warning appears only when
                            // SplitSignatureMaclist found signature devices, and OK continues.
                            if (SignatureMacList.Count > 0)
                            {
                                if (System.Windows.Forms.MessageBox.Show("接続中のPLINEのファームウェア更新には、ディジタル署名が必要です。\nしかし、このファームウェアにはディジタル署名は含まれていません。", "WARMING",
                                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                                        System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // 署名がチェックする
                        if (fileSize == Define.BOOTLOADER_SIZE)
                        {
                            // A bootloader file of exactly BOOTLOADER_SIZE has nothing appended,
                            // so it gets the same warning when signature devices are present.
                            if (SignatureMacList.Count > 0)
                            {
                                if (System.Windows.Forms.MessageBox.Show("接続中のPLINEのファームウェア更新には、ディジタル署名が必要です。\nしかし、このファームウェアにはディジタル署名は含まれていません。", "WARMING",
                                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                                        System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }

                    }

                }

                // Every check passed or its warning was accepted, so the update can start.
                this.versionUp.Enabled = true;
            }
        }

        private void UpdateBuildInfo()
        {
            // Requests build info only for devices whose GET_BUILD_INFO flag is set, then clears
            // that flag on each, so a later call skips them. The signature split runs after the
            // request and reads each terminal's SignatureFunction as it then stands.
            List<HDPLCMngPLCTerminal> MaclistInfo = macListX.GetTerminalInfoList(Maclist, false);
            List<HDPLCMngPLCTerminal> ListRequest = new List<HDPLCMngPLCTerminal>();
            foreach (HDPLCMngPLCTerminal term in MaclistInfo)
            {
                if (term.IsUpdateFlags(HDPLCMngPLCTerminal.UpdateGet.GET_BUILD_INFO))
                {
                    ListRequest.Add(term);
                }
            }
            if (ListRequest.Count > 0)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                ReqUpdateBuildInfoPramParaEvent evt = new ReqUpdateBuildInfoPramParaEvent();
                evt.Termlist = ListRequest;
                ObjHDPLCManager.Request(evt);
                foreach (HDPLCMngPLCTerminal term in ListRequest)
                {
                    term.ResetUpdateFlags(HDPLCMngPLCTerminal.UpdateGet.GET_BUILD_INFO);
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            this.SplitSignatureMaclist();
        }

        private void DoFirmUpCancel()
        {
            EventArgsRequestTerminalAccessCancel cancelev = new EventArgsRequestTerminalAccessCancel();
            // Asks the manager to cancel the running terminal access.
            ObjHDPLCManager.Request(cancelev);
        }

        // 機種別に端末リストを作成する
        protected void setTermList()
        {
            HDPLCMngPLCTerminal TermInfo;
            // Keeps only MACs the manager knows and whose model matches BCP2_mode, dropping
            // unknown MACs. A new list is built on each call, so MaclistTmp is left unchanged.
            Maclist = new List<string>();
            foreach (string mac in MaclistTmp)
            {
                TermInfo = ObjHDPLCManager.GetTerminalInfo(mac);
                if (TermInfo != null)
                {
                    if (BCP2_mode)
                    {
                        if (TermInfo.IsBCP2())
                        {
                            Maclist.Add(mac);
                        }
                    }
                    else
                    {
                        if (!TermInfo.IsBCP2())
                        {
                            Maclist.Add(mac);
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// Handles every answer of the shared request: progress only while Fin is false. On the
        /// final answer it starts the signature phase, finishes with a restart offer, or reports
        /// failures.
        /// </summary>
        protected void CallbackAnsFirmUpEvent(AbstractEventArgs ev)
        {
            AnsFirmUpEvent e = (AnsFirmUpEvent)ev;
            // Answers can arrive off the UI thread, so the call is re-posted to the form's thread
            // before any control is touched.
            if (InvokeRequired)
            {
                BeginInvoke(new DelegateCallback(CallbackAnsFirmUpEvent),new object[]{ev});
                return;
            }

            if(e.Fin == false)
            {
                UpdateProgress(e);
                return;
            }

            this.circularProgressBarUpdate.ProgressEnable = false;
            // Maclist now holds this phase's failed devices, and the main form's grid is redrawn
            // to show the new versions.
            this.UpdateMacListFirmUp((AnsFirmUpEvent)ev);
            // 更新したバージョンを一覧に表示する
            if (ObjFormMain != null) ObjFormMain.UpdateDrawGrid();
            if ( Maclist.Count == 0)
            {
                if (UpdateState == STATE.NON_SIGNATURE_UPDATING)
                {
                    // Phase two reuses the same request and buffer for the signature devices, and
                    // the restart list grows to include them.
                    Maclist = SignatureMacList;
                    ResetMaclist.AddRange(SignatureMacList);
                    if (Maclist.Count > 0)
                    {
                        this.circularProgressBarUpdate.Values(0, 0);
                        UpdateState = STATE.SIGNATURE_UPDATING;
                        // A bootloader stays a bootloader; any other type, FIRMWARE_EXT included,
                        // becomes FIRMWARE_SIGNATURE.
                        if (evt.type == FIRMTYPE.BOOTLOADER)
                        {
                            evt.type = FIRMTYPE.BOOTLOADER_SIGNATURE;
                        }
                        else
                        {
                            evt.type = FIRMTYPE.FIRMWARE_SIGNATURE;
                        }
                        evt.MacList = this.macListX.SortedMacList(Maclist);
                        ObjHDPLCManager.Request(evt);
                        // Returning here skips the unsubscribe at the end, so the callback stays
                        // attached for the second phase.
                        return;
                    }
                }
                System.Windows.Forms.MessageBox.Show("バージョンアップが完了しました。");
                if (System.Windows.Forms.MessageBox.Show("再起動が必要です。\r\n再起動しますか？", "再起動の確認",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // Restarts every device updated in both phases. On failure the manager's
                    // failed list replaces ResetMaclist and is shown.
                    bool result = ObjHDPLCManager.ResetSys(macListX.SortedMacList(ResetMaclist), null);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    if (result)
                    {
                        System.Windows.Forms.MessageBox.Show("再起動が完了しました。");
                        this.Close();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。", "エラー",
                               System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        ResetMaclist = ObjHDPLCManager.GetFaildMacList();
                        this.macListX.DrawMacList(ResetMaclist);
                    }
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("バージョンアップに失敗しました。", "エラー",
                               System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.SetDisplay(true);
                if (UpdateState == STATE.NON_SIGNATURE_UPDATING)
                {
                    // The failed devices go back into the list of the phase that failed, and the
                    // MAC list shows them.
                    NonSignatureMaclist = Maclist;
                }
                else
                {
                    SignatureMacList = Maclist;
                }

                this.macListX.DrawMacList(Maclist);
			}
			// Detaching after the final answer stops the next click, which attaches again, from
			// running the handler twice; the Close paths also reach this line.
			evt.CallBack -= new AbstractEventArgs.DelegateCallback(this.CallbackAnsFirmUpEvent);
        }

        private void FormVerUp_Shown(object sender, EventArgs e)
        {
            // Order matters: setTermList builds Maclist, SetDefault sizes the progress bar from
            // it, and DoEvents lets the drawn list appear before the build-info request runs under
            // a wait cursor.
            setTermList();
            this.SetDefault();
            this.macListX.Notify(ObjHDPLCManager, this.macListX.Height, Maclist, null, 
                                 MacList.FILTER.NONOE, MacList.DRAWTERMINFO.CLONE);
            Application.DoEvents();
            UpdateBuildInfo();
        }

        private void FormFirmwareUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            Dispose();
        }

        private void buttonFileSelect_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Setting the text fires fileName_TextChanged, which runs all file checks.
                this.fileName.Text = this.openFileDialog.FileName;
                groupBoxProgress.Visible = false;
            }
        }

        private void SplitSignatureMaclist()
        {
            // Partitions Maclist by SignatureFunction: above zero goes to the signature list,
            // anything else to the non-signature list, and MACs without terminal info land in
            // neither. Both lists are cleared first, so repeated calls add no duplicates.
            SignatureMacList.Clear();
            NonSignatureMaclist.Clear();
            HDPLCMngPLCTerminal TermInfo;
            foreach (string mac in Maclist)
            {
                TermInfo = ObjHDPLCManager.GetTerminalInfo(mac);
                if (TermInfo != null)
                {
                    if (TermInfo.SignatureFunction > 0)
                    {
                        SignatureMacList.Add(mac);
                    }
                    else
                    {
                        NonSignatureMaclist.Add(mac);
                    }
                }
            }
        }

        private void buttonVersionUp_Click(object sender, EventArgs e)
        {
            // Returns at once when Maclist is empty. The phase lists, which a failed run refills
            // with its failed devices, decide which devices this click targets.
            if (Maclist.Count == 0)
            {
                return;
            }

            this.SetDisplay(false);
            this.groupBoxProgress.Visible = true;
            this.circularProgressBarUpdate.ProgressEnable = true;
            this.textBoxFailed.Text = "0";
            this.textBoxSucceeded.Text = "0";
            FileStream fs = new FileStream(this.fileName.Text,FileMode.Open,FileAccess.Read);

            int fileSize = (int)fs.Length;
            byte[] DataArray = new byte[fileSize];
            int readsize;
            int remainingsize;
            int offset = 0;
            remainingsize = fileSize;
            // Reads in chunks of at most 1024 bytes until the whole file is in memory, since one
            // Read may return fewer bytes than asked.
            while(remainingsize > 0)
            {
                readsize = fs.Read(DataArray, offset, Math.Min(1024,remainingsize));
                offset += readsize;
                remainingsize -= readsize;
            }

            fs.Close();
            this.SetDisplay(false);

            // Non-signature devices always go first; only when there are none does the update
            // start directly with the signature devices.
            if (NonSignatureMaclist.Count > 0)
            {
                Maclist = NonSignatureMaclist;
                UpdateState = STATE.NON_SIGNATURE_UPDATING;
            }
            else
            {
                Maclist = SignatureMacList;
                UpdateState = STATE.SIGNATURE_UPDATING;
            }

            // ResetMaclist is a copy, so the AddRange in phase two grows it and not the phase's
            // own list.
            ResetMaclist = new List<string>(Maclist);     // FWリセット対象端末保持

            if (this.checkBoxBootloader.Checked == false)
            {
                if (UpdateState == STATE.SIGNATURE_UPDATING)
                {
                    evt.type = FIRMTYPE.FIRMWARE_SIGNATURE;
                }
                else
                {
                    // An unsigned firmware image larger than FIRMWARE_SIZE is sent as
                    // FIRMWARE_EXT, except for BCP2 models; isBCP2 comes from the last file check.
                    if (fileSize > Define.FIRMWARE_SIZE && !isBCP2)
                    {
                        evt.type = FIRMTYPE.FIRMWARE_EXT;
                    }
                    else
                    {
                        evt.type = FIRMTYPE.FIRMWARE;
                    }
                }
            }
            else
            {
                if (UpdateState == STATE.SIGNATURE_UPDATING)
                {
                    evt.type = FIRMTYPE.BOOTLOADER_SIGNATURE;
                }
                else
                {
                    evt.type = FIRMTYPE.BOOTLOADER;
                }
            }

            // The whole file goes out in one buffer to the sorted MAC list, and the callback is
            // attached for this run.
            this.circularProgressBarUpdate.Maximum = Maclist.Count;
            this.circularProgressBarUpdate.Values(0, 0);
            evt.Buf = DataArray;
            evt.MacList = this.macListX.SortedMacList(Maclist);
            evt.CallBack += new AbstractEventArgs.DelegateCallback(CallbackAnsFirmUpEvent);
            ObjHDPLCManager.Request(evt);
        }

        private void fileName_TextChanged(object sender, EventArgs e)
        {
            // File size picks the mode. Files of at least BOOTLOADER_SIZE + 2048 bytes are
            // firmware and clear the bootloader box. Smaller files are rejected unless in admin
            // mode, where files of at least 6128 bytes are taken as bootloaders and smaller ones
            // get a warning. The start button is enabled first, then cleared by any rejection or
            // by versonOfimage.
            groupBoxProgress.Visible = false;
            if (File.Exists(this.fileName.Text))
            { 
                this.versionUp.Enabled = true;
                using (FileStream fs2 = new FileStream(this.fileName.Text, FileMode.Open, FileAccess.Read))
                {
                    if (fs2.Length < (Define.BOOTLOADER_SIZE + 2048))
                    {
                        if (!admin)
                        {
                            this.versionUp.Enabled = false;
                            return;
                        }
                        else
                        {
                            if (fs2.Length < 6128)
                            {
                                var msg = "The bootloader must be within 6KB to 64KB + Signature (2048Byte).";
                                System.Windows.Forms.MessageBox.Show(msg, "WARNING",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Exclamation,
                                    System.Windows.Forms.MessageBoxDefaultButton.Button2);
                                this.versionUp.Enabled = false;
                                return;
                            }
                            else
                            {
                                this.checkBoxBootloader.Checked = true;
                            }
                        }
                    }
                    else
                    {
                        this.checkBoxBootloader.Checked = false;
                    }
                }
                // Runs only after the checkbox is set, because versonOfimage reads it to choose
                // the version offset and the checks.
                this.versonOfimage();
            }
            else
            {
                // A path that does not exist keeps the update from starting.
                this.versionUp.Enabled = false;
            }
        }
    }
}
