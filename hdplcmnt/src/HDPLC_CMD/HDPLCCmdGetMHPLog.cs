/*
 * Requests a page of multi-hop log records starting at a chosen entry and splits the reply into
 * fixed 22-byte records. The constructor stores the start entry and creates LogArray, and
 * PackWriteData encodes that entry into the request. UnpackReadData checks the echoed command type
 * and parameter before it reads the counters and collects records. The number of records comes
 * from the reply length, not from EntryNum.
 */
using System;
using hdplcmnt;
using System.Collections.Generic;


namespace HDPLC_CMD
{
    public class HDPLCCmdGetMHPLog : AbstractHDPLCCmd
    {

        public struct MHPLog
        {
        	public byte[] Log;
        	
        	/// <summary>
        	/// Copies the first REC_SIZE bytes of data into its own array. data must therefore hold
        	/// at least 22 bytes, and later changes to data do not reach the record.
        	/// </summary>
        	public MHPLog(byte[] data)
        	{
        		this.Log = new byte[REC_SIZE];
				Array.Copy(data, this.Log, REC_SIZE);
        	}
        }

        protected const int CMD_LEN = 12;

        #region Public Properties

        /// <summary>
        /// 処理結果
        /// </summary>
		public int StartEntry = -1;
        public int Result = -1;
        public int NodeType = -1;
        public int LogType = -1;
        public int TotalEntryNum = -1;
        public int ReadStartEntry = -1;
        public int EntryNum = -1;
        protected const int REC_SIZE = 22;
		public List<MHPLog> LogArray;

        #endregion

        #region Construct/Destruct

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCCmdGetMHPLog(string mac, BuildInfo build_info, int start_entry)
            : base(VCID_IDX.GET_MHP_LOG, mac, build_info)
        {
			this.StartEntry = start_entry;
			this.LogArray = new List<MHPLog>();
        }

        #endregion

        /// <summary>
        /// 送信データ取得
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            int idx = 0;
            // The request is the command type, the command parameter, 0x08 and two zero bytes,
            // with byte 5 left zero. The start entry follows, low byte first, so 300 gives 0x2C,
            // 0x01.
            byte[] cmd = new byte[8];

            cmd[idx++] = (byte)CommandType;
            cmd[idx++] = (byte)CommandParam;
            cmd[idx++] = 0x08;
            cmd[idx++] = 0x00;
            cmd[idx++] = 0x00;
            idx++;
            cmd[idx++] = (byte)(StartEntry & 0x00FF);
            cmd[idx++] = (byte)(StartEntry >> 8);

            return cmd;
        }

        /// <summary>
        /// 受信データセット
        /// </summary>
        /// <param name="read_data">受信データ</param>
        /// <returns>結果（true:成功/false:失敗）</returns>
        public override bool UnpackReadData(byte[] read_data)
        {
        	int idx=0, cmd, param;
        	byte[] recbyte = new byte[REC_SIZE];
        	
        	// Clearing first means a rejected reply leaves LogArray empty rather than holding
        	// records from an earlier call.
        	this.LogArray.Clear();
        	
            if (read_data == null || read_data.Length < CMD_LEN)
            {
                return false;
            }

            //パラメータ
            idx = 0;
            cmd 						= read_data[idx++];
            param 						= read_data[idx++];
            // Result and NodeType are stored before the echo check, so they keep the reply's
            // values even when the method returns false.
            this.Result 				= read_data[idx++];
            this.NodeType 				= read_data[idx++];
            if (this.CommandType != cmd || this.CommandParam != param)
            {
                return false;
            }

            this.LogType 				= read_data[idx++];
            idx++;
            // Byte 5 is skipped. Bytes 6-7, 8-9 and 10-11 are little-endian 16-bit counts.
            this.TotalEntryNum 			= (int)read_data[idx++];
            this.TotalEntryNum 		   += ((int)read_data[idx++] << 8);
            this.ReadStartEntry 		= (int)read_data[idx++];
            this.ReadStartEntry 	   += ((int)read_data[idx++] << 8);
            this.EntryNum 				= (int)read_data[idx++];
            this.EntryNum 			   += ((int)read_data[idx++] << 8);
			

            // Records begin at byte 12 and are taken while at least 22 bytes remain, so a 60-byte
            // reply gives two records and ignores its last four bytes. Reusing recbyte works
            // because each MHPLog copies it.
            while(read_data.Length - idx>= REC_SIZE)
            {
            	Array.Copy(read_data, idx, recbyte, 0, REC_SIZE);
				this.LogArray.Add(new MHPLog(recbyte));
				idx += REC_SIZE;
				if(idx>=read_data.Length)
				{
					break;
				}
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

		public override bool IsValidFirmVersion()
		{
			return this.Build.IsMultiHop();
		}

    }
}
