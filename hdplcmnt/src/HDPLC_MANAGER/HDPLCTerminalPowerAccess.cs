/*
 * Reads and writes terminal power-control settings on a worker thread and reports results through
 * the request's callback. ReqGetPower and ReqSetPower reset the shared iterator and start the
 * thread; Run then picks a handler from the event ID and the request's Index and PowerTable. Reads
 * address the single MAC in the request and return one reply; writes walk the target MAC list in
 * batches from the iterator, send one command per batch, and collect a 0 or failure code for each
 * MAC. NotifyList and NotifyRunner must be called before any request, because the iterator and
 * runner they set are used without checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;
using hdplcmnt;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// 端末電力制御検索・設定クラス
    /// </summary>
    public class HDPLCTerminalPowerAccess : AbstractThread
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
        public HDPLCTerminalPowerAccess()
        {
        }
        #endregion

        #region "public関数"
        public void Start()
        {
        }

        /// <summary>
        /// The read handlers address ev.Mac directly and never consult the iterator.
        /// </summary>
        public bool ReqGetPower(ReqGetPowerEvent ev)
        {
            //set table
            ObjListIter.Reset();

            //thread call
            StartThread(ev);
            return true;
        }
        /// <summary>
        /// The set handlers register their targets with SetTergetMacList but never call Reset
        /// themselves, so this reset is what clears the previous run's position before the thread
        /// starts.
        /// </summary>
        public bool ReqSetPower(ReqSetPowerEvent ev)
        {
            //set table
            ObjListIter.Reset();

            //thread call
            StartThread(ev);
            return true;
        }

        /// <summary>
        /// Builds a fresh iterator over the list; ReqGetPower, ReqSetPower and GET_MAX_ITEM all
        /// dereference it, so this must precede them.
        /// </summary>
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
        /// Write-only; forwards to the iterator, so it also requires NotifyList to have run.
        /// </summary>
        public int GET_MAX_ITEM
        {
            set { ObjListIter.GET_MAX_ITEM = value; }
        }
        #endregion

        #region "protected関数"
        protected override void Run(AbstractEventArgs ev)
        {
            // Events with any other ID fall through the switch and produce no reply.
            switch (ev.EventID)
            {
                case (int)CLASS_EVENT.HDPLC_REQ_GET_POWER:
                    {
                        //キャストして呼び
                        ReqGetPowerEvent reqev = (ReqGetPowerEvent)ev;
                        // Index -1 selects the register read (RunGetPowerctrlinfo2to28, no index);
                        // any other value is passed to RunGetFlashPowermap2to28 as the map index.
                        if (reqev.Index == (-1))
                        {
                            //指定されたMACのレジスタから書き込んだ電力制御データを取得
                            GetPowerFromRegister(reqev);
                        }
                        else
                        {
                            //指定されたMACから電力制御情報を取得
                            GetPower(reqev);
                        }
                        break;
                    }
                case ((int)CLASS_EVENT.HDPLC_REQ_SET_POWER):
                    {   //キャストして呼び
                        ReqSetPowerEvent reqev = (ReqSetPowerEvent)ev;
                        // Three cases: Index -1 and no table stops power-control mode; Index -1
                        // with a table starts it; any other Index goes to SetPower, which writes
                        // Level, PowerTable and Password at that index.
                        if (reqev.Index == (-1))
                        {
                            if (reqev.PowerTable == null)
                            {
                                //電力制御モードの停止を指定された端末コントローラに送信する
                                StopPowerCtrlMode(reqev);
                            }
                            else
                            {
                                //電力制御ECO有効フラグを指定された端末コントローラに送信する(Aコマンド)
                                StartPowerCtrlMode(reqev);
                            }
                        }
                        else
                        {
                            //指定されたMACの端末に電力制御情報を送信
                            SetPower(reqev);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 指定されたMACから電力制御情報を取得する
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        protected bool GetPower(ReqGetPowerEvent ev)
        {
            // Sends to the one MAC in ev.Mac with build info cleared, reads reply slot 0 only, and
            // forwards the command object to AnsGetPower; it returns true whatever the reply held,
            // so success must be read from the reply's Result.
            HDPLCCmdGetFlashPowermap2to28 objGetFlashPowermap = null;

            //UDPコマンド送受信
            //コマンド共通部分設定
            ObjRunner.SetLocalMacToBaseMac();
            //送信MAC
            ObjRunner.SetSendParam(ev.Mac);
            //ビルド情報リセット
            ObjRunner.SetBuildInfo(null);

            //コマンド送信
            objGetFlashPowermap = ObjRunner.RunGetFlashPowermap2to28(ev.Index);

            //送信結果、受信データ格納
            ObjRunner.UnpackReadData(objGetFlashPowermap, 0);


            //返信データセット
            AnsGetPower(ev, objGetFlashPowermap);

            return true;
        }

        /// <summary>
        /// 指定されたMACのレジスタから書き込んだ電力制御データを取得する
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        protected bool GetPowerFromRegister(ReqGetPowerEvent ev)
        {
            // Same sequence as GetPower but with the register-read command, which takes no index;
            // AnsGetPowerRegister builds the same AnsGetPowerEvent.
            HDPLCCmdGetPowerctrlinfo2to28 objGetPowerctrlinfo = null;

            //UDPコマンド送受信
            //コマンド共通部分設定
            ObjRunner.SetLocalMacToBaseMac();
            //送信MAC
            ObjRunner.SetSendParam(ev.Mac);
            //ビルド情報リセット
            ObjRunner.SetBuildInfo(null);

            //コマンド送信
            objGetPowerctrlinfo = ObjRunner.RunGetPowerctrlinfo2to28();

            //送信結果、受信データ格納
            ObjRunner.UnpackReadData(objGetPowerctrlinfo, 0);


            //返信データセット
            AnsGetPowerRegister(ev, objGetPowerctrlinfo);

            return true;
        }

        /// <summary>
        /// 指定されたMACの端末に電力制御情報を送信
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        protected bool SetPower(ReqSetPowerEvent ev)
        {
            HDPLCCmdSetFlashPowermap2to28 objSetFlashPowermap = null;

            // mac_list and rslt_list grow in step across every batch; req_mac_list and plc_terms
            // are replaced on each pass.
            List<int> rslt_list = new List<int>();
            List<HDPLCMngPLCTerminal> plc_terms = new List<HDPLCMngPLCTerminal>();
            List<string> req_mac_list = new List<string>();
            List<string> mac_list = new List<string>();

            //辞書のバージョンとビルド種別は引き継ぐ
            ObjRunner.SetBuildInfo(null);

            //対象のMACリストを辞書に登録
            ObjListIter.SetTergetMacList(ev.MacList);

            // Loops until the iterator returns an empty batch; each batch gets one
            // RunSetFlashPowermap2to28 call carrying the same Index, Level, PowerTable and
            // Password.
            while (true)
            {
                //MACアドレス順の端末リストから、次に処理すべき端末リストを抜き出す
                plc_terms = ObjListIter.ExtractTerminalList(false, false, false, true, false, false);
                if (plc_terms.Count == 0) break;

                //MACリスト生成
                req_mac_list = ObjList.ToMacList(plc_terms);

                //送信先MACArray
                ObjRunner.SetSendParam(req_mac_list);

                //電力制御情報設定
                objSetFlashPowermap = ObjRunner.RunSetFlashPowermap2to28(ev.Index,
                                                                         ev.Level,
                                                                         ev.PowerTable,
                                                                         ev.Password
                                                                        );

                // Each MAC is recorded before its reply is checked; both loops run over
                // req_mac_list, so the two lists stay the same length.
                foreach (string mac in req_mac_list)
                {
                    mac_list.Add(mac);
                }

                // Reply i of the batch matches req_mac_list[i]; a valid reply records 0 and
                // anything else records the failure reply code. For a batch [A,B] where only B
                // fails, rslt_list gains 0 then the failure code.
                for (int i = 0; i < req_mac_list.Count; i++)
                {
                    ObjRunner.UnpackReadData(objSetFlashPowermap, i);
                    if (objSetFlashPowermap.IsValid())
                    {
                        rslt_list.Add(0);
                    }
                    else
                    {
                        rslt_list.Add((int)REPLY_CODE.E_RCODE_FAILURE);
                    }
                }
            }
            //返信データセット
            AnsSetPower(ev, mac_list, rslt_list);

            return true;
        }

        /// <summary>
        /// 電力制御ECO有効フラグを指定されたMACの端末に送信
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        protected bool StartPowerCtrlMode(ReqSetPowerEvent ev)
        {
            // Same batch loop as SetPower, but the command carries Level, PowerTable and Password
            // with no Index, and the build info cleared once here applies to every batch.
            HDPLCCmdStartPowerctrlmode2to28 objStartPowerctrlmode = null;

            List<int> rslt_list = new List<int>();
            List<HDPLCMngPLCTerminal> plc_terms = new List<HDPLCMngPLCTerminal>();
            List<string> req_mac_list = new List<string>();
            List<string> mac_list = new List<string>();

            //辞書のバージョンとビルド種別は引き継ぐ
            ObjRunner.SetBuildInfo(null);

            //対象のMACリストを辞書に登録
            ObjListIter.SetTergetMacList(ev.MacList);

            while (true)
            {
                //MACアドレス順の端末リストから、次に処理すべき端末リストを抜き出す
                plc_terms = ObjListIter.ExtractTerminalList(false, false, false, true, false, false);
                if (plc_terms.Count == 0) break;

                //MACリスト生成
                req_mac_list = ObjList.ToMacList(plc_terms);

                //送信先MACArray
                ObjRunner.SetSendParam(req_mac_list);

                //電力制御ECO有効フラグを指定された全ての端末コントローラに送信する
                objStartPowerctrlmode = ObjRunner.RunStartPowerctrlmode2to28(ev.Level, ev.PowerTable, ev.Password);

                foreach (string mac in req_mac_list)
                {
                    mac_list.Add(mac);
                }

                for (int i = 0; i < req_mac_list.Count; i++)
                {
                    ObjRunner.UnpackReadData(objStartPowerctrlmode, i);
                    if (objStartPowerctrlmode.IsValid())
                    {
                        rslt_list.Add(0);
                    }
                    else
                    {
                        rslt_list.Add((int)REPLY_CODE.E_RCODE_FAILURE);
                    }
                }
            }
            //返信データセット
            AnsSetPower(ev, mac_list, rslt_list);

            return true;
        }

        /// <summary>
        /// 電力制御モードの停止を指定されたMACの端末に送信
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        protected bool StopPowerCtrlMode(ReqSetPowerEvent ev)
        {
            // Same batch loop again with a command that takes no parameters; results are collected
            // the same way, so the reply shape matches SetPower's.
            HDPLCCmdStopPowerctrlmode objStopPowerctrlmode = null;

            List<int> rslt_list = new List<int>();
            List<HDPLCMngPLCTerminal> plc_terms = new List<HDPLCMngPLCTerminal>();
            List<string> req_mac_list = new List<string>();
            List<string> mac_list = new List<string>();

            //辞書のバージョンとビルド種別は引き継ぐ
            ObjRunner.SetBuildInfo(null);

            //対象のMACリストを辞書に登録
            ObjListIter.SetTergetMacList(ev.MacList);

            while (true)
            {
                //MACアドレス順の端末リストから、次に処理すべき端末リストを抜き出す
                plc_terms = ObjListIter.ExtractTerminalList(false, false, false, true, false, false);
                if (plc_terms.Count == 0) break;

                //MACリスト生成
                req_mac_list = ObjList.ToMacList(plc_terms);

                //送信先MACArray
                ObjRunner.SetSendParam(req_mac_list);

                //電力制御モードの停止を指定された全ての端末コントローラに送信する
                objStopPowerctrlmode = ObjRunner.RunStopPowerctrlmode();

                foreach (string mac in req_mac_list)
                {
                    mac_list.Add(mac);
                }

                for (int i = 0; i < req_mac_list.Count; i++)
                {
                    ObjRunner.UnpackReadData(objStopPowerctrlmode, i);
                    if (objStopPowerctrlmode.IsValid())
                    {
                        rslt_list.Add(0);
                    }
                    else
                    {
                        rslt_list.Add((int)REPLY_CODE.E_RCODE_FAILURE);
                    }
                }
            }
            //返信データセット
            AnsSetPower(ev, mac_list, rslt_list);

            return true;
        }

        /// <summary>
        /// 指定されたMACから電力制御情報を取得するの返信再セット
        /// </summary>
        /// <returns></returns>
        protected bool AnsGetPower(ReqGetPowerEvent ev, HDPLCCmdGetFlashPowermap2to28 cmd)
        {
            // Copies Result, Level and PowerTable from the unpacked command and echoes the
            // requested MAC; a read request must carry a CallBack, since it is invoked
            // unconditionally.
            AnsGetPowerEvent rep = new AnsGetPowerEvent();

            rep.Mac = ev.Mac;
            rep.Result = cmd.Result;
            rep.Level = cmd.Level;
            rep.PowerTable = cmd.PowerTable;


            rep.CallBack = ev.CallBack;
            rep.CallBack.Invoke(rep);

            return true;
        }

        /// <summary>
        /// 指定されたMACのレジスタから書き込んだ電力制御データを取得するの返信再セット
        /// </summary>
        /// <returns></returns>
        protected bool AnsGetPowerRegister(ReqGetPowerEvent ev, HDPLCCmdGetPowerctrlinfo2to28 cmd)
        {
            // Fills the same AnsGetPowerEvent fields as AnsGetPower, so both read paths reach the
            // callback in one shape.
            AnsGetPowerEvent rep = new AnsGetPowerEvent();

            rep.Mac = ev.Mac;
            rep.Result = cmd.Result;
            rep.Level = cmd.Level;
            rep.PowerTable = cmd.PowerTable;

            rep.CallBack = ev.CallBack;
            rep.CallBack.Invoke(rep);

            return true;
        }

        /// <summary>
        /// 指定されたMACの端末に電力制御情報を送信の返信再セット
        /// </summary>
        /// <returns></returns>
        protected bool AnsSetPower(ReqSetPowerEvent ev, List<string> mac_list, List<int> rslt_list)
        {
            // mac_list and rslt_list are index-aligned, one code per MAC, 0 meaning a valid reply;
            // the callback is again required.
            AnsSetPowerEvent rep = new AnsSetPowerEvent();

            rep.MacList = mac_list;
            rep.RstList = rslt_list;

            rep.CallBack = ev.CallBack;
            rep.CallBack.Invoke(rep);

            return true;
        }
        #endregion
    }
}
