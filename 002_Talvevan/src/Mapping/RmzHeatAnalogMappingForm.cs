/*
 * Builds and maintains a three-level tree of devices, classes and output rows in the RMZ mapping
 * form for analog outputs. It lists member 0x12 of every instance of class 0x12 and lets the user
 * map or unenroll each one. BuildBrowser must be called first: it leaves only the analog output
 * panel visible, wires the save buttons and a right-click menu, fills BrowserGrid from Devices,
 * and then calls PollLiveData, which requests each row's value and related settings device by
 * device. RefreshGrid redraws each row from held member values and asks FindMappedSlots which
 * class 0xC2 rows on RmzDevice point at that output. A double-click loads the row's zone and
 * instance into the mapping fields for the base form's save methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CommonTools;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Shares ListedDevices, ListedClasses, DevNode, ClassNode, NodeList and RmzDevice with
    /// RmzMappingForm; BuildBrowser appends to the two lists without clearing them.
    /// </summary>
    public class RmzHeatAnalogMappingForm : RmzMappingForm
    {
        //********************************************************
        // BuildBrowser()
        //********************************************************
        public void BuildBrowser()
        {
            //Move Analog Outputs
            panelAnalogOutputs.Parent = panelSettings;

            //Hide Panels
            panelLimitSettings.Visible = false;
            // After re-parenting, panelAnalogOutputs is the only settings panel left visible; the
            // limit, sensor, panelCtSettings and digital output panels are hidden.
            panelSensorSettings.Visible = false;
            panelCtSettings.Visible = false;
            panelDigitalOutputs.Visible = false;

            RefreshSelectedDeviceName();

            //Attach save settings buttons
            buttonSaveMapping.Click += new EventHandler(RmzHeatAnalogMappingForm_SaveMapping_Click);
            // Each handler is added with += to a button from the base form and calls the matching
            // base save; the mapping wrappers then reset the mapping fields' yellow highlight.
            buttonSaveSettings.Click += new EventHandler(RmzHeatAnalogMappingForm_SaveSettings_Click);
            buttonSaveSettingsToAll.Click += new EventHandler(RmzHeatAnalogMappingForm_SaveAllSettings_Click);
            buttonSaveEverything.Click += new EventHandler(RmzHeatAnalogMappingForm_SaveEverything_Click);

            ContextMenuStrip RightClickList = new ContextMenuStrip();
            // This text must match the case label in RightClickOptions_ItemClicked exactly, since
            // the switch dispatches on it.
            RightClickList.Items.Add("Unenroll Output from RMZ");
            RightClickList.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);

            BrowserGrid.Click += new EventHandler(BrowserGrid_Click);
            BrowserGrid.DoubleClick += new EventHandler(BrowserGrid_DoubleClick);

            //Adding this to the control makes it non resizeable, adding it late allows resizing
            BrowserGrid.Location = new Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new Size(800, 400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            // With the menu on the grid, a right-click applies the unenroll action to the whole
            // current selection.
            BrowserGrid.ContextMenuStrip = RightClickList;

            // The caption lists the slots of the rows in NodeList: each row's first cell is split
            // on spaces and its second word parsed, so second words 1 and 3 give "Slots 1,3".
            List<int> Slots = new List<int>();
            foreach (Node SelectedNode in NodeList)
            {
                string PointField = SelectedNode[0].ToString();
                // If the cell has no space, indexing [1] throws IndexOutOfRangeException; a word
                // that is not an Int16 whole number makes Convert.ToInt16 throw.
                string SlotString = PointField.Split(' ')[1];
                int SlotValue = Convert.ToInt16(SlotString);
                Slots.Add(SlotValue);
            }
            // The wording follows NodeList.Count, which always equals Slots.Count because each
            // node adds one entry.
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";
            labelSlot.Text += String.Join(",", Slots.ToArray());

            TreeListColumn treePoint = new TreeListColumn("treePoint");
            treePoint.Width = 170;
            treePoint.Caption = "Device | Point";
            TreeListColumn treeValue = new TreeListColumn("treeValue");
            treeValue.Width = 50;
            treeValue.Caption = "% Output";
            TreeListColumn treeElecOut = new TreeListColumn("treeElecOut");
            treeElecOut.Width = 70;
            treeElecOut.Caption = "Elec. Output";
            TreeListColumn treeType = new TreeListColumn("treeType");
            treeType.Width = 80;
            treeType.Caption = "Output Type";
            TreeListColumn treeFunction = new TreeListColumn("treeFunction");
            treeFunction.Width = 80;
            treeFunction.Caption = "Function";
            TreeListColumn treeScaleHigh = new TreeListColumn("treeScaleHigh");
            treeScaleHigh.Width = 80;
            treeScaleHigh.Caption = "Electrical Hi";
            TreeListColumn treeScaleLow = new TreeListColumn("treeScaleLow");
            treeScaleLow.Width = 80;
            treeScaleLow.Caption = "Electrical Lo";
            TreeListColumn treeStatus = new TreeListColumn("treeStatus");
            treeStatus.Width = 160;
            treeStatus.Caption = "Mapping Status";

            //Assign to Grid
            BrowserGrid.Columns.Add(treePoint);
            // Adding columns in this order sets the cell indexes RefreshGrid writes to: 0 point, 1
            // value, 2 electrical output, 3 type, 4 function, 5 scale high, 6 scale low, 7 status.
            BrowserGrid.Columns.Add(treeValue);
            BrowserGrid.Columns.Add(treeElecOut);
            BrowserGrid.Columns.Add(treeType);
            BrowserGrid.Columns.Add(treeFunction);
            BrowserGrid.Columns.Add(treeScaleHigh);
            BrowserGrid.Columns.Add(treeScaleLow);
            BrowserGrid.Columns.Add(treeStatus);

            // Every node carries its object in Tag (DeviceClass, ClassInfoClass or
            // MemberDataClass) so handlers can recover the level by casting.
            foreach (DeviceClass Device in Devices)
            {
                foreach (ClassInfoClass Class in Device.ClassesInfo)
                {
                    foreach (ClassDataClass Instance in Class.ClassData)
                    {
                        foreach (MemberDataClass Member in Instance.MemberData)
                        {
                            // Only class 0x12 instances contribute, and within each only member
                            // 0x12 becomes a row.
                            if (Instance.ClassId == 0x12)
                            {
                                if (Member.MemberId == 0x12)
                                {
                                    // The tracking lists give each device and each class a single
                                    // node. Because a class's instances are all walked before the
                                    // next class, DevNode and ClassNode still refer to the current
                                    // device and class for each later match.
                                    if (!ListedDevices.Contains(Device))
                                    {
                                        ListedDevices.Add(Device);
                                        DevNode = BrowserGrid.Nodes.Add(Device.DeviceInfo.ModelNumber + "    Zone " + Device.DeviceInfo.Zone);
                                        DevNode.Tag = Device;
                                    }
                                    if (!ListedClasses.Contains(Class))
                                    {
                                        ListedClasses.Add(Class);
                                        ClassNode = DevNode.Nodes.Add(Class.Name);
                                        ClassNode.Tag = Class;
                                    }
                                    // The row takes the instance's name; cell 1 shows the member's
                                    // float with two decimals (e.g. 4 shows as "4.00"), and
                                    // RefreshGrid fills the remaining cells.
                                    Node AttributeNode = ClassNode.Nodes.Add(Member.ParentClassInstance.Name);
                                    AttributeNode[1] = "" + Member.Value.Float.ToString("F2");
                                    AttributeNode.Tag = Member;
                                }
                            }
                        }
                    }
                }
            }
            foreach (Node DevNode in BrowserGrid.Nodes)
            {
                DevNode.ExpandAll();
            }
            // PollLiveData must follow the tree build, since it collects requests from
            // BrowserGrid.Nodes.
            HighlightSelected();
            PollLiveData();
        }

        //********************************************************
        // RightClickOptions_ItemClicked()
        //********************************************************
        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only the single menu text is handled; any other item falls through the switch with
            // no effect.
            string option = e.ClickedItem.Text;
            switch (option)
            {
                // UnenrollOutput acts only on selected output rows tagged with a MemberDataClass
                // and skips other rows.
                case "Unenroll Output from RMZ": UnenrollOutput(BrowserGrid.NodesSelection); break;
            }
        }

        //********************************************************
        // BrowserGrid_DoubleClick()
        //********************************************************
        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView TreeView = sender as TreeListView;
            //Check For Top Level

            Node focusedNode = TreeView.FocusedNode;
            // Device and class nodes hold no MemberDataClass, so the cast below gives null and the
            // double-click stops there.
            if (focusedNode == null || focusedNode.Tag == null)
                return;

            MemberDataClass DoubleClickedMember = focusedNode.Tag as MemberDataClass;
            if (DoubleClickedMember == null)
                return;

            // A field is rewritten and coloured light yellow only when its text differs, so yellow
            // marks just the values this double-click changed until a save resets them to white.
            if ("1 Backplane" != comboBoxBus.Text)
            {
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = Color.LightYellow;
            }

            // Values are compared as text, so instance 7 matches a field that already reads "7"
            // and leaves it uncoloured.
            if (textBoxInstance.Text != "" + DoubleClickedMember.Instance)
            {
                textBoxInstance.Text = "" + DoubleClickedMember.Instance;
                textBoxInstance.BackColor = Color.LightYellow;
            }

            if (textBoxZone.Text != "" + DoubleClickedMember.Device.DeviceInfo.Zone)
            {
                textBoxZone.Text = "" + DoubleClickedMember.Device.DeviceInfo.Zone;
                textBoxZone.BackColor = Color.LightYellow;
            }
        }

        //********************************************************
        // Live Poll Data
        //********************************************************
        protected override void PollLiveData()
        {
            // For each row, asks for the row's own member plus members 3, 2, 1, 10, 9 and 16 of
            // the same instance when present, each request asking for AttributeId.Value only.
            DeviceClass Device = null;
            Cmi CmiReq;
            List<AttributeId> AttributesAsked = new List<AttributeId>();
            AttributesAsked.Add(AttributeId.Value);
            
            List<Cmi> LiveDataAttributes = new List<Cmi>();

            foreach (Node Row1 in BrowserGrid.Nodes)
            {
                // The device on the top-level node is the one every request under it is sent to.
                Device = Row1.Tag as DeviceClass;
                foreach (Node Row2 in Row1.Nodes)
                {
                    foreach (Node Row3 in Row2.Nodes)
                    {
                        //Live Data Input
                        MemberDataClass DataMember = Row3.Tag as MemberDataClass;
                        CmiReq = new Cmi();
                        CmiReq.ClassId = DataMember.ClassId;
                        CmiReq.MemberId = DataMember.MemberId;
                        CmiReq.InstanceId = DataMember.Instance;
                        LiveDataAttributes.Add(CmiReq);
                        if (DataMember.ParentClassInstance.FindMember(3) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 3;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }
                        //Function
                        if (DataMember.ParentClassInstance.FindMember(2) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 2;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }
                        //Output Type
                        if (DataMember.ParentClassInstance.FindMember(1) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 1;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }
                        //Scale High
                        if (DataMember.ParentClassInstance.FindMember(10) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 10;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }
                        //Scale Low
                        if (DataMember.ParentClassInstance.FindMember(9) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 9;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }
                        //Elec Out
                        if (DataMember.ParentClassInstance.FindMember(16) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 16;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }
                        // The batch is sent once it holds more than 30 requests. The check follows
                        // each row, and a row adds up to seven requests, so a batch holds at most
                        // 37: for example, 28 pending plus one full row gives 35, which triggers
                        // the send.
                        if (LiveDataAttributes.Count > 30) //Chunky Mode
                        {
                            Device.ReadRandom(LiveDataAttributes, AttributesAsked, new Callback(this.ResponseHandler));
                            LiveDataAttributes = new List<Cmi>();
                        }
                    }
                }
                // Leftover requests are flushed at the end of each device, so each ReadRandom call
                // targets only one device's rows.
                if (LiveDataAttributes.Count > 0)
                {
                    Device.ReadRandom(LiveDataAttributes, AttributesAsked, new Callback(this.ResponseHandler));
                    LiveDataAttributes = new List<Cmi>();
                }
            }
        }
        //************************************************************************
        // Response Handler()
        //************************************************************************
        private void ResponseHandler(Transaction Trans)
        {
        }
        //*******************************************************
        // FindMappedSlots()
        //*******************************************************
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            // Scans every row of class 0xC2 on RmzDevice, using only members 24, 25 and 26 as
            // monitor, zone and instance. A row matches when the monitor byte is above zero and
            // both references equal the arguments; e.g. matches in rows 3 and 7 give "Slot3 Slot7
            // ", and no match gives "".
            string Slots= "";
            ClassInfoClass ListClass = RmzDevice.FindClass(0xC2);
            foreach (ClassDataClass Row in ListClass.ClassData)
            {
                byte Monitor = Row.FindMember(24).Value.Byte;
                byte RefZone = Row.FindMember(25).Value.Byte;
                byte RefInst = Row.FindMember(26).Value.Byte;
                // The nested ifs act as one AND, so a row with monitor 0 is never listed, whatever
                // zone and instance it holds.
                if (Monitor  > 0)
                if (RefZone == Zone && RefInst == Instance)
                    Slots += "Slot" + Row.Instance + " ";
            }
            return Slots;
        }

        //************************************************************************
        // RefreshGrid()
        //************************************************************************
        protected override void RefreshGrid()
        {
            // Redraws every row from values already held in its MemberDataClass and in the other
            // members of its instance; nothing is read from the device here.
            MemberDataClass Member;
            foreach (Node device in BrowserGrid.Nodes)
            {
                foreach (Node Class in device.Nodes)
                {
                    foreach (Node Instance in Class.Nodes)
                    {
                        MemberDataClass DataPoint = Instance.Tag as MemberDataClass;
                        Instance[0] = DataPoint.ParentClassInstance.Name;
                        Instance[1] = DataPoint.Value.Float.ToString("F2");
                        // Member 16 is shown as a two-decimal float, members 1 and 2 as enum text,
                        // and members 10 and 9 as their string form; an absent member leaves the
                        // previous cell text.
                        Member = DataPoint.ParentClassInstance.FindMember(16);
                        if (Member != null)
                            Instance[2] = Member.Value.Float.ToString("F2");
                        Member = DataPoint.ParentClassInstance.FindMember(1);
                        if (Member != null)
                            Instance[3] = Member.Value.EnumString;
                        Member = DataPoint.ParentClassInstance.FindMember(2);
                        if (Member != null)
                            Instance[4] = Member.Value.EnumString;
                        Member = DataPoint.ParentClassInstance.FindMember(10);
                        if (Member != null)
                            Instance[5] = Member.Value.String;
                        Member = DataPoint.ParentClassInstance.FindMember(9);
                        if (Member != null)
                            Instance[6] = Member.Value.String;
                        // Unlike the digital form, this version has a single search and adds no
                        // "!" marker, so any number of matches shows as "Mapped" followed by the
                        // slot list.
                        string MappedSlots = FindMappedSlots(DataPoint.Device.DeviceInfo.Zone, DataPoint.Instance);
                        if (MappedSlots != "")
                            Instance[7] = "Mapped " + MappedSlots;
                        else
                            Instance[7] = "Available";

                    }
                }
            }
            BrowserGrid.Refresh();
        }
        //********************************************************
        // UnenrollOutput()
        //********************************************************
        private void UnenrollOutput(NodesSelection Nodes)
        {
            // Each selected row tagged with a MemberDataClass gets one WriteRandom call to its own
            // device, writing three members of its class and instance: 5 as signed 32-bit 62, 12
            // as unsigned 8-bit 0, and 6 as unsigned 8-bit 1. Rows with any other Tag are skipped.
            foreach (Node Item in Nodes)
            {
                WatbusAttributes Attrib;
                List<WatbusAttributes> AttribCollection = new List<WatbusAttributes>();
                MemberDataClass CmiMember = Item.Tag as MemberDataClass;
                if (CmiMember == null)
                    continue;
                DeviceClass TargetDevice = CmiMember.Device;
                
                //Mapping
                Attrib = new WatbusAttributes();
                Attrib.ClassId = CmiMember.ClassId;
                Attrib.Instance = CmiMember.Instance;
                Attrib.Representation = DataRepresentation.Signed32Bit;
                Attrib.MemberId = 5;
                Attrib.ValueAsLong = 62;
                AttribCollection.Add(Attrib);

                //Disable Entry
                Attrib = new WatbusAttributes();
                Attrib.ClassId = CmiMember.ClassId;
                Attrib.Instance = CmiMember.Instance;
                Attrib.Representation = DataRepresentation.Unsigned8Bit;
                Attrib.MemberId = 12;
                Attrib.ValueAsLong = 0;
                AttribCollection.Add(Attrib);

                //Map to Self Monitor
                Attrib = new WatbusAttributes();
                Attrib.ClassId = CmiMember.ClassId;
                Attrib.Instance = CmiMember.Instance;
                Attrib.Representation = DataRepresentation.Unsigned8Bit;
                Attrib.MemberId = 6;
                Attrib.ValueAsLong = 1;
                AttribCollection.Add(Attrib);

                // The write targets the output's own device, not RmzDevice.
                TargetDevice.WriteRandom(AttribCollection);
            }
        }

        //********************************************************
        // BrowserGrid_Click()
        //********************************************************
        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }

        //********************************************************
        // RmzHeatAnalogMappingForm_SaveMapping_Click()
        //********************************************************
        private void RmzHeatAnalogMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            //Mapping
            buttonSaveMapping_Click(sender, e);

            // These resets run after the base mapping save has returned, clearing the yellow marks
            // left by a double-click.
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        //********************************************************
        // RmzHeatAnalogMappingForm_SaveSettings_Click()
        //********************************************************
        private void RmzHeatAnalogMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            // Passes the click unchanged to the base settings save; the mapping field colours are
            // left untouched.
            buttonSaveSettings_Click(sender, e);
        }
        //********************************************************
        // RmzHeatAnalogMappingForm_SaveAllSettings_Click()
        //********************************************************
        private void RmzHeatAnalogMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            // Passes straight through to the base save-to-all handler, with no extra steps in this
            // form.
            buttonSaveAllSettings_Click(sender, e);
        }

        //********************************************************
        // RmzHeatAnalogMappingForm_SaveEverything_Click()
        //********************************************************
        private void RmzHeatAnalogMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            //Mapping
            buttonSaveMapping_Click(sender, e);

            //Limit Settings
            buttonSaveSettings_Click(sender, e);

            // Both the mapping save and the settings save have run in that order before these
            // lines, matching the two separate buttons; the highlights are then reset and the form
            // closes.
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
            Close();
        }
    }
}
