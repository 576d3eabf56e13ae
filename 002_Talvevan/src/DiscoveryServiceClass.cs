/*
 * Finds Watbus devices over Ethernet, USB and serial links, and separately EtherCAT slaves, builds
 * a DeviceClass for each, and requests their details until every device reports complete.
 * StartDeviceDiscovery chooses the locations and asks WatbusConnection to scan them. Its
 * LocationDiscoveryComplete event sorts the results into root, slave and serial lists, which
 * OrganizeDeviceList merges into the shared DevicesRef list. A 100 ms WinForms timer then moves
 * DiscoveryState through DeviceDetails, CheckForDone and Complete, sending instance and member
 * requests in batches. Progress goes out as text commands on ActionMessages, and the Find and Get
 * methods look up the results.
 */
using EcatMaster;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;

namespace Talvevan
{
    public class DiscoveryServiceClass
    {
        public List<DeviceClass> DiscoveredEthernetDevices = new List<DeviceClass>();
        /// <summary>
        /// Filled by AddEthernetGroup and AddUsbGroup, and cleared at the start of each
        /// StartDeviceDiscovery; OrganizeDeviceList copies all of these lists into DevicesRef.
        /// </summary>
        public List<DeviceClass> RootEthernetDevices = new List<DeviceClass>();
        public List<DeviceClass> SlaveEthernetDevices = new List<DeviceClass>();
        public List<DeviceClass> DiscoveredUsbDevices = new List<DeviceClass>();
        public List<DeviceClass> RootUsbDevices = new List<DeviceClass>();
        public List<DeviceClass> SlaveUsbDevices = new List<DeviceClass>();
        public List<DeviceClass> SerialDevices = new List<DeviceClass>();
        /// <summary>
        /// One NetworkClass per interface the link library reports, with all of its locations,
        /// whatever the port settings; the Get...Details methods search it.
        /// </summary>
        public List<NetworkClass> System;
        public PortSettingsClass PortSettings;
        NetworkClass EtherCATNetwork;
        /// <summary>
        /// Not created here, so the owner must assign it before discovery events arrive;
        /// CheckForDone and LocationDiscoveryComplete enqueue without a null check.
        /// </summary>
        public Queue<string> ActionMessages;
        /// <summary>
        /// Moves New → Devices (StartDeviceDiscovery) → DeviceDetails (scan event or
        /// ConnectViaEtherCAT) → CheckForDone → Complete, and only ProgressTimer_Tick acts on it.
        /// </summary>
        public String DiscoveryState = "New";
        public List<WatbusEtherNode> AddNodes;
        public List<WatbusEtherNode> RemoveNodes;
        /// <summary>
        /// Shared device list owned outside this class and locked here while it is scanned or
        /// rebuilt; it must be assigned before the state reaches DeviceDetails, because lock on a
        /// null reference throws.
        /// </summary>
        public List<DeviceClass> DevicesRef;
        public TransactionManagerClass TransManagerRef;
        public WatloweCatMasterClass EcatMaster;
        public List<NetworkInterface> NetworkAdapterList;
        private System.Windows.Forms.Timer ProgressTimer;
        private DateTime DiscoveryTimeout = DateTime.Now;
        private int LastEthernetDeviceCount;
        private int LastUsbDeviceCount;
        private int PassCount;
        private int IPAddressResponseCount;
        private int IPAddressRequestCount;
        public String TreeMessage = "";
        
        //--[Fast Discovery]---------------------------------------------------------------------------------
        public List<WatbusLocation> WatbusUsbLocations;
        //--[Fast Discovery]---------------------------------------------------------------------------------


        public DiscoveryServiceClass()
        {
            System = new List<NetworkClass>();

            // Set up the EtherCAT entry.
            EtherCATNetwork = new NetworkClass();
            // The EtherCAT entry is built once here and never added to System; GetEtherCATDetails
            // returns it directly.
            EtherCATNetwork.Interface = new EZZone.Watbus.Connection.WatbusInterface();

            EtherCATNetwork.Interface.Description = "EtherCAT";
            EtherCATNetwork.Interface.Interface = EZZone.Watbus.InterfaceType.Ethernet;
            EtherCATNetwork.Locations = new List<WatbusLocation>();
            WatbusLocation Location = new WatbusLocation(InterfaceType.Ethernet, "1001", "1001", String.Empty, String.Empty);
            EtherCATNetwork.Locations.Add(Location);

            AddNodes = new List<WatbusEtherNode>();

            RemoveNodes = new List<WatbusEtherNode>();

            NetworkAdapterList = new List<NetworkInterface>();

            // The timer starts at once and ticks every 100 ms on the UI thread; it does nothing
            // until DiscoveryState leaves New.
            ProgressTimer = new System.Windows.Forms.Timer();
            ProgressTimer.Interval = 100; // MS
            ProgressTimer.Tick += ProgressTimer_Tick;
            ProgressTimer.Enabled = true;  
        }
        //***************************************************************************
        private void ProgressTimer_Tick(object sender, EventArgs e)
        {
            switch (DiscoveryState)
            {
                case "New":
                    break;
                case "Devices":
                    break;
                case "DeviceDetails":
                    // Keeps this state while any request goes out, and moves on only after a tick
                    // that sends nothing.
                    int Sent = GetMemberDetails();
                    if (Sent == 0) DiscoveryState = "CheckForDone";
                    break;
                case "CheckForDone":
                    bool AllComplete = true;
                    // An empty DevicesRef leaves AllComplete true, so discovery is reported
                    // complete at once.
                    lock (DevicesRef)
                    {
                        foreach (DeviceClass D in DevicesRef)
                        {
                            if (D.DiscoveryState != "Complete") AllComplete = false; ;
                        }
                    }

                    if (AllComplete)
                    {
                        DiscoveryState = "Complete";
                        // Setting Complete first means this message is queued exactly once, since
                        // later ticks do nothing in that state.
                        ActionMessages.Enqueue("DiscoveryComplete");
                    }
                    break;

                case "Complete":
                    break;
            }
        }
        //---[Discover Devices]--------------------------------------------------------------------------------
        public void StartDeviceDiscovery(PortSettingsClass Settings)
        {
            DiscoveryState = "Devices";
            List<WatbusInterface> Interfaces = new System.Collections.Generic.List<WatbusInterface>();
            List<WatbusLocation> Locations = new System.Collections.Generic.List<WatbusLocation>();
            // With Ethernet on, the locations that EthernetNodes.txt adds or removes are handed to
            // the link library before it lists its interfaces; a location's unique id is its address.
            if (Settings.UseEthernet)
            {
                LoadEthernetNodeList();
                foreach (WatbusEtherNode Node in AddNodes) WatbusFactory.AddLocation(Node.Address, Node.Name);
                foreach (WatbusEtherNode Node in RemoveNodes) WatbusFactory.RemoveLocation(new WatbusLocation(InterfaceType.Ethernet, Node.Address, Node.Name, Node.Address, Node.Address));
            }
            Interfaces = WatbusFactory.AvailableInterfaces();

            foreach (WatbusInterface N in Interfaces)
            {
                NetworkClass Net = new NetworkClass();
                Net.Interface = N;
                Net.Locations = WatbusFactory.AvailableLocations(N.Interface);
                this.System.Add(Net);

                // Only interfaces enabled in Settings add locations to scan; EtherCAT is skipped
                // here because ConnectViaEtherCAT handles it, and any other interface type is
                // always scanned.
                switch (N.Interface)
                {
                    case InterfaceType.Ethernet:
                        if (Settings.UseEthernet) Locations.AddRange(WatbusFactory.AvailableLocations(N.Interface));
                        break;
                    case InterfaceType.Usb:
                        if (Settings.UseUSB) Locations.AddRange(WatbusFactory.AvailableLocations(N.Interface));
                        break;
                    case InterfaceType.Serial:
                        if (Settings.UseSerial)
                        {
                            foreach (WatbusLocation L in WatbusFactory.AvailableLocations(N.Interface))
                            {
                                // Case-insensitive match on the port description; only the first
                                // matching location is taken, so a port named "com3" selects a
                                // location described "COM3".
                                if (L.Description.ToUpper() == Settings.SerialPort.ToUpper())
                                {
                                    Locations.Add(L);
                                    break;
                                }
                            }
                        }
                        break;
                    case InterfaceType.EtherCAT:
                        break;
                    default:
                        Locations.AddRange(WatbusFactory.AvailableLocations(N.Interface));
                        break;
                }
            }
            WatbusConnection.SerialTimeoutMs = (int)PortSettings.SerialTimeout;

            // Removing before adding keeps a single subscription when discovery is started more
            // than once, so results are not handled twice.
            WatbusConnection.LocationDiscoveryComplete -= WatbusConnection_LocationDiscoveryComplete;
            WatbusConnection.LocationDiscoveryComplete += WatbusConnection_LocationDiscoveryComplete;
            RootEthernetDevices.Clear();
            SlaveEthernetDevices.Clear();
            RootUsbDevices.Clear();
            SlaveUsbDevices.Clear();
            SerialDevices.Clear();

            List<WatbusLocation> ActualLocations = new List<WatbusLocation>();

            // Names match by case-sensitive substring. Each matching location is added only
            // once, whatever the order of the names.
            foreach (string Name in PortSettings.ListOfLocations)
            {
                // For example, names ["Lab"] against descriptions "Lab A", "Lab B" and "Office"
                // keep both Lab locations and drop Office.
                if (Locations.Exists(x => x.Description.Contains(Name) && !ActualLocations.Contains(x)))
                {
                    ActualLocations.AddRange(Locations.FindAll(x => x.Description.Contains(Name) && !ActualLocations.Contains(x)));
                }
                else
                {
                }
            }
            // An empty name list keeps every enabled location, but a non-empty list with no
            // matches leaves nothing to scan.
            if (PortSettings.ListOfLocations.Count > 0) Locations = ActualLocations;

            if (Locations != null)
            {
                WatbusConnection.DiscoverLocations(Locations);
            }
        }
        private void WatbusConnection_LocationDiscoveryComplete(System.Collections.Generic.List<IWatbusData> ListOfConnections)
        {
            // Each result is cast to WatbusConnection; EtherCAT and other interface types are
            // ignored here.
            foreach (IWatbusData WatbusData in ListOfConnections)
            {
                WatbusConnection Connection = (WatbusConnection)WatbusData;

                switch (Connection.Location.Interface)
                {
                    case (InterfaceType.Ethernet):

                        AddEthernetGroup(Connection);
                        break;
                    case (InterfaceType.Usb):

                        AddUsbGroup(Connection);
                        break;
                    case (InterfaceType.Serial):

                        AddSerialDevice(Connection);
                        break;
                }
            }

            // DevicesRef is rebuilt only after all connections have been sorted, so details are
            // never requested for a half-built list.
            OrganizeDeviceList();

            ActionMessages.Enqueue("SetupTftp");
            ActionMessages.Enqueue("ChangeTreeMessage=DetailDiscovery");

            // From here the timer starts sending instance and member requests.
            DiscoveryState = "DeviceDetails";
        }
        /// <summary>
        /// Walks the devices of one Ethernet connection in list order; a slave is linked as a child
        /// of the last root seen before it, provided that root's serial number is not empty.
        /// </summary>
        public void AddEthernetGroup(WatbusConnection Connection)
        {
            DeviceClass RootDev = new DeviceClass();

            foreach (WatbusEventArgs WatbusDevice in Connection.ListOfDevices)
            {
                DeviceClass NewDev = new DeviceClass();

                NewDev.ConnectionType = "WatbusEthernet";
                NewDev.WatbusDevice = WatbusDevice;
                NewDev.MyWatbusConnection = Connection;
                NewDev.MyWatbusLocation = Connection.Location;
                NewDev.DeviceInfo.USBLocation = "";

                AddCommonDeviceInfo(NewDev);

                if (WatbusDevice.IsRoot)
                {
                    NewDev.IsRoot = true;
                    // Only a root keeps the bus location as its Ethernet location; slaves get an
                    // empty one.
                    NewDev.DeviceInfo.Location = WatbusDevice.busLocation;
                    NewDev.DeviceInfo.EthLocation = WatbusDevice.busLocation;
                    RootDev = NewDev;
                    RootEthernetDevices.Add(NewDev);
                }
                else
                {
                    NewDev.IsRoot = false;
                    NewDev.DeviceInfo.Location = WatbusDevice.busLocation;
                    NewDev.DeviceInfo.Location = WatbusDevice.busLocation; ;
                    NewDev.DeviceInfo.EthLocation = "";
                    SlaveEthernetDevices.Add(NewDev);
                    if (RootDev.DeviceInfo.SerialNumber != "")
                    {
                        RootDev.MyChildrenDevices.Add(NewDev);
                        NewDev.MyParentDev = RootDev;
                    }
                }

            }

        }
        /// <summary>
        /// Same as AddEthernetGroup, but the location is the fixed text USBMaster or USBSlave
        /// instead of a bus location.
        /// </summary>
        public void AddUsbGroup(WatbusConnection Connection)
        {
            DeviceClass RootDev = new DeviceClass();

            foreach (WatbusEventArgs WatbusDevice in Connection.ListOfDevices)
            {
                DeviceClass NewDev = new DeviceClass();

                NewDev.ConnectionType = "WatbusUSB";
                NewDev.WatbusDevice = WatbusDevice;
                NewDev.MyWatbusConnection = Connection;
                NewDev.MyWatbusLocation = Connection.Location;
                NewDev.DeviceInfo.EthLocation = "";

                AddCommonDeviceInfo(NewDev);

                if (WatbusDevice.IsRoot)
                {
                    NewDev.IsRoot = true;
                    NewDev.DeviceInfo.Location = "USBMaster";
                    NewDev.DeviceInfo.USBLocation = "USBMaster";
                    RootDev = NewDev;
                    RootUsbDevices.Add(NewDev);
                }
                else
                {
                    NewDev.IsRoot = false;
                    NewDev.DeviceInfo.Location = "USBSlave";
                    NewDev.DeviceInfo.USBLocation = "USBSlave";
                    SlaveUsbDevices.Add(NewDev);
                    if (RootDev.DeviceInfo.SerialNumber != "")
                    {
                        RootDev.MyChildrenDevices.Add(NewDev);
                        NewDev.MyParentDev = RootDev;
                    }
                }
            }
        }
        /// <summary>
        /// Serial devices are never roots and get no parent or child links; each takes its
        /// connection's location.
        /// </summary>
        public void AddSerialDevice(WatbusConnection Connection)
        {
            foreach (WatbusEventArgs WatbusDevice in Connection.ListOfDevices)
            {
                DeviceClass NewDev = new DeviceClass();

                NewDev.ConnectionType = "Watbus";
                NewDev.WatbusDevice = WatbusDevice;
                NewDev.MyWatbusConnection = Connection;
                NewDev.MyWatbusLocation = Connection.Location;

                AddCommonDeviceInfo(NewDev);

                NewDev.IsRoot = false;
                NewDev.DeviceInfo.Location = Connection.Location.Location;
                NewDev.DeviceInfo.EthLocation = "";
                NewDev.DeviceInfo.USBLocation = "";
                SerialDevices.Add(NewDev);
            }
        }
        private string GetSerialNumberFromUniqueId(string UniqueId)
        {
            int i = UniqueId.IndexOf("SN:");
            if (i == 0) return "";
            i += 4;
            return UniqueId.Substring(i);
        }
        /// <summary>
        /// Copies identity, firmware, class and function lists from the Watbus data into the device
        /// and marks it OnLine and Discovering, ready for GetMemberDetails.
        /// </summary>
        private void AddCommonDeviceInfo(DeviceClass Dev)
        {
            WatbusEventArgs WatbusDevice = Dev.WatbusDevice;

            Dev.OnLineStatus = "OnLine";
            Dev.DiscoveryState = "Discovering";
            Dev.DeviceInfo.Zone = (byte)WatbusDevice.zone;
            Dev.DeviceInfo.SerialNumber = WatbusDevice.serialNumber.ToString();
            Dev.DeviceInfo.ModelNumber = WatbusDevice.partNumber;
            Dev.DeviceInfo.Name = WatbusDevice.name;

            Dev.DiscoveredFunctions = WatbusDevice.ListOfFunctions;

            Dev.ClassesKnown = true;
            Dev.DiscoverClassList = WatbusDevice.ListOfClasses;
            Dev.FunctionsKnown = true;

            Dev.Settings = PortSettings;

            Dev.Type = "";

            Dev.LastRxTime = DateTime.Now;
            Dev.LastPingTime = DateTime.Now;
            Dev.TransManagerRef = TransManagerRef;
            Dev.DeviceInfo.FirmwareVersion = WatbusDevice.revision;
            // Release 1, prototype 0, build 7 gives "1.0.7".
            Dev.DeviceInfo.FirmwareVersion = String.Format("{0}.{1}.{2}", WatbusDevice.releaseVersion, WatbusDevice.prototypeVersion, WatbusDevice.buildNumber);

            // The model number needs at least three characters or Substring throws. "ST4..." gives
            // "ST4" and then "STx", and "PM6..." gives "PMx"; hardware id 151 gives "INTC", which
            // the checks below leave unchanged.
            Dev.Type = Dev.DeviceInfo.ModelNumber.Substring(0, 3);
            if (Dev.WatbusDevice.hardwareId == 151) Dev.Type = "INTC";
            if (Dev.Type[0] == 'S' && Dev.Type[1] == 'T') Dev.Type = "STx";
            if (Dev.Type[0] == 'P' && Dev.Type[1] == 'M') Dev.Type = "PMx";

            // Runs last so it sees the class list and type set above.
            Dev.ProcessClassList();
        }
        //---[Obtain Member Details]--------------------------------------------------------------------------
        private int GetMemberDetails()
        {
            int Sent = 0;
            int Pass = 0;
            int MaxPerPass = 20;
            lock (DevicesRef)
            {
                foreach (DeviceClass D in DevicesRef)
                {
                    // Only devices still Discovering are counted, so at most 21 of them are handled
                    // per tick; stopping early counts as a request so the next tick goes on.
                    if (D.DiscoveryState == "Discovering" && Pass++ > MaxPerPass)
                    {
                        Sent++;
                        break;
                    }

                    // Devices whose classes are not yet known are skipped and stay Discovering, so
                    // they are tried again on later ticks.
                    if (D.ClassesKnown)
                    {
                        foreach (ClassInfoClass CI in D.ClassesInfo)
                        {
                            // Setting InstancesRequested and empty lists before sending keeps a
                            // class from being requested twice on later ticks.
                            if (CI.InstanceList == null && !CI.InstancesRequested)
                            {
                                CI.InstancesRequested = true;
                                CI.InstanceList = new List<byte>();
                                CI.MemberList = new List<byte>(); ;
                                D.RequestInstanceList(CI.ClassId);
                                D.RequestMemberList(CI.ClassId);
                                Sent++;
                            }
                        }
                        if (D.DiscoveryState == "Discovering")
                        {
                            D.DiscoveryState = "EndSend";
                            D.MarkEndOfDiscovery();
                        }
                    }
                }
            }
            return Sent;
        }
        //---[Organize]---------------------------------------------------------------------------------------
        public void OrganizeDeviceList()
        {
            DevicesRef.Clear();
            lock (DevicesRef)
            {
                foreach (DeviceClass D in RootEthernetDevices)
                {
                    DevicesRef.Add(D);
                }
                foreach (DeviceClass D in SlaveEthernetDevices)
                {
                    DevicesRef.Add(D);
                }
                foreach (DeviceClass D in RootUsbDevices)
                {
                    DevicesRef.Add(D);
                }
                foreach (DeviceClass D in SlaveUsbDevices)
                {
                    DevicesRef.Add(D);
                }
                foreach (DeviceClass D in SerialDevices)
                {
                    DevicesRef.Add(D);
                }

                DevicesRef.Sort(new ZoneComparer());
            }
            TreeMessage = "Complete";
            if(ActionMessages != null) ActionMessages.Enqueue("DeviceTreeRefresh");
        }
        private bool IsComplete()
        {
            if (DiscoveryState == "Complete") return true;
            return false;
        }
        /// <summary>
        /// Stores Settings as PortSettings even when EtherCAT is off. An adapter is matched when
        /// its description equals EtherCATPort exactly; with no match nothing else happens and
        /// DiscoveryState is unchanged.
        /// </summary>
        public void ConnectViaEtherCAT(PortSettingsClass Settings)
        {

            PortSettings = Settings;

            if (!Settings.UseEtherCAT) return;
            NetworkAdapterList = EcatMaster.eCatGetNetworkDevices();
            NetworkInterface Adapter = NetworkAdapterList.Find(Net => Net.Description == Settings.EtherCATPort);

            if (Adapter == null)
            {
            }
            else
            {
                EcatMaster.eCatSetNetworkAdapter(Adapter.Id);

                // The ENI file is looked up relative to the working directory; when it is missing
                // a message is shown, but initialisation is still attempted.
                if (!Directory.Exists("ENI_Files/")) Directory.CreateDirectory("ENI_Files");
                string Filename = "ENI_Files/" + Settings.EtherCatEniFile;
                if (File.Exists(Filename)) EcatMaster.eCatSetEniFilename(Filename);
                else MessageBox.Show("Can't Find ENI file " + Settings.EtherCatEniFile);

                // A failing return code is only reported, and the steps below run either way.
                WatloweCatMasterClass.eCatMasterRC RetCode = EcatMaster.eCatMasterInit();

                if (RetCode != WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                {
                    MessageBox.Show("Couldn't open EtherCAT network Code:" + RetCode.ToString());
                }

                WatloweCatMasterClass.eMASTER_STATE eCatState = EcatMaster.eCatGetState();



                EcatMaster.GetDevices();
                // The slaves' instances and members are asked for as the Watbus devices' were.
                DiscoveryState = "DeviceDetails";
                if(ActionMessages != null) ActionMessages.Enqueue("DeviceTreeRefresh");
            }
        }
        //--[Discovery Output]---------------------------------------------------------------------
        void OutputToConsole(List<DeviceClass> DList, String Tag)
        {
            Console.Write("\r\n");
            Console.Write(Tag + "\r\n");
            Console.Write("\r\n");
            lock (DList)
            {
                foreach (DeviceClass D in DList)
                {
                    String Loc = D.DeviceInfo.EthLocation;
                    String Line = "Root   ELoc: " + D.DeviceInfo.EthLocation.PadLeft(13) + "   Loc:" + D.DeviceInfo.Location + " " + D.DeviceInfo.Name.PadRight(20)
                           + "  " + D.DeviceInfo.ModelNumber + "  " + D.DeviceInfo.SerialNumber + "\r\n"; ;

                    Console.Write(Line);
                }
            }
        }
        //--[Setup EtherNet Node List]---------------------------------------------------------------------------------
        void LoadEthernetNodeList()
        {
            String CurrentState = "";
            String Line;
            WatbusEtherNode Node;
            String[] Lists = new string[2];

            if (!File.Exists("EthernetNodes.txt"))
            {
                // A missing file is created empty, so no nodes are added or removed on this run.
                File.Create("EthernetNodes.txt").Close();
            }
            else
            {
                StreamReader sr = new StreamReader("EthernetNodes.txt");
                while (!sr.EndOfStream)
                {
                    Line = sr.ReadLine();
                    if (Line == "Add")
                        CurrentState = Line;
                    else if (Line == "Remove")
                        CurrentState = Line;
                    else
                    {
                        Lists = Line.Split(new char[] { ',', ';' });

                        Node = new WatbusEtherNode();
                        Node.Address = Lists[0].Trim();
                        if(Lists.Length < 2)
                            Node.Name = "IP " + Node.Address;
                        else
                            Node.Name = Lists[1].Trim();
                        if (CurrentState == "Add")
                        {
                            AddNodes.Add(Node);
                        }
                        else if (CurrentState == "Remove")
                        {
                            RemoveNodes.Add(Node);
                        }
                    }
                }
                sr.Close();
            }
        }
        /// <summary>
        /// Returns the first match in DevicesRef order, or null; these lookups do not take the
        /// lock.
        /// </summary>
        public DeviceClass FindDeviceByModelNumber(String ModelNumber)
        {
            foreach (DeviceClass Dev in DevicesRef)
            {
                if (Dev.DeviceInfo.ModelNumber == ModelNumber) return Dev;
            }
            return null;
        }
        public DeviceClass FindDeviceByType(String Type)
        {
            foreach (DeviceClass Dev in DevicesRef)
            {
                if (Dev.Type == Type) return Dev;
            }
            return null;
        }
        /// <summary>
        /// Connection must be one of the type strings set above: "WatbusEthernet", "WatbusUSB" or
        /// "Watbus". The zone alone can match one device on each link.
        /// </summary>
        public DeviceClass FindDeviceByZone(Byte Zone, String Connection)
        {
            foreach (DeviceClass Dev in DevicesRef)
            {
                if (Dev.ConnectionType == Connection && Dev.DeviceInfo.Zone == Zone) return Dev;
            }
            return null;
        }
        /// <summary>
        /// Returns the first serial entry in System, or null before StartDeviceDiscovery has filled
        /// System; the Ethernet and USB versions below work the same way.
        /// </summary>
        public NetworkClass GetSerialDetails()
        {
            foreach (NetworkClass N in System)
            {
                if (N.Interface.Interface == InterfaceType.Serial) return N;
            }
            return null;
        }
        public NetworkClass GetEthernetDetails()
        {
            foreach (NetworkClass N in System)
            {
                if (N.Interface.Interface == InterfaceType.Ethernet) return N;
            }
            return null;
        }
        public NetworkClass GetEtherCATDetails()
        {

            return EtherCATNetwork;
        }
        public NetworkClass GetUSBDetails()
        {
            foreach (NetworkClass N in System)
            {
                if (N.Interface.Interface == InterfaceType.Usb) return N;
            }
            return null;
        }
    }
}
