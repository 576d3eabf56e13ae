/*
 * Lists the device points with class 0x000F and member 0x0007, shown in a tree of device, class
 * and point rows. Each row shows the point's reading, error and fault, and which instances of
 * class 194 on RmzDevice refer to its zone and instance. BuildBrowser must run first: it arranges
 * the panels, wires the buttons, builds five columns and the rows, and then calls PollLiveData.
 * PollLiveData queues three reads per point, batched per device. RefreshGrid copies the members'
 * current values into the cells and gets the mapping status from FindMappedSlots. Point rows carry
 * their MemberDataClass as Tag, which the poll, the refresh and the double-click handler all
 * depend on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using CommonTools;
using Talvevan.Watbus;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.EcMaster;
using RefreshClass = System.Timers.Timer;

namespace Talvevan.Mapping
{
    public class RmzCtMappingForm : RmzMappingForm
    {
        //============================================================================================================================================
        //=============================================================       Directions   ===========================================================
        //============================================================================================================================================
        public void BuildBrowser()
        {
            // The CT panel is moved into the shared settings panel and the limit, output and
            // sensor panels are hidden, so only CT settings show.
            panelCtSettings.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelDigitalOutputs.Visible = false;
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;

            RefreshSelectedDeviceName();

            // These += subscriptions, and the columns and rows added below, are added again on
            // every call of BuildBrowser. A second call would make each click run its handler
            // twice.
            buttonSaveMapping.Click += RmzCtMappingForm_SaveMapping_Click;
            buttonSaveSettings.Click += RmzCtMappingForm_SaveSettings_Click;
            buttonSaveSettingsToAll.Click += RmzCtMappingForm_SaveAllSettings_Click;
            buttonSaveEverything.Click += RmzCtMappingForm_SaveEverything_Click;
            BrowserGrid.Click += BrowserGrid_Click;
            BrowserGrid.DoubleClick += BrowserGrid_DoubleClick;

            BrowserGrid.Location = new System.Drawing.Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800,400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            
            // Each selected slot row's first cell is split on spaces and its second token parsed,
            // e.g. "Slot 4" gives 4. Text with no space, or a token that is not a number, throws
            // an exception.
            List<int> SlotsList = new List<int>();
            foreach (Node CurrentNode in NodeList)
            {
                string TextBox1Entry =  CurrentNode[0].ToString(); //slot
                string Selection1 = TextBox1Entry.Split(' ')[1];
                int Selection = Convert.ToInt16(Selection1);
                SlotsList.Add(Selection);

            }

            // Selections 4 and 9 give "Slots 4,9"; a single selection 4 gives "Slot 4".
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";

            labelSlot.Text += String.Join(",", SlotsList.ToArray());

            // The cell indexes used below and in RefreshGrid follow this column order: 0 point
            // name, 1 CT reading, 2 sensor error, 3 fault, 4 mapping status.
            TreeListColumn treeColumnPoint = new TreeListColumn("treePoint");
            treeColumnPoint.Width = 180;
            treeColumnPoint.Caption = "Device | Point";
            TreeListColumn treeColumnValue = new TreeListColumn("treeValue");
            treeColumnValue.Width = 80;
            treeColumnValue.Caption = "CT Reading";
            TreeListColumn treeColumnError = new TreeListColumn("treeError");
            treeColumnError.Width = 80;
            treeColumnError.Caption = "Sensor Error";
            TreeListColumn treeColumnFault = new TreeListColumn("treeError");
            treeColumnFault.Width = 80;
            treeColumnFault.Caption = "Fault";
            TreeListColumn treeColumnStatus = new TreeListColumn("treeStatus");
            treeColumnStatus.Width = 160;
            treeColumnStatus.Caption = "Mapping Status";
            BrowserGrid.Columns.Add(treeColumnPoint);
            BrowserGrid.Columns.Add(treeColumnValue);
            BrowserGrid.Columns.Add(treeColumnError);
            BrowserGrid.Columns.Add(treeColumnFault);
            BrowserGrid.Columns.Add(treeColumnStatus);

            //----------  Load all the device points into the tree
            foreach (DeviceClass CurrentDevice in Devices)
            {
                foreach (ClassInfoClass CurrentClass in CurrentDevice.ClassesInfo)
                {
                    foreach (ClassDataClass CurrentData in CurrentClass.ClassData)
                    {
                        foreach (MemberDataClass CurrentMember in CurrentData.MemberData)
                        {
                             // Only class 0x000F with member 0x0007 becomes a point row. A device
                             // row and a class row are each made once, on their first matching
                             // member, and later points go under the rows held in DevNode and
                             // ClassNode.
                             if(CurrentData.ClassId == 0x000F && CurrentMember.MemberId ==  0x0007)
                            {
                                //  put the devices in the nodes
                                if (!ListedDevices.Contains(CurrentDevice))
                                {
                                    ListedDevices.Add(CurrentDevice);
                                    DevNode = BrowserGrid.Nodes.Add(CurrentDevice.DeviceInfo.ModelNumber+ "    Zone " + CurrentDevice.DeviceInfo.Zone.ToString() );
                                    DevNode.Tag = CurrentDevice;
                                }
                                if (!ListedClasses.Contains(CurrentClass))
                                {
                                    ListedClasses.Add(CurrentClass);
                                    ClassNode = DevNode.Nodes.Add(CurrentClass.Name);
                                    ClassNode.Tag = CurrentClass;
                                }

                                // At build time the error cell is ErrorToString of member 0x0015's
                                // byte and the fault cell is member 0x0003's enum string.
                                // RefreshGrid later writes the error cell as 0x0015's enum string,
                                // and the status cell stays blank until then.
                                Node PointNode = ClassNode.Nodes.Add(CurrentMember.NameWithInstance);

                                PointNode[1] = CurrentMember.Value.Float.ToString("F2");
                                PointNode[2] = ErrorToString(CurrentData.FindMember(0x0015 ).Value.Byte); 
                                PointNode[3] = CurrentData.FindMember(0x0003).Value.EnumString;
                                PointNode.Tag = CurrentMember;

                            }
                        }
                    }
                }
            }
            // Every device row is expanded so that all points are visible at once.
            foreach (Node Node in BrowserGrid.Nodes)
            {
                Node.ExpandAll();
            }

            HighlightSelected();
            PollLiveData();
        }


        //============================================================================================================================================
        //===============================================  Delegates and supporting methods go here  =================================================
        //============================================================================================================================================

        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView tlv = sender as TreeListView;
            Node node = tlv.FocusedNode;
            // Device and class rows carry non-member Tags, so the as-cast gives null and a
            // double-click on them returns without changing any field.
            if (node == null) return;
            if (node.Tag == null) return;
            MemberDataClass member = node.Tag as MemberDataClass;

            if (member == null) return;

            // A field is rewritten only when it differs and is then marked light yellow as
            // unsaved; the bus is always set to "1 Backplane".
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
        /// Queues, for each point, its own member plus members 21 (0x0015) and 3 (0x0003), the same
        /// three members RefreshGrid shows.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass dev = null;

            Talvevan.EZZone.Watbus.Cmi cmi;
            List<AttributeId> Attributes = new List<AttributeId>();
            // This one-element attribute list is passed with every batch sent below.
            Attributes.Add(AttributeId.Read); //First attributes always read.
            List<Cmi> cmiList = new List<Cmi>();

            foreach (Node nodeDevice in BrowserGrid.Nodes)
            {
                // dev is the top-level row's device, and every batch built in this loop is sent to
                // it.
                dev = nodeDevice.Tag as DeviceClass;
                foreach (Node nodeClass in nodeDevice.Nodes)
                {
                    foreach (Node nodeMember in nodeClass.Nodes)
                    {
                        MemberDataClass member = nodeMember.Tag as MemberDataClass;


                        cmi = new Talvevan.EZZone.Watbus.Cmi();
                        cmi.ClassId = member.ClassId;
                        cmi.MemberId = member.MemberId;
                        cmi.InstanceId = member.Instance;
                        cmiList.Add(cmi);   

                        cmi = new Talvevan.EZZone.Watbus.Cmi();
                        cmi.ClassId = member.ClassId;
                        cmi.MemberId = 21; //0x0015 Is CT Reading Error
                        cmi.InstanceId = member.Instance;
                        cmiList.Add(cmi);

                        cmi = new Talvevan.EZZone.Watbus.Cmi();
                        cmi.ClassId = member.ClassId;
                        cmi.MemberId = 3; //0x0003 Is CT Reading Fault
                        cmi.InstanceId = member.Instance;
                        cmiList.Add(cmi);

                        // Each point adds exactly 3 entries and the list starts empty after each
                        // send, so a batch is sent when it reaches 33 entries, that is after 11
                        // points.
                        if (cmiList.Count > 30)
                        {
                            dev.ReadRandom(cmiList, Attributes, new Callback(ResponseHandler));
                            cmiList = new List<Cmi>();
                        }
                    }
                }
                // Leftover entries are sent per device, so no batch mixes two devices, and a
                // device with no points sends nothing.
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
        /// Returns "SlotN " for each class 194 instance on RmzDevice whose member 0x001F equals
        /// Zone, whose member 0x0020 equals Instance and whose member 0x001E is nonzero. Matches in
        /// instances 1 and 3 give "Slot1 Slot3 "; no match gives "".
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            // Get a list of slots slots that are mapped to this point. This can be multiple slots- limits may beused by many subsystems.
            string MappedSlotList = "";
            ClassInfoClass EquipmentClass = RmzDevice.FindClass(194);
            foreach (ClassDataClass CurrentEquipmentInstance in EquipmentClass.ClassData)
            {

                byte CheckClassId = CurrentEquipmentInstance.FindMember(0x001E).Value.Byte; //Current Sensor Device(1-80) Class ID
                byte CheckZone = CurrentEquipmentInstance.FindMember(0x001F).Value.Byte; //Current Sensor Device(1-80) Zone
                byte CheckInstance = CurrentEquipmentInstance.FindMember(0x0020).Value.Byte; //Current Sensor Device(1-80) Instance

                // Member 0x001E is only checked against zero, not against the point's class, and
                // instances where it is 0 are skipped.
                if ((CheckClassId) > 0) //Athough it should not happen, there are unused blank classes.
                {
                    if (CheckZone == Zone && CheckInstance == Instance)
                        MappedSlotList = MappedSlotList + "Slot" + CurrentEquipmentInstance.Instance.ToString() + " ";
                }
            }
            return MappedSlotList;
        }


        protected override void RefreshGrid()
        {
            // The loops walk device, class and point rows, and each point's cells are rewritten
            // from its member and the members of the same instance.
            foreach (Node nodeClassChannels in BrowserGrid.Nodes)
            {
                foreach (Node nodeInstance in nodeClassChannels.Nodes)
                {
                    foreach (Node nodePointType in nodeInstance.Nodes)
                    {
                        MemberDataClass member = nodePointType.Tag as MemberDataClass;
                        nodePointType[1] = member.Value.Float.ToString("F2");
                        nodePointType[2] = member.ParentClassInstance.FindMember(0x0015).Value.EnumString; //CT Reading Error Code
                        nodePointType[3] = member.ParentClassInstance.FindMember(0x0003).Value.EnumString; //CT Reading Fault
                        // FindMappedSlots scans every class 194 instance for each point. The
                        // status cell reads, for example, "Mapped Slot1 " or "Available".
                        string SlotNumbers = FindMappedSlots(member.Device.DeviceInfo.Zone, member.Instance);
                        if (SlotNumbers != "") nodePointType[4] = "Mapped " + SlotNumbers;
                        else nodePointType[4] = "Available";
                        //REMEMBER TO CHANGE THESE INDEXES WHEN ADDING MORE COLUMNS- THE FIRST COLUMN IS ALWAYS 0
                    }
                }

            }
            // The grid is repainted once, after all rows have been updated.
            BrowserGrid.Refresh();
        }

        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// The base save runs first, then the yellow marking on the bus, instance and zone fields
        /// is cleared.
        /// </summary>
        private void RmzCtMappingForm_SaveMapping_Click(object sender, System.EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        private void RmzCtMappingForm_SaveSettings_Click(object sender, System.EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        private void RmzCtMappingForm_SaveAllSettings_Click(object sender, System.EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }

        /// <summary>
        /// Saves the mapping, then the settings, and closes the form; the save-to-all settings are
        /// not run.
        /// </summary>
        private void RmzCtMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            Close();
        }
    }
}
