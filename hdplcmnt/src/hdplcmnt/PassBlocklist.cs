/*
 * Hosts a Windows Forms editor for one registered list of MAC addresses, beside two side lists
 * that supply candidates and a selector for the list's mode. Addresses move between the lists
 * through the MergeMacList overloads, which keep each list free of duplicates and within
 * _MaxListNum. Reverting asks the revertFunc callback which side list an address belongs to.
 * Notify must run first, because it supplies the manager and callback that reverting uses and
 * wires CSV import and export. The mode radio buttons decide whether the editing controls are
 * enabled, and the mode plus the registered list round-trip through CsvExport and CsvImport.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using HDPLC_MANAGER;

namespace hdplcmnt {
    public class PassBlocklist : UserControl {
        /// <summary>
        /// Mode values start at 1. CsvExport writes them as integers and CsvImport casts them back,
        /// so renumbering changes how saved rows are read.
        /// </summary>
        public enum LIMITFUNC {
            DISABLE = 1,
            PASSLIST,
            BLOCKLIST,
            AUTOMTLIST
        }

        /// <summary>
        /// Result of revertFunc: which side list receives a reverted address. SKIP lets the address
        /// leave the registered list without going anywhere.
        /// </summary>
        public enum LISTBOX_KIND {
            SKIP = 0,
            LISTBOX_1,
            LISTBOX_2
        }

        /// <summary>
        /// Called once for each reverted address that the manager returns terminal info for, with
        /// that address and its info.
        /// </summary>
        public delegate LISTBOX_KIND ReverKindFunc(string mac, HDPLCMngPLCTerminal term);

        protected HDPLC_MANAGER.HDPLCManager ObjHDPLCManager;
        protected ReverKindFunc revertFunc;

        /// <summary>
        /// Cap on the entries of each list box, 1024 unless Notify or MaxListNum sets another. The
        /// MergeMacList overloads and CsvImport check it; ListAdd1 and ListAdd2 do not.
        /// </summary>
        private int _MaxListNum = 1024;

        public PassBlocklist() {
            InitializeComponent();
        }

        private bool IsBCP2;

        /// <summary>
        /// Must come before any revert, since RevertMacList reads ObjHDPLCManager and revertFunc
        /// set here. The block and automatic-master radio buttons appear only when isbcp2 is true,
        /// and editing starts disabled whatever mode is checked.
        /// </summary>
        public void Notify(HDPLC_MANAGER.HDPLCManager manageobj, bool isbcp2,
                           string CsvFname,
                           string registWLname, string list1name, string list2name, string addname,
                           ReverKindFunc fn,
                           int maxlistnum) {
            revertFunc = fn;
            ObjHDPLCManager = manageobj;
            IsBCP2 = isbcp2;
            radioButtonBL.Visible = radioButtonAutoMT.Visible = isbcp2;
            groupBox.Text = registWLname;
            groupBoxList1.Text = list1name;
            groupBoxList2.Text = list2name;
            groupBoxAdd.Text = addname;
            PasslistEnable(false);
            // Hands CsvImport and CsvExport to the importExportX control as its callbacks.
            importExportX.Notify(CsvFname, new List<int> {1, 2}, CsvImport, CsvExport);
            //import/export指示の必要性は利用側でコントロールする。
            _MaxListNum = maxlistnum;
        }

        /// <summary>
        /// Appends at the bottom, without the duplicate or limit checks that MergeMacList applies.
        /// </summary>
        public void ListAdd1(String mac) {
            listMac1.Items.Add(mac);
        }

        public void ListAdd2(String mac) {
            listMac2.Items.Add(mac);
        }

        public void ListClear1(String mac) {
            listMac1.Items.Clear();
        }

        public void ListClear2(String mac) {
            listMac2.Items.Clear();
        }

        public void RegistListClear() {
            listRegistMac.Items.Clear();
        }

        public void AlltListClear() {
            listMac1.Items.Clear();
            listMac2.Items.Clear();
            listRegistMac.Items.Clear();
        }

        /// <summary>
        /// The getter returns a new List. The setter ignores null and adds to the current entries
        /// rather than replacing them; each address goes through MergeMacList, so duplicates are
        /// skipped and every new one past the limit raises its own error box.
        /// </summary>
        public List<string> RegistList {
            get {
                List<string> list = new List<string>();
                foreach(string str in listRegistMac.Items) {
                    list.Add((string)str.Clone());
                }
                return list;
            }
            set {
                if(value == null) {
                    return;
                }
                listRegistMac.SuspendLayout();
                foreach(string str in value) {
                    MergeMacList(listRegistMac, str);
                }
                listRegistMac.ResumeLayout();
            }
        }

        /// <summary>
        /// Reads the top entry, or "" when the list is empty; setting merges one address at the
        /// top.
        /// </summary>
        public string RegistListSingle {
            get {
                if(listRegistMac.Items.Count > 0) {
                    return (string)listRegistMac.Items[0];
                }
                return "";
            }
            set {
                MergeMacList(listRegistMac, value);
            }
        }

        public void functionDisable() {
            WLBLchecked = LIMITFUNC.DISABLE;
            PasslistEnable(false); // radioButtonOFFCheckedChanged が呼ばれないときがあるので念押し
        }

        public void RevertAll() {
            RevertAll(listRegistMac);
        }

        public bool IsRegistInList(string mac) {
            return listRegistMac.Items.Contains(mac);
        }

        public int MaxListNum {
            get {
                return _MaxListNum;
            }
            set {
                _MaxListNum = value;
            }
        }

        /// <summary>
        /// Switches the registered list and every button that moves addresses into or out of it;
        /// the mode radio buttons are left as they are.
        /// </summary>
        protected void PasslistEnable(bool enb) {
            bool b = enb;
            listRegistMac.Enabled = b;
            buttonRevertAllWL.Enabled = b;
            buttonRevertWL.Enabled = b;
            buttonListAllMerge1.Enabled = b;
            buttonListMerge1.Enabled = b;
            buttonListAllMerge2.Enabled = b;
            buttonListMerge2.Enabled = b;
            buttonAddNew.Enabled = b;
        }

        protected void BlocklistEnable(bool enb) {
            radioButtonBL.Visible = enb;
        }
        protected void AutoMTlistEnable(bool enb) {
            radioButtonAutoMT.Visible = enb;
        }

        /// <summary>
        /// Walks from the last index down because RevertMacList removes the current item; counting
        /// up would skip the item that slides into the freed index.
        /// </summary>
        protected void RevertAll(ListBox lb) {
            for(int i = lb.Items.Count - 1; i >= 0; i--) {
                RevertMacList(lb, lb.Items[i].ToString());
            }
        }

        /// <summary>
        /// Same downward walk, but reverts only selected items; MultiExtended selection lets
        /// several go in one click.
        /// </summary>
        protected void Revert(ListBox lb) {
            for(int i = lb.Items.Count - 1; i >= 0; i--) {
                if(lb.GetSelected(i)) {
                    RevertMacList(lb, lb.Items[i].ToString());
                }
            }
        }

        /// <summary>
        /// Moves each selected listMac1 address into lb, walking downward as removals shift
        /// indices. Each goes to index 0, so selected A above B is handled as B, then A, and ends
        /// as A above B in lb.
        /// </summary>
        protected void ListMerge1(ListBox lb) {
            for(int i = listMac1.Items.Count - 1; i >= 0; i--) {
                if(listMac1.GetSelected(i)) {
                    MergeMacList(listMac1, lb, listMac1.Items[i].ToString());
                }
            }
        }

        /// <summary>
        /// Same as ListMerge1, for listMac2.
        /// </summary>
        protected void ListMerge2(ListBox lb) {
            for(int i = listMac2.Items.Count - 1; i >= 0; i--) {
                if(listMac2.GetSelected(i)) {
                    MergeMacList(listMac2, lb, listMac2.Items[i].ToString());
                }
            }
        }

        /// <summary>
        /// Skips the input only when it equals the all-prompt text; partly typed text is merged as
        /// it stands.
        /// </summary>
        protected void AddNewTerm(ListBox lb) {
            if(macAddressInput.Text != "__:__:__:__:__:__") {
                MergeMacList(lb, macAddressInput.Text);
            }
        }

        /// <summary>
        /// Sends an address from srcList back to the side list chosen by revertFunc. When the
        /// manager returns no terminal, the address is only removed and revertFunc is not called.
        /// </summary>
        protected void RevertMacList(ListBox srcList, string Mac) {
            if(!srcList.Items.Contains(Mac)) {
                return;
            }
            HDPLCMngPLCTerminal term = ObjHDPLCManager.GetTerminalInfo(Mac);
            if(term == null) {
                srcList.Items.Remove(Mac); // not list
                return;
            }
            switch(revertFunc(Mac, term)) {
                case LISTBOX_KIND.LISTBOX_1:
                    MergeMacList(srcList, listMac1, Mac);
                    break;
                case LISTBOX_KIND.LISTBOX_2:
                    MergeMacList(srcList, listMac2, Mac);
                    break;
            }
            // Runs for every kind, including SKIP or a full destination, so past the first check
            // the address always leaves srcList. After a successful merge it is already gone, and
            // this removes nothing.
            srcList.Items.Remove(Mac);
        }

        /// <summary>
        /// Inserts at the top. A duplicate is ignored without a message, while a full list shows an
        /// error box and stays unchanged.
        /// </summary>
        protected void MergeMacList(ListBox dstList, string Mac) {
            if(dstList.Items.Contains(Mac)) {
                return;
            }
            if(dstList.Items.Count >= _MaxListNum) {
                MessageBox.Show(string.Format("これ以上、MACアドレスを登録できません。(最大{0}個)", _MaxListNum), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            dstList.Items.Insert(0, Mac);
        }
        /// <summary>
        /// Moves Mac to the top of dstList. When Mac is absent from srcList or already in dstList,
        /// or dstList is full, both lists stay as they were.
        /// </summary>
        protected void MergeMacList(ListBox srcList, ListBox dstList, string Mac) {
            if(!srcList.Items.Contains(Mac) || dstList.Items.Contains(Mac)) {
                return;
            }
            if(dstList.Items.Count >= _MaxListNum) {
                MessageBox.Show(string.Format("これ以上、MACアドレスを登録できません。(最大{0}個)", _MaxListNum), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            dstList.Items.Insert(0, Mac);
            srcList.Items.Remove(Mac);
        }

        /// <summary>
        /// Moves every srcList entry to the top of dstList, skipping ones dstList already has, then
        /// empties srcList. An empty source returns before the limit test. The test counts all
        /// source items, duplicates included: with a limit of 1024, 1020 destination items and 5
        /// source items, it refuses even if some are duplicates.
        /// </summary>
        protected void MergeMacList(ListBox srcList, ListBox dstList) {
            if(srcList.Items.Count == 0) {
                return;
            }
            if(dstList.Items.Count >= _MaxListNum || (dstList.Items.Count + srcList.Items.Count) > _MaxListNum) {
                MessageBox.Show(string.Format("これ以上、MACアドレスを登録できません。(最大{0}個)", _MaxListNum), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            int num = 0;
            foreach(var item in srcList.Items) {
                if(!dstList.Items.Contains(item)) {
                    // num advances only on real inserts, so new items keep their source order
                    // above the old ones.
                    dstList.Items.Insert(num, item);
                    num++;
                }
            }
            srcList.Items.Clear();
        }

        /// <summary>
        /// The getter checks pass, block and automatic master in that order, and reports DISABLE
        /// when none is checked. The setter checks the matching button, falls back to OFF for
        /// DISABLE or any undefined value, then sets editing enablement directly.
        /// </summary>
        public LIMITFUNC WLBLchecked {
            get {
                if(radioButtonWL.Checked) {
                    return LIMITFUNC.PASSLIST;
                }
                if(radioButtonBL.Checked) {
                    return LIMITFUNC.BLOCKLIST;
                }
                if(radioButtonAutoMT.Checked) {
                    return LIMITFUNC.AUTOMTLIST;
                }
                return LIMITFUNC.DISABLE;
            }
            set {
                if(value == LIMITFUNC.PASSLIST) {
                    radioButtonWL.Checked = true;
                }
                else if(value == LIMITFUNC.BLOCKLIST) {
                    radioButtonBL.Checked = true;
                }
                else if(value == LIMITFUNC.AUTOMTLIST) {
                    radioButtonAutoMT.Checked = true;
                }
                else {
                    radioButtonOFF.Checked = true;
                }
                PasslistEnable(value != LIMITFUNC.DISABLE);
            }
        }
        /// <summary>
        /// Greys out one mode button. DISABLE and other values change nothing, and nothing here
        /// enables a button again.
        /// </summary>
        public void WLBLdisable(LIMITFUNC list) {
            if(list == LIMITFUNC.PASSLIST) {
                radioButtonWL.Enabled = false;
            }
            else if(list == LIMITFUNC.BLOCKLIST) {
                radioButtonBL.Enabled = false;
            }
            else if(list == LIMITFUNC.AUTOMTLIST) {
                radioButtonAutoMT.Enabled = false;
            }
        }
        /// <summary>
        /// Replaces the registered list with the rows of exlist. A two-column row is read by its
        /// tag: [List] appends the address, [Enable] sets the mode through int.Parse, and any other
        /// tag is ignored. A row of any other width gives its first column as the address.
        /// Addresses are appended in file order without duplicate checks.
        /// </summary>
        public bool CsvImport(List<string[]> exlist, string filename) {
            string Mac = "";
            listRegistMac.Items.Clear();
            foreach(string[] str in exlist) {
                // Checked before each row, so the rows read so far stay in place. With a limit of
                // 2 and rows [List],a then [List],b then [Enable],2, the third row returns false,
                // and neither that mode nor the enablement update is applied.
                if(listRegistMac.Items.Count >= _MaxListNum) {
                    MessageBox.Show(string.Format("MAC address over.(MAX {0})", _MaxListNum), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                Mac = "";
                if(str.Count() == 2) {
                    if(str[0] == "[List]") {
                        listRegistMac.Items.Add(str[1]);
                        Mac = str[1];
                    }
                    else if(str[0] == "[Enable]") {
                        WLBLchecked = (LIMITFUNC)(int.Parse(str[1]));
                    }
                }
                else {
                    listRegistMac.Items.Add(str[0]);
                    Mac = str[0];
                }
                // An imported address is removed from listMac1, or if not there from listMac2, so
                // it does not also remain a candidate.
                if(Mac != "") {
                    if(listMac1.Items.Contains(Mac)) {
                        listMac1.Items.Remove(Mac);
                    }
                    else if(listMac2.Items.Contains(Mac)) {
                        listMac2.Items.Remove(Mac);
                    }
                }
            }
            // Syncs editing enablement with the mode; when the file has no [Enable] row, this uses
            // the mode already selected.
            PasslistEnable(WLBLchecked != LIMITFUNC.DISABLE);
            return true;
        }
        /// <summary>
        /// Produces the format CsvImport reads: one [Enable] row with the mode's integer, then one
        /// [List] row per address in list order, each ending in \n. Pass-list mode with two
        /// addresses gives three lines.
        /// </summary>
        public string CsvExport(string filename) {
            string strout = "";
            strout += "[Enable]," + ((int)WLBLchecked).ToString() + "\n";
            foreach(string str in listRegistMac.Items) {
                strout += "[List]," + str + "\n";
            }
            return strout;
        }

        #region Event

        /// <summary>
        /// The handlers below all target listRegistMac: &lt; moves selected items in, &lt;&lt;
        /// moves a whole side list in, &gt; reverts selected items and &gt;&gt; reverts everything.
        /// </summary>
        private void buttonListMerge1WL_Click(object sender, EventArgs e) {
            ListMerge1(listRegistMac);
        }

        private void buttonListMerge2WL_Click(object sender, EventArgs e) {
            ListMerge2(listRegistMac);
        }

        private void buttonAddNewWL_Click(object sender, EventArgs e) {
            AddNewTerm(listRegistMac);
        }

        private void buttonListAllMerge2WL_Click(object sender, EventArgs e) {
            MergeMacList(listMac2, listRegistMac);
        }

        private void buttonListAllMerge1WL_Click(object sender, EventArgs e) {
            MergeMacList(listMac1, listRegistMac);
        }

        private void buttonRevertWL_Click(object sender, EventArgs e) {
            Revert(listRegistMac);
        }

        private void buttonRevertAllWL_Click(object sender, EventArgs e) {
            RevertAll(listRegistMac);
        }

        /// <summary>
        /// The radio buttons share groupBox and uncheck each other. Choosing any other mode
        /// unchecks OFF and raises this, enabling editing; choosing OFF disables it.
        /// </summary>
        private void radioButtonOFF_CheckedChanged(object sender, EventArgs e) {
            PasslistEnable(!radioButtonOFF.Checked);
        }
        #endregion Event

        #region Designer

        private IContainer components = null;
        private GroupBox groupBox;
        private Button buttonRevertAllWL;
        private Button buttonRevertWL;
        private ListBox listRegistMac;
        private GroupBox groupBoxAdd;
        private MacAddressInput macAddressInput;
        private Button buttonAddNew;
        private GroupBox groupBoxList2;
        private Button buttonListMerge2;
        private Button buttonListAllMerge2;
        private ListBox listMac2;
        private GroupBox groupBoxList1;
        private ListBox listMac1;
        private Button buttonListMerge1;
        private Button buttonListAllMerge1;
        private ImportExport importExportX;
        private RadioButton radioButtonBL;
        private RadioButton radioButtonWL;
        private RadioButton radioButtonOFF;
        private RadioButton radioButtonAutoMT;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three list boxes use MultiExtended selection, which the selection-based moves and
        /// reverts rely on. Of the radio buttons, only radioButtonOFF has a CheckedChanged handler.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.radioButtonAutoMT = new System.Windows.Forms.RadioButton();
            this.radioButtonBL = new System.Windows.Forms.RadioButton();
            this.radioButtonWL = new System.Windows.Forms.RadioButton();
            this.radioButtonOFF = new System.Windows.Forms.RadioButton();
            this.buttonRevertAllWL = new System.Windows.Forms.Button();
            this.buttonRevertWL = new System.Windows.Forms.Button();
            this.listRegistMac = new System.Windows.Forms.ListBox();
            this.groupBoxAdd = new System.Windows.Forms.GroupBox();
            this.buttonAddNew = new System.Windows.Forms.Button();
            this.groupBoxList2 = new System.Windows.Forms.GroupBox();
            this.buttonListMerge2 = new System.Windows.Forms.Button();
            this.buttonListAllMerge2 = new System.Windows.Forms.Button();
            this.listMac2 = new System.Windows.Forms.ListBox();
            this.groupBoxList1 = new System.Windows.Forms.GroupBox();
            this.listMac1 = new System.Windows.Forms.ListBox();
            this.buttonListMerge1 = new System.Windows.Forms.Button();
            this.buttonListAllMerge1 = new System.Windows.Forms.Button();
            this.macAddressInput = new hdplcmnt.MacAddressInput();
            this.importExportX = new hdplcmnt.ImportExport();
            this.groupBox.SuspendLayout();
            this.groupBoxAdd.SuspendLayout();
            this.groupBoxList2.SuspendLayout();
            this.groupBoxList1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.radioButtonAutoMT);
            this.groupBox.Controls.Add(this.radioButtonBL);
            this.groupBox.Controls.Add(this.radioButtonWL);
            this.groupBox.Controls.Add(this.radioButtonOFF);
            this.groupBox.Controls.Add(this.buttonRevertAllWL);
            this.groupBox.Controls.Add(this.buttonRevertWL);
            this.groupBox.Controls.Add(this.listRegistMac);
            this.groupBox.Location = new System.Drawing.Point(0, 3);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(277, 332);
            this.groupBox.TabIndex = 20;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "パスリスト/Masterのブロックリスト";
            // 
            // radioButtonAutoMT
            // 
            this.radioButtonAutoMT.AutoSize = true;
            this.radioButtonAutoMT.Location = new System.Drawing.Point(169, 60);
            this.radioButtonAutoMT.Name = "radioButtonAutoMT";
            this.radioButtonAutoMT.Size = new System.Drawing.Size(106, 16);
            this.radioButtonAutoMT.TabIndex = 8;
            this.radioButtonAutoMT.TabStop = true;
            this.radioButtonAutoMT.Text = "自動Masterリスト";
            this.radioButtonAutoMT.UseVisualStyleBackColor = true;
            // 
            // radioButtonBL
            // 
            this.radioButtonBL.AutoSize = true;
            this.radioButtonBL.Location = new System.Drawing.Point(91, 60);
            this.radioButtonBL.Name = "radioButtonBL";
            this.radioButtonBL.Size = new System.Drawing.Size(80, 16);
            this.radioButtonBL.TabIndex = 7;
            this.radioButtonBL.TabStop = true;
            this.radioButtonBL.Text = "ブロックリスト";
            this.radioButtonBL.UseVisualStyleBackColor = true;
            // 
            // radioButtonWL
            // 
            this.radioButtonWL.AutoSize = true;
            this.radioButtonWL.Location = new System.Drawing.Point(17, 60);
            this.radioButtonWL.Name = "radioButtonWL";
            this.radioButtonWL.Size = new System.Drawing.Size(66, 16);
            this.radioButtonWL.TabIndex = 6;
            this.radioButtonWL.TabStop = true;
            this.radioButtonWL.Text = "パスリスト";
            this.radioButtonWL.UseVisualStyleBackColor = true;
            // 
            // radioButtonOFF
            // 
            this.radioButtonOFF.AutoSize = true;
            this.radioButtonOFF.Location = new System.Drawing.Point(17, 30);
            this.radioButtonOFF.Name = "radioButtonOFF";
            this.radioButtonOFF.Size = new System.Drawing.Size(47, 16);
            this.radioButtonOFF.TabIndex = 5;
            this.radioButtonOFF.TabStop = true;
            this.radioButtonOFF.Text = "無効";
            this.radioButtonOFF.UseVisualStyleBackColor = true;
            this.radioButtonOFF.CheckedChanged += new System.EventHandler(this.radioButtonOFF_CheckedChanged);
            // 
            // buttonRevertAllWL
            // 
            this.buttonRevertAllWL.Location = new System.Drawing.Point(194, 137);
            this.buttonRevertAllWL.Name = "buttonRevertAllWL";
            this.buttonRevertAllWL.Size = new System.Drawing.Size(25, 23);
            this.buttonRevertAllWL.TabIndex = 4;
            this.buttonRevertAllWL.Text = ">>";
            this.buttonRevertAllWL.UseVisualStyleBackColor = true;
            this.buttonRevertAllWL.Click += new System.EventHandler(this.buttonRevertAllWL_Click);
            // 
            // buttonRevertWL
            // 
            this.buttonRevertWL.Location = new System.Drawing.Point(194, 176);
            this.buttonRevertWL.Name = "buttonRevertWL";
            this.buttonRevertWL.Size = new System.Drawing.Size(25, 23);
            this.buttonRevertWL.TabIndex = 4;
            this.buttonRevertWL.Text = ">";
            this.buttonRevertWL.UseVisualStyleBackColor = true;
            this.buttonRevertWL.Click += new System.EventHandler(this.buttonRevertWL_Click);
            // 
            // listRegistMac
            // 
            this.listRegistMac.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listRegistMac.FormattingEnabled = true;
            this.listRegistMac.ItemHeight = 15;
            this.listRegistMac.Location = new System.Drawing.Point(17, 95);
            this.listRegistMac.Name = "listRegistMac";
            this.listRegistMac.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listRegistMac.Size = new System.Drawing.Size(160, 214);
            this.listRegistMac.TabIndex = 2;
            // 
            // groupBoxAdd
            // 
            this.groupBoxAdd.Controls.Add(this.macAddressInput);
            this.groupBoxAdd.Controls.Add(this.buttonAddNew);
            this.groupBoxAdd.Location = new System.Drawing.Point(283, 353);
            this.groupBoxAdd.Name = "groupBoxAdd";
            this.groupBoxAdd.Size = new System.Drawing.Size(243, 53);
            this.groupBoxAdd.TabIndex = 19;
            this.groupBoxAdd.TabStop = false;
            this.groupBoxAdd.Text = "新規追加Terminal";
            // 
            // buttonAddNew
            // 
            this.buttonAddNew.Location = new System.Drawing.Point(10, 18);
            this.buttonAddNew.Name = "buttonAddNew";
            this.buttonAddNew.Size = new System.Drawing.Size(47, 23);
            this.buttonAddNew.TabIndex = 9;
            this.buttonAddNew.Text = "<";
            this.buttonAddNew.UseVisualStyleBackColor = true;
            this.buttonAddNew.Click += new System.EventHandler(this.buttonAddNewWL_Click);
            // 
            // groupBoxList2
            // 
            this.groupBoxList2.Controls.Add(this.buttonListMerge2);
            this.groupBoxList2.Controls.Add(this.buttonListAllMerge2);
            this.groupBoxList2.Controls.Add(this.listMac2);
            this.groupBoxList2.Location = new System.Drawing.Point(283, 179);
            this.groupBoxList2.Name = "groupBoxList2";
            this.groupBoxList2.Size = new System.Drawing.Size(243, 156);
            this.groupBoxList2.TabIndex = 18;
            this.groupBoxList2.TabStop = false;
            this.groupBoxList2.Text = "休止Terminal";
            // 
            // buttonListMerge2
            // 
            this.buttonListMerge2.Location = new System.Drawing.Point(10, 68);
            this.buttonListMerge2.Name = "buttonListMerge2";
            this.buttonListMerge2.Size = new System.Drawing.Size(47, 23);
            this.buttonListMerge2.TabIndex = 5;
            this.buttonListMerge2.Text = "<";
            this.buttonListMerge2.UseVisualStyleBackColor = true;
            this.buttonListMerge2.Click += new System.EventHandler(this.buttonListMerge2WL_Click);
            // 
            // buttonListAllMerge2
            // 
            this.buttonListAllMerge2.Location = new System.Drawing.Point(10, 39);
            this.buttonListAllMerge2.Name = "buttonListAllMerge2";
            this.buttonListAllMerge2.Size = new System.Drawing.Size(47, 23);
            this.buttonListAllMerge2.TabIndex = 5;
            this.buttonListAllMerge2.Text = "<<";
            this.buttonListAllMerge2.UseVisualStyleBackColor = true;
            this.buttonListAllMerge2.Click += new System.EventHandler(this.buttonListAllMerge2WL_Click);
            // 
            // listMac2
            // 
            this.listMac2.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listMac2.FormattingEnabled = true;
            this.listMac2.ItemHeight = 15;
            this.listMac2.Location = new System.Drawing.Point(75, 18);
            this.listMac2.Name = "listMac2";
            this.listMac2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listMac2.Size = new System.Drawing.Size(160, 124);
            this.listMac2.TabIndex = 1;
            // 
            // groupBoxList1
            // 
            this.groupBoxList1.Controls.Add(this.listMac1);
            this.groupBoxList1.Controls.Add(this.buttonListMerge1);
            this.groupBoxList1.Controls.Add(this.buttonListAllMerge1);
            this.groupBoxList1.Location = new System.Drawing.Point(283, 9);
            this.groupBoxList1.Name = "groupBoxList1";
            this.groupBoxList1.Size = new System.Drawing.Size(243, 153);
            this.groupBoxList1.TabIndex = 17;
            this.groupBoxList1.TabStop = false;
            this.groupBoxList1.Text = "登録済みTerminal";
            // 
            // listMac1
            // 
            this.listMac1.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listMac1.FormattingEnabled = true;
            this.listMac1.ItemHeight = 15;
            this.listMac1.Location = new System.Drawing.Point(75, 18);
            this.listMac1.Name = "listMac1";
            this.listMac1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listMac1.Size = new System.Drawing.Size(160, 124);
            this.listMac1.TabIndex = 1;
            // 
            // buttonListMerge1
            // 
            this.buttonListMerge1.Location = new System.Drawing.Point(10, 76);
            this.buttonListMerge1.Name = "buttonListMerge1";
            this.buttonListMerge1.Size = new System.Drawing.Size(46, 23);
            this.buttonListMerge1.TabIndex = 5;
            this.buttonListMerge1.Text = "<";
            this.buttonListMerge1.UseVisualStyleBackColor = true;
            this.buttonListMerge1.Click += new System.EventHandler(this.buttonListMerge1WL_Click);
            // 
            // buttonListAllMerge1
            // 
            this.buttonListAllMerge1.Location = new System.Drawing.Point(10, 47);
            this.buttonListAllMerge1.Name = "buttonListAllMerge1";
            this.buttonListAllMerge1.Size = new System.Drawing.Size(46, 23);
            this.buttonListAllMerge1.TabIndex = 5;
            this.buttonListAllMerge1.Text = " <<";
            this.buttonListAllMerge1.UseVisualStyleBackColor = true;
            this.buttonListAllMerge1.Click += new System.EventHandler(this.buttonListAllMerge1WL_Click);
            // 
            // macAddressInput
            // 
            this.macAddressInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.macAddressInput.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.macAddressInput.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.macAddressInput.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.macAddressInput.Location = new System.Drawing.Point(75, 20);
            this.macAddressInput.Mask = "AA:AA:AA:AA:AA:AA";
            this.macAddressInput.Name = "macAddressInput";
            this.macAddressInput.Size = new System.Drawing.Size(160, 21);
            this.macAddressInput.TabIndex = 8;
            this.macAddressInput.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.macAddressInput.ValidatingType = typeof(hdplcmnt.MacAddress);
            // 
            // importExportX
            // 
            this.importExportX.AutoSize = true;
            this.importExportX.ButtonEnabled = true;
            this.importExportX.ExportButtonEnabled = true;
            this.importExportX.ImportButtonEnabled = true;
            this.importExportX.Location = new System.Drawing.Point(0, 373);
            this.importExportX.Name = "importExportX";
            this.importExportX.Size = new System.Drawing.Size(160, 23);
            this.importExportX.TabIndex = 21;
            // 
            // PassBlocklist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.groupBoxAdd);
            this.Controls.Add(this.groupBoxList2);
            this.Controls.Add(this.groupBoxList1);
            this.Controls.Add(this.importExportX);
            this.Name = "PassBlocklist";
            this.Size = new System.Drawing.Size(534, 417);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.groupBoxAdd.ResumeLayout(false);
            this.groupBoxAdd.PerformLayout();
            this.groupBoxList2.ResumeLayout(false);
            this.groupBoxList1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Designer
    }
}
