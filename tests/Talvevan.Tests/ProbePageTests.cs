/*
 * Drives the probe calibration, probe production and loop tuning tabs against the one probe device
 * DeviceSim holds on the serial bus. OnProbeDevice opens the dashboard, waits for the device's
 * tree node and selects it, and Click brings the button's tab forward before clicking. The tests
 * wait on texts, grids and chart points, and check written values through SimValue on class 211.
 * The loop tuning test opens Form1 without serial discovery and checks only the page's layout.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Talvevan;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// The probe calibration, probe production and loop tuning tabs as Form1 joins them, on the
    /// optical probes (classes 210 and 211) that DeviceSim holds, and the rules they rest on.
    /// </summary>
    [Collection("DeviceSim")]
    public class ProbePageTests
    {
        static void PumpUntil(Func<bool> done)
        {
            DashboardCoreTests.PumpUntil(done);
        }

        static T Find<T>(Form1 form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Shows the button's tab, as a click needs, and clicks it.
        /// </summary>
        static void Click(Form1 form, string button)
        {
            Button control = Find<Button>(form, button);
            ((TabControl)control.Parent.Parent).SelectedTab = (TabPage)control.Parent;
            // Lets the page switch finish before the click. The casts assume the button sits
            // directly on a TabPage inside a TabControl, and throw otherwise.
            Application.DoEvents();
            control.PerformClick();
        }

        /// <summary>
        /// Opens the main window on the serial bus with the probe device selected in the device tree.
        /// </summary>
        static void OnProbeDevice(Action<Form1> check)
        {
            DashboardCoreTests.WithDashboard(s => s.SerialPort = "COM0", form =>
            {
                DeviceClass device = Assert.Single(form.Devices);
                PumpUntil(() => device.TreeNode != null);
                // The probe pages act on the device selected in the tree.
                form.TreeViewer.MyTreeView.SelectedNode = device.TreeNode;
                check(form);
            });
        }

        [Fact]
        public void CalibrationChartsTheChosenProbeAndShowsAllFourTables()
        {
            OnProbeDevice(form =>
            {
                Click(form, "buttonProbeCalStart");
                TextBox decay = Find<TextBox>(form, "textBoxDecayTime");
                DataGridView[] tables = Enumerable.Range(1, 4).Select(i => Find<DataGridView>(form, "dataGridViewCalTable" + i)).ToArray();
                DataGridView offsets = Find<DataGridView>(form, "dataGridViewProbeOffsets");
                // Waits for the decay time, all four five-row tables and probe 4's offset
                // together.
                PumpUntil(() => decay.Text == "10.5" && tables.All(t => t.Rows.Count == 5) && (string)offsets.Rows[3].Cells[1].Value == "0.4");
                Assert.Equal("10.5", decay.Text);
                Assert.All(tables, t => Assert.Equal(5, t.Rows.Count));
                // the reply holds the five temperatures, then their five decay times
                Assert.Equal("125.00", tables[0].Rows[4].Cells[1].Value);
                // Row 4 shows temperature 125.00 and decay time 10.00, from positions 5 and 10 of
                // the reply.
                Assert.Equal("10.00", tables[0].Rows[4].Cells[2].Value);
                Assert.Equal("0.4", offsets.Rows[3].Cells[1].Value);
                Assert.NotEmpty(Find<Chart>(form, "chartDecayTime").Series[0].Points);
                Assert.NotEmpty(Find<Chart>(form, "chartProbeReading").Series[0].Points);

                // each probe's decay time lands in its own slot
                Find<ComboBox>(form, "comboBoxOpticChannel").SelectedIndex = 3;
                Click(form, "buttonRestartAverage");
                TextBox average = Find<TextBox>(form, "textBoxDecayAverage");
                // After switching to index 3, both the average and the decay text show 13.5, while
                // slot 0 of LatestDecayTime still holds 10.5.
                PumpUntil(() => average.Text == "13.5");
                Assert.Equal("13.5", average.Text);
                Assert.Equal("13.5", decay.Text);
                Assert.Equal(10.5f, form.ProbeCal.LatestDecayTime[0]);
            });
        }

        [Fact]
        public void AnEditedTableIsWrittenToTheProbeDeviceAndSaved()
        {
            OnProbeDevice(form =>
            {
                Click(form, "buttonProbeCalStart");
                DataGridView table = Find<DataGridView>(form, "dataGridViewCalTable3");
                PumpUntil(() => Find<DataGridView>(form, "dataGridViewCalTable4").Rows.Count == 5);
                table.Rows[1].Cells[1].Value = "55.5";
                table.Rows[1].Cells[2].Value = "12.25";
                Click(form, "buttonWriteCalTables");

                // the third grid is probe 3; row 1 of five writes members 2 and 2 + 5
                PumpUntil(() => (float)DeviceParameterTests.SimValue(211, 7, 3) == 12.25f);
                Assert.Equal(55.5f, DeviceParameterTests.SimValue(211, 2, 3));
                Assert.Equal(12.25f, DeviceParameterTests.SimValue(211, 7, 3));
                Assert.Equal(13f, DeviceParameterTests.SimValue(211, 7, 2));

                Click(form, "buttonSaveCalTables");
                TextBox log = Find<TextBox>(form, "textBoxDeviceLog");
                // The save is confirmed only by its message in the device log.
                PumpUntil(() => log.Text.Contains("Non-Volatile Save was successfully executed!"));
                Assert.Contains("Non-Volatile Save was successfully executed!", log.Text);
            });
        }

        [Fact]
        public void ProductionLogsTheCapturedTemperatureAndCurrentOfItsProbe()
        {
            OnProbeDevice(form =>
            {
                Find<ComboBox>(form, "comboBoxProductionChannel").SelectedIndex = 1;
                Click(form, "buttonProductionStart");
                Chart chart = Find<Chart>(form, "chartProduction");
                PumpUntil(() => chart.Series[0].Points.Any(p => p.YValues[0] == 75.4f));
                Click(form, "buttonCaptureTemp");
                Click(form, "buttonCaptureCurrent");
                Find<TextBox>(form, "textBoxRevision").Text = "B";
                Find<TextBox>(form, "textBoxDateCode").Text = "2450";
                Find<TextBox>(form, "textBoxProbeSerial").Text = "OP-000123";
                Click(form, "buttonCaptureAndLog");

                // Exactly one row is logged; column 2 is not checked, and the temperature shows
                // two decimals and the current three.
                DataGridViewRow row = Assert.Single(Find<DataGridView>(form, "dataGridViewProductionLog").Rows.Cast<DataGridViewRow>());
                Assert.Equal(new object[] { "B", "2450", "OP-000123", "75.40", "18.250" },
                    new[] { row.Cells[0].Value, row.Cells[1].Value, row.Cells[3].Value, row.Cells[4].Value, row.Cells[5].Value });
            });
        }

        [Fact]
        public void LoopTuningShowsItsGridsAndChart()
        {
            using (Form1 form = new Form1())
            {
                // no discovery: the serial port stays free for the other tests
                form.SetupPage.PortSettings.UseSerial = false;
                form.Show();
                Application.DoEvents();
                TabControl tabs = Assert.Single(form.Controls.OfType<TabControl>());
                Assert.Contains("Loop Tuning", tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(new object[] { "Propband", "Integral", "Derivative", "Tune Status" },
                    Find<DataGridView>(form, "dataGridViewPid").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                Assert.Equal(6, Find<DataGridView>(form, "dataGridViewInputValues").Rows.Count);
                Chart chart = Find<Chart>(form, "chartInput");
                // Both chart series hold 3 points even with no device connected.
                Assert.Equal(3, chart.Series[0].Points.Count);
                Assert.Equal(3, chart.Series[1].Points.Count);
                form.Close();
            }
        }
    }
}
