/*
 * Writes band-division, channel, AFE clock and long-range settings to a set of power-line
 * terminals, then offers to restart them. Notify stores the manager and a candidate MAC list. The
 * Shown handler filters that list by terminal type and firmware and hands it to the MAC list
 * control, which calls UpdateTerminalInfo when a terminal is picked so its values fill the
 * controls. In the normal mode a save sends the values of the picked terminal to every listed
 * terminal. In the alternative mode a command batch of unlock, table index and notch map runs
 * first, and its callback starts the same save only when no terminal failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HDPLC_MANAGER;

namespace hdplcmnt
{
    /// <summary>
    /// These fields are shared by the Shown handler, the save paths and the batch callback. Notify
    /// must run before the form is shown, because setTermList reads MacListTmp and ObjHDPLCManager.
    /// </summary>
    public class FormModeSetting : Form
    {

        /// <summary>
        /// Set in Notify. It decides which firmware families setTermList admits, whether a save
        /// runs the command batch first, and how the channel cap follows the division buttons.
        /// </summary>
        protected bool ACMode;

        protected DrawGridView ObjDrawGridView;

        protected HDPLCManager ObjHDPLCManager;

        protected List<string>   UpdateMacList; // プロパティで操作対象のMACアドレスを受け取る
        protected List<HDPLCMngPLCTerminal> TermObjList; // 更新対象の端末情報

        /// <summary>
        /// The list as given to Notify, with no filtering; setTermList reads it to build MacList.
        /// </summary>
        protected List<string> MacListTmp;

        /// <summary>
        /// In the alternative mode the command batch is sent to this list. A failed batch replaces
        /// it with a new list of the failed MACs.
        /// </summary>
        protected List<string> MacList;

        /// <summary>
        /// The terminal picked last in the list. ConvertTermInfo clones it, and the clone is the
        /// base of the values sent to every terminal.
        /// </summary>
        protected HDPLCMngPLCTerminal CurrentTerm;

        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel27;
        private GroupBox gboxAuth_randomWaitTimeRatio;
        private RadioButton radioButtonQtrAfeClk2;
        private RadioButton radioButtonQtrAfeClk1;
        private FlowLayoutPanel flowLayoutPanel28;
        private GroupBox gboxAuth_retryWaitTimeRatio;
        private RadioButton radioButtonQtrDivNum3;
        private RadioButton radioButtonQtrDivNum2;
        private RadioButton radioButtonQtrDivNum1;
        private FlowLayoutPanel flowLayoutPanel29;
        private GroupBox gboxAuth_waitTimeSlotWidth;
        private NumericUpDown numQtrChNum;
        private GroupBox gboxAuth_Timeout;
        private RadioButton radioButtonLongrangemodeON;
        private RadioButton radioButtonLongrangemodeOFF;
        private MacList macListX;
        private Button btnSet;
        private ProgressBar pBar;

        /// <summary>
        /// Sent with the unlock command of the batch. setTermList may replace it, and a null value
        /// stops the batch before anything is sent.
        /// </summary>
        private string pwd = "<unlock-password>";

        /// <summary>
        /// Three rows by four columns, passed unchanged as the argument of uf_not2to28; nothing
        /// here parses the strings.
        /// </summary>
        private string[,] NotchMap = new string[,]{
            {"FCFFFF00F0FF3FF0FFFF03FCFFFFFFFF0FFFFFFFFFFFFFFF0FC0FFFFFFFFFFFF3FF0FFFFFFFF0F00FCFFFFFFFFFFFFF0FFFFFFFFFF0300000000000000000000", "", "", ""},
            {"00000000F0FFFFFFFFFF0000C0FFFFFFFF0FC0FF3FF0FFFF0F00FCFFFFFFFFFFFFFFFF00C083FFFFFFFFFFFFFFFFFFFFFFFFFFFFFF0300000000000000000000", "", "", ""},
            {"000000000000000000000000F0FFFFFFFFFFFFFFFFFFFFFF0000000000FFFFFFFFFFFFFFFFFFFF0180FFFFFFFF0300FFFFFFFFFFFF0F00000000000000000000", "FFFFFFFFFFFFFFFFFFFF000000FC03C0FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF03000000FCFFFFFF00000000000000000000", "", ""}
        };

        //Proceureコンストラクタ
        public FormModeSetting() : base()
        {
            // Only the controls are built here. Terminal data arrives later through Notify, so the
            // constructor must not touch it.
            InitializeComponent();
        }

        /// <summary>
        /// Stores its arguments and does nothing else. The caller must call it before the form is
        /// shown; ac_mode defaults to false, which selects the normal mode.
        /// </summary>
        public void Notify(HDPLCManager managerobj, DrawGridView gridobj, List<string> maclist , bool ac_mode=false)
        {
            ACMode = ac_mode;
            ObjHDPLCManager = managerobj;
            ObjDrawGridView = gridobj;
            MacListTmp = maclist;
        }
        //共通情報内容表示
        //------------------------------------------------------
        //機能：共通情報内容表示
        //引数：PLC端末情報クラスオブジェクト
        //戻値：共通情報
        //------------------------------------------------------
        protected void UpdateTerminalInfo(HDPLCMngPLCTerminal term)
        {
            CurrentTerm = term; //　referenceで取得

            // Save is enabled only while a BCP2 terminal is picked. Other types also get no values
            // drawn, so the controls keep their previous contents.
            if (!term.IsBCP2())
            {
                btnSet.Enabled = false;
            }
            else
            {
                btnSet.Enabled = true;
            }
            
            DrawTerminalInfo(term);
        }

        protected void setTermList()
        {
            // Rebuilt from scratch on each call. A MAC listed twice in MacListTmp that passes the
            // checks is added twice, since nothing here removes duplicates.
            MacList = new List<string> { };

            foreach (string mac in MacListTmp){
                // A null result from the manager drops the MAC, and so does any terminal that is
                // not BCP2.
                HDPLCMngPLCTerminal term = ObjHDPLCManager.GetTerminalInfo(mac);
                                
                if (term!=null && term.IsBCP2() ){
                    // A terminal's firmware family decides which mode it can be listed in; a BCP2
                    // terminal that matches no branch is left out without any message.
                    if(ACMode){
                        // Substring throws when the firmware version is shorter than ten
                        // characters. A match on this suffix also hides the 1/4 choice and
                        // switches the unlock password for every later command, so one such
                        // terminal in the selection affects all of them.
                        if (term.ActiveFirmVer.Substring(term.ActiveFirmVer.Length-10,10)=="_A.0000000"){
                            //バンド分割数情報内容表示
                            radioButtonQtrDivNum3.Visible = false;
                            pwd ="<alt-unlock-password>";
                            MacList.Add(mac);
                        } else if(term.ActiveFirmVer.Contains("THA")){
                            // THA firmware is accepted only in the alternative mode; the
                            // normal-mode branch below rejects it first.
                            MacList.Add(mac);
                        } else if (!term.ActiveFirmVer.Contains("THW") && 
                                   (term.ActiveFirmVer.Contains("MHPQMSDK") ||
                                    term.ActiveFirmVer.Contains("MHPQM_SDK"))){
                            // 1.4 共通
                            MacList.Add(mac);
                        }
                    } else {
                        // Normal mode: THA is never listed; THW or THYG2729 is listed. Otherwise a
                        // build is listed only if it contains QM_SDK. MHPQM_SDK itself contains
                        // QM_SDK, so without the two exclusions the alternative-mode family would
                        // also pass here.
                        if (!term.ActiveFirmVer.Contains("THA")){
                            if(term.ActiveFirmVer.Contains("THW")){
                                MacList.Add(mac);
                            } else if(term.ActiveFirmVer.Contains("THYG2729")) {
                                MacList.Add(mac);
                            } else if (!term.ActiveFirmVer.Contains("MHPQMSDK") &&
                                       !term.ActiveFirmVer.Contains("MHPQM_SDK") &&
                                        term.ActiveFirmVer.Contains("QM_SDK")){
                                // 1.4 共通
                                MacList.Add(mac);
                            }
                        }
                    }
                }
            }
        }

        protected void DrawTerminalInfo(HDPLCMngPLCTerminal obj)
        {
            // Null is ignored and the controls keep their current state.
            if (obj == null) return;

            if (obj.IsBCP2())
            {
                DrawTerminalInfoBCP2Tab(obj);
            }
        }

        protected HDPLCMngPLCTerminal ConvertTermInfo()
        {
            // CurrentTerm is set only when a terminal is picked in the list, so saving before any
            // pick makes this call fail on null.
            HDPLCMngPLCTerminal obj = CurrentTerm.Clone();
            // A null clone is handed back to SetMode unchanged.
            if (obj == null) return null;

            // The current choices on the form overwrite the clone's Quatro fields before it is
            // sent.
            ConvertTermInfoBCP2Tab(obj);
       
            return obj;
        }

        protected List<string> GetSelectedMacList()
        {
            // 設定済みのMACアドレスのリスト
            return MacList;
        }

        //電源管理情報フォームロード
        private void FormCommonSet_Shown(object sender, System.EventArgs e)
        {
            FormCommonSetBCP2Tab_Shown(sender, e);

            // The terminal list is built here and not in Notify because filtering changes form
            // controls and the password.
            setTermList();

            // UpdateMacList becomes the same list object as MacList. While that holds, the Clear
            // calls in SetMode and FormClosing also empty MacList.
            UpdateMacList = GetSelectedMacList();                                                           // プロパティで操作対象のMACアドレスを受け取る
            // Registers UpdateTerminalInfo as the callback the list control runs when a terminal
            // is picked.
            this.macListX.Notify(ObjHDPLCManager, this.macListX.Height, UpdateMacList, new hdplcmnt.MacList.DrawTerminalInfo(UpdateTerminalInfo), hdplcmnt.MacList.FILTER.NONOE, hdplcmnt.MacList.DRAWTERMINFO.CLONE);
            TermObjList = this.macListX.GetTerminalInfoList(UpdateMacList , true);                          // 事前に端末情報を取得しておく

            // The 2× clock choice starts hidden and is shown only outside the alternative mode.
            if(!ACMode){
                //クアトロ有効の場合だけ2倍を選ぶ。
                radioButtonQtrAfeClk2.Visible = true;
            }

        }

        //反映ボタンクリック
        private void btnSet_Click(object sender, System.EventArgs e)
        {
            // The mode chosen in Notify picks the path. The alternative mode runs the command
            // batch and reaches SetMode only through CallBackSysCmdlist; the normal mode saves at
            // once.
            if(ACMode){
                SetUseTableIndexAndNotchMap();
            }else{
                SetMode();
            }
            
        }

        private void SetUseTableIndexAndNotchMap()
        {
            macListX.ClearSelected();
            // Disabling the form also disables the save button until the callback or the null
            // check below enables it again.
            Enabled=false;

            if (pwd == null ){
                Enabled=true;
                return;
            }
         
            List<string> cmdlist = new List<string>();
            // The commands run in list order: unlock, table index, notch map twice, lock.
            cmdlist.Add(String.Format("uf_powerctrl unlock {0}",pwd));
            // Example: with 1/4 and channel 2 this adds "uf_powerctrlindex set 3"; with 1/2 it
            // adds "uf_powerctrlindex set 1".
            cmdlist.Add(String.Format("uf_powerctrlindex set {0}",ConvertUseTableIndex()));
            // Example: 1/2 with channel 1 reads NotchMap[1,0]; 1/1 reads NotchMap[0,0] whatever
            // the channel.
            string notch_map =ConvertTermInfoNotchMap();
            // The notch-map command is sent twice, once with a trailing 0 and once without, while
            // the device is unlocked; lock is the last command so the device does not stay
            // unlocked after the batch.
            cmdlist.Add("uf_not2to28 set " + notch_map +" 0");
            cmdlist.Add("uf_not2to28 set " + notch_map);
            cmdlist.Add("uf_powerctrl lock");
            // The command batch reports through CallBackSysCmdlist. The form stays disabled until
            // that callback answers, so the user cannot start a second batch (and it must be
            // enabled again before SetMode closes it: a disabled form does not close).
            SetSysCmdlist o = new SetSysCmdlist(ObjHDPLCManager, macListX.SortedMacList(MacList) , cmdlist, new SetSysCmdlist.ansSetSyscmdCallback(CallBackSysCmdlist));
        }

        /// <summary>
        /// The 1/2 button is tested before the 1/4 one. If neither is checked, the result is the
        /// 1/1 value.
        /// </summary>
        private int ConvertUseTableIndex(){
        
            if(this.radioButtonQtrDivNum2.Checked == true){
                return 1;
            }else if(this.radioButtonQtrDivNum3.Checked == true){
                // With 1/4 selected the index is one plus the channel number, so channel 1 gives 2
                // and channel 2 gives 3; 1/2 always gives 1 and 1/1 gives 0, whatever the channel.
                return 1+(int)this.numQtrChNum.Value;
            }else{
                return 0;
            }
        }

        /// <summary>
        /// Like ConvertUseTableIndex, falls back to the 1/1 row when neither 1/2 nor 1/4 is
        /// checked.
        /// </summary>
        protected string ConvertTermInfoNotchMap(){
            if(this.radioButtonQtrDivNum2.Checked == true){
                // The row follows the band-division choice (1/2 → row 1, 1/4 → row 2) and the
                // column is the channel number minus one, so channel 1 reads column 0. Only row 2
                // columns 0 and 1 and the first column of rows 0 and 1 hold map strings; every
                // other cell is an empty string. Changing the table shape or the channel range has
                // to keep this indexing in step.
                return NotchMap[1, (int)this.numQtrChNum.Value - 1];
            }else if(this.radioButtonQtrDivNum3.Checked == true){
                // Example: 1/4 with channel 2 reads NotchMap[2,1], one of the two filled cells in
                // that row.
                return NotchMap[2, (int)this.numQtrChNum.Value - 1];
            }else{
                return NotchMap[0, 0];
            }
        }

        /// <summary>
        /// Has the same signature as CallBackSysCmdlist, so BeginInvoke can post it again with the
        /// same list.
        /// </summary>
        protected delegate void Callback(List<string> maclist);
        protected void CallBackSysCmdlist(List<string> errmaclist)
        {
            // The callback may arrive on a worker thread, so it is re-posted to the UI thread
            // before any control is touched.
            if(InvokeRequired){
                // BeginInvoke queues the call and returns at once. The posted call runs on the UI
                // thread, where InvokeRequired is false and the code below runs.
                BeginInvoke(new Callback(CallBackSysCmdlist), new object[]{errmaclist});
                return;
            }
            // The mode settings are written only after every terminal has accepted the table-index
            // and notch-map commands.
            if(errmaclist.Count==0){
                Enabled = true;
                SetMode();
            }else{
                MessageBox.Show("モード設定に失敗したPLC端末があります。","エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only the terminals that failed stay listed, so pressing save again retries just
                // those.
                MacList = new List<string>(errmaclist);
                macListX.DrawMacList(MacList);
                Enabled = true;
            }
        }

        /// <summary>
        /// Works on UpdateMacList, not MacList. After Shown the two are one list object, but after
        /// a failed batch MacList is a new list of the failed MACs. A batch retry therefore goes to
        /// the failed terminals, and the settings that follow go to the whole UpdateMacList.
        /// </summary>
        private void SetMode()
        {
            macListX.ClearSelected();

            // モード設定
            UInt32 UpdateFlag = 0;
            UpdateFlag = 0;
            // The only flag set is UPDATE_FLG_COMMON_WOFDM, which comes from btnSetBCP2Tab_Click.
            UpdateFlag |= btnSetBCP2Tab_Click();
            HDPLCMngPLCTerminal obj = ConvertTermInfo();                                             // 共通情報内容情報の変更
            // The wait cursor is shown around the send and reset right after UpdateCommonInfo
            // returns.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The changes are built from one terminal, the one picked last, and sent to every
            // listed terminal.
            ObjHDPLCManager.UpdateCommonInfo(obj, macListX.SortedMacList(UpdateMacList), UpdateFlag, this.pBar); // コマンド送信
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            // Success is judged by the manager's count of failed MACs after the send, not by a
            // return value.
            if (ObjHDPLCManager.GetFaildMacListCount() == 0){
                MessageBox.Show("モード設定が完了しました。");
                // The restart is optional. Answering No closes the form with the settings written
                // but, as the message says, not in effect until a restart.
                if (MessageBox.Show("設定を有効にするには、再起動が必要です。\r\n再起動しますか？", "再起動の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The restart goes to the whole update list, even when only some of it was
                    // picked.
                    bool ret = ObjHDPLCManager.ResetSys(macListX.SortedMacList(UpdateMacList), this.pBar); // 再起動
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    if (ret == true){
                        MessageBox.Show("再起動が完了しました。");
                        this.Close();
                    }else{
                        MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。","エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        UpdateMacList = ObjHDPLCManager.GetFaildMacList();                          // エラーになったリストを再設定
                        macListX.DrawMacList(UpdateMacList); // グリッドリストを失敗リストで更新
                    }
                }else{
                    Close();
                }
            }else{
                MessageBox.Show("モード設定に失敗したPLC端末があります。","エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Both lists are replaced by the failed terminals, so a later save retries only
                // those.
                UpdateMacList.Clear();
                TermObjList.Clear();
                UpdateMacList = ObjHDPLCManager.GetFaildMacList();                  // エラーになったリストを再設定
                TermObjList = macListX.GetTerminalInfoList(UpdateMacList, true);    // エラー端末情報を取得しておく
                macListX.DrawMacList(UpdateMacList); // グリッドリストを失敗リストで更新
            }

            return;

        }
        /// <summary>
        /// Clearing here also empties MacList while UpdateMacList is still the same object, that
        /// is, until a failed save replaces it.
        /// </summary>
        private void FormCommonSet_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            UpdateMacList.Clear();
            TermObjList.Clear();
        }

        //--------------------------------------------
        //
        // Fileタブ
        //
        //--------------------------------------------
        //共通情報内容情報 - FileタブBCP2の内容表示
        protected void DrawTerminalInfoBCP2Tab(HDPLCMngPLCTerminal obj)
        {
            eachDrawTerminalInfoBCP2Tab(obj);
        }

        protected void eachDrawTerminalInfoBCP2Tab(HDPLCMngPLCTerminal obj)    // 共通情報内容情報 - FileタブBCP2の内容表示
        {
            // Reads the Quatro values from the terminal and passes them on as plain integers.
            eachDrawTerminalInfoBCP2TabSet(
                obj.QuatroAfeClk
                ,obj.QuatroDivNum
                ,obj.QuatroChNum
                ,obj.QuatroPlcClkSel
                ,obj.QuatroLongRangeMode
                );
        }

        /// <summary>
        /// A value outside its known codes leaves its controls as they were, showing what the
        /// previous terminal or the designer set.
        /// </summary>
        protected void eachDrawTerminalInfoBCP2TabSet(
            int    QuatroAfeClk
            ,int   QuatroDivNum
            ,int   QuatroChNum
            ,int   QuatroPlcClkSel
            ,int   QuatroLongRangeMode
            )
        {

            // quatroafeclk
            if(QuatroAfeClk == 0){
                this.radioButtonQtrAfeClk1.Checked = true;
                this.radioButtonQtrAfeClk2.Checked = false;
            }else if(QuatroAfeClk ==  1){
                this.radioButtonQtrAfeClk1.Checked = false;
                this.radioButtonQtrAfeClk2.Checked = true;
            }else if(QuatroAfeClk ==  2){
                // Clock code 2 clears both buttons, so no clock choice is shown.
                // ConvertTermInfoBCP2Tab then writes 0.
                this.radioButtonQtrAfeClk1.Checked = false;
                this.radioButtonQtrAfeClk2.Checked = false;
            }
            // quatrodivnum
            if(QuatroDivNum == 1){
                // Codes 1, 2 and 4 check the 1/1, 1/2 and 1/4 buttons. Setting Checked raises
                // CheckedChanged, which resets the channel maximum before the channel value below
                // is checked against it.
                this.radioButtonQtrDivNum1.Checked = true;
                this.radioButtonQtrDivNum2.Checked = false;
                this.radioButtonQtrDivNum3.Checked = false;
            }else if(QuatroDivNum == 2){
                this.radioButtonQtrDivNum1.Checked = false;
                this.radioButtonQtrDivNum2.Checked = true;
                this.radioButtonQtrDivNum3.Checked = false;
            }else if(QuatroDivNum == 4){
                this.radioButtonQtrDivNum1.Checked = false;
                this.radioButtonQtrDivNum2.Checked = false;
                this.radioButtonQtrDivNum3.Checked = true;
            }
            //quatroChNum
            if((decimal)QuatroChNum < this.numQtrChNum.Minimum || (decimal)QuatroChNum > this.numQtrChNum.Maximum){
                // Example: in the normal mode code 2 lowers the maximum to 2, so a stored channel
                // 3 shows this warning and the spinner keeps its value.
                MessageBox.Show(String.Format("qtrChNum is out of range(1-4).: {0}." , QuatroChNum ), "WARNING" , MessageBoxButtons.OK , MessageBoxIcon.Warning);
            }else if (QuatroChNum >= 0 && QuatroChNum <= QuatroDivNum){
                // Also requires the channel not to exceed the division count. A channel that
                // passes the bounds but fails this test leaves the spinner unchanged, with no
                // warning.
                this.numQtrChNum.Value = (decimal)QuatroChNum;
            }


            //quatroLongRangeMode
            eachDrawTerminalInfoBCP2TabSetExt(QuatroLongRangeMode);
        }

        protected void eachDrawTerminalInfoBCP2TabSetExt(int QuatroLongRangeMode)
        {
            // Codes other than 0 and 1 leave both buttons as they were.
            if (QuatroLongRangeMode == 0 || QuatroLongRangeMode == 1) {
                this.radioButtonLongrangemodeON.Checked = (QuatroLongRangeMode == 1);
                this.radioButtonLongrangemodeOFF.Checked = (!this.radioButtonLongrangemodeON.Checked);
            }
        }

        // 共通情報内容表示 - FileタブBCP2の内容取得
        protected void ConvertTermInfoBCP2Tab(HDPLCMngPLCTerminal obj)                     
        {
            // quatroafeclk
            if(this.radioButtonQtrAfeClk2.Checked == true){
                // Anything but the 2× button gives 0, so clock code 2 is not written back from
                // here.
                obj.QuatroAfeClk = 1;
            }else{
                obj.QuatroAfeClk = 0;
            }
            
            //quatrodivnum
            if(this.radioButtonQtrDivNum2.Checked == true){
                // The buttons map back to 2, 4 or 1, and 1 is written when neither 1/2 nor 1/4 is
                // checked. The channel is then capped at the division count; for example, channel
                // 3 with 1/2 is written as 2.
                obj.QuatroDivNum = 2;
            }else if(this.radioButtonQtrDivNum3.Checked == true){
                obj.QuatroDivNum = 4;
            }else{
                obj.QuatroDivNum = 1;
            }

            //quatroChNum
            obj.QuatroChNum = (Int32)this.numQtrChNum.Value <= obj.QuatroDivNum ? (Int32)this.numQtrChNum.Value : obj.QuatroDivNum ;

            //quatroLongRangeMode
            obj.QuatroLongRangeMode = (this.radioButtonLongrangemodeON.Checked==true) ? 1 : 0;
        }

        //共通情報フォームタグBCP2ロード
        private void FormCommonSetBCP2Tab_Shown(object sender, System.EventArgs e)
        {
        }
        
        //反映ボタンクリック
        private UInt32 btnSetBCP2Tab_Click()
        {
            UInt32 UpdateFlag = 0;

            // Any flag added here is passed on to UpdateCommonInfo, because SetMode ORs this
            // result into its own zero value.
            UpdateFlag |= HDPLCTerminalInfoUpdater.UPDATE_FLG_COMMON_WOFDM;
           
            return UpdateFlag;
        }

        //変更ボタンチェンジ
        private void radioButtonQtrDivNum_CheckedChanged(object sender, EventArgs e)
        {
            int qtrdiv=1;

            // In the alternative mode the 1/4 button caps the channel at 2 and 1/2 caps it at 1,
            // matching the two filled notch-map columns in row 2 and the single one in row 1;
            // otherwise the cap equals the division count (1, 2 or 4).
            if(ACMode){
                if(this.radioButtonQtrDivNum3.Checked == true){
                    qtrdiv = 2;
                }
            } else{
                if(this.radioButtonQtrDivNum2.Checked == true){
                    qtrdiv = 2;
                }
                if(this.radioButtonQtrDivNum3.Checked == true){
                    qtrdiv = 4;
                }
            }
            // Unchecking one button and checking another each raise the event. This early exit
            // leaves the second call with nothing to do once the cap already matches.
            if(numQtrChNum.Maximum == (decimal)qtrdiv){
                return;
            }
            // The value is lowered before the maximum, because NumericUpDown rejects a Maximum
            // below the current Value by moving the Value itself; this keeps the clamp explicit.
            if (numQtrChNum.Value > qtrdiv){
                numQtrChNum.Value = qtrdiv;
            }
            numQtrChNum.Maximum = qtrdiv;
        }

        /// <summary>
        /// Disposes the designer container when there is one, then releases the form's own
        /// resources through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 2× clock button and the long-range group start hidden; 1× and OFF start checked, and
        /// the channel spinner starts at 1 within 1 to 4. No division button starts checked, so
        /// until a terminal is picked a save falls back to 1/1. The three division buttons share
        /// one CheckedChanged handler, and Shown and FormClosing are wired near the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel27 = new System.Windows.Forms.FlowLayoutPanel();
            this.gboxAuth_randomWaitTimeRatio = new System.Windows.Forms.GroupBox();
            this.radioButtonQtrAfeClk2 = new System.Windows.Forms.RadioButton();
            this.radioButtonQtrAfeClk1 = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel28 = new System.Windows.Forms.FlowLayoutPanel();
            this.gboxAuth_retryWaitTimeRatio = new System.Windows.Forms.GroupBox();
            this.radioButtonQtrDivNum3 = new System.Windows.Forms.RadioButton();
            this.radioButtonQtrDivNum2 = new System.Windows.Forms.RadioButton();
            this.radioButtonQtrDivNum1 = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel29 = new System.Windows.Forms.FlowLayoutPanel();
            this.gboxAuth_waitTimeSlotWidth = new System.Windows.Forms.GroupBox();
            this.numQtrChNum = new System.Windows.Forms.NumericUpDown();
            this.gboxAuth_Timeout = new System.Windows.Forms.GroupBox();
            this.radioButtonLongrangemodeON = new System.Windows.Forms.RadioButton();
            this.radioButtonLongrangemodeOFF = new System.Windows.Forms.RadioButton();
            this.btnSet = new System.Windows.Forms.Button();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.macListX = new MacList();
            System.Windows.Forms.Label label43 = new System.Windows.Forms.Label();
            this.flowLayoutPanel27.SuspendLayout();
            this.gboxAuth_randomWaitTimeRatio.SuspendLayout();
            this.flowLayoutPanel28.SuspendLayout();
            this.gboxAuth_retryWaitTimeRatio.SuspendLayout();
            this.flowLayoutPanel29.SuspendLayout();
            this.gboxAuth_waitTimeSlotWidth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numQtrChNum)).BeginInit();
            this.gboxAuth_Timeout.SuspendLayout();
            this.SuspendLayout();
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Location = new System.Drawing.Point(104, 19);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(95, 12);
            label43.TabIndex = 3;
            label43.Text = "(1～バンド分割数)";
            // 
            // flowLayoutPanel27
            // 
            this.flowLayoutPanel27.Controls.Add(this.gboxAuth_randomWaitTimeRatio);
            this.flowLayoutPanel27.Location = new System.Drawing.Point(12, 12);
            this.flowLayoutPanel27.Name = "flowLayoutPanel27";
            this.flowLayoutPanel27.Size = new System.Drawing.Size(353, 52);
            this.flowLayoutPanel27.TabIndex = 3;
            // 
            // gboxAuth_randomWaitTimeRatio
            // 
            this.gboxAuth_randomWaitTimeRatio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gboxAuth_randomWaitTimeRatio.Controls.Add(this.radioButtonQtrAfeClk2);
            this.gboxAuth_randomWaitTimeRatio.Controls.Add(this.radioButtonQtrAfeClk1);
            this.gboxAuth_randomWaitTimeRatio.Location = new System.Drawing.Point(3, 3);
            this.gboxAuth_randomWaitTimeRatio.Name = "gboxAuth_randomWaitTimeRatio";
            this.gboxAuth_randomWaitTimeRatio.Size = new System.Drawing.Size(331, 42);
            this.gboxAuth_randomWaitTimeRatio.TabIndex = 96;
            this.gboxAuth_randomWaitTimeRatio.TabStop = false;
            this.gboxAuth_randomWaitTimeRatio.Text = "クアトロ AFE クロック情報";
            // 
            // radioButtonQtrAfeClk2
            // 
            this.radioButtonQtrAfeClk2.AutoSize = true;
            this.radioButtonQtrAfeClk2.Location = new System.Drawing.Point(138, 19);
            this.radioButtonQtrAfeClk2.Name = "radioButtonQtrAfeClk2";
            this.radioButtonQtrAfeClk2.Size = new System.Drawing.Size(41, 16);
            this.radioButtonQtrAfeClk2.TabIndex = 1;
            this.radioButtonQtrAfeClk2.Text = "2倍";
            this.radioButtonQtrAfeClk2.UseVisualStyleBackColor = true;
            this.radioButtonQtrAfeClk2.Visible = false;
            // 
            // radioButtonQtrAfeClk1
            // 
            this.radioButtonQtrAfeClk1.AutoSize = true;
            this.radioButtonQtrAfeClk1.Checked = true;
            this.radioButtonQtrAfeClk1.Location = new System.Drawing.Point(22, 19);
            this.radioButtonQtrAfeClk1.Name = "radioButtonQtrAfeClk1";
            this.radioButtonQtrAfeClk1.Size = new System.Drawing.Size(41, 16);
            this.radioButtonQtrAfeClk1.TabIndex = 0;
            this.radioButtonQtrAfeClk1.TabStop = true;
            this.radioButtonQtrAfeClk1.Text = "1倍";
            this.radioButtonQtrAfeClk1.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel28
            // 
            this.flowLayoutPanel28.Controls.Add(this.gboxAuth_retryWaitTimeRatio);
            this.flowLayoutPanel28.Location = new System.Drawing.Point(12, 70);
            this.flowLayoutPanel28.Name = "flowLayoutPanel28";
            this.flowLayoutPanel28.Size = new System.Drawing.Size(353, 52);
            this.flowLayoutPanel28.TabIndex = 4;
            // 
            // gboxAuth_retryWaitTimeRatio
            // 
            this.gboxAuth_retryWaitTimeRatio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gboxAuth_retryWaitTimeRatio.Controls.Add(this.radioButtonQtrDivNum3);
            this.gboxAuth_retryWaitTimeRatio.Controls.Add(this.radioButtonQtrDivNum2);
            this.gboxAuth_retryWaitTimeRatio.Controls.Add(this.radioButtonQtrDivNum1);
            this.gboxAuth_retryWaitTimeRatio.Location = new System.Drawing.Point(3, 3);
            this.gboxAuth_retryWaitTimeRatio.Name = "gboxAuth_retryWaitTimeRatio";
            this.gboxAuth_retryWaitTimeRatio.Size = new System.Drawing.Size(331, 42);
            this.gboxAuth_retryWaitTimeRatio.TabIndex = 98;
            this.gboxAuth_retryWaitTimeRatio.TabStop = false;
            this.gboxAuth_retryWaitTimeRatio.Text = "バンド分割数";
            // 
            // radioButtonQtrDivNum3
            // 
            this.radioButtonQtrDivNum3.AutoSize = true;
            this.radioButtonQtrDivNum3.Location = new System.Drawing.Point(245, 18);
            this.radioButtonQtrDivNum3.Name = "radioButtonQtrDivNum3";
            this.radioButtonQtrDivNum3.Size = new System.Drawing.Size(41, 16);
            this.radioButtonQtrDivNum3.TabIndex = 5;
            this.radioButtonQtrDivNum3.Text = "1/4";
            this.radioButtonQtrDivNum3.UseVisualStyleBackColor = true;
            this.radioButtonQtrDivNum3.CheckedChanged += new System.EventHandler(this.radioButtonQtrDivNum_CheckedChanged);
            // 
            // radioButtonQtrDivNum2
            // 
            this.radioButtonQtrDivNum2.AutoSize = true;
            this.radioButtonQtrDivNum2.Location = new System.Drawing.Point(138, 18);
            this.radioButtonQtrDivNum2.Name = "radioButtonQtrDivNum2";
            this.radioButtonQtrDivNum2.Size = new System.Drawing.Size(41, 16);
            this.radioButtonQtrDivNum2.TabIndex = 4;
            this.radioButtonQtrDivNum2.Text = "1/2";
            this.radioButtonQtrDivNum2.UseVisualStyleBackColor = true;
            this.radioButtonQtrDivNum2.CheckedChanged += new System.EventHandler(this.radioButtonQtrDivNum_CheckedChanged);
            // 
            // radioButtonQtrDivNum1
            // 
            this.radioButtonQtrDivNum1.AutoSize = true;
            this.radioButtonQtrDivNum1.Location = new System.Drawing.Point(22, 18);
            this.radioButtonQtrDivNum1.Name = "radioButtonQtrDivNum1";
            this.radioButtonQtrDivNum1.Size = new System.Drawing.Size(41, 16);
            this.radioButtonQtrDivNum1.TabIndex = 3;
            this.radioButtonQtrDivNum1.Text = "1/1";
            this.radioButtonQtrDivNum1.UseVisualStyleBackColor = true;
            this.radioButtonQtrDivNum1.CheckedChanged += new System.EventHandler(this.radioButtonQtrDivNum_CheckedChanged);
            // 
            // flowLayoutPanel29
            // 
            this.flowLayoutPanel29.Controls.Add(this.gboxAuth_waitTimeSlotWidth);
            this.flowLayoutPanel29.Location = new System.Drawing.Point(12, 128);
            this.flowLayoutPanel29.Name = "flowLayoutPanel29";
            this.flowLayoutPanel29.Size = new System.Drawing.Size(353, 52);
            this.flowLayoutPanel29.TabIndex = 5;
            // 
            // gboxAuth_waitTimeSlotWidth
            // 
            this.gboxAuth_waitTimeSlotWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gboxAuth_waitTimeSlotWidth.Controls.Add(label43);
            this.gboxAuth_waitTimeSlotWidth.Controls.Add(this.numQtrChNum);
            this.gboxAuth_waitTimeSlotWidth.Location = new System.Drawing.Point(3, 3);
            this.gboxAuth_waitTimeSlotWidth.Name = "gboxAuth_waitTimeSlotWidth";
            this.gboxAuth_waitTimeSlotWidth.Size = new System.Drawing.Size(331, 42);
            this.gboxAuth_waitTimeSlotWidth.TabIndex = 102;
            this.gboxAuth_waitTimeSlotWidth.TabStop = false;
            this.gboxAuth_waitTimeSlotWidth.Text = "チャンネル番号";
            // 
            // numQtrChNum
            // 
            this.numQtrChNum.Location = new System.Drawing.Point(22, 17);
            this.numQtrChNum.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            this.numQtrChNum.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numQtrChNum.Name = "numQtrChNum";
            this.numQtrChNum.Size = new System.Drawing.Size(56, 19);
            this.numQtrChNum.TabIndex = 0;
            this.numQtrChNum.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // gboxAuth_Timeout
            // 
            this.gboxAuth_Timeout.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gboxAuth_Timeout.Controls.Add(this.radioButtonLongrangemodeON);
            this.gboxAuth_Timeout.Controls.Add(this.radioButtonLongrangemodeOFF);
            this.gboxAuth_Timeout.Location = new System.Drawing.Point(15, 186);
            this.gboxAuth_Timeout.Name = "gboxAuth_Timeout";
            this.gboxAuth_Timeout.Size = new System.Drawing.Size(331, 42);
            this.gboxAuth_Timeout.TabIndex = 122;
            this.gboxAuth_Timeout.TabStop = false;
            this.gboxAuth_Timeout.Text = "長距離モード";
            this.gboxAuth_Timeout.Visible = false;
            // 
            // radioButtonLongrangemodeON
            // 
            this.radioButtonLongrangemodeON.AutoSize = true;
            this.radioButtonLongrangemodeON.Location = new System.Drawing.Point(138, 18);
            this.radioButtonLongrangemodeON.Name = "radioButtonLongrangemodeON";
            this.radioButtonLongrangemodeON.Size = new System.Drawing.Size(39, 16);
            this.radioButtonLongrangemodeON.TabIndex = 4;
            this.radioButtonLongrangemodeON.Text = "ON";
            this.radioButtonLongrangemodeON.UseVisualStyleBackColor = true;
            // 
            // radioButtonLongrangemodeOFF
            // 
            this.radioButtonLongrangemodeOFF.AutoSize = true;
            this.radioButtonLongrangemodeOFF.Checked = true;
            this.radioButtonLongrangemodeOFF.Location = new System.Drawing.Point(22, 19);
            this.radioButtonLongrangemodeOFF.Name = "radioButtonLongrangemodeOFF";
            this.radioButtonLongrangemodeOFF.Size = new System.Drawing.Size(45, 16);
            this.radioButtonLongrangemodeOFF.TabIndex = 3;
            this.radioButtonLongrangemodeOFF.TabStop = true;
            this.radioButtonLongrangemodeOFF.Text = "OFF";
            this.radioButtonLongrangemodeOFF.UseVisualStyleBackColor = true;
            // 
            // btnSet
            // 
            this.btnSet.BackColor = System.Drawing.SystemColors.Control;
            this.btnSet.Location = new System.Drawing.Point(271, 245);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(75, 23);
            this.btnSet.TabIndex = 124;
            this.btnSet.Text = "保存";
            this.btnSet.UseVisualStyleBackColor = false;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(12, 256);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(246, 12);
            this.pBar.TabIndex = 125;
            // 
            // macListX
            // 
            this.macListX.Location = new System.Drawing.Point(368, 9);
            this.macListX.Margin = new System.Windows.Forms.Padding(0);
            this.macListX.Name = "macListX";
            this.macListX.SelectedItem = null;
            this.macListX.selectIndex = -1;
            this.macListX.Size = new System.Drawing.Size(166, 259);
            this.macListX.TabIndex = 123;
            // 
            // FormModeSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 280);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.macListX);
            this.Controls.Add(this.gboxAuth_Timeout);
            this.Controls.Add(this.flowLayoutPanel27);
            this.Controls.Add(this.flowLayoutPanel28);
            this.Controls.Add(this.flowLayoutPanel29);
            this.Name = "FormModeSetting";
            this.Text = "モード設定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCommonSet_FormClosing);
            this.Shown += new System.EventHandler(this.FormCommonSet_Shown);
            this.flowLayoutPanel27.ResumeLayout(false);
            this.gboxAuth_randomWaitTimeRatio.ResumeLayout(false);
            this.gboxAuth_randomWaitTimeRatio.PerformLayout();
            this.flowLayoutPanel28.ResumeLayout(false);
            this.gboxAuth_retryWaitTimeRatio.ResumeLayout(false);
            this.gboxAuth_retryWaitTimeRatio.PerformLayout();
            this.flowLayoutPanel29.ResumeLayout(false);
            this.gboxAuth_waitTimeSlotWidth.ResumeLayout(false);
            this.gboxAuth_waitTimeSlotWidth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numQtrChNum)).EndInit();
            this.gboxAuth_Timeout.ResumeLayout(false);
            this.gboxAuth_Timeout.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
