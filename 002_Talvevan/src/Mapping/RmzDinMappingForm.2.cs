/*
 * Builds a tree grid of the points found on the devices in Devices and lets the user map them to
 * the RMZ slots listed in NodeList. BuildBrowser hides the setting panels that are not needed,
 * attaches the save and click handlers, fills the grid with device, class and point nodes, and
 * then highlights the selection and starts polling. PollLiveData sends batched reads per device.
 * RefreshGrid rewrites each point row from members 1 and 11 of the point's parent instance and
 * from the RMZ slots in class 194 whose source matches the point. The base-class fields
 * ListedDevices, ListedClasses, DevNode and ClassNode hold the grid-building state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talvevan.Mapping
{
    public class RmzDinMappingForm : RmzMappingForm
    {



        /// <summary>
        /// Reads NodeList and Devices, so both must be filled before the call. The grid must be
        /// complete before the last two calls, because PollLiveData walks BrowserGrid.Nodes.
        /// </summary>
        public void BuildBrowser()
        {

            // Moves the digital outputs panel into panelSettings, while the other setting panels
            // are hidden, so that panel is the only one shown there.
            panelDigitalOutputs.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();
            buttonSaveMapping.Click += new EventHandler(RmzDinMappingForm_SaveMapping_Click);
            buttonSaveSettings.Click += new EventHandler(RmzDinMappingForm_SaveSettings_Click);
            buttonSaveSettingsToAll.Click += new EventHandler(RmzDinMappingForm_SaveAllSettings_Click);
            buttonSaveEverything.Click += new EventHandler(RmzDinMappingForm_SaveEverything_Click);

            textBoxCycleTime.Visible = false;
            textBoxPowerScaleHigh.Visible = false;
            textBoxPowerScaleLow.Visible = false;
            labelCycleTime.Visible = false;
            labelPowerScaleHigh.Visible = false;
            labelPowerScaleLow.Visible = false;
            labelDoutSettings.Visible = false;
            buttonSaveSettings.Visible = false;


            // The menu has one item. RightClickOptions_ItemClicked matches it by its text, so the
            // caption and the case label must change together.
            ContextMenuStrip strip = new ContextMenuStrip();
            strip.Items.Add("Unenroll Output from RMZ");
            strip.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);


            BrowserGrid.Click += new EventHandler(BrowserGrid_Click);

            BrowserGrid.DoubleClick += new EventHandler(BrowserGrid_DoubleClick);

            BrowserGrid.Location = new System.Drawing.Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800, 400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            BrowserGrid.ContextMenuStrip = strip;

            // Takes the second space-separated word of each slot node's first cell as the slot
            // number, so "Slot 3" gives 3. Text with no space throws IndexOutOfRangeException, and
            // a non-numeric word throws FormatException.
            List<int> selectedSlots = new List<int>();
            foreach (CommonTools.Node n in NodeList)
            {
                string text = n[0].ToString();
                string slot = text.Split(' ')[1];
                int sloti = Convert.ToInt16(slot);
                selectedSlots.Add(sloti);

            }


            // With slots 2 and 5 selected the label reads "Slots 2,5". With one slot it reads
            // "Slot 2", and with an empty NodeList it reads "Slot ".
            if(NodeList.Count >1) labelSlot.Text = "Slots ";
            else labelSlot.Text = "Slot ";
            labelSlot.Text += string.Join(",", selectedSlots.ToArray());



            // Cell indexes follow this order: 0 point, 1 direction, 2 input state, 3 mapping
            // status. RefreshGrid writes the cells by these indexes.
            CommonTools.TreeListColumn col1 = new CommonTools.TreeListColumn("treePoint");
            col1.Width = 170;
            col1.Caption = "Device | Point";
            CommonTools.TreeListColumn col2 = new CommonTools.TreeListColumn("treeDirection");
            col2.Width = 100;
            col2.Caption = "Direction";
            CommonTools.TreeListColumn col3 = new CommonTools.TreeListColumn("treeValue");
            col3.Width = 80;
            col3.Caption = "Input State";
            CommonTools.TreeListColumn col4 = new CommonTools.TreeListColumn("treeStatus");
            col4.Width = 160;
            col4.Caption = "Mapping Status";
            BrowserGrid.Columns.Add(col1);
            BrowserGrid.Columns.Add(col2);
            BrowserGrid.Columns.Add(col3);
            BrowserGrid.Columns.Add(col4);





            foreach (DeviceClass device in Devices)
            {
                foreach (ClassInfoClass iclass in device.ClassesInfo)
                {
                    foreach (ClassDataClass dclass in iclass.ClassData)
                    {
                        foreach (MemberDataClass member in dclass.MemberData)
                        {
                            // Only member 8 of class 61 or class 6 becomes a leaf row. Other
                            // members never reach the grid.
                            if ((dclass.ClassId == 61 && member.MemberId == 8) ||
                                (dclass.ClassId == 6 && member.MemberId == 8))
                            {
                                // The lists keep device and class nodes unique. The loops finish
                                // one device and one class before moving on, so the DevNode and
                                // ClassNode created on the first match stay current for the later
                                // matches in that class.
                                if (!ListedDevices.Contains(device))
                                {
                                    ListedDevices.Add(device);
                                    DevNode = BrowserGrid.Nodes.Add(device.DeviceInfo.ModelNumber + "    Zone " + device.DeviceInfo.Zone.ToString());
                                    DevNode.Tag = device;
                                }
                                if (!ListedClasses.Contains(iclass))
                                {
                                    ListedClasses.Add(iclass);
                                    ClassNode = DevNode.Nodes.Add(iclass.Name);
                                    ClassNode.Tag = iclass;
                                }


                                CommonTools.Node node;

                                node = ClassNode.Nodes.Add(member.ParentClassInstance.Name);
                                // Cell 1 starts as the value with two decimals, so 1 shows as
                                // "1.00". RefreshGrid replaces it with member 1's enum text when
                                // that member exists.
                                node[1] = member.Value.Float.ToString("F2");
                                node.Tag = member;
                            }

                        }

                    }
                }
            }

            // Expands every device node so each leaf row is visible without clicking.
            foreach (CommonTools.Node n in BrowserGrid.Nodes)
            {
                n.ExpandAll();
            }


            HighlightSelected();


            PollLiveData();

        }


        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string sendingItem = e.ClickedItem.Text;

            switch (sendingItem)
            {
                case "Unenroll Output from RMZ":
                    // Acts on every selected node. UnenrollOutput itself skips nodes that are not
                    // points.
                    UnenrollOutput(BrowserGrid.NodesSelection);
                    break;


            }
        }

        /// <summary>
        /// Device and class rows carry a non-member Tag and are ignored. For a point row, the bus,
        /// instance and zone fields are set to the point's values. A field turns light yellow only
        /// when its text actually changed, and the save handlers reset it to white.
        /// </summary>
        void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            CommonTools.TreeListView tl = sender as CommonTools.TreeListView;
            CommonTools.Node n = tl.FocusedNode;

            if (n == null || n.Tag == null) return;
            MemberDataClass member = n.Tag as MemberDataClass;
            if (member == null) return;
            if (comboBoxBus.Text != "1 Backplane")
            {
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = Color.LightYellow;
            }


            if (textBoxInstance.Text != member.Instance.ToString())
            {
                textBoxInstance.Text = member.Instance.ToString();
                textBoxInstance.BackColor = Color.LightYellow;

            }
            if (textBoxZone.Text != member.Device.DeviceInfo.Zone.ToString())
            {
                textBoxZone.Text = member.Device.DeviceInfo.Zone.ToString();
                textBoxZone.BackColor = Color.LightYellow;
            }
        }
        /// <summary>
        /// For each point this requests the member itself, plus members 11 and 1 of the point's
        /// parent instance when they exist, all for the Value attribute. A batch is sent once it
        /// holds more than 30 entries, so with three entries per point it goes out after 11 points
        /// at 33 entries. The rest is sent at the end of each device, so a batch never mixes
        /// devices.
        /// </summary>
        protected override void PollLiveData()
        {

            DeviceClass device = null;

            Talvevan.EZZone.Watbus.Cmi cmi;
            List<Talvevan.EZZone.Watbus.AttributeId> attIds = new List<Talvevan.EZZone.Watbus.AttributeId>();
            attIds.Add(Talvevan.EZZone.Watbus.AttributeId.Value);
            List<Talvevan.EZZone.Watbus.Cmi> cmis = new List<Talvevan.EZZone.Watbus.Cmi>();
            foreach (CommonTools.Node devNode in BrowserGrid.Nodes)
            {
                // Every leaf read below goes to this device. The read for a point therefore goes
                // to the device whose node the point sits under.
                device = devNode.Tag as DeviceClass;

                foreach (CommonTools.Node classNode in devNode.Nodes)
                {
                    foreach (CommonTools.Node outputNode in classNode.Nodes)
                    {

                        MemberDataClass mem1 = outputNode.Tag as MemberDataClass;

                        cmi = new Talvevan.EZZone.Watbus.Cmi();
                        cmi.ClassId = mem1.ClassId;
                        cmi.MemberId = mem1.MemberId;
                        cmi.InstanceId = mem1.Instance;

                        cmis.Add(cmi);

                        // The extra requests reuse the point's class and instance and change only
                        // the member id.
                        if (mem1.ParentClassInstance.FindMember(11) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = mem1.ClassId;
                            cmi.MemberId = 11;
                            cmi.InstanceId = mem1.Instance;

                            cmis.Add(cmi);
                        }
                        if (mem1.ParentClassInstance.FindMember(1) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = mem1.ClassId;
                            cmi.MemberId = 1;
                            cmi.InstanceId = mem1.Instance;

                            cmis.Add(cmi);
                        }

                        if (cmis.Count > 30)
                        {
                            device.ReadRandom(cmis, attIds, new Talvevan.EZZone.Watbus.Callback(ResponseHandler));
                            cmis = new List<Talvevan.EZZone.Watbus.Cmi>();
                        }
                    }
                }
                if (cmis.Count > 0)
                {
                    device.ReadRandom(cmis, attIds, new Talvevan.EZZone.Watbus.Callback(ResponseHandler));
                    cmis = new List<Talvevan.EZZone.Watbus.Cmi>();
                }

            }
        }
        void ResponseHandler(Talvevan.EZZone.Watbus.Transaction Trans)
        {

        }
        /// <summary>
        /// Scans every instance of class 194 on the RMZ. An instance counts only when its member 21
        /// is above zero and members 22 and 23 equal the given zone and instance. If slots 2 and 4
        /// match, the result is "Slot2 Slot4 ", and the empty string means no match.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            string slots = "";
            Talvevan.EZZone.Watbus.ClassInfoClass classInfo = RmzDevice.FindClass(194);

            foreach (Talvevan.EZZone.Watbus.ClassDataClass aSlot in classInfo.ClassData)
            {
                // FindMember is used without a null check, so each instance of class 194 is
                // expected to hold members 21, 22 and 23.
                byte mappingSource = aSlot.FindMember(21).Value.Byte;
                byte sourceZone = aSlot.FindMember(22).Value.Byte;
                byte sourceInstance = aSlot.FindMember(23).Value.Byte;

                if (mappingSource > 0)
                {
                    if (sourceZone == Zone && sourceInstance == Instance)
                        slots += "Slot" + aSlot.Instance.ToString() + " ";
                }
            }

            return slots;
        }
        /// <summary>
        /// Rewrites every leaf row from the current member data without requesting anything from
        /// the device. A cell whose source member is missing keeps its earlier text.
        /// </summary>
        protected override void RefreshGrid()
        {

            foreach (CommonTools.Node dev in BrowserGrid.Nodes)
            {
                foreach (CommonTools.Node devClass in dev.Nodes)
                {
                    foreach (CommonTools.Node dIn in devClass.Nodes)
                    {
                        MemberDataClass mem = dIn.Tag as MemberDataClass;

                        dIn[0] = mem.ParentClassInstance.Name;
                        MemberDataClass tempMem;

                        tempMem = mem.ParentClassInstance.FindMember(1);
                        if (tempMem != null) dIn[1] = tempMem.Value.EnumString;

                        tempMem = mem.ParentClassInstance.FindMember(11);
                        if (tempMem != null) dIn[2] = tempMem.Value.EnumString;



                        // Example: a point at zone 1, instance 3, mapped by slot 2 shows "Mapped
                        // Slot2 ". An unmapped point shows "Available".
                        string temp = FindMappedSlots(mem.Device.DeviceInfo.Zone, mem.Instance);
                        if (temp != "")
                            dIn[3] = "Mapped " + temp;
                        else
                            dIn[3] = "Available";
                    }
                }
            }
            // Repaints the grid after all cells are set, so the new values become visible
            // together.
            BrowserGrid.Refresh();
        }
        /// <summary>
        /// For each selected point, writes three attributes to that point's class and instance on
        /// its own device: member 5 = 62 as a float, member 12 = 0, and member 6 = 1. Each node
        /// gets a single WriteRandom call, and rows without a member tag are skipped.
        /// </summary>
        void UnenrollOutput(CommonTools.NodesSelection Nodes)
        {
            foreach (CommonTools.Node node in Nodes)
            {
                List<Talvevan.EZZone.Watbus.WatbusAttributes> watAttrs = new List<Talvevan.EZZone.Watbus.WatbusAttributes>();

                Talvevan.EZZone.Watbus.WatbusAttributes watAttr;

                MemberDataClass mem = node.Tag as MemberDataClass;
                if (mem == null) continue;
                DeviceClass device = mem.Device;

                watAttr = new Talvevan.EZZone.Watbus.WatbusAttributes();
                watAttr.ClassId = (int)mem.ClassId;
                watAttr.Instance = (int)mem.Instance;
                watAttr.Representation = Talvevan.EZZone.Watbus.DataRepresentation.WFloatT2;
                watAttr.MemberId = 5;
                watAttr.ValueAsLong = 62;
                watAttrs.Add(watAttr);

                watAttr = new Talvevan.EZZone.Watbus.WatbusAttributes();
                watAttr.ClassId = (int)mem.ClassId;
                watAttr.Instance = (int)mem.Instance;
                watAttr.Representation = Talvevan.EZZone.Watbus.DataRepresentation.WByteT;
                watAttr.MemberId = 12;
                watAttr.ValueAsLong = 0;
                watAttrs.Add(watAttr);


                watAttr = new Talvevan.EZZone.Watbus.WatbusAttributes();
                watAttr.ClassId = (int)mem.ClassId;
                watAttr.Instance = (int)mem.Instance;
                watAttr.Representation = Talvevan.EZZone.Watbus.DataRepresentation.WByteT;
                watAttr.MemberId = 6;
                watAttr.ValueAsLong = 1;
                watAttrs.Add(watAttr);
                device.WriteRandom(watAttrs);
            }

        }


        private void BrowserGrid_Click(object sender, EventArgs e)
        {



        }

        /// <summary>
        /// Runs the base mapping save and then clears the yellow change marks that the double-click
        /// handler set.
        /// </summary>
        private void RmzDinMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;

        }
        void  RmzDinMappingForm_SaveSettings_Click (object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        void RmzDinMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }

        /// <summary>
        /// Saves the mapping first and then the settings, clears the change marks, and closes the
        /// form. Nothing after Close runs any more code here.
        /// </summary>
        void RmzDinMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
            Close();
            return;

        }


    }
}
