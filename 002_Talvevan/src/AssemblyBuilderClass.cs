/*
 * Keeps two lists of 40 assembly entries, one per instance (1 for the write list, 2 for the read
 * list), each naming a device parameter by class, member and instance, and shows them in two
 * DataGridViews. Reads queue ReadClass transactions on class 19 for the triples and class 20 for
 * their values. The callbacks only update the lists and set flags, and RefreshGUIs_Tick, called
 * repeatedly by the owner, then rebuilds or refreshes the grids. Edits colour key cells,
 * AcceptChanges vets them, WriteToDevice sends every triple through class 19, and
 * WriteValueToDevice sends typed values through class 20, then rereads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EcMasterDotNet;
using Talvevan.Watbus;
using System.Drawing;

namespace Talvevan
    {
    internal class AssemblyBuilderClass
        {
        /// <summary>
        /// Entries for instance 2; list index k holds assembly member k+1, so transaction member
        /// numbers map back by subtracting one.
        /// </summary>
        public List<AssemblyClass> ReadAssembly;
        public List<AssemblyClass> WriteAssembly;
        /// <summary>
        /// Sets how many entries the constructor creates in each list and how many slots each write
        /// loop walks.
        /// </summary>
        public Int32 NumberOfAssembiesPerInstance = 40;
        public DataGridView MyReadGrid;
        public DataGridView MyWriteGrid;
        /// <summary>
        /// Queue for every device transaction; each read and write method dereferences it without a
        /// check, so it must be assigned before any of them runs.
        /// </summary>
        public TransactionManagerClass TransManagerRef;

        /// <summary>
        /// True while BuildGrid or RefreshGrid write cells, so both CellValueChanged handlers
        /// ignore those programmatic writes and do not mark them as user edits.
        /// </summary>
        Boolean BuildingGrid = false;
        Boolean HandlersConfigured = false;
        /// <summary>
        /// Set by the matching grid's edit handler; AcceptChanges returns at once for that instance
        /// while its flag is false.
        /// </summary>
        Boolean ReadChangesMade = false;
        Boolean WriteChangesMade = false;
        /// <summary>
        /// Cell colours carry row state: salmon marks a user edit, cyan a row AcceptChanges
        /// accepted, green a vetted row that WriteToDevice has queued, and red a value that failed
        /// to parse or validate.
        /// </summary>
        Color dCHANGE_COLOR = Color.LightSalmon;
        Color dNOT_CHANGED_COLOR = Color.White;
        Color dVETTED_COLOR = Color.LightCyan;
        Color dWRITTEN_COLOR = Color.LightGreen;
        Color dFAULT_COLOR = Color.Red;
        /// <summary>
        /// Column positions shared by every grid method; both grids need at least nine columns in
        /// this order.
        /// </summary>
        Int32 ITEM_INDEX = 0;
        Int32 NAME_INDEX = 1;
        Int32 CLASS_INDEX = 2;
        Int32 MEMBER_INDEX = 3;
        Int32 INSTANCE_INDEX =4;
        Int32 DATA_TYPE_INDEX = 5;
        Int32 REF_VALUE_INDEX = 6;
        Int32 WRITE_VALUE_INDEX = 7;
        Int32 ENUM_INDEX = 8;

        public DeviceTreeViewer MyDeviceTree;
        public DeviceClass SelectedDevice;

        /// <summary>
        /// Build flags make RefreshGUIs_Tick recreate all rows; refresh flags make it rewrite
        /// existing rows in place. Responses and Delete_Click set them, and the tick clears them.
        /// </summary>
        Boolean BuildReadGridNeeded;
        Boolean RefreshReadGridNeeded;
        Boolean BuildWriteGridNeeded;
        Boolean RefreshWriteGridNeeded;
        Int32 CurrentMouseOverRowIndex;
        /// <summary>
        /// Row under the pointer at the last right-click, or null when the click missed every row;
        /// Delete_Click works on this row.
        /// </summary>
        DataGridViewRow CurrentMouseOverRow;
        DataGridView CurrentMouseOverGrid;
        Int32 AddAtRowIndex;
        DataGridViewRow AddAtRow;
        DataGridView AddToGrid;

        /// <summary>
        /// These two numbers are both the instance sent in transactions and the key that picks
        /// WriteAssembly (1) or ReadAssembly (2); any other value makes the methods do nothing.
        /// </summary>
        Byte dWRITE_INSTANCE = 1;
        Byte dREAD_INSTANCE = 2;

        /// <summary>
        /// Creates the device tree and fills both lists; each entry gets its 1-based slot number,
        /// so k = 0 yields slot 1 and k = 39 yields slot 40.
        /// </summary>
        public AssemblyBuilderClass()
            {
            MyDeviceTree = new DeviceTreeViewer();
            WriteAssembly = new List<AssemblyClass>();
            ReadAssembly = new List<AssemblyClass>();
            for (Byte k = 0; k < this.NumberOfAssembiesPerInstance; k++)
                {
                WriteAssembly.Add(new AssemblyClass((Byte) (k + 1)));
                ReadAssembly.Add(new AssemblyClass((Byte)(k + 1)));
                }
            }

        private void Add_Click(Object sender, EventArgs e)
            {
            ShowParameterSelector();
            }

        /// <summary>
        /// Resets the entry behind the right-clicked row to the unused state in memory only;
        /// nothing reaches the device until a write. Both grids are flagged for rebuild because the
        /// handler does not check which grid the row came from.
        /// </summary>
        private void Delete_Click(Object sender, EventArgs e)
            {
            if (CurrentMouseOverRow == null) return;
            // Tag holds the AssemblyClass that BuildGrid linked to this row.
            AssemblyClass MyAssembyClass = CurrentMouseOverRow.Tag as AssemblyClass;
            MyAssembyClass.Class = 0;
            MyAssembyClass.Member = 0;
            MyAssembyClass.Instance = 1;
            MyAssembyClass.Description = "UNUSED";
            MyAssembyClass.DataType = "";
            MyAssembyClass.Value = "";
            MyAssembyClass.EnumValue = "";
            this.BuildReadGridNeeded = true;
            this.BuildWriteGridNeeded = true;
            }

        /// <summary>
        /// On a right button, builds a fresh two-item menu, records the row and grid under the
        /// pointer for Delete_Click, and shows the menu at the click point.
        /// </summary>
        private void Event_MouseClick(Object sender, MouseEventArgs e)
            {
            DataGridView MyGrid = sender as DataGridView;
            if (e.Button ==  System.Windows.Forms.MouseButtons.Right)
                {
                System.Windows.Forms.ContextMenu BuilderMenu = new System.Windows.Forms.ContextMenu();
                System.Windows.Forms.MenuItem ItemAdd = new MenuItem();
                ItemAdd.Text = "Add Entry";
                ItemAdd.Click += new EventHandler(this.Add_Click);
                BuilderMenu.MenuItems.Add(ItemAdd);
                ItemAdd = new MenuItem();
                ItemAdd.Text = "Delete Entry";
                ItemAdd.Click += new EventHandler(this.Delete_Click);
                BuilderMenu.MenuItems.Add(ItemAdd);
                // HitTest gives RowIndex -1 over headers or empty space, which leaves
                // CurrentMouseOverRow null so Delete_Click returns without effect.
                DataGridView.HitTestInfo Info = MyGrid.HitTest(e.X, e.Y);
                Int32 RowIndex = Info.RowIndex;
                this.CurrentMouseOverRow = RowIndex >= 0 ? MyGrid.Rows[RowIndex] : null;
                this.CurrentMouseOverGrid = MyGrid;
                BuilderMenu.Show(MyGrid, new System.Drawing.Point(e.X, e.Y));
                }
            }

        /// <summary>
        /// Both grids must be assigned before the first call. HandlersConfigured makes handler
        /// wiring happen once, so repeated calls do not attach duplicate handlers that would fire
        /// twice per event; the tree is refreshed on every call.
        /// </summary>
        public void BuildDeviceChooser()
            {
            if (!this.HandlersConfigured)
                {
                MyReadGrid.CellValueChanged += new DataGridViewCellEventHandler(this.MyReadGrid_CellValueChanged);
                // The read grid opens the menu on MouseDown while the write grid uses MouseClick;
                // both route to the same handler.
                MyReadGrid.MouseDown += new MouseEventHandler(this.Event_MouseClick);
                MyWriteGrid.CellValueChanged += new DataGridViewCellEventHandler(this.MyWriteGrid_CellValueChanged);
                MyWriteGrid.MouseClick += new MouseEventHandler(this.Event_MouseClick);
                HandlersConfigured = true;
                }
            MyDeviceTree.RequestRefresh();
            MyDeviceTree.Refresh();
            }

        /// <summary>
        /// Ignores programmatic writes and the value, write-value and enum columns. Any other
        /// edited cell, such as class or member, turns salmon and records that changes await
        /// AcceptChanges.
        /// </summary>
        void MyReadGrid_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
            {
            if (BuildingGrid) return;
            Boolean IsValueColumn = false;
            if (e.ColumnIndex == this.ENUM_INDEX) IsValueColumn = true;
            if (e.ColumnIndex == this.WRITE_VALUE_INDEX) IsValueColumn = true;
            if (e.ColumnIndex ==  this.REF_VALUE_INDEX) IsValueColumn = true;
            if (IsValueColumn) return;
            MyReadGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = dCHANGE_COLOR;
            ReadChangesMade = true;
            }

        void MyWriteGrid_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
            {
            if (BuildingGrid) return;
            Boolean IsValueColumn = false;
            if (e.ColumnIndex == this.ENUM_INDEX) IsValueColumn = true;
            if (e.ColumnIndex == this.WRITE_VALUE_INDEX) IsValueColumn = true;
            if (e.ColumnIndex == this.REF_VALUE_INDEX) IsValueColumn = true;
            if (IsValueColumn) return;
            MyWriteGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = dCHANGE_COLOR;
            WriteChangesMade = true;
            }
 
        /// <summary>
        /// Sends the whole layout for one instance: every slot gets one WriteSingle on class 19
        /// whose member is the slot number and whose CMI value is the entry's triple. For example,
        /// slot index 0 of the write list goes out as class 19, member 1, instance 1. Slots are
        /// sent whether changed or not.
        /// </summary>
        public void WriteToDevice(Byte Instance)
            {
            if (this.MyDeviceTree.MyTreeView.SelectedNode == null) return;
            DeviceClass MyDevice = (DeviceClass)this.MyDeviceTree.MyTreeView.SelectedNode.Tag;
            if (MyDevice == null) return;
            this.SelectedDevice = MyDevice;
            AssemblyClass MyAssembyClass;
            for (int Index = 0; Index < this.NumberOfAssembiesPerInstance; Index++)
                {
                // An instance other than 1 or 2 returns before anything is queued.
                if (Instance == this.dREAD_INSTANCE) MyAssembyClass = this.ReadAssembly[Index];
                else if (Instance == this.dWRITE_INSTANCE) MyAssembyClass = this.WriteAssembly[Index];
                else return;
                // Only rows AcceptChanges left cyan turn green; the transaction below is queued
                // for every slot regardless of colour.
                if (MyAssembyClass.MyRow.Cells[CLASS_INDEX].Style.BackColor == dVETTED_COLOR)
                    {
                    MyAssembyClass.MyRow.Cells[CLASS_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    MyAssembyClass.MyRow.Cells[MEMBER_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    MyAssembyClass.MyRow.Cells[NAME_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    MyAssembyClass.MyRow.Cells[INSTANCE_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    }
                Transaction MyTransaction = new Transaction();
                MyTransaction.Command = "WriteSingle";
                MyTransaction.Address = MyDevice.DeviceInfo.Zone;
                MyTransaction.Class = 19;
                MyTransaction.Member = (Byte)(Index + 1);
                MyTransaction.Instance = Instance;
                MyTransaction.DataType = "CMI";
                MyTransaction.CmiValue.ClassId = MyAssembyClass.Class;
                MyTransaction.CmiValue.MemberId = MyAssembyClass.Member;
                MyTransaction.CmiValue.InstanceId = MyAssembyClass.Instance;
                MyTransaction.EcatDevice = MyDevice.EtherCATDevice;
                // EcatAddress is only filled when the device has an EtherCAT side; the Watbus
                // device and connection are copied either way.
                if (MyTransaction.EcatDevice != null) MyTransaction.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
                MyTransaction.WatbusDevice = MyDevice.WatbusDevice;
                MyTransaction.Connection = MyDevice.MyWatbusConnection;
                MyTransaction.WriteCallback = new Callback(this.WriteResponse);
                this.TransManagerRef.QueueRequest(MyTransaction);
                }
            }

        /// <summary>
        /// Sends typed values for one instance. Each slot with a non-zero class and a non-empty
        /// write-value cell is parsed according to the entry's DataType and queued as a WriteSingle
        /// on class 20, member equal to the slot number. A parse failure or unknown type colours
        /// the cell red and skips the slot. A reread follows if any slot had text.
        /// </summary>
        public void WriteValueToDevice(Byte Instance)
            {
            Boolean MustRefresh = false;
            if (this.MyDeviceTree.MyTreeView.SelectedNode == null) return;
            DeviceClass MyDevice = (DeviceClass)this.MyDeviceTree.MyTreeView.SelectedNode.Tag;
            if (MyDevice == null) return;
            this.SelectedDevice = MyDevice;
            for (int Index = 0; Index < this.NumberOfAssembiesPerInstance; Index++)
                {
                AssemblyClass MyAssembyClass;
                if (Instance == this.dREAD_INSTANCE) MyAssembyClass = this.ReadAssembly[Index];
                else if (Instance == this.dWRITE_INSTANCE) MyAssembyClass = this.WriteAssembly[Index];
                else return;
                // Class 0 marks an unused slot, so nothing is written for it.
                if (MyAssembyClass.Class == 0)
                    {
                    continue;
                    }
                if (MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Value == null) continue;
                if (MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString() == "") continue;
                // Set before parsing, so a value that later fails to parse still triggers the
                // reread.
                MustRefresh = true;
                Transaction MyTransaction = new Transaction();
                MyTransaction.Command = "WriteSingle";
                MyTransaction.Address = MyDevice.DeviceInfo.Zone;
                MyTransaction.Class = 20;
                MyTransaction.Member = (Byte)(Index + 1);
                MyTransaction.Instance = Instance;
                MyTransaction.DataType = MyAssembyClass.DataType;
                Boolean ValueSet = false;
                switch (MyTransaction.DataType)
                    {
                    case "Float":
                    case "REAL":
                        // float.TryParse without a culture argument uses the current culture, so
                        // the accepted decimal separator depends on the machine settings.
                        float FloatValue;
                        if (!float.TryParse(MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out FloatValue))
                            {
                            MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                            continue;
                            }
                        MyTransaction.FloatValue = FloatValue;
                        ValueSet = true;
                        break;
                    case "WideEnum":
                        // Accepts only 0 to 65535; for example "70000" fails and turns the cell
                        // red.
                        UInt16 WideEnumValue;
                        if (!UInt16.TryParse(MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out WideEnumValue))
                            {
                            MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                            continue;
                            }
                        MyTransaction.UWordValue = WideEnumValue;
                        ValueSet = true;
                        break;
                    case "UByte":
                    case "Byte":
                    case "UWord":
                    case "Word":
                    case "ULong":
                    case "Long":
                    case "Enum":
                        Int64 IntValue;
                        // Every integral field gets the number, as DeviceClass.WriteSingle does; the
                        // engine sends the one the type names.
                        if (!Int64.TryParse(MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out IntValue))
                            {
                            MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                            continue;
                            }
                        // These casts run in the default unchecked context and keep only the low
                        // bits: 300 gives ByteValue 44 and UWordValue 300, and -1 gives ByteValue
                        // 255, UWordValue 65535, LongValue -1 and ULongValue 4294967295.
                        MyTransaction.ByteValue = (Byte)IntValue;
                        MyTransaction.UWordValue = (UInt16)IntValue;
                        MyTransaction.LongValue = (Int32)IntValue;
                        MyTransaction.ULongValue = (UInt32)IntValue;
                        ValueSet = true;
                        break;
                    default:
                        MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                        continue;
                    }
                // The entered text is cleared and the cell turned white before queuing, so an
                // empty white cell means the value was taken or none was entered.
                if (ValueSet)
                    {
                    MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Value = "";
                    MyAssembyClass.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.White;
                    ValueSet = false;
                    }
                MyTransaction.EcatDevice = MyDevice.EtherCATDevice;
                if (MyTransaction.EcatDevice != null) MyTransaction.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
                MyTransaction.WatbusDevice = MyDevice.WatbusDevice;
                MyTransaction.Connection = MyDevice.MyWatbusConnection;
                MyTransaction.WriteCallback = new Callback(this.WriteResponse);
                this.TransManagerRef.QueueRequest(MyTransaction);
                }
            if (MustRefresh)
                {
                // Rereads class 20 so the reference column shows the values the device now holds.
                ReadValuesFromDevice(Instance);
                }
            }

        /// <summary>
        /// Write acknowledgements arrive here and are not acted on.
        /// </summary>
        void WriteResponse(Transaction Trans) { }

        /// <summary>
        /// Queues one ReadClass on class 19 for the given instance; ReadSetupResponse turns the
        /// reply into entry triples and descriptions. The method checks only the read grid, for
        /// either instance.
        /// </summary>
        public void ReadSetupFromDevice(Byte Instance)
            {
            if (this.MyDeviceTree.MyTreeView.SelectedNode == null) return;
            DeviceClass MyDevice = (DeviceClass)this.MyDeviceTree.MyTreeView.SelectedNode.Tag;
            if (MyDevice == null) return;
            if (this.MyReadGrid == null) return;
            this.SelectedDevice = MyDevice; 
            Transaction MyTransaction = new Transaction();
            MyTransaction.Command = "ReadClass";
            MyTransaction.Address = MyDevice.DeviceInfo.Zone;
            MyTransaction.Class = 19;
            MyTransaction.Instance = Instance;
            MyTransaction.EcatDevice = MyDevice.EtherCATDevice;
            if (MyTransaction.EcatDevice != null) MyTransaction.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
            MyTransaction.WatbusDevice = MyDevice.WatbusDevice;
            MyTransaction.Connection = MyDevice.MyWatbusConnection;
            MyTransaction.WriteCallback = new Callback(this.ReadSetupResponse);
            this.TransManagerRef.QueueRequest(MyTransaction);
            }

        /// <summary>
        /// Same pattern as ReadSetupFromDevice but on class 20, and it also sets
        /// Transaction.Device; ReadValueResponse turns the reply into value texts.
        /// </summary>
        public void ReadValuesFromDevice(Byte Instance)
            {
            if (this.MyDeviceTree.MyTreeView.SelectedNode == null) return;
            DeviceClass MyDevice = (DeviceClass)this.MyDeviceTree.MyTreeView.SelectedNode.Tag;
            if (MyDevice == null) return;
            if (this.MyReadGrid == null) return;
            this.SelectedDevice = MyDevice;
            Transaction MyTransaction = new Transaction();
            MyTransaction.Command = "ReadClass";
            MyTransaction.Address = MyDevice.DeviceInfo.Zone;
            MyTransaction.Class = 20;
            MyTransaction.Instance = Instance;
            MyTransaction.Device = this.SelectedDevice;
            MyTransaction.EcatDevice = MyDevice.EtherCATDevice;
            if (MyTransaction.EcatDevice != null) MyTransaction.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
            MyTransaction.WatbusDevice = MyDevice.WatbusDevice;
            MyTransaction.Connection = MyDevice.MyWatbusConnection;
            MyTransaction.WriteCallback = new Callback(this.ReadValueResponse);
            this.TransManagerRef.QueueRequest(MyTransaction);
            }

        /// <summary>
        /// Each point's Member selects the slot, so member 3 fills index 2; Member must lie in 1 to
        /// 40 or the list indexer throws. The triple is stored with byte casts, class 0 becomes
        /// "UNUSED", and other classes get a description. A full rebuild is flagged so the grid
        /// gets fresh rows linked to the entries.
        /// </summary>
        void ReadSetupResponse(Transaction Trans)
            {
            if (Trans == null) return;
            AssemblyClass MyAssemblyClass;
            foreach (CmiPoint Point in Trans.PointsList)
                {
                if (Trans.Instance == dREAD_INSTANCE) MyAssemblyClass = this.ReadAssembly[Point.Member - 1];
                else if (Trans.Instance == dWRITE_INSTANCE) MyAssemblyClass = this.WriteAssembly[Point.Member - 1];
                else continue;
                MyAssemblyClass.Class = (Byte)Point.CmiValue.ClassId;
                MyAssemblyClass.Member = (Byte)Point.CmiValue.MemberId;
                MyAssemblyClass.Instance = (Byte)Point.CmiValue.InstanceId;
                if (MyAssemblyClass.Class == 0)
                    {
                    MyAssemblyClass.Description = "UNUSED";
                    continue;
                    }
                // Looks up the triple in SelectedDevice, which the request methods set; without a
                // match the description falls back to the protocol's class and member names.
                MemberDataClass Param = this.SelectedDevice.FindParamViaCMI(MyAssemblyClass.Class, MyAssemblyClass.Member, MyAssemblyClass.Instance);
                if (Param != null) MyAssemblyClass.Description = Protocol.ClassToString(MyAssemblyClass.Class) + " : " + Param.Name;
                else MyAssemblyClass.Description = Protocol.ClassToString(MyAssemblyClass.Class) + " : " + Protocol.MemberToString(MyAssemblyClass.Class, MyAssemblyClass.Member);
                }
            if (Trans.Instance == dREAD_INSTANCE)  this.BuildReadGridNeeded = true;
            else if (Trans.Instance == dWRITE_INSTANCE) this.BuildWriteGridNeeded = true;
            }

        /// <summary>
        /// Turns each point's value into text according to its CMI data type and records the type
        /// name. Unhandled types show "xxx" and clear the enum text.
        /// </summary>
        void ReadValueResponse(Transaction Trans)
            {
            AssemblyClass MyAssemblyClass;
            foreach (CmiPoint Point in Trans.PointsList)
                {
                if (Trans.Instance == dREAD_INSTANCE) MyAssemblyClass = this.ReadAssembly[Point.Member - 1];
                else if (Trans.Instance == dWRITE_INSTANCE) MyAssemblyClass = this.WriteAssembly[Point.Member - 1];
                else continue;
                switch (Point.DataType)
                    {
                    case CmiDataType.Float:  
                        MyAssemblyClass.Value = Point.FloatValue.ToString(); 
                        break;
                    case CmiDataType.UintEnum:
                    case CmiDataType.Word:    
                        MyAssemblyClass.Value = Point.UInt16Value.ToString(); 
                        break;
                    case CmiDataType.UWord:   
                        MyAssemblyClass.Value = Point.UInt16Value.ToString(); 
                        break;
                    case CmiDataType.Byte:    
                        MyAssemblyClass.Value = Point.ByteValue.ToString(); 
                        break;
                    case CmiDataType.Long: 
                        MyAssemblyClass.Value = Point.UInt32Value.ToString();
                        break;
                    default:                
                        MyAssemblyClass.Value = "xxx";
                        MyAssemblyClass.EnumValue = "";
                        break;
                    }
                MyAssemblyClass.DataType = Protocol.DataTypeToString(Point.DataType);
                }
            // Only a refresh is flagged, and RefreshGrid returns when the grid has no rows, so
            // values show only once a setup reply has built them.
            if (Trans.Instance == dREAD_INSTANCE) this.RefreshReadGridNeeded = true;
            else if (Trans.Instance == dWRITE_INSTANCE) this.RefreshWriteGridNeeded = true;
            }

        /// <summary>
        /// Blanks the text fields of both lists and then queues setup reads ahead of value reads,
        /// because a value refresh only fills rows that a setup rebuild has created. Class, member
        /// and instance survive the clear until the setup replies overwrite them.
        /// </summary>
        public void ReadAllFromDevice()
            {
            ClearAssembly(this.ReadAssembly);
            ClearAssembly(this.WriteAssembly);
            this.ReadSetupFromDevice(this.dREAD_INSTANCE);
            this.ReadSetupFromDevice(this.dWRITE_INSTANCE);
            this.ReadValuesFromDevice(this.dREAD_INSTANCE);
            this.ReadValuesFromDevice(this.dWRITE_INSTANCE);
            }

        /// <summary>
        /// Builds run before refreshes, so when a setup reply and a value reply both arrive between
        /// two ticks, the rows exist before their values are written.
        /// </summary>
        public void RefreshGUIs_Tick()
            {
            if (BuildReadGridNeeded)
                {
                BuildGrid(this.MyReadGrid, this.ReadAssembly);
                BuildReadGridNeeded = false;
                }
            if (BuildWriteGridNeeded)
                {
                BuildGrid(this.MyWriteGrid, this.WriteAssembly);
                BuildWriteGridNeeded = false;
                }
            if (RefreshReadGridNeeded)
                {
                RefreshGrid(this.MyReadGrid, this.ReadAssembly);
                RefreshReadGridNeeded = false;
                }
            if (RefreshWriteGridNeeded)
                {
                RefreshGrid(this.MyWriteGrid, this.WriteAssembly);
                RefreshWriteGridNeeded = false;
                }
            }

        /// <summary>
        /// Recreates one row per entry and links the row and entry both ways (Row.Tag and
        /// Line.MyRow); Delete_Click, AcceptChanges and both write methods rely on these links. New
        /// rows start with default styles, so earlier edit, vetted and fault colours are lost, and
        /// the write-value cell starts empty.
        /// </summary>
        public void BuildGrid(DataGridView Grid, List<AssemblyClass> Assembly)
            {
            BuildingGrid = true;
            Grid.Rows.Clear();
            Int32 Index = 0;
            foreach (AssemblyClass Line in Assembly)
                {
                Int32 NewRowIndex = Grid.Rows.Add();
                DataGridViewRow MyRow = Grid.Rows[NewRowIndex];
                Int32 ItemIndex = Index + 1;
                MyRow.Tag = Line;
                Line.MyRow = MyRow;
                MyRow.Cells[ITEM_INDEX].Value = ItemIndex.ToString();
                MyRow.Cells[NAME_INDEX].Value = Line.Description.ToString();
                MyRow.Cells[CLASS_INDEX].Value = Line.Class.ToString();
                MyRow.Cells[MEMBER_INDEX].Value = Line.Member.ToString();
                MyRow.Cells[INSTANCE_INDEX].Value = Line.Instance.ToString();
                MyRow.Cells[DATA_TYPE_INDEX].Value = Line.DataType;
                MyRow.Cells[REF_VALUE_INDEX].Value = Line.Value;
                MyRow.Cells[ENUM_INDEX].Value = Line.EnumValue;
                Index++;
                }
            BuildingGrid = false;
            }

        /// <summary>
        /// Rewrites cell values in place, keeping colours and the write-value column. It assumes
        /// the grid has at least as many rows as the list, which BuildGrid ensures, and returns at
        /// once on an empty grid.
        /// </summary>
        public void RefreshGrid(DataGridView Grid, List<AssemblyClass> Assembly)
            {
            if (Grid.Rows.Count < 1) return;
            BuildingGrid = true;
            Int32 Index = 0;
            foreach (AssemblyClass Line in Assembly)
                {
                DataGridViewRow MyRow = Grid.Rows[Index];
                Int32 ItemIndex = Index + 1;
                MyRow.Cells[ITEM_INDEX].Value = ItemIndex.ToString();
                MyRow.Cells[NAME_INDEX].Value = Line.Description.ToString();
                MyRow.Cells[CLASS_INDEX].Value = Line.Class.ToString();
                MyRow.Cells[MEMBER_INDEX].Value = Line.Member.ToString();
                MyRow.Cells[INSTANCE_INDEX].Value = Line.Instance.ToString();
                MyRow.Cells[DATA_TYPE_INDEX].Value = Line.DataType;
                MyRow.Cells[REF_VALUE_INDEX].Value = Line.Value;
                MyRow.Cells[ENUM_INDEX].Value = Line.EnumValue;
                Index++;
                }
            BuildingGrid = false;
            }

        /// <summary>
        /// Blanks only the text fields; class, member, instance and the row link stay as they were.
        /// </summary>
        public void ClearAssembly(List<AssemblyClass> Assembly)
            {
            foreach (AssemblyClass Line in Assembly)
                {
                Line.Value = "";
                Line.EnumValue = "";
                Line.DataType = "";
                Line.Description = "";
                }
            }

        /// <summary>
        /// For the instance's grid, each row with a salmon key cell has class, member and instance
        /// parsed as bytes. A failed parse, such as class "300", turns that cell red and skips the
        /// row. Class 0 resets the entry to unused, and a valid device parameter updates the entry
        /// and its name. Otherwise the class cell turns red. Accepted rows turn cyan for
        /// WriteToDevice.
        /// </summary>
        public void AcceptChanges(Byte Instance)
            {
            Byte ClassValue;
            Byte MemberValue;
            DataGridView MyDataGrid;
            if (Instance == this.dREAD_INSTANCE)
                {
                if (this.ReadChangesMade == false) return;
                MyDataGrid = this.MyReadGrid;
                }
            else if (Instance == this.dWRITE_INSTANCE)
                {
                if (this.WriteChangesMade == false) return;
                MyDataGrid = this.MyWriteGrid;
                }
            else return;
            foreach (DataGridViewRow Row in MyDataGrid.Rows)
                {
                if ((Row.Cells[CLASS_INDEX].Style.BackColor == dCHANGE_COLOR) ||
                    (Row.Cells[MEMBER_INDEX].Style.BackColor == dCHANGE_COLOR) ||
                    (Row.Cells[NAME_INDEX].Style.BackColor == dCHANGE_COLOR) ||
                    (Row.Cells[INSTANCE_INDEX].Style.BackColor == dCHANGE_COLOR))
                    {
                    AssemblyClass MyLine = (AssemblyClass)Row.Tag;
                    if (!Byte.TryParse(Row.Cells[CLASS_INDEX].Value.ToString(), out ClassValue))
                        {
                        Row.Cells[CLASS_INDEX].Style.BackColor = dFAULT_COLOR;
                        continue;
                        }
                    if (!Byte.TryParse(Row.Cells[MEMBER_INDEX].Value.ToString(), out MemberValue))
                        {
                        Row.Cells[MEMBER_INDEX].Style.BackColor = dFAULT_COLOR;
                        continue;
                        }
                    // The Instance parameter is reused here for the row's parsed instance; the
                    // grid was already chosen from it above, so the choice is unaffected.
                    if (!Byte.TryParse(Row.Cells[INSTANCE_INDEX].Value.ToString(), out Instance))
                        {
                        Row.Cells[INSTANCE_INDEX].Style.BackColor = dFAULT_COLOR;
                        continue;
                        }
                    MemberDataClass MyParam = this.SelectedDevice.FindParamViaCMI(ClassValue, MemberValue, Instance);
                    if (ClassValue == 0)
                        {
                        MyLine.SetAsUnsued();
                        Row.Cells[NAME_INDEX].Value = MyLine.Description;
                        }
                    else if (MyParam.Valid)
                        {
                        MyLine.Description = Protocol.ClassToString(MyParam.ClassId) + " : " + MyParam.Name;
                        MyLine.Class = ClassValue;
                        MyLine.Member = MemberValue;
                        MyLine.Instance = Instance;
                        Row.Cells[NAME_INDEX].Value = MyLine.Description;
                        }
                    else
                        {
                        Row.Cells[CLASS_INDEX].Style.BackColor = dFAULT_COLOR;
                        continue;
                        }

                    Row.Cells[CLASS_INDEX].Style.BackColor = dVETTED_COLOR;
                    Row.Cells[MEMBER_INDEX].Style.BackColor = dVETTED_COLOR;
                    Row.Cells[NAME_INDEX].Style.BackColor = dVETTED_COLOR;
                    Row.Cells[INSTANCE_INDEX].Style.BackColor = dVETTED_COLOR;
                    }
                }
            }

        void ShowParameterSelector()
            {
           }

        public void SpecialLoad()
            { }
        }
    }
