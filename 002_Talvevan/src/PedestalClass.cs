/*
 * Runs a live page for a zoned heater controller: it picks the discovered device for
 * SelectedZoneNumber, queues reads through its transaction manager, and copies the replies into
 * grids and charts. The constructor builds and links the subsystems, Setup hooks the GUI controls,
 * and Start binds the device, enables both timers and queues one full read. PollingTimer walks a
 * seven-step read cycle and slows itself as the transmit queue backs up; GuiTimer redraws every
 * 500 ms from whatever has arrived. Each of the monitor grid's 40 rows keeps one ZoneEntryClass
 * per zone in its Name cell, tying grid cells, member data and a chart line.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Talvevan.IxvaTix;
using Talvevan.Services;
using AxisType = System.Windows.Forms.DataVisualization.Charting.AxisType;

namespace Talvevan
{
    /// <summary>
    /// MyLiveChart, MyLiveGrid, TcrGrid, AutoCalGrid and MyCalGrid are not created in this class
    /// and must be assigned before Setup, Start and the timer ticks use them; EventLogList may stay
    /// null, since the tick checks it.
    /// </summary>
    public class PedestalClass
    {
        /// <summary>
        /// Zone count behind the per-zone branches. The constructor copies FeatureSet.Zones and
        /// Start can lower it to 1. Many blocks handle instances 1 and 2 unconditionally and add
        /// cases only for three or six zones, while SetupMonitorGrid handles any count up to six.
        /// </summary>
        public int Zones = 2;
        public int MaxZones = 6;
        /// <summary>
        /// Drives PollingTimer_Tick, one read step per tick. It starts at 2000 ms; from the first
        /// tick on, its interval follows the transmit-queue depth. Neither timer runs until Start
        /// enables it.
        /// </summary>
        private Timer PollingTimer;
        /// <summary>
        /// Fixed at 500 ms; each tick copies the latest polled values into the grids and charts.
        /// MonitorChartSetMinTime uses this interval to turn elapsed time into a count of ticks.
        /// </summary>
        private Timer GuiTimer;
        /// <summary>
        /// Which of the eight prints step 5 reads for each zone; step 6 advances it and wraps 8
        /// back to 1, so any one print is re-read once every eighth polling cycle.
        /// </summary>
        private byte PollingPrintNumber = 1;
        private bool StartingUp = true;
        /// <summary>
        /// Copied from FeatureSet.UdpStreaming in Start. In the polling tick it only changes the
        /// idle interval, 200 ms instead of 100 ms.
        /// </summary>
        private bool UseUdpPolling = false;
        private DateTime ChartStartTime;
        /// <summary>
        /// Transaction manager of the current device, refreshed together with Device on every
        /// polling tick; every DoPoll and Write helper in this class queues into it.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        public DiscoveryServiceClass DiscoveredDevices;
        /// <summary>
        /// Device for SelectedZoneNumber, looked up again at the start of every polling tick and
        /// handed to each subsystem; null until a matching device has been discovered.
        /// </summary>
        public DeviceClass Device;
        /// <summary>
        /// Passed on unchanged to Sources and Metrology; this class never assigns it.
        /// </summary>
        public List<DeviceClass> AllDevices;
        /// <summary>
        /// Upper bound of the print loop in PollAll, while DoPollPrint's instance arithmetic uses a
        /// fixed block of eight prints per model.
        /// </summary>
        public byte NumberOfPrints = 8;
        /// <summary>
        /// Compared with each device's WatbusDevice.zone to choose the device, so changing it
        /// retargets every subsystem on the next polling tick.
        /// </summary>
        public byte SelectedZoneNumber = 2;
        private bool PullingQueueDown = false;
        /// <summary>
        /// Current step of the polling cycle, 0 to 6. PollingTimer_Tick and UdpPolling both read
        /// and advance this one field, so they share a single position.
        /// </summary>
        private int PollingItem;
        /// <summary>
        /// Counts calls to AppendAddOns between batch reads of the add-on members; the worked
        /// sequence is at its test.
        /// </summary>
        private int RefreshAddOnsCounter = 1;
        /// <summary>
        /// Next position in IxvaTixList for the round-robin read in DoPollAllZones.
        /// </summary>
        private int AllZonesIndex;
        /// <summary>
        /// Event-log lines waiting to be shown. EventLogRead enqueues and GuiTimer_Tick dequeues,
        /// each inside lock (EventLogQueue) on this same object.
        /// </summary>
        public Queue<string> EventLogQueue = new Queue<string>();
        /// <summary>
        /// Remembers which kind of error last raised a message box in RefreshMonitorGrid, so a
        /// failure repeating on every 500 ms tick shows one box instead of a stream of them.
        /// </summary>
        private String DebugTag = "";
        private const byte READ_ONLY = 255;
        /// <summary>
        /// One ModelPidClass per zone, at index instance - 1. Its length is fixed by Zones in the
        /// constructor, so lowering Zones in Start does not shorten it.
        /// </summary>
        public List<ModelPidClass> ModelPid;
        public PowerDeliveryClass PowerDelivery;
        public RtoTClass RtoT;
        public AtsClass Ats;
        public CalibrateClass Cal;
        public SpScalingClass SpScaling;
        public SourcesClass Sources;
        public MetrologyClass Metrology;
        public ProtectionClass Protection;
        public FaultsClass Faults;
        public Chart MyLiveChart;
        public DataGridView MyLiveGrid;
        public DataGridView MyCalGrid;
        public DataGridView TcrGrid;
        public DataGridView AutoCalGrid;
        /// <summary>
        /// Print grids whose visibility gates DoPollPrint: unless asked for "Now", a print read is
        /// queued only while at least one of them is visible.
        /// </summary>
        public List<DataGridView> MyPrintGrids;
        public PedLoggingClass Logging;
        public List<DeviceClass> IxvaTixList;
        /// <summary>
        /// Holds one AllZonesClass slot per discovered device; DoPollAllZones grows the slot list
        /// and sets each slot's device before its read.
        /// </summary>
        public AllZonesGuiClass AllZonesGui;
        public ListBox EventLogList;
        private byte[] Prints = { 1, 6, 1, 0, 38, 200, 1, 21, 200, 1, 27, 200, 1, 31, 200, 1, 26, 200, 1, 30, 200, 1, 28, 200, 1, 32, 200, 1, 34, 200, 1, 35, 200, 1, 29, 200, 1, 33, 200, 1, 20, 200, 1, 22, 200, 1, 17, 200, 1, 25, 200, 1, 19, 200, 1, 18, 200, 1, 24, 200, 1, 23, 200,
                                    2, 21, 200, 2, 27, 200, 2, 31, 200, 2, 26, 200, 2, 30, 200, 2, 28, 200, 2, 32, 200, 2, 34, 200, 2, 35, 200, 2, 29, 200, 2, 33, 200, 2, 20, 200, 2, 22, 200, 2, 17, 200, 2, 25, 200, 2, 19, 200, 2, 18, 200, 2, 24, 200, 2, 23 };
        /// <summary>
        /// MetrologyReadings, MetrologySetup, RtoTDetails, ProtectionDetails and MiscRead are
        /// request frames that UdpPolling sends unchanged, each as one datagram of its full length,
        /// one table per step of its cycle.
        /// </summary>
        private byte[] MetrologyReadings = { 1, 6, 1, 0, 8, 134,  1, 4, 134, 1, 9, 134, 1, 14, 134, 1, 19, 134, 1, 24, 134, 1, 29, 134, 1, 34, 134, 1, 39 };
        private byte[] MetrologySetup = { 1, 6, 1, 0, 8, 134,  1, 3, 134, 1, 8, 134, 1, 13, 134, 1, 18, 134, 1, 23, 134, 1, 28, 134, 1, 33, 134, 1, 38 };
        private byte[] RtoTDetails = { 1, 6, 1, 0, 15, 130, 1, 18, 130, 1, 21, 130, 1, 24, 130, 1, 27, 130, 1, 17, 130, 1, 20, 130, 1, 23, 130, 1, 26, 130, 1, 16, 130, 1, 19, 130, 1, 22, 130, 1, 25, 130, 1, 2, 130, 1, 28, 130, 1, 29, 130, 1, 30 };
        private byte[] ProtectionDetails = { 1, 6, 1, 0, 4, 132, 1, 33, 132, 1, 45, 132, 1, 39, 132, 1, 24 };
        private byte[] MiscRead = { 1, 6, 1, 0, 4, 129, 1, 37, 129, 1, 60, 129, 2, 37, 129, 2, 60 };
        /******************************************************************************************************************/
        public PedestalClass()
        {
            // Builds every subsystem, one ModelPidClass per zone, and the links between them;
            // nothing talks to a device yet. Zones is read first because the ModelPid count and
            // the zone wiring below depend on it.
            Zones = Talvevan.Services.FeatureSet.Zones;
            ModelPid = new List<ModelPidClass>();
            PowerDelivery = new PowerDeliveryClass();
            RtoT = new RtoTClass();
            Ats = new AtsClass();
            SpScaling = new SpScalingClass();
            Logging = new PedLoggingClass();
            Faults = new FaultsClass();
            Protection = new ProtectionClass();
            Sources = new SourcesClass();
            Metrology = new MetrologyClass();
            for (byte i = 0; i < Zones; i++)
            {
                ModelPid.Add(new ModelPidClass(i));
            }
            // RtoT, the Ats zones, Sources, Metrology and Logging are handed references to the
            // same ModelPid, Ats and sensor objects, so a value a poll response stores in one of
            // them is what every page reads.
            RtoT.AtsRef = Ats;
            for (byte i = 0; i < Zones; i++)
            {
                RtoT.ModelPidRef[i] = ModelPid[i];
                Ats.AtsZone[i].ModelPidRef = ModelPid[i];
            }
            RtoT.LoggingSensors = Sources.LoggingSensor;
            Faults.Ped = this;
            MyPrintGrids = new List<DataGridView>();
            Logging.Metrology = Metrology;
            Sources.ModelPid = ModelPid;
            Metrology.Ats = Ats;
            Metrology.ModelPid = ModelPid;
            AllZonesGui = new AllZonesGuiClass();
            AllZonesGui.Grid = null;
            AllZonesGui.AllZonesChart = null;
            Cal = new CalibrateClass();
            // Both timers are created disabled and only run once Start succeeds; their tick
            // handlers assume Device and the GUI controls are already in place.
            PollingTimer = new Timer();
            PollingTimer.Interval = 2000;
            PollingTimer.Tick += new EventHandler(PollingTimer_Tick);
            GuiTimer = new Timer();
            GuiTimer.Interval = 500;
            GuiTimer.Tick += new EventHandler(GuiTimer_Tick);
        }
        /// <summary>
        /// WinForms Timer ticks run on the UI thread, so this whole redraw runs there every 500 ms,
        /// copying the latest polled values into each page's grids and charts. Exceptions are
        /// caught here only around the event-log block; the other calls rely on their own handling.
        /// </summary>
        private void GuiTimer_Tick(object sender, EventArgs e)
        {
            Logging.CurrentDeviceZone = SelectedZoneNumber;       //Pull in current zone logging checkbox item(s)
            // The grid goes first because DisplayData fills each zone entry's MemberData, which
            // RefreshMonitorChart needs before it can plot, so a newly built row plots on the same
            // tick.
            RefreshMonitorGrid();
            RefreshMonitorChart();
            PowerDelivery.RefreshCurrentLimitChart();             //Transfer limit values into chart series
            PowerDelivery.RefreshVoltageLimitChart();
            PowerDelivery.RefreshSlewChart();
            PowerDelivery.RefeshPowerDeliveryChart();
            PowerDelivery.RefreshGrid();
            RtoT.RefreshCharts();
            RefreshRtoTGrid();
            Sources.RefreshGrid();
            Metrology.RefreshGrids();
            Ats.RefreshGrid();                         //Transfer Ats grid values into chart series
            RefreshAtsChart();
            RefreshCalGrid();
            AllZonesGui.RefreshChart();
            AllZonesGui.RefreshGrid();
            SpScaling.RefreshGrid();
            Faults.RefreshGrid();
            Faults.RefreshCharts();
            Protection.Refresh();
            // Print grids refresh for instances 0 and 1, plus 2 with three zones or 2 to 5 with
            // six; four or five zones refresh only the first two.
            ModelPid[0].Prints.RefreshGrid();
            ModelPid[1].Prints.RefreshGrid();
            if (Zones == 3) ModelPid[2].Prints.RefreshGrid();
            if (Zones == 6)
            {
                ModelPid[2].Prints.RefreshGrid();
                ModelPid[3].Prints.RefreshGrid();
                ModelPid[4].Prints.RefreshGrid();
                ModelPid[5].Prints.RefreshGrid();
            }
            try
            {           // Adding to local copy that mimics GuiGrid in LoggingClass
                // At most one event-log line moves to EventLogList per tick, so a burst of ten
                // lines takes about five seconds to appear. While EventLogList is null lines stay
                // queued; null or empty lines are dequeued and dropped; any exception here is
                // swallowed.
                lock (EventLogQueue)
                {
                    if (EventLogQueue.Count > 0)
                    {
                        if (EventLogList != null)
                        {
                            string Temp = EventLogQueue.Dequeue();
                            if (Temp != null && Temp != "") EventLogList.Items.Add(Temp);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Hooks the monitor grid's events, prepares the power-delivery, RtoT, scaling, print and
        /// all-zones displays, and clears the chart series. It needs MyLiveChart, MyLiveGrid,
        /// TcrGrid, AutoCalGrid and Ats.Chart assigned first. Call it once: += adds the grid
        /// handlers again on every call, so a second call would make each event fire twice.
        /// </summary>
        public void Setup()
        {
            // The live chart starts empty; its lines come from the ZoneEntryClass objects made
            // when SetupMonitorGrid adds rows on the first grid refresh.
            MyLiveChart.Series.Clear();
            MyLiveChart.ChartAreas[0].AxisX.Title = "Time";
            MyLiveChart.ChartAreas[0].AxisY.Title = "Value";
            // Event handlers for Monitor Grid
            MyLiveGrid.GotFocus += new EventHandler(MyLiveGrid_GotFocus);
            MyLiveGrid.CellContentClick += new DataGridViewCellEventHandler(MyLiveGrid_CellContentClick);
            MyLiveGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(MyLiveGrid_MouseDown);
            //Set up power delivery
            PowerDelivery.Setup();
            Ats.Chart.Series.Clear();
            RtoT.TcrGrid = TcrGrid;
            RtoT.AutoCalGrid = AutoCalGrid;
            RtoT.Setup(Zones);
            SpScaling.Setup();
            // Builds print grids for the same zone instances that GuiTimer_Tick refreshes.
            ModelPid[0].Prints.BuildGrid();
            ModelPid[1].Prints.BuildGrid();
            if (Zones == 3) ModelPid[2].Prints.BuildGrid();
            if (Zones == 6)
            {
                ModelPid[2].Prints.BuildGrid();
                ModelPid[3].Prints.BuildGrid();
                ModelPid[4].Prints.BuildGrid();
                ModelPid[5].Prints.BuildGrid();
            }
            // Set up the AllZones Gui
            AllZonesGui.Setup();
        }
        /******************************************************************************************************************/
        // Monitor Grid Events.
        //
        private void MyLiveGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Needed to make the check boxes respond once clicked.
            MyLiveGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        private void MyLiveGrid_GotFocus(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Only the right button rebuilds the menu, and it is rebuilt on every right press so it
        /// reflects the current selection.
        /// </summary>
        private void MyLiveGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right) BuildRightClickMenu(MyLiveGrid);
        }
        /// <summary>
        /// Builds a context menu for the monitor grid with one possible item, "Delete Watch Point",
        /// which BuiltMenu_ItemClicked recognises by its text.
        /// </summary>
        private void BuildRightClickMenu(DataGridView Grid)
        {
            ContextMenuStrip MyContextMenuStrip = new ContextMenuStrip();
            MyContextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(BuiltMenu_ItemClicked);
            if (Grid != null)
            {
                // Only the first selected cell is tested. Rows 0 to 15 never get the item, and the
                // black test reads the cell's own style, which in this class is set black only on
                // column 0 of rows filled by AppendAddOns; fixed rows colour themselves through
                // DefaultCellStyle, so right-clicking them gives an empty menu.
                if (Grid.SelectedCells[0].RowIndex >= 16)
                {
                    if (Grid.SelectedCells[0].Style.ForeColor == Color.Black) MyContextMenuStrip.Items.Add("Delete Watch Point");
                }
            }
            // The grid's menu is replaced on every right press; when no item qualifies it is an
            // empty strip.
            Grid.ContextMenuStrip = MyContextMenuStrip;
        }
        /// <summary>
        /// Acts only for the "Delete Watch Point" item and only when the first selected cell
        /// carries a row's zone-entry list, which SetupMonitorGrid stores on the Name cell. The
        /// features file is edited first, then the row's Tag and the tags and values of its first
        /// three cells are cleared.
        /// </summary>
        private void BuiltMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == "Delete Watch Point")
            {
                if (MyLiveGrid.SelectedCells[0].Tag is List<ZoneEntryClass>)
                {
                    List<ZoneEntryClass> Entry = (List<ZoneEntryClass>)MyLiveGrid.SelectedCells[0].Tag;
                    DeletePgAddOn(Entry);
                    int Row = MyLiveGrid.SelectedCells[0].RowIndex;
                    MyLiveGrid.Rows[Row].Tag = null;
                    MyLiveGrid.Rows[Row].Cells[0].Tag = null;
                    MyLiveGrid.Rows[Row].Cells[0].Value = null;
                    MyLiveGrid.Rows[Row].Cells[1].Tag = null;
                    MyLiveGrid.Rows[Row].Cells[1].Value = null;
                    MyLiveGrid.Rows[Row].Cells[2].Tag = null;
                    MyLiveGrid.Rows[Row].Cells[2].Value = null;
                }
            }
        }
        /// <summary>
        /// Removes an add-on watch point from Features.eff by reading every line, leaving out the
        /// matching PgAdd lines, and writing the rest back to the same file. The name is relative,
        /// so it resolves against the process's current directory.
        /// </summary>
        private void DeletePgAddOn(List<ZoneEntryClass> Entry)
        {
            string FeaturesFileName = "Features.eff";
            string CMI = "";
            StreamReader MyReader;
            StreamWriter MyWriter;
            string CmemberClassId;
            string MmemberClassId;
            List<string> Lines = new List<string>();
            bool Show = true;
            // With no file there is nothing to edit; the caller still clears the grid row
            // afterwards.
            if (File.Exists(FeaturesFileName) == false) return;           // Cannot start, no file present.
            // Match keys come from the first zone entry only. For an I=Zone row every entry shares
            // one class and member, and for a fixed-instance row AppendAddOns put the add-on
            // member in that first entry.
            CmemberClassId = "C=" + Entry[0].MemberData.ClassId.ToString();
            MmemberClassId = "M=" + Entry[0].MemberData.MemberId.ToString();
            MyReader = new StreamReader(FeaturesFileName);
            while (!MyReader.EndOfStream)
            {
                CMI = MyReader.ReadLine();
                if (CMI == "") continue;                                // Cannot parse empty.
                // Example: "PgAdd;C=129 M=67 I=Zone" splits into PgAdd, C=129, M=67 and I=Zone.
                // Two spaces in a row give an extra empty word, which the Contains tests ignore.
                string[] Set = CMI.Split(new Char[] { ';', ' ' });      // Parse the CMI into an array of words.
                // A line is dropped when it holds the word PgAdd and the exact C= and M= words of
                // the entry; no I= word is compared, so every PgAdd line for that class and member
                // goes whatever its instance. Other non-empty lines are kept in order, while empty
                // lines are not written back.
                if (Set.Contains("PgAdd") && Set.Contains(CmemberClassId) && Set.Contains(MmemberClassId))
                {
                    // The entry being deleted is left out of the file.
                }
                else
                {
                    Lines.Add(CMI);     // not the one to delete so put back into file.
                }
            }
            // The reader has to be closed before the StreamWriter opens the same path for writing;
            // collecting the kept lines in memory first is what lets the file be rewritten in
            // place.
            MyReader.Close();
            try
            {
                // A read-only file is made writable first, and it stays writable afterwards.
                FileAttributes attributes = File.GetAttributes(FeaturesFileName);
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    attributes = RemoveAttribute(attributes, FileAttributes.ReadOnly);
                    File.SetAttributes(FeaturesFileName, attributes);
                }
                // StreamWriter truncates the file and writes the kept lines in their original
                // order. Any exception while changing attributes or writing is swallowed, so the
                // caller clears the grid row whether or not the file changed.
                MyWriter = new StreamWriter(FeaturesFileName);
                foreach (var l in Lines)
                {
                    MyWriter.WriteLine(l);
                }
                MyWriter.Close();

            }
            catch { }
        }
        /// <summary>
        /// Clears the given flags with a mask: ReadOnly | Archive with ReadOnly removed leaves
        /// Archive, and flags that were not set stay unset.
        /// </summary>
        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }
        /// <summary>
        /// Writes byte 1 to class 129 member 44 at instance 1, and also at instances 3 and 5 with
        /// six zones, each through WriteSingle with no callback. Does nothing before a device has
        /// been found.
        /// </summary>
        public void ClearFaults()
        {
            if (Device == null) return;
            MemberDataClass Temp = Device.FindParamViaCMI(129, 44, 1);
            Temp.Value.Byte = 1;
            Device.WriteSingle(Temp, null);
            if (Zones == 6)
            {
                Temp = Device.FindParamViaCMI(129, 44, 3);
                Temp.Value.Byte = 1;
                Device.WriteSingle(Temp, null);

                Temp = Device.FindParamViaCMI(129, 44, 5);
                Temp.Value.Byte = 1;
                Device.WriteSingle(Temp, null);
            }
        }
        /// <summary>
        /// Returns the first discovered PGL or PED device whose Watbus zone equals
        /// SelectedZoneNumber, or null when none matches. DiscoveredDevices must be set before
        /// Start or the first polling tick.
        /// </summary>
        private DeviceClass GetCurrentDevice()
        {
            DeviceClass RetVal = DiscoveredDevices.DevicesRef.Find(x => (x.Type == "PGL" || x.Type == "PED") && x.WatbusDevice.zone == SelectedZoneNumber);
            return RetVal;
        }
        /// <summary>
        /// Also refreshes IxvaTixList, which DoPollAllZones indexes right after this call.
        /// </summary>
        private int NumberOfIxvaTixs()
        {
            IxvaTixList = DiscoveredDevices.DevicesRef.FindAll(x => x.Type == "PGL" || x.Type == "PED");
            return IxvaTixList.Count;
        }
        /// <summary>
        /// Binds the page to the device for the selected zone and starts it. Returns false, leaving
        /// both timers off, when no device matches. On success it wires the device into the
        /// subsystems, enables both timers, queues one full round of reads through PollAll, stamps
        /// ChartStartTime and sets up ATS; a three-zone setup then reshapes the monitor grid.
        /// </summary>
        public bool Start()
        {
            Device = GetCurrentDevice();
            if (Device == null) return false;
            TransManagerRef = Device.TransManagerRef;
            
            // Instance 2 of the member the monitor grid shows as Power Available decides the zone
            // count: when the device does not report it as valid, Zones drops to 1; otherwise the
            // constructor's count is kept.
            MemberDataClass Z3 = Device.FindParamViaCMI(129, 31, 2);
            if (!Z3.Valid) Zones = 1;

            UseUdpPolling = Talvevan.Services.FeatureSet.UdpStreaming;
            Protection.DeviceRef = Device;
            Logging.Device = Device;
            Cal.Device = Device;
            Sources.Device = Device;
            Sources.AllDevices = AllDevices;
            Faults.DeviceRef = Device;
            PowerDelivery.Device = Device;
            // The first polling tick comes only after the 2000 ms initial interval, by which time
            // PollAll below has already queued the startup reads.
            PollingTimer.Enabled = true;
            GuiTimer.Enabled = true;
            //
            //  RtoT display setup
            RtoT.DeviceRef = Device;
            RtoT.TransManagerRef = TransManagerRef;
            // Only RtoT zones 0 and 1 get the device here; every polling tick then sets the
            // entries for all Zones.
            RtoT.Zone[0].DeviceRef = Device;
            RtoT.Zone[1].DeviceRef = Device;
            RtoT.TcrGrid = TcrGrid;
            Protection.Setup();
            // ChartStartTime is stamped after the startup reads are queued; MonitorChartSetMinTime
            // measures chart positions from it.
            PollAll();
            ChartStartTime = DateTime.Now;
            Ats.Setup();
            // Tweaks for 3 zone.
            if (Zones == 3)
            {
                // The grid's grandparent TableLayoutPanel gets a fixed first-column width of 688,
                // which relies on MyLiveGrid sitting two TableLayoutPanels deep.
                TableLayoutPanel Tlp = MyLiveGrid.Parent as TableLayoutPanel;
                Tlp = Tlp.Parent as TableLayoutPanel;
                Tlp.ColumnStyles[0].Width = 688;
                // Units takes the display position numbered ColDef.Zone3 and Show the one numbered
                // ColDef.NewZone3; only the display order changes, so code indexing columns by
                // ColDef is unaffected.
                DataGridViewColumn Du = MyLiveGrid.Columns[ColDef.Units];
                Du.DisplayIndex = ColDef.Zone3;
                DataGridViewColumn Dn = MyLiveGrid.Columns[ColDef.Show];
                Dn.DisplayIndex = ColDef.NewZone3;
                MyLiveGrid.Columns[ColDef.Name].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                MyLiveGrid.Columns[ColDef.InnerZone].MinimumWidth = 93;
                MyLiveGrid.Columns[ColDef.OuterZone].MinimumWidth = 93;
                MyLiveGrid.Columns[ColDef.Zone3].MinimumWidth = 93;
                MyLiveGrid.Columns[ColDef.InnerZone].HeaderText = "Zone 1";
                MyLiveGrid.Columns[ColDef.OuterZone].HeaderText = "Zone 2";
                MyLiveGrid.Columns[ColDef.Zone3].HeaderText = "Zone 3";
                MyLiveGrid.Columns[ColDef.Units].HeaderText = "Units";
                MyLiveGrid.Columns[ColDef.NewInnerZone].HeaderText = "New1";
                MyLiveGrid.Columns[ColDef.NewOuterZone].HeaderText = "New2";
                MyLiveGrid.Columns[ColDef.NewZone3].HeaderText = "New3";
                // Every column then sizes to its content and cannot be sorted by a header click,
                // which keeps the rows in the fixed order that RefreshMonitorGrid addresses by
                // index.
                foreach (DataGridViewColumn colB in MyLiveGrid.Columns)
                {
                    colB.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    colB.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            return true;
        }
        /// <summary>
        /// Pause stops only polling; GuiTimer keeps redrawing with the last values received, and
        /// Resume restarts polling at the step where it stopped.
        /// </summary>
        public void Pause() { PollingTimer.Enabled = false; }
        public void Resume() { PollingTimer.Enabled = true; }
        /// <summary>
        /// Stops polling, the page refresh and logging; the main window calls it when it closes.
        /// </summary>
        public void Stop()
        {
            PollingTimer.Enabled = false;
            GuiTimer.Enabled = false;
            Logging.StopLogging();
        }
        /// <summary>
        /// One polling step per tick. It re-resolves the device and hands it to every subsystem,
        /// retunes its own interval from the transmit-queue depth, queues the reads for the current
        /// PollingItem step, and finally shows the model state. A full pass of steps 0 to 6 takes
        /// seven ticks, 0.7 s at the 100 ms idle interval.
        /// </summary>
        private void PollingTimer_Tick(object sender, EventArgs e)
        {
            // With no device the tick returns at once, and the interval stays as it was last set.
            Device = GetCurrentDevice();
            if (Device == null) return;
            TransManagerRef = Device.TransManagerRef;
            SpScaling.TransManagerRef = TransManagerRef;
            RtoT.TcrGrid = TcrGrid;
            //
            SpScaling.DeviceRef = Device;
            // ModelPid entries get the device for instances 0 and 1, plus 2 with three zones or 2
            // to 5 with six.
            ModelPid[0].Device = Device;
            ModelPid[1].Device = Device;
            if (Zones == 3) ModelPid[2].Device = Device;
            if (Zones == 6)
            {
                ModelPid[2].Device = Device;
                ModelPid[3].Device = Device;
                ModelPid[4].Device = Device;
                ModelPid[5].Device = Device;
            }
            Sources.Device = Device;
            Sources.AllDevices = AllDevices;
            Sources.MetrologyRef = Metrology;
            Metrology.Device = Device;
            Metrology.AllDevices = AllDevices;
            Protection.DeviceRef = Device;
            Ats.Device = Device;
            for (int i = 0; i < Zones; i++) RtoT.Zone[i].DeviceRef = Device;
            RtoT.DeviceRef = Device;
            PowerDelivery.Device = Device;
            Logging.Device = Device;
            Cal.Device = Device;
            Faults.DeviceRef = Device;
            PowerDelivery.Device = Device;
            Transaction Trans;
            // Back-pressure on the transmit queue, tested from the deepest level down. Example:
            // 120 pending gives 500 ms, 60 gives 200 ms, 30 gives 100 ms (200 ms with UDP
            // streaming); above 250 the queue is drained instead and the interval keeps its last
            // value.
            if (TransManagerRef.WatbusClient.TxQueue.Count > 250)
            {
                // Removes from the head, the oldest requests, until four remain: with 300 pending,
                // 296 are discarded. A failed TryDequeue just loops again.
                while (TransManagerRef.WatbusClient.TxQueue.Count > 4)
                {
                    if (TransManagerRef.WatbusClient.TxQueue.TryDequeue(out Trans) == true) { }
                }
            }
            else if (TransManagerRef.WatbusClient.TxQueue.Count > 200) PollingTimer.Interval = 1000;
            else if (TransManagerRef.WatbusClient.TxQueue.Count > 100) PollingTimer.Interval = 500;
            else if (TransManagerRef.WatbusClient.TxQueue.Count > 50) PollingTimer.Interval = 200;
            else
            {
                if (UseUdpPolling) PollingTimer.Interval = 200;
                else PollingTimer.Interval = 100;
            }
            bool IgnoreVisible = true;      // Only used for debug during development.
            // Steps 0 and 1 split the model PID reads between zones, 2 and 3 do the same for ATS,
            // 4 reads metrology groups, 5 reads the slow-changing pages, and 6 runs the
            // cross-device and event-log reads and restarts the cycle.
            switch (PollingItem)
            {
                // Any value outside 0 to 6 is reset to 0 without queuing reads on this tick.
                default:
                    PollingItem = 0;
                    break;
                // Step 0 polls model PID instance 1, plus 3 and 5 with six zones; step 1 covers
                // instance 2, plus 3 with three zones or 4 and 6 with six.
                case 0:
                    ModelPid[0].DoPoll();
                    if (Zones == 6)
                    {
                        ModelPid[2].DoPoll();
                        ModelPid[4].DoPoll();
                    }
                    PollingItem++;
                    break;
                case 1:
                    ModelPid[1].DoPoll();
                    if (Zones == 3) ModelPid[2].DoPoll();
                    if (Zones == 6)
                    {
                        ModelPid[3].DoPoll();
                        ModelPid[5].DoPoll();
                    }
                    PollingItem++;
                    break;
                // Step 2 polls ATS instance 1 through both Ats.DoPoll and the class-133 read in
                // DoPollAts, plus 3 and 5 with six zones, then metrology data; step 3 repeats the
                // ATS part for instance 2 and the remaining zones.
                case 2:
                    Ats.DoPoll(1);
                    DoPollAts(1);
                    if (Zones == 6)
                    {
                        Ats.DoPoll(3);
                        Ats.DoPoll(5);
                    }
                    Metrology.PollData();
                    PollingItem++;
                    break;
                case 3:
                    Ats.DoPoll(2);
                    DoPollAts(2);
                    if (Zones == 3) Ats.DoPoll(3);
                    if (Zones == 6)
                    {
                        Ats.DoPoll(4);
                        Ats.DoPoll(6);
                    }
                    PollingItem++;
                    break;
                case 4:
                    Metrology.PollGroups();
                    PollingItem++;
                    break;
                case 5:     // Things that aren't polled often because they change rarely
                    // Every call here passes "WhenVisible"; DoPollPrint and DoPollCal skip their
                    // reads while their grids are hidden. Only the print that PollingPrintNumber
                    // names is read for each zone on this cycle.
                    PowerDelivery.DoPoll(1, "WhenVisible");
                    PowerDelivery.DoPoll(2, "WhenVisible");
                    if (Zones == 3) PowerDelivery.DoPoll(3, "WhenVisible");
                    if (Zones == 6)
                    {
                        PowerDelivery.DoPoll(3, "WhenVisible");
                        PowerDelivery.DoPoll(4, "WhenVisible");
                        PowerDelivery.DoPoll(5, "WhenVisible");
                        PowerDelivery.DoPoll(6, "WhenVisible");
                    }
                    DoPollPrint(1, PollingPrintNumber, "WhenVisible");
                    DoPollPrint(2, PollingPrintNumber, "WhenVisible");
                    if (Zones == 3) DoPollPrint(3, PollingPrintNumber, "WhenVisible");
                    if (Zones == 6)
                    {
                        DoPollPrint(3, PollingPrintNumber, "WhenVisible");
                        DoPollPrint(4, PollingPrintNumber, "WhenVisible");
                        DoPollPrint(5, PollingPrintNumber, "WhenVisible");
                        DoPollPrint(6, PollingPrintNumber, "WhenVisible");
                    }
                    Protection.DoPoll(1, "WhenVisible");
                    Protection.DoPoll(2, "WhenVisible");
                    if (Zones == 3) Protection.DoPoll(3, "WhenVisible");
                    if (Zones == 6)
                    {
                        Protection.DoPoll(3, "WhenVisible");
                        Protection.DoPoll(4, "WhenVisible");
                        Protection.DoPoll(5, "WhenVisible");
                        Protection.DoPoll(6, "WhenVisible");
                    }
                    RtoT.ReadRtoT(1, "WhenVisible");
                    RtoT.ReadRtoT(2, "WhenVisible");
                    if (Zones == 3) RtoT.ReadRtoT(3, "WhenVisible");
                    if (Zones == 6)
                    {
                        RtoT.ReadRtoT(3, "WhenVisible");
                        RtoT.ReadRtoT(4, "WhenVisible");
                        RtoT.ReadRtoT(5, "WhenVisible");
                        RtoT.ReadRtoT(6, "WhenVisible");
                    }
                    DoPollCal(1, "WhenVisible");
                    DoPollCal(2, "WhenVisible");
                    if (Zones == 3) DoPollCal(3, "WhenVisible");
                    // The digital-I/O read for instance 4 and the class-129 reads of models 1 and
                    // 2 are queued on every cycle without a visibility check.
                    DoPollDio(4);
                    DoPollModel(1);
                    DoPollModel(2);
                    PollingItem++;
                    break;
                // Step 6 queues scaling reads for instances 1 to 4, the event-log request and one
                // device of the all-zones round-robin; then the print number advances (8 wraps to
                // 1) and the cycle restarts at step 0.
                case 6:
                    SpScaling.DoPoll(Device, 1);
                    SpScaling.DoPoll(Device, 2);
                    SpScaling.DoPoll(Device, 3);
                    SpScaling.DoPoll(Device, 4);
                    GetEventLog();
                    DoPollAllZones();
                    PollingPrintNumber++;
                    if (PollingPrintNumber > 8) PollingPrintNumber = 1;
                    PollingItem = 0;
                    StartingUp = false;
                    break;
            }
            // Runs on every tick whatever the step, feeding Protection the byte of class 129
            // member 43 instance 1, the member the monitor grid shows as State.
            Protection.DisplayModelState(Device.FindParamViaCMI(129, 43, 1).Value.Byte);
        }
        /// <summary>
        /// Polls by datagram instead of by transaction: each call sends at most one of the five
        /// request tables through the device's UdpClient, after making sure the print grids exist.
        /// It advances the same PollingItem as PollingTimer_Tick.
        /// </summary>
        private void UdpPolling()
        {
            // Nothing happens until the device has a UDP client.
            if (Device.UdpClient == null) return;
            ModelPid[0].Prints.Dev = Device;
            ModelPid[1].Prints.Dev = Device;
            // Grids for zones 1 and 2 are rebuilt only while the first one is empty; with six
            // zones, grids 3 to 6 are rebuilt on every call.
            if (ModelPid[0].Prints.Grid.RowCount < 1)
            {
                ModelPid[0].Prints.BuildGrid();
                ModelPid[1].Prints.BuildGrid();
            }
            if (Zones == 6)
            {
                ModelPid[2].Prints.Dev = Device;
                ModelPid[3].Prints.Dev = Device;
                ModelPid[4].Prints.Dev = Device;
                ModelPid[5].Prints.Dev = Device;
                ModelPid[2].Prints.BuildGrid();
                ModelPid[3].Prints.BuildGrid();
                ModelPid[4].Prints.BuildGrid();
                ModelPid[5].Prints.BuildGrid();
            }
            // The switch tests the value before the increment. Value 0 sends nothing, 1 to 5 send
            // one table each, and 6 falls to default and resets, so one cycle is seven calls with
            // five sends.
            switch (PollingItem++)
            {
                case 0: break;
                case 1: Device.UdpClient.Send(MetrologyReadings, MetrologyReadings.Length); break;
                case 2: Device.UdpClient.Send(RtoTDetails, RtoTDetails.Length); break;
                case 3: Device.UdpClient.Send(ProtectionDetails, ProtectionDetails.Length); break;
                case 4: Device.UdpClient.Send(MetrologySetup, MetrologySetup.Length); break;
                case 5: Device.UdpClient.Send(MiscRead, MiscRead.Length); break;
                default: PollingItem = 0; break;
            }
        }
        /// <summary>
        /// Queues one read of everything the page shows, right after Start binds the device. Each
        /// call passes "Now", which bypasses the visibility checks the same calls get in step 5 of
        /// the polling cycle.
        /// </summary>
        private void PollAll()
        {
            // Called once when first started up.
            ModelPid[0].DoPoll();
            ModelPid[1].DoPoll();
            if (Zones == 3) ModelPid[2].DoPoll();
            if (Zones == 6)
            {
                ModelPid[2].DoPoll();
                ModelPid[3].DoPoll();
                ModelPid[4].DoPoll();
                ModelPid[5].DoPoll();
            }
            Ats.DoPoll(1);
            Ats.DoPoll(2);
            if (Zones == 3) Ats.DoPoll(3);
            if (Zones == 6)
            {
                Ats.DoPoll(3);
                Ats.DoPoll(4);
                Ats.DoPoll(5);
                Ats.DoPoll(6);
            }
            PowerDelivery.DoPoll(1, "Now");
            PowerDelivery.DoPoll(2, "Now");
            if (Zones == 3)
            {
                PowerDelivery.DoPoll(3, "Now");
                RtoT.ReadRtoT(3, "Now");
            }
            if (Zones == 6)
            {
                RtoT.ReadRtoT(3, "Now");
                RtoT.ReadRtoT(4, "Now");
                RtoT.ReadRtoT(5, "Now");
                RtoT.ReadRtoT(6, "Now");
            }
            Protection.DoPoll(1, "Now");
            Protection.DoPoll(2, "Now");
            if (Zones == 3) Protection.DoPoll(3, "Now");
            if (Zones == 6)
            {
                Protection.DoPoll(3, "Now");
                Protection.DoPoll(4, "Now");
                Protection.DoPoll(5, "Now");
                Protection.DoPoll(6, "Now");
            }
            // Reads all NumberOfPrints prints for models 1 and 2, and 3 with three zones: 16 reads
            // for two zones, 24 for three.
            for (byte i = 1; i <= NumberOfPrints; i++)
            {
                DoPollPrint(1, i, "Now");
                DoPollPrint(2, i, "Now");
                if (Zones == 3) DoPollPrint(3, i, "Now");
            }
        }
        private void GetEventLog()
        {   // Doing this request tells the public event log (Access Guipanel) to move the contents of its 
            // Private Event log to this buffer.Each gui(WN1 and Access) ask for it on their off cycle.
            Transaction Trans = new Transaction();
            if (Device == null) return;
            // Queued once per polling cycle from step 6; the reply goes to EventLogRead. Nothing
            // is queued before a device has been found.
            Trans.Command = "ReadSingle";
            Trans.Instance = 1;
            Trans.Class = 16;
            Trans.ReadCallback = new Callback(EventLogRead);
            Trans.Member = 208;             // MetEventLog, Asking DLL to get the Log from public buffer.
            Trans.CoeIndex = 16;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        /// <summary>
        /// Takes one text line from the reply. A missing point list, a null first point or an empty
        /// string is ignored; otherwise the line goes into this page's queue and Logging's queue
        /// inside one lock, so calls from this method reach both queues in the same order.
        /// </summary>
        private void EventLogRead(Transaction Trans)
        {
            if (Trans.PointsList == null) return;
            if (Trans.PointsList[0] == null) return;
            string Temp = Trans.PointsList[0].StringValue;
            if (Temp == "") return;
            lock (EventLogQueue)
            {
                EventLogQueue.Enqueue(Temp);
                Logging.EventLogQueue.Enqueue(Temp);
            }
        }
        /// <summary>
        /// Calibration actions run against the device and transaction manager that Start or the
        /// last polling tick resolved.
        /// </summary>
        public void ToggleCalEnable()
        {
            Cal.ToggleCalEnable(TransManagerRef, Device);
        }
        public void TransferLegacyCal()
        {
            Cal.TransferLegacyCal(TransManagerRef, Device);
        }
        /// <summary>
        /// Copies print settings from the ModelPid[0] grid into the ModelPid[1] grid; only the grid
        /// changes, nothing is sent to the device here.
        /// </summary>
        public void CopyPrintsInnerToOuter()
        {
            ModelPid[0].Prints.Grid.CurrentCell = ModelPid[0].Prints.Grid[0, 0];
            for (int Row = 0; Row < ModelPid[0].Prints.Grid.Rows.Count; Row++)
            {
                for (int Col = 1; Col < ModelPid[0].Prints.Grid.Columns.Count; Col++)
                {
                    // Only odd columns are copied: with nine columns that is 1, 3, 5 and 7; column
                    // 0 and the even columns are never touched.
                    if (Col % 2 == 0) continue;
                    // A cell that is empty on either side is skipped.
                    if (ModelPid[1].Prints.Grid.Rows[Row].Cells[Col].Value == null ||
                        ModelPid[0].Prints.Grid.Rows[Row].Cells[Col].Value == null) continue;
                    if (ModelPid[1].Prints.Grid.Rows[Row].Cells[Col].Value.ToString() !=
                        ModelPid[0].Prints.Grid.Rows[Row].Cells[Col].Value.ToString())
                    {
                        // Only values whose text differs are copied, and the red foreground marks
                        // each copied cell as changed.
                        ModelPid[1].Prints.Grid.Rows[Row].Cells[Col].Value = ModelPid[0].Prints.Grid.Rows[Row].Cells[Col].Value;
                        ModelPid[1].Prints.Grid.Rows[Row].Cells[Col].Style.ForeColor = Color.Red;
                    }
                }
            }
        }
        /// <summary>
        /// Same as CopyPrintsInnerToOuter in the other direction: ModelPid[1] values go into the
        /// ModelPid[0] grid, and copied cells there turn red.
        /// </summary>
        public void CopyPrintsOuterToInner()
        {
            ModelPid[0].Prints.Grid.CurrentCell = ModelPid[0].Prints.Grid[0, 0];
            for (int Row = 0; Row < ModelPid[0].Prints.Grid.Rows.Count; Row++)
            {
                for (int Col = 1; Col < ModelPid[0].Prints.Grid.Columns.Count; Col++)
                {
                    if (Col % 2 == 0) continue;
                    if (ModelPid[1].Prints.Grid.Rows[Row].Cells[Col].Value == null ||
                        ModelPid[0].Prints.Grid.Rows[Row].Cells[Col].Value == null) continue;
                    if (ModelPid[0].Prints.Grid.Rows[Row].Cells[Col].Value.ToString() !=
                        ModelPid[1].Prints.Grid.Rows[Row].Cells[Col].Value.ToString())
                    {
                        ModelPid[0].Prints.Grid.Rows[Row].Cells[Col].Value = ModelPid[1].Prints.Grid.Rows[Row].Cells[Col].Value;
                        ModelPid[0].Prints.Grid.Rows[Row].Cells[Col].Style.ForeColor = Color.Red;
                    }
                }
            }
        }
        /// <summary>
        /// Copies odd columns from the print grid of ModelPid[SourceIndex] into every other zone's
        /// grid, with FeatureSet.Zones as the zone count. Empty cells on either side are skipped,
        /// only differing text is copied, and copied cells turn red. Example: SourceIndex 1 with
        /// four zones updates grids 0, 2 and 3.
        /// </summary>
        public void CopyPrintsSourceToAll(byte SourceIndex)
        {
            DataGridView SourceGrid = ModelPid[SourceIndex].Prints.Grid;
            DataGridView DestinationGrid;
            for (int ModelInstance = 0; ModelInstance < FeatureSet.Zones; ModelInstance++)
            {
                DestinationGrid = ModelPid[ModelInstance].Prints.Grid;
                DestinationGrid.CurrentCell = DestinationGrid[0, 0];
                if(ModelInstance!=SourceIndex)
                {
                    for (int Row = 0; Row < SourceGrid.Rows.Count; Row++)
                    {
                        for (int Col = 1; Col < SourceGrid.Columns.Count; Col += 2)
                        {
                            if (SourceGrid.Rows[Row].Cells[Col].Value == null || DestinationGrid.Rows[Row].Cells[Col].Value == null) continue;
                            if (DestinationGrid.Rows[Row].Cells[Col].Value.ToString() != SourceGrid.Rows[Row].Cells[Col].Value.ToString())
                            {
                                DestinationGrid.Rows[Row].Cells[Col].Value = SourceGrid.Rows[Row].Cells[Col].Value;
                                DestinationGrid.Rows[Row].Cells[Col].Style.ForeColor = Color.Red;
                            }
                        }
                    }
                }
            }
        }

        /******************************************************************************************************************/
        // Monitor Chart
        //
        private void RefreshMonitorChart()
        {
            // Appends one point per zone entry per GUI tick to that entry's chart line, labelled
            // with the time of day, for every row that has members. Points are added whether or
            // not the line is shown, so hidden lines keep their history.
            System.Windows.Forms.DataVisualization.Charting.Series MyLiveSeries;
            List<ZoneEntryClass> RowZones;
            //
            int MaxEntriesInQueue = 28800;     // Every 1/8 second for 1 hour. 
            //
            string NowAsString = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");

            foreach (DataGridViewRow MyRow in MyLiveGrid.Rows)
            {
                if (MyRow.Cells[ColDef.Name].Tag == null) continue;
                RowZones = (List<ZoneEntryClass>)MyRow.Cells[ColDef.Name].Tag;             // Value column has a list of series for each of 2 or 3 zones.
                foreach (ZoneEntryClass Zone in RowZones)
                {
                    if (Zone.ChartLine == null) continue;
                    if (Zone.MemberData == null) continue;
                    // A line loses one point per tick once it holds more than 28800, so its length
                    // settles at 28801 while the oldest points scroll off.
                    if (Zone.ChartLine.Points.Count > MaxEntriesInQueue) Zone.ChartLine.Points.RemoveAt(0);
                    // Only REAL, UINT/INT, UDINT/DINT and USINT members are plotted; any other
                    // type, ENUM for example, adds nothing.
                    if (Zone.MemberData.DataType == "REAL")
                    {
                        float Temp = Zone.MemberData.Value.Float;
                        Zone.ChartLine.Points.AddXY(NowAsString, Temp);        // Add to the chart
                    }
                    else if (Zone.MemberData.DataType == "UINT" || Zone.MemberData.DataType == "INT")
                    {
                        // The 16-bit value is read unsigned and cast to short, so 65535 plots as
                        // -1 and 40000 as -25536.
                        short Temp = (short)Zone.MemberData.Value.UInt16;
                        Zone.ChartLine.Points.AddXY(NowAsString, Temp);        // Add to the chart
                    }
                    else if (Zone.MemberData.DataType == "UDINT" || Zone.MemberData.DataType == "DINT")
                    {
                        // Likewise 4294967295 plots as -1 after the cast to int.
                        int Temp = (int)Zone.MemberData.Value.UInt32;
                        Zone.ChartLine.Points.AddXY(NowAsString, Temp);        // Add to the chart
                    }
                    else if (Zone.MemberData.DataType == "USINT")
                    {
                        byte Temp = Zone.MemberData.Value.Byte;
                        Zone.ChartLine.Points.AddXY(NowAsString, Temp);        // Add to the chart
                    }
                }
            }
        }
        /// <summary>
        /// For every ATS grid row whose Show box is ticked, appends the current per-zone values to
        /// series named after the row's Item text and zone, creating series on first use, then
        /// trims long series. All of it runs inside lock (Ats.Chart.Series).
        /// </summary>
        private void RefreshAtsChart()
        {
            string NowAsString = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
            float testValue;
            lock (Ats.Chart.Series)
            {
                foreach (DataGridViewRow row in Ats.Grid.Rows)
                {
                    if (Convert.ToBoolean(row.Cells["Show"].Value) == true)        // Only add if checked
                    {
                        string Label = row.Cells["Item"].Value.ToString() + " 1";
                        // Zone 1 text that is not a number disables that series instead of adding
                        // a point.
                        if (Single.TryParse(row.Cells[Ats.ColumnInner].Value.ToString(),out testValue)) AtsSeries(Label).Points.AddXY(NowAsString, float.Parse(row.Cells[Ats.ColumnInner].Value.ToString()));
                        else AtsSeries(Label).Enabled = false;

                        string Label2;
                        // Series names: with Item "Volts", two zones give "Volts 1" and "Volts 2",
                        // three zones add "Volts 3", and six zones add "Volts Zone3" to "Volts
                        // Zone6" next to "Volts 2".
                        if (Zones == 3)
                        {
                            Label2 = row.Cells["Item"].Value.ToString() + " 2";
                            AtsSeries(Label2).Points.AddXY(NowAsString, float.Parse(row.Cells[Ats.ColumnOuter].Value.ToString()));
                            Label2 = row.Cells["Item"].Value.ToString() + " 3";
                            AtsSeries(Label2).Points.AddXY(NowAsString, float.Parse(row.Cells[Ats.ColumnZone3].Value.ToString()));
                        }
                        else
                        {
                            Label2 = row.Cells["Item"].Value.ToString() + " 2";
                            AtsSeries(Label2).Points.AddXY(NowAsString, float.Parse(row.Cells[Ats.ColumnOuter].Value.ToString()));
                        }
                        if (Zones == 6)
                        {
                            string Label3 = row.Cells["Item"].Value.ToString() + " Zone3";
                            string Label4 = row.Cells["Item"].Value.ToString() + " Zone4";
                            string Label5 = row.Cells["Item"].Value.ToString() + " Zone5";
                            string Label6 = row.Cells["Item"].Value.ToString() + " Zone6";
                            AtsSeries(Label3).Points.AddXY(NowAsString, float.Parse(row.Cells[Ats.ColumnZone3].Value.ToString()));
                            AtsSeries(Label4).Points.AddXY(NowAsString, float.Parse(row.Cells[Ats.ColumnZone4].Value.ToString()));
                            AtsSeries(Label5).Points.AddXY(NowAsString, float.Parse(row.Cells[Ats.ColumnZone5].Value.ToString()));
                            AtsSeries(Label6).Points.AddXY(NowAsString, float.Parse(row.Cells[Ats.ColumnZone6].Value.ToString()));
                        }
                    }
                }
                // Each series holding more than 7200 points loses its oldest point, one per tick,
                // so its length settles at 7201.
                int LocalIndex = 0;
                foreach (System.Windows.Forms.DataVisualization.Charting.Series Line in Ats.Chart.Series)
                {
                    if (LocalIndex < Ats.Chart.Series.Count)                       // Deleting from Ats.Chart was causing crashes.
                    {                                                              // Modified AxisMaximum, etc to not go over the index.
                        if (Ats.Chart.Series[LocalIndex].Points.Count > 7200)      // Locking the list above did not fix it.
                        {                                                          // This is a work around.
                            Ats.Chart.Series[LocalIndex].Points.RemoveAt(0);
                        }                                                          // Leave the extra point in the chart as a fill in.
                    }
                    LocalIndex++;
                }
            }
        }
        /// <summary>
        /// The ATS chart line of a grid row and zone, made the first time a checked row needs it.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Series AtsSeries(string Label)
        {
            System.Windows.Forms.DataVisualization.Charting.Series Line = Ats.Chart.Series.FindByName(Label);
            if (Line != null) return Line;
            Line = Ats.Chart.Series.Add(Label);
            Line.ChartType = SeriesChartType.FastLine;
            return Line;
        }
        /// <summary>
        /// Makes a zone entry whose chart line lives on MyLiveChart, enabled or not according to
        /// StartShowing.
        /// </summary>
        private ZoneEntryClass AddNewZoneEntryClass(bool StartShowing)
        {
            ZoneEntryClass MyCell = new ZoneEntryClass(MyLiveChart);
            MyCell.ChartLine.Enabled = StartShowing;        // Value of Show
            return MyCell; 
        }
        /// <summary>
        /// Shows the value and new-value columns for zones up to Zones and hides the rest, then
        /// adds rows until there are 40. Every new row gets a ZoneEntryClass for zones 1 and 2 and
        /// one more per extra zone, each with its own chart line and columns and a null MemberData
        /// that DisplayData fills later.
        /// </summary>
        private void SetupMonitorGrid()
        {
            if (Zones < 6)
            {
                MyLiveGrid.Columns[ColDef.Zone6].Visible = false;
                MyLiveGrid.Columns[ColDef.NewZone6].Visible = false;
            }
            else
            {
                MyLiveGrid.Columns[ColDef.Zone6].Visible = true;
                MyLiveGrid.Columns[ColDef.NewZone6].Visible = true;
            }
            if (Zones < 5)
            {
                MyLiveGrid.Columns[ColDef.Zone5].Visible = false;
                MyLiveGrid.Columns[ColDef.NewZone5].Visible = false;
            }
            else
            {
                MyLiveGrid.Columns[ColDef.Zone5].Visible = true;
                MyLiveGrid.Columns[ColDef.NewZone5].Visible = true;
            }
            if (Zones < 4)
            {
                MyLiveGrid.Columns[ColDef.Zone4].Visible = false;
                MyLiveGrid.Columns[ColDef.NewZone4].Visible = false;
            }
            else
            {
                MyLiveGrid.Columns[ColDef.Zone4].Visible = true;
                MyLiveGrid.Columns[ColDef.NewZone4].Visible = true;
            }
            if (Zones < 3)
            {
                MyLiveGrid.Columns[ColDef.Zone3].Visible = false;
                MyLiveGrid.Columns[ColDef.NewZone3].Visible = false;
            }
            else
            {
                MyLiveGrid.Columns[ColDef.Zone3].Visible = true;
                MyLiveGrid.Columns[ColDef.NewZone3].Visible = true;
            }
            // Rows now have 2,3,4,5, or 6 columns in [2][3](Value)[4](New value)
            while (MyLiveGrid.Rows.Count < 40)
            {
                bool StartShowing;
                ZoneEntryClass ThisZone;
                List<ZoneEntryClass> RowZones = new List<ZoneEntryClass>();
                // Rows.Add returns the new row's index, which decides the starting line visibility
                // below.
                int Row = MyLiveGrid.Rows.Add();
                // The Temperature and SetPoint are active at the start.
                if (Row == 7 || Row == 13) StartShowing = true;
                else StartShowing = false;
                // Rows 7 and 13 create their lines enabled; from the first refresh on,
                // RefreshMonitorGrid sets every line's Enabled from the row's Show box, so this
                // matters only until then.
                RowZones = new List<ZoneEntryClass>();
                ThisZone = AddNewZoneEntryClass(StartShowing);
                ThisZone.ZoneName = "InnerZone";
                ThisZone.ZoneNumber = 1;
                ThisZone.ValueColumn = ColDef.InnerZone;
                ThisZone.NewValueColumn = ColDef.NewInnerZone;
                ThisZone.Row = MyLiveGrid.Rows[Row];
                ThisZone.MemberData = null;
                // Each zone's value cell carries its own entry in Tag, and the Name cell carries
                // the list of them all; the refresh, chart, write and delete code look for that
                // list.
                MyLiveGrid.Rows[Row].Cells[ColDef.InnerZone].Tag = ThisZone;
                RowZones.Add(ThisZone);
                //
                ThisZone = AddNewZoneEntryClass(StartShowing);
                ThisZone.ZoneName = "OuterZone";
                ThisZone.ZoneNumber = 2;
                ThisZone.ValueColumn = ColDef.OuterZone;
                ThisZone.NewValueColumn = ColDef.NewOuterZone;
                ThisZone.Row = MyLiveGrid.Rows[Row];
                ThisZone.MemberData = null;
                MyLiveGrid.Rows[Row].Cells[ColDef.OuterZone].Tag = ThisZone;
                RowZones.Add(ThisZone);
                //
                if (Zones > 2)                      //Zone is 3
                {
                    ThisZone = AddNewZoneEntryClass(StartShowing);
                    ThisZone.ZoneName = "Zone3";
                    ThisZone.ZoneNumber = 3;
                    ThisZone.ValueColumn = ColDef.Zone3;
                    ThisZone.NewValueColumn = ColDef.NewZone3;
                    ThisZone.Row = MyLiveGrid.Rows[Row];
                    ThisZone.MemberData = null;
                    MyLiveGrid.Rows[Row].Cells[ColDef.Zone3].Tag = ThisZone;
                    RowZones.Add(ThisZone);
                }
                if (Zones > 3)                      // Zone is 4
                {
                    ThisZone = AddNewZoneEntryClass(StartShowing);
                    ThisZone.ZoneName = "Zone4";
                    ThisZone.ZoneNumber = 4;
                    ThisZone.ValueColumn = ColDef.Zone4;
                    ThisZone.NewValueColumn = ColDef.NewZone4;
                    ThisZone.Row = MyLiveGrid.Rows[Row];
                    ThisZone.MemberData = null;
                    MyLiveGrid.Rows[Row].Cells[ColDef.Zone4].Tag = ThisZone;
                    RowZones.Add(ThisZone);
                }
                if (Zones > 4)                      // Zone is 5
                {
                    ThisZone = AddNewZoneEntryClass(StartShowing);
                    ThisZone.ZoneName = "Zone5";
                    ThisZone.ZoneNumber = 5;
                    ThisZone.ValueColumn = ColDef.Zone5;
                    ThisZone.NewValueColumn = ColDef.NewZone5;
                    ThisZone.Row = MyLiveGrid.Rows[Row];
                    ThisZone.MemberData = null;
                    MyLiveGrid.Rows[Row].Cells[ColDef.Zone5].Tag = ThisZone;
                    RowZones.Add(ThisZone);
                }
                if (Zones > 5)                      // Zone is 6
                {
                    ThisZone = AddNewZoneEntryClass(StartShowing);
                    ThisZone.ZoneName = "Zone6";
                    ThisZone.ZoneNumber = 6;
                    ThisZone.ValueColumn = ColDef.Zone6;
                    ThisZone.NewValueColumn = ColDef.NewZone6;
                    ThisZone.Row = MyLiveGrid.Rows[Row];
                    ThisZone.MemberData = null;
                    MyLiveGrid.Rows[Row].Cells[ColDef.Zone6].Tag = ThisZone;
                    RowZones.Add(ThisZone);
                }
                MyLiveGrid.Rows[Row].Cells[ColDef.Name].Tag = RowZones;
            }
        }
        /// <summary>
        /// Fills one monitor row for every zone entry it holds. Name and units go to the shared
        /// columns, the value to the entry's own column, and Access decides whether the New column
        /// can be edited. An entry whose member is not found is skipped and its cells keep what
        /// they had.
        /// </summary>
        private void DisplayData(string ParamName, DataGridViewRow Row, byte Class, byte Member, int NumberZones, string Access, string Units, string Special)
        {
            if (Row.Cells[ColDef.Name].Tag == null) return;
            List<ZoneEntryClass> RowZones = (List<ZoneEntryClass>)Row.Cells[ColDef.Name].Tag;
            foreach (var ThisZone in RowZones)
            {
                if (ThisZone.MemberData == null )
                {
                    ThisZone.MemberData = Device.FindParamViaCMI(Class, Member, ThisZone.ZoneNumber);
                    if (ThisZone.MemberData == null) { continue; }          // Not there. Found out the hard way that is happens.

                }                
                ThisZone.MemberData = Device.FindParamViaCMI(Class, Member, ThisZone.MemberData.Instance);      // Port 2 will change at times during startup; an add-on's fixed instance stays.
                
                ThisZone.Name = ParamName;                                  // The parameter names.
                ThisZone.NameWithInstance = ParamName + ThisZone.ZoneNumber.ToString();
                ThisZone.Row.Cells[ColDef.Name].Value = ThisZone.Name;      // Colum 2.
                ThisZone.Row.Cells[ColDef.Units].Value = Units;             // Column 3.
                // Lookup rows turn the raw code into text through the matching *ToString method;
                // Special is matched by substring, so "Lookup(State)" selects StateToString.
                if (Special.Contains("Lookup"))
                {
                    if (Special.Contains("State")) ThisZone.Row.Cells[ThisZone.ValueColumn].Value = StateToString(ThisZone.MemberData.Value.Byte);
                    if (Special.Contains("PrintType")) ThisZone.Row.Cells[ThisZone.ValueColumn].Value = CurrentPrintTypeToString(ThisZone.MemberData.Value.Byte);
                    if (Special.Contains("ControlSensor")) ThisZone.Row.Cells[ThisZone.ValueColumn].Value = ControlSensorToString(ThisZone.MemberData.Value.UInt16);
                    if (Special.Contains("SpSourceSelect")) ThisZone.Row.Cells[ThisZone.ValueColumn].Value = SpSourceSelectAsString(ThisZone.MemberData.Value.UInt16);
                }
                else
                {
                    // Other rows are formatted by the member's data type; a type not listed here
                    // shows "Unknown".
                    if (ThisZone.MemberData.DataType == "ENUM") ThisZone.Row.Cells[ThisZone.ValueColumn].Value = ThisZone.MemberData.Value.EnumString;           // Column 4
                    else if (ThisZone.MemberData.DataType == "USINT") ThisZone.Row.Cells[ThisZone.ValueColumn].Value = ThisZone.MemberData.Value.UInt16;        // Column 4
                    else if (ThisZone.MemberData.DataType == "BYTE") ThisZone.Row.Cells[ThisZone.ValueColumn].Value = ThisZone.MemberData.Value.Byte;           // Column 4
                    else if (ThisZone.MemberData.DataType == "ULONG" || ThisZone.MemberData.DataType == "UDINT") ThisZone.Row.Cells[ThisZone.ValueColumn].Value = ThisZone.MemberData.Value.UInt32;  // Column 4
                    else if (ThisZone.MemberData.DataType == "String") ThisZone.Row.Cells[ThisZone.ValueColumn].Value = ThisZone.MemberData.Value.String;    // Column 4
                    else if (ThisZone.MemberData.DataType == "FLOAT" || ThisZone.MemberData.DataType == "REAL")
                    {
                        string Format;
                        // Special doubles as the numeric format when it contains F: "F1" shows
                        // 123.456 as 123.5, while a Special without F gives F3, 123.456.
                        if (Special.Contains("F")) Format = Special;
                        else Format = "F3";                 // Sometimes 0, sometimes 3 depending on command and resolution.
                        ThisZone.Row.Cells[ThisZone.ValueColumn].Value = ThisZone.MemberData.Value.Float.ToString(Format);        // Column 4
                    }
                    else
                    {
                        ThisZone.Row.Cells[ThisZone.ValueColumn].Value = "Unknown";
                    }
                }
                // Only "ReadOnly" and "R" lock the New column on grey; any other Access text
                // leaves it editable on white.
                if (Access == "ReadOnly" || Access == "R")
                {
                    ThisZone.Row.Cells[ThisZone.NewValueColumn].ReadOnly = true;
                    ThisZone.Row.Cells[ThisZone.NewValueColumn].Style.BackColor = Color.LightGray;
                }
                else
                {
                    ThisZone.Row.Cells[ThisZone.NewValueColumn].ReadOnly = false;
                    ThisZone.Row.Cells[ThisZone.NewValueColumn].Style.BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Rewrites the monitor grid on every GUI tick: builds the 40 rows if they are missing,
        /// fills the fixed parameter rows in a set order, appends the add-on rows, then syncs each
        /// chart line's legend and visibility with its row.
        /// </summary>
        private void RefreshMonitorGrid()
        {
            int RowIndex = 0;
            byte RowItem;
            Color MyColor = Color.Black;
            ModelPidClass MyModel = ModelPid[0];
            // The first tick builds the 40 rows; later ticks skip this because nothing here
            // removes rows.
            if (MyLiveGrid.Rows.Count < 40)
            {
                SetupMonitorGrid();
            }
            try
            {
                // Each fixed row is filled in turn with RowIndex++ after it, so a call's position
                // is its row number: Power Available is row 0, Control PV row 7, Local SP row 14.
                // Adding or removing a call shifts every later row, the add-on rows, and the row
                // numbers SetupMonitorGrid and BuildRightClickMenu test.
                DisplayData("Power Available", MyLiveGrid.Rows[RowIndex], 129, 31, Zones, "ReadOnly", "", "ENUM"); MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].ReadOnly = true; MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[RowIndex].Cells[ColDef.Units].Value = "";
                MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                // Row Tag gets a byte, for most rows the member number passed to DisplayData. The
                // first seven rows and SP Source get a read-only grey Show box, so it cannot be
                // ticked and their lines stay hidden.
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x1f;
                DisplayData("State", MyLiveGrid.Rows[RowIndex], 129, 43, Zones, "ReadOnly", "", "Lookup(State)"); MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].ReadOnly = true; MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x2b;
                DisplayData("Model Type", MyLiveGrid.Rows[RowIndex], 129, 30, Zones, "ReadOnly", "", "Lookup(PrintType)"); MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].ReadOnly = true; MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x1e;
                DisplayData("Print Number", MyLiveGrid.Rows[RowIndex], 129, 19, Zones, "ReadOnly", "", ""); MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].ReadOnly = true; MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x13;
                DisplayData("Force Print Number", MyLiveGrid.Rows[RowIndex], 129, 32, Zones, "ReadWrite", "", ""); MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].ReadOnly = true; MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x20;
                DisplayData("Active Ratio Table", MyLiveGrid.Rows[RowIndex], 129, 60, Zones, "ReadWrite", "", ""); MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].ReadOnly = true; MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x3c;                    // 60
                MyColor = Color.DarkBlue;
                DisplayData("Control via", MyLiveGrid.Rows[RowIndex], 129, 34, Zones, "ReadOnly", "", "Lookup(ControlSensor)"); MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].ReadOnly = true; MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0xff;
                // On the very first fill, while the row still has no name, its Show box is ticked
                // so Control PV starts charted; later ticks leave the user's choice alone. Local
                // SP gets the same treatment below.
                if (MyLiveGrid.Rows[RowIndex].Cells[ColDef.Name].Value == null) MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Value = true;
                DisplayData("Control PV", MyLiveGrid.Rows[RowIndex], 129, 35, Zones, "ReadOnly", "⁰C", "F3"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)60;
                DisplayData("Heater Filament Temp", MyLiveGrid.Rows[RowIndex], 129, 38, Zones, "ReadOnly", "⁰C", "F3"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x26;                    // 38
                MyColor = Color.DarkGreen;
                // The name is written here as well because DisplayData writes names only for
                // members it finds, so this row keeps its label even without one.
                MyLiveGrid.Rows[RowIndex].Cells[ColDef.Name].Value = "Ped TC Sensor";
                DisplayData("Ped TC Sensor", MyLiveGrid.Rows[RowIndex], 129, 39, Zones, "ReadOnly", "⁰C", "F3"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x27;                // 39
                DisplayData("Wafer TC Sensor", MyLiveGrid.Rows[RowIndex], 129, 67, Zones, "ReadOnly", "⁰C", "F3"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x43;                // 67
                MyColor = Color.Purple;
                DisplayData("SP Source", MyLiveGrid.Rows[RowIndex], 129, 37, Zones, "ReadOnly", "", "Lookup(SpSourceSelect)"); MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].ReadOnly = true; MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x25;                     // 37
                DisplayData("Actual SP", MyLiveGrid.Rows[RowIndex], 129, 27, Zones, "ReadOnly", "⁰C", "F1"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x1b;                     // 27
                DisplayData("Remote SP", MyLiveGrid.Rows[RowIndex], 129, 40, Zones, "ReadOnly", "⁰C", "F1"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x28;                     // 40
                if (MyLiveGrid.Rows[RowIndex].Cells[ColDef.Name].Value == null) MyLiveGrid.Rows[RowIndex].Cells[ColDef.Show].Value = true;
                DisplayData("Local SP", MyLiveGrid.Rows[RowIndex], 129, 29, Zones, "ReadWrite", "⁰C", "F1"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x1d;                     // 29
                //
                MyColor = Color.Brown;
                DisplayData("User MV", MyLiveGrid.Rows[RowIndex], 129, 33, Zones, "ReadWrite", "%", "F1"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x21;          // 33
                MyColor = Color.DarkGreen;
                DisplayData("Rate", MyLiveGrid.Rows[RowIndex], 129, 17, Zones, "ReadOnly", "⁰C/min", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x11;                     // 17
                DisplayData("Rate SP", MyLiveGrid.Rows[RowIndex], 129, 18, Zones, "ReadWrite", "⁰C/min", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x12;                     // 18
                DisplayData("Actual Rate SP", MyLiveGrid.Rows[RowIndex], 129, 41, Zones, "ReadOnly", "⁰C/min", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x29;                     // 41
                DisplayData("Ramping SP", MyLiveGrid.Rows[RowIndex], 129, 74, Zones, "ReadOnly", "⁰C", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x4a;                     // 74
                DisplayData("Ramping Target", MyLiveGrid.Rows[RowIndex], 129, 75, Zones, "ReadOnly", "⁰C", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x4b;                     // 75
                MyColor = Color.Blue;
                DisplayData("PropBand PB", MyLiveGrid.Rows[RowIndex], 129, 20, Zones, "ReadWrite", "⁰C", "F1"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x14;                         // 20
                DisplayData("Integral Gain Ti", MyLiveGrid.Rows[RowIndex], 129, 21, Zones, "ReadWrite", "Sec", "F1"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x15;                         // 21
                DisplayData("Derivative Gain Td", MyLiveGrid.Rows[RowIndex], 129, 22, Zones, "ReadWrite", "Sec", "F1"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x16;                         // 22
                MyColor = Color.Brown;
                DisplayData("P Term", MyLiveGrid.Rows[RowIndex], 129, 23, Zones, "ReadOnly", "%", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x17;                         // 23
                DisplayData("I Term", MyLiveGrid.Rows[RowIndex], 129, 24, Zones, "ReadOnly", "%", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x18;                         // 24
                DisplayData("D Term", MyLiveGrid.Rows[RowIndex], 129, 25, Zones, "ReadOnly", "%", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x19;                         // 25
                DisplayData("Model % Power", MyLiveGrid.Rows[RowIndex], 129, 28, Zones, "ReadOnly", "% W", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x1c;                         // 28
                // A FeatureSet flag picks the label and units for member 16: when set the row
                // reads "Output Level" in %, otherwise "Requested Volts" in V followed by a
                // "Measured Volts" row. Add-ons therefore start at row 30 with the flag and 31
                // without it.
                if (Talvevan.Services.FeatureSet.ForASM)
                {
                    DisplayData("Output Level", MyLiveGrid.Rows[RowIndex], 129, 16, Zones, "ReadOnly", "%", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                    MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x10;                         // 16
                }
                else
                {
                    DisplayData("Requested Volts", MyLiveGrid.Rows[RowIndex], 129, 16, Zones, "ReadOnly", "V", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                    MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x10;                         // 16
                }
                if (!Talvevan.Services.FeatureSet.ForASM)
                {
                    bool Test = true;
                    DisplayData("Measured Volts", MyLiveGrid.Rows[RowIndex], 133, 51, Zones, "ReadOnly", "V", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                    MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x33;                           // 51
                }
                DisplayData("Wattage", MyLiveGrid.Rows[RowIndex], 133, 53, Zones, "ReadOnly", "W", "F2"); MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = MyColor;
                MyLiveGrid.Rows[RowIndex++].Tag = (byte)0x35;                        // 0x35
                // RowIndex arrives pointing at the first row after Wattage and leaves just past
                // the last add-on shown.
                AppendAddOns(ref RowIndex);
            }
            catch (Exception)
            {
                // The box is shown only when the previous reported error was of another kind. The
                // rows after the failing one are not filled on that tick, but the chart update
                // below still runs.
                if (DebugTag != "RefreshGrid")
                {
                    DebugTag = "RefreshGrid";
                    if (MyLiveGrid.Rows[RowIndex].Cells[ColDef.Name].Value != null)
                    {
                        MessageBox.Show("Error at index " + RowIndex.ToString() + "  Name: " + MyLiveGrid.Rows[RowIndex].Cells[ColDef.Name].Value.ToString());
                    }
                    else
                    {
                        MessageBox.Show("Error at index " + RowIndex.ToString());
                    }

                }
            }
            try        // Update legend text and visibility of each chart line
            {
                foreach (DataGridViewRow Row in MyLiveGrid.Rows)
                {
                    if (Row.Cells[ColDef.Name].Tag == null) continue;
                    List<ZoneEntryClass> ZoneEntry =
                        (List<ZoneEntryClass>)Row.Cells[ColDef.Name].Tag;           // Index for Value, New Value, or Show
                    if (ZoneEntry.Count < 1) continue;                               // While the table is building.
                    if (Row.Cells[ColDef.Show] == null) continue;
                    DataGridViewCheckBoxCell ShowCell = (DataGridViewCheckBoxCell)Row.Cells[ColDef.Show];
                    bool ShowLine = Convert.ToBoolean(ShowCell.Value);          // Used to set individual parameter lines
                    foreach (ZoneEntryClass CE in ZoneEntry)
                    {
                        if (CE.ChartLine != null && CE.Name != null)
                        {
                            // Legend text is the parameter name and member instance, for example
                            // "Control PV 2". Every line's Enabled follows its row's Show box on
                            // every tick, overriding the StartShowing value given when the row was
                            // made.
                            CE.ChartLine.LegendText = CE.Name + " " + CE.MemberData.Instance.ToString();
                            CE.ChartLine.ToolTip = CE.ChartLine.LegendText;
                            if (ShowLine)
                            {
                                CE.ChartLine.Enabled = true;
                            }
                            else { CE.ChartLine.Enabled = false; }
                        }
                    }
                }

            }
            catch (Exception)
            {
                if (DebugTag != "RefreshSeries")
                {
                    DebugTag = "RefreshSeries";
                    MessageBox.Show("Error updating chart: " + RowIndex.ToString());
                }
            }
        }
        /// <summary>
        /// Each FeatureSet.PgAdd entry is a line of tokens separated by ';' or spaces: C=class,
        /// M=member, I=instance or I=Zone, and an optional token containing "F" used as the number
        /// format. Missing tokens default to class 0, member 0 and instance 1. I=Zone fills every
        /// zone column from the same class and member; a fixed instance goes in the first zone
        /// entry, and the other zones show their own instances. A member that is not valid takes
        /// no row, so later add-ons move up.
        /// </summary>
        private void AppendAddOns(ref int RowIndex)
        {
            // Collects the valid add-on members so they can be re-read together in one batch
            // below.
            List<MemberDataClass> NewMembers = new List<MemberDataClass>();

            // Any exception, from a bad number in a word or from running past the last of the 40
            // rows, ends the loop and later add-ons are not shown on that tick. With 30 or 31
            // fixed rows, at most ten or nine add-ons fit.
            try
            {
                //
                // Some ports have files with more CMI's in them.
                //
                foreach (string CMI in Talvevan.Services.FeatureSet.PgAdd)
                {
                    string C = "0";
                    string M = "0";
                    string I = "1";
                    string F = "";
                    byte Class = 0;
                    byte Member = 0;
                    byte Instance = 1;
                    string Name = "";
                    // Each word is tested for C=, M=, I= and F on its own; Convert.ToByte accepts
                    // 0 to 255, so "C=300" or "M=x" throws. Example: "PgAdd C=133 M=51 I=2 F1"
                    // gives class 133, member 51, instance 2 and format F1.
                    string[] Set = CMI.Split(new Char[] { ';', ' ' });      // Parse the CMI into an array of words.
                    foreach (string s in Set)
                    {
                        if (s.Contains("C="))
                        {
                            C = s.Replace("C=", "");
                            Class = Convert.ToByte(C);
                        }
                        if (s.Contains("M="))
                        {
                            M = s.Replace("M=", "");
                            Member = Convert.ToByte(M);
                        }
                        if (s.Contains("I=Zone"))
                        {
                            I = "I=Zone";
                            Instance = 1;
                        }
                        else if (s.Contains("I="))
                        {
                            I = s.Replace("I=", "");
                            Instance = Convert.ToByte(I);
                        }
                        if (s.Contains("F"))
                        {
                            F = s;
                        }
                    }
                    // For I=Zone the lookup at instance 1 only tests validity; DisplayData then
                    // finds each zone's own instance.
                    MemberDataClass MD = Device.FindParamViaCMI(Class, Member, Instance);
                    if (MD.Valid)
                    {
                        if (I.Contains("I=Zone")) DisplayData(MD.Name, MyLiveGrid.Rows[RowIndex], MD.ClassId, MD.MemberId, Zones, MD.Access, "", F);
                        else
                        {
                            List<ZoneEntryClass> RowZones = (List<ZoneEntryClass>)MyLiveGrid.Rows[RowIndex].Cells[ColDef.Name].Tag;
                            if (RowZones != null)
                            {
                                RowZones[0].MemberData = MD;  // Only adding to one item making no gui entry for the other zones.
                                DisplayData(MD.Name, MyLiveGrid.Rows[RowIndex], MD.ClassId, MD.MemberId, Instance, MD.Access, "", F);
                            }
                        }
                        // Column 0 is given an explicit black style here, which is exactly what
                        // BuildRightClickMenu tests before offering deletion.
                        MyLiveGrid.Rows[RowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        MyLiveGrid.Rows[RowIndex].Cells[0].Style.ForeColor = Color.Black;
                        NewMembers.Add(MD);
                        RowIndex++;
                    }
                }
            }
            catch (Exception)
            {

            }
            // The counter starts at 1, so with add-ons present the batch read happens on the third
            // call and then every fourth: 1 and 2 fail the > 2 test, 3 passes and resets to 0,
            // then 0, 1, 2 fail and 3 passes again. At the 500 ms GUI tick that is every 2 s. With
            // no valid add-on the && skips the increment.
            if (NewMembers.Count > 0 && RefreshAddOnsCounter++ > 2)
            {
                Device.ReadListOfMembers(NewMembers);       // One issue. This does not check for telnet.
                RefreshAddOnsCounter = 0;
            }
        }
        /// <summary>
        /// Text for the State row's byte; codes 0 to 8 are named and any other value gives "???".
        /// </summary>
        public string StateToString(byte State)
        {
            // From .eff values of PgLive.2.09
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
                case 8: return "Initializing";
                default: return "???";
            }
        }
        /// <summary>
        /// Text for the Control via row's code; SetControlToRefTC writes 1329, which this table
        /// shows as "Wafer TC". Unknown codes give "???".
        /// </summary>
        public string ControlSensorToString(int ControlSensor)
        {
            // From .eff values of PgProtection.2.13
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
        /// Text for the Model Type row's byte: codes 0 to 14 are named, anything else gives "???".
        /// </summary>
        public string CurrentPrintTypeToString(int CurrentPrintType)
        {
            switch (CurrentPrintType)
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
        /// Text for the SP Source row's code; only 1329 and 2057 are named.
        /// </summary>
        public string SpSourceSelectAsString(int SpSourceSelect)
        {
            switch (SpSourceSelect)
            {
                case 1329: return "Remote";
                case 2057: return "Local SP";
                default: return "???";
            }
        }
        /// <summary>
        /// Redraws the three RtoT tables of each zone, looping over FeatureSet.Zones rather than
        /// the Zones field.
        /// </summary>
        private void RefreshRtoTGrid()
        {
            for (int ZoneIndex = 0; ZoneIndex < Talvevan.Services.FeatureSet.Zones; ZoneIndex++)
            {
                RtoT.Zone[ZoneIndex].RefreshRtoTGrid();
                RtoT.Zone[ZoneIndex].RefreshPpmGrid();
                RtoT.Zone[ZoneIndex].RefreshRtoRoGrid();
            }
        }
        /// <summary>
        /// Re-links both calibration channels to Ats and the first two ModelPid entries on every
        /// GUI tick before redrawing MyCalGrid.
        /// </summary>
        private void RefreshCalGrid()
        {
            Cal.Cal[0].AtsRef = Ats;
            Cal.Cal[0].ModelPidRef = ModelPid[0];
            Cal.Cal[1].AtsRef = Ats;
            Cal.Cal[1].ModelPidRef = ModelPid[1];
            Cal.RefreshGrid(MyCalGrid);
        }
         /// <summary>
         /// Sends the monitor grid's New values to the device. For each zone entry with a member
         /// whose Access is not "R" and a filled New cell, the text is parsed into the member by
         /// LoadViaTextValue, the member is collected, and the cell is blanked so the next call
         /// does not send it again.
         /// </summary>
         public void WriteNewLiveGrid()
        {
            DeviceClass MyDevice = null;
            List<ZoneEntryClass> RowZones;
            List<MemberDataClass> Writeables = new List<MemberDataClass>();
            foreach (DataGridViewRow Row in MyLiveGrid.Rows)
            {                
                if (Row.Cells[ColDef.Name].Tag == null) continue;
                RowZones = (List<ZoneEntryClass>)Row.Cells[ColDef.Name].Tag;
                foreach (ZoneEntryClass ThisZone in RowZones)
                {
                    if (ThisZone.MemberData == null) continue;                  //      This happens if I=Zone and Port 3 is not present. MemData is nil in that zone.
                    if (ThisZone.MemberData.Access == "R") continue;
                    if (Row.Cells[ThisZone.NewValueColumn].Value != null && Row.Cells[ThisZone.NewValueColumn].Value != (object)"")
                    {
                        // The write target is the device of the member being collected; once the
                        // loop ends, the last one found serves for the whole list, and nothing is
                        // written when no cell had text.
                        MyDevice = ThisZone.MemberData.Device;
                        ThisZone.MemberData.LoadViaTextValue(Row.Cells[ThisZone.NewValueColumn].Value.ToString());
                        Writeables.Add(ThisZone.MemberData);
                        Row.Cells[ThisZone.NewValueColumn].Value = "";
                    }
                }
            }
            foreach(MemberDataClass Mem in Writeables)
            {
                if (MyDevice != null) MyDevice.WriteMemberDataList(Writeables);
            }
        }
        public void WriteAtsGrid()
        {
            foreach (DataGridViewRow Row in Ats.Grid.Rows)
            {
            }
        }
        /// <summary>
        /// Writes calibration channels 0 and 1 from the same grid, in that order, to the current
        /// device.
        /// </summary>
        public void WriteNewCalGrid()
        {
            Cal.WriteGrid(0, TransManagerRef, Device, MyCalGrid);
            Cal.WriteGrid(1, TransManagerRef, Device, MyCalGrid);
        }
        public void CommitCal(byte Channel)
        {
            Cal.Commit(Channel, TransManagerRef, Device);
        }
        /// <summary>
        /// Queues a whole-class read of class 129 for one instance of the current device;
        /// ReadModelResponse stores the members. Every request builder here follows this pattern:
        /// Watbus address, device and connection always, the EtherCAT fixed address only when the
        /// device has an EtherCAT side.
        /// </summary>
        private void DoPollModel(byte Instance)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Instance = Instance;
            Trans.Class = 129;
            Trans.ReadCallback = new Callback(ReadModelResponse);
            Trans.CoeIndex = 129;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        /// <summary>
        /// Reads class 129 instance 1 from one discovered PGL or PED device per call, not only the
        /// selected one, moving through them in turn; the request goes through the current device's
        /// transaction manager and AllZonesGui.ReadAllZonesResponse receives the reply.
        /// </summary>
        private void DoPollAllZones()
        {
            DeviceClass ThisDevice;
            int NumGlides = NumberOfIxvaTixs();
            while (AllZonesGui.AllZones.Count < NumGlides) AllZonesGui.AllZones.Add(new AllZonesClass());
            // Round-robin: with three devices successive cycles read index 0, 1, 2, 0 and so on,
            // so each device is visited once every third polling cycle. The slot at the same index
            // gets the device reference before the read is queued.
            ThisDevice = IxvaTixList[AllZonesIndex];
            AllZonesGui.AllZones[AllZonesIndex].DevRef = ThisDevice;
            AllZonesIndex++;
            if (AllZonesIndex >= NumGlides) AllZonesIndex = 0;
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Instance = 1;
            Trans.Class = 129;
            Trans.ReadCallback = new Callback(AllZonesGui.ReadAllZonesResponse);
            Trans.CoeIndex = 129;
            Trans.Device = ThisDevice;
            Trans.Address = ThisDevice.DeviceInfo.WatbusAddress;
            Trans.EcatDevice = ThisDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = ThisDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = ThisDevice.WatbusDevice;
            Trans.Connection = ThisDevice.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        /// <summary>
        /// Same pattern for class 128, with the reply handled by PowerDelivery.ReadEffortResponse.
        /// </summary>
        private void DoPollEffortLimit(byte Instance)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Instance = Instance;
            Trans.Class = 128;
            Trans.ReadCallback = new Callback(PowerDelivery.ReadEffortResponse);
            Trans.CoeIndex = 128;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        /// <summary>
        /// Queues a class-200 read of one print. Unless When is "Now" in any letter case, nothing
        /// is sent while every registered print grid is hidden.
        /// </summary>
        private void DoPollPrint(byte ModelInstance, byte PrintNumber, string When)
        {
            bool Yup = false;
            foreach (DataGridView GridRef in MyPrintGrids)
            {
                if (GridRef.Visible) Yup = true;
            }
            if (When.ToUpper() != "NOW")
                if (!Yup) return;
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            // Eight print instances per model: model 1 print 3 is instance 3, model 2 print 3 is
            // 11, model 6 print 8 is 48.
            Trans.Instance = (byte)(PrintNumber + ((ModelInstance - 1) * 8));
            Trans.Class = 200;
            Trans.CoeIndex = 200;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        /// <summary>
        /// Class-133 read for one instance; ReadAtsResponse files the reply under AtsZone[instance
        /// - 1]. Steps 2 and 3 call it for instances 1 and 2 only, next to Ats.DoPoll.
        /// </summary>
        private void DoPollAts(byte Instance)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Instance = Instance;
            Trans.Class = 133;
            Trans.ReadCallback = new Callback(ReadAtsResponse);
            Trans.CoeIndex = 133;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        /// <summary>
        /// Class-211 read handled by Cal.ReadResponse; outside "Now" it is skipped while MyCalGrid
        /// is hidden.
        /// </summary>
        private void DoPollCal(byte Instance, string When)
        {
            if (When.ToUpper() != "NOW")
                if (!MyCalGrid.Visible) return;
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Instance = Instance;
            Trans.Class = 211;
            Trans.ReadCallback = new Callback(Cal.ReadResponse);
            Trans.CoeIndex = 211;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        /// <summary>
        /// Class-6 read for one instance of the current device; ReadDioResponse stores the reply.
        /// </summary>
        private void DoPollDio(byte Instance)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Instance = Instance;
            Trans.Class = 6;
            Trans.ReadCallback = new Callback(ReadDioResponse);
            Trans.CoeIndex = 6;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        private void ReadDioResponse(Transaction Trans)
        {
            // Instances above 6 are ignored; instance 4, the one step 5 requests, lands in
            // DioState[3]. Member 0x0e has no per-instance slot, so whichever instance answered
            // last sets HwTripLevel.
            if (Trans.Instance > 6) return;
            int Index = Trans.Instance - 1;
            int Item = Trans.Address - 1;
            if (Trans.PointsList == null) return;
            foreach (CmiPoint Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                    case 0x07:
                        if (Protection.DioState != null) Protection.DioState[Index] = Point.UInt16Value;
                        break;
                    case 0x0e:
                        Protection.HwTripLevel = Point.UInt32Value;
                        break;
                }
            }
        }
        /// <summary>
        /// Stores the model members of one instance in ModelPid[instance - 1], so instance 1 fills
        /// ModelPid[0]. Points are handled in list order and members not named in the switch are
        /// ignored.
        /// </summary>
        private void ReadModelResponse(Transaction Trans)
        {
            ModelPidClass MyModel = ModelPid[Trans.Instance - 1];
            if (Trans.PointsList == null) return;
            foreach (CmiPoint Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                    case 0x13:                      //Print Number
                        MyModel.CurrentPrintNumber = Point.ByteValue;
                        break;
                    //
                    case 0x0b:
                        MyModel.DigValue = Point.FloatValue;
                        break;
                    case 0x0c:
                        MyModel.DigError = Point.UInt16Value;
                        break;
                    case 0x0d:
                        MyModel.DigSource = Point.UInt16Value;
                        break;
                    case 0x0e:
                        MyModel.DigInstance = Point.ByteValue;
                        break;
                    case 0x0f:
                        MyModel.DigZone = Point.ByteValue;
                        break;
                    //
                    case 0x22:
                        MyModel.ControlSensor = Point.UInt16Value;
                        break;
                    case 0x45:
                        MyModel.OutputVoltagePercent = Point.FloatValue;
                        break;
                    case 0x46:
                        MyModel.PowerMapping = Point.UInt16Value;
                        break;
                    case 0x47:
                        MyModel.MaxLoadVoltage = Point.FloatValue;
                        break;
                    case 0x48:
                        MyModel.ExpectedLineVoltage = Point.FloatValue;
                        break;
                    case 0x49:
                        MyModel.MinimumOutputVoltage = Point.FloatValue;
                        // Uses whatever MaxLoadVoltage holds when this point is handled, so member
                        // 0x47 earlier in the same list, or an earlier read, supplies it. Example:
                        // 20 V minimum over a 200 V maximum gives 10 %.
                        MyModel.MinimumOutputVoltagePercentage = 100.0f * MyModel.MinimumOutputVoltage /MyModel.MaxLoadVoltage;
                        break;
                    case 0x4a:
                        MyModel.RampingSP = Point.FloatValue;
                        break;
                    case 0x4b:
                        MyModel.RampingTargetSp = Point.FloatValue;
                        break;
                    case 0x4c:
                        MyModel.VoltageSlew = Point.FloatValue;
                        break;
                    case 0x4d:
                        MyModel.HotStartThreshold = Point.FloatValue;
                        break;
                    default:
                        break;
                }
            }
            // Reached only when the reply had a point list; a reply without points returns before
            // Faults sees it.
            Faults.SyncClassResponseHandler(Trans);
        }
        private void ReadRtoTResponse(Transaction Trans)
        {
            RtoT.ReadResponse(Trans);
        }
        /// <summary>
        /// Stores the ATS members of one instance in AtsZone[instance - 1]; members not assigned in
        /// the switch are read but ignored.
        /// </summary>
        private void ReadAtsResponse(Transaction Trans)
        {
            if (Trans.PointsList == null) return;
            // Instances above 8 are ignored; instance 2 lands in AtsZone[1].
            if (Trans.Instance > 8) return;
            AtsZoneClass MyAtsZone = Ats.AtsZone[Trans.Instance - 1];
            foreach (CmiPoint Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                    case 0x31:             // filtered current
                        MyAtsZone.FilteredHeaterCurrent = Point.FloatValue;
                        break;
                    case 0x34:
                        MyAtsZone.FilteredHeaterResistance = Point.FloatValue;
                        break;
                    case 0x33:
                        MyAtsZone.FilteredHeaterVoltage = Point.FloatValue;
                        break;
                    case 0x35:      //Wattage
                        MyAtsZone.FilteredWattage = Point.FloatValue;
                        break;
                    case 0x10:         // Line voltage
                        MyAtsZone.LineVoltage = Point.FloatValue;
                        break;
                    case 0x12:
                        MyAtsZone.TerminalVoltage = Point.FloatValue;
                        break;
                    case 0x18:      // 24
                        MyAtsZone.HeatSinkTemp = Point.FloatValue;
                        break;
                    case 0x36:
                        MyAtsZone.TwoWireTemperature = Point.FloatValue;
                        break;
                    case 0x1a:
                        MyAtsZone.LoadCurrentPeak = Point.FloatValue;
                        break;
                    case 0x1b:
                        MyAtsZone.LoadTerminalVoltagePeak = Point.FloatValue;
                        break;
                    case 0x1c:
                        MyAtsZone.LoadVoltageSensePeak = Point.FloatValue;
                        break;
                    case 0x06:
                        MyAtsZone.CurrentCounts = Point.UInt32Value;
                        break;
                    case 0x07:
                        MyAtsZone.TerminalVoltageCounts = Point.UInt32Value;
                        break;
                    case 0x08:
                        MyAtsZone.SensedVoltageCounts = Point.UInt32Value;
                        break;
                    case 0x0b:
                        MyAtsZone.CurrentCountsPeak = Point.UInt32Value;
                        break;
                    case 0x0c:
                        MyAtsZone.TerminalVoltageCountsPeak = Point.UInt32Value;
                        break;
                    case 0x0d:
                        MyAtsZone.SensedVoltageCountsPeak = Point.UInt32Value;
                        break;
                    case 0x41:
                        MyAtsZone.Metrics41 = Point.UInt32Value;
                        break;
                    case 0x42:
                        MyAtsZone.Metrics42 = Point.UInt32Value;
                        break;
                    case 0x43:
                        MyAtsZone.Metrics43 = Point.UInt32Value;
                        break;
                    case 0x44:
                        MyAtsZone.Metrics44 = Point.UInt32Value;
                        break;
                    case 0x45:
                        MyAtsZone.Metrics45 = Point.UInt32Value;
                        break;
                    case 0x46:
                        MyAtsZone.Metrics46 = Point.UInt32Value;
                        break; 
                    case 0x47:
                        MyAtsZone.Metrics47 = Point.UInt32Value;
                        break;
                    //
                    // Want to read it, but it is not in the active graph or grid displays
                    //
                    case 0x09:
                        break;
                    case 0x0a:
                        break;
                    case 0x0e:
                        break;
                    case 0x0f:
                        break;
                    case 0x11:
                        break;
                    case 0x13:
                        break;
                    case 0x14:
                        break;
                    case 0x15:
                        break;
                    case 0x16:
                        break;
                    case 0x17:
                        break;
                    case 0x19:
                        break;
                    case 0x32:
                        break;
                    case 0x37:
                        break;
                    case 0x38:
                        break;
                    case 0x39:
                        break;
                    case 0x3a:
                        break;
                    case 0x3b:
                        break;
                    case 0x3c:
                        break;
                    case 0x3d:
                        break;
                    case 0x3e:
                        break;
                    case 0x3f:
                        break;
                    case 0x40:
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Queues a single-member write to class 129 at one instance of the current device,
        /// replying to a callback that does nothing. Without a device nothing is queued.
        /// </summary>
        private void WriteModelClassMember(byte MemberNumber, float Value, string Type, byte Instance)
        {
            Transaction Trans = new Transaction();
            if (Device == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 129;
            Trans.ReadCallback = new Callback(WriteModelPidResponse);
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 129;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;
            // Type picks the field that carries Value: "Float" as is, "Byte" truncated, "WideEnum"
            // as a 16-bit word; any other Type sets none. Example: 1329.0 with "WideEnum" sends
            // 1329.
            if (Type == "Float") Trans.FloatValue = Value;
            else if (Type == "Byte") Trans.ByteValue = (byte)Value;
            else if (Type == "WideEnum") Trans.UWordValue = (UInt16)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            // PriorityWrite is set here but not in WriteAtsMembers.
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);
        }
        private void WriteModelPidResponse(Transaction Trans)
        {
            // This is a no op.
        }
        /// <summary>
        /// Single-member write to class 29 instance 1 of the current device; only "Float" and
        /// "Byte" set a value.
        /// </summary>
        private void WriteAtsMembers(byte MemberNumber, float Value, string Type)
        {
            Transaction Trans = new Transaction();
            if (Device == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance = 1;
            Trans.Class = 29;
            Trans.ReadCallback = new Callback(WriteAtsResponse);
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 29;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;
            if (Type == "Float") Trans.FloatValue = Value;
            else if (Type == "Byte") Trans.ByteValue = (byte)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);
        }
        private void WriteAtsResponse(Transaction Trans)
        {
            // This is a no op.
        }

        /// <summary>
        /// Formats a source token as its name followed by the number: 142 gives "TC Sensor (142)",
        /// and an unknown token keeps its number, as in "??? (99)".
        /// </summary>
        private string SourceToString(UInt16 SourceToken)
        {
            switch (SourceToken)
            {
                case 61: return "None (" + SourceToken.ToString() + ")";
                case 142: return "TC Sensor (" + SourceToken.ToString() + ")";
                case 240: return "Math (" + SourceToken.ToString() + ")";
                case 242: return "User Closed (" + SourceToken.ToString() + ")";
                case 243: return "User Open (" + SourceToken.ToString() + ")";
                case 126: return "Effort Limit (" + SourceToken.ToString() + ")";
                case 71: return "Model Pid (" + SourceToken.ToString() + ")";
                default: return "??? (" + SourceToken.ToString() + ")";

            }
        }
        /// <summary>
        /// Same table as SourceToString except that 142 reads "Heater Ohms (142)".
        /// </summary>
        private string AtsSourceToString(UInt16 SourceToken)
        {
            switch (SourceToken)
            {
                case 61: return "None (" + SourceToken.ToString() + ")";
                case 142: return "Heater Ohms (" + SourceToken.ToString() + ")";
                case 240: return "Math (" + SourceToken.ToString() + ")";
                case 242: return "User Closed (" + SourceToken.ToString() + ")";
                case 243: return "User Open (" + SourceToken.ToString() + ")";
                case 126: return "Effort Limit (" + SourceToken.ToString() + ")";
                case 71: return "Model Pid (" + SourceToken.ToString() + ")";
                default: return "??? (" + SourceToken.ToString() + ")";

            }
        }
        /// <summary>
        /// Plain error names without the number; unknown codes give "???".
        /// </summary>
        private string ErrorToString(UInt16 SourceToken)
        {
            switch (SourceToken)
            {
                case 61: return "None";
                case 65: return "Open";
                case 127: return "Shorted";
                case 1617: return "Stale";
                case 246: return "UnMapped";
                case 32: return "Connect Failed";
                default: return "???";
            }
        }

        /// <summary>
        /// Sets the Y maximum only when it stays above the minimum, and returns the maximum in
        /// force afterwards, so the caller sees the old value when the request was refused.
        /// Example: minimum 20, request 10 leaves the maximum as it was.
        /// </summary>
        public double MonitorChartSetMaxValue(double Value)
        {
            if (Value > MyLiveChart.ChartAreas[0].AxisY.Minimum) MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;
            return MyLiveChart.ChartAreas[0].AxisY.Maximum;
        }
        
        /// <summary>
        /// Mirror of MonitorChartSetMaxValue: the minimum changes only when it stays below the
        /// maximum, and the minimum in force is returned.
        /// </summary>
        public double MonitorChartSetMinValue(double Value)
        {
            if (Value < MyLiveChart.ChartAreas[0].AxisY.Maximum) MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
            return MyLiveChart.ChartAreas[0].AxisY.Minimum;
        }
        /// <summary>
        /// Turns a clock time into an X position counted in GUI ticks since ChartStartTime, which
        /// Start sets.
        /// </summary>
        public double MonitorChartSetMinTime(DateTime Value)
        {
            TimeSpan TimeDiff = Value - ChartStartTime;
            // GuiTimer.Interval is an int, so 1000 / 500 is integer division giving 2 ticks per
            // second. Example: 30.4 s after ChartStartTime gives round(60.8) = 61. Earlier times
            // clamp to 0, and a position not below the current X maximum is ignored.
            double TempSeconds = Math.Round(TimeDiff.TotalSeconds * (1000 / GuiTimer.Interval), 0);
            if (TempSeconds < 0) TempSeconds = 0;
            if (TempSeconds < MyLiveChart.ChartAreas[0].AxisX.Maximum) MyLiveChart.ChartAreas[0].AxisX.Minimum = TempSeconds;
            return MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }
        /// <summary>
        /// Raises the Y maximum by a step that grows with the visible span, rounded to one decimal.
        /// Example: 0 to 400 spans 400, over 100, so the step is 20 and the maximum becomes 420; a
        /// span of 8 steps by 1.
        /// </summary>
        public double LiveChartMaxPlus()
        {
            double StepSize;
            double Diff = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
            if (Diff > 1000.0) StepSize = 100.0;
            else if (Diff > 500.0) StepSize = 50.0;
            else if (Diff > 100.0) StepSize = 20.0;
            else if (Diff > 20.0) StepSize = 5.0;
            else if (Diff > 10.0) StepSize = 2.0;
            else StepSize = 1.0;
            double Tempvar = MyLiveChart.ChartAreas[0].AxisY.Maximum + StepSize;
            Tempvar = Math.Round(Tempvar, 1);
            if (Tempvar > MyLiveChart.ChartAreas[0].AxisY.Minimum) MyLiveChart.ChartAreas[0].AxisY.Maximum = Tempvar;
            return MyLiveChart.ChartAreas[0].AxisY.Maximum;
        }
        /// <summary>
        /// Lowers the maximum by a span-based step: 1000 for spans over 3000, and 0 once the span
        /// is 1 or less. Example: 20 to 25 spans 5, so the maximum drops to 24; a change that would
        /// not stay above the minimum is refused.
        /// </summary>
        public double LiveChartMaxMinus()
        {
            double StepSize;
            double Diff = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
            if (Diff > 3000.0) StepSize = 1000.0;
            else if (Diff > 1000.0) StepSize = 100.0;
            else if (Diff > 500.0) StepSize = 50.0;
            else if (Diff > 100.0) StepSize = 20.0;
            else if (Diff > 20.0) StepSize = 5.0;
            else if (Diff > 10.0) StepSize = 2.0;
            else if (Diff > 1.0) StepSize = 1.0;
            else StepSize = 0.0;
            double Tempvar = MyLiveChart.ChartAreas[0].AxisY.Maximum - StepSize;
            Tempvar = Math.Round(Tempvar, 1);
            if (Tempvar > MyLiveChart.ChartAreas[0].AxisY.Minimum) MyLiveChart.ChartAreas[0].AxisY.Maximum = Tempvar;
            return MyLiveChart.ChartAreas[0].AxisY.Maximum;
        }
        /// <summary>
        /// Raises the minimum by the same steps as LiveChartMaxMinus, refused if it would reach the
        /// maximum. Example: 0 to 400 gives a new minimum of 20. Any exception from the chart is
        /// swallowed and the current minimum returned.
        /// </summary>
        public double LiveChartMinPlus()
        {
            try
            {
                double StepSize;
                double Diff = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
                if (Diff > 3000.0) StepSize = 1000.0;
                else if (Diff > 1000.0) StepSize = 100.0;
                else if (Diff > 500.0) StepSize = 50.0;
                else if (Diff > 100.0) StepSize = 20.0;
                else if (Diff > 20.0) StepSize = 5.0;
                else if (Diff > 10.0) StepSize = 2.0;
                else if (Diff > 1.0) StepSize = 1.0;
                else StepSize = 0.0;
                double TempVarMin = MyLiveChart.ChartAreas[0].AxisY.Minimum + StepSize;
                TempVarMin = Math.Round(TempVarMin, 1);
                if (TempVarMin < MyLiveChart.ChartAreas[0].AxisY.Maximum) MyLiveChart.ChartAreas[0].AxisY.Minimum = TempVarMin;
            }
            catch { }
            return MyLiveChart.ChartAreas[0].AxisY.Minimum;
        }
        /// <summary>
        /// Lowers the minimum; this step table has no zero step, so even a span of 1 or less moves
        /// it by 1. Example: 0 to 400 gives a new minimum of -20.
        /// </summary>
        public double LiveChartMinMinus()
        {
            try
            {
                double StepSize;
                double Diff = MyLiveChart.ChartAreas[0].AxisY.Maximum - MyLiveChart.ChartAreas[0].AxisY.Minimum;
                if (Diff > 3000.0) StepSize = 1000.0;
                else if (Diff > 1000.0) StepSize = 100.0;
                else if (Diff > 500.0) StepSize = 50.0;
                else if (Diff > 100.0) StepSize = 20.0;
                else if (Diff > 20.0) StepSize = 5.0;
                else if (Diff > 10.0) StepSize = 2.0;
                else StepSize = 1.0;
                double TempVarMinMinus = MyLiveChart.ChartAreas[0].AxisY.Minimum - StepSize;
                TempVarMinMinus = Math.Round(TempVarMinMinus, 1);
                if (TempVarMinMinus < MyLiveChart.ChartAreas[0].AxisY.Maximum) MyLiveChart.ChartAreas[0].AxisY.Minimum = TempVarMinMinus;
            }
            catch { }
            return MyLiveChart.ChartAreas[0].AxisY.Minimum;
        }
        /// <summary>
        /// Shifts the X origin right by a span-based step and rounds it to a whole tick. While the
        /// axis is still automatic its Minimum and Maximum are NaN, every comparison fails, and the
        /// step is 0.
        /// </summary>
        public double LiveChartTimeOriginPlus()
        {
            double StepSize;
            double Diff = MyLiveChart.ChartAreas[0].AxisX.Maximum - MyLiveChart.ChartAreas[0].AxisX.Minimum;
            if (Diff > 3000.0) StepSize = 1000.0;
            else if (Diff > 1000.0) StepSize = 100.0;
            else if (Diff > 500.0) StepSize = 50.0;
            else if (Diff > 100.0) StepSize = 20.0;
            else if (Diff > 20.0) StepSize = 5.0;
            else if (Diff > 10.0) StepSize = 2.0;
            else if (Diff > 1.0) StepSize = 1.0;
            else StepSize = 0.0;
            MyLiveChart.ChartAreas[0].AxisX.Minimum += StepSize;
            MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);
            return MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }
        /// <summary>
        /// Mirror of LiveChartTimeOriginPlus, shifting the origin left by the same span-based step
        /// and rounding to a whole tick.
        /// </summary>
        public double LiveChartTimeOriginMinus()
        {
            double StepSize;
            double Diff = MyLiveChart.ChartAreas[0].AxisX.Maximum - MyLiveChart.ChartAreas[0].AxisX.Minimum;
            if (Diff > 3000.0) StepSize = 1000.0;
            else if (Diff > 1000.0) StepSize = 100.0;
            else if (Diff > 500.0) StepSize = 50.0;
            else if (Diff > 100.0) StepSize = 20.0;
            else if (Diff > 20.0) StepSize = 5.0;
            else if (Diff > 10.0) StepSize = 2.0;
            else if (Diff > 1.0) StepSize = 1.0;
            else StepSize = 0.0;
            MyLiveChart.ChartAreas[0].AxisX.Minimum -= StepSize;
            MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);
            return MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }
        /// <summary>
        /// Sets the X minimum to 0, the position MonitorChartSetMinTime gives to ChartStartTime.
        /// </summary>
        public double ZeroChartOrigin()
        {
            MyLiveChart.ChartAreas[0].AxisX.Minimum = 0;
            return MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }
        public void SetControlToRefTC()
        {
            // Writes 1329 to class 129 member 0x22 of every zone, the member ReadModelResponse
            // stores as ControlSensor.
            for (byte Instance = 1; Instance <= Zones; Instance++) WriteModelClassMember(0x22, 1329, "WideEnum", Instance);
        }
        /// <summary>
        /// Writes 2057 instead of 1329 to the same member, one priority write per instance from 1
        /// to Zones.
        /// </summary>
        public void SetControlToTwoWire()
        {
            for (byte Instance = 1; Instance <= Zones; Instance++) WriteModelClassMember(0x22, 2057, "WideEnum", Instance);
        }
    }
}
