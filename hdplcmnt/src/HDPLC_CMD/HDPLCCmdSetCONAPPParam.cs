/*
 * Builds a single-packet node-registration request whose layout depends on the node type. A master
 * sends its child-limit setting. A terminal also sends the master's MAC address. Any other type
 * produces no packet. Each request starts with the command type and sub-parameter from the base
 * class and a 16-bit length. The reply must echo those two bytes before its result byte is taken.
 * The second constructor lets a caller pick a different command id, keeping the same packet
 * layout.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// CONAPP情報設定コマンド(1パケットで送信可能な場合)
    /// </summary>
    public class HDPLCCmdSetCONAPPParam : AbstractHDPLCCmd
    {

        /// <summary>
        /// 1パケットコマンドの場合の応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// ノード情報登録のコマンド長さ（マスタ）
        /// </summary>
        protected const int CMD_LEN_MST = 8;

        /// <summary>
        /// ノード情報登録のコマンド長さ（ターミナル）
        /// </summary>
        protected const int CMD_LEN_TERM = 16;

        /// <summary>
        /// ノード情報登録のデータ長さ（マスタ）
        /// </summary>
        protected const int DATA_LEN_MST = 6;

        /// <summary>
        /// ノード情報登録のデータ長さ（ターミナル）
        /// </summary>
        protected const int DATA_LEN_TERM = 13;

        /// <summary>
        /// ノード種別（マスター）
        /// </summary>
        public const int NODE_TYPE_MST = 1;

        /// <summary>
        /// ノード種別（ターミナル）
        /// </summary>
        public const int NODE_TYPE_TERM = 2;

        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;


        /// <summary>
        /// ノード種別
        /// </summary>
        public int NodeType = -1;

        /// <summary>
        /// ノード情報登録の子ノードの上限チェック
        /// 0:無効
        /// 1:有効
        /// FFは不定値
        /// </summary>
        public int LimitFunc = -1;

        /// <summary>
        /// ノード情報登録のマスターMACアドレス（ターミナル）
        /// </summary>
        public string PlcMacAddr = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetCONAPPParam(string mac, BuildInfo build_info, int node_type, int limit_func, string plc_mac_addr = "") : base(VCID_IDX.SET_CONAPP_PARAM, mac, build_info)
        {
            // plc_mac_addr is used only for terminal nodes and defaults to an empty string.
            this.NodeType = node_type;
            this.LimitFunc = limit_func;
            this.PlcMacAddr = plc_mac_addr;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetCONAPPParam(VCID_IDX vcid, string mac, BuildInfo build_info, int node_type, int limit_func, string plc_mac_addr = "") : base(vcid, mac, build_info)
        {
            // Same as the other constructor, except that the command id comes from the caller
            // instead of SET_CONAPP_PARAM.
            this.NodeType = node_type;
            this.LimitFunc = limit_func;
            this.PlcMacAddr = plc_mac_addr;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            int idx = 0;
            int writedatelen = 0;
            int datelen = 0;
            byte[] macdata;
            writedatelen = this.GetWriteDataSize(this.NodeType);
            datelen = this.GetDataSize(this.NodeType);
            // An unknown node type gives size 0, and PackWriteData returns null instead of a
            // packet.
            if (writedatelen == 0)
            {
                return null;
            }
            byte[] data = new byte[writedatelen];
            // Header: bytes 0–1 hold the command type and sub-parameter, bytes 2–3 hold the length
            // in little-endian order.
            data[idx++] = (byte)this.CommandType;
            data[idx++] = (byte)this.CommandParam;
            // The length counts the 4 header bytes too. A master writes 4 + 2 = 6 bytes, a
            // terminal 4 + 3 + 6 = 13. Those bytes are padded to 8 and 16 respectively.
            data[idx++] = (byte)(datelen & 0xFF);
            data[idx++] = (byte)((datelen >> 8) & 0xFF);
            if (this.NodeType == NODE_TYPE_MST)
            {
                // Master body: tag 0x01 followed by the limit setting, ending at byte 5; bytes 6–7
                // stay zero.
                data[idx++] = 0x01;
                data[idx++] = (byte)this.LimitFunc;
            }
            else if (this.NodeType == NODE_TYPE_TERM)
            {
                // The terminal MAC is parsed from its colon-separated text into 6 bytes.
                macdata = Utility.Str2Byte(this.PlcMacAddr, ":", CMD_LEN_TERM, 6);
                data[idx++] = 0x01;
                data[idx++] = (byte)this.LimitFunc;
                // Tag 0x02 at byte 6 introduces the master MAC, which fills bytes 7–12. If the
                // parse returns null those bytes stay zero.
                data[idx++] = 0x02;
                if (macdata != null)
                {
                    Array.Copy(macdata, 0, data, idx, 6);
                }
            }
            return data;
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
            // The reply must be exactly 4 bytes long.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            /* パラメータ読み出し */
            idx = 0;
            cmdmain = (int)read_data[idx++];
            cmdsub = (int)read_data[idx++];
            // A reply whose first two bytes do not match this command's type and sub-parameter is
            // rejected before Result is touched.
            if (this.CommandType != cmdmain || this.CommandParam != cmdsub)
            {
                return false;
            }
            this.Result = read_data[idx++];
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
            // The non-short-circuit | evaluates both build checks; the command is allowed on
            // multi-hop or BCPv2 builds.
            return Build.IsMultiHop() | Build.IsBCPv2();
        }

        /// <summary>
        /// 書き込みデータ領域のサイズを返す
        /// </summary>
        /// <returns></returns>
        protected int GetWriteDataSize(int node_type)
        {
            // Gives the padded request length, or 0 for an unknown type, which PackWriteData
            // treats as "no packet".
            switch (node_type)
            {
                case NODE_TYPE_MST:
                    return CMD_LEN_MST;
                case NODE_TYPE_TERM:
                    return CMD_LEN_TERM;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// コマンドのデータサイズを返す
        /// </summary>
        /// <returns></returns>
        protected int GetDataSize(int node_type)
        {
            // Gives the value written into the length field: the bytes actually filled, including
            // the 4-byte header.
            switch (node_type)
            {
                case NODE_TYPE_MST:
                    return DATA_LEN_MST;
                case NODE_TYPE_TERM:
                    return DATA_LEN_TERM;
                default:
                    return 0;
            }
        }
    }
}
