/*
 * Extends RmzMappingForm to show a device, class and point tree for one source type, analog inputs
 * or math outputs, built from Devices. It polls each point's value and related members from its
 * device in batched reads, and refreshes each row with that data and the slots mapped to it.
 * BuildBrowser must run first. It stores the source type that PollLiveData and RefreshGrid switch
 * on, adds the columns, and fills the tree. Each leaf Tag holds a MemberDataClass that the poll,
 * refresh and double-click code read back. Double-clicking a point copies its zone and instance
 * into the mapping fields, and the save handlers delegate to the base form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CommonTools;
using Talvevan.EZZone;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    public class RmzSensorMappingForm : RmzMappingForm
    {
        //==========================================================
        // Construction
        //==========================================================

        private String SourceType = "";

        //==========================================================
        // Interface
        //==========================================================

        public void BuildBrowser(String SourceTypes)
        {
            // Stores the source type first, since the tree, poll and refresh methods used later
            // all pick their branch from it.
            SourceType = SourceTypes;

            // Moves the sensor settings panel into the settings area and hides the limit, output
            // and CT panels, so only sensor settings show.
            panelSensorSettings.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelDigitalOutputs.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();

            // Calling BuildBrowser a second time would attach each of these handlers again and add
            // the columns and nodes a second time.
            this.buttonSaveMapping.Click += new EventHandler(RmzSensorMappingForm_SaveMapping_Click);
            this.buttonSaveSettings.Click += new EventHandler(RmzSensorMappingForm_SaveSettings_Click);
            this.buttonSaveSettingsToAll.Click += new EventHandler(RmzSensorMappingForm_SaveAllSettings_Click);
            this.buttonSaveEverything.Click += new EventHandler(RmzSensorMappingForm_SaveEverything_Click);


            this.BrowserGrid.Click += new EventHandler(this.BrowserGrid_Click);
            this.BrowserGrid.DoubleClick += new EventHandler(this.BrowserGrid_DoubleClick);
            // With Dock set to Fill the grid takes the whole area of its parent, whatever location
            // and size are set here.
            this.BrowserGrid.Location = new System.Drawing.Point(1, 1);
            this.BrowserGrid.Name = "treeListViewBrowser";
            this.BrowserGrid.Size = new System.Drawing.Size(800, 400);
            this.BrowserGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BrowserGrid.TabIndex = 2;

            // Builds the slot label from NodeList. The first cell of each node is split on spaces
            // and its second word parsed, so "Slot 3" gives 3. A cell with no space, or a second
            // word that is not a number, throws.
            List<int> slotlist = new List<int>();
            foreach (CommonTools.Node module in NodeList)
            {
                String slotstr = module[0].ToString();
                String slotnum;

                slotnum = slotstr.Split(new char[] { ' ' })[1];
                int slot;
                slot = Convert.ToInt16(slotnum);
                slotlist.Add(slot);
            }

            // Two nodes with slots 2 and 5 give "Slots 2,5", one node gives e.g. "Slot 3", and no
            // nodes leave just "Slot ".
            if (NodeList.Count > 1)
                this.labelSlot.Text = "Slots ";
            else
                this.labelSlot.Text = "Slot ";
            this.labelSlot.Text += string.Join(",", slotlist.ToArray());

            // Any other source type adds no columns and no rows, so the grid stays empty.
            switch (SourceTypes)
            {
                case "1 Analog In":
                    BuildAnalogInTree();
                    break;
                case "2 Math":
                    BuildMathTree();
                    break;
            }

            // Expands every device node fully so all point rows are visible without clicking.
            foreach (CommonTools.Node dev in BrowserGrid.Nodes)
            {
                dev.ExpandAll();
            }

            HighlightSelected();

            // Read all live data cmis
            PollLiveData();

        }

        /// <summary>
        /// Adds the analog-input columns and builds the rows. Seven columns are added in this
        /// order, so a leaf's cell 5 is Offset and cell 6 is Mapping Status, the cells
        /// RefreshAnalogInTree later writes.
        /// </summary>
        private void BuildAnalogInTree()
        {
            TreeListColumn TreeList1Column1 = new TreeListColumn("treePoint");
            TreeList1Column1.Width = 200;
            TreeList1Column1.Caption = "Device | Point";

            TreeListColumn TreeList1Column2 = new TreeListColumn("treeValue");
            TreeList1Column2.Width = 50;
            TreeList1Column2.Caption = "Value";

            TreeListColumn TreeList1Column3 = new TreeListColumn("treeError");
            TreeList1Column3.Width = 60;
            TreeList1Column3.Caption = "Input Error";

            TreeListColumn TreeList1Column4 = new TreeListColumn("treeSensor");
            TreeList1Column4.Width = 80;
            TreeList1Column4.Caption = "Sensor Type";

            TreeListColumn TreeList1Column5 = new TreeListColumn("treeType");
            TreeList1Column5.Width = 55;
            TreeList1Column5.Caption = "TC Type";

            TreeListColumn TreeList1Column6 = new TreeListColumn("treeOffset");
            TreeList1Column6.Width = 50;
            TreeList1Column6.Caption = "Offset";

            TreeListColumn TreeList1Column7 = new TreeListColumn("treeScaleHi");
            TreeList1Column7.Width = 50;
            TreeList1Column7.Caption = "Scale Hi";

            TreeListColumn TreeList1Column8 = new TreeListColumn("treeScaleLo");
            TreeList1Column8.Width = 50;
            TreeList1Column8.Caption = "Scale Lo";

            TreeListColumn TreeList1Column9 = new TreeListColumn("treeStatus");
            TreeList1Column9.Width = 160;
            TreeList1Column9.Caption = "Mapping Status";

            this.BrowserGrid.Columns.Add(TreeList1Column1);
            this.BrowserGrid.Columns.Add(TreeList1Column2);
            this.BrowserGrid.Columns.Add(TreeList1Column3);
            this.BrowserGrid.Columns.Add(TreeList1Column4);
            this.BrowserGrid.Columns.Add(TreeList1Column5);
            this.BrowserGrid.Columns.Add(TreeList1Column6);
            this.BrowserGrid.Columns.Add(TreeList1Column9);


            foreach (DeviceClass device in Devices)
            {
                foreach (ClassInfoClass classinfo in device.ClassesInfo)
                {
                    foreach (ClassDataClass classinstance in classinfo.ClassData)
                    {
                        foreach (MemberDataClass member in classinstance.MemberData)
                        {
                            // A point row is made for member 22 of class 4 and for member 4 of
                            // classes 55, 56 and 57. Every other member is skipped, and so are
                            // devices and classes with none of these.
                            if ((classinstance.ClassId == 4 && member.MemberId == 22) ||
                                (classinstance.ClassId == 55 && member.MemberId == 4) ||
                                (classinstance.ClassId == 57 && member.MemberId == 4) ||
                                (classinstance.ClassId == 56 && member.MemberId == 4))
                            {
                                // ListedDevices and ListedClasses keep each device and class to
                                // one node. DevNode and ClassNode hold the node last added, which
                                // belongs to the current device and class because the nested loops
                                // finish one of each before starting the next.
                                if (!ListedDevices.Contains(device))
                                {
                                    ListedDevices.Add(device);
                                    DevNode = BrowserGrid.Nodes.Add(device.DeviceInfo.ModelNumber
                                    + "    Zone " + device.DeviceInfo.Zone.ToString());
                                    DevNode.Tag = device;
                                }
                                if (!ListedClasses.Contains(classinfo))
                                {
                                    ListedClasses.Add(classinfo);
                                    ClassNode = DevNode.Nodes.Add(classinfo.Name);
                                    ClassNode.Tag = classinfo;
                                }

                                Node TreeNode = ClassNode.Nodes.Add(member.NameWithInstance);

                                // Cell 1 shows the value with two decimals, so 21.5 shows as
                                // "21.50".
                                TreeNode[1] = member.Value.Float.ToString("F2");
                                if (classinstance.ClassId == 4)
                                {
                                    // For class 4 the error byte is turned to text by
                                    // ErrorToString. Cell 4, the TC type, is filled only when the
                                    // instance has a member 6.
                                    TreeNode[2] = ErrorToString(classinstance.FindMember(2).Value.Byte);
                                    TreeNode[3] = classinstance.FindMember(5).Value.EnumString;
                                    if(member.ParentClassInstance.FindMember(6) != null )
                                        TreeNode[4] = classinstance.FindMember(6).Value.EnumString;
                                }
                                if (classinstance.ClassId == 55)
                                {
                                    // Class 55 shows member 2 by its enum text instead of passing
                                    // its byte through ErrorToString.
                                    TreeNode[2] = classinstance.FindMember(2).Value.EnumString;
                                    TreeNode[3] = classinstance.FindMember(5).Value.EnumString;
                                    TreeNode[4] = classinstance.FindMember(6).Value.EnumString;
                                }
                                if (classinstance.ClassId == 57)
                                {
                                    TreeNode[2] = ErrorToString(classinstance.FindMember(2).Value.Byte);
                                    TreeNode[3] = classinstance.FindMember(5).Value.EnumString;
                                    TreeNode[4] = classinstance.FindMember(6).Value.EnumString;
                                }
                                if (classinstance.ClassId == 56)
                                { 
                                    TreeNode[2] = ErrorToString(classinstance.FindMember(2).Value.Byte);
                                    TreeNode[3] = classinstance.FindMember(5).Value.EnumString;
                                    // Class 56 rows get an empty TC type cell.
                                    TreeNode[4] = "";
                                }

                                // The row's Tag holds the member itself. PollAnalogIn,
                                // RefreshAnalogInTree and the double-click handler cast it back.
                                TreeNode.Tag = member;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the math tree the same way, with one row for member 22 of class 25 and five
        /// columns, so cell 4 is Mapping Status.
        /// </summary>
        private void BuildMathTree()
        {
            TreeListColumn TreeList1Column1 = new TreeListColumn("treePoint");
            TreeList1Column1.Width = 200;
            TreeList1Column1.Caption = "Device | Point";

            TreeListColumn TreeList1Column2 = new TreeListColumn("treeValue");
            TreeList1Column2.Width = 80;
            TreeList1Column2.Caption = "Output Value";

            TreeListColumn TreeList1Column3 = new TreeListColumn("treeError");
            TreeList1Column3.Width = 80;
            TreeList1Column3.Caption = "Output Error";

            TreeListColumn TreeList1Column4 = new TreeListColumn("treeSensor");
            TreeList1Column4.Width = 80;
            TreeList1Column4.Caption = "Function";

            TreeListColumn TreeList1Column5 = new TreeListColumn("treeStatus");
            TreeList1Column5.Width = 160;
            TreeList1Column5.Caption = "Mapping Status";

            this.BrowserGrid.Columns.Add(TreeList1Column1);
            this.BrowserGrid.Columns.Add(TreeList1Column2);
            this.BrowserGrid.Columns.Add(TreeList1Column3);
            this.BrowserGrid.Columns.Add(TreeList1Column4);
            this.BrowserGrid.Columns.Add(TreeList1Column5);

            foreach (DeviceClass device in Devices)
            {
                foreach (ClassInfoClass classinfo in device.ClassesInfo)
                {
                    foreach (ClassDataClass classinstance in classinfo.ClassData)
                    {
                        foreach (MemberDataClass member in classinstance.MemberData)
                        {
                            if (classinstance.ClassId == 25 && member.MemberId == 22)
                            {
                                if (!ListedDevices.Contains(device))
                                {
                                    ListedDevices.Add(device);
                                    DevNode = BrowserGrid.Nodes.Add(device.DeviceInfo.ModelNumber
                                    + "    Zone " + device.DeviceInfo.Zone.ToString());
                                    DevNode.Tag = device;
                                }
                                if (!ListedClasses.Contains(classinfo))
                                {
                                    ListedClasses.Add(classinfo);
                                    ClassNode = DevNode.Nodes.Add(classinfo.Name);
                                    ClassNode.Tag = classinfo;
                                }

                                Node TreeNode = ClassNode.Nodes.Add(member.NameWithInstance);

                                TreeNode[1] = member.Value.Float.ToString("F2");
                                if (classinstance.ClassId == 4)
                                {
                                    TreeNode[2] = ErrorToString(classinstance.FindMember(23).Value.Byte);
                                    TreeNode[3] = classinstance.FindMember(1).Value.EnumString;
                                }

                                TreeNode.Tag = member;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies a point's zone and instance into the mapping fields and sets the bus to "1
        /// Backplane". Device and class rows, whose Tags are not members, return without change.
        /// </summary>
        void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView pp = sender as TreeListView;
            CommonTools.Node myNode = pp.FocusedNode;

            if (myNode == null || myNode.Tag == null)
                return;

            MemberDataClass mem = myNode.Tag as MemberDataClass;

            if (mem == null)
                return;

            // Each field changed here is tinted light yellow; the save-mapping handler sets it
            // back to white.
            if (comboBoxBus.Text != "1 Backplane")
            {
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = Color.LightYellow;
            }
            if (textBoxInstance.Text != mem.Instance.ToString())
            {
                textBoxInstance.Text = mem.Instance.ToString();
                textBoxInstance.BackColor = Color.LightYellow;
            }
            if (textBoxZone.Text != mem.Device.DeviceInfo.Zone.ToString())
            {
                textBoxZone.Text = mem.Device.DeviceInfo.Zone.ToString();
                textBoxZone.BackColor = Color.LightYellow;
            }
        }

        /// <summary>
        /// Sends reads only for the stored source type; with no match nothing is polled.
        /// </summary>
        protected override void PollLiveData()
        {
            switch (SourceType)
            {
                case "1 Analog In":
                    PollAnalogIn();
                    break;
                case "2 Math":
                    PollMath();
                    break;
            }

        }

        /// <summary>
        /// For every point row, queues reads of the point member and of the members its row shows,
        /// and sends them to that row's device with ReadRandom. Only the Value attribute is asked
        /// for.
        /// </summary>
        private void PollAnalogIn()
        {
            DeviceClass devRead = null;
            Cmi cmi;
            List<AttributeId> attrReadList = new List<AttributeId> { AttributeId.Value };
            List<Cmi> cmiReadList = new List<Cmi> { };
            foreach (Node dev in BrowserGrid.Nodes)
            {
                // Get the device from the Tag
                devRead = dev.Tag as DeviceClass;
                
                foreach (Node instance in dev.Nodes)
                {
                    foreach (Node member in instance.Nodes)
                    {
                        MemberDataClass mem = member.Tag as MemberDataClass;

                        // The first request is the point member itself, which fills cell 1.
                        cmi = new Cmi { };

                        cmi.ClassId = mem.ClassId;
                        cmi.MemberId = mem.MemberId;
                        cmi.InstanceId = mem.Instance;
                        cmiReadList.Add(cmi);

                        // Member 2, the error cell's source, is read for classes 4, 55, 56 and 57
                        // alike.
                        cmi = new Cmi { };
                        cmi.ClassId = mem.ClassId;
                        cmi.MemberId = 2;
                        if (mem.ClassId == 55)
                            cmi.MemberId = 2;
                        if (mem.ClassId == 57)
                            cmi.MemberId = 2;
                        if (mem.ClassId == 56)
                            cmi.MemberId = 2;
                        cmi.InstanceId = mem.Instance;
                        cmiReadList.Add(cmi);

                        // Member 5, shown as the sensor type in cell 3, for all four classes.
                        cmi = new Cmi { };
                        cmi.ClassId = mem.ClassId;
                        cmi.MemberId = 5;
                        if (mem.ClassId == 55)
                            cmi.MemberId = 5;
                        if (mem.ClassId == 57)
                            cmi.MemberId = 5;
                        if (mem.ClassId == 56)
                            cmi.MemberId = 5;
                        cmi.InstanceId = mem.Instance;
                        cmiReadList.Add(cmi);

                        // Member 6, the TC type, is read only when the instance has it, the same
                        // check used when the row was built.
                        if (mem.ParentClassInstance.FindMember( 6 ) != null)
                        {
                            cmi = new Cmi { };
                            cmi.ClassId = mem.ClassId;
                            cmi.MemberId = 6;
                            if (mem.ClassId == 55)
                                cmi.MemberId = 6;
                            if (mem.ClassId == 57)
                                cmi.MemberId = 6;
                            cmi.InstanceId = mem.Instance;
                            cmiReadList.Add(cmi);
                        }

                        // The offset member is 12 for class 4 and 16 for classes 55, 56 and 57,
                        // the same members RefreshAnalogInTree puts in cell 5.
                        cmi = new Cmi { };
                        cmi.ClassId = mem.ClassId;
                        cmi.MemberId = 12;
                        if (mem.ClassId == 55)
                            cmi.MemberId = 16;
                        if (mem.ClassId == 57)
                            cmi.MemberId = 16;
                        if (mem.ClassId == 56)
                            cmi.MemberId = 16;
                        cmi.InstanceId = mem.Instance;
                        cmiReadList.Add(cmi);

                        // A batch goes out once the list passes 30 entries, checked after each
                        // whole point. At five entries per point, six points make exactly 30, so
                        // the send comes after the seventh, at 35.
                        if (cmiReadList.Count > 30)
                        {
                            devRead.ReadRandom(cmiReadList, attrReadList, new Callback(ResponseHandler));
                            cmiReadList = new List<Cmi> { };
                        }
                    }
                }

                // Leftover entries are sent before the next device node. Each ReadRandom thus
                // carries members of one device only, read through that node's Tag.
                if (cmiReadList.Count > 0)
                {
                    devRead.ReadRandom(cmiReadList, attrReadList, new Callback(ResponseHandler));
                    cmiReadList = new List<Cmi> { };
                }
            }
        }

        /// <summary>
        /// Polls math rows with the same batching and three reads per point: the point member,
        /// member 23 and member 1, which RefreshMathTree shows as error and function. Ten points
        /// make 30 entries, so the send comes after the eleventh, at 33.
        /// </summary>
        private void PollMath()
        {
            DeviceClass devRead = null;
            Cmi cmi;
            List<AttributeId> attrReadList = new List<AttributeId> { AttributeId.Value };
            List<Cmi> cmiReadList = new List<Cmi> { };

            foreach (Node dev in BrowserGrid.Nodes)
            {
                // Get the device from the Tag
                devRead = dev.Tag as DeviceClass;

                foreach (Node instance in dev.Nodes)
                {
                    foreach (Node member in instance.Nodes)
                    {
                        MemberDataClass mem = member.Tag as MemberDataClass;

                        cmi = new Cmi { };

                        cmi.ClassId = mem.ClassId;
                        cmi.MemberId = mem.MemberId;
                        cmi.InstanceId = mem.Instance;
                        cmiReadList.Add(cmi);

                        cmi = new Cmi { };
                        cmi.ClassId = mem.ClassId;
                        cmi.MemberId = 23;
                        cmi.InstanceId = mem.Instance;
                        cmiReadList.Add(cmi);

                        cmi = new Cmi { };
                        cmi.ClassId = mem.ClassId;
                        cmi.MemberId = 1;
                        cmi.InstanceId = mem.Instance;
                        cmiReadList.Add(cmi);

                        if (cmiReadList.Count > 30)
                        {
                            devRead.ReadRandom(cmiReadList, attrReadList, new Callback(ResponseHandler));
                            cmiReadList = new List<Cmi> { };
                        }
                    }
                }

                if (cmiReadList.Count > 0)
                {
                    devRead.ReadRandom(cmiReadList, attrReadList, new Callback(ResponseHandler));
                    cmiReadList = new List<Cmi> { };
                }
            }
        }

        private void ResponseHandler(Transaction Trans)
        {
        }        

        /// <summary>
        /// Lists the slots whose mapping points at the given zone and instance. Each instance of
        /// class 194 on RmzDevice is checked, with member 18 as its source, 19 as zone and 20 as
        /// instance; a source of 0 counts as not mapped.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            String MappedSlots = "";

            ClassInfoClass temp_classinfo = RmzDevice.FindClass(194);

            foreach (ClassDataClass temp_classinst in temp_classinfo.ClassData)
            {
                int tempSource = temp_classinst.FindMember(18).Value.Byte;
                int tempZone = temp_classinst.FindMember(19).Value.Byte;
                int tempInstance = temp_classinst.FindMember(20).Value.Byte;

                if (tempSource > 0)
                {
                    // Each match appends "Slot" and the class instance, so instances 2 and 4 give
                    // "Slot2 Slot4 " with a trailing space. No match returns the empty string.
                    if (tempZone == Zone && tempInstance == Instance)
                        MappedSlots += "Slot" + temp_classinst.Instance.ToString() + " ";
                }
            }

            return MappedSlots;
        }

        /// <summary>
        /// Rewrites every point row from its member object, then repaints the grid. Point rows sit
        /// three levels down: device, class, point.
        /// </summary>
        protected override void RefreshGrid()
        {
            foreach (Node dev in this.BrowserGrid.Nodes)
            {
                foreach (Node instance in dev.Nodes)
                {
                    foreach (Node member in instance.Nodes)
                    {
                        switch (SourceType)
                        {
                            case "1 Analog In":
                                RefreshAnalogInTree(member);
                                break;
                            case "2 Math":
                                RefreshMathTree(member);
                                break;
                        }
                    }
                }
            }
            this.BrowserGrid.Refresh();
        }

        /// <summary>
        /// Refills one analog row with value, error, sensor type, TC type where present, offset in
        /// cell 5 and mapping status in cell 6. The cells come from the member's parent class
        /// instance, by the same class cases as the tree build.
        /// </summary>
        private void RefreshAnalogInTree(Node MemberNode)
        {
            MemberDataClass mem = MemberNode.Tag as MemberDataClass;

            MemberNode[1] = mem.Value.Float.ToString("F2");
            if (mem.ParentClassInstance.ClassId == 4)
            {
                MemberNode[2] = ErrorToString(mem.ParentClassInstance.FindMember(2).Value.Byte);
                MemberNode[3] = mem.ParentClassInstance.FindMember(5).Value.EnumString;
                if (mem.ParentClassInstance.FindMember(6) != null)
                    MemberNode[4] = mem.ParentClassInstance.FindMember(6).Value.EnumString;
                MemberNode[5] = mem.ParentClassInstance.FindMember(12).Value.Float.ToString("F2");
            }
            if (mem.ParentClassInstance.ClassId == 55)
            {
                MemberNode[2] = mem.ParentClassInstance.FindMember(2).Value.EnumString;
                MemberNode[3] = mem.ParentClassInstance.FindMember(5).Value.EnumString;
                MemberNode[4] = mem.ParentClassInstance.FindMember(6).Value.EnumString;
                MemberNode[5] = mem.ParentClassInstance.FindMember(16).Value.Float.ToString("F2");
            }
            if (mem.ParentClassInstance.ClassId == 57)
            {
                MemberNode[2] = ErrorToString(mem.ParentClassInstance.FindMember(2).Value.Byte);
                MemberNode[3] = mem.ParentClassInstance.FindMember(5).Value.EnumString;
                MemberNode[4] = mem.ParentClassInstance.FindMember(6).Value.EnumString;
                MemberNode[5] = mem.ParentClassInstance.FindMember(16).Value.Float.ToString("F2");
            }
            if (mem.ParentClassInstance.ClassId == 56)
            {
                MemberNode[2] = ErrorToString(mem.ParentClassInstance.FindMember(2).Value.Byte);
                MemberNode[3] = mem.ParentClassInstance.FindMember(5).Value.EnumString;
                MemberNode[4] = "";
                MemberNode[5] = mem.ParentClassInstance.FindMember(16).Value.Float.ToString("F2");
            }

            // Status is looked up by the device's zone and the member's instance. A slot list
            // shows as, e.g., "Mapped Slot2 ", and an empty one as "Available".
            String MappedSlots = FindMappedSlots(mem.Device.DeviceInfo.Zone, mem.Instance);

            if (MappedSlots != "")
                MemberNode[6] = "Mapped " + MappedSlots;
            else
                MemberNode[6] = "Available";
        }

        /// <summary>
        /// Refills a math row with member 23 as error text in cell 2, member 1 as function in cell
        /// 3, and the mapping status in cell 4.
        /// </summary>
        private void RefreshMathTree(Node MemberNode)
        {
            MemberDataClass mem = MemberNode.Tag as MemberDataClass;

            MemberNode[1] = mem.Value.Float.ToString("F2");
            MemberNode[2] = mem.ParentClassInstance.FindMember(23).Value.EnumString;
            MemberNode[3] = mem.ParentClassInstance.FindMember(1).Value.EnumString;

            String MappedSlots = FindMappedSlots(mem.Device.DeviceInfo.Zone, mem.Instance);

            if (MappedSlots != "")
                MemberNode[4] = "Mapped " + MappedSlots;
            else
                MemberNode[4] = "Available";
        }

        //==========================================================
        // Event Handling
        //==========================================================

        private void BrowserGrid_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs the base mapping save, then clears the yellow tints left by the double-click
        /// handler on bus, instance and zone.
        /// </summary>
        void RmzSensorMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            // Call the mapping save command
            base.buttonSaveMapping_Click(sender, e);

            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        /// <summary>
        /// Passes straight to the base settings save with the same sender and arguments.
        /// </summary>
        void RmzSensorMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            // Call the save settings command
            base.buttonSaveSettings_Click(sender, e);                     
        }

        /// <summary>
        /// Passes straight to the base save-all handler with the same sender and arguments.
        /// </summary>
        void RmzSensorMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            // Call the Zone saveall command
            base.buttonSaveAllSettings_Click(sender, e);
        }

        /// <summary>
        /// Saves the settings first and then the mapping, since the mapping save moves SelectedNode
        /// on to the next slot; closes the form only after both calls return.
        /// </summary>
        void RmzSensorMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
            buttonSaveMapping_Click(sender, e);
            this.Close();
        }
    }
}
