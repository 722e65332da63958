/*
 * Keeps an in-memory list of rows in step with SQLite tables by building SQL text and running it
 * through SQLiteAccess.Exec. SQLiteDataRef holds the table name, the column names and types, and a
 * list of items. Exec resets the stored row fields, runs the statement and routes each row it
 * receives through SetData, which converts the native strings and passes them to whatever handler
 * SetCallback registered last. ReadData clears the list and registers CallBackReadData, so a
 * subclass override turns each row into an item and appends it; write commands register no handler
 * and depend on the subclass search hooks to keep the cache matching the database result.
 * SQLiteDataRefExchange keys its items by upper-cased MasterMac, SQLiteDataRefLink keeps its items
 * ordered by ID, and SQLiteDataItemVersion builds its own INSERT, UPDATE and DELETE text.
 */
using System;

namespace SQLITE_ACCESS
{
	/// <summary>
	/// [Description("SQLiteデータベースVERSIONテーブルのカラムデータ")]
	/// </summary>
	public class SQLiteDataItemVersion : SQLiteDataItem
	{
		/// <summary>
		/// バージョン
		/// [Description("バージョン")]
		/// </summary>
		public string Version;

		/// <summary>
		/// E4通信utilities対応中立ち状態アップフォーム無効有効フラグ
		/// [Description("E4通信utilities対応中立ち状態アップフォーム無効有効フラグ")]
		/// </summary>
		public Int32 EnableE4;

        /// <summary>
        /// [Description("開発モード有効フラグ")]
        /// </summary>
        public Int32 EnableDevelopMode;

        /// <summary>
        /// 引数のデータと等しかどうか判定する。
        /// [Description("引数のデータと等しかどうか判定する")]
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Equals(SQLiteDataItemVersion data)
		{
            // Only Version takes part in the comparison, so two items with the same version but
            // different EnableE4 or EnableDevelopMode values count as equal.
            if (this.Version == data.Version) 
			{
                return true;
			}
			return false;
        }

        /// <summary>
        /// Insert用のSQLEXP文字列取得
        /// </summary>
        /// <param name="table_name">テーブル名</param>
        /// <returns>Insert用SQLEXP文字列</returns>
        public override string GetSqlForInsert(string table_name)
        {
            // Values go in positional order, so the table's columns must be version, E4 flag,
            // develop-mode flag. For example, Version 1.2, EnableE4 1, EnableDevelopMode 0 and
            // table t give INSERT INTO t VALUES ('1.2',1,0). Only the version is quoted and
            // escaped; the flags are written as bare integers.
            string exp = "INSERT INTO " + table_name + " VALUES ("
                        + "'" + EscapeLiteral(this.Version) + "',"
                        + this.EnableE4.ToString() + ","
                        + this.EnableDevelopMode.ToString()+")";

            return exp;
        }

        /// <summary>
        /// Update用のSQLEXP文字列取得
        /// </summary>
        /// <param name="table_name">テーブル名</param>
        /// <param name="col_name_array">カラム名列</param>
        /// <returns>Update用SQLEXP文字列</returns>
        public override string GetSqlForUpdate(string table_name, string[] col_name_array)
        {
            // col_name_array must hold at least three names, in the order version, E4 flag,
            // develop-mode flag; fewer names throw IndexOutOfRangeException.
            string exp = "UPDATE " + table_name + " SET ";

            int count = 0;

            // count steps through 0, 1 and 2, so each value pairs with the column name at the same
            // position.
            exp += col_name_array[count++] + "='" + EscapeLiteral(this.Version) + "',";
            exp += col_name_array[count++] + "=" + this.EnableE4.ToString() + ",";
            exp += col_name_array[count++] + "=" + this.EnableDevelopMode.ToString();
            // The row is picked by its version in column 0, so this sets the two flags of the row
            // whose version equals this item's and rewrites the version with the same value. With
            // names v, e and d: UPDATE t SET v='1.2',e=1,d=0 WHERE v='1.2'.
            exp += " WHERE " + col_name_array[0] + "='" + EscapeLiteral(this.Version) + "'";
            
            return exp;
        }

        /// <summary>
        /// Remove用のSQLEXP文字列取得
        /// </summary>
        /// <param name="table_name">テーブル名</param>
        /// <param name="col_name_array">カラム名列</param>
        /// <returns>Remove用SQLEXP文字列</returns>
        public override string GetSqlForRemove(string table_name, string[] col_name_array)
        {
            string exp = "DELETE FROM " + table_name + " WHERE ";

            int count = 0;

            // Every column must match for a row to be deleted, so a row whose flags differ from
            // this item's stays in the table. Example: DELETE FROM t WHERE v='1.2' AND e=1 AND
            // d=0.
            exp += col_name_array[count++] + "='" + EscapeLiteral(this.Version) + "' AND ";
            exp += col_name_array[count++] + "=" + this.EnableE4.ToString() + " AND ";
            exp += col_name_array[count++] + "=" + this.EnableDevelopMode.ToString() ;

            return exp;
        }

        /// <summary>
        /// SQL文字列リテラル用のエスケープ
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeLiteral(string value)
        {
            // Doubling each single quote keeps the value inside its quoted SQL literal: a'b
            // becomes a''b. A null stays null, and C# concatenation treats null as empty, so the
            // literal becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }
	}

    /// <summary>
    /// [Description("SQLiteデータベースのテーブルと通信する基底class")]
    /// </summary>
    public class SQLiteDataRef
    {
        /// <summary>
        /// Row handler registered by SetCallback and invoked by SetData. When it is null, rows are
        /// still converted and stored but are not turned into items.
        /// </summary>
        protected Callback CB;
        /// <summary>
        /// Column count of the row most recently passed to SetData. Initialize resets it to 0
        /// before each Exec, so it stays 0 when a statement produces no rows.
        /// </summary>
        protected Int32 Size;
        /// <summary>
        /// Values of the most recent row, one string per column, read by position through
        /// GetStrRec.
        /// </summary>
        protected string[] StrRecArray;
        protected string[] StrColNameArray;

        protected string TableName;
        /// <summary>
        /// Column names and SQL types are set by each subclass constructor. Index i of ColNameArray
        /// pairs with index i of ColTypeArray, and ReadData's index arguments and the row callbacks
        /// rely on these positions.
        /// </summary>
        protected string[] ColNameArray;
        protected string[] ColTypeArray;

        /// <summary>
        /// Cached items that mirror the table. ReadData refills the list from rows, and the Add,
        /// Update and Remove methods edit it only through the subclass hooks.
        /// </summary>
        protected System.Collections.Generic.List<SQLiteDataItem> DataItemList = new System.Collections.Generic.List<SQLiteDataItem>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SQLiteDataRef()
        {
            this.TableName = null;
            this.ColNameArray = null;
            this.ColTypeArray = null;
        }

        /// <summary>
        /// ReadDataに無条件で発行する
        /// [Description("ReadDataに無条件で発行する")]
        /// </summary>
        public void Start()
        {
            // The returned status is discarded; call ReadData directly to see it.
            this.ReadData();
        }

        /// <summary>
        /// ReadData
        /// [Description("ReadData")]
        /// </summary>
        /// <returns></returns>
        public int ReadData()
        {
            // Default filter and order: column 0 LIKE '%%', ascending. Against the link table this
            // runs SELECT * FROM link WHERE id LIKE '%%' ORDER BY id ASC, which returns every row
            // whose first column is not NULL, sorted by that column.
            Int32[] idx = { 0 };
            string[] key = { "" };

            Int32[] order = { 0 };
            bool[] order_dir = { true };

            return ReadData(idx, key, order, order_dir);
        }

        /// <summary>
        /// ReadData
        /// [Description("ReadData")]
        /// </summary>
        /// <param name="where_idx">where句に使用するカラム名のインデックス</param>
        /// <param name="where_key">where句に使用する値</param>
        /// <param name="orderidx">order句に使用するカラム名のインデックス</param>
        /// <returns></returns>
        public virtual int ReadData(Int32[] where_idx, string[] where_key, Int32[] orderidx, bool[] order_dir)
        {
            int param = 0;
            string sql;

            Callback func = new Callback(this.CallBackReadData);
            
            sql = "SELECT * FROM " + TableName + " ";
            // where_key must be at least as long as where_idx, and order_dir at least as long as
            // orderidx. Empty index arrays leave out the WHERE or ORDER BY clause entirely. Each
            // condition is a substring match, not equality. Example on link: where_idx {1},
            // where_key {AB}, orderidx {0,2}, order_dir {true,false} give SELECT * FROM link WHERE
            // from_mac LIKE '%AB%' ORDER BY id ASC,dst_mac DESC.
            for (int i = 0; i < where_idx.Length; i++)
			{
                if (i == 0)
                {
                    sql += "WHERE ";
                }
                else
                {
                    sql += " AND ";
                }
                // Single quotes in the key are doubled so it stays within the quoted pattern. A
                // null key concatenates as empty and matches like '%%'.
                string key = where_key[i] == null ? null : where_key[i].Replace("'", "''");
                sql += ColNameArray[where_idx[i]] + " LIKE '%" + key + "%'";
			}

            for (int i = 0; i < orderidx.Length; i++)
            {
                if (i == 0)
                {
                    sql += " ORDER BY ";
                }
                else 
                {
                    sql += ",";
                }

                if (order_dir[i])
                {
                    sql += ColNameArray[orderidx[i]] + " ASC";
                }
                else
                {
                    sql += ColNameArray[orderidx[i]] + " DESC";
                }
            }

            // The list is emptied before the query because the row callback only appends; without
            // this step every reread would duplicate the items.
            this.DataItemList.Clear();

            // Registering CallBackReadData here is what makes SetData turn the incoming rows into
            // items; the write methods register null instead.
            this.SetCallback(func);

            // param is 0 and is handed through to the row handler unchanged.
            return Exec(sql, (IntPtr)param);
        }

        /// <summary>
        /// DeleteDataTable
        /// [Description("DeleteDataTable")]
        /// </summary>
        /// <returns></returns>
        public virtual int DeleteData()
        {
            int param = 0;
            int ret = (Int32)Error.err_none;

            // The table and its rows are dropped, then the table is recreated empty from
            // ColNameArray and ColTypeArray. If the drop fails, CreateTable is not attempted and
            // the drop status is returned.
            string sql = "drop table " + TableName;

            // The cache is cleared even when the drop later fails.
            this.DataItemList.Clear();

            this.SetCallback(null);

            ret = Exec(sql, (IntPtr)param);
            
            if (ret == (Int32)Error.err_none)
            {
                ret = CreateTable();
            }

            return ret;
        }

        /// <summary>
        /// BeginTransaction
        /// [Description("BeginTransaction")]
        /// </summary>
        /// <returns></returns>
        public virtual int BeginTransaction()
        {
            int param = 0;

            // Pairs with CommitTransaction; each returns the Exec status unchanged, and neither
            // needs a row handler.
            string sql = "BEGIN TRANSACTION";

            this.SetCallback(null);

            return Exec(sql, (IntPtr)param);
        }

        /// <summary>
        /// CommitTransaction
        /// [Description("CommitTransaction")]
        /// </summary>
        /// <returns></returns>
        public virtual int CommitTransaction()
        {
            int param = 0;

            string sql = "COMMIT TRANSACTION";

            this.SetCallback(null);

            return Exec(sql, (IntPtr)param);
        }

        /// <summary>
        /// AddData
        /// [Description("AddData")]
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual int AddData(SQLiteDataItem data)
        {
            int param = 0;

            // The item builds its own INSERT text. The list is updated first, so a duplicate
            // rejected by AddList never reaches the database.
            string sql = data.GetSqlForInsert(this.TableName);

            // The base AddList returns false, so without a subclass override every add ends here
            // with err_input_data.
            if (this.AddList(data) == false)
            {
                return (Int32)Error.err_input_data;
            }

            this.SetCallback(null);

            // GetSqlValues supplies the values for any ?1, ?2 ... placeholders in the statement.
            int ret = Exec(sql, (IntPtr)param, data.GetSqlValues());
            // 登録失敗したらデータを削除する
            if (ret != (Int32)SQLiteAccess.Error.err_none)
            {
                // Rolls back the list entry made by AddList, so the cache again holds only what
                // the table accepted.
                this.DeleteList(data);
            }

            return ret;
        }

        /// <summary>
        /// UpdateData
        /// [Description("UpdateData")]
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual int UpdateData(SQLiteDataItem data)
        {
            int param = 0;
            string sql;
            int idx = -1;

            SQLiteDataItem update = data;

            // The item must already be in the cache under the subclass's matching rule (MasterMac
            // for Exchange, FromMac plus DstMac for link). Otherwise nothing is sent and
            // err_input_data is returned.
            idx = this.SearchUpdateIndex(data);
            if (idx == -1)
            {
                return (Int32)Error.err_input_data;
            }

            // The full column name array is passed so the item can name each column in its SET and
            // WHERE clauses.
            sql = update.GetSqlForUpdate(this.TableName, this.ColNameArray);

            this.SetCallback(null);

            int ret = Exec(sql, (IntPtr)param, update.GetSqlValues());
            if (ret == (Int32)SQLiteAccess.Error.err_none)
            {
                // The cached entry is replaced by the caller's object only after the database
                // accepts the update; on failure the old entry stays.
                this.DataItemList[idx] = data;
            }

            return ret;
        }

        /// <summary>
        /// RemoveData
        /// [Description("RemoveData")]
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual int RemoveData(SQLiteDataItem data)
        {
            int param = 0;
            string sql;
            int idx = -1;

            SQLiteDataItem remove = data;

            // Removal uses its own search hook. For link, that hook matches through the item's
            // Equals rather than through the address pair used by updates.
            idx = this.SearchRemoveIndex(data);
            if (idx == -1)
            {
                return (Int32)Error.err_input_data;
            }

            sql = remove.GetSqlForRemove(this.TableName, this.ColNameArray);

            this.SetCallback(null);

            int ret = Exec(sql, (IntPtr)param, remove.GetSqlValues());
            if (ret == (Int32)SQLiteAccess.Error.err_none)
            {
                // This runs only after a successful delete, so a failed statement leaves the cache
                // untouched.
                this.DataItemList.Remove(this.DataItemList[idx]);
            }

            return ret;
        }

        /// <summary>
        /// GetKeyIndext
        /// [Description("GetKeyIndext")]
        /// </summary>
        /// <returns></returns>
        public virtual int GetkeyIndext(string key)
        {
            // Exact, case-sensitive comparison against ColNameArray. On link, dst_mac gives 2, and
            // an unknown name gives -1.
            for (int i = 0; i < this.ColNameArray.Length; i++)
            {
                if (key == this.ColNameArray[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// GetStrRec
        /// [Description("GetStrRec")]
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public string GetStrRec(Int32 idx)
        {
            // Reads one column of the row most recently stored by SetData. It is valid only for
            // idx below Size, and the row callbacks use it to read fields by position.
            return StrRecArray[idx];
        }

        /// <summary>
        /// GetColName
        /// [Description("GetColName")]
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public string GetColName(Int32 idx)
        {
            return ColNameArray[idx];
        }

        /// <summary>
        /// GetColName
        /// [Description("GetColName配列")]
        /// </summary>
        /// <returns></returns>
        public string[] GetColNameArray()
        {
            return ColNameArray;
        }

        /// <summary>
        /// GetColType
        /// [Description("GetColType")]
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public string GetColType(Int32 idx)
        {
            return ColTypeArray[idx];
        }

        /// <summary>
        /// GetColType
        /// [Description("GetColType配列")]
        /// </summary>
        /// <returns></returns>
        public string[] GetColTypeArray()
        {
            return ColTypeArray;
        }

        /// <summary>
        /// GetDataItemCount
        /// [Description("GetDataItemCount")]
        /// </summary>
        /// <returns></returns>
        public int GetDataItemCount()
        {
            return this.DataItemList.Count;
        }
        
        /// <summary>
        /// GetDataItem
        /// [Description("GetDataItem")]
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public virtual SQLiteDataItem GetDataItem(Int32 idx)
        {
            // An index at or past the end gives null instead of throwing; a negative index still
            // throws from the list indexer.
            if (this.DataItemList.Count <= idx)
            {
                return null;
            }
            return this.DataItemList[idx];
        }

        /// <summary>
        /// SearchItem 保持している筈のアイテムを探します
        /// [Description("SearchItem 保持している筈のアイテムを探します")]
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public SQLiteDataItem SearchItem(SQLiteDataItem item)
        {
            // Uses the update matching rule, so it returns the cached item that the given one
            // would update, or null when none matches.
            int index = SearchUpdateIndex(item);
            if (index == -1)
            {
                return null;
            }
            return GetDataItem(index);
        }

        /// <summary>
        /// コールバック関数
        /// [Description("コールバック関数")]
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected virtual int CallBackReadData(IntPtr param)
        {
            // The base version rejects every row with err_command; subclasses override it to build
            // items.
            return (Int32)SQLiteAccess.Error.err_command;
        }

        /// <summary>
        /// AddList
        /// [Description("AddList")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected virtual bool AddList(SQLiteDataItem data_item)
        {
            // The base hooks refuse everything (false here, -1 in the searches below), which makes
            // AddData, UpdateData and RemoveData return err_input_data until a subclass overrides
            // them.
            return false;
        }

        /// <summary>
        /// DeleteList
        /// [Description("DeleteList")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected virtual bool DeleteList(SQLiteDataItem data_item)
        {
            return false;
        }

        /// <summary>
        /// SearchUpdateIndex
        /// [Description("SearchUpdateIndex")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected virtual int SearchUpdateIndex(SQLiteDataItem data_item)
        {
            return -1;
        }

        /// <summary>
        /// SearchDeleteIndex
        /// [Description("SearchDeleteIndex")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected virtual int SearchRemoveIndex(SQLiteDataItem data_item)
        {
            return -1;
        }
        
        /// <summary>
        /// SQLiteの初期化
        /// [Description("SQLiteの初期化")]
        /// </summary>
        protected void Initialize()
        {
            // Cleared before each statement so values from an earlier statement cannot be mistaken
            // for a row of this one. HasTable relies on Size staying 0 when nothing is returned.
            this.Size = 0;
            this.StrRecArray = null;
            this.StrColNameArray = null;
        }

        /// <summary>
        /// SQL文の実行
        /// [Description("SQL文の実行")]
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="values">SQL文の ?1, ?2 ... に結び付ける値(null:なし)</param>
        /// <returns></returns>
        protected virtual int Exec(string sql, IntPtr param, object[] values = null)
        {
            // SetData is wrapped as the native row callback. The handler it forwards to is
            // whatever CB holds, so SetCallback must run before this call.
            SQLiteAPI.sqlite3_callback func = new SQLiteAPI.sqlite3_callback(this.SetData);

            Initialize();

            return SQLiteAccess.Exec(sql, func, param, values);
        }

        /// <summary>
        /// コールバック関数の登録
        /// [Description("コールバック関数の登録")]
        /// </summary>
        /// <param name="cb"></param>
        protected void SetCallback(Callback cb)
        {
            CB = cb;
        }

        /// <summary>
        /// Data取得用コールバック関数
        /// [Description("Data取得用コールバック関数")]
        /// </summary>
        /// <param name="param"></param>
        /// <param name="size"></param>
        /// <param name="rec"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        protected Int32 SetData(IntPtr param, int size, IntPtr rec, IntPtr colName)
        {
            int ret = 0;

            // Each call overwrites the stored row, so once Exec returns these fields hold the last
            // row received.
            this.Size = size;
            this.StrRecArray = IntPtr2StrArray(size, rec);
            this.StrColNameArray = IntPtr2StrArray(size, colName);

            if (CB != null)
            {
                // The handler's return value goes back unchanged as this callback's result.
                ret = CB(param);
            }

            return ret;
        }

        /// <summary>
        /// IntPtrをstringのARRAYに変換
        /// [Description("IntPtrをstringのARRAYに変換")]
        /// </summary>
        /// <param name="size"></param>
        /// <param name="ptr"></param>
        /// <returns></returns>
        protected string[] IntPtr2StrArray(Int32 size, IntPtr ptr)
        {
            string[] ret = new string[size];
            Int32 i;

            for (i = 0; i < size; i++)
            {
                // The native pointer is an array of string pointers, and element i sits i *
                // IntPtr.Size bytes in; with 8-byte pointers, element 2 is read at offset 16. A
                // null string pointer becomes a null string.
                System.IntPtr strp = System.Runtime.InteropServices.Marshal.ReadIntPtr(ptr, (i * System.IntPtr.Size));
                ret[i] = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(strp);
            }

            return ret;
        }

        /// <summary>
        /// テーブルの有無
        /// [Description("テーブルの有無")]
        /// </summary>
        /// <returns></returns>
        protected bool HasTable()
        {
            int param = 0;
            // sqlite_master lists the database's tables by name; the table name is inserted as
            // written.
            string sql = "SELECT NAME FROM sqlite_master WHERE NAME='" + TableName + "'";

            this.SetCallback(null);

            // The status from Exec is not checked; only the stored row decides the result.
            Exec(sql, (IntPtr)param);

            // No row means there is no table of that name. A returned row is then compared with
            // case-sensitive C# ==, so the stored name must match TableName exactly.
            if (Size < 1)
            {
                return false;
            }
            if (this.StrRecArray[0] != TableName)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// テーブルの作成
        /// [Description("テーブルの作成")]
        /// </summary>
        /// <returns></returns>
        protected int CreateTable()
        {
            int param = 0;
            string sql = "CREATE TABLE " + TableName + " (";
            // Builds one column definition per name, joins them with commas and closes the list
            // after the last one. For link: CREATE TABLE link (id INTEGER PRIMARY KEY,from_mac
            // VARCHAR(17),...,detail INTEGER). ColTypeArray must be at least as long as
            // ColNameArray.
            for (int i = 0; i < ColNameArray.Length; i++)
            {
                sql += ColNameArray[i] + " " + ColTypeArray[i];
                if(i < ColNameArray.Length -1){
                    sql += ",";
                }else if(i == ColNameArray.Length -1){
                    sql += ")";
                }
            }

            this.SetCallback(null);
            return Exec(sql, (IntPtr)param);
        }
    }

    /// <summary>
    /// [Description("SQLite javaデータベースEXCHANGEテーブルと通信するclass")]
    /// </summary>
    public class SQLiteDataRefExchange : SQLiteDataRef
    {
        /// <summary>
        /// コンストラクタ
        /// [Description("コンストラクタ")]
        /// </summary>
        public SQLiteDataRefExchange()
            : base()
        {
            // Columns are master_mac, individual_key, then one column per term (T0, T1, ...), 2 +
            // MAX_TERMS in all. With MAX_TERMS of 3 the names would be master_mac, individual_key,
            // T0, T1, T2.
            this.TableName = "Exchange";
            this.ColNameArray = new string[2 + SQLiteDataItemExchange.Define.MAX_TERMS];
            this.ColNameArray[0] = "master_mac";
            this.ColNameArray[1] = "individual_key";
            for (int i = 0; i < SQLiteDataItemExchange.Define.MAX_TERMS; i++)
            {
                this.ColNameArray[2 + i] = "T" + i.ToString();
            }
            this.ColTypeArray = new string[2 + SQLiteDataItemExchange.Define.MAX_TERMS];
            this.ColTypeArray[0] = "VARCHAR(17)";
            this.ColTypeArray[1] = "VARCHAR(47)";
            for (int i = 0; i < SQLiteDataItemExchange.Define.MAX_TERMS; i++)
            {
                this.ColTypeArray[2 + i] = "VARCHAR(17)";
            }
            // Table 生成
            if (HasTable() == false)
            {
                // The table is created only when it is missing; an existing table is kept as it
                // is, even if its columns differ from the arrays above.
                CreateTable();
            }
        }

        /// <summary>
        /// 同一データを持っているか
        /// [Description("同一データを持っているか")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        virtual public bool HasSameData(SQLiteDataItemExchange data_item)
        {

            // Matches by upper-cased MasterMac through SearchUpdateIndex, which also upper-cases
            // data_item.MasterMac in place.
            if (-1 == SearchUpdateIndex(data_item))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 同一データのインデックスを返す
        /// [Description("同一データのインデックスを返す")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        virtual public int SearchIndex(SQLiteDataItemExchange data_item)
        {
            // Returns the position in the cached list of the entry with the same upper-cased
            // MasterMac, or -1.
            return this.SearchUpdateIndex(data_item);
        }

        /// <summary>
        /// 指定インデックスのデータを返す
        /// [Description("指定インデックスのデータを返す")]
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public SQLiteDataItemExchange GetDataItem(Int32 idx)
        {
            // Hides the base GetDataItem with a typed result. It is null when idx is past the end
            // or the entry is not an Exchange item.
            return base.GetDataItem(idx) as SQLiteDataItemExchange;       
        }

        /// <summary>
        /// コールバック関数
        /// [Description("コールバック関数")]
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override int CallBackReadData(IntPtr param)
        {
            SQLiteDataItemExchange data_item = new SQLiteDataItemExchange();
            int count = 0;
            try
            {
                // Fields are read by position, so the SELECT * column order must match the
                // constructor's arrays: MAC, key, then each term in turn. Any failure here, such
                // as the row having fewer columns than expected, is caught below and the item is
                // not added.
                data_item.MasterMac = GetStrRec(count++);
                data_item.IndividualKey = GetStrRec(count++);
                for (int i = 0; i < SQLiteDataItemExchange.Define.MAX_TERMS; i++)
                {
                    data_item.TermMac[i] = GetStrRec(count++);
                }

                this.DataItemList.Add(data_item);
            }
            catch(Exception ex)
            {
                //Debug記述up
                System.Diagnostics.Debug.WriteLine(ex.Message);
                // The row is dropped and err_command is returned as the callback's result; items
                // read from earlier rows stay in the list.
                return (Int32)SQLiteAccess.Error.err_command; ;
            }
            return (Int32)SQLiteAccess.Error.err_none;
        }

        /// <summary>
        /// AddList
        /// [Description("AddList")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override bool AddList(SQLiteDataItem data_item)
        {
            SQLiteDataItemExchange ex_item = data_item as SQLiteDataItemExchange;
            // data_item must be a SQLiteDataItemExchange with a non-null MasterMac. The caller's
            // object is upper-cased in place, so the stored key and later comparisons use the
            // upper-case form.
            ex_item.MasterMac = ex_item.MasterMac.ToUpper();

            // A second item with the same MasterMac is rejected, which makes AddData return
            // err_input_data without touching the database.
            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                if (this.GetDataItem(i).MasterMac == ex_item.MasterMac)
                {
                    return false;
                }
            }

            this.DataItemList.Add(ex_item);

            return true;
        }

        /// <summary>
        /// DeleteList
        /// [Description("DeleteList")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override bool DeleteList(SQLiteDataItem data_item)
        {
            SQLiteDataItemExchange ex_item = data_item as SQLiteDataItemExchange;
            ex_item.MasterMac = ex_item.MasterMac.ToUpper();

            // Removes only the first entry with the matching MasterMac and reports whether one was
            // found.
            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                if (this.GetDataItem(i).MasterMac == ex_item.MasterMac)
                {
                    this.DataItemList.Remove(this.DataItemList[i]);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// SearchUpdateIndex
        /// [Description("SearchUpdateIndex")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override int SearchUpdateIndex(SQLiteDataItem data_item)
        {
            SQLiteDataItemExchange ex_item = data_item as SQLiteDataItemExchange;
            int index = -1;
            // Because of this upper-casing, a lookup with 0a1b finds an entry stored as 0A1B; the
            // caller's item keeps the upper-cased value afterwards.
            ex_item.MasterMac = ex_item.MasterMac.ToUpper();

            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                if (this.GetDataItem(i).MasterMac == ex_item.MasterMac)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// SearchDeleteIndex
        /// [Description("SearchDeleteIndex")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override int SearchRemoveIndex(SQLiteDataItem data_item)
        {
            // Same rule as SearchUpdateIndex: the first entry whose MasterMac equals the
            // upper-cased key.
            SQLiteDataItemExchange ex_item = data_item as SQLiteDataItemExchange;
            int index = -1;
            ex_item.MasterMac = ex_item.MasterMac.ToUpper();

            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                if (this.GetDataItem(i).MasterMac == ex_item.MasterMac)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }
    }

    /// <summary>
    /// [Description("SQLite javaデータベースLINKテーブルと通信するclass")]
    /// </summary>
    public class SQLiteDataRefLink : SQLiteDataRef
    {
        /// <summary>
        /// コンストラクタ
        /// [Description("コンストラクタ")]
        /// </summary>
        public SQLiteDataRefLink()
            : base()
        {
            // id is INTEGER PRIMARY KEY, and AddList keeps the cache sorted by it; the two rates
            // are REAL, and the remaining columns are integers or address strings.
            this.TableName = "link";
            this.ColNameArray = new string[] { "id", "from_mac", "dst_mac", "connect_type", "route_type", 
                                                "from_dst_phy_rate", "dst_from_phy_rate", "arrivedorder", "detail" };
            this.ColTypeArray = new string[] {  "INTEGER PRIMARY KEY", "VARCHAR(17)", "VARCHAR(17)", "INTEGER", "INTEGER",
                                                "REAL", "REAL", "INTEGER", "INTEGER" };

            // Table 生成
            if (HasTable() == false)
			{
				CreateTable();
			}
        }

        /// <summary>
        /// 同一データを持っているか
        /// [Description("同一データを持っているか")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        virtual public bool HasSameData(SQLiteDataItemLink data_item)
        {

            // Here, same data means the same FromMac and DstMac pair, not the same ID.
            if (this.SearchUpdateIndex(data_item) == -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 同一データのインデックスを返す
        /// [Description("同一データのインデックスを返す")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        virtual public int SearchIndex(SQLiteDataItemLink data_item)
        {
            return this.SearchUpdateIndex(data_item);
        }

        /// <summary>
        /// 補完データを削除する
        /// [Description("補完データを削除する")]
        /// </summary>
        /// <returns></returns>
        virtual public bool RemoveInterpolationLink()
        {
            System.Collections.Generic.List<SQLiteDataItemLink> removelist = new System.Collections.Generic.List<SQLiteDataItemLink>();
            SQLiteDataItemLink link;

            // Candidates are gathered first and removed afterwards, because RemoveData deletes
            // from DataItemList and would shift the indices this loop walks.
            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                link = this.GetDataItem(i);
                // A rate of -1 in either direction marks the row for removal.
                if ((link.DstFromPhyRate == -1) || (link.FromDstPhyRate == -1))
                {
                    removelist.Add(link);
                }
            }

            foreach (SQLiteDataItemLink rem in removelist)
            {
                // Each removal runs as its own DELETE. Individual results are ignored, and the
                // method returns true regardless.
                this.RemoveData(rem);
            }

            return true;
        }

        /// <summary>
        /// 指定したアドレスを含むデータを削除する
        /// [Description("指定したアドレスを含むデータを削除する")]
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        virtual public bool RemoveIncludeMacLink(string mac)
        {
            System.Collections.Generic.List<SQLiteDataItemLink> removelist = new System.Collections.Generic.List<SQLiteDataItemLink>();
            SQLiteDataItemLink link;

            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                link = this.GetDataItem(i);
                // Exact, case-sensitive match on either end of the link; mac is not upper-cased
                // here.
                if ((link.FromMac == mac) || (link.DstMac == mac))
                {
                    removelist.Add(link);
                }
            }

            foreach (SQLiteDataItemLink rem in removelist)
            {
                this.RemoveData(rem);
            }

            return true;
        }

        /// <summary>
        /// 全データを削除する
        /// [Description("全データを削除する")]
        /// </summary>
        /// <returns></returns>
        virtual public bool ClearLink()
        {
            System.Collections.Generic.List<SQLiteDataItemLink> removelist = new System.Collections.Generic.List<SQLiteDataItemLink>();

            // Each row is deleted one at a time through RemoveData and the table itself is kept,
            // unlike DeleteData, which drops and recreates it.
            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                removelist.Add(this.GetDataItem(i));
            }

            foreach (SQLiteDataItemLink rem in removelist)
            {
                this.RemoveData(rem);
            }

            return true;
        }

        /// <summary>
        /// 指定インデックスのデータを返す
        /// [Description("指定インデックスのデータを返す")]
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public SQLiteDataItemLink GetDataItem(Int32 idx)
        {
            return base.GetDataItem(idx) as SQLiteDataItemLink;
        }

        /// <summary>
        /// コールバック関数
        /// [Description("コールバック関数")]
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override int CallBackReadData(IntPtr param)
        {
            SQLiteDataItemLink data_item = new SQLiteDataItemLink();
            int count = 0;
            try
            {
                // Columns are parsed by position in constructor order. A null or non-numeric field
                // makes Parse throw, which is caught below, so that row is skipped.
                data_item.ID = Int32.Parse(GetStrRec(count++));
                data_item.FromMac = GetStrRec(count++);
                data_item.DstMac = GetStrRec(count++);
                data_item.ConnectType = Int32.Parse(GetStrRec(count++));
                data_item.RouteType = Int32.Parse(GetStrRec(count++));
                // float.Parse with no culture argument uses the current culture's number format.
                data_item.FromDstPhyRate = float.Parse(GetStrRec(count++));
                data_item.DstFromPhyRate = float.Parse(GetStrRec(count++));
                data_item.ArrivedOrder = Int32.Parse(GetStrRec(count++));
                data_item.Detail = Int32.Parse(GetStrRec(count++));

                // Rows are appended in query order. The default ReadData sorts by id, which gives
                // the cache the same ID order that AddList maintains.
                this.DataItemList.Add(data_item);
            }
            catch (Exception ex)
            {
                //Debug記述up
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return (Int32)SQLiteAccess.Error.err_command; ;
            }
            return (Int32)SQLiteAccess.Error.err_none;
        }

        /// <summary>
        /// AddList
        /// [Description("AddList")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override bool AddList(SQLiteDataItem data_item)
        {
            int count;

            SQLiteDataItemLink link = data_item as SQLiteDataItemLink;

            // Keeps DataItemList in ascending ID order: a new item goes in before the first larger
            // ID, a duplicate ID is refused, and a new largest ID is appended. For example, with
            // IDs 1, 3 and 5, adding 4 inserts at index 2, adding 6 appends, and adding 3 returns
            // false.
            for(count = 0; count < DataItemList.Count; count++)
            {

                if (this.GetDataItem(count).ID == link.ID)
                {
                    return false;
                }

                if (this.GetDataItem(count).ID > link.ID)
                {
                    this.DataItemList.Insert(count, link);
                    return true;
                }
            }

            this.DataItemList.Add(link);

            return true;
        }

        /// <summary>
        /// DeleteList
        /// [Description("DeleteList")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override bool DeleteList(SQLiteDataItem data_item)
        {
            SQLiteDataItemLink link = data_item as SQLiteDataItemLink;
            // Matches by ID and removes the first hit; link must be a SQLiteDataItemLink.
            for (int i = 0; i < DataItemList.Count; i++)
            {
                if (this.GetDataItem(i).ID == link.ID)
                {
                    this.DataItemList.Remove(this.DataItemList[i]);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// SearchUpdateIndex
        /// [Description("SearchUpdateIndex")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override int SearchUpdateIndex(SQLiteDataItem data_item)
        {
            SQLiteDataItemLink link = data_item as SQLiteDataItemLink;
            SQLiteDataItemLink saved_link;
            int idx = -1;

            // A null or non-link item finds nothing instead of throwing.
            if (link == null)
            {
                return -1;
            }

            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                saved_link = this.GetDataItem(i);
                // The first entry with the same source and destination addresses wins; ID is not
                // compared.
                if ((saved_link.FromMac == link.FromMac)
                    && (saved_link.DstMac == link.DstMac))
                {
                    idx = i;
                    break;
                }
            }

            return idx;
        }

        /// <summary>
        /// SearchDeleteIndex
        /// [Description("SearchDeleteIndex")]
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override int SearchRemoveIndex(SQLiteDataItem data_item)
        {
            SQLiteDataItemLink link = data_item as SQLiteDataItemLink;
            int idx = -1;

            for (int i = 0; i < this.DataItemList.Count; i++)
            {
                // Matching is handed to SQLiteDataItemLink.Equals, so removal follows that
                // method's rule rather than the address pair used in SearchUpdateIndex.
                if (link.Equals(this.GetDataItem(i)))
                {
                    idx = i;
                    break;
                }
            }

            return idx;
        }
    }
}
