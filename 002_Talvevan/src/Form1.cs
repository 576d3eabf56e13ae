using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CommonTools;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Talvevan.Services;
using Talvevan.Tftp;

namespace Talvevan
{
	public partial class Form1 : Form
    {
        internal List<DeviceClass> Devices = new List<DeviceClass>();
        internal Queue<string> ActionMessages = new Queue<string>();
        internal TransactionManagerClass TransManager;
        internal WatbusPollingEngine PollingEngine;
        internal EtherCatClientClass EtherCatClient;
        internal DiscoveryServiceClass Discovery;
        internal DeviceTreeViewer TreeViewer;
        internal SetupPageMgr SetupPage;
        internal LiveCharting LiveWatch;
        internal FileViewerClass FileViewer;
        internal List<DeviceClass> FileDevices = new List<DeviceClass>();
        DeviceClass ErrorLogDevice;
        int ErrorLogShown;
        bool EtherCatConnected;

        public Form1()
        {
            InitializeComponent();

            // The link library starts looking for its ports as soon as it is first used.
            WatbusFactory.Init();

            TransManager = new TransactionManagerClass();
            PollingEngine = new WatbusPollingEngine();
            PollingEngine.Client = TransManager.WatbusClient;
            EtherCatClient = new EtherCatClientClass();
            TransManager.EtherCATClient = EtherCatClient;
            EtherCatClient.EcatMaster.DeviceRef = Devices;
            EtherCatClient.EcatMaster.TransManagerRef = TransManager;

            Discovery = new DiscoveryServiceClass();
            Discovery.DevicesRef = Devices;
            Discovery.ActionMessages = ActionMessages;
            Discovery.TransManagerRef = TransManager;
            Discovery.EcatMaster = EtherCatClient.EcatMaster;

            TreeViewer = new DeviceTreeViewer();
            TreeViewer.MyTreeView = treeViewDevices;
            TreeViewer.MyDevicesReference = Devices;
            TreeViewer.PopUpMenu = contextMenuDevices;

            SetupPage = new SetupPageMgr();
            SetupPage.MyGrid = dataGridViewSetup;
            SetupPage.DiscoveryRef = Discovery;
            Discovery.PortSettings = SetupPage.PortSettings;

            LiveWatch = new LiveCharting();

            FileViewer = new FileViewerClass(treeViewFiles);

            TftpDirectory = new TftpDirectoryClass();
            TftpDirectory.GuiPanel = panelTftp;
            TftpDirectory.DevicesTree.MyTreeView = treeViewTftpDevices;
            TftpDirectory.DevicesTree.MyDevicesReference = Devices;

            if (!FeatureSet.Setup) tabControl1.TabPages.Remove(tabPageSetup);
            toolStripMenuItemSetModelNumber.Visible = FeatureSet.ChangeModelNumber;
            comboBoxGroupBy.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the tab that StartTab= in Features.eff names; without one the first tab stays.
        /// Discovery starts from the saved settings: the Watbus locations on a worker thread, since
        /// location discovery waits for every location to answer, then EtherCAT once that is
        /// complete, because organizing the Watbus devices refills the device list.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            foreach (TabPage page in tabControl1.TabPages)
            {
                if (page.Text == FeatureSet.StartTab)
                    tabControl1.SelectedTab = page;
            }

            TreeViewer.RequestRefresh();
            TreeViewer.Refresh();
            FileViewer.PopulateTreeView();
            treeViewFiles.ExpandAll();
            Thread discoveryThread = new Thread(StartWatbusDiscovery);
            discoveryThread.IsBackground = true;
            discoveryThread.Start();
            timer1.Enabled = true;
        }

        private void StartWatbusDiscovery()
        {
            // The serial link lists its ports shortly after the link library starts: wait for
            // them, a few seconds at most.
            for (int i = 0; i < 50 && WatbusFactory.AvailableLocations(InterfaceType.Serial).Count == 0; i++)
                Thread.Sleep(100);
            Discovery.StartDeviceDiscovery(SetupPage.PortSettings);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            while (ActionMessages.Count > 0)
            {
                string Message = ActionMessages.Dequeue();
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
                    SetupPage.RefreshSetupTab();
                }
                if (Message == "DiscoveryComplete" && !EtherCatConnected)
                {
                    EtherCatConnected = true;
                    Discovery.ConnectViaEtherCAT(SetupPage.PortSettings);
                }
                if (Message == "SetupTftp")
                    TftpDirectory.Setup();
                if (Message.StartsWith("ChangeTreeMessage="))
                    TreeViewer.SetMessage(Message.Replace("ChangeTreeMessage=", ""));
            }
            TreeViewer.Refresh();
            TreeViewer.ManageNodeDetailsTick();
            List<DeviceClass> TickedDevices;
            lock (Devices)
            {
                foreach (DeviceClass Device in Devices)
                    Device.Tick();
                TickedDevices = new List<DeviceClass>(Devices);
            }
            foreach (DeviceClass Device in FileDevices)
                Device.Tick();
            TickedDevices.AddRange(FileDevices);

            // What the device jobs report goes to the log under the tree.
            foreach (DeviceClass Device in TickedDevices)
            {
                while (Device.OutputConsole.Count > 0)
                    Log(Device, Device.OutputConsole.Dequeue().Trim());
                if (Device.NewRmzMode)
                {
                    Device.NewRmzMode = false;
                    Log(Device, "RMZ mode " + Device.RmzMode);
                }
                if (Device.RequestFileViewRefresh)
                {
                    Device.RequestFileViewRefresh = false;
                    FileViewer.RefreshTreeView();
                    treeViewFiles.ExpandAll();
                }
                if (Device.TreeNode != null && Device.TreeNode.Text != Device.DeviceInfo.ModelNumber)
                    TreeViewer.RequestRefresh();
                if (Device.HasDrives && Discovery.TreeMessage == "RefreshDrives")
                    Log(Device, "Drives sd: " + Device.SdDriveState + ", nor: " + Device.NorDriveState + ", ram: " + Device.RamDriveState);
            }
            if (Discovery.TreeMessage == "RefreshDrives")
                Discovery.TreeMessage = "";
            while (ErrorLogDevice != null && ErrorLogShown < ErrorLogDevice.DeviceErrorLog.Count)
                Log(ErrorLogDevice, ErrorLogDevice.DeviceErrorLog[ErrorLogShown++]);
        }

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
                if (Page.Text == FileNode.Text)
                {
                    FileDevices.RemoveAll(D => D.MyTabPage == Page);
                    tabControlParameters.TabPages.Remove(Page);
                    Page.Dispose();
                    break;
                }
            }
            DeviceClass FileDevice = new DeviceClass("OffLine");
            if (WriteTarget != null)
            {
                FileDevice.SecondAction = "WriteToDevice";
                FileDevice.SecondActionTarget = WriteTarget;
            }
            FileDevices.Add(FileDevice);
            FileDevice.LoadFromFile(FileNode.Text, FileNode.ToolTipText, tabControlParameters);
        }

        private void treeViewFiles_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Folder nodes carry their DirectoryInfo; file nodes carry nothing.
            if (e.Node.Tag == null)
                LoadFile(e.Node, null);
        }

        private void treeViewFiles_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (((TreeNode)e.Item).Tag == null)
                treeViewFiles.DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        private void treeViewDevices_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(TreeNode)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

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

        private void tabControlParameters_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceClass Device = TabDevice();
            if (Device == null)
                return;
            numericUpDownDisplayLevel.Value = Device.ParameterDisplayLevel;
            comboBoxGroupBy.Text = Device.GroupMethod;
        }

        private void numericUpDownDisplayLevel_ValueChanged(object sender, EventArgs e)
        {
            DeviceClass Device = TabDevice();
            if (Device == null || Device.ParameterDisplayLevel == (int)numericUpDownDisplayLevel.Value)
                return;
            Device.ParameterDisplayLevel = (int)numericUpDownDisplayLevel.Value;
            Device.RebuildTree();
        }

        private void comboBoxGroupBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceClass Device = TabDevice();
            if (Device != null && Device.GroupMethod != comboBoxGroupBy.Text)
                Device.ChangeGroupBy(comboBoxGroupBy.Text);
        }

        private void buttonSaveTab_Click(object sender, EventArgs e)
        {
            DeviceClass Device = TabDevice();
            if (Device != null)
                Device.WriteDeviceToFile(tabControlParameters.SelectedTab);
        }

        private void toolStripMenuItemUploadToTab_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).UploadDeviceToTab(tabControlParameters);
        }

        private void toolStripMenuItemWriteTabToDevice_Click(object sender, EventArgs e)
        {
            if (TabDevice() != null)
                DeviceOfNode(treeViewDevices.SelectedNode).WriteTabToDevice(tabControlParameters.SelectedTab);
        }

        private void toolStripMenuItemSaveToFile_Click(object sender, EventArgs e)
        {
            DeviceClass Device = DeviceOfNode(treeViewDevices.SelectedNode);
            Device.WriteDeviceToFile(Device.MyTabPage);
        }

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

        private void toolStripMenuItemSetRmzMode_Click(object sender, EventArgs e)
        {
            ushort Mode;
            if (ushort.TryParse(textBoxCommandValue.Text, out Mode))
                DeviceOfNode(treeViewDevices.SelectedNode).SetRmzMode(Mode);
        }

        private void toolStripMenuItemSafeMode_Click(object sender, EventArgs e)
        {
            byte SafeMode;
            if (byte.TryParse(textBoxCommandValue.Text, out SafeMode))
                DeviceOfNode(treeViewDevices.SelectedNode).PutAllLoopsInSafeMode(SafeMode);
        }

        private void toolStripMenuItemGetAvailableDrives_Click(object sender, EventArgs e)
        {
            DeviceClass Device = DeviceOfNode(treeViewDevices.SelectedNode);
            Device.GetAvailableDrives(Device.TreeNode);
        }

        private void toolStripMenuItemMountDrive_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).MountDrive(textBoxCommandValue.Text);
        }

        private void toolStripMenuItemReadDriveStatus_Click(object sender, EventArgs e)
        {
            DeviceOfNode(treeViewDevices.SelectedNode).ReadDriveStatus(textBoxCommandValue.Text);
        }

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

        private void buttonSaveSettings_Click(object sender, EventArgs e)
        {
            SetupPage.SaveSettings();
        }

        #region TFTP tab
        internal TftpDirectoryClass TftpDirectory;

        /// <summary>
        /// Selecting a device reads its file directory into the TFTP tab.
        /// </summary>
        private void treeViewTftpDevices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            DeviceClass Device = e.Node.Tag as DeviceClass;
            if (Device != null)
                TftpDirectory.GetDirectory(Device.DeviceInfo.Location);
        }
        #endregion

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Enabled = false;
            PollingEngine.Terminate();
            TransManager.Terminate();
            EtherCatClient.EcatMaster.Running = false;
        }
    } // Form1 ...

} // Namespace ...
