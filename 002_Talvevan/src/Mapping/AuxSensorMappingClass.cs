/*
 * Shows the auxiliary sensor slots of the first device whose model number contains "RMZ" in a
 * ten-column tree grid docked in a panel, and keeps them current from a 500 ms timer. Each tick
 * first finds that device, then caches the class-data lists of classes 194, 195 and 192, adds one
 * "Slot n" row per class-194 entry, and from then on copies members of those entries into cells
 * and issues new reads. Class 192 is read on every tick, while classes 194 and 195 are read on
 * alternate ticks. Double-clicking a row opens an edit form whose save callbacks write members
 * back through WriteRandom.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Talvevan.EZZone.Watbus;
using CommonTools;

namespace Talvevan.Mapping {
    /// <summary>
    /// Owns one grid and one timer per panel. All state is touched from the Windows Forms timer
    /// tick and UI event handlers, so it runs on the UI thread.
    /// </summary>
    class AuxSensorMappingClass {
        public Control ParentControl;
        public TreeListView TreeGrid;
        /// <summary>
        /// Set only by the second constructor. While it is null, every tick returns at once and
        /// nothing is read.
        /// </summary>
        public List<DeviceClass> Devices;
        /// <summary>
        /// Found lazily on a tick and never cleared afterwards.
        /// </summary>
        public DeviceClass RmzDevice;
        /// <summary>
        /// Cached instance list of class 194, which holds bus, zone and instance members. Its count
        /// sets the number of grid rows, and row i shows entry i of each of the three lists.
        /// </summary>
        public List<ClassDataClass> All4000Classes;
        /// <summary>
        /// Cached instance list of class 192, whose member 22 fills the Reading column.
        /// </summary>
        public List<ClassDataClass> All2000Classes;
        /// <summary>
        /// Cached instance list of class 195, which holds sensor type, TC type and scale members.
        /// </summary>
        public List<ClassDataClass> All4001Classes;
        public Timer Refresher;

        /// <summary>
        /// Alternates between 0 and 1 to choose which configuration class GetFreshData reads.
        /// </summary>
        public int PollIndex = 0;
        /// <summary>
        /// A 1-based slot number. When it is above zero, the next RefreshGrid focuses that row and
        /// opens its editor, then resets it to 0. For example, 3 focuses Nodes[2].
        /// </summary>
        public int StartAtSlot = 0;
        /// <summary>
        /// The timer is enabled before the grid exists, but Windows Forms timer ticks arrive
        /// through the message loop, so BuildGrid finishes before the first tick runs.
        /// </summary>
        public AuxSensorMappingClass(Panel Parent)
        {
            Refresher = new Timer();
            Refresher.Interval = 500;
            Refresher.Tick += Refresher_Tick;
            Refresher.Enabled = true;

            ParentControl = Parent;
            BuildGrid();
        }

        public AuxSensorMappingClass(Panel Parent, List<DeviceClass> DevicesList) : this(Parent)
        {
            Devices = DevicesList;
        }

        /// <summary>
        /// Returns while the grid is hidden, so polling stops when the panel is not shown.
        /// </summary>
        void Refresher_Tick(object sender, EventArgs e)
        {
            if (!TreeGrid.Visible) return;
            if (Devices == null) return;

            // On the tick that first finds the device, it is only stored; class loading starts on
            // the following tick. If no model number contains "RMZ", the search repeats every
            // tick.
            if (RmzDevice == null)
            {
                RmzDevice = Devices.Find(D => D.DeviceInfo.ModelNumber.Contains("RMZ"));
            }
            else {
                if (RmzDevice == null) {
                    return;
                }

                ClassInfoClass ClassInfo;

                // Each class list is loaded once. If any of the three classes is missing or has no
                // entries, the tick returns early and the whole sequence is retried next tick, so
                // rows appear only once all three are present.
                if (All4000Classes == null) {
                    ClassInfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == 194);
                    if (ClassInfo == null) return;
                    if (ClassInfo.ClassData.Count == 0) return;

                    All4000Classes = ClassInfo.ClassData;
                }

                if (All4001Classes == null) {
                    ClassInfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == 195);
                    if (ClassInfo == null) return;
                    if (ClassInfo.ClassData.Count == 0) return;

                    All4001Classes = ClassInfo.ClassData;
                }

                if (All2000Classes == null) {
                    ClassInfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == 192);
                    if (ClassInfo == null) return;
                    if (ClassInfo.ClassData.Count == 0) return;

                    All2000Classes = ClassInfo.ClassData;
                }

                // BuildSlots adds rows until the row count matches the class-194 count, so the
                // next tick takes the RefreshGrid path. Any exception from RefreshGrid is
                // discarded and the tick still goes on to GetFreshData.
                if (TreeGrid.Nodes.Count < All4000Classes.Count) BuildSlots();
                else {
                    try { RefreshGrid(); } catch { }
                }

                GetFreshData();
            }
        }

        /// <summary>
        /// Creates the grid, docks it to fill ParentControl, and defines its columns. Tag points
        /// back to this instance.
        /// </summary>
        private void BuildGrid() {
            TreeGrid = new TreeListView();
            TreeGrid.Tag = this;

            ContextMenuStrip strip = new ContextMenuStrip();
            strip.Items.Add("Do This Thing");

            TreeGrid.DoubleClick += TreeGrid_DoubleClick;
            TreeGrid.Location = new System.Drawing.Point(1, 1);
            TreeGrid.Name = "treeListViewAuxSensorLoop";
            TreeGrid.Size = new System.Drawing.Size(800, 400);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Parent = ParentControl;

            TreeGrid.Images = new ImageList();

            TreeListColumn treeLoop = new TreeListColumn("treeLoop");
            treeLoop.Width = 75;
            treeLoop.Caption = "Loop";

            TreeListColumn treeDevice = new TreeListColumn("treeDevice");
            treeDevice.Width = 130;
            treeDevice.Caption = "Device";

            TreeListColumn treeBus = new TreeListColumn("treeBus");
            treeBus.Width = 120;
            treeBus.Caption = "Bus";

            TreeListColumn treeZone = new TreeListColumn("treeZone");
            treeZone.Width = 40;
            treeZone.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;
            treeZone.Caption = "Zone";

            TreeListColumn treeInstance = new TreeListColumn("treeInstance");
            treeInstance.Width = 60;
            treeInstance.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;
            treeInstance.Caption = "Instance";

            TreeListColumn treeSensorValue = new TreeListColumn("treeSensorValue");
            treeSensorValue.Width = 70;
            treeSensorValue.Caption = "Reading";

            TreeListColumn treeSensorType = new TreeListColumn("treeSensorType");
            treeSensorType.Width = 90;
            treeSensorType.Caption = "Sensor Type";

            TreeListColumn treeTCType = new TreeListColumn("treeTCType");
            treeTCType.Width = 70;
            treeTCType.Caption = "TC Type";

            TreeListColumn treeScaleHigh = new TreeListColumn("treeScaleHigh");
            treeScaleHigh.Width = 80;
            treeScaleHigh.Caption = "Scale High";

            TreeListColumn treeScaleLow = new TreeListColumn("treeScaleLow");
            treeScaleLow.Width = 80;
            treeScaleLow.Caption = "Scale Low";

            // The order of these additions fixes the cell indexes used elsewhere: 0 Loop, 1
            // Device, 2 Bus, 3 Zone, 4 Instance, 5 Reading, 6 Sensor Type, 7 TC Type, 8 Scale
            // High, 9 Scale Low.
            TreeGrid.Columns.Add(treeLoop);
            TreeGrid.Columns.Add(treeDevice);
            TreeGrid.Columns.Add(treeBus);
            TreeGrid.Columns.Add(treeZone);
            TreeGrid.Columns.Add(treeInstance);
            TreeGrid.Columns.Add(treeSensorValue);
            TreeGrid.Columns.Add(treeSensorType);
            TreeGrid.Columns.Add(treeTCType);
            TreeGrid.Columns.Add(treeScaleHigh);
            TreeGrid.Columns.Add(treeScaleLow);
        }

        /// <summary>
        /// Does nothing without a focused row. Cell 0 must read "Slot n", or the split and parse
        /// throw.
        /// </summary>
        private void TreeGrid_DoubleClick(object sender, EventArgs e) {
            if (TreeGrid.FocusedNode == null) return;

            Node N = TreeGrid.FocusedNode;

            string Left = N[0].ToString().Split(' ')[1];
            int Instance = int.Parse(Left);

            RmzAuxSensorMappingForm EditForm = new RmzAuxSensorMappingForm();
            EditForm.Devices = Devices;
            EditForm.RmzDevice = RmzDevice;
            EditForm.NodeList = TreeGrid.NodesSelection;

            EditForm.labelConfigurationItem.Text = "Aux Sensor Input";
            EditForm.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
            // Fields are prefilled with cell text such as "3 Modbus" or "0 TC". The save handlers
            // split these at the first space to recover the numeric code.
            EditForm.labelSlot.Text = N[0].ToString();
            EditForm.comboBoxBus.Text = N[2].ToString();
            EditForm.textBoxZone.Text = N[3].ToString();
            EditForm.textBoxInstance.Text = N[4].ToString();
            EditForm.comboBoxSensor.Text = N[6].ToString();
            EditForm.comboBoxTcType.Text = N[7].ToString();
            EditForm.textBoxScaleHigh.Text = N[8].ToString();
            EditForm.textBoxScaleLow.Text = N[9].ToString();
            EditForm.SelectedNode = TreeGrid.FocusedNode;
            EditForm.NodeList = TreeGrid.NodesSelection;
            // The form calls these delegates with itself as the argument. Each handler reads the
            // form's fields and its SelectedNode or the grid selection.
            EditForm.SaveMapping = ChangeMappingHandler;
            EditForm.SaveSettings = ChangeSettingsHandler;
            EditForm.SaveSettingsToAll = ChangeSettingsToAllHandler;
            EditForm.SaveEverything = ChangeEverythingHandler;

            // The browser is built after all fields and delegates are set, and only then is the
            // form shown.
            EditForm.BuildBrowser();
            EditForm.Show();
        }

        /// <summary>
        /// Rows are named from the running count: with 8 class-194 entries, the rows are "Slot 1"
        /// through "Slot 8". The three reads that follow request fresh values for every class at
        /// once.
        /// </summary>
        public void BuildSlots() {
            if (TreeGrid == null) BuildGrid();
            if (All4000Classes == null) return;

            while (TreeGrid.Nodes.Count < All4000Classes.Count) {
                Node N1 = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
            }

            Refresh2000();
            Refresh4000();
            Refresh4001();
        }

        /// <summary>
        /// Walks each class list in step with the rows by position, not by Instance number. If a
        /// list has more entries than there are rows, N becomes null and the next cell assignment
        /// throws, which the tick's catch discards.
        /// </summary>
        public void RefreshGrid() {
            Node N = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass C in All4000Classes) {
                // Members 59 (bus) and 60 (zone) of class 194 are read as bytes for the device
                // lookup. The Zone and Instance cells show members 60 and 61 as strings.
                byte Bus = C.FindMember(59).Value.Byte;
                byte Zone = C.FindMember(60).Value.Byte;
                N[1] = FindDeviceAtZone(Bus, Zone);
                N[2] = BusToString(Bus);
                N[3] = C.FindMember(60).Value.String;
                N[4] = C.FindMember(61).Value.String;
                N = N.NextSibling;
            }

            N = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass C in All2000Classes) {
                // Member 22 of class 192 is shown with two decimals, for example 21.456 shows as
                // "21.46".
                N[5] = C.FindMember(22).Value.Float.ToString("F2");
                N = N.NextSibling;
            }

            N = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass C in All4001Classes) {
                // Members 50 and 51 of class 195 are turned into "<code> <name>" text. Members 52
                // and 53 are shown as strings.
                N[6] = SensorToString(C.FindMember(50).Value.Byte);
                N[7] = TcTypeToString(C.FindMember(51).Value.Byte);
                N[8] = C.FindMember(52).Value.String;
                N[9] = C.FindMember(53).Value.String;
                N = N.NextSibling;
            }

            TreeGrid.Refresh();

            // Runs after the cells are filled, so the editor opens with current values.
            if (StartAtSlot > 0)
            {
                TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
                TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
                TreeGrid_DoubleClick(TreeGrid, null);
                StartAtSlot = 0;
            }
        }

        /// <summary>
        /// Parses the leading number of the bus text, for example "3 Modbus" gives 3. If the bus,
        /// zone or instance text is not a number from 0 to 255, it returns without writing
        /// anything.
        /// </summary>
        private void ChangeMappingHandler(RmzMappingForm EditForm) {
            byte SlotInstance = 0;
            byte BusId = 0;
            byte ZoneToSet = 0;
            byte InstanceToSet = 0;

            try {
                BusId = Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
                ZoneToSet = Convert.ToByte(EditForm.textBoxZone.Text);
                InstanceToSet = Convert.ToByte(EditForm.textBoxInstance.Text);
            }
            catch (Exception) {
                return;
            }

            // The slot number from "Slot n" is used directly as the class instance, so row "Slot
            // 4" writes instance 4.
            SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);
            List<WatbusAttributes> Attributes = new List<WatbusAttributes>();
            WatbusAttributes Attr;

            //Set Local Zone and Instance
            Attr = new WatbusAttributes();
            Attr.ClassId = 194;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.Unsigned8Bit;
            Attr.MemberId = 60;
            Attr.ValueAsLong = ZoneToSet;
            Attributes.Add(Attr);

            Attr = new WatbusAttributes();
            Attr.ClassId = 194;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.Unsigned8Bit;
            Attr.MemberId = 61;
            Attr.ValueAsLong = InstanceToSet;
            Attributes.Add(Attr);

            Attr = new WatbusAttributes();
            Attr.ClassId = 194;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.Unsigned8Bit;
            Attr.MemberId = 59;
            Attr.ValueAsLong = BusId;
            Attributes.Add(Attr);

            RmzDevice.WriteRandom(Attributes);
        }

        /// <summary>
        /// Parses the sensor and TC codes from the leading numbers of their combo text and the
        /// scales as floats. Any parse failure returns without writing.
        /// </summary>
        private void ChangeSettingsHandler(RmzMappingForm EditForm) {
            byte SlotInstance = 0;
            byte SensorType = 0;
            byte TcType = 0;
            float ScaleHigh = 0;
            float ScaleLow = 0;

            try {
                SensorType = Convert.ToByte(EditForm.comboBoxSensor.Text.Split(' ')[0]);
                TcType = Convert.ToByte(EditForm.comboBoxTcType.Text.Split(' ')[0]);
                ScaleHigh = Convert.ToSingle(EditForm.textBoxScaleHigh.Text);
                ScaleLow = Convert.ToSingle(EditForm.textBoxScaleLow.Text);
            }
            catch (Exception) {
                return;
            }

            // This parse is outside the try, so an exception here reaches the caller.
            SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);
            WriteToSlot(SlotInstance, SensorType, TcType, ScaleHigh, ScaleLow);
        }

        /// <summary>
        /// Applies the same settings to every selected row, with one WriteRandom per slot. For
        /// example, selecting slots 2, 5 and 7 makes three calls. A parse failure stops the loop,
        /// and slots already written stay written.
        /// </summary>
        private void ChangeSettingsToAllHandler(RmzMappingForm EditForm) {
            try {
                byte SensorType = Convert.ToByte(EditForm.comboBoxSensor.Text.Split(' ')[0]);
                byte TcType = Convert.ToByte(EditForm.comboBoxTcType.Text.Split(' ')[0]);
                float ScaleHigh = Convert.ToSingle(EditForm.textBoxScaleHigh.Text);
                float ScaleLow = Convert.ToSingle(EditForm.textBoxScaleLow.Text);

                foreach (Node N in TreeGrid.NodesSelection)
                {
                    byte SlotInstance = Convert.ToByte(N[0].ToString().Split(' ')[1]);
                    WriteToSlot(SlotInstance, SensorType, TcType, ScaleHigh, ScaleLow);
                }
            }
            catch (Exception) {
                return;
            }
        }

        /// <summary>
        /// Writes one slot's class-195 settings in a single batch: codes 50 and 51 as unsigned
        /// 8-bit values, and scales 52 and 53 as floating point through ValueAsFloat.
        /// </summary>
        private void WriteToSlot(byte SlotInstance, byte SensorType, byte TcType, float ScaleHigh, float ScaleLow) {
            List<WatbusAttributes> Attributes = new List<WatbusAttributes>();
            WatbusAttributes Attr;

            Attr = new WatbusAttributes();
            Attr.ClassId = 195;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.Unsigned8Bit;
            Attr.MemberId = 50;
            Attr.ValueAsLong = SensorType;
            Attributes.Add(Attr);

            Attr = new WatbusAttributes();
            Attr.ClassId = 195;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.Unsigned8Bit;
            Attr.MemberId = 51;
            Attr.ValueAsLong = TcType;
            Attributes.Add(Attr);

            Attr = new WatbusAttributes();
            Attr.ClassId = 195;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.FloatingPoint;
            Attr.MemberId = 52;
            Attr.ValueAsFloat = ScaleHigh;
            Attributes.Add(Attr);

            Attr = new WatbusAttributes();
            Attr.ClassId = 195;
            Attr.Instance = SlotInstance;
            Attr.Representation = DataRepresentation.FloatingPoint;
            Attr.MemberId = 53;
            Attr.ValueAsFloat = ScaleLow;
            Attributes.Add(Attr);

            RmzDevice.WriteRandom(Attributes);
        }

        /// <summary>
        /// Sends two separate write batches, first mapping and then settings. If the mapping input
        /// fails to parse, that handler returns and the settings are still written.
        /// </summary>
        private void ChangeEverythingHandler(RmzMappingForm EditForm) {
            ChangeMappingHandler(EditForm);
            ChangeSettingsHandler(EditForm);
        }

        /// <summary>
        /// Every label starts with the code followed by a space, which lets handlers split it back
        /// to a number. Unknown codes show as, for example, "7 ???".
        /// </summary>
        public string BusToString(byte Bus) {
            switch (Bus) {
                case 0: return "0 None";
                case 1: return "1 Backplane";
                case 2: return "2 Legacy Watbus";
                case 3: return "3 Modbus";
                case 4: return "4 Optical Card";
                default: return Bus.ToString() + " ???";
            }
        }

        /// <summary>
        /// Sensor codes 0 to 5 use the same "&lt;code&gt; &lt;name&gt;" format.
        /// </summary>
        public string SensorToString(byte Sensor) {
            switch (Sensor) {
                case 0: return "0 TC";
                case 1: return "1 100Ω RTD";
                case 2: return "2 1000Ω RTD";
                case 3: return "3 4-20 mA";
                case 4: return "4 0-20 mA";
                case 5: return "5 0-10 V";
                default: return Sensor.ToString() + " ???";
            }
        }

        /// <summary>
        /// TC codes 0 to 10 use the same "&lt;code&gt; &lt;name&gt;" format.
        /// </summary>
        public string TcTypeToString(byte TcType) {
            switch (TcType) {
                case 0: return "0 K";
                case 1: return "1 J";
                case 2: return "2 T";
                case 3: return "3 E";
                case 4: return "4 N";
                case 5: return "5 R";
                case 6: return "6 S";
                case 7: return "7 B";
                case 8: return "8 C";
                case 9: return "9 D";
                case 10: return "10 F";
                default: return TcType.ToString() + " ???";
            }
        }

        /// <summary>
        /// Error codes 0 and 1 use the same "&lt;code&gt; &lt;name&gt;" format.
        /// </summary>
        public string ErrorToString(byte Error) {
            switch (Error) {
                case 0: return "0 None";
                case 1: return "1 Open";
                default: return Error.ToString() + " ???";
            }
        }

        /// <summary>
        /// Trace: with PollIndex 0, class 194 is read and the index becomes 1; next tick, class 195
        /// is read and the index reaches 2, which wraps to 0. Any other value is set to 0 and then
        /// incremented to 1.
        /// </summary>
        public void GetFreshData() {
            Refresh2000();
            if (PollIndex == 0) Refresh4000();
            else if (PollIndex == 1) Refresh4001();
            else PollIndex = 0;

            PollIndex++;
            if (PollIndex == 2) PollIndex = 0;
        }

        /// <summary>
        /// Builds one request for member 22 of every class-192 entry, asking only for the value
        /// attribute. Unlike the other two reads, it sends them all in a single unsplit request.
        /// </summary>
        private void Refresh2000() {
            if (RmzDevice == null) return;

            List<AttributeId> Masks = new List<AttributeId>();
            Masks.Add(AttributeId.Value);

            List<Cmi> LoopCmis = new List<Cmi>();
            foreach (ClassDataClass C in All2000Classes) {
                Cmi CMI;
                CMI = new Cmi();
                CMI.ClassId = 192;
                CMI.MemberId = 22;
                CMI.InstanceId = C.Instance;
                LoopCmis.Add(CMI);
            }

            RmzDevice.ReadRandom(LoopCmis, Masks, PollComplete);
        }

        /// <summary>
        /// Adds three entries per instance and sends a batch once the list exceeds 30. With 16
        /// instances, the first batch goes after 11 instances (33 entries) and the remaining 5
        /// instances (15 entries) go at the end.
        /// </summary>
        private void Refresh4000() {
            if (RmzDevice == null) return;

            List<AttributeId> Masks = new List<AttributeId>();
            Masks.Add(AttributeId.Value);

            List<Cmi> LoopCmis = new List<Cmi>();
            foreach (ClassDataClass C in All4000Classes) {
                Cmi CMI;

                CMI = new Cmi();
                CMI.ClassId = 194;
                CMI.MemberId = 59;
                CMI.InstanceId = C.Instance;
                LoopCmis.Add(CMI);

                CMI = new Cmi();
                CMI.ClassId = 194;
                CMI.MemberId = 60;
                CMI.InstanceId = C.Instance;
                LoopCmis.Add(CMI);

                CMI = new Cmi();
                CMI.ClassId = 194;
                CMI.MemberId = 61;
                CMI.InstanceId = C.Instance;
                LoopCmis.Add(CMI);

                if (LoopCmis.Count > 30) {
                    RmzDevice.ReadRandom(LoopCmis, Masks, PollComplete);
                    LoopCmis = new List<Cmi>();
                }
            }

            if (LoopCmis.Count > 0) RmzDevice.ReadRandom(LoopCmis, Masks, PollComplete);

        }

        /// <summary>
        /// Adds four entries per instance, so a batch goes after every 8 instances (32 entries).
        /// With 10 instances, this sends 32 entries and then 8.
        /// </summary>
        private void Refresh4001() {
            if (RmzDevice == null) return;

            List<AttributeId> Masks = new List<AttributeId>();
            Masks.Add(AttributeId.Value);

            List<Cmi> LoopCmis = new List<Cmi>();
            foreach (ClassDataClass C in All4001Classes) {
                Cmi CMI;

                CMI = new Cmi();
                CMI.ClassId = 195;
                CMI.MemberId = 50;
                CMI.InstanceId = C.Instance;
                LoopCmis.Add(CMI);

                CMI = new Cmi();
                CMI.ClassId = 195;
                CMI.MemberId = 51;
                CMI.InstanceId = C.Instance;
                LoopCmis.Add(CMI);

                CMI = new Cmi();
                CMI.ClassId = 195;
                CMI.MemberId = 52;
                CMI.InstanceId = C.Instance;
                LoopCmis.Add(CMI);

                CMI = new Cmi();
                CMI.ClassId = 195;
                CMI.MemberId = 53;
                CMI.InstanceId = C.Instance;
                LoopCmis.Add(CMI);

                if (LoopCmis.Count > 30) {
                    RmzDevice.ReadRandom(LoopCmis, Masks, PollComplete);
                    LoopCmis = new List<Cmi>();
                }
            }

            if (LoopCmis.Count > 0) RmzDevice.ReadRandom(LoopCmis, Masks, PollComplete);

        }

        /// <summary>
        /// The read callback does nothing. Cells change only when RefreshGrid copies the class-data
        /// members on a later tick.
        /// </summary>
        private void PollComplete(Transaction Trans) {
        }

        /// <summary>
        /// Bus 0 ("None") gives an empty name. Otherwise it returns the model number of the first
        /// device in Devices with a matching zone, whatever that device's bus, or empty if there is
        /// none.
        /// </summary>
        private string FindDeviceAtZone(byte Bus, byte Zone) {
            if (Bus == 0) return "";
            DeviceClass D = Devices.Find(D1=>D1.DeviceInfo.Zone == Zone);
            if (D == null) return "";
            return D.DeviceInfo.ModelNumber;
        }
    }
}
