/*
 * Maps the version table, with a version string and two integer flags, onto the SQLiteDataRef base
 * class. The constructor sets the table name and the column name and type arrays, then creates the
 * table if it is missing. The overrides keep DataItemList to one item: rows read back and items
 * added are stored only while the list is empty, and deletion removes the first item. Update
 * lookups match by version string, while removal lookups use Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SQLITE_ACCESS
{
    public class SQLiteDataRefVersion :SQLiteDataRef
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SQLiteDataRefVersion()
        {
            TableName = "version";
            // Names and types pair by position, so entry 0 of each array describes the version
            // column; both arrays must keep the same length and order.
            ColNameArray = new String[] { "version", "enableE4", "enable_develop_mode" };
            ColTypeArray = new String[] { "VARCHAR(10)", "INTEGER", "INTEGER" };
            
            //テーブルが無ければ作成する
            if (HasTable() == false)
            {
                CreateTable();
            }   
        }

        /// <summary>
        /// 登録されたバージョンのデータを取得する 
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public SQLiteDataItemVersion GetDataItem(int idx)
        {
            return base.GetDataItem(idx) as SQLiteDataItemVersion;
        }

        /* ******************************************************** */
        /* 以下 SQLiteアクセス用基本関数群におけるオーバーライド関数    */
        /* ******************************************************** */

        /// <summary>
        /// 1行読み込むたびに呼ばれるコールバック関数
        /// DBの最初の1行のデータをListに格納する
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override int CallBackReadData(IntPtr param)
        {
            SQLiteDataItemVersion data_item = new SQLiteDataItemVersion();
            int n = 0;
            try
            {
                // n advances once per field, so the reads follow the ColNameArray order.
                data_item.Version = GetStrRec(n++);
                // int.Parse throws on a non-numeric flag; the catch then returns 1 and the row is
                // not stored.
                data_item.EnableE4 = int.Parse(GetStrRec(n++));
                data_item.EnableDevelopMode = int.Parse(GetStrRec(n++));

                // Only the first row read is kept; any later row returns 1 and is dropped.
                if (DataItemList.Count <= 0)
                {
                    DataItemList.Add(data_item);
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            catch
            {
                return 1;
            }
        }


        /// <summary>
        ///  DataItemListのリストに追加する
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override bool AddList(SQLiteDataItem data_item)
        {
            SQLiteDataItemVersion data_tmp = data_item as SQLiteDataItemVersion;

            // A second item is refused with false instead of replacing the stored one.
            if (DataItemList.Count <= 0)
            {
                DataItemList.Add(data_tmp);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// DataItemListのリストから削除する
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override bool DeleteList(SQLiteDataItem data_item)
        {
            if (DataItemList.Count > 0)
            {
                // The argument is not consulted; whichever item sits at index 0 is removed.
                DataItemList.Remove(GetDataItem(0));
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 更新すべきデータがListのどこにあるか探す
        /// </summary>
        /// <param name="data_item"></param>
        /// <returns></returns>
        protected override int SearchUpdateIndex(SQLiteDataItem data_item)
        {
            // data_item must be a SQLiteDataItemVersion, otherwise data_tmp is null and the
            // comparison below throws.
            SQLiteDataItemVersion data_tmp = data_item as SQLiteDataItemVersion;
            int update_index = -1;

            for (int i = 0; i < DataItemList.Count; i++)
            {
                // Matches on Version alone, so an item with changed flags but the same version
                // string finds the stored row; -1 means no match.
                if (GetDataItem(i).Version == data_tmp.Version)
                {
                    update_index = i;
                    break;
                }
            }
            return update_index;
        }

        protected override int SearchRemoveIndex(SQLiteDataItem data_item)
        {
            SQLiteDataItemVersion data_tmp = data_item as SQLiteDataItemVersion;
            int remove_index = -1;
            for (int i = 0; i < DataItemList.Count; i++)
            {
                // Unlike the update search, this compares whole items with Equals rather than by
                // Version; -1 means not found.
                if (data_tmp.Equals(GetDataItem(i)))
                {
                    remove_index = i;
                    break;
                }
            }
            return remove_index;
        }
    }

}
