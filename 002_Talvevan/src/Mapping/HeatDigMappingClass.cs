/*
 * Shows an RMZ device's heat digital output mappings in a tree grid, one row per slot, and lets
 * the user edit them. A 500 ms timer drives the work. It finds the RMZ device in Devices, caches
 * the class data lists for class ids 194, 224 and 226, adds slot rows, copies the cached values
 * into the columns, and then issues device reads. Double-clicking a row opens an edit form whose
 * save callbacks write the bus, zone and instance (class 194) or the cycle time (class 226) back
 * through WriteRandom. Reads report to PollComplete, which ignores the result, so the grid shows
 * whatever the cached ClassData lists hold.
 */
using System;
using System.Collections.Generic;
using CommonTools;
using System.Windows.Forms;
using System.Drawing;
using Talvevan.EZZone;
using Talvevan.EZZone.Watbus;
using System.Windows;

namespace Talvevan.Mapping
{
    class HeatDigMappingClass
    {
        public Control ParentControl = null;
        public TreeListView TreeGrid = null;
        /// <summary>
        /// Stays null when the one-argument constructor is used, and each tick returns early until
        /// it is set.
        /// </summary>
        public List<DeviceClass> Devices = null;
        /// <summary>
        /// Found lazily on a timer tick as the first device whose model number contains "RMZ".
        /// </summary>
        public DeviceClass RmzDevice = null;
        /// <summary>
        /// These three lists are cached once on the tick, from class ids 194, 224 and 226. Grid row
        /// i is paired with entry i of each list.
        /// </summary>
        public List<ClassDataClass> All4000Classes = null;
        public List<ClassDataClass> All6000Classes = null;
        public List<ClassDataClass> All8000Classes = null;
        public Timer Refresher;
        /// <summary>
        /// Column indexes are assigned in BuildGrid in the same order the columns are added.
        /// </summary>
        int LOOP_COL, DEV_COL, BUS_COL, ZONE_COL, INSTANCE_COL, OUTPUT_COL, CYCLE_TIME_COL;
        /// <summary>
        /// Alternates between 0 and 1 so each GetFreshData call reads either class 194 or class
        /// 226.
        /// </summary>
        public int PollIndex = 0;
        /// <summary>
        /// A 1-based slot number. When above zero, the next RefreshGrid opens the edit form for
        /// that slot once and resets it to 0.
        /// </summary>
        public int StartAtSlot = 0;

        /// <summary>
        /// The timer is a Windows Forms timer, so ticks run on the UI thread only after this
        /// constructor has returned and BuildGrid has created TreeGrid.
        /// </summary>
        public HeatDigMappingClass(Panel Parent)
        {
            Refresher = new Timer();
            Refresher.Interval = 500;
            Refresher.Tick += new EventHandler(Refresher_Tick);
            Refresher.Enabled = true;

            ParentControl = Parent;
            BuildGrid();
        }

        public HeatDigMappingClass(Panel Parent, List<DeviceClass> DevicesList)
            : this(Parent)
        {
            Devices = DevicesList;
        }

        /// <summary>
        /// Each tick advances the setup by one stage: find the device, cache the class lists, add
        /// rows, then fill the columns and poll. Any stage that is not ready returns and is retried
        /// 500 ms later.
        /// </summary>
        private void Refresher_Tick(object sender, EventArgs e)
        {
            if (!TreeGrid.Visible) 
                return;
            if (Devices == null) 
                return;
            // Returning right after the search puts the class lookup on the next tick at the
            // earliest.
            if (RmzDevice == null)
            {
                // Find the new RMZ Device
                RmzDevice = Devices.Find(D =>
                    D.DeviceInfo.ModelNumber.Contains("RMZ"));
                return;
            }
            if (RmzDevice == null)
                return;
            // Each list is cached only once its class data is non-empty. For example, if 194 is
            // found but 224 is still empty, All4000Classes is kept, the tick returns, and the next
            // tick skips the 194 lookup.
            if (All4000Classes == null)
            {
                ClassInfoClass Info = RmzDevice.ClassesInfo.Find(C => C.ClassId == 194);
                if (Info == null || Info.ClassData.Count == 0) return;
                All4000Classes = Info.ClassData;
            }

            if (All6000Classes == null)
            {
                ClassInfoClass Info = RmzDevice.ClassesInfo.Find(C => C.ClassId == 224);
                if (Info == null || Info.ClassData.Count == 0) return;
                All6000Classes = Info.ClassData;
            }
            if (All8000Classes == null)
            {
                ClassInfoClass Info = RmzDevice.ClassesInfo.Find(C => C.ClassId == 226);
                if (Info == null || Info.ClassData.Count == 0) return;
                All8000Classes = Info.ClassData;
            }
            // Rows are added until there is one per class 194 entry. After that, any exception
            // from RefreshGrid is swallowed, so the timer keeps running and retries on the next
            // tick.
            if (TreeGrid.Nodes.Count < All4000Classes.Count)
                BuildSlots();
            else
                try
                {
                    RefreshGrid();
                }
                catch 
                { }

            // Reads are issued on every tick once all three lists are cached, including the tick
            // that just built the slots.
            GetFreshData();

        }
        private void BuildGrid()
        {
            TreeGrid = new TreeListView();
            TreeGrid.Tag = this;// so the events have access
            ContextMenuStrip Menu = new ContextMenuStrip();
            Menu.Items.Add("Do This Thing");
            TreeGrid.DoubleClick += new EventHandler(TreeGrid_DoubleClick);
            TreeGrid.Location = new System.Drawing.Point(1, 1);
            TreeGrid.Name = "treeListViewHeatDig";
            TreeGrid.Size = new System.Drawing.Size(800, 400);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            // Setting Parent places the grid in the panel, and Dock Fill then overrides the fixed
            // size above.
            TreeGrid.Parent = ParentControl;
            TreeGrid.Images = new ImageList();

            TreeListColumn LoopCol = new TreeListColumn("treeLoop");
            LoopCol.Width = 75;
            LoopCol.Caption = "Loop";
            TreeListColumn DevCol = new TreeListColumn("treeDevice");
            DevCol.Width = 130;
            DevCol.Caption = "Device";
            TreeListColumn BusCol = new TreeListColumn("treeBus");
            BusCol.Width = 120;
            BusCol.Caption = "Bus";
            TreeListColumn ZoneCol = new TreeListColumn("treeZone");
            ZoneCol.Width = 40;
            ZoneCol.Caption = "Zone";
            TreeListColumn InstanceCol = new TreeListColumn("treeInstance");
            InstanceCol.Width = 60;
            InstanceCol.Caption = "Instance";
            TreeListColumn OutputCol = new TreeListColumn("treeOutputValue");
            OutputCol.Width = 70;
            OutputCol.Caption = "% Output";
            TreeListColumn CycCol = new TreeListColumn("treeCycleTime");
            CycCol.Width = 110;
            CycCol.Caption = "CycleTime 1";

            // RefreshGrid and the double-click handler index node cells by these constants, so
            // they must match the order of the Add calls.
            TreeGrid.Columns.Add(LoopCol);
            LOOP_COL = 0;
            TreeGrid.Columns.Add(DevCol);
            DEV_COL = 1;
            TreeGrid.Columns.Add(BusCol);
            BUS_COL = 2;
            TreeGrid.Columns.Add(ZoneCol);
            ZONE_COL = 3;
            TreeGrid.Columns.Add(InstanceCol);
            INSTANCE_COL = 4;
            TreeGrid.Columns.Add(OutputCol);
            OUTPUT_COL = 5;
            TreeGrid.Columns.Add(CycCol);
            CYCLE_TIME_COL = 6;

        }

        /// <summary>
        /// Opens the edit form for the focused row, passing along the current selection so the
        /// "apply to all" handler can reach every selected row.
        /// </summary>
        private void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            // show the encompassing form
            if (TreeGrid.FocusedNode == null)
                return;
            Node focused = TreeGrid.FocusedNode;

            // Takes the number after the first space of a "Slot N" label. A label without a space
            // or a number throws here. Rows made by BuildSlots always have that format.
            string text = focused[0].ToString().Split(' ')[1];
            int slot = Int32.Parse(text);

            RmzHeatDigMappingForm f = new RmzHeatDigMappingForm();
            f.Devices = Devices;
            f.RmzDevice = RmzDevice;

            // The form is only viewing the same data, so we want the same selected data
            f.NodeList = TreeGrid.NodesSelection;
            f.labelConfigurationItem.Text = "Heat Digital Output";
            f.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
            f.labelSlot.Text = focused[LOOP_COL].ToString();
            f.comboBoxBus.Text = focused[BUS_COL].ToString();
            f.textBoxZone.Text = focused[ZONE_COL].ToString();
            f.textBoxInstance.Text = focused[INSTANCE_COL].ToString();
            f.textBoxCycleTime.Text = focused[CYCLE_TIME_COL].ToString();
            f.SelectedNode = TreeGrid.FocusedNode;
            f.NodeList = TreeGrid.NodesSelection;
            // The form calls these four handlers to save. They run against this object's RmzDevice
            // and TreeGrid.
            f.SaveMapping = ChangeMappingHandler;
            f.SaveSettings = ChangeSettingsHandler;
            f.SaveSettingsToAll = ChangeSettingsToAllHandler;
            f.SaveEverything = ChangeEverythingHandler;

            f.BuildBrowser();
            f.Show();
        }

        /// <summary>
        /// Adds rows until their count equals the class 194 entry count, then issues a dynamic
        /// read, a class 194 read and a class 226 read at once.
        /// </summary>
        public void BuildSlots()
        {
            if (TreeGrid == null) BuildGrid();
            if (All4000Classes == null) return;
            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {
                // Labels are 1-based, taken from the row count before the add: the first row
                // becomes "Slot 1".
                Node n = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
            }

            RefreshDynamicData();
            Refresh4000();
            Refresh8000();
        }

        /// <summary>
        /// Walks each cached list in step with the sibling rows, starting again from the first row
        /// for each list. It relies on each list having no more entries than there are rows.
        /// </summary>
        public void RefreshGrid()
        {
            Node N = TreeGrid.Nodes.FirstNode;
            ClassDataClass Data;
            Byte Bus;
            // Because it isn't necessarily in order, we iterate the tree
            // and access the class information directly
            foreach (ClassDataClass C in All4000Classes)
            {
                Data = C;
                // Member 21 holds the bus, 22 the zone and 23 the instance. The device column
                // looks up the model at that zone.
                Bus = Data.FindMember(21).Value.Byte;
                N[DEV_COL] = FindDeviceAtZone(Bus, Data.FindMember(22).Value.Byte);
                N[BUS_COL] = BusToString(Bus);
                N[ZONE_COL] = Data.FindMember(22).Value.String;
                N[INSTANCE_COL] = Data.FindMember(23).Value.String;
                N = N.NextSibling;
            }
            N = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass C in All6000Classes)
            {
                Data = C;
                // Member 19 of class 224 is shown as a float with two decimals, for example 45.5
                // becomes "45.50".
                N[OUTPUT_COL] = Data.FindMember(19).Value.Float.ToString("F2");
                N = N.NextSibling;
            }
            N = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass C in All8000Classes)
            {
                Data = C;
                N[CYCLE_TIME_COL] = Data.FindMember(26).Value.String;
                N = N.NextSibling;
            }

            TreeGrid.Refresh();
            // For example, StartAtSlot 3 focuses and selects row index 2 and opens its form as if
            // it had been double-clicked.
            if (StartAtSlot > 0)
            {
                // Attempt to double click at the index needed
                TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
                TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
                TreeGrid_DoubleClick(TreeGrid, null);

                // only ever call this once
                StartAtSlot = 0;
            }
        }
        /// <summary>
        /// Writes the bus, zone and instance for the form's slot in a single WriteRandom call. If
        /// any of the three values fails to parse or exceeds 255, it returns without writing
        /// anything.
        /// </summary>
        private void ChangeMappingHandler(RmzMappingForm EditForm)
        {
            // Read Values from Form
            Byte SlotInstance, Bus, Zone, Instance;
            try
            {
                // Takes the leading number of a BusToString label, so "3 Modbus" gives 3.
                Bus = Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
                Zone = Convert.ToByte(EditForm.textBoxZone.Text);
                Instance = Convert.ToByte(EditForm.textBoxInstance.Text);
            }
            catch (Exception)
            {
                return;
            }
            // Relies on the lable format "Slot 02"
            SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);
            // Build List
            List<WatbusAttributes> Mappings = new List<WatbusAttributes>();

            // Device Mapping Zone
            WatbusAttributes Att = new WatbusAttributes();
            Att.ClassId = 194;
            // The class instance written is the slot number taken from the row label.
            Att.Instance = SlotInstance;
            Att.Representation = DataRepresentation.Unsigned8Bit;
            Att.MemberId = 22;
            Att.ValueAsLong = Zone;
            Mappings.Add(Att);

            // Device Mapping Instance
            Att = new WatbusAttributes();
            Att.ClassId = 194;
            Att.Instance = SlotInstance;
            Att.Representation = DataRepresentation.Unsigned8Bit;
            Att.MemberId = 23;
            Att.ValueAsLong = Instance;
            Mappings.Add(Att);

             // Device Mapping Bus
            Att = new WatbusAttributes();
            Att.ClassId = 194;
            Att.Instance = SlotInstance;
            Att.Representation = DataRepresentation.Unsigned8Bit;
            Att.MemberId = 21;
            Att.ValueAsLong = Bus;
            Mappings.Add(Att);

            // Write 'Em off
            RmzDevice.WriteRandom(Mappings);
        }
        /// <summary>
        /// Writes only the cycle time for the form's slot. If the text does not parse as a float,
        /// it returns without writing.
        /// </summary>
        private void ChangeSettingsHandler(RmzMappingForm EditForm)
        {
            // Values From The Form
            Byte SlotInstance;
            float CycleTime, ScaleHigh, ScaleLow;
            try
            {
                CycleTime = Convert.ToSingle(EditForm.textBoxCycleTime.Text);
                ScaleHigh = 0;
                ScaleLow = 0;
            }
            catch (Exception)
            {
                return;
            }
            SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);
            WriteToSlot(SlotInstance, CycleTime, ScaleHigh, ScaleLow);

        }

        /// <summary>
        /// Writes one cycle time to every selected row. An exception on any row, such as a label
        /// that will not parse, ends the loop silently, and the rows already processed stay
        /// written.
        /// </summary>
        private void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
        {
            // Values From The Form
            try
            {
                float CycleTime = Convert.ToSingle(EditForm.textBoxCycleTime.Text);
                float ScaleHigh = 0;
                float ScaleLow = 0;

                // SAFEGAURD: Manipulating the Nodes List Directly causes serious problems. 
                // The background worker is accessing the same list, an operator + or - will 
                // cause accessing beyond bounds

                // Foreach is safe
                foreach (Node F in TreeGrid.NodesSelection)
                {
                    byte Slot = Convert.ToByte(F[0].ToString().Split(' ')[1]);
                    WriteToSlot(Slot, CycleTime, ScaleHigh, ScaleLow);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sends one float write of class 226 member 26 to the given instance, the same member
        /// RefreshGrid shows in the cycle time column.
        /// </summary>
        private void WriteToSlot(byte SlotInstance, float CycleTime, float ScaleHigh, float ScaleLow)
        {
            // Build Write
            List<WatbusAttributes> Settings = new List<WatbusAttributes>();

            // Cycle Time
            WatbusAttributes Att = new WatbusAttributes();
            Att.ClassId = 226;
            Att.Instance = SlotInstance;
            Att.Representation = DataRepresentation.FloatingPoint;
            Att.MemberId = 26;
            Att.ValueAsFloat = CycleTime;
            Settings.Add(Att);


            // Write it off
             RmzDevice.WriteRandom(Settings);

        }

        /// <summary>
        /// The two handlers parse independently, so a bad cycle time still lets the mapping be
        /// written, and a bad mapping still lets the cycle time be written.
        /// </summary>
        private void ChangeEverythingHandler(RmzMappingForm EditForm)
        {
            ChangeMappingHandler(EditForm);
            ChangeSettingsHandler(EditForm);
        }

        /// <summary>
        /// Every result starts with the bus number and a space, which is the format
        /// ChangeMappingHandler parses back. An unknown value such as 7 gives "7 ???".
        /// </summary>
        public string BusToString(Byte Bus)
        {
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
        /// Trace: with PollIndex 0, it reads class 194 and PollIndex becomes 1. On the next call it
        /// reads class 226, PollIndex reaches 2, and it is reset to 0. If PollIndex is any other
        /// value, it is set to 0 and then incremented to 1, so that call reads only the dynamic
        /// data.
        /// </summary>
        public void GetFreshData()
        {
            RefreshDynamicData();
            if (PollIndex == 0)
                Refresh4000();
            else if (PollIndex == 1)
                Refresh8000();
            else
                PollIndex = 0;

                // Despite the indentation, this increment runs on every call, not only in the else
                // branch.
                PollIndex++;
            if (PollIndex == 2)
            {
                PollIndex = 0;
            }
        }
        /// <summary>
        /// Requests member 19 of class 224 for each instance number in the class 194 list, all in
        /// one ReadRandom call. Its completion is ignored like the others.
        /// </summary>
        private void RefreshDynamicData()
        {
            if (RmzDevice == null)
                return;
            List<AttributeId> Attributes = new List<AttributeId>();
            Attributes.Add(AttributeId.Value);

            // Build List of Instances
            List<Cmi> Instances = new List<Cmi>();
            Cmi C;

            foreach (ClassDataClass D in All4000Classes)
            {
                C = new Cmi();
                // we just want the value
                C.ClassId = 224;
                C.MemberId = 19;
                C.InstanceId = D.Instance;
                Instances.Add(C);

            }

            // A pending state read will always be interrupted because I set this off
            // every 500 ms or so
            RmzDevice.ReadRandom(Instances, Attributes, PollComplete);

        }
        /// <summary>
        /// Queues members 21, 22 and 23 of class 194 for each slot and sends them in batches. A
        /// batch goes out once more than 30 are queued, and the remainder goes at the end.
        /// </summary>
        private void Refresh4000()
        {
            if (RmzDevice == null)
                return;
            // Cmi Class we are going to use
            Cmi C;
            // Attributes we want
            List<AttributeId> Attributes = new List<AttributeId>();
            Attributes.Add(AttributeId.Value);

            // Build List of Instances
            List<Cmi> Instances = new List<Cmi>();

            foreach (ClassDataClass D in All4000Classes)
            {
                C = new Cmi();
                C.ClassId = 194;
                C.MemberId = 21;
                C.InstanceId = D.Instance;
                Instances.Add(C);

                C = new Cmi();
                C.ClassId = 194;
                C.MemberId = 22;
                C.InstanceId = D.Instance;
                Instances.Add(C);

                C = new Cmi();
                C.ClassId = 194;
                C.MemberId = 23;
                C.InstanceId = D.Instance;
                Instances.Add(C);

                // We know that this is fewer than 40, so lets not keep any items
                // older
                if (Instances.Count > 30)
                {
                    RmzDevice.ReadRandom(Instances, Attributes, PollComplete);
                    Instances = new List<Cmi>();
                }
            }

            // A pending state read will always be interrupted because I set this off
            // every 500 ms or so
            if (Instances.Count > 0) RmzDevice.ReadRandom(Instances, Attributes, PollComplete);

        }
        /// <summary>
        /// Same batching as Refresh4000, but for members 26, 24 and 25 of class 226 over the class
        /// 226 instances.
        /// </summary>
        private void Refresh8000()
        {
            if (RmzDevice == null)
                return;
            // Cmi Class we are going to use
            Cmi C;
            // Attributes we want
            List<AttributeId> Attributes = new List<AttributeId>();
            Attributes.Add(AttributeId.Value);

            // Build List of Instances
            List<Cmi> Instances = new List<Cmi>();

            foreach (ClassDataClass D in All8000Classes)
            {
                C = new Cmi();
                // we just want the value
                C.ClassId = 226;
                C.MemberId = 26;
                C.InstanceId = D.Instance;
                Instances.Add(C);

                C = new Cmi();
                // we just want the value
                C.ClassId = 226;
                C.MemberId = 24;
                C.InstanceId = D.Instance;
                Instances.Add(C);

                C = new Cmi();
                C.ClassId = 226;
                C.MemberId = 25;
                C.InstanceId = D.Instance;
                Instances.Add(C);

                // We know that this is fewer than 40, so lets not keep any items
                // older
                if (Instances.Count > 30)
                {
                    RmzDevice.ReadRandom(Instances, Attributes, PollComplete);
                    Instances = new List<Cmi>();
                }
            }

            // A pending state read will always be interrupted because I set this off
            // every 500 ms or so
            if (Instances.Count > 0) RmzDevice.ReadRandom(Instances, Attributes, PollComplete);

        }
        /// <summary>
        /// Completion callback for every ReadRandom here. It does nothing with the transaction.
        /// </summary>
        private void PollComplete(Transaction Trans)
        {
            // Eh, if we couldn't read the data there isn't much to to
        }

        /// <summary>
        /// A bus of 0, shown as "0 None", yields an empty string. Otherwise it returns the model of
        /// the first device whose zone matches, whatever its bus.
        /// </summary>
        private string FindDeviceAtZone(byte Bus, byte Zone)
        {
            if (Bus == 0)
                return "";
            DeviceClass FoundD = Devices.Find(D => D.DeviceInfo.Zone == Zone);
            if (FoundD == null) return "";
            return FoundD.DeviceInfo.ModelNumber;

        }
    }
}
