/*
 * Drives a power-delivery page with a parameter grid and four charts. They show and edit values
 * that Device.FindParamViaCMI looks up by (class, member, instance), using instance 1 for the
 * Inner column and instance 2 for the Outer column. The owner assigns Grid, Device and the charts,
 * calls Setup once to build the chart series, then calls DoPoll to request class 128 reads and the
 * Refresh methods to redraw. RefreshGrid lays out the rows, tags each one with the class and
 * member it came from, and copies TransManagerRef from Device. WriteGrid then reads the user's
 * entries from the New columns, converts them, and queues one write transaction per entry through
 * that manager.
 */
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan.IxvaTix
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Talvevan.Services;

    //-----------------------------------------------------------------------
    // Main class for this object.  Has the dialog and talks to its
    // counterpart on the device.
    //-----------------------------------------------------------------------
    public class PowerDeliveryClass
    {
        /// <summary>
        /// Row Tag value that marks a row as display-only. RefreshGrid greys such rows and makes
        /// their New cells read-only, and WriteGrid greys them again. Rows also store the literal
        /// (byte)255, which is the same value.
        /// </summary>
        private const byte READ_ONLY = 255;

        // Public Data

        public DataGridView Grid;
        /// <summary>
        /// Queue used by WriteClassMember for every write. RefreshGrid copies it from Device, so
        /// unless the owner sets it, RefreshGrid has to run before WriteGrid can queue anything.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Source of every displayed value and the target of writes. RefreshGrid and the chart
        /// refreshes read it without a null check.
        /// </summary>
        public DeviceClass Device;
        /// <summary>
        /// The four charts are assigned by the owner. Setup checks only CurrentLimitChart for null
        /// and then uses all four.
        /// </summary>
        public Chart CurrentLimitChart;
        public Chart VoltageLimitChart;
        public Chart SlewChart;
        public Chart PowerDeliverChart;

        /// <summary>
        /// These series stay null until Setup creates them. Each Refresh method checks one of them
        /// and returns early, so calling a refresh before Setup does nothing.
        /// </summary>
        Series AreaSeries;
        Series CurrentLimitSeries;
        Series SlewSeries;
        Series VoltageSeries;
        Series HeaterVoltageSeries;
        Series RequestPowerSeries;
        Series ConvertedPowerSeries;
        Series DeliveredPowerSeries;
        //-------------------------------------------------------------------
        public PowerDeliveryClass()
        {
        }

        //-------------------------------------------------------------------
        public void DoPoll(byte Instance, string When)
        {                                                   // Display stuff.  Right now it's a whole class, 
            // When is compared case-insensitively through ToUpper, so "now" or "Now" forces a read
            // even when the grid is hidden. Because the || short-circuits, Grid.Visible is only
            // read when When is not "NOW". The read always covers class 128 from member 0 for the
            // given instance.
            if (When.ToUpper() == "NOW" || Grid.Visible)    // but we could just be talking to ,say, PWR_CMD
                Device.ReadClassOptimally(128, 0, Instance);
        }
        //-------------------------------------------------------------------
        public void Setup()
        {
            // CurrentLimitChart stands for the whole chart set: if it is absent, no series are
            // created, and every Refresh method then returns at its own null check.
            if (CurrentLimitChart == null)
                return;

            // Clearing first means a second call to Setup replaces the series instead of stacking
            // duplicates; the fields are then pointed at the new objects.
            CurrentLimitChart.Series.Clear();
            CurrentLimitChart.ChartAreas[0].AxisX.Title = "Reference Temperature";
            CurrentLimitChart.ChartAreas[0].AxisY.Title = "Current";

            // The area series is drawn half transparent (alpha 128 of 255) so the current points
            // plotted over it stay visible. RefreshCurrentLimitChart shapes it from the low and
            // high scale temperatures and currents.
            AreaSeries = new Series();
            AreaSeries.ChartType = SeriesChartType.Area;
            Byte alpha = 128;
            AreaSeries.Color = Color.FromArgb(alpha, 193, 255, 193);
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
            // Only one starting point is added here; RefreshVoltageLimitChart pads this series to
            // two, one point per instance.
            HeaterVoltageSeries.Points.AddXY(0, 0);

            // This chart's axis titles are not set here, unlike the other three charts. Its points
            // are appended over time by RefeshPowerDeliveryChart rather than being reshaped.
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

        //-------------------------------------------------------------------
        public void RefreshGrid()
        {
            // r is the row cursor and advances only for rows that are actually filled. There are
            // 17 unconditional rows and 8 that depend on Valid, so a full set is 25 rows, which
            // matches the padding below. Rows are only ever added, never removed.
            int r = 0;
            //Item CMI Location Inner  Outer NewInner NewOuter

            if (Grid == null)       // May be the 'wrong' choice
                return;             // for this device and not exist.

            // WriteClassMember queues through this field, so it is refreshed from the device on
            // every redraw.
            TransManagerRef = Device.TransManagerRef;

            // Make sure there's exactly enough rows for us
            while (Grid.Rows.Count < 25)
                Grid.Rows.Add();

            Color col = Color.Black;
            // PD_LIM
            String tip = "1509=Linear Voltage\r\n1697=Linear Power";

            // The menu is created only once, so later refreshes do not subscribe ItemClicked again
            // and one click fires the handler once. It is attached to the whole grid, but the
            // handler only writes row 0.
            if (Grid.ContextMenuStrip == null) {
              Grid.ContextMenuStrip = new ContextMenuStrip();
              Grid.ContextMenuStrip.Items.Add( "Linear Voltage" );
              Grid.ContextMenuStrip.Items.Add( "Linear Power" );
              Grid.ContextMenuStrip.ItemClicked += ContextMenuStrip_ItemClicked;
            }
            // The Item cell Tag holds the data type string. WriteGrid reads it back from cell 0
            // and passes it to WriteClassMember, where it selects which value field of the
            // Transaction gets filled.
            Grid.Rows[r].Cells[Col.Item].Value = "Power Mapping";
            Grid.Rows[r].Cells[Col.Item].Tag = "WideEnum";
            // The Inner cell Tag holds the class number. WriteGrid reads it from cell 1 as a byte
            // and passes it as the class argument of the write, so it must be stored boxed as a
            // byte.
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            // The row Tag holds the member number to write, here member 70 of class 129. Rows
            // without a Tag are skipped by WriteGrid and by the read-only pass below.
            Grid.Rows[r].Tag = (byte)70;
            // Enum parameters are shown by their text name, not their number; the tooltip lists
            // the numbers that can be typed into the New columns.
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 70, (byte)1 ).Value.EnumString ;
            // The Outer cell is filled only when instance 2 exists. Otherwise it keeps whatever it
            // held before, and on the first refresh that is empty.
            if (Device.FindParamViaCMI(129, 70, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 70, (byte)2).Value.EnumString;
            // The same tooltip is placed on cells 1 to 5 so it shows wherever the cursor is on
            // this row.
            Grid.Rows[r].Cells[1].ToolTipText = tip;
            Grid.Rows[r].Cells[2].ToolTipText = tip;
            Grid.Rows[r].Cells[3].ToolTipText = tip;
            Grid.Rows[r].Cells[4].ToolTipText = tip;
            Grid.Rows[r].Cells[5].ToolTipText = tip;
            r++;
            Grid.Rows[r].Cells[Col.Item].Value = "Limited";
            Grid.Rows[r].Cells[Col.Item].Tag = "WideEnum";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            // Tagged READ_ONLY because this is a status value (class 128, member 7) with no
            // writable member, so its New cells are locked at the end.
            Grid.Rows[r].Tag = READ_ONLY;
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI(128, 7, 1).Value.EnumString;
            if (Device.FindParamViaCMI(128, 7, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 7, 2).Value.EnumString;

            r++;
            // Rows are colour-grouped: black for mapping and request, purple for minimum output
            // and slew settings, green for current, brown for voltage, blue for temperatures, dark
            // green for power limits.
            col = Color.Purple;

            Grid.Rows[r].Cells[Col.Item].Value = "Minimum Output Low Temp";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;

            // In ASM mode the minimum output is shown as a percent of the max load voltage (class
            // 129, member 71) of the same instance. WriteGrid reverses this conversion for members
            // 73 and 83.
            if (FeatureSet.ForASM)
            {   
                float f;
                float v;
                float p;

                Grid.Rows[r].Cells[Col.Units].Value = "%";
                f = Device.FindParamViaCMI( 129, 73, 1 ).Value.Float ;
                v = Device.FindParamViaCMI(129, 71, 1).Value.Float;
                // Example: a minimum of 24 V with a 240 V max load voltage gives 100 * 24 / 240 =
                // 10.00 %. These are float divisions, so a zero max gives Infinity or NaN text
                // rather than an exception.
                p = 100 * f / v;
                Grid.Rows[r].Cells[Col.Inner].Value = p.ToString("F2");

                f = Device.FindParamViaCMI( 129, 73, 2 ).Value.Float ;
                v = Device.FindParamViaCMI(129, 71, 2).Value.Float;
                p = 100 * f / v;
                Grid.Rows[r].Cells[Col.Outer].Value = p.ToString("F2");
            }
            else
            {
                // Outside ASM mode the raw voltage is shown, and the Outer value is written only
                // when instance 2 is valid. The ASM branch above reads instance 2 without that
                // check.
                Grid.Rows[r].Cells[Col.Units].Value = "V";
                Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 73, 1 ).Value.Float.ToString( "F2" );
                if (Device.FindParamViaCMI(129, 73, 2).Valid)
                    Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 73, 2).Value.Float.ToString("F2");
            }

            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            // Writable: a value entered in a New column is written to class 129, member 73.
            Grid.Rows[r].Tag = (byte)73;
            r++;

            // Optional row: it appears only when instance 1 of member 83 exists. When it is
            // missing, every later row moves up one place.
            if (Device.FindParamViaCMI(129, 83, 1).Valid)
            {
                Grid.Rows[r].Cells[Col.Item].Value = "Minimum Output High Temp";
                Grid.Rows[r].Cells[Col.Item].Tag = "Float";
                Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
                if (FeatureSet.ForASM)
                {
                    float f;
                    float v;
                    float p;

                    Grid.Rows[r].Cells[Col.Units].Value = "%";
                    f = Device.FindParamViaCMI( 129, 83, 1 ).Value.Float ;
                    v = Device.FindParamViaCMI(129, 71, 1).Value.Float;
                    p = 100 * f / v;
                    Grid.Rows[r].Cells[Col.Inner].Value = p.ToString("F2");

                    f = Device.FindParamViaCMI( 129, 83, 2 ).Value.Float ;
                    v = Device.FindParamViaCMI(129, 71, 2).Value.Float;
                    p = 100 * f / v;
                    Grid.Rows[r].Cells[Col.Outer].Value = p.ToString("F2");
                }
                else
                {
                    Grid.Rows[r].Cells[Col.Units].Value = "V";
                    Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 83, 1 ).Value.Float.ToString( "F2" );
                    if (Device.FindParamViaCMI(129, 83, 2).Valid)
                        Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 83, 2).Value.Float.ToString("F2");
                }

                Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
                Grid.Rows[r].Tag = (byte)83;
                r++;
            }

            // Optional display row. It gets the same percent or volt handling as above but is
            // tagged 255, so it can never be edited or written.
            if (Device.FindParamViaCMI(129, 84, 1).Valid)
            {
                Grid.Rows[r].Cells[Col.Item].Value = "Actual Minimum Voltage";
                Grid.Rows[r].Cells[Col.Item].Tag = "Float";
                Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
                if (FeatureSet.ForASM)
                {
                    float f;
                    float v;
                    float p;

                    Grid.Rows[r].Cells[Col.Units].Value = "%";
                    f = Device.FindParamViaCMI( 129, 84, 1 ).Value.Float ;
                    v = Device.FindParamViaCMI(129, 71, 1).Value.Float;
                    p = 100 * f / v;
                    Grid.Rows[r].Cells[Col.Inner].Value = p.ToString("F2");

                    f = Device.FindParamViaCMI( 129, 84, 2 ).Value.Float ;
                    v = Device.FindParamViaCMI(129, 71, 2).Value.Float;
                    p = 100 * f / v;
                    Grid.Rows[r].Cells[Col.Outer].Value = p.ToString("F2");
                }
                else
                {
                    Grid.Rows[r].Cells[Col.Units].Value = "V";
                    Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 84, 1 ).Value.Float.ToString( "F2" );
                    if (Device.FindParamViaCMI(129, 84, 2).Valid)
                        Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 84, 2).Value.Float.ToString("F2");
                }

                Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
                Grid.Rows[r].Tag = (byte)255;
                r++;
            }

            col = Color.Black;

            // The model request value (class 129, member 28) is read-only.
            // RefeshPowerDeliveryChart also plots it as the requested-power line.
            Grid.Rows[r].Cells[Col.Item].Value = "Model Request";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Units].Value = "%W";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)255;
            Grid.Rows[r].Cells[Col.Inner].Value =  Device.FindParamViaCMI( 129, 28, 1 ).Value.Float.ToString( "F2" );
            if (Device.FindParamViaCMI(129, 28, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 28, 2).Value.Float.ToString("F2");
            r++;

            // Model Desired % Power
            Grid.Rows[r].Cells[Col.Item].Value = "Output Level";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            // In ASM mode the device value is shown as a percent directly. Otherwise it is turned
            // into a percent of the max load voltage below.
            if (FeatureSet.ForASM)
            {
                Grid.Rows[r].Cells[Col.Units].Value = "%";
                Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 16, 1 ).Value.Float.ToString( "F2" );
                if (Device.FindParamViaCMI(129, 16, 2).Valid)
                    Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 16, 2).Value.Float.ToString("F2");
            }
            else
            {
                float InnerPer100, OuterPer100;
                float InnerActual, OuterActual;
                float InnerMax;
                float OuterMax;

                // These defaults make the Outer cell show 0.00 when instance 2 is missing, instead
                // of leaving it blank as the other rows do.
                OuterActual = 0;
                OuterMax = 0;

                Grid.Rows[r].Cells[Col.Units].Value = "%V";
                InnerActual =  Device.FindParamViaCMI( 129, 16, 1 ).Value.Float;
                if (Device.FindParamViaCMI(129, 16, 2).Valid)
                {
                    OuterActual = Device.FindParamViaCMI(129, 16, 2).Value.Float;
                }
                InnerMax = Device.FindParamViaCMI(129, 71, 1).Value.Float;
                if (Device.FindParamViaCMI(129, 71, 2).Valid)
                {
                    OuterMax = Device.FindParamViaCMI(129, 71, 2).Value.Float;
                }
                // This guard avoids dividing by a zero or negative max; in that case the raw value
                // is shown. Example: an actual of 120 with a max of 240 gives 50.00; an actual of
                // 120 with a max of 0 gives 120.00.
                if( InnerMax > 0 ) InnerPer100 = 100 * InnerActual / InnerMax ;
                else               InnerPer100 = InnerActual ;
                if( OuterMax > 0 ) OuterPer100 = 100 * OuterActual / OuterMax ;
                else               OuterPer100 = OuterActual ;
                Grid.Rows[r].Cells[Col.Inner].Value = InnerPer100.ToString( "F2" );
                Grid.Rows[r].Cells[Col.Outer].Value = OuterPer100.ToString( "F2" );
            }

            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)255;
            r++;


            col = Color.Green;

            Grid.Rows[r].Cells[Col.Item].Value = "Heater Current";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Units].Value = "A";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)255;
            // Heater current and max allowed amps are live readings from class 128, shown with two
            // decimals and not editable.
            Grid.Rows[r].Cells[Col.Inner].Value =  Device.FindParamViaCMI( 128, 3, 1 ).Value.Float.ToString( "F2" );
            if (Device.FindParamViaCMI(128, 3, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 3, 2).Value.Float.ToString("F2");
            r++;
            Grid.Rows[r].Cells[Col.Item].Value = "Max Allowed Amps";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Units].Value = "A";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)255;
            Grid.Rows[r].Cells[Col.Inner].Value =  Device.FindParamViaCMI( 128, 6, 1 ).Value.Float.ToString( "F2" );
            if (Device.FindParamViaCMI(128, 6, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 6, 2).Value.Float.ToString("F2");
            r++;
            Grid.Rows[r].Cells[Col.Item].Value = "Amps Limit @ High Temp";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            // The two amp limits are writable in class 128 (members 9 and 10) and are shown with
            // one decimal. RefreshCurrentLimitChart uses them as the high and low ends of the
            // shaded area.
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)128;
            Grid.Rows[r].Cells[Col.Units].Value = "A";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)9;
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 128, 9, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(128, 9, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 9, 2).Value.Float.ToString("F1");
            r++;
            Grid.Rows[r].Cells[Col.Item].Value = "Amps Limit @ Low Temp";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)128;
            Grid.Rows[r].Cells[Col.Units].Value = "A";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)10;
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 128, 10, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(128, 10, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 10, 2).Value.Float.ToString("F1");
            r++;
            col = Color.Brown;

            Grid.Rows[r].Cells[Col.Item].Value = "Heater Voltage";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Units].Value = "Volts";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)255;
            // The heater voltage comes from class 133, the only class-133 value in the grid, and
            // the row is read-only.
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 133, 51, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(133, 51, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(133, 51, 2).Value.Float.ToString("F1");
            r++;
            Grid.Rows[r].Cells[Col.Item].Value = "Expected Line Voltage";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
            Grid.Rows[r].Cells[Col.Units].Value = "Volts";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)72;
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 72, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(129, 72, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 72, 2).Value.Float.ToString("F1");
            r++;
            Grid.Rows[r].Cells[Col.Item].Value = "Max Load Voltage";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
            Grid.Rows[r].Cells[Col.Units].Value = "Volts";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            // Member 71 is the max load voltage. The ASM percent rows, the Output Level row,
            // WriteGrid's percent-to-volt conversion and the voltage chart all divide by or scale
            // with it.
            Grid.Rows[r].Tag = (byte)71;
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 71, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(129, 71, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 71, 2).Value.Float.ToString("F1");
            r++;
            col = Color.Purple;

            Grid.Rows[r].Cells[Col.Item].Value = "Output Slew Rate";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
            Grid.Rows[r].Cells[Col.Units].Value = "%V/min";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)76;
            // This row has no Valid check: if the parameter is missing, whatever FindParamViaCMI
            // returns for it is still formatted and shown.
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 76, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(129, 76, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 76, 2).Value.Float.ToString("F1");
            r++;

            // Each of the next three rows is added only when instance 1 of its member exists, so
            // its presence decides where the following rows land.
            if (Device.FindParamViaCMI(129, 94, 1).Valid)
            {
                Grid.Rows[r].Cells[Col.Item].Value = "Approach Control";
                Grid.Rows[r].Cells[Col.Item].Tag = "Float";
                Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
                Grid.Rows[r].Cells[Col.Units].Value = "% of Rate";
                Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
                Grid.Rows[r].Tag = (byte)94;
                Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 94, 1 ).Value.Float.ToString( "F1" );
                if (Device.FindParamViaCMI(129, 94, 2).Valid)
                    Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 94, 2).Value.Float.ToString("F1");
                r++;
            }

            if (Device.FindParamViaCMI(129, 95, 1).Valid)
            {
                Grid.Rows[r].Cells[Col.Item].Value = "GlideSpeed";
                Grid.Rows[r].Cells[Col.Item].Tag = "Float";
                Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
                Grid.Rows[r].Cells[Col.Units].Value = "(⁰C/Min)/Sec";
                Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
                Grid.Rows[r].Tag = (byte)95;
                Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 95, 1 ).Value.Float.ToString( "F1" );
                if (Device.FindParamViaCMI(129, 95, 2).Valid)
                    Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 95, 2).Value.Float.ToString("F1");
                r++;
            }

            if (Device.FindParamViaCMI(129, 80, 1).Valid)
            {
                Grid.Rows[r].Cells[Col.Item].Value = "Restart Max Temperature";
                Grid.Rows[r].Cells[Col.Item].Tag = "Float";
                Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
                Grid.Rows[r].Cells[Col.Units].Value = "⁰C";
                Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
                Grid.Rows[r].Tag = (byte)80;
                Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 80, 1 ).Value.Float.ToString( "F1" );
                if (Device.FindParamViaCMI(129, 80, 2).Valid)
                    Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 80, 2).Value.Float.ToString("F1");
                r++;
            }
            Grid.Rows[r].Cells[Col.Item].Value = "Hot Start Low Temp";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)129;
            Grid.Rows[r].Cells[Col.Units].Value = "⁰C";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)77;
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 129, 77, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(129, 77, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(129, 77, 2).Value.Float.ToString("F1");
            r++;
            col = Color.Blue;

            // The reference temperature (class 128, member 2) is read-only here. The charts use it
            // as the X position of each instance's current and voltage markers.
            Grid.Rows[r].Cells[Col.Item].Value = "Ref Temperature";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)128;
            Grid.Rows[r].Cells[Col.Units].Value = "⁰C";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)255;
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 128, 2, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(128, 2, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 2, 2).Value.Float.ToString("F1");
            r++;
            // The high and low scale temperatures (members 11 and 12) are writable and set the X
            // breakpoints of the current, voltage and slew charts.
            Grid.Rows[r].Cells[Col.Item].Value = "High Scale Temperature";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)128;
            Grid.Rows[r].Cells[Col.Units].Value = "⁰C";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)11;
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 128, 11, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(128, 11, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 11, 2).Value.Float.ToString("F1");
            r++;
            Grid.Rows[r].Cells[Col.Item].Value = "Low Scale Temperature";
            Grid.Rows[r].Cells[Col.Item].Tag = "Float";
            Grid.Rows[r].Cells[Col.Inner].Tag = (byte)128;
            Grid.Rows[r].Cells[Col.Units].Value = "⁰C";
            Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
            Grid.Rows[r].Tag = (byte)12;
            Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 128, 12, 1 ).Value.Float.ToString( "F1" );
            if (Device.FindParamViaCMI(128, 12, 2).Valid)
                Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 12, 2).Value.Float.ToString("F1");
            r++;

            // The colour change sits inside this check, so if member 21 is missing the next two
            // power rows keep the previous blue.
            if (Device.FindParamViaCMI(128, 21, 1).Valid)
            {
                col = Color.DarkGreen;

                Grid.Rows[r].Cells[Col.Item].Value = "Max Power @ High Temp";
                Grid.Rows[r].Cells[Col.Item].Tag = "Float";
                Grid.Rows[r].Cells[Col.Inner].Tag = (byte)128;
                Grid.Rows[r].Cells[Col.Units].Value = "%";
                Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
                Grid.Rows[r].Tag = (byte)21;
                Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 128, 21, 1 ).Value.Float.ToString( "F1" );
                if (Device.FindParamViaCMI(128, 21, 2).Valid)
                    Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 21, 2).Value.Float.ToString("F1");
                r++;
            }
            if (Device.FindParamViaCMI(128, 22, 1).Valid)
            {
                Grid.Rows[r].Cells[Col.Item].Value = "Max Power @ Low Temp";
                Grid.Rows[r].Cells[Col.Item].Tag = "Float";
                Grid.Rows[r].Cells[Col.Inner].Tag = (byte)128;
                Grid.Rows[r].Cells[Col.Units].Value = "%";
                Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
                Grid.Rows[r].Tag = (byte)22;
                Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 128, 22, 1 ).Value.Float.ToString( "F1" );
                if (Device.FindParamViaCMI(128, 22, 2).Valid)
                    Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 22, 2).Value.Float.ToString("F1");
                r++;
            }
            if (Device.FindParamViaCMI(128, 23, 1).Valid)
            {
                Grid.Rows[r].Cells[Col.Item].Value = "Max Power Allowed";
                Grid.Rows[r].Cells[Col.Item].Tag = "Float";
                Grid.Rows[r].Cells[Col.Inner].Tag = (byte)128;
                Grid.Rows[r].Cells[Col.Units].Value = "%";
                // The Inner cell is tagged with class 128, but the row Tag of 255 keeps it
                // read-only.
                Grid.Rows[r].Tag = (byte)255;
                Grid.Rows[r].DefaultCellStyle.ForeColor = col;
            
                Grid.Rows[r].Cells[Col.Inner].Value = Device.FindParamViaCMI( 128, 23, 1 ).Value.Float.ToString( "F1" );
                if (Device.FindParamViaCMI(128, 23, 2).Valid)
                    Grid.Rows[r].Cells[Col.Outer].Value = Device.FindParamViaCMI(128, 23, 2).Value.Float.ToString("F1");
                r++;
            }
            

            // This pass runs over every row, including padding rows never filled this time. Only
            // rows whose Tag is exactly 255 are greyed and locked. The unboxing cast needs every
            // non-null Tag to be a boxed byte.
            foreach (DataGridViewRow row in Grid.Rows)
            {
                if (row.Tag != null && ((byte)row.Tag) == 255)
                {
                    row.Cells[Col.NewInner].Style.BackColor = Color.LightGray;
                    row.Cells[Col.NewInner].ReadOnly = true;
                    row.Cells[Col.NewOuter].Style.BackColor = Color.LightGray;
                    row.Cells[Col.NewOuter].ReadOnly = true;
                }
            }
        }
        /// <summary>
        /// The menu items put a fixed enum number into row 0 (Power Mapping) in whatever column
        /// holds the current cell. The value is written to the device only when WriteGrid next
        /// runs.
        /// </summary>
        private void ContextMenuStrip_ItemClicked( object sender, ToolStripItemClickedEventArgs e )
        { 
          if (e.ClickedItem.Text == "Linear Voltage") {
            // The value is stored as an int. WriteGrid turns it back through ToString and
            // Single.TryParse and, for WideEnum, casts it to ushort.
            Grid.Rows[0].Cells[Grid.CurrentCell.ColumnIndex].Value = 1509;
          } else
          if (e.ClickedItem.Text.Contains("Linear Power"))
          {
           Grid.Rows[0].Cells[Grid.CurrentCell.ColumnIndex].Value = 1697;
          }
            
        }
        //-------------------------------------------------------------------
        // There was a change in the grid; we've changed at least one value.
        // Write all the values back to the device.
        //
        // TURN THIS UP TO 29 VOLTS WHEN LOOKING AT OR FIXING THIS STUFF
        //
        // Grid rows always start with 0
        // Grid cols:  NewInner and NewOuter
        public void WriteGrid(DeviceClass Device)
        {
            // The Device parameter hides the field of the same name inside this method, so every
            // lookup and write here uses the argument.
            float NewValue;
            byte ClassId;
            foreach (DataGridViewRow row in Grid.Rows)
            {
                // Rows that RefreshGrid never tagged, such as unused padding, are skipped
                // entirely.
                if (row.Tag == null)
                    continue;

                // Despite its name, ClassId holds the row Tag, which is the member number or 255.
                // It is passed to WriteClassMember as the member argument.
                ClassId = (byte)row.Tag;
                // Dim read-only cells
                if (ClassId == 255)
                {
                    // This resets the background on each pass, which also clears the red error
                    // mark a failed parse left on the previous pass.
                    row.Cells[Col.NewInner].Style.BackColor = Color.LightGray;
                    row.Cells[Col.NewOuter].Style.BackColor = Color.LightGray;
                }
                else
                {
                    // Editable New cells take the background of cell 2, so they match the row's
                    // normal look.
                    row.Cells[Col.NewInner].Style.BackColor = row.Cells[2].Style.BackColor;
                    row.Cells[Col.NewOuter].Style.BackColor = row.Cells[2].Style.BackColor;
                }

                int col = Col.NewInner;
                // An empty or null cell means no change for this instance, and nothing is sent.
                if (row.Cells[col].Value != null && row.Cells[col].Value.ToString() != "")
                {
                    // Parsing uses the current culture's number format; integers such as the 1509
                    // from the context menu parse as well.
                    if (Single.TryParse(row.Cells[col].Value.ToString(), out NewValue))
                    {
                        String Type = (String)row.Cells[0].Tag;
                        // Despite its name, ClassMember holds cell 1's Tag, the class number that
                        // RefreshGrid stored, and it is passed as WriteClassMember's class
                        // argument. Rows with a null cell Tag would fail this cast, and that is
                        // why their cells are locked.
                        byte ClassMember = (byte)row.Cells[1].Tag; 
                        //
                        // Watbus "LocalDisplay" values need to be converted from percent to volts
                        //
                        if( FeatureSet.ForASM)
                        {
                            // Reverses the percent shown by RefreshGrid: entering 10 with a 240 V
                            // inner max writes 24 V. Members 73 and 83 are converted.
                            if (ClassId == 73 || ClassId == 83)     // Minimum Output Low Temp / High Temp
                            {
                              float V = NewValue * Device.FindParamViaCMI( 129, 71, 1 ).Value.Float / 100;
                              NewValue = V;
                            }
                        }
                        // New Inner values always go to instance 1.
                        WriteClassMember(Device, ClassMember, ClassId, 1, NewValue, Type);
                    }
                    else
                    {
                        // On a bad entry nothing is written. The cell turns red and the row is
                        // deselected so the red shows, and it stays red until the next WriteGrid
                        // pass resets the colour.
                        row.Cells[col].Style.BackColor = Color.Red;
                        row.Selected = false;
                    }
                    // The cell is cleared whether or not the write was queued, so running
                    // WriteGrid again does not resend the same value.
                    row.Cells[col].Value = "";
                    row.Cells[col].Style.ForeColor = row.Cells[2].Style.ForeColor;
                }
                col = Col.NewOuter;
                if (row.Cells[col].Value != null && row.Cells[col].Value.ToString() != "")
                {
                    if (Single.TryParse(row.Cells[col].Value.ToString(), out NewValue))
                    {
                        String Type = (String)row.Cells[0].Tag;
                        byte ClassMember = (byte)row.Cells[1].Tag;
                        //
                        // ASM LocalDisplay  %to volts
                        //
                        if (FeatureSet.ForASM)
                        {
                            // For instance 2 the max voltage is checked first. If it is missing, V
                            // stays 0 and a value of 0 is written for that member.
                            if (ClassId == 73 || ClassId == 83)     // Minimum Output Low Temp / High Temp
                            {
                              float V = 0;
                              if (Device.FindParamViaCMI( 129, 71, 2 ).Valid )
                                 V = NewValue * Device.FindParamViaCMI( 129, 71, 2 ).Value.Float / 100;
                              NewValue = V;
                            }
                        }
                        // New Outer values always go to instance 2 and are sent after the row's
                        // Inner write.
                        WriteClassMember(Device, ClassMember, ClassId, 2, NewValue, Type);
                    }
                    else
                    {
                        row.Cells[col].Style.BackColor = Color.Red;
                        row.Selected = false;
                    }
                    row.Cells[col].Value = "";
                    row.Cells[col].Style.ForeColor = row.Cells[2].Style.ForeColor;
                }
            }
        }

        //-------------------------------------------------------------------
        // The Device is telling us about the power delivery stuff
        public void ReadEffortResponse(Transaction Trans)
        {
            
        }

        //-------------------------------------------------------------------
        // Queue up a write
        private void WriteClassMember(DeviceClass Device, byte ClassId, byte MemberNumber, byte Instance, Single Value, string Type)
        {
            // The transaction is created before the null check, but it is only queued when a
            // device is present.
            Transaction Trans = new Transaction();

            if (Device == null)
                return;

            // Each call queues one "WriteSingle" for one class, member and instance. Nothing waits
            // for the reply, so WriteGrid can queue many writes in one pass.
            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = ClassId;
            // The reply goes to WriteEffortLimitResponse, which takes no action, so the grid
            // learns of the result only through later reads.
            Trans.ReadCallback = WriteEffortLimitResponse;
            Trans.Member = MemberNumber;
            // CoeIndex is always 128, whatever class is being written.
            Trans.CoeIndex = 128;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;
            // Only one value field is filled, chosen by the type string. For Byte and WideEnum the
            // float is cast down and any fraction is dropped, for example 1509.7 becomes 1509. Any
            // other type string leaves every value field at its default.
            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.ByteValue = (byte)Value;
            else if (Type == "WideEnum")
                Trans.UWordValue = (ushort)Value;

            // The EtherCAT fixed address is copied only when the device has an EtherCAT side. The
            // Watbus address, device and connection are always copied.
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;

            // TransManagerRef comes from RefreshGrid's copy, so it must have been set before the
            // first write.
            TransManagerRef.QueueRequest(Trans);
        }
        //-------------------------------------------------------------------
        // Handle the transaction response (it worked)
        private void WriteEffortLimitResponse(Transaction Trans)
        {
            
        }
        //-------------------------------------------------------------------
        public void RefreshCurrentLimitChart()
        {
            // This method needs Setup to have run: CurrentLimitSeries is the null check, and
            // AreaSeries is used on the assumption that it was created alongside it.
            Chart Display = CurrentLimitChart;
            if (CurrentLimitSeries == null)
                return;

            // Make sure there are at least four points
            while (CurrentLimitSeries.Points.Count < 4)
                CurrentLimitSeries.Points.AddXY(0, 0);

            // Make sure there are at least four points
            while (AreaSeries.Points.Count < 4)
                AreaSeries.Points.AddXY(0, 0);

            // If instance 1's high scale temperature is missing, the defaults of 0 to 100 °C give
            // an X axis from -10 to 110.
            float HiTemp = 100;
            float LowTemp = 0;

            // Only instance 1 of the scale temperatures and current limits shapes the area;
            // instance 2 appears only as markers.
            if (Device.FindParamViaCMI(128, 11, 1).Valid)
            {
                HiTemp = Device.FindParamViaCMI(128, 11, 1).Value.Float;
                LowTemp = Device.FindParamViaCMI(128, 12, 1).Value.Float;
            }
            double MinX = LowTemp - 10;
            double MaxX = HiTemp + 10;
            double DiffX = MaxX - MinX;
            float HiCurrent = 100;
            float LowCurrent = 0;

            // This checks member 11's validity but reads members 9 and 10, so the current defaults
            // of 0 to 100 A apply only when member 11 is missing.
            if (Device.FindParamViaCMI(128, 11, 1).Valid)
            {
                HiCurrent = Device.FindParamViaCMI(128, 9, 1).Value.Float;
                LowCurrent = Device.FindParamViaCMI(128, 10, 1).Value.Float;
            }

            double ScaleFactor = DiffX / 100;

            // Points 0 and 1 show instance 1's actual current and max current, both at its
            // reference temperature. If instance 1 is missing, the points keep their last values,
            // or the (0, 0) padding.
            if (Device.FindParamViaCMI(128, 2, 1).Valid)
            {
                CurrentLimitSeries.Points[0].Color = Color.Blue;
                CurrentLimitSeries.Points[0].MarkerStyle = MarkerStyle.Circle;
                CurrentLimitSeries.Points[0].MarkerSize = 8;
                CurrentLimitSeries.Points[0].XValue = Device.FindParamViaCMI(128, 2, 1).Value.Float;
                CurrentLimitSeries.Points[0].YValues[0] = Device.FindParamViaCMI(128, 3, 1).Value.Float;
                CurrentLimitSeries.Points[0].Label = "Inner " + Device.FindParamViaCMI(128, 3, 1).Value.Float.ToString("F1") + " A";

                CurrentLimitSeries.Points[1].Color = Color.Orange;
                CurrentLimitSeries.Points[1].MarkerStyle = MarkerStyle.Diamond;
                CurrentLimitSeries.Points[1].MarkerSize = 8;
                CurrentLimitSeries.Points[1].XValue = Device.FindParamViaCMI(128, 2, 1).Value.Float;
                CurrentLimitSeries.Points[1].YValues[0] = Device.FindParamViaCMI(128, 6, 1).Value.Float;
                CurrentLimitSeries.Points[1].Label = "InnerMax " + Device.FindParamViaCMI(128, 6, 1).Value.Float.ToString("F1") + " A";
            }
            // Points 2 and 3 do the same for instance 2, drawn as black and red markers so they
            // stand apart from the blue and orange ones for instance 1.
            if (Device.FindParamViaCMI(128, 2, 2).Valid)
            {
                CurrentLimitSeries.Points[2].Color = Color.Black;
                CurrentLimitSeries.Points[2].MarkerStyle = MarkerStyle.Circle;
                CurrentLimitSeries.Points[2].MarkerSize = 8;
                CurrentLimitSeries.Points[2].XValue = Device.FindParamViaCMI(128, 2, 2).Value.Float;
                CurrentLimitSeries.Points[2].YValues[0] = Device.FindParamViaCMI(128, 3, 2).Value.Float;
                CurrentLimitSeries.Points[2].Label = "Outer " + Device.FindParamViaCMI(128, 3, 2).Value.Float.ToString("F1") + " A";

                CurrentLimitSeries.Points[3].Color = Color.Red;
                CurrentLimitSeries.Points[3].MarkerStyle = MarkerStyle.Diamond;
                CurrentLimitSeries.Points[3].MarkerSize = 8;
                CurrentLimitSeries.Points[3].XValue = Device.FindParamViaCMI(128, 2, 2).Value.Float;
                CurrentLimitSeries.Points[3].YValues[0] = Device.FindParamViaCMI(128, 6, 2).Value.Float;
                CurrentLimitSeries.Points[3].Label = "OuterMax " + Device.FindParamViaCMI(128, 6, 2).Value.Float.ToString("F1") + " A";
            }

            // The area traces a stepped limit: flat at LowCurrent from MinX to LowTemp, a slope to
            // HiCurrent at HiTemp, then flat to MaxX. Example: 20 to 200 °C and 30 to 10 A give
            // points (10, 30), (20, 30), (200, 10), (210, 10).
            AreaSeries.Points[0].XValue = MinX;
            AreaSeries.Points[1].XValue = LowTemp;
            AreaSeries.Points[2].XValue = HiTemp;
            AreaSeries.Points[3].XValue = MaxX;
            AreaSeries.Points[0].YValues[0] = LowCurrent;
            AreaSeries.Points[1].YValues[0] = LowCurrent;
            AreaSeries.Points[2].YValues[0] = HiCurrent;
            AreaSeries.Points[3].YValues[0] = HiCurrent;

            // This keeps the axis at least one unit wide, because a minimum equal to or above the
            // maximum is not accepted by the chart.
            if (MaxX - MinX < 1)
                MaxX = MinX + 1;

            Display.ChartAreas[0].AxisX.Minimum = MinX;
            Display.ChartAreas[0].AxisX.Maximum = MaxX;

            double YMin = 0;
            // The top of the Y axis is 110% of HiCurrent, rounded away from zero; for example 40 A
            // gives 44. It ignores LowCurrent and the markers, and the check below raises any
            // result under 1 to 1.
            double YMax = (float)Math.Round(HiCurrent * 1.1f, MidpointRounding.AwayFromZero);     

            if (YMax - YMin < 1)
                YMax = YMin + 1;

            Display.ChartAreas[0].AxisY.Minimum = YMin;
            Display.ChartAreas[0].AxisY.Maximum = YMax;
        }
        //-------------------------------------------------------------------
        public void RefreshVoltageLimitChart()
        {
            Chart Display = VoltageLimitChart;
            if (VoltageSeries == null)
                return;

            // Make sure there are at least four points
            while (VoltageSeries.Points.Count < 4)
                VoltageSeries.Points.AddXY(0, 0);
            // Two points are needed for the two instances, but Setup added only one.
            while (HeaterVoltageSeries.Points.Count < 2)
                HeaterVoltageSeries.Points.AddXY(0, 0);


            // HiTemp becomes the larger of the two instances' high scale temperatures. It starts
            // at 0, so values below 0 are only taken from instance 1.
            float HiTemp = 0;
            if (Device.FindParamViaCMI(128, 11, 1).Valid)
                HiTemp = Device.FindParamViaCMI(128, 11, 1).Value.Float;
            if (Device.FindParamViaCMI(128, 11, 2).Valid)
                if (HiTemp < Device.FindParamViaCMI(128, 11, 2).Value.Float)
                    HiTemp = Device.FindParamViaCMI(128, 11, 2).Value.Float;

            // LowTemp becomes the lowest of both low scale temperatures and both reference
            // temperatures, so each heater marker falls inside the X range.
            float LowTemp = 0;
            if (Device.FindParamViaCMI(128, 12, 1).Valid)
                LowTemp = Device.FindParamViaCMI(128, 12, 1).Value.Float;
            if (Device.FindParamViaCMI(128, 12, 2).Valid)
                if (LowTemp > Device.FindParamViaCMI(128, 12, 2).Value.Float)
                    LowTemp = Device.FindParamViaCMI(128, 12, 2).Value.Float;
            if (Device.FindParamViaCMI(128, 2, 1).Valid)
                if (LowTemp > Device.FindParamViaCMI(128, 2, 1).Value.Float)
                    LowTemp = Device.FindParamViaCMI(128, 2, 1).Value.Float;
            if (Device.FindParamViaCMI(128, 2, 2).Valid)
                if (LowTemp > Device.FindParamViaCMI(128, 2, 2).Value.Float)
                    LowTemp = Device.FindParamViaCMI(128, 2, 2).Value.Float;

            // Math.Round here rounds halves to even: a LowTemp of 22.5 gives 12.5, which becomes
            // 12, and 23.5 gives 13.5, which becomes 14.
            double MinX = Math.Round( LowTemp - 10f );
            double MaxX = Math.Round( HiTemp + 10f );

            //
            // Get the limit voltage
            //
            float LimitVoltage = 0;
            // LimitVoltage is the larger max load voltage of the two instances and is used only to
            // size the Y axis.
            if (Device.FindParamViaCMI(129, 71, 1).Valid)
                LimitVoltage = Device.FindParamViaCMI(129, 71, 1).Value.Float;
            if (Device.FindParamViaCMI(129, 71, 2).Valid)
                if (LimitVoltage < Device.FindParamViaCMI(129, 71, 2).Value.Float)
                    LimitVoltage = Device.FindParamViaCMI(129, 71, 2).Value.Float;

            //
            // Actual (realized) voltage is EffortLimit
            //
            float CurrentVoltage = 0;
            // The flat limit line is drawn only from instance 1's member 71. It runs across the
            // whole X range at one voltage, with the label on its second point.
            if (Device.FindParamViaCMI(129, 71, 1).Valid)
            {
                VoltageSeries.Color = Color.Blue;
                VoltageSeries.BorderWidth = 3;
                VoltageSeries.Points[1].Label = "Limit " + Device.FindParamViaCMI(129, 71, 1).Value.Float.ToString() + " V";

                VoltageSeries.Points[0].XValue = MinX;
                VoltageSeries.Points[1].XValue = LowTemp;
                VoltageSeries.Points[2].XValue = HiTemp;
                VoltageSeries.Points[3].XValue = MaxX;
                VoltageSeries.Points[0].YValues[0] = Device.FindParamViaCMI(129, 71, 1).Value.Float; ;
                VoltageSeries.Points[1].YValues[0] = Device.FindParamViaCMI(129, 71, 1).Value.Float;
                VoltageSeries.Points[2].YValues[0] = Device.FindParamViaCMI(129, 71, 1).Value.Float;
                VoltageSeries.Points[3].YValues[0] = Device.FindParamViaCMI(129, 71, 1).Value.Float;
            }
            //
            // Actual Voltage
            //
            if (Device.FindParamViaCMI(128, 2, 1).Valid)
            {
                // Each heater marker sits at the instance's reference temperature with a height
                // from class 133, member 35. The marker style is set only when instance 1 is
                // valid.
                HeaterVoltageSeries.MarkerStyle = MarkerStyle.Circle;
                HeaterVoltageSeries.MarkerSize = 8;
                HeaterVoltageSeries.Points[0].Color = Color.Red;
                HeaterVoltageSeries.Points[0].Label = "Inner " + Device.FindParamViaCMI(133, 35, 1).Value.Float.ToString("F1") + " V";
                HeaterVoltageSeries.Points[0].XValue = Device.FindParamViaCMI(128, 2, 1).Value.Float;
                HeaterVoltageSeries.Points[0].YValues[0] = Device.FindParamViaCMI(133, 35, 1).Value.Float;
            }
            if (Device.FindParamViaCMI(128, 2, 2).Valid)
            {
                HeaterVoltageSeries.Points[1].Color = Color.Purple;
                HeaterVoltageSeries.Points[1].Label = "Outer " + Device.FindParamViaCMI(133, 35, 2).Value.Float.ToString("F1") + " V";
                HeaterVoltageSeries.Points[1].XValue = Device.FindParamViaCMI(128, 2, 2).Value.Float;
                HeaterVoltageSeries.Points[1].YValues[0] = Device.FindParamViaCMI(133, 35, 2).Value.Float;
            }
            // As in the current chart, this keeps the X axis at least one unit wide.
            if (MaxX - MinX < 1)
                MaxX = MinX + 1;

            Display.ChartAreas[0].AxisX.Minimum = MinX;
            Display.ChartAreas[0].AxisX.Maximum = MaxX;

            double YMin = 0;
            // Example: a 240 V limit gives a Y maximum of 264; with no valid limit the axis
            // becomes 0 to 1.
            double YMax = (float)Math.Round( LimitVoltage * 1.1f, MidpointRounding.AwayFromZero);     // Wants a double... often wants a float

            if (YMax - YMin < 1)
                YMax = YMin + 1;

            Display.ChartAreas[0].AxisY.Minimum = YMin;
            Display.ChartAreas[0].AxisY.Maximum = YMax;
        }
        //-------------------------------------------------------------------
        public void RefreshSlewChart()
        {
            Chart Display = SlewChart;
            if (SlewSeries == null)
                return;

            // Make sure there are at least four points
            while (SlewSeries.Points.Count < 4)
                SlewSeries.Points.AddXY(0, 0);

            // Padding and border width are applied before the validity return, so the series
            // always has four points for the assignments below.
            SlewSeries.BorderWidth = 3;
            if (!Device.FindParamViaCMI(128, 11, 1).Valid)
                return;

            // When member 11 is valid, this reads members 12, 15 and 16 of instance 1 without
            // checking them.
            float HiTemp = Device.FindParamViaCMI(128, 11, 1).Value.Float;
            float LowTemp = Device.FindParamViaCMI(128, 12, 1).Value.Float;
            double MinX = LowTemp - 10;
            double MaxX = HiTemp + 10;
            float HiSlew = Device.FindParamViaCMI(128, 16, 1).Value.Float;
            float LowSlew = Device.FindParamViaCMI(128, 15, 1).Value.Float;

            // This recolours VoltageSeries on the voltage chart, not SlewSeries;
            // RefreshVoltageLimitChart sets that series back to blue when instance 1 of member 71
            // is valid.
            VoltageSeries.Color = Color.Purple;

            SlewSeries.Points[0].XValue = MinX;
            SlewSeries.Points[1].XValue = LowTemp;
            SlewSeries.Points[2].XValue = HiTemp;
            SlewSeries.Points[3].XValue = MaxX;
            // HiSlew (member 16) holds from MinX to LowTemp and LowSlew (member 15) from HiTemp to
            // MaxX, with a straight line in between.
            SlewSeries.Points[0].YValues[0] = HiSlew; ;
            SlewSeries.Points[1].YValues[0] = HiSlew;
            SlewSeries.Points[2].YValues[0] = LowSlew;
            SlewSeries.Points[3].YValues[0] = LowSlew;

            if (MaxX - MinX < 1)
                MaxX = MinX + 1;

            Display.ChartAreas[0].AxisX.Minimum = MinX;
            Display.ChartAreas[0].AxisX.Maximum = MaxX;

            double YMin = 0;
            // The Y axis is sized from LowSlew only, to 110% rounded away from zero; for example
            // 50 gives 55.
            double YMax = (float)Math.Round(LowSlew * 1.1f, MidpointRounding.AwayFromZero);     // Wants a double... often wants a float

            if (YMax - YMin < 1)
                YMax = YMin + 1;

            Display.ChartAreas[0].AxisY.Minimum = YMin;
            Display.ChartAreas[0].AxisY.Maximum = YMax;
            
        }
        //-------------------------------------------------------------------
        public void RefeshPowerDeliveryChart()
        {
            // Colons must be escaped in a TimeSpan custom format string; the result is a text
            // label such as 14:05:09, not a date.
            String When = System.DateTime.Now.TimeOfDay.ToString("hh\\:mm\\:ss");

            if (RequestPowerSeries == null)
            {
              return;
            }
            try {
                // Each series is trimmed on its own by at most one point per call. A series at
                // 7201 points drops to 7200 and then grows back to 7201, so that is its steady
                // size.
                if (RequestPowerSeries.Points.Count > 7200)
                    RequestPowerSeries.Points.RemoveAt(0);
                if (ConvertedPowerSeries.Points.Count > 7200)
                    ConvertedPowerSeries.Points.RemoveAt(0);
                if (DeliveredPowerSeries.Points.Count > 7200)
                    DeliveredPowerSeries.Points.RemoveAt(0);

                // If instance 1's model request is missing, the trimming above has already
                // happened but no new sample is added.
                if (!Device.FindParamViaCMI(129, 28, 1).Valid)
                    return;

                // One sample per call is added to each of the three lines under the same time
                // label. Only instance 1 is plotted.
                RequestPowerSeries.Points.AddXY(When, Device.FindParamViaCMI(129, 28, 1).Value.Float);
                ConvertedPowerSeries.Points.AddXY(When, Device.FindParamViaCMI(128, 1, 1).Value.Float);
                DeliveredPowerSeries.Points.AddXY(When, Device.FindParamViaCMI(128, 5, 1).Value.Float);

            }
            catch 
            {
 
            }
        }
        //-------------------------------------------------------------------
        private string StateToString(int State)
        {
            // States 0 to 2 describe current limiting, 3 to 5 voltage limiting, and 6 no limiting.
            // Any other number gives "???".
            switch (State)
            {
                case 0:
                    return "Over Current";
                case 1:
                    return "Slightly Over I";
                case 2:
                    return "Near I Limit";
                case 3:
                    return "Over Voltage";
                case 4:
                    return "Slightly Over V";
                case 5:
                    return "Near V Limit";
                case 6:
                    return "Unlimited";
                default:
                    return "???";
            }
        }
    }
}
