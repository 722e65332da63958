/*
 * Represents one row of the EXCHANGE table: a master MAC used as the key, an individual key, and
 * MAX_TERMS terminal MACs. The INSERT, UPDATE and DELETE text uses positional placeholders in the
 * same order as GetSqlValues, so SQLiteAccess.Exec binds them by position. Null entries are left
 * unbound and stored as NULL.
 */
using System;

namespace SQLITE_ACCESS
{
    /// <summary>
    /// [Description("SQLiteデータベースEXCHANGEテーブルのカラムデータ")]
    /// </summary>
    public class SQLiteDataItemExchange : SQLiteDataItem
    {
        /// <summary>
        /// 定数定義
        /// </summary>
        public static class Define
        {
            /// <summary>1行に保持する端末MACの数</summary>
            public const int MAX_TERMS = 8;
        }

        /// <summary>マスターMAC(キー)</summary>
        public string MasterMac;
        /// <summary>個別キー</summary>
        public string IndividualKey;
        /// <summary>端末MAC(MAX_TERMS個)</summary>
        public string[] TermMac = new string[Define.MAX_TERMS];

        /// <summary>
        /// カラム順の値(?1 〜 ?(2 + MAX_TERMS))
        /// </summary>
        /// <returns></returns>
        public override object[] GetSqlValues()
        {
            // With MAX_TERMS of 8 there are 10 values: ?1 is the master MAC, ?2 the individual
            // key, and ?3 to ?10 are TermMac[0] to TermMac[7].
            object[] values = new object[2 + Define.MAX_TERMS];
            values[0] = MasterMac;
            values[1] = IndividualKey;
            for (int i = 0; i < Define.MAX_TERMS; i++)
            {
                values[2 + i] = TermMac[i];
            }
            return values;
        }

        /// <summary>
        /// Insert用のSQLEXP文字列取得
        /// </summary>
        public override string GetSqlForInsert(string table_name)
        {
            string exp = "INSERT INTO " + table_name + " VALUES (?1";
            // Runs i = 2 to 10 and produces "VALUES (?1,?2,...,?10)". This depends on the table's
            // column order matching GetSqlValues.
            for (int i = 2; i <= 2 + Define.MAX_TERMS; i++)
            {
                exp += ",?" + i.ToString();
            }
            return exp + ")";
        }

        /// <summary>
        /// Update用のSQLEXP文字列取得(マスターMACで行を特定する)
        /// </summary>
        public override string GetSqlForUpdate(string table_name, string[] col_name_array)
        {
            // col_name_array needs at least 2 + MAX_TERMS names, with the key column first. Each
            // column i is set to placeholder i+1; for example, column 2 is set from ?3.
            string exp = "UPDATE " + table_name + " SET " + col_name_array[1] + "=?2";
            for (int i = 2; i < 2 + Define.MAX_TERMS; i++)
            {
                exp += "," + col_name_array[i] + "=?" + (i + 1).ToString();
            }
            return exp + " WHERE " + col_name_array[0] + "=?1";
        }

        /// <summary>
        /// Remove用のSQLEXP文字列取得(マスターMACで行を特定する)
        /// </summary>
        public override string GetSqlForRemove(string table_name, string[] col_name_array)
        {
            // Only ?1 is used, so Exec binds just the master MAC from the full values array.
            return "DELETE FROM " + table_name + " WHERE " + col_name_array[0] + "=?1";
        }
    }
}
