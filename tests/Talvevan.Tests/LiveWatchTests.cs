/*
 * Drives the Live Watch tab of Form1 against the simulated devices. Each test opens the dashboard
 * and adds parameter members through the device tab's grid menu. It then starts polling with the
 * tab's buttons or the command pipe, and pumps the message loop until the grid, chart, log file or
 * saved list shows the expected result. Values are changed outside the program, through a raw UDP
 * frame to DeviceSim or a direct EtherCAT write, so a match proves they arrived by polling. The
 * helpers share no state, but the tests use LiveWatch.csv and DataLogs in the working directory
 * and put them back or remove them afterward.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CommonTools;
using EcatMaster;
using Talvevan;
using Talvevan.EZZone.Watbus;
using Xunit;
using static Talvevan.Tests.DashboardCoreTests;

namespace Talvevan.Tests
{
    /// <summary>
    /// The Live Watch tab as Form1 joins it: members added from the parameter tabs, polled into
    /// the grid and the chart, the saved watch list, data logging and the pipe's remote commands.
    /// </summary>
    [Collection("DeviceSim")]
    public class LiveWatchTests
    {
        /// <summary>
        /// The controller on the serial link, read into its tab, with the Live Watch tab shown.
        /// </summary>
        static void OnSerial(Action<Form1, DeviceClass> check)
        {
            // Reads the device's parameters into its tab first, so the members that AddToLiveWatch
            // looks up have rows to focus, and only then switches to the Live Watch tab.
            DeviceParameterTests.OnSerial((form, device) =>
            {
                DeviceParameterTests.Upload(form, device);
                ShowLiveWatch(form);
                check(form, device);
            });
        }

        static void ShowLiveWatch(Form1 form)
        {
            DeviceParameterTests.Find<TabControl>(form, "tabControl1").SelectedTab = DeviceParameterTests.Find<TabPage>(form, "tabPageLiveWatch");
            // Lets the tab switch's events run before the check begins.
            Application.DoEvents();
        }

        static void Click(Form1 form, string button)
        {
            DeviceParameterTests.Find<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// "Add To Live Watch" from the menu of the device's tab, on the member's row.
        /// </summary>
        static void AddToLiveWatch(DeviceClass device, byte classId, byte member, byte instance)
        {
            // The menu item acts on the focused row, so focus must be set before the menu is
            // invoked; the row is found by class, member and instance.
            device.TreeGrid.FocusedNode = device.FindParamViaCMI(classId, member, instance).TreeNode;
            DeviceParameterTests.GridMenu(device, "Add To Live Watch");
        }

        static string[] GridValues(Form1 form)
        {
            // Column 1 of each watch row holds either the polled value or a status text such as
            // "Off-Line" or "On-Line"; the cast assumes the cell holds a string.
            return form.LiveWatch.TreeGrid.Nodes.Select(n => (string)n[1]).ToArray();
        }

        /// <summary>
        /// Changes what DeviceSim holds with a Watbus SetValue frame of its own.
        /// </summary>
        static void SetSimValue(byte classId, byte member, byte instance, float value)
        {
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = 2000;
                udp.Connect(IPAddress.Loopback, 44820);
                // BitConverter gives the float in machine byte order, and reversing it sends the
                // most significant byte first; for example, 71.5f goes out as 42 8F 00 00.
                byte[] number = BitConverter.GetBytes(value).Reverse().ToArray();
                // The frame is 10 bytes: two leading bytes, then class, member and instance, the
                // floating-point representation code, and the four value bytes.
                byte[] frame = new byte[] { 1, 4, classId, member, instance, (byte)DataRepresentation.FloatingPoint }.Concat(number).ToArray();
                udp.Send(frame, frame.Length);
                IPEndPoint from = null;
                // Blocks until DeviceSim replies, so the value is set before the test goes on;
                // with no reply within 2000 ms it throws SocketException and the test fails.
                udp.Receive(ref from);
            }
        }

        static void SendToPipe(string line)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream("DashboardCmdPipe"))
            {
                // Waits up to 10 s for the dashboard's pipe server; the line is flushed before the
                // pipe is disposed so it is sent before the connection closes.
                pipe.Connect(10000);
                StreamWriter writer = new StreamWriter(pipe);
                writer.WriteLine(line);
                writer.Flush();
            }
        }

        [Fact]
        public void MembersAddedFromTheTabsArePolledIntoTheGridAndTheChart()
        {
            WithDashboard(s =>
            {
                s.SerialPort = "COM0";
                s.UseEtherCAT = true;
                // Uses the first network adapter the EtherCAT master reports; First throws if it
                // reports none.
                s.EtherCATPort = new WatloweCatMasterClass().eCatGetNetworkDevices().First().Description;
            }, form =>
            {
                // Both the finished discovery and the tree node are needed, because the uploads
                // and the grid menu below work through each device's node.
                PumpUntil(() => form.Devices.Count == 3 && form.Devices.All(d => d.DiscoveryState == "Complete" && d.TreeNode != null));
                DeviceClass controller = form.Devices.First(d => d.ConnectionType == "Watbus");
                DeviceClass slave = form.Devices.First(d => d.ConnectionType == "EtherCAT");
                DeviceParameterTests.Upload(form, controller);
                // The same member is watched on both devices, instance 1 on the controller and 2
                // on the slave; the order of adding gives row and series 0 to the controller and 1
                // to the slave.
                AddToLiveWatch(controller, 0x81, 0x2D, 1);
                DeviceParameterTests.Upload(form, slave);
                AddToLiveWatch(slave, 0x81, 0x2D, 2);
                ShowLiveWatch(form);
                Click(form, "buttonLiveWatchStart");

                // values changed behind the program's back reach the grid and the chart only by
                // polling: over Watbus for the controller, over EtherCAT for the slave
                float controllerValue = (float)Math.Floor((float)DeviceParameterTests.SimValue(0x81, 0x2D, 1)) + 1.5f;
                // Floor plus 1.5 always differs from the value the sim held; for example, 72.5
                // becomes 73.5. The result is exact in binary, so its text compares cleanly with
                // the grid.
                SetSimValue(0x81, 0x2D, 1, controllerValue);
                // Writes through the EtherCAT master directly, in machine byte order, unlike the
                // reversed Watbus frame.
                slave.EtherCATDevice.MyEtherCatMaster.WriteSingle(slave.EtherCATDevice, 0x2010, 0x2D, BitConverter.GetBytes(71.5f));
                // The expected texts come from float.ToString, so they match the grid only while
                // both use the same culture format.
                string[] expected = { controllerValue.ToString(), "71.5" };
                PumpUntil(() => GridValues(form).SequenceEqual(expected));
                Assert.Equal(expected, GridValues(form));

                Chart chart = form.LiveWatch.MyChart;
                Assert.Equal(2, chart.Series.Count);
                // The wait is on the slave's series reaching 71.5; the controller's last point is
                // then compared to 3 decimal places, because chart Y values are doubles.
                PumpUntil(() => chart.Series[1].Points.Count > 0 && chart.Series[1].Points.Last().YValues[0] == 71.5);
                Assert.Equal(71.5, chart.Series[1].Points.Last().YValues[0]);
                Assert.Equal(controllerValue, chart.Series[0].Points.Last().YValues[0], 3);
                Click(form, "buttonLiveWatchStop");
            });
        }

        [Fact]
        public void TheSavedWatchListLoadsBackAndAnItemWithoutItsDeviceStaysOffLine()
        {
            // Keeps any existing LiveWatch.csv so the finally block can restore it; null means
            // there was none and the file is deleted.
            string saved = File.Exists("LiveWatch.csv") ? File.ReadAllText("LiveWatch.csv") : null;
            try
            {
                OnSerial((form, device) =>
                {
                    AddToLiveWatch(device, 0x81, 0x23, 1);
                    // Save writes the one watched member to LiveWatch.csv; the appended row uses
                    // the same comma layout, with 129 and 45 equal to 0x81 and 0x2D.
                    Click(form, "buttonLiveWatchSave");
                    // a controller at zone 5 is not on the link
                    File.AppendAllText("LiveWatch.csv", "Set Point,129,45,1,5,REAL,Watbus,False,PM3C1CA-AAAAAAA" + Environment.NewLine);
                    Click(form, "buttonLiveWatchLoad");
                    // Right after Load both rows read "Off-Line"; only the first becomes
                    // "On-Line", because no device answers at zone 5.
                    Assert.Equal(new[] { "Off-Line", "Off-Line" }, GridValues(form));
                    PumpUntil(() => GridValues(form)[0] == "On-Line");
                    Click(form, "buttonLiveWatchStart");
                    PumpUntil(() => GridValues(form)[0] == "72.5");
                    Assert.Equal(new[] { "72.5", "Off-Line" }, GridValues(form));
                    // The off-line item gets no chart series, so only the on-line member's series
                    // exists.
                    Assert.Equal("Process Value 1", Assert.Single(form.LiveWatch.MyChart.Series).LegendText);
                    Click(form, "buttonLiveWatchStop");
                });
            }
            finally
            {
                if (saved == null)
                    File.Delete("LiveWatch.csv");
                else
                    File.WriteAllText("LiveWatch.csv", saved);
            }
        }

        [Fact]
        public void ALoggingRunWritesARowAnIntervalAndClosingTheWindowClosesTheFile()
        {
            // Starts with no DataLogs folder, so the single file asserted below must come from
            // this run.
            if (Directory.Exists("DataLogs"))
                Directory.Delete("DataLogs", true);
            try
            {
                OnSerial((form, device) =>
                {
                    AddToLiveWatch(device, 0x81, 0x23, 1);
                    DeviceParameterTests.Find<CheckBox>(form, "checkBoxLiveWatchLog").Checked = true;
                    DeviceParameterTests.Find<NumericUpDown>(form, "numericUpDownLiveWatchInterval").Value = 100;
                    Click(form, "buttonLiveWatchStart");
                    // the first row is written 3 s after the start, then one each interval
                    Series series = Assert.Single(form.LiveWatch.MyChart.Series);
                    // The wait counts chart points, not file rows; the file is read only after
                    // OnSerial returns.
                    PumpUntil(() => series.Points.Count >= 45);
                });
                // Reading after the window has closed relies on closing it having closed the log
                // file; Single asserts that exactly one csv was created.
                string[] lines = File.ReadAllLines(Assert.Single(Directory.GetFiles("DataLogs", "*.csv")));
                Assert.Equal("DateTime,Process Value 1", lines[0]);
                // More than four lines means the header plus at least four data rows.
                Assert.True(lines.Length > 4, string.Join("|", lines));
                // The first column holds the time, per the header, so each data row is checked
                // only by its last field, the polled 72.5.
                Assert.All(lines.Skip(1), line => Assert.EndsWith(",72.5", line));
            }
            finally
            {
                if (Directory.Exists("DataLogs"))
                    Directory.Delete("DataLogs", true);
            }
        }

        [Fact]
        public void PipeCommandsSetTheChartAndStartAndStopLiveWatch()
        {
            OnSerial((form, device) =>
            {
                AddToLiveWatch(device, 0x81, 0x23, 1);
                Chart chart = form.LiveWatch.MyChart;
                // Running is a private field of LiveCharting read by reflection, the test's only
                // view of whether polling runs; GetField returns null if the field is renamed, and
                // the test then throws.
                FieldInfo running = typeof(LiveCharting).GetField("Running", BindingFlags.Instance | BindingFlags.NonPublic);

                // One line carries several commands separated by ';', each with its argument after
                // a comma.
                SendToPipe("YMAX,150;STARTLIVEWATCH");
                PumpUntil(() => (bool)running.GetValue(form.LiveWatch) && chart.ChartAreas[0].AxisY.Maximum == 150);
                Assert.Equal(150, chart.ChartAreas[0].AxisY.Maximum);
                Series series = Assert.Single(chart.Series);
                PumpUntil(() => series.Points.Count > 0);

                // a value that is not a number arrives as 0; CLEAR empties the chart
                SendToPipe("ymin,-20;YMAX,abc;STOPLIVEWATCH;CLEAR");
                // STOPLIVEWATCH clears Running, and CLEAR then removes the series' points.
                PumpUntil(() => !(bool)running.GetValue(form.LiveWatch));
                PumpUntil(() => series.Points.Count == 0);
                // "abc" becomes a maximum of 0, while the lowercase "ymin" still set the minimum
                // to -20, so command names are matched without regard to case.
                Assert.Equal(0, chart.ChartAreas[0].AxisY.Maximum);
                Assert.Equal(-20, chart.ChartAreas[0].AxisY.Minimum);
                Assert.Empty(series.Points);
            });
        }
    }
}
