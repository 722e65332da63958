/*
 * Sends a two-dimensional threshold table to an E4 build and reads the result byte from a 4-byte
 * reply. The constructor keeps a reference to the caller's array, so changes made to it before
 * PackWriteData are included in the packet. PackWriteData flattens the table in row order into a
 * fixed 72-byte request.
 */
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// 回線品質表設定コマンド
    /// </summary>
    public class HDPLCCmdSetCEPThreshInfo : AbstractHDPLCCmd
    {

        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// チャンネル推定の閾値
        /// </summary>
        public int[,] Thresh;

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetCEPThreshInfo(string mac, BuildInfo build_info, int[,] thresh) : base(VCID_IDX.SET_CEP_THRESH_INFO, mac, build_info)
        {
            // Result is set to -1 here rather than by a field initialiser, so it still means "no
            // reply yet" until UnpackReadData runs.
            this.Result = -1;
            this.Thresh = thresh;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>        
        public override byte[] PackWriteData()
        {
            // The request is always 72 bytes whatever the table size. Bytes after the table's last
            // element stay 0x00 from array initialisation.
            byte[] data = new byte[72];
            int idx = 0;
            for (int i = 0; i < this.Thresh.GetLength(0); i++)
            {
                for (int j = 0; j < this.Thresh.GetLength(1); j++)
                {
                    // Elements are written row by row and each is cut to its low 8 bits. A 2×3
                    // table fills bytes 0–5 as [0,0],[0,1],[0,2],[1,0],[1,1],[1,2], and a value of
                    // 256 is sent as 0.
                    data[idx++] = (byte)this.Thresh[i, j];
                }
            }
            //残りは0x00
            return data;
        }

        /// <summary>
        /// データ読み出しパラメータ取得
        /// </summary>
        /// <param name="read_data"></param>
        /// <returns></returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx;
            /* 受信パラメータチェック */
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            /* パラメータ読み出し */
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
            // The command is valid only on E4 builds.
            return Build.IsE4();
        }
    }
}
