/*
 * Lists, in a tree grid, every member with class id 18 and member id 18 across the form's devices,
 * grouped as device, class, then class instance, and shows whether the RMZ device's logic-function
 * table maps each one to a slot. BuildBrowser does the one-time setup: it wires the handlers, adds
 * the columns, builds the node tree, then calls HighlightSelected and PollLiveData. PollLiveData
 * sends batched reads per device, and RefreshGrid fills each row from the values its member object
 * holds, using FindMappedSlots for the status column. Double-clicking a row copies its zone and
 * instance into the mapping fields and marks the changed ones yellow. The save wrappers turn those
 * fields white again, and the context menu unenrolls the selected outputs by writing three
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.IO.Ports;
using System.Drawing;
using CommonTools;

using Talvevan.EZZone.Watbus;
using System.Diagnostics.CodeAnalysis;

namespace Talvevan.Mapping
{
    public class RmzAuxAnalogMappingForm : Talvevan.Mapping.RmzMappingForm
    {
        /// <summary>
        /// Moves the analog-output panel into the settings panel and hides the other setting
        /// panels, so only analog-output settings show. The remaining steps build the grid that
        /// PollLiveData and RefreshGrid later walk.
        /// </summary>
        public void BuildBrowser()
        {
            panelAnalogOutputs.Parent = this.panelSettings;
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelCtSettings.Visible = false;
            panelDigitalOutputs.Visible = false;

            RefreshSelectedDeviceName();

            // Create save event handlers
            this.buttonSaveMapping.Click += new EventHandler(this.RmzAuxAnalogMappingForm_SaveMapping_Click);
            this.buttonSaveSettings.Click += new EventHandler(this.RmzAuxAnalogMappingForm_SaveSettings_Click);
            this.buttonSaveSettingsToAll.Click += new EventHandler(this.RmzAuxAnalogMappingForm_SaveAllSettings_Click);
            this.buttonSaveEverything.Click += new EventHandler(this.RmzAuxAnalogMappingForm_SaveEverything_Click);

            ContextMenuStrip RightClickMenu = new ContextMenuStrip();
            // This text must match the case label in RightClickOptions_ItemClicked exactly,
            // because that handler picks its action by the clicked item's text.
            RightClickMenu.Items.Add("Unenroll Output from RMZ");
            RightClickMenu.ItemClicked += this.RightClickOptions_ItemClicked;

            BrowserGrid.Click += new EventHandler(this.BrowserGrid_Click);
            BrowserGrid.DoubleClick += new EventHandler(this.BrowserGrid_DoubleClick);
            BrowserGrid.Location = new System.Drawing.Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800, 400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            BrowserGrid.ContextMenuStrip = RightClickMenu;

            List<int> SlotIds = new List<int>();

            foreach (Node item in NodeList)
            {
                // Each NodeList entry's first cell is expected to read like "Slot 3": the split
                // gives ["Slot","3"] and the second token becomes 3. Text with no space throws
                // IndexOutOfRangeException, a non-numeric token throws FormatException, and a
                // value above 32767 throws OverflowException.
                string SlotId = item[0].ToString();
                string[] SlotName = SlotId.Split(' ');
                Int16 SlotId2 = Convert.ToInt16(SlotName[1]);

                SlotIds.Add(SlotId2);

            }

            // With two entries for slots 3 and 5 the label reads "Slots 3,5". With one it reads
            // "Slot 3". With an empty NodeList it is just "Slot ".
            if (NodeList.Count > 1)
                this.labelSlot.Text = "Slots ";
            else
                this.labelSlot.Text = "Slot ";

            this.labelSlot.Text += System.String.Join(",",SlotIds.ToArray());
            
            TreeListColumn treeColumn1 = new TreeListColumn("treePoint");
            treeColumn1.Width = 170;
            treeColumn1.Caption = "Device | Point";

            TreeListColumn treeColumn2 = new TreeListColumn("treeValue");
            treeColumn2.Width = 50;
            treeColumn2.Caption = "User Output";

            TreeListColumn treeColumn3 = new TreeListColumn("treeElecOut");
            treeColumn3.Width = 70;
            treeColumn3.Caption = "Elec. Output";

            TreeListColumn treeColumn4 = new TreeListColumn("treeType");
            treeColumn4.Width = 80;
            treeColumn4.Caption = "Output Type";

            TreeListColumn treeFunction = new TreeListColumn("treeFunction");
            treeFunction.Width = 80;
            treeFunction.Caption = "Function";

            TreeListColumn treeColumnCHi = new TreeListColumn("treeScaleHigh");
            treeColumnCHi.Width = 50;
            treeColumnCHi.Caption = "Elec. Hi";

            TreeListColumn treeColumnCLo = new TreeListColumn("treeScaleLow");
            treeColumnCLo.Width = 50;
            treeColumnCLo.Caption = "Elec. Lo";

            TreeListColumn treeColumnScaleHi = new TreeListColumn("treeScaleHigh");
            treeColumnScaleHi.Width = 50;
            treeColumnScaleHi.Caption = "Scale Hi";

            TreeListColumn treeColumnScaleLo = new TreeListColumn("treeScaleLow");
            treeColumnScaleLo.Width = 50;
            treeColumnScaleLo.Caption = "Scale Lo";

            TreeListColumn treeColumn5 = new TreeListColumn("treeStatus");
            treeColumn5.Width = 160;
            treeColumn5.Caption = "Mapping Status";

            // The add order fixes the cell indexes: RefreshGrid writes SubNode[0] through
            // SubNode[9], and each index lands in the column added at that position here.
            BrowserGrid.Columns.Add(treeColumn1);
            BrowserGrid.Columns.Add(treeColumn2);
            BrowserGrid.Columns.Add(treeColumn3);
            BrowserGrid.Columns.Add(treeColumn4);
            BrowserGrid.Columns.Add(treeFunction);
            BrowserGrid.Columns.Add(treeColumnCHi);
            BrowserGrid.Columns.Add(treeColumnCLo);
            BrowserGrid.Columns.Add(treeColumnScaleHi);
            BrowserGrid.Columns.Add(treeColumnScaleLo);
            BrowserGrid.Columns.Add(treeColumn5);

            // Walks every member of every class instance of every device, but only a member whose
            // instance has class id 18 and member id 18 produces a row. All three levels of the
            // tree (device, class, member) are created only here. PollLiveData and RefreshGrid
            // rely on exactly this depth and on every third-level Tag being a MemberDataClass.
            foreach (DeviceClass device in this.Devices)
            {
                foreach (ClassInfoClass classInfo in device.ClassesInfo)
                {
                    foreach (ClassDataClass classData in classInfo.ClassData)
                    {
                        foreach (MemberDataClass memberData in classData.MemberData)
                        {

                            // only do analog outputs
                            if (classData.ClassId == 18)
                            {
                                // only do value for now
                                if (memberData.MemberId == 18)
                                {
                                    // Start with what the device looks like
                                    if (!this.ListedDevices.Contains(device))
                                    {
                                        this.ListedDevices.Add(device);
                                        this.DevNode = this.BrowserGrid.Nodes.Add(
                                            device.DeviceInfo.ModelNumber + "    Zone " + 
                                            device.DeviceInfo.Zone.ToString()
                                            );
                                        this.DevNode.Tag = device;
                                    }

                                    // variable could be on various instances of class
                                    if (!this.ListedClasses.Contains(classInfo))
                                    {
                                        this.ListedClasses.Add(classInfo);
                                        this.ClassNode = this.DevNode.Nodes.Add(classInfo.Name);
                                        this.ClassNode.Tag = classInfo;
                                    }

                                    Node MemberNode = this.ClassNode.Nodes.Add(memberData.ParentClassInstance.Name);
                                    // The value shows to two decimals, so 12.345 displays as
                                    // "12.35". RefreshGrid later rewrites this cell the same way.
                                    MemberNode[1] = memberData.Value.Float.ToString("F2");
                                    MemberNode.Tag = memberData;
                                }
                            }
                        }
                    }
                }
            }

            // Expands every device node fully, so each member row is visible without clicking.
            foreach (Node DevNode in BrowserGrid.Nodes)
            {
                DevNode.ExpandAll();
            }

            HighlightSelected();

            // Issues the first device reads for the rows just built.
            PollLiveData();
        }

        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "Unenroll Output from RMZ":
                    UnenrollOutput(this.BrowserGrid.NodesSelection);
                    break;
            }
        }

        /// <summary>
        /// Only member rows react, because device and class rows carry DeviceClass and
        /// ClassInfoClass tags, which the cast turns into null. Each field is set, and painted
        /// LightYellow, only when its text differs, so fields already holding the right value keep
        /// their colour. The bus is always set to "1 Backplane".
        /// </summary>
        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView tView = sender as TreeListView;
            Node node = tView.FocusedNode;
            if (node != null && node.Tag != null)
            {
                MemberDataClass Member = node.Tag as MemberDataClass;

                if (Member != null)
                {
                    if (comboBoxBus.Text != "1 Backplane")
                    {
                        comboBoxBus.Text = "1 Backplane";
                        comboBoxBus.BackColor = Color.LightYellow;
                    }
                    if (textBoxInstance.Text != Member.Instance.ToString())
                    {
                        textBoxInstance.Text = Member.Instance.ToString();
                        textBoxInstance.BackColor = Color.LightYellow;
                    }

                    if (textBoxZone.Text != Member.Device.DeviceInfo.Zone.ToString())
                    {
                        textBoxZone.Text = Member.Device.DeviceInfo.Zone.ToString();
                        textBoxZone.BackColor = Color.LightYellow;
                    }
                }
            }
        }

        /// <summary>
        /// For each device node, queues a PresentValue request for every member row plus whichever
        /// of members 3, 2, 1, 11, 12, 10, 9 and 16 exist on the same class instance. Every request
        /// uses the row's class id and instance. The list is sent with ReadRandom to the device
        /// tagged on the top-level node. It is also reset after each send, so a batch never mixes
        /// devices.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass Device = null;

            Cmi Cmi;
            List<AttributeId> Attributes = new List<AttributeId>();
            Attributes.Add(AttributeId.PresentValue);
            List<Cmi> Cmis = new List<Cmi>();

            foreach (Node MainNode in this.BrowserGrid.Nodes)
            {
                Device = MainNode.Tag as DeviceClass;

                foreach (Node UnderNode in MainNode.Nodes)
                {
                    foreach (Node SubNode in UnderNode.Nodes)
                    {

                        MemberDataClass memberData = SubNode.Tag as MemberDataClass;
                        Cmi = new Cmi();

                        Cmi.ClassId = memberData.ClassId;
                        Cmi.MemberId = memberData.MemberId;
                        Cmi.InstanceId = memberData.Instance;
                        Cmis.Add(Cmi);

                        // FindMember returning null means the instance lacks that member, so no
                        // request is queued for it. An instance can therefore add anywhere from
                        // one to nine requests.
                        if (memberData.ParentClassInstance.FindMember(3) != null)
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = memberData.ClassId;
                            Cmi.MemberId = 3;
                            Cmi.InstanceId = memberData.Instance;
                            Cmis.Add(Cmi);
                        }

                        if (memberData.ParentClassInstance.FindMember(2) != null)
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = memberData.ClassId;
                            Cmi.MemberId = 2;
                            Cmi.InstanceId = memberData.Instance;
                            Cmis.Add(Cmi);
                        }

                        if (memberData.ParentClassInstance.FindMember(1) != null)
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = memberData.ClassId;
                            Cmi.MemberId = 1;
                            Cmi.InstanceId = memberData.Instance;
                            Cmis.Add(Cmi);
                        }

                        if (memberData.ParentClassInstance.FindMember(11) != null)
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = memberData.ClassId;
                            Cmi.MemberId = 11;
                            Cmi.InstanceId = memberData.Instance;
                            Cmis.Add(Cmi);
                        }

                        if (memberData.ParentClassInstance.FindMember(12) != null)
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = memberData.ClassId;
                            Cmi.MemberId = 12;
                            Cmi.InstanceId = memberData.Instance;
                            Cmis.Add(Cmi);
                        }

                        if (memberData.ParentClassInstance.FindMember(10) != null)
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = memberData.ClassId;
                            Cmi.MemberId = 10;
                            Cmi.InstanceId = memberData.Instance;
                            Cmis.Add(Cmi);
                        }

                        if (memberData.ParentClassInstance.FindMember(9) != null)
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = memberData.ClassId;
                            Cmi.MemberId = 9;
                            Cmi.InstanceId = memberData.Instance;
                            Cmis.Add(Cmi);
                        }

                        if (memberData.ParentClassInstance.FindMember(16) != null)
                        {
                            Cmi = new Cmi();
                            Cmi.ClassId = memberData.ClassId;
                            Cmi.MemberId = 16;
                            Cmi.InstanceId = memberData.Instance;
                            Cmis.Add(Cmi);
                        }

                        // The check runs after a whole instance's requests are added, so a batch
                        // holds 31 to 39 entries. For example, instances with all eight extra
                        // members add 9 each: the counts go 9, 18, 27, 36, and the batch of 36 is
                        // sent.
                        if (Cmis.Count > 30)
                        {
                            Device.ReadRandom(Cmis, Attributes, ResponseHandler);
                            Cmis = new List<Cmi>();
                        }
                    }
                }

                // Sends whatever is left for this device. A device node with no member rows leaves
                // the list empty, so no read is sent for it.
                if (Cmis.Count > 0)
                {
                    Device.ReadRandom(Cmis, Attributes, ResponseHandler);
                    Cmis = new List<Cmi>();
                }
            }
        }

        /// <summary>
        /// The read callback ignores the transaction, so PollLiveData itself changes no cell. The
        /// grid shows new values only when RefreshGrid runs.
        /// </summary>
        private void ResponseHandler(Transaction Trans)
        {
            // do nothing
        }

        /// <summary>
        /// Scans every instance of class 194 on RmzDevice. An instance counts as a mapped slot when
        /// member 62 is non-zero and members 63 and 64 equal the given zone and instance. For
        /// example, matches on instances 2 and 5 return "Slot2 Slot5 ", with a trailing space. An
        /// empty string means nothing is mapped. RmzDevice must have class 194, and each of its
        /// instances must have members 62, 63 and 64, or FindMember's result is dereferenced as
        /// null.
        /// </summary>
        private string FindMappedSlots(Byte Zone, Byte Instance)
        {
            string RetVal = "";
            ClassInfoClass RmzMap = this.RmzDevice.FindClass(194);  // Output Logic Function (0xc2)

            foreach (ClassDataClass cd in RmzMap.ClassData)
            {
                Byte OutFunction = cd.FindMember(62).Value.Byte;
                Byte OutDevZone = cd.FindMember(63).Value.Byte;
                Byte OutDevInst = cd.FindMember(64).Value.Byte;

                if (OutFunction > 0)
                {
                    if (OutDevZone == Zone && OutDevInst == Instance)
                        RetVal += "Slot" + cd.Instance.ToString() + " ";
                }
            }

            return RetVal;
        }

        /// <summary>
        /// Rewrites every member row from the values its member object currently holds. A cell
        /// whose member is absent on that instance keeps its previous text.
        /// </summary>
        protected override void RefreshGrid()
        {
            MemberDataClass MData;
            foreach (Node MainNode in this.BrowserGrid.Nodes)
            {
                foreach (Node UnderNode in MainNode.Nodes)
                {
                    foreach (Node SubNode in UnderNode.Nodes)
                    {

                        MemberDataClass memberData = SubNode.Tag as MemberDataClass;
                        SubNode[0] = memberData.ParentClassInstance.Name;

                            // Formatted to two decimals, as when the row was created in
                            // BuildBrowser.
                            SubNode[1] =
                            memberData.Value.Float.ToString("F2");

                        MData = memberData.ParentClassInstance.FindMember(16);   // Engineering Units
                        if (MData != null) SubNode[2] = MData.Value.Float.ToString("F2");

                        MData = memberData.ParentClassInstance.FindMember(1); // Output Function
                        if (MData != null) SubNode[3] = MData.Value.EnumString;

                        MData = memberData.ParentClassInstance.FindMember(2); // Output Type
                        if (MData != null) SubNode[4] = MData.Value.EnumString;

                        MData = memberData.ParentClassInstance.FindMember(10);   // Range Low
                        // The range and scale cells use the value's own string form rather than
                        // two-decimal formatting.
                        if (MData != null) SubNode[5] = MData.Value.String;

                        MData = memberData.ParentClassInstance.FindMember(9);   // Range High
                        if (MData != null) SubNode[6] = MData.Value.String;

                        MData = memberData.ParentClassInstance.FindMember(12);   // (Specific Module) Output Scale High
                        if (MData != null) SubNode[7] = MData.Value.String;

                        MData = memberData.ParentClassInstance.FindMember(11);   // (Specific Module) Output Scale Low
                        if (MData != null) SubNode[8] = MData.Value.String;

                        // The status column reads, for example, "Mapped Slot2 " when some
                        // logic-function slot points at this zone and instance, and "Available"
                        // otherwise.
                        string Zon = FindMappedSlots(memberData.Device.DeviceInfo.Zone, memberData.Instance);
                        if (Zon != "") SubNode[9] = "Mapped " + Zon;
                        else SubNode[9] = "Available";
                    }
                }
            }

            // Repaints the grid so the cell changes just made become visible.
            this.BrowserGrid.Refresh();
        }

        /// <summary>
        /// For each selected row tagged with a MemberDataClass, writes three members on that
        /// member's class and instance in a single WriteRandom to its own device. Per the inline
        /// comments, these set the source to not assigned, the action to normal and the control
        /// source member to 1. Device and class rows are skipped. The list is rebuilt for every
        /// node, so no node's writes carry over to the next.
        /// </summary>
        private void UnenrollOutput(CommonTools.NodesSelection Nodes)
        {
            foreach (Node node in Nodes)
            {
                WatbusAttributes Attrib;

                List<WatbusAttributes> Attribs = new List<WatbusAttributes>();

                MemberDataClass Member = node.Tag as MemberDataClass;

                if (Member != null)
                {
                    DeviceClass Device = Member.Device;

                    Attrib = new WatbusAttributes();
                    Attrib.ClassId = (int)Member.ClassId;
                    Attrib.Instance = (int)Member.Instance;
                    Attrib.Representation = DataRepresentation.Enum;
                    Attrib.MemberId = 5; // AnalogOutputClass Source
                    Attrib.ValueAsLong = 62;    // Output Assignment - Not Assigned (Class Loop Control)
                    Attribs.Add(Attrib);

                    Attrib = new WatbusAttributes();
                    Attrib.ClassId = (int)Member.ClassId;
                    Attrib.Instance = (int)Member.Instance;
                    Attrib.Representation = DataRepresentation.UChar;
                    Attrib.MemberId = 12; // AnalogOutputClass Output Action
                    Attrib.ValueAsLong = 0;    // Normal
                    Attribs.Add(Attrib);

                    Attrib = new WatbusAttributes();
                    Attrib.ClassId = (int)Member.ClassId;
                    Attrib.Instance = (int)Member.Instance;
                    Attrib.Representation = DataRepresentation.UChar;
                    Attrib.MemberId = 6; // AnalogOutputClass Output Control Source Member ID
                    Attrib.ValueAsLong = 1;    // ControlledValue
                    Attribs.Add(Attrib);

                    Device.WriteRandom(Attribs);
                }
            }
        }


        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves through the base handler, then turns the three mapping fields white, clearing the
        /// yellow that a double-click left on any changed field.
        /// </summary>
        private void RmzAuxAnalogMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            this.buttonSaveMapping_Click(sender, e);
            this.comboBoxBus.BackColor = Color.White;
            this.textBoxInstance.BackColor = Color.White;
            this.textBoxZone.BackColor = Color.White;
        }

        /// <summary>
        /// Passes straight to the base handler and leaves the field colours unchanged.
        /// </summary>
        private void RmzAuxAnalogMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            this.buttonSaveSettings_Click(sender, e);
        }

        
        private void RmzAuxAnalogMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            this.buttonSaveAllSettings_Click(sender, e);
        }

        /// <summary>
        /// Saves the mapping first, then the settings, resets the highlight colours and closes the
        /// form. The save-to-all handler is not part of this sequence.
        /// </summary>
        private void RmzAuxAnalogMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            this.buttonSaveMapping_Click(sender, e);
            this.buttonSaveSettings_Click(sender, e);
            this.comboBoxBus.BackColor = Color.White;
            this.textBoxInstance.BackColor = Color.White;
            this.textBoxZone.BackColor = Color.White;

            this.Close();
        }
    }
}
