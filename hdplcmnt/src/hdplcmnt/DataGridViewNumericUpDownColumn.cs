/*
 * Provides a DataGridView column whose cells are NumericUpDownCell objects. Its DecimalPlace,
 * Minimum, Maximum, Increment and Hexadecimal properties read and write the column's cell
 * template, so settings made on the column reach cells the grid creates from that template. The
 * CellTemplate setter refuses any other cell type, which is what lets GetTemplate cast without a
 * check.
 */
using System;
using System.Windows.Forms;

namespace hdplcmnt
{
    public class DataGridViewNumericUpDownColumn : DataGridViewColumn
    {
        public int DecimalPlace
        {
            get { return GetTemplate().DecimalPlace; }
            set { GetTemplate().DecimalPlace = value; }
        }

        public decimal Minimum
        {
            get { return GetTemplate().Minimum; }
            set { GetTemplate().Minimum = value; }
        }
        public decimal Maximum
        {
            get { return GetTemplate().Maximum; }
            set { GetTemplate().Maximum = value; }
        }
        public decimal Increment
        {
            get { return GetTemplate().Increment; }
            set { GetTemplate().Increment = value; }
        }

        public bool Hexadecimal
        {
            get { return GetTemplate().Hexadecimal; }
            set { GetTemplate().Hexadecimal = value; }
        }

        /// <summary>
        /// Passing a new NumericUpDownCell to the base constructor makes it the template that every
        /// property above reads and writes through GetTemplate.
        /// </summary>
        public DataGridViewNumericUpDownColumn()
            : base(new NumericUpDownCell())
        { }


        /// <summary>
        /// The designer and grid copy columns through Clone, so each range and format value copied
        /// here is set on the clone's own template.
        /// </summary>
        public override object Clone()
        {
            DataGridViewNumericUpDownColumn column = (DataGridViewNumericUpDownColumn)base.Clone();
            column.DecimalPlace = this.DecimalPlace;
            column.Minimum = this.Minimum;
            column.Maximum = this.Maximum;
            column.Increment = this.Increment;
            return column;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                //この列に関係するセルは、NumericUpDownCell型でなければならない
                if (!(value is NumericUpDownCell))
                {
                    // Null also fails the type test, so the template can never be cleared through
                    // this setter.
                    throw new InvalidCastException("Must be a NumericUpDownCell");
                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// The cast holds because the constructor and the CellTemplate setter admit only a
        /// NumericUpDownCell.
        /// </summary>
        private NumericUpDownCell GetTemplate()
        {
            return (NumericUpDownCell)this.CellTemplate;
        }
    }
}
