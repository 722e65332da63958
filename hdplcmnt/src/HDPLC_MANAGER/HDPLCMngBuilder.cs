/*
 * Builds and refreshes the PLC terminal list and its database copy by sending flash and build-info
 * reads to terminals through a builder command runner. Run overrides the thread base class: it
 * gathers MACs, picks a reference terminal, then walks terminals with the terminal-info getter,
 * retrying failed ones for up to three passes. During that walk, a separate low-priority thread
 * drains a lock-guarded queue of finished terminal lists and writes them to the database. Callers
 * wire the runner, database and list through the Notify methods and call Start before building.
 * The smaller Request and Get methods each point the builder runner at a terminal's MAC and build
 * info, then issue one group of reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using HDPLC_ACCESS;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// Owns the MAC getter, terminal-info getter and builder runner, and shares one bridge MAC list
    /// and builder runner among them. Database, list and command runner arrive later through the
    /// Notify methods.
    /// </summary>
    public class HDPLCMngBuilder : hdplcmnt.AbstractThread
    {
        protected HDPLCTerminalInfoDB ObjDB;
        /// <summary>
        /// Null until NotifyList is called, or until the database fills it through the ref argument
        /// in Start.
        /// </summary>
        protected HDPLCMngPLCTerminalList ObjList;
        /// <summary>
        /// Created only in Start, so anything that touches it (GET_MAX_ITEM, GetMac, Run) needs
        /// Start to have run first.
        /// </summary>
        protected HDPLCMngPLCTerminalListIterator ObjIter;
        protected HDPLCCommandRunner ObjRunner;
        protected HDPLCMngBuilder_BridgeMacList ObjBridgeMacList;
        protected HDPLCMngBuilder_CommandRunner ObjBuilderRunner;
        protected HDPLCMngBuilder_MacGetter ObjMacGetter;
        protected HDPLCMngBuilder_TermInfoGetter ObjTermInfoGetter;
        protected HDPLCAccess.SendMode SendMode;
        protected HDPLCAccess.SendType SendType;
        /// <summary>
        /// Upper bound on the fetch passes in Run; a pass is only repeated while failed terminals
        /// remain and access is still available.
        /// </summary>
        protected const int RETRY_NUM = 3;
        /// <summary>
        /// Configured per-pass terminal limit. It only changes through GET_MAX_ITEM, so the BCP2
        /// throttle in Run always compares against this configured value and never against a
        /// reduced one.
        /// </summary>
        protected int UPDATE_MAX_TERM = 20;

        /// <summary>
        /// Bit flags selecting which basic information Run treats as already obtained; Run only
        /// ever uses BUILDINFO.
        /// </summary>
        [Flags]
        public enum BASIC_INFO
        {
            NONE = 0,
            BUILDINFO = 1,
            IMAGEINFO = 2
        };

        /// <summary>
        /// State shared between Run and the database update thread. Every access to queue and
        /// finished is meant to happen while holding lockObject.
        /// </summary>
        public class ThreadParam
        {
            /// <summary>
            /// Holds HDPLCMngPLCTerminalList objects queued by DBUpdateRequest and dequeued in
            /// arrival order by the worker.
            /// </summary>
            public Queue queue;
            public HDPLCTerminalInfoDB ObjDB;
            public HDPLCMngPLCTerminalList ObjList;
            public Object lockObject;
            /// <summary>
            /// Set by Run once fetching is over; it tells the worker to write its held-back
            /// terminals and exit as soon as the queue is empty.
            /// </summary>
            public bool finished;
        }

        /// <summary>
        /// Wires up the parts that only depend on each other: the bridge MAC list goes to the
        /// runner and MAC getter, and the builder runner goes to both getters. The external command
        /// runner, database and list are passed on later by the Notify methods.
        /// </summary>
        public HDPLCMngBuilder()
        {
            this.ObjList = null;
            this.ObjBridgeMacList = new HDPLCMngBuilder_BridgeMacList();
            this.ObjBuilderRunner = new HDPLCMngBuilder_CommandRunner();
            this.ObjMacGetter = new HDPLCMngBuilder_MacGetter();
            this.ObjTermInfoGetter = new HDPLCMngBuilder_TermInfoGetter();
            this.ObjBuilderRunner.NotifyBridgeMacList(this.ObjBridgeMacList);
            this.ObjMacGetter.NotifyBridgeMacList(this.ObjBridgeMacList);
            this.ObjMacGetter.NotifyBuilderCommandRunner(this.ObjBuilderRunner);
            this.ObjTermInfoGetter.NotifyBuilderCommandRunner(this.ObjBuilderRunner);
        }

        public int GET_MAX_ITEM
        {
            // Records the new limit, then pushes it to the iterator and MAC getter through
            // GET_MAX_UPDATETERM.
            set
            {
                this.UPDATE_MAX_TERM = value;
                this.GET_MAX_UPDATETERM = value;
            }
        }

        /// <summary>
        /// Reading this returns the configured UPDATE_MAX_TERM. Writing it only changes the
        /// iterator and MAC getter limits and leaves UPDATE_MAX_TERM untouched, so a reduced limit
        /// can later be undone by writing back the value read here.
        /// </summary>
        public int GET_MAX_UPDATETERM
        {
            get
            {
                return this.UPDATE_MAX_TERM;
            }
            set
            {
                this.ObjIter.GET_MAX_ITEM = value;
                this.ObjMacGetter.GET_MAX_ITEM = value;
            }
        }
        /// <summary>
        /// Stored values are passed to GetMacFromBridge in Run. The Run branches that choose
        /// parallel access read SendType or the command runner's own _SendType instead.
        /// </summary>
        public void NotifySendMode(HDPLCAccess.SendMode send_mode, HDPLCAccess.SendType send_type)
        {
            this.SendMode = send_mode;
            this.SendType = send_type;
        }
        /// <summary>
        /// ObjDB must be set through NotifyDB first. ObjList is passed by ref so the database read
        /// may fill or replace it, and the iterator is then built over the resulting list.
        /// </summary>
        public void Start()
        {
            this.ObjDB.ReadPLCTerminalInfo(ref this.ObjList);
            this.ObjIter = new HDPLCMngPLCTerminalListIterator(this.ObjList);
        }

        /// <summary>
        /// For event IDs 0x00010001 and 0x00010007 the stored data and list are cleared before the
        /// thread starts. Every request resets the terminal-info getter. The method always returns
        /// true, because the build result is reported only through the event callback.
        /// </summary>
        public virtual bool RequestTerminalInfoBuild(hdplcmnt.AbstractEventArgs ev)
        {
            if (((int)ev.EventID == 0x00010001) || ((int)ev.EventID == 0x00010007))
            {
                ClearDB();
            }
            this.ObjTermInfoGetter.Initial();
            StartThread(ev);
            return (true);
        }

        /// <summary>
        /// The cast throws InvalidCastException if ev is not EventArgsRequestTerminalInfoUpdate.
        /// The neighbour link data is written straight to the database, with no terminal reads.
        /// </summary>
        public virtual bool RequestNeighborLinkUpdate(hdplcmnt.AbstractEventArgs ev)
        {
            EventArgsRequestTerminalInfoUpdate EvObj = (EventArgsRequestTerminalInfoUpdate)ev;
            this.ObjDB.WriteLinkedInfoNeighbor(EvObj.TermList);
            return (true);
        }

        public virtual bool RequestTerminalSettingInfoBuild(hdplcmnt.AbstractEventArgs ev)
        {
            EventArgsRequestTerminalSettingInfoUpdate EvObj = (EventArgsRequestTerminalSettingInfoUpdate)ev;
            // TermList must hold at least one terminal, because the version of the first terminal
            // is used for the whole split read.
            int VersionID = EvObj.TermList[0].GetVersionID();
            HDPLCMngPLCTerminal.UpdateGet Updateflags = HDPLCMngPLCTerminal.UpdateGet.GET_NONE;
            // The call returns false if the split read fails, or if no update flag was requested.
            if ((ObjBuilderRunner.GetFlashInfoSplit(EvObj.TermList, VersionID, EvObj.Updateflags) != 0) || (EvObj.Updateflags == Updateflags))
            {
                return (false);
            }
            // Reached only when the read succeeded and at least one flag was set. The terminals
            // are collected into a terminal list type before the database write.
            HDPLCMngPLCTerminalList writeList = new HDPLCMngPLCTerminalList();
            foreach (HDPLCMngPLCTerminal item in EvObj.TermList)
            {
                writeList.Add(item);
            }
            ObjDB.WritePLCTerminalInfo(writeList);
            return (true);
        }

        public virtual bool RequestIPstackGetInfo(ReqIPstackGetEvent args)
        {
            // Only the first terminal's MAC is set as the send target, although the whole TermList
            // is passed to the IPv4 settings read.
            HDPLCMngPLCTerminal term = args.TermList[0];
            ObjBuilderRunner.SetSendParam(term.Mac);

            if (ObjBuilderRunner.ReqGetFlashIPv4SettingPara(args.TermList, args.area_mode) != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs every read in turn, even after one fails, so one bad item does not hide the others.
        /// It returns 0 only if every read returned 0; otherwise it returns HDPLCAccess.FAILED.
        /// Example: if only the star topology read fails, the later reads still run and the result
        /// is FAILED.
        /// </summary>
        public int GetCommonInfo(HDPLCMngPLCTerminal obj)
        {
            string mac = obj.Mac;
            int result = 0;

            // The send target and build info must be set before any read, because each ReqGet call
            // goes through the builder runner using these settings.
            ObjBuilderRunner.SetSendParam(mac);
            ObjBuilderRunner.SetBuildInfo(obj.GetBuildInfo());

            if (ObjBuilderRunner.ReqGetFlashAFCFunc(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }
            if (ObjBuilderRunner.ReqGetFlashStarTopology(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }
            if (ObjBuilderRunner.ReqGetFlashParamIP(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }
            if (ObjBuilderRunner.ReqGetFlashSpeedtestThreshold(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }
            // Terminals for which IsVer2_100d is true use the extended cyclic reset read; all
            // others use the plain one. Exactly one of the two runs.
            if (obj.IsVer2_100d())
            {
                if (ObjBuilderRunner.ReqGetFlashCycResetFuncExt(obj) != 0)
                {
                    result = HDPLCAccess.FAILED;
                }
            }
            else
            {
                if (ObjBuilderRunner.ReqGetFlashCycResetFunc(obj) != 0)
                {
                    result = HDPLCAccess.FAILED;
                }
            }

            if (ObjBuilderRunner.ReqGetFlashNetLogFunc(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }

            if (ObjBuilderRunner.ReqGetFlashSerLEDFunc(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }

            return (result);
        }

        /// <summary>
        /// Same pattern as GetCommonInfo for the name, group ID and serial settings: every read is
        /// attempted, and any nonzero return makes the result HDPLCAccess.FAILED.
        /// </summary>
        public int GetPersonalInfo(HDPLCMngPLCTerminal obj)
        {

            string mac = obj.Mac;
            int result = 0;

            ObjBuilderRunner.SetSendParam(mac);
            ObjBuilderRunner.SetBuildInfo(obj.GetBuildInfo());

            if (ObjBuilderRunner.ReqGetFlashParamName(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }
            if (ObjBuilderRunner.ReqGetFlashGroupID(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }
            if (ObjBuilderRunner.ReqGetFlashSerialIF(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }
            if (ObjBuilderRunner.ReqGetFlashSerialProtocol(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }
            if (ObjBuilderRunner.ReqGetFlashSerialAddrAnalysis(obj) != 0)
            {
                result = HDPLCAccess.FAILED;
            }

            return (result);
        }

        public bool GetBuildInfo()
        {
            return (ObjBuilderRunner.ReqGetBuildInfo());
        }

        public int GetAssociatedEquipNum()
        {
            return (ObjBuilderRunner.ReqGetAssociatedEquipNum());
        }

        /// <summary>
        /// Points the builder runner at obj first, because the interpolation reads go through the
        /// runner's current send target and build info.
        /// </summary>
        public List<int> RouteInfoInterpolation(HDPLCMngPLCTerminal obj, List<string> maclist)
        {
            ObjBuilderRunner.SetSendParam(obj.Mac);
            ObjBuilderRunner.SetBuildInfo(obj.GetBuildInfo());

            return ObjBuilderRunner.RouteInfoInterpolation(obj, maclist);

        }
        /// <summary>
        /// Sends the route read through the command runner set by NotifyHDPLCCommandRunner, after
        /// pointing the builder runner at term. It returns the MACs of the route nodes in the first
        /// route entry only. An empty list comes back when the firmware check fails, the unpacked
        /// command is invalid, or there are no entries.
        /// </summary>
        public List<string> GetRouteInfo(HDPLCMngPLCTerminal term)
        {
            ObjBuilderRunner.SetSendParam(term.Mac);
            ObjBuilderRunner.SetBuildInfo(term.GetBuildInfo());

            HDPLCCmdGetRouteInfo cmd;
            List<string> strlist = new List<string>();

            cmd = ObjRunner.RunGetRouteInfo(0, 0);
            if (cmd.IsValidFirmVersion())
            {

                //パケットをデータに変換する
                ObjRunner.UnpackReadData(cmd, 0);

                if (cmd.IsValid() && cmd.RouteEntry.Count > 0)
                {
                    foreach (RouteNode rt in cmd.RouteEntry[0].RouteNode)
                    {
                        strlist.Add(rt.Mac);
                    }

                }
            }

            return (strlist);
        }
        /// <summary>
        /// Wraps the single terminal in a list for the parallel build-info read.
        /// </summary>
        public virtual bool RequestGetBuildInfo(HDPLCMngPLCTerminal term)
        {
            List<HDPLCMngPLCTerminal> term_list = new List<HDPLCMngPLCTerminal>();

            ObjBuilderRunner.SetSendParam(term.Mac);
            ObjBuilderRunner.SetBuildInfo(term.GetBuildInfo());

            term_list.Add(term);
            if (ObjBuilderRunner.ReqGetBuildInfoPara(term_list) != 0)
            {
                return false;
            }
            // Build info is passed again after the read, so the runner gets term's build info as
            // it stands after the request.
            ObjBuilderRunner.SetBuildInfo(term.GetBuildInfo());
            return true;
        }
        /// <summary>
        /// All MACs are set as send targets at once, but the first terminal's build info stands for
        /// the whole list, so an empty term_list throws on term_list[0].
        /// </summary>
        public virtual bool RequestGetBuildInfoPara(List<HDPLCMngPLCTerminal> term_list)
        {
            List<string> Maclist = new List<string>();
            foreach (HDPLCMngPLCTerminal term in term_list)
            {
                Maclist.Add(term.Mac);
            }

            ObjBuilderRunner.SetSendParam(Maclist);
            ObjBuilderRunner.SetBuildInfo(term_list[0].GetBuildInfo());

            if (ObjBuilderRunner.ReqGetBuildInfoPara(term_list) != 0)
            {
                return false;
            }
            return true;
        }
        public virtual bool RequestGetResolutionInfo(HDPLCMngPLCTerminal term)
        {
            ObjBuilderRunner.SetSendParam(term.Mac);
            ObjBuilderRunner.SetBuildInfo(term.GetBuildInfo());

            if (ObjBuilderRunner.RequestGetConnectedMac(term) != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Kept here for GetRouteInfo and the access checks in Run, and also passed on to the
        /// builder runner, which issues most of the reads.
        /// </summary>
        public void NotifyHDPLCCommandRunner(HDPLCCommandRunner obj)
        {
            this.ObjRunner = obj;
            this.ObjBuilderRunner.NotifyHDPLCCommandRunner(obj);
        }
        
        
        public void NotifyDB(HDPLCTerminalInfoDB obj)
        {
            this.ObjDB = obj;
            this.ObjBuilderRunner.NotifyDB(obj);
        }
        
        /// <summary>
        /// The same list object is shared by the builder, builder runner, MAC getter and
        /// terminal-info getter, so they all see the same terminals.
        /// </summary>
        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            this.ObjList = obj;
            this.ObjBuilderRunner.NotifyList(obj);
            this.ObjMacGetter.NotifyList(obj);
            this.ObjTermInfoGetter.NotifyList(obj);
        }

        /// <summary>
        /// Clears any target MAC list left by a partial build, then runs MAC discovery with the
        /// first argument set to true. If the terminal at the runner's base MAC has a different
        /// master MAC, the ARP entry is set for that master.
        /// </summary>
        public void SetArpTblToMaster()
        {
            this.ObjIter.SetTergetMacList(null);
            this.ObjMacGetter.GetMac(true, "");

            if (this.ObjList.Count > 0)
            {
                HDPLCMngPLCTerminal term = this.ObjIter.GetTerminalInfo(this.ObjBuilderRunner.GetBaseMac());

                if (term != null)
                {
                    if (term.Mac != term.MasterMac)
                    {
                        this.ObjBuilderRunner.SetARP(term.MasterMac);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same full MAC discovery as SetArpTblToMaster and returns true only when the
        /// getter returns 0.
        /// </summary>
        public bool GetMac()
        {
            this.ObjIter.SetTergetMacList(null);
            return (this.ObjMacGetter.GetMac(true, "") == 0);
        }

        /// <summary>
        /// Starts from a fixed base mask, then adds the multihop parameter and route flags when
        /// multihopfunction is 1, or the AFC and star topology flags for any other value.
        /// </summary>
        public static HDPLCMngPLCTerminal.UpdateGet getUpdateItemFull(int multihopfunction)
        {
            HDPLCMngPLCTerminal.UpdateGet flags = (HDPLCMngPLCTerminal.UpdateGet)0x747BF9FF;

            if (multihopfunction == 1)
            {
                return (flags | HDPLCMngPLCTerminal.UpdateGet.GET_CONAPP_PARAM | HDPLCMngPLCTerminal.UpdateGet.GET_MHP_PARAM | HDPLCMngPLCTerminal.UpdateGet.GET_MHP_AUTHPARAM | HDPLCMngPLCTerminal.UpdateGet.GET_ROUTE_INFO);
            }
            else
            {
                return (flags | HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_AFCFUNC | HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_STARTOPOLOGY);
            }
        }

        /// <summary>
        /// The two masks differ only in bit 0x02000000, which is included only when
        /// multihopfunction is 1.
        /// </summary>
        public static HDPLCMngPLCTerminal.UpdateGet getUpdateItemRoute(int multihopfunction)
        {
            HDPLCMngPLCTerminal.UpdateGet flags;

            if (multihopfunction == 1)
            {
                flags = (HDPLCMngPLCTerminal.UpdateGet)0x02020006;
            }
            else
            {
                flags = (HDPLCMngPLCTerminal.UpdateGet)0x00020006;
            }

            return (flags);
        }

        protected override void Run(hdplcmnt.AbstractEventArgs ev)
        {
            // The cast assumes the event passed through StartThread is
            // EventArgsRequestTerminalInfoBuild; any other type throws here.
            EventArgsRequestTerminalInfoBuild EvObj = (EventArgsRequestTerminalInfoBuild)ev;
            int find_num = 0;
            bool get_arp = false;
            HDPLCMngPLCTerminal.UpdateGet UpdateItem = HDPLCMngPLCTerminal.UpdateGet.GET_NONE;

            this.ObjMacGetter.EtherLinkedMasterListClear();

            // Event 0x00010002 builds only the MACs in the request, and find_num is fixed at their
            // count. Any other event rediscovers all MACs, and get_arp makes find_num follow the
            // getter's running total.
            if (EvObj.EventID == 0x00010002)
            {

                if (EvObj.MacList == null)
                {
                    //macアドレスがnullなら即終了
                    this.DoCallbackBuildStatus(EvObj, true, 0, 0, 0);
                    return;
                }

                find_num = EvObj.MacList.Count;
                this.ObjIter.SetTergetMacList(EvObj.MacList);
                this.ObjIter.SetTergetMacBeforeGet(EvObj.MacList);

                //masterならば登録値を保持する
                HDPLCMngPLCTerminalList find_term_save = new HDPLCMngPLCTerminalList();
                // Collects the requested terminals that are already in the list and in master
                // mode, so GetNewMac receives them.
                for (int i = 0; i < EvObj.MacList.Count; i++)
                {
                    HDPLCMngPLCTerminal term = this.ObjList.GetTerminalInfo(EvObj.MacList[i].ToString());
                    if (term != null)
                    {
                        if (term.IsMasterMode())
                        {
                            //masterなら保持
                            find_term_save.Add(term);
                        }
                    }

                }
                if (EvObj.isMultihop)
                {
                    //中継モード接続の、親子のデータは削除
                    ObjDB.RemoveInterpolationLink();
                }
                this.ObjIter.ResetIsSuccess();
                // Parallel access is chosen from the stored SendType here, while the full branch
                // reads the command runner's _SendType.
                this.ObjMacGetter.GetNewMac(find_term_save, this.SendType == HDPLCAccess.SendType.SendType_Para);
                get_arp = false;
            }
            else
            {
                this.ObjIter.SetTergetMacList(null);
                this.ObjMacGetter.GetMac((this.ObjRunner._SendType == HDPLCAccess.SendType.SendType_Para), "");
                find_num = this.ObjList.Count;
                get_arp = true;
            }

            // First progress report: terminals found, none fetched yet.
            this.DoCallbackBuildStatus(EvObj, false, find_num, 0, 0);

            BASIC_INFO basic_info = BASIC_INFO.NONE;

            // basic_info is only ever BUILDINFO in this method, so the checks against
            // BUILDINFO|IMAGEINFO below always pass and build info is always copied.
            basic_info = BASIC_INFO.BUILDINFO;
            Thread DBupdateTh = null;  //DB更新スレッド
            ThreadParam DBupdateThParam = new ThreadParam();

            // With an empty list the else branch at the end writes the list to the database and
            // reports completion with result 1 and zero counts.
            if (this.ObjList.Count > 0)
            {
                // The reference terminal is the one at the runner's base MAC, or the head of the
                // iterator's list if that MAC is not found.
                HDPLCMngPLCTerminal term = ObjIter.GetTerminalInfo(this.ObjBuilderRunner.GetBaseMac());
                if (term == null)
                {
                    term = ObjIter.GetHeadTerminalInfo();
                }

                // In partial builds always, and in full builds only when the reference terminal is
                // not its own master, the master's image and build info are fetched and the master
                // becomes the reference terminal. SetNoReq then marks the master for both local
                // and remote sends.
                if (!get_arp || (term != null && (term.Mac != term.MasterMac)))
                {
                    HDPLCMngPLCTerminal master = this.ObjIter.GetTerminalInfo(term.MasterMac);
                    if (master != null)
                    {
                        //中継器のSlaveホストから取った情報が中継器のMasterにも紐づいているのでMasterアドレスに対するビルド情報を取得
                        List<HDPLCMngPLCTerminal> ls = new List<HDPLCMngPLCTerminal>();
                        ls.Add(master);
                        //Imageインフォを取得
                        this.ObjBuilderRunner.SetSendParam(master.Mac);
                        this.ObjBuilderRunner.ReqGetImgversionPara(ls);

                        //基本情報取得
                        this.RequestGetBuildInfo(master);

                        master.SetNoReq(HDPLCAccess.SendType.SendType_Local);
                        master.SetNoReq(HDPLCAccess.SendType.SendType_Remote);

                        term = master;

                    }
                }

                if (term != null)
                {
                    // For BCP2 terminals the per-pass limit depends on the clock select read by
                    // ReqGetWOFDMModePara. It is halved per step: a value of 1 gives 20/2 = 10, 2
                    // gives 5, 3 gives 2. With the default 20, a value of 1 lowers the iterator
                    // and MAC getter limits to 10.
                    if (term.IsBCP2())
                    {
                        List<HDPLCMngPLCTerminal> ls = new List<HDPLCMngPLCTerminal>();
                        ls.Add(term);
                        this.ObjBuilderRunner.SetSendParam(term.Mac);
                        this.ObjBuilderRunner.ReqGetWOFDMModePara(ls);
                        term.SetNoReq(HDPLCAccess.SendType.SendType_Local);
                        term.SetNoReq(HDPLCAccess.SendType.SendType_Remote);
                        //BCP2用の機能抑制。4MHZ/8MHZといった動作サンプリングの変更が発生する際、Routfで実行可能なアクセス頻度が変化。
                        if (term.QuatroPlcClkSel > 0)
                        {
                            //クアトロ＋で、4MHZ,8MHZと動作サンプリングは変更されるが、
                            int reduced_max_item = (20 / (1 << term.QuatroPlcClkSel));

                            if (this.GET_MAX_UPDATETERM > reduced_max_item)
                            {
                                //現在のアクセス対象数と、周波数を同じにすると、想定RoutUの処理限界を超えそうになるので、抑例。
                                this.GET_MAX_UPDATETERM = reduced_max_item;
                            }
                        }
                        else
                        {
                            //変更が発生しない場合は、元に戻す。
                            this.GET_MAX_UPDATETERM = this.GET_MAX_UPDATETERM;
                        }
                    }
                }

                // The reference terminal's MultihopFunction decides the flag set for every
                // terminal. Event 0x00010007 gets the short route mask, and all other events get
                // the full mask.
                if (EvObj.EventID == 0x00010007)
                {
                    //巡回からのコールで、かつ1件に対する要求だった場合
                    UpdateItem = getUpdateItemRoute(term.MultihopFunction);
                }
                else
                {
                    UpdateItem = getUpdateItemFull(term.MultihopFunction);
                }

                int VersionID = term.GetVersionID();

                // ビルド情報が取れていなければコピー
                int cnt_ignore_build_info = 0;
                if (basic_info != (BASIC_INFO.BUILDINFO | BASIC_INFO.IMAGEINFO))
                {
                    // Returns a count that the bridge loop compares with ObjList.Count. Copying is
                    // repeated there until the count matches the list size.
                    cnt_ignore_build_info = this.ObjIter.CopyBuildInfo(term, this.ObjBuilderRunner, UpdateItem, basic_info);
                }

                // Each build gets a fresh queue and lock, so a worker left from an earlier build
                // cannot share state with this one.
                DBupdateThParam.ObjDB = this.ObjDB;
                DBupdateThParam.ObjList = this.ObjList;
                DBupdateThParam.queue = new Queue();
                DBupdateThParam.lockObject = new Object();

                //SendtypeをArrivedオーダ使用のフラグ(true)で初期化。
                ObjBuilderRunner.ResetArrivedOrder();

                //DB updateスレッドのspawn
                DBupdateTh = new Thread(DBupdateThreadFunction);
                // The worker starts before the fetch loop so database writes overlap with terminal
                // reads. BelowNormal priority keeps it behind the fetching thread.
                DBupdateTh.Priority = ThreadPriority.BelowNormal;
                DBupdateTh.Start(DBupdateThParam);

                //更新フラグ設定
                this.ObjIter.SetUpdateFlagsToTerminalList(null, UpdateItem);

                // Each pass clears the failure count and getter results, then calls GetTermInfo
                // until it returns false. Each round queues newly finished terminals, reports
                // progress, and drains bridge MACs with CopyBuildInfo rerun on each drain. A pass
                // is repeated only while failures remain and access is available; later passes use
                // VersionID -1 and re-mark only the failed MACs.
                for (int retry_cnt = 0; retry_cnt < RETRY_NUM; retry_cnt++)
                {
                    this.ObjIter.FailedReset();
                    this.ObjTermInfoGetter.ResetResult();
                    while (ObjTermInfoGetter.GetTermInfo(
                        this.ObjIter,
                        basic_info,
                        VersionID,
                        false))
                    {
                        //取得中の端末情報をDBに書き込む   
                        if (DBupdateTh != null)
                        {
                            DBUpdateRequest(true, DBupdateThParam, EvObj);
                        }
                        if (get_arp)
                        {
                            find_num = this.ObjTermInfoGetter.GetTotalTerminalNum();
                        }
                        DoCallbackBuildStatus(
                            EvObj,
                            false,
                            find_num,
                            this.ObjTermInfoGetter.GetGettingTerminalNum(),
                            this.ObjTermInfoGetter.GetResult());

                        while (this.ObjMacGetter.GetMacFromBridge(SendMode, SendType))
                        {
                            if ((basic_info != (BASIC_INFO.BUILDINFO | BASIC_INFO.IMAGEINFO)) && (cnt_ignore_build_info != this.ObjList.Count))
                            {
                                cnt_ignore_build_info = this.ObjIter.CopyBuildInfo(term, this.ObjBuilderRunner, UpdateItem, basic_info);
                            }

                            this.DoCallbackBuildStatus(
                                EvObj,
                                false,
                                find_num,
                                this.ObjTermInfoGetter.GetGettingTerminalNum(),
                                this.ObjTermInfoGetter.GetResult());
                        }
                    };
                    if (ObjRunner.GetAccessAvilable() == false)
                    {
                        //もはや続ける意味もないとわかっているので、リトライはしない
                        break;
                    }
                    if (this.ObjIter.GetFailedCount() <= 0)
                    {
                        break;
                    }
                    VersionID = -1;
                    this.ObjIter.ResetIsGetOfFailedMac();
                }
                if (DBupdateTh != null)
                {
                    // Queues the failed terminals as well, so they reach the database through the
                    // worker.
                    DBUpdateRequest(false, DBupdateThParam, EvObj);

                    // Up to 10 rounds, each sleeping 500 ms, setting finished under the lock,
                    // pulsing, then joining for up to 500 ms. The worker therefore gets at most
                    // about 10 seconds to drain before Run moves on without it.
                    for (int en_di = 0; en_di < 10; en_di++)
                    {
                        Thread.Sleep(500);

                        //スレッドコントロール_DB更新処理。
                        Monitor.Enter(DBupdateThParam.lockObject);
                        try
                        {
                            DBupdateThParam.finished = true;
                            Monitor.Pulse(DBupdateThParam.lockObject);
                        }
                        catch
                        {
                            //何もしない
                        }
                        finally
                        {
                            Monitor.Exit(DBupdateThParam.lockObject);
                        }

                        if (DBupdateTh.Join(TimeSpan.FromMilliseconds(500)))
                        {
                            break;
                        }
                    }

                    // When access was lost, the whole list is also written directly, apart from
                    // what the worker may have written.
                    if (ObjRunner.GetAccessAvilable() == false)
                    {
                        UpdateDB(EvObj);
                    }
                }
                else
                {
                    UpdateDB(EvObj);
                }
                // Final report with complete set to true, sent after the database writes above.
                DoCallbackBuildStatus(
                    EvObj,
                    true,
                    find_num,
                    this.ObjTermInfoGetter.GetGettingTerminalNum(),
                    this.ObjTermInfoGetter.GetResult());
            }
            else
            {
                UpdateDB(EvObj);
                DoCallbackBuildStatus(EvObj, true, 0, 0, 1);
            }
        }

        /// <summary>
        /// Takes the successful or failed terminals from the iterator; empty lists are not queued.
        /// Under the lock, event 0x00010007 first restores values from the saved list into wl. The
        /// list is then enqueued and the worker is pulsed. Exceptions inside the lock are
        /// swallowed, and the lock is always released.
        /// </summary>
        protected void DBUpdateRequest
            (bool isSuccess,
            ThreadParam DBupdateThParam,
            EventArgsRequestTerminalInfoBuild obj_ev)
        {
            HDPLCMngPLCTerminalList wl = this.ObjIter.GetDBupdateList(isSuccess);
            if (wl.Count > 0)
            {
                Monitor.Enter(DBupdateThParam.lockObject);
                try
                {
                    if (obj_ev.EventID == 0x00010007)
                    {
                        //中継ホップのMasterの情報で上書き
                        this.ObjList.RecoverFromSave(wl);
                    }
                    DBupdateThParam.queue.Enqueue(wl);
                    Monitor.Pulse(DBupdateThParam.lockObject);
                }
                catch
                {
                    //何もしない
                }
                finally
                {
                    Monitor.Exit(DBupdateThParam.lockObject);
                }
            }
        }

        /// <summary>
        /// Does nothing when the event has no callback. Otherwise the callback runs synchronously
        /// on the thread calling this method, so a slow callback delays the build.
        /// </summary>
        protected void DoCallbackBuildStatus(
            EventArgsRequestTerminalInfoBuild ev,
            bool complete,
            int find_num,
            int get_num,
            int result)
        {
            if (ev.CallBack != null)
            {
                EventArgsNotifyBuildStatus notify_bs = new EventArgsNotifyBuildStatus();
                notify_bs.Complete = complete;
                notify_bs.FindNum = find_num;
                notify_bs.GetNum = get_num;
                notify_bs.Result = result;
                ev.CallBack(notify_bs);
            }

        }
        /// <summary>
        /// Save runs before Clear, so for event 0x00010007 the later RecoverFromSave calls in
        /// UpdateDB and DBUpdateRequest run after this clear has emptied the list.
        /// </summary>
        protected virtual void ClearDB()
        {
            this.ObjDB.DeleteData();
            this.ObjList.Save();
            this.ObjList.Clear();
        }
        /// <summary>
        /// Writes the whole list with the same three steps the worker uses for each batch: linked
        /// info, then CopyEtherNGLevel, then terminal info.
        /// </summary>
        protected virtual void UpdateDB(EventArgsRequestTerminalInfoBuild ev)
        {
            if (ev.EventID == 0x00010007)
            {
                //中継ホップのMasterの情報で上書き
                ObjList.RecoverFromSave(ObjList);
            }

            this.ObjDB.WriteLinkedInfo(this.ObjList);
            this.ObjList.CopyEtherNGLevel();
            this.ObjDB.WritePLCTerminalInfo(this.ObjList);
        }

        private static void DBupdateThreadFunction(Object data)
        {
            ThreadParam DBupdateThParam = (ThreadParam)data;

            HDPLCMngPLCTerminalList wList;
            // Holds multihop terminals whose Tx or Rx speed is still -1. Terminals are reference
            // objects, so later checks see any speeds filled in since they were held back.
            HDPLCMngPLCTerminalList savelist = new HDPLCMngPLCTerminalList();

            while (true)
            {
                //update処理待ち
                Monitor.Enter(DBupdateThParam.lockObject);
                try
                {
                    // Wait releases the lock and blocks until a Pulse arrives. It is skipped while
                    // lists are queued or once Run has set finished, so a lost Pulse cannot leave
                    // this thread blocked.
                    while ((DBupdateThParam.queue.Count == 0) && !DBupdateThParam.finished)
                    {
                        Monitor.Wait(DBupdateThParam.lockObject);
                    }
                }
                catch
                {
                    //何もしない
                }
                finally
                {
                    Monitor.Exit(DBupdateThParam.lockObject);
                }

                // Reached once Run has set finished and the queue is empty; this ends the thread.
                // Terminals still held back in savelist are written at this point whether or not
                // their speeds were obtained.
                if (DBupdateThParam.queue.Count == 0)
                {
                    //queue に残りがなければ終了する
                    if (savelist.Count > 0)
                    {
                        DBupdateThParam.ObjDB.WriteLinkedInfo(savelist);
                        DBupdateThParam.ObjList.CopyEtherNGLevel(savelist);
                        DBupdateThParam.ObjDB.WritePLCTerminalInfo(savelist);
                        savelist.Count = 0;
                    }
                    break;
                }

                // Each time the worker wakes with lists queued, it rechecks the held-back
                // terminals and writes those whose speeds are now both known.
                wList = new HDPLCMngPLCTerminalList();

                {
                    int i;
                    HDPLCMngPLCTerminal term;

                    int cnt = savelist.Count;
                    // The index only advances when a terminal stays, because Remove shifts later
                    // items down. Example: [A(-1), B ok, C ok] keeps A at index 0, then moves B,
                    // then C from index 1.
                    for (i = 0; i < cnt; )
                    {
                        term = savelist.GetItem(i);
                        if ((term.TxSpeed != -1) && (term.RxSpeed != -1))
                        {
                            wList.Add(term);
                            savelist.Remove(term);
                            cnt--;

                        }
                        else
                        {
                            i++;
                        }
                    }
                    if (wList.Count > 0)
                    {
                        DBupdateThParam.ObjDB.WriteLinkedInfo(wList);
                        DBupdateThParam.ObjList.CopyEtherNGLevel(wList);
                        DBupdateThParam.ObjDB.WritePLCTerminalInfo(wList);
                    }


                }

                // Dequeues one list at a time under the lock and processes it outside the lock, so
                // Run can enqueue meanwhile. The loop stops when the queue is empty and control
                // returns to waiting.
                while (true)
                {
                    //DBに書き込む情報を取る
                    lock (DBupdateThParam.lockObject)
                    {
                        if (DBupdateThParam.queue.Count == 0)
                        {
                            break;
                        }
                        wList = (HDPLCMngPLCTerminalList)DBupdateThParam.queue.Dequeue();
                    }

                    {
                        int i;
                        HDPLCMngPLCTerminal term;
                        int cnt = wList.Count;
                        // Only multihop terminals missing a speed are held back; all other
                        // terminals in the list are written at once.
                        for (i = 0; i < cnt; )
                        {
                            term = wList.GetItem(i);
                            if (term.MultihopFunction == 1)
                            {
                                //集線モードだったら、Speedが取れてない機器は先送り
                                if ((term.TxSpeed == -1) || (term.RxSpeed == -1))
                                {
                                    savelist.Add(term);
                                    wList.Remove(term);
                                    cnt--;
                                    continue;
                                }
                            }
                            i++;
                        }
                    }
                    //取得したデバイス情報をDBに書く
                    if (wList.Count > 0)
                    {
                        DBupdateThParam.ObjDB.WriteLinkedInfo(wList);
                        DBupdateThParam.ObjList.CopyEtherNGLevel(wList);
                        DBupdateThParam.ObjDB.WritePLCTerminalInfo(wList);
                    }
                }
            }
        }
    }

    /// <summary>
    /// FIFO list of MAC strings shared by the builder runner and MAC getter.
    /// </summary>
    public class HDPLCMngBuilder_BridgeMacList : List<String>
    {
        protected HDPLCMngBuilder_CommandRunner ObjRunner;

        public HDPLCMngBuilder_BridgeMacList() { }

        /// <summary>
        /// Pops the oldest MAC and returns it wrapped in a new terminal with only Mac set, or null
        /// when the list is empty.
        /// </summary>
        public HDPLCMngPLCTerminal Remove()
        {
            if (this.Count == 0)
            {
                return null;
            }

            HDPLCMngPLCTerminal term = new HDPLCMngPLCTerminal();
            term.Mac = this[0];
            this.RemoveAt(0);
            return term;
        }
    }

}
/* End of File */
