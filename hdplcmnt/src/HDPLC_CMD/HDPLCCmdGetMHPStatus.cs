/*
 * Reads the multi-hop status of a device: a version string, a status byte and six hardware
 * addresses. PackWriteData sends the command type and parameter. UnpackReadData requires a 48-byte
 * reply that echoes them, then walks the reply with one running index. It formats each 6-byte
 * address as colon-separated upper-case hex pairs.
 */
using System;
using hdplcmnt;


namespace HDPLC_CMD
{
    public class HDPLCCmdGetMHPStatus : AbstractHDPLCCmd
    {
        protected const int CMD_LEN = 48;

        #region Public Properties

        /// <summary>
        /// 処理結果
        /// </summary>
        public int Result = -1;

        public String	CMSRVersion;			// 可変長ステータス
		public int		CSMRStatus;
		public String	NodeID;
		public String	NetID;
		public String	NotifiedLink;
		public String	PreferredLink1;
		public String	PreferredLink2;
		public String	PreferredLink3;
		
        #endregion

        #region Construct/Destruct

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HDPLCCmdGetMHPStatus(string mac, BuildInfo build_info)
			: base(VCID_IDX.GET_MHP_STATUS, mac, build_info)
        {
        }

        #endregion

        /// <summary>
        /// 送信データ取得
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            int idx = 0;
            // The last two bytes of the 4-byte request stay zero.
            byte[] cmd = new byte[4];

            cmd[idx++] = (byte)CommandType;
            cmd[idx++] = (byte)CommandParam;
            
            return cmd;
        }

        /// <summary>
        /// 受信データセット
        /// </summary>
        /// <param name="read_data">受信データ</param>
        /// <returns>結果（true:成功/false:失敗）</returns>
        public override bool UnpackReadData(byte[] read_data)
        {
			int idx, cmd, param;
			// The layout fills exactly 48 bytes: a 4-byte header, 6 version bytes, the status, one
			// reserved byte and six 6-byte addresses (4 + 6 + 2 + 36).
			if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }

            //パラメータ
            idx = 0;
            cmd              = read_data[idx++];
            param            = read_data[idx++];
            // Result is stored before the echo check, so it holds the reply's value even when
            // false is returned. Byte 3 is reserved.
            this.Result      = (int)(read_data[idx++] );
            idx++;

            if (this.CommandType != cmd || this.CommandParam != param)
            {
                return false;
            }

			// Utility.Byte2Str converts bytes 4-9 into CMSRVersion. The status follows at byte 10,
			// and byte 11 is skipped.
			this.CMSRVersion		= Utility.Byte2Str(read_data, idx, 6); idx+=6;
			this.CSMRStatus			= (int)(read_data[idx++] );
			idx++;
			// C# evaluates arguments left to right, so the six idx++ reads take consecutive bytes
			// in display order. Reordering these assignments would give each field another field's
			// address.
			this.NodeID				= string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++]);
			this.NetID				= string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++]);
			this.NotifiedLink		= string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++]);
			this.PreferredLink1		= string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++]);
			this.PreferredLink2		= string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++]);
			this.PreferredLink3		= string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++],
																								read_data[idx++]);
			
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
