/*
 * Maps a symbolic command index to the numeric command code (VCID) sent to an HD-PLC board, and
 * gives command classes a base with default packet hooks. A shared static table of VCIDParam rows
 * holds, for each index, a code for non-E4 builds, a code for E4 builds, a command type, a command
 * parameter and a display name. GetVCIDWithTypeParam picks the column by BuildInfo.IsE4() and
 * returns the table code plus one, or -1 when no usable code exists. The constructor resolves
 * VCID, CommandType and CommandParam once from the supplied BuildInfo, and IsSystemCommand later
 * resolves SYSTEMCMD with that same Build. Reverse lookups (GetVCIDIdx, GetVCIDString,
 * GetVCIDStringEx) scan the same table to turn a received code back into an index or a name, while
 * the virtual hooks return null, false, -1 and 4 unless overridden.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// HD-PLC通信コマンド抽象クラス
    /// </summary>
    public class AbstractHDPLCCmd
    {
        /// <summary>
        /// VCIDインデックス(将来拡張し並び替えしても動くためにこの形にした。ビルドIQ毎に定義するの嫌だったので...)
        /// </summary>
        public enum VCID_IDX
        {
            /// <summary>
            /// Values count up from 0, but lookups match the VCID_idx field stored in each table
            /// row rather than a position, so enum members and table rows can be reordered
            /// independently of each other.
            /// </summary>
            GET_MISC_INFO = 0,
            GET_STATUS ,
            GET_REPEATER_MODE ,
            GET_ASSOCIATED_EQUIP ,
            GET_IMGVERSION ,
            GET_IMGVERSION_EXT ,
            GET_FLASH_SERIALNO ,
            START_SEARCH_ETHLINKED_PLC ,
            GET_ETHLINKED_PLC ,
            GET_BUILD_INFO ,
            START_EASYSETUP ,
            GET_FLASH_SERIALIF ,
            SET_FLASH_SERIALIF ,
            GET_FLASH_SERIAL_PROTOCOL ,
            SET_FLASH_SERIAL_PROTOCOL ,
            GET_FLASH_SERIAL_ADDR_ANALYSIS ,
            SET_FLASH_SERIAL_ADDR_ANALYSIS ,
            GET_FLASH_GROUPID ,
            SET_FLASH_GROUPID ,
            GET_FLASH_SPEEDTEST_THRESHOLD ,
            SET_FLASH_SPEEDTEST_THRESHOLD ,
            GET_FLASH_AFCFUNC ,
            SET_FLASH_AFCFUNC ,
            GET_FLASH_AFC ,
            SET_FLASH_AFC ,
            /// <summary>
            /// SET_FLASH_KPAFUNC has no row in VCIDString_Multihop, so resolving it through
            /// GetVCIDWithTypeParam or GetVCID yields -1.
            /// </summary>
            SET_FLASH_KPAFUNC ,
            GET_FLASH_STARTOPOLOGY ,
            SET_FLASH_STARTOPOLOGY ,
            GET_FLASH_CYCRESETFUNC ,
            SET_FLASH_CYCRESETFUNC ,
            GET_FLASH_CYCRESETFUNC_EXT ,
            SET_FLASH_CYCRESETFUNC_EXT ,
            GET_FLASH_NETLOGFUNC ,
            SET_FLASH_NETLOGFUNC ,
            GET_FLASH_SERLEDFUNC ,
            SET_FLASH_SERLEDFUNC ,
            GET_DEBUG_LOG ,
            GET_NETWORK_LOG ,
            GET_FLASH_IPSETTING ,
            GET_FLASH_TERMNAME ,
            READ_MEM ,
            GET_IPSTACK_INFO ,
            SET_IPSTACK_INFO ,
            GET_IPSTACK_INFO_IPV6 ,
            GET_FLASH_QOS_POLICY_NUM ,
            GET_FLASH_QOS_POLICY_EXT ,
            SET_FLASH_QOS_POLICY_EXT ,
            DEL_FLASH_QOS_POLICY ,
            GET_VLAN_INFO ,
            SET_VLAN_INFO ,
            GET_CINRMAP_2TO28 ,
            GET_CINRMAP_EXT ,
            GET_PHY_RATE,
            GET_CE_PHY_RATE,
            START_CHANNELESTIMATE,
            GET_STREAMSTATISTICS,
            SET_FIRMWARE ,
            SET_FIRMWARE_EXT ,
            SET_FIRMWARE_SIG ,
            SET_FIRMWARE_TH ,
            SET_BOOTLOADER ,
            SET_BOOTLOADER_SIG ,
            RESET_SYS ,
            INITIAL_DEFAULT ,
            INITIAL_DEFAULT_EXT,
            INITIAL_DEFAULT_WITH_RESET,
            INITIAL_DEFAULT_TERM ,
            CLEAR_EXTTUNE_INFO ,
            PLC_REMOTE ,
            GET_FLASHPARAM ,
            SET_FLASHPARAM ,
            GET_FLASH_TERM_MACADDR ,
            GET_FLASH_TERM_INDIVIDUAL_KEY ,
            SET_FLASH_TERM_INFO ,
            DEL_FLASH_TERM_INFO ,
            GET_FLASH_MASTER_ID ,
            SET_FLASH_MASTER_ID ,
            GET_FLASH_INDIVIDUAL_KEY ,
            SET_FLASH_INDIVIDUAL_KEY,
            /// <summary>
            /// Explicit 200 starts a new numeric block; the members after it continue 201, 202 and
            /// so on, and the gap after SET_FLASH_INDIVIDUAL_KEY has no effect on table lookup.
            /// </summary>
            START_LED_TEST = 200 ,
            SET_FLASH_POWERMAP_2TO28 ,
            GET_FLASH_POWERMAP_2TO28 ,
            START_POWERCTRLMODE_2TO28 ,
            GET_POWERCTRLINFO_2to28 ,
            STOP_POWERCTRLMODE ,
            GET_AGCINFO ,
            SYSTEMCMD ,
            /// <summary>
            /// Another block starting at 300; several of these members share one base code in the
            /// table (0x1CF10, 0x2CF10, 0x1CF50, 0x2CF50) and are told apart only by ComType and
            /// ComParam.
            /// </summary>
            GET_ROUTE_INFO = 300 , 
            GET_NEXT_ROUTE_INFO , 
            GET_MHP_PARAM ,
            SET_MHP_PARAM ,
            CLR_MHP_PARAM ,
            GET_MHP_AUTHPARAM ,
            SET_MHP_AUTHPARAM ,
            CLR_MHP_AUTHPARAM ,
			GET_MHP_STATUS ,
            GET_MHP_LOG ,
            CLR_MHP_LOG ,
            GET_CONAPP_PARAM ,
			SET_CONAPP_PARAM ,
            GET_CONAPP_RECORDPARAM,
            SET_CONAPP_RECORDPARAM,
            CLR_CONAPP_PARAM ,
			GET_DEP_INFO ,
			SET_DEP_INFO ,
			GET_CEP_INFO ,	
			SET_CEP_INFO ,
			GET_CEP_THRESH_INFO ,
			SET_CEP_THRESH_INFO ,
			TONEMAP_GENERATE,
			GET_WOFDM_MODE,
			SET_WOFDM_MODE,
			GET_FLASH_BCCON,
			SET_FLASH_BCCON,
			GET_MAC_FILT,
			SET_MAC_FILT,
			GET_ETH_STATICS,
			CLR_ETH_STATICS,
        }

        /// <summary>
        /// HD-PLC送信モード
        /// </summary>
        public HDPLC_ACCESS.HDPLCAccess.SendMode SendMode = HDPLC_ACCESS.HDPLCAccess.SendMode.SendMode_Ether;

        /// <summary>
        /// HD-PLC送信タイプ
        /// </summary>
        public HDPLC_ACCESS.HDPLCAccess.SendType SendType = HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Local;

        /// <summary>
        /// 送信結果
        /// </summary>
        public int SendResult = HDPLC_ACCESS.HDPLCAccess.FAILED;

        /// <summary>
        /// BuildInfoの取得
        /// </summary>
        public BuildInfo Build;

        /// <summary>
        /// 強制タイムアウト設定
        /// </summary>
        public int ExtendTimeout;

        /// <summary>
        /// 強制リトライ数設定
        /// </summary>
        public int ExtendRetry;

        /// <summary>
        /// PLCボード側から見たターゲットMACアドレス
        /// </summary>
        public string Mac;

        /// <summary>
        /// 生成時点のビルドバージョンで決定されたVCIDを保持する
        /// </summary>
        public int VCID;

        /// <summary>
        /// TypeとParamが生成時点で確定するなら以下に保持する
        /// 確定しないなら0xFF
        /// </summary>
        public int CommandType;
        /// <summary>
        /// Filled together with CommandType by the constructor's out arguments; both hold 0xFF when
        /// the matched row stores 0xFF or when the index is not found.
        /// </summary>
        public int CommandParam;

        /// <summary>
        /// Rawデータで使う定数
        /// </summary>
        public const int CMD_GET     = 0x00010000; // Getコマンド
        /// <summary>
        /// The flag constants correspond to the leading digit of the table codes: rows starting
        /// 0x1xxxx go with CMD_GET, 0x2xxxx with CMD_SET and 0x4xxxx with CMD_FIRMUP.
        /// </summary>
        public const int CMD_SET     = 0x00020000; // Setコマンド
        public const int CMD_FIRMUP  = 0x00040000; // FirmUP用コマンド
        /// <summary>
        /// Keeps bits 16 to 27, so 0x1A141 masks to 0x10000, while CMD_MASK below keeps 0xA141.
        /// </summary>
        public const int CMD_FLG_MASK= 0x0FFF0000; // フラグ判定用マスク
        /// <summary>
        /// CMD_MASK also serves as the not-found marker: GetVCIDWithTypeParam starts from it and
        /// rejects any code whose low 16 bits are all ones, as in the 0x1FFFF and 0x2FFFF rows.
        /// </summary>
        public const int CMD_MASK    = 0x0000FFFF; // コマンドコード判定用マスク
        /// <summary>
        /// The +1 that GetVCIDWithTypeParam adds to a table code ending in hex 0 sets exactly this
        /// bit, e.g. 0x1A140 becomes 0x1A141.
        /// </summary>
        public const int REQ_BIT     = 0x00000001; // 要求ビット
        public const int ANS_BIT     = 0x00000002; // 応答ビット


        /// <summary>
        /// Binds a command to one target MAC and build; the code is resolved here, so assigning a
        /// different Build later does not change VCID, CommandType or CommandParam.
        /// </summary>
        public AbstractHDPLCCmd(VCID_IDX vcid_idx, string mac , BuildInfo build)
        {
            Mac = mac;
            // Resetting to FAILED keeps IsValid false until a send stores 0 here.
            SendResult = HDPLC_ACCESS.HDPLCAccess.FAILED;
            Build = build;
            // ExtendTimeout and ExtendRetry start at 1 and -1; this class only stores them.
            ExtendTimeout = 1;
            ExtendRetry = -1;
            // Each new command starts as a local send over Ethernet; callers change SendMode and
            // SendType afterwards if needed.
            SendMode = HDPLC_ACCESS.HDPLCAccess.SendMode.SendMode_Ether;
            SendType = HDPLC_ACCESS.HDPLCAccess.SendType.SendType_Local;
            // Runs last so that Build is already assigned; build must be non-null whenever
            // vcid_idx has a table row, because IsE4() is called on it. A failed lookup leaves
            // VCID at -1.
            VCID = GetVCIDWithTypeParam(vcid_idx, Build, out CommandType, out CommandParam);
        }

        /// <summary>
        /// 送信先VCIDのビルドバージョンによって変更の入ったコマンドパケットを作る
        /// </summary>
        public virtual byte[] PackWriteData()
        {
            // Base default gives no packet body, so nothing is built unless an override supplies
            // one.
            return null;
        }

        /// <summary>
        /// 変更の入ったコマンド応答を読み込む
        /// </summary>
        public virtual bool UnpackReadData(byte[] read_data)
        {
            // Base default reports the response as not parsed.
            return false;
        }

        /// <summary>
        /// 変更の入ったコマンド応答の成否を返す
        /// </summary>
        public virtual int GetResult()
        {
            // Base default of -1 makes IsValid return false for any command that does not override
            // GetResult, even when SendResult is 0.
            return -1;
        }

        /// <summary>
        /// 実行が成功したかのフラグ!
        /// </summary>
        public bool IsValid()
        {
            // Both the transport result and the command's own result must be exactly 0; since
            // SendResult starts as FAILED, a command that was never sent is not valid.
            return (SendResult == 0 && GetResult() == 0) ? true : false;
        }

        /// <summary>
        /// ファームバージョンチェック
        /// デフォルトはtrue
        /// trueならチェック対象外なORチェック済み
        /// </summary>
        public virtual bool IsValidFirmVersion()
        {
            // Default true means no firmware restriction is applied.
            return true;
        }

        /// <summary>
        /// ファームバージョンチェック
        /// デフォルトはIsValidFirmVersionにお任せ
        /// </summary>
        public virtual bool IsValidFirmVersion(int versionID)
        {
            // Delegates to the parameterless overload, so an override of that overload alone gives
            // the same answer for every versionID.
            return IsValidFirmVersion();
        }

        /// <summary>
        /// システムコマンド発行をチェック
        /// システムコマンドはFIrmupコマンドを含まない！
        /// </summary>
        public virtual bool IsSystemCommand()
        {
            // Compares against SYSTEMCMD resolved with this instance's Build, which is 0x2DFF1 for
            // both columns; firmware write codes such as 0x46011 never equal it.
            return (VCID == GetVCID(VCID_IDX.SYSTEMCMD, Build));
        }

        /// <summary>
        /// Firmupコマンドの発行を判定
        /// </summary>
        public bool IsFirmupCommand()
        {
            // Tests the 0x40000 flag: SET_FIRMWARE resolves to 0x46011 and SET_BOOTLOADER to
            // 0x4CD11, both of which carry it, while get codes (0x1xxxx) and set codes (0x2xxxx)
            // do not.
            return ((VCID & CMD_FIRMUP) == CMD_FIRMUP);
        }

        /// <summary>
        /// 通信するパラメータフレームのサイズ
        /// </summary>
        public virtual int GetParamSize(byte[] read_data = null)
        {
            // Default parameter frame size of 4 bytes; read_data is ignored in this base version.
            return 4;
        }

        /// <summary>
        /// enumで指定されたコマンドのVCIDを取得する(ビルドバージョンの変更には対応しない)
        /// </summary>
        public static int GetVCID(VCID_IDX vcid_idx, BuildInfo build)
        {
            // Wrapper that discards type and param; it returns the same code, or -1, as
            // GetVCIDWithTypeParam.
            int type = 0;
            int param = 0;
            return GetVCIDWithTypeParam(vcid_idx, build, out type, out param);
        }

        /// <summary>
        /// enumで指定されたコマンドのVCIDを取得し，パケットに使用可能なVCIDを返す(ビルドバージョンの変更に対応)
        /// </summary>
        public static int GetVCIDWithTypeParam(VCID_IDX vcid_idx, BuildInfo build, out int type, out int param)
        {
            // Linear scan for the first row whose VCID_idx equals vcid_idx, taking the E4 column
            // when build.IsE4() is true. Starting vcid at CMD_MASK makes an unmatched index fail
            // the same check as a row marked 0x1FFFF. A usable code is returned plus one, e.g.
            // GET_REPEATER_MODE gives 0x1B1F1 on a non-E4 build and 0x1B041 on E4.
            int vcid = AbstractHDPLCCmd.CMD_MASK; // 不正な値で初期化
            // type and param stay 0xFF when no row matches; a matched row copies its own values,
            // which may themselves be 0xFF.
            type = 0xFF;
            param = 0xFF;

            // 入力されたcomに対応する定義を検索
            foreach (VCIDParam e in VCIDString_Multihop)
            {
                if (vcid_idx == e.VCID_idx)
                {
                    // build is dereferenced only here, inside a match.
                    if (build.IsE4()) vcid = e.VCID_E4Only;
                    else vcid = e.VCID;
                    type = e.ComType;
                    param = e.ComParam;
                    // The first matching row is used.
                    break;
                }
            }

            // 検索失敗
            if( ( vcid & AbstractHDPLCCmd.CMD_MASK ) == AbstractHDPLCCmd.CMD_MASK )
            {
                // Reached for an index with no row, or for a row with no code on this build, e.g.
                // GET_FLASH_NETLOGFUNC on a non-E4 build, where 0x1FFFF & 0xFFFF == 0xFFFF; in
                // that second case type and param already hold the row's values.
                return -1;
            }

            // 検索成功
            return vcid + 1;
        }

        /// <summary>
        /// 生のVCIDからenumで定義したIDを取得する(ビルドバージョンを気にしない利便性重視Function)
        /// </summary>
        public static VCID_IDX GetVCIDIdx(int vcid)
        {
            // Only the low 16 bits take part, so the get, set and firmware flags are dropped;
            // 0x1A141 and 0xA141 both give GET_STATUS.
            int vcid_raw = vcid & CMD_MASK;
            // -1 is not a declared member; it is what callers get when no row matches.
            VCID_IDX vcid_idx = (VCID_IDX)(-1);

            foreach (VCIDParam e in VCIDString_Multihop)
            {
                // Both columns are tried regardless of build. Rows sharing low 16 bits resolve to
                // the first such row: every 0x1CF10 and 0x2CF10 code gives GET_ROUTE_INFO, and
                // 0x2A120 gives INITIAL_DEFAULT rather than INITIAL_DEFAULT_TERM.
                if ((vcid_raw == ((e.VCID & CMD_MASK) + 1)) || (vcid_raw == ((e.VCID_E4Only & CMD_MASK) + 1)))
                {
                    vcid_idx = e.VCID_idx;
                    break;
                }
            }

            return vcid_idx;
        }

        /// <summary>
        /// 生のVCIDから大体の意味を取得する(ビルドバージョンを気にしない利便性重視Function)
        /// </summary>
        public static string GetVCIDString(int row_vcid)
        {
            // A code whose low 16 bits are all ones, such as GetRawVCID after a failed lookup (-1
            // & 0xFFFF), is reported as unknown without scanning.
            if ((row_vcid & CMD_MASK) == CMD_MASK)
                return "unknown";

            foreach (VCIDParam e in VCIDString_Multihop)
            {
                // row_vcid is compared unmasked against masked table codes plus one, so it must
                // already be reduced to 16 bits as GetRawVCID returns it: 0xA141 yields
                // GET_STATUS, while 0x1A141 matches no row. The first row wins among shared codes.
                if ((row_vcid == ((e.VCID & CMD_MASK) + 1)) || (row_vcid == ((e.VCID_E4Only & CMD_MASK) + 1)))
                    return e.VCIDString;
            }

            return "unknown";
        }

        /// <summary>
        /// 生のVCIDと，type,paramから大雑把な意味を取得する(1)
        /// </summary>
        public static string GetVCIDStringEx(int row_vcid, int type, int param)
        {
            // Same early exit as GetVCIDString for the all-ones marker.
            if ((row_vcid & CMD_MASK) == CMD_MASK)
                return "unknown";

            foreach (VCIDParam e in VCIDString_Multihop)
            {
                // Only the E4 column is checked, and type and param must match exactly, which
                // separates rows sharing a code: 0xCF11 with type 0x10 and param 0x02 gives
                // GET_MHP_STATUS, with type 0x00 and param 0xFF GET_ROUTE_INFO.
                if ((row_vcid == ((e.VCID_E4Only & CMD_MASK) + 1)) && (type == e.ComType) && (param == e.ComParam) )
                    return e.VCIDString;
            }

            return "unknown";
        }

        /// <summary>
        /// 送信したコードから大雑把な意味を取得する(2)
        /// </summary>
        public int GetRawVCID()
        {
            // After a failed lookup VCID is -1, giving 0xFFFF, which the string lookups report as
            // unknown; otherwise e.g. 0x1A141 gives 0xA141, the form GetVCIDString expects.
            return (VCID & CMD_MASK);
        }

        /// <summary>
        /// マルチホップ対応（IV-004）のVCID
        /// マルチホップ対応のビルドバージョンはbit調整のため1づつずれている
        /// E4IQでのみ応答成功するものはE4以降しか入れない
        /// マルチホップ以降のパケットはcomtypeとcomparamを持つ為、
        /// 0xFFが入ったものはコマンドパケットの生成後に書き換える必要がある
        /// </summary>
        protected struct VCIDParam
        {
            /// <summary>
            /// vcid_v102 fills VCID, the column read when build.IsE4() is false, and vcid_103e4
            /// fills VCID_E4Only.
            /// </summary>
            public VCIDParam(VCID_IDX idx,int vcid_v102, int vcid_103e4, int type, int param, string str)
            {
                VCID_idx = idx;
                VCID = vcid_v102;
                VCID_E4Only = vcid_103e4;
                ComType = type;
                ComParam = param;
                VCIDString = str;
            }
            /// <summary>
            /// Key matched by GetVCIDWithTypeParam, which is why the table order does not have to
            /// follow the enum order.
            /// </summary>
            public VCID_IDX VCID_idx ;
            /// <summary>
            /// Code for non-E4 builds, stored without the +1; low 16 bits of 0xFFFF mean the
            /// command has no code on those builds.
            /// </summary>
            public int VCID;
            /// <summary>
            /// Code for E4 builds in the same encoding; GetVCIDStringEx reads only this column.
            /// </summary>
            public int VCID_E4Only;
            /// <summary>
            /// 0xFF means the table does not fix the value; the constructor passes it through to
            /// CommandType, and ComParam likewise to CommandParam.
            /// </summary>
            public int ComType;
            public int ComParam;
            /// <summary>
            /// Display name returned by the string lookups; it may differ from the enum member,
            /// e.g. GET_IPSTACK_INFO is shown as GET_FLASH_IPSTACK_INFO.
            /// </summary>
            public string VCIDString;
        }
        /// <summary>
        /// (2)対応のため，配列を作る
        /// </summary>
        protected static VCIDParam[] VCIDString_Multihop = new VCIDParam[] {
                new VCIDParam(VCID_IDX.GET_MISC_INFO               , 0x1B020  , 0x1B020  , 0xFF, 0xFF, "GET_MISC_INFO"),
                new VCIDParam(VCID_IDX.GET_STATUS                  , 0x1A140  , 0x1A140  , 0xFF, 0xFF, "GET_STATUS"),
                new VCIDParam(VCID_IDX.GET_REPEATER_MODE           , 0x1B1F0  , 0x1B040  , 0xFF, 0xFF, "GET_REPEATER_MODE"),
                new VCIDParam(VCID_IDX.GET_ASSOCIATED_EQUIP        , 0x1A150  , 0x1A150  , 0xFF, 0xFF, "GET_ASSOCIATED_EQUIP"),
                new VCIDParam(VCID_IDX.GET_IMGVERSION              , 0x1A1F0  , 0x1A1F0  , 0xFF, 0xFF, "GET_IMGVERSION"),
                new VCIDParam(VCID_IDX.GET_IMGVERSION_EXT          , 0x1B090  , 0x1B090  , 0xFF, 0xFF, "GET_IMGVERSION_EXT"),
                new VCIDParam(VCID_IDX.GET_FLASH_SERIALNO          , 0x1A220  , 0x1A220  , 0xFF, 0xFF, "GET_FLASH_SERIALNO"),
                new VCIDParam(VCID_IDX.START_SEARCH_ETHLINKED_PLC  , 0x1A160  , 0x1B050  , 0xFF, 0xFF, "START_SEARCH_ETHLINKED_PLC"),     
                new VCIDParam(VCID_IDX.GET_ETHLINKED_PLC           , 0x1A170  , 0x1B060  , 0xFF, 0xFF, "GET_ETHLINKED_PLC"),
                new VCIDParam(VCID_IDX.GET_BUILD_INFO              , 0x1B080  , 0x1B080  , 0xFF, 0xFF, "GET_BUILD_INFO"),
                new VCIDParam(VCID_IDX.START_EASYSETUP             , 0x2A0A0  , 0x2A0A0  , 0xFF, 0xFF, "SATRT_EASYSETUP"),
                new VCIDParam(VCID_IDX.GET_FLASH_SERIALIF          , 0x1A930  , 0x1B240  , 0xFF, 0xFF, "GET_FLASH_SERIALIF"),
                new VCIDParam(VCID_IDX.SET_FLASH_SERIALIF          , 0x2A920  , 0x2B230  , 0xFF, 0xFF, "SET_FLASH_SERIALIF"),
                new VCIDParam(VCID_IDX.GET_FLASH_SERIAL_PROTOCOL   , 0x1B210  , 0x1B2C0  , 0xFF, 0xFF, "GET_FLASH_SERIAL_PROTOCOL"),
                new VCIDParam(VCID_IDX.SET_FLASH_SERIAL_PROTOCOL   , 0x2B200  , 0x2B2B0  , 0xFF, 0xFF, "SET_FLASH_SERIAL_PROTOCOL"),
                new VCIDParam(VCID_IDX.GET_FLASH_SERIAL_ADDR_ANALYSIS,0x1B340 , 0x1B340  , 0xFF, 0xFF, "GET_FLASH_SERIAL_ADDR_ANALYSIS"),
                new VCIDParam(VCID_IDX.SET_FLASH_SERIAL_ADDR_ANALYSIS,0x2B330 , 0x2B330  , 0xFF, 0xFF, "SET_FLASH_SERIAL_ADDR_ANALYSIS"),                
                new VCIDParam(VCID_IDX.GET_FLASH_GROUPID           , 0x1A970  , 0x1B2E0  ,0xFF, 0xFF, "GET_FLASH_GROUPID"),
                new VCIDParam(VCID_IDX.SET_FLASH_GROUPID           , 0x2A960  , 0x2B2D0  ,0xFF, 0xFF, "SET_FLASH_GROUPID"),
                new VCIDParam(VCID_IDX.GET_FLASH_SPEEDTEST_THRESHOLD, 0x1A990  , 0x1B300  ,0xFF, 0xFF, "GET_FLASH_SPEEDTEST_THRESHOLD"),
                new VCIDParam(VCID_IDX.SET_FLASH_SPEEDTEST_THRESHOLD, 0x2A980  , 0x2B2F0  ,0xFF, 0xFF, "SET_FLASH_SPEEDTEST_THRESHOLD"),
                new VCIDParam(VCID_IDX.GET_FLASH_AFCFUNC           , 0x1A9D0  , 0x1B280  ,0xFF, 0xFF, "GET_FLASH_AFCFUNC"),
                new VCIDParam(VCID_IDX.SET_FLASH_AFCFUNC           , 0x2A9C0  , 0x2B270  ,0xFF, 0xFF, "SET_FLASH_AFCFUNC"),
                new VCIDParam(VCID_IDX.GET_FLASH_AFC               , 0x1B3C0  , 0x1B3C0  ,0xFF, 0xFF, "GET_FLASH_AFC"),
                new VCIDParam(VCID_IDX.SET_FLASH_AFC               , 0x2B3D0  , 0x2B3D0  ,0xFF, 0xFF, "SET_FLASH_AFC"),
                new VCIDParam(VCID_IDX.GET_FLASH_STARTOPOLOGY      , 0x1A950  , 0x1B260  ,0xFF, 0xFF, "GET_FLASH_STARTOPOLOGY"),   
                new VCIDParam(VCID_IDX.SET_FLASH_STARTOPOLOGY      , 0x2A940  , 0x2B250  ,0xFF, 0xFF, "SET_FLASH_STARTOPOLOGY"),
                new VCIDParam(VCID_IDX.GET_FLASH_CYCRESETFUNC      , 0x1AA10  , 0x1B320  ,0xFF, 0xFF, "GET_FLASH_CYCRESETFUNC"),  
                new VCIDParam(VCID_IDX.SET_FLASH_CYCRESETFUNC      , 0x2AA00  , 0x2B310  ,0xFF, 0xFF, "SET_FLASH_CYCRESETFUNC"),
                new VCIDParam(VCID_IDX.GET_FLASH_CYCRESETFUNC_EXT  , 0x1B680  , 0x1B680  ,0xFF, 0xFF, "GET_FLASH_CYCRESETFUNC_EXT"),
                new VCIDParam(VCID_IDX.SET_FLASH_CYCRESETFUNC_EXT  , 0x2B690  , 0x2B690  ,0xFF, 0xFF, "SET_FLASH_CYCRESETFUNC_EXT"),
                new VCIDParam(VCID_IDX.GET_FLASH_NETLOGFUNC        , 0x1FFFF  , 0x1B360  ,0xFF, 0xFF, "GET_FLASH_NETLOGFUNC"),
                new VCIDParam(VCID_IDX.SET_FLASH_NETLOGFUNC        , 0x2FFFF  , 0x2B350  ,0xFF, 0xFF, "SET_FLASH_NETLOGFUNC"),
                new VCIDParam(VCID_IDX.GET_FLASH_SERLEDFUNC        , 0x1FFFF  , 0x1B380  ,0xFF, 0xFF, "GET_FLASH_SERLEDFUNC"),
                new VCIDParam(VCID_IDX.SET_FLASH_SERLEDFUNC        , 0x2FFFF  , 0x2B370  ,0xFF, 0xFF, "SET_FLASH_SERLEDFUNC"),        
                new VCIDParam(VCID_IDX.GET_DEBUG_LOG               , 0x1A500  , 0x1B100  ,0xFF, 0xFF, "GET_DEBUG_LOG"),               // IVで追加(v1.02)
                new VCIDParam(VCID_IDX.GET_NETWORK_LOG             , 0x1A510  , 0x1B110  ,0xFF, 0xFF, "GET_NETWORK_LOG"),             // IVで追加(v1.02)        
                new VCIDParam(VCID_IDX.GET_FLASH_IPSETTING         , 0x1FFFF  , 0x1B200  ,0xFF, 0xFF, "GET_FLASH_IPSETTING"),       
                new VCIDParam(VCID_IDX.GET_FLASH_TERMNAME          , 0x1FFFF  , 0x1B220  ,0xFF, 0xFF, "GET_FLASH_TERMNAME"),
                new VCIDParam(VCID_IDX.READ_MEM                    , 0x1C110  , 0x1C110  ,0xFF, 0xFF, "READ_MEM"),
                new VCIDParam(VCID_IDX.GET_IPSTACK_INFO            , 0x1B570  , 0x1B570  ,0xFF, 0xFF, "GET_FLASH_IPSTACK_INFO"),
                new VCIDParam(VCID_IDX.SET_IPSTACK_INFO            , 0x2B580  , 0x2B580  ,0xFF, 0xFF, "SET_FLASH_IPSTACK_INFO"),
                new VCIDParam(VCID_IDX.GET_IPSTACK_INFO_IPV6       , 0x1B5C0  , 0x1B5C0  ,0xFF, 0xFF, "GET_IPSTACK_INFO_IPV6"),
                new VCIDParam(VCID_IDX.GET_FLASH_QOS_POLICY_NUM    , 0x1A360  , 0x1A360  ,0xFF, 0xFF, "GET_FLASH_QOS_POLICY_NUM"),   // IVで追加(v1.02)
                new VCIDParam(VCID_IDX.GET_FLASH_QOS_POLICY_EXT    , 0x1B3A0  , 0x1B3A0  ,0xFF, 0xFF, "GET_FLASH_QOS_POLICY_EXT"),   // IVで追加(v1.02)
                new VCIDParam(VCID_IDX.SET_FLASH_QOS_POLICY_EXT    , 0x2B3B0  , 0x2B3B0  ,0xFF, 0xFF, "SET_FLASH_QOS_POLICY_EXT"),   // IVで追加(v1.02)
                new VCIDParam(VCID_IDX.DEL_FLASH_QOS_POLICY        , 0x2A380  , 0x2A380  ,0xFF, 0xFF, "DELT_FLASH_QOS_POLICY"),   // IVで追加(v1.02)
                new VCIDParam(VCID_IDX.GET_VLAN_INFO               , 0x1B5D0  , 0x1B5D0  ,0xFF, 0xFF, "GET_VLAN_INFO"),
                new VCIDParam(VCID_IDX.SET_VLAN_INFO               , 0x2B5E0  , 0x2B5E0  ,0xFF, 0xFF, "SET_VLAN_INFO"),
                new VCIDParam(VCID_IDX.GET_CINRMAP_2TO28           , 0x1A630  , 0x1A630  ,0xFF, 0xFF, "GET_CINRMAP_2TO28"),
                new VCIDParam(VCID_IDX.GET_CINRMAP_EXT             , 0x1B3E0  , 0x1B3E0  ,0xFF, 0xFF, "GET_CINRMAP_EXT"),
                new VCIDParam(VCID_IDX.GET_PHY_RATE                , 0x11700  , 0x11700  ,0xFF, 0xFF, "GET_PHY_RATE"),                //IVで追加(v1.02)
                new VCIDParam(VCID_IDX.GET_CE_PHY_RATE             , 0x1FFFF  , 0x1B390  ,0xFF, 0xFF, "GET_CE_PHY_RATE"),
                new VCIDParam(VCID_IDX.START_CHANNELESTIMATE       , 0x2A0E0  , 0x2A0E0  ,0xFF, 0xFF, "START_CHANNELESTIMATE"),
                new VCIDParam(VCID_IDX.GET_STREAMSTATISTICS        , 0x1A010  , 0x1A010  ,0xFF, 0xFF, "GET_STREAMSTATISTICS"),
                new VCIDParam(VCID_IDX.SET_FIRMWARE                , 0x46010  , 0x46010  ,0xFF, 0xFF, "SET_FIRMWARE"),             // IV後でIVで追加
                new VCIDParam(VCID_IDX.SET_FIRMWARE_EXT            , 0x46020  , 0x46020  ,0xFF, 0xFF, "SET_FIRMWARE_EX"),          // IV後でIVで追加
                new VCIDParam(VCID_IDX.SET_FIRMWARE_SIG            , 0x46030  , 0x46030  ,0xFF, 0xFF, "SET_FIRMWARE_SIG"),         // IV後でIVで追加
                new VCIDParam(VCID_IDX.SET_FIRMWARE_TH             , 0x460D0  , 0x460D0  ,0xFF, 0xFF, "SET_FIRMWARE_TH"),          // IV後でIVで追加
                new VCIDParam(VCID_IDX.SET_BOOTLOADER              , 0x4CD10  , 0x4CD10  ,0xFF, 0xFF, "SET_BOOTLOADER"),           //IVで追加(v1.02) →0xFFを適用
                new VCIDParam(VCID_IDX.SET_BOOTLOADER_SIG          , 0x4CD40  , 0x4CD40  ,0xFF, 0xFF, "SET_BOOTLOADER_SIG"),       //IVで追加(v1.02) →0xFFを適用
                new VCIDParam(VCID_IDX.RESET_SYS                   , 0x24000  , 0x24000  ,0xFF, 0xFF, "RESET_SYS"),                //IVで追加(v1.02)
                new VCIDParam(VCID_IDX.INITIAL_DEFAULT             , 0x2A120  , 0x2A120  ,0xFF, 0xFF, "INITIAL_DEFAULT"),          //IVで追加(v1.02)
                new VCIDParam(VCID_IDX.INITIAL_DEFAULT_EXT         , 0x2B630  , 0x2B630  ,0xFF, 0xFF, "INITIAL_DEFAULT_EXT"),      // IV後でIVで追加
                new VCIDParam(VCID_IDX.INITIAL_DEFAULT_WITH_RESET  , 0x2B010  , 0x2B010  ,0xFF, 0xFF, "INITIAL_DEFAULT_WITH_RESET"),      // IV後でIVで追加
                new VCIDParam(VCID_IDX.INITIAL_DEFAULT_TERM        , 0x2A120  , 0x2A120  ,0xFF, 0xFF, "INITIAL_DEFAULT_TERM"),
                new VCIDParam(VCID_IDX.CLEAR_EXTTUNE_INFO          , 0x2B560  , 0x2B560  ,0xFF, 0xFF, "CLEAR_EXTTUNE_INFO"),
                new VCIDParam(VCID_IDX.PLC_REMOTE                  , 0x23000  , 0x23000  ,0xFF, 0xFF, "PLC_REMOTE"),
                new VCIDParam(VCID_IDX.GET_FLASHPARAM              , 0x1A4A0  , 0x1A4A0  ,0xFF, 0xFF, "GET_FLASHPARAM"),           // IVで放置
                new VCIDParam(VCID_IDX.SET_FLASHPARAM              , 0x2A490  , 0x2A490  ,0xFF, 0xFF, "SET_FLASHPARAM"),           // IVで放置
                new VCIDParam(VCID_IDX.GET_FLASH_TERM_MACADDR      , 0x15900  , 0x15900  ,0xFF, 0xFF, "GET_FLASH_TERM_MACADDR"),
                new VCIDParam(VCID_IDX.GET_FLASH_TERM_INDIVIDUAL_KEY,0x15A00  , 0x15A00  ,0xFF, 0xFF, "GET_FLASH_TERM_INDIVIDUAL_KEY"),
                new VCIDParam(VCID_IDX.SET_FLASH_TERM_INFO         , 0x25700  , 0x25700  ,0xFF, 0xFF, "SET_FLASH_TERM_INFO"),
                new VCIDParam(VCID_IDX.DEL_FLASH_TERM_INFO         , 0x25800  , 0x25800  ,0xFF, 0xFF, "DEL_FLASH_TERM_INFO"),
                new VCIDParam(VCID_IDX.GET_FLASH_MASTER_ID         , 0x15C00  , 0x15C00  ,0xFF, 0xFF, "GET_FLASH_MASTER_ID"),
                new VCIDParam(VCID_IDX.SET_FLASH_MASTER_ID         , 0x25B00  , 0x25B00  ,0xFF, 0xFF, "SET_FLASH_MASTER_ID"),
                new VCIDParam(VCID_IDX.GET_FLASH_INDIVIDUAL_KEY    , 0x15400  , 0x15400  ,0xFF, 0xFF, "GET_FLASH_INDIVIDUAL_KEY"),
                new VCIDParam(VCID_IDX.SET_FLASH_INDIVIDUAL_KEY    , 0x25300  , 0x25300  ,0xFF, 0xFF, "SET_FLASH_INDIVIDUAL_KEY"),
                new VCIDParam(VCID_IDX.START_LED_TEST              , 0x2FFFF  , 0x2B070  ,0xFF, 0xFF, "START_LED_TEST"),
                new VCIDParam(VCID_IDX.SET_FLASH_POWERMAP_2TO28    , 0x2A6B0  , 0x2A6B0  ,0xFF, 0xFF, "SET_FLASH_POWERMAP_2TO28"),
                new VCIDParam(VCID_IDX.GET_FLASH_POWERMAP_2TO28    , 0x1A6A0  , 0x1A6A0  ,0xFF, 0xFF, "GET_FLASH_POWERMAP_2TO28"),
                new VCIDParam(VCID_IDX.START_POWERCTRLMODE_2TO28   , 0x2A610  , 0x2A610  ,0xFF, 0xFF, "START_POWERCTRLMODE_2TO28"),
                new VCIDParam(VCID_IDX.GET_POWERCTRLINFO_2to28     , 0x1A620  , 0x1A620  ,0xFF, 0xFF, "GET_POWERCTRLMODE"),
                new VCIDParam(VCID_IDX.STOP_POWERCTRLMODE          , 0x2A080  , 0x2A080  ,0xFF, 0xFF, "STOP_POWERCTRLMODE"),
                new VCIDParam(VCID_IDX.GET_AGCINFO                 , 0x1A1D0  , 0x1A1D0  ,0xFF, 0xFF, "GET_AGCINFO"),
                new VCIDParam(VCID_IDX.SYSTEMCMD                   , 0x2DFF0  , 0x2DFF0  ,0xFF, 0xFF, "SYSTEMCMD"),
                new VCIDParam(VCID_IDX.GET_ROUTE_INFO              , 0x1CF10  , 0x1CF10  , 0x00, 0xFF, "GET_ROUTE_INFO"), 
                new VCIDParam(VCID_IDX.GET_NEXT_ROUTE_INFO         , 0x1CF10  , 0x1CF10  , 0x01, 0xFF, "GET_NEXT_ROUTE_INFO"), 
                new VCIDParam(VCID_IDX.GET_MHP_PARAM               , 0x1CF10  , 0x1CF10  , 0x10, 0x00, "GET_MHP_PARAM"    ),
                new VCIDParam(VCID_IDX.SET_MHP_PARAM               , 0x2CF10  , 0x2CF10  , 0x11, 0x00, "SET_MHP_PARAM"    ),
                new VCIDParam(VCID_IDX.CLR_MHP_PARAM               , 0x2CF10  , 0x2CF10  , 0x14, 0x00, "CLR_MHP_PARAM"    ),
                new VCIDParam(VCID_IDX.GET_MHP_AUTHPARAM           , 0x1B590  , 0x1B590  , 0xFF, 0xFF, "GET_MHP_AUTHPARAM"),
                new VCIDParam(VCID_IDX.SET_MHP_AUTHPARAM           , 0x2B5A0  , 0x2B5A0  , 0xFF, 0xFF, "SET_MHP_AUTHPARAM"),
                new VCIDParam(VCID_IDX.CLR_MHP_AUTHPARAM           , 0x2B5B0  , 0x2B5B0  , 0x00, 0x00, "CLR_MHP_AUTHPARAM"),
                new VCIDParam(VCID_IDX.GET_MHP_STATUS              , 0x1CF10  , 0x1CF10  , 0x10, 0x02, "GET_MHP_STATUS"   ),
                new VCIDParam(VCID_IDX.GET_MHP_LOG                 , 0x2CF10  , 0x2CF10  , 0x10, 0x03, "GET_MHP_LOG"      ),
                new VCIDParam(VCID_IDX.CLR_MHP_LOG                 , 0x2CF10  , 0x2CF10  , 0x14, 0x03, "CLR_MHP_LOG"      ),
                new VCIDParam(VCID_IDX.GET_CONAPP_PARAM            , 0x1CF50  , 0x1CF50  , 0x10, 0x00, "GET_CONAPP_PARAM"   ),
                new VCIDParam(VCID_IDX.SET_CONAPP_PARAM            , 0x2CF50  , 0x2CF50  , 0x11, 0x00, "SET_CONAPP_PARAM"   ),
                new VCIDParam(VCID_IDX.GET_CONAPP_RECORDPARAM      , 0x1CF50  , 0x1CF50  , 0x10, 0x01, "GET_CONAPP_RECORDPARAM"),
                new VCIDParam(VCID_IDX.SET_CONAPP_RECORDPARAM      , 0x2CF50  , 0x2CF50  , 0x11, 0x01, "SET_CONAPP_RECORDPARAM"),
                new VCIDParam(VCID_IDX.CLR_CONAPP_PARAM            , 0x2CF50  , 0x2CF50  , 0x14, 0x00, "CLR_CONAPP_PARAM" ),
                new VCIDParam(VCID_IDX.GET_DEP_INFO                , 0x1B500  , 0x1B500  , 0xFF, 0xFF, "GET_DEP_INFO"),
                new VCIDParam(VCID_IDX.SET_DEP_INFO                , 0x2B510  , 0x2B510  , 0xFF, 0xFF, "SET_DEP_INFO"),
                new VCIDParam(VCID_IDX.GET_CEP_INFO                , 0x1B520  , 0x1B520  , 0xFF, 0xFF, "GET_CEP_INFO"),
                new VCIDParam(VCID_IDX.SET_CEP_INFO                , 0x2B530  , 0x2B530  , 0xFF, 0xFF, "SET_CEP_INFO"),
                new VCIDParam(VCID_IDX.GET_CEP_THRESH_INFO         , 0x1B540  , 0x1B540  , 0xFF, 0xFF, "GET_CEP_THRESH_INFO"),       // IVで追加(IV-AllBuild)
                new VCIDParam(VCID_IDX.SET_CEP_THRESH_INFO         , 0x2B550  , 0x2B550  , 0xFF, 0xFF, "SET_CEP_THRESH_INFO"),       // IVで追加(IV-AllBuild)
                new VCIDParam(VCID_IDX.TONEMAP_GENERATE            , 0x2A570  , 0x2A570  , 0xFF, 0xFF, "TONEMAP_GENERATE"),            // IVで追加(IV-AllBuild)
				new VCIDParam(VCID_IDX.GET_WOFDM_MODE              , 0x1B5F0  , 0x1B5F0  , 0xFF, 0xFF, "GET_WOFDM_MODE"),            // IVで追加(IV-AllBuild)
				new VCIDParam(VCID_IDX.SET_WOFDM_MODE              , 0x2B600  , 0x2B600  , 0xFF, 0xFF, "SET_WOFDM_MODE"),            // IVで追加(IV-AllBuild)
                new VCIDParam(VCID_IDX.GET_FLASH_BCCON             , 0x1B610  , 0x1B610  , 0xFF, 0xFF, "GET_FLASH_BCCON"),           // IVで追加
                new VCIDParam(VCID_IDX.SET_FLASH_BCCON             , 0x2B620  , 0x2B620  , 0xFF, 0xFF, "SET_FLASH_BCCON"),           // IVで追加
                new VCIDParam(VCID_IDX.GET_MAC_FILT                , 0x1B640  , 0x1B640  , 0xFF, 0xFF, "GET_MAC_FILT"),              // IVで追加
                new VCIDParam(VCID_IDX.SET_MAC_FILT                , 0x2B650  , 0x2B650  , 0xFF, 0xFF, "SET_MAC_FILT"),              // IVで追加
                new VCIDParam(VCID_IDX.GET_ETH_STATICS             , 0x1B660  , 0x1B660  , 0xFF, 0xFF, "GET_ETH_STATICS"),           // IVで追加
                new VCIDParam(VCID_IDX.CLR_ETH_STATICS             , 0x1B670  , 0x1B670  , 0xFF, 0xFF, "CLR_ETH_STATICS")            // IVで追加

        };
    }
}
