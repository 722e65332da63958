/*
 * Draws a ring gauge that shows successes and failures out of a total, with the count text in the
 * middle. Every property setter stores its value and calls Invalidate, and OnPaint draws
 * everything again from the stored fields. While ProgressEnable is set, a timer flips the blink
 * flag every 500 ms and repaints, so the unfilled part of the ring alternates between two greys.
 * OnPaint clamps the ring thickness and the arc angles so the arcs stay inside the control and
 * never add up to more than a full circle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace hdplcmnt
{
    /// <summary>
    /// 円形の進捗表示。Maximum に対する成功数 (Value, ProgressColor) と失敗数 (Value2, 赤) を
    /// リングの弧で描き、中央に処理済み数/Maximum を表示する。
    /// ProgressEnable が true の間は、未処理の部分を点滅させて処理中であることを示す。
    /// </summary>
    public class CircularProgressBar : Control
    {
        private long maximum = 100;
        private long value1;
        private long value2;
        private long progressBarWidth = 10;
        private Color progressColor = Color.LightGreen;
        private bool progressEnable;
        private bool blink;
        /// <summary>
        /// The timer runs only while ProgressEnable is true and is disposed together with the
        /// control.
        /// </summary>
        private Timer timerBlink = new Timer();

        public CircularProgressBar()
        {
            // UserPaint and double buffering let OnPaint draw the whole control without flicker,
            // and ResizeRedraw repaints it whenever its size changes.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                          ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            this.timerBlink.Interval = 500;
            // Each tick flips blink and asks for a repaint; OnPaint uses blink only while
            // progressEnable is set.
            this.timerBlink.Tick += (sender, e) => { this.blink = !this.blink; this.Invalidate(); };
        }

        public long Maximum
        {
            get { return this.maximum; }
            set { this.maximum = value; this.Invalidate(); }
        }

        /// <summary>成功数</summary>
        public long Value
        {
            get { return this.value1; }
            set { this.value1 = value; this.Invalidate(); }
        }

        /// <summary>失敗数</summary>
        public long Value2
        {
            get { return this.value2; }
            set { this.value2 = value; this.Invalidate(); }
        }

        /// <summary>リングの太さ (ピクセル)</summary>
        public long ProgressBarWidth
        {
            get { return this.progressBarWidth; }
            set { this.progressBarWidth = value; this.Invalidate(); }
        }

        public Color ProgressColor
        {
            get { return this.progressColor; }
            set { this.progressColor = value; this.Invalidate(); }
        }

        public bool ProgressEnable
        {
            get { return this.progressEnable; }
            set
            {
                this.progressEnable = value;
                // Clearing blink makes the ring start from its normal colour whenever blinking is
                // switched on or off.
                this.blink = false;
                this.timerBlink.Enabled = value;
                this.Invalidate();
            }
        }

        /// <summary>成功数と失敗数をまとめて設定する</summary>
        public void Values(long value, long value2)
        {
            // Sets both counts before a single Invalidate, so no repaint ever shows one count
            // updated and the other not.
            this.value1 = value;
            this.value2 = value2;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The ring can be at most half the shorter side thick, and at least 1. For example, a
            // width of 10 in a 100 by 60 control stays 10, while in a 12 by 12 control it becomes
            // 6.
            float pen_width = Math.Max(1, Math.Min(this.progressBarWidth, Math.Min(this.Width, this.Height) / 2));
            // The pen is centred on the ellipse, so the ellipse is shrunk by its width to keep the
            // stroke inside. For a 100 by 60 control with a pen width of 10, this gives 49.
            float size = Math.Min(this.Width, this.Height) - pen_width - 1;
            if (size <= 0) return;
            RectangleF rect = new RectangleF((this.Width - size) / 2, (this.Height - size) / 2, size, size);

            // 成功→失敗の順に 12 時の位置から時計回りに描く
            float sweep_ok = 0;
            float sweep_ng = 0;
            // When Maximum is 0 or negative, both arcs stay at 0 and only the grey ring and the
            // text are drawn.
            if (this.maximum > 0)
            {
                // Example with Maximum 100: Value 30 gives 108 degrees. Value2 50 would give 180
                // degrees, and is capped at 360 - 108 = 252, so it stays 180. A Value above
                // Maximum fills the ring only once.
                sweep_ok = 360f * Math.Min(this.value1, this.maximum) / this.maximum;
                sweep_ng = Math.Min(360f - sweep_ok, 360f * this.value2 / this.maximum);
            }
            Color rest = (this.progressEnable && this.blink) ? Color.Silver : Color.Gainsboro;
            using (Pen pen = new Pen(rest, pen_width))
            {
                g.DrawEllipse(pen, rect);
            }
            if (sweep_ok > 0)
            {
                using (Pen pen = new Pen(this.progressColor, pen_width))
                {
                    // In GDI+, 0 degrees points to 3 o'clock and angles grow clockwise, so -90
                    // starts the arc at 12 o'clock.
                    g.DrawArc(pen, rect, -90, sweep_ok);
                }
            }
            if (sweep_ng > 0)
            {
                using (Pen pen = new Pen(Color.Red, pen_width))
                {
                    // The failure arc starts where the success arc ends.
                    g.DrawArc(pen, rect, -90 + sweep_ok, sweep_ng);
                }
            }

            // The text uses the raw counts, not the clamped angles, so it can read 120/100 even
            // though the ring is only full.
            string text = string.Format("{0}/{1}", this.value1 + this.value2, this.maximum);
            TextRenderer.DrawText(g, text, this.Font, this.ClientRectangle, this.ForeColor,
                                  TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timerBlink.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
