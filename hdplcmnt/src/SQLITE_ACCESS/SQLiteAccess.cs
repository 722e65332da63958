/*
 * Keeps a single process-wide SQLite connection in a static handle and runs SQL on it, returning
 * Error values as int. Open replaces any open connection. Exec takes one of two paths: without
 * values it calls sqlite3_exec with a row callback; with values it prepares one statement, binds
 * the values by position, steps it once and finalizes it.
 */
using System;
using System.Runtime.InteropServices;

namespace SQLITE_ACCESS
{
    /// <summary>
    /// SQLiteアクセスのエラーコード(SQLiteDataRef は修飾なしでも参照する)
    /// </summary>
    public enum Error
    {
        err_none = 0,       // 正常
        err_input_data,     // 入力データ異常(重複、該当データなし)
        err_command,        // SQL実行異常
    }

    /// <summary>
    /// [Description("全テーブルで共有する1つのSQLiteデータベース接続")]
    /// </summary>
    public static class SQLiteAccess
    {
        /// <summary>
        /// エラーコード(SQLITE_ACCESS.Error と同じ値)
        /// </summary>
        public enum Error
        {
            /// <summary>
            /// Mirrors the namespace-level enum, so both forms convert to the same integers.
            /// </summary>
            err_none = global::SQLITE_ACCESS.Error.err_none,
            err_input_data = global::SQLITE_ACCESS.Error.err_input_data,
            err_command = global::SQLITE_ACCESS.Error.err_command,
        }

        /// <summary>接続ハンドル(sqlite3*)</summary>
        private static IntPtr Db = IntPtr.Zero;

        /// <summary>
        /// データベースファイルを開く(開いている接続は閉じる)
        /// </summary>
        /// <param name="path">データベースファイルのパス</param>
        /// <returns>err_none:正常、err_command:異常</returns>
        public static int Open(string path)
        {
            // The previous handle is closed before opening, so it is not overwritten while still
            // open.
            Close();
            IntPtr db;
            if (SQLiteAPI.sqlite3_open(path, out db) != SQLiteAPI.SQLITE_OK)
            {
                // The message is read before sqlite3_close, because closing frees the handle it
                // comes from.
                System.Diagnostics.Debug.WriteLine(Marshal.PtrToStringAnsi(SQLiteAPI.sqlite3_errmsg(db)));
                // 失敗時もハンドルは解放する
                SQLiteAPI.sqlite3_close(db);
                return (Int32)Error.err_command;
            }
            // Db is set only on success, so after a failure Exec sees no connection.
            Db = db;
            return (Int32)Error.err_none;
        }

        /// <summary>
        /// データベースファイルを閉じる
        /// </summary>
        public static void Close()
        {
            if (Db != IntPtr.Zero)
            {
                SQLiteAPI.sqlite3_close(Db);
                // Resetting to zero makes Close safe to repeat, and Exec then returns err_command
                // instead of using a closed handle.
                Db = IntPtr.Zero;
            }
        }

        /// <summary>
        /// SQL文の実行(結果の各行で func を呼ぶ。戻る前に全行の呼び出しが終わる)。
        /// values があれば ?1, ?2 ... に順に結び付けて実行する(書き込み用、行は返さない)。
        /// </summary>
        /// <param name="sql">SQL文</param>
        /// <param name="func">行コールバック(values が null の時のみ)</param>
        /// <param name="param">コールバックへ渡す引数</param>
        /// <param name="values">パラメータ値</param>
        /// <returns>err_none:正常、err_command:異常</returns>
        public static int Exec(string sql, SQLiteAPI.sqlite3_callback func, IntPtr param, object[] values = null)
        {
            if (Db == IntPtr.Zero)
            {
                return (Int32)Error.err_command;
            }
            if (values == null)
            {
                IntPtr errmsg;
                // The callback runs synchronously for each row. A nonzero return aborts the query,
                // and rc is then not SQLITE_OK, so err_command is returned.
                int rc = SQLiteAPI.sqlite3_exec(Db, sql, func, param, out errmsg);
                if (errmsg != IntPtr.Zero)
                {
                    System.Diagnostics.Debug.WriteLine(Marshal.PtrToStringAnsi(errmsg));
                    SQLiteAPI.sqlite3_free(errmsg);
                }
                return (rc == SQLiteAPI.SQLITE_OK) ? (Int32)Error.err_none : (Int32)Error.err_command;
            }

            IntPtr stmt;
            if (SQLiteAPI.sqlite3_prepare_v2(Db, sql, -1, out stmt, IntPtr.Zero) != SQLiteAPI.SQLITE_OK)
            {
                System.Diagnostics.Debug.WriteLine(Marshal.PtrToStringAnsi(SQLiteAPI.sqlite3_errmsg(Db)));
                return (Int32)Error.err_command;
            }
            // Extra values are ignored, and parameters without a value stay NULL. For example, 10
            // parameters with 8 values leave ?9 and ?10 NULL.
            int count = Math.Min(SQLiteAPI.sqlite3_bind_parameter_count(stmt), values.Length);
            for (int i = 0; i < count; i++)
            {
                // null は結び付けない(NULL のまま)
                object v = values[i];
                // Strings bind as text and floats as double. Any other non-null value goes through
                // Convert.ToInt64, so an int binds as its value and true binds as 1.
                if (v is string)
                {
                    SQLiteAPI.sqlite3_bind_text(stmt, i + 1, (string)v, -1, SQLiteAPI.SQLITE_TRANSIENT);
                }
                else if (v is float)
                {
                    SQLiteAPI.sqlite3_bind_double(stmt, i + 1, (float)v);
                }
                else if (v != null)
                {
                    SQLiteAPI.sqlite3_bind_int64(stmt, i + 1, Convert.ToInt64(v));
                }
            }
            // The statement is stepped once and only SQLITE_DONE counts as success. A statement
            // that returns a row gets SQLITE_ROW, which is treated as err_command.
            int step = SQLiteAPI.sqlite3_step(stmt);
            if (step != SQLiteAPI.SQLITE_DONE)
            {
                System.Diagnostics.Debug.WriteLine(Marshal.PtrToStringAnsi(SQLiteAPI.sqlite3_errmsg(Db)));
            }
            // Finalized whether or not the step succeeded.
            SQLiteAPI.sqlite3_finalize(stmt);
            return (step == SQLiteAPI.SQLITE_DONE) ? (Int32)Error.err_none : (Int32)Error.err_command;
        }
    }
}
