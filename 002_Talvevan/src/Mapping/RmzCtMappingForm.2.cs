/*
 * Builds and refreshes a tree grid of current-transformer points for the RMZ mapping form, keeping
 * only member 7 of class 15 from each device together with members 21 and 3 of the same class
 * instance. BuildBrowser rewires the inherited panels and save buttons, fills the slot label and
 * adds five columns. It then builds device, class and member nodes before calling
 * HighlightSelected and PollLiveData. PollLiveData reads those members back in per-device batches,
 * and RefreshGrid rewrites the cells and the mapping status from the RMZ slot table in class 194.
 * Double-clicking a point loads its zone and instance into the mapping fields that the save
 * handlers pass to the base save methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using CommonTools;


namespace Talvevan.Mapping
{
    /// <summary>
    /// Inherits RmzMappingForm for RMZ-CT1-X series of devices. 
    /// Implements intializers and event handlers according to equivalent member
    /// attributes available in RMZ-CT1-X series. 	
    /// </summary>
    public class RmzCtMappingForm : RmzMappingForm
    {
        /// <summary>
        /// Call once per form instance: each call subscribes the click handlers again and adds five
        /// more columns to BrowserGrid. Device and class nodes are only added when the device or
        /// class is not yet in ListedDevices or ListedClasses.
        /// </summary>
        public void BuildBrowser()
        {
            // Moves the CT settings panel into panelSettings and hides the limit, digital output,
            // sensor and analog panels, so only CT settings show in the shared settings area.
            this.panelCtSettings.Parent = this.panelSettings;
            this.panelLimitSettings.Visible = false;
            this.panelDigitalOutputs.Visible = false;
            this.panelSensorSettings.Visible = false;
            this.panelAnalogOutputs.Visible = false;
            /////
            RefreshSelectedDeviceName();
            // Each handler wraps a base save method and adds a colour reset or a form close around
            // it.
            this.buttonSaveMapping.Click += new System.EventHandler(this.RmzCtMappingForm_SaveMapping_Click);
            this.buttonSaveSettings.Click += new System.EventHandler(this.RmzCtMappingForm_SaveSettings_Click);
            this.buttonSaveSettingsToAll.Click += new System.EventHandler(this.RmzCtMappingForm_SaveAllSettings_Click);
            this.buttonSaveEverything.Click += new System.EventHandler(this.RmzCtMappingForm_SaveEverything_Click);
            this.BrowserGrid.Click += new System.EventHandler(BrowserGrid_Click);
            this.BrowserGrid.DoubleClick += new System.EventHandler(BrowserGrid_DoubleClick);
            this.BrowserGrid.Location = new System.Drawing.Point(1, 1);
            this.BrowserGrid.Name = "treeListViewBrowser";
            this.BrowserGrid.Size = new System.Drawing.Size(800, 400);
            this.BrowserGrid.Dock = DockStyle.Fill;
            this.BrowserGrid.TabIndex = 2;


            // The first cell of each NodeList entry is split on spaces and the second token is
            // parsed, so "Slot 3" gives 3. Text with no space throws IndexOutOfRangeException, and
            // a token that is not a number or lies outside the Int16 range throws from
            // Convert.ToInt16.
            List<int> ListSlots = new List<int>();
            foreach (Node node in NodeList)
            {
                string str = node[0].ToString();
                string[] split = str.Split(' ');
                string slot = split[1];
                int slotnum = Convert.ToInt16(slot);
                ListSlots.Add(slotnum);
            }
            // With two nodes reading "Slot 1" and "Slot 4" the label becomes "Slots 1,4"; with one
            // it becomes "Slot 1".
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";

            labelSlot.Text += String.Join(",", ListSlots.ToArray());

            TreeListColumn treeColumnPoint = new TreeListColumn("treePoint");
            treeColumnPoint.Width = 180;
            treeColumnPoint.Caption = "Device | Point";

            TreeListColumn treeColumnValue = new TreeListColumn("treeValue");
            treeColumnValue.Width = 80;
            treeColumnValue.Caption = "CT Reading";

            TreeListColumn treeColumnErr = new TreeListColumn("treeError");
            treeColumnErr.Width = 80;
            treeColumnErr.Caption = "Sensor Error";

            TreeListColumn treeColumnFault = new TreeListColumn("treeError");
            treeColumnFault.Width = 80;
            treeColumnFault.Caption = "Fault";

            TreeListColumn treeColumnStatus = new TreeListColumn("treeStatus");
            treeColumnStatus.Width = 160;
            treeColumnStatus.Caption = "Mapping Status";

            // The add order fixes the cell indexes used here and in RefreshGrid: 0 point, 1 CT
            // reading, 2 sensor error, 3 fault, 4 mapping status.
            this.BrowserGrid.Columns.Add(treeColumnPoint);
            this.BrowserGrid.Columns.Add(treeColumnValue);
            this.BrowserGrid.Columns.Add(treeColumnErr);
            this.BrowserGrid.Columns.Add(treeColumnFault);
            this.BrowserGrid.Columns.Add(treeColumnStatus);

            foreach (DeviceClass dev in Devices)
            {
                foreach (ClassInfoClass classObject in dev.ClassesInfo)
                {
                    foreach (ClassDataClass classInst in classObject.ClassData)
                    {
                        // DevNode and ClassNode keep their values across iterations, so each
                        // member node goes under the class node created most recently. This relies
                        // on the loops visiting classes device by device.
                        foreach (MemberDataClass memberInst in classInst.MemberData)
                        {
                            /// Filter this list appropriately depending on device type.
                            if (classInst.ClassId == 15 && memberInst.MemberId == 7)
                            {
                                /// If unique device, add it to the device list. 
                                if (ListedDevices.Contains(dev) == false)
                                {
                                    ListedDevices.Add(dev);
                                    DevNode = BrowserGrid.Nodes.Add((dev.DeviceInfo.ModelNumber + "    Zone " + dev.DeviceInfo.Zone));
                                    DevNode.Tag = dev;
                                }

                                /// If unique class, add it to the device node. 
                                if (ListedClasses.Contains(classObject) == false)
                                {
                                    ListedClasses.Add(classObject);
                                    ClassNode = DevNode.Nodes.Add(classObject.Name);
                                    ClassNode.Tag = classObject;
                                }

                                /// Add the member node. 
                                Node MemberNode = ClassNode.Nodes.Add(memberInst.NameWithInstance);
                                // Cells are seeded from cached data: column 1 holds the reading to
                                // two decimals, column 2 holds the byte of member 21 passed
                                // through ErrorToString, and column 3 holds member 3's enum text.
                                // Column 4 stays empty until RefreshGrid runs.
                                MemberNode[1] = memberInst.Value.Float.ToString("F2");
                                MemberNode[2] = ErrorToString(classInst.FindMember(21).Value.Byte);
                                MemberNode[3] = classInst.FindMember(3).Value.EnumString;
                                MemberNode.Tag = memberInst;
                            }
                        }
                    }
                }
            }
            /// Expand the entire tree after it is built.  This is what operators
            /// of the control would want to see at a glance and less messy.
            foreach (Node node in BrowserGrid.Nodes)
            {
                node.ExpandAll();
            }
            /// Mark those already configured for RMZ control in blue. 
            HighlightSelected();
            ///
            PollLiveData(); 
        }

        /// <summary>
        /// Device and class nodes carry DeviceClass or ClassInfoClass tags, so the as-cast yields
        /// null for them and only member nodes change the form. For a member node, the bus is set
        /// to "1 Backplane" and the instance and zone boxes take the point's values. Only fields
        /// whose text actually changes turn LightYellow, and they stay that colour until Save
        /// Mapping resets them to White.
        /// </summary>
        private void BrowserGrid_DoubleClick(object sender, System.EventArgs e)
        {   
            TreeListView tlv = sender as TreeListView;
            Node node = tlv.FocusedNode;
            if (node == null || node.Tag == null)
            {
                return;
            }
            MemberDataClass dataObj = node.Tag as MemberDataClass;

            if (dataObj == null)
            {
                return;
            }
            if (comboBoxBus.Text != "1 Backplane")
            {
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = System.Drawing.Color.LightYellow;
            }
            if (textBoxInstance.Text != dataObj.Instance.ToString())
            {
                textBoxInstance.Text = dataObj.Instance.ToString();
                textBoxInstance.BackColor = System.Drawing.Color.LightYellow;
            }
            if (textBoxZone.Text != dataObj.Device.DeviceInfo.Zone.ToString())
            {
                textBoxZone.Text = dataObj.Device.DeviceInfo.Zone.ToString();
                textBoxZone.BackColor = System.Drawing.Color.LightYellow;
            }
        }

        /// <summary>
        /// For each member node, queues three reads against the same class instance: the member's
        /// own value, member 21 and member 3. Only the Value attribute is requested.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass dev = null;
            Cmi element;
            List<Talvevan.EZZone.Watbus.AttributeId> AttribList = new List<Talvevan.EZZone.Watbus.AttributeId>();
            AttribList.Add(Talvevan.EZZone.Watbus.AttributeId.Value);
            List<Cmi> RequestList = new List<Cmi>();

            foreach (Node deviceNode in BrowserGrid.Nodes)
            {
                // The device for the whole batch comes from the top-level node's tag.
                dev = deviceNode.Tag as DeviceClass;
                foreach (Node classNode in deviceNode.Nodes)
                {
                    foreach (Node memNode in classNode.Nodes)
                    {
                        //
                        MemberDataClass memData = memNode.Tag as MemberDataClass;

                        //
                        element = new Cmi();
                        element.ClassId = memData.ClassId;
                        element.MemberId = memData.MemberId;
                        element.InstanceId = memData.Instance;

                        RequestList.Add(element);

                        // Sensor Error.
                        element = new Cmi();
                        element.ClassId = memData.ClassId;
                        element.MemberId = 21;
                        element.InstanceId = memData.Instance;

                        //
                        RequestList.Add(element);

                        // Error.
                        element = new Cmi();
                        element.ClassId = memData.ClassId;
                        element.MemberId = 3;
                        element.InstanceId = memData.Instance;

                        //
                        RequestList.Add(element);

                        //
                        if (RequestList.Count > 30)
                        {
                            dev.ReadRandom(RequestList, AttribList, ResponseHandler);
                            RequestList = new List<Cmi>();
                        }
                    }
                }
                //
                if (RequestList.Count > 0)
                {
                    dev.ReadRandom(RequestList, AttribList, ResponseHandler);
                    RequestList = new List<Cmi>();
                }
            }
        }

        /// <summary>
        /// Passed to ReadRandom as the callback for every batch; its body takes no action on the
        /// transaction.
        /// </summary>
        private void ResponseHandler(Transaction Trans)
        {

        }

        /// <summary>
        /// Treats each class instance of the RMZ device's class 194 as a slot row. It lists the
        /// rows whose member 31 equals Zone and member 32 equals Instance, skipping rows whose
        /// member 30 is zero. For zone 3 and instance 1, rows 2 and 5 holding non-zero member 30,
        /// zone 3 and instance 1 give "Slot2 Slot5 " with a trailing space; no match gives an empty
        /// string.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            String Slots = "";
            ClassInfoClass assignmentTable = RmzDevice.FindClass(194);

            foreach (ClassDataClass memberInst in assignmentTable.ClassData)
            {
                Byte ZoneOfMark = memberInst.FindMember(31).Value.Byte;
                Byte InstOfMark = memberInst.FindMember(32).Value.Byte;
                Byte ClassOfMark = memberInst.FindMember(30).Value.Byte;

                if (ClassOfMark > 0)
                {
                    if (ZoneOfMark == Zone && InstOfMark == Instance)
                        Slots += "Slot" + memberInst.Instance + " ";
                }
            }
            return Slots;
        }

        /// <summary>
        /// Rewrites every member row from cached member data. Here column 2 takes member 21's enum
        /// text, while BuildBrowser put the ErrorToString result there.
        /// </summary>
        protected override void RefreshGrid()
        {
            MemberDataClass dataObj;
            foreach (Node deviceNode in this.BrowserGrid.Nodes)
            {
                foreach (Node classNode in deviceNode.Nodes)
                {
                    foreach (Node memNode in classNode.Nodes)
                    {
                        //
                        dataObj = memNode.Tag as MemberDataClass;

                        //
                        memNode[1] = dataObj.Value.Float.ToString("F2");
                        memNode[2] = dataObj.ParentClassInstance.FindMember(21).Value.EnumString;
                        memNode[3] = dataObj.ParentClassInstance.FindMember(3).Value.EnumString;

                        // Column 4 becomes "Mapped " plus the slot list, for example "Mapped Slot2
                        // ", or "Available" when no slot row matches.
                        string slotNums = FindMappedSlots(dataObj.Device.DeviceInfo.Zone, dataObj.Instance);
                        if (slotNums != "")
                            memNode[4] = "Mapped " + slotNums;
                        else
                            memNode[4] = "Available";
                    }
                }
            }
            // Repaints once after all rows are updated instead of once per row.
            BrowserGrid.Refresh();
        }

        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }

        #region Mapping Manager Form Functions
        /// <summary>
        /// Runs the base mapping save, then clears the LightYellow marks left by a double-click.
        /// </summary>
        private void RmzCtMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            this.buttonSaveMapping_Click(sender, e);
            this.comboBoxBus.BackColor = System.Drawing.Color.White;
            this.textBoxInstance.BackColor = System.Drawing.Color.White;
            this.textBoxZone.BackColor = System.Drawing.Color.White;
        }

        private void RmzCtMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            this.buttonSaveSettings_Click(sender, e);
        }

        private void RmzCtMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            this.buttonSaveAllSettings_Click(sender, e);
        }

        //
        private void RmzCtMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            // Saves mapping first and settings second, then closes the form without resetting the
            // field colours.
            this.buttonSaveMapping_Click(sender, e);
            this.buttonSaveSettings_Click(sender, e);
            this.Close();
        }
        #endregion

    }
}
