/*
 * Fills terminal objects by sending Get commands, through a shared command runner, to one terminal
 * or to a group, and storing each valid response in the matching terminal. The constructor builds
 * GetTable, an ordered list of flag and batch-function pairs. GetFlashInfoSplit walks that list in
 * order and runs only the entries whose flag is set, splitting terminals by version when asked.
 * RunBatch chooses between one parallel send and one send per terminal, clears the flag of each
 * terminal it stores, and reports the first nonzero result. The Notify methods must run before any
 * request, because nearly every method dereferences ObjRunner, ObjList or ObjBridgeMacList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using hdplcmnt;
using HDPLC_ACCESS;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;
using SQLITE_ACCESS;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// 端末情報構築用のコマンド実行クラス
    /// 端末単位・複数端末単位で Get コマンドを送り、応答を端末情報(SetObj)へ反映する
    /// </summary>
    public class HDPLCMngBuilder_CommandRunner
    {
        /// <summary>リンク種別(イーサ経由)</summary>
        public const int CONNECT_TYPE_ETHER = 0;
        /// <summary>リンク種別(PLC経由)</summary>
        public const int CONNECT_TYPE_PLC = 1;

        /// <summary>
        /// Every send goes through this runner, and so do the base MAC, the send mode and send type
        /// and the route paging. It is set only by NotifyHDPLCCommandRunner.
        /// </summary>
        protected HDPLCCommandRunner ObjRunner;
        protected HDPLCTerminalInfoDB ObjDB;
        /// <summary>
        /// Looks up terminals by MAC, turns terminal lists into MAC lists for parallel sends, and
        /// takes associated-terminal and route responses.
        /// </summary>
        protected HDPLCMngPLCTerminalList ObjList;
        /// <summary>
        /// Collects MACs seen on the Ethernet side that are not yet in ObjList. SetEtherLinked
        /// locks on this object while it adds to it.
        /// </summary>
        protected HDPLCMngBuilder_BridgeMacList ObjBridgeMacList;

        /// <summary>
        /// Target of the single-terminal ReqGet methods and of a few other sends. It stays empty
        /// until SetSendParam runs.
        /// </summary>
        protected string Mac = "";
        protected BuildInfo Build = new BuildInfo();
        /// <summary>
        /// SetEtherLinked increments this once per call, so three terminals processed after
        /// ResetArrivedOrder get orders 0, 1 and 2.
        /// </summary>
        protected int ArrivedOrder;

        /// <summary>取得フラグと、そのフラグの情報を取得する処理</summary>
        protected List<KeyValuePair<HDPLCMngPLCTerminal.UpdateGet, Func<List<HDPLCMngPLCTerminal>, int>>> GetTable;

        public HDPLCMngBuilder_CommandRunner()
        {
            // Each entry maps a flag to a function that takes a terminal group and returns 0 or
            // its first failure. List order is the execution order in GetFlashInfoSplit.
            GetTable = new List<KeyValuePair<HDPLCMngPLCTerminal.UpdateGet, Func<List<HDPLCMngPLCTerminal>, int>>>();
            // ビルド情報・イメージ情報を先に取得する(以降のコマンドはビルド情報でVCIDが決まるため)
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_IMGVERSION, (m, b) => new HDPLCCmdGetImgversion(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_BUILD_INFO, (m, b) => new HDPLCCmdGetBuildInfo(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_STATUS, (m, b) => new HDPLCCmdGetStatus(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_REPEATER_MODE, (m, b) => new HDPLCCmdGetRepeaterMode(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_SERIALIF, (m, b) => new HDPLCCmdGetFlashSerialIF(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_SERIAL_ADDR_ANALYSIS, (m, b) => new HDPLCCmdGetFlashSerialAddrAnalysis(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_SERIAL_PROTOCOL, (m, b) => new HDPLCCmdGetFlashSerialProtocol(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_GROUP_ID, (m, b) => new HDPLCCmdGetFlashGroupID(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_SPEEDTEST_THRESHOLD, (m, b) => new HDPLCCmdGetFlashSpeedtestThreshold(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_AFCFUNC, (m, b) => new HDPLCCmdGetFlashAfcfunc(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_STARTOPOLOGY, (m, b) => new HDPLCCmdGetFlashStarTopology(m, b), (t, c) => t.SetObj(c));
            // 周期リセットは Ver2.100d 以降が拡張版
            GetTable.Add(new KeyValuePair<HDPLCMngPLCTerminal.UpdateGet, Func<List<HDPLCMngPLCTerminal>, int>>(
                HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_CYCRESETFUNC,
                terms => First(
                    RunBatch(terms.Where(t => t.IsVer2_100d()).ToList(), HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_CYCRESETFUNC, (m, b) => new HDPLCCmdGetFlashCycResetFuncExt(m, b), (t, c) => t.SetObj(c)),
                    RunBatch(terms.Where(t => !t.IsVer2_100d()).ToList(), HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_CYCRESETFUNC, (m, b) => new HDPLCCmdGetFlashCycResetFunc(m, b), (t, c) => t.SetObj(c)))));
            // In the cycle-reset entry just above, both batches always run because their arguments
            // are evaluated before First. An empty version subset returns 0, and a nonzero
            // extended result wins. Every other entry sends one command type to every terminal in
            // the group.
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_NETLOGFUNC, (m, b) => new HDPLCCmdGetFlashNetLogFunc(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_SERLEDFUNC, (m, b) => new HDPLCCmdGetFlashSerLEDFunc(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_IPSETTING, (m, b) => new HDPLCCmdGetFlashIPSetting(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_IPSTACK_INFO, (m, b) => new HDPLCCmdGetIPstackInfoIPv4(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_PARAMMNAME, (m, b) => new HDPLCCmdGetFlashParamName(m, b), (t, c) => t.SetObj(c));
            // Here the store step is SetEtherLinked instead of SetObj, so the response becomes
            // link data and bridge candidates rather than terminal fields.
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_ETHLINKED_PLC, (m, b) => new HDPLCCmdGetEthlinkedPLC(m, b), SetEtherLinked);
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_CONAPP_PARAM, (m, b) => new HDPLCCmdGetCONAPPParam(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_DEP_INFO, (m, b) => new HDPLCCmdGetDEPInfo(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_CEP_INFO, (m, b) => new HDPLCCmdGetCEPInfo(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_CEP_THRESH_INFO, (m, b) => new HDPLCCmdGetCEPThreshInfo(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_SERIALNO, (m, b) => new HDPLCCmdGetFlashSerialNo(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_MHP_PARAM, (m, b) => new HDPLCCmdGetMHPParam(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_MHP_AUTHPARAM, (m, b) => new HDPLCCmdGetMHPAuthParam(m, b), (t, c) => t.SetObj(c));
            // Only the first route page is requested, from start index 0. SetRouteInfo turns the
            // first route entry into a link.
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_ROUTE_INFO, (m, b) => new HDPLCCmdGetRouteInfo(m, b, HDPLCCmdGetRouteInfo.COM_TYPE_GET_ROUTE, 0), SetRouteInfo);
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_VLAN_INFO, (m, b) => new HDPLCCmdGetFlashVLanInfo(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_MAC_FILT, (m, b) => new HDPLCCmdGetFlashMacFilter(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_WOFDM_MODE, (m, b) => new HDPLCCmdGetWOFDMMode(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_BCCON, (m, b) => new HDPLCCmdGetFlashBccon(m, b), (t, c) => t.SetObj(c));
            AddGet(HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_PARAMIPV6, (m, b) => new HDPLCCmdGetFlashParamIPv6(m, b), (t, c) => t.SetObj(c));
        }

        public void NotifyHDPLCCommandRunner(HDPLCCommandRunner obj)
        {
            ObjRunner = obj;
        }

        public void NotifyDB(HDPLCTerminalInfoDB obj)
        {
            ObjDB = obj;
        }

        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            ObjList = obj;
        }

        public void NotifyBridgeMacList(HDPLCMngBuilder_BridgeMacList obj)
        {
            ObjBridgeMacList = obj;
        }

        /// <summary>送信先(単一端末)の設定。共有のコマンド実行クラスにも反映する</summary>
        public void SetSendParam(string mac)
        {
            // The local copy is what the ReqGet methods here put into their commands. The runner
            // gets the same target for its own sends.
            Mac = mac;
            ObjRunner.SetSendParam(mac);
        }

        /// <summary>送信先(複数端末)の設定。共有のコマンド実行クラスにも反映する</summary>
        public void SetSendParam(List<string> macs)
        {
            // With a group target, single-terminal commands built afterwards go to the directly
            // connected base terminal.
            Mac = ObjRunner.GetBaseMac();
            ObjRunner.SetSendParam(macs);
        }

        public void SetBuildInfo(BuildInfo build)
        {
            // A null argument becomes an empty BuildInfo, so commands are never built with a null
            // build.
            Build = (build != null) ? build : new BuildInfo();
            ObjRunner.SetBuildInfo(Build);
        }

        /// <summary>直結している端末のMACアドレス</summary>
        public string GetBaseMac()
        {
            return ObjRunner.GetBaseMac();
        }

        public void SetARP(string mac)
        {
            ObjRunner.SetARP(mac);
        }

        /// <summary>イーサ経由リンクの到着順を初期化する</summary>
        public void ResetArrivedOrder()
        {
            ArrivedOrder = 0;
        }

        /// <summary>
        /// flags で指定された情報を項目ごとに取得する。versionID が -1 の時は端末のバージョンごとに分けて送る
        /// </summary>
        /// <returns>0:全て成功、それ以外:最初に失敗したコマンドの結果</returns>
        public int GetFlashInfoSplit(List<HDPLCMngPLCTerminal> term_list, int versionID, HDPLCMngPLCTerminal.UpdateGet flags)
        {
            int result = 0;
            List<List<HDPLCMngPLCTerminal>> groups = new List<List<HDPLCMngPLCTerminal>>();
            // With -1, terminals are grouped by version ID, in order of first appearance. For IDs
            // 3, 3, 5 that gives [t1, t2] and [t3]. This matters because a parallel batch builds
            // its single command from the first terminal's build info.
            if (versionID == -1)
            {
                groups.AddRange(term_list.GroupBy(t => t.GetVersionID()).Select(g => g.ToList()));
            }
            else
            {
                groups.Add(term_list);
            }

            // Table order drives execution, and each flagged entry runs for every group. A failure
            // does not stop later entries; result only keeps the first nonzero value.
            foreach (var item in GetTable)
            {
                // Flags are tested bitwise. With NONE, nothing is sent and 0 is returned.
                if ((flags & item.Key) == HDPLCMngPLCTerminal.UpdateGet.NONE)
                {
                    continue;
                }
                foreach (var group in groups)
                {
                    result = First(result, item.Value(group));
                }
            }
            return result;
        }

        public int ReqGetFlashIPv4SettingPara(List<HDPLCMngPLCTerminal> term_list, int area_mode)
        {
            // The area mode goes to the three-argument constructor. The GetTable entry for the
            // same flag uses the two-argument one.
            return RunBatch(term_list, HDPLCMngPLCTerminal.UpdateGet.GET_FLASH_IPSTACK_INFO, (m, b) => new HDPLCCmdGetIPstackInfoIPv4(m, b, area_mode), (t, c) => t.SetObj(c));
        }

        public int ReqGetFlashAFCFunc(HDPLCMngPLCTerminal obj)
        {
            // Like every ReqGet wrapper below, this one addresses the command to Mac with Build,
            // not to obj's own MAC. obj only receives the response through SetObj.
            return ReqGet(new HDPLCCmdGetFlashAfcfunc(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashStarTopology(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashStarTopology(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashParamIP(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashParamIP(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashSpeedtestThreshold(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashSpeedtestThreshold(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashCycResetFuncExt(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashCycResetFuncExt(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashCycResetFunc(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashCycResetFunc(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashNetLogFunc(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashNetLogFunc(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashSerLEDFunc(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashSerLEDFunc(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashParamName(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashParamName(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashGroupID(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashGroupID(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashSerialIF(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashSerialIF(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashSerialProtocol(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashSerialProtocol(Mac, Build), obj.SetObj);
        }

        public int ReqGetFlashSerialAddrAnalysis(HDPLCMngPLCTerminal obj)
        {
            return ReqGet(new HDPLCCmdGetFlashSerialAddrAnalysis(Mac, Build), obj.SetObj);
        }

        /// <summary>送信先端末のビルド情報を取得し、リスト上の端末へ反映する</summary>
        public bool ReqGetBuildInfo()
        {
            // Sent to Mac even when that MAC is not in the list.
            HDPLCCmdGetBuildInfo cmd = Send(new HDPLCCmdGetBuildInfo(Mac, Build), null);
            HDPLCMngPLCTerminal term = ObjList.GetItem(Mac);
            if (!cmd.IsValid())
            {
                return false;
            }
            // An invalid response gives false. A valid one gives true when no list terminal has
            // this MAC, and otherwise whatever SetObj returns.
            return (term == null) || term.SetObj(cmd);
        }

        /// <summary>送信先端末(マスタ)に関連付いている端末数。取得できなければ -1</summary>
        public int ReqGetAssociatedEquipNum()
        {
            // Only the first page is requested. AnsTotalNum is preferred when it is nonnegative;
            // otherwise the count carried in this page is used.
            HDPLCCmdGetAssociatedEquip cmd = Send(new HDPLCCmdGetAssociatedEquip(Mac, Build, HDPLCCmdGetAssociatedEquip.REQ_TYPE_MULTI_FIRST, 0), null);
            if (!cmd.IsValid())
            {
                return -1;
            }
            return (cmd.AnsTotalNum >= 0) ? cmd.AnsTotalNum : cmd.AssociateNum;
        }

        /// <summary>
        /// 送信先端末(マスタ)に関連付いている端末をページごとに取得し、リストへ登録する
        /// </summary>
        public int ReqGetAssociatedEquip(HDPLCMngPLCTerminal master)
        {
            // Pages are addressed by the master's own MAC and build, not by Mac. start is the
            // offset of the next page and is also passed to SetObject as the list position.
            int start = 0;
            int req_type = HDPLCCmdGetAssociatedEquip.REQ_TYPE_MULTI_FIRST;
            while (true)
            {
                HDPLCCmdGetAssociatedEquip cmd = Send(new HDPLCCmdGetAssociatedEquip(master.Mac, master.GetBuildInfo(), req_type, start), null);
                if (!cmd.IsValid() || !ObjList.SetObject(cmd, true, start))
                {
                    // A failed send or a rejected store ends paging. A zero SendResult is turned
                    // into FAILED, so a failure is never reported as 0.
                    return (cmd.SendResult != 0) ? cmd.SendResult : HDPLCAccess.FAILED;
                }
                // For example, 25 terminals in pages of 10 give start 10, 20, 25. Paging stops at
                // 25 because that is at least AnsTotalNum.
                start += cmd.AssociateNum;
                // 単一要求の応答、または全件取得済みなら終了
                if (!cmd.IsValidMultiRequest() || cmd.AssociateNum == 0 || start >= cmd.AnsTotalNum)
                {
                    return 0;
                }
                // Every page after the first uses the NEXT request type.
                req_type = HDPLCCmdGetAssociatedEquip.REQ_TYPE_MULTI_NEXT;
            }
        }

        /// <summary>
        /// マスタの経路情報から mac_list の各端末のホップ数を求める。
        /// 経路の宛先にない端末は、他の経路の中継位置から補完し、どちらにもなければ 0 とする。
        /// 戻り値は mac_list のうちリストに存在する端末の順に並ぶ
        /// </summary>
        public List<int> RouteInfoInterpolation(HDPLCMngPLCTerminal master, List<string> mac_list)
        {
            // hops maps a route destination to the Hop reported for that entry. relay_hops maps
            // each relay MAC to its position within a route.
            Dictionary<string, int> hops = new Dictionary<string, int>();
            Dictionary<string, int> relay_hops = new Dictionary<string, int>();
            int start = 0;
            int com_type = HDPLCCmdGetRouteInfo.COM_TYPE_GET_ROUTE;
            while (true)
            {
                // Routes come from the runner's current target; master is used only to give itself
                // hop 0.
                HDPLCCmdGetRouteInfo cmd = ObjRunner.RunGetRouteInfo(com_type, start);
                // An invalid response, a null entry list or zero entries ends paging, keeping
                // whatever was gathered so far.
                if (!cmd.IsValid() || cmd.RouteEntry == null || cmd.EntryNum <= 0)
                {
                    break;
                }
                foreach (RouteEntry entry in cmd.RouteEntry)
                {
                    // RouteNode は 自端末, 中継器..., 宛先 の順
                    if (entry.RouteNode.Count < 2)
                    {
                        continue;
                    }
                    // A destination seen in more than one entry keeps the hop from the last entry.
                    hops[entry.RouteNode[entry.RouteNode.Count - 1].Mac] = entry.Hop;
                    for (int k = 1; k < entry.RouteNode.Count - 1; k++)
                    {
                        // For the route [self, A, B, dst], A gets 1 and B gets 2. A relay seen
                        // again keeps its latest position.
                        relay_hops[entry.RouteNode[k].Mac] = k;
                    }
                }
                // Paging advances by EntryNum until TotalEntryNum is reached, then switches to the
                // NEXT command type.
                start += cmd.EntryNum;
                if (start >= cmd.TotalEntryNum)
                {
                    break;
                }
                com_type = HDPLCCmdGetRouteInfo.COM_TYPE_GET_NEXT_ROUTE;
            }

            List<int> ret = new List<int>();
            foreach (string mac in mac_list)
            {
                // MACs unknown to ObjList are skipped, so the result can be shorter than mac_list.
                if (ObjList.GetTerminalInfo(mac) == null)
                {
                    continue;
                }
                int hop;
                if (mac == master.Mac)
                {
                    hop = 0;
                }
                else if (!hops.TryGetValue(mac, out hop) && !relay_hops.TryGetValue(mac, out hop))
                {
                    hop = 0;
                }
                ret.Add(hop);
            }
            return ret;
        }

        public int ReqGetBuildInfoPara(List<HDPLCMngPLCTerminal> term_list)
        {
            return RunBatch(term_list, HDPLCMngPLCTerminal.UpdateGet.GET_BUILD_INFO, (m, b) => new HDPLCCmdGetBuildInfo(m, b), (t, c) => t.SetObj(c));
        }

        /// <summary>端末の接続状態(モード、マスタ)を取得する</summary>
        public int RequestGetConnectedMac(HDPLCMngPLCTerminal term)
        {
            // The request goes to Mac, not term.Mac. term only stores the reply.
            HDPLCCmdGetStatus cmd = Send(new HDPLCCmdGetStatus(Mac, Build), null);
            if (!cmd.IsValid() || !term.SetObj(cmd))
            {
                return (cmd.SendResult != 0) ? cmd.SendResult : HDPLCAccess.FAILED;
            }
            return 0;
        }

        /// <summary>直結端末の状態を取得し、直結端末を基準端末にする</summary>
        public HDPLCCmdGetStatus GetConnectedStatus()
        {
            HDPLCCmdGetStatus cmd = ObjRunner.RequestGetConnectedMac();
            // The base MAC moves to the local terminal only when the status reply is valid; either
            // way the command is returned for inspection.
            if (cmd.IsValid())
            {
                ObjRunner.SetLocalMacToBaseMac();
            }
            return cmd;
        }

        /// <summary>端末のイーサ側につながっているPLC端末のMACアドレス(取得できなければ空)</summary>
        public List<string> ReqGetEthlinkedMacs(HDPLCMngPLCTerminal term)
        {
            // Uses the terminal's own MAC and build, and returns an empty list rather than null on
            // any failure.
            HDPLCCmdGetEthlinkedPLC cmd = Send(new HDPLCCmdGetEthlinkedPLC(term.Mac, term.GetBuildInfo()), null);
            if (!cmd.IsValid() || cmd.MacList == null)
            {
                return new List<string>();
            }
            return cmd.MacList;
        }

        public int ReqGetStatusPara(List<HDPLCMngPLCTerminal> term_list)
        {
            return RunBatch(term_list, HDPLCMngPLCTerminal.UpdateGet.GET_STATUS, (m, b) => new HDPLCCmdGetStatus(m, b), (t, c) => t.SetObj(c));
        }

        public int ReqGetImgversionPara(List<HDPLCMngPLCTerminal> term_list)
        {
            return RunBatch(term_list, HDPLCMngPLCTerminal.UpdateGet.GET_IMGVERSION, (m, b) => new HDPLCCmdGetImgversion(m, b), (t, c) => t.SetObj(c));
        }

        public int ReqGetWOFDMModePara(List<HDPLCMngPLCTerminal> term_list)
        {
            return RunBatch(term_list, HDPLCMngPLCTerminal.UpdateGet.GET_WOFDM_MODE, (m, b) => new HDPLCCmdGetWOFDMMode(m, b), (t, c) => t.SetObj(c));
        }

        /*
         * 内部処理
         */
        protected void AddGet<T>(HDPLCMngPLCTerminal.UpdateGet flag, Func<string, BuildInfo, T> create, Func<HDPLCMngPLCTerminal, T, bool> store) where T : AbstractHDPLCCmd
        {
            // The lambda captures flag, create and store, so the generic command type is hidden
            // behind a plain list-to-int function.
            GetTable.Add(new KeyValuePair<HDPLCMngPLCTerminal.UpdateGet, Func<List<HDPLCMngPLCTerminal>, int>>(flag, terms => RunBatch(terms, flag, create, store)));
        }

        protected static int First(int result, int next)
        {
            // Keeps the earliest failure: First(0, 5) is 5 and First(3, 5) is 3.
            return (result != 0) ? result : next;
        }

        /// <summary>
        /// コマンドを送る。ファームが未対応のコマンドは送らない(SendResult は 8000 のまま)
        /// </summary>
        protected T Send<T>(T cmd, List<string> mac_list) where T : AbstractHDPLCCmd
        {
            // A command the firmware does not support comes back without being sent.
            if (!cmd.IsValidFirmVersion())
            {
                return cmd;
            }
            cmd.SendMode = ObjRunner._SendMode;
            // A MAC list means a parallel send. Otherwise the runner picks the send type for the
            // command's MAC.
            cmd.SendType = (mac_list != null) ? HDPLCAccess.SendType.SendType_Para : ObjRunner.SingleSendType(cmd.Mac);
            ObjRunner._SendCommand(cmd, mac_list);
            return cmd;
        }

        /// <summary>単一端末への Get。成功すれば応答を端末へ反映する</summary>
        protected int ReqGet<T>(T cmd, Func<T, bool> store) where T : AbstractHDPLCCmd
        {
            Send(cmd, null);
            // store runs only on a valid response, and a store that returns false also counts as
            // failure.
            if (cmd.IsValid() && store(cmd))
            {
                return 0;
            }
            // If SendResult is 0 but the get still failed, FAILED is returned, so 0 always means
            // success.
            return (cmd.SendResult != 0) ? cmd.SendResult : HDPLCAccess.FAILED;
        }

        /// <summary>
        /// 複数端末への Get。イーサ接続の並列アクセスで2台以上なら並列に、それ以外は1台ずつ送る。
        /// 取得できた端末は flag を落とす。ファームが未対応の端末は取得対象外として flag を落とす。
        /// </summary>
        /// <returns>0:全て成功、それ以外:最初に失敗した端末の結果</returns>
        protected int RunBatch<T>(List<HDPLCMngPLCTerminal> terms, HDPLCMngPLCTerminal.UpdateGet flag, Func<string, BuildInfo, T> create, Func<HDPLCMngPLCTerminal, T, bool> store) where T : AbstractHDPLCCmd
        {
            int result = 0;
            // An empty group sends nothing and counts as success.
            if (terms.Count == 0)
            {
                return 0;
            }
            T cmd = null;
            // A parallel send needs at least two terminals, Ethernet send mode and a parallel send
            // type. A single terminal is always sent to on its own.
            bool para = (terms.Count > 1) && (ObjRunner._SendMode == HDPLCAccess.SendMode.SendMode_Ether)
                        && (ObjRunner._SendType == HDPLCAccess.SendType.SendType_Para);
            if (para)
            {
                // One command is addressed to the base MAC with the first terminal's build info.
                // Its firmware check stands for the whole group.
                cmd = create(ObjRunner.GetBaseMac(), terms[0].GetBuildInfo());
                if (!cmd.IsValidFirmVersion())
                {
                    // If the firmware does not support the command, every flag is cleared and 0 is
                    // returned, as though the information were obtained.
                    terms.ForEach(t => t.ResetUpdateFlags(flag));
                    return 0;
                }
                // The terminals' MACs become the parallel destination list, in the same order as
                // terms.
                Send(cmd, ObjList.ToMacList(terms));
            }
            for (int i = 0; i < terms.Count; i++)
            {
                if (para)
                {
                    // 送信全体が失敗した時は、全端末がその結果になる
                    ObjRunner.UnpackReadData(cmd, i);
                }
                else
                {
                    // In sequential mode each terminal gets its own command, built from its MAC
                    // and build info.
                    cmd = create(terms[i].Mac, terms[i].GetBuildInfo());
                    if (!cmd.IsValidFirmVersion())
                    {
                        // An unsupported terminal gets its flag cleared and is not counted as a
                        // failure.
                        terms[i].ResetUpdateFlags(flag);
                        continue;
                    }
                    Send(cmd, null);
                }
                if (cmd.IsValid() && store(terms[i], cmd))
                {
                    // The flag is cleared only on success, so a failed terminal keeps its flag for
                    // a later retry.
                    terms[i].ResetUpdateFlags(flag);
                }
                else
                {
                    result = First(result, (cmd.SendResult != 0) ? cmd.SendResult : HDPLCAccess.FAILED);
                }
            }
            return result;
        }

        /// <summary>イーサ側で見えたPLC端末をリンク情報にし、未登録の端末はブリッジ候補にする</summary>
        protected bool SetEtherLinked(HDPLCMngPLCTerminal term, HDPLCCmdGetEthlinkedPLC cmd)
        {
            EtherLinked link = new EtherLinked();
            link.from_mac = term.Mac;
            // Copying the reply list means later changes to the command do not alter the stored
            // link.
            link.dst_mac_array = new List<string>(cmd.MacList);
            link.connect_type = CONNECT_TYPE_ETHER;
            link.arrivedorder = ArrivedOrder++;
            // Replaces any earlier list, so a terminal keeps only its latest Ethernet link entry.
            term.LinkedInfo.EtherLinkedList = new List<EtherLinked>();
            term.LinkedInfo.EtherLinkedList.Add(link);
            lock (ObjBridgeMacList)
            {
                foreach (string mac in cmd.MacList)
                {
                    // A MAC is added only if it is neither a known terminal nor already a
                    // candidate, so duplicates never build up.
                    if ((ObjList.GetItem(mac) == null) && !ObjBridgeMacList.Contains(mac))
                    {
                        ObjBridgeMacList.Add(mac);
                    }
                }
            }
            // Always true, so in RunBatch any valid reply counts as stored.
            return true;
        }

        /// <summary>端末からマスタへの経路をホップ数・速度とリンク情報へ反映する</summary>
        protected bool SetRouteInfo(HDPLCMngPLCTerminal term, HDPLCCmdGetRouteInfo cmd)
        {
            // 並列送信時は cmd.Mac が基準端末なので、応答元の端末に合わせる
            cmd.Mac = term.Mac;
            // SetObject は端末からマスタへの経路として読む (マスタ自身の応答はホップ数を持たない)
            if (!term.IsMasterMode())
            {
                // Masters are skipped because their reply is not a route toward a master.
                ObjList.SetObject(cmd);
            }
            // At least two nodes, the terminal itself and the next hop, are needed to form a link.
            if ((cmd.RouteEntry != null) && (cmd.RouteEntry.Count > 0) && (cmd.RouteEntry[0].RouteNode.Count >= 2))
            {
                RouteEntry entry = cmd.RouteEntry[0];
                RouteNode next = entry.RouteNode[1];
                RouteInfoLinked link = new RouteInfoLinked();
                // リンクは上位 (マスタ側) から下位へ向ける (トポロジーの木・ホップ計算・GetBeforeMacAddr が
                // Dst を下位として読む)。端末の経路はマスタへ向かうので、次の端末が上位になる
                bool up = !term.IsMasterMode();
                // For a non-master, next becomes from and term becomes dst. For a master the pair
                // is reversed.
                link.from_mac = up ? next.Mac : term.Mac;
                link.dst_mac = up ? term.Mac : next.Mac;
                link.connect_type = CONNECT_TYPE_PLC;
                // When up, next's receive cost becomes the from-to-dst rate and its send cost the
                // dst-to-from rate. For a master the two are swapped, matching the swap of from
                // and dst.
                link.from_dst_phy_rate = up ? next.LinkCostRcv : next.LinkCostSend;
                link.dst_from_phy_rate = up ? next.LinkCostSend : next.LinkCostRcv;
                link.routeTYpe = entry.RouteType;
                link.detail = SQLiteDataItemLink.ConnectDetail.NORMAL;
                // Replaces any earlier route link, so only the first entry's link is kept.
                term.LinkedInfo.RouteInfoLinked = new List<RouteInfoLinked>();
                term.LinkedInfo.RouteInfoLinked.Add(link);
            }
            // Always true even when no link was built, so RunBatch clears the route flag for any
            // valid reply.
            return true;
        }
    }
}
