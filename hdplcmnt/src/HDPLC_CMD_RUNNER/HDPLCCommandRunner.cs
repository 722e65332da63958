/*
 * Binds a send target and build information to the inherited access layer, so each Run* method
 * only has to build one command and hand it to Send. The caller first sets the target with
 * SetSendParam (one MAC, "" for the directly connected terminal, or a MAC list) and, for remote
 * Ether sends, the relay terminal with SetARP. Send picks the send type and sends once to every
 * listed MAC over Ether, or one by one over serial. It leaves per-MAC codes and replies in ErrNum
 * and ReadBufferArray, and UnpackReadData(cmd, i) reads MAC i from those arrays until the next
 * send clears them.
 */
using System.Collections.Generic;
using hdplcmnt;
using HDPLC_ACCESS;
using HDPLC_CMD;

namespace HDPLC_CMD_RUNNER
{
    /// <summary>
    /// HD-PLCコマンド実行クラス
    /// 送信先(MACまたはMACリスト)とビルド情報を保持し、Run*でコマンドを生成・送信して返す。
    /// 送信先がMACリストの場合は1回の並列送信で全MACへ送り、各MACの応答はUnpackReadData(cmd, i)で読む。
    /// 全ワーカーで1つのインスタンスを共有する。
    /// </summary>
    public class HDPLCCommandRunner : HDPLCAccess
    {
        /// <summary>
        /// 送信先MAC(""は直接接続している端末)
        /// </summary>
        protected string Mac = "";

        /// <summary>
        /// 送信先MACリスト(nullなら単一送信)。呼び出し元のリストをそのまま保持する
        /// </summary>
        protected List<string> MacList = null;

        /// <summary>
        /// 直接接続している端末のMAC(RequestGetConnectedMacで取得)
        /// </summary>
        protected string LocalMac = "";

        /// <summary>
        /// リモート送信の中継端末のMAC(PLC IPのARPの向け先)
        /// </summary>
        protected string BaseMac = "";

        /// <summary>
        /// 最後の送信がMAC単位でなく全体で失敗したときtrue(LastSendResultが全MACの結果)
        /// </summary>
        protected bool LastSendFailed = false;
        /// <summary>
        /// Holds the code returned by the last base send, or the command's own SendResult when the
        /// firmware check stopped the send; while LastSendFailed is true, UnpackReadData hands this
        /// one code to every index.
        /// </summary>
        protected int LastSendResult = SUCCESS;

        /// <summary>
        /// コマンド生成に使うビルド情報
        /// </summary>
        public BuildInfo Build { get; protected set; }

        /// <summary>
        /// 送信モード(シリアル/イーサ)
        /// </summary>
        public SendMode _SendMode { get; protected set; }

        /// <summary>
        /// 送信タイプ(並列/リモート/シーケンシャル)
        /// </summary>
        public SendType _SendType { get; protected set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCCommandRunner()
        {
            // Until NotifySendMode is called, sends go out over Ether in parallel mode.
            Build = new BuildInfo();
            _SendMode = SendMode.SendMode_Ether;
            _SendType = SendType.SendType_Para;
        }

        /// <summary>
        /// 送信モード、送信タイプを設定する
        /// </summary>
        public void NotifySendMode(SendMode send_mode, SendType send_type)
        {
            // Takes effect from the next Send; SingleSendType reads both values, so the Sequential
            // type only has an effect together with Ether.
            _SendMode = send_mode;
            _SendType = send_type;
        }

        /// <summary>
        /// 送信先を1台に設定する(""は直接接続している端末)
        /// </summary>
        public void SetSendParam(string mac)
        {
            Mac = mac;
            // Clearing the list is what switches CmdMac and Send back to single-target mode.
            MacList = null;
        }

        /// <summary>
        /// 送信先をMACリストに設定する(並列送信)
        /// </summary>
        public void SetSendParam(List<string> mac_list)
        {
            // Mac is left as it was, so passing null here returns to single-target mode with the
            // previous Mac.
            MacList = mac_list;
        }

        /// <summary>
        /// ビルド情報を設定する(nullはデフォルトのビルド情報)
        /// </summary>
        public void SetBuildInfo(BuildInfo build)
        {
            Build = (build != null) ? build : new BuildInfo();
        }

        /// <summary>
        /// 中継端末を設定し、PLC IPのARPを向ける(イーサ時のみ。""はARPを削除)
        /// </summary>
        public bool SetARP(string mac)
        {
            // BaseMac is stored before the mode check, so in serial mode it still changes, even
            // though false is returned and no ARP entry is touched.
            BaseMac = mac;
            if (_SendMode != SendMode.SendMode_Ether)
            {
                return false;
            }
            if (mac == "")
            {
                // An empty MAC removes the entry for the remote PLC IP instead of pointing it at a
                // terminal.
                return ClearEtherARP(GetEtherRemoteIP());
            }
            return SetEtherARP(GetEtherRemoteIP(), mac);
        }

        /// <summary>
        /// 中継端末を設定する
        /// </summary>
        public void SetBaseMac(string mac)
        {
            // The bool result of SetARP is dropped, so a caller of this method cannot tell whether
            // the ARP change worked.
            SetARP(mac);
        }

        /// <summary>
        /// 中継端末のMACを取得する
        /// </summary>
        public string GetBaseMac()
        {
            return BaseMac;
        }

        /// <summary>
        /// 直接接続している端末(自分のMAC)を中継端末にする
        /// </summary>
        public void SetLocalMacToBaseMac()
        {
            // LocalMac stays "" until RequestGetConnectedMac gets a valid reply, so calling this
            // earlier clears the ARP entry in Ether mode.
            SetARP(LocalMac);
        }

        /// <summary>
        /// ローカルのみの送信手法を使っているか
        /// </summary>
        public bool IsSendDataVerLocal()
        {
            return SendDataVar == SendDataLocalOnly;
        }

        /// <summary>
        /// 直接接続している端末にステータスを要求する。以後の送信先も直接接続している端末になる
        /// </summary>
        public HDPLCCmdGetStatus RequestGetConnectedMac()
        {
            // Resetting the target first sends this GET_STATUS to the directly connected terminal,
            // and every later Run* also targets it until SetSendParam is called again.
            SetSendParam("");
            HDPLCCmdGetStatus cmd = Send(new HDPLCCmdGetStatus("", Build));
            if (cmd.IsValid())
            {
                // BaseMac is assigned directly rather than through SetARP, so no ARP entry is
                // changed here; an invalid reply leaves both LocalMac and BaseMac as they were.
                LocalMac = cmd.SelfMacAddr;
                BaseMac = LocalMac;
            }
            return cmd;
        }

        /// <summary>
        /// 最後の送信のi番目のMACの応答をコマンドに読み込む。該当する応答がなければ送信時の結果のまま
        /// </summary>
        public void UnpackReadData(AbstractHDPLCCmd cmd, int idx)
        {
            // The checks run in a fixed order. A whole-send failure wins over everything. A
            // missing or too-short result set leaves cmd untouched. Next comes the MAC's own error
            // code, and only a MAC that succeeded has its bytes parsed.
            if (LastSendFailed)
            {
                cmd.SendResult = LastSendResult;
                return;
            }
            // Example: after a send to 3 MACs, idx 3 is out of range, so the command keeps
            // whatever SendResult it already had.
            if (ErrNum == null || ReadBufferArray == null || idx >= ErrNum.Length || idx >= ReadBufferArray.Count)
            {
                return;
            }
            if (ErrNum[idx] != SUCCESS)
            {
                cmd.SendResult = ErrNum[idx];
                return;
            }
            // A parse failure is reported as ERR_RECEIVE_DATA even though the exchange with this
            // MAC itself returned SUCCESS.
            cmd.SendResult = cmd.UnpackReadData(ReadBufferArray[idx]) ? SUCCESS : ERR_RECEIVE_DATA;
        }

        /// <summary>
        /// コマンド生成時の送信先MAC(リスト送信時は中継端末)
        /// </summary>
        protected string CmdMac
        {
            // In list mode the command is built with the relay terminal's MAC; the real
            // destinations come from MacList at send time, and the serial path overwrites cmd.Mac
            // for each entry.
            get { return (MacList == null) ? Mac : BaseMac; }
        }

        /// <summary>
        /// 単一送信の送信タイプ(""は直接接続している端末へのローカル送信)
        /// </summary>
        public SendType SingleSendType(string mac)
        {
            // "" always means the directly connected terminal, whatever the mode or type.
            if (mac == "")
            {
                return SendType.SendType_Local;
            }
            // Sequential is chosen only for Ether. Example: serial with Sequential and "A" gives
            // Remote, and Ether with Para and "A" also gives Remote.
            if (_SendMode == SendMode.SendMode_Ether && _SendType == SendType.SendType_Sequential)
            {
                return SendType.SendType_Sequential;
            }
            return SendType.SendType_Remote;
        }

        /// <summary>
        /// コマンドを送信する。送信前に前回の応答を破棄し、全MAC共通の失敗かを記録する
        /// </summary>
        public override int _SendCommand(AbstractHDPLCCmd cmd, List<string> mac_list)
        {
            // Clearing first keeps UnpackReadData from reading the previous send's replies if the
            // base send fails before it fills these arrays.
            ReadBufferArray = null;
            ErrNum = null;
            // If the base returns an error and ErrNum[0] holds that same code, the error is
            // treated as the first MAC's own result, and the per-index codes stay readable. If
            // ErrNum is null or its first entry differs, LastSendFailed is set and every index
            // reports this one code. SUCCESS and ERR_RECEIVE_DATA never set the flag.
            LastSendResult = base._SendCommand(cmd, mac_list);
            // MACごとのエラーでも受信データ異常でもない失敗(送信前の中止、通信全体の失敗)は全MAC共通の結果
            LastSendFailed = LastSendResult != SUCCESS && LastSendResult != ERR_RECEIVE_DATA
                && (ErrNum == null || ErrNum[0] != LastSendResult);
            return LastSendResult;
        }

        /// <summary>
        /// コマンドを送信先(1台またはMACリスト)へ送信する。ファームが対応しないコマンドは送信しない
        /// 送信後、コマンドには先頭MACの応答が読み込まれている
        /// </summary>
        protected T Send<T>(T cmd) where T : AbstractHDPLCCmd
        {
            cmd.SendMode = _SendMode;
            // A command the firmware check rejects is not sent. Clearing the arrays and setting
            // LastSendFailed makes every later UnpackReadData(cmd, i) return this command's
            // SendResult instead of stale data.
            if (!cmd.IsValidFirmVersion())
            {
                ReadBufferArray = null;
                ErrNum = null;
                LastSendFailed = true;
                LastSendResult = cmd.SendResult;
                return cmd;
            }
            if (MacList != null && _SendMode != SendMode.SendMode_Ether)
            {
                // シリアルは並列送信できないため、1台ずつ送信して応答をMACリスト順に並べる
                List<byte[]> read_buf = new List<byte[]>();
                // One code per MAC, indexed in the same way as MacList.
                int[] err_num = new int[MacList.Count];
                for (int i = 0; i < MacList.Count; i++)
                {
                    // The same command object is reused for every MAC, so after the loop cmd.Mac
                    // holds the last MAC in the list.
                    cmd.Mac = MacList[i];
                    cmd.SendType = SingleSendType(cmd.Mac);
                    // Each _SendCommand call clears ReadBufferArray, so the reply must be copied
                    // right after the call; a whole-send failure for one MAC becomes that MAC's
                    // code in err_num.
                    err_num[i] = _SendCommand(cmd, null);
                    // An empty array keeps read_buf aligned with MacList when no reply came back.
                    // Example: MacList {"A","B"} with no reply from A gives read_buf {[], replyB}
                    // and err_num {codeA, SUCCESS}.
                    read_buf.Add((ReadBufferArray != null) ? ReadBufferArray[0] : new byte[0]);
                }
                ReadBufferArray = read_buf;
                ErrNum = err_num;
                // The last loop iteration may have set this flag, so it is reset; failures on this
                // path are per MAC and are kept in ErrNum.
                LastSendFailed = false;
                // Loads the first MAC's result into the command that is returned; the other MACs
                // are read later with UnpackReadData(cmd, i).
                UnpackReadData(cmd, 0);
                return cmd;
            }
            // A list goes out as one parallel send; a single target takes its type from
            // SingleSendType, where "" means local.
            cmd.SendType = (MacList != null) ? SendType.SendType_Para : SingleSendType(cmd.Mac);
            // The return value is dropped here; the same code remains available through
            // LastSendResult and the per-MAC arrays.
            _SendCommand(cmd, MacList);
            return cmd;
        }

        /// <summary>
        /// Every Run* builds its command from CmdMac and Build at call time, so SetSendParam,
        /// SetARP and SetBuildInfo must come first. The object returned is the one that was sent,
        /// and in list mode each MAC's result is read with UnpackReadData(cmd, i).
        /// </summary>
        public HDPLCCmdClrExttuneInfo RunClearExttuneInfo()
        {
            return Send(new HDPLCCmdClrExttuneInfo(CmdMac, Build));
        }

        public HDPLCCmdClrCONAPPParam RunClrCONAPPParam()
        {
            return Send(new HDPLCCmdClrCONAPPParam(CmdMac, Build));
        }

        public HDPLCCmdClrMHPAuthParam RunClrMHPAuthParam()
        {
            return Send(new HDPLCCmdClrMHPAuthParam(CmdMac, Build));
        }

        public HDPLCCmdClrMHPParam RunClrMHPParam()
        {
            return Send(new HDPLCCmdClrMHPParam(CmdMac, Build));
        }

        public HDPLCCmdClrEthStatics RunClrtEthStatics()
        {
            return Send(new HDPLCCmdClrEthStatics(CmdMac, Build));
        }

        public HDPLCCmdComVsTypeTonemapGenerate RunComVsTypeTonemapGenerate(int req_wait_time, int req_start_num, int req_type)
        {
            return Send(new HDPLCCmdComVsTypeTonemapGenerate(CmdMac, Build, req_wait_time, req_start_num, req_type));
        }

        public HDPLCCmdDelFlashQosPolicy RunDelFlashQosPolicy(int policyID)
        {
            return Send(new HDPLCCmdDelFlashQosPolicy(CmdMac, Build, policyID));
        }

        public HDPLCCmdDelFlashTermInfo RunDelFlashTermInfo(string del_hash_mac, uint hash)
        {
            return Send(new HDPLCCmdDelFlashTermInfo(CmdMac, Build, del_hash_mac, hash));
        }

        public HDPLCCmdGetAgcinfo RunGetAgcinfo()
        {
            return Send(new HDPLCCmdGetAgcinfo(CmdMac, Build));
        }

        public HDPLCCmdGetCEPHYRate RunGetCEPHYRate(string plc_mac_address)
        {
            return Send(new HDPLCCmdGetCEPHYRate(CmdMac, Build, plc_mac_address));
        }

        public HDPLCCmdGetCONAPPParam RunGetCONAPPParam()
        {
            return Send(new HDPLCCmdGetCONAPPParam(CmdMac, Build));
        }

        public HDPLCCmdGetCONAPPRecordParam RunGetCONAPPRecordParam(int start_entry)
        {
            return Send(new HDPLCCmdGetCONAPPRecordParam(CmdMac, Build, start_entry));
        }

        public HDPLCCmdGetCinrmap2to28 RunGetCinrmap2to28()
        {
            return Send(new HDPLCCmdGetCinrmap2to28(CmdMac, Build));
        }

        public HDPLCCmdGetCinrmapExt RunGetCinrmapExt(string targetMac)
        {
            return Send(new HDPLCCmdGetCinrmapExt(CmdMac, Build, targetMac));
        }

        public HDPLCCmdGetDebugLog RunGetDebugLog(int log_mode)
        {
            return Send(new HDPLCCmdGetDebugLog(CmdMac, Build, log_mode));
        }

        public HDPLCCmdGetEthStatics RunGetEthStatics()
        {
            return Send(new HDPLCCmdGetEthStatics(CmdMac, Build));
        }

        public HDPLCCmdGetFlashAfc RunGetFlashAfc()
        {
            return Send(new HDPLCCmdGetFlashAfc(CmdMac, Build));
        }

        public HDPLCCmdGetFlashIndividualKey RunGetFlashIndividualKey()
        {
            return Send(new HDPLCCmdGetFlashIndividualKey(CmdMac, Build));
        }

        public HDPLCCmdGetFlashMacFilter RunGetFlashMacFilter()
        {
            return Send(new HDPLCCmdGetFlashMacFilter(CmdMac, Build));
        }

        public HDPLCCmdGetFlashMasterID RunGetFlashMasterID()
        {
            return Send(new HDPLCCmdGetFlashMasterID(CmdMac, Build));
        }

        public HDPLCCmdGetFlashPowermap2to28 RunGetFlashPowermap2to28(int index)
        {
            return Send(new HDPLCCmdGetFlashPowermap2to28(CmdMac, Build, index));
        }

        public HDPLCCmdGetFlashQosPolicyExt RunGetFlashQosPolicyExt(int policyID)
        {
            return Send(new HDPLCCmdGetFlashQosPolicyExt(CmdMac, Build, policyID));
        }

        public HDPLCCmdGetFlashQosPolicyNum RunGetFlashQosPolicyNum()
        {
            return Send(new HDPLCCmdGetFlashQosPolicyNum(CmdMac, Build));
        }

        public HDPLCCmdGetFlashTermMACAddr RunGetFlashTermMACAddr()
        {
            return Send(new HDPLCCmdGetFlashTermMACAddr(CmdMac, Build));
        }

        public HDPLCCmdGetIPstackInfoIPv6 RunGetIPstackInfoIPv6()
        {
            return Send(new HDPLCCmdGetIPstackInfoIPv6(CmdMac, Build));
        }

        /// <summary>
        /// GET_IMGVERSIONを送信する(送信先は1台でもMACリストでもよい)
        /// </summary>
        public HDPLCCmdGetImgversion RunGetImgversionPara()
        {
            // This uses the same Send path as the other Run* methods; whether the command goes out
            // in parallel depends only on the target set by SetSendParam.
            return Send(new HDPLCCmdGetImgversion(CmdMac, Build));
        }

        public HDPLCCmdGetMHPLog RunGetMHPLog(int start_entry)
        {
            return Send(new HDPLCCmdGetMHPLog(CmdMac, Build, start_entry));
        }

        public HDPLCCmdGetMacFilterIllegalList RunGetMacFilterIllegalList()
        {
            return Send(new HDPLCCmdGetMacFilterIllegalList(CmdMac, Build));
        }

        public HDPLCCmdGetNetworkLog RunGetNetworkLog(int index, int area)
        {
            return Send(new HDPLCCmdGetNetworkLog(CmdMac, Build, index, area));
        }

        public HDPLCCmdGetPowerctrlinfo2to28 RunGetPowerctrlinfo2to28()
        {
            return Send(new HDPLCCmdGetPowerctrlinfo2to28(CmdMac, Build));
        }

        public HDPLCCmdGetRouteInfo RunGetRouteInfo(int com_type, int start_entry)
        {
            return Send(new HDPLCCmdGetRouteInfo(CmdMac, Build, com_type, start_entry));
        }

        public HDPLCCmdInitialDefault RunInitialDefault()
        {
            return Send(new HDPLCCmdInitialDefault(CmdMac, Build));
        }

        public HDPLCCmdInitialDefaultExt RunInitialDefaultExt(bool reboot_Flg, uint init_areaInfo)
        {
            return Send(new HDPLCCmdInitialDefaultExt(CmdMac, Build, reboot_Flg, init_areaInfo));
        }

        public HDPLCCmdInitialDefaultWithReset RunInitialDefaultWithReset(HDPLCCmdInitialDefaultWithReset.INITALMODE initmode)
        {
            return Send(new HDPLCCmdInitialDefaultWithReset(CmdMac, Build, initmode));
        }

        public HDPLCCmdReadMem RunReadMem(int addr)
        {
            return Send(new HDPLCCmdReadMem(CmdMac, Build, addr));
        }

        /// <summary>
        /// In list mode this single command object goes to every MAC in the list, in parallel over
        /// Ether or one after another over serial.
        /// </summary>
        public HDPLCCmdResetSys RunResetSys()
        {
            return Send(new HDPLCCmdResetSys(CmdMac, Build));
        }

        public HDPLCCmdSetCEPInfo RunSetCEPInfo(int ce_func_set, int variant_interval_set, int werr_func_set, int ce_flg_werr, decimal adjust_thresh, int ce_interval,
                                                int tm_aging_time, int ce_retry_trigger, int fcinr_retry_trigger)
        {
            return Send(new HDPLCCmdSetCEPInfo(CmdMac, Build, ce_func_set, variant_interval_set, werr_func_set, ce_flg_werr, adjust_thresh, ce_interval,
                                               tm_aging_time, ce_retry_trigger, fcinr_retry_trigger));
        }

        public HDPLCCmdSetCEPThreshInfo RunSetCEPThreshInfo(int[,] thresh)
        {
            return Send(new HDPLCCmdSetCEPThreshInfo(CmdMac, Build, thresh));
        }

        /// <summary>
        /// plc_mac_addr defaults to "" and is passed to the command constructor as given.
        /// </summary>
        public HDPLCCmdSetCONAPPParam RunSetCONAPPParam(int node_type, int limit_func, string plc_mac_addr = "")
        {
            return Send(new HDPLCCmdSetCONAPPParam(CmdMac, Build, node_type, limit_func, plc_mac_addr));
        }

        public HDPLCCmdSetCONAPPRecordParam RunSetCONAPPRecordParam(int flag, int start_entry, CONAPPParam param)
        {
            return Send(new HDPLCCmdSetCONAPPRecordParam(CmdMac, Build, flag, start_entry, param));
        }

        public HDPLCCmdSetDEPInfo RunSetDEPInfo(int ctrl_retry, int data_retry, int dof_retry, ulong ctrl_lifetime, ulong data_lifetime, ulong data_keeptime)
        {
            return Send(new HDPLCCmdSetDEPInfo(CmdMac, Build, ctrl_retry, data_retry, dof_retry, ctrl_lifetime, data_lifetime, data_keeptime));
        }

        public HDPLCCmdSetFlashAfc RunSetFlashAfc(int macfiltering, List<string> maclist)
        {
            return Send(new HDPLCCmdSetFlashAfc(CmdMac, Build, macfiltering, maclist));
        }

        /// <summary>
        /// 加入管理方式(1:API、2:AFC)をAFC機能設定(SET_FLASH_AFCFUNC、1:OFF、2:ON)で書き込む
        /// KPA機能設定(SET_FLASH_KPAFUNC)はVCIDが未定義のため送れない
        /// </summary>
        public HDPLCCmdSetFlashAfcfunc RunSetFlashAfcKpafuncBySysCmd(int registType)
        {
            // registType is passed unchanged to HDPLCCmdSetFlashAfcfunc, and only that one command
            // is sent.
            return Send(new HDPLCCmdSetFlashAfcfunc(CmdMac, Build, registType));
        }

        public HDPLCCmdSetFlashBccon RunSetFlashBccon(int bcconFlag, int bcconMaxNum, int bcPriority, uint bcconWaitLimit, uint bcconFLWaitLimit, uint bcconENQWaitLimit)
        {
            return Send(new HDPLCCmdSetFlashBccon(CmdMac, Build, bcconFlag, bcconMaxNum, bcPriority, bcconWaitLimit, bcconFLWaitLimit, bcconENQWaitLimit));
        }

        public HDPLCCmdSetFlashCycResetFunc RunSetFlashCycResetFunc(int cyc_reset_func, int health_time)
        {
            return Send(new HDPLCCmdSetFlashCycResetFunc(CmdMac, Build, cyc_reset_func, health_time));
        }

        public HDPLCCmdSetFlashCycResetFuncExt RunSetFlashCycResetFuncExt(int cyc_reset_func, int health_time)
        {
            return Send(new HDPLCCmdSetFlashCycResetFuncExt(CmdMac, Build, cyc_reset_func, health_time));
        }

        public HDPLCCmdSetFlashGroupID RunSetFlashGroupID(int group_id)
        {
            return Send(new HDPLCCmdSetFlashGroupID(CmdMac, Build, group_id));
        }

        /// <summary>
        /// The caller's key array is handed to the constructor as is; this method does not check
        /// its length.
        /// </summary>
        public HDPLCCmdSetFlashIndividualKey RunSetFlashIndividualKey(byte[] key)
        {
            return Send(new HDPLCCmdSetFlashIndividualKey(CmdMac, Build, key));
        }

        public HDPLCCmdSetFlashMacFilter RunSetFlashMacFilter(int macfiltermode, List<string> macfilteraddrlist)
        {
            return Send(new HDPLCCmdSetFlashMacFilter(CmdMac, Build, macfiltermode, macfilteraddrlist));
        }

        public HDPLCCmdSetFlashMasterID RunSetFlashMasterID(string set_master_mac)
        {
            return Send(new HDPLCCmdSetFlashMasterID(CmdMac, Build, set_master_mac));
        }

        public HDPLCCmdSetFlashNetLogFunc RunSetFlashNetLogFunc(int net_log_func)
        {
            return Send(new HDPLCCmdSetFlashNetLogFunc(CmdMac, Build, net_log_func));
        }

        public HDPLCCmdSetFlashParamIP RunSetFlashParamIP(string ip_addr, string ip_mask)
        {
            return Send(new HDPLCCmdSetFlashParamIP(CmdMac, Build, ip_addr, ip_mask));
        }

        /// <summary>
        /// IPv4設定をSET_IPSTACK_INFOで書き込む
        /// </summary>
        public HDPLCCmdSetIPstackInfoIPv4 RunSetFlashParamIPv4(int enableipv4_DHCP, string ipv4_IPAddress, string ipv4_SubNetMask, string ipv4_DefaultGW, string ipv4_PrimaryDNS, string ipv4_SecondaryDNS)
        {
            return Send(new HDPLCCmdSetIPstackInfoIPv4(CmdMac, Build, enableipv4_DHCP, ipv4_IPAddress, ipv4_SubNetMask, ipv4_DefaultGW, ipv4_PrimaryDNS, ipv4_SecondaryDNS));
        }

        public HDPLCCmdSetFlashParamIPv6 RunSetFlashParamIPv6(int[] ipv6_addr)
        {
            return Send(new HDPLCCmdSetFlashParamIPv6(CmdMac, Build, ipv6_addr));
        }

        public HDPLCCmdSetFlashParamName RunSetFlashParamName(string term_name)
        {
            return Send(new HDPLCCmdSetFlashParamName(CmdMac, Build, term_name));
        }

        public HDPLCCmdSetFlashPowermap2to28 RunSetFlashPowermap2to28(int index, int level, byte[] power_table, byte[] password)
        {
            return Send(new HDPLCCmdSetFlashPowermap2to28(CmdMac, Build, index, level, power_table, password));
        }

        public HDPLCCmdSetFlashQosPolicyExt RunSetFlashQosPolicyExt(int policyID, QosRule qos)
        {
            return Send(new HDPLCCmdSetFlashQosPolicyExt(CmdMac, Build, policyID, qos));
        }

        public HDPLCCmdSetFlashSerLEDFunc RunSetFlashSerLEDFunc(int ser_led_func)
        {
            return Send(new HDPLCCmdSetFlashSerLEDFunc(CmdMac, Build, ser_led_func));
        }

        public HDPLCCmdSetFlashSerialAddrAnalysis RunSetFlashSerialAddrAnalysis(int addr_analysis, int src_addr_offset, int src_addr_len, int dst_addr_offset)
        {
            return Send(new HDPLCCmdSetFlashSerialAddrAnalysis(CmdMac, Build, addr_analysis, src_addr_offset, src_addr_len, dst_addr_offset));
        }

        public HDPLCCmdSetFlashSerialIF RunSetFlashSerialIF(int baudrate, int parity, int stop_bit, int data_bit)
        {
            return Send(new HDPLCCmdSetFlashSerialIF(CmdMac, Build, baudrate, parity, stop_bit, data_bit));
        }

        public HDPLCCmdSetFlashSerialProtocol RunSetFlashSerialProtocol(int protocol, int is_master, int silent_timeout, int silent_timeout_unit, int terminal_offset,
                                                                        int start_delimiter_len, int end_delimiter_len, int rs485priority, byte[] start_delimiter,
                                                                        byte[] end_delimiter, string post_mac_addr, string eth_mac_addr)
        {
            return Send(new HDPLCCmdSetFlashSerialProtocol(CmdMac, Build, protocol, is_master, silent_timeout, silent_timeout_unit, terminal_offset,
                                                           start_delimiter_len, end_delimiter_len, rs485priority, start_delimiter,
                                                           end_delimiter, post_mac_addr, eth_mac_addr));
        }

        public HDPLCCmdSetFlashSpeedtestThreshold RunSetFlashSpeedtestThreshold(int[] thrshold_lv)
        {
            return Send(new HDPLCCmdSetFlashSpeedtestThreshold(CmdMac, Build, thrshold_lv));
        }

        public HDPLCCmdSetFlashStarTopology RunSetFlashStarTopology(int star_topology)
        {
            return Send(new HDPLCCmdSetFlashStarTopology(CmdMac, Build, star_topology));
        }

        public HDPLCCmdSetFlashTermInfo RunSetFlashTermInfo(string set_key_mac, byte[] key)
        {
            return Send(new HDPLCCmdSetFlashTermInfo(CmdMac, Build, set_key_mac, key));
        }

        public HDPLCCmdSetFlashVLanInfo RunSetFlashVLanInfo(int vlanenabled, int portmode, int[] priotorycodepoint, int[] vlanid, int nativevlanid)
        {
            return Send(new HDPLCCmdSetFlashVLanInfo(CmdMac, Build, vlanenabled, portmode, priotorycodepoint, vlanid, nativevlanid));
        }

        public HDPLCCmdSetMHPAuthParam RunSetMHPAuthParam(int parafixWaitTimeRatio, int pararandomWaitTimeRatio, int pararetryWaitTimeRatio, int parawaitTimeSlotWidth, int paraauthTimeout)
        {
            return Send(new HDPLCCmdSetMHPAuthParam(CmdMac, Build, parafixWaitTimeRatio, pararandomWaitTimeRatio, pararetryWaitTimeRatio, parawaitTimeSlotWidth, paraauthTimeout));
        }

        /// <summary>
        /// The whole parameter object goes into one command; what is written is decided by the
        /// command class, not here.
        /// </summary>
        public HDPLCCmdSetMHPParam RunSetMHPParam(MHPParamCMSR param)
        {
            return Send(new HDPLCCmdSetMHPParam(CmdMac, Build, param));
        }

        public HDPLCCmdSetWOFDMMode RunSetWOFDMMode(int QuatroAfeClk, int QuatroDivNum, int QuatroChNum, int QuatroLongRangeMode, int QuatroPlcClkSel)
        {
            return Send(new HDPLCCmdSetWOFDMMode(CmdMac, Build, QuatroAfeClk, QuatroDivNum, QuatroChNum, QuatroLongRangeMode, QuatroPlcClkSel));
        }

        public HDPLCCmdStartChannelestimate RunStartChannelestimate(string plc_mac_addr)
        {
            return Send(new HDPLCCmdStartChannelestimate(CmdMac, Build, plc_mac_addr));
        }

        public HDPLCCmdStartEasySetup RunStartEasySetup()
        {
            return Send(new HDPLCCmdStartEasySetup(CmdMac, Build));
        }

        public HDPLCCmdStartLEDTest RunStartLEDTest(int timing_period)
        {
            return Send(new HDPLCCmdStartLEDTest(CmdMac, Build, timing_period));
        }

        public HDPLCCmdStartPowerctrlmode2to28 RunStartPowerctrlmode2to28(int level, byte[] power_table, byte[] password)
        {
            return Send(new HDPLCCmdStartPowerctrlmode2to28(CmdMac, Build, level, power_table, password));
        }

        public HDPLCCmdStopPowerctrlmode RunStopPowerctrlmode()
        {
            return Send(new HDPLCCmdStopPowerctrlmode(CmdMac, Build));
        }

        /// <summary>
        /// システムコマンドを送信する(extend_timeout:送受信時間拡張倍率)
        /// </summary>
        public HDPLCCmdSysCmd RunSysCmd(string text, int extend_timeout)
        {
            // ExtendTimeout is set before Send, so the extended time is already on the command
            // when it goes out.
            HDPLCCmdSysCmd cmd = new HDPLCCmdSysCmd(CmdMac, Build, text);
            cmd.ExtendTimeout = extend_timeout;
            return Send(cmd);
        }

        public HDPLCCmdUpdateBootloader RunUpdateBootloader(byte[] data)
        {
            return Send(new HDPLCCmdUpdateBootloader(CmdMac, Build, data));
        }

        public HDPLCCmdUpdateBootloaderSignature RunUpdateBootloaderSignature(byte[] data)
        {
            return Send(new HDPLCCmdUpdateBootloaderSignature(CmdMac, Build, data));
        }

        /// <summary>
        /// ファームウェアを更新する(extend_timeout:送受信時間拡張倍率)
        /// </summary>
        public HDPLCCmdUpdateFirmware RunUpdateFirmware(byte[] data, int extend_timeout)
        {
            // ExtendTimeout is set before Send for the same reason as in RunSysCmd; the data array
            // is passed as given.
            HDPLCCmdUpdateFirmware cmd = new HDPLCCmdUpdateFirmware(CmdMac, Build, data);
            cmd.ExtendTimeout = extend_timeout;
            return Send(cmd);
        }

        public HDPLCCmdUpdateFirmwareExt RunUpdateFirmwareExt(byte[] data)
        {
            // Unlike RunUpdateFirmware, no ExtendTimeout is set here, so the command keeps
            // whatever value its constructor gives it.
            return Send(new HDPLCCmdUpdateFirmwareExt(CmdMac, Build, data));
        }

        public HDPLCCmdUpdateFirmwareSignature RunUpdateFirmwareSignature(byte[] data)
        {
            return Send(new HDPLCCmdUpdateFirmwareSignature(CmdMac, Build, data));
        }

        public HDPLCCmdUpdateFirmwareTh RunUpdateFirmwareTh(byte[] data)
        {
            // In list mode every MAC receives the same data array.
            return Send(new HDPLCCmdUpdateFirmwareTh(CmdMac, Build, data));
        }
    }
}
