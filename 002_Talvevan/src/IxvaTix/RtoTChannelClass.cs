/*
 * Keeps one heater channel's calibration tables, a sixteen-row resistance-to-temperature curve and
 * an eight-row R/Ro table, in step with device parameters and with the WinForms grids and charts
 * assigned to its public fields. User edits flow from the grids' CellValueChanged handlers into
 * Table or R_Ro_Table and set pending flags. WriteR_RoGrid and WriteTcrMetricsGrid send values to
 * class 130 of the device through ChangeValue. The Refresh methods redraw grids and charts,
 * leaving pending cells red instead of overwriting them. Context-menu actions on the curve grid
 * combine live readings from DeviceRef into new row values. DeviceRef, Instance and the controls
 * must be assigned before Setup and SetupLiveChart are called, and those two must run before the
 * refresh methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CommonTools;
using Talvevan.Services;

namespace Talvevan.IxvaTix
{
  /// <summary>
  /// One object per heater channel; Instance selects which channel's parameters are read and
  /// written and which chart series this object draws into.
  /// </summary>
  public class RtoTChannelClass
  {
    /// <summary>
    /// Channel number passed to every parameter lookup and write; the chart methods index series
    /// Instance - 1, so a value of 0, or one above the number of series, makes those methods throw
    /// and exit through their empty catch.
    /// </summary>
    public byte Instance;
    /// <summary>
    /// Sixteen curve rows, each holding the member numbers the constructor assigns, the editable
    /// values, and a WritePending flag that RefreshRtoTGrid uses to paint the row red.
    /// </summary>
    public List<RotTCurveClass> Table;
    /// <summary>
    /// Eight R/Ro rows; rows 4 to 7 are shown and charted only when HasExtR2T finds member 172 in
    /// the device's class 130.
    /// </summary>
    public List<R_Ro_Class> R_Ro_Table;
    public List<float> MeasuredResistanceBuffer;
    public List<float> MeasuredTcBuffer;
    public List<float> MeasuredTwoWireBuffer;
    /// <summary>
    /// Device whose parameters are read by class and member number; most methods dereference it
    /// without a null check, and only HasExtR2T and RefreshPpmGrid test it.
    /// </summary>
    public DeviceClass DeviceRef;
    public DataGridView Grid;
    public DataGridView TcrMetricsGrid;
    public DataGridView RtoRoGrid;
    public Chart LiveChart;
    public Chart RvsTChart;
    public Chart PPMvsTChart;
    public Chart OffsetChart;
    /// <summary>
    /// Live chart series created by SetupLiveChart; they stay null until then, and LiveChartReset
    /// dereferences them unchecked, so it needs SetupLiveChart to have run first.
    /// </summary>
    Series ResistanceSeries;
    Series HeaterTempSeries;
    Series LoadTempSeries;
    Series TcTempSeries;

    /// <summary>
    /// Row counts for the two tables; several loops and the Offset chart also use the literal 16
    /// and index 15, so these values and the constructor's member assignments must change together.
    /// </summary>
    int TablePoints = 16;
    int R_Ro_Points = 8;

    public Timer AutoLearnTimer;
    public int TableStep;
    public int DwellTimeMinutes = 10;
    public DateTime StartTime;
    public String Mode;
    public TimeSpan StepTimeRemaining;

    const int COL_FILAMENT_TEMP = 0;
    const int COL_R_RO = 1;
    const int COL_R = 2;
    const int COL_RO = 3;
    const int COL_PPM = 4;

    public RtoTChannelClass()
    {
      // Rows are added before member numbers are assigned by index, so both counts must reach the
      // highest index used below, which is 15 for the curve and 7 for R/Ro.
      Table = new List<RotTCurveClass>();
      R_Ro_Table = new List<R_Ro_Class>();

      for (int i = 0; i < TablePoints; ++i)
        Table.Add(new RotTCurveClass());

      for (int i = 0; i < R_Ro_Points; ++i)
        R_Ro_Table.Add(new R_Ro_Class());

      // Curve row i uses temperature member 32 + 8i, CalSp member 36 + 8i, offset member 33 + 8i
      // and RefTc member 37 + 8i; for example, row 2 gets 48, 52, 49 and 53.
      Table[0].TemperatureMemberNumber = 32; Table[1].TemperatureMemberNumber = 40; Table[2].TemperatureMemberNumber = 48; Table[3].TemperatureMemberNumber = 56; Table[4].TemperatureMemberNumber = 64; Table[5].TemperatureMemberNumber = 72; Table[6].TemperatureMemberNumber = 80; Table[7].TemperatureMemberNumber = 88;
      Table[8].TemperatureMemberNumber = 96; Table[9].TemperatureMemberNumber = 104; Table[10].TemperatureMemberNumber = 112; Table[11].TemperatureMemberNumber = 120; Table[12].TemperatureMemberNumber = 128; Table[13].TemperatureMemberNumber = 136; Table[14].TemperatureMemberNumber = 144; Table[15].TemperatureMemberNumber = 152;

      Table[0].CalSpMemberNumber = 36; Table[1].CalSpMemberNumber = 44; Table[2].CalSpMemberNumber = 52; Table[3].CalSpMemberNumber = 60; Table[4].CalSpMemberNumber = 68; Table[5].CalSpMemberNumber = 76; Table[6].CalSpMemberNumber = 84; Table[7].CalSpMemberNumber = 92;
      Table[8].CalSpMemberNumber = 100; Table[9].CalSpMemberNumber = 108; Table[10].CalSpMemberNumber = 116; Table[11].CalSpMemberNumber = 124; Table[12].CalSpMemberNumber = 132; Table[13].CalSpMemberNumber = 140; Table[14].CalSpMemberNumber = 148; Table[15].CalSpMemberNumber = 156;

      Table[0].OffsetMemberNumber = 33; Table[1].OffsetMemberNumber = 41; Table[2].OffsetMemberNumber = 49; Table[3].OffsetMemberNumber = 57; Table[4].OffsetMemberNumber = 65; Table[5].OffsetMemberNumber = 73; Table[6].OffsetMemberNumber = 81; Table[7].OffsetMemberNumber = 89;
      Table[8].OffsetMemberNumber = 97; Table[9].OffsetMemberNumber = 105; Table[10].OffsetMemberNumber = 113; Table[11].OffsetMemberNumber = 121; Table[12].OffsetMemberNumber = 129; Table[13].OffsetMemberNumber = 137; Table[14].OffsetMemberNumber = 145; Table[15].OffsetMemberNumber = 153;

      Table[0].RefTcMemberNumber = 37; Table[1].RefTcMemberNumber = 45; Table[2].RefTcMemberNumber = 53; Table[3].RefTcMemberNumber = 61; Table[4].RefTcMemberNumber = 69; Table[5].RefTcMemberNumber = 77; Table[6].RefTcMemberNumber = 85; Table[7].RefTcMemberNumber = 93;
      Table[8].RefTcMemberNumber = 101; Table[9].RefTcMemberNumber = 109; Table[10].RefTcMemberNumber = 117; Table[11].RefTcMemberNumber = 125; Table[12].RefTcMemberNumber = 133; Table[13].RefTcMemberNumber = 141; Table[14].RefTcMemberNumber = 149; Table[15].RefTcMemberNumber = 157;

      // Rows 0 to 3 take members from 16 to 27 in steps of three, and rows 4 to 7 take members
      // from 160 to 175 in steps of four; that second block ends with filament member 172, the one
      // HasExtR2T looks for.
      R_Ro_Table[0].FilamentMemberNumber = 16; R_Ro_Table[1].FilamentMemberNumber = 19; R_Ro_Table[2].FilamentMemberNumber = 22; R_Ro_Table[3].FilamentMemberNumber = 25;R_Ro_Table[4].FilamentMemberNumber = 160; R_Ro_Table[5].FilamentMemberNumber = 164; R_Ro_Table[6].FilamentMemberNumber = 168; R_Ro_Table[7].FilamentMemberNumber = 172;
      R_Ro_Table[0].R_Ro_MemberNumber = 18; R_Ro_Table[1].R_Ro_MemberNumber = 21; R_Ro_Table[2].R_Ro_MemberNumber = 24; R_Ro_Table[3].R_Ro_MemberNumber = 27; R_Ro_Table[4].R_Ro_MemberNumber = 162; R_Ro_Table[5].R_Ro_MemberNumber = 166; R_Ro_Table[6].R_Ro_MemberNumber = 170; R_Ro_Table[7].R_Ro_MemberNumber = 174;
      // Every row shares Ro member 17, which is also row 0's R member; WriteR_RoGrid writes 17
      // directly for a pending Ro edit on any row.
      R_Ro_Table[0].Ro_MemberNumber = 17; R_Ro_Table[1].Ro_MemberNumber = 17; R_Ro_Table[2].Ro_MemberNumber = 17; R_Ro_Table[3].Ro_MemberNumber = 17; R_Ro_Table[4].Ro_MemberNumber = 17; R_Ro_Table[5].Ro_MemberNumber = 17; R_Ro_Table[6].Ro_MemberNumber = 17; R_Ro_Table[7].Ro_MemberNumber = 17;
      R_Ro_Table[0].R_MemberNumber = 17; R_Ro_Table[1].R_MemberNumber = 20; R_Ro_Table[2].R_MemberNumber = 23; R_Ro_Table[3].R_MemberNumber = 26;R_Ro_Table[4].R_MemberNumber = 161; R_Ro_Table[5].R_MemberNumber = 165; R_Ro_Table[6].R_MemberNumber = 169; R_Ro_Table[7].R_MemberNumber = 173;
      // Row 0 is given no PPM member number; the PPM chart pairs row 0's filament temperature with
      // row 1's PPM for its first point.
      R_Ro_Table[1].PPM_MemberNumber = 28; R_Ro_Table[2].PPM_MemberNumber = 29; R_Ro_Table[3].PPM_MemberNumber = 30;R_Ro_Table[4].PPM_MemberNumber = 163; R_Ro_Table[5].PPM_MemberNumber = 167; R_Ro_Table[6].PPM_MemberNumber = 171; R_Ro_Table[7].PPM_MemberNumber = 175;
      MeasuredResistanceBuffer = new List<float>();
      MeasuredTcBuffer   = new List<float>();
      MeasuredTwoWireBuffer   = new List<float>();
    }

    public void Setup()
    {
      // Without a curve grid nothing is wired; with one, RtoRoGrid must also be set, because its
      // handler is attached unconditionally at the end.
      if (Grid == null)
        return;
      // Handlers are attached by item index, so the blank third item keeps the wattage entry at
      // index 3; reordering the Add calls means renumbering the Items lookups.
      Grid.ContextMenuStrip = new ContextMenuStrip();
      Grid.ContextMenuStrip.Items.Add(@"Null Filament To Pedestal TC > Load");
      Grid.ContextMenuStrip.Items[0].Click += NullToPedTc;
      Grid.ContextMenuStrip.Items.Add(@"Null Filament To Wafer TC > Load");
      Grid.ContextMenuStrip.Items[1].Click += NullToWaferTc;
      Grid.ContextMenuStrip.Items.Add(@"");
      Grid.ContextMenuStrip.Items.Add(@"Null Filament To Pedestal TC > Wattage > Load");
      Grid.ContextMenuStrip.Items[3].Click += NullToPedTcViaWattage;

      // Curve edits reach Table only through this handler, which ignores value changes made
      // outside edit mode.
      Grid.CellValueChanged += new DataGridViewCellEventHandler(MyGrid_CellValueChanged);
      Grid.ContextMenuStrip = Grid.ContextMenuStrip;
      // Tags a cell Edited as soon as editing starts, before any value has changed.
      Grid.CellBeginEdit += new DataGridViewCellCancelEventHandler(MyRtoTGrid_CellBeginInnerEdit);

     RtoRoGrid.CellValueChanged += new DataGridViewCellEventHandler(RtoRoGrid_CellValueChanged);
    }

    public void SetupLiveChart()
    {
      if (null == LiveChart)
        return;

      // Clears earlier series, so calling this again replaces the series instead of duplicating
      // them.
      LiveChart.Series.Clear();
      ResistanceSeries = new Series("Resistance");
      ResistanceSeries.ChartType = SeriesChartType.FastLine;

      HeaterTempSeries = new Series("Heater Filament Temp");
      HeaterTempSeries.ChartType = SeriesChartType.FastLine;

      LoadTempSeries = new Series("Load/Wafer Temp");
      LoadTempSeries.ChartType = SeriesChartType.FastLine;

      TcTempSeries = new Series("TC Sensor");
      TcTempSeries.ChartType = SeriesChartType.FastLine;

      // Series are added in the order TC, heater, load; RefreshLiveChart refers to them by field,
      // not by index.
      LiveChart.Series.Add(TcTempSeries);
      LiveChart.Series.Add(HeaterTempSeries);
      LiveChart.Series.Add(LoadTempSeries);
    }

    /// <summary>
    /// Appends one sample per call from three channel parameters, labelled with the time of day,
    /// and rescales the Y axis to cover every point kept; any exception, such as a missing heater
    /// or load parameter, is swallowed and the chart keeps its last state.
    /// </summary>
    public void RefreshLiveChart()
    {
      try
      {

        // A series drops its oldest point only when it already holds more than 3000, so it settles
        // at 3001: at 3001 points one is removed and one is added.
        const int maxPointLength = 3000;
        var now = DateTime.Now;

        if (null == TcTempSeries)
          return;

        // Only the TC parameter is checked here; if the other two lookups find nothing, the
        // failure lands in the catch.
        if (null == DeviceRef.FindParamViaCMI(129, 39, Instance)) // if we don't have the TCs, then we don't have 'em
          return;

        if (TcTempSeries.Points.Count > maxPointLength)
        {
          TcTempSeries.Points.RemoveAt(0);
        }

        if (HeaterTempSeries.Points.Count > maxPointLength)
        {
          HeaterTempSeries.Points.RemoveAt(0);
        }

        if (LoadTempSeries.Points.Count > maxPointLength)
        {
          LoadTempSeries.Points.RemoveAt(0);
        }

        // String X values make the chart plot points in sequence and use the text as axis labels,
        // rather than placing them by elapsed time.
        TcTempSeries.Points.AddXY(now.TimeOfDay.ToString(@"hh\:mm\:ss"), DeviceRef.FindParamViaCMI(129, 39, Instance).Value.Float);
        HeaterTempSeries.Points.AddXY(now.TimeOfDay.ToString(@"hh\:mm\:ss"), DeviceRef.FindParamViaCMI(133, 54, Instance).Value.Float);
        LoadTempSeries.Points.AddXY(now.TimeOfDay.ToString(@"hh\:mm\:ss"), DeviceRef.FindParamViaCMI(129, 42, Instance).Value.Float);

        // FindMaxByValue and FindMinByValue scan every kept point of each series, so each refresh
        // scans the whole window of up to 3001 points.
        double MaxTc = TcTempSeries.Points.FindMaxByValue("Y1").YValues[0];
        double MaxHt = HeaterTempSeries.Points.FindMaxByValue("Y1").YValues[0];
        double MaxLa = LoadTempSeries.Points.FindMaxByValue("Y1").YValues[0];

        // The Y range spans all three series with a margin of 2, rounded: a highest value of 451.3
        // and a lowest of 20.7 give an axis from 19 to 453.
        double MaxTotal = Math.Max(MaxTc, MaxHt);
        MaxTotal = Math.Max(MaxTotal, MaxLa);
        MaxTotal = Math.Round(MaxTotal + 2);

        double MinTc = TcTempSeries.Points.FindMinByValue("Y1").YValues[0];
        double MinHt = HeaterTempSeries.Points.FindMinByValue("Y1").YValues[0];
        double MinLa = LoadTempSeries.Points.FindMinByValue("Y1").YValues[0];

        double MinTotal = Math.Min(MinTc, MinHt);
        MinTotal = Math.Min(MinTotal, MinLa);
        MinTotal = Math.Round(MinTotal - 2);

        LiveChart.ChartAreas[0].AxisY.Maximum = MaxTotal;
        LiveChart.ChartAreas[0].AxisY.Minimum = MinTotal;
      }
      catch
      {
      }
    }


    /// <summary>
    /// Empties the three plotted series, so the next RefreshLiveChart starts a fresh window and a
    /// fresh Y range.
    /// </summary>
    public void LiveChartReset()
    {
      TcTempSeries.Points.Clear();
      HeaterTempSeries.Points.Clear();
      LoadTempSeries.Points.Clear();
    }
    /// <summary>
    /// Redraws this channel's resistance-versus-filament-temperature curve from R_Ro_Table and
    /// sizes both axes to fit the points of every series in the chart; any error is swallowed.
    /// </summary>
    public void RefreshRvsTChart()
    {
      try
      {
        RvsTChart.ChartAreas[0].AxisX.Title = "Resistance";
        RvsTChart.ChartAreas[0].AxisY.Title = "Temperature";

        Series ser;

        //Setup our series the first time through, earlier than that
        //and we'll be to early for the series titling on the graph
        if (RvsTChart.Series.Count < 1)
        {
          ser = new Series();

          ser.ChartType = SeriesChartType.Line;
          ser.MarkerStyle = MarkerStyle.Diamond;
          ser.MarkerColor = Color.White;
          ser.LegendText = "Heater 1 Curve ";
          ser.ToolTip = ser.LegendText;
          RvsTChart.Series.Add(ser);
        }

        // Series are created in index order and only when missing, so two always exist and a third
        // exists only when FeatureSet.Zones is 3; an Instance whose series is absent throws below
        // and ends in the catch.
        if (RvsTChart.Series.Count < 2)
        {
          ser = new Series();

          ser.ChartType = SeriesChartType.Line;
          ser.MarkerStyle = MarkerStyle.Diamond;
          ser.MarkerColor = Color.White;
          ser.LegendText = "Heater 2 Curve ";
          ser.ToolTip = ser.LegendText;
          RvsTChart.Series.Add(ser);
        }

        if (FeatureSet.Zones == 3)
        {
          if (RvsTChart.Series.Count < 3)
          {
            ser = new Series();

            ser.ChartType = SeriesChartType.Line;
            ser.MarkerStyle = MarkerStyle.Diamond;
            ser.MarkerColor = Color.White;
            ser.LegendText = "Heater 3 Curve ";
            ser.ToolTip = ser.LegendText;
            RvsTChart.Series.Add(ser);
          }
        }

        // Only this channel's series is cleared and refilled; the other series keep the points
        // their own channel objects last drew.
        var series = Instance - 1;
        RvsTChart.Series[series].Points.Clear();

        int UseCnt;
        // Four points are drawn normally, and all eight when the device has the extended members.
        if (HasExtR2T())
          UseCnt = R_Ro_Points;
        else
          UseCnt = 4;
        
        for (var i = 0; i < UseCnt; ++i)
        {
          RvsTChart.Series[series].Points.AddXY(R_Ro_Table[i].R, R_Ro_Table[i].Filament);
          // Tooltips index Points[i] directly, which matches the new point because the series was
          // just cleared.
          RvsTChart.Series[series].Points[i].ToolTip = $@"(R{i}, T{i}) = ({R_Ro_Table[i].R:F4}, {R_Ro_Table[i].Filament:F2})";
        }

        double maxX = 0, maxY = 0;
        double minX = 10000, minY = 10000;

        RvsTChart.ChartAreas[0].AxisX.Interval = 1;
        RvsTChart.ChartAreas[0].AxisY.Interval = 100;

        // Axis limits are reassigned after each series, so the values left in place come from the
        // running extremes over all series.
        foreach (var ser1 in RvsTChart.Series)
        {
          foreach (var point in ser1.Points)
          {
            if (point.XValue > maxX)
              maxX = point.XValue;

            if (point.YValues[0] > maxY)
              maxY = point.YValues[0];

            if (point.XValue < minX)
              minX = point.XValue;

            if (point.YValues[0] < minY)
              minY = point.YValues[0];
          }

          // The margins are 1 in X and 10 in Y, rounded: points spanning R 9.6 to 14.2 and T 25 to
          // 400 give X from 9 to 15 and Y from 15 to 410.
          RvsTChart.ChartAreas[0].AxisX.Maximum = Math.Round(maxX + 1);
          RvsTChart.ChartAreas[0].AxisY.Maximum = Math.Round(maxY + 10);

          RvsTChart.ChartAreas[0].AxisX.Minimum = Math.Round(minX - 1);
          RvsTChart.ChartAreas[0].AxisY.Minimum = Math.Round(minY - 10);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Plots TCR PPM against filament temperature for this channel, with the same series handling
    /// as the R versus T chart; it returns early when no PPM chart is assigned.
    /// </summary>
    public void RefreshPPMvsTChart()
    {
      try
      {
	      if (null == PPMvsTChart)
		      return;

        PPMvsTChart.ChartAreas[0].AxisX.Title = "Filament Temperature";
        PPMvsTChart.ChartAreas[0].AxisY.Title = "TCR PPM";

        Series ser;

        //Setup our series the first time through, earlier than that
        //and we'll be to early for the series titling on the graph
        if (PPMvsTChart.Series.Count < 1)
        {
          ser = new Series();

          ser.ChartType = SeriesChartType.Line;
          ser.MarkerStyle = MarkerStyle.Diamond;
          ser.MarkerColor = Color.White;
          ser.LegendText = "Heater 1 Curve ";
          ser.ToolTip = ser.LegendText;
          PPMvsTChart.Series.Add(ser);
        }

        if (PPMvsTChart.Series.Count < 2)
        {
          ser = new Series();

          ser.ChartType = SeriesChartType.Line;
          ser.MarkerStyle = MarkerStyle.Diamond;
          ser.MarkerColor = Color.White;
          ser.LegendText = "Heater 2 Curve ";
          ser.ToolTip = ser.LegendText;
          PPMvsTChart.Series.Add(ser);
        }

        if (FeatureSet.Zones == 3)
        {
          if (PPMvsTChart.Series.Count < 3)
          {
            ser = new Series();

            ser.ChartType = SeriesChartType.Line;
            ser.MarkerStyle = MarkerStyle.Diamond;
            ser.MarkerColor = Color.White;
            ser.LegendText = "Heater 3 Curve ";
            ser.ToolTip = ser.LegendText;
            PPMvsTChart.Series.Add(ser);
          }
        }

        var series = Instance - 1;
        PPMvsTChart.Series[series].Points.Clear();
        // Row 0 has no PPM member, so the first point pairs row 0's filament temperature with row
        // 1's PPM, and its tooltip uses the letter o instead of an index.
        PPMvsTChart.Series[series].Points.AddXY(R_Ro_Table[0].Filament, R_Ro_Table[1].PPM);
        PPMvsTChart.Series[series].Points[0].ToolTip = $@"(T{"o"}, PPM{"o"}) = ({R_Ro_Table[0].Filament:F2}, {R_Ro_Table[1].PPM:F0})";

        int UseCnt;
        if (HasExtR2T())
          UseCnt = R_Ro_Points;
        else
          UseCnt = 4;
  
        // Starting at 1 keeps each point's index equal to its row index, so Points[i] gets row i's
        // tooltip; row 1's PPM therefore appears at both T0 and T1.
        for (var i = 1; i < UseCnt; ++i)
        {
          PPMvsTChart.Series[series].Points.AddXY(R_Ro_Table[i].Filament, R_Ro_Table[i].PPM);
          PPMvsTChart.Series[series].Points[i].ToolTip = $@"(T{i}, PPM{i}) = ({R_Ro_Table[i].Filament:F2}, {R_Ro_Table[i].PPM:F0})";
        }

        double maxX = 0, maxY = 0;
        double minX = 10000, minY = 10000;

        foreach (var ser1 in PPMvsTChart.Series)
        {
          foreach (var point in ser1.Points)
          {
            if (point.XValue > maxX)
              maxX = point.XValue;

            if (point.YValues[0] > maxY)
              maxY = point.YValues[0];

            if (point.XValue < minX)
              minX = point.XValue;

            if (point.YValues[0] < minY)
              minY = point.YValues[0];
          }

          // Points spanning 25 to 400 and PPM 3500 to 3900 give X from 15 to 410 and Y from 3400
          // to 4000.
          PPMvsTChart.ChartAreas[0].AxisX.Maximum = Math.Round(maxX + 10);
          PPMvsTChart.ChartAreas[0].AxisY.Maximum = Math.Round(maxY + 100);

          PPMvsTChart.ChartAreas[0].AxisX.Minimum = Math.Round(minX - 10);
          PPMvsTChart.ChartAreas[0].AxisY.Minimum = Math.Round(minY - 100);
        }
      }
      catch
      {
      }
    }
    
    /// <summary>
    /// Plots each curve row's Offset against its Filament temperature over a zero reference line;
    /// the reference line and X range use rows 0 and 15 as their ends, so they match the data only
    /// when filament temperature rises with row index.
    /// </summary>
    public void RefreshOffsetCurveChart()
    {
      try
      {
        OffsetChart.ChartAreas[0].AxisY.Title = "Offset";
        OffsetChart.ChartAreas[0].AxisX.Title = "Temperature";

        Series ser;

        //Setup our series the first time through, earlier than that
        //and we'll be to early for the series titling on the graph
        if (OffsetChart.Series.Count < 1)
        {
          ser = new Series();

          ser.ChartType = SeriesChartType.Line;
          ser.BorderColor = Color.DarkRed;
          ser.BorderWidth = 2;

          ser.LegendText = "Heater Temp ";
          OffsetChart.Series.Add(ser);
        }

        if (OffsetChart.Series.Count < 2)
        {
          ser = new Series();

          ser.ChartType = SeriesChartType.Line;
          ser.BorderColor = Color.Blue;
          ser.BorderWidth = 2;
          ser.MarkerStyle = MarkerStyle.Diamond;
          ser.MarkerColor = Color.White;
          ser.LegendText = "Offset to Load ";
          OffsetChart.Series.Add(ser);
        }

        //Feed our none offset series
        double minValue = Table[0].Filament;
        double maxValue = Table[15].Filament;

        // Series 0 is a flat line at offset 0 between the first and last filament temperatures.
        OffsetChart.Series[0].Points.Clear();
        OffsetChart.Series[0].Points.AddXY(minValue, 0);
        OffsetChart.Series[0].Points.AddXY(maxValue, 0);

        var minOffset = Table.Min(x => x.Offset);
        var maxOffset = Table.Max(x => x.Offset);  

        var minVal = Math.Round(minOffset * .9f - 0.5f);
        var maxVal = Math.Round(maxOffset * 1.1f, MidpointRounding.AwayFromZero);

        // X gets 50 units of margin on each side, with gridlines every 50; filaments from 100 to
        // 600 give an axis from 50 to 650.
        OffsetChart.ChartAreas[0].AxisX.Minimum = Math.Round(minValue - 50);
        OffsetChart.ChartAreas[0].AxisX.Maximum = Math.Round(maxValue + 50);
       
        OffsetChart.ChartAreas[0].AxisX.Interval = 50;

        //Feed our series
        OffsetChart.Series[1].Points.Clear();
        // All sixteen rows are plotted, with no check for extended members.
        for (var i = 0; i < TablePoints; ++i)
        {
          OffsetChart.Series[1].Points.AddXY(Table[i].Filament, Table[i].Offset);
        }

        // Y limits round the extreme offsets away from zero and add a margin of 2: offsets from
        // -3.5 to 7.5 give -6 to 10.
        OffsetChart.ChartAreas[0].AxisY.Minimum = Math.Round(Table.Min(x => x.Offset), MidpointRounding.AwayFromZero) - 2;
        OffsetChart.ChartAreas[0].AxisY.Maximum = Math.Round(Table.Max(x => x.Offset), MidpointRounding.AwayFromZero) + 2;
        OffsetChart.ChartAreas[0].AxisY.Interval = 5;

      }
      catch
      {
      }
    }

    /// <summary>
    /// Context-menu action for the selected curve row. It reads the live heater filament
    /// temperature and the value the metrics grid shows as Pedestal TC, then writes the filament
    /// value, the TC value and TC minus filament into columns 2, 3 and 4.
    /// </summary>
    void NullToPedTc(object sender, EventArgs e)
    {
      // The first selected cell only picks the row; with no selection, SelectedCells[0] throws.
      DataGridViewCell selectedCell = Grid.SelectedCells[0];
      int rowId = selectedCell.RowIndex;
      DataGridViewRow row = Grid.Rows[selectedCell.RowIndex];
      var HtTemp = DeviceRef.FindParamViaCMI(133, 54, Instance).Value.Float;
      var LoadTemp = DeviceRef.FindParamViaCMI(129, 39, Instance).Value.Float;
      var CalSp = LoadTemp - HtTemp;

      row.Cells[2].Value = HtTemp;
      row.Cells[COL_R_RO].Tag = "Edited";
      row.Cells[3].Value = LoadTemp;
      row.Cells[4].Value = CalSp;
      // These writes happen outside edit mode, so MyGrid_CellValueChanged ignores them and
      // ChangeTableValue is called directly; it stores the three cells as Filament, Tc and Offset,
      // so a filament of 410 and a TC of 400 give an Offset of -10.
      ChangeTableValue(row.Cells[2]);
      ChangeTableValue(row.Cells[3]);
      ChangeTableValue(row.Cells[4]);
    }
    /// <summary>
    /// Variant of NullToPedTc that subtracts the static offset, divides by the heater's R/Ro
    /// reading, and puts the result in column 5, which ChangeTableValue stores as WattageGain.
    /// </summary>
    void NullToPedTcViaWattage(object sender, EventArgs e)
    {
      DataGridViewCell selectedCell = Grid.SelectedCells[0];
      int rowId = selectedCell.RowIndex;
      DataGridViewRow row = Grid.Rows[selectedCell.RowIndex];
      var HtTemp = DeviceRef.FindParamViaCMI(133, 54, Instance).Value.Float; 
      var Ht_R_Ro = DeviceRef.FindParamViaCMI(133, 53, Instance).Value.Float;
      var LoadTemp = DeviceRef.FindParamViaCMI(129, 39, Instance).Value.Float;
      var StaticOffset = DeviceRef.FindParamViaCMI(130, 7, Instance).Value.Float;

      // A TC of 400, a filament of 410, a static offset of 2 and an R/Ro of 2.0 give (400 - 410 -
      // 2) / 2.0 = -6; an R/Ro of 0 yields an infinite or NaN float rather than an exception.
      var newCal = LoadTemp - HtTemp - StaticOffset;
      var newOffset = newCal/Ht_R_Ro;

      row.Cells[2].Value = HtTemp;
      row.Cells[COL_R_RO].Tag = "Edited";
      row.Cells[3].Value = LoadTemp;
      row.Cells[5].Value = newOffset;
      ChangeTableValue(row.Cells[2]);
      ChangeTableValue(row.Cells[3]);
      ChangeTableValue(row.Cells[5]);
    }
    /// <summary>
    /// Same as NullToPedTc, but the reference comes from the value the metrics grid shows as Wafer
    /// TC.
    /// </summary>
    void NullToWaferTc(object sender, EventArgs e)
    {
      DataGridViewCell selectedCell = Grid.SelectedCells[0];
      int rowId = selectedCell.RowIndex;
      DataGridViewRow row = Grid.Rows[selectedCell.RowIndex];
      var HtTemp = DeviceRef.FindParamViaCMI(133, 54, Instance).Value.Float;
      var LoadTemp = DeviceRef.FindParamViaCMI(129, 67, Instance).Value.Float;
      var CalSp = LoadTemp - HtTemp;

      row.Cells[2].Value = HtTemp;
      row.Cells[COL_R_RO].Tag = "Edited";
      row.Cells[3].Value = LoadTemp;
      row.Cells[4].Value = CalSp;
      ChangeTableValue(row.Cells[2]);
      ChangeTableValue(row.Cells[3]);
      ChangeTableValue(row.Cells[4]);
    }

    /// <summary>
    /// Replaces the selected cell's value with the row's Offset shifted by the gap between its
    /// stored filament temperature and the live Pedestal TC reading; ChangeTableValue then stores
    /// it according to the column of the selected cell.
    /// </summary>
    void NullToReference(object sender, EventArgs e)
    {
      DataGridViewCell cell = Grid.SelectedCells[0];
      int TableIndex = cell.RowIndex;
      float TcValue = DeviceRef.FindParamViaCMI(129, 39, Instance).Value.Float;
      cell.Value = DoNullToReference(TableIndex, Table[TableIndex].Offset, TcValue);
      ChangeTableValue(cell);
    }

    /// <summary>
    /// Returns Offset + (Filament - TC): a row filament of 300, a TC of 295 and an offset of 1.5
    /// give 6.5.
    /// </summary>
    float DoNullToReference(int TableIndex, float Offset, float TcValue)
    {
      var Temp1 = Table[TableIndex].Filament;
      var CalcedCal = Temp1 - TcValue;
      var NewOffset = Offset + CalcedCal;
      return NewOffset;
    }

    /// <summary>
    /// Reads the control-to temperature and the heater resistance, and writes only the resistance
    /// reading into column 1 of the selected row, which ChangeTableValue stores as CalSp.
    /// </summary>
    void NullToControl(object sender, EventArgs e)
    {
      DataGridViewCell cell = Grid.SelectedCells[0];
      int TableIndex = cell.RowIndex;

      float dataAcqTemp = DeviceRef.FindParamViaCMI(129, 35, Instance).Value.Float;
      float resistanceOffset = DeviceRef.FindParamViaCMI(133, 52, Instance).Value.Float;

      var Temp1 = Table[TableIndex].Filament;
      var CalcedCal = Temp1 - dataAcqTemp;
      var Gain = CalcedCal;
      var NewOffset = resistanceOffset;

      DataGridViewRow row = Grid.Rows[cell.RowIndex];
      row.Cells[1].Value = NewOffset;
      row.Cells[1].Tag = "Edited";
      ChangeTableValue(row.Cells[1]);
    }


    /// <summary>
    /// Copies Offset and Filament from the first sixteen entries of NewTable, flags every row
    /// pending and redraws, so all rows show red until written; a NewTable with fewer than sixteen
    /// entries throws partway through the copy.
    /// </summary>
    public void BuildNewCurve(float R25, float DefinedPPM, float TempStep, List<RotTCurveClass> NewTable)
    {
      for (int TableStep = 0; TableStep < 16; ++TableStep)
      {
        Table[TableStep].Offset = NewTable[TableStep].Offset;
        Table[TableStep].Filament = NewTable[TableStep].Filament;
        Table[TableStep].WritePending = true;
      }
      RefreshRtoTGrid();
    }

    /// <summary>
    /// Sends each pending field of every R/Ro row to the device and clears its flag. Values are
    /// taken as text from the RtoRoGrid cells rather than from R_Ro_Table, so the grid must already
    /// hold all eight rows.
    /// </summary>
    public void WriteR_RoGrid()
    {
      for (int i = 0; i < R_Ro_Points; ++i)
      {
        if (R_Ro_Table[i].Filament_WritePending)
        {
          ChangeValue(R_Ro_Table[i].FilamentMemberNumber, RtoRoGrid.Rows[i].Cells[0].Value.ToString(), Instance);
          R_Ro_Table[i].Filament_WritePending = false;
        }
        // A Ro edit on any row goes to the shared member 17.
        if (R_Ro_Table[i].Ro_WritePending)
        {
          ChangeValue(17, RtoRoGrid.Rows[i].Cells[3].Value.ToString(), Instance);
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
        // A PPM edit also recomputes R = Ro + (T - T0) x Ro x PPM / 1e6, where T0 is row 0's
        // filament temperature, and writes R to the row's R member: Ro 10, T 100, T0 25 and PPM
        // 3900 give 10 + 75 x 10 x 3900 / 1e6 = 12.925.
        if (R_Ro_Table[i].PPM_WritePending)
        {
          ChangeValue(R_Ro_Table[i].PPM_MemberNumber, RtoRoGrid.Rows[i].Cells[4].Value.ToString(), Instance);
          R_Ro_Table[i].R = R_Ro_Table[i].Ro + ((R_Ro_Table[i].Filament - R_Ro_Table[0].Filament) * R_Ro_Table[i].Ro * R_Ro_Table[i].PPM) / 1000000.0f;
          float value = R_Ro_Table[i].Ro + ((R_Ro_Table[i].Filament - R_Ro_Table[0].Filament) * R_Ro_Table[i].Ro * R_Ro_Table[i].PPM) / 1000000.0f;
          ChangeValue(R_Ro_Table[i].R_MemberNumber, value.ToString(), Instance);
          R_Ro_Table[i].PPM_WritePending = false;
        }
      }
    }
    /// <summary>
    /// Writes one class 130 member for the given instance. The text is loaded into the parameter,
    /// the parameter is written, and then a read of the same parameter is requested. A member id of
    /// 0 is skipped; a member the device lacks makes LoadViaTextValue throw on a null reference.
    /// </summary>
    void ChangeValue(byte MemberId, string Value, byte Instance)
    {
      if (MemberId == 0)
        return;
      
      var dp = DeviceRef.FindParamViaCMI(130, MemberId, Instance);
      dp.LoadViaTextValue(Value);
      DeviceRef.WriteSingle(dp, null);
      DeviceRef.ReadSingle(dp, null);
    }

    void WriteTCRResponse(Transaction T)
    {

    }

    /// <summary>
    /// Scans column 3 of the metrics grid for entries. A number is cleared from the cell and, when
    /// column 0 names one of the two settings below, written as class 130 member 2 or 1; text that
    /// does not parse is replaced by a question mark and nothing is sent.
    /// </summary>
    public void WriteTcrMetricsGrid()
    {
      foreach (DataGridViewRow row in TcrMetricsGrid.Rows)
      {
        if(row.Cells[3].Value != null && row.Cells[3].Value.ToString() != "")
        {
          if (float.TryParse(row.Cells[3].Value.ToString(), out var temp))
          {
            // The cell is cleared before the switch, so an entry on a row with any other name is
            // dropped without a write.
            var ParamName = row.Cells[0].Value.ToString();
            row.Cells[3].Value = "";
            switch(ParamName)
            {
              case "TCR PPM":
                float value1 = temp;
                ChangeValue(2, value1.ToString(), Instance);
                break;
              case "Base Resistance (R0)":
                float value2 = temp;
                ChangeValue(1, value2.ToString(), Instance);
                break;
            }
          }
          else
          {
            row.Cells[3].Value = "?";
          }
        }
      }
    }
    /// <summary>
    /// Maps a curve-grid column to a Table field: 1 CalSp, 2 Filament, 3 Tc, 4 Offset, 5
    /// WattageGain, 6 Time. Column 0, and text that does not parse, leave the row unchanged and
    /// unflagged; a null cell value throws from ToString. A successful parse sets WritePending, so
    /// RefreshRtoTGrid paints the row red and stops overwriting it.
    /// </summary>
    void ChangeTableValue(DataGridViewCell Cell)
    {
      int Index = Cell.RowIndex;
      float temp;

      if (Cell.ColumnIndex == 1)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          Table[Index].CalSp = temp;
          Table[Index].WritePending = true;
        }
      }
      if (Cell.ColumnIndex == 2)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          Table[Index].Filament = temp;
          Table[Index].WritePending = true;
        }
      }
      if (Cell.ColumnIndex == 3)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          Table[Index].Tc = temp;
          Table[Index].WritePending = true;
        }
      }
      if (Cell.ColumnIndex == 4)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          Table[Index].Offset = temp;
          Table[Index].WritePending = true;
        }
      }
      if (Cell.ColumnIndex == 5)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          Table[Index].WattageGain = temp;
          Table[Index].WritePending = true;
        }
      }
      if (Cell.ColumnIndex == 6)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          Table[Index].Time = temp;
          Table[Index].WritePending = true;
        }
      }
    }

    /// <summary>
    /// Only edits the user is typing reach the table, not values set by code while no cell is in
    /// edit mode, so the context-menu actions call ChangeTableValue themselves.
    /// </summary>
    public void MyGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (Grid.CurrentCell != null)
      {
        if (Grid.CurrentCell.IsInEditMode)
          ChangeTableValue(Grid.CurrentCell);
      }
    }

    /// <summary>
    /// Same mapping for the R/Ro grid: 0 Filament, 1 R/Ro, 2 R, 3 Ro, 4 PPM; each field has its own
    /// pending flag, so WriteR_RoGrid sends only the changed fields.
    /// </summary>
    void ChangeR_RoTableValue(DataGridViewCell Cell)
    {
      int Index = Cell.RowIndex;
      float temp;

      if (Cell.ColumnIndex == 0)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          R_Ro_Table[Index].Filament = temp;
          R_Ro_Table[Index].Filament_WritePending = true;
        }
      }
      if (Cell.ColumnIndex == 1)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          R_Ro_Table[Index].R_Ro = temp;
          R_Ro_Table[Index].R_Ro_WritePending = true;
        }
      }
      if (Cell.ColumnIndex == 2)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          R_Ro_Table[Index].R = temp;
          R_Ro_Table[Index].R_WritePending = true;
        }
      }
      if (Cell.ColumnIndex == 3)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          R_Ro_Table[Index].Ro = temp;
          R_Ro_Table[Index].Ro_WritePending = true;
        }
      }
      if (Cell.ColumnIndex == 4)
      {
        if (float.TryParse(Cell.Value.ToString(), out temp))
        {
          R_Ro_Table[Index].PPM = temp;
          R_Ro_Table[Index].PPM_WritePending = true;
        }
      }
    }

    /// <summary>
    /// Mirrors MyGrid_CellValueChanged for the R/Ro grid.
    /// </summary>
    public void RtoRoGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (RtoRoGrid.CurrentCell != null)
      {
        if (RtoRoGrid.CurrentCell.IsInEditMode)
          ChangeR_RoTableValue(RtoRoGrid.CurrentCell);
      }
    }

    private void MyRtoTGrid_CellBeginInnerEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = "Edited";
    }

    /// <summary>
    /// Ensures sixteen rows exist, then shows each Table row's values with fixed decimals; a row
    /// with WritePending keeps the text the user typed and turns red, so a refresh cannot overwrite
    /// an unsent edit.
    /// </summary>
    public void RefreshRtoTGrid()
    {
      int i = 0;
      try
      {
      Color Black = Color.Black;
      byte LearnState = 1;
      if (Grid == null)
        return;
      // Rows are added only until sixteen exist; a grid that already has sixteen or more is left
      // as it is.
      while (Grid.Rows.Count < 16)
      {
        int NewRow = Grid.Rows.Add();
        Grid.Rows[i].Cells[1].Tag = "";
        Grid.Rows[i].Cells[2].Tag = "";
        Grid.Rows[i].Tag = LearnState;
        LearnState += 2;
      }

      Grid.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      Grid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      Grid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      Grid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      Grid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            
      // Column 0 shows the row index, and columns 1 to 6 follow the same order that
      // ChangeTableValue parses back.
      for (i = 0; i < 16; ++i)
      {
        if (Table[i].WritePending)
        {
          Grid.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
        }
        else
        {
          Grid.Rows[i].DefaultCellStyle.ForeColor = Black;
          Grid.Rows[i].Cells[0].Value = i;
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
    /// Reports whether the device's class 130 lists member 172, the filament member of R/Ro row 7;
    /// a missing device, a missing class or any lookup error gives false.
    /// </summary>
    public bool HasExtR2T()
    {
      if (null == DeviceRef)
        return false;
      try
      {
        var classInfo = DeviceRef.ClassesInfo.Find(x => x.ClassId == 130);
        return classInfo.MemberList.Contains((byte)172);
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Ensures eight rows exist, hides rows 4 to 7 when the device lacks the extended members, and
    /// fills the visible cells from R_Ro_Table. Unlike the curve grid, pending state is per cell:
    /// only a cell with its own pending flag turns red and keeps its typed text.
    /// </summary>
    public void RefreshRtoRoGrid()
    {
       int i = 0;
      Color Black = Color.Black;
      try
      {
        if (RtoRoGrid == null)
          return;

        while (RtoRoGrid.Rows.Count < R_Ro_Points)
        {
          int NewRow = RtoRoGrid.Rows.Add();
        }

        i = 0;

        while (i < R_Ro_Points)
        {
          // HasExtR2T is called again for each row from 4 on, repeating the class lookup every
          // time.
          if (i >= 4 && !HasExtR2T())
          {
            RtoRoGrid.Rows[i].Visible = false;
          } 
          else
          {
            RtoRoGrid.Rows[i].Visible = true;

            if (R_Ro_Table[i].Filament_WritePending)
            {
              RtoRoGrid.Rows[i].Cells[0].Style.ForeColor = Color.Red;
            }
            else
            {
              RtoRoGrid.Rows[i].Cells[0].Style.ForeColor = Black;
              RtoRoGrid.Rows[i].Cells[0].Value = R_Ro_Table[i].Filament.ToString("F2");
            }
            if (R_Ro_Table[i].R_Ro_WritePending)
            {
              RtoRoGrid.Rows[i].Cells[1].Style.ForeColor = Color.Red;
            }
            else
            {
              RtoRoGrid.Rows[i].Cells[1].Style.ForeColor = Black;
              RtoRoGrid.Rows[i].Cells[1].Value = R_Ro_Table[i].R_Ro.ToString("F4");
            }
            if (R_Ro_Table[i].R_WritePending)
            {
              RtoRoGrid.Rows[i].Cells[2].Style.ForeColor = Color.Red;
            }
            else
            {
              RtoRoGrid.Rows[i].Cells[2].Style.ForeColor = Black;
              RtoRoGrid.Rows[i].Cells[2].Value = R_Ro_Table[i].R.ToString("F4");
            }
            if (R_Ro_Table[i].Ro_WritePending)
            {
              RtoRoGrid.Rows[i].Cells[3].Style.ForeColor = Color.Red;
            }
            else
            {
              RtoRoGrid.Rows[i].Cells[3].Style.ForeColor = Black;
              RtoRoGrid.Rows[i].Cells[3].Value = R_Ro_Table[i].Ro.ToString("F4");
            }
            if (R_Ro_Table[i].PPM_WritePending)
            {
              RtoRoGrid.Rows[i].Cells[4].Style.ForeColor = Color.Red;
            }
            else
            { 
              RtoRoGrid.Rows[i].Cells[4].Style.ForeColor = Black;
              RtoRoGrid.Rows[i].Cells[4].Value = R_Ro_Table[i].PPM.ToString("F0");
            }
          }
          ++i;
        }

      }
      catch
      {
      }

    }
    /// <summary>
    /// Fills the first nine of ten metrics rows with live channel readings, each formatted to two
    /// decimals and tagged 255. It returns early when the grid, the device or the (129, 42)
    /// parameter is absent, and any later lookup failure ends the refresh in the catch.
    /// </summary>
    public void RefreshPpmGrid()
    {
      int i = 0;
      Color Black = Color.Black;
      try
      {
        if (TcrMetricsGrid == null)
          return;
      if (DeviceRef == null)
        return;
      if (DeviceRef.FindParamViaCMI(129, 42, Instance) == null)
        return;

      while (TcrMetricsGrid.Rows.Count < 10)
      {
        int NewRow = TcrMetricsGrid.Rows.Add();
      }

      TcrMetricsGrid.Rows[i].Cells[0].Value = "Heater Resistance";
      TcrMetricsGrid.Rows[i].Cells[2].Value = "Ohms";
      TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = Black;
      TcrMetricsGrid.Rows[i].Tag = (byte)255;
      // i++ moves to the next row after the value is written, so the order of these blocks is the
      // display order.
      TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(133, 52, Instance).Value.Float.ToString("F2");

      TcrMetricsGrid.Rows[i].Cells[0].Value = "Heater Filament Temp";
      TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
      TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = Black;
      TcrMetricsGrid.Rows[i].Tag = (byte)255;
      TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(133, 54, Instance).Value.Float.ToString("F2");

      TcrMetricsGrid.Rows[i].Cells[0].Value = "Load/Wafer Temp";
      TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
      TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = Black;
      TcrMetricsGrid.Rows[i].Tag = (byte)255;
      TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(129, 42, Instance).Value.Float.ToString("F2");

      TcrMetricsGrid.Rows[i].Cells[0].Value = "Pedestal TC";
      TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
      TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = Black;
      TcrMetricsGrid.Rows[i].Tag = (byte)255;
      TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(129, 39, Instance).Value.Float.ToString("F2");

      TcrMetricsGrid.Rows[i].Cells[0].Value = "Wafer TC";
      TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
      TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = Black;
      TcrMetricsGrid.Rows[i].Tag = (byte)255;
      TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(129, 67, Instance).Value.Float.ToString("F2");

      TcrMetricsGrid.Rows[i].Cells[0].Value = "Control To Temp";
      TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
      TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = Black;
      TcrMetricsGrid.Rows[i].Tag = (byte)255;
      TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(129, 35, Instance).Value.Float.ToString("F2");

      TcrMetricsGrid.Rows[i].Cells[0].Value = "Controlling with";
      TcrMetricsGrid.Rows[i].Cells[2].Value = "";
      TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = Black;
      TcrMetricsGrid.Rows[i].Tag = (byte)255;
      // This row shows text from ControlSensorAsString instead of a number, and i is advanced on
      // its own line.
      TcrMetricsGrid.Rows[i].Cells[1].Value = ControlSensorAsString(DeviceRef.FindParamViaCMI(129, 43, Instance).Value.Byte, DeviceRef.FindParamViaCMI(129, 34, Instance).Value.UInt16);
      ++i;

      TcrMetricsGrid.Rows[i].Cells[0].Value = "Total Offset";
      TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
      TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = Black;
      TcrMetricsGrid.Rows[i].Tag = (byte)255;
      TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(130, 8, Instance).Value.Float.ToString("F2");

      TcrMetricsGrid.Rows[i].Cells[0].Value = "Static Offset";
      TcrMetricsGrid.Rows[i].Cells[2].Value = "C";
      TcrMetricsGrid.Rows[i].DefaultCellStyle.ForeColor = Black;
      TcrMetricsGrid.Rows[i].Tag = (byte)255;
      TcrMetricsGrid.Rows[i++].Cells[1].Value = DeviceRef.FindParamViaCMI(130, 7, Instance).Value.Float.ToString("F2");

      // Rows tagged 255 get a grey, read-only column 3; untagged rows are skipped and stay
      // editable.
      foreach (DataGridViewRow row in TcrMetricsGrid.Rows)
      {
        if (row.Tag == null)
          continue;
        if ((byte)row.Tag == 255)
        {
          row.Cells[3].Style.BackColor = Color.LightGray;
          row.Cells[3].ReadOnly = true;
        }
      }
      }
      catch
      {
      }

    }
    /// <summary>
    /// Returns Auto Cal whenever SystemState is 4, whatever the sensor code; otherwise it maps the
    /// six listed sensor codes to names and any other code to three question marks.
    /// </summary>
    public String ControlSensorAsString(byte SystemState, UInt16 ControlSensor)
    {
      if (SystemState == 4)
        return "Auto Cal";
      else
      {
        switch (ControlSensor)
        {
          case 95:
            return "Pedestal TC";
          case 1458:
            return "Load<Filament";
          case 1183:
            return "Filament";
          case 1329:
            return "Wafer TC";
          case 1697:
            return "Wattage";
          case 2252:
            return "Virtual TC";
          default:
            return "???";
        }
      }
    }

    /// <summary>
    /// Sets row TableIndex's Offset to the previous row's Offset plus the rise in filament
    /// temperature between the two rows: a previous offset of 3 and filaments of 200 and 250 give
    /// 53. An index below 1, or past the end of the table, returns 0 and changes nothing.
    /// </summary>
    float DoExtrapolate(int TableIndex)
    {
      if (TableIndex < 1) return 0;
      if (TableIndex >= this.Table.Count) return 0;

      var Resistance1 = this.Table[TableIndex - 1].Offset;

      var Temp1 = this.Table[TableIndex-1].Filament;
      var Temp2 = this.Table[TableIndex].Filament;
      var RefSlope = Temp2 - Temp1;
      float winSize = (float)1;
      var refResult = RefSlope * winSize;
      var NewResistance = Resistance1 + refResult;

      // The value is also written to grid column 1 and passed to ChangeTableValue, which parses
      // column 1 as CalSp, so CalSp receives the same value and the row is flagged pending.
      var newRow = this.Grid.Rows[TableIndex];
      newRow.Cells[COL_R_RO].Value = NewResistance;
      newRow.Cells[COL_R_RO].Tag = "Edited";
      Table[TableIndex].Offset = NewResistance;
      ChangeTableValue(newRow.Cells[COL_R_RO]);
      return NewResistance;
    }

    void Extrapolate(object sender, EventArgs e)
    {
      DataGridViewCell cell = Grid.SelectedCells[0];
      int TableIndex = cell.RowIndex;
      DoExtrapolate(TableIndex);
    }

    /// <summary>
    /// Extrapolates from the selected row to the last one row at a time, so each row builds on the
    /// Offset just stored in the row before it; the R versus T chart is redrawn after every step.
    /// </summary>
    void ExtrapolateToEnd(object sender, EventArgs e)
    {
      DataGridViewCell cell = Grid.SelectedCells[0];
      int TableIndex = cell.RowIndex;
      for (var i = TableIndex; i < this.Table.Count; ++i)
      {
        DoExtrapolate(i);
        RefreshRvsTChart();
      }
    }

    /// <summary>
    /// Opens a NewCurveForm for this channel and returns without waiting for it to close.
    /// </summary>
    public void NewCurve(Byte Channel)
    {
      NewCurveForm frm = new NewCurveForm(DeviceRef, this, Channel);
      frm.Show();
    }
  }
}
