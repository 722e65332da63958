/*
 * Reads a device's power-control level and a 432-byte power table. The request is four zero bytes.
 * UnpackReadData accepts only a 436-byte reply: the result, the level, two reserved bytes, then
 * the table. It copies the table into a new array on each call, so earlier references keep their
 * contents.
 */
using hdplcmnt;


namespace HDPLC_CMD
{
	public class HDPLCCmdGetPowerctrlinfo2to28 : AbstractHDPLCCmd
	{
		//432 + 4(処理結果4Byte) = 436
		protected const int CMD_LEN = 436;

		#region Public Properties

		/// <summary>
		/// 処理結果
		/// </summary>
		public int Result = -1;
		public int Level = -1;
		public byte[] PowerTable;
		#endregion
		#region Construct/Destruct

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HDPLCCmdGetPowerctrlinfo2to28(string mac, BuildInfo build_info)
			: base(VCID_IDX.GET_POWERCTRLINFO_2to28, mac, build_info)
		{
		}

		#endregion
		/// <summary>
		/// 送信データ取得
		/// </summary>
		/// <returns></returns>
		public override byte[] PackWriteData()
		{
			return new byte[] { 0x00, 0x00, 0x00, 0x00 };
		}

		/// <summary>
		/// 受信データセット
		/// </summary>
		/// <param name="read_data">受信データ</param>
		/// <returns>結果（true:成功/false:失敗）</returns>
		public override bool UnpackReadData(byte[] read_data)
		{
			if (read_data == null || read_data.Length != CMD_LEN)
			{
				return false;
			}

			//パラメータ
			int i = 0;
			this.Result = (int)read_data[i++];
			this.Level = (int)read_data[i++];
			i += 2;
			
			this.PowerTable = new byte[432];
			for (int j = 0; j < 432; j++)
			{
				this.PowerTable[j] = read_data[i++];
			}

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
	}
}
