using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using CommonTools;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Talvevan.Tftp;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// Starts the simulated Ethernet bus for the tests that use it: a second DeviceSim on
    /// 127.0.0.2 holding the RMA gateway, and tftpd-hpa serving the gateway's files on TFTP_PORT.
    /// </summary>
    public class EthernetBusFixture : IDisposable
    {
        Process sim;
        Process tftpd;

        public EthernetBusFixture()
        {
            string folder = Path.GetDirectoryName(typeof(EthernetBusFixture).Assembly.Location);
            Environment.SetEnvironmentVariable("TFTP_PORT", "6969");
            tftpd = Process.Start(new ProcessStartInfo("in.tftpd", "-4 -L -s -a :6969 -m " + Path.Combine(folder, "tftpd.remap") + " " + Path.Combine(folder, "TftpRoot"))
            {
                UseShellExecute = false,
                WorkingDirectory = folder
            });
            sim = DeviceSimFixture.StartSim("127.0.0.2", 44820, "--data DeviceSimEthernet.txt");
        }

        public void Dispose()
        {
            sim.Kill();
            tftpd.Kill();
        }
    }

    /// <summary>
    /// Ethernet discovery from EthernetNodes.txt and the TFTP tab, as Form1 joins them, on the
    /// simulated Ethernet bus.
    /// </summary>
    [Collection("DeviceSim")]
    public class EthernetTftpTests : IClassFixture<EthernetBusFixture>
    {
        const string Gateway = "RMAA-AAAA-AAAA";

        /// <summary>
        /// Opens the main window with Ethernet on and EthernetNodes.txt holding the given lines;
        /// afterwards the file and the link library's Ethernet locations are as the other tests
        /// know them (the controller's 127.0.0.1 only).
        /// </summary>
        static void OnEthernet(string nodes, Action<Form1, DeviceClass> check)
        {
            string saved = File.ReadAllText("EthernetNodes.txt");
            File.WriteAllText("EthernetNodes.txt", nodes);
            try
            {
                DashboardCoreTests.WithDashboard(s => { s.UseEthernet = true; s.UseSerial = false; }, form =>
                {
                    DeviceClass gateway = form.Devices.Single(d => d.DeviceInfo.ModelNumber == Gateway);
                    check(form, gateway);
                });
            }
            finally
            {
                File.WriteAllText("EthernetNodes.txt", saved);
                WatbusFactory.RemoveLocation(new WatbusLocation(InterfaceType.Ethernet, "127.0.0.2", "", "127.0.0.2", "127.0.0.2"));
                WatbusFactory.AddLocation("127.0.0.1", "DeviceSim");
            }
        }

        static TreeNode TftpDeviceNode(Form1 form)
        {
            DashboardCoreTests.PumpUntil(() => form.TftpDirectory.DevicesTree.MyTreeView.Nodes.Count > 0);
            return form.TftpDirectory.DevicesTree.MyTreeView.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).FirstOrDefault(n => n.Tag is DeviceClass);
        }

        static List<string> Texts(IEnumerable<Node> nodes)
        {
            List<string> texts = new List<string>();
            foreach (Node node in nodes)
            {
                texts.Add(string.Join("|", node[0], node[1], node[2]));
                texts.AddRange(Texts(node.Nodes));
            }
            return texts;
        }

        static string WorkingFolder(DeviceClass device)
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WorkingFiles", device.DeviceInfo.SerialNumber + "_" + device.DeviceInfo.Location);
        }

        /// <summary>
        /// Copies a device file as DoUpload does once the PC file is chosen, and waits until the
        /// transfer form has closed; returns the last "Transferred" text it showed.
        /// </summary>
        static string Copy(string deviceFile, string pcFile, uint size)
        {
            FileTransferForm transfer = new FileTransferForm("127.0.0.2", deviceFile, pcFile, size);
            transfer.DeviceName = Gateway;
            transfer.Show();
            transfer.StartUpload();
            Label transferred = (Label)transfer.Controls.Find("labelTransferred", true)[0];
            string shown = "";
            DashboardCoreTests.PumpUntil(() =>
            {
                if (!transfer.IsDisposed)
                    shown = transferred.Text;
                return transfer.IsDisposed;
            });
            Assert.True(transfer.IsDisposed);
            return shown;
        }

        [Fact]
        public void TheGatewayOfEthernetNodesTxtIsFoundAsRootUnderEthernetDevices()
        {
            OnEthernet(File.ReadAllText("EthernetNodes.txt"), (form, gateway) =>
            {
                Assert.Equal("WatbusEthernet", gateway.ConnectionType);
                Assert.True(gateway.IsRoot);
                Assert.Equal("127.0.0.2", gateway.DeviceInfo.Location);
                Assert.Equal("RMA", gateway.Type);
                Assert.Contains(WatbusFactory.AvailableLocations(InterfaceType.Ethernet), l => l.Location == "127.0.0.2" && l.Description == "IP 127.0.0.2");
                DashboardCoreTests.PumpUntil(() => gateway.TreeNode != null && gateway.TreeNode.TreeView == form.TreeViewer.MyTreeView);
                Assert.Equal("Ethernet Devices", gateway.TreeNode.Parent.Text);
            });
        }

        [Fact]
        public void ARemoveEntryTakesItsLocationOutOfDiscovery()
        {
            // 127.0.0.1 is the controller's location that the DeviceSim fixture added
            OnEthernet("Add\n127.0.0.2, Gateway\nRemove\n127.0.0.1\n", (form, gateway) =>
            {
                Assert.Equal(new[] { "127.0.0.2" }, WatbusFactory.AvailableLocations(InterfaceType.Ethernet).Select(l => l.Location));
                Assert.Equal("Gateway", WatbusFactory.AvailableLocations(InterfaceType.Ethernet)[0].Description);
                Assert.Same(gateway, Assert.Single(form.Devices));
            });
        }

        [Fact]
        public void SelectingTheGatewayOnTheTftpTabListsItsDirectory()
        {
            OnEthernet(File.ReadAllText("EthernetNodes.txt"), (form, gateway) =>
            {
                TabPage page = (TabPage)form.Controls.Find("tabPageTftp", true)[0];
                ((TabControl)page.Parent).SelectedTab = page;
                TreeNode node = TftpDeviceNode(form);
                Assert.Same(gateway, node.Tag);
                TreeView devices = form.TftpDirectory.DevicesTree.MyTreeView;
                TreeListView dir = form.TftpDirectory.DirTree;
                // a read that no server answers ends in the error lines, and the device can be
                // read again; the collections stand for a busy program's, whose signals
                // interrupt the wait for an answer
                Environment.SetEnvironmentVariable("TFTP_PORT", "6970");
                try
                {
                    devices.SelectedNode = node;
                    DashboardCoreTests.PumpUntil(() => { GC.Collect(); return Texts(dir.Nodes).Count == 2; });
                    Assert.Equal(new[] { "Error||", "No directory Found||" }, Texts(dir.Nodes));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("TFTP_PORT", "6969");
                }
                devices.SelectedNode = null;
                devices.SelectedNode = node;
                // the listing shown is the read device's, even when the selection is cleared during the read
                devices.SelectedNode = null;
                DashboardCoreTests.PumpUntil(() => Texts(dir.Nodes).Count == 7);
                Assert.Equal(new[] { "ram:||", "Logs||", "|Events.txt|117", "|Old.txt|120", "|Temperature.csv|2592", "Config||", "|Network.txt|53" }, Texts(dir.Nodes));
                Assert.Equal("ram:\\Logs\\Temperature.csv", dir.Nodes[0].Nodes[0].Nodes[2].Tag);
                Assert.True(File.Exists(Path.Combine(WorkingFolder(gateway), "Directory.csv")));
                Directory.Delete(WorkingFolder(gateway), true);
            });
        }

        [Fact]
        public void UploadingAFileToThePcCopiesItsBytesWithTheProgressShown()
        {
            string pcFile = Path.GetFullPath("Temperature.csv");
            Assert.Equal("Transferred:  2592", Copy("ram:\\Logs\\Temperature.csv", pcFile, 2592));
            Assert.Equal(File.ReadAllBytes(Path.Combine("TftpRoot", "ram", "Logs", "Temperature.csv")), File.ReadAllBytes(pcFile));
            File.Delete(pcFile);
        }

        [Fact]
        public void AFileTheServerLacksEndsTheTransferWithNothingCopied()
        {
            string pcFile = Path.GetFullPath("Old.txt");
            Assert.Equal("Transferred:  0", Copy("ram:\\Logs\\Old.txt", pcFile, 120));
            Assert.Equal(0, new FileInfo(pcFile).Length);
            File.Delete(pcFile);
        }
    }
}
