/*
 * Shows the PLC network topology as a zoomable image beside a checkable tree of terminals. All
 * drawing and tree building is handed to a DrawTopology object, and terminal data comes from an
 * HDPLCManager. The host must pass in its managers, grid view and main form through the Notify
 * methods before the form is shown, because the Shown handler and every refresh read them. A full
 * refresh runs the terminal access dialog, fills in hops for terminals that no topology link
 * reaches, redraws, recalculates hop counts from the link chain and sends changed terminals back
 * to the manager as a request event. PicTopologyInitStateFlg keeps the redraw, reset and save
 * handlers idle until the first full draw, and the route-lock button is enabled only while a
 * non-master terminal is checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using HDPLC_MANAGER;
using SQLITE_ACCESS;
using SQLITE_MANAGER;

namespace hdplcmnt
{
	public class FormTopology : Form
	{
		// マネージャークラス
		protected SQLiteManager ObjSQLiteManager;
		protected HDPLCManager ObjHDPLCManager;
		// 親フォームクラスを参照
		protected DrawGridView ObjDrawGridView;
		/// <summary>
		/// PLC address whose ARP entry is cleared at the start of each full refresh.
		/// </summary>
		protected string IPAddrPLC;
		/// <summary>
		/// Created by the field initializer, so the constructor can set its save folder through
		/// SetSaveFolderPath before Init is called on it.
		/// </summary>
		protected DrawTopology ObjDrawTopology = new DrawTopology();
		// トレースレベルフラグ
		[System.Flags]
		public enum DebugMode
		{
			NONE = 0x0,
			CINR_DEBUG = 0x01
		}
		/// <summary>
		/// Bits tested when the CINR dialog is opened; with CINR_DEBUG set, that dialog's debug
		/// flag is passed as true.
		/// </summary>
		protected DebugMode DebugFlags;
		protected FormMain ObjFormMain;
		/// <summary>
		/// Stays true until a full draw is requested from Shown or TopologyUpdate. While it is
		/// true, label, PHY-side and image-type changes only store the setting, and the reset, save
		/// and PHY level Set buttons do nothing.
		/// </summary>
		private bool PicTopologyInitStateFlg = true;

		protected delegate void _DelegateFormUpdate(object sender, EventArgs e); //指定した型のデリゲートを宣言
		/// <summary>
		/// Signature used to re-post OnNotifyBuildStatus onto the UI thread.
		/// </summary>
		protected delegate void DelegateFormUpdate(AbstractEventArgs e); //指定した型のデリゲートを宣言

		/// <summary>
		/// Working record for hop sorting and adjustment: a terminal's MAC, its hop count and
		/// whether that count is settled (xfixed).
		/// </summary>
		public class HopMac
		{
			public int hop;
			public string mac;
			public bool xfixed;

			public HopMac(int h, string m, bool f)
			{
				hop = h;
				mac = m;
				xfixed = f;
			}
		}
		protected string SavePath = "";
		/// <summary>
		/// Folder chosen by SetSaveFolderPath, passed to the CINR dialog as its log location.
		/// </summary>
		protected string CINRlogPath = "";
		private String localIP = "";
		private String localNetmask = "";
		/// <summary>
		/// Carried from one CINR dialog to the next: it is passed in when the dialog opens and
		/// copied back from its PamChecked box when it closes.
		/// </summary>
		protected bool PAMenable;

		/// <summary>
		/// Kept so that at most one help window is open; a new one is created only once the old one
		/// has been disposed.
		/// </summary>
		private FormTopologyHelp ObjFormTopologyHelp;

		public void NotifySQLiteManager(SQLiteManager obj)
		{
			ObjSQLiteManager = obj;
		}

		public void NotifyHDPLCManager(HDPLCManager obj)
		{
			ObjHDPLCManager = obj;
		}

		public void NotifyDrawGridView(DrawGridView obj)
		{
			ObjDrawGridView = obj;
		}

		public void NotifyIPAddrPLC(string ipaddrplc)
		{
			IPAddrPLC = ipaddrplc;
		}

		public void NotifySavePath(string savepath)
		{
			SavePath = savepath;
		}

		public void NotifyFormMain(FormMain obj)
		{
			ObjFormMain = obj;
		}

		/// <summary>
		/// Selects which modal dialog ShowDialogTopology builds.
		/// </summary>
		public enum SHOW_DIALOG_TOPOLOGY
		{
			// CINRを表示する
			ANALYZE_LINE,
			// IPアドレスを取得してトポロジを更新する
			UPDATE_DISP_TOPOLOGY,
			// 優先経路を端末に設定する
			MULTIHOP_ROUTELOCK
		};

		public FormTopology()
		{
			// Runs before InitializeComponent while SavePath is still empty, so the default
			// documents folder is chosen and created if missing.
			SetSaveFolderPath(SavePath);
			InitializeComponent();
			this.Init();
			ObjDrawTopology.Init();
			// InitializeComponent must run first so that the tree, picture box and loading label
			// handed over here already exist.
			ObjDrawTopology.NotifyTreeView(TreeViewTopology);
			ObjDrawTopology.NotifyPictureBox(PicTopology);
			ObjDrawTopology.NotifyStatusLabel(labelTopologyLoading);
			ObjDrawTopology.NotifyStartupPath(Application.StartupPath);
			// The canvas starts at the designer size; PicTopology_SizeChanged keeps it in step
			// afterwards.
			ObjDrawTopology.SetCanvasSize(PicTopology.Width, PicTopology.Height);
			DrawTopologyGraphic.ZOOM_TYPE CurZoomType = DrawTopologyGraphic.ZOOM_TYPE.TOPOLOGY;
			ObjDrawTopology.SetZoomType(CurZoomType);
			ObjDrawTopology.Start();
			// Start enables the picture box and checks the MAC-address label button. That button's
			// handler sets the label type but does not redraw, because the init flag is still
			// true.
			this.Start();
		}

		public void UpdateTopology()
		{
			// NotifyUpdate must come first: DrawTopologyImage returns without drawing unless the
			// drawing object reports that an update is needed.
			ObjDrawTopology.NotifyUpdate();
			this.DrawTopologyImage(true, true);
		}

		public bool SetPAMenable
		{
			get { return PAMenable; }
			set { PAMenable = value; }
		}

		public int GetTerminalCount(List<string> maclist)
		{
			// Counts MACs that have terminal info and are not in master mode; a null list counts
			// as 0 and unknown MACs are skipped. Example: one master and two slave MACs checked
			// gives 2.
			if (null == maclist) return 0;
			HDPLCMngPLCTerminal plcterm;
			int num = 0;

			foreach(string mac in maclist) {
				plcterm = ObjHDPLCManager.GetTerminalInfo(mac);
				if (null != plcterm && !plcterm.IsMasterMode()) {
					num++;
				}
			}
			return num;
		}

		protected void Init()
		{
			// トポロジ更新タグ初期化
			btnTopologyUpdate.Tag = SHOW_DIALOG_TOPOLOGY.UPDATE_DISP_TOPOLOGY;
			// Disabled until Start re-enables it, so DrawTopologyImage cannot draw in between.
			PicTopology.Enabled = false;
		}

		protected void Start()
		{
			// 外観初期化
			rBtnTopoLblMacAddr.Checked = true;
			PicTopology.Enabled = true;
		}

		// ローカルファイルパスを取得
		protected string GetDefaultPath()
		{
			// Personal folder plus \hdplcmnt; SetSaveFolderPath leaves it unchanged because it
			// already ends in that folder name.
			return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\hdplcmnt";
		}

		protected string SetSaveFolderPath(string path)
		{
			if ("" == path) {
				path = GetDefaultPath();
			}

			// パスに半角以外の文字列が存在する場合には、Cドライブに保存する
			byte[] bs = Encoding.GetEncoding(932).GetBytes(path);
			// Code page 932 gives one byte per single-width character and more for others, so any
			// extra byte sends the save folder to the C drive root. Example: a 20-character ASCII
			// path encodes to 20 bytes and is kept.
			if (path.Length != bs.Length) {
				path = "C:";
			}

			// hdplcmntフォルダを作成しておく
			if (path.Split('\\').Last() != "hdplcmnt") {
				path += "\\hdplcmnt";
			}
			if (!Directory.Exists(path)) {
				Directory.CreateDirectory(path);
			}
			ObjDrawTopology.ChangePath(path);
			CINRlogPath = path;
			return path;
		}

		protected void getLocalIP()
		{
			// Records the IPv4 address and mask of each Ethernet interface in turn and stops at
			// the first one on an interface that is up. If none is up, the last address seen stays
			// in the fields.
			foreach (var netIf in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()) {
				// イーサネットを選択
				if (netIf.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet) {
					// すべてのユニキャストアドレスを取得する
					foreach (var ip in netIf.GetIPProperties().UnicastAddresses) {
						// IPv4を選択
						if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
							localIP = ip.Address.ToString();
							localNetmask = ip.IPv4Mask.ToString();
							if (netIf.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
								return;
						}
					}
				}
			}
		}

		protected void updateLocalIP()
		{
			getLocalIP();
		}

		//************************************************************
		//		関数名：UpdateRouteLockButton
		//	　	処理概要：ルート設定ボタンの状態を更新する
		//	　	引数：なし
		//	　	返値：なし
		//	　	備考：なし
		//************************************************************
		private void UpdateRouteLockButton()
		{
			// Enables the route-lock button only when at least one checked MAC belongs to a
			// non-master terminal.
			if (GetTerminalCount(ObjDrawTopology.GetTreeViewCheckedMac()) != 0) {
				btnRouteLock.Enabled = true;
			} else {
				btnRouteLock.Enabled = false;
			}
		}

		//************************************************************
		//		関数名：ListView_Update
		//	　	処理概要：opt以下の物を
		//	　	引数：なし
		//	　	返値：なし
		//	　	備考：なし
		//************************************************************
		protected void ListView_Update()
		{
			//OPT,優先経路設定ボタンの操作処理------------------------------
			if (GetTerminalCount(ObjDrawTopology.GetTreeViewCheckedMac()) != 0) {
				// Same rule as UpdateRouteLockButton; it runs after every dialog from
				// ShowDialogTopology and when the form is shown.
				btnRouteLock.Enabled = true;
			} else {
				btnRouteLock.Enabled = false;
			}

		}

		//トポロジ画像とトポロジツリーを同時に更新する際に用いる関数
		//引数　is_update_treeview：ツリーを更新するかどうか
		//引数　is_update_resetimage：画像をリセットして更新するか
		protected void DrawTopologyImage(bool is_update_treeview = false, bool is_update_resetimage = true)
		{
			// The status label is cleared before any early return, so every call removes the
			// loading text.
			labelTopologyLoading.Text = string.Empty;
			// 無効ならば処理しない
			if (!PicTopology.Enabled) {
				// Both early returns happen before SuspendUpdate, so no suspend is left without
				// its matching ResumeUpdate.
				return;
			}
			// 描画が必要な場合のみ処理する
			if (!ObjDrawTopology.IsNeedUpdate()) {
				return;
			}
			// PHYレートレベルを設定する
			int[] levelphyrate = new int[4];
			// Thresholds for the drawing object: index 0 is fixed at 0, and indexes 1 to 3 come
			// from the level boxes, whose designer defaults are 20, 30 and 40 with a maximum of
			// 240.
			levelphyrate[0] = 0;
			levelphyrate[1] = (int)NumPhyLv1.Value;
			levelphyrate[2] = (int)NumPhyLv2.Value;
			levelphyrate[3] = (int)NumPhyLv3.Value;

			/* 一時的に描画を抑止し、反映する */
			ObjDrawTopology.SetPhyRateLevel(levelphyrate);
			ObjDrawTopology.SuspendUpdate();
			ObjDrawTopology.DataCreate();
			if (is_update_treeview) {
				ObjDrawTopology.SetTreeView();
			}
			if (is_update_resetimage) {
				// The picture box is hidden while the image is drawn and its view reset, then
				// shown again.
				PicTopology.Visible = false;
				// Reads the route-cost setting and saved node positions from the main form, so
				// ObjFormMain must already be set.
				ObjDrawTopology.Draw(false, false, ObjFormMain.isRouteCost, ObjFormMain.ObjTopologyPosition, false);
				ObjDrawTopology.ResetImage(true);
				PicTopology.Visible = true;
			} else {
				ObjDrawTopology.Draw(false, false, ObjFormMain.isRouteCost, ObjFormMain.ObjTopologyPosition, false);
			}

			// ツリービューに対応ノードを選択した状態であれば移動を行う
			if (ObjDrawTopology.GetTreeViewSelectedMac() != string.Empty) {
				// When a tree node is selected, the view moves to its node; PointF.Empty means no
				// position was found, and the view stays put.
				PointF pos = ObjDrawTopology.GetNodePosition(ObjDrawTopology.GetTreeViewSelectedMac());
				if (pos != PointF.Empty) {
					ObjDrawTopology.Move(pos);
				}
			}

			ObjDrawTopology.ResumeUpdate();
		}

		protected string GetSelectedTopologyMac()
		{
			// Searches only root nodes and their direct children; a selected node deeper than
			// that, or no selection, gives an empty string.
			foreach (TreeNode master_node in TreeViewTopology.Nodes) {
				if (master_node.IsSelected) {
					return ObjDrawTopology.LabelToMac(master_node.Text);
				}
				foreach (TreeNode sub_node in master_node.Nodes) {
					if (sub_node.IsSelected) {
						return ObjDrawTopology.LabelToMac(sub_node.Text);
					}
				}
			}
			return "";
		}

		protected string GetSelectedTopologyLabel()
		{
			// Same two-level search as GetSelectedTopologyMac, but returns the raw node text.
			foreach (TreeNode master_node in TreeViewTopology.Nodes) {
				if (master_node.IsSelected) {
					return master_node.Text;
				}
				foreach (TreeNode sub_node in master_node.Nodes) {
					if (sub_node.IsSelected) {
						return sub_node.Text;
					}
				}
			}
			return "";
		}

		protected bool CheckMaster(ArrayList link_list, string mac, string master)
		{
			/*
			 * リストの中から、指定したmacがmasterであることを表したエントリを見つけ出す。
			 * エントリが見つかった時点でリストから削除する。
			 */
			foreach (DrawTopologyLinkInfo link in link_list) {
				// Consumes the first link saying that mac sits under master. The return right
				// after Remove keeps the foreach from advancing over the changed list, and each
				// link can be matched only once.
				if (link.DstMac.Mac.Equals(mac) && link.DstMasterMac.Mac.Equals(master)) {
					link_list.Remove(link);
					return true;
				}
			}
			return false;
		}

		protected string getMaster(string mac, ArrayList link_list)
		{
			/*
			 * リストの中から、指定したmacがmasterであることを表したエントリを見つけ出す。
			 */
			foreach (DrawTopologyLinkInfo link in link_list) {
				// The first link with this destination wins; returns a clone of its master MAC, or
				// null when no remaining link names the MAC.
				if (link.DstMac.Mac.Equals(mac)) {
					return (string) link.DstMasterMac.Mac.Clone();
				}
			}
			return null;
		}

		protected int AlreadyChecked(string mac, List<HopMac> hopmacList)
		{
			/*
			 * リストの中から、指定したmacが存在し、かつすでにhop数が確定しているエントリを見つけ出す。
			 */
			int i = 0;
			// Returns the list index of the first settled entry for mac, or -1 when the MAC is
			// absent or not yet settled.
			foreach (HopMac data in hopmacList) {
				if (data.mac.Equals(mac) && data.xfixed)
					return i;
				i++;
			}
			return -1;
		}

		protected List<string> SortedGetMacList()
		{
			List<string> treeview_maclist = ObjDrawTopology.GetTreeViewCheckedMac();

			if (treeview_maclist.Count == 0) {
				return new List<string>();
			}

			List<string> sorted_maclist = null;
			HDPLCMngPLCTerminal plcterm;
			List<HopMac> hopmacList = new List<HopMac>();

			// MACs without terminal info are dropped here.
			foreach (String mac in treeview_maclist) {
				plcterm = ObjHDPLCManager.GetTerminalInfo(mac);
				if (plcterm != null) {
					hopmacList.Add(new HopMac(plcterm.Hop, mac, false));
				}
			}

			// Sorts by descending hop, so the farthest terminals come first. Example: hops 1, 3, 0
			// give the order 3, 1, 0.
			hopmacList.Sort((a, b) => b.hop - a.hop);

			// The largest hop sits at index 0, so a zero there means no hop above 0 is known, and
			// the manager orders the full checked list instead. A single entry is never sent to
			// the manager.
			if ((hopmacList.Count > 1) && (hopmacList[0].hop == 0)) {
				/*
				 * hop数が全て0なので、推定する
				 */
				sorted_maclist = ObjHDPLCManager.SortMacList(treeview_maclist);
			} else {
				sorted_maclist = new List<string>();
				foreach (var h in hopmacList) {
					sorted_maclist.Add(h.mac);
				}
			}
			return sorted_maclist;
		}

		/// <summary>
		/// Recomputes hop counts for grid terminals by walking the topology links down from the
		/// root master, then writes changed counts back and requests a terminal update. Returns
		/// false on an empty grid, empty links or a broken chain, and true once the walk finishes
		/// with an offset or a forced change.
		/// </summary>
		protected bool UpdateHopCount()
		{
			ArrayList link_ary = new ArrayList();
			string mastermac;
			List<HopMac> hopmacList = new List<HopMac>();
			bool valid_cfg;
			bool forceupdate;
			int unchecked_hop;
			int number_of_unchecked_mac;
			int ii;

			List<string> grid_maclist = ObjDrawGridView.GetMacList();

			if (grid_maclist.Count == 0) {
				return false;
			}

			List<List<DrawTopologyLinkInfo>> link_list = null;
			link_list = ObjDrawTopology.GetTopologyDataLinklist();
			// An empty grid or empty link data leaves every hop untouched.
			if (link_list.Count == 0) {
				return false;
			}

			// コトーロジデータにあるリンク情報をリストに移す
			foreach (List<DrawTopologyLinkInfo> links in link_list) {
				foreach (DrawTopologyLinkInfo link in links) {
					link_ary.Add(link);
				}
			}
			forceupdate = false;
			foreach (String mac in grid_maclist) {
				HDPLCMngPLCTerminal plcterm = ObjHDPLCManager.GetTerminalInfo(mac);
				// Only terminals whose IsGet is non-zero take part.
				if (plcterm != null && plcterm.IsGet != 0) {
					// A terminal with Mode 2 still at hop 0 is set to 1 on its terminal object,
					// and forceupdate makes the method report a change even if no offset is added
					// later.
					if ((plcterm.Mode == 2) && (plcterm.Hop == 0)) {
						plcterm.Hop = 1;
						forceupdate = true; // ホップ数が０だったので、強制更新
					}
					hopmacList.Add(new HopMac(plcterm.Hop, mac, false));
				}
			}
			/* hop数を調整する */
			number_of_unchecked_mac = hopmacList.Count;
			/* 最先店のmasterに関する hop数は決め打ちなので、更新対象からはずしておく */
			mastermac = ((DrawTopologyLinkInfo)link_ary[0]).FromMasterMac.Mac;
			foreach (HopMac data in hopmacList) {
				if (data.mac.Equals(mastermac)) {
					data.xfixed = true;
					number_of_unchecked_mac--;
				}
			}
			// Offset added to hops settled under the current master; it is 0 while that master is
			// the root.
			unchecked_hop = 0; // mastermac を頂点とする 下層のhop数を見ている
			do {
				// Running out of links before every entry is settled ends the whole adjustment
				// with false.
				if (link_ary.Count == 0) {
					return false;
				}

				/* 1. 確定していないhop数のエントリを探す */
				foreach (HopMac data in hopmacList) {
					// Step 1: every unsettled entry with a link placing it under mastermac is
					// settled, and its hop is raised by the current offset.
					if (!data.xfixed && CheckMaster(link_ary, data.mac, mastermac)) {
						data.xfixed = true;
						data.hop += unchecked_hop;
						number_of_unchecked_mac--;
					}
				}

				if (number_of_unchecked_mac == 0) {
					/* 全てのエントリが処理できたので、終了 */
					break;
				}

				valid_cfg = false;

				/* 2. 例えば、上記1で　mastermacがterm_aであることを知ったから、 */
				/*    同じmasterの上層を終え探す */

				/* 2-1. まず、確定してない participant を見る */
				foreach (HopMac data in hopmacList) {
					// Step 2 picks the first unsettled entry whose master is still named by some
					// link, then looks for a link into that master coming from an already settled
					// MAC.
					if (!data.xfixed) {
						/* 2-2. 未確定のparticipantについて、その participantのmasterを見る */
						mastermac = getMaster(data.mac, link_ary);

						if (mastermac != null) {
							/* 2-3. 本来は確定しているはずのmacの中から、上層んで展開されているmacを見つける */
							foreach (DrawTopologyLinkInfo link in link_ary) {
								if (link.DstMac.Mac.Equals(mastermac)) {
									ii = AlreadyChecked(link.FromMac.Mac, hopmacList);
									if (ii > -1) {
										// That settled MAC's hop plus one becomes the new offset,
										// and the found master stays in mastermac. Example: a
										// settled entry at hop 1 gives offset 2, so an unsettled
										// entry holding hop 1 under that master ends at 3. The
										// chosen entry is settled in the next step 1, because the
										// link getMaster read is still in the list.
										unchecked_hop = hopmacList[ii].hop + 1;
										valid_cfg = true;
										break;
									}
								}
							}
							if (valid_cfg)
								break;
						}
					}
				}
				// With no settled link into any unsettled entry's master, the chain cannot be
				// followed and nothing is written back.
				if (valid_cfg == false)
					return false;
			} while (number_of_unchecked_mac != 0);

			// With no offset in the final pass and no forced change, false is returned without
			// writing anything.
			if ((unchecked_hop == 0) && (forceupdate == false)) {
				return false;
			}

			/* hop数に変化があったので、端末情報に反映し、トポロジデータも更新する */
			HDPLCMngPLCTerminalList term_list = new HDPLCMngPLCTerminalList();
			// Only terminals whose stored hop differs are written, mirrored into the topology data
			// and sent in one request; true is returned even when that list ends up empty.
			foreach (HopMac data in hopmacList) {
				HDPLCMngPLCTerminal plcterm = ObjHDPLCManager.GetTerminalInfo(data.mac);
				if ((plcterm != null) && (plcterm.Hop != data.hop)) {
					plcterm.Hop = data.hop;
					term_list.Add(plcterm);
					/* トポロジデータを更新する */
					ObjDrawTopology.SetTopologyDataHop(data.mac, data.hop);
				}
			}
			if (term_list.Count > 0) {
				UpdateTerminalInfoReq(term_list);
			}
			return true;
		}

		/* term_listの端末の情報端末情報を更新するよう、マネージャに要求する */
		protected void UpdateTerminalInfoReq(HDPLCMngPLCTerminalList term_list)
		{
			// Wraps the terminal list and the drawing object in an update request event and hands
			// it to the manager.
			EventArgsRequestTerminalInfoUpdate ev = new EventArgsRequestTerminalInfoUpdate();

			ev.EventID = 0x10006;
			ev.TermList = term_list;
			ev.ObjDrawTopology = ObjDrawTopology;
			ObjHDPLCManager.Request(ev);
		}

		/// <summary>
		/// Gives hop counts to grid terminals that no topology link reaches, using the manager's
		/// interpolation from the master terminal.
		/// </summary>
		protected void RouteInfoInterpolation()
		{
			/* grid引数の中から、トポロジデータに存在するterminalを除外する */
			HDPLCMngPLCTerminal plcterm;
			HDPLCMngPLCTerminal master = null;

			List<string> grid_maclist = ObjDrawGridView.GetMacList();
			if (grid_maclist.Count == 0) {
				return;
			}

			/* masterがgridに存在したら、外しておく */
			List<SQLiteDataItemLink> topo_link_list = ObjDrawTopology.GetLinkList();
			foreach (String mac in grid_maclist) {
				plcterm = ObjHDPLCManager.GetTerminalInfo(mac);
				// Only the first master-mode terminal is taken and removed; the break right after
				// Remove keeps the foreach from running on over the changed list.
				if ((plcterm != null) && (plcterm.IsMasterMode())) {
					master = plcterm;
					grid_maclist.Remove(mac);
					break;
				}
			}
			if (topo_link_list.Count > 0) {
				// Drops each grid MAC that some link has as its destination, one MAC per link, and
				// stops once the list is empty.
				foreach (SQLiteDataItemLink link in topo_link_list) {
					foreach (String mac in grid_maclist) {
						if (link.DstMac == mac) {
							grid_maclist.Remove(mac);
							break;
						}
					}
					if (grid_maclist.Count == 0) {
						break;
					}
				}
			}

			// Nothing is interpolated without a master, or when every terminal already has a link.
			if ((grid_maclist.Count != 0) && (master != null)) {
				/* masterは更新候補のmaclistに残っているので、補完する */
				List<int> hop = ObjHDPLCManager.RouteInfoInterpolation(master, grid_maclist);

				HDPLCMngPLCTerminalList plcterm_list = new HDPLCMngPLCTerminalList();
				int i = 0;
				// The hop index advances only for MACs with terminal info, so hop values are taken
				// in order for found terminals alone.
				foreach (String mac in grid_maclist) {
					plcterm = ObjHDPLCManager.GetTerminalInfo(mac);
					if (plcterm != null) {
						/* hopを設定 */
						plcterm.Hop = hop[i];
						plcterm_list.Add(plcterm);
						i++;
					}
				}
				UpdateTerminalInfoReq(plcterm_list);
			}
		}

		//************************************************************
		//		関数名：GetCheckedMacList
		//	　	処理概要：0xFFFF以外でチェックしているMACアドレスリストの取得
		//	　	引数：なし
		//	　	返値：チェックしているMACアドレスリスト
		//	　	備考：なし
		//************************************************************
		protected List<string> GetCheckedMacList()
		{
			List<String> checked_mac_list = ObjDrawTopology.GetTreeViewCheckedMac();
			// Returns the drawing object's own list when it has entries, and a fresh empty list
			// otherwise.
			if (checked_mac_list.Count == 0) {
				return new List<string>();
			}
			return checked_mac_list;
		}

		#region "表示ダイアログの表示処理"
		//表示するダイアログを選択して、ダイアログボックスを表示させる
		//引数１　dialog_type：ダイアログの種類
		protected void ShowDialogTopology(SHOW_DIALOG_TOPOLOGY dialog_type)
		{
			// Builds the dialog chosen by dialog_type, shows it modally, disposes it and then
			// reapplies the route-lock button rule.
			Form form = null;

			//使用するダイアログのタイプ-------------------------------
			switch (dialog_type) {
				//CINRを解析する-------------------------------------
				case SHOW_DIALOG_TOPOLOGY.ANALYZE_LINE:
					//フォームの作成
					FormChEst formChest = new FormChEst(PAMenable, FormChEst.STARTUP.NONE);

					/* フォームが閉じられた時にPAMチェックボックスの状態を取得するためのイベントハンドラ */
					formChest.FormClosing += (sender, e) => {
						// Copies the dialog's PAM box back, so the next CINR dialog opens with the
						// same choice.
						SetPAMenable = ((FormChEst) sender).PamChecked;
					};

					//選択しているMACアドレスを抽出する
					string selected_mac = GetSelectedTopologyMac();
					string selected_label = GetSelectedTopologyLabel();
					//選択しているMACアドレスと同じネットワークのMACアドレスリストを取得する->送信先MACアドレス(チェックなし)
					List<string> dst_maclist = ObjDrawTopology.GetSameNetworkMacList(selected_mac);
					//送信先MACアドレスから送信先端末ニックネームリストを取得する
					// 選択なし・Masterの無い端末ではリストが null になる (FormChEst が測定できる端末なしとする)
					List<string> dst_label_list = ObjDrawTopology.GetDstMacLabelList(dst_maclist ?? new List<string>());

					HDPLCMngPLCTerminal plcterm = ObjHDPLCManager.GetTerminalInfo(selected_mac);

					// CINR debug is on only when the CINR_DEBUG bit is set in DebugFlags.
					formChest.Notify(this, ObjHDPLCManager, plcterm, (DebugFlags & DebugMode.CINR_DEBUG) == DebugMode.CINR_DEBUG, CINRlogPath, "", 0);
					// The same-network list goes to SetFromDstMac as returned, even when null,
					// while the label lookup above received an empty list in that case.
					formChest.SetFromDstMac(selected_mac, selected_label, dst_maclist, dst_label_list);
					form = formChest;
					break;
				//IPアドレス取得処理を実行して、トポロジを更新する--------
				case SHOW_DIALOG_TOPOLOGY.UPDATE_DISP_TOPOLOGY:
					FormPLCTerminalAccess formPLCTerminalAccess = new FormPLCTerminalAccess();
					formPLCTerminalAccess.NotifyHDPLCManager(ObjHDPLCManager);
					formPLCTerminalAccess.NotifyFormTopology(this);
					// The sequential-request choice from the main form is applied to both the
					// dialog and the manager.
					formPLCTerminalAccess.SetAccessMethod(true, ObjFormMain.rbtnSequentialRequest.Checked);
					ObjHDPLCManager.SetAccessMethod(ObjFormMain.rbtnSequentialRequest.Checked);
					form = formPLCTerminalAccess;
					ObjFormMain.checkBoxAll.Checked = false;
					break;
				//優先経路設定を行う------------------------------------
				case SHOW_DIALOG_TOPOLOGY.MULTIHOP_ROUTELOCK:
					FormRouteLock formRouteLock = new FormRouteLock();
					formRouteLock.Notify(this, ObjHDPLCManager, ObjDrawGridView, ObjDrawTopology, GetCheckedMacList());
					form = formRouteLock;
					break;
			}

			//ダイアログボックスを表示する-----------------------------
			if (form != null) {
				// Blocks until the dialog closes; ListView_Update runs afterwards whether or not a
				// dialog was shown.
				form.ShowDialog();
				form.Dispose();
			}

			ListView_Update();
		}
		#endregion

		protected void TopologyUpdate()
		{
			// Clearing the flag here lets the label, image, reset and save handlers act from now
			// on.
			this.PicTopologyInitStateFlg = false;

			//使用するインターフェースの更新---------------------------
			updateLocalIP();
			// The local interface is refreshed and the ARP entry for the PLC address cleared
			// before the terminal access dialog runs.
			ObjHDPLCManager.ClearEtherARP(IPAddrPLC);

			ObjFormMain.SortButtonReset();

			//対象ノードのIPアドレスを取得、トポロジ接続関係を自動取得する
			ShowDialogTopology(SHOW_DIALOG_TOPOLOGY.UPDATE_DISP_TOPOLOGY);

			/* ホップ数を調整する */
			/* コトーロジデータ一覧に存在していないolt,onu,bridgeへの経路を機器情報から補完する */
			RouteInfoInterpolation();

			//画像を更新する
			ObjDrawTopology.NotifyUpdate();
			// Order matters here. The modal access dialog finishes before routes are interpolated,
			// and NotifyUpdate precedes the draw so that it is not skipped. Hop counts are
			// recalculated from the drawing object's link data only after the redraw.
			DrawTopologyImage(is_update_treeview: true, is_update_resetimage: true);

			/* hop 数を再計算する */
			UpdateHopCount();

			/* gridviewの表示は、常に最新の状態とする */
			ObjFormMain.UpdateDrawGrid();
		}

		public void OnNotifyBuildStatus(AbstractEventArgs ev)
		{
			EventArgsNotifyBuildStatus e = (EventArgsNotifyBuildStatus) ev;

			/* トポロジ作成イベントのコンテキストで動作しているので、別コンテキストに移す */
			if (this.InvokeRequired) {
				//別スレッドからの呼び出しなら、デリゲートを作成して上で行なう
				this.BeginInvoke(new DelegateFormUpdate(OnNotifyBuildStatus), new object[] { e });
				// BeginInvoke queues the same call on the UI thread without waiting, and this call
				// returns. The queued call then finds InvokeRequired false and redraws the grid if
				// the build is complete.
				return;
			}
			if(e.Complete) {
				ObjDrawGridView.Draw(DrawGridView.FIRM.PRIMARY_FIRM, DrawGridView.ID.GROUP_ID, false);
			}
		}

		//************************************************************
		//		関数名：FormTopology_Shown
		//	　	処理概要：フォームが表示される場合
		//	　	引数：デフォルトフォーラム
		//	　	返値：なし
		//	　	備考：なし
		//************************************************************
		private void FormTopology_Shown(object sender, EventArgs e)
		{
			// Hands the SQLite manager to the drawing object and removes the designer's
			// placeholder tree nodes. The first draw happens here only when the main form's
			// auto-display flag is set; otherwise the init flag stays true.
			ObjDrawTopology.NotifySQLiteManager(ObjSQLiteManager);

			// トポロジ画像更新が有効であれば、画像の描画を行う
			ListView_Update();
			TreeViewTopology.Nodes.Clear();
			if (ObjFormMain.TopologyAutoDispFlg) {
				this.PicTopologyInitStateFlg = false;
				ObjDrawTopology.NotifyUpdate();
				DrawTopologyImage(is_update_treeview: true, is_update_resetimage: true);
			}
		}
		private void FormTopology_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Disposes the form on close, which also disposes its designer components.
			Dispose();
		}

		//************************************************************
		//		関数名：TopologyTab_rBtnChanged
		//	　	処理概要：ラベルのタイプ変更
		//	　	引数：デフォルトフォーラム
		//	　	返値：なし
		//	　	備考：なし
		//************************************************************
		private void TopologyTab_rBtnChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires for both the button being cleared and the one being set, and
			// only the set one is handled. Tag 0 picks machine name, 1 picks MAC address, and
			// anything else picks simple name.
			RadioButton rbtn = (RadioButton)sender;

			if (!rbtn.Checked) {
				return;
			}

			switch (rbtn.Tag.ToString()) {
				case "0":
					ObjDrawTopology.SetLabelType(DrawTopology.LABEL_TYPE.MACHINE_NAME);
					break;
				case "1":
					ObjDrawTopology.SetLabelType(DrawTopology.LABEL_TYPE.MAC_ADDR);
					break;
				case "2":
					ObjDrawTopology.SetLabelType(DrawTopology.LABEL_TYPE.SIMPLE_NAME);
					break;

				default:
					ObjDrawTopology.SetLabelType(DrawTopology.LABEL_TYPE.SIMPLE_NAME);
					break;
			}

			if (PicTopologyInitStateFlg == false) {
				ObjDrawTopology.NotifyUpdate();
				DrawTopologyImage(is_update_treeview: true);
			}
		}

		private void TopologyTab_rBtnSendRcvPhy_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rbtn = (RadioButton)sender;
			if (rbtn.Checked) {
				// Tag "0" marks the send-side button, so checking it selects send-side PHY rates,
				// and the receive-side button selects receive-side rates.
				ObjDrawTopology.SetUseSendPHYRate(((string) rbtn.Tag) == "0");
				if (PicTopologyInitStateFlg == false) {
					ObjDrawTopology.NotifyUpdate();
					DrawTopologyImage(is_update_treeview: true);
				}
			}
		}

		//************************************************************
		//		関数名：TopologyTab_panelPictBox_MouseWheel
		//	　	処理概要：ズームの実行
		//	　	引数：デフォルトフォーラム
		//	　	返値：なし
		//	　	備考：なし
		//************************************************************
		private void TopologyTab_panelPictBox_MouseWheel(object sender, MouseEventArgs e)
		{
			ObjDrawTopology.UpdateZoom(e);
		}

		private void TopologyTab_btnZoomUnzoom_Click(object sender, EventArgs e)
		{
			Button btn = (Button)sender;
			// The buttons are told apart by Name, not by their Tag strings.
			if (btn.Name == btnZoom.Name) {
				ObjDrawTopology.UpdateZoom(true);
			} else if (btn.Name == btnUnzoom.Name) {
				ObjDrawTopology.UpdateZoom(false);
			}
		}

		private void TopologyTab_btnImageReset_Click(object sender, EventArgs e)
		{
			if (PicTopologyInitStateFlg) {
				return;
			}
			ObjDrawTopology.ResetImage(true);
		}

		private void TopologyTab_updateTopologyButton_Click(object sender, EventArgs e)
		{
			if (PicTopologyInitStateFlg) {
				return;
			}

			// The PHY level Set button interpolates missing routes and redraws with the new levels
			// and a rebuilt tree, without the access dialog or a hop recount.
			RouteInfoInterpolation();
			ObjDrawTopology.NotifyUpdate();
			DrawTopologyImage(is_update_treeview: true);
		}

		private void TopologyTab_TreeViewTopology_MouseEnter(object sender, EventArgs e)
		{
			TreeViewTopology.Focus();
		}
		private void TopologyTab_PicTopology_MouseEnter(object sender, EventArgs e)
		{
			// Focus follows the mouse, so wheel and key events go to the control under the
			// pointer.
			PicTopology.Focus();
		}

		private void TopologyTab_PicTopology_MouseDown(object sender, MouseEventArgs e)
		{
			ObjDrawTopology.MoveStart(e);
		}

		private void TopologyTab_PicTopology_MouseMove(object sender, MouseEventArgs e)
		{
			ObjDrawTopology.Move(e);
		}

		private void TopologyTab_PicTopology_MouseUp(object sender, MouseEventArgs e)
		{
			ObjDrawTopology.MoveEnd(e);
		}

		private void cMenuItemExpand_Click(object sender, EventArgs e)
		{
			// The tree is expanded with drawing updates suspended, followed by one redraw with
			// default arguments: no tree rebuild, and the image reset.
			SuspendLayout();
			ObjDrawTopology.SuspendUpdate();
			TreeViewTopology.ExpandAll();
			ObjDrawTopology.ResumeUpdate();
			ObjDrawTopology.NotifyUpdate();
			DrawTopologyImage();
			ResumeLayout();
		}

		private void cMenuItemCollapse_Click(object sender, EventArgs e)
		{
			SuspendLayout();
			ObjDrawTopology.SuspendUpdate();
			TreeViewTopology.CollapseAll();
			ObjDrawTopology.ResumeUpdate();
			ObjDrawTopology.NotifyUpdate();
			DrawTopologyImage();
			ResumeLayout();
		}

		private void rBtnImageType_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rbtn = (RadioButton)sender;

			if (!rbtn.Checked) {
				return;
			}
			// Chooses by TabIndex (PNG 0, BMP 1), not by Tag; a change redraws without rebuilding
			// the tree or resetting the view.
			switch (rbtn.TabIndex) {
				case 0:
					ObjDrawTopology.SetImageType("png");
					ObjDrawTopology.SetImageType("png");
					break;
				case 1:
					ObjDrawTopology.SetImageType("bmp");
					ObjDrawTopology.SetImageType("bmp");
					break;

				default:
					ObjDrawTopology.SetImageType("png");
					ObjDrawTopology.SetImageType("png");
					break;
			}
			//初回表示時以外は画像の更新動作を行う
			if (PicTopologyInitStateFlg == false) {
				ObjDrawTopology.NotifyUpdate();
				DrawTopologyImage(false, false);
			}
		}
		private void btnTopologyUpdate_Click(object sender, EventArgs e)
		{
			TopologyUpdate();
		}

		private void btnSaveImage_Click(object sender, EventArgs e)
		{
			if (PicTopologyInitStateFlg) {
				return;
			}
			SaveFileDialog save_dialog = new SaveFileDialog();
			string imgtype = ObjDrawTopology.GetImageType();
			// An empty image type shows a message instead of the dialog; otherwise the suggested
			// name carries a timestamp and the chosen type's extension.
			if (imgtype.Length > 0) {
				save_dialog.FileName = "Topology_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + imgtype;
				save_dialog.Title = "Save topology image";
				save_dialog.DefaultExt = imgtype;
				save_dialog.Filter = "image files (*." + imgtype + ")|*." + imgtype;
				save_dialog.CheckFileExists = false;
				if (save_dialog.ShowDialog() == DialogResult.OK) {
					ObjDrawTopology.Save(save_dialog.FileName, imgtype);
				}
			} else {
				MessageBox.Show("画像フォーマットを選択して下さい。");
			}
		}

		private void TreeViewTopology_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// 選択のみのノードであれば、位置を探す
			if (TreeViewTopology.HitTest(e.Location).Location == TreeViewHitTestLocations.Label) {
				// A click on the label text, not on the checkbox or expander, moves the view to
				// that node.
				PointF pos = ObjDrawTopology.GetNodePosition(ObjDrawTopology.LabelToMac(e.Node.Text));
				if (pos != PointF.Empty) {
					ObjDrawTopology.Move(pos);
				}
			}

			/* 選択ノードを有効にした後で、optボタンを制御する。
			 * 選択ノードの検索を容易にするために、nick名から機器情報を求める手法を使う
			*/
			string mac = e.Node.Text.Substring(5);
			// The node text must be at least 5 characters long. After the first 5 are dropped,
			// text longer than 17 characters yields the 17 before the last one. Example: 24
			// characters give the substring from index 6 to 22, dropping the final character.
			if (mac.Length > 17) {
				mac = mac.Substring(mac.Length - 18, 17);
			}
			// Master nodes never change the button. Checking a non-master enables it at once;
			// unchecking disables it only if no other non-master stays checked.
			if (!ObjHDPLCManager.GetTerminalInfo(mac).IsMasterMode()) {
				/* マスター以外が選択された場合、 (オンあるいはオフ)した時点で、optの有効無効を判断する */
				if (e.Node.Checked) {
					btnRouteLock.Enabled = true;
				} else {
					/* onに不なったので、オフにするべきかどうか調べる */
					if (GetTerminalCount(ObjDrawTopology.GetTreeViewCheckedMac()) == 0) {
						btnRouteLock.Enabled = false;
					}
				}
			}
		}
		private void TreeViewTopology_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return) {
				// Enter moves the view to the node selected in the tree.
				PointF pos = ObjDrawTopology.GetNodePosition(ObjDrawTopology.GetTreeViewSelectedMac());
				if (pos != PointF.Empty) {
					ObjDrawTopology.Move(pos);
				}
			}
		}

		private void PicTopology_SizeChanged(object sender, EventArgs e)
		{
			ObjDrawTopology.SetCanvasSize(PicTopology.Width, PicTopology.Height);
		}

		private void cMenuItemCheckAll_Click(object sender, EventArgs e)
		{
			List<string> grid_maclist = ObjDrawGridView.GetMacList();
			// Every grid MAC is checked or unchecked, then the route-lock rule is reapplied.
			ObjDrawTopology.SetTreeViewItemChecked(grid_maclist, true);
			UpdateRouteLockButton();
		}

		private void CMenuItemUncheckAll_Click(object sender, EventArgs e)
		{
			List<string> grid_maclist = ObjDrawGridView.GetMacList();
			ObjDrawTopology.SetTreeViewItemChecked(grid_maclist, false);
			UpdateRouteLockButton();
		}

		private void cMenuItemSelectNetwork_Click(object sender, EventArgs e)
		{
			if (TreeViewTopology.SelectedNode == null) {
				return;
			}
			// The same-network list comes from the drawing object. All grid MACs are unchecked
			// first, and the selected node's own MAC is added to the list, so only that network
			// stays checked.
			List<string> same_network_maclist = ObjDrawTopology.GetSameNetworkMacList(ObjDrawTopology.LabelToMac(TreeViewTopology.SelectedNode.Text));
			List<string> grid_maclist = ObjDrawGridView.GetMacList();

			// 全て消して、選択中ネットワーク全てを追加してから
			ObjDrawTopology.SetTreeViewItemChecked(grid_maclist, false);
			same_network_maclist.Add(ObjDrawTopology.LabelToMac(TreeViewTopology.SelectedNode.Text));
			ObjDrawTopology.SetTreeViewItemChecked(same_network_maclist, true);
			UpdateRouteLockButton();
		}

		private void buttonRouteLock_Click(object sender, EventArgs e)
		{
			ShowDialogTopology(SHOW_DIALOG_TOPOLOGY.MULTIHOP_ROUTELOCK);

		}

		private void timerTopologyUpdate_Tick(object sender, EventArgs e)
		{
			// 一定時間毎に自動更新
			timerTopologyUpdate.Enabled = false;
			// The timer is off during the refresh, whose dialog is modal, so ticks do not stack.
			// It restarts only if the Stop button is still enabled, meaning automatic mode was not
			// stopped meanwhile; the interval is 10 seconds.
			TopologyUpdate();
			timerTopologyUpdate.Enabled = buttonTopologyUpdateAutoStop.Enabled;
		}

		private void buttonTopologyUpdateAutoStart_Click(object sender, EventArgs e)
		{
			this.buttonTopologyUpdateAutoStart.Enabled = false;
			this.buttonTopologyUpdateAutoStop.Enabled = true;
			// One refresh runs at once, before the timer starts counting.
			TopologyUpdate();
			timerTopologyUpdate.Enabled = true;
		}

		private void buttonTopologyUpdateAutoStop_Click(object sender, EventArgs e)
		{
			timerTopologyUpdate.Enabled = false;
			this.buttonTopologyUpdateAutoStop.Enabled = false;
			this.buttonTopologyUpdateAutoStart.Enabled = true;
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			// A help window that is already open is left as it is.
			if (ObjFormTopologyHelp == null || ObjFormTopologyHelp.IsDisposed) {
				ObjFormTopologyHelp = new FormTopologyHelp();
				ObjFormTopologyHelp.Show();
			}
		}

		private void cMenuItemAnalyzeLine_Click(object sender, EventArgs e)
		{
			ShowDialogTopology(SHOW_DIALOG_TOPOLOGY.ANALYZE_LINE);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnSaveImage;
		private System.Windows.Forms.Button btnUnzoom;
		private System.Windows.Forms.Button btnZoom;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Button btnTopologyUpdate;
		private System.Windows.Forms.Button btnTopologyImageReset;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rBtnTopoLblMachineName;
		private System.Windows.Forms.RadioButton rBtnTopoLblMacAddr;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rBtnRcvPhy;
		private System.Windows.Forms.RadioButton rBtnSndPhy;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.Panel panel1;
		private NumericUpDownEx NumPhyLv1;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Panel panel2;
		private NumericUpDownEx NumPhyLv2;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Panel panel3;
		private NumericUpDownEx NumPhyLv3;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button btnTopologySetPhyRate;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton rBtnImageBmp;
		private System.Windows.Forms.RadioButton rBtnImagePNG;
		private System.Windows.Forms.PictureBox PicTopology;
		private System.Windows.Forms.Label labelTopologyLoading;
		private System.Windows.Forms.Timer timerTopologyUpdate;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button buttonTopologyUpdateAutoStart;
		private System.Windows.Forms.Button buttonTopologyUpdateAutoStop;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TreeView TreeViewTopology;
		private System.Windows.Forms.ImageList imglistTopology;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Button btnRouteLock;
		private System.Windows.Forms.ContextMenuStrip cMenuTopology;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemExpand;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemCollapse;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemCheckAll;
		private System.Windows.Forms.ToolStripMenuItem CMenuItemUncheckAll;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemSelectNetwork;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemAnalyzeLine;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The tree starts with placeholder nodes that the Shown handler clears,
		/// and radio button Tags drive the label and PHY-side handlers. PNG and send-side start
		/// checked, the level boxes default to 20, 30 and 40 up to 240, and the timer interval is
		/// 10000 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("ノード1");
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("ノード2");
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("ノード3");
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("ノード4");
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("ノード0", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4});
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("ノード6");
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("ノード5", new System.Windows.Forms.TreeNode[] {
            treeNode6});
			System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("ノード8");
			System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("ノード9");
			System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("ノード7", new System.Windows.Forms.TreeNode[] {
            treeNode8,
            treeNode9});
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTopology));
			this.btnUnzoom = new System.Windows.Forms.Button();
			this.btnZoom = new System.Windows.Forms.Button();
			this.panel5 = new System.Windows.Forms.Panel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.buttonTopologyUpdateAutoStop = new System.Windows.Forms.Button();
			this.buttonTopologyUpdateAutoStart = new System.Windows.Forms.Button();
			this.btnTopologyUpdate = new System.Windows.Forms.Button();
			this.btnTopologyImageReset = new System.Windows.Forms.Button();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rBtnTopoLblMachineName = new System.Windows.Forms.RadioButton();
			this.rBtnTopoLblMacAddr = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rBtnRcvPhy = new System.Windows.Forms.RadioButton();
			this.rBtnSndPhy = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.NumPhyLv1 = new hdplcmnt.NumericUpDownEx();
			this.label11 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.NumPhyLv2 = new hdplcmnt.NumericUpDownEx();
			this.label12 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.NumPhyLv3 = new hdplcmnt.NumericUpDownEx();
			this.label13 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btnTopologySetPhyRate = new System.Windows.Forms.Button();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.rBtnImageBmp = new System.Windows.Forms.RadioButton();
			this.rBtnImagePNG = new System.Windows.Forms.RadioButton();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.btnRouteLock = new System.Windows.Forms.Button();
			this.labelTopologyLoading = new System.Windows.Forms.Label();
			this.timerTopologyUpdate = new System.Windows.Forms.Timer(this.components);
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.btnSaveImage = new System.Windows.Forms.Button();
			this.PicTopology = new System.Windows.Forms.PictureBox();
			this.TreeViewTopology = new System.Windows.Forms.TreeView();
			this.cMenuTopology = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cMenuItemAnalyzeLine = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.cMenuItemExpand = new System.Windows.Forms.ToolStripMenuItem();
			this.cMenuItemCollapse = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.cMenuItemCheckAll = new System.Windows.Forms.ToolStripMenuItem();
			this.CMenuItemUncheckAll = new System.Windows.Forms.ToolStripMenuItem();
			this.cMenuItemSelectNetwork = new System.Windows.Forms.ToolStripMenuItem();
			this.imglistTopology = new System.Windows.Forms.ImageList(this.components);
			this.panel5.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PicTopology)).BeginInit();
			this.cMenuTopology.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumPhyLv1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumPhyLv2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumPhyLv3)).BeginInit();
			this.SuspendLayout();
			// 
			// btnUnzoom
			// 
			this.btnUnzoom.Location = new System.Drawing.Point(19, 59);
			this.btnUnzoom.Margin = new System.Windows.Forms.Padding(2);
			this.btnUnzoom.Name = "btnUnzoom";
			this.btnUnzoom.Size = new System.Drawing.Size(25, 25);
			this.btnUnzoom.TabIndex = 14;
			this.btnUnzoom.Tag = "false";
			this.btnUnzoom.Text = "-";
			this.btnUnzoom.UseVisualStyleBackColor = true;
			this.btnUnzoom.Click += new System.EventHandler(this.TopologyTab_btnZoomUnzoom_Click);
			// 
			// btnZoom
			// 
			this.btnZoom.Location = new System.Drawing.Point(19, 17);
			this.btnZoom.Margin = new System.Windows.Forms.Padding(2);
			this.btnZoom.Name = "btnZoom";
			this.btnZoom.Size = new System.Drawing.Size(25, 25);
			this.btnZoom.TabIndex = 13;
			this.btnZoom.Tag = "true";
			this.btnZoom.Text = "+";
			this.btnZoom.UseVisualStyleBackColor = true;
			this.btnZoom.Click += new System.EventHandler(this.TopologyTab_btnZoomUnzoom_Click);
			// 
			// panel5
			// 
			this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panel5.Controls.Add(this.buttonHelp);
			this.panel5.Controls.Add(this.groupBox5);
			this.panel5.Controls.Add(this.btnTopologyUpdate);
			this.panel5.Controls.Add(this.btnTopologyImageReset);
			this.panel5.Location = new System.Drawing.Point(694, 4);
			this.panel5.Margin = new System.Windows.Forms.Padding(2);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(382, 80);
			this.panel5.TabIndex = 12;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(303, 28);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 32);
			this.buttonHelp.TabIndex = 5;
			this.buttonHelp.Text = "ヘルプ";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.buttonTopologyUpdateAutoStop);
			this.groupBox5.Controls.Add(this.buttonTopologyUpdateAutoStart);
			this.groupBox5.Location = new System.Drawing.Point(149, 6);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(148, 66);
			this.groupBox5.TabIndex = 4;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "自動更新";
			// 
			// buttonTopologyUpdateAutoStop
			// 
			this.buttonTopologyUpdateAutoStop.Enabled = false;
			this.buttonTopologyUpdateAutoStop.Location = new System.Drawing.Point(78, 20);
			this.buttonTopologyUpdateAutoStop.Name = "buttonTopologyUpdateAutoStop";
			this.buttonTopologyUpdateAutoStop.Size = new System.Drawing.Size(63, 34);
			this.buttonTopologyUpdateAutoStop.TabIndex = 4;
			this.buttonTopologyUpdateAutoStop.Text = "STOP";
			this.buttonTopologyUpdateAutoStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonTopologyUpdateAutoStop.UseVisualStyleBackColor = true;
			this.buttonTopologyUpdateAutoStop.Click += new System.EventHandler(this.buttonTopologyUpdateAutoStop_Click);
			// 
			// buttonTopologyUpdateAutoStart
			// 
			this.buttonTopologyUpdateAutoStart.Location = new System.Drawing.Point(9, 20);
			this.buttonTopologyUpdateAutoStart.Name = "buttonTopologyUpdateAutoStart";
			this.buttonTopologyUpdateAutoStart.Size = new System.Drawing.Size(63, 34);
			this.buttonTopologyUpdateAutoStart.TabIndex = 3;
			this.buttonTopologyUpdateAutoStart.Text = "START";
			this.buttonTopologyUpdateAutoStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonTopologyUpdateAutoStart.UseVisualStyleBackColor = true;
			this.buttonTopologyUpdateAutoStart.Click += new System.EventHandler(this.buttonTopologyUpdateAutoStart_Click);
			// 
			// btnTopologyUpdate
			// 
			this.btnTopologyUpdate.Image = global::hdplcmnt.Properties.Resources.reboot;
			this.btnTopologyUpdate.Location = new System.Drawing.Point(78, 6);
			this.btnTopologyUpdate.Margin = new System.Windows.Forms.Padding(2);
			this.btnTopologyUpdate.Name = "btnTopologyUpdate";
			this.btnTopologyUpdate.Size = new System.Drawing.Size(66, 66);
			this.btnTopologyUpdate.TabIndex = 1;
			this.btnTopologyUpdate.Tag = "";
			this.btnTopologyUpdate.Text = "更新";
			this.btnTopologyUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnTopologyUpdate.UseVisualStyleBackColor = true;
			this.btnTopologyUpdate.Click += new System.EventHandler(this.btnTopologyUpdate_Click);
			// 
			// btnTopologyImageReset
			// 
			this.btnTopologyImageReset.Location = new System.Drawing.Point(4, 20);
			this.btnTopologyImageReset.Margin = new System.Windows.Forms.Padding(2);
			this.btnTopologyImageReset.Name = "btnTopologyImageReset";
			this.btnTopologyImageReset.Size = new System.Drawing.Size(70, 41);
			this.btnTopologyImageReset.TabIndex = 2;
			this.btnTopologyImageReset.Text = "初期表示";
			this.btnTopologyImageReset.UseVisualStyleBackColor = true;
			this.btnTopologyImageReset.Click += new System.EventHandler(this.TopologyTab_btnImageReset_Click);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.groupBox1);
			this.flowLayoutPanel1.Controls.Add(this.groupBox2);
			this.flowLayoutPanel1.Controls.Add(this.groupBox3);
			this.flowLayoutPanel1.Controls.Add(this.groupBox4);
			this.flowLayoutPanel1.Controls.Add(this.groupBox6);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(11, 4);
			this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(679, 80);
			this.flowLayoutPanel1.TabIndex = 11;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rBtnTopoLblMachineName);
			this.groupBox1.Controls.Add(this.rBtnTopoLblMacAddr);
			this.groupBox1.Location = new System.Drawing.Point(2, 2);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox1.Size = new System.Drawing.Size(100, 75);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "表示名";
			// 
			// rBtnTopoLblMachineName
			// 
			this.rBtnTopoLblMachineName.AutoSize = true;
			this.rBtnTopoLblMachineName.Location = new System.Drawing.Point(5, 38);
			this.rBtnTopoLblMachineName.Margin = new System.Windows.Forms.Padding(2);
			this.rBtnTopoLblMachineName.Name = "rBtnTopoLblMachineName";
			this.rBtnTopoLblMachineName.Size = new System.Drawing.Size(73, 16);
			this.rBtnTopoLblMachineName.TabIndex = 1;
			this.rBtnTopoLblMachineName.Tag = "0";
			this.rBtnTopoLblMachineName.Text = "デバイス名";
			this.rBtnTopoLblMachineName.UseVisualStyleBackColor = true;
			this.rBtnTopoLblMachineName.CheckedChanged += new System.EventHandler(this.TopologyTab_rBtnChanged);
			// 
			// rBtnTopoLblMacAddr
			// 
			this.rBtnTopoLblMacAddr.AutoSize = true;
			this.rBtnTopoLblMacAddr.Location = new System.Drawing.Point(5, 18);
			this.rBtnTopoLblMacAddr.Margin = new System.Windows.Forms.Padding(2);
			this.rBtnTopoLblMacAddr.Name = "rBtnTopoLblMacAddr";
			this.rBtnTopoLblMacAddr.Size = new System.Drawing.Size(84, 16);
			this.rBtnTopoLblMacAddr.TabIndex = 0;
			this.rBtnTopoLblMacAddr.Tag = "1";
			this.rBtnTopoLblMacAddr.Text = "MACアドレス";
			this.rBtnTopoLblMacAddr.UseVisualStyleBackColor = true;
			this.rBtnTopoLblMacAddr.CheckedChanged += new System.EventHandler(this.TopologyTab_rBtnChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rBtnRcvPhy);
			this.groupBox2.Controls.Add(this.rBtnSndPhy);
			this.groupBox2.Location = new System.Drawing.Point(106, 2);
			this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox2.Size = new System.Drawing.Size(73, 75);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "PHYレート";
			// 
			// rBtnRcvPhy
			// 
			this.rBtnRcvPhy.AutoSize = true;
			this.rBtnRcvPhy.Location = new System.Drawing.Point(5, 38);
			this.rBtnRcvPhy.Margin = new System.Windows.Forms.Padding(2);
			this.rBtnRcvPhy.Name = "rBtnRcvPhy";
			this.rBtnRcvPhy.Size = new System.Drawing.Size(59, 16);
			this.rBtnRcvPhy.TabIndex = 1;
			this.rBtnRcvPhy.Tag = "1";
			this.rBtnRcvPhy.Text = "受信側";
			this.rBtnRcvPhy.UseVisualStyleBackColor = true;
			this.rBtnRcvPhy.CheckedChanged += new System.EventHandler(this.TopologyTab_rBtnSendRcvPhy_CheckedChanged);
			// 
			// rBtnSndPhy
			// 
			this.rBtnSndPhy.AutoSize = true;
			this.rBtnSndPhy.Checked = true;
			this.rBtnSndPhy.Location = new System.Drawing.Point(5, 18);
			this.rBtnSndPhy.Margin = new System.Windows.Forms.Padding(2);
			this.rBtnSndPhy.Name = "rBtnSndPhy";
			this.rBtnSndPhy.Size = new System.Drawing.Size(59, 16);
			this.rBtnSndPhy.TabIndex = 0;
			this.rBtnSndPhy.TabStop = true;
			this.rBtnSndPhy.Tag = "0";
			this.rBtnSndPhy.Text = "送信側";
			this.rBtnSndPhy.UseVisualStyleBackColor = true;
			this.rBtnSndPhy.CheckedChanged += new System.EventHandler(this.TopologyTab_rBtnSendRcvPhy_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.flowLayoutPanel2);
			this.groupBox3.Location = new System.Drawing.Point(183, 2);
			this.groupBox3.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox3.Size = new System.Drawing.Size(294, 75);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "PHYレートレベル(0～240Mbps)";
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.panel1);
			this.flowLayoutPanel2.Controls.Add(this.panel2);
			this.flowLayoutPanel2.Controls.Add(this.panel3);
			this.flowLayoutPanel2.Controls.Add(this.panel4);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(4, 18);
			this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(2);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(284, 52);
			this.flowLayoutPanel2.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.NumPhyLv1);
			this.panel1.Controls.Add(this.label11);
			this.panel1.Location = new System.Drawing.Point(2, 2);
			this.panel1.Margin = new System.Windows.Forms.Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(62, 45);
			this.panel1.TabIndex = 0;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(3, 6);
			this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(40, 12);
			this.label11.TabIndex = 0;
			this.label11.Text = "レベル1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.NumPhyLv2);
			this.panel2.Controls.Add(this.label12);
			this.panel2.Location = new System.Drawing.Point(68, 2);
			this.panel2.Margin = new System.Windows.Forms.Padding(2);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(60, 45);
			this.panel2.TabIndex = 1;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(3, 6);
			this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(40, 12);
			this.label12.TabIndex = 0;
			this.label12.Text = "レベル2";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.NumPhyLv3);
			this.panel3.Controls.Add(this.label13);
			this.panel3.Location = new System.Drawing.Point(132, 2);
			this.panel3.Margin = new System.Windows.Forms.Padding(2);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(62, 45);
			this.panel3.TabIndex = 2;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(3, 6);
			this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(40, 12);
			this.label13.TabIndex = 0;
			this.label13.Text = "レベル3";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.btnTopologySetPhyRate);
			this.panel4.Location = new System.Drawing.Point(198, 2);
			this.panel4.Margin = new System.Windows.Forms.Padding(2);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(78, 45);
			this.panel4.TabIndex = 3;
			// 
			// btnTopologySetPhyRate
			// 
			this.btnTopologySetPhyRate.Location = new System.Drawing.Point(2, 13);
			this.btnTopologySetPhyRate.Margin = new System.Windows.Forms.Padding(2);
			this.btnTopologySetPhyRate.Name = "btnTopologySetPhyRate";
			this.btnTopologySetPhyRate.Size = new System.Drawing.Size(68, 25);
			this.btnTopologySetPhyRate.TabIndex = 0;
			this.btnTopologySetPhyRate.Tag = "2";
			this.btnTopologySetPhyRate.Text = "セット";
			this.btnTopologySetPhyRate.UseVisualStyleBackColor = true;
			this.btnTopologySetPhyRate.Click += new System.EventHandler(this.TopologyTab_updateTopologyButton_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.rBtnImageBmp);
			this.groupBox4.Controls.Add(this.rBtnImagePNG);
			this.groupBox4.Location = new System.Drawing.Point(481, 2);
			this.groupBox4.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox4.Size = new System.Drawing.Size(100, 75);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "画像フォーマット";
			// 
			// rBtnImageBmp
			// 
			this.rBtnImageBmp.AutoSize = true;
			this.rBtnImageBmp.Location = new System.Drawing.Point(5, 38);
			this.rBtnImageBmp.Margin = new System.Windows.Forms.Padding(2);
			this.rBtnImageBmp.Name = "rBtnImageBmp";
			this.rBtnImageBmp.Size = new System.Drawing.Size(47, 16);
			this.rBtnImageBmp.TabIndex = 1;
			this.rBtnImageBmp.Text = "BMP";
			this.rBtnImageBmp.UseVisualStyleBackColor = true;
			this.rBtnImageBmp.CheckedChanged += new System.EventHandler(this.rBtnImageType_CheckedChanged);
			// 
			// rBtnImagePNG
			// 
			this.rBtnImagePNG.AutoSize = true;
			this.rBtnImagePNG.Checked = true;
			this.rBtnImagePNG.Location = new System.Drawing.Point(5, 18);
			this.rBtnImagePNG.Margin = new System.Windows.Forms.Padding(2);
			this.rBtnImagePNG.Name = "rBtnImagePNG";
			this.rBtnImagePNG.Size = new System.Drawing.Size(46, 16);
			this.rBtnImagePNG.TabIndex = 0;
			this.rBtnImagePNG.TabStop = true;
			this.rBtnImagePNG.Text = "PNG";
			this.rBtnImagePNG.UseVisualStyleBackColor = true;
			this.rBtnImagePNG.CheckedChanged += new System.EventHandler(this.rBtnImageType_CheckedChanged);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.btnRouteLock);
			this.groupBox6.Location = new System.Drawing.Point(585, 2);
			this.groupBox6.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox6.Size = new System.Drawing.Size(84, 75);
			this.groupBox6.TabIndex = 4;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "経路";
			// 
			// btnRouteLock
			// 
			this.btnRouteLock.Location = new System.Drawing.Point(7, 14);
			this.btnRouteLock.Name = "btnRouteLock";
			this.btnRouteLock.Size = new System.Drawing.Size(72, 51);
			this.btnRouteLock.TabIndex = 2;
			this.btnRouteLock.Text = "優先経路\r\n設定";
			this.btnRouteLock.UseVisualStyleBackColor = true;
			this.btnRouteLock.Click += new System.EventHandler(this.buttonRouteLock_Click);
			// 
			// labelTopologyLoading
			// 
			this.labelTopologyLoading.BackColor = System.Drawing.Color.White;
			this.labelTopologyLoading.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelTopologyLoading.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelTopologyLoading.Location = new System.Drawing.Point(0, 0);
			this.labelTopologyLoading.Name = "labelTopologyLoading";
			this.labelTopologyLoading.Size = new System.Drawing.Size(840, 436);
			this.labelTopologyLoading.TabIndex = 16;
			this.labelTopologyLoading.Text = "Loading...";
			this.labelTopologyLoading.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// timerTopologyUpdate
			// 
			this.timerTopologyUpdate.Interval = 10000;
			this.timerTopologyUpdate.Tick += new System.EventHandler(this.timerTopologyUpdate_Tick);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer1.Location = new System.Drawing.Point(11, 86);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.btnUnzoom);
			this.splitContainer1.Panel1.Controls.Add(this.btnZoom);
			this.splitContainer1.Panel1.Controls.Add(this.btnSaveImage);
			this.splitContainer1.Panel1.Controls.Add(this.PicTopology);
			this.splitContainer1.Panel1.Controls.Add(this.labelTopologyLoading);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.TreeViewTopology);
			this.splitContainer1.Size = new System.Drawing.Size(1065, 436);
			this.splitContainer1.SplitterDistance = 840;
			this.splitContainer1.TabIndex = 17;
			// 
			// btnSaveImage
			// 
			this.btnSaveImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnSaveImage.Image = global::hdplcmnt.Properties.Resources.save_image;
			this.btnSaveImage.Location = new System.Drawing.Point(784, 17);
			this.btnSaveImage.Margin = new System.Windows.Forms.Padding(2);
			this.btnSaveImage.Name = "btnSaveImage";
			this.btnSaveImage.Size = new System.Drawing.Size(37, 39);
			this.btnSaveImage.TabIndex = 15;
			this.btnSaveImage.Tag = "false";
			this.btnSaveImage.UseVisualStyleBackColor = true;
			this.btnSaveImage.Click += new System.EventHandler(this.btnSaveImage_Click);
			// 
			// PicTopology
			// 
			this.PicTopology.BackColor = System.Drawing.Color.White;
			this.PicTopology.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PicTopology.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PicTopology.InitialImage = global::hdplcmnt.Properties.Resources.loading_anime;
			this.PicTopology.Location = new System.Drawing.Point(0, 0);
			this.PicTopology.Margin = new System.Windows.Forms.Padding(0);
			this.PicTopology.Name = "PicTopology";
			this.PicTopology.Size = new System.Drawing.Size(840, 436);
			this.PicTopology.TabIndex = 10;
			this.PicTopology.TabStop = false;
			this.PicTopology.SizeChanged += new System.EventHandler(this.PicTopology_SizeChanged);
			this.PicTopology.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopologyTab_PicTopology_MouseDown);
			this.PicTopology.MouseEnter += new System.EventHandler(this.TopologyTab_PicTopology_MouseEnter);
			this.PicTopology.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TopologyTab_PicTopology_MouseMove);
			this.PicTopology.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopologyTab_PicTopology_MouseUp);
			this.PicTopology.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.TopologyTab_panelPictBox_MouseWheel);
			// 
			// TreeViewTopology
			// 
			this.TreeViewTopology.CheckBoxes = true;
			this.TreeViewTopology.ContextMenuStrip = this.cMenuTopology;
			this.TreeViewTopology.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TreeViewTopology.HideSelection = false;
			this.TreeViewTopology.ImageIndex = 0;
			this.TreeViewTopology.ImageList = this.imglistTopology;
			this.TreeViewTopology.Location = new System.Drawing.Point(0, 0);
			this.TreeViewTopology.Name = "TreeViewTopology";
			treeNode1.Name = "ノード1";
			treeNode1.Text = "ノード1";
			treeNode2.Name = "ノード2";
			treeNode2.Text = "ノード2";
			treeNode3.Name = "ノード3";
			treeNode3.Text = "ノード3";
			treeNode4.Name = "ノード4";
			treeNode4.Text = "ノード4";
			treeNode5.Name = "ノード0";
			treeNode5.Text = "ノード0";
			treeNode6.Name = "ノード6";
			treeNode6.Text = "ノード6";
			treeNode7.Name = "ノード5";
			treeNode7.Text = "ノード5";
			treeNode8.Name = "ノード8";
			treeNode8.Text = "ノード8";
			treeNode9.Name = "ノード9";
			treeNode9.Text = "ノード9";
			treeNode10.Name = "ノード7";
			treeNode10.Text = "ノード7";
			this.TreeViewTopology.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode7,
            treeNode10});
			this.TreeViewTopology.SelectedImageIndex = 0;
			this.TreeViewTopology.Size = new System.Drawing.Size(221, 436);
			this.TreeViewTopology.TabIndex = 0;
			this.TreeViewTopology.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewTopology_NodeMouseClick);
			this.TreeViewTopology.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeViewTopology_KeyDown);
			this.TreeViewTopology.MouseEnter += new System.EventHandler(this.TopologyTab_TreeViewTopology_MouseEnter);
			// 
			// cMenuTopology
			// 
			this.cMenuTopology.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.cMenuTopology.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMenuItemAnalyzeLine,
            this.toolStripSeparator1,
            this.cMenuItemExpand,
            this.cMenuItemCollapse,
            this.toolStripSeparator2,
            this.cMenuItemCheckAll,
            this.CMenuItemUncheckAll,
            this.cMenuItemSelectNetwork});
			this.cMenuTopology.Name = "cMenuTopology";
			this.cMenuTopology.Size = new System.Drawing.Size(216, 148);
			this.cMenuTopology.Text = "伝送路確認";
			// 
			// cMenuItemAnalyzeLine
			// 
			this.cMenuItemAnalyzeLine.Name = "cMenuItemAnalyzeLine";
			this.cMenuItemAnalyzeLine.Size = new System.Drawing.Size(215, 22);
			this.cMenuItemAnalyzeLine.Text = "CINR (Channel Estimate)";
			this.cMenuItemAnalyzeLine.Click += new System.EventHandler(this.cMenuItemAnalyzeLine_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(212, 6);
			// 
			// cMenuItemExpand
			// 
			this.cMenuItemExpand.Name = "cMenuItemExpand";
			this.cMenuItemExpand.Size = new System.Drawing.Size(215, 22);
			this.cMenuItemExpand.Text = "Expand";
			this.cMenuItemExpand.Click += new System.EventHandler(this.cMenuItemExpand_Click);
			// 
			// cMenuItemCollapse
			// 
			this.cMenuItemCollapse.Name = "cMenuItemCollapse";
			this.cMenuItemCollapse.Size = new System.Drawing.Size(215, 22);
			this.cMenuItemCollapse.Text = "Collapse";
			this.cMenuItemCollapse.Click += new System.EventHandler(this.cMenuItemCollapse_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(212, 6);
			// 
			// cMenuItemCheckAll
			// 
			this.cMenuItemCheckAll.Name = "cMenuItemCheckAll";
			this.cMenuItemCheckAll.Size = new System.Drawing.Size(215, 22);
			this.cMenuItemCheckAll.Text = "Check All";
			this.cMenuItemCheckAll.Click += new System.EventHandler(this.cMenuItemCheckAll_Click);
			// 
			// CMenuItemUncheckAll
			// 
			this.CMenuItemUncheckAll.Name = "CMenuItemUncheckAll";
			this.CMenuItemUncheckAll.Size = new System.Drawing.Size(215, 22);
			this.CMenuItemUncheckAll.Text = "Uncheck All";
			this.CMenuItemUncheckAll.Click += new System.EventHandler(this.CMenuItemUncheckAll_Click);
			// 
			// cMenuItemSelectNetwork
			// 
			this.cMenuItemSelectNetwork.Name = "cMenuItemSelectNetwork";
			this.cMenuItemSelectNetwork.Size = new System.Drawing.Size(215, 22);
			this.cMenuItemSelectNetwork.Text = "Check All (in PLC Network)";
			this.cMenuItemSelectNetwork.Click += new System.EventHandler(this.cMenuItemSelectNetwork_Click);
			// 
			// imglistTopology
			// 
			this.imglistTopology.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistTopology.ImageStream")));
			this.imglistTopology.TransparentColor = System.Drawing.Color.Transparent;
			this.imglistTopology.Images.SetKeyName(0, "black.png");
			this.imglistTopology.Images.SetKeyName(1, "red.png");
			this.imglistTopology.Images.SetKeyName(2, "yellow.png");
			this.imglistTopology.Images.SetKeyName(3, "orange.png");
			this.imglistTopology.Images.SetKeyName(4, "green.png");
			this.imglistTopology.Images.SetKeyName(5, "Locked_Black.png");
			this.imglistTopology.Images.SetKeyName(6, "Locked_Red.png");
			this.imglistTopology.Images.SetKeyName(7, "Locked_Yellow.png");
			this.imglistTopology.Images.SetKeyName(8, "Locked_Orange.png");
			this.imglistTopology.Images.SetKeyName(9, "Locked_Green.png");
			// 
			// NumPhyLv1
			// 
			this.NumPhyLv1.Location = new System.Drawing.Point(5, 21);
			this.NumPhyLv1.Margin = new System.Windows.Forms.Padding(2);
			this.NumPhyLv1.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
			this.NumPhyLv1.Name = "NumPhyLv1";
			this.NumPhyLv1.Size = new System.Drawing.Size(50, 19);
			this.NumPhyLv1.TabIndex = 1;
			this.NumPhyLv1.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// NumPhyLv2
			// 
			this.NumPhyLv2.Location = new System.Drawing.Point(5, 21);
			this.NumPhyLv2.Margin = new System.Windows.Forms.Padding(2);
			this.NumPhyLv2.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
			this.NumPhyLv2.Name = "NumPhyLv2";
			this.NumPhyLv2.Size = new System.Drawing.Size(50, 19);
			this.NumPhyLv2.TabIndex = 1;
			this.NumPhyLv2.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			// 
			// NumPhyLv3
			// 
			this.NumPhyLv3.Location = new System.Drawing.Point(5, 21);
			this.NumPhyLv3.Margin = new System.Windows.Forms.Padding(2);
			this.NumPhyLv3.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
			this.NumPhyLv3.Name = "NumPhyLv3";
			this.NumPhyLv3.Size = new System.Drawing.Size(52, 19);
			this.NumPhyLv3.TabIndex = 1;
			this.NumPhyLv3.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
			// 
			// FormTopology
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(1087, 534);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Name = "FormTopology";
			this.Text = "トポロジー表示";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTopology_FormClosed);
			this.Shown += new System.EventHandler(this.FormTopology_Shown);
			this.panel5.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.flowLayoutPanel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PicTopology)).EndInit();
			this.cMenuTopology.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumPhyLv1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumPhyLv2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumPhyLv3)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
