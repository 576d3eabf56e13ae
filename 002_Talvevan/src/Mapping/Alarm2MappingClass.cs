/*
 * Shows and edits the alarm 2 output mapping of an RMZ device in a tree-list grid, with one row
 * per entry in the device's class 0xC2 data. A 500 ms timer drives the work. It first finds the
 * device whose model number contains "RMZ", then caches that device's class data lists for classes
 * 0xC2, 0xE1 and 0xE2, stopping for that tick at the first one that is missing or empty. Once all
 * three are cached, each tick either adds missing slot rows or copies the cached values into the
 * grid, then queues reads so the device refreshes them. Double-clicking a row opens an edit form
 * whose save callbacks parse the form fields and write class members back to the device.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EcMasterDotNet;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    class Alarm2MappingClass
    {
        public Control ParentControl;
        public CommonTools.TreeListView TreeGrid;

        /// <summary>
        /// Stays null until the second constructor or a caller sets it, and every tick returns
        /// early until then.
        /// </summary>
        public List<DeviceClass> Devices = null;
        /// <summary>
        /// Found lazily by Refresher_Tick as the first device whose model number contains "RMZ".
        /// </summary>
        public DeviceClass RmzDevice = null;

        /// <summary>
        /// Each of the three lists is the device's data for one class (0xC2, 0xE1, 0xE2), filled in
        /// that order by Refresher_Tick. RefreshGrid walks each list in step with the grid rows, so
        /// list order matches row order.
        /// </summary>
        public List<ClassDataClass> All4000Classes = null;
        public List<ClassDataClass> All7000Classes = null;
        public List<ClassDataClass> All8000Classes = null;

        /// <summary>
        /// Alternates 0 and 1 across ticks, so the 0xC2 and 0xE2 reads are spread over alternate
        /// ticks.
        /// </summary>
        public int PollIndex = 0;
        /// <summary>
        /// One-based slot number to focus and open for editing on the next grid refresh; 0 means
        /// none, and RefreshGrid resets it to 0 after use.
        /// </summary>
        public int StartAtSlot = 0;

        public Timer Refresher;

        // Used for doubleclicking
        private int LOOP_COL;
        private int DEV_COL;
        private int BUS_COL;
        private int ZONE_COL;
        private int INSTANCE_COL;
        private int OUTPUT_COL;

        public Alarm2MappingClass(Panel Parent)
        {
            // The timer starts in the constructor, before Devices may be assigned, which is why
            // the tick handler checks for nulls first.
            Refresher = new Timer();
            Refresher.Interval = 500;
            Refresher.Tick += Refresher_Tick;
            Refresher.Enabled = true;

            ParentControl = Parent;
            BuildGrid();
        }
        public Alarm2MappingClass(Panel Parent, List<DeviceClass> DevicesList)
            : this(Parent)
        {
            this.Devices = DevicesList;
        }


        /// <summary>
        /// Each tick finishes only one setup step or one refresh. The first tick that finds the RMZ
        /// device returns at once, so the class lists are resolved on a later tick. A class lookup
        /// that finds no data returns and is retried on the next tick.
        /// </summary>
        private void Refresher_Tick(object sender, EventArgs e)
        {
            if (!TreeGrid.Visible)
                return;

            if (Devices == null)
                return;
            
            if (RmzDevice == null)
            {
                RmzDevice = Devices.Find(delegate(DeviceClass D) { return D.DeviceInfo.ModelNumber.Contains("RMZ"); });
                return;
            }

            if (All4000Classes == null)
            {
                ClassInfoClass C = RmzDevice.ClassesInfo.Find(delegate(ClassInfoClass C2) { return C2.ClassId == 0xC2; });
                if (C == null || C.ClassData.Count == 0)
                    return;
                All4000Classes = C.ClassData;
            }
            if (All7000Classes == null)
            {
                ClassInfoClass C = RmzDevice.ClassesInfo.Find(delegate(ClassInfoClass C2) { return C2.ClassId == 0xE1; });
                if (C == null || C.ClassData.Count == 0)
                    return;
                All7000Classes = C.ClassData;
            }
            if (All8000Classes == null)
            {
                ClassInfoClass C = RmzDevice.ClassesInfo.Find(delegate(ClassInfoClass C2) { return C2.ClassId == 0xE2; });
                if (C == null || C.ClassData.Count == 0)
                    return;
                All8000Classes = C.ClassData;
            }

            // Rows are built until there is one per 0xC2 entry. Only after that does the grid get
            // refreshed, and any exception from the refresh is dropped so the timer keeps running.
            if (TreeGrid.Nodes.Count < All4000Classes.Count)
                BuildSlots();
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

            GetFreshData();
        }
        private void BuildGrid()
        {
            TreeGrid = new CommonTools.TreeListView();
            // The Tag points back to this object, so code holding only the control can reach its
            // owner.
            TreeGrid.Tag = this;
            ContextMenuStrip MenuContainer = new ContextMenuStrip();
            MenuContainer.Items.Add("Do This Thing");
            TreeGrid.DoubleClick += TreeGrid_DoubleClick;


            TreeGrid.Location = new Point(1, 1);
            TreeGrid.Name = "treeListViewHeatDig";
            TreeGrid.Size = new Size(800, 400);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;

            TreeGrid.Parent = ParentControl;
            TreeGrid.Images = new ImageList();

            CommonTools.TreeListColumn LPColumn = new CommonTools.TreeListColumn("treeLoop");
            LPColumn.Width = 75;
            LPColumn.Caption = "Loop";
            CommonTools.TreeListColumn DevColumn = new CommonTools.TreeListColumn("treeDevice");
            DevColumn.Width = 130;
            DevColumn.Caption = "Device";
            CommonTools.TreeListColumn BusColumn = new CommonTools.TreeListColumn("treeBus");
            BusColumn.Width = 120;
            BusColumn.Caption = "Bus";
            CommonTools.TreeListColumn ZoneColumn = new CommonTools.TreeListColumn("treeZone");
            ZoneColumn.Width = 40;
            ZoneColumn.Caption = "Zone";
            CommonTools.TreeListColumn InstColumn = new CommonTools.TreeListColumn("treeInstance");
            InstColumn.Width = 60;
            InstColumn.Caption = "Instance";
            CommonTools.TreeListColumn OutColumn = new CommonTools.TreeListColumn("treeOutputValue");
            OutColumn.Width = 70;
            OutColumn.Caption = "Output";

            // The column indices must follow the Add order. RefreshGrid and the double-click
            // handler use them to read and write cells.
            TreeGrid.Columns.Add(LPColumn); LOOP_COL = 0;
            TreeGrid.Columns.Add(DevColumn); DEV_COL = 1;
            TreeGrid.Columns.Add(BusColumn); BUS_COL = 2;
            TreeGrid.Columns.Add(ZoneColumn); ZONE_COL = 3;
            TreeGrid.Columns.Add(InstColumn); INSTANCE_COL = 4;
            TreeGrid.Columns.Add(OutColumn); OUTPUT_COL = 5;


        }

        /// <summary>
        /// Column 0 holds the "Slot N" text created by BuildSlots, so splitting on the space gives
        /// N. For example, "Slot 3" gives 3. The form receives the current selection and the four
        /// save callbacks, which act on this object's device.
        /// </summary>
        private void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            if (this.TreeGrid.FocusedNode == null)
                return;

            CommonTools.Node DoubleClickedNode = TreeGrid.FocusedNode;
            string SlotsNumberString = DoubleClickedNode[0].ToString().Split(' ')[1];
            int SlotsNumber = int.Parse(SlotsNumberString);

            RmzAlarm2MappingForm EditForm = new RmzAlarm2MappingForm();
            EditForm.Devices = this.Devices;
            EditForm.RmzDevice = this.RmzDevice;
            EditForm.NodeList = this.TreeGrid.NodesSelection;
            EditForm.labelConfigurationItem.Text = "Alarm 2 Outputs";
            EditForm.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
            EditForm.labelSlot.Text = DoubleClickedNode[LOOP_COL].ToString();
            EditForm.comboBoxBus.Text = DoubleClickedNode[BUS_COL].ToString();
            EditForm.textBoxZone.Text = DoubleClickedNode[ZONE_COL].ToString();
            EditForm.textBoxInstance.Text = DoubleClickedNode[INSTANCE_COL].ToString();
            EditForm.SelectedNode = this.TreeGrid.FocusedNode;
            EditForm.NodeList = this.TreeGrid.NodesSelection;
            EditForm.SaveMapping = ChangeMappingHandler;
            EditForm.SaveSettings = ChangeSettingsHandler;
            EditForm.SaveSettingsToAll = ChangeSettingsToAllHandler;
            EditForm.SaveEverything = ChangeEverythingHandler;
            EditForm.BuildBrowser();

            EditForm.Show();

        }




        /// <summary>
        /// Adds rows named "Slot 1", "Slot 2", and so on, numbered one-based from the current node
        /// count, until there is one row per 0xC2 entry. It then queues a full read of the dynamic,
        /// 0xC2 and 0xE2 values.
        /// </summary>
        public void BuildSlots()
        {
            if (this.TreeGrid == null)
                BuildGrid();

            if (All4000Classes == null)
                return;

            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {

                CommonTools.Node New = (CommonTools.Node)TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
            }

            RefreshDynamicData();
            Refresh4000();
            Refresh8000();
        }
        /// <summary>
        /// Walks each cached list in step with the sibling rows from the first node. The rows must
        /// be at least as many as the list entries; otherwise NextSibling gives null and the next
        /// indexer throws. Refresher_Tick catches that exception.
        /// </summary>
        public void RefreshGrid()
        {
            CommonTools.Node No = TreeGrid.Nodes.FirstNode;

            foreach (ClassDataClass Data in All4000Classes)
            {
                ClassDataClass D = Data;
                // Bus is 0xC2 member 46 and zone is member 47. Bus 0 leaves the Device cell empty,
                // as FindDeviceAtZone returns "".
                byte Bus = D.FindMember(46).Value.Byte; // nv /46
                No[DEV_COL] = FindDeviceAtZone(Bus, D.FindMember(47).Value.Byte);// nv /47
                No[BUS_COL] = BusToString(Bus);// nv /46
                No[ZONE_COL] = D.FindMember(47).Value.String;// nv /47
                No[INSTANCE_COL] = D.FindMember(48).Value.String;// nv /48
                No = No.NextSibling;
            }
            No = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass Data in All7000Classes)
            {
                ClassDataClass D = Data;
                // Member 20 of class 0xE1 is the value that RefreshDynamicData reads as 0x14. It
                // is shown in binary padded to four digits; for example, 5 becomes "101", then
                // "0101".
                ushort Outputs = D.FindMember(20).Value.UInt16;
                No[OUTPUT_COL] = System.Convert.ToString(Outputs, 2).PadLeft(4, '0');
                No = No.NextSibling;
            }
            No = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass Data in All8000Classes)
            {
                ClassDataClass D = Data;

                No = No.NextSibling;
            }
            TreeGrid.Refresh();

            // Converts the one-based slot to a zero-based node index. It then simulates a
            // double-click so the edit form opens on that row.
            if (StartAtSlot > 0)
            {
                TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
                TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
                TreeGrid_DoubleClick(TreeGrid, null);
                StartAtSlot = 0;
            }


        }

        /// <summary>
        /// The bus text is parsed from the part before the first space. This matches BusToString
        /// output, so "3 Modbus" gives 3. A non-number or a value over 255 in any field makes
        /// Convert.ToByte throw, and the method returns without writing. The slot number from the
        /// row text is used directly as the 0xC2 instance, and all three members go out in one
        /// WriteRandom call.
        /// </summary>
        private void ChangeMappingHandler(RmzMappingForm EditForm)
        {
            byte Slot = 0, Bus = 0, Zone = 0, Inst = 0;
            try
            {
                Bus = Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
                Zone = Convert.ToByte(EditForm.textBoxZone.Text);
                Inst = Convert.ToByte(EditForm.textBoxInstance.Text);
            }
            catch(Exception)
            {
                return;
            }


            // The slot number is parsed outside the try block, so a malformed row label throws to
            // the caller.
            Slot = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);

            List<WatbusAttributes> Attributes = new List<WatbusAttributes>();
            WatbusAttributes W;
            W = new WatbusAttributes();
            W.ClassId = 0xC2;
            W.Instance = (int)Slot;
            W.Representation = DataRepresentation.Unsigned8Bit;
            W.MemberId = 47;
            W.ValueAsLong = Zone;
            Attributes.Add(W);
            W = new WatbusAttributes();
            W.ClassId = 0xC2;
            W.Instance = (int)Slot;
            W.Representation = DataRepresentation.Unsigned8Bit;
            W.MemberId = 48;
            W.ValueAsLong = Inst;
            Attributes.Add(W);
            W = new WatbusAttributes();
            W.ClassId = 0xC2;
            W.Instance = (int)Slot;
            W.Representation = DataRepresentation.Unsigned8Bit;
            W.MemberId = 46;
            W.ValueAsLong = Bus;
            Attributes.Add(W);
            RmzDevice.WriteRandom(Attributes);
        }
        /// <summary>
        /// Only the cycle time is parsed from the form. An unparsable value returns before anything
        /// is written.
        /// </summary>
        private void ChangeSettingsHandler(RmzMappingForm EditForm)
        {
            byte Slot = 0;
            float CycleTime, OutHigh, OutLow;

            try
            {
                CycleTime = Convert.ToSingle(EditForm.textBoxCycleTime.Text);
                OutHigh = 0;
                OutLow = 0;
            }
            catch(Exception)
            {
                return;
            }

            Slot = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);

            WriteToSlot(Slot, CycleTime, OutHigh, OutLow);
        }
        /// <summary>
        /// Applies the form's cycle time to every selected row in turn. An exception partway
        /// through stops the loop silently, and the rows before it stay written.
        /// </summary>
        private void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
        {
            try
            {
                float CycleTime = Convert.ToSingle(EditForm.textBoxCycleTime.Text);
                float OutHigh = 0;
                float OutLow = 0;
                foreach (CommonTools.Node n in TreeGrid.NodesSelection)
                {
                    byte Slot = Convert.ToByte(n[0].ToString().Split(' ')[1]);
                    WriteToSlot(Slot, CycleTime, OutHigh, OutLow);
                }
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Builds a single write of 0xE2 member 26 as a float for the given instance. Only
        /// CycleTime reaches the device.
        /// </summary>
        private void WriteToSlot(byte SlotInstance, float CycleTime, float ScaleHigh, float ScaleLow)
        {
            List<WatbusAttributes> Attributes = new List<WatbusAttributes>();

            WatbusAttributes Cycle = new WatbusAttributes();
            Cycle.ClassId = 0xE2;
            Cycle.Instance = SlotInstance;
            Cycle.Representation = DataRepresentation.FloatingPoint;
            Cycle.MemberId = 26;
            Cycle.ValueAsFloat = CycleTime;
            Attributes.Add(Cycle);

            RmzDevice.WriteRandom(Attributes);
        }
        /// <summary>
        /// The two handlers parse their own fields, so a bad mapping field does not stop the
        /// settings write, and the reverse also holds.
        /// </summary>
        private void ChangeEverythingHandler(RmzMappingForm EditForm)
        {
            ChangeMappingHandler(EditForm);
            ChangeSettingsHandler(EditForm);
        }

        /// <summary>
        /// The number comes first in the text so ChangeMappingHandler can parse it back from the
        /// bus combo box. Unknown values keep their number, for example "7 ???".
        /// </summary>
        public string BusToString(byte Bus)
        {
            switch ((int)Bus)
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
        /// Queues the dynamic read on every call. It then alternates 0xC2 and 0xE2 reads. Any
        /// PollIndex other than 0 or 1 is reset to 0 and then incremented, so the next call reads
        /// 0xE2.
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

            PollIndex++;
            if (PollIndex == 2)
                PollIndex = 0;
        }
        /// <summary>
        /// Requests 0xE1 member 0x14 for each instance listed in the 0xC2 data. All of them go in
        /// one request, without the batching used by the other refresh methods.
        /// </summary>
        private void RefreshDynamicData()
        {
            if (RmzDevice == null)
                return;

            List<AttributeId> attributes = new List<AttributeId>();
            attributes.Add(AttributeId.Value);
            List<Talvevan.EZZone.Watbus.Cmi> cmis = new List<Talvevan.EZZone.Watbus.Cmi>();

            foreach (ClassDataClass C in All4000Classes)
            {
                Talvevan.EZZone.Watbus.Cmi NewCmi = new Talvevan.EZZone.Watbus.Cmi();
                NewCmi.ClassId = 0xE1;
                NewCmi.MemberId = 0x14;
                NewCmi.InstanceId = C.Instance;
                cmis.Add(NewCmi);
            }

            RmzDevice.ReadRandom(cmis, attributes, PollComplete);
        }
        /// <summary>
        /// Class 194 is 0xC2. Three members are requested per instance: bus, zone and instance. The
        /// list is sent whenever it passes 30 entries, which happens after 11 instances, or 33
        /// requests. For example, 16 slots give one request of 33 and one of 15.
        /// </summary>
        private void Refresh4000()
        {
            if (RmzDevice == null)
                return;

            Talvevan.EZZone.Watbus.Cmi cmi;

            List<AttributeId> attributes = new List<AttributeId>();
            attributes.Add(AttributeId.Value);
            List<Talvevan.EZZone.Watbus.Cmi> cmis = new List<Talvevan.EZZone.Watbus.Cmi>();

            foreach (ClassDataClass C in All4000Classes)
            {
                cmi = new Talvevan.EZZone.Watbus.Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 46;
                cmi.InstanceId = C.Instance;
                cmis.Add(cmi);

                cmi = new Talvevan.EZZone.Watbus.Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 47;
                cmi.InstanceId = C.Instance;
                cmis.Add(cmi);

                cmi = new Talvevan.EZZone.Watbus.Cmi();
                cmi.ClassId = 194;
                cmi.MemberId = 48;
                cmi.InstanceId = C.Instance;
                cmis.Add(cmi);

                if (cmis.Count > 30)
                {
                    RmzDevice.ReadRandom(cmis, attributes, PollComplete);
                    cmis = new List<Talvevan.EZZone.Watbus.Cmi>();
                }
            }
            // Sends whatever is left after the last full batch.
            if (cmis.Count > 0)
                RmzDevice.ReadRandom(cmis, attributes, PollComplete);
        }
        /// <summary>
        /// Class 226 is 0xE2. Members 26, 24 and 25 are requested per instance and batched the same
        /// way as Refresh4000.
        /// </summary>
        private void Refresh8000()
        {
            if (RmzDevice == null)
                return;

            Talvevan.EZZone.Watbus.Cmi cmi;

            List<AttributeId> attributes = new List<AttributeId>();
            attributes.Add(AttributeId.Value);
            List<Talvevan.EZZone.Watbus.Cmi> cmis = new List<Talvevan.EZZone.Watbus.Cmi>();

            foreach (ClassDataClass C in All8000Classes)
            {
                cmi = new Talvevan.EZZone.Watbus.Cmi();
                cmi.ClassId = 226;
                cmi.MemberId = 26;
                cmi.InstanceId = C.Instance;
                cmis.Add(cmi);

                cmi = new Talvevan.EZZone.Watbus.Cmi();
                cmi.ClassId = 226;
                cmi.MemberId = 24;
                cmi.InstanceId = C.Instance;
                cmis.Add(cmi);

                cmi = new Talvevan.EZZone.Watbus.Cmi();
                cmi.ClassId = 226;
                cmi.MemberId = 25;
                cmi.InstanceId = C.Instance;
                cmis.Add(cmi);

                if (cmis.Count > 30)
                {
                    RmzDevice.ReadRandom(cmis, attributes, PollComplete);
                    cmis = new List<Talvevan.EZZone.Watbus.Cmi>();
                }
            }
            if (cmis.Count > 0)
                RmzDevice.ReadRandom(cmis, attributes, PollComplete);
        }
        /// <summary>
        /// The completion callback passed to every ReadRandom call.
        /// </summary>
        private void PollComplete(Transaction Trans) 
        {
        }
        /// <summary>
        /// Bus 0 returns an empty name. For any other bus, the first device whose zone equals Zone
        /// is returned, whatever its bus.
        /// </summary>
        private string FindDeviceAtZone(byte Bus, byte Zone)
        {
            if(Bus == 0)
                return "";
            DeviceClass DeviceForSure = Devices.Find(delegate(DeviceClass D) { return D.DeviceInfo.Zone == Zone; });
            if (DeviceForSure == null)
                return "";
            return DeviceForSure.DeviceInfo.ModelNumber;
        }
    }
}
