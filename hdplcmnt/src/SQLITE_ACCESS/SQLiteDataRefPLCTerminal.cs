/*
 * Declares the schema of the PLC terminal table and converts its rows to terminal items and back.
 * The constructor builds two parallel lists of column names and SQLite types with Col, copies them
 * into the base class arrays, and creates the table if HasTable reports it missing.
 * CallBackReadData runs once per result row and reads the columns in that same order through a
 * shared position counter, so the column lists and the read sequence must change together. The
 * in-memory list keeps one entry per MAC: adding and deleting search by MAC only, while removal
 * looks for an entry whose every field matches.
 */
using System;
using System.Collections.Generic;

namespace SQLITE_ACCESS
{
    /// <summary>
    /// [Description("SQLiteデータベースPLC端末テーブルと通信するclass")]
    /// カラムは SQLiteDataItemPLCTerminal.GetSqlForInsert が値を書く順に並べる(0番目のmacがキー)。
    /// </summary>
    public class SQLiteDataRefPLCTerminal : SQLiteDataRef
    {
        /// <summary>
        /// Type names written into the table definition; each Col call gives one of them to all the
        /// names it receives.
        /// </summary>
        private const string TEXT = "TEXT";
        private const string INT = "INTEGER";
        private const string REAL = "REAL";

        /// <summary>
        /// Names[i] and Types[i] describe the same column; they stay aligned because Col always
        /// appends to both.
        /// </summary>
        private List<string> Names = new List<string>();
        private List<string> Types = new List<string>();

        /// <summary>
        /// コンストラクタ
        /// [Description("コンストラクタ")]
        /// </summary>
        public SQLiteDataRefPLCTerminal()
            : base()
        {
            // 配列カラムの数は既定値の端末情報に合わせる
            SQLiteDataItemPLCTerminal d = new SQLiteDataItemPLCTerminal();

            this.TableName = "plc_terminal";
            // FormMain.TabToIndex がソートキーとして名前で探すカラム: mac, simple_name, machine_name,
            // group_id, mode, tx_speed, rx_speed, Hop, multihop_func, *firm*_ver, boot_ver
            Col(TEXT, "mac", "simple_name", "machine_name");
            // group_id and mode are stored as INTEGER and read back with Int32.Parse.
            Col(INT, "group_id", "mode");
            // 速度は '12.3' の文字列で書かれるが、数値として並べ替えるため REAL
            Col(REAL, "tx_speed", "rx_speed");
            // Hop is the column name the existing comment above lists as a sort key, so its
            // spelling must not change.
            Col(INT, "Hop", "route_cost");
            Col(TEXT, "activefirm_ver", "activefirm_datetime", "primaryfirm_ver", "primaryfirm_datetime",
                "secondaryfirm_ver", "secondaryfirm_datetime", "activefirmproduct_ver", "primaryfirmproduct_ver",
                "secondaryfirmproduct_ver", "boot_ver");
            Col(INT, "e4_func", "multihop_func", "ipstack_func", "quickstartup_func", "mhpeasy_func",
                "send_mode", "send_type");
            Col(TEXT, "master_mac");
            Col(INT, "repeater_id", "success_rate", "is_get");
            Col(TEXT, "serial_no");
            Col(INT, "instruction_set", "vlan_func", "ssl_func", "signature_func", "macfilter_func",
                "cmsr_version", "bcp_version");
            Col(TEXT, "ip", "mask");
            Col(INT, "phy_lv0", "phy_lv1", "phy_lv2", "phy_lv3",
                "plcsend_lv0", "plcsend_lv1", "plcsend_lv2", "plcsend_lv3",
                "frame_send_type", "regist_type", "loop_cycle", "enable_reset", "health_time",
                "enable_netlog", "enable_serled");
            // The number of ipv6_ columns comes from the default item's IPv6 array, so changing
            // that array's length changes this schema and the read loop in CallBackReadData
            // together.
            for (int i = 0; i < d.IPv6.Length; i++)
            {
                Col(INT, "ipv6_" + i.ToString());
            }
            Col(INT, "enable_ipv4_dhcp");
            Col(TEXT, "ipv4_ipaddress", "ipv4_subnetmask", "ipv4_defaultgw", "ipv4_primarydns", "ipv4_secondarydns");
            Col(INT, "vlan_enabled", "port_mode");
            // Each index adds pcp_i and then vlan_id_i, so the columns alternate (pcp_0,
            // vlan_id_0, pcp_1, ...), and the reader reads them in the same alternating order. The
            // loop length comes from VlanId, so PriorityCodePoint must have at least as many
            // entries.
            for (int i = 0; i < d.VlanId.Length; i++)
            {
                Col(INT, "pcp_" + i.ToString(), "vlan_id_" + i.ToString());
            }
            Col(INT, "native_vlan_id", "macfilter_mode");
            for (int i = 0; i < d.MacFilterAddr.Length; i++)
            {
                // One TEXT column per MAC filter address, numbered from 0 up to
                // MacFilterAddr.Length - 1.
                Col(TEXT, "macfilter_addr_" + i.ToString());
            }
            Col(INT, "baud", "bit_length", "parity", "stop_bit", "protocol_type", "silent_timeout",
                "silent_timeout_unit");
            Col(TEXT, "start_char", "stop_char");
            Col(INT, "start_char_len", "stop_char_len", "data_offset", "is_master");
            Col(TEXT, "post_mac_addr", "eth_mac_addr");
            Col(INT, "enable_analysis", "src_addr_ofst", "src_addr_len", "dst_addr_ofst", "rs485_priority",
                "hello_interval", "topology_report_interval", "route_valid_count", "slow_mode_ratio",
                "hello_max_count", "link_rawcost_alpha", "route_cost_alpha", "link_notified_advantage",
                "link_2way_advantage", "link_rawcost_penalty", "link_rawcost_notified_threshold",
                "link_rawcost_lower_threshold");
            Col(TEXT, "linkupper_high_priority");
            Col(INT, "max_uc_send_count", "fl_wait_slotnum", "uc_seq_mode", "fl_seq_mode", "max_fl_relay_num",
                "link_rawcost_high_priority_valid", "link_rawcost_high_priority_invalid", "term_com_enabled",
                "link_rawcost_neighbor_valid", "link_rawcost_neighbor_invalid", "link_rawcost_route_err_threshold",
                "term_limit_func", "mst_limit_func");
            Col(TEXT, "plc_mac_addr");
            Col(INT, "ctrl_retry", "data_retry", "dof_retry", "ctrl_life_time", "data_life_time", "data_keep_time",
                "ce_function_set", "variant_interval_set", "werr_function_set", "ce_flg_werr");
            // adjust_thresh is the only NUMERIC column; it is read back as a Decimal, with the
            // Float number style so that a decimal point or an exponent parses.
            Col("NUMERIC", "adjust_thresh");
            Col(INT, "ce_interval", "tm_aging_time", "ce_retry_trigger", "fcinr_retry_trigger");
            // Columns are added row by row. For a 2 by 3 array the names run thresh_0_0,
            // thresh_0_1, thresh_0_2, thresh_1_0, thresh_1_1, thresh_1_2, and the reader fills
            // d.Thresh[i, j] with the same nested loops.
            for (int i = 0; i < d.Thresh.GetLength(0); i++)
            {
                for (int j = 0; j < d.Thresh.GetLength(1); j++)
                {
                    Col(INT, "thresh_" + i.ToString() + "_" + j.ToString());
                }
            }
            Col(INT, "auth_fix_wait_time_ratio", "auth_random_wait_time_ratio", "auth_retry_wait_time_ratio",
                "auth_wait_time_slot_width", "auth_timeout",
                "quatro_afe_clk", "quatro_div_num", "quatro_ch_num", "quatro_long_range_mode", "quatro_plc_clk_sel",
                "bccon_flg", "bccon_maxcon_num", "bccon_wait_limit", "bc_priority", "bccon_fl_wait_limit",
                "bccon_enq_wait_limit");

            // Both arrays are filled before HasTable and CreateTable run below, so the table check
            // and the table creation see the complete column list.
            this.ColNameArray = Names.ToArray();
            this.ColTypeArray = Types.ToArray();

            // Table 生成
            if (HasTable() == false)
            {
                CreateTable();
            }
        }

        /// <summary>
        /// カラムの追加
        /// </summary>
        private void Col(string type, params string[] names)
        {
            // With params, a call such as Col(INT, "a", "b") adds two columns, both of type
            // INTEGER, in the order given.
            foreach (string name in names)
            {
                Names.Add(name);
                Types.Add(type);
            }
        }

        /// <summary>
        /// 指定インデックスのデータを返す
        /// [Description("指定インデックスのデータを返す")]
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public new SQLiteDataItemPLCTerminal GetDataItem(Int32 idx)
        {
            // The as cast yields null if the entry at idx is not a terminal item.
            return base.GetDataItem(idx) as SQLiteDataItemPLCTerminal;
        }

        /// <summary>
        /// コールバック関数(1行をカラム順に読み込む)
        /// [Description("コールバック関数")]
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override int CallBackReadData(IntPtr param)
        {
            // Builds a fresh item per row from its default, so the array fields already have the
            // lengths the read loops below depend on.
            SQLiteDataItemPLCTerminal d = new SQLiteDataItemPLCTerminal();
            int n = 0;
            Func<string> S = () => GetStrRec(n++);
            // A NULL or non-numeric text makes Int32.Parse throw. That ends the row in the catch
            // below, so the item is never added.
            Func<int> I = () => Int32.Parse(GetStrRec(n++));
            try
            {
                d.Mac = S(); d.SimpleName = S(); d.MachineName = S();
                d.GroupID = I(); d.Mode = I();
                // The speeds are stored as REAL but come back through GetStrRec as text, and are
                // parsed back to float here.
                d.TxSpeed = float.Parse(S()); d.RxSpeed = float.Parse(S());
                d.Hop = I(); d.RouteCost = I();
                d.ActiveFirmVer = S(); d.ActiveFirmDateTime = S();
                d.PrimaryFirmVer = S(); d.PrimaryFirmDateTime = S();
                d.SecondaryFirmVer = S(); d.SecondaryFirmDateTime = S();
                d.ActiveFirmProductVer = S(); d.PrimaryFirmProductVer = S(); d.SecondaryFirmProductVer = S();
                d.BootVer = S();
                d.E4Function = I(); d.MultihopFunction = I(); d.IPstackFunction = I();
                d.QuickStartupFunction = I(); d.MhpEasyFunction = I(); d.SendMode = I(); d.SendType = I();
                d.MasterMac = S();
                d.RepeaterID = I(); d.SuccessRate = I(); d.IsGet = I();
                d.SerialNo = S();
                d.InstructionSet = I(); d.VLanFunction = I(); d.SSLFunction = I(); d.SignatureFunction = I();
                d.MacFilterFunction = I(); d.CMSRversion = I(); d.BCPversion = I();
                d.IP = S(); d.Mask = S();
                d.PhyLv0 = I(); d.PhyLv1 = I(); d.PhyLv2 = I(); d.PhyLv3 = I();
                d.PlcSendLv0 = I(); d.PlcSendLv1 = I(); d.PlcSendLv2 = I(); d.PlcSendLv3 = I();
                d.FrameSendType = I(); d.RegistType = I(); d.LoopCycle = I(); d.EnableReset = I();
                d.HealthTime = I(); d.EnableNetLog = I(); d.EnableSerLED = I();
                // Reads as many values as the default item's IPv6 array holds, which matches the
                // number of ipv6_ columns created in the constructor.
                for (int i = 0; i < d.IPv6.Length; i++)
                {
                    d.IPv6[i] = I();
                }
                d.EnableIPv4_DHCP = I();
                d.IPv4_IPAddress = S(); d.IPv4_SubNetMask = S(); d.IPv4_DefaultGW = S();
                d.IPv4_PrimaryDNS = S(); d.IPv4_SecondaryDNS = S();
                d.VlanEnabled = I(); d.PortMode = I();
                for (int i = 0; i < d.VlanId.Length; i++)
                {
                    // The priority is read before the VLAN ID at each index, matching the
                    // alternating pcp_i, vlan_id_i columns.
                    d.PriorityCodePoint[i] = I();
                    d.VlanId[i] = I();
                }
                d.NativeVlanId = I(); d.MacFilterMode = I();
                for (int i = 0; i < d.MacFilterAddr.Length; i++)
                {
                    d.MacFilterAddr[i] = S();
                }
                d.Baud = I(); d.BitLength = I(); d.Parity = I(); d.StopBit = I(); d.ProtocolType = I();
                d.SilentTimeout = I(); d.SilentTimeoutUnit = I();
                d.StartChar = S(); d.StopChar = S();
                d.StartCharLen = I(); d.StopCharLen = I(); d.Offset = I(); d.IsMaster = I();
                d.PostMacAddr = S(); d.EthMacAddr = S();
                d.EnableAnalysis = I(); d.SrcAddrOfst = I(); d.SrcAddrLen = I(); d.DstAddrOfst = I();
                d.RS485Priority = I();
                d.HelloInterval = I(); d.TopologyReportInterval = I(); d.RouteValidCount = I();
                d.SlowModeRatio = I(); d.HelloMaxCount = I(); d.LinkRawcostAlpha = I(); d.RouteCostAlpha = I();
                d.LinkNotifiedAdvantage = I(); d.Link2WayAdvantage = I(); d.LinkRawcostPenalty = I();
                d.LinkRawcostNotifiedThreshold = I(); d.LinkRawcostLowerThreshold = I();
                d.LinkupperHighPriority = S();
                d.MaxUCSendCount = I(); d.FLWaitSlotnum = I(); d.Uc_Seq_Mode = I(); d.Fl_Seq_Mode = I();
                d.Max_Fl_Relay_Num = I(); d.LinkRawCostHighPriorityValid = I(); d.LinkRawCostHighPriorityInvalid = I();
                d.TermComEnabled = I(); d.LinkRawCostNeighborValid = I(); d.LinkRawCostNeighborInvalid = I();
                d.LinkRawCostRouteErrThreshold = I(); d.TermLimitFunc = I(); d.MstLimitFunc = I();
                d.PlcMacAddr = S();
                d.CtrlRetry = I(); d.DataRetry = I(); d.DofRetry = I();
                // The three lifetime values are parsed as UInt64, so a negative stored value
                // throws and rejects the row.
                d.CtrlLifeTime = UInt64.Parse(S()); d.DataLifeTime = UInt64.Parse(S()); d.DataKeepTime = UInt64.Parse(S());
                d.CEFunctionSet = I(); d.VariantIntervalSet = I(); d.WERRFunctionSet = I(); d.CEFlgWerr = I();
                // Float style accepts text such as 1.5 or 1E-3 for the NUMERIC column.
                d.AdjustThresh = Decimal.Parse(S(), System.Globalization.NumberStyles.Float);
                d.CEInterval = I(); d.TmAgingTime = I(); d.CERetryTrigger = I(); d.FCINRRetryTrigger = I();
                for (int i = 0; i < d.Thresh.GetLength(0); i++)
                {
                    for (int j = 0; j < d.Thresh.GetLength(1); j++)
                    {
                        // The nested loops visit i then j, in the same row-by-row order in which
                        // the thresh_i_j columns were created.
                        d.Thresh[i, j] = I();
                    }
                }
                d.Auth_fixWaitTimeRatio = I(); d.Auth_randomWaitTimeRatio = I(); d.Auth_retryWaitTimeRatio = I();
                d.Auth_waitTimeSlotWidth = I(); d.Auth_Timeout = I();
                d.QuatroAfeClk = I(); d.QuatroDivNum = I(); d.QuatroChNum = I(); d.QuatroLongRangeMode = I();
                d.QuatroPlcClkSel = I();
                // The BCcon wait limits are parsed as UInt32 and the other values in between as
                // Int32, so the parser used must match each field's type.
                d.BCconFlg = I(); d.BCconMaxconNum = I(); d.BCconWaitLimit = UInt32.Parse(S());
                d.BCpriority = I(); d.BCconFLWaitLimit = UInt32.Parse(S()); d.BCconENQWaitLimit = UInt32.Parse(S());

                // The item is added only after every column has parsed, so the list never holds a
                // half-read terminal.
                this.DataItemList.Add(d);
            }
            catch (Exception ex)
            {
                //Debug記述up
                System.Diagnostics.Debug.WriteLine(ex.Message);
                // Any parse or index failure in this row is reported as err_command after its
                // message is written to the debug output.
                return (Int32)SQLiteAccess.Error.err_command;
            }
            return (Int32)SQLiteAccess.Error.err_none;
        }

        /// <summary>
        /// AddList(同じMACの端末は追加しない)
        /// [Description("AddList")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override bool AddList(SQLiteDataItem data_item)
        {
            // Refuses the item if any stored entry has the same MAC, so the list holds at most one
            // terminal per MAC.
            if (this.SearchUpdateIndex(data_item) != -1)
            {
                return false;
            }
            this.DataItemList.Add(data_item);
            return true;
        }

        /// <summary>
        /// DeleteList(MACで探して削除する)
        /// [Description("DeleteList")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override bool DeleteList(SQLiteDataItem data_item)
        {
            // Removes only the first entry whose MAC matches, whatever its other fields hold.
            int idx = this.SearchUpdateIndex(data_item);
            if (idx == -1)
            {
                return false;
            }
            this.DataItemList.RemoveAt(idx);
            return true;
        }

        /// <summary>
        /// SearchUpdateIndex(MACが一致する端末。UPDATE文もMACで行を特定する)
        /// [Description("SearchUpdateIndex")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override int SearchUpdateIndex(SQLiteDataItem data_item)
        {
            // A linear scan that returns the first entry whose Mac string equals the given one, or
            // -1 if none does.
            SQLiteDataItemPLCTerminal term = data_item as SQLiteDataItemPLCTerminal;
            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                if (this.GetDataItem(i).Mac == term.Mac)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// SearchDeleteIndex(全項目が一致する端末。DELETE文も全カラムを比べる)
        /// [Description("SearchDeleteIndex")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override int SearchRemoveIndex(SQLiteDataItem data_item)
        {
            // Unlike SearchUpdateIndex, this asks the given item's Equals to compare each stored
            // entry, so an entry with the same MAC but other changed fields is not found.
            SQLiteDataItemPLCTerminal term = data_item as SQLiteDataItemPLCTerminal;
            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                if (term.Equals(this.GetDataItem(i)))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
