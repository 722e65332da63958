/*
 * Requests the W-OFDM parameters and decodes the fixed 8-byte reply into the QUATRO clock, divider
 * and channel count, the long-range flag and the clock-select value. PackWriteData sends four zero
 * bytes, UnpackReadData fills the public fields, and IsValidFirmVersion allows the command only on
 * BCPv2 builds.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// WOFDMパラメータ取得コマンド
    /// </summary>
    public class HDPLCCmdGetWOFDMMode : AbstractHDPLCCmd
    {
        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// QUATRO用AFEクロック（W-OFDMのみ有効）
        /// </summary>
        public int qtrAfeClk = 0;

        /// <summary>
        /// QUATRO用分周数（W-OFDMのみ有効）
        /// </summary>
        public int qtrDivNum = 0;

        /// <summary>
        /// QUATRO用チャンネル数（W-OFDMのみ有効）
        /// </summary>
        public int qtrChNum = 0;

        /// <summary>
        /// 長距離モード０＝false，１＝True（W-OFDMのみ有効）
        /// </summary>
        public int longrangemode = 0;

        /// <summary>
        ///  クロック周波数選択情報0:20MHz 1:24MHz（W-OFDMのみ有効）
        /// </summary>
        public int plc_clk_sel = 0;

        /// <summary>
        /// 取得コマンドのパラメータ数
        /// </summary>
        protected const int CMD_LEN = 8;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdGetWOFDMMode(string mac, BuildInfo build_info) : base(VCID_IDX.GET_WOFDM_MODE, mac, build_info)
        {
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            // The request carries no parameters, only a 4-byte zero block.
            return new byte[]
            {
                0x00,
                0x00,
                0x00,
                0x00
            };
        }

        /// <summary>
        /// データ読み出しパラメータ取得
        /// </summary>
        /// <param name="read_data"></param>
        /// <returns></returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx;
            // Any reply other than exactly 8 bytes is rejected and leaves the fields at their
            // previous values.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            idx = 0;
            this.Result = read_data[idx++];
            // Byte 1 is skipped. The five settings come from bytes 2–6, and byte 7 is not read.
            idx++;
            this.qtrAfeClk = read_data[idx++];
            this.qtrDivNum = read_data[idx++];
            this.qtrChNum = read_data[idx++];
            this.longrangemode = read_data[idx++];
            this.plc_clk_sel = read_data[idx++];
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
        /// 拡張コマンドが使用できるバイルドか
        /// </summary>
        /// <returns></returns>
        public override bool IsValidFirmVersion()
        {
            // The command is valid only on BCPv2 builds.
            return Build.IsBCPv2();
        }

        /// <summary>
        /// 返信コマンドのパラメータ領域のサイズを取得する
        /// </summary>
        /// <returns></returns>
        public override int GetParamSize(byte[] read_data = null)
        {
            return CMD_LEN;
        }
    }
}
