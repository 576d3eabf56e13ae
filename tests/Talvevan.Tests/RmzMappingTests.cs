/*
 * Drives the RMZ mapping screens of the dashboard form against the DeviceSim bus and checks what
 * lands in the simulated RMZ4 slave's CoE objects. WithRmz starts the dashboard with EtherCAT,
 * waits for discovery and selects the RMZ mapping tab. OpenFromSummary then double-clicks a cell
 * of the loop summary grid, which switches to a mapping page and opens that page's edit form for
 * the slot. The tests set fields on that form, press its buttons and poll the slave's objects or
 * the grids until the writes show up. Every form the page opened is closed afterwards, so each
 * test starts with none.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonTools;
using EcatMaster;
using Talvevan;
using Talvevan.Mapping;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// The RMZ mapping pages as Form1 joins them: the loop summary opens a page, the page opens the
    /// slot's edit form, and its saves reach the simulated RMZ4 slave; and the rules they rest on.
    /// </summary>
    [Collection("DeviceSim")]
    public class RmzMappingTests
    {
        /// <summary>
        /// Reflection reaches non-public members through these flags: TreeListView's HeaderHeight
        /// and RowHeight properties, and Control's protected OnMouseDown and OnDoubleClick
        /// handlers.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>CoE index of a slot's object of the RMZ4's class at the base index</summary>
        static ushort Slot(ushort baseIndex, int slot)
        {
            // Slots are 0x10 indexes apart and slot 1 sits at the base index itself, so slot 3 at
            // base 0x8000 gives 0x8000 + 2 * 0x10 = 0x8020.
            return (ushort)(baseIndex + (slot - 1) * 0x10);
        }

        /// <summary>
        /// Reads one member of a slave object through DeviceParameterTests.SlaveEntry and turns the
        /// first four returned bytes into an int with BitConverter.
        /// </summary>
        static int Entry(DeviceClass rmz, ushort index, byte member)
        {
            return BitConverter.ToInt32(DeviceParameterTests.SlaveEntry(rmz, index, member), 0);
        }

        /// <summary>
        /// The cycle time is member 26 of the slot's object in the 0x8000 range, read as a 32-bit
        /// float.
        /// </summary>
        static float CycleTime(DeviceClass rmz, int slot)
        {
            return BitConverter.ToSingle(DeviceParameterTests.SlaveEntry(rmz, Slot(0x8000, slot), 26), 0);
        }

        static T Find<T>(Form1 form, string name) where T : Control
        {
            // The search goes through nested controls. It takes the first match, so a missing name
            // throws an index error rather than returning null.
            return (T)form.Controls.Find(name, true)[0];
        }

        static void WithRmz(Action<Form1, DeviceClass> check)
        {
            // Sets up the dashboard for EtherCAT and gives it the first network device the master
            // reports, using that device's description as the EtherCAT port.
            DashboardCoreTests.WithDashboard(s =>
            {
                s.SerialPort = "COM0";
                s.UseEtherCAT = true;
                s.EtherCATPort = new WatloweCatMasterClass().eCatGetNetworkDevices().First().Description;
            }, form =>
            {
                // The dashboard finds three devices on the simulated bus. The test waits until
                // every one of them has finished discovery before it looks for the RMZ4.
                DashboardCoreTests.PumpUntil(() => form.Devices.Count == 3 && form.Devices.All(d => d.DiscoveryState == "Complete"));
                // Single throws unless exactly one discovered device has a model number starting
                // with RMZ4.
                DeviceClass rmz = form.Devices.Single(d => d.DeviceInfo.ModelNumber.StartsWith("RMZ4"));
                Find<TabControl>(form, "tabControl1").SelectedTab = Find<TabPage>(form, "tabPageRmzMapping");
                try
                {
                    check(form, rmz);
                }
                finally
                {
                    // Closing a form removes it from Application.OpenForms, so the list is copied
                    // first. Without this cleanup, a leftover form would make the next test's
                    // Single call on OpenForms fail.
                    foreach (Form edit in Application.OpenForms.OfType<RmzMappingForm>().ToList())
                        edit.Close();
                }
            });
        }

        /// <summary>
        /// Double-clicks the loop summary's cell of the slot in the column; returns the edit form
        /// that the page the summary selects opens for the slot.
        /// </summary>
        static T OpenFromSummary<T>(Form1 form, int column, int slot, string page) where T : RmzMappingForm
        {
            TabControl pages = Find<TabControl>(form, "tabControlRmzMapping");
            pages.SelectedTab = Find<TabPage>(form, "tabPageLoopSummary");
            TreeListView grid = form.RmzLoopSummary.TreeGrid;
            // The summary grid holds 48 slot rows once it is filled. Hit-testing before then could
            // land on an empty grid.
            DashboardCoreTests.PumpUntil(() => grid.Nodes.Count == 48);
            int header = (int)typeof(TreeListView).GetProperty("HeaderHeight", Hidden).GetValue(grid);
            int row = (int)typeof(TreeListView).GetProperty("RowHeight", Hidden).GetValue(grid);
            // Aims two pixels below the top of the slot's row. For slot 3 that is the header
            // height, plus two row heights, plus 2.
            int y = header + (slot - 1) * row + 2;
            int x = 0;
            // Moves right in steps of 5 pixels until the grid's hit test reports the wanted
            // column.
            while (grid.CalcColumnHit(new System.Drawing.Point(x, y)).Column.Index != column)
                x += 5;
            // The mouse-down comes before the double-click so the clicked cell is the grid's
            // current one when the double-click handler reads it.
            typeof(Control).GetMethod("OnMouseDown", Hidden).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            typeof(Control).GetMethod("OnDoubleClick", Hidden).Invoke(grid, new object[] { EventArgs.Empty });
            // The double-click switches the inner tab control to the page that belongs to the
            // clicked column.
            Assert.Equal(page, pages.SelectedTab.Name);
            DashboardCoreTests.PumpUntil(() => Application.OpenForms.OfType<T>().Any());
            T edit = Application.OpenForms.OfType<T>().Single();
            // The edit form opens on the clicked slot, whose name is in the first column of its
            // selected node.
            Assert.Equal("Slot " + slot, edit.SelectedNode[0]);
            return edit;
        }

        /// <summary>
        /// Maps the edit form's slot to the point and saves the mapping; waits until the slave
        /// holds the bus, zone and instance at its three members from the bus member on.
        /// </summary>
        static void SaveMapping(RmzMappingForm edit, DeviceClass rmz, int slot, byte busMember, int zone, int instance)
        {
            edit.comboBoxBus.Text = "1 Backplane";
            edit.textBoxZone.Text = zone.ToString();
            edit.textBoxInstance.Text = instance.ToString();
            edit.buttonSaveMapping.PerformClick();
            ushort index = Slot(0x4000, slot);
            // Instance is the last of the three members, so the wait ends once the whole mapping
            // has arrived. Bus, zone and instance are in the 0x4000 range, at three consecutive
            // members that start at busMember.
            DashboardCoreTests.PumpUntil(() => Entry(rmz, index, (byte)(busMember + 2)) == instance);
            Assert.Equal(new[] { 1, zone, instance }, new[] { Entry(rmz, index, busMember), Entry(rmz, index, (byte)(busMember + 1)), Entry(rmz, index, (byte)(busMember + 2)) });
        }

        [Fact]
        public void TheLoopPageMapsASlotsControlInputAndTheSummaryShowsIt()
        {
            WithRmz((form, rmz) =>
            {
                // slot 3 is not mapped (bus 0), so the summary leaves its control input blank
                RmzSensorMappingForm edit = OpenFromSummary<RmzSensorMappingForm>(form, 1, 3, "tabPageLoop");
                // Nodes are zero-based, so index 2 is slot 3's row in the loop summary.
                Node summary = form.RmzLoopSummary.TreeGrid.Nodes[2];
                Assert.True(string.IsNullOrEmpty(summary[1] as string));
                edit.comboBoxSensor.Text = "2 1000\u03a9 RTD";
                // The sensor choice is saved as its leading number, 2, into member 17 of the
                // slot's 0x8000 object.
                edit.buttonSaveSettings.PerformClick();
                DashboardCoreTests.PumpUntil(() => Entry(rmz, Slot(0x8000, 3), 17) == 2);
                Assert.Equal(2, Entry(rmz, Slot(0x8000, 3), 17));
                // a zone above 127 goes out and comes back as the unsigned byte it is
                SaveMapping(edit, rmz, 3, 0x12, 200, 1);
                // the saved mapping moves the form on to the next slot, which it now shows
                Assert.Equal("Slot 4", edit.labelSlot.Text);
                // Index 2 is slot 3's row in the loop mapping grid. Columns 2 to 4 show its bus,
                // zone and instance as text.
                Node row = form.RmzLoopMapping.TreeGrid.Nodes[2];
                DashboardCoreTests.PumpUntil(() => "200".Equals(row[3]));
                Assert.Equal(new object[] { "1 Backplane", "200", "1" }, new[] { row[2], row[3], row[4] });
                // Save Everything puts the settings on the slot shown, before the mapping moves on
                edit.buttonSaveEverything.PerformClick();
                // The wait ends when either slot 4 or slot 5 gets the setting. The assert below
                // then shows which one it was: slot 4 should hold 2 and slot 5 should still hold
                // 0.
                DashboardCoreTests.PumpUntil(() => Entry(rmz, Slot(0x8000, 4), 17) == 2 || Entry(rmz, Slot(0x8000, 5), 17) == 2);
                Assert.Equal(new[] { 2, 0 }, new[] { Entry(rmz, Slot(0x8000, 4), 17), Entry(rmz, Slot(0x8000, 5), 17) });

                Find<TabControl>(form, "tabControlRmzMapping").SelectedTab = Find<TabPage>(form, "tabPageLoopSummary");
                // Returning to the summary page brings slot 3's row up to date. It then shows the
                // control input's value and its error text.
                DashboardCoreTests.PumpUntil(() => "75.50".Equals(summary[1]));
                Assert.Equal(new object[] { "75.50", "0 None" }, new[] { summary[1], summary[2] });
                // the control input's error comes from the slot's status
                rmz.EtherCATDevice.MyEtherCatMaster.eCatSetSDO(new WatloweCatMasterClass.tSdoParams
                {
                    SlaveAddress = rmz.EtherCATDevice.FixedAddress, ObjIndex = Slot(0x6000, 3), ObjSubIndex = 3,
                    SdoData = BitConverter.GetBytes(1), SdoDataLength = 4, SdoTimeoutMs = 80
                });
                // The error column follows member 3 of the slot's object in the 0x6000 range.
                // Writing 1 there changes the text from "0 None" to "1 Open".
                DashboardCoreTests.PumpUntil(() => "1 Open".Equals(summary[2]));
                Assert.Equal("1 Open", summary[2]);
            });
        }

        [Fact]
        public void TheLoopPageBrowsesTheAnalogInputsASlotCanMapTo()
        {
            WithRmz((form, rmz) =>
            {
                // slot 2 takes its input from analog input 2 of the controller at zone 1
                RmzSensorMappingForm edit = OpenFromSummary<RmzSensorMappingForm>(form, 1, 2, "tabPageLoop");
                // The browser shows a single controller node, and its Tag is the device that is
                // connected over Watbus.
                Node controller = edit.BrowserGrid.Nodes.Cast<Node>().Single();
                Assert.Equal(form.Devices.Single(d => d.ConnectionType == "Watbus"), controller.Tag);
                // The analog inputs are the children of the controller's first child node, so
                // index 1 is analog input 2.
                Node[] inputs = controller.Nodes[0].Nodes.Cast<Node>().ToArray();
                DashboardCoreTests.PumpUntil(() => "Mapped Slot2 ".Equals(inputs[1][6]));
                Assert.Equal(new object[] { "Mapped Slot1 ", "Mapped Slot2 " }, new[] { inputs[0][6], inputs[1][6] });
                // The form puts the focus on the input the opened slot is mapped to.
                Assert.Equal(inputs[1], edit.BrowserGrid.FocusedNode);
            });
        }

        [Fact]
        public void TheLimitPageMapsASlotsLimitInput()
        {
            WithRmz((form, rmz) =>
            {
                // Column 3 of the loop summary leads to the limit page. Its mapping starts at
                // member 0x1B.
                RmzLimitMappingForm edit = OpenFromSummary<RmzLimitMappingForm>(form, 3, 2, "tabPageLimit");
                SaveMapping(edit, rmz, 2, 0x1B, 1, 2);
            });
        }

        [Fact]
        public void TheCtPageMapsASlotsCurrentTransformer()
        {
            WithRmz((form, rmz) =>
            {
                // Column 5 leads to the current transformer page, whose mapping starts at member
                // 0x1E.
                RmzCtMappingForm edit = OpenFromSummary<RmzCtMappingForm>(form, 5, 2, "tabPageCt");
                SaveMapping(edit, rmz, 2, 0x1E, 1, 2);
            });
        }

        [Fact]
        public void TheDigitalInputPageMapsASlotsInput()
        {
            WithRmz((form, rmz) =>
            {
                // Column 9 leads to the digital input page. Its mapping starts at member 0x35,
                // which is 53, the first of members 53 to 55.
                RmzDinMappingForm edit = OpenFromSummary<RmzDinMappingForm>(form, 9, 2, "tabPageDin");
                SaveMapping(edit, rmz, 2, 0x35, 1, 1);
            });
        }

        [Fact]
        public void TheDigitalOutputPageMapsASlotsOutput()
        {
            WithRmz((form, rmz) =>
            {
                // Column 10 leads to the digital output page, whose mapping starts at member 0x38.
                RmzDoutMappingForm edit = OpenFromSummary<RmzDoutMappingForm>(form, 10, 2, "tabPageDout");
                SaveMapping(edit, rmz, 2, 0x38, 1, 2);
                // slot 1's output states 2 show as the bits 0010
                rmz.EtherCATDevice.MyEtherCatMaster.eCatSetSDO(new WatloweCatMasterClass.tSdoParams
                {
                    SlaveAddress = rmz.EtherCATDevice.FixedAddress, ObjIndex = Slot(0x7000, 1), ObjSubIndex = 0x14,
                    SdoData = BitConverter.GetBytes(2), SdoDataLength = 4, SdoTimeoutMs = 80
                });
                // Column 5 of the output grid shows the states as four binary digits with the
                // highest bit first, so 2 becomes 0010.
                DashboardCoreTests.PumpUntil(() => "0010".Equals(form.RmzDoutMapping.TreeGrid.Nodes[0][5]));
                Assert.Equal("0010", form.RmzDoutMapping.TreeGrid.Nodes[0][5]);
            });
        }

        [Fact]
        public void TheDigitalInputPageShowsTheInputBitsAndFindsMappedSlotsByMembers53To55()
        {
            WithRmz((form, rmz) =>
            {
                RmzDinMappingForm edit = OpenFromSummary<RmzDinMappingForm>(form, 9, 1, "tabPageDin");
                // the slave's inputs of slot 1 are 5
                DashboardCoreTests.PumpUntil(() => "0101".Equals(form.RmzDinMapping.TreeGrid.Nodes[0][5]));
                // An input value of 5 shows as 0101.
                Assert.Equal("0101", form.RmzDinMapping.TreeGrid.Nodes[0][5]);
                // slot 1 maps its digital input to point 2; its heat output (members 21 to 23)
                // goes to point 1
                Node[] points = edit.BrowserGrid.Nodes[0].Nodes[0].Nodes.Cast<Node>().ToArray();
                // Column 3 of each point gives its status: "Available", or the slot that maps to
                // it.
                DashboardCoreTests.PumpUntil(() => "Mapped Slot1 ".Equals(points[1][3]));
                Assert.Equal(new object[] { "Available", "Mapped Slot1 " }, new[] { points[0][3], points[1][3] });
            });
        }

        [Fact]
        public void TheAlarmPagesSaveTheCycleTimeOfTheirOutputs()
        {
            WithRmz((form, rmz) =>
            {
                TabControl pages = Find<TabControl>(form, "tabControlRmzMapping");
                pages.SelectedTab = Find<TabPage>(form, "tabPageAlarm1");
                // This page does not open its form through the summary. Setting StartAtSlot after
                // selecting the tab makes the page open its form on slot 4, and the next line
                // waits for that.
                form.RmzAlarm1Mapping.StartAtSlot = 4;
                DashboardCoreTests.PumpUntil(() => Application.OpenForms.OfType<RmzAlarm1MappingForm>().Any());
                RmzAlarm1MappingForm one = Application.OpenForms.OfType<RmzAlarm1MappingForm>().Single();
                one.textBoxCycleTime.Text = "1.5";
                one.buttonSaveSettings.PerformClick();
                DashboardCoreTests.PumpUntil(() => CycleTime(rmz, 4) == 1.5f);

                pages.SelectedTab = Find<TabPage>(form, "tabPageAlarm2");
                form.RmzAlarm2Mapping.StartAtSlot = 5;
                DashboardCoreTests.PumpUntil(() => Application.OpenForms.OfType<RmzAlarm2MappingForm>().Any());
                RmzAlarm2MappingForm two = Application.OpenForms.OfType<RmzAlarm2MappingForm>().Single();
                // a double-click with no row focused does nothing
                two.BrowserGrid.FocusedNode = null;
                // The protected handler is called directly, the same way OnDoubleClick is called
                // on the summary grid.
                typeof(Control).GetMethod("OnDoubleClick", Hidden).Invoke(two.BrowserGrid, new object[] { EventArgs.Empty });
                two.textBoxCycleTime.Text = "2.5";
                two.buttonSaveSettings.PerformClick();
                // The save that follows still reaches slot 5, so the empty double-click left the
                // form able to keep working.
                DashboardCoreTests.PumpUntil(() => CycleTime(rmz, 5) == 2.5f);
                // Both slots are read again at the end to check that the second page's save did
                // not overwrite slot 4.
                Assert.Equal(new[] { 1.5f, 2.5f }, new[] { CycleTime(rmz, 4), CycleTime(rmz, 5) });
            });
        }
    }
}
