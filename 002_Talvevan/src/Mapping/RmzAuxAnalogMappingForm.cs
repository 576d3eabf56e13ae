/*
 * Builds and drives a mapping browser that lists member 18 of each class 18 instance in a tree of
 * device, then class, then output row. Each row shows the value, electrical output, type,
 * function, electrical and scale limits, and mapping status. BuildBrowser sets up the analog
 * panel, wires the save buttons, right-click menu and double-click to the grid, fills the rows,
 * then calls HighlightSelected and PollLiveData. PollLiveData gathers up to nine member reads per
 * row into ReadRandom calls per device. RefreshGrid, overriding the base form, copies the cached
 * values into the cells and asks FindMappedSlots which class 194 entries of RmzDevice point at
 * each output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;

using CommonTools;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Uses the state inherited from RmzMappingForm: Devices, NodeList, RmzDevice, BrowserGrid,
    /// ListedDevices, ListedClasses, and the DevNode and ClassNode fields that serve as parent
    /// nodes while rows are added.
    /// </summary>
    public class RmzAuxAnalogMappingForm : RmzMappingForm
    {
        /// <summary>
        /// The order matters: handlers and columns come before the rows, and PollLiveData runs last
        /// because it walks the rows. Each call adds handlers and columns again with += and Add, so
        /// a second call duplicates them.
        /// </summary>
        public void BuildBrowser()
        {
            // Places the analog output panel inside the settings panel and hides the limit,
            // sensor, CT and digital output panels.
            panelAnalogOutputs.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelCtSettings.Visible = false;
            panelDigitalOutputs.Visible = false;

            RefreshSelectedDeviceName();

            buttonSaveMapping.Click += new System.EventHandler(RmzAuxAnalogMappingForm_SaveMapping_Click);
            buttonSaveSettings.Click += new System.EventHandler(RmzAuxAnalogMappingForm_SaveSettings_Click);
            buttonSaveSettingsToAll.Click += new System.EventHandler(RmzAuxAnalogMappingForm_SaveAllSettings_Click);
            buttonSaveEverything.Click += new System.EventHandler(RmzAuxAnalogMappingForm_SaveEverything_Click);

            // Build the right click options menu
            ContextMenuStrip RightClickOptions = new ContextMenuStrip();
            // The text is the key that RightClickOptions_ItemClicked switches on, so both places
            // must hold the same string.
            RightClickOptions.Items.Add("Unenroll Output from RMZ");
            RightClickOptions.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);
            BrowserGrid.Click += new EventHandler(BrowserGrid_Click);
            BrowserGrid.DoubleClick+= new EventHandler(BrowserGrid_DoubleClick);
            BrowserGrid.Location = new Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new Size(800, 400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            BrowserGrid.ContextMenuStrip = RightClickOptions;

            List<int> SlotList = new List<int>();
            foreach (Node n in NodeList)
            {
                // The second space-separated word of each NodeList entry's first cell is parsed as
                // a 16-bit integer; for example, "Slot 2" gives 2. A name with no space throws
                // IndexOutOfRangeException, and a non-numeric word throws FormatException.
                string[] nameParts = n[0].ToString().Split(' ');
                int temp = Convert.ToInt16(nameParts[1]);
                SlotList.Add(temp);
            }
            // Entries for slots 2 and 4 give "Slots 2,4", one entry gives "Slot 2", and no entries
            // give "Slot " alone.
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";
            labelSlot.Text += String.Join(",", SlotList.ToArray());

            {
                //create columns with given width in pixels and a caption for the column header
                TreeListColumn treePoint = new TreeListColumn("treePoint");
                treePoint.Width = 170;
                treePoint.Caption = "Device | Point";
                TreeListColumn treeValue = new TreeListColumn("treeValue");
                treeValue.Width = 50;
                treeValue.Caption = "User Output";
                TreeListColumn treeElecOut = new TreeListColumn("treeElecOut");
                treeElecOut.Width = 70;
                treeElecOut.Caption = "Elec. Output";
                TreeListColumn treeType = new TreeListColumn("treeType");
                treeType.Width = 80;
                treeType.Caption = "Output Type";
                TreeListColumn treeFunction = new TreeListColumn("treeFunction");
                treeFunction.Width = 80;
                treeFunction.Caption = "Function";
                TreeListColumn treeScaleLow = new TreeListColumn("treeScaleHigh");
                treeScaleLow.Width = 50;
                treeScaleLow.Caption = "Elec. Hi";
                TreeListColumn treeAnalogHigh = new TreeListColumn("treeScaleLow");
                treeAnalogHigh.Width = 50;
                treeAnalogHigh.Caption = "Elec. Lo";
                TreeListColumn treeAnalogLow = new TreeListColumn("treeScaleHigh");
                treeAnalogLow.Width = 50;
                treeAnalogLow.Caption = "Scale Hi";
                TreeListColumn treeScaleHigh = new TreeListColumn("treeScaleLow");
                treeScaleHigh.Width = 50;
                treeScaleHigh.Caption = "Scale Lo";
                TreeListColumn treeStatus = new TreeListColumn("treeStatus");
                treeStatus.Width = 160;
                treeStatus.Caption = "Mapping Status";
                // Captions and the order of Add decide what RefreshGrid writes at each index: 0
                // row name, 1 member 18, 2 member 16, 3 member 1, 4 member 2, 5 member 10 (Elec.
                // Hi), 6 member 9 (Elec. Lo), 7 member 12 (Scale Hi), 8 member 11 (Scale Lo), 9
                // mapping status.
                BrowserGrid.Columns.Add(treePoint);
                BrowserGrid.Columns.Add(treeValue);
                BrowserGrid.Columns.Add(treeElecOut);
                BrowserGrid.Columns.Add(treeType);
                BrowserGrid.Columns.Add(treeFunction);
                BrowserGrid.Columns.Add(treeScaleLow);
                BrowserGrid.Columns.Add(treeAnalogHigh);
                BrowserGrid.Columns.Add(treeAnalogLow);
                BrowserGrid.Columns.Add(treeScaleHigh);
                BrowserGrid.Columns.Add(treeStatus);
            }

            foreach (DeviceClass Device in Devices)
            {
                foreach (ClassInfoClass ThisClass in Device.ClassesInfo)
                {
                    foreach (ClassDataClass ThisInstance in ThisClass.ClassData)
                    {
                        foreach (MemberDataClass Member in ThisInstance.MemberData)
                        {
                            // Only member 18 of class 18 instances becomes a row, so each such
                            // instance adds at most one row.
                            if (ThisInstance.ClassId == 18)
                            {
                                if (Member.MemberId == 18)
                                {
                                    // Keeps one device node per device and one class node per
                                    // class. An already listed device or class leaves DevNode or
                                    // ClassNode on the node created last, and the row is added
                                    // under that node.
                                    if (!ListedDevices.Contains(Device))
                                    {
                                        ListedDevices.Add(Device);
                                        DevNode = BrowserGrid.Nodes.Add(Device.DeviceInfo.ModelNumber + "    Zone " + Device.DeviceInfo.Zone.ToString());
                                        DevNode.Tag = Device;
                                    }
                                    if (!ListedClasses.Contains(ThisClass))
                                    {
                                        ListedClasses.Add(ThisClass);
                                        ClassNode = DevNode.Nodes.Add(ThisClass.Name);
                                        ClassNode.Tag = ThisClass;
                                    }

                                    // The tag carries the MemberDataClass that every later handler
                                    // reads back from the row.
                                    Node InstanceNode = ClassNode.Nodes.Add(Member.ParentClassInstance.Name);
                                    InstanceNode[1] = Member.Value.Float.ToString("F2");
                                    InstanceNode.Tag = Member;
                                }
                            }
                        }
                    }
                }
            }

            foreach (Node Node in BrowserGrid.Nodes)
            {
                // Expanding each device node opens all its descendants, so every output row is
                // shown.
                Node.ExpandAll();
            }

            HighlightSelected();

            // Issues the first round of reads once the rows exist.
            PollLiveData();
        }

        /// <summary>
        /// The switch has a single case, so any other item text is ignored.
        /// </summary>
        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string text = e.ClickedItem.Text;
            switch (text)
            {
                case "Unenroll Output from RMZ":
                    // Uses the grid's full selection, so several outputs can be unenrolled at
                    // once.
                    UnenrollOutput(BrowserGrid.NodesSelection);
                    break;
            }

        }

        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            //Default mapping selection
            TreeListView TreeView = sender as TreeListView;
            // Device and class rows fail the MemberDataClass cast below and change nothing; a
            // double-click with no focused node also changes nothing.
            Node TreeViewNode = TreeView.FocusedNode;
            if (TreeViewNode == null || TreeViewNode.Tag == null)
            {
                //do nothing
            }
            else
            {
                MemberDataClass Member = TreeViewNode.Tag as MemberDataClass;
                if (Member != null)
                {
                    // The bus is always set to "1 Backplane", and the instance and zone come from
                    // the row. Only fields whose text actually changes turn light yellow, which
                    // the save handlers later reset to white.
                    if (comboBoxBus.Text != "1 Backplane")
                    {
                        comboBoxBus.Text = "1 Backplane";
                        comboBoxBus.BackColor = Color.LightYellow;
                    }
                    if (textBoxInstance.Text != Member.Instance.ToString())
                    {
                        // Set instance
                        textBoxInstance.Text = Member.Instance.ToString();
                        textBoxInstance.BackColor = Color.LightYellow;
                    }
                    if (textBoxZone.Text != Member.Device.DeviceInfo.Zone.ToString())
                    {
                        textBoxZone.Text = Member.Device.DeviceInfo.Zone.ToString();
                        textBoxZone.BackColor = Color.LightYellow;
                    }

                }
            }
        }

        protected override void PollLiveData()
        {

            // Ok, here we cheat. We take advantage of the fact that
            // Watbus.ReadRandom works multi-drop!

            // Create an array of Watbus.AttributeId that just
            // includes the attribute ID we want to read, in this
            // case the value as a float.

            DeviceClass Device = null;
            // For each output row, queues its own member (18), then members 3, 2, 1, 11, 12, 10, 9
            // and 16 in that order where the instance has them, so one row adds one to nine Cmis,
            // each asking only for AttributeId.Value.
            Cmi MemberCmi;
            List<AttributeId> AttributeArray = new List<AttributeId>();
            AttributeArray.Add(AttributeId.Value);
            List<Cmi> MemberList = new List<Cmi>();

            // Now iterate through each output in the tree
            // and find the device instance.

            foreach (Node CustomerNode in BrowserGrid.Nodes)
            {
                // The top-level node's tag supplies the device that receives every ReadRandom for
                // the rows beneath it.
                Device = CustomerNode.Tag as DeviceClass;
                foreach (Node DeviceNode in CustomerNode.Nodes)
                {
                    foreach (Node InstanceNode in DeviceNode.Nodes)
                    {
                        MemberDataClass Member = InstanceNode.Tag as MemberDataClass;

                        // Create Watbus.Cmi instance for the output level

                        MemberCmi = new Cmi();
                        MemberCmi.ClassId = Member.ClassId;
                        MemberCmi.MemberId = Member.MemberId;
                        MemberCmi.InstanceId = Member.Instance;
                        MemberList.Add(MemberCmi);

                        // Create Watbus.Cmi instance for member 3
                        if (Member.ParentClassInstance.FindMember(3) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 3;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // Create Watbus.Cmi instance for the function
                        if (Member.ParentClassInstance.FindMember(2) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 2;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // Create Watbus.Cmi instance for the output type
                        if (Member.ParentClassInstance.FindMember(1) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 1;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // Create Watbus.Cmi instance for the scale low
                        if (Member.ParentClassInstance.FindMember(11) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 11;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }
                        // Create Watbus.Cmi instance for the scale high
                        if (Member.ParentClassInstance.FindMember(12) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 12;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // Create Watbus.Cmi instance for the electrical high
                        if (Member.ParentClassInstance.FindMember(10) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 10;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // Create Watbus.Cmi instance for the electrical low
                        if (Member.ParentClassInstance.FindMember(9) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 9;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // Create Watbus.Cmi instance for the electrical output
                        if (Member.ParentClassInstance.FindMember(16) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 16;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // More than 30 items
                        if (MemberList.Count > 30)
                        {
                            // The count is tested after each whole row. Three full rows of nine
                            // make 27 and wait, while four make 36 and are sent, so one batch can
                            // reach 39 when a row of nine lands on a list of 30.
                            Device.ReadRandom(MemberList, AttributeArray, ResponseHandler);
                            MemberList = new List<Cmi>();
                        }
                    }
                }
                // Sends the leftover Cmis before moving to the next device node, so each
                // ReadRandom covers one device only, then starts a fresh list.
                if (MemberList.Count > 0)
                {
                    Device.ReadRandom(MemberList, AttributeArray, ResponseHandler);
                    MemberList = new List<Cmi>();
                }
            }
        }


        /// <summary>
        /// Callback given to every ReadRandom in PollLiveData; its body is empty, so this class
        /// does nothing with the replies.
        /// </summary>
        private void ResponseHandler(Transaction Trans)
        {
        }

        /// <summary>
        /// Makes a single pass over the class 194 instances of RmzDevice, using member 62 as the
        /// enable byte and members 63 and 64 as zone and instance. Each enabled match appends
        /// "Slot", the instance number and a space; for example, matches at instances 2 and 4 give
        /// "Slot2 Slot4 ". Nothing is counted, so several matches still show as plain Mapped.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            string Slots = "";
            ClassInfoClass Output = RmzDevice.FindClass(194);
            foreach (ClassDataClass output in Output.ClassData)
            {
                // No null checks are made, so every class 194 instance must have members 62, 63
                // and 64.
                byte enab = output.FindMember(62).Value.Byte;
                byte zone = output.FindMember(63).Value.Byte;
                byte inst = output.FindMember(64).Value.Byte;
                if (enab > 0)
                {
                    if (zone == Zone && inst == Instance)
                        Slots += "Slot" + output.Instance.ToString() + " ";
                }
            }
            return Slots;
        }

        /// <summary>
        /// Refills every output row from the members' cached values. Member 16 is formatted to two
        /// decimals, members 1 and 2 show their enum text, and members 10, 9, 12 and 11 show their
        /// string form. Missing members leave their cells unchanged.
        /// </summary>
        protected override void RefreshGrid()
        {
            foreach (Node Node in BrowserGrid.Nodes)
            {
                foreach (Node ClassNode in Node.Nodes)
                {
                    foreach (Node InstanceNode in ClassNode.Nodes)
                    {
                        MemberDataClass Member = InstanceNode.Tag as MemberDataClass;
                        InstanceNode[0] = Member.ParentClassInstance.Name;
                        InstanceNode[1] = Member.Value.Float.ToString("F2");
                        MemberDataClass ThisMemberData;
                        ThisMemberData = Member.ParentClassInstance.FindMember(16);
                        if (ThisMemberData != null)
                            InstanceNode[2] = ThisMemberData.Value.Float.ToString("F2");
                        ThisMemberData = Member.ParentClassInstance.FindMember(1);
                        if (ThisMemberData != null)
                            InstanceNode[3] = ThisMemberData.Value.EnumString;
                        ThisMemberData = Member.ParentClassInstance.FindMember(2);
                        if (ThisMemberData != null)
                            InstanceNode[4] = ThisMemberData.Value.EnumString;
                        ThisMemberData = Member.ParentClassInstance.FindMember(10);
                        if (ThisMemberData != null)
                            InstanceNode[5] = ThisMemberData.Value.String;
                        ThisMemberData = Member.ParentClassInstance.FindMember(9);
                        if (ThisMemberData != null)
                            InstanceNode[6] = ThisMemberData.Value.String;
                        ThisMemberData = Member.ParentClassInstance.FindMember(12);
                        if (ThisMemberData != null)
                            InstanceNode[7] = ThisMemberData.Value.String;
                        ThisMemberData = Member.ParentClassInstance.FindMember(11);
                        if (ThisMemberData != null)
                            InstanceNode[8] = ThisMemberData.Value.String;
                        // A non-empty result from FindMappedSlots, trailing space included,
                        // follows "Mapped "; an empty result shows "Available".
                        string MappedSlots = FindMappedSlots(Member.Device.DeviceInfo.Zone, Member.Instance);
                        if (MappedSlots != "")
                            InstanceNode[9] = "Mapped " + MappedSlots;
                        else
                            InstanceNode[9] = "Available";
                    }
                }
            }
            // Repaints the grid with the new cell text.
            BrowserGrid.Refresh();
        }

        /// <summary>
        /// Each selected output row gets one WriteRandom to its own device of three attributes on
        /// its class and instance: member 5 set to 62 as an enumerated value, member 12 set to 0
        /// and member 6 set to 1 as unsigned 8-bit values. Device and class rows are skipped.
        /// </summary>
        private void UnenrollOutput(NodesSelection Nodes)
        {
            foreach (Node Node in Nodes)
            {
                WatbusAttributes attribute;
                List<WatbusAttributes> attribute_list = new List<WatbusAttributes>();
                MemberDataClass Member = Node.Tag as MemberDataClass;
                if (Member == null)
                    continue;
                // The target is the member's own device, not RmzDevice.
                DeviceClass Device = Member.Device;

                attribute = new WatbusAttributes();
                attribute.ClassId = Member.ClassId;
                attribute.Instance = Member.Instance;
                attribute.Representation = DataRepresentation.EnumeratedList;
                attribute.MemberId = 5;
                attribute.ValueAsLong = 62;
                attribute_list.Add(attribute);

                attribute = new WatbusAttributes();
                attribute.ClassId = Member.ClassId;
                attribute.Instance = Member.Instance;
                attribute.Representation = DataRepresentation.Unsigned8Bit;
                attribute.MemberId = 12;
                attribute.ValueAsLong = 0;
                attribute_list.Add(attribute);

                attribute = new WatbusAttributes();
                attribute.ClassId = Member.ClassId;
                attribute.Instance = Member.Instance;
                attribute.Representation = DataRepresentation.Unsigned8Bit;
                attribute.MemberId = 6;
                attribute.ValueAsLong = 1;
                attribute_list.Add(attribute);

                Device.WriteRandom(attribute_list);
            }
        }
        
        /// <summary>
        /// Attached to the grid's Click event in BuildBrowser; the empty body means single clicks
        /// trigger nothing here.
        /// </summary>
        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After the base save, resets the three mapping fields from the yellow unsaved colour to
        /// white.
        /// </summary>
        private void RmzAuxAnalogMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        /// <summary>
        /// Hands the click straight to the base form's settings save.
        /// </summary>
        private void RmzAuxAnalogMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        /// <summary>
        /// Hands the click straight to the base form's save-to-all handler.
        /// </summary>
        private void RmzAuxAnalogMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }

        /// <summary>
        /// Saves the mapping, then the settings, clears the unsaved colours and closes the form, in
        /// that order.
        /// </summary>
        private void RmzAuxAnalogMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
            Close();
        }

    }
}
