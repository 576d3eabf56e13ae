/*
 * Shows one grid row per slot of the RMZ device's class 0xC2 mapping data, next to the live output
 * value from class 0xE0 and the output type and limits from class 0xC3, and writes edits back to
 * the device. A 500 ms timer drives everything: it finds the device, caches the three ClassData
 * lists, creates the slot rows once, then on each later tick copies cached values into the grid
 * and queues fresh reads. Rows are paired with list entries by position, while writes use the
 * number in a row's "Slot N" label as the instance. Double-clicking a row opens an editor whose
 * save callbacks parse its text fields and send grouped writes to the device.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using CommonTools;

namespace Talvevan.Mapping
{
    class HeatAnalogMappingClass
    {
        public Control ParentControl;
        public TreeListView TreeGrid;
        /// <summary>
        /// Stays null until the second constructor or a caller sets it; each tick returns early
        /// while it is null.
        /// </summary>
        public List<DeviceClass> Devices;
        public DeviceClass RmzDevice;
        /// <summary>
        /// Cached once from the RMZ device's class 0xC2 data and never replaced, so its count fixes
        /// how many slot rows exist.
        /// </summary>
        public List<ClassDataClass> All4000Classes;
        public List<ClassDataClass> All6000Classes;
        public List<ClassDataClass> All4001Classes;
        public Timer Refresher;
        /// <summary>
        /// Column positions assigned in BuildGrid in the order the columns are added; node cells
        /// are indexed by these.
        /// </summary>
        int LOOP_COL, DEV_COL, BUS_COL, ZONE_COL, INSTANCE_COL, OUTPUT_COL, ANALOG_HEAT_COL, ELEC_HI_COL, ELEC_LO_COL;
        /// <summary>
        /// Chooses which configuration read GetFreshData queues on the next tick: 0 reads class
        /// 0xC2, 1 reads class 0xC3.
        /// </summary>
        public int PollIndex=0;
        /// <summary>
        /// One-based slot to focus and open in the editor on the next full refresh; 0 means none.
        /// </summary>
        public int StartAtSlot = 0;

        public HeatAnalogMappingClass(Panel Parent)
        {
            // A WinForms timer ticks on the UI thread, so it cannot fire before this constructor
            // has finished building the grid.
            Refresher = new Timer();
            Refresher.Interval = 500;
            Refresher.Tick += Refresher_Tick;
            Refresher.Enabled = true;
            ParentControl = Parent;
            BuildGrid();
        }

        public HeatAnalogMappingClass(Panel Parent, List<DeviceClass> DevicesList)
            : this(Parent)
        {
            Devices = DevicesList;
        }

        /// <summary>
        /// Each early return leaves the work to a later tick. One tick locates the device, later
        /// ticks cache the class lists, and only once all three are present and non-empty does the
        /// grid get built or refreshed.
        /// </summary>
        void Refresher_Tick(object sender, System.EventArgs e)
        {
            if (!TreeGrid.Visible) return;
            if (Devices == null) return;
            if (RmzDevice == null)
            {
                // Picks the first device whose model number contains "RMZ"; the return makes class
                // lookup wait for the next tick.
                RmzDevice = Devices.Find(D => D.DeviceInfo.ModelNumber.Contains("RMZ"));
                return;
            }
            if (RmzDevice == null) return;
            if (All4000Classes == null)
            {
                ClassInfoClass CI = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0xC2);
                if (CI== null || CI.ClassData.Count ==0) return;
                All4000Classes = CI.ClassData;
            }
            if (All6000Classes == null)
            {
                ClassInfoClass CI = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0xE0);
                if (CI== null || CI.ClassData.Count ==0) return;
                All6000Classes = CI.ClassData;
            }
            if (All4001Classes == null)
            {
                ClassInfoClass CI = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0xC3);
                if (CI== null || CI.ClassData.Count ==0) return;
                All4001Classes = CI.ClassData;
            }
            // Rows are created only while fewer nodes exist than 0xC2 entries; after that every
            // tick refreshes instead.
            if (TreeGrid.Nodes.Count < All4000Classes.Count) BuildSlots();
            else
            {
                try
                {
                    // Any exception from RefreshGrid, such as a list longer than the node chain,
                    // is swallowed here so the timer keeps running.
                    RefreshGrid();
                }
                catch {}
            }
            GetFreshData();
        }

        void BuildGrid()
        {
            TreeGrid = new TreeListView();
            TreeGrid.Tag = this;
            ContextMenuStrip O = new ContextMenuStrip();
            O.Items.Add("Do This Thing");
            TreeGrid.DoubleClick += TreeGrid_DoubleClick;
            TreeGrid.Location = new System.Drawing.Point(1, 1);
            TreeGrid.Name = "treeListViewHeatDig";
            TreeGrid.Size = new System.Drawing.Size(800, 400);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Parent = ParentControl;
            TreeGrid.Images = new ImageList();

            // Columns are added later in this order, which must match the *_COL indexes set beside
            // each Add.
            TreeListColumn CL = new TreeListColumn("treeLoop");
            CL.Width = 75;
            CL.Caption = "Loop";

            TreeListColumn CD = new TreeListColumn("treeDevice");
            CD.Width = 130;
            CD.Caption = "Device";

            TreeListColumn CB = new TreeListColumn("treeBus");
            CB.Width = 120;
            CB.Caption = "Bus";

            TreeListColumn CZ = new TreeListColumn("treeZone");
            CZ.Width = 40;
            CZ.Caption = "Zone";

            TreeListColumn CI = new TreeListColumn("treeInstance");
            CI.Width = 60;
            CI.Caption = "Instance";

            TreeListColumn CV = new TreeListColumn("treeOutputValue");
            CV.Width = 70;
            CV.Caption = "% Output";

            TreeListColumn CH = new TreeListColumn("treeAnalogHeat");
            CH.Width = 90;
            CH.Caption = "Output Type";

            TreeListColumn CE = new TreeListColumn("treeScaleHigh");
            CE.Width = 90;
            CE.Caption = "Scale High";

            TreeListColumn CF = new TreeListColumn("treeScaleLow");
            CF.Width = 90;
            CF.Caption = "Scale Low";

            TreeGrid.Columns.Add(CL); LOOP_COL = 0;
            TreeGrid.Columns.Add(CD); DEV_COL = 1;
            TreeGrid.Columns.Add(CB); BUS_COL = 2;
            TreeGrid.Columns.Add(CZ); ZONE_COL = 3;
            TreeGrid.Columns.Add(CI); INSTANCE_COL = 4;
            TreeGrid.Columns.Add(CV); OUTPUT_COL = 5;
            TreeGrid.Columns.Add(CH); ANALOG_HEAT_COL = 6;
            TreeGrid.Columns.Add(CE); ELEC_HI_COL = 7;
            TreeGrid.Columns.Add(CF); ELEC_LO_COL = 8;
        }

        void TreeGrid_DoubleClick(object sender, System.EventArgs e)
        {
            if (TreeGrid.FocusedNode == null) return;
            Node N = TreeGrid.FocusedNode;
            // Expects the first cell to read like "Slot 3", as BuildSlots creates it; int.Parse
            // throws on any other form.
            string[] Parts = N[0].ToString().Split(' ');
            int Slot = int.Parse(Parts[1]);
            RmzHeatAnalogMappingForm Edit = new RmzHeatAnalogMappingForm();
            Edit.Devices = Devices;
            Edit.RmzDevice = RmzDevice;
            Edit.NodeList = TreeGrid.NodesSelection;
            Edit.labelConfigurationItem.Text = "Heat Analog Output";
            Edit.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
            Edit.labelSlot.Text = N[LOOP_COL].ToString();
            Edit.comboBoxBus.Text = N[BUS_COL].ToString();
            Edit.textBoxZone.Text = N[ZONE_COL].ToString();
            Edit.textBoxInstance.Text = N[INSTANCE_COL].ToString();
            // Cell texts such as "1 Volts" or "3 Modbus" go into the combo boxes unchanged, and
            // the save handlers later read back only the number before the first space.
            Edit.comboBoxAoutType.Text = N[ANALOG_HEAT_COL].ToString();
            Edit.textBoxElectricalHigh.Text = N[ELEC_HI_COL].ToString();
            Edit.textBoxElectricalLow.Text = N[ELEC_LO_COL].ToString();
            Edit.textBoxScaleHigh.Visible = false;
            Edit.textBoxScaleLow.Visible = false;
            Edit.SelectedNode = TreeGrid.FocusedNode;
            Edit.NodeList = TreeGrid.NodesSelection;
            // The form calls these back on save; each reads the form's fields and writes to
            // RmzDevice.
            Edit.SaveMapping = ChangeMappingHandler;
            Edit.SaveSettings = ChangeSettingsHandler;
            Edit.SaveSettingsToAll = ChangeSettingsToAllHandler;
            Edit.SaveEverything = ChangeEverythingHandler;
            Edit.BuildBrowser();
            Edit.Show();
        }

        #region Build Product Page

        public void BuildSlots()
        {
            // Adds rows named "Slot 1", "Slot 2" and so on until there is one per 0xC2 entry; with
            // 8 entries the last row is "Slot 8". It then queues reads of all three classes at
            // once rather than waiting for the alternating poll.
            if (TreeGrid == null) BuildGrid();
            if (All4000Classes == null) return;
            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {
                Node N = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
            }
            RefreshDynamicData();
            Refresh4000();
            Refresh4001();
        }

        public void RefreshGrid()
        {
            // Walks the node chain in step with each list, so entry i lands in row i; a list
            // longer than the row count reaches a null sibling and throws.
            Node N = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass CD in All4000Classes)
            {
                // Member 0x18 is read as the bus and 0x19 as the zone; both feed FindDeviceAtZone
                // and the bus label.
                byte Bus = CD.FindMember(0x18).Value.Byte;
                byte Zone = CD.FindMember(0x19).Value.Byte;
                N[DEV_COL] = FindDeviceAtZone(Bus, Zone);
                N[BUS_COL] = BusToString(Bus);
                N[ZONE_COL] = CD.FindMember(0x19).Value.String;
                N[INSTANCE_COL] = CD.FindMember(0x1A).Value.String;
                N = N.NextSibling;
            }
            N = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass CD in All6000Classes)
            {
                // Member 0x13 of class 0xE0 is shown with two decimals, for example 42.5 becomes
                // "42.50".
                N[OUTPUT_COL] = CD.FindMember(0x13).Value.Float.ToString("F2");
                N = N.NextSibling;
            }
            N = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass CD in All4001Classes)
            {
                N[ANALOG_HEAT_COL] = OutputTypeToString(CD.FindMember(0x22).Value.Byte);
                N[ELEC_HI_COL] = CD.FindMember(0x23).Value.String;
                N[ELEC_LO_COL] = CD.FindMember(0x24).Value.String;
                N = N.NextSibling;
            }
            TreeGrid.Refresh();
            // StartAtSlot is one-based: 3 focuses Nodes[2], the "Slot 3" row, selects it, opens
            // the editor as a double-click would, and is then cleared so this happens only once.
            if (StartAtSlot > 0)
            {
                TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
                TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
                TreeGrid_DoubleClick(TreeGrid, null);
                StartAtSlot = 0;
            }
        }
        /// <summary>
        /// The leading digit is what WriteToSlot parses back as the type byte; "???" fails that
        /// parse and makes the write return without sending.
        /// </summary>
        string OutputTypeToString(byte Type)
        {
            switch (Type)
            {
            case 0: return "0 Milliamps";
            case 1: return "1 Volts";
            }
            return "???";
        }

        #endregion
        #region Grid Change Handlers

        /// <summary>
        /// Parse failures, including values over 255 such as zone "300", end the method before
        /// anything is written. The slot instance comes from the selected row's "Slot N" label, so
        /// changing member 0x1A does not change which instance is written.
        /// </summary>
        void ChangeMappingHandler(RmzMappingForm EditForm)
        {
            byte Instance, Bus, Zone, NewInstance;
            try
            {
                Bus = System.Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
                Zone = System.Convert.ToByte(EditForm.textBoxZone.Text);
                NewInstance = System.Convert.ToByte(EditForm.textBoxInstance.Text);
            }
            catch (System.Exception) { return; }
            // This parse sits outside the try, so a label not shaped like "Slot N" throws to the
            // form.
            Instance = System.Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);
            WatbusAttributes WA;
            List<WatbusAttributes> WARs = new List<WatbusAttributes>();
            WA = new WatbusAttributes();
            WA.ClassId = 0xc2;
            WA.Instance = Instance;
            WA.Representation = DataRepresentation.Unsigned8Bit;
            WA.MemberId = 0x19;
            WA.ValueAsLong = Zone;

            WARs.Add(WA);
            WA = new WatbusAttributes();
            WA.ClassId = 0xc2;
            WA.Instance = Instance;
            WA.Representation = DataRepresentation.Unsigned8Bit;
            WA.MemberId = 0x1a;
            WA.ValueAsLong = NewInstance;

            WARs.Add(WA);
            WA = new WatbusAttributes();
            WA.ClassId = 0xc2;
            WA.Instance = Instance;
            WA.Representation = DataRepresentation.Unsigned8Bit;
            WA.MemberId = 0x18;
            WA.ValueAsLong = Bus;
            WARs.Add(WA);
            // All three 0xC2 members for the slot go to the device in one WriteRandom call.
            RmzDevice.WriteRandom(WARs);

        }

        void ChangeSettingsHandler(RmzMappingForm EditForm)
        {

            byte Instance = System.Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);
            WriteToSlot(Instance, EditForm);
        }

        /// <summary>
        /// Re-parses the form once per selected row, so bad input skips every row without writing.
        /// </summary>
        void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
        {
            foreach (Node N in TreeGrid.NodesSelection)
            {
                byte Instance = System.Convert.ToByte(N[0].ToString().Split(' ')[1]);
                WriteToSlot(Instance, EditForm);
            }
        }

        void WriteToSlot(byte SlotInstance, RmzMappingForm EditForm)
        {
            byte Type;
            float High, Low;
            try
            {
                // Takes the number before the first space, so "0 Milliamps" gives type 0; High and
                // Low are parsed with the current culture's number format.
                Type = System.Convert.ToByte(EditForm.comboBoxAoutType.Text.Split(' ')[0]);
                High = System.Convert.ToSingle(EditForm.textBoxElectricalHigh.Text);
                Low = System.Convert.ToSingle(EditForm.textBoxElectricalLow.Text);
            }
            catch (System.Exception) { return; }
            WatbusAttributes WA;
            List<WatbusAttributes> WARs = new List<WatbusAttributes>();
            WA = new WatbusAttributes();
            WA.ClassId = 0xc3;
            WA.Instance = SlotInstance;
            WA.Representation = DataRepresentation.Unsigned8Bit;
            WA.MemberId = 0x22;
            WA.ValueAsLong = Type;
            WARs.Add(WA);

            WA = new WatbusAttributes();
            WA.ClassId = 0xc3;
            WA.Instance = SlotInstance;
            WA.Representation = DataRepresentation.FloatingPoint;
            WA.MemberId = 0x23;
            WA.ValueAsFloat = High;
            WARs.Add(WA);

            WA = new WatbusAttributes();
            WA.ClassId = 0xc3;
            WA.Instance = SlotInstance;
            WA.Representation = DataRepresentation.FloatingPoint;
            WA.MemberId = 0x24;
            WA.ValueAsFloat = Low;
            WARs.Add(WA);

            // One WriteRandom carries the type byte and both float limits for the slot.
            RmzDevice.WriteRandom(WARs);
        }

        void ChangeEverythingHandler(RmzMappingForm EditForm)
        {
            // Sends two separate writes, mapping first; each parses its own fields and may return
            // on bad input independently.
            ChangeMappingHandler(EditForm);
            ChangeSettingsHandler(EditForm);
        }
        #endregion

        /// <summary>
        /// The leading number round-trips through ChangeMappingHandler, which parses the text
        /// before the first space; an unknown bus 7 shows as "7 ???" and still parses back to 7.
        /// </summary>
        public string BusToString(byte Bus)
        {
            switch (Bus)
            {
            case 0:
                return "0 None";
            case 1:
                return "1 Backplane";
            case 2:
                return "2 Legacy Watbus";
            case 3:
                return "3 Modbus";
            case 4:
                return "4 Optical Card";
            default:
                return Bus.ToString() + " ???";
            }
        }

        #region Data Retrieval

        /// <summary>
        /// The output value is read every tick, while the two configuration classes alternate:
        /// PollIndex 0 reads 0xC2 and becomes 1, and 1 reads 0xC3 and wraps to 0. Any other value
        /// is reset, incremented to 1, and reads nothing that tick.
        /// </summary>
        public void GetFreshData()
        {
            RefreshDynamicData();
            if (PollIndex == 0) Refresh4000();
            else if (PollIndex == 1) Refresh4001();
            else PollIndex = 0;
            PollIndex++;
            if (PollIndex == 2) PollIndex = 0;
        }

        /// <summary>
        /// Sends one unbatched request with a 0xE0 member 0x13 entry per instance listed in the
        /// 0xC2 data.
        /// </summary>
        void RefreshDynamicData()
        {
            if (RmzDevice == null) return;
            List<AttributeId> Attrs = new List<AttributeId>();
            Attrs.Add(AttributeId.Value);
            List<Cmi> CMIs = new List<Cmi>();
            Cmi CMI;
            foreach (ClassDataClass CD in All4000Classes)
            {
                CMI = new Cmi();
                CMI.ClassId = 0xe0;
                CMI.MemberId = 0x13;
                CMI.InstanceId = CD.Instance;
                CMIs.Add(CMI);
            }
            RmzDevice.ReadRandom(CMIs, Attrs, PollComplete);
        }

        void Refresh4000()
        {
            if (RmzDevice == null) return;
            List<AttributeId> Attrs = new List<AttributeId>();
            Attrs.Add(AttributeId.Value);
            List<Cmi> CMIs = new List<Cmi>();
            Cmi CMI;
            foreach (ClassDataClass CD in All4000Classes)
            {
                CMI = new Cmi();
                CMI.ClassId = 0xc2;
                CMI.MemberId = 0x18;
                CMI.InstanceId = CD.Instance;
                CMIs.Add(CMI);
                CMI = new Cmi();
                CMI.ClassId = 0xc2;
                CMI.MemberId = 0x19;
                CMI.InstanceId = CD.Instance;
                CMIs.Add(CMI);
                CMI = new Cmi();
                CMI.ClassId = 0xc2;
                CMI.MemberId = 0x1a;
                CMI.InstanceId = CD.Instance;
                CMIs.Add(CMI);
                // The check runs after each group of three, so a batch is sent at 33 entries,
                // after 11 slots; with 16 slots that is one request of 33 and a final one of 15.
                if (CMIs.Count > 30)
                {
                    RmzDevice.ReadRandom(CMIs, Attrs, PollComplete);
                    CMIs = new List<Cmi>();
                }
            }
            // Flushes the remainder, skipping an empty request when the slot count is a multiple
            // of 11.
            if (CMIs.Count > 0) RmzDevice.ReadRandom(CMIs, Attrs, PollComplete);
        }

        void Refresh4001()
        {
            if (RmzDevice == null) return;
            List<AttributeId> Attrs = new List<AttributeId>();
            Attrs.Add(AttributeId.Value);
            List<Cmi> CMIs = new List<Cmi>();
            Cmi CMI;
            foreach (ClassDataClass CD in All4001Classes)
            {
                CMI = new Cmi();
                CMI.ClassId = 0xc3;
                CMI.MemberId = 0x22;
                CMI.InstanceId = CD.Instance;
                CMIs.Add(CMI);
                CMI = new Cmi();
                CMI.ClassId = 0xc3;
                CMI.MemberId = 0x23;
                CMI.InstanceId = CD.Instance;
                CMIs.Add(CMI);
                CMI = new Cmi();
                CMI.ClassId = 0xc3;
                CMI.MemberId = 0x24;
                CMI.InstanceId = CD.Instance;
                CMIs.Add(CMI);
                // Batches the same way as Refresh4000, 33 entries per request, but walks the 0xC3
                // list for the instances.
                if (CMIs.Count > 30)
                {
                    RmzDevice.ReadRandom(CMIs, Attrs, PollComplete);
                    CMIs = new List<Cmi>();
                }
            }
            if (CMIs.Count > 0) RmzDevice.ReadRandom(CMIs, Attrs, PollComplete);
        }

        /// <summary>
        /// Does nothing with the transaction; the grid is filled by RefreshGrid from the cached
        /// ClassData lists, not from this callback.
        /// </summary>
        void PollComplete(Transaction Trans)
        {
        }

        /// <summary>
        /// Bus 0 yields an empty cell. Otherwise the match uses the zone only, so the first device
        /// in that zone is reported whatever the bus, and no match also gives "".
        /// </summary>
        string FindDeviceAtZone(byte Bus, byte Zone)
        {
            if (Bus == 0) return "";
            DeviceClass Dev = Devices.Find(D=>D.DeviceInfo.Zone==Zone);
            if (Dev == null) return "";
            return Dev.DeviceInfo.ModelNumber;
        }
        #endregion
    }
}
