/*
 * Handles AFC requests from the user interface on a worker thread: a get request reads a
 * terminal's MAC filtering setting and its terminal MAC list, and a set request writes them. Run
 * picks the handler by event ID. Each handler targets the terminal found in ObjList through the
 * command runner and answers through the request's callback. NotifyList and NotifyRunner must be
 * called before any request.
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
	public class HDPLCTerminalInfoUpdateAFC : hdplcmnt.AbstractThread
	{
		protected HDPLCMngPLCTerminalList ObjList = null;
		protected HDPLC_CMD_RUNNER.HDPLCCommandRunner ObjRunner = null;

		public HDPLCTerminalInfoUpdateAFC()
		{
		}

		public void Start()
		{
		}

		//--------------------------------------------
		// 	アプリケーション層からのイベント通知受付 
		//--------------------------------------------
		public bool	RequestAFCParam(hdplcmnt.AbstractEventArgs evt)
		{
			// イベントの種類を見てスレッド起動
			// 今回はイベントを問わずに一つの処理を行わせる
			StartThread(evt);
			// Always returns true. The event only starts the thread; Run decides what to do and
			// ignores IDs other than get and set AFC.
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
			// The event is cast to the request type that matches its ID, so the ID and the event
			// class must agree.
			switch (evt.EventID)
			{
				case (int)HDPLCCmdEvents.EVT_REQ_GETAFC:
					FuncGetAfc((ReqAFCGetEvent)evt);
					break;
				case (int)HDPLCCmdEvents.EVT_REQ_SETAFC:
					FuncSetAfc((ReqAFCSetEvent)evt);
					break;
				default:
					break;
			}
		}
		//***************************************************************************************
		//	AFC情報取得
		//***************************************************************************************
		protected virtual void FuncGetAfc(ReqAFCGetEvent evt)
		{
			// The runner is pointed at the requested terminal with its build info before the
			// command is sent.
			string mac = evt.Mac;

			HDPLCMngPLCTerminal target_term = ObjList.GetTerminalInfo(mac);

			ObjRunner.SetLocalMacToBaseMac();
			ObjRunner.SetSendParam(mac);
			ObjRunner.SetBuildInfo(target_term.GetBuildInfo());

			List<string> termmaclist;
			int macfiltering;
			RequestGetAfc(out macfiltering, out termmaclist);
			// Stored even on failure, in which case the value is -1.
			target_term.TermLimitFunc	= macfiltering;
			AnsGetAfc(macfiltering, termmaclist, evt);

		}

		//***************************************************************************************
		//	AFC情報設定
		//***************************************************************************************
		protected virtual void FuncSetAfc(ReqAFCSetEvent evt)
		{
			new AnsAFCSetEvent();
			int ret;
			// The set request uses the same runner setup as the get request.
			HDPLCMngPLCTerminal target_term = ObjList.GetTerminalInfo(evt.Mac);

			ObjRunner.SetLocalMacToBaseMac();
			ObjRunner.SetSendParam(evt.Mac);
			ObjRunner.SetBuildInfo(target_term.GetBuildInfo());

			ret = RequestSetAfc(evt.MacFiltering, evt.TermMacList);

			AnsSetAfc(ret, evt);
		}
		//***************************************************************************************
		//	AFC情報取得
		//***************************************************************************************
		public int RequestGetAfc(out int macfiltering, out List<string> termmaclist)
		{
			HDPLC_CMD.HDPLCCmdGetFlashAfc afc_info;

			// Defaults returned on every failure path.
			macfiltering = -1;
			termmaclist = null;

			afc_info = ObjRunner.RunGetFlashAfc();
			// An unsupported firmware version and an invalid reply both return -1 with the
			// defaults unchanged; 0 means both outputs hold the device values.
			if (afc_info.IsValidFirmVersion())
            {
			    if (! afc_info.IsValid())
			    {
				    return -1;
			    }
      			macfiltering = afc_info.MacFiltering;
			    termmaclist = afc_info.MacAddressList;
			    return 0;
            }
		    return -1;
		}

		//***************************************************************************************
		//	AFC情報設定
		//***************************************************************************************
		public int RequestSetAfc(int macfiltering, List<string> termmaclist)
		{
			HDPLC_CMD.HDPLCCmdSetFlashAfc afc_info;

			afc_info = ObjRunner.RunSetFlashAfc(macfiltering, termmaclist);
			// Same rule as the get request: -1 for unsupported firmware or an invalid reply,
			// otherwise 0.
			if (afc_info.IsValidFirmVersion())
            {

			    if (!afc_info.IsValid())
			    {
				    return -1;
			    }
			    return 0;
            }
		    return -1;
		}

		//***************************************************************************************
		//	AFC情報応答
		//***************************************************************************************
		protected void AnsGetAfc(int macfiltering, List<string> termmaclist, 
									ReqAFCGetEvent req_evt)
		{
			AnsAFCGetEvent ans_evt = new AnsAFCGetEvent();

			// Without a callback nothing is reported; otherwise the values are passed through
			// unchanged, including -1 and a null list after a failed read.
			if(req_evt.CallBack == null)
			{
				return;
			}

			ans_evt.CallBack = req_evt.CallBack;
			ans_evt.MacFiltering = macfiltering;
			ans_evt.TermMacList = termmaclist;

			ans_evt.CallBack(ans_evt);
		}

		//***************************************************************************************
		//	AFC情報設定応答
		//***************************************************************************************
		protected void AnsSetAfc(int rslt,
									ReqAFCSetEvent req_evt)
		{
			AnsAFCSetEvent ans_evt = new AnsAFCSetEvent();

			if(req_evt.CallBack == null)
			{
				return;
			}

			ans_evt.CallBack	= req_evt.CallBack;
			ans_evt.Result		= rslt;

			ans_evt.CallBack(ans_evt);
		}
	}
}
