/*
 * Exercises the parameter features of DeviceClass against DeviceSim over Watbus and against the
 * simulated EtherCAT slaves. The features covered are CSV tab files loaded and saved, the edit
 * form, the grid and device menus, device commands and validation reports. Most tests run through
 * OnSerial, which opens the dashboard with DashboardCoreTests.WithDashboard and waits until the
 * single device has a tree node. UI actions go through reflection on private handlers, private
 * fields and protected Control methods, and PumpUntil then waits for the effect. Results are
 * checked apart from the application: SimValue sends its own Watbus frame to DeviceSim over UDP,
 * and SlaveEntry reads an SDO straight from the slave.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CommonTools;
using EcatMaster;
using Talvevan;
using Talvevan.EZZone.Watbus;
using Talvevan.Gui_Controllers;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// The device parameter jobs as Form1 joins them to DeviceClass, on DeviceSim over the serial
    /// link stand-in and on the simulated EtherCAT slaves, and the rules they rest on.
    /// </summary>
    [Collection("DeviceSim")]
    public class DeviceParameterTests
    {
        /// <summary>
        /// Binding flags for private instance members, used to reach handlers and fields the forms
        /// do not expose.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
        /// <summary>
        /// Column order of a tab file, which the rows of WriteRulesFile and the later edits of
        /// saved files follow: for example, column 1 is Value, column 3 Class, column 5 Member and
        /// column 6 Instance.
        /// </summary>
        const string Header = "Name,Value,Enum,Class,ClassName,Member,Instance,DataType,Access,CoeIndex,CoeSubIndex,Saveable,EnumList";

        static void PumpUntil(Func<bool> done)
        {
            DashboardCoreTests.PumpUntil(done);
        }

        /// <summary>
        /// Runs check with the one device DeviceSim gives on COM0, once its tree node exists, since
        /// the device menu acts on that node.
        /// </summary>
        internal static void OnSerial(Action<Form1, DeviceClass> check)
        {
            DashboardCoreTests.WithDashboard(s => s.SerialPort = "COM0", form =>
            {
                DeviceClass device = Assert.Single(form.Devices);
                PumpUntil(() => device.TreeNode != null);
                check(form, device);
            });
        }

        internal static T Find<T>(Form1 form, string name) where T : Control
        {
            // Searches the whole control tree and takes the first match; a missing name throws on
            // [0] instead of returning null.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Clicks an item of the device menu with the device's node selected.
        /// </summary>
        static void Click(Form1 form, DeviceClass device, string item)
        {
            // The menu acts on the selected node, so the device's node is selected before the item
            // is clicked.
            form.TreeViewer.MyTreeView.SelectedNode = device.TreeNode;
            form.TreeViewer.PopUpMenu.Items[item].PerformClick();
        }

        static string Log(Form1 form)
        {
            return Find<TextBox>(form, "textBoxDeviceLog").Text;
        }

        /// <summary>
        /// Reads the device into a tab from the device menu and waits until every class instance
        /// has answered (only class reads carry writable members).
        /// </summary>
        internal static void Upload(Form1 form, DeviceClass device)
        {
            Click(form, device, "toolStripMenuItemUploadToTab");
            // Done once every instance of every class has an RW member whose value has a DataType,
            // which means each instance has been read.
            Func<bool> read = () => device.ClassesInfo.All(c => c.ClassData.All(d => d.MemberData.Any(m => m.Access == "RW" && m.Value.DataType != null)));
            PumpUntil(read);
            Assert.True(read());
            // The transfer window the upload opened is closed once the values are in.
            device.TransferForm.Close();
        }

        /// <summary>
        /// Presses Enter on the member's row; returns the edit form it opened, or null.
        /// </summary>
        static EditParameterForm Enter(DeviceClass device, MemberDataClass member)
        {
            // EditForm is cleared first, so a null return means this key press opened nothing and
            // not that a form was left from earlier.
            device.EditForm = null;
            device.TreeGrid.FocusedNode = member.TreeNode;
            // OnKeyDown is protected, so Enter on the focused row is raised by reflection.
            typeof(Control).GetMethod("OnKeyDown", Hidden).Invoke(device.TreeGrid, new object[] { new KeyEventArgs(Keys.Return) });
            return device.EditForm;
        }

        /// <summary>
        /// Clicks the form's private OK button, which applies the entered value.
        /// </summary>
        static void Send(EditParameterForm edit)
        {
            ((Button)typeof(EditParameterForm).GetField("buttonOk", Hidden).GetValue(edit)).PerformClick();
        }

        /// <summary>
        /// Clicks an item of the parameter grid's menu, built for the focused row.
        /// </summary>
        internal static void GridMenu(DeviceClass device, string text)
        {
            ContextMenuStrip menu = device.TreeGrid.ContextMenuStrip;
            // The items are built for the focused row by a private method, so it runs before an
            // item is found by its text. OnItemClicked then raises the click that the grid's
            // handler acts on.
            typeof(DeviceClass).GetMethod("BuildRightClickPopopMenu", Hidden).Invoke(device, new object[] { menu });
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().First(i => i.Text == text);
            typeof(ToolStrip).GetMethod("OnItemClicked", Hidden).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
        }

        /// <summary>
        /// Saves the device to a file of ConfigFiles and returns its node once the file viewer
        /// shows it.
        /// </summary>
        static TreeNode SaveToConfigFiles(Form1 form, DeviceClass device, string name)
        {
            // Written straight into ConfigFiles, which the file viewer lists under its first root
            // node; the wait ends when the new name shows there.
            device.WriteToFile(Path.Combine("ConfigFiles", name));
            TreeView files = Find<TreeView>(form, "treeViewFiles");
            PumpUntil(() => files.Nodes[0].Nodes.Cast<TreeNode>().Any(n => n.Text == name));
            return files.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == name);
        }

        /// <summary>
        /// The value DeviceSim holds, asked with a Watbus GetValue frame of its own.
        /// </summary>
        internal static object SimValue(byte classId, byte member, byte instance, int port = 44820)
        {
            using (UdpClient udp = new UdpClient())
            {
                // A 2 s receive timeout makes a missing reply throw instead of hanging the test.
                udp.Client.ReceiveTimeout = 2000;
                udp.Connect(IPAddress.Loopback, port);
                // Mono opens sockets with SO_REUSEADDR, so this one may be given DeviceSim's port
                // and would read back its own frame: then ask from another
                if (((IPEndPoint)udp.Client.LocalEndPoint).Port == port)
                    return SimValue(classId, member, instance, port);
                // A six-byte request whose last three bytes are class, member and instance.
                udp.Send(new byte[] { 1, 3, 1, classId, member, instance }, 6);
                IPEndPoint from = null;
                byte[] reply = udp.Receive(ref from);
                // reply: 2, 3, read type, class, member, instance, representation, value
                switch ((DataRepresentation)reply[6])
                {
                    case DataRepresentation.FloatingPoint:
                        // Numbers arrive big-endian; reversing the four bytes gives the order
                        // BitConverter reads on little-endian hardware. For example, 42 A3 00 00
                        // becomes 81.5f.
                        return BitConverter.ToSingle(reply.Skip(7).Take(4).Reverse().ToArray(), 0);
                    case DataRepresentation.Signed32Bit:
                        return BitConverter.ToInt32(reply.Skip(7).Take(4).Reverse().ToArray(), 0);
                    case DataRepresentation.NullTerminatedString:
                        // reply[7] is taken as a length that includes the trailing zero, so the
                        // text is that length minus one, read from byte 8 on.
                        return Encoding.ASCII.GetString(reply, 8, reply[7] - 1);
                    case DataRepresentation.EnumeratedList:
                        // Enumerations are read as the single byte at index 8.
                        return (int)reply[8];
                    case DataRepresentation.WideEnumerationList:
                        // Wide enumerations are two big-endian bytes from index 8; for example, 05
                        // DD gives 1501.
                        return reply[8] << 8 | reply[9];
                    case DataRepresentation.Unsigned8Bit:
                        return (int)reply[7];
                    default:
                        // Any other representation is read as two big-endian bytes from index 7.
                        return reply[7] << 8 | reply[8];
                }
            }
        }

        /// <summary>
        /// The 32-bit entry the EtherCAT slave holds at the object's subindex.
        /// </summary>
        internal static byte[] SlaveEntry(DeviceClass slave, ushort index, byte subIndex)
        {
            // An 8-byte buffer is offered to the SDO read, and only its first four bytes are
            // returned, as one 32-bit entry.
            byte[] data = new byte[8];
            WatloweCatMasterClass.eCatMasterRC rc = slave.EtherCATDevice.MyEtherCatMaster.eCatGetSDO(new WatloweCatMasterClass.tSdoParams
            {
                SlaveAddress = slave.EtherCATDevice.FixedAddress, ObjIndex = index, ObjSubIndex = subIndex,
                SdoData = data, SdoDataLength = 8, SdoTimeoutMs = 80
            });
            // A failed read fails the test at once, instead of handing an unread buffer to the
            // comparison.
            Assert.Equal(WatloweCatMasterClass.eCatMasterRC.EC_NOERROR, rc);
            return data.Take(4).ToArray();
        }

        static string WriteRulesFile()
        {
            // A unique name per call keeps the files of separate tests apart; each caller deletes
            // its own.
            string path = Path.GetFullPath("rules-" + Guid.NewGuid() + ".csv");
            // Six members across Loop (129) and Setup (131), one row each for REAL, read-only
            // REAL, ENUM with an inline value|text list, WIDE_ENUM, DINT and CMI, whose value is
            // written class|member|instance.
            File.WriteAllLines(path, new[]
            {
                "#Format,2", "#Model,PM3C1CA-AAAAAAA", Header,
                "Set Point,75.0,,129,Loop,45,1,REAL,RW,0x2000,0x2D,True,",
                "Process Value,72.5,,129,Loop,35,1,REAL,R,0x2000,0x23,False,",
                "Loop Mode,62,Off,129,Loop,36,1,ENUM,RW,0x2000,0x24,True,62|Off&63|Auto",
                "Tune State,1501,Tuning,129,Loop,37,1,WIDE_ENUM,RW,0x2000,0x25,True,",
                "Calibration Offset,-250,,131,Setup,1,1,DINT,RW,0x0000,0x01,True,",
                "Source Parameter,129|35|1,,131,Setup,2,1,CMI,RW,0x0000,0x02,True,",
            });
            return path;
        }

        [Fact]
        public void TextValuesConvertPerRepresentation()
        {
            WatbusDictionaryClass dictionary = new WatbusDictionaryClass();
            // Each call builds a fresh ComplexValue and fills it from text, using the type the
            // dictionary gives for that class and member.
            Func<byte, byte, string, ComplexValue> load = (c, m, text) => new ComplexValue(dictionary).LoadViaTextValue(c, m, text);

            ComplexValue real = load(0x81, 0x2D, "81.5");
            Assert.Equal(81.5f, real.Float);
            Assert.Equal("REAL", real.DataType);
            // Class 0x81 member 0x1A is typed SINT, yet -5 is read back through Int32.
            Assert.Equal(-5, load(0x81, 0x1A, "-5").Int32);
            Assert.Equal("SINT", load(0x81, 0x1A, "-5").DataType);
            Assert.Equal(-300, load(0x81, 0x30, "-300").Int32);
            Assert.Equal(-250, load(0x83, 1, "-250").Int32);
            Assert.Equal(1234567u, load(1, 7, "1234567").UInt32);

            // An enumerated member keeps both the number and its text from the dictionary's list,
            // so 63 gives Auto.
            ComplexValue mode = load(0x81, 0x24, "63");
            Assert.Equal((byte)DataRepresentation.EnumeratedList, mode.WatbusDataType);
            Assert.Equal(63, mode.EnumValue);
            Assert.Equal("Auto", mode.EnumString);
            ComplexValue tune = load(0x81, 0x25, "1501");
            Assert.Equal((byte)DataRepresentation.WideEnumerationList, tune.WatbusDataType);
            Assert.Equal(1501, tune.UInt16);

            ComplexValue source = load(0x83, 2, "129|35|1");
            // CMI text splits on | into class, member and instance bytes.
            Assert.Equal(new byte[] { 129, 35, 1 }, new[] { source.CMI.Class, source.CMI.Member, source.CMI.Instance });
            Assert.Equal("Chamber", load(1, 0x0B, "Chamber").String);
            // a value that does not fit keeps the previous one
            Assert.Equal(0, load(0x81, 0x24, "Auto").EnumValue);
        }

        [Fact]
        public void ReadOnlyMembersOpenNoEditFormAndAnEnumIsEditedByItsText()
        {
            string path = WriteRulesFile();
            try
            {
                DeviceClass file = new DeviceClass("OffLine");
                // An OffLine DeviceClass loads the file into a detached TabControl, so no
                // controller is involved.
                file.LoadFromFile("rules.csv", path, new TabControl());

                // Process Value has access R, so Enter opens no form.
                Assert.Null(Enter(file, file.FindParamViaCMI(0x81, 0x23, 1)));

                MemberDataClass mode = file.FindParamViaCMI(0x81, 0x24, 1);
                EditParameterForm edit = Enter(file, mode);
                Assert.True(edit.Visible);
                // The combo lists the member's inline enum texts in file order.
                Assert.Equal(new[] { "Off", "Auto" }, edit.comboBoxEnum.Items.Cast<string>());
                edit.comboBoxEnum.Text = "Auto";
                Send(edit);
                Assert.Equal(63, mode.Value.EnumValue);
                Assert.Equal("Auto", mode.Value.EnumString);
                Assert.Equal(8, mode.TreeNode.ImageId);   // pending: the tab is offline

                // a device without input classes opens an empty Null PV form whose buttons do nothing
                file.TreeGrid.FocusedNode = file.FindParamViaCMI(0x81, 0x23, 1).TreeNode;
                GridMenu(file, "Null PV");
                ((Button)typeof(NullPvForm).GetField("buttonDoNull", Hidden).GetValue(file.NullForm)).PerformClick();
                ((Button)typeof(NullPvForm).GetField("buttonClearOffsets", Hidden).GetValue(file.NullForm)).PerformClick();
                file.NullForm.Close();
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AFileSavedFromATabLoadsBackWithTheSameValues()
        {
            string path = WriteRulesFile();
            string again = path + ".again.csv";
            try
            {
                DeviceClass first = new DeviceClass("OffLine");
                first.LoadFromFile("rules.csv", path, new TabControl());
                // Round trip: the loaded tab is written out and then loaded into a second device.
                first.WriteToFile(again);
                // a short row and an empty line add no member
                File.AppendAllText(again, Environment.NewLine + "Short,1" + Environment.NewLine);
                DeviceClass second = new DeviceClass("OffLine");
                second.LoadFromFile("again.csv", again, new TabControl());
                // Still six members after the appended lines.
                Assert.Equal(6, second.ClassesInfo.SelectMany(c => c.ClassData).SelectMany(d => d.MemberData).Count());

                List<MemberDataClass> members = first.ClassesInfo.SelectMany(c => c.ClassData).SelectMany(d => d.MemberData).ToList();
                Assert.Equal(6, members.Count);
                foreach (MemberDataClass m in members)
                {
                    MemberDataClass loaded = second.FindParamViaCMI(m.ClassId, m.MemberId, m.Instance);
                    Assert.Equal(m.Name, loaded.Name);
                    Assert.Equal(m.Access, loaded.Access);
                    Assert.Equal(m.Value.DataType, loaded.Value.DataType);
                    Assert.Equal(m.Value.String, loaded.Value.String);
                    Assert.Equal(m.Value.EnumString, loaded.Value.EnumString);
                }
                // The enum list survives the round trip as a map from value to text.
                Assert.Equal("Auto", second.FindParamViaCMI(0x81, 0x24, 1).Value.EnumList[63]);

                // a first class whose only member is above the display level shows no parameter,
                // and the classes after it are still grouped by parameter
                File.WriteAllLines(again, new[] { Header, "Restore Defaults,0,,129,Loop,255,1,USINT,RW,0x2000,0xFF,False,", File.ReadAllLines(path)[7] });
                DeviceClass hidden = new DeviceClass("OffLine");
                hidden.LoadFromFile("hidden.csv", again, new TabControl());
                hidden.ChangeGroupBy("Parameter: All Instances");
                // Each top node yields its first child's name: an empty string for Loop, whose
                // node has no children, and Calibration Offset for Setup.
                Assert.Equal(new[] { "", "Calibration Offset" }, hidden.TreeGrid.Nodes.Select(n => n.Nodes.Count > 0 ? (string)n.Nodes[0][0] : ""));
            }
            finally
            {
                File.Delete(path);
                File.Delete(again);
            }
        }

        [Fact]
        public void UploadShowsTheDeviceInATabByDisplayLevelAndGroup()
        {
            OnSerial((form, device) =>
            {
                Upload(form, device);
                TabControl tabs = Find<TabControl>(form, "tabControlParameters");
                // The tab is named model_serial; for example, PM3C1CA-AAAAAAA_1234567.
                Assert.Equal(device.DeviceInfo.ModelNumber + "_" + device.DeviceInfo.SerialNumber, tabs.SelectedTab.Text);
                Node processValue = device.FindParamViaCMI(0x81, 0x23, 1).TreeNode;
                // Column 1 of a member's row holds its value text, filled in as the read
                // completes.
                PumpUntil(() => (string)processValue[1] == "72.5");
                Assert.Equal("72.5", processValue[1]);

                // the Device class has display level 2
                Func<IEnumerable<byte>> shownClasses = () => device.TreeGrid.Nodes.Select(n => ((ClassInfoClass)n.Tag).ClassId);
                Assert.DoesNotContain((byte)1, shownClasses());
                // Setting the display level to 2 rebuilds the grid at once, now with class 1.
                Find<NumericUpDown>(form, "numericUpDownDisplayLevel").Value = 2;
                Assert.Contains((byte)1, shownClasses());
                Assert.Same(device.TreeGrid, tabs.SelectedTab.Tag);

                // Grouping by parameter puts one node per member name under each class, with a
                // child for each instance named by its number.
                Find<ComboBox>(form, "comboBoxGroupBy").SelectedItem = "Parameter: All Instances";
                Node loop = device.TreeGrid.Nodes.First(n => ((ClassInfoClass)n.Tag).ClassId == 0x81);
                Node setPoint = loop.Nodes.First(n => (string)n[0] == "Set Point");
                Assert.Equal(new[] { "Set Point 1", "Set Point 2" }, setPoint.Nodes.Select(n => (string)n[0]));
            });
        }

        [Fact]
        public void SaveToFileFromTheDeviceMenuWritesWhatTheControllerHolds()
        {
            OnSerial((form, device) =>
            {
                string path = Path.GetFullPath("saved-" + Guid.NewGuid() + ".csv");
                try
                {
                    form.SaveDeviceToFile(device, path);
                    // The file is read only after SecondAction returns to empty.
                    PumpUntil(() => device.SecondAction == "");
                    device.TransferForm.Close();
                    // Name,Value,Enum,Class,ClassName,Member,Instance,...
                    string[][] rows = File.ReadAllLines(path).Select(l => l.Split(',')).ToArray();
                    // saved finds the row whose class, member and instance columns (3, 5 and 6)
                    // match, and parses its Value with the invariant culture so a dot decimal
                    // parses under any locale.
                    Func<int, int, int, float> saved = (c, m, i) => float.Parse(rows.First(f => f.Length > 6 && f[3] == c.ToString() && f[5] == m.ToString() && f[6] == i.ToString())[1], System.Globalization.CultureInfo.InvariantCulture);
                    // Each value is compared with a fresh read from DeviceSim, so the file must
                    // hold what the controller holds.
                    Assert.Equal((float)SimValue(4, 12, 1), saved(4, 12, 1));
                    Assert.Equal((float)SimValue(4, 22, 1), saved(4, 22, 1));
                    Assert.Equal((float)SimValue(4, 22, 2), saved(4, 22, 2));
                    Assert.Equal((float)SimValue(0x81, 0x23, 1), saved(0x81, 0x23, 1));
                }
                finally
                {
                    File.Delete(path);
                }
            });
        }

        [Fact]
        public void TheEditFormAndTheGridMenuWriteToTheController()
        {
            OnSerial((form, device) =>
            {
                Upload(form, device);
                EditParameterForm edit = Enter(device, device.FindParamViaCMI(0x81, 0x2D, 1));
                edit.textBoxValue.Text = "81.5";
                Send(edit);
                // The write is asynchronous, so DeviceSim is polled until it holds the new value.
                PumpUntil(() => (float)SimValue(0x81, 0x2D, 1) == 81.5f);
                Assert.Equal(81.5f, SimValue(0x81, 0x2D, 1));

                MemberDataClass mode = device.FindParamViaCMI(0x81, 0x24, 1);
                // Picks whichever of Off (62) and Auto (63) the mode is not, so the write always
                // changes it.
                int other = mode.Value.EnumValue == 62 ? 63 : 62;
                edit = Enter(device, mode);
                edit.comboBoxEnum.Text = other == 62 ? "Off" : "Auto";
                Send(edit);
                PumpUntil(() => (int)SimValue(0x81, 0x24, 1) == other);
                Assert.Equal(other, SimValue(0x81, 0x24, 1));

                Assert.Null(Enter(device, device.FindParamViaCMI(0x81, 0x23, 1)));

                device.TreeGrid.FocusedNode = device.FindParamViaCMI(0x81, 0x2D, 1).TreeNode;
                GridMenu(device, "Copy");
                // Copy puts a header and one CSV row on the clipboard, in the order name, class,
                // instance, member, value.
                Assert.Equal("Name,Class,Instance,Member,Value" + Environment.NewLine + "Set Point,129,1,45,81.5" + Environment.NewLine, Clipboard.GetText());

                // defaults of the focused instance: member 255
                device.TreeGrid.FocusedNode = device.FindClassInstance(0x81, 1).TreeNode;
                GridMenu(device, "Default this object to factory settings");
                PumpUntil(() => (int)SimValue(0x81, 0xFF, 1) == 1);
                Assert.Equal(1, SimValue(0x81, 0xFF, 1));

                // Null PV: every input's offset brings its reading to the reference
                device.TreeGrid.FocusedNode = device.FindParamViaCMI(4, 22, 1).TreeNode;
                GridMenu(device, "Null PV");
                ((TextBox)typeof(NullPvForm).GetField("textBoxReferenceValue", Hidden).GetValue(device.NullForm)).Text = "30";
                ((Button)typeof(NullPvForm).GetField("buttonDoNull", Hidden).GetValue(device.NullForm)).PerformClick();
                // The expected offset of input 2 is the reference minus its reading at member 22,
                // written to member 12. For example, 30 minus a reading of 25.0 gives 5.0.
                float expected = 30f - device.FindParamViaCMI(4, 22, 2).Value.Float;
                PumpUntil(() => Math.Abs((float)SimValue(4, 12, 2) - expected) < 0.001);
                Assert.Equal(expected, (float)SimValue(4, 12, 2), 3);
                device.NullForm.Close();

                // copy the focused value to the selected rows, then write what is pending; the
                // selected group row above them holds no member and is passed by
                Find<ComboBox>(form, "comboBoxGroupBy").SelectedItem = "Parameter: All Instances";
                device.TreeGrid.FocusedNode = device.FindParamViaCMI(0x81, 0x2D, 1).TreeNode;
                // The group row joins the selection beside the instance 2 row.
                device.TreeGrid.NodesSelection.Add(device.FindParamViaCMI(0x81, 0x2D, 2).TreeNode.Parent);
                device.TreeGrid.NodesSelection.Add(device.FindParamViaCMI(0x81, 0x2D, 2).TreeNode);
                GridMenu(device, "Copy Highlighted to All Selected");
                // Image 8 marks instance 2's value as pending, not yet written.
                Assert.Equal(8, device.FindParamViaCMI(0x81, 0x2D, 2).TreeNode.ImageId);
                GridMenu(device, "Write Any Pending");
                PumpUntil(() => (float)SimValue(0x81, 0x2D, 2) == 81.5f);
                Assert.Equal(81.5f, SimValue(0x81, 0x2D, 2));

                // The focused value is changed in memory only; Write Highlighted sends it to every
                // selected row, so instance 2 becomes 90.
                device.FindParamViaCMI(0x81, 0x2D, 1).Value.Float = 90f;
                GridMenu(device, "Write Highlighted to All Selected");
                PumpUntil(() => (float)SimValue(0x81, 0x2D, 2) == 90f);
                Assert.Equal(90f, SimValue(0x81, 0x2D, 2));
            });
        }

        [Fact]
        public void ATabSavedToConfigFilesLoadsOfflineFromTheFileViewer()
        {
            string name = "saved-" + Guid.NewGuid() + ".csv";
            try
            {
                OnSerial((form, device) =>
                {
                    Upload(form, device);
                    TreeNode node = SaveToConfigFiles(form, device, name);
                    // The file viewer's private double-click handler is called directly with a
                    // left double click on the new node.
                    typeof(Form1).GetMethod("treeViewFiles_NodeMouseDoubleClick", Hidden).Invoke(form, new object[] { null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });

                    // The opened file is the last of FileDevices, in OffLine mode, in a tab named
                    // after the file.
                    DeviceClass file = form.FileDevices.Last();
                    Assert.Equal("OffLine", file.DeviceInfo.Mode);
                    Assert.Equal(name, Find<TabControl>(form, "tabControlParameters").SelectedTab.Text);
                    foreach (MemberDataClass m in device.ClassesInfo.SelectMany(c => c.ClassData).SelectMany(d => d.MemberData))
                    {
                        MemberDataClass loaded = file.FindParamViaCMI(m.ClassId, m.MemberId, m.Instance);
                        // Every member read from the controller must be present and valid in the
                        // file, with the same value text.
                        Assert.True(loaded.Valid, m.Name);
                        Assert.Equal(m.Value.String, loaded.Value.String);
                    }
                });
            }
            finally
            {
                File.Delete(Path.Combine("ConfigFiles", name));
            }
        }

        [Fact]
        public void AnEditedFileTabIsWrittenToTheControllerAndSavedToNonVolatile()
        {
            string name = "edited-" + Guid.NewGuid() + ".csv";
            try
            {
                OnSerial((form, device) =>
                {
                    Upload(form, device);
                    // LoadFile with no target opens the file as a tab, so the edits below change
                    // the tab and not the controller.
                    form.LoadFile(SaveToConfigFiles(form, device, name), null);
                    DeviceClass file = form.FileDevices.Last();
                    EditParameterForm edit = Enter(file, file.FindParamViaCMI(0x81, 0x2D, 1));
                    edit.textBoxValue.Text = "66.5";
                    Send(edit);

                    MemberDataClass offset = file.FindParamViaCMI(0x83, 1, 1);
                    // The offset is changed in memory only, to one below what was read.
                    offset.Value.Int32 = offset.Value.Int32 - 1;
                    // Writing the tab to the device must carry both the edited set point and the
                    // offset changed directly.
                    Click(form, device, "toolStripMenuItemWriteTabToDevice");
                    PumpUntil(() => (float)SimValue(0x81, 0x2D, 1) == 66.5f);
                    Assert.Equal(66.5f, SimValue(0x81, 0x2D, 1));
                    PumpUntil(() => (int)SimValue(0x83, 1, 1) == offset.Value.Int32);
                    Assert.Equal(offset.Value.Int32, SimValue(0x83, 1, 1));

                    Click(form, device, "toolStripMenuItemSaveNonVolatile");
                    PumpUntil(() => Log(form).Contains("Non-Volatile Save was successfully executed!"));
                    Assert.Contains("Non-Volatile Save was successfully executed!", Log(form));
                    Assert.Equal(106, SimValue(1, 49, 1));
                });
            }
            finally
            {
                File.Delete(Path.Combine("ConfigFiles", name));
            }
        }

        [Fact]
        public void AFileDroppedOnTheControllerIsWrittenToIt()
        {
            string name = "dropped-" + Guid.NewGuid() + ".csv";
            try
            {
                OnSerial((form, device) =>
                {
                    Upload(form, device);
                    TreeNode node = SaveToConfigFiles(form, device, name);
                    string path = Path.Combine("ConfigFiles", name);
                    // Changes only the instance 2 Set Point row: its name and value become Set
                    // Point,55.5, and the rest is kept from the comma after the old value.
                    // Searching from index 10 skips the comma that ends the ten-character prefix.
                    File.WriteAllLines(path, File.ReadAllLines(path).Select(l => l.StartsWith("Set Point,") && l.Split(',')[6] == "2" ? "Set Point,55.5" + l.Substring(l.IndexOf(',', 10)) : l));

                    // The devices page is shown so the tree lays out the node that the drop point
                    // must hit.
                    Find<TabControl>(form, "tabControl1").SelectedTab = Find<TabPage>(form, "tabPageDevices");
                    TreeView tree = form.TreeViewer.MyTreeView;
                    device.TreeNode.EnsureVisible();
                    Application.DoEvents();
                    // The drop handler takes screen coordinates, so the node's point is converted
                    // from tree client coordinates.
                    System.Drawing.Point at = tree.PointToScreen(new System.Drawing.Point(device.TreeNode.Bounds.X + 2, device.TreeNode.Bounds.Y + 2));
                    typeof(Form1).GetMethod("treeViewDevices_DragDrop", Hidden).Invoke(form, new object[] { tree, new DragEventArgs(new DataObject(node), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy) });

                    // The dropped file becomes a file device whose follow-up target is the
                    // controller under the drop point.
                    Assert.Same(device, form.FileDevices.Last().SecondActionTarget);
                    PumpUntil(() => (float)SimValue(0x81, 0x2D, 2) == 55.5f);
                    Assert.Equal(55.5f, SimValue(0x81, 0x2D, 2));
                });
            }
            finally
            {
                File.Delete(Path.Combine("ConfigFiles", name));
            }
        }

        [Fact]
        public void AnEtherCatSlaveIsReadEditedSavedAndWrittenBack()
        {
            string name = "slave-" + Guid.NewGuid() + ".csv";
            try
            {
                DashboardCoreTests.WithDashboard(s =>
                {
                    s.SerialPort = "COM0";
                    s.UseEtherCAT = true;
                    s.EtherCATPort = new WatloweCatMasterClass().eCatGetNetworkDevices().First().Description;
                }, form =>
                {
                    PumpUntil(() => form.Devices.Count == 3 && form.Devices.All(d => d.DiscoveryState == "Complete" && d.TreeNode != null));
                    DeviceClass slave = form.Devices.First(d => d.ConnectionType == "EtherCAT");
                    // The slave's Loop class reports instances 1 and 2.
                    Assert.Equal(new byte[] { 1, 2 }, slave.FindClass(0x81).InstanceList);

                    Upload(form, slave);
                    Assert.Equal(75.0f, slave.FindParamViaCMI(0x81, 0x2D, 1).Value.Float);
                    Assert.Equal(25, slave.FindParamViaCMI(0x81, 0x1A, 2).Value.Int32);
                    Assert.Equal("Off", slave.FindParamViaCMI(0x81, 0x24, 1).Value.EnumString);
                    Assert.Equal(1500, slave.FindParamViaCMI(0x81, 0x25, 1).Value.EnumValue);

                    EditParameterForm edit = Enter(slave, slave.FindParamViaCMI(0x81, 0x2D, 1));
                    edit.textBoxValue.Text = "77.5";
                    Send(edit);
                    PumpUntil(() => BitConverter.ToSingle(SlaveEntry(slave, 0x2000, 0x2D), 0) == 77.5f);
                    Assert.Equal(77.5f, BitConverter.ToSingle(SlaveEntry(slave, 0x2000, 0x2D), 0));

                    form.LoadFile(SaveToConfigFiles(form, slave, name), null);
                    DeviceClass file = form.FileDevices.Last();
                    edit = Enter(file, file.FindParamViaCMI(0x81, 0x2D, 2));
                    edit.textBoxValue.Text = "70.5";
                    Send(edit);
                    file.FindParamViaCMI(0x81, 0x25, 2).Value.EnumValue = 1502;
                    Click(form, slave, "toolStripMenuItemWriteTabToDevice");
                    // Instance 2's Loop entries are read at object 0x2010 and instance 1's at
                    // 0x2000, with the Watbus member as the subindex.
                    PumpUntil(() => BitConverter.ToSingle(SlaveEntry(slave, 0x2010, 0x2D), 0) == 70.5f);
                    Assert.Equal(70.5f, BitConverter.ToSingle(SlaveEntry(slave, 0x2010, 0x2D), 0));
                    Assert.Equal(1502, BitConverter.ToInt32(SlaveEntry(slave, 0x2010, 0x25), 0));
                    // Instance 1 still holds 77.5, the value the saved file also carries.
                    Assert.Equal(77.5f, BitConverter.ToSingle(SlaveEntry(slave, 0x2000, 0x2D), 0));

                    // the file as saved, dropped on the slave, is written to it
                    form.LoadFile(Find<TreeView>(form, "treeViewFiles").Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == name), slave);
                    PumpUntil(() => BitConverter.ToSingle(SlaveEntry(slave, 0x2010, 0x2D), 0) == 75.0f);
                    Assert.Equal(75.0f, BitConverter.ToSingle(SlaveEntry(slave, 0x2010, 0x2D), 0));

                    Click(form, slave, "toolStripMenuItemSaveNonVolatile");
                    // Waits until the first byte of the entry at 0xFBF2 subindex 1 is no longer
                    // zero, then compares all four bytes.
                    PumpUntil(() => SlaveEntry(slave, 0xFBF2, 1)[0] != 0);
                    Assert.Equal(Encoding.ASCII.GetBytes("evas"), SlaveEntry(slave, 0xFBF2, 1));
                });
            }
            finally
            {
                File.Delete(Path.Combine("ConfigFiles", name));
            }
        }

        [Fact]
        public void DeviceCommandsChangeWhatTheControllerHolds()
        {
            OnSerial((form, device) =>
            {
                // Commands that take an argument read it from this text box.
                TextBox value = Find<TextBox>(form, "textBoxCommandValue");
                Click(form, device, "toolStripMenuItemReboot");
                PumpUntil(() => (string)SimValue(1, 50, 1) == "reset");
                Assert.Equal("reset", SimValue(1, 50, 1));
                Click(form, device, "toolStripMenuItemFullDefaults");
                PumpUntil(() => (int)SimValue(1, 13, 1) == 31);
                Assert.Equal(31, SimValue(1, 13, 1));

                value.Text = "2";
                Click(form, device, "toolStripMenuItemSetRmzMode");
                // Set then read: the read's log line shows the mode just set.
                Click(form, device, "toolStripMenuItemReadRmzMode");
                PumpUntil(() => Log(form).Contains("RMZ mode 2"));
                Assert.Contains(device.DeviceInfo.ModelNumber + ": RMZ mode 2", Log(form));

                value.Text = "1";
                Click(form, device, "toolStripMenuItemSafeMode");
                PumpUntil(() => (int)SimValue(0xE2, 22, 2) == 1);
                Assert.Equal(1, SimValue(0xE2, 22, 1));

                string model = device.DeviceInfo.ModelNumber;
                try
                {
                    value.Text = "PM3C1CA-BBBBBBB";
                    // The item must be available before it is clicked.
                    Assert.True(form.TreeViewer.PopUpMenu.Items["toolStripMenuItemSetModelNumber"].Available);
                    Click(form, device, "toolStripMenuItemSetModelNumber");
                    // the unlock code is set around the write and cleared after it
                    PumpUntil(() => (string)SimValue(1, 9, 1) == "PM3C1CA-BBBBBBB" && (int)SimValue(1, 15, 1) == 0);
                    Assert.Equal(0, SimValue(1, 15, 1));
                    Click(form, device, "toolStripMenuItemReadModelNumber");
                    PumpUntil(() => device.TreeNode.Text == "PM3C1CA-BBBBBBB");
                    Assert.Equal("PM3C1CA-BBBBBBB", device.TreeNode.Text);
                }
                finally
                {
                    // The first model number is restored even when an assert fails, so later tests
                    // see the model they expect.
                    device.SetModelNumber(model);
                    PumpUntil(() => (string)SimValue(1, 9, 1) == model);
                }
            });
        }

        [Fact]
        public void DrivesAreListedAndMounted()
        {
            OnSerial((form, device) =>
            {
                Click(form, device, "toolStripMenuItemGetAvailableDrives");
                PumpUntil(() => Log(form).Contains("Drives"));
                Assert.Contains("Drives sd: NotMounted, nor: Mounted, ram: NotPresent", Log(form));

                // reading a drive's status sends it the mount command
                Find<TextBox>(form, "textBoxCommandValue").Text = "ram";
                Click(form, device, "toolStripMenuItemReadDriveStatus");
                PumpUntil(() => (int)SimValue(0x66, 17, 3) == 106);
                Assert.Equal(106, SimValue(0x66, 17, 3));

                Find<TextBox>(form, "textBoxCommandValue").Text = "sd";
                Click(form, device, "toolStripMenuItemMountDrive");
                PumpUntil(() => (int)SimValue(0x66, 17, 1) == 106);
                Assert.Equal(106, SimValue(0x66, 17, 1));
                Assert.Equal(2212, device.FindParamViaCMI(0x66, 11, 1).Value.UInt16);
            });
        }

        [Fact]
        public void ValidationsListWhatTheDictionaryDoesNotDescribe()
        {
            OnSerial((form, device) =>
            {
                // Setup members 3 to 7 of DeviceSim are not in DeviceData/Setup.csv
                Click(form, device, "toolStripMenuItemValidateDataTypes");
                // One header line plus five mismatches, one for each Setup member from 3 to 7.
                PumpUntil(() => device.DeviceErrorLog.Count == 6);
                Assert.Equal("DataType Report", device.DeviceErrorLog[0]);
                Assert.All(device.DeviceErrorLog.Skip(1), line => Assert.StartsWith("Mismatch:  Setup 1 Member: ???", line));

                Click(form, device, "toolStripMenuItemValidateAccess");
                // The second report replaces the first in DeviceErrorLog, so its header is waited
                // for as well.
                PumpUntil(() => device.DeviceErrorLog.Count == 6 && device.DeviceErrorLog[0] == "Access R/W Report");
                Assert.All(device.DeviceErrorLog.Skip(1), line => Assert.StartsWith("Mismatch:  Setup 1 (131)  Member: ???", line));
                PumpUntil(() => Log(form).Contains("Access R/W Report"));
                // The report also reaches the window's log, prefixed with the model number.
                Assert.Contains(device.DeviceInfo.ModelNumber + ": Access R/W Report", Log(form));
            });
        }
    }
}
