using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Talvevan.Services;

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

            if (!FeatureSet.Setup) tabControl1.TabPages.Remove(tabPageSetup);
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
                if (Message.StartsWith("ChangeTreeMessage="))
                    TreeViewer.SetMessage(Message.Replace("ChangeTreeMessage=", ""));
            }
            TreeViewer.Refresh();
            TreeViewer.ManageNodeDetailsTick();
            lock (Devices)
            {
                foreach (DeviceClass Device in Devices)
                    Device.Tick();
            }
        }

        private void buttonSaveSettings_Click(object sender, EventArgs e)
        {
            SetupPage.SaveSettings();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Enabled = false;
            PollingEngine.Terminate();
            TransManager.Terminate();
            EtherCatClient.EcatMaster.Running = false;
        }
    } // Form1 ...

} // Namespace ...
