/*
 * Starts a search by sending a one-byte response flag and three zero padding bytes, then reads a
 * one-byte result from a 4-byte reply. The command is limited to builds for which Build.IsE4()
 * holds.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    public class HDPLCCmdStartSearchEthlinkedPLC : AbstractHDPLCCmd
    {
        //--- For Write Action ---//
        public int rspFlg;		// TM-S923:rspFlg

        // 送信コマンドデータサイズ
        protected const int CMD_LEN = 4;

        //--- For Reply Action ---//
        //--- Result ---//
        public int Result = -1; // 0:SUCCESS

        //******************************************************
        public HDPLCCmdStartSearchEthlinkedPLC(string mac, hdplcmnt.BuildInfo build_info, bool rspflg) : 
            base(AbstractHDPLCCmd.VCID_IDX.START_SEARCH_ETHLINKED_PLC, mac, build_info)
        {
            // The boolean is inverted: true is stored and sent as 0, and false as 1.
            this.rspFlg = (rspflg == true) ? 0 : 1;
        }

        public override byte[] PackWriteData()
        {
            byte[] write_data = new byte[CMD_LEN];
            //--- write data ---//
            write_data[0] = (byte)this.rspFlg;
            write_data[1] = 0;		//padding
            write_data[2] = 0;		//padding
            write_data[3] = 0;		//padding

            return write_data;
        }
        public override bool UnpackReadData(byte[] read_data)
        {
            // Null, or any length other than 4, returns false and leaves Result unchanged.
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
        /// <summary>
        /// IsValidFirmVersioon
        /// 対象のファームウェアバージョンであるか
        /// </summary>
        /// <returns>成功結果をbool型で返す</returns>
        public override bool IsValidFirmVersion()
        {
            return Build.IsE4();
        }
    }
}
