/*
 * Shows the RMZ device's control slots in a tree grid, one row per slot. Each row combines the
 * slot's mapping (bus, zone, instance, input source) from the control-slot class, its reading and
 * error from the analog-input-slot class, and its sensor settings from the remote-AI-slot class. A
 * half-second WinForms timer drives the whole cycle: it finds the device, waits for all three
 * class-data lists, builds the rows, copies cached member values into the cells and sends fresh
 * reads to the device. Double-clicking a row opens a mapping form, and the form's save callbacks
 * parse its text fields into batches of attribute writes. Rows match class-data entries only by
 * position, and slot numbers are parsed back out of each row's "Slot N" text.
 */
using CommonTools;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using static CommonTools.TreeListBoxManager;

namespace Talvevan.Mapping
{
	/// <summary>
	/// Nothing runs until Devices is set, because the timer tick returns early while it is null.
	/// </summary>
	class ControlMappingClass
	{
		/// <summary>
		/// Host panel for the grid; it must be set before BuildGrid runs, because BuildGrid assigns
		/// it as the grid's parent.
		/// </summary>
		public Control ParentControl;
		public TreeListView TreeGrid;
		/// <summary>
		/// Searched for the RMZ device and by FindDeviceAtZone; while this is null the timer tick
		/// does nothing.
		/// </summary>
		public List<DeviceClass> Devices;
		/// <summary>
		/// Found lazily by the timer tick; every read and write in this class goes to this device.
		/// </summary>
		public DeviceClass RmzDevice;
		/// <summary>
		/// Control-slot class data; its count sets the number of rows, and its entries line up with
		/// rows by position.
		/// </summary>
		public List<ClassDataClass> All4000Classes;
		/// <summary>
		/// Analog-input-slot class data, used for each row's reading and error cells.
		/// </summary>
		public List<ClassDataClass> All6000Classes;
		/// <summary>
		/// Remote-AI-slot class data, used for each row's sensor type, TC type, offset and scale
		/// cells.
		/// </summary>
		public List<ClassDataClass> All8000Classes;
		public System.Windows.Forms.Timer Refresher;
		/// <summary>
		/// Alternates between 0 and 1 so each tick re-reads only one of the two settings blocks.
		/// </summary>
		public int PollIndex = 0;
		/// <summary>
		/// The slot number is 1-based. RefreshGrid opens the dialog on that row once, then resets
		/// the value to 0.
		/// </summary>
		public int StartAtSlot = 0;	//when showing mapping dialog to user, highlight this slot by default

		/// <summary>
		/// The timer starts here but ticks only after the constructor returns, so TreeGrid exists
		/// by the first tick.
		/// </summary>
		public ControlMappingClass(Panel Parent)
		{
			Refresher = new System.Windows.Forms.Timer();
			Refresher.Interval = 500;     //milli-seconds
			Refresher.Tick += new EventHandler(Refresher_Tick);  //add event handler
			Refresher.Enabled = true;

			ParentControl = Parent;
			BuildGrid();
		}

		/// <summary>
		/// Chains to the panel constructor, then supplies the device list that lets the tick start
		/// working.
		/// </summary>
		public ControlMappingClass(Panel Parent, List<DeviceClass>DevicesList)
			:this(Parent)
		{
			Devices = DevicesList;
		}

		/// <summary>
		/// Each early return ends the tick, so the setup stages take place on successive ticks. The
		/// device is found on one tick, and the three class lists are cached once their data is
		/// non-empty. Only after that are rows built, or refreshed and polled.
		/// </summary>
		private void Refresher_Tick(object sender, EventArgs e)
		{
			if (TreeGrid.Visible == false) return;	//hidden when other tab is active
			if (Devices == null) return;
			if (RmzDevice == null)
			{
				// The search repeats on every tick until some model number contains "RMZ"; the
				// tick returns even on success.
				RmzDevice = Devices.Find(D => D.DeviceInfo.ModelNumber.Contains("RMZ"));
				return;
			}
			if (RmzDevice == null) return;

			ClassInfoClass CInfo;
			// Each list is cached once and never fetched again. A later list is not even looked up
			// until the earlier ones are cached.
			if (All4000Classes == null)
			{
				CInfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == (UInt16)ClassId.ControlSlot);
				if (CInfo == null) return;    //class info not ready yet
				if (CInfo.ClassData.Count == 0) return;   //class info not ready yet
				All4000Classes = CInfo.ClassData;
			}
			if (All6000Classes == null)
			{
				CInfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == (UInt16)ClassId.AnalogInputSlot);
				if (CInfo == null) return;    //class info not ready yet
				if (CInfo.ClassData.Count == 0) return;   //class info not ready yet
				All6000Classes = CInfo.ClassData;
			}
			if (All8000Classes == null)
			{
				CInfo = RmzDevice.ClassesInfo.Find(C => C.ClassId == (UInt16)ClassId.RemoteAISlot);
				if (CInfo == null) return;    //class info not ready yet
				if (CInfo.ClassData.Count == 0) return;   //class info not ready yet
				All8000Classes = CInfo.ClassData;
			}

			// With 16 control-slot entries and no rows, this tick builds 16 rows. Later ticks find
			// the counts equal and refresh the cell text instead.
			if (TreeGrid.Nodes.Count < All4000Classes.Count) BuildSlots();
			else
			{
				try
				{
					RefreshGrid();	//node will refecrnce info from our dictioraries
				}
				catch { }	//just show what we have, poll next time
			}

			// Reads are sent on every tick that gets this far, including the tick that built the
			// rows.
			GetFreshData();
		}
		//----------------------------------------------------
		private void BuildGrid()
		{
			// Cells are read and written through COL indexes on each node, so those indexes must
			// match the columns added below in this order.
			TreeGrid = new TreeListView();
			TreeGrid.Tag = this;

			//To enable mapping, add right click menu to the form and an even handler
			ContextMenuStrip RightClickOptions = new ContextMenuStrip();	//right click to get menu
			// This text is also the switch key in RightClickOptions_ItemClicked, so both places
			// must change together.
			RightClickOptions.Items.Add("Un-map Loop Sensor Slot(s)");		//set the Text property 

			//Attach the ItemClicked event handler to your existing ContextMenuStrip
			RightClickOptions.ItemClicked += RightClickOptions_ItemClicked;
			TreeGrid.DoubleClick += new EventHandler(TreeGrid_DoubleClick);
			TreeGrid.ContextMenuStrip = RightClickOptions;
			//-----------------------------
			TreeGrid.Location = new System.Drawing.Point(1, 1);
			TreeGrid.Name = "treeListViewControlLoop";
			TreeGrid.Size = new System.Drawing.Size(800, 400);
			TreeGrid.Dock = DockStyle.Fill;
			TreeGrid.TabIndex = 2;
			// Assigning Parent places the grid in the panel. With Dock set to Fill, the location
			// and size above are overridden.
			TreeGrid.Parent = ParentControl;
			//formatting icons
			TreeGrid.Images = new ImageList();
			//-------------------------
			TreeListColumn colLoop = new TreeListColumn("treeLoop");
			colLoop.Width = 75; colLoop.Caption = "Loop";
			//------------------------------
			TreeListColumn colDevice = new TreeListColumn("treeDevice");
			colDevice.Width = 130; colDevice.Caption = "Device";

			TreeListColumn colBus = new TreeListColumn("treeBus");
			colBus.Width = 120; colBus.Caption = "Bus";
			TreeListColumn colZone = new TreeListColumn("treeZone");
			colZone.Width = 40; colZone.CellFormat.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			colZone.Caption = "Zone";
			TreeListColumn colInstance = new TreeListColumn("treeInstance");
			colInstance.Width = 60; colInstance.CellFormat.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			colInstance.Caption = "Instance";

			TreeListColumn colSlotValue = new TreeListColumn("treeSensorValue");
			colSlotValue.Width = 70; colSlotValue.Caption = "Reading";
			TreeListColumn colSlotError = new TreeListColumn("treeSensorError");
			colSlotError.Width = 60; colSlotError.Caption = "Error";

			TreeListColumn colInputSource = new TreeListColumn("treeInputSource");
			colInputSource.Width = 120; colInputSource.Caption = "Input Source";

			TreeListColumn colSensor = new TreeListColumn("treeSensorType");
			colSensor.Width = 90; colSensor.Caption = "Sensor Type";
			TreeListColumn colTCType = new TreeListColumn("treeTCType");
			colTCType.Width = 70; colTCType.Caption = "TC Type";

			TreeListColumn colOffset = new TreeListColumn("treeOffset");
			colOffset.Width = 50; colOffset.Caption = "Offset";
			TreeListColumn colScaleHigh = new TreeListColumn("treeScaleHigh");
			colScaleHigh.Width = 80; colScaleHigh.Caption = "Scale High";
			TreeListColumn colScaleLow = new TreeListColumn("treeScaleLow");
			colScaleLow.Width = 80; colScaleLow.Caption = "Scale Low";

			//add the columns
			TreeGrid.Columns.Add(colLoop);
			TreeGrid.Columns.Add(colDevice);
			TreeGrid.Columns.Add(colBus);
			TreeGrid.Columns.Add(colZone);
			TreeGrid.Columns.Add(colInstance);
			TreeGrid.Columns.Add(colSlotValue);
			TreeGrid.Columns.Add(colSlotError);
			TreeGrid.Columns.Add(colInputSource);
			TreeGrid.Columns.Add(colSensor);
			TreeGrid.Columns.Add(colTCType);
			TreeGrid.Columns.Add(colOffset);
			TreeGrid.Columns.Add(colScaleHigh);
			TreeGrid.Columns.Add(colScaleLow);
		}

		private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Menu items are matched by their display text.
			switch (e.ClickedItem.Text)
			{
			case "Un-map Loop Sensor Slot(s)":
				UnmapSlots(TreeGrid.NodesSelection);
				break;
			}
		}

		/// <summary>
		/// Also called directly from RefreshGrid with null arguments to open the dialog for
		/// StartAtSlot.
		/// </summary>
		private void TreeGrid_DoubleClick(object sender, EventArgs e)
		{
			if (TreeGrid.FocusedNode == null) return;  //use double-click to show dialog
			Node Temp = TreeGrid.FocusedNode;
			string SlotString = Temp[COL.Slot].ToString();
			// Row text has the form "Slot N", so "Slot 12" splits into "Slot" and "12", and the
			// parse gives 12.
			string[] Parts = SlotString.Split(' ');
			int InstanceNumber = int.Parse(Parts[1]);
			//Get List of all other devices in the flow
			RmzSensorMappingForm Form = new RmzSensorMappingForm();
			Form.Devices = Devices;
			Form.RmzDevice = RmzDevice;
			Form.NodeList = TreeGrid.NodesSelection;

			Form.labelConfigurationItem.Text = "Control Sensor Input";
			Form.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
			Form.labelSlot.Text = Temp[COL.Slot].ToString();
			Form.comboBoxBus.Text = Temp[COL.Bus].ToString();
			Form.textBoxZone.Text = Temp[COL.Zone].ToString();
			Form.textBoxInstance.Text = Temp[COL.Instance].ToString();
			// The input-source cell is filled only when member 73 exists, so it may still be unset
			// here.
			try
			{
				Form.comboBoxInputType.Text = Temp[COL.InputSrc].ToString();
			}
			catch
			{
				Form.comboBoxInputType.Text = "";	//if not context data object, mouse was maybe clicked in white space below rows.  Ignore.
			}
			Form.comboBoxSensor.Text = Temp[COL.Sensor].ToString();
			Form.comboBoxTcType.Text = Temp[COL.TCType].ToString();
			Form.textBoxOffset.Text = Temp[COL.Offset].ToString();
			Form.textBoxScaleHigh.Text = Temp[COL.SclHi].ToString();
			Form.textBoxScaleLow.Text = Temp[COL.SclLo].ToString();

			// The form keeps the focused row and the selection. Each save callback reads the
			// form's fields back and writes them to the device.
			Form.SelectedNode = TreeGrid.FocusedNode;
			Form.NodeList = TreeGrid.NodesSelection;
			Form.SaveMapping = new RmzMappingForm.ChangesCompleteDelegate(ChangeMappingHandler);
			Form.SaveSettings = new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsHandler);
			Form.SaveSettingsToAll = new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsToAllHandler);
			Form.SaveEverything = new RmzMappingForm.ChangesCompleteDelegate(ChangeEverythingHandler);
			Form.BuildBrowser(Form.comboBoxInputType.Text);
			Form.Show();

		}
		//----------------------
		public void BuildSlots()
		{
			if (TreeGrid == null) BuildGrid();

			if (All4000Classes == null) return; //still waiting on class info
			while (TreeGrid.Nodes.Count < All4000Classes.Count)
			{
				// Names are 1-based and count up from the existing rows, so with 3 rows the next
				// one is "Slot 4".
				Node node1 = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());	//always will increment
			}
			RefreshDynamicData();
			Refresh4000();
			Refresh8000();  //poll enable, custom ref data
		}

		//----------
		public void RefreshGrid()
		{
			try
			{
				Node CurrentNode = TreeGrid.Nodes.FirstNode;

				foreach (ClassDataClass ThisClass in All4000Classes)
				{
					byte BusValue;
					{
						// Control-slot members 18, 19 and 20 supply the bus, zone and instance.
						// The bus byte is used both for display and for the device lookup.
						BusValue = ThisClass.FindMember(18).Value.Byte;
						CurrentNode[COL.DevNum] = FindDeviceAtZone(BusValue, ThisClass.FindMember(19).Value.Byte);
						CurrentNode[COL.Bus] = BusToString(BusValue);
						CurrentNode[COL.Zone] = ThisClass.FindMember(19).Value.String;
						CurrentNode[COL.Instance] = ThisClass.FindMember(20).Value.String;
						// Member 73 is optional; when it is absent, the input-source cell keeps
						// whatever text it had.
						if (ThisClass.FindMember(73) != null)
							CurrentNode[COL.InputSrc] = InputSourceToString(ThisClass.FindMember(73).Value.Byte);
					}
					CurrentNode = CurrentNode.NextSibling;
				}
				//---------
				CurrentNode = TreeGrid.Nodes.FirstNode;

				foreach (ClassDataClass ThisClass in All6000Classes)
				{
					// Shows two decimals, so 21.456 is displayed as "21.46".
					CurrentNode[COL.SlotVal] = ThisClass.FindMember(17).Value.Float.ToString("F2");
					CurrentNode[COL.SlotErr] = ErrorToString(ThisClass.FindMember(3).Value.Byte);
					CurrentNode = CurrentNode.NextSibling;
				}
				//--------
				CurrentNode = TreeGrid.Nodes.FirstNode;
				foreach (ClassDataClass ThisClass in All8000Classes)
				{
					CurrentNode[COL.Sensor] = SensorToString(ThisClass.FindMember(17).Value.Byte);
					CurrentNode[COL.TCType] = TcTypeToString(ThisClass.FindMember(18).Value.Byte);
					CurrentNode[COL.Offset] = ThisClass.FindMember(35).Value.String;
					CurrentNode[COL.SclHi] = ThisClass.FindMember(24).Value.String;
					CurrentNode[COL.SclLo] = ThisClass.FindMember(25).Value.String;
					CurrentNode = CurrentNode.NextSibling;
				}
				//-----
				TreeGrid.Refresh();
				// StartAtSlot 3 focuses Nodes[2], selects it and opens its dialog. Resetting the
				// value to 0 stops the dialog from reopening on the next refresh.
				if (StartAtSlot > 0)
				{
					TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
					TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
					TreeGrid_DoubleClick(TreeGrid, null);
					StartAtSlot = 0;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		//---------
		private void ChangeMappingHandler(RmzMappingForm EditForm)
		{
			byte Slot;
			byte Bus;
			byte Zone;
			byte Instance;

			try
			{
				Bus = Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
				Zone = Convert.ToByte(EditForm.textBoxZone.Text);
				Instance = Convert.ToByte(EditForm.textBoxInstance.Text);
			}
			catch (Exception)
			{
				return;
			}

			// The slot number comes from the selected row's "Slot N" text and becomes the instance
			// of each write.
			Slot = Convert.ToByte(EditForm.SelectedNode[COL.Slot].ToString().Split(' ')[1]);

			//build random write message, send an let transaction handle pass/fail
			List<WatbusAttributes> Attribs = new List<WatbusAttributes>();
			WatbusAttributes Attrib = new WatbusAttributes();

			Attrib.ClassId = (UInt16)ClassId.ControlSlot;
			Attrib.Instance = Slot;
			Attrib.Representation = DataRepresentation.Unsigned8;
			Attrib.MemberId = (uint)CONTROLMEMBER.ZoneSelection;
			Attrib.ValueAsLong = (Int64)Zone;
			Attribs.Add(Attrib);
			//---------
			Attrib = new WatbusAttributes();

			Attrib.ClassId = (UInt16)ClassId.ControlSlot;
			Attrib.Instance = Slot;
			Attrib.Representation = DataRepresentation.Unsigned8;
			Attrib.MemberId = (uint)CONTROLMEMBER.InstanceSelection;
			Attrib.ValueAsLong = (Int64)Instance;
			Attribs.Add(Attrib);
			//---------
			Attrib = new WatbusAttributes();

			Attrib.ClassId = (UInt16)ClassId.ControlSlot;
			Attrib.Instance = Slot;
			Attrib.Representation = DataRepresentation.Unsigned8;
			Attrib.MemberId = (uint)CONTROLMEMBER.BackplaneSelection;
			Attrib.ValueAsLong = (Int64)Bus;
			Attribs.Add(Attrib);

			// All three members go out in one write; whether it succeeds is left to the device
			// transaction.
			RmzDevice.WriteRandom(Attribs);
			// Moving to the next row lets repeated saves step down the grid, and
			// ChangeEverythingHandler depends on this move.
			EditForm.SelectedNode = EditForm.SelectedNode.NextSibling;
		}
		//--------
		private void UnmapSlots(NodesSelection Nodes)
		{
			byte Slot;

			//build random write message, send an let transaction handle pass/fail
			List<WatbusAttributes> Attribs = new List<WatbusAttributes>();
			foreach (Node thisNode in Nodes)
			{
				MemberDataClass Inst = thisNode.Tag as MemberDataClass;
				Slot = Convert.ToByte(thisNode[COL.Slot].ToString().Split(' ')[1]);

				WatbusAttributes Attrib = new WatbusAttributes();

				Attrib.ClassId = (UInt16)ClassId.ControlSlot;
				Attrib.Instance = Slot;
				Attrib.Representation = DataRepresentation.Unsigned8;
				Attrib.MemberId = (uint)CONTROLMEMBER.ZoneSelection;
				Attrib.ValueAsLong = 0;
				Attribs.Add(Attrib);
				//---------
				Attrib = new WatbusAttributes();

				Attrib.ClassId = (UInt16)ClassId.ControlSlot;
				Attrib.Instance = Slot;
				Attrib.Representation = DataRepresentation.Unsigned8;
				Attrib.MemberId = (uint)CONTROLMEMBER.InstanceSelection;
				Attrib.ValueAsLong = 1;
				Attribs.Add(Attrib);
				//---------
				Attrib = new WatbusAttributes();

				Attrib.ClassId = (UInt16)ClassId.ControlSlot;
				Attrib.Instance = Slot;
				Attrib.Representation = DataRepresentation.Unsigned8;
				Attrib.MemberId = (uint)CONTROLMEMBER.BackplaneSelection;
				Attrib.ValueAsLong = 0;
				Attribs.Add(Attrib);
				//---------

				RmzDevice.WriteRandom(Attribs);
			}
		}

		/// <summary>
		/// Parses the leading numbers of the sensor, TC type and input-source texts, and the three
		/// floats, using the current culture. Any parse failure returns with nothing written.
		/// Unlike ChangeMappingHandler, it leaves SelectedNode where it is.
		/// </summary>
		private void ChangeSettingsHandler(RmzMappingForm EditForm)
		{
			string SlotText;
			byte SlotNumber;
			{
				byte Sensor;
				byte TcType;
				float Offset;
				float ScaleHigh;
				float ScaleLow;
				byte InputSource;

				try
				{
					Sensor = Convert.ToByte(EditForm.comboBoxSensor.Text.Split(' ')[0]);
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

				SlotText = EditForm.SelectedNode[COL.Slot].ToString();
				SlotNumber = Convert.ToByte(SlotText.Split(' ')[1]);

				WriteToSlot(SlotNumber, Sensor, TcType, Offset, ScaleHigh, ScaleLow, InputSource);
			}
		}

		/// <summary>
		/// Parses the values once and writes them to every row selected in the grid. A failure on
		/// any row stops the loop, and rows already written stay written.
		/// </summary>
		private void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
		{
			try
			{
				byte Sensor;
				byte TcType;
				float Offset;
				float ScaleHigh;
				float ScaleLow;
				byte InputSource;

				Sensor = Convert.ToByte(EditForm.comboBoxSensor.Text.Split(' ')[0]);
				TcType = Convert.ToByte(EditForm.comboBoxTcType.Text.Split(' ')[0]);
				Offset = Convert.ToSingle(EditForm.textBoxOffset.Text);
				ScaleHigh = Convert.ToSingle(EditForm.textBoxScaleHigh.Text);
				ScaleLow = Convert.ToSingle(EditForm.textBoxScaleLow.Text);
				InputSource = Convert.ToByte(EditForm.comboBoxInputType.Text.Split(' ')[0]);

				string SlotText;
				byte SlotNumber;
				foreach (Node Temp in TreeGrid.NodesSelection)
				{
					{
						SlotText = Temp[COL.Slot].ToString();
						SlotNumber = Convert.ToByte(SlotText.Split(' ')[1]);
						WriteToSlot(SlotNumber, Sensor, TcType, Offset, ScaleHigh, ScaleLow, InputSource);
					}
				}
			}
			catch (Exception)
			{
				return;
			}
		}

		/// <summary>
		/// Sends one batch for the given instance: five remote-AI-slot members plus the
		/// control-slot input source. Bytes are written as Unsigned8 and the three scale values as
		/// Float.
		/// </summary>
		private void WriteToSlot(byte SlotInstance, byte SensorType, byte TcType,
			float Offset, float ScaleHigh, float ScaleLow, byte InputSource)
		{

			//build random write message, send an let transaction handle pass/fail
			List<WatbusAttributes> Attribs = new List<WatbusAttributes>();
			WatbusAttributes Attrib = new WatbusAttributes();

			Attrib.ClassId = (UInt16)ClassId.RemoteAISlot;
			Attrib.Instance = SlotInstance;
			Attrib.Representation = DataRepresentation.Unsigned8;
			Attrib.MemberId = (uint)REMMEMBER.InputType;
			Attrib.ValueAsLong = (Int64)SensorType;
			Attribs.Add(Attrib);
			//---------
			Attrib = new WatbusAttributes();

			Attrib.ClassId = (UInt16)ClassId.RemoteAISlot;
			Attrib.Instance = SlotInstance;
			Attrib.Representation = DataRepresentation.Unsigned8;
			Attrib.MemberId = (uint)REMMEMBER.TcType;
			Attrib.ValueAsLong = (Int64)TcType;
			Attribs.Add(Attrib);
			//---------
			Attrib = new WatbusAttributes();

			Attrib.ClassId = (UInt16)ClassId.RemoteAISlot;
			Attrib.Instance = SlotInstance;
			Attrib.Representation = DataRepresentation.Float;
			Attrib.MemberId = (uint)REMMEMBER.SensorOffset;
			Attrib.ValueAsFloat = Offset;
			Attribs.Add(Attrib);
			//-------------
			Attrib = new WatbusAttributes();

			Attrib.ClassId = (UInt16)ClassId.RemoteAISlot;
			Attrib.Instance = SlotInstance;
			Attrib.Representation = DataRepresentation.Float;
			Attrib.MemberId = (uint)REMMEMBER.HighScaleFactor;
			Attrib.ValueAsFloat = ScaleHigh;
			Attribs.Add(Attrib);
			//--------
			Attrib = new WatbusAttributes();
			Attrib.ClassId = (UInt16)ClassId.RemoteAISlot;
			Attrib.Instance = SlotInstance;
			Attrib.Representation = DataRepresentation.Float;
			Attrib.MemberId = (uint)REMMEMBER.LowScaleFactor;
			Attrib.ValueAsFloat = ScaleLow;
			Attribs.Add(Attrib);
			//--------
			Attrib = new WatbusAttributes();
			// The input source belongs to the control-slot class, not the remote class, even
			// though both use the same instance number.
			Attrib.ClassId = (UInt16)ClassId.ControlSlot;
			Attrib.Instance = SlotInstance;
			Attrib.Representation = DataRepresentation.Unsigned8;
			Attrib.MemberId = (uint)CONTROLMEMBER.InputSource;
			Attrib.ValueAsLong = (Int64)InputSource;
			Attribs.Add(Attrib);

			RmzDevice.WriteRandom(Attribs);
		}

		/// <summary>
		/// ChangeMappingHandler moves SelectedNode forward, so the row is saved first and restored
		/// for the settings write. With "Slot 2" selected, both writes go to slot 2 and the form
		/// ends on "Slot 3". If mapping parsing fails, the row does not move, and NextNode equals
		/// CurrentNode.
		/// </summary>
		private void ChangeEverythingHandler(RmzMappingForm EditForm)
		{
			var CurrentNode = EditForm.SelectedNode;
			ChangeMappingHandler(EditForm);     //do this first since the mapping will dictate what AI we are changing settings on.
			var NextNode = EditForm.SelectedNode;
			EditForm.SelectedNode = CurrentNode;
			ChangeSettingsHandler(EditForm);
			EditForm.SelectedNode = NextNode;
		}

		//-----------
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
		//---------
		public string SensorToString(byte Sensor)
		{
			switch (Sensor)
			{
			case 0: return "0 TC";
			case 1: return "1 100Ω RTD";
			case 2: return "2 1000Ω RTD";
			case 3: return "3 4-20 mA";
			case 4: return "4 0-20 mA";
			case 5: return "5 0-10 V";
			default: return Sensor.ToString() + " ???";
			}
		}
		//-------------
		public string InputSourceToString(byte InputSource)
		{
			switch (InputSource)
			{
			case 0: return "0 Off";
			case 1: return "1 Analog In";
			case 2: return "2 Math";
			case 3: return "3 Processed PV";
			case 4: return "4 Linearization";
			default: return InputSource.ToString() + " ???";
			}
		}
		//-----------
		public string TcTypeToString(byte TcType)
		{
			switch (TcType)
			{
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
		//---------
		public string ErrorToString(byte Error)
		{
			switch (Error)
			{
			case 0: return "0 None";
			case 1: return "1 Open";
			default: return Error.ToString() + " ???";
			}
		}
		//-------------
		public void GetFreshData()
		{
			RefreshDynamicData();

			//build list of slots to be polled with each cycle to make up for the slow access
			if (PollIndex == 0) Refresh4000();
			else if (PollIndex == 1) Refresh8000();
			else PollIndex = 0;
			PollIndex++;
			if (PollIndex == 2) PollIndex = 0;
		}

		/// <summary>
		/// Needs All4000Classes to be cached. The instance numbers of the control-slot entries are
		/// used as analog-input-slot instances, with one read for all displayed values and one for
		/// all sensor errors.
		/// </summary>
		private void RefreshDynamicData()
		{
			if (RmzDevice == null) return;

			List<AttributeId> IdList = new List<AttributeId>();
			IdList.Add(AttributeId.Value);

			//read active sensor value only
			List<Cmi> CmiList = new List<Cmi>();
			foreach (ClassDataClass Instance in All4000Classes)  //Hoe we house these building the tree grid
			{
				CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.AnalogInputSlot, MemberId = (uint)AISLOT_MEMBERS.DisplayedValue, InstanceId = Instance.Instance });
			}
			RmzDevice.ReadRandom(CmiList, IdList, new Callback(PollComplete));

			//------------------
			CmiList = new List<Cmi>();
			foreach (ClassDataClass Instance in All4000Classes)  //Hoe we house these building the tree grid
			{
				CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.AnalogInputSlot, MemberId = (uint)AISLOT_MEMBERS.SensorError, InstanceId = Instance.Instance });
			}
			RmzDevice.ReadRandom(CmiList, IdList, new Callback(PollComplete));
		}
		private void Refresh4000()
		{
			if (RmzDevice == null) return;

			List<AttributeId> IdList = new List<AttributeId>();
			IdList.Add(AttributeId.Value);

			List<Cmi> CmiList = new List<Cmi>();
			// Each slot adds four members, and the list is sent once it holds more than 30, which
			// means batches of 32 (8 slots). For 20 slots, that gives reads of 32, 32 and 16
			// members.
			foreach (ClassDataClass Instance in All4000Classes)  //Hoe we house these building the tree grid
			{
				CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.ControlSlot, MemberId = (uint)CONTROLMEMBER.BackplaneSelection, InstanceId = Instance.Instance });
				CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.ControlSlot, MemberId = (uint)CONTROLMEMBER.ZoneSelection, InstanceId = Instance.Instance });
				CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.ControlSlot, MemberId = (uint)CONTROLMEMBER.InstanceSelection, InstanceId = Instance.Instance });
				CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.ControlSlot, MemberId = (uint)CONTROLMEMBER.InputSource, InstanceId = Instance.Instance });
				if (CmiList.Count > 30)
				{
					RmzDevice.ReadRandom(CmiList, IdList, new Callback(PollComplete));
					CmiList = new List<Cmi>();
				}
			}
			//Left overs...
			if (CmiList.Count > 0) RmzDevice.ReadRandom(CmiList, IdList, new Callback(PollComplete));
		}
		private void Refresh8000()
		{
			if (RmzDevice == null) return;

			List<AttributeId> IdList = new List<AttributeId>();
			IdList.Add(AttributeId.Value);

			List<Cmi> CmiList = new List<Cmi>();
			// Each slot adds five members, and the list is sent once it holds more than 30, which
			// means batches of 35 (7 slots). For 16 slots, that gives reads of 35, 35 and 10
			// members.
			foreach (ClassDataClass Instance in All8000Classes)  //Hoe we house these building the tree grid
			{
				{
					CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.RemoteAISlot, MemberId = (uint)REMMEMBER.InputType, InstanceId = Instance.Instance });
					CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.RemoteAISlot, MemberId = (uint)REMMEMBER.TcType, InstanceId = Instance.Instance });
					CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.RemoteAISlot, MemberId = (uint)REMMEMBER.SensorOffset, InstanceId = Instance.Instance });
					CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.RemoteAISlot, MemberId = (uint)REMMEMBER.HighScaleFactor, InstanceId = Instance.Instance });
					CmiList.Add(new Cmi { ClassId = (UInt16)ClassId.RemoteAISlot, MemberId = (uint)REMMEMBER.LowScaleFactor, InstanceId = Instance.Instance });
				}
				if (CmiList.Count > 30)
				{
					RmzDevice.ReadRandom(CmiList, IdList, new Callback(PollComplete));
					CmiList = new List<Cmi>();
				}
			}
			//Left overs...
			if (CmiList.Count > 0) RmzDevice.ReadRandom(CmiList, IdList, new Callback(PollComplete));
		}
		//----------
		private void PollComplete(Transaction Trans)
		{
			//data was just downloaded into the "memberValue" value of the attribute
		}

		//-------
		private string FindDeviceAtZone(byte Bus, byte Zone)
		{
			DeviceClass TempDevice;

			if (Bus == 0) return "";  //0 means unmapped

			//this zone belongs to our innerscan bus, find model number to display
			TempDevice = Devices.Find(D => D.DeviceInfo.Zone == Zone);

			if (TempDevice == null) return "";	//not found, presentation may not be pollable

			return TempDevice.DeviceInfo.ModelNumber;
		}
	}
}
