/*
 * Builds a tree-grid browser of the temperature, analog-input, digital-input and digital-output
 * points on the listed devices, so a user can pick a point and map it to the selected slots.
 * BuildBrowser must run first. It wires the save buttons, creates the eight columns whose indices
 * RefreshGrid writes to, fills device, class and member rows from the device model, and starts the
 * first poll. PollLiveData walks those same rows and sends batched read requests to each row's
 * device. RefreshGrid rewrites each row's cells from the member objects and from the slot-mapping
 * table that FindMappedSlots reads. Double-clicking a row copies its zone and instance into the
 * mapping fields, and the save handlers pass the work to the base form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using CommonTools;
using Ecm.Watbus;
using Ecm.Watbus.Utilities;
using Watbus;
using Talvevan.EZZone.Watbus;


namespace Talvevan.Mapping
{
    /// <summary>
    /// Specialises the base mapping form for auxiliary sensor points. The objects stored in the row
    /// tags by BuildBrowser (device, class and member) are what the polling, refresh and
    /// double-click code later cast back.
    /// </summary>
    public class RmzAuxSensorMappingForm : RmzMappingForm
    {
        /// <summary>
        /// Sets up the settings panel, save buttons, columns and rows, then highlights the current
        /// selection and queues the first read. Calling it again would add the eight columns a
        /// second time and attach each click handler once more.
        /// </summary>
        public void BuildBrowser()
        {
            //---------------------------------------
            // Set up to link up the controls on the settings panel

            panelSensorSettings.Parent = panelSettings;
            // Only the sensor settings panel, moved into panelSettings above, stays visible on
            // this form. The limit, output and Ct panels are hidden.
            panelLimitSettings.Visible = false;
            panelDigitalOutputs.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;


            RefreshSelectedDeviceName();


            // Each save button goes through a handler on this form. Only the mapping handler does
            // more than call the base method: it also clears the yellow highlights that the
            // double-click handler sets.
            buttonSaveMapping.Click += RmzAuxSensorMappingForm_SaveMapping_Click;
            buttonSaveSettings.Click += new EventHandler(RmzAuxSensorMappingForm_SaveSettings_Click);
            buttonSaveSettingsToAll.Click += new EventHandler(RmzAuxSensorMappingForm_SaveAllSettings_Click);
            buttonSaveEverything.Click += new EventHandler(RmzAuxSensorMappingForm_SaveEverything_Click);


            //---------------------------------------
            // Build the browser widget
            BrowserGrid.Click += new System.EventHandler(this.BrowserGrid_Click);
            BrowserGrid.DoubleClick += new System.EventHandler(this.BrowserGrid_DoubleClick);

            BrowserGrid.Location = new System.Drawing.Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800, 400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;

            // build title based upon selected slots


            {
                // Slot numbers come from the second space-separated word of each selected node's
                // first cell, so the text "Slot 3" yields 3. A single word makes items[1] throw,
                // and a non-numeric word makes Convert.ToInt16 throw. Nodes "Slot 3" and "Slot 5"
                // give the label "Slots 3,5".
                List<int> work = new List<int>();
                foreach (Node node in NodeList)
                {
                    string tag = node[0].ToString();
                    var items = tag.Split(' ');
                    var slot = items[1];
                    int index = Convert.ToInt16(slot);
                    work.Add(index);
                }
                if (NodeList.Count > 1)
                    labelSlot.Text = "Slots ";
                else
                    labelSlot.Text = "Slot ";

                labelSlot.Text += string.Join(",", work.ToArray());
            }


            TreeListColumn columnPoint = new TreeListColumn("treePoint");
            columnPoint.Width = 200;  // roughly double needed for text
            columnPoint.Caption = "Device | Point";  // needed

            TreeListColumn columnValue = new TreeListColumn("treeValue");
            columnValue.Width = 50;
            columnValue.Caption = "Value";

            TreeListColumn columnError = new TreeListColumn("treeError");
            columnError.Width = 60;
            columnError.Caption = "Input Error";

            TreeListColumn columnSensor = new TreeListColumn("treeSensor");
            columnSensor.Width = 80;
            columnSensor.Caption = "Sensor Type";


            TreeListColumn columnType = new TreeListColumn("treeType");
            columnType.Width = 55;
            columnType.Caption = "TC Type";


            TreeListColumn columnScaleHi = new TreeListColumn("treeScaleHi");
            columnScaleHi.Width = 50;
            columnScaleHi.Caption = "Scale Hi";


            TreeListColumn columnScaleLo = new TreeListColumn("treeScaleLo");
            columnScaleLo.Width = 50;
            columnScaleLo.Caption = "Scale Lo";


            TreeListColumn columnUsage = new TreeListColumn("treeStatus");
            columnUsage.Width = 160;
            columnUsage.Caption = "Mapping Status";


            // Column order matters because cells are written by index: 0 point name, 1 value, 2
            // input error, 3 sensor type, 4 TC type, 5 scale high, 6 scale low, 7 mapping status.
            BrowserGrid.Columns.Add(columnPoint);
            BrowserGrid.Columns.Add(columnValue);
            BrowserGrid.Columns.Add(columnError);
            BrowserGrid.Columns.Add(columnSensor);
            BrowserGrid.Columns.Add(columnType);
            BrowserGrid.Columns.Add(columnScaleHi);
            BrowserGrid.Columns.Add(columnScaleLo);
            BrowserGrid.Columns.Add(columnUsage);


            // walk all devices
            foreach (DeviceClass d in Devices)
            {
                // walk all classes
                foreach (ClassInfoClass c in d.ClassesInfo)
                {
                    // walk all instances
                    foreach (ClassDataClass i in c.ClassData)
                    {
                        // walk all members
                        foreach (MemberDataClass m in i.MemberData)
                        {
                            // if one of the desired class level or isntances level items
                            if (
                                ((i.ClassId == WatbusDefs.cmTempInProcessValue.classId) && (m.MemberId == (byte)WatbusDefs.cmTempInProcessValue.attrId))
                                || ((i.ClassId == WatbusDefs.cmAnalogInput.classId) && (m.MemberId == (byte)WatbusDefs.cmAnalogInput.attrId))
                                || ((i.ClassId == WatbusDefs.cmDigitalInput.classId) && (m.MemberId == (byte)WatbusDefs.cmDigitalInput.attrId))
                                || ((i.ClassId == WatbusDefs.cmDigitalOutput.classId) && (m.MemberId == (byte)WatbusDefs.cmDigitalOutput.attrId))
                                )
                            {
                                // Reached only for the value attribute of one of the four point
                                // classes. A device node or class node is created the first time
                                // that device or class is seen, and DevNode and ClassNode keep the
                                // most recently created ones. Within one run of the nested walk,
                                // each member row therefore lands under the class node of its own
                                // class.
                                if (!ListedDevices.Contains(d))
                                {
                                    ListedDevices.Add(d);

                                    DevNode = BrowserGrid.Nodes.Add(d.DeviceInfo.ModelNumber + "    Zone " + d.DeviceInfo.Zone.ToString());
                                    DevNode.Tag = d;
                                }
                                if (!ListedClasses.Contains(c))
                                {
                                    ListedClasses.Add(c);

                                    ClassNode = DevNode.Nodes.Add(c.Name);
                                    ClassNode.Tag = c;
                                }
                                Node memberDataNode = ClassNode.Nodes.Add(m.NameWithInstance);
                                // Column 1 shows the value to two decimals. Column 2 decodes the
                                // error-code member of the same instance, which must be present
                                // because FindMember's result is used directly.
                                memberDataNode[1] = m.Value.Float.ToString("F2");

                                if (i.ClassId == WatbusDefs.cmTempInProcessValue.classId)
                                    memberDataNode[2] = ErrorToString(i.FindMember(WatbusDefs.cmTempInProcessValue.errorCode).Value.Byte);
                                if (i.ClassId == WatbusDefs.cmAnalogInput.classId)
                                    memberDataNode[2] = ErrorToString(i.FindMember(WatbusDefs.cmAnalogInput.errorCode).Value.Byte);
                                if (i.ClassId == WatbusDefs.cmDigitalInput.classId)
                                    memberDataNode[2] = ErrorToString(i.FindMember(WatbusDefs.cmDigitalInput.errorCode).Value.Byte);
                                if (i.ClassId == WatbusDefs.cmDigitalOutput.classId)
                                    memberDataNode[2] = ErrorToString(i.FindMember(WatbusDefs.cmDigitalOutput.errorCode).Value.Byte);

                                // The member object is stored on the row so that PollLiveData,
                                // RefreshGrid and the double-click handler can recover it. Every
                                // leaf row gets one, while device and class rows hold their own
                                // objects.
                                memberDataNode.Tag = m;
                            }

                        }
                    }
                }
            }

            // Make sure all nodes are expanded
            foreach (Node n in BrowserGrid.Nodes)
                n.ExpandAll();


            // With all rows expanded, the current selection is highlighted and the first round of
            // reads is queued.
            HighlightSelected();


            PollLiveData();
        }
        /// <summary>
        /// Double-clicking a point row sets the bus to "1 Backplane" and copies the member's
        /// instance and its device's zone into the mapping fields. Device and class rows have no
        /// member tag, so they are ignored. Each field whose text changes turns light yellow until
        /// the mapping is saved.
        /// </summary>
        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView grid = sender as TreeListView;
            Node n = grid.FocusedNode;
            if (n == null || n.Tag == null)
                return;

            MemberDataClass member = n.Tag as MemberDataClass;
            if (member == null)
                return;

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
        /// Queues reads of the Value attribute for each displayed member. These cover its value,
        /// its error code, and its sensor type or mode. They also cover either the TC type or an
        /// analog scale type or digital error member, plus range and scale limits when the instance
        /// has them. Each request list goes through ReadRandom to the device of the row being
        /// walked.
        /// </summary>
        protected override void PollLiveData()
        {
            // walk each device
            DeviceClass device = null;
            Cmi Cmi;
            List<AttributeId> AttributeIds = new List<AttributeId>();
            AttributeIds.Add(AttributeId.Value);


            List<Cmi> CmiMaps = new List<Cmi>();


            foreach (Node deviceNode in BrowserGrid.Nodes)
            {
                device = deviceNode.Tag as DeviceClass;

                foreach (Node classNode in deviceNode.Nodes)
                {
                    // and walk each instance in the class
                    foreach (Node child in classNode.Nodes)
                    {
                        MemberDataClass member = child.Tag as MemberDataClass;

                        // set up the callback request
                        Cmi = new Cmi();
                        Cmi.ClassId = member.ClassId;
                        Cmi.MemberId = member.MemberId;
                        Cmi.InstanceId = member.Instance;
                        CmiMaps.Add(Cmi);

                        // set up the callback request
                        Cmi = new Cmi();
                        Cmi.ClassId = member.ClassId;

                        // The error-code member id depends on the point's class. Only the four
                        // classes admitted in BuildBrowser appear as rows, so one of these checks
                        // sets it.
                        if (member.ClassId == WatbusDefs.cmTempInProcessValue.classId)
                            Cmi.MemberId = WatbusDefs.cmTempInProcessValue.errorCode;
                        if (member.ClassId == WatbusDefs.cmAnalogInput.classId)
                            Cmi.MemberId = WatbusDefs.cmAnalogInput.errorCode;
                        if (member.ClassId == WatbusDefs.cmDigitalInput.classId)
                            Cmi.MemberId = WatbusDefs.cmDigitalInput.errorCode;
                        if (member.ClassId == WatbusDefs.cmDigitalOutput.classId)
                            Cmi.MemberId = WatbusDefs.cmDigitalOutput.errorCode;
                        Cmi.InstanceId = member.Instance;
                        CmiMaps.Add(Cmi);

                        // get the sensor type
                        Cmi = new Cmi();
                        Cmi.ClassId = member.ClassId;
                        if (member.ClassId == WatbusDefs.cmTempInProcessValue.classId)
                            Cmi.MemberId = WatbusDefs.cmTempInProcessValue.sensor;
                        if (member.ClassId == WatbusDefs.cmAnalogInput.classId)
                            Cmi.MemberId = WatbusDefs.cmAnalogInput.sensor;
                        if (member.ClassId == WatbusDefs.cmDigitalInput.classId)
                            Cmi.MemberId = WatbusDefs.cmDigitalInput.mode;
                        if (member.ClassId == WatbusDefs.cmDigitalOutput.classId)
                            Cmi.MemberId = WatbusDefs.cmDigitalOutput.mode;
                        Cmi.InstanceId = member.Instance;
                        CmiMaps.Add(Cmi);


                        // Instances that carry a TC type member request it. Others request the
                        // analog scale type or the digital error member, which matches what
                        // RefreshGrid puts in column 4.
                        var TC_TYPE = member.ParentClassInstance.FindMember(WatbusDefs.cmRTDTCSensorSettings.TCType);
                        if (TC_TYPE != null)
                        {
                            // set up the callback request
                            Cmi = new Cmi();
                            Cmi.ClassId = member.ClassId;
                            Cmi.MemberId = WatbusDefs.cmRTDTCSensorSettings.TCType;
                            Cmi.InstanceId = member.Instance;
                            CmiMaps.Add(Cmi);

                        }
                        else
                        {
                            // set up the callback request
                            Cmi = new Cmi();
                            Cmi.ClassId = member.ClassId;

                            if (member.ClassId == WatbusDefs.cmAnalogInput.classId)
                                Cmi.MemberId = WatbusDefs.cmAnalogInput.scaletype;
                            if (member.ClassId == WatbusDefs.cmDigitalInput.classId)
                                Cmi.MemberId = WatbusDefs.cmDigitalInput.error;

                            Cmi.InstanceId = member.Instance;
                            CmiMaps.Add(Cmi);
                        }


                        // High and low limits come from the range members where the instance has
                        // them. Analog inputs also request their scale maximum and minimum, and a
                        // member the instance lacks adds no request.
                        var RANGE_HIGH = member.ParentClassInstance.FindMember((byte)WatbusDefs.cmRTDTCSensorSettings.rangehigh);
                        if (RANGE_HIGH != null)
                        {
                            // set up the callback request
                            Cmi = new Cmi();
                            Cmi.ClassId = member.ClassId;
                            Cmi.MemberId = WatbusDefs.cmRTDTCSensorSettings.rangehigh;
                            Cmi.InstanceId = member.Instance;
                            CmiMaps.Add(Cmi);

                        }

                        if ((member.ClassId == WatbusDefs.cmAnalogInput.classId) && (member.ParentClassInstance.FindMember(WatbusDefs.cmAnalogInput.scalemax) != null))
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = member.ClassId;
                            Cmi.MemberId = WatbusDefs.cmAnalogInput.scalemax;
                            Cmi.InstanceId = member.Instance;
                            CmiMaps.Add(Cmi);
                        }


                        var RANGE_LOW = member.ParentClassInstance.FindMember(WatbusDefs.cmRTDTCSensorSettings.rangelow);
                        if (RANGE_LOW != null)
                        {
                            // set up the callback request
                            Cmi = new Cmi();
                            Cmi.ClassId = member.ClassId;
                            Cmi.MemberId = WatbusDefs.cmRTDTCSensorSettings.rangelow;
                            Cmi.InstanceId = member.Instance;
                            CmiMaps.Add(Cmi);

                        }

                        if ((member.ClassId == WatbusDefs.cmAnalogInput.classId) && (member.ParentClassInstance.FindMember(WatbusDefs.cmAnalogInput.scalemin) != null))
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = member.ClassId;
                            Cmi.MemberId = WatbusDefs.cmAnalogInput.scalemin;
                            Cmi.InstanceId = member.Instance;
                            CmiMaps.Add(Cmi);
                        }


                        // workaround for read request bug
                        if (CmiMaps.Count > 30)
                        {
                            // Once more than 30 requests are queued, they are sent and a new list
                            // is started. Take an analog input with scale limits but no range
                            // members: it adds six requests (value, error, sensor, scale type,
                            // scale max, scale min). Five such rows reach exactly 30 without
                            // sending, and the sixth sends all 36 in one call.
                            device.ReadRandom(CmiMaps, AttributeIds, new Callback(ResponseHandler));
                            CmiMaps = new List<Cmi>();
                        }

                    }
                }

                // Whatever remains is sent before moving to the next device node. Each batch
                // therefore holds requests for a single device, the same one whose ReadRandom
                // carries it.
                if (CmiMaps.Count > 0)
                {
                    device.ReadRandom(CmiMaps, AttributeIds, new Callback(ResponseHandler));
                    CmiMaps = new List<Cmi>();
                }
            }
        }
        /// <summary>
        /// The read callback does nothing with the transaction. The grid's cells are filled by
        /// RefreshGrid from the member objects.
        /// </summary>
        void ResponseHandler(Transaction Trans)
        {
        }
        /// <summary>
        /// Lists the slots on RmzDevice whose slot-mapping entry has a nonzero class id and the
        /// given zone and instance. The class id itself is not compared with the point's class.
        /// Matches on slots 3 and 5 give "Slot3 Slot5 " with a trailing space. No match gives an
        /// empty string, which RefreshGrid shows as Available.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            String AvailableSlots = "";

            ClassInfoClass classInfo = RmzDevice.FindClass((UInt16)WatbusDefs.cmSlotMapping.classId);
            foreach (ClassDataClass classInstance in classInfo.ClassData)
            {
                uint ClassId = classInstance.FindMember((byte)WatbusDefs.cmSlotMapping.ClassId).Value.Byte;
                uint Zone1 = classInstance.FindMember((byte)WatbusDefs.cmSlotMapping.InstanceZone).Value.Byte;
                uint Instance1 = classInstance.FindMember((byte)WatbusDefs.cmSlotMapping.InstanceId).Value.Byte;

                if (ClassId > 0)
                {
                    if ((Zone1 == Zone) && (Instance1 == Instance))
                        AvailableSlots += "Slot" + classInstance.Instance.ToString() + " ";
                }

            }

            return AvailableSlots;
        }
        /// <summary>
        /// Rewrites every point row from its member object, then repaints. On temperature and
        /// analog rows, a cell whose optional member is missing keeps its old text. Digital rows
        /// blank the columns that do not apply to them.
        /// </summary>
        protected override void RefreshGrid()
        {
            // walk each device
            foreach (Node deviceNode in BrowserGrid.Nodes)
            {
                // walk each class
                foreach (Node classNode in deviceNode.Nodes)
                {
                    foreach (Node instanceNode in classNode.Nodes)
                    {
                        MemberDataClass m = instanceNode.Tag as MemberDataClass;

                        instanceNode[1] = m.Value.Float.ToString("F2");
                        if (m.ClassId == WatbusDefs.cmTempInProcessValue.classId)
                        {
                            instanceNode[2] = ErrorToString(m.ParentClassInstance.FindMember(WatbusDefs.cmTempInProcessValue.errorCode).Value.Byte);
                            instanceNode[3] = m.ParentClassInstance.FindMember(WatbusDefs.cmTempInProcessValue.sensor).Value.EnumString;

                            // The TC type and range members are optional for temperature points,
                            // so each is looked up before its value is read.
                            if (m.ParentClassInstance.FindMember(WatbusDefs.cmRTDTCSensorSettings.TCType) != null)
                                instanceNode[4] = m.ParentClassInstance.FindMember(WatbusDefs.cmRTDTCSensorSettings.TCType).Value.EnumString;
                            if (m.ParentClassInstance.FindMember(WatbusDefs.cmRTDTCSensorSettings.rangehigh) != null)
                                instanceNode[5] = m.ParentClassInstance.FindMember(WatbusDefs.cmRTDTCSensorSettings.rangehigh).Value.Float.ToString("F2");
                            if (m.ParentClassInstance.FindMember(WatbusDefs.cmRTDTCSensorSettings.rangelow) != null)
                                instanceNode[6] = m.ParentClassInstance.FindMember(WatbusDefs.cmRTDTCSensorSettings.rangelow).Value.Float.ToString("F2");
                        }
                        else if (m.ClassId == WatbusDefs.cmAnalogInput.classId)
                        {
                            instanceNode[2] = ErrorToString(m.ParentClassInstance.FindMember(WatbusDefs.cmAnalogInput.errorCode).Value.Byte);
                            instanceNode[3] = m.ParentClassInstance.FindMember(WatbusDefs.cmAnalogInput.sensor).Value.EnumString;
                            // Analog rows use the scale type member directly, while the scale
                            // maximum and minimum are optional.
                            instanceNode[4] = m.ParentClassInstance.FindMember(WatbusDefs.cmAnalogInput.scaletype).Value.EnumString;
                            if (m.ParentClassInstance.FindMember(WatbusDefs.cmAnalogInput.scalemax) != null)
                                instanceNode[5] = m.ParentClassInstance.FindMember(WatbusDefs.cmAnalogInput.scalemax).Value.Float.ToString("F2");
                            if (m.ParentClassInstance.FindMember(WatbusDefs.cmAnalogInput.scalemin) != null)
                                instanceNode[6] = m.ParentClassInstance.FindMember(WatbusDefs.cmAnalogInput.scalemin).Value.Float.ToString("F2");
                        }
                        else if (m.ClassId == WatbusDefs.cmDigitalInput.classId)
                        {
                            instanceNode[2] = ErrorToString(m.ParentClassInstance.FindMember(WatbusDefs.cmDigitalInput.errorCode).Value.Byte);
                            instanceNode[3] = m.ParentClassInstance.FindMember(WatbusDefs.cmDigitalInput.mode).Value.EnumString;
                            // For digital inputs, the error member's enum text fills the TC type
                            // column, matching the request PollLiveData makes in that position.
                            instanceNode[4] = m.ParentClassInstance.FindMember(WatbusDefs.cmDigitalInput.error).Value.EnumString;
                            instanceNode[5] = "";
                            instanceNode[6] = "";
                        }
                        else if (m.ClassId == WatbusDefs.cmDigitalOutput.classId)
                        {
                            instanceNode[2] = ErrorToString(m.ParentClassInstance.FindMember(WatbusDefs.cmDigitalOutput.errorCode).Value.Byte);
                            instanceNode[3] = m.ParentClassInstance.FindMember(WatbusDefs.cmDigitalOutput.mode).Value.EnumString;
                            instanceNode[4] = "";
                            instanceNode[5] = "";
                            instanceNode[6] = "";
                        }

                        // Column 7 shows "Mapped" followed by the matching slots, or "Available".
                        // The lookup uses the same zone and instance pair that the double-click
                        // handler copies into the mapping fields.
                        string MappedSlots = "";
                        MappedSlots = FindMappedSlots(m.Device.DeviceInfo.Zone, m.Instance);
                        if (MappedSlots != "")
                            instanceNode[7] = "Mapped " + MappedSlots;
                        else
                            instanceNode[7] = "Available";

                    }
                }
            }

            // Repaints the grid so the rewritten cell text appears.
            BrowserGrid.Refresh();
        }

        /// <summary>
        /// Single clicks do nothing; only the double-click handler acts on a row.
        /// </summary>
        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }

        #region Mapping

        /// <summary>
        /// Saves through the base mapping handler, then sets the bus, instance and zone fields back
        /// to white to clear the change highlight from a double-click.
        /// </summary>
        void RmzAuxSensorMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);

            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        void RmzAuxSensorMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }
        void RmzAuxSensorMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }
        /// <summary>
        /// Saves the mapping first and then the settings, without the save-to-all step, and closes
        /// the form.
        /// </summary>
        void RmzAuxSensorMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);

            Close();
        }


        #endregion


    }
}
