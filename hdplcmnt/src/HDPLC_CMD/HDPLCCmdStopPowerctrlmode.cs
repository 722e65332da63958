/*
 * Ends power control mode by sending four zero bytes and storing byte 0 of a 4-byte reply in
 * Result. Null or other lengths return false without touching Result.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// 送電量制御モード終了クラス
    /// </summary>
    public class HDPLCCmdStopPowerctrlmode : AbstractHDPLCCmd
    {
        //--- For Write Action ---//
        // 送信コマンドデータサイズ
        protected const int CMD_LEN = 4;

        //--- For Reply Action ---//
        //--- Result ---//
        public int Result = -1;         // TM-R088 0:SUCCESS
        //**********************************************
        public HDPLCCmdStopPowerctrlmode(string mac, hdplcmnt.BuildInfo build_info) : 
            base(AbstractHDPLCCmd.VCID_IDX.STOP_POWERCTRLMODE, mac, build_info)
        {
        }
        public override byte[] PackWriteData()
        {
            return new byte[]{ 0, 0, 0, 0};
        }

        public override bool UnpackReadData(byte[] read_data)
        {
           if (read_data == null || read_data.Length != CMD_LEN) 
           {
               return false;
           }
           
           this.Result = read_data[0];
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
