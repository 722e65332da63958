/*
 * Reads a terminal's IPv6 address and prefix entries on a worker thread and returns them through
 * the request callback. Every event passed to RequestIPstackIPv6GetInfo is handled as an IPv6 get
 * request. The terminal's build info comes from ObjList, and the command goes through the runner,
 * so NotifyList and NotifyRunner must be called first.
 */
using System.Collections.Generic;
using HDPLC_ACCESS;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;

namespace HDPLC_MANAGER
{
	//***************************************************************************************
	//	ユーザーインターフェースから呼ばれる指示受付関数
	//***************************************************************************************
	public class HDPLCTerminalInfoUpdateIPstackInfoIpv6 : hdplcmnt.AbstractThread
	{
		protected HDPLCMngPLCTerminalList ObjList = null;
		protected HDPLC_CMD_RUNNER.HDPLCCommandRunner ObjRunner = null;

		public HDPLCTerminalInfoUpdateIPstackInfoIpv6()
		{
		}

		public void Start()
		{
		}
		//--------------------------------------------
		// 	アプリケーション層からのイベント通知受付 
		//--------------------------------------------
		public bool	RequestIPstackIPv6GetInfo(hdplcmnt.AbstractEventArgs evt)
		{
			// イベントの種類を見てスレッド起動
			// 今回はイベントを問わずに一つの処理を行わせる
			StartThread(evt);
			// Always returns true; the work runs on the thread.
			return(true);
		}

		//--------------------------------------------
		// 	参照インスタンスを保存
		//--------------------------------------------
		public void	NotifyList(HDPLCMngPLCTerminalList obj)
		{
			ObjList = obj;
		}

		public void NotifyRunner(HDPLC_CMD_RUNNER.HDPLCCommandRunner obj)
		{
			ObjRunner = obj;
		}
		//***************************************************************************************
		//	スレッド動作時のメイン処理
		//***************************************************************************************
		protected override void Run(hdplcmnt.AbstractEventArgs evt)
		{
			// IPv6情報取得
			FuncGetIPstackInfoIPv6((ReqIPstackIPv6GetEvent)evt);
		}
		//***************************************************************************************
		//	IPv6情報取得
		//***************************************************************************************
		protected virtual void FuncGetIPstackInfoIPv6(ReqIPstackIPv6GetEvent evt)
		{
			// The requested terminal must be in ObjList, because its build info is read before the
			// command is sent.
			string mac = evt.Mac;

			List<hdplcmnt.ip6AddrPrefixEntry> rstlist;
			HDPLCMngPLCTerminal target_term = ObjList.GetTerminalInfo(mac);

			ObjRunner.SetLocalMacToBaseMac();
			ObjRunner.SetSendParam(mac);
			ObjRunner.SetBuildInfo(target_term.GetBuildInfo());

			rstlist = RequestGetIPstackInfoIPv6(evt.Mac);

			AnsGetIPstackInfoIPv6(evt.Mac, rstlist, evt);
		}

		//***************************************************************************************
		//	IPv6情報取得
		//***************************************************************************************
		public List<hdplcmnt.ip6AddrPrefixEntry> RequestGetIPstackInfoIPv6(string mac)
		{
			// Returns null when the firmware version does not support the command and an empty
			// list when the reply is invalid. Otherwise it returns exactly four entries, so
			// ipv6Info must hold at least four.
			HDPLC_CMD.HDPLCCmdGetIPstackInfoIPv6 cmd;
			List<hdplcmnt.ip6AddrPrefixEntry> stacklist = new List<hdplcmnt.ip6AddrPrefixEntry>();
			cmd = ObjRunner.RunGetIPstackInfoIPv6();
			if (!cmd.IsValidFirmVersion())
			{
				return null;
			}
			ObjRunner.UnpackReadData(cmd, 0);
			if (cmd.IsValid())
			{
				for (int i = 0; i < 4; i++)
				{
					stacklist.Add(cmd.ipv6Info[i]);
				}
			}
			return stacklist;
		}

		//***************************************************************************************
		//	IP6情報取得
		//***************************************************************************************
		protected void AnsGetIPstackInfoIPv6(string mac_addr, List<hdplcmnt.ip6AddrPrefixEntry> rstlist, ReqIPstackIPv6GetEvent req_evt)
		{
			AnsIPstackIPv6GetEvent ans_evt = new AnsIPstackIPv6GetEvent();

			// Without a callback nothing is reported; otherwise the list goes out as is, including
			// null or empty.
			if(req_evt.CallBack == null)
			{
				return;
			}

			ans_evt.CallBack = req_evt.CallBack;
			ans_evt.RstList = rstlist;

			ans_evt.CallBack(ans_evt);
		}
	}
}
