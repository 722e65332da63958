/*
 * Lets the user pick a firmware or bootloader image for a set of PLC terminals, checks it, and
 * pushes it to the devices through the HDPLCManager. NotifyHDPLCManager and NotifyMacList must be
 * called before the form is shown, because the Shown handler reads both the manager and the MAC
 * list. On Shown, build info is requested and the MACs are split into signature-capable and
 * non-signature groups. Choosing a file runs size, version and CRC checks that enable the update
 * button. The update sends the non-signature group first, and CallbackAnsFirmUpEvent starts the
 * signature pass when that one succeeds, then offers a reboot.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using SQLITE_ACCESS;
using HDPLC_MANAGER;

namespace hdplcmnt
{
    public partial  class FormFirmwareUpdateDCRW : Form
    {
        #region private filed

        /// <summary>
        /// Backing field for UpdateState; write it through the property so the hidden state box
        /// stays in step.
        /// </summary>
        protected STATE _UpdateState;
        #endregion

        #region public interface
        public void NotifyHDPLCManager(HDPLCManager obj)
        {
            ObjHDPLCManager = obj;
        }
        public void NotifyMacList(List<String> maclist)
        {
            Maclist = maclist;
        }
        #endregion


        /// <summary>
        /// Filled only by SplitSignatureMaclist; a MAC whose terminal info is null lands in neither
        /// list and is never updated.
        /// </summary>
        protected List<String> SignatureMacList = new List<string>();
        protected List<String> NonSignatureMaclist = new List<string>();

        protected HDPLCManager ObjHDPLCManager;
        /// <summary>
        /// Starts as the list passed in by NotifyMacList, but the update reassigns it to one of the
        /// split lists, so after the first click it no longer holds every device.
        /// </summary>
        protected List<String> Maclist;
        /// <summary>
        /// Set only by an "ADMIN" command-line argument; it shows the bootloader checkbox and
        /// allows 65536- or 4096-byte images.
        /// </summary>
        protected bool admin;
        protected enum STATE
        {
            NON_SIGNATURE_UPDATING, SIGNATURE_UPDATING
        }

        /// <summary>
        /// A single request object is reused for both passes; the signature pass changes only type
        /// and MacList and keeps the Buf loaded by the click.
        /// </summary>
        protected ReqFirmUpEvent evt = new ReqFirmUpEvent();

        protected delegate void DelegateCallback(AbstractEventArgs e);

        public FormFirmwareUpdateDCRW()
        {
            InitializeComponent();
            // Any argument equal to "ADMIN" turns on admin mode; the checkbox becomes visible but
            // stays disabled, so only the file size sets it.
            foreach (String str in System.Environment.GetCommandLineArgs())
            {
                if (str.CompareTo("ADMIN") == 0)
                {
                    admin = true;
                    checkBoxBootloader.Visible = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Setting the state also rewrites textBoxState, so the property must be set from the UI
        /// thread.
        /// </summary>
        protected STATE UpdateState
        {
            get
            {
                return _UpdateState;
            }
            set
            {
                _UpdateState = value;
                if (_UpdateState == STATE.NON_SIGNATURE_UPDATING)
                {
                    this.textBoxState.Text = "Non signature";
                }
                else
                {
                    this.textBoxState.Text = "Signature";
                }
            }

        }

        protected void SetDefault()
        {
            versionUp.Enabled = false;
            pBar.Value = 100;
        }


        // MAC Address List
        protected void ShowMacList()
        {

            listBoxMaclist.Items.Clear();
            foreach (String mac in Maclist)
            {
                listBoxMaclist.Items.Add(mac);
            }
        }

        /// <summary>
        /// Reports failure when any entry in RstList is nonzero, but only if the answer's MacList
        /// is non-empty; with an empty MacList it always reports success.
        /// </summary>
        protected bool ErrorCheck(AnsFirmUpEvent ev)
        {
            for (int i = 0; i < ev.RstList.Count; i++)
            {
                if ((ev.MacList.Count > 0) && (ev.RstList[i] != 0))
                {
                    return true;
                }
            }
            return false;
        }

        protected void SetDisplay(bool is_enabled)
        {
            fileName.Enabled = is_enabled;
            fileSelect.Enabled = is_enabled;
            versionUp.Enabled = is_enabled;
        }

        /// <summary>
        /// Reads the whole image, shows its 32-byte version string, and enables the update button
        /// only if the checks pass or the user accepts each warning. The version sits at offset 48
        /// for firmware and 3552 for a bootloader, so a firmware file needs at least 80 bytes.
        /// </summary>
        private void versonOfimage()
        {
            using (FileStream fs = new FileStream(fileName.Text, FileMode.Open, FileAccess.Read))
            {
                int len = (int)fs.Length;
                int ver_pos;

                if (checkBoxBootloader.Checked == false)
                {
                    ver_pos = 48;
                }
                else
                {
                    ver_pos = 3552;
                }

                if (len < ver_pos + 32)
                {
                    MessageBox.Show("ERROR：ファイルサイズが小さすぎます。");
                    versionUp.Enabled = false;
                    return;
                }

                    byte[] data = new byte[len];
                fs.Read(data, 0 , len);
                
                bool crypt = false;
                // A first byte of 0x02 marks an encrypted image. Its version text is not read, and
                // no CRC check is made on it.
                if (data[0] == 0x02)
                {
                    crypt = true;
                }
                else if ((data[0] == 0x03) && (data[1] == 0) && (data[2] == 0) && (data[3] == 0))
                {
                    if (MessageBox.Show("このファイルが正しくない可能性があります。", "WARNING", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                    {
                        // Cancel returns without changing versionUp, so the button keeps the state
                        // fileName_TextChanged gave it.
                        return;
                    }
                }

                string version;
                if (crypt == false)
                {
                    version = Utility.Byte2Str(data, ver_pos, 32);
                }
                else
                {
                    version = "Encrypted firmware";
                }
                textBoxNewVersion.Text = version;

                //ファイルクローズ
                fs.Close();

                if (checkBoxBootloader.Checked == false)
                {

                    //署名がなければアップデート不可
                    if (!crypt)
                    {
                        UInt32 len2;

                        // Bytes 32..35 are read little-endian and the top byte is masked off. For
                        // example, 05 10 00 00 gives 0x1005 = 4101, after the mask still 4101, so
                        // the CRC covers bytes 0..4100 and is read from bytes 4101..4104.
                        UInt32 slen = (UInt32)data[35] << 24 | (UInt32)data[34] << 16 | (UInt32)data[33] << 8 | (data[32]);

                        slen &= 0x00FFFFFF;
                        // The CRC covers bytes 0 to slen-1 and is compared with the little-endian
                        // word stored at slen, so the file must be at least slen+4 bytes long; a
                        // length that runs past the end is reported as a CRC mismatch.
                        if (slen + 4 > (UInt32)len)
                        {
                            MessageBox.Show("ERROR：CRCが一致しません。");
                            versionUp.Enabled = false;
                            return;
                        }
                        UInt32 icrc = Utility.calc_crc(data, 0, slen);

                        len2 = (UInt32)data[slen + 3] << 24 | (UInt32)data[slen + 2] << 16 | (UInt32)data[slen + 1] << 8 | (data[slen]);

                        if (icrc != len2)
                        {
                            MessageBox.Show("ERROR：CRCが一致しません。");
                            versionUp.Enabled = false;
                            return;
                        }

                        // A file that ends right after the CRC word has nothing appended. It
                        // triggers the warning only when some connected device needs a signature,
                        // and Cancel leaves the button as it was.
                        if ((len == (slen + 4)) &&
                            (SignatureMacList.Count > 0) &&
                            (MessageBox.Show("接続中のPLINEのファームウェア更新には、ディジタル署名が必要です。\nしかし、このファームウェアにはディジタル署名は含まれていません。", "WARMING", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel))
                        {
                            return;
                        }
                    }
                    else
                    {
                        //暗号化ファームは常時署名必要
                        if ((((len == 65536) || (len == 4096)) &&
                            (SignatureMacList.Count > 0) &&
                            (MessageBox.Show("接続中のPLINEのファームウェア更新には、ディジタル署名が必要です。\nしかし、このファームウェアにはディジタル署名は含まれていません。", "WARMING", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)))
                        {
                            return;
                        }
                    }
                }
                versionUp.Enabled = true;
            }
        }

        /// <summary>
        /// Sends one build-info request listing each known terminal, then splits the MACs by
        /// signature support. This must finish before an update, because the click handler reads
        /// the split lists.
        /// </summary>
        private void UpdateBuildInfo()
        {
            ReqUpdateBuildInfoPramParaEvent ev = new ReqUpdateBuildInfoPramParaEvent();

            List<HDPLCMngPLCTerminal> termList = new List<HDPLCMngPLCTerminal>();
            foreach (String mac in Maclist)
            {
                HDPLCMngPLCTerminal info = ObjHDPLCManager.GetTerminalInfo(mac);
                if (info != null)
                {
                    termList.Add(info);
                }
            }
            ev.Termlist = termList;

            ObjHDPLCManager.Request(ev);

            SplitSignatureMaclist();
            
        }

        /// <summary>
        /// Handles progress and completion answers. A call from another thread is re-posted to the
        /// UI thread with BeginInvoke, and the cast result is not used on that path. While Fin is
        /// false, SuccessRateNum goes straight into the progress bar.
        /// </summary>
        protected void CallbackAnsFirmUpEvent(AbstractEventArgs ev)
        {
            AnsFirmUpEvent recEvt = (AnsFirmUpEvent)ev;

            if (InvokeRequired)
            {
                BeginInvoke(new DelegateCallback(CallbackAnsFirmUpEvent), ev);
            }
            else
            {
                if (recEvt.Fin == false)
                {
                    pBar.Value = recEvt.SuccessRateNum;
                }
                else
                {
                    pBar.Value = 100;
                    if (ErrorCheck((AnsFirmUpEvent)ev) == false)
                    {
                        //径周波も終わったので、この次に抜くやつを実行する
                        if (UpdateState == STATE.NON_SIGNATURE_UPDATING)
                        {
                            // After a clean non-signature pass, the signature group is sent the
                            // same buffer. A bootloader request becomes BOOTLOADER_SIGNATURE, and
                            // any other type, FIRMWARE_TH included, becomes FIRMWARE_SIGNATURE.
                            // The early return skips the completion dialogs until that pass
                            // answers.
                            Maclist = SignatureMacList;
                            if (Maclist.Count == 0)
                            {
                                //もう抜くやつが無いのでここで終了。
                            }
                            else
                            {
                                pBar.Value = 0;
                                UpdateState = STATE.SIGNATURE_UPDATING;
                                if (evt.type == FIRMTYPE.BOOTLOADER)
                                {
                                    evt.type = FIRMTYPE.BOOTLOADER_SIGNATURE;
                                }
                                else
                                {
                                    evt.type = FIRMTYPE.FIRMWARE_SIGNATURE;
                                }
                                evt.MacList = Maclist;
                                ObjHDPLCManager.Request(evt);
                                return;
                            }
                        }
                        
                        // Reached after the signature pass, or after a non-signature pass when
                        // there are no signature devices.
                        MessageBox.Show("バージョンアップが完了しました。");

                        if (MessageBox.Show("再起動が必要です。\r\n再起動しますか？", "再起動の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The request holds only the devices of the last pass, so a reboot
                            // covers just that group.
                            if (ObjHDPLCManager.ResetSys(evt.MacList, null))
                            {
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show("再起動が完了しました。");
                                this.Close();
                            }
                            else
                            {
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // On reboot failure the form stays open with its controls enabled
                                // again instead of closing.
                                SetDisplay(true);
                            }
                        }
                        else
                        {
                            this.Close();
                        }

                    }
                    else
                    {
                        MessageBox.Show("バージョンアップに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetDisplay(true);
                    }
                }
            }
        }

        #region イベントハンドラ
        /// <summary>
        /// SetDefault leaves the button disabled and the bar at 100 while hidden. DoEvents lets the
        /// list paint before the build-info request and split run.
        /// </summary>
        private void FormVerUp_Shown(object sender, EventArgs e)
        {
            SetDefault();

            ShowMacList();

            Application.DoEvents();
            UpdateBuildInfo();
        }

        /// <summary>
        /// Disposes the form on close, which frees the designer components.
        /// </summary>
        private void FormFirmwareUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose();
        }


        /// <summary>
        /// Assigning fileName.Text raises TextChanged, which runs all the file checks.
        /// </summary>
        private void buttonFileSelect_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                fileName.Text = openFileDialog.FileName;
                this.pBar.Visible = false;
            }
        }

        private void SplitSignatureMaclist()
        {
            SignatureMacList.Clear();
            NonSignatureMaclist.Clear();

            foreach (String mac in Maclist)
            {
                HDPLCMngPLCTerminal info = ObjHDPLCManager.GetTerminalInfo(mac);

                if (info != null)
                {
                    if (info.SignatureFunction > 0)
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


        /// <summary>
        /// Size alone picks the image kind: 65536 or 4096 bytes means bootloader, which only admin
        /// may load. Any other size clears the checkbox before versonOfimage reads the offsets. A
        /// missing path disables the button.
        /// </summary>
        private void fileName_TextChanged(object sender, EventArgs e)
        {

            pBar.Value = 0;
            this.pBar.Visible = false;
            if (File.Exists(fileName.Text) == true)
            {
                versionUp.Enabled = true;

                using (FileStream fs = new FileStream(fileName.Text, FileMode.Open, FileAccess.Read))
                {
                    if ((fs.Length == 65536) || (fs.Length == 4096))
                    {
                        if (admin == false)
                        {
                            versionUp.Enabled = false;
                            return;
                        }
                        else
                        {
                            checkBoxBootloader.Checked = true;
                        }
                    }
                    else
                    {
                        checkBoxBootloader.Checked = false;
                    }
                }

                versonOfimage();
            }
            else
            {
                versionUp.Enabled = false;
            }
        }

        /// <summary>
        /// Reads the image in chunks of at most 1024 bytes until len bytes are in. It then picks
        /// the group and request type and sends the request, and the answers arrive through
        /// CallbackAnsFirmUpEvent.
        /// </summary>
        private void buttonVersionUp_Click(object sender, EventArgs e)
        {
            SetDisplay(false);
            pBar.Visible = true;

            Int32 len;
            byte[] data;
            using (FileStream fs = new FileStream(fileName.Text, FileMode.Open, FileAccess.Read))
            {
                len = (int)fs.Length;
                data = new byte[len];
                int rdnum;

                Int32 add = len;
                Int32 data_p = 0;
                while (add > 0)
                {
                    rdnum = fs.Read(data, data_p, Math.Min(1024, add));
                    data_p += rdnum;
                    add = add - rdnum;
                }
                fs.Close();
            }
            SQLiteDataItemPLCTerminal term = new SQLiteDataItemPLCTerminal();

            pBar.Value = 0;
            SetDisplay(false);


            // Non-signature devices go first whenever there are any. Otherwise the single pass
            // targets the signature group.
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

            if (checkBoxBootloader.Checked == false)
            {
                if (UpdateState == STATE.SIGNATURE_UPDATING)
                {
                    evt.type = FIRMTYPE.FIRMWARE_SIGNATURE;
                }
                else
                {
                    // Only unsigned firmware is split by size. For example, a 1,000,000-byte image
                    // (over 851968) is sent as FIRMWARE_TH, and an 800,000-byte one as FIRMWARE.
                    if (len > 851968)
                    {
                        evt.type = FIRMTYPE.FIRMWARE_TH;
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
            evt.Buf = data;
            evt.MacList = Maclist;
            // The callback is attached before Request, so every answer for this request, and for
            // the reused signature pass, is routed to CallbackAnsFirmUpEvent.
            evt.CallBack = new AbstractEventArgs.DelegateCallback(CallbackAnsFirmUpEvent);

            ObjHDPLCManager.Request(evt);
        }
        #endregion
    }
}
