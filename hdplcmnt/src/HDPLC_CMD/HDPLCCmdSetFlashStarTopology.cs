using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// スタートポロジ設定コマンドクラス
    /// </summary>
    public class HDPLCCmdSetFlashStarTopology : AbstractHDPLCCmd
    {
        //--- For Write Action ---//
        public int StarTopology = -1;	// TM-S880:StarTopology

        //--- For Reply Action ---//
        //--- Result ---//
        public int Result = -1;			// 0:SUCCESS

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;

        //******************************************************
        public HDPLCCmdSetFlashStarTopology(string mac, hdplcmnt.BuildInfo build_info, int star_topology)
            : base(AbstractHDPLCCmd.VCID_IDX.SET_FLASH_STARTOPOLOGY, mac, build_info)
        {
            // Only the low byte of this value is sent; PackWriteData masks it with 0xFF, so values
            // above 255 wrap.
            this.StarTopology = star_topology;
        }

        /// <summary>
        /// PackWriteData
        /// write data byte convert
        /// </summary>
        public override byte[] PackWriteData()
        {
            int idx = 0;
            // The payload is always CMD_LEN (4) bytes: the topology byte first, then three zero
            // bytes.
            byte[] write_data = new byte[CMD_LEN];
            //----------------//
            //  write data
            //----------------//
            write_data[idx++] = (byte)(this.StarTopology & 0xFF);
            //-----------
            return write_data;
        }

        /// <summary>
        /// UnpackReadData
        /// read data byte convert
        /// </summary>
        public override bool UnpackReadData(byte[] read_data)
        {
            // The reply must be exactly CMD_LEN bytes; any other length is rejected and Result
            // keeps its previous value (-1 if never parsed).
            if (read_data == null || read_data.Length != CMD_LEN) 
            {
                return false;
            }

            // Only the first reply byte is read as the result, where 0 means success; the
            // remaining bytes are ignored.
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
