/*
 * Shows and edits the protection settings of a device with inner and outer instances (1 and 2) in
 * a DataGridView and up to six charts. Setup builds per-channel and DIO lists and SetupGrid adds
 * the rows. DoPoll asks the device for reads, and Refresh copies the looked-up parameter values
 * into the grid, then appends a time-stamped sample to each chart. Cells the user edits turn red,
 * which RefreshGrid treats as pending and leaves alone until SaveChanges writes them through the
 * member object held in each cell's Tag and turns them black. Override commands take the same
 * path, with a bit mask in the Tag.
 */
using Talvevan.IxvaTix;
using Talvevan.EZZone.Watbus;
using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Holds the grid, chart and device references the caller assigns, plus the row indexes that
    /// SetupGrid fills. Grid and DeviceRef must both be set before Setup, because SetupGrid looks
    /// up device parameters as soon as it sees a non-null Grid.
    /// </summary>
    public class ProtectionClass
    {
        /// <summary>
        /// Column indexes into every grid row. They must match the column order of the grid the
        /// caller supplies, since rows are addressed only by these positions. SetupGrid writes the
        /// name and units with the literal indexes 0 and 4, the same positions as COL_NAME and
        /// COL_UNITS.
        /// </summary>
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
        const int COL_OVERRIDE_COMMAND= 15;

        /// <summary>
        /// Bits of the override word. GetOverrideStatus, GetOverrideColor and ChangeOverrideValue
        /// test or change a bit by matching the word against one of these masks, and RefreshGrid
        /// stores each row's mask in its override command cell's Tag. The uint type matters,
        /// because ChangeOverrideValue accepts only a Tag that is a boxed uint.
        /// </summary>
        const uint MASK_HEATSINK = 0x0001;
        const uint MASK_OVER_TEMP = 0x0002;
        const uint MASK_RATE = 0x0004;
        const uint MASK_ZONE_TC = 0x0008;
        const uint MASK_ZONE_ZONE = 0x0010;
        const uint MASK_TC_RUNAWAY = 0x0020;
        const uint MASK_OVER_CURRENT = 0x0040;
        const uint MASK_LINE_VOLTAGE = 0x0080;
        const uint MASK_LOAD_VOLTAGE = 0x0100;
        const uint MASK_FILAMENT = 0x0200;
        /// <summary>
        /// Tested only in ReadResponse, where it sets FullOverride. Its bit lies far above the
        /// single-fault masks 0x0001 to 0x0200, so it cannot overlap any of them.
        /// </summary>
        const uint MASK_ALL = 0x10000000;



        // Special case single bit masks used for special case fault messages.
        const ushort ZoneToZoneDelta = 1;
        const ushort HwOverCurrent = 0x0002; // Warning that there are shorted SCR's
        const ushort ZoneToTcDelta = 0x0004;
        const ushort LineVoltageTooHigh = 0x0008;
        const ushort Rate = 0x0010;
        const ushort OverTemp = 0x0020;
        const ushort HeatsinkTooHot = 0x0040;
        const ushort OverCurrent = 0x0080;

        const uint MASK_HEATSINK_OUTER = 0x0001;
   


        private Color ColorNormal = Color.Black;
        /// <summary>
        /// Stored by SetWarningNumberBase. RefreshGrid formats the warning words in hex whatever
        /// this holds.
        /// </summary>
        public string WarningNumberBase = "Hex";

        /// <summary>
        /// Assigned by the caller. It must be set before Setup for any rows to appear. RefreshGrid
        /// and SaveChanges then reach its cells through the ROW_ and COL_ indexes.
        /// </summary>
        public DataGridView Grid;
        /// <summary>
        /// Optional charts. Each Refresh...Chart method returns early when its chart is null, and
        /// otherwise expects the named series listed in that method.
        /// </summary>
        public Chart ZoneToZoneChart;
        public Chart ZoneToTcChart;
        public Chart RateChart;
        public Chart LoadVoltageChart;
        public Chart OverCurrentChart;
        public Chart HeatsinkChart;

        /// <summary>
        /// Per-channel override flags. Setup creates eight entries, and ReadResponse indexes them
        /// by point instance minus one, so instances 1 to 8 map to entries 0 to 7.
        /// </summary>
        public List<ProtectionChannelClass> Data;
        public DeviceClass DeviceRef;
        /// <summary>
        /// Latest 16-bit value per DIO, filled by ReadDioResponse for instances 1 to 6 at positions
        /// 0 to 5. Setup creates the twelve slots, so it must run before any DIO response arrives.
        /// </summary>
        public List<UInt16> DioState;
        /// <summary>
        /// Set from member 14 of a DIO response. Every DIO instance writes to this one field, so
        /// the instance that replied last wins.
        /// </summary>
        public uint HwTripLevel;
        /// <summary>
        /// Replaced with a new object on each ViewFaultLog call.
        /// </summary>
        FaultLogClass FaultLog;

        /// <summary>
        /// Decided in SetupGrid from whether the device has parameter (0x84, 0x61, 0x01). It shows
        /// or hides the two warning columns and gates every warning block in RefreshGrid.
        /// </summary>
        public bool HasWarnings;
        /// <summary>
        /// Copies of the fault word and the two warning words as last read by RefreshGrid. When a
        /// refresh aborts before reaching them, they keep their previous values.
        /// </summary>
        public UInt16 FaultBits;
        public UInt32 InnerWarningBits;
        public UInt32 OuterWarningBits;

        /// <summary>
        /// Counts calls before the charts start drawing; see RefreshCharts.
        /// </summary>
        int ChartDelay;

        /// <summary>
        /// Row positions returned by Rows.Add in SetupGrid. They stay 0 until assigned, so the
        /// filament fields point at the first row when the filament rows are not created.
        /// RefreshGrid tests a filament parameter before writing to those rows.
        /// </summary>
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

        /// <summary>
        /// One poll counter per instance. DoPoll uses it to decide when a hidden grid still gets a
        /// full read. SetupGrid staggers the starting values of the first three so those instances
        /// do not fall due on the same call.
        /// </summary>
        int[] BackGroundPollingTimer = new int[4];
        /// <summary>
        /// Must run once, after Grid and DeviceRef are assigned. It creates the eight channel
        /// entries and twelve DIO slots, then builds the grid rows. A second call would add another
        /// full set of rows and a second CellEndEdit handler, because SetupGrid does not clear the
        /// grid first.
        /// </summary>
        public void Setup()
        {
            Data = new List<ProtectionChannelClass>();
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());

            // Twelve slots are created, though ReadDioResponse fills only the first six.
            DioState = new List<UInt16>();
            DioState.Add(0); // DIO 1
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);  // DIO 9
            DioState.Add(0); // DIO 10
            DioState.Add(0);
            DioState.Add(0);

            // Runs after both lists exist. SetupGrid returns at once when Grid is null, which
            // leaves the lists ready without any rows.
            SetupGrid();


        }
        /// <summary>
        /// Callback for a full class read. It picks a channel from the points in the reply and
        /// recomputes that channel's boolean override flags from the OverRideBits already stored on
        /// the entry. OverRideBits itself is not changed here.
        /// </summary>
        public void ReadResponse(Transaction Trans)
        {
            int Channel = 0;
            // Instances above 8 are dropped, matching the eight entries Setup creates.
            if (Trans.Instance > 8) return;
            // Channel ends as the instance of the last point in the list minus one. For example, a
            // last point with instance 3 gives Channel 2, and an empty list leaves Channel at 0.
            foreach (CmiPoint Point in Trans.PointsList)
            {
                Channel = Point.Instance - 1;               
            }
            // Guards against a reply that arrives before Setup has created the list.
            if(Data == null) return;
          
            // Each flag is true only when its mask bit is set. For example, OverRideBits 0x0006
            // makes OverTempOverride and RateOverride true and the others false.
            if ((Data[Channel].OverRideBits & MASK_HEATSINK) == MASK_HEATSINK)
              Data[Channel].HeatSinkOverride = true;
            else
              Data[Channel].HeatSinkOverride = false;

            if ((Data[Channel].OverRideBits & MASK_OVER_TEMP) == MASK_OVER_TEMP)
                Data[Channel].OverTempOverride = true;
            else
                Data[Channel].OverTempOverride = false;

            if ((Data[Channel].OverRideBits & MASK_RATE) == MASK_RATE)
                Data[Channel].RateOverride = true;
            else
                Data[Channel].RateOverride = false;

            if ((Data[Channel].OverRideBits & MASK_ZONE_TC) == MASK_ZONE_TC)
                Data[Channel].ZoneTcOverride = true;
            else
                Data[Channel].ZoneTcOverride = false;

            if ((Data[Channel].OverRideBits & MASK_ZONE_ZONE) == MASK_ZONE_ZONE)
                Data[Channel].ZoneZoneOverride = true;
            else
                Data[Channel].ZoneZoneOverride = false;

            // The TC-runaway bit feeds ZoneMasterOverride.
            if ((Data[Channel].OverRideBits & MASK_TC_RUNAWAY) == MASK_TC_RUNAWAY)
                Data[Channel].ZoneMasterOverride = true;
            else
                Data[Channel].ZoneMasterOverride = false;

            // MASK_ALL is tested on its own, so FullOverride does not depend on the individual
            // fault bits.
            if ((Data[Channel].OverRideBits & MASK_ALL) == MASK_ALL)
                Data[Channel].FullOverride = true;
            else
                Data[Channel].FullOverride = false;
        }

        /// <summary>
        /// Callback for a DIO read. It stores member 7 as that DIO's state and member 14 as the
        /// hardware trip level, and ignores any other members in the reply.
        /// </summary>
        public void ReadDioResponse(Transaction Trans)
        {
            // Instances above 6 are ignored. Instance N goes to DioState slot N-1.
            if (Trans.Instance > 6) return;
            int Channel = Trans.Instance - 1;

            int ThisOne = Channel;
            foreach (CmiPoint Point in Trans.PointsList)
            {
                // Members other than 7 and 14 fall through the switch without effect.
                switch (Point.Member)
                {
                    case 7:
                        DioState[ThisOne] = Point.UInt16Value;
                        break;
                         
                    case 14:
                        HwTripLevel = Point.UInt32Value; 
                        break;
                }


            }
        }


        /// <summary>
        /// Refreshes the grid first, then the charts. Each part swallows its own exceptions, so a
        /// failure in the grid does not stop the charts.
        /// </summary>
        public void Refresh()
        {
            RefreshGrid();
            RefreshCharts();
        }

        /// <summary>
        /// Requests a read of class 132, the same value written as 0x84 elsewhere, for one
        /// instance. When is matched case-insensitively, and any string other than NOW or
        /// WHENVISIBLE does nothing. Every exception is swallowed, including the one a null Grid
        /// raises.
        /// </summary>
        public void DoPoll(byte Instance, string  When )
        {
            try
            {
                if (DeviceRef != null)
                {
                    // NOW reads without a callback, so its reply is not passed to ReadResponse.
                    if (When.ToUpper() == "NOW")
                    {
                        DeviceRef.ReadClassOptimally(132, 0, Instance);
                    }

                    // While the grid is shown, WHENVISIBLE does a full read with ReadResponse as
                    // callback. While the grid is hidden, each call asks for the live member only,
                    // and a full read comes roughly every 42 calls.
                    if (When.ToUpper() == "WHENVISIBLE")
                    {
                        if (this.Grid.Visible)
                        {
                            DeviceRef.ReadClassOptimally(132, 0, Instance, new Callback(ReadResponse));
                        }
                        else
                        {
                            PollLiveOnly(Instance);
                            // The post-increment compares the old count. Starting from 0, calls
                            // see 0 to 40 and skip; the 42nd call sees 41, reads, and resets the
                            // count to 0. With SetupGrid's start value 5 the first full read comes
                            // on call 37, and with 10 on call 32. There are four slots, so
                            // instance 4 or higher throws here and the catch drops the rest of
                            // that poll.
                            if (BackGroundPollingTimer[Instance]++ > 40)
                            {
                                DeviceRef.ReadClassOptimally(132, 0, Instance, new Callback(ReadResponse));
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
        /// Queues a ReadRandom of the value attribute for class 132 points on one instance. The
        /// reply goes to HandleResposne, whose body is empty, so nothing in this class handles it.
        /// </summary>
        private void PollLiveOnly(byte Instance)
        {
            Cmi Point;
            List<AttributeId> Values = new List<AttributeId>();
            Values.Add(AttributeId.Attr_Value);
            List<Cmi> CmiList = new List<Cmi>();

            Point = new Cmi();
            Point.ClassId = 132;        // Class
            Point.MemberId = 2;  // Inner Actual Temperature
            Point.InstanceId = Instance;

            Point = new Cmi();
            Point.ClassId = 132;        // Class
            Point.MemberId = 47;  // Override Bits
            Point.InstanceId = Instance;
            // CmiList receives this point, member 47. That is 0x2F, the member whose instance-1
            // value GetOverrideStatus reads.
            CmiList.Add(Point);

            DeviceRef.ReadRandom(CmiList,Values, new Callback(HandleResposne));
        }

        /// <summary>
        /// Reply handler for PollLiveOnly's read. Its body is empty.
        /// </summary>
        private void HandleResposne(Transaction Trans)
        {
        }
        public  void DisplayModelState(byte State)
        {
        }
        //
        // Convert the Model State to a string.
        //
        private string ModelStateToString(byte State)
        {
            // Maps model states 0 to 3 to text. Any other value yields three question marks.
            switch (State)
            {
                case 0:
                    return "Off";
                case 1:
                    return "Starting";
                case 2:
                    return "Running";
                case 3:
                    return "Faulted";
                default:
                    return "???";
            }
        }
        //
        // Convert the Fault State to a string.
        //
        private string FaultToString(byte Value)
        {
            // Any non-zero byte counts as a fault, and only 0 reads Ok.
            if (Value != 0)
                return "Fault";
            else
                return "Ok";

        }
        //
        // Convert the Fault State to a string.
        //
        private string FaultAsString(uint  FaultBits)
        {
            // Builds a space-separated list of fault names from the bits. For example, 0x0023
            // (bits 0, 1 and 5) gives "Zone-Zone OverTemp HW OverCurrent " with a trailing space.
            // Only bits 0 to 7 are named, so a non-zero word with only higher bits, such as
            // 0x0100, ends with an empty Result and returns "None".
            string Result = "";

            if (FaultBits == 0)
                return "None";
            else
            {
                if ((FaultBits & ZoneToZoneDelta  ) == ZoneToZoneDelta)// Bit 0
                    Result = Result + "Zone-Zone ";

                if ((FaultBits & ZoneToTcDelta) == ZoneToTcDelta) // Bit 2
                    Result = Result + "Zone-TC ";

                if ((FaultBits & LineVoltageTooHigh) == LineVoltageTooHigh) // Bit 3
                    Result = Result + "LineVolts ";

                if ((FaultBits & Rate) == Rate) // Bit 4
                    Result = Result + "Rate ";

                if ((FaultBits & OverTemp) == OverTemp) // Bit 5
                    Result = Result + "OverTemp ";

                if ((FaultBits & HeatsinkTooHot) == HeatsinkTooHot) // Bit 6
                    Result = Result + "HtSink ";

                if ((FaultBits & OverCurrent) == OverCurrent ) // Bit 7
                    Result = Result + "OverCurrent ";

                // Bit 1 is tested after all the others, so HW OverCurrent comes last in the list
                // whenever it is present.
                if ((FaultBits & HwOverCurrent) == HwOverCurrent) // Bit 1
                    Result = Result + "HW OverCurrent ";


                if (Result == "")
                    Result = "None";

                return Result;
            }
        }

        //
        // Convert the Fault State to a color.
        //
        private Color FaultToColor(byte Value  , string FaultEnabled)
        {
            // Zero gives light green. A non-zero value gives yellow when FaultEnabled is exactly
            // "Disabled" and light salmon for any other text. "Disabled" is the same string
            // GetOverrideStatus returns for an overridden mask.
            if (Value != 0)
                if (FaultEnabled == "Disabled")
                return Color.Yellow;
                else
                 return Color.LightSalmon;

            else
                return Color.LightGreen;

        }

        public void WriteChanges()
        {

        }

        public void ClearChanges()
        {
        }
        /// <summary>
        /// Discards pending edits by turning red text back to black in the grid passed in, which
        /// shadows the Grid field. For cells RefreshGrid fills, the typed text stays until the next
        /// refresh, which then overwrites it because the cell is no longer marked.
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
         /// Queues a WriteSingle of a float to one member of class 0x84 on the given instance. The
         /// transaction is filled with the Watbus address and connection and, when the device has
         /// one, the EtherCAT device and its fixed address. When DeviceRef is null nothing is
         /// queued; the Transaction built before that check is simply dropped.
         /// </summary>
         void WriteMember(byte MemberNumber, byte Instance, float Value)
        {
            Transaction  Trans = new Transaction();
 
            if (DeviceRef == null) return;

            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 0x84;
            Trans.ReadCallback = new Callback(WriteMemberResponse);      
            Trans.Member = MemberNumber;
            // CoeIndex is given the same value as the class.
            Trans.CoeIndex = 0x84;
            Trans.Device = DeviceRef;
            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            Trans.DataType = "Float";
            Trans.FloatValue = Value;
            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            // EcatAddress stays unset when the device has no EtherCAT device.
            if(Trans.EcatDevice != null)
            Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            Trans.Connection = DeviceRef.MyWatbusConnection;
            // The reply goes to WriteMemberResponse, which ignores it, so nothing here learns
            // whether the write took effect.
            DeviceRef.TransManagerRef.QueueRequest(Trans);

        }

         /// <summary>
         /// Builds the same transaction as WriteMember, but carries an unsigned byte in ByteValue
         /// under the UByte data type. The reply goes to the same empty WriteMemberResponse.
         /// </summary>
         void WriteMemberByte(byte MemberNumber, byte Instance, byte Value)
        {
            Transaction Trans = new Transaction();

            if (DeviceRef == null) return;

            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 0x84;
            Trans.ReadCallback = new Callback(WriteMemberResponse);
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 0x84;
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

        void WriteMemberResponse(Transaction Trans)
        {

        }

         /// <summary>
         /// Builds the same transaction as WriteMember, but carries a 32-bit unsigned value in
         /// ULongValue under the ULong data type.
         /// </summary>
         void WriteMemberLong (byte MemberNumber, byte Instance, UInt32  Value)
        {
            Transaction Trans = new Transaction();

            if (DeviceRef == null) return;

            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 0x84;
            Trans.ReadCallback = new Callback(WriteMemberResponse);
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 0x84;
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
        /// Creates a new FaultLogClass for the current device on each call, replacing any earlier
        /// one held in FaultLog.
        /// </summary>
        public void ViewFaultLog()
        {
            FaultLog = new FaultLogClass(DeviceRef);
        }

        /// <summary>
        /// Lays out the fixed rows and records their indexes. It returns when Grid is null;
        /// otherwise DeviceRef must be set, since the first step looks up a device parameter. Rows
        /// are added in a fixed order, so the ROW_ indexes follow that order, starting from the
        /// grid's current row count.
        /// </summary>
        public void SetupGrid()
        {
            if (Grid == null) return;

            // Warning support is detected by looking up (0x84, 0x61, 0x01). A null result means
            // the warning columns are hidden.
            if (DeviceRef.FindParamViaCMI(0x84, 0x61, 0x01) == null)
                HasWarnings = false;
            else
                HasWarnings = true;

            DataGridViewRow Row;
            int Index;
            // The grid is expected to sit in a TableLayoutPanel. The panel's first column is set
            // 130 units wider (1160 versus 1030) when the two warning columns are shown.
            TableLayoutPanel aPanel = Grid.Parent as TableLayoutPanel;

            if (HasWarnings == false)
            {
                Grid.Columns[COL_WARNING_HIGH].Visible = false;
                Grid.Columns[COL_WARNING_LOW].Visible = false;
                aPanel.ColumnStyles[0].Width = 1030;

            }

            else
            {
                Grid.Columns[COL_WARNING_HIGH].Visible = true;
                Grid.Columns[COL_WARNING_LOW].Visible = true;
                aPanel.ColumnStyles[0].Width = 1160;
            }


            // Staggered start counts for instances 0, 1 and 2; slot 3 keeps 0. DoPoll shows the
            // calls on which each first full read results.
            BackGroundPollingTimer[0] =  0;
            BackGroundPollingTimer[1] = 5;
            BackGroundPollingTimer[2] = 10;

            // Edits end in Grid_CellEditEnd, which marks the cell as pending.
            Grid.CellEndEdit += new DataGridViewCellEventHandler(Grid_CellEditEnd);
            // Each row follows the same pattern. Add a row, keep its index in a ROW_ field, write
            // the name into column 0 and the units into column 4, then replace the override
            // command cell with a fresh combo.
            Index = Grid.Rows.Add();
            ROW_INNER_OUTER_PV = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Inner to Outer PV";
            Row.Cells[4].Value = "Δ⁰C";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_OUTER_INNER_PV = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Outer to Inner PV";
            Row.Cells[4].Value = "Δ⁰C";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();


            // The two filament rows are created only when (0x84, 0x93, 0x01) is present.
            if (DeviceRef.FindParamViaCMI(0x84, 0x93, 0x01) != null)
            {
                Index = Grid.Rows.Add();
                ROW_INNER_OUTER_FILAMENT = Index;
                Row = Grid.Rows[Index];
                Row.Cells[0].Value = "Inner to Outer Filament";
                Row.Cells[4].Value = "Δ⁰C";
                Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

                Index = Grid.Rows.Add();
                ROW_OUTER_INNER_FILAMENT = Index;
                Row = Grid.Rows[Index];
                Row.Cells[0].Value = "Outer to Inner Filament";
                Row.Cells[4].Value = "Δ⁰C";
                Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            }

            Index = Grid.Rows.Add();
            ROW_INNER_TC = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Inner Filament to TC";
            Row.Cells[4].Value = "Δ⁰C";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_OUTER_TC = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Outer Filament to TC";
            Row.Cells[4].Value = "Δ⁰C";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_INNER_FILAMENT_RATE = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Inner FIlament Rate";
            Row.Cells[4].Value = "⁰C/min";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_OUTER_FILAMENT_RATE = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Outer Filament Rate";
            Row.Cells[4].Value = "⁰C/min";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_TC_RATE = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "TC3 Rate Inner";
            Row.Cells[4].Value = "⁰C/min";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_TC_RATE_OUTER = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "TC4 Rate Spare";
            Row.Cells[4].Value = "⁰C/min";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_INNER_OVER_CURRENT = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Inner Over-Current";
            Row.Cells[4].Value = "Amps";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_OUTER_OVER_CURRENT = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Outer Over-Current";
            Row.Cells[4].Value = "Amps";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_INNER_MAX_TEMP = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Inner Max Temp";
            Row.Cells[4].Value = "⁰C";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_OUTER_MAX_TEMP = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Outer Max Temp";
            Row.Cells[4].Value = "⁰C";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_INNER_LOAD_VOLTAGE = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Inner Load Voltage";
            Row.Cells[4].Value = "Volts";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_OUTER_LOAD_VOLTAGE = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Outer Load Voltage";
            Row.Cells[4].Value = "Volts";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_HEATSINK_TEMP = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "HeatSink Inner Temp";
            Row.Cells[4].Value = "⁰C";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_HEATSINK_OUTER_TEMP = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "HeatSink Outer Temp";
            Row.Cells[4].Value = "⁰C";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();


            Index = Grid.Rows.Add();
            ROW_INNER_LINE_VOLTAGE = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Inner Line Voltage";
            Row.Cells[4].Value = "VAC";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            Index = Grid.Rows.Add();
            ROW_OUTER_LINE_VOLTAGE = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Outer Line Voltage";
            Row.Cells[4].Value = "VAC";
            Row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();


            // The hardware over-current rows get no combo, so their override command cell keeps
            // the grid's default cell type.
            Index = Grid.Rows.Add();
            ROW_INNER_HW_OVER_CURRENT = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Inner HW Over-Current";
            Row.Cells[4].Value = "";

            Index = Grid.Rows.Add();
            ROW_OUTER_HW_OVER_CURRENT = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Outer HW Over-Current";
            Row.Cells[4].Value = "";



            // Summary rows for the fault word and the two warning words. RefreshGrid fills in
            // their status and hex value.
            Index = Grid.Rows.Add();
            ROW_FAULT_BITS = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Fault Bits";
            Row.Cells[4].Value = "";

            Index = Grid.Rows.Add();
            ROW_WARNING_BITS = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "InnerWarning Bits";
            Row.Cells[4].Value = "";

            Index = Grid.Rows.Add();
            ROW_OUTER_WARNING_BITS = Index;
            Row = Grid.Rows[Index];
            Row.Cells[0].Value = "Outer Warning Bits";
            Row.Cells[4].Value = ""; 
        }

        /// <summary>
        /// Marks a just-edited cell red, which the grid uses as its sign of a pending write. Combo
        /// cells are skipped, so override choices do not turn red here; SaveChanges tracks them by
        /// their non-empty value instead. The mark is set whenever an edit ends, even if the text
        /// is unchanged.
        /// </summary>
        void Grid_CellEditEnd(object sender, DataGridViewCellEventArgs e)
        {
            if (Grid.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewComboBoxCell) return;
            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.Red;

        }
         /// <summary>
         /// Copies current device parameter values into every row. Each row gets a status byte
         /// (driving status text and colour), the live and reference values, a delta, the limit
         /// cells and their Tags, and the override state for its mask. When HasWarnings is true it
         /// also gets warning thresholds and highlights. Everything sits in one try, so the first
         /// missing parameter, whose null lookup throws on .Value, silently stops the refresh and
         /// leaves later rows showing their previous values.
         /// </summary>
         public void RefreshGrid()
        {
           
            uint Inner;
            uint Outer;
            byte ByteValue;
            Color WarningColor = Color.LightYellow;
            // Without a device there is nothing to look up, and the grid keeps whatever it showed.
            if (DeviceRef == null) {
                return; 
            }



            try
            {
                Inner = DeviceRef.FindParamViaCMI(0x84, 0x53, 0x01).Value.UInt32;
                Outer = DeviceRef.FindParamViaCMI(0x84, 0x53, 0x02).Value.UInt32;

                // For the status byte, 0 gives OK on white. 1 gives FAULT and any other value
                // gives ???, both on light salmon.
                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x41 , 0x01).Value.Byte ;
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_STATUS].Value = GetStatusString(ByteValue);
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x81, 0x23, 0x01).Value.Float.ToString("F2");
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(0x81, 0x23, 0x02).Value.Float.ToString("F2");
                
                // The inner row's delta is instance 1 minus instance 2 of (0x81, 0x23). For
                // example, 250.00 and 247.50 give 2.50; the outer row subtracts the other way and
                // shows -2.50.
                float Delta = DeviceRef.FindParamViaCMI(0x81, 0x23, 0x01).Value.Float - DeviceRef.FindParamViaCMI(0x81, 0x23, 0x02).Value.Float;
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_DELTA].Value = Delta.ToString("F2");


                // Leading and lagging come from members 0x31 and 0x32, the same pair
                // RefreshZoneToZoneChart plots.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(0x84, 0x31, 0x01).Value.Float.ToString("F1");
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(0x84, 0x32, 0x01).Value.Float.ToString("F1");
                
                // Red text means the user has typed a value not yet saved, so the device value is
                // not written over it. The Tags below are still refreshed, so SaveChanges writes
                // through the current member object.
                if(Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x18, 0x01).Value.Float.ToString("F1");

                if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(0x84, 0x19, 0x01).Value.Float.ToString("F1");

                if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x1A, 0x01).Value.Float.ToString("F1");

                // Relax is filled only when the cell is not pending and the device has the member.
                // Otherwise the old text stays.
                if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_RELAX].Style.ForeColor != Color.Red)
                    if (DeviceRef.FindParamViaCMI(0x84, 0x12, 0x01) != null)
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x12, 0x01).Value.Float.ToString("F1");


                // The Tags hold the member objects that ChangeCellValue writes to. A null lookup
                // stores null here, and ChangeCellValue then skips that cell.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x18, 0x01);
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(0x84, 0x19, 0x01);
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x1A, 0x01);
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x12, 0x01);



                // Text and colour for this row's mask come from GetOverrideStatus and
                // GetOverrideColor. The mask is also stored in the command cell's Tag for
                // ChangeOverrideValue.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus   (MASK_ZONE_ZONE);
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_ZONE_ZONE);
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_ZONE_ZONE;




                // Warning thresholds follow the same pending-edit rule as the limits.
                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x70, 0x01).Value.Float.ToString("F1");
                    if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x80, 0x01).Value.Float.ToString("F1");


                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x70, 0x01);
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x80, 0x01);

                    // One warning-state byte drives both highlights. 0x01 highlights the high
                    // column, 0x02 the low column, and any other value leaves both white.
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x60, 0x01).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;


                    if (ByteValue == 0x02)
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Style.BackColor =  Color.White ;
                }






                // The outer row mirrors the inner row with the instances swapped: its value is
                // instance 2 and its reference instance 1.
                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x41, 0x02).Value.Byte;
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x81, 0x23, 0x02).Value.Float.ToString("F2");
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(0x81, 0x23, 0x01).Value.Float.ToString("F2");

                Delta = DeviceRef.FindParamViaCMI(0x81, 0x23, 0x02 ).Value.Float - DeviceRef.FindParamViaCMI(0x81, 0x23, 0x01).Value.Float;
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_DELTA].Value = Delta.ToString("F2");


                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(0x84, 0x31, 0x02).Value.Float.ToString("F1");
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(0x84, 0x32, 0x02).Value.Float.ToString("F1");

                if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MAX].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x18, 0x02).Value.Float.ToString("F1");;
                if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MIN].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(0x84, 0x19, 0x02).Value.Float.ToString("F1");;
                if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x1A, 0x02).Value.Float.ToString("F1");;
                
                // The outer relax cell is made read-only and written without the pending check or
                // a Tag. It shows the instance-2 value but cannot be edited or saved from here.
                Grid.Rows[ROW_OUTER_INNER_PV].Cells [COL_RELAX].ReadOnly = true;
                if (DeviceRef.FindParamViaCMI(0x84, 0x12, 0x02) != null)
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x12, 0x02).Value.Float.ToString("F1");


                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x18, 0x02);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(0x84, 0x19, 0x02);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x1A, 0x02);

                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_ZONE_ZONE);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_ZONE_ZONE);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_ZONE_ZONE;



                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x70, 0x02).Value.Float.ToString("F1");

                    if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x80, 0x02).Value.Float.ToString("F1");


                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x70, 0x02);
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x80, 0x02);

                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x60, 0x02).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Style.BackColor =  Color.White;


                    if (ByteValue == 0x02)
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                }



                // The inner filament block runs only when (0x84, 0x93, 0x01) exists, the same test
                // SetupGrid used to create its row.
                if (DeviceRef.FindParamViaCMI(0x84, 0x93, 0x01) != null)
                {
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x4B, 0x01).Value.Byte;
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x01).Value.Float.ToString("F2");
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x02).Value.Float.ToString("F2");

                    // Delta is member 0x05 instance 1 minus instance 2. The same member supplies
                    // the value of the filament-to-TC and max-temperature rows below.
                    Delta = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x01).Value.Float - DeviceRef.FindParamViaCMI(0x84, 0x05, 0x02).Value.Float;
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_DELTA].Value = Delta.ToString("F2");


                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(0x84, 0x93, 0x01).Value.Float.ToString("F1");
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(0x84, 0x94, 0x01).Value.Float.ToString("F1");


                    if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MAX].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x90, 0x01).Value.Float.ToString("F1"); 
                    if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MIN].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(0x84, 0x91, 0x01).Value.Float.ToString("F1"); 
                    if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x92, 0x01).Value.Float.ToString("F1"); 

                    if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_RELAX].Style.ForeColor != Color.Red)
                        if (DeviceRef.FindParamViaCMI(0x84, 0x12, 0x01) != null)
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x12, 0x01).Value.Float.ToString("F1");


                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x90, 0x01);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(0x84, 0x91, 0x01);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x92, 0x01);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x12, 0x01);

                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_FILAMENT);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_FILAMENT);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_FILAMENT;



                    if (HasWarnings == true)
                    {
                        if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x79, 0x01).Value.Float.ToString("F1");

                        if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x83, 0x01).Value.Float.ToString("F1");

                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x79, 0x01);
                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x83, 0x01);

                        ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x69, 0x01).Value.Byte;
                        if (ByteValue == 0x01)
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        else
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;


                        if (ByteValue == 0x02)
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        else
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                    }
                }



                // The outer filament block is gated on the instance-2 member (0x84, 0x93, 0x02).
                if (DeviceRef.FindParamViaCMI(0x84, 0x93, 0x02) != null)
                {
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x4B, 0x02).Value.Byte;
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x02).Value.Float.ToString("F2"); ;
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x01).Value.Float.ToString("F2"); ;

                    Delta = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x02).Value.Float - DeviceRef.FindParamViaCMI(0x84, 0x05, 0x01).Value.Float;
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_DELTA].Value = Delta.ToString("F2");


                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(0x84, 0x93, 0x02).Value.Float.ToString("F1");
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(0x84, 0x94, 0x02).Value.Float.ToString("F1");


                    if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MAX].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x90, 0x02).Value.Float.ToString("F1");;
                    if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MIN].Style.ForeColor != Color.Red)  
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(0x84, 0x91, 0x02).Value.Float.ToString("F1");;
                    if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x92, 0x02).Value.Float.ToString("F1");;

                    // As in the outer PV row, relax here is read-only and carries no Tag.
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_RELAX].ReadOnly = true;
                    if (DeviceRef.FindParamViaCMI(0x84, 0x12, 0x02) != null)
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x12, 0x02).Value.Float.ToString("F1");


                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x90, 0x02);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(0x84, 0x91, 0x02);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x92, 0x02);


                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_FILAMENT);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_FILAMENT);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_FILAMENT;

                    if (HasWarnings == true)
                    {
                        if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x79, 0x02).Value.Float.ToString("F1");

                        if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red) 
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x83, 0x02).Value.Float.ToString("F1");


                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x79, 0x02);
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x83, 0x02);

                        ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x69, 0x02).Value.Byte;
                        if (ByteValue == 0x01)
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        else
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;


                        if (ByteValue == 0x02)
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        else
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                    }






                }

                //------------------------



                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x42, 0x01).Value.Byte;

                // From here on, each row pair reads its status byte from its own member, for
                // instance 1 and then instance 2. The members are 0x42 (filament to TC), 0x44,
                // 0x46, 0x43, 0x47, 0x4A, 0x45, 0x48 and 0x49.
                Grid.Rows[ROW_INNER_TC].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_INNER_TC].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_INNER_TC].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x01).Value.Float.ToString("F2");
                Grid.Rows[ROW_INNER_TC].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x06, 0x01).Value.Float.ToString("F2");

                // The TC rows take their delta straight from member 0x33 rather than computing it.
                // The zone-to-TC chart plots the same member.
                Grid.Rows[ROW_INNER_TC].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(0x84, 0x33, 0x01).Value.Float.ToString("F1");


                // These rows blank the leading and lagging cells.
                Grid.Rows[ROW_INNER_TC].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_TC].Cells[COL_LAGGING].Value = "";

                if (Grid.Rows[ROW_INNER_TC].Cells[COL_MAX].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_INNER_TC].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x1E, 0x01).Value.Float.ToString("F1");;
                if (Grid.Rows[ROW_INNER_TC].Cells[COL_MIN].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_INNER_TC].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(0x84, 0x1F, 0x01).Value.Float.ToString("F1");;
                if (Grid.Rows[ROW_INNER_TC].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_INNER_TC].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x20, 0x01).Value.Float.ToString("F1");;

                if (Grid.Rows[ROW_INNER_TC].Cells[COL_RELAX].Style.ForeColor != Color.Red)
                    if (DeviceRef.FindParamViaCMI(0x84, 0x13, 0x01) != null)
                        Grid.Rows[ROW_INNER_TC].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x13, 0x01).Value.Float.ToString("F1");


                Grid.Rows[ROW_INNER_TC].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x1E, 0x01);
                Grid.Rows[ROW_INNER_TC].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(0x84, 0x1F, 0x01);
                Grid.Rows[ROW_INNER_TC].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x20, 0x01);
                Grid.Rows[ROW_INNER_TC].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x13, 0x01);


                Grid.Rows[ROW_INNER_TC].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_ZONE_TC);
                Grid.Rows[ROW_INNER_TC].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_ZONE_TC);
                Grid.Rows[ROW_INNER_TC].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_ZONE_TC;



                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x71, 0x01).Value.Float.ToString("F1");

                    if (Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x81, 0x01).Value.Float.ToString("F1");


                    Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x71, 0x01);
                    Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x81, 0x01);

                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x61, 0x01).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;


                    if (ByteValue == 0x02)
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                }





                //-------------------------
                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x42, 0x02).Value.Byte;

                Grid.Rows[ROW_OUTER_TC].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_OUTER_TC].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x02).Value.Float.ToString("F2"); ;
                Grid.Rows[ROW_OUTER_TC].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x06, 0x02).Value.Float.ToString("F2");

                Grid.Rows[ROW_OUTER_TC].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(0x84, 0x33, 0x02).Value.Float.ToString("F1");


                Grid.Rows[ROW_OUTER_TC].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_TC].Cells[COL_LAGGING].Value = "";

                if (Grid.Rows[ROW_OUTER_TC].Cells[COL_MAX].Style.ForeColor != Color.Red) 
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x1E, 0x02).Value.Float.ToString("F1");;
                if (Grid.Rows[ROW_OUTER_TC].Cells[COL_MIN].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(0x84, 0x1F, 0x02).Value.Float.ToString("F1");;
                if (Grid.Rows[ROW_OUTER_TC].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x20, 0x02).Value.Float.ToString("F1");;
                
                Grid.Rows[ROW_OUTER_TC].Cells[COL_RELAX].ReadOnly = true;
                if (DeviceRef.FindParamViaCMI(0x84, 0x13, 0x02) != null)
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x13, 0x02).Value.Float.ToString("F1");


                Grid.Rows[ROW_OUTER_TC].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x1E, 0x02);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(0x84, 0x1F, 0x02);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x20, 0x02);

                Grid.Rows[ROW_OUTER_TC].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_ZONE_TC);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_ZONE_TC);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_ZONE_TC;



                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x71, 0x02).Value.Float.ToString("F1");

                    if (Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x81, 0x02).Value.Float.ToString("F1");


                    Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x71, 0x02);
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x81, 0x02);

                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x61, 0x02).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Style.BackColor =  Color.White;


                    if (ByteValue == 0x02)
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                }








                // Filament rate rows read their status from member 0x44.
                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x44, 0x01).Value.Byte;

                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                // The value comes from member 0x08, the figure RefreshRateChart plots. Rate rows
                // have no reference value.
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x08, 0x01).Value.Float.ToString("F2"); ;

                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(0x84, 0x35, 0x01).Value.Float.ToString("F2");



                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_LAGGING].Value = "";

                if (Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_MAX].Style.ForeColor != Color.Red) 
                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x23, 0x01).Value.Float.ToString("F1");
                // Rate rows have no minimum. The min cell is blanked on each refresh and gets no
                // Tag, so an edit typed there is dropped at save time.
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_DELAY].Style.ForeColor != Color.Red) 
                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x24, 0x01).Value.Float.ToString("F1");;
                
                if (Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_RELAX].Style.ForeColor != Color.Red)
                    if (DeviceRef.FindParamViaCMI(0x84, 0x14, 0x01) != null )
                        Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x14, 0x01).Value.Float.ToString("F1");

                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x23, 0x01);
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x24, 0x01);
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x14, 0x01);


                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_RATE);
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_RATE);
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_RATE;

                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x73, 0x01).Value.Float.ToString("F1");
                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x73, 0x01);

                    // Rate rows have only a high warning: the low cell is blanked and only state
                    // 0x01 is tested.
                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_LOW].Value = "";
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x63, 0x01).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                }



                // The outer filament rate row repeats the inner row for instance 2. Its relax cell
                // is made read-only below.
                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x44, 0x02).Value.Byte;

                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x08, 0x02).Value.Float.ToString("F2"); ;

                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(0x84, 0x35, 0x02).Value.Float.ToString("F2");


                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_LAGGING].Value = "";

                if (Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_MAX].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x23, 0x02).Value.Float.ToString("F1");  
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x24, 0x02).Value.Float.ToString("F1");;
                
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_RELAX].ReadOnly = true;
                if (DeviceRef.FindParamViaCMI(0x84, 0x14, 0x02) != null)
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x14, 0x02).Value.Float.ToString("F1");


                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x23, 0x02);
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x24, 0x02);


                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_RATE);
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_RATE);
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_RATE;


                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x73, 0x02).Value.Float.ToString("F1");
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x73, 0x02);
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_LOW].Value = "";
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x63, 0x02).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                }
                //-----------------


                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x46, 0x01).Value.Byte;

                Grid.Rows[ROW_TC_RATE].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_TC_RATE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                // The TC rate pair reads its value from member 0x37, its delta from 0x35, its
                // limit from 0x2B and its delay from 0x2C. It uses the TC-runaway mask for its
                // override.
                Grid.Rows[ROW_TC_RATE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x37, 0x01).Value.Float.ToString("F2"); ;

                Grid.Rows[ROW_TC_RATE].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(0x84, 0x35, 0x01).Value.Float.ToString("F2");


                Grid.Rows[ROW_TC_RATE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_TC_RATE].Cells[COL_LAGGING].Value = "";

                if (Grid.Rows[ROW_TC_RATE].Cells[COL_MAX].Style.ForeColor != Color.Red) 
                    Grid.Rows[ROW_TC_RATE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x2B, 0x01).Value.Float.ToString("F1");  
                // As with the other single-limit rows, the min cell is blanked and has no Tag.
                Grid.Rows[ROW_TC_RATE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_TC_RATE].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_TC_RATE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x2C, 0x01).Value.Float.ToString("F1");;


                Grid.Rows[ROW_TC_RATE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x2B, 0x01);
                Grid.Rows[ROW_TC_RATE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x2C, 0x01);


                Grid.Rows[ROW_TC_RATE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_TC_RUNAWAY);
                Grid.Rows[ROW_TC_RATE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_TC_RUNAWAY);
                Grid.Rows[ROW_TC_RATE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_TC_RUNAWAY;



                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x74, 0x01).Value.Float.ToString("F1");
                    Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x74, 0x01);
                    Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_LOW].Value = "";

                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x64, 0x01).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                }


                //-------------------

                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x46, 0x02).Value.Byte;

                // The TC4 row uses instance 2 of the TC-rate members.
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x37, 0x02).Value.Float.ToString("F2"); ;

                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(0x84, 0x35, 0x02).Value.Float.ToString("F2");


                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_LAGGING].Value = "";

                if (Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_MAX].Style.ForeColor != Color.Red) 
                    Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x2B, 0x02).Value.Float.ToString("F1");  
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x2C, 0x02).Value.Float.ToString("F1");;

                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x2B, 0x02);
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x2C, 0x02);


                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_TC_RUNAWAY);
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_TC_RUNAWAY);
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_TC_RUNAWAY;

                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x74, 0x02).Value.Float.ToString("F1");
                    Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x74, 0x02);
                    Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_LOW].Value = "";
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x64, 0x02).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                }






                //--------------------

                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x43, 0x01).Value.Byte;

                // Max-temperature rows show member 0x05 as value and 0x34 as delta. They have only
                // a maximum (0x21) and a delay (0x22).
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x01).Value.Float.ToString("F2"); ;
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(0x84,0x34 , 0x01).Value.Float.ToString("F1");
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x21, 0x01).Value.Float.ToString("F1"); 
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x22, 0x01).Value.Float.ToString("F1");;

                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x21, 0x01);
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x22, 0x01);


                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_OVER_TEMP);
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_OVER_TEMP);
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_OVER_TEMP;

                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x76, 0x01).Value.Float.ToString("F1");
                    Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x76, 0x01);
                    Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_LOW].Value = "";
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x66, 0x01).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                }


                // The outer max-temperature row repeats the inner row for instance 2.
                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x43, 0x02).Value.Byte;

                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x05, 0x02).Value.Float.ToString("F2"); ;
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(0x84, 0x34, 0x02).Value.Float.ToString("F1");
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_MAX].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x21, 0x02).Value.Float.ToString("F1");;
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x22, 0x02).Value.Float.ToString("F1");;

                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x21, 0x02);
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x22, 0x02);

                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_OVER_TEMP);
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_OVER_TEMP);
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_OVER_TEMP;

                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x76, 0x02).Value.Float.ToString("F1");
                    Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x76, 0x02);
                    Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_LOW].Value = "";
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x66, 0x02).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                }


                //-----------------

                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x47, 0x01).Value.Byte;

                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x38, 0x01).Value.Float.ToString("F2"); ;

                // The over-current delta is the limit minus the reading. For example, a limit of
                // 30.0 and a reading of 22.4 show 7.6, and a reading above the limit gives a
                // negative figure.
                Delta = DeviceRef.FindParamViaCMI(0x84, 0x2D, 0x01).Value.Float - DeviceRef.FindParamViaCMI(0x84, 0x38, 0x01).Value.Float;
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_DELTA].Value = Delta.ToString("F1");

                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_MAX].Style.ForeColor != Color.Red) 
                    Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x2D, 0x01).Value.Float.ToString("F1");  
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x2E, 0x01).Value.Float.ToString("F1");;

                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x2D, 0x01);
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x2E, 0x01);


                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_OVER_CURRENT);
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_OVER_CURRENT);
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_OVER_CURRENT;



                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x78, 0x01).Value.Float.ToString("F1");
                    Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x78, 0x01);
                    Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_LOW].Value = "";
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x68, 0x01).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.BackColor =Color.White ;
                }






                // The outer over-current row repeats the inner row for instance 2, with the same
                // limit-minus-reading delta.
                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x47, 0x02).Value.Byte;

                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x38, 0x02).Value.Float.ToString("F2"); ;

                Delta = DeviceRef.FindParamViaCMI(0x84, 0x2D, 0x02).Value.Float - DeviceRef.FindParamViaCMI(0x84, 0x38, 0x02).Value.Float;
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_DELTA].Value = Delta.ToString("F1");
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_MAX].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x2D, 0x02).Value.Float.ToString("F1");;
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x2E, 0x02).Value.Float.ToString("F1");;


                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x2D, 0x02);
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x2E, 0x02);


                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_OVER_CURRENT);
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_OVER_CURRENT);
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_OVER_CURRENT;

                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x78, 0x02).Value.Float.ToString("F1");
                    Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x78, 0x02);
                    Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_LOW].Value = "";
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x68, 0x02).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.BackColor =Color.White ;
                }


                // Load-voltage rows are filled only when the device has (0x84, 0x4A, 0x01). The
                // inner and the outer block both test this same instance-1 member.
                if (DeviceRef.FindParamViaCMI(0x84, 0x4A, 0x01) != null)
                {
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x4A, 0x01).Value.Byte;

                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x3C, 0x01).Value.Float.ToString("F1"); ;
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x3B, 0x01).Value.Float.ToString("F1"); ;
                    // Delta is the reference (0x3B) minus the value (0x3C), the opposite order
                    // from the PV rows. For example, 240.0 and 236.5 show 3.5;
                    // RefreshLoadVoltageChart plots the same difference.
                    Delta = DeviceRef.FindParamViaCMI(0x84, 0x3B, 0x01).Value.Float - DeviceRef.FindParamViaCMI(0x84, 0x3C, 0x01).Value.Float;
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_DELTA].Value = Delta.ToString("F1");
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red) 
                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x50, 0x01).Value.Float.ToString("F1");  
                    if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MIN].Style.ForeColor != Color.Red)  
                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(0x84, 0x51, 0x01).Value.Float.ToString("F1"); 
                    if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x52, 0x01).Value.Float.ToString("F1");  


                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x50, 0x01);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(0x84, 0x51, 0x01);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x52, 0x01);


                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LOAD_VOLTAGE;


                    if (HasWarnings == true)
                    {
                        if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x72, 0x01).Value.Float.ToString("F1");
                        if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x82, 0x01).Value.Float.ToString("F1");


                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x72, 0x01);
                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x82, 0x01);

                        ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x62, 0x01).Value.Byte;
                        if (ByteValue == 0x01)
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        else
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;


                        if (ByteValue == 0x02)
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        else
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                    }


                }






                //--------------

                if (DeviceRef.FindParamViaCMI(0x84, 0x4A, 0x01) != null)
                {
                    // The outer load-voltage row uses instance 2 of the same members as the inner
                    // row.
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x4A, 0x02).Value.Byte;

                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x3C, 0x02).Value.Float.ToString("F1"); ;
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x3B, 0x02).Value.Float.ToString("F1"); ;
                    Delta = DeviceRef.FindParamViaCMI(0x84, 0x3B, 0x02).Value.Float - DeviceRef.FindParamViaCMI(0x84, 0x3C, 0x02).Value.Float;
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_DELTA].Value = Delta.ToString("F1");
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red)  
                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x50, 0x02).Value.Float.ToString("F1");;
                    if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MIN].Style.ForeColor != Color.Red)  
                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(0x84, 0x51, 0x02).Value.Float.ToString("F1");;
                    if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x52, 0x02).Value.Float.ToString("F1");;


                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x50, 0x02);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(0x84, 0x51, 0x02);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x52, 0x02);



                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LOAD_VOLTAGE;


                    if (HasWarnings == true)
                    {
                        if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x72, 0x02).Value.Float.ToString("F1");
                        if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x82, 0x02).Value.Float.ToString("F1");


                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x72, 0x02);
                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x82, 0x02);

                        ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x62, 0x02).Value.Byte;
                        if (ByteValue == 0x01)
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        else
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;


                        if (ByteValue == 0x02)
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        else
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor =  Color.White;
                    }




                }



//-------------------





                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x45, 0x01).Value.Byte;

                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                // The heatsink reading comes from class 0x85, not 0x84. These rows have only a
                // maximum, so min and delay are blanked and carry no Tag.
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x85, 0x18, 0x01).Value.Float.ToString("F1"); ;
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_MAX].Style.ForeColor != Color.Red) 
                    Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x27, 0x01).Value.Float.ToString("F1"); 
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_DELAY].Value = "";


                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x27, 0x01);



                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_HEATSINK);
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_HEATSINK);
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_HEATSINK;


                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x77, 0x01).Value.Float.ToString("F1");
                    Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x77, 0x01);
                    Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_LOW].Value = "";
                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x67, 0x01).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor =Color.White ;
                }




                // The outer heatsink row uses instance 2 of class 0x85 for its reading and the
                // same MASK_HEATSINK as the inner row.
                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x45, 0x02).Value.Byte;

                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue); ;
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x85, 0x18, 0x02).Value.Float.ToString("F1"); ;
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_MAX].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x27, 0x02).Value.Float.ToString("F1");;
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_DELAY].Value = "";

                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x27, 0x02);

                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_HEATSINK);
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_HEATSINK);
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_HEATSINK;

                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x77, 0x02).Value.Float.ToString("F1");
                    Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x77, 0x02);
                    Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_LOW].Value = "";

                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x67, 0x02).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor ;
                    else
                        Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor =  Color.White;
                }




                //----------------------


                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x48, 0x01).Value.Byte;

                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                // Line voltage and its maximum are shown with no decimals, so F0 rounds 229.6 to
                // 230. The delay keeps one decimal.
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x39, 0x01).Value.Float.ToString("F0"); ;
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red) 
                    Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x3E, 0x01).Value.Float.ToString("F0");  
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x3F, 0x01).Value.Float.ToString("F1");;


                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x3E, 0x01);
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x3F, 0x01);



                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LINE_VOLTAGE);
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LINE_VOLTAGE);
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LINE_VOLTAGE;







                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x75, 0x01).Value.Float.ToString("F1");
                    if (Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x85, 0x01).Value.Float.ToString("F1");


                    Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x75, 0x01);
                    Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x85, 0x01);

                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x65, 0x01).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;


                    if (ByteValue == 0x02)
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                }







                // The outer line-voltage row repeats the inner row with instance 2.
                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x48, 0x02).Value.Byte;

                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(0x84, 0x39, 0x02).Value.Float.ToString("F0"); ;
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(0x84, 0x3E, 0x02).Value.Float.ToString("F0");;
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)  
                    Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(0x84, 0x3F, 0x02).Value.Float.ToString("F1");;

                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(0x84, 0x3E, 0x02);
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(0x84, 0x3F, 0x02);

                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LINE_VOLTAGE);
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LINE_VOLTAGE);
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LINE_VOLTAGE;


                if (HasWarnings == true)
                {
                    if (Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(0x84, 0x75, 0x02).Value.Float.ToString("F1");
                    if (Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(0x84, 0x85, 0x02).Value.Float.ToString("F1");


                    Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(0x84, 0x75, 0x02);
                    Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(0x84, 0x85, 0x02);

                    ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x65, 0x02).Value.Byte;
                    if (ByteValue == 0x01)
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;


                    if (ByteValue == 0x02)
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    else
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;


                }

                //-----

                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x49, 0x01).Value.Byte;

                // The hardware over-current rows show status only. Every numeric cell is blanked,
                // and no Tags or override mask are set.
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_VALUE].Value = "";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_DELAY].Value = "";


                ByteValue = DeviceRef.FindParamViaCMI(0x84, 0x49, 0x02).Value.Byte;

                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_STATUS].Value = GetStatusString(ByteValue); ;

                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(ByteValue);
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_VALUE].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_DELAY].Value = "";

                // A non-zero fault word shows FAULT on light salmon whatever bits are set. Only
                // the hex value below tells which bits they are.
                FaultBits = DeviceRef.FindParamViaCMI(0x84, 0x02, 0x01).Value.UInt16;
                if (FaultBits == 0)
                {
                    Grid.Rows[ROW_FAULT_BITS].Cells[COL_STATUS].Value = "None";
                    Grid.Rows[ROW_FAULT_BITS].Cells[COL_STATUS].Style.BackColor  = Color.White ;
                }
                else
                {
                    Grid.Rows[ROW_FAULT_BITS].Cells[COL_STATUS].Value = "FAULT";
                    Grid.Rows[ROW_FAULT_BITS].Cells[COL_STATUS].Style.BackColor =  Color.LightSalmon;
                }


                // Convert.ToString with base 16 gives lowercase hex without leading zeros, and
                // PadLeft restores four digits. For example, 0x24 becomes 0x0024.
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_VALUE].Value = "0x" + System.Convert.ToString(FaultBits, 16).PadLeft(4, '0');
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_DELAY].Value = "";




                // The warning words read member 0x53, the same member loaded into Inner and Outer
                // at the start of the refresh. A non-zero word shows WARN on light yellow.
                InnerWarningBits = DeviceRef.FindParamViaCMI(0x84, 0x53, 0x01).Value.UInt32;
                if (InnerWarningBits == 0)
                {
                    Grid.Rows[ROW_WARNING_BITS].Cells[COL_STATUS].Value = "None";
                    Grid.Rows[ROW_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.White;
                }
                else
                {
                    Grid.Rows[ROW_WARNING_BITS].Cells[COL_STATUS].Value = "WARN";
                    Grid.Rows[ROW_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.LightYellow;
                }


                // Padded to eight digits for the 32-bit word, so 26 becomes 0x0000001a.
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_VALUE].Value = "0x" + System.Convert.ToString(InnerWarningBits, 16).PadLeft(8, '0');
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_DELAY].Value = "";



                OuterWarningBits = DeviceRef.FindParamViaCMI(0x84, 0x53, 0x02).Value.UInt32;
                if (OuterWarningBits == 0)
                {
                    Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_STATUS].Value = "None";
                    Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.White;
                }
                else
                {
                    Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_STATUS].Value = "WARN";
                    Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.LightYellow;
                }


                // The outer warning word is formatted the same way as the inner one.
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_VALUE].Value = "0x" + System.Convert.ToString(OuterWarningBits, 16).PadLeft(8, '0');
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_DELAY].Value = "";

            }
            catch
            {
            }
        }



        /// <summary>
        /// Waits five calls before drawing. ChartDelay counts up to 5 on the first five calls,
        /// which return early. From the sixth call on, every call runs all six chart methods, since
        /// the counter is not reset.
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

                // Each chart method has its own try, so one failing chart does not stop the next.
                RefreshZoneToZoneChart();
                RefreshZoneToTcChart();
                RefreshRateChart();
                RefreshOverCurrentChart();
                RefreshLoadVoltageChart();
                RefreshHeatsinkChart();
            }
            catch
            { }
        }



        /// <summary>
        /// Appends one sample per series to the zone-to-zone chart. The chart must contain series
        /// named InnerMax, InnerMin, InnerValue, OuterMax, OuterMin and OuterValue. FindByName
        /// returns null for a missing name, the next access throws, and the catch abandons this
        /// update.
        /// </summary>
        public void RefreshZoneToZoneChart()
        {

            try
            {
                int MaxPoints = 1000;

                if (ZoneToZoneChart == null)
                    return;

                Chart LocalChart = ZoneToZoneChart;

                Series InnerMax = LocalChart.Series.FindByName("InnerMax");
                Series InnerMin = LocalChart.Series.FindByName("InnerMin");
                Series inner = LocalChart.Series.FindByName("InnerValue");
                Series OuterMax = LocalChart.Series.FindByName("OuterMax");
                Series OuterMin = LocalChart.Series.FindByName("OuterMin");
                Series Outer = LocalChart.Series.FindByName("OuterValue");

                // The X label is the time of day as hh:mm:ss, with no date part.
                string LocalTime = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
                // Each series is trimmed by one point once it holds more than 1000, then one point
                // is added. A series at 1000 is not trimmed and grows to 1001; at 1001 it is
                // trimmed to 1000 and grows back, so it settles at 1001.
                if (InnerMax.Points.Count > MaxPoints)
                    InnerMax.Points.RemoveAt(0);
                if (InnerMin.Points.Count > MaxPoints)
                    InnerMin.Points.RemoveAt(0);
                if (inner.Points.Count > MaxPoints)
                    inner.Points.RemoveAt(0);

                if (OuterMax.Points.Count > MaxPoints)
                    OuterMax.Points.RemoveAt(0);
                if (OuterMin.Points.Count > MaxPoints)
                    OuterMin.Points.RemoveAt(0);
                if (Outer.Points.Count > MaxPoints)
                    Outer.Points.RemoveAt(0);


                // The limits come from the same members that fill the PV rows' max and min cells,
                // 0x18 and 0x19.
                float iMax = DeviceRef.FindParamViaCMI(0x84, 0x18, 0x01).Value.Float;
                InnerMax.Points.AddXY(LocalTime, iMax);

                float iMin = DeviceRef.FindParamViaCMI(0x84, 0x19, 0x01).Value.Float;
                InnerMin.Points.AddXY(LocalTime, iMin);


                float Nd = DeviceRef.FindParamViaCMI(0x84,  0x31, 0x01).Value.Float;

                float Z = (float)DeviceRef.FindParamViaCMI(0x84,  0x32, 0x01).Value.Float;

                // Plots leading (0x31) unless it is exactly zero, in which case lagging (0x32) is
                // plotted. For example, leading 0.0 and lagging 3.2 plot 3.2. A lookup that throws
                // after the trims leaves the later series one point shorter.
                if (Nd == 0.0)
                    inner.Points.AddXY(LocalTime, Z);
                else
                    inner.Points.AddXY(LocalTime, Nd);           



                float  OuterMaxItem = DeviceRef.FindParamViaCMI(0x84, 0x18, 0x02).Value.Float;
                OuterMax.Points.AddXY(LocalTime, OuterMaxItem);

                float OuterMinItem = DeviceRef.FindParamViaCMI(0x84,  0x19, 0x02 ).Value.Float ;
                OuterMin.Points.AddXY(LocalTime, OuterMinItem);

   
                    // The same choice for instance 2.
                    float  outernd = DeviceRef.FindParamViaCMI(0x84,  0x31, 0x02 ).Value.Float;

                    float  outerz = DeviceRef.FindParamViaCMI(0x84, 0x32, 0x02).Value.Float;

                    if (outernd == 0.0)
                        Outer.Points.AddXY(LocalTime, outerz);
                    else
                        Outer.Points.AddXY(LocalTime, outernd);

            }
            catch
            { }
        }



         /// <summary>
         /// The zone-to-TC chart uses the same series names and trimming as the zone-to-zone chart.
         /// Its limits are 0x1E and 0x1F, and its value is member 0x33, which the TC rows show as
         /// delta.
         /// </summary>
         public void RefreshZoneToTcChart()
        {
            int MaxPoints = 1000;
            try
            {
                if (ZoneToTcChart == null)
                    return;


                Chart LocalChart = ZoneToTcChart;

                Series InnerMax = LocalChart.Series.FindByName("InnerMax");
                Series InnerMin = LocalChart.Series.FindByName("InnerMin");
                Series inner = LocalChart.Series.FindByName("InnerValue");
                Series OuterMax = LocalChart.Series.FindByName("OuterMax");
                Series OuterMin = LocalChart.Series.FindByName("OuterMin");
                Series Outer = LocalChart.Series.FindByName("OuterValue");

                string LocalTime = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
                if (InnerMax.Points.Count > MaxPoints)
                    InnerMax.Points.RemoveAt(0);
                if (InnerMin.Points.Count > MaxPoints)
                    InnerMin.Points.RemoveAt(0);
                if (inner.Points.Count > MaxPoints)
                    inner.Points.RemoveAt(0);

                if (OuterMax.Points.Count > MaxPoints)
                    OuterMax.Points.RemoveAt(0);
                if (OuterMin.Points.Count > MaxPoints)
                    OuterMin.Points.RemoveAt(0);
                if (Outer.Points.Count > MaxPoints)
                    Outer.Points.RemoveAt(0);

                float iMax = DeviceRef.FindParamViaCMI(0x84,  0x1E, 0x01).Value.Float ;
                InnerMax.Points.AddXY(LocalTime, iMax);

                float iMin = DeviceRef.FindParamViaCMI(0x84, 0x1F, 0x01).Value.Float;
                InnerMin.Points.AddXY(LocalTime, iMin);

                float inneritem = DeviceRef.FindParamViaCMI(0x84, 0x33, 0x01).Value.Float;
                inner.Points.AddXY(LocalTime, inneritem);

                float OuterMaxItem = DeviceRef.FindParamViaCMI(0x84, 0x1E, 0x02).Value.Float;
                OuterMax.Points.AddXY(LocalTime, OuterMaxItem);

                float OuterMinItem = DeviceRef.FindParamViaCMI(0x84, 0x1F, 0x02).Value.Float;
                OuterMin.Points.AddXY(LocalTime, OuterMinItem);

                float outeritem = DeviceRef.FindParamViaCMI(0x84, 0x33, 0x02).Value.Float;
                Outer.Points.AddXY(LocalTime, outeritem);


            }
            catch
            { }
        }


        /// <summary>
        /// The rate chart has only max and value series. For each instance it plots the limit 0x23
        /// against the rate 0x08.
        /// </summary>
        public void RefreshRateChart()
        {
            try
            {
                int MaxPoints = 1000;

                if (RateChart == null)
                    return;

                Chart LocalChart = RateChart;

                Series InnerMax = LocalChart.Series.FindByName("InnerMax");
                Series inner = LocalChart.Series.FindByName("InnerValue");
                Series OuterMax = LocalChart.Series.FindByName("OuterMax");
                Series Outer = LocalChart.Series.FindByName("OuterValue");

                string LocalTime = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
                if (InnerMax.Points.Count > MaxPoints)
                    InnerMax.Points.RemoveAt(0);
                if (inner.Points.Count > MaxPoints)
                    inner.Points.RemoveAt(0);

                if (OuterMax.Points.Count > MaxPoints)
                    OuterMax.Points.RemoveAt(0);
                if (Outer.Points.Count > MaxPoints)
                    Outer.Points.RemoveAt(0);


                float iMax = DeviceRef.FindParamViaCMI(0x84, 0x23, 0x01).Value.Float;
                InnerMax.Points.AddXY(LocalTime, iMax);

                
                float inneritem = DeviceRef.FindParamViaCMI(0x84, 0x08, 0x01).Value.Float;
                inner.Points.AddXY(LocalTime, inneritem);

                float OuterMaxItem = DeviceRef.FindParamViaCMI(0x84, 0x23, 0x02).Value.Float;
                OuterMax.Points.AddXY(LocalTime, OuterMaxItem);

                float outeritem = DeviceRef.FindParamViaCMI(0x84, 0x08, 0x02).Value.Float;
                Outer.Points.AddXY(LocalTime, outeritem);

            }
            catch
            { }
        }

        /// <summary>
        /// The over-current chart plots the limit 0x2D against the reading 0x38 for each instance.
        /// The grid shows the difference of these two members as delta.
        /// </summary>
        public void RefreshOverCurrentChart()
        {
            try
            {
                int MaxPoints = 1000;

                if (OverCurrentChart == null)
                    return;

                Chart LocalChart = OverCurrentChart;

                Series InnerMax = LocalChart.Series.FindByName("InnerMax");
                Series inner = LocalChart.Series.FindByName("InnerValue");
                Series OuterMax = LocalChart.Series.FindByName("OuterMax");
                Series Outer = LocalChart.Series.FindByName("OuterValue");

                string LocalTime = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
                if (InnerMax.Points.Count > MaxPoints)
                    InnerMax.Points.RemoveAt(0);
                if (inner.Points.Count > MaxPoints)
                    inner.Points.RemoveAt(0);

                if (OuterMax.Points.Count > MaxPoints)
                    OuterMax.Points.RemoveAt(0);
                if (Outer.Points.Count > MaxPoints)
                    Outer.Points.RemoveAt(0);
                float iMax = DeviceRef.FindParamViaCMI(0x84, 0x2D, 0x01).Value.Float;
                InnerMax.Points.AddXY(LocalTime, iMax);


                float inneritem = DeviceRef.FindParamViaCMI(0x84, 0x38, 0x01).Value.Float;
                inner.Points.AddXY(LocalTime, inneritem);

                float OuterMaxItem = DeviceRef.FindParamViaCMI(0x84, 0x2D, 0x02).Value.Float;
                OuterMax.Points.AddXY(LocalTime, OuterMaxItem);

                float outeritem = DeviceRef.FindParamViaCMI(0x84, 0x38, 0x02).Value.Float;
                Outer.Points.AddXY(LocalTime, outeritem);

            }
            catch
            { }
        }


        /// <summary>
        /// The load-voltage chart uses series InnerMax, InnerMin and InnerDelta plus the outer
        /// three. Unlike the other charts, each of these additions is guarded by a null test on the
        /// member, so a missing one skips just that series' point instead of ending the update.
        /// </summary>
        public void RefreshLoadVoltageChart()
        {

            try
            {
                int MaxPoints = 1000;

                if (LoadVoltageChart == null)
                    return;

                Chart LocalChart = LoadVoltageChart;
                Series InnerMax = LocalChart.Series.FindByName("InnerMax");
                Series InnerMin = LocalChart.Series.FindByName("InnerMin");
                Series InnerDelta = LocalChart.Series.FindByName("InnerDelta");
                Series OuterMax = LocalChart.Series.FindByName("OuterMax");
                Series OuterMin = LocalChart.Series.FindByName("OuterMin");
                Series OuterDelta = LocalChart.Series.FindByName("OuterDelta");

                string LocalTime = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
                if (InnerMax.Points.Count > MaxPoints)
                    InnerMax.Points.RemoveAt(0);
                if (InnerMin.Points.Count > MaxPoints)
                    InnerMin.Points.RemoveAt(0);
                if (InnerDelta.Points.Count > MaxPoints)
                    InnerDelta.Points.RemoveAt(0);

                if (OuterMax.Points.Count > MaxPoints)
                    OuterMax.Points.RemoveAt(0);
                if (OuterMin.Points.Count > MaxPoints)
                    OuterMin.Points.RemoveAt(0);
                if (OuterDelta.Points.Count > MaxPoints)
                    OuterDelta.Points.RemoveAt(0);

                if (DeviceRef.FindParamViaCMI(0x84, 0x50, 0x01) != null)
                {
                    float iMax = DeviceRef.FindParamViaCMI(0x84, 0x50, 0x01).Value.Float;
                    InnerMax.Points.AddXY(LocalTime, iMax);
                }

                if (DeviceRef.FindParamViaCMI(0x84, 0x51, 0x01) != null)
                {
                    float iMin = DeviceRef.FindParamViaCMI(0x84, 0x51, 0x01).Value.Float;
                    InnerMin.Points.AddXY(LocalTime, iMin);
                }

                if (DeviceRef.FindParamViaCMI(0x84, 0x3C, 0x01) != null)
                {
                    float inneritemD = DeviceRef.FindParamViaCMI(0x84, 0x3C, 0x01).Value.Float;
                    float inneritemN = DeviceRef.FindParamViaCMI(0x84, 0x3B, 0x01).Value.Float;
                    // Plots the reference minus the value (0x3B minus 0x3C), matching the
                    // load-voltage delta in the grid.
                    InnerDelta.Points.AddXY(LocalTime, inneritemN - inneritemD);
                }

                if (DeviceRef.FindParamViaCMI(0x84, 0x50, 0x02) != null)
                {
                    float OuterMaxItem = DeviceRef.FindParamViaCMI(0x84, 0x50, 0x02).Value.Float;
                    OuterMax.Points.AddXY(LocalTime, OuterMaxItem);
                }

                if (DeviceRef.FindParamViaCMI(0x84, 0x51, 0x02) != null)
                {
                    float OuterMinItem = DeviceRef.FindParamViaCMI(0x84, 0x51, 0x02).Value.Float;
                    OuterMin.Points.AddXY(LocalTime, OuterMinItem);
                }

                if (DeviceRef.FindParamViaCMI(0x84, 0x3C, 0x02) != null)
                {
                    float outeritemD = DeviceRef.FindParamViaCMI(0x84, 0x3C, 0x02).Value.Float;
                    float outeritemN = DeviceRef.FindParamViaCMI(0x84, 0x3B, 0x02).Value.Float;
                    OuterDelta.Points.AddXY(LocalTime, outeritemN - outeritemD);
                }

            }
            catch
            { }

        }


        /// <summary>
        /// The heatsink chart plots the limit 0x27 from class 0x84 against the heatsink reading
        /// from class 0x85, for instances 1 and 2.
        /// </summary>
        public void RefreshHeatsinkChart()
        {
            try
            {
                int MaxPoints = 1000;

                if (HeatsinkChart == null)
                    return;

                Chart LocalChart = HeatsinkChart;

                Series InnerMax = LocalChart.Series.FindByName("InnerMax");
                Series inner = LocalChart.Series.FindByName("InnerValue");
                Series OuterMax = LocalChart.Series.FindByName("OuterMax");
                Series Outer = LocalChart.Series.FindByName("OuterValue");

                string LocalTime = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
                if (InnerMax.Points.Count > MaxPoints)
                    InnerMax.Points.RemoveAt(0);
                if (inner.Points.Count > MaxPoints)
                    inner.Points.RemoveAt(0);

                if (OuterMax.Points.Count > MaxPoints)
                    OuterMax.Points.RemoveAt(0);
                if (Outer.Points.Count > MaxPoints)
                    Outer.Points.RemoveAt(0);



                float iMax = DeviceRef.FindParamViaCMI(0x84, 0x27, 0x01).Value.Float;
                InnerMax.Points.AddXY(LocalTime, iMax);


                // The reading comes from class 0x85, as in the heatsink grid rows.
                float inneritem = DeviceRef.FindParamViaCMI(0x85, 0x18, 0x01).Value.Float;
                inner.Points.AddXY(LocalTime, inneritem);

                float OuterMaxItem = DeviceRef.FindParamViaCMI(0x84, 0x27, 0x02).Value.Float;
                OuterMax.Points.AddXY(LocalTime, OuterMaxItem);

                float outeritem = DeviceRef.FindParamViaCMI(0x85, 0x18, 0x02).Value.Float;
                Outer.Points.AddXY(LocalTime, outeritem);


            }
            catch
            { }
        }
        /// <summary>
        /// Creates a new combo cell offering Disable and Enable. Its value starts null, which
        /// SaveChanges treats as no command. Each row needs its own cell object.
        /// </summary>
        public System.Windows.Forms.DataGridViewComboBoxCell AddCombo()
        {
         var Combo = new System.Windows.Forms.DataGridViewComboBoxCell
          {
           Items = {"Disable","Enable"}
              };

         return Combo;
        }

         /// <summary>
         /// Gives the text RefreshGrid shows in the override state column. With a word of 0x0014,
         /// MASK_ZONE_ZONE (0x0010) and MASK_RATE (0x0004) both give Disabled, and MASK_HEATSINK
         /// (0x0001) gives Enabled. Every row reads the same word, so inner and outer rows agree
         /// for a given mask.
         /// </summary>
         string GetOverrideStatus (uint  Mask)
        {
            // Get the override bits from the first channel.
            uint   OverrideBits = DeviceRef.FindParamViaCMI(0x84, 0x2F, 0x01).Value.UInt32;

            // If the masked bits are set it means its overridden and the fault has been disabled.
             if ((OverrideBits & Mask) == Mask)
                return "Disabled";
            else
                return "Enabled";
        }
         /// <summary>
         /// Colour counterpart of GetOverrideStatus: light yellow for an overridden mask and light
         /// green otherwise, tested against the same word.
         /// </summary>
         System.Drawing.Color GetOverrideColor(uint Mask)
        {
            // Get the override bits from the first channel.
            uint    OverrideBits = DeviceRef.FindParamViaCMI(0x84, 0x2F, 0x01).Value.UInt32;

            // If the masked bits are set it means its overridden and the fault has been disabled.
            if ( (OverrideBits & Mask) == Mask)
                return System.Drawing.Color.LightYellow;
            else
                return System.Drawing.Color.LightGreen;
        }

        // Write any changes that are pending to the Hw
        public void SaveChanges()
        {
            // Walks every row and sends each red, pending limit, relax or warning cell through
            // ChangeCellValue, then turns it black. The colour is reset even when ChangeCellValue
            // skips the cell, for example one without a member Tag, so that edit is dropped and
            // the next refresh overwrites it. Writes go out one cell at a time in this order: max,
            // min, delay, relax, warning high, warning low, then the override command.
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


                // A chosen override command is sent and the cell is blanked so it is not sent
                // again on the next save. A null or empty value means no command.
                if (Row.Cells[COL_OVERRIDE_COMMAND].Value != null)
                    if (Row.Cells[COL_OVERRIDE_COMMAND].Value.ToString() != "")
                    {
                        ChangeOverrideValue( Row.Cells[COL_OVERRIDE_COMMAND]);
                        // Blanking the value resets the combo so that the next save sees no
                        // command.
                        Row.Cells[COL_OVERRIDE_COMMAND].Value = "";

                    }

            }
        }

        /// <summary>
        /// Writes one edited cell to the device. The cell's Tag must be the member object
        /// RefreshGrid stored. Cells with no value, with any other Tag, or whose member has no
        /// Device are skipped without notice.
        /// </summary>
        void ChangeCellValue(DataGridViewCell Cell)
        {
            if (Cell == null) return;
            if (Cell.Value == null) return;

            if (!(Cell.Tag is MemberDataClass))
                return;

            MemberDataClass  Item = (MemberDataClass)Cell.Tag;
            if (Item == null || Item.Device == null)
                return;

            // The cell text is loaded into the member object before the write, so it holds the new
            // value when WriteSingle sends it.
            Item.LoadViaTextValue(Cell.Value.ToString());

            // The result goes to WriteResultCallback, whose body is empty.
            DeviceRef.WriteSingle(Item, new Callback (WriteResultCallback));

        }
        /// <summary>
        /// Turns one override command into a write of the whole override word. The command cell's
        /// Tag must be a boxed uint mask, as RefreshGrid stores it. Any other Tag, or a null cell
        /// or value, ends the call after the lookup with nothing written.
        /// </summary>
        void ChangeOverrideValue(DataGridViewCell Cell)
        {
            // Get the override bits from the first channel as we will be
            // changing just one bit and don't want to mess with any other bits.
            MemberDataClass Item = DeviceRef.FindParamViaCMI(0x84, 0x2F, 0x01);
            uint OverrideBits= Item.Value.UInt32;

            uint Mask;
            if (Cell == null) return;
            if (Cell.Value == null) return;

            if (!(Cell.Tag is uint))
                return;

            Mask = (uint)Cell.Tag;

            // Disable sets the mask bits and any other text clears them. For example, a word of
            // 0x0005 with MASK_ZONE_TC (0x0008) and Disable becomes 0x000D, while 0x0005 with
            // MASK_RATE (0x0004) and Enable becomes 0x0001.
            if (Cell.Value.ToString() ==  "Disable")
                OverrideBits |= Mask;
            else
                OverrideBits &= ~Mask;


            // The updated word is stored back into the looked-up member, which WriteSingle then
            // sends.
            Item.Value.UInt32 = OverrideBits;

            DeviceRef.WriteSingle(Item, new Callback(WriteResultCallback));

        }




        /// <summary>
        /// Completion handler for the WriteSingle calls in this class. Its body is empty, so write
        /// results are not checked here.
        /// </summary>
        void WriteResultCallback(Transaction Trans)
        {

        }

        /// <summary>
        /// Only stores the text; see WarningNumberBase.
        /// </summary>
        public void SetWarningNumberBase(string Base)
        {
            WarningNumberBase = Base;
        }


        /// <summary>
        /// Any byte other than 0 or 1 shows ???, which GetStatusColor pairs with light salmon.
        /// </summary>
        string GetStatusString(byte Status)
        {
            //0 = No Fault, 1=Fault
            switch (Status)
            {
                case 0x00:
                    return "OK";

                case 0x01:
                    return "FAULT";

                default:
                    return "???";
            }

        }

        /// <summary>
        /// White only for 0. Both 1 and every other value give light salmon, so an unknown status
        /// is coloured like a fault.
        /// </summary>
        Color GetStatusColor(byte Status)
        {
            switch (Status)
            {
                case 0:
                    return Color.White;

                case 1:
                    return Color.LightSalmon;
            }
            return Color.LightSalmon;
        }




    }
}
