/*
 * Runs a live monitor and tuning panel for up to four heater-controller devices, each found by
 * zone 1 to 4 and held in the four PGDevices slots. A polling timer moves values from the devices
 * into each device's parameter store over UDP, Modbus TCP or Watbus, a choice fixed in the
 * constructor; on Watbus each tick issues one class read in a fixed round-robin and adapts the
 * interval to the transmit queue depth. A 500 ms GUI timer reads those stored values back through
 * the GetValue helpers into two grids, one per device pair, and into chart series kept in each
 * row's RowPropertiesClass tag, then appends points to the shared chart. Edited cells turn red;
 * WriteNewLiveGrid writes them and queues a read-back, and the response callbacks recolour and
 * refill the cell. The owner must assign the grids, chart, DiscoveredDevices and ModbusPolling,
 * then call Setup before Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using ModbusProtocol;
using Talvevan.Comms;

namespace Talvevan
{

    public class QuadClass
    {
        /// <summary>
        /// Created disabled with a 2000 ms first interval; Start enables it, and each tick handler
        /// rewrites Interval, so the value set on one tick governs the gap before the next. As a
        /// WinForms timer its ticks run on the UI thread, which lets the tick code touch grid state
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer PollingTimer; //Timer controls polling
        /// <summary>
        /// Fixed at 500 ms. Besides driving the grid and chart refresh, its Interval is the
        /// conversion factor MonitorChartSetMinTime uses to turn elapsed seconds into a count of
        /// chart points.
        /// </summary>
        private System.Windows.Forms.Timer GuiTimer;
        /// <summary>
        /// Set by Start just after the timers are enabled; MonitorChartSetMinTime measures from it,
        /// so that method gives meaningful results only after Start has run.
        /// </summary>
        DateTime ChartStartTime;
        public int Zones = 8;

        /// <summary>
        /// Shared queue for every Transaction built in this class. Start takes it from the first
        /// found device and each Watbus tick refreshes it, so any read or write helper that queues
        /// must run after Start has assigned it.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Assigned from outside; GetCurrentDevice and NumberOfIxvaTixs search its DevicesRef list
        /// on every call, so it must be set before Start or any timer tick.
        /// </summary>
        public DiscoveryServiceClass DiscoveredDevices;
        public List<DeviceClass> AllDevices;

        /// <summary>
        /// Step of the WatbusPolling state machine, 0 to 12. Any value the switch has no case for,
        /// such as 13 or the 100 forced when a slot is empty, falls to the default branch, which
        /// moves to the next device and resets this to 0.
        /// </summary>
        private int PollingItem = 0;
        /// <summary>
        /// Round-robin position in IxvaTixList for DoPollAllZones.
        /// </summary>
        private int AllZonesIndex = 0;
        /// <summary>
        /// Sentinel stored in RowPropertiesClass.Access. Rows holding it are locked by the loop at
        /// the end of RefreshMonitorGrid; editable rows store 0 instead, which leaves their value
        /// cells open.
        /// </summary>
        private const byte READ_ONLY = 255;
        /// <summary>
        /// Slot in PGDevices that WatbusPolling reads on the current pass. It wraps back to 0 after
        /// slot 1 in Dual builds and after slot 3 otherwise.
        /// </summary>
        public byte ChannelIndex = 1; //this simulates a change of channels
        public byte CurrentDeviceIndex = 0;
        public byte CurrentPdoDeviceIndex = 0;

        /// <summary>
        /// Holds 8 entries, or 12 in three-zone builds, that is two or three per device across four
        /// devices. ReadModelResponse and ReadDioResponse index it from a transaction's address,
        /// and RefreshMonitorGrid indexes it from I_Offset.
        /// </summary>
        public List<Talvevan.IxvaTix.ModelPidClass> ModelPid;
        public Talvevan.IxvaTix.PowerDeliveryClass PowerDelivery;
        public Talvevan.IxvaTix.RtoTClass RtoT;
        public List<Talvevan.IxvaTix.AtsClass> Ats;
        public Talvevan.IxvaTix.CalibrateClass Cal;
        public Talvevan.IxvaTix.SpScalingClass SpScaling;
        public Talvevan.IxvaTix.SourcesClass Sources;
        public Talvevan.IxvaTix.MetrologyClass Metrology;
        public List<Talvevan.IxvaTix.ProtectionClass> Protection;
        public Talvevan.IxvaTix.FaultsClass Faults;
        public Chart MyLiveChart;
        public DataGridView MyLiveGrid12;
        public DataGridView MyLiveGrid34;
        public DataGridView MyCalGrid;
        public DataGridView TcrGrid;
        public DataGridView AutoCalGrid;
        public List<DataGridView> MyPrintGrids;
        /// <summary>
        /// One flag per device slot, four in all, added by the constructor. RefreshMonitorChart
        /// maps each flag onto that device's series, so a cleared flag hides the device's lines
        /// even when the row's Show box is ticked.
        /// </summary>
        public List<bool> ShowChecked = new List<bool>();
        public Talvevan.IxvaTix.QuadLoggingClass Logging;
		public OnLineDictionaryClass OnLineDictionary;
		/// <summary>
		/// Rebuilt on every NumberOfIxvaTixs call, so DoPollAllZones always indexes the latest
		/// snapshot of discovered devices.
		/// </summary>
		public List<DeviceClass> IxvaTixList;
        /// <summary>
        /// Slot i holds the device for zone i + 1. The constructor fills four placeholders so the
        /// list always has exactly four entries; GetCurrentDevice then overwrites every slot with a
        /// found device or null, which is why readers null-check each slot.
        /// </summary>
        public List<DeviceClass> PGDevices = new List<DeviceClass>();
        public Talvevan.IxvaTix.AllZonesGuiClass AllZonesGui;
        byte PollingPrintNumber = 1;

        /// <summary>
        /// Column index constants used for every cell access in both grids. The Zone3 indices must
        /// match the positions of the two columns Setup appends in three-zone builds.
        /// </summary>
        public QuadColumnsClass Columns;
        /// <summary>
        /// Cleared once WatbusPolling wraps CurrentDeviceIndex back to 0, that is after the first
        /// full pass over all device slots.
        /// </summary>
        bool StartingUp = true;

        /// <summary>
        /// Not created here. Start in Modbus TCP mode, Pause, Resume, ModbusPollingTransfer and
        /// WriteCellModbus all call through it, so the owner must assign it before any of those
        /// run.
        /// </summary>
        public ModbusPollingClass ModbusPolling;
        /// <summary>
        /// Created by Start only in UDP mode and otherwise left null; ClearFaults chooses its path
        /// by whether this is null.
        /// </summary>
        public WatbusUDPClass Udp;
        /// <summary>
        /// One of "UDP", "ModbusTcp" or "Watbus", fixed once in the constructor. Start,
        /// PollingTimer_Tick, PollAll and WriteCell all branch on it, and WriteCell compares it
        /// case-insensitively.
        /// </summary>
        string ConnectionType;

        /// <summary>
        /// Eight prints per model; the same 8 is the per-model stride in DoPollPrint's instance
        /// formula.
        /// </summary>
        public byte NumberOfPrints = 8;
        public byte SelectedZoneNumber = 1;
        bool PullingQueueDown = false;

        /// <summary>
        /// Builds the model, ATS, protection and helper objects and cross-links them, but touches
        /// no form control and no device; Setup does the controls and Start does the devices.
        /// </summary>
        public QuadClass()
        {
            Columns = new QuadColumnsClass();
            ModelPid = new List<Talvevan.IxvaTix.ModelPidClass>();
            PowerDelivery = new Talvevan.IxvaTix.PowerDeliveryClass();
            RtoT = new Talvevan.IxvaTix.RtoTClass();
            Ats = new List<Talvevan.IxvaTix.AtsClass>();
            SpScaling = new Talvevan.IxvaTix.SpScalingClass();
            Logging = new Talvevan.IxvaTix.QuadLoggingClass();
            Faults = new Talvevan.IxvaTix.FaultsClass();
            Protection = new List<Talvevan.IxvaTix.ProtectionClass>();
            Sources = new Talvevan.IxvaTix.SourcesClass();
            Metrology = new Talvevan.IxvaTix.MetrologyClass();
            // The UDP feature flag wins over the marker file. The file path is relative, so it is
            // resolved against the process working directory; with neither present, Watbus is
            // used.
            if (Services.FeatureSet.UdpStreaming)
                ConnectionType = "UDP";
            else if (System.IO.File.Exists("ModbusTCP/Enabled.txt"))
                ConnectionType = "ModbusTcp";
            else
                ConnectionType = "Watbus";


            // Starting from an empty list, the do-while body runs four times and leaves exactly
            // four placeholder slots and four ShowChecked flags, matching the four zones
            // GetCurrentDevice fills.
            do
            {
                PGDevices.Add(new DeviceClass());
                ShowChecked.Add(false);
            } while (PGDevices.Count < 4);

            // Eight entries give two model instances per device for four devices; a three-zone
            // build needs three per device, so 4 × 3 = 12.
            int NoOfModels = 8;
            if (Services.FeatureSet.Zones == 3)
                NoOfModels = 12;

            // RtoT.ModelPidRef is indexed like ModelPid, so both hold the same object at each
            // index and updates through either are seen by both.
            for (byte i = 0; i < NoOfModels; i++)
            {
                ModelPid.Add(new Talvevan.IxvaTix.ModelPidClass(i));
                RtoT.ModelPidRef[i] = ModelPid[i];
            }

            // Each of the four Ats objects pairs its two zones with consecutive ModelPid entries.
            // For example Ats[2] gets ModelPid[4] and ModelPid[5]. Only the first eight ModelPid
            // entries are paired, even when twelve exist.
            for (byte i = 0; i < 4; i++)
            {
                Ats.Add(new Talvevan.IxvaTix.AtsClass());
                Ats[i].AtsZone[0].ModelPidRef = ModelPid[i * 2 + 0];
                Ats[i].AtsZone[1].ModelPidRef = ModelPid[i * 2 + 1];
            }
            // One Protection object per device slot; Start points all four at a device and calls
            // their Setup, and ReadDioResponse indexes them by transaction address minus one.
            Protection.Add(new Talvevan.IxvaTix.ProtectionClass());
            Protection.Add(new Talvevan.IxvaTix.ProtectionClass());
            Protection.Add(new Talvevan.IxvaTix.ProtectionClass());
            Protection.Add(new Talvevan.IxvaTix.ProtectionClass());

            // RtoT receives the same logging-sensor reference Sources holds, so both read one
            // shared object.
            RtoT.LoggingSensors = Sources.LoggingSensor;

            MyPrintGrids = new List<DataGridView>();

            // Logging receives a back-reference to this instance and to the shared Ats, Protection
            // and Metrology objects, so it sees the same state the polling code updates.
            Logging.Quad = this;
            Logging.Ats = Ats;
            Logging.Protection = Protection;
            Logging.Metrology = Metrology;

            // Sources and Metrology reference the same Ats and ModelPid lists built above, not
            // copies of them.
            Sources.Ats = Ats;
            Sources.ModelPid = ModelPid;
            Metrology.ModelPid = ModelPid;
            // The grid and chart of AllZonesGui are explicitly left null here; the owner assigns
            // them later.
            AllZonesGui = new Talvevan.IxvaTix.AllZonesGuiClass();
            AllZonesGui.Grid = null;
            AllZonesGui.AllZonesChart = null;
            Cal = new Talvevan.IxvaTix.CalibrateClass();

            // Neither timer is enabled here, so nothing polls or refreshes until Start runs.
            PollingTimer = new System.Windows.Forms.Timer();
            PollingTimer.Interval = 2000;
            PollingTimer.Tick += new EventHandler(PollingTimer_Tick);

            // The GUI refresh rate is fixed at 500 ms; nothing in this class changes it
            // afterwards.
            GuiTimer = new System.Windows.Forms.Timer();
            GuiTimer.Interval = 500;
            GuiTimer.Tick += new EventHandler(GuiTimer_Tick);
        }

        /// <summary>
        /// Refreshes both grids before either chart: RefreshMonitorGrid writes this tick's values
        /// into each row's RowPropertiesClass.Values, and RefreshMonitorChart appends those values
        /// as points, so reversing the order would plot values one tick old.
        /// </summary>
        private void GuiTimer_Tick(object sender, EventArgs e)
        {
            // Bank 1 shows devices 1 and 2, bank 2 shows devices 3 and 4.
            RefreshMonitorGrid(MyLiveGrid12,1);
            RefreshMonitorGrid(MyLiveGrid34,2);
            // The chart pass runs last and sets each series' Enabled, overriding the checkbox-only
            // setting the grid pass applied moments before.
            RefreshMonitorChart(MyLiveGrid12,1);
            RefreshMonitorChart(MyLiveGrid34,2);
        }


        /// <summary>
        /// Expects MyLiveChart, both live grids, TcrGrid, AutoCalGrid and Ats[0].Chart to be
        /// assigned already. It subscribes the grid edit handlers, so it is meant to run once.
        /// </summary>
        public void Setup() //Called when the program starts up.
        {
            // Clearing the chart here is harmless only because RefreshMonitorGrid adds its series
            // on the first GUI tick; calling Setup after Start would remove those series while the
            // rows still reference them.
            MyLiveChart.Series.Clear();
            MyLiveChart.ChartAreas[0].AxisX.Title = "Time";
            MyLiveChart.ChartAreas[0].AxisY.Title = "Value";

            // Three-zone builds add a third "C" column per device to each grid and relabel the
            // existing A and B columns.
            if (Services.FeatureSet.Zones == 3)
            {
                // Walks up two parents to the outer TableLayoutPanel to widen its first column;
                // this relies on the grid sitting inside two nested TableLayoutPanels.
                TableLayoutPanel p = MyLiveGrid12.Parent as TableLayoutPanel;
                p = p.Parent as TableLayoutPanel;
                p.ColumnStyles[0].Width = 818;

                // Columns.Add appends at the end, so Columns.Zone3_13 and Columns.Zone3_24 must
                // equal the indices these two columns receive, in this order.
                MyLiveGrid12.Columns.Add("Zone3_13", "Station 1C");
				// DisplayIndex 4 shows the new column right after the A and B columns of the first
				// device, and 7 after those of the second device, while the column index stays at
				// the end.
				MyLiveGrid12.Columns[Columns.Zone3_13].DisplayIndex = 4;
				MyLiveGrid12.Columns[Columns.Zone3_13].MinimumWidth = 98;
				MyLiveGrid12.Columns[Columns.Zone3_13].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
				MyLiveGrid12.Columns[Columns.Zone3_13].DividerWidth = 1;

                MyLiveGrid12.Columns.Add("Zone3_24", "Station 2C");
				MyLiveGrid12.Columns[Columns.Zone3_24].DisplayIndex = 7;
                MyLiveGrid12.Columns[Columns.Zone3_24].MinimumWidth = 98;
                MyLiveGrid12.Columns[Columns.Zone3_24].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

				// Users may not resize, and only the Item column fills spare width.
				MyLiveGrid12.AllowUserToResizeColumns = false;
				MyLiveGrid12.AllowUserToResizeRows = false;

				MyLiveGrid12.Columns[Columns.Item].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                MyLiveGrid12.Columns[Columns.Item].MinimumWidth = 112;

                MyLiveGrid12.Columns[Columns.Inner13].HeaderText = "Station 1A";
                MyLiveGrid12.Columns[Columns.Outer13].HeaderText = "Station 1B";
                MyLiveGrid12.Columns[Columns.Inner24].HeaderText = "Station 2A";
                MyLiveGrid12.Columns[Columns.Outer24].HeaderText = "Station 2B";
                MyLiveGrid12.Columns[Columns.Inner13].MinimumWidth = 98;
                MyLiveGrid12.Columns[Columns.Outer13].MinimumWidth = 98;
                MyLiveGrid12.Columns[Columns.Inner24].MinimumWidth = 98;
                MyLiveGrid12.Columns[Columns.Outer24].MinimumWidth = 98;

                // Every column except Item sizes to its content, and sorting is disabled because
                // rows are addressed by fixed position during refresh, so a user sort would
                // scramble which row receives which value.
                foreach (DataGridViewColumn Column in MyLiveGrid12.Columns)
                {
					if (Column.Index != Columns.Item)
						Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                // The same layout as MyLiveGrid12, labelled for the third and fourth devices.
                MyLiveGrid34.Columns.Add("Zone3_13", "Station 3C");
				MyLiveGrid34.Columns[Columns.Zone3_13].DisplayIndex = 4;
				MyLiveGrid34.Columns[Columns.Zone3_13].MinimumWidth = 98;
				MyLiveGrid34.Columns[Columns.Zone3_13].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
				MyLiveGrid34.Columns[Columns.Zone3_13].DividerWidth = 1;

                MyLiveGrid34.Columns.Add("Zone3_24", "Station 4C");
				MyLiveGrid34.Columns[Columns.Zone3_24].DisplayIndex = 7;
                MyLiveGrid34.Columns[Columns.Zone3_24].MinimumWidth = 98;
                MyLiveGrid34.Columns[Columns.Zone3_24].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

				MyLiveGrid34.AllowUserToResizeColumns = false;
				MyLiveGrid34.AllowUserToResizeRows = false;

				MyLiveGrid34.Columns[Columns.Item].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                MyLiveGrid34.Columns[Columns.Item].MinimumWidth = 112;

                MyLiveGrid34.Columns[Columns.Inner13].HeaderText = "Station 3A";
                MyLiveGrid34.Columns[Columns.Outer13].HeaderText = "Station 3B";
                MyLiveGrid34.Columns[Columns.Inner24].HeaderText = "Station 4A";
                MyLiveGrid34.Columns[Columns.Outer24].HeaderText = "Station 4B";
                MyLiveGrid34.Columns[Columns.Inner13].MinimumWidth = 98;
                MyLiveGrid34.Columns[Columns.Outer13].MinimumWidth = 98;
                MyLiveGrid34.Columns[Columns.Inner24].MinimumWidth = 98;
                MyLiveGrid34.Columns[Columns.Outer24].MinimumWidth = 98;

                foreach (DataGridViewColumn Column in MyLiveGrid34.Columns)
                {
					if (Column.Index != Columns.Item)
						Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            // These subscriptions run on every Setup call, so a second call would make each edit
            // mark the cell twice.
            MyLiveGrid12.CellEndEdit += MyLiveGrid12_CellEndEdit;
            MyLiveGrid34.CellEndEdit += MyLiveGrid34_CellEndEdit;

			// Power delivery is prepared before its TransManagerRef exists; Start assigns that
			// reference afterwards.
			PowerDelivery.Setup();

            //Set up Chart
            if (Ats[0].Chart != null)
            {
                // Builds four fixed series on the first ATS chart, only when that chart was
                // assigned: current, resistance on the secondary Y axis, voltage and temperature,
                // in this order.
                Ats[0].Chart.Series.Clear();

                Series s = new Series();
                s.ChartType = SeriesChartType.FastLine;
                s.Color = Color.Purple;
                s.LegendText = "Heater Current";
                Ats[0].Chart.Series.Add(s);

                s = new Series();
                s.ChartType = SeriesChartType.FastLine;
                s.Color = Color.Blue;
                s.LegendText = "Heater Resistance";
                // Resistance uses the secondary Y axis so its scale does not squash the other
                // three traces.
                s.YAxisType = AxisType.Secondary;
                Ats[0].Chart.ChartAreas[0].AxisY2.Title = "Resistance";
                Ats[0].Chart.Series.Add(s);

                s = new Series();
                s.ChartType = SeriesChartType.FastLine;
                s.Color = Color.DarkGreen;
                s.LegendText = "Heater Voltage";
                Ats[0].Chart.Series.Add(s);

                s = new Series();
                s.ChartType = SeriesChartType.FastLine;
                s.Color = Color.DarkRed;
                s.LegendText = "Heater Temp";
                Ats[0].Chart.Series.Add(s);
            }

            // RtoT gets its grids before its Setup call so that setup can reach them.
            RtoT.TcrGrid = TcrGrid;
            RtoT.AutoCalGrid = AutoCalGrid;
            RtoT.Setup(8);

            SpScaling.Setup();
            AllZonesGui.Setup();
        }

        /// <summary>
        /// Forwards an edit of the first grid to CellEdited12 with the cell coordinates.
        /// </summary>
        private void MyLiveGrid12_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            CellEdited12(e.ColumnIndex, e.RowIndex);
        }

        private void MyLiveGrid34_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            CellEdited34(e.ColumnIndex, e.RowIndex);
        }

        /// <summary>
        /// Triggers an action when a cell is edited/changed
        /// </summary>
        /// <param name="Col">Triggers action on a certain column cell</param>
        /// <param name="Row">Triggers action on a certain row cell</param>
        private void CellEdited12(int Col, int Row)
        {
            // Only columns to the right of Units hold device values. A matching edit turns the
            // cell red, which is the pending-write marker WriteNewLiveGrid looks for and which
            // RefreshMonitorGrid respects by not overwriting red cells.
            if (Col > Columns.Units)
            {
                // The row is picked by the label in column 0. A cell already orange has been
                // written and awaits its read-back, so it keeps orange and is not marked red
                // again.
                if (MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Set Point"
                    || MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Shift Integral"
                    || MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Use Ratio Table"
                    || MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Power Offset"
                    || MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "PropBand"
                    || MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Integral"
                    || MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Derivative"
                    || MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Trip Level"
                    )
                    if (MyLiveGrid12.Rows[Row].Cells[Col].Style.ForeColor != Color.Orange)
                        MyLiveGrid12.Rows[Row].Cells[Col].Style.ForeColor = Color.Red;
            }
        }


        private void CellEdited34(int Col, int Row)
        {
            // Same rule as CellEdited12 for the second grid: a value cell of an editable row turns
            // red unless it is orange.
            if (Col > Columns.Units)
            {
                if (MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Set Point"
                    || MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Shift Integral"
                    || MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Power Offset"
                    || MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Use Ratio Table"
                    || MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "PropBand"
                    || MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Integral"
                    || MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Derivative"
                    || MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Trip Level"
                    )
                    if (MyLiveGrid34.Rows[Row].Cells[Col].Style.ForeColor != Color.Orange)
                        MyLiveGrid34.Rows[Row].Cells[Col].Style.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Controls when a checkbox is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyLiveGrid_CellContentClick12(object sender, DataGridViewCellEventArgs e)
        {
            // Commits a checkbox click at once, so the Show value the next GUI tick reads already
            // reflects the click.
            MyLiveGrid12.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void MyLiveGrid_CellContentClick34(object sender, DataGridViewCellEventArgs e)
        {
            MyLiveGrid34.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void MyLiveGrid_GotFocus(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Two paths. In UDP mode a flag is raised for the UDP task to act on; otherwise a write of
        /// 1 to class 129 member 44, instance 1, is queued for each present device slot.
        /// </summary>
        public void ClearFaults()
        {
            if (Udp != null)
            {
                Udp.SignalClearFaults = true;
            }
            else
            {
                // NumberOfZones gives 4 in Quad builds, 2 in Dual builds and 0 otherwise, so in
                // the last case no write is queued.
                for (int i = 0; i < NumberOfZones; i++)
                {
                    if (PGDevices[i] != null)
                        WriteModelClassMember(44, 1, "UByte", 1, PGDevices[i]);
                }
            }
        }


        /// <summary>
        /// checks for a device that is a IxvaTix then sends that device the call methods
        /// </summary>
        /// <returns></returns>
        private DeviceClass GetCurrentDevice()
        {
            // Rebuilds every slot on each call: slot i receives the "PGL" device whose zone is i +
            // 1, or null. Every caller thus also refreshes PGDevices, which keeps the polling code
            // in step with discovery.
            PGDevices[0] = DiscoveredDevices.DevicesRef.Find(x => x.Type == "PGL" && x.WatbusDevice.zone == 1);
            PGDevices[1] = DiscoveredDevices.DevicesRef.Find(x => x.Type == "PGL" && x.WatbusDevice.zone == 2);
            PGDevices[2] = DiscoveredDevices.DevicesRef.Find(x => x.Type == "PGL" && x.WatbusDevice.zone == 3);
            PGDevices[3] = DiscoveredDevices.DevicesRef.Find(x => x.Type == "PGL" && x.WatbusDevice.zone == 4);

            // Returns the first present slot. With devices only in zones 2 and 4, slots 0 and 2
            // are null and the zone 2 device is returned.
            if (PGDevices[0] != null) return PGDevices[0];
            else if (PGDevices[1] != null) return PGDevices[1];
            else if (PGDevices[2] != null) return PGDevices[2];
            else if (PGDevices[3] != null) return PGDevices[3];

            return null;
        }


        private int NumberOfIxvaTixs()
        {
            // Counts both "PGL" and "PED" devices, unlike GetCurrentDevice, and keeps the list in
            // IxvaTixList for DoPollAllZones.
            IxvaTixList = DiscoveredDevices.DevicesRef.FindAll(x => x.Type == "PGL" || x.Type == "PED");
            return IxvaTixList.Count;
        }

        /// <summary>
        /// If no devices are found, add new devices or call for a return
        /// </summary>
        public void Start()
        {
            // Without any "PGL" device in zones 1 to 4, Start does nothing: no transport starts
            // and the timers stay off.
            DeviceClass Device = GetCurrentDevice();
            if (Device == null) return;


            // Only UDP and Modbus TCP need a transport started here; Watbus traffic goes through
            // each device's transaction manager.
            if (ConnectionType == "UDP")
            {
                // Every one of the four slots is enrolled, and a slot may be null when its zone
                // has no device.
                Udp = new WatbusUDPClass();
                foreach (var x in PGDevices)
                {
                    Udp.EnrollDevice(x);
                }
                Udp.StartTaskMethod();
            }
            else if (ConnectionType == "ModbusTcp")
            {
                // ModbusPolling must already be assigned; it is started here but never created in
                // this class.
                ModbusPolling.Start();
            }

            // The first found device's transaction manager becomes the shared queue, and
            // PowerDelivery receives the same reference.
            TransManagerRef = Device.TransManagerRef;
            PowerDelivery.TransManagerRef = TransManagerRef;
            // All four Protection objects are bound to the same first found device before their
            // Setup calls.
            Protection[0].DeviceRef = Device;
            Protection[1].DeviceRef = Device;
            Protection[2].DeviceRef = Device;
            Protection[3].DeviceRef = Device;
            // Setup runs after DeviceRef is assigned in each of the four objects.
            Protection[0].Setup();
            Protection[1].Setup();
            Protection[2].Setup();
            Protection[3].Setup();

            // Both timers start before the initial Watbus sweep below, so the first ticks can
            // overlap it.
            PollingTimer.Enabled = true;
            GuiTimer.Enabled = true;


            if (ConnectionType == "Watbus")
            {
                // Only Watbus gets this immediate sweep; the other transports fill values through
                // their own tasks or the Modbus transfer on each tick.
                PollAll();
            }
            // The chart time origin is taken here, after the timers are enabled.
            ChartStartTime = DateTime.Now;

            // All four ATS objects are prepared after polling has started.
            Ats[0].Setup();
            Ats[1].Setup();
            Ats[2].Setup();
            Ats[3].Setup();
        }




        /// <summary>
        /// Pause time to poll
        /// </summary>
        public void Pause()
        {
            // Stops only the polling timer; the GUI timer keeps redrawing from the last stored
            // values. ModbusPolling.Stop is called whatever the connection type, so ModbusPolling
            // must be assigned.
            PollingTimer.Enabled = false;
            ModbusPolling.Stop();
            //Device do not poll
        }

        /// <summary>
        /// Resume time to poll
        /// </summary>

        public void Resume()
        {
            // Restarts the polling timer and, whatever the connection type, the Modbus task, so
            // ModbusPolling must be assigned here too.
            PollingTimer.Enabled = true;
            ModbusPolling.Start();
            //resume device polling
        }

        /// <summary>
        /// Gets data form the device to place in cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PollingTimer_Tick(object sender, EventArgs e)
        {
            // In UDP mode the tick only sets the interval; data arrives through the UDP task
            // started in Start.
            if (ConnectionType == "UDP")
            {
                PollingTimer.Interval = 500;
            }
            else if (ConnectionType == "ModbusTcp")
            {
                // Modbus TCP moves newly read values into the device store once a second.
                PollingTimer.Interval = 1000;
                ModbusPollingTransfer();
            }
            else
            {
                // Re-resolving the devices each tick keeps PGDevices and TransManagerRef in step
                // with discovery; with no device found the tick ends early and the interval stays
                // as it was.
                var DevicePointer = GetCurrentDevice();
                if (DevicePointer == null) return;
                // The queue taken from the first found device is the one WatbusPolling drains
                // below.
                TransManagerRef = DevicePointer.TransManagerRef;
                WatbusPolling();
                // Pushes the stored model state, class 129 member 43 instance 1, of the first
                // found device to Protection[0] every tick; this relies on that parameter being in
                // the device's store.
                Protection[0].DisplayModelState(DevicePointer.FindParamViaCMI(129, 43, 1).Value.Byte);
            }
            
        }

        /// <summary>
        /// Copies values from the Modbus online dictionary into each present device's parameter
        /// store, matching elements to devices by zone.
        /// </summary>
        private void ModbusPollingTransfer()
        {
            // Null slots, zones with no device after the last GetCurrentDevice call, are skipped.
            foreach (var DevicePointer in PGDevices)
            {
                if (DevicePointer != null)
                {
                    // The whole element list is scanned once per present device, keeping only
                    // elements of that device's zone.
                    foreach (var OnLineElement in ModbusPolling.OnLineDictionary.OnLineElements)
                    {
                        if (OnLineElement.Zone == DevicePointer.DeviceInfo.Zone)
                        {
                            // Elements not yet read by the Modbus task are left for a later tick.
                            if (OnLineElement.BeenRead)
                            {
                                // An element is transferred the first time it is seen read: its
                                // MemberData is linked to the device parameter and the value
                                // stored. On later ticks MemberData is set, so this branch skips
                                // it.
                                if (OnLineElement.MemberData == null)
                                {
                                    OnLineElement.MemberData = DevicePointer.FindParamViaCMI(OnLineElement.Class, OnLineElement.Member, OnLineElement.Instance);
                                    DevicePointer.AddReceivedDataToDevice(OnLineElement.Class, OnLineElement.Member, OnLineElement.Instance, OnLineElement.Value);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Poll values from device
        /// </summary>
        private void WatbusPolling()
        {
            // Picks the slot being polled this pass and tunes the next tick's gap to that device's
            // transmit queue: above 300 queued the queue is cut down, above 200 the gap is 1000
            // ms, above 100 it is 500 ms, above 50 it is 200 ms, otherwise 70 ms.
            var WatbusDevice = PGDevices[CurrentDeviceIndex];
            if (WatbusDevice != null)
            {
                // Beyond 300 queued transactions the queue is drained down to four entries; the
                // interval is not changed on this branch.
                if (WatbusDevice.TransManagerRef.WatbusClient.TxQueue.Count > 300)
                {
                    // Means the Tx queue has a huge number of stale transactions.
                    // Dump all but a few of the transactions in the queue.
                    while (TransManagerRef.WatbusClient.TxQueue.Count > 4)
                    {
                        Transaction RemovedTrans;
                        // Removed transactions are discarded without any callback. The drain works
                        // on the queue of TransManagerRef, set from the first found device by
                        // PollingTimer_Tick, while the count tests read the polled slot's own
                        // queue.
                        if (TransManagerRef.WatbusClient.TxQueue.TryDequeue(out RemovedTrans))
                        {
                        }
                    }
                }

                else if (WatbusDevice.TransManagerRef.WatbusClient.TxQueue.Count > 200)
                    PollingTimer.Interval = 1000;
                else if (WatbusDevice.TransManagerRef.WatbusClient.TxQueue.Count > 100)
                    PollingTimer.Interval = 500;
                else if (WatbusDevice.TransManagerRef.WatbusClient.TxQueue.Count > 50)
                    PollingTimer.Interval = 200;
                else
                {
                    // Both connection kinds get the same 70 ms gap.
                    if (WatbusDevice.ConnectionType == "WatbusEthernet")
                        PollingTimer.Interval = 70;
                    else
                        PollingTimer.Interval = 70;
                }
            }
            else
            {
                // An empty slot gets a short 50 ms gap so the loop moves on to the next slot
                // quickly.
                PollingTimer.Interval = 50;
            }

            // Forcing 100 routes an empty slot straight to the default branch, which advances the
            // device index without issuing any read.
            if (WatbusDevice == null) PollingItem = 100;

            // One read per tick. In a two-zone build the steps run 0,1,3,4,6,7,8,10,11, then 13
            // hits default: model 1 and 2, ATS 1 and 2, metrology, model 1 and 2 again, protection
            // 1 and 2, then the next device, ten ticks per device. Three-zone builds also take
            // steps 2, 5, 9 and 12, fourteen ticks per device.
            switch (PollingItem)
            {
                case 0: DoPollModel(1, WatbusDevice); PollingItem++; break;
                // Two-zone builds skip instance 3 by jumping straight to step 3.
                case 1: DoPollModel(2, WatbusDevice); if (Services.FeatureSet.Zones == 3) PollingItem++; else PollingItem = 3; break;
                case 2: DoPollModel(3, WatbusDevice); PollingItem++; break;

                case 3: DoPollAts(1, WatbusDevice); PollingItem++; break;
                case 4: DoPollAts(2, WatbusDevice); if (Services.FeatureSet.Zones == 3) PollingItem++; else PollingItem = 6; break;
                case 5: DoPollAts(3, WatbusDevice); PollingItem++; break;
                case 6: DoPollMetrology(WatbusDevice); PollingItem++; break;

                case 7: DoPollModel(1, WatbusDevice); PollingItem++; break;
                case 8: DoPollModel(2, WatbusDevice); if (Services.FeatureSet.Zones == 3) PollingItem++; else PollingItem = 10; break;
                case 9: DoPollModel(3, WatbusDevice); PollingItem++; break;

                case 10: DoPollProtection(1, WatbusDevice); PollingItem++; break;
                case 11: DoPollProtection(2, WatbusDevice); if (Services.FeatureSet.Zones == 3) PollingItem++; else PollingItem = 13; break;
                case 12: DoPollProtection(3, WatbusDevice); PollingItem++; break;

                // Reached after the last read step or on an empty slot; it moves to the next
                // device and restarts the sequence.
                default:
                    // Dual builds cycle slots 0 and 1; every other build cycles all four slots.
                    CurrentDeviceIndex++;
                    // The first wrap back to slot 0 also clears StartingUp.
                    if (Talvevan.Services.FeatureSet.Dual)
                    {
                        if (CurrentDeviceIndex > 1)
                        {
                            CurrentDeviceIndex = 0;
                            StartingUp = false;
                        }
                    }
                    else
                    {

                        if (CurrentDeviceIndex > 3)
                        {
                            CurrentDeviceIndex = 0;
                            StartingUp = false;
                        }
                    }
                    // Every device starts its sequence from the first model read.
                    PollingItem = 0;
                    break;
            }
        }


        /// <summary>
        /// One-off sweep that Start runs on Watbus; the Modbus branch is reachable only if it is
        /// called in that mode.
        /// </summary>
        private void PollAll()
        {
            if (ConnectionType == "ModbusTcp")
            {
                ModbusPollingTransfer();
            }
            else
            {
                // Sweep size follows the build: three model and ATS instances for three zones,
                // otherwise two.
                int MaxInstance;
                if (Services.FeatureSet.Zones == 3)
                    MaxInstance = 3;
                else
                    MaxInstance = 2;
                // The counter starts at 0, so instances 0 and 1 (or 0 to 2) are requested, unlike
                // WatbusPolling, which uses 1-based instances.
                for (byte i = 0; i < MaxInstance; i++)
                {
                    // GetCurrentDevice is called twice per pass, rebuilding PGDevices each time.
                    // DoPollAts dereferences the device without a null check, and Start calls this
                    // only after confirming a device exists.
                    DoPollModel(i, GetCurrentDevice());
                    DoPollAts(i, GetCurrentDevice());
                }
            }
        }


        /// <summary>
        /// Hands the first found device and the shared queue to the calibration object.
        /// </summary>
        public void ToggleCalEnable()
        {
            // Resolves the device fresh, so the current contents of PGDevices decide which device
            // is used.
            DeviceClass Device = GetCurrentDevice();
            Cal.ToggleCalEnable(TransManagerRef, Device);
        }


        /// <summary>
        /// Same pattern as ToggleCalEnable: first found device plus shared queue.
        /// </summary>
        public void TransferLegacyCal()
        {
            DeviceClass Device = GetCurrentDevice();
            Cal.TransferLegacyCal(TransManagerRef, Device);
        }


        /// <summary>
        /// Adds the current values of the grid rows to the chart series
        /// </summary>
        private void RefreshMonitorChart(DataGridView Grid, int Bank)
        {
            // Include holds one visibility flag per series index, taken from the ShowChecked flag
            // of the device that series belongs to.
            List<bool> Include = new List<bool>();

            // Two series per device in two-zone builds (A, B) and three in three-zone builds (A,
            // B, C), for the two devices of a bank.
            int NumberOfSeries;
            if (Talvevan.Services.FeatureSet.Zones == 3)
                NumberOfSeries = 6;
            else
                NumberOfSeries = 4;

            for (int j = 0; j < NumberOfSeries; j++)
                Include.Add(false);

            // Dual builds have no third or fourth device, so their flags are forced off and bank 2
            // series are never shown.
            if (Services.FeatureSet.Dual)
            {
                ShowChecked[2] = false;
                ShowChecked[3] = false;
            }

            // Every point in this pass shares one time-of-day label, formatted hours, minutes and
            // seconds.
            DateTime t = DateTime.Now;
            string s = t.TimeOfDay.ToString(@"hh\:mm\:ss");

            // In a two-zone build, bank 1 gives Include = {dev1, dev1, dev2, dev2}, matching
            // series order 1A, 1B, 2A, 2B set in RefreshMonitorGrid.
            int z = 0;
            if (Bank == 1)
            {
                Include[z++] = ShowChecked[0];
                Include[z++] = ShowChecked[0];
                if (Talvevan.Services.FeatureSet.Zones == 3)
                    Include[z++] = ShowChecked[0];

                Include[z++] = ShowChecked[1];
                Include[z++] = ShowChecked[1];
                if (Talvevan.Services.FeatureSet.Zones == 3)
                    Include[z++] = ShowChecked[1];

            }
            else
            {
                Include[z++] = ShowChecked[2];
                Include[z++] = ShowChecked[2];
                if (Talvevan.Services.FeatureSet.Zones == 3)
                    Include[z++] = ShowChecked[2];

                Include[z++] = ShowChecked[3];
                Include[z++] = ShowChecked[3];
                if (Talvevan.Services.FeatureSet.Zones == 3)
                    Include[z++] = ShowChecked[3];
            }

            // Rows without a RowPropertiesClass tag carry no series and are skipped; every row
            // RefreshMonitorGrid creates has one.
            foreach (var MyGridRow in Grid.Rows)
            {
                if (!(((DataGridViewRow)MyGridRow).Tag is RowPropertiesClass))
                    continue;
                RowPropertiesClass PropertiesOfRow = (RowPropertiesClass)((DataGridViewRow)MyGridRow).Tag;

                // The series count here must equal the count RefreshMonitorGrid gave each row, as
                // both branch on the same Zones setting.
                for (int i = 0; i < NumberOfSeries; i++)
                {
                    var Serie = PropertiesOfRow.Series[i];

                    if (Serie != null)
                    {
                        //remove data from the chart
                        if (Serie.Points.Count > 28800)
                        {
                            // Once a series holds more than 28800 points, one old point drops per
                            // tick. At 500 ms per tick that is 28800 × 0.5 s = 4 hours of history.
                            Serie.Points.RemoveAt(0);
                        }

                        // Only rows typed Single, Float, Int32 or Byte get a point; rows typed
                        // WideEnum or UDINT, and rows never given a type, keep their series empty.
                        if (PropertiesOfRow.DataType == "Single" || PropertiesOfRow.DataType == "Float")
                        {
                            float ApplesF = (float)PropertiesOfRow.Values[i];
                            Serie.Points.AddXY(s, ApplesF);
                        }
                        else if (PropertiesOfRow.DataType == "Int32")
                        {
                            Int32 Apples32 = (Int32)PropertiesOfRow.Values[i];
                            Serie.Points.AddXY(s, Apples32);
                        }
                        else if (PropertiesOfRow.DataType == "Byte")
                        {
                            byte ApplesB = (byte)PropertiesOfRow.Values[i];
                            Serie.Points.AddXY(s, ApplesB);
                        }
                        // A series is drawn only when both its row's Show box is ticked and its
                        // device's Include flag is set.
                        var MyChecked = (DataGridViewCheckBoxCell)((DataGridViewRow)MyGridRow).Cells[Columns.Show];
                        // Convert.ToBoolean turns an unset checkbox value (null) into false, so a
                        // never-touched row stays hidden.
                        if (Convert.ToBoolean(MyChecked.Value))
                        {
                            if (Include[i])
                                Serie.Enabled = true;
                            else
                                Serie.Enabled = false;
                        }
                        else
                        {
                            Serie.Enabled = false;
                        }
                    }
                }
            }
        }
        //*********************End of Chart Display*********************

        private void SetupMonitorGrid()
        {

        }

        /// <summary>
        /// Gets a string of a certain selected Watbus class, and finds the device the 
        /// information is from 
        /// </summary>
        /// <param name="DeviceNr"></param>
        /// <param name="Class"></param>
        /// <param name="Member"></param>
        /// <param name="Instance"></param>
        /// <param name="Format"></param>
        /// <returns></returns>
        public string GetValueString(int DeviceNr, byte Class, byte Member, byte Instance, string Format)
        {
            // DeviceNr is 1-based and must be 1 to 4. The dash count tells why nothing is shown:
            // "-" no device in that slot, "--" parameter not in the store, "---" parameter present
            // without a data type yet.
            var Device = PGDevices[DeviceNr - 1];  //List index is offset by one
            // An empty slot shows a single dash rather than throwing.
            if (Device == null)
                return "-";
            // The value comes from the device's local parameter store, filled by polling, not from
            // a live read.
            MemberDataClass paramPointer = Device.FindParamViaCMI(Class, Member, Instance);
            if (paramPointer == null)
                return "--";
            // Formatting follows the stored data type: REAL uses Format, for example "F1" turns
            // 23.456 into "23.5"; enums show their text; a format containing X renders the UInt32
            // view in hex; anything else uses the stored string.
            if (paramPointer.Value.DataType == null)
                return "---";
            else if (paramPointer.Value.DataType == "REAL")
                return paramPointer.Value.Float.ToString(Format);
            else if (paramPointer.Value.DataType == "WIDE_ENUM")
                return paramPointer.Value.EnumString;
            else if (paramPointer.Value.DataType == "ENUM")
                return paramPointer.Value.EnumString;
            else if (Format.ToUpper().Contains("X"))
                return paramPointer.Value.UInt32.ToString(Format);   // Should do a cast if the format is hex (unsigned)
            else
                return paramPointer.Value.String;
        }

        /// <summary>
        /// Gets a floating string of a certain selected Watbus class, and finds the device the 
        /// information is from 
        /// </summary>
        /// <param name="DeviceNr"></param>
        /// <param name="Class"></param>
        /// <param name="Member"></param>
        /// <param name="Instance"></param>
        /// <returns></returns>
        public float GetValueFloat(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            // Returns 0 for a missing device or parameter, so callers cannot tell a missing value
            // from a real zero.
            var Device = PGDevices[DeviceNr - 1];  //List index is offset by one
            if (Device == null)
                return 0;
            MemberDataClass paramPointer = Device.FindParamViaCMI(Class, Member, Instance);
            if (paramPointer == null)
                return 0;
            // The Float view is returned whatever the stored type is.
            return paramPointer.Value.Float;
        }

        public byte GetValueByte(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            // Same lookup as GetValueFloat, returning the Byte view, with 0 for a missing device
            // or parameter.
            var Device = PGDevices[DeviceNr - 1];  //List index is offset by one
            if (Device == null)
                return 0;
            MemberDataClass paramPointer = Device.FindParamViaCMI(Class, Member, Instance);
            if (paramPointer == null)
                return 0;
            return paramPointer.Value.Byte;
        }

        public UInt16 GetValueUInt16(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            // Same lookup, returning the UInt16 view, with 0 for a missing device or parameter.
            var Device = PGDevices[DeviceNr - 1];  //List index is offset by one
            if (Device == null)
                return 0;
            MemberDataClass paramPointer = Device.FindParamViaCMI(Class, Member, Instance);
            if (paramPointer == null)
                return 0;
            return paramPointer.Value.UInt16;
        }
        public UInt32 GetValueUInt32(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            // Same lookup, returning the UInt32 view, with 0 for a missing device or parameter.
            var Device = PGDevices[DeviceNr - 1];  //List index is offset by one
            if (Device == null)
                return 0;
            MemberDataClass paramPointer = Device.FindParamViaCMI(Class, Member, Instance);
            if (paramPointer == null)
                return 0;
            return paramPointer.Value.UInt32;
        }
        public string GetValueHex32(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            // Returns an empty string, not "0x...", for a missing device or parameter.
            var Device = PGDevices[DeviceNr - 1];  //List index is offset by one
            if (Device == null)
                return "";
            MemberDataClass paramPointer = Device.FindParamViaCMI(Class, Member, Instance);
            if (paramPointer == null)
                return "";
            // X8 always gives eight hex digits, for example 255 becomes "0x000000FF".
            return "0x" + paramPointer.Value.UInt32.ToString("X8");
        }

        public bool ParamExists(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            // True only when the slot holds a device and that device's store has the class, member
            // and instance; nothing is read from the device.
            var Device = PGDevices[DeviceNr - 1];  //List index is offset by one
            if (Device == null)
                return false;
            MemberDataClass paramPointer = Device.FindParamViaCMI(Class, Member, Instance);
            if (paramPointer == null)
                return false;
            return true;
        }

        /// <summary>
        /// Displays values in the monitor grid
        /// </summary>
        /// <param name="MyLiveGrid"></param>
        /// <param name="GridBank"></param>
        private void RefreshMonitorGrid(DataGridView MyLiveGrid, int GridBank)
        {
            // Fills one live grid from the parameter stores. On first use it creates 22 rows, each
            // with a RowPropertiesClass tag and its own chart series; on every call it rewrites
            // labels, values, colours and series data row by row, advancing RowCounter. Rows are
            // addressed by position, so an optional row that is skipped shifts every later row up.
            int RowCounter = 0;
            int RowIndex = 0;

            
            Series MyLiveSeries;
            int s;
            RowPropertiesClass MyRow;
            Color FontColor = Color.Black;

            // ModelPid[0] decides the Control via row colour in both grids, whichever bank is
            // drawn.
            Talvevan.IxvaTix.ModelPidClass m = ModelPid[0];

            // Any exception in the filling below ends the pass silently; rows already written keep
            // this tick's values and the rest keep the previous tick's.
            try
            {
                // 22 rows is the most the sequence below can use: 20 fixed rows plus the optional
                // Warnings and Shift Integral rows.
                while (MyLiveGrid.Rows.Count < 22)
                {
                    MyRow = new RowPropertiesClass();
                    int NewRow = MyLiveGrid.Rows.Add();
 
                    int plot;
                    // Per row, two series per device and two devices per grid, or three per device
                    // in three-zone builds, in the order 1A, 1B, [1C], 2A, 2B, [2C].
                    if (Services.FeatureSet.Zones == 3)
                        plot = 6;
                    else
                        plot = 4;
                    for (s = 0; s < plot; s++)
                    {
                        MyLiveSeries = new Series();
                        MyLiveSeries.ChartType = SeriesChartType.FastLine;
                        MyLiveSeries.Enabled = false;
                        // The series of both grids all live on MyLiveChart: 22 rows × 4 series × 2
                        // grids = 176, or 264 in a three-zone build.
                        MyLiveChart.Series.Add(MyLiveSeries);
                        MyRow.Series.Add(MyLiveSeries);
                        MyRow.Values.Add(0f);
                    }

                    // Positions 6 and 7 start with Show ticked. With a Warnings row these are Set
                    // Point and Heater Filament; without it, Heater Filament and Ped TC, because
                    // later rows shift up by one.
                    if (NewRow == 6 || NewRow == 7)
                    {
                        MyLiveGrid.Rows[NewRow].Cells[Columns.Show].Value = true;
                    }

                    // The tag is attached once at creation and reused on every later pass.
                    MyLiveGrid.Rows[NewRow].Tag = MyRow;
                }
                // First ModelPid index for this grid's two devices: bank 1 starts at 0, bank 2 at
                // 4, or 6 in three-zone builds where each device owns three entries, so bank 2
                // then uses ModelPid[6] to [11].
                int I_Offset;
                string Sz301, Sz302;
                if (GridBank == 2)
                {
                    I_Offset = 4;

                    if (Services.FeatureSet.Zones == 3)
                        I_Offset = 6;

                    Sz301 = " 3";
                    Sz302 = " 4";
                }
                else
                {
                    I_Offset = 0;
                    Sz301 = " 1";
                    Sz302 = " 2";
                }

                // Device numbers (1-based PGDevices slots) of the left and right device in this
                // grid: 1 and 2 for bank 1, 3 and 4 for bank 2.
                int CurrentZone3;
                int CurrentZone24;
                if (GridBank == 2)
                {
                    CurrentZone3 = 3;
                    CurrentZone24 = 4;
                }
                else
                {
                    CurrentZone3 = 1;
                    CurrentZone24 = 2;
                }

                #region Power Available
                // Row 0 always: class 129 member 31 per instance, text plus a background colour
                // from LoadPowerAvailableAsColor.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Power Available";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "WideEnum";
                MyRow.Access = READ_ONLY;

                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                // An empty format is passed, so a REAL value would print with default formatting;
                // an enum type shows its text.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 31, 1, "");
                // The byte view of the same parameter picks the background colour, green only for
                // one specific value.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(CurrentZone3, 129, 31, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 31, 2, "");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(CurrentZone3, 129, 31, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 31, 1, "");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(CurrentZone24, 129, 31, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 31, 2, "");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(CurrentZone24, 129, 31, 2));
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 31, 3, "");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(CurrentZone3, 129, 31, 3));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 31, 3, "");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(CurrentZone24, 129, 31, 3));
                }

                // The Show box is locked because this row has no chart data.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                RowCounter++;
                #endregion


                #region Model State
                // Row 1 always: model state, class 129 member 43 per instance, shown as text with
                // a colour from ModelPid[0].StateAsColor.
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.Access = READ_ONLY;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "State";
				MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "WideEnum";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                // The same value is fetched three times per cell, for text, colour and tag; all
                // three come from the local store, so they agree within one pass.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = StateAsString(GetValueByte(CurrentZone3, 129, 43, 1));
                // ModelPid[0] supplies the colour mapping for every cell in both grids.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.BackColor = ModelPid[0].StateAsColor(GetValueByte(CurrentZone3, 129, 43, 1));
                // The raw state byte goes into the cell tag for other code to read without parsing
                // the text.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag = GetValueByte(CurrentZone3, 129, 43, 1);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = StateAsString(GetValueByte(CurrentZone3, 129, 43, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.BackColor = ModelPid[0].StateAsColor(GetValueByte(CurrentZone3, 129, 43, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag = GetValueByte(CurrentZone3, 129, 43, 2);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = StateAsString(GetValueByte(CurrentZone24, 129, 43, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.BackColor = ModelPid[0].StateAsColor(GetValueByte(CurrentZone24, 129, 43, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag = GetValueByte(CurrentZone24, 129, 43, 1);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = StateAsString(GetValueByte(CurrentZone24, 129, 43, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.BackColor = ModelPid[0].StateAsColor(GetValueByte(CurrentZone24, 129, 43, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag = GetValueByte(CurrentZone24, 129, 43, 2);
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = StateAsString(GetValueByte(CurrentZone3, 129, 43, 3));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Style.BackColor = ModelPid[0].StateAsColor(GetValueByte(CurrentZone3, 129, 43, 3));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Tag = GetValueByte(CurrentZone3, 129, 43, 3);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = StateAsString(GetValueByte(CurrentZone24, 129, 43, 3));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Style.BackColor = ModelPid[0].StateAsColor(GetValueByte(CurrentZone24, 129, 43, 3));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Tag = GetValueByte(CurrentZone24, 129, 43, 3);
                }
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                RowCounter++;
                #endregion


                #region Model Type
                // Row 2 always: model type from class 129 member 30; each cell's tag takes the
                // print number from successive ModelPid entries starting at I_Offset.
                int CurrentPrintItem = I_Offset;
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.Access = READ_ONLY;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Model Type";
				MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "WideEnum";
				MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = CurrentPrintTypeAsString(GetValueByte(CurrentZone3, 129, 30, 1));
                // Tags are taken in the order Inner13, Outer13, [Zone3_13], Inner24, Outer24,
                // [Zone3_24], so bank 1 of a two-zone build uses ModelPid[0] to [3].
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag = ModelPid[CurrentPrintItem++].CurrentPrintNumber;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = CurrentPrintTypeAsString(GetValueByte(CurrentZone3, 129, 30, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag = ModelPid[CurrentPrintItem++].CurrentPrintNumber;
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = CurrentPrintTypeAsString(GetValueByte(CurrentZone3, 129, 30, 3));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Tag = ModelPid[CurrentPrintItem++].CurrentPrintNumber;
                }
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = CurrentPrintTypeAsString(GetValueByte(CurrentZone24, 129, 30, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag = ModelPid[CurrentPrintItem++].CurrentPrintNumber;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = CurrentPrintTypeAsString(GetValueByte(CurrentZone24, 129, 30, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag = ModelPid[CurrentPrintItem++].CurrentPrintNumber;
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = CurrentPrintTypeAsString(GetValueByte(CurrentZone24, 129, 30, 3));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Tag = ModelPid[CurrentPrintItem++].CurrentPrintNumber;
                }
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                RowCounter++;
                #endregion


                #region Control Sensor
                #region Control via
                // Row 3 always. The row colour depends only on ModelPid[0]: 1329, which
                // ControlSensorAsString shows as "Wafer TC", gives dark green, any other value
                // dark blue.
                CurrentPrintItem = I_Offset;
                // This reads the cached ControlSensor that ReadModelResponse stores from member
                // 34, not the grid values below.
                if (m.ControlSensor == 1329)
                    FontColor = Color.DarkGreen;
                else
                    FontColor = Color.DarkBlue;
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.Access = READ_ONLY;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Control via";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "WideEnum";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                // The text comes from the device store (class 129 member 34); the tag comes from
                // the matching ModelPid entry, so the two can differ until a read response updates
                // ModelPid.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = ControlSensorAsString(GetValueUInt16(CurrentZone3, 129, 34, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag = ModelPid[CurrentPrintItem++].ControlSensor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = ControlSensorAsString(GetValueUInt16(CurrentZone3, 129, 34, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag = ModelPid[CurrentPrintItem++].ControlSensor;
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = ControlSensorAsString(GetValueUInt16(CurrentZone3, 129, 34, 3));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Tag = ModelPid[CurrentPrintItem++].ControlSensor;
                }
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = ControlSensorAsString(GetValueUInt16(CurrentZone24, 129, 34, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag = ModelPid[CurrentPrintItem++].ControlSensor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = ControlSensorAsString(GetValueUInt16(CurrentZone24, 129, 34, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag = ModelPid[CurrentPrintItem++].ControlSensor;
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = ControlSensorAsString(GetValueUInt16(CurrentZone24, 129, 34, 3));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Tag = ModelPid[CurrentPrintItem++].ControlSensor;
                }
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                RowCounter++;
                #endregion
                #endregion


                #region Faults
                // Row 4 always: one device-level fault word per device, class 132 member 2
                // instance 1, shown in every A, B and C cell of that device.
                UInt16 CurrentFaultValue, CurrentFaultValue24;
                // The left device's word goes to Inner13, Outer13 and Zone3_13, and the right
                // device's word to the other three cells.
                CurrentFaultValue = GetValueUInt16(CurrentZone3, 132, 2, 1);
                CurrentFaultValue24 = GetValueUInt16(CurrentZone24, 132, 2, 1);
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.Access = READ_ONLY;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Faults";
                // Units is set to "Bits" and then cleared two lines further on, so the cell ends
                // up empty.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "Bits";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "ULong";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor = FaultTextColor(CurrentFaultValue);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag = CurrentFaultValue;
                // The cell text comes from UpdateFaultBits; the text colour is black for zero and
                // red for any set bit.
                Talvevan.IxvaTix.ProtectionClass.UpdateFaultBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13], CurrentFaultValue);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor = FaultTextColor(CurrentFaultValue);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag = CurrentFaultValue;
                Talvevan.IxvaTix.ProtectionClass.UpdateFaultBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13], CurrentFaultValue);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor = FaultTextColor(CurrentFaultValue24);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag = CurrentFaultValue24;
                Talvevan.IxvaTix.ProtectionClass.UpdateFaultBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24], CurrentFaultValue24);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor = FaultTextColor(CurrentFaultValue24);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag = CurrentFaultValue24;
                Talvevan.IxvaTix.ProtectionClass.UpdateFaultBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24], CurrentFaultValue24);
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Style.ForeColor = FaultTextColor(CurrentFaultValue);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Tag = CurrentFaultValue;
                    Talvevan.IxvaTix.ProtectionClass.UpdateFaultBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13], CurrentFaultValue);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Style.ForeColor = FaultTextColor(CurrentFaultValue24);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Tag = CurrentFaultValue24;
                    Talvevan.IxvaTix.ProtectionClass.UpdateFaultBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24], CurrentFaultValue24);
                }
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                RowCounter++;
                #endregion


                #region Warnings
                // The Warnings row appears only when the left device has class 132 member 83. When
                // it is absent RowCounter does not advance, so every later row moves up one
                // position.
                if (ParamExists(CurrentZone3, 132, 83, 1)) //Class 84, warnings not used in legacy Talvevan Software
                {
                    MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                    MyRow.Access = READ_ONLY;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Warnings";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "ULong";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                    UInt32 CurrentWarningValue;
                    CurrentWarningValue = GetValueUInt32(CurrentZone3, 132, 83, 1);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.BackColor = WarningTextColor(CurrentWarningValue);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag = CurrentWarningValue;
                    Talvevan.IxvaTix.ProtectionClass.UpdateWarningBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13], CurrentWarningValue);
                    CurrentWarningValue = GetValueUInt32(CurrentZone3, 132, 83, 2);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.BackColor = WarningTextColor(CurrentWarningValue);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag = CurrentWarningValue;
                    Talvevan.IxvaTix.ProtectionClass.UpdateWarningBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13], CurrentWarningValue);
                    CurrentWarningValue = GetValueUInt32(CurrentZone24, 132, 83, 1);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.BackColor = WarningTextColor(CurrentWarningValue);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag = CurrentWarningValue;
                    Talvevan.IxvaTix.ProtectionClass.UpdateWarningBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24], CurrentWarningValue);
                    CurrentWarningValue = GetValueUInt32(CurrentZone24, 132, 83, 2);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.BackColor = WarningTextColor(CurrentWarningValue);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag = CurrentWarningValue;
                    Talvevan.IxvaTix.ProtectionClass.UpdateWarningBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24], CurrentWarningValue);
                    if (Services.FeatureSet.Zones == 3)
                    {
                        CurrentWarningValue = GetValueUInt32(CurrentZone3, 132, 83, 3);
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Style.BackColor = WarningTextColor(CurrentWarningValue);
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Tag = CurrentWarningValue;
                        Talvevan.IxvaTix.ProtectionClass.UpdateWarningBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13], CurrentWarningValue);
                        CurrentWarningValue = GetValueUInt32(CurrentZone24, 132, 83, 3);
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Style.BackColor = WarningTextColor(CurrentWarningValue);
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Tag = CurrentWarningValue;
                        Talvevan.IxvaTix.ProtectionClass.UpdateWarningBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24], CurrentWarningValue);
                    }
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                    MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                    RowCounter++;
                }
                #endregion


                // Purple is set for Set Point, which writes its colour into the row default style.
                FontColor = Color.Purple;


                #region Set Point
                // Editable row: Access 0 leaves its cells open, and ClassId 129 with MemberId 29
                // tells WriteNewLiveGrid where an edited value goes.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Set Point";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                // DataType Float makes RefreshMonitorChart plot this row and makes WriteCellWatbus
                // send a float.
                MyRow.DataType = "Float";
                MyRow.Access = 0;
                MyRow.MemberId = 29;
                MyRow.ClassId = 129;

                // RowIndex walks this row's series and values in the same order they were created,
                // resetting to 0 for each row.
                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 29, 1);
                MyRow.Series[RowIndex].Color = Color.Red;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 29, 2);
                MyRow.Series[RowIndex].Color = Color.Orange;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                // Three-zone builds insert the C series between the two devices, at index 2; C
                // series get no colour here and so keep the chart's default.
                if  (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 29, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 29, 1);
                MyRow.Series[RowIndex].Color = Color.Brown;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 29, 2);
                MyRow.Series[RowIndex].Color = Color.Purple;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 29, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }


                // The row default colour is what UndoPending and ReadCellResponse end up showing
                // once a cell's own red or orange is cleared.
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;

                // A red cell holds a user edit not yet written, so it is left alone; orange and
                // normal cells are refreshed from the store.
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 29, 1, "F1");
                // Reopened every pass; only rows whose Access is READ_ONLY are locked by the loop
                // at the end.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 29, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 29, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 29, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;
                if (Services.FeatureSet.Zones == 3)
                {
					if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Style.ForeColor != Color.Red)
						MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 29, 3, "F1");
					MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].ReadOnly = false;
					if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Style.ForeColor != Color.Red)
						MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 29, 3, "F1");
					MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].ReadOnly = false;
                }
				RowCounter++;
                #endregion


                #region Heater Filament, ohms converted to temp
                // The previous colour is saved and restored after this row; the last of the two
                // assignments below is the one used.
                Color OldColor = FontColor;
                FontColor = Color.Purple;
                FontColor = Color.DarkBlue; //Violet is too close to Blue
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Heater Filament";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                // Heater filament values come from class 129 member 38; these series only plot,
                // since the row is read-only.
                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 38, 1);
                MyRow.Series[RowIndex].Color = Color.Salmon;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 38, 2);
                MyRow.Series[RowIndex].Color = Color.DarkViolet;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 38, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 38, 1);
                MyRow.Series[RowIndex].Color = Color.SteelBlue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 38, 2);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 38, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }


                // Two decimals here, unlike the one-decimal Set Point row.
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 38, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 38, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 38, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 38, 2, "F2");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 38, 3, "F2");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 38, 3, "F2");
                }
                // Restores purple, although the next row sets its own colour at once.
                FontColor = OldColor;
                RowCounter++;
                #endregion


                #region Ped TC
                // Pedestal TC from class 129 member 39, green and read-only.
                FontColor = Color.Green;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Ped TC Sensor";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 39, 1);
                MyRow.Series[RowIndex].Color = Color.Blue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 39, 2);
                MyRow.Series[RowIndex].Color = Color.Purple;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 39, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 39, 1);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 39, 2);
                MyRow.Series[RowIndex].Color = Color.Brown;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 39, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                // The item cell gets a "Float" tag here, which the other value rows do not set.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 39, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 39, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 39, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 39, 2, "F2");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 39, 3, "F2");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 39, 3, "F2");
                }
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                RowCounter++;
                #endregion


                #region Wafer TC
                // Wafer TC from class 129 member 67. Dark green remains the colour of the next two
                // rows as well, since neither Heater Output nor Slave Status sets its own.
                FontColor = Color.DarkGreen;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Wafer TC Sensor";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 67, 1);
                MyRow.Series[RowIndex].Color = Color.Salmon;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 67, 2);
                MyRow.Series[RowIndex].Color = Color.DarkViolet;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 67, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 67, 1);
                MyRow.Series[RowIndex].Color = Color.SteelBlue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 67, 2);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 67, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }


                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 67, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 67, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 67, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 67, 2, "F2");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 67, 3, "F2");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 67, 3, "F2");
                }
                RowCounter++;
                #endregion


                #region Heater Power Output
                // Heater output percentage from class 129 member 28, the member ReadModelResponse
                // stores as PowerOutput.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Heater Output";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "%";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 28, 1);
                MyRow.Series[RowIndex].Color = Color.Salmon;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 28, 2);
                MyRow.Series[RowIndex].Color = Color.DarkViolet;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 28, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }


                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 28, 1);
                MyRow.Series[RowIndex].Color = Color.SteelBlue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 28, 2);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {

                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 28, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 28, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 28, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 28, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 28, 2, "F1");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 28, 3, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 28, 3, "F1");
                }
                RowCounter++;
                #endregion


                #region Slave Status
                // Slave status words come from class 133 member 94 per instance, and the cell text
                // is produced by UpdateSlaveStatusBits.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Slave Status";

                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                // UDINT is not among the types RefreshMonitorChart plots, so this row's series
                // stay empty.
                MyRow.DataType = "UDINT";
                MyRow.Access = READ_ONLY;

                // Still the dark green set at the Wafer TC row.
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                UInt32 SlaveStatus;
                SlaveStatus = GetValueUInt32(CurrentZone3, 133, 94, 1);
                Talvevan.IxvaTix.AtsClass.UpdateSlaveStatusBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13], SlaveStatus);
                SlaveStatus = GetValueUInt32(CurrentZone3, 133, 94, 2);
                Talvevan.IxvaTix.AtsClass.UpdateSlaveStatusBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13], SlaveStatus);
                if (Services.FeatureSet.Zones == 3)
                {
                    SlaveStatus = GetValueUInt32(CurrentZone3, 133, 94, 3);
                    Talvevan.IxvaTix.AtsClass.UpdateSlaveStatusBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13], SlaveStatus);
                }
                SlaveStatus = GetValueUInt32(CurrentZone24, 133, 94, 1);
                Talvevan.IxvaTix.AtsClass.UpdateSlaveStatusBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24], SlaveStatus);
                SlaveStatus = GetValueUInt32(CurrentZone24, 133, 94, 2);
                // Only the Outer24 cell gets a hex value written before its bits are decoded.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = string.Format("0x{0:X8}", SlaveStatus);
                Talvevan.IxvaTix.AtsClass.UpdateSlaveStatusBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24], SlaveStatus);
                if (Services.FeatureSet.Zones == 3)
                {
                    SlaveStatus = GetValueUInt32(CurrentZone24, 133, 94, 3);
                    Talvevan.IxvaTix.AtsClass.UpdateSlaveStatusBits(MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24], SlaveStatus);
                }
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;

                
                    RowCounter++;
                #endregion


                // Brown covers the four electrical rows from class 133: resistance 52, current 49,
                // voltage 51 and wattage 53, the members ReadAtsResponse stores under those names.
                FontColor = Color.Brown;
                #region Resistance
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Resistance";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "Ω";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                RowIndex = 0;
                // Resistance is shown with three decimals, the finest format in the grid.
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 52, 1);
                MyRow.Series[RowIndex].Color = Color.Salmon;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 52, 2);
                MyRow.Series[RowIndex].Color = Color.DarkViolet;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 52, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 52, 1);
                MyRow.Series[RowIndex].Color = Color.SteelBlue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 52, 2);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 52, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 133, 52, 1, "F3");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 133, 52, 2, "F3");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 133, 52, 1, "F3");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 133, 52, 2, "F3");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 133, 52, 3, "F3");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 133, 52, 3, "F3");
                }
                RowCounter++;
                #endregion


                #region Current
                // Current, in amperes, two decimals.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Current";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "A";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 49, 1);
                MyRow.Series[RowIndex].Color = Color.Salmon;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 49, 2);
                MyRow.Series[RowIndex].Color = Color.DarkViolet;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 49, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 49, 1);
                MyRow.Series[RowIndex].Color = Color.SteelBlue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 49, 2);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 49, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 133, 49, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 133, 49, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 133, 49, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 133, 49, 2, "F2");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 133, 49, 3, "F2");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 133, 49, 3, "F2");
                }
                RowCounter++;
                #endregion


                #region Volts
                // Voltage, two decimals.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Voltage";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "V";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 51, 1);
                MyRow.Series[RowIndex].Color = Color.Salmon;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 51, 2);
                MyRow.Series[RowIndex].Color = Color.DarkViolet;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 51, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 51, 1);
                MyRow.Series[RowIndex].Color = Color.SteelBlue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 51, 2);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 51, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 133, 51, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 133, 51, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 133, 51, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 133, 51, 2, "F2");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 133, 51, 3, "F2");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 133, 51, 3, "F2");
                }
                RowCounter++;
                #endregion


                #region Wattage
                // Wattage, one decimal.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Wattage";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "W";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 53, 1);
                MyRow.Series[RowIndex].Color = Color.Salmon;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 53, 2);
                MyRow.Series[RowIndex].Color = Color.DarkViolet;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 133, 53, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 53, 1);
                MyRow.Series[RowIndex].Color = Color.SteelBlue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 53, 2);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 133, 53, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 133, 53, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 133, 53, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 133, 53, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 133, 53, 2, "F1");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 133, 53, 3, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 133, 53, 3, "F1");
                }
                RowCounter++;
                #endregion




                // The Shift Integral row exists only in FeedForward builds; without it every later
                // row sits one position higher.
                if (Services.FeatureSet.FeedForward)
                {
                    #region Feedforward Type
                    // Editable (Access 0) with class 129 member 78. The value cells are not filled
                    // here; ReadCellResponse also blanks this row's cell after a read-back.
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Shift Integral";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "%";
                    MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                    MyRow.DataType = "Float";
                    MyRow.Access = 0;
                    MyRow.MemberId = 78;
                    MyRow.ClassId = 129;

                    //add to the chart series
                    MyRow.Values[0] = GetValueFloat(CurrentZone3, 129, 78, 1);
                    // Fixed indices 0 to 3 and no C series, so in a three-zone build the series at
                    // indices 2 and 3 receive the values of the right device's A and B.
                    MyRow.Values[1] = GetValueFloat(CurrentZone3, 129, 78, 2);
                    MyRow.Values[2] = GetValueFloat(CurrentZone24, 129, 78, 1);
                    MyRow.Values[3] = GetValueFloat(CurrentZone24, 129, 78, 2);
                    //Give each serie a color and name
                    MyRow.Series[0].Color = Color.Red;
                    MyRow.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                    MyRow.Series[1].Color = Color.Orange;
                    MyRow.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                    MyRow.Series[2].Color = Color.Brown;
                    MyRow.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                    MyRow.Series[3].Color = Color.Purple;
                    MyRow.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";

                    // Only the four A and B cells are opened; in three-zone builds the C cells
                    // keep their earlier ReadOnly state.
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;

                    RowCounter++;
                    #endregion
                }


                // Dark green is used for the Rate and Ramping SP rows.
                FontColor = Color.DarkGreen;
                #region Model Timing
                // Rate from class 129 member 17, in degrees per minute, read-only.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Rate";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C/min";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 17, 1);
                MyRow.Series[RowIndex].Color = Color.Salmon;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 17, 2);
                MyRow.Series[RowIndex].Color = Color.DarkViolet;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 17, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 17, 1);
                MyRow.Series[RowIndex].Color = Color.SteelBlue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 17, 2);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 17, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 17, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 17, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 17, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 17, 2, "F2");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 17, 3, "F2");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 17, 3, "F2");
                }
                RowCounter++;

                // Ramping set point from class 129 member 74, read-only, one decimal.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Ramping SP";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = READ_ONLY;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 74, 1);
                MyRow.Series[RowIndex].Color = Color.Salmon;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 74, 2);
                MyRow.Series[RowIndex].Color = Color.DarkViolet;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 74, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 74, 1);
                MyRow.Series[RowIndex].Color = Color.SteelBlue;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 74, 2);
                MyRow.Series[RowIndex].Color = Color.DarkGreen;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 74, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 74, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 74, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 74, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 74, 2, "F1");
                if (Services.FeatureSet.Zones == 3)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 74, 3, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 74, 3, "F1");
                }
                RowCounter++;
                #endregion


                #region Model Tuning
                // The three tuning rows, PropBand, Integral and Derivative (members 20, 21 and
                // 22), are editable and share the red-cell rule of Set Point.
                FontColor = Color.Blue;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "PropBand";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "°C";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = 0;
                MyRow.MemberId = 20;
                MyRow.ClassId = 129;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 20, 1);
                MyRow.Series[RowIndex].Color = Color.Red;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 20, 2);
                MyRow.Series[RowIndex].Color = Color.Orange;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 20, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 20, 1);
                MyRow.Series[RowIndex].Color = Color.Brown;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 20, 2);
                MyRow.Series[RowIndex].Color = Color.Purple;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 20, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 20, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 20, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 20, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 20, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;
                if (Services.FeatureSet.Zones == 3)
                {
                    if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Style.ForeColor != Color.Red)
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 20, 3, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].ReadOnly = false;
                    if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Style.ForeColor != Color.Red)
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 20, 3, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].ReadOnly = false;
                }
                RowCounter++;

                // Integral time, member 21, in seconds.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Integral"; //RESET
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "sec";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = 0;
                MyRow.MemberId = 21;
                MyRow.ClassId = 129;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 21, 1);
                MyRow.Series[RowIndex].Color = Color.Red;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 21, 2);
                MyRow.Series[RowIndex].Color = Color.Orange;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 21, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 21, 1);
                MyRow.Series[RowIndex].Color = Color.Brown;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 21, 2);
                MyRow.Series[RowIndex].Color = Color.Purple;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 21, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 21, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 21, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 21, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 21, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;
                if (Services.FeatureSet.Zones == 3)
                {
                    if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Style.ForeColor != Color.Red)
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 21, 3, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].ReadOnly = false;
                    if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Style.ForeColor != Color.Red)
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 21, 3, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].ReadOnly = false;
                }
                RowCounter++;

                // Derivative time, member 22, in seconds; this is the last row filled.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Derivative";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "sec";
                MyRow = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyRow.DataType = "Float";
                MyRow.Access = 0;
                MyRow.MemberId = 22;
                MyRow.ClassId = 129;

                RowIndex = 0;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 22, 1);
                MyRow.Series[RowIndex].Color = Color.Red;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 22, 2);
                MyRow.Series[RowIndex].Color = Color.Orange;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone3, 129, 22, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz301 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 22, 1);
                MyRow.Series[RowIndex].Color = Color.Brown;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "A";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                RowIndex++;
                MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 22, 2);
                MyRow.Series[RowIndex].Color = Color.Purple;
                MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "B";
                MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;

                if (Services.FeatureSet.Zones == 3)
                {
                    RowIndex++;
                    MyRow.Values[RowIndex] = GetValueFloat(CurrentZone24, 129, 22, 3);
                    MyRow.Series[RowIndex].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + Sz302 + "C";
                    MyRow.Series[RowIndex].ToolTip = MyRow.Series[RowIndex].LegendText;
                }

                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = FontColor;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(CurrentZone3, 129, 22, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(CurrentZone3, 129, 22, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(CurrentZone24, 129, 22, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor != Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(CurrentZone24, 129, 22, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;
                if (Services.FeatureSet.Zones == 3)
                {
                    if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Style.ForeColor != Color.Red)
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].Value = GetValueString(CurrentZone3, 129, 22, 3, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_13].ReadOnly = false;
                    if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Style.ForeColor != Color.Red)
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].Value = GetValueString(CurrentZone24, 129, 22, 3, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Zone3_24].ReadOnly = false;
                }
                RowCounter++;
                #endregion


                // Reset to black before the pass ends.
                FontColor = Color.Black;
            }
            catch
            {
            }



            // Lock the read-only rows against editing
            try
            {
                // Second pass over all rows: it locks read-only rows and sets each series'
                // visibility from its row's Show box. RefreshMonitorChart runs afterwards and also
                // applies the per-device flags.
                foreach (DataGridViewRow GridRow in MyLiveGrid.Rows)
                {

                    RowPropertiesClass MyProperties = (RowPropertiesClass)GridRow.Tag;
                    if (MyProperties == null)
                        continue;

                    // Read-only rows get a grey Show cell and locked value cells, undoing the
                    // ReadOnly = false a row may have received while it sat at a different
                    // position.
                    if (MyProperties.Access == READ_ONLY)
                    {
                        GridRow.Cells[Columns.Show].Style.BackColor = Color.Gainsboro;
                        GridRow.Cells[Columns.Inner13].ReadOnly = true;
                        GridRow.Cells[Columns.Inner24].ReadOnly = true;
                        GridRow.Cells[Columns.Outer13].ReadOnly = true;
                        GridRow.Cells[Columns.Outer24].ReadOnly = true;
                        if (Services.FeatureSet.Zones == 3)
                        {
                            GridRow.Cells[Columns.Zone3_13].ReadOnly = true;
                            GridRow.Cells[Columns.Zone3_24].ReadOnly = true;
                        }
                    }

                    // Rows without a Show cell leave their series untouched.
                    if (GridRow.Cells[Columns.Show] == null)
                        continue;

                    // Every series of the row follows the checkbox, so the device flags only take
                    // effect in the chart pass.
                    var MyChecked = (DataGridViewCheckBoxCell)GridRow.Cells[Columns.Show];
                    foreach (var Serie in MyProperties.Series)
                        Serie.Enabled = Convert.ToBoolean(MyChecked.Value);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// creates a string for power bits and identifies the active connecting zone. Also provides value
        /// for throttles and when a shunt removes a throttle
        /// </summary>
        /// <param name="Bits"></param>
        /// <returns></returns>
        private string DecodePWMBits(uint Bits)
        {
            // Returns "Ok" for zero. Otherwise one line per set flag in the low 16 bits, always
            // the reserved-range line, and a fuse or power line from the high 16 bits. For example
            // 0x00050001 gives the over-current line, the reserved line and "Fuse1 Blown".
            string Result = "";
            if (Bits == 0)
                return "Ok";

            if ((Bits & 0x00000001) == 0x00000001) Result += "Over-Current Shutdown\r\n";
            if ((Bits & 0x00000002) == 0x00000002) Result += "Bridge OverTemp\r\n";
            if ((Bits & 0x00000004) == 0x00000004) Result += "MCU OverTemp\r\n";
            if ((Bits & 0x00000008) == 0x00000008) Result += "Near Throttle 5C\r\n";
            // Added for every non-zero input, whatever bits 4 to 7 hold.
            Result += "0x000000F0 Reserved for 5V Monitor\r\n";
            if ((Bits & 0x00000100) == 0x00000100) Result += "Current > 0.05%\r\n";
            if ((Bits & 0x00000200) == 0x00000200) Result += "Current > 0.1%\r\n";
            if ((Bits & 0x00000400) == 0x00000400) Result += "Current > 0.2%\r\n";
            if ((Bits & 0x00000800) == 0x00000800) Result += "Current > 0.5%\r\n";
            if ((Bits & 0x00001000) == 0x00001000) Result += "Current > 1.0% Throttled\r\n";
            if ((Bits & 0x00002000) == 0x00002000) Result += "Current > 2.0% Throttled\r\n";
            if ((Bits & 0x00004000) == 0x00004000) Result += "Current > 5.0% Throttled\r\n";
            if ((Bits & 0x00008000) == 0x00008000) Result += "Current > 10.0% Throttled\r\n";

            // Keeps the high half and shifts it down, so 0x00060000 becomes 6.
            UInt32 Temp32 = (Bits & 0xFFFF0000);
            Temp32 >>= 16; //Divide by 65536

            // Values 0 to 3 all read as no power; values above 7 add no line.
            switch (Temp32)
            {
                case 0:
                    Result += "No Power\r\n";
                    break;
                case 1:
                    Result += "No Power\r\n";
                    break;
                case 2:
                    Result += "No Power\r\n";
                    break;
                case 3:
                    Result += "No Power\r\n";
                    break;
                case 4:
                    Result += "Both Fuses Blown\r\n";
                    break;
                case 5:
                    Result += "Fuse1 Blown\r\n";
                    break;
                case 6:
                    Result += "Fuse2 Blown\r\n";
                    break;
                case 7:
                    Result += "0x00070000 Fuses Ok \r\n";
                    break;

            }
            return Result;

        }
        private string DecodeWarningBits(uint Bits)
        {
            // The same low-word flags as DecodePWMBits, without the reserved line or the high-word
            // decode; zero gives "Ok".
            string Result = "";

            if (Bits == 0)
                return "Ok";

            if ((Bits & 0x00000001) == 0x00000001) Result += "Over-Current Shutdown\r\n";
            if ((Bits & 0x00000002) == 0x00000002) Result += "Bridge OverTemp\r\n";
            if ((Bits & 0x00000004) == 0x00000004) Result += "MCU OverTemp\r\n";
            if ((Bits & 0x00000008) == 0x00000008) Result += "Near Throttle 5C\r\n";
            if ((Bits & 0x00000100) == 0x00000100) Result += "Current > 0.05%\r\n";
            if ((Bits & 0x00000200) == 0x00000200) Result += "Current > 0.1%\r\n";
            if ((Bits & 0x00000400) == 0x00000400) Result += "Current > 0.2%\r\n";
            if ((Bits & 0x00000800) == 0x00000800) Result += "Current > 0.5%\r\n";
            if ((Bits & 0x00001000) == 0x00001000) Result += "Current > 1.0% Throttled\r\n";
            if ((Bits & 0x00002000) == 0x00002000) Result += "Current > 2.0% Throttled\r\n";
            if ((Bits & 0x00004000) == 0x00004000) Result += "Current > 5.0% Throttled\r\n";
            if ((Bits & 0x00008000) == 0x00008000) Result += "Current > 10.0% Throttled\r\n";
            return Result;
        }

        /// <summary>
        /// Refreshes Grid and refreshes connecting temperatures
        /// </summary>
        private void RefreshRtoTGrid()
        {
            // Refreshes only RtoT zones 0 and 1; any exception is swallowed and the remaining
            // grids are not refreshed on that call.
            try
            {
                RtoT.Zone[0].RefreshRtoTGrid();
                RtoT.Zone[1].RefreshRtoTGrid();
                RtoT.Zone[0].RefreshPpmGrid();
                RtoT.Zone[1].RefreshPpmGrid();
                RtoT.Zone[0].RefreshRtoRoGrid();
                RtoT.Zone[1].RefreshRtoRoGrid();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Refreshes the cell's value
        /// </summary>
        private void RefreshCalGrid()
        {
            try
            {
                // Both calibration channels point at Ats[0], and at ModelPid[0] and [1]
                // respectively, before the grid refresh reads them.
                Cal.Cal[0].AtsRef = Ats[0];
                Cal.Cal[0].ModelPidRef = ModelPid[0];
                Cal.Cal[1].AtsRef = Ats[0];
                Cal.Cal[1].ModelPidRef = ModelPid[1];
                // Errors from the binding or the refresh are swallowed, so the grid simply keeps
                // its last content.
                Cal.RefreshGrid(MyCalGrid);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the data from the cell and compares device type, and bank
        /// </summary>
        /// <param name="MyLiveGrid"></param>
        /// <param name="Bank"></param>
        public void WriteNewLiveGrid(DataGridView MyLiveGrid, int Bank)
        {
            DeviceClass Dev12, Dev34;

            // Bank 2 writes to devices 3 and 4, bank 1 to devices 1 and 2; the "13" columns go to
            // the first device of the pair and the "24" columns to the second.
            if (Bank == 2)
            {
                Dev12 = PGDevices[2];
                Dev34 = PGDevices[3];
            }
            else
            {
                Dev12 = PGDevices[0];
                Dev34 = PGDevices[1];
            }
            foreach (DataGridViewRow MyRow in MyLiveGrid.Rows)
            {
                // Only red cells, edits not yet written, are sent; the column fixes the instance:
                // Inner 1, Outer 2, Zone3 column 3.
                if (MyRow.Cells[Columns.Inner13].Style.ForeColor == Color.Red)
                {
                    if (MyRow.Tag is RowPropertiesClass)
                    {

						RowPropertiesClass Properties = (RowPropertiesClass)MyRow.Tag;
                        DataGridViewCell Cell = MyRow.Cells[Columns.Inner13];
                        // A comma decimal separator becomes a point before parsing, so "12,5" is
                        // parsed as "12.5".
                        String sz1 = Cell.Value.ToString().Replace(',', '.');
                        float NewValue;
                        // Text that does not parse stays red and is tried again on the next call.
                        if (float.TryParse(sz1, out NewValue))
                        {
                            // The write is queued first, then a read of the same parameter, so the
                            // cell is refilled from the device after the write.
                            WriteCell(Properties.ClassId, Properties.MemberId, NewValue, Properties.DataType, 1, Dev12, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 1, Dev12, Cell);
                            // Orange marks a value sent and awaiting read-back; RefreshMonitorGrid
                            // refreshes orange cells and CellEdited keeps them from turning red.
                            Cell.Style.ForeColor = Color.Orange;
                        }
                    }
                }


                // Same write and read-back for instance 2 of the first device of the pair.
                if (MyRow.Cells[Columns.Outer13].Style.ForeColor == Color.Red)
                {
                    if (MyRow.Tag is RowPropertiesClass)
                    {
                        var Properties = (RowPropertiesClass)MyRow.Tag;
                        DataGridViewCell Cell = MyRow.Cells[Columns.Outer13];
                        String sz1 = Cell.Value.ToString().Replace(',', '.');
                        float NewValue;
                        if (float.TryParse(sz1, out NewValue))
                        {
                            WriteCell(Properties.ClassId, Properties.MemberId, NewValue, Properties.DataType, 2, Dev12, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 2, Dev12, Cell);
                            Cell.Style.ForeColor = Color.Orange;
                        }
                    }
                }
                // The C column exists only in three-zone builds, so the build check comes first.
                if (Services.FeatureSet.Zones == 3 && MyRow.Cells[Columns.Zone3_13].Style.ForeColor == Color.Red)
                {
                    if (MyRow.Tag is RowPropertiesClass)
                    {
                        var Properties = (RowPropertiesClass)MyRow.Tag;
                        DataGridViewCell Cell = MyRow.Cells[Columns.Zone3_13];
                        String sz1 = Cell.Value.ToString().Replace(',', '.');
                        float NewValue;
                        if (float.TryParse(sz1, out NewValue))
                        {
                            WriteCell(Properties.ClassId, Properties.MemberId, NewValue, Properties.DataType, 3, Dev12, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 3, Dev12, Cell);
                            Cell.Style.ForeColor = Color.Orange;
                        }
                    }
                }

                // The second device of the pair, instance 1.
                if (MyRow.Cells[Columns.Inner24].Style.ForeColor == Color.Red)
                {
                    if (MyRow.Tag is RowPropertiesClass)
                    {
                        var Properties = (RowPropertiesClass)MyRow.Tag;
                        DataGridViewCell Cell = MyRow.Cells[Columns.Inner24];
                        String sz1 = Cell.Value.ToString().Replace(',', '.');
                        float NewValue;
                        if (float.TryParse(sz1, out NewValue))
                        {
                            WriteCell(Properties.ClassId, Properties.MemberId, NewValue, Properties.DataType, 1, Dev34, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 1, Dev34, Cell);
                            Cell.Style.ForeColor = Color.Orange;
                        }
                    }
                }

                if (MyRow.Cells[Columns.Outer24].Style.ForeColor == Color.Red)
                {
                    if (MyRow.Tag is RowPropertiesClass)
                    {
                        var Properties = (RowPropertiesClass)MyRow.Tag;
                        DataGridViewCell Cell = MyRow.Cells[Columns.Outer24];
                        String sz1 = Cell.Value.ToString().Replace(',', '.');
                        float NewValue;
                        if (float.TryParse(sz1, out NewValue))
                        {
                            WriteCell(Properties.ClassId, Properties.MemberId, NewValue, Properties.DataType, 2, Dev34, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 2, Dev34, Cell);
                            Cell.Style.ForeColor = Color.Orange;
                        }
                    }
                }

                if (Services.FeatureSet.Zones == 3 && MyRow.Cells[Columns.Zone3_24].Style.ForeColor == Color.Red)
                {
                    if (MyRow.Tag is RowPropertiesClass)
                    {
                        var Properties = (RowPropertiesClass)MyRow.Tag;
                        DataGridViewCell Cell = MyRow.Cells[Columns.Zone3_24];
                        String sz1 = Cell.Value.ToString().Replace(',', '.');
                        float NewValue;
                        if (float.TryParse(sz1, out NewValue))
                        {
                            WriteCell(Properties.ClassId, Properties.MemberId, NewValue, Properties.DataType, 3, Dev34, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 3, Dev34, Cell);
                            Cell.Style.ForeColor = Color.Orange;
                        }
                    }
                }
            }
        }


        public void WriteAtsGrid()
        {
            foreach (DataGridViewRow MyRow in Ats[0].Grid.Rows)
            {
                if (MyRow == null)
                    continue;
            }
        }


        public void WriteNewCalGrid()
        {
            // Both calibration channels are written to the same first found device through the
            // shared queue.
            DeviceClass Device = GetCurrentDevice();
            Cal.WriteGrid(0, TransManagerRef, Device, MyCalGrid);
            Cal.WriteGrid(1, TransManagerRef, Device, MyCalGrid);
        }


        #region Undo - Pending Modification
        public void CommitCal(byte Channel)
        {
            // Commits one calibration channel on the first found device.
            DeviceClass Device = GetCurrentDevice();
            Cal.Commit(Channel, TransManagerRef, Device);
        }

        public void UndoPending()
        {
            // Clears every red pending edit in both grids, without sending anything.
            foreach (DataGridViewRow Row in MyLiveGrid12.Rows)
            {
                foreach (DataGridViewCell Cell in Row.Cells)
                {

                    // The colour is taken from column 0's own cell style. RefreshMonitorGrid sets
                    // only the row default style, so this is normally an unset colour that lets
                    // the row colour show; the cell is then no longer red, and the next refresh
                    // replaces the typed text with the device value.
                    if (Cell.Style.ForeColor == Color.Red)
                        Cell.Style.ForeColor = Cell.DataGridView.Rows[Cell.RowIndex].Cells[0].Style.ForeColor;
                }
            }

            // The same clearing for the second grid.
            foreach (DataGridViewRow Row in MyLiveGrid34.Rows)
            {
                foreach (DataGridViewCell Cell in Row.Cells)
                {

                    if (Cell.Style.ForeColor == Color.Red)
                        Cell.Style.ForeColor = Cell.DataGridView.Rows[Cell.RowIndex].Cells[0].Style.ForeColor;
                }
            }
        }
        #endregion


        private void DoPollModel(byte Instance, DeviceClass Device)
        {
            // A null device means the slot is empty; nothing is queued.
            if (Device == null) return;

            // Class 129 is the model class whose responses ReadModelResponse maps into ModelPid.
            Device.ReadClassOptimally(129, 0, Instance);
        }


        private void DoPollAllZones()
        {
            DeviceClass Device;
            // Reads class 129 instance 1 of one device per call, round-robin over IxvaTixList.
            // With three devices, successive calls poll indexes 0, 1, 2, 0 and so on. AllZones
            // grows to match the device count but never shrinks.
            int NoOfDevices = NumberOfIxvaTixs();
            // Precondition: at least one PGL or PED device, or the indexing below fails on an
            // empty list.
            while (AllZonesGui.AllZones.Count < NoOfDevices)
                AllZonesGui.AllZones.Add(new Talvevan.IxvaTix.AllZonesClass());


            // The slot entry is re-pointed at the current device each time, since IxvaTixList is
            // rebuilt on every call.
            Device = IxvaTixList[AllZonesIndex];
            AllZonesGui.AllZones[AllZonesIndex].DevRef = Device;

            // The index advances before the read is queued, so the next call moves to the next
            // device even if this read fails.
            AllZonesIndex++;
            if (AllZonesIndex >= NoOfDevices)
                AllZonesIndex = 0;

            // The read is queued as a transaction
            Transaction Trans = new Transaction();
            // A whole-class read of class 129 instance 1, answered through
            // AllZonesGui.ReadAllZonesResponse.
            Trans.Command = "ReadClass";
            Trans.Instance = 1;
            Trans.Class = 129;
            Trans.ReadCallback = AllZonesGui.ReadAllZonesResponse;
            Trans.CoeIndex = 129;
            Trans.Device = Device;
            // The device's zone serves as the bus address.
            Trans.Address = Device.DeviceInfo.Zone;
            Trans.EcatDevice = Device.EtherCATDevice;
            // EtherCAT addressing is filled in only for devices that have an EtherCAT side.
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            // Queued on the shared queue, which Start or a Watbus tick must have set.
            TransManagerRef.QueueRequest(Trans);
        }

        private void DoPollEffortLimit(byte Instance, DeviceClass Device)
        {
            // Reads class 128; unlike DoPollModel there is no null check on the device.
            Device.ReadClassOptimally(128, 0, Instance);
        }

        private void DoPollPrint(byte ModelInstance, byte PrintNumber, DeviceClass Device)
        {
            // Eight print instances per model, 1-based: model 2, print 3 gives 3 + (2 − 1) × 8 =
            // 11.
            byte Instance = (byte)(PrintNumber + (ModelInstance - 1) * 8);

            // Reads class 200 at the computed instance.
            Device.ReadClassOptimally(200, 0, Instance);
        }


        public static int NumberOfZones
        {
            get
            {
                // Static so callers can use it without an instance; Quad is checked before Dual.
                if (Services.FeatureSet.Quad)
                    return 4;
                else if (Services.FeatureSet.Dual)
                    return 2;
                else
                    return 0;
            }
        }


        private void DoPollMetrology(DeviceClass Device)
        {
            // A null device means the slot is empty; nothing is read.
            if (Device == null) return;

            // Every read in this method asks only for the current-value attribute.
            List<Talvevan.EZZone.Watbus.AttributeId> attList = new List<Talvevan.EZZone.Watbus.AttributeId>();
            attList.Add(Talvevan.EZZone.Watbus.AttributeId.CurrentValue);

            // Two modes. Without LogMetSensors, member 131 of every class 134 instance the device
            // lists is read. With it, unset source members are read first and then the readings of
            // connected sensors.
            if (!Services.FeatureSet.LogMetSensors)
            {
                var cmiList = new List<Talvevan.EZZone.Watbus.Cmi>();
                // The instance count comes from the device's class list; five instances produce
                // five reads of member 131, instances 1 to 5.
                var instanceList = Device.ClassesInfo.Find(x => x.ClassId == 134).InstanceList;
                int NumberOfSensorInstances = instanceList.Count;
                for (byte i = 1; i <= NumberOfSensorInstances; i++)
                    cmiList.Add(new Talvevan.EZZone.Watbus.Cmi(134, 131, i));
                Device.ReadRandom(cmiList, attList, MetrologyPollComplete);
            }
            else
            {
                // Check sensor sources for no sources (51 etc.), and only poll if there is a source.
                var cmiList = new List<Talvevan.EZZone.Watbus.Cmi>();
                // Instances 1 and 2 each have 17 sensor groups of five members; the source member
                // of group j is 1 + 5j, so members 1, 6, 11, … 81 are checked.
                for (byte i = 1; i <= 2; i++)
                {
                    // Member is a byte but reaches only 86 after the last step, well within range.
                    byte Member = 1;
                    for (int j = 0; j < (17); j++)
                    {
                        // The value comes from the local store, so a source read queued here
                        // affects this check only on a later poll.
                        MemberDataClass paramPointer = Device.FindParamViaCMI(134, Member, i);
                        if (paramPointer.Value.EnumValue == 0)
                            cmiList.Add(new Talvevan.EZZone.Watbus.Cmi(134, Member, i));
                        // Steps to the next group's source member.
                        Member += 5;
                    }
                }
                // No request is sent when every source is already known.
                if (cmiList.Count > 0)
                    Device.ReadRandom(cmiList, attList, MetrologyPollComplete);

                // get a list of all the connected sensors
                // and poll those for 131.

                for (byte i = 1; i <= 2; i++)
                {
                    // One request per instance, always containing member 131 first.
                    cmiList = new List<Talvevan.EZZone.Watbus.Cmi>();
                    var pidModelTypeList = new List<Talvevan.EZZone.Watbus.Cmi>();
                    // For each zone
                    cmiList.Add(new Talvevan.EZZone.Watbus.Cmi(134, 131, i));
                    // Group j uses member 1 + 5j for the source, 4 + 5j for the reading and 5 + 5j
                    // for the PID model type.
                    byte Member1 = 1;
                    byte Member131 = 4;
                    byte MemberPidModelType = 5;
                    for (int j = 0; j < (17); j++)
                    {
                        MemberDataClass paramPointer1 = Device.FindParamViaCMI(134, Member1, i);
                        // Groups whose source is 0 or kNone are skipped. With sources set in
                        // groups 0 and 2 the request holds members 131, 4, 14, 5 and 15.
                        if (paramPointer1.Value.EnumValue != 0 && 
                            paramPointer1.Value.EnumValue != (ushort)Talvevan.IxvaTix.Enums.eControlSensorSource.kNone)
                        {
                            cmiList.Add(new Talvevan.EZZone.Watbus.Cmi(134, Member131, i));
                            pidModelTypeList.Add(new Talvevan.EZZone.Watbus.Cmi(134, MemberPidModelType, i));
                        }
                        Member1 += 5;
                        Member131 += 5;
                        MemberPidModelType += 5;
                    }
                    // Model-type members go after all the readings, which keeps the readings
                    // contiguous in the request.
                    cmiList.AddRange(pidModelTypeList);
                    // Sent even when no sensor is connected, in which case the request holds
                    // member 131 alone.
                    Device.ReadRandom(cmiList, attList, MetrologyPollComplete);
                }
            }
        }

        private void MetrologyPollComplete(Transaction Trans)
        {
        }


        private void DoPollAts(byte Instance, DeviceClass Device)
        {
            // Class 133 is the ATS class; there is no null check on the device.
            Device.ReadClassOptimally(133, 0, Instance);
        }


        private void DoPollProtection(byte Instance, DeviceClass Device)
        {
            // Class 132 is the protection class, whose member 2 supplies the grid's fault words.
            Device.ReadClassOptimally(132, 0, Instance);
        }

        private void DoPollDio(byte Instance, DeviceClass Device)
        {
            // Uses ReadClass, not ReadClassOptimally.
            Device.ReadClass(6, 0, Instance);
        }


        #region Read Poll Methods

        private void ReadModelResponse(Transaction Trans)
        {
            Talvevan.IxvaTix.ModelPidClass pid;

            // Instances below 4 map to ModelPid[Address − 1], others to ModelPid[Address]. For
            // example address 2 with instance 1 gives ModelPid[1], with instance 4 gives
            // ModelPid[2].
            if (Trans.Instance < 4)
                pid = ModelPid[Trans.Address - 1];
            else
                pid = ModelPid[Trans.Address];

            // Only five members are cached; every other member in the response is ignored.
            foreach (var Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                    case 19: pid.ControlType = Point.EnumValue; break;
                    case 28: pid.PowerOutput = Point.FloatValue; break;
                    case 29: pid.SetPoint = Point.FloatValue; break;
                    case 34: pid.ControlSensor = Point.UInt16Value; break;
                    case 37: pid.ProductCode = Point.UInt16Value; break;
                }
            }
        }


        public void ReadDioResponse(Transaction Trans)
        {
            // Protection always gets the response first, even for instances above 4.
            Protection[Trans.Address - 1].ReadDioResponse(Trans);

            // Only instances 1 to 4 carry the counters handled below.
            if (Trans.Instance > 4)
                return;

            int Deviceindex = Trans.Address - 1;
            foreach (var Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                    // Member 128 is stored as an event counter; other members are ignored here.
                    case 128:
                        {
                            // Instances 1 and 2 go to ModelPid[Address − 1] as A and B, instances
                            // 3 and 4 to ModelPid[Address]. For example address 1 with instance 3
                            // sets ModelPid[1].OcEventsA.
                            if (Trans.Instance == 1) ModelPid[Trans.Address - 1].OcEventsA = Point.UInt32Value;
                            if (Trans.Instance == 2) ModelPid[Trans.Address - 1].OcEventsB = Point.UInt32Value;
                            if (Trans.Instance == 3) ModelPid[Trans.Address].OcEventsA = Point.UInt32Value;
                            if (Trans.Instance == 4) ModelPid[Trans.Address].OcEventsB = Point.UInt32Value;
                            break;
                        }
                }
            }
        }


        private void ReadRtoTResponse(Transaction Trans)
        {
            RtoT.ReadResponse(Trans);
        }


        private void ReadAtsResponse(Transaction Trans)
        {
            Talvevan.IxvaTix.AtsZoneClass ats;

            // Always Ats[0], whatever the address: instances 1 to 3 pick zone Instance − 1 and
            // higher instances zone Instance − 4, so instance 5 lands in zone 1.
            if (Trans.Instance < 4)
                ats = Ats[0].AtsZone[Trans.Instance - 1];
            else
                ats = Ats[0].AtsZone[Trans.Instance - 4];

            // Each recognised member updates one field of that zone; unrecognised members are
            // ignored.
            foreach (var Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                    case 1: ats.ErrorClear = Point.EnumValue; break;
                    case 2: ats.ErrorStatus = Point.UInt32Value; break;
                
                    case 8: ats.QuickCal = Convert.ToBoolean(Point.UInt32Value); break;

                    
                    case 49: ats.FltCurrent = Point.FloatValue; break;
                    case 50: ats.RmsCurrent = Point.FloatValue; break;
                    case 51: ats.FltVoltage = Point.FloatValue; break;
                    case 52: ats.FltResistance = Point.FloatValue; break;
                    case 53: ats.Wattage = Point.FloatValue; break;
                    case 54: ats.FltVrms = Point.FloatValue; break;
                    
                    case 55: ats.FltCurrentDC = Point.FloatValue; break;
                    case 56: ats.RmsCurrentDC = Point.FloatValue; break;
                    case 57: ats.FltVoltageDC = Point.FloatValue; break;
                    case 58: ats.FltResistanceDC = Point.FloatValue; break;
                    case 59: ats.WattageDC = Point.FloatValue; break;
                    case 60: ats.FltVrmsDC = Point.FloatValue; break;

                    // Member 81 is listed so that it is explicitly ignored.
                    case 81: break; //HTR OUTPUT CURRENT //used for shorted heater

                    // The raw word is cast straight to the flags enum, keeping every bit,
                    // including bits the enum does not name.
                    case 84: ats.VerboseFault = (Talvevan.IxvaTix.AtsClass.VerboseFaultBits)Point.UInt32Value; break;
                    case 90: ats.CurrentConfig = Point.EnumValue; break;
                    case 92: ats.SensingError = Point.EnumValue; break;
                    case 95: ats.CurrentZero = Point.UInt16Value; break;
                    case 96: ats.VoltageZero = Point.UInt16Value; break;
                    case 98: ats.ResEnergDuration = Point.UInt16Value; break;
                    case 99: ats.ResEnergFrequency = Point.UInt16Value; break;

                    case 100: ats.ResEnergResult = Point.FloatValue; break;
                    case 110: ats.HiResRes = Point.FloatValue; break;
                    case 111: ats.HiResLead = Point.FloatValue; break;
                    case 127: ats.HtrFilamentTemp = Point.FloatValue; break;
                    case 128: ats.DcHtrFilamentTemp = Point.FloatValue; break;
                    case 132: ats.PedTemp = Point.FloatValue; break;
                    case 133: ats.WaferTemp = Point.FloatValue; break;
                    case 134: ats.HtrOutPwr = Point.FloatValue; break;
                    case 151: ats.HiResRoom = Point.FloatValue; break;
                    case 152: ats.HiResLoad = Point.FloatValue; break;
                    case 153: ats.QuickCalMsg = Point.UInt32Value; break;
                }
            }
        }
        #endregion


        #region Write Poll Methods
        private void WriteModelClassMember(byte MemberNumber, float Value, string Type, byte Instance, DeviceClass Device)
        {
            // Writes one class 129 member. The Type string picks the value field: Float, UByte or
            // Byte, or WideEnum; any other type leaves all value fields at their defaults.
            Transaction Trans = new Transaction();
            // Empty slots queue nothing.
            if (Device == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 129;
            Trans.ReadCallback = WriteModelPidResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 129;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.Zone;
            Trans.DataType = Type;
            // Casts truncate toward zero, so 2.9 written as Byte sends 2.
            if (Type == "Float") Trans.FloatValue = Value;
            else if (Type == "UByte") Trans.ByteValue = (byte)Value;
            else if (Type == "Byte") Trans.ByteValue = (byte)Value;
            else if (Type == "WideEnum") Trans.UWordValue = (ushort)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            Trans.Tag = null;
            // Without a connection nothing is queued; unlike WriteCellWatbus, this path checks the
            // connection first.
            if (Trans.Connection == null)
                return;
            TransManagerRef.QueueRequest(Trans);
        }

        private void WriteModelPidResponse(Transaction Trans)
        {
        }


        private void WriteCell(byte ClassId, byte MemberId, float Value, string Type, byte Instance, DeviceClass Device, DataGridViewCell Cell)
        {
            // The comparison ignores case, so "ModbusTcp" takes the Modbus path and every other
            // mode goes to Watbus.
            if (ConnectionType.ToUpper() == "MODBUSTCP")
            {
                WriteCellModbus(ClassId, MemberId, Value, Type, Instance, Device, Cell);
            }
            else
            {
                WriteCellWatbus(ClassId, MemberId, Value, Type, Instance, Device, Cell);
            }
        }

        private void WriteCellWatbus(byte ClassId, byte MemberId, float Value, string Type, byte Instance, DeviceClass Device, DataGridViewCell Cell)
        {
            // One queued single-member write whose response turns the cell orange through
            // WriteCellResponse.
            Transaction Trans = new Transaction();
            if (Device == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = ClassId;
            Trans.ReadCallback = WriteCellResponse;
            Trans.Member = MemberId;
            Trans.CoeIndex = 129;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.Zone;
            // PriorityWrite is set here and again below with the same value.
            Trans.PriorityWrite = 1;
            Trans.DataType = Type;
            // Float, Byte, WideEnum and ULong are handled; another type leaves the value fields at
            // their defaults.
            if (Type == "Float") Trans.FloatValue = Value;
            else if (Type == "Byte") Trans.ByteValue = (byte)Value;
            else if (Type == "WideEnum") Trans.UWordValue = (ushort)Value;
            else if (Type == "ULong") Trans.ULongValue = (uint)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            // The cell travels in the transaction tag so WriteCellResponse can find it.
            Trans.Tag = Cell;
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);
        }

        private void WriteCellModbus(byte ClassId, byte MemberId, float Value, string Type, byte Instance, DeviceClass Device, DataGridViewCell Cell)
        {
            // Writes through the Modbus task rather than the transaction queue. The register comes
            // from the online dictionary entry for this zone, class, member and instance.
            ModbusProtocol.ModbusTransaction ModbusTrans = new ModbusProtocol.ModbusTransaction();

            // With no dictionary entry nothing is written; WriteNewLiveGrid still marks the cell
            // orange and queues its read-back.
            var OnLineElement = ModbusPolling.OnLineDictionary.GetEntryFromZCMI(Device.DeviceInfo.Zone, ClassId, MemberId, Instance);
            if (OnLineElement == null)
                return;

            // The element is linked to the device parameter on first use so its data type can be
            // checked below.
            if (OnLineElement.MemberData == null)
            {
                OnLineElement.MemberData = Device.FindParamViaCMI(OnLineElement.Class, OnLineElement.Member, OnLineElement.Instance);
            }

            // The Modbus unit address is always 1.
            ModbusTrans.Address = 1;
            ModbusTrans.StartRegister = OnLineElement.ModbusRegister;
            ModbusTrans.Type = "Write";
            ModbusTrans.Description = "WriteCell";
            ModbusTrans.State = "New";
            ModbusTrans.Tag = Cell;
            // REAL members take two registers as a float; any other type is cast to one unsigned
            // 16-bit register, so 12.7 becomes 12.
            if (OnLineElement.MemberData.DataType == "REAL")
                WriteFloat(ModbusTrans, Value);
            else
                WriteRegister(ModbusTrans, (ushort)Value);
        }

        public void WriteFloat(ModbusProtocol.ModbusTransaction ModbusTrans, float Value)
        {
            // Two 16-bit registers carry one 32-bit float.
            ModbusTrans.NumberOfRegisters = 2;

            byte[] bytes;
            // On a little-endian host 1.0f gives bytes 00 00 80 3F; after the reverse they are 3F
            // 80 00 00.
            bytes = BitConverter.GetBytes(Value);
            Array.Reverse(bytes);

            // ToInt16 reads little-endian, so with the 1.0f example ts1 = 0x803F and ts2 = 0x0000.
            ushort ts1 = (ushort)BitConverter.ToInt16(bytes, 0);
            ushort ts2 = (ushort)BitConverter.ToInt16(bytes, 2);

            // ts2 is added first, so the 1.0f example sends the registers 0x0000 then 0x803F.
            ModbusTrans.WriteData.Add(ts2);
            ModbusTrans.WriteData.Add(ts1);

            ModbusPolling.QueueWrite(ModbusTrans);
        }

        public void WriteRegister(ModbusProtocol.ModbusTransaction ModbusTrans, UInt16 Value)
        {
            // A single register.
            ModbusTrans.NumberOfRegisters = 1;

            byte[] bytes;
            // On a little-endian host 0x1234 gives bytes 34 12, reversed to 12 34.
            bytes = BitConverter.GetBytes(Value);
            Array.Reverse(bytes);

            // Reading those bytes little-endian gives 0x3412, which is the register sent for
            // 0x1234.
            ushort ts1 = (ushort)BitConverter.ToInt16(bytes, 0);

            ModbusTrans.WriteData.Add(ts1);

            ModbusPolling.QueueWrite(ModbusTrans);
        }


        private void WriteCellResponse(Transaction Trans)
        {
            // The tag is null for writes that did not come from a grid cell, such as ClearFaults.
            DataGridViewCell GridCell = (DataGridViewCell)Trans.Tag;
            if (GridCell != null)
                GridCell.Style.ForeColor = Color.Orange;
        }


        private void ReadCell(byte ClassId, byte MemberId, string Type, byte Instance, DeviceClass Device, DataGridViewCell Cell)
        {
            // Queues a single-member read whose response refills the grid cell carried in the tag.
            Transaction Trans = new Transaction();
            if (Device == null) return;
            Trans.Command = "ReadSingle";
            Trans.Instance = Instance;
            Trans.Class = ClassId;
            Trans.ReadCallback = ReadCellResponse;
            Trans.Member = MemberId;
            Trans.CoeIndex = 129;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.Zone;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            // The cell in the tag lets ReadCellResponse write the value back and reset the colour.
            Trans.Tag = Cell;
            TransManagerRef.QueueRequest(Trans);
        }

        private void ReadCellResponse(Transaction Trans)
        {
            // Responses without a cell tag change nothing here.
            DataGridViewCell GridCell = (DataGridViewCell)Trans.Tag;
            if (GridCell != null)
            {
                // Class 129 responses also refresh the ModelPid cache, and class 6 responses go
                // through ReadDioResponse.
                if (Trans.Class == 129)
                    ReadModelResponse(Trans);
                else if (Trans.Class == 6)
                    ReadDioResponse(Trans);

                // Data type 8 is shown as a float with one decimal; every other type as an
                // unsigned integer.
                switch (Trans.PointsList[0].DataType)
                {
                    case 8: GridCell.Value = Trans.PointsList[0].FloatValue.ToString("F1"); break;
                    default: GridCell.Value = Trans.PointsList[0].UInt32Value.ToString(); break;
                }
                // The Shift Integral row always shows an empty cell after a read-back.
                if (GridCell.DataGridView.Rows[GridCell.RowIndex].Cells[0].Value.ToString() == "Shift Integral")
                    GridCell.Value = "";

                // Taking column 0's colour clears orange, so the next refresh treats the cell as
                // normal again.
                GridCell.Style.ForeColor = GridCell.DataGridView.Rows[GridCell.RowIndex].Cells[0].Style.ForeColor;
            }
        }


        private void WriteAtsMembers(byte MemberNumber, float Value, string Type, DeviceClass Device)
        {
            // Queues one write to class 29, instance 1.
            Transaction Trans = new Transaction();
            if (Device == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance = 1;
            // Class and CoeIndex are both 29 here, while the other write helpers always use
            // CoeIndex 129.
            Trans.Class = 29;
            Trans.ReadCallback = WriteAtsResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 29;
            Trans.Device = Device;
            // Addressed by the device's Watbus address rather than its zone.
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;
            if (Type == "Float") Trans.FloatValue = Value;
            else if (Type == "Byte") Trans.ByteValue = (byte)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }

        private void WriteAtsResponse(Transaction Trans)
        {
        }

        #endregion


        /// <summary>
        /// Assigns a specifice string to a corresponding source token 
        /// </summary>
        /// <param name="SourceToken"></param>
        /// <returns></returns>
        private string SourceToString(ushort SourceToken)
        {
            // Maps a source token to a label that keeps the number, for example 142 gives "TC
            // Sensor (142)"; unknown tokens give "??? (n)".
            switch (SourceToken)
            {
                case 61:
                    return "None (" + SourceToken.ToString() + ")";
                case 142:
                    return "TC Sensor (" + SourceToken.ToString() + ")";
                case 240:
                    return "Math (" + SourceToken.ToString() + ")";
                case 242:
                    return "User Closed (" + SourceToken.ToString() + ")";
                case 243:
                    return "User Open (" + SourceToken.ToString() + ")";
                case 126:
                    return "Effort Limit (" + SourceToken.ToString() + ")";
                case 71:
                    return "Model Pid (" + SourceToken.ToString() + ")";
            }
            // Unknown tokens still show their number.
            return "??? (" + SourceToken.ToString() + ")";
        }

        private string AtsSourceToString(ushort SourceToken)
        {
            // The same tokens as SourceToString, except 142 reads "Heater Ohms".
            switch (SourceToken)
            {
                case 61: 
                   return "None (" + SourceToken.ToString() + ")";
                case 142:
                    return "Heater Ohms (" + SourceToken.ToString() + ")";
                case 240:
                    return "Math (" + SourceToken.ToString() + ")";
                case 242:
                    return "User Closed (" + SourceToken.ToString() + ")";
                case 243:
                    return "User Open (" + SourceToken.ToString() + ")";
                case 126:
                    return "Effort Limit (" + SourceToken.ToString() + ")";
                case 71:
                    return "Model Pid (" + SourceToken.ToString() + ")";
            }
            return "??? (" + SourceToken.ToString() + ")";
        }
        /// <summary>
        /// Converts an error token to a string
        /// </summary>
        /// <param name="SourceToken"></param>
        /// <returns></returns>
        private string ErrorToString(ushort SourceToken)
        {
            // Maps a sensor error token to a word; unknown tokens give "???", with no number.
            switch (SourceToken)
            {
                case 61:
                    return "None";
                case 65:
                    return "Open";
                case 127:
                    return "Shorted";
                case 1617:
                    return "Stale";
                case 246:
                    return "UnMapped";
                case 32:
                    return "Connect Failed";
            }
            return "???";
        }

        /// <summary>
        /// Changes the chart's Y axis maximum
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public double MonitorChartSetMaxValue(double Value)
        {
            // A new maximum is applied only when above the current minimum. The effective value is
            // returned, so a caller can display what was really set, for example requesting −5
            // with a minimum of 0 returns the old maximum.
            if (Value > MyLiveChart.ChartAreas[0].AxisY.Minimum)
                MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;
            return MyLiveChart.ChartAreas[0].AxisY.Maximum;
        }


        /// <summary>
        /// Changes the chart's Y axis minimum
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public double MonitorChartSetMinValue(double Value)
        {
            // A new minimum is applied only when below the current maximum, and the effective
            // minimum is returned.
            if (Value < MyLiveChart.ChartAreas[0].AxisY.Maximum)
                MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
            return MyLiveChart.ChartAreas[0].AxisY.Minimum;
        }


        /// <summary>
        /// Changes the chart's X axis minimum to the given time
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public double MonitorChartSetMinTime(DateTime Value)
        {
            // Converts a clock time into a point count from ChartStartTime, since one point is
            // appended per GUI tick.
            TimeSpan duration = Value - ChartStartTime;

            // 1000 / Interval is integer division: at 500 ms it is 2, so 90 s after start gives
            // 180. An interval above 1000 ms would give a factor of 0.
            double Time = Math.Round( duration.TotalSeconds * (1000 / GuiTimer.Interval));
            // Times before the chart start clamp to 0.
            if (Time < 0) Time = 0;

            // The minimum is applied only below the current maximum, and the effective value is
            // returned.
            if (Time < MyLiveChart.ChartAreas[0].AxisX.Maximum)
                MyLiveChart.ChartAreas[0].AxisX.Minimum = Time;
            return MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }


        /// <summary>
        /// Raises the chart's Y axis maximum by a step sized to the shown range
        /// </summary>
        /// <returns></returns>
        public double LiveChartMaxPlus()
        {
            double XInterval;
            // The step grows with the shown range: a span of 250 steps by 20, so a maximum of 300
            // becomes 320.
            double Value = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;


            // This version has no 3000 tier and no zero step; the smallest step is 1.
            if (Value > 1000)
                XInterval = 100;
            else if (Value > 500)
                XInterval = 50;
            else if (Value > 100)
                XInterval = 20;
            else if (Value > 20)
                XInterval = 5;
            else if (Value > 10)
                XInterval = 2;
            else
                XInterval = 1;


            // Raising the maximum always keeps it above the minimum, so the check below passes for
            // any ordinary values.
            Value = MyLiveChart.ChartAreas[0].AxisY.Maximum + XInterval;
            // Rounded to one decimal to keep labels tidy.
            Value = Math.Round(Value, 1);
            // Applied only while it stays above the minimum.
            if (Value > MyLiveChart.ChartAreas[0].AxisY.Minimum)
                MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;
            return MyLiveChart.ChartAreas[0].AxisY.Maximum;
        }

        /// <summary>
        /// Lowers the chart's Y axis maximum by a step sized to the shown range
        /// </summary>
        /// <returns></returns>
        public double LiveChartMaxMinus()
        {
            double XInterval;
            double Value;
            Value = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;

            // Unlike LiveChartMaxPlus, spans above 3000 step by 1000 and spans of 1 or less step
            // by 0, so a span of 0.5 cannot be lowered further.
            if (Value > 3000)
                XInterval = 1000;
            else if (Value > 1000)
                XInterval = 100;
            else if (Value > 500)
                XInterval = 50;
            else if (Value > 100)
                XInterval = 20;
            else if (Value > 20)
                XInterval = 5;
            else if (Value > 10)
                XInterval = 2;
            else if (Value > 1)
                XInterval = 1;
            else
                XInterval = 0;


            // With a span of 1.5 the step is 1, so a maximum of 1.5 over a minimum of 0 becomes
            // 0.5 and is accepted.
            Value = MyLiveChart.ChartAreas[0].AxisY.Maximum - XInterval;
            Value = Math.Round(Value, 1);
            // A new maximum at or below the minimum is rejected and the old one kept.
            if (Value > MyLiveChart.ChartAreas[0].AxisY.Minimum)
                MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;
            return MyLiveChart.ChartAreas[0].AxisY.Maximum;
        }

        /// <summary>
        /// Raises the chart's Y axis minimum by a step sized to the shown range
        /// </summary>
        /// <returns></returns>
        public double LiveChartMinPlus()
        {
            try
            {
                double XInterval;
                double Value = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;

                // Same tiers as LiveChartMaxMinus, so a span of 1 or less gives a zero step.
                if (Value > 3000)
                    XInterval = 1000;
                else if (Value > 1000)
                    XInterval = 100;
                else if (Value > 500)
                    XInterval = 50;
                else if (Value > 100)
                    XInterval = 20;
                else if (Value > 20)
                    XInterval = 5;
                else if (Value > 10)
                    XInterval = 2;
                else if (Value > 1)
                    XInterval = 1;
                else
                    XInterval = 0;


                // Raised and rounded to one decimal, then accepted only while below the maximum.
                Value = MyLiveChart.ChartAreas[0].AxisY.Minimum + XInterval;
                Value = Math.Round(Value, 1);
                if (Value < MyLiveChart.ChartAreas[0].AxisY.Maximum)
                    MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
            }
            catch
            {
            }

            return MyLiveChart.ChartAreas[0].AxisY.Minimum;
        }


        /// <summary>
        /// Lowers the chart's Y axis minimum by a step sized to the shown range
        /// </summary>
        /// <returns></returns>
        public double LiveChartMinMinus()
        {
            try
            {

                double XInterval;
                // Errors are swallowed, and the current minimum is still returned.
                double Value = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;

                if (Value > 3000)
                    XInterval = 1000;
                else if (Value > 1000)
                    XInterval = 100;
                else if (Value > 500)
                    XInterval = 50;
                else if (Value > 100)
                    XInterval = 20;
                else if (Value > 20)
                    XInterval = 5;
                else if (Value > 10)
                    XInterval = 2;
                else
                    XInterval = 1;

                // The step is at least 1, and lowering the minimum always keeps it below the
                // maximum.
                Value = MyLiveChart.ChartAreas[0].AxisY.Minimum - XInterval;
                Value = Math.Round(Value, 1);
                if (Value < MyLiveChart.ChartAreas[0].AxisY.Maximum)
                    MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
            }
            catch
            {

            }
            return MyLiveChart.ChartAreas[0].AxisY.Minimum;
        }


        /// <summary>
        /// Moves the chart's X axis origin forward
        /// </summary>
        /// <returns></returns>
        public double LiveChartTimeOriginPlus()
        {
            double XInterval;
            // The X span is measured in chart points, one per GUI tick.
            double Value = MyLiveChart.ChartAreas[0].AxisX.Maximum - MyLiveChart.ChartAreas[0].AxisX.Minimum;

            if (Value > 3000)
                XInterval = 1000;
            else if (Value > 1000)
                XInterval = 100;
            else if (Value > 500)
                XInterval = 50;
            else if (Value > 100)
                XInterval = 20;
            else if (Value > 20)
                XInterval = 5;
            else if (Value > 10)
                XInterval = 2;
            else if (Value > 1)
                XInterval = 1;
            else
                XInterval = 0;


            // There is no check against the maximum here, unlike MonitorChartSetMinTime.
            MyLiveChart.ChartAreas[0].AxisX.Minimum += XInterval;
            // Rounded to a whole point.
            MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);
            return MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }


        /// <summary>
        /// Moves the chart's X axis origin back
        /// </summary>
        /// <returns></returns>
        public double LiveChartTimeOriginMinus()
        {
            double XInterval;
            // The same step tiers as LiveChartTimeOriginPlus.
            double Value = MyLiveChart.ChartAreas[0].AxisX.Maximum - MyLiveChart.ChartAreas[0].AxisX.Minimum;

            if (Value > 3000)
                XInterval = 1000;
            else if (Value > 1000)
                XInterval = 100;
            else if (Value > 500)
                XInterval = 50;
            else if (Value > 100)
                XInterval = 20;
            else if (Value > 20)
                XInterval = 5;
            else if (Value > 10)
                XInterval = 2;
            else if (Value > 1)
                XInterval = 1;
            else
                XInterval = 0;


            // There is no lower clamp, so the origin can go below 0, unlike
            // MonitorChartSetMinTime, which clamps at 0.
            MyLiveChart.ChartAreas[0].AxisX.Minimum -= XInterval;
            MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);
            return MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }


        /// <summary>
        /// Restores X Axis to 0
        /// </summary>
        /// <returns></returns>
        public double ZeroChartOrigin()
        {
            // Restores the X origin to the first point.
            MyLiveChart.ChartAreas[0].AxisX.Minimum = 0;
            return MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }



        public void SetControlToRefTC()
        {
            // Targets the first found device only.
            var d = GetCurrentDevice();
            // Writes member 34, the member ReadModelResponse stores as ControlSensor, with 1329,
            // which ControlSensorAsString shows as "Wafer TC"; instance 0 is passed.
            WriteModelClassMember(34, 1329, "WideEnum", 0, d);;
        }

        public void SetControlToTwoWire()
        {
            // Same target: the first found device.
            var d = GetCurrentDevice();
            // Writes 2057 to member 34; ControlSensorAsString has no case for 2057, so the Control
            // via row shows "???" for it.
            WriteModelClassMember(34, 2057, "WideEnum", 0, d);;
        }



        /// <summary>
        /// Converts a model type to a string
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public string CurrentPrintTypeAsString(byte Type)
        {
            // Covers codes 0 to 14; any other code gives "???".
            switch (Type)
            {
                case 0: return "Off";
                case 1: return "Soft Start";
                case 2: return "Rate";
                case 3: return "PID";
                case 4: return "Manual";
                case 5: return "Remote Power";
                case 6: return "Powering Up";
                case 7: return "Ramping";
                case 8: return "VarRamp";
                case 9: return "Shutting Down";
                case 10: return "Recovery";
                case 11: return "Probe Ro";
                case 12: return "OptiRamp";
                case 13: return "VarOptiRamp";
                case 14: return "Drop";
                default: return "???";
            }
        }


        /// <summary>
        /// Converts a model state to a string
        /// </summary>
        /// <param name="State"></param>
        /// <returns></returns>
        public string StateAsString(byte State)
        {
            // Covers states 0 to 7; any other state gives "???".
            switch (State)
            {
                case 0: return "Off";
                case 1: return "Starting";
                case 2: return "Running";
                case 3: return "Faulted";
                case 4: return "AutoCal";
                case 5: return "Shut Down";
                case 6: return "Hot Start";
                case 7: return "Wattage";
                default: return "???";
            }
        }


        /// <summary>
        /// Writes the control sensor as a string
        /// </summary>
        /// <param name="ControlSensor"></param>
        /// <returns></returns>
        public string ControlSensorAsString(int ControlSensor)
        {
            // Only six sensor codes have names; 1329 is also the value that turns the Control via
            // row dark green.
            switch (ControlSensor)
            {
                case 95: return "Pedestal TC";
                case 1458: return "Load<Filament";
                case 1183: return "Filament";
                case 1329: return "Wafer TC";
                case 1697: return "Wattage";
                case 2252: return "Virtual TC";
                default: return "???";
            }
        }


        /// <summary>
        /// Writes fault bits as a string
        /// </summary>
        /// <param name="StatusBits"></param>
        /// <returns></returns>
        public string FaultBitsDecoded(ushort StatusBits)
        {
            string Result = "";

            // Returns "Ok" only for zero; a value with only bits above 0x0100 set returns an empty
            // string, for example 0x0200.
            if (StatusBits == 0)
                return "Ok";

            // Each set bit adds a space-terminated name, so 0x0006 gives "HWOC ZoneTC ".
            if ((StatusBits & 0x0001) == 1) Result += "ZoneZone ";
            if ((StatusBits & 0x0002) == 2) Result += "HWOC ";
            if ((StatusBits & 0x0004) == 4) Result += "ZoneTC ";
            if ((StatusBits & 0x0008) == 8) Result += "LineVolts ";
            if ((StatusBits & 0x0010) == 16) Result += "MaxRate ";
            if ((StatusBits & 0x0020) == 32) Result += "OverTemp ";
            if ((StatusBits & 0x0040) == 64) Result += "HotHeatsink ";
            if ((StatusBits & 0x0080) == 128) Result += "OverCurrent ";
            if ((StatusBits & 0x0100) == 256) Result += "LoadVolts(FET)";
            return Result;
        }


        /// <summary>
        /// Checks alarm indications
        /// </summary>
        /// <param name="StatusBits"></param>
        /// <returns>Text color</returns>
        public Color FaultTextColor(ushort StatusBits)
        {
            // Any set bit turns the fault text red; the bits are not weighed.
            if (StatusBits == 0)
                return Color.Black;

            return Color.Red;
        }


        public Color WarningTextColor(uint WarningBits)
        {
            // Only 0, 0x02, 0x20 and 0x22 count as quiet and give white; any other combination,
            // such as 0x23, gives light yellow.
            if (WarningBits == 0 || WarningBits == 0x00000022 || WarningBits == 0x00000020 || WarningBits == 0x00000002 )
                return Color.White;

            return Color.LightYellow;
        }

        public Color LoadPowerAvailableAsColor(byte LoadPowerAvailable)
        {
            // Only 63 gives green; 62 and every other value give white.
            switch (LoadPowerAvailable)
            {
				case 62: return Color.White;
				case 63: return Color.LightGreen;
			}

			// Values other than 62 and 63 also fall through to white.
			return Color.White;
        }
    }
}
