/*
 * Shows a per-slot loop summary for one device in a tree-list grid, driven by a 500 ms Windows
 * Forms timer whose ticks run on the UI thread. Each tick first finds the device whose model
 * number contains "RMZ". It then caches that device's class data for classes 0xc2, 0xe0 and 0xc0,
 * adds one "Slot n" node per 0xc2 instance, and from then on repaints the grid cells and sends one
 * of four rotating groups of value reads. RefreshGrid reads only values already held in the
 * device's class data and parameters, and nothing here copies read results into them.
 * Double-clicking a cell switches to a sibling tab page and tells that page's mapping object which
 * slot to start at.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using CommonTools;
using Talvevan.Watbus;
using Talvevan.EZZone;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Owns both the timer and the grid it feeds. The constructor creates both, so an instance
    /// starts polling as soon as it has a device list and its grid is visible.
    /// </summary>
    internal class LoopSummaryClass
    {
        /// <summary>
        /// Expected to be a Panel inside a TabPage inside a TabControl. The double-click handler
        /// walks that chain to reach the other tab pages.
        /// </summary>
        public Control ParentControl ;
        public TreeListView TreeGrid ;
        /// <summary>
        /// Stays null when built with the one-argument constructor. Every tick returns at once
        /// while it is null.
        /// </summary>
        public List<DeviceClass> Devices ;
        /// <summary>
        /// Set lazily by the tick handler, which picks the first device in Devices whose model
        /// number contains "RMZ". All reads and enable checks go through this device.
        /// </summary>
        public DeviceClass RmzDevice ;
        /// <summary>
        /// Filled once from class 0xc2 and never refreshed. Its count sets how many slot nodes
        /// exist, and its instance numbers are used for every read batch, including the 0xe0 and
        /// 0xc0 batches.
        /// </summary>
        public List<ClassDataClass> All4000Classes ;
        /// <summary>
        /// Filled once from class 0xc0. RefreshGrid walks it alongside the slot nodes to fill the
        /// limit and aux sensor columns.
        /// </summary>
        public List<ClassDataClass> All2000Classes ;
        /// <summary>
        /// Filled once from class 0xe0. RefreshGrid walks it alongside the slot nodes to fill the
        /// control, CT, heat and aux output columns.
        /// </summary>
        public List<ClassDataClass> All6000Classes ;
        public Timer Refresher ;
        /// <summary>
        /// Selects the read group GetFreshData sends next. 0 and 1 are the two 0xc2 halves, 2 is
        /// class 0xc0 and 3 is class 0xe0.
        /// </summary>
        public int PollIndex = 0;
        /// <summary>
        /// Written on every mouse press and read by the double-click handler. A double click
        /// therefore acts on the column under the most recent press.
        /// </summary>
        TreeListColumn CurrentColumn ;

        /// <summary>
        /// The timer is enabled before the grid is built. That is harmless here because a Windows
        /// Forms timer can only tick from the message loop, after the constructor has returned.
        /// </summary>
        public LoopSummaryClass(Panel Parent ) 
        {
            Refresher = new Timer();
            Refresher.Interval = 500 ;
            Refresher.Tick += new EventHandler( Refresher_Tick );
            Refresher.Enabled = true ;

            ParentControl = Parent ;
            BuildGrid();
        }
        /// <summary>
        /// The chained this(Parent) call runs first, so the timer and grid already exist when the
        /// device list is attached.
        /// </summary>
        public LoopSummaryClass(Panel Parent , List<DeviceClass> DevicesList) : this(Parent)
        {
            Devices = DevicesList ;
        }
        /// <summary>
        /// Advances setup by at most one stage per tick: find the device, load the three class
        /// lists, build the slot nodes. Once setup is done it repaints on every tick. Each early
        /// return retries that stage 500 ms later.
        /// </summary>
        private void Refresher_Tick(object sender, EventArgs e)
        {
            // No reads are sent while the grid is hidden, so polling stops whenever its tab is not
            // shown.
            if (TreeGrid.Visible == false) return ;
            if (Devices == null) return ;

            if (RmzDevice == null)
            {
                // List.Find returns null when no model number matches, so the search repeats every
                // tick. The tick that does find the device still returns, which leaves class
                // loading to the next tick.
                RmzDevice = Devices.Find(D => D.DeviceInfo.ModelNumber.Contains("RMZ"));
                return ;
            }

            if (RmzDevice == null)
            {
                return ;
            }

            // Each list is taken only when its class exists and has at least one data entry. A
            // return here leaves the later lists null until a later tick, and the order 0xc2,
            // 0xe0, 0xc0 means a missing 0xc2 class blocks the other two.
            if (All4000Classes == null)
            {
                ClassInfoClass classinfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0x00c2);

                if ((classinfo == null) || (classinfo.ClassData.Count == 0)) return ;
                
                All4000Classes = classinfo.ClassData;
            }
            if (All6000Classes == null)
            {
                ClassInfoClass classinfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0x00e0);

                if ((classinfo == null) || (classinfo.ClassData.Count == 0)) return ;

                All6000Classes = classinfo.ClassData;
            }
            if (All2000Classes == null)
            {
                ClassInfoClass classinfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0x00c0);

                if ((classinfo == null) || (classinfo.ClassData.Count == 0)) return ;

                All2000Classes = classinfo.ClassData;
            }

            // Node building continues until there is one node per 0xc2 instance; after that every
            // tick repaints. Any exception from RefreshGrid is swallowed so the timer keeps
            // running; for example, when a class list is longer than the node list, the walk runs
            // off the last node.
            if (TreeGrid.Nodes.Count < All4000Classes.Count) BuildSlots();
            else
            {
                try
                {
                    RefreshGrid();
                }
                catch
                {
                }
            }

            // Runs on the node-building tick as well. On that tick BuildSlots has already sent all
            // four groups, so one group goes out twice.
            GetFreshData() ;

        }

        /// <summary>
        /// Creates the grid, hooks its mouse events and defines its columns. Dock Fill makes the
        /// grid take the parent's full client area, so the Location and Size set below take no
        /// effect once it is parented.
        /// </summary>
        private void BuildGrid()
        {
            TreeGrid = new TreeListView ();
            ContextMenuStrip RightClickOptions = new ContextMenuStrip() ;

            RightClickOptions.Items.Add("Do This Thing");
            RightClickOptions.ItemClicked += new ToolStripItemClickedEventHandler( RightClickOptions_ItemClicked) ;

            TreeGrid.DoubleClick += new EventHandler(TreeGrid_DoubleClick) ;
            TreeGrid.MouseDown += new MouseEventHandler(TreeGrid_MouseDown);

            this.TreeGrid.Location = new System.Drawing.Point(1, 1);
            this.TreeGrid.Name = "treeListViewLoopSummary";
            this.TreeGrid.Size = new System.Drawing.Size(800, 400);
            this.TreeGrid.Dock = DockStyle.Fill;
            this.TreeGrid.TabIndex = 2;
            // Assigning Parent adds the grid to the panel's Controls collection.
            this.TreeGrid.Parent = ParentControl;

            // Starts with an empty image list; nothing here adds images to it.
            TreeGrid.Images = new ImageList();

            TreeListColumn loopName = new TreeListColumn("treeLoop");
            loopName.Width = 190;
            loopName.Caption = "Loop";

            TreeListColumn controlInputColumn = new TreeListColumn("treeControlInput");
            controlInputColumn.Width = 90;
            controlInputColumn.Caption = "Control Input";

            TreeListColumn controlErrorColumn = new TreeListColumn("treeControlError");
            controlErrorColumn.Width = 60;
            controlErrorColumn.Caption = "Error";

            TreeListColumn limitInputColumn = new TreeListColumn("treeLimit");
            limitInputColumn.Width = 75;
            limitInputColumn.Caption = "Limit Input";

            TreeListColumn limitErrorColumn = new TreeListColumn("treeLimitError");
            limitErrorColumn.Width = 60;
            limitErrorColumn.Caption = "Error";

            TreeListColumn ctColumn = new TreeListColumn("treeCt");
            ctColumn.Width = 60;
            ctColumn.Caption = "CT";

            TreeListColumn heatDigColumn = new TreeListColumn("treeheatDout");
            heatDigColumn.Width = 90;
            heatDigColumn.Caption = "Heat %DOut";

            TreeListColumn heatAnalogColumn = new TreeListColumn("treeHeatAout");
            heatAnalogColumn.Width = 90;
            heatAnalogColumn.Caption = "Heat %AOut";

            TreeListColumn auxSensorColumn = new TreeListColumn("treeAuxSensor");
            auxSensorColumn.Width = 80;
            auxSensorColumn.Caption = "Aux Sensor";

            TreeListColumn auxDinColumn = new TreeListColumn("treeAuxDin");
            auxDinColumn.Width = 60;
            auxDinColumn.Caption = "Aux Din";

            TreeListColumn auxDoutColumn = new TreeListColumn("treeAuxDout");
            auxDoutColumn.Width = 70;
            auxDoutColumn.Caption = "Aux Dout";

            TreeListColumn auxAnalogColumn = new TreeListColumn("treeAuxAout");
            auxAnalogColumn.Width = 70;
            auxAnalogColumn.Caption = "Aux Aout";

            TreeListColumn interlockColumn = new TreeListColumn("treeInterlock");
            interlockColumn.Width = 70;
            interlockColumn.Caption = "Interlock";

            TreeListColumn alarm1Column = new TreeListColumn("treeAlarm1");
            alarm1Column.Width = 60;
            alarm1Column.Caption = "Alarm 1";

            TreeListColumn alarm2Column = new TreeListColumn("treeAlarm2");
            alarm2Column.Width = 60;
            alarm2Column.Caption = "Alarm 2";

            // The order of these adds fixes each column's Index, which the code elsewhere uses by
            // number. Loop is 0, control input 1, error 2, limit input 3, error 4, CT 5, heat DOut
            // 6, heat AOut 7, aux sensor 8, aux Din 9, aux Dout 10, aux AOut 11, interlock 12,
            // alarm 1 is 13 and alarm 2 is 14.
            TreeGrid.Columns.Add(loopName);
            TreeGrid.Columns.Add(controlInputColumn);
            TreeGrid.Columns.Add(controlErrorColumn);
            TreeGrid.Columns.Add(limitInputColumn);
            TreeGrid.Columns.Add(limitErrorColumn);
            TreeGrid.Columns.Add(ctColumn);
            TreeGrid.Columns.Add(heatDigColumn);
            TreeGrid.Columns.Add(heatAnalogColumn);
            TreeGrid.Columns.Add(auxSensorColumn);
            TreeGrid.Columns.Add(auxDinColumn);
            TreeGrid.Columns.Add(auxDoutColumn);
            TreeGrid.Columns.Add(auxAnalogColumn);
            TreeGrid.Columns.Add(interlockColumn);
            TreeGrid.Columns.Add(alarm1Column);
            TreeGrid.Columns.Add(alarm2Column);
        }
        /// <summary>
        /// Adds nodes until there is one per 0xc2 instance, then sends every read group at once
        /// instead of one per tick. It may be called before the grid exists, and it does nothing
        /// until the 0xc2 list is loaded.
        /// </summary>
        public void BuildSlots()
        {
            if (TreeGrid == null) BuildGrid();
            if (All4000Classes == null) return;

            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {
                // Slot numbers are 1-based and continue from the current node count. With 3
                // instances and 1 existing node it adds "Slot 2" and then "Slot 3". This assumes
                // the device's instances are numbered 1..N in node order.
                byte slot = (byte)( TreeGrid.Nodes.Count + 1 ) ;

                Node nullNode = TreeGrid.Nodes.Add("Slot " + slot.ToString());
                // The tag is whatever the device returns for 0xc2 member 0x12 at this slot. The
                // double-click handler acts only when this tag is a MemberDataClass, and then
                // takes the slot from its Instance.
                nullNode.Tag = RmzDevice.FindParamViaCMI(0x00c2, 0x0012, slot);

            }

            Refresh2000();
            Refresh4000_Part1();
            Refresh4000_Part2();
            Refresh6000();
        }
        /// <summary>
        /// Polls the device and lets the callback process the results
        /// </summary>
        public void GetFreshData()
        {
            // Sends one read group per call, cycling 0, 1, 2, 3, 0. At the 500 ms tick each group
            // is re-read every 2 s. An out-of-range index set from outside is reset to 0 and then
            // incremented, so that call sends nothing and the next call sends group 1.
            if (PollIndex == 0)  Refresh4000_Part1();
            else if (PollIndex == 1) Refresh4000_Part2();
            else if (PollIndex == 2) Refresh2000();
            else if (PollIndex == 3) Refresh6000();
            else PollIndex = 0 ;

            PollIndex++;
            if (PollIndex > 3) PollIndex = 0;
        }


        /// <summary>
        /// Updates the form layout according to the data.
        /// </summary>
        public void RefreshGrid()
        {
            // Makes two passes over the slot nodes. Each pass pairs the n-th node with the n-th
            // entry of a class list, so list order must match node order. In each cell, the
            // matching 0xc2 member for that instance acts as an enable: a zero byte blanks the
            // cell, and any other value shows the reading.
            Node selectedTreeNode = TreeGrid.Nodes.FirstNode;

            // 6000 is first to get loop sensor by default
            foreach (ClassDataClass classData in All6000Classes)
            {
                MemberDataClass objectName;

                ClassDataClass data4000 = classData;

                // The control input and its error are shown only when 0xc2 member 0x12 is nonzero.
                // Member 17 is formatted as a float with two decimals (23.456 shows as "23.46"),
                // and member 3 is passed through ErrorToString.
                if (RmzDevice.FindParamViaCMI(0x00c2, 0x0012, data4000.Instance).Value.Byte == 0)
                {
                    selectedTreeNode[1] = "";
                    selectedTreeNode[2] = "";
                }
                else
                {
                    selectedTreeNode[1] = data4000.FindMember(17).Value.Float.ToString("F2");
                    selectedTreeNode[2] = ErrorToString(data4000.FindMember(3).Value.Byte);
                }
                // The CT column uses 0xc2 member 30 as its enable and shows member 21.
                if (RmzDevice.FindParamViaCMI(0x00c2, 30, data4000.Instance).Value.Byte == 0)
                {
                    selectedTreeNode[5] = "";
                }
                else
                {
                    selectedTreeNode[5] = data4000.FindMember(21).Value.Float.ToString("F2");
                }
                // The heat DOut column uses 0xc2 member 21 as its enable, and the heat AOut column
                // below uses 0x18.
                if (RmzDevice.FindParamViaCMI(0x00c2, 21, data4000.Instance).Value.Byte == 0)
                {
                    selectedTreeNode[6] = ("");
                }
                else
                {
                    selectedTreeNode[6] = data4000.FindMember(19).Value.Float.ToString("F2");
                }
                if (RmzDevice.FindParamViaCMI(0x00c2, 0x0018, data4000.Instance).Value.Byte == 0)
                {
                    selectedTreeNode[7] = ("");
                }
                else
                {
                    selectedTreeNode[7] = data4000.FindMember(19).Value.Float.ToString("F2");
                }
                // The aux AOut column shows member 0x17 as its raw string value, not as a
                // formatted number.
                if (RmzDevice.FindParamViaCMI(0x00c2, 0x002b, data4000.Instance).Value.Byte == 0)
                {
                    selectedTreeNode[11] = "";
                }
                else
                {
                    selectedTreeNode[11] = data4000.FindMember(0x17).Value.String;
                }
                // The aux Din column is gated by 0xc2 member 0x35. It shows the UInt16 in member
                // 0x19 in binary, left-padded to at least four digits: 5 gives "101", shown as
                // "0101", while 18 gives "10010" with nothing cut off. A missing member shows the
                // text "null".
                if (RmzDevice.FindParamViaCMI(0x00c2, 0x0035, data4000.Instance).Value.Byte == 0)
                {
                    selectedTreeNode[9] = "";
                }
                else
                {
                    objectName = data4000.FindMember(0x19);
                    try
                    {
                        if (objectName != null)
                        {
                            objectName = data4000.FindMember(0x19);
                            UInt16 value2 = objectName.Value.UInt16;
                            string str = Convert.ToString((int)value2, 2);
                            selectedTreeNode[9] = (str.PadLeft(4, '0'));
                        }
                        else
                        {
                            selectedTreeNode[9] = "null";
                        }
                    }
                    catch (Exception exception)
                    {
                        // On an exception the cell shows the exception text instead of a value, so
                        // an error becomes visible in the grid rather than stopping the repaint.
                        selectedTreeNode[9] = ("Err " + exception.ToString() + " " + objectName.Value.String);
                    }
                }

                // After the last node NextSibling is null. Any further list entry then throws on
                // the next cell write, and the tick handler catches it.
                selectedTreeNode = selectedTreeNode.NextSibling;
            }

            // Starts again at the first node, because the 0xc0 list fills different columns of the
            // same slot rows.
            selectedTreeNode = TreeGrid.Nodes.FirstNode;

            // set 2000
            foreach (ClassDataClass classData in All2000Classes)
            {
                ClassDataClass data4000 = classData;

                // The limit input and its error are gated by 0xc2 member 0x1b. They come from 0xc0
                // member 20, formatted to two decimals, and member 1, passed through
                // ErrorToString.
                if (RmzDevice.FindParamViaCMI(0x00c2, 0x001b, data4000.Instance).Value.Byte == 0)
                {
                    selectedTreeNode[3] = ("");
                    selectedTreeNode[4] = ("");
                }
                else
                {
                    selectedTreeNode[3] = data4000.FindMember(20).Value.Float.ToString("F2");
                    selectedTreeNode[4] = ErrorToString(data4000.FindMember(1).Value.Byte);
                }

                // The aux sensor column is gated by 0xc2 member 0x3b and shows 0xc0 member 0x16 to
                // two decimals.
                if (RmzDevice.FindParamViaCMI(0x00c2, 0x003b, data4000.Instance).Value.Byte == 0)
                {
                    selectedTreeNode[8] = "";
                }
                else
                {
                    selectedTreeNode[8] = data4000.FindMember(0x16).Value.Float.ToString("F2");
                }

                selectedTreeNode = selectedTreeNode.NextSibling;
            }

            // Repaints once, after every cell of both passes has been written.
            TreeGrid.Refresh();
        }

        void TreeGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the column under the pointer at press time, because DoubleClick gives no
            // location of its own.
            HitInfo hitInfo = TreeGrid.CalcColumnHit( e.Location);

            CurrentColumn = hitInfo.Column ;
        }

        /// <summary>
        /// Acts only on the first selected node, and only when its tag is the MemberDataClass set
        /// by BuildSlots. Columns 1 to 10 each open a matching tab page and set that page's start
        /// slot; any other column does nothing.
        /// </summary>
        void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            if (TreeGrid.NodesSelection.Count < 1) return;

            // The `as` casts give null when the parent chain is not Panel, then TabPage, then
            // TabControl, and the following dereference would then throw.
            Panel ParentPanel = ParentControl as Panel;
            TabPage ParentTab = ParentPanel.Parent as TabPage;
            TabControl parentTabControl = ParentTab.Parent as TabControl;

            if (TreeGrid.NodesSelection[0].Tag is MemberDataClass )
            {
                MemberDataClass Member = (MemberDataClass) TreeGrid.NodesSelection[0].Tag ;
                int Slot = Member.Instance ;

                // Control Grid
                if ((CurrentColumn.Index == 1) || CurrentColumn.Index == 2)
                {
                    // After SelectTab, the tab is read back through SelectedTab. Each target page
                    // must hold a Panel as its first control, with a TreeListView as that panel's
                    // first control and the mapping object in the TreeListView's Tag.
                    parentTabControl.SelectTab("tabPageLoop");
                    TabPage Tab = parentTabControl.SelectedTab;
                    Panel GridControlPanel = Tab.Controls[0] as Panel;
                    TreeListView GridControl = (TreeListView) GridControlPanel.Controls[0] as TreeListView;
                    ControlMappingClass Mapping = GridControl.Tag as ControlMappingClass;
                    // The instance number is cast to byte, so slot numbers are taken to fit in
                    // 0..255.
                    Mapping.StartAtSlot = (byte)Slot ;

                }
                else if ((CurrentColumn.Index == 3) || CurrentColumn.Index == 4)
                {
                    parentTabControl.SelectTab("tabPageLimit");
                    TabPage Tab = parentTabControl.SelectedTab;
                    Panel GridControlPanel = Tab.Controls[0] as Panel;
                    TreeListView GridControl = (TreeListView) GridControlPanel.Controls[0] as TreeListView;
                    LimitMappingClass Mapping = GridControl.Tag as LimitMappingClass;
                    Mapping.StartAtSlot = (byte)Slot ;

                }
                else if (CurrentColumn.Index == 5)
                {
                    parentTabControl.SelectTab("tabPageCt");
                    TabPage Tab = parentTabControl.SelectedTab;
                    Panel GridControlPanel = Tab.Controls[0] as Panel;
                    TreeListView GridControl = (TreeListView)GridControlPanel.Controls[0] as TreeListView;
                    CtMappingClass Mapping = GridControl.Tag as CtMappingClass;
                    Mapping.StartAtSlot = (byte)Slot ;

                }
                else if (CurrentColumn.Index == 6)
                {
                    parentTabControl.SelectTab("tabPageHeatDO");
                    TabPage Tab = parentTabControl.SelectedTab;
                    Panel GridControlPanel = Tab.Controls[0] as Panel;
                    TreeListView GridControl = (TreeListView)GridControlPanel.Controls[0] as TreeListView;
                    HeatDigMappingClass Mapping = GridControl.Tag as HeatDigMappingClass;
                    Mapping.StartAtSlot = (byte)Slot ;

                }
                else if (CurrentColumn.Index == 7)
                {
                    parentTabControl.SelectTab("tabPageHeatAO");
                    TabPage Tab = parentTabControl.SelectedTab;
                    Panel GridControlPanel = Tab.Controls[0] as Panel;
                    TreeListView GridControl = (TreeListView) GridControlPanel.Controls[0] as TreeListView;
                    HeatAnalogMappingClass Mapping = GridControl.Tag as HeatAnalogMappingClass;
                    Mapping.StartAtSlot = (byte)Slot ;

                }
                else if (CurrentColumn.Index == 8)
                {
                    parentTabControl.SelectTab("tabPageAuxSensor");
                    TabPage Tab = parentTabControl.SelectedTab;
                    Panel GridControlPanel = Tab.Controls[0] as Panel;
                    TreeListView GridControl = (TreeListView)GridControlPanel.Controls[0] as TreeListView;
                    AuxSensorMappingClass Mapping = GridControl.Tag as AuxSensorMappingClass;
                    Mapping.StartAtSlot = (byte)Slot ;

                }
                else if (CurrentColumn.Index == 9)
                {
                    parentTabControl.SelectTab("tabPageDin");
                    TabPage Tab = parentTabControl.SelectedTab;
                    Panel GridControlPanel = Tab.Controls[0] as Panel;
                    TreeListView GridControl = (TreeListView)GridControlPanel.Controls[0] as TreeListView;
                    DinMappingClass Mapping = GridControl.Tag as DinMappingClass;
                    Mapping.StartAtSlot = (byte)Slot ;

                }
                else if (CurrentColumn.Index == 10)
                {
                    parentTabControl.SelectTab("tabPageDout");
                    TabPage Tab = parentTabControl.SelectedTab;
                    Panel GridControlPanel = Tab.Controls[0] as Panel;
                    TreeListView GridControl = (TreeListView)GridControlPanel.Controls[0] as TreeListView;
                    DoutMappingClass Mapping = GridControl.Tag as DoutMappingClass;
                    Mapping.StartAtSlot = (byte)Slot ;

                }
            }
        }

        void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == "Do this thing")
            {
                foreach (Node SelectedNode in TreeGrid.NodesSelection)
                {
                }
            }
        }
        /// <summary>
        /// Sends four ReadRandom batches that ask only for the Value attribute. Each batch covers
        /// every 0xc2 instance for one member: 0x12, 0x1b, 30 and 0x15, which RefreshGrid uses as
        /// enables for the control, limit, CT and heat DOut cells.
        /// </summary>
        private void Refresh4000_Part1()
        {
            // Only a missing device is checked here. Both callers in this class reach this method
            // only after All4000Classes is loaded.
            if (RmzDevice == null) return;

            List<AttributeId> AttribList = new List<AttributeId>() ;

            // One attribute list is shared by every batch in this call.
            AttribList.Add(AttributeId.Value) ;

            List<Cmi> ClassesToRead = new List<Cmi>() ;

            foreach ( ClassDataClass ClassData in All4000Classes)
            {
                Cmi cmi = new Cmi() ;

                cmi.ClassId = 0x00c2 ;
                cmi.MemberId = 0x0012 ;
                cmi.InstanceId = ClassData.Instance ;

                ClassesToRead.Add(cmi);
            }
            // Each batch names PollComplete as its completion callback.
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete );
            
            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc2;
                item.MemberId = 0x1b;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc2;
                item.MemberId = 30;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc2;
                item.MemberId = 0x15;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

        }
        /// <summary>
        /// The second half of the 0xc2 enables: four more batches over every 0xc2 instance, again
        /// reading only Value.
        /// </summary>
        private void Refresh4000_Part2()
        {
            if (RmzDevice == null) return;

            List<AttributeId> AttribList = new List<AttributeId>() ;

            AttribList.Add(AttributeId.Value) ;

            List<Cmi> ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc2;
                // Members 0x18, 0x3b, 0x2b and 0x35 are the ones RefreshGrid tests for the heat
                // %AOut, aux sensor, aux AOut and aux Din columns.
                item.MemberId = 0x18;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc2;
                item.MemberId = 0x3b;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;
            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc2;
                item.MemberId = 0x2b;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;
            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc2;
                item.MemberId = 0x35;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;
        }
        /// <summary>
        /// Reads six members of class 0xe0, one batch per member, using instance numbers taken from
        /// the 0xc2 list. This assumes the 0xe0 instances are numbered the same way.
        /// </summary>
        private void Refresh6000()
        {
            if (RmzDevice == null) return;

            List<AttributeId> AttribList = new List<AttributeId>() ;

            AttribList.Add(AttributeId.Value) ;

            List<Cmi> ClassesToRead = new List<Cmi>() ;

            foreach ( ClassDataClass ClassData in All4000Classes)
            {
                Cmi cmi = new Cmi() ;

                // Member 0x11 (17) feeds the control input reading, 0x15 (21) the CT, 0x13 (19)
                // the heat outputs, 0x17 (23) the aux AOut and 0x19 the aux Din bits.
                cmi.ClassId = 0xe0 ;
                cmi.MemberId = 0x0011 ;
                cmi.InstanceId = ClassData.Instance ;

                ClassesToRead.Add(cmi);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xe0;
                // Member 3 is the control error byte that RefreshGrid passes to ErrorToString.
                item.MemberId = 3;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xe0;
                item.MemberId = 0x15;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xe0;
                item.MemberId = 0x13;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xe0;
                item.MemberId = 0x17;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xe0;
                item.MemberId = 0x19;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

        }
        /// <summary>
        /// Reads four members of class 0xc0, one batch per member, again using instance numbers
        /// from the 0xc2 list. Members 0x14 and 1 feed the limit input and its error, and 0x16
        /// feeds the aux sensor column.
        /// </summary>
        private void Refresh2000()
        {
            if (RmzDevice == null) return;

            List<AttributeId> AttribList = new List<AttributeId>() ;

            AttribList.Add(AttributeId.Value) ;

            List<Cmi> ClassesToRead = new List<Cmi>() ;
            foreach ( ClassDataClass ClassData in All4000Classes)
            {
                Cmi cmi = new Cmi() ;

                cmi.ClassId = 0xc0 ;
                cmi.MemberId = 0x14;
                cmi.InstanceId = ClassData.Instance ;

                ClassesToRead.Add(cmi);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc0;
                item.MemberId = 1;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc0;
                item.MemberId = 0x18;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom(ClassesToRead, AttribList, PollComplete);

            ClassesToRead = new List<Cmi>();
            foreach (ClassDataClass classData in All4000Classes)
            {
                Cmi item = new Cmi();
                item.ClassId = 0xc0;
                item.MemberId = 0x16;
                item.InstanceId = classData.Instance;
                ClassesToRead.Add(item);
            }
            RmzDevice.ReadRandom( ClassesToRead, AttribList, PollComplete ) ;
        }

        private void PollComplete( Transaction Trans)
        {
        }

       /// <summary>
       /// Turns an error byte into display text: 0 gives "0 None", 1 gives "1 Open", and any other
       /// code keeps its number with a "???" suffix, so 7 gives "7 ???".
       /// </summary>
       public string ErrorToString(byte Error)
        {
            switch (Error)
            {
                case 0:
                    return "0 None";
                case 1:
                    return "1 Open";
            }
            return (Error.ToString() + " ???");
        }

    }
}
