/*
 * Defines the grid cell behind DataGridViewNumericUpDownColumn. It stores decimal values, edits
 * them in a NumericUpDownForDataGridView, and holds range and format settings that it copies onto
 * that control each time editing starts. DecimalPlace also sets the cell's display format. In hex
 * mode the cell's Value is hex text: it is turned into a number for the control when editing
 * starts, and turned back into upper-case hex text when the edit is parsed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace hdplcmnt
{
    class NumericUpDownCell : DataGridViewTextBoxCell
    {
        public NumericUpDownCell() : base()
        {
            // The display format starts with no decimals, matching _DecimalPlace of 0.
            this.Style.Format = "F0";
        }

        int _DecimalPlace = 0;

        /// <summary>
        /// The grid makes new cells by cloning the column's template, so new cells receive only the
        /// settings copied here.
        /// </summary>
        public override object Clone()
        {
            NumericUpDownCell cell = (NumericUpDownCell)base.Clone();
            cell.DecimalPlace = this.DecimalPlace;
            cell.Minimum = this.Minimum;
            cell.Maximum = this.Maximum;
            cell.Increment = this.Increment;
            cell.Hexadecimal = this.Hexadecimal;
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid has already created the control named by EditType. The range is set on it
            // before its Value so that the value is checked against this cell's limits rather than
            // the limits of the last cell edited.
            NumericUpDown ctl = DataGridView.EditingControl as NumericUpDown;
            ctl.DecimalPlaces = DecimalPlace;
            ctl.Minimum = Minimum;
            ctl.Maximum = Maximum;
            ctl.Increment = Increment;
            ctl.Hexadecimal = Hexadecimal;
            decimal d;
            if (Hexadecimal)
            {
                int i;
                // Value is converted to text before parsing as hex. Text that does not parse resets
                // the cell to "00".
                if (Int32.TryParse(Convert.ToString(Value), System.Globalization.NumberStyles.HexNumber, null, out i))
                {
                    d = (decimal)i;
                }
                else
                {
                    Value = "00";
                    d = 0;
                }
            }
            else if (!Decimal.TryParse(Convert.ToString(Value), out d))
            {
                Value = "0.00";
                d = 0;
            }
            // A NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum to
            // Maximum, so the stored value must lie within the cell's range.
            ctl.Value = d;
        }

        public override object ParseFormattedValue(
           object formattedValue, DataGridViewCellStyle cellStyle,
           TypeConverter formattedValueTypeConverter,
           TypeConverter valueTypeConverter)
        {
            // The result comes from the editing control's current value, not from formattedValue.
            // With no NumericUpDown editing control, the method returns null.
            NumericUpDown ctl = DataGridView.EditingControl as NumericUpDown;
            if (ctl == null)
            {
                return null;
            }
            if (ctl.Hexadecimal)
            {
                // Hex mode stores upper-case hex text, so 255 becomes "FF". The value is cast to
                // int first, which drops any fraction.
                var s = Convert.ToString((int)ctl.Value, 16).ToUpper();
                if (Value as string != s)
                {
                    Value = s;
                }
            }
            else
            {
                // Decimal mode stores the control's decimal as it is, matching ValueType.
                Value = ctl.Value;
            }
            return Value;
        }

        public override Type EditType
        {
            get
            {
                // セルが編集中に使われるコントロールの型として、
                // DataGridViewNumericUpDownControl型を返す
                return typeof(NumericUpDownForDataGridView);
            }
        }

        public override Type ValueType
        {
            get
            {
                // このセルに格納される値の型として、Decimal型を返す
                return typeof(decimal);
            }
        }
        public override object DefaultNewRowValue
        {
            get
            {
                // 新規行のデフォルト値
                return (Decimal)0;
            }
        }

        public int DecimalPlace
        {
            get { return _DecimalPlace; }
            set
            {
                // A negative count is rejected before the field or the format changes.
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                _DecimalPlace = value;
                if (value > 0)
                {
                    // Sets the display format from the place count, e.g. 2 gives "F2". Zero gives
                    // "F0".
                    this.Style.Format = "F" + value.ToString();
                }
                else
                {
                    this.Style.Format = "F0";
                }
            }
        }

        public decimal Minimum { get; set; }

        public decimal Maximum { get; set; }

        public decimal Increment { get; set; }

        public int Width { get; set; }

        public bool Hexadecimal { get; set; }
    }
}
