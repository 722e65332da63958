/*
 * Sends bootloader signature bytes unchanged as the payload and stores byte 0 of a 4-byte reply as
 * Result.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
	/// <summary>
	/// Bootloaderシグネチャ更新コマンドクラス
	/// </summary>
    public class HDPLCCmdUpdateBootloaderSignature : AbstractHDPLCCmd
	{
        /// <summary>
        /// For Write Action
        /// </summary>
        public byte[] Data;     // 書き込み情報格納

        /// <summary>
        /// For Reply Action
        /// </summary>
		public int Result = -1; // SUCCESS格納
		
  		/// <summary>
		/// 送信コマンドコードサイズ
		/// </summary>
		protected const int CMD_LEN = 4;

		//***********************************************
		public HDPLCCmdUpdateBootloaderSignature(string mac, hdplcmnt.BuildInfo build_info, byte[] data) : 
		    base(AbstractHDPLCCmd.VCID_IDX.SET_BOOTLOADER_SIG, mac, build_info)
		{
            this.Data = data;
		}

        public override byte[] PackWriteData()
        {
            // The stored array is passed through by reference. A null array yields a null payload.
            return this.Data;
        }

		public override bool UnpackReadData(byte[] read_data)
		{
            // Replies that are null or not 4 bytes long are rejected, and Result stays at -1 or
            // its earlier value.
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
