/*
 * Holds one heater channel's 16-row temperature calibration table and 4-row resistance curve,
 * mirrors them into WinForms grids and charts, and sends edited values to the device through
 * DeviceRef. Grid edits and the context-menu null actions go through ChangeTableValue or
 * ChangeR_RoTableValue, which parse cell text into the in-memory rows and set WritePending flags.
 * The Refresh methods redraw from those tables and from live parameters, leaving pending cells
 * untouched and coloured dark red so unsent edits are not overwritten. WriteR_RoGrid and
 * WriteTcrMetricsGrid push values through ChangeValue, which writes a member under parameter group
 * 130 and then reads it back. Setup and SetupLiveChart must run before the grid events are handled
 * and before RefreshLiveChart draws anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace Talvevan.IxvaTix
{
    public class RtoTChannelClass
    {
        /// <summary>
        /// Row counts for Table and R_Ro_Table. The constructor fills exactly this many rows, but
        /// several methods below loop to the literals 16 and 4, so changing these counts alone
        /// would not resize those loops.
        /// </summary>
        private int TablePoints = 16;
        private int R_Ro_Points = 4;
        /// <summary>
        /// Column indexes of RtoRoGrid, as used by RefreshRtoRoGrid. ChangeR_RoTableValue and
        /// WriteR_RoGrid use the same positions as literal numbers: 0 filament, 1 R/Ro, 2 R, 3 Ro,
        /// 4 PPM.
        /// </summary>
        private const int COL_FILAMENT_TEMP = 0;
        private const int COL_R_RO = 1;
        private const int COL_R = 2;
        private const int COL_RO = 3;
        private const int COL_PPM = 4;

        public int DwellTimeMinutes = 10;

        #region fields
        /// <summary>
        /// Channel number passed to every FindParamViaCMI and ChangeValue call. Minus one, it is
        /// also the series index in the R-vs-T and PPM charts, so only 1 and 2 draw there.
        /// </summary>
        public byte     Instance;
        /// <summary>
        /// Sixteen calibration rows. Besides its values, each row carries the member numbers
        /// assigned in the constructor, and a WritePending flag that the grid refresh honours.
        /// </summary>
        public List<RotTCurveClass> Table;
        /// <summary>
        /// Four resistance-curve rows, edited through RtoRoGrid and sent field by field by
        /// WriteR_RoGrid using their member numbers.
        /// </summary>
        public List<R_Ro_Class> R_Ro_Table;
        public List<float> MeasuredResistanceBuffer;
        public List<float> MeasuredTcBuffer;
        public List<float> MeasuredTwoWireBuffer;
        /// <summary>
        /// Source of all live readings via FindParamViaCMI and the target of
        /// WriteSingle/ReadSingle. Only RefreshPpmGrid checks it for null; the other methods
        /// dereference it directly.
        /// </summary>
        public DeviceClass DeviceRef;
        public DataGridView Grid;                   //The RTO DataGrid
        public DataGridView TcrMetricsGrid;         //The temperature sense grid
        public DataGridView RtoRoGrid;              //The old RTO chart
        public Chart LiveChart;
        /// <summary>
        /// RvsTChart and PPMvsTChart each hold one series per heater, created on first refresh.
        /// OffsetChart holds a zero line plus the offset curve.
        /// </summary>
        public Chart RvsTChart;
        public Chart PPMvsTChart;
        public Chart OffsetChart;
        /// <summary>
        /// Created by SetupLiveChart and null until then. RefreshLiveChart checks for that null;
        /// LiveChartReset does not.
        /// </summary>
        private Series ResistanceSeries;
        private Series HeaterTempSeries;
        private Series LoadTempSeries;
        private Series TcTempSeries;

        public Timer AutoLearnTimer;                //Adjust Calibration table based on measured temperature
        public int   TableStep;
        public DateTime StartTime;
        public String Mode;
        public TimeSpan StepTimeRemaining;
        #endregion



        /// <summary>
        /// Sets up the reference tables for filament temp, Offset and time. 
        /// </summary>
        public RtoTChannelClass()
        {
            // The index assignments below assume the list sizes TablePoints and R_Ro_Points are 16
            // and 4.
            Table = new List<RotTCurveClass>();
            R_Ro_Table = new List<R_Ro_Class>();
            for (int i = 0; i < TablePoints; i++)
            {
                Table.Add(new RotTCurveClass());
            }
            for (int i = 0; i < R_Ro_Points; i++)
            {
                R_Ro_Table.Add(new R_Ro_Class());
            }


            // Member numbers advance by 8 per calibration row: temperature at 32+8i, offset at
            // 33+8i, cal setpoint at 36+8i and reference TC at 37+8i. For example, row 15 gets
            // 152, 153, 156 and 157.
            Table[0].TemperatureMemberNumber = 32;
            Table[1].TemperatureMemberNumber = 40;
            Table[2].TemperatureMemberNumber = 48;
            Table[3].TemperatureMemberNumber = 56;
            Table[4].TemperatureMemberNumber = 64;
            Table[5].TemperatureMemberNumber = 72;
            Table[6].TemperatureMemberNumber = 80;
            Table[7].TemperatureMemberNumber = 88;
            Table[8].TemperatureMemberNumber = 96;
            Table[9].TemperatureMemberNumber = 104;
            Table[10].TemperatureMemberNumber = 112;
            Table[11].TemperatureMemberNumber = 120;
            Table[12].TemperatureMemberNumber = 128;
            Table[13].TemperatureMemberNumber = 136;
            Table[14].TemperatureMemberNumber = 144;
            Table[15].TemperatureMemberNumber = 152;

            Table[0].CalSpMemberNumber = 36;
            Table[1].CalSpMemberNumber = 44;
            Table[2].CalSpMemberNumber = 52;
            Table[3].CalSpMemberNumber = 60;
            Table[4].CalSpMemberNumber = 68;
            Table[5].CalSpMemberNumber = 76;
            Table[6].CalSpMemberNumber = 84;
            Table[7].CalSpMemberNumber = 92;
            Table[8].CalSpMemberNumber = 100;
            Table[9].CalSpMemberNumber = 108;
            Table[10].CalSpMemberNumber = 116;
            Table[11].CalSpMemberNumber = 124;
            Table[12].CalSpMemberNumber = 132;
            Table[13].CalSpMemberNumber = 140;
            Table[14].CalSpMemberNumber = 148;
            Table[15].CalSpMemberNumber = 156;

            Table[0].OffsetMemberNumber = 33;
            Table[1].OffsetMemberNumber = 41;
            Table[2].OffsetMemberNumber = 49;
            Table[3].OffsetMemberNumber = 57;
            Table[4].OffsetMemberNumber = 65;
            Table[5].OffsetMemberNumber = 73;
            Table[6].OffsetMemberNumber = 81;
            Table[7].OffsetMemberNumber = 89;
            Table[8].OffsetMemberNumber = 97;
            Table[9].OffsetMemberNumber = 105;
            Table[10].OffsetMemberNumber = 113;
            Table[11].OffsetMemberNumber = 121;
            Table[12].OffsetMemberNumber = 129;
            Table[13].OffsetMemberNumber = 137;
            Table[14].OffsetMemberNumber = 145;
            Table[15].OffsetMemberNumber = 153;

            Table[0].RefTcMemberNumber = 37;
            Table[1].RefTcMemberNumber = 45;
            Table[2].RefTcMemberNumber = 53;
            Table[3].RefTcMemberNumber = 61;
            Table[4].RefTcMemberNumber = 69;
            Table[5].RefTcMemberNumber = 77;
            Table[6].RefTcMemberNumber = 85;
            Table[7].RefTcMemberNumber = 93;
            Table[8].RefTcMemberNumber = 101;
            Table[9].RefTcMemberNumber = 109;
            Table[10].RefTcMemberNumber = 117;
            Table[11].RefTcMemberNumber = 125;
            Table[12].RefTcMemberNumber = 133;
            Table[13].RefTcMemberNumber = 141;
            Table[14].RefTcMemberNumber = 149;
            Table[15].RefTcMemberNumber = 157;

            // Resistance rows advance by 3: filament at 16+3i, R at 17+3i and R/Ro at 18+3i, so
            // row 3 gets 25, 26 and 27.
            R_Ro_Table[0].FilamentMemberNumber = 16;
            R_Ro_Table[1].FilamentMemberNumber = 19;
            R_Ro_Table[2].FilamentMemberNumber = 22;
            R_Ro_Table[3].FilamentMemberNumber = 25;

            R_Ro_Table[0].R_Ro_MemberNumber = 18;
            R_Ro_Table[1].R_Ro_MemberNumber = 21;
            R_Ro_Table[2].R_Ro_MemberNumber = 24;
            R_Ro_Table[3].R_Ro_MemberNumber = 27;

            // Every row shares Ro member 1, the same member that WriteTcrMetricsGrid writes for
            // Base Resistance (R0).
            R_Ro_Table[0].Ro_MemberNumber = 1;
            R_Ro_Table[1].Ro_MemberNumber = 1;
            R_Ro_Table[2].Ro_MemberNumber = 1;
            R_Ro_Table[3].Ro_MemberNumber = 1;

            R_Ro_Table[0].R_MemberNumber = 17;
            R_Ro_Table[1].R_MemberNumber = 20;
            R_Ro_Table[2].R_MemberNumber = 23;
            R_Ro_Table[3].R_MemberNumber = 26;

            // Only rows 1 to 3 receive a PPM member number (28 to 30). Row 0 keeps the initial
            // value from R_Ro_Class.
            R_Ro_Table[1].PPM_MemberNumber = 28;
            R_Ro_Table[2].PPM_MemberNumber = 29;
            R_Ro_Table[3].PPM_MemberNumber = 30;

            MeasuredResistanceBuffer = new List<float>();
            MeasuredTcBuffer = new List<float>();
            MeasuredTwoWireBuffer = new List<float>();
        }

        /// <summary>
        /// This set the grids up so we start getting the cell value changed events.
        /// </summary>
        public void Setup()
        {
            if (Grid == null) return;                // In case we are checking hardware for a device that is not supposed to be there

            // The menu strip is rebuilt on each call, but each call also adds the grid event
            // handlers again. Calling Setup twice would therefore run ChangeTableValue twice per
            // edit.
            Grid.ContextMenuStrip = new ContextMenuStrip();
            Grid.ContextMenuStrip.Items.Add("Null Filament To Pedestal TC > Load");
            Grid.ContextMenuStrip.Items[0].Click += new EventHandler(NullToPedTc);
            Grid.ContextMenuStrip.Items.Add("Null Filament To Wafer TC > Load");
            Grid.ContextMenuStrip.Items[1].Click += new EventHandler(NullToWaferTc);
            // Item 2 is a blank entry with no handler. Handlers are bound by position, so
            // inserting items earlier shifts which index each handler lands on.
            Grid.ContextMenuStrip.Items.Add("");
            Grid.ContextMenuStrip.Items.Add("Null Filament To Pedestal TC > Wattage > Load");
            Grid.ContextMenuStrip.Items[3].Click += new EventHandler(NullToPedTcViaWattage);

            // Typed edits reach Table through this event. CellBeginEdit tags the cell as edited
            // before the value changes.
            Grid.CellValueChanged += new DataGridViewCellEventHandler(MyGrid_CellValueChanged);
            Grid.ContextMenuStrip = Grid.ContextMenuStrip;
            Grid.CellBeginEdit += new DataGridViewCellCancelEventHandler(MyRtoTGrid_CellBeginInnerEdit);
            // RtoRoGrid has no null check here, so Setup needs it assigned whenever Grid is.
            RtoRoGrid.CellValueChanged += new DataGridViewCellEventHandler(RtoRoGrid_CellValueChanged);
        }

        /// <summary>
        /// Sets up the live plot which shows the TC, the heater filament and the load temps
        /// </summary>
        public void SetupLiveChart()
        {
            if (LiveChart == null) return;
            // Removes earlier series, so calling this again drops all plotted history.
            LiveChart.Series.Clear();

            ResistanceSeries = new Series("Resistance");
            ResistanceSeries.ChartType = SeriesChartType.FastLine;

            HeaterTempSeries = new Series("Heater Filament Temp");
            HeaterTempSeries.ChartType = SeriesChartType.FastLine;

            LoadTempSeries = new Series("Load/Wafer Temp");
            LoadTempSeries.ChartType = SeriesChartType.FastLine;

            TcTempSeries = new Series("TC Sensor");
            TcTempSeries.ChartType = SeriesChartType.FastLine;

            LiveChart.Series.Add(TcTempSeries);
            LiveChart.Series.Add(HeaterTempSeries);
            LiveChart.Series.Add(LoadTempSeries);
        }

        /// <summary>
        /// Gets new data from the IxvaTix and adds it to the live plot
        /// </summary>
        public void RefreshLiveChart()
        {

            // The whole update sits inside a try with an empty catch. Any failure, such as a
            // missing parameter or a chart without a ChartArea, skips this refresh and leaves the
            // chart as it was.
            try
            {
                DateTime time = DateTime.Now;   // We are going to use this as the furthest right X and subtract values from it
                // Once a series holds more than 3000 points, one point is dropped before each add.
                // Each series therefore settles at 3001 points.
                int tooManyPoints = 3000;

                if (TcTempSeries == null) return;
                // Only parameter 129/39 is checked for presence. A null from the other two lookups
                // ends in the empty catch.
                if (DeviceRef.FindParamViaCMI(129, 39, Instance) == null) return;
                if (TcTempSeries.Points.Count > tooManyPoints)
                {
                    TcTempSeries.Points.RemoveAt(0);
                }
                if (HeaterTempSeries.Points.Count > tooManyPoints)
                {
                    HeaterTempSeries.Points.RemoveAt(0);
                }
                if (LoadTempSeries.Points.Count > tooManyPoints)
                {
                    LoadTempSeries.Points.RemoveAt(0);
                }

                // The X value is the time of day as HH:mm:ss text, and all three series share the
                // same label on each call.
                TcTempSeries.Points.AddXY(time.TimeOfDay.ToString("hh\\:mm\\:ss"), DeviceRef.FindParamViaCMI(129, 39, Instance).Value.Float);
                HeaterTempSeries.Points.AddXY(time.TimeOfDay.ToString("hh\\:mm\\:ss"), DeviceRef.FindParamViaCMI(133, 54, Instance).Value.Float);
                LoadTempSeries.Points.AddXY(time.TimeOfDay.ToString("hh\\:mm\\:ss"), DeviceRef.FindParamViaCMI(129, 42, Instance).Value.Float);

                // FindMaxByValue and FindMinByValue scan every retained point on each call, so the
                // Y range always covers the full visible history of all three series.
                double tcMaxValue = TcTempSeries.Points.FindMaxByValue("Y1",0).YValues[0];
                double heaterMaxValue = HeaterTempSeries.Points.FindMaxByValue("Y1", 0).YValues[0];
                double loadMaxValue = LoadTempSeries.Points.FindMaxByValue("Y1", 0).YValues[0];

                double tcMinValue = TcTempSeries.Points.FindMinByValue("Y1", 0).YValues[0];
                double heaterMinValue = HeaterTempSeries.Points.FindMinByValue("Y1", 0).YValues[0];
                double loadMinValue = LoadTempSeries.Points.FindMinByValue("Y1", 0).YValues[0];

                double YMax = Math.Max(tcMaxValue, heaterMaxValue);
                YMax = Math.Max(YMax, loadMaxValue);
                // Pads by 2 and then rounds. A maximum of 151.3 and a minimum of 20.6 give an axis
                // from 19 to 153.
                YMax = Math.Round(YMax + 2);

                double YMin = Math.Min(tcMinValue, heaterMinValue);
                YMin = Math.Min(YMin, loadMinValue);
                YMin = Math.Round(YMin - 2);

                LiveChart.ChartAreas[0].AxisY.Maximum = YMax;
                LiveChart.ChartAreas[0].AxisY.Minimum = YMin;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clear the live chart so historical data isn't capture with a new point.
        /// </summary>
        public void LiveChartReset()
        {
            // Requires SetupLiveChart to have run, since the series fields are used without a null
            // check. Axis limits stay as the last refresh set them.
            TcTempSeries.Points.Clear();
            HeaterTempSeries.Points.Clear();
            LoadTempSeries.Points.Clear();
        }

        /// <summary>
        /// Show the current calibration curve.  Clears the current data and
        /// draws the 4 points from the R_Ro_Table array.
        /// </summary>
        public void RefreshRvsTChart()
        {
            // RvsTChart itself is not null-checked; a missing chart ends in the empty catch.
            try
            {
                RvsTChart.ChartAreas[0].AxisX.Title = "Resistance";
                RvsTChart.ChartAreas[0].AxisY.Title = "Temperature";

                Series newSeries;
                // Two series are created on first use, one per heater. Instance 1 redraws series 0
                // and Instance 2 redraws series 1; any other Instance throws on the index and the
                // catch swallows it.
                if (RvsTChart.Series.Count < 1)
                {
                    newSeries = new Series();
                    newSeries.ChartType = SeriesChartType.Line;
                    newSeries.MarkerStyle = MarkerStyle.Diamond;
                    newSeries.MarkerColor = Color.White;
                    newSeries.LegendText = "Heater 1 Curve ";
                    RvsTChart.Series.Add(newSeries);
                }
                if (RvsTChart.Series.Count < 2)
                {
                    newSeries = new Series();
                    newSeries.ChartType = SeriesChartType.Line;
                    newSeries.MarkerStyle = MarkerStyle.Diamond;
                    newSeries.MarkerColor = Color.White;
                    newSeries.LegendText = "Heater 2 Curve ";
                    RvsTChart.Series.Add(newSeries);
                }

                int ChartIndex = Instance - 1;  // Instance index to Series index
                RvsTChart.Series[ChartIndex].Points.Clear();
                // Points are resistance on X and filament temperature on Y, in R_Ro_Table row
                // order.
                RvsTChart.Series[ChartIndex].Points.AddXY(R_Ro_Table[0].R, R_Ro_Table[0].Filament);
                RvsTChart.Series[ChartIndex].Points.AddXY(R_Ro_Table[1].R, R_Ro_Table[1].Filament);
                RvsTChart.Series[ChartIndex].Points.AddXY(R_Ro_Table[2].R, R_Ro_Table[2].Filament);
                RvsTChart.Series[ChartIndex].Points.AddXY(R_Ro_Table[3].R, R_Ro_Table[3].Filament);

                // The extents start inverted (max 0, min 10000) so that the first point sets them.
                double MaxX = 0;        //Look for extents of the range
                double MaxY = 0;
                double MinX = 10000;
                double MinY = 10000;
                RvsTChart.ChartAreas[0].AxisX.Interval = 1;
                RvsTChart.ChartAreas[0].AxisY.Interval = 100;
                // Extents accumulate across both series and the limits are rewritten after each
                // one, so the final limits span every point. For example, R from 10 to 25 and
                // temperatures from 25 to 600 give X 9 to 26 and Y 15 to 610.
                foreach (Series s in RvsTChart.Series)
                {
                    foreach (DataPoint p in s.Points)
                    {
                        if (p.XValue > MaxX) MaxX = p.XValue;
                        if (p.YValues[0] > MaxY) MaxY = p.YValues[0];
                        if (p.XValue < MinX) MinX = p.XValue;
                        if (p.YValues[0] < MinY) MinY = p.YValues[0];
                    }

                    RvsTChart.ChartAreas[0].AxisX.Maximum = Math.Round(MaxX + 1);
                    RvsTChart.ChartAreas[0].AxisY.Maximum = Math.Round(MaxY + 10);
                    RvsTChart.ChartAreas[0].AxisX.Minimum = Math.Round(MinX - 1);
                    RvsTChart.ChartAreas[0].AxisY.Minimum = Math.Round(MinY - 10);
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Redraws this channel's PPM-against-filament-temperature series using the same two-series
        /// layout as RefreshRvsTChart. It returns quietly when the chart is not assigned.
        /// </summary>
        public void RefreshPPMvsTChart()
        {
            try
            {
                if (PPMvsTChart == null) return;

                PPMvsTChart.ChartAreas[0].AxisX.Title = "Filament Temperature";
                PPMvsTChart.ChartAreas[0].AxisY.Title = "TCR PPM";

                Series newSeries;
                if (PPMvsTChart.Series.Count < 1)
                {
                    newSeries = new Series();
                    newSeries.ChartType = SeriesChartType.Line;
                    newSeries.MarkerStyle = MarkerStyle.Diamond;
                    newSeries.MarkerColor = Color.White;
                    newSeries.LegendText = "Heater 1 Curve ";
                    PPMvsTChart.Series.Add(newSeries);
                }
                if (PPMvsTChart.Series.Count < 2)
                {
                    newSeries = new Series();
                    newSeries.ChartType = SeriesChartType.Line;
                    newSeries.MarkerStyle = MarkerStyle.Diamond;
                    newSeries.MarkerColor = Color.White;
                    newSeries.LegendText = "Heater 2 Curve ";
                    PPMvsTChart.Series.Add(newSeries);
                }

                int ChartIndex = Instance - 1;  // Instance index to Series index
                PPMvsTChart.Series[ChartIndex].Points.Clear();
                PPMvsTChart.Series[ChartIndex].Points.AddXY(R_Ro_Table[0].Filament, R_Ro_Table[1].PPM);
                PPMvsTChart.Series[ChartIndex].Points.AddXY(R_Ro_Table[1].Filament, R_Ro_Table[1].PPM);
                PPMvsTChart.Series[ChartIndex].Points.AddXY(R_Ro_Table[2].Filament, R_Ro_Table[2].PPM);
                PPMvsTChart.Series[ChartIndex].Points.AddXY(R_Ro_Table[3].Filament, R_Ro_Table[3].PPM);

                double MaxX = 0;        //Look for extents of the range
                double MaxY = 0;
                double MinX = 10000;
                double MinY = 10000;
                foreach (Series s in PPMvsTChart.Series)
                {
                    foreach (DataPoint p in s.Points)
                    {
                        if (p.XValue > MaxX) MaxX = p.XValue;
                        if (p.YValues[0] > MaxY) MaxY = p.YValues[0];
                        if (p.XValue < MinX) MinX = p.XValue;
                        if (p.YValues[0] < MinY) MinY = p.YValues[0];
                    }

                    // Padding is 10 on X and 100 on Y. Filament temperatures from 25 to 600 and
                    // PPM from 3800 to 3950 give X 15 to 610 and Y 3700 to 4050.
                    PPMvsTChart.ChartAreas[0].AxisX.Maximum = Math.Round(MaxX + 10);
                    PPMvsTChart.ChartAreas[0].AxisY.Maximum = Math.Round(MaxY + 100);
                    PPMvsTChart.ChartAreas[0].AxisX.Minimum = Math.Round(MinX - 10);
                    PPMvsTChart.ChartAreas[0].AxisY.Minimum = Math.Round(MinY - 100);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Show the current D Temp table.  Clears the current date and
        /// draws all 16 points from the Table array.
        /// </summary>
        public void RefreshOffsetCurveChart()
        {
            // OffsetChart is used without a null check; any failure ends in the empty catch and
            // leaves the chart unchanged.
            try
            {
                OffsetChart.ChartAreas[0].AxisY.Title = "Offset";
                OffsetChart.ChartAreas[0].AxisX.Title = "Temperature";

                Series newSeries;
                if (OffsetChart.Series.Count < 1)
                {
                    newSeries = new Series();
                    newSeries.ChartType = SeriesChartType.Line;
                    newSeries.BorderColor = Color.DarkRed;
                    newSeries.BorderWidth = 2;
                    newSeries.LegendText = "Heater Temp ";
                    OffsetChart.Series.Add(newSeries);
                }
                if (OffsetChart.Series.Count < 2)
                {
                    newSeries = new Series();
                    newSeries.ChartType = SeriesChartType.Line;
                    newSeries.BorderColor = Color.Blue;
                    newSeries.BorderWidth = 2;
                    newSeries.MarkerStyle = MarkerStyle.Diamond;
                    newSeries.MarkerColor = Color.White;
                    newSeries.LegendText = "Offset to Load ";
                    OffsetChart.Series.Add(newSeries);
                }

                // Series 0 is a flat zero reference line drawn between the first and last rows'
                // filament temperatures. Those two rows also set the X extents.
                int ChartIndex = 0;  // Instance index to Series index

                double minTemp = Table[0].Filament;
                double maxTemp = Table[15].Filament;

                OffsetChart.Series[ChartIndex].Points.Clear();
                OffsetChart.Series[ChartIndex].Points.AddXY(minTemp, 0);
                OffsetChart.Series[ChartIndex].Points.AddXY(maxTemp, 0);

                float minOffset = Table.Min(x => x.Offset);
                double yMin = Math.Round(minOffset * 0.9f - 0.5f,MidpointRounding.ToEven);
                double yMax = Math.Round(Table.Max(x => x.Offset) * 1.1f,MidpointRounding.AwayFromZero);
                // X is padded by 50 on each side, with gridlines every 50. Rows from 100 to 850
                // give an axis from 50 to 900.
                OffsetChart.ChartAreas[0].AxisX.Minimum = Math.Round(minTemp-50);
                OffsetChart.ChartAreas[0].AxisX.Maximum = Math.Round(maxTemp+50);
                OffsetChart.ChartAreas[0].AxisX.Interval = 50;

                // Series 1 plots every row's offset against its filament temperature, in table
                // order.
                OffsetChart.Series[1].Points.Clear();
                for (int i = 0; i < TablePoints; i++)
                {
                    OffsetChart.Series[1].Points.AddXY(Table[i].Filament, Table[i].Offset);
                }

                // Y limits are the extreme offsets rounded away from zero, plus or minus 2.
                // Offsets from -3.4 to 6.6 give an axis from -5 to 9.
                OffsetChart.ChartAreas[0].AxisY.Minimum = Math.Round(Table.Min(x => x.Offset), MidpointRounding.AwayFromZero)-2;
                OffsetChart.ChartAreas[0].AxisY.Maximum = Math.Round(Table.Max(x => x.Offset), MidpointRounding.AwayFromZero) + 2;
                OffsetChart.ChartAreas[0].AxisY.Interval = 5;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Nulls the selected row to the pedestal TC. The filament temperature (133/54, shown as
        /// Heater Filament Temp in RefreshPpmGrid) goes to column 2, the pedestal TC (129/39) to
        /// column 3, and their difference to column 4 as the offset. For example, TC 402.5 and
        /// filament 400 give an offset of 2.5.
        /// </summary>
        private void NullToPedTc(object sender, EventArgs e)
        {
            // Only the row of the first selected cell is used. With nothing selected, indexing
            // SelectedCells throws.
            DataGridViewCell Cell = Grid.SelectedCells[0];
            int TableIndex = Cell.RowIndex;

            DataGridViewRow R = Grid.Rows[Cell.RowIndex];
            // Each parameter is read once, when the menu item is clicked, so the stored row is a
            // snapshot of that moment.
            float TechniqueTc = DeviceRef.FindParamViaCMI(133, 54, (byte)Instance).Value.Float;
            float CurrentTc = DeviceRef.FindParamViaCMI(129, 39, (byte)Instance).Value.Float;

            float NewOffset = CurrentTc - TechniqueTc;
            R.Cells[2].Value = TechniqueTc;
            R.Cells[1].Tag = "Edited";
            R.Cells[3].Value = CurrentTc;
            R.Cells[4].Value = NewOffset;

            // Calls ChangeTableValue directly because MyGrid_CellValueChanged ignores changes made
            // while no cell is in edit mode. Each call parses the cell text back into Table and
            // marks the row pending.
            ChangeTableValue(R.Cells[2]);
            ChangeTableValue(R.Cells[3]);
            ChangeTableValue(R.Cells[4]);

        }

        /// <summary>
        /// Special null function for the cases where the heater is too 
        /// cold and we need to include wattage in the calculation.
        /// </summary>
        private void NullToPedTcViaWattage(object sender, EventArgs e)
        {
            DataGridViewCell Cell = Grid.SelectedCells[0];
            int TableIndex = Cell.RowIndex;

            DataGridViewRow R = Grid.Rows[Cell.RowIndex];
            float TechniqueTc = DeviceRef.FindParamViaCMI(133, 54, (byte)Instance).Value.Float;
            float Wattage = DeviceRef.FindParamViaCMI(133, 53, (byte)Instance).Value.Float;
            float CurrentTC = DeviceRef.FindParamViaCMI(129, 39, (byte)Instance).Value.Float;
            // 130/7 is the member that RefreshPpmGrid shows as Static Offset.
            float OldOffset = DeviceRef.FindParamViaCMI(130, 7, (byte)Instance).Value.Float;

            //Offset = PEDTC - TTC - (Old Offset)
            //WattGainValue = Offset/Wattage
            float NewOffset = CurrentTC - TechniqueTc - OldOffset;
            // For example, pedestal TC 402.5, filament 400 and static offset 1.5 give 1.0, and a
            // wattage of 200 gives a gain of 0.005. A wattage of 0 yields an infinite or NaN float
            // rather than an exception.
            float WattGainValue = NewOffset / Wattage;

            R.Cells[2].Value = TechniqueTc;
            R.Cells[1].Tag = "Edited";
            R.Cells[3].Value = CurrentTC;
            // Only the watt-gain column is written here; the row's offset column keeps its
            // previous value.
            R.Cells[5].Value = WattGainValue;      // Write new watt gain

            ChangeTableValue(R.Cells[2]);
            ChangeTableValue(R.Cells[3]);
            ChangeTableValue(R.Cells[5]);
        }


        /// <summary>
        /// Bound to the second context-menu entry. It writes filament, wafer TC and offset into
        /// columns 2 to 4 of the selected row and applies them through ChangeTableValue.
        /// </summary>
        private void NullToWaferTc(object sender, EventArgs e)
        {
            DataGridViewCell Cell = Grid.SelectedCells[0];
            int TableIndex = Cell.RowIndex;

            DataGridViewRow R = Grid.Rows[Cell.RowIndex];
            float TechniqueTc = DeviceRef.FindParamViaCMI(133, 54, (byte)Instance).Value.Float;
            float WaferTc = DeviceRef.FindParamViaCMI(129, 67, (byte)Instance).Value.Float;

            // Offset = wafer TC minus heater filament temperature, the same as the pedestal null
            // but against 129/67.
            float NewOffset = WaferTc - TechniqueTc;
            // For example, a wafer TC of 395 against a filament of 400 stores an offset of -5.
            R.Cells[2].Value = TechniqueTc;
            R.Cells[1].Tag = "Edited";
            R.Cells[3].Value = WaferTc;
            R.Cells[4].Value = NewOffset;

            ChangeTableValue(R.Cells[2]);
            ChangeTableValue(R.Cells[3]);
            ChangeTableValue(R.Cells[4]);
        }

        /// <summary>
        /// old null 
        /// </summary>
        private void NullToReference(object sender, EventArgs e)
        {
            DataGridViewCell Cell = Grid.SelectedCells[0];
            int TableIndex = Cell.RowIndex;

            // The selected cell receives the row's offset corrected by setpoint minus pedestal TC.
            // ChangeTableValue then files that number under whichever column the selected cell
            // belongs to.
            float TcValue = DeviceRef.FindParamViaCMI(129, 39, (byte)Instance).Value.Float;
            Cell.Value = DoNullToReference(TableIndex, Table[TableIndex].Offset, TcValue);
            ChangeTableValue(Cell);

        }
        /// <summary>
        /// Returns the passed value plus the row's filament temperature minus the TC reading. A
        /// value of 2, filament 400 and TC 398 give 4. The Resistance argument is only added to,
        /// and NullToReference passes the row's offset in it.
        /// </summary>
        private float DoNullToReference(int TableIndex, float Resistance, float TcValue)
        {
            float Current = Resistance;
            float SetPoint = Table[TableIndex].Filament;
            float Delta = SetPoint - TcValue;
            float ResistanceDelta = Delta;

            float ret = Current + ResistanceDelta;
            return ret;
        }

        /// <summary>
        /// This null writes the value read from parameter 133/52 into the cal temp cell
        /// </summary>
        private void NullToControl(object sender, EventArgs e)
        {
            // The value read here is the one RefreshPpmGrid labels Heater Resistance. It lands in
            // column 1, which ChangeTableValue stores as the row's CalSp.
            DataGridViewCell Cell = Grid.SelectedCells[0];
            int TableIndex = Cell.RowIndex;

            float CurrentTc = DeviceRef.FindParamViaCMI(129, 35, (byte)Instance).Value.Float;
            float Offset = DeviceRef.FindParamViaCMI(133, 52, (byte)Instance).Value.Float;
            float SetTemperature = Table[TableIndex].Filament;

            float NewCalTemperature = Offset;


            DataGridViewRow R = Grid.Rows[Cell.RowIndex];
            R.Cells[1].Value = NewCalTemperature;
            R.Cells[1].Tag = "Edited";

            ChangeTableValue(R.Cells[1]);

        }




        /// <summary>
        /// used by the Adjust Calbration curve to directly adjust .
        /// </summary>
        public void BuildNewCurve(float R25, float DefinedPPM, float TempStep, List<RotTCurveClass> NewTable)
        {
            // Copies only Offset and Filament from the first 16 entries of NewTable, so NewTable
            // must have at least 16 rows; R25, DefinedPPM and TempStep are not read. Every row
            // becomes pending, so the following RefreshRtoTGrid only colours the rows dark red and
            // leaves their cell text as it was.
            for (int i = 0; i < 16; i++)
            {
                Table[i].Offset = NewTable[i].Offset;
                Table[i].Filament = NewTable[i].Filament;

                Table[i].WritePending = true;
            }
            RefreshRtoTGrid();
        }





        /// <summary>
        /// Processes the buffer of resistance curve points and resends them.
        /// </summary>
        public void WriteR_RoGrid()
        {
            // Each field has its own pending flag. A pending field is sent from the grid cell's
            // text, not from R_Ro_Table, and its flag is then cleared. A null cell value throws
            // from ToString and stops the loop.
            for (int i = 0; i < 4; i++)
            {
                if (R_Ro_Table[i].Filament_WritePending)
                {
                    ChangeValue(R_Ro_Table[i].FilamentMemberNumber, RtoRoGrid.Rows[i].Cells[0].Value.ToString(), Instance);
                    R_Ro_Table[i].Filament_WritePending = false;
                }
                if (R_Ro_Table[i].Ro_WritePending)
                {
                    // Ro always goes to member 1, the shared Ro member assigned to every row in
                    // the constructor.
                    ChangeValue(1, RtoRoGrid.Rows[i].Cells[3].Value.ToString(), Instance);
                    R_Ro_Table[i].Ro_WritePending = false;
                }
                if (R_Ro_Table[i].R_WritePending)
                {
                    ChangeValue(R_Ro_Table[i].R_MemberNumber, RtoRoGrid.Rows[i].Cells[2].Value.ToString(), Instance);
                    R_Ro_Table[i].R_WritePending = false;
                }
                if (R_Ro_Table[i].R_Ro_WritePending)
                {
                    ChangeValue(R_Ro_Table[i].R_Ro_MemberNumber, RtoRoGrid.Rows[i].Cells[1].Value.ToString(), Instance);
                    R_Ro_Table[i].R_Ro_WritePending = false;
                }
                if (R_Ro_Table[i].PPM_WritePending)
                {
                    // A PPM change also recomputes R as Ro plus Ro*PPM/1000000 for each degree
                    // above row 0's filament temperature, stores it in the table, and writes it to
                    // the row's R member. For example, Ro 10, a filament of 400 against row 0's
                    // 25, and PPM 3900 give 10 + 375*10*3900/1000000 = 24.625.
                    ChangeValue(R_Ro_Table[i].PPM_MemberNumber, RtoRoGrid.Rows[i].Cells[4].Value.ToString(), Instance);

                    // Changing the PPM changes the resistance value so we need to 
                    // update it.
                    R_Ro_Table[i].R = R_Ro_Table[i].Ro + (R_Ro_Table[i].Filament - R_Ro_Table[0].Filament) * R_Ro_Table[i].Ro * R_Ro_Table[i].PPM / 1000000.0f;
                    float NewValue = R_Ro_Table[i].Ro + (R_Ro_Table[i].Filament - R_Ro_Table[0].Filament) * R_Ro_Table[i].Ro * R_Ro_Table[i].PPM / 1000000.0f;
                    ChangeValue(R_Ro_Table[i].R_MemberNumber, NewValue.ToString(), Instance);


                    // R_WritePending stays clear for the computed R because it has just been
                    // written, so the next RefreshRtoRoGrid displays the new value.
                    R_Ro_Table[i].PPM_WritePending = false;
                }
            }
        }

        /// <summary>
        /// Looks up the member in parameter group 130 for the given channel, loads it from text,
        /// writes it, and then reads it back, passing no callback for either call. MemberId 0 is
        /// ignored, so a row without an assigned member is skipped. A lookup that returns null
        /// throws.
        /// </summary>
        private void ChangeValue(byte MemberId, String Value, byte Instance)
        {
            if (MemberId == 0) return;
            MemberDataClass mdc = DeviceRef.FindParamViaCMI(130, MemberId, Instance);
            mdc.LoadViaTextValue(Value);
            DeviceRef.WriteSingle(mdc,null);         //No response needed
            DeviceRef.ReadSingle(mdc,null);         //No response needed
        }


        /// <summary>
        /// Displays the result for the Write Single command that was set back with the TCR ppm change
        /// </summary>
        /// <param name="T"></param>
        private void WriteTCRResponse(Transaction T)
        {
        }




        /// <summary>
        /// Writes the values that are in the TCR Metrics grid
        /// </summary>
        public void WriteTcrMetricsGrid()
        {
            float Value = 0;
            String MemberName;
            // Only rows whose column 3 holds text are considered; column 0 names the value to set.
            foreach (DataGridViewRow R in TcrMetricsGrid.Rows)
            {
                if (R.Cells[3].Value != null && R.Cells[3].Value.ToString() != "")
                {
                    // Only write the value if it is a good value
                    if (float.TryParse(R.Cells[3].Value.ToString(), out Value))
                    {
                        MemberName = R.Cells[0].Value.ToString();
                        R.Cells[3].Value = "";          //Clear the value so we don't write it again
                        // Only the names TCR PPM and Base Resistance (R0) lead to a write, to
                        // members 2 and 1 of group 130. A value under any other name is parsed and
                        // cleared without being written.
                        switch (MemberName)
                        {
                            case "TCR PPM":
                                {
                                    float TCR_PPM = Value;
                                    ChangeValue(2, TCR_PPM.ToString(), Instance);
                                }
                                break;
                            case "Base Resistance (R0)":
                                {
                                    float R0 = Value;
                                    ChangeValue(1, R0.ToString(), Instance);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Unparseable text is replaced with a question mark. That mark fails
                        // parsing again on the next call, so it stays until the user changes it.
                        R.Cells[3].Value = "?";
                    }
                }
            }
        }

        /// <summary>
        /// Called from "Grid.CellValueChanged" and the null functions to get a value moved to the Table Array
        /// </summary>
        /// <param name="Cell"></param>
        private void ChangeTableValue(DataGridViewCell Cell)
        {
            // Maps the cell's column to a Table field: 1 CalSp, 2 Filament, 3 Tc, 4 Offset, 5
            // WattageGain, 6 Time. Other columns change nothing. Text that fails float.TryParse,
            // which follows the current culture's number format, is ignored without marking the
            // row pending. The cell value must be non-null.
            float TempValue;
            int TableIndex = Cell.RowIndex;

            if (Cell.ColumnIndex == 1)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    Table[TableIndex].CalSp = TempValue;
                    Table[TableIndex].WritePending = true;
                }
            }
            if (Cell.ColumnIndex == 2)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    Table[TableIndex].Filament = TempValue;
                    Table[TableIndex].WritePending = true;
                }
            }
            if (Cell.ColumnIndex == 3)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    Table[TableIndex].Tc = TempValue;
                    Table[TableIndex].WritePending = true;
                }
            }
            if (Cell.ColumnIndex == 4)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    Table[TableIndex].Offset = TempValue;
                    Table[TableIndex].WritePending = true;
                }
            }
            if (Cell.ColumnIndex == 5)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    Table[TableIndex].WattageGain = TempValue;
                    Table[TableIndex].WritePending = true;
                }
            }
            if (Cell.ColumnIndex == 6)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    Table[TableIndex].Time = TempValue;
                    Table[TableIndex].WritePending = true;
                }
            }
        }

        /// <summary>
        /// Part of the fix to get the change cell value events to fire.
        /// </summary>
        public void MyGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Acts on Grid.CurrentCell rather than the event's row and column, and only while that
            // cell is in edit mode. Values set by code while no cell is being edited, such as the
            // cells RefreshRtoTGrid fills, therefore do not mark rows pending.
            if (Grid.CurrentCell != null)
            {
                if (Grid.CurrentCell.IsInEditMode) ChangeTableValue(Grid.CurrentCell);
            }
        }


        /// <summary>
        /// Applies the same scheme to RtoRoGrid: columns 0 to 4 map to Filament, R_Ro, R, Ro and
        /// PPM. Each field has its own pending flag, so WriteR_RoGrid sends only the fields that
        /// were edited.
        /// </summary>
        private void ChangeR_RoTableValue(DataGridViewCell Cell)
        {
            float TempValue;
            int TableIndex = Cell.RowIndex;

            if (Cell.ColumnIndex == 0)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    R_Ro_Table[TableIndex].Filament = TempValue;
                    R_Ro_Table[TableIndex].Filament_WritePending = true;
                }
            }
            if (Cell.ColumnIndex == 1)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    R_Ro_Table[TableIndex].R_Ro = TempValue;
                    R_Ro_Table[TableIndex].R_Ro_WritePending = true;
                }
            }
            if (Cell.ColumnIndex == 2)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    R_Ro_Table[TableIndex].R = TempValue;
                    R_Ro_Table[TableIndex].R_WritePending = true;
                }
            }
            if (Cell.ColumnIndex == 3)
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    R_Ro_Table[TableIndex].Ro = TempValue;
                    R_Ro_Table[TableIndex].Ro_WritePending = true;
                }
            }
            if (Cell.ColumnIndex == 4)      //PPM  
            {
                if (float.TryParse(Cell.Value.ToString(), out TempValue))
                {
                    R_Ro_Table[TableIndex].PPM = TempValue;
                    R_Ro_Table[TableIndex].PPM_WritePending = true;
                }
            }
        }

        public void RtoRoGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (RtoRoGrid.CurrentCell != null)
            {
                // Uses the same edit-mode filter as MyGrid_CellValueChanged, so only user typing
                // reaches R_Ro_Table.
                if (RtoRoGrid.CurrentCell.IsInEditMode) ChangeR_RoTableValue(RtoRoGrid.CurrentCell);
            }
        }

        /// <summary>
        /// This function allows the tag for the colored rows to be set so the edited blocks get new colors.
        /// </summary>
        private void MyRtoTGrid_CellBeginInnerEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Tags the exact cell about to be edited. The tag is set even if the edit is cancelled
            // or leaves the value unchanged.
            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = "Edited";
        }


        #region Support Routines

        /// <summary>
        /// Builds or updates the RTO tab's grid.  It make sure there are exactly 16 rows in the Grid
        /// </summary>
        public void RefreshRtoTGrid()
        {
            int i=0;
            try
            {
                Color GridColor = Color.Black;
                byte alternateColors = 0x01;

                if (Grid == null) return;                // In case we are checking hardware for a device that is not supposed to be there

                // Build the grid since we know it's not built, be sure to tag the colors correctly so we get alternate rows
                while (Grid.Rows.Count < 16)
                {
                    // New rows get empty tags on columns 1 and 2 and a byte row tag of 1, 3, 5 and
                    // so on, up to 31 for the sixteenth row. Rows are only ever added, never
                    // removed.
                    int index = Grid.Rows.Add();
                    Grid.Rows[index].Cells[1].Tag = "";                 // Initilize the tags to null
                    Grid.Rows[index].Cells[2].Tag = "";
                    Grid.Rows[index].Tag = alternateColors;
                    alternateColors += 2;
                }

                //Set up the column justifications
                Grid.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                Grid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                Grid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                Grid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                Grid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // Pending rows only turn dark red and keep the user's text, so an unsent edit
                // survives a refresh. Other rows are rewritten from Table with one decimal place,
                // or two for offset and watt gain.
                for (i = 0; i < 16; i++)
                {
                    if (Table[i].WritePending)
                    {
                        Grid.Rows[i].DefaultCellStyle.ForeColor = Color.DarkRed;
                    }
                    else
                    {
                        Grid.Rows[i].DefaultCellStyle.ForeColor = GridColor;

                        // Column 0 shows the zero-based row number.
                        Grid.Rows[i].Cells[0].Value = i;               // Point number
                        Grid.Rows[i].Cells[1].Value = Table[i].CalSp.ToString("F1");
                        Grid.Rows[i].Cells[2].Value = Table[i].Filament.ToString("F1");
                        Grid.Rows[i].Cells[3].Value = Table[i].Tc.ToString("F1");
                        Grid.Rows[i].Cells[4].Value = Table[i].Offset.ToString("F2");
                        Grid.Rows[i].Cells[5].Value = Table[i].WattageGain.ToString("F2");
                        Grid.Rows[i].Cells[6].Value = Table[i].Time.ToString("F1");
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Builds or updates the RTO-Ro tab's grid.  It make sure there are exactly 4 rows in the Grid
        /// </summary>
        public void RefreshRtoRoGrid()
        {
            int i = 0;
            Color GridColor = Color.Black;
            
            try
            {

                if (RtoRoGrid == null) return;                // In case we are checking hardware for a device that is not supposed to be there

                // Rows are only added, up to four. Unlike RefreshRtoTGrid, each cell carries its
                // own pending state here rather than each row.
                while (RtoRoGrid.Rows.Count < 4)
                {
                    int index = RtoRoGrid.Rows.Add();
                }

                for (i = 0; i < 4; i++)
                {

                    // A pending cell turns dark red and keeps its text. Other cells are rewritten
                    // with two decimals for filament temperature, four for R/Ro, R and Ro, and
                    // none for PPM.
                    if (R_Ro_Table[i].Filament_WritePending)
                    {
                        RtoRoGrid.Rows[i].Cells[COL_FILAMENT_TEMP].Style.ForeColor = Color.DarkRed;
                    }
                    else
                    {
                        RtoRoGrid.Rows[i].Cells[COL_FILAMENT_TEMP].Style.ForeColor = GridColor;
                        RtoRoGrid.Rows[i].Cells[COL_FILAMENT_TEMP].Value = R_Ro_Table[i].Filament.ToString("F2");
                    }
                    if (R_Ro_Table[i].R_Ro_WritePending)
                    {
                        RtoRoGrid.Rows[i].Cells[COL_R_RO].Style.ForeColor = Color.DarkRed;
                    }
                    else
                    {
                        RtoRoGrid.Rows[i].Cells[COL_R_RO].Style.ForeColor = GridColor;
                        RtoRoGrid.Rows[i].Cells[COL_R_RO].Value = R_Ro_Table[i].R_Ro.ToString("F4");
                    }
                    if (R_Ro_Table[i].R_WritePending)
                    {
                        RtoRoGrid.Rows[i].Cells[COL_R].Style.ForeColor = Color.DarkRed;
                    }
                    else
                    {
                        RtoRoGrid.Rows[i].Cells[COL_R].Style.ForeColor = GridColor;
                        RtoRoGrid.Rows[i].Cells[COL_R].Value = R_Ro_Table[i].R.ToString("F4");
                    }
                    if (R_Ro_Table[i].Ro_WritePending)
                    {
                        RtoRoGrid.Rows[i].Cells[COL_RO].Style.ForeColor = Color.DarkRed;
                    }
                    else
                    {
                        RtoRoGrid.Rows[i].Cells[COL_RO].Style.ForeColor = GridColor;
                        RtoRoGrid.Rows[i].Cells[COL_RO].Value = R_Ro_Table[i].Ro.ToString("F4");
                    }
                    if (R_Ro_Table[i].PPM_WritePending)
                    {
                        RtoRoGrid.Rows[i].Cells[COL_PPM].Style.ForeColor = Color.DarkRed;
                    }
                    else
                    {
                        RtoRoGrid.Rows[i].Cells[COL_PPM].Style.ForeColor = GridColor;
                        RtoRoGrid.Rows[i].Cells[COL_PPM].Value = R_Ro_Table[i].PPM.ToString("F0");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds or updates the TCR Metrics.
        /// </summary>
        public void RefreshPpmGrid()
        {
            int i = 0;
            Color GridColor = Color.Black;

            try
            {
                // Returns early unless the grid, DeviceRef and parameter 129/42 are all present.
                // The other parameters are read without checks, and a failure ends in the empty
                // catch, leaving the rows after the failing one unchanged.
                if (TcrMetricsGrid == null) return;                // In case we are checking hardware for a device that is not supposed to be there
                if (DeviceRef == null) return;
                if (DeviceRef.FindParamViaCMI(129, 42, (byte)Instance) == null) return;
                // At least ten rows are ensured, while nine rows (0 to 8) are filled below. Row 9
                // keeps a null tag and is skipped by the read-only pass.
                while (TcrMetricsGrid.Rows.Count < 10)
                {
                    int index = TcrMetricsGrid.Rows.Add();
                }

                TcrMetricsGrid.Rows[i].Cells[0].Value = "Heater Resistance";
                TcrMetricsGrid.Rows[i].Cells[2].Value = "Ohms";
                TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = GridColor;
                // Tag 255 marks a row as display-only for the loop at the end.
                TcrMetricsGrid.Rows[i].Tag = (byte)255;
                // The i++ inside the index moves to the next row once the value is stored.
                TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(133, 52, (byte)Instance).Value.Float.ToString("F2");

                TcrMetricsGrid.Rows[i].Cells[0].Value = "Heater Filament Temp";
                TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
                TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = GridColor;
                TcrMetricsGrid.Rows[i].Tag = (byte)255;
                TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(133, 54, (byte)Instance).Value.Float.ToString("F2");

                TcrMetricsGrid.Rows[i].Cells[0].Value = "Load/Wafer Temp";
                TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
                TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = GridColor;
                TcrMetricsGrid.Rows[i].Tag = (byte)255;
                TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(129, 42, (byte)Instance).Value.Float.ToString("F2");

               

                TcrMetricsGrid.Rows[i].Cells[0].Value = "Pedestal TC";
                TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
                TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = GridColor;
                TcrMetricsGrid.Rows[i].Tag = (byte)255;
                TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(129, 39, (byte)Instance).Value.Float.ToString("F2");
                
                
                TcrMetricsGrid.Rows[i].Cells[0].Value = "Wafer TC";
                TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
                TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = GridColor;
                TcrMetricsGrid.Rows[i].Tag = (byte)255;
                TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(129, 67, (byte)Instance).Value.Float.ToString("F2");

                TcrMetricsGrid.Rows[i].Cells[0].Value = "Control To Temp";
                TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
                TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = GridColor;
                TcrMetricsGrid.Rows[i].Tag = (byte)255;
                TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(129, 35, (byte)Instance).Value.Float.ToString("F2");

                TcrMetricsGrid.Rows[i].Cells[0].Value = "Controlling with";
                TcrMetricsGrid.Rows[i].Cells[2].Value = "";
                TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = GridColor;
                TcrMetricsGrid.Rows[i].Tag = (byte)255;
                // The system state byte (129/43) and the control sensor code (129/34) are turned
                // into text by ControlSensorAsString. This row advances i on a separate line.
                TcrMetricsGrid.Rows[i].Cells[1].Value = ControlSensorAsString(DeviceRef.FindParamViaCMI(129, 43, (byte)Instance).Value.Byte,
                            DeviceRef.FindParamViaCMI(129, 34, (byte)Instance).Value.UInt16);
                i++;

                TcrMetricsGrid.Rows[i].Cells[0].Value = "Total Offset";
                TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
                TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = GridColor;
                TcrMetricsGrid.Rows[i].Tag = (byte)255;
                TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(130, 8, (byte)Instance).Value.Float.ToString("F2");

                TcrMetricsGrid.Rows[i].Cells[0].Value = "Static Offset";
                TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
                TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = GridColor;
                TcrMetricsGrid.Rows[i].Tag = (byte)255;
                TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(130, 7, (byte)Instance).Value.Float.ToString("F2");


                // Don't let users change this grid since it's for observation only
                foreach (DataGridViewRow R in TcrMetricsGrid.Rows)
                {
                    if (R.Tag == null) continue;        // Skip if nothing set upyet.
                    // Column 3 of each tagged row is greyed and made read-only, which blocks user
                    // entry in the column WriteTcrMetricsGrid reads.
                    if ((byte)R.Tag == 255)
                    {
                        R.Cells[3].Style.BackColor = Color.LightGray;
                        R.Cells[3].ReadOnly = true;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the string for the current sensor, takes into account the special Auto Cal mode too
        /// </summary>
        public String ControlSensorAsString(byte SystemState, ushort ControlSensor)
        {
            // State 4 overrides the sensor code and reports Auto Cal. Otherwise the code must
            // exactly match one of the six listed values; any other code, including 0, gives ???.
            if (SystemState == 0x00000004)       // Auto Cal
            {
                return "Auto Cal";
            }
            switch (ControlSensor)
            {
                case 0x0000005F:        // Pedestal TC
                    return "Pedestal TC";
                case 0x000005B2:        // load < Filament
                    return "Load<Filament";
                case 0x000004A7:        // Filament
                    return "Filament";
                case 0x00000531:        // Wafer TC
                    return "Wafer TC";
                case 0x000006A1:        // Wattage
                    return "Wattage";
                case 0x000008CC:        // Virtual TC
                    return "Virtual TC";
            }
            return "???";

        }

        /// <summary>
        /// Uses the previous point to calculate this point.
        /// v = s/t * t0 + v0 where s is the difference 
        /// in filament temps between the two, t = 1 because
        /// all calibration points are one degree apart, t0 is the 
        /// retio to extrapolate by and v0 is the 
        /// previous values D Temp.  
        /// </summary>
        /// <param name="TableIndex"></param>
        private float DoExtrapolate(int TableIndex)
        {
            // Row 0 and indexes past the end of the table return 0 without changing anything.
            if (TableIndex < 1) return 0;       // No prev value to read
            if (TableIndex >= Table.Count) return 0;

            float PrevOffset = Table[TableIndex - 1].Offset;
            float PrevFilamentValue = Table[TableIndex - 1].Filament;
            float SetTemperature = Table[TableIndex].Filament;
            float s = SetTemperature - PrevFilamentValue;
            float t = 1;
            float ExtrapolationPercentage = 1;
            // With t and the percentage both 1, the new offset is the previous offset plus the
            // filament step. A previous offset of 2 at 300 and this row at 350 give 52.
            float NewOffset = (s / t) * ExtrapolationPercentage + PrevOffset;

            DataGridViewRow R = Grid.Rows[TableIndex];

            // The result goes into column 1 and through ChangeTableValue, which stores column 1 as
            // CalSp and marks the row pending. Offset is set directly in Table just after.
            R.Cells[1].Value = NewOffset;
            R.Cells[1].Tag = "Edited";
            Table[TableIndex].Offset = NewOffset;
            ChangeTableValue(R.Cells[1]);

            return NewOffset;
        }
        private void Extrapolate(object sender, EventArgs e)
        {
            // Extrapolates only the row of the first selected cell; with nothing selected, the
            // index throws.
            DataGridViewCell Cell = Grid.SelectedCells[0];
            int TableIndex = Cell.RowIndex;

            DoExtrapolate(TableIndex);
        }
        private void ExtrapolateToEnd(object sender, EventArgs e)
        {
            DataGridViewCell Cell = Grid.SelectedCells[0];
            int TableIndex = Cell.RowIndex;

            // Rows are processed in increasing order, so each step builds on the offset just
            // written to the previous row. Starting at row 0 leaves that row unchanged and
            // continues from row 1. RvsTChart is redrawn after every row.
            for (int i = TableIndex; i < Table.Count; i++)
            {
                DoExtrapolate(i);
                RefreshRvsTChart();
            }
        }
        #endregion
        #region Curve Extraplolate
        /// <summary>
        /// Opens up a form that let's you copy offset values from the local calibration curve to the pc board
        /// </summary>
        public void NewCurve(byte Channel)
        {
            // Opens a non-modal form for the given channel with this channel's DeviceRef. The
            // method returns at once and does not change Table itself.
            NewCurveForm MyNewCurveForm = new NewCurveForm(DeviceRef, Channel);

            MyNewCurveForm.Show();
        }
        #endregion
    }   //End of class
}
