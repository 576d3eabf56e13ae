/*
 * Shows and edits the current-transformer input mapping of the first device whose model number
 * contains "RMZ", in a twelve-column tree grid with one row per slot. A 500 ms timer drives
 * everything: it waits for the device list, finds that device, caches its class 194, 195 and 192
 * data lists, then builds the slot rows once and afterwards redraws them from the cached lists on
 * each tick while issuing fresh reads. Double-clicking a row opens an edit form filled from the
 * row's cells, and the form's save delegates come back to handlers here that parse the form text
 * and write class 194 or 195 members to the device.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonTools;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    class CtMappingClass
    {
        /// <summary>
        /// Panel the grid is docked into; it must be set before BuildGrid runs.
        /// </summary>
        public Control ParentControl;
        /// <summary>
        /// Grid whose column order (0 Loop through 11 Fault) is the index used by every n[i] read
        /// and write in this class.
        /// </summary>
        public TreeListView TreeGrid;
        public List<DeviceClass> Devices;
        /// <summary>
        /// Stays null until a tick finds it in Devices; the later tick stages and all write
        /// handlers depend on it.
        /// </summary>
        public DeviceClass RmzDevice;
        /// <summary>
        /// Cached data list for class 194; its count sets the number of slot rows.
        /// </summary>
        public List<ClassDataClass> All4000Classes;//CT Input Mapping
        /// <summary>
        /// Cached data list for class 195, walked row by row alongside the slot rows.
        /// </summary>
        public List<ClassDataClass> All4001Classes;//Heater Settings Classes
        /// <summary>
        /// Cached data list for class 192, also walked row by row alongside the slot rows.
        /// </summary>
        public List<ClassDataClass> All2000Classes;//Byte 24 is the float CT reading
        /// <summary>
        /// Single polling timer; it is the only thing that moves the class from discovery to
        /// display.
        /// </summary>
        public Timer Refresher;

        /// <summary>
        /// Alternates between 0 and 1 so that GetFreshData refreshes class 194 and class 195 on
        /// alternate ticks.
        /// </summary>
        public int PollIndex = 0;
        /// <summary>
        /// One-based slot number whose editor RefreshGrid opens once; for example, 3 selects
        /// Nodes[2], which is "Slot 3". A value of 0 means no request.
        /// </summary>
        public int StartAtSlot = 0;
        
        //For showing the mapping display
        public CtMappingClass(Panel Parent)
        {
            // The timer starts before Devices is assigned, so the tick returns early until the
            // second constructor has run.
            Refresher = new Timer();
            Refresher.Interval = 500;
            Refresher.Tick += new EventHandler(Refresher_Tick);
            Refresher.Enabled = true;
            ParentControl = Parent;
            BuildGrid();
        }
        //This is for the traditional Device>Setup
        public CtMappingClass(Panel Parent, List<DeviceClass> DevicesList)
            : this(Parent)
        {
            // Assigned after the chained constructor has already built the grid and started the
            // timer.
            Devices = DevicesList;
        }
        void Refresher_Tick(object sender, EventArgs e)
        {
            // Polling pauses while the grid is hidden, so a hidden view sends no reads.
            if (!TreeGrid.Visible) return;
            if (Devices == null) return;
            if (RmzDevice == null)
            {
                // The tick only locates the device and then returns; caching the class data and
                // drawing wait for the next tick, 500 ms later.
                RmzDevice = Devices.Find(delegate(DeviceClass D) { return D.DeviceInfo.ModelNumber.Contains("RMZ"); });
                return;
            }
            else
            {
                if (RmzDevice == null) return;
                //Get the classes we need
                if (All4000Classes == null)
                {
                    // Each class list is cached once. If the class is missing or has no instances
                    // yet, the tick returns and the lookup is retried on the next tick.
                    ClassInfoClass CInfo = RmzDevice.ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == 194; });
                    if (CInfo == null) return;
                    if (CInfo.ClassData.Count == 0) return;
                    All4000Classes = CInfo.ClassData;
                }
                if (All4001Classes == null)
                {
                    ClassInfoClass CInfo = RmzDevice.ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == 195; });
                    if (CInfo == null) return;
                    if (CInfo.ClassData.Count == 0) return;
                    All4001Classes = CInfo.ClassData;
                }
                if (All2000Classes == null)
                {
                    ClassInfoClass CInfo = RmzDevice.ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == 192; });
                    if (CInfo == null) return;
                    if (CInfo.ClassData.Count == 0) return;
                    All2000Classes = CInfo.ClassData;
                }
                // Rows are built on the first pass, when there are fewer nodes than class 194
                // instances. After that the grid is only redrawn, and any exception from the
                // redraw is swallowed so the timer keeps running.
                if (TreeGrid.Nodes.Count < All4000Classes.Count) BuildSlots();
                else try { RefreshGrid(); }
                    catch { }
                // Reads are requested even on the build pass, so the values are refreshed after
                // every draw.
                GetFreshData();
            }
        }

        private void BuildGrid()
        {
            // The grid carries a reference back to this object in Tag, so code that holds only the
            // control can reach the mapping state.
            TreeGrid = new TreeListView();

            //Make this TreeList hold a refrence to the mapping class
            TreeGrid.Tag = this;

            var LoopMenu = new ContextMenuStrip();
            LoopMenu.Items.Add("Do This Thing");
            // Double-click is the only way, besides StartAtSlot, to open the editor for a row.
            TreeGrid.DoubleClick += new EventHandler(TreeGrid_DoubleClick);

            TreeGrid.Location = new System.Drawing.Point(1, 1);
            TreeGrid.Name = "treeListViewControlLoop";
            TreeGrid.Size = new System.Drawing.Size(800, 400);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            // Setting Parent adds the grid to the panel. With Dock set to Fill, the Location and
            // Size values above are overridden.
            TreeGrid.Parent = ParentControl;

            //This makes a new un-populated image list - just so nulls are ignored
            TreeGrid.Images = new System.Windows.Forms.ImageList();

            //Make a column for each setting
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
            treeZone.CellFormat.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            treeZone.Caption = "Zone";
            TreeListColumn treeInstance = new TreeListColumn("treeInstance");
            treeInstance.Width = 60;
            treeInstance.CellFormat.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            treeInstance.Caption = "Instance";
            TreeListColumn treeSensorValue = new TreeListColumn("treeSensorValue");
            treeSensorValue.Width = 100;
            treeSensorValue.Caption = "CT Reading";
            TreeListColumn treeScaleHigh = new TreeListColumn("treeScaleHigh");
            treeScaleHigh.Width = 80;
            treeScaleHigh.Caption = "Scale High";
            TreeListColumn treeOffset = new TreeListColumn("treeOffset");
            treeOffset.Width = 80;
            treeOffset.Caption = "Offset";
            TreeListColumn treeFaultFunction = new TreeListColumn("treeFaultFunction");
            treeFaultFunction.Width = 100;
            treeFaultFunction.Caption = "Fail Function";
            TreeListColumn treeHiTrip = new TreeListColumn("treeHiTrip");
            treeHiTrip.Width = 80;
            treeHiTrip.Caption = "High Trip";
            TreeListColumn treeLoTrip = new TreeListColumn("treeLoTrip");
            treeLoTrip.Width = 80;
            treeLoTrip.Caption = "Low Trip";
            TreeListColumn treeFault = new TreeListColumn("treeFault");
            treeFault.Width = 100;
            treeFault.Caption = "Fault";

            // The order in which columns are added fixes the cell indexes 0 to 11 that RefreshGrid
            // and the editor use.
            TreeGrid.Columns.Add(treeLoop);
            TreeGrid.Columns.Add(treeDevice);
            TreeGrid.Columns.Add(treeBus);
            TreeGrid.Columns.Add(treeZone);
            TreeGrid.Columns.Add(treeInstance);
            TreeGrid.Columns.Add(treeSensorValue);
            TreeGrid.Columns.Add(treeScaleHigh);
            TreeGrid.Columns.Add(treeOffset);
            TreeGrid.Columns.Add(treeFaultFunction);
            TreeGrid.Columns.Add(treeHiTrip);
            TreeGrid.Columns.Add(treeLoTrip);
            TreeGrid.Columns.Add(treeFault);
        }
        void TreeGrid_DoubleClick(object sender, EventArgs e)
        {
            // Nothing happens if no row has focus, for example after a double-click on an empty
            // area.
            if (TreeGrid.FocusedNode == null) return;
            //Get the Slot #
            Node n = TreeGrid.FocusedNode;
            // Row captions have the form "Slot N", so the second space-separated token is the slot
            // number; "Slot 7" gives 7.
            string SlotStr = n[0].ToString().Split(new char[] { ' ' })[1];
            int Slot = int.Parse(SlotStr);
            //Edit the settings
            RmzCtMappingForm sett = new RmzCtMappingForm();
            sett.Devices = Devices;
            sett.RmzDevice = RmzDevice;
            sett.NodeList = TreeGrid.NodesSelection;
            sett.labelConfigurationItem.Text = "CT Input";
            sett.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
            sett.labelSlot.Text = n[0].ToString();
            // The cell text is copied as it is, for example "3 Modbus". The save handlers later
            // recover the code from the first token.
            sett.comboBoxBus.Text = n[2].ToString();
            sett.textBoxZone.Text = n[3].ToString(); sett.textBoxInstance.Text = n[4].ToString();
            sett.textBoxCtScaleHigh.Text = n[6].ToString(); sett.textBoxCtScaleOffset.Text = n[7].ToString(); sett.comboBoxHeaterFunction.Text = n[8].ToString();
            sett.textBoxHighCurrentTrip.Text = n[9].ToString(); sett.textBoxLowCurrentTrip.Text = n[10].ToString();

            //Assign a function that handles the save/back action
            sett.SelectedNode = TreeGrid.FocusedNode;
            sett.NodeList = TreeGrid.NodesSelection;
            // The four delegates call back into this object when the form saves: mapping only,
            // settings only, settings for every selected row, or both.
            sett.SaveMapping = new RmzMappingForm.ChangesCompleteDelegate(ChangeMappingHandler);
            sett.SaveSettings = new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsHandler);
            sett.SaveSettingsToAll = new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsToAllHandler);
            sett.SaveEverything = new RmzMappingForm.ChangesCompleteDelegate(ChangeEverythingHandler);

            //Make the form fancy
            sett.BuildBrowser();

            //Show the form
            sett.Show();
        }

        /// <summary>
        /// Adds "Slot 1", "Slot 2" and so on until there is one row per class 194 instance; 16
        /// instances give Slot 1 to Slot 16. It then issues reads for all three classes at once
        /// instead of alternating.
        /// </summary>
        public void BuildSlots()
        {
            //Add to grid
            if (TreeGrid == null) BuildGrid();
            if (All4000Classes == null) return;
            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {
                Node n = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
            }
            //Make sure the grid is populated 1st
            RefreshDynamicData();
            //Start the updater
            Refresh4000();
            Refresh4001();
        }

        //This takes an existing tree grid and just updates the values/formats
        public void RefreshGrid()
        {
            // Each loop walks the rows through NextSibling in step with one class list. List entry
            // k is taken to belong to row k+1, and each list must have no more entries than there
            // are rows.
            Node n = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass C in All4000Classes)
            {
                //Model, Bus, Zone, Instance
                byte Bus = C.FindMember(30).Value.Byte;
                n[1] = FindDeviceAtZone(Bus, C.FindMember(31).Value.Byte);
                n[2] = BusToString(Bus);
                n[3] = C.FindMember(31).Value.String;
                n[4] = C.FindMember(32).Value.String; ;
                n = n.NextSibling;
            }
            n = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass C in All2000Classes)
            {
                //Sensor, Fault
                MemberDataClass M = C.FindMember(68);
                // The CT reading, member 24, is shown with two decimals only when member 68
                // exists; for example, 12.3456 becomes "12.35". Otherwise the cell keeps its
                // previous text.
                if (M != null) n[5] = C.FindMember(24).Value.Float.ToString("F2");
                n[11] = HeaterFaultToString(C.FindMember(18).Value.Byte);
                n = n.NextSibling;
            }
            n = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass C in All4001Classes)
            {
                //Scale, Offset, Function, HiLimit, LowLimit
                n[6] = C.FindMember(28).Value.String;
                n[7] = C.FindMember(29).Value.String;
                n[8] = HeaterFunctionToString(C.FindMember(25).Value.Byte);
                n[9] = C.FindMember(26).Value.String;
                n[10] = C.FindMember(27).Value.String;
                n = n.NextSibling;
            }

            //Refresh
            TreeGrid.Refresh();

            //See if there is a request to edit one, because someone clicked a bar graph
            if (StartAtSlot > 0)
            {
                TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
                TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
                TreeGrid_DoubleClick(TreeGrid, null);
                StartAtSlot = 0;
            }
        }

        void ChangeMappingHandler(RmzMappingForm EditForm)
        {
            byte Slot, NewBus, NewZone, NewInstance;
            try
            {
                // The bus code is the first token of the combo text, so "3 Modbus" gives 3. If any
                // field is not a number or is above 255, the exception is caught and nothing is
                // written.
                NewBus = Convert.ToByte(EditForm.comboBoxBus.Text.Split(new char[] { ' ' })[0]);
                NewZone = Convert.ToByte(EditForm.textBoxZone.Text);
                NewInstance = Convert.ToByte(EditForm.textBoxInstance.Text);
            }
            catch (Exception)
            {
                return;
            }
            string SlotStr = EditForm.SelectedNode[0].ToString();
            // The slot number is parsed outside the try block, so a bad caption throws to the
            // form.
            Slot = Convert.ToByte(SlotStr.Split(new char[] { ' ' })[1]);
            // Zone (31), instance (32) and bus (30) of class 194 are written in a single
            // WriteRandom call, with the slot as the instance.
            List<WatbusAttributes> Attributes = new List<WatbusAttributes>();
            WatbusAttributes attr = new WatbusAttributes();
            attr.ClassId = 194;
            attr.Instance = Slot;
            attr.Representation = DataRepresentation.Unsigned8Bit;
            attr.MemberId = 31;
            attr.ValueAsLong = NewZone;
            Attributes.Add(attr);
            attr = new WatbusAttributes();
            attr.ClassId = 194;
            attr.Instance = Slot;
            attr.Representation = DataRepresentation.Unsigned8Bit;
            attr.MemberId = 32;
            attr.ValueAsLong = NewInstance;
            Attributes.Add(attr);
            attr = new WatbusAttributes();
            attr.ClassId = 194;
            attr.Instance = Slot;
            attr.Representation = DataRepresentation.Unsigned8Bit;
            attr.MemberId = 30;
            attr.ValueAsLong = NewBus;
            Attributes.Add(attr);
            RmzDevice.WriteRandom(Attributes);
        }
        void ChangeSettingsHandler(RmzMappingForm EditForm)
        {
            // Writes only to the slot of the row that was focused when the form opened. Parse
            // errors in WriteToSlot are not caught here.
            byte SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(new char[] { ' ' })[1]);
            WriteToSlot(SlotInstance, EditForm);
        }
        void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
        {
            try
            {

                // Writes the same form values to every selected row. One try block covers the
                // whole loop, so the first failure stops the remaining slots, and slots already
                // written keep their new values.
                foreach (Node n in TreeGrid.NodesSelection)
                {
                    byte SlotInstance = Convert.ToByte(n[0].ToString().Split(new char[] { ' ' })[1]);
                    WriteToSlot(SlotInstance, EditForm);
                }
            }
            catch (Exception)
            { 
            }
        }
        private void WriteToSlot(byte SlotInstance, RmzMappingForm EditForm)
        {
            List<WatbusAttributes> Attributes = new List<WatbusAttributes>();
            WatbusAttributes attr;
            // All five values are parsed before any attribute is built, so an invalid entry throws
            // before anything is sent. The function code is the first token, so "3 High and Low"
            // gives 3.
            byte NewFunction = Convert.ToByte(EditForm.comboBoxHeaterFunction.Text.Split(new char[] { ' ' })[0]);
            float NewScale = Convert.ToSingle(EditForm.textBoxCtScaleHigh.Text);
            float NewOffset = Convert.ToSingle(EditForm.textBoxCtScaleOffset.Text);
            float NewHighTrip = Convert.ToSingle(EditForm.textBoxHighCurrentTrip.Text);
            float NewLowTrip = Convert.ToSingle(EditForm.textBoxLowCurrentTrip.Text);
            attr = new WatbusAttributes();
            attr.ClassId = 195;
            attr.Instance = SlotInstance;
            // Trip limits, scale and offset (members 26 to 29) are written as floats. The function
            // (member 25) is written as an unsigned byte.
            attr.Representation = DataRepresentation.FloatingPoint;
            attr.MemberId = 26;
            attr.ValueAsFloat = NewHighTrip;
            Attributes.Add(attr);
            attr = new WatbusAttributes();
            attr.ClassId = 195;
            attr.Instance = SlotInstance;
            attr.Representation = DataRepresentation.FloatingPoint;
            attr.MemberId = 27;
            attr.ValueAsFloat = NewLowTrip;
            Attributes.Add(attr);
            attr = new WatbusAttributes();
            attr.ClassId = 195;
            attr.Instance = SlotInstance;
            attr.Representation = DataRepresentation.FloatingPoint;
            attr.MemberId = 28;
            attr.ValueAsFloat = NewScale;
            Attributes.Add(attr);
            attr = new WatbusAttributes();
            attr.ClassId = 195;
            attr.Instance = SlotInstance;
            attr.Representation = DataRepresentation.FloatingPoint;
            attr.MemberId = 29;
            attr.ValueAsFloat = NewOffset;
            Attributes.Add(attr);
            attr = new WatbusAttributes();
            attr.ClassId = 195;
            attr.Instance = SlotInstance;
            attr.Representation = DataRepresentation.Unsigned8Bit;
            attr.MemberId = 25;
            attr.ValueAsLong = NewFunction;
            Attributes.Add(attr);
            RmzDevice.WriteRandom(Attributes);
        }
        void ChangeEverythingHandler(RmzMappingForm EditForm)
        {
            // If the mapping fields fail to parse, the mapping handler returns without writing,
            // but the settings are still written.
            ChangeMappingHandler(EditForm);
            ChangeSettingsHandler(EditForm);
        }

        /// <summary>
        /// Each label starts with its numeric code and a space, which lets the edit handlers parse
        /// the code back from the first token. Unknown codes give "N ???".
        /// </summary>
        public string BusToString(byte Bus)
        {
            switch (Bus)
            {
                case 0: return "0 None"; break;
                case 1: return "1 Backplane"; break;
                case 2: return "2 Legacy Watbus"; break;
                case 3: return "3 Modbus"; break;
                case 4: return "4 Optical Card"; break;
                default: return Bus.ToString() + " ???"; break;
            }
        }
        public string ErrorToString(byte Error)
        {
            switch (Error)
            {
                case 0: return "0 None"; break;
                case 1: return "1 Open"; break;
                default: return Error.ToString() + " ???"; break;
            }
        }
        public string HeaterFunctionToString(byte Error)
        {
            switch (Error)
            {
                case 0: return "0 None"; break;
                case 1: return "1 High Fault"; break;
                case 2: return "2 Low Fault"; break;
                case 3: return "3 High and Low"; break;
                default: return Error.ToString() + " ???"; break;
            }
        }
        /// <summary>
        /// The fault codes 1, 2, 4 and 8 are matched one at a time, so a combined value such as 5
        /// falls through to "5 ???".
        /// </summary>
        public string HeaterFaultToString(byte Error)
        {
            switch (Error)
            {
                case 0: return "0 None"; break;
                case 1: return "1 HShorted SSR"; break;
                case 2: return "2 Open SSR"; break;
                case 4: return "4 High Fault"; break;
                case 8: return "8 Low Fault"; break;
                default: return Error.ToString() + " ???"; break;
            }
        }

        /// <summary>
        /// Dynamic values are requested on every tick. The configuration classes alternate:
        /// PollIndex 0 refreshes class 194 and becomes 1, then 1 refreshes class 195 and becomes 2,
        /// which wraps to 0. At 500 ms per tick, each class is requested once every second.
        /// </summary>
        public void GetFreshData()
        {
            RefreshDynamicData();
            if (PollIndex == 0)
                Refresh4000();
            else if (PollIndex == 1)
                Refresh4001();
            else
                PollIndex = 0;
            PollIndex++;
            if (PollIndex == 2) PollIndex = 0;
        }
        //Members 24 & 18
        private void RefreshDynamicData()
        {
            if (RmzDevice == null) return;
            // Two requests are sent: one for member 24 of every class 192 instance, and a second
            // for member 18 of every instance.
            List<AttributeId> References = new List<AttributeId>();
            References.Add(AttributeId.Value);
            //Sensor
            {
                List<Cmi> Addresses = new List<Cmi>();
                //Get them all at once
                foreach (ClassDataClass C in All2000Classes)
                {
                    Cmi single2000 = new Cmi();
                    single2000.ClassId = 192;
                    single2000.MemberId = 24;
                    single2000.InstanceId = C.Instance;
                    Addresses.Add(single2000);
                }
                // Both requests use PollComplete, which does nothing, as their completion
                // callback.
                RmzDevice.ReadRandom(Addresses, References, PollComplete);
            }
            //Faults
            {
                List<Cmi> Faults = new List<Cmi>();
                foreach (ClassDataClass C in All2000Classes)
                {
                    Cmi single2000 = new Cmi();
                    single2000.ClassId = 192;
                    single2000.MemberId = 18;
                    single2000.InstanceId = C.Instance;
                    Faults.Add(single2000);
                }
                RmzDevice.ReadRandom(Faults, References, PollComplete);
            }
        }
        private void Refresh4000()
        {
            if (RmzDevice == null) return;
            AttributeId IdOfInterest = AttributeId.Value;
            List<AttributeId> References = new List<AttributeId>();
            References.Add(IdOfInterest);
            List<Cmi> Addresses = new List<Cmi>();
            // Three addresses are queued per slot, and the batch is sent once it holds more than
            // 30. With 16 slots, this gives one request of 33 addresses after slot 11 and a final
            // request of 15.
            foreach (ClassDataClass Member in All4000Classes)
            {
                Cmi myCmi;
                myCmi = new Cmi();
                myCmi.ClassId = 194;
                myCmi.MemberId = 30;
                myCmi.InstanceId = Member.Instance;
                Addresses.Add(myCmi);
                myCmi = new Cmi();
                myCmi.ClassId = 194;
                myCmi.MemberId = 31;
                myCmi.InstanceId = Member.Instance;
                Addresses.Add(myCmi);
                myCmi = new Cmi();
                myCmi.ClassId = 194;
                myCmi.MemberId = 32;
                myCmi.InstanceId = Member.Instance;
                Addresses.Add(myCmi);
                // The limit is checked only after a whole slot is added, so a batch can hold up to
                // 32 addresses.
                if (Addresses.Count > 30)
                {
                    RmzDevice.ReadRandom(Addresses, References, PollComplete);
                    Addresses = new List<Cmi>();
                }
            }
            //End of addresses
            if (Addresses.Count > 0)
                RmzDevice.ReadRandom(Addresses, References, PollComplete);
        }
        private void Refresh4001()
        {
            if (RmzDevice == null) return;
            AttributeId IdOfInterest = AttributeId.Value;
            List<AttributeId> References = new List<AttributeId>();
            References.Add(IdOfInterest);
            List<Cmi> Addresses = new List<Cmi>();
            // Five addresses are queued per slot, so a batch is sent after every seventh slot at
            // 35 addresses. With 16 slots, this gives requests of 35, 35 and 10.
            foreach (ClassDataClass Member in All4001Classes)
            {
                Cmi myCmi;
                myCmi = new Cmi();
                myCmi.ClassId = 195;
                myCmi.MemberId = 26;
                myCmi.InstanceId = Member.Instance;
                Addresses.Add(myCmi);
                myCmi = new Cmi();
                myCmi.ClassId = 195;
                myCmi.MemberId = 27;
                myCmi.InstanceId = Member.Instance;
                Addresses.Add(myCmi);
                myCmi = new Cmi();
                myCmi.ClassId = 195;
                myCmi.MemberId = 25;
                myCmi.InstanceId = Member.Instance;
                Addresses.Add(myCmi);
                myCmi = new Cmi();
                myCmi.ClassId = 195;
                myCmi.MemberId = 28;
                myCmi.InstanceId = Member.Instance;
                Addresses.Add(myCmi);
                myCmi = new Cmi();
                myCmi.ClassId = 195;
                myCmi.MemberId = 29;
                myCmi.InstanceId = Member.Instance;
                Addresses.Add(myCmi);
                if (Addresses.Count > 30)
                {
                    RmzDevice.ReadRandom(Addresses, References, PollComplete);
                    Addresses = new List<Cmi>();
                }
            }
            //End of addresses
            if (Addresses.Count > 0)
                RmzDevice.ReadRandom(Addresses, References, PollComplete);
        }
        /// <summary>
        /// Completion callback for every read in this class; it performs no work.
        /// </summary>
        private void PollComplete(Transaction Trans)
        {
        }

        /// <summary>
        /// Bus 0 ("0 None") means the slot is unmapped and gives an empty cell. Otherwise the first
        /// device with a matching zone is used, whatever its bus, and an empty string is returned
        /// if there is none.
        /// </summary>
        string FindDeviceAtZone(byte Bus, byte Zone)
        {
            if (Bus == 0) return "";
            DeviceClass Dev = Devices.Find(delegate(DeviceClass D) { return D.DeviceInfo.Zone == Zone; });
            if (Dev == null) return "";
            return Dev.DeviceInfo.ModelNumber;
        }
    }
}
