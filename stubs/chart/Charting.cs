// Stand-in for the chart control of System.Windows.Forms.DataVisualization, compiled into the
// program where the framework's can't draw: Mono's assembly of that name is a skeleton whose
// ChartAreas.Add, Series.Add, Points.AddXY and SaveImage throw NotImplementedException. It holds
// only the members the program uses (DrawChEstGraph, FormChEst) and paints line series over
// dotted axis grids, with the chart's tooltip event for the point under the mouse.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum SeriesChartType { Point, Line = 3 }
    public enum ChartElementType { Nothing, DataPoint = 16 }

    public class Grid
    {
        public Color LineColor = Color.Black;
        public ChartDashStyle LineDashStyle = ChartDashStyle.Solid;
    }

    public class Axis
    {
        public double Minimum = double.NaN, Maximum = double.NaN;
        public string Title = "";
        public Grid MajorGrid = new Grid();
    }

    public class ChartArea
    {
        public string Name;
        public Axis AxisX = new Axis(), AxisY = new Axis();
        public ChartArea(string name) { Name = name; }
    }

    public class DataPoint
    {
        public double XValue;
        public double[] YValues;
    }

    public class DataPointCollection : List<DataPoint>
    {
        public void AddXY(double x, double y) { Add(new DataPoint { XValue = x, YValues = new[] { y } }); }
    }

    public class Series : IDisposable
    {
        public SeriesChartType ChartType;
        public Color Color = Color.Blue;
        public string Name;
        public bool IsVisibleInLegend = true;
        public int BorderWidth = 1;
        public DataPointCollection Points = new DataPointCollection();
        public void Dispose() { }
    }

    /// <summary>Series of a chart: adding or clearing repaints the chart.</summary>
    public class SeriesCollection : List<Series>
    {
        private Control owner;
        public SeriesCollection(Control chart) { owner = chart; }
        public new void Add(Series s) { base.Add(s); owner.Invalidate(); }
        public new void Clear() { base.Clear(); owner.Invalidate(); }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType;
        public Series Series;
        public int PointIndex = -1;
    }

    public class ToolTipEventArgs : EventArgs
    {
        public HitTestResult HitTestResult;
        public string Text = "";
    }

    public class Chart : Control, ISupportInitialize
    {
        public List<ChartArea> ChartAreas = new List<ChartArea>();
        public SeriesCollection Series;
        public event EventHandler<ToolTipEventArgs> GetToolTipText;
        private ToolTip tip = new ToolTip();
        private const int Left_ = 44, Top_ = 10, Right_ = 12, Bottom_ = 34;
        /// <summary>
        /// ChartDashStyle.NotSet maps to a solid line here. In the library, a grid whose
        /// LineDashStyle is NotSet draws no line.
        /// </summary>
        private static readonly DashStyle[] Dash = { DashStyle.Solid, DashStyle.Dash, DashStyle.DashDot, DashStyle.DashDotDot, DashStyle.Dot, DashStyle.Solid };

        public Chart() { DoubleBuffered = true; BackColor = Color.White; Series = new SeriesCollection(this); }
        public void BeginInit() { }
        public void EndInit() { }

        private RectangleF Plot { get { return new RectangleF(Left_, Top_, Width - Left_ - Right_, Height - Top_ - Bottom_); } }

        private void Range(Axis axis, bool x, out double min, out double max)
        {
            min = axis.Minimum; max = axis.Maximum;
            foreach (Series s in Series)
                foreach (DataPoint p in s.Points)
                {
                    double v = x ? p.XValue : p.YValues[0];
                    if (double.IsNaN(axis.Minimum) && !(v >= min)) min = v;
                    if (double.IsNaN(axis.Maximum) && !(v <= max)) max = v;
                }
            // Unset bounds come from the data's own extremes with no rounding, unlike the library,
            // which widens an axis to round interval values. An empty, NaN or flat range becomes 0
            // to 1.
            if (double.IsNaN(min) || double.IsNaN(max) || max <= min) { min = 0; max = 1; }
        }

        private PointF ToScreen(DataPoint p, double x0, double x1, double y0, double y1)
        {
            RectangleF r = Plot;
            return new PointF((float)(r.Left + (p.XValue - x0) / (x1 - x0) * r.Width),
                              (float)(r.Bottom - (Math.Min(Math.Max(p.YValues[0], y0), y1) - y0) / (y1 - y0) * r.Height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Only the first chart area is painted, and its whole plot comes from the fixed
            // margins.
            if (ChartAreas.Count == 0 || Plot.Width <= 0 || Plot.Height <= 0) return;
            ChartArea area = ChartAreas[0];
            double x0, x1, y0, y1;
            Range(area.AxisX, true, out x0, out x1);
            Range(area.AxisY, false, out y0, out y1);
            RectangleF r = Plot;
            Graphics g = e.Graphics;
            for (int i = 0; i <= 5; i++)
            {
                float x = r.Left + r.Width * i / 5, y = r.Bottom - r.Height * i / 5;
                using (Pen gx = new Pen(area.AxisX.MajorGrid.LineColor) { DashStyle = Dash[(int)area.AxisX.MajorGrid.LineDashStyle] })
                    g.DrawLine(gx, x, r.Top, x, r.Bottom);
                using (Pen gy = new Pen(area.AxisY.MajorGrid.LineColor) { DashStyle = Dash[(int)area.AxisY.MajorGrid.LineDashStyle] })
                    g.DrawLine(gy, r.Left, y, r.Right, y);
                g.DrawString((x0 + (x1 - x0) * i / 5).ToString("0.#"), Font, Brushes.Black, x - 10, r.Bottom + 2);
                g.DrawString((y0 + (y1 - y0) * i / 5).ToString("0.#"), Font, Brushes.Black, 2, y - 7);
            }
            g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
            g.DrawString(area.AxisX.Title, Font, Brushes.Black, r.Left + r.Width / 2 - 15, r.Bottom + 16);
            foreach (Series s in Series)
            {
                // Series with fewer than two points are skipped, and every other series is drawn
                // as a polyline whatever its ChartType. The library draws Point series as markers
                // and also shows a single point.
                if (s.Points.Count < 2) continue;
                PointF[] pts = s.Points.ConvertAll(p => ToScreen(p, x0, x1, y0, y1)).ToArray();
                using (Pen pen = new Pen(s.Color, s.BorderWidth)) g.DrawLines(pen, pts);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (GetToolTipText == null || ChartAreas.Count == 0) return;
            double x0, x1, y0, y1;
            Range(ChartAreas[0].AxisX, true, out x0, out x1);
            Range(ChartAreas[0].AxisY, false, out y0, out y1);
            ToolTipEventArgs args = new ToolTipEventArgs { HitTestResult = new HitTestResult() };
            foreach (Series s in Series)
                for (int i = 0; i < s.Points.Count; i++)
                {
                    PointF p = ToScreen(s.Points[i], x0, x1, y0, y1);
                    if (Math.Abs(p.X - e.X) <= 2 && Math.Abs(p.Y - e.Y) <= 4)
                        args.HitTestResult = new HitTestResult { ChartElementType = ChartElementType.DataPoint, Series = s, PointIndex = i };
                }
            GetToolTipText(this, args);
            if (args.Text != "") tip.Show(args.Text, this, e.X + 12, e.Y + 12);
        }

    }
}
