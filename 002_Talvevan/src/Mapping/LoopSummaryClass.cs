/*
 * Keeps a live per-slot summary of a device's loops in a tree-list grid hosted in a panel, and
 * turns a double-click on a cell into a jump to the matching detail tab. A 500 ms forms timer
 * drives the work. It first finds the device whose model number contains "RMZ", then captures that
 * device's class 194, 224 and 192 data lists one time each, and builds one "Slot n" row per class
 * 194 entry. After that, each tick redraws the grid from cached member values and then sends one
 * of four groups of device reads, picked in turn by PollIndex. A cell is filled only when a class
 * 194 member for that slot is nonzero, and is blanked otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonTools;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Inside this class, work starts from the forms timer's Tick and from grid mouse events, and
    /// both are raised on the UI thread.
    /// </summary>
    class LoopSummaryClass
    {
        /// <summary>
        /// The host panel. The double-click handler expects it to sit directly in a TabPage that
        /// sits in a TabControl.
        /// </summary>
        public Control ParentControl;
        public TreeListView TreeGrid;
        /// <summary>
        /// Chooses which of the four read groups the next GetFreshData call sends. It runs 0 to 3
        /// and then wraps.
        /// </summary>
        public int PollIndex = 0;

        public List<DeviceClass> Devices;
        /// <summary>
        /// Found once by model number and then kept. Ticks never search again after it is set.
        /// </summary>
        public DeviceClass RmzDevice;
        /// <summary>
        /// Class 194 data. Its Count sets the number of grid rows, and its Instance values give the
        /// instance ids for every poll group.
        /// </summary>
        public List<ClassDataClass> All4000Classes;
        /// <summary>
        /// Class 192 data. RefreshGrid's second pass walks it in row order to fill the limit and
        /// aux sensor cells.
        /// </summary>
        public List<ClassDataClass> All2000Classes;
        /// <summary>
        /// Class 224 data. RefreshGrid's first pass walks it in row order to fill the control, CT,
        /// heat and aux output cells.
        /// </summary>
        public List<ClassDataClass> All6000Classes;

        /// <summary>
        /// A System.Windows.Forms timer, so Tick runs on the UI thread and can touch the grid
        /// directly.
        /// </summary>
        public Timer Refresher;

        /// <summary>
        /// Column under the pointer at the last mouse-down. DoubleClick uses it because its own
        /// event args carry no position.
        /// </summary>
        TreeListColumn CurrentColumn;

        /// <summary>
        /// The timer is started before Devices is known. Ticks return at once until Devices is set,
        /// either through the field or through the second constructor.
        /// </summary>
        public LoopSummaryClass(Panel Parent)
        {
            Refresher = new Timer();
            Refresher.Interval = 500;
            Refresher.Tick += Refresher_Tick;
            Refresher.Enabled = true;

            ParentControl = Parent;
            BuildGrid();
        }

        /// <summary>
        /// Chains to the panel constructor, so the grid and timer exist before the device list is
        /// attached.
        /// </summary>
        public LoopSummaryClass(Panel Parent, List<DeviceClass> DevicesList) : this(Parent)
        {
            Devices = DevicesList;
        }

        /// <summary>
        /// Works through a series of stages, one per tick until ready: find the device, capture the
        /// three class lists, add the rows, then redraw and poll on every later tick.
        /// </summary>
        private void Refresher_Tick(object sender, EventArgs e)
        {
            if (!TreeGrid.Visible) return; // No point in updating if it's not displayed
            if (Devices == null) return; // Devices not yet defined

            if (RmzDevice == null)
            {
                // Find returns null when no model matches, and the next tick searches again.
                // Polling does not begin on the tick that finds the device.
                RmzDevice = Devices.Find((x) => x.DeviceInfo.ModelNumber.Contains("RMZ"));
            }
            else
            {
                ClassInfoClass thisClassData;

                // Each list is captured once. A missing or empty class ends the tick, and the next
                // tick retries it. Because of this order, the 224 and 192 lists are not looked up
                // until the 194 list is in place.
                if (All4000Classes == null)
                {
                    thisClassData = RmzDevice.ClassesInfo.Find((x) => x.ClassId == 194);

                    if (thisClassData == null) return;
                    if (thisClassData.ClassData.Count == 0) return;

                    All4000Classes = thisClassData.ClassData;
                }

                if (All6000Classes == null)
                {
                    thisClassData = RmzDevice.ClassesInfo.Find((x) => x.ClassId == 224);

                    if (thisClassData == null) return;
                    if (thisClassData.ClassData.Count == 0) return;

                    All6000Classes = thisClassData.ClassData;
                }

                if (All2000Classes == null)
                {
                    thisClassData = RmzDevice.ClassesInfo.Find((x) => x.ClassId == 192);

                    if (thisClassData == null) return;
                    if (thisClassData.ClassData.Count == 0) return;

                    All2000Classes = thisClassData.ClassData;
                }

                // Example: 4 class 194 entries and 0 rows means BuildSlots adds Slot 1 to Slot 4
                // on this tick. RefreshGrid first runs on the next tick, once the rows exist.
                if (TreeGrid.Nodes.Count < All4000Classes.Count) BuildSlots();

                else
                {
                    // Any exception from RefreshGrid is dropped. A redraw that fails partway
                    // leaves the earlier cells updated, and the tick still goes on to poll.
                    try
                    {
                        RefreshGrid();
                    }
                    catch { }
                }

                // Do some polling
                GetFreshData();
            }

        }

        #region Build controls

        /// <summary>
        /// Creates the grid, docks it into the parent panel, and adds 15 columns. Their order sets
        /// the cell indexes used by RefreshGrid and by the double-click switch; for example, index
        /// 5 is CT and index 9 is Aux Din.
        /// </summary>
        private void BuildGrid()
        {
            TreeGrid = new TreeListView();
            ContextMenuStrip RightClickOptions = new ContextMenuStrip();

            RightClickOptions.Items.Add("Do This Thing");
            RightClickOptions.ItemClicked += RightClickOptions_ItemClicked;

            // The double-click handler depends on MouseDown having already stored the clicked
            // column.
            TreeGrid.DoubleClick += TreeGrid_DoubleClick;

            TreeGrid.MouseDown += TreeGrid_MouseDown;

            // Standard stuff
            TreeGrid.Location = new System.Drawing.Point(1, 1);
            TreeGrid.Name = "treeListViewLoopSummary";
            TreeGrid.Size = new System.Drawing.Size(800, 400);
            // With Dock set to Fill, the parent's layout replaces the location and size set above.
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Parent = ParentControl;

            // An empty image list, so rows are drawn with no icons.
            TreeGrid.Images = new ImageList();


            TreeListColumn treeLoop = new TreeListColumn("treeLoop");
            treeLoop.Width = 190;
            treeLoop.Caption = "Loop";

            TreeListColumn treeControlInput = new TreeListColumn("treeControlInput");
            treeControlInput.Width = 90;
            treeControlInput.Caption = "Control Input";

            TreeListColumn treeControlError = new TreeListColumn("treeControlError");
            treeControlError.Width = 60;
            treeControlError.Caption = "Error";

            TreeListColumn treeLimit = new TreeListColumn("treeLimit");
            treeLimit.Width = 75;
            treeLimit.Caption = "Limit Input";

            TreeListColumn treeLimitError = new TreeListColumn("treeLimitError");
            treeLimitError.Width = 60;
            treeLimitError.Caption = "Error";

            TreeListColumn treeCt = new TreeListColumn("treeCt");
            treeCt.Width = 60;
            treeCt.Caption = "CT";

            TreeListColumn treeheatDout = new TreeListColumn("treeheatDout");
            treeheatDout.Width = 90;
            treeheatDout.Caption = "Heat %DOut";

            TreeListColumn treeHeatAout = new TreeListColumn("treeHeatAout");
            treeHeatAout.Width = 90;
            treeHeatAout.Caption = "Heat %AOut";

            TreeListColumn treeAuxSensor = new TreeListColumn("treeAuxSensor");
            treeAuxSensor.Width = 80;
            treeAuxSensor.Caption = "Aux Sensor";

            TreeListColumn treeAuxDin = new TreeListColumn("treeAuxDin");
            treeAuxDin.Width = 60;
            treeAuxDin.Caption = "Aux Din";

            TreeListColumn treeAuxDout = new TreeListColumn("treeAuxDout");
            treeAuxDout.Width = 70;
            treeAuxDout.Caption = "Aux Dout";

            TreeListColumn treeAuxAout = new TreeListColumn("treeAuxAout");
            treeAuxAout.Width = 70;
            treeAuxAout.Caption = "Aux Aout";

            TreeListColumn treeInterlock = new TreeListColumn("treeInterlock");
            treeInterlock.Width = 70;
            treeInterlock.Caption = "Interlock";

            TreeListColumn treeAlarm1 = new TreeListColumn("treeAlarm1");
            treeAlarm1.Width = 60;
            treeAlarm1.Caption = "Alarm 1";

            TreeListColumn treeAlarm2 = new TreeListColumn("treeAlarm2");
            treeAlarm2.Width = 60;
            treeAlarm2.Caption = "Alarm 2";


            // The order of these Add calls fixes each column's Index. Reordering them moves the
            // cells RefreshGrid writes to and changes the double-click targets.
            TreeGrid.Columns.Add(treeLoop);
            TreeGrid.Columns.Add(treeControlInput);
            TreeGrid.Columns.Add(treeControlError);
            TreeGrid.Columns.Add(treeLimit);
            TreeGrid.Columns.Add(treeLimitError);
            TreeGrid.Columns.Add(treeCt);
            TreeGrid.Columns.Add(treeheatDout);
            TreeGrid.Columns.Add(treeHeatAout);
            TreeGrid.Columns.Add(treeAuxSensor);
            TreeGrid.Columns.Add(treeAuxDin);
            TreeGrid.Columns.Add(treeAuxDout);
            TreeGrid.Columns.Add(treeAuxAout);
            TreeGrid.Columns.Add(treeInterlock);
            TreeGrid.Columns.Add(treeAlarm1);
            TreeGrid.Columns.Add(treeAlarm2);
        }

        /// <summary>
        /// Adds rows until there is one per class 194 entry. Rows that already exist are kept, so
        /// repeated calls only add the rows still needed.
        /// </summary>
        public void BuildSlots()
        {
            // Makes sure a grid exists if this is called before one was built.
            if (TreeGrid == null) BuildGrid();

            if (All4000Classes == null) return;

            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {
                // Slot numbers start at 1 and follow the row count. With 2 rows already present,
                // the next row is "Slot 3" for instance 3.
                byte slot = (byte)(TreeGrid.Nodes.Count + 1);

                Node newnode = TreeGrid.Nodes.Add("Slot " + slot.ToString());

                // The row's Tag holds the class 194 member 18 entry for that slot. The
                // double-click handler reads its Instance to decide which slot the detail tab
                // starts at.
                newnode.Tag = RmzDevice.FindParamViaCMI(194, 18, slot);
            }

            // Sends all four read groups right away, instead of waiting up to four ticks for the
            // round-robin to reach each one.
            Refresh2000();
            Refresh4000_Part1();
            Refresh4000_Part2();
            Refresh6000();
        }
        #endregion
        #region Refresh grid

        // Polls
        public void GetFreshData()
        {
            // Sends one read group per call. With 500 ms ticks, one full pass over all four groups
            // takes four ticks, about 2 seconds.
            if (PollIndex == 0) Refresh4000_Part1();
            else if (PollIndex == 1) Refresh4000_Part2();
            else if (PollIndex == 2) Refresh2000();
            else if (PollIndex == 3) Refresh6000();
            else PollIndex = 0;

            // After group 3 the index wraps to 0, so the order is always Part1, Part2, 2000, 6000.
            PollIndex++;
            if (PollIndex > 3) PollIndex = 0;
        }

        // Refresh the controls
        public void RefreshGrid()
        {
            // Redraws from cached values in two passes, each starting at the first row. Each list
            // entry moves one row down, so entry k lands on row k, and each list must have no more
            // entries than there are rows.
            Node NodeFirstNode;
            MemberDataClass instanceMember;

            NodeFirstNode = TreeGrid.Nodes.FirstNode; // Always reset to the first node when we start an update

            foreach (ClassDataClass cdc in All6000Classes)
            {
                // Control input
                byte loop;
                
                // Gate: class 194 member 18 for this instance, which Refresh4000_Part1 keeps
                // current. Zero blanks both the control input cell and the control error cell.
                loop = RmzDevice.FindParamViaCMI(194, 18, cdc.Instance).Value.Byte;

                if (loop == 0)
                {
                    NodeFirstNode[1] = "";
                    NodeFirstNode[2] = "";
                }
                else
                {
                    // The value is shown with two decimals: 23.456 becomes "23.46". The error byte
                    // comes from class 224 member 3.
                    NodeFirstNode[1] = cdc.FindMember(17).Value.Float.ToString("F2");
                    NodeFirstNode[2] = ErrorToString(cdc.FindMember(3).Value.Byte);
                }

                // CT
                loop = RmzDevice.FindParamViaCMI(194, 30, cdc.Instance).Value.Byte;

                // CT cell, gated by class 194 member 30, with its value from class 224 member 21.
                if (loop == 0)
                {
                    NodeFirstNode[5] = "";
                }
                else
                {
                    NodeFirstNode[5] = cdc.FindMember(21).Value.Float.ToString("F2");
                }

                // Heat digital output
                loop = RmzDevice.FindParamViaCMI(194, 21, cdc.Instance).Value.Byte;

                // Heat digital cell, gated by class 194 member 21, with its value from class 224
                // member 19.
                if (loop == 0)
                {
                    NodeFirstNode[6] = "";
                }
                else
                {
                    NodeFirstNode[6] = cdc.FindMember(19).Value.Float.ToString("F2");
                }

                // Heat analog output
                loop = RmzDevice.FindParamViaCMI(194, 24, cdc.Instance).Value.Byte;

                // Heat analog cell, gated by class 194 member 24. It reads the same class 224
                // member 19 as the heat digital cell.
                if (loop == 0)
                {
                    NodeFirstNode[7] = "";
                }
                else
                {
                    NodeFirstNode[7] = cdc.FindMember(19).Value.Float.ToString("F2");
                }


                // Aux analog output
                loop = RmzDevice.FindParamViaCMI(194, 43, cdc.Instance).Value.Byte;

                // Aux analog output cell, gated by class 194 member 43. It shows the String form
                // of class 224 member 23 without formatting.
                if (loop == 0)
                {
                    NodeFirstNode[11] = "";
                }
                else
                {
                    NodeFirstNode[11] = cdc.FindMember(23).Value.String;
                }


                // Auxiliary digital input list
                loop = RmzDevice.FindParamViaCMI(194, 53, cdc.Instance).Value.Byte;

                
                // Aux digital input cell, gated by class 194 member 53, with its value from class
                // 224 member 25.
                if (loop == 0)
                {
                    NodeFirstNode[9] = "";
                }
                else
                {
                    instanceMember = cdc.FindMember(25);

                    try
                    {
                        if (instanceMember != null)
                        {
                            instanceMember = cdc.FindMember(25);
                            ushort ss = instanceMember.Value.UInt16;
                            // Shown as a binary string padded to at least four digits. For
                            // example, 5 gives "101" and then "0101". 19 gives "10011" and stays
                            // five digits, because PadLeft never shortens a string.
                            string ssss = Convert.ToString(ss, 2);

                            NodeFirstNode[9] = ssss.PadLeft(4, '0');
                        }
                        else
                        {
                            // When the member is missing, the cell shows the literal text "null"
                            // rather than staying blank.
                            NodeFirstNode[9] = "null";
                        }
                    }
                    catch (Exception ex)
                    {
                        // When reading or formatting fails, the whole exception text and the
                        // member's String value go into the cell.
                        NodeFirstNode[9] = "Err " + ex.ToString() + " " + instanceMember.Value.String;
                    }        

                }

                // Done this one, next slot
                NodeFirstNode = NodeFirstNode.NextSibling;
            }

            // The second pass starts again at row 1 and fills the limit and aux sensor columns
            // from the class 192 entries.
            NodeFirstNode = TreeGrid.Nodes.FirstNode; // Always reset to the first node when we start an update

            foreach (ClassDataClass cdc in All2000Classes)
            {
                // Limit input
                byte inst;

                // Gate: class 194 member 27 for this instance. Zero blanks the limit input and
                // limit error cells.
                inst = RmzDevice.FindParamViaCMI(194, 27, cdc.Instance).Value.Byte;

                if (inst == 0)
                {
                    NodeFirstNode[3] = "";
                    NodeFirstNode[4] = "";
                }
                else
                {
                    NodeFirstNode[3] = cdc.FindMember(20).Value.Float.ToString("F2");
                    // The limit value comes from class 192 member 20, and its error byte from
                    // class 192 member 1.
                    NodeFirstNode[4] = ErrorToString(cdc.FindMember(1).Value.Byte);
                }

                // Aux sensor
                inst = RmzDevice.FindParamViaCMI(194, 59, cdc.Instance).Value.Byte;

                // Aux sensor cell, gated by class 194 member 59, with its value from class 192
                // member 22.
                if (inst == 0)
                {
                    NodeFirstNode[8] = "";
                }
                else
                {
                    NodeFirstNode[8] = cdc.FindMember(22).Value.Float.ToString("F2");
                }


                // Done this one, next slot
                NodeFirstNode = NodeFirstNode.NextSibling;
            }

            // Repaints once, after both passes have set every cell.
            TreeGrid.Refresh();
        }
        #endregion
        #region Refreshers

        private void TreeGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // Turns the mouse point into the column under it. The grid's selection does not record
            // a column.
            HitInfo dgv = TreeGrid.CalcColumnHit(e.Location);

            CurrentColumn = dgv.Column;
        }

        private void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            // Nothing happens unless at least one row is selected. Only the first selected row is
            // used.
            if (TreeGrid.NodesSelection.Count < 1) return;

            // Find the point where the tree grid is linked so we can change selected tabs in the dashboard
            Panel OwnerPanel = ParentControl as Panel;
            // Climbs from the host panel to its TabPage and then to the TabControl, so the code
            // can switch to a sibling tab.
            TabPage OwnerTabPage = OwnerPanel.Parent as TabPage;
            TabControl OwnerTabControl = OwnerTabPage.Parent as TabControl;

            // Get the class instance of the clicked object
            if (TreeGrid.NodesSelection[0].Tag is MemberDataClass)
            {
                // Only rows tagged with a MemberDataClass, as BuildSlots tags them, lead anywhere.
                // Its Instance is the slot number.
                MemberDataClass tagNode = (MemberDataClass)TreeGrid.NodesSelection[0].Tag;
                byte slot = tagNode.Instance;

                // Uses the column stored by the most recent MouseDown.
                int columnClicked = CurrentColumn.Index;

                // Maps the clicked column to a detail tab. Column 0 and columns 11 to 14 have no
                // case, so double-clicking them does nothing.
                switch (columnClicked)
                {
                    case 1:
                    case 2: // Control loop
                        // Every case follows the same steps: select the named tab, take its first
                        // control as a Panel, take that panel's first control as a TreeListView,
                        // and read the grid's Tag as that tab's mapping object.
                        OwnerTabControl.SelectTab("tabPageLoop");

                        TabPage tabPageControlLoop = OwnerTabControl.SelectedTab;
                        Panel tabPanel1 = tabPageControlLoop.Controls[0] as Panel;
                        TreeListView gridControlLoop = tabPanel1.Controls[0] as TreeListView;

                        ControlMappingClass controlClass = gridControlLoop.Tag as ControlMappingClass;
                        controlClass.StartAtSlot = slot; // This will trigger the refresh
                        break;
                    case 3:
                    case 4: // Limit loop
                        OwnerTabControl.SelectTab("tabPageLimit");

                        TabPage tabPageLimitLoop = OwnerTabControl.SelectedTab;
                        Panel tabPanel2 = tabPageLimitLoop.Controls[0] as Panel;
                        TreeListView gridLimitLoop = tabPanel2.Controls[0] as TreeListView;

                        LimitMappingClass limitClass = gridLimitLoop.Tag as LimitMappingClass;
                        limitClass.StartAtSlot = slot; // This will trigger the refresh
                        break;
                    case 5: // CT
                        OwnerTabControl.SelectTab("tabPageCt");

                        TabPage tabPageCtLoop = OwnerTabControl.SelectedTab;
                        Panel tabPageCt = tabPageCtLoop.Controls[0] as Panel;
                        TreeListView gridCtLoop = tabPageCt.Controls[0] as TreeListView;

                        CtMappingClass ctClass = gridCtLoop.Tag as CtMappingClass;
                        ctClass.StartAtSlot = slot; // This will trigger the refresh
                        break;
                    case 6: // Heat Digital
                        OwnerTabControl.SelectTab("tabPageHeatDO");

                        TabPage tabPageHeatLoop = OwnerTabControl.SelectedTab;
                        Panel tabPageHeatPanel = tabPageHeatLoop.Controls[0] as Panel;
                        TreeListView gridHeatDigital = tabPageHeatPanel.Controls[0] as TreeListView;

                        HeatDigMappingClass heatDigClass = gridHeatDigital.Tag as HeatDigMappingClass;
                        heatDigClass.StartAtSlot = slot; // This will trigger the refresh
                        break;
                    case 7: // Heat analog
                        OwnerTabControl.SelectTab("tabPageHeatAO");

                        TabPage tabPageHeatAnalogLoop = OwnerTabControl.SelectedTab;
                        Panel tabPageHeatAnalogPanel = tabPageHeatAnalogLoop.Controls[0] as Panel;
                        TreeListView gridHeatAnalog = tabPageHeatAnalogPanel.Controls[0] as TreeListView;

                        HeatAnalogMappingClass heatAnalogClass = gridHeatAnalog.Tag as HeatAnalogMappingClass;
                        heatAnalogClass.StartAtSlot = slot; // This will trigger the refresh
                        break;
                    case 8: // Aux sensor
                        OwnerTabControl.SelectTab("tabPageAuxSensor");

                        TabPage tabPageAuxSensorLoop = OwnerTabControl.SelectedTab;
                        Panel tabPageAuxSensor = tabPageAuxSensorLoop.Controls[0] as Panel;
                        TreeListView gridAuxSensor = tabPageAuxSensor.Controls[0] as TreeListView;

                        AuxSensorMappingClass auxSensorClass = gridAuxSensor.Tag as AuxSensorMappingClass;
                        auxSensorClass.StartAtSlot = slot; // This will trigger the refresh
                        break;
                    case 9: // Din
                        OwnerTabControl.SelectTab("tabPageDin");

                        TabPage tabPageDinLoop = OwnerTabControl.SelectedTab;
                        Panel tabPageDinPanel = tabPageDinLoop.Controls[0] as Panel;
                        TreeListView gridDin = tabPageDinPanel.Controls[0] as TreeListView;

                        DinMappingClass dinClass = gridDin.Tag as DinMappingClass;
                        dinClass.StartAtSlot = slot; // This will trigger the refresh
                        break;
                    case 10: // Dout
                        OwnerTabControl.SelectTab("tabPageDout");

                        TabPage tabPageDoutLoop = OwnerTabControl.SelectedTab;
                        Panel tabPageDoutPanel = tabPageDoutLoop.Controls[0] as Panel;
                        TreeListView gridDout = tabPageDoutPanel.Controls[0] as TreeListView;

                        DoutMappingClass doutClass = gridDout.Tag as DoutMappingClass;
                        doutClass.StartAtSlot = slot; // This will trigger the refresh
                        break;
                }
            }
        }

        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == "Do this thing")
            {
                foreach (Node n in TreeGrid.NodesSelection)
                {
                }
            }
        }

        /// <summary>
        /// Sends one request per slot for class 194 members 18, 27, 30 and 21. These are the gates
        /// RefreshGrid checks for the control input, limit, CT and heat digital cells. It needs
        /// All4000Classes to be set, and Refresher_Tick only polls once all three lists are
        /// captured.
        /// </summary>
        private void Refresh4000_Part1()
        {
            if (RmzDevice == null) return;

            #region 4000 Part 1 - Attribute 18, 27, 30, 21
            List<AttributeId> attList = new List<AttributeId>();
            // Each request asks only for the current value. The same attribute list is reused for
            // all four reads.
            attList.Add(AttributeId.CurrentValue);

            // Attribute 18
            List<Cmi> cmiList = new List<Cmi>();

            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 18;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }

            // The four ReadRandom calls are sent one after another without waiting for results.
            // Each one reports to PollComplete.
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Attribute 27
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 27;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }

            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Atribute 30
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 30;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }

            RmzDevice.ReadRandom(cmiList, attList, PollComplete);


            // Atribute 21
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 21;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }

            RmzDevice.ReadRandom(cmiList, attList, PollComplete);
            #endregion
        }


        /// <summary>
        /// Reads class 194 members 24, 59, 53 and 43 for every slot.
        /// </summary>
        private void Refresh4000_Part2()
        {
            // Reads the remaining gates, which RefreshGrid checks for the heat analog, aux sensor,
            // aux analog output and aux digital input cells.
            if (RmzDevice == null) return;

            #region 4000 Part 2 - Attribute 24, 59, 53, 43
            
            // Now all the others
            List<AttributeId> attList = new List<AttributeId>();
            attList.Add(AttributeId.CurrentValue);

            // Attribute 24
            List<Cmi> cmiList = new List<Cmi>();
            cmiList = new List<Cmi>();

            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 24;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }

            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Atribute 59
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 59;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }

            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Atribute 43
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 43;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }

            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Atribute 53
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 53;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }

            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            #endregion
        }

        /// <summary>
        /// Reads class 224 members 17, 3, 21, 19, 23 and 25. Instance ids come from the 4000 list, so
        /// every group asks for the same set of slots.
        /// </summary>
        private void Refresh6000()
        {
            // These are the values RefreshGrid shows in columns 1, 2, 5, 6, 7, 9 and 11.
            if (RmzDevice == null) return;

            #region 6000 - Attribute 17, 3, 21, 19, 23, 25
            // 6000 Attribute 17
            List<AttributeId> attList = new List<AttributeId>();
            attList.Add(AttributeId.CurrentValue);

            List<Cmi> cmiList = new List<Cmi>();

            // Attribute 17
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 224;
                cmi.MemberId = 17;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Attribute 3
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 224;
                cmi.MemberId = 3;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);


            // Attribute 21
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 224;
                cmi.MemberId = 21;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Attribute 19
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 224;
                cmi.MemberId = 19;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Attribute 23
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 224;
                cmi.MemberId = 23;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Attribute 25
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 224;
                cmi.MemberId = 25;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            #endregion
        }

        /// <summary>
        /// Reads class 192 members 20, 1, 24 and 22 for each slot. Instance ids come from the class
        /// 194 list, the same way as in Refresh6000. Members 20, 1 and 22 fill the limit input,
        /// limit error and aux sensor cells.
        /// </summary>
        private void Refresh2000()
        {
            if (RmzDevice == null) return;

            #region 2000 - Attribute 20, 1, 24, 22
            // 2000 Attribute 20
            List<AttributeId> attList = new List<AttributeId>();
            attList.Add(AttributeId.CurrentValue);

            List<Cmi> cmiList = new List<Cmi>();

            // Attribute 20
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 192;
                cmi.MemberId = 20;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Attribute 1
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 192;
                cmi.MemberId = 1;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Attribute 24
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 192;
                cmi.MemberId = 24;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);

            // Attribute 22
            cmiList = new List<Cmi>();
            foreach (ClassDataClass cdc in All4000Classes)
            {
                Cmi cmi = new Cmi();
                cmi.ClassId = 192;
                cmi.MemberId = 22;
                cmi.InstanceId = cdc.Instance;
                cmiList.Add(cmi);
            }
            RmzDevice.ReadRandom(cmiList, attList, PollComplete);
            #endregion
        }

        /// <summary>
        /// Callback given to every ReadRandom request in the poll groups. It does nothing with the
        /// finished transaction.
        /// </summary>
        private void PollComplete(Transaction Trans)
        {

        }

        /// <summary>
        /// Converts an error byte into a cell label: 0 gives "0 None", 1 gives "1 Open", and any
        /// other value, such as 7, gives "7 ???".
        /// </summary>
        public string ErrorToString(byte Error)
        {
            if (Error == 0) return "0 None";
            if (Error == 1) return "1 Open";

            return Error.ToString() + " ???";
        }
        #endregion
    }
}
