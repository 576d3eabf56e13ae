/*
 * Holds the protection state of up to eight channels for a device and shows it through a grid and
 * six charts. Setup must run first: it creates the channel list and the DIO slots, and it prepares
 * the chart series, relabelling them for a three-zone unit. DoPoll queues reads of class 132, and
 * their replies come back to ReadResponse, which turns one channel's override bit word into
 * separate flags. ReadDioResponse stores digital-input words and the hardware trip level. The
 * Write helpers queue single-member writes of class 132, and the string and color helpers turn
 * fault values into display text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CommonTools;
using System.Windows.Forms.DataVisualization.Charting;
using Talvevan.EZZone.Watbus;
using Talvevan.Services;

namespace Talvevan.IxvaTix
{
    public partial class ProtectionClass
    {
        /// <summary>
        /// The two low override bits are tested in ReadResponse: bit 0 sets HeatSinkOverride and
        /// bit 1 sets OverTempOverride.
        /// </summary>
        const uint MASK_HEATSINK = 0x01;
        const uint MASK_OVER_TEMP = 0x02;

        public DataGridView Grid;
        public Chart ZoneToZoneChart;
        public Chart ZoneToTcChart;
        public Chart RateChart;
        public Chart LoadVoltageChart;
        public Chart OverCurrentChart;
        public Chart HeatsinkChart;

        /// <summary>
        /// Eight channel records are created by Setup. ReadResponse picks one by a point's instance
        /// minus one, so instance 1 maps to index 0.
        /// </summary>
        public List<ProtectionChannelClass> Data;

        public DeviceClass DeviceRef;

        /// <summary>
        /// Twelve words are created by Setup. ReadDioResponse fills only the first six, one for
        /// each DIO instance from 1 to 6.
        /// </summary>
        public List<ushort> DioState;

        /// <summary>
        /// One value serves the whole object: each DIO reply that carries member 14 overwrites it,
        /// whatever its instance.
        /// </summary>
        public uint HwTripLevel;
        /// <summary>
        /// Replaced by a fresh object on every ViewFaultLog call.
        /// </summary>
        private FaultLogClass FaultLog;
        public bool HasWarnings = false;

        public ushort FaultBits;

        public uint InnerWarningBits;

        public uint OuterWarningBits;

        public uint Z3WarningBits;
        int ChartDelay;

        // Need to be keyed off of what the actual features are in this file.
        int ROW_INNER_OUTER_PV;
        int ROW_OUTER_INNER_PV;
        int ROW_INNER_OUTER_FILAMENT;
        int ROW_OUTER_INNER_FILAMENT;
        int ROW_INNER_TC;
        int ROW_OUTER_TC;
        int ROW_INNER_FILAMENT_RATE;
        int ROW_OUTER_FILAMENT_RATE;
        int ROW_INNER_MAX_TEMP;
        int ROW_OUTER_MAX_TEMP;
        int ROW_TC_RATE;
        int ROW_TC_RATE_OUTER;
        int ROW_INNER_LOAD_VOLTAGE;
        int ROW_OUTER_LOAD_VOLTAGE;
        int ROW_INNER_OVER_CURRENT;
        int ROW_OUTER_OVER_CURRENT;
        int ROW_HEATSINK_TEMP;
        int ROW_HEATSINK_OUTER_TEMP;
        int ROW_INNER_LINE_VOLTAGE;
        int ROW_OUTER_LINE_VOLTAGE;
        int ROW_INNER_HW_OVER_CURRENT;
        int ROW_OUTER_HW_OVER_CURRENT;
        int ROW_FAULT_BITS;
        int ROW_WARNING_BITS;
        int ROW_OUTER_WARNING_BITS;
        int ROW_RELAXATION_LEVEL;
        int ROW_AMOUNT_AT_LEVEL_2;
        int ROW_RELAX_BELOW_WATTAGE;
        int ROW_RELAX_BELOW_TEMPERATURE;

        int ROW_Z3_LT_PV;
        int ROW_Z3_LT_FILAMENT;
        int ROW_Z3_TC;
        int ROW_Z3_FILAMENT_RATE;
        int ROW_Z3_TC_RATE;
        int ROW_Z3_OVERCURRENT;
        int ROW_Z3_MAX_TEMP;
        int ROW_Z3_LOAD_VOLTAGE;
        int ROW_Z3_TSINK;
        int ROW_Z3_LINE_VOLTAGE;
        int ROW_Z3_HWOC;
        int ROW_Z3_WARNING_BITS;

        const int COL_NAME = 0;
        const int COL_STATUS = 1;
        const int COL_VALUE = 2;
        const int COL_REF_VALUE = 3;
        const int COL_UNITS = 4;
        const int COL_DELTA = 5;
        const int COL_LEADING = 6;
        const int COL_LAGGING = 7;
        const int COL_MAX = 8;
        const int COL_MIN = 9;
        const int COL_DELAY = 10;
        const int COL_WARNING_HIGH = 11;
        const int COL_WARNING_LOW = 12;
        const int COL_RELAX = 13;
        const int COL_OVERRIDE_STATE = 14;
        const int COL_OVERRIDE_COMMAND = 15;

        /// <summary>
        /// Each constant is one bit in the fault word. FaultAsString tests all eight and names the
        /// ones that are set.
        /// </summary>
        const ushort ZoneToZoneDelta = 0x0001;
        const ushort HwOverCurrent = 0x0002;
        const ushort ZoneToTcDelta = 0x0004;
        const ushort LineVoltageTooHigh = 0x0008;
        const ushort Rate = 0x0010;
        const ushort OverTemp = 0x0020;
        const ushort HeatsinkTooHot = 0x0040; // Sink
        const ushort OverCurrent = 0x0080;  // Load

        /// <summary>
        /// Override bit masks decoded in ReadResponse.
        /// </summary>
        const uint MASK_RATE = 0x00000004;
        const uint MASK_ZONE_TC = 0x00000008;
        const uint MASK_ZONE_ZONE = 0x00000010;
        const uint MASK_TC_RUNAWAY = 0x00000020;
        const uint MASK_OVER_CURRENT = 0x00000040;
        const uint MASK_LINE_VOLTAGE = 0x00000080;
        const uint MASK_LOAD_VOLTAGE = 0x00000100;
        const uint MASK_FILAMENT = 0x00000200;
        /// <summary>
        /// Bit 28. When it is set, ReadResponse marks the channel as fully overridden, apart from
        /// what the other bits say.
        /// </summary>
        const uint MASK_ALL = 0x10000000;
        const uint MASK_HEATSINK_OUTER = 0x01;

        public void Setup()
        {
            // Eight records, which matches the instance limit of 8 that ReadResponse accepts.
            Data = new List<ProtectionChannelClass>();
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());

            // Twelve zeroed slots. ReadDioResponse indexes into this list without a null check, so
            // it must exist before the first DIO reply.
            DioState = new List<ushort>();
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);

            SetupGrid();


            // All chart work is skipped if any of the six charts is missing, so a partial set of
            // charts gets no relabelling or styling at all.
            if (ZoneToZoneChart != null && ZoneToTcChart != null && RateChart != null && OverCurrentChart != null && LoadVoltageChart != null && HeatsinkChart != null)
            {
                // Need 3 lines for 3 zone unit.
                if (FeatureSet.Zones == 3)
                {
                    // Each chart must already hold series with these exact names. FindByName
                    // returns null for a missing name, and the following LegendText assignment
                    // would then throw.
                    Series S = ZoneToZoneChart.Series.FindByName("InnerMax");
                    S.LegendText = "Zone 1 Max";
                    S = ZoneToZoneChart.Series.FindByName("InnerMin");
                    S.LegendText = "Zone 1 Min";
                    S = ZoneToZoneChart.Series.FindByName("InnerValue");
                    S.LegendText = "Zone 1 Value";

                    S = ZoneToZoneChart.Series.FindByName("OuterMax");
                    S.LegendText = "Zone 3 Max";
                    S = ZoneToZoneChart.Series.FindByName("OuterMin");
                    S.LegendText = "Zone 3 Min";
                    S = ZoneToZoneChart.Series.FindByName("OuterValue");
                    S.LegendText = "Zone 3 Value";

                    // The center series are added by name only. Their tooltip, width and line type
                    // are set by the loops below, which run after this block.
                    ZoneToZoneChart.Series.Add(new Series(NAME_CENTER_MAX));
                    ZoneToZoneChart.Series.Add(new Series(NAME_CENTER_MIN));
                    ZoneToZoneChart.Series.Add(new Series(NAME_CENTER_VAL));

                    S = ZoneToTcChart.Series.FindByName("InnerMax");
                    S.LegendText = "Zone 1 Max";
                    S = ZoneToTcChart.Series.FindByName("InnerMin");
                    S.LegendText = "Zone 1 Min";
                    S = ZoneToTcChart.Series.FindByName("InnerValue");
                    S.LegendText = "Zone 1 Value";

                    S = ZoneToTcChart.Series.FindByName("OuterMax");
                    S.LegendText = "Zone 3 Max";
                    S = ZoneToTcChart.Series.FindByName("OuterMin");
                    S.LegendText = "Zone 3 Min";
                    S = ZoneToTcChart.Series.FindByName("OuterValue");
                    S.LegendText = "Zone 3 Value";

                    ZoneToTcChart.Series.Add(new Series(NAME_CENTER_MAX));
                    ZoneToTcChart.Series.Add(new Series(NAME_CENTER_MIN));
                    ZoneToTcChart.Series.Add(new Series(NAME_CENTER_VAL));

                    S = RateChart.Series.FindByName("InnerMax");
                    S.LegendText = "Zone 1 Max";
                    S = RateChart.Series.FindByName("InnerValue");
                    S.LegendText = "Zone 1 Value";

                    S = RateChart.Series.FindByName("OuterMax");
                    S.LegendText = "Zone 3 Max";
                    S = RateChart.Series.FindByName("OuterValue");
                    S.LegendText = "Zone 3 Value";

                    // The rate, over-current and heatsink charts carry only Max and Value lines,
                    // so they get two center series instead of three.
                    RateChart.Series.Add(new Series(NAME_CENTER_MAX));
                    RateChart.Series.Add(new Series(NAME_CENTER_VAL));

                    S = OverCurrentChart.Series.FindByName("InnerMax");
                    S.LegendText = "Zone 1 Max";
                    S = OverCurrentChart.Series.FindByName("InnerValue");
                    S.LegendText = "Zone 1 Value";

                    S = OverCurrentChart.Series.FindByName("OuterMax");
                    S.LegendText = "Zone 3 Max";
                    S = OverCurrentChart.Series.FindByName("OuterValue");
                    S.LegendText = "Zone 3 Value";

                    OverCurrentChart.Series.Add(new Series(NAME_CENTER_MAX));
                    OverCurrentChart.Series.Add(new Series(NAME_CENTER_VAL));

                    S = LoadVoltageChart.Series.FindByName("InnerMax");
                    S.LegendText = "Zone 1 Max";
                    S = LoadVoltageChart.Series.FindByName("InnerMin");
                    S.LegendText = "Zone 1 Min";
                    S = LoadVoltageChart.Series.FindByName("InnerDelta");
                    S.LegendText = "Zone 1 Delta";

                    S = LoadVoltageChart.Series.FindByName("OuterMax");
                    S.LegendText = "Zone 3 Max";
                    S = LoadVoltageChart.Series.FindByName("OuterMin");
                    S.LegendText = "Zone 3 Min";
                    S = LoadVoltageChart.Series.FindByName("OuterDelta");
                    S.LegendText = "Zone 3 Delta";

                    LoadVoltageChart.Series.Add(new Series(NAME_CENTER_MAX));
                    LoadVoltageChart.Series.Add(new Series(NAME_CENTER_MIN));
                    LoadVoltageChart.Series.Add(new Series(NAME_CENTER_DELTA));

                    S = HeatsinkChart.Series.FindByName("InnerMax");
                    S.LegendText = "Zone 1 Max";
                    S = HeatsinkChart.Series.FindByName("InnerValue");
                    S.LegendText = "Zone 1 Value";

                    S = HeatsinkChart.Series.FindByName("OuterMax");
                    S.LegendText = "Zone 3 Max";
                    S = HeatsinkChart.Series.FindByName("OuterValue");
                    S.LegendText = "Zone 3 Value";

                    HeatsinkChart.Series.Add(new Series(NAME_CENTER_MAX));
                    HeatsinkChart.Series.Add(new Series(NAME_CENTER_VAL));
                }

                // Every series, including the added center ones, uses its legend text as its
                // tooltip, or its name when the legend text is empty, and is drawn as a line of
                // width 3.
                foreach (Series s in ZoneToZoneChart.Series)
                {
                    if (s.LegendText != String.Empty)
                        s.ToolTip = s.LegendText;
                    else
                        s.ToolTip = s.Name;
                    s.BorderWidth = 3;
                    s.ChartType = SeriesChartType.Line;
                }
                foreach (Series s in ZoneToTcChart.Series)
                {
                    if (s.LegendText != String.Empty)
                        s.ToolTip = s.LegendText;
                    else
                        s.ToolTip = s.Name;
                    s.BorderWidth = 3;
                    s.ChartType = SeriesChartType.Line;
                }
                foreach (Series s in RateChart.Series)
                {
                    if (s.LegendText != String.Empty)
                        s.ToolTip = s.LegendText;
                    else
                        s.ToolTip = s.Name;
                    s.BorderWidth = 3;
                    s.ChartType = SeriesChartType.Line;
                }
                foreach (Series s in OverCurrentChart.Series)
                {
                    if (s.LegendText != String.Empty)
                        s.ToolTip = s.LegendText;
                    else
                        s.ToolTip = s.Name;
                    s.BorderWidth = 3;
                    s.ChartType = SeriesChartType.Line;
                }
                foreach (Series s in LoadVoltageChart.Series)
                {
                    if (s.LegendText != String.Empty)
                        s.ToolTip = s.LegendText;
                    else
                        s.ToolTip = s.Name;
                    s.BorderWidth = 3;
                    s.ChartType = SeriesChartType.Line;
                }
                foreach (Series s in HeatsinkChart.Series)
                {
                    if (s.LegendText != String.Empty)
                        s.ToolTip = s.LegendText;
                    else
                        s.ToolTip = s.Name;
                    s.BorderWidth = 3;
                    s.ChartType = SeriesChartType.Line;
                }
            }
        }

        /// <summary>
        /// Decodes one channel's override bit word into separate boolean flags on that channel's
        /// record.
        /// </summary>
        public void ReadResponse(Transaction Trans)
        {
            int index = 0;

            // Instances above 8 are ignored because only eight channel records exist.
            if (Trans.Instance > 8)
                return;

            // The channel index comes from the last point in the list. With an empty list it stays
            // 0, and channel 1 is decoded.
            foreach(CmiPoint p in Trans.PointsList)
            {
                index = p.Instance - 1;
            }
            // The null check comes after the points are read, so a reply that arrives before Setup
            // is dropped here.
            if (Data == null) 
                return; 
            // Each flag is rewritten on every call, so a cleared bit clears its flag. Example:
            // OverRideBits 0x10000014 sets RateOverride (0x04), ZoneZoneOverride (0x10) and
            // FullOverride (bit 28), and clears the other four flags.
            if ((Data[index].OverRideBits & MASK_HEATSINK) == MASK_HEATSINK) Data[index].HeatSinkOverride = true;
            else Data[index].HeatSinkOverride = false;
            if ((Data[index].OverRideBits & MASK_OVER_TEMP) == MASK_OVER_TEMP) Data[index].OverTempOverride = true;
            else Data[index].OverTempOverride = false;
            if ((Data[index].OverRideBits & MASK_RATE) == MASK_RATE) Data[index].RateOverride = true;
            else Data[index].RateOverride = false;
            if ((Data[index].OverRideBits & MASK_ZONE_TC) == MASK_ZONE_TC) Data[index].ZoneTcOverride = true;
            else Data[index].ZoneTcOverride = false;
            if ((Data[index].OverRideBits & MASK_ZONE_ZONE) == MASK_ZONE_ZONE) Data[index].ZoneZoneOverride = true;
            else Data[index].ZoneZoneOverride = false;
            // The TC runaway bit drives ZoneMasterOverride.
            if ((Data[index].OverRideBits & MASK_TC_RUNAWAY) == MASK_TC_RUNAWAY) Data[index].ZoneMasterOverride = true;
            else Data[index].ZoneMasterOverride = false;
            if ((Data[index].OverRideBits & MASK_ALL) == MASK_ALL) Data[index].FullOverride = true;
            else Data[index].FullOverride = false;
        }

         /// <summary>
         /// Stores the digital-input state and the hardware trip threshold from one DIO reply.
         /// </summary>
         public void ReadDioResponse(Transaction Trans)
        {
            // Only instances 1 to 6 are stored; higher instances are dropped.
            if (Trans.Instance > 6)
                return;
            int index = Trans.Instance - 1;
            foreach (CmiPoint point in Trans.PointsList)
            {
                // Points with any member other than 7 or 14 are ignored.
                switch (point.Member)
                {
                    case 7:  // 6.5 DI
                        // Stored per instance, so instance 3 writes DioState[2].
                        DioState[index] = point.UInt16Value;
                        break;
                    case 14:  // Hw Trip Threshold
                        HwTripLevel = point.UInt32Value;
                        break;
                }
            }
        }

        public void Refresh()
        {
            // The grid is refreshed before the charts.
            RefreshGrid();
            RefreshCharts();
        }

        /// <summary>
        /// Starts a read of class 132 for one instance. When is compared without regard to case,
        /// and any value other than NOW or WHENVISIBLE does nothing.
        /// </summary>
        public void DoPoll(byte Instance, string When)
        {
            // Any exception thrown while queuing is swallowed, so the caller gets no sign that a
            // poll failed.
            try
            {
                if (DeviceRef != null)
                {
                    if (When.ToUpper() == "NOW")
                    {
                        // NOW passes no callback, so this reply is not routed to ReadResponse.
                        DeviceRef.ReadClassOptimally(132, 0, Instance);
                    }
                    if (When.ToUpper() == "WHENVISIBLE")
                    {
                        // While the grid is visible, every call does a full read that ReadResponse
                        // decodes.
                        if (Grid.Visible)
                        {
                            DeviceRef.ReadClassOptimally(132, 0, Instance, ReadResponse);
                        }
                        else
                        {
                            // v4.6.43 - Grab live values when UI is not visible.
                            PollLiveOnly( Instance );

                            // v4.6.40 - Not visible - do a poll of all values every 40 ticks
                            if(BackGroundPollingTimer[Instance]++ > 40)
                            {
                                // The test sees the count before it is raised. Starting from 0,
                                // calls 1 to 41 only raise it; call 42 finds 41 > 40, does the
                                // full read and resets the count to 0.
                                DeviceRef.ReadClassOptimally(132, 0, Instance, ReadResponse);
                                BackGroundPollingTimer[Instance] = 0;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads only the two zones' internal temperatures while the grid is hidden. Any Instance
        /// above 1 returns at once.
        /// </summary>
        private void PollLiveOnly(byte Instance)
        {
            if (Instance > 1)
                return;
            // One attribute, Value, is read for each member listed below.
            List<AttributeId> members = new List<AttributeId>();
            members.Add(AttributeId.Value);

            List<Cmi> cmiInfo = new List<Cmi>();
            // Both requests target instance 1 whatever Instance was passed, so an Instance of 0
            // also reads instance 1.
            Cmi Cmi = default(Cmi);
            Cmi.ClassId = 132;
            Cmi.MemberId = 2; // inner zone internal temp
            Cmi.InstanceId = 1;
            cmiInfo.Add(Cmi);
            // Cmi is reset with default before the second entry so that no field from the first
            // entry carries over.
            Cmi = default(Cmi);
            Cmi.ClassId = 132;
            Cmi.MemberId = 47; // outer zone internal temp
            Cmi.InstanceId = 1;
            cmiInfo.Add(Cmi);

            // Replies go to HandleResposne, which does nothing with them.
            DeviceRef.ReadRandom(cmiInfo, members, HandleResposne);
        }
        private void HandleResposne(Transaction Trans)
        {
        }
        public void DisplayModelState(byte State)
        {
        }

        /// <summary>
        /// Maps model states 0 to 3 to names; any other value gives "???".
        /// </summary>
        private string ModelStateToString(Byte State)
        {
            switch (State)
            {
                case 0: return "Off";
                case 1: return "Starting";
                case 2: return "Running";
                case 3: return "Faulted";
                default: return "???";
            }
        }

        /// <summary>
        /// Any nonzero value reads as "Fault", and zero reads as "Ok".
        /// </summary>
        private string FaultToString(Byte Value)
        {
            if (Value != 0)
                return "Fault";
            return "Ok";
        }
        /// <summary>
        /// Builds a list of fault names, each followed by a space. Example: 0x0011 gives "Zone-Zone
        /// Rate ".
        /// </summary>
        private string FaultAsString(uint FaultBits)
        {
            string faults = "";

            if (FaultBits == 0)
                return "None";
            else
            {
                // Names appear in test order, not bit order. For example, 0x0003 gives "Zone-Zone
                // HW OverCurrent " because the hardware over-current bit is checked last.
                if ((FaultBits & ZoneToZoneDelta) == ZoneToZoneDelta) faults += "Zone-Zone ";
                if ((FaultBits & ZoneToTcDelta) == ZoneToTcDelta) faults += "Zone-TC ";
                if ((FaultBits & LineVoltageTooHigh) == LineVoltageTooHigh) faults += "LineVolts ";
                if ((FaultBits & Rate) == Rate) faults += "Rate ";
                if ((FaultBits & OverTemp) == OverTemp) faults += "OverTemp ";
                if ((FaultBits & HeatsinkTooHot) == HeatsinkTooHot) faults += "HtSink ";
                if ((FaultBits & OverCurrent) == OverCurrent) faults += "OverCurrent ";
                // Hw over current
                if ((FaultBits & HwOverCurrent) == HwOverCurrent) faults += "HW OverCurrent ";

                // A nonzero word with none of the eight known bits set, such as 0x0100, also
                // yields "None".
                if (faults == "")
                    faults = "None";
                return faults;
            }
        }

        /// <summary>
        /// Zero gives green. A nonzero value gives yellow when FaultEnabled is exactly "Disabled",
        /// with case counting, and light salmon for any other text.
        /// </summary>
        private Color FaultToColor(Byte Value, string FaultEnabled)
        {
            if (Value != 0)
                if (FaultEnabled == "Disabled")
                    return Color.Yellow;
                else
                    return Color.LightSalmon;
            return Color.LightGreen;
        }

        public void WriteChanges()
        {
            SaveChanges();
        }

        public void ClearChanges()
        {
            ClearGrid(Grid);
        }

        /// <summary>
        /// Only turns red text black in every cell; cell values are untouched. The parameter hides
        /// the Grid field, so any grid can be passed in.
        /// </summary>
        public void ClearGrid(DataGridView Grid)
        {
            foreach (DataGridViewRow Row in Grid.Rows)
            {
                foreach (DataGridViewCell Cell in Row.Cells)
                {
                    if (Cell.Style.ForeColor == Color.Red)
                    {
                        Cell.Style.ForeColor = Color.Black;
                    }
                }
            }
        }

        /// <summary>
        /// Queues a WriteSingle of a float to one member of class 132 on the given instance. It
        /// returns without queuing when no device is set.
        /// </summary>
        private void WriteMember(byte MemberNumber, byte Instance, float Value)
        {
            Transaction Trans = new Transaction();
            if (DeviceRef == null)
                return;
            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 132;
            Trans.ReadCallback = WriteMemberResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 132;
            Trans.Device = DeviceRef;
            // The Watbus address and connection are always filled in; the EtherCAT address is set
            // only when an EtherCAT device exists.
            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            Trans.DataType = "Float";
            Trans.FloatValue = Value;
            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            Trans.Connection = DeviceRef.MyWatbusConnection;
            // The write is only queued here. Its reply goes to WriteMemberResponse, which ignores
            // it, so no result or error reaches this class.
            DeviceRef.TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Works like WriteMember but sends one unsigned byte typed "UByte".
        /// </summary>
        private void WriteMemberByte(byte MemberNumber, byte Instance, byte Value)
        {
            Transaction Trans = new Transaction();
            if (DeviceRef == null)
                return;
            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 132;
            Trans.ReadCallback = WriteMemberResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 132;
            Trans.Device = DeviceRef;
            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            Trans.DataType = "UByte";
            Trans.ByteValue = Value;
            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            Trans.Connection = DeviceRef.MyWatbusConnection;
            DeviceRef.TransManagerRef.QueueRequest(Trans);
        }

        private void WriteMemberResponse(Transaction Trans)
        {
        }

        /// <summary>
        /// Works like WriteMember but sends an unsigned 32-bit value typed "ULong".
        /// </summary>
        private void WriteMemberLong(byte MemberNumber, byte Instance, uint Value)
        {
            Transaction Trans = new Transaction();
            if (DeviceRef == null)
                return;
            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 132;
            Trans.ReadCallback = WriteMemberResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 132;
            Trans.Device = DeviceRef;
            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            Trans.DataType = "ULong";
            Trans.ULongValue = Value;
            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            Trans.Connection = DeviceRef.MyWatbusConnection;
            DeviceRef.TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Each call builds a new fault log object for the current device and drops the reference
        /// to the previous one.
        /// </summary>
        public void ViewFaultLog()
        {
            FaultLog = new FaultLogClass(DeviceRef);
        }
    }
}
