/*
 * Backs up and restores the settings of networked modem devices through per-device text files.
 * When the form is shown, ShowMacList reads each listed MAC's terminal info from the HDPLC
 * manager, keeps the modem-type devices, and caches their settings as strings in RcvDataList.
 * Export writes one file per cached device, 22 lines in a fixed order. Import reads one such file
 * into FileData by the same line layout and pushes it to every MAC in MacList in stages: device
 * name, then IP and mask, then serial and analysis settings, then optional route lock. Route lock
 * runs as a chain of asynchronous requests, and the last callback ends the restore.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using HDPLC_MANAGER;
using SQLITE_ACCESS;
using SQLITE_MANAGER;

namespace hdplcmnt
{
	/// <summary>
	/// 設定保存・復元フォーム
	/// </summary>
	public partial class FormImportExport : Form
	{
		/// <summary>
		/// Assigned by NotifySQLiteManager.
		/// </summary>
		protected SQLiteManager ObjSQLiteManager;

		protected HDPLCManager ObjHDPLCManager = null;

		protected List<string> MacList;

		/// <summary>
		/// NotifyHDPLCManager and NotifyMacList must be called before the form is shown, because
		/// ShowMacList runs on Shown and dereferences both ObjHDPLCManager and MacList.
		/// </summary>
		public void NotifySQLiteManager(SQLiteManager obj)
		{
			this.ObjSQLiteManager = obj;
		}

		public void NotifyHDPLCManager(HDPLCManager obj)
		{
			this.ObjHDPLCManager = obj;
		}

		/// <summary>
		/// The list is stored by reference, and restore steps iterate it directly. After a failed
		/// reboot the form replaces it with the manager's failed-MAC list.
		/// </summary>
		public void NotifyMacList(List<string> maclist)
		{
			this.MacList = maclist;
		}

		/// <summary>
		/// マスタMAC一覧
		/// </summary>
		protected ArrayList MacListMaster = new ArrayList();
		/// <summary>
		/// ターミナルMAC一覧
		/// </summary>
		protected ArrayList MacListTerminal = new ArrayList();
		/// <summary>
		/// ターミナルMAC一覧
		/// </summary>
		protected ArrayList MacListTerminal1045b = new ArrayList();
		/// <summary>
		/// 旧ターミナルMAC一覧
		/// </summary>
		protected ArrayList MacListTerminalOld = new ArrayList();
		/// <summary>
		/// 選択されたMACのオブジェクト格納リスト
		/// </summary>
		protected ArrayList MacObjList = new ArrayList();

		protected ArrayList RequestMACList;
		/// <summary>
		/// Reset to 0 by buttonImport_Click before the first route-lock request. Each successful
		/// callback advances it by one.
		/// </summary>
		protected int MacListTerminalCounter;	// 優先経路設定のコールバック時インデックス（複数台分ループするため）

		/// <summary>
		/// 登録値保存用リスト
		/// </summary>
		protected ArrayList RcvDataList = new ArrayList();
		/// <summary>
		/// ファイルアクセッサー
		/// </summary>
		protected FileAccesser ObjFile;

		/// <summary>
		/// 受け取りデータ格納用クラス
		/// </summary>
		private class RcvData
		{
			/// <summary>
			/// Every setting is held as a string. Numeric terminal fields are converted with
			/// Convert.ToString, so the export file stores decimal text that the restore path
			/// parses back with Int32.TryParse.
			/// </summary>
			public string MACAddr { get; set; }
			public string DeviceName { get; set; }
			public string IPAddr { get; set; }
			public string SubnetMask { get; set; }
			public string RouteLock { get; set; }
			public string SerialBaudrate { get; set; }
			public string SerialDataBit { get; set; }
			public string SerialParity { get; set; }
			public string SerialStopBit { get; set; }
			public string ProtocolType { get; set; }
			public string ProtocolIsMaster { get; set; }
			public string ProtocolSilentTimeout { get; set; }
			public string ProtocolTerminalOffset { get; set; }
			public string ProtocolRS485Priority { get; set; }
			public string ProtocolStartDelimiter { get; set; }
			public string ProtocolEndDelimiter { get; set; }
			public string ProtocolPostMACAddr { get; set; }
			public string ProtocolEthMACAddr { get; set; }
			public string GroupID { get; set; }
			public string AddrAnalysisFlg { get; set; }
			public string AddrAnalysisSrcAddrOffset { get; set; }
			public string AddrAnalysisSrcAddrLen { get; set; }
			public string AddrAnalysisDstAddrOffset { get; set; }
		}

		/// <summary>
		/// Prefix of each exported file name. The device MAC without colons and ".ini" are
		/// appended, so "AA:BB:CC:DD:EE:FF" becomes "PLINE_SUPPORT_TOOL_CONFIG_AABBCCDDEEFF.ini".
		/// </summary>
		protected string RcvDataFileName = "PLINE_SUPPORT_TOOL_CONFIG_";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormImportExport()
		{
			// Builds the controls first, so the Shown handler and button handlers are wired before
			// any setting layout exists.
			InitializeComponent();

			ObjFile = new FileAccesser();

			// Each count is the number of file lines one setting occupies. Every setting takes one
			// line here.
			SettingDataNumDeviceName = 1;
			SettingDataNumIPAddr = 1;
			SettingDataNumSubnet = 1;
			SettingDataNumRouteLock = 1;
			SettingDataNumSerialBaudrate = 1;
			SettingDataNumSerialDataBit = 1;
			SettingDataNumSerialParity = 1;
			SettingDataNumSerialStopBit = 1;
			SettingDataNumProtocolType = 1;
			SettingDataNumProtocolIsMaster = 1;
			SettingDataNumProtocolSilentTimeout = 1;
			SettingDataNumProtocolTerminalOffset = 1;
			SettingDataNumProtocolRS485Priority = 1;
			SettingDataNumProtocolStartDelimiter = 1;
			SettingDataNumProtocolEndDelimiter = 1;
			SettingDataNumProtocolPostMACAddr = 1;
			SettingDataNumProtocolEthMACAddr = 1;
			SettingDataNumGroupID = 1;
			SettingDataNumAddrAnalysisFlg = 1;
			SettingDataNumAddrAnalysisSrcAddrOffset = 1;
			SettingDataNumAddrAnalysisSrcAddrLen = 1;
			SettingDataNumAddrAnalysisDstAddrOffset = 1;
			// With all 22 counts at 1, the total is 22. It sizes FileData and is the number of
			// lines ImportFile reads.
			SettingDataNumMax = 
				SettingDataNumDeviceName +
				SettingDataNumIPAddr +
				SettingDataNumSubnet +
				SettingDataNumRouteLock +
				SettingDataNumSerialBaudrate +
				SettingDataNumSerialDataBit +
				SettingDataNumSerialParity +
				SettingDataNumSerialStopBit +
				SettingDataNumProtocolType +
				SettingDataNumProtocolIsMaster +
				SettingDataNumProtocolSilentTimeout +
				SettingDataNumProtocolTerminalOffset +
				SettingDataNumProtocolRS485Priority +
				SettingDataNumProtocolStartDelimiter +
				SettingDataNumProtocolEndDelimiter +
				SettingDataNumProtocolPostMACAddr +
				SettingDataNumProtocolEthMACAddr +
				SettingDataNumGroupID +
				SettingDataNumAddrAnalysisFlg +
				SettingDataNumAddrAnalysisSrcAddrOffset +
				SettingDataNumAddrAnalysisSrcAddrLen +
				SettingDataNumAddrAnalysisDstAddrOffset;

			// Each index is the previous index plus the previous count, which lays the settings
			// out back to back in file order. For example, DeviceName is 0, IPAddr 1, Subnet 2,
			// RouteLock 3, and so on up to AddrAnalysisDstAddrOffset at 21. The order must match
			// the WriteLine order in ExportFile.
			SettingDataIndexDeviceName = 0;
			SettingDataIndexIPAddr = SettingDataIndexDeviceName + SettingDataNumDeviceName;
			SettingDataIndexSubnet = SettingDataIndexIPAddr + SettingDataNumIPAddr;
			SettingDataIndexRouteLock = SettingDataIndexSubnet + SettingDataNumSubnet;
			SettingDataIndexSerialBaudrate = SettingDataIndexRouteLock + SettingDataNumRouteLock;
			SettingDataIndexSerialDataBit = SettingDataIndexSerialBaudrate + SettingDataNumSerialBaudrate;
			SettingDataIndexSerialParity = SettingDataIndexSerialDataBit + SettingDataNumSerialDataBit;
			SettingDataIndexSerialStopBit = SettingDataIndexSerialParity + SettingDataNumSerialParity;
			SettingDataIndexProtocolType = SettingDataIndexSerialStopBit + SettingDataNumSerialStopBit;
			SettingDataIndexProtocolIsMaster = SettingDataIndexProtocolType + SettingDataNumProtocolType;
			SettingDataIndexProtocolSilentTimeout = SettingDataIndexProtocolIsMaster + SettingDataNumProtocolIsMaster;
			SettingDataIndexProtocolTerminalOffset = SettingDataIndexProtocolSilentTimeout + SettingDataNumProtocolSilentTimeout;
			SettingDataIndexProtocolRS485Priority = SettingDataIndexProtocolTerminalOffset + SettingDataNumProtocolTerminalOffset;
			SettingDataIndexProtocolStartDelimiter = SettingDataIndexProtocolRS485Priority + SettingDataNumProtocolRS485Priority;
			SettingDataIndexProtocolEndDelimiter = SettingDataIndexProtocolStartDelimiter + SettingDataNumProtocolStartDelimiter;
			SettingDataIndexProtocolPostMACAddr = SettingDataIndexProtocolEndDelimiter + SettingDataNumProtocolEndDelimiter;
			SettingDataIndexProtocolEthMACAddr = SettingDataIndexProtocolPostMACAddr + SettingDataNumProtocolPostMACAddr;
			SettingDataIndexGroupID = SettingDataIndexProtocolEthMACAddr + SettingDataNumProtocolEthMACAddr;
			SettingDataIndexAddrAnalysisFlg = SettingDataIndexGroupID + SettingDataNumGroupID;
			SettingDataIndexAddrAnalysisSrcAddrOffset = SettingDataIndexAddrAnalysisFlg + SettingDataNumAddrAnalysisFlg;
			SettingDataIndexAddrAnalysisSrcAddrLen = SettingDataIndexAddrAnalysisSrcAddrOffset + SettingDataNumAddrAnalysisSrcAddrOffset;
			SettingDataIndexAddrAnalysisDstAddrOffset = SettingDataIndexAddrAnalysisSrcAddrLen + SettingDataNumAddrAnalysisSrcAddrLen;
			// One slot per file line, indexed by the SettingDataIndex fields.
			FileData = new string[SettingDataNumMax];
		}

		/// <summary>
		/// Line counts per setting, fixed in the constructor.
		/// </summary>
		protected int SettingDataNumDeviceName;
		protected int SettingDataNumIPAddr;
		protected int SettingDataNumSubnet;
		protected int SettingDataNumRouteLock;
		protected int SettingDataNumSerialBaudrate;
		protected int SettingDataNumSerialDataBit;
		protected int SettingDataNumSerialParity;
		protected int SettingDataNumSerialStopBit;
		protected int SettingDataNumProtocolType;
		protected int SettingDataNumProtocolIsMaster;
		protected int SettingDataNumProtocolSilentTimeout;
		protected int SettingDataNumProtocolTerminalOffset;
		protected int SettingDataNumProtocolRS485Priority;
		protected int SettingDataNumProtocolStartDelimiter;
		protected int SettingDataNumProtocolEndDelimiter;
		protected int SettingDataNumProtocolPostMACAddr;
		protected int SettingDataNumProtocolEthMACAddr;
		protected int SettingDataNumGroupID;
		protected int SettingDataNumAddrAnalysisFlg;
		protected int SettingDataNumAddrAnalysisSrcAddrOffset;
		protected int SettingDataNumAddrAnalysisSrcAddrLen;
		protected int SettingDataNumAddrAnalysisDstAddrOffset;
		protected int SettingDataNumMax;

		/// <summary>
		/// Zero-based positions of each setting within FileData, derived from the counts above.
		/// </summary>
		protected int SettingDataIndexDeviceName;
		protected int SettingDataIndexIPAddr;
		protected int SettingDataIndexSubnet;
		protected int SettingDataIndexRouteLock;
		protected int SettingDataIndexSerialBaudrate;
		protected int SettingDataIndexSerialDataBit;
		protected int SettingDataIndexSerialParity;
		protected int SettingDataIndexSerialStopBit;
		protected int SettingDataIndexProtocolType;
		protected int SettingDataIndexProtocolIsMaster;
		protected int SettingDataIndexProtocolSilentTimeout;
		protected int SettingDataIndexProtocolTerminalOffset;
		protected int SettingDataIndexProtocolRS485Priority;
		protected int SettingDataIndexProtocolStartDelimiter;
		protected int SettingDataIndexProtocolEndDelimiter;
		protected int SettingDataIndexProtocolPostMACAddr;
		protected int SettingDataIndexProtocolEthMACAddr;
		protected int SettingDataIndexGroupID;
		protected int SettingDataIndexAddrAnalysisFlg;
		protected int SettingDataIndexAddrAnalysisSrcAddrOffset;
		protected int SettingDataIndexAddrAnalysisSrcAddrLen;
		protected int SettingDataIndexAddrAnalysisDstAddrOffset;

		/// <summary>
		/// Filled by ImportFile. It is read by every restore step in buttonImport_Click and by the
		/// route-lock callback.
		/// </summary>
		protected string[] FileData;

		/// <summary>
		/// MAC一覧を表示し、各端末の設定値を保持する
		/// </summary>
		protected void ShowMacList()
		{
			// マックリストの一覧を表示
			listBoxMaclist.Items.Clear();
			// All caches are cleared first, so calling this again after a failed reboot rebuilds
			// them from the replaced MacList rather than appending.
			MacObjList.Clear();
			RcvDataList.Clear();
			MacListMaster.Clear();
			MacListTerminal.Clear();
			MacListTerminal1045b.Clear();
			MacListTerminalOld.Clear();
			foreach (string MacStr in MacList)
			{
				// MACs whose info is missing, or whose E4Function is not the modem type, are
				// skipped entirely. They appear in no list and are not exported.
				HDPLCMngPLCTerminal TermInfo = ObjHDPLCManager.GetTerminalInfo(MacStr);
				if (TermInfo != null && TermInfo.E4Function == (int)HDPLCEnumOptionalFunctionSupported.TYPE_HD_PLC_MODEM)
				{
					listBoxMaclist.Items.Add(MacStr);
					// A copy of the terminal info is kept, so later changes to the manager's
					// object do not alter this list.
					MacObjList.Add(TermInfo.Clone());

					bool IsVer1045b = TermInfo.IsVersion1045b();	// パケット処理変更機種判定タイプ

					RcvData Data = new RcvData();

					// The MAC string is kept on the record because ExportFile builds the file name
					// from it.
					Data.MACAddr = MacStr.Clone().ToString();
					Data.DeviceName = TermInfo.MachineName;
					Data.IPAddr = TermInfo.IP;
					Data.SubnetMask = TermInfo.Mask;
					Data.RouteLock = TermInfo.LinkupperHighPriority;
					Data.SerialBaudrate = Convert.ToString(TermInfo.Baud);
					Data.SerialDataBit = Convert.ToString(TermInfo.BitLength);
					Data.SerialParity = Convert.ToString(TermInfo.Parity);
					Data.SerialStopBit = Convert.ToString(TermInfo.StopBit);
					Data.ProtocolType = Convert.ToString(TermInfo.ProtocolType);
					Data.ProtocolIsMaster = Convert.ToString(TermInfo.IsMaster);
					Data.ProtocolSilentTimeout = Convert.ToString(TermInfo.SilentTimeout);
					Data.ProtocolTerminalOffset = Convert.ToString(TermInfo.Offset);
					Data.ProtocolRS485Priority = Convert.ToString(TermInfo.RS485Priority);
					Data.ProtocolStartDelimiter = TermInfo.StartChar;
					Data.ProtocolEndDelimiter = TermInfo.StopChar;
					Data.ProtocolPostMACAddr = TermInfo.PostMacAddr;
					Data.ProtocolEthMACAddr = TermInfo.EthMacAddr;
					Data.GroupID = Convert.ToString(TermInfo.GroupID);
					Data.AddrAnalysisFlg = Convert.ToString(TermInfo.EnableAnalysis);
					Data.AddrAnalysisSrcAddrOffset = Convert.ToString(TermInfo.SrcAddrOfst);
					Data.AddrAnalysisSrcAddrLen = Convert.ToString(TermInfo.SrcAddrLen);
					Data.AddrAnalysisDstAddrOffset = Convert.ToString(TermInfo.DstAddrOfst);
					// Records are added in MacList order, one per shown device, so RcvDataList and
					// the list box line up.
					RcvDataList.Add(Data);

					// Masters go only to MacListMaster. Every other device goes to MacListTerminal
					// and also to one of two sub-lists chosen by the version check above. Only
					// MacListTerminal receives the route-lock restore.
					if (TermInfo.IsMasterMode() == true)
					{
						MacListMaster.Add(MacStr);
					}
					else
					{
						MacListTerminal.Add(MacStr);

						if (IsVer1045b == true)
						{
							MacListTerminal1045b.Add(MacStr);
						}
						else
						{
							MacListTerminalOld.Add(MacStr);
						}
					}
				}
			}
		}
		/// <summary>
		/// エクスポート
		/// </summary>
		/// <param name="folder_path"></param>
		protected void ExportFile(string folder_path)
		{
			// Writes one file per cached device into the same folder.
			for (int i = 0; i < RcvDataList.Count; i++)
			{
				RcvData data = (RcvData)RcvDataList[i];

				// ファイル名をmacで設定する
				ObjFile.SetPath(folder_path);
				// The file name is set per device, so each iteration opens a different file.
				ObjFile.SetFileName(RcvDataFileName + data.MACAddr.Replace(":", "") + ".ini");
				// If the file cannot be opened for writing, a message naming the device and path
				// is shown and the loop skips to the next device without writing.
				try
				{
					ObjFile.Open((int)FileAccesser.ACCESS_MODE.WRITE);
				}
				catch
				{
					if (MessageBox.Show("同名のファイルが使用中のため、" + data.MACAddr + "の設定値を保存できませんでした。" + ObjFile.GetFullPath()) == DialogResult.OK)
					{
						continue;
					}
				}

				// The 22 lines are written in exactly the SettingDataIndex order that the restore
				// path reads them back by position.
				ObjFile.WriteLine(data.DeviceName);
				ObjFile.WriteLine(data.IPAddr);
				ObjFile.WriteLine(data.SubnetMask);
				ObjFile.WriteLine(data.RouteLock);
				ObjFile.WriteLine(data.SerialBaudrate);
				ObjFile.WriteLine(data.SerialDataBit);
				ObjFile.WriteLine(data.SerialParity);
				ObjFile.WriteLine(data.SerialStopBit);
				ObjFile.WriteLine(data.ProtocolType);
				ObjFile.WriteLine(data.ProtocolIsMaster);
				ObjFile.WriteLine(data.ProtocolSilentTimeout);
				ObjFile.WriteLine(data.ProtocolTerminalOffset);
				ObjFile.WriteLine(data.ProtocolRS485Priority);
				ObjFile.WriteLine(data.ProtocolStartDelimiter);
				ObjFile.WriteLine(data.ProtocolEndDelimiter);
				ObjFile.WriteLine(data.ProtocolPostMACAddr);
				ObjFile.WriteLine(data.ProtocolEthMACAddr);
				ObjFile.WriteLine(data.GroupID);
				ObjFile.WriteLine(data.AddrAnalysisFlg);
				ObjFile.WriteLine(data.AddrAnalysisSrcAddrOffset);
				ObjFile.WriteLine(data.AddrAnalysisSrcAddrLen);
				ObjFile.WriteLine(data.AddrAnalysisDstAddrOffset);

				// Each file is closed before the next device's path is set.
				ObjFile.Close();
			}

			// Runs once after every device has been attempted. It then opens the folder and closes
			// the form.
			if (MessageBox.Show("設定の保存処理が終了しました。") == DialogResult.OK)
			{
				// 保存先のディレクトリを表示する(フォルダを開くプログラムが無い環境では表示しない)
				try { System.Diagnostics.Process.Start(folder_path); } catch (System.ComponentModel.Win32Exception) { }

				// フォームを閉じる
				this.Close();
			}
		}

		/// <summary>
		/// インポート
		/// </summary>
		/// <param name="full_path"></param>
		protected void ImportFile(string full_path)
		{
			// Splits the chosen full path into folder and file name, the two parts FileAccesser
			// takes.
			ObjFile.SetPath(Path.GetDirectoryName(full_path));
			ObjFile.SetFileName(Path.GetFileName(full_path));
			ObjFile.Open((int)FileAccesser.ACCESS_MODE.READ);

			// ファイルから読み込みたい配列の数だけForで回す
			for (int i = 0; i < SettingDataNumMax; i++)
			{
				FileData[i] = "";
				FileData[i] = ObjFile.ReadLine();
			}

			ObjFile.Close();
		}

		/// <summary>
		/// デバイス名の復元設定リクエスト送信処理
		/// </summary>
		/// <returns></returns>
		protected bool RequestSetDeviceName()
		{
			// The same device name from the file is applied to every MAC in MacList. On the first
			// failure the loop stops and returns false, and devices already handled keep the new
			// name.
			foreach (string Mac in MacList)
			{
				if (ObjHDPLCManager.SetMachineName(Mac, FileData[SettingDataIndexDeviceName]) == false)
				{
					MessageBox.Show("デバイス名の設定の復元に失敗しました。" + Mac);

					return false;
                }
			}

			return true;
		}

		/// <summary>
		/// 優先経路設定リクエスト送信処理
		/// </summary>
		/// <param name="from_mac"></param>
		/// <param name="dst_mac"></param>
		protected void RequestSetLinkUpperHighPriority(string from_mac, string dst_mac)
		{
			// Sends an asynchronous request. Its result arrives in
			// CallBackAnsSetLinkUpperHighPriority, which drives the next request in the chain.
			ReqMultiHopSetLinkUpperHighPriorityEvent obj = new ReqMultiHopSetLinkUpperHighPriorityEvent();

			obj.TargetMacAddr = dst_mac;
			// The value restored from the file's route-lock line is sent as the priority link to
			// the target terminal.
			obj.LinkUpperHighPriority = from_mac;

			obj.CallBack = new AbstractEventArgs.DelegateCallback(CallBackAnsSetLinkUpperHighPriority);

			ObjHDPLCManager.Request(obj);
		}

		/// <summary>
		/// 優先経路設定リクエストのコールバック
		/// </summary>
		/// <param name="e"></param>
		protected void CallBackAnsSetLinkUpperHighPriority(AbstractEventArgs e)
		{
			// Answers can arrive on a receive thread. The call is re-posted to the UI thread with
			// the same argument, because the handler touches controls.
			if (this.InvokeRequired)
			{
				// 受信スレッドから呼ばれた場合は、画面のスレッドへ処理を移す
				this.BeginInvoke((DelegateCallback)this.CallBackAnsSetLinkUpperHighPriority, new object[] { e });

				return;
			}

			// パラメータを、機種依存のEventArgsにparseする（機種依存のparameter取得のため）
			AnsMultiHopSetLinkUpperHighPriorityEvent ans = (AnsMultiHopSetLinkUpperHighPriorityEvent)e;

			// Any non-zero result stops the chain at the current terminal. Controls are
			// re-enabled, and terminals after it are not sent a request.
			if (ans.Result != 0)
			{
                this.Cursor = Cursors.Default;
                MessageBox.Show("優先経路設定の復元に失敗しました。");
                buttonExport.Enabled = true;
                buttonImport.Enabled = true;
                listBoxMaclist.Enabled = true;
                return;
			}

			// The counter starts at 0 for the first terminal. With three terminals, callbacks
			// raise it to 1 and 2 and send two more requests, and the third callback raises it to
			// 3 and takes the finish path.
			MacListTerminalCounter++;
			// This finish path matches the end of buttonImport_Click. It reports success,
			// re-enables controls, and offers the reboot.
			if (MacListTerminalCounter >= MacListTerminal.Count)
			{
                this.Cursor = Cursors.Default;

                MessageBox.Show("設定を復元しました。");

                buttonExport.Enabled = true;
                buttonImport.Enabled = true;
                listBoxMaclist.Enabled = true;

                // 再起動の確認
                if (MessageBox.Show("設定を有効にするには、再起動が必要です。" + "\r\n" + "再起動しますか？", "再起動の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // The reboot covers every MAC in MacList, not only the terminals, and reports
                    // progress on pBar.
                    bool rsltReset = ObjHDPLCManager.ResetSys(MacList, this.pBar);

                    Cursor.Current = System.Windows.Forms.Cursors.Default;

                    if (rsltReset == true)
                    {
                        MessageBox.Show("再起動が完了しました。");

                        // 画面終了
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // 表示中のデータを更新して再描画する
                        this.MacList = ObjHDPLCManager.GetFaildMacList();
                        // On a partial reboot failure the form stays open and lists only the MACs
                        // the manager reports as failed.
                        this.ShowMacList();
                    }
                }
                else
                {
                    // 画面終了
                    this.Close();
                }
				return;
			}

			// Sends the same route-lock value to the next terminal, using the incremented counter
			// as the index.
			RequestSetLinkUpperHighPriority(FileData[SettingDataIndexRouteLock], (string)MacListTerminal[MacListTerminalCounter]);
		}

		/// <summary>
		/// FormImportExport画面表示終了時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormImportExport_Shown(object sender, EventArgs e)
		{
			// マックデータを表示する
			ShowMacList();
		}

		/// <summary>
		/// 設定保存ボタン押下
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonExport_Click(object sender, EventArgs e)
		{
			// Controls are disabled while the folder dialog and export run, and re-enabled
			// afterward whether or not a folder was chosen.
			buttonExport.Enabled = false;
			buttonImport.Enabled = false;
			listBoxMaclist.Enabled = false;

			if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Cursor = System.Windows.Forms.Cursors.WaitCursor;
				ExportFile(folderBrowserDialog.SelectedPath);
				Cursor = System.Windows.Forms.Cursors.Default;
			}
			buttonExport.Enabled = true;
			buttonImport.Enabled = true;
			listBoxMaclist.Enabled = true;
		}


		/// <summary>
		/// 設定復元ボタン押下
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonImport_Click(object sender, EventArgs e)
		{
			string resultInfo;
			// Collects the parsed per-device settings for UpdatePersonalInfo.
			SQLiteDataItemPLCTerminal ListedData = new SQLiteDataItemPLCTerminal();
			UInt32 flg = 0;
			bool parseError = false;

			// The dialog accepts only an existing file, so ImportFile is given a path that exists
			// at selection time.
			openFileDialog.CheckFileExists = true;
			if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				buttonExport.Enabled = false;
				buttonImport.Enabled = false;
				listBoxMaclist.Enabled = false;
				Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				// Loads all 22 lines before any device is changed. Each stage below then reads its
				// values from FileData.
				ImportFile(openFileDialog.FileName);		// インポート

				// Stage 1. If it fails the restore stops, and later stages are not attempted.
				if (RequestSetDeviceName() == false)
				{
					Cursor.Current = System.Windows.Forms.Cursors.Default;
					MessageBox.Show("設定の復元を中断します。");
					buttonExport.Enabled = true;
					buttonImport.Enabled = true;
					listBoxMaclist.Enabled = true;

					return;
				}

				// A scratch object that carries only the IP and mask. The flag below tells the
				// manager to apply just those two fields to every MAC.
				HDPLCMngPLCTerminal obj = new HDPLCMngPLCTerminal();

				obj.IP = FileData[SettingDataIndexIPAddr];
				obj.Mask = FileData[SettingDataIndexSubnet];
				flg = 0;
				flg = HDPLCTerminalInfoUpdater.UPDATE_FLG_COMMON_IP_MASK;

				ObjHDPLCManager.UpdateCommonInfo(obj, MacList, flg, pBar);

				// The failed-MAC count is read right after each update call to decide whether to
				// stop. Every failed MAC is listed in one message.
				if (ObjHDPLCManager.GetFaildMacListCount() != 0)
				{
					Cursor.Current = System.Windows.Forms.Cursors.Default;
					resultInfo = "IPアドレスとサブネットマスクの設定の復元に失敗したPLINEがあります。" + "\r\n" + "ご確認下さい。";
					foreach (string failedMac in ObjHDPLCManager.GetFaildMacList())
					{
						resultInfo += "\r\n" + failedMac;
					}
					MessageBox.Show(resultInfo);
					buttonExport.Enabled = true;
					buttonImport.Enabled = true;
					listBoxMaclist.Enabled = true;
					return;
				}

				// シリアル設定情報の取得
				if (Int32.TryParse(FileData[SettingDataIndexSerialBaudrate], out ListedData.Baud) == false)
				{
					MessageBox.Show("ファイルから読み込んだボーレートが不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexSerialDataBit], out ListedData.BitLength) == false)
				{
					MessageBox.Show("ファイルから読み込んだデータビット長が不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexSerialParity], out ListedData.Parity) == false)
				{
					MessageBox.Show("ファイルから読み込んだパリティ形式が不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexSerialStopBit], out ListedData.StopBit) == false)
				{
					MessageBox.Show("ファイルから読み込んだストップビット長が不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexProtocolType], out ListedData.ProtocolType) == false)
				{
					MessageBox.Show("ファイルから読み込んだプロトコルタイプが不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexProtocolIsMaster], out ListedData.IsMaster) == false)
				{
					MessageBox.Show("ファイルから読み込んだシリアルマスターデバイス接続フラグが不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexProtocolSilentTimeout], out ListedData.SilentTimeout) == false)
				{
					MessageBox.Show("ファイルから読み込んだサイレントタイムアウトが不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexProtocolTerminalOffset], out ListedData.Offset) == false)
				{
					MessageBox.Show("ファイルから読み込んだエンドデリミターオフセットが不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexProtocolRS485Priority], out ListedData.RS485Priority) == false)
				{
					MessageBox.Show("ファイルから読み込んだRS485プライオリティが不正です。");
					parseError = true;
				}
				// The delimiter and MAC text fields are copied as read, with no parsing.
				ListedData.StartChar = FileData[SettingDataIndexProtocolStartDelimiter];
				ListedData.StopChar = FileData[SettingDataIndexProtocolEndDelimiter];
				ListedData.PostMacAddr = FileData[SettingDataIndexProtocolPostMACAddr];
				ListedData.EthMacAddr = FileData[SettingDataIndexProtocolEthMACAddr];
				if (Int32.TryParse(FileData[SettingDataIndexGroupID], out ListedData.GroupID) == false)
				{
					MessageBox.Show("ファイルから読み込んだグループIDが不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexAddrAnalysisFlg], out ListedData.EnableAnalysis) == false)
				{
					MessageBox.Show("ファイルから読み込んだシリアルアドレス解析設定が不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexAddrAnalysisSrcAddrOffset], out ListedData.SrcAddrOfst) == false)
				{
					MessageBox.Show("ファイルから読み込んだ送信元アドレスオフセットが不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexAddrAnalysisSrcAddrLen], out ListedData.SrcAddrLen) == false)
				{
					MessageBox.Show("ファイルから読み込んだ送信元アドレスサイズが不正です。");
					parseError = true;
				}
				if (Int32.TryParse(FileData[SettingDataIndexAddrAnalysisDstAddrOffset], out ListedData.DstAddrOfst) == false)
				{
					MessageBox.Show("ファイルから読み込んだ送信先アドレスオフセットが不正です。");
					parseError = true;
				}
				// Any single parse failure aborts before the per-device update.
				if (parseError == true)
				{
					Cursor.Current = System.Windows.Forms.Cursors.Default;
					MessageBox.Show("設定の復元を中断します。");
					buttonExport.Enabled = true;
					buttonImport.Enabled = true;
					listBoxMaclist.Enabled = true;

					return;
				}

				// The four flags are combined so that one UpdatePersonalInfo call applies group
				// ID, serial interface, serial protocol and address analysis settings to every
				// MAC.
				flg = 0;
				flg |= HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_GROUP_ID;
				flg |= HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_SERIALIF;
				flg |= HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL;
				flg |= HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_ANALYSIS;

				ObjHDPLCManager.UpdatePersonalInfo(ListedData, MacList, flg, pBar);

				Cursor.Current = System.Windows.Forms.Cursors.Default;
				if (ObjHDPLCManager.GetFaildMacListCount() != 0)
				{
					resultInfo = "シリアル関連設定の復元に失敗したPLINEがあります。" + "\r\n" + "ご確認下さい。";
					foreach (string failedMac in ObjHDPLCManager.GetFaildMacList())
					{
						resultInfo += "\r\n" + failedMac;
					}
					MessageBox.Show(resultInfo);
					buttonExport.Enabled = true;
					buttonImport.Enabled = true;
					listBoxMaclist.Enabled = true;
					return;
				}

				// 優先経路設定
				if (FileData[SettingDataIndexRouteLock] != "" && MacListTerminal.Count > 0)	// 機種によっては指定無しの場合がある
				{
					// 指定されたターミナル機のみ反映する（マスタは反映しない）
					MacListTerminalCounter = 0;
					// Starts the chain with the first terminal. Success, failure and the reboot
					// prompt are all handled in the callback, so this handler returns while the
					// controls stay disabled.
					RequestSetLinkUpperHighPriority(FileData[SettingDataIndexRouteLock], (string)MacListTerminal[MacListTerminalCounter]);
					return;	// ここでreturn、終了通知はコールバックで行う
				}

				// Reached when there is no route lock to restore. It finishes synchronously with
				// the same steps the callback uses.
				this.Cursor = System.Windows.Forms.Cursors.Default;

				MessageBox.Show("設定を復元しました。");

				buttonExport.Enabled = true;
				buttonImport.Enabled = true;
				listBoxMaclist.Enabled = true;

				// 再起動の確認
				if (MessageBox.Show("設定を有効にするには、再起動が必要です。" + "\r\n" + "再起動しますか？", "再起動の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					// Reboots every MAC in MacList and reports progress on pBar.
					bool rsltReset = ObjHDPLCManager.ResetSys(MacList, this.pBar);

					Cursor.Current = System.Windows.Forms.Cursors.Default;

					if (rsltReset == true)
					{
						MessageBox.Show("再起動が完了しました。");

						// 画面終了
						this.Close();
					}
					else
					{
						MessageBox.Show("再起動に失敗したPLINEがあります。\r\nご確認下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);

						// 表示中のデータを更新して再描画する
						this.MacList = ObjHDPLCManager.GetFaildMacList();
						// Rebuilds the lists from the failed MACs, so a later export or restore
						// targets only those devices.
						this.ShowMacList();
					}
				}
				else
				{
					// 画面終了
					this.Close();
				}
			}
		}
		/// <summary>
		/// デリゲート
		/// </summary>
		/// <param name="e"></param>
		protected delegate void DelegateCallback(AbstractEventArgs e);
	}
}
