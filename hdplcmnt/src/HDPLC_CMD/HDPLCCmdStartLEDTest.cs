using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// LEDテスト開始コマンドクラス
    /// </summary>
    public class HDPLCCmdStartLEDTest : AbstractHDPLCCmd
    {
        //--- For Write Action ---//
        public int TimingPeriod = -1;	// TM-S881:TimingPeriod

        //--- For Reply Action ---//
        //--- Result ---//
        public int Result = -1;			// 0:SUCCESS

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;

        //******************************************************
        public HDPLCCmdStartLEDTest(string mac, hdplcmnt.BuildInfo build_info, int timing_period) : 
            base(AbstractHDPLCCmd.VCID_IDX.START_LED_TEST, mac, build_info)
        {
            this.TimingPeriod = timing_period;
        }

        /// <summary>
        /// PackWriteData
        /// write data byte convert
        /// </summary>
        public override byte[] PackWriteData()
        {
            int idx = 0;
            // This reassignment changes nothing, because idx is already 0.
            idx = 0;
            byte[] write_data = new byte[4];
            // Only the low byte of the period is sent; bytes 1-3 of the payload stay zero.
            write_data[idx++] = (byte)(this.TimingPeriod & 0xFF);			//--BYTE
            // The index advance only mirrors the 4-byte layout; nothing is written after it.
            idx += 3;														//--Padding
            //-----------
            return write_data;
        }

        /// <summary>
        /// UnpackReadData
        /// read data byte convert
        /// </summary>
        public override bool UnpackReadData(byte[] read_data)
        {
           // A reply must be exactly CMD_LEN bytes to be accepted.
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
