/*
 * Shows and edits a device's power-control settings for up to six heater zones, in one grid and
 * four charts. Every value comes from Device.FindParamViaCMI(class, member, instance), where
 * instance 1 to 6 matches the Inner, Outer and Zone3 to Zone6 columns. RefreshGrid lays out the
 * grid on its first call, then refills rows by position on every call. An edit turns a cell's text
 * red, and that colour is the only pending-write marker: refreshes leave red cells alone, and
 * WriteGrid sends each red cell whose Tag holds a MemberDataClass and then polls. Setup must run
 * before the chart refresh methods, which return early while their series are still null.
 */
using Talvevan.Services;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

#region>>> PowerDeliveryClass <<<

namespace Talvevan.IxvaTix
{
    public class PowerDeliveryClass
    {
        /// <summary>
        /// Stored in a row's Tag to mark a display-only row, where writable rows store their member
        /// number as a byte; 255 is outside the member numbers used below.
        /// </summary>
        private const byte READ_ONLY = 255;
        /// <summary>
        /// RefreshGrid returns at once while this is null. DoPoll reads Visible on it unless it is
        /// asked to poll now, so it must be assigned before DoPoll is used that way.
        /// </summary>
        public DataGridView Grid;
        /// <summary>
        /// Replaced with Device.TransManagerRef at the start of every RefreshGrid. WriteClassMember
        /// queues its transactions here, so it depends on a refresh having run first.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Holds every parameter this class reads or writes; no method here checks it for null
        /// before use.
        /// </summary>
        public DeviceClass Device;

        /// <summary>
        /// Setup returns early only when this chart is null. It then uses the slew, voltage and
        /// power charts without checking them, so all four must be set together.
        /// </summary>
        public Chart CurrentLimitChart;
        public Chart VoltageLimitChart;
        public Chart SlewChart;
        public Chart PowerDeliverChart;
        /// <summary>
        /// Set once the first RefreshGrid has laid out columns and rows and attached the edit
        /// handler. If it were reset, that layout would run again and the CellEndEdit handler would
        /// be attached a second time.
        /// </summary>
        public bool BeenSetup = false;

        /// <summary>
        /// Four points form a band of allowed current against reference temperature: flat at the
        /// low limit up to the low scale temperature, then rising to the high limit at the high
        /// scale temperature.
        /// </summary>
        private Series AreaSeries;
        /// <summary>
        /// Two points per zone, as the pair (actual current, maximum current), both placed at that
        /// zone's reference temperature.
        /// </summary>
        private Series CurrentLimitSeries;
        /// <summary>
        /// Four points that trace the slew limit across the temperature range.
        /// </summary>
        private Series SlewSeries;
		/// <summary>
		/// Four points at one level, the instance-1 maximum load voltage, drawn across the
		/// temperature range.
		/// </summary>
		private Series VoltageSeries;
		/// <summary>
		/// One point per zone: measured heater voltage plotted at that zone's reference
		/// temperature.
		/// </summary>
		private Series HeaterVoltageSeries;

		/// <summary>
		/// Each of these three series grows by one point per call to RefeshPowerDeliveryChart and
		/// is trimmed from its oldest end once it passes 7200 points.
		/// </summary>
		private Series RequestPowerSeries;
		private Series ConvertedPowerSeries;
		private Series DeliveredPowerSeries;

		/// <summary>
		/// Does nothing; the caller assigns Grid, Device and the charts through the public fields
		/// before calling Setup or RefreshGrid.
		/// </summary>
		public PowerDeliveryClass()
        {

        }
        /// <summary>
        /// Asks the device to read the Power_Control_Feedback class for one instance. "NOW", in any
        /// letter case, forces the read. Any other text reads only while the grid is shown, so a
        /// hidden page does not add bus traffic.
        /// </summary>
        public void DoPoll(byte Instance, string When)
        {
            if (When.ToUpper() == "NOW" || Grid.Visible)
                Device.ReadClassOptimally(classConst.Power_Control_Feedback, 0, Instance);
        }

        /// <summary>
        /// Clears and rebuilds every chart series, so calling it again drops all plotted points,
        /// including the power history. It adds no data points to the limit charts, except one for
        /// heater voltage; the refresh methods add and fill the rest.
        /// </summary>
        public void Setup()
        {
            if (CurrentLimitChart == null) return;

            // Limit area chart
            CurrentLimitChart.Series.Clear();
            CurrentLimitChart.ChartAreas[0].AxisX.Title = "Reference Temperature";
            CurrentLimitChart.ChartAreas[0].AxisY.Title = "Current";
            AreaSeries = new Series();
            AreaSeries.ChartType = SeriesChartType.Area;
            // 128 out of 255 is about 50% opacity, so the limit band stays see-through behind the
            // current markers drawn over it.
            Byte alpha = 128; // 0.5 * 255;
            AreaSeries.Color = Color.FromArgb(alpha, 193, 255, 193); // set transparency to 50% 
            AreaSeries.LegendText = "Unlimited Area";
            CurrentLimitChart.Series.Add(AreaSeries);

            CurrentLimitSeries = new Series();
            CurrentLimitSeries.ChartType = SeriesChartType.Point;
            CurrentLimitSeries.Color = Color.Blue;
            CurrentLimitSeries.LegendText = "Current Value";
            CurrentLimitChart.Series.Add(CurrentLimitSeries);


            SlewChart.Series.Clear();
            SlewChart.ChartAreas[0].AxisX.Title = "Reference Temperature";
            SlewChart.ChartAreas[0].AxisY.Title = "Slew Rate";
            SlewSeries = new Series();
            SlewSeries.ChartType = SeriesChartType.Line;
            SlewSeries.Color = Color.Purple;
            SlewSeries.LegendText = "Slew Amount";
            SlewChart.Series.Add(SlewSeries);

            VoltageLimitChart.Series.Clear();
            VoltageLimitChart.ChartAreas[0].AxisX.Title = "Reference Temperature";
            VoltageLimitChart.ChartAreas[0].AxisY.Title = "Voltage Limit";

            VoltageSeries = new Series();
            VoltageSeries.ChartType = SeriesChartType.Line;
            VoltageSeries.Color = Color.Blue;
            VoltageSeries.LegendText = "Max Voltage";
            VoltageLimitChart.Series.Add(VoltageSeries);

            HeaterVoltageSeries = new Series();
            HeaterVoltageSeries.ChartType = SeriesChartType.Point;
            HeaterVoltageSeries.Color = Color.DarkRed;
			HeaterVoltageSeries.LegendText = "Actual Voltage";
            VoltageLimitChart.Series.Add(HeaterVoltageSeries);

			// The voltage chart starts with one heater point; RefreshVoltageLimitChart adds more
			// until there is one per zone.
			HeaterVoltageSeries.Points.AddXY(0.0, 0.0);

			//Setup for Power Deliver Chart
			PowerDeliverChart.Series.Clear();

			RequestPowerSeries = new Series();
			RequestPowerSeries.ChartType = SeriesChartType.Line;
			RequestPowerSeries.Color = Color.Purple;
			RequestPowerSeries.LegendText = "Power Requested";
			PowerDeliverChart.Series.Add(RequestPowerSeries);

			ConvertedPowerSeries = new Series();
			ConvertedPowerSeries.ChartType = SeriesChartType.Line;
			ConvertedPowerSeries.Color = Color.Blue;
			ConvertedPowerSeries.LegendText = "Converted Target";
			PowerDeliverChart.Series.Add(ConvertedPowerSeries);

			DeliveredPowerSeries = new Series();
			DeliveredPowerSeries.ChartType = SeriesChartType.Line;
			DeliveredPowerSeries.Color = Color.DarkGreen;
			DeliveredPowerSeries.LegendText = "Delivered";
			PowerDeliverChart.Series.Add(DeliveredPowerSeries);
		}

		#region Power Delivery Refresh Grid
		/// <summary>
		/// Fills the grid top to bottom with a running row index. A row that is shown only when its
		/// parameter is valid moves every later row up by one, so rows are matched by their label
		/// and Tag, never by a fixed index. Values come from the parameters Device holds at the
		/// time of the call; DoPoll is what refreshes them from the device.
		/// </summary>
		public void RefreshGrid()
        {
            // Next grid row to fill; each block writes its row and then increments it.
            int RowIndex = 0;

            if (Grid == null) return;

            // Any exception, such as a null parameter value or a row index past the end, ends the
            // refresh silently. Rows not yet reached keep their values from the previous refresh.
            try
            {
                Color RowColor;

                // One-time layout on the first call: column sizing for three zones, visible zone
                // columns, no sorting, the fixed row count and the edit handler.
                if (BeenSetup == false)
                {
                    // In the three-zone layout the Item column takes the leftover width, and each
                    // zone column sizes to its content with at least 70 pixels.
                    if (FeatureSet.Zones == 3) // Added third zone for Power Deliver Only 3-Zone
                    {
                        Grid.Columns[Col.Item].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        Grid.AllowUserToResizeColumns = false;
                        Grid.AllowUserToResizeRows = false;
                        Grid.Columns[Col.Inner].MinimumWidth = 70;
                        Grid.Columns[Col.Outer].MinimumWidth = 70;
                        Grid.Columns[Col.Zone3].MinimumWidth = 70;

                        foreach (DataGridViewColumn col in Grid.Columns)
                        {
                            // The Item column is skipped here so it keeps its Fill mode from
                            // above.
                            if (col.Index != Col.Item)
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

                            col.SortMode = DataGridViewColumnSortMode.NotSortable;
                        }
                        Grid.Columns[Col.Inner].HeaderText = $"Zone 1";
                        Grid.Columns[Col.Outer].HeaderText = $"Zone 2";
                        Grid.Columns[Col.Zone3].HeaderText = $"Zone 3";
                        Grid.Columns[Col.Zone3].Visible = true; // Added third zone for Power Deliver Only 3-Zone
                    }

                    // Six zones only makes the Zone3 to Zone6 columns visible; it leaves column
                    // sizing and header text as they are.
                    if (FeatureSet.Zones == 6)
                    {
                        Grid.Columns[Col.Zone3].Visible = true;
                        Grid.Columns[Col.Zone4].Visible = true;
                        Grid.Columns[Col.Zone5].Visible = true;
                        Grid.Columns[Col.Zone6].Visible = true;
                    }

                    // Rows are addressed by position on every refresh, so no zone count may sort
                    // them.
                    foreach (DataGridViewColumn col in Grid.Columns)
                        col.SortMode = DataGridViewColumnSortMode.NotSortable;

                    // Seventeen fixed rows plus nine optional ones fill exactly 26 rows when every
                    // optional member is valid. A further row would index past the end and end the
                    // refresh in the catch.
                    while (Grid.Rows.Count < 26)
                        Grid.Rows.Add();

                    // Attached only inside this one-time block, so each finished edit marks its
                    // cell once.
                    Grid.CellEndEdit += Grid_CellEndEdit;

                    BeenSetup = true;
                }

                // Refreshed on every call so that WriteClassMember uses the manager the device
                // holds now.
                TransManagerRef = Device.TransManagerRef;

                #region row *** Mapping to Load ***
                RowColor = Color.Black;
                // Tooltip text that lists the two mapping codes; ContextMenuStrip_ItemClicked
                // writes the same numbers into the cell.
                string ValidMapValues = "1509=Linear Voltage\r\n" +
                                        "1697=Linear Power";

                // The Item cell's Tag names the value type of the row, here a wide enum shown as
                // text.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Power Mapping";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "WideEnum";

                // The zone cells keep the parameter object in their Tag so that WriteCell can
                // write an edited value back through it.
                Grid.Rows[RowIndex].Cells[Col.Inner].Tag = Device.FindParamViaCMI(classConst.Power_Control, 70, 1);

				Grid.Rows[RowIndex].Cells[Col.Outer].Tag = Device.FindParamViaCMI(classConst.Power_Control, 70, 2);

                // Only the Zone3 cell gets a parameter Tag; the Zone4 to Zone6 cells of this row
                // show a value but keep no Tag, so WriteCell skips them.
                if (FeatureSet.Zones == 3 || FeatureSet.Zones == 6)
                {
					Grid.Rows[RowIndex].Cells[Col.Zone3].Tag = Device.FindParamViaCMI(classConst.Power_Control, 70, 3);
				}

				Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                Grid.Rows[RowIndex].Tag = (byte)70; // Added so we can check what's in the memory id while sending and maybe update value to show accurate power mapping

                // A red cell holds an edit that has not been written yet, so the device value must
                // not overwrite it.
                if (Grid.Rows[RowIndex].Cells[Col.Inner].Style.ForeColor != Color.Red)
                    Grid.Rows[RowIndex].Cells[Col.Inner].Value = Device.FindParamViaCMI(classConst.Power_Control, 70, 1).Value.EnumString;

                // Instance 2 is filled only when it exists. Instance 1 is read without a validity
                // check, on the basis that every device has it.
                if (Device.FindParamViaCMI(classConst.Power_Control, 70, 2).Valid && Grid.Rows[RowIndex].Cells[Col.Outer].Style.ForeColor != Color.Red)
                    Grid.Rows[RowIndex].Cells[Col.Outer].Value = Device.FindParamViaCMI(classConst.Power_Control, 70, 2).Value.EnumString;

                if (FeatureSet.Zones == 3 && Grid.Rows[RowIndex].Cells[Col.Zone3].Style.ForeColor != Color.Red)
                    Grid.Rows[RowIndex].Cells[Col.Zone3].Value = Device.FindParamViaCMI(classConst.Power_Control, 70, 3).Value.EnumString;

                // In six-zone mode, Zone3 keeps the red-cell check but Zone4 to Zone6 are always
                // overwritten.
                if (FeatureSet.Zones == 6)
                {
                    if (Grid.Rows[RowIndex].Cells[Col.Zone3].Style.ForeColor != Color.Red)
                        Grid.Rows[RowIndex].Cells[Col.Zone3].Value = Device.FindParamViaCMI(classConst.Power_Control, 70, 3).Value.EnumString;
                    Grid.Rows[RowIndex].Cells[Col.Zone4].Value = Device.FindParamViaCMI(classConst.Power_Control, 70, 4).Value.EnumString;
                    Grid.Rows[RowIndex].Cells[Col.Zone5].Value = Device.FindParamViaCMI(classConst.Power_Control, 70, 5).Value.EnumString;
                    Grid.Rows[RowIndex].Cells[Col.Zone6].Value = Device.FindParamViaCMI(classConst.Power_Control, 70, 6).Value.EnumString;
                }

                // Sets tooltips on grid cells 1 to 5 by raw index, not through the Col constants
                // used elsewhere.
                Grid.Rows[RowIndex].Cells[1].ToolTipText = ValidMapValues;
                Grid.Rows[RowIndex].Cells[2].ToolTipText = ValidMapValues;
                Grid.Rows[RowIndex].Cells[3].ToolTipText = ValidMapValues;
                Grid.Rows[RowIndex].Cells[4].ToolTipText = ValidMapValues;
                Grid.Rows[RowIndex].Cells[5].ToolTipText = ValidMapValues;

                // Context menu strip to easily change map when in passcode2
                if (Grid.Rows[RowIndex].Cells[Col.Inner].ContextMenuStrip == null)
                {
                    ContextMenuStrip strip = new ContextMenuStrip();
                    strip.Items.Add("Linear Voltage");
                    strip.Items.Add("Linear Power");
                    strip.Tag = Col.Inner; // So we'll know what column to change when changed - makes it easy to not need to hard code
                    strip.ItemClicked += ContextMenuStrip_ItemClicked;
                    Grid.Rows[RowIndex].Cells[Col.Inner].ContextMenuStrip = strip;
                }

                if (Grid.Rows[RowIndex].Cells[Col.Outer].ContextMenuStrip == null)
                {
                    ContextMenuStrip strip = new ContextMenuStrip();
                    strip.Items.Add("Linear Voltage");
                    strip.Items.Add("Linear Power");
                    strip.Tag = Col.Outer; // So we'll know what column to change when changed - makes it easy to not need to hard code
                    strip.ItemClicked += ContextMenuStrip_ItemClicked;
                    Grid.Rows[RowIndex].Cells[Col.Outer].ContextMenuStrip = strip;
                }

                // The Zone3 menu is attached whatever the zone count, including when that column
                // is hidden.
                if (Grid.Rows[RowIndex].Cells[Col.Zone3].ContextMenuStrip == null)
                {
                    ContextMenuStrip strip = new ContextMenuStrip();
                    strip.Items.Add("Linear Voltage");
                    strip.Items.Add("Linear Power");
                    strip.Tag = Col.Zone3; // So we'll know what column to change when changed - makes it easy to not need to hard code
                    strip.ItemClicked += ContextMenuStrip_ItemClicked;
                    Grid.Rows[RowIndex].Cells[Col.Zone3].ContextMenuStrip = strip;
                }
                RowIndex++;
                #endregion

                #region row *** Limited ***

                // Shows the limit state of the feedback member as text; the whole row is read-only
                // and its cells carry no parameter Tag, so nothing in it is written.
                Grid.Rows[RowIndex].ReadOnly = true;
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Limited";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "WideEnum";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                Grid.Rows[RowIndex].Tag = READ_ONLY;
                Grid.Rows[RowIndex].Cells[Col.Inner].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 7, 1).Value.EnumString;
                if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 7, 2).Valid)
                    Grid.Rows[RowIndex].Cells[Col.Outer].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 7, 2).Value.EnumString;
                if (FeatureSet.Zones == 3)
                    Grid.Rows[RowIndex].Cells[Col.Zone3].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 7, 3).Value.EnumString;
                if (FeatureSet.Zones == 6)
                {
                    Grid.Rows[RowIndex].Cells[Col.Zone3].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 7, 3).Value.EnumString;
                    Grid.Rows[RowIndex].Cells[Col.Zone4].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 7, 4).Value.EnumString;
                    Grid.Rows[RowIndex].Cells[Col.Zone5].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 7, 5).Value.EnumString;
                    Grid.Rows[RowIndex].Cells[Col.Zone6].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 7, 6).Value.EnumString;
                }
                RowIndex++;

                #endregion

                #region row *** Minimum Temps Output ***

                // Row colour groups related rows; each block sets it before styling its own row.
                RowColor = Color.Purple;
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Minimum Output Low Temp";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float"; 
                // In this mode the minimum is shown as a percentage of the maximum load voltage
                // (member 71). For example, 24 V with a 240 V maximum gives 100 * 24 / 240 =
                // "10.00". Only instances 1 and 2 are shown, and the cells get no parameter Tag.
                if (FeatureSet.ForASM)
                {
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "%";
                    float CurrentMinVolts = Device.FindParamViaCMI(classConst.Power_Control, 73, 1).Value.Float;
                    float CurrentVolts = Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float;
                    float MinPercent = 100 * CurrentMinVolts / CurrentVolts;
                    Grid.Rows[RowIndex].Cells[Col.Inner].Value = MinPercent.ToString("F2");

                    CurrentMinVolts = Device.FindParamViaCMI(classConst.Power_Control, 73, 2).Value.Float;
                    CurrentVolts = Device.FindParamViaCMI(classConst.Power_Control, 71, 2).Value.Float;
                    MinPercent = 100 * CurrentMinVolts / CurrentVolts;
                    Grid.Rows[RowIndex].Cells[Col.Outer].Value = MinPercent.ToString("F2");
                }
                else
                {
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "V";
                    // Lets UpdateDataRow fill every zone cell that has a valid value, keep each
                    // cell's parameter in its Tag and leave the cells editable.
                    UpdateDataRow(RowIndex, classConst.Power_Control, 73, "F2", "RW");
                }
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                // Repeats the member-number Tag that UpdateDataRow has just set in the
                // non-percentage mode. In the percentage mode it is the only place the row's Tag
                // gets set.
                Grid.Rows[RowIndex].Tag = (byte)73;
                RowIndex++;


                // Optional row, present only when instance 1 of member 83 exists. When it is
                // absent, every following row moves up one position.
                if (Device.FindParamViaCMI(classConst.Power_Control, 83, 1).Valid) // Output High Temp 
                {
                    Grid.Rows[RowIndex].Cells[Col.Item].Value = "Minimum Output High Temp";
                    Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                    if (FeatureSet.ForASM)
                    {
                        Grid.Rows[RowIndex].Cells[Col.Units].Value = "%";
                        float CurrentMinVolts = Device.FindParamViaCMI(classConst.Power_Control, 83, 1).Value.Float;
                        float CurrentVolts = Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float;
                        float MinPercent = 100 * CurrentMinVolts / CurrentVolts;
                        Grid.Rows[RowIndex].Cells[Col.Inner].Value = MinPercent.ToString("F2");

                        CurrentMinVolts = Device.FindParamViaCMI(classConst.Power_Control, 83, 2).Value.Float;
                        CurrentVolts = Device.FindParamViaCMI(classConst.Power_Control, 71, 2).Value.Float;
                        MinPercent = 100 * CurrentMinVolts / CurrentVolts;
                        Grid.Rows[RowIndex].Cells[Col.Outer].Value = MinPercent.ToString("F2");
                    }
                    else
                    {
                        Grid.Rows[RowIndex].Cells[Col.Units].Value = "V";
                        // Instance 2 stands as the test for the whole row: when it is invalid,
                        // UpdateDataRow is not called, so neither the Inner nor the Outer cell is
                        // filled.
                        if (Device.FindParamViaCMI(classConst.Power_Control, 83, 2).Valid)
                            UpdateDataRow(RowIndex, classConst.Power_Control, 83, "F2", "RW");
                        // Six-zone values are written directly as text, with no red-cell check and
                        // no Tag, so edits to these cells are not written back.
                        if (FeatureSet.Zones == 6)
                        {
                            Grid.Rows[RowIndex].Cells[Col.Zone3].Value = Device.FindParamViaCMI(classConst.Power_Control, 83, 3).Value.Float.ToString("F2");
                            Grid.Rows[RowIndex].Cells[Col.Zone4].Value = Device.FindParamViaCMI(classConst.Power_Control, 83, 4).Value.Float.ToString("F2");
                            Grid.Rows[RowIndex].Cells[Col.Zone5].Value = Device.FindParamViaCMI(classConst.Power_Control, 83, 5).Value.Float.ToString("F2");
                            Grid.Rows[RowIndex].Cells[Col.Zone6].Value = Device.FindParamViaCMI(classConst.Power_Control, 83, 6).Value.Float.ToString("F2");
                        }
                    }
                    Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                    Grid.Rows[RowIndex].Tag = (byte)83;
                    RowIndex++;
                }

                // Read-only display of member 84, present only when instance 1 exists.
                if (Device.FindParamViaCMI(classConst.Power_Control, 84, 1).Valid) // Read-Only for current minimum voltage setting
                {
                    Grid.Rows[RowIndex].ReadOnly = true;
                    Grid.Rows[RowIndex].Cells[Col.Item].Value = "Actual Minimum Voltage";
                    Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                    // The Inner cell's Tag gets the class id, not a parameter object, so
                    // WriteCell's type check never finds anything to write here.
                    Grid.Rows[RowIndex].Cells[Col.Inner].Tag = classConst.Power_Control;
                    if (FeatureSet.ForASM)
                    {
                        Grid.Rows[RowIndex].Cells[Col.Units].Value = "%";
                        float CurrentMinVolts = Device.FindParamViaCMI(classConst.Power_Control, 84, 1).Value.Float;
                        float CurrentVolts = Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float;
                        float MinPercent = 100 * CurrentMinVolts / CurrentVolts;
                        Grid.Rows[RowIndex].Cells[Col.Inner].Value = MinPercent.ToString("F2");

                        CurrentMinVolts = Device.FindParamViaCMI(classConst.Power_Control, 84, 2).Value.Float;
                        CurrentVolts = Device.FindParamViaCMI(classConst.Power_Control, 71, 2).Value.Float;
                        MinPercent = 100 * CurrentMinVolts / CurrentVolts;
                        Grid.Rows[RowIndex].Cells[Col.Outer].Value = MinPercent.ToString("F2");
                    }
                    else
                    {
                        Grid.Rows[RowIndex].Cells[Col.Units].Value = "V";
                        Grid.Rows[RowIndex].Cells[Col.Inner].Value = Device.FindParamViaCMI(classConst.Power_Control, 84, 1).Value.Float.ToString("F2");
                        if (Device.FindParamViaCMI(classConst.Power_Control, 84, 2).Valid)
                            Grid.Rows[RowIndex].Cells[Col.Outer].Value = Device.FindParamViaCMI(classConst.Power_Control, 84, 2).Value.Float.ToString("F2");
                        if (FeatureSet.Zones == 3)
                            Grid.Rows[RowIndex].Cells[Col.Zone3].Value = Device.FindParamViaCMI(classConst.Power_Control, 84, 3).Value.Float.ToString("F2");
                        if (FeatureSet.Zones == 6)
                        {
                            Grid.Rows[RowIndex].Cells[Col.Zone3].Value = Device.FindParamViaCMI(classConst.Power_Control, 84, 3).Value.Float.ToString("F2");
                            Grid.Rows[RowIndex].Cells[Col.Zone4].Value = Device.FindParamViaCMI(classConst.Power_Control, 84, 4).Value.Float.ToString("F2");
                            Grid.Rows[RowIndex].Cells[Col.Zone5].Value = Device.FindParamViaCMI(classConst.Power_Control, 84, 5).Value.Float.ToString("F2");
                            Grid.Rows[RowIndex].Cells[Col.Zone6].Value = Device.FindParamViaCMI(classConst.Power_Control, 84, 6).Value.Float.ToString("F2");
                        }
                    }
                    Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                    Grid.Rows[RowIndex].Tag = READ_ONLY;

                    RowIndex++;
                }

                #endregion

                #region row *** Voltage and Power ***

                RowColor = Color.Black;

                // Shows the requested power from the control model for each zone, read-only.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Model Request";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "%W";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                Grid.Rows[RowIndex].Tag = READ_ONLY;
                // Access "R" makes each valid cell read-only one by one, on top of the row-level
                // ReadOnly set just after.
                UpdateDataRow(RowIndex, classConst.Power_Control, 28, "F2", "R");
                Grid.Rows[RowIndex].ReadOnly = true;
                RowIndex++;


                // Output level for each zone. With the percentage option the raw member 16 value
                // is shown; otherwise it is scaled against the maximum load voltage.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Output Level";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                if (FeatureSet.ForASM)
                {
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "%";
                    Grid.Rows[RowIndex].Cells[Col.Inner].Value = Device.FindParamViaCMI(classConst.Power_Control, 16, 1).Value.Float.ToString("F2");
                    if (Device.FindParamViaCMI(classConst.Power_Control, 16, 2).Valid)
                        Grid.Rows[RowIndex].Cells[Col.Outer].Value = Device.FindParamViaCMI(classConst.Power_Control, 16, 2).Value.Float.ToString("F2");
                }
                else
                {
					// Needed to know if output was limited by volts or current - in both cases adjust output to show what is correctly being sent when limited.

					float CurrentOutLevel2 = 0;
					// Stays 0 when instance 2 is invalid, which sends Outer down the unscaled
					// branch below.
					float CurrentVolts2 = 0;
					Grid.Rows[RowIndex].Cells[Col.Units].Value = "%V";
					float CurrentOutLevel = Device.FindParamViaCMI(classConst.Power_Control, 16, 1).Value.Float;
					if (Device.FindParamViaCMI(classConst.Power_Control, 16, 2).Valid)
						CurrentOutLevel2 = Device.FindParamViaCMI(classConst.Power_Control, 16, 2).Value.Float;
					float CurrentVolts = Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float; 
					if (Device.FindParamViaCMI(classConst.Power_Control, 71, 2).Valid)
						CurrentVolts2 = Device.FindParamViaCMI(classConst.Power_Control, 71, 2).Value.Float;

                    // Better check for the pwr and volt % because volts could be 0 due to being limited,
                    //  causing "Inf" to be shown. If 0 then don't do math and show what pwr is.
                    //  So Volts limited would still show 0% and Current limited would show as actual % or the power going into the heating items.
                    float CurrentMaxOut;

                    // Example: an output level of 120 with a 240 V maximum shows "50.00". With a
                    // maximum of 0 the raw 120 is shown instead, which avoids dividing by zero.
                    if (CurrentVolts > 0)
                        CurrentMaxOut = 100 * CurrentOutLevel / CurrentVolts;
                    else
                        CurrentMaxOut = CurrentOutLevel; // If volts is at 0 then we want to show current power send to heaters so user has idea of what they are actually doing.
					float CurrentMaxOut2;

					if (CurrentVolts2 > 0)
						CurrentMaxOut2 = 100 * CurrentOutLevel2 / CurrentVolts2; 
					else
						CurrentMaxOut2 = CurrentOutLevel2; // If volts is at 0 then we want to show current power send to heaters so user has idea of what they are actually doing.

					Grid.Rows[RowIndex].Cells[Col.Inner].Value = CurrentMaxOut.ToString("F2");
					// Written even when instance 2 does not exist, because both of its inputs stay
					// 0 and the cell shows "0.00".
					Grid.Rows[RowIndex].Cells[Col.Outer].Value = CurrentMaxOut2.ToString("F2");

					// Only the three-zone mode fills a Zone3 value here; six-zone mode leaves
					// Zone3 to Zone6 of this row unfilled.
					if (FeatureSet.Zones == 3)
                    {
                        float CurrentOutLevel3 = Device.FindParamViaCMI(classConst.Power_Control, 16, 3).Value.Float;
                        float CurrentVolts3 = Device.FindParamViaCMI(classConst.Power_Control, 71, 3).Value.Float;
                        float CurrentMaxOut3 = CurrentOutLevel3;
                        if (CurrentVolts3 > 0)
                            CurrentMaxOut3 = 100 * CurrentOutLevel3 / CurrentVolts3;
                        Grid.Rows[RowIndex].Cells[Col.Zone3].Value = CurrentMaxOut3.ToString("F2");

                    }                   
                    
                }
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                Grid.Rows[RowIndex].Tag = READ_ONLY;  // Added so we can check for ones that can't be written.
                RowIndex++;

                
                // Measured current from feedback member 3. The chart's actual-current points use
                // the same member.
                Grid.Rows[RowIndex].ReadOnly = true;
                RowColor = Color.Green;
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Heater Current";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "A";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                Grid.Rows[RowIndex].Tag = READ_ONLY; // Added so we can check for ones that can't be written.
                // Instance 1 is used without a validity check; the other instances depend on Valid
                // or on the zone count.
                Grid.Rows[RowIndex].Cells[Col.Inner].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 1).Value.Float.ToString("F2");
                if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 2).Valid)
                    Grid.Rows[RowIndex].Cells[Col.Outer].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 2).Value.Float.ToString("F2");
                if (FeatureSet.Zones == 3)
                    Grid.Rows[RowIndex].Cells[Col.Zone3].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 3).Value.Float.ToString("F2");
                if (FeatureSet.Zones == 6)
                {
                    Grid.Rows[RowIndex].Cells[Col.Zone3].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 3).Value.Float.ToString("F2");
                    Grid.Rows[RowIndex].Cells[Col.Zone4].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 4).Value.Float.ToString("F2");
                    Grid.Rows[RowIndex].Cells[Col.Zone5].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 5).Value.Float.ToString("F2");
                    Grid.Rows[RowIndex].Cells[Col.Zone6].Value = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 6).Value.Float.ToString("F2");
                }
                RowIndex++;

                // Maximum current from feedback member 6. The chart's max points use the same
                // member.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Max Allowed Amps";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float"; 
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "A";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                Grid.Rows[RowIndex].Tag = READ_ONLY;
                // The read-only Tag set just above is replaced by member number 6 inside
                // UpdateDataRow.
                UpdateDataRow(RowIndex, classConst.Power_Control_Feedback, 6, "F1", "R");
                RowIndex++;

                // Members 9 and 10 are editable current limits at the high and low scale
                // temperatures. RefreshCurrentLimitChart uses them as the upper and lower levels
                // of the allowed band.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Amps Limit @ High Temp";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "A";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                UpdateDataRow(RowIndex, classConst.Power_Control_Feedback, 9, "F1", "RW");
                RowIndex++;

                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Amps Limit @ Low Temp";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "A";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                UpdateDataRow(RowIndex, classConst.Power_Control_Feedback, 10, "F1", "RW");
                RowIndex++;

                // Measured heater voltage comes from the Heater_Feedback class; the voltage chart
                // plots the same member 51.
                RowColor = Color.Brown;
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Heater Voltage";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "Volts";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                Grid.Rows[RowIndex].Tag = READ_ONLY; // Added so we can check for ones that can't be written.
                UpdateDataRow(RowIndex, classConst.Heater_Feedback, 51, "F1", "R");
                RowIndex++;

                // Editable expected supply voltage (member 72). Nothing else in this class uses
                // it.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Expected Line Voltage";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "Volts";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                UpdateDataRow(RowIndex, classConst.Power_Control, 72, "F1", "RW");
                RowIndex++;

                // Member 71 is also the divisor for the percentage rows above and the line level
                // on the voltage chart, so a change here moves those values after the next
                // refresh.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Max Load Voltage";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "Volts";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                UpdateDataRow(RowIndex, classConst.Power_Control, 71, "F1", "RW");
                RowIndex++;

                #endregion

                #region row *** Slew Rate ***
                RowColor = Color.Purple;

                // Editable slew rate, shown in percent of voltage per minute.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Output Slew Rate";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float"; 
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "%V/min";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                UpdateDataRow(RowIndex, classConst.Power_Control, 76, "F1", "RW");
                RowIndex++;

                // The next four rows (members 94, 95, 117 and 80) appear only when instance 1 of
                // each exists; each missing one moves the later rows up.
                if (Device.FindParamViaCMI(classConst.Power_Control, 94, 1).Valid)
                {
                    Grid.Rows[RowIndex].Cells[Col.Item].Value = "Approach Control";
                    Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "% of Rate";
                    Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                    UpdateDataRow(RowIndex, classConst.Power_Control, 94, "F1", "RW");
                    RowIndex++;
                }

                if (Device.FindParamViaCMI(classConst.Power_Control, 95, 1).Valid)
                {
                    Grid.Rows[RowIndex].Cells[Col.Item].Value = "GlideSpeedUp";
                    Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "(⁰C/Min)/Sec";
                    Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                    UpdateDataRow(RowIndex, classConst.Power_Control, 95, "F1", "RW");
                    RowIndex++;
                }

                if (Device.FindParamViaCMI(classConst.Power_Control, 117, 1).Valid)
                {
                    Grid.Rows[RowIndex].Cells[Col.Item].Value = "GlideSpeedDown";
                    Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "(⁰C/Min)/Sec";
                    Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                    UpdateDataRow(RowIndex, classConst.Power_Control, 117, "F1", "RW");
                    RowIndex++;
                }

                if (Device.FindParamViaCMI(classConst.Power_Control, 80, 1).Valid) // RestartMaxTemperature
                {
                    Grid.Rows[RowIndex].Cells[Col.Item].Value = "Restart Max Temperature";
                    Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "⁰C";
                    Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                    UpdateDataRow(RowIndex, classConst.Power_Control, 80, "F1", "RW");
                    RowIndex++;
                }

                // Fixed editable row for member 77, in degrees Celsius.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Hot Start Low Temp";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "⁰C";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                UpdateDataRow(RowIndex, classConst.Power_Control, 77, "F1", "RW");
                RowIndex++;

                #endregion

                #region row *** Temperature Reference ***

                RowColor = Color.Blue;

                // Current reference temperature for each zone. The charts use it as the X position
                // of their per-zone points.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Ref Temperature";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float"; 
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "⁰C";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                UpdateDataRow(RowIndex, classConst.Power_Control_Feedback, 2, "F1", "R");
                RowIndex++;



                // Members 11 and 12 mark the high and low ends of the temperature scale. The limit
                // charts draw their slopes between these two temperatures and pad the X axis by 10
                // degrees beyond each.
                Grid.Rows[RowIndex].Cells[Col.Item].Value = "High Scale Temperature";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "⁰C";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                UpdateDataRow(RowIndex, classConst.Power_Control_Feedback, 11, "F1", "RW");
                RowIndex++;

                Grid.Rows[RowIndex].Cells[Col.Item].Value = "Low Scale Temperature";
                Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                Grid.Rows[RowIndex].Cells[Col.Units].Value = "⁰C";
                Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                UpdateDataRow(RowIndex, classConst.Power_Control_Feedback, 12, "F1", "RW");
                RowIndex++;

                #endregion

                #region row *** Output High/Low Percent ***
                // Optional power-limit rows for members 21, 22 and 23; only the last of them is
                // read-only.
                if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 21, 1).Valid) // So we will be able to turn this row off if we do not need it
                {
                    RowColor = Color.DarkGreen;

                    Grid.Rows[RowIndex].Cells[Col.Item].Value = "Max Power @ High Temp";
                    Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "%";
                    Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                    UpdateDataRow(RowIndex, classConst.Power_Control_Feedback, 21, "F1", "RW");
                    RowIndex++;
                }

                if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 22, 1).Valid) // So we will be able to turn this row off if we do not need it
                {
                    Grid.Rows[RowIndex].Cells[Col.Item].Value = "Max Power @ Low Temp";
                    Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "%";
                    Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                    UpdateDataRow(RowIndex, classConst.Power_Control_Feedback, 22, "F1", "RW");
                    RowIndex++;
                }

                if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 23, 1).Valid) // So we will be able to turn this row off if we do not need it
                {
                    Grid.Rows[RowIndex].Cells[Col.Item].Value = "Max Power Allowed";
                    Grid.Rows[RowIndex].Cells[Col.Item].Tag = "Float";
                    Grid.Rows[RowIndex].Cells[Col.Units].Value = "%";
                    Grid.Rows[RowIndex].DefaultCellStyle.ForeColor = RowColor;
                    UpdateDataRow(RowIndex, classConst.Power_Control_Feedback, 23, "F1", "R");
                    RowIndex++;
                }
                #endregion
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills one row across the zones for the given class and member, and stores the member
        /// number in the row's Tag. Instances 1 and 2 are always tried. Instance 3 is added for
        /// three zones, and instances 3 to 6 for six or more; with four or five zones only Inner
        /// and Outer are filled. A cell whose instance is invalid keeps whatever it held before.
        /// </summary>
        private void UpdateDataRow(int RowIndex, byte ClassId, byte MemberId, string Format, string Access)
        {
            Grid.Rows[RowIndex].Tag = MemberId; // Added so we can check for ones that can't be written.
            UpdateDataCell(RowIndex, Col.Inner, ClassId, MemberId, 1, Format, Access);
            UpdateDataCell(RowIndex, Col.Outer, ClassId, MemberId, 2, Format, Access);
            if (FeatureSet.Zones == 3)
                UpdateDataCell(RowIndex, Col.Zone3, ClassId, MemberId, 3, Format, Access);
                        
            if (FeatureSet.Zones < 6)
                return;

            // Reached only when the zone count is 6 or more, so Zone3 is not filled twice in
            // three-zone mode.
            UpdateDataCell(RowIndex, Col.Zone3, ClassId, MemberId, 3, Format, Access);
            UpdateDataCell(RowIndex, Col.Zone4, ClassId, MemberId, 4, Format, Access);
            UpdateDataCell(RowIndex, Col.Zone5, ClassId, MemberId, 5, Format, Access);
            UpdateDataCell(RowIndex, Col.Zone6, ClassId, MemberId, 6, Format, Access);

        }
        /// <summary>
        /// Fills one cell from one instance. When that instance is invalid, the cell's value, Tag
        /// and read-only state stay as they were.
        /// </summary>
        private void UpdateDataCell(int RowIndex, int ColIndex, byte ClassId, byte MemberId, byte Instance, string Format, string Access)
        {
            if (Device.FindParamViaCMI(ClassId, MemberId, Instance).Valid)
            {
                // A red cell keeps its pending edit, but its Tag is still refreshed below, so a
                // later write goes through the current parameter object.
                if (Grid.Rows[RowIndex].Cells[ColIndex].Style.ForeColor != Color.Red)
                    Grid.Rows[RowIndex].Cells[ColIndex].Value = Device.FindParamViaCMI(ClassId, MemberId, Instance).Value.Float.ToString(Format);
                Grid.Rows[RowIndex].Cells[ColIndex].Tag = Device.FindParamViaCMI(ClassId, MemberId, Instance);
                // Access "R" locks the cell; "RW" never unlocks it, so a cell locked on one
                // refresh stays locked.
                if (Access == "R")
                    Grid.Rows[RowIndex].Cells[ColIndex].ReadOnly = true;
            }
        }
        // Marks an edited cell so the form knows which values to write.
        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Combo-box cells are left uncoloured, so WriteCell never sends them.
            if (Grid.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewComboBoxCell)
                return;

            // Red is the marker that WriteCell looks for, and the one the refresh code checks
            // before it overwrites a value.
            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.Red;

        }

        /// <summary>
        /// Handles the mapping menu on the first grid row. It puts the chosen mapping code into the
        /// column stored in the menu's Tag and marks that cell red, so the next WriteGrid sends the
        /// code through the cell's parameter Tag.
        /// </summary>
        private void ContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The event can only be used with the menu that raised it, because the target column
            // is stored in that menu's Tag.
            if (!(sender is ContextMenuStrip))
                return;

            // Here we look to see what column should be changed based on what tag column has
            const int RowIndex = 0;
            ContextMenuStrip stripe = (ContextMenuStrip)sender;
            // A menu whose Tag is not an int is ignored, since it cannot name a column.
            if (!(stripe.Tag is int))
                return;
            var colIndex = (int)stripe.Tag;

            // Change the column with the tag clicked; during WriteGrid we look whether this value has changed and send the right map IDs
            if (e.ClickedItem.Text == "Linear Voltage")
            {
                Grid.Rows[RowIndex].Cells[colIndex].Value = 1509; // Wrote the Value to Linear Voltage and make it RED so we know to update the right parm. 
                Grid.Rows[RowIndex].Cells[colIndex].Style.ForeColor = Color.Red; //                             Logic in WriteGrid and write out of style that appropriate ID to write.
            }
            // Item texts are "Linear Voltage" and "Linear Power". The first does not contain the
            // second, so at most one branch runs per click.
            if (e.ClickedItem.Text.Contains("Linear Power"))
            {
                Grid.Rows[RowIndex].Cells[colIndex].Value = 1697; // Wrote the Value to Linear Power and make it RED so we know to update the right parm.
                Grid.Rows[RowIndex].Cells[colIndex].Style.ForeColor = Color.Red; //                              Logic in WriteGrid and write out of style that appropriate ID to write.
            }
        }

        /// <summary>
        /// Writes one cell only when it is red and its Tag holds a MemberDataClass. The cell text
        /// is loaded into the parameter, which is sent with WriteSingle, and the cell then takes
        /// its colour from the Item cell's own style. This class never sets that style, so the cell
        /// falls back to its row colour. A red cell without such a Tag stays red and unwritten.
        /// </summary>
        private void WriteCell(DataGridViewRow Row, int CellIndex)
        {
            MemberDataClass mdc = null;

            if (Row.Cells[CellIndex].Style.ForeColor == Color.Red)
            {
                if (Row.Cells[CellIndex].Tag is MemberDataClass)
                    mdc = (MemberDataClass)Row.Cells[CellIndex].Tag;

                if (mdc != null)
                {
                    // The value goes through as text. For the mapping row it is the code, for
                    // example "1697", that the menu wrote into the cell.
                    mdc.LoadViaTextValue(Row.Cells[CellIndex].Value.ToString());
                    Device.WriteSingle(mdc, null);

                    Row.Cells[CellIndex].Style.ForeColor = Row.Cells[Col.Item].Style.ForeColor;
                }
            }
        }
        /// <summary>
        /// Goes through every grid row for the zone columns in use, then polls so the grid can show
        /// what the device now reports. With four or five zones only Inner and Outer are written.
        /// </summary>
        public void WriteGrid(DeviceClass Device)
        {
            foreach (DataGridViewRow Row in Grid.Rows)
            {
                WriteCell(Row, Col.Inner);
                WriteCell(Row, Col.Outer);
                if (FeatureSet.Zones == 3)
                    WriteCell(Row, Col.Zone3);
                if (FeatureSet.Zones == 6)
                {
                    WriteCell(Row, Col.Zone3);
                    WriteCell(Row, Col.Zone4);
                    WriteCell(Row, Col.Zone5);
                    WriteCell(Row, Col.Zone6);
                }
            }// Always poll Instance 1,2,3
            // Instances 1 and 2 are polled every time, and instance 3 only in three-zone mode;
            // six-zone mode polls no further instances.
            DoPoll(1, "NOW");
            DoPoll(2, "NOW");
            if (FeatureSet.Zones == 3)
                DoPoll(3, "NOW");
        }
        #endregion
        public void ReadEffortResponse(Transaction Trans)
        {
        }

        #region Write Effort Response
        /// <summary>
        /// Builds a WriteSingle transaction for one class member and queues it. Type decides which
        /// value field gets the number: "Float" keeps it, "Byte" truncates 12.7 to 12, "WideEnum"
        /// sends 1697f as 1697. Any other type sets no value field. Nothing is queued when the
        /// device is null.
        /// </summary>
        private void WriteClassMember(DeviceClass Device, byte ClassId, byte MemberNumber, byte Instance, float Value, string Type)
        {
            Transaction Trans = new Transaction();
            if (Device == null)
                return;

            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = ClassId;
            Trans.ReadCallback = WriteEffortLimitResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = classConst.Power_Control_Feedback;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;
            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.ByteValue = (byte)Value;
            else if (Type == "WideEnum")
                Trans.UWordValue = (ushort)Value;

            // The EtherCAT address is copied only when the device has an EtherCAT link; the Watbus
            // fields are always copied.
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        private void WriteEffortLimitResponse(Transaction Trans)
        {
        }
        #endregion

        #region Charts
        /// <summary>
        /// Draws one actual point and one max point per zone at that zone's reference temperature,
        /// over the allowed-current band. The point count is the zone count, at least 2, doubled:
        /// one zone gives 4 points, three give 6, six give 12. Points stay at (0, 0) until their
        /// instance is valid.
        /// </summary>
        public void RefreshCurrentLimitChart()
        {
            Chart inputChart = CurrentLimitChart;

            if (CurrentLimitSeries == null)
                return;

            int ChartCount = FeatureSet.Zones;
            if (ChartCount < 2)
                ChartCount = 2;
            ChartCount *= 2;

            // Add up for additional zone if it's the 3-zone Power Delivery variants
            while (CurrentLimitSeries.Points.Count < ChartCount)
                CurrentLimitSeries.Points.AddXY(0.0, 0.0);

            // The band always has exactly four points: lower pad, low scale, high scale and upper
            // pad.
            while (AreaSeries.Points.Count < 4)
                AreaSeries.Points.AddXY(0.0, 0.0);

            // Defaults used until instance 1 of member 11 is valid: a 0 to 100 degree range and a
            // 0 to 100 A band.
            float HighTemp = 100;
            float LowTemp = 0;

            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 1).Valid)
            {
                HighTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 1).Value.Float;
                LowTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 12, 1).Value.Float;
            }

            // The band and the X axis extend 10 degrees beyond the scale temperatures. For
            // example, a scale of 20 to 200 gives an axis of 10 to 210.
            double TempLowerBounds = LowTemp - 10;
            double TempUpperBounds = HighTemp + 10;
            float HighLimit = 100;
            float LowLimit = 0;

            // The limits are read only when member 11 is valid, the same test as for the
            // temperatures, so both sets of values come from the same reading.
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 1).Valid)
            {
                HighLimit = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 9, 1).Value.Float;
                LowLimit = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 10, 1).Value.Float;
            }
            
            // Points 0 and 1 are instance 1's actual and max current, both placed at instance 1's
            // reference temperature.
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 1).Valid)
            {
                // Fixed colors per point so they're easy to tell apart.
                CurrentLimitSeries.Points[0].Color = Color.Blue;
                CurrentLimitSeries.Points[0].MarkerStyle = MarkerStyle.Circle;
                CurrentLimitSeries.Points[0].MarkerSize = 8;
                CurrentLimitSeries.Points[0].XValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 1).Value.Float;
                CurrentLimitSeries.Points[0].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 1).Value.Float;
                CurrentLimitSeries.Points[0].Label = $"Inner {Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 1).Value.Float.ToString("F1")} A";

                CurrentLimitSeries.Points[1].Color = Color.Orange;
                CurrentLimitSeries.Points[1].MarkerStyle = MarkerStyle.Diamond;
                CurrentLimitSeries.Points[1].MarkerSize = 8;
                CurrentLimitSeries.Points[1].XValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 1).Value.Float;
                CurrentLimitSeries.Points[1].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 6, 1).Value.Float;
                CurrentLimitSeries.Points[1].Label = $"InnerMax {Device.FindParamViaCMI(classConst.Power_Control_Feedback, 6, 1).Value.Float.ToString("F1")} A";
            }

            // Points 2 and 3 do the same for instance 2.
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 2).Valid)
            {
                // Fixed colors per point so they're easy to tell apart.
                CurrentLimitSeries.Points[2].Color = Color.Black;
                CurrentLimitSeries.Points[2].MarkerStyle = MarkerStyle.Circle;
                CurrentLimitSeries.Points[2].MarkerSize = 8;
                CurrentLimitSeries.Points[2].XValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 2).Value.Float;
                CurrentLimitSeries.Points[2].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 2).Value.Float;
                CurrentLimitSeries.Points[2].Label = $"Outer {Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 2).Value.Float.ToString("F1")} A";

                CurrentLimitSeries.Points[3].Color = Color.Red;
                CurrentLimitSeries.Points[3].MarkerStyle = MarkerStyle.Diamond;
                CurrentLimitSeries.Points[3].MarkerSize = 8;
                CurrentLimitSeries.Points[3].XValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 2).Value.Float;
                CurrentLimitSeries.Points[3].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 6, 2).Value.Float;
                CurrentLimitSeries.Points[3].Label = $"OuterMax {Device.FindParamViaCMI(classConst.Power_Control_Feedback, 6, 2).Value.Float.ToString("F1")} A";
            }

            // For 3-Zone
            if (FeatureSet.Zones == 3)
            {
                // Three-zone mode relabels points 0 to 3 by zone number and fills points 4 and 5
                // for instance 3 without a validity check.
                CurrentLimitSeries.Points[0].Label = $"Zone 1 ({Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 1).Value.Float:F1} A)";
                CurrentLimitSeries.Points[1].Label = $"Zone 1 Max ({Device.FindParamViaCMI(classConst.Power_Control_Feedback, 6, 1).Value.Float:F1} A)";
                CurrentLimitSeries.Points[2].Label = $"Zone 2 ({Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 2).Value.Float:F1} A)";
                CurrentLimitSeries.Points[3].Label = $"Zone 2 Max ({Device.FindParamViaCMI(classConst.Power_Control_Feedback, 6, 2).Value.Float:F1} A)";

                // Fixed colors per point so they're easy to tell apart.
                CurrentLimitSeries.Points[4].Color = Color.DarkGreen;
                CurrentLimitSeries.Points[4].MarkerStyle = MarkerStyle.Circle;
                CurrentLimitSeries.Points[4].MarkerSize = 8;
                CurrentLimitSeries.Points[4].XValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 3).Value.Float;
                CurrentLimitSeries.Points[4].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 3).Value.Float;
                CurrentLimitSeries.Points[4].Label = $"Zone 3 ({Device.FindParamViaCMI(classConst.Power_Control_Feedback, 3, 3).Value.Float:F1} A)";

                // Fixed colors per point so they're easy to tell apart.
                CurrentLimitSeries.Points[5].Color = Color.LightGreen;
                CurrentLimitSeries.Points[5].MarkerStyle = MarkerStyle.Diamond;
                CurrentLimitSeries.Points[5].MarkerSize = 8;
                CurrentLimitSeries.Points[5].XValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 3).Value.Float;
                CurrentLimitSeries.Points[5].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 6, 3).Value.Float;
                CurrentLimitSeries.Points[5].Label = $"Zone 3 Max ({Device.FindParamViaCMI(classConst.Power_Control_Feedback, 6, 3).Value.Float:F1} A)";
            }

            // Band example: low scale 20, high scale 200, low limit 10 A, high limit 40 A gives
            // the points (10, 10), (20, 10), (200, 40) and (210, 40).
            AreaSeries.Points[0].XValue = TempLowerBounds;
            AreaSeries.Points[1].XValue = LowTemp;
            AreaSeries.Points[2].XValue = HighTemp;
            AreaSeries.Points[3].XValue = TempUpperBounds;
            AreaSeries.Points[0].YValues[0] = LowLimit;
            AreaSeries.Points[1].YValues[0] = LowLimit;
            AreaSeries.Points[2].YValues[0] = HighLimit;
            AreaSeries.Points[3].YValues[0] = HighLimit;

            // Keeps the X axis at least 1 wide. With the 10-degree pads this only acts when the
            // high scale is more than 19 degrees below the low scale.
            if (TempUpperBounds - TempLowerBounds < 1)
                TempUpperBounds = TempLowerBounds + 1;

            inputChart.ChartAreas[0].AxisX.Minimum = TempLowerBounds;
            inputChart.ChartAreas[0].AxisX.Maximum = TempUpperBounds;

            double LimitMin = 0;
            // The Y axis reaches 10% above the high limit, rounded: 40 A gives 44. A high limit of
            // 0 or below gives 0, which the check below raises to 1.
            double LimitMax = (float)Math.Round(HighLimit * 1.1f, MidpointRounding.AwayFromZero);

            if (LimitMax - LimitMin < 1)
                LimitMax = LimitMin + 1;

            inputChart.ChartAreas[0].AxisY.Minimum = LimitMin;
            inputChart.ChartAreas[0].AxisY.Maximum = LimitMax;
        }

        /// <summary>
        /// Plots the maximum load voltage line and one measured-voltage point per zone. The X range
        /// covers both scale temperature ranges and the current reference temperatures; the Y range
        /// covers the larger of the two maximum voltages.
        /// </summary>
        public void RefreshVoltageLimitChart()
        {
            Chart inputChart = VoltageLimitChart;

            if (VoltageSeries == null)
                return;

            int SeriesCount = FeatureSet.Zones;

            // Add up for additional zone if it's the 3-zone Power Delivery variants
            while (VoltageSeries.Points.Count < 4)
                VoltageSeries.Points.AddXY(0.0, 0.0);

            // Pads the heater points up to the zone count. Setup has already added the first one.
            while(HeaterVoltageSeries.Points.Count < SeriesCount)
                HeaterVoltageSeries.Points.AddXY(0.0, 0.0);

            // Resetting High and LowTemp so temps are shown as they become known.
            float HighTemp = 0;
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 1).Valid) // Cold and Hot Scale temp
                HighTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 1).Value.Float;
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 2).Valid)
                if (HighTemp < Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 2).Value.Float)
                    HighTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 2).Value.Float;

            // LowTemp starts from instance 1's low scale, or 0, and drops to any lower instance-2
            // scale or current reference temperature. For example, low scales 25 and 30 with
            // reference temperatures 22 and 40 give 22, so a zone colder than the scale stays on
            // the chart.
            float LowTemp = 0;
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 12, 1).Valid)
                LowTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 12, 1).Value.Float;
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 12, 2).Valid)
                if (LowTemp > Device.FindParamViaCMI(classConst.Power_Control_Feedback, 12, 2).Value.Float)
                    LowTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 12, 2).Value.Float;

            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 1).Valid) // Ref Temp, temp being seen now.
                if (LowTemp > Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 1).Value.Float)
                    LowTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 1).Value.Float;
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 2).Valid)
                if (LowTemp > Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 2).Value.Float)
                    LowTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 2).Value.Float;


            // Math.Round with no mode rounds halves to even: a bound of 2.5 becomes 2, while 12.4
            // becomes 12.
            double TempLowerBounds = Math.Round(LowTemp - 10);
            double TempUpperBounds = Math.Round(HighTemp + 10);

            // The Y range follows the larger maximum voltage of instances 1 and 2, even though the
            // line drawn below uses instance 1 only.
            float Limit = 0;
            if (Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Valid) // Aggregate Limit
                Limit = Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float;
            if (Device.FindParamViaCMI(classConst.Power_Control, 71, 2).Valid)
                if (Limit < Device.FindParamViaCMI(classConst.Power_Control, 71, 2).Value.Float)
                    Limit = Device.FindParamViaCMI(classConst.Power_Control, 71, 2).Value.Float;

            if (Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Valid)
            {
                VoltageSeries.Color = Color.Blue;
                VoltageSeries.BorderWidth = 3;

                // The label uses float's default ToString, not the "F1" format of the other
                // labels, so 240 shows as "240" and 239.5 as "239.5".
                VoltageSeries.Points[1].Label = $"Limit {Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float.ToString()} V";
                VoltageSeries.Points[0].XValue = TempLowerBounds;
                VoltageSeries.Points[1].XValue = LowTemp;
                VoltageSeries.Points[2].XValue = HighTemp;
                VoltageSeries.Points[3].XValue = TempUpperBounds;

                VoltageSeries.Points[0].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float;
                VoltageSeries.Points[1].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float;
                VoltageSeries.Points[2].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float;
                VoltageSeries.Points[3].YValues[0] = Device.FindParamViaCMI(classConst.Power_Control, 71, 1).Value.Float;
            }

            // The heater point is placed only when that zone's reference temperature is valid;
            // until then it stays at (0, 0).
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 1).Valid)
            {
                HeaterVoltageSeries.MarkerStyle = MarkerStyle.Circle;
                HeaterVoltageSeries.MarkerSize = 8;

                // Fixed colors per point so they're easy to tell apart.
                HeaterVoltageSeries.Points[0].Color = Color.Red;
                HeaterVoltageSeries.Points[0].Label = $"Inner {Device.FindParamViaCMI(classConst.Heater_Feedback, 51, 1).Value.Float.ToString("F1")} V";
                HeaterVoltageSeries.Points[0].XValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 1).Value.Float;
                HeaterVoltageSeries.Points[0].YValues[0] = Device.FindParamViaCMI(classConst.Heater_Feedback, 51, 1).Value.Float;
            }
            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 2).Valid)
            {
                HeaterVoltageSeries.Points[1].Color = Color.Purple;
                HeaterVoltageSeries.Points[1].Label = $"Outer {Device.FindParamViaCMI(classConst.Heater_Feedback, 51, 2).Value.Float.ToString("F1")} V";
                HeaterVoltageSeries.Points[1].XValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 2).Value.Float;
                HeaterVoltageSeries.Points[1].YValues[0] = Device.FindParamViaCMI(classConst.Heater_Feedback, 51, 2).Value.Float;
            }

            // Three-zone mode relabels the first two points by zone number and places the third
            // from instance 3 without a validity check.
            if (FeatureSet.Zones == 3)
            {
                HeaterVoltageSeries.Points[0].Label = $"Zone 1 ({Device.FindParamViaCMI(classConst.Heater_Feedback, 51, 1).Value.Float:F1} V)";
                HeaterVoltageSeries.Points[1].Label = $"Zone 2 ({Device.FindParamViaCMI(classConst.Heater_Feedback, 51, 2).Value.Float:F1} V)";
                HeaterVoltageSeries.Points[2].Color = Color.DarkGreen;
                HeaterVoltageSeries.Points[2].Label = $"Zone 3 ({Device.FindParamViaCMI(classConst.Heater_Feedback, 51, 3).Value.Float:F1} V)";
                HeaterVoltageSeries.Points[2].XValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 2, 3).Value.Float;
                HeaterVoltageSeries.Points[2].YValues[0] = Device.FindParamViaCMI(classConst.Heater_Feedback, 51, 3).Value.Float;
            }

            // Bounds checks
            if (TempUpperBounds - TempLowerBounds < 1)
                TempUpperBounds = TempLowerBounds + 1;

            inputChart.ChartAreas[0].AxisX.Minimum = TempLowerBounds;
            inputChart.ChartAreas[0].AxisX.Maximum = TempUpperBounds;

            double VoltMin = 0;
            // Example: a 240 V limit gives an axis from 0 to 264 V.
            double VoltMax = (float)Math.Round(Limit * 1.1f, MidpointRounding.AwayFromZero);

            if (VoltMax - VoltMin < 1)
                VoltMax = VoltMin + 1;

            inputChart.ChartAreas[0].AxisY.Minimum = VoltMin;
            inputChart.ChartAreas[0].AxisY.Maximum = VoltMax;
        }

        /// <summary>
        /// Draws the slew profile for instance 1 only: the member 16 level from the lower pad to
        /// the low scale temperature, then a slope up or down to the member 15 level at the high
        /// scale temperature and beyond. Nothing moves until member 11 is valid; before that, the
        /// four padded points stay at (0, 0).
        /// </summary>
        public void RefreshSlewChart()
        {
            Chart inputChart = SlewChart;

            if (SlewSeries == null)
                return;

            while (SlewSeries.Points.Count < 4)
                SlewSeries.Points.AddXY(0.0, 0.0);

            SlewSeries.BorderWidth = 3;

            if (Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 1).Valid == false)
                return;

            float HighTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 11, 1).Value.Float;
            float LowTemp = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 12, 1).Value.Float;
            // The same 10-degree padding as the current chart, so the two X axes line up for the
            // same scale temperatures.
            double TempLowerBounds = LowTemp - 10;
            double TempUpperBounds = HighTemp + 10;
            float Limit = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 16, 1).Value.Float;
            float CurrentValue = Device.FindParamViaCMI(classConst.Power_Control_Feedback, 15, 1).Value.Float;

            VoltageSeries.Color = Color.Purple;

            SlewSeries.Points[0].XValue = TempLowerBounds;
            SlewSeries.Points[1].XValue = LowTemp;
            SlewSeries.Points[2].XValue = HighTemp;
            SlewSeries.Points[3].XValue = TempUpperBounds;

            SlewSeries.Points[0].YValues[0] = Limit;
            SlewSeries.Points[1].YValues[0] = Limit;
            SlewSeries.Points[2].YValues[0] = CurrentValue;
            SlewSeries.Points[3].YValues[0] = CurrentValue;

            // Bounds checks
            if (TempUpperBounds - TempLowerBounds < 1)
                TempUpperBounds = TempLowerBounds + 1;

            inputChart.ChartAreas[0].AxisX.Minimum = TempLowerBounds;
            inputChart.ChartAreas[0].AxisX.Maximum = TempUpperBounds;

            double VoltMin = 0;
            // The Y axis is scaled from the high-temperature value only. For example, 5.0 gives a
            // maximum of 6, and 0 gives 1 after the check below.
            double VoltMax = (float)Math.Round(CurrentValue * 1.1f, MidpointRounding.AwayFromZero);

            if (VoltMax - VoltMin < 1)
                VoltMax = VoltMin + 1;

            inputChart.ChartAreas[0].AxisY.Minimum = VoltMin;
            inputChart.ChartAreas[0].AxisY.Maximum = VoltMax;
		}

		/// <summary>
		/// Adds one sample per call of requested, converted and delivered power, labelled with the
		/// time of day as hh:mm:ss. Each series drops its oldest point only when it holds more than
		/// 7200. From 7200 points a call adds one to reach 7201, and every later call removes one
		/// and adds one, so a series holds at most 7201.
		/// </summary>
		public void RefeshPowerDeliveryChart()
		{
			string time = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
			if (RequestPowerSeries == null)
				return;

			try
            {
				// Trimming runs before the validity check, so calls without valid data still
				// shrink an over-long series back to 7200.
				if (RequestPowerSeries.Points.Count > 7200)
					RequestPowerSeries.Points.RemoveAt(0);

				if (ConvertedPowerSeries.Points.Count > 7200)
					ConvertedPowerSeries.Points.RemoveAt(0);

				if (DeliveredPowerSeries.Points.Count > 7200)
					DeliveredPowerSeries.Points.RemoveAt(0);

				// No sample is added until member 28 of instance 1 is valid, which keeps the three
				// series the same length.
				if (Device.FindParamViaCMI(classConst.Power_Control, 28, 1).Valid == false)
					return;

				// Only instance 1 is charted, whatever the zone count.
				RequestPowerSeries.Points.AddXY(time, Device.FindParamViaCMI(classConst.Power_Control, 28, 1).Value.Float);

				ConvertedPowerSeries.Points.AddXY(time, Device.FindParamViaCMI(classConst.Power_Control_Feedback, 1, 1).Value.Float);
				
				DeliveredPowerSeries.Points.AddXY(time, Device.FindParamViaCMI(classConst.Power_Control_Feedback, 5, 1).Value.Float);
			
			}
            catch
            {
            }
		}

		/// <summary>
		/// Turns a limit-state number into short text: 0 to 2 describe current limiting, 3 to 5
		/// voltage limiting, and 6 no limit. For example, 4 gives "Slightly Over V", and any value
		/// outside 0 to 6 gives "???".
		/// </summary>
		private string StateToString(int State)
        {
            switch (State)
            {
                case 0: return "Over Current";
                case 1: return "Slightly Over I";
                case 2: return "Near I Limit";
                case 3: return "Over Voltage";
                case 4: return "Slightly Over V";
                case 5: return "Near V Limit";
                case 6: return "Unlimited";
                default: return "???";
            }
        }
        #endregion
    }
}
#endregion
