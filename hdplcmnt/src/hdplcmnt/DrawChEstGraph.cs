/*
 * Plots per-carrier CINR values as line series on a WinForms Chart, with carrier indices turned
 * into MHz on the X axis through Quatro.calcCarrierToFreq. Every draw call adds a new Series, so
 * traces pile up until RefreshScreen clears them. DrawCinrWithMinMax keeps running per-carrier
 * minimum and maximum arrays across calls until InitCinrMaxMin resets them. A tooltip handler maps
 * a hovered point back to its carrier number.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;

namespace hdplcmnt
{
	public class DrawChEstGraph : IDisposable
	{
		protected Chart	_Chart;
		private bool	disposed = false;
		protected float	Freqency_Min;
		protected float	Freqency_Max;

		public const int CINR_NUM = 432;
		/// <summary>
		/// Both arrays hold CINR_NUM entries, so a cinr array passed with enable_edge set must have
		/// at least 432 elements.
		/// </summary>
		protected float[] CinrMin = new float[CINR_NUM];
		protected float[] CinrMax = new float[CINR_NUM];

		protected System.Windows.Forms.ToolTip tooltip = new System.Windows.Forms.ToolTip();

		public DrawChEstGraph(Chart pChart)
		{
			_Chart = pChart;
		}

		public void Initial()
		{
			InitCinrMaxMin();
		}

		public Chart Chart
		{ get{ return _Chart; } }

		public void InitCinrMaxMin()
		{
			for (int i = 0; i < CINR_NUM; i++)
			{
				// The minimum starts at the chart's pixel height and the maximum at 0, so the
				// first sample below the height or above 0 replaces them. A carrier whose values
				// never rise above 0 keeps a maximum of 0.
				CinrMin[i] = _Chart.Height;
				CinrMax[i] = 0;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if(!this.disposed)
			{
				if(disposing)
				{
					foreach (var series in _Chart.Series)
					{
						series.Dispose();
					}
					// Dispose() を 2度呼ぶことが出来ないので、それを回避する
					this._Chart.Dispose();
					this._Chart = null;
					this.tooltip.Dispose();
				}
			}
			// The flag is set on the finalizer path too, so a later Dispose(true) skips releasing
			// the chart.
			this.disposed = true;
		}


		public void Dispose()
		{
			Dispose(true);
			// デストラクタの呼出しを抑制
			GC.SuppressFinalize(this);
		}

		~DrawChEstGraph()
		{
			Dispose(false);
		}

		public void RefreshScreen()
		{
			_Chart.Series.Clear();
		}

		public void DrawCinr(float[] cinr, float min, float max,
							 int carrier_s, int carrier_e)
		{
			DrawGraph(cinr, System.Drawing.Color.Blue, min, max, carrier_s, carrier_e);
		}

		public void DrawCinrWithMinMax(float[] cinr, bool enable_edge,
									   float min, float max,
									   int carrier_s, int carrier_e)
		{
			// トレースの上限値、下限値を取得する場合はここに入る
			if (enable_edge)
			{
				for (int i = 0; i < CINR_NUM; i++)
				{
					// 最小値の取得
					if (cinr[i] < CinrMin[i])
						CinrMin[i] = cinr[i];
					// 最大値の取得
					if (cinr[i] > CinrMax[i])
						CinrMax[i] = cinr[i];
				}
				// 最小値を引く
				DrawGraph(CinrMin, System.Drawing.Color.Green, min, max, carrier_s, carrier_e);
				// 最大値を引く
				DrawGraph(CinrMax, System.Drawing.Color.Red,   min, max, carrier_s, carrier_e);
			}
			// 常にCINRを表示する
			DrawGraph(cinr, System.Drawing.Color.Blue, min, max, carrier_s, carrier_e);
		}

		protected void DrawGraph(float[] cinr, System.Drawing.Color pen_color,
								 float min, float max,
								 int carrier_s, int carrier_e)
		{
			// メモリの色
			_Chart.ChartAreas[0].AxisX.MajorGrid.LineColor = System.Drawing.Color.Black;
			// グラフの設定
			int limit = (int)(100 * Quatro.calcCarrierToFreq(carrier_s, min, max));
			_Chart.ChartAreas[0].AxisX.Minimum = limit/100.0f;
			limit = (int)(100 * Quatro.calcCarrierToFreq(carrier_e, min, max));
			_Chart.ChartAreas[0].AxisX.Maximum = limit/100.0f;
			_Chart.ChartAreas[0].AxisX.Title = "[MHz]";
			_Chart.ChartAreas[0].AxisY.Minimum = 0;
			_Chart.ChartAreas[0].AxisY.Maximum = 50;
			_Chart.ChartAreas[0].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
			_Chart.ChartAreas[0].AxisY.MajorGrid.LineColor = System.Drawing.Color.Black;
			_Chart.ChartAreas[0].AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
			Freqency_Min = min;
			Freqency_Max = max;
		
			// Removing the handler before adding it keeps exactly one subscription, however many
			// traces are drawn.
			_Chart.GetToolTipText -=new EventHandler<ToolTipEventArgs>(Chart_GetToolTipText);
			_Chart.GetToolTipText +=new EventHandler<ToolTipEventArgs>(Chart_GetToolTipText);

			// CINRトレースを作る
			var series = new System.Windows.Forms.DataVisualization.Charting.Series();
			series.ChartType = SeriesChartType.Line;
			series.Color = pen_color;
			series.Name = null;
			series.IsVisibleInLegend = false; // 凡例の非表示
			series.BorderWidth = 1; // 線の太さ

			// The loop includes both ends and indexes cinr by the absolute carrier number, so
			// carrier_e must be a valid index into cinr.
			for (int carrier = carrier_s; carrier <= carrier_e; carrier++)
			{
				limit = (int)(100 * Quatro.calcCarrierToFreq(carrier, min, max));
				series.Points.AddXY(limit/100.0f, cinr[carrier]);
			}
			_Chart.Series.Add(series);
		}

		protected void Chart_GetToolTipText(object sender, ToolTipEventArgs e)
		{
			if(e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
			{
				DataPoint obj = e.HitTestResult.Series.Points[e.HitTestResult.PointIndex];
				int x, power;
				double freqency = obj.XValue;
				power = (int)(obj.YValues[0]);
				x = Quatro.calcFreqToCarrier((float)freqency, Freqency_Min, Freqency_Max);
				// Values below -45 leave the power line out of the tooltip.
				if(power < -45)
				{
					// 測定可能な最低電力より下回るときはPowerの値を表示しない
					e.Text = string.Format("Carrier:{0} (Frequency:{1:f1}MHz)",
						x, freqency);
				}
				else
				{
					e.Text = string.Format("Carrier:{0} (Frequency:{1:f1}MHz)\nPower:{2}dB",
						x, freqency, power);
				}
			}
			else
			{
				tooltip.Hide(_Chart);
			}
		}
	}
}
