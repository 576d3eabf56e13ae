/*
 * Builds and refreshes a tree grid of output points for the RMZ mapping form, listing member 8 of
 * classes 6, 61, 62, 63 and 64. Members 1, 2, 5 and 20 are included wherever a class instance has
 * them. BuildBrowser shows the digital outputs panel, hooks the save buttons and a one-item
 * context menu, fills the slot label and adds seven columns. It then builds device, class and
 * member nodes before calling HighlightSelected and PollLiveData. PollLiveData reads the shown
 * members in per-device batches, and RefreshGrid rewrites the cells and the mapping status from
 * the RMZ slot table in class 194. Double-clicking a point loads its zone and instance into the
 * mapping fields, and the context menu's unenroll item sends three writes to each selected point's
 * device.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using CommonTools;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Inherits RmzMappingForm for RMZ-HEAT-*-DIG series of devices. 
    /// Implements intializers and event handlers according to equivalent member
    /// attributes available in RMZ-HEAT-*-DIG series. 	
    /// </summary>
    public class RmzHeatDigMappingForm : RmzMappingForm
    {
        /// <summary>
        /// Call once per form instance: each call subscribes the handlers again, creates another
        /// context menu and adds seven more columns to BrowserGrid. Device and class nodes are only
        /// added for entries not yet in ListedDevices or ListedClasses.
        /// </summary>
        public void BuildBrowser()
        {
            // Moves the digital outputs panel into panelSettings and hides the limit, sensor,
            // analog and CT panels, so only output settings show in the shared settings area.
            this.panelDigitalOutputs.Parent = this.panelSettings;
            this.panelLimitSettings.Visible = false;
            this.panelSensorSettings.Visible = false;
            this.panelAnalogOutputs.Visible = false;
            this.panelCtSettings.Visible = false;
            /////
            RefreshSelectedDeviceName();
            // Each handler wraps a base save method and adds a colour reset or a form close around
            // it.
            this.buttonSaveMapping.Click += new System.EventHandler(this.RmzHeatDigMappingForm_SaveMapping_Click);
            this.buttonSaveSettings.Click += new System.EventHandler(this.RmzHeatDigMappingForm_SaveSettings_Click);
            this.buttonSaveSettingsToAll.Click += new System.EventHandler(this.RmzHeatDigMappingForm_SaveAllSettings_Click);
            this.buttonSaveEverything.Click += new System.EventHandler(this.RmzHeatDigMappingForm_SaveEverything_Click);
            ContextMenuStrip rightClickOptions = new ContextMenuStrip();
            // This text is the only link to the action: RightClickOptions_ItemClicked switches on
            // the exact same string, so the two must change together.
            rightClickOptions.Items.Add("Unenroll Output from RMZ");
            rightClickOptions.ItemClicked += new ToolStripItemClickedEventHandler(this.RightClickOptions_ItemClicked);
            this.BrowserGrid.Click += new System.EventHandler(BrowserGrid_Click);
            this.BrowserGrid.DoubleClick += new System.EventHandler(BrowserGrid_DoubleClick);
            this.BrowserGrid.Location = new System.Drawing.Point(1, 1);
            this.BrowserGrid.Name = "treeListViewBrowser";
            this.BrowserGrid.Size = new System.Drawing.Size(800, 400);
            this.BrowserGrid.Dock = DockStyle.Fill;
            this.BrowserGrid.TabIndex = 2;
            // Attaching the menu to BrowserGrid makes it open on a right-click anywhere in the
            // grid, and it acts on the grid's current selection rather than the clicked row.
            this.BrowserGrid.ContextMenuStrip = rightClickOptions;


            // Same slot label as the CT form: the second space-separated token of each entry's
            // first cell is parsed. Entries "Slot 2" and "Slot 6" give "Slots 2,6", and a missing
            // or non-numeric token throws.
            List<int> ListSlots = new List<int>();
            foreach (Node node in NodeList)
            {
                string str = node[0].ToString();
                string[] split = str.Split(' ');
                string slot = split[1];
                int slotnum = Convert.ToInt16(slot);
                ListSlots.Add(slotnum);
            }
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";

            labelSlot.Text += String.Join(",", ListSlots.ToArray());

            TreeListColumn treeColumnPoint = new TreeListColumn("treePoint");
            treeColumnPoint.Width = 170;
            treeColumnPoint.Caption = "Device | Point";

            TreeListColumn treeColumnValue = new TreeListColumn("treeValue");
            treeColumnValue.Width = 50;
            treeColumnValue.Caption = "% Output";

            TreeListColumn treeColumnDir = new TreeListColumn("treeDirection");
            treeColumnDir.Width = 90;
            treeColumnDir.Caption = "Direction";

            TreeListColumn treeColumnType = new TreeListColumn("treeType");
            treeColumnType.Width = 90;
            treeColumnType.Caption = "Output Type";

            TreeListColumn treeColumnAlgo = new TreeListColumn("treeAlgo");
            treeColumnAlgo.Width = 100;
            treeColumnAlgo.Caption = "Algorithm";

            TreeListColumn treeColumnFunc = new TreeListColumn("treeFuntion");
            treeColumnFunc.Width = 140;
            treeColumnFunc.Caption = "Output Function";

            TreeListColumn treeColumnStatus = new TreeListColumn("treeStatus");
            treeColumnStatus.Width = 160;
            treeColumnStatus.Caption = "Mapping Status";

            // Columns are added in a different order from their creation. The resulting indexes,
            // which RefreshGrid writes by, are 0 point, 1 % output, 2 direction, 3 algorithm, 4
            // output function, 5 output type and 6 mapping status.
            this.BrowserGrid.Columns.Add(treeColumnPoint);
            this.BrowserGrid.Columns.Add(treeColumnValue);
            this.BrowserGrid.Columns.Add(treeColumnDir);
            this.BrowserGrid.Columns.Add(treeColumnAlgo);
            this.BrowserGrid.Columns.Add(treeColumnFunc);
            this.BrowserGrid.Columns.Add(treeColumnType);
            this.BrowserGrid.Columns.Add(treeColumnStatus);

            foreach (DeviceClass dev in Devices)
            {
                foreach (ClassInfoClass classObject in dev.ClassesInfo)
                {
                    foreach (ClassDataClass classInst in classObject.ClassData)
                    {
                        // DevNode and ClassNode keep their values across iterations, so each
                        // member node is attached to the class node created most recently. This
                        // relies on the device-then-class nesting of these loops.
                        foreach (MemberDataClass memberInst in classInst.MemberData)
                        {
                            /// Filter this list appropriately depending on device type.
                            if (
                                 ((classInst.ClassId == 61) && (memberInst.MemberId == 8)) ||
                                 ((classInst.ClassId == 62) && (memberInst.MemberId == 8)) ||
                                 ((classInst.ClassId == 64) && (memberInst.MemberId == 8)) ||
                                 ((classInst.ClassId == 63) && (memberInst.MemberId == 8)) ||
                                 ((classInst.ClassId == 6) && (memberInst.MemberId == 8))
                               )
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
                                Node MemberNode = ClassNode.Nodes.Add(memberInst.ParentClassInstance.Name);
                                MemberNode[1] = memberInst.Value.Float.ToString("F2");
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
        /// Dispatches on the clicked item's text. The single case passes the grid's whole current
        /// selection, so several outputs can be unenrolled with one click.
        /// </summary>
        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case ("Unenroll Output from RMZ"):
                    UnenrollOutput(this.BrowserGrid.NodesSelection);
                    break;
            }
        }
        
        /// <summary>
        /// Same behaviour as the CT form: only nodes tagged with MemberDataClass act. The bus,
        /// instance and zone fields take the point's values and turn LightYellow only when their
        /// text actually changes.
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
        /// Queues a read of each member node's own value. Members 5, 2, 1 and 20 of the same class
        /// instance are added only when the instance has them, matching the null checks in
        /// RefreshGrid, so one point adds one to five entries. Only the Value attribute is
        /// requested.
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
                // The device for every batch sent inside this loop comes from the top-level node's
                // tag.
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

                        //
                        RequestList.Add(element);

                        if (memData.ParentClassInstance.FindMember(5) != null)
                        {
                            element = new Cmi();
                            element.ClassId = memData.ClassId;
                            element.MemberId = 5;
                            element.InstanceId = memData.Instance;

                            RequestList.Add(element);
                        }

                        if (memData.ParentClassInstance.FindMember(2) != null)
                        {
                            element = new Cmi();
                            element.ClassId = memData.ClassId;
                            element.MemberId = 2;
                            element.InstanceId = memData.Instance;

                            RequestList.Add(element);
                        }

                        if (memData.ParentClassInstance.FindMember(1) != null)
                        {
                            element = new Cmi();
                            element.ClassId = memData.ClassId;
                            element.MemberId = 1;
                            element.InstanceId = memData.Instance;

                            RequestList.Add(element);
                        }

                        if (memData.ParentClassInstance.FindMember(20) != null)
                        {
                            element = new Cmi();
                            element.ClassId = memData.ClassId;
                            element.MemberId = 20;
                            element.InstanceId = memData.Instance;

                            RequestList.Add(element);
                        }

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
        /// Same slot scan as the CT form, but this table reads member 21 as the class, member 22 as
        /// the zone and member 23 as the instance. Rows with a zero class are skipped, and each
        /// match appends "Slot", the row's instance and a space, for example "Slot4 ".
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            String Slots = "";
            ClassInfoClass assignmentTable = RmzDevice.FindClass(194);

            foreach (ClassDataClass memberInst in assignmentTable.ClassData)
            {
                Byte ZoneOfMark = memberInst.FindMember(22).Value.Byte;
                Byte InstOfMark = memberInst.FindMember(23).Value.Byte;
                Byte ClassOfMark = memberInst.FindMember(21).Value.Byte;

                if (ClassOfMark > 0)
                {
                    if (ZoneOfMark == Zone && InstOfMark == Instance)
                        Slots += "Slot" + memberInst.Instance + " ";
                }
            }
            return Slots;
        }

        /// <summary>
        /// Rewrites column 0 with the parent class instance's name and column 1 with the value to
        /// two decimals. It then writes the enum text of members 1, 2, 5 and 20 into columns 2, 3,
        /// 4 and 5. If the instance lacks one of those members, that cell keeps whatever it held
        /// before.
        /// </summary>
        protected override void RefreshGrid()
        {
            MemberDataClass memberObj;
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
                        memNode[0] = dataObj.ParentClassInstance.Name;
                        memNode[1] = dataObj.Value.Float.ToString("F2");
                        memberObj = dataObj.ParentClassInstance.FindMember(1);
                        if (memberObj != null)
                            memNode[2] = memberObj.Value.EnumString;
                        memberObj = dataObj.ParentClassInstance.FindMember(2);
                        if (memberObj != null)
                            memNode[3] = memberObj.Value.EnumString;
                        memberObj = dataObj.ParentClassInstance.FindMember(5);
                        if (memberObj != null)
                            memNode[4] = memberObj.Value.EnumString;
                        memberObj = dataObj.ParentClassInstance.FindMember(20);
                        if (memberObj != null)
                            memNode[5] = memberObj.Value.EnumString;

                        // Column 6 becomes "Mapped " plus the slot list, or "Available" when
                        // FindMappedSlots returns an empty string.
                        string slotNums = FindMappedSlots(dataObj.Device.DeviceInfo.Zone, dataObj.Instance);
                        if (slotNums != "")
                            memNode[6] = "Mapped " + slotNums;
                        else
                            memNode[6] = "Available";
                    }
                }
            }
            // Repaints once after all rows are updated.
            BrowserGrid.Refresh();
        }

        /// <summary>
        /// For each selected node tagged with member data, builds three writes aimed at that
        /// point's class and instance. They go out in one WriteRandom call to the point's own
        /// device, and device and class nodes are skipped. The writes keep this order: member 5
        /// with the Float representation, then member 12 set to 0, then member 6 set to 1, both as
        /// bytes.
        /// </summary>
        private void UnenrollOutput(NodesSelection Nodes)
        {
            // The list required to remove the control value, then enable the limit to take back over again.
            foreach (Node node in Nodes)
            {
                // A new list is made for each node, so every WriteRandom call carries only that
                // node's three attributes.
                List<Talvevan.EZZone.Watbus.WatbusAttributes> listAttrEnabled = new List<Talvevan.EZZone.Watbus.WatbusAttributes>();

                MemberDataClass mDataObj = node.Tag as MemberDataClass;
                if (mDataObj == null)
                    continue;
                DeviceClass dataObj = mDataObj.Device;

                //** 0) Write the external control value to 62, "Not In Control".
                Talvevan.EZZone.Watbus.WatbusAttributes attrib = new Talvevan.EZZone.Watbus.WatbusAttributes();
                attrib.ClassId = (Int32)mDataObj.ClassId;
                attrib.Instance = (Int32)mDataObj.Instance;
                attrib.Representation = Talvevan.EZZone.Watbus.DataRepresentation.Float;
                attrib.MemberId = 5;
                attrib.ValueAsLong = (Int64)62;
                listAttrEnabled.Add(attrib);

                //** 1) Remove user limit.
                attrib = new Talvevan.EZZone.Watbus.WatbusAttributes();
                attrib.ClassId = (Int32)mDataObj.ClassId;
                attrib.Instance = (Int32)mDataObj.Instance;
                attrib.Representation = Talvevan.EZZone.Watbus.DataRepresentation.Byte;
                attrib.MemberId = 12;
                attrib.ValueAsLong = (Int64)(0);
                listAttrEnabled.Add(attrib);


                //** 2) Enable the on-board limit.
                attrib = new Talvevan.EZZone.Watbus.WatbusAttributes();
                attrib.ClassId = (Int32)mDataObj.ClassId;
                attrib.Instance = (Int32)mDataObj.Instance;
                attrib.Representation = Talvevan.EZZone.Watbus.DataRepresentation.Byte;
                attrib.MemberId = 6;
                attrib.ValueAsLong = (Int64)(1);
                listAttrEnabled.Add(attrib);

                dataObj.WriteRandom(listAttrEnabled);
            }
        }

        /// <summary>
        /// Subscribed in BuildBrowser; its body is empty, so a single click changes nothing on the
        /// form.
        /// </summary>
        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }

        #region Mapping Manager Form Functions
        /// <summary>
        /// Runs the base mapping save, then clears the LightYellow marks left by a double-click.
        /// </summary>
        private void RmzHeatDigMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            this.buttonSaveMapping_Click(sender, e);
            this.comboBoxBus.BackColor = System.Drawing.Color.White;
            this.textBoxInstance.BackColor = System.Drawing.Color.White;
            this.textBoxZone.BackColor = System.Drawing.Color.White;
        }

        private void RmzHeatDigMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            this.buttonSaveSettings_Click(sender, e);
        }

        private void RmzHeatDigMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            this.buttonSaveAllSettings_Click(sender, e);
        }

        //
        private void RmzHeatDigMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            // Saves mapping first and settings second, resets the three field colours, then closes
            // the form.
            this.buttonSaveMapping_Click(sender, e);
            this.buttonSaveSettings_Click(sender, e);
            this.comboBoxBus.BackColor = System.Drawing.Color.White;
            this.textBoxInstance.BackColor = System.Drawing.Color.White;
            this.textBoxZone.BackColor = System.Drawing.Color.White;
            this.Close();
        }
        #endregion

    }
}
