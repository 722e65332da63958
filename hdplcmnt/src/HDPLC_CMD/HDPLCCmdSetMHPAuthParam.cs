/*
 * Sends five authentication timing values as an 8-byte payload and reads a one-byte result from a
 * 4-byte reply. IsValidFirmVersion limits the command to builds for which Build.IsVer1045E4MHP()
 * holds.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// 認証パラメータ設定コマンドクラス
    /// </summary>
    public class HDPLCCmdSetMHPAuthParam : AbstractHDPLCCmd
    {
        //## For Write Action ##//
        public int fixWaitTimeRatio;
        public int randomWaitTimeRatio;
        public int retryWaitTimeRatio;
        public int waitTimeSlotWidth;
        public int authTimeout;

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;

        //## For Reply Action ##//
        //## Result ##//
        public int Result = -1;

        //**********************************************
        public HDPLCCmdSetMHPAuthParam(string mac, hdplcmnt.BuildInfo build_info, int parafixWaitTimeRatio, int pararandomWaitTimeRatio, int pararetryWaitTimeRatio, int parawaitTimeSlotWidth, int paraauthTimeout)
            : base(AbstractHDPLCCmd.VCID_IDX.SET_MHP_AUTHPARAM, mac, build_info)
        {
            fixWaitTimeRatio = parafixWaitTimeRatio;
            randomWaitTimeRatio = pararandomWaitTimeRatio;
            retryWaitTimeRatio = pararetryWaitTimeRatio;
            waitTimeSlotWidth = parawaitTimeSlotWidth;
            authTimeout = paraauthTimeout;
        }

        public override byte[] PackWriteData()
        {
            int idx = 0;
            byte[] write_data = new byte[8];

            // Bytes 0-2 carry the three ratios, each cut to its low 8 bits.
            write_data[idx++] = (byte)(fixWaitTimeRatio & 0xFF);
            write_data[idx++] = (byte)(randomWaitTimeRatio & 0xFF);
            write_data[idx++] = (byte)(retryWaitTimeRatio & 0xFF);
            // Byte 3 is skipped and stays zero, so the 16-bit slot width starts at byte 4.
            idx++;
            // The slot width is little-endian in bytes 4-5. For example, 300 (0x012C) is written
            // as 0x2C, 0x01.
            write_data[idx++] = (byte)(waitTimeSlotWidth & 0xFF);
            write_data[idx++] = (byte)((waitTimeSlotWidth >> 8) & 0xFF);
            // The timeout goes into byte 6 as its low 8 bits. Byte 7 stays zero.
            write_data[idx++] = (byte)(authTimeout & 0xFF);

            return write_data;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // Only a 4-byte reply is accepted, and byte 0 becomes Result.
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
        /// <summary>
        /// IsValidFirmVersioon
        /// 対象のファームウェアバージョンであるか
        /// </summary>
        /// <returns>成功結果をbool型で返す</returns>
        public override bool IsValidFirmVersion()
        {
            return Build.IsVer1045E4MHP();
        }
    }
}
