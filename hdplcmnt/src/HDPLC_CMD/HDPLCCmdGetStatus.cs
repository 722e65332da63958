/*
 * Builds the status-request packet and decodes the device's status reply into public fields: the
 * response header, Ethernet state, own and master MAC addresses, firmware strings, and an optional
 * block of extended multi-hop and QUATRO fields. The constructor stores the request flag and
 * records whether the build is BCPv2. PackWriteData puts that flag into the 4-byte request.
 * UnpackReadData checks the reply length against the extension flag the reply itself carries, then
 * reads fields at fixed offsets. GetResult and the Is… helpers only read values that
 * UnpackReadData has set, so until a reply is unpacked they see the -1 defaults and return false.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// システムの状態取得コマンド
    /// </summary>
    public class HDPLCCmdGetStatus : AbstractHDPLCCmd
    {

        /// <summary>
        /// 拡張フラグ0:OFF 1:ON
        /// </summary>
        public int extFlg = 0;

        /// <summary>
        /// マスターモード
        /// </summary>
        public const int MODE_MASTER = 1;

        /// <summary>
        /// ターミナルモード
        /// </summary>
        public const int MODE_TERMINAL = 0;

        /// <summary>
        /// リピーターではない
        /// </summary>
        public const int REPEATER_ID_NOTREPEATER = 0;

        /// <summary>
        /// リピーター
        /// </summary>
        public const int REPEATER_ID_REPEATER = 1;

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// 同一グループ情報登録有無
        /// </summary>
        public int RegisterdInfo = -1;

        /// <summary>
        /// イーサネットリンクアップ情報
        /// </summary>
        public int EthLinkUp = -1;

        /// <summary>
        /// Ether速度及び二重方式
        /// </summary>
        public int EthSpdDpx = -1;

        /// <summary>
        /// 超多重モード
        /// </summary>
        public int MultipleMode = -1;

        /// <summary>
        /// 認証モード
        /// </summary>
        public int AuthMode = -1;

        /// <summary>
        /// 自MACアドレス
        /// </summary>
        public string SelfMacAddr = "";

        /// <summary>
        /// 制御ファーム情報
        /// </summary>
        public string MainVersion = "";

        /// <summary>
        /// 制御ブート情報
        /// </summary>
        public string BootVersion = "";

        /// <summary>
        /// ブロードキャスト受信状態
        /// </summary>
        public int RcvBcStatus = -1;

        /// <summary>
        /// 端末モード
        /// </summary>
        public int MtMode = -1;

        /// <summary>
        /// マスターMACアドレス
        /// </summary>
        public string MstMacAddr = "";

        /// <summary>
        /// リピータフラグ
        /// </summary>
        public int Is_Repeater = -1;

        /// <summary>
        /// 端末種別（コンセントレータ、リピータ、通常端末）
        /// </summary>
        public int TermMode = -1;

        /// <summary>
        /// 拡張フラグ（レスポンスの拡張カスタムの）
        /// </summary>
        public int ExtFlg = -1;

        /// <summary>
        /// MultiHop 
        /// </summary>
        public int MhpMode = -1;

        /// <summary>
        /// QUATROモード
        /// </summary>
        public int QuatroMode = -1;

        /// <summary>
        /// QUATROのAFEクロック
        /// </summary>
        public int QuatroAfeClk = -1;

        /// <summary>
        /// QUATROの分周数
        /// </summary>
        public int QuatroDivNum = -1;

        /// <summary>
        /// QUATROのチャネル数
        /// </summary>
        public int QuatroChNum = -1;

        /// <summary>
        /// QUATROのFH8モード
        /// </summary>
        public int QuatroFH8Mode = -1;

        /// <summary>
        /// QUATROのAES/GCMモード
        /// </summary>
        public int QuatroAesGcmMode = -1;

        /// <summary>
        /// QUATROのリッスンフラグ
        /// </summary>
        public int QuatroListenFlg = -1;

        /// <summary>
        /// 取得コマンドのパラメータ数
        /// </summary>
        protected const int CMD_BCP2EXT_LEN = 196;

        /// <summary>
        /// 取得コマンドのパラメータ数
        /// </summary>
        protected const int CMD_LEN = 124;

        /// <summary>
        /// 制御ファーム
        /// </summary>
        protected const int MAIN_VERSION_LEN = 32;

        /// <summary>
        /// 制御ブート情報
        /// </summary>
        protected const int BOOT_VERSION_LEN = 32;

        /// <summary>
        /// 受信したレスポンスがレスポンスの拡張カスタムか
        /// </summary>
        protected bool IsBCP2 = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdGetStatus(string mac, BuildInfo build_info, int extflg = 0) : base(VCID_IDX.GET_STATUS, mac, build_info)
        {
            // IsBCP2 starts out true for BCPv2 builds; UnpackReadData can also turn it on later
            // when a reply carries the extension flag.
            if (build_info.IsBCPv2())
            {
                IsBCP2 = true;
            }
            // extFlg is the lowercase request-side flag that goes into the packet; ExtFlg is the
            // capitalised field that holds the flag read back from the reply.
            this.extFlg = extflg;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            // The request is 4 bytes: the request flag truncated to a byte, then three zero bytes.
            byte[] ret = new byte[] 
            {
                (byte) this.extFlg,
		        0x00,
		        0x00,
		        0x00
            };

            return ret;
        }

        /// <summary>
        /// データ読み出しパラメータ取得
        /// </summary>
        /// <param name="read_data"></param>
        /// <returns></returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            // param_len comes from GetParamSize, which reads ExtFlg before this reply has updated
            // it. It is 196 only if an earlier unpack stored ExtFlg == 1; otherwise it is 124.
            int idx;
            /* 受信パラメータチェック */
            int param_len = this.GetParamSize();
            if (read_data == null)
            {
                return false;
            }
            /* パラメータ読み出し */
            idx = 0;
            // Bytes 0–2 (result, terminal type, extension flag) are read before any length check,
            // because the flag decides which length is valid.
            this.Result = read_data[idx++];
            this.TermMode = read_data[idx++];
            this.ExtFlg = read_data[idx++];
            // With flag 0 the reply must be exactly 124 bytes. With any flag it must be at least
            // param_len. Flag 1 is checked separately below.
            if ((this.ExtFlg == 0 && read_data.Length != CMD_LEN) ||
             read_data.Length < param_len)
            {
                return false;
            }
            if (this.ExtFlg == 1)
            {
                if (read_data.Length != CMD_BCP2EXT_LEN)
                {
                    return false;
                }
                // An extended reply marks this command as BCPv2 whatever the build reported in the
                // constructor.
                IsBCP2 = true;
            }
            // Byte 3 is skipped, so the fields below start at offset 4.
            idx++;
            this.RegisterdInfo = read_data[idx++];
            this.EthLinkUp = read_data[idx++];
            // Little-endian 16-bit value: bytes 6–7 holding 0x10, 0x00 give 16. C# evaluates the
            // two operands left to right, so the first idx++ reads the low byte.
            this.EthSpdDpx = read_data[idx++] + (read_data[idx++] << 8);
            this.MultipleMode = read_data[idx++];
            this.AuthMode = read_data[idx++];
            // Bytes 10–15 become an upper-case, colon-separated hex string, for example
            // 00:1A:2B:3C:4D:5E.
            this.SelfMacAddr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
               read_data[idx++], read_data[idx++], read_data[idx++],
               read_data[idx++], read_data[idx++], read_data[idx++]);
            // MainVersion is taken from bytes 16–47.
            this.MainVersion = Utility.Byte2Str(read_data, idx, MAIN_VERSION_LEN);
            idx += MAIN_VERSION_LEN;
            // The index moves past bytes 48–79 as well, so BootVersion is read from bytes 80–111.
            idx += BOOT_VERSION_LEN;
            this.BootVersion = Utility.Byte2Str(read_data, idx, BOOT_VERSION_LEN);
            idx += BOOT_VERSION_LEN;
            this.RcvBcStatus = read_data[idx++];
            // Only bit 0 is kept, so after an unpack MtMode is 0 or 1 and exactly one of
            // IsMasterMode or IsTerminalMode returns true.
            this.MtMode = 0x01 & read_data[idx++];
            this.MstMacAddr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
                 read_data[idx++], read_data[idx++], read_data[idx++],
                 read_data[idx++], read_data[idx++], read_data[idx++]);
            // The extended fields occupy bytes 120–127 and are read only when the flag is 1. In a
            // 124-byte reply, bytes 120–123 are left unread.
            if (this.ExtFlg == 1) /* 拡張対応 */
            {
                this.MhpMode = read_data[idx++];
                this.QuatroMode = read_data[idx++];
                this.QuatroAfeClk = read_data[idx++];
                this.QuatroDivNum = read_data[idx++];
                this.QuatroChNum = read_data[idx++];
                this.QuatroFH8Mode = read_data[idx++];
                this.QuatroAesGcmMode = read_data[idx++];
                this.QuatroListenFlg = read_data[idx++];
            }
            return true;
        }

        /// <summary>
        /// リターンコードを返す
        /// </summary>
        /// <returns></returns>
        public override int GetResult()
        {
            return this.Result;
        }

        /// <summary>
        /// 返信コマンドのパラメータ領域のサイズを取得する
        /// </summary>
        /// <returns></returns>
        public override int GetParamSize(byte[] read_data = null)
        {
            int ret;
            // This follows the flag from the reply, not the request flag extFlg; before any unpack
            // ExtFlg is -1 and the size is 124.
            if (this.ExtFlg == 1)
            {
                ret = CMD_BCP2EXT_LEN;
            }
            else
            {
                ret = CMD_LEN;
            }
            return ret;
        }

        /// <summary>
        /// 端末がマスターモードか
        /// </summary>
        /// <returns></returns>
        public bool IsMasterMode()
        {
            // Returns false while MtMode still holds its initial -1.
            if (this.MtMode == MODE_MASTER)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 端末がターミナルモード
        /// </summary>
        /// <returns></returns>
        public bool IsTerminalMode()
        {
            if (this.MtMode == MODE_TERMINAL)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// リピーターか
        /// </summary>
        /// <returns></returns>
        public bool IsRepeater()
        {
            // Is_Repeater starts at -1 and UnpackReadData does not assign it, so this returns true
            // only if a caller has set the field to 1.
            if (this.Is_Repeater == REPEATER_ID_REPEATER)
            {
                return true;
            }
            return false;
        }
    }
}
