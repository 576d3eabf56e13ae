/*
 * Builds a device, class and point grid for mapping a slot, using RML and RMU devices only. Member
 * 20 of classes 63 and 64 is listed as an output, and member 4 of classes 55, 56 and 57 as a
 * sensor input. BuildBrowser sets up the panel, slot label and six columns, fills the tree and
 * then calls PollLiveData, which sends batched reads per device. RefreshGrid fills each row from
 * the in-memory members and asks FindMappedSlots, which reads members 27 to 29 of class 194 on
 * RmzDevice, for the mapping status. Double-click sends an output's instance to the limit output
 * field, or a sensor's instance and zone to the mapping fields.
 */
using CommonTools;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Shares the base form's grid, panels and save logic with the other RMZ mapping form and
    /// overrides PollLiveData and RefreshGrid for its six columns.
    /// </summary>
    public class RmzLimitMappingForm : RmzMappingForm
    {
        //Browse to all available'
        public void BuildBrowser()
        {
            // Only the limit settings panel is placed in the settings area; the sensor, digital,
            // CT and analog panels are hidden.
            panelLimitSettings.Parent = panelSettings;
            panelSensorSettings.Visible = false;
            panelDigitalOutputs.Visible = false;
            panelCtSettings.Visible = false;
            panelAnalogOutputs.Visible = false;

            buttonSaveMapping.Click += RmzLimitMappingForm_SaveMapping_Click;
            buttonSaveSettings.Click += RmzLimitMappingForm_SaveSettings_Click;
            buttonSaveSettingsToAll.Click += RmzLimitMappingForm_SaveAllSettings_Click;
           
            // All four handlers are added with +=, so calling BuildBrowser twice would run each of
            // them twice per click.
            buttonSaveEverything.Click += RmzLimitMappingForm_SaveEverything_Click;
            //When the node is click
            BrowserGrid.Click += BrowserGrid_Click;
            //When the node is Double Clicked event
            BrowserGrid.DoubleClick += BrowserGrid_DoubleClick;
           
            BrowserGrid.Location = new System.Drawing.Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800, 400);
            // Dock Fill overrides the location and size above once layout runs.
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;


            //Create a list of slots
            List<int> Slots = new List<int>();

            //Loop through all the Nodes
            foreach (CommonTools.Node CurrentNode in NodeList)
            {
                //Description of Slot for RMZ
                string Description = CurrentNode[0] + "";
                //Assume the description is Slot 3
                string SlotInText = Description.Split(' ')[1];
                //Convert '3' into a number
                int SlotNumeric = Convert.ToInt16(SlotInText);
                //Add into a list
                Slots.Add(SlotNumeric);
            }

            //Format the text
            if (NodeList.Count > 1) labelSlot.Text = "Slots ";
            else labelSlot.Text = "Slot ";
            // This uses the same slot label rule as the other form: a single "Slot 7" gives "Slot
            // 7". A first cell without a numeric second word throws before the label is set.
            labelSlot.Text += string.Join(",", Slots.ToArray());

            //Create columns
            TreeListColumn ColPoint = new TreeListColumn("treePoint");
            ColPoint.Width = 200; ColPoint.Caption = "Device | Point";
            TreeListColumn ColValue = new TreeListColumn("treeValue");
            ColValue.Width = 120; ColValue.Caption = "Value";
            TreeListColumn ColError = new TreeListColumn("treeError");
            ColError.Width = 90; ColError.Caption = "Status";
            TreeListColumn ColSensor = new TreeListColumn("treeSensor");
            ColSensor.Width = 80; ColSensor.Caption = "Sensor Type";
            TreeListColumn ColType = new TreeListColumn("treeType");
            ColType.Width = 55; ColType.Caption = "TC Type";
            TreeListColumn ColStatus = new TreeListColumn("treeStatus");
            ColStatus.Width = 160; ColStatus.Caption = "Mapping Status";

            // Cell indices follow this add order: 0 point, 1 Value, 2 Status, 3 Sensor Type, 4 TC
            // Type, 5 Mapping Status.
            BrowserGrid.Columns.Add(ColPoint);
            BrowserGrid.Columns.Add(ColValue);
            BrowserGrid.Columns.Add(ColError);
            BrowserGrid.Columns.Add(ColSensor);
            BrowserGrid.Columns.Add(ColType);
            BrowserGrid.Columns.Add(ColStatus);


            //Go through all Devices
            foreach (DeviceClass CurrentDevice in Devices)
            {
                //Only RMLs and RMUs
                if (CurrentDevice.Type != "RML" && CurrentDevice.Type != "RMU") { continue; }
                //Go through all Class Info
                foreach (ClassInfoClass CurrentClass in CurrentDevice.ClassesInfo)
                {
                    //Limit outputs are listed by their function
                    if (CurrentClass.ClassId == 64 || CurrentClass.ClassId == 63)
                    {
                        //Go through all instances
                        foreach (ClassDataClass CurrentInstance in CurrentClass.ClassData)
                        {
                            //Go through all members
                            foreach (MemberDataClass CurrentMember in CurrentInstance.MemberData)
                            {
                                //Add only the output function
                                if (CurrentInstance.ClassId == 63 && CurrentMember.MemberId == 20 ||
                                    CurrentInstance.ClassId == 64 && CurrentMember.MemberId == 20)
                                {
                                    //If device not listed, list it
                                    if (!ListedDevices.Contains(CurrentDevice))
                                    {
                                        //Append to list
                                        ListedDevices.Add(CurrentDevice);
                                        //Add to view
                                        DevNode = BrowserGrid.Nodes.Add(CurrentDevice.DeviceInfo.ModelNumber);
                                        // Whichever branch lists a device first decides its label.
                                        // The output branch uses the model number alone, while the
                                        // sensor branch adds four spaces and the zone.
                                        DevNode.Tag = CurrentDevice;
                                    }
                                    //If class not listed, list it
                                    if (!ListedClasses.Contains(CurrentClass))
                                    {
                                        //Append to list
                                        ListedClasses.Add(CurrentClass);
                                        //Add to view
                                        ClassNode = DevNode.Nodes.Add(CurrentClass.Name);
                                        ClassNode.Tag = CurrentClass;
                                    }
                                    //Add output to view
                                    Node OutputNode = ClassNode.Nodes.Add(CurrentMember.NameWithInstance);
                                    // Output rows show the instance's member 5 in the Status cell.
                                    // The value cell is left for RefreshGrid, which writes member
                                    // 20's enum text there.
                                    OutputNode[2] = CurrentInstance.FindMember(5).Value.EnumString;
                                    OutputNode.Tag = CurrentMember;
                                }
                            }
                        }
                        // Output classes skip the sensor filter below, so each class is handled by
                        // only one of the two branches.
                        continue;
                    }
                    //Skip if temperature sensors and analog sensors are not found
                    if (CurrentClass.ClassId != 55 && CurrentClass.ClassId != 57 && CurrentClass.ClassId != 57 && CurrentClass.ClassId != 56) { continue; }
                    //Go through all instances
                    foreach (ClassDataClass CurrentInstance in CurrentClass.ClassData)
                    {
                        //Go through all memberss
                        foreach (MemberDataClass CurrentMember in CurrentInstance.MemberData)
                        {
                            //Add only if analog sensors or temp sensors
                            if (CurrentInstance.ClassId == 4 && CurrentMember.MemberId == 22 ||
                                CurrentInstance.ClassId == 55 && CurrentMember.MemberId == 4 ||
                                CurrentInstance.ClassId == 57 && CurrentMember.MemberId == 4 ||
                                CurrentInstance.ClassId == 56 && CurrentMember.MemberId == 4)
                            {
                                //If device not listed, list it
                                if (!ListedDevices.Contains(CurrentDevice))
                                {
                                    //Append to list
                                    ListedDevices.Add(CurrentDevice);
                                    //Add to view
                                    DevNode = BrowserGrid.Nodes.Add(CurrentDevice.DeviceInfo.ModelNumber + "    Zone " + CurrentDevice.DeviceInfo.Zone);
                                    // ListedDevices and ListedClasses are shared with the output
                                    // branch, so a device row made there is reused here instead of
                                    // being added twice.
                                    DevNode.Tag = CurrentDevice;
                                }
                                //If class not listed, list it
                                if (!ListedClasses.Contains(CurrentClass))
                                {
                                    //Append to list
                                    ListedClasses.Add(CurrentClass);
                                    //Add to view
                                    ClassNode = DevNode.Nodes.Add(CurrentClass.Name);
                                    ClassNode.Tag = CurrentClass;
                                }
                                //Add input to view
                                Node PointNode = ClassNode.Nodes.Add(CurrentMember.NameWithInstance);
                                // Sensor rows show member 4 as a float with two decimals and
                                // member 2 through ErrorToString in the Status cell. FindMember(2)
                                // must return a member for these classes, or reading its Value
                                // throws.
                                PointNode[1] = CurrentMember.Value.Float.ToString("F2");
                                if (CurrentInstance.ClassId == 4) PointNode[2] = ErrorToString(CurrentInstance.FindMember(2).Value.Byte);
                                if (CurrentInstance.ClassId == 55) PointNode[2] = ErrorToString(CurrentInstance.FindMember(2).Value.Byte);
                                if (CurrentInstance.ClassId == 57) PointNode[2] = ErrorToString(CurrentInstance.FindMember(2).Value.Byte);
                                if (CurrentInstance.ClassId == 56) PointNode[2] = ErrorToString(CurrentInstance.FindMember(2).Value.Byte);
                                PointNode.Tag = CurrentMember;

                            }
                        }
                    }
                }
            }
            // The tree is fully built before polling, because PollLiveData walks these rows to
            // choose its reads.
            foreach (CommonTools.Node ParentNode in BrowserGrid.Nodes)
            {
                ParentNode.ExpandAll();
            }
            HighlightSelected();
            PollLiveData();
        }

        /// <summary>
        /// Routes a double-clicked point to the form fields. Output classes 63 and 64 go to the
        /// limit output box, and every other point goes to the bus, instance and zone fields.
        /// </summary>
        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            // Get node Info
            TreeListView BrowserView;
            BrowserView = sender as TreeListView;
            Node SelectedNode;
            // Device and class rows carry tags that are not MemberDataClass, so the as-cast
            // yields null and the handler returns.
            SelectedNode = BrowserView.FocusedNode;
            if (SelectedNode == null || SelectedNode.Tag == null) return;
            MemberDataClass CurrentMember = SelectedNode.Tag as MemberDataClass;
            if (CurrentMember == null) return;

            //Limit outputs
            if (CurrentMember.ClassId == 63 || CurrentMember.ClassId == 64)
            {
                //Fill in the selected output
                textBoxLimitOutput.Text = CurrentMember.Instance.ToString();
                // Returning here leaves the bus, instance and zone fields untouched for output
                // rows.
                textBoxLimitOutput.BackColor = Color.LightYellow;
                return;
            }
            //Select Backplane to make it visible if applicable
            if (comboBoxBus.Text != "1 Backplane") { comboBoxBus.Text = "1 Backplane"; comboBoxBus.BackColor = Color.LightYellow; } 
            // Instance and zone are rewritten and turned yellow only when they differ; the mapping
            // save handler resets them to white.
            if (textBoxInstance.Text != CurrentMember.Instance+"")
            {
                //Fill in the selected instance
                textBoxInstance.Text = CurrentMember.Instance+"";
                textBoxInstance.BackColor = Color.LightYellow;
            }
            if (textBoxZone.Text != CurrentMember.Device.DeviceInfo.Zone+"")
            {
                //Fill in the selected zone
                textBoxZone.Text = CurrentMember.Device.DeviceInfo.Zone + "";
                textBoxZone.BackColor = Color.LightYellow;
            }

        }
        /// <summary>
        /// Queues four reads per point, or five for classes 63 and 64, all for the Value attribute
        /// alone. These are the point's own member, a second and a third read whose member is set
        /// to 2 and 5 only for classes 4, 55, 56 and 57, member 6 for every point, and member 5
        /// again for outputs. The tree must run device, class, point, with DeviceClass and
        /// MemberDataClass tags.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass DeviceInstance = null;
            Cmi ReadElem;
            List<AttributeId> Headers = new List<AttributeId>();
            Headers.Add(AttributeId.Value);
            List<Cmi> Random = new List<Cmi>();
            //Go through all Nodes
            foreach (CommonTools.Node ParentNode in BrowserGrid.Nodes)
            {
                DeviceInstance = ParentNode.Tag as DeviceClass;
                foreach (CommonTools.Node ChildNode in ParentNode.Nodes)
                {
                    foreach (CommonTools.Node SubChildNode in ChildNode.Nodes)
                    {
                        MemberDataClass Member = SubChildNode.Tag as MemberDataClass;

                        //Poll Value
                        ReadElem = new Cmi();
                        ReadElem.ClassId = Member.ClassId;
                        ReadElem.MemberId = Member.MemberId;
                        ReadElem.InstanceId = Member.Instance;
                        Random.Add(ReadElem);

                        //Poll Error
                        ReadElem = new Cmi();
                        ReadElem.ClassId = Member.ClassId;
                        // Classes 4, 55, 56 and 57 all take their error from member 2; the type
                        // read below likewise uses member 5 for all four.
                        if (Member.ClassId == 4) ReadElem.MemberId = 2; // Analog Sensor -> Error
                        if (Member.ClassId == 55) ReadElem.MemberId = 2; // Temp. Sensor -> Error
                        if (Member.ClassId == 57) ReadElem.MemberId = 2; // Temp. Sensor -> Error
                        if (Member.ClassId == 56) ReadElem.MemberId = 2; // Temp. Sensor -> Error
                        ReadElem.InstanceId = Member.Instance;
                        Random.Add(ReadElem);

                        //Poll Input Type
                        ReadElem = new Cmi();
                        ReadElem.ClassId = Member.ClassId;
                        if (Member.ClassId == 4) ReadElem.MemberId = 5; // Analog Sensor -> Sensor Type
                        if (Member.ClassId == 55) ReadElem.MemberId = 5; // Temp. Sensor -> Sensor Type
                        if (Member.ClassId == 57) ReadElem.MemberId = 5; // Temp. Sensor -> Sensor Type
                        if (Member.ClassId == 56) ReadElem.MemberId = 5; // Temp. Sensor -> Sensor Type
                        ReadElem.InstanceId = Member.Instance;
                        Random.Add(ReadElem);

                        //Poll TC Input Type (if it exists)
                        ReadElem = new Cmi();
                        ReadElem.ClassId = Member.ClassId;
                        // Member 6 is set for every class, and the two class checks after it
                        // assign the same value again.
                        ReadElem.MemberId = 6;
                        if (Member.ClassId == 55) ReadElem.MemberId = 6; // Temp. Sensor -> TC Type
                        if (Member.ClassId == 57) ReadElem.MemberId = 6; // Temp. Sensor -> TC Type
                        ReadElem.InstanceId = Member.Instance;
                        Random.Add(ReadElem);

                        //Poll mapped outputs
                        if (Member.ClassId == 63)
                        {
                            //Poll Input Type (if it exists)
                            ReadElem = new Cmi();
                            ReadElem.ClassId = Member.ClassId;
                            ReadElem.MemberId = 5;
                            ReadElem.InstanceId = Member.Instance;
                            Random.Add(ReadElem);
                        }
                        if (Member.ClassId == 64)
                        {
                            //Poll Input Type (if it exists)
                            ReadElem = new Cmi();
                            ReadElem.ClassId = Member.ClassId;
                            ReadElem.MemberId = 5;
                            ReadElem.InstanceId = Member.Instance;
                            Random.Add(ReadElem);
                        }

                        //Perform a read now
                        if (Random.Count > 30)
                        {
                            // A batch is sent once it passes 30 entries, so it holds at most 35
                            // because one point adds at most five. A new list keeps the one
                            // already sent unchanged.
                            DeviceInstance.ReadRandom(Random, Headers, ResponseHandler);
                            Random = new List<Cmi>();
                        }
                    }
                }
                // Remaining reads are flushed per device row, so a batch never spans two devices.
                if (Random.Count > 0)
                {
                    DeviceInstance.ReadRandom(Random, Headers, ResponseHandler);
                    Random = new List<Cmi>();
                }
            }
        }
        private void ResponseHandler(Transaction Trans)
        {
            if (Trans.State != "Success") {  return; }
        }
        /// <summary>
        /// Runs the same scan as the other mapping form but uses members 27, 28 and 29 of class 194
        /// as the mapped flag, zone and instance. Example: slot 4 with member 27 = 1, zone 2 and
        /// instance 3 matches Zone 2, Instance 3 and returns "Slot4 ".
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            string Result = "";

            //Locate RMZ
            ClassInfoClass RmzClass = RmzDevice.FindClass(194);
            //Go through all instances
            foreach (ClassDataClass Instances in RmzClass.ClassData)
            {
                byte Data = Instances.FindMember(27).Value.Byte;
                byte DataZone = Instances.FindMember(28).Value.Byte;
                byte DataInst = Instances.FindMember(29).Value.Byte;

                //Found Mapped
                if (Data > 0)
                {
                    //See if here is it
                    if (DataZone == Zone && DataInst == Instance)
                        Result += "Slot" + Instances.Instance + " ";
                }
            }
            return Result;
        }
        /// <summary>
        /// Rewrites each row from the members held in memory and then redraws. Classes 4, 55 and 57
        /// fill value, status, sensor type and TC type, while class 56 blanks the TC type cell.
        /// Classes 63 and 64 put member 20's enum text in the value cell and member 5 in Status.
        /// Members 2, 5 and 6 are read without null checks, so they must exist for these classes.
        /// </summary>
        protected override void RefreshGrid()
        {
            //For every profile found in the list
            foreach (CommonTools.Node ProfileNode in BrowserGrid.Nodes)
            {
                foreach (CommonTools.Node ClassNode in ProfileNode.Nodes)
                {
                    //Loop through inputs found in the list
                    foreach (CommonTools.Node PointNode in ClassNode.Nodes)
                    {
                        MemberDataClass Member = PointNode.Tag as MemberDataClass;

                        //Check error
                        if (Member.ClassId == 4 || Member.ClassId == 55 || Member.ClassId == 57 || Member.ClassId == 56)
                        {
                            // Only sensor classes get a float value here; output rows take their
                            // enum text further down.
                            PointNode[1] = Member.Value.Float.ToString("F2");
                        }
                        if (Member.ClassId == 4) {
                            PointNode[2] = ErrorToString(Member.ParentClassInstance.FindMember(2).Value.Byte);
                            PointNode[3] = Member.ParentClassInstance.FindMember(5).Value.EnumString;
                            PointNode[4] = Member.ParentClassInstance.FindMember(6).Value.EnumString;
                        }
                        else if (Member.ClassId == 55) {
                            PointNode[2] = ErrorToString(Member.ParentClassInstance.FindMember(2).Value.Byte);
                            PointNode[3] = Member.ParentClassInstance.FindMember(5).Value.EnumString;
                            PointNode[4] = Member.ParentClassInstance.FindMember(6).Value.EnumString;
                        }
                        else if (Member.ClassId == 57) {
                            PointNode[2] = ErrorToString(Member.ParentClassInstance.FindMember(2).Value.Byte);
                            PointNode[3] = Member.ParentClassInstance.FindMember(5).Value.EnumString;
                            PointNode[4] = Member.ParentClassInstance.FindMember(6).Value.EnumString;
                        }
                        else if (Member.ClassId == 56) {
                            PointNode[2] = ErrorToString(Member.ParentClassInstance.FindMember(2).Value.Byte);
                            PointNode[3] = Member.ParentClassInstance.FindMember(5).Value.EnumString;
                            PointNode[4] = "";
                        }
                        if (Member.ClassId == 63 || Member.ClassId == 64) {
                            PointNode[1] = Member.Value.EnumString;
                            PointNode[2] = Member.ParentClassInstance.FindMember(5).Value.EnumString;
                        }
                        // Status example: a match in slot 4 gives "Mapped Slot4 ", and no match
                        // gives "Available".
                        string MapStatus = FindMappedSlots(Member.Device.DeviceInfo.Zone, Member.Instance);
                        if (MapStatus != "") PointNode[5] = "Mapped " + MapStatus;
                        else PointNode[5] = "Available";

                    }
                }
            }
            //Redraw grid
            BrowserGrid.Refresh();
        }

        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }

        private void RmzLimitMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        private void RmzLimitMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        private void RmzLimitMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }


        private void RmzLimitMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            // The mapping is saved before the settings, and an exception from either handler
            // leaves the form open because Close is not reached.
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            Close();
        }
        /// <summary>
        /// Every value, 1 included, reaches the final return, so an input of 3 gives "3 ???".
        /// </summary>
        private string OutputTypeToString(byte OutputType)
        {
            switch (OutputType)
            {
                case 1: break;
            }
            return OutputType + " ???";
        }
    }
}
