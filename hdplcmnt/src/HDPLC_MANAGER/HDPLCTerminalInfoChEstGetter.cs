/*
 * Runs channel estimation between two PLC terminals on a worker thread and reports the results
 * through callbacks. StartChannelEstimate stores the request's event ID and callback, then starts
 * the thread. Run looks up both terminals in the list given to NotifyList and measures each
 * direction: with GetChInfoExt when both terminals pass IsVer2_100b, otherwise with GetChInfo.
 * Both getters drive the command runner given to NotifyHDPLCCommandRunner, so NotifyList and
 * NotifyHDPLCCommandRunner must be called before any request starts. EventID is shared with the
 * caller's thread: CancelChannelEstimate overwrites it, and Run reads it after each answer to
 * decide whether to repeat, stop, or send a cancel answer.
 */
using hdplcmnt;
using System.Threading;
using HDPLC_CMD_RUNNER;
using HDPLC_CMD;
using HDPLC_ACCESS;

namespace HDPLC_MANAGER
{
    /// <summary>PLC端末取得の取得処理を行うクラス</summary>
    public class HDPLCTerminalInfoChEstGetter : AbstractThread
    {
        /// <summary>AGC情報の無効値</summary>
        public static int INVALID_AGCVALUE = 2147483647;

        /// <summary>メインスレッドの動作モード</summary>
        protected enum MODE
        {
            /// <summary>何もしない</summary>
            IDLE,
            /// <summary>回線推定計算処理状態</summary>
            ACTIVE,
            /// <summary>回線推定計算キャンセル状態</summary>
            CANCEL
        }
        /// <summary>動作モード</summary>
        protected MODE ActiveMode;
        /// <summary>イベントID</summary>
        protected int EventID;
        /// <summary>HDPLCUtilクラス</summary>
        protected HDPLCCommandRunner ObjRunner;
        /// <summary>端末情報リスト</summary>
        protected HDPLCMngPLCTerminalList ObjList;
        /// <summary>回線推定要求時のコールバック関数を保存</summary>
        protected AbstractEventArgs.DelegateCallback ReqCallback;
        /// <summary>回線推定キャンセル時のコールバック関数を保存</summary>
        protected AbstractEventArgs.DelegateCallback CanCallback;


        /// <summary>コンストラクタ</summary>
        public HDPLCTerminalInfoChEstGetter()
        {
            // Starts idle with no event; Run switches to ACTIVE only once the worker thread
            // begins.
            ActiveMode = MODE.IDLE;
            EventID = 0;
        }

        /// <summary>実行開始時に実行される</summary>
        public void Start()
        {
            //なにもしない
        }

        /// <summary>PLC回線推定の処理を開始する</summary>
        /// <param name="ev">回線推定の要求イベント</param>
        /// <returns>true成功 false失敗</returns>
        public bool StartChannelEstimate(ReqChEstEvent ev)
        {
            // Only one estimation can run at a time: while the worker thread is alive, a new
            // request is refused and no answer is sent for it.
            if (IsAlive() == true)
            {
                return false;
            }
            // EventID and the callback must be stored before StartThread, because Run uses
            // ReqCallback for every answer and reads EventID after each round to choose how to
            // continue.
            EventID = ev.EventID;
            ReqCallback = ev.CallBack;

            // Run receives this same event object, so the MAC pair and the Repeat flag come from
            // ev.
            StartThread(ev);
            return true;
        }

        /// <summary>回線推定計算処理をキャンセルする</summary>
        /// <param name="ev">回線推定計算キャンセル要求イベント</param>
        /// <returns>true成功 false失敗</returns>
        public bool CancelChannelEstimate(ReqChEstCanEvent ev)
        {
            // With no thread running there is nothing to cancel, so the cancel callback gets an
            // immediate failure answer with null CINR arrays, zero rates and AGC, and Repeat
            // false.
            if (IsAlive() == false)
            {
                AnsChEst(false, null, 0, 0, false, null, 0, 0, false, ev.CallBack);
                return false;
            }
            // Nothing is interrupted here: overwriting EventID makes Run take the cancel branch of
            // its switch after the current round ends, where it answers CanCallback and goes idle.
            EventID = ev.EventID;
            CanCallback = ev.CallBack;
            return true;
        }

        /// <summary>回線取得処理を行う</summary>
        /// <param name="cinr">cinr取得結果</param>
        /// <param name="phy_rate">物理レート取得結果</param>
        /// <param name="agc">AGC情報取得結果</param>
        /// <param name="from_mac">送信元端末のMACアドレス</param>
        /// <param name="dst_mac">送信先端末のMACアドレス</param>
        /// <param name="from_term">送信元端末情報</param>
        /// <param name="dst_term">送信先端末情報</param>
        /// <returns>true成功 false失敗</returns>
        public bool GetChInfo(ref float[] cinr, ref int phy_rate, ref int agc,
                                        string from_mac, string dst_mac, HDPLCMngPLCTerminal from_term, HDPLCMngPLCTerminal dst_term)
        {
            //戻り値
            bool result = false;
            //リモート受信でもローカルでコマンド送信可能なバージョンの場合true
            bool is_remote_local = ObjRunner.IsSendDataVerLocal();

            //回線推定前に物理レートのチェックを行っているためフェージングまでは行わない

            if (ObjRunner._SendMode == HDPLCAccess.SendMode.SendMode_Ether)
            {
                // In Ethernet send mode the base MAC is pointed at the sending terminal before the
                // first command, and again before the CINR read further down.
                ObjRunner.SetBaseMac(from_mac);
            }
            //現在通信中の通信で使用する送信先端末のMACアドレスを設定
            ObjRunner.SetSendParam(from_mac);
            //ビルド情報を設定
            ObjRunner.SetBuildInfo(from_term.GetBuildInfo());
            //物理レート取得コマンドの送信処理
            HDPLCCmdGetCEPHYRate cmd_getcephyrate = ObjRunner.RunGetCEPHYRate(dst_mac);
            //物理レート取得コマンドの結果を取得
            ObjRunner.UnpackReadData(cmd_getcephyrate, 0);
            //物理レートの取得
            phy_rate = cmd_getcephyrate.GetPhyRate();
            // A zero or negative rate from the sender toward dst_mac ends the attempt: no
            // estimation is started and false is returned, though phy_rate still carries the value
            // that was read.
            if (phy_rate > 0)
            {
                //送信先端末がローカル受信でない場合でもコマンドを送信できるように設定
                ObjRunner.SetOnlyLocalCommand(false);
                //現在通信中の通信で使用する送信先端末のMACアドレスを設定
                ObjRunner.SetSendParam(dst_mac);
                //ビルド情報を設定
                ObjRunner.SetBuildInfo(dst_term.GetBuildInfo());
                //回線推定開始の成否
                bool started = true;
                // The start command is sent to the destination terminal, naming from_mac, twice,
                // with 50 ms after each send. If either reply is invalid the loop stops and the
                // CINR read is skipped.
                for (int i = 0; i < 2; i++)
                {
                    //回線推定開始コマンドの送信処理
                    HDPLCCmdStartChannelestimate cmd_start_rx = ObjRunner.RunStartChannelestimate(from_mac);
                    //CINR取得コマンドの結果を取得
                    ObjRunner.UnpackReadData(cmd_start_rx, 0);
                    if (cmd_start_rx.IsValid() == false)
                    {
                        started = false;
                        break;
                    }
                    Thread.Sleep(50);
                }

                // The CINR map is read back from the sending terminal, so the target switches from
                // dst_mac back to from_mac.
                if (started == true)
                {
                    //CINR取得コマンドの送信処理
                    if (ObjRunner._SendMode == HDPLCAccess.SendMode.SendMode_Ether)
                    {
                        ObjRunner.SetBaseMac(from_mac);
                    }
                    //現在通信中の通信で使用する送信先端末のMACアドレスを設定
                    ObjRunner.SetSendParam(from_mac);


                    HDPLCCmdGetCinrmap2to28 cmd_get_cinr = ObjRunner.RunGetCinrmap2to28();
                    //CINR取得コマンドの結果を取得
                    ObjRunner.UnpackReadData(cmd_get_cinr, 0);
                    // cinr is replaced only when the map reply is valid. On failure the array
                    // passed in keeps whatever it held before, including results from an earlier
                    // attempt.
                    if (cmd_get_cinr.IsValid() == true)
                    {
                        //cinrのリストの取得
                        SetCinr(cmd_get_cinr, ref cinr);
                        //AGC情報の取得
                        agc = GetAgcinfo(from_term, dst_term.Mac);
                        // AGC comes from a separate query to the sending terminal with dst_term's
                        // MAC as the ARP target. An invalid AGC reply yields INVALID_AGCVALUE, but
                        // the method still returns true.
                        result = true;
                    }
                }

            }
            //ローカル受信でも送信できるモジュールのバージョンの場合は、送信先端末がローカル受信でない場合はコマンドを送信できないように戻す
            if (is_remote_local == true)
            {
                // Reached on every path, including when phy_rate was not positive. It restores
                // local-only command sending for module versions where IsSendDataVerLocal is true.
                ObjRunner.SetOnlyLocalCommand(true);
            }
            return result;
        }

        /// <summary>回線取得処理を行う</summary>
        /// <param name="cinr">cinr取得結果</param>
        /// <param name="phy_rate">物理レート取得結果</param>
        /// <param name="agc">AGC情報取得結果</param>
        /// <param name="from_mac">送信元端末のMACアドレス</param>
        /// <param name="dst_mac">送信先端末のMACアドレス</param>
        /// <param name="from_term">送信元端末情報</param>
        /// <param name="dst_term">送信先端末情報</param>
        /// <returns>true成功 false失敗</returns>
        public bool GetChInfoExt(ref float[] cinr, ref int phy_rate, ref int agc,
                                        string from_mac, string dst_mac, HDPLCMngPLCTerminal from_term, HDPLCMngPLCTerminal dst_term)
        {
            //戻り値
            bool result = false;
            //リモート受信でもローカルでコマンド送信可能なバージョンの場合true
            bool is_remote_local = ObjRunner.IsSendDataVerLocal();

            //回線推定前に物理レートのチェックを行っているためフェージングまでは行わない

            if (ObjRunner._SendMode == HDPLCAccess.SendMode.SendMode_Ether)
            {
                // Same rate check as GetChInfo, but the target stays on from_mac for the rest of
                // this method.
                ObjRunner.SetBaseMac(from_mac);
            }
            //現在通信中の通信で使用する送信先端末のMACアドレスを設定
            ObjRunner.SetSendParam(from_mac);
            //ビルド情報を設定
            ObjRunner.SetBuildInfo(from_term.GetBuildInfo());
            //物理レート取得コマンドの送信処理
            HDPLCCmdGetCEPHYRate cmd_getcephyrate = ObjRunner.RunGetCEPHYRate(dst_mac);
            //物理レート取得コマンドの結果を取得
            ObjRunner.UnpackReadData(cmd_getcephyrate, 0);
            //物理レートの取得
            phy_rate = cmd_getcephyrate.GetPhyRate();

            // For terminals passing IsVer2_100b, one command toward dst_mac returns both the CINR
            // map and the AGC. No estimation start, wait or ARP switch is needed.
            if (phy_rate > 0)
            {
                //CINR,AGC情報取得コマンドの送信処理
                HDPLCCmdGetCinrmapExt cmd_get_cinr = ObjRunner.RunGetCinrmapExt(dst_mac);
                //CINR取得コマンドの結果を取得
                ObjRunner.UnpackReadData(cmd_get_cinr, 0);
                if (cmd_get_cinr.IsValid() == true)
                {
                    //cinrのリストの取得
                    SetCinr(cmd_get_cinr, ref cinr);
                    //AGC情報の取得
                    agc = cmd_get_cinr.GetAGC();
                    result = true;
                }

            }
            //ローカル受信でも送信できるモジュールのバージョンの場合は、送信先端末がローカル受信でない場合はコマンドを送信できないように戻す
            if (is_remote_local == true)
            {
                // SetOnlyLocalCommand(false) is never called in this variant, so this only
                // reasserts the local-only setting.
                ObjRunner.SetOnlyLocalCommand(true);
            }
            return result;
        }

        /// <summary>イベントリストの設定を行う</summary>
        /// <param name="obj">端末リストクラス</param>
        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            ObjList = obj;
        }

        /// <summary>HDPLCUtilクラスの設定を行う</summary>
        /// <param name="obj">HDPLCUtilクラス</param>
        public void NotifyHDPLCCommandRunner(HDPLCCommandRunner obj)
        {
            ObjRunner = obj;
        }

        /// <summary>メインスレッド処理</summary>
        /// <param name="ev">回線推定要求イベント</param>
        protected override void Run(AbstractEventArgs ev)
        {
            //回線推定要求取得
            ReqChEstEvent req = (ReqChEstEvent)ev;

            // Both directions start with a 432-entry array and a rate of -1. SetCinr may replace
            // an array with one sized to the reply. The variables are reused across retries and
            // repeat rounds, so a failed read leaves the last good CINR values in place.
            bool from_success = false;
            float[] from_cinr = new float[432];
            int from_phy_rate = -1;
            int from_agc = 0;
            bool dst_success = false;
            float[] dst_cinr = new float[432];
            int dst_phy_rate = -1;
            int dst_agc = 0;

            //送信元端末情報取得
            HDPLCMngPLCTerminal from_term = ObjList.GetTerminalInfo(req.FromMac);
            //送信先端末情報取得
            HDPLCMngPLCTerminal dst_term = ObjList.GetTerminalInfo(req.DstMac);

            //どちらもver2.100b(拡張BeaconVer)以上であるか判定
            bool isExtVer = from_term.IsVer2_100b() && dst_term.IsVer2_100b();

            //動作モード設定
            ActiveMode = MODE.ACTIVE;
            // Each pass is one round: up to three attempts, one answer to ReqCallback, then a
            // decision based on EventID and Repeat.
            while (ActiveMode == MODE.ACTIVE)
            {
                // An attempt measures from→dst with the from terminal as sender, then dst→from
                // with the roles swapped. Both must succeed to leave the retry loop early.
                for (int i = 0; i < 3; i++)
                {
                    if (isExtVer == true)
                    {
                        //send
                        from_success = GetChInfoExt(ref from_cinr, ref from_phy_rate, ref from_agc, req.FromMac, req.DstMac, from_term, dst_term);
                        //receive
                        dst_success = GetChInfoExt(ref dst_cinr, ref dst_phy_rate, ref dst_agc, req.DstMac, req.FromMac, dst_term, from_term);
                    }
                    else
                    {
                        //send
                        from_success = GetChInfo(ref from_cinr, ref from_phy_rate, ref from_agc, req.FromMac, req.DstMac, from_term, dst_term);
                        //receive
                        dst_success = GetChInfo(ref dst_cinr, ref dst_phy_rate, ref dst_agc, req.DstMac, req.FromMac, dst_term, from_term);
                    }
                    if (from_success == true && dst_success == true)
                    {
                        break;
                    }
                    // The back-off grows with each attempt: 100, 200, then 300 ms. Three failed
                    // attempts add 600 ms of sleep before the answer, which then carries the last
                    // attempt's success flags.
                    Thread.Sleep(100 * (i + 1));
                }
                // An answer is sent every round, even on failure. req.Repeat is passed through so
                // the receiver knows more answers will follow.
                AnsChEst(from_success, from_cinr, from_phy_rate, from_agc, dst_success, dst_cinr, dst_phy_rate, dst_agc, req.Repeat, ReqCallback);
                switch (EventID)
                {
                    // For the original request event, the loop repeats after 100 ms while
                    // req.Repeat is true; otherwise it ends and the mode returns to idle.
                    case 131073://回線推定要求
                        if (req.Repeat == true)
                        {
                            Thread.Sleep(100);
                            ActiveMode = MODE.ACTIVE;
                        }
                        else
                        {
                            ActiveMode = MODE.IDLE;
                        }
                        break;
                    // Once a cancel has replaced EventID, the round's results are sent a second
                    // time, to the cancel callback with Repeat false, and the loop ends.
                    case 131074://回線推定回答キャンセル要求
                        AnsChEst(from_success, from_cinr, from_phy_rate, from_agc, dst_success, dst_cinr, dst_phy_rate, dst_agc, false, CanCallback);
                        ActiveMode = MODE.IDLE;
                        break;
                    // Any other event ID stops the loop after one answer.
                    default:
                        ActiveMode = MODE.IDLE;
                        break;
                }

            }
        }
        /// <summary>cinrの設定</summary>
        /// <param name="cmd">cinr取得コマンドクラス</param>
        /// <param name="cinr">cinr取得結果</param>
        protected void SetCinr(HDPLCCmdGetCinrmap2to28 cmd, ref float[] cinr)
        {
            // A reply without a CINR array leaves the caller's array untouched. Otherwise a new
            // array of the reply's length replaces it, so its size can differ from the 432 entries
            // allocated in Run.
            if(cmd.Cinr == null)
            {
                return;
            }
            cinr = new float[cmd.Cinr.Length];
            for (int i = 0; i < cmd.Cinr.Length; i++)
            {
                cinr[i] = cmd.GetCinr(i);
            }
        }
        /// <summary>cinrの設定</summary>
        /// <param name="cmd">cinr取得コマンドクラス</param>
        /// <param name="cinr">cinr取得結果</param>
        protected void SetCinr(HDPLCCmdGetCinrmapExt cmd, ref float[] cinr)
        {
            // Same copy as the overload above, applied to the extended map reply.
            if (cmd.Cinr == null)
            {
                return;
            }
            cinr = new float[cmd.Cinr.Length];
            for (int i = 0; i < cmd.Cinr.Length; i++)
            {
                cinr[i] = cmd.GetCinr(i);
            }
        }

        /// <summary>回線推定回答設定の実行</summary>
        /// <param name="from_success">送信元ノードのCINR取得結果のステータス(true成功)</param>
        /// <param name="from_cinr">送信元ノードのCINR取得結果</param>
        /// <param name="from_phy_rate">送信元ノードの物理レート取得結果</param>
        /// <param name="from_agc">送信元ノードのAGCの取得結果</param>
        /// <param name="dst_success">送信先ノードのCINR取得結果のステータス(true成功)</param>
        /// <param name="dst_cinr">送信先ノードのCINR取得結果</param>
        /// <param name="dst_phy_rate">送信先ノードの物理レート取得結果</param>
        /// <param name="dst_agc">送信先ノードのAGCの取得結果</param>
        /// <param name="repeat">繰り返すか しない場合:false</param>
        /// <param name="call_back">結果報告のコールバック関数</param>
        protected void AnsChEst(bool from_success, float[] from_cinr, int from_phy_rate, int from_agc,
                bool dst_success, float[] dst_cinr, int dst_phy_rate, int dst_agc, bool repeat, AbstractEventArgs.DelegateCallback call_back)
        {
            AnsChEstEvent eve = new AnsChEstEvent();
            eve.FromSuccess = from_success;
            eve.FromCINR = from_cinr;
            eve.FromPhyRate = from_phy_rate;
            eve.FromAGC = from_agc;
            eve.DstSuccess = dst_success;
            eve.DstCINR = dst_cinr;
            eve.DstPhyRate = dst_phy_rate;
            eve.DstAGC = dst_agc;
            eve.Repeat = repeat;
            eve.CallBack = call_back;
            // The callback runs synchronously on the calling thread, which during Run is the
            // worker thread. A new event object is built for each answer.
            eve.CallBack.Invoke(eve);
        }

        /// <summary>AGC情報取得処理を行う</summary>
        /// <param name="term">PLC端末</param>
        /// <param name="baseMac">基準とする端末のMACアドレス</param>
        protected int GetAgcinfo(HDPLCMngPLCTerminal term, string baseMac)
        {
            //現在のarpを保存
            string arpMac = ObjRunner.GetBaseMac();

            // The ARP target is switched to baseMac only for the AGC command. It is restored right
            // after sending and before the reply is unpacked, so later commands use the previous
            // base MAC again.
            ObjRunner.SetARP(baseMac);
            ObjRunner.SetSendParam(term.Mac);
            //ビルド情報の設定
            ObjRunner.SetBuildInfo(term.GetBuildInfo());


            //AGC情報の取得
            HDPLCCmdGetAgcinfo cmd_get_agc = ObjRunner.RunGetAgcinfo();
            //arpを戻す
            ObjRunner.SetARP(arpMac);

            ObjRunner.UnpackReadData(cmd_get_agc, 0);
            if (cmd_get_agc.IsValid() == false)
            {
                // An invalid reply is reported as INVALID_AGCVALUE, which equals int.MaxValue,
                // instead of failing the caller.
                return INVALID_AGCVALUE;
            }
            return cmd_get_agc.GetAGC();
        }
    }
}
