using System;

namespace SQLITE_ACCESS
{
    /// <summary>
    /// [Description("SQLiteデータベースのテーブルの1行を表す基底class")]
    /// </summary>
    public abstract class SQLiteDataItem
    {
        /// <summary>
        /// Insert用のSQLEXP文字列取得
        /// </summary>
        /// <param name="table_name">テーブル名</param>
        /// <returns>Insert用SQLEXP文字列</returns>
        public abstract string GetSqlForInsert(string table_name);

        /// <summary>
        /// Update用のSQLEXP文字列取得
        /// </summary>
        /// <param name="table_name">テーブル名</param>
        /// <param name="col_name_array">カラム名列</param>
        /// <returns>Update用SQLEXP文字列</returns>
        public abstract string GetSqlForUpdate(string table_name, string[] col_name_array);

        /// <summary>
        /// Remove用のSQLEXP文字列取得
        /// </summary>
        /// <param name="table_name">テーブル名</param>
        /// <param name="col_name_array">カラム名列</param>
        /// <returns>Remove用SQLEXP文字列</returns>
        public abstract string GetSqlForRemove(string table_name, string[] col_name_array);

        /// <summary>
        /// GetSqlFor* の SQL 文の ?1, ?2 ... に結び付ける値(カラム順)。
        /// null は値を SQL 文の中に持つことを表す。
        /// </summary>
        /// <returns>パラメータ値</returns>
        public virtual object[] GetSqlValues()
        {
            return null;
        }
    }
}
