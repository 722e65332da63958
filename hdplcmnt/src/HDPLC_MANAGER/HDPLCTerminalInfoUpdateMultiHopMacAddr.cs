/*
 * Reads and writes a master terminal's CONAPP records and related multi-hop settings on PLC
 * terminals, one request per worker-thread run. Each Req method queues its event, and Run
 * dispatches by event ID to a Func handler. The handler looks up the target in the shared terminal
 * list, configures the shared command runner for it and calls one or more Send helpers. It then
 * passes the outcome to an Ans method that invokes the request's callback. Set handlers update the
 * terminal object and write it to the database only after the device accepts the change. Terminal
 * MAC lists are written in chunks of up to 200 and read page by page.
 */
using System.Collections.Generic;
using hdplcmnt;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;
using SQLITE_ACCESS;
using SQLITE_MANAGER;

namespace HDPLC_MANAGER {
    public class HDPLCTerminalInfoUpdateMultiHopMacAddr : AbstractThread {
        protected HDPLCMngPLCTerminalList ObjList;
        protected HDPLCMngPLCTerminalListIterator ObjListIter;
        protected HDPLCCommandRunner ObjRunner;
        protected HDPLCTerminalInfoDB ObjDB;
        
        //Constructor//
        public HDPLCTerminalInfoUpdateMultiHopMacAddr() {}

        //Function//
        public void Start() {}

        /// <summary>
        /// Each Req method queues its event on the worker thread and returns true at once; results
        /// come only through the callback.
        /// </summary>
        public bool ReqGetTermMacList(ReqMultiHopGetTermMACListEvent evt) {
            StartThread(evt);
            return true;
        }
        public bool ReqSetTermMacList(ReqMultiHopSetTermMACListEvent evt) {
            StartThread(evt);
            return true;
        }
        public bool ReqSetMasterMAC(ReqMultiHopSetMasterMACEvent evt) {
            StartThread(evt);
            return true;
        }
        public bool ReqSetMasterExMAC(ReqMultiHopSetMasterMACExEvent evt) {
            StartThread(evt);
            return true;
        }
        public bool ReqSetLinkUpperHighPriority(ReqMultiHopSetLinkUpperHighPriorityEvent evt) {
            StartThread(evt);
            return true;
        }
        public bool ReqGetCONAPPparam(ReqMultiHopGetCONAPPParamEvent evt) {
            StartThread(evt);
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

        /// <summary>
        /// Write-only; it forwards to the iterator, so NotifyList must come first.
        /// </summary>
        public int GET_MAX_ITEM {
            set
            {
                ObjListIter.GET_MAX_ITEM = value;
            }
        }
        protected override void Run(AbstractEventArgs evt) {
            // Unknown event IDs are dropped without an answer.
            switch (evt.EventID) {
                case 655363:
                    FuncGetTermMACList((ReqMultiHopGetTermMACListEvent)evt);
                    break;
                case 655365:
                    FuncSetTermMACList((ReqMultiHopSetTermMACListEvent)evt);
                    break;
                case 655367:
                    FuncSetMasterMAC((ReqMultiHopSetMasterMACEvent)evt);
                    break;
                case 655371:
                    FuncSetMasterMACEx((ReqMultiHopSetMasterMACExEvent)evt);
                    break;
                case 655369:
                    FuncSetLinkUpperHighPriority((ReqMultiHopSetLinkUpperHighPriorityEvent)evt);
                    break;
                case 655372:
                    FuncGetCONAPPparam((ReqMultiHopGetCONAPPParamEvent)evt);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// On failure the answer carries the code from SendGetCONAPPRecordParam together with
        /// whatever MACs were read before the failing page.
        /// </summary>
        protected virtual void FuncGetTermMACList(ReqMultiHopGetTermMACListEvent evt) {
            List<string> mac_list;
            
            // Get Target PLC Info //
            HDPLCMngPLCTerminal term = ObjList.GetTerminalInfo(evt.MasterMacAddr);

            ObjRunner.SetLocalMacToBaseMac();
            ObjRunner.SetSendParam(evt.MasterMacAddr);
            ObjRunner.SetBuildInfo(term.GetBuildInfo());

            int ret = SendGetCONAPPRecordParam(out mac_list);
            
            AnsGetTermMACList(ret, evt.MasterMacAddr, mac_list, evt);
        }
        protected virtual void FuncSetTermMACList(ReqMultiHopSetTermMACListEvent evt) {
            HDPLCMngPLCTerminal term;
            int rslt = 0;

            // Get Target PLC Info //
            term = ObjList.GetTerminalInfo(evt.MasterMacAddr);

            ObjRunner.SetLocalMacToBaseMac();
            ObjRunner.SetSendParam(evt.MasterMacAddr);
            ObjRunner.SetBuildInfo(term.GetBuildInfo());
            // The limit setting is sent only after the whole terminal list has been written; its
            // failure also gives -1 and skips the database update.
            if (SendSetCONAPPRecordParam(evt.TermMacList) == 0) {
                if (SendSetCONAPPParam(1, evt.TermLimitFunc) != 0) {
                    rslt = -1;
                }
            } else {
                rslt = -1;
            }

            // A successful database write leaves rslt at 0; otherwise the answer carries the
            // database error code instead of the device result.
            if (rslt == 0) {
                term.TermLimitFunc = evt.TermLimitFunc;
                rslt = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, term);
                if (rslt != 0) {
                    Utility.ShowDebugMsg("SQLite Update error(" + rslt.ToString() + ")");
                }
            }
            
            AnsSetTermMACList(rslt, evt.MasterMacAddr, evt);
        }
        /// <summary>
        /// Each listed terminal is set to node type 2, pointing at evt.MasterMacAddr with the given
        /// limit. The local MAC is set once, while the target and build info change for each
        /// terminal.
        /// </summary>
        protected virtual void FuncSetMasterMAC(ReqMultiHopSetMasterMACEvent evt) {
            HDPLCMngPLCTerminal term;
            List<int> rslt_list = new List<int>();
            ObjRunner.SetLocalMacToBaseMac();
            foreach (string mac in evt.TermMacList) {
                term = ObjList.GetTerminalInfo(mac);

                ObjRunner.SetSendParam(mac);
                ObjRunner.SetBuildInfo(term.GetBuildInfo());
            
                var rslt = SendSetCONAPPParam(2, evt.MasterLimitFunc, evt.MasterMacAddr);
                // Each terminal's code is the device result if the command failed, or else the
                // database result, so the answer list stays aligned with TermMacList.
                if (rslt != 0) {
                    rslt_list.Add(rslt);
                } else {
                    term.MstLimitFunc = evt.MasterLimitFunc;
                    term.PlcMacAddr = evt.MasterMacAddr;
                    rslt = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, term);
                    if (rslt != 0) {
                        Utility.ShowDebugMsg("SQLite Update error(" + rslt.ToString() + ")");
                    }
                    rslt_list.Add(rslt);
                }
            }

            AnsSetMasterMAC(evt.TermMacList, rslt_list, evt);
        }
        /// <summary>
        /// Writes the whole master MAC list into each listed terminal's records and sets that
        /// terminal to node type 1 with the master limit. Both sends run even when the first fails,
        /// and either failure records -1 for that terminal without touching the database.
        /// </summary>
        protected virtual void FuncSetMasterMACEx(ReqMultiHopSetMasterMACExEvent evt) {
            HDPLCMngPLCTerminal term;
            List<int> rslt_list = new List<int>();
            int rslt = 0;

            // Get Target PLC Info //
            ObjRunner.SetLocalMacToBaseMac();
            foreach (string mac in evt.TermMacList) {
                term = ObjList.GetTerminalInfo(mac);

                ObjRunner.SetSendParam(mac);
                ObjRunner.SetBuildInfo(term.GetBuildInfo());
                rslt = 0;

                if (SendSetCONAPPRecordParam(evt.MasterMacList) != 0) {
                    rslt = -1;
                }
                if (SendSetCONAPPParam(1, evt.MasterLimitFunc) != 0) {
                    rslt = -1;
                }

                if (rslt != 0) {
                    rslt_list.Add(rslt);
                    continue;
                }

                // Only MstLimitFunc is stored; the master MAC list itself is not kept on the
                // terminal object.
                term.MstLimitFunc = evt.MasterLimitFunc;
                rslt = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, term);
                if (rslt != 0) {
                    Utility.ShowDebugMsg("SQLite Update error(" + rslt.ToString() + ")");
                }
                rslt_list.Add(rslt);
            }

            AnsSetMasterMACEx(evt.TermMacList, rslt_list, evt);
        }
        protected virtual void FuncSetLinkUpperHighPriority(ReqMultiHopSetLinkUpperHighPriorityEvent evt) {
            HDPLCMngPLCTerminal term;
            int rslt = 0;

            // Get Target PLC Info //
            term = ObjList.GetTerminalInfo(evt.TargetMacAddr);

            ObjRunner.SetLocalMacToBaseMac();
            ObjRunner.SetSendParam(evt.TargetMacAddr);
            ObjRunner.SetBuildInfo(term.GetBuildInfo());

            // The device result decides the outcome: a non-zero result gives -1 and leaves the
            // stored priority unchanged.
            if (SendSetMHPParam(evt.LinkUpperHighPriority) == 0) {
                term.LinkupperHighPriority = evt.LinkUpperHighPriority;
                rslt = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, term);
                if (rslt != 0) {
                    Utility.ShowDebugMsg("SQLite Update error(" + rslt.ToString() + ")");
                }
            } else {
                rslt = -1;
            }
            
            AnsSetLinkUpperHighPriority(rslt, evt);
        }
        protected virtual void FuncGetCONAPPparam(ReqMultiHopGetCONAPPParamEvent evt) {
            int ret;
            int limitFunc;
            
            // Get Target PLC Info //
            HDPLCMngPLCTerminal term = ObjList.GetTerminalInfo(evt.MacAddr);

            ObjRunner.SetLocalMacToBaseMac();
            ObjRunner.SetSendParam(evt.MacAddr);
            ObjRunner.SetBuildInfo(term.GetBuildInfo());

            // limitFunc comes from whichever limit matches the node type the device reports.
            ret = SendGetCONAPPParam(out limitFunc);
            
            AnsGetCONAPPParam(ret, evt.MacAddr, limitFunc, evt);
        }

        /// <summary>
        /// Reads the record list page by page. Each request starts where the previous page ended
        /// (StartEntry + EntryNum), until TotalEntryNum is reached. Example with 450 entries in
        /// pages of 200: requests start at 0, 200 and 400 and finish at 450. Returns the last
        /// page's Result on completion, or -1 if a reply is invalid or a page holds no entries,
        /// keeping the MACs already gathered.
        /// </summary>
        protected int SendGetCONAPPRecordParam(out List<string> term_mac_list) {
            HDPLCCmdGetCONAPPRecordParam cmd;
            List<string> rslt;
            int ret = -1;
            int entry;

            term_mac_list = new List<string>();
            entry = 0;
            do {
                cmd = ObjRunner.RunGetCONAPPRecordParam(entry);
                rslt = ConvertCONAPPRecordParamToMACList(cmd);
                if (rslt == null) {
                    break;
                }
                term_mac_list.AddRange(rslt);

                entry = cmd.StartEntry + cmd.EntryNum;
                if (entry >= cmd.TotalEntryNum) {
                    ret = cmd.Result;
                    break;
                }
            } while (cmd.EntryNum >= 1);
            
            return ret;
        }

        /// <summary>
        /// Writes the list in chunks of 200; fin is 1 while more chunks follow and 0 on the last
        /// one. Example with 450 MACs: (fin 1, start 0), (fin 1, start 200), then (fin 0, start
        /// 400) with 50 entries. Exactly 200 MACs send one chunk with fin 0, and an empty list
        /// sends one empty chunk. Only the last chunk's Result is returned.
        /// </summary>
        protected int SendSetCONAPPRecordParam(List<string> term_mac_list) {
            HDPLCCmdSetCONAPPRecordParam cmd;
            int ret = -1;
            int startEntry, numEntry, fin;

            startEntry = 0;
            do {
                if ((term_mac_list.Count - startEntry) > 200) {
                    fin = 1;
                    numEntry = 200;
                } else {
                    fin = 0;
                    numEntry = term_mac_list.Count - startEntry;
                }
                // Asking for 200 entries is fine on the last chunk, because the converter stops at
                // the end of the list.
                CONAPPParam param = ConvertMACListToCONAPPParam(term_mac_list, startEntry, 200);
                if (param == null) {
                    return -1;
                }
                cmd = ObjRunner.RunSetCONAPPRecordParam(fin, startEntry, param);
                startEntry += numEntry;
            } while (fin != 0);
            ret = cmd.Result;
            
            return ret;
        }

        /// <summary>
        /// Node type 1 is sent without a MAC, and node type 2 is sent with the master's MAC, as in
        /// the multi-hop settings sender.
        /// </summary>
        protected int SendSetCONAPPParam(int node_type, int term_limit_func, string mac_address = "") {
            HDPLCCmdSetCONAPPParam cmd;
            
            cmd = ObjRunner.RunSetCONAPPParam(node_type, term_limit_func, mac_address);

            return cmd.Result;
        }

        /// <summary>
        /// Node type 1 reports the terminal limit and any other type reports the master limit,
        /// matching how the set handlers pick the limit for each node type.
        /// </summary>
        protected int SendGetCONAPPParam(out int LimitFunc) {
            HDPLCCmdGetCONAPPParam cmd;
            
            cmd = ObjRunner.RunGetCONAPPParam();
            if (cmd.NodeType == 1) {
                LimitFunc = cmd.TermLimitFunc;
            } else {
                LimitFunc = cmd.MstLimitFunc;
            }

            return cmd.Result;
        }

        /// <summary>
        /// Builds a one-item CMSR parameter set for the runner's current build, converting the MAC
        /// to an integer and storing it under key 39.
        /// </summary>
        protected int SendSetMHPParam(string link_upper_high_priority) {
            MHPParamCMSR param;
            long value;
            
            param = new MHPParamCMSR(ObjRunner.Build, 8, 7);
            param.CreateParamSizeDictionary(ObjRunner.Build);
            
            value = Utility.MacToInt(link_upper_high_priority);
            param.Add(39, value);

            return ObjRunner.RunSetMHPParam(param).Result;
        }

        // Answer functions //
        protected void AnsGetTermMACList(int rslt, string master_mac_addr, List<string> term_mac, ReqMultiHopGetTermMACListEvent req_evt) {
            AnsMultiHopGetTermMACListEvent evt = new AnsMultiHopGetTermMACListEvent();
            if (req_evt.CallBack == null) {
                return;
            }
            
            evt.CallBack = req_evt.CallBack;
            evt.Result = rslt;
            evt.MasterMacAddr = master_mac_addr;
            evt.TermMacList = term_mac;

            evt.CallBack(evt);
        }

        protected void AnsSetTermMACList(int rslt, string master_mac_addr, ReqMultiHopSetTermMACListEvent req_evt) {
            AnsMultiHopSetTermMACListEvent evt = new AnsMultiHopSetTermMACListEvent();
            if (req_evt.CallBack == null) {
                return;
            }
            
            evt.CallBack = req_evt.CallBack;
            evt.Result = rslt;
            evt.MasterMacAddr = master_mac_addr;

            evt.CallBack(evt);
        }

        /// <summary>
        /// The MACs and codes are passed on as the same list objects, in matching order.
        /// </summary>
        protected void AnsSetMasterMAC(List<string> term_mac_list, List<int> rslt_list, ReqMultiHopSetMasterMACEvent req_evt) {
            AnsMultiHopSetMasterMACEvent evt = new AnsMultiHopSetMasterMACEvent();
            if (req_evt.CallBack == null) {
                return;
            }
            
            evt.CallBack = req_evt.CallBack;
            evt.TermMacList = term_mac_list;
            evt.RsltList = rslt_list;

            evt.CallBack(evt);
        }

        /// <summary>
        /// Reuses the answer type of AnsSetMasterMAC.
        /// </summary>
        protected void AnsSetMasterMACEx(List<string> term_mac_list, List<int> rslt_list, ReqMultiHopSetMasterMACExEvent req_evt) {
            AnsMultiHopSetMasterMACEvent evt = new AnsMultiHopSetMasterMACEvent();
            if (req_evt.CallBack == null) {
                return;
            }
            
            evt.CallBack = req_evt.CallBack;
            evt.TermMacList = term_mac_list;
            evt.RsltList = rslt_list;

            evt.CallBack(evt);
        }

        protected void AnsSetLinkUpperHighPriority(int rslt, ReqMultiHopSetLinkUpperHighPriorityEvent req_evt) {
            AnsMultiHopSetLinkUpperHighPriorityEvent evt = new AnsMultiHopSetLinkUpperHighPriorityEvent();
            if (req_evt.CallBack == null) {
                return;
            }
            
            evt.CallBack = req_evt.CallBack;
            evt.Result = rslt;

            evt.CallBack(evt);
        }

        protected void AnsGetCONAPPParam(int rslt, string mac, int LimitFunc, ReqMultiHopGetCONAPPParamEvent req_evt) {
            AnsMultiHopGetCONAPPParamEvent evt = new AnsMultiHopGetCONAPPParamEvent();
            if (req_evt.CallBack == null) {
                return;
            }
            
            evt.CallBack = req_evt.CallBack;
            evt.Result = rslt;
            evt.MacAddr = mac;
            evt.LimitFunc = LimitFunc;

            evt.CallBack(evt);
        }

        // Data Translate functions //
        protected List<string> ConvertCONAPPRecordParamToMACList(HDPLCCmdGetCONAPPRecordParam cmd) {
            List<string> list = new List<string>();
            string str;
            byte[] bytes;

            if (cmd.IsValid() == false) return null;
            if (cmd.Param == null) return null;
            
            for (int i = 0; i < cmd.Param.GetLength(); i++) {
                cmd.Param.GetParam(i, out bytes);
                Utility.ByteToMac(bytes, out str);
                list.Add(str);
            }

            return list;
        }

        /// <summary>
        /// Takes entries start_idx through start_idx + num - 1, or fewer when the list ends first,
        /// parsing each as six hex bytes separated by colons. Example: 450 MACs with start 400 and
        /// num 200 gives the last 50.
        /// </summary>
        protected CONAPPParam ConvertMACListToCONAPPParam(List<string> term_mac_list, int start_idx, int num) {
            CONAPPParam param = new CONAPPParam(12, 6);
            byte[] mac;
            int i = 0;

            foreach (string term in term_mac_list) {
                if (i < start_idx) {
                    i++;
                    continue;
                } else if (i >= (start_idx + num)) {
                    break;
                }
                mac = Utility.Str2Byte(term, ":", 16, 6);
                param.Add(mac);

                i++;
            }

            return param;
        }
    }
}
