using hdplcmnt;


namespace HDPLC_CMD
{
	/// <summary>
	/// Reads whether the adapter is in repeater mode and, if so, whether it is connected.
	/// </summary>
	public class HDPLCCmdGetRepeaterMode : AbstractHDPLCCmd
	{
		protected const int CMD_LEN = 4;
		
		public const int REPEATER_NO_CONNECT  = 1;		//リモコン未接続中
		public const int REPEATER_CONNECT     = 2;		//リモコン接続中

		#region Public Properties

		/// <summary>
		/// 処理結果
		/// </summary>
		public int Result = -1;
		public int Is_Repeater = -1;

		#endregion

		#region Construct/Destruct

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HDPLCCmdGetRepeaterMode(string mac, BuildInfo build_info) : 
			base(VCID_IDX.GET_REPEATER_MODE, mac, build_info)
		{
		}

		#endregion

		/// <summary>
		/// 送信データ取得
		/// </summary>
		/// <returns></returns>
		public override byte[] PackWriteData()
		{
			return new byte[]{0x00, 0x00, 0x00, 0x00};
		}

		/// <summary>
		/// 受信データセット
		/// </summary>
		/// <param name="read_data">受信データ</param>
		/// <returns>結果（true:成功/false:失敗）</returns>
		public override bool UnpackReadData(byte[] read_data)
		{
			// The reply must be exactly 4 bytes; only bytes 0 and 1 are used.
			if (read_data == null || read_data.Length != CMD_LEN)
			{
				return false;
			}

			//パラメータ
			int i = 0;
			this.Result = read_data[i++];
			this.Is_Repeater = read_data[i++];

			return true;
		}

		/// <summary>
		/// 処理結果を返す
		/// </summary>
		/// <returns>処理結果</returns>
		public override int GetResult()
		{
			return this.Result;
		}

		/// <summary>
		/// FirmWareOKとBCPO-MAでなく、中継器有りなら有効 
		/// </summary>
		/// <returns>true:サポートしている</returns>
		public override bool IsValidFirmVersion()
		{
			//中継器モードの取得可能Firmware Ver1.0.5.1E4以降
			return (this.Build.IsE4() & !this.Build.IsBCPv2());
		}
		
		/// <summary>
		/// 中継器の接続状態を返す
		/// </summary>
		/// <returns>
		/// true：中継器が接続されている。
		/// fase：中継器が接続されていない。
		/// </returns>
		public bool IsRepeater()
		{
			// Both states 1 and 2 count as repeater mode; -1 (not read yet) and any other value do
			// not.
			return ( (this.Is_Repeater == REPEATER_NO_CONNECT) || (this.Is_Repeater == REPEATER_CONNECT) );
		}
	}
}
