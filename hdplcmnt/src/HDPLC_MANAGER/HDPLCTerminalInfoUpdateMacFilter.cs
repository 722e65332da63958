/*
 * Reads or writes the MAC filter settings of PLC terminals on a worker thread and reports the
 * outcome through the request's callback. RequestMacFilterParam queues the event, and Run picks
 * the handler by event ID. Each handler looks up the terminal in the shared terminal list, points
 * the shared command runner at it, sends the command and builds an answer event. NotifyList and
 * NotifyRunner must be called before any request, because every handler uses both objects. A set
 * request can target several terminals and reports progress after each one, before its final
 * answer.
 */
using System.Collections.Generic;
using hdplcmnt;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;

namespace HDPLC_MANAGER {
    public class HDPLCTerminalInfoUpdateMacFilter : AbstractThread {
        protected HDPLCMngPLCTerminalList ObjList;
        protected HDPLCCommandRunner ObjRunner;

        //Constructor//
        public HDPLCTerminalInfoUpdateMacFilter() {}

        //Function//
        public void Start() {}
       
        /// <summary>
        /// Always returns true, because the work runs later on the thread started with evt; results
        /// and failures arrive only through the callback.
        /// </summary>
        public bool RequestMacFilterParam(AbstractEventArgs evt) {
            StartThread(evt);
            return true;
        }
        public void NotifyList(HDPLCMngPLCTerminalList obj) {
            ObjList = obj;
        }
        public void NotifyRunner(HDPLCCommandRunner obj) {
            ObjRunner = obj;
        }

        protected override void Run(AbstractEventArgs evt)
        {
            // Any other event ID is ignored, so no answer is sent for it.
            switch (evt.EventID) {
                case 987137:
                    FuncGetTermMacFilter((ReqMacFilterGetPramEvent)evt);
                    break;
                case 987139:
                    FuncSetTermMacFilter((ReqMacFilterSetPramEvent)evt);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Failure shows only in the answer values: when the reply is rejected, the mode stays -1
        /// and the address list stays null.
        /// </summary>
        protected virtual void FuncGetTermMacFilter(ReqMacFilterGetPramEvent evt) {
            string mac_addr = evt.Mac;
            List<string> list;
            int modevalue;

            // Get Target PLC Info //
            HDPLCMngPLCTerminal term = ObjList.GetTerminalInfo(mac_addr);

            // Send GetMACFilterParamCmd //
            ObjRunner.SetLocalMacToBaseMac();
            // Setup comes before the request: the local MAC is set to the base MAC, the target is
            // this MAC and the build info is the terminal's own, so the command goes to this
            // terminal.
            ObjRunner.SetSendParam(mac_addr);
            ObjRunner.SetBuildInfo(term.GetBuildInfo());
            RequestGetFlashMacFilter(out modevalue, out list);
            AnsGetTermMacFilter(evt.Mac, modevalue, list, evt);
        }
        protected virtual void FuncSetTermMacFilter(ReqMacFilterSetPramEvent evt) {
            List<int> rslt_list = new List<int>();
            int retcmd = -1;

            // Get Target PLC Info //
            HDPLCMngPLCTerminal term;

            // Send SetMACFilterParamCmd
            int ratio = 0;
            // One answer object is reused for every progress report with Fin false;
            // AnsSetTermMacFilter later sends a separate answer with Fin true.
            AnsMacFilterSetPramEvent ans = new AnsMacFilterSetPramEvent();
            if (evt.CallBack != null) {
                ans.Fin = false;
            }

            foreach (string mac_addr in evt.MacList) {
                term = ObjList.GetTerminalInfo(mac_addr);

                ObjRunner.SetLocalMacToBaseMac();
                ObjRunner.SetSendParam(mac_addr);
                ObjRunner.SetBuildInfo(term.GetBuildInfo());
                retcmd = RequestSetFlashMacFilter(evt.MacFilterMode, evt.MacFilterAddr);
                // Codes stay index-aligned with evt.MacList: 0 for success, -1 when the firmware
                // version or the reply is invalid.
                rslt_list.Add(retcmd);
                if (evt.CallBack != null) {
                    ratio++;
                    // Integer percentage of terminals done, so with 3 MACs the callback sees 33,
                    // 66, then 100.
                    ans.SuccessRateNum = ratio * 100 / evt.MacList.Count;
                    evt.CallBack(ans);
                }
            }

            AnsSetTermMacFilter(evt.MacList, rslt_list, evt);
        }
        /// <summary>
        /// Fills both out values and returns 0 only when the reply passes both the firmware-version
        /// check and the validity check; otherwise it returns -1 with mode -1 and a null list.
        /// </summary>
        public int RequestGetFlashMacFilter(out int macfiltermode, out List<string> macfilteraddr) {
            macfiltermode = -1;
            macfilteraddr = null;

            HDPLCCmdGetFlashMacFilter cmd;

            cmd = ObjRunner.RunGetFlashMacFilter();
            if (cmd.IsValidFirmVersion() == false) { return -1; }
            if (cmd.IsValid() == false) { return -1; }
            macfiltermode = cmd.MacFilterMode;
            macfilteraddr = cmd.MacFilterAddr;

            return 0;
        }
        public int RequestSetFlashMacFilter(int macfiltermode, List<string> macfilteraddr) {
            HDPLCCmdSetFlashMacFilter cmd;

            cmd = ObjRunner.RunSetFlashMacFilter(macfiltermode, macfilteraddr);
            if (cmd.IsValidFirmVersion() == false) { return -1; }
            if (cmd.IsValid() == false) { return -1; }

            return 0;
        }
        
        // Answer functions //
        protected void AnsGetTermMacFilter(string mac_addr, int macfiltermode, List<string> macfilteraddr, ReqMacFilterGetPramEvent req_evt) {
            // When the request has no callback, the result is dropped.
            AnsMacFilterGetPramEvent evt = new AnsMacFilterGetPramEvent();
            if (req_evt.CallBack == null) {
                return;
            }
            
            evt.CallBack = req_evt.CallBack;
            evt.MacFilterMode = macfiltermode;
            evt.MacFilterAddr = macfilteraddr;

            evt.CallBack(evt);
        }

        /// <summary>
        /// The final answer for a set request lists the MACs and their per-MAC codes in matching
        /// order, with Fin true.
        /// </summary>
        protected void AnsSetTermMacFilter(List<string> macList, List<int> rslt_list, ReqMacFilterSetPramEvent req_evt) {
            AnsMacFilterSetPramEvent evt = new AnsMacFilterSetPramEvent();
            if (req_evt.CallBack == null) {
                return;
            }

            evt.CallBack = req_evt.CallBack;
            evt.MacList = macList;
            evt.RstList = rslt_list;
            evt.Fin = true;

            evt.CallBack(evt);
        }
    }
}
