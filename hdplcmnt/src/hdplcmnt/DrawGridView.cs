/*
 * Fills and reads a WinForms DataGridView of PLC terminals held by an SQLiteManager, turning
 * stored codes into display text. NotifyDrawObject must run first. It stores the grid and builds
 * its columns from ColumnTblObj, so grid column positions match the DRAW_COL_* constants.
 * NotifySQLiteManager must also run before Draw, Update or SearchAndSort. Draw clears the grid and
 * appends one row per database item, recording in HideNoGroupId whether unset group IDs were
 * skipped; Update later rewrites those rows in place and relies on that flag to keep row and item
 * indices aligned. The other methods read check, button and MAC state back out of the grid by
 * column constant.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HDPLC_ACCESS;
using SQLITE_ACCESS;
using SQLITE_MANAGER;

namespace hdplcmnt
{
    /// <summary>
    /// グリッドビューの場所依存を隠ぺいする
    /// </summary>
    public class DrawGridView
    {
        /// <summary>
        /// Database column indices, in the same order as DB_COL_STRING, so ConvertTagIdx can map a
        /// header string to one of these values.
        /// </summary>
        public const int COL_MAC = 0;
        public const int COL_SIMPLE_NAME = 1;
        public const int COL_MACHINE_NAME = 2;
        public const int COL_GROUP_ID = 3;
        public const int COL_MODE = 4;
        public const int COL_TX_SPEED = 5;
        public const int COL_RX_SPEED = 6;
        public const int COL_FIRM_VER = 7;
        public const int COL_HOP = 8;
        public const int COL_TYPE = 9;
        // グリッドビューのヘッダー列番号
        public const int DRAW_COL_CHECK = 0;
        public const int DRAW_COL_NO = 1;
        public const int DRAW_COL_SIMPLE_NAME = 2;
        public const int DRAW_COL_MAC = 3;
        public const int DRAW_COL_MACHINE_NAME = 4;
        public const int DRAW_COL_GROUP_ID = 5;
        public const int DRAW_COL_MODE = 6;
        public const int DRAW_COL_TX_SPEED = 7;
        public const int DRAW_COL_RX_SPEED = 8;
        public const int DRAW_COL_FIRM_VER = 9;
        public const int DRAW_COL_HOP = 10;
        public const int DRAW_COL_TYPE = 11;
        public const int DRAW_COL_DETAIL = 12;
        public const int DRAW_COL_FUNCTION = 13;
        /// <summary>
        /// DRAW_COL_MAX is the upper bound CellClick applies to a column index, and DRAW_COL_NON
        /// (-1) is what CellClick and ConvertTagIdx return when no column applies.
        /// </summary>
        public const int DRAW_COL_MAX = 14;
        public const int DRAW_COL_NON = -1;

        /// <summary>
        /// Mode codes 3 and 4 (repeaters) have no constant and appear only as literals in the
        /// ConvertMode overloads.
        /// </summary>
        public const int MODE_MASTER = 1;       // 親局
        public const int MODE_TERMINAL = 2;     // 子局

        /// <summary>
        /// Valid display range for group IDs; ConvertGroupID shows anything outside 1..200, such as
        /// 0 or the unset marker 255, as an empty cell.
        /// </summary>
        protected const int GROUP_ID_MIN = 1;
        protected const int GROUP_ID_MAX = 200;

        /// <summary>
        /// Display clamp for speeds in ConvertTxRxSpeed: values below 0 show blank and values above
        /// 205 show as 205.0.
        /// </summary>
        protected const float TXRX_SPPED_MIN = 0.0f;
        protected const float TXRX_SPPED_MAX = 205.0f;

        /// <summary>
        /// The grid set by NotifyDrawObject. Most methods use it without a null check, while
        /// GetCheckedMacList, GetGrayMacList and GetMacList return an empty list while it is still
        /// null.
        /// </summary>
        protected DataGridView Target;
        protected SQLiteManager ObjSQLiteManager;       // SQLITEへのマネージャー
        private bool HideNoGroupId = false;             // The last Draw left out group ID 255

        /// <summary>
        /// Header strings accepted by ConvertTagIdx; position i corresponds to COL_* value i, for
        /// example "Group ID" at index 3 equals COL_GROUP_ID.
        /// </summary>
        protected string[] DB_COL_STRING = { "MAC Address", "Simple name", "Device name", "Group ID", "Mode", "TX Speed", "RX Speed", "Firmware", "Hop", "Type" };
        /// <summary>
        /// One entry per grid column in display order. SetFixParam adds columns in this order, and
        /// CellClick and GetAutoModeWidth look entries up by the same index, so any reordering must
        /// be matched by the DRAW_COL_* constants and by the cell order in AddDataGridView. Every
        /// entry uses fill weight 100, and only the device name column is set to Fill.
        /// </summary>
        private ColumnTbl[] ColumnTblObj = {
                    new ColumnTbl( "Check", "ColumnCheck", COLUMN_TYPE.CHECK_BOX, DataGridViewAutoSizeColumnMode.None, 100 ),     //CHECK
                    new ColumnTbl( "No.", "ColumnNo", COLUMN_TYPE.TEXT_BOX, DataGridViewAutoSizeColumnMode.None, 100 ),          //No
                    new ColumnTbl( "Simple name", "ColumnSimleName", COLUMN_TYPE.TEXT_BOX, DataGridViewAutoSizeColumnMode.None, 100 ),        //SIMPLE_NAME
                    new ColumnTbl( "MAC Address", "ColumnMAC", COLUMN_TYPE.TEXT_BOX, DataGridViewAutoSizeColumnMode.None, 100 ),      //MAC
                    new ColumnTbl( "Device name", "ColumnMachineName", COLUMN_TYPE.TEXT_BOX , DataGridViewAutoSizeColumnMode.Fill, 100),    //MACHINE_NAME
                    new ColumnTbl( "Group ID", "ColumnGroupID", COLUMN_TYPE.TEXT_BOX, DataGridViewAutoSizeColumnMode.None, 100 ),    //GROUP_ID
                    new ColumnTbl( "Mode", "ColumnMode", COLUMN_TYPE.TEXT_BOX, DataGridViewAutoSizeColumnMode.None, 100),         //MODE
                    new ColumnTbl( "TX Speed", "ColumnTxSpeed", COLUMN_TYPE.TEXT_BOX , DataGridViewAutoSizeColumnMode.None, 100),              //TX_SPEED
                    new ColumnTbl( "RX Speed", "ColumnRxSpeed", COLUMN_TYPE.TEXT_BOX , DataGridViewAutoSizeColumnMode.None, 100),              //RX_SPEED
                    new ColumnTbl( "Firmware", "ColumnFarmVer", COLUMN_TYPE.TEXT_BOX , DataGridViewAutoSizeColumnMode.None, 100),       //FIRM_VER
                    new ColumnTbl( "Hop", "ColumnHop", COLUMN_TYPE.TEXT_BOX , DataGridViewAutoSizeColumnMode.None, 100),                //HOP
                    new ColumnTbl( "Type", "ColumnType", COLUMN_TYPE.TEXT_BOX , DataGridViewAutoSizeColumnMode.None, 100),              //TYPE
                    new ColumnTbl( "Detail", "ColumnDetail", COLUMN_TYPE.BUTTON, DataGridViewAutoSizeColumnMode.None, 100 ),      
        };

        /// <summary>
        /// The manager stays unset until NotifySQLiteManager supplies one.
        /// </summary>
        public DrawGridView()
        {
            ObjSQLiteManager = null;
        }

        public void Init()
        {
        }

        public void Start()
        {
        }

        /// <summary>
        /// Stores the grid and appends its columns. widths needs at least one entry per
        /// ColumnTblObj row (13), in the same order, and each call appends another full set of
        /// columns to the grid.
        /// </summary>
        public void NotifyDrawObject( DataGridView target, int[] widths )
        {
            Target = target;
            SetFixParam( widths );
        }

        public void NotifySQLiteManager( SQLiteManager obj )
        {
            ObjSQLiteManager = obj;
        }

        /// <summary>
        /// Rebuilds every row from the manager's PLC terminal items in item order and returns how
        /// many rows were added. The skip rule applies only when idkind is GROUP_ID and
        /// where_key_group_id_flg is set. Example: three items with group IDs 5, 255 and 7 under
        /// that filter give two rows numbered 1 and 3, because the No. column shows the item index
        /// plus one, and the method returns 2.
        /// </summary>
        public int Draw( FIRM firmkind, ID idkind, bool where_key_group_id_flg )
        {
            SQLiteDataItemPLCTerminal obj_plc_terminal;
            int item_cnt;
            int draw_cnt = 0;

            Target.Rows.Clear();
            // Set before the loop and kept afterwards because Update reuses it to skip the same
            // items.
            HideNoGroupId = ( idkind == ID.GROUP_ID && where_key_group_id_flg );

            item_cnt = ObjSQLiteManager.GetItemCount( SQLiteManager.TABLE_TYPE.PLC_TERMINAL );

            // 描画数分ループする
            for ( int i = 0; i < item_cnt; i++ )
            {
                // アイテムを取得
                obj_plc_terminal = ( SQLiteDataItemPLCTerminal )ObjSQLiteManager.GetItem( SQLiteManager.TABLE_TYPE.PLC_TERMINAL, i );

                // グループID表示で絞り込み時、グループID未設定(255)の端末は表示しない
                if ( HideNoGroupId && obj_plc_terminal.GroupID == 255 )
                {
                    continue;
                }
                else
                {
                    // ビューに追加
                    AddDataGridView( i, obj_plc_terminal, firmkind, idkind );
                    draw_cnt++;
                }
            }

            return draw_cnt;
        }

        /// <summary>
        /// Rewrites rows in place by index, so it assumes the grid holds the items in database
        /// order, skipping the same items the last Draw skipped.
        /// </summary>
        public void Update()
        {
            SQLiteDataItemPLCTerminal obj_plc_terminal;
            int item_cnt;
            int row_idx = 0;

            item_cnt = ObjSQLiteManager.GetItemCount( SQLiteManager.TABLE_TYPE.PLC_TERMINAL );

            // 描画数分ループする
            for ( int i = 0; i < item_cnt; i++ )
            {
                // アイテムを取得
                obj_plc_terminal = ( SQLiteDataItemPLCTerminal )ObjSQLiteManager.GetItem( SQLiteManager.TABLE_TYPE.PLC_TERMINAL, i );

                // Items the last Draw did not show have no grid row
                if ( HideNoGroupId && obj_plc_terminal.GroupID == 255 )
                {
                    continue;
                }

                // ビューに更新
                UpdateDataGridView( obj_plc_terminal, row_idx );
                // row_idx counts only shown items; with items 0..2 and item 1 hidden, item 2
                // writes grid row 1.
                row_idx++;
            }
        }

        /// <summary>
        /// Wraps the single sort column and direction into one-element arrays and passes them, with
        /// the filter arrays, to ReadData for the PLC terminal table; no grid rows are touched
        /// here.
        /// </summary>
        public void SearchAndSort( int[] where_idx, string[] where_key, int order_idx, bool order_dir )
        {
            int[] order_idxs;
            bool[] order_dirs;

            order_idxs = new int[] { order_idx };
            order_dirs = new bool[] { order_dir };

            ObjSQLiteManager.ReadData( SQLiteManager.TABLE_TYPE.PLC_TERMINAL, where_idx, where_key, order_idxs, order_dirs );
        }

        public string ConvertGroupID( int group_id )
        {
            // Example: 200 gives "200", while 201, 0 and 255 give an empty string.
            if ( group_id < GROUP_ID_MIN || group_id > GROUP_ID_MAX )
            {
                return "";
            }

            return group_id.ToString();
        }

        /// <summary>
        /// Maps a mode code to its label, and the string overload below reverses it. Codes 1..4
        /// round-trip, for example 3 to "Repeater(Master)" and back to "3"; any other input gives
        /// an empty string.
        /// </summary>
        public string ConvertMode( int mode )
        {
            string ret = "";

            switch ( mode )
            {
                case MODE_MASTER:
                    ret = "Master";
                    break;
                case 2:
                    ret = "Terminal";
                    break;
                case 3:
                    ret = "Repeater(Master)";
                    break;
                case 4:
                    ret = "Repeater(Terminal)";
                    break;
                default:
                    ret = "";
                    break;
            }

            return ret;
        }

        public string ConvertMode( string mode )
        {
            string ret = "";
            
            switch ( mode )
            {
                case "Master":
                    ret = "1";
                    break;
                case "Terminal":
                    ret = "2";
                    break;
                case "Repeater(Master)":
                    ret = "3";
                    break;
                case "Repeater(Terminal)":
                    ret = "4";
                    break;
                default:
                    ret = "";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Formats with "0.0", so 12.34 gives "12.3" and 250.0 is clamped to "205.0"; negative
        /// values show blank. The decimal separator follows the current culture.
        /// </summary>
        public string ConvertTxRxSpeed( float speed )
        {
            if ( speed < TXRX_SPPED_MIN )
            {
                return "";
            }
            else if ( speed > TXRX_SPPED_MAX )
            {
                return TXRX_SPPED_MAX.ToString( "0.0" );
            }

            return speed.ToString( "0.0" );
        }

        /// <summary>
        /// 0 shows "Complete" and 1 shows "Multihop". The string overload below turns these labels
        /// back into "0" and "1", and anything else gives an empty string.
        /// </summary>
        public string ConvertType( int type )
        {
            string ret;

            switch ( type )
            {
                case 0:
                    ret = "Complete";
                    break;
                case 1:
                    ret = "Multihop";
                    break;
                default:
                    ret = "";
                    break;
            }

            return ret;
        }

        public string ConvertType( string type )
        {
            string ret;

            switch ( type )
            {
                case "Complete":
                    ret = "0";
                    break;
                case "Multihop":
                    ret = "1";
                    break;
                default:
                    ret = "";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Linear search over DB_COL_STRING with exact, case-sensitive comparison, so "Hop" returns
        /// 8 and "hop" returns DRAW_COL_NON. The result is a COL_* index, not a DRAW_COL_* grid
        /// position.
        /// </summary>
        public int ConvertTagIdx( string col_name )
        {
            int i;
            int ret = DRAW_COL_NON;

            for ( i = 0; i < DB_COL_STRING.Length; i++ )
            {
                if ( DB_COL_STRING[i] == col_name )
                {
                    ret = i;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the clicked column for the caller to act on, or DRAW_COL_NON when the click lies
        /// outside the rows or columns or hits a disabled Detail button. A header click (row -1)
        /// fails the first test. A check box click toggles the stored value directly, so the cell
        /// must hold a bool, which AddDataGridView ensures by creating it as false.
        /// </summary>
        public int CellClick( int col, int row )
        {
            if ( row < 0 || row >= Target.Rows.Count )
            {
                return DRAW_COL_NON;
            }

            if ( col < 0 || col >= DRAW_COL_MAX )
            {
                return DRAW_COL_NON;
            }

            if ( ColumnTblObj[col].ColumnType == COLUMN_TYPE.CHECK_BOX )
            {
                DataGridViewCheckBoxCell cell;
                cell = ( DataGridViewCheckBoxCell )Target.Rows[row].Cells[col];
                cell.Value = !( ( bool )cell.Value );
            }
            // ボタン処理
            else if ( ColumnTblObj[col].ColumnType == COLUMN_TYPE.BUTTON )
            {
                DataGridViewButtonCellDisable cell;
                cell = ( DataGridViewButtonCellDisable )Target.Rows[row].Cells[col];

                // 電文が帰ってきていないので無視
                if ( !cell.Enabled )
                {
                    // Disabled buttons are the ones AddDataGridView created for items whose IsGet
                    // was not 1.
                    col = DRAW_COL_NON;
                }
            }

            return col;
        }

        public void CellAllClick( bool check )
        {  // 取得不可(グレー表示)の行は無視する
            // Two passes. The first looks for any selected No. cell on a non-gray row. If one is
            // found, the second pass sets the check only on selected rows; otherwise it sets every
            // non-gray row. Gray rows are those GetBackColor coloured ButtonFace because IsGet was
            // 0, and they are never changed. Each row that gets its check set also has its No.
            // selection cleared.
            bool CheckNonview = true;
            foreach (DataGridViewRow row in Target.Rows)
                {
                    if (row.DefaultCellStyle.BackColor == SystemColors.ButtonFace)
                    {
                        continue;
                    }
                    if (row.Cells[DRAW_COL_NO].Selected == true)
                    {   //１つでも行が選択されていたら
                        CheckNonview = false;
                        break;
                    }
                }

                foreach (DataGridViewRow row in Target.Rows)
                {
                    if (row.DefaultCellStyle.BackColor == SystemColors.ButtonFace)
                    {
                        continue;
                    }
                    if ((CheckNonview == false) && (row.Cells[DRAW_COL_NO].Selected == false))
                    {   //　選択行がある時は選択行以外は触らない
                        continue;
                    }
                    ((DataGridViewCheckBoxCell)row.Cells[DRAW_COL_CHECK]).Value = check;
                    row.Cells[DRAW_COL_NO].Selected = false;
                }
        }

        /// <summary>
        /// Checks rows whose MAC equals any listed entry. It only sets checks and never clears
        /// others, and it scans the whole grid for each entry, so a MAC shown on two rows checks
        /// both.
        /// </summary>
        public void maclistCheck(List<string> checked_maclist)
        {
            foreach (string v_mac in checked_maclist)
            {
                foreach (DataGridViewRow row in Target.Rows)
                {
                    if ( ( string )row.Cells[ DRAW_COL_MAC ].Value == v_mac )
                    {
                        ( ( DataGridViewCheckBoxCell )row.Cells[ DRAW_COL_CHECK ] ).Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the MACs of checked rows in grid order; the cast requires each check cell to
        /// hold a bool.
        /// </summary>
        public List<string> GetCheckedMacList()
        {
            int i;
            List<string> checked_maclist = new List<string>();

            if (Target == null)
            {
                return checked_maclist;
            }

            // チェックしたmacをリストに登録
            for ( i = 0; i < Target.RowCount; i++ )
            {
                if ( ( bool )( ( DataGridViewCheckBoxCell )Target.Rows[i].Cells[DRAW_COL_CHECK] ).Value )
                {
                    checked_maclist.Add( ( string )Target.Rows[i].Cells[DRAW_COL_MAC].Value );
                }
            }

            return checked_maclist;
        }

        /// <summary>
        /// グリッドビューにチェックを入れる
        /// </summary>
        public void SetGridViewCheckedState( System.Collections.ArrayList label_list, bool state )
        {
            DataGridViewTextBoxCell cell;
            // 指定されたMACの行のチェックボックスを設定する
            for ( int label = 0; label < Target.RowCount; label++ )
            {
                cell = ( DataGridViewTextBoxCell )Target.Rows[label].Cells[DRAW_COL_MAC];

                // 選択された番偶がテーブルに存在するかをチェック
                if ( label_list != null && label_list.Contains( cell.Value.ToString() ) )
                {
                    ( ( DataGridViewCheckBoxCell )Target.Rows[label].Cells[DRAW_COL_CHECK] ).Value = state;
                }
            }
        }

        /// <summary>
        /// Lists the MACs of rows whose Detail button is disabled, which AddDataGridView does for
        /// items whose IsGet was not 1.
        /// </summary>
        public List<string> GetGrayMacList()
        {
            int i;
            List<string> gray_mac_list = new List<string>();

            if (Target == null)
            {
                return gray_mac_list;
            }

            // Disabled状態になっているボタンがあるかどうかを確認する
            for ( i = 0; i < Target.RowCount; i++ )
            {
                if ( ( ( DataGridViewButtonCellDisable )Target.Rows[i].Cells[DRAW_COL_DETAIL] ).Enabled == false )
                {
                    // Disabled状態になっているボタンのMacを追加
                    gray_mac_list.Add( ( string )Target.Rows[i].Cells[DRAW_COL_MAC].Value );
                }
            }

            return gray_mac_list;
        }

        /// <summary>
        /// Lists the MACs of all rows in grid order.
        /// </summary>
        public List<string> GetMacList()
        {
            int i;
            List<string> gray_mac_list = new List<string>();

            if ( Target == null )
            {
                return gray_mac_list;
            }

            // MACアドレスを登録
            for ( i = 0; i < Target.RowCount; i++ )
            {
                    gray_mac_list.Add((string)Target.Rows[i].Cells[DRAW_COL_MAC].Value);
            }

            return gray_mac_list;
        }

        /// <summary>
        /// Returns an empty string for an empty grid; otherwise returns the MAC of CurrentRow, the
        /// row holding the current cell.
        /// </summary>
        public string GetCurrentMac()
        {
            if ( Target.Rows.Count == 0 )
            {
                return "";
            }

            return ( string )Target.CurrentRow.Cells[DRAW_COL_MAC].Value;
        }

        /// <summary>
        /// Builds one grid column per ColumnTblObj entry by its type, copying its name, auto-size
        /// mode and fill weight, and taking widths[i] as the width. Check box columns get no header
        /// text. The button column sets UseColumnTextForButtonValue, so every cell shows the column
        /// Text "Detail" rather than its own value.
        /// </summary>
        protected void SetFixParam( int[] widths )
        {
            getDPI obj = new getDPI();
            DataGridViewTextBoxColumn text_col;
            DataGridViewCheckBoxColumn check_col;
            DataGridViewButtonColumn button_col;

            for ( int i = 0; i < ColumnTblObj.Length; i++ )
            {
                ColumnTbl columntbl = ColumnTblObj[i];

                // テキストボックス列
                if ( columntbl.ColumnType == COLUMN_TYPE.TEXT_BOX )
                {
                    text_col = new DataGridViewTextBoxColumn();
                    text_col.AutoSizeMode = columntbl.ColumnAutoSizeMode;
                    text_col.FillWeight = ( float )columntbl.ColumnFillWeight;
                    text_col.HeaderText = columntbl.ColumnText;
                    text_col.Name = columntbl.ColumnName;
                    // Uses the fixed-pitch Courier New at the grid's own size and style, so MAC
                    // and version strings line up.
                    text_col.DefaultCellStyle.Font = new Font( "Courier New", Target.Font.Size, Target.Font.Style );
                    text_col.Width = widths[i];

                    if ( i == DRAW_COL_NO )
                    {
                        text_col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }

                    Target.Columns.Add( text_col );
                }
                // チェックボックス列
                else if ( columntbl.ColumnType == COLUMN_TYPE.CHECK_BOX )
                {
                    check_col = new DataGridViewCheckBoxColumn();
                    check_col.AutoSizeMode = columntbl.ColumnAutoSizeMode;
                    check_col.FillWeight = ( float )columntbl.ColumnFillWeight;
                    check_col.Name = columntbl.ColumnName;
                    check_col.Width = widths[i];

                    Target.Columns.Add( check_col );
                }
                // ボタン列
                else if ( columntbl.ColumnType == COLUMN_TYPE.BUTTON )
                {
                    button_col = new DataGridViewButtonColumn();
                    button_col.UseColumnTextForButtonValue = true;
                    button_col.Name = columntbl.ColumnName;
                    button_col.Text = columntbl.ColumnText;
                    button_col.DefaultCellStyle.BackColor = SystemColors.Control;
                    button_col.Width = widths[i];
                    button_col.AutoSizeMode = columntbl.ColumnAutoSizeMode;
                    button_col.FillWeight = ( float )columntbl.ColumnFillWeight;

                    Target.Columns.Add( button_col );
                }
            }
        }
        /// <summary>
        /// 各列の幅を取得する
        /// </summary>
        public List<int> GetAutoModeWidth()
        {
            ColumnTbl columntbl;
            DataGridViewTextBoxColumn textcol;
            DataGridViewCheckBoxColumn checkcol;
            DataGridViewButtonColumn buttoncol;
            List<int> width = new List<int>(); ;

            // Returns widths in ColumnTblObj order, matching the widths parameter of
            // NotifyDrawObject. Each cast assumes the grid columns were built by SetFixParam in
            // that order.
            for ( int i = 0; i < ColumnTblObj.Length; i++ )
            {
                columntbl = ColumnTblObj[i];

                // テキストボックス列
                if ( columntbl.ColumnType == COLUMN_TYPE.TEXT_BOX )
                {
                    textcol = ( DataGridViewTextBoxColumn )Target.Columns[i];
                    width.Add( textcol.Width );
                }
                //チェックボックス列
                else if ( columntbl.ColumnType == COLUMN_TYPE.CHECK_BOX )
                {
                    checkcol = ( DataGridViewCheckBoxColumn )Target.Columns[i];
                    width.Add( checkcol.Width );
                }
                // ボタン列
                else if ( columntbl.ColumnType == COLUMN_TYPE.BUTTON )
                {
                    buttoncol = ( DataGridViewButtonColumn )Target.Columns[i];
                    width.Add( buttoncol.Width );
                }
            }
            return width;
        }

        /// <summary>
        /// Builds cells in DRAW_COL_* order, so adding, dropping or reordering a cell shifts every
        /// later column. idx is the database item index, so the No. cell shows idx + 1 even when
        /// earlier items were skipped. The ID cell shows either the group ID through ConvertGroupID
        /// or VlanId[0], depending on idkind. Master rows show "-" for both speeds.
        /// </summary>
        protected void AddDataGridView( int idx, SQLiteDataItemPLCTerminal obj_plc_terminal, FIRM firmkind, ID idkind )
        {
            DataGridViewRow new_row = new DataGridViewRow();
            string buttonname = "Detail";

            // チェックボックス
            new_row.Cells.Add( CreateCheckBoxCell( false ) );

            // 通番
            new_row.Cells.Add( CreateTextBoxCell( ( idx + 1 ).ToString() ) );

            // Simplename
            new_row.Cells.Add( CreateTextBoxCell( obj_plc_terminal.SimpleName ) );

            // MACアドレス
            new_row.Cells.Add( CreateTextBoxCell( obj_plc_terminal.Mac ) );

            // 機器名
            new_row.Cells.Add( CreateTextBoxCell( obj_plc_terminal.MachineName ) );

            // グループID / VLAN ID
            if (idkind == ID.GROUP_ID)
            {
                new_row.Cells.Add(CreateTextBoxCell(ConvertGroupID(obj_plc_terminal.GroupID)));
            }else if(idkind == ID.VLAN_ID)
            {
                new_row.Cells.Add(CreateTextBoxCell(obj_plc_terminal.VlanId[0].ToString()));
            }

            // 通信方式
            new_row.Cells.Add( CreateTextBoxCell( ConvertMode( obj_plc_terminal.Mode ) ) );

            // 通信速度
            if ( obj_plc_terminal.Mode == MODE_MASTER )
            {
                new_row.Cells.Add( CreateTextBoxCell( "-" ) );
                new_row.Cells.Add( CreateTextBoxCell( "-" ) );
            }
            else
            {
                new_row.Cells.Add( CreateTextBoxCell( ConvertTxRxSpeed( obj_plc_terminal.TxSpeed ) ) );
                new_row.Cells.Add( CreateTextBoxCell( ConvertTxRxSpeed( obj_plc_terminal.RxSpeed ) ) );
            }

            // ファームバージョン
            if (firmkind == FIRM.PRIMARY_FIRM)
            {
                new_row.Cells.Add(CreateTextBoxCell(obj_plc_terminal.PrimaryFirmVer));
            }
            else if (firmkind == FIRM.SECONDARY_FIRM)
            {
                new_row.Cells.Add(CreateTextBoxCell(obj_plc_terminal.SecondaryFirmVer));
            }

            else if (firmkind == FIRM.BOOTLOADER)
            {
                new_row.Cells.Add(CreateTextBoxCell(obj_plc_terminal.BootVer));
            }
            else if (firmkind == FIRM.ACTIVE_FIRM_PRODUCT)
            {
                new_row.Cells.Add(CreateTextBoxCell(obj_plc_terminal.ActiveFirmProductVer));
            }
            else if (firmkind == FIRM.PRIMARY_FIRM_PRODUCT)
            {
                new_row.Cells.Add(CreateTextBoxCell(obj_plc_terminal.PrimaryFirmProductVer));
            }
            else if (firmkind == FIRM.SECONDARY_FIRM_PRODUCT)
            {
                new_row.Cells.Add(CreateTextBoxCell(obj_plc_terminal.SecondaryFirmProductVer));
            }
            else if (firmkind == FIRM.ACTIVE_FRIM_DATETIME)
            {
                new_row.Cells.Add(CreateTextBoxCell(obj_plc_terminal.ActiveFirmDateTime));
            }
            else
            {
                new_row.Cells.Add(CreateTextBoxCell(obj_plc_terminal.ActiveFirmVer));
            }

            // Hop
            new_row.Cells.Add( CreateTextBoxCell( obj_plc_terminal.Hop.ToString() ) );

            // マルチホップ機能
            new_row.Cells.Add( CreateTextBoxCell( ConvertType( obj_plc_terminal.MultihopFunction ) ) );

            // ボタン列
            if ( obj_plc_terminal.IsGet == 1 )
            {
                new_row.Cells.Add( CreateButtonCell( buttonname, true ) );
            }
            else
            {
                new_row.Cells.Add( CreateButtonCell( buttonname, false ) );
            }

            Target.Rows.Add( new_row );
            // The colour is set after Add on the last row, which is the row just appended.
            Target.Rows[Target.RowCount - 1].DefaultCellStyle.BackColor = GetBackColor( obj_plc_terminal );
        }

        /// <summary>
        /// The checks run in priority order, so an item with IsGet 0 is gray even if it is a
        /// master. Examples: Mode 1 with IsMaster 1 gives Yellow, Mode 2 with IsMaster 1 gives
        /// Coral, Mode 1 with IsMaster 0 gives GreenYellow, and Mode 2 with IsMaster 0 gives
        /// Color.Empty, which leaves the style unset.
        /// </summary>
        protected Color GetBackColor( SQLiteDataItemPLCTerminal obj_plc_terminal )
        {
            // テーブル更新不可
            if ( obj_plc_terminal.IsGet == 0 )
            {
                return SystemColors.ButtonFace;
            }
            // マスター自身
            else if ( obj_plc_terminal.Mode == MODE_MASTER && obj_plc_terminal.IsMaster != 0 )
            {
                return Color.Yellow;
            }
            // 子局の親局
            else if ( obj_plc_terminal.Mode != MODE_MASTER && obj_plc_terminal.IsMaster != 0 )
            {
                return Color.Coral;
            }
            // マスター
            else if ( obj_plc_terminal.Mode == MODE_MASTER )
            {
                return Color.GreenYellow;
            }

            return Color.Empty;
        }

        /// <summary>
        /// Overwrites the text cells of row idx from the item and recolours the row. The check box,
        /// No., firmware and Detail button cells keep the values Draw gave them, so checks and
        /// button state survive an update.
        /// </summary>
        protected void UpdateDataGridView( SQLiteDataItemPLCTerminal obj_plc_terminal, int idx )
        {
            DataGridViewRow new_row;

            new_row = Target.Rows[idx];

            // Simplename
            new_row.Cells[ DRAW_COL_SIMPLE_NAME ].Value = obj_plc_terminal.SimpleName;

            // MACアドレス
            new_row.Cells[DRAW_COL_MAC].Value = obj_plc_terminal.Mac;

            // 機器名
            new_row.Cells[DRAW_COL_MACHINE_NAME].Value = obj_plc_terminal.MachineName;

            // グループID
            new_row.Cells[ DRAW_COL_GROUP_ID ].Value = ConvertGroupID( obj_plc_terminal.GroupID );

            // 通信方式
            new_row.Cells[DRAW_COL_MODE].Value = ConvertMode( obj_plc_terminal.Mode );

            // 通信速度
            new_row.Cells[DRAW_COL_TX_SPEED].Value = ConvertTxRxSpeed( obj_plc_terminal.TxSpeed );
            new_row.Cells[DRAW_COL_RX_SPEED].Value = ConvertTxRxSpeed( obj_plc_terminal.RxSpeed );

            // Hop
            new_row.Cells[ DRAW_COL_HOP ].Value = obj_plc_terminal.Hop.ToString();

            // マルチホップ機能
            new_row.Cells[ DRAW_COL_TYPE ].Value = ConvertType( obj_plc_terminal.MultihopFunction );

            //テーブルに背景色を設定
            new_row.DefaultCellStyle.BackColor = GetBackColor( obj_plc_terminal );
        }

        protected DataGridViewCheckBoxCell CreateCheckBoxCell( bool value )
        {
            return new DataGridViewCheckBoxCell() { Value = value };
        }

        protected DataGridViewTextBoxCell CreateTextBoxCell( string value )
        {
            return new DataGridViewTextBoxCell() { Value = value };
        }

        /// <summary>
        /// DataGridViewButtonCellDisable carries the Enabled flag that CellClick and GetGrayMacList
        /// read.
        /// </summary>
        protected DataGridViewButtonCellDisable CreateButtonCell( string value, bool enabled )
        {
            return new DataGridViewButtonCellDisable() { Value = value, Enabled = enabled };
        }

        /// <summary>
        /// Selects which version field AddDataGridView shows in the firmware column. ACTIVE_FIRM is
        /// value 0, the enum default, and reaches the final else branch there.
        /// </summary>
        public enum FIRM
        {
            ACTIVE_FIRM,
            PRIMARY_FIRM,
            SECONDARY_FIRM,
            ACTIVE_FIRM_PRODUCT,
            PRIMARY_FIRM_PRODUCT,
            SECONDARY_FIRM_PRODUCT,
            BOOTLOADER,
            ACTIVE_FRIM_DATETIME
        }

        /// <summary>
        /// Selects whether the ID column shows the group ID or the first VLAN ID. Only GROUP_ID,
        /// together with the filter flag, makes Draw hide unset group IDs.
        /// </summary>
        public enum ID
        {
            GROUP_ID,
            VLAN_ID,
        }
        // ボタンの活性化可否を決めるデリゲート
        public delegate bool isEnableBtton(SQLiteDataItemPLCTerminal obj_plc_terminal);
    }

    /// <summary>
    /// Describes one grid column for SetFixParam: its header or button text, control name, cell
    /// kind, auto-size mode and fill weight.
    /// </summary>
    public class ColumnTbl
    {
        public string ColumnText { get; set; }
        public string ColumnName { get; set; }
        public COLUMN_TYPE ColumnType { get; set; }
        public DataGridViewAutoSizeColumnMode ColumnAutoSizeMode { get; set; }
        public int ColumnFillWeight { get; set; }

        public ColumnTbl( string text, string name, COLUMN_TYPE type, DataGridViewAutoSizeColumnMode mode, int weight )
        {
            ColumnText = text;
            ColumnName = name;
            ColumnType = type;
            ColumnAutoSizeMode = mode;
            ColumnFillWeight = weight;
        }
    }

    public class getDPI
    {
        private const int LOGPIXELSX = 88;

        [DllImport( "user32.dll" )]
        private static extern bool SetProcessDPIAware();

        [DllImport( "user32.dll" )]
        private static extern System.IntPtr GetWindowDC( System.IntPtr hwnd );

        [DllImport( "gdi32.dll" )]
        private static extern int GetDeviceCaps( System.IntPtr hdc, int index );

        [DllImport( "user32.dll" )]
        private static extern int ReleaseDC( System.IntPtr hwnd, System.IntPtr hdc );

        public getDPI() { }

        /// <summary>
        /// Marks the process DPI-aware and then reads the horizontal logical DPI from the screen
        /// device context obtained with a zero window handle. It releases that context before
        /// returning the value.
        /// </summary>
        public int getdpi()
        {
            // プロセスをDPI対応にする
            SetProcessDPIAware();

            // デスクトップのウィンドウハンドルを取得する
            System.IntPtr hwnd = System.IntPtr.Zero;

            // デスクトップのデバイスコンテキストを取得する
            System.IntPtr hdc = GetWindowDC( hwnd );

            int dpi_x = GetDeviceCaps( hdc, LOGPIXELSX );

            ReleaseDC( hwnd, hdc );     // デバイスコンテキストを解放する

            return dpi_x;
        }
    }
}
