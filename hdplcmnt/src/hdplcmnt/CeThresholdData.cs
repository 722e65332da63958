/*
 * Threshold table with one row per FEC scheme and one column per PAM mode, edited in 0.25 steps
 * from 0 to 63.75 with two decimals. The integer conversions scale by 4, so an int is a count of
 * quarter units. The decimal form is the displayed value itself.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace hdplcmnt
{
    public class CeThresholdData : AbstractDataTable
    {
        public readonly static string[] PAM_ID_LIST = { "32PAM", "16PAM", "8PAM", "4PAM", "2PAM", "D2MAP" };
        public readonly static string[] FEC_ID_LIST = { "rs only","rs+cc-1/2", "rs+cc-2/3", "rs+cc-3/4", 
            "rs+cc-4/5", "rs+cc-5/6", "rs+cc-6/7", "rs+cc-7/8", "ldpc-1/2", "ldpc-2/3", "ldpc-3/4", "ldpc-4/5" };
        /// <summary>
        /// These match the 12 FEC and 6 PAM entries, which are what actually size the table.
        /// </summary>
        public const int TABLE_ROW_COUNT = 12;
        public const int TABLE_COL_COUNT = 6;

        public CeThresholdData()
        {
            ColHeader = PAM_ID_LIST;
            ColCount = ColHeader.Length;

            RowHeader = FEC_ID_LIST;
            RowCount = RowHeader.Length;

            Increment = 0.25M;
            Minimum = 0.00M;
            Maximum = 63.75M;
            DecimalPlace = 2;
            Hexadecimal = false;

            CreateDataTable("CeThreshold");
        }

        public DataTable ObjDataTable
        {
            get
            {
                return DataTableObject;
            }
            // The setter does nothing, so the table can only come from CreateDataTable.
            protected set
            {

            }
        }

        /// <summary>
        /// "1.25" becomes 5 and "63.75" becomes 255; a value between quarter steps is rounded to
        /// the nearest quarter by Math.Round.
        /// </summary>
        protected override int StringToInt(string value)
        {
            if (value == "")
            {
                return -1;
            }
            return System.Convert.ToInt16(Math.Round(System.Convert.ToDecimal(value) * 4));
        }

        /// <summary>
        /// Inverse of StringToInt: 5 becomes "1.25", with two decimals like the grid column.
        /// </summary>
        protected override string IntToString(int value)
        {
            if (value == -1)
            {
                return "";
            }
            return ((decimal)value / 4).ToString("F2");
        }

        protected override string DecimalToString(decimal value)
        {
            if (value == -1)
            {
                return "";
            }
            return value.ToString("F2");
        }

    }
}
