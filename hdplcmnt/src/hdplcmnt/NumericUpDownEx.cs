/*
 * Extends NumericUpDown so that its text box can be left empty and so that hex mode shows an even
 * number of digits. Setting Value outside Minimum to Maximum clamps it and blanks the text instead
 * of throwing. When focus leaves an empty box, the text is refilled from the current Value. In hex
 * mode, UpdateEditText and ValidateEditText parse the typed text with HexParseEditText and
 * redisplay it through GetString; decimal mode uses the base behaviour.
 */
using System;
using System.Windows.Forms;

namespace hdplcmnt
{
    public class NumericUpDownEx : NumericUpDown
    {
        public NumericUpDownEx()
        {

        }
        public new decimal Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // An out-of-range value is clamped and the text cleared. For example, with Minimum
                // 0, setting -5 leaves Value at 0 and an empty box.
                if (Minimum > value)
                {
                    base.Value = Minimum;
                    Text = "";
                    return;
                }
                if (Maximum < value)
                {
                    base.Value = Maximum;
                    Text = "";
                    return;
                }
                // An empty box is refilled with the new value's plain text before the base setter
                // runs.
                if (Text == "")
                {
                    Text = value.ToString();
                }

                if (base.Value != value)
                    base.Value = value;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // An empty box is refilled from Value through GetString and marked as not edited by
            // the user.
            if (String.IsNullOrEmpty(Text))
            {
                Text = GetString();
                UserEdit = false;
            }
            base.OnLostFocus(e);
        }

        public new decimal Maximum
        {
            get
            {
                return base.Maximum;
            }
            set
            {
                base.Maximum = value;
            }
        }

        protected override void UpdateEditText()
        {
            if (Hexadecimal)
            {
                // Typed text is parsed only when the user changed it. The text is then redrawn as
                // padded hex unless it is empty, so a cleared box stays empty, and ChangingText
                // marks the rewrite as internal.
                if (UserEdit)
                    HexParseEditText();
                if (!String.IsNullOrEmpty(Text))
                {
                    ChangingText = true;
                    Text = GetString();
                }
            }
            else
            {
                base.UpdateEditText();
            }
        }

        protected override void ValidateEditText()
        {
            if (Hexadecimal)
            {
                HexParseEditText();
                UpdateEditText();
            }
            else
            {
                base.ValidateEditText();
            }
        }

        protected void HexParseEditText()
        {
            try
            {
                // Text is read as base 16, so "1F" gives 31. Text that is not hex, or that lies
                // outside the range, is ignored and the previous Value is kept; UserEdit is
                // cleared in every case.
                if (!String.IsNullOrEmpty(Text))
                    base.Value = Convert.ToInt64(Text, 16);
            }
            catch
            {
            }
            finally
            {
                UserEdit = false;
            }
        }
        protected string GetString()
        {
            string s = "";
            if (Hexadecimal)
            {
                // Hex text is padded to an even digit count, so 255 gives "FF" and 4095 gives
                // "0FFF". The cast to uint drops any fraction.
                s = string.Format("{0:X}", (uint)Value);
                if (s.Length % 2 > 0)
                {
                    s = "0" + s;
                }
            }
            else
            {
                // The format is N with ThousandsSeparator and F without, followed by
                // DecimalPlaces. For example, 1234.5 with 2 places gives "1,234.50" or "1234.50"
                // in an English culture.
                s = Value.ToString((ThousandsSeparator ? "N" : "F") + DecimalPlaces.ToString());
            }
            return s;
        }
    }
}
