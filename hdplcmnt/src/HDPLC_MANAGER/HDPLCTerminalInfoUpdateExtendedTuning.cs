/*
 * Applies one extended tuning setting to a list of terminals on a worker thread. Run pulls batches
 * of terminals from the list iterator and sends each batch every command group that the setting
 * enables (QoS policy, CE, CE threshold, BC). It reports progress through the request callback
 * after each batch and sends a final answer with the combined result per MAC. NotifyList must be
 * called before StartSetExtendedTuningParam or GET_MAX_ITEM, because both use the iterator it
 * creates.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using HDPLC_ACCESS;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;

namespace HDPLC_MANAGER
{
	//***************************************************************************************
	//	ユーザーインターフェースから呼ばれる指示受付関数
	//***************************************************************************************
	public class HDPLCTerminalInfoUpdateExtendedTuning : hdplcmnt.AbstractThread
	{
		protected HDPLCMngPLCTerminalList ObjList = null;
		/// <summary>
		/// Iterator over ObjList, created by NotifyList; Run resets it and gives it the requested
		/// MACs before taking batches.
		/// </summary>
		protected HDPLCMngPLCTerminalListIterator ObjListIter = null;
		protected HDPLC_CMD_RUNNER.HDPLCCommandRunner ObjRunner = null;
		protected HDPLCTerminalInfoDB ObjDB = null;

		public HDPLCTerminalInfoUpdateExtendedTuning()
		{

		}

		public void Start()
		{
		}

		public bool StartSetExtendedTuningParam(ReqExtendedTuningParamEvent ev)
		{
			ObjListIter.Reset();
			StartThread(ev);
			return (true);
		}

		public void NotifyList(HDPLCMngPLCTerminalList obj)
		{
			ObjList = obj;
			ObjListIter = new HDPLCMngPLCTerminalListIterator(obj);
		}

		public void NotifyRunner(HDPLC_CMD_RUNNER.HDPLCCommandRunner obj)
		{
			ObjRunner = obj;
		}

		public void NotifyDB(HDPLCTerminalInfoDB obj)
		{
			ObjDB = obj;
		}

		/// <summary>
		/// Write-only; the value is passed to the iterator.
		/// </summary>
		public int GET_MAX_ITEM
		{
			set { ObjListIter.GET_MAX_ITEM = value; }
		}

		protected override void Run(hdplcmnt.AbstractEventArgs ev)
		{
			ReqExtendedTuningParamEvent request = ev as ReqExtendedTuningParamEvent;

			List<HDPLCMngPLCTerminal> termlist = new List<HDPLCMngPLCTerminal>();
			List<string> target_mac_list = new List<string>();
			List<int> ret_list = new List<int>();
			List<string> rslt_mac_list = new List<string>();
			List<int> rslt_list = new List<int>();

			AnsExtendedTuningParamEvent ans_event = new AnsExtendedTuningParamEvent();
			int count = 0;

			ObjRunner.SetLocalMacToBaseMac();

			//1.target_mac_listを抽出
			ObjListIter.Reset();
			// A copy is passed, so the iterator does not share the request's list.
			ObjListIter.SetTergetMacList(new List<string>(request.MacList));

			if (ev.CallBack != null)
			{
				ans_event.Fin = false;
			}

			while (true)
			{
				// Returns the next batch of requested terminals, and an empty list once all have
				// been taken, which ends the loop.
				termlist = ObjListIter.ExtractTerminalList(false, false, false, true, false, false, HDPLCMngPLCTerminal.UpdateGet.UPDATEGET_NO);

				if (termlist.Count == 0)
				{
					break;
				}

				//2.コマンド発行
				HDPLCMngPLCTerminal term = termlist[0];
				target_mac_list = ObjList.ToMacList(termlist).Cast<string>().ToList();

				// The whole batch is sent with the build info of its first terminal.
				ret_list = SendCommand(target_mac_list, term.GetBuildInfo(), request.Setting);

				//3.設定結果リスト作成
				if (ret_list != null)
				{
					rslt_mac_list.AddRange(target_mac_list);
					rslt_list.AddRange(ret_list);
				}

				if (ev.CallBack != null)
				{
					count += target_mac_list.Count;
					// Progress percentage with integer division; for example, after 3 of 7 MACs it
					// is 300 / 7 = 42.
					ans_event.SuccessRateNum = ((count) * 100) / (request.MacList.Count);
					ev.CallBack(ans_event);
				}
			}

			//4.完了通知
			Callback(request, rslt_mac_list, rslt_list);

			// Called after the final answer has been sent.
			base.Run(ev);
		}

		/// <summary>
		/// Sends the enabled groups in a fixed order and merges their per-MAC results into one
		/// list. A MAC's first non-zero code is kept.
		/// </summary>
		protected virtual List<int> SendCommand(List<string> mac_list, hdplcmnt.BuildInfo build_info, hdplcmnt.ExtendedTuningSetting setting)
		{
			List<int> ret_list;
			List<int> rslt_list = new List<int>();

			if (setting.ReqQosPolicy == true)
			{
				ret_list = SendSetDEPInfo(mac_list, build_info, setting);
                MergeResultList(ret_list, ref rslt_list);
			}

			if (setting.ReqCE == true)
			{
				ret_list = SendSetCEPInfo(mac_list, build_info, setting);
				MergeResultList(ret_list, ref rslt_list);
			}

			if (setting.ReqCEThreshold == true)
			{
				ret_list = SendSetCEPThreshInfo(mac_list, build_info, setting);
				MergeResultList(ret_list, ref rslt_list);
			}

			if (setting.ReqBC == true)
			{
				ret_list = SendSetBCInfo(mac_list, build_info, setting);
                MergeResultList(ret_list, ref rslt_list);
			}
			return rslt_list;
		}

		/// <summary>
		/// Returns null for an empty MAC list or a disabled group. Otherwise it sends one command
		/// to every MAC, copies the setting into each terminal's record, and builds one result per
		/// MAC: 0 when that MAC's unpacked reply is valid, HDPLCAccess.FAILED otherwise. The other
		/// three Send methods follow the same pattern.
		/// </summary>
		protected List<int> SendSetDEPInfo(List<string> req_mac_list, hdplcmnt.BuildInfo build_info, hdplcmnt.ExtendedTuningSetting setting)
		{
			HDPLC_CMD.HDPLCCmdSetDEPInfo cmd;
			HDPLCMngPLCTerminal term;
			List<int> ret_list = new List<int>();
			int i = 0;

			if (req_mac_list.Count == 0)
			{
				return null;
			}

			if (setting.ReqQosPolicy == false)
			{
				return null;
			}

			ObjRunner.SetSendParam(new List<string>(req_mac_list));
			ObjRunner.SetBuildInfo(build_info);
			cmd = ObjRunner.RunSetDEPInfo(setting.CtrlRetry,
											setting.DataRetry,
											setting.DofRetry,
											setting.CtrlLifeTime,
											setting.DataLifeTime,
											setting.DataKeepTime);

			for (i = 0; i < req_mac_list.Count; i++)
			{
				term = ObjList.GetTerminalInfo(req_mac_list[i]);
				// The setting is copied into the terminal record whether or not the device
				// accepted it.
				setting.ApplyCurrentSettingsToPLCTerminal(term);

				// Index i selects the reply for req_mac_list[i], so results stay in MAC order.
				ObjRunner.UnpackReadData(cmd, i);
				if (cmd.IsValid())
				{
					ret_list.Add(0);
				}
				else
				{
					ret_list.Add(HDPLCAccess.FAILED);
				}
			}
			return ret_list;
		}

		protected List<int> SendSetCEPInfo(List<string> req_mac_list, hdplcmnt.BuildInfo build_info, hdplcmnt.ExtendedTuningSetting setting)
		{
			HDPLC_CMD.HDPLCCmdSetCEPInfo cmd;
			HDPLCMngPLCTerminal term;
			List<int> ret_list = new List<int>();
			int i = 0;

			if (req_mac_list.Count == 0)
			{
				return null;
			}

			if (setting.ReqCE == false)
			{
				return null;
			}

			ObjRunner.SetSendParam(new List<string>(req_mac_list));
			ObjRunner.SetBuildInfo(build_info);
			cmd = ObjRunner.RunSetCEPInfo(Convert.ToInt16(setting.CEFunctionSet),
			                              Convert.ToInt16(setting.VariantIntervalSet),
			                              Convert.ToInt16(setting.WERRFunctionSet),
										  setting.CEFlgWerr,
										  ConvertAdjustThreshold(setting.AdjustThresh),
										  setting.CEInterval,
										  setting.TmAgingTime,
										  setting.CERetryTrigger,
										  setting.FCINRRetryTrigger);

			for (i = 0; i < req_mac_list.Count; i++)
			{
				term = ObjList.GetTerminalInfo(req_mac_list[i]);
				setting.ApplyCurrentSettingsToPLCTerminal(term);

				ObjRunner.UnpackReadData(cmd, i);
				if (cmd.IsValid())
				{
					ret_list.Add(0);
				}
				else
				{
					ret_list.Add(HDPLCAccess.FAILED);
				}
			}
			return ret_list;
		}

		protected List<int> SendSetCEPThreshInfo(List<string> req_mac_list, hdplcmnt.BuildInfo build_info, hdplcmnt.ExtendedTuningSetting setting)
		{
			HDPLC_CMD.HDPLCCmdSetCEPThreshInfo cmd;
			HDPLCMngPLCTerminal term;
			List<int> ret_list = new List<int>();
			int i = 0;

			int[,] int_ce_thr = new int[12, 6];

			if (req_mac_list.Count == 0)
			{
				return null;
			}

			if (setting.ReqCEThreshold == false)
			{
				return null;
			}

			// The threshold table is exported as a 12 by 6 int array before sending.
			int_ce_thr = setting.CeThresh.ExportToInt();

			ObjRunner.SetSendParam(new List<string>(req_mac_list));
			ObjRunner.SetBuildInfo(build_info);
			cmd = ObjRunner.RunSetCEPThreshInfo(int_ce_thr);

			for (i = 0; i < req_mac_list.Count; i++)
			{
				term = ObjList.GetTerminalInfo(req_mac_list[i]);
				setting.ApplyCurrentSettingsToPLCTerminal(term);

				ObjRunner.UnpackReadData(cmd, i);
				if (cmd.IsValid())
				{
					ret_list.Add(0);
				}
				else
				{
					ret_list.Add(HDPLCAccess.FAILED);
				}
			}
			return ret_list;
		}

		protected List<int> SendSetBCInfo(List<string> req_mac_list, hdplcmnt.BuildInfo build_info, hdplcmnt.ExtendedTuningSetting setting)
		{
			HDPLC_CMD.HDPLCCmdSetFlashBccon cmd;
			HDPLCMngPLCTerminal term;
			List<int> ret_list = new List<int>();
			int i = 0;

			if (req_mac_list.Count == 0)
			{
				return null;
			}

			if (setting.ReqBC == false)
			{
				return null;
			}

			ObjRunner.SetSendParam(new List<string>(req_mac_list));
			ObjRunner.SetBuildInfo(build_info);
			cmd = ObjRunner.RunSetFlashBccon(setting.BCconFlg,
				setting.BCconMaxconNum,
				setting.BCpriority, 
				setting.BCconWaitLimit,
				setting.BCconFLWaitLimit,
				setting.BCconENQWaitLimit);

			for (i = 0; i < req_mac_list.Count; i++)
			{
				term = ObjList.GetTerminalInfo(req_mac_list[i]);
				setting.ApplyCurrentSettingsToPLCTerminal(term);

				ObjRunner.UnpackReadData(cmd, i);
				if (cmd.IsValid())
				{
					ret_list.Add(0);
				}
				else
				{
					ret_list.Add(HDPLCAccess.FAILED);
				}
			}
			return ret_list;
		}

		/// <summary>
		/// Starts from a copy of the first group's list. After that it only replaces a 0 with a
		/// non-zero code. For example, [0, 0, 0] merged with [0, F, 0] and then [F, 0, 0] gives [F,
		/// F, 0].
		/// </summary>
		protected List<int> MergeResultList(List<int> ret_list, ref List<int> rslt_list)
		{
			if (rslt_list.Count == 0)
			{
				rslt_list.AddRange(ret_list);
			}

			for (int i = 0; i < ret_list.Count; i++)
			{
				if ((rslt_list[i] == 0) && (ret_list[i] != 0))
				{
					rslt_list[i] = ret_list[i];
				}
			}
			return rslt_list;
		}
		//***************************************************************************************
		//	共通情報設定応答（完了通知）
		//***************************************************************************************
		protected virtual void Callback(ReqExtendedTuningParamEvent ev, List<string> mac_list, List<int> rslt_list)
		{
			// The final answer is marked Fin and carries copies of the MAC and result lists; the
			// progress answers in Run have Fin false.
			AnsExtendedTuningParamEvent ans_event = new AnsExtendedTuningParamEvent();

			ans_event.MacList = new List<string>();
			ans_event.RstList = new List<int>();
			ans_event.Fin = true;

			foreach (string addr in mac_list)
			{
				ans_event.MacList.Add((string)addr.Clone());
			}

			for (int i = 0; i < rslt_list.Count; i++)
			{
				ans_event.RstList.Add(rslt_list[i]);
			}

			if (ev.CallBack != null)
			{
				ev.CallBack(ans_event);
			}
		}

		/// <summary>
		/// Expresses the threshold in steps of 0.25, truncated toward zero, and returns 0 when the
		/// step count falls outside -128..127. For example, 1.3 gives 5, and 40 gives 160, which
		/// returns 0. A negative value such as -2.0 gives -8, stored in the default unchecked
		/// context as byte 248.
		/// </summary>
		protected byte ConvertAdjustThreshold(decimal adjust_thresh)
		{
			int ret;

			ret = (int)(adjust_thresh / (decimal)0.25);

			if ((ret > 127) || (ret < -128))
			{
				return 0;
			}

			return (byte)ret;
		}
	}
}
