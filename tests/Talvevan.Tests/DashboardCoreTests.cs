/*
 * Drives the main window end to end against DeviceSim and the simulated EtherCAT master, plus two
 * checks that build a SetupPageMgr or a DiscoveryServiceClass on their own. WithDashboard is the
 * shared harness: it turns the Ethernet and EtherCAT options off, lets the caller's settings run,
 * shows the window and pumps messages until discovery reports Complete. It then hands the form to
 * the check, and in its finally block closes the window, clears the static discovery handler and
 * releases the serial port. PumpUntil polls a condition while running the WinForms message loop,
 * so work posted to the UI thread keeps running during every wait. xUnit runs the tests of the
 * DeviceSim collection one at a time, so two windows never compete for the same port.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EcatMaster;
using Talvevan;
using Talvevan.EZZone.Watbus.Connection;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// The main window's pages as Form1 joins them, on DeviceSim over the serial link stand-in
    /// and on the simulated EtherCAT master.
    /// </summary>
    [Collection("DeviceSim")]
    public class DashboardCoreTests
    {
        /// <summary>
        /// Polls done about every 20 ms and calls Application.DoEvents between polls, so timers and
        /// handlers on the UI thread can fire. It returns when done is true or when timeoutMs (30 s
        /// by default) has passed, and fails neither way, so callers assert after it.
        /// </summary>
        internal static void PumpUntil(Func<bool> done, int timeoutMs = 30000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Opens the main window with the given settings, runs the check, then closes the window
        /// and the links its devices hold, so the next test can open the port, and drops the
        /// window's handler of the library's static discovery event.
        /// </summary>
        internal static void WithDashboard(Action<PortSettingsClass> settings, Action<Form1> check)
        {
            Form1 form = new Form1();
            // Both links are switched off before settings runs, so a test turns on only the links
            // it sets.
            form.SetupPage.PortSettings.UseEtherCAT = false;
            form.SetupPage.PortSettings.UseEthernet = false;
            settings(form.SetupPage.PortSettings);
            form.Show();
            try
            {
                // If discovery never reaches Complete, the check still runs after 30 s and its
                // asserts report the failure.
                PumpUntil(() => form.Discovery.DiscoveryState == "Complete");
                check(form);
            }
            finally
            {
                form.Close();
                // Setting the static event's private backing field to null by reflection removes
                // every handler on it, this window's included; a static event outlives the form.
                typeof(WatbusConnection).GetField("LocationDiscoveryComplete", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                // Each link a device still holds is closed directly.
                foreach (DeviceClass device in form.Devices.Where(d => d.MyWatbusConnection != null))
                    WatbusLinkTests.Close(device.MyWatbusConnection);
                // a link without devices closes itself in the background: wait until the port is
                // free again
                for (int i = 0; i < 50; i++)
                {
                    // Asks the factory for the serial link on location "0" every 100 ms for up to
                    // 50 tries, about 5 s. Once it reports open it is closed here; if it never
                    // does, the loop just ends.
                    IWatbusData port = WatbusFactory.GetWatbusConnection(EZZone.Watbus.InterfaceType.Serial, "0");
                    if (port.IsOpen())
                    {
                        WatbusLinkTests.Close((WatbusConnection)port);
                        break;
                    }
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Flattens a tree's node texts depth first, each parent before its children, so a label
        /// can be looked for at any level.
        /// </summary>
        static List<string> TreeTexts(TreeNodeCollection nodes)
        {
            List<string> texts = new List<string>();
            foreach (TreeNode node in nodes)
            {
                texts.Add(node.Text);
                texts.AddRange(TreeTexts(node.Nodes));
            }
            return texts;
        }

        [Fact]
        public void SetupGridChangesAreSavedAndReadBack()
        {
            // The file is read first and written back in finally, because SaveSettings overwrites
            // the file that a new SetupPageMgr loads from.
            string saved = File.ReadAllText("Settings.txt");
            try
            {
                DataGridView grid = new DataGridView();
                grid.Columns.Add("Setting", "Setting");
                grid.Columns.Add("Value", "Value");
                SetupPageMgr setup = new SetupPageMgr();
                setup.MyGrid = grid;
                setup.DiscoveryRef = new DiscoveryServiceClass();
                // One serial network with no locations gives RefreshSetupTab something to list.
                setup.DiscoveryRef.System.Add(new NetworkClass { Locations = new List<EZZone.Watbus.Connection.WatbusLocation>(), Interface = new EZZone.Watbus.Connection.WatbusInterface(EZZone.Watbus.InterfaceType.Serial, "Serial") });
                setup.RefreshSetupTab();

                DataGridViewRow interval = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "Logging Interval");
                // A cell edit goes straight to PortSettings; text that does not parse leaves
                // LoggingInterval at 500.
                interval.Cells[1].Value = "abc";
                Assert.Equal(500, setup.PortSettings.LoggingInterval);
                interval.Cells[1].Value = "750";
                DataGridViewRow config = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "Config");
                config.Cells[1].Value = "MyConfigs";
                // The new SetupPageMgr below reads the saved file back.
                setup.SaveSettings();

                SetupPageMgr reloaded = new SetupPageMgr();
                Assert.Equal(750, reloaded.PortSettings.LoggingInterval);
                Assert.Equal("MyConfigs", reloaded.PortSettings.ConfigFiles);
                Assert.Equal("COM0", reloaded.PortSettings.SerialPort);
            }
            finally
            {
                File.WriteAllText("Settings.txt", saved);
            }
        }

        [Fact]
        public void DiscoveryFindsTheControllerOnTheSerialLocationAndShowsIt()
        {
            WithDashboard(s => s.SerialPort = "COM0", form =>
            {
                // Exactly one device is expected on the serial location, reached over Watbus and
                // tied to the form's own discovery service.
                DeviceClass device = Assert.Single(form.Devices);
                Assert.Equal("Watbus", device.ConnectionType);
                Assert.Equal("1234567", device.DeviceInfo.SerialNumber);
                Assert.Same(form.Discovery, device.MyDiscovery);
                // The tree can lag behind discovery, so the serial number label is waited for
                // before the whole tree is read.
                PumpUntil(() => TreeTexts(form.TreeViewer.MyTreeView.Nodes).Contains("SN 1234567"));
                List<string> tree = TreeTexts(form.TreeViewer.MyTreeView.Nodes);
                Assert.Contains("PM3C1CA-AAAAAAA", tree);
                Assert.Contains("SN 1234567", tree);
            });
        }

        [Fact]
        public void DiscoveryAsksForTheDetailsOfEveryDevicePastTheTwentyFirst()
        {
            DiscoveryServiceClass discovery = new DiscoveryServiceClass();
            // Twenty-five devices whose classes are already known are more than one pass of
            // GetMemberDetails handles, so two passes are needed to bring all of them to Complete.
            discovery.DevicesRef = Enumerable.Range(0, 25).Select(i => new DeviceClass { DiscoveryState = "Discovering", ClassesKnown = true }).ToList();
            // The pass is private and is called by reflection, once for each tick it stands for.
            MethodInfo pass = typeof(DiscoveryServiceClass).GetMethod("GetMemberDetails", BindingFlags.Instance | BindingFlags.NonPublic);
            // a pass that stops at the limit counts as sent, so the next tick goes on
            Assert.NotEqual(0, (int)pass.Invoke(discovery, null));
            // The second pass handles the rest; after it every device must be Complete.
            pass.Invoke(discovery, null);
            Assert.All(discovery.DevicesRef, d => Assert.Equal("Complete", d.DiscoveryState));
        }

        [Fact]
        public void APortWithNoControllerFindsNothing()
        {
            // Points DeviceSim at port 44899, where no controller answers; finally clears the
            // variable so later tests are unaffected.
            Environment.SetEnvironmentVariable("DEVICESIM_PORT", "44899");
            try
            {
                WithDashboard(s => s.SerialPort = "COM0", form =>
                {
                    // Discovery still has to reach Complete, only with nothing found.
                    Assert.Equal("Complete", form.Discovery.DiscoveryState);
                    Assert.Empty(form.Devices);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("DEVICESIM_PORT", null);
            }
        }

        [Fact]
        public void EtherCatDiscoveryFollowsWatbusAndTheTreeSetsOp()
        {
            WithDashboard(s =>
            {
                s.SerialPort = "COM0";
                s.UseEtherCAT = true;
                // The first network adapter the simulated master reports is used as the EtherCAT
                // port.
                s.EtherCATPort = new WatloweCatMasterClass().eCatGetNetworkDevices().First().Description;
            }, form =>
            {
                // The two slaves come after the Watbus controller, so a count of three is waited
                // for beyond the Complete state that WithDashboard waited on.
                PumpUntil(() => form.Devices.Count == 3);
                Assert.Single(form.Devices, d => d.ConnectionType == "Watbus");
                List<DeviceClass> slaves = form.Devices.Where(d => d.ConnectionType == "EtherCAT").ToList();
                Assert.Equal(2, slaves.Count);
                // Distinct serial numbers and a model other than "---" show that each slave's
                // identity was actually read.
                Assert.NotEqual(slaves[0].DeviceInfo.SerialNumber, slaves[1].DeviceInfo.SerialNumber);
                Assert.NotEqual("---", slaves[0].DeviceInfo.ModelNumber);

                TreeView tree = form.TreeViewer.MyTreeView;
                // OnMouseDown is protected on Control, so the right click the tree handles is
                // raised by reflection.
                MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                TreeNode state = null;
                // the tree is rebuilt as discovery completes, and a click on a node it dropped sets
                // nothing: the state node of the tree as it stands is clicked until the master is in OP
                PumpUntil(() =>
                {
                    // The state node sits two levels below a root node.
                    state = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).SelectMany(n => n.Nodes.Cast<TreeNode>())
                        .FirstOrDefault(n => n.Text.Contains("EtherCAT State"));
                    if (state == null) return false;
                    // EnsureVisible followed by DoEvents lets the tree lay the node out, so its
                    // Bounds give a point inside it for the click.
                    state.EnsureVisible();
                    Application.DoEvents();
                    onMouseDown.Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, state.Bounds.X + 2, state.Bounds.Y + 2, 0) });
                    return slaves[0].EtherCATDevice.MyEtherCatMaster.eCatGetState() == WatloweCatMasterClass.eMASTER_STATE.OP;
                });
                Assert.EndsWith("OP", state.Text);
                Assert.Equal(WatloweCatMasterClass.eMASTER_STATE.OP, slaves[0].EtherCATDevice.MyEtherCatMaster.eCatGetState());

                // a fixed address that no slave has gives slave id 0xFFFF: the read fails and the
                // model number falls back to "---"
                EtherCATDeviceInfoClass nobody = new EtherCATDeviceInfoClass { FixedAddress = 999 };
                Assert.Equal("---", slaves[0].EtherCATDevice.MyEtherCatMaster.GetModelNumber(nobody));
                // a write that no slave takes comes back failed
                EtherCatClientClass client = new EtherCatClientClass { EcatMaster = slaves[0].EtherCATDevice.MyEtherCatMaster };
                // A WriteSingle to object 0x2000 subindex 0x2D on the same unknown slave; the
                // response queued for it must carry the State Exception.
                client.HandleTransaction(new Transaction { Command = "WriteSingle", EcatDevice = nobody, CoeIndex = 0x2000, Member = 0x2D, DataType = "Float" });
                Assert.Equal("Exception", client.GetNextResponse().State);
            });
        }
    }
}
