/*
 * Keeps a list of zone readings and shows the first two zones on a chart and in a grid.
 * ReadAllZonesResponse copies values from a transaction's points into the list entry chosen by the
 * device's zone number. RefreshChart and RefreshGrid then read those entries out, as time-stamped
 * chart points or grid rows. Setup must run before RefreshChart, because it creates the four
 * series that method indexes. The constructor leaves the list empty, so entries must be added
 * before responses are read. Four axis methods move the chart's Y bounds by a step scaled to the
 * current span.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

namespace Talvevan.IxvaTix
{
	public class AllZonesGuiClass
	{
		public Chart AllZonesChart;
		public DataGridView Grid;
		public List<AllZonesClass> AllZones;

		public AllZonesGuiClass()
		{
			AllZones = new List<AllZonesClass>();
		}

		public void Setup()
		{
			// RefreshChart writes by series index, so the order matters: series 0 and 1 take the
			// first zone, 2 and 3 the second.
			if (AllZonesChart == null)
				return;

			// Clearing first keeps repeated Setup calls from stacking extra series.
			AllZonesChart.Series.Clear();

			// Setup the chart
			Series TempSeries = new Series();
			TempSeries.ChartType = SeriesChartType.FastLine;
			TempSeries.Color = Color.DarkGreen;
			TempSeries.LegendText = "PV Inner";
			AllZonesChart.Series.Add(TempSeries);

			TempSeries = new Series();
			TempSeries.ChartType = SeriesChartType.FastLine;
			TempSeries.Color = Color.DarkBlue;
			TempSeries.LegendText = "SP Inner";
			AllZonesChart.Series.Add(TempSeries);

			TempSeries = new Series();
			TempSeries.ChartType = SeriesChartType.FastLine;
			TempSeries.Color = Color.DarkRed;
			TempSeries.LegendText = "PV Outer";
			AllZonesChart.Series.Add(TempSeries);

			TempSeries = new Series();
			TempSeries.ChartType = SeriesChartType.FastLine;
			TempSeries.Color = Color.Purple;
			TempSeries.LegendText = "SP Outer";
			AllZonesChart.Series.Add(TempSeries);
		}

		public void RefreshChart()
		{
			if (AllZones.Count < 1)
				return;

			// Update the Chart
			try
			{
				// Limit the number of points to 2 hours at 1-Hz
				string TimeString = DateTime.Now.TimeOfDay.ToString("hh\\:mm\\:ss");
				// One point is dropped per call once a series passes 7200, and at most one is
				// added, so each series stays at 7201 points or fewer.
				if (AllZonesChart.Series[0].Points.Count > 7200)
					AllZonesChart.Series[0].Points.RemoveAt(0);
				if (AllZonesChart.Series[1].Points.Count > 7200)
					AllZonesChart.Series[1].Points.RemoveAt(0);
				if (AllZonesChart.Series[2].Points.Count > 7200)
					AllZonesChart.Series[2].Points.RemoveAt(0);
				if (AllZonesChart.Series[3].Points.Count > 7200)
					AllZonesChart.Series[3].Points.RemoveAt(0);

				// Add the new points
				AllZonesChart.Series[0].Points.AddXY(TimeString, AllZones[0].Pv);
				AllZonesChart.Series[1].Points.AddXY(TimeString, AllZones[0].Sp);

				// With a single zone only the first two series grow, and the outer series stay
				// empty.
				if (AllZones.Count < 2)
					return;

				AllZonesChart.Series[2].Points.AddXY(TimeString, AllZones[1].Pv);
				AllZonesChart.Series[3].Points.AddXY(TimeString, AllZones[1].Sp);
			}
			catch
			{
				// Any failure, such as Setup not having created the series, is swallowed, and the
				// rest of this tick's points are skipped.
				;
			}
		}

		public void RefreshGrid()
		{
			if (AllZones.Count < 1)
				return;

			try
			{
				// Insert a new row the first one time if not yet setup
				while (Grid.Rows.Count < 4)
				{
					// Rows are added only until four exist, so later calls overwrite the same
					// rows.
					Grid.Rows.Add();
				}

				DataGridViewRow Row = Grid.Rows[0];
				Row.Cells[0].Value = "PV1";
				Row.Cells[1].Value = AllZones[0].Pv.ToString("F1");

				Row = Grid.Rows[1];
				Row.Cells[0].Value = "SP1";
				Row.Cells[1].Value = AllZones[0].Sp.ToString("F1");

				// With one zone, rows 2 and 3 keep whatever they held before.
				if (AllZones.Count > 1)
				{
					Row = Grid.Rows[2];
					Row.Cells[0].Value = "PV2";
					Row.Cells[1].Value = AllZones[1].Pv.ToString("F1");

					Row = Grid.Rows[3];
					Row.Cells[0].Value = "SP2";
					Row.Cells[1].Value = AllZones[1].Sp.ToString("F1");
				}
			}
			catch
			{
				;
			}		
		}

		public void ReadAllZonesResponse(Transaction Trans)
		{
			DeviceClass Source = Trans.Device;
			int ZoneIndex = 0;

			int DeviceIndex = Source.WatbusDevice.zone;
			// Zone numbers are 1-based: zone 2 maps to index 1. An index the list lacks throws
			// inside the try below, and the remaining points of the response are dropped.
			ZoneIndex = DeviceIndex-1;

			try
			{
				foreach (CmiPoint Pt in Trans.PointsList)
				{
					// Only members 35 and 27 are copied, and every other point is ignored.
					switch (Pt.Member)
					{
						// PV
						case 35:
							AllZones[ZoneIndex].Pv = Pt.FloatValue;
							break;

						case 27:
							AllZones[ZoneIndex].Sp = Pt.FloatValue;
							break;
					}
				}
			}
			catch
			{
				;
			}
		}

		/// <summary>
		/// The step grows with the span: max 150 and min 0 give a step of 20, so the new max is
		/// 170. If the bounds are NaN, as on an automatic axis, the test fails and nothing changes.
		/// </summary>
		public double LiveChartMaxPlus()
		{
			double Increment;
			Chart Ch = AllZonesChart;
			double Diff = Ch.ChartAreas[0].AxisY.Maximum - Ch.ChartAreas[0].AxisY.Minimum;
			if (Diff > 1000)			Increment = 100;
			else if (Diff > 500)		Increment = 50;
			else if (Diff > 100)		Increment = 20;
			else if (Diff > 20)			Increment = 5;
			else if (Diff > 10)			Increment = 2;
			else						Increment = 1;

			double MaxTest = Ch.ChartAreas[0].AxisY.Maximum+Increment;
			MaxTest = Math.Round(MaxTest, 1);
			if (MaxTest > Ch.ChartAreas[0].AxisY.Minimum)
				Ch.ChartAreas[0].AxisY.Maximum = MaxTest;

			return Ch.ChartAreas[0].AxisY.Maximum;
		}

		/// <summary>
		/// Max 15 and min 0 give a step of 2, so the new max is 13. A span of 1 or less gives a
		/// step of 0, and the maximum is never pushed to or below the minimum.
		/// </summary>
		public double LiveChartMaxMinus()
		{
			double Increment;
			Chart Ch = AllZonesChart;
			double Diff = Ch.ChartAreas[0].AxisY.Maximum - Ch.ChartAreas[0].AxisY.Minimum;
			if (Diff > 3000)			Increment = 1000;
			else if (Diff > 1000)		Increment = 100;
			else if (Diff > 500)		Increment = 50;
			else if (Diff > 100)		Increment = 20;
			else if (Diff > 20)			Increment = 5;
			else if (Diff > 10)			Increment = 2;
			else if (Diff > 1)			Increment = 1;
			else						Increment = 0;

			double MaxTest = Ch.ChartAreas[0].AxisY.Maximum-Increment;
			MaxTest = Math.Round(MaxTest, 1);
			if (MaxTest > Ch.ChartAreas[0].AxisY.Minimum)
				Ch.ChartAreas[0].AxisY.Maximum = MaxTest;

			return Ch.ChartAreas[0].AxisY.Maximum;
		}

		/// <summary>
		/// Min 0 and max 25 give a step of 5, so the new min is 5. Only the adjustment is inside
		/// the try, so reading Minimum on return can still throw.
		/// </summary>
		public double LiveChartMinPlus()
		{
			double Increment;
			Chart Ch = AllZonesChart;
			try
			{
				double Diff = Ch.ChartAreas[0].AxisY.Maximum - Ch.ChartAreas[0].AxisY.Minimum;
				if (Diff > 3000) Increment = 1000;
				else if (Diff > 1000) Increment = 100;
				else if (Diff > 500) Increment = 50;
				else if (Diff > 100) Increment = 20;
				else if (Diff > 20) Increment = 5;
				else if (Diff > 10) Increment = 2;
				else if (Diff > 1) Increment = 1;
				else Increment = 0;

				double MinTest = Ch.ChartAreas[0].AxisY.Minimum + Increment;
				MinTest = Math.Round(MinTest, 1);
				if (MinTest < Ch.ChartAreas[0].AxisY.Maximum)
					Ch.ChartAreas[0].AxisY.Minimum = MinTest;
			}
			catch
			{
				;
			}

			return Ch.ChartAreas[0].AxisY.Minimum;
		}

		/// <summary>
		/// The step is at least 1 here: min 0 and max 8 give a new min of -1. Unlike the other step
		/// tables, this one has no 1000 band.
		/// </summary>
		public double LiveChartMinMinus()
		{
			double Increment;
			Chart Ch = AllZonesChart;
			try
			{
				double Diff = Ch.ChartAreas[0].AxisY.Maximum - Ch.ChartAreas[0].AxisY.Minimum;
				if (Diff > 3000) Increment = 1000;
				else if (Diff > 1000) Increment = 100;
				else if (Diff > 500) Increment = 50;
				else if (Diff > 100) Increment = 20;
				else if (Diff > 20) Increment = 5;
				else if (Diff > 10) Increment = 2;
				else Increment = 1;

				double MinTest = Ch.ChartAreas[0].AxisY.Minimum - Increment;
				MinTest = Math.Round(MinTest, 1);
				if (MinTest < Ch.ChartAreas[0].AxisY.Maximum)
					Ch.ChartAreas[0].AxisY.Minimum = MinTest;
			}
			catch
			{
				;
			}
			return Ch.ChartAreas[0].AxisY.Minimum;
		}
	}
}
