/*
 * Batches several other commands into one request and distributes the combined reply back to them.
 * PackWriteData packs each command in CmdArray into a 12-byte record behind a 4-byte header whose
 * first byte is the count. UnpackReadData passes the reply to SetCmdArray, which walks it in the
 * order the commands were sent. For each command it matches the echoed VCID, asks the command for
 * its GetParamSize and hands it exactly that slice. Each sub-command's Mac and SendResult are set
 * only when SetCmdArray runs.
 */
using System;
using hdplcmnt;
using System.Collections.Generic;

using System.Linq;

namespace HDPLC_CMD
{
	public class HDPLCCmdGetMiscInfo : AbstractHDPLCCmd
	{
		// 12Byte * 120 = 1440Byte + 4Byte(byptesum) = 1444Byte
		protected const int CMD_LEN_MIN = 4;
		protected const int CMD_LEN_MAX = 1444;
		/// <summary>
		/// (484 - 4) / 12 = 40 records fit, so CmdArray may hold at most 40 commands for
		/// PackWriteData.
		/// </summary>
		protected const int WRITE_PARAM_MAX = 484;
		protected const int CMD_RECORD_LEN = 12;
		protected const int CMD_NUM_IDX = 0;
		protected const int CMD_START_IDX = 4;


		#region Public Properties

		public int CmdNum;
		/// <summary>
		/// 処理結果
		/// </summary>
		public int Result = -1;
		public byte[] WriteParam = null;
		public List<AbstractHDPLCCmd> CmdArray = null;
		public byte[] ReadParam = null;

		#endregion

		#region Construct/Destruct

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HDPLCCmdGetMiscInfo(string mac, BuildInfo build_info, List<AbstractHDPLCCmd> cmd_array) :
			base(VCID_IDX.GET_MISC_INFO, mac, build_info)
		{
			this.CmdArray = cmd_array;
		}

		#endregion

		/// <summary>
		/// 送信データ取得
		/// </summary>
		/// <returns></returns>
		public override byte[] PackWriteData()
		{
			// An empty batch produces no request at all (null).
			if (CmdArray.Count == 0) return null;

			WriteParam = new byte[WRITE_PARAM_MAX];

			int index = CMD_START_IDX;
			foreach (AbstractHDPLCCmd cmd in CmdArray)
			{
				index = CopyCmd(cmd, index, ref WriteParam);
			}
			WriteParam[CMD_NUM_IDX] = (byte)CmdArray.Count;

			return WriteParam;
		}

		/// <summary>
		/// 受信データセット
		/// </summary>
		/// <param name="read_data">受信データ</param>
		/// <returns>結果（true:成功/false:失敗）</returns>
		public override bool UnpackReadData(byte[] read_data)
		{
			if (read_data == null || read_data.Length < CMD_LEN_MIN)
			{
				return false;
			}

			return SetCmdArray(this.Mac, read_data);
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
			return Build.IsE4();
		}

		/// <summary>
		/// A record is the VCID low byte then high byte, two reserved zero bytes, then the first 8
		/// bytes of the command's own request. Shorter requests leave the rest zero, and longer
		/// ones are cut to 8. The return value always advances by 12, whatever was copied.
		/// </summary>
		protected int CopyCmd(AbstractHDPLCCmd cmd, int start_idx, ref byte[] param)
		{
			int index = start_idx;
			byte[] write_param = cmd.PackWriteData();
			int iCopyLen = 0;

			//VCID
			param[index++] = (byte)(cmd.GetRawVCID() & 0xFF);
			param[index++] = (byte)((cmd.GetRawVCID() >> 8) & 0xFF);
			index += 2;				 // Reserved

			//送信Byte数
			iCopyLen = Math.Min(write_param.Length, CMD_RECORD_LEN - 4);
			Array.Copy(write_param, 0, param, index, iCopyLen);

			return (start_idx + CMD_RECORD_LEN);
		}
		
		public bool SetCmdArray(string Mac, byte[] read_data)
		{
			int paramSize = 0;
			int startIdx = -1;
			
			// An empty batch returns false before any field is set. So does a reply with nothing
			// after its 4-byte header, even though UnpackReadData lets exactly 4 bytes through.
			if (CmdArray.Count == 0)
			{
				return false;
			}
			
			// 4バイト以上
			if (read_data.Length <= CMD_LEN_MIN)
			{
				return false;
			}


			this.Result = (int)read_data[0];
			
			// 最初にエラーを起こしたコマンド番号が存在していた場合
			if (read_data[1] > 0)
			{
				// A non-zero byte 1 gives the number, counted from 1, of the command that failed; it
				// is checked against the count and that command is marked 8000 afterwards.
				startIdx = (int)read_data[1];

				// 送信したコマンド数よりも多い場合
				if (startIdx > CmdArray.Count)
				{
					// With three commands sent, a failing number of 4 rejects the reply. A failing
					// number of 2 is accepted and later marks CmdArray[1] as failed.
					return false;
				}
				this.Result = 0;
			}


			// MISCINFO部分を切り捨てる
			read_data = read_data.Skip(4).ToArray();

			byte[] tmpReadData = read_data;


			// 送ったコマンドの順番に受信する
			foreach (AbstractHDPLCCmd cmd in CmdArray)
			{
				cmd.Mac = Mac;

				if (read_data.Length < 2)
				{
					return false;
				}

				// The VCID is little-endian. Its low two bits are masked off before comparing, so
				// echoes that differ only in those bits still match.
				int vcid = (int)((read_data[1] << 8) + read_data[0]);
				
				// 受信したVCIDが送信したものと一致しなかった場合
				if ((vcid & 0xFFFC) != (cmd.GetRawVCID() & 0xFFFC))
				{
					// A mismatch marks the command failed without consuming any bytes, so the next
					// command is compared against the same position.
					cmd.SendResult = HDPLC_ACCESS.HDPLCAccess.FAILED;
					continue;
				}

				//先頭4byteはVCIDなので除く
				read_data = read_data.Skip(4).ToArray();

				// 受信したデータサイズ取得
				paramSize = cmd.GetParamSize(read_data);
				// 全体から、取得するデータサイズを引いたサイズのデータだったら
				if (paramSize > read_data.Length)
				{
					// A command whose expected size exceeds what is left aborts the whole walk
					// with false. Commands already unpacked keep their data.
					return false;
				}

				cmd.SendResult = this.SendResult;
				// 取得するデータサイズ分のみ切り取り、各コマンドに渡す
				tmpReadData = read_data.Take(paramSize).ToArray();
				// The sub-command's own return value is not checked. Only the slice length matters
				// for moving on.
				cmd.UnpackReadData(tmpReadData);

				// ここで残りを切り捨てると取りこぼす場合がある
				read_data = read_data.Skip(paramSize).ToArray();

				// 切り捨てた結果、データ無くなったら抜ける
				if (read_data.Length == 0)
				{
					// Running out of data ends the walk early and leaves later commands untouched.
					break;
				}
			}
			

			if (startIdx != -1)
			{
				// This runs after the walk, so it overrides the SendResult copied to that command
				// inside the loop.
				CmdArray[startIdx - 1].SendResult = HDPLC_ACCESS.HDPLCAccess.FAILED;
			}

			
			return true;
		}
	}
}
