/*
 * Reads the terminals a device sees, together with a 16-bit PHY rate for each. The request is four
 * zero bytes. UnpackReadData checks that the reply is long enough for the terminal count in byte 1
 * before it builds MacArray and PhyRate. GetPhyRateMbps scales one stored rate.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
	public class HDPLCCmdGetPhyRate : AbstractHDPLCCmd
	{
		// 8Byte * 180term = 1440Byte + 4Byte(Result,TermNum,Reserved) = 1444Byte
		protected const int CMD_LEN = 4;
		protected const int CMD_LEN_MAX = 1440;
		protected const int MAC_LEN = 6;
		protected const int PHY_LEN = 2;
		protected const int TERM_NUM_IDX = 1;


		#region Public Properties

		public int Result = -1;
		public int TermNum;
		public string[] MacArray;
		public int[] PhyRate;

		#endregion

		#region Construct/Destruct

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HDPLCCmdGetPhyRate(string mac, BuildInfo build_info):
			base(VCID_IDX.GET_PHY_RATE, mac, build_info)
		{		
		}

		#endregion

		/// <summary>
		/// 送信データ取得
		/// </summary>
		/// <returns></returns>
		public override byte[] PackWriteData()
		{
			// パラメータ数をここで設定
			return new byte[CMD_LEN];
		}

		/// <summary>
		/// 受信データセット
		/// </summary>
		/// <param name="read_data">受信データ</param>
		/// <returns>結果（true:成功/false:失敗）</returns>
		public override bool UnpackReadData(byte[] read_data)
		{
			// Accepted lengths run from 4 to 1440 bytes. The 4-byte header plus 8 bytes per
			// terminal must also fit, so 3 terminals need at least 28 bytes.
			if (read_data == null || read_data.Length < CMD_LEN  || read_data.Length > CMD_LEN_MAX)
			{
				return false;
			}

			// 存在チェック
			if (CMD_LEN + read_data[TERM_NUM_IDX] * (MAC_LEN + PHY_LEN) > read_data.Length)
			{
				return false;
			}

			//送信データサイズ取得
			
			int i = 0;
			this.Result = (int)read_data[i++];
			this.TermNum = (int)read_data[i++];
			i += 2;

			this.MacArray = new string[this.TermNum];
			this.PhyRate = new int[this.TermNum];

			for (int j = 0; j < this.TermNum; ++j)
			{
				this.MacArray[j] = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[i++], read_data[i++], 
					read_data[i++], read_data[i++], read_data[i++], read_data[i++]);
				// Unlike the counts in most of these commands, the rate is big-endian: the bytes
				// 0x01,0x00 give 256.
				this.PhyRate[j] = ((int)read_data[i++]) << 8;
				this.PhyRate[j] += (int)read_data[i++];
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

		/// <summary>
		/// 実測速度取得
		/// </summary>
		/// <param name="idx">対象デバイスのインデックス</param>
		/// <returns>実測速度</returns>
		public float GetPhyRateMbps(int idx)
		{
			// Divides by 8.192 and rounds to one decimal, with halves rounded away from zero: 8192
			// gives 1000.0 and 100 gives 12.2. idx must be below TermNum.
			return (float)(Math.Round(PhyRate[idx] / 8.192f * 10, MidpointRounding.AwayFromZero) / 10.0);
		}

		public override int GetParamSize(byte[] read_data=null)
		{
			// Without data the size is 0. Otherwise it is 8 bytes per terminal, using the count in
			// byte 1, and the 4-byte header is not counted.
			if(read_data == null)
			{
				return 0;
			}
			
			return (read_data[TERM_NUM_IDX] * (MAC_LEN + PHY_LEN));		// mac=6Byte, phy_rate=2Byte
		}
	}
}
