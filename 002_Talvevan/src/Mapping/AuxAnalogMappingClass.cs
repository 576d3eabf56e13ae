/*
 * Shows and edits the aux analog output slots of the first device whose model number contains
 * "RMZ", in a TreeListView that fills the given panel. A 500 ms Windows Forms timer does the work
 * on the UI thread: it finds the RMZ device, caches its class 194, 193 and 195 data lists, adds
 * one "Slot n" row per class 194 entry, copies the cached values into the rows and queues new
 * reads on the device. The k-th entry of each list always maps to the k-th row and to slot
 * instance k. Double-clicking a row opens an edit form whose save delegates write changed values
 * back through WriteRandom.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Talvevan.EZZone.Watbus;
using CommonTools;

namespace Talvevan.Mapping
{
    class AuxAnalogMappingClass
    {
        /// <summary>
        /// Panel that hosts the grid; it must be set before BuildGrid runs, because BuildGrid
        /// parents the grid to it.
        /// </summary>
        public Control ParentControl;
        public TreeListView TreeGrid;
        private int LOOP_COL;
        /// <summary>
        /// Each column index is assigned in BuildGrid in the same order the columns are added, so
        /// reordering the Add calls means updating these values too.
        /// </summary>
        private int DEV_COL;
        private int BUS_COL;
        private int ZONE_COL;
        private int INSTANCE_COL;
        private int OUTPUT_COL;
        private int ANALOG_OUT_COL;
        private int ELEC_HI_COL;
        private int ELEC_LO_COL;
        private int SCALE_HI_COL;
        private int SCALE_LO_COL;
        /// <summary>
        /// Device list searched for the RMZ device and for zone lookups; while it is null the timer
        /// does nothing.
        /// </summary>
        public List<DeviceClass> Devices;
        public DeviceClass RmzDevice;
        /// <summary>
        /// Cached member data of class 194, one entry per slot; its count decides how many rows the
        /// grid gets. The 3000 list holds class 193 and the 4001 list holds class 195.
        /// </summary>
        public List<ClassDataClass> All4000Classes;
        public List<ClassDataClass> All3000Classes;
        public List<ClassDataClass> All4001Classes;
        /// <summary>
        /// Alternates between 0 and 1 so each GetFreshData call reads either class 194 or class
        /// 195, besides the class 193 values read every time.
        /// </summary>
        public int PollIndex = 0;
        public Timer Refresher;
        /// <summary>
        /// One-based slot number whose editor opens automatically after the next grid refresh; 0
        /// means none.
        /// </summary>
        public int StartAtSlot = 0;

        /// <summary>
        /// The timer is enabled before Devices is known; ticks return early until the device list
        /// arrives through the second constructor or the public field.
        /// </summary>
        public AuxAnalogMappingClass(Panel Parent)
        {
            Refresher = new Timer();
            Refresher.Interval = 500;
            Refresher.Tick += new EventHandler(Refresher_Tick);
            Refresher.Enabled = true;

            ParentControl = Parent;
            BuildGrid();
        }
        public AuxAnalogMappingClass(Panel Parent, List<DeviceClass> DevicesList)
            : this(Parent)
        {
            Devices = DevicesList;
        }
        void Refresher_Tick(object sender, EventArgs e)
        {
            // Skipping ticks while the grid is hidden also stops all device reads for this view.
            if (TreeGrid.Visible == false) return;
            if (Devices == null) return;

            if (RmzDevice == null)
            {
                // The tick that finds the device stops here, so class caching and polling begin on
                // the next tick. If no model matches, the search runs again on every tick.
                RmzDevice = Devices.Find(D => D.DeviceInfo.ModelNumber.Contains("RMZ"));
            }
            else
            {
                if (RmzDevice == null) return;
                // Each class list is cached once it is found and non-empty. If any of the three is
                // missing or empty, the tick returns without polling and tries again 500 ms later.
                if (All4000Classes == null)
                {
                    ClassInfoClass Temp = RmzDevice.ClassesInfo.Find(C=> C.ClassId == 194);
                    if (Temp == null) return;
                    if (Temp.ClassData.Count == 0) return;
                    All4000Classes = Temp.ClassData;
                }
                if (All3000Classes == null)
                {
                    ClassInfoClass Temp = RmzDevice.ClassesInfo.Find(C => C.ClassId == 193);
                    if (Temp == null) return;
                    if (Temp.ClassData.Count == 0) return;
                    All3000Classes = Temp.ClassData;
                }
                if (All4001Classes == null)
                {
                    ClassInfoClass Temp = RmzDevice.ClassesInfo.Find(C => C.ClassId == 195);
                    if (Temp == null) return;
                    if (Temp.ClassData.Count == 0) return;
                    All4001Classes = Temp.ClassData;
                }
                // Rows are added while there are fewer nodes than class 194 entries; after that,
                // ticks refresh the grid. Any exception thrown while filling the grid is
                // discarded, and the tick still goes on to GetFreshData.
                if (TreeGrid.Nodes.Count < All4000Classes.Count) BuildSlots();

                else
                {
                    try { RefreshGrid();}catch{}
                }
                GetFreshData();
            }

        }

        private void BuildGrid()
        {
            // Once BuildGrid has run, LOOP_COL through SCALE_LO_COL match the grid's column order,
            // and the double-click handler is attached.
            TreeGrid = new TreeListView();
            TreeGrid.Tag = this;
            ContextMenuStrip NodeMenu = new ContextMenuStrip();
            NodeMenu.Items.Add("Do This Thing");
            TreeGrid.DoubleClick += new EventHandler(TreeGrid_DoubleClick);

            TreeGrid.Location = new Point(1, 1);
            TreeGrid.Name = "treeListViewHeatDig";
            TreeGrid.Size = new Size(800, 400);
            // Fill docking sizes the grid to the panel, overriding the location and size set
            // above.
            TreeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Parent = ParentControl;
            TreeGrid.Images = new ImageList();

            TreeListColumn Col1 = new TreeListColumn("treeLoop");
            Col1.Width = 75;
            Col1.Caption = "Loop";

            TreeListColumn Col2 = new TreeListColumn("treeDevice");
            Col2.Width = 130;
            Col2.Caption = "Device";

            TreeListColumn Col3 = new TreeListColumn("treeBus");
            Col3.Width = 120;
            Col3.Caption = "Bus";
            
            TreeListColumn Col4 = new TreeListColumn("treeZone");
            Col4.Width = 40;
            Col4.Caption = "Zone";
            
            TreeListColumn Col5 = new TreeListColumn("treeInstance");
            Col5.Width = 60;
            Col5.Caption = "Instance";

            TreeListColumn Col6 = new TreeListColumn("treeOutputValue");
            Col6.Width = 70;
            Col6.Caption = "User Output";

            // Added seventh, after User Output, so the Output Type column has index 6 even though
            // its variable is numbered 9.
            TreeListColumn Col9 = new TreeListColumn("treeAuxAnalog");
            Col9.Width = 90;
            Col9.Caption = "Output Type";

            TreeListColumn Col7 = new TreeListColumn("treeElecHigh");
            Col7.Width = 90;
            Col7.Caption = "Elec High";

            TreeListColumn Col8 = new TreeListColumn("treeElecLow");
            Col8.Width = 90;
            Col8.Caption = "Elec Low";

            TreeListColumn Col10 = new TreeListColumn("treeScaleHigh");
            Col10.Width = 90;
            Col10.Caption = "Scale High";

            TreeListColumn Col11 = new TreeListColumn("treeScaleLow");
            Col11.Width = 90;
            Col11.Caption = "Scale Low";

            TreeGrid.Columns.Add(Col1);
            LOOP_COL = 0;
            TreeGrid.Columns.Add(Col2);
            DEV_COL = 1;
            TreeGrid.Columns.Add(Col3);
            BUS_COL = 2;
            TreeGrid.Columns.Add(Col4);
            ZONE_COL = 3;
            TreeGrid.Columns.Add(Col5);
            INSTANCE_COL = 4;
            TreeGrid.Columns.Add(Col6);
            OUTPUT_COL = 5;
            TreeGrid.Columns.Add(Col9);
            ANALOG_OUT_COL = 6;
            TreeGrid.Columns.Add(Col7);
            ELEC_HI_COL = 7;
            TreeGrid.Columns.Add(Col8);
            ELEC_LO_COL = 8;
            TreeGrid.Columns.Add(Col10);
            SCALE_HI_COL = 9;
            TreeGrid.Columns.Add(Col11);
            SCALE_LO_COL = 10;

        }

        /// <summary>
        /// Copies the focused row's displayed strings into a new edit form and hands it four save
        /// delegates. The form gets the focused node and the current multi-selection, which the
        /// handlers below read back.
        /// </summary>
        void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            if (TreeGrid.FocusedNode == null) return;

            Node GridNode = TreeGrid.FocusedNode;
            // Row text is "Slot n", so the second word is the slot number, e.g. "Slot 4" gives 4.
            String[] Words = GridNode[0].ToString().Split(' ');
            int SlotInstance = Int32.Parse(Words[1]);

            RmzAuxAnalogMappingForm EditForm = new RmzAuxAnalogMappingForm();
            EditForm.Devices = Devices;
            EditForm.RmzDevice = RmzDevice;
            EditForm.NodeList = TreeGrid.NodesSelection;
            EditForm.labelConfigurationItem.Text = "Aux Analog Output";
            EditForm.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
            EditForm.labelSlot.Text = GridNode[LOOP_COL].ToString();
            EditForm.comboBoxBus.Text = GridNode[BUS_COL].ToString();
            EditForm.textBoxZone.Text = GridNode[ZONE_COL].ToString();
            EditForm.textBoxInstance.Text = GridNode[INSTANCE_COL].ToString();
            // The shown text keeps its leading number, e.g. "1 Volts", which WriteToSlot parses
            // back from the form's combo box.
            EditForm.comboBoxAoutType.Text = GridNode[ANALOG_OUT_COL].ToString();
            EditForm.textBoxElectricalHigh.Text = GridNode[ELEC_HI_COL].ToString();
            EditForm.textBoxElectricalLow.Text = GridNode[ELEC_LO_COL].ToString();
            EditForm.textBoxAoutProcessHigh.Text = GridNode[SCALE_HI_COL].ToString();
            EditForm.textBoxAoutProcessLow.Text = GridNode[SCALE_LO_COL].ToString();
            EditForm.SelectedNode = TreeGrid.FocusedNode;
            EditForm.NodeList = TreeGrid.NodesSelection;
            EditForm.SaveMapping = new RmzMappingForm.ChangesCompleteDelegate(ChangeMappingHandler);
            EditForm.SaveSettings = new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsHandler);
            EditForm.SaveSettingsToAll = new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsToAllHandler);
            EditForm.SaveEverything = new RmzMappingForm.ChangesCompleteDelegate(ChangeEverythingHandler);
            // BuildBrowser is called after all fields and delegates are set and before the form is
            // shown.
            EditForm.BuildBrowser();
            EditForm.Show();
        }

        /// <summary>
        /// Adds rows named "Slot 1", "Slot 2" and so on until there is one per class 194 entry,
        /// then queues reads for all three classes. With 8 entries and 0 rows, it adds Slot 1 to
        /// Slot 8.
        /// </summary>
        public void BuildSlots()
        {
            if (TreeGrid == null) BuildGrid();
            if (All4000Classes == null) return;
            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {
                // The name uses the current count plus one, so row k is always "Slot k", and the
                // handlers use that number as the slot instance.
                Node N = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
            }
            RefreshDynamicData();
            Refresh4000();
            Refresh4001();
        }
        /// <summary>
        /// Fills rows by position in three passes, one per cached list, each starting again at the
        /// first node and moving on with NextSibling. Values come from the cached ClassData
        /// entries, not from the read results.
        /// </summary>
        public void RefreshGrid()
        {
            Node N;
            N = TreeGrid.Nodes.FirstNode;
            ClassDataClass Data;
            byte Bus;
            foreach (ClassDataClass SlotData in All4000Classes)
            {
                Data = SlotData;

                // Member 62 is the bus byte; it feeds both the device lookup and the bus text.
                // Member 63 is the zone and member 64 the instance.
                Bus = Data.FindMember(62).Value.Byte;
                N[DEV_COL] = FindDeviceAtZone(Bus, Data.FindMember(63).Value.Byte);
                N[BUS_COL] = BusToString(Bus);
                N[ZONE_COL] = Data.FindMember(63).Value.String;
                N[INSTANCE_COL] = Data.FindMember(64).Value.String;

                N = N.NextSibling;
            }

            N = TreeGrid.Nodes.FirstNode;

            foreach (ClassDataClass SlotData3000 in All3000Classes)
            {
                Data = SlotData3000;
                // Member 20 of class 193 is shown as a float with two decimals, e.g. 12.3456 is
                // shown as "12.35".
                N[OUTPUT_COL] = Data.FindMember(20).Value.Float.ToString("F2");

                N = N.NextSibling;
            }

            N = TreeGrid.Nodes.FirstNode;

            foreach (ClassDataClass SlotData in All4001Classes)
            {
                Data = SlotData;

                // Members of class 195: 40 is the output type, 43 and 44 the electrical high and
                // low, 41 and 42 the scale high and low.
                N[ANALOG_OUT_COL] = OutputTypeToString(Data.FindMember(40).Value.Byte);
                N[ELEC_HI_COL] = Data.FindMember(43).Value.String;
                N[ELEC_LO_COL] = Data.FindMember(44).Value.String;
                N[SCALE_HI_COL] = Data.FindMember(41).Value.String;
                N[SCALE_LO_COL] = Data.FindMember(42).Value.String;

                N = N.NextSibling;
            }
            TreeGrid.Refresh();

            // Opens the editor once for a slot chosen beforehand. StartAtSlot 3 focuses and
            // selects Nodes[2] ("Slot 3"), runs the double-click handler, then resets to 0 so
            // later refreshes don't reopen it.
            if (StartAtSlot > 0)
            {
                TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
                TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
                TreeGrid_DoubleClick(TreeGrid, null);
                StartAtSlot = 0;
            }
        }
        /// <summary>
        /// The numeric prefix lets WriteToSlot parse the type back from the first word. For "???",
        /// Convert.ToByte fails and WriteToSlot shows its parse message instead of writing.
        /// </summary>
        string OutputTypeToString(byte Type)
        {
            switch (Type)
            {
                case 0:
                    return "0 Milliamps";
                case 1:
                    return "1 Volts";
                default:
                    return "???";
            }
        }
       

        /// <summary>
        /// Writes zone, instance and bus for the focused slot as three unsigned 8-bit members of
        /// class 194 in one WriteRandom call. Any parse failure returns silently with nothing
        /// written. A value above 255, such as zone "300", throws an overflow and is handled the
        /// same way.
        /// </summary>
        void ChangeMappingHandler(RmzMappingForm EditForm)
        {
            byte SlotInstance, Bus, Zone, Instance;
            WatbusAttributes Item;
            List<WatbusAttributes> WriteList = new List<WatbusAttributes>();
            try
            {
                String[] Words = EditForm.comboBoxBus.Text.Split(' ');
                // Only the leading number of the bus text is used, e.g. "3 Modbus" gives 3.
                Bus = Convert.ToByte(Words[0]);

                Zone = Convert.ToByte(EditForm.textBoxZone.Text);
                Instance = Convert.ToByte(EditForm.textBoxInstance.Text);
            }
            catch (Exception)
            {
                return;
            }

            // The slot instance comes from the form's SelectedNode text "Slot n", not from the
            // values being written.
            String SlotString = EditForm.SelectedNode[0].ToString();
            String[] NodeWords = SlotString.Split(' ');
            SlotInstance = Convert.ToByte(NodeWords[1]);
            Item = new WatbusAttributes();
            Item.ClassId = 194;
            Item.Instance = SlotInstance;
            Item.Representation = DataRepresentation.Unsigned8Bit;
            Item.MemberId = 63;
            Item.ValueAsLong = Zone;
            WriteList.Add(Item);

            Item = new WatbusAttributes();
            Item.ClassId = 194;
            Item.Instance = SlotInstance;
            Item.Representation = DataRepresentation.Unsigned8Bit;
            Item.MemberId = 64;
            Item.ValueAsLong = Instance;
            WriteList.Add(Item);

            Item = new WatbusAttributes();
            Item.ClassId = 194;
            Item.Instance = SlotInstance;
            Item.Representation = DataRepresentation.Unsigned8Bit;
            Item.MemberId = 62;
            Item.ValueAsLong = Bus;
            WriteList.Add(Item);

            this.RmzDevice.WriteRandom(WriteList);
        }

        /// <summary>
        /// Applies the form's output settings to the focused slot only.
        /// </summary>
        void ChangeSettingsHandler(RmzMappingForm EditForm)
        {
            String SlotString = EditForm.SelectedNode[0].ToString();
            String[] NodeWords = SlotString.Split(' ');
            byte SlotInstance = Convert.ToByte(NodeWords[1]);
            WriteToSlot(SlotInstance, EditForm);
        }
        /// <summary>
        /// Applies the same form values to every selected row, one WriteRandom per slot. Because
        /// each call parses the form again, bad input shows the parse message once per selected
        /// slot.
        /// </summary>
        void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
        {
            foreach (Node SelectedNode in TreeGrid.NodesSelection)
            {
                String SlotString = SelectedNode[0].ToString();
                String[] NodeWords = SlotString.Split(' ');
                byte SlotInstance = Convert.ToByte(NodeWords[1]);
                WriteToSlot(SlotInstance, EditForm);
            }
        }
        /// <summary>
        /// Parses the output type and four floats from the form, then writes all five class 195
        /// members for one slot in a single WriteRandom call. If any field fails to parse, a
        /// message box is shown and nothing is written for that slot.
        /// </summary>
        void WriteToSlot(byte SlotInstance, RmzMappingForm EditForm)
        {
            WatbusAttributes Item;
            List<WatbusAttributes> WriteList = new List<WatbusAttributes>();

            byte AoutType;
            float ElecHigh, ElecLow, ScaleHigh, ScaleLow;
            try
            {
                // The output type is the first word of the combo text, e.g. "0 Milliamps" gives 0.
                AoutType = Convert.ToByte(EditForm.comboBoxAoutType.Text.Split(' ')[0]);
                ScaleHigh = Convert.ToSingle(EditForm.textBoxAoutProcessHigh.Text);
                ScaleLow = Convert.ToSingle(EditForm.textBoxAoutProcessLow.Text);
                ElecHigh = Convert.ToSingle(EditForm.textBoxElectricalHigh.Text);
                ElecLow = Convert.ToSingle(EditForm.textBoxElectricalLow.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Aout EditForm parse");
                return;
            }




            Item = new WatbusAttributes();
            Item.ClassId = 195;
            Item.Instance = SlotInstance;
            Item.Representation = DataRepresentation.Unsigned8Bit;
            Item.MemberId = 40;
            Item.ValueAsLong = AoutType;
            WriteList.Add(Item);

            Item = new WatbusAttributes();
            Item.ClassId = 195;
            Item.Instance = SlotInstance;
            Item.Representation = DataRepresentation.FloatingPoint;
            Item.MemberId = 43;
            Item.ValueAsFloat = ElecHigh;
            WriteList.Add(Item);

            Item = new WatbusAttributes();
            Item.ClassId = 195;
            Item.Instance = SlotInstance;
            Item.Representation = DataRepresentation.FloatingPoint;
            Item.MemberId = 44;
            Item.ValueAsFloat = ElecLow;
            WriteList.Add(Item);

            Item = new WatbusAttributes();
            Item.ClassId = 195;
            Item.Instance = SlotInstance;
            Item.Representation = DataRepresentation.FloatingPoint;
            Item.MemberId = 41;
            Item.ValueAsFloat = ScaleHigh;
            WriteList.Add(Item);

            Item = new WatbusAttributes();
            Item.ClassId = 195;
            Item.Instance = SlotInstance;
            Item.Representation = DataRepresentation.FloatingPoint;
            Item.MemberId = 42;
            Item.ValueAsFloat = ScaleLow;
            WriteList.Add(Item);

            this.RmzDevice.WriteRandom(WriteList);
        }
        /// <summary>
        /// Writes the mapping first, then the settings, both for the focused slot only. A mapping
        /// parse failure returns silently without stopping the settings write.
        /// </summary>
        void ChangeEverythingHandler(RmzMappingForm EditForm)
        {
            ChangeMappingHandler(EditForm);
            ChangeSettingsHandler(EditForm);
        }


        /// <summary>
        /// Each text starts with the bus number so ChangeMappingHandler can parse it back; an
        /// unknown value keeps its number, e.g. 7 becomes "7 ???".
        /// </summary>
        public string BusToString(byte Bus)
        {
            switch (Bus)
            {
                case 0: return "0 None";
                case 1: return "1 Backplane";
                case 2: return "2 Legacy Watbus";
                case 3: return "3 Modbus";
                case 4: return "4 Optical Card";
                default: return Bus.ToString() + " ???";
            }
        }
        /// <summary>
        /// With PollIndex 0 it reads class 194 and moves to 1; with 1 it reads class 195, moves to
        /// 2 and wraps to 0. Any other value is reset to 0, then incremented to 1, so that call
        /// reads neither class.
        /// </summary>
        public void GetFreshData()
        {
            RefreshDynamicData();

            if (this.PollIndex == 0) Refresh4000();
            else if (PollIndex == 1) Refresh4001();
            else PollIndex = 0;
            this.PollIndex++;
            if (this.PollIndex == 2) PollIndex = 0;
        }
        /// <summary>
        /// Queues one read of class 193 member 20 per slot in a single request, using the instance
        /// numbers of the class 194 entries.
        /// </summary>
        private void RefreshDynamicData()
        {
            if (this.RmzDevice == null) return;
            List<AttributeId> AttributesToRead = new List<AttributeId>();
            AttributesToRead.Add(AttributeId.Value);
            List<Cmi> ReadCmiList = new List<Cmi>();
            foreach (ClassDataClass SlotData in All4000Classes)
            {
                Cmi NewCmi = new Cmi();
                NewCmi.ClassId = 193;
                NewCmi.MemberId = 20;
                NewCmi.InstanceId = SlotData.Instance;
                ReadCmiList.Add(NewCmi);
            }
            this.RmzDevice.ReadRandom(ReadCmiList, AttributesToRead, PollComplete);
        }
        /// <summary>
        /// Queues bus, zone and instance reads for every slot, three per slot. A batch is sent once
        /// it holds more than 30 items, so with 16 slots the first request carries 11 slots (33
        /// items) and the final one the other 5 (15 items).
        /// </summary>
        private void Refresh4000()
        {
            if (this.RmzDevice == null) return;
            List<AttributeId> AttributesToRead = new List<AttributeId>();
            AttributesToRead.Add(AttributeId.Value);

            List<Cmi> ReadCmiList = new List<Cmi>();
            foreach (ClassDataClass SlotData in All4000Classes)
            {
                Cmi NewCmi = new Cmi();
                NewCmi.ClassId = 194;
                NewCmi.MemberId = 62;
                NewCmi.InstanceId = SlotData.Instance;
                ReadCmiList.Add(NewCmi);

                NewCmi = new Cmi();
                NewCmi.ClassId = 194;
                NewCmi.MemberId = 63;
                NewCmi.InstanceId = SlotData.Instance;
                ReadCmiList.Add(NewCmi);

                NewCmi = new Cmi();
                NewCmi.ClassId = 194;
                NewCmi.MemberId = 64;
                NewCmi.InstanceId = SlotData.Instance;
                ReadCmiList.Add(NewCmi);

                if (ReadCmiList.Count > 30)
                {
                    this.RmzDevice.ReadRandom(ReadCmiList, AttributesToRead, PollComplete);
                    ReadCmiList = new List<Cmi>();
                }
            }
            // Sends whatever is left; nothing is sent when the loop ended right after a flush or
            // the list is empty.
            if (ReadCmiList.Count > 0) this.RmzDevice.ReadRandom(ReadCmiList, AttributesToRead, PollComplete);
        }
        /// <summary>
        /// Same batching for the five class 195 members: a batch goes out once it passes 30 items,
        /// i.e. after 7 slots (35 items), with the rest sent at the end.
        /// </summary>
        private void Refresh4001()
        {
            if (this.RmzDevice == null) return;
            List<AttributeId> AttributesToRead = new List<AttributeId>();
            AttributesToRead.Add(AttributeId.Value);

            List<Cmi> ReadCmiList = new List<Cmi>();
            foreach (ClassDataClass SlotData in All4001Classes)
            {
                Cmi NewCmi = new Cmi();
                NewCmi.ClassId = 195;
                NewCmi.MemberId = 40;
                NewCmi.InstanceId = SlotData.Instance;
                ReadCmiList.Add(NewCmi);

                NewCmi = new Cmi();
                NewCmi.ClassId = 195;
                NewCmi.MemberId = 43;
                NewCmi.InstanceId = SlotData.Instance;
                ReadCmiList.Add(NewCmi);

                NewCmi = new Cmi();
                NewCmi.ClassId = 195;
                NewCmi.MemberId = 44;
                NewCmi.InstanceId = SlotData.Instance;
                ReadCmiList.Add(NewCmi);

                NewCmi = new Cmi();
                NewCmi.ClassId = 195;
                NewCmi.MemberId = 41;
                NewCmi.InstanceId = SlotData.Instance;
                ReadCmiList.Add(NewCmi);

                NewCmi = new Cmi();
                NewCmi.ClassId = 195;
                NewCmi.MemberId = 42;
                NewCmi.InstanceId = SlotData.Instance;
                ReadCmiList.Add(NewCmi);

                if (ReadCmiList.Count > 30)
                {
                    this.RmzDevice.ReadRandom(ReadCmiList, AttributesToRead, PollComplete);
                    ReadCmiList = new List<Cmi>();
                }
            }
            if (ReadCmiList.Count > 0) this.RmzDevice.ReadRandom(ReadCmiList, AttributesToRead, PollComplete);
        }
        /// <summary>
        /// Completion callback passed to every ReadRandom request in this class.
        /// </summary>
        void PollComplete(Transaction Trans)
        {
        }

        /// <summary>
        /// Bus 0 gives an empty cell. Otherwise it returns the model number of the first device
        /// whose zone matches, whatever bus that device is on, or an empty string if none matches.
        /// </summary>
        String FindDeviceAtZone(byte Bus, byte Zone)
        {
            if (Bus == 0) return "";
            DeviceClass FoundDevice = Devices.Find(D=>D.DeviceInfo.Zone == Zone);
            if (FoundDevice == null) return "";
            return FoundDevice.DeviceInfo.ModelNumber;
        }

    }
    
}
