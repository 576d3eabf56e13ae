/*
 * Builds and runs a tree grid of analog outputs for an RMZ mapping form, and lets the user copy an
 * output's address into the mapping fields or unenroll it. BuildBrowser picks every device member
 * with class 18 and member 18 and groups them as device, class and point nodes, each node tagged
 * with its object. PollLiveData then reads those points and their related members in batches.
 * RefreshGrid fills the columns from the cached member values and looks up which slots of
 * RmzDevice's class 194 point at each output. Double-click fills the bus, instance and zone fields
 * and highlights changed ones, and the save handlers call the base handlers and clear that
 * highlight.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonTools;
using testEzConfigClass;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    public class RmzHeatAnalogMappingForm : RmzMappingForm
    {
        /// <summary>
        /// Sets up the panels, buttons, context menu, columns and nodes, then highlights the
        /// selection and starts a live-data poll, so columns and nodes must exist before
        /// PollLiveData walks them.
        /// </summary>
        public void BuildBrowser()
        {
            // Moves the analog output panel into the settings panel and hides the limit, sensor,
            // CT and digital output panels.
            panelAnalogOutputs.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelCtSettings.Visible = false;
            panelDigitalOutputs.Visible = false;
            
            RefreshSelectedDeviceName();

            buttonSaveMapping.Click += RmzHeatAnalogMappingForm_SaveMapping_Click;
            buttonSaveSettings.Click += RmzHeatAnalogMappingForm_SaveSettings_Click;
            buttonSaveSettingsToAll.Click += RmzHeatAnalogMappingForm_SaveAllSettings_Click;
            buttonSaveEverything.Click += RmzHeatAnalogMappingForm_SaveEverything_Click;

            #region Right Click Menu
            // The one menu item's text must match the case label in RightClickOptions_ItemClicked,
            // since the handler switches on the clicked item's text.
            ContextMenuStrip MenuSortOptions = new ContextMenuStrip();
            MenuSortOptions.Items.Add("Unenroll Output from RMZ");
            MenuSortOptions.ItemClicked += RightClickOptions_ItemClicked;
            #endregion


            BrowserGrid.Click += BrowserGrid_Click;
            BrowserGrid.DoubleClick += BrowserGrid_DoubleClick;

            BrowserGrid.Location = new Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800, 400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            BrowserGrid.ContextMenuStrip = MenuSortOptions;

            List<int> SlotList = new List<int>();

            // Reads the slot number as the second space-separated word of each node's first cell,
            // e.g. "Slot 3" gives 3; text with no space, or a second word that is not a number,
            // makes Split or Convert throw.
            foreach (Node node in NodeList)
            {

                String str = node[0].ToString();
                String result = str.Split(' ')[1];
                Int16 ivalue = Convert.ToInt16(result);
                SlotList.Add(ivalue);

            }

            // Picks the plural label for more than one node, so slots 2 and 5 show as "Slots 2,5"
            // and a single slot 4 as "Slot 4".
            if(NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";

            labelSlot.Text += string.Join(",",SlotList.ToArray());

            // The order in which the columns are added sets the cell indexes used in RefreshGrid:
            // 0 point name, 1 % output, 2 electrical output, 3 type, 4 function, 5 scale high, 6
            // scale low, 7 mapping status.
            TreeListColumn treeListColPoint = new TreeListColumn("treePoint");
            treeListColPoint.Width = 170;
            treeListColPoint.Caption = "Device | Point";

            TreeListColumn treeListColDownstream = new TreeListColumn("treeValue");
            treeListColDownstream.Width = 50;
            treeListColDownstream.Caption = "% Output";

            TreeListColumn treeListColElecOutput = new TreeListColumn("treeElecOut");
            treeListColElecOutput.Width = 70;
            treeListColElecOutput.Caption = "Elec. Output";

            TreeListColumn treeListColType = new TreeListColumn("treeType");
            treeListColType.Width = 80;
            treeListColType.Caption = "Output Type";

            TreeListColumn treeListColFunction = new TreeListColumn("treeFunction");
            treeListColFunction.Width = 80;
            treeListColFunction.Caption = "Function";

            TreeListColumn treeListColScaleHigh = new TreeListColumn("treeScaleHigh");
            treeListColScaleHigh.Width = 80;
            treeListColScaleHigh.Caption = "Electrical Hi";

            TreeListColumn treeListColScaleLow = new TreeListColumn("treeScaleLow");
            treeListColScaleLow.Width = 80;
            treeListColScaleLow.Caption = "Electrical Lo";

            TreeListColumn treeListColStatus = new TreeListColumn("treeStatus");
            treeListColStatus.Width = 160;
            treeListColStatus.Caption = "Mapping Status";

           
            BrowserGrid.Columns.Add(treeListColPoint);
            BrowserGrid.Columns.Add(treeListColDownstream);
            BrowserGrid.Columns.Add(treeListColElecOutput);
            BrowserGrid.Columns.Add(treeListColType);
            BrowserGrid.Columns.Add(treeListColFunction);
            BrowserGrid.Columns.Add(treeListColScaleHigh);
            BrowserGrid.Columns.Add(treeListColScaleLow);
            BrowserGrid.Columns.Add(treeListColStatus);

            foreach (DeviceClass dev in Devices)
            {

                foreach (ClassInfoClass cl in dev.ClassesInfo)
                {

                    foreach (ClassDataClass cldata in cl.ClassData)
                    {
                        foreach (MemberDataClass md in cldata.MemberData)
                        {

                            // Only members with class 18 and member 18 become point nodes; every
                            // other member is skipped.
                            if (cldata.ClassId == 18) {

                                if (md.MemberId == 18)
                                {
                                    // ListedDevices and ListedClasses keep each device and class
                                    // to one node; DevNode and ClassNode keep the last node added,
                                    // so later points of the same class go under the node made for
                                    // it.
                                    if (!ListedDevices.Contains(dev))
                                    {
                                        ListedDevices.Add(dev);
                                        DevNode = BrowserGrid.Nodes.Add(dev.DeviceInfo.ModelNumber + "    Zone " + dev.DeviceInfo.Zone.ToString());
                                        DevNode.Tag = dev;
                                    }

                                    if (!ListedClasses.Contains(cl))
                                    {
                                        ListedClasses.Add(cl);
                                        ClassNode = DevNode.Nodes.Add(cl.Name);
                                        ClassNode.Tag = cl;
                                    }

                                    Node PointNode = ClassNode.Nodes.Add(md.ParentClassInstance.Name);
                                    // Shows the point's value in the % Output column with two
                                    // decimals, e.g. 42.5 shows as "42.50".
                                    PointNode[1] = md.Value.Float.ToString("F2");
                                    PointNode.Tag = md;

                                }
                            }
                        }
                    }
                }
            }

            foreach (Node devNode in BrowserGrid.Nodes)
                devNode.ExpandAll();

            HighlightSelected();

            PollLiveData();

        }

        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            // Only the unenroll item is handled, and it acts on every selected node, not just the
            // focused one.
            switch (e.ClickedItem.Text)
            {

                case "Unenroll Output from RMZ":

                    UnenrollOutput(BrowserGrid.NodesSelection);
                    break;
            }

        }

        /// <summary>
        /// Copies the focused point's instance and zone into the mapping fields and sets the bus to
        /// "1 Backplane"; device and class nodes carry tags of other types and are ignored.
        /// </summary>
        private void BrowserGrid_DoubleClick(Object sender, System.EventArgs e)
        {

            TreeListView tv = sender as TreeListView;
            Node node = tv.FocusedNode;

            if (node == null || node.Tag == null)
                return;

            MemberDataClass md = node.Tag as MemberDataClass;
            if (md == null)
                return;

            // Only fields whose text changes turn light yellow, marking unsaved edits; the save
            // handlers reset them to white.
            if (comboBoxBus.Text != "1 Backplane")
            {
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = System.Drawing.Color.LightYellow;
            }

            if (textBoxInstance.Text != md.Instance.ToString())
            {
                textBoxInstance.Text = md.Instance.ToString();
                textBoxInstance.BackColor = System.Drawing.Color.LightYellow;
            }

            if (textBoxZone.Text != md.Device.DeviceInfo.Zone.ToString())
            {
                textBoxZone.Text = md.Device.DeviceInfo.Zone.ToString();
                textBoxZone.BackColor = System.Drawing.Color.LightYellow;
            }

        }

       /// <summary>
       /// Builds one read list per device node from its point nodes and sends it through that
       /// device's ReadRandom, asking only for the Value attribute.
       /// </summary>
       protected override void PollLiveData()
        {

            DeviceClass RmzDevice = null;
            Talvevan.EZZone.Watbus.Cmi cmi;
            List<AttributeId> attribs = new List<AttributeId>();

            attribs.Add(AttributeId.Value);

            List<Talvevan.EZZone.Watbus.Cmi> cmilist = new List<Talvevan.EZZone.Watbus.Cmi>();

            /// Prep list

            foreach (Node node in BrowserGrid.Nodes)
            {

                // The local RmzDevice is the device owning this top-level node, so each device is
                // sent the reads for its own points.
                RmzDevice = node.Tag as DeviceClass;

                foreach (Node node2 in node.Nodes)
                {

                    foreach (Node node3 in node2.Nodes)
                    {

                        MemberDataClass md = node3.Tag as MemberDataClass;

                        // Each point adds a read for its own member, then one for each of members
                        // 3, 2, 1, 10, 9 and 16 that its parent instance has; RefreshGrid shows
                        // 16, 1, 2, 10 and 9 in columns 2 to 6.
                        cmi = new Talvevan.EZZone.Watbus.Cmi();
                        cmi.ClassId = md.ClassId;
                        cmi.MemberId = md.MemberId;
                        cmi.InstanceId = md.Instance;
                        cmilist.Add(cmi);

                        if (md.ParentClassInstance.FindMember(3) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 3;
                            cmi.InstanceId = md.Instance;
                            cmilist.Add(cmi);
                        }

                        if (md.ParentClassInstance.FindMember(2) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 2;
                            cmi.InstanceId = md.Instance;
                            cmilist.Add(cmi);
                        }

                        if (md.ParentClassInstance.FindMember(1) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 1;
                            cmi.InstanceId = md.Instance;
                            cmilist.Add(cmi);
                        }

                        if (md.ParentClassInstance.FindMember(10) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 10;
                            cmi.InstanceId = md.Instance;
                            cmilist.Add(cmi);
                        }

                        if (md.ParentClassInstance.FindMember(9) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 9;
                            cmi.InstanceId = md.Instance;
                            cmilist.Add(cmi);
                        }

                        if (md.ParentClassInstance.FindMember(16) != null)
                        {
                            cmi = new Talvevan.EZZone.Watbus.Cmi();
                            cmi.ClassId = md.ClassId;
                            cmi.MemberId = 16;
                            cmi.InstanceId = md.Instance;
                            cmilist.Add(cmi);
                        }

                        // The count is checked after each point, so one batch can exceed 30: five
                        // points with all seven reads reach 35 and go out as one request, and a
                        // new list starts.
                        if( cmilist.Count > 30)
                        {
                            RmzDevice.ReadRandom(cmilist, attribs, ResponseHandler);
                            cmilist = new List<Cmi>();
                        }
                    }
                }

                // Sends whatever is left for this device before moving to the next device node, so
                // one request never mixes reads from two devices.
                if(cmilist.Count > 0)
                {
                    RmzDevice.ReadRandom(cmilist, attribs, ResponseHandler);
                   cmilist = new List<Cmi>();
                }
            }
        }

        private void ResponseHandler(Transaction Trans)
        {
        }

        /// <summary>
        /// Looks through each instance of RmzDevice's class 194 and lists the slots whose enable
        /// byte (member 24) is nonzero and whose zone (member 25) and instance (member 26) both
        /// match.
        /// </summary>
        private String FindMappedSlots(byte Zone, byte Instance)
        {

            String retStr="";

            ClassInfoClass ci194 = RmzDevice.FindClass(194);

            foreach (ClassDataClass cl in ci194.ClassData)
            {
                byte EnableByte = cl.FindMember(24).Value.Byte;
                byte DevZoneByte = cl.FindMember(25).Value.Byte;
                byte InstanceByte = cl.FindMember(26).Value.Byte;

                // A slot with a zero enable byte is skipped even if zone and instance match.
                if (EnableByte > 0)
                {
                    // Matching instances 2 and 4 give "Slot2 Slot4 ", with a trailing space; no
                    // match gives an empty string, which RefreshGrid shows as "Available".
                    if (DevZoneByte == Zone && InstanceByte == Instance)
                        retStr += "Slot" + cl.Instance.ToString() + " ";
                }
            }

            return retStr;
        }

        /// <summary>
        /// Rewrites every point row from the member values already held in the objects; it sends no
        /// reads itself, so values show whatever the last poll stored.
        /// </summary>
        protected override void RefreshGrid()
        {
           foreach (Node devnode in BrowserGrid.Nodes)
            {

                foreach (Node clnode in devnode.Nodes)
                {

                    foreach (Node ptnode in clnode.Nodes)
                    {

                        MemberDataClass md = ptnode.Tag as MemberDataClass;

                        ptnode[0] = md.ParentClassInstance.Name;

                        ptnode[1] = md.Value.Float.ToString("F2");

                        // Each related member is looked up on the point's parent instance; when
                        // one is missing, its cell keeps its previous text.
                        MemberDataClass memtest = md.ParentClassInstance.FindMember(16);

                        if (memtest != null)
                            ptnode[2] = memtest.Value.Float.ToString("F2");

                        memtest = md.ParentClassInstance.FindMember(1);

                        // Type and function show the enum text of members 1 and 2, while scale
                        // high and low show the string text of members 10 and 9.
                        if (memtest != null)
                            ptnode[3] = memtest.Value.EnumString;

                        memtest = md.ParentClassInstance.FindMember(2);

                        if (memtest != null)
                            ptnode[4] = memtest.Value.EnumString;

                        memtest = md.ParentClassInstance.FindMember(10);

                        if (memtest != null)
                            ptnode[5] = memtest.Value.String;

                        memtest = md.ParentClassInstance.FindMember(9);

                        if (memtest != null)
                            ptnode[6] = memtest.Value.String;

                        // The point's device zone and its instance are matched against the slot
                        // settings, e.g. zone 3 instance 1 mapped in slot 2 shows "Mapped Slot2 ".
                        String slots = FindMappedSlots(md.Device.DeviceInfo.Zone, md.Instance);

                        if (slots != "")
                            ptnode[7] = "Mapped " + slots;
                        else
                            ptnode[7] = "Available";


                    }
                }

            }

            BrowserGrid.Refresh();

        }

        /// <summary>
        /// Sends one WriteRandom per selected point with three writes to that point's class and
        /// instance; device and class nodes in the selection are skipped.
        /// </summary>
        private void UnenrollOutput(CommonTools.NodesSelection Nodes)
        {

            foreach (Node node in Nodes)
            {

                List<WatbusAttributes> Attribs = new List<WatbusAttributes>();

                MemberDataClass member = node.Tag as MemberDataClass;
                if (member == null)
                    continue;

                DeviceClass device = member.Device;

                /// Set output to none 
                WatbusAttributes attr = new WatbusAttributes();
                // Member 5 is written as an Int32 with the value 62.
                attr.ClassId = (int)member.ClassId;
                attr.Instance = member.Instance;
                attr.Representation = DataRepresentation.Int32;
                attr.MemberId = 5;
                attr.ValueAsLong = 62;
                Attribs.Add(attr);

                // Set bias to 0
                attr = new WatbusAttributes();
                attr.ClassId = (int)member.ClassId;
                attr.Instance = member.Instance;
                // Members 12 and 6 are written as single unsigned bytes.
                attr.Representation = DataRepresentation.UInt8;
                attr.MemberId = 12;
                attr.ValueAsLong = 0;
                Attribs.Add(attr);

                // Set sensor fault user state to auto
                attr = new WatbusAttributes();
                attr.ClassId = (int)member.ClassId;
                attr.Instance = member.Instance;
                attr.Representation = DataRepresentation.UInt8;
                attr.MemberId = 6; // sensor fault state
                attr.ValueAsLong = 1; //automatic
                Attribs.Add(attr);

                device.WriteRandom(Attribs);

            }

        }

        private void BrowserGrid_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Runs the base mapping save, then clears the yellow change marks left by a double-click.
        /// </summary>
        private void RmzHeatAnalogMappingForm_SaveMapping_Click(object sender, System.EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = System.Drawing.Color.White;
            textBoxInstance.BackColor = System.Drawing.Color.White;
            textBoxZone.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Passes straight to the base settings save.
        /// </summary>
        private void RmzHeatAnalogMappingForm_SaveSettings_Click(object sender, System.EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        /// <summary>
        /// Passes straight to the base save-to-all handler.
        /// </summary>
        private void RmzHeatAnalogMappingForm_SaveAllSettings_Click(object sender, System.EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }

        /// <summary>
        /// Saves mapping then settings, clears the change marks and closes the form; it does not
        /// run the save-to-all handler.
        /// </summary>
        private void RmzHeatAnalogMappingForm_SaveEverything_Click(object sender, System.EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);

            comboBoxBus.BackColor = System.Drawing.Color.White;
            textBoxInstance.BackColor = System.Drawing.Color.White;
            textBoxZone.BackColor = System.Drawing.Color.White;

            this.Close();
        }


    }
}
