/*
 * A NumericUpDown that, after every value change, snaps a value that is not a multiple of
 * Increment to the nearest multiple.
 */
using System;
using System.Windows.Forms;

namespace hdplcmnt {
    public class StrictNumericUpDown : NumericUpDown {
        public StrictNumericUpDown() {
            this.ValueChanged += new EventHandler(StrictNumericUpDown_ValueChanged);
        }

        private void StrictNumericUpDown_ValueChanged(object sender, EventArgs e) {
            NumericUpDown target = sender as NumericUpDown;
            if(target == null) {
                return;
            }

            decimal currentValue = target.Value;
            if(currentValue % this.Increment != 0) {
                // With Increment 5, 12 gives 2.4, which rounds to 2, so the value becomes 10. The
                // new value is a multiple, so the event that follows changes nothing.
                target.Value = Math.Round(currentValue / this.Increment) * this.Increment;
            }
        }
    }
}
