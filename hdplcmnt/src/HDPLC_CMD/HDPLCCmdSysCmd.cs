/*
 * Sends a text command string and turns the reply bytes back into text. There is no result code,
 * so GetResult always reports 0.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace HDPLC_CMD
{
    /// <summary>
    /// OSコマンド実行クラス
    /// </summary>
    public class HDPLCCmdSysCmd : AbstractHDPLCCmd
    {
        //--- For Write Action ---//
        public string SendText = "";

        //--- For Reply Action ---//
        public string RcvText = "";

        public HDPLCCmdSysCmd(string mac, hdplcmnt.BuildInfo build_info, string text) : base(AbstractHDPLCCmd.VCID_IDX.SYSTEMCMD, mac, build_info)
        {
            this.SendText = text;
        }

        public override byte[] PackWriteData()
        {
            //文字列をdataに変換
            //char配列をバイナリのバイト列に変換する
            byte [] data = hdplcmnt.Utility.StringToBinary(this.SendText);
            //4バイトアライメント
            int aligne = (data.Length + 3) & 0x0FFFFFFC;
            //長さが揃ってない場合は増量する
            if (aligne > this.SendText.Length)
            {
                Array.Resize(ref data, aligne);
                data[this.SendText.Length] = 0x0;
                for (int i = this.SendText.Length + 1; i < aligne; i++)
                {
                    data[i] = 0xFF;
                }
            }
            return data;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null) 
            {
                return false;
            }

            //NULL文字を探索
            for (int i = 0; i < read_data.Length; i++)
            {
                if (read_data[i] == 0x0)
                {
                    i++;
                    Array.Resize(ref read_data, i);
                    break;
                }
            }
            //文字列化
            RcvText = System.Text.Encoding.ASCII.GetString(read_data);
            return true;
        }

        /// <summary>
        /// GetResult
        /// </summary>
        /// <returns>成功結果をint型で返す 0:SUCCESS</returns>
        public override int GetResult()
        {
            return 0;
        }
    }
}
