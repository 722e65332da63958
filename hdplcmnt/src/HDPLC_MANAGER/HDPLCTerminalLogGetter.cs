/*
 * Collects diagnostic logs from a list of PLC terminals, writes them as CSV files, and clears
 * their Ethernet statistics. Before any dump or clear, the caller must supply a terminal list and
 * a command runner through the two Notify methods, because both fields are used without null
 * checks. For each MAC, the code looks up the terminal, points the shared runner at it with
 * SetSendParam and SetBuildInfo, and then calls the Output methods that the request's LOGS flags
 * select. Each Output method reuses the one FileAccesser for a SetPath, SetFileName, Open,
 * WriteLine and Close sequence. Progress and the final outcome go back to the caller as events
 * passed to a callback delegate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;
using hdplcmnt;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// Runs at most one log dump at a time on the AbstractThread base, using IsAlive as the busy
    /// flag, while EthStaticsClear runs on the caller's thread.
    /// </summary>
    public class HDPLCTerminalLogGetter : AbstractThread, IDisposable
    {
        /// <summary>
        /// Set to ACTIVE when a dump starts and to CANCEL by CancelLogDump. Run reads it once per
        /// terminal, so a cancel takes effect at the next terminal, not during the current one.
        /// </summary>
        protected HDPLCTerminalMemGetter.MODE ActiveMode;
        /// <summary>
        /// Stateful runner whose target terminal is set per MAC. Every Run* call in the Output
        /// methods goes to whichever terminal was set last.
        /// </summary>
        protected HDPLCCommandRunner ObjRunner;
        /// <summary>
        /// Single file writer shared by all Output methods. It is set to null by Dispose, so no
        /// output can be produced afterwards.
        /// </summary>
        protected FileAccesser ObjFile;
        protected HDPLCMngPLCTerminalList ObjList;
        /// <summary>
        /// Callback captured by StartLogDump and used by Run for every progress and completion
        /// event of that dump.
        /// </summary>
        protected AbstractEventArgs.DelegateCallback ResCallback;

        /// <summary>
        /// Bit flags that can be combined in a request. For example, logsFlg 0x0005 selects
        /// SYSTEM_SDRAM and MHP_COMMUNICATION, and Run tests each bit on its own.
        /// </summary>
        [Flags]
        public enum LOGS
        {
            SYSTEM_SDRAM = 0x0001,
            SYSTTEM_FLASH = 0x0002,
            MHP_COMMUNICATION = 0x0004,
            MHPLOG = 0x0008,
            ETHSTATICS = 0x0010,
        };

        public HDPLCTerminalLogGetter()
        {
            ObjFile = new FileAccesser();
        }

        ~HDPLCTerminalLogGetter()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The ObjFile check makes repeat calls harmless. From the finalizer (disposing false), the
        /// reference is only dropped and ObjFile.Dispose is not called.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (null != ObjFile)
            {
                if (disposing)
                {
                    ObjFile.Dispose();
                }

                ObjFile = null;
            }
        }

        public void HDPLCTerminalLogPathChange(string path)
        {
            ObjFile.SetPath(path);
        }

        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            ObjList = obj;
        }

        public void NotifyHDPLCCommandRunner(HDPLCCommandRunner obj)
        {
            ObjRunner = obj;
        }

        public void Start()
        {
        }

        /// <summary>
        /// Refuses a second dump while the worker is alive. The callback is stored before
        /// StartThread, so Run has it from its first progress report.
        /// </summary>
        public bool StartLogDump(ReqLogDumpEvent ev)
        {
            if (IsAlive())
            {
                return false;
            }

            ResCallback = ev.CallBack;

            StartThread(ev);
            return true;
        }

        /// <summary>
        /// Returns false when no dump is running. Otherwise it only sets the flag, and Run still
        /// finishes the current terminal and reports the rest.
        /// </summary>
        public bool CancelLogDump(ReqLogDumpCancelEvent ev)
        {
            if (false == IsAlive())
            {
                return false;
            }

            ActiveMode = HDPLCTerminalMemGetter.MODE.CANCEL;
            return true;
        }

        /// <summary>
        /// Clears Ethernet statistics on each listed terminal in turn, synchronously on the calling
        /// thread. ActiveMode is not consulted, so CancelLogDump has no effect here.
        /// </summary>
        public void EthStaticsClear(AbstractEventArgs ev)
        {
            ReqEthStaticsClrEvent rclr = (ReqEthStaticsClrEvent)ev;
            var fail_list = new System.Collections.Generic.List<string>();

            int max_macs = rclr.MacList.Count;
            int proc = 0;
            foreach(var mac_address in rclr.MacList)
            {
                // Progress goes out as an AnsLogDumpEvent before each terminal is handled. proc
                // only counts terminals found in the list, so with 4 MACs and one unknown, the
                // reports stop short of reaching 4/4.
                AnsLogDump(false, fail_list, (double)proc / (double)max_macs, mac_address, rclr.CallBack);
                var update_obj = ObjList.GetTerminalInfo(mac_address);
                if (null != update_obj)
                {
                    ObjRunner.SetSendParam(update_obj.Mac);
                    ObjRunner.SetBuildInfo(update_obj.GetBuildInfo());
                    if (!ObjRunner.RunClrtEthStatics().IsValid())
                    {
                        fail_list.Add(update_obj.Mac);
                    }

                    proc++;
                }
            }

            // Result is passed as true even when some clears failed. Failures can only be detected
            // through the MACs in fail_list.
            AnsEthStatics(true, fail_list, rclr.CallBack);
        }

        /// <summary>
        /// Dump body driven by the request passed to StartThread. If MacList is empty, the final
        /// report divides 0.0 by 0.0, which gives NaN rather than throwing.
        /// </summary>
        protected override void Run(AbstractEventArgs ev)
        {
            ReqLogDumpEvent rev = (ReqLogDumpEvent)ev;
            HDPLCMngPLCTerminal update_obj;
            var fail_list = new System.Collections.Generic.List<string>();

            int max_macs = rev.MacList.Count;
            int proc = 0;

            ActiveMode = HDPLCTerminalMemGetter.MODE.ACTIVE;
            foreach(var mac_address in rev.MacList)
            {
                // The report comes before the work, so the first callback shows 0 and each one
                // reflects the terminals already finished.
                AnsLogDump(false, fail_list, (double)proc / (double)max_macs, mac_address, ResCallback);
                if (HDPLCTerminalMemGetter.MODE.ACTIVE == ActiveMode)
                {
                    bool f_suc = true;
                    bool f_res;
                    update_obj = ObjList.GetTerminalInfo(mac_address);
                    if (null == update_obj)
                    {
                        // Skipping here also skips proc++, so an unknown MAC leaves the final
                        // ratio below 1. Example: 3 MACs with one unknown ends at 2/3, about
                        // 0.667.
                        continue;
                    }
                    ObjRunner.SetSendParam(update_obj.Mac);
                    ObjRunner.SetBuildInfo(update_obj.GetBuildInfo());

                    /* システムログ(SDRAM) */
                    if ((rev.logsFlg & LOGS.SYSTEM_SDRAM) == LOGS.SYSTEM_SDRAM)
                    {
                        f_res = OutputSystemLogFile(rev.BaseDirectory, update_obj, 0);
                        // f_res is evaluated before the AND, so every selected log is still
                        // attempted after an earlier one fails. The terminal is recorded as failed
                        // only once.
                        f_suc = f_suc && f_res;
                    }
                    /* システムログ(Flash) */
                    if ((rev.logsFlg & LOGS.SYSTTEM_FLASH ) == LOGS.SYSTTEM_FLASH)
                    {
                        f_res = OutputSystemLogFile(rev.BaseDirectory, update_obj, 1);
                        f_suc = f_suc && f_res;
                    }
                    /* 通信ログ */
                    if ((rev.logsFlg & LOGS.MHP_COMMUNICATION) == LOGS.MHP_COMMUNICATION)
                    {
                        f_res = OutputCommunicationLogFile(rev.BaseDirectory, update_obj);
                        f_suc = f_suc && f_res;
                    }
                    /* マルチホップログ */
                    if ((rev.logsFlg & LOGS.MHPLOG) == LOGS.MHPLOG)
                    {
                        f_res = OutputMultihopLogFile(rev.BaseDirectory, update_obj);
                        f_suc = f_suc && f_res;
                    }
                    /* Ethernet統計ログ */
                    if ((rev.logsFlg & LOGS.ETHSTATICS) == LOGS.ETHSTATICS)
                    {
                        f_res = OutputEthStaticsLogFile(rev.BaseDirectory, update_obj);
                        f_suc = f_suc && f_res;
                    }

                    if (false == f_suc)
                    {
                        if (null != fail_list)
                        {
                            fail_list.Add(mac_address);
                        }
                    }
                }
                // Also reached for terminals skipped after a cancel, so a cancelled run still ends
                // at proc equal to max_macs.
                proc++;
            }
            // The final report has Result true, an empty MAC, and the full fail_list.
            AnsLogDump(true, fail_list, (double)proc / (double)max_macs, string.Empty, ResCallback);
        }
        
        protected void AnsLogDump(bool Result, List<string> fail_list, double proc, string mac, AbstractEventArgs.DelegateCallback call_back)
        {
            var new_event = new AnsLogDumpEvent();
            new_event.Result = Result;
            new_event.FailList = fail_list;
            new_event.proc = proc;
            new_event.mac = mac;
            new_event.CallBack = call_back;

            // Invokes the delegate stored on the event itself, synchronously on the current
            // thread: the worker during Run, the caller's thread during EthStaticsClear.
            new_event.CallBack(new_event);
        }
        
        protected void AnsEthStatics(bool Result, List<string> fail_list, AbstractEventArgs.DelegateCallback call_back)
        {
            var new_event = new AnsEthStaticsClrEvent();
            new_event.Result = Result;
            new_event.FailList = fail_list;
            new_event.CallBack = call_back;

            new_event.CallBack(new_event);
        }

        protected string GetLogFileName(string symbol, string mac)
        {
            // Builds the name from the symbol, the terminal MAC and a "csv" extension. The other
            // flag and the empty-string arguments are passed through unchanged to
            // Utility.MakeFileName.
            return Utility.MakeFileName(symbol, mac, "", true, "csv", false);
        }

        /// <summary>
        /// log_mode 0 reads the SDRAM debug log and 1 reads the Flash log. Any other value is
        /// rejected after the command has already been sent.
        /// </summary>
        protected virtual bool OutputSystemLogFile(string folder_name, HDPLCMngPLCTerminal update_obj, int log_mode)
        {
            string file_name;
            var buf = new System.Text.StringBuilder();
            System.DateTime dt = DateTime.Now;
            HDPLCCmdGetDebugLog gres;
            int i;

            var obj_dlog = new uint[4];

            gres = ObjRunner.RunGetDebugLog(log_mode);
            if (false == gres.IsValid())
            {
                return false;
            }

            switch(log_mode)
            {
                case 0:
                    if (!gres.IsValidSDRAM())
                    {
                        return false;
                    }
                    file_name = GetLogFileName("DebuglogSDRAM", update_obj.Mac);
                    break;
                case 1:
                    if (!gres.IsValidFLASH())
                    {
                        return false;
                    }
                    file_name = GetLogFileName("DebuglogFLASH", update_obj.Mac);
                    break;
                default:
                    return false;
            }

            // The file is opened before the text is built and written with a single WriteLine. If
            // a failure occurred earlier, no file is created.
            ObjFile.SetPath(folder_name);
            ObjFile.SetFileName(file_name);
            ObjFile.Open();
            buf.Length = 0;
            buf.Append("SYSLOG_INFO,");
            buf.Append(update_obj.Mac);
            buf.Append(",");
            buf.Append(dt.ToString());
            buf.Append("\n");
            buf.Append("SYSLOG_HEAD,No,DLog0,DLog1,DLog2,Dlog3\n");
            for(i = 0;i < gres.GetLogLength() ;i++)
            {
                buf.Append("SYSLOG_DATA,");
                // The row number is at least two digits, so index 5 prints "05" and index 123
                // prints "123".
                buf.Append(i.ToString("D2"));
                buf.Append(",0x");
                buf.Append(gres.DLog0[i].ToString("X8"));
                buf.Append(",0x");
                buf.Append(gres.DLog1[i].ToString("X8"));
                buf.Append(",0x");
                buf.Append(gres.DLog2[i].ToString("X8"));
                buf.Append(",0x");
                buf.Append(gres.DLog3[i].ToString("X8"));
                // The four words of the entry are copied into the reused obj_dlog array.
                // DbgLogAnalysis.DbgLogInfo then appends its text for that entry as the last CSV
                // field.
                obj_dlog[0] = (uint)gres.DLog0[i];
                obj_dlog[1] = (uint)gres.DLog1[i];
                obj_dlog[2] = (uint)gres.DLog2[i];
                obj_dlog[3] = (uint)gres.DLog3[i];
                buf.Append(",");
                buf.Append(DbgLogAnalysis.DbgLogInfo(obj_dlog));
                buf.Append("\n");
            }
            ObjFile.WriteLine(buf.ToString());
            ObjFile.Close();

            return true;
        }

        /// <summary>
        /// Fetches one block of 60 network-log entries, number index+offset from the given area,
        /// and appends them to line. It returns false and leaves line untouched if the fetch is
        /// invalid.
        /// </summary>
        protected virtual bool OutputCommunicationLogFileGetWrite(HDPLCMngPLCTerminal update_obj, int index, int offset, int area, System.Text.StringBuilder line)
        {
            int i;
            HDPLCCmdGetNetworkLog ret;

            ret = ObjRunner.RunGetNetworkLog(index + offset, area);
            if (!ret.IsValid())
            {
                return false;
            }

            /* 初回のみ、書き込み開始位置を追加 */
            if (0 == index)
            {
                System.DateTime dt = System.DateTime.Now;
                line.Append((uint)ret.WritePoint);
                line.Append(",");
                line.Append(dt.ToString());
                line.Append("\n");
                line.Append("NETWORKLOG_HEAD,No,Count,neighborMACAddr,rxLinkCost,txLinkCost,totalSendFailure,totalSend\n");
            }

            for(i = 0; i < 60 ; i++)
            {
                line.Append("NETWORKLOG_DATA,");
                // Rows are numbered across blocks. For example, index 2 and entry 5 give 2*60+5 =
                // "125".
                line.Append(((index * 60) + i).ToString("D3"));
                line.Append(",");
                if (false == ret.HasData(i))
                {
                    // Fills the eight fields after the row number with empty values, so the
                    // columns still line up.
                    line.Append(",,,,,,,,\n");
                }
                else if (0 == ret.Count[i])
                {
                    /* BOOT ログ */
                    line.Append("Boot,");
                    // Reverses the byte order of characters 4 to 11 of the hex MAC string and
                    // parses the result as hex. For example, "000001020304" becomes "04030201",
                    // which is 67305985. The string must be at least 12 characters long.
                    line.Append(System.Convert.ToInt32(ret.neighborMACAddr[i].Substring(10, 2)
                                                       + ret.neighborMACAddr[i].Substring(8, 2)
                                                       + ret.neighborMACAddr[i].Substring(6, 2) 
													   + ret.neighborMACAddr[i].Substring(4, 2), 16));
                    line.Append(",-,-,-,-\n");
                }
                else
                {
                    line.Append((uint)ret.Count[i]);
                    line.Append(",");
                    // Neighbor MAC and link costs are written only for non-master terminals.
                    // Masters get "-,-,-" so that the column count matches the header.
                    if (!update_obj.IsMasterMode())
                    {
                        line.Append(ret.neighborMACAddr[i].Substring(0, 2));
                        line.Append(":");
                        line.Append(ret.neighborMACAddr[i].Substring(2, 2));
                        line.Append(":");
                        line.Append(ret.neighborMACAddr[i].Substring(4, 2));
                        line.Append(":");
                        line.Append(ret.neighborMACAddr[i].Substring(6, 2));
                        line.Append(":");
                        line.Append(ret.neighborMACAddr[i].Substring(8, 2));
                        line.Append(":");
                        line.Append(ret.neighborMACAddr[i].Substring(10, 2));
                        line.Append(",");
                        line.Append((uint)ret.rxLinkCost[i]);
                        line.Append(",");
                        line.Append((uint)ret.txLinkCost[i]);
                    }
                    else
                    {
                        line.Append("-,-,-");
                    }
                    line.Append(",");
                    line.Append((uint)ret.totalSendFailure[i]);
                    line.Append(",");
                    line.Append((uint)ret.totalSend[i]);
                    line.Append("\n");
                }
            }
            return true;
        }

        /// <summary>
        /// Writes two files. The Flash log is 12 blocks from area 0 (720 rows), and the SDRAM log
        /// is block 12 (sdram_top) from area 1. Each file starts with an INFO line: master, then
        /// own MAC, or own MAC and a placeholder for a master terminal.
        /// </summary>
        protected virtual bool OutputCommunicationLogFile(string folder_name, HDPLCMngPLCTerminal update_obj)
        {
            string file_name;
            var buf = new System.Text.StringBuilder();
            int i;
            bool fsuc;

            const int row = 12;
            const int vram_top = 0;
            const int sdram_top = row;

            buf.Length = 0;
            buf.Append("NETWORKLOG_INFO,");
            if (update_obj.IsMasterMode())
            {
                buf.Append(update_obj.Mac);
                buf.Append(",--:--:--:--:--:--,");
            }
            else
            {
                buf.Append(update_obj.MasterMac);
                buf.Append(",");
                buf.Append(update_obj.Mac);
                buf.Append(",");
            }
            fsuc = true;
            for (i = 0; i < row; i++)
            {
                // Stops at the first failed block. The function then returns false without writing
                // the Flash file and without trying the SDRAM log.
                fsuc = OutputCommunicationLogFileGetWrite(update_obj, i, vram_top, 0, buf);
                if (!fsuc)
                {
                    break;
                }
            }

            if (fsuc)
            {
                file_name = GetLogFileName("NetworklogFlash", update_obj.Mac);
                ObjFile.SetPath(folder_name);
                ObjFile.SetFileName(file_name);
                ObjFile.Open();
                ObjFile.WriteLine(buf.ToString());
                ObjFile.Close();
            }
            else
            {
                return false;
            }

            buf.Length = 0;
            buf.Append("NETWORKLOG_INFO,");
            if (update_obj.IsMasterMode())
            {
                buf.Append(update_obj.Mac);
                buf.Append(",--:--:--:--:--:--,");
            }
            else
            {
                buf.Append(update_obj.MasterMac);
                buf.Append(",");
                buf.Append(update_obj.Mac);
                buf.Append(",");
            }
            // fsuc is always true at this point, so this is in effect a plain assignment. If it
            // fails, the Flash file already on disk is kept and false is returned.
            fsuc &= OutputCommunicationLogFileGetWrite(update_obj, 0, sdram_top, 1, buf);
            if (fsuc)
            {
                file_name = GetLogFileName("NetworklogSDRAM", update_obj.Mac);
                ObjFile.SetPath(folder_name);
                ObjFile.SetFileName(file_name);
                ObjFile.Open();
                ObjFile.WriteLine(buf.ToString());
                ObjFile.Close();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fetches the multihop log in pages. bufcount serves as both the start index of the next
        /// request and the running row number, and the loop ends once it reaches the device's
        /// TotalEntryNum.
        /// </summary>
        protected virtual bool OutputMultihopLogFile(string folder_name, HDPLCMngPLCTerminal update_obj)
        {
            System.DateTime dt = System.DateTime.Now;
            string file_name;
            var buf = new System.Text.StringBuilder();
            HDPLCCmdGetMHPLog hreq;
            int bufcount;
            int msize;
            byte[] data;
            UInt32 sval0;
            TimeSpan elapsed_msg;
            TimeSpan elapsed_day;
            bool ret = true;

            bufcount = 0;
            do 
            {
                hreq = ObjRunner.RunGetMHPLog(bufcount);
                if (!hreq.IsValid())
                {
                    // The loop is left and the file below is still written, possibly empty if the
                    // first request failed. Only this path makes the method return false.
                    ret = false;
                    break;
                }
                msize = hreq.TotalEntryNum;
                
                if (0 == bufcount)
                {
                    buf.Length = 0;
                    buf.Append("MHPLOG_INFO,");
                    buf.Append(update_obj.Mac);
                    buf.Append(",");
                    buf.Append(dt.ToString());
                    buf.Append("\n");
                    buf.Append("MHPLOG_HEAD,No,ElapsedTime,EventID,param1,param2,param3,param4,param5\n");
                }

                // A nonzero device result is written into the file as an error line and ends
                // paging, but the method still returns true.
                if (0 != hreq.Result)
                {
                    buf.Append("GET_MHP_LOG Error:");
                    buf.Append(hreq.Result);
                    buf.Append("\n");
                    break;
                }

                foreach (HDPLCCmdGetMHPLog.MHPLog item in hreq.LogArray)
                {
                    data = item.Log;

                    buf.Append("MHOLOG_DATA,");
                    buf.Append(bufcount.ToString("D3"));
                    bufcount++;
                    buf.Append(",");
                    // Each record is read at fixed offsets, so it must hold at least 22 bytes.
                    // Bytes 0–3 are the elapsed seconds, 4–5 the EventID, 6–11 param1, 12 param2,
                    // 13 param3, 14–19 param4, and 20–21 param5. BitConverter uses the machine's
                    // byte order.
                    sval0 = BitConverter.ToUInt32(data, 0);
                    // Values above Int32.MaxValue are split so that Convert.ToInt32 cannot
                    // overflow: Int32.MaxValue seconds go into elapsed_day and the rest is added
                    // on top. The second subtraction only applies to 4294967295, which leaves 1.
                    if (sval0 > Int32.MaxValue)
                    {
                        elapsed_day = new TimeSpan(0, 0, 0, Int32.MaxValue);
                        sval0 -= ((UInt32)Int32.MaxValue);
                        if (sval0 > Int32.MaxValue)
                        {
                            sval0 -= ((UInt32)Int32.MaxValue);
                        }
                    }
                    else
                    {
                        elapsed_day = new TimeSpan(0, 0, 0, 0);
                    }
                    elapsed_msg = new TimeSpan(elapsed_day.Days, elapsed_day.Hours, elapsed_day.Minutes, elapsed_day.Seconds + Convert.ToInt32(sval0));
                    // TimeSpan prints days as "d." only when there are any. For example, 90061
                    // seconds gives "1.01:01:01", which becomes "1day 01:01:01", while 3661
                    // seconds stays "01:01:01".
                    buf.Append(elapsed_msg.ToString().Replace(".", "day "));
                    buf.Append(",");
                    buf.Append(BitConverter.ToUInt16(data, 4).ToString());
                    buf.Append(",");
                    buf.Append(BitConverter.ToString(data, 6, 6).Replace("-", ":"));
                    buf.Append(",");
                    buf.Append(Convert.ToByte(data[12].ToString()));
                    buf.Append(",");
                    buf.Append(Convert.ToByte(data[13].ToString()));
                    buf.Append(",");
                    buf.Append(BitConverter.ToString(data, 14, 6).Replace("-", ":"));
                    buf.Append(",");
                    buf.Append(BitConverter.ToUInt16(data, 20).ToString());
                    buf.Append("\n");
                }
            } while (bufcount < msize);

            file_name = GetLogFileName("Multihop", update_obj.Mac);
            ObjFile.SetPath(folder_name);
            ObjFile.SetFileName(file_name);
            ObjFile.Open();
            ObjFile.WriteLine(buf.ToString());
            ObjFile.Close();

            return ret;
        }

        /// <summary>
        /// Reads the counters once and writes them as name,value rows under a header line that
        /// holds the MAC and the current time.
        /// </summary>
        protected virtual bool OutputEthStaticsLogFile(string folder_name, HDPLCMngPLCTerminal update_obj)
        {
            string file_name;
            var buf = new System.Text.StringBuilder();
            System.DateTime dt = DateTime.Now;
            HDPLCCmdGetEthStatics hreq;

            hreq = ObjRunner.RunGetEthStatics();
            if (!hreq.IsValid())
            {
                return false;
            }

            file_name = GetLogFileName("Ether statistics", update_obj.Mac);
            ObjFile.SetPath(folder_name);
            ObjFile.SetFileName(file_name);
            ObjFile.Open();
            buf.Length = 0;
            buf.Append("ETHER_STATISTICS,");
            buf.Append(update_obj.Mac);
            buf.Append(",");
            buf.Append(dt.ToString());
            buf.Append("\n");
            buf.Append("rxframecount_gb,");
            buf.Append(hreq.rxframecount_gb.ToString());
            buf.Append("\n");
            buf.Append("rxoctetcount_gb,");
            buf.Append(hreq.rxoctetcount_gb.ToString());
            buf.Append("\n");
            buf.Append("rxunicastframes_g,");
            buf.Append(hreq.rxunicastframes_g.ToString());
            buf.Append("\n");
            buf.Append("rxbroadcastframes_g,");
            buf.Append(hreq.rxbroadcastframes_g.ToString());
            buf.Append("\n");
            buf.Append("rxmulticastframes_g,");
            buf.Append(hreq.rxmulticastframes_g.ToString());
            buf.Append("\n");
            buf.Append("rxalignmenterror,");
            buf.Append(hreq.rxalignmenterror.ToString());
            buf.Append("\n");
            buf.Append("rxrunterror,");
            buf.Append(hreq.rxrunterror.ToString());
            buf.Append("\n");
            buf.Append("rxjabbererror,");
            buf.Append(hreq.rxjabbererror.ToString());
            buf.Append("\n");
            ObjFile.WriteLine(buf.ToString());
            ObjFile.Close();

            return true;
        }

        /// <summary>
        /// Builds the illegal-access CSV from the terminal's MAC filter list. It is gated on
        /// IsValidFirmVersion rather than IsValid, and entries are numbered from "00" upward.
        /// </summary>
        protected virtual bool OutputIllegalAccessLogFile(string folder_name, HDPLCMngPLCTerminal update_obj)
        {
            string file_name;
            System.Text.StringBuilder csvout = new System.Text.StringBuilder();
            System.DateTime dt = DateTime.Now;
            HDPLCCmdGetMacFilterIllegalList mreq;
            int i;

            mreq = ObjRunner.RunGetMacFilterIllegalList();
            if (!mreq.IsValidFirmVersion())
            {
                return false;
            }

            file_name = GetLogFileName("IllegalAccess", update_obj.Mac);
            ObjFile.SetPath(folder_name);
            ObjFile.SetFileName(file_name);
            ObjFile.Open();

            csvout.Length = 0;
            csvout.Append("ILLEGAL_ACCESS_INFO,");
            if (update_obj.IsMasterMode())
            {
                csvout.Append(update_obj.Mac);
                csvout.Append(",--:--:--:--:--:--,");
            }
            else
            {
                csvout.Append(update_obj.MasterMac);
                csvout.Append(",");
                csvout.Append(update_obj.Mac);
                csvout.Append(",");
            }
            csvout.Append("ILLEGAL_ACCESS_HEAD,No,MACAddr\n");
            i = 0;
            foreach(var mac in mreq.IllegalAccessList)
            {
                csvout.Append("ILLEGAL_ACCESS_DATA,");
                csvout.Append(i.ToString("D2"));
                csvout.Append("," + mac + "\n");
                i++;
            }
            ObjFile.WriteLine(csvout.ToString());
            ObjFile.Close();
            return true;
        }
    }
}
