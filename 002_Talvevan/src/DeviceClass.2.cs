/*
 * Keeps one device's parameter model (classes, their instances, and each instance's members) and
 * links it to a tree grid on a tab page, to CSV files, and to a transaction manager that carries
 * reads and writes to the device. Requests are built as Transaction objects and queued on
 * TransManagerRef. Replies come back through callbacks, most of which go through
 * CaptureResponseShim or ClassReadResponse into AddReceivedDataToDevice. That method replaces
 * member values and stamps LastRxTime. Discovery has to run in order: ProcessClassList creates
 * classes, ClassInstancesResponse adds instances, and MemberListResponse adds members to the
 * instances that already exist and then asks for enum lists. The host calls Tick periodically to
 * redraw the grid, count down delayed actions, run one queued UI action, and, while online, poll
 * visible read-only members and send health pings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;

using Talvevan.EZZone.Watbus.Connection;
using Talvevan.EZZone.Watbus;

using CommonTools;

namespace Talvevan
{
    /// <summary>
    /// The model is a three-level tree. ClassesInfo holds ClassInfoClass objects, each ClassData
    /// list holds one ClassDataClass per instance, and each instance's MemberData holds the
    /// members. Grid nodes point back into it through Tag, and model objects point at their nodes
    /// through TreeNode. The grid therefore has to be rebuilt whenever the model's shape changes,
    /// while value changes only need a refresh.
    /// </summary>
    public class DeviceClass
    {
        /// <summary>
        /// Column positions in a grid row. BuildTreeGrid adds the columns in the order Parameter,
        /// Value, Enumeration, Access, DataType, Class, Instance, Member, COE Index, SubIndex,
        /// Saveable, Status. AddMemberDataToNode and the refresh code use COL_VALUE, COL_ENUM and
        /// COL_CLASS for cells 1, 2 and 5, and write the other cells by literal index in that same
        /// grid order.
        /// </summary>
        const int COL_NAME = 0;
        const int COL_VALUE = 1;
        const int COL_ENUM = 2;
        const int COL_INSTANCE = 3;
        const int COL_ACCESS = 4;
        const int COL_CLASS = 5;
        const int COL_MEMBER = 6;
        const int COL_CLASS_NAME = 7;
        const int COL_DATATYPE = 8;
        const int COL_COE_INDEX = 9;
        const int COL_COE_SUBINDEX = 10;
        const int COL_SAVEABLE = 11;
        const int COL_NOTES = 12;

        /// <summary>
        /// ImageId marks on member nodes. EDIT_IMAGE flags a value changed locally but not yet
        /// sent, and "Write Any Pending" writes exactly the nodes carrying it. WRITTEN_IMAGE is set
        /// when a write reply arrives. NO_IMAGE clears the mark after a readback or after the model
        /// is saved to CSV.
        /// </summary>
        const int NO_IMAGE = -1;
        const int EDIT_IMAGE = 8;
        const int WRITTEN_IMAGE = 9;
         
        /// <summary>
        /// Mode is "OnLine" or "OffLine" and gates reads, polling and the context menu. Zone is
        /// copied into every transaction's Address. ModelNumber, SerialNumber and FirmwareVersion
        /// feed tab names, the CSV header and the firmware-version rules in discovery.
        /// </summary>
        public DeviceInfoClass DeviceInfo;
        /// <summary>
        /// Name, datatype, access, saveable flag and display level come from this dictionary. Every
        /// ComplexValue created here is given a reference to it so value text and enums can be
        /// decoded.
        /// </summary>
        public WatbusDictionaryClass WatbusDictionary = new WatbusDictionaryClass();
        /// <summary>
        /// Created empty by both construction paths and filled either by discovery
        /// (ProcessClassList and the responses after it) or by LoadFromFile. Lookups throughout the
        /// class take the first class whose ClassId matches.
        /// </summary>
        public List<ClassInfoClass> ClassesInfo;
        public DeviceClass MyParentDev;
        public List<DeviceClass> MyChildrenDevices = new List<DeviceClass>();

        /// <summary>
        /// Request and response counters. TotalClassRequests rises in ReadClass and ReadRandom,
        /// TotalClassResponses rises in ClassReadResponse and is reset by ReadEverything,
        /// TotalClassInstances rises once per instance created in ClassInstancesResponse, and
        /// TotalWriteRandomRequests rises in WriteRandom.
        /// </summary>
        public int TotalClassInstances;
        public int TotalClassResponses;
        public int TotalClassRequests;
        public int TotalWriteRandomRequests;

        /// <summary>
        /// Text messages for an outside console. Within the class, only SendSaveNonVolatileResponse
        /// posts to it, with the outcome of a non-volatile save.
        /// </summary>
        public Queue<string> OutputConsole;

        /// <summary>
        /// Raised by the "RefreshFilePane" delayed action a few ticks after WriteToFile finishes.
        /// It is not cleared in this class.
        /// </summary>
        public bool RequestFileViewRefresh;
        /// <summary>
        /// Tick sets this true on every call before it checks it, so read-only polling runs on each
        /// online tick (subject to its own one-second throttle).
        /// </summary>
        public bool KeepGridRefreshed = false;

        /// <summary>
        /// All traffic goes through this manager. Most request builders return quietly when it is
        /// null, but WriteRandom and the Transaction calls in SetModelNumber-style helpers expect
        /// it. It must be set before any tab write reaches WriteRandom.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Only ParameterAutosave is read, after a queued tab write completes, to decide whether to
        /// send a non-volatile save.
        /// </summary>
        public PortSettingsClass Settings = null;

        /// <summary>
        /// When set, each request copies its FixedAddress into EcatAddress. SendSaveNonVolatile
        /// also sends a separate save command through the EtherCAT master for it.
        /// </summary>
        public EcatMaster.EtherCATDeviceInfoClass EtherCATDevice;

        // these are the communications vehicle going forward
        public IPEndPoint UdpEndPoint;
        /// <summary>
        /// MyWatbusConnection is copied into every transaction's Connection and is null for offline
        /// devices. MyWatbusLocation is only tested in SelectConnectionFromLocation.
        /// </summary>
        public UdpClient UdpClient;
        public WatbusConnection MyWatbusConnection;
        public WatbusLocation MyWatbusLocation;
        public string ConnectionType;
        /// <summary>
        /// The value "RMZ" turns on firmware-version rules in ProcessClassList and
        /// ClassInstancesResponse that drop or pad certain classes' instances.
        /// </summary>
        public string Type;

        /// <summary>
        /// RmzModeResponse stores the mode read from class 1, member 52 and raises NewRmzMode so a
        /// poller can see a fresh value has arrived.
        /// </summary>
        public ushort RmzMode;
        public bool IsRoot;

        public bool TagForRemoval;
        public bool NewRmzMode;

        /// <summary>
        /// The device that receives a loaded tab when SecondAction is "WriteToDevice" at the end of
        /// LoadFromFile.
        /// </summary>
        public DeviceClass SecondActionTarget;

        // The display parts
        public TabControl MyTabControl;
        public TabPage MyTabPage;

       
        /// <summary>
        /// Rebuilt by BuildTreeGrid, RebuildTree and ChangeGroupBy. Its Tag holds this device and
        /// the tab page's Tag holds the grid. WriteTabToDevice and WriteTabToDeviceQueued follow
        /// that chain from a tab to the source model.
        /// </summary>
        public TreeListView TreeGrid;
        /// <summary>
        /// A deferred redraw request. Event handlers and transaction callbacks set it, and the next
        /// Tick performs one RefreshTreeGrid and clears it.
        /// </summary>
        private bool RefreshGrid = false;
        
        public TreeNode TreeNode;
        
        /// <summary>
        /// Receives the members picked with "Add To Live Watch" in the context menu.
        /// </summary>
        public LiveCharting LiveWatch;
        /// <summary>
        /// Progress dialog for bulk transfers. Read and write responses advance it per class and
        /// instance, and the end-marker responses call Done on it, so it must exist before an end
        /// marker is queued.
        /// </summary>
        public Gui_Controllers.TransferStatusForm TransferForm;
        public Gui_Controllers.EditParameterForm EditForm;
        public Gui_Controllers.NullPvForm NullForm;

        /// <summary>
        /// Stays "Idle" until EndDiscoveryResponse, or MarkEndOfDiscovery without a manager, sets
        /// it to "Complete". ClassesKnown and InstancesKnown are raised by ProcessClassList and
        /// ClassInstancesResponse respectively.
        /// </summary>
        public string DiscoveryState = "Idle";
        public bool ClassesRequested;
        public bool FunctionsRequested;
        public bool ClassesKnown = false;
        public bool FunctionsKnown = false;
        public bool InstancesKnown = false;

        public List<int> DiscoveredFunctions;
        public List<string> DiscoveredFunctionsNames;
        /// <summary>
        /// Class ids reported by the device. ProcessClassList sorts this list in place and creates
        /// a ClassInfoClass for each id not excluded.
        /// </summary>
        public List<int> DiscoverClassList;

        /// <summary>
        /// Classes and members whose DisplayLevel is above this value get no grid node and are
        /// skipped by refreshes. Raising it shows more detail after a rebuild.
        /// </summary>
        public int ParameterDisplayLevel = 1;
        /// <summary>
        /// "Parameter: All Instances" groups the grid by member, with one child per instance. Any
        /// other string groups by instance, with members under each instance row. The context menu
        /// and RefreshTreeGrid test the same string.
        /// </summary>
        public string GroupMethod = "Class: All Members";
        /// <summary>
        /// Holds an action to run after a transfer. "WriteToDevice" is handled at the end of
        /// LoadFromFile. A value such as "WriteToFile=params.csv" is split on '=' by the end-marker
        /// responses, which then save the model to params.csv.
        /// </summary>
        public string SecondAction = "None";

        /// <summary>
        /// Throttle stamp for UpdateDisplayedReadOnlyParameters, which sends at most one poll round
        /// per second.
        /// </summary>
        private DateTime LastReadOnlyUpdateTime = DateTime.Now;
        /// <summary>
        /// String commands run from Tick, one per call. "ReadEverything" starts a full read.
        /// "RefreshGrid" and any unknown string redraw the grid. Every enqueue and dequeue in the
        /// class takes a lock on the queue except UploadToGrid.
        /// </summary>
        private Queue<string> ActionsForTick = new Queue<string>();
        /// <summary>
        /// Countdown actions drained by DelayedAction_Tick. Setup creates it once for either
        /// construction path.
        /// </summary>
        private Queue<Talvevan.Services.DelayedActionClass> DelayedActionQueue;

        /// <summary>
        /// WriteTabToDeviceQueued fills ClassWriteQueue with whole class instances, and
        /// WriteQueueTimer sends one instance per tick. Only OnLineConstruct creates the queue and
        /// the timer, so a queued write needs a device built online.
        /// </summary>
        private Queue<ClassDataClass> ClassWriteQueue;
        private Timer WriteQueueTimer;
        /// <summary>
        /// Counts WriteRandom replies whose State is anything other than "Success".
        /// </summary>
        private int WriteRandomFails = 0;

        /// <summary>
        /// LastRxTime moves whenever a received value lands in the model, and LastPingTime when a
        /// ping reply arrives. OnLineStatus starts as "New", becomes "OnLine" on any ping reply,
        /// and drops to "LostConnection" from "OnLine" once both timestamps are older than 45
        /// seconds.
        /// </summary>
        public DateTime LastRxTime = DateTime.Now;
        public DateTime LastPingTime = DateTime.Now;
        public string OnLineStatus = "New";

        private WatbusEventArgs WatbusDeviceArgs = null;
        
        /// <summary>
        /// Time of the last health check. HealthTick compares against it to space checks about ten
        /// seconds apart.
        /// </summary>
        public DateTime HealthTickTimer = DateTime.Now;
        
        /// <summary>
        /// The parameterless form always builds an online device with its write queue and timer.
        /// </summary>
        public DeviceClass()
        {
            OnLineConstruct(); // Default to Online
            Setup();
        }        

        /// <summary>
        /// Mode is compared after ToUpper, so "offline", "OffLine" and "Off-Line" all select the
        /// offline path, and any other text selects online. A null Mode throws before either path
        /// runs.
        /// </summary>
        public DeviceClass(string Mode)
        {
            if (Mode.ToUpper() == "OFFLINE" || Mode.ToUpper() == "OFF-LINE")
                OffLineConstruct();
            else
                OnLineConstruct();

            Setup();
        }

        /// <summary>
        /// The null check makes repeated calls harmless and keeps any queued delayed actions. Both
        /// public constructors call it after the mode-specific setup.
        /// </summary>
        private void Setup()
        {
            if (DelayedActionQueue != null) return;
            DelayedActionQueue = new Queue<Talvevan.Services.DelayedActionClass>();
        }

        /// <summary>
        /// Builds the containers used by discovery and reads, plus the write-throttle timer. The
        /// timer is wired here but only enabled later by WriteTabToDeviceQueued.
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
            // At 60 ms per tick, the queue sends at most about 16 class instances per second (1000
            // / 60 ≈ 16.7), each possibly split into several WriteRandom requests.
            WriteQueueTimer.Interval = 60;
            WriteQueueTimer.Tick += new EventHandler(WriteQueueTimer_Tick);

            HealthTickTimer = DateTime.Now;
        }

        // this implements a simple queue for class data writes. Writing a huge load to some controller can
        // overload it, so we throttle writes
        private void WriteQueueTimer_Tick(object sender, EventArgs e)
        {
            // Ticks that find the queue empty do nothing, so the timer can stay enabled between
            // transfers without sending anything.
            if (ClassWriteQueue.Count > 0)
                WorkWriteQueue();
        }

        /// <summary>
        /// Called from Tick for online devices. It runs at most once per 10 s plus 50 ms per zone:
        /// zone 3 waits 10,150 ms and zone 20 waits 11,000 ms, so devices on different zones drift
        /// apart instead of pinging together.
        /// </summary>
        private void HealthTick()
        {
            // Zone 0 devices, and offline ones, are never health-checked or pinged from here.
            if (DeviceInfo.Zone == 0) return;
            if (DeviceInfo.Mode == "OffLine") return;
            if (DateTime.Now - HealthTickTimer < TimeSpan.FromMilliseconds(10000 + (DeviceInfo.Zone * 50)))  //We want them to be staggered by about 50 ms
                return;
            
            // The stamp is taken before the staleness test and ping, so the next check is measured
            // from now even if the ping gets no reply.
            HealthTickTimer = DateTime.Now;
            
            // What about the time since last communications
            TimeSpan PingTime = DateTime.Now - this.LastPingTime;
            // Both gaps are measured from the current time. A reply on either channel within the
            // last 45 seconds keeps the device from being marked lost.
            TimeSpan RxTime = DateTime.Now - this.LastRxTime;

            // This criteria waits until BOTH channels have lapsed
            if (PingTime > TimeSpan.FromSeconds(45) && RxTime > TimeSpan.FromSeconds(45))
            {
                // Only a device currently marked "OnLine" is demoted. A "New" device keeps its
                // status until its first ping reply.
                if (OnLineStatus == "OnLine")
                    OnLineStatus = "LostConnection";
            }

            // If it is time issue a ping
            Ping();
        }

        // process an action until completion by sending it repeatedly with a delay between each consecutive
        // action. The future call-back takes care of the actions that need to be performed again. This allows
        // all time critical events to be pushed to the time line so they can be scheduled without
        // generating events inside events
        public void DelayedAction_Tick()
        {
            // Each item carries a Count of ticks to wait. The item at the head is dequeued: if its
            // Count is non-zero, it is decremented, put back at the tail, and the method returns,
            // so only one countdown step happens per call. Items already at zero are run and the
            // loop moves to the next. A lone item with Count 5 runs on the sixth call. The queue
            // is locked throughout, so producers wait until the pass ends.
            if (DelayedActionQueue == null) return;

            lock (DelayedActionQueue)
            {
                while (DelayedActionQueue.Count > 0)
                {
                    Talvevan.Services.DelayedActionClass DA = DelayedActionQueue.Dequeue();
                    if (DA.Count != 0)
                    {
                        DA.Count--;
                        DelayedActionQueue.Enqueue(DA);
                        return;
                    }

                    // Do the action
                    if (DA.Action == "RefreshClass")
                        ReadClass(DA.ClassInstance);
                    else if (DA.Action == "RefreshFilePane")
                        RequestFileViewRefresh = true;
                }
            }            
        }

        /// <summary>
        /// No ClassWriteQueue or WriteQueueTimer is created on this path, and MyWatbusConnection
        /// stays null. ReadSingle also returns early for "OffLine", so an offline device only holds
        /// a model loaded from CSV.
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
        /// The parameterless constructor runs first, so the containers, timer and delayed queue
        /// exist. DeviceInfo is then replaced by one built from the event arguments.
        /// </summary>
        public DeviceClass(WatbusEventArgs WatbusDevice)
            : this()
        {
            this.WatbusDevice = WatbusDevice;
            DeviceInfo = new DeviceInfoClass(WatbusDevice);
        }

        public WatbusEventArgs WatbusDevice
        {
            get { return WatbusDeviceArgs; }
            set { WatbusDeviceArgs = value; }
        }

        /// <summary>
        /// Never returns null. When the class, instance or member is missing, the result is a fresh
        /// placeholder that is not part of the model, named "NotFound", with Valid false and the
        /// requested ids. Callers such as SendSaveNonVolatile test Valid. Ping and the end markers
        /// still send their read, because the placeholder carries the right class, member and
        /// instance.
        /// </summary>
        public MemberDataClass FindParamViaCMI(byte ClassId, byte MemberId, byte Instance)
        {
            MemberDataClass Mem = new MemberDataClass();
            Mem.ClassName = "NotFound";
            Mem.DataType = "String";
            Mem.Value.String = "Not Valid";
            Mem.ClassId = ClassId;
            Mem.MemberId = MemberId;
            Mem.Instance = Instance;
            Mem.Valid = false;

            // Each lookup step takes the first match, so duplicated class ids or instance numbers
            // would hide later entries.
            ClassInfoClass Cl = ClassesInfo.Find(C => C.ClassId == ClassId);
            if (Cl == null) return Mem;

            ClassDataClass CI = Cl.ClassData.Find(D => D.Instance == Instance);
            if (CI == null) return Mem;

            MemberDataClass Param = CI.MemberData.Find(M => M.MemberId == MemberId);
            if (Param == null) return Mem;

            return Param;
        }

        /// <summary>
        /// Searches every class for an instance whose CoeIndex matches, then takes the member whose
        /// MemberId equals SubIndex. Unlike FindParamViaCMI it returns null when nothing matches.
        /// Instances of classes without a CoE base have CoeIndex 0, so a query for index 0 can land
        /// in any of them.
        /// </summary>
        public MemberDataClass FindParamViaCoE(UInt16 CoeIndex, byte SubIndex)
        {
            foreach (ClassInfoClass CL in ClassesInfo)
            {
                ClassDataClass CI = CL.ClassData.Find(D => D.CoeIndex == CoeIndex);
                if (CI != null)
                {
                    MemberDataClass MD = CI.MemberData.Find(M => M.MemberId == SubIndex);
                    if (MD != null)
                        return MD;
                }
            }

            return null;
        }

        public ClassInfoClass FindClass(byte ClassId)
        {
            ClassInfoClass Cl = ClassesInfo.Find(C => C.ClassId == ClassId);
            if (Cl == null) return null;
            return Cl;
        }

        /// <summary>
        /// Returns null when either the class or the instance is absent. ReadClassOptimally relies
        /// on that to skip unknown targets.
        /// </summary>
        public ClassDataClass FindClassInstance(byte ClassId, byte Instance)
        {
            ClassInfoClass Cl = ClassesInfo.Find(C => C.ClassId == ClassId);
            if (Cl == null) return null;

            ClassDataClass CI = Cl.ClassData.Find(D => D.Instance == Instance);
            return CI;
        }

        /// <summary>
        /// Stores one received value in the model. Values for a class, instance or member that the
        /// model does not hold are dropped, and any exception is swallowed, so a bad reply never
        /// stops the caller's loop over points.
        /// </summary>
        public void AddReceivedDataToDevice(byte ClassId, byte MemberId, byte Instance, ComplexValue NewValue)
        {
            if (NewValue == null) return;
            try
            {
                // Only a few classes are allowed to have their datatypes changed
                // These DCOE classes are allowed to due to complications with variable availability

                // Find the right class
                ClassInfoClass Cl = ClassesInfo.Find(C => C.ClassId == ClassId);
                if (Cl == null) return;

                // Find the right instance
                ClassDataClass CI = Cl.ClassData.Find(D => D.Instance == Instance);
                if (CI == null) return;

                // Find the right Member
                MemberDataClass Mem = CI.MemberData.Find(M => M.MemberId == MemberId);
                if (Mem == null) return;

                // The member object is the lock, so the value swap and enum-list carry-over happen
                // as one step against any other code locking the same member.
                lock (Mem)
                {
                    Mem.Value.WatbusDictionaryRef = WatbusDictionary;
                    // The enum list already decoded for this member is kept on Mem and copied onto
                    // the new value. Without this step a plain value reply would lose the named
                    // enum list fetched earlier by RequestEnumList.
                    Mem.EnumList = Mem.Value.EnumList;

                    Mem.Value = NewValue;
                    Mem.Value.EnumList = Mem.EnumList;
                    
                    // These members take their datatype from the received value rather than from
                    // the dictionary. A received "WIDE_ENUM" is stored as "ENUM" so the grid's
                    // enumeration column and the edit form's combo box treat it as an enumeration.
                    if (Mem.ClassId == 20)
                    {
                        Mem.DataType = Mem.Value.DataType;
                        if (Mem.DataType == "WIDE_ENUM") Mem.DataType = "ENUM";
                    }
                    if (Mem.ClassId == 1 && Mem.MemberId == 34)
                    {
                        Mem.DataType = Mem.Value.DataType;
                        if (Mem.DataType == "WIDE_ENUM") Mem.DataType = "ENUM";
                    }
                    if (Mem.ClassId == 62 && Mem.MemberId == 4)
                    {
                        Mem.DataType = Mem.Value.DataType;
                        if (Mem.DataType == "WIDE_ENUM") Mem.DataType = "ENUM";
                    }

                    // Generate heartbeat
                    if (Mem.ClassId == 1 && Mem.MemberId == 1)
                    {
                        // Every value received for class 1, member 1, instance-independent, counts
                        // as a heartbeat. Pings and end markers read exactly that member.
                        DeviceInfo.PingCount++;
                    }
                    
                    // Done
                    LastRxTime = DateTime.Now;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads class 1, member 1, instance 1. The reply passes through CaptureResponseShim, which
        /// stores it and bumps PingCount, and then through PingResponse.
        /// </summary>
        public void Ping()
        {
            MemberDataClass Mem = FindParamViaCMI(1, 1, 1);
            if (Mem != null)
                ReadSingle(Mem, PingResponse);
        }

        /// <summary>
        /// Any reply counts, whatever its State, and restores "OnLine" even after "LostConnection".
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
        /// Expected to be called periodically from the UI thread. Order per call: redraw if a
        /// refresh is pending, count down delayed actions, run one queued action, then, if online,
        /// poll visible read-only values and run the health check.
        /// </summary>
        public void Tick()
        {       
            // Refresh the tree values
            if (RefreshGrid)
            {
                RefreshTreeGrid();
                RefreshGrid = false;
            }

            // Keep the grid refreshed.
            KeepGridRefreshed = true;

            // Always check to see if the delayedaction needs to be executed
            DelayedAction_Tick();

            // Execute the actions for the device in the tick
            if (ActionsForTick.Count > 0)
            {
                // The count is checked outside the lock and only one action is taken per call, so
                // a burst of queued refreshes is spread over several ticks.
                String Action;
                lock (ActionsForTick)
                {
                    Action = ActionsForTick.Dequeue();
                }
                switch (Action)
                {
                    // "RefreshGrid" shares the default branch, so any unrecognised command string
                    // also results in a redraw rather than being ignored.
                    case "RefreshGrid":
                    default:
                        RefreshTreeGrid();
                        break;

                    case "ReadEverything":
                        ReadEverything();
                        break;
                }
            }

            // Refresh Any Event-Based Read-Only Stuff
            if (DeviceInfo.Mode == "OnLine")
            {
                // Always true here because Tick sets the flag above. The poll itself is
                // rate-limited to once per second.
                if (KeepGridRefreshed)
                    UpdateDisplayedReadOnlyParameters();

                HealthTick();
            }
        }

        // Rebuild just the tree, not the whole device tab
        public void RebuildTree()
        {
            // Needs an existing grid and MyTabPage. The old control is disposed and a new one is
            // built from the current model, display level and grouping. RefreshGrid fills in
            // current values on the next Tick.
            if (TreeGrid == null) return;

            TreeGrid.Dispose();
            TreeGrid = BuildTreeGrid(MyTabPage);
            
            // Needs updated information
            RefreshGrid = true;
        }
        public void ChangeGroupBy(string NewGroupMethod)
        {
            if (TreeGrid == null) return;

            // GroupMethod must change before the rebuild, because BuildTreeGrid and
            // RefreshTreeGrid both read it to decide the node layout.
            GroupMethod = NewGroupMethod;
            TreeGrid.Dispose();
            TreeGrid = BuildTreeGrid(MyTabPage);

            // Needs updated information
            RefreshGrid = true; 
        }
  
        public void WriteDeviceToFile(TabPage TabPage)
        {
            WriteTabToFile(TabPage);
        }

        /// <summary>
        /// Loads a CSV written by WriteToFile into this device's model and shows it on a tab named
        /// FileName, creating the tab if needed. Leading lines starting with '#' are metadata, and
        /// "#Model,&lt;model&gt;" sets ModelNumber. The first other line is kept as the column
        /// header that ParseFileLine uses to locate fields by name. Each later row becomes a
        /// member, and missing classes and instances are created on the way. Afterwards the grid is
        /// rebuilt and, for a "WriteToDevice" transfer, sent to SecondActionTarget.
        /// </summary>
        public void LoadFromFile(string FileName, string FullFileName, TabControl TabCntrl)
        {
            string Header = "#";
            bool InvalidFile = false;
            
            TabPage TabPg = null;

            try
            {
                // If several tabs share the name, the last one found wins. Adding a tab by text
                // and then searching again is how the new page is retrieved.
                string TabName = FileName;
                foreach (TabPage TabP in TabCntrl.TabPages)
                {
                    if (TabP.Text == TabName)
                    {
                        TabPg = TabP;
                    }
                }
                
                if (TabPg == null)
                {
                    TabCntrl.TabPages.Add(TabName);
                    foreach (TabPage TabP in TabCntrl.TabPages)
                    {
                        if (TabP.Text == TabName)
                        {
                            TabPg = TabP;
                        }
                    }
                }

                TabCntrl.SelectedTab = TabPg;
                MyTabControl = TabCntrl;
                MyTabPage = TabPg;
                FileStream fileStream = new FileStream(FullFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader file = new StreamReader(fileStream);
                // For a file from WriteToFile, this loop reads #Format, #Model, #IdNumber and
                // #DateTime and stops on the "Name,Value,Enum,..." line, which stays in Header. An
                // empty line here throws on Header[0], and the outer catch reports it.
                while (!file.EndOfStream)
                {
                    Header = file.ReadLine();
                    if (Header[0] != '#') break;
                    if (Header.Contains("#Model"))
                    {
                        String[] H = Header.Split(',');
                        DeviceInfo.ModelNumber = H[1];
                    }
                }

                String Line = "";
                while (!file.EndOfStream)
                {
                    try
                    {
                        Line = file.ReadLine();
                        
                        MemberDataClass MemberData = new MemberDataClass();
                        MemberData.Device = this;
                        MemberData.Value.WatbusDictionaryRef = WatbusDictionary;
                        
                        // ParseFileLine returns null for short rows, skipped test rows and
                        // unparsable rows, and the row is simply dropped.
                        if (ParseFileLine(MemberData, Line, Header) == null) continue;
                        // Display level comes from the dictionary when it knows the member,
                        // otherwise the member keeps its default level.
                        MemberDetailsClass MM = WatbusDictionary.GetMemberDetails(MemberData.ClassId, MemberData.MemberId);
                        if(MM != null)
                            MemberData.DisplayLevel = MM.DisplayLevel;

                        // New classes take their name and display level from the dictionary. An
                        // unknown id such as 150 is named "Class 150 ??".
                        ClassInfoClass Cl = ClassesInfo.Find(C => C.ClassId == MemberData.ClassId);
                        if (Cl == null)
                        {
                            Cl = new ClassInfoClass();
                            Cl.ClassId = MemberData.ClassId;

                            ClassDetailsClass CD = WatbusDictionary.GetClassDetails(MemberData.ClassId);
                            
                            if (CD != null)
                            {
                                Cl.Name = CD.ClassName;
                                Cl.DisplayLevel = CD.DisplayLevel;
                            }   
                            else
                            {
                                Cl.Name = "Class " + MemberData.ClassId + " ??";
                                
                            }
                            ClassesInfo.Add(Cl);
                        }

                        ClassDataClass CI = Cl.ClassData.Find(D => D.Instance == MemberData.Instance);
                        if (CI == null)
                        {
                            CI = new ClassDataClass();
                            CI.ParentClass = Cl;
                            CI.ClassId = MemberData.ClassId;
                            CI.Instance = MemberData.Instance;
                            CI.Name = WatbusDictionary.GetClassName(MemberData.ClassId);
                            Cl.ClassData.Add(CI);
                        }

                        // A repeated class/instance/member row is ignored, so the first occurrence
                        // in the file wins.
                        MemberDataClass Mem = CI.MemberData.Find(C => C.MemberId == MemberData.MemberId);
                        if (Mem != null)
                        {
                            continue;
                        }

                        MemberData.ParentClassInstance = CI;
                        CI.MemberData.Add(MemberData);
                    }
                    catch (Exception E)
                    {
                        MessageBox.Show("Exception: " + E.ToString());
                    }
                }

                file.Close();

                if (InvalidFile)
                {
                    DialogResult Ans = MessageBox.Show("The uploaded file contains attributes that do not match the Parameter Database\r\r" +
                        "The Errors are marked in Red.\r\r" +
                        "AutoFix to Well Known where possible?", "File Discrepencies", MessageBoxButtons.YesNo);
                    if (Ans == DialogResult.Yes)
                    {
                        AutoCorrectTab(TreeGrid);
                    }
                }
            }
            catch (Exception E)
            {
                MessageBox.Show("Exception: " + E.ToString());
            }

            // Rebuild the tree
            TreeGrid = BuildTreeGrid(TabPg);
            // Tab Tag points at the grid and grid Tag at this device. WriteTabToDevice and
            // WriteTabToDeviceQueued follow that chain to find the model to send.
            TabPg.Tag = TreeGrid;
            TreeGrid.Tag = this;

            // If this is a transfer, go ahead and download to the device.
            if (SecondAction == "WriteToDevice")
            {
                // Cleared before the write starts so the transfer runs once even if the tab is
                // loaded again.
                SecondAction = "";
                DeviceClass D = SecondActionTarget;
                if (D != null) D.WriteTabToDeviceQueued(TabPg);
            }
        }
        
        /// <summary>
        /// Asks for a target path, starting in the ConfigFiles folder beside the executable with a
        /// .csv default. Cancelling the dialog writes nothing.
        /// </summary>
        public void WriteTabToFile(TabPage TabPage)
        {
            SaveFileDialog SaveFile = new SaveFileDialog();
            SaveFile.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath) + "\\ConfigFiles";
            SaveFile.DefaultExt = "*.csv";
            SaveFile.AddExtension = true;
            SaveFile.Filter = "Select File to save all parameters |*.csv";
            DialogResult Result = SaveFile.ShowDialog();
            if (Result != DialogResult.OK) return; 
            WriteToFile(SaveFile.FileName);
        }


        /// <summary>
        /// Writes four '#' metadata lines, the column header, then one 13-field row per member in
        /// model order (class, then instance, then member). ParseFileLine rejects rows with fewer
        /// than 13 fields, so the header and the row layout must change together.
        /// </summary>
        public void WriteToFile(string FileName)
        {
            string Line = "";
            string Header = "Name,Value,Enum,Class,ClassName,Member,Instance,DataType,Access,CoeIndex,CoeSubIndex,Saveable,EnumList"; 
            StreamWriter file = new StreamWriter(FileName);
            Random rnd = new Random();

            file.WriteLine("#Format,2");
            file.WriteLine("#Model," + DeviceInfo.ModelNumber);
            // IdNumber is a random value from 0 to 899,999. It is only written, and LoadFromFile
            // does not read it back.
            file.WriteLine("#IdNumber," + rnd.Next(900000).ToString());
            file.WriteLine("#DateTime," + DateTime.Now.ToString());
        
            file.WriteLine(Header);
            foreach (ClassInfoClass Cl in ClassesInfo)
            {               
                foreach (ClassDataClass CI in Cl.ClassData)
                {
                    foreach (MemberDataClass Mem in CI.MemberData)
                    {
                        // Commas and CRLF pairs in the value are replaced with '_' so each row
                        // still splits into the expected fields: a value "1,5" is saved as "1_5".
                        string ValueAsString = Mem.Value.String.Replace(',', '_');
                        ValueAsString = ValueAsString.Replace("\r\n", "_");
                       
                        Line = Mem.Name + ",";
                        Line = Line + ValueAsString + ",";
                        Line = Line + Mem.Value.EnumString + ",";
                        Line = Line + Mem.ClassId.ToString() + ",";
                        Line = Line + Mem.ClassName + ",";
                        Line = Line + Mem.MemberId.ToString() + ",";
                        Line = Line + Mem.Instance.ToString() + ",";
                        Line = Line + Mem.DataType + ",";
                        Line = Line + Mem.Access + ",";
                        // CoeIndex is written as four hex digits and the member id as the subindex
                        // in two: index 8192 and member 10 give "0x2000" and "0x0A".
                        Line = Line + "0x" + CI.CoeIndex.ToString("X4") + ",";
                        Line = Line + "0x" + Mem.MemberId.ToString("X2") + ",";
                        Line = Line + Mem.Saveable.ToString() + ",";
                        if (Mem.Value.EnumListAsString != null)
                            Line += Mem.Value.EnumListAsString;
                        file.WriteLine(Line);
                        Line = "";
                        // The saved state now matches the file, so any edit or written marks are
                        // cleared from the nodes.
                        if (Mem.TreeNode != null)
                            Mem.TreeNode.ImageId = NO_IMAGE;
                    }
                }
            }
            file.Close();

            // The value changes show at the next Tick. The file pane refresh is deferred by a
            // countdown of 5, so it fires on the sixth DelayedAction_Tick after this.
            RefreshGrid = true;

            // Defer an action to allow the changes to show for a little while
            Talvevan.Services.DelayedActionClass DA = new Talvevan.Services.DelayedActionClass();
            DA.Action = "RefreshFilePane";
            DA.Count = 5;
            lock (DelayedActionQueue)
            {
                DelayedActionQueue.Enqueue(DA);
            }
        }
         

        /// <summary>
        /// Creates a new grid, stores it in TreeGrid straight away (the event handlers use that
        /// field), attaches it to the tab with a fresh context menu, adds twelve columns and builds
        /// nodes from the model. One root node per visible class is added, and under it either
        /// member-then-instance or instance-then-member nodes depending on GroupMethod. Every
        /// member node gets its Tag and the member's TreeNode set, so later refreshes and callbacks
        /// can find each other.
        /// </summary>
        private TreeListView BuildTreeGrid(TabPage TabPg)
        {
            ContextMenuStrip RightClickOptions = new ContextMenuStrip();
            BuildRightClickPopopMenu(RightClickOptions);

            // Add a handler for a the click event
            RightClickOptions.Opening += new System.ComponentModel.CancelEventHandler(RightClickOptions_Opening);
            // Both the Opening event and a right mouse-down rebuild the menu, so its items always
            // follow the node focused at that moment.
            RightClickOptions.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);

            TreeGrid = new TreeListView();
            TreeGrid.DoubleClick += new EventHandler(TreeGrid_DoubleClick);
            TreeGrid.MouseDown += new MouseEventHandler(TreeGrid_MouseDown);
            TreeGrid.KeyDown += new KeyEventHandler(TreeGrid_KeyDown);

            TreeGrid.Location = new System.Drawing.Point(1, 1);
            TreeGrid.Name = "treeListViewDevice";
            TreeGrid.Size = new System.Drawing.Size(819, 203);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Parent = TabPg;

            TreeGrid.Images = new ImageList();
          
            TreeGrid.ContextMenuStrip = RightClickOptions;

            TabPg.Tag = TreeGrid;

            TreeListColumn col1 = new TreeListColumn("Name");
            col1.Width = 280;
            col1.Caption = "Parameter";

            TreeListColumn col2 = new TreeListColumn("Value");
            col2.Width = 125;
            col2.Caption = "Value";

            TreeListColumn col3 = new TreeListColumn("Enumeration");
            col3.Width = 150;
            col3.Caption = "Enumeration";

            TreeListColumn col4 = new TreeListColumn("Access");
            col4.Width = 60;
            col4.Caption = "Access";
            col4.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            col4.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn col5 = new TreeListColumn("DataType");
            col5.Width = 80;
            col5.Caption = "DataType";
            col5.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            col5.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn col6 = new TreeListColumn("Class");
            col6.Width = 70;
            col6.Caption = "Class";
            col6.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            col6.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn col7 = new TreeListColumn("Instance");
            col7.Width = 60;
            col7.Caption = "Instance";
            col7.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            col7.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn col8 = new TreeListColumn("Member");
            col8.Width = 60;
            col8.Caption = "Member";
            col8.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            col8.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn col9 = new TreeListColumn("COE_Index");
            col9.Width = 75;
            col9.Caption = "COE Index";
            col9.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            col9.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn col10 = new TreeListColumn("SubIndex");
            col10.Width = 70;
            col10.Caption = "SubIndex";
            col10.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            col10.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn col11 = new TreeListColumn("Saveable");
            col11.Width = 70;
            col11.Caption = "Saveable";
            col11.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            col11.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;

            TreeListColumn col13 = new TreeListColumn("Status");
            col13.Width = 150;
            col13.Caption = "Status";
            col13.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            col13.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;
         


            TreeGrid.Columns.Add(col1);
            TreeGrid.Columns.Add(col2);
            TreeGrid.Columns.Add(col3);
            TreeGrid.Columns.Add(col4);
            TreeGrid.Columns.Add(col5);
            TreeGrid.Columns.Add(col6);
            TreeGrid.Columns.Add(col7);
            TreeGrid.Columns.Add(col8);
            TreeGrid.Columns.Add(col9);
            TreeGrid.Columns.Add(col10);
            TreeGrid.Columns.Add(col11);
            TreeGrid.Columns.Add(col13);

            // Classes above ParameterDisplayLevel get no node at all, so their members' TreeNode
            // stays unset and read-only polling skips them.
            Node RootNode;
            foreach (ClassInfoClass Cl in ClassesInfo)
            {
                if (Cl.DisplayLevel > ParameterDisplayLevel) continue;

                RootNode = TreeGrid.Nodes.Add(Cl.Name);
                RootNode.Tag = Cl;
                Cl.TreeNode = RootNode;
                
                if (Cl.ClassData.Count == 0)
                {
                    continue;
                }

                // The first instance's member list is the template. For each member, a parent node
                // named after it gets one child per instance. FindParamViaCMI never returns null,
                // so an instance lacking that member still gets a child, holding the "NotFound"
                // placeholder.
                if (GroupMethod == "Parameter: All Instances")
                {
                    ClassDataClass CI = Cl.ClassData[0];
                    foreach (MemberDataClass Mem1 in CI.MemberData)
                    {
                        MemberDataClass Mem = Mem1;
                        if (Mem.DisplayLevel > ParameterDisplayLevel) continue;
                        Node ParentNode = RootNode.Nodes.Add(Mem.Name); 

                        foreach (ClassDataClass CI1 in Cl.ClassData)
                        {
                            ClassDataClass NewCI = CI1;
                            MemberDataClass M = FindParamViaCMI(Mem.ClassId, Mem.MemberId, NewCI.Instance);
                            if (M != null)
                            {

                                Node MemberNode = ParentNode.Nodes.Add(M.Name + " " + NewCI.Instance.ToString());

                                
                                MemberNode.Tag = M;
                                M.TreeNode = MemberNode;
                                MemberNode[0] = M.Name + " " + NewCI.Instance.ToString();
                                AddMemberDataToNode(MemberNode, M);
                            }
                        }
                    }
                }
                else
                {
    
                    // One row per instance, named like "Zone 3", with that instance's visible
                    // members beneath. The row Tag holds the instance so "Refresh RW Parameters"
                    // and "Default this object to factory settings" can act on it.
                    foreach (ClassDataClass CI in Cl.ClassData)
                    {
                        ClassDataClass NewCI = CI;
                        Node RowNode = RootNode.Nodes.Add(Cl.Name + " " + NewCI.Instance.ToString());
                        
                        RowNode.Tag = NewCI;
                        NewCI.TreeNode = RowNode;
                        foreach (MemberDataClass Mem in NewCI.MemberData)
                        {
                            if (Mem.DisplayLevel > ParameterDisplayLevel) continue;
                            Node MemberNode = RowNode.Nodes.Add(Mem.Name);
                            MemberNode.Tag = Mem;
                            Mem.TreeNode = MemberNode;
                            MemberNode[0] = Mem.Name;
                            AddMemberDataToNode(MemberNode, Mem);
                        }

                    }
                }

                // Runs inside the class loop, so after each class it re-expands the first class
                // and that class's first child. The grid opens showing one branch.
                TreeGrid.Nodes[0].Expand();
                if (TreeGrid.Nodes[0].Nodes.Count > 0) TreeGrid.Nodes[0].Nodes[0].Expand();
            }

            return TreeGrid;
        }

        void TreeGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                BuildRightClickPopopMenu(TreeGrid.ContextMenuStrip);
            }
        }

        private void RightClickOptions_Opening(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Rebuild the menu
            ContextMenuStrip RightClickOptions = sender as ContextMenuStrip;
            // Rebuilt on every opening, so offline/online state, grouping and the focused node are
            // current when the menu appears.
            BuildRightClickPopopMenu(RightClickOptions);
        }

        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Actions are chosen by the menu item's text, so these strings must match the ones
            // added in BuildRightClickPopopMenu exactly.
            if (e.ClickedItem.Text == "Add To Live Watch")
            {
                foreach (Node SelectedNode in TreeGrid.NodesSelection)
                {
                    MemberDataClass Mem = SelectedNode.Tag as MemberDataClass;
                    if (Mem != null)
                        LiveWatch.AddMember(Mem, this);
                }
            }
            else if (e.ClickedItem.Text == "Refresh RW Parameters")
            {
                // Accepts either a member node, meaning its parent instance, or an instance row.
                // Grouping nodes in "Parameter: All Instances" carry no Tag, so selecting one does
                // nothing.
                ClassDataClass CI = null;

                if (TreeGrid.NodesSelection.Count < 1) return;
                Node Nd = TreeGrid.NodesSelection[0];

                // Make sure we have a Node to process
                if (Nd == null) return;
                if (Nd.Tag is MemberDataClass)
                {
                    MemberDataClass Mem = Nd.Tag as MemberDataClass;
                    if (Mem == null) return;
                    CI = Mem.ParentClassInstance;
                }
                else if(Nd.Tag is ClassDataClass)
                {
                    CI = Nd.Tag as ClassDataClass;
                }

                if (CI == null) return;

                // Instances with more than 30 members are read as ReadRandom requests of 30,
                // smaller ones with a single class read.
                if (CI.MemberData.Count > 30)
                    ReadClassInRandomChunks(CI);
                else
                    ReadClass(CI.ClassId, CI.CoeIndex, CI.Instance);
            }
            else if (e.ClickedItem.Text == "Write Highlighted to All Selected")
            {
                // The focused node is the source and must hold a member. Each selected node that
                // holds one gets a copy of its value and is written straight away.
                Node SourceNode = TreeGrid.FocusedNode;
                // The focused node must hold a member; this item is only offered in "Parameter:
                // All Instances" grouping, where member nodes are the leaves. If the source is
                // itself selected, it is written too.
                MemberDataClass SourceMem = SourceNode.Tag as MemberDataClass;

                foreach (Node Target in TreeGrid.NodesSelection)
                {
                    MemberDataClass Mem = Target.Tag as MemberDataClass;
                    if (Mem == null) continue;
                    SourceMem.Value.CopyTo(Mem.Value);
                    WriteSingle(Mem, EditWriteResponse);
                }

                // Redraw the display
                lock (ActionsForTick) { ActionsForTick.Enqueue("RefreshGrid"); }
            }
            else if (e.ClickedItem.Text == "Copy Highlighted to All Selected")
            {
                // Same copy as above, but values are only changed locally and marked with
                // EDIT_IMAGE, so "Write Any Pending" can send them later.
                Node SourceNode = TreeGrid.FocusedNode;
                MemberDataClass SourceMem = SourceNode.Tag as MemberDataClass;

                foreach (Node Target in TreeGrid.NodesSelection)
                {
                    MemberDataClass Mem = Target.Tag as MemberDataClass;
                    if (Mem == null) continue;
                    SourceMem.Value.CopyTo(Mem.Value);
                    Target.ImageId = EDIT_IMAGE;
                }

                // Redraw the display
                lock (ActionsForTick) { ActionsForTick.Enqueue("RefreshGrid"); }
            }
            else if (e.ClickedItem.Text == "Null PV")
            {
                // The form is given this device. The grid redraw is queued for the next Tick.
                NullForm = new Gui_Controllers.NullPvForm(this);
                NullForm.Show();
                lock (ActionsForTick) { ActionsForTick.Enqueue("RefreshGrid"); }
            }
            else if (e.ClickedItem.Text == "Write Any Pending")
            {
                // Walks the three node levels below the root. In both groupings the third level
                // holds member nodes, so marked edits are found either way. Each is written on its
                // own, and its write reply triggers a readback.
                foreach (Node RootNode in TreeGrid.Nodes)
                {
                    foreach (Node RowNode in RootNode.Nodes)
                    {
                        foreach (Node MemberNode in RowNode.Nodes)
                        {
                            if (MemberNode.ImageId == EDIT_IMAGE)
                            {
                                MemberDataClass Mem = MemberNode.Tag as MemberDataClass;
                                WriteSingle(Mem, EditWriteResponse);
                            }
                        }
                    }
                }

                // Redraw the display
                lock (ActionsForTick) { ActionsForTick.Enqueue("RefreshGrid"); }
            }
            else if (e.ClickedItem.Text == "Default this object to factory settings")
            {
                // Only works on an instance row. Member nodes and grouping nodes have no
                // ClassDataClass tag and return here.
                Node SelectedNode = TreeGrid.FocusedNode;
                ClassDataClass CI = SelectedNode.Tag as ClassDataClass;
                if (CI == null) return;

                // A throwaway member object, not part of the model, carries the write: member 255
                // of the focused instance, USINT value 1. Its reply goes to ClassDefaultResponse.
                MemberDataClass DefaultWriteMember = new MemberDataClass();
                DefaultWriteMember.ClassId = CI.ClassId;
                DefaultWriteMember.Instance = CI.Instance;
                DefaultWriteMember.MemberId = 255;
                DefaultWriteMember.DataType = "USINT";
                DefaultWriteMember.Value.DataType = "USINT";
                DefaultWriteMember.Value.Byte = 1;
                DefaultWriteMember.Device = this;
                WriteSingle(DefaultWriteMember, ClassDefaultResponse);

                // Queue an event to redraw it in 10 ticks
                lock (DelayedActionQueue)
                {
                    // A countdown of 10 makes the class reread on the eleventh DelayedAction_Tick,
                    // so the grid shows the values the device holds afterwards.
                    Talvevan.Services.DelayedActionClass DA = new Talvevan.Services.DelayedActionClass();
                    DA.Action = "RefreshClass";
                    DA.Count = 10;
                    DA.ClassInstance = CI;
                    DelayedActionQueue.Enqueue(DA);
                }
            }
        }

        private void ClassDefaultResponse(Transaction Trans)
        {
        }


        /// <summary>
        /// Builds the menu for the focused node. A node with children and no parent (a class root)
        /// gets an empty menu. Any other node with children (an instance row or member group) gets
        /// the three instance-level items. Leaves get the online or offline set, plus "Null PV"
        /// when the name cell contains "Process Value". For example, a focused leaf named "Process
        /// Value 2" on an online device in "Parameter: All Instances" grouping gets six items.
        /// </summary>
        private void BuildRightClickPopopMenu(ContextMenuStrip Menu)
        {
            Menu.Items.Clear();

            // Add any special options based upon the highlighted object
            if (TreeGrid != null)
            {
                if (TreeGrid.FocusedNode != null)
                {
                    Node Nd = TreeGrid.FocusedNode;
                    if (Nd.HasChildren)
                    {
                        if (Nd.Parent == null)
                        {
                            // No right click options for a device
                            return;
                        }

                        Menu.Items.Add("Refresh RW Parameters");
                        Menu.Items.Add("Write Any Pending");
                        Menu.Items.Add("Default this object to factory settings");
                        return;
                    }
                }
            }
            
            // Show this submenu options only if it is attached online
            if (DeviceInfo.Mode == "OnLine")
            {
                // Reads and writes need a live connection, so these items only appear for an
                // online device. Offline, only the local copy between instances is offered.
                Menu.Items.Add("Add To Live Watch");
                Menu.Items.Add("Refresh RW Parameters");
                Menu.Items.Add("Write Any Pending");
                if( GroupMethod == "Parameter: All Instances")
                {
                    Menu.Items.Add("Write Highlighted to All Selected");
                    Menu.Items.Add("Copy Highlighted to All Selected");
                }
            }
            else
            {
                if( GroupMethod == "Parameter: All Instances")
                    Menu.Items.Add("Copy Highlighted to All Selected");
            }

            // Add any special options based upon the highlighted object
            if (TreeGrid != null)
            {
                Node Nd = TreeGrid.FocusedNode;
                if (Nd != null)
                {
                    // Reads cell 0 (the displayed name), not the member's Name, so instance
                    // suffixes such as "Process Value 2" still match.
                    string ND1 = Nd[0].ToString();;
                    if (ND1.Contains("Process Value"))
                        Menu.Items.Add("Null PV");
                }
            }
        }
        /// <summary>
        /// Fills every cell except Name and Status for one member node. Class and Member are shown
        /// in decimal and hex: class 20 and member 34 appear as "20  0x14" and "34  0x22". The
        /// enumeration cell is only filled for ENUM members. COE Index shows "0x0000" when the
        /// member has no parent instance.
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
            if(MemberData.ParentClassInstance == null)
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
        /// Updates only the Value and Enumeration cells of existing nodes and never adds or removes
        /// nodes, so it stays cheap enough to run on every pending refresh. The casts expect the
        /// node layout built for the current GroupMethod; ChangeGroupBy keeps the two in step by
        /// rebuilding.
        /// </summary>
        private void RefreshTreeGrid()
        {
            if (TreeGrid == null) return;

            foreach (Node RootNode in TreeGrid.Nodes)
            {
                ClassInfoClass Cl = (ClassInfoClass)RootNode.Tag;

                if (GroupMethod == "Parameter: All Instances")
                {
                    foreach (Node RowNode in RootNode.Nodes)
                    {
                        foreach (Node ColNode in RowNode.Nodes)
                        {
                            MemberDataClass MemberData = (MemberDataClass)ColNode.Tag;
                            if (MemberData.DisplayLevel > ParameterDisplayLevel) continue;
                            ColNode[COL_VALUE] = MemberData.Value.String;
                            if (MemberData.DataType == "ENUM")
                                ColNode[COL_ENUM] = MemberData.Value.EnumString;
                        }
                    }
                }
                else
                {
                    foreach (Node RowNode in RootNode.Nodes)
                    {
                        ClassDataClass CI = (ClassDataClass)RowNode.Tag;
                        foreach (Node ColNode in RowNode.Nodes)
                        {
                            MemberDataClass MemberData = (MemberDataClass)ColNode.Tag;
                            if (MemberData.DisplayLevel > ParameterDisplayLevel) continue;
                            ColNode[COL_VALUE] = MemberData.Value.String;
                            if (MemberData.DataType == "ENUM")
                                ColNode[COL_ENUM] = MemberData.Value.EnumString;
                         }
                    }
                }
            }

            TreeGrid.Refresh();
        }

        /// <summary>
        /// Opens or creates a tab named "&lt;model&gt;_&lt;serial&gt;", for example "ABC_17". It
        /// shows a read-mode transfer form, builds the grid, and queues "ReadEverything" so the
        /// full read starts from the next Tick rather than here. Any exception is swallowed.
        /// </summary>
        public void UploadDeviceToTab(TabControl TabCntrl )
        {
            try
            {
                // If the device model and serial number is not in the form of a tab, create one and select it
                String TabName = DeviceInfo.ModelNumber + "_" + DeviceInfo.SerialNumber.ToString();
                // If MyTabPage was already set from an earlier call, the creation branch is
                // skipped and that page is reused even when no tab text matches.
                foreach (TabPage TabPg in TabCntrl.TabPages)
                {
                    if (TabPg.Text == TabName)
                    {
                        MyTabPage = TabPg;
                    }
                }
                if (MyTabPage == null)
                {
                    TabCntrl.TabPages.Add(TabName);
                    foreach (TabPage TabPg in TabCntrl.TabPages)
                    {
                        if (TabPg.Text == TabName)
                        {
                            MyTabPage = TabPg;
                        }
                    }
                }

                // Show a transfer pane form
                TransferForm = new Talvevan.Gui_Controllers.TransferStatusForm(WatbusDictionary);
                TransferForm.SetupPerDevice(this);
                TransferForm.Mode = "Read";
                TransferForm.Show();

                TabCntrl.SelectedTab = MyTabPage;

                TreeGrid = BuildTreeGrid(MyTabPage);
                TreeGrid.Tag = this;

                MyTabPage.Tag = TreeGrid;

                MyTabControl = TabCntrl;

                // Add instructions to read all members of each of this devices classes
                // The method adds them to a Queue that is processed when the device
                // Action Queue is processed
                lock (ActionsForTick) { ActionsForTick.Enqueue("ReadEverything"); }
            }
            catch
            { }

        }

        /// <summary>
        /// Writes the model behind a tab to this device. The source can be another device, for
        /// example one loaded from CSV, while the target address comes from this device. Only
        /// members that are both "RW" and saveable are sent, as WriteRandom batches. A final
        /// end-marker read closes the progress form.
        /// </summary>
        public void WriteTabToDevice(TabPage TabPage)
        {
            TreeListView TreeGrid = (TreeListView)TabPage.Tag;
            DeviceClass SourceDevice = (DeviceClass)TreeGrid.Tag;

            List<WatbusAttributes> WList = new List<WatbusAttributes>();

            //Create the dialog form and position it relative to the main window
            TransferForm = new Talvevan.Gui_Controllers.TransferStatusForm(WatbusDictionary);
            TransferForm.SetCaption(DeviceInfo.ModelNumber);
            TransferForm.Mode = "Write";

            foreach (ClassInfoClass Cl in SourceDevice.ClassesInfo)
            {
                foreach (ClassDataClass CI in Cl.ClassData)
                { 
                    // If this class does not have any writeable attributes go on to the next
                    bool HasWriteable = DoesClassHaveWriableEntries(CI);
                    if (!HasWriteable)
                        continue;
                    
                    // The transfer form is told about each instance up front so
                    // WriteRandomResponse progress can be matched against it.
                    TransferForm.AddSingleClassInstance(CI.ClassId, CI.Instance);
              
                    foreach (MemberDataClass Mem in CI.MemberData)
                    {
                        if (Mem.Access != "RW") continue;
                        if (!Mem.Saveable) continue;
                        
                        WatbusAttributes Attr = new WatbusAttributes();
                        Attr.ClassId = Mem.ClassId;
                        Attr.MemberId = Mem.MemberId;
                        Attr.Instance = Mem.Instance;
                        // The value's wire type selects which typed view of the value is sent.
                        // Unknown skips the member, because continue in this switch moves on to
                        // the next member. The three integer types share UInt32, and CMI values
                        // are copied as class, member and instance.
                        Attr.Representation = (DataRepresentation)Mem.Value.WatbusDataType;

                        switch (Attr.Representation)
                        {
                            case DataRepresentation.Unknown: continue;
                            case DataRepresentation.WIDE_ENUM:
                                Attr.ValueAsLong = Mem.Value.EnumValue;
                                break;

                            case DataRepresentation.UWORD:
                                Attr.ValueAsLong = Mem.Value.UInt16;
                                break;
                            case DataRepresentation.WORD:
                                Attr.ValueAsLong = Mem.Value.UInt16;
                                break;
                            case DataRepresentation.FLOAT:
                                Attr.ValueAsFloat = Mem.Value.Float;
                                break;
                            case DataRepresentation.UBYTE:
                                Attr.ValueAsLong = Mem.Value.Byte;
                                break;
                            case DataRepresentation.STRING:
                                Attr.ValueAsString = Mem.Value.String;
                                break;
                            case DataRepresentation.UDINT:
                                Attr.ValueAsLong = Mem.Value.UInt32;
                                break;
                            case DataRepresentation.ULINT:
                                Attr.ValueAsLong = Mem.Value.UInt32;
                                break;
                            case DataRepresentation.DINT:
                                Attr.ValueAsLong = Mem.Value.UInt32;
                                break;
                            case DataRepresentation.CMI:
                                Cmi CMI = new Cmi();
                                CMI.ClassId = Mem.Value.CMI.Class;
                                CMI.MemberId = Mem.Value.CMI.Member;
                                CMI.InstanceId = Mem.Value.CMI.Instance;
                                Attr.ValueAsCmi = CMI;
                                break;
                            default:
                                break;
                        }
                        WList.Add(Attr);
                        // A batch is sent once it exceeds 30 attributes, so each request carries
                        // 31. Seventy writable members go out as 31, 31 and then 8 in the leftover
                        // send.
                        if (WList.Count > 30)
                        {
                            WriteRandom(WList);
                            WList = new List<WatbusAttributes>();
                        }
                    }
                }
            }

            // Process leftovers
            if (WList.Count > 0)
                WriteRandom(WList);

            // tell the end of file it has been the program has transfered the entire file
            EndMarkerTransaction();

            TransferForm.Show();
        }

        /// <summary>
        /// Same selection of instances as WriteTabToDevice, but each instance with writable members
        /// is queued whole and the 60 ms timer sends one instance per tick. Forty queued instances
        /// take about 2.4 s to send (40 × 60 ms), which spreads the load on the device.
        /// </summary>
        public void WriteTabToDeviceQueued(TabPage TabPage)
        {
            TreeListView TreeGrid = (TreeListView)TabPage.Tag;
            DeviceClass SourceDevice = (DeviceClass)TreeGrid.Tag;
            
            //Create the dialog form and position it relative to the main window
            TransferForm = new Talvevan.Gui_Controllers.TransferStatusForm(WatbusDictionary);
            TransferForm.SetCaption(DeviceInfo.ModelNumber);
            TransferForm.Mode = "Write";
            TransferForm.ClearList();

            // Place each class and instance into a write queue, this processes the write
            // a bit slower than the efficiency method, but gives the different component
            // enough time to prevent them from running out of processing time at the cost
            // of overall load time

            foreach (ClassInfoClass Cl in SourceDevice.ClassesInfo)
            {
                foreach (ClassDataClass CI in Cl.ClassData)
                {
                    // If this class does not have any writeable attributes go on to the next
                    bool HasWriteable = DoesClassHaveWriableEntries(CI);
                    if (!HasWriteable)
                        continue;

                    // Locked because the timer's WorkWriteQueue dequeues from the same queue.
                    lock (ClassWriteQueue)
                    {
                        ClassWriteQueue.Enqueue(CI);
                    }
                    TransferForm.AddSingleClassInstance(CI.ClassId, CI.Instance);
                }
            }

            TransferForm.Show();
            WriteQueueTimer.Enabled = true;
        }

        private void WorkWriteQueue()
        {
            ClassDataClass CI;
            List<WatbusAttributes> WList = new List<WatbusAttributes>();

            // The count is read outside the lock and the dequeue happens inside it.
            if (ClassWriteQueue.Count > 0)
            {
                lock (ClassWriteQueue)
                {
                    CI = ClassWriteQueue.Dequeue();
                }
            }
            else return;

            // Members are filtered and converted exactly as in WriteTabToDevice, with the same
            // 31-attribute batching. Changes to the type mapping need to be made in both places.
            foreach (MemberDataClass Mem in CI.MemberData)
            {
                if (Mem.Access != "RW") continue;
                if (!Mem.Saveable) continue;

                WatbusAttributes Attr = new WatbusAttributes();
                Attr.ClassId = Mem.ClassId;
                Attr.MemberId = Mem.MemberId;
                Attr.Instance = Mem.Instance;
                Attr.Representation = (DataRepresentation)Mem.Value.WatbusDataType;

                switch (Attr.Representation)
                {
                    case DataRepresentation.Unknown: continue;
                    case DataRepresentation.WIDE_ENUM:
                        Attr.ValueAsLong = Mem.Value.EnumValue;
                        break;

                    case DataRepresentation.UWORD:
                        Attr.ValueAsLong = Mem.Value.UInt16;
                        break;
                    case DataRepresentation.WORD:
                        Attr.ValueAsLong = Mem.Value.UInt16;
                        break;
                    case DataRepresentation.FLOAT:
                        Attr.ValueAsFloat = Mem.Value.Float;
                        break;
                    case DataRepresentation.UBYTE:
                        Attr.ValueAsLong = Mem.Value.Byte;
                        break;
                    case DataRepresentation.STRING:
                        Attr.ValueAsString = Mem.Value.String;
                        break;
                    case DataRepresentation.UDINT:
                        Attr.ValueAsLong = Mem.Value.UInt32;
                        break;
                    case DataRepresentation.ULINT:
                        Attr.ValueAsLong = Mem.Value.UInt32;
                        break;
                    case DataRepresentation.DINT:
                        Attr.ValueAsLong = Mem.Value.UInt32;
                        break;
                    case DataRepresentation.CMI:
                        Cmi CMI = new Cmi();
                        CMI.ClassId = Mem.Value.CMI.Class;
                        CMI.MemberId = Mem.Value.CMI.Member;
                        CMI.InstanceId = Mem.Value.CMI.Instance;
                        Attr.ValueAsCmi = CMI;
                        break;
                    default:
                        break;
                }
                // Once this call has taken the last queued instance, an end-of-write marker is
                // queued. Its reply finishes the progress form, runs any "WriteToFile=" action and
                // may trigger an autosave.
                WList.Add(Attr);
                if (WList.Count > 30)
                {
                    WriteRandom(WList);
                    WList = new List<WatbusAttributes>();
                }
            }

            // Process leftovers
            if (WList.Count > 0)
                WriteRandom(WList);

            // tell the end of file it has been the program has transfered the entire file
            if (ClassWriteQueue.Count == 0)
                EndOfWriteMarkerTransaction();
        }

        /// <summary>
        /// Returns true at the first member that is both "RW" and saveable, and false for an
        /// instance with no members.
        /// </summary>
        private bool DoesClassHaveWriableEntries(ClassDataClass ClassInstance)
        {
            foreach (MemberDataClass Attr in ClassInstance.MemberData)
            {
                if (Attr.Access != "RW") continue;
                if (!Attr.Saveable) continue;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Polls read-only ("R") members whose grid nodes are currently visible, at most once per
        /// second. Requests are batches of 31 Value reads, with the remainder sent last. Replies
        /// arrive through ReadRandomValueResponse, and RefreshGrid makes the next Tick show them.
        /// </summary>
        public void UpdateDisplayedReadOnlyParameters()
        {
            TimeSpan SinceLastUpdate = DateTime.Now - LastReadOnlyUpdateTime;
            if (SinceLastUpdate < TimeSpan.FromSeconds(1))
                return;

            // The stamp is set before the grid check, so a device without a grid also waits a full
            // second between attempts.
            LastReadOnlyUpdateTime = DateTime.Now;

            List<AttributeId> AttrSelector = new List<AttributeId>();
            AttrSelector.Add(AttributeId.Value);

            if (TreeGrid == null) return;

            List<Cmi> ClassDataList = new List<Cmi>();

            foreach (ClassInfoClass CL in ClassesInfo)
            {
                foreach (ClassDataClass CI in CL.ClassData)
                {
                    foreach (MemberDataClass Mem in CI.MemberData)
                    {
                        if (Mem.TreeNode == null) continue;

                        // If it is visible, add it to the list
                        if (Mem.TreeNode.IsVisible())
                        {
                            // Only members marked "R" are polled. "RW" values change only through
                            // edits, writes and explicit refreshes.
                            if (Mem.Access == "R")
                            {
                                // We have something to process
                                Cmi Cmi = new Cmi();
                                Cmi.ClassId = Mem.ClassId;
                                Cmi.MemberId = Mem.MemberId;
                                Cmi.InstanceId = Mem.Instance;

                                // Add this to the list to update
                                ClassDataList.Add(Cmi);
                                if (ClassDataList.Count > 30)
                                {
                                    ReadRandom(ClassDataList, AttrSelector, ReadRandomValueResponse);
                                    ClassDataList = new List<Cmi>();
                                }
                            }
                        }
                    }
                }
            }

            if (ClassDataList.Count > 0)
                ReadRandom(ClassDataList, AttrSelector, ReadRandomValueResponse);

            RefreshGrid = true;
        }

        /// <summary>
        /// Fills Member from one CSV row, locating each field through the header's column names, so
        /// column order in the file may differ from WriteToFile's. Returns null for rows under 13
        /// fields, for rows containing "Emum2Test", and for any row that fails to parse, after
        /// showing the exception. A header lacking one of the required names makes IndexOf return
        /// -1, so every row fails.
        /// </summary>
        private MemberDataClass ParseFileLine(MemberDataClass Member, string Line, string Header)
        {
            // This code relies on the correct versions before being used. The object needs the validated code
            // array format to perform any further processing.
            try
            {
                List<string> Data  = Header.Split(',').ToList();

                List<string>CsvParsedLine = Line.Split(',').ToList();

                if (CsvParsedLine.Count < 13) return null;

                if (Line.Contains("Emum2Test"))
                    return null;

                // Pull in the data from the file
                string Name = CsvParsedLine[Data.IndexOf("Name")];
                // Only Name, Value, Access, DataType, Class, Instance and Member are applied
                // below. The saveable flag comes from the dictionary, not from the file.
                string ValueString = CsvParsedLine[Data.IndexOf("Value")];
                string Access = CsvParsedLine[Data.IndexOf("Access")];
                string DataType = CsvParsedLine[Data.IndexOf("DataType")];
                string ClassId = CsvParsedLine[Data.IndexOf("Class")];
                string Instance = CsvParsedLine[Data.IndexOf("Instance")];
                string MemberId = CsvParsedLine[Data.IndexOf("Member")];
                string CoeIndex = CsvParsedLine[Data.IndexOf("CoeIndex")];
                string CoeSubindex = CsvParsedLine[Data.IndexOf("CoeSubIndex")];

                String EnumsListAsString = "";
                Int32 Col = Data.IndexOf("EnumList");
                // EnumList is optional: headers without it give -1, and short rows leave the list
                // empty instead of failing.
                if (Col > 0 && CsvParsedLine.Count > Col)
                    EnumsListAsString = CsvParsedLine[Col];

                // Add them into the object
                if (ClassId.ToUpper().Contains("0X"))
                    Member.ClassId = Convert.ToByte(ClassId, 16);
                else
                    Member.ClassId = Convert.ToByte(ClassId);

                // Class and member ids accept decimal or 0x-prefixed hex: "0x14" and "20" both
                // give 20. Values above 255 throw and the row is rejected. Instance below is
                // decimal only.
                if (MemberId.ToUpper().Contains("0X"))
                    Member.MemberId = Convert.ToByte(MemberId, 16);
                else
                    Member.MemberId = Convert.ToByte(MemberId);

                Member.Name = Name;
                Member.Access = Access;
                Member.DataType = DataType;

                // Get this class's save value. Needs to be forced because there are embedded bugs
                // E.G. Class 68 and 69 would otherwise be marked saveable when they are not
                Member.Saveable = WatbusDictionary.GetMemberSaveable(Member.ClassId, Member.MemberId);

                // The class name is taken from the dictionary rather than the file's ClassName
                // column.
                Member.Instance = Convert.ToByte(Instance);
                Member.ClassName = WatbusDictionary.GetClassName(Member.ClassId);

                // Add the value
                Member.Value.LoadViaTextValue(Member.ClassId, Member.MemberId, ValueString);
                // The value text is parsed with the class and member known, then the saved enum
                // list is attached so ENUM members can show and edit names offline.
                Member.Value.LoadEnumListFromString(EnumsListAsString);
                return Member;
            }
            catch (Exception E)
            {
                MessageBox.Show("Exception: " + E.ToString());
                return null;
            }
        }                                                    
        
        private void TreeGrid_Click(object sender, System.EventArgs e)
        {
           
        }

        private void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            // Double-click and Enter both open the edit form for the first selected node.
            TreeListView TreeGrid = (TreeListView)sender;
            OpenEditForm(TreeGrid);
        }

        private void TreeGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                TreeListView TreeGrid = (TreeListView)sender;
                OpenEditForm(TreeGrid);
            }
        }

        /// <summary>
        /// Opens the edit form only for the first selected node, and only when it holds an "RW"
        /// member. The form gets the node, the current value and ids, and the enum choices for ENUM
        /// members. Its callback, EditResponse, decides between a local edit and a device write.
        /// </summary>
        public void OpenEditForm(TreeListView TreeGrid)
        {
            if (TreeGrid.NodesSelection.Count < 1) return;
            
            if (TreeGrid.NodesSelection[0].Tag is MemberDataClass)
            {
                MemberDataClass Mem = (MemberDataClass)TreeGrid.NodesSelection[0].Tag;
                if (Mem.Access == "RW")
                {
                    EditForm = new Gui_Controllers.EditParameterForm();
                    EditForm.StartPosition = FormStartPosition.CenterScreen;
                    EditForm.MemberNode = TreeGrid.NodesSelection[0];

                
                    EditForm.textBoxParameterName.Text = Mem.Name;
                    EditForm.textBoxValue.Text = Mem.Value.String;
                    EditForm.textBoxDataType.Text = Mem.DataType;
                    EditForm.textBoxClassId.Text = Mem.ClassId.ToString();
                    EditForm.textBoxMemberId.Text = Mem.MemberId.ToString();
                    EditForm.textBoxInstance.Text = Mem.Instance.ToString();
                  
                    if (Mem.DataType == "ENUM")
                    {
                        EditForm.comboBoxEnum.Visible = true;
                        EditForm.labelEnum.Visible = true;
                        Mem.Value.FillComboBoxWithEnums(EditForm.comboBoxEnum);
                        EditForm.comboBoxEnum.Text = Mem.Value.EnumString;
                    }
                    else
                    {
                        EditForm.comboBoxEnum.Visible = false;
                        EditForm.labelEnum.Visible = false;
                    }
                    
                    EditForm.ValueChangeCallback = EditResponse;
                    EditForm.Mode = DeviceInfo.Mode;
                    EditForm.Show();
                }
            }    
        }

        /// <summary>
        /// Called by the edit form. The edited node is marked at once and shows the new text. "All"
        /// applies the new text to the same member id in every instance of the parent class;
        /// otherwise only this member changes. With Target "WriteToDevice" each changed member is
        /// written, otherwise the change stays local. In the "All" case only the edited node gets
        /// EDIT_IMAGE, so a later "Write Any Pending" sends just that one.
        /// </summary>
        private void EditResponse(string NewValueString, Node MemberNode, string Target, string InstancesTargeted)
        {
            MemberDataClass Mem = (MemberDataClass)MemberNode.Tag;
            MemberNode[COL_VALUE] = NewValueString;
            MemberNode.ImageId = EDIT_IMAGE;

            if (InstancesTargeted == "All")
            {
                ClassDataClass ParentInstance = Mem.ParentClassInstance;
                ClassInfoClass ParentClass = ParentInstance.ParentClass;
          
                foreach (ClassDataClass CI in ParentClass.ClassData)
                {
                    MemberDataClass TargetMem = CI.MemberData.Find(M => M.MemberId == Mem.MemberId);
                    TargetMem.Value.LoadViaTextValue(TargetMem.ClassId, TargetMem.MemberId, NewValueString);
                    
                    if (TargetMem.DataType == "ENUM")
                        TargetMem.TreeNode[COL_ENUM] = TargetMem.Value.EnumString;
             
                    if( Target == "WriteToDevice" )
                    {
                        WriteSingle(TargetMem, EditWriteResponse);                       
                    }
                }
            }
            else
            {
                // The text is parsed into the typed value so later writes and CSV saves carry the
                // edited value rather than just the displayed string.
                Mem.Value.LoadViaTextValue(Mem.ClassId, Mem.MemberId, NewValueString);
                
                if (Mem.DataType == "ENUM")
                    MemberNode[COL_ENUM] = Mem.Value.EnumString;

                if (Target == "WriteToDevice")
                {
                    WriteSingle(Mem, EditWriteResponse);    
                }
            }

            // Update when the next refresh happens
            RefreshGrid = true;
        }

        /// <summary>
        /// On a write reply the member's node shows WRITTEN_IMAGE and the value is read back. The
        /// readback passes through CaptureResponseShim, so the grid ends up showing what the device
        /// actually holds. The member must have a tree node.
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
                
                ReadSingle(Trans.MemberDataObject, EditReadbackResponse);
            }
        }

        /// <summary>
        /// Clears the mark and sets the status text once the readback arrives, ending the edit,
        /// write and confirm cycle.
        /// </summary>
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

        public void UploadToGrid(DataGridView Grid)
        {
            // Add instructions to read all members of each of this devices classes
            ActionsForTick.Enqueue("ReadEverything");
        }

        private void AutoCorrectTab(CommonTools.TreeListView Grid)
        {
        }

        /// <summary>
        /// Compares exact strings, so a case difference between the file's datatype and the
        /// dictionary's counts as a mismatch.
        /// </summary>
        private bool ValidateDatatypeWithDictionary(byte Class, byte Member, string DataTypeInQuestion)
        {
            string DictionaryType = WatbusDictionary.GetMemberDataType(Class, Member);

            if (DictionaryType != DataTypeInQuestion)
            {
                string ErrPart1 = WatbusDictionary.GetClassName(Class) + ":" + WatbusDictionary.GetMemberName(Class, Member);
                
                return false;
            }
            else
                return true;
        }
        private bool ValidateAccessWithDictionary(byte Class, byte Member, string AccessInQuestion)
        {
            string DictionaryType = WatbusDictionary.GetMemberAccess(Class, Member);

            if (DictionaryType != AccessInQuestion)
            {
                string ErrPart1 = WatbusDictionary.GetClassName(Class) + ":" + WatbusDictionary.GetMemberName(Class, Member);
                
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Builds a single-member read. It does nothing for a null member, an offline device or a
        /// missing manager. The reply goes to CaptureResponseShim to update the model and to
        /// CallBack for the caller's follow-up. MemberDataObject lets callbacks reach the member
        /// and its node.
        /// </summary>
        public void ReadSingle(MemberDataClass Member, Callback CallBack)
        {
            if (Member == null) return;
            if (DeviceInfo.Mode == "OffLine") return;
            if (TransManagerRef == null) return;
            Transaction Trans = new Transaction();
            Trans.Command = "ReadSingle";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = Member.ClassId;
            Trans.Member = Member.MemberId;
            Trans.Instance = Member.Instance;
            Trans.Device = this;
            Trans.MemberDataObject = Member;
            Trans.EcatDevice = EtherCATDevice;
            if(Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = CallBack;
            Trans.SystemCallback = CaptureResponseShim;
            TransManagerRef.QueueRequest(Trans);
        }
    
        // intermediate response handler to propogate the data from the transaction manager to the
        // local device and then pass it along to the caller of the original request
        private void CaptureResponseShim(Transaction Trans)
        {
            // Turns every returned point into a ComplexValue that knows the dictionary, so types
            // and enums decode, and stores it. Points for members not in the model are dropped by
            // AddReceivedDataToDevice.
            if (Trans.PointsList == null)
                return;

            foreach (CmiPoint Point in Trans.PointsList)
            {
                ComplexValue TVal = new ComplexValue();
                TVal.WatbusDictionaryRef = WatbusDictionary;
                TVal.LoadViaCmiPoint(Point);
                AddReceivedDataToDevice(Point.Class, Point.Member, Point.Instance, TVal);
            }
        }

        #region DataWrites
        /// <summary>
        /// Builds a single-member write. Every typed view of the value (float, byte, 32-bit,
        /// 16-bit, string and CMI) is copied together with DataType, so the transaction carries the
        /// value in each form. There is no SystemCallback, so the model is only refreshed by a
        /// later read such as the readback in EditWriteResponse.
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
            Trans.ULongValue = Member.Value.UInt32;
            Trans.UWordValue = Member.Value.UInt16;

            Trans.DataType = Member.Value.DataType;
            Trans.StringValue = Member.Value.String;

            Trans.CmiValue.ClassId = Member.Value.CMI.Class;
            Trans.CmiValue.MemberId = Member.Value.CMI.Member;
            Trans.CmiValue.InstanceId = Member.Value.CMI.Instance;

            Trans.MemberDataObject = Member;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = CallBack;
            // Without a manager the write is dropped silently.
            if (TransManagerRef != null)
                TransManagerRef.QueueRequest(Trans); 
        }
        #endregion 
     
        #region ClassDataAccess
        public void ReadClass(ClassDataClass ClassEntry)
        {
            // Convenience overloads that all end in the four-argument ReadClass.
            ReadClass(ClassEntry.ClassId, ClassEntry.CoeIndex, ClassEntry.Instance);
        }

        public void ReadClass(ClassDataClass ClassEntry, Callback UserCallback)
        {
            ReadClass(ClassEntry.ClassId, ClassEntry.CoeIndex, ClassEntry.Instance, UserCallback);
        }

        public void ReadClass(byte ClassId, UInt16 CoeIndex, byte Instance)
        {
            ReadClass(ClassId, CoeIndex, Instance, null);
        }
       
        /// <summary>
        /// Reads one whole class instance. The reply is seen both by ClassReadResponse, which
        /// counts it and advances the transfer form, and by CaptureResponseShim. Both store the
        /// points in the model. UserCallback lets callers such as ReadClassOptimally chain their
        /// own work.
        /// </summary>
        public void ReadClass(byte ClassId, UInt16 CoeIndex, byte Instance, Callback UserCallback)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Instance = Instance;
            Trans.Class = ClassId;
            Trans.ReadCallback = ClassReadResponse;
            Trans.SystemCallback = CaptureResponseShim;
            Trans.UserCallback = UserCallback;
            Trans.Device = this;
            bool TemporaryReplies = false;
            Trans.Address = DeviceInfo.Zone;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            // TemporaryReplies is fixed at false, so PriorityWrite is always 1 here.
            Trans.PriorityWrite = (byte)(TemporaryReplies ? 0 : 1);
            TotalClassRequests++;
            if (TransManagerRef != null)
                TransManagerRef.QueueRequest(Trans); 
        }

        /// <summary>
        /// Counts the response, stores each point, and advances the transfer form once per point
        /// while it is visible. An instance read as several requests therefore advances progress
        /// several times.
        /// </summary>
        private void ClassReadResponse(Transaction Trans)
        {
            if (Trans.PointsList == null) return;
            TotalClassResponses++;

            foreach (CmiPoint Point in Trans.PointsList)
            {
                // Place value in Dashboard
                ComplexValue TVal = new ComplexValue();
                TVal.WatbusDictionaryRef = WatbusDictionary;
                TVal.LoadViaCmiPoint(Point);
                AddReceivedDataToDevice(Point.Class, Point.Member, Point.Instance, TVal);

                if (TransferForm != null)
                    if (TransferForm.Visible) TransferForm.UpdateProgress(Point.Class, Point.Instance);
            }
        }

        private void ReadClassInRandomChunks(ClassDataClass ClassInstance)
        {
            ReadClassInRandomChunks(ClassInstance, null);
        }

        /// <summary>
        /// Splits an instance's members into ReadRandom requests of exactly 30 Value reads, with
        /// the remainder last: 75 members become 30, 30 and 15. Used for instances with more than
        /// 30 members, where one class read would be large.
        /// </summary>
        private void ReadClassInRandomChunks(ClassDataClass ClassInstance, Callback UserHandler)
        {
            // Get a list of all the parameters in the requested class/instance 
            List<AttributeId> AttrSelector = new List<AttributeId>();
            AttrSelector.Add(AttributeId.Value);

            // Chuck them into multiple readrandom requestss
            List<Cmi> RequestList = new List<Cmi>();
            int Chunk;
            Chunk = 0;

            foreach(MemberDataClass M in ClassInstance.MemberData)
            {
                Cmi C = new Cmi();
                C.ClassId = M.ClassId;
                C.MemberId = M.MemberId;
                C.InstanceId = M.Instance;
                
                RequestList.Add(C);

                Chunk++;
                if (Chunk >= 30)
                {
                    ReadRandom(RequestList, AttrSelector, ReadRandomValueResponse, UserHandler);
                    Chunk = 0;
                    RequestList = new List<Cmi>();
                }
            }

            // Process any leftovers
            if (RequestList.Count > 0)
                ReadRandom(RequestList, AttrSelector, ReadRandomValueResponse, UserHandler);
        }

        /// <summary>
        /// Batches are sent once they exceed 30, so each carries 31: 62 members go out as 31 and
        /// 31, and the leftover check then finds nothing to send.
        /// </summary>
        public void ReadListOfMembers(List<MemberDataClass> List)
        {
            // Get a list of all the parameters in the requested class/instance 
            List<AttributeId> AttrSelector = new List<AttributeId>();
            AttrSelector.Add(AttributeId.Value);

            // Chuck them into multiple readrandom requestss
            List<Cmi> RequestList = new List<Cmi>();
            foreach (MemberDataClass M in List)
            {
                Cmi C = new Cmi();
                C.ClassId = M.ClassId;
                C.MemberId = M.MemberId;
                C.InstanceId = M.Instance;

                RequestList.Add(C);
                if (RequestList.Count > 30)
                {
                    ReadRandom(RequestList, AttrSelector, ReadRandomValueResponse);
                    RequestList = new List<Cmi>();
                }
            }

            // Process leftovers
            if (RequestList.Count > 0)
                ReadRandom(RequestList, AttrSelector, ReadRandomValueResponse);
        }


        /// <summary>
        /// Reads the listed attributes of arbitrary class/member/instance triples in one request.
        /// The reply goes to ResponseHandler and to CaptureResponseShim, and UserResponseHandler
        /// lets a caller follow up. It counts toward TotalClassRequests even when no manager is
        /// present.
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
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            TotalClassRequests++;
            if (TransManagerRef != null)
                TransManagerRef.QueueRequest(Trans);
        }

        public void ReadRandom(List<Cmi> RequestList, List<AttributeId> AttributeList, Callback ResponseHandler)
        {
            ReadRandom(RequestList, AttributeList, ResponseHandler, null);
        }

        // Access the updated values from the device
        public void ReadRandomValueResponse(Transaction Trans)
        {
            // Reuses ClassReadResponse, so random reads count as class responses and advance the
            // transfer form in the same way.
            ClassReadResponse(Trans);
        }

        public void WriteRandom(List<WatbusAttributes> WriteList)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "WriteRandom";
            Trans.WriteRandomItemsList = WriteList;
            Trans.ReadCallback = WriteRandomResponse;
            Trans.CoeIndex = 0;
            Trans.Device = this;
            Trans.Address = DeviceInfo.Zone;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;

            // TransManagerRef is used without a check, so it must be set before WriteTabToDevice
            // or the write queue reaches this point.
            TotalWriteRandomRequests++;
            
            // Place in a queue to write per options
            TransManagerRef.QueueRequest(Trans);
        }

        private void WriteRandomResponse(Transaction Trans)
        {
            // On success, progress advances once per written attribute, so an instance with 31
            // attributes in one batch advances 31 times. Any other State only raises the failure
            // count.
            if (Trans.State == "Success")
            {
                if (TransferForm != null)
                {
                    foreach (WatbusAttributes Attr in Trans.WriteRandomItemsList)
                    {
                        TransferForm.UpdateProgress((byte)Attr.ClassId, (byte)Attr.Instance);
                    }
                }
            }
            else
            {
                WriteRandomFails++;
            }
        }

        private void EndMarkerTransaction()
        {
            // Queued after all requests of a read transfer, as a ping read. Its reply ends the
            // transfer on the progress form and runs any pending "WriteToFile=" action.
            MemberDataClass Member = FindParamViaCMI(1, 1, 1);
            ReadSingle(Member, EndMarkerResponse);
        }

        private void EndMarkerResponse(Transaction Trans)
        {
            // "WriteToFile=params.csv" saves the freshly read model to params.csv and then clears
            // the action so it runs once.
            if (SecondAction.Contains("WriteToFile"))
            {
                String[] S = SecondAction.Split('=');
                string FileName = S[1];
                WriteToFile(FileName);
                SecondAction = "";
            }

            RefreshGrid = true;
            // TransferForm must exist here. ReadEverything is normally started by
            // UploadDeviceToTab, which creates it.
            TransferForm.Done(30);
        }

        private void EndOfWriteMarkerTransaction()
        {
            MemberDataClass Member = FindParamViaCMI(1, 1, 1);
            ReadSingle(Member, EndOfWriteMarkerResponse);
        }

        private void EndOfWriteMarkerResponse(Transaction Trans)
        {
            // Same closing steps as EndMarkerResponse, for a queued tab write. It also sends a
            // non-volatile save when Settings has autosave on.
            if (SecondAction.Contains("WriteToFile"))
            {
                String[] S = SecondAction.Split('=');
                string FileName = S[1];
                WriteToFile(FileName);
                SecondAction = "";
            }
            RefreshGrid = true;
            TransferForm.Done(30);

            // If auto-save is checked, save now.
            if (Settings != null)
                if (Settings.ParameterAutosave)
                    SendSaveNonVolatile();
        }
        #endregion

        #region GroupAccesss
        // Reads every class and and every instance in the Device.ClassesInfo list
        public void ReadEverything()
        {
            // Reads every instance of every class: instances with more than 30 members go through
            // random chunks, the rest through one class read. An instance with 31 members costs
            // two requests (30 + 1), and one with 30 costs one. The final end marker closes the
            // transfer.
            TotalClassResponses = 0;
            foreach (ClassInfoClass Class in ClassesInfo)
            {
                foreach (ClassDataClass CI in Class.ClassData)
                {
                    if (CI.MemberData.Count > 30)
                        ReadClassInRandomChunks(CI);
                    else
                        ReadClass(CI.ClassId, CI.CoeIndex, CI.Instance);
                }
            }
            EndMarkerTransaction();
        }
     
        public void ReadClassOptimally(byte ClassId, UInt16 CoeIndex, byte Instance)
        {
            // Find the Class Instance
            ClassDataClass CI = FindClassInstance(ClassId, Instance);
            if (CI == null) return;

            // The threshold here is 35, not 30, so instances of 31 to 35 members are read whole
            // here but in chunks by ReadEverything and the refresh menu.
            if (CI.MemberData.Count > 35)
                ReadClassInRandomChunks(CI);
            else
                ReadClass(CI.ClassId, CI.CoeIndex, CI.Instance);
        }

        public void ReadClassOptimally(byte ClassId, UInt16 CoeIndex, byte Instance, Callback UserHandler)
        {
            // Find the Class Instance
            ClassDataClass CI = FindClassInstance(ClassId, Instance);
            if (CI == null) return;

            if (CI.MemberData.Count > 35)
                ReadClassInRandomChunks(CI, UserHandler);
            else
                ReadClass(CI.ClassId, CI.CoeIndex, CI.Instance, UserHandler);
        }

        // This is a brute force way of recovering named enum lists
        private void ReadAllEnumLists()
        {
            // Sends one RequestEnumList per instance, so every instance's RW enum members are
            // asked for their named lists.
            foreach (ClassInfoClass Class in ClassesInfo)
            {
                foreach (ClassDataClass CI in Class.ClassData)
                {
                    RequestEnumList(CI);
                }
            }
        }

        public void ReadModelNumber()
        {
            // The reply is stored in the model by CaptureResponseShim and also copied into
            // DeviceInfo.ModelNumber by ModelNumberCallBack.
            MemberDataClass Member = FindParamViaCMI(1, 9, 1);
            ReadSingle(Member, ModelNumberCallBack);
        }

        public void ModelNumberCallBack(Transaction Trans)
        {
            // Place value in Dashboard
            DeviceClass ThisDev = Trans.Device;
            // Takes the string of the first returned point. Replies without points leave the model
            // number unchanged.
            if (ThisDev == null || Trans.PointsList == null || Trans.PointsList.Count == 0) return;
            ThisDev.DeviceInfo.ModelNumber = Trans.PointsList[0].StringValue;
        }
        public void SetModelNumber(string ModelNumber)
        {
            // Three high-priority writes that must stay in this order: class 1, member 15 set to
            // the key value, then the model string to member 9, then member 15 set back to 0. The
            // model write relies on being queued between the other two. None has a reply handler.
            if (TransManagerRef == null) return;

            // Enable edit
            Transaction Trans = new Transaction();
            Trans.Command = "WriteSingle";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = 1;
            Trans.Member = 15;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.UWordValue = 9357; // Key works to open the door
            Trans.DataType = "UWord";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;     // High Priority
            TransManagerRef.QueueRequest(Trans);

            // Write model
            Trans = new Transaction();
            Trans.Command = "WriteSingle";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = 1;
            Trans.Member = 9;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.StringValue = ModelNumber;
            Trans.DataType = "String";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;     // High Priority
            TransManagerRef.QueueRequest(Trans);

            // Disable Edit
            Trans = new Transaction();
            Trans.Command = "WriteSingle";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = 1;
            Trans.Member = 15;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.UWordValue = 0; // Slam the door
            Trans.DataType = "UWord";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;     // High Priority
            TransManagerRef.QueueRequest(Trans);
        }

        public void FullDefaults()
        {
            if (TransManagerRef == null) return;

            // One high-priority write of 31 to class 1, member 13, instance 1 as "WideEnum", with
            // no reply handler and no model update.
            Transaction Trans = new Transaction();
            Trans.Command = "WriteSingle";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = 1;
            Trans.Member = 13;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.UWordValue = 31; 
            Trans.DataType = "WideEnum";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;     // High Priority
            TransManagerRef.QueueRequest(Trans);
        }

        public void Reboot()
        {
            if (TransManagerRef == null) return;

            // Writes the string "reset" to class 1, member 50, instance 1 at high priority, with
            // no reply handler.
            Transaction Trans = new Transaction();
            Trans.Command = "WriteSingle";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = 1;
            Trans.Member = 50;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.StringValue = "reset";
            Trans.DataType = "String";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;     // High Priority
            TransManagerRef.QueueRequest(Trans);
        }

        public void ProcessClassList()
        {
            // Turns the discovered class ids into ClassInfoClass entries in ascending order. Ids
            // in the excluded feature set are skipped, as is class 69 on RMZ devices below
            // firmware major version 4. Existing classes are kept, so repeated calls add only new
            // ids. Sets ClassesKnown when done.
            if (DiscoverClassList == null) return;

            // Sort the list
            DiscoverClassList.Sort();

            foreach (int ClassId in DiscoverClassList)
            {
                // Some things just need to be kept in their place. This collects tehm up and drops them
                if (Talvevan.Services.FeatureSet.ExcludeClasses.Contains((byte)ClassId)) continue;

                // Class 69 is skipped on RMZ firmware older than version 4
                if( ClassId == 69)
                {
                    if( Type == "RMZ")
                    {
                        // Only the part before the first '.' counts: "3.10" gives 3, so class 69
                        // is skipped. A first field that is not a number throws here.
                        String[] Fields = DeviceInfo.FirmwareVersion.Split('.');
                        String VersionS = Fields[0];
                        int V = Convert.ToInt16(VersionS);
                        if (V < 4)
                            continue;
                    }                    
                }
                 
                // Build the tree for device
                ClassInfoClass Cl = ClassesInfo.Find(C => C.ClassId == ClassId);
                if (Cl == null)
                {    
                    Cl = new ClassInfoClass();
                    Cl.ClassId = (byte)ClassId;

                    // If we know anything about this class, go ahead and read it to set up
                    // the rest of the vars
                    ClassDetailsClass CD = WatbusDictionary.GetClassDetails(Cl.ClassId);
                    // Known classes take name, CoE base index, CoE offset and display level from
                    // the dictionary. Unknown ones get a name like "Class 150 ??" and display
                    // level 1, so they stay visible at the lowest detail setting.
                    if (CD != null)
                    {
                        Cl.Name = CD.ClassName;
                        Cl.CoeBaseIndex = CD.CoeIndex;
                        Cl.CoeOffset = CD.CoeOffset;
                        Cl.DisplayLevel = CD.DisplayLevel;
                    }
                    else
                    {
                        Cl.Name = "Class " + Cl.ClassId + " ??";
                        Cl.DisplayLevel = 1;
                    }
                    
                    ClassesInfo.Add(Cl);
                }
            }
            ClassesKnown = true;
        }

        /// <summary>
        /// Asks the device which instances a class has; the reply goes to ClassInstancesResponse.
        /// The class must already be in ClassesInfo when the reply arrives.
        /// </summary>
        public void RequestInstanceList(byte ClassId)
        {
            if (TransManagerRef == null) return;
            Transaction Trans = new Transaction();
            Trans.Command = "GetClassInstances";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = ClassId;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = ClassInstancesResponse;
            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Creates one ClassDataClass per reported instance and computes each instance's CoE index.
        /// On RMZ devices the firmware major version adjusts the list first. The class must already
        /// exist in ClassesInfo, because ProcessClassList has to run first. A second reply for the
        /// same class appends another set of instances.
        /// </summary>
        public void ClassInstancesResponse(Transaction Trans)
        {
            if (Trans.ListOfIntegers == null) return;
            Trans.ListOfIntegers.Sort();

            // The controller has some data that is wrong with respect to this
            // device. These are "phantom" parameters (SIM and PLS) and these must
            // be removed
            if (Type == "RMZ")
            {
                String[] Fields = DeviceInfo.FirmwareVersion.Split('.');
                String VersionS = Fields[0];
                int V = Convert.ToInt16(VersionS);

                // Phantom stuff
                if (Trans.Class == 192 || Trans.Class == 193 || Trans.Class == 194 ||
                   Trans.Class == 195 || Trans.Class == 198 || Trans.Class == 200 || Trans.Class == 224 ||
                   Trans.Class == 225 || Trans.Class == 226)
                {
                    // The listed classes are padded with consecutive instance numbers up to 36, 40
                    // or 48 entries for major versions 3, 2 and 1. On version 3, a reply of 1 to 4
                    // gains 5 to 36. An empty reply starts at 0 (-1 + 1) and gets 0 to 35.
                    if (VersionS == "3")
                    {
                        while (Trans.ListOfIntegers.Count < 36)
                        {
                            int LastIteratorVal = Trans.ListOfIntegers.Count == 0 ? -1 : Trans.ListOfIntegers.Last();
                            Trans.ListOfIntegers.Add(LastIteratorVal + 1);
                        }
                    }

                    if (VersionS == "2")
                    {
                        while (Trans.ListOfIntegers.Count < 40)
                        {
                            int LastIteratorVal = Trans.ListOfIntegers.Count == 0 ? -1 : Trans.ListOfIntegers.Last();
                            Trans.ListOfIntegers.Add(LastIteratorVal + 1);
                        }
                    }

                    if (VersionS == "1")
                    {
                        while (Trans.ListOfIntegers.Count < 48)
                        {
                            int LastIteratorVal = Trans.ListOfIntegers.Count == 0 ? -1 : Trans.ListOfIntegers.Last();
                            Trans.ListOfIntegers.Add(LastIteratorVal + 1);
                        }
                    }
                }

                // Remove bad INs on IPS
                if (Trans.Class == 68)
                {
                    // Below major version 4, class 68 is reduced to instance 1 only and class 69,
                    // below, to no instances at all.
                    if (V < 4)
                    {
                        Trans.ListOfIntegers.Clear();
                        Trans.ListOfIntegers.Add(1);
                    }
                }

                // Remove bad INs on PMs
                if (Trans.Class == 69)
                {
                    if (V < 4)
                    {
                        Trans.ListOfIntegers.Clear();
                    }
                }
            }

            ClassInfoClass Cl = ClassesInfo.Find(C => C.ClassId == Trans.Class);
            // InstanceList records the instance numbers that EnumListResponse later uses to spread
            // enum lists across instances.
            foreach (int Instance in Trans.ListOfIntegers)
            {
                Cl.InstanceList.Add((byte)Instance);

                // This datastructure serves as the template to creat class data objects
                // Every class will have at least a class instance, therefore it will 
                // create at least one instance
                ClassDataClass CI = new ClassDataClass();
                CI.ParentClass = Cl;

                CI.ClassId = Trans.Class;
                CI.Instance = (byte)Instance;
                CI.NameWithoutInstance = Cl.Name;
                CI.Name = Cl.Name + " " + CI.Instance.ToString();

                // CoE index is base + (instance − 1) × offset. With base 0x2000 and offset 0x10,
                // instance 3 gets 0x2020. Classes without a base keep 0.
                if(Cl.CoeBaseIndex == 0)
                    CI.CoeIndex = 0;
                else
                    CI.CoeIndex = (UInt16)(Cl.CoeBaseIndex + (Instance - 1) * Cl.CoeOffset);
              
                Cl.ClassData.Add(CI);

                TotalClassInstances++;

            }

            InstancesKnown = true; 
        }

        public void RequestMemberList(byte ClassId)
        {
            if (TransManagerRef == null) return;
            Transaction Trans = new Transaction();
            Trans.Command = "GetMemberList";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = ClassId;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = MemberListResponse;
            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Adds a member object for each reported member id to every instance that already exists,
        /// so ClassInstancesResponse must run first for this class. Defaults come from the
        /// dictionary, member details override them when known, and unknown members are named
        /// "???". Afterwards only the first instance is asked for enum lists; EnumListResponse
        /// copies them to every instance.
        /// </summary>
        public void MemberListResponse(Transaction Trans)
        {
            if (Trans.ListOfIntegers == null) return;

            ClassInfoClass Class = ClassesInfo.Find(C => C.ClassId == Trans.Class);

            Trans.ListOfIntegers.Sort();
            foreach (int Member in Trans.ListOfIntegers)
            {
                Class.MemberList.Add((byte)Member);

                // Instantiate the Member-Instance Entry
                foreach (ClassDataClass Instance in Class.ClassData)
                {
                    MemberDataClass MemberData = new MemberDataClass();
                    MemberData.Device = this;
                    MemberData.ParentClassInstance = Instance;
                    MemberData.Value.WatbusDictionaryRef = WatbusDictionary;
                    MemberData.ClassId = Class.ClassId;
                    MemberData.Instance = Instance.Instance;
                    MemberData.MemberId = (byte)Member;

                    MemberData.ClassName = WatbusDictionary.GetClassName(MemberData.ClassId);
                    // The datatype lookup fills a default that the member details below replace
                    // when the dictionary has an entry.
                    MemberData.DataType = WatbusDictionary.GetMemberDataType(MemberData.ClassId, MemberData.MemberId);
                    MemberData.Name = WatbusDictionary.GetMemberName(MemberData.ClassId, MemberData.MemberId);
                    MemberData.NameWithInstance = MemberData.Name + " " + Instance.Instance.ToString();

                    MemberDetailsClass MemberDetails = WatbusDictionary.GetMemberDetails(MemberData.ClassId, MemberData.MemberId);
                    if (MemberDetails != null)
                    {
                        MemberData.Name = MemberDetails.Name;
                        MemberData.Access = MemberDetails.Access;
                        MemberData.DataType = MemberDetails.DataType;
                        MemberData.Saveable = MemberDetails.Saveable;
                        MemberData.DisplayLevel = MemberDetails.DisplayLevel;
                    }
                    else
                    {
                        MemberData.Name = "???";
                    }

                    Instance.MemberData.Add(MemberData);
                }
            }

            // A class with no instances gets members recorded in MemberList only, and no enum
            // request.
            if( Class.ClassData.Count > 0) 
                RequestEnumList(Class.ClassData[0]);
        }

        public void RequestEnumList(ClassDataClass ClassInstance)
        {
            // Asks only "RW" ENUM members for their NamedEnumList attribute. Batches are sent once
            // they exceed 20, so each carries 21, and the rest go in the final request.
            List<AttributeId> AttributeList = new List<AttributeId>();
            AttributeList.Add(AttributeId.NamedEnumList);

            List<Cmi> RList = new List<Cmi>();
            foreach (MemberDataClass Mem in ClassInstance.MemberData)
            {
                if (Mem.Access == "RW" && Mem.DataType == "ENUM")
                {
                    Cmi Rc = new Cmi();
                    Rc.ClassId = Mem.ClassId;
                    Rc.MemberId = Mem.MemberId;
                    Rc.InstanceId = Mem.Instance;
                    RList.Add(Rc);
                    if (RList.Count > 20)
                    {
                        ReadRandom(RList, AttributeList, EnumListResponse);
                        RList = new List<Cmi>();
                    }
                }
            }
            if (RList.Count > 0)
            {
                ReadRandom(RList, AttributeList, EnumListResponse);
                RList = new List<Cmi>();
            }
        }

        private void EnumListResponse(Transaction Trans)
        {
            // Each returned list is applied to the same member in every instance in the class's
            // InstanceList, because enum names are shared across instances. The class must be in
            // ClassesInfo. Instances lacking the member receive it on a placeholder from
            // FindParamViaCMI and nothing in the model changes.
            if (Trans.PointsList == null) return;

            foreach (CmiPoint P in Trans.PointsList)
            {
                ClassInfoClass Class = ClassesInfo.Find(C => C.ClassId == P.Class);
                foreach (byte Instance in Class.InstanceList)
                {
                    MemberDataClass MemberData = FindParamViaCMI(P.Class, P.Member, Instance);
                    if (MemberData != null)
                    {
                        MemberData.Value.LoadEnumListFromWatbus(P.EnumList);
                        MemberData.EnumList = MemberData.Value.EnumList;

                    }
                }
            }
        }
 
        public void MarkEndOfDiscovery()
        {
            // Without a manager, discovery is declared complete at once. Otherwise a ping read
            // queued after the discovery requests sets the state from its reply.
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
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = EndDiscoveryResponse;
            Trans.SystemCallback = CaptureResponseShim;
            TransManagerRef.QueueRequest(Trans);
        }

        private void EndDiscoveryResponse(Transaction Trans)
        {
            DiscoveryState = "Complete";
        }
        #endregion

        // RMZ items
        #region  RMZ
        public void ReadRmzMode()
        {
            // Sends a class read of class 1, with member 52 named, at high priority to address 11
            // rather than DeviceInfo.Zone. RmzModeResponse picks member 52 out of the returned
            // points.
            if (TransManagerRef == null) return;
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Address = 11;
            Trans.Class = 1;
            Trans.Member = 52;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            Trans.ReadCallback = RmzModeResponse;
            Trans.PriorityWrite = 1;     // High Priority
            TransManagerRef.QueueRequest(Trans);
        }

        public void RmzModeResponse(Transaction Trans)
        {
            // Scans all returned points and keeps the last member-52 value. NewRmzMode tells a
            // poller that RmzMode has been refreshed.
            foreach (CmiPoint P in Trans.PointsList)
            {
                if (P.Member == 52)
                {
                    RmzMode = P.UInt16Value;
                    NewRmzMode = true;
                }
            }
        }

        public void SetRmzMode(UInt16 NewMode)
        {
            if (TransManagerRef == null) return;
            Transaction Trans = new Transaction();
            Trans.Command = "WriteSingle";
            Trans.Address = 0x10;
            Trans.Class = 1;
            Trans.Member = 52;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = WatbusDevice;
            Trans.Connection = MyWatbusConnection;
            // This later assignment is the address the write uses, so the mode goes to the
            // device's own zone as a "WideEnum" 16-bit value.
            Trans.Address = DeviceInfo.Zone;
            Trans.UWordValue = NewMode;
            Trans.DataType = "WideEnum";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;     // High Priority
            TransManagerRef.QueueRequest(Trans);
        }

        public void PutAllLoopsInSafeMode(byte SafeMode)
        {
            if (TransManagerRef == null) return;
            // Queues 48 separate high-priority writes of SafeMode to class 226, member 22. The
            // loop counter 0 to 47 maps to instances 1 to 48, and each write goes to
            // DeviceInfo.Zone.
            for (byte I = 0; I < 48; I++)
            {
                Transaction Trans = new Transaction();
                Trans.Command = "WriteSingle";
                Trans.Address = 0x10;
                Trans.Class = 226;
                Trans.Member = 22;
                Trans.Instance = (byte)(I + 1);
                Trans.EcatDevice = EtherCATDevice;
                if (Trans.EcatDevice != null) Trans.EcatAddress = EtherCATDevice.FixedAddress;
                Trans.WatbusDevice = WatbusDevice;
                Trans.Connection = MyWatbusConnection;
                Trans.Address = DeviceInfo.Zone;
                Trans.ByteValue = SafeMode;
                Trans.DataType = "UByte";
                Trans.WriteCallback = null;
                Trans.PriorityWrite = 1;     // High Priority
                TransManagerRef.QueueRequest(Trans);
            }
        }

        #endregion

        public void SendSaveNonVolatile()
        {
            Transaction Trans = new Transaction();

            // Picks the save command by which member exists in the model, testing Valid on
            // FindParamViaCMI's result. Class 1, member 49 is tried first, then class 199, member
            // 14. For EtherCAT devices a save command is also sent directly through the master
            // before the transaction is queued.
            if (TransManagerRef == null) return;

            // Is this even the right device to save?
            // EZ-Zone Sensor Buses do not clear on a save, they should if updated
            if (FindParamViaCMI(1, 49, 1).Valid)
            {
                Trans.Command = "WriteSingle";
                Trans.Address = DeviceInfo.Zone;
                Trans.Class = 1;  // Master Class, Instance and Member
                Trans.Member = 49;
                Trans.Instance = 1;
                Trans.UWordValue = 106; // Key works to save the settings
                Trans.DataType = "WideEnum";
            }
            else if (FindParamViaCMI(199, 14, 1).Valid)
            {
                Trans.Command = "WriteSingle";
                Trans.Address = DeviceInfo.Zone;
                Trans.Class = 199;  // Master Class, Instance and Member
                Trans.Member = 14;
                Trans.Instance = 1;
                Trans.ByteValue = 1; // Key works to save the settings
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

            // Only this save uses WriteCallback. Its handler reports the outcome to OutputConsole.
            Trans.WriteCallback = SendSaveNonVolatileResponse;
            Trans.PriorityWrite = 1;     // High Priority

            TransManagerRef.QueueRequest(Trans);
        }

        private void SendSaveNonVolatileResponse(Transaction Trans)
        {
            // A null transaction and any State other than "Success" both post the same "NOT-saved"
            // message.
            if (Trans == null)
            {
                // Writes saved to Non-Volatile Memory failed!!!
                OutputConsole.Enqueue("  Non-Volatile was NOT-saved!");
            }
            else
            {
                if( Trans.State == "Success")
                    OutputConsole.Enqueue("  Non-Volatile Save was successfully executed!");
                else
                    OutputConsole.Enqueue("  Non-Volatile was NOT-saved!");
            }
        }
    }
}
