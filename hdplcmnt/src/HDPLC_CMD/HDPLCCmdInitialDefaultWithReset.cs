/*
 * Sends a defaulting-with-reset request whose single parameter byte is a reset mode, and reads a
 * 4-byte reply containing a result code. The mode is chosen in the constructor and written as the
 * first request byte. IsValidFirmVersion limits the command to E4 builds.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// Holds the chosen mode from construction until PackWriteData. Result stays -1 until
    /// UnpackReadData accepts a reply.
    /// </summary>
    public class HDPLCCmdInitialDefaultWithReset : AbstractHDPLCCmd
    {
        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// リセットモード
        /// E4制御ファームで、情報パラメータの初期化及びシステムのリセットを行う
        /// 0:全初期化
        /// 1:置換情報クリア
        /// 2:機能ロック（DLC LOCK）領域クリア
        /// </summary>
        public INITALMODE ResetMode = INITALMODE.E4;

        /// <summary>
        /// リセットモード
        /// </summary>
        public enum INITALMODE
        {
            /// <summary>
            /// The enum values are the byte values sent: 0, 1 and 2.
            /// </summary>
            COMPLETE = 0,
            FULL = 1,
            E4 = 2,
        }

        /// <summary>
        /// デフォルト化コマンドのパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdInitialDefaultWithReset(string mac, BuildInfo build_info, INITALMODE initmode) : base(VCID_IDX.INITIAL_DEFAULT_WITH_RESET, mac, build_info)
        {
            // The constructor argument replaces the field's E4 default, so the default is never
            // the value that gets sent.
            this.ResetMode = initmode;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            // The request is the mode's numeric value in byte 0 followed by three zero bytes; for
            // example, FULL gives 01 00 00 00.
            return new byte[] {
		        (byte) this.ResetMode,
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
            int idx = 0;
            // Only an exactly 4-byte reply is accepted.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            idx = 0;

            this.Result = read_data[idx++];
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
            // The command is accepted only on E4 builds.
            return Build.IsE4();
        }
    }
}
