/*
 * Feeds six WinForms time-series charts from device parameters and pushes edited protection-grid
 * values back to the device. RefreshCharts is the periodic entry: after a short warm-up it runs
 * each chart refresher. Each refresher trims every series to a rolling window, stamps the current
 * time of day and appends one point per series read through DeviceRef.FindParamViaCMI; zone 2
 * series are handled only when FeatureSet.Zones is 3. SaveChanges walks Grid and sends cells
 * marked red or carrying an override command through DeviceRef.WriteSingle, then clears that
 * marking. The static helpers show fault and warning bit masks as hex text, with a tooltip line
 * for each known bit that is set.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Talvevan.IxvaTix
{
	public partial class ProtectionClass
	{
		static byte ROW_DIVIDER_HEIGHT = 1;

		static string NAME_Z1 = "Zone 1";
		static string NAME_Z2 = "Zone 2";
		static string NAME_Z3 = "Zone 3";
		/// <summary>
		/// Static initializers run in textual order, so NAME_Z2 must stay declared above these. The
		/// resulting names, such as "Zone 2 Max", must match the series names on each chart
		/// exactly, because the refreshers look series up by these strings.
		/// </summary>
		static string NAME_CENTER_MAX = NAME_Z2 + " Max";
		static string NAME_CENTER_MIN = NAME_Z2 + " Min";
		static string NAME_CENTER_VAL = NAME_Z2 + " Value";
		static string NAME_CENTER_DELTA = NAME_Z2 + " Delta";

		Color ColorNormal = Color.Black;
		/// <summary>
		/// Defaults to "Hex" until SetWarningNumberBase replaces it.
		/// </summary>
		public string WarningNumberBase = "Hex";
		int[] BackGroundPollingTimer = new int[4];

		/// <summary>
		/// While ChartDelay is below 5, a call only increments it and returns. Once it reaches 5,
		/// every call refreshes all six charts; starting from 0, calls one to five only count and
		/// the sixth refreshes. Each refresher catches its own exceptions, so one failing chart
		/// does not stop the ones after it.
		/// </summary>
		public void RefreshCharts()
		{
			try
			{
				if (ChartDelay < 5)
				{
					ChartDelay++;
					return;
				}

				RefreshZoneToZoneChart();
				RefreshZoneToTcChart();
				RefreshRateChart();
				RefreshOverCurrentChart();
				RefreshLoadVoltageChart();
				RefreshHeatsinkChart();
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Appends one sample per series: Max and Min come from members 24 and 25, and Value from
		/// member 49, or from member 50 when 49 reads exactly 0. The third argument of
		/// FindParamViaCMI selects the zone. A missing series or parameter throws and is swallowed,
		/// so series appended before the failure keep their point for this tick while later ones
		/// get none.
		/// </summary>
		public void RefreshZoneToZoneChart()
		{
			try
			{
				// A chart that has not been assigned is skipped silently.
				if (ZoneToZoneChart == null)
					return;
				System.Windows.Forms.DataVisualization.Charting.Chart C = ZoneToZoneChart;
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerMax = C.Series.FindByName("InnerMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerMin = C.Series.FindByName("InnerMin");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerValue = C.Series.FindByName("InnerValue");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterMax = C.Series.FindByName("OuterMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterMin = C.Series.FindByName("OuterMin");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterValue = C.Series.FindByName("OuterValue");
				// FindByName returns null for an unknown name. Zone 2 series are looked up even on
				// two-zone units but only used when Zones is 3, so a two-zone chart may leave them
				// out without error.
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterMax = C.Series.FindByName(NAME_CENTER_MAX);
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterMin = C.Series.FindByName(NAME_CENTER_MIN);
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterValue = C.Series.FindByName(NAME_CENTER_VAL);

				// The backslashes escape the colons, which TimeSpan custom formats require;
				// without them ToString throws FormatException. Every series in this tick shares
				// this one X label.
				string TimeString = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");

				// Each series drops at most its oldest point per call before adding one. A series
				// therefore tops out at 1001 points: at 1001 it removes down to 1000, then appends
				// back up to 1001.
				int RetentionTime = 1 * 1000;
				if (SeriesInnerMax.Points.Count > RetentionTime) SeriesInnerMax.Points.RemoveAt(0);
				if (SeriesInnerMin.Points.Count > RetentionTime) SeriesInnerMin.Points.RemoveAt(0);
				if (SeriesInnerValue.Points.Count > RetentionTime) SeriesInnerValue.Points.RemoveAt(0);
				if (SeriesOuterMax.Points.Count > RetentionTime) SeriesOuterMax.Points.RemoveAt(0);
				if (SeriesOuterMin.Points.Count > RetentionTime) SeriesOuterMin.Points.RemoveAt(0);
				if (SeriesOuterValue.Points.Count > RetentionTime) SeriesOuterValue.Points.RemoveAt(0);
				// Zone 2 series are trimmed only on three-zone units, matching the branch below
				// that appends to them.
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					if (SeriesCenterMax.Points.Count > RetentionTime) SeriesCenterMax.Points.RemoveAt(0);
					if (SeriesCenterMin.Points.Count > RetentionTime) SeriesCenterMin.Points.RemoveAt(0);
					if (SeriesCenterValue.Points.Count > RetentionTime) SeriesCenterValue.Points.RemoveAt(0);
				}

				float z1Max = DeviceRef.FindParamViaCMI(0x84, 24, 1).Value.Float;
				SeriesInnerMax.Points.AddXY(TimeString, z1Max);

				float z1Min = DeviceRef.FindParamViaCMI(0x84, 25, 1).Value.Float;
				SeriesInnerMin.Points.AddXY(TimeString, z1Min);

				float z1Value = DeviceRef.FindParamViaCMI(0x84, 49, 1).Value.Float;
				float z1FallbackValue = DeviceRef.FindParamViaCMI(0x84, 50, 1).Value.Float;
				// A Value of exactly 0 is treated as absent and the fallback member is plotted
				// instead. For example, 0 with a fallback of 3.2 plots 3.2, while 1.5 plots 1.5
				// whatever the fallback reads.
				if (z1Value == 0)
					SeriesInnerValue.Points.AddXY(TimeString, z1FallbackValue);
				else
					SeriesInnerValue.Points.AddXY(TimeString, z1Value);

				byte PairIndex;
				// With three zones, index 2 feeds the zone 2 series and the outer series read
				// index 3. With any other zone count, the outer series read index 2 and the zone 2
				// series get no points.
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					PairIndex = 3;
					float z2Max = DeviceRef.FindParamViaCMI(0x84, 24, 2).Value.Float;
					SeriesCenterMax.Points.AddXY(TimeString, z2Max);

					float z2Min = DeviceRef.FindParamViaCMI(0x84, 25, 2).Value.Float;
					SeriesCenterMin.Points.AddXY(TimeString, z2Min);

					float z2Value = DeviceRef.FindParamViaCMI(0x84, 49, 2).Value.Float;
					float z2FallbackValue = DeviceRef.FindParamViaCMI(0x84, 50, 2).Value.Float;
					if (z2Value == 0)
						SeriesCenterValue.Points.AddXY(TimeString, z2FallbackValue);
					else
						SeriesCenterValue.Points.AddXY(TimeString, z2Value);

				}
				else
				{
					PairIndex = 2;
				}

				// The outer series read the same members as zone 1, only at PairIndex.
				float OuterMax = DeviceRef.FindParamViaCMI(0x84, 24, PairIndex).Value.Float;
				SeriesOuterMax.Points.AddXY(TimeString, OuterMax);
				float OuterMin = DeviceRef.FindParamViaCMI(0x84, 25, PairIndex).Value.Float;
				SeriesOuterMin.Points.AddXY(TimeString, OuterMin);

				float OuterValue = DeviceRef.FindParamViaCMI(0x84, 49, PairIndex).Value.Float;
				float OuterFallbackValue = DeviceRef.FindParamViaCMI(0x84, 50, PairIndex).Value.Float;
				if (OuterValue == 0)
					SeriesOuterValue.Points.AddXY(TimeString, OuterFallbackValue);
				else
					SeriesOuterValue.Points.AddXY(TimeString, OuterValue);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Uses the same trimming, time label and zone layout as RefreshZoneToZoneChart, reading
		/// members 30, 31 and 51. Here the Value series plots member 51 directly, with no zero
		/// fallback.
		/// </summary>
		public void RefreshZoneToTcChart()
		{
			int RetentionTime = 1 * 1000;
			try
			{
				if (ZoneToTcChart == null)
					return;
				System.Windows.Forms.DataVisualization.Charting.Chart C = ZoneToTcChart;
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerMax = C.Series.FindByName("InnerMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerMin = C.Series.FindByName("InnerMin");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerValue = C.Series.FindByName("InnerValue");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterMax = C.Series.FindByName("OuterMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterMin = C.Series.FindByName("OuterMin");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterValue = C.Series.FindByName("OuterValue");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterMax = C.Series.FindByName(NAME_CENTER_MAX);
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterMin = C.Series.FindByName(NAME_CENTER_MIN);
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterValue = C.Series.FindByName(NAME_CENTER_VAL);

				string TimeString = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");

				if (SeriesInnerMax.Points.Count > RetentionTime) SeriesInnerMax.Points.RemoveAt(0);
				if (SeriesInnerMin.Points.Count > RetentionTime) SeriesInnerMin.Points.RemoveAt(0);
				if (SeriesInnerValue.Points.Count > RetentionTime) SeriesInnerValue.Points.RemoveAt(0);
				if (SeriesOuterMax.Points.Count > RetentionTime) SeriesOuterMax.Points.RemoveAt(0);
				if (SeriesOuterMin.Points.Count > RetentionTime) SeriesOuterMin.Points.RemoveAt(0);
				if (SeriesOuterValue.Points.Count > RetentionTime) SeriesOuterValue.Points.RemoveAt(0);
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					if (SeriesCenterMax.Points.Count > RetentionTime) SeriesCenterMax.Points.RemoveAt(0);
					if (SeriesCenterMin.Points.Count > RetentionTime) SeriesCenterMin.Points.RemoveAt(0);
					if (SeriesCenterValue.Points.Count > RetentionTime) SeriesCenterValue.Points.RemoveAt(0);
				}

				float z1Max = DeviceRef.FindParamViaCMI(0x84, 30, 1).Value.Float;
				SeriesInnerMax.Points.AddXY(TimeString, z1Max);

				float z1Min = DeviceRef.FindParamViaCMI(0x84, 31, 1).Value.Float;
				SeriesInnerMin.Points.AddXY(TimeString, z1Min);

				float z1Value = DeviceRef.FindParamViaCMI(0x84, 51, 1).Value.Float;
				SeriesInnerValue.Points.AddXY(TimeString, z1Value);

				byte PairIndex;
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					PairIndex = 3;
					float z2Max = DeviceRef.FindParamViaCMI(0x84, 30, 2).Value.Float;
					SeriesCenterMax.Points.AddXY(TimeString, z2Max);

					float z2Min = DeviceRef.FindParamViaCMI(0x84, 31, 2).Value.Float;
					SeriesCenterMin.Points.AddXY(TimeString, z2Min);

					float z2Value = DeviceRef.FindParamViaCMI(0x84, 51, 2).Value.Float;
					SeriesCenterValue.Points.AddXY(TimeString, z2Value);
				}
				else
				{
					PairIndex = 2;
				}
				// PairIndex is 3 on three-zone units and 2 otherwise, as chosen above.
				float OuterMax = DeviceRef.FindParamViaCMI(0x84, 30, PairIndex).Value.Float;
				SeriesOuterMax.Points.AddXY(TimeString, OuterMax);

				float OuterMin = DeviceRef.FindParamViaCMI(0x84, 31, PairIndex).Value.Float;
				SeriesOuterMin.Points.AddXY(TimeString, OuterMin);

				float OuterValue = DeviceRef.FindParamViaCMI(0x84, 51, PairIndex).Value.Float;
				SeriesOuterValue.Points.AddXY(TimeString, OuterValue);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Plots only a Max and a Value per zone, from members 35 and 8, with no Min series. The
		/// rolling window, three-zone branch and PairIndex choice are the same as in the other
		/// refreshers.
		/// </summary>
		public void RefreshRateChart()
		{
			try
			{
				if (RateChart == null)
					return;
				System.Windows.Forms.DataVisualization.Charting.Chart C = RateChart;
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerMax = C.Series.FindByName("InnerMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerValue = C.Series.FindByName("InnerValue");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterMax = C.Series.FindByName("OuterMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterValue = C.Series.FindByName("OuterValue");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterMax = C.Series.FindByName(NAME_CENTER_MAX);
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterValue = C.Series.FindByName(NAME_CENTER_VAL);

				string TimeString = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");

				int RetentionTime = 1 * 1000;
				if (SeriesInnerMax.Points.Count > RetentionTime) SeriesInnerMax.Points.RemoveAt(0);
				if (SeriesInnerValue.Points.Count > RetentionTime) SeriesInnerValue.Points.RemoveAt(0);
				if (SeriesOuterMax.Points.Count > RetentionTime) SeriesOuterMax.Points.RemoveAt(0);
				if (SeriesOuterValue.Points.Count > RetentionTime) SeriesOuterValue.Points.RemoveAt(0);
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					if (SeriesCenterMax.Points.Count > RetentionTime) SeriesCenterMax.Points.RemoveAt(0);
					if (SeriesCenterValue.Points.Count > RetentionTime) SeriesCenterValue.Points.RemoveAt(0);
				}

				float z1Max = DeviceRef.FindParamViaCMI(0x84, 35, 1).Value.Float;
				SeriesInnerMax.Points.AddXY(TimeString, z1Max);

				float z1Value = DeviceRef.FindParamViaCMI(0x84, 8, 1).Value.Float;
				SeriesInnerValue.Points.AddXY(TimeString, z1Value);

				byte PairIndex;
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					PairIndex = 3;
					float z2Max = DeviceRef.FindParamViaCMI(0x84, 35, 2).Value.Float;
					SeriesCenterMax.Points.AddXY(TimeString, z2Max);

					float z2Value = DeviceRef.FindParamViaCMI(0x84, 8, 2).Value.Float;
					SeriesCenterValue.Points.AddXY(TimeString, z2Value);
				}
				else
				{
					PairIndex = 2;
				}
				float OuterMax = DeviceRef.FindParamViaCMI(0x84, 35, PairIndex).Value.Float;
				SeriesOuterMax.Points.AddXY(TimeString, OuterMax);

				float OuterValue = DeviceRef.FindParamViaCMI(0x84, 8, PairIndex).Value.Float;
				SeriesOuterValue.Points.AddXY(TimeString, OuterValue);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Works like RefreshRateChart but reads member 45 for Max and member 56 for Value.
		/// </summary>
		public void RefreshOverCurrentChart()
		{
			try
			{
				if (OverCurrentChart == null)
					return;
				System.Windows.Forms.DataVisualization.Charting.Chart C = OverCurrentChart;
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerMax = C.Series.FindByName("InnerMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerValue = C.Series.FindByName("InnerValue");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterMax = C.Series.FindByName("OuterMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterValue = C.Series.FindByName("OuterValue");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterMax = C.Series.FindByName(NAME_CENTER_MAX);
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterValue = C.Series.FindByName(NAME_CENTER_VAL);

				string TimeString = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");

				int RetentionTime = 1 * 1000;
				if (SeriesInnerMax.Points.Count > RetentionTime) SeriesInnerMax.Points.RemoveAt(0);
				if (SeriesInnerValue.Points.Count > RetentionTime) SeriesInnerValue.Points.RemoveAt(0);
				if (SeriesOuterMax.Points.Count > RetentionTime) SeriesOuterMax.Points.RemoveAt(0);
				if (SeriesOuterValue.Points.Count > RetentionTime) SeriesOuterValue.Points.RemoveAt(0);
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					if (SeriesCenterMax.Points.Count > RetentionTime) SeriesCenterMax.Points.RemoveAt(0);
					if (SeriesCenterValue.Points.Count > RetentionTime) SeriesCenterValue.Points.RemoveAt(0);
				}

				float z1Max = DeviceRef.FindParamViaCMI(0x84, 45, 1).Value.Float;
				SeriesInnerMax.Points.AddXY(TimeString, z1Max);

				float z1Value = DeviceRef.FindParamViaCMI(0x84, 56, 1).Value.Float;
				SeriesInnerValue.Points.AddXY(TimeString, z1Value);

				byte PairIndex;
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					PairIndex = 3;
					float z2Max = DeviceRef.FindParamViaCMI(0x84, 45, 2).Value.Float;
					SeriesCenterMax.Points.AddXY(TimeString, z2Max);

					float z2Value = DeviceRef.FindParamViaCMI(0x84, 56, 2).Value.Float;
					SeriesCenterValue.Points.AddXY(TimeString, z2Value);
				}
				else
				{
					PairIndex = 2;
				}
				float OuterMax = DeviceRef.FindParamViaCMI(0x84, 45, PairIndex).Value.Float;
				SeriesOuterMax.Points.AddXY(TimeString, OuterMax);

				float OuterValue = DeviceRef.FindParamViaCMI(0x84, 56, PairIndex).Value.Float;
				SeriesOuterValue.Points.AddXY(TimeString, OuterValue);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Unlike the other refreshers, each read is guarded by a null check on the parameter. A
		/// member the device does not return just skips that series for the tick instead of
		/// aborting the rest. The Delta series plot member 59 minus member 60: 12.5 and 12.0 plot
		/// 0.5, and a negative point means 59 read below 60.
		/// </summary>
		public void RefreshLoadVoltageChart()
		{
			try
			{
				if (LoadVoltageChart == null)
					return;
				System.Windows.Forms.DataVisualization.Charting.Chart C = LoadVoltageChart;
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerMax = C.Series.FindByName("InnerMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerMin = C.Series.FindByName("InnerMin");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerDelta = C.Series.FindByName("InnerDelta");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterMax = C.Series.FindByName("OuterMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterMin = C.Series.FindByName("OuterMin");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterDelta = C.Series.FindByName("OuterDelta");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterMax = C.Series.FindByName(NAME_CENTER_MAX);
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterMin = C.Series.FindByName(NAME_CENTER_MIN);
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterDelta = C.Series.FindByName(NAME_CENTER_DELTA);

				string TimeString = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");

				int RetentionTime = 1 * 1000;
				if (SeriesInnerMax.Points.Count > RetentionTime) SeriesInnerMax.Points.RemoveAt(0);
				if (SeriesInnerMin.Points.Count > RetentionTime) SeriesInnerMin.Points.RemoveAt(0);
				if (SeriesInnerDelta.Points.Count > RetentionTime) SeriesInnerDelta.Points.RemoveAt(0);
				if (SeriesOuterMax.Points.Count > RetentionTime) SeriesOuterMax.Points.RemoveAt(0);
				if (SeriesOuterMin.Points.Count > RetentionTime) SeriesOuterMin.Points.RemoveAt(0);
				if (SeriesOuterDelta.Points.Count > RetentionTime) SeriesOuterDelta.Points.RemoveAt(0);
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					if (SeriesCenterMax.Points.Count > RetentionTime) SeriesCenterMax.Points.RemoveAt(0);
					if (SeriesCenterMin.Points.Count > RetentionTime) SeriesCenterMin.Points.RemoveAt(0);
					if (SeriesCenterDelta.Points.Count > RetentionTime) SeriesCenterDelta.Points.RemoveAt(0);
				}

				// Each guarded member is fetched twice, once for the null check and once for its
				// value.
				if (DeviceRef.FindParamViaCMI(0x84, 80, 1) != null)
				{
					float z1Max = DeviceRef.FindParamViaCMI(0x84, 80, 1).Value.Float;
					SeriesInnerMax.Points.AddXY(TimeString, z1Max);
				}

				if (DeviceRef.FindParamViaCMI(0x84, 81, 1) != null)
				{
					float z1Min = DeviceRef.FindParamViaCMI(0x84, 81, 1).Value.Float;
					SeriesInnerMin.Points.AddXY(TimeString, z1Min);
				}

				if (DeviceRef.FindParamViaCMI(0x84, 60, 1) != null)
				{
					float z1Target = DeviceRef.FindParamViaCMI(0x84, 60, 1).Value.Float;
					float z1Input = DeviceRef.FindParamViaCMI(0x84, 59, 1).Value.Float;
					SeriesInnerDelta.Points.AddXY(TimeString, (z1Input - z1Target));
				}

				byte PairIndex;
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					PairIndex = 3;

					if (DeviceRef.FindParamViaCMI(0x84, 80, 2) != null)
					{
						float z2Max = DeviceRef.FindParamViaCMI(0x84, 80, 2).Value.Float;
						SeriesCenterMax.Points.AddXY(TimeString, z2Max);
					}

					if (DeviceRef.FindParamViaCMI(0x84, 81, 2) != null)
					{
						float z2Min = DeviceRef.FindParamViaCMI(0x84, 81, 2).Value.Float;
						SeriesCenterMin.Points.AddXY(TimeString, z2Min);
					}

					if (DeviceRef.FindParamViaCMI(0x84, 60, 2) != null)
					{
						float z2Target = DeviceRef.FindParamViaCMI(0x84, 60, 2).Value.Float;
						float z2Input = DeviceRef.FindParamViaCMI(0x84, 59, 2).Value.Float;
						SeriesCenterDelta.Points.AddXY(TimeString, (z2Input - z2Target));
					}
				}
				else
				{
					PairIndex = 2;
				}

				// The outer series use PairIndex, so on three-zone units they read index 3.
				if (DeviceRef.FindParamViaCMI(0x84, 80, PairIndex) != null)
				{
					float OuterMax = DeviceRef.FindParamViaCMI(0x84, 80, PairIndex).Value.Float;
					SeriesOuterMax.Points.AddXY(TimeString, OuterMax);
				}

				if (DeviceRef.FindParamViaCMI(0x84, 81, PairIndex) != null)
				{
					float OuterMin = DeviceRef.FindParamViaCMI(0x84, 81, PairIndex).Value.Float;
					SeriesOuterMin.Points.AddXY(TimeString, OuterMin);
				}

				if (DeviceRef.FindParamViaCMI(0x84, 60, PairIndex) != null)
				{
					float OuterTarget = DeviceRef.FindParamViaCMI(0x84, 60, PairIndex).Value.Float;
					float OuterInput = DeviceRef.FindParamViaCMI(0x84, 59, PairIndex).Value.Float;
					SeriesOuterDelta.Points.AddXY(TimeString, (OuterInput - OuterTarget));
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Reads member 39 for Max and member 7 for Value per zone, with the same window and zone
		/// handling as RefreshRateChart.
		/// </summary>
		public void RefreshHeatsinkChart()
		{
			try
			{
				if (HeatsinkChart == null)
					return;
				System.Windows.Forms.DataVisualization.Charting.Chart C = HeatsinkChart;
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerMax = C.Series.FindByName("InnerMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesInnerValue = C.Series.FindByName("InnerValue");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterMax = C.Series.FindByName("OuterMax");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesOuterValue = C.Series.FindByName("OuterValue");
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterMax = C.Series.FindByName(NAME_CENTER_MAX);
				System.Windows.Forms.DataVisualization.Charting.Series SeriesCenterValue = C.Series.FindByName(NAME_CENTER_VAL);

				string TimeString = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");

				int RetentionTime = 1 * 1000;
				if (SeriesInnerMax.Points.Count > RetentionTime) SeriesInnerMax.Points.RemoveAt(0);
				if (SeriesInnerValue.Points.Count > RetentionTime) SeriesInnerValue.Points.RemoveAt(0);
				if (SeriesOuterMax.Points.Count > RetentionTime) SeriesOuterMax.Points.RemoveAt(0);
				if (SeriesOuterValue.Points.Count > RetentionTime) SeriesOuterValue.Points.RemoveAt(0);
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					if (SeriesCenterMax.Points.Count > RetentionTime) SeriesCenterMax.Points.RemoveAt(0);
					if (SeriesCenterValue.Points.Count > RetentionTime) SeriesCenterValue.Points.RemoveAt(0);
				}

				float z1Max = DeviceRef.FindParamViaCMI(0x84, 39, 1).Value.Float;
				SeriesInnerMax.Points.AddXY(TimeString, z1Max);

				float z1Value = DeviceRef.FindParamViaCMI(0x84, 7, 1).Value.Float;
				SeriesInnerValue.Points.AddXY(TimeString, z1Value);

				byte PairIndex;
				if (Talvevan.Services.FeatureSet.Zones == 3)
				{
					PairIndex = 3;
					float z2Max = DeviceRef.FindParamViaCMI(0x84, 39, 2).Value.Float;
					SeriesCenterMax.Points.AddXY(TimeString, z2Max);

					float z2Value = DeviceRef.FindParamViaCMI(0x84, 7, 2).Value.Float;
					SeriesCenterValue.Points.AddXY(TimeString, z2Value);
				}
				else
				{
					PairIndex = 2;
				}
				float OuterMax = DeviceRef.FindParamViaCMI(0x84, 39, PairIndex).Value.Float;
				SeriesOuterMax.Points.AddXY(TimeString, OuterMax);

				float OuterValue = DeviceRef.FindParamViaCMI(0x84, 7, PairIndex).Value.Float;
				SeriesOuterValue.Points.AddXY(TimeString, OuterValue);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// The two item texts must stay exactly "Disable" and "Enable": ChangeOverrideValue
		/// compares the chosen text against "Disable" and treats any other text as enable.
		/// </summary>
		public DataGridViewComboBoxCell AddCombo()
		{
			DataGridViewComboBoxCell Cell = new DataGridViewComboBoxCell();
			Cell.Items.Add("Disable");
			Cell.Items.Add("Enable");
			return Cell;
		}

		/// <summary>
		/// Returns "Disabled" only when every bit of Mask is set in member 47 at index 1. For
		/// example, mask 0x6 against a value of 0x4 gives "Enabled" because bit 0x2 is clear. A
		/// zero mask always passes the test and reads as "Disabled".
		/// </summary>
		string GetOverrideStatus(uint Mask)
		{
			uint Value = DeviceRef.FindParamViaCMI(0x84, 47, 1).Value.UInt32;
			if ((Value & Mask) == Mask)
				return "Disabled";
			return "Enabled";
		}

		/// <summary>
		/// Uses the same all-bits test as GetOverrideStatus, so for the same device value the
		/// colour agrees with the text: light yellow for disabled, light green for enabled.
		/// </summary>
		Color GetOverrideColor(uint Mask)
		{
			uint Value = DeviceRef.FindParamViaCMI(0x84, 47, 1).Value.UInt32;
			if ((Value & Mask) == Mask)
				return System.Drawing.Color.LightYellow;
			return System.Drawing.Color.LightGreen;
		}

		/// <summary>
		/// A red foreground marks an edited cell that has not been written. Each red cell in the
		/// six value columns is written and then turned black, which keeps it from being sent again
		/// on the next save. The override column works differently: any non-empty text is a pending
		/// command, sent through ChangeOverrideValue and then cleared to an empty string.
		/// </summary>
		public void SaveChanges()
		{
			foreach (DataGridViewRow Row in Grid.Rows)
			{
				if (Row.Cells[COL_MAX].Style.ForeColor == Color.Red)
				{
					ChangeCellValue(Row.Cells[COL_MAX]);
					Row.Cells[COL_MAX].Style.ForeColor = Color.Black;
				}
				if (Row.Cells[COL_MIN].Style.ForeColor == Color.Red)
				{
					ChangeCellValue(Row.Cells[COL_MIN]);
					Row.Cells[COL_MIN].Style.ForeColor = Color.Black;
				}
				if (Row.Cells[COL_DELAY].Style.ForeColor == Color.Red)
				{
					ChangeCellValue(Row.Cells[COL_DELAY]);
					Row.Cells[COL_DELAY].Style.ForeColor = Color.Black;
				}
				if (Row.Cells[COL_RELAX].Style.ForeColor == Color.Red)
				{
					ChangeCellValue(Row.Cells[COL_RELAX]);
					Row.Cells[COL_RELAX].Style.ForeColor = Color.Black;
				}
				if (Row.Cells[COL_WARNING_HIGH].Style.ForeColor == Color.Red)
				{
					ChangeCellValue(Row.Cells[COL_WARNING_HIGH]);
					Row.Cells[COL_WARNING_HIGH].Style.ForeColor = Color.Black;
				}
				if (Row.Cells[COL_WARNING_LOW].Style.ForeColor == Color.Red)
				{
					ChangeCellValue(Row.Cells[COL_WARNING_LOW]);
					Row.Cells[COL_WARNING_LOW].Style.ForeColor = Color.Black;
				}
				// A null value and empty text both mean no override command is pending.
				if (Row.Cells[COL_OVERRIDE_COMMAND].Value != null)
				{
					if (Row.Cells[COL_OVERRIDE_COMMAND].Value.ToString() != "")
					{
						ChangeOverrideValue(Row.Cells[COL_OVERRIDE_COMMAND]);
						Row.Cells[COL_OVERRIDE_COMMAND].Value = "";
					}
				}
			}
		}
		/// <summary>
		/// Writes one edited cell back to the device. The cell's Tag must be a MemberDataClass
		/// bound to a device; a null cell, a null value or any other Tag is ignored without error.
		/// The member's value is first loaded from the cell text, then WriteSingle sends that
		/// member.
		/// </summary>
		void ChangeCellValue(DataGridViewCell Cell)
		{
			if (Cell == null)
				return;
			if (Cell.Value == null)
				return;
			if (!(Cell.Tag is Talvevan.MemberDataClass))
				return;
			Talvevan.MemberDataClass MD = (Talvevan.MemberDataClass)Cell.Tag;
			if (MD == null || MD.Device == null)
				return;

			MD.LoadViaTextValue(Cell.Value.ToString());

			DeviceRef.WriteSingle(MD, new Talvevan.Callback(WriteResultCallback));
		}
		/// <summary>
		/// Changes the bits given by the cell's UInt32 Tag inside member 47 at index 1. "Disable"
		/// sets them and any other text clears them; the remaining bits keep their read value. For
		/// example, old 0x05 with mask 0x02 becomes 0x07 on Disable, and old 0x05 with mask 0x04
		/// becomes 0x01 on Enable.
		/// </summary>
		void ChangeOverrideValue(DataGridViewCell Cell)
		{
			uint Mask;
			// Member 47 is looked up and read before any cell check, so this lookup happens even
			// when the cell is then ignored.
			Talvevan.MemberDataClass MD = DeviceRef.FindParamViaCMI(0x84, 47, 1);
			uint Old = MD.Value.UInt32;

			if (Cell == null)
				return;
			if (Cell.Value == null)
				return;
			if (!(Cell.Tag is UInt32))
				return;
			Mask = (UInt32)Cell.Tag;

			UInt32 Value = Old;

			if (Cell.Value.ToString() == "Disable")
				Value |= Mask;
			else
				Value &= ~Mask;

			// The combined value is stored into the member, and that member is what WriteSingle
			// sends.
			MD.Value.UInt32 = Value;

			DeviceRef.WriteSingle(MD, new Talvevan.Callback(WriteResultCallback));
		}
		/// <summary>
		/// Completion handler for both write paths; it takes no action on the transaction.
		/// </summary>
		private void WriteResultCallback(Transaction Trans)
		{

		}

		public void SetWarningNumberBase(string Base)
		{
			WarningNumberBase = Base;
		}

		/// <summary>
		/// Only 0 and 1 have names; any other status code shows as "???".
		/// </summary>
		string GetStatusString(byte Status)
		{
			switch (Status)
			{
				case 0: return "OK";
				case 1: return "FAULT";
			}
			return "???";
		}
		/// <summary>
		/// Only 0 keeps the normal white background; 1 and every unknown code alike get light
		/// salmon.
		/// </summary>
		Color GetStatusColor(byte Status)
		{
			switch (Status)
			{
				case 0: return Color.White; // OK Normal color
				default: return Color.LightSalmon;
			}
		}
		/// <summary>
		/// Shows the mask as "0x" plus uppercase hex, and gives each of the thirteen known bits,
		/// 0x0001 through 0x1000, its own tooltip line. For example, 0x0011 displays "0x0011" with
		/// tooltip lines for Zone to Zone and Max Rate. Bits above 0x1000 appear in the hex text
		/// but get no tooltip line.
		/// </summary>
		public static void UpdateFaultBits(DataGridViewCell Cell, Int64 Value)
		{
			// X4 is a minimum width, so 0x12345 prints all five digits and 0x1 prints as 0x0001.
			Cell.Value = String.Format("0x{0:X4}", Value);

			StringBuilder Build = new StringBuilder();
			if ((Value & 0x0001) > 0)
				Build.Append("0x0001=Zone to Zone" + Environment.NewLine);
			if ((Value & 0x0002) > 0)
				Build.Append("0x0002=Hardware Over-Current" + Environment.NewLine);
			if ((Value & 0x00004) > 0)
				Build.Append("0x0004=Zone to TC" + Environment.NewLine);
			if ((Value & 0x00008) > 0)
				Build.Append("0x0008=Line Voltage" + Environment.NewLine);
			if ((Value & 0x0010) > 0)
				Build.Append("0x0010=Max Rate" + Environment.NewLine);
			if ((Value & 0x0020) > 0)
				Build.Append("0x0020=Max Temperature" + Environment.NewLine);
			if ((Value & 0x0040) > 0)
				Build.Append("0x0040=Max Heatsink" + Environment.NewLine);
			if ((Value & 0x0080) > 0)
				Build.Append("0x0080=Over-Current" + Environment.NewLine);
			if ((Value & 0x0100) > 0)
				Build.Append("0x0100=Load Voltage" + Environment.NewLine);
			if ((Value & 0x0200) > 0)
				Build.Append("0x0200=TC Rate" + Environment.NewLine);
			if ((Value & 0x0400) > 0)
				Build.Append("0x0400=HRC Current Ratio" + Environment.NewLine);
			if ((Value & 0x0800) > 0)
				Build.Append("0x0800=HRC Resistance Ratio" + Environment.NewLine);
			if ((Value & 0x1000) > 0)
				Build.Append("0x1000=Filament to Filament" + Environment.NewLine);
			// Removes the newline left after the last appended line. With no bits set the builder
			// is empty, the length check fails and the tooltip becomes an empty string.
			if (Build.Length >= Environment.NewLine.Length)
				Build.Length -= Environment.NewLine.Length;
			Cell.ToolTipText = Build.ToString();
		}
		/// <summary>
		/// Shows the value as uppercase hex padded to at least eight digits. Bits 0x01 to 0x40
		/// carry warnings of their own. Bits 16 to 28 repeat the UpdateFaultBits list shifted left
		/// by 16, labelled with the shifted mask in two four-digit groups. For example, 0x00020001
		/// lists Fan 1 Locked Rotor and Hardware Over-Current; bits 0x80 to 0x8000, and bits above
		/// 0x1000_0000, get no tooltip line.
		/// </summary>
		public static void UpdateWarningBits(DataGridViewCell Cell, Int64 Value)
		{
			Cell.Value = String.Format("0x{0:X8}", Value);

			StringBuilder Build = new StringBuilder();
			if ((Value & 0x0000_0001) > 0)
				Build.Append("0x0000 0001=Fan 1 Locked Rotor" + Environment.NewLine);
			if ((Value & 0x0000_0002) > 0)
				Build.Append("0x0000 0002=Fan 2 Locked Rotor" + Environment.NewLine);
			if ((Value & 0x0000_0004) > 0)
				Build.Append("0x0000 0004=Fuse 1 open" + Environment.NewLine);
			if ((Value & 0x0000_0008) > 0)
				Build.Append("0x0000 0008=Fuse 2 open" + Environment.NewLine);
			if ((Value & 0x0000_0010) > 0)
				Build.Append("0x0000 0010=Reference TC Error" + Environment.NewLine);
			if ((Value & 0x0000_0020) > 0)
				Build.Append("0x0000 0020=Metrology Group Fault" + Environment.NewLine);
			if ((Value & 0x0000_0040) > 0)
				Build.Append("0x0000 0040=AutoCal Fault" + Environment.NewLine);

			if ((Value & 0x1_0000) > 0)
				Build.Append("0x0001 0000=Zone to Zone" + Environment.NewLine);
			if ((Value & 0x2_0000) > 0)
				Build.Append("0x0002 0000=Hardware Over-Current" + Environment.NewLine);
			if ((Value & 0x4_0000) > 0)
				Build.Append("0x0004 0000=Zone to TC" + Environment.NewLine);
			if ((Value & 0x8_0000) > 0)
				Build.Append("0x0008 0000=Line Voltage" + Environment.NewLine);
			if ((Value & 0x10_0000) > 0)
				Build.Append("0x0010 0000=Max Rate" + Environment.NewLine);
			if ((Value & 0x20_0000) > 0)
				Build.Append("0x0020 0000=Max Temperature" + Environment.NewLine);
			if ((Value & 0x40_0000) > 0)
				Build.Append("0x0040 0000=Max Heatsink" + Environment.NewLine);
			if ((Value & 0x80_0000) > 0)
				Build.Append("0x0080 0000=Over-Current" + Environment.NewLine);
			if ((Value & 0x100_0000) > 0)
				Build.Append("0x0100 0000=Load Voltage" + Environment.NewLine);
			if ((Value & 0x200_0000) > 0)
				Build.Append("0x0200 0000=TC Rate" + Environment.NewLine);
			if ((Value & 0x400_0000) > 0)
				Build.Append("0x0400 0000=HRC Current Ratio" + Environment.NewLine);
			if ((Value & 0x800_0000) > 0)
				Build.Append("0x0800 0000=HRC Resistance Ratio" + Environment.NewLine);
			if ((Value & 0x1000_0000) > 0)
				Build.Append("0x1000 0000=Filament to Filament" + Environment.NewLine);
			if (Build.Length >= Environment.NewLine.Length)
				Build.Length -= Environment.NewLine.Length;
			Cell.ToolTipText = Build.ToString();
		}
	}
}
