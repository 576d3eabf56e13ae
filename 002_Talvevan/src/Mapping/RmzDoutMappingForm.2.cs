/*
 * Builds and drives a tree grid of digital output points for an RMZ mapping window, on top of a
 * base mapping form that supplies the panels, buttons, device lists and save logic. BuildBrowser
 * wires the buttons and context menu, fills the grid with devices, then classes, then point rows,
 * and ends by starting a live read. PollLiveData asks each device for the point value plus up to
 * four related members, and RefreshGrid writes those cached values and a mapping status into the
 * row cells. The status comes from FindMappedSlots, which scans the RMZ device's class 194
 * instances for mappings that point at a row's zone and instance. Double-clicking a row copies its
 * address into the mapping editors, and the save handlers clear the highlight they leave.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonTools;
using Talvevan.EZZone.Watbus;
using System.Linq;

namespace Talvevan.Mapping
{
    public class RmzDoutMappingForm : RmzMappingForm
    {
        /// <summary>
        /// Expected to run once per form, since each call adds another set of event handlers and
        /// another set of grid columns.
        /// </summary>
        public void BuildBrowser()
        {
            //Adjust the settings panel for DOUT
            panelDigitalOutputs.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();

            //Watch for user requests to save
            buttonSaveMapping.Click +=	new EventHandler(RmzHeatDigMappingForm_SaveMapping_Click);

            buttonSaveSettings.Click +=	new EventHandler(RmzHeatDigMappingForm_SaveSettings_Click);
            buttonSaveSettingsToAll.Click += new EventHandler(RmzHeatDigMappingForm_SaveAllSettings_Click);

            buttonSaveEverything.Click += new EventHandler(RmzHeatDigMappingForm_SaveEverything_Click);
            
            ContextMenuStrip RightClickOptions = new ContextMenuStrip();                
            // The switch in RightClickOptions_ItemClicked compares against this exact text, so
            // both strings must be changed together.
            RightClickOptions.Items.Add("Unenroll Output from RMZ");

            RightClickOptions.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);

            //Assign events
            BrowserGrid.Click += new EventHandler(BrowserGrid_Click);
            BrowserGrid.DoubleClick += new EventHandler(BrowserGrid_DoubleClick);
            BrowserGrid.Location = new Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new Size(800, 400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            BrowserGrid.ContextMenuStrip = RightClickOptions;

            // Builds the slot label from the second space-separated token of each node's first
            // cell, so "Slot 3" yields 3. Each cell must contain that token as a number, or the
            // split or the conversion throws.
            List<int> Slots = new List<int>();
            foreach (Node n in NodeList)
            {
                string s = (n[0]).ToString();
                string s2 = s.Split(' ')[1];
                int i = Convert.ToInt16(s2);
                Slots.Add(i);
            }
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";
            
            // For slots 2 and 5 the label reads "Slots 2,5".
            labelSlot.Text += String.Join(",", Slots.ToArray());

            TreeListColumn colPoint = new TreeListColumn("treePoint");
            colPoint.Width = 170;
            colPoint.Caption = "Device | Point";

            TreeListColumn colValue = new TreeListColumn("treeValue");
            colValue.Width = 50;
            colValue.Caption = "% Output";

            TreeListColumn colDirection = new TreeListColumn("treeDirection");
            colDirection.Width = 90;
            colDirection.Caption = "Direction";

            TreeListColumn colAlgorithm = new TreeListColumn("treeAlgo");
            colAlgorithm.Width = 100;
            colAlgorithm.Caption = "Algorithm";

            TreeListColumn colFunction = new TreeListColumn("treeFunction");
            colFunction.Width = 140;
            colFunction.Caption = "Output Function";

            TreeListColumn colType = new TreeListColumn("treeType");
            colType.Width = 105;
            colType.Caption = "Output Type";

            TreeListColumn colStatus = new TreeListColumn("treeStatus");
            colStatus.Width = 160;
            colStatus.Caption = "Mapping Status";

            // Column order sets the cell indexes that RefreshGrid writes: 0 point name, 1 value, 2
            // to 5 the enum members, 6 mapping status.
            BrowserGrid.Columns.Add(colPoint);
            BrowserGrid.Columns.Add(colValue);
            BrowserGrid.Columns.Add(colDirection);
            BrowserGrid.Columns.Add(colAlgorithm);
            BrowserGrid.Columns.Add(colFunction);
            BrowserGrid.Columns.Add(colType);
            BrowserGrid.Columns.Add(colStatus);

            foreach (DeviceClass dev in Devices)
            {
                foreach (ClassInfoClass ci in dev.ClassesInfo)
                {
                    foreach (ClassDataClass cd in ci.ClassData)
                    {
                        foreach (MemberDataClass md in cd.MemberData)
                        {
                            // Only member 8 of classes 61, 62, 63, 64 and 6 becomes a row. Each
                            // match yields one point row under its device and class.
                            if (cd.ClassId == 61 && md.MemberId == 8 ||
                                cd.ClassId == 62 && md.MemberId == 8 ||
                                cd.ClassId == 64 && md.MemberId == 8 ||
                                cd.ClassId == 63 && md.MemberId == 8 ||
                                cd.ClassId == 6 && md.MemberId == 8)
                            {
                                // ListedDevices and ListedClasses make sure each device and each
                                // class gets a single grid node. Because the loops nest device,
                                // then class, then member, DevNode and ClassNode still refer to
                                // the node just created when the point rows are added under them.
                                if (!ListedDevices.Contains(dev))
                                {
                                    ListedDevices.Add(dev);
                                    DevNode = BrowserGrid.Nodes.Add(dev.DeviceInfo.ModelNumber + "    Zone " + dev.DeviceInfo.Zone.ToString());
                                    DevNode.Tag = dev;
                                }

                                if (!ListedClasses.Contains(ci))
                                {
                                    ListedClasses.Add(ci);
                                    ClassNode = DevNode.Nodes.Add(ci.Name);
                                    ClassNode.Tag = ci;
                                }

                                Node pNode = ClassNode.Nodes.Add(md.ParentClassInstance.Name);
                                // Shows the cached value with two decimals, so 12.3456 is
                                // displayed as 12.35.
                                pNode[1] = md.Value.Float.ToString("F2");
                                
                                pNode.Tag = md;
                                
                            }
                        }
                    }
                }
            }
            
            // Expands every level so the point rows are visible without clicking.
            foreach (Node node in BrowserGrid.Nodes)
            {
                node.ExpandAll();
            }
            HighlightSelected();
            // Issues the first read. RefreshGrid, called through the base form, fills the
            // remaining cells.
            PollLiveData();
        }

        void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "Unenroll Output from RMZ":
                    {
                        // Acts on every selected node. UnenrollOutput skips rows that do not carry
                        // point data.
                        UnenrollOutput(BrowserGrid.NodesSelection);
                        break;
                    }
            }
        }

        /// <summary>
        /// Copies the double-clicked point's bus, instance and zone into the mapping editors. Only
        /// fields whose text actually changes turn light yellow, so the user sees what a save would
        /// alter.
        /// </summary>
        void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView tree = sender as TreeListView;
            Node focusedNode = tree.FocusedNode;
            if (focusedNode == null || focusedNode.Tag == null)
                return;
            // Device and class rows carry other Tag types and are ignored here.
            MemberDataClass md = focusedNode.Tag as MemberDataClass;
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
        /// Walks the device, class and point levels of the grid. For each point it queues a read of
        /// the point itself and of members 5, 2, 1 and 20 when its class instance has them,
        /// requesting only their Value attribute.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass dev = null;
            Cmi cm;
            List<AttributeId> ReadAttributes = new List<AttributeId>();
            ReadAttributes.Add(AttributeId.Value);

            List<Cmi> CmiList = new List<Cmi>();
                        
            foreach (Node dNode in BrowserGrid.Nodes)
            {
                // Requests are sent per device, so each device's Tag must be a DeviceClass
                // whenever it has point rows to read.
                dev = dNode.Tag as DeviceClass;
                
                foreach (Node cnn in dNode.Nodes)
                {
                    foreach (Node mNode in cnn.Nodes)
                    {
                        MemberDataClass md = mNode.Tag as MemberDataClass;

                        cm = new Cmi();
                        cm.ClassId = md.ClassId;
                        cm.MemberId = md.MemberId;
                        cm.InstanceId = md.Instance;
                        CmiList.Add(cm);

                        if (md.ParentClassInstance.FindMember(5) != null)
                        {
                            cm = new Cmi();
                            cm.ClassId = md.ClassId;
                            cm.MemberId = 5;
                            cm.InstanceId = md.Instance;
                            CmiList.Add(cm);
                        }
                        if (md.ParentClassInstance.FindMember(2) != null)
                        {
                            cm = new Cmi();
                            cm.ClassId = md.ClassId;
                            cm.MemberId = 2;
                            cm.InstanceId = md.Instance;
                            CmiList.Add(cm);
                        }
                        if (md.ParentClassInstance.FindMember(1) != null)
                        {
                            cm = new Cmi();
                            cm.ClassId = md.ClassId;
                            cm.MemberId = 1;
                            cm.InstanceId = md.Instance;
                            CmiList.Add(cm);
                        }
                        if (md.ParentClassInstance.FindMember(20) != null)
                        {
                            cm = new Cmi();
                            cm.ClassId = md.ClassId;
                            cm.MemberId = 20;
                            cm.InstanceId = md.Instance;
                            CmiList.Add(cm);
                        }                                    

                        // Sends a batch once the list passes 30 entries. A point can add up to
                        // five entries, so a batch holds 31 to 35: with all five members present,
                        // the seventh point raises the count from 30 to 35 and triggers the send.
                        if (CmiList.Count > 30)
                        {
                            dev.ReadRandom(CmiList, ReadAttributes, ResponseHandler);
                            CmiList = new List<Cmi>();
                        }

                    }
                }
                // Flushes the remainder at the end of each device, so no request list ever spans
                // two devices.
                if (CmiList.Count > 0)
                {
                    dev.ReadRandom(CmiList, ReadAttributes, ResponseHandler);
                    CmiList = new List<Cmi>();
                }
            }
        }

        private void ResponseHandler(Transaction Trans)
        {
        }

        /// <summary>
        /// Reports which slots of the RMZ device map onto the given zone and instance. It checks
        /// four member triples of every class 194 instance, each holding an enable flag, a zone and
        /// an instance: 56/57/58, 21/22/23, 43/44/45 and 46/47/48. Matches from the second, third
        /// and fourth triples are tagged Heat DO, Alarm1 and Alarm2. Every triple member must exist
        /// in each instance, or FindMember's result is dereferenced while null.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            string mapped = "";
            int count = 0;
            // The RMZ device must expose class 194 for the scan to work.
            ClassInfoClass HeatCons = RmzDevice.FindClass(194);
            ClassDataClass InstData;

            foreach (ClassDataClass inst in HeatCons.ClassData)
            {
                InstData = inst;
                byte map = InstData.FindMember(56).Value.Byte;
                byte zone = InstData.FindMember(57).Value.Byte;
                byte inst2 = InstData.FindMember(58).Value.Byte;
                // A flag of 0 ignores the triple even when its zone and instance happen to match.
                if (map > 0) // mapping on
                {
                    if (zone == Zone && inst2 == Instance)
                    {
                        mapped = mapped + "Slot" + InstData.Instance.ToString() + " ";
                        count++;
                    }
                }
            }
            foreach (ClassDataClass inst in HeatCons.ClassData)
            {
                InstData = inst;
                byte map = InstData.FindMember(21).Value.Byte;
                byte zone = InstData.FindMember(22).Value.Byte;
                byte inst2 = InstData.FindMember(23).Value.Byte;
                if (map > 0) // mapping on
                {
                    if (zone == Zone && inst2 == Instance)
                    {
                        mapped = mapped + "Slot" + InstData.Instance.ToString() + " (Heat DO)";
                        count++;
                    }
                }
            }
            foreach (ClassDataClass inst in HeatCons.ClassData)
            {
                InstData = inst;
                byte map = InstData.FindMember(43).Value.Byte;
                byte zone = InstData.FindMember(44).Value.Byte;
                byte inst2 = InstData.FindMember(45).Value.Byte;
                if (map > 0) // mapping on
                {
                    if (zone == Zone && inst2 == Instance)
                    {
                        mapped = mapped + "Slot" + InstData.Instance.ToString() + " (Alarm1)";
                        count++;
                    }
                }
            }
            foreach (ClassDataClass inst in HeatCons.ClassData)
            {
                InstData = inst;
                byte map = InstData.FindMember(46).Value.Byte;
                byte zone = InstData.FindMember(47).Value.Byte;
                byte inst2 = InstData.FindMember(48).Value.Byte;
                if (map > 0) // mapping on
                {
                    if (zone == Zone && inst2 == Instance)
                    {
                        mapped = mapped + "Slot" + InstData.Instance.ToString() + " (Alarm2)";
                        count++;
                    }
                }
            }

            // More than one match marks the point as mapped several times. For example, slot 1
            // matching on 56/57/58 and slot 4 on Alarm1 gives "!Slot1 Slot4 (Alarm1)".
            if (count > 1)
                mapped = "!" + mapped;

            return mapped;
        }

        /// <summary>
        /// Rewrites every point row from the cached member data, without reading from the devices
        /// itself. Enum members 1, 2, 5 and 20 fill the Direction, Algorithm, Output Function and
        /// Output Type cells, and a cell is left unchanged when its member is absent.
        /// </summary>
        protected override void RefreshGrid()
        {
            MemberDataClass md;

            foreach (Node dv3 in BrowserGrid.Nodes)
            {
                foreach (Node cinst in dv3.Nodes)
                {
                    foreach (Node min in cinst.Nodes)
                    {
                        // md is reassigned from the row Tag before each lookup, because the
                        // previous lookup replaced it with a sibling member.
                        md = min.Tag as MemberDataClass;
                        min[0] = md.ParentClassInstance.Name;
                        min[1] = md.Value.Float.ToString("F2");
                        md = min.Tag as MemberDataClass;
                        md = md.ParentClassInstance.FindMember(1);
                        if (md != null)
                            min[2] = md.Value.EnumString;
                        md = min.Tag as MemberDataClass;
                        md = md.ParentClassInstance.FindMember(2);
                        if (md != null)
                            min[3] = md.Value.EnumString;
                        md = min.Tag as MemberDataClass;
                        md = md.ParentClassInstance.FindMember(5);
                        if (md != null)
                            min[4] = md.Value.EnumString;
                        md = min.Tag as MemberDataClass;
                        md = md.ParentClassInstance.FindMember(20);
                        if (md != null)
                            min[5] = md.Value.EnumString;

                        md = min.Tag as MemberDataClass;

                        // Runs the full slot scan once per row, so the cost grows with rows times
                        // class 194 instances.
                        string m = FindMappedSlots(md.Device.DeviceInfo.Zone, md.Instance);

                        if (m != "")
                        {
                            // The "!" added by FindMappedSlots stays in the text, giving
                            // "OverMapped !Slot1 Slot4 (Alarm1)". An empty result shows
                            // "Available".
                            if (m.Contains("!"))
                            {
                                min[6] = "OverMapped " + m;
                            }
                            else
                                min[6] = "Mapped " + m;
                        }
                        else
                            min[6] = "Available";
                    }
                }
            }
            BrowserGrid.Refresh();
        }

        /// <summary>
        /// For each selected point, sends one WriteRandom that sets member 5 to 62 as an unsigned
        /// byte, and members 12 and 6 to 0 and 1 as signed 32-bit values.
        /// </summary>
        private void UnenrollOutput(NodesSelection Nodes)
        {
            foreach (Node node in Nodes)
            {   
                List<WatbusAttributes> WriteAttributes = new List<WatbusAttributes>();
                MemberDataClass md = node.Tag as MemberDataClass;
                if (md == null)
                    continue;
                DeviceClass dev = md.Device;
                WatbusAttributes wa = new WatbusAttributes();                
                wa.ClassId = md.ClassId;
                wa.Instance = md.Instance;
                wa.Representation = DataRepresentation.Unsigned8Bit;
                wa.MemberId = 5;
                wa.ValueAsLong = 62L;
                WriteAttributes.Add(wa);

                wa = new WatbusAttributes();
                wa.ClassId = md.ClassId;
                wa.Instance = md.Instance;
                wa.Representation = DataRepresentation.Signed32Bit;
                wa.MemberId = 12;
                wa.ValueAsLong = (long)0;
                WriteAttributes.Add(wa);

                wa = new WatbusAttributes();
                wa.ClassId = md.ClassId;
                wa.Instance = md.Instance;
                wa.Representation = DataRepresentation.Signed32Bit;
                wa.MemberId = 6;
                wa.ValueAsLong = 1L;
                WriteAttributes.Add(wa);

                // Only writes. The grid shows the change after a later read refreshes the cache.
                dev.WriteRandom(WriteAttributes);
            }
        }

        private void BrowserGrid_Click(object sender, EventArgs e)
        {

        }

        private void RmzHeatDigMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            // Resets the highlights left by the double-click handler once the mapping is saved.
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        private void RmzHeatDigMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        private void RmzHeatDigMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }

        private void RmzHeatDigMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            // The mapping is saved before the settings. The save-to-all action is not part of this
            // sequence.
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            // Change background colors
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
            Close();


        }
    }
}
