using System;
using hdplcmnt;
using HDPLC_CMD_RUNNER;
using HDPLC_CMD;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// Non-WSトーンマップ強制生成要求クラス
    /// </summary>
    public class HDPLCMngToneMapGenerate : AbstractThread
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
        /// キャンセルフラグ
        /// </summary>
        protected bool Cancel = false;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCMngToneMapGenerate()
        {
        }
        #endregion

        #region "public関数"
        public void Start()
        {
        }

        /// <summary>
        /// Non-WSトーンマップ強制生成要求を受ける
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public bool RequestToneMapGenerateEvent(ReqToneMapGenerateEvent ev)
        {
            //キャンセルフラグを初期化
            Cancel = false;

            //スレッドを呼び出し
            StartThread(ev);
            return true;
        }

        /// <summary>
        /// Non-WSトーンマップ強制生成キャンセルを受ける
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public bool CancelToneMapGenerateEvent(CanToneMapGenerateEvent ev)
        {
            //キャンセルフラグをオン
            Cancel = true;

            return true;
        }

        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            this.ObjList = obj;
        }
        public void NotifyRunner(HDPLCCommandRunner obj)
        {
            this.ObjRunner = obj;
        }
        #endregion

        #region "protected関数"
        /// <summary>
        /// イベントハンドラ
        /// </summary>
        /// <param name="ev"></param>
        protected override void Run(AbstractEventArgs ev)
        {
            //外部から引数で受け取った情報を変数にセット
            ReqToneMapGenerateEvent reqev = (ReqToneMapGenerateEvent)ev;

            //コマンド実行内容
            HDPLCMngPLCTerminal temp = null;
            HDPLCCmdComVsTypeTonemapGenerate objComVsTypeTonemapGenerate;
            int start_num;
            // These start at 0 and keep their last values, so the final completion event reports
            // the last MAC that was processed. If nothing ran, it reports an empty MAC and zero
            // counts.
            int fin_num = 0;
            int total_num = 0;
            Boolean bLoop;

            //機器番号(MAC)
            string mac = "";
            
            // 自分のMAC
            ObjRunner.SetLocalMacToBaseMac();

            //指定されたMAC分ループする
            foreach (string tmpMac in reqev.MacList)
            {
                // キャンセルチェック
                if (Cancel) break;

                mac = tmpMac;

                //MACから端末リストの該当端末を検索
                temp = ObjList.GetTerminalInfo(mac);
                // A MAC missing from the terminal list is skipped silently and gets no progress
                // event.
                if (temp == null)
                {
                    continue;
                }

                //送信先MACArray
                ObjRunner.SetSendParam(mac);

                //辞書のバージョンとビルド種別は引き継ぐ
                ObjRunner.SetBuildInfo(temp.GetBuildInfo());

                //Non-WSトーンマップ強制生成要求を送信
                //そのレスポンスの中身から終わるまでループ
                start_num = 0;
                bLoop = true;
                while (bLoop)
                {
                    // キャンセルチェック
                    if (Cancel) break;

                    // Wait time 0 is passed to the runner. start_num then takes StartNum plus
                    // AssociateNum from the reply for the next request.
                    bLoop = SendCommand(0/*wait_time*/, ref start_num, out objComVsTypeTonemapGenerate);
                    // Progress is start plus associated count. For example, StartNum 10 and
                    // AssociateNum 5 give fin_num 15 out of TotalNum.
                    fin_num = objComVsTypeTonemapGenerate.StartNum + objComVsTypeTonemapGenerate.AssociateNum;
                    total_num = objComVsTypeTonemapGenerate.TotalNum;

                    //最後じゃないときは状態を通知するイベントを発行
                    SendEvent(reqev, mac, fin_num, total_num, false/*complete*/, false/*cancel*/);
                }
            }
            //最後は完了を通知してやるイベントを発行
            SendEvent(reqev, mac, fin_num, total_num, true/*complete*/, Cancel/*cancel*/);
        }

        /// <summary>
        /// ToneMapGenerate送信を行う
        /// </summary>
        /// <param name="wait_time">ToneMapGenerateを送信後の受信待ち時間</param>
        /// <param name="start_num">引き渡し：前回要求の取得終了番号、引き上げ：取得開始番号</param>
        /// <param name="cmd">引き上げ：送信したコマンドの応答</param>
        /// <returns>種別：ToneMapGenerate送信結果、値：falseは停止、trueは継続処理をする</returns>
        protected bool SendCommand(int wait_time, ref int start_num,
                                   out HDPLCCmdComVsTypeTonemapGenerate cmd)
        {
            //初回は開始、2回目以降は再開
            int state;
            // A start_num of 0 means a fresh start. Any other value resumes. If a reply has
            // StartNum plus AssociateNum 0, the next request goes out as START again.
            if (start_num == 0)
            {
                state = (int)VSTYPE_CMD_STATE.E_VSTYPECMD_STATE_START;
            }
            else
            {
                state = (int)VSTYPE_CMD_STATE.E_VSTYPECMD_STATE_RESTART;
            }
            cmd = ObjRunner.RunComVsTypeTonemapGenerate(wait_time, start_num, state);

            // After this, start_num holds the reply's StartNum plus AssociateNum.
            start_num = cmd.StartNum + cmd.AssociateNum;

            //最終かエラーがあったら終了
            if ((cmd.StartNum + cmd.AssociateNum) >= cmd.TotalNum ||
                cmd.SendResult != (int)REPLY_CODE.E_RCODE_SUCCESS)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// イベントの発行
        /// </summary>
        /// <param name="req_ev"></param>
        /// <param name="mac"></param>
        /// <param name="fin_num">引き上げ：取得終了番号</param>
        /// <param name="total_num"></param>
        /// <param name="complete">完了通知用フラグ</param>
        /// <param name="cancel">キャンセル通知用フラグ</param>
        protected void SendEvent(ReqToneMapGenerateEvent req_ev, string mac, int fin_num, int total_num, bool complete, bool cancel)
        {
            AnsToneMapGenerateEvent ansev = new AnsToneMapGenerateEvent();

            ansev.MacAddress = mac;
            ansev.FinNum = fin_num;
            ansev.TotalNum = total_num;
            ansev.Complete = complete;
            ansev.Cancel = cancel;

            if (req_ev.CallBack != null)
            {
                req_ev.CallBack.Invoke(ansev);
            }
        }
        #endregion
    }
}
