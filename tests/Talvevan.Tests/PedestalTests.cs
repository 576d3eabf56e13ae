/*
 * Tests the Pedestal tab of Form1 against a DeviceSim process that plays a pedestal controller.
 * Each test goes through OnPedestal. That helper starts the sim, points DEVICESIM_PORT at it,
 * opens the dashboard on serial port COM0 and selects a page. It then waits until the tab's device
 * is a "PGL" before running the test's checks. The checks edit grid cells or click buttons by
 * control name, then poll the sim's own member values through Sim(class, member, instance) until
 * the write lands. They also poll the grids until the read-back shows. The tests share the
 * "DeviceSim" xUnit collection, so they run one at a time, which the process-wide environment
 * variable depends on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Talvevan;
using Talvevan.IxvaTix;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// The Pedestal tab as Form1 joins PedestalClass, on the pedestal controller that DeviceSim
    /// holds at zone 2 of the serial bus.
    /// </summary>
    [Collection("DeviceSim")]
    public class PedestalTests
    {
        /// <summary>
        /// TCP port of the pedestal sim; Sim passes it on so member reads go to this process and
        /// not to another DeviceSim.
        /// </summary>
        const int PedestalPort = 44821;

        /// <summary>
        /// The pedestal controller's discovery and the first reads of the pages take a while on
        /// the serial stand-in.
        /// </summary>
        static void PumpUntil(Func<bool> done)
        {
            DashboardCoreTests.PumpUntil(done, 120000);
        }

        /// <summary>
        /// Opens the main window on a serial bus that holds the pedestal controller at zone 2
        /// beside the controller at zone 1 (a DeviceSim of its own at PedestalPort; the pedestal
        /// comes first, so plain frames reach it), shows the page of the Pedestal tab, and waits
        /// until the tab has started on the pedestal controller.
        /// </summary>
        static void OnPedestal(string page, Action<Form1, PedestalClass> check)
        {
            // One sim process loads both data files, so the zone 2 pedestal and the zone 1
            // controller answer from the same port.
            Process sim = DeviceSimFixture.StartSim("127.0.0.1", PedestalPort, "--data Pedestal.txt --data DeviceSim.txt");
            Environment.SetEnvironmentVariable("DEVICESIM_PORT", PedestalPort.ToString());
            try
            {
                // The first lambda edits the settings the dashboard starts with; the second runs
                // against the open form.
                DashboardCoreTests.WithDashboard(s => s.SerialPort = "COM0", form =>
                {
                    ShowPage(form, page);
                    PumpUntil(() => form.Pedestal.Device != null);
                    // Checks that the tab joined the pedestal and not the zone 1 controller before
                    // any page check runs.
                    Assert.Equal("PGL", form.Pedestal.Device.Type);
                    check(form, form.Pedestal);
                });
            }
            finally
            {
                // Cleanup runs even when an assertion fails, so the next test in the collection
                // does not reach a port whose sim is gone.
                Environment.SetEnvironmentVariable("DEVICESIM_PORT", null);
                sim.Kill();
            }
        }

        static void ShowPage(Form1 form, string page)
        {
            // Find with true searches nested controls; indexing [0] throws if the name is absent.
            // The main tab is selected before the inner page.
            TabControl main = (TabControl)form.Controls.Find("tabControl1", true)[0];
            main.SelectedTab = (TabPage)form.Controls.Find("tabPagePedestal", true)[0];
            TabControl pages = (TabControl)form.Controls.Find("tabControlPedestal", true)[0];
            pages.SelectedTab = (TabPage)form.Controls.Find("tabPagePed" + page, true)[0];
        }

        static void Click(Form1 form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        static DataGridViewRow Row(DataGridView grid, string item)
        {
            // First row whose column 0 text equals item; a null cell compares as "", and with no
            // match the result is null.
            return grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (r.Cells[0].Value ?? "").ToString() == item);
        }

        static string Cell(DataGridView grid, string item, int column)
        {
            DataGridViewRow row = Row(grid, item);
            // Null for a missing row and "" for an empty cell, so PumpUntil conditions stay false
            // instead of throwing while the grid fills.
            return row == null ? null : (row.Cells[column].Value ?? "").ToString();
        }

        static object Sim(byte classId, byte member, byte instance)
        {
            // Reads the member straight from the pedestal sim and returns it boxed; callers cast
            // to float or int as the member's type needs.
            return DeviceParameterTests.SimValue(classId, member, instance, PedestalPort);
        }

        [Fact]
        public void LivePageShowsBothZonesAndWritesNewValuesPastADeletedWatchPoint()
        {
            OnPedestal("Live", (form, ped) =>
            {
                DataGridView live = ped.MyLiveGrid;
                // Waits for both zones, because the grid fills column by column as reads arrive.
                PumpUntil(() => Cell(live, "Control PV", ColDef.InnerZone) == "249.800" && Cell(live, "Control PV", ColDef.OuterZone) == "239.600");
                Assert.Equal("Running", Cell(live, "State", ColDef.InnerZone));
                // an add-on of a fixed instance shows that instance in the first zone
                Talvevan.Services.FeatureSet.PgAdd.Add("PgAdd;C=129;M=35;I=2;F3");
                try
                {
                    PumpUntil(() => Cell(live, "Process Value", ColDef.InnerZone) == "239.600");
                    Assert.Equal("239.600", Cell(live, "Process Value", ColDef.InnerZone));
                }
                finally
                {
                    Talvevan.Services.FeatureSet.PgAdd.Remove("PgAdd;C=129;M=35;I=2;F3");
                }
                Assert.Equal("Pedestal TC", Cell(live, "Control via", ColDef.OuterZone));
                Assert.Equal("10.00", Cell(live, "Rate SP", ColDef.InnerZone));
                // the All Zones page lists each pedestal controller's first zone
                PumpUntil(() => Cell(ped.AllZonesGui.Grid, "PV1", 1) == "249.8");
                Assert.Equal("250.0", Cell(ped.AllZonesGui.Grid, "SP1", 1));

                // a deleted watch point leaves a row without zone entries above the set point
                live.Rows[0].Cells[ColDef.Name].Tag = null;
                Row(live, "Local SP").Cells[ColDef.NewOuterZone].Value = "242.5";
                Click(form, "buttonPedWriteLive");
                // 0x81 is class 129; member 29 instance 2 is the outer zone's set point, while
                // instance 1 stays at 250.
                PumpUntil(() => (float)Sim(0x81, 29, 2) == 242.5f);
                Assert.Equal(242.5f, (float)Sim(0x81, 29, 2));
                Assert.Equal(250f, (float)Sim(0x81, 29, 1));
                PumpUntil(() => Cell(live, "Local SP", ColDef.OuterZone) == "242.5");
                Assert.Equal("242.5", Cell(live, "Local SP", ColDef.OuterZone));

                // the control sensor goes to every zone's model instance
                Click(form, "buttonPedControlRefTc");
                // Both instances must reach 1329 before the assertion, since the button writes
                // each zone's model instance.
                PumpUntil(() => (int)Sim(0x81, 34, 1) == 1329 && (int)Sim(0x81, 34, 2) == 1329);
                Assert.Equal(1329, (int)Sim(0x81, 34, 2));

                Click(form, "buttonPedClearFaults");
                // Clear Faults writes 1 to member 44 of instance 1.
                PumpUntil(() => (int)Sim(0x81, 44, 1) == 1);
                Assert.Equal(1, (int)Sim(0x81, 44, 1));
            });
        }

        [Fact]
        public void RtoTTablesReadByMemberAndAChangedCurveIsWrittenBack()
        {
            OnPedestal("RtoT", (form, ped) =>
            {
                // Zone[0] is the first zone's channel; Table and R_Ro_Table fill member by member.
                RtoTChannelClass zone1 = ped.RtoT.Zone[0];
                // Index 15 is the last row of Table and index 7 the last of R_Ro_Table, so this
                // waits until both tables are fully read.
                PumpUntil(() => zone1.Table[15].Filament == 475f && zone1.R_Ro_Table[7].Filament == 550f);
                Assert.Equal(27.55f, zone1.R_Ro_Table[6].R);
                Assert.Equal(175f, zone1.Table[3].Filament);
                Assert.Equal(1.5f, zone1.Table[3].Offset);
                Assert.Equal(174f, zone1.Table[3].Tc);
                Assert.Equal(10f, zone1.R_Ro_Table[0].Ro);
                Assert.Equal(100f, zone1.R_Ro_Table[1].Filament);
                // Compared to 3 decimal places, because 12.925 is not exact as a float.
                Assert.Equal(12.925f, zone1.R_Ro_Table[1].R, 3);
                Assert.Equal(0f, zone1.R_Ro_Table[0].PPM);
                PumpUntil(() => ped.RtoT.Zone[1].Table[15].Offset == 3.75f);
                Assert.Equal(1.25f, ped.RtoT.Zone[1].Table[5].Offset);

                // a new curve marks its rows pending; a read meanwhile keeps them
                var curve = zone1.Table.Select((row, i) => new RotTCurveClass { Filament = row.Filament, Offset = 2f + i }).ToList();
                zone1.BuildNewCurve(25f, 3900f, 25f, curve);
                // Read is clicked before Write so the pending rows have to survive a read;
                // otherwise the write would send re-read values.
                Click(form, "buttonPedReadRtoT1");
                Click(form, "buttonPedWriteRtoT1");
                // Row i's offset is member 33 + 8·i of class 0x82: row 15 is member 153 (17) and
                // row 5 is member 73 (7), while zone 2's instance 2 keeps 1.25.
                PumpUntil(() => (float)Sim(0x82, 33 + 8 * 15, 1) == 17f);
                Assert.Equal(2f, (float)Sim(0x82, 33, 1));
                Assert.Equal(7f, (float)Sim(0x82, 33 + 8 * 5, 1));
                Assert.Equal(1.25f, (float)Sim(0x82, 33 + 8 * 5, 2));
                Assert.False(zone1.Table[5].WritePending);

                // an R/Ro cell is written from its grid text
                zone1.RtoRoGrid.Rows[2].Cells[2].Value = "16.5";
                zone1.R_Ro_Table[2].R_WritePending = true;
                Click(form, "buttonPedWriteRtoT1");
                // Row 2's R in class 0x82 instance 1 lands at member 23.
                PumpUntil(() => (float)Sim(0x82, 23, 1) == 16.5f);
                Assert.Equal(16.5f, (float)Sim(0x82, 23, 1));
                Click(form, "buttonPedReadRtoT1");
                // A read after the writes must bring back both the curve offset and the R value.
                PumpUntil(() => zone1.Table[5].Offset == 7f && zone1.R_Ro_Table[2].R == 16.5f);
                Assert.Equal(7f, zone1.Table[5].Offset);

                // the wafer TC null takes the wafer TC sensor's reading as the row's TC
                PumpUntil(() => ped.Device.FindParamViaCMI(129, 67, 1).Valid);
                // Column 4 of row 3 selects the row; context menu item 1 runs the null, and the Tc
                // of 174 becomes the sensor's 248.5.
                zone1.Grid.CurrentCell = zone1.Grid.Rows[3].Cells[4];
                zone1.Grid.ContextMenuStrip.Items[1].PerformClick();
                // Asserted without pumping because the context menu action updates the table
                // directly.
                Assert.Equal(248.5f, zone1.Table[3].Tc);
            });
        }

        [Fact]
        public void PowerDeliveryAndMetrologyShowTheirMembersAndWriteAnEditedCell()
        {
            OnPedestal("PowerDelivery", (form, ped) =>
            {
                DataGridView power = ped.PowerDelivery.Grid;
                PumpUntil(() => Cell(power, "Max Load Voltage", Col.Inner) == "208.0" && Cell(power, "Heater Voltage", Col.Outer) == "118.5");
                // Col.Inner and Col.Outer index the two zones' columns of the power grid.
                Assert.Equal("208.0", Cell(power, "Max Load Voltage", Col.Inner));
                // Model Request keeps its own row, below Output Level's
                Assert.Equal("45.00", Cell(power, "Model Request", Col.Inner));
                // A changed value with red text stands in for an ended edit; Write sends only the
                // red cells.
                DataGridViewCell limit = Row(power, "Max Load Voltage").Cells[Col.Outer];
                limit.Value = "200";
                limit.Style.ForeColor = System.Drawing.Color.Red;
                Click(form, "buttonPedWritePower");
                // Member 71 instance 2 takes 200, while instance 1 keeps 208, so only the edited
                // zone is written.
                PumpUntil(() => (float)Sim(0x81, 71, 2) == 200f);
                Assert.Equal(200f, (float)Sim(0x81, 71, 2));
                Assert.Equal(208f, (float)Sim(0x81, 71, 1));

                // group statistics come from the members above the 17 sensors of class 134
                ShowPage(form, "Metrology");
                DataGridView metrics = ped.Metrology.MetricsGrid;
                // Metrics columns 1 and 2 are the two groups; each value is checked at two
                // decimals.
                PumpUntil(() => Cell(metrics, "Average", 1) == "249.45" && Cell(metrics, "Max", 2) == "249.90");
                Assert.Equal("0.39", Cell(metrics, "StdDev", 1));
                Assert.Equal("4", Cell(metrics, "Max Sensor", 1));
                DataGridView group1 = ped.Metrology.Grid[0];
                // The row count is checked first so Rows[3] and Rows[4] exist before they are
                // indexed.
                PumpUntil(() => (group1.Rows.Count > 4 ? (group1.Rows[3].Cells[MetrologyCol.Value].Value ?? "").ToString() : "") == "249.90");
                Assert.Equal("TC Sensor", group1.Rows[0].Cells[MetrologyCol.Source].Value);
                // a sensor whose source is not present shows "None"
                Assert.Equal("None", group1.Rows[4].Cells[MetrologyCol.Source].Value);

                // Clear Errors writes Clear (129) to each group's error clear member
                Assert.Equal(61, (int)Sim(0x86, 151, 1));
                Click(form, "buttonPedClearMetrologyErrors");
                PumpUntil(() => (int)Sim(0x86, 151, 2) == 129);
                Assert.Equal(129, (int)Sim(0x86, 151, 1));
            });
        }

        [Fact]
        public void LoggingWritesRowsToACsvInPedDataLogs()
        {
            OnPedestal("Logging", (form, ped) =>
            {
                // Resolved against the working directory and deleted first, so only files from
                // this run are counted.
                string folder = Path.GetFullPath("PedDataLogs");
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                // the file starts once the sources of the two metrology groups are read
                PumpUntil(() => ped.Metrology.Groups.Take(2).All(g => ped.Device.FindParamViaCMI(134, g.Sensor.Last().SourceMemberId, g.Instance).Value.EnumValue == (ushort)ZoneError.NotPresent));
                Click(form, "buttonPedStartLogging");
                // FileShare.ReadWrite lets the test read a CSV the logger still holds open; lines
                // split on '\n' with empty entries dropped.
                Func<string[]> lines = () => Directory.Exists(folder) ? Directory.GetFiles(folder, "*.csv").SelectMany(f =>
                {
                    using (var reader = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        return reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }).ToArray() : new string[0];
                // At least three lines means the heading plus two or more data rows.
                PumpUntil(() => lines().Length >= 3);
                Click(form, "buttonPedStopLogging");
                string[] all = lines();
                Assert.True(all.Length >= 3);
                // 249.8 is zone 1's PV, so the last row carries live data.
                Assert.Contains("249.8", all.Last());
                // every row cell sits under a heading
                Assert.Equal(all[0].Split(',').Length, all.Last().Split(',').Length);
            });
        }

        [Fact]
        public void WithoutAPedestalAtTheSelectedZoneNothingStarts()
        {
            // No pedestal sim is started here, so the bus discovers one device and the pedestal
            // tab has nothing to join.
            DashboardCoreTests.WithDashboard(s => s.SerialPort = "COM0", form =>
            {
                DashboardCoreTests.PumpUntil(() => form.Devices.Count == 1 && form.Devices[0].DiscoveryState == "Complete");
                Assert.Null(form.Pedestal.Device);
                // Start returns false when no pedestal device was found.
                Assert.False(form.Pedestal.Start());
            });
        }

        [Fact]
        public void AtsShowsItsReadingsAndCalibrationWritesANewGain()
        {
            OnPedestal("Ats", (form, ped) =>
            {
                DataGridView ats = ped.Ats.Grid;
                // Column 1 is zone 1 and column 2 zone 2 of the ATS grid.
                PumpUntil(() => Cell(ats, "Line Voltage", 1) == "208.0" && Cell(ats, "TC Sensor Temp.", 2) == "239.7");
                Assert.Equal("41.5", Cell(ats, "HeatSink Temp", 1));
                Assert.Equal("735.0", Cell(ats, "Wattage", 2));
                // a click that leaves no cell selected does nothing
                ats.ClearSelection();
                // OnClick is protected, so it is invoked by reflection to raise Click with no cell
                // selected; the test only needs it not to throw.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(ats, new object[] { EventArgs.Empty });

                // the gains of class 211 are read per zone and written from the zone's New column
                ShowPage(form, "Calibration");
                DataGridView cal = ped.MyCalGrid;
                // Class 211 gains appear per zone: column 1 for zone 1 and column 2 for zone 2.
                PumpUntil(() => Cell(cal, "Load Voltage Gain", 1) == "0.0125" && Cell(cal, "Current Gain", 2) == "0.002");
                Assert.Equal("118.500", Cell(cal, "Heater Voltage", 2));
                // Column 5 is zone 2's New column, so the value goes to 0xD3 member 84 instance 2.
                Row(cal, "Load Voltage Gain").Cells[5].Value = "0.014";
                Click(form, "buttonPedWriteCal");
                PumpUntil(() => (float)Sim(0xD3, 84, 2) == 0.014f);
                Assert.Equal(0.0125f, (float)Sim(0xD3, 84, 1));
                // After the write, the New cell is cleared and column 2 shows the read-back.
                Assert.Equal("", Cell(cal, "Load Voltage Gain", 5));
                PumpUntil(() => Cell(cal, "Load Voltage Gain", 2) == "0.014");
                Assert.Equal("0.014", Cell(cal, "Load Voltage Gain", 2));
            });
        }

        [Fact]
        public void ScalingAndSourcesWriteAnEditedRow()
        {
            OnPedestal("Scaling", (form, ped) =>
            {
                DataGridView scaling = ped.SpScaling.Grid;
                // Waits for all 8 rows and for the last row's second value before any row is
                // edited.
                PumpUntil(() => scaling.Rows.Count == 8 && (scaling.Rows[7].Cells[2].Value ?? "").ToString() == "1.000");
                // an edited row (CellBeginEdit tags it) writes members 2n+1 and 2n+2 of table 1
                scaling.Rows[2].Cells[0].Tag = "Edited";
                scaling.Rows[2].Cells[1].Value = "2.5";
                Click(form, "buttonPedWriteScaling");
                PumpUntil(() => (float)Sim(0x83, 5, 1) == 2.5f);
                Assert.Equal(1f, (float)Sim(0x83, 6, 1));
                Assert.Equal(1f, (float)Sim(0x83, 5, 2));
                PumpUntil(() => scaling.Rows[2].Cells[1].Value.ToString() == "2.5");
                // the untouched cell of an edited row keeps what its rounded display hides
                scaling.Rows[3].Cells[0].Tag = "Edited";
                // 2.34 is shown as "2.3", which checks the display rounding.
                scaling.Rows[3].Cells[1].Value = "2.34";
                Click(form, "buttonPedWriteScaling");
                PumpUntil(() => (float)Sim(0x83, 7, 1) == 2.34f && scaling.Rows[3].Cells[1].Value.ToString() == "2.3");
                // Only column 2 of row 3 is changed; member 7 must keep 2.34 and not the shown
                // "2.3".
                scaling.Rows[3].Cells[0].Tag = "Edited";
                scaling.Rows[3].Cells[2].Value = "0.5";
                Click(form, "buttonPedWriteScaling");
                PumpUntil(() => (float)Sim(0x83, 8, 1) == 0.5f);
                Assert.Equal(2.34f, (float)Sim(0x83, 7, 1));

                // a new control sensor of heater 2 goes to its model instance as a token
                ShowPage(form, "Sources");
                DataGridView sources = ped.Sources.Grid;
                // Row 10 is heater 2's control sensor; the count guard keeps the lookup from
                // throwing before the rows exist.
                Func<string> selected = () => sources.Rows.Count > 10 ? (sources.Rows[10].Cells[SourceCol.Selected].Value ?? "").ToString() : "";
                PumpUntil(() => selected() == "Pedestal TC");
                Assert.Equal("Control Sensor", sources.Rows[10].Cells[SourceCol.Item].Value);
                Assert.Equal("239.6", sources.Rows[10].Cells[SourceCol.Value].Value);
                sources.Rows[10].Cells[SourceCol.NewSelection].Value = "Filament";
                Click(form, "buttonPedWriteSources");
                // Filament goes to member 34 of instance 2 as token 1183, while instance 1 keeps
                // 95.
                PumpUntil(() => (int)Sim(0x81, 34, 2) == 1183);
                Assert.Equal(95, (int)Sim(0x81, 34, 1));
                PumpUntil(() => selected() == "Filament");
                Assert.Equal("Filament", selected());
            });
        }

        [Fact]
        public void ProtectionWritesAnEditedLimit()
        {
            OnPedestal("Protection", (form, ped) =>
            {
                DataGridView grid = ped.Protection.Grid;
                // Column 5 holds the measured difference and column 1 the status.
                PumpUntil(() => Cell(grid, "Inner to Outer PV", 5) == "10.20");
                Assert.Equal("OK", Cell(grid, "Inner to Outer PV", 1));
                // rows are addressed by position, so a header click may not reorder them
                Assert.All(grid.Columns.Cast<DataGridViewColumn>(), c => Assert.Equal(DataGridViewColumnSortMode.NotSortable, c.SortMode));
                // an ended edit marks the cell red; Write sends the red cells to their members
                DataGridViewCell max = Row(grid, "Inner to Outer PV").Cells[8];
                max.Value = "15";
                max.Style.ForeColor = System.Drawing.Color.Red;
                Click(form, "buttonPedWriteProtection");
                PumpUntil(() => (float)Sim(0x84, 24, 1) == 15f);
                Assert.Equal(0f, (float)Sim(0x84, 24, 2));
                // The write turns the cell's text back to black.
                Assert.Equal(System.Drawing.Color.Black, max.Style.ForeColor);
                PumpUntil(() => Cell(grid, "Inner to Outer PV", 8) == "15.0");
                // the Zone to Zone chart's InnerMax line follows the written limit
                var innerMax = ped.Protection.ZoneToZoneChart.Series["InnerMax"].Points;
                // The chart updates on a later refresh, so this waits for the last InnerMax point
                // to show 15.
                PumpUntil(() => innerMax.Count > 0 && innerMax.Last().YValues[0] == 15);
            });
        }

        [Fact]
        public void ModelPidShowsEachZonesPrintsAndSavesAChangedPropband()
        {
            OnPedestal("Prints", (form, ped) =>
            {
                // ModelPid[0] and [1] are the two zones' print grids.
                DataGridView prints1 = ped.ModelPid[0].Prints.Grid, prints2 = ped.ModelPid[1].Prints.Grid;
                PumpUntil(() => Cell(prints1, "Propband", 1) == "15.0" && Cell(prints2, "Propband", 1) == "12.5");
                Assert.Equal("PID", Cell(prints1, "Type", 1));
                Assert.Equal("Off", Cell(prints1, "Type", 3));
                Assert.Equal("1.00", Cell(prints1, "Integral", 1));
                Assert.Equal("None", Cell(prints1, "Exit Condition 1", 1));

                // Save sends the grid's column 1 propband to 0xC8 member 22 of instance 1.
                Row(prints1, "Propband").Cells[1].Value = "20";
                Click(form, "buttonPedSavePrints1");
                PumpUntil(() => (float)Sim(0xC8, 22, 1) == 20f);
                Assert.Equal(3, (int)Sim(0xC8, 17, 1));
                // Instance 9 keeps 12.5, the value the second zone's grid shows, so the other
                // zone's print is left alone.
                Assert.Equal(12.5f, (float)Sim(0xC8, 22, 9));
                PumpUntil(() => Cell(prints1, "Propband", 1) == "20.0");
                Assert.Equal("20.0", Cell(prints1, "Propband", 1));
            });
        }
    }
}
