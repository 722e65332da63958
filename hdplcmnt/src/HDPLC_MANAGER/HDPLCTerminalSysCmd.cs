/*
 * Sends a text system command to a list of terminals and collects each terminal's reply text.
 * ReqSysCmd only starts the worker thread; Run dispatches the request to SendSysCmd, which calls
 * SendSysCmdX. SendSysCmdX is public and returns the reply texts directly, so it can also be
 * called synchronously; it resets the iterator itself, registers the target MACs, and sends one
 * command per batch. NotifyList and NotifyRunner must be called first.
 */
using System.Collections.Generic;
using HDPLC_CMD_RUNNER;
using HDPLC_CMD;
using hdplcmnt;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// 端末システムコマンド検索・設定クラス
    /// </summary>
    public class HDPLCTerminalSysCmd : AbstractThread
    {
        #region "クラス変数"
        /// <summary>
        /// コマンドランナーオブジェクトクラス
        /// </summary>
        protected HDPLCCommandRunner ObjRunner = null;
        /// <summary>
        /// 端末リストを管理するHDPLCMngPLCTerminalListオブジェクトクラス
        /// </summary>
        protected HDPLCMngPLCTerminalList ObjList = null;
        /// <summary>
        /// HDPLCMngPLCTerminalListのイテレータを管理するHDPLCMngPLCTerminalListIteratorオブジェクトクラス
        /// </summary>
        protected HDPLCMngPLCTerminalListIterator ObjListIter = null;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCTerminalSysCmd()
        {
        }
        #endregion

        #region "public関数"
        public void Start()
        {
        }
        /// <summary>
        /// Unlike the power and LED requests, no iterator reset happens here; SendSysCmdX does it
        /// on the worker thread.
        /// </summary>
        public bool ReqSysCmd(ReqSysCmdEvent ev)
        {
            //thread call
            StartThread(ev);
            return true;
        }

        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            this.ObjList = obj;
            this.ObjListIter = new HDPLCMngPLCTerminalListIterator(obj);
        }
        public void NotifyRunner(HDPLCCommandRunner obj)
        {
            this.ObjRunner = obj;
        }
        /// <summary>
        /// Write-only; SendSysCmdX reads the iterator's GET_MAX_ITEM back as the batch limit.
        /// </summary>
        public int GET_MAX_ITEM
        {
            set { ObjListIter.GET_MAX_ITEM = value; }
        }
        #endregion

        #region "protected関数"
        protected override void Run(AbstractEventArgs ev)
        {
            // Only HDPLC_REQ_SYSCMD is handled; other event IDs are ignored.
            switch (ev.EventID)
            {
                case (int)CLASS_EVENT.HDPLC_REQ_SYSCMD:
                    {
                        //キャストして呼び
                        ReqSysCmdEvent reqev = (ReqSysCmdEvent)ev;

                        //指定されたMACにシステムコマンドを送信
                        SendSysCmd(reqev);

                        break;
                    }
            }
        }

        /// <summary>
        /// システムコマンドを送信
        /// </summary>
        /// <returns></returns>
        public List<string> SendSysCmdX(ReqSysCmdEvent ev)
        {
            HDPLCCmdSysCmd objSysCmd = null;

            List<string> syscmd_list = new List<string>();
            List<HDPLCMngPLCTerminal> plc_terms = new List<HDPLCMngPLCTerminal>();
            List<string> req_mac_list = new List<string>();
            List<string> result_req_mac_list = new List<string>();

            //自分のMAC
            ObjRunner.SetLocalMacToBaseMac();

            //辞書のバージョンとビルド種別は引き継ぐ
            ObjRunner.SetBuildInfo(null);

            ObjListIter.Reset();
            //対象のMACリストを辞書に登録
            ObjListIter.SetTergetMacList(ev.MacList);

            while (true)
            {
                //MACアドレス順の端末リストから、次に処理すべき端末リストを抜き出す
                plc_terms = ObjListIter.MacListOrderTerminalList(ObjListIter.GET_MAX_ITEM);
                if (plc_terms.Count == 0) break;

                //MACリスト生成
                req_mac_list = ObjList.ToMacList(plc_terms);

                // 送信先MACArray
                ObjRunner.SetSendParam(req_mac_list);

                //システムコマンド送信
                objSysCmd = ObjRunner.RunSysCmd(ev.Text, ev.ExtendTimeout);

                foreach (string mac in req_mac_list)
                {
                    result_req_mac_list.Add(mac);
                }

                // Reply i matches req_mac_list[i]; a valid reply contributes its RcvText and a
                // missing or invalid one an empty string, so syscmd_list and result_req_mac_list
                // stay the same length. For example, batch [A,B] with no answer from B adds A's
                // text and then an empty string.
                for (int i = 0; i < req_mac_list.Count; i++)
                {
                    ObjRunner.UnpackReadData(objSysCmd, i);
                    if (objSysCmd.IsValid())
                    {
                        syscmd_list.Add(objSysCmd.RcvText);
                    }
                    else
                    {
                        // 返信がない
                        syscmd_list.Add("");
                    }
                }
            }

            // The callback is optional here; without one the texts are only returned to a direct
            // caller, and on the thread path they are discarded.
            if (ev.CallBack != null)
            {
                //返信データセット
                AnsSysCmd(ev, objSysCmd, result_req_mac_list, syscmd_list);
            }
            return syscmd_list;
        }
        public bool SendSysCmd(ReqSysCmdEvent ev)
        {
            //list
            SendSysCmdX(ev);
            return true;
        }

        /// <summary>
        /// rep.CallBack is invoked unconditionally; SendSysCmdX only calls this after checking it
        /// is non-null.
        /// </summary>
        protected bool AnsSysCmd(ReqSysCmdEvent ev, HDPLCCmdSysCmd cmd, List<string> mac_list, List<string> text_list)
        {
            AnsSysCmdEvent rep = new AnsSysCmdEvent();

            rep.MacList = mac_list;
            rep.TextList = text_list;

            rep.CallBack = ev.CallBack;
            rep.CallBack.Invoke(rep);

            return true;
        }
        #endregion
    }
}
