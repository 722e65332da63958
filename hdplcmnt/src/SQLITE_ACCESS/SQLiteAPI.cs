/*
 * Declares the native SQLite functions that SQLiteAccess calls: open and close, exec with a
 * per-row callback, and the prepare, bind, step and finalize sequence for statements with
 * parameters. Every import uses the cdecl calling convention and marshals strings as LPStr.
 */
using System;
using System.Runtime.InteropServices;

namespace SQLITE_ACCESS
{
    /// <summary>
    /// ネイティブ SQLite3 ライブラリ(sqlite3.h の関数)の宣言
    /// "sqlite3" は Windows では sqlite3.dll、Mono では mono/config の dllmap で libsqlite3.so.0 になる。
    /// </summary>
    public static class SQLiteAPI
    {
        /// <summary>
        /// Standard SQLite result codes. SQLITE_DONE is what sqlite3_step returns when a statement
        /// has run to completion without producing a row.
        /// </summary>
        public const int SQLITE_OK = 0;
        public const int SQLITE_DONE = 101;

        /// <summary>sqlite3_bind_text で値を複写させる指定(SQLITE_TRANSIENT)</summary>
        public static readonly IntPtr SQLITE_TRANSIENT = new IntPtr(-1);

        /// <summary>
        /// sqlite3_exec の行コールバック(1行ごとに呼ばれ、0以外を返すと実行を中断する)
        /// </summary>
        /// <param name="param">sqlite3_exec に渡した引数</param>
        /// <param name="argc">カラム数</param>
        /// <param name="argv">値の文字列配列(char**)</param>
        /// <param name="colName">カラム名の文字列配列(char**)</param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int sqlite3_callback(IntPtr param, int argc, IntPtr argv, IntPtr colName);

        /// <summary>
        /// The runtime resolves this name to the platform library when the first call is made.
        /// </summary>
        private const string DLL = "sqlite3";

        /// <summary>
        /// SQLite usually returns a handle even when opening fails, which is why Open closes it on
        /// failure.
        /// </summary>
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_open([MarshalAs(UnmanagedType.LPStr)] string filename, out IntPtr db);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_close(IntPtr db);

        /// <summary>
        /// The error message is allocated by SQLite and must be released with sqlite3_free.
        /// </summary>
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_exec(IntPtr db, [MarshalAs(UnmanagedType.LPStr)] string sql,
                                              sqlite3_callback callback, IntPtr param, out IntPtr errmsg);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void sqlite3_free(IntPtr ptr);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr sqlite3_errmsg(IntPtr db);

        /// <summary>
        /// An nbyte of -1 reads the SQL up to its terminator. With tail set to IntPtr.Zero, any
        /// text after the first statement is ignored.
        /// </summary>
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_prepare_v2(IntPtr db, [MarshalAs(UnmanagedType.LPStr)] string sql, int nbyte,
                                                    out IntPtr stmt, IntPtr tail);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_bind_parameter_count(IntPtr stmt);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_bind_int64(IntPtr stmt, int idx, long value);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_bind_double(IntPtr stmt, int idx, double value);

        /// <summary>
        /// The marshalled string buffer is freed after the call returns, so SQLITE_TRANSIENT is
        /// passed to make SQLite copy the text.
        /// </summary>
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_bind_text(IntPtr stmt, int idx, [MarshalAs(UnmanagedType.LPStr)] string value,
                                                   int nbyte, IntPtr destructor);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_step(IntPtr stmt);

        /// <summary>
        /// Releases the statement. It must run whether sqlite3_step succeeded or not.
        /// </summary>
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_finalize(IntPtr stmt);
    }
}
