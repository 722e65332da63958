/*
 * Sends the given bytes unchanged as the payload for this firmware command and reads a one-byte
 * result from a 4-byte reply.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
	/// <summary>
	/// Firmwareスレッショルド生成。コマンドクラス
	/// </summary>
    public class HDPLCCmdUpdateFirmwareTh : AbstractHDPLCCmd
	{
		//## For Write Action ##//
		public byte[] Data;
		//## For Reply Action ##//
		//## Result ##//
		public int Result = -1;		//SUCCESS格納
		
  		/// <summary>
		/// 送信コマンドコードサイズ
		/// </summary>
		protected const int CMD_LEN = 4;

		//**********************************************
		public HDPLCCmdUpdateFirmwareTh(string mac, hdplcmnt.BuildInfo build_info, byte[] data) : 
		    base(AbstractHDPLCCmd.VCID_IDX.SET_FIRMWARE_TH, mac, build_info)
		{
            this.Data = data;
		}

        public override byte[] PackWriteData()
        {
            // Returns the same array the constructor received, not a copy.
            return this.Data;
        }

		public override bool UnpackReadData(byte[] read_data)
		{
			// Replies that are null or not 4 bytes are rejected without changing Result.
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
