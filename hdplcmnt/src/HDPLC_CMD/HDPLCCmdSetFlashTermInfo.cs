using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// 端末情報設定コマンドクラス
    /// </summary>
    public class HDPLCCmdSetFlashTermInfo : AbstractHDPLCCmd
    {
        //--- For Write Action ---//
        public string SetKeyMac = "";	// TM-S865:SetKeyMac
        /// <summary>
        /// The constructor replaces this array with the caller's, so its length is not guaranteed
        /// to be KEY_LEN.
        /// </summary>
        public byte[] Key = new byte[KEY_LEN];	// TM-S866:Key

        //--- For Reply Action ---//
        //--- Result ---//
        public int Result = -1;			// 0:SUCCESS

        /// <summary>
        /// 処理結果:キーサイズ
        /// </summary>
        protected const int KEY_LEN = 16;

        /// <summary>
        /// 処理結果:キー格納開始位置
        /// </summary>
        protected const int KEY_INDEX = 8;

        /// <summary>
        /// 送信コマンドデータサイズ
        /// </summary>
        protected const int WRITE_LEN = 24;

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;

        //******************************************************
        public HDPLCCmdSetFlashTermInfo(string mac, hdplcmnt.BuildInfo build_info, string set_key_mac, byte[] key)
            : base(AbstractHDPLCCmd.VCID_IDX.SET_FLASH_TERM_INFO, mac, build_info)
        {
            this.SetKeyMac = set_key_mac;
            // The key array is stored by reference, so later changes by the caller show up in the
            // packed payload.
            this.Key = key;
        }

        /// <summary>
        /// PackWriteData
        /// write data byte convert
        /// </summary>
        public override byte[] PackWriteData()
        {
            // Layout: MAC bytes from offset 0, then KEY_LEN (16) key bytes at KEY_INDEX (8),
            // giving WRITE_LEN 24 bytes in total.
            byte[] write_data = new byte[WRITE_LEN];
            //-- SetSpecifiedKeyMac
            byte[] tmp = hdplcmnt.Utility.Str2Byte(this.SetKeyMac, ":", KEY_LEN, 6);
            // The copy takes the whole converted array, so it must fit below KEY_INDEX or it would
            // overlap the key.
            Array.Copy(tmp, 0, write_data, 0, tmp.Length);
            //-- NewSpecifiedKey
            Array.Copy(this.Key, 0, write_data, KEY_INDEX, KEY_LEN);

            return write_data;
        }

        /// <summary>
        /// UnpackReadData
        /// read data byte convert
        /// </summary>
        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || read_data.Length != CMD_LEN) 
            {
                return false;
            }

            int idx = 0;
            //-----------
            this.Result = read_data[idx++];
            //-----------
            return true;
        }

        /// <summary>
        /// GetResult
        /// </summary>
        /// <returns>成功結果をint型で返す 0:SUCCESS</returns>
        public override int GetResult()
        {
            return this.Result;
        }
    }
}
