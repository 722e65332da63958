/*
 * Runs QoS policy get, set and delete requests for PLC terminals on a worker thread.
 * RequestQosParam passes the event to StartThread, and Run picks a handler by event ID. Each
 * handler looks the terminal up in the list given to NotifyList, points the runner given to
 * NotifyRunner at that terminal's MAC and build info, and then sends flash QoS policy commands.
 * Results go back through the request's callback, and set also reports progress after each
 * terminal. NotifyList and NotifyRunner must be called before any request, because the handlers
 * use both fields without checking them.
 */
using System;
using System.Collections.Generic;

using hdplcmnt;
using HDPLC_CMD_RUNNER;

namespace HDPLC_MANAGER
{
    public class HDPLCTerminalInfoUpdateQos : AbstractThread
    {
        /// <summary>
        /// Used to look up each terminal by MAC string; it stays null until NotifyList is called.
        /// </summary>
        protected HDPLCMngPLCTerminalList ObjList;
        /// <summary>
        /// One runner is shared by all requests, and its target and build info are overwritten for
        /// each terminal, so commands go to whichever terminal was configured last.
        /// </summary>
        protected HDPLCCommandRunner ObjRunner;

        public HDPLCTerminalInfoUpdateQos() : base()
        {
        }

        public void Start()
        {
        }
        /// <summary>
        /// Qos要求
        /// </summary>
        /// <param name="evt"></param>
        /// <returns></returns>
        public bool RequestQosParam(AbstractEventArgs evt)
        {
            // Always returns true; the outcome of the QoS operation is reported only through the
            // event's callback.
            StartThread(evt);
            return true;
        }

        /// <summary>
        /// 端末リスト通知
        /// </summary>
        /// <param name="obj"></param>
        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            ObjList = obj;
        }

        /// <summary>
        /// 実行オブジェクト通知
        /// </summary>
        /// <param name="obj"></param>
        public void NotifyRunner(HDPLCCommandRunner obj)
        {
            ObjRunner = obj;
        }

        /// <summary>
        /// スレッド処理
        /// </summary>
        /// <param name="evt"></param>
        protected override void Run(AbstractEventArgs evt)
        {
            // Events with any other ID are ignored. The `as` casts yield null if the event object
            // is not of the expected type.
            switch(evt.EventID)
            {
                // Qos
                case (Int32)HDPLCMngEventIDDef.REQ_TERM_GET_QOS:
                    FuncGetTermQos(evt as ReqGetQosPramEvent);
                    break;
                // Qos
                case (Int32)HDPLCMngEventIDDef.REQ_TERM_SET_QOS:
                    FuncSetTermQos(evt as ReqSetQosPramEvent);
                    break;
                // Qos
                case (Int32)HDPLCMngEventIDDef.REQ_TERM_DEL_QOS:
                    FuncDelTermQos(evt as ReqDelQosPramEvent);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 端末情報取得処理
        /// </summary>
        /// <param name="evt"></param>
        protected virtual void FuncGetTermQos(ReqGetQosPramEvent evt)
        {
            String mac_addr = evt.Mac;
            List<QosRule> rsqlist;
            HDPLCMngPLCTerminal obj_terminal;
            // Never changed, so every get response reports multicast as enabled.
            bool is_enable_multicast = true;
            
            obj_terminal = ObjList.GetTerminalInfo(mac_addr);
            // The runner's base MAC, target and build info are set before any command, because the
            // request methods below rely on this state rather than on their mac argument.
            ObjRunner.SetLocalMacToBaseMac();
            ObjRunner.SetSendParam(mac_addr);
            ObjRunner.SetBuildInfo(obj_terminal.GetBuildInfo());

            // BCP2 terminals are read without a count query, scanning up to 6 slots. Other
            // terminals query the stored count first and scan up to 32 slots.
            if (obj_terminal.IsBCP2())
            {
                rsqlist = RequestGetFlashQosPolicyExt(evt.Mac, false, 6);
            }
            else
            {
                rsqlist = RequestGetFlashQosPolicyExt(evt.Mac, true, 32);
            }

            // イベント通知
            AnsGetTermQos(evt.Mac, rsqlist, is_enable_multicast, evt);
        }

        /// <summary>
        /// Qos設定処理
        /// </summary>
        /// <param name="evt"></param>
        protected virtual void FuncSetTermQos(ReqSetQosPramEvent evt)
        {
            List<int> item_rslt = new List<int>();
            Int32 ret;
            HDPLCMngPLCTerminal obj_terminal;
            int index = 0;
            Int32 minAllowdId;
            // One progress event object is reused for every terminal with Fin false; the final
            // AnsSetTermQos call sends a separate object with Fin true.
            AnsSetQosPramEvent ans_evt = new AnsSetQosPramEvent();
            if (evt.CallBack != null)
            {
                ans_evt.Fin = false;
            }
            foreach (String obj in evt.MacList)
            {
                obj_terminal = ObjList.GetTerminalInfo(obj);
                ObjRunner.SetLocalMacToBaseMac();
                ObjRunner.SetSendParam(obj);
                ObjRunner.SetBuildInfo(obj_terminal.GetBuildInfo());

                // Existing policies are cleared before writing. If the clear fails, the write is
                // skipped and that terminal records -1.
                ret = RequestDelFlashQosPolicyAll(obj);
                if (ret == 0)
                {
                    // For non-BCP2 terminals the first 2 rules of evt.Setting are not written, and
                    // the rest are sent with slot 0. BCP2 terminals get every rule in slots 1 to
                    // n.
                    minAllowdId = (obj_terminal.IsBCP2() == true) ? 0 : 2;
                    ret = RequestSetFlashQosPolicyExt(obj, evt.Setting, minAllowdId);
                }

                // Entries match MacList by index: 0 means success and -1 means failure.
                item_rslt.Add(ret);

                // イベント通知
                if (evt.CallBack != null)
                {
                    index++;
                    // Integer percentage; with 3 terminals the callbacks report 33, 66 and 100.
                    // Count is at least 1 inside the loop.
                    ans_evt.SuccessRateNum = (index * 100 / evt.MacList.Count);
                    evt.CallBack(ans_evt);
                }
            }

            // イベント通知
            AnsSetTermQos(evt.MacList, item_rslt, evt);
        }

        /// <summary>
        /// Qos削除処理
        /// </summary>
        /// <param name="evt"></param>
        protected virtual void FuncDelTermQos(ReqDelQosPramEvent evt)
        {
            List<int> item_rslt = new List<int>();
            Int32 ret;
            HDPLCMngPLCTerminal obj_terminal;

            foreach (String obj in evt.MacList)
            {
                obj_terminal = ObjList.GetTerminalInfo(obj);
                ObjRunner.SetLocalMacToBaseMac();
                ObjRunner.SetSendParam(obj);
                ObjRunner.SetBuildInfo(obj_terminal.GetBuildInfo());

                // A failed terminal does not stop the loop; each terminal's result is recorded in
                // turn.
                ret = RequestDelFlashQosPolicyAll(obj);
                
                item_rslt.Add(ret);
            }

            // イベント通知
            AnsDelTermQos(evt.MacList, item_rslt, evt);
        }

        /// <summary>
        ///   QoS設定数取得
        /// </summary>
        /// <param name="mac">mac</param>
        /// <returns></returns>
        public Int32 RequestGetFlashQosPolicyNum( String mac)
        {
            HDPLC_CMD.HDPLCCmdGetFlashQosPolicyNum ans;
            // Stays -1 when the reply is invalid, so callers cannot tell an invalid reply apart
            // from unsupported firmware.
            Int32 retnum = -1;

            // QoSポリシー設定数取得
            ans = ObjRunner.RunGetFlashQosPolicyNum();
            ans.ExtendRetry = 2;

            if( !ans.IsValidFirmVersion() )
            {
                // 未対応
                return -1;
            }

            if (ans.IsValid())
            {
                retnum = ans.PolicyNum;
            }
            return retnum;
        }

        /// <summary>
        ///   QoS設定取得
        /// </summary>
        /// <param name="mac">mac</param>
        /// <param name="isUseNum">番号取得</param>
        /// <param name="maxNum">最大取得数</param>
        /// <returns></returns>
        public List<QosRule> RequestGetFlashQosPolicyExt(String mac, bool isUseNum, Int32 maxNum)
        {
            HDPLC_CMD.HDPLCCmdGetFlashQosPolicyExt ans;
            Int32 getCounter;
            Int32 n;

            List<QosRule> retlist = null;

            // In count mode the terminal's stored policy count limits how many rules are
            // collected, and a negative count makes the method return null.
            if( isUseNum )
            {
                getCounter = RequestGetFlashQosPolicyNum(mac);
                if (getCounter < 0)
                {
                    return null;
                }
            }
            else
            {
                getCounter = maxNum;
            }

            retlist = new List<QosRule>();
            // Slots are numbered from 1. A slot is skipped if its reply is invalid or its Protocol
            // is 255. In count mode the first such slot ends the scan. Example: count 3 with slots
            // 1 to 3 valid stops after slot 3.
            for (n = 1; n <= maxNum; n++)
            {
                // QoSポリシー取得
                ans = ObjRunner.RunGetFlashQosPolicyExt(n);
                // Rules already collected are discarded; the null result is passed on to
                // AnsGetTermQos as RstList.
                if (!ans.IsValidFirmVersion())
                {
                    // 未対応
                    return null;
                }

                if (ans.IsValid() && ans.QosParam.Protocol != 255)
                {
                    retlist.Add(ans.QosParam);
                    if (retlist.Count >= getCounter)
                    {
                        // 必要個数取得済みなら終了
                        break;
                    }
                }
                else if (isUseNum)
                {
                    break;
                }
            }

            return retlist;
        }

        /// <summary>
        ///   QoS設定
        /// </summary>
        /// <param name="mac">対象端末</param>
        /// <param name="qoslist">QoS設定</param>
        /// <returns></returns>
        public Int32 RequestSetFlashQosPolicyExt(String mac, List<QosRule> qoslist,Int32 minAllowedID)
        {
            HDPLC_CMD.HDPLCCmdSetFlashQosPolicyExt ans;
            // n is the 1-based position of the rule in qoslist.
            Int32 n = 1;

            foreach (QosRule qrule in qoslist)
            {
                // Rules at positions up to minAllowedID are skipped. Example: minAllowedID 2 with
                // four rules sends rules 3 and 4, both with slot 0; minAllowedID 0 sends all four
                // with slots 1 to 4.
                if (n > minAllowedID)
                {
                    // QoSポリシー設定
                    ans = ObjRunner.RunSetFlashQosPolicyExt((minAllowedID > 0) ? 0 : n, qrule);
                    // Returns at the first failure, and rules already written stay on the
                    // terminal.
                    if (!ans.IsValidFirmVersion())
                    {
                        // 未対応
                        return -1;
                    }

                    if (!ans.IsValid())
                    {
                        // 異常
                        return -1;
                    }
                }
                n++;
            }

            return 0;
        }

        /// <summary>
        ///   QoS削除
        /// </summary>
        /// <param name="mac">対象端末</param>
        /// <returns></returns>
        public Int32 RequestDelFlashQosPolicyAll(String mac)
        {
            HDPLC_CMD.HDPLCCmdDelFlashQosPolicy ans;

                // QoSポリシー削除
                ans = ObjRunner.RunDelFlashQosPolicy(0);
                if (!ans.IsValidFirmVersion())
                {
                    // 未対応
                    return -1;
                }

                if (!ans.IsValid())
                {
                    // 異常
                    return -1;
                }

            return 0;
        }
        #region event ans class
        /// <summary>
        /// Qos応答イベント
        /// </summary>
        /// <param name="mac_addr"></param>
        /// <param name="qoslist"></param>
        protected void AnsGetTermQos(String mac_addr, List<QosRule> qoslist,bool isEnableMulticast, ReqGetQosPramEvent req_evt)
        {
            AnsGetQosPramEvent rslt = new AnsGetQosPramEvent();

            // Without a callback the request is still carried out but nothing is reported.
            if (req_evt.CallBack == null)
            {
                return;
            }
            rslt.CallBack = req_evt.CallBack;
            rslt.EnableMultiCast = isEnableMulticast;
            rslt.RstList = qoslist;

            // The callback receives the response object, which carries the callback itself.
            rslt.CallBack(rslt);
        }

        /// <summary>
        /// Qos設定応答イベント
        /// </summary>
        /// <param name="macList"></param>
        /// <param name="rslt_list"></param>
        protected void AnsSetTermQos(List<String> macList, List<Int32> rslt_list, ReqSetQosPramEvent req_evt)
        {
            AnsSetQosPramEvent rslt = new AnsSetQosPramEvent();

            if (req_evt.CallBack == null)
            {
                return;
            }
            rslt.CallBack = req_evt.CallBack;
            rslt.MacList = macList;
            rslt.RstList = rslt_list;
            // Progress events from FuncSetTermQos carry no MacList or RstList, so only this event
            // holds the per-terminal results.
            rslt.Fin = true;    // 最後のイベントだけTrue
            rslt.CallBack(rslt);
        }

        /// <summary>
        /// Qos削除応答イベント
        /// </summary>
        /// <param name="macList"></param>
        /// <param name="rslt_list"></param>
        protected void AnsDelTermQos(List<String> macList, List<Int32> rslt_list, ReqDelQosPramEvent req_evt)
        {
            AnsDelQosPramEvent rslt = new AnsDelQosPramEvent();

            if (req_evt.CallBack == null)
            {
                return;
            }
            rslt.CallBack = req_evt.CallBack;
            rslt.MacList = macList;
            rslt.RstList = rslt_list;
            // Delete sends only this one response, with no progress events and no Fin flag set.
            rslt.CallBack(rslt);
        }
        #endregion
    }
}
