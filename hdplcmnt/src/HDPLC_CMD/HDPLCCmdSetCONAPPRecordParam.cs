/*
 * Sends one fragment of a route-record table held in a CONAPPParam object, then reads back where
 * the next fragment should start and how many entries there are in total. PackWriteData puts an
 * 8-byte header in front of the object's serialized bytes. UnpackReadData checks that the reply
 * echoes the command type and sub-parameter, then decodes the result and the two 16-bit counters.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// CONAPP情報設定コマンド(ArqProcRoute情報)
    /// </summary>
    public class HDPLCCmdSetCONAPPRecordParam : AbstractHDPLCCmd
    {
        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 8;

        /// <summary>
        /// ArqProcRoute情報のパラメータ長（フラグメント）
        /// </summary>
        public int FlagmentFlag = -1;

        /// <summary>
        /// ArqProcRoute情報のパラメータ長（読み出し開始エントリ位置）
        /// </summary>
        public int StartEntry = -1;

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// ホップ数設定情報のパラメータ長（次エントリ開始位置）
        /// </summary>
        public int StartEntryNum = -1;

        /// <summary>
        /// ホップ数設定情報のパラメータ長（次エントリ総数）
        /// </summary>
        public int TotalEntryNum = -1;

        /// <summary>
        /// ホップ数設定情報
        /// </summary>
        public CONAPPParam Param;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetCONAPPRecordParam(string mac, BuildInfo build_info, int flag, int start_entry, CONAPPParam param) : base(VCID_IDX.SET_CONAPP_RECORDPARAM, mac, build_info)
        {
            // flag and start_entry go into header bytes 5–7 of the request.
            this.FlagmentFlag = flag;
            this.StartEntry = start_entry;
            this.Param = param;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetCONAPPRecordParam(VCID_IDX vcid, string mac, BuildInfo build_info, int flag, int start_entry, CONAPPParam param) : base(vcid, mac, build_info)
        {
            // Same as the other constructor, except that the caller supplies the command id.
            this.FlagmentFlag = flag;
            this.StartEntry = start_entry;
            this.Param = param;
        }
        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            int idx = 0;
            byte[] paramdata;
            byte[] sendpaktdata;
            paramdata = this.Param.GetParam();
            int size;
            // The length covers the 8-byte header plus the parameter bytes. When GetParam returns
            // null, only the header is sent.
            if (paramdata != null)
            {
                size = 8 + paramdata.Length;
            }
            else
            {
                size = 8;
            }
            sendpaktdata = new byte[size];
            sendpaktdata[idx++] = (byte)this.CommandType;
            sendpaktdata[idx++] = (byte)this.CommandParam;
            // Bytes 2–3 hold the total length little-endian: 20 parameter bytes give 28, sent as
            // 1C 00.
            sendpaktdata[idx++] = (byte)((size) & 0xFF);
            sendpaktdata[idx++] = (byte)(((size) >> 8) & 0xFF);
            // Byte 4 is the fixed tag 0x03, byte 5 the fragment flag, and bytes 6–7 the start
            // entry in little-endian order.
            sendpaktdata[idx++] = 0x03;
            sendpaktdata[idx++] = (byte)this.FlagmentFlag;
            sendpaktdata[idx++] = (byte)(this.StartEntry & 0xFF);
            sendpaktdata[idx++] = (byte)((this.StartEntry >> 8) & 0xFF );
            if (paramdata != null)
            {
                // The parameter bytes are copied in starting at offset 8.
                Array.Copy(paramdata, 0, sendpaktdata, idx, paramdata.Length);
            }
            return sendpaktdata;
        }

        /// <summary>
        /// リターンコードだけなので何もしない
        /// </summary>
        /// <param name="read_data"></param>
        /// <returns></returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx;
            int cmdmain;
            int cmdsub;
            // The reply must be exactly 8 bytes long.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            /* パラメータ読み出し */
            idx = 0;
            cmdmain = (int)read_data[idx++];
            cmdsub = (int)read_data[idx++];
            // Bytes 0–1 must echo this command's type and sub-parameter, otherwise the reply is
            // rejected.
            if (this.CommandType != cmdmain || this.CommandParam != cmdsub)
            {
                return false;
            }
            this.Result = read_data[idx++];
            // Byte 3 is skipped.
            idx++;
            // Both counters are big-endian, the opposite of the request: bytes 0x01, 0x02 give
            // 258. The next-entry position is written back into StartEntry, replacing the value
            // that was sent, and StartEntryNum is not assigned here.
            this.StartEntry = (int)read_data[idx++];
            this.StartEntry = (this.StartEntry << 8) + (int)read_data[idx++];
            this.TotalEntryNum = (int)read_data[idx++];
            this.TotalEntryNum = (this.TotalEntryNum << 8) + (int)read_data[idx++];

            return true;
        }

        /// <summary>
        /// リターンコードを返す
        /// </summary>
        /// <returns></returns>
        public override int GetResult()
        {
            return this.Result;
        }

        /// <summary>
        /// 拡張コマンドが使用できるバイルドか
        /// </summary>
        /// <returns></returns>
        public override bool IsValidFirmVersion()
        {
            // Allowed on multi-hop or BCPv2 builds; both checks are evaluated.
            return Build.IsMultiHop() | Build.IsBCPv2();
        }

    }
}
