/*
 * Shows and edits how the sensor slots of the first device whose model number contains "RMZ" are
 * mapped, in a tree grid placed in a panel, with one row per slot and thirteen columns. A
 * half-second timer drives everything: it finds the device and its three class lists in stages,
 * then builds one row per entry of the 0xc2 list, then fills the rows from the cached class data
 * and queues new reads. Double-clicking a row opens an editor form whose save callbacks turn the
 * edited text back into bytes and floats and write them to the device. The right-click menu resets
 * the mapping of each selected slot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using CommonTools;

namespace Talvevan.Mapping
{
	/// <summary>
	/// Keeps the grid, the device list and the cached class lists shared by the timer, the grid
	/// event handlers and the editor callbacks.
	/// </summary>
	internal class ControlMappingClass
	{
		public Control ParentControl = null;
		public TreeListView TreeGrid = null;
		public List<DeviceClass> Devices = null;
		public DeviceClass RmzDevice = null;
		/// <summary>
		/// List from class 0xc2, which holds bus, zone, instance and input source; its count sets
		/// how many slot rows the grid gets.
		/// </summary>
		public List<ClassDataClass> All4000Classes = null;
		/// <summary>
		/// List from class 0xe0, which holds the live reading and error of each slot.
		/// </summary>
		public List<ClassDataClass> All6000Classes = null;
		/// <summary>
		/// List from class 0xe2, which holds sensor type, TC type, offset and scaling of each slot.
		/// </summary>
		public List<ClassDataClass> All8000Classes = null;
		/// <summary>
		/// Alternates between 0 and 1 so that GetFreshData reads the 0xc2 and 0xe2 settings on
		/// alternate ticks.
		/// </summary>
		public int PollIndex = 0;
		/// <summary>
		/// One-based slot number; when above zero, the next RefreshGrid focuses that row, opens its
		/// editor once and sets this back to zero.
		/// </summary>
		public int StartAtSlot = 0;
		public Timer Refresher = null;
		
		/// <summary>
		/// Starts the timer before the grid exists; ticks only run from the message loop after the
		/// constructor returns, by which time BuildGrid has set TreeGrid.
		/// </summary>
		public ControlMappingClass(Panel Parent)
		{
			Refresher = new Timer();
			Refresher.Interval = 500;
			Refresher.Tick += new EventHandler(Refresher_Tick);
			Refresher.Enabled = true;
			ParentControl = Parent;
			BuildGrid();
		}
		
		/// <summary>
		/// Until Devices is set, every tick returns early, so the one-argument constructor leaves
		/// the grid empty.
		/// </summary>
		public ControlMappingClass(Panel Parent, List<DeviceClass> DevicesList) : this(Parent)
		{
			Devices = DevicesList;
		}
		
		/// <summary>
		/// Each stage caches its result in a field and returns early while its data is still
		/// missing, so setup takes several ticks: one tick only finds the device, and a class list
		/// stays null until that class has at least one data entry.
		/// </summary>
		private void Refresher_Tick(object sender, EventArgs e)
		{
			// Hidden grids are not polled, which stops device traffic while the panel is not
			// shown.
			if(TreeGrid.Visible == false)
			{
				return;
			}
			
			if(Devices == null)
			{
				return;
			}
			
			if(RmzDevice == null)
			{
				// Returns right after the search even on success, so the class lookups start on
				// the next tick.
				RmzDevice = Devices.Find(D => D.DeviceInfo.ModelNumber.Contains("RMZ"));
				return;
			}
			
			if(All4000Classes == null)
			{
				ClassInfoClass Info = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0x00c2);
				if(Info == null || Info.ClassData.Count == 0)
					return;
				All4000Classes = Info.ClassData;
			}
			
			if(All6000Classes == null)
			{
				ClassInfoClass Info = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0x00e0);
				if(Info == null || Info.ClassData.Count == 0)
					return;
				All6000Classes = Info.ClassData;
			}
			
			if(All8000Classes == null)
			{
				ClassInfoClass Info = RmzDevice.ClassesInfo.Find(C => C.ClassId == 0x00e2);
				if(Info == null || Info.ClassData.Count == 0)
					return;
				All8000Classes = Info.ClassData;
			}
			
			// While there are fewer rows than 0xc2 entries, rows are added instead of filled; once
			// they match, each tick fills the rows and any error is dropped so the timer keeps
			// running.
			if(TreeGrid.Nodes.Count < All4000Classes.Count) //if the grid isn't built yet...
				BuildSlots();
			else
			{
				try
				{
					RefreshGrid();
				}
				catch
				{}
			}
			
			GetFreshData();
		}
		
		/// <summary>
		/// Creates the grid, menu and columns; the column order fixes the cell indexes 0 to 12 that
		/// RefreshGrid writes and the double-click handler reads, so adding or moving a column
		/// means updating both.
		/// </summary>
		private void BuildGrid()
		{
			TreeGrid = new TreeListView();
			// The Tag lets code that only holds the grid reach this controller.
			TreeGrid.Tag = this;
			
			ContextMenuStrip RightClickOptions = new ContextMenuStrip();
			RightClickOptions.Items.Add("Un-map Loop Sensor Slot(s)");
			RightClickOptions.ItemClicked += RightClickOptions_ItemClicked;
			
			TreeGrid.DoubleClick += TreeGrid_DoubleClick;
			TreeGrid.ContextMenuStrip = RightClickOptions;
			
			// treeListViewControlLoop
			TreeGrid.Location = new Point(1, 1);
			TreeGrid.Name = "treeListViewControlLoop";
			TreeGrid.Size = new Size(800, 400);
			TreeGrid.Dock = DockStyle.Fill;
			TreeGrid.TabIndex = 2;
			TreeGrid.Parent = ParentControl;
			
			TreeGrid.Images = new ImageList();
			
			TreeListColumn col = new TreeListColumn("treeLoop");
			col.Width = 75;
			col.Caption = "Loop";
			
			TreeListColumn col2 = new TreeListColumn("treeDevice");
			col2.Width = 130;
			col2.Caption = "Device";
			
			TreeListColumn col3 = new TreeListColumn("treeBus");
			col3.Width = 120;
			col3.Caption = "Bus";
			
			TreeListColumn col4 = new TreeListColumn("treeZone");
			col4.Width = 40;
			col4.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;
			col4.Caption = "Zone";
			
			TreeListColumn col5 = new TreeListColumn("treeInstance");
			col5.Width = 60;
			col5.CellFormat.TextAlignment = ContentAlignment.MiddleCenter;
			col5.Caption = "Instance";
			
			TreeListColumn col6 = new TreeListColumn("treeSensorValue");
			col6.Width = 70;
			col6.Caption = "Reading";
			
			TreeListColumn col7 = new TreeListColumn("treeSensorError");
			col7.Width = 60;
			col7.Caption = "Error";
			
			TreeListColumn col8 = new TreeListColumn("treeInputSource");
			col8.Width = 120;
			col8.Caption = "Input Source";
			
			TreeListColumn col9 = new TreeListColumn("treeSensorType");
			col9.Width = 90;
			col9.Caption = "Sensor Type";
			
			TreeListColumn col10 = new TreeListColumn("treeTCType");
			col10.Width = 70;
			col10.Caption = "TC Type";
			
			TreeListColumn col11 = new TreeListColumn("treeOffset");
			col11.Width = 50;
			col11.Caption = "Offset";
			
			TreeListColumn col12 = new TreeListColumn("treeScaleHigh");
			col12.Width = 80;
			col12.Caption = "Scale High";
			
			TreeListColumn col13 = new TreeListColumn("treeScaleLow");
			col13.Width = 80;
			col13.Caption = "Scale Low";
			
			TreeGrid.Columns.Add(col);
			TreeGrid.Columns.Add(col2);
			TreeGrid.Columns.Add(col3);
			TreeGrid.Columns.Add(col4);
			TreeGrid.Columns.Add(col5);
			TreeGrid.Columns.Add(col6);
			TreeGrid.Columns.Add(col7);
			TreeGrid.Columns.Add(col8);
			TreeGrid.Columns.Add(col9);
			TreeGrid.Columns.Add(col10);
			TreeGrid.Columns.Add(col11);
			TreeGrid.Columns.Add(col12);
			TreeGrid.Columns.Add(col13);
		}

		/// <summary>
		/// Items are matched by their text, so the case label must stay the same as the string
		/// added in BuildGrid.
		/// </summary>
		private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			switch(e.ClickedItem.Text)
			{
				case "Un-map Loop Sensor Slot(s)":
					UnmapSlots(TreeGrid.NodesSelection);
					break;
			}
		}

		/// <summary>
		/// Copies the focused row's cells into a new editor form and hands it the current
		/// selection, so a save can apply to one slot or to all selected slots.
		/// </summary>
		private void TreeGrid_DoubleClick(object sender, EventArgs e)
		{
			if(TreeGrid.FocusedNode == null)
				return;
			
			Node Selection = TreeGrid.FocusedNode;
			
			// Row captions have the form "Slot N", so the second word is the slot number; for
			// example "Slot 7" gives 7.
			string[] ParsedString2 = Selection[0].ToString().Split(' ');
			int Instance = int.Parse(ParsedString2[1]);
			
			RmzSensorMappingForm InputMappingForm = new RmzSensorMappingForm();
			InputMappingForm.Devices = Devices;
			InputMappingForm.RmzDevice = RmzDevice;
			InputMappingForm.NodeList = TreeGrid.NodesSelection;
			InputMappingForm.labelConfigurationItem.Text = "Control Sensor Input";
			InputMappingForm.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
			InputMappingForm.labelSlot.Text = Selection[0].ToString();
			InputMappingForm.comboBoxBus.Text = Selection[2].ToString();
			InputMappingForm.textBoxZone.Text = Selection[3].ToString();
			InputMappingForm.textBoxInstance.Text = Selection[4].ToString();
			InputMappingForm.comboBoxInputType.Text = Selection[7].ToString();
			InputMappingForm.comboBoxSensor.Text = Selection[8].ToString();
			InputMappingForm.comboBoxTcType.Text = Selection[9].ToString();
			InputMappingForm.textBoxOffset.Text = Selection[10].ToString();
			InputMappingForm.textBoxScaleHigh.Text = Selection[11].ToString();
			InputMappingForm.textBoxScaleLow.Text = Selection[12].ToString();
			InputMappingForm.SelectedNode = TreeGrid.FocusedNode;
			InputMappingForm.NodeList = TreeGrid.NodesSelection;

			// The form calls these delegates on save, so all device writes for edits happen in
			// this class.
			InputMappingForm.SaveMapping = ChangeMappingHandler;
			InputMappingForm.SaveSettings = ChangeSettingsHandler;
			InputMappingForm.SaveSettingsToAll = ChangeSettingsToAllHandler;
			InputMappingForm.SaveEverything = ChangeEverythingHandler;

			// Runs after comboBoxInputType.Text is set, since that text is passed in as the
			// argument.
			InputMappingForm.BuildBrowser(InputMappingForm.comboBoxInputType.Text);

			InputMappingForm.Show();
		}
		
		/// <summary>
		/// Adds rows named "Slot 1", "Slot 2" and so on until the row count equals the 0xc2 entry
		/// count, then asks for all three groups of data at once instead of waiting for the
		/// alternation in GetFreshData.
		/// </summary>
		public void BuildSlots()
		{
			if(TreeGrid == null)
				BuildGrid();
			
			if(All4000Classes == null)
				return;
			
			while(TreeGrid.Nodes.Count < All4000Classes.Count)
			{
				Node Slot = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1));
			}
			
			RefreshDynamicData();
			Refresh4000();
			Refresh8000();
		}
		
		/// <summary>
		/// Walks the rows in step with each class list from the first row, so entry k of each list
		/// fills row k; the rows must be at least as many as the entries.
		/// </summary>
		public void RefreshGrid()
		{
			try
			{
				Node Current = TreeGrid.Nodes.FirstNode;
				ClassDataClass Class;
				byte Bus;
				foreach(ClassDataClass C in All4000Classes)
				{
					Class = C;
					// Member 18 is the bus and member 19 the zone; the Device column is looked up
					// from both before the text cells are written.
					Bus = Class.FindMember(18).Value.Byte;
					Current[1] = FindDeviceAtZone(Bus, Class.FindMember(19).Value.Byte);
					Current[2] = BusToString(Bus);
					Current[3] = Class.FindMember(19).Value.String;
					Current[4] = Class.FindMember(20).Value.String;
					// Member 73 may be absent, in which case the Input Source cell keeps its old
					// text.
					if(Class.FindMember(73) != null)
						Current[7] = InputSourceToString(Class.FindMember(73).Value.Byte);
					Current = Current.NextSibling;
				}
				
				Current = TreeGrid.Nodes.FirstNode;
				foreach(ClassDataClass C in All6000Classes)
				{
					Class = C;
					// Member 17 of class 0xe0 is the reading, shown with two decimals, for example
					// 23.456 becomes "23.46"; member 3 is the error code.
					Current[5] = Class.FindMember(17).Value.Float.ToString("F2");
					Current[6] = ErrorToString(Class.FindMember(3).Value.Byte);
					Current = Current.NextSibling;
				}
				
				Current = TreeGrid.Nodes.FirstNode;
				foreach(ClassDataClass C in All8000Classes)
				{
					Class = C;
					Current[8] = SensorToString(Class.FindMember(17).Value.Byte);
					Current[9] = TcTypeToString(Class.FindMember(18).Value.Byte);
					Current[10] = Class.FindMember(35).Value.String;
					Current[11] = Class.FindMember(24).Value.String;
					Current[12] = Class.FindMember(25).Value.String;
					Current = Current.NextSibling;
				}
				TreeGrid.Refresh();
				
				// Opening the editor here means it starts from values the grid has just filled in.
				if(StartAtSlot > 0)
				{
					TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot-1];
					TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
					TreeGrid_DoubleClick(TreeGrid, null);
					StartAtSlot = 0;
				}
			}
			catch(Exception E)
			{
				MessageBox.Show(E.Message);
			}
		}

		/// <summary>
		/// Parses bus, zone and instance from the form and writes them to the selected slot's 0xc2
		/// entry; if any of them fails to parse, nothing is written.
		/// </summary>
		private void ChangeMappingHandler(RmzMappingForm EditForm)
		{
			byte SlotInstance;
			byte Bus;
			byte Zone;
			byte Instance;
			List<WatbusAttributes> Attrs = new List<WatbusAttributes>();

			try
			{
				// Bus text has the form made by BusToString, such as "3 Modbus", so the first word
				// is the bus number.
				Bus = Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
				Zone = Convert.ToByte(EditForm.textBoxZone.Text);
				Instance = Convert.ToByte(EditForm.textBoxInstance.Text);
			}
			catch (Exception)
			{
				return;
			}

			SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);
			
			WatbusAttributes Attr;
					
			Attr = new WatbusAttributes();
			Attr.ClassId = 0xc2;
			Attr.Instance = SlotInstance;
			Attr.Representation = DataRepresentation.Unsigned8Bit;
			Attr.MemberId = 19;
			Attr.ValueAsLong = Zone;
			Attrs.Add(Attr);
			
			Attr = new WatbusAttributes();
			Attr.ClassId = 0xc2;
			Attr.Instance = SlotInstance;
			Attr.Representation = DataRepresentation.Unsigned8Bit;
			Attr.MemberId = 20;
			Attr.ValueAsLong = Instance;
			Attrs.Add(Attr);
			
			Attr = new WatbusAttributes();
			Attr.ClassId = 0xc2;
			Attr.Instance = SlotInstance;
			Attr.Representation = DataRepresentation.Unsigned8Bit;
			Attr.MemberId = 18;
			Attr.ValueAsLong = Bus;
			Attrs.Add(Attr);

			RmzDevice.WriteRandom(Attrs);

			// Moves the form to the next row, so repeated saves step down the slots in order.
			EditForm.SelectedNode = EditForm.SelectedNode.NextSibling;
		}

		/// <summary>
		/// For each selected row, writes zone 0, instance 1 and bus 0 to its 0xc2 entry; bus 0 also
		/// makes the Device column blank on the next refresh.
		/// </summary>
		private void UnmapSlots(NodesSelection Nodes)
		{
			byte SlotInstance;
			WatbusAttributes Attr;
			List<WatbusAttributes> Attrs = new List<WatbusAttributes>();
			
			foreach(Node Node in Nodes)
			{
				MemberDataClass MemberData = Node.Tag as MemberDataClass;
				SlotInstance = Convert.ToByte(Node[0].ToString().Split(' ')[1]);
				
				Attr = new WatbusAttributes();
				Attr.ClassId = 0xc2;
				Attr.Instance = SlotInstance;
				Attr.Representation = DataRepresentation.Unsigned8Bit;
				Attr.MemberId = 19;
				Attr.ValueAsLong = 0;
				Attrs.Add(Attr);
				
				Attr = new WatbusAttributes();
				Attr.ClassId = 0xc2;
				Attr.Instance = SlotInstance;
				Attr.Representation = DataRepresentation.Unsigned8Bit;
				Attr.MemberId = 20;
				Attr.ValueAsLong = 1;
				Attrs.Add(Attr);
				
				Attr = new WatbusAttributes();
				Attr.ClassId = 0xc2;
				Attr.Instance = SlotInstance;
				Attr.Representation = DataRepresentation.Unsigned8Bit;
				Attr.MemberId = 18;
				Attr.ValueAsLong = (long)0;
				Attrs.Add(Attr);
				
				RmzDevice.WriteRandom(Attrs);
			}
		}

		/// <summary>
		/// Parses the sensor settings from the form and writes them to the selected slot only; if
		/// any field fails to parse, nothing is written.
		/// </summary>
		private void ChangeSettingsHandler(RmzMappingForm EditForm)
		{
			byte SlotInstance;
			byte SensorType;
			byte TcType;
			float Offset;
			float ScaleHigh;
			float ScaleLow;
			byte InputSource;

			try
			{
				// Combo texts use the "number label" form of the ToString helpers, so the first
				// word converts back to the byte code, and unknown codes shown as "N ???" still
				// parse.
				SensorType = Convert.ToByte(EditForm.comboBoxSensor.Text.Split(' ')[0]);
				TcType = Convert.ToByte(EditForm.comboBoxTcType.Text.Split(' ')[0]);
				Offset = Convert.ToSingle(EditForm.textBoxOffset.Text);
				ScaleHigh = Convert.ToSingle(EditForm.textBoxScaleHigh.Text);
				ScaleLow = Convert.ToSingle(EditForm.textBoxScaleLow.Text);
				InputSource = Convert.ToByte(EditForm.comboBoxInputType.Text.Split(' ')[0]);
			}
			catch (Exception)
			{
				return;
			}
			
			SlotInstance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);
			WriteToSlot(SlotInstance, SensorType, TcType, Offset, ScaleHigh, ScaleLow, InputSource);

		}

		/// <summary>
		/// Parses the settings once and writes the same values to each selected slot; an error
		/// while parsing writes nothing, and an error inside the loop stops the slots after it
		/// without a message.
		/// </summary>
		private void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
		{
			byte SlotInstance;
			byte SensorType;
			byte TcType;
			float Offset;
			float ScaleHigh;
			float ScaleLow;
			byte InputSource;

			try
			{
				SensorType = Convert.ToByte(EditForm.comboBoxSensor.Text.Split(' ')[0]);
				TcType = Convert.ToByte(EditForm.comboBoxTcType.Text.Split(' ')[0]);
				Offset = Convert.ToSingle(EditForm.textBoxOffset.Text);
				ScaleHigh = Convert.ToSingle(EditForm.textBoxScaleHigh.Text);
				ScaleLow = Convert.ToSingle(EditForm.textBoxScaleLow.Text);
				InputSource = Convert.ToByte(EditForm.comboBoxInputType.Text.Split(' ')[0]);
				
				foreach(Node Node in TreeGrid.NodesSelection)
				{
					SlotInstance = Convert.ToByte(Node[0].ToString().Split(' ')[1]);
					WriteToSlot(SlotInstance, SensorType, TcType, Offset, ScaleHigh, ScaleLow, InputSource);
				}
			}
			catch (Exception)
			{
				return;
			}
			
			
		}

		/// <summary>
		/// Sends one WriteRandom batch with five members of 0xe2 and the input source, member 73,
		/// of 0xc2; the member numbers match the reads, for example offset 35 is 0x23 and scale
		/// high 24 is 0x18.
		/// </summary>
		private void WriteToSlot(byte SlotInstance, byte SensorType, byte TcType, float Offset, float ScaleHigh, float ScaleLow, byte InputSource)
		{
			WatbusAttributes Attr;
			List<WatbusAttributes> Attrs = new List<WatbusAttributes>();

			Attr = new WatbusAttributes();
			Attr.ClassId = 0xe2;
			Attr.Instance = SlotInstance;
			Attr.Representation = DataRepresentation.Unsigned8Bit;
			Attr.MemberId = 17;
			Attr.ValueAsLong = SensorType;
			Attrs.Add(Attr);

			Attr = new WatbusAttributes();
			Attr.ClassId = 0xe2;
			Attr.Instance = SlotInstance;
			Attr.Representation = DataRepresentation.Unsigned8Bit;
			Attr.MemberId = 18;
			Attr.ValueAsLong = TcType;
			Attrs.Add(Attr);

			Attr = new WatbusAttributes();
			Attr.ClassId = 0xe2;
			Attr.Instance = SlotInstance;
			Attr.Representation = DataRepresentation.FloatingPoint;
			Attr.MemberId = 35;
			Attr.ValueAsFloat = Offset;
			Attrs.Add(Attr);

			Attr = new WatbusAttributes();
			Attr.ClassId = 0xe2;
			Attr.Instance = SlotInstance;
			Attr.Representation = DataRepresentation.FloatingPoint;
			Attr.MemberId = 24;
			Attr.ValueAsFloat = ScaleHigh;
			Attrs.Add(Attr);

			Attr = new WatbusAttributes();
			Attr.ClassId = 0xe2;
			Attr.Instance = SlotInstance;
			Attr.Representation = DataRepresentation.FloatingPoint;
			Attr.MemberId = 25;
			Attr.ValueAsFloat = ScaleLow;
			Attrs.Add(Attr);

			Attr = new WatbusAttributes();
			Attr.ClassId = 0xc2;
			Attr.Instance = SlotInstance;
			Attr.Representation = DataRepresentation.Unsigned8Bit;
			Attr.MemberId = 73;
			Attr.ValueAsLong = InputSource;
			Attrs.Add(Attr);

			RmzDevice.WriteRandom(Attrs);
		}
		
		/// <summary>
		/// Settings are written first because ChangeMappingHandler moves SelectedNode to the next
		/// row; in the other order the settings would go to the following slot.
		/// </summary>
		private void ChangeEverythingHandler(RmzMappingForm EditForm)
		{
			ChangeSettingsHandler(EditForm);
			ChangeMappingHandler(EditForm);
		}
		
		/// <summary>
		/// Each helper below returns the code, a space and a label, with "???" for codes it does
		/// not know; the handlers depend on this form to read the code back from the first word.
		/// </summary>
		public string BusToString(byte Bus)
		{
			switch(Bus)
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
					return Bus + " ???";
			}
		}

		public string SensorToString(byte Sensor)
		{
			switch(Sensor)
			{
				case 0:
					return "0 TC";
				case 1:
					return "1 100Ω RTD";
				case 2:
					return "2 1000Ω RTD";
				case 3:
					return "3 4-20 mA";
				case 4:
					return "4 0-20 mA";
				case 5:
					return "5 0-10 V";
				default:
					return Sensor + " ???";
			}
		}

		public string InputSourceToString(byte InputSource)
		{
			switch(InputSource)
			{
				case 0:
					return "0 Off";
				case 1:
					return "1 Analog In";
				case 2:
					return "2 Math";
				case 3:
					return "3 Processed PV";
				case 4:
					return "4 Linearization";
				default:
					return InputSource + " ???";
			}
		}

		public string TcTypeToString(byte TcType)
		{
			switch(TcType)
			{
				case 0:
					return "0 K";
				case 1:
					return "1 J";
				case 2:
					return "2 T";
				case 3:
					return "3 E";
				case 4:
					return "4 N";
				case 5:
					return "5 R";
				case 6:
					return "6 S";
				case 7:
					return "7 B";
				case 8:
					return "8 C";
				case 9:
					return "9 D";
				case 10:
					return "10 F";
				default:
					return TcType + " ???";
			}
		}

		public string ErrorToString(byte Error)
		{
			switch(Error)
			{
				case 0:
					return "0 None";
				case 1:
					return "1 Open";
				default:
					return Error + " ???";
			}
		}
		
		/// <summary>
		/// Reads and error codes are asked for on every tick, and the 0xc2 and 0xe2 settings on
		/// alternate ticks, so at 500 ms each group of settings is asked for once a second.
		/// </summary>
		public void GetFreshData()
		{
			RefreshDynamicData();
			
			if(PollIndex == 0)
				Refresh4000();
			else if(PollIndex == 1)
				Refresh8000();
			else
				PollIndex = 0;
			
			PollIndex++;
			if(PollIndex == 2) PollIndex = 0;
		}
		
		/// <summary>
		/// Sends two reads over all slots, one for member 0x11 of 0xe0 and one for member 0x03,
		/// using the slot instances from the 0xc2 list.
		/// </summary>
		private void RefreshDynamicData()
		{
			if(RmzDevice == null) return;
			
			List<AttributeId> Ids = new List<AttributeId>();
			Ids.Add(AttributeId.Value);
			Cmi ReadCmi;
			
			List<Cmi> Cmis = new List<Cmi>();
			ClassDataClass RmzClass;
			
			foreach(ClassDataClass C in All4000Classes)
			{
				RmzClass = C;
				
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xe0;
				ReadCmi.MemberId = 0x0011;  //loop sensor value
				ReadCmi.InstanceId = RmzClass.Instance;
				Cmis.Add(ReadCmi);
			}
			
			RmzDevice.ReadRandom(Cmis, Ids, PollComplete);
			
			Cmis = new List<Cmi>(); 
			foreach(ClassDataClass C in All4000Classes)
			{
				RmzClass = C;
				
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xe0;
				ReadCmi.MemberId = 0x0003;  //loop sensor error
				ReadCmi.InstanceId = RmzClass.Instance;
				Cmis.Add(ReadCmi);
			}
			
			RmzDevice.ReadRandom(Cmis, Ids, PollComplete);
		}
		
		/// <summary>
		/// Asks for four 0xc2 members per slot and sends a batch whenever more than 30 are queued:
		/// eight slots make 32 items, so a 20-slot device sends batches of 32, 32 and 16.
		/// </summary>
		private void Refresh4000()
		{
			if(RmzDevice == null) return;
			
			Cmi ReadCmi;
			List<AttributeId> Ids = new List<AttributeId>();
			Ids.Add(AttributeId.Value);
			List<Cmi> Cmis = new List<Cmi>();
			foreach(ClassDataClass C in All4000Classes)
			{
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xc2;
				ReadCmi.MemberId = 0x0012;  //wb bus
				ReadCmi.InstanceId = C.Instance;
				Cmis.Add(ReadCmi);
				
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xc2;
				ReadCmi.MemberId = 0x0013;  //wb zone
				ReadCmi.InstanceId = C.Instance;
				Cmis.Add(ReadCmi);
				
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xc2;
				ReadCmi.MemberId = 0x0014;  //wb instance
				ReadCmi.InstanceId = C.Instance;
				Cmis.Add(ReadCmi);
				
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xc2;
				ReadCmi.MemberId = 0x0049;  //loop input source
				ReadCmi.InstanceId = C.Instance;
				Cmis.Add(ReadCmi);
				
				// The count is checked after each slot's group is added, so a slot's members never
				// span two batches.
				if(Cmis.Count > 30)
				{
					RmzDevice.ReadRandom(Cmis, Ids, PollComplete);
					Cmis = new List<Cmi>(); 
				}
			}
			
			if(Cmis.Count > 0)
				RmzDevice.ReadRandom(Cmis, Ids, PollComplete);
		}
		
		/// <summary>
		/// Same batching as Refresh4000 with five members per slot, so a batch is sent after seven
		/// slots, at 35 items.
		/// </summary>
		private void Refresh8000()
		{
			if(RmzDevice == null) return;
			
			Cmi ReadCmi;
			List<AttributeId> Ids = new List<AttributeId>();
			Ids.Add(AttributeId.Value);
			List<Cmi> Cmis = new List<Cmi>();
			foreach(ClassDataClass C in All8000Classes)
			{
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xe2;
				ReadCmi.MemberId = 0x0011;  //loop sensor type
				ReadCmi.InstanceId = C.Instance;
				Cmis.Add(ReadCmi);
				
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xe2;
				ReadCmi.MemberId = 0x0012;  //tc type
				ReadCmi.InstanceId = C.Instance;
				Cmis.Add(ReadCmi);
				
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xe2;
				ReadCmi.MemberId = 0x0023;  //loop offset
				ReadCmi.InstanceId = C.Instance;
				Cmis.Add(ReadCmi);
				
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xe2;
				ReadCmi.MemberId = 0x0018;  //loop scale hi
				ReadCmi.InstanceId = C.Instance;
				Cmis.Add(ReadCmi);
				
				ReadCmi = new Cmi();
				ReadCmi.ClassId = 0xe2;
				ReadCmi.MemberId = 0x0019;  //loop scale lo
				ReadCmi.InstanceId = C.Instance;
				Cmis.Add(ReadCmi);
				
				if(Cmis.Count > 30)
				{
					RmzDevice.ReadRandom(Cmis, Ids, PollComplete);
					Cmis = new List<Cmi>(); 
				}
			}
			
			if(Cmis.Count > 0)
				RmzDevice.ReadRandom(Cmis, Ids, PollComplete);
		}
		
		/// <summary>
		/// Does nothing with the finished transaction; the grid shows values from the cached class
		/// data lists instead.
		/// </summary>
		private void PollComplete(Transaction Trans)
		{
			
		}
		
		/// <summary>
		/// Returns an empty string for bus 0 or when no device has the zone; otherwise it returns
		/// the model number of the first device in Devices whose zone matches, whichever bus it is
		/// on.
		/// </summary>
		private string FindDeviceAtZone(byte Bus, byte Zone)
		{
			if(Bus == 0) return "";
			DeviceClass Device = Devices.Find(D => D.DeviceInfo.Zone == Zone);
			if(Device == null) return "";
			return Device.DeviceInfo.ModelNumber;
		}
	}
}
