using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using EcatMaster;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;

namespace Talvevan
{
    /// <summary>
    ///     Discovery service for ezZone devices.
    /// </summary>
    /// <remarks>
    ///     This class encapsulates the process of discovering devices on a variety of networks.
    /// </remarks>
    public class DiscoveryServiceClass
    {
        /// <summary>
        /// Holds one entry per interface reported by WatbusFactory, whatever the port settings say.
        /// Each StartDeviceDiscovery call appends to it without clearing it. The Get*Details
        /// methods return the first entry of a given type.
        /// </summary>
        public List<NetworkClass> System = null;
        public PortSettingsClass PortSettings;
        /// <summary>
        /// Built once in the constructor and never added to System, so only GetEtherCATDetails
        /// returns it.
        /// </summary>
        NetworkClass EtherCATNetwork;
        /// <summary>
        /// Never created in this class. The owner must assign it before discovery finishes, because
        /// the completion handler and the timer enqueue without a null check.
        /// </summary>
        public Queue<string> ActionMessages;
        public List<WatbusEtherNode> AddNodes;
        public List<WatbusEtherNode> RemoveNodes;
        public EcatMaster.WatloweCatMasterClass EcatMaster = null;
        public List<NetworkInterface> NetworkAdapterList;

        public List<DeviceClass> DiscoveredEthernetDevices = new List<DeviceClass>();
        public List<DeviceClass> RootEthernetDevices = new List<DeviceClass>();
        public List<DeviceClass> SlaveEthernetDevices = new List<DeviceClass>();
        public List<DeviceClass> DiscoveredUsbDevices = new List<DeviceClass>();
        public List<DeviceClass> RootUsbDevices = new List<DeviceClass>();
        public List<DeviceClass> SlaveUsbDevices = new List<DeviceClass>();
        public List<DeviceClass> SerialDevices = new List<DeviceClass>();
        /// <summary>
        /// Runs through the states New, Devices, DeviceDetails, CheckForDone and Complete.
        /// ProgressTimer_Tick compares the exact strings, so a misspelt state leaves the machine
        /// doing nothing.
        /// </summary>
        public string DiscoveryState = "New";
        private DateTime DiscoveryTimeout = DateTime.Now;
        public string TreeMessage = "";
        private Timer ProgressTimer = null;
        private int LastEthernetDeviceCount = 0;
        private int LastUsbDeviceCount = 0;
        private int PassCount = 0;
        private int IPAddressResponseCount = 0;
        private int IPAddressRequestCount = 0;
        /// <summary>
        /// Assigned by the owner and shared with it. It is also the lock object, so all code
        /// touching the list must lock this same instance.
        /// </summary>
        public List<DeviceClass> DevicesRef;
        public TransactionManagerClass TransManagerRef;
        public List<WatbusLocation> WatbusUsbLocations;
        //
        //----------------------------------------------------------------------
        /// <summary>
        ///     Default constructor.
        /// </summary>
        //----------------------------------------------------------------------
        public DiscoveryServiceClass()
        {
            System = new List<NetworkClass>();

            EtherCATNetwork = new NetworkClass();
            EtherCATNetwork.Interface = new WatbusInterface();
            EtherCATNetwork.Interface.Description = "EtherCAT";
            EtherCATNetwork.Interface.Interface = InterfaceType.Ethernet;
            EtherCATNetwork.Locations = new List<WatbusLocation>();
            // A single fixed location, so the EtherCAT network always reports exactly one
            // location.
            WatbusLocation EtherCATLocation = new WatbusLocation(InterfaceType.Ethernet, "1001", "1001", String.Empty, String.Empty);
            EtherCATNetwork.Locations.Add(EtherCATLocation);

            // List of EtherNet devices to be added to list.
            AddNodes = new List<WatbusEtherNode>();
            // List of EtherNet devices to be removed from list.
            RemoveNodes = new List<WatbusEtherNode>();
            NetworkAdapterList = new List<NetworkInterface>();

            //Timer that drives the discovery states
            ProgressTimer = new Timer();
            // This is a Windows Forms timer, so Tick runs on the thread that created this object.
            // That thread needs a message loop, or no state ever advances.
            ProgressTimer.Interval = 100;//ms
            ProgressTimer.Tick += new EventHandler(ProgressTimer_Tick);
            // Ticks begin at construction, but the "New" state ignores them until
            // StartDeviceDiscovery runs.
            ProgressTimer.Enabled = true;
        }
        /// <summary>
        /// Figures out where we are in the discovery state and calls the approriate method.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressTimer_Tick(object sender, EventArgs e)
        {
            // Devices and Complete do nothing here. Devices ends in the WatbusConnection
            // completion event, and Complete is terminal.
            switch (DiscoveryState)
            {
                case "New":
                    break;
                case "Devices":
                    //Handled by Event Handler
                    break;
                case "DeviceDetails":
                    //This seems out of order to be checking this devices, but it allows us to start an event chain.
                    int MembersSent = GetMemberDetails();
                    // A tick that sends no new requests means every visited device has been asked
                    // for all its classes, so the machine moves on to waiting.
                    if (MembersSent == 0)
                    {
                        DiscoveryState = "CheckForDone";
                    }

                    break;
                case "CheckForDone":
                    //Go through each device and make sure in discovery or online

                    //lock the devices
                    bool Complete = true;

                    // Locked so the scan does not race code that adds to or rebuilds the shared
                    // list.
                    lock (DevicesRef)
                    {
                        foreach (DeviceClass Dev in DevicesRef)
                        {
                            if (Dev.DiscoveryState != "Complete")
                            {
                                Complete = false;
                            }
                        }
                    }

                    // An empty device list counts as complete on the first check.
                    if (Complete)
                    {
                        DiscoveryState = "Complete";
                        // Sent only once, because the Complete state never comes back here.
                        ActionMessages.Enqueue("DiscoveryComplete");
                    }
                    break;
                case "Complete":
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        ///     Start discovering devices on a variety of physical devices.
        /// </summary>
        public void StartDeviceDiscovery(PortSettingsClass Settings)
        {
            // Set first so the timer stays idle while the connection layer pings locations.
            DiscoveryState = "Devices";

            List<WatbusInterface> Interfaces = new List<WatbusInterface>();
            List<WatbusLocation> Locations = new List<WatbusLocation>();
            //
            // Create a list of connection identifiers for everything on this
            // system, such as usb (ecat), serial, and ethernet
            //
            Interfaces = WatbusFactory.AvailableInterfaces();

            foreach (WatbusInterface iface in Interfaces)
            {
                NetworkClass Network = new NetworkClass();
                Network.Interface = iface;
                Network.Locations = WatbusFactory.AvailableLocations(iface.Interface);
                // Every interface is recorded, even ones disabled in Settings. Only the Locations
                // list below honours the Use* flags.
                this.System.Add(Network);

                switch (iface.Interface)
                {
                    case InterfaceType.Ethernet:
                        if (Settings.UseEthernet == true) Locations.AddRange(WatbusFactory.AvailableLocations(iface.Interface));
                        break;
                    case InterfaceType.Usb:
                        if (Settings.UseUSB == true) Locations.AddRange(WatbusFactory.AvailableLocations(iface.Interface));
                        break;
                    case InterfaceType.Serial:
                        if (Settings.UseSerial == true)
                        {
                            foreach (WatbusLocation Location in WatbusFactory.AvailableLocations(iface.Interface))
                            {
                                // The match ignores case, and only the first matching port is
                                // used.
                                if (Location.Description.ToUpper() == Settings.SerialPort.ToUpper())
                                {
                                    List<WatbusLocation> NewLocationList = new List<WatbusLocation>();
                                    NewLocationList.Add(Location);
                                    Locations.AddRange(NewLocationList);
                                    break;//Only Add Com Port
                                }
                            }
                        }
                        break;
                    // EtherCAT locations are never pinged here; ConnectViaEtherCAT brings up that
                    // network instead.
                    case InterfaceType.EtherCAT:

                        break;
                    default:
                        // Interface types not listed above are always searched.
                        Locations.AddRange(WatbusFactory.AvailableLocations(iface.Interface));
                        break;
                }

            }
            //
            // Ask the "connection" code to find devices using any and all connections.

            WatbusConnection.SerialTimeoutMs = (int)PortSettings.SerialTimeout;

            // The event is static, so any handler from an earlier call is removed first and the
            // completion work runs once per discovery.
            WatbusConnection.LocationDiscoveryComplete -= WatbusConnection_LocationDiscoveryComplete;
            WatbusConnection.LocationDiscoveryComplete += WatbusConnection_LocationDiscoveryComplete;
            RootEthernetDevices.Clear();
            SlaveEthernetDevices.Clear();
            RootUsbDevices.Clear();
            SlaveUsbDevices.Clear();
            SerialDevices.Clear();

            if (Locations != null)
            {
                WatbusConnection.DiscoverLocations(Locations);
            }

        }
        /// <summary>
        /// This Event will get call when the WatbusConnection class completes its ping loop
        /// </summary>
        /// <param name="ListOfConnections"></param>
        void WatbusConnection_LocationDiscoveryComplete(List<IWatbusData> ListOfConnections)
        {
            WatbusConnection Connection;
            // The implicit cast in foreach throws InvalidCastException for any item that is not a
            // WatbusConnection.
            foreach (WatbusConnection Item in ListOfConnections)
            {
                Connection = (WatbusConnection)Item;
                // Connections on any other interface type are dropped.
                switch (Connection.Location.Interface)
                {
                    case InterfaceType.Ethernet:
                        AddEthernetGroup(Connection);
                        break;
                    case InterfaceType.Usb:
                        AddUsbGroup(Connection);
                        break;
                    case InterfaceType.Serial:
                        AddSerialDevice(Connection);
                        break;
                }
            }

            // The list is rebuilt before the messages below, so the tree refresh and the detail
            // phase see every device.
            OrganizeDeviceList();

            //When all Locations are done this event is called once.
            ActionMessages.Enqueue("SetupTftp");

            ActionMessages.Enqueue("ChangeTreeMessage=DetailDiscovery");

            DiscoveryState = "DeviceDetails";
        }
        /// <summary>
        /// Takes a group of WatbusEtherNet devices and Adds them to the Device List
        /// </summary>
        /// <param name="Connection"></param>
        public void AddEthernetGroup(WatbusConnection Connection)
        {
            // This placeholder has an empty SerialNumber, so slaves listed before the first root
            // get no parent. Each later root replaces it, and a slave attaches to the nearest root
            // before it.
            DeviceClass RootEthernetDevice = new DeviceClass();

            foreach (WatbusEventArgs WatbusDevice in Connection.ListOfDevices)
            {
                DeviceClass Dev = new DeviceClass();
                Dev.ConnectionType = "WatbusEthernet";
                Dev.WatbusDevice = WatbusDevice;
                Dev.MyWatbusConnection = Connection;
                Dev.MyWatbusLocation = Connection.Location;
                Dev.DeviceInfo.USBLocation = "";

                AddCommonDeviceInfo(Dev);

                if (WatbusDevice.IsRoot)
                {
                    Dev.IsRoot = true;
                    Dev.DeviceInfo.Location = WatbusDevice.busLocation;
                    Dev.DeviceInfo.EthLocation = WatbusDevice.busLocation;
                    RootEthernetDevice = Dev;
                    RootEthernetDevices.Add(Dev);
                }
                else
                {
                    Dev.IsRoot = false;
                    Dev.DeviceInfo.Location = WatbusDevice.busLocation;
                    Dev.DeviceInfo.Location = WatbusDevice.busLocation;
                    Dev.DeviceInfo.EthLocation = "";
                    SlaveEthernetDevices.Add(Dev);

                    // The parent link is skipped only when the placeholder is still current.
                    if (RootEthernetDevice.DeviceInfo.SerialNumber != "")
                    {
                        RootEthernetDevice.MyChildrenDevices.Add(Dev);
                        Dev.MyParentDev = RootEthernetDevice;
                    }
                }
            }
        }//AddEthernetGroup
        /// <summary>
        /// Take a Group of WatbusUsb devices and Add them to the Device List
        /// </summary>
        /// <param name="Connection"></param>
        public void AddUsbGroup(WatbusConnection Connection)
        {
            // Same placeholder rule as the Ethernet group: slaves before the first root are left
            // without a parent.
            DeviceClass RootUsbDevice = new DeviceClass();

            foreach (WatbusEventArgs WatbusDevice in Connection.ListOfDevices)
            {
                DeviceClass Dev = new DeviceClass();
                Dev.ConnectionType = "WatbusUSB";
                Dev.WatbusDevice = WatbusDevice;//we need this for Class and member list retreaval
                Dev.MyWatbusConnection = Connection;
                Dev.MyWatbusLocation = Connection.Location;
                Dev.DeviceInfo.EthLocation = "";

                AddCommonDeviceInfo(Dev);

                if (WatbusDevice.IsRoot)
                {
                    Dev.IsRoot = true;
                    // USB devices get fixed labels, not bus addresses.
                    Dev.DeviceInfo.Location = "USBMaster";
                    Dev.DeviceInfo.USBLocation = "USBMaster";
                    RootUsbDevice = Dev;
                    RootUsbDevices.Add(Dev);
                }
                else
                {
                    Dev.IsRoot = false;
                    Dev.DeviceInfo.Location = "USBSlave";
                    Dev.DeviceInfo.USBLocation = "USBSlave";
                    SlaveUsbDevices.Add(Dev);

                    if (RootUsbDevice.DeviceInfo.SerialNumber != "")
                    {
                        RootUsbDevice.MyChildrenDevices.Add(Dev);
                        Dev.MyParentDev = RootUsbDevice;
                    }
                }
            }
        }//AddUsbGroup
        /// <summary>
        /// Serial devices form a flat list with no root or parent links. Location is the port's own
        /// location string.
        /// </summary>
        public void AddSerialDevice(WatbusConnection Connection)
        {
            foreach (WatbusEventArgs WatbusDevice in Connection.ListOfDevices)
            {
                DeviceClass Dev = new DeviceClass();
                Dev.ConnectionType = "Watbus";
                Dev.WatbusDevice = WatbusDevice;
                Dev.MyWatbusConnection = Connection;
                Dev.MyWatbusLocation = Connection.Location;

                AddCommonDeviceInfo(Dev);

                Dev.IsRoot = false;
                Dev.DeviceInfo.Location = Connection.Location.Location;
                Dev.DeviceInfo.EthLocation = "";
                Dev.DeviceInfo.USBLocation = "";
                SerialDevices.Add(Dev);
            }
        }

        /// <summary>
        /// Returns the text starting one character after "SN:", skipping a separator. For example,
        /// "ABC SN: 1234" gives "1234". With no marker it returns "". When the marker ends the
        /// string, Substring throws.
        /// </summary>
        private string GetSerialNumberFromUniqueId(string UniqueId)
        {
            int Pos = UniqueId.IndexOf("SN:");
            if (Pos < 0)
                return "";

            Pos += 4;
            return UniqueId.Substring(Pos);
        }

        /// <summary>
        /// Adds device information that is common to Usb and Ethernet interfaces.
        /// </summary>
        /// <param name="Dev"></param>
        private void AddCommonDeviceInfo(DeviceClass Dev)
        {
            // Dev.WatbusDevice must be set before this call.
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
            // Every device shares the same PortSettings reference.
            Dev.Settings = PortSettings;
            Dev.Type = "";
            Dev.LastRxTime = DateTime.Now;
            Dev.LastPingTime = DateTime.Now;
            Dev.TransManagerRef = TransManagerRef;

            Dev.DeviceInfo.FirmwareVersion = WatbusDevice.revision;
            Dev.DeviceInfo.FirmwareVersion = String.Format(
                "{0}.{1}.{2}",
                WatbusDevice.releaseVersion,
                WatbusDevice.prototypeVersion,
                WatbusDevice.buildNumber);

            // A model number shorter than three characters makes Substring throw. "ST4…" becomes
            // "STx" and "PM6…" becomes "PMx". Others, such as "EZK…", keep their first three
            // characters.
            Dev.Type = Dev.DeviceInfo.ModelNumber.Substring(0, 3); //This is the first three or the model number
            if ((Dev.Type[0] == 'S') && (Dev.Type[1] == 'T')) Dev.Type = "STx";
            if ((Dev.Type[0] == 'P') && (Dev.Type[1] == 'M')) Dev.Type = "PMx";

            Dev.ProcessClassList();

        }
        /// <summary>
        /// Loops through the devices and requests the instance and member lists
        /// of every class that has not been requested yet.
        /// </summary>
        private int GetMemberDetails()
        {
            int MembersRequested = 0;
            int TotalRequestsSent = 0;
            int MaxRequests = 20;
            lock (DevicesRef)
            {
                foreach (DeviceClass Device in DevicesRef)
                {
                    // The counter counts devices marked in this call. Once more than MaxRequests
                    // are marked the pass stops, and a later call reaches the devices beyond them.
                    if (TotalRequestsSent > MaxRequests)
                    {
                        break;
                    }

                    if (Device.ClassesKnown == true)
                    {
                        foreach (ClassInfoClass ClassInfo in Device.ClassesInfo)
                        {
                            // A class is requested once only: InstancesRequested stays true, and
                            // the lists are non-null from here on.
                            if ((ClassInfo.InstanceList == null) && (ClassInfo.InstancesRequested == false))
                            {
                                ClassInfo.InstancesRequested = true;
                                ClassInfo.InstanceList = new List<byte>();
                                ClassInfo.MemberList = new List<byte>();
                                Device.RequestInstanceList(ClassInfo.ClassId);
                                Device.RequestMemberList(ClassInfo.ClassId);
                                MembersRequested++;
                            }
                        }

                        // End of discovery is marked once per device, in the same pass that queued
                        // its first requests. CheckForDone then waits for the device to reach
                        // "Complete".
                        if (Device.DiscoveryState == "Discovering")
                        {
                            Device.DiscoveryState = "EndSend";
                            Device.MarkEndOfDiscovery();
                            TotalRequestsSent++;
                        }
                    }
                }
            }
            return MembersRequested + TotalRequestsSent;
        }//GetMemberDetails

        /// <summary>
        /// Create a sorted list of devices based on zone.
        /// Device with the lowest zone will show up first in the List
        /// </summary>
        public void OrganizeDeviceList()
        {
            // Rebuilt from the five collected lists, which are never cleared, so every device
            // found so far is added again.
            DevicesRef.Clear();
            //Root Ethernet Devices
            DeviceClass Device;
            lock (DevicesRef)
            {
                foreach (DeviceClass D in RootEthernetDevices)
                {
                    Device = D;
                    DevicesRef.Add(Device);
                }
                foreach (DeviceClass D in SlaveEthernetDevices)
                {
                    Device = D;
                    DevicesRef.Add(Device);
                }
                foreach (DeviceClass D in RootUsbDevices)
                {
                    Device = D;
                    DevicesRef.Add(Device);
                }
                foreach (DeviceClass D in SlaveUsbDevices)
                {
                    Device = D;
                    DevicesRef.Add(Device);
                }
                foreach (DeviceClass D in SerialDevices)
                {
                    Device = D;
                    DevicesRef.Add(Device);
                }
                // List.Sort is not stable, so devices with equal zones can lose their
                // root-before-slave and Ethernet-before-USB order.
                DevicesRef.Sort(new ZoneComparer());
            }

            TreeMessage = "Complete";

            if (ActionMessages != null) ActionMessages.Enqueue("DeviceTreeRefresh");
        }//OrganizeDeviceList
        /// <summary>
        /// determines if discovery is complete
        /// </summary>
        private bool IsComplete()
        {
            if (DiscoveryState == "Complete") return true;
            else return false;
        }//IsComplete
        /// <summary>
        /// Connects via Ether Cat
        /// </summary>
        /// <param name="Settings"></param>
        public void ConnectViaEtherCAT(PortSettingsClass Settings)
        {
            // Stored even when EtherCAT is off, because StartDeviceDiscovery and
            // AddCommonDeviceInfo read this field.
            PortSettings = Settings;
            if (!Settings.UseEtherCAT) return;

            // EcatMaster starts out null and must be assigned by the owner first.
            NetworkAdapterList = EcatMaster.eCatGetNetworkDevices();
            // The adapter must match the description exactly. With no match, the method returns
            // silently without a tree refresh.
            NetworkInterface Adapter = NetworkAdapterList.Find(Net => Net.Description == Settings.EtherCATPort);
            if (Adapter == null)
                return;
            EcatMaster.eCatSetNetworkAdapter(Adapter.Id);

            // Relative paths resolve against the process working directory.
            if (!Directory.Exists("ENI_Files/"))
                Directory.CreateDirectory("ENI_Files");
            string EniFilePath = "ENI_Files/" + Settings.EtherCatEniFile;
            // A missing ENI file only shows a message, and initialisation still goes ahead.
            if (File.Exists(EniFilePath))
                EcatMaster.eCatSetEniFilename(EniFilePath);
            else
                MessageBox.Show("Can't Find ENI file " + Settings.EtherCatEniFile);

            WatloweCatMasterClass.eCatMasterRC Rc = EcatMaster.eCatMasterInit();
            // Init failure is reported, but devices are still read and the tree refreshed.
            if (Rc != WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
            {
                MessageBox.Show("Couldn't open EtherCAT network Code:" + Rc.ToString());
            }

            WatloweCatMasterClass.eMASTER_STATE State = EcatMaster.eCatGetState();
            EcatMaster.GetDevices();
            if (ActionMessages != null) ActionMessages.Enqueue("DeviceTreeRefresh");
        }//ConnectViaEtherCAT

        /// <summary>
        /// This is just used to debug the discovery process
        /// </summary>
        private void OutputToConsole(List<DeviceClass> DList, string Tag)
        {
            Console.Write("\r\n");
            Console.Write(Tag + "\r\n");
            Console.Write("\r\n");

            lock (DList)
            {

                foreach (DeviceClass DevInfo in DList)
                {
                    string OutString = DevInfo.DeviceInfo.EthLocation;
                    Console.Write("Root   ELoc: " + DevInfo.DeviceInfo.EthLocation.PadLeft(13) +
                                        "   Loc:" + DevInfo.DeviceInfo.Location + " " +
                                        DevInfo.DeviceInfo.Name.PadRight(20) +
                                        "  " + DevInfo.DeviceInfo.ModelNumber +
                                        "  " + DevInfo.DeviceInfo.SerialNumber + "\r\n");

                }


            }
        }
        /// <summary>
        /// Reads the Ethernet nodes to add or remove from EthernetNodes.txt
        /// </summary>
        private void LoadEthernetNodeList()
        {
            WatbusEtherNode Node;

            string State = "";
            string Line;
            string[] Pair = new string[2];
            //Double Check this file Exists
            if (!File.Exists("EthernetNodes.txt"))
            {
                File.Create("EthernetNodes.txt").Close();
                return;
            }
            StreamReader NodeFileReader = new StreamReader("EthernetNodes.txt");

            while (!NodeFileReader.EndOfStream)
            {
                Line = NodeFileReader.ReadLine();

                if (Line == "Add")
                {
                    State = "Add";
                    continue;
                }
                else if (Line == "Remove")
                {
                    State = "Remove";
                    continue;
                }

                //Read the name and ip address from the csv file
                Pair = Line.Split(new char[] { ',', ';' });
                Node = new WatbusEtherNode();
                Node.Address = Pair[0].Trim();
                // A line with no name gets "IP <address>". A blank line still makes a node with an
                // empty address.
                if (Pair.Length < 2) Node.Name = "IP " + Node.Address;
                else Node.Name = Pair[1].Trim();

                if (State == "Add")
                {
                    AddNodes.Add(Node);
                }
                else if (State == "Remove")
                {
                    RemoveNodes.Add(Node);
                }
            }
            NodeFileReader.Close();
        }

        /// <summary>
        /// Find a device by its model number.
        /// </summary>
        /// <param name="ModelNumber"></param>
        /// <returns></returns>
        public DeviceClass FindDeviceByModelNumber(string ModelNumber)
        {
            // Returns the first match in zone order, without taking the list lock.
            foreach (DeviceClass Dev in DevicesRef)
            {
                if (Dev.DeviceInfo.ModelNumber == ModelNumber)
                    return Dev;
            }

            // Couldn't find the device.
            return null;
        }//FindDeviceByModelNumber
        /// <summary>
        /// Find a device of a certain model type.  Model type is the
        /// first three characters of the device's model number. For
        /// example, an STX's model number is STX-1850123.
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public DeviceClass FindDeviceByType(string Type)
        {
            // Compares against DeviceClass.Type, so STx and PMx families must be looked up as
            // "STx" and "PMx", not by their literal model prefix.
            foreach (DeviceClass Dev in DevicesRef)
            {
                if (Dev.Type == Type)
                    return Dev;
            }

            // Couldn't find the device.
            return null;
        }//FindDeviceByType
        /// <summary>
        /// find the device that match the zone and connection
        /// </summary>
        /// <param name="Zone"></param>
        /// <param name="Connection"></param>
        public DeviceClass FindDeviceByZone(byte Zone, string Connection)
        {
            // Connection must be one of the ConnectionType strings set here: "WatbusEthernet",
            // "WatbusUSB" or "Watbus".
            foreach (DeviceClass Dev in DevicesRef)
            {
                if (Dev.ConnectionType == Connection)
                    if (Dev.DeviceInfo.Zone == Zone)
                        return Dev;
            }
            return null; //Didn't find anything
        }// FindDeviceByZone
        /// <summary>
        /// Get the Serial Communications Details
        /// </summary>
        /// <returns></returns>
        public NetworkClass GetSerialDetails()
        {
            // Returns null until StartDeviceDiscovery has filled System.
            foreach (NetworkClass Nclass in this.System)
            {
                if (Nclass.Interface.Interface == InterfaceType.Serial)
                    return Nclass;
            }

            return null;
        }
        /// <summary>
        /// Gets the Ethernet Communications Details.
        /// </summary>
        /// <returns></returns>
        public NetworkClass GetEthernetDetails()
        {
            foreach (NetworkClass Nclass in this.System)
            {
                if (Nclass.Interface.Interface == InterfaceType.Ethernet)
                    return Nclass;
            }

            return null;
        }
        /// <summary>
        /// GetEtherCATDetails
        /// </summary>
        /// <returns></returns>
        public NetworkClass GetEtherCATDetails()
        {
            return EtherCATNetwork;
        }
        /// <summary>
        /// Gets the USB Communications Details.
        /// </summary>
        /// <returns></returns>
        public NetworkClass GetUSBDetails()
        {
            foreach (NetworkClass Nclass in this.System)
            {
                if (Nclass.Interface.Interface == InterfaceType.Usb)
                    return Nclass;
            }
            return null;
        }

    }//Class
}
