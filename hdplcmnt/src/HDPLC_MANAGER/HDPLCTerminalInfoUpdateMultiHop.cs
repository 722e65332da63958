/*
 * Applies multi-hop settings to a requested set of PLC terminals on a worker thread. Run pulls the
 * requested terminals from the shared list in batches through the iterator. For each batch,
 * SendCommand sends up to three kinds of settings, CMSR, CONAPP and authentication, each chosen by
 * a flag in the MultiHopSetting. The per-terminal codes from those sends are merged so each
 * terminal keeps its first failure, then gathered across batches and delivered through progress
 * reports and a final answer on the request's callback. NotifyList, NotifyRunner and NotifyDB wire
 * in the shared objects and must come before StartSetMultiHopParam or the GET_MAX_ITEM setter.
 */
using System.Collections.Generic;
using System.Linq;
using hdplcmnt;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;
using SQLITE_MANAGER;
using HDPLC_ACCESS;

namespace HDPLC_MANAGER {
    public class HDPLCTerminalInfoUpdateMultiHop : AbstractThread {
        protected HDPLCMngPLCTerminalList ObjList;
        protected HDPLCMngPLCTerminalListIterator ObjListIter;
        protected HDPLCCommandRunner ObjRunner;
        protected HDPLCTerminalInfoDB ObjDB;

        /// <summary>
        /// Stored here and also forwarded to the iterator by the GET_MAX_ITEM setter.
        /// </summary>
        private int _GET_MAX_ITEM = 20;

        //Constructor//
        public HDPLCTerminalInfoUpdateMultiHop() {}

        //Function//
        public void Start() {}
       
        /// <summary>
        /// Resets the iterator before queuing the request, and Run resets it again before use.
        /// Always returns true.
        /// </summary>
        public bool StartSetMultiHopParam(ReqMultiHopParamEvent ev) {
            ObjListIter.Reset();
            StartThread(ev);
            return true;
        }

        public void NotifyList(HDPLCMngPLCTerminalList obj) {
            ObjList = obj;
            ObjListIter = new HDPLCMngPLCTerminalListIterator(obj);
        }

        public void NotifyRunner(HDPLCCommandRunner obj) {
            ObjRunner = obj;
        }

        public void NotifyDB(HDPLCTerminalInfoDB obj) {
            ObjDB = obj;
        }

        public int GET_MAX_ITEM {
            get { return _GET_MAX_ITEM; }
            set
            {
                _GET_MAX_ITEM = value;
                // Needs NotifyList to have run first, because the iterator is only created there.
                ObjListIter.GET_MAX_ITEM = value;
            }
        }

        protected override void Run(AbstractEventArgs ev) {
            ReqMultiHopParamEvent req_ev = ev as ReqMultiHopParamEvent;
            HDPLCMngPLCTerminal term;
            List<HDPLCMngPLCTerminal> list = new List<HDPLCMngPLCTerminal>();
            List<string> req_mac_list = new List<string>();
            List<int> ret_list = new List<int>();
            List<string> rslt_mac_list = new List<string>();
            List<int> rslt_list = new List<int>();
            AnsMultiHopParamEvent ans = new AnsMultiHopParamEvent();
            int ratio = 0;

            ObjRunner.SetLocalMacToBaseMac();
            ObjListIter.Reset();
            // Only the MACs in the request are extracted, and the iterator gets its own copy of
            // the request's list.
            ObjListIter.SetTergetMacList(new List<string>(req_ev.MacList));
            if (ev.CallBack != null) {
                ans.Fin = false;
            }
            while (true) {
                // Each call returns the next batch of requested terminals, filtered by target MAC
                // and CMSR version; an empty batch ends the loop.
                list = ObjListIter.ExtractTerminalList(judge_no_req: false, judge_master_mac: false, judge_firm_ver: false, judge_target_mac: true, judge_bcp_ver: false, judge_cmsr_ver: true);
                if (list.Count == 0) {
                    break;
                }

                // The whole batch is sent with the build info of its first terminal.
                term = list[0];
                req_mac_list = ObjList.ToMacList(list).Cast<string>().ToList();
                ret_list = SendCommand(req_mac_list, term.GetBuildInfo(), req_ev.Setting);

                if (ret_list != null) {
                    rslt_mac_list.AddRange(req_mac_list);
                    rslt_list.AddRange(ret_list);
                }

                if (ev.CallBack != null) {
                    // Progress counts the terminals handled so far against the requested count:
                    // with 45 requested in batches of 20, 20 and 5, the callback sees 44, 88, then
                    // 100.
                    ratio += req_mac_list.Count;
                    ans.SuccessRateNum = ratio * 100 / req_ev.MacList.Count;
                    ev.CallBack.Invoke(ans);
                }
            }

            Callback(req_ev, rslt_mac_list, rslt_list);
            base.Run(ev);
        }
        /// <summary>
        /// Returns the merged codes for mac_list, where 0 means every requested send succeeded for
        /// that terminal; a flag that is off adds nothing, and with all flags off the list is
        /// empty.
        /// </summary>
        protected virtual List<int> SendCommand(List<string> mac_list, BuildInfo build_info, MultiHopSetting setting) {
            List<int> ret_list;
            List<int> rslt_list = new List<int>();

            if (setting.ReqCMSR) {
                ret_list = SendSetMHPParam(mac_list, build_info, setting);
                if (ret_list != null) {
                    MergeResultList(ret_list, ref rslt_list);
                }
            }

            if (setting.ReqCONAPP) {
                ret_list = SendSetCONAPPParam(mac_list, build_info, setting);
                MergeResultList(ret_list, ref rslt_list);
            }

            if (setting.ReqAuthentication) {
                ret_list = SendSetAuthenticationParam(mac_list, build_info, setting);
                if (ret_list != null) {
                    MergeResultList(ret_list, ref rslt_list);
                }
            }

            return rslt_list;
        }

        /// <summary>
        /// One command addresses every MAC in the batch, and each terminal's reply is then read by
        /// index. Returns null for an empty batch or an empty parameter set, which SendCommand then
        /// skips.
        /// </summary>
        protected List<int> SendSetMHPParam(List<string> req_mac_list, BuildInfo build_info, MultiHopSetting setting) {
            HDPLCCmdSetMHPParam cmd;
            HDPLCMngPLCTerminal term;
            MHPParamCMSR param;
            List<int> ret_list = new List<int>();
            int i = 0;

            if (req_mac_list.Count == 0) {
                return null;
            }

            // The CMSR parameter layout depends on whether the build uses CMSR v2.
            param = setting.CMSRParam(build_info.IsCMSRv2());
            if (param.GetLength() <= 0) {
                return null;
            }

            ObjRunner.SetSendParam(new List<string>(req_mac_list));
            ObjRunner.SetBuildInfo(build_info);
            cmd = ObjRunner.RunSetMHPParam(param);
            for (i = 0; i < req_mac_list.Count; i++) {
                term = ObjList.GetTerminalInfo(req_mac_list[i]);
                // The terminal object receives the new settings before its reply is checked, so it
                // is updated even when this terminal fails.
                setting.ApplyCurrentSettingsToPLCTerminal(term);
                ObjRunner.UnpackReadData(cmd, i);
                if (cmd.IsValid()) {
                    ret_list.Add(0);
                } else {
                    ret_list.Add(HDPLCAccess.FAILED);
                }
            }
            return ret_list;
        }

        /// <summary>
        /// Sends one command per terminal, unlike the CMSR and authentication sends, because node
        /// type, limit and MAC depend on each terminal's own mode.
        /// </summary>
        protected List<int> SendSetCONAPPParam(List<string> req_mac_list, BuildInfo build_info, MultiHopSetting setting) {
            HDPLCCmdSetCONAPPParam cmd;
            HDPLCMngPLCTerminal term;
            List<int> ret_list = new List<int>();
            int i = 0;
            int nodetype = 0;
            int limitfunc;
            string mac = "";

            if (req_mac_list.Count == 0) {
                return null;
            }

            for (i = 0; i < req_mac_list.Count; i++) {
                term = ObjList.GetTerminalInfo(req_mac_list[i]);
                setting.ApplyCurrentSettingsToPLCTerminal(term);
                // Master terminals get node type 1 with the terminal limit and no MAC; other
                // terminals get node type 2 with the master limit and the configured master MAC. A
                // limit of 2 means the flag is on and 1 means it is off.
                if (term.IsMasterMode()) {
                    nodetype = 1;
                    if (setting.TermLimitFunc) {
                        limitfunc = 2;
                    } else {
                        limitfunc = 1;
                    }
                    mac = "";
                } else {
                    nodetype = 2;
                    if (setting.MstLimitFunc) {
                        limitfunc = 2;
                    } else {
                        limitfunc = 1;
                    }
                    mac = setting.PlcMacAddr.ToString();
                }
                
                ObjRunner.SetSendParam(req_mac_list[i]);
                ObjRunner.SetBuildInfo(build_info);
                cmd = ObjRunner.RunSetCONAPPParam(nodetype, limitfunc, mac);
                // Index 0, because each command here targets a single terminal.
                ObjRunner.UnpackReadData(cmd, 0);
                if (cmd.IsValid()) {
                    ret_list.Add(0);
                } else {
                    ret_list.Add(HDPLCAccess.FAILED);
                }
            }
            return ret_list;
        }

        /// <summary>
        /// Follows the same batch pattern as SendSetMHPParam, sending the five authentication
        /// timing values from the setting.
        /// </summary>
        protected List<int> SendSetAuthenticationParam(List<string> req_mac_list, BuildInfo build_info, MultiHopSetting setting) {
            HDPLCCmdSetMHPAuthParam cmd;
            HDPLCMngPLCTerminal term;
            List<int> ret_list = new List<int>();
            int i = 0;

            if (req_mac_list.Count == 0) {
                return null;
            }

            ObjRunner.SetSendParam(new List<string>(req_mac_list));
            ObjRunner.SetBuildInfo(build_info);
            cmd = ObjRunner.RunSetMHPAuthParam(setting.Auth_fixWaitTimeRatio, setting.Auth_randomWaitTimeRatio, setting.Auth_retryWaitTimeRatio, setting.Auth_waitTimeSlotWidth, setting.Auth_Timeout);

            for (i = 0; i < req_mac_list.Count; i++)
            {
                term = ObjList.GetTerminalInfo(req_mac_list[i]);
                setting.ApplyCurrentSettingsToPLCTerminal(term);
                ObjRunner.UnpackReadData(cmd, i);
                if (cmd.IsValid()) {
                    ret_list.Add(0);
                } else {
                    ret_list.Add(HDPLCAccess.FAILED);
                }
            }
            return ret_list;
        }

        /// <summary>
        /// Folds one send's codes into the running result. The first list is copied; later lists
        /// only overwrite entries that are still 0, so each terminal keeps its first failure.
        /// Example: running [0, F] merged with [F, 0] gives [F, F].
        /// </summary>
        protected List<int> MergeResultList(List<int> ret_list, ref List<int> rslt_list) {
            if (rslt_list.Count == 0) {
                rslt_list.AddRange(ret_list);
            } else {
                for (int i = 0; i < ret_list.Count; i++) {
                    if (rslt_list[i] == 0 && ret_list[i] != 0) {
                        rslt_list[i] = ret_list[i];
                    }
                }
            }
            return rslt_list;
        }

        protected virtual void Callback(ReqMultiHopParamEvent ev, List<string> mac_list, List<int> rslt_list) {
            AnsMultiHopParamEvent ans = new AnsMultiHopParamEvent();

            ans.MacList = new List<string>();
            ans.RstList = new List<int>();
            ans.Fin = true;
            foreach (string mac in mac_list) {
                // The answer holds its own copies of the MACs and codes, so later changes to the
                // working lists don't reach the receiver.
                ans.MacList.Add((string)mac.Clone());
            }
            for (int i = 0; i < rslt_list.Count; i++) {
                ans.RstList.Add(rslt_list[i]);
            }

            if (ev.CallBack != null) {
                ev.CallBack(ans);
            }
        }
    }
}
