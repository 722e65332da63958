/*
 * Builds a fixed four-byte request and parses a reply whose length depends on the node that
 * answers. GetParamSize reads the node-type byte at offset 3 and the build flags to choose the
 * expected length. UnpackReadData checks that length, the echoed command and the result byte, then
 * SetParam uses NodeType to pick GetLimitFunc and, for terminals, also GetPlcMacAddr. Each of
 * those parsers takes a start index and returns the index just past the bytes it read, or -1 on
 * bad data, so they can be chained. Any field the reply does not report keeps -1 or an empty
 * string.
 */
using GarviNia;
using hdplcmnt;
using System;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetCONAPPParam : AbstractHDPLCCmd
    {
        // ノード種別
        public const int NODE_TYPE_TERM = 2; // 端末
        public const int NODE_TYPE_MST  = 1; // マスタ

        // 応答長(TermLimitパラメータ含む)
        protected const int CMD_LEN_TERM = 13;

        // 応答長(MstLimitパラメータと配下プロキシ端末のMAC含む)
        protected const int CMD_LEN_MST = 6;

        // Ver1-106対応
        // 応答長(TermLimitパラメータ含む)
        protected const int CMD_LEN_TERM2 = 16;

        // 応答長(MstLimitパラメータ + 配下プロキシ端末のMAC含む)
        protected const int CMD_LEN_MST2 = 8;

        // ノード種別のindex
        protected const int NODE_TYPE_IDX = 3;

        // 取得値
        public int Result = -1;     // 処理結果
        /// <summary>
        /// Set from byte 3 of the reply even when the result byte reports an error; 1 is a master
        /// and 2 a terminal.
        /// </summary>
        public int NodeType = -1;   // ノード種別

        // NodeType == 1 用
        public int TermLimitFunc = -1; // 端末制限機能の有無

        // NodeType == 2 用
        public int MstLimitFunc = -1;  // 中継端末制限機能の有無
        /// <summary>
        /// Stays empty when the proxy-MAC flag byte is 0; otherwise holds uppercase hex pairs
        /// joined by colons.
        /// </summary>
        public string PlcMacAddr = ""; // 配下プロキシ端末のMAC

        public HDPLCCmdGetCONAPPParam(string mac, BuildInfo build_info)
            : base(VCID_IDX.GET_CONAPP_PARAM, mac, build_info)
        {
        }

        public HDPLCCmdGetCONAPPParam(VCID_IDX vcid, string mac, BuildInfo build_info)
            : base(vcid, mac, build_info)
        {
        }

        public override byte[] PackWriteData()
        {
            // The request is the command type, the command parameter and two zero bytes.
            return new byte[] { (byte)CommandType, (byte)CommandParam, 0, 0 };
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            int w_work_len = 0;
            int w_cmd_type = 0;
            int w_cmd_param = 0;

            // Zero means the reply is shorter than 4 bytes or its node type is neither 1 nor 2, so
            // the method fails before Result is written. Non-BCPv2 sizes are 4 header bytes plus
            // the fields: a master gives 4+2=6 and a terminal 4+2+7=13.
            int w_cmd_read_len = GetParamSize(read_data);
            if (w_cmd_read_len == 0)
            {
                return false;
            }

            // エラー時の受信長
            //    1byte   hdPLC-CMDコマンドタイプ
            //    1byte   hdPLC-CMDコマンドパラメータ
            //    1byte   処理結果
            //    1byte   ノード種別
            //  ----------------------
            //    4byte   合計
            if (read_data == null || (read_data.Length < w_cmd_read_len)||(read_data.Length > w_cmd_read_len+3))
            {
                return false;
            }

            // The check above accepts the expected size plus up to three extra bytes; for example,
            // a BCPv2 master reply (8) passes at 8 to 11 bytes, and a non-BCPv2 terminal reply
            // (13) at 13 to 16.
            w_work_len = 0;
            w_cmd_type = read_data[w_work_len++];
            w_cmd_param = read_data[w_work_len++];
            // A nonzero result returns false but keeps the device's code in Result for GetResult.
            Result = read_data[w_work_len++];
            NodeType = read_data[w_work_len++];
            if (Result != 0)
            {
                // 処理結果としてエラー
                return false;
            }

            // Here and after a SetParam failure, Result is reset to -1, so GetResult reports -1
            // instead of the device's 0.
            if ((CommandType != w_cmd_type)
                || (CommandParam != w_cmd_param))
            {
                // リクエストとコマンドが一致しない
                Result = -1;
                return false;
            }

            // 以降を応答用のパラメータに解析する
            if (!SetParam(w_work_len, read_data))
            {
                Result = -1;
                return false;
            }

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        public override bool IsValidFirmVersion()
        {
            // Accepted on multi-hop or BCPv2 builds.
            return Build.IsMultiHop() || Build.IsBCPv2();
        }

        // (override) ベンダー固有関数 本コマンドはノード種別応答からコマンド長が決まる
        public override int GetParamSize(byte[] read_data = null)
        {
            if(read_data == null || read_data.Length < 4)
            {
                return 0;
            }

            // BCPv2 builds expect 8 bytes for a master and 16 for a terminal instead of 6 and 13;
            // SetParam does not read the extra bytes.
            if (read_data[NODE_TYPE_IDX] == NODE_TYPE_MST)
            {
                if (Build.IsBCPv2())
                {
                    return CMD_LEN_MST2;
                }
                else
                {
                    return CMD_LEN_MST; 
                }
            }
            else if (read_data[NODE_TYPE_IDX] == NODE_TYPE_TERM)
            {
                if (Build.IsBCPv2())
                {
                    return CMD_LEN_TERM2; 
                }
                else
                {
                    return CMD_LEN_TERM; 
                }
            }
            else
            { 
                // 対象外
                return 0;
            }
        }

        // ノード種別ごとに固有情報のパラメータをセットする
        protected bool SetParam(int start_idx, byte[] read_data)
        {
            int idx = start_idx;

            // A master reports one limit field, stored in TermLimitFunc. A terminal reports one
            // into MstLimitFunc and then a proxy-MAC field, so it needs 2+7 bytes after the
            // header.
            switch (NodeType)
            {
                case NODE_TYPE_MST:
                    idx = GetLimitFunc(idx, read_data, out TermLimitFunc);
                    if (idx == -1)
                    {
                        return false;
                    }
                    break;
                case NODE_TYPE_TERM:
                    idx = GetLimitFunc(idx, read_data, out MstLimitFunc);
                    if (idx == -1)
                    {
                        return false;
                    }
                    idx = GetPlcMacAddr(idx, read_data, out PlcMacAddr);
                    if (idx == -1)
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            return true;
        }

        // 制限制限機能の有無の取得 ※ ノード種別で当関数の扱い(TERM / MST)が異なる
        protected virtual int GetLimitFunc(int start_idx, byte[] read_data, out int limit_func)
        {
            // The field is two bytes: a flag (0 absent, 1 present) and a value from 1 to 4.
            // Returns the index after the field, or -1 when the data is short or invalid.
            int w_idx = start_idx;

            // 初期化
            limit_func = -1;

            // 引数チェック
            if (read_data == null)
            {
                return -1;
            }

            // NG: 応答パケット長が不足
            if ((read_data.Length - start_idx) < 2)
            {
                return -1;
            }

            // NG: 機能を持たない
            if (read_data[w_idx] == 0)
            {
                // Absent: both bytes are skipped and limit_func stays -1; for example, start 4
                // returns 6.
                w_idx += 2; // NG値は実装しない
                return w_idx;
            }

            // NG: 機能フラグのデータ不正
            if (read_data[w_idx] != 1)
            {
                return -1;
            }

            // Present: the second byte must be 1 to 4; for example, bytes 01 03 give limit_func 3
            // and return start+2.
            w_idx++;
            if ((read_data[w_idx] == 1)
                || (read_data[w_idx] == 2)
                || (read_data[w_idx] == 3)
                || (read_data[w_idx] == 4))
            {
                limit_func = read_data[w_idx];
            }
            else
            {
                // NG: 機能フラグのデータ不正
                return -1;
            }
            w_idx++;

            return w_idx;
        }

        // 配下プロキシ端末のMAC取得
        protected virtual int GetPlcMacAddr(int start_idx, byte[] read_data, out string plc_mac_addr)
        {
            // The field is seven bytes: a flag byte (0 absent, 2 present) followed by six MAC
            // bytes.
            int w_idx = start_idx;

            plc_mac_addr = "";

            // 引数チェック
            if (read_data == null)
            {
                return -1;
            }

            // NG: 応答パケット長が不足
            if ((read_data.Length - start_idx) < 7)
            {
                return -1;
            }

            // NG: 配下プロキシ端末のMACアドレスを持たない
            if (read_data[w_idx] == 0)
            {
                // Absent: all seven bytes are skipped and the MAC stays an empty string.
                w_idx += 7; // NG値は実装しない
                return w_idx;
            }

            // NG: 配下プロキシ端末MAC取得フラグのデータ不正
            if (read_data[w_idx] != 2)
            {
                return -1;
            }

            w_idx++;
            // The six bytes are written as uppercase two-digit hex joined by colons, in wire
            // order.
            plc_mac_addr = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}"
                                    , read_data[w_idx++]
                                    , read_data[w_idx++]
                                    , read_data[w_idx++]
                                    , read_data[w_idx++]
                                    , read_data[w_idx++]
                                    , read_data[w_idx++]);

            return w_idx;
        }

    }
}
