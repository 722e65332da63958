/*
 * Holds one PLC terminal's database record, inherited from the SQLite data item, together with the
 * state used while querying the device. Two request states, one for the local route and one for
 * the remote route, track whether each route's last request is unrequested, succeeded or failed.
 * UpdateFlags is a bit mask of the information still to be fetched. The SetObj overloads take a
 * parsed command response, reject it when IsValid is false, and otherwise copy or convert its
 * values into the inherited fields. The firmware helpers read ActiveFirmVer and the build fields,
 * so they give meaningful answers only after the version and build-info responses have been
 * applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLITE_ACCESS;
using hdplcmnt;

namespace HDPLC_MANAGER
{
    /*
     * PLC端末保存･管理クラス
     * 
     */
    public class HDPLCMngPLCTerminal : SQLiteDataItemPLCTerminal
    {
        /// <summary>
        /// Flg Local Send
        /// </summary>
        public static int IS_LOCAL = 0;

        /// <summary>
        /// Flg Remote Send
        /// </summary>
        public static int IS_REMOTE = 1;

        /// <summary>
        /// Get Flag
        /// </summary>
        public enum UpdateGet
        {
            /// <summary>
            /// Each GET_ member is a single distinct bit, so several can be combined with | and
            /// tested with &amp;. NONE, GET_NONE and UPDATEGET_NO are all zero. The highest bit
            /// used is 0x40000000; a literal of 0x80000000 does not fit the enum's int type.
            /// </summary>
            NONE                                = 0x00000000,
            GET_NONE                            = NONE,
            UPDATEGET_NO                        = NONE,
            GET_IMGVERSION                      = 0x00000001,
            GET_BUILD_INFO                      = 0x00000002,
            GET_STATUS                          = 0x00000004,
            GET_REPEATER_MODE                   = 0x00000008,

            GET_FLASH_SERIALIF                  = 0x00000010,
            GET_FLASH_SERIAL_ADDR_ANALYSIS      = 0x00000020,
            GET_FLASH_SERIAL_PROTOCOL           = 0x00000040,
            GET_FLASH_GROUP_ID                  = 0x00000080,

            GET_FLASH_SPEEDTEST_THRESHOLD       = 0x00000100,
            GET_FLASH_AFCFUNC                   = 0x00000200,
            GET_FLASH_STARTOPOLOGY              = 0x00000400,
            GET_FLASH_CYCRESETFUNC              = 0x00000800,

            GET_FLASH_NETLOGFUNC                = 0x00001000,
            GET_FLASH_SERLEDFUNC                = 0x00002000,
            GET_FLASH_IPSETTING                 = 0x00004000,
            GET_FLASH_IPSTACK_INFO              = 0x00008000,

            GET_FLASH_PARAMMNAME                = 0x00010000,
            GET_ETHLINKED_PLC                   = 0x00020000,
            GET_CONAPP_PARAM                    = 0x00040000,
            GET_DEP_INFO                        = 0x00080000,

            GET_CEP_INFO                        = 0x00100000,
            GET_CEP_THRESH_INFO                 = 0x00200000,
            GET_FLASH_SERIALNO                  = 0x00400000,
            GET_MHP_PARAM                       = 0x00800000,

            GET_MHP_AUTHPARAM                   = 0x01000000,
            GET_ROUTE_INFO                      = 0x02000000,
            GET_FLASH_VLAN_INFO                 = 0x04000000,
            GET_FLASH_MAC_FILT                  = 0x08000000,

            GET_WOFDM_MODE                      = 0x10000000,
            GET_FLASH_BCCON                     = 0x20000000,
            GET_FLASH_PARAMIPV6                 = 0x40000000,
        }

        #region 管理用拡張項目
        /// <summary>
        /// 周辺情報のDB書き込み動作中を表す
        /// </summary>
        public bool IsDBupdate;

        /// <summary>
        /// 関連付情報
        /// </summary>
        public LinkedInfo LinkedInfo;

        /// <summary>
        /// 取得反映フラグ
        /// </summary>
        public UpdateGet UpdateFlags;

        /// <summary>
        /// 前取得期の取得反映フラグ
        /// </summary>
        public UpdateGet preUpdateFlags;

        /// <summary>
        /// 通信要求状態定義(未要求)
        /// </summary>
        protected const int STAT_REQ_NON = 0;

        /// <summary>
        /// 通信要求状態定義（成功）
        /// </summary>
        protected const int STAT_REQ_SUCCESS = 1;

        /// <summary>
        /// 通信要求状態定義（エラー）
        /// </summary>
        protected const int STAT_REQ_FAILED = 2;

        /// <summary>
        /// ローカル通信要求状態
        /// </summary>
        protected int LocalReqStat;

        /// <summary>
        /// リモート通信要求状態
        /// </summary>
        protected int RemoteReqStat;

        /// <summary>
        /// ローカル通信成功かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsLocalSuccess()
        {
            // LocalReqStat holds one of STAT_REQ_NON (0), STAT_REQ_SUCCESS (1) or STAT_REQ_FAILED
            // (2), and only the value 1 counts as success.
            if (LocalReqStat == STAT_REQ_SUCCESS) return true;
            return false;
        }

        /// <summary>
        /// リモート通信成功かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsRemoteSuccess()
        {
            if (RemoteReqStat == STAT_REQ_SUCCESS) return true;
            return false;
        }

        /// <summary>
        /// ローカル通信エラーかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsLocalFaild()
        {
            if (LocalReqStat == STAT_REQ_FAILED) return true;
            return false;
        }

        /// <summary>
        /// リモート通信エラーかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsRemoteFailed()
        {
            if (RemoteReqStat == STAT_REQ_FAILED) return true;
            return false;
        }

        /// <summary>
        /// 通信成功かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsSuccess()
        {
            // Either route is enough to count as success. For example, a failed local request with
            // a successful remote one returns true.
            if ((IsLocalSuccess() == true) || (IsRemoteSuccess() == true)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通信エラーかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsFaild()
        {
            // Either route is enough to count as failure, so IsSuccess and IsFaild can both be
            // true at once, for example when LocalReqStat is 1 and RemoteReqStat is 2.
            if ((IsLocalFaild() == true) || (IsRemoteFailed() == true)) {
                return true;
            }
            return false;
        }
        #endregion
        #region 固定情報、更新情報（通信取扱項目は除く )
        /// <summary>
        /// 自動通信取扱項目(0xFF:メッセージすべて)
        /// </summary>
        public int RsOnly = 0xFF;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCMngPLCTerminal()
        {
            // Both routes start unrequested, so IsRequested returns false for either route until
            // SetStatus records an outcome.
            LocalReqStat = STAT_REQ_NON;
            RemoteReqStat = STAT_REQ_NON;

            // The four inherited PlcSendLv levels start at 0, 25, 50 and 75, which is even steps
            // of 25.
            PlcSendLv0 = 0;
            PlcSendLv1 = 25;
            PlcSendLv2 = 50;
            PlcSendLv3 = 75;
            IsDBupdate = false;
            // Both link collections start null, so anything reading LinkedInfo must allow for null
            // until they are filled in.
            LinkedInfo.EtherLinkedList = null;
            LinkedInfo.RouteInfoLinked = null;

            // The copy constructor makes the same getUpdateItemFull(1) call, so fresh terminals
            // and terminals built from a stored record start with the same request flags.
            UpdateFlags = HDPLCMngBuilder.getUpdateItemFull(1);
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="obj"></param>
        public HDPLCMngPLCTerminal(SQLiteDataItemPLCTerminal obj)
            : base(obj)
        {
            // Request states are cleared rather than copied, because the source is the stored
            // record type, which has no request state. IsDBupdate and preUpdateFlags are not
            // assigned here and keep their defaults, false and NONE.
            ResetStat();
            UpdateFlags = HDPLCMngBuilder.getUpdateItemFull(1);
        }

        /// <summary>
        /// クローン
        /// </summary>
        /// <returns></returns>
        public HDPLCMngPLCTerminal Clone()
        {
            HDPLCMngPLCTerminal dummy = new HDPLCMngPLCTerminal();
            // The copy constructor resets the request states and UpdateFlags, and the object
            // initializer runs after it, which puts this instance's values back. preUpdateFlags,
            // IsDBupdate and LinkedInfo are not carried into the clone, and RsOnly returns to its
            // initializer value of 0xFF.
            return new HDPLCMngPLCTerminal(base.Clone())
            {
                LocalReqStat = this.LocalReqStat,
                RemoteReqStat = this.RemoteReqStat,
                UpdateFlags = this.UpdateFlags,
            };
        }

        /// <summary>
        /// 状態をリセットする
        /// </summary>
        public void ResetStat()
        {
            // Only the two request states are cleared. UpdateFlags and the stored record fields
            // are left unchanged.
            LocalReqStat = STAT_REQ_NON;
            RemoteReqStat = STAT_REQ_NON;
        }
        #endregion

        #region ステータス変更系
        /// <summary>
        /// 状態を送信成功にする
        /// </summary>
        /// <param name="type">IS_LOCAL or IS_REMOTE</param>
        public void SetSuccess(HDPLC_ACCESS.HDPLCAccess.SendType type)
        {
            // SetStatus records SendType_Sequential in the local state and ignores any SendType it
            // does not list.
            SetStatus(type, STAT_REQ_SUCCESS);
        }
        /// <summary>
        /// バージョン情報生成
        /// </summary>
        /// <returns></returns>
        public BuildInfo GetBuildInfo()
        {
            // BCPversion is passed twice, once into VersionInfo and once as the last BuildInfo
            // argument. The other values are the fields filled by the build-info SetObj.
            return (new BuildInfo(new VersionInfo(this.ActiveFirmVer, this.BCPversion),
                this.E4Function, this.MultihopFunction, this.IPstackFunction,
                this.QuickStartupFunction, this.MhpEasyFunction, this.InstructionSet,
                this.VLanFunction, this.SSLFunction, this.SignatureFunction,
                this.MacFilterFunction, this.CMSRversion, this.BCPversion));
        }

        /// <summary>
        /// 要求フラグの設定
        /// </summary>
        public void SetUpdateFlags(UpdateGet updatef)
        {
            // Replaces the whole mask, so any bits not included in updatef are cleared.
            UpdateFlags = updatef;
        }

        /// <summary>
        /// 要求フラグの論理和設定
        /// </summary>
        public void SetUpdateFlagsOr(UpdateGet updatef)
        {
            // Adds bits without clearing any. For example, 0x1 | 0x4 gives 0x5.
            UpdateFlags |= updatef;
        }

        /// <summary>
        /// 要求フラグのチェック
        /// </summary>
        public bool IsUpdateFlags(UpdateGet updatef)
        {
            // Tests whether any bit in updatef is set, not whether all of them are. With flags 0x4
            // and updatef GET_IMGVERSION|GET_STATUS (0x5) it returns true.
            if ((UpdateFlags & updatef) != 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 要求フラグの落し
        /// </summary>
        public void ResetUpdateFlags(UpdateGet updatef)
        {
            // Clears only the bits named in updatef. For example, flags 0x7 with updatef 0x2
            // leaves 0x5.
            UpdateFlags &= ~updatef;
        }

        /// <summary>
        /// 状態を送信失敗にする
        /// </summary>
        /// <param name="type">IS_LOCAL or IS_REMOTE</param>
        public void SetFailed(HDPLC_ACCESS.HDPLCAccess.SendType type)
        {
            SetStatus(type, STAT_REQ_FAILED);
        }
        /// <summary>
        /// 状態を未要求にする
        /// </summary>
        /// <param name="type">IS_LOCAL or IS_REMOTE</param>
        public void SetNoReq(HDPLC_ACCESS.HDPLCAccess.SendType type)
        {
            // Setting a route back to STAT_REQ_NON makes IsRequested report false for that route
            // again.
            SetStatus(type, STAT_REQ_NON);
        }

        /// <summary>
        /// 状態を要求中にするかどうか
        /// </summary>
        /// <param name="type">IS_LOCAL or IS_REMOTE</param>
        /// <returns></returns>
        public bool IsRequested(HDPLC_ACCESS.HDPLCAccess.SendType type)
        {
            // A route counts as requested once any outcome, success or failure, has been recorded
            // for it. SendType_Sequential returns false here even though SetStatus writes it into
            // the local state.
            if (type == HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Local) {
                if (LocalReqStat != STAT_REQ_NON) return true;
                return false;
            }
            if (type != HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Remote) return false;
            if (RemoteReqStat != STAT_REQ_NON) return true;
            return false;
        }

        /// <summary>
        /// 状態を送信完了にする
        /// </summary>
        public void SetComplete()
        {
            // Only the inherited IsGet marker is set to 1. The request states and UpdateFlags are
            // left as they are.
            IsGet = 1;
        }
        #endregion
        #region 通信用汎用プロパティ
        /// <summary>
        /// TrxSpeedプロパティ
        /// 初期値は-1に設定
        /// </summary>
        public void SetTxSpeed(float value)
        {
            // A new value is stored when the current speed is unset (-1) or zero, or when the new
            // value is non-zero. So a zero reading never overwrites a known speed: with TxSpeed
            // 12.5 and value 0 it stays 12.5, but with TxSpeed -1 and value 0 it becomes 0.
            if (TxSpeed == -1.0 || TxSpeed == 0.0 || value != 0.0) TxSpeed = value;
        }

        /// <summary>
        /// RxSpeed設定
        /// 初期値は-1に設定
        /// </summary>
        public void SetRxSpeed(float value)
        {
            // The rule is the same as for TxSpeed: a zero reading only replaces an unset (-1) or
            // zero RxSpeed.
            if (RxSpeed == -1.0 || RxSpeed == 0.0 || value != 0.0) RxSpeed = value;
        }

        /// <summary>
        /// FW Ver_1.01 or not
        /// </summary>
        ///<retval>true = version 1.01</retval>
        public bool IsVersion101()
        {
            // This is a plain substring search, so "1.01" anywhere matches, including inside
            // "11.01" or "1.010". A null ActiveFirmVer throws NullReferenceException.
            if (!(ActiveFirmVer.IndexOf("1.01") == -1)) return true;
            return false;
        }

        /// <summary>
        /// This and each following IsVersion/IsVer helper parses ActiveFirmVer into a new
        /// VersionInfo on every call and delegates the comparison to it. Nothing is cached, so the
        /// result follows the latest version response.
        /// </summary>
        public bool IsVersion1045a()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer1045a();
        }
        public bool IsVersion1045b()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer1045b();
        }
        public bool IsVersion1046()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer1046();
        }
        public bool IsVersion1046a()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer1046a();
        }
        public bool IsVersion1046b()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer1046b();
        }
        public bool IsVersion1046e()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer1046e();
        }
        public bool IsVer2_100b()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer2_100b();
        }
        public bool IsVer2_100c()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer2_100c();
        }
        public bool IsVer2_100d()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer2_100d();
        }
        public bool IsVer2_100e()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer2_100e();
        }
        public bool IsVer2_100f()
        {
            VersionInfo ver = new VersionInfo(ActiveFirmVer);
            return ver.IsVer2_100f();
        }

        public bool IsCMSRv2()
        {
            // CMSRversion and BCPversion come from the build-info response. A value of 0 or 1
            // gives false and 2 or more gives true.
            return (CMSRversion > 1);
        }
        public bool IsBCP2()
        {
            return (BCPversion > 1);
        }
        public int GetVersionID()
        {
            // Unlike the IsVersion helpers, which parse the firmware string alone, this also
            // passes BCPversion, so the ID can change when build info arrives even if the firmware
            // string does not.
            VersionInfo ver = new VersionInfo(ActiveFirmVer, this.BCPversion);
            return ver.GetVersionID();
        }
        public bool IsVersionID(VersionInfo.VERSIONID ver)
        {
            // The comparison between the computed ID and the requested VERSIONID is delegated to
            // the static VersionInfo.IsVersionID.
            int id = GetVersionID();
            return VersionInfo.IsVersionID(id, ver);
        } 
        /// <summary>
        /// FW PLC Guideline or not
        /// </summary>
        ///<retval>true = PLCガイドライン</retval>
        public bool IsAlreliaDC()
        {
            // 業種密結合導入の経緯を全く理解できないので此処に追加する
            if (ActiveFirmVer.Substring(ActiveFirmVer.Length - 10, 10) == "_A.0000000") return false;
            // The suffix tests take the last ten characters, so a version string shorter than ten
            // characters throws ArgumentOutOfRangeException before any Contains test runs. The
            // first matching test wins, so the order of the checks decides the result.
            if (ActiveFirmVer.Substring(ActiveFirmVer.Length - 10, 10) == "_D.0000000") return true;
            // Because "THA" is tested before "THW", a string containing both returns false.
            if (ActiveFirmVer.Contains("THA")) return false;
            if (ActiveFirmVer.Contains("THW")) return true;
            if (ActiveFirmVer.Contains("THYG2729")) return true;
            // Both SDK spellings must be tested before "QM_SDK". "MHPQM_SDK" contains "QM_SDK", so
            // checking it later would turn its false into true.
            if (ActiveFirmVer.Contains("MHPQMSDK")) return false;
            if (ActiveFirmVer.Contains("MHPQM_SDK")) return false;
            if (ActiveFirmVer.Contains("QM_SDK")) return true;

            // A string that matches none of the tests is treated as true.
            return true;
        }
        /// <summary>
        /// FW PLC Guideline password or not
        /// </summary>
        ///<retval>true = PLCガイドライン</retval>
        public bool IsAlreliaPassword()
        {
            // 業種密結合導入の経緯を全く理解できないので此処に追加する
            if (ActiveFirmVer.Substring(ActiveFirmVer.Length - 10, 10) == "_A.0000000") return true;
            // Same length requirement as IsAlreliaDC; here any unmatched version returns false.
            if (ActiveFirmVer.Substring(ActiveFirmVer.Length - 10, 10) == "_D.0000000") return true;
            // The results differ from IsAlreliaDC: the "_A.0000000" suffix and "THA" both give
            // true here but false there, and the SDK and "THYG2729" strings are not tested at all.
            if (ActiveFirmVer.Contains("THA")) return true;
            if (ActiveFirmVer.Contains("THW")) return true;
            return false;
        }
        #endregion
        #region ソース単位の更新オブジェクトのSet
        /// <summary>
        /// ステータス設定
        /// </summary>
        ///  HDPLCCmdGetStatus.MtModeの値
        /// 　0x01:マスタモード
        /// 　0x02:ターミナルモード
        /// 　0x05:リピーターモード
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetStatus obj)
        {
            //パラメータ座セロチェック
            if (!obj.IsValid()) return false;

            // リピータフラグのセット
            if (obj.Is_Repeater != -1) {
                // RepeaterID is changed only when the response carries a repeater value. When
                // Is_Repeater is -1, the earlier RepeaterID stays and is used in the mode
                // conversion below.
                RepeaterID = HDPLC_ACCESS.HDPLCAccess.TERMINAL_TYPE;
                if (obj.IsRepeater()) {
                    RepeaterID = HDPLC_ACCESS.HDPLCAccess.REPEATER_TYPE;
                }
            }

            //モードの取得
            int mt_mode = -1;
            // mt_mode stays -1 when MtMode is -1 or when the mode is neither master nor terminal,
            // as with the repeater code 0x05 listed above. ConvertMode then returns -1, so Mode
            // becomes -1.
            if (obj.MtMode != -1) {
                if (obj.IsMasterMode()) {                               //マスタモード
                    mt_mode = HDPLC_ACCESS.HDPLCAccess.MODE_MASTER;
                }
                else if (obj.IsTerminalMode()) {                        //ターミナルモード
                    // With master mode and RepeaterID set to REPEATER_TYPE, the conversion below
                    // gives MODE_UPPER_MASTER. With TERMINAL_TYPE it stays MODE_MASTER.
                    mt_mode = HDPLC_ACCESS.HDPLCAccess.MODE_CME_NORMAL;
                }
            }
            //Normal Modeの取得
            Mode = ConvertMode(mt_mode, RepeaterID);

            //通信用のハンドル名の生成
            if (obj.IsMasterMode()) {                                   //マスタモード
                // The handle name is regenerated only for master mode. For other modes the
                // existing SimpleName is kept.
                SimpleName = Utility.GetSimpleName(Mac, true, -1);
            }
            
            // MasterMac is overwritten for every valid status response, whatever the mode.
            MasterMac = obj.MstMacAddr;                                 // マスターMACアドレスのセット

            return true;
        }
        /// <summary>
        /// ターミナルバージョン情報取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetImgversion obj)
        {
            // The plain version response has no separate product versions, so each firmware
            // version string is copied into the matching ProductVer field as well.
            if (!obj.IsValid()) return false;
            BootVer = obj.BootVersion;
            ActiveFirmVer = obj.ActiveFirmVersion;
            PrimaryFirmVer = obj.PrimaryFirmVersion;
            SecondaryFirmVer = obj.SecondaryFirmVersion;
            // Each date-time field is built as the response's date and time joined by a single
            // space.
            ActiveFirmDateTime = (obj.ActiveFirmDate + " " + obj.ActiveFirmTime);
            PrimaryFirmDateTime = (obj.PrimaryFirmDate + " " + obj.PrimaryFirmTime);
            SecondaryFirmDateTime = (obj.SecondaryFirmDate + " " + obj.SecondaryFirmTime);
            ActiveFirmProductVer = ActiveFirmVer;
            PrimaryFirmProductVer = PrimaryFirmVer;
            SecondaryFirmProductVer = SecondaryFirmVer;
            return true;
        }
        /// <summary>
        /// ターミナルバージョン情報取得(ext)
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetImgversionExt obj)
        {
            if (!obj.IsValid()) return false;
            BootVer = obj.BootVersion;
            ActiveFirmVer = obj.ActiveFirmVersion;
            PrimaryFirmVer = obj.PrimaryFirmVersion;
            SecondaryFirmVer = obj.SecondaryFirmVersion;
            ActiveFirmDateTime = (obj.ActiveFirmDate + " " + obj.ActiveFirmTime);
            PrimaryFirmDateTime = (obj.PrimaryFirmDate + " " + obj.PrimaryFirmTime);
            SecondaryFirmDateTime = (obj.SecondaryFirmDate + " " + obj.SecondaryFirmTime);
            // Unlike the plain version overload, the product versions are taken from their own
            // response fields.
            ActiveFirmProductVer = obj.ActiveFirmProductVersion;
            PrimaryFirmProductVer = obj.PrimaryFirmProductVersion;
            SecondaryFirmProductVer = obj.SecondaryFirmProductVersion;
            return true;
        }
        /// <summary>
        /// ターミナル情報取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashParamName obj)
        {
            if (!obj.IsValid()) return false;
            // The terminal-name overload further down also writes MachineName, so whichever
            // response is applied last sets it.
            MachineName = obj.TermName;
            return true;
        }
        /// <summary>
        /// IPv6ロール取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashParamIPv6 obj)
        {
            if (!obj.IsValid()) return false;
            // This copies into the existing IPv6 array instead of replacing it, so it throws if
            // IPv6 is null or shorter than Ipv6Addr. Any trailing elements beyond the source
            // length keep their old values.
            obj.Ipv6Addr.CopyTo(this.IPv6, 0);
            return true;
        }
        /// <summary>
        /// グループID取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashGroupID obj)
        {
            if (!obj.IsValid()) return false;
            GroupID = obj.GroupID;
            return true;
        }
        /// <summary>
        /// IP設定情報取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashParamIP obj)
        {
            if (!obj.IsValid()) return false;
            // The IP-setting overload writes the same IP and Mask fields, so the response applied
            // last wins.
            IP = obj.IpAddr;
            Mask = obj.IpMask;
            return true;
        }
        /// <summary>
        /// 速度診断の閾値取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashSpeedtestThreshold obj)
        {
            if (!obj.IsValid()) return false;
            // The four thresholds are copied unchanged. No ordering or range check is made between
            // the levels.
            PhyLv0 = obj.ThresholdLv0;
            PhyLv1 = obj.ThresholdLv1;
            PhyLv2 = obj.ThresholdLv2;
            PhyLv3 = obj.ThresholdLv3;
            return true;
        }
        /// <summary>
        /// 加入管理機能取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashAfcfunc obj)
        {
            if (!obj.IsValid()) return false;
            // Only the value 1 maps to RegistType 1. Every other value, including 0 and negatives,
            // maps to 2.
            if (obj.AfcFunc == 1)                                       //1:OFF
            {
                RegistType = 1;                                         //(1:API, 2:AFC)
            }
            else                                                        //>1:ON
            {
                RegistType = 2;                                         //(1:API, 2:AFC)
            }
            return true;
        }
        /// <summary>
        /// 双方向アクセス機能取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashStarTopology obj)
        {
            if (!obj.IsValid()) return false;
            // Only the value 1 maps to FrameSendType 1. Every other value, including 0, maps to 2.
            if (obj.StarTopology == 1)                                  //1:OFF
            {
                FrameSendType = 1;                                      //(1:P2P, 2:P2MP)
            }
            else                                                        //>1:ON
            {
                FrameSendType = 2;                                      //(1:P2P, 2:P2MP)
            }
            return true;
        }
        /// <summary>
        /// 通信設定取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashSerialIF obj)
        {
            if (!obj.IsValid()) return false;
            // Out-of-range indexes on the passed response object are first replaced with defaults,
            // and then every index is shifted to a 1-based value. For example, a Baudrate of 25
            // becomes 4 and then Baud 5, and a DataBit of -1 becomes 1 and then BitLength 2.
            if (obj.Baudrate < 0  || obj.Baudrate > 19) obj.Baudrate = 4;
            if (obj.DataBit < 0   || obj.DataBit > 1)   obj.DataBit = 1;
            if (obj.Parity < 0    || obj.Parity > 4)    obj.Parity = 0;
            if (obj.StopBit < 0   || obj.StopBit > 1)   obj.StopBit = 0;
            Baud = obj.Baudrate + 1;                                   // 0:2400bps..→1:2400bps..
            BitLength = obj.DataBit + 1;                               // 0: 8Bit   ..→1: 8Bit   ..
            Parity = obj.Parity + 1;                                   // 0:なし    ..→1:なし    ..
            StopBit = obj.StopBit + 1;                                 // 0:１bit   ..→1:１bit   ..
            return true;
        }
        /// <summary>
        /// マスタMAC取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashMasterID obj)
        {
            if (!obj.IsValid()) return false;
            // This overwrites the same MasterMac field that the status response sets, so the
            // response applied last wins.
            MasterMac = obj.MasterMac;
            return true;
        }
        /// <summary>
        /// 自動リセット取得(旧仕様)
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashCycResetFunc obj)
        {
            if (!obj.IsValid()) return false;
            EnableReset = 0;
            // Only the values 1 to 3 are kept, and anything else, such as 0 or 5, is stored as 0.
            // A HealthTime of -1 is stored as 0.
            if (obj.CycResetFunc > 0 && obj.CycResetFunc < 4)
            {
                EnableReset = obj.CycResetFunc;
            }
            HealthTime = 0;
            if (obj.HealthTime != -1) HealthTime = obj.HealthTime;
            return true;
        }
        /// <summary>
        /// 自動リセット取得(新仕様)
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashCycResetFuncExt obj)
        {
            if (!obj.IsValid()) return false;
            EnableReset = 0;
            // The newer response allows 1 to 7 instead of 1 to 3. HealthTime follows the same -1
            // to 0 rule.
            if (obj.CycResetFunc > 0 && obj.CycResetFunc < 8)
            {
                EnableReset = obj.CycResetFunc;
            }
            HealthTime = 0;
            if (obj.HealthTime != -1) HealthTime = obj.HealthTime;
            return true;
        }
        /// <summary>
        /// ネットログ取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashNetLogFunc obj)
        {
            if (!obj.IsValid()) return false;
            // Only the value 1 enables the net log. Any other value is stored as 0.
            if (obj.NetLogFunc == 1) {
                EnableNetLog = 1;
            }
            else {
                EnableNetLog = 0;
            }
            return true;
        }
        /// <summary>
        /// シリアルLED取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashSerLEDFunc obj)
        {
            if (!obj.IsValid()) return false;
            // Only the value 1 enables the serial LED. Any other value is stored as 0.
            if (obj.SerLEDFunc == 1) {
                EnableSerLED = 1;
            }
            else {
                EnableSerLED = 0;
            }
            return true;
        }
        /// <summary>
        ///ネットワークログ取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetNetworkLog obj)
        {
            //バリデーション
            if (!obj.IsValid()) return false;

            //送信成功率の計算＋反映
            int idx = ((obj.WritePoint - 1) % 60);
            float suc;
            
            // idx picks the latest slot from WritePoint: 1 gives 0, 60 gives 59 and 61 gives 0
            // again. A WritePoint of 0 gives -1, because C#'s % keeps the sign, and that index
            // throws. The zero-total check avoids dividing by zero and gives a rate of 0.
            if ((obj.totalSendFailure[idx] + obj.totalSend[idx]) == 0) {
                suc = 0.0f;
            } else {
                // Adding 0.5 before the int truncation rounds the percentage half up. For example,
                // 2 sent and 1 failed gives 66.67 + 0.5, which is stored as 67.
                suc = ((float)obj.totalSend[idx] * 100f / (float)(obj.totalSendFailure[idx] + obj.totalSend[idx]) + 0.5f);
            }

            SuccessRate = (int)suc;
            return true;
        }
        /// <summary>
        /// リピータモードの取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetRepeaterMode obj)
        {
            if (!obj.IsValid()) return false;

            if (obj.IsRepeater())
            {
                RepeaterID = HDPLC_ACCESS.HDPLCAccess.REPEATER_TYPE;
            }
            else
            {
                RepeaterID = HDPLC_ACCESS.HDPLCAccess.TERMINAL_TYPE;
            }
            // The current Mode is converted to match the new RepeaterID. For example, MODE_MASTER
            // becomes MODE_UPPER_MASTER when repeater mode is on, MODE_UPPER_MASTER goes back to
            // MODE_MASTER when it is off, and a Mode of -1 stays -1.
            this.Mode = ConvertMode(this.Mode, RepeaterID);
            return true;
        }
        /// <summary>
        /// シリアルプロトコル取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashSerialProtocol obj)
        {
            if (!obj.IsValid()) return false;
            ProtocolType = obj.Protocol;                    // プロトコルタイプの参照
            SilentTimeout = obj.SilentTimeout;              // 無通信タイムアウトの参照
            SilentTimeoutUnit = obj.SilentTimeoutUnit;      // 無通信タイムアウトの単位の参照
            Offset = obj.TerminalOffset;                    // 端末オフセットの参照

            // 開始文字の取得
            StartCharLen = obj.StartDelimiterLen;
            // Delimiters are stored as hexadecimal text of their first StartCharLen bytes. A
            // length of 0 gives an empty string, and a length greater than the array throws.
            StartChar = GetLimnitedChar(obj.StartDelimiter, StartCharLen);

            // 終了文字の取得
            StopCharLen = obj.EndDelimiterLen;
            // StopCharLen was just set to this same EndDelimiterLen, so the stored length and the
            // hex text agree.
            StopChar = GetLimnitedChar(obj.EndDelimiter, obj.EndDelimiterLen);

            RS485Priority = obj.RS485Priority; 
            IsMaster = obj.IsMaster;
            PostMacAddr = obj.PostMacAddr;
            EthMacAddr = obj.EthMacAddr;

            return true;
        }
        /// <summary>
        /// IPアドレス設定取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashIPSetting obj)
        {
            if (!obj.IsValid()) return false;
            IP = obj.IpAddr;
            Mask = obj.IpMask;
            return true;
        }
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetIPstackInfoIPv4 obj)
        {
            if (!obj.IsValid()) return false;
            // The IPv4 stack fields are copied directly. They are separate from the IP and Mask
            // fields set by the flash IP responses.
            EnableIPv4_DHCP = obj.EnableIPv4_DHCP;
            IPv4_IPAddress = obj.IPv4_IPAddress;
            IPv4_SubNetMask = obj.IPv4_SubNetMask;
            IPv4_DefaultGW = obj.IPv4_DefaultGW;
            IPv4_PrimaryDNS = obj.IPv4_PrimaryDNS;
            IPv4_SecondaryDNS = obj.IPv4_SecondaryDNS;
            return true;
        }
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetIPstackInfoIPv6 obj)
        {
            if (!obj.IsValid()) return false;
            return true;
        }
        /// <summary>
        /// シリアル番号取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashSerialNo obj)
        {
            if (!obj.IsValid()) return false;
            // The serial number is copied directly from the response.
            SerialNo = obj.SerialNo;
            return true;
        }
        /// <summary>
        /// ターミナル名取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashTermName obj)
        {
            if (!obj.IsValid()) return false;
            MachineName = obj.TermName;
            return true;
        }
        /// <summary>
        /// シリアル端末情報取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashSerialAddrAnalysis obj)
        {
            if (!obj.IsValid()) return false;
            // The address-analysis settings are copied directly, without range checks.
            EnableAnalysis = obj.AddrAnalysis;
            SrcAddrOfst = obj.SrcAddrOffset;
            SrcAddrLen = obj.SrcAddrLen;
            DstAddrOfst = obj.DstAddrOffset;
            return true;
        }
        /// <summary>
        /// MHPパラメータ
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetMHPParam obj)
        {
            if (!obj.IsValid()) return false;
            int paramID;
            long paramValue;
            // Each entry is dispatched by its parameter ID. Unknown IDs are skipped, and each
            // value is cast from long to int, which keeps only the low 32 bits in the default
            // unchecked context.
            for (int i = 0; i < obj.Param.GetLength(); i++)
            {
                obj.Param.GetParam(i, out paramID, out paramValue);
                switch (paramID)
                {
                    case 0x0001:
                        HelloInterval = (int)paramValue;
                        break;
                    case 0x0002:
                        TopologyReportInterval = (int)paramValue;
                        break;
                    case 0x0003:
                        RouteValidCount = (int)paramValue;
                        break;
                    case 0x0004:
                        SlowModeRatio = (int)paramValue;
                        break;
                    case 0x0005:
                        HelloMaxCount = (int)paramValue;
                        break;
                    case 0x0010:
                        MaxUCSendCount = (int)paramValue;
                        break;
                    case 0x0011:
                        FLWaitSlotnum = (int)paramValue;
                        break;
                    case 0x0012:
                        Uc_Seq_Mode = (int)paramValue;
                        break;
                    case 0x0013:
                        Fl_Seq_Mode = (int)paramValue;
                        break;
                    case 0x0014:
                        Max_Fl_Relay_Num = (int)paramValue;
                        break;
                    case 0x0020:
                        LinkRawcostAlpha = (int)paramValue;
                        break;
                    case 0x0021:
                        RouteCostAlpha = (int)paramValue;
                        break;
                    case 0x0022:
                        LinkNotifiedAdvantage = (int)paramValue;
                        break;
                    case 0x0023:
                        Link2WayAdvantage = (int)paramValue;
                        break;
                    case 0x0024:
                        LinkRawcostPenalty = (int)paramValue;
                        break;
                    case 0x0025:
                        LinkRawcostNotifiedThreshold = (int)paramValue;
                        break;
                    case 0x0026:
                        LinkRawcostLowerThreshold = (int)paramValue;
                        break;
                    case 0x0027:
                        // This is the only parameter not cast to int. Its long value is turned
                        // into a MAC address by Utility.IntToMac.
                        LinkupperHighPriority = Utility.IntToMac(paramValue);
                        break;
                    case 0x0028:
                        LinkRawCostHighPriorityValid = (int)paramValue;
                        break;
                    case 0x0029:
                        LinkRawCostHighPriorityInvalid = (int)paramValue;
                        break;
                    case 0x0040:
                        TermComEnabled = (int)paramValue;
                        break;
                    case 0x0041:
                        LinkRawCostNeighborValid = (int)paramValue;
                        break;
                    case 0x0042:
                        LinkRawCostNeighborInvalid = (int)paramValue;
                        break;
                    case 0x0043:
                        LinkRawCostRouteErrThreshold = (int)paramValue;
                        break;
                    default:
                        break;
                }
            }
            // The length comparison runs after the loop, so a false result here still leaves every
            // recognised field already written.
            if (obj.Param.GetLength() != obj.Param.GetDicLength()) return false;
            return true;
        }
        /// <summary>
        /// CONAPPパラメータ
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetCONAPPParam obj)
        {
            if (!obj.IsValid()) return false;
            // NodeType 1 writes only the terminal setting, and NodeType 2 writes the master
            // setting and MAC. Any other NodeType returns false without changing anything.
            if (obj.NodeType == 1) // TERMINAL
            {
                TermLimitFunc = obj.TermLimitFunc;
            }
            else if (obj.NodeType == 2) // MASTER
            {
                MstLimitFunc = obj.MstLimitFunc;
                PlcMacAddr = obj.PlcMacAddr;
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// DEPパラメータ取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetDEPInfo obj)
        {
            if (!obj.IsValid()) return false;
            // The retry counts and lifetimes are copied directly.
            CtrlRetry = obj.CtrlRetry;
            DataRetry = obj.DataRetry;
            DofRetry = obj.DofRetry;
            CtrlLifeTime = obj.CtrlLifetime;
            DataLifeTime = obj.DataLifetime;
            DataKeepTime = obj.DataKeeptime;
            return true;
        }
        /// <summary>
        /// CEPパラメータ取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetCEPInfo obj)
        {
            if (!obj.IsValid()) return false;
            CEFunctionSet = obj.CEFuncSet;
            VariantIntervalSet = obj.VariantIntervalSet;
            WERRFunctionSet = obj.WERRFuncSet;
            CEFlgWerr = obj.CEFlgWerr;
            // AdjustThresh is the only value converted, to decimal. The rest are copied directly.
            AdjustThresh = (decimal)obj.AdjustThresh;
            CEInterval = obj.CEInterval;
            TmAgingTime = obj.TmAgingTime;
            CERetryTrigger = obj.CERetryTrigger;
            FCINRRetryTrigger = obj.FCINRRetryTrigger;
            return true;
        }
        /// <summary>
        /// CEP閾値パラメータ取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetCEPThreshInfo obj)
        {
            if (!obj.IsValid()) return false;
            // Cloning gives the terminal its own int array, so later changes to the response's
            // Thresh do not affect it.
            Thresh = (int[,])obj.Thresh.Clone();
            return true;
        }
        /// <summary>
        /// MHP認証パラメータ取得
        /// </summary>
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetMHPAuthParam obj)
        {
            if (!obj.IsValid()) return false;
            Auth_fixWaitTimeRatio = obj.fixWaitTimeRatio;
            Auth_randomWaitTimeRatio = obj.randomWaitTimeRatio;
            Auth_retryWaitTimeRatio = obj.retryWaitTimeRatio;
            Auth_waitTimeSlotWidth = obj.waitTimeSlotWidth;
            Auth_Timeout = obj.authTimeout;
            return true;
        }
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetBuildInfo obj)
        {
            if (!obj.IsValid()) return false;
            // These are the fields that GetBuildInfo, IsCMSRv2, IsBCP2 and GetVersionID read
            // later.
            E4Function = obj.E4Function;
            MultihopFunction = obj.MultihopFunction;
            IPstackFunction = obj.IPstackFunction;
            QuickStartupFunction = obj.QuickStartupFunction;
            MhpEasyFunction = obj.MhpEasyFunction;
            InstructionSet = obj.InstructionSet;
            VLanFunction = obj.VLanFunction;
            SSLFunction = obj.SSLFunction;
            SignatureFunction = obj.SignatureFunction;
            MacFilterFunction = obj.MacFilterFunction;
            CMSRversion = obj.CMSRversion;
            BCPversion = obj.BCPversion;
            return true;
        }
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashVLanInfo obj)
        {
            if (!obj.IsValid()) return false;
            VlanEnabled = obj.VlanEnabled;
            PortMode = obj.PortMode;
            // Both arrays are cloned, so the terminal does not share them with the response
            // object.
            PriorityCodePoint = (int[])obj.PriorityCodePoint.Clone();
            VlanId = (int[])obj.VlanId.Clone();
            NativeVlanId = obj.NativeVlanId;
            return true;
        }
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashMacFilter obj)
        {
            if (!obj.IsValid()) return false;
            MacFilterMode = obj.MacFilterMode;
            // Entries are written by index into the existing MacFilterAddr, which must already
            // hold at least as many entries as the response. Any entries beyond the response's
            // Count keep their earlier values.
            for(int i = 0; i < obj.MacFilterAddr.Count; i++)
            {
                MacFilterAddr[i] = obj.MacFilterAddr[i];
            }
            return true;
        }
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetWOFDMMode obj)
        {
            if (!obj.IsValid()) return false;
            // The five WOFDM settings are copied directly.
            QuatroAfeClk = obj.qtrAfeClk;
            QuatroDivNum = obj.qtrDivNum;
            QuatroChNum = obj.qtrChNum;
            QuatroLongRangeMode = obj.longrangemode;
            QuatroPlcClkSel = obj.plc_clk_sel;
            return true;
        }
        public bool SetObj(HDPLC_CMD.HDPLCCmdGetFlashBccon obj)
        {
            if (!obj.IsValid()) return false;
            // The six broadcast-connection settings are copied directly.
            BCconFlg = obj.bcconFlag;
            BCconMaxconNum = obj.bcconMaxNum;
            BCpriority = obj.bcPriority;
            BCconWaitLimit = obj.bcconWaitLimit;
            BCconFLWaitLimit = obj.bcconFLWaitLimit;
            BCconENQWaitLimit = obj.bcconENQWaitLimit;
            return true;
        }
        #endregion
        #region 内部関数
        /// <summary>
        /// ステータスの参照
        /// </summary>
        /// <param name="type">IS_LOCAL or IS_REMOTE</param>
        public virtual void SetStatus(HDPLC_ACCESS.HDPLCAccess.SendType type, int stat)
        {
            // Sequential requests share the local state. Any SendType other than these three
            // changes nothing.
            if (type == HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Local) {
                LocalReqStat = stat;
            }
            else if (type == HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Remote) {
                RemoteReqStat = stat;
            }
            else if (type == HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Sequential) {
                LocalReqStat = stat;
            }
        }

        /// <summary>
        /// バイト配列を文字列に変換する
        /// </summary>
        /// <param name="byte_data">変換前の配列</param>
        /// <param name="len">配列個数</param>
        /// <returns>変換後の文字列</returns>
        public string GetLimnitedChar(byte[] byte_data, int len)
        {
            // Each byte becomes two uppercase hex digits, so {0x0D, 0x0A} with len 2 gives "0D0A".
            // Bytes beyond len are ignored.
            string sucsess_char = "";
            for (int i = 0; i < len; i++) {
                sucsess_char += (string.Format("{0:X02}", byte_data[i]));
            }
            return sucsess_char;
        }

        /// <summary>
        /// リピータモードの変換
        /// </summary>
        /// <param name="mt_mode">実際のターミナルモード(1:マスター normal、2:ターミナル normal)</param>
        /// <param name="is_repeater">リピータモード(-1:無効値、1:ターミナル、2:リピータ</param>
        /// <returns>ターミナルモード(1:マスター normal、2:ターミナル normal、3:マスター upper、4:ターミナル upper</returns>
        protected int ConvertMode(int mt_mode, int is_repeater)
        {
            // An unknown mode short-circuits to -1, whatever the repeater value.
            if (mt_mode == -1) return -1;
            switch (is_repeater) {
                case -1:
                // For a terminal, or when the repeater value is unknown (-1), upper modes are
                // mapped down to their normal forms and normal modes fall through unchanged.
                case HDPLC_ACCESS.HDPLCAccess.TERMINAL_TYPE:
                    if (mt_mode == HDPLC_ACCESS.HDPLCAccess.MODE_UPPER_MASTER) {
                        return HDPLC_ACCESS.HDPLCAccess.MODE_MASTER;
                    }
                    else if (mt_mode == HDPLC_ACCESS.HDPLCAccess.MODE_UPPER_CME_NORMAL) {
                        return HDPLC_ACCESS.HDPLCAccess.MODE_CME_NORMAL;
                    }
                    break;
                case HDPLC_ACCESS.HDPLCAccess.REPEATER_TYPE:
                    // For a repeater, normal modes are mapped up to their upper forms. A mode that
                    // is already upper falls through unchanged.
                    if (mt_mode == HDPLC_ACCESS.HDPLCAccess.MODE_MASTER) {
                        return HDPLC_ACCESS.HDPLCAccess.MODE_UPPER_MASTER;
                    }
                    else if (mt_mode == HDPLC_ACCESS.HDPLCAccess.MODE_CME_NORMAL) {
                        return HDPLC_ACCESS.HDPLCAccess.MODE_UPPER_CME_NORMAL;
                    }
                    break;
                default:
                    // Any other repeater value gives -1 and discards the mode.
                    return -1;
            }
            // This is reached when no mapping applied, for example MODE_MASTER with TERMINAL_TYPE,
            // and returns the input mode.
            return mt_mode;
        }
        #endregion
    }
}
