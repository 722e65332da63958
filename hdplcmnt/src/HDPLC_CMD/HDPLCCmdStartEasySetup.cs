/*
 * Starts easy setup with a payload of four zero bytes and takes byte 0 of a 4-byte reply as
 * Result. Null or other lengths return false and leave Result at -1 or its previous value.
 */
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// かんたんセットアップ開始コマンドクラス
    /// </summary>
    public class HDPLCCmdStartEasySetup : AbstractHDPLCCmd
    {
        public int Result = -1;			// TM-R074 0:SUCCESS

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;

        //***********************************************
        public HDPLCCmdStartEasySetup(string mac, hdplcmnt.BuildInfo build_info) : 
            base(AbstractHDPLCCmd.VCID_IDX.START_EASYSETUP, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            return new byte[CMD_LEN];
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN) 
            {
                return false;
            }

            int idx = 0;
            //-----------
            this.Result = read_data[idx++];
            //-----------

            return true;
        }

        /// <summary>
        /// GetResult
        /// </summary>
        /// <returns>成功結果をint型で返す 0:SUCCESS</returns>
        public override int GetResult()
        {
            return this.Result;
        }
    }
}
