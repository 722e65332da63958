/*
 * Creates one command runner, one terminal list and one DB wrapper, and wires them into every
 * worker object, so all workers send through the same runner and see the same terminals. Screen
 * requests arrive as events through Request, which dispatches on the event ID, or as direct
 * synchronous calls such as UpdateCommonInfo, which pick the sequential or parallel variant from
 * IsSequential and report through the CallBack events. The runner's access flag is turned back on
 * before most requests, and a terminal-access cancel turns it off. Connection settings go straight
 * to the runner, and the send mode also goes to the builder and the exchanger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using hdplcmnt;
using HDPLC_ACCESS;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;
using SQLITE_MANAGER;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// PLC端末管理クラス
    /// 端末リスト、DB、コマンド実行クラスと各処理クラスを生成・接続し、画面からの要求を各処理クラスへ振り分ける
    /// </summary>
    public class HDPLCManager
    {
        protected HDPLCMngPLCTerminalList ObjList;
        protected HDPLCTerminalInfoDB ObjDB;
        protected HDPLCCommandRunner ObjRunner;
        protected HDPLCMngBuilder ObjBuilder;
        protected HDPLCTerminalInfoUpdater ObjUpdater;
        protected HDPLCTerminalInfoChEstGetter ObjChEst;
        protected HDPLCMngLEDTest ObjLEDTest;
        protected HDPLCMngToneMapGenerate ObjToneMap;
        protected HDPLCTerminalMemGetter ObjMemGetter;
        protected HDPLCTerminalLogGetter ObjLogGetter;
        protected HDPLCTerminalPowerAccess ObjPowerAccess;
        protected HDPLCTerminalSysCmd ObjSysCmd;
        protected HDPLCTerminalInfoUpdateIPstackInfoIpv6 ObjIPv6;
        protected HDPLCTerminalInfoUpdateQos ObjQos;
        protected HDPLCTerminalInfoUpdateMacFilter ObjMacFilter;
        protected HDPLCTerminalInfoUpdateAFC ObjAFC;
        protected HDPLCTerminalInfoUpdateExtendedTuning ObjExtendedTuning;
        protected HDPLCTerminalInfoUpdateMultiHop ObjMultiHop;
        protected HDPLCTerminalInfoUpdateMultiHopMacAddr ObjMultiHopMacAddr;
        protected HDPLCTerminalInfoExchanger ObjExchanger;
        /// <summary>
        /// Kept here and also handed to ObjDB by NotifySQLiteManager.
        /// </summary>
        protected SQLiteManager ObjSQLiteManager;

        /// <summary>保存先フォルダ</summary>
        protected string SavePath = "";
        /// <summary>順次アクセスか(false:並列アクセス)</summary>
        protected bool IsSequential;

        /// <summary>
        /// These events are raised synchronously through RaiseUpdate by UpdateCommonInfo,
        /// UpdatePersonalInfo and SetMachineName, carrying the result and the failed MACs.
        /// </summary>
        public event EventHandler<HDPLCManagerEventArgs> CallBackUpdateCommonInfo;
        public event EventHandler<HDPLCManagerEventArgs> CallBackUpdatePersonalInfo;
        public event EventHandler<HDPLCManagerEventArgs> CallBackUpdateMachineName;

        public HDPLCManager()
        {
            // The list, DB and runner are created first because every worker below receives them.
            ObjList = new HDPLCMngPLCTerminalList();
            ObjDB = new HDPLCTerminalInfoDB();
            ObjRunner = new HDPLCCommandRunner();

            ObjBuilder = new HDPLCMngBuilder();
            ObjBuilder.NotifyHDPLCCommandRunner(ObjRunner);
            ObjBuilder.NotifyDB(ObjDB);
            ObjBuilder.NotifyList(ObjList);

            // ObjUpdater gets no Start call in Start; it is used directly by the synchronous
            // update methods and through Request.
            ObjUpdater = new HDPLCTerminalInfoUpdater();
            ObjUpdater.NotifyDB(ObjDB);
            ObjUpdater.NotifyList(ObjList);
            ObjUpdater.NotifyRunner(ObjRunner);

            ObjChEst = new HDPLCTerminalInfoChEstGetter();
            ObjChEst.NotifyList(ObjList);
            ObjChEst.NotifyHDPLCCommandRunner(ObjRunner);

            ObjLEDTest = new HDPLCMngLEDTest();
            ObjLEDTest.NotifyList(ObjList);
            ObjLEDTest.NotifyRunner(ObjRunner);

            ObjToneMap = new HDPLCMngToneMapGenerate();
            ObjToneMap.NotifyList(ObjList);
            ObjToneMap.NotifyRunner(ObjRunner);

            ObjMemGetter = new HDPLCTerminalMemGetter();
            ObjMemGetter.NotifyList(ObjList);
            ObjMemGetter.NotifyHDPLCCommandRunner(ObjRunner);

            ObjLogGetter = new HDPLCTerminalLogGetter();
            ObjLogGetter.NotifyList(ObjList);
            ObjLogGetter.NotifyHDPLCCommandRunner(ObjRunner);

            ObjPowerAccess = new HDPLCTerminalPowerAccess();
            ObjPowerAccess.NotifyList(ObjList);
            ObjPowerAccess.NotifyRunner(ObjRunner);

            ObjSysCmd = new HDPLCTerminalSysCmd();
            ObjSysCmd.NotifyList(ObjList);
            ObjSysCmd.NotifyRunner(ObjRunner);

            ObjIPv6 = new HDPLCTerminalInfoUpdateIPstackInfoIpv6();
            ObjIPv6.NotifyList(ObjList);
            ObjIPv6.NotifyRunner(ObjRunner);

            ObjQos = new HDPLCTerminalInfoUpdateQos();
            ObjQos.NotifyList(ObjList);
            ObjQos.NotifyRunner(ObjRunner);

            ObjMacFilter = new HDPLCTerminalInfoUpdateMacFilter();
            ObjMacFilter.NotifyList(ObjList);
            ObjMacFilter.NotifyRunner(ObjRunner);

            ObjAFC = new HDPLCTerminalInfoUpdateAFC();
            ObjAFC.NotifyList(ObjList);
            ObjAFC.NotifyRunner(ObjRunner);

            ObjExtendedTuning = new HDPLCTerminalInfoUpdateExtendedTuning();
            ObjExtendedTuning.NotifyList(ObjList);
            ObjExtendedTuning.NotifyRunner(ObjRunner);
            ObjExtendedTuning.NotifyDB(ObjDB);

            ObjMultiHop = new HDPLCTerminalInfoUpdateMultiHop();
            ObjMultiHop.NotifyList(ObjList);
            ObjMultiHop.NotifyRunner(ObjRunner);
            ObjMultiHop.NotifyDB(ObjDB);

            ObjMultiHopMacAddr = new HDPLCTerminalInfoUpdateMultiHopMacAddr();
            ObjMultiHopMacAddr.NotifyList(ObjList);
            ObjMultiHopMacAddr.NotifyRunner(ObjRunner);
            ObjMultiHopMacAddr.NotifyDB(ObjDB);

            // The exchanger receives the builder and updater instead of the list and DB, and it
            // has no Start call in Start.
            ObjExchanger = new HDPLCTerminalInfoExchanger();
            ObjExchanger.NotifyBuilder(ObjBuilder);
            ObjExchanger.NotifyUpdater(ObjUpdater);
            ObjExchanger.NotifyHDPLCCommandRunner(ObjRunner);
        }

        /// <summary>保存先フォルダの変更(ログの出力先)</summary>
        public void ChangePath(string path)
        {
            SavePath = path;
            ObjLogGetter.HDPLCTerminalLogPathChange(path);
        }

        /// <summary>DBを使わない状態の初期化(並列アクセス、通信可)</summary>
        public void Init()
        {
            // Leaves the same state a non-cancel Request would: parallel access, with the runner's
            // access flag on.
            IsSequential = false;
            ObjRunner.AccessAvilable(true);
        }

        public void NotifySQLiteManager(SQLiteManager obj)
        {
            ObjSQLiteManager = obj;
            // This must happen before Start, because the builder's start reads the terminal list
            // through ObjDB.
            ObjDB.NotifySQLiteManager(obj);
        }

        /// <summary>DBから端末リストを読み込み、各処理クラスを開始する。SQLiteManager の Start の後に呼ぶ</summary>
        public void Start()
        {
            // Fifteen workers are started here, with the builder first; ObjUpdater and
            // ObjExchanger are not started.
            ObjBuilder.Start();
            ObjChEst.Start();
            ObjLEDTest.Start();
            ObjToneMap.Start();
            ObjMemGetter.Start();
            ObjLogGetter.Start();
            ObjPowerAccess.Start();
            ObjSysCmd.Start();
            ObjIPv6.Start();
            ObjQos.Start();
            ObjMacFilter.Start();
            ObjAFC.Start();
            ObjExtendedTuning.Start();
            ObjMultiHop.Start();
            ObjMultiHopMacAddr.Start();
        }

        /// <summary>
        /// 要求をイベントIDで各処理クラスへ振り分ける。キャンセル以外の要求の前には通信を可に戻す
        /// </summary>
        /// <returns>受け付けた時 true</returns>
        public bool Request(AbstractEventArgs ev)
        {
            switch (ev.EventID)
            {
                case EVENT_ID.REQUEST_TERMINAL_ACCESS_CANCEL:
                    // Only this cancel turns the runner's access flag off; the other cancels go to
                    // their workers and leave the flag as it is.
                    ObjRunner.AccessAvilable(false);
                    return true;
                case EVENT_ID.REQ_CHEST_CAN_EVENT:
                    return ObjChEst.CancelChannelEstimate((ReqChEstCanEvent)ev);
                case EVENT_ID.REQ_TONEMAP_CAN_EVENT:
                    return ObjToneMap.CancelToneMapGenerateEvent((CanToneMapGenerateEvent)ev);
                case EVENT_ID.REQ_MEMDUMP_CANCEL_EVENT:
                    return ObjMemGetter.CancelMemDump(ev);
                case EVENT_ID.REQ_LOGDUMP_CANCEL_EVENT:
                    return ObjLogGetter.CancelLogDump((ReqLogDumpCancelEvent)ev);
            }

            // Reached only by non-cancel IDs; even an unknown ID turns access back on before the
            // method returns false.
            ObjRunner.AccessAvilable(true);
            switch (ev.EventID)
            {
                case EVENT_ID.REQUEST_TERMINAL_INFO_BUILD:
                case EVENT_ID.REQUEST_TERMINAL_INFO_BUILD_UPDATE:
                case EVENT_ID.REQUEST_TERMINAL_INFO_ROUTE_UPDATE:
                    return ObjBuilder.RequestTerminalInfoBuild(ev);
                case EVENT_ID.REQUEST_TERMINAL_INFO_UPDATE:
                    {
                        // Each case casts ev to the type its ID implies; an object of the wrong
                        // type throws InvalidCastException.
                        EventArgsRequestTerminalInfoUpdate upd = (EventArgsRequestTerminalInfoUpdate)ev;
                        // A return of 0 from the DB means success; the topology view is notified
                        // whether or not the DB update succeeded.
                        bool ret = (ObjDB.UpdatePLCTerminalInfo(upd.TermList) == 0);
                        if (upd.ObjDrawTopology != null)
                        {
                            upd.ObjDrawTopology.NotifyUpdate();
                        }
                        return ret;
                    }
                case EVENT_ID.REQUEST_TERMINAL_NEIGHBORLINK_UPDATE:
                    return ObjBuilder.RequestNeighborLinkUpdate(ev);
                case EVENT_ID.REQUEST_TERMINAL_SETTINGINFO_UPDATE:
                    {
                        EventArgsRequestTerminalSettingInfoUpdate set = (EventArgsRequestTerminalSettingInfoUpdate)ev;
                        // A missing or empty terminal list is refused before the builder is
                        // called.
                        if ((set.TermList == null) || (set.TermList.Count == 0))
                        {
                            return false;
                        }
                        return ObjBuilder.RequestTerminalSettingInfoBuild(ev);
                    }
                case EVENT_ID.REQ_CHEST_EVENT:
                    return ObjChEst.StartChannelEstimate((ReqChEstEvent)ev);
                case EVENT_ID.START_LED_TEST_EVENT:
                    return ObjLEDTest.StartLEDTest((ReqStartLEDTestEvent)ev);
                case EVENT_ID.REQ_FIRM_UP_EVENT:
                    return ObjUpdater.FirmUp((ReqFirmUpEvent)ev);
                case EVENT_ID.REQ_EXTENDEDTUNING_PARAM_EVENT:
                    return ObjExtendedTuning.StartSetExtendedTuningParam((ReqExtendedTuningParamEvent)ev);
                case EVENT_ID.REQ_GET_POWER__EVENT:
                    return ObjPowerAccess.ReqGetPower((ReqGetPowerEvent)ev);
                case EVENT_ID.REQ_SET_POWER__EVENT:
                    return ObjPowerAccess.ReqSetPower((ReqSetPowerEvent)ev);
                case EVENT_ID.REQ_SYSTEMCMD__EVENT:
                    return ObjSysCmd.ReqSysCmd((ReqSysCmdEvent)ev);
                case EVENT_ID.REQ_MHP_PARAM_EVENT:
                    return ObjMultiHop.StartSetMultiHopParam((ReqMultiHopParamEvent)ev);
                case EVENT_ID.REQ_MHP_GET_TERM_MAC_LIST_EVENT:
                    return ObjMultiHopMacAddr.ReqGetTermMacList((ReqMultiHopGetTermMACListEvent)ev);
                case EVENT_ID.REQ_MHP_SET_TERM_MAC_LIST_EVENT:
                    return ObjMultiHopMacAddr.ReqSetTermMacList((ReqMultiHopSetTermMACListEvent)ev);
                case EVENT_ID.REQ_MHP_SET_MASTER_MAC_EVENT:
                    return ObjMultiHopMacAddr.ReqSetMasterMAC((ReqMultiHopSetMasterMACEvent)ev);
                case EVENT_ID.REQ_MHP_SET_LINKUPPER_HIGH_PRIORITY:
                    return ObjMultiHopMacAddr.ReqSetLinkUpperHighPriority((ReqMultiHopSetLinkUpperHighPriorityEvent)ev);
                case EVENT_ID.REQ_MHP_SET_MASTER_MAC_EX_EVENT:
                    return ObjMultiHopMacAddr.ReqSetMasterExMAC((ReqMultiHopSetMasterMACExEvent)ev);
                case EVENT_ID.REQ_MHP_GET_CONAPP_PARAM_EVENT:
                    return ObjMultiHopMacAddr.ReqGetCONAPPparam((ReqMultiHopGetCONAPPParamEvent)ev);
                case EVENT_ID.REQ_TONEMAP_EVENT:
                    return ObjToneMap.RequestToneMapGenerateEvent((ReqToneMapGenerateEvent)ev);
                case EVENT_ID.REQ_MEMDUMP_EVENT:
                case EVENT_ID.REQ_READMEM_EVENT:
                    return ObjMemGetter.StartMemDump(ev);
                case EVENT_ID.REQ_LOGDUMP_EVENT:
                    return ObjLogGetter.StartLogDump((ReqLogDumpEvent)ev);
                case EVENT_ID.REQ_ETH_STATICS_CLR_EVENT:
                    // Always reported as accepted; this method does not look at the outcome of
                    // EthStaticsClear.
                    ObjLogGetter.EthStaticsClear(ev);
                    return true;
                case EVENT_ID.REQ_IPV4GETPARAM_EVENT:
                    {
                        ReqIPstackGetEvent ipv4 = (ReqIPstackGetEvent)ev;
                        if ((ipv4.TermList == null) || (ipv4.TermList.Count == 0))
                        {
                            return false;
                        }
                        return ObjBuilder.RequestIPstackGetInfo(ipv4);
                    }
                case EVENT_ID.REQ_IPV6GETPARAM_EVENT:
                    return ObjIPv6.RequestIPstackIPv6GetInfo(ev);
                case EVENT_ID.REQ_QOS_GET_PARAM_EVENT:
                case EVENT_ID.REQ_QOS_SET_PARAM_EVENT:
                case EVENT_ID.REQ_QOS_DEL_PARAM_EVENT:
                    return ObjQos.RequestQosParam(ev);
                case EVENT_ID.REQ_MACFILTER_GET_PARAM_EVENT:
                case EVENT_ID.REQ_MACFILTER_SET_PARAM_EVENT:
                    return ObjMacFilter.RequestMacFilterParam(ev);
                case EVENT_ID.REQ_AFC_GET_EVENT:
                case EVENT_ID.REQ_AFC_SET_EVENT:
                    return ObjAFC.RequestAFCParam(ev);
                case EVENT_ID.REQ_BUILDINFO_UPDATE_PARAM_EVENT:
                    {
                        // An unregistered MAC returns false without sending anything.
                        HDPLCMngPLCTerminal term = GetTerminalInfo(((ReqUpdateBuildInfoPramEvent)ev).Mac);
                        return (term != null) && ObjBuilder.RequestGetBuildInfo(term);
                    }
                case EVENT_ID.REQ_BUILDINFO_UPDATE_PARAM_PARA_EVENT:
                    {
                        List<HDPLCMngPLCTerminal> list = ((ReqUpdateBuildInfoPramParaEvent)ev).Termlist;
                        // A missing or empty list is refused before any build info is requested.
                        if ((list == null) || (list.Count == 0))
                        {
                            return false;
                        }
                        return ObjBuilder.RequestGetBuildInfoPara(list);
                    }
                case EVENT_ID.REQ_RESOLUTIONINFO_UPDATE_PARAM_EVENT:
                    {
                        HDPLCMngPLCTerminal term = GetTerminalInfo(((ReqUpdateResolutionInfoPramEvent)ev).Mac);
                        return (term != null) && ObjBuilder.RequestGetResolutionInfo(term);
                    }
            }
            // Any ID not handled above is refused.
            return false;
        }

        /*
         * 画面から同期で呼ばれる設定処理
         */
        /// <summary>順次アクセス(true)か並列アクセス(false)かを設定する</summary>
        public void SetAccessMethod(bool is_sequential)
        {
            // Each synchronous update method reads this flag when it is called, so the change
            // affects only later calls.
            IsSequential = is_sequential;
        }

        public bool UpdateCommonInfo(HDPLCMngPLCTerminal obj, List<string> mac_list, uint update_flg, ProgressBar pBar)
        {
            ObjRunner.AccessAvilable(true);
            // The failed-MAC list is read from the updater after the call and passed to the
            // listeners together with the result.
            bool ret = IsSequential ? ObjUpdater.UpdateCommonInfo(obj, mac_list, update_flg, pBar)
                                    : ObjUpdater.UpdateCommonInfoPara(obj, mac_list, update_flg, pBar);
            RaiseUpdate(CallBackUpdateCommonInfo, ret, ObjUpdater.GetFaildMacList());
            return ret;
        }

        public bool UpdatePersonalInfo(SQLITE_ACCESS.SQLiteDataItemPLCTerminal obj, List<string> mac_list, uint update_flg, ProgressBar pBar)
        {
            ObjRunner.AccessAvilable(true);
            bool ret = IsSequential ? ObjUpdater.UpdatePersonalInfo(obj, mac_list, update_flg, pBar)
                                    : ObjUpdater.UpdatePersonalInfoPara(obj, mac_list, update_flg, pBar);
            RaiseUpdate(CallBackUpdatePersonalInfo, ret, ObjUpdater.GetFaildMacList());
            return ret;
        }

        public bool SetMachineName(string mac, string machine_name)
        {
            ObjRunner.AccessAvilable(true);
            // A return of 0 means success. On failure the listener gets a one-item list holding
            // this MAC; on success it gets an empty list.
            bool ret = (ObjUpdater.SetMachineName(mac, machine_name) == 0);
            RaiseUpdate(CallBackUpdateMachineName, ret, ret ? new List<string>() : new List<string> { mac });
            return ret;
        }

        public bool ResetSys(List<string> mac_list, ProgressBar pBar)
        {
            ObjRunner.AccessAvilable(true);
            // Unlike the other update methods, this one has no sequential or parallel choice and
            // raises no event.
            return ObjUpdater.ResetSys(mac_list, pBar);
        }

        public bool InitialDefault(List<string> mac_list, HDPLCCmdInitialDefaultWithReset.INITALMODE mode, bool with_reset, ProgressBar pBar)
        {
            ObjRunner.AccessAvilable(true);
            // with_reset is passed to both variants; IsSequential alone decides which one runs.
            return IsSequential ? ObjUpdater.InitialDefault(mac_list, mode, with_reset, pBar)
                                : ObjUpdater.InitialDefaultPara(mac_list, mode, with_reset, pBar);
        }

        public bool InitialDefaultExt(List<string> mac_list, uint init_areaInfo, bool with_reset, ProgressBar pBar)
        {
            ObjRunner.AccessAvilable(true);
            return IsSequential ? ObjUpdater.InitialDefaultExt(mac_list, init_areaInfo, with_reset, pBar)
                                : ObjUpdater.InitialDefaultParaExt(mac_list, init_areaInfo, with_reset, pBar);
        }

        public int GetFaildMacListCount()
        {
            return ObjUpdater.GetFaildMacListCount();
        }

        public List<string> GetFaildMacList()
        {
            return ObjUpdater.GetFaildMacList();
        }

        /*
         * 端末情報
         */
        /// <summary>端末リスト上の端末(未登録なら null)</summary>
        public HDPLCMngPLCTerminal GetTerminalInfo(string mac)
        {
            return ObjList.GetTerminalInfo(mac);
        }

        /// <summary>
        /// ホップ数が分からない端末を、マスタの経路情報から推定したホップ数の深い順に並べる。マスタは最後
        /// </summary>
        public List<string> SortMacList(List<string> mac_list)
        {
            // mac_list must not be null, since LINQ Where throws on null. Unregistered MACs are
            // left out of the route query but kept in the result, sorted as hop 0.
            List<string> known = mac_list.Where(m => GetTerminalInfo(m) != null).ToList();
            Dictionary<string, int> hops = new Dictionary<string, int>();
            HDPLCMngPLCTerminal master = null;
            foreach (string mac in known)
            {
                HDPLCMngPLCTerminal term = GetTerminalInfo(mac);
                // The first known terminal that is a master, or whose MasterMac is on the list,
                // decides the master; later terminals are not checked.
                master = term.IsMasterMode() ? term : GetTerminalInfo(term.MasterMac);
                if (master != null)
                {
                    break;
                }
            }
            // Without a master no route query is made, so every non-master keeps hop 0 and only
            // the master-last rule and the input order apply.
            if (master != null)
            {
                ObjRunner.AccessAvilable(true);
                // hop[i] belongs to known[i]. Example: {M, A, B, X}, with M the master, A at hop
                // 2, B at hop 1 and X unregistered, sorts to {A, B, X, M}; equal hops keep their
                // input order through idx.
                List<int> hop = ObjBuilder.RouteInfoInterpolation(master, known);
                for (int i = 0; i < known.Count && i < hop.Count; i++)
                {
                    // The indexer overwrites, so a MAC listed twice keeps the hop of its last
                    // position instead of throwing.
                    hops[known[i]] = hop[i];
                }
            }
            // マスタは最後、それ以外はホップ数の深い順(同じなら元の順)
            return mac_list.Select((mac, idx) => new { mac, idx })
                .OrderBy(x => IsMaster(x.mac) ? 1 : 0)
                .ThenByDescending(x => hops.ContainsKey(x.mac) ? hops[x.mac] : 0)
                .ThenBy(x => x.idx)
                .Select(x => x.mac)
                .ToList();
        }

        public List<int> RouteInfoInterpolation(HDPLCMngPLCTerminal master, List<string> mac_list)
        {
            // Turns access on before delegating, in the same way as SortMacList.
            ObjRunner.AccessAvilable(true);
            return ObjBuilder.RouteInfoInterpolation(master, mac_list);
        }

        /*
         * 接続設定(コマンド実行クラスへ渡す)
         */
        public void NotifySendMode(HDPLCAccess.SendMode send_mode, HDPLCAccess.SendType send_type)
        {
            // All three receive the same mode; calling only the runner's NotifySendMode would not
            // reach the builder or the exchanger.
            ObjRunner.NotifySendMode(send_mode, send_type);
            ObjBuilder.NotifySendMode(send_mode, send_type);
            ObjExchanger.SetSendMode(send_mode, send_type);
        }

        public void SetOnlyLocalCommand(bool flg)
        {
            ObjRunner.SetOnlyLocalCommand(flg);
        }

        /// <summary>
        /// These connection methods only forward to the shared runner and do not change the access
        /// flag.
        /// </summary>
        public string GetEtherLocalIP()
        {
            return ObjRunner.GetEtherLocalIP();
        }

        public void SetEtherLocalIP(string ip)
        {
            ObjRunner.SetEtherLocalIP(ip);
        }

        public string GetEtherRemoteIP()
        {
            return ObjRunner.GetEtherRemoteIP();
        }

        public void SetEtherRemoteIP(string ip)
        {
            ObjRunner.SetEtherRemoteIP(ip);
        }

        public bool ClearEtherARP(string ip)
        {
            // Unlike the runner's SetARP(""), this call leaves the runner's BaseMac unchanged.
            return ObjRunner.ClearEtherARP(ip);
        }

        public SERIAL_PARA GetSerialPortParam()
        {
            return ObjRunner.GetSerialPortParam();
        }

        public void SetSerialParam(string com_port, string baud, string bit_length, string parity, string stop_bit)
        {
            ObjRunner.SetSerialParam(com_port, baud, bit_length, parity, stop_bit);
        }

        public int ScanSerialPort()
        {
            return ObjRunner.ScanSerialPort();
        }

        public int GetSerialPortNameNum()
        {
            return ObjRunner.GetSerialPortNameNum();
        }

        public string GetSerialPortName(int idx)
        {
            return ObjRunner.GetSerialPortName(idx);
        }

        /*
         * 内部処理
         */
        protected bool IsMaster(string mac)
        {
            HDPLCMngPLCTerminal term = GetTerminalInfo(mac);
            // An unregistered MAC counts as not a master, so SortMacList places it with the
            // others.
            return (term != null) && term.IsMasterMode();
        }

        /// <summary>更新完了を通知する(結果と失敗したMACアドレス)</summary>
        protected void RaiseUpdate(EventHandler<HDPLCManagerEventArgs> handler, bool ret, List<string> failed)
        {
            // With no subscribers, no event args are built and nothing is raised.
            if (handler == null)
            {
                return;
            }
            HDPLCManagerEventArgs args = new HDPLCManagerEventArgs();
            args.Result = ret ? HDPLCAccess.SUCCESS : HDPLCAccess.FAILED;
            args.MacList = failed;
            // The handlers run before the calling update method returns its result.
            handler(this, args);
        }
    }
}
