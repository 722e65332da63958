/*
 * Starts a channel estimate toward one PLC MAC address, sent in an 8-byte payload, and reads a
 * one-byte result from a 4-byte reply.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// 伝送測定コマンドクラス
    /// </summary>
    public class HDPLCCmdStartChannelestimate : AbstractHDPLCCmd
    {
        //--- For Write Action ---//
        public string PlcMacAddr; 	// TM-S3011:PlcMacAddr

        /// <summary>
        /// 書き込み:PLC MAC開始位置
        /// </summary>
        protected const int MAC_IDX = 0;

        /// <summary>
        /// 書き込み:PLC MACサイズ
        /// </summary>
        protected const int MAC_LEN = 6;

        /// <summary>
        /// 送信コマンドデータサイズ
        /// </summary>
        protected const int WRITE_LEN = 8;

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;

        //--- For Reply Action ---//
        //--- Result ---//
        public int Result = -1;			// TM-R011 0:SUCCESS

        //******************************************************
        public HDPLCCmdStartChannelestimate(string mac, hdplcmnt.BuildInfo build_info, string plc_mac_addr) : 
            base(AbstractHDPLCCmd.VCID_IDX.START_CHANNELESTIMATE, mac, build_info)
        {
            this.PlcMacAddr = plc_mac_addr;
        }

        public override byte[] PackWriteData()
        {
            byte[] write_data = new byte[WRITE_LEN];
            //--- PLC MAC Address ---//
            Array.Copy(hdplcmnt.Utility.Str2Byte(this.PlcMacAddr, ":", 16, MAC_LEN), 0, write_data, MAC_IDX, MAC_LEN);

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
    }
}
