/*
 * Builds and maintains a three-level tree of devices, classes and output rows in the RMZ mapping
 * form. A row is listed for member 0x08 of any instance of class 0x3D, 0x3E, 0x3F, 0x40 or 0x06,
 * and the user can map or unenroll it. BuildBrowser must run first: it reshapes the inherited
 * panels, wires the save buttons and the right-click menu, fills BrowserGrid from Devices, then
 * calls PollLiveData to request fresh values for each listed row. RefreshGrid rewrites each row
 * from the members' held values and uses FindMappedSlots to scan class 0xC2 on RmzDevice for rows
 * that reference the output. A double-click copies the row's zone and instance into the mapping
 * fields, which the save handlers pass on to the base form's save methods.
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
    /// Works on state inherited from RmzMappingForm (NodeList, Devices, ListedDevices,
    /// ListedClasses, DevNode, ClassNode, RmzDevice); BuildBrowser appends to ListedDevices and
    /// ListedClasses without clearing them first.
    /// </summary>
    public class RmzAlarm1MappingForm : RmzMappingForm
    {
        //********************************************************
        // BuildBrowser()
        //********************************************************
        public void BuildBrowser()
        {
            //Move Digital Outputs
            panelDigitalOutputs.Parent = panelSettings;

            //Hide Panels
            panelLimitSettings.Visible = false;
            // Only the digital output panel stays visible once it is re-parented into
            // panelSettings; the limit, sensor, analog output and panelCtSettings panels are
            // hidden.
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();

            //Attach save settings buttons
            buttonSaveMapping.Click += new EventHandler(RmzAlarm1MappingForm_SaveMapping_Click);
            // Each wrapper is attached with += to a button of the base form and forwards to the
            // matching base save method; the mapping wrappers also clear the yellow highlight that
            // BrowserGrid_DoubleClick puts on the mapping fields.
            buttonSaveSettings.Click += new EventHandler(RmzAlarm1MappingForm_SaveSettings_Click);
            buttonSaveSettingsToAll.Click += new EventHandler(RmzAlarm1MappingForm_SaveAllSettings_Click);
            buttonSaveEverything.Click += new EventHandler(RmzAlarm1MappingForm_SaveEverything_Click);

            //Tree/List event handlers
            ContextMenuStrip RightClickList = new ContextMenuStrip();
            // The item text is also the key that RightClickOptions_ItemClicked switches on, so the
            // two strings must stay identical or the click does nothing.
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
            // Attaching the menu to the whole grid means a right-click offers the unenroll action
            // for whatever rows are selected at that moment.
            BrowserGrid.ContextMenuStrip = RightClickList;

            // Builds the slot caption from the rows the caller put in NodeList. The second
            // space-separated word of each row's first cell is parsed as a number: for example,
            // second words 2 and 5 give "Slots 2,5", and a single row with 2 gives "Slot 2".
            List<int> Slots = new List<int>();
            foreach (Node SelectedNode in NodeList)
            {
                string PointField = SelectedNode[0].ToString();
                // A first cell with no space throws IndexOutOfRangeException here, and
                // Convert.ToInt16 throws if the word is not a whole number within the Int16 range.
                string SlotString = PointField.Split(' ')[1];
                int SlotValue = Convert.ToInt16(SlotString);
                Slots.Add(SlotValue);
            }
            // NodeList.Count, not Slots.Count, chooses singular or plural; the two always agree
            // because every node adds exactly one slot.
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

            //Assign to Grid
            BrowserGrid.Columns.Add(treePoint);
            // The order in which columns are added fixes the cell indexes used by every node: 0
            // point, 1 value, 2 direction, 3 algorithm, 4 function, 5 type, 6 status. RefreshGrid
            // writes by these indexes.
            BrowserGrid.Columns.Add(treeValue);
            BrowserGrid.Columns.Add(treeDirection);
            BrowserGrid.Columns.Add(treeAlgo);
            BrowserGrid.Columns.Add(treeFunction);
            BrowserGrid.Columns.Add(treeType);
            BrowserGrid.Columns.Add(treeStatus);

            // Each node gets its object as Tag (DeviceClass, ClassInfoClass or MemberDataClass),
            // so later handlers can tell the levels apart by casting Tag back.
            foreach (DeviceClass Device in Devices)
            {
                foreach (ClassInfoClass Class in Device.ClassesInfo)
                {
                    foreach (ClassDataClass Instance in Class.ClassData)
                    {
                        foreach (MemberDataClass Member in Instance.MemberData)
                        {
                            // The test needs both the class id and member 0x08 to match, so other
                            // members of the same instances, and every member of other classes,
                            // add no row.
                            if ((Instance.ClassId == 0x3D && Member.MemberId == 0x08) || (Instance.ClassId == 0x3E && Member.MemberId == 0x08) || (Instance.ClassId == 0x40 && Member.MemberId == 0x08) || 
                                (Instance.ClassId == 0x3F && Member.MemberId == 0x08) || (Instance.ClassId == 0x06 && Member.MemberId == 0x08))
                            {
                                // ListedDevices and ListedClasses ensure one node per device and
                                // per class. Because the loops finish one class before moving to
                                // the next, DevNode and ClassNode still point at the current
                                // device's and class's nodes when later members of that class
                                // match.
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
                                // The row is labelled with the owning instance's name, and cell 1
                                // shows the member's float with two decimals, e.g. 37.5 becomes
                                // "37.50"; the other cells stay empty until RefreshGrid fills
                                // them.
                                Node AttributeNode = ClassNode.Nodes.Add(Member.ParentClassInstance.Name);
                                AttributeNode[1] = "" + Member.Value.Float.ToString("F2");
                                AttributeNode.Tag = Member;
                            }
                        }
                    }
                }
            }
            foreach (Node DevNode in BrowserGrid.Nodes)
            {
                DevNode.ExpandAll();
            }
            // Polling starts only after the tree exists, because PollLiveData builds its requests
            // by walking BrowserGrid.Nodes.
            HighlightSelected();
            PollLiveData();

        }
        //********************************************************
        // RightClickOptions_ItemClicked()
        //********************************************************
        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The switch matches on the clicked item's text, so any text other than the one case
            // is ignored.
            string option = e.ClickedItem.Text;
            switch(option)
            {
                // Every selected node is passed on; UnenrollOutput skips any that is not an
                // output row whose Tag is a MemberDataClass.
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
            // Only output rows carry a MemberDataClass Tag; a device or class node yields null
            // from the cast below, so double-clicking it changes nothing.
            if (focusedNode == null || focusedNode.Tag == null)
                return;

            MemberDataClass DoubleClickedMember = focusedNode.Tag as MemberDataClass;
            if (DoubleClickedMember == null)
                return;

            // Each mapping field is overwritten, and turned light yellow, only when its text
            // differs. The highlight therefore marks exactly what the double-click changed, and
            // the save handlers set it back to white.
            if ("1 Backplane" != comboBoxBus.Text)
            {
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = Color.LightYellow;
            }

            // Instance and zone are compared as text, e.g. instance 3 is compared as "3", so a
            // field already holding "3" keeps its colour.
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
            // For each row, requests the row's own member plus members 5, 2, 1 and 20 of the same
            // instance when that instance has them; each request asks only for AttributeId.Value.
            DeviceClass Device = null;
            Cmi CmiReq;
            List<AttributeId> AttributesAsked = new List<AttributeId>();
            AttributesAsked.Add(AttributeId.Value);

            List<Cmi> LiveDataAttributes = new List<Cmi>();

            foreach (Node Row1 in BrowserGrid.Nodes)
            {
                // The top-level node's Tag is the device, and every request gathered beneath it is
                // sent through that device's ReadRandom.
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

                        //Output Function
                        if (DataMember.ParentClassInstance.FindMember(5) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 5;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }
                        //Algorithm
                        if (DataMember.ParentClassInstance.FindMember(2) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 2;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }
                        //Direction
                        if (DataMember.ParentClassInstance.FindMember(1) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 1;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }
                        //Output Type
                        if (DataMember.ParentClassInstance.FindMember(20) != null)
                        {
                            CmiReq = new Cmi();
                            CmiReq.ClassId = DataMember.ClassId;
                            CmiReq.MemberId = 20;
                            CmiReq.InstanceId = DataMember.Instance;
                            LiveDataAttributes.Add(CmiReq);
                        }

                        // A batch is sent once it exceeds 30 requests. The check runs after each
                        // row, and a row adds at most five requests, so one batch holds up to 35.
                        // For example, six full rows leave 30 and nothing is sent; the seventh row
                        // raises the count to 35 and triggers the send.
                        if (LiveDataAttributes.Count > 30) //Chunky Mode
                        {
                            Device.ReadRandom(LiveDataAttributes, AttributesAsked, new Callback(this.ResponseHandler));
                            LiveDataAttributes = new List<Cmi>();
                        }
                    }
                }
                // The remainder for this device is sent before moving to the next device, so one
                // ReadRandom call never mixes requests for two devices.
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
            // Scans every row of class 0xC2 on RmzDevice four times, each time with a different
            // triple of members: a monitor byte, a zone and an instance. A row matches when its
            // monitor byte is above zero and its zone and instance equal the arguments; an empty
            // result means no match.
            string Slots = "";
            int MappedStates = 0;
            ClassInfoClass ListClass = RmzDevice.FindClass(0xC2);
            foreach (ClassDataClass Row in ListClass.ClassData)
            {
                byte Monitor = Row.FindMember(56).Value.Byte;
                byte RefZone = Row.FindMember(57).Value.Byte;
                byte RefInst = Row.FindMember(58).Value.Byte;
                // This first triple (members 56, 57, 58) lists its matches with a trailing space
                // and no label, unlike the three labelled searches below.
                if (Monitor > 0)
                    if (RefZone == Zone && RefInst == Instance)
                    {
                        Slots += "Slot" + Row.Instance + " ";
                        // MappedStates counts matches across all four searches, so one row that
                        // matches two triples counts twice.
                        MappedStates += 1;
                    }
            }
            //Search Heat Mapping
            foreach (ClassDataClass Row in ListClass.ClassData)
            {
                byte Monitor = Row.FindMember(21).Value.Byte;
                byte RefZone = Row.FindMember(22).Value.Byte;
                byte RefInst = Row.FindMember(23).Value.Byte;
                if (Monitor > 0)
                    if (RefZone == Zone && RefInst == Instance)
                    {
                        Slots += "Slot" + Row.Instance + " (Heat DO)";
                        MappedStates += 1;
                    }
            }
            //Search Alarm 1 Mapping
            foreach (ClassDataClass Row in ListClass.ClassData)
            {
                byte Monitor = Row.FindMember(43).Value.Byte;
                byte RefZone = Row.FindMember(44).Value.Byte;
                byte RefInst = Row.FindMember(45).Value.Byte;
                if (Monitor > 0)
                    if (RefZone == Zone && RefInst == Instance)
                    {
                        Slots += "Slot" + Row.Instance + " (Alarm1)";
                        MappedStates += 1;
                    }
            }
            //Search Alarm 2 Mapping
            foreach (ClassDataClass Row in ListClass.ClassData)
            {
                byte Monitor = Row.FindMember(46).Value.Byte;
                byte RefZone = Row.FindMember(47).Value.Byte;
                byte RefInst = Row.FindMember(48).Value.Byte;
                if (Monitor > 0)
                    if (RefZone == Zone && RefInst == Instance)
                    {
                        Slots += "Slot" + Row.Instance + " (Alarm2)";
                        MappedStates += 1;
                    }
            }
            // More than one match puts a leading "!" on the result, which RefreshGrid turns into
            // "OverMapped". For example, a single Alarm1 match in row 4 returns "Slot4 (Alarm1)";
            // adding a heat match in row 2 returns "!Slot2 (Heat DO)Slot4 (Alarm1)", because the
            // heat search runs first.
            if (MappedStates > 1)
                Slots = "!" + Slots;
            return Slots;
        }
        //************************************************************************
        // RefreshGrid()
        //************************************************************************
        protected override void RefreshGrid()
        {
            // Rewrites every row from the values already held in its MemberDataClass and the
            // sibling members of the same instance; no device is queried here.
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
                        // Members 1, 2, 5 and 20 supply the enum text for the direction,
                        // algorithm, function and type cells; if a member is absent, its cell
                        // keeps its previous text.
                        Member = DataPoint.ParentClassInstance.FindMember(1);
                        if (Member != null)
                            Instance[2] = Member.Value.EnumString;
                        Member = DataPoint.ParentClassInstance.FindMember(2);
                        if (Member != null)
                            Instance[3] = Member.Value.EnumString;
                        Member = DataPoint.ParentClassInstance.FindMember(5);
                        if (Member != null)
                            Instance[4] = Member.Value.EnumString;
                        Member = DataPoint.ParentClassInstance.FindMember(20);
                        if (Member != null)
                            Instance[5] = Member.Value.EnumString;

                        // The zone comes from the member's device and the instance from the
                        // member, the same pair that BrowserGrid_DoubleClick writes into the
                        // mapping fields.
                        string MappedSlots = FindMappedSlots(DataPoint.Device.DeviceInfo.Zone, DataPoint.Instance);
                        if (MappedSlots != "")
                        {
                            // A leading "!" means two or more matches, producing e.g. "OverMapped
                            // !Slot2 (Heat DO)Slot4 (Alarm1)"; with one match the cell reads e.g.
                            // "Mapped Slot4 (Alarm1)".
                            if (MappedSlots.Contains("!"))
                                Instance[6] = "OverMapped " + MappedSlots;
                            else
                                Instance[6] = "Mapped " + MappedSlots;
                        }
                        else
                            Instance[6] = "Available";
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
            // Each selected row whose Tag is a MemberDataClass gets one WriteRandom call to its
            // own device, with three writes to its class and instance: member 5 as signed 32-bit
            // 62, member 12 as unsigned 8-bit 0, and member 6 as unsigned 8-bit 1. Device and
            // class nodes are skipped.
            foreach(Node Item in Nodes)
            {
                Talvevan.EZZone.Watbus.WatbusAttributes Attrib;
                // A new list is made for each row, so each WriteRandom call carries only that
                // output's three attributes.
                List<Talvevan.EZZone.Watbus.WatbusAttributes> AttribCollection = new List<Talvevan.EZZone.Watbus.WatbusAttributes>();
                MemberDataClass CmiMember = Item.Tag as MemberDataClass;
                if (CmiMember == null)
                    continue;
                DeviceClass TargetDevice = CmiMember.Device;
     
                //Mapping
                Attrib = new Talvevan.EZZone.Watbus.WatbusAttributes();
                Attrib.ClassId = CmiMember.ClassId;
                Attrib.Instance = CmiMember.Instance;
                Attrib.Representation = DataRepresentation.Signed32Bit;
                Attrib.MemberId = 5;
                Attrib.ValueAsLong = 62;
                AttribCollection.Add(Attrib);

                //Disable Entry
                Attrib = new Talvevan.EZZone.Watbus.WatbusAttributes();
                Attrib.ClassId = CmiMember.ClassId;
                Attrib.Instance = CmiMember.Instance;
                Attrib.Representation = DataRepresentation.Unsigned8Bit;
                Attrib.MemberId = 12;
                Attrib.ValueAsLong = 0;
                AttribCollection.Add(Attrib);

                //Map to Self Monitor
                Attrib = new Talvevan.EZZone.Watbus.WatbusAttributes();
                Attrib.ClassId = CmiMember.ClassId;
                Attrib.Instance = CmiMember.Instance;
                Attrib.Representation = DataRepresentation.Unsigned8Bit;
                Attrib.MemberId = 6;
                Attrib.ValueAsLong = 1;
                AttribCollection.Add(Attrib);
               
                // The write goes to the device that owns the output, not to RmzDevice.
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
        // RmzAlarm1MappingForm_SaveMapping_Click()
        //********************************************************
        private void RmzAlarm1MappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            // The base save runs first; only then is the double-click highlight cleared from the
            // three mapping fields.
            buttonSaveMapping_Click(sender, e);

            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }
        //********************************************************
        // RmzAlarm1MappingForm_SaveSettings_Click()
        //********************************************************
        private void RmzAlarm1MappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }
        //********************************************************
        // RmzAlarm1MappingForm_SaveAllSettings_Click()
        //********************************************************
        private void RmzAlarm1MappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            // Like the single-settings wrapper, this passes straight through and leaves the
            // mapping field colours as they are.
            buttonSaveAllSettings_Click(sender, e);
        }

        //********************************************************
        // RmzAlarm1MappingForm_SaveEverything_Click()
        //********************************************************
        private void RmzAlarm1MappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            //Mapping
            buttonSaveMapping_Click(sender, e);

            //Limit Settings
            buttonSaveSettings_Click(sender, e);

            // By this point the mapping save and then the settings save have run, the same steps
            // as the two separate buttons; the highlights are then cleared and the form closes.
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
            Close();
        }
    }
}
