/*
 * Keeps PLC terminal records in a list ordered by MAC address and merges the results of
 * associated-equipment, status and route-info commands into it, creating a record the first time a
 * MAC is seen. Save takes a snapshot that RecoverFromSave and CopyEtherNGLevel later use to carry
 * earlier values over to a rebuilt list. The iterator class wraps one such list and hands out
 * terminals in batches, with a per-position flag array so that a terminal is returned at most once
 * until Reset or a targeted reset clears its flag. Filters cover request state, master MAC,
 * firmware, BCP/CMSR version, a target MAC list and update flags. A separate failed-MAC list
 * drives retries.
 */
using System;
using System.Collections.Generic;

namespace HDPLC_MANAGER
{
	/*
	 * PLCノードの情報リスト
	 */
	public class HDPLCMngPLCTerminalList
	{
		/// <summary>
		/// Kept sorted by MAC, compared case-insensitively, with no duplicate MACs; SearchItem's
		/// binary search depends on this order.
		/// </summary>
		protected List<HDPLCMngPLCTerminal> List;
		/// <summary>
		/// Shallow snapshot from Save: a new list holding the same terminal objects. Stays null
		/// until Save is called, and both CopyEtherNGLevel overloads then do nothing.
		/// </summary>
		protected List<HDPLCMngPLCTerminal> SaveList;

		// コンストラクタ
		public HDPLCMngPLCTerminalList()
		{
			List = new List<HDPLCMngPLCTerminal>();
		}

		/**********************************************
		 * リスト操作
		 **********************************************/
		// 要素を追加
		public bool Add(HDPLCMngPLCTerminal in_term)
		{
			// The empty check is needed because SearchItem reads element 0 unconditionally;
			// otherwise it returns the sorted insert position. A MAC already present, even in
			// different letter case, is rejected with false and the list is unchanged.
			int idx = 0;
			bool has_data = false;

			if (List.Count == 0)
			{
				List.Add(in_term);
				return true;
			}

			SearchItem(in_term.Mac, out idx, out has_data);
			if (has_data)
			{
				return false;
			}

			List.Insert(idx, in_term);
			return true;
		}

		// 要素を削除
		public bool Remove(HDPLCMngPLCTerminal in_term)
		{
			// Returns true whenever the list is non-empty, even if in_term was not in it.
			if (List.Count == 0)
			{
				return false;
			}

			List.Remove(in_term);
			return true;
		}

		/**********************************************
		 * parameter取得
		 **********************************************/
		public virtual HDPLCMngPLCTerminal GetTerminalInfo(string mac)
		{
			// A linear scan with a case-sensitive ==, unlike GetItem(string), which matches MACs
			// case-insensitively by binary search.
			for (int i = 0; i < Count; i++)
			{
				if (mac == GetItem(i).Mac)
				{
					return GetItem(i);
				}
			}
			return null;
		}

		/**********************************************
		 * parameter操作
		 **********************************************/
		// リストの要素コピーを作成する
		public HDPLCMngPLCTerminalList ToCopy()
		{
			// The copy is a new list holding the same terminal objects, so changes to an element
			// show in both lists. SaveList is not copied.
			HDPLCMngPLCTerminalList copy = new HDPLCMngPLCTerminalList();

			for (int i = 0; i < this.Count; i++)
			{
				copy.Add(this.GetItem(i));
			}
			return copy;
		}

		// ホップ数順に並び替えたリストを作成する
		public HDPLCMngPLCTerminalList Sort()
		{
			// Sorts a copy by ascending Hop, so this list keeps its MAC order. The result is no
			// longer MAC-ordered, so only index access or GetTerminalInfo give correct lookups on
			// it, not GetItem(string) or Add.
			HDPLCMngPLCTerminalList org_copy = ToCopy();
			org_copy.List.Sort((a, b) => { return a.Hop - b.Hop; });
			return org_copy;
		}

		/**********************************************
		 * data set
		 **********************************************/
		public List<string> ToMacList(List<HDPLCMngPLCTerminal> term_list = null)
		{
			List<string> mac_list = new List<string>();

			// With no argument, reads this list's own elements.
			if (term_list == null)
			{
				term_list = List;
			}

			foreach (var item in term_list)
			{
				mac_list.Add(item.Mac);

			}

			return mac_list;
		}

		/*
		 * 取得情報でリストを更新
		 */
		public bool SetObject(HDPLC_CMD.HDPLCCmdGetAssociatedEquip cmd, bool is_master, int offset)
		{
			int id = 0;
			string mac = "";

			// Associated MACアドレスを取得してない場合は、エラーを返す
			if (!cmd.IsValid())
			{
				return false;
			}

			// Associated MACが取得されているかチェック
			// 現在のリストの中に、過去に取得したAssociated MACがあるかをチェックする
			HDPLCMngPLCTerminal item = GetItem(cmd.Mac);
			if (item == null)
			{
				item = new HDPLCMngPLCTerminal();
				item.Mac = cmd.Mac;
				Add(item);
			}

			if (is_master)
			{
				item.MasterMac = cmd.Mac;
				item.SimpleName = hdplcmnt.Utility.GetSimpleName(cmd.Mac, true, 0);
			}

			// 既存の子Nodeを取得
			for (id = 0; id < cmd.MacList.Count; id++)
			{
				mac = cmd.MacList[id];
				item = GetItem(mac);
				if (item == null)
				{
					item = new HDPLCMngPLCTerminal();
					item.Mac = mac;
					Add(item);
				}
				if (is_master)
				{
					item.MasterMac = cmd.Mac;
					item.SimpleName = hdplcmnt.Utility.GetSimpleName(cmd.Mac, false, id + offset);
				}
			}

			return true;
		}

		/// <summary>
		/// A record is created for cmd.Mac whatever its mode; only a terminal reporting master mode
		/// gets its MasterMac set to itself and a master-style name.
		/// </summary>
		public bool SetObject(HDPLC_CMD.HDPLCCmdGetStatus cmd)
		{
			if (!cmd.IsValid())
			{
				return false;
			}

			// 現状のリストの中に、すでに該当MACにオブジェクトがあるかを確認する
			HDPLCMngPLCTerminal item = GetItem(cmd.Mac);
			if (item == null)
			{
				item = new HDPLCMngPLCTerminal();
				item.Mac = cmd.Mac;
				Add(item);
			}

			if (cmd.IsMasterMode())
			{
				item.MasterMac = cmd.Mac;
				item.SimpleName = hdplcmnt.Utility.GetSimpleName(cmd.Mac, true, 0);
			}

			return true;
		}

		public bool SetObject(HDPLC_CMD.HDPLCCmdGetRouteInfo cmd)
		{
			HDPLC_CMD.RouteEntry entry = null;
			HDPLC_CMD.RouteNode route_node = null;

			if (!cmd.IsValid())
			{
				return false;
			}

			// エントリがなければ、更新しない
			if (cmd.EntryNum == 0 || cmd.RouteEntry == null)
			{
				return false;
			}

			// エントリ情報を取得
			// エントリは常に先頭を参照する
			entry = cmd.RouteEntry[0];

			// HOP数が0 もしくは、ルート情報がない場合は更新しない
			if (entry.Hop <= 0 || entry.RouteNode == null)
			{
				return false;
			}

			// ルートは、単一経路であることを前提とする。
			route_node = entry.RouteNode[entry.Hop];

			// 対象端末のパラメータ(ホップ数、経路コスト)を更新する
			HDPLCMngPLCTerminal item = GetItem(cmd.Mac);
			// The route result only updates a terminal already in the list; an unknown MAC returns
			// false.
			if (item == null)
			{
				return false;
			}
			item.Hop       = entry.Hop;
			item.RouteCost = entry.RouteCost;
			item.SetRxSpeed(route_node.LinkCostRcv);
			item.SetTxSpeed(route_node.LinkCostSend);

			// 対向MACが上位ネットワーク端末であれば、上位ネットワーク端末に受信速度(送信速度から載せ替えて)を設定する
			if (item.MasterMac != route_node.Mac)
			{
				return true;
			}

			item = GetItem(route_node.Mac);
			if (item == null)
			{
				return true;
			}
			item.SetRxSpeed(route_node.LinkCostSend);
			item.SetTxSpeed(route_node.LinkCostRcv);

			return true;
		}

		/*
		 * 処理用情報の保存と復帰
		 */
		// セーブ処理
		public void Save()
		{
			// Copies the element references, so later edits to those same objects also show in
			// SaveList.
			SaveList = new List<HDPLCMngPLCTerminal>(List);
		}

		public void RecoverFromSave(HDPLCMngPLCTerminalList term_list)
		{
			int hop;
			float txspd;
			float rxspd;
			bool matched = false;
			int getfail;

			if (term_list == null || SaveList == null)
			{
				return;
			}

			// For each terminal in term_list that has a saved record with the same MAC
			// (case-sensitive), the saved values are copied in, but the freshly measured Hop and
			// speeds are kept. An IsGet of 0 before the copy stays 0. Terminals with no saved
			// record get IsGet 0.
			foreach (var item in term_list.List)
			{
				matched = false;
				foreach (var saveitem in SaveList)
				{
					getfail = item.IsGet;
					if (item.Mac == saveitem.Mac)
					{
						hop = item.Hop;
						txspd = item.TxSpeed;
						rxspd = item.RxSpeed;
						item.Set(saveitem);
						item.Hop = hop;
						item.TxSpeed = txspd;
						item.RxSpeed = rxspd;
						if (getfail == 0)
						{
							item.IsGet = 0;
						}
						matched = true;
						break;
					}
				}
				if (!matched)
				{
					item.IsGet = 0;
				}
			}
		}

		//ネットワーク判定レベルデータ
		public void CopyEtherNGLevel()
		{
			// Copies the four send-level values from the saved record with the same MAC into this
			// list's terminal. Terminals with no saved record keep their values.
			if (SaveList != null)
			{
				foreach (var item in this.List)
				{
					foreach (var saveitem in SaveList)
					{
						if (item.Mac == saveitem.Mac)
						{
							item.PlcSendLv0 = saveitem.PlcSendLv0;
							item.PlcSendLv1 = saveitem.PlcSendLv1;
							item.PlcSendLv2 = saveitem.PlcSendLv2;
							item.PlcSendLv3 = saveitem.PlcSendLv3;
							break;
						}
					}
				}
			}
		}

		//ネットワーク判定レベルデータ
		public void CopyEtherNGLevel(HDPLCMngPLCTerminalList term_list)
		{
			if (term_list == null)
			{
				return;
			}

			if (SaveList != null)
			{
				// Same copy as the overload above, applied to the given list instead of this one.
				for (int i = 0; i < term_list.Count; i++)
				{
					var item = term_list.GetItem(i);
					foreach (var saveitem in SaveList)
					{
						if (item.Mac == saveitem.Mac)
						{
							item.PlcSendLv0 = saveitem.PlcSendLv0;
							item.PlcSendLv1 = saveitem.PlcSendLv1;
							item.PlcSendLv2 = saveitem.PlcSendLv2;
							item.PlcSendLv3 = saveitem.PlcSendLv3;
							break;
						}
					}
				}
			}
		}

		// リストをクリア
		public void Clear()
		{
			// SaveList is not cleared, so a later RecoverFromSave can still use the snapshot.
			List.Clear();
		}

		public HDPLCMngPLCTerminal GetItem(string mac)
		{
			int idx = 0;
			bool has_data = false;

			// Guards the empty case that SearchItem cannot handle.
			if (List.Count == 0)
			{
				return null;
			}

			SearchItem(mac, out idx, out has_data);
			if (!has_data)
			{
				return null;
			}

			return GetItem(idx);
		}

		public HDPLCMngPLCTerminal GetItem(int idx)
		{
			// Out-of-range indexes give null rather than an exception.
			if (idx < 0 || idx >= List.Count)
			{
				return null;
			}

			return List[idx];
		}

		// 件数取得
		public int Count 
		{
			get
			{
				return List.Count;
			}
			// The setter discards its value; Count always reflects the list.
			set
			{

			}
		}

		// Mac アドレスをを元にバイナリ検索を行う
		// ヒットした場合は、has_data = true となり、その項目のindexを返す
		// ヒットしなかった場合は、has_data = false となり、Mac アドレスを挿入する スペースのindex を返す
		protected void SearchItem(string mac, out int idx, out bool has_data)
		{
			// Requires a non-empty list, because the first pass reads element idx 0. Example with
			// MACs [A, C, E] and "D": idx 1 (C), D>C so min=2; idx 2 (E), D<E so max=1; the loop
			// ends and idx=min=2, the slot before E.
			int ret = 0;
			int min = 0;
			int max = List.Count - 1;

			idx = 0;
			has_data = false;

			do
			{
				idx = (max + min) / 2;
				HDPLCMngPLCTerminal item = GetItem(idx);

				ret = string.Compare(mac, item.Mac, true);
				if (ret == 0)
				{
					has_data = true;
					return;
				}
				else if (ret < 0)
				{
					max = idx - 1;
				}
				else if (ret > 0)
				{
					min = idx +1;
				}
			} while (min <= max);

			idx = min;
			has_data = false;
		}
	}


	////////////////////////////
	// サーバ情報の更新に使用する
	// List構造の値の出し入れに使用する
	////////////////////////////
	public class HDPLCMngPLCTerminalListIterator
	{
		/// <summary>
		/// Shared reference, not a copy; removals and additions made through this iterator change
		/// the caller's list.
		/// </summary>
		protected HDPLCMngPLCTerminalList ObjList;
		/// <summary>
		/// One flag per ObjList position, sized when constructed and on Reset. Removing or adding
		/// terminals afterwards leaves the flags out of line with positions until Reset.
		/// </summary>
		protected bool[] IsGet;
		protected List<string> TargetMacList;
		/// <summary>
		/// Null until FailedReset, which must run before AddFailed, GetFailedCount or the other
		/// failed-list methods.
		/// </summary>
		protected List<string> FailedList;

		/// <summary>
		/// Batch size for ExtractTerminalList and the two ExtractBeforeGet methods.
		/// </summary>
		public int GET_MAX_ITEM { get; set; } = 20;

		public HDPLCMngPLCTerminalListIterator(HDPLCMngPLCTerminalList obj)
		{
			ObjList = obj;
			IsGet = new bool[ObjList.Count];
			Reset();
		}

		// TargetMacListは維持する
		public void Reset()
		{
			// Clears every taken flag and resizes to the current list length.
			IsGet = new bool[ObjList.Count];
		}

		public void SetTergetMacList(List<string> mac_list)
		{
			TargetMacList = mac_list;
		}

		/*
		 * 情報更新を実施する前に、情報をリセットする
		 */
		public void SetTergetMacBeforeGet(List<string> mac_list)
		{
			// 最新状態にするためにリストの情報はリセットしておく
			foreach (var mac in mac_list)
			{
				// Case-sensitive exact match; only the first matching position is reset. The
				// capability values are cleared to -1 and firmware to empty, and both send
				// directions are marked as not requested, so the next extraction with judge_no_req
				// picks the terminal again.
				for (int i = 0; i < ObjList.Count; i++)
				{
					var info = ObjList.GetItem(i);
					if (mac == info.Mac)
					{
						IsGet[i] = false;
						info.ActiveFirmVer = string.Empty;
						info.MultihopFunction = -1;
						info.E4Function = -1;
						info.IPstackFunction = -1;
						info.QuickStartupFunction = -1;
						info.MhpEasyFunction = -1;
						info.InstructionSet = 0;
						info.VLanFunction = -1;
						info.SSLFunction = -1;
						info.SignatureFunction = -1;
						info.MacFilterFunction = -1;
						info.SetNoReq(HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Local);
						info.SetNoReq(HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Remote);
						break;
					}
				}
			}
		}

		/*
		 * judge_no_req : リストから除外するのは、、未リクエスト状態のみ
		 * judge_master_mac : リストから除外するのは形成中(マスタMACアドレス)が異なる場合
		 * judge_firm_ver : リストから除外するのは同じファームバージョンでない場合 
		 * judge_target_mac : リストから除外するのは、取得要項目でない場合(情報取得)
		 * judge_bcp_ver : リストから除外するのは、同じ管理装置との通信BCPバージョンでない場合
		 */
		public List<HDPLCMngPLCTerminal> ExtractTerminalList(
			bool judge_no_req,
			bool judge_master_mac,
			bool judge_firm_ver,
			bool judge_target_mac,
			bool judge_bcp_ver,
			bool judge_cmsr_ver,
			HDPLCMngPLCTerminal.UpdateGet judge_updateFlags = HDPLCMngPLCTerminal.UpdateGet.NONE)
		{
			// Each version filter takes its reference value from the first terminal that reaches
			// it, and later terminals must match it. A reference set by a terminal that a later
			// filter then rejects still stands. A terminal rejected here keeps its flag clear and
			// can come back in a later call. Accepted terminals are flagged, and the scan stops
			// once GET_MAX_ITEM have been collected.
			List<HDPLCMngPLCTerminal> ret_list = new List<HDPLCMngPLCTerminal>();
			string current_master_mac = "";
			string current_Img_ver = "";

			int current_bcp_ver = -1;
			int current_cmsr_ver = -1;

			for (int i = 0; i < ObjList.Count; i++)
			{
				var item = ObjList.GetItem(i);
				var org_mac = item.Mac;

				if (IsGet[i])
				{
					continue;
				}

				// リスト要素が未リクエスト状態じゃないものを抽出対象から除外する
				if (judge_no_req)
				{
					if (item.IsSuccess() || item.IsFaild())
					{
						continue;
					}
				}

				// リスト要素が形成中でない端末を抽出対象から除外する
				if (judge_master_mac)
				{
					// An empty master MAC on the reference terminal leaves the reference unset, so
					// the next terminal becomes the reference instead.
					if (current_master_mac == "")
					{
						// マスタMACアドレスに異常が発生している場合は、最初のリストの端末を基準とする
						if (TargetMacList == null)
						{
							current_master_mac = item.MasterMac;
						}
						// マスタMACアドレスが単一に収束してない時は、目標MACアドレスを基準にする
						else
						{
							if (!IsTargetMac(item.Mac))
							{
								continue;
							}
							else
							{
								current_master_mac = item.MasterMac;
							}

						}
					}
					else if (current_master_mac != item.MasterMac)
					{
						continue;
					}
				}

				// リスト要素が同じファームバージョン以外の端末を抽出対象から除外する
				if (judge_firm_ver)
				{
					if (current_Img_ver == "")
					{
						current_Img_ver = item.ActiveFirmVer;
					}
					else if (current_Img_ver != item.ActiveFirmVer)
					{
						continue;
					}
				}

				// 目標MACアドレスでない場合は、除外する
				if (judge_target_mac && (TargetMacList != null) && !IsTargetMac(item.Mac))
				{
					continue;
				}

				// 同じBCPバージョン以外の端末を抽出対象から除外する
				if (judge_bcp_ver)
				{
					if (current_bcp_ver == -1)
					{
						current_bcp_ver = item.BCPversion;
					}
					else if (current_bcp_ver != item.BCPversion)
					{
						continue;
					}
				}

				// 同じCMSRバージョン以外の端末を抽出対象から除外する
				if (judge_cmsr_ver)
				{
					if (current_cmsr_ver == -1)
					{
						current_cmsr_ver = item.CMSRversion;
					}
					else if (current_cmsr_ver != item.CMSRversion)
					{
						continue;
					}
				}

				// 更新フラグが対象のビットが立っている場合は除外する
				if ((judge_updateFlags != HDPLCMngPLCTerminal.UpdateGet.NONE)
					&& ((item.UpdateFlags & judge_updateFlags) != HDPLCMngPLCTerminal.UpdateGet.NONE)
					)
				{
					continue;
				}

				IsGet[i] = true;
				ret_list.Add(item);
				if (ret_list.Count >= GET_MAX_ITEM)
				{
					i++;
					break;
				}
			}
			return ret_list;
		}

		/*
		 * 現在リストのなかから、MACアドレスごとの情報を返す
		 */
		public HDPLCMngPLCTerminal GetTerminalInfo(string mac)
		{
			// Case-sensitive linear search over ObjList.
			for (int i = 0; i < ObjList.Count; i++)
			{
				var item = ObjList.GetItem(i);
				if (item.Mac == mac)
				{
					return item;
				}
			}
			return null;
		}

		/*
		 * 現在リストのなかから、頭端情報を返す
		 */
		public HDPLCMngPLCTerminal GetHeadTerminalInfo()
		{
			// Position 0 is the lowest MAC in the list's ordering.
			if (ObjList.Count == 0)
			{
				return null;
			}
			return ObjList.GetItem(0);
		}


		/*
		 * リストの先頭端末以外の情報を、先頭情報をもとに更新する
		 */
		public int CopyBuildInfo(HDPLCMngPLCTerminal master, HDPLCMngBuilder_CommandRunner objBuilderRunner, HDPLCMngPLCTerminal.UpdateGet UpdateFlags, HDPLCMngBuilder.BASIC_INFO basicinfo)
		{
			// For every terminal other than master that is still unrequested, copies the
			// capability values unless basicinfo has BUILDINFO set, and the firmware version
			// unless it has IMAGEINFO set. It then stamps UpdateFlags and hands the build info to
			// the runner. Returns the total list size, not the number updated.
			for (int i = 0; i < ObjList.Count; i++)
			{
				var item = ObjList.GetItem(i);

				if (item.Mac == master.Mac)
				{
					continue;
				}

				if (item.IsSuccess() || item.IsFaild())
				{
					continue;
				}

				if ((basicinfo & HDPLCMngBuilder.BASIC_INFO.BUILDINFO) != HDPLCMngBuilder.BASIC_INFO.BUILDINFO)
				{
					item.E4Function = master.E4Function;
					item.MultihopFunction = master.MultihopFunction;
					item.IPstackFunction = master.IPstackFunction;
					item.QuickStartupFunction = master.QuickStartupFunction;
					item.MhpEasyFunction = master.MhpEasyFunction;
					item.InstructionSet = master.InstructionSet;
					item.VLanFunction = master.VLanFunction;
					item.SSLFunction = master.SSLFunction;
					item.SignatureFunction = master.SignatureFunction;
					item.MacFilterFunction = master.MacFilterFunction;
				}
				if ((basicinfo & HDPLCMngBuilder.BASIC_INFO.IMAGEINFO) != HDPLCMngBuilder.BASIC_INFO.IMAGEINFO)
				{
					item.ActiveFirmVer = string.Copy(master.ActiveFirmVer);
				}
				item.UpdateFlags = UpdateFlags;
				objBuilderRunner.SetBuildInfo(item.GetBuildInfo());
			}

			return ObjList.Count;
		}

		/*
		 * Macアドレス指定の配列順のPLC端末定義を返す
		 */
		public List<HDPLCMngPLCTerminal> MacListOrderTerminalList(int getmax)
		{
			// Here IsGet is indexed by position in TargetMacList, not in ObjList, so IsGet must be
			// at least as long as TargetMacList. MACs not found in ObjList stay unflagged.
			List<HDPLCMngPLCTerminal> ret_list = new List<HDPLCMngPLCTerminal>();
			if (TargetMacList == null)
			{
				return ret_list;
			}
			for (int i = 0; i < TargetMacList.Count; i++)
			{
				if (!IsGet[i])
				{
					var item = GetTerminalInfo(TargetMacList[i]);
					if (item != null)
					{
						IsGet[i] = true;
						ret_list.Add(item);
						if (ret_list.Count >= getmax)
						{
							i++;
							break;
						}
					}
				}
			}
			return ret_list;
		}

		/*
		 * 取得済みでない情報ごとにリストを抽出して返す（取得済み扱いとする）
		 */
		public List<HDPLCMngPLCTerminal> ExtractBeforeGetImgVersionList()
		{
			// Picks terminals not yet handed out and in the target list (if one is set) whose
			// firmware version is still empty, as SetTergetMacBeforeGet leaves it. Terminals with
			// GET_BUILD_INFO set are skipped, since ExtractBeforeGetBuildInfoList takes those.
			List<HDPLCMngPLCTerminal> ret_list = new List<HDPLCMngPLCTerminal>();

			for (int i = 0; i < ObjList.Count; i++)
			{
				var item = ObjList.GetItem(i);

				if (IsGet[i])
				{
					continue;
				}

				if (TargetMacList != null)
				{
					if (!IsTargetMac(item.Mac))
					{
						continue;
					}
				}

				// アクティブファームのバージョン情報の取得済み（イメージ情報コマンドの取得済み）を示す情報が入っている場合はスキップ
				if (item.ActiveFirmVer != "")
				{
					continue;
				}

				if ((item.UpdateFlags & HDPLCMngPLCTerminal.UpdateGet.GET_BUILD_INFO) == HDPLCMngPLCTerminal.UpdateGet.GET_BUILD_INFO)
				{
					continue;
				}

				IsGet[i] = true;
				ret_list.Add(item);
				if (ret_list.Count >= GET_MAX_ITEM)
				{
					i++;
					break;
				}

			}

			return ret_list;
		}

		/*
		 * 取得済みでない情報ごとにリストを抽出して返す（取得済み扱いとする）
		 */
		public List<HDPLCMngPLCTerminal> ExtractBeforeGetBuildInfoList()
		{
			// The counterpart of ExtractBeforeGetImgVersionList: only terminals with the
			// GET_BUILD_INFO bit set are taken, up to GET_MAX_ITEM, and each is flagged.
			List<HDPLCMngPLCTerminal> ret_list = new List<HDPLCMngPLCTerminal>();

			for (int i = 0; i < ObjList.Count; i++)
			{
				var item = ObjList.GetItem(i);

				if (IsGet[i])
				{
					continue;
				}

				if (TargetMacList != null)
				{
					if (!IsTargetMac(item.Mac))
					{
						continue;
					}
				}

				if ((item.UpdateFlags & HDPLCMngPLCTerminal.UpdateGet.GET_BUILD_INFO) == 0)
				{
					continue;
				}

				IsGet[i] = true;
				ret_list.Add(item);
				if (ret_list.Count >= GET_MAX_ITEM)
				{
					i++;
					break;
				}

			}

			return ret_list;
		}

		/****************
		 * 取得失敗時の再取得用のロジック
		 ***************/
		// リストリセット
		public void FailedReset()
		{
			// Reuses the existing list object when one exists.
			if (FailedList == null)
			{
				FailedList = new List<string>();
			}
			else
			{
				FailedList.Clear();
			}
		}

		// 件数取得
		public int GetFailedCount()
		{
			return FailedList.Count;
		}

		// PLCノード情報取得
		public HDPLCMngPLCTerminal GetFailedTerm()
		{
			HDPLCMngPLCTerminal term = null;

			// 取得失敗したMACアドレスが見つからない場合は、最後に参照した端末(リストが空なら null)を返す
			foreach (var item in FailedList)
			{
				for (int i = 0; i < ObjList.Count; i++)
				{
					term = ObjList.GetItem(i);
					if (item == term.Mac)
					{
						return term;
					}
				}
			}

			return term;
		}

		// 取得失敗した機器群の最小・最大バージョンID取得
		public void GetFailedVersionID(out int minVersionID, out int maxVersionID)
		{
			HDPLCMngPLCTerminal term = null;
			// Starting values stay as they are when no failed MAC is found, so max < min signals
			// no match. Failed terminals with version IDs 3 and 7 give min 3 and max 7.
			int min = 1000000;
			int max = -1;
			int id = 0;

			// 取得失敗したMACアドレスが見つからない場合があるが、その場合は min と max の値はリセットされたままの状態を維持する
			foreach (var item in FailedList)
			{
				for (int i = 0; i < ObjList.Count; i++)
				{
					term = ObjList.GetItem(i);
					if (item == term.Mac)
					{
						id = term.GetVersionID();
						if (id < min)
						{
							min = id;
						}
						if (id > max)
						{
							max = id;
						}
					}
				}
			}
			minVersionID = min;
			maxVersionID = max;
		}

		// 取得失敗したMACのみ再取得状態にする
		public void ResetIsGetOfFailedMac()
		{
			HDPLCMngPLCTerminal term = null;

			// Clears the taken flag and both request states of each failed terminal, so the next
			// extraction returns it again.
			foreach (var item in FailedList)
			{
				for (int i = 0; i < ObjList.Count; i++)
				{
					term = ObjList.GetItem(i);
					if (item == term.Mac)
					{
						IsGet[i] = false;
						term.SetNoReq(HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Local);
						term.SetNoReq(HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Remote);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Does nothing when TargetMacList is null. For target terminals it clears the
		/// database-written mark, both request states and the linked Ethernet and route data. Taken
		/// flags are left alone.
		/// </summary>
		public void ResetIsSuccess()
		{
			for (int i = 0; i < ObjList.Count; i++)
			{
				var item = ObjList.GetItem(i);
				if ((TargetMacList != null) && IsTargetMac(item.Mac))
				{
					item.IsDBupdate = false;
					item.SetNoReq(HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Local);
					item.SetNoReq(HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Remote);
					item.LinkedInfo.EtherLinkedList = null;
					item.LinkedInfo.RouteInfoLinked = null;
				}
			}
		}

		// 取得失敗した端末を失敗リストに追加する
		public void AddFailed(string mac)
		{
			// Duplicates are not checked; the same MAC can be added more than once.
			FailedList.Add(mac);
		}

		/// <summary>
		/// With isSuccess true, returns only successful terminals; with false, every one. Terminals
		/// already marked as written are skipped, and those returned are marked, so a second call
		/// does not repeat them. The result is a new MAC-ordered list of the same objects.
		/// </summary>
		public HDPLCMngPLCTerminalList GetDBupdateList(bool isSuccess)
		{
			HDPLCMngPLCTerminalList ret_list = new HDPLCMngPLCTerminalList();

			for (int i = 0; i < ObjList.Count; i++)
			{
				var item = ObjList.GetItem(i);

				if (item.IsDBupdate)
				{
					continue;
				}
				if ((isSuccess && item.IsSuccess()) || !isSuccess)
				{
					item.IsDBupdate = true;
					ret_list.Add(item);
				}
			}
			return ret_list;
		}

		// 指定リストの端末を削除する
		// 主にリストのHOP数別リストから、マスタとリンクが張られていない端末を排除するときに利用する
		public void RemoveUnAssociatedMac(HDPLCMngPLCTerminalList term_list)
		{
			// Removes by object from the shared list; call Reset afterwards so the taken flags
			// line up with positions again.
			for (int i = 0; i < term_list.Count; i++)
			{
				HDPLCMngPLCTerminal term = term_list.GetItem(i);
				ObjList.Remove(term);
			}
		}

		public void SetUpdateFlagsToTerminalList(List<HDPLCMngPLCTerminal> term_list, HDPLCMngPLCTerminal.UpdateGet updateSuccessed)
		{
			// A null term_list applies the flags to every terminal in ObjList.
			if (term_list == null)
			{
				for (int i = 0; i < ObjList.Count; i++)
				{
					ObjList.GetItem(i).SetUpdateFlags(updateSuccessed);
				}
				return;
			}

			foreach (var term in term_list)
			{
				term.SetUpdateFlags(updateSuccessed);
			}
		}

		public void ResetUpdateFlagsToTerminalList(List<HDPLCMngPLCTerminal> term_list, HDPLCMngPLCTerminal.UpdateGet updateSuccessed)
		{
			// A null term_list resets the flags on every terminal in ObjList.
			if (term_list == null)
			{
				for (int i = 0; i < ObjList.Count; i++)
				{
					ObjList.GetItem(i).ResetUpdateFlags(updateSuccessed);
				}
				return;
			}

			foreach (var term in term_list)
			{
				term.ResetUpdateFlags(updateSuccessed);
			}
		}

		/// <summary>
		/// Unlike ResetUpdateFlagsToTerminalList, term_list must not be null here.
		/// </summary>
		public void ResetUpdateFlags(List<HDPLCMngPLCTerminal> term_list, HDPLCMngPLCTerminal.UpdateGet updatef)
		{
			foreach (var term in term_list)
			{
				term.ResetUpdateFlags(updatef);
			}
		}

		// 指定の更新状態のビットと、それ以外のビットの両方が立っている端末のみをリストにして返す
		public List<HDPLCMngPLCTerminal> GetMatchedUpdateFlagTerminals(List<HDPLCMngPLCTerminal> term_list, HDPLCMngPLCTerminal.UpdateGet updatef)
		{
			// Matches only when at least one given bit and at least one other bit are set. With
			// updatef A, flags A|B match, while A alone or B alone does not.
			List<HDPLCMngPLCTerminal> match_list = new List<HDPLCMngPLCTerminal>();

			foreach (var term in term_list)
			{
				if (((term.UpdateFlags & updatef) != HDPLCMngPLCTerminal.UpdateGet.NONE)
					&&
					((term.UpdateFlags & (~updatef)) != HDPLCMngPLCTerminal.UpdateGet.NONE))
				{
					match_list.Add(term);
				}
			}

			return match_list;
		}

		// 指定の更新状態がビット列で立っている端末のみをリストにして返す
		public List<HDPLCMngPLCTerminal> GetMatchedOnlyUpdateFlagTerminals(List<HDPLCMngPLCTerminal> term_list, HDPLCMngPLCTerminal.UpdateGet updatef)
		{
			List<HDPLCMngPLCTerminal> match_list = new List<HDPLCMngPLCTerminal>();

			foreach (var term in term_list)
			{
				if ((term.UpdateFlags & updatef) != HDPLCMngPLCTerminal.UpdateGet.NONE)
				{
					match_list.Add(term);
				}
			}

			return match_list;
		}

		public HDPLCMngPLCTerminal.UpdateGet GetUpdateFlags(List<HDPLCMngPLCTerminal> term_list)
		{
			// Returns the OR of all terminals' flags, NONE for an empty list. It also stores each
			// terminal's current flags in preUpdateFlags as a side effect.
			HDPLCMngPLCTerminal.UpdateGet flags = HDPLCMngPLCTerminal.UpdateGet.NONE;

			foreach (var term in term_list)
			{
				flags |= term.UpdateFlags;
				term.preUpdateFlags = term.UpdateFlags;
			}

			return flags;
		}

		/**********************************************
		 * Utility
		 **********************************************/
		protected bool IsTargetMac(string mac)
		{
			// Case-sensitive linear match; a null target list counts as no match.
			if (TargetMacList == null)
			{
				return false;
			}
			foreach (var org_mac in TargetMacList)
			{
				if (mac == org_mac)
				{
					return true;
				}
			}
			return false;
		}

	}

}
