/*
 * Tests drive the main window the way a user would. They find controls by name, select a button's
 * tab before clicking it, and answer modal file dialogs from a timer that fills in the name box.
 * The offline tests write parameter CSVs built from Reference into ConfigFiles, compare them, and
 * check the grid, the HTML document and the saved delta. The live tests run on a dashboard whose
 * serial port is "COM0" and check values read and written against DeviceParameterTests.SimValue.
 * Each test removes the files it created in a finally block, so a failed assertion leaves nothing
 * behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Talvevan;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// The Compare, Assembly Builder, Gateway Map and Templates pages as Form1 joins them, offline
    /// and on DeviceSim's assemblies, and the rules they rest on.
    /// </summary>
    [Collection("DeviceSim")]
    public class ConfigurationPagesTests
    {
        /// <summary>
        /// Columns follow the header that WriteConfigFile puts above these rows. For example, Set
        /// Point is class 129, member 45, instance 2 at CoE 0x2010:0x2D, which is 0x2000 + (2 - 1)
        /// * 0x10 with the member as the subindex. Every row ends in "\n", so an edit can remove a
        /// whole row by replacing it with "".
        /// </summary>
        const string Reference = "Calibration Offset,0.5,,4,Analog Input,12,2,REAL,RW,0x0000,0x0C,True,\n"
            + "Set Point,75.0,,129,Loop,45,1,REAL,RW,0x2000,0x2D,True,\n"
            + "Set Point,75.0,,129,Loop,45,2,REAL,RW,0x2010,0x2D,True,\n"
            + "Process Value,72.5,,129,Loop,35,1,REAL,R,0x2000,0x23,False,\n"
            + "Calibration Offset,-250,,131,Setup,1,1,DINT,RW,0x0000,0x01,True,\n"
            + "Source Parameter,129|35|1,,131,Setup,2,1,CMI,RW,0x0000,0x02,True,\n";

        /// <summary>
        /// Searches all descendants. Indexing [0] throws when no control has the name, and the cast
        /// throws when the control has another type, so a renamed or retyped control fails the test
        /// right here.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Shows the button's tab and clicks the button.
        /// </summary>
        static void Press(Form1 form, string name)
        {
            // The cast to TabPage needs the button to sit directly on a tab page. Selecting that
            // tab makes the button visible, and PerformClick does nothing for a control that
            // cannot be selected.
            Button button = Find<Button>(form, name);
            Find<TabControl>(form, "tabControl1").SelectedTab = (TabPage)button.Parent;
            button.PerformClick();
        }

        /// <summary>
        /// Depth first: each control is yielded before its own children, recursing to any depth.
        /// </summary>
        static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Controls(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// Answers the next file dialog: types the path into its name box and presses its button.
        /// </summary>
        static Timer AnswerFileDialog(string path, string button)
        {
            // A Windows Forms timer ticks on the UI thread. The modal dialog's message loop keeps
            // it ticking while Press is blocked in ShowDialog. Every 100 ms it looks for a modal
            // form. Once it finds one, it stops, so it answers only one dialog. The name box is
            // taken to be the first DropDown-style combo box, and the button is matched by its
            // exact text.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Stop();
                Controls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Controls(dialog).OfType<Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Opens the main window with no discovery, runs the check and closes the window.
        /// </summary>
        static void Offline(Action<Form1> check)
        {
            // Discovery over both serial and Ethernet is turned off before the window is shown.
            // The finally block closes the window even when the check throws, and the using block
            // disposes it.
            using (Form1 form = new Form1())
            {
                form.SetupPage.PortSettings.UseSerial = false;
                form.SetupPage.PortSettings.UseEthernet = false;
                form.Show();
                try
                {
                    check(form);
                }
                finally
                {
                    form.Close();
                }
            }
        }

        /// <summary>
        /// Writes a parameter file to ConfigFiles with the lines of Reference, changed by edit.
        /// </summary>
        static string WriteConfigFile(string tag, Func<string, string> edit)
        {
            // Relative paths resolve against the current directory. The GUID keeps names from
            // clashing between tests and runs. Only the file name is returned, because the compare
            // trees list files by name.
            Directory.CreateDirectory("ConfigFiles");
            string name = tag + "-" + Guid.NewGuid() + ".csv";
            File.WriteAllText(Path.Combine("ConfigFiles", name), "#Format,2\n#Model,PM3C1CA-AAAAAAA\n"
                + "Name,Value,Enum,Class,ClassName,Member,Instance,DataType,Access,CoeIndex,CoeSubIndex,Saveable,EnumList\n" + edit(Reference));
            return name;
        }

        /// <summary>
        /// Refreshes the compare trees, picks the two files and compares all members.
        /// </summary>
        static void CompareFiles(Form1 form, string newName, string referenceName)
        {
            // Refresh runs first so the files just written appear. Each tree's first root holds
            // the file nodes, and First throws when the wanted name is not listed.
            Press(form, "buttonCompareRefresh");
            foreach (string tree in new[] { "treeViewCompareNew", "treeViewCompareReference" })
            {
                TreeView files = Find<TreeView>(form, tree);
                files.SelectedNode = files.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == (tree == "treeViewCompareNew" ? newName : referenceName));
            }
            Press(form, "buttonCompareAll");
        }

        /// <summary>
        /// Gives null for an empty cell and throws when the cell holds a value that is not a
        /// string.
        /// </summary>
        static string Cell(DataGridViewRow row, string column)
        {
            return (string)row.Cells[column].Value;
        }

        /// <summary>
        /// File.Delete does not throw for a missing file. Cleanup therefore still works when a test
        /// fails before creating its HTML or delta file.
        /// </summary>
        static void DeleteAll(params string[] paths)
        {
            foreach (string path in paths)
                File.Delete(path);
        }

        /// <summary>
        /// Only instance 2's Set Point differs (80.5 against 75.0), so the grid holds exactly one
        /// row.
        /// </summary>
        [Fact]
        public void TwoSavedFilesAreComparedDocumentedAndTheirDeltaSaved()
        {
            string reference = WriteConfigFile("reference", text => text);
            string changed = WriteConfigFile("new", text => text.Replace("Set Point,75.0,,129,Loop,45,2", "Set Point,80.5,,129,Loop,45,2"));
            string html = Path.GetFullPath("compare-" + Guid.NewGuid() + ".html");
            string delta = Path.GetFullPath("delta-" + Guid.NewGuid() + ".csv");
            try
            {
                Offline(form =>
                {
                    CompareFiles(form, changed, reference);
                    DataGridViewRow row = Assert.Single(Find<DataGridView>(form, "dataGridViewCompare").Rows.Cast<DataGridViewRow>());
                    Assert.Equal("Set Point", Cell(row, "columnCompareParameter"));
                    Assert.Equal("2", Cell(row, "columnCompareInstance"));
                    Assert.Equal("80.5", Cell(row, "columnCompareNewValue"));
                    Assert.Equal("75.0", Cell(row, "columnCompareReferenceValue"));

                    // Press blocks while the dialog is open. The using block then disposes the
                    // timer once the click has run.
                    using (AnswerFileDialog(html, "Save"))
                        Press(form, "buttonCompareDocumentation");
                    // The headings and cells are matched by position. This works because the table
                    // has a single data row, where the heading's index is also the index of its
                    // cell.
                    List<string> headings = Regex.Matches(File.ReadAllText(html), "<th>(.*?)</th>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                    List<string> values = Regex.Matches(File.ReadAllText(html), "<td>(.*?)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                    Assert.Equal("80.5", values[headings.IndexOf("New Value")]);
                    Assert.Equal("75.0", values[headings.IndexOf("Reference Value")]);

                    using (AnswerFileDialog(delta, "Save"))
                        Press(form, "buttonCompareSaveDelta");
                    string[] lines = File.ReadAllLines(delta);
                    // Two lines: a header and the one changed member. The class and member are
                    // written in hex, so 129 appears as 0x81 and 45 as 0x2D.
                    Assert.Equal(2, lines.Length);
                    Assert.StartsWith("Set Point,80.5,,0x81,Loop,0x2D,2,", lines[1]);
                });
            }
            finally
            {
                DeleteAll(Path.Combine("ConfigFiles", reference), Path.Combine("ConfigFiles", changed), html, delta);
            }
        }

        [Fact]
        public void AMemberOnlyTheReferenceHasIsListedMissingAndSwapFollowsTheSortedRows()
        {
            string reference = WriteConfigFile("reference", text => text);
            // Three members differ. Loop 1's Set Point changes to 80.5. Calibration Offset changes
            // from 0.5 to 1.5; Replace does not touch the Setup row, whose value is -250. Source
            // Parameter is removed from the new file. Calibration Offset has instance 2 and the
            // other two have instance 1, so the loops sort to 1, 1, 2.
            string changed = WriteConfigFile("new", text => text.Replace("Set Point,75.0,,129,Loop,45,1", "Set Point,80.5,,129,Loop,45,1")
                .Replace("Offset,0.5", "Offset,1.5").Replace("Source Parameter,129|35|1,,131,Setup,2,1,CMI,RW,0x0000,0x02,True,\n", ""));
            string delta = Path.GetFullPath("delta-" + Guid.NewGuid() + ".csv");
            try
            {
                Offline(form =>
                {
                    CompareFiles(form, changed, reference);
                    // the list holds the input's member first; the grid is sorted by loop
                    List<DataGridViewRow> rows = Find<DataGridView>(form, "dataGridViewCompare").Rows.Cast<DataGridViewRow>().ToList();
                    Assert.Equal(new[] { "1", "1", "2" }, rows.Select(r => Cell(r, "columnCompareLoop")));
                    DataGridViewRow missing = rows.Single(r => Cell(r, "columnCompareParameter") == "Source Parameter");
                    Assert.Equal("Missing", Cell(missing, "columnCompareNewValue"));

                    // The rows list was captured before the swap. The assertions read those same
                    // row objects again, so they require the swap to update the existing rows in
                    // place.
                    Press(form, "buttonCompareSwap");
                    DataGridViewRow setPoint = rows.Single(r => Cell(r, "columnCompareParameter") == "Set Point");
                    Assert.Equal(new[] { "75.0", "80.5" }, new[] { Cell(setPoint, "columnCompareNewValue"), Cell(setPoint, "columnCompareReferenceValue") });
                    DataGridViewRow offset = rows.Single(r => Cell(r, "columnCompareParameter") == "Calibration Offset");
                    Assert.Equal(new[] { "0.5", "1.5" }, new[] { Cell(offset, "columnCompareNewValue"), Cell(offset, "columnCompareReferenceValue") });
                    Assert.Equal("Missing", Cell(missing, "columnCompareNewValue"));

                    // the delta holds the new side's values, and nothing for the missing member
                    using (AnswerFileDialog(delta, "Save"))
                        Press(form, "buttonCompareSaveShort");
                    List<string> lines = File.ReadAllLines(delta).Where(l => !l.StartsWith("#")).ToList();
                    // Three lines: one header line and two values, taken from the swapped new side
                    // (75.0 and 0.5). There is no line for the member that is missing.
                    Assert.Equal(3, lines.Count);
                    Assert.Contains(lines, l => l.StartsWith("Set Point,75.0,"));
                    Assert.Contains(lines, l => l.StartsWith("Calibration Offset,0.5,"));
                });
            }
            finally
            {
                DeleteAll(Path.Combine("ConfigFiles", reference), Path.Combine("ConfigFiles", changed), delta);
            }
        }

        /// <summary>
        /// Shows the device chooser, picks the controller in it and reads both assemblies.
        /// </summary>
        static void ReadAssemblies(Form1 form, DeviceClass device)
        {
            Press(form, "buttonAssemblyChooser");
            TreeView tree = Find<TreeView>(form, "treeViewAssemblyDevices");
            // Devices sit one level under the tree's root nodes. Tag == device compares
            // references, because Tag is typed as object.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Tag == device);
            Press(form, "buttonAssemblyReadAll");
        }

        static DataGridViewRow AssemblyRow(Form1 form, string grid, int item)
        {
            // Item numbers are 1-based, as in the assembly, while grid rows are 0-based.
            return Find<DataGridView>(form, grid).Rows[item - 1];
        }

        [Fact]
        public void AParameterPutInTheWriteAssemblyReadsAndWritesItsLiveValue()
        {
            DashboardCoreTests.WithDashboard(s => s.SerialPort = "COM0", form =>
            {
                // The test waits for all 40 write slots before editing the first one. Class 129,
                // member 45, instance 2 is loop 2's Set Point.
                DeviceClass device = Assert.Single(form.Devices);
                ReadAssemblies(form, device);
                DashboardCoreTests.PumpUntil(() => Find<DataGridView>(form, "dataGridViewAssemblyWrite").Rows.Count == 40);
                DataGridViewRow row = AssemblyRow(form, "dataGridViewAssemblyWrite", 1);
                row.Cells["columnAssemblyWriteClass"].Value = "129";
                row.Cells["columnAssemblyWriteMember"].Value = "45";
                row.Cells["columnAssemblyWriteInstance"].Value = "2";
                Press(form, "buttonAssemblyWriteAccept");
                Assert.EndsWith(" : Set Point", (string)row.Cells["columnAssemblyWriteName"].Value);
                Press(form, "buttonAssemblyWriteSetup");

                // The expected text is the simulated value's own ToString, so its format matches
                // the text the grid shows.
                string live = DeviceParameterTests.SimValue(0x81, 0x2D, 2).ToString();
                Press(form, "buttonAssemblyReadAll");
                DashboardCoreTests.PumpUntil(() => (string)AssemblyRow(form, "dataGridViewAssemblyWrite", 1).Cells["columnAssemblyWriteValue"].Value == live);
                row = AssemblyRow(form, "dataGridViewAssemblyWrite", 1);
                Assert.Equal(live, row.Cells["columnAssemblyWriteValue"].Value);
                Assert.Equal("129", row.Cells["columnAssemblyWriteClass"].Value);

                row.Cells["columnAssemblyWriteWriteValue"].Value = "64.5";
                Press(form, "buttonAssemblyWriteValues");
                DashboardCoreTests.PumpUntil(() => (string)AssemblyRow(form, "dataGridViewAssemblyWrite", 1).Cells["columnAssemblyWriteValue"].Value == "64.5");
                Assert.Equal(64.5f, DeviceParameterTests.SimValue(0x81, 0x2D, 2));
                Assert.Equal("64.5", AssemblyRow(form, "dataGridViewAssemblyWrite", 1).Cells["columnAssemblyWriteValue"].Value);

                // an enum slot's typed number is what reaches the device
                row = AssemblyRow(form, "dataGridViewAssemblyWrite", 2);
                row.Cells["columnAssemblyWriteClass"].Value = "129";
                row.Cells["columnAssemblyWriteMember"].Value = "36";
                row.Cells["columnAssemblyWriteInstance"].Value = "2";
                Press(form, "buttonAssemblyWriteAccept");
                Press(form, "buttonAssemblyWriteSetup");
                Press(form, "buttonAssemblyReadAll");
                DashboardCoreTests.PumpUntil(() => (string)AssemblyRow(form, "dataGridViewAssemblyWrite", 2).Cells["columnAssemblyWriteDataType"].Value == "Enum");
                // Chooses the Loop Mode value (member 36 is 0x24) that the device does not hold
                // now: 63 when it holds 62, otherwise 62. The pump below can then succeed only if
                // the write actually reaches the device.
                int other = (int)DeviceParameterTests.SimValue(0x81, 0x24, 2) == 62 ? 63 : 62;
                AssemblyRow(form, "dataGridViewAssemblyWrite", 2).Cells["columnAssemblyWriteWriteValue"].Value = other.ToString();
                Press(form, "buttonAssemblyWriteValues");
                DashboardCoreTests.PumpUntil(() => (int)DeviceParameterTests.SimValue(0x81, 0x24, 2) == other);
                Assert.Equal(other, DeviceParameterTests.SimValue(0x81, 0x24, 2));

                // a member the device does not have is refused, not shown as accepted
                row = AssemblyRow(form, "dataGridViewAssemblyWrite", 3);
                row.Cells["columnAssemblyWriteClass"].Value = "129";
                row.Cells["columnAssemblyWriteMember"].Value = "250";
                row.Cells["columnAssemblyWriteInstance"].Value = "1";
                Press(form, "buttonAssemblyWriteAccept");
                // Member 250 is one the device lacks. A refused slot shows up as a red background
                // on its Class cell.
                Assert.Equal(System.Drawing.Color.Red, AssemblyRow(form, "dataGridViewAssemblyWrite", 3).Cells["columnAssemblyWriteClass"].Style.BackColor);
            });
        }

        [Fact]
        public void TheReadAssemblyShowsAnEntryOfEachRepresentation()
        {
            DashboardCoreTests.WithDashboard(s => s.SerialPort = "COM0", form =>
            {
                ReadAssemblies(form, Assert.Single(form.Devices));
                Func<int, string> value = item => (string)AssemblyRow(form, "dataGridViewAssemblyRead", item).Cells["columnAssemblyReadValue"].Value;
                DashboardCoreTests.PumpUntil(() => Find<DataGridView>(form, "dataGridViewAssemblyRead").Rows.Count == 40 && value(1) != "");
                Assert.EndsWith(" : Process Value", (string)AssemblyRow(form, "dataGridViewAssemblyRead", 1).Cells["columnAssemblyReadName"].Value);
                // Items 3 and 4 come from the simulated device at run time, so they are compared
                // with SimValue rather than with fixed text.
                Assert.Equal(new[] { "72.5", "25", DeviceParameterTests.SimValue(0x81, 0x24, 1).ToString(), DeviceParameterTests.SimValue(0x81, 0x25, 1).ToString(), "12", "1234567" },
                    Enumerable.Range(1, 6).Select(value));
                Assert.Equal(new[] { "Float", "Byte", "Enum", "WideEnum", "UWord", "ULong" },
                    Enumerable.Range(1, 6).Select(item => (string)AssemblyRow(form, "dataGridViewAssemblyRead", item).Cells["columnAssemblyReadDataType"].Value));
                // The first slot after the six configured ones is named UNUSED.
                Assert.Equal("UNUSED", AssemblyRow(form, "dataGridViewAssemblyRead", 7).Cells["columnAssemblyReadName"].Value);
            });
        }

        [Fact]
        public void TheGatewayPageListsTheDevicesAndLoadsTheSampleMap()
        {
            // The file has the same header and rows as WriteConfigFile, but it is written at a
            // full path outside ConfigFiles. Later in the test it is overwritten with a gateway
            // map.
            string path = Path.GetFullPath("reference-" + Guid.NewGuid() + ".csv");
            File.WriteAllText(path, "#Format,2\n#Model,PM3C1CA-AAAAAAA\nName,Value,Enum,Class,ClassName,Member,Instance,DataType,Access,CoeIndex,CoeSubIndex,Saveable,EnumList\n" + Reference);
            try
            {
                Offline(form =>
                {
                    DeviceClass device = new DeviceClass("OffLine");
                    // The device is loaded from the file and not discovered. The TabControl passed
                    // in is created only for this call.
                    device.LoadFromFile("reference.csv", path, new TabControl());
                    // The lock is on the same list object before the device is added.
                    lock (form.Devices)
                        form.Devices.Add(device);
                    Press(form, "buttonGatewaySetup");
                    TreeNode deviceNode = Assert.Single(Find<TreeView>(form, "treeViewGatewayChooser").Nodes.Cast<TreeNode>());
                    Assert.Same(device, deviceNode.Tag);
                    // Class 0x81, member 0x2D, instance 2 is the Set Point row of Reference. Its
                    // instance node carries no Tag, and only the member node under it is tagged.
                    MemberDataClass setPoint = device.FindParamViaCMI(0x81, 0x2D, 2);
                    TreeNode instance = deviceNode.Nodes.Cast<TreeNode>().Single(n => n.Nodes.Cast<TreeNode>().Any(m => m.Tag == setPoint));
                    Assert.Null(instance.Tag);
                    Assert.Equal(setPoint.Name, instance.Nodes.Cast<TreeNode>().Single(m => m.Tag == setPoint).Text);
                    // the tree selects its first node, the device's, when it gets the focus
                    deviceNode.TreeView.SelectedNode = deviceNode;
                    deviceNode.TreeView.SelectedNode = instance.Nodes[0];

                    using (AnswerFileDialog(Path.GetFullPath("GatewayMap.csv"), "Open"))
                        Press(form, "buttonGatewayLoadCsv");
                    DataGridView grid = Find<DataGridView>(form, "dataGridViewGatewayCsv");
                    // Cells of the first row of the GatewayMap.csv in the current directory, in
                    // column order.
                    Assert.Equal(new[] { "40001", "1", "1", "1", "129", "1", "34" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value));
                    // IsNewRow leaves out the grid's empty row for adding entries, so five rows
                    // are counted.
                    Assert.Equal(5, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));

                    // a second map replaces the first
                    File.WriteAllText(path, "Register,Bus,Segment,Zone,Class,Instance,Member\n40011,1,1,2,129,1,34\n40013,1,1,2,129,1,35\n");
                    using (AnswerFileDialog(path, "Open"))
                        Press(form, "buttonGatewayLoadCsv");
                    // Only the second file's two rows remain, and its first register now heads the
                    // grid.
                    Assert.Equal(2, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                    Assert.Equal("40011", grid.Rows[0].Cells[0].Value);
                });
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TheTemplatesPageListsTheTemplatesFolder()
        {
            string name = "template-" + Guid.NewGuid() + ".csv";
            Directory.CreateDirectory("Templates");
            try
            {
                Offline(form =>
                {
                    TreeView tree = Find<TreeView>(form, "treeViewTemplates");
                    // The file is written after the window opens. It therefore shows up only after
                    // Refresh, which shows that the button rereads the folder. The finally block
                    // removes the file but keeps the Templates folder.
                    Assert.Equal("Templates", tree.Nodes[0].Text);
                    File.WriteAllText(Path.Combine("Templates", name), "");
                    Press(form, "buttonTemplatesRefresh");
                    Assert.Contains(name, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                });
            }
            finally
            {
                File.Delete(Path.Combine("Templates", name));
            }
        }
    }
}
