/*
 * Dumps memory from one or more PLC terminals into files, or reads a flash range into a buffer, on
 * a worker thread started by StartMemDump. Run picks the job by event ID. The table dump chooses a
 * table of address ranges by the terminal's BCP version and flash size, keeps the entries whose
 * DUMP bit is set in the request option, and reads each range 1 KB at a time through the command
 * runner, appending each block to a per-terminal file. Progress and the final result go back
 * through the callback stored at start. NotifyList and NotifyHDPLCCommandRunner must be called
 * before any job, since every read uses the terminal list and runner they set.
 */
using hdplcmnt;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;
using System;
using System.Collections.Generic;
using System.IO;

namespace HDPLC_MANAGER {
    public class HDPLCTerminalMemGetter : AbstractThread {
        /* 機能拡張時のコード記載要注意箇所：START */
        [Flags]
        public enum DUMP {
            /// <summary>
            /// Each value is one bit, so a request option can combine several. A table entry is
            /// dumped when its bit is set in the option. SYSLOG, ETHSTATICS and REGISTERS appear in
            /// none of the tables, so they add no reads, and DIRECT switches Run to the
            /// single-range dump instead.
            /// </summary>
            SYSLOG = 0x00000001,
            FLASHALL = 0x00000002,
            BOOTLOADER = 0x00000004,
            PRIMARYFIRMWARE = 0x00000008,
            SECONDARYFIRMWARE = 0x00000010,
            USER = 0x00000020,
            SYSTEM = 0x00000040,
            MAINMEMORY = 0x00000080,
            MREG = 0x00000100,
            PREG = 0x00000200,
            LOG = 0x00000400,
            FREG = 0x00000800,
            DLM = 0x00001000,
            ETHSTATICS = 0x00002000,
            ETHSMAC = 0x00004000,
            ETHSMACDMA = 0x00008000,
            ETHSMACTX = 0x00010000,
            ETHSMACRX = 0x00020000,
            REGISTERS = 0x00040000,
            DIRECT = 0x00080000,
        }
        /// <summary>
        /// A job sets ActiveMode to ACTIVE when it begins, and CancelMemDump sets it to CANCEL. The
        /// read loops stop as soon as it is no longer ACTIVE. IDLE is only the value before the
        /// first job.
        /// </summary>
        public enum MODE {
            IDLE = 0,
            ACTIVE,
            CANCEL,
        }
        /// <summary>
        /// One dump range: the DUMP bit that selects it, the start address, the number of 1 KB
        /// reads and the file suffix. The file name is the MAC with its colons removed, then "_"
        /// and this name, e.g. 00:11:22:33:44:55 with user.bin gives 001122334455_user.bin.
        /// </summary>
        public class MemInfoClass {
            public DUMP flag { get; set; }
            public int offset { get; set; }
            public int count { get; set; }
            public string name { get; set; }
            public MemInfoClass(DUMP kind, int addr, int num, string filename) {
                this.flag = kind;
                this.offset = addr;
                this.count = num;
                this.name = filename;
            }
        }
        /// <summary>
        /// Written by the caller's thread in CancelMemDump and read by the worker between reads.
        /// </summary>
        protected MODE ActiveMode;
        protected HDPLCCommandRunner ObjRunner;
        protected HDPLCMngPLCTerminalList ObjList;
        /// <summary>
        /// Set only in StartMemDump, before the thread starts. Every answer event of all three jobs
        /// goes to it.
        /// </summary>
        protected AbstractEventArgs.DelegateCallback ResCallback;
        /* 機能拡張時のコード記載要注意箇所：END */
        private MemInfoClass[] MemInfoSepBCP1 = new MemInfoClass[] 
        {new MemInfoClass(DUMP.FLASHALL,0                                       ,2048,"flashdump.bin"),
            new MemInfoClass(DUMP.BOOTLOADER,          Define.ADDRESS_BOOTLOADER ,  64,"bootloader.bin"), 
            new MemInfoClass(DUMP.LOG,                 Define.ADDRESS_LOG_BCP1   ,  64,"log.bin"), 
            new MemInfoClass(DUMP.PRIMARYFIRMWARE,     Define.ADDRESS_FIRMWARE_MAIN_BCP1 , 832,"firmware.bin"), 
            new MemInfoClass(DUMP.SECONDARYFIRMWARE,     Define.ADDRESS_FIRMWARE_SUB_BCP1 ,832,"firmware_sub.bin"), 
            new MemInfoClass(DUMP.USER,                Define.ADDRESS_USERPARAM_BCP1 ,  64,"user.bin"), 
            new MemInfoClass(DUMP.SYSTEM,              Define.ADDRESS_SYSTEMPARAM_BCP1 , 64,"system.bin"), 
            new MemInfoClass(DUMP.MAINMEMORY,              Define.ADDRESS_UREG_BCP1   ,16384,"MAINMEMORYdump.bin"), 
            new MemInfoClass(DUMP.MREG,              Define.ADDRESS_MREG_BCP1         ,128,"MREGdump.bin"), 
            new MemInfoClass(DUMP.PREG,              Define.ADDRESS_PREG_BCP1         ,64,"PREGdump.bin"), 
            new MemInfoClass(DUMP.FREG,              Define.ADDRESS_FREG_BCP1         ,2,"FREGdump.bin"), 
        };
        /// <summary>
        /// The BCP2 table differs from BCP1 in its BCP2 addresses, in a main memory range of 8192
        /// reads instead of 16384, and in extra DLM and Ethernet ranges at fixed addresses. In both
        /// tables FLASHALL starts at address 0 and reads 2048 × 1 KB, i.e. 2 MB.
        /// </summary>
        private MemInfoClass[] MemInfoSepBCP2 = new MemInfoClass[] 
        {new MemInfoClass(DUMP.FLASHALL,0                                       ,2048,"flashdump.bin"),
            new MemInfoClass(DUMP.BOOTLOADER,          Define.ADDRESS_BOOTLOADER ,  64,"bootloader.bin"), 
            new MemInfoClass(DUMP.LOG,                 Define.ADDRESS_LOG_BCP2   ,  64,"log.bin"), 
            new MemInfoClass(DUMP.PRIMARYFIRMWARE,     Define.ADDRESS_FIRMWARE_MAIN_BCP2 , 832,"firmware.bin"), 
            new MemInfoClass(DUMP.SECONDARYFIRMWARE,     Define.ADDRESS_FIRMWARE_SUB_BCP2 ,832,"firmware_sub.bin"), 
            new MemInfoClass(DUMP.USER,                Define.ADDRESS_USERPARAM_BCP2 ,  64,"user.bin"), 
            new MemInfoClass(DUMP.SYSTEM,              Define.ADDRESS_SYSTEMPARAM_BCP2 , 64,"system.bin"), 
            new MemInfoClass(DUMP.MAINMEMORY,              Define.ADDRESS_UREG_BCP2   ,8192,"MAINMEMORYdump.bin"), 
            new MemInfoClass(DUMP.MREG,              Define.ADDRESS_MREG_BCP2         ,128,"MREGdump.bin"), 
            new MemInfoClass(DUMP.PREG,              Define.ADDRESS_PREG_BCP2         ,64,"PREGdump.bin"), 
            new MemInfoClass(DUMP.FREG,              Define.ADDRESS_FREG_BCP2         ,2,"FREGdump.bin"), 
            new MemInfoClass(DUMP.DLM,              Define.ADDRESS_DLM_BCP2         ,8,"DLMdump.bin"), 
            new MemInfoClass(DUMP.ETHSMAC,              0x70000000       ,3,"ETHMAC_GMACdump.bin"), 
            new MemInfoClass(DUMP.ETHSMACDMA,              0x70001000 ,1,"ETHMAC_DMAdump.bin"), 
            new MemInfoClass(DUMP.ETHSMACTX,              0x10003000 ,1,"ETHMAC_TXdump.bin"), 
            new MemInfoClass(DUMP.ETHSMACRX,              0x10003C00 ,1,"ETHMAC_RXdump.bin"),
        };
        /// <summary>
        /// The Ex tables are used for a flash size of 4096. Here FLASHALL reads 4096 × 1 KB = 4 MB,
        /// and each firmware file gets a second range at the FIRMWAREEX address. Neither Ex table
        /// has the Ethernet ranges of MemInfoSepBCP2.
        /// </summary>
        private MemInfoClass[] MemInfoExSepBCP1 = new MemInfoClass[] 
        {new MemInfoClass(DUMP.FLASHALL,0                                       ,4096,"flashdump.bin"),
            new MemInfoClass(DUMP.BOOTLOADER,          Define.ADDRESS_BOOTLOADER ,  64,"bootloader.bin"), 
            new MemInfoClass(DUMP.LOG,                 Define.ADDRESS_LOG_BCP1   ,  64,"log.bin"), 
            new MemInfoClass(DUMP.PRIMARYFIRMWARE,     Define.ADDRESS_FIRMWARE_MAIN_BCP1 , 832,"firmware.bin"), 
            new MemInfoClass(DUMP.PRIMARYFIRMWARE,     Define.ADDRESS_FIRMWAREEX_MAIN_BCP1 , 832,"firmware.bin"), 
            new MemInfoClass(DUMP.SECONDARYFIRMWARE,     Define.ADDRESS_FIRMWARE_SUB_BCP1 ,832,"firmware_sub.bin"), 
            new MemInfoClass(DUMP.SECONDARYFIRMWARE,     Define.ADDRESS_FIRMWAREEX_SUB_BCP1 ,832,"firmware_sub.bin"), 
            new MemInfoClass(DUMP.USER,                Define.ADDRESS_USERPARAM_BCP1 ,  64,"user.bin"), 
            new MemInfoClass(DUMP.SYSTEM,              Define.ADDRESS_SYSTEMPARAM_BCP1 , 64,"system.bin"), 
            new MemInfoClass(DUMP.MAINMEMORY,              Define.ADDRESS_UREG_BCP1   ,16384,"MAINMEMORYdump.bin"), 
            new MemInfoClass(DUMP.MREG,              Define.ADDRESS_MREG_BCP1         ,128,"MREGdump.bin"), 
            new MemInfoClass(DUMP.PREG,              Define.ADDRESS_PREG_BCP1         ,64,"PREGdump.bin"), 
            new MemInfoClass(DUMP.FREG,              Define.ADDRESS_FREG_BCP1         ,2,"FREGdump.bin"), 
        };
        private MemInfoClass[] MemInfoExSepBCP2 = new MemInfoClass[] 
        {new MemInfoClass(DUMP.FLASHALL,0                                       ,4096,"flashdump.bin"),
            new MemInfoClass(DUMP.BOOTLOADER,          Define.ADDRESS_BOOTLOADER ,  64,"bootloader.bin"), 
            new MemInfoClass(DUMP.LOG,                 Define.ADDRESS_LOG_BCP2   ,  64,"log.bin"), 
            new MemInfoClass(DUMP.PRIMARYFIRMWARE,     Define.ADDRESS_FIRMWARE_MAIN_BCP2 , 832,"firmware.bin"), 
            new MemInfoClass(DUMP.PRIMARYFIRMWARE,     Define.ADDRESS_FIRMWAREEX_MAIN_BCP2 , 832,"firmware.bin"), 
            new MemInfoClass(DUMP.SECONDARYFIRMWARE,     Define.ADDRESS_FIRMWARE_SUB_BCP2 ,832,"firmware_sub.bin"), 
            new MemInfoClass(DUMP.SECONDARYFIRMWARE,     Define.ADDRESS_FIRMWAREEX_SUB_BCP2 ,832,"firmware_sub.bin"), 
            new MemInfoClass(DUMP.USER,                Define.ADDRESS_USERPARAM_BCP2 ,  64,"user.bin"), 
            new MemInfoClass(DUMP.SYSTEM,              Define.ADDRESS_SYSTEMPARAM_BCP2 , 64,"system.bin"), 
            new MemInfoClass(DUMP.MAINMEMORY,              Define.ADDRESS_UREG_BCP2   ,8192,"MAINMEMORYdump.bin"), 
            new MemInfoClass(DUMP.MREG,              Define.ADDRESS_MREG_BCP2         ,128,"MREGdump.bin"), 
            new MemInfoClass(DUMP.PREG,              Define.ADDRESS_PREG_BCP2         ,64,"PREGdump.bin"), 
            new MemInfoClass(DUMP.FREG,              Define.ADDRESS_FREG_BCP2         ,2,"FREGdump.bin"), 
            new MemInfoClass(DUMP.DLM,              Define.ADDRESS_DLM_BCP2         ,8,"DLMdump.bin"), 
        };
        /* 機能拡張時のコード記載要注意箇所：END */
        public HDPLCTerminalMemGetter() {
            /* 機能拡張時のコード記載要注意箇所：START */
            this.ActiveMode = MODE.IDLE;
            /* 機能拡張時のコード記載要注意箇所：END */
        }
        public void Start() {
        }
        public void NotifyList(HDPLCMngPLCTerminalList obj) {
            this.ObjList = obj;
        }
        /// <summary>
        /// A second call is refused, with false and no change, while the worker thread is still
        /// alive. The callback is stored before StartThread, so Run, which passes ResCallback to
        /// every answer, already sees it.
        /// </summary>
        public bool StartMemDump(AbstractEventArgs ev) {
            /* 機能拡張時のコード記載要注意箇所：START */
            if (this.IsAlive()) {
                return false;
            }
            ResCallback = ev.CallBack;
            StartThread(ev);
            return true;
            /* 機能拡張時のコード記載要注意箇所：END */
        }
        /// <summary>
        /// Returns false when no job is running. Otherwise it only sets the flag; the worker
        /// notices it after its current 1 KB read and still sends a final answer.
        /// </summary>
        public bool CancelMemDump(AbstractEventArgs ev) {
            /* 機能拡張時のコード記載要注意箇所：START */
            if (!IsAlive()) {
                return false;
            }
            ActiveMode = MODE.CANCEL;
            return true;
            /* 機能拡張時のコード記載要注意箇所：END */
        }
        public void NotifyHDPLCCommandRunner(HDPLCCommandRunner obj) {
            this.ObjRunner = obj;
        }
        /// <summary>
        /// A dump request with the DIRECT bit in its option goes to Run_DumpDirect, and other dump
        /// requests go to Run_MemDump. The second event ID goes to Run_ReadMem, and any other ID is
        /// ignored with no answer.
        /// </summary>
        protected override void Run(AbstractEventArgs ev) {
            if (ev.EventID == 0xC0001) {
                if ((((ReqMemDumpEvent)ev).Option & ((int)DUMP.DIRECT)) == ((int)DUMP.DIRECT)) {
                    Run_DumpDirect(ev);
                } else {
                    Run_MemDump(ev);
                }
            } else
            if (ev.EventID == 0xC0004) {
                Run_ReadMem(ev);
            }
        }
        /// <summary>
        /// Returns one of the four table arrays held by this instance, not a copy, so a change to
        /// an entry (as Run_MemDump makes to MAINMEMORY) stays for later calls. BCP version 1 picks
        /// a BCP1 table and any other version a BCP2 table. A flash size of exactly 4096 picks the
        /// Ex variant; every other size picks the plain one.
        /// </summary>
        protected MemInfoClass[] getMemInfo(string mac, int flash_size) {
            MemInfoClass[] rtn;
            if (ObjList.GetTerminalInfo(mac).BCPversion == 1) {
                if (flash_size == 4096) {
                    rtn = MemInfoExSepBCP1;
                } else {
                    rtn = MemInfoSepBCP1;
                }
            } else {
                if (flash_size == 4096) {
                    rtn = MemInfoExSepBCP2;
                } else {
                    rtn = MemInfoSepBCP2;
                }
            }
            return rtn;
        }
        protected void Run_MemDump(AbstractEventArgs ev) {
            ReqMemDumpEvent req = (ReqMemDumpEvent)ev;
            List<string> fail_list = new List<string>();
            bool Result = false;
            string file_path;
            int count = req.MacList.Count;
            int cnt = 0;
            // Total 1 KB reads per terminal, taken from the first MAC's table only. It is the 100%
            // mark of the per-terminal progress.
            int MemCount = 0;
            int ProcCnt = 0;
            ActiveMode = MODE.ACTIVE;
            /* 終了までの総合計サイズの算出 */
            foreach (MemInfoClass info in getMemInfo(req.MacList[0],req.flash_size)) {
                // An entry counts when all its bits are in Option. For example, Option 0x28
                // selects PRIMARYFIRMWARE and USER, which gives 832 + 64 = 896 reads, or 832 × 2 +
                // 64 = 1728 with an Ex table, where firmware has two entries.
                if ((((int)(info.flag)) & req.Option) == ((int)(info.flag))) {
                    // For MAINMEMORY, the request decides the size and the start. Length is in 1
                    // KB reads, and Offset is added to the table address at each read.
                    if (info.flag == DUMP.MAINMEMORY) {
                        // This writes into the entry of the table, so the new count stays in that
                        // table after the run.
                        info.count = req.Length;
                    }
                    MemCount += info.count;
                }
            }
            // Nothing selected: report completion at once, with no files touched.
            if (MemCount == 0) {
                AnsMemDump(true, fail_list, 100.0, String.Empty, 100, ResCallback);
                return;
            }
            /* 出力先のファイルを消す(全ターミナル) */
            foreach (string mac in req.MacList) {
                // Every selected file of every terminal is deleted before any read, since reads
                // append. A file that is missing or can't be deleted is skipped silently.
                foreach (MemInfoClass info in getMemInfo(mac,req.flash_size)) {
                    if ((((int)(info.flag)) & req.Option) == ((int)(info.flag))) {
                        file_path = Path.Combine(req.BaseDirectory, mac.Replace(":", "") + "_" + info.name);
                        try {
                            File.Delete(file_path);
                        } catch (Exception) {
                        }
                    }
                }
            }
            foreach (string mac in req.MacList) {
                // ProcCnt restarts for each terminal, so progress is the percentage of the current
                // terminal's reads, while proc = cnt / count is the share of terminals done. With
                // 4 terminals, starting the second reports proc 0.25 and progress 0.
                ProcCnt = 0;
                AnsMemDump(false, fail_list, (double)cnt / (double)count, mac, (ProcCnt * 100) / MemCount, ResCallback);
                if (ActiveMode == MODE.ACTIVE) {
                    foreach (MemInfoClass info in getMemInfo(mac,req.flash_size)) {
                        if ((((int)(info.flag)) & req.Option) == ((int)(info.flag))) {
                            file_path = Path.Combine(req.BaseDirectory, mac.Replace(":", "") + "_" + info.name);
                            for (int j = 0; j < info.count; j++) {
                                // Read address = table address, plus req.Offset for MAINMEMORY
                                // only, plus 1024 per read. For a table address A and j = 3, the
                                // read starts at A + 3072.
                                Result = GetMemInfo(file_path, mac, info.offset + ((info.flag == DUMP.MAINMEMORY) ? req.Offset : 0) + 1 * 1024 * j);
                                if (!Result) {
                                    break;
                                } else {
                                    ProcCnt++;
                                    // Reports on the first read and on every eighth after it (j =
                                    // 0, 8, 16…). Progress is an integer percent: 448 of 896 reads
                                    // gives 50.
                                    if ((j % 8) == 0) {//ファイルを書き込むための回数
                                        AnsMemDump(false, fail_list, (double)cnt / (double)count, mac, (ProcCnt * 100) / MemCount, ResCallback);
                                    }
                                }
                                if ((ActiveMode != MODE.ACTIVE) || (!Result)) {
                                    break;
                                }
                            }
                            // A cancel or a failed read stops this terminal's remaining entries,
                            // but the outer loop still moves on to the next terminal.
                            if ((ActiveMode != MODE.ACTIVE) || (!Result)) {
                                break;
                            }
                        }
                    }
                    // cnt counts the terminals tried while active, whether they failed or not.
                    cnt++;
                }
                // A cancelled terminal is not marked failed. Result holds the last read, so a
                // terminal fails when its last read failed.
                if ((ActiveMode == MODE.ACTIVE) && (!Result)) {
                    fail_list.Add(mac);
                }
            }
            // Final answer. Its progress is that of the last terminal, and after a cancel the
            // remaining terminals were passed over without reads.
            AnsMemDump(true, fail_list, (double)cnt / (double)count, String.Empty, (ProcCnt * 100) / MemCount, ResCallback);
        }
        /// <summary>
        /// Reads req.Length blocks of 1 KB from req.Offset onward on each terminal into one file
        /// per terminal, the MAC plus "_dump.bin", without using the tables.
        /// </summary>
        protected void Run_DumpDirect(AbstractEventArgs ev) {
            ReqMemDumpEvent req = (ReqMemDumpEvent)ev;
            List<string> fail_list = new List<string>();
            bool Result = false;
            string file_path;
            int count = req.MacList.Count;
            int cnt = 0;
            int ProcCnt = 0;
            string file_name = "dump.bin";
            ActiveMode = MODE.ACTIVE;
            // A zero length means there is nothing to read. This return also keeps the progress
            // values from dividing by req.Length when it is zero.
            if (req.Length == 0) {
                AnsMemDump(true, fail_list, 100.0, String.Empty, 100, ResCallback);
                return;
            }
            /* 出力先のファイルを消す(全ターミナル) */
            foreach (string mac in req.MacList) {
                file_path = Path.Combine(req.BaseDirectory, mac.Replace(":", "") + "_" + file_name);
                try {
                    File.Delete(file_path);
                } catch (Exception) {
                }
            }
            foreach (string mac in req.MacList) {
                ProcCnt = 0;
                AnsMemDump(false, fail_list, (double)cnt / (double)count, mac, (ProcCnt * 100) / req.Length, ResCallback);
                if (ActiveMode == MODE.ACTIVE) {
                    file_path = Path.Combine(req.BaseDirectory, mac.Replace(":", "") + "_" + file_name);
                    for (int j = 0; j < req.Length; j++) {
                        // With Offset 0x1000 and j = 2, the read starts at 0x1000 + 2048.
                        Result = GetMemInfo(file_path, mac, req.Offset + 1 * 1024 * j);
                        if (!Result) {
                            break;
                        } else {
                            ProcCnt++;
                            if ((j % 8) == 0) {//ファイルを書き込むための回数
                                AnsMemDump(false, fail_list, (double)cnt / (double)count, mac, (ProcCnt * 100) / req.Length, ResCallback);
                            }
                        }
                        if ((ActiveMode != MODE.ACTIVE) || (!Result)) {
                            break;
                        }
                    }
                    // Unlike the table dump, direct mode stops the remaining terminals after a
                    // cancel or a failed read; the failed terminal is listed first.
                    if (ActiveMode != MODE.ACTIVE) {
                        break;
                    }
                    if (!Result) {
                        fail_list.Add(mac);
                        break;
                    }
                    // Only reached when every read of this terminal succeeded.
                    cnt++;
                }
                if ((ActiveMode == MODE.ACTIVE) && (!Result)) {
                    fail_list.Add(mac);
                }
            }
            AnsMemDump(true, fail_list, (double)cnt / (double)count, String.Empty, (ProcCnt * 100) / req.Length, ResCallback);
        }
        /// <summary>
        /// Reads one 1 KB block at addr from the terminal and appends it to file_path. It returns
        /// false when the reply has no valid data or the file write throws. The runner is pointed
        /// at this MAC and its build info before each read, since one runner object serves all
        /// terminals.
        /// </summary>
        protected bool GetMemInfo(string file_path, string mac, int addr) {
            HDPLCMngPLCTerminal TerminalInfo;
            bool Ret = true;
            TerminalInfo = ObjList.GetTerminalInfo(mac);
            ObjRunner.SetSendParam(mac);
            ObjRunner.SetBuildInfo(TerminalInfo.GetBuildInfo());
            /* API利用 */
            HDPLCCmdReadMem obj = ObjRunner.RunReadMem(addr);
            // Validity is judged from the unpacked reply alone, and nothing is written when it is
            // invalid.
            ObjRunner.UnpackReadData(obj, 0);
            if (!obj.HasValidData()) {
                return false;
            }
            // The file is opened in append mode, so each 1 KB read lands after the one before it.
            // This is why the files are deleted before the run. In the Ex tables, two entries
            // share firmware.bin (and two share firmware_sub.bin), so the main region is written
            // first and the extra region follows it in the same file. Keep that table order.
            // A file that can't be opened (a missing folder, for example) fails the read as a
            // failed write does.
            try {
                using (BinaryWriter fs = new BinaryWriter(new FileStream(file_path, FileMode.Append))) {
                    fs.Write(obj.data, 0, obj.data.Length);
                }
            } catch (Exception) {
                Ret = false;
            }
            return Ret;
        }
        /// <summary>
        /// Builds an answer event and invokes the callback at once on the worker thread, so the job
        /// waits until the callback returns. The same fail_list object is passed in every event, so
        /// the receiver of an earlier event also sees names added later.
        /// </summary>
        protected void AnsMemDump(bool Result, List<string> fail_list, double proc, string mac, int progress, AbstractEventArgs.DelegateCallback call_back) {
            AnsMemDumpEvent AnsEvent = new AnsMemDumpEvent();
            AnsEvent.Result = Result;
            AnsEvent.FailList = fail_list;
            AnsEvent.proc = proc;
            AnsEvent.mac = mac;
            AnsEvent.progress = progress;
            AnsEvent.CallBack = call_back;
            AnsEvent.CallBack.Invoke(AnsEvent);
        }
        /// <summary>
        /// Reads size bytes from addr into buffer in whole 1 KB blocks and returns completed blocks
        /// × 1024. size is cut to whole blocks, so 2500 gives 2 reads and at most 2048. Reading
        /// stops at the first send error or invalid reply, so a failure on the third block returns
        /// 2048. buffer must hold every block, since block n is copied to n × 1024.
        /// </summary>
        public int GetFlashMem(uint addr, int size, string mac, byte[] buffer) {
            int Count = 0;
            HDPLCMngPLCTerminal TerminalInfo;
            TerminalInfo = ObjList.GetTerminalInfo(mac);
            ObjRunner.SetSendParam(mac);
            ObjRunner.SetBuildInfo(TerminalInfo.GetBuildInfo());
            size /= 1024;
            for (Count = 0; Count < size; Count++) {
                /* API利用 */
                HDPLCCmdReadMem obj = ObjRunner.RunReadMem((int)(addr + (Count * 1024)));
                if (obj.SendResult != 0) {
                    break;
                }
                ObjRunner.UnpackReadData(obj, 0);
                if (!obj.HasValidData()) {
                    break;
                }
                int Index = Count * 1024;
                for (int i = 0; i < obj.data.Length; i++) {
                    buffer[Index++] = obj.data[i];
                }
            }
            return (Count * 1024);
        }
        /// <summary>
        /// Reads req.Size bytes from req.address on each terminal into a new buffer of
        /// Define.DATAAREA_SIZE. It sends one answer per terminal with iscontinue true. Result is
        /// true even when fewer bytes came back, so the receiver must check Size. A last answer
        /// with iscontinue false and no data ends the job, also after a cancel.
        /// </summary>
        protected void Run_ReadMem(AbstractEventArgs ev) {
            ReqReadMemEvent req = (ReqReadMemEvent)ev;
            ActiveMode = MODE.ACTIVE;
            int ans_size;
            foreach (string mac in req.MacList) {
                // Cancel is checked only between terminals, so a GetFlashMem call that is already
                // running finishes its reads first.
                if (ActiveMode != MODE.ACTIVE) {
                    break;
                }
                byte[] arry = new byte[Define.DATAAREA_SIZE];
                ans_size = GetFlashMem(req.address, req.Size, mac, arry);
                AnsReadMem(true, true, mac, arry, ans_size, ResCallback);
            }
            AnsReadMem(false, true, String.Empty, null, 0, ResCallback);
        }
        /// <summary>
        /// Same synchronous callback pattern as AnsMemDump. length goes into Size and tells how
        /// many bytes of data are valid.
        /// </summary>
        protected void AnsReadMem(bool isconitue, bool Result, string mac, byte[] data, int length, AbstractEventArgs.DelegateCallback call_back) {
            AnsReadMemEvent AnsEvent = new AnsReadMemEvent();
            AnsEvent.iscontinue = isconitue;
            AnsEvent.Result = Result;
            AnsEvent.data = data;
            AnsEvent.Size = length;
            AnsEvent.Mac = mac;
            AnsEvent.CallBack = call_back;
            AnsEvent.CallBack.Invoke(AnsEvent);
        }
    }
}
