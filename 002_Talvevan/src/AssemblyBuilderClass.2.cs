/*
 * Keeps two fixed lists of assembly slots, one for the read instance (2) and one for the write
 * instance (1), and shows each in its own DataGridView. Each slot maps to a class, member and
 * instance triple on the device selected in the device tree. Requests to that device go out
 * through the transaction manager: class 19 carries the slot setup and class 20 carries the
 * runtime values. Reply callbacks only update the lists and raise build or refresh flags, and
 * RefreshGUIs_Tick applies those flags to the grids. User edits are colored as changes,
 * AcceptChanges vets them against the device's parameters, and WriteToDevice sends the setup back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace Talvevan
{
    class AssemblyBuilderClass
    {
        /// <summary>
        /// Slots of the read instance; index i holds slot i + 1, which is sent as member i + 1 in
        /// class 19 and 20 transactions. Reply handlers index it with Point.Member - 1, so a point
        /// with member 0 or above the slot count has no matching entry.
        /// </summary>
        public List<AssemblyClass> ReadAssembly;
        public List<AssemblyClass> WriteAssembly;
        /// <summary>
        /// Sizes both lists in the constructor and bounds the loops in the write methods, which
        /// index the lists directly, so the lists must hold at least this many entries when those
        /// loops run.
        /// </summary>
        public int NumberOfAssembiesPerInstance = 40;

        /// <summary>
        /// Assigned from outside; BuildDeviceChooser attaches handlers to both grids, so they must
        /// be set before it is called.
        /// </summary>
        public DataGridView MyReadGrid;
        public DataGridView MyWriteGrid;
        /// <summary>
        /// Every read and write method queues its transaction here, so it must be set before any of
        /// them runs.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        public DeviceTreeViewer MyDeviceTree;
        /// <summary>
        /// Set from the tree's selected node by each read and write call. ReadSetupResponse and
        /// AcceptChanges look up parameters through it, so it is the device of the most recent
        /// request, not of the request a reply belongs to.
        /// </summary>
        public DeviceClass SelectedDevice;

        /// <summary>
        /// Set by reply handlers and Delete_Click, then consumed and cleared by RefreshGUIs_Tick. A
        /// build recreates every row, while a refresh rewrites the cells of rows that already
        /// exist.
        /// </summary>
        bool BuildReadGridNeeded;
        bool RefreshReadGridNeeded;
        bool BuildWriteGridNeeded;
        bool RefreshWriteGridNeeded;
        /// <summary>
        /// True while BuildGrid or RefreshGrid writes cells, so the CellValueChanged handlers
        /// ignore writes made by the program and only color user edits.
        /// </summary>
        bool BuildingGrid = false;

        /// <summary>
        /// Keeps BuildDeviceChooser from attaching the grid handlers again, which would make each
        /// handler run once per attachment for every event.
        /// </summary>
        bool HandlersConfigured = false;

        /// <summary>
        /// Set by the first user edit in the matching grid; AcceptChanges returns at once while its
        /// flag is false.
        /// </summary>
        bool ReadChangesMade = false;
        bool WriteChangesMade = false;

        int CurrentMouseOverRowIndex;
        /// <summary>
        /// Row under the last right-click. Delete_Click reads it, because the menu's click handler
        /// receives the menu item rather than the row.
        /// </summary>
        DataGridViewRow CurrentMouseOverRow;
        DataGridView CurrentMouseOverGrid;

        int AddAtRowIndex;
        DataGridViewRow AddAtRow;
        DataGridView AddToGrid;

        /// <summary>
        /// Cell background colors record row state: change marks a user edit, vetted marks a row
        /// accepted by AcceptChanges, written marks a row sent by WriteToDevice, and fault marks a
        /// failed parse or lookup. AcceptChanges and WriteToDevice find rows by comparing these
        /// exact colors, so each state needs its own distinct color.
        /// </summary>
        Color dCHANGE_COLOR = Color.LightSalmon;
        Color dNOT_CHANGED_COLOR = Color.White;
        Color dVETTED_COLOR = Color.LightCyan;
        Color dWRITTEN_COLOR = Color.LightGreen;
        Color dFAULT_COLOR = Color.Red;

        /// <summary>
        /// Column positions shared by both grids; they must match the column order of the read and
        /// write grids.
        /// </summary>
        int ITEM_INDEX = 0;
        int NAME_INDEX = 1;
        int CLASS_INDEX = 2;
        int MEMBER_INDEX = 3;
        int INSTANCE_INDEX = 4;
        int DATA_TYPE_INDEX = 5;
        int REF_VALUE_INDEX = 6;
        int WRITE_VALUE_INDEX = 7;
        int ENUM_INDEX = 8;

        /// <summary>
        /// Instance numbers sent in transactions. Any other instance value makes the loops skip
        /// every slot and the reply handlers ignore every point.
        /// </summary>
        byte dWRITE_INSTANCE = 1;
        byte dREAD_INSTANCE = 2;

        /// <summary>
        /// Creates the tree viewer and both slot lists, numbering entries from 1. The grids and the
        /// transaction manager are left unset for the owner to assign.
        /// </summary>
        public AssemblyBuilderClass()
        {
            
            MyDeviceTree = new DeviceTreeViewer();
            WriteAssembly = new List<AssemblyClass>();
            ReadAssembly = new List<AssemblyClass>();

            for(byte i=0; i<this.NumberOfAssembiesPerInstance; i++)
            {
                WriteAssembly.Add(new AssemblyClass((byte)(i + 1)));
                ReadAssembly.Add(new AssemblyClass((byte)(i + 1)));
            }
        }
        private void Add_Click(object sender, EventArgs e)
        {
            
            ShowParameterSelector();
        }

        /// <summary>
        /// Resets the entry of the right-clicked row to an unused slot in memory only; the device
        /// keeps the old setup until WriteToDevice sends it. Both grids are flagged for a rebuild
        /// because the clicked grid is not checked here, and a rebuild drops the colors of every
        /// row in both grids.
        /// </summary>
        private void Delete_Click(object sender, EventArgs e)
        {
            if (this.CurrentMouseOverRow == null)
                return;

            // BuildGrid stores each row's entry in its Tag, so this yields the same object held in
            // the slot list.
            AssemblyClass Assembly = CurrentMouseOverRow.Tag as AssemblyClass;

            Assembly.Class = 0;
            Assembly.Member = 0;
            Assembly.Instance = 1;
            Assembly.Description = "UNUSED";
            Assembly.DataType = "";
            Assembly.Value = "";
            Assembly.EnumValue = "";

            BuildReadGridNeeded = true;
            BuildWriteGridNeeded = true;
        }
        /// <summary>
        /// On a right click, builds a new context menu with Add and Delete entries. A hit test
        /// outside any row, such as the header or the empty area, gives a row index of -1, so the
        /// menu is not shown and Delete never runs without a row.
        /// </summary>
        private void Event_MouseClick(object sender, MouseEventArgs e)
        {

            DataGridView MyGrid = sender as DataGridView;

            if (e.Button == MouseButtons.Right)
            {
                ContextMenu MyMenu = new ContextMenu();
                MenuItem MenuItemAdd = new MenuItem();
                MenuItemAdd.Text = "Add Entry";
                MenuItemAdd.Click += new EventHandler(Add_Click);
                MyMenu.MenuItems.Add(MenuItemAdd);
                MenuItemAdd = new MenuItem();
                MenuItemAdd.Text = "Delete Entry";
                MenuItemAdd.Click += new EventHandler(Delete_Click);
                MyMenu.MenuItems.Add(MenuItemAdd);

                int MouseOverRowIndex = MyGrid.HitTest(e.X, e.Y).RowIndex;
                if (MouseOverRowIndex < 0)
                    return;

                // The grid and row are remembered here because the menu's click handlers do not
                // receive them.
                CurrentMouseOverRow = MyGrid.Rows[MouseOverRowIndex];
                CurrentMouseOverGrid = MyGrid;
                MyMenu.Show(MyGrid, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Attaches the grid handlers the first time it runs, then asks the device tree to reload
        /// and redraw. If either grid is still null the first call throws a NullReferenceException.
        /// </summary>
        public void BuildDeviceChooser()
        {


            if(!HandlersConfigured)
            {
                // The read grid routes MouseDown and the write grid routes MouseClick to the same
                // handler, which acts only on the right button.
                MyReadGrid.CellValueChanged += new DataGridViewCellEventHandler(this.MyReadGrid_CellValueChanged);
                MyReadGrid.MouseDown += new MouseEventHandler(Event_MouseClick);
                MyWriteGrid.CellValueChanged += new DataGridViewCellEventHandler(this.MyWriteGrid_CellValueChanged);
                MyWriteGrid.MouseClick += new MouseEventHandler(Event_MouseClick);
                HandlersConfigured = true;
            }
            MyDeviceTree.RequestRefresh();
            MyDeviceTree.Refresh();
        }

        /// <summary>
        /// Colors the edited cell as a change and sets ReadChangesMade; AcceptChanges later finds
        /// changed rows only by this color. For example, typing 100 over 0 in the class cell paints
        /// it light salmon. Enum, write value and reference value cells are excluded, so typing a
        /// runtime value to send does not mark the row as a setup change.
        /// </summary>
        void MyReadGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (BuildingGrid) //prevents change detection during grid building.
                return;

            if (e.ColumnIndex == ENUM_INDEX || e.ColumnIndex == WRITE_VALUE_INDEX || e.ColumnIndex == REF_VALUE_INDEX)
                return; //we don't consider these as changes instigated by the user

            MyReadGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = dCHANGE_COLOR;
            ReadChangesMade = true;
        }

        /// <summary>
        /// Same change tracking as the read grid handler, applied to the write grid and
        /// WriteChangesMade.
        /// </summary>
        void MyWriteGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (BuildingGrid) //prevents change detection during grid building.
                return;

            if (e.ColumnIndex == ENUM_INDEX || e.ColumnIndex == WRITE_VALUE_INDEX || e.ColumnIndex == REF_VALUE_INDEX)
                return; //we don't consider these as changes instigated by the user

            MyWriteGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = dCHANGE_COLOR;
            WriteChangesMade = true;
        }

        /// <summary>
        /// Sends the setup of every slot of the chosen instance as class 19 writes, whether or not
        /// the slot changed or was vetted. It reads each entry's MyRow, which BuildGrid assigns, so
        /// the grid for that list must have been built first.
        /// </summary>
        public void WriteToDevice(byte Instance)
        {
            if (MyDeviceTree.MyTreeView.SelectedNode == null)
                return;

            Transaction Trans;
            DeviceClass Device = (DeviceClass)MyDeviceTree.MyTreeView.SelectedNode.Tag;

            if (Device == null)
                return;

            SelectedDevice = Device;

            AssemblyClass Entry;

            for (int i = 0; i < NumberOfAssembiesPerInstance; i++)
            {
                if (Instance == dREAD_INSTANCE)
                    Entry = ReadAssembly[i];
                else if (Instance == dWRITE_INSTANCE)
                    Entry = WriteAssembly[i];
                else
                    continue;

                // Only the class cell's color is checked, since AcceptChanges colors all four id
                // and name cells together. The rows turn green when the write is queued, and
                // WriteResponse ignores the reply, so green does not mean the device accepted the
                // write.
                if (Entry.MyRow.Cells[this.CLASS_INDEX].Style.BackColor == dVETTED_COLOR) //color vetted enties will green
                {
                    Entry.MyRow.Cells[CLASS_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    Entry.MyRow.Cells[MEMBER_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    Entry.MyRow.Cells[NAME_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    Entry.MyRow.Cells[INSTANCE_INDEX].Style.BackColor = dWRITTEN_COLOR;
                }

                // Example: the slot at index 4 is sent as class 19, member 5, with Instance 1 or
                // 2, carrying that entry's class, member and instance ids as the CMI value.
                Trans = new Transaction();
                Trans.Command = "WriteSingle";
                Trans.Address = Device.DeviceInfo.Zone;
                Trans.Class = 19;
                Trans.Member = (byte)(i + 1);
                Trans.Instance = Instance;
                Trans.DataType = "CMI";

                Trans.CmiValue.ClassId = Entry.Class;
                Trans.CmiValue.MemberId = Entry.Member;
                Trans.CmiValue.InstanceId = Entry.Instance;

                // The EtherCAT address is copied only when the device has an EtherCAT device; the
                // Watbus device and connection are copied either way, so the transaction carries
                // both routes.
                Trans.EcatDevice = Device.EtherCATDevice;
                if (Trans.EcatDevice != null) 
                    Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
                Trans.WatbusDevice = Device.WatbusDevice;
                Trans.Connection = Device.MyWatbusConnection;
                Trans.WriteCallback = new Callback(this.WriteResponse);
                TransManagerRef.QueueRequest(Trans);
            }
        }


        /// <summary>
        /// Sends class 20 writes for slots that are in use and have text in the write value cell,
        /// parsing the text by the data type stored by the last value read. A parse failure paints
        /// the cell red and skips only that slot, leaving the text for correction. If any write was
        /// queued, a class 20 read of the same instance follows to update the shown values.
        /// </summary>
        public void WriteValueToDevice(byte Instance) //write only runtime values , no setup
        {
            Transaction Trans;
            DeviceClass Device;
            AssemblyClass Entry;
            DataGridView MyGrid;
            bool UserConvertBool;
            bool ValueWritten = false;
            if (MyDeviceTree.MyTreeView.SelectedNode == null)
                return;

            Device = (DeviceClass)MyDeviceTree.MyTreeView.SelectedNode.Tag;

            if (Device == null)
                return;

            SelectedDevice = Device;



            for (int i = 0; i < NumberOfAssembiesPerInstance; i++)
            {
                if (Instance == dREAD_INSTANCE)
                    Entry = ReadAssembly[i];
                else if (Instance == dWRITE_INSTANCE)
                    Entry = WriteAssembly[i];
                else
                    continue;

                // Class 0 marks an unused slot.
                if (Entry.Class == 0) //nothing to write to
                    continue;

                // The cell is null until the user has typed into it.
                if (Entry.MyRow.Cells[WRITE_VALUE_INDEX].Value == null)
                    continue;

                if (Entry.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString() == "") //nothing to write
                    continue;

                ValueWritten = true;
                Trans = new Transaction();
                Trans.Command = "WriteSingle";
                Trans.Address = Device.DeviceInfo.Zone;
                Trans.Class = 20; //write values only
                Trans.Member = (byte)(i + 1);
                Trans.Instance = Instance;
                // After ClearAssembly the data type is empty, which matches no case below.
                Trans.DataType = Entry.DataType; //use the same data type as the response packet
                UserConvertBool = false;
                // Float, REAL, WideEnum and the integral types are converted. These must match the
                // strings Protocol.DataTypeToString stores in Entry.DataType. Any other type queues
                // the transaction with no typed value set and leaves the cell text as it is.
                switch (Trans.DataType)
                {

                    // float.TryParse without a culture uses the current culture, so the decimal
                    // separator the user types must match it.
                    case "Float":
                    case "REAL":
                        float v1;
                        if (float.TryParse(Entry.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out v1))
                        {
                            Trans.FloatValue = v1;
                            UserConvertBool = true;
                            break;
                        }
                        else
                        {
                            Entry.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                            continue;
                        }
                    case "WideEnum":
                        // Only 0 to 65535 parse; for example 70000 fails and the cell turns red.
                        ushort v2;
                        if (ushort.TryParse(Entry.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out v2))
                        {
                            Trans.UWordValue = v2;
                            UserConvertBool = true;
                            break;
                        }
                        else
                        {
                            Entry.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                            continue;
                        }
                    case "UByte":
                    case "Byte":
                    case "UWord":
                    case "Word":
                    case "ULong":
                    case "Long":
                    case "Enum":
                        // The parsed number is narrowed into each field without a range check; for
                        // example 300 gives ByteValue 44 and UWordValue 300, and -1 gives
                        // ByteValue 255 and ULongValue 4294967295.
                        long v3;
                        if (long.TryParse(Entry.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out v3))
                        {
                            // Every integral field gets the number, as DeviceClass.WriteSingle does;
                            // the engine sends the one the type names.
                            Trans.ByteValue = (byte)v3;
                            Trans.UWordValue = (ushort)v3;
                            Trans.LongValue = (int)v3;
                            Trans.ULongValue = (uint)v3;
                            UserConvertBool = true;
                            break;
                        }
                        else
                        {
                            Entry.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                            continue;
                        }
                }

                // Clearing the text after a successful parse keeps the next call from sending the
                // same value again.
                if(UserConvertBool)
                {
                    Entry.MyRow.Cells[WRITE_VALUE_INDEX].Value = "";
                    Entry.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.White;
                    UserConvertBool = false;
                }
                Trans.EcatDevice = Device.EtherCATDevice;
                if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
                Trans.WatbusDevice = Device.WatbusDevice;
                Trans.Connection = Device.MyWatbusConnection;
                Trans.WriteCallback = new Callback(this.WriteResponse);
                TransManagerRef.QueueRequest(Trans);
            }
            // Queued after all writes so the read-back follows them in the transaction queue.
            if(ValueWritten)
            {
                ReadValuesFromDevice(Instance);
            }
        }

        /// <summary>
        /// Write replies are not examined, so neither reply content nor failures reach the grids or
        /// the slot lists.
        /// </summary>
        private void WriteResponse(Transaction Trans)
        {
        }

        /// <summary>
        /// Queues one ReadClass of class 19 for the instance; ReadSetupResponse receives the reply.
        /// Nothing is queued when no node is selected, its Tag is null or the read grid is unset,
        /// and the read grid is checked even for the write instance.
        /// </summary>
        public void ReadSetupFromDevice(byte Instance)
        {
            if (MyDeviceTree.MyTreeView.SelectedNode == null)
                return;

            Transaction Trans;
            DeviceClass Device = (DeviceClass)MyDeviceTree.MyTreeView.SelectedNode.Tag;

            if (Device == null)
                return;

            if (MyReadGrid == null)
                return;

            SelectedDevice = Device;
            Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Address = Device.DeviceInfo.Zone;
            Trans.Class = 19; //setup
            Trans.Instance = Instance; //read or write
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) 
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            Trans.WriteCallback = new Callback(this.ReadSetupResponse);
            TransManagerRef.QueueRequest(Trans);

        }

        /// <summary>
        /// Queues one ReadClass of class 20 for the instance; ReadValueResponse receives the reply.
        /// Unlike the setup read, it also sets Trans.Device.
        /// </summary>
        public void ReadValuesFromDevice(byte Instance) //read from runtime
        {
            if (MyDeviceTree.MyTreeView.SelectedNode == null)
                return;

            Transaction Trans;
            DeviceClass Device = (DeviceClass)MyDeviceTree.MyTreeView.SelectedNode.Tag;

            if (Device == null)
                return;

            if (MyReadGrid == null)
                return;

            SelectedDevice = Device;
            Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Address = Device.DeviceInfo.Zone;
            Trans.Class = 20; //runtime
            Trans.Instance = Instance; //read or write
            Trans.Device = SelectedDevice;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null) 
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            Trans.WriteCallback = new Callback(this.ReadValueResponse);
            TransManagerRef.QueueRequest(Trans);

        }

        /// <summary>
        /// For each returned point, stores the class, member and instance ids in the slot the
        /// point's member number names and builds its description. The name comes from the device's
        /// parameter when SelectedDevice knows the triple and from the protocol tables otherwise.
        /// Ends by flagging a rebuild of the matching grid.
        /// </summary>
        void ReadSetupResponse(Transaction Trans)
        {
            if (Trans == null)
                return;

            AssemblyClass Entry;
            MemberDataClass Member;

            foreach (CmiPoint Point in Trans.PointsList)
            {

                if (Trans.Instance == dREAD_INSTANCE)
                    Entry = ReadAssembly[Point.Member - 1];
                else if (Trans.Instance == dWRITE_INSTANCE)
                    Entry = WriteAssembly[Point.Member - 1];
                else
                    continue;

                Entry.Class = (byte)Point.CmiValue.ClassId;
                Entry.Member = (byte)Point.CmiValue.MemberId;
                Entry.Instance = (byte)Point.CmiValue.InstanceId;
                // Class 0 marks an unused slot, so no lookup is attempted.
                if (Entry.Class == 0) //un-used 
                {
                    Entry.Description = "UNUSED";
                }
                else
                {
                    Member = SelectedDevice.FindParamViaCMI(Entry.Class, Entry.Member, Entry.Instance);
                    if (Member != null)
                        Entry.Description = Protocol.ClassToString(Entry.Class) +" : "+ Member.Name;
                    else
                        Entry.Description = Protocol.ClassToString(Entry.Class) + " : " + Protocol.MemberToString(Entry.Class, Entry.Member);
                }
            }
            // A build rather than a refresh, so rows are recreated with new descriptions and each
            // entry's MyRow is bound again.
            if (Trans.Instance == dREAD_INSTANCE)
                BuildReadGridNeeded = true;
            else if (Trans.Instance == dWRITE_INSTANCE)
                BuildWriteGridNeeded = true;
        }

        /// <summary>
        /// Converts each point's value to text using the field chosen by its numeric type code and
        /// stores the type name from Protocol.DataTypeToString, which WriteValueToDevice later
        /// switches on. Unknown codes show xxx and clear the enum text. Unlike ReadSetupResponse, a
        /// null Trans is not checked.
        /// </summary>
        void ReadValueResponse(Transaction Trans)
        {
            AssemblyClass Entry;

            foreach (CmiPoint Point in Trans.PointsList)
            {
                if (Trans.Instance == dREAD_INSTANCE)
                    Entry = ReadAssembly[Point.Member - 1];
                else if (Trans.Instance == dWRITE_INSTANCE)
                    Entry = WriteAssembly[Point.Member - 1];
                else
                    continue;

                switch (Point.DataType)
                {
                    case 8: //float
                        Entry.Value = Point.FloatValue.ToString();
                        break;
                    case 7: //enum
                        Entry.Value = Point.ByteValue.ToString();
                        break;
                    case 15: //wideenum
                        Entry.Value = Point.UInt16Value.ToString();
                        break;
                    case 3: //byte
                        Entry.Value = Point.UInt16Value.ToString();
                        break;
                    case 2: //char
                        Entry.Value = Point.IntValue.ToString();
                        break;
                    case 5: //long
                        Entry.Value = Point.UInt32Value.ToString();
                        break;
                    default:
                        Entry.Value = "xxx";
                        Entry.EnumValue = "";
                        break;
                }
                Entry.DataType = Protocol.DataTypeToString(Point.DataType);
            }
            // A refresh rather than a build, so existing rows keep their colors and typed write
            // values; RefreshGrid does nothing if the grid has no rows yet.
            if (Trans.Instance == dREAD_INSTANCE)
                RefreshReadGridNeeded = true;
            else if (Trans.Instance == dWRITE_INSTANCE)
                RefreshWriteGridNeeded = true;
        }

        /// <summary>
        /// Clears the text of both lists, then queues setup and value reads for both instances. No
        /// flag is set by the clearing, so the grids keep their old text until replies arrive and
        /// RefreshGUIs_Tick runs.
        /// </summary>
        public void ReadAllFromDevice()
        {
            ClearAssembly(ReadAssembly);
            ClearAssembly(WriteAssembly);
            ReadSetupFromDevice(dREAD_INSTANCE);
            ReadSetupFromDevice(dWRITE_INSTANCE);
            ReadValuesFromDevice(dREAD_INSTANCE);
            ReadValuesFromDevice(dWRITE_INSTANCE);
        }


        /// <summary>
        /// Applies and clears each pending flag. Builds run before refreshes, so a refresh flagged
        /// in the same tick writes into the newly built rows.
        /// </summary>
        public void RefreshGUIs_Tick()
        {
            //Instance 2 is read instance
            if (BuildReadGridNeeded)
            {
                BuildGrid(MyReadGrid, ReadAssembly);
                BuildReadGridNeeded = false;
            }

            if (BuildWriteGridNeeded)
            {
                BuildGrid(MyWriteGrid, WriteAssembly);
                BuildWriteGridNeeded = false;
            }

            if (RefreshReadGridNeeded)
            {
                RefreshGrid(MyReadGrid, ReadAssembly);
                RefreshReadGridNeeded = false;
            }

            if (RefreshWriteGridNeeded)
            {
                RefreshGrid(MyWriteGrid, WriteAssembly);
                RefreshWriteGridNeeded = false;
            }
        }

        /// <summary>
        /// Recreates one row per entry in list order, numbering items from 1, and links row and
        /// entry both ways through Tag and MyRow. New rows have default backgrounds and the write
        /// value column is left empty, so any colors and typed values from before the build are
        /// gone.
        /// </summary>
        public void BuildGrid(DataGridView Grid, List<AssemblyClass> Assembly)
        {
            BuildingGrid = true;


            Grid.Rows.Clear();

            int AssemblyItem = 0;

            foreach (AssemblyClass Entry in Assembly)
            {
                int RowIndex = Grid.Rows.Add();

                DataGridViewRow MyRow = Grid.Rows[RowIndex];
                int ItemNum = AssemblyItem + 1;
                MyRow.Tag = Entry;
                Entry.MyRow = MyRow;
                MyRow.Cells[ITEM_INDEX].Value = ItemNum.ToString();
                MyRow.Cells[NAME_INDEX].Value = Entry.Description.ToString();
                MyRow.Cells[CLASS_INDEX].Value = Entry.Class.ToString();
                MyRow.Cells[MEMBER_INDEX].Value = Entry.Member.ToString();
                MyRow.Cells[INSTANCE_INDEX].Value = Entry.Instance.ToString();
                MyRow.Cells[DATA_TYPE_INDEX].Value = Entry.DataType;
                MyRow.Cells[REF_VALUE_INDEX].Value = Entry.Value;
                MyRow.Cells[ENUM_INDEX].Value = Entry.EnumValue;

                AssemblyItem++;
            }
            BuildingGrid = false;
        }

        /// <summary>
        /// Rewrites the id, name, type, value and enum cells of existing rows by position, leaving
        /// colors and the write value column untouched. The grid must have at least as many rows as
        /// the list, or the row lookup throws ArgumentOutOfRangeException.
        /// </summary>
        public void RefreshGrid(DataGridView Grid, List<AssemblyClass> Assembly)
        {
            if (Grid.Rows.Count < 1)
                return;

            BuildingGrid = true;
            int AssemblyItem = 0;
            foreach (AssemblyClass Entry in Assembly)
            {
                DataGridViewRow MyRow = Grid.Rows[AssemblyItem];

                int ItemNum = AssemblyItem + 1;

                MyRow.Cells[ITEM_INDEX].Value = ItemNum.ToString();
                MyRow.Cells[NAME_INDEX].Value = Entry.Description.ToString();
                MyRow.Cells[CLASS_INDEX].Value = Entry.Class.ToString();
                MyRow.Cells[MEMBER_INDEX].Value = Entry.Member.ToString();
                MyRow.Cells[INSTANCE_INDEX].Value = Entry.Instance.ToString();
                MyRow.Cells[DATA_TYPE_INDEX].Value = Entry.DataType;
                MyRow.Cells[REF_VALUE_INDEX].Value = Entry.Value;
                MyRow.Cells[ENUM_INDEX].Value = Entry.EnumValue;

                AssemblyItem++;
            }
            BuildingGrid = false;
        }

        /// <summary>
        /// Blanks value, enum, type and description text but keeps the class, member and instance
        /// ids and the row link. No grid flag is set here.
        /// </summary>
        public void ClearAssembly(List<AssemblyClass> Assembly)
        {
            foreach (AssemblyClass Entry in Assembly)
            {
                Entry.Value = "";
                Entry.EnumValue = "";
                Entry.DataType = "";
                Entry.Description = "";
            }
        }

        /// <summary>
        /// Scans the grid of the chosen instance for rows with any change-colored id or name cell
        /// and parses class, member and instance as bytes from 0 to 255. The first cell that fails
        /// to parse turns red and the row is skipped. The Instance parameter is reused to hold each
        /// row's parsed instance, since it is needed only to pick the grid before the loop.
        /// </summary>
        public void AcceptChanges(byte Instance)
        {
            byte ParsedClass;
            byte ParsedMember;
            DataGridView MyGrid;


            if (Instance == dREAD_INSTANCE)
            {
                if (!ReadChangesMade)
                    return;
                MyGrid = MyReadGrid;
            }
            else if (Instance == dWRITE_INSTANCE)
            {
                if (!WriteChangesMade)
                    return;
                MyGrid = MyWriteGrid;
            }
            else
                return;



            AssemblyClass Entry;
            MemberDataClass Member;

            foreach (DataGridViewRow MyRow in MyGrid.Rows)
            {

                if (MyRow.Cells[this.CLASS_INDEX].Style.BackColor == this.dCHANGE_COLOR ||
                    MyRow.Cells[this.MEMBER_INDEX].Style.BackColor == this.dCHANGE_COLOR ||
                    MyRow.Cells[this.NAME_INDEX].Style.BackColor == this.dCHANGE_COLOR ||
                    MyRow.Cells[this.INSTANCE_INDEX].Style.BackColor == this.dCHANGE_COLOR)
                {

                    Entry = (AssemblyClass)MyRow.Tag;



                    if (!byte.TryParse(MyRow.Cells[this.CLASS_INDEX].Value.ToString(), out ParsedClass))
                    {
                        MyRow.Cells[this.CLASS_INDEX].Style.BackColor = this.dFAULT_COLOR;
                        continue;
                    }

                    if (!byte.TryParse(MyRow.Cells[this.MEMBER_INDEX].Value.ToString(), out ParsedMember))
                    {
                        MyRow.Cells[this.MEMBER_INDEX].Style.BackColor = this.dFAULT_COLOR;
                        continue;
                    }
                    if (!byte.TryParse(MyRow.Cells[this.INSTANCE_INDEX].Value.ToString(), out Instance))
                    {
                        MyRow.Cells[this.INSTANCE_INDEX].Style.BackColor = this.dFAULT_COLOR;
                        continue;
                    }

                    Member = SelectedDevice.FindParamViaCMI(ParsedClass, ParsedMember, Instance);
                    // Rows get here only once all three ids parse. Class 0 frees the slot and a
                    // found parameter updates the entry. With neither, the class cell is marked as
                    // a fault and the row is not vetted.
                    if (ParsedClass == 0)
                    {
                        Entry.SetAsUnsued();
                        MyRow.Cells[this.NAME_INDEX].Value = Entry.Description;
                    }
                    else if (Member.Valid)
                    {
                        // The entry's ids change only after a valid lookup, and the description
                        // uses the class id reported by the found parameter.
                        Entry.Description = Protocol.ClassToString(Member.ClassId) + " : " + Member.Name;
                        Entry.Class = ParsedClass;
                        Entry.Member = ParsedMember;
                        Entry.Instance = Instance;
                        MyRow.Cells[this.NAME_INDEX].Value = Entry.Description;

                    }


                    else
                    {
                        MyRow.Cells[this.CLASS_INDEX].Style.BackColor = this.dFAULT_COLOR;
                        continue;
                    }
                    //color vetted entries accordingly
                    MyRow.Cells[CLASS_INDEX].Style.BackColor = dVETTED_COLOR;
                    MyRow.Cells[MEMBER_INDEX].Style.BackColor = dVETTED_COLOR;
                    MyRow.Cells[NAME_INDEX].Style.BackColor = dVETTED_COLOR;
                    MyRow.Cells[INSTANCE_INDEX].Style.BackColor = dVETTED_COLOR;
                }
            }
        }

        void ShowParameterSelector()
        {
        }

        
        public void SpecialLoad()
        {
        }
    }
}
