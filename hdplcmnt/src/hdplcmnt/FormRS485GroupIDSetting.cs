/*
 * A settings window that writes one group ID, or a broadcast marker, to every terminal whose MAC
 * is in a caller-supplied list. The caller must pass the manager and the MAC list through the two
 * Notify methods before showing the form, because the Shown handler fills the list box from that
 * list. Selecting a MAC reads that terminal's stored group ID into the controls. Saving sends the
 * value to every listed MAC and can then restart them, and any failure narrows the list to the
 * MACs the manager reports as failed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using HDPLC_MANAGER;
using SQLITE_ACCESS;

namespace hdplcmnt
{
    public partial class FormRS485GroupIDSetting : Form
    {
        /// <summary>
        /// Stored in place of a group number to mean broadcast. The numeric field cannot hold it,
        /// because its designer range is 1 to 200, which matches the two limits below.
        /// </summary>
        private const int SQL_LITE_DATA_GROUP_ID_BROADCAST = 255;
        private const int SQL_LITE_DATA_GROUP_ID_MIN = 1;
        private const int SQL_LITE_DATA_GROUP_ID_MAX = 200;

        protected HDPLCManager ObjHDPLCManager;
        protected List<string> UpdateMacList;
        protected HDPLCMngPLCTerminal CurrentTerm;
        private FormRS485GroupIDSettingHelp ObjformRS485GroupIDSettingHelp;

        protected delegate void _DelegateFormUpdate(object sender, EventArgs e);
        
        public void NotifyHDPLCManager(HDPLCManager obj) { ObjHDPLCManager = obj; }
        public void NotifyMacList(List<string> maclist) { UpdateMacList = maclist; }
        
        public FormRS485GroupIDSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When called from a worker thread, this re-posts itself to the UI thread. When already on
        /// the UI thread, it does nothing.
        /// </summary>
        public void OnUpdateForm(object source, EventArgs args)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new _DelegateFormUpdate(this.OnUpdateForm), new object[] {source, args});
            }
        }
        
        /// <summary>
        /// Runs on every list selection change. If the lookup for the selected MAC returns null,
        /// the controls keep showing the previous terminal and CurrentTerm is not updated.
        /// </summary>
        protected void UpdateTerminalInfo()
        {
            SQLiteDataItemPLCTerminal term;
            string select = GetSelectString();
            if ((term = GetTerminalInfo(select)) == null)
            {
                return;
            }
            
            CurrentTerm = new HDPLCMngPLCTerminal(term);
            DrawTerminalInfo(CurrentTerm);
        }
        
        protected void DrawGroupID(bool is_valid, int value)
        {
            numUpDownExGroupID.Value = value;
            if (is_valid)
            {
                numUpDownExGroupID.Enabled = true;
                checkBoxGroupIDBroadcast.Checked = false;
            }
            else
            {
                numUpDownExGroupID.Enabled = false;
                checkBoxGroupIDBroadcast.Checked = true;
            }
        }
        
        /// <summary>
        /// A value from 1 to 200 enables the numeric field, and 255 ticks the broadcast box. Any
        /// other value leaves is_valid at its initial true, so it is drawn as a normal ID.
        /// </summary>
        protected void SetGroupID(HDPLCMngPLCTerminal obj)
        {
            bool is_valid = true;
            
            if ((obj.GroupID >= SQL_LITE_DATA_GROUP_ID_MIN) && (obj.GroupID <= SQL_LITE_DATA_GROUP_ID_MAX))
            {
                is_valid = true;
            }
            else if (obj.GroupID == SQL_LITE_DATA_GROUP_ID_BROADCAST)
            {
                is_valid = false;
            }
            
            DrawGroupID(is_valid, obj.GroupID);
        }

        protected void DrawTerminalInfo(HDPLCMngPLCTerminal obj)
        {
            SetGroupID(obj);
        }
        
        protected void DrawMacList(List<string> mac_list)
        {
            listBoxMac.Items.Clear();
            foreach (var mac in mac_list) { listBoxMac.Items.Add(mac); }
        }

        protected string GetSelectString() { return (string)listBoxMac.SelectedItem; }
        
        protected HDPLCMngPLCTerminal GetTerminalInfo(string mac)
        {
            return ObjHDPLCManager.GetTerminalInfo(mac);
        }

        /// <summary>
        /// Setting index 0 raises SelectedIndexChanged, which loads the first terminal's group ID.
        /// This requires UpdateMacList to hold at least one MAC.
        /// </summary>
        private void FormGroupIDSetting_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            DrawMacList(UpdateMacList);
            listBoxMac.SelectedIndex = 0;
            Cursor= Cursors.Default;
        }

        private void FormGroupIDSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// When broadcast is unticked and the field is blank, the field is reset to 1, the lowest
        /// allowed ID, so a save never reads an empty value.
        /// </summary>
        private void checkBoxGroupIDBroadcast_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxGroupIDBroadcast.Checked == false)
            {
                numUpDownExGroupID.Enabled = true;
                if (numUpDownExGroupID.Text == "")
                    numUpDownExGroupID.Value = 1;

            }
            else
            {
                numUpDownExGroupID.Enabled = false;
            }
        }

        /// <summary>
        /// Only GroupID is set on the new item, and the update flag limits the manager to writing
        /// that one field. For example, with broadcast ticked, every listed MAC is sent 255.
        /// </summary>
        private void btnSetGroupID_Click(object sender, EventArgs e)
        {
            SQLiteDataItemPLCTerminal term_obj = new SQLiteDataItemPLCTerminal();

            if (checkBoxGroupIDBroadcast.Checked == false)
            {
                term_obj.GroupID = (int)numUpDownExGroupID.Value;
            }
            else
            {
                term_obj.GroupID = SQL_LITE_DATA_GROUP_ID_BROADCAST;
            }

            uint update_flg = HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_GROUP_ID;
            
            Cursor.Current = Cursors.WaitCursor;
            ObjHDPLCManager.UpdatePersonalInfo(term_obj, UpdateMacList, update_flg, pBar);
            Cursor.Current = Cursors.Default;
            
            // The restart prompt appears only when no MAC failed. Declining it closes the form
            // with the new IDs saved but not yet active.
            if (ObjHDPLCManager.GetFaildMacListCount() == 0)
            {
                MessageBox.Show("グループID設定が完了しました。");

                if (MessageBox.Show("設定を有効にするには、再起動が必要です。\r\n再起動しますか？",
                                    "再起動の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    // On a failed restart, the manager's failed list, read after the reset,
                    // replaces the targets, so the next save or restart applies only to those
                    // MACs.
                    if (ObjHDPLCManager.ResetSys(UpdateMacList, pBar) == true)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("再起動が完了しました。");
                        Close();
                    }
                    else
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        UpdateMacList = ObjHDPLCManager.GetFaildMacList();
                        DrawMacList(UpdateMacList);
                    }
                }
                else
                {
                    Close();
                }
            }
            else
            {
                MessageBox.Show("グループID設定に失敗しました。");
                // The failed terminals become the target list for the next save, and the list box
                // shows them.
                UpdateMacList = ObjHDPLCManager.GetFaildMacList();
                DrawMacList(UpdateMacList);
            }
        }
        /// <summary>
        /// At most one help window exists at a time. A new one is created only if none was ever
        /// opened or the previous one has been disposed.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            if (ObjformRS485GroupIDSettingHelp == null ||
                ObjformRS485GroupIDSettingHelp.IsDisposed ) 
            {
                this.ObjformRS485GroupIDSettingHelp = new FormRS485GroupIDSettingHelp();
                this.ObjformRS485GroupIDSettingHelp.Show(); 
            }
        }

        private void listBoxMac_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTerminalInfo();
        }
    }
}
