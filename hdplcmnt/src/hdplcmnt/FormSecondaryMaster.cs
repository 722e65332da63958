/*
 * A dialog that reads and writes one terminal parameter, block 01a2, on HD-PLC terminals by
 * sending text system commands through HDPLCManager. It also defines a button cell that can paint
 * itself disabled. Notify stores the manager and candidate MACs. On Shown the candidates are
 * filtered and split into two password groups, and the result is handed to macListX. Selecting a
 * terminal runs an unlock, read, lock chain, with each request sent from the previous one's
 * callback. Saving writes the Alrelia group, then the default group, then reports failures and
 * offers a reboot.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using HDPLC_MANAGER;
using System.Collections.Generic;

namespace hdplcmnt
{
	/// <summary>
	/// セカンダリマスタ設定画面です。
	/// </summary>
	public class FormSecondaryMaster : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        protected DrawGridView ObjDrawGridView;
		protected HDPLCManager ObjHDPLCManager;

        /// <summary>
        /// MACs of terminals whose IsAlreliaPassword is true; filled by SortMaclist, written on
        /// save, and replaced by the failed MACs after a write.
        /// </summary>
        protected List<string> MaclistACAlrelia = new List<string>();
        protected List<string> MaclistACDefault = new List<string>();
        /// <summary>
        /// Snapshot of every target MAC taken on Shown, so a reboot still covers all targets after
        /// MacList has been cleared for the failure display.
        /// </summary>
        protected List<string> MaclistReboot;

        /// <summary>
        /// MacListTmp holds the unfiltered candidates from Notify; MacList holds the filtered
        /// targets and, after saving, the failed MACs.
        /// </summary>
        protected List<string> MacListTmp;
        protected List<string> MacList;
        protected List<string> SelectedMac;

        private MacList macListX;
        private System.Windows.Forms.Button btnSet;
		private System.Windows.Forms.RadioButton rBtnDisable;
		private System.Windows.Forms.RadioButton rBtnEnable;
		private System.Windows.Forms.ProgressBar pBar;

        /// <summary>
        /// Password placed in the unlock and lock commands for the selected terminal;
        /// UpdateTerminalInfo picks it from the terminal's password type.
        /// </summary>
        private string SelectedMacPassword = "<DEFAULT_ADMIN_PASSWORD>";

		public FormSecondaryMaster()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

        /// <summary>
        /// デリゲートの定義
        /// </summary>
        protected delegate void Callback(List<string> maclist);
        /// <summary>
        /// Matches the manager's response callback signature so a response can be re-posted onto
        /// the UI thread with BeginInvoke.
        /// </summary>
        protected delegate void DelegateCallback(AbstractEventArgs e);

		/////////////////////////////////////////////////////////////////////////////////////
		//! \brief   通知
		//! \param   managerobj   管理オブジェクト
        //! \param   gridobj      表示格子オブジェクト
        //! \param   maclist      選択した端末リスト
		//! \retval  なし
		/////////////////////////////////////////////////////////////////////////////////////
        public void Notify(HDPLCManager managerobj, DrawGridView gridobj, List<string> maclist)
		{
			// パラメータ保存
			ObjHDPLCManager = managerobj;
            // Must run before the form is shown, because the Shown handler reads MacListTmp and
            // ObjHDPLCManager.
            ObjDrawGridView = gridobj;
            MacListTmp = maclist;
        }

        /// <summary>
        /// Order matters: setTermList builds MacList, SortMaclist splits it, the reboot snapshot is
        /// copied, and only then is macListX given the list and UpdateTerminalInfo as its selection
        /// callback. InitializeComponent leaves the form disabled; in this code Enabled becomes
        /// true only at the end of a command chain.
        /// </summary>
        private void FormSecondaryMaster_Shown(object sender, EventArgs e)
		{
			setTermList();
            SortMaclist(MacList);

            MaclistReboot = new List<string>();
            MaclistReboot.AddRange(MacList);

            macListX.Notify(ObjHDPLCManager, macListX.Height, MacList, UpdateTerminalInfo, 
                hdplcmnt.MacList.FILTER.NONOE, hdplcmnt.MacList.DRAWTERMINFO.CLONE);
		}

		//! 対象端末のMACアドレスのみをMacListにセット
		protected void setTermList()
		{
			HDPLCMngPLCTerminal term;

			// A fresh list on every call; for candidates A, B, C where B is not BCP2, MacList
			// becomes A, C.
			MacList = new List<string>();

			// 対象端末判定
			foreach (string mac in MacListTmp)
			{
				term = ObjHDPLCManager.GetTerminalInfo(mac);

                // Terminals the manager doesn't know (null), non-BCP2 terminals and those with
                // MultihopFunction 0 are all dropped.
                if (term != null && term.IsBCP2() && term.MultihopFunction != 0)
				{
					MacList.Add(mac);
				}
			}
		}

        private void SortMaclist(List<string> maclist)
        {
            // Cleared first so repeated calls don't duplicate entries; a MAC whose terminal lookup
            // returns null ends up in neither group.
            MaclistACAlrelia.Clear();
            MaclistACDefault.Clear();

            HDPLCMngPLCTerminal term;
            foreach (string mac in maclist)
            {
                term = ObjHDPLCManager.GetTerminalInfo(mac);
                if (term != null)
                {
                    if (term.IsAlreliaPassword())
                    {
                        MaclistACAlrelia.Add(mac);
                    }
                    else
                    {
                        MaclistACDefault.Add(mac);
                    }
                }
        	}
        }

        //! マクリスト選択時
        protected void UpdateTerminalInfo(HDPLCMngPLCTerminal term)
        {
            // The form stays disabled until the lock callback or a failed unlock re-enables it,
            // which blocks a second selection while the chain runs.
            Enabled = false;
            SelectedMac = new List<string>();
            // Only the selected MAC is targeted by the unlock, read and lock requests.
            SelectedMac.Add(macListX.GetSelectStrig());

            if (term.IsAlreliaPassword())
            {
                SelectedMacPassword = "<ALT_ADMIN_PASSWORD>";
            }
            else
            {
                SelectedMacPassword = "<DEFAULT_ADMIN_PASSWORD>";
            }

            SendSysCmdGet_CommandUnlock();
        }

        /// <summary>
        /// 管理コマンドの送信(ux_cmdlvl このpasswordで1秒間、管理者権限に変更する。)
        /// </summary>
        protected void SendSysCmdGet_CommandUnlock()
        {
            HDPLC_MANAGER.ReqSysCmdEvent req_event = new HDPLC_MANAGER.ReqSysCmdEvent();
            req_event.MacList = SelectedMac;
			// Level 3 is the unlocked level for reading; SendSysCmdGet_CommandLock later returns
			// it to level 1.
			req_event.Text = string.Format("ux_cmdlvl chg {0} 3", SelectedMacPassword);
            req_event.ExtendTimeout = 1;
            req_event.CallBack = new AbstractEventArgs.DelegateCallback(CallBackSysCmdGet_CommandUnlock);
            ObjHDPLCManager.Request(req_event);

        }

        /// <summary>
        /// 管理コマンドの応答通知
        /// </summary>
        /// <param name="ev"></param>
        protected void CallBackSysCmdGet_CommandUnlock(AbstractEventArgs ev)
        {
            // Responses may arrive on another thread; the callback re-posts itself to the UI
            // thread and returns, so controls are touched only there.
            if (this.InvokeRequired)
            {
                BeginInvoke(new DelegateCallback(this.CallBackSysCmdGet_CommandUnlock), new object[] { ev });
                return;
            }

            HDPLC_MANAGER.AnsSysCmdEvent ret_event = (HDPLC_MANAGER.AnsSysCmdEvent)ev;

            // Unlock counts as done only when the first response line equals "OK!" followed by a
            // NUL character; otherwise the read and lock are skipped and the form is simply
            // re-enabled.
            if (ret_event.TextList[0].Equals("OK!" + '\x000'))
            {
                SendSysCmdGet();
            }
            else
            {
                Enabled = true;
            }
        }

        //! 管理コマンドの送信
        protected void SendSysCmdGet()
        {
            HDPLC_MANAGER.ReqSysCmdEvent req_event = new HDPLC_MANAGER.ReqSysCmdEvent();
            req_event.MacList = SelectedMac;
            req_event.Text = "ud_sparam get b 01a2";
            req_event.ExtendTimeout = 1;
            req_event.CallBack = new AbstractEventArgs.DelegateCallback(CallBackSysCmdGet);
            ObjHDPLCManager.Request(req_event);
        }

        //! 管理コマンドの応答通知
        protected void CallBackSysCmdGet(AbstractEventArgs ev)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new DelegateCallback(this.CallBackSysCmdGet), new object[] { ev });
                return;
            }

            HDPLC_MANAGER.AnsSysCmdEvent ret_event = (HDPLC_MANAGER.AnsSysCmdEvent)ev;

            // iList[0] is the value read back; 0 selects Enable, 255 selects Disable, and any
            // other value leaves both radio buttons unchanged.
            List<int> iList = SetSysCmdlist.AnsSysCmdValue(ret_event, 2, ':');

            if (iList[0] == 0)
            {
                rBtnEnable.Checked = true;
                rBtnDisable.Checked = false;
            }
            else if (iList[0] == 255)
            {
                rBtnEnable.Checked = false;
                rBtnDisable.Checked = true;
            }

            // The lock is sent whatever value was read, so the terminal returns to level 1 after
            // every successful unlock.
            SendSysCmdGet_CommandLock();
        }

        protected void SendSysCmdGet_CommandLock()
        {
            HDPLC_MANAGER.ReqSysCmdEvent req_event = new HDPLC_MANAGER.ReqSysCmdEvent();
            req_event.MacList = SelectedMac;
			req_event.Text = string.Format("ux_cmdlvl chg {0} 1", SelectedMacPassword);
            req_event.ExtendTimeout = 1;
            req_event.CallBack = new AbstractEventArgs.DelegateCallback(CallBackSysCmdGet_CommandLock);
            ObjHDPLCManager.Request(req_event);
        }
        
        protected void CallBackSysCmdGet_CommandLock(AbstractEventArgs ev)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new DelegateCallback(this.CallBackSysCmdGet_CommandLock), new object[] { ev });
                return;
            }

            // End of the selection chain; the form becomes usable again.
            Enabled = true;
        }

        /// <summary>
        /// 管理コマンドの送信
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            Enabled = false;
            // Alrelia terminals are written first; their callback then starts the default group.
            // If both lists are empty, nothing is sent and the form stays disabled.
            if (MaclistACAlrelia.Count > 0)
            {
                SendSysCmdSetPassAlrelia();
            }
            else if (MaclistACDefault.Count > 0)
            {
                // The display is emptied before writing, so afterwards it holds only the failed
                // MACs drawn by the callback, which SysCmdSet_End counts.
                MacList.Clear();
                macListX.DrawMacList(MacList);
                SendSysCmdSetPassDefault();
            }            
        }

        protected void SendSysCmdSetPassAlrelia()
        {
			// 専用パスワードを使用する子機
			List<string> cmdlist = new List<string>();
            // Each group gets three commands in order: unlock with the group's password, set 01a2
            // to 00 for Enable or ff for Disable (the 0 and 255 read back), then lock.
            cmdlist.Add(string.Format("ux_cmdlvl chg {0} 3", "<ALT_ADMIN_PASSWORD>"));
            if (rBtnEnable.Checked)
            {
                cmdlist.Add("ud_sparam set b 01a2 1 00");
            }
            else
            {
                cmdlist.Add("ud_sparam set b 01a2 1 ff");
            }
            cmdlist.Add(string.Format("ux_cmdlvl chg {0} 1", "<ALT_ADMIN_PASSWORD>"));

            // The callback passed here receives the MACs of this group that failed.
            SetSysCmdlist ssc = new SetSysCmdlist(ObjHDPLCManager, MaclistACAlrelia, cmdlist, new SetSysCmdlist.ansSetSyscmdCallback(this.CallBackSysCmdSetPassAlrelia));
		}

        /// <summary>
        /// 専用パスワードの端末の設定終了時
        /// </summary>
        /// <param name="errmaclist"></param>
        protected void CallBackSysCmdSetPassAlrelia(List<string> errmaclist)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Callback(this.CallBackSysCmdSetPassAlrelia), new object[] { errmaclist });
                return;
            }

            // The display is cleared so it then lists only this group's failures.
            MacList.Clear();
            macListX.DrawMacList(MacList);

            if (errmaclist.Count > 0)
            {
                // The Alrelia list is replaced by its failures only, so a later save retries just
                // those terminals.
                MaclistACAlrelia.Clear();
                MaclistACAlrelia.AddRange(errmaclist);

                MacList.AddRange(errmaclist);
                macListX.DrawMacList(errmaclist);
            }

            // The default-password group is written only after the Alrelia group has finished, so
            // the two batches never run at the same time.
            if (MaclistACDefault.Count > 0)
            {
                SendSysCmdSetPassDefault();
            }
            else
            {
                SysCmdSet_End();
            }
		}

        /// <summary>
        /// Same three-command sequence as the Alrelia group, but with the default password and
        /// MaclistACDefault as targets.
        /// </summary>
        protected void SendSysCmdSetPassDefault()
        {
            List<string> cmdlist = new List<string>();
            cmdlist.Add(string.Format("ux_cmdlvl chg {0} 3", "<DEFAULT_ADMIN_PASSWORD>"));
            if (rBtnEnable.Checked)
            {
                cmdlist.Add("ud_sparam set b 01a2 1 00");
            }
            else
            {
                cmdlist.Add("ud_sparam set b 01a2 1 ff");
            }
            cmdlist.Add(string.Format("ux_cmdlvl chg {0} 1", "<DEFAULT_ADMIN_PASSWORD>"));

			SetSysCmdlist ssc = new SetSysCmdlist(ObjHDPLCManager, MaclistACDefault, cmdlist, new SetSysCmdlist.ansSetSyscmdCallback(this.CallBackSysCmdSetPassDefault));
        }

        /// <summary>
        /// パスワードがデフォルトの設定終了時
        /// </summary>
        /// <param name="errmaclist"></param>
        protected void CallBackSysCmdSetPassDefault(List<string> errmaclist)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Callback(this.CallBackSysCmdSetPassDefault), new object[] { errmaclist });
                return;
            }

            // Only failed default-group MACs are kept, so a retry targets just those.
            if (errmaclist.Count > 0)
            {
                MaclistACDefault.Clear();
                MaclistACDefault.AddRange(errmaclist);

                macListX.DrawMacList(errmaclist);
            }

            SysCmdSet_End();
        }

        private void SysCmdSet_End()
        {
            // Success is judged by macListX being empty, i.e. no failed MACs were drawn by either
            // callback.
            if (macListX.GetMaclist().Count > 0)
            {
                MessageBox.Show("セカンダリマスタ設定に失敗したPLC端末があります。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("セカンダリマスタ設定が完了しました。");

				// Reboot is offered only after full success and runs only on Yes; it targets the
				// sorted snapshot of all targets, with pBar passed to ResetSys.
				if (MessageBox.Show("設定を有効にするには、再起動が必要です。\r\n再起動しますか？", "再起動の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					//再起動
					bool ret = ObjHDPLCManager.ResetSys(macListX.SortedMacList(MaclistReboot), pBar);
					// Restores the normal cursor once ResetSys has returned.
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					if (ret)
					{
						MessageBox.Show("再起動が完了しました。");
					}
					else
					{
						string msgErrorTmp = "再起動に失敗したPLINEがあります。\r\nご確認下さい。";
						// On failure the snapshot is replaced by the manager's failed MACs, each
						// appended to the message followed by a newline.
						MaclistReboot = ObjHDPLCManager.GetFaildMacList();
						foreach (string s in MaclistReboot)
						{
							msgErrorTmp = msgErrorTmp + s + "\n";
						}
						MessageBox.Show(msgErrorTmp, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
            }
            
			Enabled = true;    // 無効のままのフォームは閉じない(Mono)
			Close();
        }

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; the base class always
			// runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            macListX = new MacList();
            this.btnSet = new System.Windows.Forms.Button();
            this.rBtnDisable = new System.Windows.Forms.RadioButton();
            this.rBtnEnable = new System.Windows.Forms.RadioButton();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // macListX
            //             
            this.macListX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.macListX.Location = new System.Drawing.Point(248, 9);
            this.macListX.Margin = new System.Windows.Forms.Padding(0);
            this.macListX.Name = "macListX";
            this.macListX.SelectedItem = null;
            this.macListX.selectIndex = -1;
            this.macListX.Size = new System.Drawing.Size(166, 127);
            this.macListX.TabIndex = 124;
            // 
            // btnSet
            // 
            this.btnSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSet.BackColor = System.Drawing.SystemColors.Control;
            this.btnSet.Location = new System.Drawing.Point(170, 92);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(75, 23);
            this.btnSet.TabIndex = 125;
            this.btnSet.Text = "保存";
            this.btnSet.UseVisualStyleBackColor = false;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // rBtnDisable
            // 
            this.rBtnDisable.AutoSize = true;
            this.rBtnDisable.Location = new System.Drawing.Point(125, 46);
            this.rBtnDisable.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnDisable.Name = "rBtnDisable";
            this.rBtnDisable.Size = new System.Drawing.Size(47, 16);
            this.rBtnDisable.TabIndex = 127;
            this.rBtnDisable.TabStop = true;
            this.rBtnDisable.Text = "無効";
            this.rBtnDisable.UseVisualStyleBackColor = true;
            // 
            // rBtnEnable
            // 
            this.rBtnEnable.AutoSize = true;
            this.rBtnEnable.Location = new System.Drawing.Point(49, 46);
            this.rBtnEnable.Margin = new System.Windows.Forms.Padding(2);
            this.rBtnEnable.Name = "rBtnEnable";
            this.rBtnEnable.Size = new System.Drawing.Size(47, 16);
            this.rBtnEnable.TabIndex = 126;
            this.rBtnEnable.TabStop = true;
            this.rBtnEnable.Text = "有効";
            this.rBtnEnable.UseVisualStyleBackColor = true;
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(12, 121);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(233, 12);
            this.pBar.TabIndex = 128;
            // 
            // FormSecondaryMaster
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(423, 145);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.rBtnDisable);
            this.Controls.Add(this.rBtnEnable);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.macListX);
            this.Enabled = false;
            this.Name = "FormSecondaryMaster";
            this.Text = "セカンダリマスタ設定";
            this.Shown += new System.EventHandler(this.FormSecondaryMaster_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
            
		}
		#endregion
	}

	/// <summary>
	/// 外観を変化させた DataGridViewButtonCell を表す。
	/// </summary>
	public class DataGridViewButtonCellDisable : DataGridViewButtonCell
	{
		/// <summary>
		/// 有効かどうかを保存する変数。
		/// </summary>
		private bool EnbValue;
		/// <summary>
		/// 有効かどうかを決めるプロパティ。
		/// </summary>
		public bool Enabled
		{
			get {
				// Backed by EnbValue, which the constructor sets to true, so cells start
				// clickable-looking.
				return EnbValue;
			}
			set {
				EnbValue = value;
			}
		}

		public override object Clone()
		{
			DataGridViewButtonCellDisable cell;
			cell = (DataGridViewButtonCellDisable)base.Clone();
			// Enabled is copied explicitly so cloned cells, such as copies of a column template,
			// keep the flag.
			cell.Enabled = Enabled;

			return cell;
		}

		public DataGridViewButtonCellDisable() : base()
		{
			EnbValue = true;
		}

		protected override void Paint (System.Drawing.Graphics grap, System.Drawing.Rectangle clip_bounds, System.Drawing.Rectangle cell_bounds, int row, DataGridViewElementStates element_state, object value, object format_value, string error_text, DataGridViewCellStyle cell_style, DataGridViewAdvancedBorderStyle adv_border_style, DataGridViewPaintParts paint_parts)
		{
			// When disabled, the cell paints itself: background and border only if paint_parts
			// asks for them, then a disabled push button and gray text. When enabled it defers
			// entirely to the base painting.
			if (EnbValue == false)
			{
				// クリックされない
				if ( (paint_parts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background ) {
					System.Drawing.SolidBrush cellBackground;
					cellBackground = new System.Drawing.SolidBrush ( cell_style.BackColor );
					grap.FillRectangle ( cellBackground,cell_bounds );
					// The brush is disposed right after the fill because one is created on every
					// paint.
					cellBackground.Dispose();
				}
					
				if ( (paint_parts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border ) { 
					PaintBorder ( grap,clip_bounds,cell_bounds,cell_style,adv_border_style );                
				}

				System.Drawing.Rectangle buttonArea;
				System.Drawing.Rectangle buttonAdjustment;

				buttonArea = cell_bounds;
				// The button is inset by the border widths; for bounds X=10, Y=5, W=100, H=20 and
				// widths (1,1,1,1) the button area becomes X=11, Y=6, W=99, H=19.
				buttonAdjustment = this.BorderWidths( adv_border_style );
				buttonArea.X += buttonAdjustment.X;
				buttonArea.Y += buttonAdjustment.Y;
				buttonArea.Height -= buttonAdjustment.Height;
				buttonArea.Width -= buttonAdjustment.Width;
				ButtonRenderer.DrawButton(grap, buttonArea, System.Windows.Forms.VisualStyles.PushButtonState.Disabled);

				// Text is drawn only for a string FormattedValue; other values leave a blank
				// disabled button.
				if ( this.FormattedValue is string ) {
					TextRenderer.DrawText(grap, (string)this.FormattedValue, this.DataGridView.Font, 
						buttonArea, System.Drawing.SystemColors.GrayText);
				}
			}
			else
			{
				// クリックできる
				base.Paint(grap,clip_bounds,cell_bounds,row,element_state,value,format_value,error_text,cell_style,adv_border_style,paint_parts);
			}
		}
	}
}
