/*
 * Keeps a fixed grid of string cells in a DataTable and moves values between that grid, 2-D
 * numeric arrays and a DataGridView. A subclass sets RowHeader, ColHeader, the counts and the
 * numeric limits, then calls CreateDataTable. That call must come before Reset, the import and
 * export methods, or binding. Values pass through the four String/Decimal/Int converters, where an
 * empty cell and -1 stand for each other. GetDataSource builds one grid column per ColHeader
 * entry, named the same way as the table's columns, binds the table, and relabels rows whenever
 * rows are added.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace hdplcmnt
{
    public class AbstractDataTable : IDisposable
    {
        /// <summary>
        /// Grid labels: ColHeader also names the table columns through GetDataPropertyName, and
        /// RowHeader is indexed by grid row, so it needs an entry for every displayed row.
        /// </summary>
        protected string[] RowHeader;
        protected string[] ColHeader;
        /// <summary>
        /// Increment through Hexadecimal only configure the numeric up-down columns built in
        /// GetDataSource; the table itself stores plain strings with no range check.
        /// </summary>
        protected decimal Increment;
        protected decimal Minimum;
        protected decimal Maximum;
        protected int DecimalPlace;
        protected bool Hexadecimal;

        /// <summary>
        /// Null until CreateDataTable runs; every column is typed string, and "" means no value.
        /// </summary>
        protected DataTable DataTableObject;

        /// <summary>
        /// The defaults describe an empty 0 by 0 table with a 0 to 100 range in steps of 1; a
        /// subclass overwrites them before creating the table.
        /// </summary>
        public AbstractDataTable()
        {
            RowHeader = null;
            ColHeader = null;
            RowCount = 0;
            ColCount = 0;
            Increment = 1.0M;
            Minimum = 0.0M;
            Maximum = 100.0M;
            DecimalPlace = 0;
            Width = 100;
            DataTableObject = null;
            Hexadecimal = false;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// With disposing true the table is disposed; on the finalizer path only the reference is
        /// dropped and the managed table is not touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (DataTableObject != null)
            {
                if (disposing)
                {
                    DataTableObject.Dispose();
                }
                DataTableObject = null;
            }
        }
        ~AbstractDataTable()
        {
            Dispose(false);
        }

        /// <summary>
        /// Requires the table to exist; calling before CreateDataTable throws because DataTableObject is null.
        /// </summary>
        public virtual void Reset()
        {
            for (int i = 0; i < RowCount; i++)
            {
                for (int j = 0; j < ColCount; j++)
                {
                    DataTableObject.Rows[i][j] = "";
                }
            }
        }
        /// <summary>
        /// The array must be exactly RowCount by ColCount, otherwise ArgumentException; a -1
        /// element becomes an empty cell through DecimalToString.
        /// </summary>
        public virtual void ImportFromDecimal(decimal[,] array)
        {
            if (array.GetLength(0) != RowCount || array.GetLength(1) != ColCount)
            {
                throw new System.ArgumentException();
            }

            for (int iRow = 0; iRow < RowCount; iRow++)
            {
                for (int iCol = 0; iCol < ColCount; iCol++)
                {
                    DataTableObject.Rows[iRow][iCol] = DecimalToString(array[iRow, iCol]);
                }
            }
        }
        /// <summary>
        /// Same shape check and -1 rule as ImportFromDecimal, with each value formatted by
        /// IntToString, which a subclass can override to rescale.
        /// </summary>
        public virtual void ImportFromInt(int[,] array)
        {
            if (array.GetLength(0) != RowCount || array.GetLength(1) != ColCount)
            {
                throw new System.ArgumentException();
            }

            for (int iRow = 0; iRow < RowCount; iRow++)
            {
                for (int iCol = 0; iCol < ColCount; iCol++)
                {
                    DataTableObject.Rows[iRow][iCol] = IntToString(array[iRow, iCol]);
                }
            }
        }
        /// <summary>
        /// Each cell is read as a string; an empty cell exports as -1, and text that is not a
        /// number makes Convert throw FormatException.
        /// </summary>
        public virtual decimal[,] ExportToDecimal()
        {
            decimal[,] export = new decimal[RowCount, ColCount];
            for (int iRow = 0; iRow < RowCount; iRow++)
            {
                for (int iCol = 0; iCol < ColCount; iCol++)
                {
                    export[iRow, iCol] = StringToDecimal((string)DataTableObject.Rows[iRow][iCol]);
                }
            }
            return export;
        }
        /// <summary>
        /// The base StringToInt uses Convert.ToInt16, so a cell outside -32768..32767 throws
        /// OverflowException and text with a fractional part throws FormatException.
        /// </summary>
        public virtual int[,] ExportToInt()
        {
            int[,] export = new int[RowCount, ColCount];
            for (int iRow = 0; iRow < RowCount; iRow++)
            {
                for (int iCol = 0; iCol < ColCount; iCol++)
                {
                    export[iRow, iCol] = StringToInt((string)DataTableObject.Rows[iRow][iCol]);
                }
            }
            return export;
        }

        /// <summary>
        /// Binds with numeric up-down columns.
        /// </summary>
        public virtual void GetDataSource(DataGridView view)
        {
            GetDataSource(view, true);
        }

        /// <summary>
        /// Turning off AutoGenerateColumns stops the binding from adding its own columns. Each
        /// built column's DataPropertyName equals the table column that CreateDataTable made for
        /// the same header, and that match links each cell to its data.
        /// </summary>
        public virtual void GetDataSource(DataGridView view, bool NumericOn)
        {
            view.AutoGenerateColumns = false;

            foreach (string str in ColHeader)
            {
                // NumericOn picks a spinner column carrying the range, step, decimals and hex
                // flag; otherwise a plain text column with no limits is used.
                if (NumericOn)
                {
                    DataGridViewNumericUpDownColumn column = new DataGridViewNumericUpDownColumn();

                    column.DataPropertyName = GetDataPropertyName(str);
                    column.HeaderText = str;
                    column.Name = GetName(str);
                    column.Increment = Increment;
                    column.Minimum = Minimum;
                    column.Maximum = Maximum;
                    column.DecimalPlace = DecimalPlace;
                    column.Width = Width;
                    column.Hexadecimal = Hexadecimal;
                    column.DefaultCellStyle.Font = new Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular);
                    view.Columns.Add(column);
                }
                else
                {
                    DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();

                    column.DataPropertyName = GetDataPropertyName(str);
                    column.HeaderText = str;
                    column.Name = GetName(str);
                    column.Width = Width;
                    column.DefaultCellStyle.Font = new Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular);
                    view.Columns.Add(column);
                }
            }

            // The handler is attached before DataSource is set, so the rows added by binding get
            // their labels. Binding the same view again appends another column set and another
            // handler.
            view.RowsAdded += new DataGridViewRowsAddedEventHandler(UpdateRowHeader);
            view.DataSource = DataTableObject;
        }

        /// <summary>
        /// Sets both the row default and each cell's own Style, because a cell's Style takes
        /// precedence over the row's DefaultCellStyle; Invalidate forces the repaint.
        /// </summary>
        public virtual void SetBackGroundColor(DataGridView view, int rowsIndex, Color color)
        {
            view.Rows[rowsIndex].DefaultCellStyle.BackColor = color;

            foreach (DataGridViewCell ce in view.Rows[rowsIndex].Cells)
            {
                ce.Style.BackColor = color;
            }
            view.Invalidate();
        }

        public int RowCount
        {
            get;
            protected set;
        }

        public int ColCount
        {
            get;
            protected set;
        }

        /// <summary>
        /// Width in pixels for every column GetDataSource builds; 100 unless changed.
        /// </summary>
        public int Width
        {
            get;
            set;
        }

        /// <summary>
        /// The "Property_" prefix must match between table columns and grid DataPropertyName, and
        /// both take it from here.
        /// </summary>
        protected string GetDataPropertyName(string src)
        {
            return "Property_" + src;
        }
        protected string GetName(string src)
        {
            return "Name_" + src;
        }
        /// <summary>
        /// Runs on every RowsAdded and relabels all rows, not only the new ones. A row index past
        /// the end of RowHeader throws IndexOutOfRangeException, so the grid must not show more
        /// rows than there are labels.
        /// </summary>
        protected virtual void UpdateRowHeader(object sender, EventArgs e)
        {
            DataGridView view = sender as DataGridView;
            if (view == null)
            {
                return;
            }

            foreach (DataGridViewRow rw in ((DataGridView)sender).Rows)
            {
                rw.HeaderCell.Value = RowHeader[rw.Index];
            }
            view.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
        }

        /// <summary>
        /// -1 is the sentinel for an empty cell, so a real value of -1 cannot round-trip; the other
        /// three converters follow the same rule.
        /// </summary>
        protected virtual decimal StringToDecimal(string value)
        {            
            if (value == "")
            {
                return -1;
            }
            return System.Convert.ToDecimal(value);
        }
        protected virtual int StringToInt(string value)
        {
            if (value == "")
            {
                return -1;
            }
            return System.Convert.ToInt16(value);
        }
        /// <summary>
        /// Uses the default ToString format; CeThresholdData overrides this to fix two decimals.
        /// </summary>
        protected virtual string DecimalToString(decimal value)
        {
            if (value == -1)
            {
                return "";
            }
            return value.ToString();
        }
        protected virtual string IntToString(int value)
        {
            if (value == -1)
            {
                return "";
            }
            return value.ToString();
        }

        /// <summary>
        /// Requires non-zero counts and both header arrays, otherwise throws
        /// NullReferenceException. Columns are created from ColHeader rather than ColCount, so the
        /// two must agree for the import and export loops to stay in range.
        /// </summary>
        protected void CreateDataTable(string table_name)
        {
            if (RowCount == 0 || ColCount == 0 || RowHeader == null || ColHeader == null)
            {
                throw new System.NullReferenceException();
            }
            DataTableObject = new DataTable(table_name);

            foreach (string str in ColHeader)
            {                
                // The "" default makes each new row start empty, which the converters read as -1.
                DataTableObject.Columns.Add(GetDataPropertyName(str), typeof(string)).DefaultValue = "";
            }
            for (int i = 0; i < RowCount; i++)
            {
                DataTableObject.Rows.Add(DataTableObject.NewRow());
            }
        }
    }
}
