/*
 * Configures RMZ analog-input or math sensor instances by building a three-level tree of device,
 * class and member nodes from the loaded device model, then keeping that tree current through the
 * overridden PollLiveData and RefreshGrid. The SourceType string set by BuildBrowser is the state
 * they share: it routes building, polling and refreshing to the analog or math variants, so
 * BuildBrowser must run before any poll or refresh. Polling sends batched ReadRandom requests per
 * device for each member the refresh methods later read. The refresh methods format those members
 * into columns and add a mapping status found by scanning class 194 of RmzDevice. Double-clicking
 * a member copies its zone and instance into the mapping fields, and the save buttons forward to
 * the base form's handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonTools;
using Talvevan.EZZone.Watbus;
using Talvevan.LicensingTools;
using Talvevan.SettingsTools;
using Talvevan.VisualTools;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Inherits the mapping form.  This form is generic for configuring the sensor types on
    /// the RMZ device.  It includes analog input and math functions.   Specific types are built in
    /// BuildBrowser.
    /// </summary>
    public class RmzSensorMappingForm : RmzMappingForm
    {

        /// <summary>
        /// Holds the source type passed to BuildBrowser ("1 Analog In" or "2 Math"). PollLiveData
        /// and RefreshGrid switch on it, so with the initial empty string, or any other value, both
        /// do nothing.
        /// </summary>
        string SourceType = "";

        /// <summary>
        /// Builds a new IO sensor window with the Type of sensor specified.
        /// </summary>
        /// <param name="SourceTypes">The type of the sensor window to build.</param>
        public void BuildBrowser(string SourceTypes)
        {
            // Save the incoming source types
            SourceType = SourceTypes;

            // Reparent the panel
            panelSensorSettings.Parent = panelSettings;
            
            // The sensor form has no use for the limit, output or CT panels, so they are hidden
            // and only the sensor settings panel stays in view.
            panelLimitSettings.Visible = false;
            panelDigitalOutputs.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();

            // Add the save button events

            this.buttonSaveMapping.Click += new EventHandler(RmzSensorMappingForm_SaveMapping_Click);            
            // Handlers are added on each call rather than replaced. Each wrapper forwards to the
            // matching base-form save handler.
            this.buttonSaveSettings.Click += new EventHandler(RmzSensorMappingForm_SaveSettings_Click);
            this.buttonSaveSettingsToAll.Click += new EventHandler(RmzSensorMappingForm_SaveAllSettings_Click);
            this.buttonSaveEverything.Click += new EventHandler(RmzSensorMappingForm_SaveEverything_Click);

            // Build the treelist

            BrowserGrid.Click += new EventHandler(BrowserGrid_Click);
            // A double-click on a member row fills the mapping fields. See
            // BrowserGrid_DoubleClick.
            BrowserGrid.DoubleClick += new EventHandler(BrowserGrid_DoubleClick);

            // Dock Fill makes the grid fill its container, so the location and size set here
            // matter only until layout runs.
            BrowserGrid.Location = new Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800, 400);
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;

            // From the Nodes, extract the used slots and build the labels from that

            List<int> Slots = new List<int>();

            // The first cell of each node in NodeList must hold a space followed by a whole
            // number. For example, "Slot 3" splits into ["Slot", "3"] and yields 3. Without a
            // space the index s1[1] throws, and a non-numeric second word makes Convert.ToInt16
            // throw.
            foreach (Node n in NodeList)
            {
                string s = n[0].ToString();
                string[] s1 = s.Split(' ');
                string s2 = s1[1];
                int i = Convert.ToInt16(s2);
                Slots.Add(i);
            }

            // The plural is chosen from the node count. For example, slots 3 and 5 give the label
            // "Slots 3,5", and a single slot 3 gives "Slot 3".
            if (NodeList.Count > 1) labelSlot.Text = "Slots "; else labelSlot.Text = "Slot ";
            labelSlot.Text += string.Join(",", Slots.ToArray());

            // Build the tree based on settings         
            
            switch (SourceTypes)
            {
                // Only these two strings build a tree. Any other value leaves the grid without
                // columns or nodes.
                case "1 Analog In":
                    BuildAnalogInTree();
                    break;

                case "2 Math":
                    BuildMathTree();
                    break;
                
            }

            // Expand all the nodes so they are ready to go

            foreach (Node n in BrowserGrid.Nodes)
            {
                // Device and class nodes are expanded, so every member row is visible without
                // clicking.
                n.ExpandAll();
            }

            HighlightSelected();

            // This runs the override below, which reads SourceType. That is why SourceType is
            // saved at the top of this method and not later.
            PollLiveData();
        }

        /// <summary>
        /// Builds the reflected contents for the Analog Input Sensor.
        /// </summary>
        private void BuildAnalogInTree()
        {
            // Create the columns in the tree list
            TreeListColumn colPointName = new TreeListColumn("treePoint");
            // Columns are added in index order: 0 point, 1 value, 2 error, 3 sensor, 4 TC, 5
            // offset, 6 status. The cell indexes used here and in RefreshAnalogInTree depend on
            // this order. The two scale columns are created but never added to the grid.
            colPointName.Width = 200;
            colPointName.Caption = "Device | Point";
            TreeListColumn colValue = new TreeListColumn("treeValue");
            colValue.Width = 50;
            colValue.Caption = "Value";
            TreeListColumn colError = new TreeListColumn("treeError");
            colError.Width = 60;
            colError.Caption = "Input Error";
            TreeListColumn colSensor = new TreeListColumn("treeSensor");
            colSensor.Width = 80;
            colSensor.Caption = "Sensor Type";
            TreeListColumn colTC = new TreeListColumn("treeType");
            colTC.Width = 55;
            colTC.Caption = "TC Type";
            TreeListColumn colOffset = new TreeListColumn("treeOffset");
            colOffset.Width = 50;
            colOffset.Caption = "Offset";
            TreeListColumn colScaleHi = new TreeListColumn("treeScaleHi");
            colScaleHi.Width = 50;
            colScaleHi.Caption = "Scale Hi";
            TreeListColumn colScaleLo = new TreeListColumn("treeScaleLo");
            colScaleLo.Width = 50;
            colScaleLo.Caption = "Scale Lo";
            TreeListColumn colStatus = new TreeListColumn("treeStatus");
            colStatus.Width = 160;
            colStatus.Caption = "Mapping Status";

            BrowserGrid.Columns.Add(colPointName);
            BrowserGrid.Columns.Add(colValue);
            BrowserGrid.Columns.Add(colError);
            BrowserGrid.Columns.Add(colSensor);            
            BrowserGrid.Columns.Add(colTC);
            BrowserGrid.Columns.Add(colOffset);            
            BrowserGrid.Columns.Add(colStatus);

            // Walks device, class info, class instance and member, and picks the member rows to
            // show. Each matching member becomes a row under its class node, which sits under its
            // device node.
            foreach (DeviceClass d in Devices)
            {
                foreach (ClassInfoClass c in d.ClassesInfo)
                {
                    foreach (ClassDataClass cd in c.ClassData)
                    {
                        foreach (MemberDataClass md in cd.MemberData)
                        {
                            // Because && binds tighter than ||, this tests four exact pairs: class
                            // 4 with member 22, or classes 55, 57 and 56 with member 4.
                            if (cd.ClassId == 4 && md.MemberId == 22 || 
                                cd.ClassId == 55 && md.MemberId == 4 || 
                                cd.ClassId == 57 && md.MemberId == 4 || 
                                cd.ClassId == 56 && md.MemberId == 4)
                            {
                                // ListedDevices and ListedClasses keep each device and class from
                                // being added twice. When a class is already listed, the new
                                // member goes under the ClassNode made most recently, which is
                                // that class because the loops visit one class at a time.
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

                                Node newNode = ClassNode.Nodes.Add(md.NameWithInstance);
                                // F2 gives two decimals. For example, 21.456 shows as "21.46".
                                newNode[1] = md.Value.Float.ToString("F2");

                                // Each class fills the error, sensor and TC cells from its members
                                // 2, 5 and 6. Classes 4, 57 and 56 pass the member 2 byte through
                                // ErrorToString, while class 55 shows it as an enum string. Class
                                // 56 leaves the TC cell blank, and class 4 fills it only when
                                // member 6 exists.
                                if (cd.ClassId == 4)
                                {
                                    newNode[2] = ErrorToString(cd.FindMember(2).Value.Byte);
                                    newNode[3] = cd.FindMember(5).Value.EnumString;
                                    if (md.ParentClassInstance.FindMember(6) != null)
                                        newNode[4] = cd.FindMember(6).Value.EnumString;
                                }
                                if (cd.ClassId == 55)
                                {
                                    newNode[2] = cd.FindMember(2).Value.EnumString;
                                    newNode[3] = cd.FindMember(5).Value.EnumString;
                                    newNode[4] = cd.FindMember(6).Value.EnumString;
                                }
                                if (cd.ClassId == 57)
                                {
                                    newNode[2] = ErrorToString(cd.FindMember(2).Value.Byte);
                                    newNode[3] = cd.FindMember(5).Value.EnumString;
                                    newNode[4] = cd.FindMember(6).Value.EnumString;
                                }
                                if (cd.ClassId == 56)
                                {
                                    newNode[2] = ErrorToString(cd.FindMember(2).Value.Byte);
                                    newNode[3] = cd.FindMember(5).Value.EnumString;
                                    newNode[4] = "";
                                }



                                // The row's Tag is the member object. The double-click, poll and
                                // refresh code all find their data through this tag.
                                newNode.Tag = md;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the reflected tree for the math block.
        /// </summary>
        private void BuildMathTree()
        {
            // Create the columns in the tree list
            TreeListColumn colPointName = new TreeListColumn("treePoint");
            // Columns are added in index order: 0 point, 1 output value, 2 output error, 3
            // function, 4 status. RefreshMathTree writes to these indexes.
            colPointName.Width = 200;
            colPointName.Caption = "Device | Point";
            TreeListColumn colValue = new TreeListColumn("treeValue");
            colValue.Width = 80;
            colValue.Caption = "Output Value";
            TreeListColumn colError = new TreeListColumn("treeError");
            colError.Width = 80;
            colError.Caption = "Output Error";
            TreeListColumn colSensor = new TreeListColumn("treeSensor");
            colSensor.Width = 80;
            colSensor.Caption = "Function";
            TreeListColumn colStatus = new TreeListColumn("treeStatus");
            colStatus.Width = 160;
            colStatus.Caption = "Mapping Status";

            BrowserGrid.Columns.Add(colPointName);
            BrowserGrid.Columns.Add(colValue);
            BrowserGrid.Columns.Add(colError);
            BrowserGrid.Columns.Add(colSensor);
            BrowserGrid.Columns.Add(colStatus);

            foreach (DeviceClass d in Devices)
            {
                foreach (ClassInfoClass c in d.ClassesInfo)
                {
                    foreach (ClassDataClass cd in c.ClassData)
                    {
                        foreach (MemberDataClass md in cd.MemberData)
                        {
                            // Only member 22 of class 25 instances becomes a row. Device and class
                            // nodes are created the same way as in the analog tree.
                            if (cd.ClassId == 25 && md.MemberId == 22)
                            {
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

                                Node newNode = ClassNode.Nodes.Add(md.NameWithInstance);
                                newNode[1] = md.Value.Float.ToString("F2");

                                newNode.Tag = md;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the double-click event from the tree list view to update more effiecently than by
        /// keeping event handlers wired to all of the textboxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            // The tree is read through FocusedNode, which is the row the user double-clicked.
            TreeListView ci = sender as TreeListView;
            Node ni = ci.FocusedNode;

            // Check to see if the node is a well formed member data class
            if (ni == null || ni.Tag == null) return;
            // Device and class rows carry DeviceClass and ClassInfoClass tags, so the cast yields
            // null and those rows are ignored. Only member rows fill the fields.
            MemberDataClass md = ni.Tag as MemberDataClass;
            if (md == null) return;

            // On a double-click, copy the values from the logically clicked node
            // to the display panel
            if (comboBoxBus.Text != "1 Backplane")
            {
                // The bus is always set to the backplane. Each field is colored light yellow only
                // when its text actually changes, which marks unsaved edits until the save mapping
                // handler resets the colors.
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = Color.LightYellow;
            }

            if (textBoxInstance.Text != md.Instance.ToString())
            {
                textBoxInstance.Text = md.Instance.ToString();
                textBoxInstance.BackColor = Color.LightYellow;
            }

            if (textBoxZone.Text != md.Device.DeviceInfo.Zone.ToString())
            {
                textBoxZone.Text = md.Device.DeviceInfo.Zone.ToString();
                textBoxZone.BackColor = Color.LightYellow;
            }
        }

        /// <summary>
        /// Checks the IO sensor values. Distributes to the specific instance poll handler.
        /// </summary>
        protected override void PollLiveData()
        {
            // The switch mirrors the one in BuildBrowser, so polling requests the same members
            // that the built tree shows.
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
        /// Polls the IO sensor data for an analog in instance.
        /// </summary>
        private void PollAnalogIn()
        {
            // The device is taken from each top-level node's Tag, and that node's member rows are
            // read from that device.
            DeviceClass d = null;
            Cmi c;

            // Only the Value attribute is requested for each class, member and instance entry.
            List<AttributeId> aidList = new List<AttributeId>();
            aidList.Add(AttributeId.Value);

            List<Cmi> cmiList = new List<Cmi>();

            foreach (Node n in BrowserGrid.Nodes)
            {
                d = n.Tag as DeviceClass;

                foreach (Node parentNodes in n.Nodes)
                {
                    foreach (Node childNodes in parentNodes.Nodes)
                    {
                        MemberDataClass md = childNodes.Tag as MemberDataClass;

                        // The first request reads the row's own member, such as member 22 of class
                        // 4, or member 4 of classes 55, 56 and 57.
                        c = new Cmi();
                        c.ClassId = md.ClassId;
                        c.MemberId = md.MemberId;
                        c.InstanceId = md.Instance;
                        cmiList.Add(c);

                        // Member 2 feeds the error column and member 5 feeds the sensor type
                        // column, for all four classes.
                        c = new Cmi();
                        c.ClassId = md.ClassId;
                        c.MemberId = 2;
                        if (md.ClassId == 55) c.MemberId = 2;
                        if (md.ClassId == 57) c.MemberId = 2;
                        if (md.ClassId == 56) c.MemberId = 2;                        
                        c.InstanceId = md.Instance;
                        cmiList.Add(c);
                        c = new Cmi();
                        c.ClassId = md.ClassId;
                        c.MemberId = 5;
                        if (md.ClassId == 55) c.MemberId = 5;
                        if (md.ClassId == 57) c.MemberId = 5;
                        if (md.ClassId == 56) c.MemberId = 5;
                        c.InstanceId = md.Instance;
                        cmiList.Add(c);

                        // Member 6 feeds the TC column. It is requested only when the parent
                        // instance has it, the same test RefreshAnalogInTree uses before reading
                        // it.
                        if (md.ParentClassInstance.FindMember(6) != null)
                        {
                            c = new Cmi();
                            c.ClassId = md.ClassId;
                            c.MemberId = 6;
                            if (md.ClassId == 55) c.MemberId = 6;
                            if (md.ClassId == 57) c.MemberId = 6;
                            c.InstanceId = md.Instance;
                            cmiList.Add(c);
                        }

                        // This member feeds the offset column: member 12 for class 4, and member
                        // 16 for classes 55, 56 and 57, matching the members read in
                        // RefreshAnalogInTree.
                        c = new Cmi();
                        c.ClassId = md.ClassId;
                        c.MemberId = 12;
                        if (md.ClassId == 55) c.MemberId = 16;
                        if (md.ClassId == 57) c.MemberId = 16;
                        if (md.ClassId == 56) c.MemberId = 16;
                        c.InstanceId = md.Instance;
                        cmiList.Add(c);

                        // Requests go out in batches once more than 30 entries are queued. Each
                        // row adds four or five entries, so with five per row a batch is sent
                        // after the seventh row, holding 35 entries.
                        if (cmiList.Count > 30)
                        {
                            d.ReadRandom(cmiList, aidList, new Callback(ResponseHandler));
                            cmiList = new List<Cmi>();
                        }
                    }
                }

                // After a device's rows are walked, the leftover entries are sent to that same
                // device, so no batch holds entries from two devices.
                if (cmiList.Count > 0)
                {
                    d.ReadRandom(cmiList, aidList, new Callback(ResponseHandler));
                    cmiList = new List<Cmi>();
                }
            }
        }

        /// <summary>
        /// Polls the IO sensor data for a math instance.
        /// </summary>
        private void PollMath()
        {
            DeviceClass d = null;
            Cmi c;

            List<AttributeId> aidList = new List<AttributeId>();
            aidList.Add(AttributeId.Value);

            List<Cmi> cmiList = new List<Cmi>();

            foreach (Node n in BrowserGrid.Nodes)
            {
                d = n.Tag as DeviceClass;

                foreach (Node parentNodes in n.Nodes)
                {
                    foreach (Node childNodes in parentNodes.Nodes)
                    {
                        MemberDataClass md = childNodes.Tag as MemberDataClass;

                        // Each math row queues three reads: its own member, member 23 for the
                        // output error column and member 1 for the function column. Eleven rows
                        // make 33 entries, which crosses the threshold of 30 and sends a batch.
                        c = new Cmi();
                        c.ClassId = md.ClassId;
                        c.MemberId = md.MemberId;
                        c.InstanceId = md.Instance;
                        cmiList.Add(c);

                        c = new Cmi();
                        c.ClassId = md.ClassId;
                        c.MemberId = 23;                                                
                        c.InstanceId = md.Instance;
                        cmiList.Add(c);
                        c = new Cmi();
                        c.ClassId = md.ClassId;
                        c.MemberId = 1;
                        c.InstanceId = md.Instance;
                        cmiList.Add(c);                                              

                        if (cmiList.Count > 30)
                        {
                            d.ReadRandom(cmiList, aidList, new Callback(ResponseHandler));
                            cmiList = new List<Cmi>();
                        }
                    }
                }

                // The leftover entries for this device are sent before moving to the next device
                // node.
                if (cmiList.Count > 0)
                {
                    d.ReadRandom(cmiList, aidList, new Callback(ResponseHandler));
                    cmiList = new List<Cmi>();
                }
            }
        }

        /// <summary>
        /// Callback for the read requests; no action is taken on the response.
        /// </summary>
        /// <param name="Trans"></param>
        void ResponseHandler(Transaction Trans)
        {
            // Do nothing.
        }

        /// <summary>
        /// Looks towards the limit settings instances of the device to determine what other settings
        /// and assoicated states are connected to the instance. Builds the string of slot mappings.
        /// </summary>
        /// <param name="Zone">The current zone being explored.</param>
        /// <param name="Instance">The current instance of the sensor being explored.</param>
        /// <returns>A string describing all the places that the sensor is being used.</returns>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            // Returns an empty string when nothing matches, and the refresh methods then show
            // "Available".
            string MappedSlots = "";

            // Each instance of class 194 on RmzDevice is one slot entry, and the instance number
            // is used as the slot number.
            ClassInfoClass lsCiClass = RmzDevice.FindClass(194);

            foreach (ClassDataClass lsCdClass in lsCiClass.ClassData)
            {
                // Member 18 must be non-zero for the entry to count. Members 19 and 20 must equal
                // the zone and instance passed in. For example, with zone 2 and instance 3, an
                // entry of instance 4 holding 1, 2 and 3 adds "Slot4 ".
                byte z = lsCdClass.FindMember(18).Value.Byte;
                byte i = lsCdClass.FindMember(19).Value.Byte;
                byte s1 = lsCdClass.FindMember(20).Value.Byte;
                if (z > 0)
                {
                    // Each match adds a trailing space, so two matches give "Slot4 Slot7 ".
                    if (i == Zone && s1 == Instance) MappedSlots += "Slot" + lsCdClass.Instance.ToString() + " ";                    
                }
            }

            return MappedSlots;
        }

        /// <summary>
        /// Constructor creates a default window.
        /// </summary>
        public RmzSensorMappingForm()
        {            

        }

        /// <summary>
        /// Refreshes the reflected contents of the tree depending upon the SourceType.
        /// </summary>
        protected override void RefreshGrid()
        {
            // The loops follow the three levels built by BuildBrowser: device, class, then member
            // rows. Only member rows are refreshed.
            foreach (Node node in BrowserGrid.Nodes)
            {
                foreach (Node parentNode in node.Nodes)
                {
                    foreach (Node memberNode in parentNode.Nodes)
                    {
                        switch (SourceType)
                        {
                            case "1 Analog In":
                                RefreshAnalogInTree(memberNode);
                                break;

                            case "2 Math":
                                RefreshMathTree(memberNode);
                                break;
                                                        
                        }
                    }
                }
            }

            // Repaints the grid once after all the cells have been updated.
            BrowserGrid.Refresh();
        }

        /// <summary>
        /// Refreshes the contents of the Analog In instance.
        /// </summary>
        /// <param name="MemberNode">ListViewItem.</param>
        private void RefreshAnalogInTree(Node MemberNode)
        {
            // Cells are refilled from the member objects held in the row tags, so the display
            // shows whatever values those objects hold when this runs.
            MemberDataClass md = MemberNode.Tag as MemberDataClass;

            MemberNode[1] = md.Value.Float.ToString("F2");

            // Decide on the fields to show by checking the class of the source
            if (md.ParentClassInstance.ClassId == 4)
            {
                // Column 5 is the offset. For class 4 it comes from member 12 and for the other
                // classes from member 16, the same members PollAnalogIn requests.
                MemberNode[2] = ErrorToString(md.ParentClassInstance.FindMember(2).Value.Byte);
                MemberNode[3] = md.ParentClassInstance.FindMember(5).Value.EnumString;

                if (md.ParentClassInstance.FindMember(6) != null)
                    MemberNode[4] = md.ParentClassInstance.FindMember(6).Value.EnumString;

                MemberNode[5] = md.ParentClassInstance.FindMember(12).Value.Float.ToString("F2");
            }
            if (md.ParentClassInstance.ClassId == 55)
            {
                // Class 55 shows member 2 as an enum string, while the other classes decode that
                // byte with ErrorToString.
                MemberNode[2] = md.ParentClassInstance.FindMember(2).Value.EnumString;
                MemberNode[3] = md.ParentClassInstance.FindMember(5).Value.EnumString;
                MemberNode[4] = md.ParentClassInstance.FindMember(6).Value.EnumString;
                MemberNode[5] = md.ParentClassInstance.FindMember(16).Value.Float.ToString("F2");
            }
            if (md.ParentClassInstance.ClassId == 57)
            {
                MemberNode[2] = ErrorToString(md.ParentClassInstance.FindMember(2).Value.Byte);
                MemberNode[3] = md.ParentClassInstance.FindMember(5).Value.EnumString;                
                MemberNode[4] = md.ParentClassInstance.FindMember(6).Value.EnumString;
                MemberNode[5] = md.ParentClassInstance.FindMember(16).Value.Float.ToString("F2");
            }
            if (md.ParentClassInstance.ClassId == 56)
            {
                MemberNode[2] = ErrorToString(md.ParentClassInstance.FindMember(2).Value.Byte);
                MemberNode[3] = md.ParentClassInstance.FindMember(5).Value.EnumString;
                // Class 56 has no TC value shown, so its cell is cleared.
                MemberNode[4] = "";
                MemberNode[5] = md.ParentClassInstance.FindMember(16).Value.Float.ToString("F2");
            }
                        

            // Don't have a convenient way of trapping the ready bit between trips,
            // Instead of reporting error conditions which may be just transient,
            // Check the usage to see if it links to anything.


            string mappedSlots = FindMappedSlots(md.Device.DeviceInfo.Zone, md.Instance);

            // The status goes in column 6. For example, a match in slot instance 4 shows "Mapped
            // Slot4 ".
            if (mappedSlots != "")
                MemberNode[6] = "Mapped " + mappedSlots;
            else
                MemberNode[6] = "Available";
        }

        /// <summary>
        /// Refreshes the contents of the math block instance.
        /// </summary>
        /// <param name="MemberNode">ListViewItem</param>
        private void RefreshMathTree(Node MemberNode)
        {
            MemberDataClass md = MemberNode.Tag as MemberDataClass;

            // Column 2 shows member 23 and column 3 shows member 1, both read as enum strings.
            // These are the same members PollMath requests.
            MemberNode[1] = md.Value.Float.ToString("F2");
            MemberNode[2] = md.ParentClassInstance.FindMember(23).Value.EnumString;
            MemberNode[3] = md.ParentClassInstance.FindMember(1).Value.EnumString;
            
            string mappedSlots = FindMappedSlots(md.Device.DeviceInfo.Zone, md.Instance);
            // The math grid has fewer columns, so its status goes in column 4 rather than column
            // 6.
            if (mappedSlots != "")
                MemberNode[4] = "Mapped " + mappedSlots;
            else
                MemberNode[4] = "Available";
        }

        void BrowserGrid_Click(object sender, EventArgs e)
        {
            
        }

        void RmzSensorMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            // After the base handler saves, the field colors go back to white, clearing the yellow
            // marks set by a double-click.
            buttonSaveMapping_Click(sender, e);            
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        void RmzSensorMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            // Forwards to the base form's save handler for the sensor settings.
            buttonSaveSettings_Click(sender, e);
        }

        void RmzSensorMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            // Forwards to the base form's handler that saves the settings to all instances.
            buttonSaveAllSettings_Click(sender, e);
        }

        void RmzSensorMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            // Saves the mapping and then the settings through the base handlers, and closes the
            // form. The field colors are not reset because the form closes.
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            Close();
        }
    }
}
