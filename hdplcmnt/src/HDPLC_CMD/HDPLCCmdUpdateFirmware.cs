/*
 * Sends a firmware image as the payload and reads a one-byte result from a 4-byte reply.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
	/// <summary>
	/// Firmware更新コマンドクラス
	/// </summary>
    public class HDPLCCmdUpdateFirmware : AbstractHDPLCCmd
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
		public HDPLCCmdUpdateFirmware(string mac, hdplcmnt.BuildInfo build_info, byte[] data) : 
		    base(AbstractHDPLCCmd.VCID_IDX.SET_FIRMWARE, mac, build_info)
		{
            this.Data = data;
		}

        public override byte[] PackWriteData()
        {
            // No copy is made, so the caller must not change the array before sending.
            return this.Data;
        }
		
		public override bool UnpackReadData(byte[] read_data)
		{
			if (read_data == null) 
			{
				return false;
			}
			// The null check and the length check both return false and leave Result untouched.
			// Only a 4-byte reply sets it.
			if (read_data.Length != CMD_LEN) 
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
