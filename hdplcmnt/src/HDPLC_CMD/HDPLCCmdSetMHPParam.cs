/*
 * Sends the relay parameter list held in an MHPParamCMSR behind a 4-byte header. A 4-byte reply is
 * accepted only when it echoes the same command type and parameter. Before PackWriteData runs, the
 * MHPParamCMSR needs its size dictionary built and at least one entry, because GetParam returns
 * null for an empty list.
 */
using System;

namespace HDPLC_CMD
{
	/// <summary>
	/// 中継器パラメータ設定コマンドクラス
	/// </summary>
	public class HDPLCCmdSetMHPParam : AbstractHDPLCCmd
	{
		//## For Write Action ##//
        public MHPParamCMSR Param;

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;

		//## For Reply Action ##//
		//## Result ##//
		public int Result = -1;
		
		//******************************************************
		public HDPLCCmdSetMHPParam(string mac, hdplcmnt.BuildInfo build_info, MHPParamCMSR param): 
			base(AbstractHDPLCCmd.VCID_IDX.SET_MHP_PARAM, mac, build_info)
		{
            Param = param;
		}

		public override byte[] PackWriteData()
		{
            int idx = 0;
            byte[] param;
            byte[] write_data;

            param = Param.GetParam();
            //
            write_data = new byte[4 + param.Length];

            // The length field counts the header too. Three one-byte parameters encode to 6 bytes,
            // so total is 10 and bytes 2-3 are 0x0A, 0x00.
            int total = param.Length + 4;
            write_data[idx++] = (byte)CommandType;
            write_data[idx++] = (byte)CommandParam;
            write_data[idx++] = (byte)(total & 0xFF);
            write_data[idx++] = (byte)((total >> 8) & 0xFF);
            Array.Copy(param, 0, write_data, 4, param.Length);

            return write_data;
        }
		
		public override bool UnpackReadData(byte[] read_data)
		{
			if (read_data == null) 
			{
				return false;
			}
			if (read_data.Length != CMD_LEN) 
			{
				return false;
			}
			
			int idx = 0;
            int type = read_data[idx++];
            int param = read_data[idx++];
            //-----------
            if (this.CommandType != type) return false;
            if (this.CommandParam != param) return false;
			this.Result = read_data[idx++];
			//-----------
			return true;
		}

        //---------------------------------------------//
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
            return Build.IsMultiHop();
        }
    }
}
