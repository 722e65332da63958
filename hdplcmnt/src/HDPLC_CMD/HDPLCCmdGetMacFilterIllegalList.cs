/*
 * Reads up to 16 hardware addresses that a device's MAC filter recorded as illegal access. The
 * request is four zero bytes. UnpackReadData takes a 100-byte reply, stores the result byte and
 * appends each address to IllegalAccessList.
 */
using System;
using hdplcmnt;
using System.Collections.Generic;


namespace HDPLC_CMD
{
	public class HDPLCCmdGetMacFilterIllegalList : AbstractHDPLCCmd
	{
		protected const int CMD_LEN = 100;

		#region Public Properties

		/// <summary>
		/// 処理結果
		/// </summary>
		public int Result = -1;
		public List<string> IllegalAccessList;

		#endregion

		#region Construct/Destruct

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HDPLCCmdGetMacFilterIllegalList(string mac, BuildInfo build_info) : 
			base(VCID_IDX.GET_NETWORK_LOG, mac, build_info)
		{
			IllegalAccessList = new List<string>();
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
			// 100 bytes = a result byte, 3 reserved bytes, then 16 six-byte address slots.
			if (read_data == null || read_data.Length != CMD_LEN)
			{
				return false;
			}

			//パラメータ
			int i = 0;
			Result = read_data[i++];
			i += 3;
			for (int j = 0; j < 16; ++j)
			{
				string t = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[i], read_data[i + 1], read_data[i + 2], read_data[i + 3], read_data[i + 4], read_data[i + 5]);
				// An all-FF slot ends the list, so slots after the first such marker are never
				// read. Addresses are appended to the list created by the constructor.
				if (t == "FF:FF:FF:FF:FF:FF")
				{
					break;
				}
				IllegalAccessList.Add(t);
				i += 6;
			}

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
		/// 不正MACアクセスログ取得可能版かどうか
		/// </summary>
		/// <returns>true:可能/false:不可</returns>
		public override bool IsValidFirmVersion()
		{
			return Build.IsMacFilter();
		}
	}
}
