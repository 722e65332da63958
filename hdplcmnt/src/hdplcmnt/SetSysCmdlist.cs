using System;
using System.Collections.Generic;
using System.Linq;

namespace hdplcmnt
{
    /// <summary>
    /// システムコマンドを複数Macに設定する個ラス
    /// </summary>
    public class SetSysCmdlist
    {
        public delegate void ansSetSyscmdCallback(List<string> maclist);

        /// <summary>
        /// Gets the failed addresses once every address has been handled. It may run on the thread
        /// that delivers the manager's reply.
        /// </summary>
        public ansSetSyscmdCallback ansCallback;         //注：オブジェクト化される場合はpublic推奨(注：事後のThreadから戻る必要あり)

        protected HDPLC_MANAGER.HDPLCManager ObjHDPLCManager;           //HDPLCManagerのポインタ
        protected List<string> Maclist;                      //応答確認用のMacリスト
        protected List<string> errMacList;                   //エラーMacアドレスのリスト
        protected List<string> syscmdList;                   //コマンドリスト
        protected int mac_syscmdIndex;                      //送信したコマンドIndex

        /// <summary>
        /// D30のシステム確認コマンドを解析する（戻り値の値 -1:異常、0:成功OK!）
        /// </summary>
        /// <param name="ans_ev">文字列</param>
        /// <param name="checklength">期待するブロック数</param>
        /// <param name="delimiter">区切り文字</param>
        /// <returns>戻り20のデータ(-1:異常 or null, -1以外:正常)</returns>
        public static List<int> AnsSysCmdValue(HDPLC_MANAGER.AnsSysCmdEvent ans_ev, int checklength, char delimiter)
        {
            string[] data;
            string str_value;
            int int_value;
            List<int> valuelist = new List<int>();

            for (int i = 0; i < ans_ev.TextList.Count; i++)
            {
                //XCheckで全く応答がないor ERROR応答
                if ((ans_ev.TextList[i] == "") || (ans_ev.TextList[i].Contains("ERROR")))
                {
                    int_value = -1;
                }
                else
                {
                    // Null characters are removed before splitting. Only the last block is read,
                    // as a hex value.
                    data = ans_ev.TextList[i].Replace("\0", "").Split(delimiter);
                    if (data.Length < checklength)
                    {
                        // Fewer blocks than checklength counts as a failure, -1.
                        int_value = -1;
                    }
                    else
                    {
                        str_value = data[data.Length - 1].Replace(" ", "");
                        try
                        {
                            int_value = Convert.ToInt32(str_value, 16);
                        }
                        catch
                        {
                            // Text that is not hex gives 0, not -1, so callers that test for -1
                            // treat it as a value.
                            int_value = 0;          //16進数で変換不可能なため０にしておく
                        }
                    }
                }
                valuelist.Add(int_value);
            }

            return valuelist;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="hdplcmanager">HDPLCManager</param>
        /// <param name="maclist">送信するMacリスト</param>
        /// <param name="cmdlist">送信するcmdリスト</param>
        /// <param name="callback">終了時のコールバック</param>
        public SetSysCmdlist(HDPLC_MANAGER.HDPLCManager hdplcmanager, List<string> maclist, List<string> cmdlist, ansSetSyscmdCallback callback)
        {
            //パラメータ保存
            ObjHDPLCManager = hdplcmanager;
            ansCallback = callback;
            // A copy is taken because addresses are removed from it as they finish; the caller's
            // list stays intact.
            Maclist = new List<string>(maclist);
            syscmdList = cmdlist;

            //フィールド初期処理
            errMacList = new List<string>();
            // Sending starts in the constructor, after ansCallback is set, so the final report
            // (at once for an empty list) always finds it.
            UpdateMacList();
        }

        /// <summary>
        /// UpdateMacListの終了処理
        /// </summary>
        protected void UpdateMacListClose()
        {
            if (ansCallback != null)
            {
                ansCallback(errMacList);
            }
        }

        /// <summary>
        /// Macリストを更新して応答を持たないMacアドレスを再送信する
        /// </summary>
        protected void UpdateMacList()
        {
            if (Maclist.Count == 0)
            {
                UpdateMacListClose();
                return;
            }

            //IndexOutOfRange(配列外参照エラー)修正
            foreach (var errmac in errMacList)
            {
                if (errmac == Maclist[0])
                {
                    mac_syscmdIndex = 0;
                    Maclist.Remove(Maclist[0]);
                    if (Maclist.Count == 0)
                    {
                        UpdateMacListClose();
                        return;
                    }
                }
            }

            string mac = Maclist[0];
            List<string> islist = new List<string>();
            islist.Add(mac);

            // One command goes to one address per request. The next one is sent from
            // CallBackSysCmd, so the sends run one after another. The index moves on before the
            // send, because the answer can come back (on another thread) before SendSysCmd returns.
            string cmd = syscmdList[mac_syscmdIndex];

            mac_syscmdIndex++;
            //mac_syscmdIndexがList範囲外となるため０で初期化している。
            if (mac_syscmdIndex >= syscmdList.Count)
            {
                mac_syscmdIndex = 0;
                Maclist.Remove(mac);
            }
            this.SendSysCmd(cmd, islist);
        }

        /// <summary>
        /// SYSCMDコマンドを送信する
        /// </summary>
        /// <param name="cmd">送信するコマンド</param>
        /// <param name="maclist">送信先のMacアドレスリスト</param>
        protected void SendSysCmd(string cmd, List<string> maclist)
        {
            HDPLC_MANAGER.ReqSysCmdEvent iev = new HDPLC_MANAGER.ReqSysCmdEvent();
            iev.MacList = maclist;
            // Each request carries ExtendTimeout 1.
            iev.ExtendTimeout = 1;
            iev.Text = cmd;
            iev.CallBack = new AbstractEventArgs.DelegateCallback(this.CallBackSysCmd);
            ObjHDPLCManager.Request(iev);
        }

        /// <summary>
        /// SysCmd要求後のコールバック
        /// </summary>
        /// <param name="ev">受信したコールバック</param>
        protected void CallBackSysCmd(AbstractEventArgs ev)
        {
            HDPLC_MANAGER.AnsSysCmdEvent iev = (HDPLC_MANAGER.AnsSysCmdEvent)ev;

            for (int i = 0; i < iev.MacList.Count; i++)
            {
                // Only the exact reply "OK!" followed by a null character counts as success. The
                // address can be added to errMacList more than once.
                if (! iev.TextList[i].Equals("OK!\0"))
                {
                    errMacList.Add(iev.MacList[i]);
                }
            }

            UpdateMacList();
        }
    }
}
