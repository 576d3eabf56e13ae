/*
 * Drives a two-zone device view: it picks the PGL or PED device whose WATBUS zone matches
 * SelectedZoneNumber, hands that device to a set of IxvaTix helper objects, and keeps their grids
 * and charts current. The constructor builds the helpers and links the shared ModelPid, Ats,
 * Sources and Metrology instances into one another. Setup needs the grid and chart fields assigned
 * first. Start finds the device, sets Zones to 1 when FindParamViaCMI(129, 31, 2) is not valid,
 * queues a full read and enables both timers. PollingTimer re-resolves the device on every tick,
 * sizes its own interval from the transaction queue depth and runs one step of a seven-step read
 * rotation. GuiTimer repaints the views from the values those reads leave behind twice a second,
 * moves one event-log line into the list box, and the live grid's row Tags carry the member number
 * that WriteNewLiveGrid sends user edits to, or READ_ONLY.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;





namespace Talvevan
{
	/// <summary>
	/// Not a control itself: every grid, chart and list box it draws on is a public field that the
	/// owning form must assign before Setup, Start and the GUI timer use it.
	/// </summary>
	public class PedestalClass
	{ 
		/// <summary>
		/// Sentinel stored in a live-grid row's Tag to mark the row as display-only. Any other byte
		/// in a row Tag is taken by WriteNewLiveGrid as the member number to write. The writable
		/// rows here use 18, 20, 21, 22, 29, 32 (0x20), 33 and 60, so 0xFF does not collide with
		/// any of them.
		/// </summary>
		const  byte READ_ONLY = 0xFF;
        
		/// <summary>
		/// Upper bound of every per-zone loop in this class. It starts at 2, and Start lowers it to
		/// 1 when the device reports no valid (129, 31, 2) parameter. Columns is built in the
		/// constructor while this is still 2, before Start can change it.
		/// </summary>
		public int Zones = 2;  // LOOP COUNT
        /// <summary>
        /// One ModelPidClass per zone: index 0 is instance 1 and index 1 is instance 2 in every
        /// read and write below. The constructor hands these same objects to RtoT, the Ats zones,
        /// Sources and Metrology. If a list entry were replaced, those helpers would keep the old
        /// object.
        /// </summary>
        public List<Talvevan.IxvaTix.ModelPidClass> ModelPid;        

        /// <summary>
        /// A single helper covers both zones; its DoPoll calls take the zone instance (1 or 2) as
        /// an argument.
        /// </summary>
        public Talvevan.IxvaTix.PowerDeliveryClass PowerDelivery; // ALL ZONE SCOPE
        
        /// <summary>
        /// Holds one Zone entry per loop (Zone[0] and Zone[1] are both used), plus references to
        /// Ats and the ModelPid objects set up in the constructor.
        /// </summary>
        public Talvevan.IxvaTix.RtoTClass RtoT;


        /// <summary>
        /// Its AtsZone array is indexed by instance minus one in ReadAtsResponse, which accepts
        /// instances 1 through 8.
        /// </summary>
        public Talvevan.IxvaTix.AtsClass Ats;

        /// <summary>
        /// Holds a Cal array of two entries that RefreshCalGrid re-links to Ats and ModelPid on
        /// every GUI tick.
        /// </summary>
        public Talvevan.IxvaTix.CalibrateClass Cal;  // REDESIGNED CALIBRATION CLASS

        public Talvevan.IxvaTix.SpScalingClass SpScaling;

        public Talvevan.IxvaTix.SourcesClass Sources;

        public Talvevan.IxvaTix.MetrologyClass Metrology;

        public Talvevan.IxvaTix.ProtectionClass Protection;
		
		/// <summary>
		/// Gets a back reference to this object in the constructor and receives every model-class
		/// read response through ReadModelResponse.
		/// </summary>
		public Talvevan.IxvaTix.FaultsClass Faults;

        public IxvaTix.PedLoggingClass Logging;

        
		/// <summary>
		/// Print number (1 to 8) read for both models in step 5 of the polling rotation. Step 6
		/// advances it and wraps it after 8, so any one print is re-read once every eight full
		/// rotations.
		/// </summary>
		byte PollingPrintNumber = 1;
        /// <summary>
        /// Step counter for the polling rotation, 0 to 6 in PollingTimer_Tick; any other value
        /// resets it to 0 with no poll that tick. UdpPolling advances the same counter with its own
        /// 0 to 5 schedule.
        /// </summary>
        int PollingItem;
        /// <summary>
        /// Rotation position into IxvaTixList for DoPollAllZones; it wraps to 0 when it reaches the
        /// device count.
        /// </summary>
        int AllZonesIndex;
        
        /// <summary>
        /// Set to false at the end of the first full polling rotation (step 6).
        /// </summary>
        bool StartingUp = true;
        /// <summary>
        /// Copied from the feature set in Start. In the polling tick it picks the idle interval:
        /// 200 ms when set, 100 ms when not.
        /// </summary>
        bool UseUdpPolling = false;

        /// <summary>
        /// Loop bound for the print reads in PollAll. It matches the stride of 8 instances per
        /// model that DoPollPrint uses.
        /// </summary>
        public byte NumberOfPrints = 8;
        /// <summary>
        /// WATBUS zone number that GetCurrentDevice matches against. Changing it switches the
        /// device at the next polling tick, and the GUI tick copies it into
        /// Logging.CurrentDeviceZone.
        /// </summary>
        public byte SelectedZoneNumber = 2;

        /// <summary>
        /// WinForms timer, so Tick runs on the UI thread and the poll code can touch grids
        /// directly. The constructor starts it at 2000 ms, and every tick that finds a device
        /// resets the interval from the transmit queue depth. Pause and Resume switch only this
        /// timer.
        /// </summary>
        Timer PollingTimer;  // AllZone scope.    
		/// <summary>
		/// Fires every 500 ms. MonitorChartSetMinTime also uses its Interval to turn elapsed
		/// seconds into chart points.
		/// </summary>
		Timer GuiTimer;  // EventLog Management
        /// <summary>
        /// RefreshMonitorGrid grows this grid to 40 rows. It keeps the two chart Series for each
        /// row in the Tags of cells 3 and 6, and the raw per-zone values in the Tags of the
        /// Columns.Value cells.
        /// </summary>
        public DataGridView MyLiveGrid;  // AllZone scope
		public DataGridView MyCalGrid;
        public DataGridView TcrGrid;
		public DataGridView AutoCalGrid;

		/// <summary>
		/// Set in Start right after the first full read. It is the origin that
		/// MonitorChartSetMinTime measures from.
		/// </summary>
		DateTime ChartStartTime;
		/// <summary>
		/// DoPollPrint skips its "WhenVisible" reads unless at least one grid in this list is
		/// visible. With an empty list, only the "Now" print reads from PollAll are sent.
		/// </summary>
		public List<DataGridView> MyPrintGrids;
        public System.Windows.Forms.DataVisualization.Charting.Chart MyLiveChart;

        //WATBUS MANAGER
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Passed on to Sources and Metrology each polling tick; this class does not read it
        /// itself.
        /// </summary>
        public List<DeviceClass> AllDevices;
        /// <summary>
        /// Its DevicesRef list is searched on every polling tick by GetCurrentDevice and by
        /// NumberOfIxvaTixs.
        /// </summary>
        public DiscoveryServiceClass DiscoveredDevices;
        /// <summary>
        /// The device all reads and writes target. It is replaced on every polling tick and becomes
        /// null when no matching device is found.
        /// </summary>
        public DeviceClass Device;
        /// <summary>
        /// Rebuilt by NumberOfIxvaTixs as every PGL or PED device, whatever its zone.
        /// </summary>
        public List<DeviceClass> IxvaTixList;

        public Talvevan.IxvaTix.AllZonesGuiClass AllZonesGui;

        public ColumnsClass Columns;

        /// <summary>
        /// Target for event-log lines. While it is null, queued lines wait in EventLogQueue rather
        /// than being dropped.
        /// </summary>
        public ListBox EventLogList;
        /// <summary>
        /// Filled by EventLogRead and drained by GuiTimer_Tick. Both sides lock on this queue
        /// object itself.
        /// </summary>
        public Queue<string> EventLogQueue = new Queue<string>();
        byte[] Prints = new byte[] { 1, 6, 1, 0, 38, 200, 1, 21, 200, 1, 27, 200, 1, 31, 200, 1, 26, 200, 1, 30, 200, 1, 28, 200, 1, 32, 200, 1, 34, 200, 1, 35, 200, 1, 29, 200, 1, 33, 200, 1, 20, 200, 1, 22, 200, 1, 17, 200, 1, 25, 200, 1, 19, 200, 1, 18, 200, 1, 24, 200, 1, 23, 200, 2, 21, 200, 2, 27, 200, 2, 31, 200, 2, 26, 200, 2, 30, 200, 2, 28, 200, 2, 32, 200, 2, 34, 200, 2, 35, 200, 2, 29, 200, 2, 33, 200, 2, 20, 200, 2, 22, 200, 2, 17, 200, 2, 25, 200, 2, 19, 200, 2, 18, 200, 2, 24, 200, 2, 23 };
        /// <summary>
        /// MetrologyReadings, MetrologySetup, RtoTDetails, ProtectionDetails and MiscRead are sent
        /// as they stand, at full Length, by steps 1 to 5 of UdpPolling. This class neither builds
        /// nor parses their bytes.
        /// </summary>
        byte[] MetrologyReadings = new byte[] { 1, 6, 1, 0, 8, 134, 1, 4, 134, 1, 9, 134, 1, 14, 134, 1, 19, 134, 1, 24, 134, 1, 29, 134, 1, 34, 134, 1, 39 };
        byte[] MetrologySetup = new byte[] { 1, 6, 1, 0, 8, 134, 1, 3, 134, 1, 8, 134, 1, 13, 134, 1, 18, 134, 1, 23, 134, 1, 28, 134, 1, 33, 134, 1, 38 };
        byte[] RtoTDetails = new byte[] { 1, 6, 1, 0, 15, 130, 1, 18, 130, 1, 21, 130, 1, 24, 130, 1, 27, 130, 1, 17, 130, 1, 20, 130, 1, 23, 130, 1, 26, 130, 1, 16, 130, 1, 19, 130, 1, 22, 130, 1, 25, 130, 1, 2, 130, 1, 28, 130, 1, 29, 130, 1, 30 };
        byte[] ProtectionDetails = new byte[] { 1, 6, 1, 0, 4, 132, 1, 33, 132, 1, 45, 132, 1, 39, 132, 1, 24 };
        byte[] MiscRead = new byte[] { 1, 6, 1, 0, 4, 129, 1, 37, 129, 1, 60, 129, 2, 37, 129, 2, 60 };

        /// <summary>
        /// Name of the catch block that last showed a message box. It lets an error that repeats
        /// every 500 ms show one dialog instead of one per tick, while an error from the other
        /// block resets it and is shown again.
        /// </summary>
        string DebugTag = "";

        // CTOR
        public PedestalClass()
        {
            // Built from the default Zones of 2, so the grid column layout always has two zone
            // columns even when Start later sets Zones to 1.
            Columns = new ColumnsClass(Zones);

            ModelPid = new List<IxvaTix.ModelPidClass>();

            PowerDelivery = new IxvaTix.PowerDeliveryClass();
            RtoT = new IxvaTix.RtoTClass();
            Ats = new IxvaTix.AtsClass();
            SpScaling = new IxvaTix.SpScalingClass();
            Logging = new Talvevan.IxvaTix.PedLoggingClass();            
            Faults = new IxvaTix.FaultsClass();
            Protection = new IxvaTix.ProtectionClass();
            Sources = new IxvaTix.SourcesClass();
            Metrology = new IxvaTix.MetrologyClass();
            // The ModelPid list must be filled before the next loop, which indexes into it to
            // share each entry with RtoT and the matching Ats zone.
            for (byte ch = 0; ch < Zones; ch++)
            {
                ModelPid.Add(new IxvaTix.ModelPidClass(ch));
            }

            // These assignments give the helpers references to the same objects this class polls,
            // so data that one helper's response handler stores is visible to the others without
            // copying.
            RtoT.AtsRef = Ats;
            for (byte ch = 0; ch < Zones; ch++)
            {
                RtoT.ModelPidRef[ch] = ModelPid[ch];
                Ats.AtsZone[ch].ModelPidRef = ModelPid[ch];
            }
            // RtoT gets the very LoggingSensor object that Sources owns, not a separate one.
            RtoT.LoggingSensors = Sources.LoggingSensor;

            Faults.Ped = this;
            MyPrintGrids = new List<DataGridView>();
            Logging.Metrology = Metrology;
            Sources.ModelPid = ModelPid;
            Metrology.Ats = Ats;
            Metrology.ModelPid = ModelPid;
            // The AllZones view starts with no grid or chart; these must be set on AllZonesGui
            // before its Setup and refresh calls can draw anything.
            AllZonesGui = new IxvaTix.AllZonesGuiClass();
            AllZonesGui.Grid = null;
            AllZonesGui.AllZonesChart = null;
            Cal = new IxvaTix.CalibrateClass();

            // Both timers are created disabled; Start enables them only after a device has been
            // found.
            PollingTimer = new Timer();
            PollingTimer.Interval = 2000;
            PollingTimer.Tick += new EventHandler(PollingTimer_Tick);

            GuiTimer = new Timer();
            GuiTimer.Interval = 500;
            GuiTimer.Tick += new EventHandler(GuiTimer_Tick);


            
        } // END CTOR

        /// <summary>
        /// Runs every 500 ms once Start has enabled it, and keeps running while polling is paused.
        /// Each call repaints every helper's grids and charts from the values the poll responses
        /// left behind, so the order of the calls here does not affect the data. Both ModelPid
        /// print grids are refreshed whatever Zones is.
        /// </summary>
        void GuiTimer_Tick(object sender, EventArgs e)
        {
            Logging.CurrentDeviceZone = SelectedZoneNumber;
            RefreshMonitorGrid();
            RefreshMonitorChart();
            PowerDelivery.RefreshCurrentLimitChart();
            PowerDelivery.RefreshVoltageLimitChart();
            PowerDelivery.RefreshSlewChart();
            PowerDelivery.RefeshPowerDeliveryChart();
            PowerDelivery.RefreshGrid();
            RtoT.RefreshCharts();
            RefreshRtoTGrid();
            Sources.RefreshGrid();
            Metrology.RefreshGrids();
            Ats.RefreshGrid();
            RefreshAtsChart();
            RefreshCalGrid();
            AllZonesGui.RefreshChart();
            AllZonesGui.RefreshGrid();
            SpScaling.RefreshGrid();
            Faults.RefreshGrid();
            Faults.RefreshCharts();
            Protection.Refresh();
            ModelPid[0].Prints.RefreshGrid();
            ModelPid[1].Prints.RefreshGrid();
             // Consume one log event from the queue per tick.
            try
            {
                String tmpStr;
                // Moves at most one entry per tick, so a backlog of 10 lines takes 5 seconds to
                // appear. While EventLogList is null, nothing is dequeued. Null or empty strings
                // are dequeued and dropped, and any exception here is swallowed so the refresh
                // continues next tick.
                lock (EventLogQueue)
                {
                    if (EventLogQueue.Count > 0)
                    {
                        if (EventLogList != null)
                        {
                            tmpStr = EventLogQueue.Dequeue();
                            if (tmpStr != null && tmpStr != "")
                                EventLogList.Items.Add(tmpStr);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
            }
            
        }

		
		/// <summary>
		/// Must be called after MyLiveChart, MyLiveGrid, TcrGrid, AutoCalGrid and Ats.Chart are
		/// assigned, since it uses them without checks. Each call adds another GotFocus and
		/// CellContentClick subscription to the live grid.
		/// </summary>
		public void Setup() // MONITOR GRID
		{
			// SETUP COMMON LIVE-CHART PROPERTIES
			MyLiveChart.Series.Clear();
			// The live chart's series are cleared here. RefreshMonitorGrid adds two series per
			// grid row while it grows the grid to 40 rows.
			MyLiveChart.ChartAreas[0].AxisX.Title = "Time";
			MyLiveChart.ChartAreas[0].AxisY.Title = "Value";
			MyLiveGrid.GotFocus += new EventHandler(MyLiveGrid_GotFocus);
            MyLiveGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(MyLiveGrid_CellContentClick);

            PowerDelivery.Setup();
            


			Ats.Chart.Series.Clear();

            // RtoT gets its grids before RtoT.Setup runs. The 2 passed to Setup is a constant,
            // independent of Zones.
            RtoT.TcrGrid = TcrGrid;
            RtoT.AutoCalGrid = AutoCalGrid;
            RtoT.Setup(2);

			SpScaling.Setup();
			ModelPid[0].Prints.BuildGrid();
			ModelPid[1].Prints.BuildGrid();
			AllZonesGui.Setup();
		}

        /// <summary>
        /// Clicking a checkbox in the Show column changes only the editing value until the edit is
        /// committed. Committing at once lets the next GUI tick, which reads the Show cells, enable
        /// or disable the row's series without waiting for the user to leave the cell.
        /// </summary>
        void MyLiveGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            MyLiveGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

		void MyLiveGrid_GotFocus(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Does nothing without a device. Otherwise it sets the byte of the parameter found at
		/// (129, 44, 1) to 1 and sends it with Device.WriteSingle, passing no completion callback.
		/// </summary>
		public void ClearFaults()
		{
            if (Device == null) return;
			MemberDataClass md = Device.FindParamViaCMI(129, 44, 1);
			md.Value.Byte = 1;
			Device.WriteSingle(md, null);
		}



		/// <summary>
		/// Returns the first device in discovery order that has type "PGL" or "PED" and whose
		/// WATBUS zone equals SelectedZoneNumber. List.Find returns null when nothing matches,
		/// which the callers treat as "no device".
		/// </summary>
		DeviceClass GetCurrentDevice() {
			DeviceClass d = DiscoveredDevices.DevicesRef.Find(delegate(DeviceClass x) { return (
				((x.Type == "PGL") || (x.Type == "PED")) && (x.WatbusDevice.zone == SelectedZoneNumber)); });
			return d;
		}

		/// <summary>
		/// This also replaces IxvaTixList, which DoPollAllZones indexes into, so call it before
		/// reading that list.
		/// </summary>
		int NumberOfIxvaTixs()
		{
			// Same type filter as GetCurrentDevice but with no zone test, so every discovered PGL
			// or PED counts.
			IxvaTixList = DiscoveredDevices.DevicesRef.FindAll(delegate(DeviceClass x) { return (
				((x.Type == "PGL") || (x.Type == "PED"))); });
			return IxvaTixList.Count;
		}

		/// <summary>
		/// Order matters here. Without a matching device the method returns before anything is
		/// wired or enabled. The device and transaction manager are handed out before
		/// Protection.Setup and PollAll, because those build their requests from them.
		/// </summary>
		public void Start()
		{
			Device = GetCurrentDevice();
			if (Device == null) return;
            TransManagerRef = Device.TransManagerRef;

			// A device that does not report a valid second-loop parameter is treated as one zone,
			// which shortens every loop bounded by Zones from here on.
			if (!Device.FindParamViaCMI(129, 31, 2).Valid) Zones = 1;

            UseUdpPolling = Talvevan.Services.FeatureSet.UdpStreaming;

			Protection.DeviceRef = Device;
            Logging.Device = Device;
			Cal.Device = Device;
            Sources.Device = Device;
            Sources.AllDevices = AllDevices;
            Faults.DeviceRef = Device;
			PowerDelivery.Device = Device;
			// Timers are enabled before PollAll queues the first full read. Their ticks come
			// through the UI message loop, so none can run before Start returns.
			PollingTimer.Enabled = true;
			GuiTimer.Enabled = true;

            RtoT.DeviceRef = Device;
            RtoT.TransManagerRef = TransManagerRef;
            RtoT.Zone[0].DeviceRef = Device;
            RtoT.Zone[1].DeviceRef = Device;
            RtoT.TcrGrid = TcrGrid;

            Protection.Setup();

			// The first read bypasses the visibility checks ("Now"). ChartStartTime is taken just
			// after it, as the live chart's time origin.
			PollAll();
			ChartStartTime = DateTime.Now;

            // The Ats helper is set up last, after it has been given the first read.
            Ats.Setup();
		}

		/// <summary>
		/// Stops only the polling timer. The GUI timer keeps repainting, so the views freeze on the
		/// last values received.
		/// </summary>
		public void Pause()
		{
			PollingTimer.Enabled = false;
		}

		public void Resume()
		{
			PollingTimer.Enabled = true;
		}




		// POLLING
		void PollingTimer_Tick(object sender, EventArgs e)
		{
			// REFRESH DEVICE FROM DISCOVERY SERVICE
			Device = GetCurrentDevice();

			// The device is looked up again on every tick, so a rediscovered device or a new
			// SelectedZoneNumber takes effect here. With no match, the tick ends early and the
			// helpers keep whatever device they were last given.
			if (Device == null) return;
            TransManagerRef = Device.TransManagerRef;

            // Every helper is pointed at the current device before this tick queues any request
            // through it.
            SpScaling.TransManagerRef = TransManagerRef;
            RtoT.TcrGrid = TcrGrid;
			SpScaling.DeviceRef = Device;
			ModelPid[0].Device = Device;
			ModelPid[1].Device = Device;
            Sources.Device = Device;
            Sources.AllDevices = AllDevices;
            Sources.MetrologyRef = Metrology;
			Metrology.Device = Device;
			Metrology.AllDevices = AllDevices;
			Protection.DeviceRef = Device;
			Ats.Device = Device;
            RtoT.Zone[0].DeviceRef = Device;
            RtoT.Zone[1].DeviceRef = Device;
            RtoT.DeviceRef = Device;
			PowerDelivery.Device = Device;
			Logging.Device = Device;
			Cal.Device = Device;
            Faults.DeviceRef = Device;
			PowerDelivery.Device = Device;

			// QUEUE MONITORING
			if (TransManagerRef.WatbusClient.TxQueue.Count > 250) {
				// With more than 250 transactions waiting, pending ones are dequeued and dropped
				// until 4 remain, and the interval is left as it was. Below that threshold, the
				// interval grows with the backlog: over 200 waiting gives 1000 ms, over 100 gives
				// 500 ms, and over 50 gives 200 ms.
				while (TransManagerRef.WatbusClient.TxQueue.Count > 4) {
					Transaction Trans;
					// A failed TryDequeue just tries again; the loop ends only when the count is 4
					// or less.
					if (TransManagerRef.WatbusClient.TxQueue.TryDequeue(out Trans)) {
					}
				}
			} else if (TransManagerRef.WatbusClient.TxQueue.Count > 200)
				PollingTimer.Interval = 1000;
			else if (TransManagerRef.WatbusClient.TxQueue.Count > 100)
				PollingTimer.Interval = 500;
			else if (TransManagerRef.WatbusClient.TxQueue.Count > 50)
				PollingTimer.Interval = 200;
			else
            {
                // Reached only with 50 or fewer transactions waiting. For example, 120 waiting
                // would already have chosen 500 ms above, while 30 waiting lands here and gets 200
                // ms with UDP streaming or 100 ms without.
                if (UseUdpPolling)
                    PollingTimer.Interval = 200;
                else
                    PollingTimer.Interval = 100; // 10 times a sec on ethernet
            }

            // One step runs per tick, so at 100 ms a full rotation of steps 0 to 6 takes 700 ms.
            // Steps 0 and 1 read the two models, steps 2 to 4 read Ats and Metrology, step 5 sends
            // the reads gated by visibility, and step 6 finishes the rotation.
            switch (PollingItem)
            {
                // Any value outside 0 to 6 polls nothing this tick and restarts the rotation at
                // step 0 on the next one.
                default:
                    PollingItem = 0;
                    break;
                case 0:
                    ModelPid[0].DoPoll();
                    PollingItem++;
                    break;
                case 1:
                    ModelPid[1].DoPoll();
                    PollingItem++;
                    break;
                case 2:
                    // Ats.DoPoll takes the zone instance (1 or 2). Metrology's data read goes out
                    // on the same tick as the first one.
                    Ats.DoPoll(1);
                    Metrology.PollData();
                    PollingItem++;
                    break;
                case 3:
                    Ats.DoPoll(2);
                    PollingItem++;
                    break;
                case 4:
                    Metrology.PollGroups();
                    PollingItem++;
                    break;
                case 5:
                    // "WhenVisible" lets the callee skip a read whose view is hidden. For
                    // DoPollPrint and DoPollCal below, the check is visible in this class: the
                    // print grids' or MyCalGrid's Visible flag.
                    PowerDelivery.DoPoll(1, "WhenVisible");
                    PowerDelivery.DoPoll(2, "WhenVisible");

                    // Only one print number per model is read per rotation, so all eight prints of
                    // both models take eight rotations. PollAll reads all of them at once.
                    DoPollPrint(1, PollingPrintNumber, "WhenVisible");
                    DoPollPrint(2, PollingPrintNumber, "WhenVisible");
                    Protection.DoPoll(1, "WhenVisible");
                    Protection.DoPoll(2, "WhenVisible");
                    RtoT.ReadRtoT(1, "WhenVisible");
                    RtoT.ReadRtoT(2, "WhenVisible");

                    DoPollCal(1, "WhenVisible");
                    DoPollCal(2, "WhenVisible");
                    // DIO instance 4; ReadDioResponse stores its member 7 in
                    // Protection.DioState[3].
                    DoPollDio(4);
                    PollingItem++;
                    break;
                case 6:
                    SpScaling.DoPoll(Device, 1);
                    SpScaling.DoPoll(Device, 2);
                    SpScaling.DoPoll(Device, 3);
                    SpScaling.DoPoll(Device, 4);
                    GetEventLog();
                    // The print number runs 1, 2, …, 8, then back to 1.
                    PollingPrintNumber++;
                    if (PollingPrintNumber > 8) PollingPrintNumber = 1;
                    PollingItem = 0;
                    // The rotation restarts at step 0 directly, without going through the default
                    // case.
                    StartingUp = false;
                    break;
            }
            // Runs on every tick that found a device, whatever the step. It passes the byte at
            // (129, 43, 1), the same value the live grid shows as the zone-1 State.
            Protection.DisplayModelState(Device.FindParamViaCMI(129, 43, 1).Value.Byte);
		} // END POLLING TIMER


        /// <summary>
        /// Sends one fixed request packet per call over the device's UDP client and returns at once
        /// when there is no client. Both print grids are built the first time the zone-1 grid has
        /// no rows, and both print helpers get the current device first.
        /// </summary>
        private void UdpPolling()
        {

            if (Device.UdpClient == null)
                return;
            ModelPid[0].Prints.Dev = Device;
            ModelPid[1].Prints.Dev = Device;
            if (ModelPid[0].Prints.Grid.RowCount < 1) // setup pack
            {
                ModelPid[0].Prints.BuildGrid();
                ModelPid[1].Prints.BuildGrid();
            }


            // The post-increment means each case sees the old value. After case 5 the counter is
            // 6, so the next call falls to default, resets it to 0 and sends nothing. One full
            // cycle is therefore seven calls, two of them silent: values 0 and 6.
            switch (PollingItem++)
            {
                case 0:// do nothing makes it easier.
                    break;
                case 1:
                    Device.UdpClient.Send(MetrologyReadings, MetrologyReadings.Length);
                    break;
                case 2:
                    Device.UdpClient.Send(RtoTDetails, RtoTDetails.Length);
                    break;
                case 3:
                    Device.UdpClient.Send(ProtectionDetails, ProtectionDetails.Length);
                    break;
                case 4:
                    Device.UdpClient.Send(MetrologySetup, MetrologySetup.Length);
                    break;
                case 5:
                    Device.UdpClient.Send(MiscRead, MiscRead.Length);
                    break;
                
                default:
                    PollingItem = 0;
                    break;
            }
        }

		/// <summary>
		/// Queues one read of everything with "Now", so no visibility check applies. The print loop
		/// alone sends NumberOfPrints × 2 = 16 print reads with the default of 8.
		/// </summary>
		void PollAll()
		{
			ModelPid[0].DoPoll();
			ModelPid[1].DoPoll();

			Ats.DoPoll(1);
			Ats.DoPoll(2);
			PowerDelivery.DoPoll(1, "Now");
			PowerDelivery.DoPoll(2, "Now");
            RtoT.ReadRtoT(1, "Now");
            RtoT.ReadRtoT(2, "Now");

			Protection.DoPoll(1, "Now");
			Protection.DoPoll(2, "Now");
			for (byte i = 1; i <= NumberOfPrints; i++) {
				DoPollPrint(1, i, "Now");
				DoPollPrint(2, i, "Now");
			}
		}

        /// <summary>
        /// Queues a single ReadSingle of class 16, member 208, instance 1, whose response goes to
        /// EventLogRead. The addressing block that ends this method is the same in every request
        /// builder in this class: the EtherCAT address is copied only when the device has an
        /// EtherCAT device.
        /// </summary>
        void GetEventLog()
        {
            Transaction t = new Transaction();
            if (Device == null) return;
            t.Command = "ReadSingle";
            t.Instance = 1;
            t.Class = 16;
            t.ReadCallback = new Callback(EventLogRead);
            t.Member = 208;
            t.CoeIndex = 16;
            t.Device = Device;
            t.Address = Device.DeviceInfo.WatbusAddress;
            t.EcatDevice = Device.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = Device.EtherCATDevice.FixedAddress;
            t.WatbusDevice = Device.WatbusDevice;
            t.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(t);
        }

        /// <summary>
        /// Takes the string of the first returned point and ignores empty strings. The same line
        /// goes into both this class's queue and Logging's queue under one lock, so the two queues
        /// receive lines in the same order.
        /// </summary>
        void EventLogRead(Transaction Trans)
        {
            string entry = Trans.PointsList[0].StringValue;
            if (entry == "") return;
            lock (EventLogQueue)
            {
                EventLogQueue.Enqueue(entry);
                Logging.EventLogQueue.Enqueue(entry);
            }
        }

		/// <summary>
		/// Passes the current transaction manager and device to the calibration helper, which does
		/// the toggling itself.
		/// </summary>
		public void ToggleCalEnable()
		{
            Cal.ToggleCalEnable(TransManagerRef, Device);
		}

        /// <summary>
        /// Delegates to the calibration helper with the current transaction manager and device.
        /// </summary>
        public void TransferLegacyCal() // Once model specific changes are committed
        {
            Cal.TransferLegacyCal(TransManagerRef, Device);
        }

        /// <summary>
        /// Copies values from ModelPid[0]'s print grid into ModelPid[1]'s. Moving grid 0's current
        /// cell first takes it out of any cell being edited before values are read. The row and
        /// column counts come from grid 0, so grid 1 must be at least as large.
        /// </summary>
        public void CopyPrintsInnerToOuter()
        {
            ModelPid[0].Prints.Grid.CurrentCell = ModelPid[0].Prints.Grid[0, 0];
            for (int row = 0; row < ModelPid[0].Prints.Grid.Rows.Count; row++)
                for (int col = 1; col < ModelPid[0].Prints.Grid.Columns.Count; col++)
                {
                    // Column 0 and the even columns 2 through 16 are never copied. Odd columns,
                    // and every column above 16, are compared.
                    if (col == 2 || col == 4 || col == 6 || col == 8 || col == 10 || col == 12 || col == 14 || col == 16) continue;
                    if (ModelPid[1].Prints.Grid.Rows[row].Cells[col].Value == null) continue;
                    if (ModelPid[0].Prints.Grid.Rows[row].Cells[col].Value == null) continue;
                        // The comparison is on strings, so "12.5" and "12.50" count as different
                        // and get copied even though the numbers are equal. Cells that change are
                        // shown in red.
                        if (ModelPid[1].Prints.Grid.Rows[row].Cells[col].Value.ToString() != ModelPid[0].Prints.Grid.Rows[row].Cells[col].Value.ToString())
                            
                    {
                        ModelPid[1].Prints.Grid.Rows[row].Cells[col].Value = ModelPid[0].Prints.Grid.Rows[row].Cells[col].Value;
                        ModelPid[1].Prints.Grid.Rows[row].Cells[col].Style.ForeColor = System.Drawing.Color.Red;
                    }
                }
        }
        /// <summary>
        /// Mirror image of CopyPrintsInnerToOuter: ModelPid[1]'s grid is copied into ModelPid[0]'s,
        /// with the same skipped columns, null checks and red marking. Again only grid 0's current
        /// cell is moved before reading.
        /// </summary>
        public void CopyPrintsOuterToInner()
        {
            ModelPid[0].Prints.Grid.CurrentCell = ModelPid[0].Prints.Grid[0, 0];
            for (int row = 0; row < ModelPid[0].Prints.Grid.Rows.Count; row++)
                for (int col = 1; col < ModelPid[0].Prints.Grid.Columns.Count; col++)
                {
                    if (col == 2 || col == 4 || col == 6 || col == 8 || col == 10 || col == 12 || col == 14 || col == 16) continue;
                    if (ModelPid[1].Prints.Grid.Rows[row].Cells[col].Value == null) continue;
                    if (ModelPid[0].Prints.Grid.Rows[row].Cells[col].Value == null) continue;
                    if (ModelPid[0].Prints.Grid.Rows[row].Cells[col].Value.ToString() != ModelPid[1].Prints.Grid.Rows[row].Cells[col].Value.ToString())
                    {
                        ModelPid[0].Prints.Grid.Rows[row].Cells[col].Value = ModelPid[1].Prints.Grid.Rows[row].Cells[col].Value;
                        ModelPid[0].Prints.Grid.Rows[row].Cells[col].Style.ForeColor = System.Drawing.Color.Red;
                    }
                }
		}

		/// <summary>
		/// Appends one point per zone to each row's chart series on every GUI tick, using the time
		/// of day as a string X value. Rows are skipped when they have no Series in the zone's cell
		/// Tag or no raw value in the zone's value-column Tag. After the point is added, the row's
		/// Show checkbox decides whether the series is drawn.
		/// </summary>
		void RefreshMonitorChart()
		{
            String xDim = DateTime.Now.TimeOfDay.ToString("hh\\:mm\\:ss");
            Series ChartSeria;
            System.Type DataType;
            int tag;
            DataGridViewCheckBoxCell boxCell;
            foreach (DataGridViewRow row in MyLiveGrid.Rows)
            {
                for (int channel = 0; channel < 2; channel++)
                {
                    // Gives 3 for zone 1 and 6 for zone 2, the cells where RefreshMonitorGrid
                    // stores the two series.
                    tag = 3 + (channel*3);
                    if (tag >= row.Cells.Count) continue;
                    if (row.Cells[tag].Tag is Series)
                    {
                        ChartSeria = (Series)row.Cells[tag].Tag;
                        if (ChartSeria == null) continue;
                        if (row.Cells[Columns.Value[channel]].Tag == null) continue;  // Avoid add query to when no tag

                        // Caps a series by dropping its oldest point. At one point per 500 ms
                        // tick, 28800 points is 4 hours of history.
                        if (ChartSeria.Points.Count > 28800)
                        {
                            ChartSeria.Points.RemoveAt(0);
                        }
                    }
                    else
                        continue;


                    // The type of cell 1's Tag decides which unboxing cast is used for the zone
                    // value. Cell 1's Tag is seeded with a float when the row is created. Types
                    // other than Single, Int32 and Byte add no point, but the Show state below is
                    // still applied.
                    DataType = row.Cells[1].Tag.GetType();
                    if (DataType.Name == "Single") // Typed Dynamically
                    {
                        float DataPoint = (float)row.Cells[Columns.Value[channel]].Tag;
                        ChartSeria.Points.AddXY(xDim, DataPoint);
                    }
                    else if (DataType.Name == "Int32") // Typed Dynamically
                    {
                        int DataPoint = (int)row.Cells[Columns.Value[channel]].Tag;
                        ChartSeria.Points.AddXY(xDim, DataPoint);
                    }
                    else if (DataType.Name == "Byte") // Typed Dynamically
                    {
                        byte DataPoint = (byte)row.Cells[Columns.Value[channel]].Tag;
                        ChartSeria.Points.AddXY(xDim, DataPoint);
                    }


                    boxCell = (DataGridViewCheckBoxCell)row.Cells[Columns.Show];
                    if (System.Convert.ToBoolean(boxCell.Value))
                        ChartSeria.Enabled = true;
                    else
                        ChartSeria.Enabled = false;
                }
            }
		}
        

		/// <summary>
		/// Does nothing until Ats has created its chart series. For each Ats grid row with Show
		/// checked, it adds the inner and outer column values to the series named "&lt;Item&gt;
		/// Inner" and "&lt;Item&gt; Outer", so those series must exist under exactly those names.
		/// </summary>
		void RefreshAtsChart()
		{
			if (Ats.Chart.Series.Count == 0)
				return;
			string time = DateTime.Now.TimeOfDay.ToString("hh\\:mm\\:ss");
			
			lock (Ats.Chart.Series)
			{
				foreach (DataGridViewRow row in Ats.Grid.Rows)
				{
					if (System.Convert.ToBoolean(row.Cells["Show"].Value))
					{
						string innerName = row.Cells["Item"].Value.ToString() + " Inner";
						string outerName = row.Cells["Item"].Value.ToString() + " Outer";
						// The cell values are parsed back from their display strings with
						// float.Parse, so the cell must hold a number in the current culture's
						// format.
						Ats.Chart.Series[innerName].Points.AddXY(time, float.Parse(row.Cells[Ats.ColumnInner].Value.ToString()));
						Ats.Chart.Series[outerName].Points.AddXY(time, float.Parse(row.Cells[Ats.ColumnOuter].Value.ToString()));
					}
				}
				// The counter n runs alongside the foreach so each series can be addressed by
				// index. Each is capped at 7200 points, one hour at the 500 ms GUI tick.
				int n = 0;
				foreach (var series in Ats.Chart.Series)
				{
					if (n < Ats.Chart.Series.Count)
					{
						if (Ats.Chart.Series[n].Points.Count > 7200)
						{
							Ats.Chart.Series[n].Points.RemoveAt(0);
						}
					}
					n++;
				}
			} 
		}
		

		void SetupMonitorGrid()
		{
		}

        /// <summary>
        /// Rewrites every live-grid row from the device's current parameter values on each GUI
        /// tick. Each row gets its label, a data-type string in the Item cell's Tag, a display
        /// string and the raw value per zone, and a row Tag that is either the writable member
        /// number or READ_ONLY. Row positions follow the fixed order below, counted by rrr.
        /// </summary>
        void RefreshMonitorGrid()
        {
            Series ChartSeria;

            int rrr = 0;

            Color color = Color.Black;

            IxvaTix.ModelPidClass mm = ModelPid[0];

            int index;
            while (MyLiveGrid.Rows.Count < 40)  // THIS HAS TO BE DONE IN THE INTIAL BUILD OR NEVER AFTER GUI TMR ON
            {
                // Each new row gets a float placeholder in cell 1's Tag and two hidden FastLine
                // series, one per zone. They are linked through the Tags of cells 3 and 6.
                index = MyLiveGrid.Rows.Add();
                MyLiveGrid.Rows[index].Cells[1].Tag = 0.0F;
                ChartSeria = new Series();
                ChartSeria.ChartType = SeriesChartType.FastLine;
                ChartSeria.Enabled = false;
                MyLiveChart.Series.Add(ChartSeria);
                MyLiveGrid.Rows[index].Cells[3].Tag = ChartSeria;
                ChartSeria = new Series();
                ChartSeria.ChartType = SeriesChartType.FastLine;
                ChartSeria.Enabled = false;
                MyLiveChart.Series.Add(ChartSeria);
                MyLiveGrid.Rows[index].Cells[6].Tag = ChartSeria;
                // Rows 7 and 13 start with Show ticked. When the "Active Ratio Table" row is
                // present these are "Control PV" and "Actual SP"; without it the rows below shift
                // up by one. At this point ChartSeria holds the zone-2 series just created, so
                // that is the one enabled here.
                if (index == 7 || index == 13)
                {
                    if (MyLiveGrid.Rows[index].Cells.Count >= Columns.Show)
                    {
                        MyLiveGrid.Rows[index].Cells[Columns.Show].Value = true;
                        ChartSeria.Enabled = true;
                    }
                }
            }
            // Any exception stops the filling of the remaining rows for this tick and goes to the
            // catch below. With the ratio-table row and the non-CYRETIX rows, up to 32 of the 40
            // rows are filled; the rest stay blank with no row Tag.
            try
            {
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Power Available";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "WideEnum";
                // Each zone's display value and raw Tag are read from parameter instance zone + 1
                // on the same device.
                for (byte channel = 0; channel < Zones; channel++)
                {
                    // FIRST COLUMN
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value =
                        Device.FindParamViaCMI(129, 31, (byte)(channel + 1)).Value.EnumString;
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag =
                        Device.FindParamViaCMI(129, 31, (byte)(channel + 1)).Value.EnumValue;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                // The post-increment moves rrr to the next row as this row is marked display-only.
                // The same pattern closes every row below.
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "State";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "WideEnum";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = StateToString(Device.FindParamViaCMI(129,
                        43, (byte)(channel + 1)).Value.Byte);
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        43, (byte)(channel + 1)).Value.Byte;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Model Type";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "WideEnum";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = CurrentPrintTypeToString(Device.FindParamViaCMI(129,
                        30, (byte)(channel + 1)).Value.Byte);
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        30, (byte)(channel + 1)).Value.Byte;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Print Number";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Byte";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        19, (byte)(channel + 1)).Value.String;
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        19, (byte)(channel + 1)).Value.Byte;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Force Print Number";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Byte";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = ModelPid[channel].SetPrintCommand.ToString();
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        19, (byte)(channel + 1)).Value.Byte;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                // This row's Tag is the writable member 0x20 (32), which WriteNewLiveGrid sends as
                // a Byte.
                MyLiveGrid.Rows[rrr++].Tag = (byte)0x20;

                // The ratio-table row exists only when the device reports a valid (129, 60, 1),
                // and its presence shifts every later row down by one.
                if (Device.FindParamViaCMI(129, 60, (byte)(1)).Valid)
                {
                    MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Active Ratio Table";
                    MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Byte";
                    for (byte channel = 0; channel < Zones; channel++)
                    {
                        MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        60, (byte)(channel + 1)).Value.String;
                        MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        60, (byte)(channel + 1)).Value.Byte;
                    }
                    MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = false;
                    MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "";
                    MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                    MyLiveGrid.Rows[rrr++].Tag = (byte)60;
                }

                // The row colour depends only on the zone-1 model: DarkGreen when its
                // ControlSensor is 1329, the token ControlSensorToString shows as "Wafer TC", and
                // DarkBlue otherwise.
                if (mm.ControlSensor == 1329)
                    color = Color.DarkGreen;
                else
                    color = Color.DarkBlue;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Control via";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Byte";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    // The raw UInt16 token is kept in the Tag and shown through
                    // ControlSensorToString; for example 95 is shown as "Pedestal TC".
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = ControlSensorToString(Device.FindParamViaCMI(129,
                        34, (byte)(channel + 1)).Value.UInt16);
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        34, (byte)(channel + 1)).Value.UInt16;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                if (mm.ControlSensor == 1329)
                    color = Color.DarkGreen;
                else
                    color = Color.DarkBlue;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Control PV";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    // Display strings are rounded to two decimals while the Tag keeps the full
                    // float used for charting.
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        35, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        35, (byte)(channel + 1)).Value.Float;
                }
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                if (mm.ControlSensor == 1329)
                    color = Color.DarkBlue;
                else
                    color = Color.DarkGreen;
                color = Color.DarkBlue;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Heater Filament Temp";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        38, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        38, (byte)(channel + 1)).Value.Float;
                }
                // Rows that can be charted give each zone's series a colour and a legend ending in
                // "1" or "2". The series come from the Tags filled when the grid was grown.
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Red;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value.ToString() + "1";
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[6].Tag;
                ChartSeria.Color = Color.DarkRed;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value.ToString() + "2";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                color = Color.DarkBlue;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Load Temp";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        42, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        42, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Purple;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value.ToString() + "1";
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[6].Tag;
                ChartSeria.Color = Color.DarkOrange;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value.ToString() + "2";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                color = Color.DarkGreen;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Ped TC Sensor";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        39, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        39, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Blue;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value.ToString() + "1";
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[6].Tag;
                ChartSeria.Color = Color.DarkBlue;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value.ToString() + "2";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                color = Color.DarkGreen;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Wafer TC Sensor";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        67, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        67, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Blue;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value.ToString() + "1";
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[6].Tag;
                ChartSeria.Color = Color.DarkBlue;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value.ToString() + "2";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                color = Color.Purple;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "SP Source";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Byte";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    // The enum token is shown through SpSourceSelectAsString; only 1329 and 2057
                    // get names, anything else shows "???".
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = SpSourceSelectAsString(Device.FindParamViaCMI(129,
                        37, (byte)(channel + 1)).Value.EnumValue);
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        37, (byte)(channel + 1)).Value.EnumValue;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Actual SP";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        27, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        27, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Green;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString() + "1";
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[6].Tag;
                ChartSeria.Color = Color.DarkGreen;
                if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString() + "2";
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Remote SP";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        40, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        40, (byte)(channel + 1)).Value.Float;
                }
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Local SP";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        29, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        29, (byte)(channel + 1)).Value.Float;
                }
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                // Local SP is writable: its row Tag is member 29.
                MyLiveGrid.Rows[rrr++].Tag = (byte)29;
                color = Color.Brown;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "User MV";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "%";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        33, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        33, (byte)(channel + 1)).Value.Float;
                }
                // From here on, only the zone-1 series (cell 3) of each row is given a colour and
                // legend here. The zone-2 legend is set in the series pass after this block.
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Brown;
                if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                // User MV is writable as member 33.
                MyLiveGrid.Rows[rrr++].Tag = (byte)33;
                color = Color.DarkGreen;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Rate";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C/min";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        17, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        17, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Purple;
                if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Rate SP";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C/min";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        18, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        18, (byte)(channel + 1)).Value.Float;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                // Rate SP is writable as member 18.
                MyLiveGrid.Rows[rrr++].Tag = (byte)18;


                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Actual Rate SP";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C/min";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        41, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        41, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.DarkGray;
                if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Ramping SP";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        74, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        74, (byte)(channel + 1)).Value.Float;
                }
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Ramping Target";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        75, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        75, (byte)(channel + 1)).Value.Float;
                }
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                color = Color.Blue;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "PropBand PB";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "⁰C";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        20, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        20, (byte)(channel + 1)).Value.Float;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                // The three gain rows are writable as members 20, 21 and 22 and carry the data
                // type "Float".
                MyLiveGrid.Rows[rrr++].Tag = (byte)20;


                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Integral Gain Ti";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "sec";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        21, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        21, (byte)(channel + 1)).Value.Float;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = (byte)21;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Derivative Gain Td";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "sec";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        22, (byte)(channel + 1)).Value.Float.ToString("F1");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        22, (byte)(channel + 1)).Value.Float;
                }
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[rrr].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = (byte)22;

                color = Color.Brown;
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "P Term";
                // An empty type string means WriteModelClassMember would fill no value field for
                // this row; the row is marked READ_ONLY anyway.
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "%";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        23, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        23, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Blue;
                if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "I Term";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "%";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        24, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        24, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Green;
                if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "D Term";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "%";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        25, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        25, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Cyan;
                if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Model % Power";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "% W";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                        28, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                        28, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Brown;
                if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;

                // The CYRETIX feature shows member 16 as a percentage of member 71 when member 71
                // is positive; for example 12 and 48 give "25.00". When member 71 is zero or
                // negative, member 16 is shown unchanged.
                if (Talvevan.Services.FeatureSet.ForCYRETIX)
                {
                    MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Output Level";
                    MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "%";
                    MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "";
                    float tmp;
                    float maxload;
                    float tmp2;
                    for (byte channel = 0; channel < Zones; channel++)
                    {
                        tmp = Device.FindParamViaCMI(129,
                            16, (byte)(channel + 1)).Value.Float;
                        maxload = Device.FindParamViaCMI(129,
                            71, (byte)(channel + 1)).Value.Float;
                        if (maxload > 0)
                        {
                            tmp2 = 100.0f * tmp / (maxload);
                        }
                        else
                        {
                            tmp2 = tmp;
                        }
                        MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = tmp2.ToString("F2");
                        MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = tmp2;
                    }
                    ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                    ChartSeria.Color = Color.Magenta;
                    if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                        ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                    MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                    MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;
                }
                else
                {
                    MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Requested Volts";
                    MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "V";
                    MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "";
                    for (byte channel = 0; channel < Zones; channel++)
                    {
                        MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(129,
                            16, (byte)(channel + 1)).Value.Float.ToString("F2");
                        MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(129,
                            16, (byte)(channel + 1)).Value.Float;
                    }
                    ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                    ChartSeria.Color = Color.Magenta;
                    if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                        ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                    MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                    MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;
                }
                // Only non-CYRETIX builds get the Measured Volts row from class 133. CYRETIX
                // builds therefore have one row fewer, and Wattage lands one index higher in
                // non-CYRETIX builds.
                if (!Talvevan.Services.FeatureSet.ForCYRETIX)
                {
                    MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Measured Volts";
                    MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "";
                    MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "V";
                    for (byte channel = 0; channel < Zones; channel++)
                    {
                        MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(133,
                            51, (byte)(channel + 1)).Value.Float.ToString("F2");
                        MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(133,
                            51, (byte)(channel + 1)).Value.Float;
                    }
                    ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                    ChartSeria.Color = Color.Blue;
                    if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                        ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                    MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                    MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;
                }

                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value = "Wattage";
                MyLiveGrid.Rows[rrr].Cells[Columns.Item].Tag = "";
                MyLiveGrid.Rows[rrr].Cells[Columns.Units].Value = "W";
                for (byte channel = 0; channel < Zones; channel++)
                {
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Value = Device.FindParamViaCMI(133,
                        53, (byte)(channel + 1)).Value.Float.ToString("F2");
                    MyLiveGrid.Rows[rrr].Cells[(int)Columns.Value[channel]].Tag = Device.FindParamViaCMI(133,
                        53, (byte)(channel + 1)).Value.Float;
                }
                ChartSeria = (Series)MyLiveGrid.Rows[rrr].Cells[3].Tag;
                ChartSeria.Color = Color.Purple;
                if (MyLiveGrid.Rows[rrr].Cells[0].Value != null)
                    ChartSeria.LegendText = MyLiveGrid.Rows[rrr].Cells[0].Value.ToString();
                MyLiveGrid.Rows[rrr].DefaultCellStyle.ForeColor = color;
                MyLiveGrid.Rows[rrr++].Tag = READ_ONLY;
            }
            catch (Exception Moo)
            {
                // Shown once until the other catch block fires. The message names the row index
                // rrr that was being filled; for example, a null Device fails at the first lookup
                // and reports index 0.
                if (DebugTag != "RefreshGrid")
                {
                    DebugTag = "RefreshGrid";
                    if (MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value != null)
                    {
                        MessageBox.Show("Error at index " + rrr.ToString() + "  Name: " + MyLiveGrid.Rows[rrr].Cells[Columns.Item].Value.ToString());
                    }
                    else
                    {
                        MessageBox.Show("Error at index " + rrr.ToString());
                    }

                }
            }
            // Second pass over all rows, including those from earlier ticks. Rows with no Tag (the
            // unfilled ones) are skipped. Every row Tag set above is a byte, which the (byte)
            // unboxing cast requires.
            try
            {// refresh series, allocated here for a paired series
                DataGridViewCheckBoxCell boxCell;
                foreach (DataGridViewRow row in MyLiveGrid.Rows)
                {
                    for (byte zone = 0; zone < Zones; zone++)
                    {
                        if (row.Tag == null) continue;
                        if ((byte)row.Tag == READ_ONLY)
                        {
                            // Display-only rows get their zone's NewValue cell greyed and locked,
                            // so WriteNewLiveGrid finds nothing typed there.
                            row.Cells[(int)Columns.NewValue[zone]].Style.BackColor = Color.LightGray;
                            row.Cells[(int)Columns.NewValue[zone]].ReadOnly = true;
                        }

                        if (row.Cells[Columns.Show] == null) continue;
                        // A single Show checkbox per row drives both zones' series: zone 1 uses
                        // the series in cell 3 and zone 2 the one in cell 6.
                        boxCell = (DataGridViewCheckBoxCell)row.Cells[Columns.Show];
                        if (zone == 0)
                        {
                            ChartSeria = (Series)row.Cells[3].Tag;
                            if (row.Cells[0].Value != null)
                                ChartSeria.LegendText = row.Cells[0].Value.ToString() + "1";
                        }
                        else
                        {
                            ChartSeria = (Series)row.Cells[6].Tag;
                            if (row.Cells[0].Value != null)
                                ChartSeria.LegendText = row.Cells[0].Value.ToString() + "2";
                        }
                        if (System.Convert.ToBoolean(boxCell.Value))
                            ChartSeria.Enabled = true;
                        else
                            ChartSeria.Enabled = false;
                    }
                }
            }
            catch (Exception Aaa)
            {
                // Reports only the last row index from the first pass, not the row this loop
                // failed on. Like the first catch, it is shown once until the other block resets
                // DebugTag.
                if (DebugTag != "RefreshSeries")
                {
                    DebugTag = "RefreshSeries";
                    MessageBox.Show("Error updating chart: " + rrr.ToString());
                }
            }
        }

        /// <summary>
        /// Maps the state byte read at member 43 to a label; values above 7 show "???".
        /// </summary>
        public string StateToString(byte State)
        {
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
                case 4:
                    return "AutoCal";
                case 5:
                    return "Shut Down";
                case 6:
                    return "Hot Start";
                case 7:
                    return "Wattage";
                default:
                    return "???";
            }
        }

        /// <summary>
        /// Maps the member-34 control sensor token to a label; unlisted tokens show "???".
        /// </summary>
        public string ControlSensorToString(int ControlSensor)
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
            }
            return "???";
        }

        /// <summary>
        /// Maps the member-30 byte, 0 to 13, to a mode label; anything else shows "???".
        /// </summary>
        public string CurrentPrintTypeToString(int CurrentPrintType)
        {
            switch (CurrentPrintType)
            {
                case 0:
                    return "Off";
                case 1:
                    return "Soft Start";
                case 2:
                    return "Rate";
                case 3:
                    return "PID";
                case 4:
                    return "Manual";
                case 5:
                    return "Remote Power";
                case 6:
                    return "Powering Up";
                case 7:
                    return "Ramping";
                case 8:
                    return "VarRamp";
                case 9:
                    return "Shutting Down";
                case 10:
                    return "Recovery";
                case 11:
                    return "Probe Ro";
                case 12:
                    return "OptiRamp";
                case 13:
                    return "VarOptiRamp";
                default:
                    return "???";
            }
        }

        /// <summary>
        /// Names only the two tokens 1329 and 2057; any other value shows "???".
        /// </summary>
        public string SpSourceSelectAsString(int SpSourceSelect)
        {
            switch (SpSourceSelect)
            {
                case 1329:
                    return "Remote";
                case 2057:
                    return "Local SP";
            }
            return "???";
        }

        /// <summary>
        /// Refreshes all three grids for both RtoT zones, whatever Zones is.
        /// </summary>
        void RefreshRtoTGrid()
        {
            RtoT.Zone[0].RefreshRtoTGrid();
            RtoT.Zone[1].RefreshRtoTGrid();
            RtoT.Zone[0].RefreshPpmGrid();
            RtoT.Zone[1].RefreshPpmGrid();
            RtoT.Zone[0].RefreshRtoRoGrid();
            RtoT.Zone[1].RefreshRtoRoGrid();
        }

        /// <summary>
        /// The cal entries are re-linked to the shared Ats and ModelPid objects on every call,
        /// before the grid refresh reads through them.
        /// </summary>
        void RefreshCalGrid()
        {
            Cal.Cal[0].AtsRef = Ats;
            Cal.Cal[0].ModelPidRef = ModelPid[0];
            Cal.Cal[1].AtsRef = Ats;
            Cal.Cal[1].ModelPidRef = ModelPid[1];
            Cal.RefreshGrid(MyCalGrid);
        }

        /// <summary>
        /// Sends every non-empty NewValue cell in the live grid to the device and then clears it.
        /// For example, typing 350 in zone 2's NewValue on the Local SP row calls
        /// WriteModelClassMember(29, 350f, "Float", 2). Rows with no Tag are skipped.
        /// </summary>
        public void WriteNewLiveGrid()
        {
            float newValue;
            byte member;
            string dataType;
            foreach (DataGridViewRow row in MyLiveGrid.Rows)
            {
                if (row.Tag == null) continue;
                member = (byte)row.Tag;
                for (byte zone = 0; zone < Zones; zone++)
                {
                    // Each cell's background is repainted first, which also clears a red mark left
                    // by an earlier failed parse.
                    if (member == READ_ONLY)
                        row.Cells[Columns.NewValue[zone]].Style.BackColor = Color.LightGray;
                    else
                        row.Cells[Columns.NewValue[zone]].Style.BackColor = row.Cells[Columns.Units].Style.BackColor;
                    if (row.Cells[Columns.NewValue[zone]].Value != null && row.Cells[Columns.NewValue[zone]].Value.ToString() != "")
                    {
                        // float.TryParse uses the current culture. Text that does not parse turns
                        // the cell red and deselects the row, and nothing is sent for it.
                        if (float.TryParse(row.Cells[Columns.NewValue[zone]].Value.ToString(), out newValue))
                        {
                            // The data type comes from the Item cell's Tag set in
                            // RefreshMonitorGrid, such as "Float" or "Byte".
                            dataType = (string)row.Cells[0].Tag;
                            WriteModelClassMember(member, newValue, dataType, (byte)(zone + 1));
                        }
                        else
                        {
                            row.Cells[Columns.NewValue[zone]].Style.BackColor = Color.Red;
                            row.Selected = false;
                        }
                        // The cell is cleared whether the write was queued or rejected, so a
                        // rejected entry must be typed again.
                        row.Cells[Columns.NewValue[zone]].Value = "";
                        row.Cells[Columns.NewValue[zone]].Style.ForeColor = row.Cells[Columns.Units].Style.ForeColor;
                    }
                }
            }
        }

        public void WriteAtsGrid()
        {
            foreach (DataGridViewRow row in Ats.Grid.Rows)
            {
            }
        }

        /// <summary>
        /// Writes both calibration channels, 0 and 1, from the same grid.
        /// </summary>
        public void WriteNewCalGrid()
        {
            Cal.WriteGrid(0, TransManagerRef, Device, MyCalGrid);
            Cal.WriteGrid(1, TransManagerRef, Device, MyCalGrid);
        }

        /// <summary>
        /// Delegates to the calibration helper with the current transaction manager and device.
        /// </summary>
        public void CommitCal(byte Channel)
        {
            Cal.Commit(Channel, TransManagerRef, Device);
        }

        /// <summary>
        /// Reads the whole model class 129 for one instance; the response is unpacked by
        /// ReadModelResponse.
        /// </summary>
        void DoPollModel(byte Instance)
        {
            Transaction t = new Transaction();
            t.Command = "ReadClass";
            t.Instance = Instance;
            t.Class = 129;
            t.ReadCallback = new Callback(ReadModelResponse);
            t.CoeIndex = 129;
            t.Device = Device;
            t.Address = Device.DeviceInfo.WatbusAddress;
            t.EcatDevice = Device.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = Device.EtherCATDevice.FixedAddress;
            t.WatbusDevice = Device.WatbusDevice;
            t.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(t);
        }

        void DoPollAllZones()
        {
            DeviceClass dev;
            int count = NumberOfIxvaTixs();
            // AllZones grows to the device count but never shrinks. One device is read per call,
            // in rotation. IxvaTixList must hold at least one device, or the indexing below
            // throws.
            while (AllZonesGui.AllZones.Count < count)
                AllZonesGui.AllZones.Add(new IxvaTix.AllZonesClass());
            // The device is taken before the index advances. With three devices, successive calls
            // read devices 0, 1, 2, 0, and so on, reading instance 1 of class 129 from each and
            // handing the response to AllZonesGui.
            dev = IxvaTixList[AllZonesIndex];
            AllZonesGui.AllZones[AllZonesIndex].DevRef = dev;
            AllZonesIndex++;
            if (AllZonesIndex >= count) AllZonesIndex = 0;
            Transaction t = new Transaction();
            t.Command = "ReadClass";
            t.Instance = 1;
            t.Class = 129;
            t.ReadCallback = new Callback(AllZonesGui.ReadAllZonesResponse);
            t.CoeIndex = 129;
            t.Device = dev;
            t.Address = dev.DeviceInfo.WatbusAddress;
            t.EcatDevice = dev.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = dev.EtherCATDevice.FixedAddress;
            t.WatbusDevice = dev.WatbusDevice;
            t.Connection = dev.MyWatbusConnection;
            TransManagerRef.QueueRequest(t);
        }

        /// <summary>
        /// Reads class 128 for the given instance; PowerDelivery unpacks the response.
        /// </summary>
        void DoPollEffortLimit(byte Instance)
        {
            Transaction t = new Transaction();
            t.Command = "ReadClass";
            t.Instance = Instance;
            t.Class = 128;
            t.ReadCallback = new Callback(PowerDelivery.ReadEffortResponse);
            t.CoeIndex = 128;
            t.Device = Device;
            t.Address = Device.DeviceInfo.WatbusAddress;
            t.EcatDevice = Device.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = Device.EtherCATDevice.FixedAddress;
            t.WatbusDevice = Device.WatbusDevice;
            t.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(t);
        }

        /// <summary>
        /// Any value of When other than "now", in any letter case, makes the read depend on a print
        /// grid being visible. Each model owns 8 consecutive print instances: model 1 print 3 is
        /// instance 3, and model 2 print 3 is 3 + 8 = 11. No read callback is set on this
        /// transaction.
        /// </summary>
        void DoPollPrint(byte ModelInstance, byte PrintNumber, string When)
        {
            bool anyVisible = false;
            foreach (DataGridView grid in MyPrintGrids)
            {
                if (grid.Visible) anyVisible = true;
            }
            if (When.ToUpper() != "NOW" && !anyVisible) return;
            Transaction t = new Transaction();
            t.Command = "ReadClass";
            t.Instance = (byte)(PrintNumber + (ModelInstance - 1) * 8);
            t.Class = 200;
            t.CoeIndex = 200;
            t.Device = Device;
            t.Address = Device.DeviceInfo.WatbusAddress;
            t.EcatDevice = Device.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = Device.EtherCATDevice.FixedAddress;
            t.WatbusDevice = Device.WatbusDevice;
            t.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(t);
        }

        /// <summary>
        /// Reads class 133 for one instance; ReadAtsResponse unpacks the response.
        /// </summary>
        void DoPollAts(byte Instance)
        {
            Transaction t = new Transaction();
            t.Command = "ReadClass";
            t.Instance = Instance;
            t.Class = 133;
            t.ReadCallback = new Callback(ReadAtsResponse);
            t.CoeIndex = 133;
            t.Device = Device;
            t.Address = Device.DeviceInfo.WatbusAddress;
            t.EcatDevice = Device.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = Device.EtherCATDevice.FixedAddress;
            t.WatbusDevice = Device.WatbusDevice;
            t.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(t);
        }

        /// <summary>
        /// Skipped unless When is "now" in any letter case or the cal grid is visible. Class 211
        /// responses go to the calibration helper.
        /// </summary>
        void DoPollCal(byte Instance, string When)
        {
            if (When.ToUpper() != "NOW" && !MyCalGrid.Visible) return;
            Transaction t = new Transaction();
            t.Command = "ReadClass";
            t.Instance = Instance;
            t.Class = 211;
            t.ReadCallback = new Callback(Cal.ReadResponse);
            t.CoeIndex = 211;
            t.Device = Device;
            t.Address = Device.DeviceInfo.WatbusAddress;
            t.EcatDevice = Device.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = Device.EtherCATDevice.FixedAddress;
            t.WatbusDevice = Device.WatbusDevice;
            t.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(t);
        }

        /// <summary>
        /// Reads class 6 for one instance; ReadDioResponse unpacks the response.
        /// </summary>
        void DoPollDio(byte Instance)
        {
            Transaction t = new Transaction();
            t.Command = "ReadClass";
            t.Instance = Instance;
            t.Class = 6;
            t.ReadCallback = new Callback(ReadDioResponse);
            t.CoeIndex = 6;
            t.Device = Device;
            t.Address = Device.DeviceInfo.WatbusAddress;
            t.EcatDevice = Device.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = Device.EtherCATDevice.FixedAddress;
            t.WatbusDevice = Device.WatbusDevice;
            t.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(t);
        }

        /// <summary>
        /// Instances above 6 are ignored, and instance n fills DioState[n - 1]. HwTripLevel is one
        /// shared value, so whichever instance reports member 14 last sets it.
        /// </summary>
        void ReadDioResponse(Transaction Trans)
        {
            if (Trans.Instance > 6) return;
            int index = Trans.Instance - 1;
            if (Trans.PointsList == null) return;
            foreach (CmiPoint point in Trans.PointsList)
            {
                switch (point.Member)
                {
                    case 7:
                        if (Protection.DioState != null) Protection.DioState[index] = point.UInt16Value;
                        break;
                    case 14:
                        Protection.HwTripLevel = point.UInt32Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Instance 1 fills ModelPid[0] and instance 2 fills ModelPid[1]. A response with no points
        /// returns before Faults sees it; otherwise the same transaction is also passed to Faults
        /// after the known members are copied.
        /// </summary>
        void ReadModelResponse(Transaction Trans)
        {
            IxvaTix.ModelPidClass model = ModelPid[Trans.Instance - 1];
            if (Trans.PointsList == null) return;
            foreach (CmiPoint point in Trans.PointsList)
            {
                switch (point.Member)
                {
                    case 19:
                        model.CurrentPrintNumber = point.ByteValue;
                        break;
                    case 11:
                        model.DigValue = point.FloatValue;
                        break;
                    case 12:
                        model.DigError = point.UInt16Value;
                        break;
                    case 13:
                        model.DigSource = point.UInt16Value;
                        break;
                    case 14:
                        model.DigInstance = point.ByteValue;
                        break;
                    case 15:
                        model.DigZone = point.ByteValue;
                        break;
                    case 34:
                        model.ControlSensor = point.UInt16Value;
                        break;
                    case 69:
                        model.OutputVoltagePercent = point.FloatValue;
                        break;
                    case 70:
                        model.PowerMapping = point.UInt16Value;
                        break;
                    case 71:
                        model.MaxLoadVoltage = point.FloatValue;
                        break;
                    case 72:
                        model.ExpectedLineVoltage = point.FloatValue;
                        break;
                    case 73:
                        model.MinimumOutputVoltage = point.FloatValue;
                        // The percentage uses whatever MaxLoadVoltage holds when member 73 is
                        // reached: member 71 from earlier in this response, or from a previous
                        // one. For example, 10 V over 200 V gives 5.
                        model.MinimumOutputVoltagePercentage = 100f * model.MinimumOutputVoltage / model.MaxLoadVoltage;
                        break;
                    case 74:
                        model.RampingSP = point.FloatValue;
                        break;
                    case 75:
                        model.RampingTargetSp = point.FloatValue;
                        break;
                    case 76:
                        model.VoltageSlew = point.FloatValue;
                        break;
                    case 77:
                        model.HotStartThreshold = point.FloatValue;
                        break;
                }
            }
            Faults.SyncClassResponseHandler(Trans);
        }

        void ReadRtoTResponse(Transaction Trans)
        {
            RtoT.ReadResponse(Trans);
        }

        /// <summary>
        /// Instances 1 to 8 map to AtsZone[0] to AtsZone[7]; higher instances and responses with no
        /// points are ignored. Filtered readings arrive as floats and raw counts as UInt32.
        /// </summary>
        void ReadAtsResponse(Transaction Trans)
        {
            if (Trans.PointsList == null) return;
            if (Trans.Instance > 8) return;
            IxvaTix.AtsZoneClass zone = Ats.AtsZone[Trans.Instance - 1];
            foreach (CmiPoint point in Trans.PointsList)
            {
                switch (point.Member)
                {
                    case 49:
                        zone.FilteredHeaterCurrent = point.FloatValue;
                        break;
                    case 52:
                        zone.FilteredHeaterResistance = point.FloatValue;
                        break;
                    case 51:
                        zone.FilteredHeaterVoltage = point.FloatValue;
                        break;
                    case 53:
                        zone.FilteredWattage = point.FloatValue;
                        break;
                    case 16:
                        zone.LineVoltage = point.FloatValue;
                        break;
                    case 18:
                        zone.TerminalVoltage = point.FloatValue;
                        break;
                    case 24:
                        zone.HeatSinkTemp = point.FloatValue;
                        break;
                    case 54:
                        zone.TwoWireTemperature = point.FloatValue;
                        break;
                    case 26:
                        zone.LoadCurrentPeak = point.FloatValue;
                        break;
                    case 27:
                        zone.LoadTerminalVoltagePeak = point.FloatValue;
                        break;
                    case 28:
                        zone.LoadVoltageSensePeak = point.FloatValue;
                        break;
                    case 6:
                        zone.CurrentCounts = point.UInt32Value;
                        break;
                    case 7:
                        zone.TerminalVoltageCounts = point.UInt32Value;
                        break;
                    case 8:
                        zone.SensedVoltageCounts = point.UInt32Value;
                        break;
                    case 11:
                        zone.CurrentCountsPeak = point.UInt32Value;
                        break;
                    case 12:
                        zone.TerminalVoltageCountsPeak = point.UInt32Value;
                        break;
                    case 13:
                        zone.SensedVoltageCountsPeak = point.UInt32Value;
                        break;
                    case 65:
                        zone.Metrics41 = point.UInt32Value;
                        break;
                    case 66:
                        zone.Metrics42 = point.UInt32Value;
                        break;
                    case 67:
                        zone.Metrics43 = point.UInt32Value;
                        break;
                    case 68:
                        zone.Metrics44 = point.UInt32Value;
                        break;
                    case 69:
                        zone.Metrics45 = point.UInt32Value;
                        break;
                    case 70:
                        zone.Metrics46 = point.UInt32Value;
                        break;
                    case 71:
                        zone.Metrics47 = point.UInt32Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Queues a WriteSingle to class 129 with priority, and does nothing when there is no
        /// device. "Float" sends the value as is, "Byte" sends it cast to byte, so 12.7 becomes 12,
        /// and "WideEnum" sends it as ushort. Any other type string sets no value field.
        /// </summary>
        void WriteModelClassMember(byte MemberNumber, float Value, string Type, byte Instance)
        {
            Transaction t = new Transaction();
            if (Device == null) return;
            t.Command = "WriteSingle";
            t.Instance = Instance;
            t.Class = 129;
            t.ReadCallback = new Callback(WriteModelPidResponse);
            t.Member = MemberNumber;
            t.CoeIndex = 129;
            t.Device = Device;
            t.Address = Device.DeviceInfo.WatbusAddress;
            t.DataType = Type;
            if (Type == "Float") t.FloatValue = Value;
            else if (Type == "Byte") t.ByteValue = (byte)Value;
            else if (Type == "WideEnum") t.UWordValue = (ushort)Value;
            t.EcatDevice = Device.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = Device.EtherCATDevice.FixedAddress;
            t.WatbusDevice = Device.WatbusDevice;
            t.Connection = Device.MyWatbusConnection;
            t.PriorityWrite = 1;
            TransManagerRef.QueueRequest(t);
        }

        void WriteModelPidResponse(Transaction Trans)
        {
        }

        /// <summary>
        /// Queues a WriteSingle to instance 1 of class 29. Only "Float" and "Byte" set a value
        /// field.
        /// </summary>
        void WriteAtsMembers(byte MemberNumber, float Value, string Type)
        {
            Transaction t = new Transaction();
            if (Device == null) return;
            t.Command = "WriteSingle";
            t.Instance = 1;
            t.Class = 29;
            t.ReadCallback = new Callback(WriteAtsResponse);
            t.Member = MemberNumber;
            t.CoeIndex = 29;
            t.Device = Device;
            t.Address = Device.DeviceInfo.WatbusAddress;
            t.DataType = Type;
            if (Type == "Float") t.FloatValue = Value;
            else if (Type == "Byte") t.ByteValue = (byte)Value;
            t.EcatDevice = Device.EtherCATDevice; if (t.EcatDevice != null) t.EcatAddress = Device.EtherCATDevice.FixedAddress;
            t.WatbusDevice = Device.WatbusDevice;
            t.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(t);
        }

        void WriteAtsResponse(Transaction Trans)
        {
        }

		/// <summary>
		/// Labels a source token and keeps the number in parentheses: 142 gives "TC Sensor (142)"
		/// and an unknown 99 gives "??? (99)".
		/// </summary>
		string SourceToString(ushort SourceToken) {
			switch (SourceToken) {
				case 61:
					return "None" + " (" + SourceToken.ToString() + ")";
				case 142:
					return "TC Sensor" + " (" + SourceToken.ToString() + ")";
				case 240:
					return "Math" + " (" + SourceToken.ToString() + ")";
				case 242:
					return "User Closed" + " (" + SourceToken.ToString() + ")";
				case 243:
					return "User Open" + " (" + SourceToken.ToString() + ")";
				case 126:
					return "Effort Limit" + " (" + SourceToken.ToString() + ")";
				case 71:
					return "Model Pid" + " (" + SourceToken.ToString() + ")";
				default:
					return "???" + " (" + SourceToken.ToString() + ")";
			}
		}

		/// <summary>
		/// Same table as SourceToString except that 142 is labelled "Heater Ohms".
		/// </summary>
		string AtsSourceToString(ushort SourceToken) {
			switch (SourceToken) {
				case 61:
					return "None" + " (" + SourceToken.ToString() + ")";
				case 142:
					return "Heater Ohms" + " (" + SourceToken.ToString() + ")";
				case 240:
					return "Math" + " (" + SourceToken.ToString() + ")";
				case 242:
					return "User Closed" + " (" + SourceToken.ToString() + ")";
				case 243:
					return "User Open" + " (" + SourceToken.ToString() + ")";
				case 126:
					return "Effort Limit" + " (" + SourceToken.ToString() + ")";
				case 71:
					return "Model Pid" + " (" + SourceToken.ToString() + ")";
				default:
					return "???" + " (" + SourceToken.ToString() + ")";
			}
		}

		/// <summary>
		/// Plain labels with no number appended; unlisted values give "???".
		/// </summary>
		string ErrorToString(ushort SourceToken) {
			switch (SourceToken) {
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
				default:
					return "???";
			}
		}

		/// <summary>
		/// The new maximum is applied only if it stays above the current minimum. The value
		/// actually in force is returned, so the caller can show what took effect.
		/// </summary>
		public double MonitorChartSetMaxValue(double Value) // BETTER
		{
			if (Value > MyLiveChart.ChartAreas[0].AxisY.Minimum)
				MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;

			return MyLiveChart.ChartAreas[0].AxisY.Maximum;
		}

		/// <summary>
		/// Mirror of MonitorChartSetMaxValue: the minimum changes only if it stays below the
		/// current maximum.
		/// </summary>
		public double MonitorChartSetMinValue(double Value) // BETTER
		{
			if (Value < MyLiveChart.ChartAreas[0].AxisY.Maximum)
				MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;

			return MyLiveChart.ChartAreas[0].AxisY.Minimum;
		}

		/// <summary>
		/// Turns a wall-clock time into a point count since ChartStartTime.
		/// </summary>
		public double MonitorChartSetMinTime(DateTime Value) // BETTER
		{
			TimeSpan Span = Value - ChartStartTime;
            // The points per second come from integer division: an Interval of 500 gives 2, so 90
            // seconds after the start gives 180. Times before the start clamp to 0, and the result
            // is applied only if it stays below the axis maximum.
            double ticks = Math.Round(Span.TotalSeconds * (1000/GuiTimer.Interval));
			if (ticks < 0) ticks = 0;
			if (ticks < MyLiveChart.ChartAreas[0].AxisX.Maximum)
				MyLiveChart.ChartAreas[0].AxisX.Minimum = ticks;

			return MyLiveChart.ChartAreas[0].AxisX.Minimum;
		}

		/// <summary>
		/// The step grows with the current span. For example, a span of 250 gives +20, so a maximum
		/// of 300 becomes 320. The result is rounded to one decimal.
		/// </summary>
		public double LiveChartMaxPlus() // BETTER
		{
			double Offset;
			double Span = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
			if (Span > 1000)
				Offset = 100;
			else if (Span > 500)
				Offset = 50;
			else if (Span > 100)
				Offset = 20;
			else if (Span > 20)
				Offset = 5;
			else if (Span > 10)
				Offset = 2;
			else
				Offset = 1;
			double Value = MyLiveChart.ChartAreas[0].AxisY.Maximum + Offset;
			Value = Math.Round(Value, 1);
			if (Value > MyLiveChart.ChartAreas[0].AxisY.Minimum)
				MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;

			return MyLiveChart.ChartAreas[0].AxisY.Maximum;
		}

		/// <summary>
		/// Uses a wider table than LiveChartMaxPlus, with steps of 1000 above a span of 3000 and
		/// none at a span of 1 or less. For example, 0 to 100 is not above 100, so the step is 5
		/// and the maximum becomes 95. The change is applied only if the maximum stays above the
		/// minimum.
		/// </summary>
		public double LiveChartMaxMinus() // BETTER
		{
			double Offset;
			double Span = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
			if (Span > 3000)
				Offset = 1000;
			else if (Span > 1000)
				Offset = 100;
			else if (Span > 500)
				Offset = 50;
			else if (Span > 100)
				Offset = 20;
			else if (Span > 20)
				Offset = 5;
			else if (Span > 10)
				Offset = 2;
			else if (Span > 1)
				Offset = 1;
			else
				Offset = 0;
			double Value = MyLiveChart.ChartAreas[0].AxisY.Maximum - Offset;
			Value = Math.Round(Value, 1);
			if (Value > MyLiveChart.ChartAreas[0].AxisY.Minimum)
				MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;

			return MyLiveChart.ChartAreas[0].AxisY.Maximum;
		}

		/// <summary>
		/// Same step table as LiveChartMaxMinus, applied upward to the minimum and kept below the
		/// maximum. For example, 0 to 40 raises the minimum to 5. Exceptions are swallowed and the
		/// unchanged minimum is returned.
		/// </summary>
		public double LiveChartMinPlus() // BETTER
		{
			try {
				double Offset;
				double Span = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
				if (Span > 3000)
					Offset = 1000;
				else if (Span > 1000)
					Offset = 100;
				else if (Span > 500)
					Offset = 50;
				else if (Span > 100)
					Offset = 20;
				else if (Span > 20)
					Offset = 5;
				else if (Span > 10)
					Offset = 2;
				else if (Span > 1)
					Offset = 1;
				else
					Offset = 0;
				double Value = MyLiveChart.ChartAreas[0].AxisY.Minimum + Offset;
				Value = Math.Round(Value, 1);
				if (Value < MyLiveChart.ChartAreas[0].AxisY.Maximum)
					MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
			}
			catch { }

			return MyLiveChart.ChartAreas[0].AxisY.Minimum;
		}

		/// <summary>
		/// The step is at least 1 even for tiny spans. For example, 0 to 40 lowers the minimum to
		/// -5. There is no lower bound, and exceptions are swallowed.
		/// </summary>
		public double LiveChartMinMinus() // BETTER
		{
			try {
				double Offset;
				double Span = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
				if (Span > 3000)
					Offset = 1000;
				else if (Span > 1000)
					Offset = 100;
				else if (Span > 500)
					Offset = 50;
				else if (Span > 100)
					Offset = 20;
				else if (Span > 20)
					Offset = 5;
				else if (Span > 10)
					Offset = 2;
				else
					Offset = 1;
				double Value = MyLiveChart.ChartAreas[0].AxisY.Minimum - Offset;
				Value = Math.Round(Value, 1);
				if (Value < MyLiveChart.ChartAreas[0].AxisY.Maximum)
					MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
			}
			catch { }

			return MyLiveChart.ChartAreas[0].AxisY.Minimum;
		}

		/// <summary>
		/// Moves the X-axis start forward by a step chosen from the current X span, then rounds to
		/// a whole point. Nothing here checks the new start against the maximum.
		/// </summary>
		public double LiveChartTimeOriginPlus() // BETTER
		{
			double Span = MyLiveChart.ChartAreas[0].AxisX.Maximum - MyLiveChart.ChartAreas[0].AxisX.Minimum;
			double Offset;
			if (Span > 3000)
				Offset = 1000;
			else if (Span > 1000)
				Offset = 100;
			else if (Span > 500)
				Offset = 50;
			else if (Span > 100)
				Offset = 20;
			else if (Span > 20)
				Offset = 5;
			else if (Span > 10)
				Offset = 2;
			else if (Span > 1)
				Offset = 1;
			else
				Offset = 0;
			MyLiveChart.ChartAreas[0].AxisX.Minimum = MyLiveChart.ChartAreas[0].AxisX.Minimum + Offset;
			MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);

			return MyLiveChart.ChartAreas[0].AxisX.Minimum;
		}

		/// <summary>
		/// Moves the X-axis start back by the same span-based step; nothing here clamps it at zero.
		/// </summary>
		public double LiveChartTimeOriginMinus() // BETTER
		{
			double Span = MyLiveChart.ChartAreas[0].AxisX.Maximum - MyLiveChart.ChartAreas[0].AxisX.Minimum;
			double Offset;
			if (Span > 3000)
				Offset = 1000;
			else if (Span > 1000)
				Offset = 100;
			else if (Span > 500)
				Offset = 50;
			else if (Span > 100)
				Offset = 20;
			else if (Span > 20)
				Offset = 5;
			else if (Span > 10)
				Offset = 2;
			else if (Span > 1)
				Offset = 1;
			else
				Offset = 0;
			MyLiveChart.ChartAreas[0].AxisX.Minimum = MyLiveChart.ChartAreas[0].AxisX.Minimum - Offset;
			MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);

			return MyLiveChart.ChartAreas[0].AxisX.Minimum;
		}

		/// <summary>
		/// Resets the X-axis start to the first point and returns it.
		/// </summary>
		public double ZeroChartOrigin()
		{
			MyLiveChart.ChartAreas[0].AxisX.Minimum = 0;
			return MyLiveChart.ChartAreas[0].AxisX.Minimum;
		}

        /// <summary>
        /// Writes the token 1329 to member 34 as a WideEnum through WriteModelClassMember. Member
        /// 34 is the one the "Control via" row reads, and ControlSensorToString labels 1329 "Wafer
        /// TC".
        /// </summary>
        public void SetControlToRefTC()
        {
            WriteModelClassMember(34, 1329f, "WideEnum", 0);
        }

        /// <summary>
        /// Writes the token 2057 to member 34 through the same WideEnum path.
        /// </summary>
        public void SetControlToTwoWire()
        {
            WriteModelClassMember(34, 2057f, "WideEnum", 0);
        }
	}
}
