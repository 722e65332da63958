/*
 * Reads the multi-hop parameter block from either working memory or flash, as chosen by ParamType,
 * and hands the reply to an MHPParamCMSR object for decoding. The expected reply length depends on
 * the build. GetParamSize supplies that length to UnpackReadData's length check and to callers
 * that slice a combined reply.
 */
using hdplcmnt;


namespace HDPLC_CMD
{
    public class HDPLCCmdGetMHPParam : AbstractHDPLCCmd
    {
        public const int PARAM_TYPE_SDRAM = 0x01;
        public const int PARAM_TYPE_FLASH = 0x02;

        protected const int CMDEX2_LEN = 68;
        protected const int CMDEX_LEN = 64;
        protected const int CMD_LEN = 48;

        #region Public Properties

        /// <summary>
        /// 処理結果
        /// </summary>
        public int ParamType = PARAM_TYPE_FLASH;
        public int Result = -1;
        public MHPParamCMSR	Param;

        #endregion

        #region Construct/Destruct

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCCmdGetMHPParam(string mac, BuildInfo build_info, int param_type)
            : base(VCID_IDX.GET_MHP_PARAM, mac, build_info)
        {
            ParamType = param_type;
        }

        public HDPLCCmdGetMHPParam(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_MHP_PARAM, mac, build_info)
        {
            // Without a parameter type the command reads the SDRAM copy, replacing the FLASH
            // initial value of ParamType.
            ParamType = PARAM_TYPE_SDRAM;
        }
        #endregion

        /// <summary>
        /// 送信データ取得
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
			// The request is the command type, the command parameter, the parameter type (1 or 2)
			// and one zero byte.
			return new byte[] { (byte)CommandType, (byte)CommandParam, (byte)ParamType, 0 };
        }

        /// <summary>
        /// 受信データセット
        /// </summary>
        /// <param name="read_data">受信データ</param>
        /// <returns>結果（true:成功/false:失敗）</returns>
        public override bool UnpackReadData(byte[] read_data)
        {
			int idx, cmd, param;
			int len = GetParamSize();

			// Param is reset first, so a reply rejected by the length or echo check leaves it
			// null. A failure inside Set leaves a non-null Param.
			this.Param = null;
			// Up to three extra bytes are tolerated, so an expected size of 64 accepts replies of
			// 64 to 67 bytes.
			if (read_data == null || read_data.Length < len || read_data.Length > len+3)
            {
                return false;
            }

            //パラメータ
			idx = 0;
			cmd						= read_data[idx++];
			param 					= read_data[idx++];
            this.Result 			= read_data[idx++];

            if (this.CommandType != cmd || this.CommandParam != param)
            {
                return false;
            }

			idx++;

			this.Param = new MHPParamCMSR(this.Build, 8, 7);
			this.Param.CreateParamSizeDictionary(this.Build);
			// Set receives the whole reply, header included, and its result becomes this method's
			// result.
			return this.Param.Set(read_data);
        }

        /// <summary>
        /// 処理結果を返す
        /// </summary>
        /// <returns>処理結果</returns>
        public override int GetResult()
        {
            return Result;
        }

		public override bool IsValidFirmVersion()
		{
			return this.Build.IsMultiHop();
		}

        public override int GetParamSize(byte[] read_data=null)
        {
            // CMSRv2 builds for which IsVer2_100a holds expect 68 bytes, other CMSRv2 builds 64,
            // and all remaining builds 48.
            if (this.Build.IsCMSRv2())
            {
                if (this.Build.IsVer2_100a())
                {
                    return CMDEX2_LEN;
                }

                return CMDEX_LEN;
            }

            return CMD_LEN;
        }
    }
}
