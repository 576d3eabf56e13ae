/*
 * Builds and runs the program's main window. The constructor creates the services and hands each
 * one the same `Devices` list, the `ActionMessages` queue and the form's controls, then removes
 * the tabs that the feature flags leave out. On load, device discovery starts on a background
 * thread. From then on `timer1_Tick` is the single place where the UI thread reacts to that work:
 * it drains the message queue, ticks every device, copies what the devices report into the log box
 * and applies commands that arrive over the pipe. The remaining handlers pass a button press or
 * menu choice to the object behind the page, usually acting on the device whose node is selected
 * in the device tree. Closing the form stops the timer first and then the background services.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CommonTools;
using ModbusProtocol;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Talvevan.Services;
using Talvevan.Tftp;

namespace Talvevan
{
	public partial class Form1 : Form
    {
        /// <summary>
        /// The one device list shared by reference with discovery, the EtherCAT master, the tree
        /// viewers, Live Watch, the mapping pages, Pedestal and Quad. Discovery refills it from its
        /// own thread, so every walk over it in this class takes `lock (Devices)` first.
        /// </summary>
        internal List<DeviceClass> Devices = new List<DeviceClass>();
        /// <summary>
        /// Text messages that discovery posts for the UI. `timer1_Tick` takes them out in arrival
        /// order and acts on "DeviceTreeRefresh", "DiscoveryComplete", "SetupTftp" and any message
        /// starting with "ChangeTreeMessage=". Other texts are dequeued and dropped.
        /// </summary>
        internal Queue<string> ActionMessages = new Queue<string>();
        internal TransactionManagerClass TransManager;
        internal WatbusPollingEngine PollingEngine;
        internal EtherCatClientClass EtherCatClient;
        internal DiscoveryServiceClass Discovery;
        internal DeviceTreeViewer TreeViewer;
        internal SetupPageMgr SetupPage;
        internal LiveCharting LiveWatch;
        internal FileViewerClass FileViewer;
        /// <summary>
        /// Offline devices built from files by `LoadFile`, one for each open file tab. They are
        /// ticked and logged together with `Devices` on every timer tick. In this class they are
        /// touched only from UI handlers and the timer, so no lock is taken on them.
        /// </summary>
        internal List<DeviceClass> FileDevices = new List<DeviceClass>();
        /// <summary>
        /// The device whose `DeviceErrorLog` is echoed into the log box. A Validate menu item sets
        /// it, and it stays set until another Validate picks a different device.
        /// </summary>
        DeviceClass ErrorLogDevice;
        /// <summary>
        /// How many entries of `ErrorLogDevice.DeviceErrorLog` have already been written to the
        /// log, which is also the index of the next entry to write.
        /// </summary>
        int ErrorLogShown;
        /// <summary>
        /// Set at the first "DiscoveryComplete" so that the EtherCAT connection is made only once,
        /// whatever number of completion messages follow.
        /// </summary>
        bool EtherCatConnected;

        /// <summary>
        /// The order of these steps matters. Each object has to exist before another is handed a
        /// reference to it, for example `TransManager` before the polling engine and the EtherCAT
        /// client, and `SetupPage` before `Discovery.PortSettings`. The feature-dependent pages
        /// come last because `SetupQuadTab` and `SetupPedestal` need `Discovery`, `Devices` and the
        /// setup page's port settings.
        /// </summary>
        public Form1()
        {
            // Creates every designer control that the lines below hand to the services, so it has
            // to run first.
            InitializeComponent();

            // The link library starts looking for its ports as soon as it is first used.
            WatbusFactory.Init();

            // The polling engine and the transaction manager share one Watbus client. The EtherCAT
            // client is attached to the transaction manager, and its master is given the shared
            // device list.
            TransManager = new TransactionManagerClass();
            PollingEngine = new WatbusPollingEngine();
            PollingEngine.Client = TransManager.WatbusClient;
            EtherCatClient = new EtherCatClientClass();
            TransManager.EtherCATClient = EtherCatClient;
            EtherCatClient.EcatMaster.DeviceRef = Devices;
            EtherCatClient.EcatMaster.TransManagerRef = TransManager;

            // Discovery writes found devices into the shared list and posts its progress to
            // `ActionMessages`, which the timer reads on the UI thread.
            Discovery = new DiscoveryServiceClass();
            Discovery.DevicesRef = Devices;
            Discovery.ActionMessages = ActionMessages;
            Discovery.TransManagerRef = TransManager;
            Discovery.EcatMaster = EtherCatClient.EcatMaster;

            // The device tree is drawn from the shared list, and right-clicking a node opens
            // `contextMenuDevices`.
            TreeViewer = new DeviceTreeViewer();
            TreeViewer.MyTreeView = treeViewDevices;
            TreeViewer.MyDevicesReference = Devices;
            TreeViewer.PopUpMenu = contextMenuDevices;

            // `PortSettings` is the same object on the setup page and in discovery, so port edits
            // made on the Setup tab reach discovery without being copied.
            SetupPage = new SetupPageMgr();
            SetupPage.MyGrid = dataGridViewSetup;
            SetupPage.DiscoveryRef = Discovery;
            Discovery.PortSettings = SetupPage.PortSettings;

            // `SetupLiveWatch` uses this object, and it also starts the pipe server when that
            // feature is on.
            LiveWatch = new LiveCharting();
            SetupLiveWatch();

            FileViewer = new FileViewerClass(treeViewFiles);

            // The TFTP page has its own device tree, built from the same shared list.
            TftpDirectory = new TftpDirectoryClass();
            TftpDirectory.GuiPanel = panelTftp;
            TftpDirectory.DevicesTree.MyTreeView = treeViewTftpDevices;
            TftpDirectory.DevicesTree.MyDevicesReference = Devices;

            // Each page object below is still created when its tab is removed. For the probe pages
            // this matters because `Form1_FormClosing` calls `ProbeCal.Stop` and
            // `ProbeProduction.Stop` without a null check.
            if (!FeatureSet.Setup) tabControl1.TabPages.Remove(tabPageSetup);
            // The Quad page is set up when either Quad or Dual is enabled. `Quad` stays null
            // otherwise, and the timer and close code check for that.
            if (FeatureSet.Quad || FeatureSet.Dual) SetupQuadTab(); else tabControl1.TabPages.Remove(tabPageQuad);
            SetupPedestal();
            // The Set Model Number menu item is only shown where the feature allows it.
            toolStripMenuItemSetModelNumber.Visible = FeatureSet.ChangeModelNumber;
            // Setting the index raises `comboBoxGroupBy_SelectedIndexChanged`, which acts only
            // when the selected parameter tab carries a device grid.
            comboBoxGroupBy.SelectedIndex = 0;
            SetupRmzMapping();
            CreateFilePages();
            SetupProbeAndLoopTabs();
        }

        /// <summary>
        /// Shows the tab that StartTab= in Features.eff names; without one the first tab stays.
        /// Discovery starts from the saved settings: the Watbus locations on a worker thread, since
        /// location discovery waits for every location to answer, then EtherCAT once that is
        /// complete, because organizing the Watbus devices refills the device list.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Mono without a window manager does not maximize: the window takes the screen itself
            Bounds = Screen.PrimaryScreen.WorkingArea;
            // Every page is compared, so if several pages carry the `StartTab` text, the last of
            // them is the one selected.
            foreach (TabPage page in tabControl1.TabPages)
            {
                if (page.Text == FeatureSet.StartTab)
                    tabControl1.SelectedTab = page;
            }

            // Builds the device tree and the Files tree now rather than at the first timer tick.
            TreeViewer.RequestRefresh();
            TreeViewer.Refresh();
            FileViewer.PopulateTreeView();
            treeViewFiles.ExpandAll();
            // As a background thread it cannot keep the process alive after the window closes. It
            // runs `StartWatbusDiscovery`, which may wait for the serial ports before it starts.
            Thread discoveryThread = new Thread(StartWatbusDiscovery);
            discoveryThread.IsBackground = true;
            discoveryThread.Start();
            // The timer is switched on only after discovery has been launched, and from this point
            // every message discovery posts is handled on the UI thread.
            timer1.Enabled = true;
        }

        /// <summary>
        /// Runs on the discovery thread. It polls at most 50 times, 100 ms apart, so the wait is at
        /// most about 5 s. If no serial location has appeared by then, discovery starts anyway with
        /// whatever locations exist.
        /// </summary>
        private void StartWatbusDiscovery()
        {
            // The serial link lists its ports shortly after the link library starts: wait for
            // them, a few seconds at most.
            for (int i = 0; i < 50 && WatbusFactory.AvailableLocations(InterfaceType.Serial).Count == 0; i++)
                Thread.Sleep(100);
            Discovery.StartDeviceDiscovery(SetupPage.PortSettings);
        }

        /// <summary>
        /// Runs on the UI thread at the timer's interval. The order inside is: drain messages,
        /// rebuild or refresh trees, tick pages and devices, write device output to the log, echo
        /// the error log, then apply pipe commands.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            while (ActionMessages.Count > 0)
            {
                string Message = ActionMessages.Dequeue();
                // Discovery may have placed new `DeviceClass` objects in the list, so each device
                // is given the Live Watch and Discovery references again before the trees and the
                // Setup tab are redrawn.
                if (Message == "DeviceTreeRefresh" || Message == "DiscoveryComplete")
                {
                    lock (Devices)
                    {
                        foreach (DeviceClass Device in Devices)
                        {
                            Device.LiveWatch = LiveWatch;
                            Device.MyDiscovery = Discovery;
                        }
                    }
                    TreeViewer.RequestRefresh();
                    // `FlashLoad` exists only after the Flash tab has been shown once.
                    if (FlashLoad != null) FlashLoad.RefreshTree();
                    SetupPage.RefreshSetupTab();
                }
                // the Quad page starts once, at the first message by which a PGL device is found
                if (Message == "DiscoveryComplete" && Quad != null && !QuadStarted)
                {
                    // `QuadStarted` becomes true only if `Start` filled at least one entry of
                    // `PGDevices`. When every entry is still null, the next "DiscoveryComplete"
                    // calls `Start` again.
                    Quad.Start();
                    QuadStarted = Quad.PGDevices.Exists(d => d != null);
                }
                // EtherCAT discovery is started only after the first completion message, so it
                // runs after the Watbus locations are organized. `EtherCatConnected` stops later
                // completion messages from starting it again.
                if (Message == "DiscoveryComplete" && !EtherCatConnected)
                {
                    EtherCatConnected = true;
                    Discovery.ConnectViaEtherCAT(SetupPage.PortSettings);
                }
                // Sets up the TFTP page when discovery asks for it.
                if (Message == "SetupTftp")
                    TftpDirectory.Setup();
                // The prefix is removed and the rest becomes the tree's message; for example
                // "ChangeTreeMessage=Scanning" shows "Scanning".
                if (Message.StartsWith("ChangeTreeMessage="))
                    TreeViewer.SetMessage(Message.Replace("ChangeTreeMessage=", ""));
            }
            // Runs every tick: if the Flash tab's tree has taken the devices' nodes, a rebuild of
            // the device tree is requested here.
            ReclaimTreeNodes();
            TreeViewer.Refresh();
            // After the tree refresh, the per-tick work of the tree's node details, the assembly
            // builder's grids, the pedestal start check and the Quad pages follows.
            TreeViewer.ManageNodeDetailsTick();
            AssemblyBuilder.RefreshGUIs_Tick();
            StartPedestal();
            if (Quad != null) RefreshQuadPages();
            // Devices are ticked under the lock, and a copy of the list is taken there too. The
            // logging loop below then walks the copy without holding the lock while it writes to
            // the UI.
            List<DeviceClass> TickedDevices;
            lock (Devices)
            {
                foreach (DeviceClass Device in Devices)
                    Device.Tick();
                TickedDevices = new List<DeviceClass>(Devices);
            }
            // The offline file devices are ticked outside the lock and added to the same copy, so
            // their output is logged in the same way.
            foreach (DeviceClass Device in FileDevices)
                Device.Tick();
            TickedDevices.AddRange(FileDevices);

            // What the device jobs report goes to the log under the tree.
            foreach (DeviceClass Device in TickedDevices)
            {
                // Each queued output line is trimmed and written with the device's model number in
                // front.
                while (Device.OutputConsole.Count > 0)
                    Log(Device, Device.OutputConsole.Dequeue().Trim());
                // The flag is cleared before the log line is written, so each new RMZ mode is
                // logged once.
                if (Device.NewRmzMode)
                {
                    Device.NewRmzMode = false;
                    Log(Device, "RMZ mode " + Device.RmzMode);
                }
                // A device job that changed files asks for the Files tree to be rebuilt and
                // expanded again.
                if (Device.RequestFileViewRefresh)
                {
                    Device.RequestFileViewRefresh = false;
                    FileViewer.RefreshTreeView();
                    treeViewFiles.ExpandAll();
                }
                // A node text that differs from the model number means the model number has
                // changed, for example after Read Model Number. The tree is then rebuilt so the
                // node shows the new name.
                if (Device.TreeNode != null && Device.TreeNode.Text != Device.DeviceInfo.ModelNumber)
                    TreeViewer.RequestRefresh();
                // While discovery's `TreeMessage` is "RefreshDrives", every device with drives
                // logs its three drive states in this tick.
                if (Device.HasDrives && Discovery.TreeMessage == "RefreshDrives")
                    Log(Device, "Drives sd: " + Device.SdDriveState + ", nor: " + Device.NorDriveState + ", ram: " + Device.RamDriveState);
            }
            // The message is cleared only after the loop, so every device sees it in the same tick
            // and no device logs it twice.
            if (Discovery.TreeMessage == "RefreshDrives")
                Discovery.TreeMessage = "";
            // Writes only the entries added since the last tick. For example, with 5 entries in
            // the log and `ErrorLogShown` at 3, entries 3 and 4 are written and `ErrorLogShown`
            // ends at 5.
            while (ErrorLogDevice != null && ErrorLogShown < ErrorLogDevice.DeviceErrorLog.Count)
                Log(ErrorLogDevice, ErrorLogDevice.DeviceErrorLog[ErrorLogShown++]);
            // Pipe commands are applied at the end of the tick, on the UI thread, because they
            // change the chart's controls.
            ReadPipeCommands();
        }

        /// <summary>
        /// Each line gets the device's model number as a prefix, so output from several devices can
        /// be told apart in one box.
        /// </summary>
        private void Log(DeviceClass Device, string Text)
        {
            textBoxDeviceLog.AppendText(Device.DeviceInfo.ModelNumber + ": " + Text + Environment.NewLine);
        }

        /// <summary>
        /// The device of a node of the device tree: the node's own or that of the device node it
        /// sits under.
        /// </summary>
        private DeviceClass DeviceOfNode(TreeNode Node)
        {
            // Walks up the parents until it reaches a node whose `Tag` is a device. A click on a
            // parameter node several levels down still yields its device, while a node with no
            // device above it yields null.
            while (Node != null && !(Node.Tag is DeviceClass))
                Node = Node.Parent;
            return Node == null ? null : (DeviceClass)Node.Tag;
        }

        /// <summary>
        /// The device whose parameters the selected tab shows (the tab's grid carries it), or
        /// null on the Files tab.
        /// </summary>
        private DeviceClass TabDevice()
        {
            // Two steps: the selected tab's `Tag` is its `TreeListView`, and that grid's `Tag` is
            // the device. A missing selection, or a tab whose `Tag` is not such a grid, gives
            // null.
            TreeListView Grid = tabControlParameters.SelectedTab == null ? null : tabControlParameters.SelectedTab.Tag as TreeListView;
            return Grid == null ? null : Grid.Tag as DeviceClass;
        }

        /// <summary>
        /// Loads a file of the Files tab into an offline tab; with a target device, the file is
        /// then written to it.
        /// </summary>
        internal void LoadFile(TreeNode FileNode, DeviceClass WriteTarget)
        {
            // A file loaded again replaces its tab.
            foreach (TabPage Page in tabControlParameters.TabPages)
            {
                // Tabs are matched by their text against the file node's text. The offline devices
                // that belonged to the old page are removed first, so they stop being ticked
                // before the page is disposed.
                if (Page.Text == FileNode.Text)
                {
                    FileDevices.RemoveAll(D => D.MyTabPage == Page);
                    tabControlParameters.TabPages.Remove(Page);
                    Page.Dispose();
                    break;
                }
            }
            // The offline device carries its follow-up action, "WriteToDevice" with its target,
            // and these are set before `LoadFromFile` runs. It is added to `FileDevices` before
            // loading so that the timer ticks it and logs its output.
            DeviceClass FileDevice = new DeviceClass("OffLine");
            if (WriteTarget != null)
            {
                FileDevice.SecondAction = "WriteToDevice";
                FileDevice.SecondActionTarget = WriteTarget;
            }
            FileDevices.Add(FileDevice);
            // Passes the node's text and tooltip text, and the tab control into which the device
            // places its page.
            FileDevice.LoadFromFile(FileNode.Text, FileNode.ToolTipText, tabControlParameters);
        }

        /// <summary>
        /// Double-clicking a file node loads the file into an offline tab, with nothing written to
        /// a device.
        /// </summary>
        private void treeViewFiles_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Folder nodes carry their DirectoryInfo; file nodes carry nothing.
            if (e.Node.Tag == null)
                LoadFile(e.Node, null);
        }

        /// <summary>
        /// Only file nodes (null `Tag`) can be dragged, and they are offered as a copy so the Files
        /// tree keeps its node.
        /// </summary>
        private void treeViewFiles_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (((TreeNode)e.Item).Tag == null)
                treeViewFiles.DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        /// <summary>
        /// Accepts any dragged `TreeNode`; the drop handler decides whether there is a device to
        /// write to.
        /// </summary>
        private void treeViewDevices_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(TreeNode)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// The drop point comes in screen coordinates and is converted to the tree's client
        /// coordinates to find the node under the pointer. A drop on empty space or outside any
        /// device leaves `Target` null and loads nothing.
        /// </summary>
        private void treeViewDevices_DragDrop(object sender, DragEventArgs e)
        {
            DeviceClass Target = DeviceOfNode(treeViewDevices.GetNodeAt(treeViewDevices.PointToClient(new Point(e.X, e.Y))));
            if (Target != null)
                LoadFile((TreeNode)e.Data.GetData(typeof(TreeNode)), Target);
        }

        private void treeViewDevices_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The device menu works on the selected node, so a right click selects it first.
            if (e.Button == MouseButtons.Right)
                treeViewDevices.SelectedNode = e.Node;
        }

        /// <summary>
        /// Copies the device's display level and grouping into the two controls. Their change
        /// handlers fire as a result but return early, because the values now match the device.
        /// </summary>
        private void tabControlParameters_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceClass Device = TabDevice();
            if (Device == null)
                return;
            numericUpDownDisplayLevel.Value = Device.ParameterDisplayLevel;
            comboBoxGroupBy.Text = Device.GroupMethod;
        }

        /// <summary>
        /// The tree is rebuilt only when the level really changed. This skips the rebuild when
        /// `tabControlParameters_SelectedIndexChanged` sets the control to the device's own value.
        /// </summary>
        private void numericUpDownDisplayLevel_ValueChanged(object sender, EventArgs e)
        {
            DeviceClass Device = TabDevice();
            if (Device == null || Device.ParameterDisplayLevel == (int)numericUpDownDisplayLevel.Value)
                return;
            Device.ParameterDisplayLevel = (int)numericUpDownDisplayLevel.Value;
            Device.RebuildTree();
        }

        /// <summary>
        /// Regroups only on a real change, for the same reason as the display level.
        /// </summary>
        private void comboBoxGroupBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceClass Device = TabDevice();
            if (Device != null && Device.GroupMethod != comboBoxGroupBy.Text)
                Device.ChangeGroupBy(comboBoxGroupBy.Text);
        }

        /// <summary>
        /// The selected tab is written to a file only when it belongs to a device.
        /// </summary>
        private void buttonSaveTab_Click(object sender, EventArgs e)
        {
            DeviceClass Device = TabDevice();
            if (Device != null)
                Device.WriteDeviceToFile(tabControlParameters.SelectedTab);
        }

        /// <summary>
        /// Reads the selected device's parameters into a new tab of the parameter tab control.
        /// </summary>
        private void toolStripMenuItemUploadToTab_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).UploadDeviceToTab(tabControlParameters);
        }

        /// <summary>
        /// Writes the selected tab's values to the device selected in the device tree, and only
        /// when that tab is a device tab.
        /// </summary>
        private void toolStripMenuItemWriteTabToDevice_Click(object sender, EventArgs e)
        {
            if (TabDevice() != null)
                DeviceOfNode(treeViewDevices.SelectedNode).WriteTabToDevice(tabControlParameters.SelectedTab);
        }

        /// <summary>
        /// The dialog opens in the ConfigFiles folder next to the executable, with .csv as the
        /// default extension. The chosen path is then handed to `SaveDeviceToFile`.
        /// </summary>
        private void toolStripMenuItemSaveToFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog Dlg = new SaveFileDialog();
            Dlg.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath) + "\\ConfigFiles";
            Dlg.DefaultExt = "*.csv";
            Dlg.AddExtension = true;
            Dlg.Filter = "Select File to save all parameters |*.csv";
            if (Dlg.ShowDialog() == DialogResult.OK)
                SaveDeviceToFile(DeviceOfNode(treeViewDevices.SelectedNode), Dlg.FileName);
        }

        /// <summary>
        /// Reads the whole device; the end marker of the read then writes the file
        /// (SecondAction "WriteToFile=path"), so it holds the device's values.
        /// </summary>
        internal void SaveDeviceToFile(DeviceClass Device, string FileName)
        {
            Device.SecondAction = "WriteToFile=" + FileName;
            Device.UploadDeviceToTab(tabControlParameters);
        }

        /// <summary>
        /// The device menu items below act on the device of the selected node;
        /// `treeViewDevices_NodeMouseClick` makes a right-clicked node the selected one.
        /// </summary>
        private void toolStripMenuItemSaveNonVolatile_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).SendSaveNonVolatile();
        }

        private void toolStripMenuItemReboot_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).Reboot();
        }

        private void toolStripMenuItemFullDefaults_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).FullDefaults();
        }

        /// <summary>
        /// The new model number is taken as typed in the command value box.
        /// </summary>
        private void toolStripMenuItemSetModelNumber_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).SetModelNumber(textBoxCommandValue.Text);
        }

        private void toolStripMenuItemReadModelNumber_Click(object sender, EventArgs e)
        {
            // The model number read renames the device's node.
            DeviceOfNode(treeViewDevices.SelectedNode).ReadModelNumber();
        }

        private void toolStripMenuItemReadRmzMode_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).ReadRmzMode();
        }

        /// <summary>
        /// Sent only when the box holds a whole number from 0 to 65535; for example "70000" or
        /// "abc" sends nothing.
        /// </summary>
        private void toolStripMenuItemSetRmzMode_Click(object sender, EventArgs e)
        {
            ushort Mode;
            if (ushort.TryParse(textBoxCommandValue.Text, out Mode))
                DeviceOfNode(treeViewDevices.SelectedNode).SetRmzMode(Mode);
        }

        /// <summary>
        /// Sent only when the box holds a value from 0 to 255.
        /// </summary>
        private void toolStripMenuItemSafeMode_Click(object sender, EventArgs e)
        {
            byte SafeMode;
            if (byte.TryParse(textBoxCommandValue.Text, out SafeMode))
                DeviceOfNode(treeViewDevices.SelectedNode).PutAllLoopsInSafeMode(SafeMode);
        }

        /// <summary>
        /// The device is given its own tree node, where the drive listing is placed.
        /// </summary>
        private void toolStripMenuItemGetAvailableDrives_Click(object sender, EventArgs e)
        {
            DeviceClass Device = DeviceOfNode(treeViewDevices.SelectedNode);
            Device.GetAvailableDrives(Device.TreeNode);
        }

        /// <summary>
        /// The mount and drive-status commands both take the drive from the command value box.
        /// </summary>
        private void toolStripMenuItemMountDrive_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).MountDrive(textBoxCommandValue.Text);
        }

        private void toolStripMenuItemReadDriveStatus_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).ReadDriveStatus(textBoxCommandValue.Text);
        }

        /// <summary>
        /// Both validations point the error-log echo at this device and reset the count to 0. The
        /// timer then writes its error log from the first entry as the checks fill it.
        /// </summary>
        private void toolStripMenuItemValidateDataTypes_Click(object sender, EventArgs e)
        {
            ErrorLogDevice = DeviceOfNode(treeViewDevices.SelectedNode);
            ErrorLogShown = 0;
            ErrorLogDevice.ValidateDataTypes();
        }

        private void toolStripMenuItemValidateAccess_Click(object sender, EventArgs e)
        {
            ErrorLogDevice = DeviceOfNode(treeViewDevices.SelectedNode);
            ErrorLogShown = 0;
            ErrorLogDevice.ValidateAccess();
        }

        /// <summary>
        /// Saves the Setup tab's settings, which discovery also uses.
        /// </summary>
        private void buttonSaveSettings_Click(object sender, EventArgs e)
        {
            SetupPage.SaveSettings();
        }

        #region TFTP tab
        /// <summary>
        /// Created in the constructor, which also gives it its panel and a device tree of its own.
        /// </summary>
        internal TftpDirectoryClass TftpDirectory;

        /// <summary>
        /// Selecting a device reads its file directory into the TFTP tab.
        /// </summary>
        private void treeViewTftpDevices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes that are not devices are ignored. A device's directory is read through its
            // Watbus location.
            DeviceClass Device = e.Node.Tag as DeviceClass;
            if (Device != null)
                TftpDirectory.GetDirectory(Device.DeviceInfo.Location);
        }
        #endregion

        /// <summary>
        /// The timer is stopped first so that no tick runs against services that are shutting down.
        /// After that the pedestal, polling, transactions, the EtherCAT master, Live Watch, the
        /// probe pages and Quad are stopped.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Enabled = false;
            if (Pedestal != null) Pedestal.Stop();
            PollingEngine.Terminate();
            TransManager.Terminate();
            EtherCatClient.EcatMaster.Running = false;
            LiveWatch.Stop();
            ProbeCal.Stop();
            ProbeProduction.Stop();
            if (Quad != null)
                CloseQuad();
        }

        // ---- Live Watch tab and the remote commands of the pipe ----------------------------------

        // The pipe has one server a process (a second one of the same name is refused), so the
        // first window makes the queue and starts the server's thread.
        static ConcurrentQueue<string> PipeCommands;
        // A command's name, while its value has not arrived yet.
        string PipeCommand;

        /// <summary>
        /// Live Watch charts values from the shared device list on `chartLiveWatch`, and its grid
        /// goes into `panelLiveWatchGrid`. The tab is removed and the logging box hidden when the
        /// feature set leaves them out.
        /// </summary>
        private void SetupLiveWatch()
        {
            LiveWatch.Devices = Devices;
            LiveWatch.MyChart = chartLiveWatch;
            LiveWatch.TreeGridHome = panelLiveWatchGrid;
            LiveWatch.Setup();
            if (!FeatureSet.LiveWatch) tabControl1.TabPages.Remove(tabPageLiveWatch);
            checkBoxLiveWatchLog.Visible = FeatureSet.DataLogging;

            // Because `PipeCommands` is static, only the first window that runs this creates the
            // queue and starts the server. Any later window sees the queue already set and only
            // reads from it.
            if (FeatureSet.PipeServerEnable && PipeCommands == null)
            {
                PipeCommands = new ConcurrentQueue<string>();
                // The server thread writes what it receives into the queue, and `ReadPipeCommands`
                // reads it on the UI thread. As a background thread it ends with the process.
                Thread pipeThread = new Thread(() => new PipeServerClass().StartPipe(PipeCommands));
                pipeThread.IsBackground = true;
                pipeThread.Start();
            }
        }

        /// <summary>
        /// CLEAR comes alone; every other command comes as its name, then its value.
        /// </summary>
        private void ReadPipeCommands()
        {
            string Item;
            while (PipeCommands != null && PipeCommands.TryDequeue(out Item))
            {
                if (PipeCommand == null && Item == "CLEAR")
                {
                    // Clearing removes every series' points, the X axis strip lines and the
                    // titles, but keeps the series themselves and the axis limits.
                    foreach (Series ChartSeries in chartLiveWatch.Series)
                        ChartSeries.Points.Clear();
                    chartLiveWatch.ChartAreas[0].AxisX.StripLines.Clear();
                    chartLiveWatch.Titles.Clear();
                }
                else if (PipeCommand == null)
                    PipeCommand = Item;
                else
                {
                    if (PipeCommand == "YMAX")
                        chartLiveWatch.ChartAreas[0].AxisY.Maximum = Convert.ToInt32(Item);
                    else if (PipeCommand == "YMIN")
                        chartLiveWatch.ChartAreas[0].AxisY.Minimum = Convert.ToInt32(Item);
                    else if (PipeCommand == "STARTLIVEWATCH")
                        LiveWatch.Start();
                    else if (PipeCommand == "STOPLIVEWATCH")
                        LiveWatch.Stop();
                    // Reset after every value, known or unknown, so the next item is read as a
                    // command name.
                    PipeCommand = null;
                }
            }
        }

        private void buttonLiveWatchStart_Click(object sender, EventArgs e)
        {
            LiveWatch.Start();
        }

        private void buttonLiveWatchStop_Click(object sender, EventArgs e)
        {
            LiveWatch.Stop();
        }

        /// <summary>
        /// The interval is passed on as a whole number.
        /// </summary>
        private void numericUpDownLiveWatchInterval_ValueChanged(object sender, EventArgs e)
        {
            LiveWatch.UserInterval = (int)numericUpDownLiveWatchInterval.Value;
        }

        private void checkBoxLiveWatchLog_CheckedChanged(object sender, EventArgs e)
        {
            LiveWatch.LoggingRequest = checkBoxLiveWatchLog.Checked;
        }

        /// <summary>
        /// Save writes the list to disk, and Load always reads "LiveWatch.csv".
        /// </summary>
        private void buttonLiveWatchSave_Click(object sender, EventArgs e)
        {
            LiveWatch.SaveToDisk();
        }

        private void buttonLiveWatchLoad_Click(object sender, EventArgs e)
        {
            LiveWatch.LoadFromDisk("LiveWatch.csv");
        }

        private void buttonLiveWatchClear_Click(object sender, EventArgs e)
        {
            // The list is emptied and saved as the default file.
            LiveWatch.DefaultFile();
            LiveWatch.BuildGrid();
        }

        /// <summary>
        /// Each X-origin button passes the origin that the chart ends up with to `ShowXOrigin`,
        /// which keeps the spin box in step.
        /// </summary>
        private void buttonLiveWatchXDown_Click(object sender, EventArgs e)
        {
            ShowXOrigin(LiveWatch.DecreaseXOrigin());
        }

        private void buttonLiveWatchXUp_Click(object sender, EventArgs e)
        {
            ShowXOrigin(LiveWatch.IncreaseXOrigin());
        }

        /// <summary>
        /// Typing an origin moves the chart there, and the spin box is then set to the origin the
        /// chart took.
        /// </summary>
        private void numericUpDownLiveWatchXOrigin_ValueChanged(object sender, EventArgs e)
        {
            ShowXOrigin(LiveWatch.ChangeXOrigin((double)numericUpDownLiveWatchXOrigin.Value));
        }

        /// <summary>
        /// Shows the origin the chart took; an axis that has not been drawn yet has none.
        /// </summary>
        private void ShowXOrigin(double Origin)
        {
            // NaN is checked first because converting NaN to decimal throws. Negative origins show
            // as 0; for example -3.5 displays as 0.
            if (!double.IsNaN(Origin))
                numericUpDownLiveWatchXOrigin.Value = Math.Max(0, (decimal)Origin);
        }

        private void buttonLiveWatchXReset_Click(object sender, EventArgs e)
        {
            // The spin box is set to 0 by hand after the reset.
            LiveWatch.ResetXOrgin();
            numericUpDownLiveWatchXOrigin.Value = 0;
        }

        /// <summary>
        /// The four Y buttons move the chart's limits inside `LiveWatch`; no control here shows the
        /// limits.
        /// </summary>
        private void buttonLiveWatchMinYDown_Click(object sender, EventArgs e)
        {
            LiveWatch.DecreaseMinY();
        }

        private void buttonLiveWatchMinYUp_Click(object sender, EventArgs e)
        {
            LiveWatch.IncreaseMinY();
        }

        private void buttonLiveWatchMaxYDown_Click(object sender, EventArgs e)
        {
            LiveWatch.DecreaseMaxY();
        }

        private void buttonLiveWatchMaxYUp_Click(object sender, EventArgs e)
        {
            LiveWatch.IncreaseMaxY();
        }

        // ---- RMZ Mapping tab ----------------------------------------------------------------------

        internal Mapping.LoopSummaryClass RmzLoopSummary;
        internal Mapping.ControlMappingClass RmzLoopMapping;
        internal Mapping.LimitMappingClass RmzLimitMapping;
        internal Mapping.CtMappingClass RmzCtMapping;
        internal Mapping.HeatDigMappingClass RmzHeatDigMapping;
        internal Mapping.HeatAnalogMappingClass RmzHeatAnalogMapping;
        internal Mapping.AuxSensorMappingClass RmzAuxSensorMapping;
        internal Mapping.DinMappingClass RmzDinMapping;
        internal Mapping.DoutMappingClass RmzDoutMapping;
        internal Mapping.Alarm1MappingClass RmzAlarm1Mapping;
        internal Mapping.Alarm2MappingClass RmzAlarm2Mapping;
        internal Mapping.AuxAnalogMappingClass RmzAuxAnalogMapping;

        /// <summary>
        /// Each RMZ mapping class fills the panel of its page with its grid and watches the device
        /// list for the RMZ device on its own timer while its page shows. The loop summary opens the
        /// other pages by their names.
        /// </summary>
        private void SetupRmzMapping()
        {
            // Every page gets the shared device list, so each one can find the RMZ device once
            // discovery adds it.
            RmzLoopSummary = new Mapping.LoopSummaryClass(panelLoopSummary, Devices);
            RmzLoopMapping = new Mapping.ControlMappingClass(panelLoop, Devices);
            RmzLimitMapping = new Mapping.LimitMappingClass(panelLimit, Devices);
            RmzCtMapping = new Mapping.CtMappingClass(panelCt, Devices);
            RmzHeatDigMapping = new Mapping.HeatDigMappingClass(panelHeatDO, Devices);
            RmzHeatAnalogMapping = new Mapping.HeatAnalogMappingClass(panelHeatAO, Devices);
            RmzAuxSensorMapping = new Mapping.AuxSensorMappingClass(panelAuxSensor, Devices);
            RmzDinMapping = new Mapping.DinMappingClass(panelDin, Devices);
            RmzDoutMapping = new Mapping.DoutMappingClass(panelDout, Devices);
            RmzAlarm1Mapping = new Mapping.Alarm1MappingClass(panelAlarm1, Devices);
            RmzAlarm2Mapping = new Mapping.Alarm2MappingClass(panelAlarm2, Devices);
            RmzAuxAnalogMapping = new Mapping.AuxAnalogMappingClass(panelAuxAnalog, Devices);
        }

        // The Compare, Assembly Builder, Gateway Map and Templates pages.
        internal CompareServiceClass Compare;
        internal AssemblyBuilderClass AssemblyBuilder;
        internal GatewayBuilderClass GatewayBuilder;
        internal TemplateViewerClass TemplateViewer;

        /// <summary>
        /// Hands each page its controls: the compare trees are filled before its Setup, which
        /// expands them; the assembly builder's device tree shows Form1's device list.
        /// </summary>
        private void CreateFilePages()
        {
            // Both compare trees are loaded before `Setup`, which expands them.
            Compare = new CompareServiceClass();
            Compare.NewFileTree = treeViewCompareNew;
            Compare.ReferenceFileTree = treeViewCompareReference;
            Compare.Grid = dataGridViewCompare;
            Compare.LoadNewFileTree();
            Compare.LoadReferenceFileTree();
            Compare.Setup();

            // The assembly builder gets the transaction manager for reads and writes, and a device
            // tree over the shared list that the timer refreshes through `RefreshGUIs_Tick`.
            AssemblyBuilder = new AssemblyBuilderClass();
            AssemblyBuilder.MyReadGrid = dataGridViewAssemblyRead;
            AssemblyBuilder.MyWriteGrid = dataGridViewAssemblyWrite;
            AssemblyBuilder.TransManagerRef = TransManager;
            AssemblyBuilder.MyDeviceTree.MyTreeView = treeViewAssemblyDevices;
            AssemblyBuilder.MyDeviceTree.MyDevicesReference = Devices;

            // The gateway builder works from the shared device list and the CSV grid.
            GatewayBuilder = new GatewayBuilderClass();
            GatewayBuilder.ChooserTree = treeViewGatewayChooser;
            GatewayBuilder.CsvGrid = dataGridViewGatewayCsv;
            GatewayBuilder.Devices = Devices;

            TemplateViewer = new TemplateViewerClass(treeViewTemplates);
            TemplateViewer.PopulateTreeView();
        }

        /// <summary>
        /// Compare with true takes all parameters, with false only the writable ones, as the two
        /// button names show.
        /// </summary>
        private void buttonCompareAll_Click(object sender, EventArgs e)
        {
            Compare.Compare(true);
        }

        private void buttonCompareWritable_Click(object sender, EventArgs e)
        {
            Compare.Compare(false);
        }

        private void buttonCompareSwap_Click(object sender, EventArgs e)
        {
            Compare.SwapVal1andVal2();
        }

        /// <summary>
        /// Both file trees are reloaded, so files added to disk while the program runs appear.
        /// </summary>
        private void buttonCompareRefresh_Click(object sender, EventArgs e)
        {
            Compare.RefreshFile1Tree();
            Compare.RefreshFile2Tree();
        }

        private void buttonCompareDocumentation_Click(object sender, EventArgs e)
        {
            Compare.CreateDocumention();
        }

        /// <summary>
        /// Saves only the differing values, passing false.
        /// </summary>
        private void buttonCompareSaveDelta_Click(object sender, EventArgs e)
        {
            Compare.SaveDeltaAsNewCsv(false);
        }

        private void buttonCompareSaveShort_Click(object sender, EventArgs e)
        {
            Compare.SaveShortCsvWithHeader();
        }

        private void buttonAssemblyChooser_Click(object sender, EventArgs e)
        {
            AssemblyBuilder.BuildDeviceChooser();
        }

        private void buttonAssemblyReadAll_Click(object sender, EventArgs e)
        {
            AssemblyBuilder.ReadAllFromDevice();
        }

        // Instance 2 of the assembly classes is the read assembly, 1 the write assembly.
        private void buttonAssemblyReadAccept_Click(object sender, EventArgs e)
        {
            AssemblyBuilder.AcceptChanges(2);
        }

        private void buttonAssemblyReadSetup_Click(object sender, EventArgs e)
        {
            AssemblyBuilder.WriteToDevice(2);
        }

        private void buttonAssemblyReadValues_Click(object sender, EventArgs e)
        {
            AssemblyBuilder.WriteValueToDevice(2);
        }

        private void buttonAssemblyWriteAccept_Click(object sender, EventArgs e)
        {
            AssemblyBuilder.AcceptChanges(1);
        }

        private void buttonAssemblyWriteSetup_Click(object sender, EventArgs e)
        {
            AssemblyBuilder.WriteToDevice(1);
        }

        private void buttonAssemblyWriteValues_Click(object sender, EventArgs e)
        {
            AssemblyBuilder.WriteValueToDevice(1);
        }

        private void buttonGatewaySetup_Click(object sender, EventArgs e)
        {
            GatewayBuilder.Setup();
        }

        private void buttonGatewayLoadCsv_Click(object sender, EventArgs e)
        {
            GatewayBuilder.LoadCsvFile();
        }

        private void buttonTemplatesRefresh_Click(object sender, EventArgs e)
        {
            TemplateViewer.RefreshTreeView();
        }

        // Probe calibration, probe production and loop tuning tabs.
        internal ProbeCalibrator ProbeCal;
        internal ProbeProductionClass ProbeProduction;
        internal cLoopTuning LoopTuning;

        /// <summary>
        /// The probe calibration and production tabs show when ProbeCal is set, loop tuning when
        /// ControlLoops is. The probe pages work on the device selected in the device tree when
        /// their Start is pressed.
        /// </summary>
        private void SetupProbeAndLoopTabs()
        {
            ProbeCal = new ProbeCalibrator();
            ProbeCal.TransManagerRef = TransManager;
            ProbeCal.comboOpticChannel = comboBoxOpticChannel;
            ProbeCal.DecayTimeChart = chartDecayTime;
            ProbeCal.ProbeReadingChart = chartProbeReading;
            ProbeCal.MyOffsetGrid = dataGridViewProbeOffsets;
            // The four calibration table grids are handed over in table order.
            ProbeCal.MyCalTableGrids.AddRange(new DataGridView[] { dataGridViewCalTable1, dataGridViewCalTable2, dataGridViewCalTable3, dataGridViewCalTable4 });
            ProbeCal.AveTextBox = textBoxDecayAverage;
            ProbeCal.CurrentValueTextBox = textBoxDecayTime;
            // A starting selection gives the combo boxes a value; `buttonProductionStart_Click`
            // parses the production channel box as a byte.
            comboBoxOpticChannel.SelectedIndex = 0;

            ProbeProduction = new ProbeProductionClass();
            ProbeProduction.MyGrid = dataGridViewProductionLog;
            ProbeProduction.MyChart = chartProduction;
            ProbeProduction.TransManagerRef = TransManager;
            comboBoxProductionChannel.SelectedIndex = 0;

            // Loop tuning builds its grids and chart now, before its tab may be removed.
            LoopTuning = new cLoopTuning();
            LoopTuning.PidGrid = dataGridViewPid;
            LoopTuning.InputValuesGrid = dataGridViewInputValues;
            LoopTuning.InputChart = chartInput;
            LoopTuning.SetupGridsAndCharts();

            // The tabs are removed only after their objects are built, so the Stop calls at
            // closing always have an object to act on.
            if (!FeatureSet.ProbeCal)
            {
                tabControl1.TabPages.Remove(tabPageProbeCal);
                tabControl1.TabPages.Remove(tabPageProbeProduction);
            }
            if (!FeatureSet.ControlLoops) tabControl1.TabPages.Remove(tabPageLoopTuning);
        }

        /// <summary>
        /// Calibration uses the device selected in the device tree at the moment Start is pressed,
        /// and a later change of selection does not affect it.
        /// </summary>
        private void buttonProbeCalStart_Click(object sender, EventArgs e)
        {
            ProbeCal.MyDevice = DeviceOfNode(treeViewDevices.SelectedNode);
            ProbeCal.Start();
        }

        private void buttonProbeCalStop_Click(object sender, EventArgs e)
        {
            ProbeCal.Stop();
        }

        private void buttonRestartAverage_Click(object sender, EventArgs e)
        {
            ProbeCal.RestartAverage();
        }

        private void buttonWriteCalTables_Click(object sender, EventArgs e)
        {
            // The tables fill only once a device has been started.
            ProbeCal.WriteTablesToDevice();
        }

        /// <summary>
        /// Tables are saved only once a device has been given to the calibrator by Start.
        /// </summary>
        private void buttonSaveCalTables_Click(object sender, EventArgs e)
        {
            if (ProbeCal.MyDevice != null)
                ProbeCal.SaveTables();
        }

        private void buttonProductionStart_Click(object sender, EventArgs e)
        {
            ProbeProduction.MyDevice = DeviceOfNode(treeViewDevices.SelectedNode);
            // The channel is the combo box text parsed as a byte. Device and channel are taken at
            // the moment Start is pressed.
            ProbeProduction.ProbeChannel = byte.Parse(comboBoxProductionChannel.Text);
            ProbeProduction.Start();
        }

        private void buttonProductionStop_Click(object sender, EventArgs e)
        {
            ProbeProduction.Stop();
        }

        private void buttonCaptureTemp_Click(object sender, EventArgs e)
        {
            ProbeProduction.CaptureTemp();
        }

        private void buttonCaptureCurrent_Click(object sender, EventArgs e)
        {
            ProbeProduction.CaptureCurrent();
        }

        /// <summary>
        /// Revision, date code and probe serial are taken from their boxes at the moment of
        /// capture.
        /// </summary>
        private void buttonCaptureAndLog_Click(object sender, EventArgs e)
        {
            ProbeProduction.CaptureAndLog(textBoxRevision.Text, textBoxDateCode.Text, textBoxProbeSerial.Text);
        }

        // The Flash tab: firmware loading through a device's bootloader.
        internal FlashLoadGuiClass FlashLoad;

        /// <summary>
        /// The flash loader is made when its tab is first shown: its device tree, once built, holds
        /// the devices' TreeNode until the Devices tab's tree is built again (ReclaimTreeNodes).
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Creating the loader lazily keeps its device tree from taking over the devices' nodes
            // until the Flash tab is actually used.
            if (e.TabPage == tabPageFlash && FlashLoad == null)
                CreateFlashLoad();
        }

        /// <summary>
        /// Joins the flash loader to the Flash tab. Its tree lists the devices with a Watbus link,
        /// the link a flash goes through.
        /// </summary>
        private void CreateFlashLoad()
        {
            // Only devices on StandardBus, Ethernet or USB appear in the Flash tree. Status lines
            // and progress go to the tab's list box and progress bar.
            FlashLoad = new FlashLoadGuiClass();
            FlashLoad.DevicesTree.MyTreeView = treeViewFlash;
            FlashLoad.DevicesTree.MyDevicesReference = Devices;
            FlashLoad.DevicesTree.AddNetworkFilter("StandardBus");
            FlashLoad.DevicesTree.AddNetworkFilter("Ethernet");
            FlashLoad.DevicesTree.AddNetworkFilter("USB");
            FlashLoad.DeviceLabel = labelFlashDevice;
            FlashLoad.FileLabel = labelFlashFile;
            FlashLoad.FileNameBox = textBoxFlashFile;
            FlashLoad.ListBoxStatus = listBoxFlashStatus;
            FlashLoad.ProgressBar = progressBarFlash;
        }

        /// <summary>
        /// A device tree that is built points each device's TreeNode at its own node: once the
        /// Flash tab's tree has been built, the Devices tab's tree is built again to take them back.
        /// </summary>
        private void ReclaimTreeNodes()
        {
            // Called on every tick. When any device's `TreeNode` lives in `treeViewFlash`, a
            // rebuild of the Devices tree is requested, and that rebuild points the nodes back at
            // the Devices tab. The check runs under the lock because discovery may change the list
            // meanwhile.
            lock (Devices)
            {
                if (Devices.Exists(D => D.TreeNode != null && D.TreeNode.TreeView == treeViewFlash))
                    TreeViewer.RequestRefresh();
            }
        }

        /// <summary>
        /// Setup, select file and flash each go straight to the loader. They assume the Flash tab
        /// has been shown, since that is where these buttons are.
        /// </summary>
        private void buttonFlashSetup_Click(object sender, EventArgs e)
        {
            FlashLoad.Setup();
        }

        private void buttonFlashSelectFile_Click(object sender, EventArgs e)
        {
            FlashLoad.SelectFile();
        }

        private void buttonFlashload_Click(object sender, EventArgs e)
        {
            FlashLoad.DoFlashload();
        }

        // Pedestal tab (IxvaTix pages): PedestalClass drives the pages of the pedestal controller
        // (device type PGL or PED) that discovery finds at its selected zone.
        internal PedestalClass Pedestal;
        /// <summary>
        /// Set from the value `Pedestal.Start` returns. While it is false, `StartPedestal` tries
        /// again on every tick.
        /// </summary>
        bool PedestalStarted;
        /// <summary>
        /// Set once Quad's `Start` has found a PG device; after that, "DiscoveryComplete" no longer
        /// restarts Quad.
        /// </summary>
        bool QuadStarted;

        /// <summary>
        /// With IxvaTix off the tab is removed and `Pedestal` stays null; every pedestal handler
        /// below checks for that before acting. Otherwise the pages and charts are handed over,
        /// `Setup` runs, and then each zone is wired.
        /// </summary>
        private void SetupPedestal()
        {
            if (!FeatureSet.IxvaTix)
            {
                tabControl1.TabPages.Remove(tabPagePedestal);
                return;
            }
            Pedestal = new PedestalClass();
            Pedestal.DiscoveredDevices = Discovery;
            Pedestal.AllDevices = Devices;
            Pedestal.MyLiveGrid = dataGridViewPedLive;
            Pedestal.MyLiveChart = chartPedLive;
            Pedestal.EventLogList = listBoxPedEventLog;
            Pedestal.MyCalGrid = dataGridViewPedCal;
            Pedestal.TcrGrid = dataGridViewPedTcr1;
            Pedestal.PowerDelivery.Grid = dataGridViewPedPower;
            Pedestal.PowerDelivery.CurrentLimitChart = chartPedCurrentLimit;
            Pedestal.PowerDelivery.VoltageLimitChart = chartPedVoltageLimit;
            Pedestal.PowerDelivery.SlewChart = chartPedSlew;
            Pedestal.PowerDelivery.PowerDeliverChart = chartPedPowerDelivery;
            Pedestal.Ats.Grid = dataGridViewPedAts;
            Pedestal.Ats.Chart = chartPedAts;
            Pedestal.SpScaling.Grid = dataGridViewPedScaling;
            Pedestal.SpScaling.RateGrid = dataGridViewPedRate;
            Pedestal.Sources.Grid = dataGridViewPedSources;
            DataGridView[] MetrologyGrids = { dataGridViewPedMetrology1, dataGridViewPedMetrology2, dataGridViewPedMetrology3,
                dataGridViewPedMetrology4, dataGridViewPedMetrology5, dataGridViewPedMetrology6 };
            // Copies as many grids as both sides have; for example, if `Metrology.Grid` holds 4
            // entries, only the first 4 of the 6 grids are used.
            for (int i = 0; i < MetrologyGrids.Length && i < Pedestal.Metrology.Grid.Count; i++)
                Pedestal.Metrology.Grid[i] = MetrologyGrids[i];
            Pedestal.Metrology.MetricsGrid = dataGridViewPedMetrics;
            Pedestal.Metrology.Chart = chartPedMetrology;
            Pedestal.Protection.Grid = dataGridViewPedProtection;
            Pedestal.Protection.ZoneToZoneChart = chartPedZoneToZone;
            Pedestal.Protection.ZoneToTcChart = chartPedZoneToTc;
            Pedestal.Protection.RateChart = chartPedRate;
            Pedestal.Protection.LoadVoltageChart = chartPedLoadVoltage;
            Pedestal.Protection.OverCurrentChart = chartPedOverCurrent;
            Pedestal.Protection.HeatsinkChart = chartPedHeatsink;
            Pedestal.Faults.MitigationGrid = dataGridViewPedMitigation;
            Pedestal.Faults.FaultsGrid = dataGridViewPedFaults;
            Pedestal.Faults.ReadingsGrid = dataGridViewPedReadings;
            Pedestal.ModelPid[0].Prints.Grid = dataGridViewPedPrints1;
            Pedestal.ModelPid[1].Prints.Grid = dataGridViewPedPrints2;
            Pedestal.MyPrintGrids.Add(dataGridViewPedPrints1);
            Pedestal.MyPrintGrids.Add(dataGridViewPedPrints2);
            Pedestal.AllZonesGui.Grid = dataGridViewPedAllZones;
            Pedestal.AllZonesGui.AllZonesChart = chartPedAllZones;
            Pedestal.Setup();
            // Setup makes one R-to-T channel per zone; each gets its tables and charts here.
            DataGridView[] RtoTGrids = { dataGridViewPedRtoT1, dataGridViewPedRtoT2 };
            DataGridView[] RtoRoGrids = { dataGridViewPedRtoRo1, dataGridViewPedRtoRo2 };
            DataGridView[] TcrGrids = { dataGridViewPedTcr1, dataGridViewPedTcr2 };
            System.Windows.Forms.DataVisualization.Charting.Chart[] OffsetCharts = { chartPedOffset1, chartPedOffset2 };
            // The loop runs up to the smaller of 2 and the number of zones `Setup` created. Each
            // zone gets its own grids and offset chart, but all zones share the R-vs-T and PPM
            // charts, and `Setup` for each zone runs after its controls are set.
            for (int i = 0; i < RtoTGrids.Length && i < Pedestal.RtoT.Zone.Count; i++)
            {
                Pedestal.RtoT.Zone[i].Grid = RtoTGrids[i];
                Pedestal.RtoT.Zone[i].RtoRoGrid = RtoRoGrids[i];
                Pedestal.RtoT.Zone[i].TcrMetricsGrid = TcrGrids[i];
                Pedestal.RtoT.Zone[i].OffsetChart = OffsetCharts[i];
                Pedestal.RtoT.Zone[i].RvsTChart = chartPedRvsT;
                Pedestal.RtoT.Zone[i].PPMvsTChart = chartPedPpm;
                Pedestal.RtoT.Zone[i].Setup();
            }
        }

        /// <summary>
        /// Starts the pages once discovery has found the pedestal controller and read its classes.
        /// </summary>
        private void StartPedestal()
        {
            // Called on every tick. It returns at once when the feature is off or the pages are
            // already running.
            if (Pedestal == null || PedestalStarted) return;
            lock (Devices)
            {
                // Start is tried only after discovery has finished with a device of type PGL or
                // PED. The check runs under the lock because discovery changes the list.
                if (!Devices.Exists(d => (d.Type == "PGL" || d.Type == "PED") && d.DiscoveryState == "Complete")) return;
            }
            PedestalStarted = Pedestal.Start();
        }

        /// <summary>
        /// Once the pages run, leaving the tab pauses them and coming back resumes them. Before
        /// Start this does nothing.
        /// </summary>
        private void tabPagePedestal_VisibleChanged(object sender, EventArgs e)
        {
            if (!PedestalStarted) return;
            if (tabPagePedestal.Visible) Pedestal.Resume();
            else Pedestal.Pause();
        }

        /// <summary>
        /// The pedestal buttons each pass straight to the part of `Pedestal` named in their call,
        /// doing nothing when `Pedestal` is null.
        /// </summary>
        private void buttonPedWriteLive_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.WriteNewLiveGrid();
        }

        private void buttonPedClearFaults_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.ClearFaults();
        }

        private void buttonPedControlRefTc_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.SetControlToRefTC();
        }

        private void buttonPedControlTwoWire_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.SetControlToTwoWire();
        }

        private void buttonPedLiveMaxPlus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.LiveChartMaxPlus();
        }

        private void buttonPedLiveMaxMinus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.LiveChartMaxMinus();
        }

        private void buttonPedLiveMinPlus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.LiveChartMinPlus();
        }

        private void buttonPedLiveMinMinus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.LiveChartMinMinus();
        }

        private void buttonPedLiveTimePlus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.LiveChartTimeOriginPlus();
        }

        private void buttonPedLiveTimeMinus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.LiveChartTimeOriginMinus();
        }

        private void buttonPedLiveZeroTime_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.ZeroChartOrigin();
        }

        private void buttonPedWritePower_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            // Power delivery is written to the device that `Pedestal` holds.
            Pedestal.PowerDelivery.WriteGrid(Pedestal.Device);
        }

        private void buttonPedAtsMaxPlus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Ats.ChartIncMax();
        }

        private void buttonPedAtsMaxMinus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Ats.ChartDecMax();
        }

        private void buttonPedAtsMinPlus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Ats.ChartIncMin();
        }

        private void buttonPedAtsMinMinus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Ats.ChartDecMin();
        }

        private void buttonPedAtsTimePlus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Ats.ChartIncTime();
        }

        private void buttonPedAtsTimeMinus_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Ats.ChartDecTime();
        }

        private void buttonPedAtsZeroTime_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Ats.ChartZeroTime();
        }

        private void buttonPedWriteCal_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.WriteNewCalGrid();
        }

        /// <summary>
        /// Commit Cal 1 and 2 pass the 0-based indexes 0 and 1.
        /// </summary>
        private void buttonPedCommitCal1_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.CommitCal(0);
        }

        private void buttonPedCommitCal2_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.CommitCal(1);
        }

        private void buttonPedToggleCal_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.ToggleCalEnable();
        }

        private void buttonPedLegacyCal_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.TransferLegacyCal();
        }

        private void buttonPedCaptureLow_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Cal.CaptureLow();
        }

        private void buttonPedCaptureHigh_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Cal.CaptureHigh();
        }

        private void buttonPedWriteScaling_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.SpScaling.WriteGrid();
        }

        private void buttonPedWriteRates_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.SpScaling.WriteRateGrid();
        }

        private void buttonPedWriteSources_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Sources.WriteGrid();
        }

        private void buttonPedWriteMetrology_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Metrology.WriteChanges();
        }

        private void buttonPedWriteMetrics_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Metrology.WriteMetricsChanges();
        }

        private void buttonPedClearMetrologyErrors_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Metrology.ClearErrors();
        }

        private void buttonPedWriteProtection_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Protection.WriteChanges();
        }

        private void buttonPedClearProtection_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Protection.ClearChanges();
        }

        private void buttonPedFaultLog_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Protection.ViewFaultLog();
        }

        private void buttonPedWriteFaults_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Faults.WriteChanges();
        }

        /// <summary>
        /// This second Clear Faults button does the same as `buttonPedClearFaults_Click`.
        /// </summary>
        private void buttonPedClearFaults2_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.ClearFaults();
        }

        /// <summary>
        /// Each print grid saves through its own `ModelPid` entry, 0 for the first and 1 for the
        /// second.
        /// </summary>
        private void buttonPedSavePrints1_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.ModelPid[0].Prints.SaveToDevice();
        }

        private void buttonPedSavePrints2_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.ModelPid[1].Prints.SaveToDevice();
        }

        private void buttonPedCopyPrints12_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.CopyPrintsInnerToOuter();
        }

        private void buttonPedCopyPrints21_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.CopyPrintsOuterToInner();
        }

        /// <summary>
        /// Copies the prints of entry 0 to all the others.
        /// </summary>
        private void buttonPedCopyPrintsAll_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.CopyPrintsSourceToAll(0);
        }

        /// <summary>
        /// `ReadRtoT` and `WriteRtoT` take the zone number counted from 1, while `Zone[...]` below
        /// is indexed from 0, so zone 1 is `Zone[0]`.
        /// </summary>
        private void buttonPedReadRtoT1_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.RtoT.ReadRtoT(1, "Now");
        }

        private void buttonPedReadRtoT2_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.RtoT.ReadRtoT(2, "Now");
        }

        private void buttonPedWriteRtoT1_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.RtoT.WriteRtoT(1);
        }

        private void buttonPedWriteRtoT2_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.RtoT.WriteRtoT(2);
        }

        private void buttonPedWriteTcr1_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.RtoT.Zone[0].WriteTcrMetricsGrid();
        }

        private void buttonPedWriteTcr2_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.RtoT.Zone[1].WriteTcrMetricsGrid();
        }

        /// <summary>
        /// `NewCurve` on `Zone[0]` is given 1 and on `Zone[1]` is given 2, the same count-from-1
        /// zone number.
        /// </summary>
        private void buttonPedNewCurve1_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.RtoT.Zone[0].NewCurve(1);
        }

        private void buttonPedNewCurve2_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.RtoT.Zone[1].NewCurve(2);
        }

        private void buttonPedStartLogging_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Logging.StartLogging();
        }

        private void buttonPedStopLogging_Click(object sender, EventArgs e)
        {
            if (Pedestal == null) return;
            Pedestal.Logging.StopLogging();
        }

        // ---- Quad tab (QuadClass): up to four pedestal controllers, Dual: the first two ----
        internal QuadClass Quad;
        internal ModbusPollingClass QuadModbus;
        /// <summary>
        /// One box per controller slot; checking or clearing it sets that slot's entry in
        /// `Quad.ShowChecked`.
        /// </summary>
        List<CheckBox> QuadShowBoxes = new List<CheckBox>();

        /// <summary>
        /// Hands QuadClass the tab's grids and chart and a Modbus poller opened on the Setup
        /// page's Ethernet address, runs its Setup once and adds the buttons of its public
        /// methods that nothing else calls; Start follows when discovery is complete.
        /// </summary>
        void SetupQuadTab()
        {
            // Both live grids get the same nine columns. The column at `Columns.Show` is a
            // checkbox column, and the columns at `Columns.Zone3_13` and `Columns.Zone3_24` are
            // added but hidden. Only the zone headers differ: 1A-2B on the first grid, 3A-4B on
            // the second.
            QuadColumnsClass Columns = new QuadColumnsClass();
            foreach (DataGridView Grid in new[] { dataGridViewQuad12, dataGridViewQuad34 })
            {
                string[] Headers = Grid == dataGridViewQuad12 ? new[] { "Item", "Units", "1A", "1B", "2A", "2B", "Show", "", "" } : new[] { "Item", "Units", "3A", "3B", "4A", "4B", "Show", "", "" };
                for (int i = 0; i < Headers.Length; i++)
                {
                    DataGridViewColumn Column = i == Columns.Show ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    Column.HeaderText = Headers[i];
                    Column.Visible = i != Columns.Zone3_13 && i != Columns.Zone3_24;
                    Grid.Columns.Add(Column);
                }
            }
            // Dual drops the second page of the Quad tab control, the one at index 1.
            if (FeatureSet.Dual)
                tabControlQuad.TabPages.RemoveAt(1);

            // The poller opens the Ethernet port from the setup settings as they stand when the
            // form is built. Quad shares the poller's online dictionary.
            QuadModbus = new ModbusPollingClass();
            QuadModbus.OnLineDictionary = new OnLineDictionaryClass();
            QuadModbus.OpenNetwork(SetupPage.PortSettings.EthernetPort);

            Quad = new QuadClass();
            Quad.DiscoveredDevices = Discovery;
            Quad.AllDevices = Devices;
            Quad.ModbusPolling = QuadModbus;
            Quad.OnLineDictionary = QuadModbus.OnLineDictionary;
            Quad.MyLiveChart = chartQuad;
            Quad.MyLiveGrid12 = dataGridViewQuad12;
            Quad.MyLiveGrid34 = dataGridViewQuad34;
            Quad.MyCalGrid = dataGridViewQuadCal;
            Quad.TcrGrid = dataGridViewQuadTcr;
            Quad.AutoCalGrid = dataGridViewQuadAutoCal;
            Quad.Ats[0].Grid = dataGridViewQuadAts;
            Quad.Ats[0].Chart = chartQuadAts;
            Quad.Protection[0].Grid = dataGridViewQuadProtection;
            Quad.Protection[0].ZoneToZoneChart = chartQuadZoneToZone;
            Quad.Protection[0].ZoneToTcChart = chartQuadZoneToTc;
            Quad.Protection[0].RateChart = chartQuadRate;
            Quad.Protection[0].LoadVoltageChart = chartQuadLoadVoltage;
            Quad.Protection[0].OverCurrentChart = chartQuadOverCurrent;
            Quad.Protection[0].HeatsinkChart = chartQuadHeatsink;
            Quad.PowerDelivery.Grid = dataGridViewQuadPower;
            Quad.PowerDelivery.CurrentLimitChart = chartQuadCurrentLimit;
            Quad.PowerDelivery.VoltageLimitChart = chartQuadVoltageLimit;
            Quad.PowerDelivery.SlewChart = chartQuadSlew;
            Quad.PowerDelivery.PowerDeliverChart = chartQuadPowerDelivery;
            Quad.SpScaling.Grid = dataGridViewQuadScaling;
            Quad.SpScaling.RateGrid = dataGridViewQuadRate;
            Quad.AllZonesGui.Grid = dataGridViewQuadAllZones;
            Quad.AllZonesGui.AllZonesChart = chartQuadAllZones;
            // `Setup` runs after every grid and chart has been handed over and before the buttons
            // that call into Quad are added.
            Quad.Setup();

            // Dual gets two show boxes, Quad gets four.
            for (int i = 0; i < (FeatureSet.Dual ? 2 : 4); i++)
            {
                CheckBox Box = new CheckBox { Text = "Show " + (i + 1), AutoSize = true };
                // The loop variable of a `for` is shared by all its iterations, so without this
                // copy every handler would see the final value, 2 or 4, and index past the last
                // slot.
                int Slot = i;
                Box.CheckedChanged += (s, e) => Quad.ShowChecked[Slot] = Box.Checked;
                QuadShowBoxes.Add(Box);
                flowLayoutPanelQuad.Controls.Add(Box);
            }
            AddQuadButton("Start", () => Quad.Start());
            AddQuadButton("Pause", () => Quad.Pause());
            AddQuadButton("Resume", () => Quad.Resume());
            AddQuadButton("Clear Faults", () => Quad.ClearFaults());
            AddQuadButton("Cal Enable", () => Quad.ToggleCalEnable());
            // The second argument picks the pair of controllers: 1 for the first grid, 2 for the
            // second. Write 3/4 exists only without Dual.
            AddQuadButton("Write 1/2", () => Quad.WriteNewLiveGrid(dataGridViewQuad12, 1));
            if (!FeatureSet.Dual)
                AddQuadButton("Write 3/4", () => Quad.WriteNewLiveGrid(dataGridViewQuad34, 2));
            AddQuadButton("Write Cal", () => Quad.WriteNewCalGrid());
            AddQuadButton("Commit Cal 1", () => Quad.CommitCal(0));
            AddQuadButton("Commit Cal 2", () => Quad.CommitCal(1));
            AddQuadButton("Undo Pending", () => Quad.UndoPending());
            AddQuadButton("Control Ref TC", () => Quad.SetControlToRefTC());
            AddQuadButton("Control Two Wire", () => Quad.SetControlToTwoWire());
            AddQuadButton("Y Max +", () => Quad.LiveChartMaxPlus());
            AddQuadButton("Y Max -", () => Quad.LiveChartMaxMinus());
            AddQuadButton("Y Min +", () => Quad.LiveChartMinPlus());
            AddQuadButton("Y Min -", () => Quad.LiveChartMinMinus());
            AddQuadButton("Time +", () => Quad.LiveChartTimeOriginPlus());
            AddQuadButton("Time -", () => Quad.LiveChartTimeOriginMinus());
            AddQuadButton("Time 0", () => Quad.ZeroChartOrigin());
            AddQuadButton("Write Protection", () => Quad.Protection[0].WriteChanges());
            AddQuadButton("Undo Protection", () => Quad.Protection[0].ClearChanges());
            AddQuadButton("Write Power", () => Quad.PowerDelivery.WriteGrid(Quad.PowerDelivery.Device));
            AddQuadButton("Write Scaling", () => Quad.SpScaling.WriteGrid());
            AddQuadButton("Write Rate", () => Quad.SpScaling.WriteRateGrid());
            // The designer's notes box and interval box are moved into the flow panel, so they sit
            // between the buttons in the order they are added.
            flowLayoutPanelQuad.Controls.Add(new Label { Text = "Log notes", AutoSize = true });
            flowLayoutPanelQuad.Controls.Add(textBoxQuadNotes);
            flowLayoutPanelQuad.Controls.Add(new Label { Text = "Interval ms", AutoSize = true });
            flowLayoutPanelQuad.Controls.Add(numericUpDownQuadInterval);
            // Notes and interval are read from the boxes at the moment logging starts.
            AddQuadButton("Start Logging", () =>
            {
                Quad.Logging.LoggingNotes = textBoxQuadNotes.Text;
                Quad.Logging.UserInterval = (int)numericUpDownQuadInterval.Value;
                Quad.Logging.StartLogging();
            });
            AddQuadButton("Stop Logging", () => Quad.Logging.StopLogging());
            // Notes edited later still reach the logger while it runs.
            textBoxQuadNotes.TextChanged += (s, e) => Quad.Logging.LoggingNotes = textBoxQuadNotes.Text;
        }

        /// <summary>
        /// The Quad tab's pages of the lowest-zone controller, from what its device holds, once
        /// Start has handed them that device.
        /// </summary>
        void RefreshQuadPages()
        {
            // Called on every tick. Before `Start` has handed power delivery its device nothing is
            // refreshed, and afterwards every page is redrawn from that device.
            if (Quad.PowerDelivery.Device == null) return;
            Quad.Ats[0].RefreshGrid();
            Quad.Protection[0].Refresh();
            Quad.PowerDelivery.RefreshGrid();
            Quad.PowerDelivery.RefreshCurrentLimitChart();
            Quad.PowerDelivery.RefreshVoltageLimitChart();
            Quad.PowerDelivery.RefreshSlewChart();
            Quad.PowerDelivery.RefeshPowerDeliveryChart();
            Quad.SpScaling.RefreshGrid();
            Quad.AllZonesGui.RefreshGrid();
            Quad.AllZonesGui.RefreshChart();
        }

        /// <summary>
        /// Buttons are added to the flow panel in call order, which sets their order on the page.
        /// </summary>
        void AddQuadButton(string Text, Action Click)
        {
            Button QuadButton = new Button { Text = Text, AutoSize = true };
            QuadButton.Click += (s, e) => Click();
            flowLayoutPanelQuad.Controls.Add(QuadButton);
        }

        /// <summary>
        /// Ends the Quad page's polling and worker threads: the Modbus poller and its socket
        /// thread, and the UDP streaming threads.
        /// </summary>
        void CloseQuad()
        {
            // Polling and logging are paused and stopped first, then the Modbus poller is
            // terminated. The UDP socket is closed only if Quad opened one.
            Quad.Pause();
            Quad.Logging.StopLogging();
            QuadModbus.Terminate();
            if (Quad.Udp != null)
                Quad.Udp.CloseSocket();
        }
    } // Form1 ...

} // Namespace ...
