/*
 * Packs five WOFDM mode settings into an 8-byte payload and reads a one-byte result from a 4-byte
 * reply.
 */
using System;

namespace HDPLC_CMD
{
	/// <summary>
	/// WOFDM動作モード設定コマンド
	/// </summary>
	public class HDPLCCmdSetWOFDMMode : AbstractHDPLCCmd
	{
		//## For Write Action ##//
		
		public int qtrAfeClk;				//TM-S3036:QuatroAfeClk
		public int qtrDivNum;				//TM-S3037:QuatroDivNum
		public int qtrChNum;				//TM-S3038:QuatroChNum
		public int longrangemode;			//TM-S3039:QuatroLongRangeMode
		public int plc_clk_sel;				//TM-S3040:QuatroPlcClkSel
				
		protected const int CMD_LEN = 4;	//送信コマンドコードサイズ

		////## For Reply Action ##//
		
		//## Result ##//
		public int Result = -1;				//TM-R034:ACK
		//---------------------------------------------//
		
		//******************************************************
		public HDPLCCmdSetWOFDMMode(string mac, hdplcmnt.BuildInfo build_info, int QuatroAfeClk, int QuatroDivNum, int QuatroChNum, int QuatroLongRangeMode, int QuatroPlcClkSel): 
		    base(AbstractHDPLCCmd.VCID_IDX.SET_WOFDM_MODE, mac, build_info)
		{
		    this.qtrAfeClk = QuatroAfeClk;
			this.qtrDivNum = QuatroDivNum;
			this.qtrChNum = QuatroChNum;
			this.longrangemode = QuatroLongRangeMode;
			this.plc_clk_sel = QuatroPlcClkSel;
		}
	    
	    public override byte[] PackWriteData () {
	        // Bytes 0, 1 and 7 are zero. Bytes 2-6 carry the low byte of each setting in this
	        // order: clock, divider, channel count, long-range mode, clock select. Values over 255
	        // wrap.
	        byte[] write_data = new byte[8];
            int idx=0;
            write_data[idx++] = 0;//配列0
            write_data[idx++] = 0;//配列1
            write_data[idx++] = (byte) this.qtrAfeClk;//ADCクロック設定	
            write_data[idx++] = (byte) this.qtrDivNum;//分周数設定
            write_data[idx++] = (byte) this.qtrChNum;//Ch数設定
            write_data[idx++] = (byte) this.longrangemode;//ロングレンジモード
            write_data[idx++] = (byte) this.plc_clk_sel;//クロック選択
            write_data[idx++] = 0;//配列7
	      return write_data;
	    }

	    public override bool UnpackReadData ( byte[] read_data ) {
	        // Only a reply of exactly 4 bytes is accepted, and its byte 0 becomes Result.
	        // Otherwise Result stays at -1 or its previous value.
	        if(read_data == null || read_data.Length != CMD_LEN){
	            return false;
	        }
	        int idx=0;
	        this.Result = read_data[idx++];
	        return true;
	    }

	    public override int GetResult ( ) {
	        return this.Result;
	    }
	}
}
