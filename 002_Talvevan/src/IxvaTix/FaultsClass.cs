/*
 * Holds fault and mitigation limits for a device's temperature zones and sends edited limits back
 * to the device. The constructor seeds default points, percents and delays.
 * SyncClassResponseHandler runs after a transaction completes: it may refresh the reference
 * thermocouple value, then derives marker levels and a graph range from the zone extremes and the
 * limits. WriteChanges scans the mitigation and faults grids for newly typed values, and
 * WriteMember queues one float write per value through TransManagerRef.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Talvevan.Watbus;


namespace Talvevan.IxvaTix
{
    public class FaultsClass
    {
        /// <summary>
        /// Column indices into the grids. COL_PERCENT and COL_NEW_PERCENT reuse indices 5 and 6
        /// from the delay columns. WriteChanges uses the literal indices 4 and 6, which match
        /// COL_NEW_LIMIT and the two "new" columns at 6.
        /// </summary>
        private const int COL_CONDITION = 0;
        private const int COL_LIMIT = 1;
        private const int COL_UNITS = 2;
        private const int COL_VALUE = 3;
        private const int COL_NEW_LIMIT = 4;
        private const int COL_DELAY = 5;
        private const int COL_NEW_DELAY = 6;
        private const int COL_PERCENT = 5;
        private const int COL_NEW_PERCENT = 6;

        public DataGridView MitigationGrid;
        public DataGridView FaultsGrid;
        public DataGridView ReadingsGrid;

        public TransactionManagerClass TransManagerRef;
        public DeviceClass DeviceRef;
        public PedestalClass Ped;     

        /// <summary>
        /// MinOfZoneValues and MaxOfZoneValues are never set in this class, and
        /// SyncClassResponseHandler reads them as they stand.
        /// </summary>
        public float ZoneZoneDeltaValue;
        public float ZoneTcDeltaValue;
        public float MaxOfZoneValues;
        public float MinOfZoneValues;
        public float RefTcValue;
        public float[] ZoneTemps = new float[4];
        public byte[] ZoneNumbers = new byte[4];
        public byte MyZoneNumber;
        public byte RelayState;
        public ushort StatusBits;
        public float PowerAllowed;
        public float RateAllowed;
        /// <summary>
        /// Marker levels and graph bounds, all recomputed together by SyncClassResponseHandler.
        /// </summary>
        private float ReductionPoint;
        private float TcHighDelta;
        private float TcLowDelta;
        private float ValueBelowMax;
        private float ValueAboveMin;
        private float GraphMax;
        private float GraphMin;
        public float ZoneZoneDeltaCorrectionPoint;
        public float RateCorrectionPoint;
        public float ZoneZoneDeltaCorrectionPercent;
        public float RateCorrectionPercent;
        public float ZoneZoneDeltaShutdownPoint;
        public float ZoneZoneDeltaShutdownDelay;
        public float ZoneTcDeltaShutdownPoint;
        public float ZoneTcDeltaShutdownDelay;
        public float MaxTempShutdownPoint;
        public float MaxRateShutdownDelay;
        public float MaxTempShutdownDelay;
        public float MaxRateShutdownPoint;

        public FaultsClass()
        {
            // Defaults: correction at a zone-to-zone delta of 5 (50 percent) and at rate 25 (40
            // percent); shutdown at zone-to-zone delta 12, zone-to-TC delta 20, rate 30 and
            // temperature 600, with delays 5, 5, 4 and 3.
            ZoneZoneDeltaCorrectionPoint = 5;
            RateCorrectionPoint = 25;
            ZoneZoneDeltaCorrectionPercent = 50;
            RateCorrectionPercent = 40;
            ZoneZoneDeltaShutdownPoint = 12;
            ZoneTcDeltaShutdownPoint = 20;
            MaxRateShutdownPoint = 30;
            MaxTempShutdownPoint = 600;
            ZoneZoneDeltaShutdownDelay = 5;
            ZoneTcDeltaShutdownDelay = 5;
            MaxRateShutdownDelay = 4;
            MaxTempShutdownDelay = 3;
        }
        public void RefreshGrid()
        {
        }
        public void RefreshCharts()
        {
        }
        private void RefreshZoneTemps()
        {

        }
        /// <summary>
        /// Zone numbers 3 and 4 count as unavailable; any other int, including 0 or a negative,
        /// returns true.
        /// </summary>
        private bool ZoneIsAvailable(int number)
        {
            if (number == 3)
                return (false);

            if (number == 4)
                return (false);

            return (true);
        }

        private void RefreshMaxTempMarker()
        {
            Series MaxTempMarker = null;
            MaxTempMarker.Color = System.Drawing.Color.Red;
            MaxTempMarker.Points[0].YValues[0] = MaxTempShutdownPoint;
            MaxTempMarker.Points[1].YValues[0] = MaxTempShutdownPoint;
        }
        private void RefreshReductionPointMarker()
        {
            Series ReductionPointMarker = null;
            ReductionPointMarker.BorderWidth = 1;
            ReductionPointMarker.Points[0].YValues[0] = ReductionPoint;
            ReductionPointMarker.Points[1].YValues[0] = ReductionPoint;
        }
        private void RefreshZoneZoneDeltaMarker()
        {
            Series ZoneZoneDeltaMaxMarker = null;
            Series ZoneZoneDeltaMinMarker = null;

            
            ZoneZoneDeltaMaxMarker.Color = Color.DarkOrchid;
            ZoneZoneDeltaMinMarker.Color = Color.DarkOrchid;
           
            ZoneZoneDeltaMaxMarker.Points[0].YValues[0] = ValueAboveMin;
            ZoneZoneDeltaMaxMarker.Points[1].YValues[0] = ValueAboveMin;
            ZoneZoneDeltaMinMarker.Points[0].YValues[0] = ValueBelowMax;
            ZoneZoneDeltaMinMarker.Points[1].YValues[0] = ValueBelowMax;
        }
        private void RefreshZoneTcDeltaMarker()
        {
            Series TcZoneDeltaMaxMarker = null;
            Series TcZoneDeltaMinMarker = null;
            Series TcMarker = null;

            TcZoneDeltaMaxMarker.Color = Color.Orange;
            TcZoneDeltaMaxMarker.LegendText = "TC Max Delta";
            TcZoneDeltaMinMarker.Color = Color.Orange;
            TcZoneDeltaMinMarker.LegendText = "TC Min Delta";

            TcMarker.Points[0].YValues[0] = RefTcValue;
            TcMarker.Points[0].XValue = 0.5;

            TcZoneDeltaMaxMarker.Points[0].YValues[0] = TcHighDelta;
            TcZoneDeltaMaxMarker.Points[1].YValues[0] = TcHighDelta;
            TcZoneDeltaMinMarker.Points[0].YValues[0] = TcLowDelta;
            TcZoneDeltaMinMarker.Points[1].YValues[0] = TcLowDelta;
        }
        private void RefreshRateGraph()
        {
            Series MaxRateMarker = null;
            Series RateOfChange = null;
            Series TargetRate = null;
            
            MaxRateMarker.Color = Color.Red;
            MaxRateMarker.LegendText = "Max Rate";
            MaxRateMarker.Points[1].XValue = 60;
            MaxRateMarker.Points[1].YValues[0] = MaxRateShutdownPoint;

            RateOfChange.BorderWidth = 2;
            TargetRate.BorderWidth = 2;

            RateOfChange.Points[1].YValues[0] = DeviceRef.FindParamViaCMI(129, 17, 1).Value.Float;
            RateOfChange.LegendText = "Rate of Change";
            RateOfChange.Points[1].XValue = 60;

            TargetRate.Points[1].YValues[0] = DeviceRef.FindParamViaCMI(129, 41, 1).Value.Float;
            TargetRate.LegendText = "Target Rate";
            TargetRate.Points[1].XValue = 60;
        }

        public void SyncClassResponseHandler(Transaction Trans)
        {
            foreach (CmiPoint Point in Trans.PointsList)
            {
                var MyParam = Point.Member;
            }

            // RefTcValue changes only when a pedestal is attached and the device has class 129
            // member 39 for the transaction's instance; otherwise the previous value feeds the
            // levels below.
            if (Ped != null)
                if (DeviceRef.FindParamViaCMI(129, 39, Trans.Instance) != null)
                    RefTcValue = DeviceRef.FindParamViaCMI(129, 39, Trans.Instance).Value.Float;

            // Example: with zone min 100, zone max 110, RefTc 105 and the defaults, ValueAboveMin
            // is 112, ValueBelowMax 98, TcHighDelta 125, TcLowDelta 85 and ReductionPoint 105.
            ValueAboveMin = MinOfZoneValues + ZoneZoneDeltaShutdownPoint;
            ValueBelowMax = MaxOfZoneValues - ZoneZoneDeltaShutdownPoint;
            TcHighDelta = RefTcValue + ZoneTcDeltaShutdownPoint;
            TcLowDelta = RefTcValue - ZoneTcDeltaShutdownPoint;
            ReductionPoint = MinOfZoneValues + ZoneZoneDeltaCorrectionPoint;

            // Pads the highest and lowest of the five levels by 10 and rounds, so every marker
            // fits on the graph; in the example above GraphMax is 135 and GraphMin 75.
            float[] Temps = { ValueAboveMin, ValueBelowMax, TcHighDelta, TcLowDelta, ReductionPoint };
            GraphMax = (float)Math.Round(Temps.Max() + 10);
            GraphMin = (float)Math.Round(Temps.Min() - 10);
        }

        /// <summary>
        /// Sends each value typed into column 4 or 6 of either grid, one write per cell, mitigation
        /// grid first.
        /// </summary>
        public void WriteChanges()
        {
            foreach (DataGridViewRow row in MitigationGrid.Rows)
            {
                // Null or empty cells are skipped; text that does not parse as a float stays in
                // the cell and is not sent.
                if (row.Cells[4].Value != null && row.Cells[4].Value.ToString() != "")
                {
                    float Value;
                    if (float.TryParse(row.Cells[4].Value.ToString(), out Value))
                    {
                        // Tag must hold a boxed byte, because unboxing any other type, even a
                        // boxed int, throws InvalidCastException.
                        byte MemberNumber = (byte)row.Cells[4].Tag;
                        WriteMember(MemberNumber, Value);
                        // Clearing the cell keeps the next call from resending the value; it does
                        // not wait for the device to confirm.
                        row.Cells[4].Value = "";
                    }
                }

                if (row.Cells[6].Value != null && row.Cells[6].Value.ToString() != "")
                {
                    float Value;
                    if (float.TryParse(row.Cells[6].Value.ToString(), out Value))
                    {
                        byte MemberNumber = (byte)row.Cells[6].Tag;
                        WriteMember(MemberNumber, Value);
                        row.Cells[6].Value = "";
                    }
                }
            }
            foreach (DataGridViewRow row in FaultsGrid.Rows)
            {
                if (row.Cells[4].Value != null && row.Cells[4].Value.ToString() != "")
                {
                    float Value;
                    if (float.TryParse(row.Cells[4].Value.ToString(), out Value))
                    {
                        byte MemberNumber = (byte)row.Cells[4].Tag;
                        WriteMember(MemberNumber, Value);
                        row.Cells[4].Value = "";
                    }
                }

                if (row.Cells[6].Value != null && row.Cells[6].Value.ToString() != "")
                {
                    float Value;
                    if (float.TryParse(row.Cells[6].Value.ToString(), out Value))
                    {
                        byte MemberNumber = (byte)row.Cells[6].Tag;
                        WriteMember(MemberNumber, Value);
                        row.Cells[6].Value = "";
                    }
                }
            }
        }
        /// <summary>
        /// Builds a WriteSingle float write to class 129, instance 1, on the given member, with
        /// WriteMemberResponse as its callback.
        /// </summary>
        private void WriteMember(byte MemberNumber, float Value)
        {
            Transaction Trans = new Transaction();
            // With no device nothing is queued and the value is dropped, although WriteChanges
            // still clears the cell.
            if (DeviceRef == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance = 1;											
            Trans.Class = 129;												
            Trans.ReadCallback = WriteMemberResponse;			
            Trans.Member = MemberNumber;							
            Trans.CoeIndex = 129;						
            Trans.Device = DeviceRef;
            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            Trans.DataType = "Float";
            Trans.FloatValue = Value;											
            // The EtherCAT address is filled only when the device has an EtherCAT side; the Watbus
            // device and connection are copied either way.
            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            Trans.Connection = DeviceRef.MyWatbusConnection;
            // TransManagerRef must be set before any write, since it is dereferenced here.
            TransManagerRef.QueueRequest(Trans);
        }

        private void WriteMemberResponse(Transaction Trans)
        {

        }
    }
}
