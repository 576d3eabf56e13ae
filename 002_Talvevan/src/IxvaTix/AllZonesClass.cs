/*
 * Holds process and setpoint readings for up to two zones, each tied to a device, and shows them
 * on a four-series chart and a four-row grid. ReadAllZonesResponse copies point members 35 and 27
 * from a transaction into the entry whose DevRef matches the transaction's device. RefreshChart
 * and RefreshGrid then read entries 0 and 1 only. Setup must run first, because RefreshChart
 * addresses series 0 to 3 by index. The four LiveChart methods nudge the chart's Y-axis maximum or
 * minimum by a step picked from the current span.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace Talvevan.IxvaTix
{
	public class AllZonesClass
	{
		/// <summary>
		/// Filled from point member 35; entry 0 is plotted as "PV Inner" and entry 1 as "PV Outer".
		/// </summary>
		public float Pv;
		/// <summary>
		/// Filled from point member 27; entry 0 feeds "SP Inner" and entry 1 feeds "SP Outer".
		/// </summary>
		public float Sp;
		/// <summary>
		/// Compared by reference with Transaction.Device to pick the entry a reading updates.
		/// </summary>
		public DeviceClass DevRef;
		

	}

	public class AllZonesGuiClass
	{
		public Chart				AllZonesChart;
		public DataGridView			Grid;
		/// <summary>
		/// Only the first two entries are shown: one entry fills the inner pair, and two or more
		/// fill both pairs.
		/// </summary>
		public List<AllZonesClass>	AllZones;

		
		public AllZonesGuiClass()
		{
			AllZones = new List<AllZonesClass>();
		}
				
		public void Setup()
		{
			// Without a chart no series is built, and RefreshChart then throws inside its try and
			// plots nothing.
			if (AllZonesChart == null)
				return;

			// The order of the four adds fixes the indexes that RefreshChart writes to: 0 PV
			// inner, 1 SP inner, 2 PV outer, 3 SP outer.
			AllZonesChart.Series.Clear();
			Series LiveChartSeries = new Series();
			LiveChartSeries.ChartType = SeriesChartType.FastLine;
			LiveChartSeries.Color = System.Drawing.Color.DarkGreen;
			LiveChartSeries.LegendText = "PV Inner";
			AllZonesChart.Series.Add(LiveChartSeries);
 
			LiveChartSeries = new Series();
			LiveChartSeries.ChartType = SeriesChartType.FastLine;
			LiveChartSeries.Color = System.Drawing.Color.DarkBlue;
			LiveChartSeries.LegendText = "SP Inner";
			AllZonesChart.Series.Add(LiveChartSeries);
 
			LiveChartSeries = new Series();
			LiveChartSeries.ChartType = SeriesChartType.FastLine;
			LiveChartSeries.Color = System.Drawing.Color.DarkRed;
			LiveChartSeries.LegendText = "PV Outer";
			AllZonesChart.Series.Add(LiveChartSeries);

			LiveChartSeries = new Series();
			LiveChartSeries.ChartType = SeriesChartType.FastLine;
			LiveChartSeries.Color = System.Drawing.Color.Purple;
			LiveChartSeries.LegendText = "SP Outer";
			AllZonesChart.Series.Add(LiveChartSeries);

		}

		public void RefreshChart()
		{
			// With no entries nothing is trimmed or plotted.
			if (AllZones.Count < 1)
				return;

			try
			{
				string shortTime = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");

				// A series holding more than 7200 points loses its oldest point before the new one
				// is added, so each series settles at 7201 points.
				if (AllZonesChart.Series[0].Points.Count > 7200)
					AllZonesChart.Series[0].Points.RemoveAt(0);

				if (AllZonesChart.Series[1].Points.Count > 7200)
					AllZonesChart.Series[1].Points.RemoveAt(0);

				if (AllZonesChart.Series[2].Points.Count > 7200)
					AllZonesChart.Series[2].Points.RemoveAt(0);

				if (AllZonesChart.Series[3].Points.Count > 7200)
					AllZonesChart.Series[3].Points.RemoveAt(0);

				AllZonesChart.Series[0].Points.AddXY(shortTime, AllZones[0].Pv);
				AllZonesChart.Series[1].Points.AddXY(shortTime, AllZones[0].Sp);

				// With a single entry the outer series are still trimmed above but get no new
				// point.
				if (AllZones.Count < 2)
					return;



				AllZonesChart.Series[2].Points.AddXY(shortTime, AllZones[1].Pv);
				AllZonesChart.Series[3].Points.AddXY(shortTime, AllZones[1].Sp);

			}
			catch
			{
			}
		}

		public void RefreshGrid()
		{
			if (AllZones.Count < 1)
				return;

			try
			{

				// Rows are only ever added, up to four; with one entry, rows 2 and 3 stay blank.
				while (Grid.Rows.Count < 4)
				{
					Grid.Rows.Add();
				}

				DataGridViewRow Row = Grid.Rows[0];
				Row.Cells[0].Value = "PV1";
                // "F1" gives one decimal, e.g. 123.46 becomes "123.5".
                Row.Cells[1].Value = AllZones[0].Pv.ToString("F1");

                Row = Grid.Rows[1];
                Row.Cells[0].Value = "SP1";
                Row.Cells[1].Value = AllZones[0].Sp.ToString("F1");

				if (AllZones.Count < 2)
					return;

                Row = Grid.Rows[2];
                Row.Cells[0].Value = "PV2";
                Row.Cells[1].Value = AllZones[1].Pv.ToString("F1");

                Row = Grid.Rows[3];
                Row.Cells[0].Value = "SP2";
                Row.Cells[1].Value = AllZones[1].Sp.ToString("F1");

			}
			catch 
			{
				
			}

		}

		

		public void ReadAllZonesResponse(Transaction Trans)
		{
			DeviceClass Device = Trans.Device;
			// The reading goes to the entry the poll handed this device; a device without one
			// throws inside the try and the reading is dropped.
			AllZonesClass Zone = AllZones.Find(x => x.DevRef == Device);

			
			try
			{
				foreach (CmiPoint point in Trans.PointsList)
				{
					// Points with any other member number are ignored, and if two points carry the
					// same member, the later one wins.
					switch (point.Member)
					{
						case 35: Zone.Pv = point.FloatValue; break;
						case 27: Zone.Sp = point.FloatValue; break;
					}
				}
			}
			catch
			{
				
			}

		}

		



		/// <summary>
		/// Raises the Y maximum by a step sized from the span. For example, with max 300 and min 0
		/// the span is 300, so the step is 20 and the new max is 320. Spans of 10 or less step by
		/// 1. The result is rounded to one decimal, and the method returns the axis maximum as it
		/// ends up.
		/// </summary>
		public double LiveChartMaxPlus()
		{
			double Adj;
			Chart LiveGraph = AllZonesChart;

			double TotalSpan = LiveGraph.ChartAreas[0].AxisY.Maximum - LiveGraph.ChartAreas[0].AxisY.Minimum;
			if (TotalSpan > 1000)
				Adj = 100;
			else if (TotalSpan > 500)
				Adj = 50;
			else if (TotalSpan > 100)
				Adj = 20;
			else if (TotalSpan > 20)
				Adj = 5;
			else if (TotalSpan > 10)
				Adj = 2;
			else
				Adj = 1;


			double NewVal = LiveGraph.ChartAreas[0].AxisY.Maximum + Adj;
			NewVal = Math.Round(NewVal, 1);
			if (NewVal > LiveGraph.ChartAreas[0].AxisY.Minimum)
				LiveGraph.ChartAreas[0].AxisY.Maximum = NewVal;

			return LiveGraph.ChartAreas[0].AxisY.Maximum;

		}

		/// <summary>
		/// Lowers the Y maximum by a step from a table that adds a 1000 tier above 3000. The change
		/// is kept only if the new max stays above the minimum. For example, max 100 and min 90
		/// give span 10, so the step is 1 and the new max is 99. A span of 1 or less gives step 0,
		/// so the axis can't close up.
		/// </summary>
		public double LiveChartMaxMinus()
		{
			double Adj;
			Chart LiveGraph = AllZonesChart;

			double TotalSpan = LiveGraph.ChartAreas[0].AxisY.Maximum - LiveGraph.ChartAreas[0].AxisY.Minimum;
			if (TotalSpan > 3000)
				Adj = 1000;
			else if (TotalSpan > 1000)
				Adj = 100;
			else if (TotalSpan > 500)
				Adj = 50;
			else if (TotalSpan > 100)
				Adj = 20;
			else if (TotalSpan > 20)
				Adj = 5;
			else if (TotalSpan > 10)
				Adj = 2;
			else if (TotalSpan > 1)
				Adj = 1;
			else
				Adj = 0;

			double NewVal = LiveGraph.ChartAreas[0].AxisY.Maximum - Adj;
			NewVal = Math.Round(NewVal, 1);
			if (NewVal > LiveGraph.ChartAreas[0].AxisY.Minimum)
				LiveGraph.ChartAreas[0].AxisY.Maximum = NewVal;

			return LiveGraph.ChartAreas[0].AxisY.Maximum;

		}

		/// <summary>
		/// Raises the Y minimum, using the same step table as LiveChartMaxMinus. The change is kept
		/// only while the new min stays below the maximum. For example, min 0 and max 50 give span
		/// 50, step 5 and a new min of 5. Failures inside the try are swallowed.
		/// </summary>
		public double LiveChartMinPlus()
		{
			double Adj;
			Chart LiveGraph = AllZonesChart;
			try
			{
				double TotalSpan = LiveGraph.ChartAreas[0].AxisY.Maximum - LiveGraph.ChartAreas[0].AxisY.Minimum;
				if (TotalSpan > 3000)
					Adj = 1000;
				else if (TotalSpan > 1000)
					Adj = 100;
				else if (TotalSpan > 500)
					Adj = 50;
				else if (TotalSpan > 100)
					Adj = 20;
				else if (TotalSpan > 20)
					Adj = 5;
				else if (TotalSpan > 10)
					Adj = 2;
				else if (TotalSpan > 1)
					Adj = 1;
				else
					Adj = 0;

				double NewVal = LiveGraph.ChartAreas[0].AxisY.Minimum + Adj;
				NewVal = Math.Round(NewVal, 1);
				if (NewVal < LiveGraph.ChartAreas[0].AxisY.Maximum)
					LiveGraph.ChartAreas[0].AxisY.Minimum = NewVal;
			}
			catch
			{
				
			}
			return LiveGraph.ChartAreas[0].AxisY.Minimum;


		}

		/// <summary>
		/// Lowers the Y minimum. Spans of 10 or less step by 1, and larger spans use the same tiers
		/// as the other methods. For example, min 0 and max 100 give span 100, which is not over
		/// 100, so the step is 5 and the new min is -5.
		/// </summary>
		public double LiveChartMinMinus()
		{
			double Adj;
			Chart LiveGraph = AllZonesChart;
			try
			{
				double TotalSpan = LiveGraph.ChartAreas[0].AxisY.Maximum - LiveGraph.ChartAreas[0].AxisY.Minimum;
				if (TotalSpan > 3000)
					Adj = 1000;
				else if (TotalSpan > 1000)
					Adj = 100;
				else if (TotalSpan > 500)
					Adj = 50;
				else if (TotalSpan > 100)
					Adj = 20;
				else if (TotalSpan > 20)
					Adj = 5;
				else if (TotalSpan > 10)
					Adj = 2;
				else
					Adj = 1;


				double NewVal = LiveGraph.ChartAreas[0].AxisY.Minimum - Adj;
				NewVal = Math.Round(NewVal, 1);
				if (NewVal < LiveGraph.ChartAreas[0].AxisY.Maximum)
					LiveGraph.ChartAreas[0].AxisY.Minimum = NewVal;
			}
			catch
			{
				
			}
			return LiveGraph.ChartAreas[0].AxisY.Minimum;

		}

	}

}
