/*
 * Keeps the parameter model of one device as classes (ClassesInfo), their instances (ClassData)
 * and each instance's members (MemberData), and shows it in a TreeListView on a tab page with a
 * right-click menu and an edit form. The model is filled either by discovery replies or by loading
 * a CSV file. Every device request is built as a Transaction and queued on TransManagerRef;
 * replies come back through callbacks that store values with AddReceivedDataToDevice and advance
 * the transfer form. Discovery must run in order: ProcessClassList, then instance lists, then
 * member lists, since each step only fills entries the previous one created. Tick, called
 * repeatedly, redraws the grid, counts down delayed actions, runs one queued action, polls visible
 * read-only values and sends health pings, while bulk reads and writes end with a marker read of
 * class 1, member 1, instance 1 whose reply closes the transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Talvevan.Services;
using System.Drawing;
using CommonTools;

namespace Talvevan
{
    /// <summary>
    /// Holds state shared by the grid handlers and the transaction callbacks; online or offline
    /// behaviour follows DeviceInfo.Mode, and the strings "OnLine" and "OffLine" are compared
    /// exactly throughout.
    /// </summary>
    public class DeviceClass
    {


        #region Columns

        /// <summary>
        /// Grid column positions. COL_VALUE, COL_ENUM and COL_CLASS match the order in which
        /// BuildTreeGrid adds its columns (Name, Value, Enumeration, Access, DataType, Class, ...);
        /// COL_NOTES, 12, also serves ParseFileLine as the least number of comma fields a data line
        /// must hold.
        /// </summary>
        private const int COL_NAME = 0;
        private const int COL_VALUE = 1;
        private const int COL_ENUM = 2;
        private const int COL_INSTANCE = 3;
        private const int COL_ACCESS = 4;
        private const int COL_CLASS = 5;
        private const int COL_MEMBER = 6;
        private const int COL_CLASS_NAME = 7;
        private const int COL_DATATYPE = 8;
        private const int COL_COE_INDEX = 9;
        private const int COL_COE_SUBINDEX = 10;
        private const int COL_SAVEABLE = 11;
        private const int COL_NOTES = 12;

        /// <summary>
        /// Node icon states for edits: EDIT_IMAGE marks a value changed in the grid but not yet
        /// written, WRITTEN_IMAGE a value written and awaiting read-back, and NO_IMAGE clears the
        /// icon once the read-back arrives or the value is saved to a file. "Write Any Pending"
        /// finds its work by looking for EDIT_IMAGE.
        /// </summary>
        private const int NO_IMAGE = -1;
        private const int EDIT_IMAGE = 8;
        private const int WRITTEN_IMAGE = 9;


        #endregion


        #region Member Variables

        /// <summary>
        /// Parameter dictionary used for class and member names, data types, access, saveable flags
        /// and display levels; it is also attached to every ComplexValue made here so values can be
        /// parsed and shown.
        /// </summary>
        public WatbusDictionaryClass WatbusDictionary = new WatbusDictionaryClass();

        public DeviceInfoClass DeviceInfo;

        /// <summary>
        /// Root of the model. Lookups use List.Find and take the first entry with a matching
        /// ClassId; LoadFromFile and ProcessClassList add a class only when none with that id
        /// exists yet.
        /// </summary>
        public List<ClassInfoClass> ClassesInfo;

        public List<DeviceClass> MyChildrenDevices = new List<DeviceClass>();

        public DeviceClass MyParentDev;

        /// <summary>
        /// Incremented once for each instance that ClassInstancesResponse adds.
        /// </summary>
        public int TotalClassInstances;

        /// <summary>
        /// Reset by ReadEverything and incremented once per class-read or random-read reply that
        /// carries a points list.
        /// </summary>
        public int TotalClassResponses;

        /// <summary>
        /// Counts requests sent by ReadClass and by both full ReadRandom overloads.
        /// </summary>
        public int TotalClassRequests;

        /// <summary>
        /// Counts WriteRandom requests; replies that fail are counted separately in
        /// WriteRandomFails.
        /// </summary>
        public int TotalWriteRandomRequests;

        /// <summary>
        /// Status lines for display; this class only adds to it, in SendSaveNonVolatileResponse.
        /// </summary>
        public Queue<string> OutputConsole;

        /// <summary>
        /// Set by grid rebuilds, edits, file saves, read-only polling and end markers; Tick redraws
        /// values once and clears it, so several settings between two ticks cost a single redraw.
        /// </summary>
        private bool RefreshGrid = false;

        /// <summary>
        /// Set by the "RefreshFilePane" delayed action that WriteToFile queues; nothing in this
        /// class clears it.
        /// </summary>
        public bool RequestFileViewRefresh;


        /// <summary>
        /// Tick sets this to true on every call before testing it, so an online device polls its
        /// visible read-only values on each tick, subject to the one-second limit in
        /// UpdateDisplayedReadOnlyParameters.
        /// </summary>
        public bool KeepGridRefreshed;

        /// <summary>
        /// Queue that carries every request to the device. Most request builders here return
        /// without sending when it is null, and in that case their callbacks never run.
        /// </summary>
        public TransactionManagerClass TransManagerRef;

        public PortSettingsClass Settings;

        public EcatMaster.EtherCATDeviceInfoClass EtherCATDevice;

        public System.Net.IPEndPoint UdpEndPoint;

        public System.Net.Sockets.UdpClient UdpClient;

        public List<System.Net.IPAddress> ListOfLocalAddresses;

        public WatbusConnection MyWatbusConnection;

        public WatbusLocation MyWatbusLocation;

        public string ConnectionType;

        /// <summary>
        /// Compared with "RMZ" in ProcessClassList and ClassInstancesResponse to apply the
        /// firmware-dependent class and instance rules.
        /// </summary>
        public string Type;

        /// <summary>
        /// Last value of class 1 member 52 stored by RmzModeResponse; NewRmzMode is set to true
        /// each time a value is stored and is not cleared here.
        /// </summary>
        public ushort RmzMode;

        public bool IsRoot;

        public bool TagForRemoval;

        /// <summary>
        /// "Idle" until EndDiscoveryResponse, or MarkEndOfDiscovery when there is no transaction
        /// manager, sets "Complete".
        /// </summary>
        public string DiscoveryState = "Idle";

        /// <summary>
        /// Classes and members whose DisplayLevel is greater than this are left out of the grid and
        /// skipped by RefreshTreeGrid; with the default of 1, a member at level 2 is not shown.
        /// </summary>
        public int ParameterDisplayLevel = 1;

        public bool NewRmzMode;

        /// <summary>
        /// "Parameter: All Instances" builds class, then member, then one node per instance; any
        /// other value builds class, then instance, then member. RefreshTreeGrid walks the nodes
        /// expecting the layout of the current value, so it may only change together with a
        /// rebuild, as ChangeGroupBy does.
        /// </summary>
        public string GroupMethod = "Class: All Members";

        /// <summary>
        /// Follow-up for the end of a transfer: "WriteToDevice" makes LoadFromFile send the loaded
        /// tab to SecondActionTarget, and "WriteToFile=&lt;path&gt;" makes the end-marker replies
        /// save the model to that path. Each is cleared once it has run.
        /// </summary>
        public string SecondAction = "None";

        public DeviceClass SecondActionTarget;

        /// <summary>
        /// Rebuilt by ValidateDataTypes and ValidateAccess: they clear it and add a heading line,
        /// and the replies append one line per mismatch as they arrive.
        /// </summary>
        public List<string> DeviceErrorLog = new List<string>();

        /// <summary>
        /// Start of the current one-second window for polling read-only values.
        /// </summary>
        private DateTime LastReadOnlyUpdateTime = DateTime.Now;

        /// <summary>
        /// String commands for Tick, added by menu handlers, write callbacks and upload requests;
        /// Tick takes one per call, and any string other than "ReadEverything" redraws the grid.
        /// </summary>
        private Queue<string> ActionsForTick = new Queue<string>();

        public TabControl MyTabControl;
        public TabPage MyTabPage;
        /// <summary>
        /// The grid's Tag refers back to this device and the tab page's Tag to the grid;
        /// WriteTabToDevice and WriteTabToDeviceQueued follow these two links to find the model to
        /// send.
        /// </summary>
        public TreeListView TreeGrid;
        public TreeNode TreeNode;


        /// <summary>
        /// Receives the members chosen with "Add To Live Watch".
        /// </summary>
        public LiveCharting LiveWatch;

        /// <summary>
        /// DriveStateHandler posts "RefreshDrives" to its TreeMessage when a drive reports a known
        /// state, so it must be set before GetAvailableDrives is used on a device with drives.
        /// </summary>
        public DiscoveryServiceClass MyDiscovery;
        public Talvevan.Gui_Controllers.TransferStatusForm TransferForm;
        public Talvevan.Gui_Controllers.EditParameterForm EditForm;
        public Talvevan.Gui_Controllers.NullPvForm NullForm;

        /// <summary>
        /// Actions that run after a number of DelayedAction_Tick calls; each entry's Count is how
        /// many times it must be passed over first. Created once by Setup.
        /// </summary>
        private Queue<DelayedActionClass> DelayedActionQueue;

        /// <summary>
        /// HasDrives and the three drive states are set only by DriveStateHandler; each state stays
        /// "None" until a reply gives "NotMounted", "Mounted" or "NotPresent".
        /// </summary>
        public bool HasDrives = false;
        public string SdDriveState = "None";
        public string NorDriveState = "None";
        public string RamDriveState = "None";

        public bool ClassesRequested;
        public bool FunctionsRequested;
        /// <summary>
        /// ClassesKnown is set by ProcessClassList and InstancesKnown by ClassInstancesResponse
        /// once they have filled the model.
        /// </summary>
        public bool ClassesKnown;
        public bool FunctionsKnown;
        public bool InstancesKnown;

        public List<int> DiscoveredFunctions;
        public List<string> DiscoveredFunctionsNames;
        /// <summary>
        /// Class ids reported by the device; ProcessClassList sorts it in place and builds one
        /// ClassInfoClass per id.
        /// </summary>
        public List<int> DiscoverClassList;
        /// <summary>
        /// Updated each time AddReceivedDataToDevice stores a value; HealthTick compares it,
        /// together with LastPingTime, against a 45-second limit.
        /// </summary>
        public DateTime LastRxTime = DateTime.Now;

        public DateTime LastPingTime = DateTime.Now;
        /// <summary>
        /// "New" until the first ping reply sets "OnLine"; HealthTick changes "OnLine" to
        /// "LostConnection" when both the ping and the receive times are older than 45 seconds.
        /// </summary>
        public string OnLineStatus = "New";

        /// <summary>
        /// Class instances waiting to be written for WriteTabToDeviceQueued, drained one per
        /// WriteQueueTimer tick. Only the online constructor creates the queue and the timer.
        /// </summary>
        private Queue<ClassDataClass> ClassWriteQueue;
        private Timer WriteQueueTimer;

        /// <summary>
        /// Time of the last health check; HealthTick runs again only when 10 s plus 50 ms per zone
        /// number have passed.
        /// </summary>
        public DateTime HealthTickTimer = DateTime.Now;
        #endregion

        /// <summary>
        /// Number of WriteRandom replies whose State was not "Success".
        /// </summary>
        private int WriteRandomFails;

        /// <summary>
        /// Set by the end-marker replies when WriteToFile reports more than five suspect rows,
        /// together with LastFile holding the path that was written.
        /// </summary>
        public bool WriteToFileFailed = false;

        public string LastFile = "";

        public object LastFileSender = null;

        public DragEventArgs LastFileEventArgs = null;


        #region Construction and Setup

        /// <summary>
        /// Parameterless construction builds an online device.
        /// </summary>
        public DeviceClass()
        {
            OnLineConstruct();
            Setup();
        }

        /// <summary>
        /// Mode "OFFLINE" or "OFF-LINE" in any letter case builds an offline device and any other
        /// text an online one; a null Mode throws on ToUpper before anything is built.
        /// </summary>
        public DeviceClass(string Mode)
        {
            if ((Mode.ToUpper() == "OFFLINE") || (Mode.ToUpper() == "OFF-LINE"))
                OffLineConstruct();
            else
                OnLineConstruct();

            Setup();
        }

        /// <summary>
        /// Creates the delayed-action queue only once, so a second call keeps any actions already
        /// waiting.
        /// </summary>
        private void Setup()
        {
            if (DelayedActionQueue != null)
                return;

            DelayedActionQueue = new Queue<DelayedActionClass>();
        }


        /// <summary>
        /// Builds an empty online model. The write timer is configured here but left disabled until
        /// WriteTabToDeviceQueued enables it.
        /// </summary>
        private void OnLineConstruct()
        {
            DeviceInfo = new DeviceInfoClass();
            DeviceInfo.Mode = "OnLine";

            ClassesInfo = new List<ClassInfoClass>();
            OutputConsole = new Queue<string>();

            DiscoveredFunctions = new List<int>();
            DiscoveredFunctionsNames = new List<string>();
            DiscoverClassList = new List<int>();

            ClassWriteQueue = new Queue<ClassDataClass>();
            WriteQueueTimer = new Timer();
            WriteQueueTimer.Interval = 60;
            WriteQueueTimer.Tick += new EventHandler(WriteQueueTimer_Tick);

            HealthTickTimer = DateTime.Now;
        }

       

        /// <summary>
        /// Sends at most one queued class instance per 60 ms tick, so twenty instances take about
        /// 1.2 s to hand to the transaction manager.
        /// </summary>
        private void WriteQueueTimer_Tick(object sender, EventArgs e)
        {
            if (ClassWriteQueue.Count > 0)
                WorkWriteQueue();
        }

        /// <summary>
        /// Sends a liveness read at most once per period and marks a lost link. Devices at zone 0
        /// or offline are skipped. The period is 10 000 ms plus 50 ms per zone, e.g. zone 4 waits
        /// 10 200 ms, so devices on different zones check at different times. A ping is sent on
        /// every check, whether or not the status changed.
        /// </summary>
        private void HealthTick()
        {
            if (DeviceInfo.Zone == 0)
                return;

            if (DeviceInfo.Mode == "OffLine")
                return;

            if (DateTime.Now - HealthTickTimer < TimeSpan.FromMilliseconds(10000 + DeviceInfo.Zone * 50))
                return;

            HealthTickTimer = DateTime.Now;

            TimeSpan PingTime = DateTime.Now - LastPingTime;
            TimeSpan LastRx = DateTime.Now - LastRxTime;

            // The link counts as lost only if neither a ping reply nor any received value came in
            // the last 45 s, and only a device that was "OnLine" moves to "LostConnection"; "New"
            // stays as it is.
            if ((PingTime > TimeSpan.FromSeconds(45)) && (LastRx > TimeSpan.FromSeconds(45)))
            {
                if (OnLineStatus == "OnLine")
                    OnLineStatus = "LostConnection";
            }

            Ping();
        }

        /// <summary>
        /// Works the delayed-action queue as a rotating list. Entries at the head whose Count is 0
        /// run and are dropped; the first entry with a nonzero Count is decremented, moved to the
        /// tail and the call ends. E.g. with one entry of Count 5, calls one to five bring it to 0
        /// and the sixth call runs it. With A(0) then B(2), one call runs A and leaves B at 1
        /// behind any others.
        /// </summary>
        public void DelayedAction_Tick()
        {
            if (DelayedActionQueue == null)
            {
                return;
            }


            // The lock is held while an action runs, so ReadClass queues its request with the
            // queue locked; code that adds delayed actions takes the same lock.
            lock (DelayedActionQueue)
            {
                while (DelayedActionQueue.Count > 0)
                {
                    DelayedActionClass D = DelayedActionQueue.Dequeue();

                    if (D.Count != 0)
                    {
                        D.Count--;
                        DelayedActionQueue.Enqueue(D);
                        return;
                    }
                    else
                    {
                        // "RefreshClass" re-reads the whole instance stored in ClassInstance;
                        // "RefreshFilePane" only raises the flag for whoever watches it. Other
                        // action names are dequeued with no effect.
                        if (D.Action == "RefreshClass")
                            ReadClass(D.ClassInstance);
                        else if(D.Action == "RefreshFilePane")
                            RequestFileViewRefresh = true;
                    }
                }
            }
        }


        /// <summary>
        /// Builds an empty offline model with no write queue, timer or connection; ReadSingle
        /// returns at once for such a device.
        /// </summary>
        private void OffLineConstruct()
        {
            DeviceInfo = new DeviceInfoClass();
            DeviceInfo.Mode = "OffLine";
            ClassesInfo = new List<ClassInfoClass>();
            OutputConsole = new Queue<string>();

            DiscoveredFunctions = new List<int>();
            DiscoveredFunctionsNames = new List<string>();
            DiscoverClassList = new List<int>();

            MyWatbusConnection = null;
        }


        /// <summary>
        /// Runs the parameterless constructor first, so the online model, queues and timer exist,
        /// then replaces the DeviceInfo it made with one built from the event data.
        /// </summary>
        public DeviceClass(WatbusEventArgs WatbusDevice)
            : this()
        {
            this.WatbusDevice = WatbusDevice;
            DeviceInfo = new DeviceInfoClass(WatbusDevice);
        }


        #endregion


        /// <summary>
        /// Copied into every Transaction built here.
        /// </summary>
        public WatbusEventArgs WatbusDevice { get; set; }


        /// <summary>
        /// Never returns null: when the class, instance or member is missing it returns a new
        /// placeholder that is not in the model, with Valid false, ClassName "NotFound", the
        /// requested ids and the text "Not Valid". SendSaveNonVolatile tests Valid to tell a
        /// missing member apart; changes made to a placeholder are not kept anywhere.
        /// </summary>
        public MemberDataClass FindParamViaCMI(byte ClassId, byte MemberId, byte Instance)
        {
            MemberDataClass NoFound = new MemberDataClass();
            NoFound.ClassName = "NotFound";
            NoFound.DataType = "String";
            NoFound.Value.String = "Not Valid";
            NoFound.ClassId = ClassId;
            NoFound.MemberId = MemberId;
            NoFound.Instance = Instance;
            NoFound.Valid = false;


            ClassInfoClass CI = ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == ClassId; });

            if (CI == null)
                return NoFound;

            ClassDataClass CD = CI.ClassData.Find(delegate(ClassDataClass CI_) { return CI_.Instance == Instance; });

            if (CD == null)
                return NoFound;

            MemberDataClass MD = CD.MemberData.Find(delegate(MemberDataClass M) { return M.MemberId == MemberId; });

            if (MD == null)
                return NoFound;


            return MD;
        }

        /// <summary>
        /// Finds a member by CoE address: the first instance, across classes in list order, whose
        /// CoeIndex equals the index, then its member whose MemberId equals SubIndex. Unlike
        /// FindParamViaCMI it returns null when nothing matches. Instances made by
        /// ClassInstancesResponse for a class without a CoE base have CoeIndex 0, so an index of 0
        /// can match them.
        /// </summary>
        public MemberDataClass FindParamViaCoE(ushort CoeIndex, byte SubIndex)
        {

            foreach (ClassInfoClass C in ClassesInfo)
            {
                ClassDataClass CI = C.ClassData.Find(delegate(ClassDataClass CI_) { return CI_.CoeIndex == CoeIndex; });

                if (CI != null)
                {
                    MemberDataClass M = CI.MemberData.Find(delegate(MemberDataClass M_) { return M_.MemberId == SubIndex; });

                    if (M != null)
                        return M;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when no class has this id.
        /// </summary>
        public ClassInfoClass FindClass(byte ClassId)
        {
            ClassInfoClass CI = ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == ClassId; });

            if (CI == null)
                return null;

            return CI;
        }

        /// <summary>
        /// Returns null when either the class or the instance is unknown.
        /// </summary>
        public ClassDataClass FindClassInstance(byte ClassId, byte Instance)
        {
            ClassInfoClass CI = ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == ClassId; });

            if (CI == null)
                return null;

            ClassDataClass CD = CI.ClassData.Find(delegate(ClassDataClass CI_) { return CI_.Instance == Instance; });

            return CD;
        }

        /// <summary>
        /// Stores a value read from the device into the member it names. A null value, or a class,
        /// instance or member not already in the model, leaves everything unchanged, so replies
        /// cannot add members. Any exception is swallowed, and a failure likewise leaves the stored
        /// value as it was.
        /// </summary>
        public void AddReceivedDataToDevice(byte ClassId, byte MemberId,  byte Instance, ComplexValue NewValue)
        {
            try
            {
                if (NewValue == null)
                    return;

                ClassInfoClass CI = ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == ClassId; });

                if (CI == null)
                    return;

                ClassDataClass CD = CI.ClassData.Find(delegate(ClassDataClass Inst) { return Inst.Instance == Instance; });

                if (CD == null)
                    return;

                MemberDataClass MD = CD.MemberData.Find(delegate(MemberDataClass M)
                {
                    return M.MemberId == MemberId;
                });

                if (MD == null)
                    return;

                if (ClassId == 129)
                {
                    if (MemberId == COL_COE_SUBINDEX)
                        ClassId = 129;
                }

                // The value swap and enum restore run under a lock on the member object, so other
                // code locking that member sees either the old value or the new one with its enum
                // list.
                lock (MD)
                {
                    MD.Value.WatbusDictionaryRef = WatbusDictionary;
                    // The new ComplexValue replaces the old one, so the enum list loaded earlier
                    // by EnumListResponse is kept on the member and put back on the new value;
                    // without this each read would drop the list the grid and edit form use.
                    MD.EnumList = MD.Value.EnumList; // Save off the List if it already exists

                    MD.Value = NewValue; // Assign the New Value
                                       
                    MD.Value.EnumList = MD.EnumList; // Now load the saved list

                    // For class 20, and for members 1/34 and 62/4, the data type is taken from the
                    // received value instead of the dictionary, with WIDE_ENUM shown as ENUM so
                    // the grid and edit form treat the member as an enum.
                    if (MD.ClassId == 20)
                    {
                        MD.DataType = MD.Value.DataType;
                        if (MD.DataType == "WIDE_ENUM")
                            MD.DataType = "ENUM";
                    }

                    if (MD.ClassId == 1 && MD.MemberId == 34)
                    {
                        MD.DataType = MD.Value.DataType;
                        if (MD.DataType == "WIDE_ENUM")
                            MD.DataType = "ENUM";
                    }

                    if (MD.ClassId == 62 && MD.MemberId == 4)
                    {
                        MD.DataType = MD.Value.DataType;
                        if (MD.DataType == "WIDE_ENUM")
                            MD.DataType = "ENUM";
                    }

                    // Any stored value of class 1 member 1, of any instance, counts as a ping;
                    // LastRxTime then records that data arrived.
                    if (MD.ClassId == 1 && MD.MemberId == 1)
                    {
                        DeviceInfo.PingCount++;
                    }
                    LastRxTime = DateTime.Now;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads class 1, member 1, instance 1 with PingResponse as callback. If that member is not
        /// in the model, the placeholder carries the same ids, so the request is still sent, with
        /// CoE index 0.
        /// </summary>
        public void Ping()
        {
            MemberDataClass P = FindParamViaCMI(1, 1, 1);
            if (P != null)
                ReadSingle(P, new Callback(PingResponse));
        }

        /// <summary>
        /// Any reply counts, whatever its State: the ping time is renewed and the device is marked
        /// "OnLine".
        /// </summary>
        private void PingResponse(Transaction Trans)
        {
            LastPingTime = DateTime.Now;
            OnLineStatus = "OnLine";
        }

        public void SelectConnectionFromLocation()
        {
            if (MyWatbusLocation != null)
            {
            }
        }

        /// <summary>
        /// Periodic work, in this order: a pending grid redraw, the delayed-action countdown, at
        /// most one queued action, then for an online device the read-only poll and the health
        /// check. Delayed-action counts are measured in calls to this method.
        /// </summary>
        public void Tick()
        {
            if (DeviceInfo.Mode == "OffLine")
            {

            }


            if (RefreshGrid)
            {
                RefreshTreeGrid();
                RefreshGrid = false;
            }

            KeepGridRefreshed = true;

            DelayedAction_Tick();

            // Only one action is taken per call, so five queued "RefreshGrid" entries take five
            // ticks to clear.
            if (ActionsForTick.Count > 0)
            {
                string S;
                lock (ActionsForTick)
                {
                    S = ActionsForTick.Dequeue();
                }

                switch (S) 
                {
                    // The default label shares this case, so any unknown action string also
                    // redraws the grid.
                    case "RefreshGrid":
                    default:
                        RefreshTreeGrid();
                        break;

                    case "ReadEverything":
                        ReadEverything();
                        break;

                }
            }

            if (DeviceInfo.Mode == "OnLine")
            {
                if (KeepGridRefreshed)
                    UpdateDisplayedReadOnlyParameters();

                HealthTick();
            }
        }

        /// <summary>
        /// Discards the grid and builds a new one from the current model, display level and
        /// grouping; the refresh flag rewrites values on the next Tick. Does nothing while no grid
        /// exists.
        /// </summary>
        public void RebuildTree()
        {
            if (TreeGrid == null)
                return;

            TreeGrid.Dispose();
            TreeGrid = BuildTreeGrid(MyTabPage);

            RefreshGrid = true;
        }


        /// <summary>
        /// With no grid yet the call returns before storing NewGroupMethod, so the grouping stays
        /// unchanged.
        /// </summary>
        public void ChangeGroupBy(string NewGroupMethod)
        {
            if (TreeGrid == null)
                return;

            GroupMethod = NewGroupMethod;
            TreeGrid.Dispose();
            TreeGrid = BuildTreeGrid(MyTabPage);

            RefreshGrid = true;
        }
        
        public void WriteDeviceToFile(TabPage TabPage)
        {
            WriteTabToFile(TabPage);
        }

        /// <summary>
        /// Loads a CSV parameter file saved by WriteToFile into this device's model and shows it on
        /// a tab named FileName. Header lines starting with '#' are read first, and #Model sets the
        /// model number. The first line not starting with '#' is the column heading row and stays
        /// in Line, which ParseFileLine uses for every data line. Rows are merged: existing classes
        /// and instances are reused and a member already present keeps its value. The grid is built
        /// even when reading fails part way.
        /// </summary>
        public void LoadFromFile(string FileName, string FullFileName, TabControl TabCntrl)
        {
            string Line = "#";
            bool Errors = false;
            int CurrentFileFormat = 0;
            TabPage MyTabPg = null;

            try
            {
                string FileString = FileName;

                // If several tabs have this text, the last one is used.
                foreach (TabPage T in TabCntrl.TabPages)
                {
                    if (T.Text == FileString)
                    {
                        MyTabPg = T;
                    }
                }

                if (MyTabPg == null)
                {
                    // TabPages.Add(string) gives no reference back here, so the new tab is found
                    // again by its text.
                    TabCntrl.TabPages.Add(FileString);
                    foreach (TabPage T1 in TabCntrl.TabPages)
                    {
                        if (T1.Text == FileString)
                        {
                            MyTabPg = T1;
                        }
                    }
                }

                TabCntrl.SelectedTab = MyTabPg;
                MyTabControl = TabCntrl;
                MyTabPage = MyTabPg;

                // FileShare.ReadWrite lets the file be read while another program has it open for
                // writing.
                FileStream MyFileStream = new FileStream(FullFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader MyFile = new StreamReader(MyFileStream);
              

                while (!MyFile.EndOfStream)
                {
                    Line = MyFile.ReadLine();

                    // An empty line in the header makes Line[0] throw; the outer catch shows the
                    // message and the grid is still built from whatever was loaded.
                    if (Line[0] != '#')
                        break;

                    // "#Model,ABC" stores ABC; a #Model line without a comma throws when M[1] is
                    // read.
                    if (Line.Contains("#Model"))
                    {
                        string[] M = Line.Split(',');
                        DeviceInfo.ModelNumber = M[1];
                    }

                    if (Line.Contains("#Format"))
                    {
                        string[] N = Line.Split(',');
                        CurrentFileFormat =  Convert.ToInt16( N[1] );
                    }

                }


                // Each data line has its own try, so one bad row shows a message and loading goes
                // on with the next.
                string File_Lne = "";

                while (!MyFile.EndOfStream)
                {

                    try
                    {
                        File_Lne = MyFile.ReadLine();

                        MemberDataClass MemberData = new MemberDataClass();

                        MemberData.Device = this;
                        MemberData.Value.WatbusDictionaryRef = WatbusDictionary;

                        // ParseFileLine fills MemberData in place. Column order in the file does
                        // not matter, only the heading names. A short or bad line adds no member.
                        if (ParseFileLine(MemberData, File_Lne, Line) == null) continue;
                        
                        // The display level comes from the dictionary; members it does not know
                        // keep their default level.
                        MemberDetailsClass MDC = WatbusDictionary.GetMemberDetails(MemberData.ClassId, MemberData.MemberId);

                        if (MDC != null)
                            MemberData.DisplayLevel = MDC.DisplayLevel;

                        ClassInfoClass CI;
                        ClassDataClass CD;
                        MemberDataClass MD;

                        // A class seen for the first time is added with its dictionary name and
                        // display level, or named "Class N ??" when the dictionary lacks it.
                        CI = ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == MemberData.ClassId; });

                        if (CI == null)
                        {
                            CI = new ClassInfoClass();
                            CI.ClassId = MemberData.ClassId;

                            ClassDetailsClass D = WatbusDictionary.GetClassDetails(MemberData.ClassId);

                            if (D != null)
                            {
                                CI.Name = D.ClassName;
                                CI.DisplayLevel = D.DisplayLevel;
                            }
                            else
                            {
                                CI.Name = "Class " + MemberData.ClassId.ToString() + " ??";
                            }

                            ClassesInfo.Add(CI);
                        }

                        // An instance seen for the first time is created under its class, linked
                        // to it and named from the dictionary.
                        CD = CI.ClassData.Find(delegate(ClassDataClass C) { return C.Instance == MemberData.Instance; });

                        if (CD == null)
                        {
                            CD = new ClassDataClass();
                            CD.ParentClass = CI;
                            CD.ClassId = MemberData.ClassId;
                            CD.Instance = MemberData.Instance;
                            CD.Name = WatbusDictionary.GetClassName(MemberData.ClassId);
                            CI.ClassData.Add(CD);
                        }

                        // When the model already has this member in this instance the row is not
                        // added, so the first row for a class, member and instance wins.
                        MD = CD.MemberData.Find(delegate(MemberDataClass C) { return C.MemberId == MemberData.MemberId; });

                        if (MD != null)
                        {

                        }
                        else
                        {
                            MemberData.ParentClassInstance = CD;
                            CD.MemberData.Add(MemberData);
                        }

                        List<string> Items = new List<string>();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Exception: " + ex.ToString());
                    }
                }

                MyFile.Close();

                if (Errors)
                {
                    DialogResult Result = MessageBox.Show("The uploaded file contains attributes that do not match the Parameter Database\r\rThe Errors are marked in Red.\r\rAutoFix to Well Known where possible?", "File Discrepencies", MessageBoxButtons.YesNo);

                    if (Result == DialogResult.Yes)
                    {
                        AutoCorrectTab(TreeGrid);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception: " + ex.ToString());
            }

            // Runs after the try, so the tab gets a grid even when the file could not be read;
            // both Tag links are set so the tab can be sent with WriteTabToDevice.
            TreeGrid = BuildTreeGrid(MyTabPg);
            MyTabPg.Tag = TreeGrid;
            TreeGrid.Tag = this;

            // SecondAction is cleared before the call so the write runs once; the loaded values go
            // to SecondActionTarget's device, and nothing is sent when no target is set.
            if (SecondAction == "WriteToDevice")
            {
                SecondAction = "";
                SecondActionTarget?.WriteTabToDeviceQueued(MyTabPg);
            }
        }



        /// <summary>
        /// Asks for a target file, starting in the ConfigFiles folder beside the executable, and
        /// saves the whole model there; cancelling writes nothing.
        /// </summary>
        public void WriteTabToFile(TabPage TabPage)
        {
            SaveFileDialog Dlg = new SaveFileDialog();

            Dlg.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath) + "\\ConfigFiles";

            Dlg.DefaultExt = "*.csv";
            Dlg.AddExtension = true;
            Dlg.Filter = "Select File to save all parameters |*.csv";

            DialogResult Result = Dlg.ShowDialog();

            if (Result != DialogResult.OK)
                return;

            WriteToFile(Dlg.FileName);
        }

        /// <summary>
        /// Saves every member of the model to a CSV file and returns how many rows look incomplete.
        /// The file opens with #Format, #Model, #IdNumber and #DateTime lines, then a heading row,
        /// then one row per member in model order. The heading names are what ParseFileLine looks
        /// up when the file is loaded again. Afterwards edit icons are cleared, a grid refresh is
        /// flagged and a "RefreshFilePane" action is queued five countdown steps ahead.
        /// </summary>
        public int WriteToFile(string FileName)
        {
            int BadRows = 0;
            string Line = "";

            string Column_Headings = "Name,Value,Enum,Class,ClassName,Member,Instance,DataType,Access,CoeIndex,CoeSubIndex,Saveable,EnumList";

            StreamWriter MyFile = new StreamWriter(FileName);

            Random Rng = new Random();

            MyFile.WriteLine("#Format,2");
            MyFile.WriteLine("#Model," + DeviceInfo.ModelNumber);
            // A random number from 0 to 899 999 is written each time the file is saved.
            MyFile.WriteLine("#IdNumber," + Rng.Next(900000).ToString());
            MyFile.WriteLine("#DateTime," + System.DateTime.Now.ToString());

            MyFile.WriteLine(Column_Headings);
            foreach (ClassInfoClass C in ClassesInfo)
            {
                foreach (ClassDataClass CD in C.ClassData)
                {
                    foreach (MemberDataClass MD in CD.MemberData)
                    {
                        if (MD.Name.Contains("Event"))
                        {

                        }
                        // Commas in a value would shift every later field, so they become '_'; CR
                        // LF pairs and single CR characters are replaced the same way.
                        string V = MD.Value.String.Replace(',', '_');
                        V = V.Replace("\r\n", "_");
                        V = V.Replace("\r", "_");

                        Line = MD.Name + ",";
                        Line += V + ",";
                        Line += MD.Value.EnumString + ",";
                        Line += MD.ClassId.ToString() + ",";
                        Line += MD.ClassName + ",";
                        Line += MD.MemberId.ToString() + ",";
                        Line += MD.Instance.ToString() + ",";
                        Line += MD.DataType + ",";
                        Line += MD.Access + ",";
                        // CoeIndex comes from the instance as four hex digits and the sub-index is
                        // the member id as two: instance index 0x2100 and member 10 give "0x2100"
                        // and "0x0A".
                        Line += "0x" + CD.CoeIndex.ToString("X4") + ",";
                        Line += "0x" + MD.MemberId.ToString("X2") + ",";
                        Line += MD.Saveable.ToString() + ",";

                        if (MD.Value.EnumListAsString != null)
                            Line += MD.Value.EnumListAsString;

                        // A row counts as suspect when it holds two empty fields in a row, unless
                        // it contains "ASSEMBLY" or "STRING" in any letter case. E.g. a member
                        // with an empty value and empty enum text gives "Name,,,5,..." and counts,
                        // but the same row with DataType STRING does not. The end-marker replies
                        // treat more than five such rows as a failed save.
                        if (Line.Contains(",,,") && Line.ToUpper().Contains("ASSEMBLY") == false && Line.ToUpper().Contains("STRING") == false)
                        {
                            BadRows++;
                        }

                        MyFile.WriteLine(Line);
                        Line = "";

                        // The saved file now holds this value, so any edit icon on its node is
                        // cleared.
                        if (MD.TreeNode != null)
                            MD.TreeNode.ImageId = NO_IMAGE;
                    }
                }
            }

            MyFile.Close();

            RefreshGrid = true;

            DelayedActionClass DA = new DelayedActionClass { Action = "RefreshFilePane",  Count = 5 };

          
            // The queue is locked because DelayedAction_Tick works on it under the same lock.
            lock(DelayedActionQueue)
                DelayedActionQueue.Enqueue(DA);

            return BadRows;
        }


        /// <summary>
        /// Builds a new grid on the tab, stores it in TreeGrid and returns it. It wires the context
        /// menu and the mouse, key and double-click handlers, adds the twelve columns in the order
        /// AddMemberDataToNode fills, then adds one node per visible class and, below it, nodes in
        /// the layout GroupMethod selects. Each node's Tag holds its model object and that object's
        /// TreeNode points back to the node.
        /// </summary>
        private TreeListView BuildTreeGrid(TabPage TabPg)
        {
            ContextMenuStrip RightClickPopupMenu = new ContextMenuStrip();

            BuildRightClickPopopMenu(RightClickPopupMenu);

            RightClickPopupMenu.Opening += RightClickOptions_Opening;
            RightClickPopupMenu.ItemClicked += RightClickOptions_ItemClicked;

            TreeGrid = new TreeListView();

            TreeGrid.DoubleClick += TreeGrid_DoubleClick;
            TreeGrid.MouseDown += TreeGrid_MouseDown;
            TreeGrid.KeyDown += TreeGrid_KeyDown;

            TreeGrid.Location = new System.Drawing.Point(1, 1);
            TreeGrid.Name = "treeListViewDevice";
            TreeGrid.Size = new System.Drawing.Size(819, 203);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Parent = TabPg;

            TreeGrid.Images = new ImageList();

            TreeGrid.ContextMenuStrip = RightClickPopupMenu;

            // The same two links LoadFromFile and UploadDeviceToTab also set: tab to grid, grid to
            // device.
            TabPg.Tag = TreeGrid;
            TreeGrid.Tag = this;
            #region The LeftSide Repository of Devices Nodes

            TreeListColumn NameCol = new TreeListColumn("Name");
            NameCol.Width = 280;
            NameCol.Caption = "Parameter";

            TreeListColumn ValueCol = new TreeListColumn("Value");
            ValueCol.Width = 125;
            ValueCol.Caption = "Value";

            TreeListColumn EnumCol = new TreeListColumn("Enumeration");
            EnumCol.Width = 150;
            EnumCol.Caption = "Enumeration";

            TreeListColumn AccessCol = new TreeListColumn("Access");
            AccessCol.Width = 60;
            AccessCol.Caption = "Access";
            AccessCol.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            AccessCol.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn DataTypeCol = new TreeListColumn("DataType");
            DataTypeCol.Width = 80;
            DataTypeCol.Caption = "DataType";
            DataTypeCol.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            DataTypeCol.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn ClassCol = new TreeListColumn("Class");
            ClassCol.Width = 70;
            ClassCol.Caption = "Class";
            ClassCol.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            ClassCol.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn InstanceCol = new TreeListColumn("Instance");
            InstanceCol.Width = 60;
            InstanceCol.Caption = "Instance";
            InstanceCol.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            InstanceCol.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn MemberCol = new TreeListColumn("Member");
            MemberCol.Width = 60;
            MemberCol.Caption = "Member";
            MemberCol.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            MemberCol.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;


            TreeListColumn IndexCol = new TreeListColumn("COE_Index");
            IndexCol.Width = 75;
            IndexCol.Caption = "COE Index";
            IndexCol.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            IndexCol.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn SubIndexCol = new TreeListColumn("SubIndex");
            SubIndexCol.Width = 70;
            SubIndexCol.Caption = "SubIndex";
            SubIndexCol.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            SubIndexCol.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn SaveableCol = new TreeListColumn("Saveable");
            SaveableCol.Width = 70;
            SaveableCol.Caption = "Saveable";
            SaveableCol.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            SaveableCol.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn StatusCol = new TreeListColumn("Status");
            StatusCol.Width = 150;
            StatusCol.Caption = "Status";
            StatusCol.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            StatusCol.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeGrid.Columns.Add(NameCol);
            TreeGrid.Columns.Add(ValueCol);
            TreeGrid.Columns.Add(EnumCol);
            TreeGrid.Columns.Add(AccessCol);
            TreeGrid.Columns.Add(DataTypeCol);

            TreeGrid.Columns.Add(ClassCol);
            TreeGrid.Columns.Add(InstanceCol);
            TreeGrid.Columns.Add(MemberCol);

            TreeGrid.Columns.Add(IndexCol);
            TreeGrid.Columns.Add(SubIndexCol);
            TreeGrid.Columns.Add(SaveableCol);

            TreeGrid.Columns.Add(StatusCol);

            #endregion

            foreach (ClassInfoClass C in ClassesInfo)
            {
                if (C.DisplayLevel > ParameterDisplayLevel)
                    continue;

                Node CN = TreeGrid.Nodes.Add(C.Name);

                CN.Tag = C;
                C.TreeNode = CN;

                // A class with no instances still gets its node, but no children.
                if (C.ClassData.Count == 0)
                    continue;


                // Member names come from the first instance; for each, one child per instance
                // holds that instance's member. FindParamViaCMI returns a placeholder rather than
                // null, so every instance gets a node here. The middle member node has no Tag.
                if (GroupMethod == "Parameter: All Instances")
                {
                    ClassDataClass CD0 = C.ClassData[0];

                    foreach (MemberDataClass M in CD0.MemberData)
                    {
                        if (M.DisplayLevel > ParameterDisplayLevel)
                            continue;

                        Node Mn = CN.Nodes.Add(M.Name);


                        foreach (ClassDataClass CD in C.ClassData)
                        {
                            MemberDataClass MD = FindParamViaCMI(M.ClassId, M.MemberId, CD.Instance);

                            if (MD != null)
                            {

                                Node Dn = Mn.Nodes.Add(MD.Name + " " + CD.Instance.ToString());
                                Dn.Tag = MD;
                                MD.TreeNode = Dn;


                                Dn[0] = MD.Name + " " + CD.Instance.ToString();
                                AddMemberDataToNode(Dn, MD);
                            }
                        }
                    }
                }
                else
                {

                    // Instance nodes carry their ClassDataClass and member nodes their
                    // MemberDataClass; the right-click handlers rely on these Tag types.
                    foreach (ClassDataClass CD in C.ClassData)
                    {
                        Node Dn = CN.Nodes.Add(C.Name + " " + CD.Instance.ToString());
                        Dn.Tag = CD;
                        CD.TreeNode = Dn;

                        foreach (MemberDataClass M in CD.MemberData)
                        {
                            if (M.DisplayLevel > ParameterDisplayLevel)
                                continue;

                            Node Mn = Dn.Nodes.Add(M.Name);

                            Mn.Tag = M;
                            M.TreeNode = Mn;

                            Mn[0] = M.Name;

                            AddMemberDataToNode(Mn, M);

                        }
                    }
                }
                // Runs for each class with instances, but always on the first top node, so only
                // the first class and its first child end up expanded.
                TreeGrid.Nodes[0].Expand();
                if (TreeGrid.Nodes[0].Nodes.Count > 0) TreeGrid.Nodes[0].Nodes[0].Expand();
            }

            return TreeGrid;
        }

      




        /// <summary>
        /// A right click rebuilds the menu for the node now focused, as the Opening handler also
        /// does.
        /// </summary>
        void TreeGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                BuildRightClickPopopMenu(TreeGrid.ContextMenuStrip);
        }

        void RightClickOptions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip Menu = sender as ContextMenuStrip;
            BuildRightClickPopopMenu(Menu);
        }


        /// <summary>
        /// Dispatches on the clicked item's text, so each string here must match the one added in
        /// BuildRightClickPopopMenu exactly.
        /// </summary>
        void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Copies selected members as CSV with a heading row; newlines become the two
            // characters \n, carriage returns \r, and commas '_', so each member stays on one row.
            // Selected nodes without a member Tag are skipped.
            if (e.ClickedItem.Text == "Copy")
            {
                string Value;

                System.Text.StringBuilder Copy = new System.Text.StringBuilder();

                Copy.Append("Name,Class,Instance,Member,Value" + Environment.NewLine);

                foreach (Node N in TreeGrid.NodesSelection)
                {
                    MemberDataClass M = N.Tag as MemberDataClass;

                    if (M == null)
                        continue;


                    Value = M.Value.String;
                    Value = Value.Replace("\n", "\\n");
                    Value = Value.Replace("\r", "\\r");
                    Value = Value.Replace(",", "_");

                    Copy.AppendFormat("{0},{1},{2},{3},{4}" + Environment.NewLine, M.Name, M.ClassId, M.Instance,M.MemberId, Value);
                }

                Clipboard.Clear();
                Clipboard.SetText(Copy.ToString());
            }

            if (e.ClickedItem.Text == "Add To Live Watch")
            {
                foreach (Node N in TreeGrid.NodesSelection)
                {
                    MemberDataClass M = N.Tag as MemberDataClass;

                    if (M != null)
                        LiveWatch.AddMember(M, this);
                }
            }

            else if (e.ClickedItem.Text == "Refresh RW Parameters")
            {
                // Finds the instance to re-read from either a member node, through its parent
                // instance, or an instance node. The middle node of the "Parameter: All Instances"
                // layout has no Tag, so nothing is read for it. An instance with more than 30
                // members is read in random reads of up to 30, e.g. 45 members as 30 and 15; a
                // smaller one in a single class read.
                ClassDataClass CD = null;

                if (TreeGrid.NodesSelection.Count < 1)
                    return;

                Node SelectedNode = TreeGrid.NodesSelection[0];

                if (SelectedNode == null)
                    return;

                if (SelectedNode.Tag is MemberDataClass)
                {
                    MemberDataClass MD = SelectedNode.Tag as MemberDataClass;

                    if (MD == null)
                        return;

                    CD = MD.ParentClassInstance;
                }

                else if (SelectedNode.Tag is ClassDataClass)
                {
                    CD = SelectedNode.Tag as ClassDataClass;
                }

                if (CD == null)
                    return;

                if (CD.MemberData.Count > 30)
                    ReadClassInRandomChunks(CD);
                else
                    ReadClass(CD.ClassId, CD.CoeIndex, CD.Instance);
            }

            else if (e.ClickedItem.Text == "Write Highlighted to All Selected")
            {
                // The focused node's value is copied into every selected member, including the
                // focused one when it is selected, and each is written at once; the write replies
                // then mark and read back each node.
                Node FocusedNode = TreeGrid.FocusedNode;
                MemberDataClass MemberFrom = FocusedNode.Tag as MemberDataClass;

                foreach (Node N in TreeGrid.NodesSelection)
                {
                    MemberDataClass MemberTo = N.Tag as MemberDataClass;                   
                    if (MemberTo == null) continue;

                    MemberFrom.Value.CopyTo(MemberTo.Value);
                    WriteSingle(MemberTo, new Callback(EditWriteResponse));
                }

                lock (ActionsForTick)
                {
                    ActionsForTick.Enqueue("RefreshGrid");
                }

            }

            else if (e.ClickedItem.Text == "Copy Highlighted to All Selected")
            {
                // The same copy as above but only in the model: nodes are marked with EDIT_IMAGE
                // and nothing is sent until "Write Any Pending".
                Node FocusedNode = TreeGrid.FocusedNode;
                MemberDataClass MemberFrom = FocusedNode.Tag as MemberDataClass;

                foreach (Node N in TreeGrid.NodesSelection)
                {
                    MemberDataClass MemberTo = N.Tag as MemberDataClass;
                    if (MemberTo == null) continue;

                    MemberFrom.Value.CopyTo(MemberTo.Value);
                    N.ImageId = EDIT_IMAGE;
                }

                lock (ActionsForTick)
                {
                    ActionsForTick.Enqueue("RefreshGrid");
                }
            }

            else if (e.ClickedItem.Text == "Null PV")
            {
                // Opens the form for this device; the queued refresh redraws values on the next
                // Tick.
                NullForm = new Talvevan.Gui_Controllers.NullPvForm(this);
                NullForm.Show();

                lock (ActionsForTick)
                {
                    ActionsForTick.Enqueue("RefreshGrid");
                }
            }

            else if (e.ClickedItem.Text == "Write Any Pending")
            {
                // Walks exactly three node levels; in both layouts the third level holds the
                // member nodes, and only those marked EDIT_IMAGE are written.
                foreach (Node N in TreeGrid.Nodes)
                {
                    foreach (Node D in N.Nodes)
                    {
                        foreach (Node M in D.Nodes)
                        {

                            if (M.ImageId == EDIT_IMAGE)
                            {
                                MemberDataClass MemberTo = M.Tag as MemberDataClass;
                                WriteSingle(MemberTo, new Callback(EditWriteResponse));
                            }
                        }
                    }
                }

                lock (ActionsForTick)
                {
                    ActionsForTick.Enqueue("RefreshGrid");
                }
            }


            else if (e.ClickedItem.Text == "Default this object to factory settings")
            {
                // Writes value 1, as USINT, to member 255 of the focused instance through a member
                // object made only for this request, then queues a re-read of that instance after
                // ten countdown steps. Only an instance node is accepted.
                Node SelectedNode = TreeGrid.FocusedNode;

                ClassDataClass ClassInstance = SelectedNode.Tag as ClassDataClass;

                if (ClassInstance == null)
                    return;

                MemberDataClass MemberTo = new MemberDataClass();

                MemberTo.ClassId = ClassInstance.ClassId;
                MemberTo.Instance = ClassInstance.Instance;
                MemberTo.MemberId = 255;
                MemberTo.DataType = "USINT";
                MemberTo.Value.DataType = "USINT";
                MemberTo.Value.Byte = 1;
                MemberTo.Device = this;

                WriteSingle(MemberTo, new Callback(ClassDefaultResponse));

                lock (DelayedActionQueue)
                {
                    DelayedActionClass D = new DelayedActionClass { Action = "RefreshClass", Count = 10, ClassInstance = ClassInstance};
                    DelayedActionQueue.Enqueue(D);
                }
            }
            else if (e.ClickedItem.Text == "Add to PG Manage")
            {
                // Each selected member is appended as one line to Features.eff.
                foreach (Node N in TreeGrid.NodesSelection)
                {
                    MemberDataClass M = N.Tag as MemberDataClass;

                    if (M != null)
                    {
                        PgAddOnInsertion(M);
                    }
                }

            }
        }

        /// <summary>
        /// Appends one "PgAdd" line for the member to Features.eff in the current working folder,
        /// then rewrites the file without empty lines. A missing file means nothing happens; a file
        /// held by another process fails the trial open and shows a message; a read-only file loses
        /// that attribute first. E.g. class 4, member 7, instance 2 named "Set Point" gives "PgAdd
        /// C=4;M=7;I=2;Log;F3;   //Set Point". The blank line written before it is removed again by
        /// the rewrite.
        /// </summary>
        private void PgAddOnInsertion(MemberDataClass MemberData)
        {
            bool VerifyHeader = true;
            string Line, ClassS, MemberS, IndexS;
            string FullLine = "";
            List<string> Strings = new List<string>();

            if (!File.Exists("Features.eff"))
                return;

            try
            {
                // Opening and closing at once only tests whether another process holds the file.
                using (Stream stream = new FileStream("Features.eff", FileMode.Open))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                DialogResult MsgResult;
                MsgResult = MessageBox.Show("File Features.eff is open by another process. Please close.", "Access Error", MessageBoxButtons.OK);
                return;
            }

            var Atts = File.GetAttributes("Features.eff");

            if ((Atts & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                Atts = RemoveAttribute(Atts, FileAttributes.ReadOnly);
                File.SetAttributes("Features.eff", Atts);
            }


            StreamWriter MyFile = new StreamWriter("Features.eff", true);

            if (VerifyHeader)
                MyFile.WriteLine("");

            ClassS = MemberData.ClassId.ToString();
            MemberS = MemberData.MemberId.ToString();
            IndexS = MemberData.Instance.ToString();

            Line = "PgAdd C=" + ClassS + ";M=" + MemberS + ";I=" + IndexS + ";Log;F3;   //" + MemberData.Name;

            MyFile.WriteLine(Line);
            MyFile.Close();

            // Reads all lines back, skipping empty ones, and writes them over the file, so blank
            // lines anywhere in it are removed.
            StreamReader FileReader = new StreamReader("Features.eff");

            while (!FileReader.EndOfStream)
            {
                FullLine = FileReader.ReadLine();
                if (FullLine != "")
                    Strings.Add(FullLine);
            }

            FileReader.Close();

            MyFile = new StreamWriter("Features.eff");

            foreach (string S in Strings)
            {
                MyFile.WriteLine(S);
            }

            MyFile.Close();

        }

        /// <summary>
        /// Clears the given bits: ReadOnly | Archive with ReadOnly removed leaves Archive.
        /// </summary>
        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }


        private void ClassDefaultResponse(Transaction Trans)
        { 

        }


        /// <summary>
        /// Rebuilds the context menu for the focused node. A node with children gets no items when
        /// it is a top class node and the three instance-level items otherwise. Other nodes get the
        /// online or offline list; the copy-to-selected items need the "Parameter: All Instances"
        /// layout and "Add to PG Manage" needs FeatureSet.IxvaTix. "Null PV" is then added when the
        /// focused node's first cell contains "Process Value". The item texts must match
        /// RightClickOptions_ItemClicked.
        /// </summary>
        private void BuildRightClickPopopMenu(ContextMenuStrip Menu)
        {
            Menu.Items.Clear();

            if (TreeGrid != null)
            {
                if (TreeGrid.FocusedNode != null)
                {
                    Node N = TreeGrid.FocusedNode;

                    if (N.HasChildren)
                    {
                        // Right Click at the Device Root
                        if (N.Parent == null)
                        {
                            return;
                        }

                        Menu.Items.Add("Refresh RW Parameters");
                        Menu.Items.Add("Write Any Pending");
                        Menu.Items.Add("Default this object to factory settings");

                        return;
                    }
                }
            }

            if (DeviceInfo.Mode == "OnLine")
            {
                Menu.Items.Add("Copy");
                Menu.Items.Add(new ToolStripSeparator());

                Menu.Items.Add("Add To Live Watch");
                Menu.Items.Add("Refresh RW Parameters");
                Menu.Items.Add("Write Any Pending");

                if (GroupMethod == "Parameter: All Instances")
                {
                    Menu.Items.Add("Write Highlighted to All Selected");
                    Menu.Items.Add("Copy Highlighted to All Selected");
                 }

                if (FeatureSet.IxvaTix)
                    Menu.Items.Add("Add to PG Manage");
            }

            else
            {
                Menu.Items.Add("Copy");
                Menu.Items.Add(new ToolStripSeparator());

                if (GroupMethod == "Parameter: All Instances")
                    Menu.Items.Add("Copy Highlighted to All Selected");
            }


            if (TreeGrid != null)
            {
                Node N = TreeGrid.FocusedNode;

                if (N != null)
                {
                    string FN = N[0].ToString();

                    if (FN.Contains("Process Value"))
                        Menu.Items.Add("Null PV");
                }
            }

        }

        /// <summary>
        /// Fills columns 1 to 10 in the order BuildTreeGrid adds them: value, enum text for ENUM
        /// members only, access, data type, class, instance, member, CoE index, sub-index and
        /// saveable. Class and member show decimal and hex, e.g. 26 as "26  0x1A". The Status
        /// column is not written here.
        /// </summary>
        private void AddMemberDataToNode(Node MemberNode, MemberDataClass MemberData)
        {
            MemberNode[COL_VALUE] = MemberData.Value.String;

            if (MemberData.DataType == "ENUM")
                MemberNode[COL_ENUM] = MemberData.Value.EnumString;

            MemberNode[3] = MemberData.Access;
            MemberNode[4] = MemberData.DataType;
            MemberNode[COL_CLASS] = MemberData.ClassId.ToString() + "  0x" + MemberData.ClassId.ToString("X2");
            MemberNode[6] = MemberData.Instance;
            MemberNode[7] = MemberData.MemberId.ToString() + "  0x" + MemberData.MemberId.ToString("X2");

            // A member not attached to an instance shows CoE index 0x0000.
            if (MemberData.ParentClassInstance == null)
            {
                MemberNode[8] = "0x0000";
            }
            else
            {
                MemberNode[8] = "0x" + MemberData.ParentClassInstance.CoeIndex.ToString("X4");
            }

            MemberNode[9] = "0x" + MemberData.MemberId.ToString("X2");

            MemberNode[10] = MemberData.Saveable.ToString();
        }


        /// <summary>
        /// Rewrites only the Value and Enumeration cells from the model, then repaints. It walks
        /// the nodes expecting the Tag types of the current GroupMethod, so the grid must have been
        /// built with that grouping; the casts throw otherwise. Hidden members are skipped.
        /// </summary>
        private void RefreshTreeGrid()
        {
            if (TreeGrid == null)
                return;

            foreach (Node CN in TreeGrid.Nodes)
            {
                ClassInfoClass CI = (ClassInfoClass)CN.Tag;

                if (GroupMethod == "Parameter: All Instances")
                {
                    foreach (Node Mn in CN.Nodes)
                    {
                        foreach (Node Nn in Mn.Nodes)
                        {
                            MemberDataClass MD = (MemberDataClass)Nn.Tag;

                            if (MD.DisplayLevel > ParameterDisplayLevel)
                                continue;

                            Nn[COL_VALUE] = MD.Value.String;

                            if (MD.DataType == "ENUM")
                                Nn[COL_ENUM] = MD.Value.EnumString;
                        }
                    }
                }

                else
                {
                    foreach (Node Dn in CN.Nodes)
                    {
                        ClassDataClass CD = (ClassDataClass)Dn.Tag;

                        foreach (Node Mn in Dn.Nodes)
                        {
                            MemberDataClass MD = (MemberDataClass)Mn.Tag;

                            if (MD.DisplayLevel > ParameterDisplayLevel)
                                continue;
                            Mn[COL_VALUE] = MD.Value.String;

                            if (MD.DataType == "ENUM")
                                Mn[COL_ENUM] = MD.Value.EnumString;
                        }

                    }

                }
            }

            TreeGrid.Refresh();
        }
        #region Upload Download
        /// <summary>
        /// Prepares a tab named ModelNumber_SerialNumber and starts a full read into it. A tab with
        /// that text is reused, otherwise one is added. A Read-mode transfer form is shown, the
        /// grid is rebuilt, and "ReadEverything" is queued, so reading starts on the next Tick
        /// rather than here. Any exception is swallowed.
        /// </summary>
        public void UploadDeviceToTab(TabControl TabCntrl)
        {
            try
            {
                string FileString = DeviceInfo.ModelNumber + "_" + DeviceInfo.SerialNumber.ToString();

                foreach (TabPage T in TabCntrl.TabPages)
                {
                    if (T.Text == FileString)
                    {
                        MyTabPage = T;
                    }
                }

                if (MyTabPage == null)
                {
                    TabCntrl.TabPages.Add(FileString);
                    foreach (TabPage T1 in TabCntrl.TabPages)
                    {
                        if (T1.Text == FileString)
                        {
                            MyTabPage = T1;
                        }
                    }
                }


                TransferForm = new Talvevan.Gui_Controllers.TransferStatusForm(WatbusDictionary);
                TransferForm.SetupPerDevice(this);
                TransferForm.Mode = "Read";
                TransferForm.Show();

                TabCntrl.SelectedTab = MyTabPage;
                // An upload again replaces the grid, as RebuildTree does.
                if (TreeGrid != null)
                    TreeGrid.Dispose();
                TreeGrid = BuildTreeGrid(MyTabPage);

                TreeGrid.Tag = this;
                MyTabPage.Tag = TreeGrid;
                MyTabControl = TabCntrl;

                lock (ActionsForTick)
                {
                    ActionsForTick.Enqueue("ReadEverything");
                }

            }
            catch
            {

            }
        }



        /// <summary>
        /// Sends the model found through the tab's grid to this device. That model may belong to
        /// another device, such as one loaded from a file, while the requests use this device's
        /// zone and connection. Only instances with at least one RW, saveable member are listed on
        /// the transfer form, and only such members are written. A batch is sent when it passes 20
        /// items, so 50 members go as 21, 21 and 8; the end marker is queued last and the form
        /// shown after.
        /// </summary>
        public void WriteTabToDevice(TabPage TabPage)
        {
            TreeListView Grid = (TreeListView)TabPage.Tag;
            DeviceClass Device = (DeviceClass)Grid.Tag;

            List<WatbusAttributes> WriteList = new List<WatbusAttributes>();

            TransferForm = new Talvevan.Gui_Controllers.TransferStatusForm(WatbusDictionary);
            TransferForm.SetCaption(DeviceInfo.ModelNumber);
            TransferForm.Mode = "Write";

            foreach (ClassInfoClass C in Device.ClassesInfo)
            {
                foreach (ClassDataClass CD in C.ClassData)
                {

                    bool CheckForWritableEntries = DoesClassHaveWritableEntries(CD);

                    if (CheckForWritableEntries == false)
                        continue;


                    TransferForm.AddSingleClassInstance(CD.ClassId, CD.Instance);


                    foreach (MemberDataClass MemberData in CD.MemberData)
                    {
                        if (MemberData.Access == "RW" && MemberData.Saveable == true)
                        {
                            WatbusAttributes Item = new WatbusAttributes();

                            Item.ClassId = MemberData.ClassId;
                            Item.MemberId = MemberData.MemberId;
                            Item.Instance = MemberData.Instance;
                            Item.Representation = (DataRepresentation)MemberData.Value.WatbusDataType;

                            // Picks the typed value matching the member's wire representation:
                            // enums send EnumValue, signed widths Int32, unsigned widths their own
                            // width, and floats, strings and parameter references their own
                            // fields. Unsupported members are skipped by the continue, which
                            // applies to the member loop.
                            switch (Item.Representation)
                            {
                                case DataRepresentation.Unsupported:
                                    continue;

                                case DataRepresentation.EnumeratedList:
                                case DataRepresentation.WideEnumerationList:
                                    Item.ValueAsLong = MemberData.Value.EnumValue;
                                    break;

                                case DataRepresentation.Signed16Bit:
                                    Item.ValueAsLong = MemberData.Value.Int32;
                                    break;

                                case DataRepresentation.Unsigned16Bit:
                                    Item.ValueAsLong = MemberData.Value.UInt16;
                                    break;

                                case DataRepresentation.FloatingPoint:
                                    Item.ValueAsFloat = MemberData.Value.Float;
                                    break;

                                case DataRepresentation.Unsigned8Bit:
                                    Item.ValueAsLong = MemberData.Value.Byte;
                                    break;

                                case DataRepresentation.NullTerminatedString:
                                    Item.ValueAsString = MemberData.Value.String;
                                    break;

                                case DataRepresentation.Unsigned32Bit:
                                    Item.ValueAsLong = MemberData.Value.UInt32;
                                    break;

                                case DataRepresentation.Signed32Bit:
                                    Item.ValueAsLong = MemberData.Value.Int32;
                                    break;

                                case DataRepresentation.Signed8Bit:
                                    Item.ValueAsLong = MemberData.Value.Int32;
                                    break;

                                case DataRepresentation.ParameterReference:
                                    Cmi CmiValue = new Cmi();

                                    CmiValue.ClassId = MemberData.Value.CMI.Class;
                                    CmiValue.MemberId = MemberData.Value.CMI.Member;
                                    CmiValue.InstanceId = MemberData.Value.CMI.Instance;

                                    Item.ValueAsCmi = CmiValue;
                                    break;
                            }

                           
                            WriteList.Add(Item);

                            if (WriteList.Count > 20)
                            {
                                WriteRandom(WriteList);
                                WriteList = new List<WatbusAttributes>();
                            }
                        }
                    }
                }
            }

            if (WriteList.Count > 0)
                WriteRandom(WriteList);

            EndMarkerTransaction();

            TransferForm.Show();
        }


        /// <summary>
        /// Queues each instance of the tab's model that has an RW, saveable member and enables the
        /// write timer, which hands one instance per tick to WriteMemberDataList. That method
        /// writes every RW member of the instance, saveable or not. The transfer form's list is
        /// cleared first so it shows only this transfer.
        /// </summary>
        public void WriteTabToDeviceQueued(TabPage TabPage)
        {
            TreeListView Grid = (TreeListView)TabPage.Tag;
            DeviceClass Device = (DeviceClass)Grid.Tag;

            TransferForm = new Talvevan.Gui_Controllers.TransferStatusForm(WatbusDictionary);
            TransferForm.SetCaption(DeviceInfo.ModelNumber);
            TransferForm.Mode = "Write";
            TransferForm.ClearList();

            foreach (ClassInfoClass C in Device.ClassesInfo)
            {
                foreach (ClassDataClass CD in C.ClassData)
                {

                    bool CheckForWritableEntries = DoesClassHaveWritableEntries(CD);

                    if (CheckForWritableEntries == false)
                        continue;

                    lock (ClassWriteQueue)
                    {
                        ClassWriteQueue.Enqueue(CD);
                    }

                    TransferForm.AddSingleClassInstance(CD.ClassId, CD.Instance);
                }
            }

            TransferForm.Show();

            WriteQueueTimer.Enabled = true;
        }


        /// <summary>
        /// Takes one instance off the queue and writes it; after the last one the end-of-write
        /// marker is queued so its reply closes the transfer.
        /// </summary>
        private void WorkWriteQueue()
        {
            ClassDataClass CD;

            if (ClassWriteQueue.Count > 0)
            {
                lock (ClassWriteQueue)
                {
                    CD = ClassWriteQueue.Dequeue();
                }
            }
            else
            {
                return;
            }


            WriteMemberDataList(CD.MemberData);

            if(ClassWriteQueue.Count ==0)
                EndOfWriteMarkerTransaction();
        }


        /// <summary>
        /// True at the first member that is both RW and saveable; false for an instance with none
        /// or with no members.
        /// </summary>
        private bool DoesClassHaveWritableEntries(ClassDataClass ClassInstance)
        {

            foreach (MemberDataClass MemberData in ClassInstance.MemberData)
            {
                if (MemberData.Access == "RW" && MemberData.Saveable == true)
                {
                    return true;
                }
            }

            return false;
        }



        #endregion


        #region WriteMemberList

        /// <summary>
        /// Writes every RW member of the list with WriteRandom, sending a batch each time it passes
        /// 20 items, so 45 members go as 21, 21 and 3. Representations are mapped as in
        /// WriteTabToDevice and unsupported ones skipped.
        /// </summary>
        public void WriteMemberDataList(List<MemberDataClass> MemberDataList)
        {
            List<WatbusAttributes> WriteList = new List<WatbusAttributes>();


            foreach (MemberDataClass MemberData in MemberDataList)
            {
                if (MemberData.Access == "RW")
                {
                    WatbusAttributes Item = new WatbusAttributes();

                    Item.ClassId = MemberData.ClassId;
                    Item.MemberId = MemberData.MemberId;
                    Item.Instance = MemberData.Instance;
                    Item.Representation = (DataRepresentation)MemberData.Value.WatbusDataType;

                    switch (Item.Representation)
                    {
                        case DataRepresentation.Unsupported:
                            continue;

                        case DataRepresentation.EnumeratedList:
                        case DataRepresentation.WideEnumerationList:
                            Item.ValueAsLong = MemberData.Value.EnumValue;
                            break;

                        case DataRepresentation.Signed16Bit:
                            Item.ValueAsLong = MemberData.Value.Int32;
                            break;

                        case DataRepresentation.Unsigned16Bit:
                            Item.ValueAsLong = MemberData.Value.UInt16;
                            break;

                        case DataRepresentation.FloatingPoint:
                            Item.ValueAsFloat = MemberData.Value.Float;
                            break;

                        case DataRepresentation.Unsigned8Bit:
                            Item.ValueAsLong = MemberData.Value.Byte;
                            break;

                        case DataRepresentation.NullTerminatedString:
                            Item.ValueAsString = MemberData.Value.String;
                            break;

                        case DataRepresentation.Unsigned32Bit:
                            Item.ValueAsLong = MemberData.Value.UInt32;
                            break;

                        case DataRepresentation.Signed32Bit:
                            Item.ValueAsLong = MemberData.Value.Int32;
                            break;

                        case DataRepresentation.Signed8Bit:
                            Item.ValueAsLong = MemberData.Value.Int32;
                            break;

                        case DataRepresentation.ParameterReference:
                            Cmi CmiValue = new Cmi();

                            CmiValue.ClassId = MemberData.Value.CMI.Class;
                            CmiValue.MemberId = MemberData.Value.CMI.Member;
                            CmiValue.InstanceId = MemberData.Value.CMI.Instance;

                            Item.ValueAsCmi = CmiValue;
                            break;
                    }

                    WriteList.Add(Item);

                    if (WriteList.Count > 20)
                    {
                        WriteRandom(WriteList);
                        WriteList = new List<WatbusAttributes>();
                    }
                }
            }

            if (WriteList.Count > 0)
                WriteRandom(WriteList);
        }


        #endregion

        /// <summary>
        /// Polls the values of read-only members whose nodes are visible, at most once per second.
        /// The time is stamped before the grid check, so a call without a grid still uses up the
        /// second. Members are read in groups of 31, e.g. 70 as 31, 31 and 8, and the refresh flag
        /// lets the next Tick show whatever replies have arrived.
        /// </summary>
        public void UpdateDisplayedReadOnlyParameters()
        {
            TimeSpan Elapsed = DateTime.Now - LastReadOnlyUpdateTime;
            if (Elapsed < TimeSpan.FromSeconds(1))
                return;

            LastReadOnlyUpdateTime = DateTime.Now;

            List<AttributeId> AttributesToRequest = new List<AttributeId>();
            AttributesToRequest.Add(AttributeId.Value);

            if (TreeGrid == null)
                return;


            List<Cmi> Cmis = new List<Cmi>();

            foreach (ClassInfoClass C in ClassesInfo)
            {
                foreach (ClassDataClass CD in C.ClassData)
                {
                    foreach (MemberDataClass MD in CD.MemberData)
                    {
                        if (MD.TreeNode == null)
                            continue;

                        if (MD.TreeNode.IsVisible() == false)
                            continue;

                        if (MD.Access == "R")
                        {
                            Cmi CmiPoint;

                            CmiPoint.ClassId = MD.ClassId;
                            CmiPoint.MemberId = MD.MemberId;
                            CmiPoint.InstanceId = MD.Instance;


                            Cmis.Add(CmiPoint);


                            if (Cmis.Count > 30)
                            {
                                ReadRandom(Cmis, AttributesToRequest, new Callback(ReadRandomValueResponse));
                                Cmis = new List<Cmi>();
                            }
                        }
                    }
                }
            }

            if (Cmis.Count > 0)
                ReadRandom(Cmis, AttributesToRequest, new Callback(ReadRandomValueResponse));

            RefreshGrid = true;
        }


        #region File Parsing

        /// <summary>
        /// Fills the member from one data line and returns it, or returns null. Header and line are
        /// split on commas and fields are found by heading name. Lines with fewer than 12 fields or
        /// containing "Emum2Test" give null. A heading missing from the header makes IndexOf return
        /// -1 and the lookup throw; that, or any bad number, shows a message and gives null. The
        /// EnumList field is read only when its heading exists and the line reaches it.
        /// </summary>
        MemberDataClass ParseFileLine(MemberDataClass Member, string Line, string Header)
        {
            try
            {
                List<string> HeaderTokens = Header.Split(',').ToList();
                List<string> LineTokens = Line.Split(',').ToList();

                if (LineTokens.Count < COL_NOTES)
                    return null;

                if (Line.Contains("Emum2Test"))
                    return null;

                string Name = LineTokens[HeaderTokens.IndexOf("Name")];
                string Value = LineTokens[HeaderTokens.IndexOf("Value")];
                string Access = LineTokens[HeaderTokens.IndexOf("Access")];
                string DataType = LineTokens[HeaderTokens.IndexOf("DataType")];
                string ClassS = LineTokens[HeaderTokens.IndexOf("Class")];
                string InstanceS = LineTokens[HeaderTokens.IndexOf("Instance")];
                string MemberS = LineTokens[HeaderTokens.IndexOf("Member")];
                string CoeIndex = LineTokens[HeaderTokens.IndexOf("CoeIndex")];
                string CoeSubIndex = LineTokens[HeaderTokens.IndexOf("CoeSubIndex")];
                string EnumList = "";

                int Index = HeaderTokens.IndexOf("EnumList");
                if (Index > 0 && LineTokens.Count > Index)
                    EnumList = LineTokens[Index];


                // Class and member accept hex with a 0x prefix or decimal: "0x1A" and "26" both
                // give 26; a value above 255 throws and the line is dropped. The instance is read
                // as decimal only.
                if (ClassS.ToUpper().Contains("0X"))
                    Member.ClassId = Convert.ToByte(ClassS, 16);
                else
                    Member.ClassId = Convert.ToByte(ClassS);

                if (MemberS.ToUpper().Contains("0X"))
                    Member.MemberId = Convert.ToByte(MemberS, 16);
                else
                    Member.MemberId = Convert.ToByte(MemberS);

                
                Member.Name = Name;
                Member.Access = Access;
                Member.DataType = DataType;

                // The saveable flag comes from the dictionary, not from the file's Saveable
                // column.
                Member.Saveable = WatbusDictionary.GetMemberSaveable(Member.ClassId, Member.MemberId);

                Member.Instance = Convert.ToByte(InstanceS);
                Member.ClassName = WatbusDictionary.GetClassName(Member.ClassId);

                // The value text is parsed with the class and member ids so the value can take its
                // type from them; the enum list from the file is attached after.
                Member.Value.LoadViaTextValue(Member.ClassId, Member.MemberId, Value);
                
                Member.Value.LoadEnumListFromString(EnumList);

                return Member;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception: " + ex.ToString());
                return null;
            }
        }

        private void TreeGrid_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Double-click and Return both open the edit form for the first selected node.
        /// </summary>
        private void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView TLV = (TreeListView)sender;
            OpenEditForm(TLV);
        }

        private void TreeGrid_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Return)
            {
                TreeListView TLV = (TreeListView)sender;
                OpenEditForm(TLV);
            }

        }

        /// <summary>
        /// Opens the edit form for the first selected node when it is a member with access "RW";
        /// other nodes are ignored. Name, value, type and ids are copied into the form, and for
        /// ENUM members the combo box is filled from the member's enum list with the current text
        /// selected. EditResponse receives the result.
        /// </summary>
        public void OpenEditForm(TreeListView TreeGrid)
        {
            if (TreeGrid.NodesSelection.Count < 1)
                return;

            if (TreeGrid.NodesSelection[0].Tag is MemberDataClass)
            {
                MemberDataClass SelectedMember = (MemberDataClass)TreeGrid.NodesSelection[0].Tag;

                if (SelectedMember.Access == "RW")
                {
                    EditForm = new Talvevan.Gui_Controllers.EditParameterForm();
                    EditForm.StartPosition = FormStartPosition.CenterScreen;

                    EditForm.MemberNode = TreeGrid.NodesSelection[0];
                    EditForm.textBoxParameterName.Text = SelectedMember.Name;
                    EditForm.textBoxValue.Text = SelectedMember.Value.String;

                    EditForm.textBoxDataType.Text = SelectedMember.DataType;
                    EditForm.textBoxClassId.Text = SelectedMember.ClassId.ToString();
                    EditForm.textBoxMemberId.Text = SelectedMember.MemberId.ToString();
                    EditForm.textBoxInstance.Text = SelectedMember.Instance.ToString();

                    if (SelectedMember.DataType == "ENUM")
                    {
                        EditForm.comboBoxEnum.Visible = true;
                        EditForm.labelEnum.Visible = true;
                        SelectedMember.Value.FillComboBoxWithEnums(EditForm.comboBoxEnum);
                        EditForm.comboBoxEnum.Text = SelectedMember.Value.EnumString;
                    }
                    else
                    {
                        EditForm.comboBoxEnum.Visible = false;
                        EditForm.labelEnum.Visible = false;
                    }

                    // Hander to receive Write To All class instances
                    EditForm.ValueChangeCallback = EditResponse;
                    EditForm.Mode = DeviceInfo.Mode;

                    EditForm.Show();

                }
            }

        }

        /// <summary>
        /// Applies a value entered in the edit form. The edited node shows the new text at once and
        /// gets EDIT_IMAGE. With InstancesTargeted "All", the member with the same id in every
        /// instance of the class takes the value; otherwise only this member does. Each changed
        /// member is written when Target is "WriteToDevice"; otherwise nothing is sent yet. E.g.
        /// with enum list {3: "Off", 5: "On"}, the text "On" becomes "5" before loading.
        /// </summary>
        private void EditResponse(string NewValueString, Node MemberNode, string Target, string InstancesTargeted)
        {
            MemberDataClass Member = (MemberDataClass)MemberNode.Tag;

            // The form hands back an enum's text from its list; the value loaded is its number.
            if (Member.DataType == "ENUM" && Member.Value.EnumList.ContainsValue(NewValueString))
                NewValueString = Member.Value.EnumList.First(E => E.Value == NewValueString).Key.ToString();

            MemberNode[COL_VALUE] = NewValueString;
            MemberNode.ImageId = EDIT_IMAGE;

            if (InstancesTargeted == "All")
            {
                ClassDataClass Instance = Member.ParentClassInstance;
                ClassInfoClass ClassData = Instance.ParentClass;

                foreach (ClassDataClass CD in ClassData.ClassData)
                {
                    MemberDataClass MD = CD.MemberData.Find(delegate(MemberDataClass M) { return M.MemberId == Member.MemberId; });
                    MD.Value.LoadViaTextValue(MD.ClassId, MD.MemberId, NewValueString);

                    if (MD.DataType == "ENUM")
                        MD.TreeNode[COL_ENUM] = MD.Value.EnumString;

                    if (Target == "WriteToDevice")
                    {
                        WriteSingle(MD, new Callback(EditWriteResponse));
                    }
                }
            }

            else
            {
                Member.Value.LoadViaTextValue(Member.ClassId, Member.MemberId, NewValueString);

                if (Member.DataType == "ENUM")
                    MemberNode[COL_ENUM] = Member.Value.EnumString;

                if (Target == "WriteToDevice")
                {
                    WriteSingle(Member, new Callback(EditWriteResponse));
                }
            }

            RefreshGrid = true;
        }

        /// <summary>
        /// Callback for writes made from the grid, run whatever the State: the node gets
        /// WRITTEN_IMAGE and status "Written", a redraw is queued and the member is read back;
        /// EditReadbackResponse then clears the icon and sets the status text.
        /// </summary>
        private void EditWriteResponse(Transaction Trans)
        {
            if (Trans.MemberDataObject != null)
            {
                Trans.MemberDataObject.TreeNode.ImageId = WRITTEN_IMAGE;
                Trans.MemberDataObject.StatusString = "Written";

                lock (ActionsForTick)
                {
                    ActionsForTick.Enqueue("RefreshGrid");
                }

                ReadSingle(Trans.MemberDataObject, new Callback(EditReadbackResponse));
            }
        }


        private void EditReadbackResponse(Transaction Trans)
        {
            if (Trans.MemberDataObject != null)
            {
                Trans.MemberDataObject.TreeNode.ImageId = NO_IMAGE;
                Trans.MemberDataObject.StatusString = "Comfirmed";
                

                lock (ActionsForTick)
                {
                    ActionsForTick.Enqueue("RefreshGrid");
                }
            }
        }


        #endregion




        /// <summary>
        /// Queues a full read of the model for the next Tick.
        /// </summary>
        public void UploadToGrid(DataGridView Grid)
        {
            ActionsForTick.Enqueue("ReadEverything");
        }


        private void AutoCorrectTab(TreeListView Grid)
        {
            byte ActualClassId, ActualMemberId;
        }

        /// <summary>
        /// True when the dictionary's type string equals the given one exactly, letter case
        /// included.
        /// </summary>
        private bool ValidateDatatypeWithDictionary(byte Class, byte Member, string DataTypeInQuestion)
        {
            string DataType = WatbusDictionary.GetMemberDataType(Class, Member);

            if (DataType != DataTypeInQuestion)
            {
                string Name = WatbusDictionary.GetClassName(Class) + ":" + WatbusDictionary.GetMemberName(Class, Member);

                
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when the dictionary's access string equals the given one exactly.
        /// </summary>
        private bool ValidateAccessWithDictionary(byte Class, byte Member, string AccessInQuestion)
        {
            string Access = WatbusDictionary.GetMemberAccess(Class, Member);

            if (Access != AccessInQuestion)
            {
                string Name = WatbusDictionary.GetClassName(Class) + ":" + WatbusDictionary.GetMemberName(Class, Member);

                return false;
            }

            return true;
        }
        #region Requests / Responses

   
        /// <summary>
        /// Queues a read of one member. Nothing is sent, and CallBack never runs, for a null
        /// member, an offline device or no transaction manager. The request carries the zone, the
        /// EtherCAT address when an EtherCAT device is set, and the CoE index of the member's
        /// instance or 0. CaptureResponseShim is the system callback so the value lands in the
        /// model, and CallBack is the read callback.
        /// </summary>
        public void ReadSingle(MemberDataClass Member, Callback CallBack, int PriorityWrite = 0)
        {
            if (Member == null)
                return;

            if (DeviceInfo.Mode == "OffLine")
            {
                return;
            }

            if (TransManagerRef == null)
                return;

            Transaction Trans = new Transaction();

            Trans.Command = "ReadSingle";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = Member.ClassId;
            Trans.Member = Member.MemberId;
            Trans.Instance = Member.Instance;
            Trans.Device = this;
            Trans.MemberDataObject = Member;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.CoeIndex = Member.ParentClassInstance?.CoeIndex ?? 0;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = CallBack;
            Trans.PriorityWrite = PriorityWrite;
            Trans.SystemCallback = CaptureResponseShim;

            TransManagerRef.QueueRequest(Trans);
        }


        /// <summary>
        /// Turns each returned point into a ComplexValue bound to the dictionary and stores it with
        /// AddReceivedDataToDevice; a transaction without a points list is ignored.
        /// </summary>
        private void CaptureResponseShim(Transaction Trans)
        {
            if (Trans.PointsList == null)
                return;

            foreach (CmiPoint P in Trans.PointsList)
            {
                ComplexValue CV = new ComplexValue();

                CV.WatbusDictionaryRef = WatbusDictionary;
                CV.LoadViaCmiPoint(P);

                AddReceivedDataToDevice(P.Class, P.Member, P.Instance, CV);
            }
        }

        /// <summary>
        /// Queues a write of one member. Every typed view of the value is copied so the transaction
        /// manager can pick the one its DataType needs. Unlike ReadSingle there is no offline
        /// check: with a transaction manager present the write is queued whatever the mode.
        /// </summary>
        public void WriteSingle(MemberDataClass Member, Callback CallBack)
        {
            Transaction Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = Member.ClassId;
            Trans.Member = Member.MemberId;
            Trans.Instance = Member.Instance;
            Trans.Device = this;
           

            Trans.FloatValue = Member.Value.Float;
            Trans.ByteValue = Member.Value.Byte;
            Trans.LongValue = Member.Value.Int32;
            Trans.ULongValue = Member.Value.UInt32;
            Trans.UWordValue = Member.Value.UInt16;
            // A value never read has no type yet: the member's type from the dictionary is used.
            Trans.DataType = Member.Value.DataType ?? Member.DataType;
            Trans.StringValue = Member.Value.String;

            Trans.CmiValue.ClassId = Member.Value.CMI.Class;
            Trans.CmiValue.MemberId = Member.Value.CMI.Member;
            Trans.CmiValue.InstanceId = Member.Value.CMI.Instance;
            Trans.MemberDataObject = Member;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.CoeIndex = Member.ParentClassInstance?.CoeIndex ?? 0;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = CallBack;

            if (TransManagerRef != null)
                TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// The overloads all end in the four-argument ReadClass; the ClassDataClass forms take the
        /// CoE index from the instance.
        /// </summary>
        public void ReadClass(ClassDataClass ClassEntry)
        {
            ReadClass(ClassEntry.ClassId, ClassEntry.CoeIndex, ClassEntry.Instance );
        }

        public void ReadClass(ClassDataClass ClassEntry, Callback UserCallback)
        {
            ReadClass(ClassEntry.ClassId, ClassEntry.CoeIndex, ClassEntry.Instance, UserCallback);
        }

        public void ReadClass(byte ClassId, ushort CoeIndex, byte Instance)
        {
            ReadClass(ClassId, CoeIndex, Instance, null);
        }


        /// <summary>
        /// Queues one request for all members of an instance at priority 1, with ClassReadResponse
        /// to store values and advance transfer progress and UserCallback for the caller. Each call
        /// adds to TotalClassRequests.
        /// </summary>
        public void ReadClass(byte ClassId, ushort CoeIndex, byte Instance, Callback UserCallback)
        {
            Transaction Trans = new Transaction();

            Trans.Command = "ReadClass";
            Trans.Instance = Instance;
            Trans.Class = ClassId;
            Trans.ReadCallback = ClassReadResponse;
            Trans.SystemCallback = CaptureResponseShim;
            Trans.UserCallback = UserCallback;


            Trans.Device = this;

            bool Slave = true;

            Trans.Address = DeviceInfo.Zone;
            Trans.CoeIndex = CoeIndex;
            Trans.EcatDevice = EtherCATDevice;


            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            Trans.PriorityWrite = 1;

            TotalClassRequests++;

            if (TransManagerRef != null)
                TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Counts the reply, stores each returned point and, while the transfer form is visible,
        /// advances its progress for that class and instance. A reply without points is not
        /// counted.
        /// </summary>
        private void ClassReadResponse(Transaction Trans)
        {
            if (Trans.PointsList == null)
                return;

            TotalClassResponses++;

            foreach (CmiPoint P in Trans.PointsList)
            {
                ComplexValue CV = new ComplexValue();

                CV.WatbusDictionaryRef = WatbusDictionary;
                CV.LoadViaCmiPoint(P);

                AddReceivedDataToDevice(P.Class, P.Member, P.Instance, CV);

                if(TransferForm != null)
                    if(TransferForm.Visible)
                        TransferForm.UpdateProgress(P.Class, P.Instance);
            }
        }


        /// <summary>
        /// Reads an instance's values with random reads of up to 30 members each, e.g. 75 members
        /// as 30, 30 and 15. New request and attribute lists are made for each batch because the
        /// transaction holds references to the lists it was given.
        /// </summary>
        private void ReadClassInRandomChunks(ClassDataClass ClassInstance)
        {
            ReadClassInRandomChunks(ClassInstance, null);
        }

        private void ReadClassInRandomChunks(ClassDataClass ClassInstance, Callback UserHandler)
        {
            List<AttributeId> AttributesToRequest = new List<AttributeId>();
            AttributesToRequest.Add(AttributeId.Value);

            List<Cmi> Cmis = new List<Cmi>();

            int Count = 0;

            foreach (MemberDataClass M in ClassInstance.MemberData)
            {
                Cmi CmiPoint;

                CmiPoint.ClassId = M.ClassId;
                CmiPoint.MemberId = M.MemberId;
                CmiPoint.InstanceId = M.Instance;


                Cmis.Add(CmiPoint);

                Count++;

                if (Count >= 30)
                {
                    ReadRandom(Cmis, AttributesToRequest, new Callback(ReadRandomValueResponse), UserHandler);
                    Count = 0;
                    AttributesToRequest = new List<AttributeId>();
                    AttributesToRequest.Add(AttributeId.Value);
                    Cmis = new List<Cmi>();
                }
            }

            if (Cmis.Count > 0)
                ReadRandom(Cmis, AttributesToRequest, new Callback(ReadRandomValueResponse), UserHandler);

        }

        /// <summary>
        /// The same batching, but asks for the chosen attribute of each member instead of its
        /// value.
        /// </summary>
        private void ReadClassInRandomChunks(ClassDataClass ClassInstance, Callback UserHandler, AttributeId RequestedAttribute)
        {
            List<AttributeId> AttributesToRequest = new List<AttributeId>();
            AttributesToRequest.Add(RequestedAttribute);

            List<Cmi> Cmis = new List<Cmi>();

            int Count = 0;

            foreach (MemberDataClass M in ClassInstance.MemberData)
            {
                Cmi CmiPoint;

                CmiPoint.ClassId = M.ClassId;
                CmiPoint.MemberId = M.MemberId;
                CmiPoint.InstanceId = M.Instance;


                Cmis.Add(CmiPoint);

                Count++;

                if (Count >= 30)
                {
                    ReadRandom(Cmis, AttributesToRequest, new Callback(ReadRandomValueResponse), UserHandler);
                    Count = 0;
                    AttributesToRequest = new List<AttributeId>();
                    AttributesToRequest.Add(RequestedAttribute);
                    Cmis = new List<Cmi>();
                }
            }

            if (Cmis.Count > 0)
                ReadRandom(Cmis, AttributesToRequest, new Callback(ReadRandomValueResponse), UserHandler);

        }


        /// <summary>
        /// Reads the values of the given members with random reads of 31 members each, e.g. 40 as
        /// 31 and 9. Cmi is a struct, so each Add stores a copy and later field changes do not
        /// alter entries already added.
        /// </summary>
        public void ReadListOfMembers( List<MemberDataClass> List)
        {
            Cmi CmiPoint;

            List<AttributeId> AttributesToRequest = new List<AttributeId>();
            AttributesToRequest.Add(AttributeId.Value);

            List<Cmi> Cmis = new List<Cmi>();


            foreach (MemberDataClass M in List)
            {
                CmiPoint.ClassId = M.ClassId;
                CmiPoint.MemberId = M.MemberId;
                CmiPoint.InstanceId = M.Instance;

                Cmis.Add(CmiPoint);

                if (Cmis.Count > 30)
                {
                    ReadRandom(Cmis, AttributesToRequest, new Callback(ReadRandomValueResponse));
                    Cmis = new List<Cmi>();
                }
            }

            if (Cmis.Count > 0)
                ReadRandom(Cmis, AttributesToRequest, new Callback(ReadRandomValueResponse));  
        }



        /// <summary>
        /// Queues a random read of the listed points and attributes with CoE index 0.
        /// ResponseHandler handles the reply, UserResponseHandler is passed on for the caller, and
        /// CaptureResponseShim stores returned values. Counted in TotalClassRequests.
        /// </summary>
        public void ReadRandom(List<Cmi> RequestList, List<AttributeId> AttributeList, Callback ResponseHandler, Callback UserResponseHandler)
        {
            Transaction Trans = new Transaction();

            Trans.Command = "ReadRandom";
            Trans.ReadRandomRequestList = RequestList;
            Trans.ReadRandomAttributesList = AttributeList;
            Trans.ReadCallback = ResponseHandler;
            Trans.UserCallback = UserResponseHandler;
            Trans.SystemCallback = CaptureResponseShim;

            Trans.CoeIndex = 0;
            Trans.Device = this;
            Trans.Address = DeviceInfo.Zone;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            TotalClassRequests++;

            if (TransManagerRef != null)
                TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Same as above, with UserTagData stored in the transaction's Tag for the handlers to read
        /// back.
        /// </summary>
        public void ReadRandom(List<Cmi> RequestList, List<AttributeId> AttributeList, Callback ResponseHandler, Callback UserResponseHandler, object UserTagData)
        {
            Transaction Trans = new Transaction();

            Trans.Command = "ReadRandom";
            Trans.ReadRandomRequestList = RequestList;
            Trans.ReadRandomAttributesList = AttributeList;
            Trans.ReadCallback = ResponseHandler;
            Trans.UserCallback = UserResponseHandler;
            Trans.SystemCallback = CaptureResponseShim;

            Trans.CoeIndex = 0;
            Trans.Device = this;
            Trans.Address = DeviceInfo.Zone;
            Trans.Tag = UserTagData;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            TotalClassRequests++;

            if (TransManagerRef != null)
                TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Random read with no user callback.
        /// </summary>
        public void ReadRandom(List<Cmi> RequestList, List<AttributeId> AttributeList, Callback ResponseHandler)
        {
            ReadRandom(RequestList, AttributeList, ResponseHandler, null);
        }



        /// <summary>
        /// Handles random-read replies like class reads, so they count toward TotalClassResponses
        /// and advance the transfer form.
        /// </summary>
        public void ReadRandomValueResponse(Transaction Trans)
        {
            ClassReadResponse(Trans);
        }


        /// <summary>
        /// Queues one write of all items in the list at normal priority with WriteRandomResponse as
        /// callback; counted in TotalWriteRandomRequests.
        /// </summary>
        public void WriteRandom(List<WatbusAttributes> WriteList)
        {
            Transaction Trans = new Transaction();

            Trans.Command = "WriteRandom";
            Trans.WriteRandomItemsList = WriteList;
            Trans.ReadCallback = new Callback(WriteRandomResponse);

            Trans.CoeIndex = 0;
            Trans.Device = this;
            Trans.Address = DeviceInfo.Zone;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            TotalWriteRandomRequests++;

            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// On "Success" each written item advances the transfer form for its class and instance;
        /// any other State adds to WriteRandomFails.
        /// </summary>
        private void WriteRandomResponse(Transaction Trans)
        {
            if (Trans.State == "Success")
            {
                if (TransferForm != null)
                {
                    foreach (WatbusAttributes WAtts in Trans.WriteRandomItemsList)
                    {
                        TransferForm.UpdateProgress((byte)WAtts.ClassId, (byte)WAtts.Instance);
                    }
                }
            }
            else
            {
                WriteRandomFails++;
            }
        }


      

        /// <summary>
        /// Marks the end of a bulk read or write: a read of class 1, member 1, instance 1 queued
        /// after the batch, whose reply runs EndMarkerResponse.
        /// </summary>
        private void EndMarkerTransaction()
        {
            MemberDataClass M = FindParamViaCMI(1,1,1);
            // Class reads take the priority queue: the end marker follows them there.
            ReadSingle(M, new Callback(EndMarkerResponse), 1);
        }

        /// <summary>
        /// Closes a bulk transfer. When SecondAction is "WriteToFile=&lt;path&gt;", the model is
        /// saved to the part after the first '=' up to any second one. More than five suspect rows
        /// set WriteToFileFailed and LastFile only when LastFile was empty; otherwise both are
        /// cleared. E.g. two saves in a row each with 8 suspect rows: the first sets the flag and
        /// path, the second clears them. The grid is then flagged for refresh and the transfer form
        /// told it is done.
        /// </summary>
        private void EndMarkerResponse(Transaction Trans)
        {
            if (SecondAction.Contains("WriteToFile"))
            {
                string[] A = SecondAction.Split('=');
                string FileName = A[1];

                if(WriteToFile(FileName) > 5  && LastFile == "")
                {
                    WriteToFileFailed = true;
                    LastFile = FileName;
                }
                else
                {
                    WriteToFileFailed = false;
                    LastFile = "";
                }

                SecondAction = "";
            }

            RefreshGrid = true;

            TransferForm.Done(30);
        }

        /// <summary>
        /// End marker for the queued write path: a read of class 1, member 1, instance 1 whose
        /// reply runs EndOfWriteMarkerResponse.
        /// </summary>
        private void EndOfWriteMarkerTransaction()
        {
            MemberDataClass M = FindParamViaCMI(1, 1, 1);
            ReadSingle(M, new Callback(EndOfWriteMarkerResponse));
        }

        /// <summary>
        /// The same file step as EndMarkerResponse but without the LastFile condition, so more than
        /// five suspect rows always set the flag. Afterwards, when the port settings ask for
        /// autosave, a non-volatile save is sent.
        /// </summary>
        private void EndOfWriteMarkerResponse(Transaction Trans)
        {

            if (SecondAction.Contains("WriteToFile"))
            {
                string[] A = SecondAction.Split('=');
                string FileName = A[1];

                if (WriteToFile(FileName) > 5)
                {
                    WriteToFileFailed = true;
                    LastFile = FileName;
                }
                else
                {
                    WriteToFileFailed = false;
                    LastFile = "";
                }
                
                SecondAction = "";
            }

            RefreshGrid = true;
            TransferForm.Done(30);

            if (Settings != null)
                if (Settings.ParameterAutosave)
                    SendSaveNonVolatile();

        }
        #endregion

        #region Discovery Queues


        /// <summary>
        /// Re-reads every instance in the model, those with over 30 members by chunked random reads
        /// and the rest by one class read each, then queues the end marker. The response counter is
        /// reset first so it counts only this pass.
        /// </summary>
        public void ReadEverything()
        {
            TotalClassResponses = 0;

            foreach (ClassInfoClass C in ClassesInfo)
            {
                foreach (ClassDataClass CD in C.ClassData)
                {
                    if (CD.MemberData.Count > 30)
                        ReadClassInRandomChunks(CD);
                    else
                        ReadClass(CD.ClassId, CD.CoeIndex, CD.Instance);
                }
            
            }
            EndMarkerTransaction();
        }

        /// <summary>
        /// Re-reads one instance already in the model, chunked when it has over 30 members; the
        /// request takes the instance's own CoE index. An unknown instance is not read.
        /// </summary>
        public void ReadClassOptimally(byte ClassId, ushort CoeIndex, byte Instance)
        {
            ClassDataClass CD = FindClassInstance(ClassId,Instance);

            if (CD == null)
                return;

            if (CD.MemberData.Count > 30)
                ReadClassInRandomChunks(CD);
            else
                ReadClass(CD.ClassId, CD.CoeIndex, CD.Instance);
        }

        public void ReadClassOptimally(byte ClassId, ushort CoeIndex, byte Instance, Callback UserHandler)
        {
            ClassDataClass CD = FindClassInstance(ClassId, Instance);

            if (CD == null)
                return;

            if (CD.MemberData.Count > 30)
                ReadClassInRandomChunks(CD, UserHandler);
            else
                ReadClass(CD.ClassId, CD.CoeIndex, CD.Instance, UserHandler);
        }

        /// <summary>
        /// Always reads in chunks, for the given attribute, whatever the member count.
        /// </summary>
        public void ReadClassOptimallyByAttribute(byte ClassId, ushort CoeIndex, byte Instance, Callback UserHandler, AttributeId Attribute)
        {
            ClassDataClass CD = FindClassInstance(ClassId, Instance);

            if (CD == null)
                return;

            ReadClassInRandomChunks(CD, UserHandler, Attribute);  
        }




        /// <summary>
        /// Requests enum lists for every instance of every class.
        /// </summary>
        private void ReadAllEnumLists()
        {
            foreach (ClassInfoClass C in ClassesInfo)
            {
                foreach (ClassDataClass CD in C.ClassData)
                {
                    RequestEnumList(CD);
                }
            }
        }



        /// <summary>
        /// Reads class 1 member 9 instance 1; ModelNumberCallBack stores the first returned string
        /// as the model number of the transaction's device and ignores replies without points.
        /// </summary>
        public void ReadModelNumber()
        {
            MemberDataClass M = FindParamViaCMI(1, 9, 1);
            ReadSingle(M, new Callback(ModelNumberCallBack));
        }


        public void ModelNumberCallBack(Transaction Trans)
        {

            DeviceClass Device = Trans.Device;

            if (Device == null || Trans.PointsList == null || Trans.PointsList.Count == 0) return;
            Device.DeviceInfo.ModelNumber = Trans.PointsList[0].StringValue;
        }


        /// <summary>
        /// Queues three priority writes, in this order, to address 11 rather than the device zone:
        /// 0x248D to class 1 member 15, the model string to member 9, then 0 to member 15. All
        /// three are queued at once with no write callbacks.
        /// </summary>
        public void SetModelNumber(string ModelNumber)
        {
            if (TransManagerRef == null)
                return;

            Transaction Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = 1;
            Trans.Member = 15;
            Trans.Instance = 1;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            Trans.UWordValue = 0x248D;
            Trans.DataType = "UWord";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest(Trans);



            Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = 1;
            Trans.Member = 9;
            Trans.Instance = 1;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            Trans.StringValue = ModelNumber;
            Trans.DataType = "String";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest(Trans);



            Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = 1;
            Trans.Member = 15;
            Trans.Instance = 1;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            Trans.UWordValue = 0x0;
            Trans.DataType = "UWord";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest(Trans);
        }


        /// <summary>
        /// Queues one priority write of 0x1F as a wide enum to class 1 member 13 instance 1 at
        /// address 11.
        /// </summary>
        public void FullDefaults()
        {
            if (TransManagerRef == null)
                return;

            Transaction Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = 1;
            Trans.Member = 13;
            Trans.Instance = 1;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            Trans.UWordValue = 0x1f;
            Trans.DataType = "WideEnum";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Queues a priority write of the string "reset" to class 1 member 50 instance 1 at address
        /// 11.
        /// </summary>
        public void Reboot()
        {
            if (TransManagerRef == null)
                return;

            Transaction Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = 1;
            Trans.Member = 50;
            Trans.Instance = 1;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            Trans.StringValue = "reset";
            Trans.DataType = "String";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest(Trans);
        }






        #endregion

        #region Discover Class, Instance, Member Lists, Etc.

        /// <summary>
        /// Turns the reported class ids into model classes in ascending order. Ids in
        /// FeatureSet.ExcludeClasses are skipped, and on an RMZ device class 69 is skipped when the
        /// firmware's major number is below 4. A class already present is kept; a new one takes
        /// name, CoE base, offset and display level from the dictionary, or "Class N ??" at level
        /// 1. Instances come later from RequestInstanceList.
        /// </summary>
        public void ProcessClassList()
        {
            if (DiscoverClassList == null)
                return;

            DiscoverClassList.Sort();

            foreach (int ClassId in DiscoverClassList)
            {
                if (FeatureSet.ExcludeClasses.Contains((byte)ClassId))
                    continue;

                if (ClassId == 69)
                {
                    if (Type == "RMZ")
                    {
                        // The major number is the text before the first '.', e.g. "3.12" gives 3;
                        // Convert.ToInt16 throws if it is not a number.
                        string V = DeviceInfo.FirmwareVersion.Split('.')[0];
                        Int16 Ver = Convert.ToInt16(V);

                        if (Ver < 4)
                            continue;
                    }
                }

                ClassInfoClass C = ClassesInfo.Find(delegate(ClassInfoClass C_){ return C_.ClassId == ClassId; });

                if (C == null)
                {
                    C = new ClassInfoClass();

                    C.ClassId = (byte)ClassId;

                    ClassDetailsClass D = WatbusDictionary.GetClassDetails(C.ClassId);

                    if (D != null)
                    {
                        C.Name = D.ClassName;
                        C.CoeBaseIndex = D.CoeIndex;
                        C.CoeOffset = D.CoeOffset;
                        C.DisplayLevel = D.DisplayLevel;
                    }
                    else
                    {
                        C.Name = "Class " + C.ClassId.ToString() + " ??";
                        C.DisplayLevel = 1;
                    }


                    ClassesInfo.Add(C);

                    ClassDataClass Instance = new ClassDataClass();

                    Instance.ParentClass = C;
                    Instance.ClassId = (byte)ClassId;
                }
            }

            ClassesKnown = true;


        }

       
        
        /// <summary>
        /// Asks for the instance numbers of one class; ClassInstancesResponse adds them to the
        /// model.
        /// </summary>
        public void RequestInstanceList(byte ClassId)
        {
            if (TransManagerRef == null)
                return;

            Transaction Trans = new Transaction();

            Trans.Command = "GetClassInstances";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = ClassId;
            Trans.Device = this;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            Trans.ReadCallback = new Callback(ClassInstancesResponse);


            TransManagerRef.QueueRequest(Trans);


        }

        /// <summary>
        /// Adds one instance per returned number, in ascending order, to a class that
        /// ProcessClassList must already have added. On RMZ devices the list is first adjusted by
        /// firmware major version: for the listed classes "3" pads to 36 entries, "2" to 40 and "1"
        /// to 48; class 68 below version 4 becomes only instance 1 and class 69 below 4 gets none.
        /// Each call appends to the class without clearing earlier instances.
        /// </summary>
        public void ClassInstancesResponse(Transaction Trans)
        {
            if (Trans.ListOfIntegers == null)
                return;

            Trans.ListOfIntegers.Sort();

            ClassInfoClass Class;

            if (Type == "RMZ")
            {
                string V = DeviceInfo.FirmwareVersion.Split('.')[0];
                Int16 Ver = Convert.ToInt16(V);

                if ((Trans.Class == 192) || (Trans.Class == 193) || (Trans.Class == 194) ||
                    (Trans.Class == 195) || (Trans.Class == 198) || (Trans.Class == 200) || 
                    (Trans.Class == 224) || (Trans.Class == 225) || (Trans.Class == 226))
                {
                    if(V == "3")
                    {
                        // Padding continues from the highest number: instances 1 to 30 with
                        // version "3" gain 31 to 36; an empty list starts at 0.
                        while(Trans.ListOfIntegers.Count < 36)
                        {
                            int Last = Trans.ListOfIntegers.Count == 0 ? -1 : Trans.ListOfIntegers.Last();
                            Trans.ListOfIntegers.Add(Last + 1);
                        }
                    }

                    if(V == "2")
                    {
                        while(Trans.ListOfIntegers.Count < 40)
                        {
                            int Last = Trans.ListOfIntegers.Count == 0 ? -1 : Trans.ListOfIntegers.Last();
                            Trans.ListOfIntegers.Add(Last + 1);
                        }
                    }

                    if(V == "1")
                    {
                        while(Trans.ListOfIntegers.Count < 48)
                        {
                            int Last = Trans.ListOfIntegers.Count == 0 ? -1 : Trans.ListOfIntegers.Last();
                            Trans.ListOfIntegers.Add(Last + 1);
                        }
                    }
                }

                if(Trans.Class == 68)
                {
                    if(Ver < 4)
                    {
                        Trans.ListOfIntegers.Clear();
                        Trans.ListOfIntegers.Add(1);
                    }
                }

                if(Trans.Class == 69)
                {
                    if(Ver < 4)
                    {
                        Trans.ListOfIntegers.Clear();
                    }
                }
            }


            Class = ClassesInfo.Find(delegate(ClassInfoClass C){ return C.ClassId == Trans.Class; });


            foreach (int i in Trans.ListOfIntegers)
            {
                Class.InstanceList.Add((byte)i);

                ClassDataClass Data = new ClassDataClass();

                Data.ParentClass = Class;
                Data.ClassId = Trans.Class;
                Data.Instance = (byte)i;
                Data.NameWithoutInstance = Class.Name;
                Data.Name = Class.Name + " " + Data.Instance.ToString();

                // CoE index = base + (instance - 1) × offset, e.g. base 0x2000, offset 0x10 and
                // instance 3 give 0x2020; a class with no base keeps 0.
                if (Class.CoeBaseIndex == 0)
                    Data.CoeIndex = 0;
                else
                    Data.CoeIndex = (ushort)(Class.CoeBaseIndex + ((i - 1) * Class.CoeOffset));

                Class.ClassData.Add(Data);
                TotalClassInstances++;
            }

            InstancesKnown = true;
        }

        /// <summary>
        /// Asks for the member ids of one class; MemberListResponse adds them.
        /// </summary>
        public void RequestMemberList(byte ClassId)
        {
            if (TransManagerRef == null)
                return;

            Transaction Trans = new Transaction();

            Trans.Command = "GetMemberList";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = ClassId;
            Trans.Device = this;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            Trans.ReadCallback = new Callback(MemberListResponse);


            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Adds every returned member id, sorted, to each instance the class has at that moment, so
        /// instances must be known first. Name, access, type, saveable flag and display level come
        /// from the dictionary; a member it does not know is named "???" and keeps the dictionary
        /// type with access unset. Then enum lists are requested for the first instance only;
        /// EnumListResponse copies each list to all instances.
        /// </summary>
        public void MemberListResponse(Transaction Trans)
        {
            if (Trans.ListOfIntegers == null)
                return;


            ClassInfoClass C = ClassesInfo.Find(delegate(ClassInfoClass C_) { return C_.ClassId == Trans.Class; });

            Trans.ListOfIntegers.Sort();

            foreach (int i in Trans.ListOfIntegers)
            {
                C.MemberList.Add((byte)i);

                foreach (ClassDataClass Instance in C.ClassData)
                {
                    MemberDataClass Member = new MemberDataClass();
                    Member.Device = this;
                    Member.ParentClassInstance = Instance;
                    Member.Value.WatbusDictionaryRef = WatbusDictionary;

                    Member.ClassId = C.ClassId;
                    Member.Instance = Instance.Instance;
                    Member.MemberId = (byte)i;
                    Member.ClassName = WatbusDictionary.GetClassName(Member.ClassId);
                    Member.DataType = WatbusDictionary.GetMemberDataType(Member.ClassId, Member.MemberId);

                    Member.Name = WatbusDictionary.GetMemberName(Member.ClassId, Member.MemberId);
                    Member.NameWithInstance = Member.Name + " " + Instance.Instance.ToString();

                    MemberDetailsClass MDC = WatbusDictionary.GetMemberDetails(Member.ClassId, Member.MemberId);

                    if (MDC != null)
                    {
                        Member.Name = MDC.Name;
                        Member.Access = MDC.Access;
                        Member.DataType = MDC.DataType;
                        Member.Saveable = MDC.Saveable;
                        Member.DisplayLevel = MDC.DisplayLevel;
                    }
                    else
                    {
                        Member.Name = "???";

                        string ClassName = WatbusDictionary.GetClassName(Member.ClassId);
                        string Problem = Member.ClassName + "  C: " + Member.ClassId.ToString() + "  M: " + Member.MemberId.ToString() + "  I: " + Member.MemberId.ToString();
                    }

                    Instance.MemberData.Add(Member);
                }
            }

            if (C.ClassData.Count > 0)
                RequestEnumList(C.ClassData[0]);
        }



        /// <summary>
        /// Reads enum lists for the instance's RW ENUM members, 21 per random read.
        /// </summary>
        public void RequestEnumList(ClassDataClass ClassInstance)
        {
            List<AttributeId> AttributesToRequest = new List<AttributeId>();
            AttributesToRequest.Add(AttributeId.EnumerationList);


            List<Cmi> Cmis = new List<Cmi>();

            foreach (MemberDataClass M in ClassInstance.MemberData)
            {
                if (M.Access == "RW" && M.DataType == "ENUM")
                {
                    Cmi CmiPoint;

                    CmiPoint.ClassId = M.ClassId;
                    CmiPoint.MemberId = M.MemberId;
                    CmiPoint.InstanceId = M.Instance;

                    Cmis.Add(CmiPoint);

                    if (Cmis.Count > 20)
                    {
                        ReadRandom(Cmis, AttributesToRequest, new Callback(EnumListResponse));
                        Cmis = new List<Cmi>();
                    }
                }
            }

            if (Cmis.Count > 0)
            {
                ReadRandom(Cmis, AttributesToRequest, new Callback(EnumListResponse));
                Cmis = new List<Cmi>();
            }
        }

        /// <summary>
        /// Loads each returned list into the matching member of every instance number in the
        /// class's InstanceList, and keeps a copy on the member so later value replies can restore
        /// it.
        /// </summary>
        private void EnumListResponse(Transaction Trans)
        {
            if (Trans.PointsList == null)
                return;

            foreach (CmiPoint P in Trans.PointsList)
            {
                ClassInfoClass CI = ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == P.Class; });

                if (P.Member == 31)
                {

                }

                foreach (byte B in CI.InstanceList)
                {
                    MemberDataClass M = FindParamViaCMI(P.Class, P.Member, B);

                    if (M != null)
                    {
                        M.Value.LoadEnumListFromWatbus(P.EnumList);
                        M.EnumList = M.Value.EnumList;
                    }
                }
            }
        }

        /// <summary>
        /// Starts a data-type check: clears the log, then asks each class's first instance for
        /// every member's representation; mismatches are logged as replies come in.
        /// </summary>
        public void ValidateDataTypes()
        {
            DeviceErrorLog.Clear();
            DeviceErrorLog.Add("DataType Report");

            foreach (ClassInfoClass C in ClassesInfo)
            {
                if (C.ClassData.Count > 0)
                    RequestDataType(C.ClassData[0]);
            }

        }

        public void RequestDataType(ClassDataClass ClassInstance)
        {
            List<AttributeId> AttributesToRequest = new List<AttributeId>();
            AttributesToRequest.Add(AttributeId.Representation);


            List<Cmi> Cmis = new List<Cmi>();

            foreach (MemberDataClass M in ClassInstance.MemberData)
            {
                Cmi CmiPoint;

                CmiPoint.ClassId = M.ClassId;
                CmiPoint.MemberId = M.MemberId;
                CmiPoint.InstanceId = M.Instance;


                Cmis.Add(CmiPoint);

                if (Cmis.Count > 20)
                {
                    ReadRandom(Cmis, AttributesToRequest, new Callback(DataTypeListResponse));
                    Cmis = new List<Cmi>();
                }
            }

            if (Cmis.Count > 0)
            {
                ReadRandom(Cmis, AttributesToRequest, new Callback(DataTypeListResponse));
                Cmis = new List<Cmi>();
            }
        }

        /// <summary>
        /// Compares the device's representation, named by GetDataType, with the member's stored
        /// type and logs a line for each difference; only the first instance is checked. E.g.
        /// device code 15 gives "WIDE_ENUM" and differs from a stored "ENUM".
        /// </summary>
        private void DataTypeListResponse(Transaction Trans)
        {
            if (Trans.PointsList == null)
                return;

            foreach (CmiPoint P in Trans.PointsList)
            {
                ClassInfoClass CI = ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == P.Class; });

                MemberDataClass M = CI.ClassData[0].MemberData.Find(delegate(MemberDataClass MD) { return MD.MemberId == P.Member; });

                string Actual = GetDataType(P.DataType);

                if (Actual != M.DataType)
                {
                    DeviceErrorLog.Add("Mismatch:  " + CI.ClassData[0].Name + " Member: " + M.Name + "    Device: " + Actual.ToString() + "    Expected: " + M.DataType);
                }
            }
        }

        /// <summary>
        /// Codes without a case, such as 10, give "---".
        /// </summary>
        private string GetDataType(byte Type)
        {
            switch (Type)
            {
                case 0://    NONE, 
                    return "NONE";

                case 1://   UBYTE, 
                    return "USINT";

                case 2://   SBYTE, 
                    return "SINT";

                case 3://   UWORD, 
                    return "UINT";

                case 4://    SWORD, 
                    return "INT";

                case 5://   ULONG,
                    return "UDINT";

                case 6://    SLONG, 
                    return "DINT";

                case 8://   FLOAT, 
                    return "REAL";

                case 9://    STRING, 
                    return "STRING";

                case 12://     CMI, 
                    return "CMI";

                case 7://   ENUMERATED, 
                    return "ENUM";

                case 15://  WIDE ENUMERATED, 
                    return "WIDE_ENUM";


                default:
                    return "---";

            }

        }



        /// <summary>
        /// Starts an access check like ValidateDataTypes, asking each class's first instance for
        /// every member's access attribute.
        /// </summary>
        public void ValidateAccess()
        {
            DeviceErrorLog.Clear();
            DeviceErrorLog.Add("Access R/W Report");

            foreach (ClassInfoClass C in ClassesInfo)
            {
                if (C.ClassData.Count > 0)
                    RequestAccess(C.ClassData[0]);
            }

        }

        public void RequestAccess(ClassDataClass ClassInstance)
        {
            List<AttributeId> AttributesToRequest = new List<AttributeId>();
            AttributesToRequest.Add(AttributeId.Access);


            List<Cmi> Cmis = new List<Cmi>();

            foreach (MemberDataClass M in ClassInstance.MemberData)
            {
                Cmi CmiPoint;

                CmiPoint.ClassId = M.ClassId;
                CmiPoint.MemberId = M.MemberId;
                CmiPoint.InstanceId = M.Instance;


                Cmis.Add(CmiPoint);

                if (Cmis.Count > 20)
                {
                    ReadRandom(Cmis, AttributesToRequest, new Callback(AccessResponse));
                    Cmis = new List<Cmi>();
                }
            }

            if (Cmis.Count > 0)
            {
                ReadRandom(Cmis, AttributesToRequest, new Callback(AccessResponse));
                Cmis = new List<Cmi>();
            }
        }

        /// <summary>
        /// Logs each member whose device access, named by AccessToString, differs from the stored
        /// access, with class and member ids.
        /// </summary>
        private void AccessResponse(Transaction Trans)
        {
            if (Trans.PointsList == null)
                return;

            foreach (CmiPoint P in Trans.PointsList)
            {
                ClassInfoClass CI = ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == P.Class; });

                MemberDataClass M = CI.ClassData[0].MemberData.Find(delegate(MemberDataClass MD) { return MD.MemberId == P.Member; });

                string Actual = AccessToString(P.Access);

                if (Actual != M.Access)
                {
                    DeviceErrorLog.Add("Mismatch:  " + CI.ClassData[0].Name + " (" + CI.ClassId.ToString() + ")  Member: " + M.Name + " (" + M.MemberId.ToString() + ")    Device: " + Actual.ToString() + "    Expected: " + M.Access);
                }
            }
        }

        /// <summary>
        /// Codes 0 to 4 map to names; any other code gives "---".
        /// </summary>
        private string AccessToString(byte Access)
        {
            switch (Access)
            {
                case 0:
                    return "NONE";

                case 1:
                    return "RW";

              

                case 2:
                    return "R";

                case 3:
                    return "W";

                case 4:
                    return "FACOTRY";

                   
                default:
                    return "---";
            }

        }

        /// <summary>
        /// Without a transaction manager discovery is marked complete at once; otherwise a read of
        /// class 1, member 1, instance 1 is queued after the discovery requests and its reply marks
        /// it complete. CaptureResponseShim stores the returned value in the model.
        /// </summary>
        public void MarkEndOfDiscovery()
        {
            if (TransManagerRef == null)
            {
                DiscoveryState = "Complete";
                return;
            }

            Transaction Trans = new Transaction();
            Trans.Command = "ReadSingle";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = 1;
            Trans.Member = 1;
            Trans.Instance = 1;
            Trans.Device = this;
            Trans.MemberDataObject = null;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = new Callback(EndDiscoveryResponse);
            Trans.SystemCallback = CaptureResponseShim;

            TransManagerRef.QueueRequest(Trans);
        }

        private void EndDiscoveryResponse(Transaction Trans)
        {
            DiscoveryState = "Complete";
        }


        #endregion

        #region RMZ
        /// <summary>
        /// Queues a priority "ReadClass" request naming class 1 member 52 instance 1 at address 11;
        /// RmzModeResponse keeps the member 52 value from the reply.
        /// </summary>
        public void ReadRmzMode()
        {
            if (TransManagerRef == null)
                return;

            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Address = 11;
            Trans.Class = 1;
            Trans.Member = 52;
            Trans.Instance = 1;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = new Callback(RmzModeResponse);
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Stores the member 52 value when the reply holds one and flags it as new.
        /// </summary>
        public void RmzModeResponse(Transaction Trans)
        {
            foreach (CmiPoint P in Trans.PointsList)
            {
                if (P.Member == 52)
                {
                    RmzMode = P.UInt16Value;
                    NewRmzMode = true;
                }
            }
        }

        /// <summary>
        /// Writes the new mode as a wide enum to class 1 member 52. The address is first set to 16
        /// and later to DeviceInfo.Zone; the later value is the one sent.
        /// </summary>
        public void SetRmzMode(ushort NewMode)
        {
            if (TransManagerRef == null)
                return;

            Transaction Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 16;
            Trans.Class = 1;
            Trans.Member = 52;
            Trans.Instance = 1;

            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            Trans.Address = DeviceInfo.Zone;
            Trans.UWordValue = NewMode;
            Trans.DataType = "WideEnum";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest(Trans);
        }


        /// <summary>
        /// Queues 48 priority writes of SafeMode as an unsigned byte to class 226 member 22,
        /// instances 1 to 48, at the device zone; the earlier address 16 is replaced.
        /// </summary>
        public void PutAllLoopsInSafeMode(byte SafeMode)
        {
            if (TransManagerRef == null)
                return;

            Transaction Trans;

            for (byte Index = 0; Index < 48; Index++)
            {
                Trans = new Transaction();

                Trans.Command = "WriteSingle";
                Trans.Address = 16;
                Trans.Class = 226;
                Trans.Member = 22;
                Trans.Instance = (byte)(Index + 1);

                Trans.EcatDevice = EtherCATDevice;
                if (Trans.EcatDevice != null)
                    Trans.EcatAddress = EtherCATDevice.FixedAddress;

                Trans.WatbusDevice = WatbusDevice;
                Trans.Connection = MyWatbusConnection;

                Trans.Address = DeviceInfo.Zone;
                Trans.ByteValue = SafeMode;
                Trans.DataType = "UByte";
                Trans.WriteCallback = null;
                Trans.PriorityWrite = 1;


                TransManagerRef.QueueRequest(Trans);
            }
        }
        #endregion


        #region Non-Vol Save
        /// <summary>
        /// Asks the device to save its settings. Class 1 member 49 is used when the member found
        /// for it is Valid, else class 199 member 14 under the same test; placeholders for missing
        /// members are never Valid. On EtherCAT the master's own save command is also sent
        /// directly. The reply is reported on OutputConsole.
        /// </summary>
        public void SendSaveNonVolatile()
        {
            Transaction Trans = new Transaction();

            if (TransManagerRef == null)
                return;

            if (FindParamViaCMI(1, 49, 1).Valid)
            {
                Trans.Command = "WriteSingle";
                Trans.Address = DeviceInfo.Zone;
                Trans.Class = 1;
                Trans.Member = 49;  // Non vol - NonVolatileControl
                Trans.Instance = 1;

                Trans.UWordValue = 0x6a; //Save Data
                Trans.DataType = "WideEnum";
            }

            else if (FindParamViaCMI(199, 14, 1).Valid)
            {
                Trans.Command = "WriteSingle";
                Trans.Address = DeviceInfo.Zone;
                Trans.Class = 199;   // VDevice
                Trans.Member = 14;      // VDeviceSaveNvData
                Trans.Instance = 1;
                Trans.ByteValue = 1;
                Trans.DataType = "Byte";
            }

            Trans.EcatDevice = EtherCATDevice;
            if (EtherCATDevice != null)
            {
                Trans.EcatAddress = EtherCATDevice.FixedAddress;
                TransManagerRef.EtherCATClient.EcatMaster.SaveNvCommand(EtherCATDevice);
            }

            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.WriteCallback = new Callback(SendSaveNonVolatileResponse);
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// A null transaction or any State but "Success" is reported as not saved.
        /// </summary>
        private void SendSaveNonVolatileResponse(Transaction Trans)
        {
            if (Trans == null)
                OutputConsole.Enqueue("  Non-Volatile was NOT-saved!");

            else if (Trans.State == "Success")
                OutputConsole.Enqueue("  Non-Volatile Save was successfully executed!");
            else
                OutputConsole.Enqueue("  Non-Volatile was NOT-saved!");
        }

        #endregion

        #region Disk Drives
        /// <summary>
        /// Reads the names (member 1) and states (member 11) of class 102 instances 1 to 3 in one
        /// random read; DriveStateHandler works out the drive states.
        /// </summary>
        public void GetAvailableDrives(TreeNode Node)
        {
            List<Cmi> Cmis = new List<Cmi>() {  new Cmi() { ClassId = 102, MemberId = 1, InstanceId = 1 },
                                                new Cmi() { ClassId = 102, MemberId = 1, InstanceId = 2 },
                                                new Cmi() { ClassId = 102, MemberId = 1, InstanceId = 3 },
                                                new Cmi() { ClassId = 102, MemberId = 11, InstanceId = 1 },
                                                new Cmi() { ClassId = 102, MemberId = 11, InstanceId = 2 },
                                                new Cmi() { ClassId = 102, MemberId = 11, InstanceId = 3 } };

            List<AttributeId> AttributesToRequest = new List<AttributeId>();
            AttributesToRequest.Add(AttributeId.Value);

            // The tree node rides along as the transaction's Tag for the handler.
            ReadRandom(Cmis, AttributesToRequest, new Callback(DriveStateHandler), new Callback(DriveHandler2), Node);
        }

        /// <summary>
        /// The first pass finds which instance reports the names "sd:", "nor:" and "ram:"; a name
        /// not reported leaves its instance at 0, which matches no requested point, so that drive's
        /// state is left as it was. The second pass reads member 11 of each found instance: 2212
        /// gives "NotMounted", 1662 "Mounted", any other value "NotPresent". Each of the first two
        /// states sets HasDrives and asks the discovery tree to refresh.
        /// </summary>
        private void DriveStateHandler(Transaction Trans)
        {
            byte SdInst = 0;
            byte NorInst = 0;
            byte RamInst = 0;

            TreeNode Node = Trans.Tag as TreeNode;

            foreach (CmiPoint CP in Trans.PointsList)
            {
                if (CP.StringValue == "sd:")
                    SdInst = CP.Instance;

                if (CP.StringValue == "nor:")
                    NorInst = CP.Instance;

                if (CP.StringValue == "ram:")
                    RamInst = CP.Instance;
            }

            foreach (CmiPoint CP in Trans.PointsList)
            {
                if (CP.Member == 11)
                {
                    if (CP.Instance == SdInst)
                    {
                        if (CP.UInt16Value == 2212)
                        {
                            SdDriveState = "NotMounted";
                            HasDrives = true;
                            MyDiscovery.TreeMessage = "RefreshDrives";
                        }
                        else if (CP.UInt16Value == 1662)
                        {
                            SdDriveState = "Mounted";
                            HasDrives = true;
                            MyDiscovery.TreeMessage = "RefreshDrives";
                        }
                        else
                        {
                            SdDriveState = "NotPresent";
                        }

                    }

                    if (CP.Instance == NorInst)
                    {
                        if (CP.UInt16Value == 2212)
                        {
                            NorDriveState = "NotMounted";
                            HasDrives = true;
                            MyDiscovery.TreeMessage = "RefreshDrives";
                        }
                        else if (CP.UInt16Value == 1662)
                        {
                            NorDriveState = "Mounted";
                            HasDrives = true;
                            MyDiscovery.TreeMessage = "RefreshDrives";
                        }
                        else
                        {
                            NorDriveState = "NotPresent";
                        }
                    }

                    if (CP.Instance == RamInst)
                    {
                        if (CP.UInt16Value == 2212)
                        {
                            RamDriveState = "NotMounted";
                            HasDrives = true;
                            MyDiscovery.TreeMessage = "RefreshDrives";
                        }
                        else if (CP.UInt16Value == 1662)
                        {
                            RamDriveState = "Mounted";
                            HasDrives = true;
                            MyDiscovery.TreeMessage = "RefreshDrives";
                        }
                        else
                        {
                            RamDriveState = "NotPresent";
                        }
                    }
                }
            }

        }

        private void DriveHandler2(Transaction Trans)
        {


        }

        /// <summary>
        /// Maps the name to an instance by upper-cased substring: SD 1, NOR 2, RAM 3, with later
        /// tests winning, so "SDRAM" gives 3 and an unmatched name 1. It sets 106 on member 17 in
        /// the model only, re-reads the instance, then reads its state; ReadDriveStateComplete
        /// sends the write.
        /// </summary>
        public void MountDrive(string Name)
        {
            MemberDataClass MyTarget;
            byte DriveToMount = 1;

            if (Name.ToUpper().Contains("SD"))
                DriveToMount = 1;

            if (Name.ToUpper().Contains("NOR"))
                DriveToMount = 2;

            if (Name.ToUpper().Contains("RAM"))
                DriveToMount = 3;

            MyTarget = FindParamViaCMI(102, 17, DriveToMount);

            MyTarget.Value.Byte = 106;
            ReadClassOptimally(102, 0, DriveToMount);

            ReadDriveStatus(Name);
        }

        private void MountComplete(Transaction Trans)
        {

        }

        /// <summary>
        /// Reads member 11 of the chosen class 102 instance, using the same name mapping as
        /// MountDrive.
        /// </summary>
        public void ReadDriveStatus(string Name)
        {
            MemberDataClass MyTarget;
            byte DriveToMount = 1;

            if (Name.ToUpper().Contains("SD"))
                DriveToMount = 1;

            if (Name.ToUpper().Contains("NOR"))
                DriveToMount = 2;

            if (Name.ToUpper().Contains("RAM"))
                DriveToMount = 3;

            MyTarget = FindParamViaCMI(102, 11, DriveToMount);
            ReadSingle(MyTarget, new Callback(ReadDriveStateComplete));
        }

        /// <summary>
        /// After the state read, writes 106 as enum value to member 17 of the same instance,
        /// whatever state was returned.
        /// </summary>
        private void ReadDriveStateComplete(Transaction Trans)
        {
            MemberDataClass MyTarget;

            UInt16 DriveState = Trans.MemberDataObject.Value.UInt16;

            MyTarget = FindParamViaCMI(102, 17, Trans.MemberDataObject.Instance);
            MyTarget.Value.EnumValue = 106;
            WriteSingle(MyTarget, new Callback(MountComplete));

        }


        #endregion
    }
}
