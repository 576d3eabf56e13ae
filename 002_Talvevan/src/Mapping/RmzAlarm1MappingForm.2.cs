/*
 * Lists a device's output points in a tree grid, reads their live values, and shows which RMZ
 * slots each point is already mapped to. BuildBrowser must run first: it wires the buttons and
 * context menu and fills the tree in three levels (device, class, point), with each leaf tagged
 * with its MemberDataClass. PollLiveData and RefreshGrid both rely on that exact depth and
 * tagging. Mapping status comes from FindMappedSlots, which scans class 194 on RmzDevice, and the
 * right-click menu writes unenroll values back to the selected points' devices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonTools;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    public class RmzAlarm1MappingForm : RmzMappingForm
    {
        /// <summary>
        /// Builds the panels, handlers, columns and tree, then highlights the selection and starts
        /// a live read. The handlers are attached with +=, so calling it a second time would
        /// subscribe each one again and one click would run the save twice.
        /// </summary>
        public void BuildBrowser()
        {
            // The digital-output panel is moved under the settings panel, and the limit, sensor,
            // analog and CT panels are hidden.
            panelDigitalOutputs.Parent = panelSettings;

            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();

            buttonSaveMapping.Click += new EventHandler(RmzAlarm1MappingForm_SaveMapping_Click);
            buttonSaveSettings.Click += new EventHandler(RmzAlarm1MappingForm_SaveSettings_Click);
            buttonSaveSettingsToAll.Click += new EventHandler(RmzAlarm1MappingForm_SaveAllSettings_Click);

            buttonSaveEverything.Click += new EventHandler(RmzAlarm1MappingForm_SaveEverything_Click);

            ContextMenuStrip RightClickMenu = new ContextMenuStrip();
            // This text must match the case label in RightClickOptions_ItemClicked exactly,
            // because the handler dispatches on the clicked item's Text.
            RightClickMenu.Items.Add("Unenroll Output from RMZ");

            RightClickMenu.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);

            BrowserGrid.Click += new EventHandler(BrowserGrid_Click);
            BrowserGrid.DoubleClick += new EventHandler(BrowserGrid_DoubleClick);

            BrowserGrid.Location = new System.Drawing.Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800, 400);
            BrowserGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            BrowserGrid.ContextMenuStrip = RightClickMenu;

            // Reads a slot number from the second space-separated word of each node's first
            // column. For example, "Slot 3" splits into ["Slot","3"] and gives 3. A face with no
            // space throws IndexOutOfRangeException, and a non-numeric or out-of-range word makes
            // Convert.ToInt16 throw.
            List<int> slots = new List<int>();
            foreach (Node node in NodeList)
            {
                string Face = node[0].ToString();
                string[] Parts = Face.Split(' ');
                string SlotStr = Parts[1];
                int Slot = Convert.ToInt16(SlotStr);
                slots.Add(Slot);
            }
            // With two nodes whose slots are 2 and 5, the label reads "Slots 2,5"; with one node
            // it reads "Slot 2".
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";
            labelSlot.Text += string.Join(",", slots.ToArray());

            // add the header and specify which column it belongs to
            TreeListColumn HeaderPoint = new TreeListColumn("treePoint");
            HeaderPoint.Width = 170;
            HeaderPoint.Caption = "Device | Point";

            TreeListColumn HeaderValue = new TreeListColumn("treeValue");
            HeaderValue.Width = 50;
            HeaderValue.Caption = "% Output";

            TreeListColumn HeaderDirection = new TreeListColumn("treeDirection");
            HeaderDirection.Width = 90;
            HeaderDirection.Caption = "Direction";

            TreeListColumn Header = new TreeListColumn("treeAlgo");
            Header.Width = 100;
            Header.Caption = "Algorithm";

            TreeListColumn Header2 = new TreeListColumn("treeFunction");
            Header2.Width = 110;
            Header2.Caption = "Output Function";

            TreeListColumn HeaderType = new TreeListColumn("treeType");
            HeaderType.Width = 75;
            HeaderType.Caption = "Output Type";

            TreeListColumn HeaderStatus = new TreeListColumn("treeStatus");
            HeaderStatus.Width = 160;
            HeaderStatus.Caption = "Mapping Status";

            // The add order fixes column indexes 0 to 6, and RefreshGrid writes node[1] to node[6]
            // by those indexes. Reordering these lines would put values under the wrong headers.
            BrowserGrid.Columns.Add(HeaderPoint);
            BrowserGrid.Columns.Add(HeaderValue);
            BrowserGrid.Columns.Add(HeaderDirection);
            BrowserGrid.Columns.Add(Header);
            BrowserGrid.Columns.Add(Header2);
            BrowserGrid.Columns.Add(HeaderType);
            BrowserGrid.Columns.Add(HeaderStatus);

            foreach (DeviceClass dev in Devices)
            {
                foreach (ClassInfoClass cs in dev.ClassesInfo)
                {
                    foreach (ClassDataClass cd in cs.ClassData)
                    {
                        foreach (MemberDataClass md in cd.MemberData)
                        {
                            // Only member 8 of classes 61, 62, 63, 64 and 6 becomes a row; every
                            // other member is skipped.
                            if (
                                !(cd.ClassId == 61 && md.MemberId == 8)
                                && !(cd.ClassId == 62 && md.MemberId == 8)
                                && !(cd.ClassId == 64 && md.MemberId == 8)
                                && !(cd.ClassId == 63 && md.MemberId == 8)
                                && !(cd.ClassId == 6 && md.MemberId == 8)
                                )
                            {
                                continue;
                            }

                            // A device node is created the first time one of its members
                            // qualifies. DevNode keeps pointing at it, so the device's later
                            // classes attach under it; this works because each device's members
                            // are visited one after another.
                            if (!ListedDevices.Contains(dev))
                            {
                                ListedDevices.Add(dev);

                                DevNode = BrowserGrid.Nodes.Add(dev.DeviceInfo.ModelNumber + "    Zone " + dev.DeviceInfo.Zone.ToString());
                                DevNode.Tag = dev;
                            }

                            // A class node is created once per class in the same way. ClassNode
                            // stays current while the class's remaining members are added as
                            // leaves.
                            if (!ListedClasses.Contains(cs))
                            {
                                ListedClasses.Add(cs);

                                ClassNode = DevNode.Nodes.Add(cs.Name);
                                ClassNode.Tag = cs;
                            }

                            // Each leaf shows the parent instance name and the value to two
                            // decimals. It is tagged with its MemberDataClass, which PollLiveData,
                            // RefreshGrid, the double-click handler and UnenrollOutput all read
                            // back.
                            Node classData = ClassNode.Nodes.Add(md.ParentClassInstance.Name);
                            classData[1] = md.Value.Float.ToString("F2");
                            classData.Tag = md;
                        }
                    }
                }
            }

            foreach (Node node in BrowserGrid.Nodes)
            {
                node.ExpandAll();
            }

            HighlightSelected();

            // The initial poll runs only after the tree is complete, because it walks
            // BrowserGrid.Nodes to decide what to read.
            PollLiveData();
        }

        /// <summary>
        /// Routes the context-menu choice by its text. Unenroll acts on every selected node, and
        /// UnenrollOutput skips nodes without a MemberDataClass tag.
        /// </summary>
        void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "Unenroll Output from RMZ":
                    UnenrollOutput(BrowserGrid.NodesSelection);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Copies the double-clicked point's instance and device zone into the mapping fields and
        /// forces the bus to "1 Backplane". Only fields whose text actually changes turn light
        /// yellow, marking unsaved edits that the save handlers reset to white. Double-clicking a
        /// device or class node does nothing, because its tag is not a MemberDataClass.
        /// </summary>
        void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView view = sender as TreeListView;
            Node node = view.FocusedNode;
            if (node == null || node.Tag == null)
                return;

            MemberDataClass md = node.Tag as MemberDataClass;
            if (md == null)
                return;

            if (comboBoxBus.Text != "1 Backplane")
            {
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = Color.LightYellow;
            }

            if (textBoxInstance.Text != md.Instance.ToString())
            {
                textBoxInstance.Text = md.Instance.ToString();
                textBoxInstance.BackColor = Color.LightYellow;
            }

            if (textBoxZone.Text != md.Device.DeviceInfo.Zone.ToString())
            {
                textBoxZone.Text = md.Device.DeviceInfo.Zone.ToString();
                textBoxZone.BackColor = Color.LightYellow;
            }
        }

        /// <summary>
        /// For every leaf it queues a read of the point's own member plus members 5, 2, 1 and 20 of
        /// the same instance when they exist. Only AttributeId.Value is requested, and the reads go
        /// to the device tagged on the top-level node.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass dev = null;
            Cmi cmi;
            List<AttributeId> attributes = new List<AttributeId>();
            attributes.Add(AttributeId.Value);
            List<Cmi> cmis = new List<Cmi>();
            foreach (Node node in BrowserGrid.Nodes)
            {
                dev = node.Tag as DeviceClass;

                foreach (Node member in node.Nodes)
                {
                    foreach (Node data in member.Nodes)
                    {
                        MemberDataClass md = data.Tag as MemberDataClass;

                        cmi = new Cmi();
                        cmi.ClassId = md.ClassId;
                        cmi.MemberId = md.MemberId;
                        cmi.InstanceId = md.Instance;
                        cmis.Add(cmi);

                        if (md.ParentClassInstance.FindMember(5) != null)
                        {
                            cmi = new Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 5;
                            cmi.InstanceId = md.Instance;
                            cmis.Add(cmi);
                        }
                        if (md.ParentClassInstance.FindMember(2) != null)
                        {
                            cmi = new Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 2;
                            cmi.InstanceId = md.Instance;
                            cmis.Add(cmi);
                        }
                        if (md.ParentClassInstance.FindMember(1) != null)
                        {
                            cmi = new Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 1;
                            cmi.InstanceId = md.Instance;
                            cmis.Add(cmi);
                        }
                        if(md.ParentClassInstance.FindMember(20) != null)
                        {
                            cmi = new Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 20;
                            cmi.InstanceId = md.Instance;
                            cmis.Add(cmi);
                        }

                        // If there are more than 30 attribute data, read in blocks
                        // so a single transaction doesn't carry too much data
                        if (cmis.Count > 30)
                        {
                            dev.ReadRandom(cmis, attributes, new Callback(ResponseHandler));
                            cmis = new List<Cmi>();
                        }
                    }
                }

                // Leftover entries are sent before moving on to the next device, so one ReadRandom
                // call never mixes members from two devices.
                if (cmis.Count > 0)
                {
                    dev.ReadRandom(cmis, attributes, new Callback(ResponseHandler));
                    cmis = new List<Cmi>();
                }
            }
        }

        private void ResponseHandler(Transaction Trans)
        {
        }

        /// <summary>
        /// Finds every slot of class 194 on RmzDevice that already points at the given zone and
        /// instance. It makes four passes over the same slots, each reading a (source, zone,
        /// instance) member triple: 56-58, 21-23, 43-45 and 46-48. A source of 0 means that triple
        /// is unused.
        /// </summary>
        string FindMappedSlots(byte Zone, byte Instance)
        {
            string Slots = "";
            int Count = 0;

            // If the zone and instance matches any other
            // mapped function, output that it is already mapped
            ClassInfoClass RmzClass = RmzDevice.FindClass(194);
            foreach (ClassDataClass Alarm in RmzClass.ClassData)
            {
                byte alarmSource = Alarm.FindMember(56).Value.Byte;
                byte alarmZone = Alarm.FindMember(57).Value.Byte;
                byte alarmInstance = Alarm.FindMember(58).Value.Byte;

                // Verify it is not blank
                if (alarmSource > 0)
                {
                    // Check if it matches the device we want to map
                    if ((alarmZone == Zone) && (alarmInstance == Instance))
                    {
                        // This pass adds a plain "SlotN " entry. The Heat DO, Alarm1 and Alarm2
                        // passes instead add the suffix in parentheses with no trailing space.
                        Slots += "Slot" + Alarm.Instance.ToString() + " ";
                        Count++;
                    }
                }
            }

            // If the zone and instance matches any other
            // mapped function, output that it is already mapped
            foreach (ClassDataClass Menu in RmzClass.ClassData)
            {
                byte heatDoSource = Menu.FindMember(21).Value.Byte;
                byte heatDoZone = Menu.FindMember(22).Value.Byte;
                byte heatDoInst = Menu.FindMember(23).Value.Byte;

                // Verify it is not blank
                if (heatDoSource > 0)
                {
                    // Check if it matches the device we want to map
                    if ((heatDoZone == Zone) && (heatDoInst == Instance))
                    {
                        Slots += "Slot" + Menu.Instance.ToString() + " (Heat DO)";
                        Count++;
                    }
                }
            }

            // If the zone and instance matches any other
            // mapped function, output that it is already mapped
            foreach (ClassDataClass AlarmSource in RmzClass.ClassData)
            {
                byte alarm1Source = AlarmSource.FindMember(43).Value.Byte;
                byte alarm1SourceZone = AlarmSource.FindMember(44).Value.Byte;
                byte alarm1SourceInst = AlarmSource.FindMember(45).Value.Byte;

                // Verify it is not blank
                if (alarm1Source > 0)
                {
                    // Check if it matches the device we want to map
                    if ((alarm1SourceZone == Zone) && (alarm1SourceInst == Instance))
                    {
                        Slots += "Slot" + AlarmSource.Instance.ToString() + " (Alarm1)";
                        Count++;
                    }
                }
            }

            // If the zone and instance matches any other
            // mapped function, output that it is already mapped
            foreach (ClassDataClass AlarmSource in RmzClass.ClassData)
            {
                byte alarm2Source = AlarmSource.FindMember(46).Value.Byte;
                byte alarm2SourceZone = AlarmSource.FindMember(47).Value.Byte;
                byte alarm2SourceInst = AlarmSource.FindMember(48).Value.Byte;

                // Verify it is not blank
                if (alarm2Source > 0)
                {
                    // Check if it matches the device we want to map
                    if ((alarm2SourceZone == Zone) && (alarm2SourceInst == Instance))
                    {
                        Slots += "Slot" + AlarmSource.Instance.ToString() + " (Alarm2)";
                        Count++;
                    }
                }
            }

            // A "!" prefix marks more than one match, and RefreshGrid turns it into "OverMapped".
            // For example, zone 2, instance 4 matched by slot 1 on members 56-58 and by slot 3 on
            // members 43-45 gives "!Slot1 Slot3 (Alarm1)".
            if(Count > 1)
                Slots = "!" + Slots;
            return Slots;
        }

        /// <summary>
        /// Rewrites every leaf from the current member values. Members 1, 2, 5 and 20 of the same
        /// instance fill the direction, algorithm, function and type columns, and a column is left
        /// as it was when its member is absent. Walking three levels matches the tree BuildBrowser
        /// builds.
        /// </summary>
        protected override void RefreshGrid()
        {
            MemberDataClass md2;
            foreach (Node node in BrowserGrid.Nodes)
            {
                foreach (Node ChildNode in node.Nodes)
                {
                    foreach (Node resultNode in ChildNode.Nodes)
                    {
                        MemberDataClass md = resultNode.Tag as MemberDataClass;

                        resultNode[0] = md.ParentClassInstance.Name;
                        resultNode[1] = md.Value.Float.ToString("F2");

                        // set output direction
                        md2 = md.ParentClassInstance.FindMember(1);
                        if (md2 != null)
                            resultNode[2] = md2.Value.EnumString;

                        // set output algorithm
                        md2 = md.ParentClassInstance.FindMember(2);
                        if (md2 != null)
                            resultNode[3] = md2.Value.EnumString;

                        // set output function
                        md2 = md.ParentClassInstance.FindMember(5);
                        if (md2 != null)
                            resultNode[4] = md2.Value.EnumString;

                        // set output type
                        md2 = md.ParentClassInstance.FindMember(20);
                        if (md2 != null)
                            resultNode[5] = md2.Value.EnumString;

                        // set output mapping with live data
                        string mappedSlots = FindMappedSlots(md.Device.DeviceInfo.Zone, md.Instance);
                        // An empty result means no slot uses this zone and instance. Only
                        // FindMappedSlots adds a "!", and only when it finds two or more matches.
                        if (mappedSlots != "")
                        {
                            if (mappedSlots.Contains("!"))
                            {
                                resultNode[6] = "OverMapped " + mappedSlots;
                            }
                            else
                                resultNode[6] = "Mapped " + mappedSlots;
                        }
                        else
                            resultNode[6] = "Available";
                    }
                }
            }

            // Repaints once after all cells are set, rather than once per cell.
            BrowserGrid.Refresh();
        }

        /// <summary>
        /// For each selected point, writes three members of its own class instance in one
        /// WriteRandom call: member 5 gets 62 as UInt8, member 12 gets 0 and member 6 gets 1, both
        /// as BitEnumeration. Each node gets a fresh list, so writes for different points are never
        /// batched together.
        /// </summary>
        void UnenrollOutput(NodesSelection Nodes)
        {
            DeviceClass d;
            WatbusAttributes wa;
            foreach (Node SelectedNode in Nodes)
            {
                List<WatbusAttributes> AttribValues = new List<WatbusAttributes>();
                MemberDataClass md = SelectedNode.Tag as MemberDataClass;
                if (md == null)
                    continue;

                d = md.Device;

                // Need to set alarm source output to disabled selection
                wa = new WatbusAttributes();
                wa.ClassId = (int)md.ClassId;
                wa.Instance = (int)md.Instance;
                wa.Representation = DataRepresentation.UInt8;
                wa.MemberId = 5;
                wa.ValueAsLong = 62;
                AttribValues.Add(wa);

                // Need to set output source function to NONE
                wa = new WatbusAttributes();
                wa.ClassId = (int)md.ClassId;
                wa.Instance = (int)md.Instance;
                wa.Representation = DataRepresentation.BitEnumeration;
                wa.MemberId = 12;
                wa.ValueAsLong = 0;
                AttribValues.Add(wa);

                // Need to reset any output function tuning parameters
                wa = new WatbusAttributes();
                wa.ClassId = (int)md.ClassId;
                wa.Instance = (int)md.Instance;
                wa.Representation = DataRepresentation.BitEnumeration;
                wa.MemberId = 6;
                wa.ValueAsLong = 1;
                AttribValues.Add(wa);

                d.WriteRandom(AttribValues);
            }
        }

        private void BrowserGrid_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs the base mapping save first, then clears the yellow markers set by the double-click
        /// handler.
        /// </summary>
        private void RmzAlarm1MappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);

            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        /// <summary>
        /// Forwards to the base settings save without changing any field colours.
        /// </summary>
        private void RmzAlarm1MappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        /// <summary>
        /// Forwards to the base save-to-all handler without changing any field colours.
        /// </summary>
        private void RmzAlarm1MappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }

        /// <summary>
        /// Saves the mapping and then the settings in that order, clears the yellow markers, and
        /// closes the form. The form is closed whatever those handlers did.
        /// </summary>
        private void RmzAlarm1MappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);

            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;

            this.Close();
        }
    }
}
