/*
 * Sends a bootloader image as the payload, exactly as given, and reads a one-byte result from a
 * 4-byte reply.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
	/// <summary>
	/// Bootloader更新コマンドクラス
	/// </summary>
    public class HDPLCCmdUpdateBootloader : AbstractHDPLCCmd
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
		public HDPLCCmdUpdateBootloader(string mac, hdplcmnt.BuildInfo build_info, byte[] data) : 
		    base(AbstractHDPLCCmd.VCID_IDX.SET_BOOTLOADER, mac, build_info)
		{
            this.Data = data;
		}
		
		public override byte[] PackWriteData()
		{
			// Returns the caller's array itself, not a copy, so any change made to it after
			// construction is what gets sent.
			return this.Data;
		}
        
		public override bool UnpackReadData(byte[] read_data)
		{
            // Null, or any length other than 4, returns false and keeps Result.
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
