/*
 * Starts power control mode by sending a power table, a filter level and a password in a 452-byte
 * payload. A one-byte result is read from a 4-byte reply.
 */
using System;
using System.Windows.Forms;


namespace HDPLC_CMD
{
    /// <summary>
    /// 送電量制御モード開始コマンドクラス
    /// </summary>
    public class HDPLCCmdStartPowerctrlmode2to28 : AbstractHDPLCCmd
    {
        public byte[] PowerTable;
        public byte[] Password;

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 4;	//--- For Write Action ---//
        //--- Result ---//
        public int Level = -1;      // TM-S843 IIR Filter Level
        /// <summary>
        /// Level is set by the constructor and sent in the payload, even though it sits under the
        /// result heading.
        /// </summary>
        public int Result = -1;     // TM-R084 0:SUCCESS

        //******************************************************
        public HDPLCCmdStartPowerctrlmode2to28(string mac, hdplcmnt.BuildInfo build_info, int level, byte[] power_table, byte[] password) : 
            base(AbstractHDPLCCmd.VCID_IDX.START_POWERCTRLMODE_2TO28, mac, build_info) 
        {
            this.Level = level;
            this.PowerTable = power_table;
            this.Password = password;
        }

        /// <summary>
        /// PackWriteData
        /// write data byte convert
        /// </summary>
        public override byte[] PackWriteData()
        {
            int idx = 0;
            // The layout shifts with the table length: table bytes from offset 0, the level right
            // after the table, three zero bytes, then the password. A 400-byte table puts the
            // level at 400 and the password at 404. The table length plus the password length plus
            // 4 must not exceed 452, or indexing throws. Unused tail bytes stay zero.
            byte[] write_data = new byte[452];
            //----------------//
            //  write data
            //----------------//
            for (int i = 0; i < this.PowerTable.Length; i++)
            {
                write_data[idx++] = this.PowerTable[i];
            }
            // Only the low 8 bits of Level are sent.
            write_data[idx++] = (byte)this.Level;
            idx += 3;//patting
            for (int i = 0; i < this.Password.Length; i++)
            {
                write_data[idx++] = this.Password[i];
            }
            //-----------
            return write_data;
        }

        /// <summary>
        /// UnpackReadData
        /// read data byte convert
        /// </summary>
        public override bool UnpackReadData(byte[] read_data)
        {
           // Null, or any length other than 4, returns false and keeps Result.
           if (read_data == null || read_data.Length != CMD_LEN) 
           {
               return false;
           }
           this.Result = read_data[0];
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
