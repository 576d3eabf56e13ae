/*
 * Shows the input mapping of a device whose model number contains "RMZ" in a tree grid, one row
 * per slot, with columns for bus, zone, instance, the device at that zone and the input bits. A
 * 500 ms timer drives everything. Each tick first finds the device, then caches its class data
 * lists for class ids 0xc2, 0xe0 and 0xe2, then adds slot rows, and then fills the grid and sends
 * batched read requests. Row i of the grid is paired with entry i of All4000Classes and of
 * All6000Classes, so rows are only appended and never reordered. Double-clicking a row opens an
 * edit form, and its mapping callback writes bus, zone and instance back to class 0xc2 for that
 * slot.
 */
namespace Talvevan.Mapping
{
    using CommonTools;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Talvevan.EZZone.Watbus;

    internal class DinMappingClass
    {
        public Control ParentControl;
        public TreeListView TreeGrid;
        /// <summary>
        /// Searched for the RMZ device and for zone lookups; it is only set by the second
        /// constructor, and while it is null every timer tick does nothing.
        /// </summary>
        public List<DeviceClass> Devices;
        /// <summary>
        /// Found on the first tick where a model number in Devices contains "RMZ"; every read and
        /// write in this class goes to this device.
        /// </summary>
        public DeviceClass RmzDevice;
        /// <summary>
        /// Instances of class 0xc2, one per slot, in the same order as the grid nodes; their
        /// Instance ids are also used to build the class 0xe0 reads.
        /// </summary>
        public List<ClassDataClass> All4000Classes;
        /// <summary>
        /// Instances of class 0xe0; member 0x19 of each is shown in the input column of the row at
        /// the same position.
        /// </summary>
        public List<ClassDataClass> All6000Classes;
        /// <summary>
        /// Instances of class 0xe2; the tick stops early until this list is found and non-empty.
        /// </summary>
        public List<ClassDataClass> All8000Classes;
        public Timer Refresher;
        /// <summary>
        /// Column indexes set in BuildGrid in the order the columns are added, so they must stay in
        /// step with that order.
        /// </summary>
        private int LOOP_COL;
        private int DEV_COL;
        private int BUS_COL;
        private int ZONE_COL;
        private int INSTANCE_COL;
        private int INPUT_COL;
        /// <summary>
        /// Alternates between 0 and 1 so that GetFreshData takes turns between the two class
        /// refreshes.
        /// </summary>
        public int PollIndex = 0;
        /// <summary>
        /// One-based slot; when positive, the next RefreshGrid focuses that row and opens its
        /// editor, then resets this to 0.
        /// </summary>
        public int StartAtSlot = 0;

        public DinMappingClass(Panel Parent)
        {
            // A Windows Forms timer raises Tick on the UI thread's message loop, so the grid built
            // below exists before the first tick runs.
            this.Refresher = new Timer();
            this.Refresher.Interval = 500;
            this.Refresher.Tick += new EventHandler(this.Refresher_Tick);
            this.Refresher.Enabled = true;
            this.ParentControl = Parent;
            this.BuildGrid();
        }

        public DinMappingClass(Panel Parent, List<DeviceClass> DevicesList)
            : this(Parent)
        {
            this.Devices = DevicesList;
        }

        private void ChangeEverythingHandler(RmzMappingForm EditForm)
        {
            this.ChangeMappingHandler(EditForm);
            this.ChangeSettingsHandler(EditForm);
        }

        /// <summary>
        /// Bus is the first space-separated token of the combo text, so "3 Modbus" gives 3. A zone
        /// or instance that is not a number or is above 255 makes Convert.ToByte throw, and the
        /// handler then returns without writing anything.
        /// </summary>
        private void ChangeMappingHandler(RmzMappingForm EditForm)
        {
            List<WatbusAttributes> AttributeList = new List<WatbusAttributes>();
            byte SelectedDin;
            byte Bus;
            byte Zone;
            byte Instance;

            try
            {
                Bus = Convert.ToByte(EditForm.comboBoxBus.Text.Split(new char[] { ' ' })[0]);
                Zone = Convert.ToByte(EditForm.textBoxZone.Text);
                Instance = Convert.ToByte(EditForm.textBoxInstance.Text);
            }
            catch (Exception)
            {
                return;
            }
            // Slot rows are labelled "Slot N" by BuildSlots, so the second token of column 0 is
            // the slot number, e.g. "Slot 7" gives instance 7.
            SelectedDin = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(new char[] { ' ' })[1]);

            // All three values go to class 0xc2 at the slot's instance as unsigned 8-bit members
            // (0x36 zone, 0x37 instance, 0x35 bus) in a single WriteRandom call.
            WatbusAttributes att = new WatbusAttributes();
            att.ClassId = 0xc2;
            att.Instance = SelectedDin;
            att.Representation = DataRepresentation.Unsigned8Bit;
            att.MemberId = 0x36;
            att.ValueAsLong = Zone;
            AttributeList.Add(att);
            att = new WatbusAttributes();
            att.ClassId = 0xc2;
            att.Instance = SelectedDin;
            att.Representation = DataRepresentation.Unsigned8Bit;
            att.MemberId = 0x37;
            att.ValueAsLong = Instance;
            AttributeList.Add(att);
            att = new WatbusAttributes();
            att.ClassId = 0xc2;
            att.Instance = SelectedDin;
            att.Representation = DataRepresentation.Unsigned8Bit;
            att.MemberId = 0x35;
            att.ValueAsLong = Bus;
            AttributeList.Add(att);
            this.RmzDevice.WriteRandom(AttributeList);
        }

        private void ChangeSettingsHandler(RmzMappingForm EditForm)
        {
        }

        private void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
        {
        }

        private void WriteToSlot(byte SlotInstance, float CycleTime, float ScaleHigh, float ScaleLow)
        {
            List<WatbusAttributes> AttributeList = new List<WatbusAttributes>();
            this.RmzDevice.WriteRandom(AttributeList);
        }

        /// <summary>
        /// The leading number in each string is the part ChangeMappingHandler parses back. Codes 0
        /// to 4 have names, and any other code, e.g. 7, gives "7 ???".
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
            }
            return (Bus.ToString() + " ???");
        }

        /// <summary>
        /// Nothing happens until All4000Classes is loaded. Rows already present are kept, and new
        /// ones are appended as "Slot 1", "Slot 2" and so on until there is one row per class 0xc2
        /// instance, e.g. 3 existing rows and 8 instances adds "Slot 4" to "Slot 8".
        /// </summary>
        public void BuildSlots()
        {
            if (this.TreeGrid == null)
            {
                this.BuildGrid();
            }
            if (this.All4000Classes != null)
            {
                while (this.TreeGrid.Nodes.Count < this.All4000Classes.Count)
                {
                    this.TreeGrid.Nodes.Add("Slot " + Convert.ToString((int) (this.TreeGrid.Nodes.Count + 1)));
                }
                this.RefreshDynamicData();
                this.Refresh4000();
                this.Refresh8000();
            }
        }

        /// <summary>
        /// Creates the grid, docks it to fill the parent control and stores this object in Tag.
        /// Each column index field is assigned right after its column is added.
        /// </summary>
        private void BuildGrid()
        {
            this.TreeGrid = new TreeListView();
            this.TreeGrid.Tag = this;
            ContextMenuStrip MyContextMenu = new ContextMenuStrip();
            MyContextMenu.Items.Add("Do This Thing");
            this.TreeGrid.DoubleClick += new EventHandler(this.TreeGrid_DoubleClick);
            this.TreeGrid.Location = new System.Drawing.Point(1, 1);
            this.TreeGrid.Name = "treeListViewHeatDig";
            this.TreeGrid.Size = new System.Drawing.Size(800, 400);
            this.TreeGrid.Dock = DockStyle.Fill;
            this.TreeGrid.TabIndex = 2;
            this.TreeGrid.Parent = this.ParentControl;
            this.TreeGrid.Images = new ImageList();
            TreeListColumn c1 = new TreeListColumn("treeLoop");
            // 0x4b is a width of 75 pixels.
            c1.Width = 0x4b;
            c1.Caption = "Loop";
            TreeListColumn busColumn = new TreeListColumn("treeDevice");
            busColumn.Width = 130;
            busColumn.Caption = "Device";
            TreeListColumn c3 = new TreeListColumn("treeBus");
            c3.Width = 120;
            c3.Caption = "Bus";
            TreeListColumn c5 = new TreeListColumn("treeZone");
            c5.Width = 40;
            c5.Caption = "Zone";
            TreeListColumn c7 = new TreeListColumn("treeInstance");
            c7.Width = 60;
            c7.Caption = "Instance";
            TreeListColumn c9 = new TreeListColumn("treeInputValue");
            c9.Width = 90;
            c9.Caption = "Input State";
            this.TreeGrid.Columns.Add(c1);
            this.LOOP_COL = 0;
            this.TreeGrid.Columns.Add(busColumn);
            this.DEV_COL = 1;
            this.TreeGrid.Columns.Add(c3);
            this.BUS_COL = 2;
            this.TreeGrid.Columns.Add(c5);
            this.ZONE_COL = 3;
            this.TreeGrid.Columns.Add(c7);
            this.INSTANCE_COL = 4;
            this.TreeGrid.Columns.Add(c9);
            this.INPUT_COL = 5;
        }

        /// <summary>
        /// A bus of 0 gives an empty cell. Otherwise the first device whose zone equals Zone
        /// supplies its model number, and no match gives an empty string; the bus value is used
        /// only for the zero test.
        /// </summary>
        private string FindDeviceAtZone(byte Bus, byte Zone)
        {
            if (Bus == 0)
            {
                return "";
            }
            else
            {
                DeviceClass deviceClass = this.Devices.Find((D) => D.DeviceInfo.Zone == Zone);
                if (deviceClass == null)
                {
                    return "";
                }
                return deviceClass.DeviceInfo.ModelNumber;
            }
        }

        /// <summary>
        /// Dynamic data is requested on every call, and the other reads take turns: PollIndex 0
        /// runs Refresh4000 and moves to 1, and 1 runs Refresh8000 and wraps to 0. Any other value
        /// is reset and ends at 1 without a class refresh.
        /// </summary>
        public void GetFreshData()
        {
            this.RefreshDynamicData();
            if (this.PollIndex == 0)
            {
                this.Refresh4000();
            }
            else if (this.PollIndex == 1)
            {
                this.Refresh8000();
            }
            else
            {
                this.PollIndex = 0;
            }
            this.PollIndex++;
            if (this.PollIndex == 2)
            {
                this.PollIndex = 0;
            }
        }

        private void PollComplete(Transaction Trans)
        {
        }

        /// <summary>
        /// Walks the grid nodes in step with each class list, so it needs at least as many nodes as
        /// list entries. The timer tick only calls it once the node count has reached
        /// All4000Classes.Count, and it catches anything thrown here.
        /// </summary>
        public void RefreshGrid()
        {
            byte Zone;
            Node MyNode = this.TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass d in this.All4000Classes)
            {
                ClassDataClass ClassData = d;
                // Zone here receives member 0x35, the value ChangeMappingHandler writes from the
                // bus box, and is passed on as the bus to FindDeviceAtZone and BusToString.
                Zone = ClassData.FindMember(0x35).Value.Byte;
                MyNode[this.DEV_COL] = this.FindDeviceAtZone(Zone, ClassData.FindMember(0x36).Value.Byte);
                MyNode[this.BUS_COL] = BusToString(Zone);
                MyNode[this.ZONE_COL] = ClassData.FindMember(0x36).Value.String;
                MyNode[this.INSTANCE_COL] = ClassData.FindMember(0x37).Value.String;
                MyNode = MyNode.NextSibling;
            }
            MyNode = this.TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass d in this.All6000Classes)
            {
                ClassDataClass ClassData = d;
                // The input bits are shown in binary, at least four digits: 5 gives "0101".
                MyNode[this.INPUT_COL] = Convert.ToString(ClassData.FindMember(0x19).Value.UInt16, 2).PadLeft(4, '0');
                MyNode = MyNode.NextSibling;
            }
            // Calls the double-click handler directly with null event args, so the editor opens
            // just as if the user had double-clicked that row.
            MyNode = this.TreeGrid.Nodes.FirstNode;
            this.TreeGrid.Refresh();
            if (this.StartAtSlot > 0)
            {
                this.TreeGrid.FocusedNode = this.TreeGrid.Nodes[this.StartAtSlot - 1];
                this.TreeGrid.NodesSelection.Add(this.TreeGrid.FocusedNode);
                this.TreeGrid_DoubleClick(this.TreeGrid, null);
                this.StartAtSlot = 0;
            }
        }

        /// <summary>
        /// Sends one batched read of the Value attribute of member 0x19 of class 0xe0, one entry
        /// per All4000Classes instance id, with no batch limit. It does nothing until the RMZ
        /// device is known.
        /// </summary>
        private void RefreshDynamicData()
        {
            if (this.RmzDevice != null)
            {
                List<AttributeId> AttIds = new List<AttributeId>();
                AttIds.Add(AttributeId.Value);
                List<Cmi> CmiList = new List<Cmi>();
                foreach (ClassDataClass d in this.All4000Classes)
                {
                    Cmi item = new Cmi();
                    item.ClassId = 0xe0;
                    item.MemberId = 0x19;
                    item.InstanceId = d.Instance;
                    CmiList.Add(item);
                }
                this.RmzDevice.ReadRandom(CmiList, AttIds, new Callback(this.PollComplete));
            }
        }

        /// <summary>
        /// Reads members 0x35, 0x36 and 0x37 of class 0xc2 for each slot. A batch is sent once it
        /// holds more than 30 entries, which first happens at 33 entries after 11 slots. With 16
        /// slots, for example, this sends 33 entries and then 15.
        /// </summary>
        private void Refresh4000()
        {
            if (this.RmzDevice != null)
            {
                List<AttributeId> AttIds = new List<AttributeId>();
                AttIds.Add(AttributeId.Value);
                List<Cmi> CmiList = new List<Cmi>();
                foreach (ClassDataClass d in this.All4000Classes)
                {
                    Cmi item = new Cmi();
                    item.ClassId = 0xc2;
                    item.MemberId = 0x35;
                    item.InstanceId = d.Instance;
                    CmiList.Add(item);
                    item = new Cmi();
                    item.ClassId = 0xc2;
                    item.MemberId = 0x36;
                    item.InstanceId = d.Instance;
                    CmiList.Add(item);
                    item = new Cmi();
                    item.ClassId = 0xc2;
                    item.MemberId = 0x37;
                    item.InstanceId = d.Instance;
                    CmiList.Add(item);
                    if (CmiList.Count > 30)
                    {
                        this.RmzDevice.ReadRandom(CmiList, AttIds, new Callback(this.PollComplete));
                        CmiList = new List<Cmi>();
                    }
                }
                if (CmiList.Count > 0)
                {
                    this.RmzDevice.ReadRandom(CmiList, AttIds, new Callback(this.PollComplete));
                }
            }
        }

        private void Refresh8000()
        {
        }

        /// <summary>
        /// Setup is spread over several ticks. The first tick that finds the RMZ device stops
        /// there. Each class list is loaded once, and if a class is missing or empty the tick
        /// returns and tries again 500 ms later. Only once all three lists are loaded does it build
        /// rows or refresh the grid, and then request new data.
        /// </summary>
        private void Refresher_Tick(object sender, EventArgs e)
        {
            if (this.TreeGrid.Visible && (this.Devices != null))
            {
                if (this.RmzDevice == null)
                {
                    // List.Find returns the first match or null. The test is case-sensitive and
                    // finds "RMZ" anywhere in the model number.
                    this.RmzDevice = this.Devices.Find((D) => D.DeviceInfo.ModelNumber.Contains("RMZ"));
                }
                else
                {
                    ClassInfoClass classInfo;
                    if (this.RmzDevice == null)
                    {
                        return;
                    }
                    if (this.All4000Classes == null)
                    {
                        classInfo = this.RmzDevice.ClassesInfo.Find((C) => C.ClassId == 0xc2);
                        if ((classInfo == null) || (classInfo.ClassData.Count == 0))
                        {
                            return;
                        }
                        this.All4000Classes = classInfo.ClassData;
                    }

                    if (this.All6000Classes == null)
                    {
                        classInfo = this.RmzDevice.ClassesInfo.Find((C) => C.ClassId == 0xe0);
                        if ((classInfo == null) || (classInfo.ClassData.Count == 0))
                        {
                            return;
                        }
                        this.All6000Classes = classInfo.ClassData;
                    }

                    if (this.All8000Classes == null)
                    {
                        classInfo = this.RmzDevice.ClassesInfo.Find((C) => C.ClassId == 0xe2);
                        if ((classInfo == null) || (classInfo.ClassData.Count == 0))
                        {
                            return;
                        }
                        this.All8000Classes = classInfo.ClassData;
                    }
                    // Rows are added until they cover every class 0xc2 instance, and only after
                    // that does the grid get refreshed.
                    if (this.TreeGrid.Nodes.Count < this.All4000Classes.Count)
                    {
                        this.BuildSlots();
                    }
                    else
                    {
                        try
                        {
                            this.RefreshGrid();
                        }
                        catch
                        {
                        }
                    }
                    this.GetFreshData();
                }
            }
        }

        /// <summary>
        /// Reads the slot number from the focused row's first column. If that text is not "Slot N"
        /// with a whole number N, the handler returns and no form opens. The form gets the row's
        /// current cells plus this class's save handlers, which it calls back with itself.
        /// </summary>
        private void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            int slot = 0;
            string txt = "";
            if (this.TreeGrid.FocusedNode != null)
            {
                Node N = this.TreeGrid.FocusedNode;
                try
                {
                    txt = N[0].ToString().Split(new char[] { ' ' })[1];
                    slot = int.Parse(txt);
                }
                catch
                {
                    return;
                }
                RmzDinMappingForm editingForm = new RmzDinMappingForm();
                editingForm.Devices = this.Devices;
                editingForm.RmzDevice = this.RmzDevice;
                editingForm.NodeList = this.TreeGrid.NodesSelection;
                editingForm.labelConfigurationItem.Text = "Digital Ins";
                editingForm.labelDevice.Text = this.RmzDevice.DeviceInfo.ModelNumber;
                editingForm.labelSlot.Text = N[this.LOOP_COL].ToString();
                editingForm.comboBoxBus.Text = N[this.BUS_COL].ToString();
                editingForm.textBoxZone.Text = N[this.ZONE_COL].ToString();
                editingForm.textBoxInstance.Text = N[this.INSTANCE_COL].ToString();
                editingForm.SelectedNode = this.TreeGrid.FocusedNode;
                editingForm.NodeList = this.TreeGrid.NodesSelection;
                editingForm.SaveMapping = this.ChangeMappingHandler;
                editingForm.SaveSettings = this.ChangeSettingsHandler;
                editingForm.SaveSettingsToAll = this.ChangeSettingsToAllHandler;
                editingForm.SaveEverything = this.ChangeEverythingHandler;
                editingForm.BuildBrowser();
                editingForm.Show();
            }
        }
    }
}
