/*
 * Builds and maintains a WinForms TreeView that groups a shared device list into EtherCAT,
 * standard bus, Ethernet and USB sections, with a child node per device and info rows under it.
 * Callers set MyTreeView and MyDevicesReference, call RequestRefresh, then call Refresh; the tree
 * is rebuilt only when that flag is set. A notification row is shown until NotificationTimer first
 * fires, which removes it, marks the scan complete and raises ScanComplete. Right-clicking certain
 * info rows sends a non-volatile save or an EtherCAT state change, and ManageNodeDetailsTick
 * recolours device nodes from their current online status.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Talvevan
    {
    internal class DeviceTreeViewer
        {
        /// <summary>
        /// Image indexes into the ImageList of the tree view, used only for the four group root
        /// nodes.
        /// </summary>
        private const byte    dImageIndexTalvevan   = 3;
        private const byte    dImageIndexEtherCat = 4;
        private const byte    dImageIndexEthernet = 5;
        private const byte    dImageIndexUSB      = 6;
        /// <summary>
        /// Serves both as the row label and as the exact text MyTreeView_MouseDown compares
        /// against, so a row only acts as a save button while its text equals this constant.
        /// </summary>
        private const string  SaveToken     = "<Right Click> Save to Non-Volatile";
        /// <summary>
        /// Prefix of the EtherCAT state row; the current state is appended, so the mouse handler
        /// matches it with Contains rather than equality.
        /// </summary>
        private const string  EtherCatStateToken = "<Right Click> EtherCAT State: ";

        public TreeView                     MyTreeView;
        /// <summary>
        /// Shared device list read by every Add*Nodes method; it may be null, in which case each
        /// group root is still added but left empty.
        /// </summary>
        public List<DeviceClass>            MyDevicesReference; //ll the devices and information
        /// <summary>
        /// Device types to show in the EtherCAT, Ethernet and USB groups; when empty, every type is
        /// shown.
        /// </summary>
        private List<string>                DeviceFilterList    = new List<string>();
        /// <summary>
        /// Group names to show ("StandardBus", "EtherCAT", "Ethernet", "USB"); when empty, all four
        /// groups are built.
        /// </summary>
        private List<string>                NetworkFilterList   = new List<string>();
        public  bool                        MasterFilter        = false;
        public  ContextMenuStrip            PopUpMenu;

        public delegate void ScanCompleteDelegate();

        /// <summary>
        /// Top-level row created by AddNotification on each Refresh while the notification timer is
        /// still running.
        /// </summary>
        private TreeNode                    NotificationNode;
        public bool                         RefreshNeeded;
        public bool                         DeviceScanComplete;
        public bool                         ShowDetails;
        public bool                         UseSerialTiming;
        /// <summary>
        /// Invoked once by NotificationTimer_Tick, after the notification row is removed and
        /// DeviceScanComplete is set.
        /// </summary>
        public ScanCompleteDelegate         ScanComplete;
        private Timer                       NotificationTimer;
        private Timer                       SendingDoneTimer;

        public DeviceTreeViewer()
            {
            CreateObjects();
            }
        /// <summary>
        /// When ShowClassDetails is true, every device node also gets a "Classes" subtree from
        /// AddClassInfo.
        /// </summary>
        public DeviceTreeViewer(bool ShowClassDetails)
            {
            CreateObjects();
            ShowDetails     = ShowClassDetails;
            }

        public void AddDeviceFilter(string Filter)
            {
            DeviceFilterList.Add(Filter);
            }
        public void AddNetworkFilter(string Filter)
            {
            NetworkFilterList.Add(Filter);
            }
        /// <summary>
        /// Creates both timers; the notification timer starts running here, so its period counts
        /// from construction, while the sending timer stays off until a save is clicked.
        /// </summary>
        private void CreateObjects()
            {
            NotificationTimer = new Timer();
            // At this point UseSerialTiming still holds its default false, so the first branch
            // does not run during construction and the interval starts at 5000 ms.
            if (UseSerialTiming)    NotificationTimer.Interval = 20000;
            else                    NotificationTimer.Interval = 5000;

            NotificationTimer.Enabled = true;
            NotificationTimer.Tick   += new System.EventHandler(this.NotificationTimer_Tick);
            SendingDoneTimer          = new Timer();
            SendingDoneTimer.Interval = 1000;
            SendingDoneTimer.Enabled  = false;
            SendingDoneTimer.Tick    += new System.EventHandler(this.SendingDoneTimer_Tick);
            }
        /// <summary>
        /// Rebuilds the whole tree only when RequestRefresh has set the flag; the flag is cleared
        /// first, so a call with no pending request returns without touching the tree.
        /// </summary>
        public void Refresh()
            {
            if (!RefreshNeeded) return;
            RefreshNeeded = false;

            // BeginUpdate and EndUpdate suppress repainting while nodes are cleared and re-added,
            // so the view redraws once.
            MyTreeView.BeginUpdate();
            // Clearing drops every old node, including the previous notification row; each shown
            // device then gets a new node stored in DeviceClass.TreeNode.
            MyTreeView.Nodes.Clear();
            // Group order in the tree follows these calls: EtherCAT, standard bus, Ethernet, then
            // USB, with the notification row last.
            AddEtherCatNodes();
            AddWatbusNodes();
            AddEthernetNodes();
            AddUsbNodes();
            // Removing before adding keeps exactly one subscription even though Refresh runs many
            // times; removing a handler that is not attached has no effect.
            MyTreeView.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.MyTreeView_MouseDown);
            MyTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyTreeView_MouseDown);
            // UseSerialTiming is set after construction, so the longer interval is applied here.
            if (UseSerialTiming && NotificationTimer.Enabled && NotificationTimer.Interval != 20000) NotificationTimer.Interval = 20000;
            // The timer is only ever disabled by its own tick and never re-enabled, so after the
            // first tick later refreshes add no notification row.
            if (NotificationTimer.Enabled) AddNotification();
            MyTreeView.EndUpdate();
            }
        public void RequestRefresh()
            {
            RefreshNeeded = true;
            }
        /// <summary>
        /// Requires a prior Refresh that added the notification row, since NotificationNode stays
        /// null until AddNotification runs.
        /// </summary>
        public void SetMessage(String Message)
            {
            NotificationNode.Text = Message;
            }
        /// <summary>
        /// Walks only two levels, group roots and their direct children, so info rows are never
        /// examined; only nodes whose Tag is a DeviceClass are recoloured.
        /// </summary>
        public void ManageNodeDetailsTick()
            {
            DeviceClass     Device;

            foreach (TreeNode node in MyTreeView.Nodes)
                {
                foreach (TreeNode child in node.Nodes)
                    {
                    if (child.Tag is DeviceClass)
                        {
                        Device = child.Tag as DeviceClass;
                        // Red for a lost device wins over everything, then blue for non-root
                        // devices, then black; this replaces the colours the Ethernet and USB
                        // builders chose.
                        if (Device.OnLineStatus.Contains("Lost"))
                            {
                            child.ForeColor = Color.Red;
                            }
                        else if (!Device.IsRoot)
                            {
                            child.ForeColor = Color.Blue;
                            }
                        else
                            {
                            child.ForeColor = Color.Black;
                            }

                        // Keeps the node Name in step with the model number, which can change
                        // after the node was built; the displayed Text is not updated here.
                        if (child.Name != Device.DeviceInfo.ModelNumber)
                            {
                            child.Name = Device.DeviceInfo.ModelNumber;
                            }
                        }
                    }
                }
            }
        /// <summary>
        /// Right-click handler; only the save row and the EtherCAT state row react, and their
        /// parent is the device node whose Tag holds the DeviceClass.
        /// </summary>
        private void MyTreeView_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button != MouseButtons.Right)  return;

            TreeNode node = MyTreeView.GetNodeAt(e.X, e.Y);
            if (node == null) return;

            DeviceClass Device;

            // After a save is sent the text becomes "Sending...", so the EtherCAT check below
            // cannot also match and a second right-click does nothing until the timer restores the
            // label.
            if (node.Text == SaveToken)
                {
                Device      = (DeviceClass) node.Parent.Tag;
                Device.SendSaveNonVolatile();
                node.Text   = "Sending...";
                // The clicked node is stored in the timer Tag so the tick handler knows which
                // label to restore one second later.
                SendingDoneTimer.Tag = node;
                SendingDoneTimer.Enabled = true;
                }
            if (node.Text.Contains(EtherCatStateToken))
                {
                Device      = (DeviceClass) node.Parent.Tag;
                // Requests the OP state from the EtherCAT master, then reads the state back so the
                // row shows what the master reports rather than what was asked for.
                var RetCode = Device.EtherCATDevice.MyEtherCatMaster.eCatSetState(EcatMaster.WatloweCatMasterClass.eMASTER_STATE.OP);
                node.Text   = EtherCatStateToken + Device.EtherCATDevice.MyEtherCatMaster.eCatGetState().ToString();
                }
            }
        /// <summary>
        /// Runs once per save click: stops itself, then puts the save label back so the row becomes
        /// clickable again.
        /// </summary>
        private void SendingDoneTimer_Tick(object sender, System.EventArgs e)
            {
            SendingDoneTimer.Enabled = false;
            TreeNode node = (TreeNode)SendingDoneTimer.Tag;
            node.Text = SaveToken;
            }
        /// <summary>
        /// Builds the standard bus group from devices whose ConnectionType is "Watbus"; unlike the
        /// other groups, DeviceFilterList is not consulted here.
        /// </summary>
        private void AddWatbusNodes()
            {
            // With a non-empty network filter the group is built only if "StandardBus" is listed;
            // an empty filter means every group is built.
            if (NetworkFilterList.Count > 0)
                if (! NetworkFilterList.Contains("StandardBus")) return;

            TreeNode rootNode = MyTreeView.Nodes.Add("Standard Bus Devices");
            rootNode.ImageIndex         = dImageIndexTalvevan;
            rootNode.SelectedImageIndex = dImageIndexTalvevan;

            if (MyDevicesReference != null)
                {
                TreeNode childNode;
                TreeNode subChildNode;
                DeviceInfoClass Device;

                for (int i = 0; i < MyDevicesReference.Count; i++)
                    {
                    DeviceClass DeviceClass = MyDevicesReference[i];
                    // A null entry ends the whole loop, so devices after it are not added to this
                    // group.
                    if (DeviceClass == null) return;

                    if (  DeviceClass.ConnectionType != "Watbus")
                        continue;

                    Device = DeviceClass.DeviceInfo;
                    // Devices without a model number are skipped, since the model number is the
                    // device node text.
                    if (Device.ModelNumber == null)
                        {
                        continue;
                        }

                    // Both branches create the same device node; the RMZ branch also adds the
                    // underlined blue save row as its first child so it sits above the info rows.
                    if (DeviceClass.Type == "RMZ")
                        {
                        childNode               = rootNode.Nodes.Add(Device.ModelNumber);
                        childNode.ContextMenuStrip = PopUpMenu;
                        childNode.Tag              = DeviceClass;
                        DeviceClass.TreeNode       = childNode;

                        subChildNode                    = childNode.Nodes.Add(SaveToken);
                        subChildNode.ImageIndex         = 100;
                        subChildNode.SelectedImageIndex = 100;
                        subChildNode.NodeFont           = new Font("Arial", 10, FontStyle.Underline);
                        subChildNode.ForeColor          = Color.Blue;
                        }
                    else
                        {
                        childNode                       = rootNode.Nodes.Add(Device.ModelNumber);
                        childNode.ContextMenuStrip      = PopUpMenu;
                        childNode.Tag                   = DeviceClass;
                        DeviceClass.TreeNode            = childNode;
                        }

                    // Info rows follow in fixed order: zone, Watbus address, name, serial number,
                    // firmware revision.
                    subChildNode                    = childNode.Nodes.Add("Zone " + Device.Zone );
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);

                    subChildNode                    = childNode.Nodes.Add("Watbus Address " + Device.WatbusAddress);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);

                    subChildNode                    = childNode.Nodes.Add("Name " + Device.Name );
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);

                    subChildNode                    = childNode.Nodes.Add("SN " + Device.SerialNumber);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);

                    subChildNode                    = childNode.Nodes.Add("Revision " + Device.FirmwareVersion);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);

                    // The Classes subtree is added last, so it appears below the info rows.
                    if (ShowDetails)
                        {
                        AddClassInfo(childNode, DeviceClass);
                        }
                    }
                }
            rootNode.Expand();
            }
        /// <summary>
        /// Builds the EtherCAT group from devices whose ConnectionType is "EtherCAT", applying both
        /// the network filter and the device type filter.
        /// </summary>
        private void AddEtherCatNodes()
            {
            if (NetworkFilterList.Count > 0)
                if (! NetworkFilterList.Contains("EtherCAT")) return;

            TreeNode rootNode = MyTreeView.Nodes.Add("EtherCAT Devices");
            rootNode.ImageIndex         = dImageIndexEtherCat;
            rootNode.SelectedImageIndex = dImageIndexEtherCat;

            if (MyDevicesReference != null)
                {
                TreeNode childNode;
                TreeNode subChildNode;
                DeviceInfoClass Device;

                for (int i = 0; i < MyDevicesReference.Count; i++)
                    {
                    DeviceClass DeviceClass = MyDevicesReference[i];
                    if (DeviceClass == null) return;

                    if (DeviceClass.ConnectionType != "EtherCAT")
                        continue;

                    // With a non-empty type filter, a device is shown only if its Type is listed;
                    // for example a filter holding only "RMZ" hides every other type.
                    if (DeviceFilterList.Count > 0)
                        if (!DeviceFilterList.Contains(DeviceClass.Type))
                            continue;

                    Device = DeviceClass.DeviceInfo;

                    // Unlike the other groups there is no model number check before adding the
                    // node here.
                    childNode                       = rootNode.Nodes.Add(Device.ModelNumber);
                    childNode.ContextMenuStrip      = PopUpMenu;
                    childNode.Tag                   = DeviceClass;
                    DeviceClass.TreeNode            = childNode;

                    if (DeviceClass.Type == "RMZ")
                        {
                        subChildNode                    = childNode.Nodes.Add(SaveToken);
                        subChildNode.ImageIndex         = 100;
                        subChildNode.SelectedImageIndex = 100;
                        subChildNode.NodeFont           = new Font("Arial", 10, FontStyle.Underline);
                        subChildNode.ForeColor          = Color.Blue;
                        }

                    // Rows follow in order: optional save row, EtherCAT address, zone, name,
                    // serial number, revision, then the live state row.
                    subChildNode                    = childNode.Nodes.Add("Addr " + Device.EtherCATAddress);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);

                    subChildNode                    = childNode.Nodes.Add("Zone " + Device.Zone);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);

                    subChildNode                    = childNode.Nodes.Add("Name: " + Device.Name);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);

                    subChildNode                    = childNode.Nodes.Add("SN " + Device.SerialNumber);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont = new Font("Arial", 10);

                    subChildNode                    = childNode.Nodes.Add("Revision " + Device.FirmwareVersion);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont = new Font("Arial", 10);

                    // The state text is read from the device EtherCAT master when the tree is
                    // built, and only changes again on Refresh or after a right-click on this row.
                    subChildNode                    = childNode.Nodes.Add(EtherCatStateToken + DeviceClass.EtherCATDevice.MyEtherCatMaster.eCatGetState().ToString());
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10, FontStyle.Underline);
                    subChildNode.ForeColor          = Color.Blue;

                    if (ShowDetails)
                        {
                        AddClassInfo(childNode, DeviceClass);
                        }
                    }
                }
            rootNode.Expand();
            }
        /// <summary>
        /// Builds the Ethernet group from devices whose ConnectionType is "WatbusEthernet",
        /// applying both filters and skipping devices without a model number.
        /// </summary>
        private void AddEthernetNodes()
            {
            if (NetworkFilterList.Count > 0)
                if (! NetworkFilterList.Contains("Ethernet")) return;

            TreeNode rootNode = MyTreeView.Nodes.Add("Ethernet Devices");
            rootNode.ImageIndex         = dImageIndexEthernet;
            rootNode.SelectedImageIndex = dImageIndexEthernet;

            if (MyDevicesReference != null)
                {
                TreeNode childNode;
                TreeNode subChildNode;
                DeviceInfoClass Device;

                for (int i = 0; i < MyDevicesReference.Count; i++)
                    {
                    DeviceClass DeviceClass = MyDevicesReference[i];
                    if (DeviceClass == null) return;

                    if (DeviceClass.ConnectionType != "WatbusEthernet")
                        continue;

                    if (DeviceFilterList.Count > 0)
                        if (!DeviceFilterList.Contains(DeviceClass.Type))
                            continue;

                    Device = DeviceClass.DeviceInfo;
                    if (Device.ModelNumber == null)
                        {
                        continue;
                        }

                    childNode                       = rootNode.Nodes.Add(Device.ModelNumber);
                    childNode.ContextMenuStrip      = PopUpMenu;
                    childNode.Tag                   = DeviceClass;
                    DeviceClass.TreeNode            = childNode;

                    // Lost devices are red; otherwise black when EthLocation equals Location and
                    // blue when they differ. ManageNodeDetailsTick later replaces this with its
                    // own rule.
                    if (DeviceClass.OnLineStatus.Contains("Lost"))
                        {
                        childNode.ForeColor         = Color.Red;
                        }
                    else if (Device.EthLocation == Device.Location )
                        {
                        childNode.ForeColor         = Color.Black;
                        }
                    else
                        {
                        childNode.ForeColor         = Color.Blue;
                        }

                    if (DeviceClass.Type == "RMZ")
                        { 
                        subChildNode                    = childNode.Nodes.Add(SaveToken);
                        subChildNode.ImageIndex         = 100;
                        subChildNode.SelectedImageIndex = 100;
                        subChildNode.NodeFont           = new Font("Arial", 10, FontStyle.Underline);
                        subChildNode.ForeColor          = Color.Blue;
                        }

                    subChildNode                    = childNode.Nodes.Add("Zone " + Device.Zone);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);
                    subChildNode                    = childNode.Nodes.Add("Name " + Device.Name);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);
                    subChildNode                    = childNode.Nodes.Add("SN "   + Device.SerialNumber );
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);
                    subChildNode                    = childNode.Nodes.Add("Revision " + Device.FirmwareVersion);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);
                    // The IP address row shows Location, the same value compared with EthLocation
                    // above.
                    subChildNode                    = childNode.Nodes.Add("IP Address " + Device.Location);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);
                    if (ShowDetails)
                        {
                        AddClassInfo(childNode, DeviceClass);
                        }
                    }
                }
            rootNode.Expand();
            }
        /// <summary>
        /// Builds the USB group from devices whose ConnectionType is "WatbusUSB", applying both
        /// filters and skipping devices without a model number.
        /// </summary>
        private void AddUsbNodes()
            {
            if (NetworkFilterList.Count > 0)
                if (!NetworkFilterList.Contains("USB")) return;

            TreeNode rootNode = MyTreeView.Nodes.Add("USB Devices");
            rootNode.ImageIndex         = dImageIndexUSB;
            rootNode.SelectedImageIndex = dImageIndexUSB;

            if (MyDevicesReference != null)
                {
                TreeNode childNode;
                TreeNode subChildNode;
                DeviceInfoClass Device;

                for (int i = 0; i < MyDevicesReference.Count; i++)
                    {
                    DeviceClass DeviceClass = MyDevicesReference[i];
                    if (DeviceClass == null) return;

                    if (DeviceClass.ConnectionType != "WatbusUSB")
                        continue;

                    if (DeviceFilterList.Count > 0)
                        if (!DeviceFilterList.Contains(DeviceClass.Type))
                            continue;

                    Device = DeviceClass.DeviceInfo;
                    if (Device.ModelNumber == null)
                        {
                        continue;
                        }

                    childNode                       = rootNode.Nodes.Add(Device.ModelNumber);
                    childNode.ContextMenuStrip      = PopUpMenu;
                    childNode.Tag                   = DeviceClass;
                    DeviceClass.TreeNode            = childNode;

                    // Lost devices are red; a null USBLocation or one containing "USBMaster" gives
                    // black, and "USBSlave" gives blue. If none match, the node keeps the default
                    // colour.
                    if (DeviceClass.OnLineStatus.Contains("Lost"))
                        {
                        childNode.ForeColor         = Color.Red;
                        }
                    else if (DeviceClass.DeviceInfo.USBLocation == null)
                        {
                        childNode.ForeColor = Color.Black;
                        }
                    else if (DeviceClass.DeviceInfo.USBLocation.Contains( "USBMaster" ))
                        {
                        childNode.ForeColor = Color.Black;
                        }
                    else if (DeviceClass.DeviceInfo.USBLocation.Contains( "USBSlave" ))
                        {
                        childNode.ForeColor = Color.Blue;
                        }

                    if (DeviceClass.Type == "RMZ")
                        {
                        subChildNode                    = childNode.Nodes.Add(SaveToken);
                        subChildNode.ImageIndex         = 100;
                        subChildNode.SelectedImageIndex = 100;
                        subChildNode.NodeFont           = new Font("Arial", 10, FontStyle.Underline);
                        subChildNode.ForeColor          = Color.Blue;
                        }

                    subChildNode                    = childNode.Nodes.Add("Zone " + Device.Zone);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);
                    subChildNode                    = childNode.Nodes.Add("Name " + Device.Name);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);
                    subChildNode                    = childNode.Nodes.Add("SN " + Device.SerialNumber);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);
                    subChildNode                    = childNode.Nodes.Add("Revision " + Device.FirmwareVersion);
                    subChildNode.ImageIndex         = 100;
                    subChildNode.SelectedImageIndex = 100;
                    subChildNode.NodeFont           = new Font("Arial", 10);
                    if (ShowDetails)
                        {
                        AddClassInfo(childNode, DeviceClass);
                        }
                    }
                }
            rootNode.Expand();
            }
        /// <summary>
        /// Adds a "Classes" node under the device node with one child per class, labelled with its
        /// name and id; a class with an instance list gets one more child listing them.
        /// </summary>
        private void AddClassInfo(TreeNode Node, DeviceClass Dev)
            {
            TreeNode    ZoneChild;
            TreeNode    ZoneInstanceChild;

            ZoneChild               = Node.Nodes.Add("Classes");
            ZoneChild.ImageIndex    = 100;
            ZoneChild.SelectedImageIndex = 100;
            ZoneChild.NodeFont      = new Font("Arial", 10);

            foreach (ClassInfoClass Class in Dev.ClassesInfo)
                {
                ZoneInstanceChild     = ZoneChild.Nodes.Add(Class.Name + " " + Class.ClassId);
                ZoneInstanceChild.ImageIndex = 100;
                ZoneInstanceChild.SelectedImageIndex = 100;
                ZoneInstanceChild.NodeFont = new Font("Arial", 10);
                if (Class.InstanceList != null)
                    {
                    // Joins instances with commas and trims the trailing one: instances 1, 2, 3
                    // give "1,2,3," and then "1,2,3"; a single instance 5 gives "5," and then "5".
                    string tempStr = "";
                    foreach (byte instance in Class.InstanceList)
                        {
                        tempStr += instance.ToString() + ",";
                        }
                    // Any non-empty list yields at least two characters, so its trailing comma is
                    // always removed; an empty list leaves an empty string, and an empty-text row
                    // is still added.
                    if ( tempStr.Length >1 ) tempStr = tempStr.Remove(tempStr.Length-1);   // Remove last comma
                    TreeNode tempNode = ZoneInstanceChild.Nodes.Add(tempStr);
                    tempNode.ImageIndex = 100;
                    tempNode.SelectedImageIndex = 100;
                    tempNode.NodeFont = new Font("Arial", 10);
                    }
                }
            }

        /// <summary>
        /// Adds the notification row after all groups and records it in the timer Tag as well as in
        /// NotificationNode.
        /// </summary>
        private void AddNotification()
            {
            NotificationNode                    = MyTreeView.Nodes.Add("...Devices are joining the network...");
            NotificationNode.ImageIndex         = 0;
            NotificationNode.SelectedImageIndex = 0;
            NotificationTimer.Tag               = NotificationNode;
            }
        /// <summary>
        /// Fires once, since it disables its own timer first; the tree is not rebuilt, only the
        /// notification row is removed.
        /// </summary>
        private void NotificationTimer_Tick(object sneder, EventArgs e)
            {
            NotificationTimer.Enabled   = false;
            // Falls back to the node kept in the timer Tag when the field is null.
            if (NotificationNode == null)   NotificationNode = (TreeNode) NotificationTimer.Tag;
            if (NotificationNode != null)   MyTreeView.Nodes.Remove(NotificationNode);

            // The flag is set before ScanComplete is invoked, so a handler that reads
            // DeviceScanComplete sees true.
            DeviceScanComplete = true;
            if (ScanComplete != null) ScanComplete();
            }
        }
    }
