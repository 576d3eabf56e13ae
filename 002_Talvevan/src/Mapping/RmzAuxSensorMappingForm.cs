/*
 * Lists the device points whose class and member pair is class 0x0004 with member 0x0016, or class
 * 0x0037, 0x0038 or 0x0039 with member 0x0004. The points are shown in a tree of device, class and
 * point rows, their live values are polled, and each row shows which instances of class 194 on
 * RmzDevice point at its zone and instance. BuildBrowser must run first: it arranges the panels,
 * wires the buttons, builds the columns and rows, and then starts PollLiveData. RefreshGrid later
 * copies the members' current values into the cells by column index and calls FindMappedSlots to
 * fill the status cell. Everything depends on the row Tags: a DeviceClass on device rows, a
 * ClassInfoClass on class rows and a MemberDataClass on point rows. A double-click copies a
 * point's zone and instance into the mapping fields, and the save handlers call the base form's
 * save methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using CommonTools;
using Talvevan.Watbus;
using Talvevan.EZZone.Watbus;
using RefreshClass = System.Timers.Timer;

namespace Talvevan.Mapping
{
    public class RmzAuxSensorMappingForm : RmzMappingForm
    {
        //============================================================================================================================================
        //=============================================================       Directions   ===========================================================
        //============================================================================================================================================
        public void BuildBrowser()
        {
            // The sensor panel is moved into the shared settings panel and the limit, output and
            // CT panels are hidden, so only sensor settings show on this form.
            panelSensorSettings.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelDigitalOutputs.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();

            // Handlers are attached with +=, and columns and rows are added further down, so each
            // further call of BuildBrowser attaches them again and adds columns and rows again; a
            // click would then run its handler once per call.
            buttonSaveMapping.Click += RmzAuxSensorMappingForm_SaveMapping_Click;
            buttonSaveSettings.Click += RmzAuxSensorMappingForm_SaveSettings_Click;
            buttonSaveSettingsToAll.Click += RmzAuxSensorMappingForm_SaveAllSettings_Click;
            buttonSaveEverything.Click += RmzAuxSensorMappingForm_SaveEverything_Click;
            BrowserGrid.Click += BrowserGrid_Click;
            BrowserGrid.DoubleClick += BrowserGrid_DoubleClick;

            BrowserGrid.Location = new System.Drawing.Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800,400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;


            // Each selected slot row's first cell is split on spaces and its second token parsed,
            // e.g. "Slot 12" gives 12. Text with no space throws IndexOutOfRangeException, and a
            // token that is not a number throws FormatException.
            List<int> SlotsList = new List<int>();
            foreach (Node CurrentNode in NodeList)
            {
                string NodeText = CurrentNode[0].ToString(); //slot
                string SlotText = NodeText.Split(' ')[1];
                int Slot = Convert.ToInt16(SlotText);
                SlotsList.Add(Slot);

            }

            // Two selections 3 and 7 give the label "Slots 3,7"; a single selection 3 gives "Slot
            // 3".
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";

            labelSlot.Text += String.Join(",", SlotsList.ToArray());


            // The order in which columns are added fixes the cell indexes used below and in
            // RefreshGrid: 0 point name, 1 value, 2 input error, 3 sensor type, 4 TC type, 5 scale
            // hi, 6 scale lo, 7 mapping status.
            TreeListColumn treeColumnPoint = new TreeListColumn("treePoint");
            treeColumnPoint.Width = 200;
            treeColumnPoint.Caption = "Device | Point";
            TreeListColumn treeColumnValue = new TreeListColumn("treeValue");
            treeColumnValue.Width = 50;
            treeColumnValue.Caption = "Value";
            TreeListColumn treeColumnError = new TreeListColumn("treeError");
            treeColumnError.Width = 60;
            treeColumnError.Caption = "Input Error";
            TreeListColumn treeColumnSensor = new TreeListColumn("treeSensor");
            treeColumnSensor.Width = 80;
            treeColumnSensor.Caption = "Sensor Type";
            TreeListColumn treeColumnType = new TreeListColumn("treeType");
            treeColumnType.Width = 55;
            treeColumnType.Caption = "TC Type";
            TreeListColumn treeSensorHi = new TreeListColumn("treeScaleHi");
            treeSensorHi.Width = 50;
            treeSensorHi.Caption = "Scale Hi";
            TreeListColumn treeSensorLo = new TreeListColumn("treeScaleLo");
            treeSensorLo.Width = 50;
            treeSensorLo.Caption = "Scale Lo";
            TreeListColumn treeColumnStatus = new TreeListColumn("treeStatus");
            treeColumnStatus.Width = 160;
            treeColumnStatus.Caption = "Mapping Status";
            BrowserGrid.Columns.Add(treeColumnPoint);
            BrowserGrid.Columns.Add(treeColumnValue);
            BrowserGrid.Columns.Add(treeColumnError);
            BrowserGrid.Columns.Add(treeColumnSensor);
            BrowserGrid.Columns.Add(treeColumnType);
            BrowserGrid.Columns.Add(treeSensorHi);
            BrowserGrid.Columns.Add(treeSensorLo);
            BrowserGrid.Columns.Add(treeColumnStatus);

            //----------  Load all the device points into the tree
            foreach (DeviceClass CurrentDevice in Devices)
            {
                // Walks every device, class, instance and member. Only the four class and member
                // pairs tested below become point rows, and PollLiveData and RefreshGrid rely on
                // each point row's Tag being that MemberDataClass.
                foreach (ClassInfoClass CurrentClass in CurrentDevice.ClassesInfo)
                {
                    foreach (ClassDataClass CurrentData in CurrentClass.ClassData)
                    {
                        foreach (MemberDataClass CurrentMember in CurrentData.MemberData)
                        {
                            // && binds tighter than ||, so this is four alternatives: class 0x0004
                            // with member 0x0016, or class 0x0037, 0x0039 or 0x0038 with member
                            // 0x0004.
                            if (CurrentData.ClassId == 0x0004 && CurrentMember.MemberId == 0x0016 || CurrentData.ClassId == 0x0037 && CurrentMember.MemberId == 0x0004 || CurrentData.ClassId == 0x0039 && CurrentMember.MemberId == 0x0004 || CurrentData.ClassId == 0x0038 && CurrentMember.MemberId == 0x0004)
                            {
                                //  put the devices in the nodes
                                if (!ListedDevices.Contains(CurrentDevice))
                                {
                                    // A device row is made on that device's first matching member,
                                    // and a class row on the first matching member of that class.
                                    // All instances of one class share a single class row. Later
                                    // points are added under the DevNode and ClassNode fields,
                                    // which hold the rows made last; this works because the loops
                                    // finish one class and one device before moving on.
                                    ListedDevices.Add(CurrentDevice);
                                    DevNode = BrowserGrid.Nodes.Add(CurrentDevice.DeviceInfo.ModelNumber + "    Zone " + CurrentDevice.DeviceInfo.Zone.ToString());
                                    DevNode.Tag = CurrentDevice;
                                }
                                if (!ListedClasses.Contains(CurrentClass))
                                {
                                    ListedClasses.Add(CurrentClass);
                                    ClassNode = DevNode.Nodes.Add(CurrentClass.Name);
                                    ClassNode.Tag = CurrentClass;
                                }

                                // At build time only the value and error cells are filled. The
                                // type, scale and status cells stay blank until RefreshGrid writes
                                // them.
                                Node PointNode = ClassNode.Nodes.Add(CurrentMember.NameWithInstance);

                                // The value is shown with two decimals; 23.456 shows as "23.46".
                                PointNode[1] = CurrentMember.Value.Float.ToString("F2");

                                // All four classes take their error from member 0x0002 of the same
                                // instance, as a byte passed to ErrorToString.
                                if (CurrentData.ClassId == 0x0004) PointNode[2] = ErrorToString(CurrentData.FindMember(0x0002).Value.Byte); //Analog Input
                                if (CurrentData.ClassId == 0x0037) PointNode[2] = ErrorToString(CurrentData.FindMember(0x0002).Value.Byte); //AI Sensor Error
                                if (CurrentData.ClassId == 0x0039) PointNode[2] = ErrorToString(CurrentData.FindMember(0x0002).Value.Byte); //Thermocouple Wire Temp
                                if (CurrentData.ClassId == 0x0038) PointNode[2] = ErrorToString(CurrentData.FindMember(0x0002).Value.Byte); //RTD Ohms
                                PointNode.Tag = CurrentMember;

                            }
                        }
                    }
                }
            }
            // Every device row is expanded so that all class and point rows are visible without
            // clicking.
            foreach (Node Node in BrowserGrid.Nodes)
            {
                Node.ExpandAll();
            }

            // By this point the tree is complete, so the highlight and the first poll both see
            // every point row.
            HighlightSelected();
            PollLiveData();
        }


        //============================================================================================================================================
        //===============================================  Delegates and supporting methods go here  =================================================
        //============================================================================================================================================

        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            // Device and class rows carry non-member Tags, so the as-cast gives null and a
            // double-click on them does nothing; only point rows fill the mapping fields.
            TreeListView tlv = sender as TreeListView;
            Node node = tlv.FocusedNode;
            if (node == null) return;
            if (node.Tag == null) return;
            MemberDataClass member = node.Tag as MemberDataClass;

            if (member == null) return;

            // A field is written only when its text differs, and a written field turns light
            // yellow to mark it as unsaved; the save-mapping handler turns it white again. The bus
            // is always set to "1 Backplane".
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
        /// For each point row, requests are queued for the point's own member and members 0x0002
        /// and 0x0005, then an entry for 0x0006, then 0x0012 and 0x0011 when the instance has them,
        /// and 0x000B and 0x000A only for class 0x0037. These are the members RefreshGrid later
        /// shows.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass dev = null;

            Talvevan.EZZone.Watbus.Cmi cmi;
            List<AttributeId> Attributes = new List<AttributeId>();
            // This single attribute list is passed with every batch, so only this attribute is
            // requested for every entry.
            Attributes.Add(AttributeId.Value); //First attributes always read.
            List<Cmi> cmiList = new List<Cmi>();

            foreach (Node nodeDevice in BrowserGrid.Nodes)
            {
                // dev comes from the top-level row's Tag, so every batch built inside this loop is
                // sent to that row's device.
                dev = nodeDevice.Tag as DeviceClass;
                foreach (Node nodeClass in nodeDevice.Nodes)
                {
                    foreach (Node nodeMember in nodeClass.Nodes)
                    {
                        MemberDataClass member = nodeMember.Tag as MemberDataClass;


                        // The first entry reads the point's own member, which fills the value
                        // column.
                        cmi = new Talvevan.EZZone.Watbus.Cmi();
                        cmi.ClassId = member.ClassId;
                        cmi.MemberId = member.MemberId;
                        cmi.InstanceId = member.Instance;
                        cmiList.Add(cmi);


                        cmi = new Talvevan.EZZone.Watbus.Cmi();
                        cmi.ClassId = member.ClassId;
                        if (member.ClassId == 0x0004) cmi.MemberId = 0x0002; //Analog Input
                        if (member.ClassId == 0x0037) cmi.MemberId = 0x0002; //AI Sensor Error
                        if (member.ClassId == 0x0039) cmi.MemberId = 0x0002; //Thermocouple Wire Temp
                        if (member.ClassId == 0x0038) cmi.MemberId = 0x0002; //RTD Ohms
                        cmi.InstanceId = member.Instance;
                        cmiList.Add(cmi);

                        cmi = new Talvevan.EZZone.Watbus.Cmi();
                        cmi.ClassId = member.ClassId;
                        if (member.ClassId == 0x0004) cmi.MemberId = 0x0005; //Analog Input
                        if (member.ClassId == 0x0037) cmi.MemberId = 0x0005; //AI Sensor Error
                        if (member.ClassId == 0x0039) cmi.MemberId = 0x0005; //Thermocouple Wire Temp
                        if (member.ClassId == 0x0038) cmi.MemberId = 0x0005; //RTD Ohms
                        cmi.InstanceId = member.Instance;
                        cmiList.Add(cmi);

                        
                        // When the instance has member 0x0006, that member is read. Otherwise an
                        // entry is still added, and its member id is set to 0x0006 only for
                        // classes 0x0037 and 0x0039.
                        if (member.ParentClassInstance.FindMember(0x0006) != null) //Thermo couple
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = member.ClassId;
                            cmi.MemberId = 0x0006;
                            cmi.InstanceId = member.Instance;
                            cmiList.Add(cmi);
                        }
                        else
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi(); //No addition info
                            cmi.ClassId = member.ClassId;
                            if (member.ClassId == 0x0037) cmi.MemberId = 0x0006; //AI Sensor Error
                            if (member.ClassId == 0x0039) cmi.MemberId = 0x0006; //Thermocouple Wire Temp
                            cmi.InstanceId = member.Instance;
                            cmiList.Add(cmi);
                        }

                        if (member.ParentClassInstance.FindMember(0x0012) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = member.ClassId;
                            cmi.MemberId = 0x0012;
                            cmi.InstanceId = member.Instance;
                            cmiList.Add(cmi);
                        }
                        if (member.ClassId == 0x0037 && member.ParentClassInstance.FindMember(0x000B) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = member.ClassId;
                            cmi.MemberId = 0x000B;
                            cmi.InstanceId = member.Instance;
                            cmiList.Add(cmi);
                        }
                        if (member.ParentClassInstance.FindMember(0x0011) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = member.ClassId;
                            cmi.MemberId = 0x0011;
                            cmi.InstanceId = member.Instance;
                            cmiList.Add(cmi);
                        }
                        if (member.ClassId == 0x0037 && member.ParentClassInstance.FindMember(0x000A) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = member.ClassId;
                            cmi.MemberId = 0x000A;
                            cmi.InstanceId = member.Instance;
                            cmiList.Add(cmi);
                        }

                        // The size is checked after each point, and a point adds 4 to 8 entries,
                        // so a batch holds 31 to 38. For example, at 4 entries per point the list
                        // holds 28 after 7 points and 32 after 8, and is sent then.
                        if (cmiList.Count > 30)
                        {
                            // Each batch is sent with ResponseHandler as its callback, and a new
                            // list is started for the next points.
                            dev.ReadRandom(cmiList, Attributes, new Callback(ResponseHandler));
                            cmiList = new List<Cmi>();
                        }
                    }
                }
                // Any leftover entries are sent once per device, so no batch mixes two devices; a
                // device with no point rows sends nothing.
                if (cmiList.Count > 0)
                {
                    dev.ReadRandom(cmiList, Attributes, new Callback(ResponseHandler));
                    cmiList = new List<Cmi>();
                }
            }

        }

        private void ResponseHandler(Transaction Trans)
        {
        }

        /// <summary>
        /// Builds "SlotN " for each instance of class 194 on RmzDevice whose member 0x003C equals
        /// Zone and whose member 0x003D equals Instance. Matches in instances 2 and 5 give "Slot2
        /// Slot5 ", with a trailing space; no match gives "", which RefreshGrid shows as
        /// "Available".
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            // Get a list of slots slots that are mapped to this point. This can be multiple slots- limits may beused by many subsystems.
            string MappedSlotList = "";
            ClassInfoClass EquipmentClass = RmzDevice.FindClass(194);
            foreach (ClassDataClass CurrentEquipmentInstance in EquipmentClass.ClassData)
            {

                byte CheckClassId = CurrentEquipmentInstance.FindMember(0x003B).Value.Byte; //Auxillary Sensor Device(1-80) Class ID
                byte CheckZone = CurrentEquipmentInstance.FindMember(0x003C).Value.Byte; //Auxillary Sensor Device(1-80) Zone
                byte CheckInstance = CurrentEquipmentInstance.FindMember(0x003D).Value.Byte; //Auxillary Sensor Device(1-80) Instance

                // Member 0x003B is only tested for being nonzero and is not compared with the
                // point's class. Instances where it is 0 are skipped even when zone and instance
                // match.
                if ((CheckClassId) > 0) //Athough it should not happen, there are unused blank classes.
                {
                    if (CheckZone == Zone && CheckInstance == Instance)
                        MappedSlotList = MappedSlotList + "Slot" + CurrentEquipmentInstance.Instance.ToString() + " ";
                }
            }
            return MappedSlotList;
        }


        /// <summary>
        /// The three loops walk device, class and point rows in that order, whatever the loop
        /// variables are called. For each point, the member's current values are copied into cells
        /// by the column indexes set in BuildBrowser, and each class fills a different set of
        /// cells.
        /// </summary>
        protected override void RefreshGrid()
        {
            foreach (Node nodeClassChannels in BrowserGrid.Nodes)
            {
                foreach (Node nodeInstance in nodeClassChannels.Nodes)
                {
                    foreach (Node nodePointType in nodeInstance.Nodes)
                    {
                        MemberDataClass member = nodePointType.Tag as MemberDataClass;
                        nodePointType[1] = member.Value.Float.ToString("F2");
                        // For class 0x0004 the TC type and scale cells are written only when
                        // members 0x0006, 0x0012 or 0x0011 exist; when a member is absent, the
                        // cell keeps its earlier text.
                        if (member.ClassId == 0x0004) //Analog Input
                        {
                            nodePointType[2] = ErrorToString(member.ParentClassInstance.FindMember(0x0002).Value.Byte);
                            nodePointType[3] = member.ParentClassInstance.FindMember(0x0005).Value.EnumString;
                            if (member.ParentClassInstance.FindMember(0x0006) != null)
                                nodePointType[4] = member.ParentClassInstance.FindMember(0x0006).Value.EnumString;
                            if (member.ParentClassInstance.FindMember(0x0012) != null) //High scale
                                nodePointType[5] = member.ParentClassInstance.FindMember(0x0012).Value.Float.ToString("F2");
                            if (member.ParentClassInstance.FindMember(0x0011) != null) //Low scale
                                nodePointType[6] = member.ParentClassInstance.FindMember(0x0011).Value.Float.ToString("F2");
                        }
                        else if (member.ClassId == 0x0037) //AI Sensor
                        {
                            // Class 0x0037 reads 0x0006 without a null check, so its instances
                            // must carry it; the scale cells are written only when polled.
                            nodePointType[2] = ErrorToString(member.ParentClassInstance.FindMember(0x0002).Value.Byte);
                            nodePointType[3] = member.ParentClassInstance.FindMember(0x0005).Value.EnumString;
                            nodePointType[4] = member.ParentClassInstance.FindMember(0x0006).Value.EnumString;
                            // For class 0x0037 the scale cells come from 0x000B and 0x000A.
                            // PollLiveData queues this pair only for this class.
                            if (member.ParentClassInstance.FindMember(0x000B) != null)
                                nodePointType[5] = member.ParentClassInstance.FindMember(0x000B).Value.Float.ToString("F2");
                            if (member.ParentClassInstance.FindMember(0x000A) != null)
                                nodePointType[6] = member.ParentClassInstance.FindMember(0x000A).Value.Float.ToString("F2");
                        }
                        else if (member.ClassId == 0x0039) //AI thermocouple
                        {
                            // Thermocouple rows have no scale, so both scale cells are set to "".
                            nodePointType[2] = ErrorToString(member.ParentClassInstance.FindMember(0x0002).Value.Byte);
                            nodePointType[3] = member.ParentClassInstance.FindMember(0x0005).Value.EnumString;
                            nodePointType[4] = member.ParentClassInstance.FindMember(0x0006).Value.EnumString;
                            nodePointType[5] = "";
                            nodePointType[6] = "";
                        }
                        else if (member.ClassId == 0x0038) //AI RTD
                        {
                            // RTD rows show only the error and the sensor type; the TC type and
                            // scale cells are cleared.
                            nodePointType[2] = ErrorToString(member.ParentClassInstance.FindMember(0x0002).Value.Byte);
                            nodePointType[3] = member.ParentClassInstance.FindMember(0x0005).Value.EnumString;
                            nodePointType[4] = "";
                            nodePointType[5] = "";
                            nodePointType[6] = "";
                        }



                        // FindMappedSlots scans every class 194 instance for each point, so one
                        // refresh does points times instances lookups. The status cell reads, for
                        // example, "Mapped Slot2 " or "Available".
                        string SlotNumbers = FindMappedSlots(member.Device.DeviceInfo.Zone, member.Instance);
                        if (SlotNumbers != "") nodePointType[7] = "Mapped " + SlotNumbers;
                        else nodePointType[7] = "Available";
                        //REMEMBER TO CHANGE THESE INDEXES WHEN ADDING MORE COLUMNS- THE FIRST COLUMN IS ALWAYS 0
                    }
                }

            }
            // The grid is repainted once, after all cells have been written.
            BrowserGrid.Refresh();
        }

        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }




        /// <summary>
        /// The base save runs first, and only then is the yellow unsaved marking on the three
        /// mapping fields cleared.
        /// </summary>
        private void RmzAuxSensorMappingForm_SaveMapping_Click(object sender, System.EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        private void RmzAuxSensorMappingForm_SaveSettings_Click(object sender, System.EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        private void RmzAuxSensorMappingForm_SaveAllSettings_Click(object sender, System.EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }

        /// <summary>
        /// Saves the mapping and then the settings, but not the save-to-all settings, and closes
        /// the form. The field colours are not reset because the form is closing.
        /// </summary>
        private void RmzAuxSensorMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            Close();
        }
    }
}
