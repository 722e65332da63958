/*
 * Starts the LED test on a set of terminals and reports one result per MAC through the request's
 * callback. NotifyList and NotifyRunner must be called first: NotifyList builds the iterator that
 * StartLEDTest, GET_MAX_ITEM and Run all use, and Run sends through the runner. StartLEDTest hands
 * the request to the worker thread, whose Run walks the requested MACs in batches taken from the
 * iterator, sends one start command per batch via SendStartLEDtest, and gathers the MACs and codes
 * into two parallel lists. AnsLEDTest then wraps those lists in a reply event.
 */
using System.Collections.Generic;
using hdplcmnt;
using HDPLC_CMD_RUNNER;
using HDPLC_CMD;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// LEDテストクラス
    /// </summary>
    public class HDPLCMngLEDTest : AbstractThread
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
        public HDPLCMngLEDTest() 
        {
        }
        #endregion

        #region "public関数"
        public void Start()
        {
        }

        /// <summary>
        /// Returns true as soon as the thread is started; the test outcome arrives later through
        /// the callback, not through this return value.
        /// </summary>
        public bool StartLEDTest(ReqStartLEDTestEvent ev)
        {
            //初期化
            ObjListIter.Reset();

            //thread call
            StartThread(ev);
            return true;
        }

        /// <summary>
        /// Replacing the list also replaces the iterator, so any batch position held by the old
        /// iterator is dropped.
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
        /// Write-only; requires NotifyList to have run first, since ObjListIter is null until then.
        /// </summary>
        public int GET_MAX_ITEM
        {
            set { ObjListIter.GET_MAX_ITEM = value; }
        }
        #endregion

        #region "protected関数"
        /// <summary>
        /// LEDテスト開始実行
        /// </summary>
        /// <param name="ev"></param>
        protected override void Run(AbstractEventArgs ev)
        {
            ReqStartLEDTestEvent reqev = (ReqStartLEDTestEvent)ev;
            HDPLCMngPLCTerminal temp = null;

            // plc_terms, req_mac_list and rslt_list hold one batch and are reassigned each pass;
            // the two result_ lists accumulate across all batches and are what the reply carries.
            List<HDPLCMngPLCTerminal> plc_terms = new List<HDPLCMngPLCTerminal>();
            List<string> req_mac_list = new List<string>();
            List<int> rslt_list = new List<int>();

            List<string> result_req_mac_list = new List<string>();
            List<int> result_rslt_list = new List<int>();

            //辞書初期化
            ObjListIter.Reset();

            //対象のMACリストを辞書に登録
            ObjListIter.SetTergetMacList(reqev.MacList);

            // Each pass takes the next batch of target terminals from the iterator; the loop ends
            // when the iterator returns an empty list.
            while (true)
            {
                //MACアドレス順の端末リストから、次に処理すべき端末リストを抜き出す
                plc_terms = ObjListIter.ExtractTerminalList(false, false, false, true, false, false);
                if (plc_terms.Count == 0) break;

                // Only the first terminal's build info is sent with the command, so the whole
                // batch is addressed with that one build info.
                temp = plc_terms[0];

                //MACリスト生成
                req_mac_list = ObjList.ToMacList(plc_terms);

                //LEDテスト開始送信
                rslt_list = SendStartLEDtest(req_mac_list,
                                             temp.GetBuildInfo(),
                                             reqev.TimingPeriod);

                // MACs and codes are appended in the same order, so result_req_mac_list[k] and
                // result_rslt_list[k] describe the same terminal; for batches [A,B] then [C] the
                // lists end as A,B,C with three codes.
                foreach (string mac in req_mac_list)
                {
                    result_req_mac_list.Add(mac);
                }

                foreach (int rslt in rslt_list)
                {
                    result_rslt_list.Add(rslt);
                }
            }

            //返信データセット
            //結果返信
            AnsLEDTest(reqev, result_req_mac_list, result_rslt_list);
        }

        /// <summary>
        /// LEDテスト開始送信
        /// </summary>
        /// <param name="req_mac_list">LEDテスト開始対象MACリスト</param>
        /// <param name="build_info">LEDテスト開始対象MACのビルド情報</param>
        /// <param name="timing_period">タイミング</param>
        /// <returns>送信結果のリスト、0:正常、それ以外:送信失敗</returns>
        protected virtual List<int> SendStartLEDtest(List<string> req_mac_list,
                                                     BuildInfo build_info,
                                                     int timing_period)
        {
            HDPLCCmdStartLEDTest objStartLEDTest;
            List<int> rslt_list = new List<int>();
            int i = 0;

            // With no MACs the method sends nothing and returns null rather than an empty list.
            if (req_mac_list.Count == 0)
            {
                return (null);
            }

            //UDPコマンド送受信
            //自分のMAC
            ObjRunner.SetLocalMacToBaseMac();

            //送信先MACArray
            ObjRunner.SetSendParam(req_mac_list);

            //送信用に管理データから辞書のビルド情報を取得
            ObjRunner.SetBuildInfo(build_info);

            //LEDテスト開始コマンド送信
            objStartLEDTest = ObjRunner.RunStartLEDTest(timing_period);

            //受信したデータのチェック
            for (i = 0; i < req_mac_list.Count; i++)
            {
                //お返事データ受信
                ObjRunner.UnpackReadData(objStartLEDTest, i);
                // Reply i is unpacked into the same command object, so IsValid reflects only the
                // terminal at index i; for example, if the second of three replies is invalid the
                // list becomes 0, the failure code, 0.
                if (objStartLEDTest.IsValid())
                {
                    rslt_list.Add(0);
                }
                else
                {
                    rslt_list.Add((int)REPLY_CODE.E_RCODE_FAILURE);
                }
            }

            return (rslt_list);
        }

        /// <summary>
        /// LEDテスト開始実行の返信再セット
        /// </summary>
        /// <param name="req_ev"></param>
        /// <param name="mac_list"></param>
        /// <param name="rslt_list"></param>
        protected void AnsLEDTest(ReqStartLEDTestEvent req_ev, List<string> mac_list, List<int> rslt_list)
        {
            AnsStartLEDTestEvent ev = new AnsStartLEDTestEvent();

            ev.MacList = mac_list;
            ev.RstList = rslt_list;

            // The reply is dropped silently when the request carries no callback.
            if (req_ev.CallBack != null)
            {
                req_ev.CallBack.Invoke(ev);
            }
        }
        #endregion
    }
}
