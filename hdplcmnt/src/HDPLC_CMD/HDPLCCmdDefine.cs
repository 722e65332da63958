/*
 * Declares the constants and small data types that the PLC command, runner and manager code share.
 * These are relay (multi-hop) parameter numbers and their setting values, a fixed position and
 * size for the relay parameter command, flash parameter item numbers, reply and tone-map request
 * codes, a build-info feature flag, and the record for one IPv6 address prefix entry. Nothing here
 * holds state or runs logic, so any value changed here must also be matched by the code that reads
 * it.
 */
namespace HDPLC_CMD
{
    /// <summary>
    /// PLCパラメータ定義
    /// </summary>
    public class PLCParamDataDef
    {
        /// <summary>
        /// 中継器パラメータ(CMSR)のパラメータ番号。HDPLCMngPLCTerminal.SetObj(HDPLCCmdGetMHPParam)
        /// の番号と MHPParamCMSR のサイズ辞書に合わせる。0x12～0x14、0x28、0x29、0x40～0x43 は CMSRv2 のみ
        /// </summary>
        public enum eMHP_CMSR_PARAM_ID
        {
            /// <summary>
            /// Values are explicit and not contiguous: nothing is defined for 0x06–0x0F, 0x15–0x1F
            /// or 0x2A–0x3F, so a raw number in those gaps cast to this enum has no member name.
            /// </summary>
            HELLO_INTERVAL = 0x01,
            TOPOLOGYREPORT_INTERVAL = 0x02,
            ROUTE_VALIDCOUNT = 0x03,
            SLOWMODE_RATIO = 0x04,
            HELLO_MAXCOUNT = 0x05,
            MAX_UCSEND_COUNT = 0x10,
            FL_WAIT_SLOT_NUM = 0x11,
            UCAST_RELAY_MODE = 0x12,
            MCAST_RELAY_MODE = 0x13,
            MCAST_MAX_RELAY_NUM = 0x14,
            LINK_RAWCOST_ALPHA = 0x20,
            ROUTE_COST_ALPHA = 0x21,
            LINK_NOTIFIED_ADVANTAGE = 0x22,
            LINK_2WAY_ADVANTAGE = 0x23,
            LINK_RAWCOST_PENALTY = 0x24,
            LINK_RAWCOST_NOTIFIEDTHRESHOLD = 0x25,
            LINK_RAWCOST_LOWERTHRESHOLD = 0x26,
            LINK_UPPER_HIGH_PRIORITY = 0x27,        // 6バイトのMAC(ビッグエンディアン)
            LINK_RAWCOST_HIGH_PRIORITY_VALID = 0x28,
            LINK_RAWCOST_HIGH_PRIORITY_INVALID = 0x29,
            BIDIRECTIONAL_LINK_HOLD = 0x40,         // 双方向リンクホールド(eTermComEnabled)
            LINK_RAWCOST_NEIGHBOR_VALID = 0x41,
            LINK_RAWCOST_NEIGHBOR_INVALID = 0x42,
            LINK_RAWCOST_ROUTE_ERR_THRESHOLD = 0x43,
        }

        /// <summary>
        /// 双方向リンクホールドの設定値(offはVERSION_NG、onはVERSION_COMPLETE)
        /// </summary>
        public enum eTermComEnabled
        {
            VERSION_NG = 0,
            VERSION_COMPLETE = 1,
        }

        /// <summary>
        /// 制限フィルタ(2:制限フィルタ解除ON、1:解除OFF)
        /// </summary>
        public enum eTermLimitFlag
        {
            LIMITFILTER_ON = 1,
            LIMITFILTER_OFF = 2,
        }
    }

    /// <summary>
    /// 中継器パラメータ設定コマンドのパラメータ開始位置(MHPParamCMSR の offset)
    /// </summary>
    public static class PLC_CMD_ID_M1
    {
        public const int MHP_CMSR_SET_REG = 8;
    }

    /// <summary>
    /// 中継器パラメータ設定コマンドの値サイズ(MHPParamCMSR の data_size)
    /// </summary>
    public static class PLC_CMD_ID
    {
        public const int MAX_PLC_CMD_ID = 7;
    }

    /// <summary>
    /// GET_FLASHPARAM / SET_FLASHPARAM の項目番号
    /// </summary>
    public enum FlashParamIdx
    {
        /// <summary>
        /// No item 2 is defined here, so the item numbers do not form a dense range that could be
        /// looped over.
        /// </summary>
        IP = 1,
        NAME = 3,
        IPV6 = 4,
    }

    /// <summary>
    /// 応答コード(0:正常、それ以外:失敗)
    /// </summary>
    public enum REPLY_CODE
    {
        E_RCODE_SUCCESS = 0,
        /// <summary>
        /// Gets the value 1 implicitly from the member before it; any other nonzero reply has no
        /// name in this enum.
        /// </summary>
        E_RCODE_FAILURE,
    }

    /// <summary>
    /// トーンマップ生成コマンドの要求種別(初回は開始、2回目以降は再開)
    /// </summary>
    public enum VSTYPE_CMD_STATE
    {
        E_VSTYPECMD_STATE_START = 0,
        /// <summary>
        /// Implicitly 1, following START = 0, so a first request sends 0 and every later one sends
        /// 1.
        /// </summary>
        E_VSTYPECMD_STATE_RESTART,
    }
}

namespace hdplcmnt
{
    /// <summary>
    /// GET_BUILD_INFO の機能有無(E4Function 等、1:あり)
    /// </summary>
    public enum HDPLCEnumOptionalFunctionSupported
    {
        TYPE_HD_PLC_MODEM = 1,
    }

    /// <summary>
    /// IPv6アドレスプレフィックスエントリ(GET_IPSTACK_INFO_IPV6 応答の1件)
    /// </summary>
    public class ip6AddrPrefixEntry
    {
        /// <summary>
        /// Both 16-byte arrays are allocated per instance by their field initializers, so each
        /// entry owns its own buffers; 16 bytes is the length of one IPv6 address.
        /// </summary>
        public byte[] addrPrefix = new byte[16];
        public int addrPrefixLen;
        public int addrPrefixState;
        public byte[] ip6Addr = new byte[16];
    }
}
