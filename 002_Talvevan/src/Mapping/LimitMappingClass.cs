/*
 * Shows one grid row per limit slot of the first device whose model number contains "RMZ", keeps
 * the rows filled from that device's class data, and writes edits from an edit form back to it. A
 * 500 ms timer drives everything: it finds the device, caches five class data lists one at a time,
 * adds rows to match the class 0xC2 list, then copies cached member values into the columns and
 * queues reads on a rotating schedule. Double-clicking a row opens an edit form whose save
 * delegates point at the handlers below. Those handlers build WatbusAttributes lists and send them
 * with WriteRandom. The context menu writes single clear commands. Rows are matched to list
 * entries by position, and the "Slot n" caption of each row is parsed back into the instance
 * number for every write.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Tree;
using Talvevan.Configuration;
using CommonTools;

namespace Talvevan.Mapping
{
    class LimitMappingClass
    {
        // Parent Panel
        public Control ParentControl;
        /// <summary>
        /// Created by BuildGrid; its Tag points back at this object, and its rows are named "Slot
        /// 1", "Slot 2" and so on, which the edit and clear paths split on the space to recover the
        /// instance byte.
        /// </summary>
        public TreeListView TreeGrid;
        public List<DeviceClass> Devices;
        /// <summary>
        /// Null until the timer finds a device whose model number contains "RMZ". Once set, it is
        /// never searched for again.
        /// </summary>
        public DeviceClass RmzDevice;
        /// <summary>
        /// Cached ClassData lists for class ids 0xC0 (this one), 0xC2, 0xC3, 0xE0 and 0xE2, loaded
        /// by the timer. Each stays null until its class exists with at least one entry, and once
        /// set it is never reloaded. RefreshGrid walks each list in step with the grid rows, so
        /// list order must match slot order.
        /// </summary>
        public List<ClassDataClass> All2000Classes=null;
        public List<ClassDataClass> All4000Classes=null;
        public List<ClassDataClass> All4001Classes=null;
        public List<ClassDataClass> All6000Classes=null;
        public List<ClassDataClass> All8000Classes=null;
        
        public Timer Refresher;
        /// <summary>
        /// Chooses which configuration section GetFreshData reads on the next tick: 0, 1 or 2.
        /// </summary>
        public int PollIndex=0;
        /// <summary>
        /// One-based slot number whose editor RefreshGrid should open once; 0 means none. For
        /// example, 3 focuses Nodes[2] ("Slot 3").
        /// </summary>
        public int StartAtSlot=0;

        /// <summary>
        /// Column indexes assigned in BuildGrid in the same order the columns are added. If a
        /// column is added, removed or moved there, these numbers must change with it, or every
        /// read and write by index lands in the wrong column.
        /// </summary>
        private int LOOP_COL;
        private int DEV_COL;
        private int BUS_COL;
        private int ZONE_COL;
        private int INSTANCE_COL;
        private int VALUE_COL;
        private int ERROR_COL;
        private int LIMIT_STATE_COL;
        private int CONFIG_LEVEL_COL;
        private int OUT_NR_COL;
        private int LIMIT_TYPE_COL;
        private int SENSOR_TYPE_COL;
        private int TC_TYPE_COL;
        private int OT_SP_COL;
        private int UT_SP_COL;
        private int HYS_COL;
        private int SP_UPPER_BOUND_COL;
        private int SP_LOWER_BOUND_COL;

        /* ===========================================================================================
         * Constructor
         * ===========================================================================================*/
        public LimitMappingClass(Panel Parent)
        {
            // The timer starts before Devices is assigned by the second constructor, so early
            // ticks return at the Devices null check. As a Windows Forms timer, it raises Tick on
            // the UI thread, so the grid is updated from that thread.
            Refresher = new Timer();
            Refresher.Interval = 500;
            Refresher.Tick += new EventHandler(Refresher_Tick);
            Refresher.Enabled = true;

            ParentControl = Parent;
            BuildGrid();
        }

        /// <summary>
        /// Runs the panel constructor first, then supplies the device list that the timer searches.
        /// </summary>
        public LimitMappingClass(Panel Parent,List<DeviceClass> DevicesList)
            : this(Parent)
        {
            Devices = DevicesList;
        }
        private void Refresher_Tick(object sender, EventArgs e)
        {
            // Skips all polling and grid updates while the grid is hidden, so no reads are queued
            // for an unseen panel.
            if (TreeGrid.Visible == false) return;
            if (Devices == null) return;

            // Has the UPH been discovered yet?
            if (RmzDevice == null)
            {
                // If not, find it.
                RmzDevice = Devices.Find(D => D.DeviceInfo.ModelNumber.Contains("RMZ"));
            }
            // If we still haven't found it, return.
            else
            {
                // On the tick that first finds the device, the if branch above only assigns
                // RmzDevice. Loading and polling start on the next tick.
                if (RmzDevice == null) { return; }


                //-------------------Configuration
                if (All2000Classes == null)
                {
                    // Each class list is loaded only once. If the class is missing or has no
                    // entries yet, the tick returns, so the lists further down wait for a later
                    // tick. Loading always goes in the order 0xC0, 0xC2, 0xE0, 0xC3, 0xE2.
                    ClassInfoClass I = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0xC0);
                    if (I== null) return;
                    if (I.ClassData.Count == 0) return;
                    All2000Classes = I.ClassData;
                }
                if (All4000Classes == null)
                {
                    ClassInfoClass I = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0xC2);
                    if (I == null) return;
                    if (I.ClassData.Count == 0) return;
                    All4000Classes = I.ClassData;
                }
                if (All6000Classes == null)
                {
                    ClassInfoClass I = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0xE0);
                    if (I == null) return;
                    if (I.ClassData.Count == 0) return;
                    All6000Classes = I.ClassData;
                }
                if (All4001Classes == null)
                {
                    ClassInfoClass I = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0xC3);
                    if (I == null) return;
                    if (I.ClassData.Count == 0) return;
                    All4001Classes = I.ClassData;
                }
                if (All8000Classes == null)
                {
                    ClassInfoClass I = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0xE2);
                    if (I == null) return;
                    if (I.ClassData.Count == 0) return;
                    All8000Classes = I.ClassData;
                }

                // Build the grid if the UPH has more slots than there are nodes in the tree. 
                if (TreeGrid.Nodes.Count < All4000Classes.Count) BuildSlots();
                else
                {
                    try
                    {
                        RefreshGrid();
                    }
                    catch { }
                }

                // Poll Lively Data on a rotating basis
               GetFreshData();
            }
        }
        /// <summary>
        /// Creates the tree list, attaches it to the parent panel with fill docking, wires the
        /// double-click editor and the right-click menu, and adds the eighteen columns.
        /// </summary>
        private void BuildGrid()
        {
            TreeGrid = new TreeListView();
            TreeGrid.Tag = this;

            ContextMenuStrip SlotOptions = new ContextMenuStrip();

            // These two captions are compared as literal strings in RightClickOptions_ItemClicked,
            // so renaming one here needs the same change there.
            SlotOptions.Items.Add("Clear This Limit");
            SlotOptions.Items.Add("Clear All Limits");
            SlotOptions.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);

            TreeGrid.DoubleClick += new EventHandler(TreeGrid_DoubleClick);
            TreeGrid.ContextMenuStrip = SlotOptions;

            TreeGrid.Location = new System.Drawing.Point(1, 1);
            TreeGrid.Name = "treeListViewControlLoop";
            TreeGrid.Size = new System.Drawing.Size(800, 400);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Parent = ParentControl;

            TreeGrid.Images = new System.Windows.Forms.ImageList();

            TreeListColumn treeLoop = new CommonTools.TreeListColumn("treeLoop");
            treeLoop.Width = 75;
            treeLoop.Caption = "Loop"; 

            TreeListColumn treeDevice = new CommonTools.TreeListColumn("treeDevice");
            treeDevice.Width = 130;
            treeDevice.Caption = "Device";

            TreeListColumn treeBus = new CommonTools.TreeListColumn("treeBus");
            treeBus.Width = 120;
            treeBus.Caption = "Bus";

            TreeListColumn treeZone = new CommonTools.TreeListColumn("treeZone");
            treeZone.Width = 40;
            treeZone.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;
            treeZone.Caption = "Zone";

            TreeListColumn treeInstance = new CommonTools.TreeListColumn("treeInstance");
            treeInstance.Width = 60;
            treeInstance.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;
            treeInstance.Caption = "Instance";


            TreeListColumn treeSensorValue = new CommonTools.TreeListColumn("treeSensorValue");
            treeSensorValue.Width = 65;
            treeSensorValue.Caption = "Reading";

            TreeListColumn treeSensorError = new CommonTools.TreeListColumn("treeSensorError");
            treeSensorError.Width = 60;
            treeSensorError.Caption = "Error";

            TreeListColumn treeSensorError2 = new CommonTools.TreeListColumn("treeState");
            treeSensorError2.Width = 60;
            treeSensorError2.Caption = "State";

     
            TreeListColumn treeSensorType = new CommonTools.TreeListColumn("treeSensorType");
            treeSensorType.Width = 100;
            treeSensorType.Caption = "Config Level";

            TreeListColumn treeLimitOutput = new CommonTools.TreeListColumn("treeLimitOutput");
            treeLimitOutput.Width = 100;
            treeLimitOutput.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;
            treeLimitOutput.Caption = "PhysicalOutput";

            TreeListColumn treeLimitType = new CommonTools.TreeListColumn("treeLimitType");
            treeLimitType.Width = 80;
            treeLimitType.Caption = "Limit Type";

            TreeListColumn treeSensor = new CommonTools.TreeListColumn("treeSensorType");
            treeSensor.Width = 90;
            treeSensor.Caption = "Sensor Type";

            TreeListColumn treeTcType = new CommonTools.TreeListColumn("treeTCType");
            treeTcType.Width = 65;
            treeTcType.Caption = "TC Type";

            TreeListColumn treeSpHigh = new CommonTools.TreeListColumn("treeOverSp");
            treeSpHigh.Width = 100;
            treeSpHigh.Caption = "Over-Temp SP";

            TreeListColumn treeSpLow = new CommonTools.TreeListColumn("treeUnderSP");
            treeSpLow.Width = 110;
            treeSpLow.Caption = "Under-Temp SP";

            TreeListColumn treeHys = new CommonTools.TreeListColumn("treeHys");
            treeHys.Width = 50;
            treeHys.Caption = "Hys";

            TreeListColumn treeHigh = new CommonTools.TreeListColumn("treeScaleHigh");
            treeHigh.Width = 110;
            treeHigh.Caption = "SP Upper Bound";

            TreeListColumn treeLow = new CommonTools.TreeListColumn("treeScaleLow");
            treeLow.Width = 110;
            treeLow.Caption = "SP Lower Bound";

            // Each Add is followed by the index constant that the rest of the class uses for that
            // column.
            TreeGrid.Columns.Add(treeLoop);
            LOOP_COL = 0;
            TreeGrid.Columns.Add(treeDevice);
            DEV_COL = 1;
            TreeGrid.Columns.Add(treeBus);
            BUS_COL = 2;
            TreeGrid.Columns.Add(treeZone);
            ZONE_COL = 3;
            TreeGrid.Columns.Add(treeInstance);
            INSTANCE_COL=4;
            TreeGrid.Columns.Add(treeSensorValue);
            VALUE_COL = 5;
            TreeGrid.Columns.Add(treeSensorError);
            ERROR_COL = 6;
            TreeGrid.Columns.Add(treeSensorError2);
            LIMIT_STATE_COL = 7;
            TreeGrid.Columns.Add(treeSensorType); 
            CONFIG_LEVEL_COL = 8;
            TreeGrid.Columns.Add(treeLimitOutput);
            OUT_NR_COL = 9;
            TreeGrid.Columns.Add(treeLimitType);
            LIMIT_TYPE_COL = 10;
            TreeGrid.Columns.Add(treeSensor);
            SENSOR_TYPE_COL=11;
            TreeGrid.Columns.Add(treeTcType);
            TC_TYPE_COL=12;
            TreeGrid.Columns.Add(treeSpHigh);
            OT_SP_COL=13;
            TreeGrid.Columns.Add(treeSpLow);
            UT_SP_COL=14;
            TreeGrid.Columns.Add(treeHys);
            HYS_COL=15;
            TreeGrid.Columns.Add(treeHigh);
            SP_UPPER_BOUND_COL=16;
            TreeGrid.Columns.Add(treeLow);
            SP_LOWER_BOUND_COL=17;
        }
        /// <summary>
        /// Copies the focused row's cells into a new edit form, gives it the current selection for
        /// multi-slot saves, and connects the four save delegates to this class's handlers.
        /// </summary>
        private void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            if (TreeGrid.FocusedNode == null) return;
            
            Node Select = TreeGrid.FocusedNode;

        
            // Get just the slot number string.
            string Loop = Select[0].ToString().Split(' ')[1];

            // Convert the string to an int.
            int ClassInstance = Int32.Parse(Loop);

            // Show the Edit form.
            RmzLimitMappingForm Edit = new RmzLimitMappingForm();

            Edit.Devices=Devices;
            Edit.RmzDevice=RmzDevice;
            Edit.NodeList=TreeGrid.NodesSelection;
            Edit.labelConfigurationItem.Text = "Limit Sensor Input";
            Edit.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
            // Each control is filled with the text exactly as the grid shows it, so combo boxes
            // receive the "n label" form that the write handlers later parse by their leading
            // number.
            Edit.labelSlot.Text = Select[LOOP_COL].ToString();
            Edit.comboBoxBus.Text = Select[BUS_COL].ToString();
            Edit.textBoxZone.Text = Select[ZONE_COL].ToString();
            Edit.textBoxInstance.Text = Select[INSTANCE_COL].ToString();
            Edit.comboBoxLimitType.Text = Select[LIMIT_TYPE_COL].ToString();
            Edit.comboBoxLimitSensor.Text = Select[SENSOR_TYPE_COL].ToString();
            Edit.comboBoxLimitTcType.Text = Select[TC_TYPE_COL].ToString();
            Edit.comboBoxConfigLevel.Text=Select[CONFIG_LEVEL_COL].ToString();
            Edit.textBoxLimitOutput.Text = Select[OUT_NR_COL].ToString();
            Edit.textBoxLimitHys.Text=Select[HYS_COL].ToString();
            Edit.textBoxOverTemp.Text = Select[OT_SP_COL].ToString();
            Edit.textBoxUnderTemp.Text = Select[UT_SP_COL].ToString();
            Edit.textBoxSpUpperBound.Text = Select[SP_UPPER_BOUND_COL].ToString();
            Edit.textBoxSpLowerBound.Text = Select[SP_LOWER_BOUND_COL].ToString();

            Edit.SelectedNode = TreeGrid.FocusedNode;
            Edit.NodeList = TreeGrid.NodesSelection;

            // The form calls back into these handlers. ChangeSettingsToAllHandler writes to every
            // row in TreeGrid.NodesSelection, not only the row that was double-clicked.
            Edit.SaveMapping = ChangeMappingHandler;
            Edit.SaveSettings = ChangeSettingsHandler;
            Edit.SaveSettingsToAll = ChangeSettingsToAllHandler;
            Edit.SaveEverything = ChangeEverythingHandler;

            // Create nodes for all the device types in the network.
            Edit.BuildBrowser();

            // Show the settings.
            Edit.Show();
        }
        /// <summary>
        /// Both items require a focused row. Each writes the byte 1 through WriteSingle, with a
        /// callback that ignores the result.
        /// </summary>
        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            switch (e.ClickedItem.Text)
            {
                case "Clear This Limit":
                    if (TreeGrid.FocusedNode != null)
                    {
                        // Gets the slot instance from the row caption, so "Slot 4" clears instance
                        // 4 of class 0xC1, member 0x11.
                        Byte SlotInstance = Convert.ToByte(TreeGrid.FocusedNode[0].ToString().Split(' ')[1]);

                        MemberDataClass Cmd = RmzDevice.FindParamViaCMI(0xC1, 0x11, SlotInstance);
                        Cmd.Value.Byte = 0x01;
                        Cmd.Value.DataType = "UINT";

                        RmzDevice.WriteSingle(Cmd, ClearSendHandler);   
                    }

                    break;

                case "Clear All Limits":
                    if (TreeGrid.FocusedNode != null)
                    {
                        // Clearing all limits targets a single parameter, instance 1 of class 0xC7
                        // member 0x04, whatever row is focused.
                        MemberDataClass Cmd = RmzDevice.FindParamViaCMI(0xC7, 0x04, 1);
                        Cmd.Value.Byte = 0x01;
                        Cmd.Value.DataType = "USINT";

                        RmzDevice.WriteSingle(Cmd, ClearSendHandler);
                    }
                    break;

            }
        }
        /// <summary>
        /// Passed as the required completion callback for the clear writes. It ignores the
        /// transaction.
        /// </summary>
        private void ClearSendHandler(Transaction Trans)
        {
            // This does nothing except allow the operation to complete.
        }

        /// <summary>
        /// Appends rows until their count equals the class 0xC2 list, then queues the dynamic reads
        /// and all three configuration reads at once, so a new grid does not wait for the rotation.
        /// It does nothing if that list is not loaded.
        /// </summary>
        public void BuildSlots()
        {
            if (TreeGrid == null) BuildGrid();

            // Return if the slot count / attributes are not established yet.
            if (All4000Classes == null) return;

            // Build the slots.
            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {
                // Numbering continues from the current count, so with 2 rows present the next
                // caption is "Slot 3". Captions stay one-based and match the instance parsing
                // elsewhere.
                Node Slot = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
                
            }

            RefreshDynamicData();
            Refresh4000();
            Refresh4001();
             Refresh8000();
        }
        /// <summary>
        /// Copies the current cached member values into the cells in five passes, one per class
        /// list. Each pass restarts at the first row and advances one sibling per list entry. If a
        /// list has more entries than rows, the walk reaches a null node, and the catch ends all
        /// remaining passes for this refresh.
        /// </summary>
        public void RefreshGrid()
        {
            try
            {
                // Make sure there are nodes to work with.
                if (TreeGrid.Nodes == null) return;

                // Get the list of nodes
                Node SlotNode = TreeGrid.Nodes.FirstNode;
                if (SlotNode == null) return;

        

                foreach (ClassDataClass C in All4000Classes)
                {
                    //Update the Bus column.
                    Byte Bus = C.FindMember(0x1B).Value.Byte;
                    // Column 1 is DEV_COL. It shows the model of a known device at this slot's
                    // zone, or blank when the bus is 0.
                    SlotNode[1] = FindDeviceAtZone(Bus,C.FindMember(0x1C).Value.Byte);

                    SlotNode[BUS_COL] = BusToString(Bus);
                
                    SlotNode[ZONE_COL] = C.FindMember(0x1C).Value.String;
                    SlotNode[INSTANCE_COL] = C.FindMember(0x1D).Value.String;

                    // If this method can access member 0x44, then firmware must be 2.11 or greater
                    MemberDataClass Member68 = C.FindMember(0x44);
                    // Member 0x44 may be absent in the cached data. In that case the Config Level
                    // cell is cleared instead of left stale.
                    if (Member68 != null) SlotNode[CONFIG_LEVEL_COL] = ConfigLevelToString(Member68.Value.Byte);
                    else
                        SlotNode[CONFIG_LEVEL_COL] = "";

                    MemberDataClass Member49 = C.FindMember(0x31);
                    // Member 0x31 is also optional. A missing member shows an empty PhysicalOutput
                    // cell.
                    SlotNode[OUT_NR_COL] = Member49 != null ? Member49.Value.String : "";

                    SlotNode = SlotNode.NextSibling;
                }

                SlotNode = TreeGrid.Nodes.FirstNode;
                foreach (ClassDataClass C in All2000Classes)
                {
                    // Update the limit sensor value.
                    float CurrentDisplay = C.FindMember(0x14).Value.Float;
                    // Shown with two decimals, so a reading of 21.456 displays as "21.46".
                    SlotNode[VALUE_COL] = CurrentDisplay.ToString("F2");

                    // Update the error column.
                    SlotNode[ERROR_COL] = ErrorToString(C.FindMember(0x01).Value.Byte);

                    SlotNode = SlotNode.NextSibling;
                }

                SlotNode = TreeGrid.Nodes.FirstNode;
                foreach (ClassDataClass C in All6000Classes)
                {
                    // Update the limit state column.
                    SlotNode[LIMIT_STATE_COL] = LimitStateToString(C.FindMember(0x18).Value.UInt16);
                    

                    SlotNode = SlotNode.NextSibling;
                }

                SlotNode = TreeGrid.Nodes.FirstNode;
                foreach (ClassDataClass C in All4001Classes)
                {
                    SlotNode[LIMIT_TYPE_COL] = LimitTypeToString(C.FindMember(0x15).Value.Byte);

                    SlotNode[SENSOR_TYPE_COL] = SensorToString( C.FindMember(0x1E).Value.Byte);
                    SlotNode[TC_TYPE_COL] = TcTypeToString( C.FindMember(0x1F).Value.Byte);
                    
                    // Hysteresis is formatted as a float with two decimals. The bounds and the
                    // setpoints in the last pass use each member's own string form.
                    SlotNode[HYS_COL] = C.FindMember(0x16).Value.Float.ToString("F2");
                    SlotNode[SP_UPPER_BOUND_COL] = C.FindMember(0x17).Value.String;
                    SlotNode[SP_LOWER_BOUND_COL] = C.FindMember(0x18).Value.String ;
                   
                    SlotNode = SlotNode.NextSibling;
                }

                SlotNode = TreeGrid.Nodes.FirstNode;
                foreach (ClassDataClass C in All8000Classes)
                {
                   SlotNode[OT_SP_COL] = C.FindMember(0x34).Value.String;
                   SlotNode[UT_SP_COL] = C.FindMember(0x35).Value.String;

                    SlotNode = SlotNode.NextSibling;
                }
               
                
            }
            catch (Exception) { }
            // Runs even if a pass above threw, so whatever cells were updated before the exception
            // are still redrawn.
            TreeGrid.Refresh();

            // Was this open to add a new Zones?
            if (this.StartAtSlot > 0)
            {
                // Opens the editor for the requested slot by focusing and selecting it and calling
                // the double-click handler directly. StartAtSlot is then cleared, so this happens
                // only on one refresh.
                TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
                TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
                TreeGrid_DoubleClick(TreeGrid, null);
                this.StartAtSlot = 0;
            }
        }
        // Write the mapping for the Selected node & range.
        private void ChangeMappingHandler(RmzMappingForm EditForm)
        {
            // Saves only the bus, zone and instance mapping of the form's selected slot, as one
            // WriteRandom batch to class 0xC2.
            Byte Bus, Zone, Loopback;

            // Convert fields to bytes.
            try
            {
                // The bus combo text is in BusToString form, so "3 Modbus" parses as 3.
                // Convert.ToByte throws on text that is not a number or is above 255, and the
                // catch then reports the error and writes nothing.
                Bus = Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
                Zone = Convert.ToByte(EditForm.textBoxZone.Text);
                Loopback = Convert.ToByte(EditForm.textBoxInstance.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("The mapping was not saved. Bus, zone and instance must be whole numbers from 0 to 255.", "Save Mapping", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // The slot instance comes from the selected row caption, not from the form fields.
            Byte SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);

            List<WatbusAttributes> SourceList = new List<WatbusAttributes>();

            
            // Write sensor mapping.
            WatbusAttributes Attr = new WatbusAttributes();
            // Three unsigned attributes for the same instance: member 0x1C gets the zone, 0x1D the
            // instance, and 0x1B the bus.
            Attr.ClassId = 0xC2;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.Unsigned;
            Attr.MemberId = 0x1C;
            Attr.ValueAsLong = Zone;
            SourceList.Add(Attr);

            Attr = new WatbusAttributes();
            Attr.ClassId = 0xC2;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.Unsigned;
            Attr.MemberId = 0x1D;
            Attr.ValueAsLong = Loopback;
            SourceList.Add(Attr);

            Attr = new WatbusAttributes();
            Attr.ClassId = 0xC2;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.Unsigned;
            Attr.MemberId = 0x1B;
            Attr.ValueAsLong = Bus;
            SourceList.Add(Attr);
            
            RmzDevice.WriteRandom(SourceList);
        }

        // Send RMZ Setpoints
        private void ChangeSettingsHandler(RmzMappingForm EditForm)
        {
            
            // Writes the settings for the form's selected slot only. Parse errors from WriteToSlot
            // are not caught here, so they reach the caller.
            Byte SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);

            // Write
            WriteToSlot(SlotInstance, EditForm);

        }
        private void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
        {

            try
            {
                // Writes the same form values to each selected row in turn. An exception stops the
                // loop, so slots before the failing one are already written and later ones are
                // not, and a message reports it.
                foreach (Node LimitNode in TreeGrid.NodesSelection)
                {
                    Byte SlotInstance = Convert.ToByte(LimitNode[0].ToString().Split(' ')[1]);

                    // Write
                    WriteToSlot(SlotInstance, EditForm);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The settings were not saved to all selected slots: " + ex.Message, "Save Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        // Write the settings 
        private void WriteToSlot(byte SlotInstance, RmzMappingForm EditForm)
        {
            // Do some basic field validation
            if (EditForm.textBoxLimitOutput.Text == "") return;
            // Any empty text box makes the write skip silently, and nothing is sent for this slot.
            if (EditForm.textBoxLimitHys.Text == "") return;
            if (EditForm.textBoxOverTemp.Text == "") return;
            if (EditForm.textBoxUnderTemp.Text == "") return;
            if (EditForm.textBoxSpUpperBound.Text == "") return;
            if (EditForm.textBoxSpLowerBound.Text == "") return;


            // Combo texts are parsed by their leading number, so "1 100Ω RTD" becomes 1 and "10 F"
            // becomes 10. The float fields use Convert.ToSingle with the current culture. Any
            // parse failure throws before anything is queued.
            Byte SensorType=Convert.ToByte(EditForm.comboBoxLimitSensor.Text.Split(' ')[0]);
            Byte TcType = Convert.ToByte(EditForm.comboBoxLimitTcType.Text.Split(' ')[0]);
            Byte LimitType = Convert.ToByte(EditForm.comboBoxLimitType.Text.Split(' ')[0]);

            Byte ConfigLevel = Convert.ToByte(EditForm.comboBoxConfigLevel.Text.Split(' ')[0]);
            Byte LimitOutput = Convert.ToByte(EditForm.textBoxLimitOutput.Text);
            float LimitHys = Convert.ToSingle(EditForm.textBoxLimitHys.Text);
            float OverTemp = Convert.ToSingle(EditForm.textBoxOverTemp.Text);
            float UnderTemp = Convert.ToSingle(EditForm.textBoxUnderTemp.Text);
            float LimitHigh = Convert.ToSingle(EditForm.textBoxSpUpperBound.Text);
            float LimitLow = Convert.ToSingle(EditForm.textBoxSpLowerBound.Text);
            
            List<WatbusAttributes> SourceList = new List<WatbusAttributes>();

            //-------------------------
            //      Firmware Version 2.11
            //      Config Level
            //-------------------------
            if (RmzDevice.FindParamViaCMI(0xC2,0x44,0x01) != null)
            {
                WatbusAttributes Attr = new WatbusAttributes();
                Attr.ClassId = 0xC2;
                Attr.Instance = SlotInstance;
                Attr.Representation = DataRepresentation.Unsigned;
                Attr.MemberId = 0x44;
                Attr.ValueAsLong = ConfigLevel;
                SourceList.Add(Attr);

                RmzDevice.WriteRandom(SourceList);
                SourceList = new List<WatbusAttributes>();
            }

            //-----------------
            
            WatbusAttributes Attr1;
            // The physical output number is written only when the device has member 0x31, and it
            // joins the type batch below.
            if (RmzDevice.FindParamViaCMI(0xC2, 0x31, 0x01) != null)
            {
                Attr1 = new WatbusAttributes();
                Attr1.ClassId = 0xC2;
                Attr1.Instance = SlotInstance;
                Attr1.Representation = DataRepresentation.Unsigned;
                Attr1.MemberId = 0x31;
                Attr1.ValueAsLong = LimitOutput;
                SourceList.Add(Attr1);
            }


            //---------------------------
            //          TYPE
            //---------------------------
            Attr1 = new WatbusAttributes();
            Attr1.ClassId = 0xC3;
            Attr1.Instance = SlotInstance;
            Attr1.Representation = DataRepresentation.Unsigned;
            Attr1.MemberId = 0x1E;
            Attr1.ValueAsLong = SensorType;
            SourceList.Add(Attr1);

            Attr1 = new WatbusAttributes();
            Attr1.ClassId = 0xC3;
            Attr1.Instance = SlotInstance;
            Attr1.Representation = DataRepresentation.Unsigned;
            Attr1.MemberId = 0x1F;
            Attr1.ValueAsLong = TcType;
            SourceList.Add(Attr1);

            Attr1 = new WatbusAttributes();
            Attr1.ClassId = 0xC3;
            Attr1.Instance = SlotInstance;
            Attr1.Representation = DataRepresentation.Unsigned;
            Attr1.MemberId = 0x15;
            Attr1.ValueAsLong = LimitType;
            SourceList.Add(Attr1);

            // Write the mapping settings.
            RmzDevice.WriteRandom(SourceList);
            // A fresh list keeps the batch just sent from being written again with the float
            // values.
            SourceList = new List<WatbusAttributes>();

            //-----------------
            // HYS & BOUNDS
            //-----------------

            Attr1 = new WatbusAttributes();
            Attr1.ClassId = 0xC3;
            Attr1.Instance = SlotInstance;
            Attr1.Representation = DataRepresentation.Float;
            Attr1.MemberId = 0x16;
            Attr1.ValueAsFloat = LimitHys;
            SourceList.Add(Attr1);


            Attr1 = new WatbusAttributes();
            Attr1.ClassId = 0xC3;
            Attr1.Instance = SlotInstance;
            Attr1.Representation = DataRepresentation.Float;
            Attr1.MemberId = 0x17;
            Attr1.ValueAsFloat = LimitHigh;
            SourceList.Add(Attr1);

            Attr1 = new WatbusAttributes();
            Attr1.ClassId = 0xC3;
            Attr1.Instance = SlotInstance;
            Attr1.Representation = DataRepresentation.Float;
            Attr1.MemberId = 0x18;
            Attr1.ValueAsFloat = LimitLow;
            SourceList.Add(Attr1);


            Attr1 = new WatbusAttributes();
            Attr1.ClassId = 0xE2;
            Attr1.Instance = SlotInstance;
            Attr1.Representation = DataRepresentation.Float;
            Attr1.MemberId = 0x34;
            Attr1.ValueAsFloat = OverTemp;
            SourceList.Add(Attr1);

            Attr1 = new WatbusAttributes();
            Attr1.ClassId = 0xE2;
            Attr1.Instance = SlotInstance;
            Attr1.Representation = DataRepresentation.Float;
            Attr1.MemberId = 0x35;
            Attr1.ValueAsFloat = UnderTemp;
            SourceList.Add(Attr1);

            RmzDevice.WriteRandom(SourceList);
        }

        /// <summary>
        /// Writes the mapping first and then the settings. If the mapping fields fail to parse,
        /// only the mapping is skipped and the settings are still written.
        /// </summary>
        private void ChangeEverythingHandler(RmzMappingForm EditForm)
        {

            ChangeMappingHandler(EditForm);
            ChangeSettingsHandler(EditForm);

        }

        //============================================================
        // Utilities
        //============================================================
        public string BusToString(Byte Bus)
        {
            // Every formatter below returns "number label", and unknown values become "number
            // ???". The write handlers parse the text before the first space, so the label text
            // must never start with anything but the number.
            switch (Bus)
            {
                case 0x00:
                    return "0 None";

                case 0x01:
                    return "1 Backplane";

                case 0x02:
                    return "2 Legacy Watbus";

                case 0x03:
                    return "3 Modbus";

                case 0x04:
                    return "4 Optical Card";

                default:
                    return Bus.ToString() + " ???";
            }
        }
        /// <summary>
        /// Values 0 to 5 have labels; any other byte shows as "n ???".
        /// </summary>
        public string SensorToString(Byte Sensor)
        {
            switch (Sensor)
            {

                case 0x00:
                    return "0 TC";

                case 0x01:
                    return "1 100Ω RTD";

                case 0x02:
                    return "2 1000Ω RTD";

                case 0x03:
                    return "3 4-20 mA";

                case 0x04:
                    return "4 0-20 mA";

                case 0x05:
                    return "5 0-10 V";

                default:
                    return Sensor.ToString() + " ???";

            }
        }
        /// <summary>
        /// Covers values 0 to 10. For example, 0x0A shows as "10 F".
        /// </summary>
        public string TcTypeToString(Byte TcType)
        {
            switch (TcType)
            {
                case 0x00:
                    return "0 K";

                case 0x01:
                    return "1 J";

                case 0x02:
                    return "2 T";

                case 0x03:
                    return "3 E";

                case 0x04:
                    return "4 N";

                case 0x05:
                    return "5 R";

                case 0x06:
                    return "6 S";

                case 0x07:
                    return "7 B";

                case 0x08:
                    return "8 C";

                case 0x09:
                    return "9 D";

                case 0x0A:
                    return "10 F";

                default:
                    return TcType.ToString() + " ???";
            }
        }
        /// <summary>
        /// Only 0 and 1 have labels; any other error code shows with "???".
        /// </summary>
        public string ErrorToString(Byte Error)
        {
            switch (Error)
            {
                case 0x00:
                    return "0 None";

                case 0x01:
                    return "1 Open";

                default:
                    return Error.ToString() + " ???";
            }
        }
        /// <summary>
        /// Shown in the Config Level column only when member 0x44 is present.
        /// </summary>
        public string ConfigLevelToString(Byte Level)
        {
            switch (Level)
            {
                case 0x00:
                    return "0 Full Config";

                case 0x01:
                    return "1 Monitor/Clear";

                case 0x02:
                    return "2 Monitor Only";

                default:
                    return Level.ToString() + " ???";
            }
        }
        public string LimitTypeToString(byte Type)
        {
            // Values 0 and 3 both display "Both", but they keep their different leading numbers,
            // so saving the text back keeps the original value.
            switch (Type)
            {
                case 0x00:
                    return "0 Both";

                case 0x01:
                    return "1 High";

                case 0x02:
                    return "2 Low";

                case 0x03:
                    return "3 Both";

                default:
                    return Type.ToString() + " ???";
            }
        }
        /// <summary>
        /// Takes a ushort because RefreshGrid reads member 0x18 of class 0xE0 as UInt16.
        /// </summary>
        public string LimitStateToString(ushort State)
        {
            switch (State)
            {
                case 0x00:
                    return "0 None";

                case 0x01:
                    return "1 High";

                case 0x02:
                    return "2 Low ";

                case 0x03:
                    return "3 Error";

                default:
                    return State.ToString() + " ???";
            }
        }

        /* ===========================================================================================
         * GRID UPDATING
         * ===========================================================================================*/

        public void GetFreshData()
        {
            // Dynamic values are read on every tick, while the three configuration sections take
            // turns. At 500 ms, each section is read every third tick, or about every 1.5 seconds.
            RefreshDynamicData();

            if (PollIndex == 0) Refresh4000(); 
            else  if (PollIndex == 1) Refresh8000();
            else if (PollIndex == 2) Refresh4001();
            else PollIndex = 0;
           
            PollIndex++;
            if (PollIndex > 2) PollIndex = 0;
        }
        
        /// <summary>
        /// Queues three reads with the Lively filter, one member per slot each: 0x14 and 0x01 of
        /// class 0xC0, and 0x18 of class 0xE0. All three use the instance numbers of the class 0xC2
        /// list, and unlike the other refresh methods they are not split into chunks.
        /// </summary>
        private void RefreshDynamicData()
        {
            if (RmzDevice == null) return;

            // The data we want is Lively, so filter the lively ones.
            List<AttributeId> Filter = new List<AttributeId>();
            Filter.Add(AttributeId.Lively);

            Cmi Cmd = new Cmi();
   
            // Create the multiple CMI.
            List<Cmi> CmdList = new List<Cmi>();

            // Limit sensor values.
            foreach (ClassDataClass C in All4000Classes)
            {
                Cmd = new Cmi();
                Cmd.ClassId = 0xC0;
                Cmd.MemberId = 0x14;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);
            }
            RmzDevice.ReadRandom(CmdList, Filter, PollComplete);


            // Get the limit sensor sensor errors
            CmdList = new List<Cmi>();
            foreach (ClassDataClass C in All4000Classes)
            {
                Cmd = new Cmi();
                Cmd.ClassId = 0xC0;
                Cmd.MemberId = 0x01;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);
            }
            RmzDevice.ReadRandom(CmdList, Filter, PollComplete);

            // Get the limit states
            CmdList = new List<Cmi>();
            foreach (ClassDataClass C in All4000Classes)
            {
                Cmd = new Cmi();
                Cmd.ClassId = 0xE0;
                Cmd.MemberId = 0x18;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);
            }
            RmzDevice.ReadRandom(CmdList, Filter, PollComplete);

           
        }
       

        private void Refresh4000()
        {
            if (RmzDevice == null) return;

            Cmi Cmd = new Cmi();

            // The data we want is Lively, so filter the lively ones.
            List<AttributeId> Filter = new List<AttributeId>();
            Filter.Add(AttributeId.Lively);

            // Create the multiple CMI.
            List<Cmi> CmdList = new List<Cmi>();
            // Queues members 0x1B, 0x1C, 0x1D, optional 0x44 and 0x31 for each slot, and sends the
            // list once it holds 40 or more. With 5 per slot, the first send comes after 8 slots
            // with exactly 40; with 4 per slot, it comes after 10 slots.
            foreach (ClassDataClass C in All4000Classes)
            {
                // Update the Tree
                Cmd = new Cmi();
                Cmd.ClassId = 0xC2;
                Cmd.MemberId = 0x1B;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                Cmd = new Cmi();
                Cmd.ClassId = 0xC2;
                Cmd.MemberId = 0x1C;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                Cmd = new Cmi();
                Cmd.ClassId = 0xC2;
                Cmd.MemberId = 0x1D;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                if (C.FindMember(0x44)!=null)
                {
                    Cmd = new Cmi();
                    Cmd.ClassId = 0xC2;
                    Cmd.MemberId = 0x44;
                    Cmd.InstanceId = C.Instance;
                    CmdList.Add(Cmd);
                }
                Cmd = new Cmi();
                Cmd.ClassId = 0xC2;
                Cmd.MemberId = 0x31;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                // Any remainder below 40 is sent after the loop, so every slot is covered.
                if (CmdList.Count>=40)
                {
                    RmzDevice.ReadRandom(CmdList, Filter, PollComplete);
                    CmdList = new List<Cmi>();
                }
            }
            if (CmdList.Count>0) RmzDevice.ReadRandom(CmdList, Filter, PollComplete);
        }
        private void Refresh4001()
        {
            if (RmzDevice == null) return;

            Cmi Cmd = new Cmi();

            // The data we want is Lively, so filter the lively ones.
            List<AttributeId> Filter = new List<AttributeId>();
            Filter.Add(AttributeId.Lively);

            // Create the multiple CMI.
            List<Cmi> CmdList = new List<Cmi>();
            // Queues six class 0xC3 members per slot, with the same 40 threshold. Six per slot
            // passes it after 7 slots, so each full send carries 42 requests.
            foreach (ClassDataClass C in All4001Classes)
            {
                // Update the Tree
                Cmd = new Cmi();
                Cmd.ClassId = 0xC3;
                Cmd.MemberId = 0x1E;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                Cmd = new Cmi();
                Cmd.ClassId = 0xC3;
                Cmd.MemberId = 0x1F;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                Cmd = new Cmi();
                Cmd.ClassId = 0xC3;
                Cmd.MemberId = 0x16;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                Cmd = new Cmi();
                Cmd.ClassId = 0xC3;
                Cmd.MemberId = 0x15;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                Cmd = new Cmi();
                Cmd.ClassId = 0xC3;
                Cmd.MemberId = 0x17;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                Cmd = new Cmi();
                Cmd.ClassId = 0xC3;
                Cmd.MemberId = 0x18;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                if (CmdList.Count >= 40)
                {
                    RmzDevice.ReadRandom(CmdList, Filter, PollComplete);
                    CmdList = new List<Cmi>();
                }
            }
            if (CmdList.Count > 0) RmzDevice.ReadRandom(CmdList, Filter, PollComplete);
        }
        private void Refresh8000()
        {
            if (RmzDevice == null) return;

            Cmi Cmd = new Cmi();

            // The data we want is Lively, so filter the lively ones.
            List<AttributeId> Filter = new List<AttributeId>();
            Filter.Add(AttributeId.Lively);

            // Create the multiple CMI.
            List<Cmi> CmdList = new List<Cmi>();
            // Two class 0xE2 members per slot. The threshold here is more than 30, so a full send
            // carries 32 requests, which is 16 slots.
            foreach (ClassDataClass C in All8000Classes)
            {
                Cmd = new Cmi();
                Cmd.ClassId = 0xE2;
                Cmd.MemberId = 0x34;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                Cmd = new Cmi();
                Cmd.ClassId = 0xE2;
                Cmd.MemberId = 0x35;
                Cmd.InstanceId = C.Instance;
                CmdList.Add(Cmd);

                if (CmdList.Count > 30)
                {
                    RmzDevice.ReadRandom(CmdList, Filter, PollComplete);
                    CmdList = new List<Cmi>();
                }
            }
            if (CmdList.Count > 0) RmzDevice.ReadRandom(CmdList, Filter, PollComplete);
        }

        /// <summary>
        /// Callback for every read this class queues. It ignores the transaction, and the grid
        /// shows new values only when RefreshGrid next copies them from the cached class data.
        /// </summary>
        private void PollComplete(Transaction Trans)
        {

        }

        /* ===========================================================================================
         * UTILITIES
         * ===========================================================================================*/

        private string FindDeviceAtZone(Byte Bus,Byte Zone)
        {
            // Bus 0 ("0 None") gives an empty Device cell without searching.
            if (Bus == 0) return "";

            // Matches on zone only, ignoring bus, and takes the first device in the list with that
            // zone. It returns blank when none matches.
            DeviceClass DevFound = Devices.Find(D => D.DeviceInfo.Zone == Zone);
            if (DevFound == null) return "";
            return DevFound.DeviceInfo.ModelNumber;
        }

    }
}
