/*
 * Builds and drives a mapping browser that lists member 8 of the instances in classes 61, 62, 63,
 * 64 and 6 in a tree of device, then class, then output row, with each row's live value, settings
 * and mapping status. BuildBrowser wires the save buttons, a right-click menu and a double-click
 * handler to the grid, fills the rows, then calls HighlightSelected and PollLiveData, which queues
 * Watbus reads for each row's members. RefreshGrid overrides the base form: it copies the cached
 * member values into the cells and asks FindMappedSlots which class 194 entries of RmzDevice point
 * at each output's zone and instance. A double-click copies a row's bus, instance and zone into
 * the mapping fields, the save handlers hand off to the base form, and the menu item writes a
 * fixed set of three attributes to the selected outputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Talvevan.EZZone.Watbus;
using CommonTools;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Uses state held by RmzMappingForm: Devices, NodeList, RmzDevice, BrowserGrid, ListedDevices
    /// and ListedClasses, plus DevNode and ClassNode, which BuildBrowser uses as the current parent
    /// nodes while it adds rows.
    /// </summary>
    public class RmzAlarm2MappingForm : RmzMappingForm
    {
        /// <summary>
        /// Runs the whole setup in a fixed order: panels, handlers, menu, slot label, columns,
        /// rows, expansion, highlight, then the first poll, which needs the rows to exist. Every
        /// subscription and column is added with += or Add, so each further call adds another set
        /// of handlers and columns.
        /// </summary>
        public void BuildBrowser()
        {
            // Moves the digital output panel into the settings panel and hides the other four
            // setting panels, so only this panel's controls show there.
            panelDigitalOutputs.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();

            buttonSaveMapping.Click += new System.EventHandler(RmzAlarm2MappingForm_SaveMapping_Click);
            buttonSaveSettings.Click += new System.EventHandler(RmzAlarm2MappingForm_SaveSettings_Click);
            buttonSaveSettingsToAll.Click += new System.EventHandler(RmzAlarm2MappingForm_SaveAllSettings_Click);
            buttonSaveEverything.Click += new System.EventHandler(RmzAlarm2MappingForm_SaveEverything_Click);

            // Build the right click options menu
            ContextMenuStrip RightClickOptions = new ContextMenuStrip();
            // RightClickOptions_ItemClicked compares against this exact text, so the item text and
            // the case label must change together or the menu item does nothing.
            RightClickOptions.Items.Add("Unenroll Output from RMZ");
            RightClickOptions.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);
            BrowserGrid.Click += new EventHandler(BrowserGrid_Click);
            BrowserGrid.DoubleClick += new EventHandler(BrowserGrid_DoubleClick);
            BrowserGrid.Location = new Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new Size(800, 400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            // The menu opens over any row, including device and class rows; UnenrollOutput skips
            // those because their tags are not MemberDataClass.
            BrowserGrid.ContextMenuStrip = RightClickOptions;

            List<int> SlotList = new List<int>();
            foreach (Node n in NodeList)
            {
                // The first cell of each NodeList entry is split on spaces and its second word
                // parsed as a 16-bit integer; for example, text "Slot 3" gives 3. Text with no
                // space throws IndexOutOfRangeException, and a non-numeric second word throws
                // FormatException.
                string[] nameParts = n[0].ToString().Split(' ');
                int temp = Convert.ToInt16(nameParts[1]);
                SlotList.Add(temp);
            }
            // Entries for slots 3 and 5 give "Slots 3,5", a single entry for slot 3 gives "Slot
            // 3", and an empty NodeList leaves "Slot " with no number.
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";
            labelSlot.Text += String.Join(",", SlotList.ToArray());

            {
                TreeListColumn treePoint = new TreeListColumn("treePoint");
                treePoint.Width = 170;
                treePoint.Caption = "Device | Point";
                TreeListColumn treeValue = new TreeListColumn("treeValue");
                treeValue.Width = 50;
                treeValue.Caption = "% Output";
                TreeListColumn treeDirection = new TreeListColumn("treeDirection");
                treeDirection.Width = 90;
                treeDirection.Caption = "Direction";
                TreeListColumn treeAlgo = new TreeListColumn("treeAlgo");
                treeAlgo.Width = 100;
                treeAlgo.Caption = "Algorithm";
                TreeListColumn treeFunction = new TreeListColumn("treeFunction");
                treeFunction.Width = 110;
                treeFunction.Caption = "Output Function";
                TreeListColumn treeType = new TreeListColumn("treeType");
                treeType.Width = 75;
                treeType.Caption = "Output Type";
                TreeListColumn treeStatus = new TreeListColumn("treeStatus");
                treeStatus.Width = 160;
                treeStatus.Caption = "Mapping Status";
                // The order of Add sets the cell indexes that RefreshGrid writes: 0 row name, 1
                // value, 2 direction (member 1), 3 algorithm (member 2), 4 function (member 5), 5
                // type (member 20), 6 mapping status.
                BrowserGrid.Columns.Add(treePoint);
                BrowserGrid.Columns.Add(treeValue);
                BrowserGrid.Columns.Add(treeDirection);
                BrowserGrid.Columns.Add(treeAlgo);
                BrowserGrid.Columns.Add(treeFunction);
                BrowserGrid.Columns.Add(treeType);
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
                            // Only member 8 of instances in these five class ids becomes a row;
                            // every other member is passed over.
                            if ((ThisInstance.ClassId == 61 && Member.MemberId == 8) ||
                                (ThisInstance.ClassId == 62 && Member.MemberId == 8) ||
                                (ThisInstance.ClassId == 64 && Member.MemberId == 8) ||
                                (ThisInstance.ClassId == 63 && Member.MemberId == 8) ||
                                (ThisInstance.ClassId == 6  && Member.MemberId == 8))
                            {
                                // ListedDevices and ListedClasses keep one tree node per device
                                // and per class. When a device or class is already listed, DevNode
                                // or ClassNode still points at the node created last, and the new
                                // row goes under that node.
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

                                // The row's tag is the MemberDataClass itself; PollLiveData,
                                // RefreshGrid, the double-click handler and UnenrollOutput all
                                // read the member back from this tag.
                                Node InstanceNode = ClassNode.Nodes.Add(Member.ParentClassInstance.Name);
                                InstanceNode[1] = Member.Value.Float.ToString("F2");
                                InstanceNode.Tag = Member;
                            }
                        }
                    }
                }
            }

            foreach (Node Node in BrowserGrid.Nodes)
            {
                // ExpandAll on each device node also opens its class nodes, so every output row is
                // visible at once.
                Node.ExpandAll();
            }

            HighlightSelected();

            // Runs last, so the poll walks the rows just added.
            PollLiveData();           
        }

        /// <summary>
        /// Only the unenroll item exists; any other text falls through the switch and nothing
        /// happens.
        /// </summary>
        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string text = e.ClickedItem.Text;
            switch (text)
            {
                case "Unenroll Output from RMZ":
                    // Passes the whole selection, so several rows can be unenrolled with one
                    // click.
                    UnenrollOutput(BrowserGrid.NodesSelection);
                    break;
            }

        }

        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            //Default mapping selection
            TreeListView TreeView = sender as TreeListView;
            // Only output rows fill the fields; device and class rows fail the MemberDataClass
            // cast below and are ignored, as are double-clicks with no focused node.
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
                    // A field is written only when its value differs, and a written field turns
                    // light yellow to mark it as unsaved; the save handlers set these three fields
                    // back to white.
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
            // Walks three tree levels (device, class, output row) and queues one Cmi for the row's
            // own member, plus one for each of members 5, 2, 1 and 20 that the row's instance has,
            // so each row adds one to five Cmis.
            Cmi MemberCmi;
            List<AttributeId> AttributeArray = new List<AttributeId>();
            AttributeArray.Add(AttributeId.Value);
            List<Cmi> MemberList = new List<Cmi>();

            // Now iterate through each output in the tree
            // and find the device instance.

            foreach (Node CustomerNode in BrowserGrid.Nodes)
            {
                // The device comes from the top-level node's tag and receives every ReadRandom
                // issued for rows under that node.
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

                        // Create Watbus.Cmi instance for the output function
                        if (Member.ParentClassInstance.FindMember(5) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 5;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // Create Watbus.Cmi instance for the output algorithm
                        if (Member.ParentClassInstance.FindMember(2) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 2;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // Create Watbus.Cmi instance for the direction
                        if (Member.ParentClassInstance.FindMember(1) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 1;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // Create Watbus.Cmi instance for the output type
                        if (Member.ParentClassInstance.FindMember(20) != null)
                        {
                            MemberCmi = new Cmi();
                            MemberCmi.ClassId = Member.ClassId;
                            MemberCmi.MemberId = 20;
                            MemberCmi.InstanceId = Member.Instance;
                            MemberList.Add(MemberCmi);
                        }

                        // More than 30 items
                        if (MemberList.Count > 30)
                        {
                            // The count is checked after each whole row. With five Cmis per row,
                            // six rows make 30 and wait, while seven make 35 and are sent, so one
                            // batch can hold up to 35.
                            Device.ReadRandom(MemberList, AttributeArray, ResponseHandler);
                            MemberList = new List<Cmi>();
                        }
                    }
                }
                // Whatever remains is sent before the next device node, so one ReadRandom never
                // mixes rows from two devices, and the list starts empty again.
                if (MemberList.Count > 0)
                {
                    Device.ReadRandom(MemberList, AttributeArray, ResponseHandler);
                    MemberList = new List<Cmi>();
                }
            }
        }

        /// <summary>
        /// Callback passed to each ReadRandom in PollLiveData; its body is empty, so nothing in
        /// this class acts on the replies.
        /// </summary>
        private void ResponseHandler(Transaction Trans)
        {
        }

        /// <summary>
        /// Looks for class 194 instances of RmzDevice whose enable byte is above zero and whose
        /// zone and instance bytes equal the arguments. Four passes check the member triples (56,
        /// 57, 58), (21, 22, 23), (43, 44, 45) and (46, 47, 48), and the last three passes tag
        /// their matches Heat DO, Alarm1 and Alarm2. An empty result means no match; more than one
        /// match gets a leading "!".
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            string Slots = "";
            int MappedCount = 0;
            ClassInfoClass Output = RmzDevice.FindClass(194);
            foreach (ClassDataClass output in Output.ClassData)
            {
                // FindMember results are used without a null check, so every class 194 instance
                // must carry all twelve members read by these passes.
                byte enab = output.FindMember(56).Value.Byte;
                byte zone = output.FindMember(57).Value.Byte;
                byte inst = output.FindMember(58).Value.Byte;
                if (enab > 0)
                {
                    if (zone == Zone && inst == Instance)
                    {
                        // Only this pass appends a trailing space; the later passes add their
                        // suffix with no separator.
                        Slots += "Slot" + output.Instance.ToString() + " ";
                        MappedCount++;
                    }
                }
            }
            foreach (ClassDataClass output in Output.ClassData)
            {
                byte enab = output.FindMember(21).Value.Byte;
                byte zone = output.FindMember(22).Value.Byte;
                byte inst = output.FindMember(23).Value.Byte;
                if (enab > 0)
                {
                    if (zone == Zone && inst == Instance)
                    {
                        Slots += "Slot" + output.Instance.ToString() + " (Heat DO)";
                        MappedCount++;
                    }
                }
            }
            foreach (ClassDataClass output in Output.ClassData)
            {
                byte enab = output.FindMember(43).Value.Byte;
                byte zone = output.FindMember(44).Value.Byte;
                byte inst = output.FindMember(45).Value.Byte;
                if (enab > 0)
                {
                    if (zone == Zone && inst == Instance)
                    {
                        Slots += "Slot" + output.Instance.ToString() + " (Alarm1)";
                        MappedCount++;
                    }
                }
            }
            foreach (ClassDataClass output in Output.ClassData)
            {
                byte enab = output.FindMember(46).Value.Byte;
                byte zone = output.FindMember(47).Value.Byte;
                byte inst = output.FindMember(48).Value.Byte;
                if (enab > 0)
                {
                    if (zone == Zone && inst == Instance)
                    {
                        Slots += "Slot" + output.Instance.ToString() + " (Alarm2)";
                        MappedCount++;
                    }
                }
            }
            // Example: instance 3 matches in the first pass and instance 5 in the Alarm1 pass,
            // giving "Slot3 Slot5 (Alarm1)" with a count of 2, so the method returns "!Slot3 Slot5
            // (Alarm1)".
            if (MappedCount > 1)
                Slots = "!" + Slots;
            return Slots;
        }

        /// <summary>
        /// Rewrites every output row from the members' cached values, so the grid shows whatever
        /// the last read stored. Cells for members the instance lacks keep their earlier text.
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
                        ThisMemberData = Member.ParentClassInstance.FindMember(1);
                        if (ThisMemberData != null)
                            InstanceNode[2] = ThisMemberData.Value.EnumString;
                        ThisMemberData = Member.ParentClassInstance.FindMember(2);
                        if (ThisMemberData != null)
                            InstanceNode[3] = ThisMemberData.Value.EnumString;
                        ThisMemberData = Member.ParentClassInstance.FindMember(5);
                        if (ThisMemberData != null)
                            InstanceNode[4] = ThisMemberData.Value.EnumString;
                        ThisMemberData = Member.ParentClassInstance.FindMember(20);
                        if (ThisMemberData != null)
                            InstanceNode[5] = ThisMemberData.Value.EnumString;
                        // The device's zone and the member's instance form the key that
                        // FindMappedSlots compares with each class 194 entry.
                        string MappedSlots = FindMappedSlots(Member.Device.DeviceInfo.Zone, Member.Instance);
                        if (MappedSlots != "")
                        {
                            // check for overmapping
                            if (MappedSlots.Contains("!"))
                            {
                                // The "!" stays in the text, so the cell reads, for example,
                                // "OverMapped !Slot3 Slot5 (Alarm1)".
                                InstanceNode[6] = "OverMapped " + MappedSlots;
                            }
                            else
                                InstanceNode[6] = "Mapped " + MappedSlots;
                        }
                        else
                            InstanceNode[6] = "Available";
                    }
                }
            }
            // Redraws the grid so the new cell text appears.
            BrowserGrid.Refresh();
        }

        //First generate the attributes used to unenroll output
        //Then write the attributes to the device
        //every output has different cmis 
        private void UnenrollOutput(NodesSelection Nodes)
        {   
            // Each selected output row gets its own WriteRandom of three attributes on its class
            // and instance: member 5 set to 62 as an enumerated value, then members 12 and 6 set
            // to 0 and 1 as unsigned 8-bit values. Rows whose tag is not a MemberDataClass are
            // skipped.
            foreach (Node Node in Nodes)
            {
                WatbusAttributes attribute;
                List<WatbusAttributes> attribute_list = new List<WatbusAttributes>();
                MemberDataClass Member = Node.Tag as MemberDataClass;
                if (Member == null)
                    continue;
                // The write goes to the device that owns the member, not to RmzDevice.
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
        /// Subscribed in BuildBrowser; its body is empty, so a single click only changes the grid's
        /// own selection.
        /// </summary>
        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves through the base handler, then clears the yellow unsaved marks that the
        /// double-click handler set.
        /// </summary>
        private void RmzAlarm2MappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        /// <summary>
        /// Hands off to the base form's handler with the same arguments.
        /// </summary>
        private void RmzAlarm2MappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        private void RmzAlarm2MappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }

        /// <summary>
        /// Saves the mapping before the settings, resets the three field colours and closes the
        /// form; the save-to-all action is not part of this sequence.
        /// </summary>
        private void RmzAlarm2MappingForm_SaveEverything_Click(object sender, EventArgs e)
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
