/*
 * Finds PLC terminals and registers them in the shared terminal list: the directly connected
 * terminal, its master, masters that answer on that terminal's Ethernet side, and the terminals
 * associated with each master. The three Notify methods must be called first, because the search
 * methods use the list, the bridge list and the command runner without null checks.
 * EtherLinkedMasterList and BridgeCheckedList persist between calls, so a master or bridge
 * candidate is handled once until EtherLinkedMasterListClear empties them. QueryStatus is the
 * shared status step: it sets GET_STATUS on each terminal, sends through the runner, and treats a
 * terminal whose flag was cleared as having answered. GetMacFromBridge takes one candidate from
 * the bridge list per call.
 */
using System.Collections.Generic;
using HDPLC_ACCESS;
using HDPLC_CMD;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// 端末情報構築時の端末探索クラス
    /// 直結端末、イーサ経由でつながるマスタ、各マスタに関連付いている端末を共有リストへ登録する
    /// </summary>
    public class HDPLCMngBuilder_MacGetter
    {
        /// <summary>
        /// Shared terminal list. Looking a MAC up in this list decides whether a terminal is new,
        /// and every terminal found is added to it.
        /// </summary>
        protected HDPLCMngPLCTerminalList ObjList;
        /// <summary>
        /// Queue of bridge candidates that GetMacFromBridge takes one at a time, while holding a
        /// lock on this object.
        /// </summary>
        protected HDPLCMngBuilder_BridgeMacList ObjBridgeMacList;
        protected HDPLCMngBuilder_CommandRunner ObjBuilderRunner;

        /// <summary>イーサ経由で見つけたマスタ</summary>
        protected List<string> EtherLinkedMasterList = new List<string>();
        /// <summary>ブリッジ候補として確認済みのMACアドレス</summary>
        protected List<string> BridgeCheckedList = new List<string>();

        /// <summary>状態取得を並列に送る時の最大端末数</summary>
        public int GET_MAX_ITEM { get; set; } = 20;

        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            ObjList = obj;
        }

        public void NotifyBridgeMacList(HDPLCMngBuilder_BridgeMacList obj)
        {
            ObjBridgeMacList = obj;
        }

        public void NotifyBuilderCommandRunner(HDPLCMngBuilder_CommandRunner obj)
        {
            ObjBuilderRunner = obj;
        }

        /// <summary>
        /// Call this at the start of a new build, so that masters and bridge candidates seen in the
        /// previous build are examined again.
        /// </summary>
        public void EtherLinkedMasterListClear()
        {
            EtherLinkedMasterList.Clear();
            BridgeCheckedList.Clear();
        }

        /// <summary>
        /// 端末を探す。直結端末、そのマスタ、直結端末のイーサ側にいるマスタ、各マスタに関連付いている端末の順
        /// </summary>
        /// <param name="is_para">状態取得を並列に送るか</param>
        /// <param name="mac">空でなければ、このマスタの端末だけを探す</param>
        /// <returns>0:成功、それ以外:失敗したコマンドの結果</returns>
        public int GetMac(bool is_para, string mac)
        {
            // An invalid status from the connected terminal ends the search. The send error is
            // returned if there was one; otherwise FAILED is returned.
            HDPLCCmdGetStatus st = ObjBuilderRunner.GetConnectedStatus();
            if (!st.IsValid())
            {
                return (st.SendResult != 0) ? st.SendResult : HDPLCAccess.FAILED;
            }
            HDPLCMngPLCTerminal local = GetOrAdd(st.SelfMacAddr);
            local.SetObj(st);
            ReqBuildInfo(local);

            List<string> masters = new List<string>();
            // In master mode the local terminal is its own master; otherwise its reported master
            // MAC is used. That MAC may be empty, and the loop below then skips it.
            masters.Add(st.IsMasterMode() ? st.SelfMacAddr : st.MstMacAddr);

            // 直結端末のイーサ側にいる端末のうちマスタのもの
            List<HDPLCMngPLCTerminal> cands = new List<HDPLCMngPLCTerminal>();
            // Only MACs not yet in the list become candidates, and they are not added to the list
            // at this point.
            foreach (string m in ObjBuilderRunner.ReqGetEthlinkedMacs(local))
            {
                if (ObjList.GetItem(m) == null)
                {
                    HDPLCMngPLCTerminal cand = new HDPLCMngPLCTerminal();
                    cand.Mac = m;
                    cands.Add(cand);
                }
            }
            // Only candidates that answered and report master mode are registered. Answering
            // non-masters and silent candidates are dropped, and the masters check keeps a MAC
            // from being added twice.
            foreach (HDPLCMngPLCTerminal cand in QueryStatus(cands, is_para))
            {
                if (cand.IsMasterMode() && !masters.Contains(cand.Mac))
                {
                    ObjList.Add(cand);
                    EtherLinkedMasterList.Add(cand.Mac);
                    masters.Add(cand.Mac);
                }
            }

            // Keeps the first nonzero return and ignores later ones. For example, returns of 0, 5
            // and 7 give a result of 5.
            int result = 0;
            foreach (string m in masters)
            {
                // Empty MACs are skipped. When mac is given, only that master is searched; when
                // mac is "", every master in the list is searched.
                if ((m == "") || ((mac != "") && (m != mac)))
                {
                    continue;
                }
                int ret = GetAssociated(GetOrAdd(m));
                if (result == 0)
                {
                    result = ret;
                }
            }
            return result;
        }

        /// <summary>
        /// 指定端末の情報更新時の探索。保持していたマスタに関連付いている端末を探し直す
        /// </summary>
        public int GetNewMac(HDPLCMngPLCTerminalList saved_masters, bool is_para)
        {
            HDPLCCmdGetStatus st = ObjBuilderRunner.GetConnectedStatus();
            if (!st.IsValid())
            {
                return (st.SendResult != 0) ? st.SendResult : HDPLCAccess.FAILED;
            }
            // Snapshot of the MACs known before the search, so that terminals added while the
            // masters are searched can be found by difference.
            List<string> known = ObjList.ToMacList();
            int result = 0;
            for (int i = 0; i < saved_masters.Count; i++)
            {
                int ret = GetAssociated(saved_masters.GetItem(i));
                if (result == 0)
                {
                    result = ret;
                }
            }
            // 新たに見つかった端末の状態を取得する
            List<HDPLCMngPLCTerminal> found = new List<HDPLCMngPLCTerminal>();
            for (int i = 0; i < ObjList.Count; i++)
            {
                if (!known.Contains(ObjList.GetItem(i).Mac))
                {
                    found.Add(ObjList.GetItem(i));
                }
            }
            // Terminals that do not answer stay in the list. The returned value reflects only
            // GetAssociated.
            QueryStatus(found, is_para);
            return result;
        }

        /// <summary>
        /// ブリッジ候補を1件取り出して確認する。イーサ経由の別ネットワークの端末なら、そのマスタと関連付け端末を登録する
        /// </summary>
        /// <returns>候補を取り出した時 true、候補がなければ false</returns>
        public bool GetMacFromBridge(HDPLCAccess.SendMode send_mode, HDPLCAccess.SendType send_type)
        {
            HDPLCMngPLCTerminal term;
            // The lock covers only taking a candidate from the queue; the status query and the
            // registration run outside it.
            lock (ObjBridgeMacList)
            {
                // シリアル接続ではイーサ側の端末に届かないので候補は捨てる
                if (send_mode != HDPLCAccess.SendMode.SendMode_Ether)
                {
                    // In non-Ether modes the queue is emptied and false is returned, just as for
                    // an empty queue.
                    ObjBridgeMacList.Clear();
                    return false;
                }
                term = ObjBridgeMacList.Remove();
            }
            // A null from Remove is treated as "no candidate".
            if (term == null)
            {
                return false;
            }
            // The candidate is used up without sending anything, and true is returned so the
            // caller keeps draining the queue.
            if ((ObjList.GetItem(term.Mac) != null) || BridgeCheckedList.Contains(term.Mac))
            {
                return true;
            }
            // The candidate is marked before the query, so one that does not answer is not retried
            // until EtherLinkedMasterListClear is called.
            BridgeCheckedList.Add(term.Mac);

            List<HDPLCMngPLCTerminal> cands = new List<HDPLCMngPLCTerminal>();
            cands.Add(term);
            // A candidate that does not answer is not registered, but true is still returned.
            if (QueryStatus(cands, send_type == HDPLCAccess.SendType.SendType_Para).Count == 0)
            {
                return true;
            }
            ObjList.Add(term);
            // A non-master candidate leads to its master. An empty master MAC skips the associated
            // search.
            string master_mac = term.IsMasterMode() ? term.Mac : term.MasterMac;
            // This list also holds the masters found by GetMac, so a master already searched over
            // Ethernet is not searched again.
            if ((master_mac != "") && !EtherLinkedMasterList.Contains(master_mac))
            {
                EtherLinkedMasterList.Add(master_mac);
                GetAssociated(GetOrAdd(master_mac));
            }
            return true;
        }

        /*
         * 内部処理
         */
        protected HDPLCMngPLCTerminal GetOrAdd(string mac)
        {
            HDPLCMngPLCTerminal term = ObjList.GetItem(mac);
            if (term == null)
            {
                term = new HDPLCMngPLCTerminal();
                term.Mac = mac;
                ObjList.Add(term);
            }
            return term;
        }

        protected void ReqBuildInfo(HDPLCMngPLCTerminal term)
        {
            // The target MAC and the terminal's build-info object are set before the request, so
            // the reply is written into this terminal.
            ObjBuilderRunner.SetSendParam(term.Mac);
            ObjBuilderRunner.SetBuildInfo(term.GetBuildInfo());
            ObjBuilderRunner.ReqGetBuildInfo();
        }

        /// <summary>マスタのビルド情報を取得してから、関連付いている端末を登録する</summary>
        protected int GetAssociated(HDPLCMngPLCTerminal master)
        {
            // Build info of the master is requested before its associated terminals.
            ReqBuildInfo(master);
            return ObjBuilderRunner.ReqGetAssociatedEquip(master);
        }

        /// <summary>
        /// 端末へ状態取得を送り、応答を反映する。並列なら GET_MAX_ITEM 台ずつ、そうでなければ1台ずつ
        /// </summary>
        /// <returns>応答のあった端末</returns>
        protected List<HDPLCMngPLCTerminal> QueryStatus(List<HDPLCMngPLCTerminal> terms, bool is_para)
        {
            List<HDPLCMngPLCTerminal> answered = new List<HDPLCMngPLCTerminal>();
            // For example, parallel mode with GET_MAX_ITEM 20 sends groups of 20. A value of 0 or
            // less falls back to one terminal per request, even in parallel mode.
            int max = (is_para && GET_MAX_ITEM > 0) ? GET_MAX_ITEM : 1;
            for (int i = 0; i < terms.Count; i += max)
            {
                // With 45 terminals and max 20, the groups are 0–19, 20–39 and 40–44.
                List<HDPLCMngPLCTerminal> chunk = terms.GetRange(i, System.Math.Min(max, terms.Count - i));
                // The flag is set before sending, so a cleared flag afterward shows that a reply
                // was applied.
                chunk.ForEach(t => t.SetUpdateFlagsOr(HDPLCMngPLCTerminal.UpdateGet.GET_STATUS));
                ObjBuilderRunner.ReqGetStatusPara(chunk);
                // 取得できた端末は GET_STATUS が落ちている
                answered.AddRange(chunk.FindAll(t => !t.IsUpdateFlags(HDPLCMngPLCTerminal.UpdateGet.GET_STATUS)));
            }
            return answered;
        }
    }
}
