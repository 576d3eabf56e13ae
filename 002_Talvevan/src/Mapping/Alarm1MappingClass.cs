/*
 * Shows one row per slot of an RMZ device's Alarm 1 output mapping in a tree-list grid, polls the
 * device to keep the rows current, and writes a slot's new settings back when a row is edited. A
 * 500 ms timer first locates the RMZ device, then caches its three class-data lists, then builds
 * the slot rows, and after that alternates between redrawing the grid and queuing device reads.
 * Double-clicking a row opens an edit form. The form calls back into the change handlers, which
 * parse its fields and send Watbus writes for the slot named in the row text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using CommonTools;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Holds the grid, the device list and the cached class data that the timer tick, the grid
    /// builders and the write handlers all share.
    /// </summary>
    class Alarm1MappingClass
    {
        #region Local variables

        public Control ParentControl = null;

        /// <summary>
        /// Created by BuildGrid and docked into ParentControl. Each root node's first cell reads
        /// "Slot N", and the handlers parse N from it as the Watbus instance.
        /// </summary>
        public TreeListView TreeGrid = null;

        /// <summary>
        /// Stays null when the single-argument constructor is used, and every tick returns early
        /// until it is set.
        /// </summary>
        public List<DeviceClass> Devices = null;
        /// <summary>
        /// Found on a tick as the first device whose model number contains "RMZ". Once set, it is
        /// never searched for again.
        /// </summary>
        public DeviceClass RmzDevice = null;

        /// <summary>
        /// Filled lazily by the tick from the RMZ device's class 194 (0xc2) data. Its count sets
        /// how many slot rows the grid has.
        /// </summary>
        public List<ClassDataClass> All4000Classes = null;
        /// <summary>
        /// Class 225 (0xe1) data. RefreshGrid reads member 20 of each entry into the Output column.
        /// </summary>
        public List<ClassDataClass> All7000Classes = null;
        /// <summary>
        /// Class 226 (0xe2) data. Each tick returns early until all three lists are non-empty.
        /// </summary>
        public List<ClassDataClass> All8000Classes = null;

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and can touch the grid directly.
        /// </summary>
        public Timer Refresher;

        /// <summary>
        /// Column indexes, set in BuildGrid to match the order the columns are added. They must be
        /// changed together with that order.
        /// </summary>
        private int LOOP_COL;
        private int DEV_COL;
        private int BUS_COL;
        private int ZONE_COL;
        private int INSTANCE_COL;
        private int OUTPUT_COL;

        /// <summary>
        /// Picks which mapping read GetFreshData sends on each tick: 0 reads the 4000-level mapping
        /// and 1 reads the 8000-level settings.
        /// </summary>
        public int PollIndex = 0;

        /// <summary>
        /// A 1-based slot number. When it is above zero, the next RefreshGrid focuses that row,
        /// opens its editor once, and clears it.
        /// </summary>
        public int StartAtSlot = 0;

        #endregion

        #region Constructor Zone

        /// <summary>
        /// The timer starts before the grid exists. Its Tick cannot run until this constructor
        /// returns to the message loop, so TreeGrid is set by then.
        /// </summary>
        public Alarm1MappingClass(Panel Parent)
        {
            Refresher = new Timer();
            Refresher.Interval = 500;
            Refresher.Tick += Refresher_Tick;
            Refresher.Enabled = true;

            ParentControl = Parent;

            BuildGrid();
        }

        public Alarm1MappingClass(Panel Parent, List<DeviceClass> DevicesList)
            : this(Parent)
        {
            Devices = DevicesList;
        }

        /// <summary>
        /// Each stage returns early until its data exists. The first tick that finds the device
        /// only stores it. Later ticks cache the three class lists, then either add the missing
        /// slot rows or refresh them, and then queue new reads.
        /// </summary>
        private void Refresher_Tick(object sender, EventArgs e)         //### Refresher_Tick
        {
            if (!TreeGrid.Visible) return;

            if (Devices == null) return;

            if (RmzDevice == null)
            {
                RmzDevice = Devices.Find(D => D.DeviceInfo.ModelNumber.Contains("RMZ"));
            }
            else
            {
                if (RmzDevice == null)
                {
                    return;
                }

                ClassInfoClass ClassInfo;

                if (All4000Classes == null)
                {
                    ClassInfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == 194);
                    if (ClassInfo == null || ClassInfo.ClassData.Count == 0) return;
                    All4000Classes = ClassInfo.ClassData;
                }

                if (All7000Classes == null)
                {
                    ClassInfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == 225);
                    if (ClassInfo == null || ClassInfo.ClassData.Count == 0) return;
                    All7000Classes = ClassInfo.ClassData;
                }

                if (All8000Classes == null)
                {
                    ClassInfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == 226);
                    if (ClassInfo == null || ClassInfo.ClassData.Count == 0) return;
                    All8000Classes = ClassInfo.ClassData;
                }

                // Rows are added until there is one per 4000-level entry. From then on, the
                // existing rows are only refreshed.
                if (TreeGrid.Nodes.Count < All4000Classes.Count)
                    BuildSlots();
                else
                {
                    // Any exception while filling the grid is swallowed, so a partly loaded list
                    // does not stop the timer's work.
                    try
                    {
                        RefreshGrid();
                    }
                    catch
                    { }
                }

                GetFreshData();
            }
        }

        /// <summary>
        /// Builds the grid with six columns (Loop, Device, Bus, Zone, Instance, Output) and records
        /// each column's index in the matching field.
        /// </summary>
        private void BuildGrid()                        //### BuildGrid
        {
            // Create the TreeListView
            TreeGrid = new TreeListView();
            // Puts this object in the grid's Tag, so code that holds only the grid can reach it.
            TreeGrid.Tag = this;

            // Create a ContextMenuStrip for the treelist:
            ContextMenuStrip TreeMenu = new ContextMenuStrip();
            TreeMenu.Items.Add("Do This Thing");

            TreeGrid.DoubleClick += new EventHandler(TreeGrid_DoubleClick);

            // Set the treeview up
            TreeGrid.Location = new Point(1, 1);
            TreeGrid.Name = "treeListViewHeatDig";
            TreeGrid.Size = new Size(800, 400);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Parent = ParentControl;

            // Create the ImageList.
            TreeGrid.Images = new ImageList();

            // Add columns and set their Text properties
            TreeListColumn Col0 = new TreeListColumn("treeLoop");
            Col0.Width = 75;
            Col0.Caption = "Loop";

            TreeListColumn Col1 = new TreeListColumn("treeDevice");
            Col1.Width = 130;
            Col1.Caption = "Device";

            TreeListColumn Col2 = new TreeListColumn("treeBus");
            Col2.Width = 120;
            Col2.Caption = "Bus";

            TreeListColumn Col3 = new TreeListColumn("treeZone");
            Col3.Width = 40;
            Col3.Caption = "Zone";

            TreeListColumn Col4 = new TreeListColumn("treeInstance");
            Col4.Width = 60;
            Col4.Caption = "Instance";

            TreeListColumn Col5 = new TreeListColumn("treeOutputValue");
            Col5.Width = 70;
            Col5.Caption = "Output";

            TreeGrid.Columns.Add(Col0);
            LOOP_COL = 0;

            TreeGrid.Columns.Add(Col1);
            DEV_COL = 1;

            TreeGrid.Columns.Add(Col2);
            BUS_COL = 2;

            TreeGrid.Columns.Add(Col3);
            ZONE_COL = 3;

            TreeGrid.Columns.Add(Col4);
            INSTANCE_COL = 4;

            TreeGrid.Columns.Add(Col5);
            OUTPUT_COL = 5;
        }


        #endregion


        #region Devices Zone

        /// <summary>
        /// Opens an edit form for the focused row. The form gets the current bus, zone and
        /// instance, the selected rows, and the four handlers it calls back to save.
        /// </summary>
        void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            if (TreeGrid.FocusedNode == null) return;

            Node StartingNode = TreeGrid.FocusedNode;

            // The row caption "Slot 3" splits into "Slot" and "3", so Slot becomes 3. A caption
            // without a space would throw here.
            string NameString = StartingNode[0].ToString().Split(' ')[1];
            int Slot = int.Parse(NameString);

            RmzAlarm1MappingForm EditForm = new RmzAlarm1MappingForm();

            EditForm.Devices = Devices;
            EditForm.RmzDevice = RmzDevice;
            EditForm.NodeList = TreeGrid.NodesSelection;

            EditForm.labelConfigurationItem.Text = "Alarm 1 Outputs";
            EditForm.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
            EditForm.labelSlot.Text = StartingNode[LOOP_COL].ToString();
            EditForm.comboBoxBus.Text = StartingNode[BUS_COL].ToString();
            EditForm.textBoxZone.Text = StartingNode[ZONE_COL].ToString();
            EditForm.textBoxInstance.Text = StartingNode[INSTANCE_COL].ToString();

            EditForm.SelectedNode = TreeGrid.FocusedNode;

            EditForm.NodeList = TreeGrid.NodesSelection;
            EditForm.SaveMapping = ChangeMappingHandler;
            EditForm.SaveSettings = ChangeSettingsHandler;
            EditForm.SaveSettingsToAll = ChangeSettingsToAllHandler;
            EditForm.SaveEverything = ChangeEverythingHandler;

            // BuildBrowser runs before Show, after all fields and callbacks are set.
            EditForm.BuildBrowser();
            EditForm.Show();
        }

        /// <summary>
        /// Adds rows captioned "Slot 1", "Slot 2" and so on until the count matches the 4000-level
        /// list. Then it queues reads of the dynamic values and of both mapping levels.
        /// </summary>
        public void BuildSlots()
        {
            if (TreeGrid == null)
                BuildGrid();

            if (All4000Classes == null) return;
            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {
                // The caption number is the row count plus one, so rows are numbered from 1 in
                // order. With 2 existing rows, the next one is "Slot 3".
                Node item = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
            }

            RefreshDynamicData();
            Refresh4000();
            Refresh8000();
        }

        /// <summary>
        /// Walks the root nodes alongside each cached list in the same order, so the n-th list
        /// entry fills the n-th row. A list longer than the rows runs past the last node.
        /// </summary>
        public void RefreshGrid()                       //### RefreshGrid
        {
            Node item = TreeGrid.Nodes.FirstNode;
            ClassDataClass CD;

            foreach (ClassDataClass C4K in All4000Classes)
            {
                CD = C4K;
                // Member 43 is the source bus. Member 44 is the zone, which is used both to look
                // up the device name and as the Zone text, and member 45 is the instance.
                byte SourceBus = CD.FindMember(43).Value.Byte;

                item[DEV_COL] = FindDeviceAtZone(SourceBus, CD.FindMember(44).Value.Byte);
                item[BUS_COL] = BusToString(SourceBus);
                item[ZONE_COL] = CD.FindMember(44).Value.String;
                item[INSTANCE_COL] = CD.FindMember(45).Value.String;

                item = item.NextSibling;
            }

            item = TreeGrid.Nodes.FirstNode;
            ushort Value;
            foreach (ClassDataClass C7K in All7000Classes)
            {
                CD = C7K;
                Value = CD.FindMember(20).Value.UInt16;

                // Shows the output value in binary, padded to at least four digits. A value of 5
                // gives "101" and then "0101", while 20 gives "10100" with no padding.
                item[OUTPUT_COL] = Convert.ToString(Value, 2).PadLeft(4, '0');

                item = item.NextSibling;
            }

            item = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass C8K in All8000Classes)
            {
                CD = C8K;

                item = item.NextSibling;
            }

            TreeGrid.Refresh();

            if (StartAtSlot > 0)
            {
                // StartAtSlot is 1-based, so slot 1 selects Nodes[0]. The editor opens through the
                // same path as a user double-click.
                TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
                TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
                TreeGrid_DoubleClick(TreeGrid, null);
                StartAtSlot = 0;
            }
        }

        /// <summary>
        /// Reads bus, zone and instance from the form. If any of them fails to parse as a byte, it
        /// returns without writing. Otherwise it sends all three as 8-bit members of class 0xc2 for
        /// the slot in one WriteRandom call.
        /// </summary>
        private void ChangeMappingHandler(RmzMappingForm EditForm)
        {
            byte NewBus, NewZone, NewInstance;

            List<WatbusAttributes> WriteList = new List<WatbusAttributes>();

            try
            {
                // The bus text is formatted like BusToString output, so "3 Modbus" yields 3.
                NewBus = Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
                NewZone = Convert.ToByte(EditForm.textBoxZone.Text);
                NewInstance = Convert.ToByte(EditForm.textBoxInstance.Text);
            }
            catch (Exception)
            {
                return;
            }

            // The slot number from the row caption is the instance written to. Slot 3 writes
            // instance 3.
            byte SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);

            WatbusAttributes CloneZone = new WatbusAttributes();
            CloneZone.ClassId = 0xc2;
            CloneZone.Instance = SlotInstance;
            CloneZone.Representation = DataRepresentation.Unsigned8Bit;
            CloneZone.MemberId = 44;
            CloneZone.ValueAsLong = NewZone;
            WriteList.Add(CloneZone);

            WatbusAttributes CloneInstance = new WatbusAttributes();
            CloneInstance.ClassId = 0xc2;
            CloneInstance.Instance = SlotInstance;
            CloneInstance.Representation = DataRepresentation.Unsigned8Bit;
            CloneInstance.MemberId = 45;
            CloneInstance.ValueAsLong = NewInstance;
            WriteList.Add(CloneInstance);

            WatbusAttributes CloneType = new WatbusAttributes();
            CloneType.ClassId = 0xc2;
            CloneType.Instance = SlotInstance;
            CloneType.Representation = DataRepresentation.Unsigned8Bit;
            CloneType.MemberId = 43;
            CloneType.ValueAsLong = NewBus;
            WriteList.Add(CloneType);

            RmzDevice.WriteRandom(WriteList);

        }

        /// <summary>
        /// Writes only the cycle time to the selected slot. A cycle time that does not parse as a
        /// float cancels the write.
        /// </summary>
        private void ChangeSettingsHandler(RmzMappingForm EditForm)
        {
            float CycleTime, ScaleLow, ScaleHigh;

            try
            {
                CycleTime = Convert.ToSingle(EditForm.textBoxCycleTime.Text);
                ScaleLow = 0;
                ScaleHigh = 0;
            }
            catch (Exception)
            {
                return;
            }

            byte SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);

            WriteToSlot(SlotInstance, CycleTime, ScaleHigh, ScaleLow);
        }

        /// <summary>
        /// Sends the same cycle time to every selected row, one write per slot. An exception
        /// partway through stops the remaining slots, but writes already sent stay sent.
        /// </summary>
        private void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
        {
            float CycleTime, ScaleLow, ScaleHigh;

            try
            {
                CycleTime = Convert.ToSingle(EditForm.textBoxCycleTime.Text);
                ScaleLow = 0;
                ScaleHigh = 0;

                foreach (Node N in TreeGrid.NodesSelection)
                {
                    byte SlotInstance = Convert.ToByte(N[0].ToString().Split(' ')[1]);
                    WriteToSlot(SlotInstance, CycleTime, ScaleHigh, ScaleLow);
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Sends one floating-point write to member 26 of class 0xe2, the same member Refresh8000
        /// reads back.
        /// </summary>
        private void WriteToSlot(byte SlotInstance, float CycleTime, float ScaleHigh, float ScaleLow)
        {
            List<WatbusAttributes> WriteList = new List<WatbusAttributes>();

            WatbusAttributes SetCycleTime = new WatbusAttributes();
            SetCycleTime.ClassId = 0xe2;
            SetCycleTime.Instance = SlotInstance;
            SetCycleTime.Representation = DataRepresentation.FloatingPoint;
            SetCycleTime.MemberId = 26;
            SetCycleTime.ValueAsFloat = CycleTime;
            WriteList.Add(SetCycleTime);

            RmzDevice.WriteRandom(WriteList);
        }

        /// <summary>
        /// Each call parses its own fields, so a mapping that fails to parse still lets the cycle
        /// time be written.
        /// </summary>
        private void ChangeEverythingHandler(RmzMappingForm EditForm)
        {
            ChangeMappingHandler(EditForm);
            ChangeSettingsHandler(EditForm);
        }

        /// <summary>
        /// Turns a bus byte into "number name" text, so the leading number can be parsed back. An
        /// unknown value such as 9 becomes "9 ???".
        /// </summary>
        public string BusToString(byte Bus)
        {
            switch (Bus)
            {
                case (byte)WatbusAttributes.SlotBusValue.NOT_PRESENT:
                    return "0 None";

                case (byte)WatbusAttributes.SlotBusValue.BACKPLANE:
                    return "1 Backplane";

                case (byte)WatbusAttributes.SlotBusValue.WATBUS_EXP:
                    return "2 Legacy Watbus";

                case (byte)WatbusAttributes.SlotBusValue.MODBUS:
                    return "3 Modbus";

                case (byte)WatbusAttributes.SlotBusValue.OPTICAL_CARD:
                    return "4 Optical Card";

                default:
                    return Bus.ToString() + " ???";
            }
        }

        #endregion
        #region Data handling Zone
        /// <summary>
        /// Reads the dynamic values on every tick and alternates the mapping reads between ticks:
        /// 4000-level, then 8000-level, then 4000-level again.
        /// </summary>
        public void GetFreshData()                                  //###    GetFreshData
        {
            RefreshDynamicData();

            if (PollIndex == 0)
                Refresh4000();
            else if (PollIndex == 1)
                Refresh8000();
            else
                PollIndex = 0;

            PollIndex++;

            if (PollIndex == 2) PollIndex = 0;
        }

        /// <summary>
        /// Asks for member 20 of class 0xe1 for each slot's instance, all in a single ReadRandom
        /// request.
        /// </summary>
        private void RefreshDynamicData()       // ### Refreshing dynamic data. 
        {
            if (RmzDevice == null) return;

            List<AttributeId> AttribList = new List<AttributeId>();
            AttribList.Add(AttributeId.Value);

            List<Cmi> Reads = new List<Cmi>();
            Cmi ReadCmi;

            foreach (ClassDataClass C in All4000Classes)
            {
                ReadCmi = new Cmi();
                ReadCmi.ClassId = 0xe1;
                ReadCmi.MemberId = 20;
                ReadCmi.InstanceId = C.Instance;
                Reads.Add(ReadCmi);
            }

            RmzDevice.ReadRandom(Reads, AttribList, new Callback(PollComplete));
        }

        /// <summary>
        /// Queues reads of bus, zone and instance (members 43 to 45 of class 0xc2) for every slot,
        /// in batches.
        /// </summary>
        private void Refresh4000()              // ### Refreshing 4000 level slot mapping. 
        {
            if (RmzDevice == null) return;

            Cmi ReadCmi;

            List<AttributeId> AttribList = new List<AttributeId>();
            AttribList.Add(AttributeId.Value);
            List<Cmi> Reads = new List<Cmi>();

            foreach (ClassDataClass C in All4000Classes)
            {
                ReadCmi = new Cmi();
                ReadCmi.ClassId = 0xc2;
                ReadCmi.MemberId = 43;
                ReadCmi.InstanceId = C.Instance;
                Reads.Add(ReadCmi);

                ReadCmi = new Cmi();
                ReadCmi.ClassId = 0xc2;
                ReadCmi.MemberId = 44;
                ReadCmi.InstanceId = C.Instance;
                Reads.Add(ReadCmi);

                ReadCmi = new Cmi();
                ReadCmi.ClassId = 0xc2;
                ReadCmi.MemberId = 45;
                ReadCmi.InstanceId = C.Instance;
                Reads.Add(ReadCmi);

                // Each slot adds three reads, so a batch is sent once it holds 33 (after 11
                // slots). Anything left over is sent after the loop.
                if (Reads.Count > 30)
                {
                    RmzDevice.ReadRandom(Reads, AttribList, new Callback(PollComplete));
                    Reads = new List<Cmi>();
                }
            }

            if (Reads.Count > 0)
                RmzDevice.ReadRandom(Reads, AttribList, new Callback(PollComplete));
        }

        /// <summary>
        /// Queues reads of members 26, 24 and 25 of class 0xe2 for each 8000-level entry. It uses
        /// the same 33-read batching as Refresh4000.
        /// </summary>
        private void Refresh8000()              //### Refreshing 8000 level slot information. 
        {
            if (RmzDevice == null) return;

            Cmi ReadCmi;

            List<AttributeId> AttribList = new List<AttributeId>();
            AttribList.Add(AttributeId.Value);
            List<Cmi> Reads = new List<Cmi>();

            foreach (ClassDataClass C in All8000Classes)
            {
                ReadCmi = new Cmi();
                ReadCmi.ClassId = 0xe2;
                ReadCmi.MemberId = 26;
                ReadCmi.InstanceId = C.Instance;
                Reads.Add(ReadCmi);

                ReadCmi = new Cmi();
                ReadCmi.ClassId = 0xe2;
                ReadCmi.MemberId = 24;
                ReadCmi.InstanceId = C.Instance;
                Reads.Add(ReadCmi);

                ReadCmi = new Cmi();
                ReadCmi.ClassId = 0xe2;
                ReadCmi.MemberId = 25;
                ReadCmi.InstanceId = C.Instance;
                Reads.Add(ReadCmi);


                if (Reads.Count > 30)
                {
                    RmzDevice.ReadRandom(Reads, AttribList, new Callback(PollComplete));
                    Reads = new List<Cmi>();
                }

            }

            if (Reads.Count > 0)
                RmzDevice.ReadRandom(Reads, AttribList, new Callback(PollComplete));
        }

        private void PollComplete(Transaction Trans)
        {


        }

        /// <summary>
        /// Returns the model number of the first device whose zone matches, or "" if bus is 0 or no
        /// device matches. The bus value is not otherwise used to filter devices.
        /// </summary>
        private string FindDeviceAtZone(byte Bus, byte Zone)
        {
            DeviceClass D;

            if (Bus == 0) return "";

            D = Devices.Find(Dev => Dev.DeviceInfo.Zone == Zone);

            if (D == null) return "";

            return D.DeviceInfo.ModelNumber;
        }
        #endregion

    }
}
