/*
 * Reads the multi-hop authentication timing parameters from a device. PackWriteData sends four
 * zero bytes, and UnpackReadData accepts only an 8-byte reply, whose fields it copies into the
 * public fields that GetResult and callers read afterwards. The two IsValidFirmVersion overloads
 * decide whether the command applies, one by the build and the other by a given version ID.
 * GetParamSize reports the fixed reply length for callers that slice a combined reply.
 */
using hdplcmnt;


namespace HDPLC_CMD
{
	public class HDPLCCmdGetMHPAuthParam : AbstractHDPLCCmd
	{
		protected const int CMD_LEN = 8;

		#region Public Properties

		/// <summary>
		/// 処理結果
		/// </summary>
		public int Result = -1;
		public int fixWaitTimeRatio;
		public int randomWaitTimeRatio;
		public int retryWaitTimeRatio;
		public int waitTimeSlotWidth;
		public int authTimeout;
		#endregion

		#region Construct/Destruct

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HDPLCCmdGetMHPAuthParam(string mac, BuildInfo build_info)
			: base(VCID_IDX.GET_MHP_AUTHPARAM, mac, build_info)
		{
		}

		#endregion

		/// <summary>
		/// 送信データ取得
		/// </summary>
		/// <returns></returns>
		public override byte[] PackWriteData()
		{
			return new byte[] { 0, 0, 0, 0 };
		}

		/// <summary>
		/// 受信データセット
		/// </summary>
		/// <param name="read_data">受信データ</param>
		/// <returns>結果（true:成功/false:失敗）</returns>
		public override bool UnpackReadData(byte[] read_data)
		{
			// A null reply or one of any other length leaves every field unchanged, so Result
			// stays at -1 on a fresh object.
			if (read_data == null || read_data.Length != CMD_LEN)
			{
				return false;
			}

			int i = 0;
			// Byte 0 is the result and bytes 1-3 are the three ratios. Bytes 4-5 hold the slot
			// width, low byte first, so 0x10,0x02 gives 0x0210 = 528. Byte 6 is the timeout and
			// byte 7 is not read.
			Result				= read_data[i++];
			this.fixWaitTimeRatio		= read_data[i++];
			this.randomWaitTimeRatio	= read_data[i++];
			this.retryWaitTimeRatio		= read_data[i++];
			this.waitTimeSlotWidth		= ((read_data[i  ] & (int)0xff) |
											((read_data[i+1] & (int)0xff)<<8));
			i+=2;
			this.authTimeout	= read_data[i++];

			return true;
		}

		/// <summary>
		/// 処理結果を返す
		/// </summary>
		/// <returns>処理結果</returns>
		public override int GetResult()
		{
			return Result;
		}

		/// <summary>
		/// ファームウェアバージョンチェック
		/// </summary>
		/// <returns>true:有効/false:無効</returns>
		public override bool IsValidFirmVersion()
		{
			return this.Build.IsVer1045E4MHP();
		}


		/// <summary>
		/// ファームウェアバージョンチェック(Version指定)
		/// </summary>
		/// <returns>true:有効/false:無効</returns>
		public override bool IsValidFirmVersion(int versionID)
		{
			return this.Build.IsVerE4MHP(versionID, VersionInfo.VERSIONID.Ver1045);
		}

		public override int GetParamSize(byte[] read_data = null)
		{
			return CMD_LEN;
		}

	}
}
