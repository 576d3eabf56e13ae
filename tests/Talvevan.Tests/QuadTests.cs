using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using EcatMaster;
using ModbusProtocol;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Talvevan.Services;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// Starts DeviceSim on the four pedestal controllers of Quad.txt to Quad4.txt (its Watbus end on
    /// port 44830, which the serial link stand-in is pointed at, and its Modbus TCP end on port 502).
    /// </summary>
    public class QuadFixture : IDisposable
    {
        Process sim;
        /// <summary>
        /// The field initializer runs before the constructor sets the variable, so this holds the
        /// earlier value for Dispose to restore.
        /// </summary>
        string savedPort = Environment.GetEnvironmentVariable("DEVICESIM_PORT");

        public QuadFixture()
        {
            Environment.SetEnvironmentVariable("DEVICESIM_PORT", "44830");
            // Started under mono in the test assembly's folder so the relative data and CSV file
            // names resolve.
            sim = Process.Start(new ProcessStartInfo("mono", "DeviceSim.exe --data Quad.txt --data Quad2.txt --data Quad3.txt --data Quad4.txt --modbus ModbusTCP.csv")
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(typeof(QuadFixture).Assembly.Location)
            });
            // Tries port 502 up to 100 times, 200 ms apart (about 20 s), and stops at the first
            // accepted connection. If none succeeds the constructor still returns, and the tests
            // fail later.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient probe = new TcpClient("127.0.0.1", 502))
                        break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public void Dispose()
        {
            sim.Kill();
            // Restores the earlier value, which may be null, so other collections see the variable
            // as it was.
            Environment.SetEnvironmentVariable("DEVICESIM_PORT", savedPort);
        }
    }

    /// <summary>
    /// One QuadFixture instance is shared by all classes in the "Quad" collection, and their tests
    /// run one at a time.
    /// </summary>
    [CollectionDefinition("Quad")]
    public class QuadCollection : ICollectionFixture<QuadFixture>
    {
    }

    /// <summary>
    /// The Quad page as Form1 joins it, and its Modbus TCP polling, on the pedestal controllers
    /// of Quad.txt (Modbus registers per the shipped ModbusTCP/ModbusTCP.csv).
    /// </summary>
    [Collection("Quad")]
    public class QuadTests
    {
        static void WaitFor(Func<bool> done)
        {
            // Up to 150 checks 100 ms apart (about 15 s) with Thread.Sleep and no message pumping.
            // It returns quietly on timeout, leaving the asserts to fail.
            for (int i = 0; i < 150 && !done(); i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void AThirtyTwoBitRegisterPairReadsHighWordFirst()
        {
            OnLineDictionaryClass dictionary = new OnLineDictionaryClass();
            // Warnings (132/83) of zone 1, instance 1: a 32-bit member
            OnLineElementClass warnings = dictionary.GetEntryFromZCMI(1, 132, 83, 1);
            // The first word given is the high one: 0x1234 and 0x5678 make 0x12345678.
            dictionary.InsertValue(warnings.ModbusRegister, 0x1234, 0x5678);
            Assert.Equal(0x12345678u, dictionary.GetUInt32ValueByRegister(1, warnings.ModbusRegister));
        }

        [Fact]
        public void APollWithAnOddRegisterCountTakesInItsLastRegister()
        {
            ModbusPollingClass polling = new ModbusPollingClass();
            polling.OnLineDictionary = new OnLineDictionaryClass();
            OnLineElementClass setPoint = polling.OnLineDictionary.GetEntryFromZCMI(1, 129, 29, 1);
            // The entry two registers above the set point; a poll of 3 registers reaches its first
            // register only.
            OnLineElementClass next = polling.OnLineDictionary.OnLineElements.First(e => e.ModbusRegister == setPoint.ModbusRegister + 2);
            try
            {
                polling.OpenNetwork("127.0.0.1");
                // the Quad page's float write, two registers with the low word first
                QuadClass quad = new QuadClass();
                quad.ModbusPolling = polling;
                // Writes through the Quad page's own float path, so the poll below reads the word
                // order that path produces.
                quad.WriteFloat(new ModbusTransaction { Address = 1, StartRegister = setPoint.ModbusRegister, Type = "Write" }, 42.5f);
                // Cleared so only the single 3-register entry is polled, starting at the set
                // point.
                polling.PollingTable.Clear();
                polling.PollingTable.Add(new ModbusPollingTableClass { UnitAddress = 1, StartingRegister = setPoint.ModbusRegister, NumberOfRegisters = 3, MsInterval = TimeSpan.FromMilliseconds(100), LastTick = DateTime.Now });
                polling.Start();
                WaitFor(() => next.BeenRead);
                // 42.5f is 0x422A0000: its low word in the first register, its high word next
                WaitFor(() => setPoint.RawData2 == 0x422A && next.BeenRead);
                Assert.Equal(0x0000, setPoint.RawData1);
                Assert.Equal(0x422A, setPoint.RawData2);
                Assert.True(next.BeenRead);
            }
            finally
            {
                // Terminate in finally stops the polling thread even when an assertion fails.
                polling.Terminate();
            }
        }

        [Fact]
        public void AWriteWhileModbusIsDisconnectedLeavesThePollingRunning()
        {
            ModbusPollingClass polling = new ModbusPollingClass();
            polling.OnLineDictionary = new OnLineDictionaryClass();
            try
            {
                // nothing answers Modbus TCP at this address
                polling.OpenNetwork("127.0.0.9");
                ModbusTransaction write = new ModbusTransaction { Address = 1, StartRegister = 112, NumberOfRegisters = 1, Type = "Write" };
                write.WriteData.Add(1);
                polling.QueueWrite(write);
                polling.Start();
                // The write must leave the queue even though it failed; the extra 300 ms gives the
                // thread time to fail if it was going to.
                WaitFor(() => !polling.AnyWritesPending());
                Thread.Sleep(300);
                Assert.False(polling.AnyWritesPending());
                // PollingThread is private, so reflection reads it to show the loop survived the
                // failed write.
                Thread thread = (Thread)typeof(ModbusPollingClass).GetField("PollingThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(polling);
                Assert.True(thread.IsAlive);
            }
            finally
            {
                polling.Terminate();
            }
        }

        [Fact]
        public void AModbusExceptionReplyIsNoReadAndAClosedPortOpensAgain()
        {
            ModbusTCP modbus = new ModbusTCP();
            try
            {
                modbus.OpenPort("127.0.0.1");
                WaitFor(() => modbus.IsPortOpen());
                // Closing and reopening checks that the port can open again after ClosePort.
                modbus.ClosePort();
                Assert.False(modbus.IsPortOpen());
                modbus.OpenPort("127.0.0.1");
                WaitFor(() => modbus.IsPortOpen());

                // no member is mapped at register 9000, so the device answers with exception 2
                modbus.PostTransBlocking(new ModbusTransaction { Address = 1, StartRegister = 9000, NumberOfRegisters = 2, Type = "Read" });
                // An exception reply must come back as state "Exception", not as read data.
                Assert.Equal("Exception", modbus.PullResponse().State);
                modbus.PostTransBlocking(new ModbusTransaction { Address = 1, StartRegister = 100, NumberOfRegisters = 2, Type = "Read" });
                ModbusTransaction read = modbus.PullResponse();
                // A mapped register after the exception still reads normally, with one data item
                // per register asked for.
                Assert.Equal("ReadOk", read.State);
                Assert.Equal(2, read.ReadData.Count);
            }
            finally
            {
                // Setting Running to false ends the ModbusTCP instance's work even after a
                // failure.
                modbus.Running = false;
            }
        }
    
        [Fact]
        public void TheQuadPageShowsTheControllersAndWritesALiveGridAndACalValueOverWatbus()
        {
            // FeatureSet.Quad is static, so it is switched off in finally to keep it out of later
            // tests.
            FeatureSet.Quad = true;
            try
            {
                DashboardCoreTests.WithDashboard(s => s.SerialPort = "COM0", form =>
                {
                    // Single throws unless exactly one grid has this name.
                    DataGridView grid = form.Controls.Find("dataGridViewQuad34", true).Cast<DataGridView>().Single();
                    Func<string, DataGridViewRow> row = item => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[0].Value == item);
                    // Column 2 of the 3/4 grid is zone 3's column; the wait needs the row and the
                    // value read at start.
                    DashboardCoreTests.PumpUntil(() => row("Set Point") != null && (string)row("Set Point").Cells[2].Value == "270.0" && row("State") != null);
                    Assert.Equal("270.0", row("Set Point").Cells[2].Value);
                    Assert.Equal("Running", row("State").Cells[2].Value);

                    // an edited cell turns red and Write 3/4 sends it; the read-back shows it, and
                    // so does the grid's refresh once the poll has read the new value
                    DataGridViewCell cell = row("Set Point").Cells[2];
                    cell.Value = "275.5";
                    cell.Style.ForeColor = System.Drawing.Color.Red;
                    // Passes column 2, so only red cells of that column are written, and they go
                    // to the zone 3 device.
                    form.Quad.WriteNewLiveGrid(grid, 2);
                    DeviceClass zone3 = form.Devices.Single(d => d.DeviceInfo.Zone == 3);
                    // The wait also needs the device value, the cell text, and a fore color other
                    // than orange, before asserting.
                    DashboardCoreTests.PumpUntil(() => zone3.FindParamViaCMI(129, 29, 1) != null && zone3.FindParamViaCMI(129, 29, 1).Value.Float == 275.5f && cell.Style.ForeColor != System.Drawing.Color.Orange && (string)cell.Value == "275.5");
                    Assert.Equal(275.5f, zone3.FindParamViaCMI(129, 29, 1).Value.Float);
                    Assert.Equal("275.5", cell.Value);

                    // clear faults writes 1 to 129/44 (a signed byte) of each controller
                    form.Quad.ClearFaults();
                    // Limited to 10000 ms; every discovered device must read 1 at 129/44 instance
                    // 1.
                    DashboardCoreTests.PumpUntil(() => form.Devices.All(d => d.FindParamViaCMI(129, 44, 1) != null && d.FindParamViaCMI(129, 44, 1).Value.Int32 == 1), 10000);
                    Assert.All(form.Devices, d => Assert.Equal(1, d.FindParamViaCMI(129, 44, 1).Value.Int32));

                    // the cal grid shows the lowest-zone controller's cal class (211), read at Start;
                    // a value in New 2 goes to instance 2 with Write Cal and the read-back shows it,
                    // and the old value is written back the same way
                    DataGridView cal = form.Controls.Find("dataGridViewQuadCal", true).Cast<DataGridView>().Single();
                    // The row is looked up again on each call, so rows rebuilt by a refresh are
                    // still found.
                    Func<DataGridViewRow> gain = () => cal.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[0].Value == "Load Voltage Gain");
                    DashboardCoreTests.PumpUntil(() => gain() != null && (string)gain().Cells[2].Value == "0.013");
                    Assert.Equal("0.013", gain().Cells[2].Value);
                    // Writes 0.0133 and then 0.013 again, so the shared sim keeps its starting
                    // gain for later tests.
                    foreach (string value in new[] { "0.0133", "0.013" })
                    {
                        gain().Cells[5].Value = value;
                        form.Quad.WriteNewCalGrid();
                        DashboardCoreTests.PumpUntil(() => (string)gain().Cells[2].Value == value);
                        Assert.Equal(value, gain().Cells[2].Value);
                    }
                });
            }
            finally
            {
                FeatureSet.Quad = false;
            }
        }

        [Fact]
        public void TheQuadPageReadsItsControllersAndWritesALiveGridValueOverModbusTcp()
        {
            // Saved so the finally block can put Settings.txt back byte for byte.
            string saved = File.ReadAllText("Settings.txt");
            FeatureSet.Quad = true;
            try
            {
                // the user's switch, and the Setup page's Ethernet address, where DeviceSim answers
                File.WriteAllText("ModbusTCP/Enabled.txt", "");
                // Only the EthernetPort line is replaced, so the Setup page's address points at
                // DeviceSim on 127.0.0.1.
                File.WriteAllText("Settings.txt", Regex.Replace(saved, "EthernetPort=.*", "EthernetPort=127.0.0.1"));
                DashboardCoreTests.WithDashboard(s => s.SerialPort = "COM0", form =>
                {
                    DataGridView grid = form.Controls.Find("dataGridViewQuad12", true).Cast<DataGridView>().Single();
                    Func<string, DataGridViewRow> row = item => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[0].Value == item);
                    DeviceClass zone1 = form.Devices.Single(d => d.DeviceInfo.Zone == 1);
                    // the registers polled over Modbus TCP become the values of their zone's controller,
                    // which the page shows ("---" before, as discovery reads no values of the class)
                    OnLineElementClass setPoint = form.QuadModbus.OnLineDictionary.GetEntryFromZCMI(1, 129, 29, 1);
                    // Discovery reads no values of class 129, so the cell matches the polled
                    // register only once MemberData exists.
                    DashboardCoreTests.PumpUntil(() => setPoint.MemberData != null && row("Set Point") != null && (string)row("Set Point").Cells[2].Value == setPoint.Value.Float.ToString("F1"));
                    // Assert.Same shows the polled element and the device member share one value
                    // object, so a poll updates the device directly.
                    Assert.Same(setPoint.Value, zone1.FindParamViaCMI(129, 29, 1).Value);
                    float before = setPoint.Value.Float;
                    Assert.Equal(before.ToString("F1"), row("Set Point").Cells[2].Value);
                    // each register takes the catalogue's type of its member: Ped TC (129/4) is a float,
                    // the control sensor (129/34) a wide enum
                    DashboardCoreTests.PumpUntil(() => (string)row("Ped TC Sensor").Cells[2].Value == "239.60" && (string)row("Control via").Cells[2].Value == "Pedestal TC");
                    Assert.Equal("239.60", row("Ped TC Sensor").Cells[2].Value);
                    Assert.Equal("Pedestal TC", row("Control via").Cells[2].Value);

                    // an edited 1A cell goes to the controller over Modbus TCP; a Watbus read shows it holds it
                    foreach (float value in new[] { before + 1.5f, before })
                    {
                        DataGridViewCell cell = row("Set Point").Cells[2];
                        cell.Value = value.ToString("F1");
                        cell.Style.ForeColor = System.Drawing.Color.Red;
                        form.Quad.WriteNewLiveGrid(grid, 1);
                        int polls = 0;
                        DashboardCoreTests.PumpUntil(() =>
                        {
                            // Every 25th pass, including the first, reads class 129 over Watbus,
                            // so the check sees what the controller holds and not just the value
                            // that was sent.
                            if (polls++ % 25 == 0)
                                zone1.ReadClassOptimally(129, 0, 1);
                            return zone1.FindParamViaCMI(129, 29, 1).Value.Float == value;
                        });
                        Assert.Equal(value, zone1.FindParamViaCMI(129, 29, 1).Value.Float);
                    }
                });
            }
            finally
            {
                FeatureSet.Quad = false;
                // Deleting Enabled.txt turns Modbus TCP off again for later tests.
                File.Delete("ModbusTCP/Enabled.txt");
                File.WriteAllText("Settings.txt", saved);
            }
        }

        [Fact]
        public void TheQuadPagesOfTheLowestZoneShowItsValuesAndWriteAProtectionLimit()
        {
            FeatureSet.Quad = true;
            try
            {
                // with EtherCAT on, as start.sh runs it, discovery posts "DiscoveryComplete" again
                // after the EtherCAT round
                DashboardCoreTests.WithDashboard(s =>
                {
                    s.SerialPort = "COM0";
                    s.UseEtherCAT = true;
                    // First throws if no EtherCAT network device is found.
                    s.EtherCATPort = new WatloweCatMasterClass().eCatGetNetworkDevices().First().Description;
                }, form =>
                {
                    // Rows with a null first cell are skipped, so rows still being built do not
                    // throw.
                    Func<string, string, DataGridViewRow> row = (name, item) => form.Controls.Find(name, true).Cast<DataGridView>().Single()
                        .Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells[0].Value != null && r.Cells[0].Value.ToString() == item);
                    // the scaling table is read while its page is shown
                    TabControl pages = form.Controls.Find("tabControlQuad", true).Cast<TabControl>().Single();
                    ((TabControl)pages.Parent.Parent).SelectedTab = (TabPage)pages.Parent;
                    pages.SelectedTab = pages.TabPages.Cast<TabPage>().Single(p => p.Text == "Scaling");
                    Func<string, string, object> shown = (name, item) => row(name, item) == null ? null : row(name, item).Cells[1].Value;
                    // Waits for all four grids to fill before reading any of them.
                    DashboardCoreTests.PumpUntil(() => (string)shown("dataGridViewQuadScaling", "1") == "100.0" && (string)shown("dataGridViewQuadAllZones", "SP1") == "240.0"
                        && row("dataGridViewQuadAts", "Line Voltage") != null && row("dataGridViewQuadProtection", "Outer to Inner PV") != null);
                    Assert.Equal("240.0", shown("dataGridViewQuadAllZones", "SP1"));
                    Assert.Equal("208.0", shown("dataGridViewQuadAts", "Line Voltage"));
                    Assert.Equal("120.00", shown("dataGridViewQuadPower", "Output Level"));
                    Assert.Equal("100.0", shown("dataGridViewQuadScaling", "1"));
                    // the page starts once: its protection rows are listed once after both rounds
                    DashboardCoreTests.PumpUntil(() => form.Devices.Count(d => d.ConnectionType == "EtherCAT") == 2 && form.Discovery.DiscoveryState == "Complete" && form.ActionMessages.Count == 0);
                    Assert.Single(form.Controls.Find("dataGridViewQuadProtection", true).Cast<DataGridView>().Single().Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == "Outer to Inner PV");

                    // an edited limit of the outer zone (instance 2) is written; the page's own poll
                    // brings back what the controller holds
                    DeviceClass zone1 = form.Devices.Single(d => d.ConnectionType == "Watbus" && d.DeviceInfo.Zone == 1);
                    // 132/24 instance 2 is the outer zone's limit on the Watbus device of zone 1.
                    MemberDataClass max = zone1.FindParamViaCMI(132, 24, 2);
                    float before = max.Value.Float;
                    Button write = form.Controls.Find("flowLayoutPanelQuad", true).Single().Controls.OfType<Button>().Single(b => b.Text == "Write Protection");
                    // Writes before + 5 and then before again, so the controller ends where it
                    // began.
                    foreach (float value in new[] { before + 5, before })
                    {
                        DataGridViewCell cell = row("dataGridViewQuadProtection", "Outer to Inner PV").Cells[8];
                        cell.Value = value.ToString("F1");
                        cell.Style.ForeColor = System.Drawing.Color.Red;
                        write.PerformClick();
                        DashboardCoreTests.PumpUntil(() => max.Value.Float == value);
                        // Setting -1 after the write means the next wait can pass only when the
                        // page's poll brings the value back from the controller.
                        max.Value.Float = -1;
                        DashboardCoreTests.PumpUntil(() => max.Value.Float == value && (string)cell.Value == value.ToString("F1"));
                        Assert.Equal(value.ToString("F1"), cell.Value);
                    }
                });
            }
            finally
            {
                FeatureSet.Quad = false;
            }
        }

        [Fact]
        public void TheQuadPageFillsItsFourControllersFromTheirStreamsOverUdp()
        {
            // each controller an Ethernet device of its own address, as UDP streaming reaches them
            Process[] sims = Enumerable.Range(1, 4).Select(n => DeviceSimFixture.StartSim("127.0.0.1" + n, 44820, "--data " + (n == 1 ? "Quad.txt" : "Quad" + n + ".txt"))).ToArray();
            string saved = File.ReadAllText("EthernetNodes.txt");
            FeatureSet.Quad = true;
            FeatureSet.UdpStreaming = true;
            try
            {
                // The node list starts with "Add" followed by the four sim addresses.
                File.WriteAllText("EthernetNodes.txt", "Add\n127.0.0.11\n127.0.0.12\n127.0.0.13\n127.0.0.14\n");
                // Ethernet is on and serial off, so only the four sims are found.
                DashboardCoreTests.WithDashboard(s => { s.UseEthernet = true; s.UseSerial = false; }, form =>
                {
                    DataGridView grid = form.Controls.Find("dataGridViewQuad34", true).Cast<DataGridView>().Single();
                    Func<string, DataGridViewRow> row = item => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[0].Value == item);
                    // The wait requires more than two packets from slot 4; the next assert then
                    // needs at least one from each other slot.
                    DashboardCoreTests.PumpUntil(() => form.Quad.Udp != null && form.Quad.Udp.Metrics.CountDev4 > 2 && row("State") != null && (string)row("State").Cells[2].Value == "Running");
                    // every slot has its own controller's stream
                    Assert.True(form.Quad.Udp.Metrics.CountDev1 > 0 && form.Quad.Udp.Metrics.CountDev2 > 0 && form.Quad.Udp.Metrics.CountDev3 > 0);
                    Assert.Equal("Running", row("State").Cells[2].Value);
                });
            }
            finally
            {
                FeatureSet.Quad = false;
                FeatureSet.UdpStreaming = false;
                File.WriteAllText("EthernetNodes.txt", saved);
                foreach (string address in new[] { "127.0.0.11", "127.0.0.12", "127.0.0.13", "127.0.0.14" })
                    WatbusFactory.RemoveLocation(new WatbusLocation(InterfaceType.Ethernet, address, "", address, address));
                foreach (Process sim in sims)
                    sim.Kill();
            }
        }
    }
}
