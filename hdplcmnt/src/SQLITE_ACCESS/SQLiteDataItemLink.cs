/*
 * Holds one row of the link table as public fields and builds the SQL text for inserting, updating
 * and deleting it. The placeholders ?1 to ?9 in that text are positions in the array from
 * GetSqlValues, so a column's index in that array, its placeholder number and its position in the
 * table must all agree. Updates find the row by the pair of source and destination MACs, and
 * deletes find it by ID.
 */
using System;

namespace SQLITE_ACCESS
{
    /// <summary>
    /// [Description("SQLiteデータベースLINKテーブルのカラムデータ")]
    /// </summary>
    public class SQLiteDataItemLink : SQLiteDataItem
    {
        /// <summary>
        /// リンクの種別
        /// </summary>
        public enum ConnectDetail
        {
            NORMAL = 0,     // 通常のリンク
            NEIGHBOR = 1,   // 隣接ノード情報から得たリンク
        }

        /// <summary>ID(テーブルの主キー)</summary>
        public int ID;
        /// <summary>送信元MAC</summary>
        public string FromMac;
        /// <summary>送信先MAC</summary>
        public string DstMac;
        /// <summary>通信形態</summary>
        public int ConnectType;
        /// <summary>経由情報</summary>
        public int RouteType;
        /// <summary>送信元から送信先のPHYレート(-1:未取得)</summary>
        public float FromDstPhyRate;
        /// <summary>送信先から送信元のPHYレート(-1:未取得)</summary>
        public float DstFromPhyRate;
        /// <summary>送信先へ届いた順番</summary>
        public int ArrivedOrder;
        /// <summary>リンクの種別(ConnectDetail)</summary>
        public int Detail;

        /// <summary>
        /// 引数のデータと等しいか判定する(全カラム)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Equals(SQLiteDataItemLink data)
        {
            // Compares all nine fields, ID included. The PHY rates are compared exactly as floats,
            // so two links that both hold -1 (not yet read) count as equal.
            return data != null
                && this.ID == data.ID
                && this.FromMac == data.FromMac
                && this.DstMac == data.DstMac
                && this.ConnectType == data.ConnectType
                && this.RouteType == data.RouteType
                && this.FromDstPhyRate == data.FromDstPhyRate
                && this.DstFromPhyRate == data.DstFromPhyRate
                && this.ArrivedOrder == data.ArrivedOrder
                && this.Detail == data.Detail;
        }

        /// <summary>
        /// カラム順の値(?1 〜 ?9)
        /// </summary>
        /// <returns></returns>
        public override object[] GetSqlValues()
        {
            // The order of this array fixes the placeholder numbers: ID is ?1, FromMac ?2, DstMac
            // ?3, and so on up to Detail as ?9.
            return new object[] { ID, FromMac, DstMac, ConnectType, RouteType,
                                  FromDstPhyRate, DstFromPhyRate, ArrivedOrder, Detail };
        }

        /// <summary>
        /// Insert用のSQLEXP文字列取得
        /// </summary>
        public override string GetSqlForInsert(string table_name)
        {
            // The VALUES list names no columns, so the values land by position; the table's column
            // order must match GetSqlValues.
            return "INSERT INTO " + table_name + " VALUES (?1,?2,?3,?4,?5,?6,?7,?8,?9)";
        }

        /// <summary>
        /// Update用のSQLEXP文字列取得(送信元・送信先MACの組で行を特定する)
        /// </summary>
        public override string GetSqlForUpdate(string table_name, string[] col_name_array)
        {
            // ?2 and ?3 (the MACs) appear only in the WHERE clause, so an update never changes a
            // link's endpoints. col_name_array needs at least nine entries; for example
            // col_name_array[3] gets ?4, which is ConnectType.
            return "UPDATE " + table_name + " SET "
                + col_name_array[0] + "=?1,"
                + col_name_array[3] + "=?4," + col_name_array[4] + "=?5,"
                + col_name_array[5] + "=?6," + col_name_array[6] + "=?7,"
                + col_name_array[7] + "=?8," + col_name_array[8] + "=?9"
                + " WHERE " + col_name_array[1] + "=?2 AND " + col_name_array[2] + "=?3";
        }

        /// <summary>
        /// Remove用のSQLEXP文字列取得(IDで行を特定する)
        /// </summary>
        public override string GetSqlForRemove(string table_name, string[] col_name_array)
        {
            // Only ?1, the ID, is used here, so the row is chosen by its key alone and the other
            // eight values play no part.
            return "DELETE FROM " + table_name + " WHERE " + col_name_array[0] + "=?1";
        }
    }
}
