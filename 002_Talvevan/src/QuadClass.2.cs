/*
 * Runs the four-zone live monitor: it finds PGL devices for zones 1 to 4, polls their parameters
 * over Watbus, UDP or Modbus TCP, and shows them in two live grids, a trend chart and a
 * calibration grid. The constructor builds and cross-links the model, Ats, protection and logging
 * objects. Setup prepares the charts once the form has assigned them, and Start binds everything
 * to the lowest-zone device and enables the timers. PollingTimer advances the poll one step per
 * tick while GuiTimer redraws every 500 ms. Edited grid cells turn red, WriteNewLiveGrid sends
 * them, and a read-back restores them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using DataVisualization = System.Windows.Forms.DataVisualization;
using Talvevan.EZZone.Watbus;
using Talvevan.IxvaTix;
using Talvevan.Comms;
using Talvevan.Services;
using ModbusProtocol;

namespace Talvevan
{
    /// <summary>
    /// Holds all state for one monitor session. The two timer handlers run on the UI thread because
    /// both timers are Windows Forms timers.
    /// </summary>
    public class QuadClass
    {
        #region Declarations

        /// <summary>
        /// Marker stored in RowPropertiesClass.Access for display-only rows, while editable rows
        /// store 0. The second pass of RefreshMonitorGrid greys the Show cell and locks the Inner13
        /// and Inner24 cells of every row carrying this value.
        /// </summary>
        private const byte READ_ONLY = 0xff;
        public int Zones = 8;
        /// <summary>
        /// Transaction manager of the lowest-zone device. It is set in Start and refreshed on each
        /// Watbus tick, and every Transaction this class builds itself is queued through it,
        /// including those aimed at other zone devices.
        /// </summary>
        public TransactionManagerClass TransManagerRef = null;
        /// <summary>
        /// Must be assigned before Start. GetCurrentDevice and NumberOfIxvaTixs search its
        /// DevicesRef list on every call.
        /// </summary>
        public DiscoveryServiceClass DiscoveredDevices;
        public List<DeviceClass> AllDevices = null;
        /// <summary>
        /// Steps the device poll. It starts at 2000 ms, and each tick resets Interval by connection
        /// type and, in Watbus mode, by transmit queue depth.
        /// </summary>
        private Timer PollingTimer;
        /// <summary>
        /// Redraws the live grids, the chart and the cal grid every 500 ms. MonitorChartSetMinTime
        /// also reads this interval to turn elapsed seconds into a count of ticks.
        /// </summary>
        private Timer GuiTimer;
        /// <summary>
        /// Step of the current device's poll cycle: 0 to 7, plus the default step that moves on to
        /// the next device. It is set to 100 to force that move when the slot is empty.
        /// </summary>
        private int PollingItem = 0;
        /// <summary>
        /// Position in IxvaTixList of the next device whose class 129 instance 1 DoPollAllZones
        /// reads. It wraps to 0 at the list count.
        /// </summary>
        private int AllZonesIndex = 0;
        /// <summary>
        /// Eight entries, two per zone device (instances A and B). The Ats pairs, RtoT, Sources,
        /// Metrology and the Model Type and Control via grid rows all index into this same list.
        /// </summary>
        public List<ModelPidClass> ModelPid;
        public PowerDeliveryClass PowerDelivery;
        public RtoTClass RtoT;
        public byte ChannelIndex = 1; //For Cal, Used in Gui
        public List<AtsClass> Ats;
        public CalibrateClass Cal;
        public SpScalingClass SpScaling;
        public SourcesClass Sources;
        public MetrologyClass Metrology;
        public List<ProtectionClass> Protection;
        public FaultsClass Faults;
        /// <summary>
        /// The chart and grids are assigned by the form. Setup and the GUI timer use them without
        /// null checks, so they must be set before Setup and Start.
        /// </summary>
        public DataVisualization.Charting.Chart MyLiveChart;
        public DataGridView MyLiveGrid12;
        public DataGridView MyLiveGrid34;
        public DataGridView MyCalGrid;
        public DataGridView TcrGrid;
        public DataGridView AutoCalGrid;
        public List<DataGridView> MyPrintGrids;
        public QuadLoggingClass Logging;
        public OnLineDictionaryClass OnLineDictionary;
        public List<DeviceClass> IxvaTixList;
        public AllZonesGuiClass AllZonesGui;
        public QuadColumnsClass Columns;
        //Column mappings
        public ModbusPollingClass ModbusPolling;
        /// <summary>
        /// Created in Start, and only in UDP mode.
        /// </summary>
        public WatbusUDPClass Udp;
        /// <summary>
        /// Holds "UDP", "ModbusTcp" or "Watbus", fixed in the constructor. It selects the poll path
        /// in Start and PollingTimer_Tick and the write path in WriteCell.
        /// </summary>
        private string ConnectionType;

        /// <summary>
        /// Slot in PGDevices that WatbusPolling is working on. It runs 0 to 3, or 0 to 1 when
        /// FeatureSet.Dual is set.
        /// </summary>
        public byte CurrentDeviceIndex = 0;
        public byte CurrentPdoDeviceIndex = 0;
        /// <summary>
        /// One chart-visibility flag per zone device. RefreshMonitorChart maps flags 0 and 1 to
        /// grid 12 and flags 2 and 3 to grid 34, and clears flags 2 and 3 in Dual mode.
        /// </summary>
        public List<bool> ShowChecked = new List<bool>();
        /// <summary>
        /// Four slots for zones 1 to 4. The constructor fills them with placeholder devices so
        /// indexing works before discovery, and GetCurrentDevice replaces each slot with the
        /// discovered PGL of that zone, or null.
        /// </summary>
        public List<DeviceClass> PGDevices = new List<DeviceClass>();
        private byte PollingPrintNumber = 1;
        private bool StartingUp = true;
        public byte NumberOfPrints = 8;
        public byte SelectedZoneNumber = 1;
        private bool PullingQueueDown = false;
        #endregion

        /// <summary>
        /// Builds every sub-object and links the shared ones, so Logging, Sources, Metrology and
        /// RtoT all work on the same ModelPid, Ats and Protection lists. The grids and charts do
        /// not exist yet; Setup and the form assign them later.
        /// </summary>
        public QuadClass()
        {
            Columns = new QuadColumnsClass();
            ModelPid = new List<ModelPidClass>();
            PowerDelivery = new PowerDeliveryClass();
            RtoT = new RtoTClass();
            Ats = new List<AtsClass>();
            SpScaling = new SpScalingClass();
            Logging = new QuadLoggingClass();
            Faults = new FaultsClass();
            Protection = new List<ProtectionClass>();
            Sources = new SourcesClass();
            Metrology = new MetrologyClass();

            // UDP streaming takes precedence. Modbus TCP is chosen only when the marker file
            // exists, and File.Exists resolves this relative path against the process's current
            // directory, so the working directory decides the mode.
            if (FeatureSet.UdpStreaming)
                ConnectionType = "UDP";
            else if (System.IO.File.Exists("ModbusTCP/Enabled.txt"))
                ConnectionType = "ModbusTcp";
            else
                ConnectionType = "Watbus";
            // PGDevices and ShowChecked both get exactly four entries, matching the fixed zone
            // slots 0 to 3 used everywhere else.
            while (PGDevices.Count < 4)
            {
                PGDevices.Add(new DeviceClass());
                ShowChecked.Add(false);
            }
            // Creates the eight ModelPid objects with their index and hands RtoT the same objects,
            // so RtoT, the grid and the Ats pairs all refer to one set.
            for (byte i = 0; i < 8; i++) //for the Run curves workbench page
            {
                ModelPid.Add(new ModelPidClass(i));
                RtoT.ModelPidRef[i] = ModelPid[i]; //for initialization of built in ratio table currents
            }
            // Each Ats object gets the two ModelPid entries of one device: Ats[i] zone 0 takes
            // ModelPid[2i] and zone 1 takes ModelPid[2i+1]. For example, Ats[2] takes entries 4
            // and 5.
            for (byte i = 0; i < 4; i++) //Pair same zone Ats/RtoT
            {
                Ats.Add(new AtsClass());
                Ats[i].AtsZone[0].ModelPidRef = ModelPid[i * 2];
                Ats[i].AtsZone[1].ModelPidRef = ModelPid[(i * 2) + 1];
            }
            // One ProtectionClass per zone device. Start binds all four to the lowest-zone device,
            // and ReadDioResponse indexes them by transaction address minus one.
            Protection.Add(new ProtectionClass());
            Protection.Add(new ProtectionClass());
            Protection.Add(new ProtectionClass());
            Protection.Add(new ProtectionClass());


            RtoT.LoggingSensors = Sources.LoggingSensor;
            MyPrintGrids = new List<DataGridView>();
            // Logging gets a back reference to this object plus the shared Ats, Protection and
            // Metrology objects.
            Logging.Quad = this;
            Logging.Ats = Ats;
            Logging.Protection = Protection;
            Logging.Metrology = Metrology;

            Sources.Ats = Ats;
            Sources.ModelPid = ModelPid;
            Metrology.ModelPid = ModelPid;
            AllZonesGui = new AllZonesGuiClass();
            AllZonesGui.Grid = null; //Wait until Setup() to assign it
            AllZonesGui.AllZonesChart = null; //Wait until Form run
            Cal = new CalibrateClass();

            // Neither timer is enabled here; Start enables both. As Windows Forms timers, their
            // Tick handlers run on the UI thread and may update grids and charts.
            PollingTimer = new Timer();
            PollingTimer.Interval = 2000;
            PollingTimer.Tick += new EventHandler(PollingTimer_Tick);
            GuiTimer = new Timer();
            GuiTimer.Interval =500;
            GuiTimer.Tick += new EventHandler(GuiTimer_Tick);
        }

        /// <summary>
        /// Both grid banks are refreshed before their chart series. RefreshMonitorGrid fills each
        /// row's Values and enables series by the Show checkbox; RefreshMonitorChart then plots
        /// those Values and narrows visibility by ShowChecked, so the chart pass has the final say.
        /// </summary>
        private void GuiTimer_Tick(object sender, System.EventArgs e)
        {
            RefreshMonitorGrid(MyLiveGrid12, 1);
            RefreshMonitorGrid(MyLiveGrid34, 2);
            RefreshMonitorChart(MyLiveGrid12, 1);
            RefreshMonitorChart(MyLiveGrid34, 2);
            RefreshCalGrid();
        }

        #region Setup
        /// <summary>
        /// Must run after the form has assigned MyLiveChart, MyLiveGrid12, MyLiveGrid34, TcrGrid
        /// and AutoCalGrid, since it uses them at once. Calling it twice attaches the CellEndEdit
        /// handlers twice.
        /// </summary>
        public void Setup()
        {
            // Clears any existing series, so only the ones RefreshMonitorGrid creates remain on
            // the live chart: four per grid row.
            MyLiveChart.Series.Clear();
            MyLiveChart.ChartAreas[0].AxisX.Title = "Time";
            MyLiveChart.ChartAreas[0].AxisY.Title = "Value";
            MyLiveGrid12.CellEndEdit += new DataGridViewCellEventHandler(MyLiveGrid12_CellEndEdit);
            MyLiveGrid34.CellEndEdit += new DataGridViewCellEventHandler(MyLiveGrid34_CellEndEdit);

            PowerDelivery.Setup();

            DataVisualization.Charting.Series MyXferChartSeries;

            // The Ats chart is optional. Its four series are added in the order current,
            // resistance, voltage, temperature, so they are Series[0] to Series[3]; only
            // resistance uses the secondary Y axis.
            if (Ats[0].Chart != null)
            {
                Ats[0].Chart.Series.Clear();
                MyXferChartSeries = new DataVisualization.Charting.Series();
                MyXferChartSeries.ChartType = DataVisualization.Charting.SeriesChartType.FastLine;

                MyXferChartSeries.Color = System.Drawing.Color.Purple;
                MyXferChartSeries.LegendText = "Heater Current";

                Ats[0].Chart.Series.Add(MyXferChartSeries);
                MyXferChartSeries = new DataVisualization.Charting.Series();
                MyXferChartSeries.ChartType = DataVisualization.Charting.SeriesChartType.FastLine;
                MyXferChartSeries.Color = System.Drawing.Color.Blue;
                MyXferChartSeries.LegendText = "Heater Resistance";
                MyXferChartSeries.YAxisType = DataVisualization.Charting.AxisType.Secondary;
                Ats[0].Chart.ChartAreas[0].AxisY2.Title = "Resistance";
                Ats[0].Chart.Series.Add(MyXferChartSeries);
                MyXferChartSeries = new DataVisualization.Charting.Series();
                MyXferChartSeries.ChartType = DataVisualization.Charting.SeriesChartType.FastLine;
                MyXferChartSeries.Color = System.Drawing.Color.DarkGreen;
                MyXferChartSeries.LegendText = "Heater Voltage";
                Ats[0].Chart.Series.Add(MyXferChartSeries);
                MyXferChartSeries = new DataVisualization.Charting.Series();
                MyXferChartSeries.ChartType = DataVisualization.Charting.SeriesChartType.FastLine;
                MyXferChartSeries.Color = System.Drawing.Color.DarkRed;
                MyXferChartSeries.LegendText = "Heater Temp";
                Ats[0].Chart.Series.Add(MyXferChartSeries);
            }

            RtoT.TcrGrid = TcrGrid;
            RtoT.AutoCalGrid = AutoCalGrid;
            RtoT.Setup(8);
            SpScaling.Setup();
            AllZonesGui.Setup();
        }

        #endregion
        #region Events
        /// <summary>
        /// CellEndEdit fires when the user leaves an edited cell. The column and row index go to
        /// the marking logic for this bank.
        /// </summary>
        private void MyLiveGrid12_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            CellEdited12(e.ColumnIndex, e.RowIndex);
        }
        private void MyLiveGrid34_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            CellEdited34(e.ColumnIndex, e.RowIndex);
        }
        /// <summary>
        /// Marks a value cell red, as a pending write, when its row label in column 0 is one of the
        /// editable parameters. A cell that is already orange stays orange: its write has been sent
        /// and the read-back is still out. Red is the signal the rest of the class keys on:
        /// RefreshMonitorGrid stops overwriting red cells, WriteNewLiveGrid sends them, and
        /// UndoPending clears them.
        /// </summary>
        private void CellEdited12(Int32 Col, Int32 Row)
        {
            // Only columns to the right of Units hold per-device values. Edits in the label or
            // units column, or anything left of them, are ignored.
            if (Col > Columns.Units)
            {
                if (MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Set Point" ||
                    MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Shift Integral" ||
                    MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Use Ratio Table" ||
                    MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Power Offset" ||
                    MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "PropBand" ||
                    MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Integral" ||
                    MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Derivative" ||
                    MyLiveGrid12.Rows[Row].Cells[0].Value.ToString() == "Trip Level")
                    if (MyLiveGrid12.Rows[Row].Cells[Col].Style.ForeColor != System.Drawing.Color.Orange)
                       MyLiveGrid12.Rows[Row].Cells[Col].Style.ForeColor = System.Drawing.Color.Red;
            }
        }
        /// <summary>
        /// Applies the same rule as CellEdited12 to the grid for zones 3 and 4.
        /// </summary>
        private void CellEdited34(Int32 Col, Int32 Row)
        {
            if (Col > Columns.Units)
            {
                if (MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Set Point" ||
                    MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Shift Integral" ||
                    MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Power Offset" ||
                    MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Use Ratio Table" ||
                    MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "PropBand" ||
                    MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Integral" ||
                    MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Derivative" ||
                    MyLiveGrid34.Rows[Row].Cells[0].Value.ToString() == "Trip Level")
                    if (MyLiveGrid34.Rows[Row].Cells[Col].Style.ForeColor != System.Drawing.Color.Orange) 	
                        MyLiveGrid34.Rows[Row].Cells[Col].Style.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// CommitEdit pushes the in-progress value into the cell at once. Otherwise a DataGridView
        /// checkbox commits its new state only when the cell loses focus.
        /// </summary>
        private void MyLiveGrid_CellContentClick12(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            MyLiveGrid12.CommitEdit(System.Windows.Forms.DataGridViewDataErrorContexts.Commit);
        }
        private void MyLiveGrid_CellContentClick34(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            MyLiveGrid34.CommitEdit(System.Windows.Forms.DataGridViewDataErrorContexts.Commit);
        }
        private void MyLiveGrid_GotFocus(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region Fault Detect

        /// <summary>
        /// Writes 1 as a byte to class 129 member 44, instance 1, on each zone slot that holds a
        /// device. Slots left null by discovery are skipped, and WriteModelClassMember also drops
        /// the write when the device has no connection.
        /// </summary>
        public void ClearFaults()
        {
            for (int i = 0; i < 4; i++)
                if (PGDevices[i] != null)
                    WriteModelClassMember(44, 1.0f, "Byte", 1, PGDevices[i]);
        }

        #endregion

        #region HighLevel Methods
        /// <summary>
        /// Rebuilds all four PGDevices slots from discovery on every call. Slot n-1 gets the PGL
        /// whose Watbus zone is n, or null, and the lowest-zone device present is returned. For
        /// example, with PGLs at zones 2 and 4 only, the slots become null, dev2, null, dev4 and
        /// dev2 is returned. Find takes the first match, so only one device per zone is used.
        /// </summary>
        private DeviceClass GetCurrentDevice()
        {
            PGDevices[0] = DiscoveredDevices.DevicesRef.Find(x =>(x.Type == "PGL") && (x.WatbusDevice.zone == 1));
            PGDevices[1] = DiscoveredDevices.DevicesRef.Find(x => (x.Type == "PGL") && (x.WatbusDevice.zone == 2));
            PGDevices[2] = DiscoveredDevices.DevicesRef.Find(x => (x.Type == "PGL") && (x.WatbusDevice.zone == 3));
            PGDevices[3] = DiscoveredDevices.DevicesRef.Find(x => (x.Type == "PGL") && (x.WatbusDevice.zone == 4));

            if (PGDevices[0] != null) return (PGDevices[0]);
            else if (PGDevices[1] != null) return (PGDevices[1]);
            else if (PGDevices[2] != null) return (PGDevices[2]);
            else if (PGDevices[3] != null) return (PGDevices[3]);
            else return (null);
        }

        /// <summary>
        /// Counts PGL and PED devices and keeps them in IxvaTixList, which DoPollAllZones
        /// indexes.
        /// </summary>
        private int NumberOfIxvaTixs()
        {
            IxvaTixList = DiscoveredDevices.DevicesRef.FindAll(x => (x.Type == "PGL") || (x.Type == "PED"));
            return (IxvaTixList.Count);
        }

        /// <summary>
        /// Binds the subsystems to the lowest-zone device, queues the first cal reads, sets up
        /// protection and starts both timers. With no PGL in zones 1 to 4 it returns at once and
        /// starts nothing, so it can be called again later. In ModbusTcp mode ModbusPolling must be
        /// assigned beforehand, since this class never creates it.
        /// </summary>
        public void Start()
        {
            var Device = GetCurrentDevice();
            if (Device == null) return;
            // UDP mode enrolls all four slots, including any that GetCurrentDevice left null, and
            // starts the UDP task. Watbus mode needs no start call here because PollingTimer
            // drives it.
            if (ConnectionType == "UDP")
            {
                Udp = new WatbusUDPClass();
                foreach (var dev in PGDevices)
                {
                    Udp.EnrollDevice(dev);
                }
                Udp.StartTaskMethod();
            }
            else if (ConnectionType == "ModbusTcp")
            {
                ModbusPolling.Start();
            }
            // Every subsystem is pointed at the same device, the lowest zone found. Other zones
            // are reached only through PGDevices in the polling and grid code.
            TransManagerRef = Device.TransManagerRef;
            PowerDelivery.TransManagerRef = TransManagerRef;
            PowerDelivery.Device = Device;
            Cal.Device = Device;
            SpScaling.TransManagerRef = TransManagerRef;
            SpScaling.DeviceRef = Device;
            Ats[0].Device = Device;
            // Queues reads of both cal channels, instances 1 and 2 of class 211, so the cal grid
            // has data from the start.
            DoPollCal(1, Device);
            DoPollCal(2, Device);
            Protection[0].DeviceRef = Device;
            Protection[1].DeviceRef = Device;
            Protection[2].DeviceRef = Device;
            Protection[3].DeviceRef = Device;
            Protection[0].Setup();
            Protection[1].Setup();
            Protection[2].Setup();
            Protection[3].Setup();

            // The timers start before the first PollAll. In Watbus mode the first regular tick
            // still waits the initial 2000 ms.
            PollingTimer.Enabled = true;
            GuiTimer.Enabled = true;
            if (ConnectionType == "Watbus")
            {
                PollAll();
            }
            // ChartStartTime is the zero point that MonitorChartSetMinTime measures from.
            ChartStartTime = DateTime.Now;

            Ats[0].Setup();
            Ats[1].Setup();
            Ats[2].Setup();
            Ats[3].Setup();
        }

        /// <summary>
        /// Stops stepping the poll and stops the Modbus poller. GuiTimer keeps running, so the
        /// grids and chart keep redrawing the last cached values. ModbusPolling is stopped whatever
        /// the connection type, so it must be assigned before Pause is used.
        /// </summary>
        public void Pause()
        {
            PollingTimer.Enabled = false;
            ModbusPolling.Stop();
        }

        /// <summary>
        /// Undoes Pause. Like Pause, it calls ModbusPolling in every connection mode.
        /// </summary>
        public void Resume()
        {
            PollingTimer.Enabled = true;
            ModbusPolling.Start();
        }
        #endregion
        #region Timer Methods

        /// <summary>
        /// UDP mode only sets the interval to 500 ms and does nothing else here. ModbusTcp mode
        /// copies newly read values into the devices once a second. Watbus mode refreshes the
        /// device slots, takes the lowest-zone device's transaction manager and runs one poll step.
        /// It then passes that device's class 129 member 43 instance 1 byte, which the live grid
        /// labels State, to Protection[0]. With no device found, it returns before any of that.
        /// </summary>
        private void PollingTimer_Tick(object sender, EventArgs e)
        {
            if (ConnectionType == "UDP")
            {
                PollingTimer.Interval = 500;
            }
            else if (ConnectionType == "ModbusTcp")
            {
                PollingTimer.Interval = 1000;
                ModbusPollingTransfer();
            }
            else
            {
                var Device = GetCurrentDevice();
                if (Device == null)
                    return;
                TransManagerRef = Device.TransManagerRef;
                WatbusPolling();
                Protection[0].DisplayModelState(Device.FindParamViaCMI(129, 43, 1).Value.Byte);
            }
            return;
        }

        //To maintain consistency with Watbus architecture, data is received and
        //the device objects reference lists are maintained.  This is done to avoid
        //special processing between the two systems until the implementation is understood.
        //When the system is stable, processing specific to Modbus lists can be created.

        private void ModbusPollingTransfer()
        {
            //Give each device the chance to receive data from ModbusPolling
            foreach (var dev in PGDevices)
            {
                // Matches every on-line element against each non-null device slot by zone.
                if (dev != null)
                {
                    //Does ModbusPolling have this device
                    foreach (var item in ModbusPolling.OnLineDictionary.OnLineElements)
                    {
                        if (item.Zone == dev.DeviceInfo.Zone)
                        {
                            // An element is copied only after ModbusPolling has read it and only
                            // while its MemberData is still unbound. MemberData is bound in the
                            // same step, so each element passes through this copy once and later
                            // passes skip it.
                            if (item.BeenRead)
                            {
                                if (item.MemberData == null)
                                {
                                    item.MemberData = dev.FindParamViaCMI(item.Class, item.Member, item.Instance);
                                    dev.AddReceivedDataToDevice(item.Class, item.Member, item.Instance, item.Value);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs one step of the round-robin Watbus poll and sets the next tick's interval from the
        /// transmit queue depth. Each device takes nine ticks: eight reads (model 1 and 2, Ats 1
        /// and 2, metrology, model 1 and 2 again, and last protection 1 and 2 with the effort
        /// limits, the scaling table and one controller's all-zones values) and one tick that moves
        /// on without reading. At 70 ms with four devices a full pass is 36 ticks, about 2.5 s. In
        /// Dual mode only devices 0 and 1 are polled, which is 18 ticks, about 1.3 s.
        /// </summary>
        private void WatbusPolling()
        {
            // Before stepping, the current slot's transmit queue depth sets the delay until the
            // next step, so a backlog slows the poll. For example, 150 queued transactions give
            // 500 ms and 40 give 70 ms.
            DeviceClass Device = PGDevices[CurrentDeviceIndex];
            if (Device != null)
            {
                // Above 300 queued, the backlog is cut to 4 by dequeuing and discarding
                // transactions, and the interval is left as it was. The drain goes through
                // TransManagerRef, which the tick set from the lowest-zone device.
                if (Device.TransManagerRef.WatbusClient.TxQueue.Count > 300)
                {

                    while (TransManagerRef.WatbusClient.TxQueue.Count > 4)
                    {
                        Transaction RemoveTx;
                        if (TransManagerRef.WatbusClient.TxQueue.TryDequeue(out RemoveTx))
                        {
                        }
                    }
                }
                else if (Device.TransManagerRef.WatbusClient.TxQueue.Count > 200)
                    PollingTimer.Interval = 1000;
                else if (Device.TransManagerRef.WatbusClient.TxQueue.Count > 100)
                    PollingTimer.Interval = 500;
                else if (Device.TransManagerRef.WatbusClient.TxQueue.Count > 50)
                    PollingTimer.Interval = 200;
                else
                {
                    if (Device.ConnectionType == "WatbusEthernet")
                        PollingTimer.Interval = 70;
                    else
                        PollingTimer.Interval = 70;
                }
            }
            else
            {
                // An empty slot gets a short 50 ms interval, and PollingItem 100 sends it straight
                // to the default branch, so a missing zone costs a single tick.
                PollingTimer.Interval = 50;
            }
            if (Device == null) PollingItem = 100;
            switch (PollingItem)
            {
                // Steps 0 to 7 each issue one group of reads for the current device and advance
                // PollingItem by one.
                case 0:
                    DoPollModel(1, Device);
                    PollingItem++;
                    break;
                case 1:
                    DoPollModel(2, Device);
                    PollingItem++;
                    break;
                case 2:
                    DoPollAts(1,  Device);
                    PollingItem++;
                    break;
                case 3:
                    DoPollAts(2, Device);
                    PollingItem++;
                    break;
                case 4:
                    DoPollMetrology(Device);
                    PollingItem++;
                    break;
                case 5:
                    DoPollModel(1, Device);
                    PollingItem++;
                    break;
                case 6:
                    DoPollModel(2, Device);
                    PollingItem++;
                    break;
                // Step 7 reads protection (class 132) and effort limit (class 128) for both
                // instances, plus the SpScaling table given by SpScaling.EditTable. It also does
                // one all-zones read, which walks IxvaTixList independently of CurrentDeviceIndex.
                case 7:
                    DoPollProtection(1, Device);
                    DoPollProtection(2, Device);
                    DoPollEffortLimit(1, Device);
                    DoPollEffortLimit(2, Device);
                    SpScaling.DoPoll(Device, SpScaling.EditTable);
                    DoPollAllZones();
                    PollingItem++;
                    break;

                // Moves to the next slot and restarts at step 0. Wrapping back to slot 0 marks the
                // end of a full pass and clears StartingUp.
                default: //Next Polling item
                    CurrentDeviceIndex++;
                    if (FeatureSet.Dual)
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
                    PollingItem = 0;
                    break;
            }
        }

        /// <summary>
        /// Initial read burst. In ModbusTcp mode it copies whatever the poller already has;
        /// otherwise it queues model (class 129) and Ats (class 133) reads for instances 0 and 1 of
        /// the lowest-zone device. Start calls it only in Watbus mode.
        /// </summary>
        private void PollAll()
        {
            if (ConnectionType== "ModbusTcp")
            {
                ModbusPollingTransfer();
            }
            else
            {
                //First time thru
                for (byte i = 0; i < 2; i++)
                {
                    DoPollModel(i, GetCurrentDevice());
                    DoPollAts(i, GetCurrentDevice());
                }
            }
        }
        #endregion

        /// <summary>
        /// Passes the lowest-zone device and TransManagerRef to Cal. The GetCurrentDevice call also
        /// refreshes every PGDevices slot.
        /// </summary>
        public void ToggleCalEnable()
        {
            var Device = GetCurrentDevice();
            Cal.ToggleCalEnable(TransManagerRef, Device);
        }

        /// <summary>
        /// Same device choice as ToggleCalEnable, used for the legacy cal transfer.
        /// </summary>
        public void TransferLegacyCal()
        {
            var Device = GetCurrentDevice();
            Cal.TransferLegacyCal(TransManagerRef, Device);
        }
        #region Subroutines
        /// <summary>
        /// Appends one point per series on each call, stamped with the time of day as hh:mm:ss
        /// text. The values come from what RefreshMonitorGrid just stored in each row's
        /// RowPropertiesClass. A series is visible only when both the row's Show checkbox and the
        /// device's ShowChecked flag are set.
        /// </summary>
        private void RefreshMonitorChart(DataGridView Grid, int Bank)
        {
            DataVisualization.Charting.Series MyXferChartSeries;
            // Show[i] is the visibility flag for series i of a row. Series 0 and 1 are instances A
            // and B of the bank's first device; series 2 and 3 are those of its second device.
            List<bool> Show = new List<bool>() {false, false, false, false };

            // Dual mode has only two devices, so the flags for zones 3 and 4 are forced off and
            // grid 34 never shows a series.
            if (FeatureSet.Dual)
            {
                ShowChecked[2] = false;
                ShowChecked[3] = false;
            }
            string MyTimeOfDay = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
            // Bank 1 takes flags 0 and 1, and bank 2 takes flags 2 and 3. For example, ShowChecked
            // of true, false, true, false shows series 0 and 1 in both banks.
            if (Bank == 1)
            {
                Show[0] = ShowChecked[0];
                Show[1] = ShowChecked[0];
                Show[2] = ShowChecked[1];
                Show[3] = ShowChecked[1];
            }
            else
            {
                Show[0] = ShowChecked[2];
                Show[1] = ShowChecked[2];
                Show[2] = ShowChecked[3];
                Show[3] = ShowChecked[3];
            }
            foreach (DataGridViewRow Row in Grid.Rows)
            {
                // Rows without a RowPropertiesClass tag have no series to feed.
                if (!(Row.Tag is RowPropertiesClass)) continue;
                RowPropertiesClass Prop = (RowPropertiesClass)Row.Tag;
                for (int i = 0; i < 4; i++)
                {
                    MyXferChartSeries = Prop.Series[i];
                    if (MyXferChartSeries == null) continue;
                    // Once a series holds more than 8*60*60 = 28,800 points, the oldest point is
                    // removed before the new one is added, so the count stays at 28,801. At one
                    // point per 500 ms tick that is four hours of history.
                    if (MyXferChartSeries.Points.Count > (8*60*60))
                    {
                        MyXferChartSeries.Points.RemoveAt(0);
                    }
                    // Only rows typed "Single", "Float", "Int32" or "Byte" get a point, so the
                    // "WideEnum" Power Available row and the "UDINT" PWM Status row add nothing.
                    // The Int32 and Byte casts truncate the stored float, so 3.7 plots as 3.
                    if (Prop.DataType == "Single" || Prop.DataType == "Float")
                    {
                        float MyValue = Prop.Values[i];
                        MyXferChartSeries.Points.AddXY(MyTimeOfDay, MyValue);
                    }
                    else if (Prop.DataType == "Int32")
                    {
                        int MyValue = (int)Prop.Values[i];
                        MyXferChartSeries.Points.AddXY(MyTimeOfDay, MyValue);
                    }
                    else if (Prop.DataType == "Byte")
                    {
                        byte MyValue = (byte)Prop.Values[i];
                        MyXferChartSeries.Points.AddXY(MyTimeOfDay, MyValue);
                    }
                    // Series i is shown only when the row's Show checkbox is ticked and Show[i] is
                    // true; any other combination hides it.
                    DataGridViewCheckBoxCell Checkbox = (DataGridViewCheckBoxCell) Row.Cells[Columns.Show];
                    {
                        if (Convert.ToBoolean(Checkbox.Value))
                        {
                            if (Show[i]) MyXferChartSeries.Enabled = true;
                            else
                                MyXferChartSeries.Enabled = false;

                        }
                        else
                        {
                            MyXferChartSeries.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set in Start. It marks the zero of the time axis used by MonitorChartSetMinTime.
        /// </summary>
        private DateTime ChartStartTime;

        private void SetupMonitorGrid()
        {
        }
        /// <summary>
        /// Formats one cached parameter for a grid cell, and the number of dashes tells the failure
        /// level: "-" means no device in the slot, "--" means parameter not found, and "---" means
        /// no data type yet. REAL values use Format, and ENUM and WIDE_ENUM values give their enum
        /// text. Other types are shown in hex when Format contains X, so "X8" turns 31 into
        /// "0000001F"; otherwise the device's own string is used.
        /// </summary>
        public string GetValueString(int DeviceNr, byte Class, byte Member, byte Instance, string Format)
        {
            // DeviceNr is 1-based, so device 3 is PGDevices[2]. Values outside 1 to 4 make the
            // list indexer throw, and the same holds for every GetValue method and ParamExists
            // below.
            DeviceClass Device = PGDevices[DeviceNr - 1];
            if (Device == null)
                return "-";
            MemberDataClass MyMember = Device.FindParamViaCMI(Class, Member, Instance);
            if (MyMember == null)
                return "--";
            if (MyMember.Value.DataType == null)
                return "---";

            if (MyMember.Value.DataType == "REAL")       //Print F3, other values, use X which is Hex
                return MyMember.Value.Float.ToString(Format);
            else if (MyMember.Value.DataType == "WIDE_ENUM" || MyMember.Value.DataType == "ENUM")
                return MyMember.Value.EnumString;
            else if (Format.ToUpper().Contains("X"))
               return MyMember.Value.UInt32.ToString(Format);
            else
                return MyMember.Value.String;
         }
        /// <summary>
        /// Returns 0 both for a missing device and for a missing parameter, so callers cannot tell
        /// a missing value from a real reading of 0.
        /// </summary>
        public float GetValueFloat(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            DeviceClass Device = PGDevices[DeviceNr - 1];
            if (Device == null)
                return 0.0f;
            MemberDataClass MyMember = Device.FindParamViaCMI(Class, Member, Instance);
            if (MyMember == null)
                return 0.0f;
            return MyMember.Value.Float;
        }
        /// <summary>
        /// Same lookup as GetValueFloat, returning the byte view of the value, or 0 when it is
        /// absent.
        /// </summary>
        public byte GetValueByte(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            DeviceClass Device = PGDevices[DeviceNr - 1];
            if (Device == null)
                return 0;
            MemberDataClass MyMember = Device.FindParamViaCMI(Class, Member, Instance);
            if (MyMember == null)
                return 0;
            return MyMember.Value.Byte;
        }
        /// <summary>
        /// Same lookup, returning the 16-bit view; the Control via and Faults rows read their words
        /// through it.
        /// </summary>
        public UInt16 GetValueUInt16(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            DeviceClass Device = PGDevices[DeviceNr - 1];
            if (Device == null)
                return 0;
            MemberDataClass MyMember = Device.FindParamViaCMI(Class, Member, Instance);
            if (MyMember == null)
                return 0;
            return MyMember.Value.UInt16;
        }
        /// <summary>
        /// Same lookup, returning the 32-bit view; the Warnings and PWM Status rows read through
        /// it.
        /// </summary>
        public UInt32 GetValueUInt32(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            DeviceClass Device = PGDevices[DeviceNr - 1];
            if (Device == null)
                return 0;
            MemberDataClass MyMember = Device.FindParamViaCMI(Class, Member, Instance);
            if (MyMember == null)
                return 0;
            return MyMember.Value.UInt32;
        }

        /// <summary>
        /// Returns "0x" followed by eight upper-case hex digits, so 34 gives "0x00000022". Returns
        /// an empty string when the device or parameter is absent.
        /// </summary>
        public string GetValueHex32(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            DeviceClass Device = PGDevices[DeviceNr - 1];
            if (Device == null)
                return "";
            MemberDataClass MyMember = Device.FindParamViaCMI(Class, Member, Instance);
            if (MyMember == null)
                return "";
            return "0x" + MyMember.Value.UInt32.ToString("X8");
        }
        /// <summary>
        /// True when the device in slot DeviceNr minus 1 has that class, member and instance in its
        /// parameter table. RefreshMonitorGrid uses it to decide whether the optional Warnings and
        /// PWM Status rows are built.
        /// </summary>
        public bool ParamExists(int DeviceNr, byte Class, byte Member, byte Instance)
        {
            DeviceClass Device = PGDevices[DeviceNr - 1];
            if (Device == null)
                return false;
            MemberDataClass MyMember = Device.FindParamViaCMI(Class, Member, Instance);
            if (MyMember == null)
                return false;
            return true;
        }

        /// <summary>
        /// Rewrites every row of one live grid from the cached device values. Bank 1 shows devices
        /// 1 and 2 and bank 2 shows devices 3 and 4, with instance 1 in the Inner columns and
        /// instance 2 in the Outer columns. Rows are filled in a fixed order, so a row's position
        /// depends on which optional rows come before it. Editable rows leave red cells alone so a
        /// pending edit survives the 500 ms refresh.
        /// </summary>
        private void RefreshMonitorGrid(DataGridView MyLiveGrid, int GridBank)
        {
            DataVisualization.Charting.Series MyXferChartSeries;
            int RowCounter = 0;
            int gd;
            int z12ab, z34ab; //These are the 12 or 34 device numbers
            RowPropertiesClass MyProperties;
            Color MyColor = Color.Black;
            ModelPidClass MyPid = ModelPid[0]; //Get 1 for the Control sensor display, no label on Control Sensor

            try //protect from zero rows
            {
                //This is needed because the rows disappear around the edit controls.
                while (MyLiveGrid.Rows.Count < 25) //Set this at least as high as the number of rows that will be displayed
                {
                    // Grows the grid to at least 25 rows. Each row is tagged with a
                    // RowPropertiesClass that owns four chart series, one per device instance
                    // shown, and four Values slots. The most rows filled below is 23, when all
                    // three optional rows are present.
                    MyProperties = new RowPropertiesClass();
                    int LastRow = MyLiveGrid.Rows.Add();
                    for (int k = 0; k < 4; k++) //Two module pairs per Grid
                    {
                        MyXferChartSeries = new DataVisualization.Charting.Series();
                        MyXferChartSeries.ChartType = DataVisualization.Charting.SeriesChartType.FastLine;
                        MyXferChartSeries.Enabled = false;
                        MyLiveChart.Series.Add(MyXferChartSeries); //First add to the chart
                        MyProperties.Series.Add(MyXferChartSeries); //Also save the pointer
                        MyProperties.Values.Add(0.0f); //Add array elements so we don't have to test later
                    }
                    // Rows 6 and 8 start with Show ticked. Which quantities those rows hold
                    // depends on the optional rows: with the Warnings row present, they are Set
                    // Point and Ped TC Sensor.
                    if (LastRow == 6 || LastRow == 8)
                    {
                        MyLiveGrid.Rows[LastRow].Cells[Columns.Show].Value = true;
                    }
                    MyLiveGrid.Rows[LastRow].Tag = MyProperties;
                }

                //Zones 12
                if (GridBank == 2)
                {
                    //Zones 34
                    gd = 4;
                }
                else
                {
                    // gd is the bank's first ModelPid index, 0 or 4, so the Model Type and Control
                    // via tags read ModelPid[gd] to ModelPid[gd+3].
                    gd = 0;
                }
                if (GridBank == 2)
                {
                    //Zones 34
                    z12ab = 3;
                    z34ab = 4;
                }
                else
                {
                    // Bank 1 reads devices 1 and 2 and bank 2 reads devices 3 and 4. These numbers
                    // also end the chart legend texts, as in "Set Point3A".
                    z12ab = 1;
                    z34ab = 2;
                }
                // Power Available row. The four raw bytes of class 129 member 31 go into Values,
                // and each cell shows the formatted value on a background chosen by
                // LoadPowerAvailableAsColor.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Power Available";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "WideEnum";
                MyProperties.Access = READ_ONLY;
                MyProperties.Values[0] = GetValueByte(z12ab, 129, 31, 1);
                MyProperties.Values[1] = GetValueByte(z12ab, 129, 31, 2);
                MyProperties.Values[2] = GetValueByte(z34ab, 129, 31, 1);
                MyProperties.Values[3] = GetValueByte(z34ab, 129, 31, 2);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = GetValueString(z12ab, 129, 31, 1, "");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(z12ab, 129, 31, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = GetValueString(z12ab, 129, 31, 2, "");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(z12ab, 129, 31, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = GetValueString(z34ab, 129, 31, 1, "");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(z34ab, 129, 31, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = GetValueString(z34ab, 129, 31, 2, "");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.BackColor = LoadPowerAvailableAsColor(GetValueByte(z34ab, 129, 31, 2));
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                RowCounter++;

                // Real Monitor rows
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "State";
                // State row. Member 43 of each instance is shown as text by StateAsString and
                // coloured by ModelPid[0].StateAsColor in all four cells, and the raw byte is kept
                // in the cell Tag.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "WideEnum";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    StateAsString(GetValueByte(z12ab, 129, 43, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.BackColor =
                    ModelPid[0].StateAsColor(GetValueByte(z12ab, 129, 43, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag =
                    GetValueByte(z12ab, 129, 43, 1);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    StateAsString(GetValueByte(z12ab, 129, 43, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.BackColor =
                    ModelPid[0].StateAsColor(GetValueByte(z12ab, 129, 43, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag =
                    GetValueByte(z12ab, 129, 43, 2);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    StateAsString(GetValueByte(z34ab, 129, 43, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.BackColor =
                    ModelPid[0].StateAsColor(GetValueByte(z34ab, 129, 43, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag =
                    GetValueByte(z34ab, 129, 43, 1);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    StateAsString(GetValueByte(z34ab, 129, 43, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.BackColor =
                    ModelPid[0].StateAsColor(GetValueByte(z34ab, 129, 43, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag =
                    GetValueByte(z34ab, 129, 43, 2);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                RowCounter++;

                // Model Type row. Member 30 is shown through CurrentPrintTypeAsString, while the
                // cell Tags hold the locally kept CurrentPrintNumber of ModelPid[gd] to
                // ModelPid[gd+3], not the device value.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Model Type";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "WideEnum";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    CurrentPrintTypeAsString(GetValueByte(z12ab, 129, 30, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag =
                    ModelPid[gd].CurrentPrintNumber;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    CurrentPrintTypeAsString(GetValueByte(z12ab, 129, 30, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag =
                    ModelPid[gd + 1].CurrentPrintNumber;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    CurrentPrintTypeAsString(GetValueByte(z34ab, 129, 30, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag =
                    ModelPid[gd + 2].CurrentPrintNumber;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    CurrentPrintTypeAsString(GetValueByte(z34ab, 129, 30, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag =
                    ModelPid[gd + 3].CurrentPrintNumber;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                RowCounter++;

                // The colour of the Control via row, and of the Faults and Warnings rows after it,
                // depends only on ModelPid[0] in both banks. It is DarkGreen when that entry's
                // ControlSensor is 1329 (0x0531, which ControlSensorAsString names Wafer TC), and
                // DarkBlue otherwise.
                if (MyPid.ControlSensor == 1329)
                    MyColor = Color.DarkGreen;
                else
                    MyColor = Color.DarkBlue;
                // Control via row. Member 34 is read as a 16-bit value and named by
                // ControlSensorAsString, and the Tags hold each ModelPid's own ControlSensor.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Control via";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "WideEnum";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    ControlSensorAsString(GetValueUInt16(z12ab, 129, 34, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag =
                    ModelPid[gd].ControlSensor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    ControlSensorAsString(GetValueUInt16(z12ab, 129, 34, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag =
                    ModelPid[gd + 1].ControlSensor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    ControlSensorAsString(GetValueUInt16(z34ab, 129, 34, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag =
                    ModelPid[gd + 2].ControlSensor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    ControlSensorAsString(GetValueUInt16(z34ab, 129, 34, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag =
                    ModelPid[gd + 3].ControlSensor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                RowCounter++;

                // Faults row. Class 132 member 2 is listed bit by bit by FaultBitsDecoded, any
                // nonzero value turns the text red, and the raw word stays in the Tag.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Faults";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "Bits";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "ULong";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    FaultBitsDecoded(GetValueUInt16(z12ab, 132, 2, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor =
                    FaultTextColor(GetValueUInt16(z12ab, 132, 2, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag =
                    GetValueUInt16(z12ab, 132, 2, 1);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    FaultBitsDecoded(GetValueUInt16(z12ab, 132, 2, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor =
                    FaultTextColor(GetValueUInt16(z12ab, 132, 2, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag =
                    GetValueUInt16(z12ab, 132, 2, 2);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    FaultBitsDecoded(GetValueUInt16(z34ab, 132, 2, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor =
                    FaultTextColor(GetValueUInt16(z34ab, 132, 2, 1));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag =
                    GetValueUInt16(z34ab, 132, 2, 1);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    FaultBitsDecoded(GetValueUInt16(z34ab, 132, 2, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor =
                    FaultTextColor(GetValueUInt16(z34ab, 132, 2, 2));
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag =
                    GetValueUInt16(z34ab, 132, 2, 2);
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                RowCounter++;

                // The Warnings row exists only when device z12ab has class 132 member 83 instance
                // 1. When it is absent, every later row moves up by one.
                if (ParamExists(z12ab, 132, 83, 1))
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Warnings";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "ULong";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                        GetValueHex32(z12ab, 132, 83, 1);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.BackColor =
                        WarningTextColor(GetValueUInt32(z12ab, 132, 83, 1));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Tag =
                        GetValueUInt32(z12ab, 132, 83, 1);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                        GetValueHex32(z12ab, 132, 83, 2);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.BackColor =
                        WarningTextColor(GetValueUInt32(z12ab, 132, 83, 2));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Tag =
                        GetValueUInt32(z12ab, 132, 83, 2);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                        GetValueHex32(z34ab, 132, 83, 1);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.BackColor =
                        WarningTextColor(GetValueUInt32(z34ab, 132, 83, 1));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Tag =
                        GetValueUInt32(z34ab, 132, 83, 1);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                        GetValueHex32(z34ab, 132, 83, 2);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.BackColor =
                        WarningTextColor(GetValueUInt32(z34ab, 132, 83, 2));
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Tag =
                        GetValueUInt32(z34ab, 132, 83, 2);
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Show].ReadOnly = true;
                    MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                    RowCounter++;
                }

                // Set Point row, class 129 member 29, is editable. Access 0 and the ClassId and
                // MemberId stored here are what WriteNewLiveGrid uses to address the write. Series
                // colours and legends are reapplied on each refresh, so series 2 of bank 2 is
                // labelled "Set Point4A".
                MyColor = Color.Purple;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Set Point";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = 0;
                MyProperties.MemberId = 29;
                MyProperties.ClassId = 129;
                MyProperties.Values[0] = GetValueFloat(z12ab, 129, 29, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 129, 29, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 129, 29, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 129, 29, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Red;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.Orange;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.Brown;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.Purple;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                // A red cell holds the user's pending value and is not overwritten; other cells
                // get the device value to one decimal. Setting ReadOnly false on every refresh
                // undoes any lock a previous pass put on this row position while it held a
                // read-only quantity.
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                        GetValueString(z12ab, 129, 29, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                        GetValueString(z12ab, 129, 29, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                        GetValueString(z34ab, 129, 29, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                        GetValueString(z34ab, 129, 29, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;

                RowCounter++;

                MyColor = Color.Purple;
                MyColor = Color.DarkBlue;
                // Heater Filament row, class 129 member 38, read-only and shown to two decimals.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Heater Filament";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = READ_ONLY;
                MyProperties.Values[0] = GetValueFloat(z12ab, 129, 38, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 129, 38, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 129, 38, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 129, 38, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    GetValueString(z12ab, 129, 38, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    GetValueString(z12ab, 129, 38, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    GetValueString(z34ab, 129, 38, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    GetValueString(z34ab, 129, 38, 2, "F2");

                RowCounter++;

                MyColor = Color.Green;
                // Ped TC Sensor row, class 129 member 4, shown to two decimals. Its Item cell Tag
                // carries the type name "Float", as the State and Faults rows carry theirs.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Ped TC Sensor";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = READ_ONLY;
                MyProperties.Values[0] = GetValueFloat(z12ab, 129, 4, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 129, 4, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 129, 4, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 129, 4, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Blue;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.Purple;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.DarkGreen;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.Brown;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Tag = "Float";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    GetValueString(z12ab, 129, 4, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    GetValueString(z12ab, 129, 4, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    GetValueString(z34ab, 129, 4, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    GetValueString(z34ab, 129, 4, 2, "F2");
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                RowCounter++;

                MyColor = Color.DarkGreen;
                // Wafer TC Sensor row, class 129 member 67, read-only.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Wafer TC Sensor";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = READ_ONLY;
                MyProperties.Values[0] = GetValueFloat(z12ab, 129, 67, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 129, 67, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 129, 67, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 129, 67, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    GetValueString(z12ab, 129, 67, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    GetValueString(z12ab, 129, 67, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    GetValueString(z34ab, 129, 67, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    GetValueString(z34ab, 129, 67, 2, "F2");


                RowCounter++;

                // Heater Output row, class 129 member 28, in percent to one decimal.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Heater Output";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "%";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = READ_ONLY;
                MyProperties.Values[0] = GetValueFloat(z12ab, 129, 28, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 129, 28, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 129, 28, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 129, 28, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    GetValueString(z12ab, 129, 28, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    GetValueString(z12ab, 129, 28, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    GetValueString(z34ab, 129, 28, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    GetValueString(z34ab, 129, 28, 2, "F1");

                RowCounter++;

                int ChannelOdd = gd % 2;
                int IxvaTix = gd / 2;
                    // The PWM Status row exists only when device z12ab has class 133 member 94
                    // instance 1. Cells show the 32-bit word as "0x" plus eight hex digits, with a
                    // tooltip from DecodePWMBits. A missing device shows "0x-", because the prefix
                    // is put in front of GetValueString's dash.
                    if (ParamExists(z12ab, 133, 94, 1))
                    {
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "PWM Status";
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "Bits";
                        MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                        MyProperties.DataType = "UDINT";
                        MyProperties.Access = READ_ONLY;
                        MyProperties.Values[0] = GetValueUInt32(z12ab, 133, 94, 1);
                        MyProperties.Values[1] = GetValueUInt32(z12ab, 133, 94, 2);
                        MyProperties.Values[2] = GetValueUInt32(z34ab, 133, 94, 1);
                        MyProperties.Values[3] = GetValueUInt32(z34ab, 133, 94, 2);
                        MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                        MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                        MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                    MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                    MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                        MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                        MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                        MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";

                        MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value = "0x" +
                            GetValueString(z12ab, 133, 94, 1, "X8");
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value = "0x" +
                            GetValueString(z12ab, 133, 94, 2, "X8");
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value = "0x" +
                            GetValueString(z34ab, 133, 94, 1, "X8");
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value = "0x" +
                            GetValueString(z34ab, 133, 94, 2, "X8");
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ToolTipText = DecodePWMBits(GetValueUInt32(z12ab, 133, 94, 1));
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ToolTipText = DecodePWMBits(GetValueUInt32(z12ab, 133, 94, 2));
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ToolTipText = DecodePWMBits(GetValueUInt32(z34ab, 133, 94, 1));
                        MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ToolTipText = DecodePWMBits(GetValueUInt32(z34ab, 133, 94, 2));

                        RowCounter++;
                    }
                // Resistance row, class 133 member 52, shown to three decimals; the Current,
                // Voltage and Wattage rows below read members 49, 51 and 53 of the same class.
                MyColor = Color.Brown;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Resistance";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "Ohms";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = READ_ONLY;
                MyProperties.Values[0] = GetValueFloat(z12ab, 133, 52, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 133, 52, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 133, 52, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 133, 52, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    GetValueString(z12ab, 133, 52, 1, "F3");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    GetValueString(z12ab, 133, 52, 2, "F3");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    GetValueString(z34ab, 133, 52, 1, "F3");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    GetValueString(z34ab, 133, 52, 2, "F3");

                RowCounter++;

                // Current row, class 133 member 49, in amps.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Current";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "A";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = READ_ONLY;
                MyProperties.Values[0] = GetValueFloat(z12ab, 133, 49, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 133, 49, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 133, 49, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 133, 49, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    GetValueString(z12ab, 133, 49, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    GetValueString(z12ab, 133, 49, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    GetValueString(z34ab, 133, 49, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    GetValueString(z34ab, 133, 49, 2, "F2");

                RowCounter++;

                // Voltage row, class 133 member 51.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Voltage";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "V";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = READ_ONLY;
                MyProperties.Values[0] = GetValueFloat(z12ab, 133, 51, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 133, 51, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 133, 51, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 133, 51, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    GetValueString(z12ab, 133, 51, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    GetValueString(z12ab, 133, 51, 2, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    GetValueString(z34ab, 133, 51, 1, "F2");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    GetValueString(z34ab, 133, 51, 2, "F2");

                RowCounter++;
                // Wattage row, class 133 member 53, to one decimal.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Wattage";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "Watts";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = READ_ONLY;
                MyProperties.Values[0] = GetValueFloat(z12ab, 133, 53, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 133, 53, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 133, 53, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 133, 53, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    GetValueString(z12ab, 133, 53, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                    GetValueString(z12ab, 133, 53, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                    GetValueString(z34ab, 133, 53, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                    GetValueString(z34ab, 133, 53, 2, "F1");

                RowCounter++;

                // The Shift Integral row exists only with FeatureSet.FeedForward. It is editable
                // as member 78, but this method fills no text into its cells, and ReadCellResponse
                // blanks them after a write.
                if (FeatureSet.FeedForward)
                {
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Shift Integral";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "%";
                    MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                    MyProperties.DataType = "Float";
                    MyProperties.Access = 0;
                    MyProperties.MemberId = 78;
                    MyProperties.ClassId = 129;
                    MyProperties.Values[0] = GetValueFloat(z12ab, 129, 78, 1);
                    MyProperties.Values[1] = GetValueFloat(z12ab, 129, 78, 2);
                    MyProperties.Values[2] = GetValueFloat(z34ab, 129, 78, 1);
                    MyProperties.Values[3] = GetValueFloat(z34ab, 129, 78, 2);
                    MyProperties.Series[0].Color = System.Drawing.Color.Red;
                    MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                    MyProperties.Series[1].Color = System.Drawing.Color.Orange;
                    MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                    MyProperties.Series[2].Color = System.Drawing.Color.Brown;
                    MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                    MyProperties.Series[3].Color = System.Drawing.Color.Purple;
                    MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;

                    RowCounter++;
                }
                    // Rate row, class 129 member 17, in degrees per minute.
                    MyColor = Color.DarkGreen;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Rate";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C/min";
                    MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                    MyProperties.DataType = "Float";
                    MyProperties.Access = READ_ONLY;
                    MyProperties.Values[0] = GetValueFloat(z12ab, 129, 17, 1);
                    MyProperties.Values[1] = GetValueFloat(z12ab, 129, 17, 2);
                    MyProperties.Values[2] = GetValueFloat(z34ab, 129, 17, 1);
                    MyProperties.Values[3] = GetValueFloat(z34ab, 129, 17, 2);
                    MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                    MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                    MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                    MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                    MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                    MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                    MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                    MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                    MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                        GetValueString(z12ab, 129, 17, 1, "F2");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                        GetValueString(z12ab, 129, 17, 2, "F2");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                        GetValueString(z34ab, 129, 17, 1, "F2");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                        GetValueString(z34ab, 129, 17, 2, "F2");

                    RowCounter++;

                    // Ramping SP row, class 129 member 74.
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Ramping SP";
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "⁰C";
                    MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                    MyProperties.DataType = "Float";
                    MyProperties.Access = READ_ONLY;
                    MyProperties.Values[0] = GetValueFloat(z12ab, 129, 74, 1);
                    MyProperties.Values[1] = GetValueFloat(z12ab, 129, 74, 2);
                    MyProperties.Values[2] = GetValueFloat(z34ab, 129, 74, 1);
                    MyProperties.Values[3] = GetValueFloat(z34ab, 129, 74, 2);
                    MyProperties.Series[0].Color = System.Drawing.Color.Salmon;
                    MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                    MyProperties.Series[1].Color = System.Drawing.Color.DarkViolet;
                    MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                    MyProperties.Series[2].Color = System.Drawing.Color.SteelBlue;
                    MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                    MyProperties.Series[3].Color = System.Drawing.Color.DarkGreen;
                    MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                    MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                        GetValueString(z12ab, 129, 74, 1, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                        GetValueString(z12ab, 129, 74, 2, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                        GetValueString(z34ab, 129, 74, 1, "F1");
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                        GetValueString(z34ab, 129, 74, 2, "F1");

                    RowCounter++;
                MyColor = Color.Blue;
                // PropBand, Integral and Derivative, members 20, 21 and 22, follow the Set Point
                // pattern: editable, with red cells kept.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "PropBand";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "C";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = 0;
                MyProperties.MemberId = 20;
                MyProperties.ClassId = 129;
                MyProperties.Values[0] = GetValueFloat(z12ab, 129, 20, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 129, 20, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 129, 20, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 129, 20, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Red;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.Orange;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.Brown;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.Purple;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                        GetValueString(z12ab, 129, 20, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                         GetValueString(z12ab, 129, 20, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                         GetValueString(z34ab, 129, 20, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                         GetValueString(z34ab, 129, 20, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;

                RowCounter++;

                // Integral row, class 129 member 21, in seconds.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Integral";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "sec";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = 0;
                MyProperties.MemberId = 21;
                MyProperties.ClassId = 129;
                MyProperties.Values[0] = GetValueFloat(z12ab, 129, 21, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 129, 21, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 129, 21, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 129, 21, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Red;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.Orange;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.Brown;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.Purple;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                        GetValueString(z12ab, 129, 21, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                         GetValueString(z12ab, 129, 21, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                         GetValueString(z34ab, 129, 21, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                         GetValueString(z34ab, 129, 21, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;

                RowCounter++;
                // Derivative row, class 129 member 22, in seconds.
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value = "Derivative";
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Units].Value = "sec";
                MyProperties = (RowPropertiesClass)MyLiveGrid.Rows[RowCounter].Tag;
                MyProperties.DataType = "Float";
                MyProperties.Access = 0;
                MyProperties.MemberId = 22;
                MyProperties.ClassId = 129;
                MyProperties.Values[0] = GetValueFloat(z12ab, 129, 22, 1);
                MyProperties.Values[1] = GetValueFloat(z12ab, 129, 22, 2);
                MyProperties.Values[2] = GetValueFloat(z34ab, 129, 22, 1);
                MyProperties.Values[3] = GetValueFloat(z34ab, 129, 22, 2);
                MyProperties.Series[0].Color = System.Drawing.Color.Red;
                MyProperties.Series[0].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "A";
                MyProperties.Series[1].Color = System.Drawing.Color.Orange;
                MyProperties.Series[1].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z12ab + "B";
                MyProperties.Series[2].Color = System.Drawing.Color.Brown;
                MyProperties.Series[2].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "A";
                MyProperties.Series[3].Color = System.Drawing.Color.Purple;
                MyProperties.Series[3].LegendText = MyLiveGrid.Rows[RowCounter].Cells[Columns.Item].Value.ToString() + z34ab + "B";
                MyLiveGrid.Rows[RowCounter].DefaultCellStyle.ForeColor = MyColor;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Style.ForeColor != System.Drawing.Color.Red)
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].Value =
                    GetValueString(z12ab, 129, 22, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].Value =
                        GetValueString(z12ab, 129, 22, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer13].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].Value =
                        GetValueString(z34ab, 129, 22, 1, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Inner24].ReadOnly = false;
                if (MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Style.ForeColor != System.Drawing.Color.Red)
                    MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].Value =
                        GetValueString(z34ab, 129, 22, 2, "F1");
                MyLiveGrid.Rows[RowCounter].Cells[Columns.Outer24].ReadOnly = false;
                RowCounter++;

                MyColor = Color.Black;
            }
            catch
            {
            }
            // Second pass over all rows. Read-only rows get a grey Show cell and locked Inner13
            // and Inner24 cells, and each row's four series are enabled only when its Show box is
            // ticked. RefreshMonitorChart runs after this in the same tick and may hide some of
            // them again by ShowChecked.
            try
            {
                foreach (DataGridViewRow Row in MyLiveGrid.Rows)
                {
                    // The direct cast throws for a tag of another type, and the catch then ends
                    // this pass for the remaining rows.
                    RowPropertiesClass Properties = (RowPropertiesClass)Row.Tag;
                    if( Properties == null) continue;
                    if (Properties.Access == READ_ONLY)
                    {
                        Row.Cells[Columns.Show].Style.BackColor = Color.Gainsboro;
                        Row.Cells[Columns.Inner13].ReadOnly = true;
                        Row.Cells[Columns.Inner24].ReadOnly = true;
                    }
                    if (Row.Cells[Columns.Show] == null) continue;
                    DataGridViewCheckBoxCell Checkbox = (DataGridViewCheckBoxCell)Row.Cells[Columns.Show];
                    {
                        if (Convert.ToBoolean(Checkbox.Value))
                        {
                            Properties.Series[0].Enabled = true;
                            Properties.Series[1].Enabled = true;
                            Properties.Series[2].Enabled = true;
                            Properties.Series[3].Enabled = true;
                        }
                        else
                        {
                            Properties.Series[0].Enabled = false;
                            Properties.Series[1].Enabled = false;
                            Properties.Series[2].Enabled = false;
                            Properties.Series[3].Enabled = false;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the tooltip for the PWM Status cells, one line per condition, and zero gives
        /// "Ok". For a nonzero value, the flag bits 0 to 3 and current-level bits 8 to 15 are
        /// listed, the Reserved line is always added, and the upper 16 bits are read as one code
        /// from 0 to 7; other codes add nothing. For example, 0x00050101 gives Over-Current
        /// Shutdown, the Reserved line, Current &gt; 0.05% and Fuse1 Blown.
        /// </summary>
        private string DecodePWMBits(uint Bits)
        {
            string Temp = "";
            if (Bits == 0) return ("Ok");
            if ((Bits & 0x0001) == 0x0001) Temp += "Over-Current Shutdown\r\n";
            if ((Bits & 0x0002) == 0x0002) Temp += "Bridge OverTemp\r\n";
            if ((Bits & 0x0004) == 0x0004) Temp += "MCU OverTemp\r\n";
            if ((Bits & 0x0008) == 0x0008) Temp += "Near Throttle 5C\r\n";
            Temp += "0x000000F0 Reserved for 5V Monitor\r\n";
            if ((Bits & 0x0100) == 0x0100) Temp += "Current > 0.05%\r\n";
            if ((Bits & 0x0200) == 0x0200) Temp += "Current > 0.1%\r\n";
            if ((Bits & 0x0400) == 0x0400) Temp += "Current > 0.2%\r\n";
            if ((Bits & 0x0800) == 0x0800) Temp += "Current > 0.5%\r\n";
            if ((Bits & 0x1000) == 0x1000) Temp += "Current > 1.0% Throttled\r\n";
            if ((Bits & 0x2000) == 0x2000) Temp += "Current > 2.0% Throttled\r\n";
            if ((Bits & 0x4000) == 0x4000) Temp += "Current > 5.0% Throttled\r\n";
            if ((Bits & 0x8000) == 0x8000) Temp += "Current > 10.0% Throttled\r\n";
            // Masking and then shifting by 16 leaves the upper half as a number, so 0x00070000
            // becomes 7.
            UInt32 Msb = Bits & 0xFFFF0000;
            switch (Msb >> 16)
            {
                case 0x0000:
                    Temp += "No Power\r\n";
                    break;
                case 0x0001:
                    Temp += "No Power\r\n";
                    break;
                case 0x0002:
                    Temp += "No Power\r\n";
                    break;
                case 0x0003:
                    Temp += "No Power\r\n";
                    break;
                case 0x0004:
                    Temp += "Both Fuses Blown\r\n";
                    break;
                case 0x0005:
                    Temp += "Fuse1 Blown\r\n";
                    break;
                case 0x0006:
                    Temp += "Fuse2 Blown\r\n";
                    break;
                case 0x0007:
                    Temp += "0x00070000 Fuses Ok \r\n";
                    break;
            }

            return (Temp);
        }

        /// <summary>
        /// Uses the same text as DecodePWMBits for bits 0 to 3 and 8 to 15, without the Reserved
        /// line or the upper-half code. Other bits add no text, so 0x00010000 gives an empty
        /// string.
        /// </summary>
        private string DecodeWarningBits(uint Bits)
        {
            string Temp = "";
            if (Bits == 0) return ("Ok");
            if ((Bits & 0x0001) == 0x0001) Temp += "Over-Current Shutdown\r\n";
            if ((Bits & 0x0002) == 0x0002) Temp += "Bridge OverTemp\r\n";
            if ((Bits & 0x0004) == 0x0004) Temp += "MCU OverTemp\r\n";
            if ((Bits & 0x0008) == 0x0008) Temp += "Near Throttle 5C\r\n";
            if ((Bits & 0x0100) == 0x0100) Temp += "Current > 0.05%\r\n";
            if ((Bits & 0x0200) == 0x0200) Temp += "Current > 0.1%\r\n";
            if ((Bits & 0x0400) == 0x0400) Temp += "Current > 0.2%\r\n";
            if ((Bits & 0x0800) == 0x0800) Temp += "Current > 0.5%\r\n";
            if ((Bits & 0x1000) == 0x1000) Temp += "Current > 1.0% Throttled\r\n";
            if ((Bits & 0x2000) == 0x2000) Temp += "Current > 2.0% Throttled\r\n";
            if ((Bits & 0x4000) == 0x4000) Temp += "Current > 5.0% Throttled\r\n";
            if ((Bits & 0x8000) == 0x8000) Temp += "Current > 10.0% Throttled\r\n";
            return (Temp);
        }
        /// <summary>
        /// Redraws the RtoT, Ppm and RtoRo grids for RtoT zones 0 and 1. Any exception stops the
        /// remaining refreshes without a message.
        /// </summary>
        private void RefreshRtoTGrid()
        {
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
        /// Rebinds both cal channels on every tick, channel 0 to ModelPid[0] and channel 1 to
        /// ModelPid[1], both with Ats[0], then redraws MyCalGrid. Exceptions are swallowed so the
        /// GUI tick carries on.
        /// </summary>
        private void RefreshCalGrid()
        {
            try
            {
                Cal.Cal[0].AtsRef = Ats[0];
                Cal.Cal[0].ModelPidRef = ModelPid[0];
                Cal.Cal[1].AtsRef = Ats[0];
                Cal.Cal[1].ModelPidRef = ModelPid[1];
                Cal.RefreshGrid(MyCalGrid);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sends every red (pending) cell of one grid to its device and queues a read-back. Bank 1
        /// writes to PGDevices[0] and [1], and bank 2 to [2] and [3]. Inner columns go to instance
        /// 1 and Outer columns to instance 2 of the first or second device. Class, member and type
        /// come from the row's RowPropertiesClass, as RefreshMonitorGrid set them for the editable
        /// rows.
        /// </summary>
        public void WriteNewLiveGrid(DataGridView MyLiveGrid, int Bank)
        {
            float MyFloat;
            byte MyByte, z12ab;
            string Value;
            DataGridViewCell Cell;
            DeviceClass Dev12;
            DeviceClass Dev34;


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
            RowPropertiesClass Properties;
            foreach (DataGridViewRow Row in MyLiveGrid.Rows)
            {
                if (Row.Cells[Columns.Inner13].Style.ForeColor == Color.Red)
                {
                    if (Row.Tag is RowPropertiesClass)
                    {
                        Properties = (RowPropertiesClass) Row.Tag;
                        Cell = Row.Cells[Columns.Inner13];
                        // A decimal comma becomes a point before parsing, so "12,5" becomes
                        // "12.5". Text that still fails to parse leaves the cell red and sends
                        // nothing.
                        Value = Cell.Value.ToString().Replace(',', '.');
                        if (Single.TryParse(Value, out MyFloat))
                        {
                            // The read-back is queued right after the write. The cell turns orange
                            // at once; CellEdited leaves orange cells orange, and ReadCellResponse
                            // later puts in the device value and resets the colour.
                            WriteCell(Properties.ClassId, Properties.MemberId, MyFloat, Properties.DataType, 1, Dev12, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 1, Dev12, Cell);
                            Cell.Style.ForeColor = System.Drawing.Color.Orange;
                        }
                    }
                }
                // Outer13 goes to instance 2 of the bank's first device.
                if (Row.Cells[Columns.Outer13].Style.ForeColor == Color.Red)
                {
                    if (Row.Tag is RowPropertiesClass)
                    {
                        Properties = (RowPropertiesClass) Row.Tag;
                        Cell = Row.Cells[Columns.Outer13];
                        Value = Cell.Value.ToString().Replace(',', '.');
                        if (Single.TryParse(Value, out MyFloat))
                        {
                            WriteCell(Properties.ClassId, Properties.MemberId, MyFloat, Properties.DataType, 2, Dev12, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 2, Dev12, Cell);
                            Cell.Style.ForeColor = System.Drawing.Color.Orange;
                        }
                    }
                }
                // Inner24 goes to instance 1 of the bank's second device.
                if (Row.Cells[Columns.Inner24].Style.ForeColor == Color.Red)
                {
                    if (Row.Tag is RowPropertiesClass)
                    {
                        Properties = (RowPropertiesClass) Row.Tag;
                        Cell = Row.Cells[Columns.Inner24];
                        Value = Cell.Value.ToString().Replace(',', '.');
                        if (Single.TryParse(Value, out MyFloat))
                        {
                            WriteCell(Properties.ClassId, Properties.MemberId, MyFloat, Properties.DataType, 1, Dev34, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 1, Dev34, Cell);
                            Cell.Style.ForeColor = System.Drawing.Color.Orange;
                        }
                    }
                }
                // Outer24 goes to instance 2 of the bank's second device.
                if (Row.Cells[Columns.Outer24].Style.ForeColor == Color.Red)
                {
                    if (Row.Tag is RowPropertiesClass)
                    {
                        Properties = (RowPropertiesClass) Row.Tag;
                        Cell = Row.Cells[Columns.Outer24];
                        Value = Cell.Value.ToString().Replace(',', '.');
                        if (Single.TryParse(Value, out MyFloat))
                        {
                            WriteCell(Properties.ClassId, Properties.MemberId, MyFloat, Properties.DataType, 2, Dev34, Cell);
                            ReadCell(Properties.ClassId, Properties.MemberId, Properties.DataType, 2, Dev34, Cell);
                            Cell.Style.ForeColor = System.Drawing.Color.Orange;
                        }
                    }
                }
            }
        }

        public void WriteAtsGrid()
        {
            foreach (DataGridViewRow Row in Ats[0].Grid.Rows)
            {
            }
        }
        /// <summary>
        /// Writes both cal channels to the lowest-zone device, then reads them back into the grid.
        /// </summary>
        public void WriteNewCalGrid()
        {
            DeviceClass Device = GetCurrentDevice();
            Cal.WriteGrid(0, TransManagerRef, Device, MyCalGrid);
            Cal.WriteGrid(1, TransManagerRef, Device, MyCalGrid);
            DoPollCal(1, Device);
            DoPollCal(2, Device);
        }
        /// <summary>
        /// Channel is 0-based like Cal's channels, while the cal read instance is 1-based, so
        /// channel 0 is read back from instance 1.
        /// </summary>
        public void CommitCal(byte Channel)
        {
            DeviceClass Device = GetCurrentDevice();
            Cal.Commit(Channel, TransManagerRef, Device);
            DoPollCal((byte)(Channel + 1), Device);
        }

        /// <summary>
        /// Drops all pending edits in both grids by resetting red cells to the ForeColor of their
        /// row's first cell style. The typed text stays until the next GUI tick, when
        /// RefreshMonitorGrid no longer sees red and writes the device value back. Orange cells,
        /// whose write has already been sent, are not touched.
        /// </summary>
        public void UndoPending()
        {
            DataGridViewRow MyRow;
            DataGridViewCell MyCell;
            foreach (object rObject in MyLiveGrid12.Rows)
            {
                MyRow = (DataGridViewRow)rObject;
                foreach (object cObject in MyRow.Cells)
                {
                    MyCell = (DataGridViewCell)cObject;
                    if (MyCell.Style.ForeColor == Color.Red)
                        MyCell.Style.ForeColor =
                            MyCell.DataGridView.Rows[MyCell.RowIndex].Cells[0].Style.ForeColor;
                }
            }
            foreach (object rObject in MyLiveGrid34.Rows)
            {
                MyRow = (DataGridViewRow)rObject;
                foreach (object cObject in MyRow.Cells)
                {
                    MyCell = (DataGridViewCell)cObject;
                    if (MyCell.Style.ForeColor == Color.Red)
                        MyCell.Style.ForeColor =
                            MyCell.DataGridView.Rows[MyCell.RowIndex].Cells[0].Style.ForeColor;
                }
            }
        }

        /// <summary>
        /// Reads class 129 for one instance; the Set Point, State, heater and PID rows of the grid
        /// come from this class. An empty slot is ignored.
        /// </summary>
        private void DoPollModel(byte Instance, DeviceClass Device)
        {
            if (Device == null) return;
            Device.ReadClassOptimally(129, 0, Instance);
        }

        /// <summary>
        /// Reads class 129 instance 1 from one PGL or PED device per call, round robin. Needs at
        /// least one such device, because IxvaTixList[AllZonesIndex] is indexed unconditionally.
        /// AllZones grows to the device count but never shrinks.
        /// </summary>
        private void DoPollAllZones()
        {
            DeviceClass Dev;
            int MaxItems = NumberOfIxvaTixs();
            // AllZones grows to the device count so AllZonesIndex always has an entry. With three
            // PGL or PED devices, the index runs 0, 1, 2, 0.
            while (AllZonesGui.AllZones.Count < MaxItems)
                AllZonesGui.AllZones.Add(new AllZonesClass());
            Dev = IxvaTixList[AllZonesIndex];
            AllZonesGui.AllZones[AllZonesIndex].DevRef = Dev;
            AllZonesIndex++;
            if (AllZonesIndex >= MaxItems) AllZonesIndex = 0;
            // Addressed by the device's zone, with the EtherCAT fixed address filled in only when
            // the device has an EtherCAT side.
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Instance = 1;
            Trans.Class = 129;
            Trans.ReadCallback = AllZonesGui.ReadAllZonesResponse;
            Trans.CoeIndex = 129;
            Trans.Device = Dev;
            Trans.Address = Dev.DeviceInfo.Zone;
            Trans.EcatDevice = Dev.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Dev.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Dev.WatbusDevice;
            Trans.Connection = Dev.MyWatbusConnection;
            // Queued through TransManagerRef, the lowest-zone device's manager, even when Dev is
            // another device. The reply goes to AllZonesGui.ReadAllZonesResponse.
            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Reads class 128 for one instance. It has no null check; WatbusPolling calls it only from
        /// step 7, with a non-null device.
        /// </summary>
        private void DoPollEffortLimit(byte Instance, DeviceClass Device)
        {
            Device.ReadClassOptimally(128, 0, Instance);
        }

        /// <summary>
        /// Each model instance owns eight consecutive class 200 instances, so instance =
        /// PrintNumber + (ModelInstance - 1) * 8. Model 2, print 3 reads instance 11.
        /// </summary>
        private void DoPollPrint(byte ModelInstance, byte PrintNumber, DeviceClass Device)
        {
            byte Instance = (byte) (PrintNumber + ((ModelInstance - 1)*8));
            Device.ReadClassOptimally(200, 0, Instance);
        }

        /// <summary>
        /// Requests only the Value attribute of class 134 member 131, instances 1 to 6, in one
        /// ReadRandom call with MetrologyPollComplete as the callback.
        /// </summary>
        private void DoPollMetrology(DeviceClass Device)
        {
            if (Device == null) return;
            Cmi ModelMetrology;
            List<AttributeId> Attributes = new List<AttributeId>();

            Attributes.Add(AttributeId.Value);

            List<Cmi> Members = new List<Cmi>();
            for (int i = 1; i < 7; i++)
            {

                ModelMetrology = new Cmi();
                ModelMetrology.ClassId = 134;
                ModelMetrology.MemberId = 131;
                ModelMetrology.InstanceId = i;
                Members.Add(ModelMetrology);
            }
            Device.ReadRandom(Members, Attributes, MetrologyPollComplete);
        }

        private void MetrologyPollComplete(Transaction Trans)
        {
        }

        /// <summary>
        /// Reads one cal channel (class 211) into Cal, which the cal grid shows. It queues behind
        /// the cal writes, so it reads what they wrote.
        /// </summary>
        private void DoPollCal(byte Instance, DeviceClass Device)
        {
            if (Device == null) return;
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Instance = Instance;
            Trans.Class = 211;
            Trans.ReadCallback = Cal.ReadResponse;
            Trans.CoeIndex = 211;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.Zone;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Reads class 133 for one instance; the PWM Status, Resistance, Current, Voltage and
        /// Wattage rows come from this class. It has no null check, so callers must pass a device.
        /// </summary>
        private void DoPollAts(byte Instance, DeviceClass Device)
        {
            Device.ReadClassOptimally(133, 0, Instance);
        }

        /// <summary>
        /// Reads class 132 for one instance, the source of the Faults and Warnings rows.
        /// </summary>
        private void  DoPollProtection(byte Instance, DeviceClass Device)
        {
            Device.ReadClassOptimally(132, 0, Instance);
        }

        /// <summary>
        /// Reads class 0x06 with a plain ReadClass. ReadCellResponse passes class 6 read-backs on
        /// to ReadDioResponse.
        /// </summary>
        private void DoPollDio(byte Instance, DeviceClass Device)
        {
            Device.ReadClass(0x06, 0, Instance);
        }

        private void ReadModelResponse(Transaction Trans)
        {
        }


        //Reads

        public void ReadDioResponse(Transaction Trans)
        {
            // Address is the zone, 1 to 4, and selects Protection[Address - 1], which sees every
            // response. Only instances 1 to 4 go on to update counts. Member 128 of instances 1
            // and 2 sets OcEventsA and OcEventsB of ModelPid[Address - 1], and instances 3 and 4
            // set those of ModelPid[Address]. For example, zone 2 instance 3 updates
            // ModelPid[2].OcEventsA.
            Protection[(int)Trans.Address - 1].ReadDioResponse(Trans);
            if (Trans.Instance > 4) return;
            int MyAddress = (int) Trans.Address - 1;
            foreach (CmiPoint MyPoint in Trans.PointsList)
            {
                byte Member = MyPoint.Member;
                switch (Member)
                {
                    case 128:
                        if (Trans.Instance == 1)
                            ModelPid[(int)Trans.Address-1].OcEventsA = MyPoint.UInt32Value;
                        if (Trans.Instance == 2)
                            ModelPid[(int)Trans.Address-1].OcEventsB = MyPoint.UInt32Value;
                        if (Trans.Instance == 3)
                            ModelPid[Trans.Address].OcEventsA = MyPoint.UInt32Value;
                        if (Trans.Instance == 4)
                            ModelPid[Trans.Address].OcEventsB = MyPoint.UInt32Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Hands the whole transaction to RtoT.
        /// </summary>
        private void ReadRtoTResponse(Transaction Trans)
        {
            RtoT.ReadResponse(Trans);
        }
        private void ReadAtsResponse(Transaction Trans)
        {
        }

        /// <summary>
        /// Queues a single write to class 129 for one instance. The value goes into the Transaction
        /// field matching Type: "Float" as is, "Byte" truncated into LongValue, and "WideEnum" as a
        /// 16-bit word, so 1329 stays 1329. Other Type strings set no value field. Nothing is
        /// queued when the device or its Watbus connection is missing.
        /// </summary>
        private void WriteModelClassMember(byte MemberNumber, float Value, string Type, byte Instance, DeviceClass Device)
        {
            Transaction Trans = new Transaction();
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
            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.LongValue = (byte)Value; // the engine sends a "Byte" write from LongValue
            else if (Type == "WideEnum")
                Trans.UWordValue = (ushort)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            Trans.Tag = null;
            if (Trans.Connection == null) return;
            TransManagerRef.QueueRequest(Trans);

        }
        private void WriteModelPidResponse(Transaction Trans)
        {
        }


        /// <summary>
        /// Routes the write by ConnectionType, compared case-insensitively. UDP mode takes the
        /// Watbus path.
        /// </summary>
        private void WriteCell(byte ClassId, byte MemberId, float Value, string Type, byte Instance, DeviceClass Device, DataGridViewCell Cell)
        {
            if (ConnectionType.ToUpper() == "MODBUSTCP")
            {
                WriteCellModbus(ClassId, MemberId, Value, Type, Instance, Device, Cell);
            }
            else
            {
                WriteCellWatbus(ClassId, MemberId, Value, Type, Instance, Device, Cell);
            }
        }
        /// <summary>
        /// Queues a priority single write, with the grid cell in Tag so WriteCellResponse can mark
        /// it orange when the write completes. "ULong" values go into ULongValue, truncated from
        /// the float.
        /// </summary>
        private void WriteCellWatbus(byte ClassId, byte MemberId, float Value, string Type, byte Instance, DeviceClass Device, DataGridViewCell Cell)
        {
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
            Trans.PriorityWrite = 1;
            Trans.DataType = Type;
            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.ByteValue = (byte)Value;
            else if (Type == "WideEnum")
                Trans.UWordValue = (ushort)Value;
            else if (Type == "ULong")
                Trans.ULongValue = (uint)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            Trans.Tag = Cell;
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Finds the on-line element for the device's zone and the class, member and instance;
        /// without one, nothing is written. REAL members are written as two registers by
        /// WriteFloat. All others are written as one register holding the value truncated to 16
        /// bits, so 12.7 becomes 12. Address is fixed at 1.
        /// </summary>
        private void WriteCellModbus(byte ClassId, byte MemberId, float Value, string Type, byte Instance, DeviceClass Device, DataGridViewCell Cell)
        {
            ModbusTransaction ModbusTrans = new ModbusTransaction();
            OnLineElementClass OnLine = ModbusPolling.OnLineDictionary.GetEntryFromZCMI(
                Device.DeviceInfo.Zone, ClassId, MemberId, Instance);

            if (OnLine == null) return;
            if (OnLine.MemberData == null)
            {
                OnLine.MemberData = Device.FindParamViaCMI(OnLine.Class, OnLine.Member, OnLine.Instance);
            }
            ModbusTrans.Address = 1;
            ModbusTrans.StartRegister = OnLine.ModbusRegister;
            ModbusTrans.Type = "Write";
            ModbusTrans.Description = "WriteCell";
            ModbusTrans.State = "New";
            ModbusTrans.Tag = Cell;
            if (OnLine.MemberData.DataType == "REAL")
                WriteFloat(ModbusTrans, Value);
            else
                WriteRegister(ModbusTrans, (ushort)Value);
        }

        /// <summary>
        /// Splits the float into two 16-bit words and queues them, low word first. On a
        /// little-endian host 1.0f is bytes 00 00 80 3F; reversed, they are 3F 80 00 00. UValue
        /// then reads 0x803F and LValue 0x0000, and WriteData receives 0x0000, then 0x803F.
        /// </summary>
        public void WriteFloat(ModbusTransaction ModbusTrans, float Value)
        {
            ModbusTrans.NumberOfRegisters = 2;
            //Unpack the value into two words to be written modbus style
            byte[] ValueArray = BitConverter.GetBytes(Value);
            Array.Reverse(ValueArray);
            ushort UValue = (ushort)BitConverter.ToInt16(ValueArray, 0);
            ushort LValue = (ushort)BitConverter.ToInt16(ValueArray, 2);

            //low word goes first
            ModbusTrans.WriteData.Add(LValue);
            ModbusTrans.WriteData.Add(UValue);
            ModbusPolling.QueueWrite(ModbusTrans);
        }

        /// <summary>
        /// Reverses the two bytes before reading them back as a word, so on a little-endian host
        /// 0x0102 is queued as 0x0201.
        /// </summary>
        public void WriteRegister(ModbusTransaction ModbusTrans, ushort Value)
        {
            ModbusTrans.NumberOfRegisters = 1;
            byte[] ValueArray = BitConverter.GetBytes(Value);
            Array.Reverse(ValueArray);
            ushort LValue = (ushort)BitConverter.ToInt16(ValueArray, 0);
            ModbusTrans.WriteData.Add(LValue);
            ModbusPolling.QueueWrite(ModbusTrans);
        }

        /// <summary>
        /// Marks the written cell orange when the write completes. A transaction with no cell in
        /// Tag is ignored.
        /// </summary>
        private void WriteCellResponse(Transaction Trans)
        {
            DataGridViewCell Cell = (DataGridViewCell) Trans.Tag;
                if (Cell != null)
                    Cell.Style.ForeColor = System.Drawing.Color.Orange;
        }

        /// <summary>
        /// Queues a single read of one member, with the cell in Tag so ReadCellResponse can show
        /// the device's value in it.
        /// </summary>
        private void ReadCell(byte ClassId, byte MemberId, string Type, byte Instance, DeviceClass Device, DataGridViewCell Cell)
        {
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
            Trans.Tag = Cell;
            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Puts the first returned point into the cell: floating-point values to one decimal,
        /// anything else as an unsigned decimal number. A Shift Integral cell is then blanked. The
        /// cell finally takes the ForeColor of its row's first cell style, which ends the red or
        /// orange state so the next refresh overwrites it. Class 129 and class 6 replies are also
        /// passed to ReadModelResponse and ReadDioResponse.
        /// </summary>
        private void ReadCellResponse(Transaction Trans)
        {
            DataGridViewCell Cell = (DataGridViewCell)Trans.Tag;
            if (Cell != null)
            {
                if (Trans.Class == 129)
                    ReadModelResponse(Trans);
                if (Trans.Class == 0x6)
                    ReadDioResponse(Trans);
                    
                if (Trans.PointsList[0].DataType == (byte)DataRepresentation.FloatingPoint)
                    Cell.Value = Trans.PointsList[0].FloatValue.ToString("F1");
                else
                    Cell.Value = Trans.PointsList[0].UInt32Value.ToString();
                if (Cell.DataGridView.Rows[Cell.RowIndex].Cells[0].Value.ToString() == "Shift Integral")
                    Cell.Value = "";
                Cell.Style.ForeColor = Cell.DataGridView.Rows[Cell.RowIndex].Cells[0].Style.ForeColor;
            }
        }

        /// <summary>
        /// Queues a single write to class 29, instance 1. It addresses the device by
        /// DeviceInfo.WatbusAddress rather than by zone, and fills in only "Float" and "Byte"
        /// values.
        /// </summary>
        private void WriteAtsMembers(byte MemberNumber, float Value, string Type, DeviceClass Device)
        {
            Transaction Trans = new Transaction();
            if (Device == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance = 1;
            Trans.Class = 29;
            Trans.ReadCallback = WriteAtsResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = (byte) 29;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;
            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.ByteValue = (byte)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);

        }
        //Ats special version
        private void WriteAtsResponse(Transaction Trans)
        {
        }
        /// <summary>
        /// Turns a source token into a label with the number appended, so 142 gives "TC Sensor
        /// (142)". Unknown tokens give "??? (n)".
        /// </summary>
        private string SourceToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                case 61:
                    return ("None (" + SourceToken + ")");
                case 142:
                    return ("TC Sensor (" + SourceToken + ")");
                case 240:
                    return ("Math (" + SourceToken + ")");
                case 242:
                    return ("User Closed (" + SourceToken + ")");
                case 243:
                    return ("User Open (" + SourceToken + ")");
                case 126:
                    return ("Effort Limit (" + SourceToken + ")");
                case 71:
                    return ("Model Pid (" + SourceToken + ")");
            }
            return ("??? (" + SourceToken + ")");
        }

        /// <summary>
        /// Same table as SourceToString, except that token 142 is labelled "Heater Ohms".
        /// </summary>
        private string AtsSourceToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                case 61:
                    return ("None (" + SourceToken + ")");
                case 142:
                    return ("Heater Ohms (" + SourceToken + ")");
                case 240:
                    return ("Math (" + SourceToken + ")");
                case 242:
                    return ("User Closed (" + SourceToken + ")");
                case 243:
                    return ("User Open (" + SourceToken + ")");
                case 126:
                    return ("Effort Limit (" + SourceToken + ")");
                case 71:
                    return ("Model Pid (" + SourceToken + ")");
            }
            return ("??? (" + SourceToken + ")");
        }

        /// <summary>
        /// Maps an error token to a bare label without the number; anything unlisted gives "???".
        /// </summary>
        private string ErrorToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                case 61:
                    return ("None");
                case 65:
                    return ("Open");
                case 127:
                    return ("Shorted");
                case 1617: //0x0651
                    return ("Stale");
                case 246:
                    return ("UnMapped");
                case 32:
                    return ("Connect Failed");
            }
            return ("???");
        }

        /// <summary>
        /// Applies a new Y maximum only if it stays above the current minimum, then returns the
        /// maximum now in force so the caller can show the value actually used. With a minimum of
        /// 20, asking for 10 leaves the maximum unchanged.
        /// </summary>
        public double MonitorChartSetMaxValue(double Value)
        {
            if ( Value > MyLiveChart.ChartAreas[0].AxisY.Minimum)
                MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;
            return (MyLiveChart.ChartAreas[0].AxisY.Maximum);
        }
        
        /// <summary>
        /// Applies a new Y minimum only if it stays below the current maximum, and returns the
        /// minimum now in force.
        /// </summary>
        public double MonitorChartSetMinValue(double Value)
        {
            if (Value < MyLiveChart.ChartAreas[0].AxisY.Maximum)
                MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
            return (MyLiveChart.ChartAreas[0].AxisY.Minimum);
        }

        /// <summary>
        /// Converts elapsed time since ChartStartTime into a count of GUI ticks, the rate at which
        /// RefreshMonitorChart adds points. The factor 1000 / Interval uses integer division and is
        /// 2 at 500 ms, so a time 30 s after the start becomes a minimum of 60. Times before the
        /// start clamp to 0, and the minimum is applied only below the current maximum.
        /// </summary>
        public double MonitorChartSetMinTime(DateTime Value)
        {
            TimeSpan TimeToZero = Value - ChartStartTime;
            double Minimum = Math.Round(TimeToZero.TotalSeconds * (1000 / this.GuiTimer.Interval));
            if (Minimum < 0) Minimum = 0;
            if ( Minimum < MyLiveChart.ChartAreas[0].AxisX.Maximum)
                MyLiveChart.ChartAreas[0].AxisX.Minimum = Minimum;
            return (MyLiveChart.ChartAreas[0].AxisX.Minimum);
        }

        /// <summary>
        /// Raises the Y maximum by a step sized to the current span: 100 over 1000, 50 over 500, 20
        /// over 100, 5 over 20, 2 over 10, else 1. A span of 250 with maximum 300 gives 320. This
        /// table has no 1000 step above 3000, so a span of 5000 moves by 100.
        /// </summary>
        public double LiveChartMaxPlus()
        {
            double Step;
            double Delta = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
            if (Delta > 1000) Step = 100;
            else if (Delta > 500) Step = 50;
            else if (Delta > 100) Step = 20;
            else if (Delta > 20) Step = 5;
            else if (Delta > 10) Step = 2;
            else
                Step = 1;
            double NewValue = MyLiveChart.ChartAreas[0].AxisY.Maximum + Step;
            //Round to deal with projected fractions
            NewValue = Math.Round(NewValue, 1);
            if( NewValue > MyLiveChart.ChartAreas[0].AxisY.Minimum)
                MyLiveChart.ChartAreas[0].AxisY.Maximum = NewValue;
                
            return (MyLiveChart.ChartAreas[0].AxisY.Maximum);
        }

        /// <summary>
        /// Lowers the Y maximum using the same span table plus a step of 1000 above 3000 and a step
        /// of 0 at a span of 1 or less, so it stops shrinking there. The new value is applied only
        /// if it stays above the minimum; a span of 15 lowers the maximum by 2.
        /// </summary>
        public double LiveChartMaxMinus()
        {
            double Step;
            double Delta = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
            if (Delta > 3000) Step = 1000;
            else if (Delta > 1000) Step = 100;
            else if (Delta > 500) Step = 50;
            else if (Delta > 100) Step = 20;
            else if (Delta > 20) Step = 5;
            else if (Delta > 10) Step = 2;
            else if (Delta > 1) Step = 1;
            else
                Step = 0;
            double NewValue = MyLiveChart.ChartAreas[0].AxisY.Maximum - Step;
            //Round to deal with projected fractions
            NewValue = Math.Round(NewValue, 1);
            if (NewValue > MyLiveChart.ChartAreas[0].AxisY.Minimum)
                MyLiveChart.ChartAreas[0].AxisY.Maximum = NewValue;

             return (MyLiveChart.ChartAreas[0].AxisY.Maximum);
        }

        /// <summary>
        /// Raises the Y minimum by the same step table, applied only while it stays below the
        /// maximum. Exceptions during the calculation are swallowed, and the current minimum is
        /// returned.
        /// </summary>
        public double LiveChartMinPlus()
        {
            try
            {
                double Step;
                double Delta = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
                if (Delta > 3000) Step = 1000;
                else if (Delta > 1000) Step = 100;
                else if (Delta > 500) Step = 50;
                else if (Delta > 100) Step = 20;
                else if (Delta > 20) Step = 5;
                else if (Delta > 10) Step = 2;
                else if (Delta > 1) Step = 1;
                else
                    Step = 0;
                double NewValue = MyLiveChart.ChartAreas[0].AxisY.Minimum + Step;
                NewValue = Math.Round(NewValue, 1);
                if (NewValue < MyLiveChart.ChartAreas[0].AxisY.Maximum)
                    MyLiveChart.ChartAreas[0].AxisY.Minimum = NewValue;
            }
            catch
            {
            }

            return (MyLiveChart.ChartAreas[0].AxisY.Minimum);
        }

        /// <summary>
        /// Lowers the Y minimum. The smallest step here is 1, even for a span of 1 or less, and the
        /// only check is that the new minimum stays below the maximum.
        /// </summary>
        public double LiveChartMinMinus()
        {
            try
            {
                double Step;
                double Delta = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
                if (Delta > 3000) Step = 1000;
                else if (Delta > 1000) Step = 100;
                else if (Delta > 500) Step = 50;
                else if (Delta > 100) Step = 20;
                else if (Delta > 20) Step = 5;
                else if (Delta > 10) Step = 2;
                else
                    Step = 1;
                double NewValue = MyLiveChart.ChartAreas[0].AxisY.Minimum - Step;
                //Round to deal with projected fractions
                NewValue = Math.Round(NewValue, 1);
                if (NewValue < MyLiveChart.ChartAreas[0].AxisY.Maximum)
                    MyLiveChart.ChartAreas[0].AxisY.Minimum = NewValue;
            }
            catch
            {
            }

            return (MyLiveChart.ChartAreas[0].AxisY.Minimum);
        }

        /// <summary>
        /// Moves the start of the visible X range right by a step from the span table, so a span of
        /// 200 moves it by 20, then rounds it to a whole value.
        /// </summary>
        public double LiveChartTimeOriginPlus()
        {
            double Delta = MyLiveChart.ChartAreas[0].AxisX.Maximum - MyLiveChart.ChartAreas[0].AxisX.Minimum;
            double Step;
            if (Delta > 3000) Step = 1000;
            else if (Delta > 1000) Step = 100;
            else if (Delta > 500) Step = 50;
            else if (Delta > 100) Step = 20;
            else if (Delta > 20) Step = 5;
            else if (Delta > 10) Step = 2;
            else if (Delta > 1) Step = 1;
            else
                Step = 0;
            MyLiveChart.ChartAreas[0].AxisX.Minimum += Step;
            MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);
                //No fractional seconds
            return (MyLiveChart.ChartAreas[0].AxisX.Minimum);
        }
        /// <summary>
        /// Moves the start of the visible X range left by the same step; nothing here clamps it at
        /// 0.
        /// </summary>
        public double LiveChartTimeOriginMinus()
        {
            double Delta = MyLiveChart.ChartAreas[0].AxisX.Maximum - MyLiveChart.ChartAreas[0].AxisX.Minimum;
            double Step;
            if (Delta > 3000) Step = 1000;
            else if (Delta > 1000) Step = 100;
            else if (Delta > 500) Step = 50;
            else if (Delta > 100) Step = 20;
            else if (Delta > 20) Step = 5;
            else if (Delta > 10) Step = 2;
            else if (Delta > 1) Step = 1;
            else
                Step = 0;
            MyLiveChart.ChartAreas[0].AxisX.Minimum -= Step;
            MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);
                //No fractional seconds
            return (MyLiveChart.ChartAreas[0].AxisX.Minimum);
        }
        
        /// <summary>
        /// Sets the X minimum to 0 so the range starts from the first point again.
        /// </summary>
        public double ZeroChartOrigin()
        {
            MyLiveChart.ChartAreas[0].AxisX.Minimum = 0;
            return (MyLiveChart.ChartAreas[0].AxisX.Minimum);
        }
        #endregion

        /// <summary>
        /// Writes control sensor 1329 (0x0531) to member 34, instances A and B, of the lowest-zone
        /// device only.
        /// </summary>
        public void SetControlToRefTC()
        {
            // Instances 1 and 2 are A and B. GetCurrentDevice runs once per instance and refreshes
            // PGDevices each time.
            for (byte Instance = 1; Instance <= 2; Instance++) WriteModelClassMember(34, 1329, "WideEnum", Instance, GetCurrentDevice());
        }
        /// <summary>
        /// Writes control sensor 2057 to member 34, instances 1 and 2, of the lowest-zone device
        /// only. GetCurrentDevice is run again for each instance.
        /// </summary>
        public void SetControlToTwoWire()
        {
            for (byte Instance = 1; Instance <= 2; Instance++) WriteModelClassMember(34, 2057, "WideEnum", Instance, GetCurrentDevice());
        }

        /// <summary>
        /// Names the class 129 member 30 byte shown in the Model Type row. Codes 0 to 13 have
        /// names; anything else shows "???".
        /// </summary>
        public string CurrentPrintTypeAsString(byte Type)
        {
            switch (Type)
            {
                case 0:
                    return ("Off");
                case 1:
                    return ("Soft Start");
                case 2:
                    return ("Rate");
                case 3:
                    return ("PID");
                case 4:
                    return ("Manual");
                case 5:
                    return ("Remote Power");
                case 6:
                    return ("Powering Up");
                case 7:
                    return ("Ramping");
                case 8:
                    return ("VarRamp");
                case 9:
                    return ("Shutting Down");
                case 10:
                    return ("Recovery");
                case 11:
                    return ("Probe Ro");
                case 12:
                    return ("OptiRamp");
                case 13:
                    return ("VarOptiRamp");
                default:
                    return ("???");
            }
        }

        /// <summary>
        /// Names the member 43 byte of the State row, codes 0 to 7; for example, 3 gives "Faulted".
        /// </summary>
        public string StateAsString(byte State)
        {
            switch (State)
            {
                case 0:
                    return ("Off");
                case 1:
                    return ("Starting");
                case 2:
                    return ("Running");
                case 3:
                    return ("Faulted");
                case 4:
                    return ("AutoCal");
                case 5:
                    return ("Shut Down");
                case 6:
                    return ("Hot Start");
                case 7:
                    return ("Wattage");
                default:
                    return ("???");
            }
        }

        /// <summary>
        /// Names the member 34 word of the Control via row. 0x0531 (1329), the value
        /// SetControlToRefTC writes, reads "Wafer TC".
        /// </summary>
        public string ControlSensorAsString(int ControlSensor)
        {
            switch (ControlSensor)
            {
                case 0x5F:
                    return ("Pedestal TC");
                case 0x05B2:
                    return ("Load<Filament");
                case 0x049F:
                    return ("Filament");
                case 0x0531:
                    return ("Wafer TC");
                case 0x06A1:
                    return ("Wattage");
                case 0x08CC:
                    return ("Virtual TC");
            }
            return ("???");
        }

        /// <summary>
        /// Lists each set fault bit of the class 132 member 2 word, bits 0 to 8, separated by
        /// spaces; higher bits get no name. For example, 0x0005 gives "ZoneZone ZoneTC " with a
        /// trailing space, and 0 gives "Ok".
        /// </summary>
        public string FaultBitsDecoded(ushort StatusBits)
        {
            string Temp = "";
            if (StatusBits == 0) return ("Ok");
            if ((StatusBits & 0x0001) == 0x0001) Temp += "ZoneZone ";
            if ((StatusBits & 0x0002) == 0x0002) Temp += "HWOC ";
            if ((StatusBits & 0x0004) == 0x0004) Temp += "ZoneTC ";
            if ((StatusBits & 0x0008) == 0x0008) Temp += "LineVolts ";
            if ((StatusBits & 0x0010) == 0x0010) Temp += "MaxRate ";
            if ((StatusBits & 0x0020) == 0x0020) Temp += "OverTemp ";
            if ((StatusBits & 0x0040) == 0x0040) Temp += "HotHeatsink ";
            if ((StatusBits & 0x0080) == 0x0080) Temp += "OverCurrent ";
            if ((StatusBits & 0x0100) == 0x0100) Temp += "LoadVolts(FET)";
            return (Temp);
        }

        /// <summary>
        /// Black text for a fault word of 0, and red for any set bit, including bits
        /// FaultBitsDecoded does not name.
        /// </summary>
        public System.Drawing.Color FaultTextColor(ushort StatusBits)
        {
            if (StatusBits == 0) return (System.Drawing.Color.Black);
            return (System.Drawing.Color.Red);
        }

        /// <summary>
        /// Exact-match test on the whole warnings word: only 0, 0x02, 0x20 and 0x22 give a white
        /// background. Any other value, such as 0x23, gives light yellow.
        /// </summary>
        public System.Drawing.Color WarningTextColor(UInt32 WarningBits)
        {
            if ((WarningBits == 0) ||
                (WarningBits == 0x22) ||
                (WarningBits == 0x20) ||
                (WarningBits == 0x02)) return (System.Drawing.Color.White);
            return (System.Drawing.Color.LightYellow);
        }

        /// <summary>
        /// Only the value 0x3F gives light green; 0x3E and every other value give white.
        /// </summary>
        public System.Drawing.Color LoadPowerAvailableAsColor(byte LoadPowerAvailable)
        {
            switch (LoadPowerAvailable)
            {
                case 0x3e:
                    return (System.Drawing.Color.White);
                case 0x3f:
                    return (System.Drawing.Color.LightGreen);
                default:
                    return (System.Drawing.Color.White);

            }
        }
    }
}
