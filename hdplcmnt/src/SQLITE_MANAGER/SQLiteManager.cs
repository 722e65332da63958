/*
 * Wraps the terminal table and the link table of one SQLite database behind a single lock, so the
 * screen thread and the DB update thread never run table operations at the same time. The order of
 * calls is: SetSaveFolderPath, then Init to open the file and construct both table objects, then
 * Start to load their rows; after that, the other methods can be used. Most methods choose a table
 * with TABLE_TYPE and pass the call through unchanged. The link-specific methods always use the
 * link table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLITE_ACCESS;

namespace SQLITE_MANAGER
{
    /// <summary>
    /// [Description("SQLiteデータベース(hdplcmnt.db)の各テーブルを管理するclass")]
    /// 画面スレッドとDB更新スレッドから呼ばれるため、各処理は排他して行う。
    /// </summary>
    public class SQLiteManager
    {
        /// <summary>
        /// テーブルの種類
        /// </summary>
        public enum TABLE_TYPE
        {
            PLC_TERMINAL,   // PLC端末テーブル
            REF_LINK,       // リンクテーブル
        }

        /// <summary>データベースファイル名</summary>
        public const string DB_FILE_NAME = "hdplcmnt.db";

        /// <summary>保存フォルダ</summary>
        protected string SaveFolderPath = "";

        /// <summary>
        /// These stay null until Init runs, and GetRef hands them out unchecked, so Init must come
        /// before any other table call.
        /// </summary>
        protected SQLiteDataRefPLCTerminal RefPLCTerminal = null;
        protected SQLiteDataRefLink RefLink = null;

        /// <summary>
        /// One lock guards both tables because they share one connection. Each public method holds
        /// it only for the length of its own call.
        /// </summary>
        private readonly object LockObj = new object();

        /// <summary>
        /// 保存フォルダの設定(Init で開くデータベースの場所)
        /// </summary>
        /// <param name="folder">保存フォルダ</param>
        public void SetSaveFolderPath(string folder)
        {
            this.SaveFolderPath = folder;
        }

        /// <summary>
        /// 保存フォルダのデータベースを開き、無いテーブルを作成する
        /// </summary>
        public void Init()
        {
            lock (LockObj)
            {
                // FormMain.MoveDBFile と同じファイル
                string path = this.SaveFolderPath + @"\" + DB_FILE_NAME;
                // ネイティブの sqlite3 は Windows 以外で '\' を区切りとして扱わない。
                // '\' を '/' に読み替えたフォルダ(MONO_IOMAP で作られたフォルダ)があればそこで開く。
                char sep = Path.DirectorySeparatorChar;
                // Example on a system whose separator is '/': with SaveFolderPath "data\logs", the
                // check looks for a folder "data/logs". If it exists, the path
                // "data\logs\hdplcmnt.db" becomes "data/logs/hdplcmnt.db". On Windows, sep is '\',
                // so this step is skipped.
                if (sep != '\\' && Directory.Exists(this.SaveFolderPath.Replace('\\', sep)))
                {
                    path = path.Replace('\\', sep);
                }
                // The database is opened before the table objects are built, because their
                // constructors check for their tables and create them if missing.
                SQLiteAccess.Open(path);

                this.RefPLCTerminal = new SQLiteDataRefPLCTerminal();
                this.RefLink = new SQLiteDataRefLink();
            }
        }

        /// <summary>
        /// 全テーブルのデータを読み込む
        /// </summary>
        public void Start()
        {
            lock (LockObj)
            {
                // The terminal table is loaded before the link table.
                this.RefPLCTerminal.Start();
                this.RefLink.Start();
            }
        }

        /// <summary>
        /// テーブルの取得
        /// </summary>
        protected SQLiteDataRef GetRef(TABLE_TYPE type)
        {
            // Any value other than REF_LINK selects the terminal table.
            if (type == TABLE_TYPE.REF_LINK)
            {
                return this.RefLink;
            }
            return this.RefPLCTerminal;
        }

        public int GetItemCount(TABLE_TYPE type)
        {
            lock (LockObj) { return GetRef(type).GetDataItemCount(); }
        }

        public SQLiteDataItem GetItem(TABLE_TYPE type, int idx)
        {
            lock (LockObj) { return GetRef(type).GetDataItem(idx); }
        }

        public SQLiteDataItem SearchItem(TABLE_TYPE type, SQLiteDataItem item)
        {
            lock (LockObj) { return GetRef(type).SearchItem(item); }
        }

        /// <summary>
        /// カラム名のインデックス(無ければ -1)
        /// </summary>
        public int GetkeyIndext(TABLE_TYPE type, string key)
        {
            lock (LockObj) { return GetRef(type).GetkeyIndext(key); }
        }

        /// <summary>
        /// 条件(カラム番号と部分一致する値)と並び順を指定してテーブルを読み直す
        /// </summary>
        public int ReadData(TABLE_TYPE type, int[] where_idx, string[] where_key, int[] order_idx, bool[] order_dir)
        {
            lock (LockObj) { return GetRef(type).ReadData(where_idx, where_key, order_idx, order_dir); }
        }

        public int AddData(TABLE_TYPE type, SQLiteDataItem data)
        {
            lock (LockObj) { return GetRef(type).AddData(data); }
        }

        public int UpdateData(TABLE_TYPE type, SQLiteDataItem data)
        {
            lock (LockObj) { return GetRef(type).UpdateData(data); }
        }

        /// <summary>
        /// リストの各データを1つのトランザクションで更新する(最後に失敗した結果を返す)
        /// </summary>
        public int UpdateData(TABLE_TYPE type, List<SQLiteDataItem> list)
        {
            lock (LockObj)
            {
                // ret keeps the most recent failing code. For example, if the results are ok, e1,
                // ok, e2, the method returns e2. An empty list still begins and commits, and
                // returns err_none.
                int ret = (Int32)SQLiteAccess.Error.err_none;
                GetRef(type).BeginTransaction();
                foreach (SQLiteDataItem data in list)
                {
                    // A failure does not stop the loop or roll anything back; the remaining items
                    // are still updated and the commit below always runs.
                    int r = GetRef(type).UpdateData(data);
                    if (r != (Int32)SQLiteAccess.Error.err_none)
                    {
                        ret = r;
                    }
                }
                GetRef(type).CommitTransaction();
                return ret;
            }
        }

        public int RemoveData(TABLE_TYPE type, SQLiteDataItem data)
        {
            lock (LockObj) { return GetRef(type).RemoveData(data); }
        }

        /// <summary>
        /// テーブルの全データ削除(テーブルを作り直す)
        /// </summary>
        public int DeleteData(TABLE_TYPE type)
        {
            lock (LockObj) { return GetRef(type).DeleteData(); }
        }

        /// <summary>
        /// トランザクション開始(接続は全テーブル共通なので他のテーブルへの書き込みも含む)
        /// </summary>
        public int BeginTransaction(TABLE_TYPE type)
        {
            // The lock is released when this returns. Calls made from other threads before
            // CommitTransaction are therefore written inside the same open transaction.
            lock (LockObj) { return GetRef(type).BeginTransaction(); }
        }

        public int CommitTransaction(TABLE_TYPE type)
        {
            lock (LockObj) { return GetRef(type).CommitTransaction(); }
        }

        /// <summary>
        /// 送信元・送信先MACが同じリンクがあるか
        /// </summary>
        public bool HasSameLinkData(SQLiteDataItemLink data)
        {
            // These link methods ignore TABLE_TYPE and always work on RefLink.
            lock (LockObj) { return this.RefLink.HasSameData(data); }
        }

        /// <summary>
        /// 送信元・送信先MACが同じリンクのインデックス(無ければ -1)
        /// </summary>
        public int SearchIndex(SQLiteDataItemLink data)
        {
            lock (LockObj) { return this.RefLink.SearchIndex(data); }
        }

        /// <summary>
        /// 指定MACを送信元か送信先に含むリンクを削除する
        /// </summary>
        public bool RemoveIncludeMacLink(string mac)
        {
            lock (LockObj) { return this.RefLink.RemoveIncludeMacLink(mac); }
        }

        /// <summary>
        /// 全リンクを削除する
        /// </summary>
        public bool ClearLink()
        {
            lock (LockObj) { return this.RefLink.ClearLink(); }
        }

        /// <summary>
        /// PHYレート未取得(-1)の補完リンクを削除する
        /// </summary>
        public bool RemoveInterpolationLink()
        {
            lock (LockObj) { return this.RefLink.RemoveInterpolationLink(); }
        }
    }
}
