/*
 * Builds the request for a tonemap-generation command and decodes its fixed-size reply into a
 * result code, counters and a list of per-station records. The constructor stores the three
 * request values. PackWriteData turns them into an 8-byte payload. UnpackReadData fills Result,
 * AssociateNum, StartNum, TotalNum and MacInfoArray from a 1032-byte reply. Until a reply is
 * unpacked, the counters keep -1 and MacInfoArray stays null.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;

namespace HDPLC_CMD
{
    //===============================================
    // トーンマップ生成コマンドクラス
    //===============================================
    public class HDPLCCmdComVsTypeTonemapGenerate : AbstractHDPLCCmd
    {
        //## For Write Action ##//
        public int ReqWaitTime;
        public int ReqStartNum;
        public int ReqType;

        //## For Reply Action ##//
        //## Result ##//
        public int Result = -1;
        public int AssociateNum = -1;
        public int StartNum = -1;
        public int TotalNum = -1;
        public List<MacInfo> MacInfoArray;

        /// <summary>
        /// 送信コマンドコードサイズ
        /// </summary>
        protected const int CMD_LEN = 1032;

        /// <summary>
        /// One decoded 8-byte reply record. Mac is the six address bytes as colon-separated
        /// upper-case hex, RspFlg is bit 0 of the trailing 16-bit word, and RTT is the word's upper
        /// 15 bits.
        /// </summary>
        public struct MacInfo
        {
            public string Mac;
            public int RspFlg;
            public int RTT;

            public MacInfo(string mac, int rsp_flg, int rtt)
            {
                this.Mac = mac;
                this.RspFlg = rsp_flg;
                this.RTT = rtt;
            }
        }
        //******************************************************
        public HDPLCCmdComVsTypeTonemapGenerate(string mac, hdplcmnt.BuildInfo build_info, int req_wait_time, int req_start_num, int req_type) : 
            base(AbstractHDPLCCmd.VCID_IDX.TONEMAP_GENERATE, mac, build_info)
        {
            this.ReqWaitTime = req_wait_time;
            this.ReqStartNum = req_start_num;
            this.ReqType = req_type;
        }

        public override byte[] PackWriteData()
        {
            // Little-endian layout: wait time in bytes 0-1, start number in bytes 2-3, the low
            // byte of the type in byte 4, then three zero bytes. Bits above 16 of either number
            // are dropped.
            return new byte[]{(byte)(this.ReqWaitTime & 0xFF), (byte)((this.ReqWaitTime >> 8) & 0xFF), 
                              (byte)(this.ReqStartNum & 0xFF), (byte)((this.ReqStartNum >> 8) & 0xFF), (byte)this.ReqType, 0, 0, 0};
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // A reply of any other length returns false and leaves earlier values in place.
            if (read_data == null || read_data.Length != CMD_LEN) 
            {
                return false;
            }

            int idx = 0;
            //-----------
            this.Result = read_data[idx++];
            this.AssociateNum = read_data[idx++];
            this.StartNum = (int)read_data[idx++];
            this.StartNum += ((int)read_data[idx++] << 8);
            this.TotalNum = (int)read_data[idx++];
            this.TotalNum += ((int)read_data[idx++] << 8);
            // Skips two bytes so that the records begin at offset 8. The remaining 1024 bytes hold
            // up to 128 records of 8 bytes each.
            idx += 2;

            // A new list is created on every successful unpack, so a zero count gives an empty
            // list rather than null.
            this.MacInfoArray = new List<MacInfo>();
            if (this.AssociateNum == 0) return true;
            
            string mac;
            int rspflg, rtt;
            for (int i = 0; i < this.AssociateNum; ++i)
            {
                mac = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}"
                                   , read_data[idx++], read_data[idx++], read_data[idx++]
                                   , read_data[idx++], read_data[idx++], read_data[idx++]);
                rspflg = (int)(read_data[idx] & 0x01);
                rtt = (int)(read_data[idx]);
                rtt += ((int)(read_data[idx + 1]) << 8);
                // Example: the trailing bytes 0x05, 0x01 form 0x0105 (261). Bit 0 gives RspFlg 1,
                // and the shift gives RTT 130.
                rtt = rtt >> 1;
                idx += 2;

                this.MacInfoArray.Add(new MacInfo(mac, rspflg, rtt));
            }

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
            return Build.IsVer1041();
        }

        /// <summary>
        /// GetParamSize
        /// コマンドに含まれるパラメータサイズを返す(テスト用)
        /// </summary>
        /// <returns>成功結果をint型で返す(パラメータがない場合は-1)</returns>
        public override int GetParamSize(byte[] read_data = null)
        {
            // Reports the fixed reply size regardless of the argument.
            return CMD_LEN;
        }
    }
}
