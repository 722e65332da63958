/*
 * Configures a grid of 22 rows by 20 columns for the AbstractDataTable base. Columns are labelled
 * 0 to 19 and rows in steps of 20. Entries run from 0 to 255 in steps of 1 and are shown as
 * hexadecimal. The two overrides convert between a cell's hex text and its integer, using -1 for
 * an empty cell.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;

namespace hdplcmnt
{
	/// <summary>
    /// テーブル操作（２０３８の処理）
    /// </summary>
	public class PowerDataTable : AbstractDataTable
	{
        /// <summary>
        /// コンストラクタ（0 - 20 - 40 ・・・　420 二次元テーブル）
        /// </summary>
		public PowerDataTable()
		{
			ColHeader = new string[20];
			for(int i = 0; i < ColHeader.Length; i++)
			{
				ColHeader[i] = i.ToString();
			}
			ColCount = ColHeader.Length;

			RowHeader = new string[22];
			for(int i = 0; i < RowHeader.Length; i++)
			{
				// Row i is labelled i * 20, so the last of the 22 rows, i = 21, is labelled 420.
				RowHeader[i] = (i * 20).ToString();
			}
			RowCount = RowHeader.Length;

			Increment = 1;
			Minimum = 0;
			Maximum = 255;
			DecimalPlace = 0;
			Width = 32;
            Hexadecimal = true;

			CreateDataTable("PowerTable");
		}

        /// <summary>
        /// データテーブルを取得
        /// </summary>
		public DataTable ObjDataTable
		{
			get{return DataTableObject;}
			protected set{;}
		}

        /// <summary>
        /// 文字列から整数値変換
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override int StringToInt(string value)
        {
            int intvalue;
            const NumberStyles HEX = NumberStyles.HexNumber;
            IFormatProvider NONE = CultureInfo.InvariantCulture;

            if(value == "")
            {
                return -1;
            }
            // HexNumber accepts bare hex digits without a 0x prefix: "FF" gives 255, while "0xFF"
            // fails and gives -1.
            if (Int32.TryParse(value, HEX, NONE, out intvalue) == false)
            {
                intvalue = -1;
            }
            return intvalue;
        }

        /// <summary>
        /// 整数から文字列変換
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override string IntToString(int value)
        {
            if (value == -1)
            {
                return "";
            }
            else
            {
		        // X2 pads to at least two uppercase digits: 10 gives "0A" and 255 gives "FF".
		        return value.ToString("X2");
            }
        }
	}
}
