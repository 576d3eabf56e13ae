/*
 * Shows one RMZ device's limit slots in a grid and keeps the grid current from the device's cached
 * class data. A 500 ms Windows Forms timer first finds the device in the device list. It then
 * caches five class-data lists, grows the grid to one row per entry in the 194 list, repaints the
 * rows from all five lists and queues reads on the device. Double-clicking a row opens an edit
 * form that starts from the row's text and calls back into this class to write mapping and
 * settings attributes. Cells hold "code text" pairs, so the handlers recover codes by taking the
 * text before the first space.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CommonTools;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
	/// <summary>
	/// Owns the grid, the timer and the cached lists. Timer ticks and grid events run on the UI
	/// thread.
	/// </summary>
	class LimitMappingClass
	{
		public Control				ParentControl;
		public TreeListView			TreeGrid;	// where the data goes

		/// <summary>
		/// Stays null when built with the one-argument constructor. Every tick then returns at
		/// once.
		/// </summary>
		public List<DeviceClass>	Devices;
		/// <summary>
		/// Set on a later tick to the first device whose model number contains "RMZ". Once set, it
		/// is not searched for again.
		/// </summary>
		public DeviceClass			RmzDevice = null;
		public List<ClassDataClass>	All2000Classes = null;	// Stores pointers to the important data
		/// <summary>
		/// Each list is the ClassData of one device class: 2000 from id 192, 4000 from 194, 4001
		/// from 195, 6000 from 224 and 8000 from 226. A null list means that class has not yet been
		/// found with data.
		/// </summary>
		public List<ClassDataClass>	All4000Classes = null;
		public List<ClassDataClass>	All4001Classes = null;
		public List<ClassDataClass>	All6000Classes = null;
		public List<ClassDataClass>	All8000Classes = null;
		/// <summary>
		/// Drives polling and repainting every 500 ms, as set in the constructor.
		/// </summary>
		public Timer				Refresher;
		public int					PollIndex = 0;   // Use cycling refresh to avoid saturating the device.
		public int					StartAtSlot = 0; // used to open a window automatically
		/// <summary>
		/// Column positions are assigned in BuildGrid in the same order the columns are added.
		/// Reordering the Add calls without updating these moves every indexed read and write of
		/// row cells.
		/// </summary>
		int LOOP_COL;
		int DEV_COL;
		int BUS_COL;
		int ZONE_COL;
		int INSTANCE_COL;
		int VALUE_COL;
		int ERROR_COL;
		int LIMIT_STATE_COL;
		int CONFIG_LEVEL_COL;
		int OUT_NR_COL;
		int LIMIT_TYPE_COL;
		int SENSOR_TYPE_COL;
		int TC_TYPE_COL;
		int OT_SP_COL;
		int UT_SP_COL;
		int HYS_COL;
		int SP_UPPER_BOUND_COL;
		int SP_LOWER_BOUND_COL;
	
		public LimitMappingClass(Panel Parent)
		{
			// Starts at once, but each tick returns early until the grid is visible and Devices is
			// set.
			Refresher = new Timer();
			Refresher.Interval = 500;
			Refresher.Tick += Refresher_Tick;
			Refresher.Enabled = true;

			ParentControl = Parent;
			BuildGrid();
		}

		// This alternative constructor includes the device list (for executing functions)
		public LimitMappingClass(Panel Parent, List<DeviceClass> DevicesList)
			: this(Parent)
		{
			// Assigned after the chained constructor has started the timer. A Windows Forms timer
			// tick is delivered on this same thread, so no tick can run before this assignment.
			Devices		= DevicesList;
		}

		// What to do when the refresh timer expires
		void Refresher_Tick(object sender, EventArgs e)
		{
			// Nothing is looked up or polled while the grid is hidden.
			if(!TreeGrid.Visible)			return;
			if(Devices == null)				return;

			if(RmzDevice == null)
			{
				// Only the search happens on this tick; loading starts on the next one. If no
				// model matches, the search repeats on every tick.
				RmzDevice = Devices.Find(D => D.DeviceInfo.ModelNumber.Contains("RMZ"));
				return;
			}

			if(RmzDevice == null)			return;
			ClassInfoClass ClassData;

			// Each list is loaded once. A class that is missing or has no data ends the tick, so
			// later lists wait for earlier ones. The load order is 192, 194, 224, 195, 226.
			if(All2000Classes == null)
			{
				ClassData = RmzDevice.ClassesInfo.Find(C => C.ClassId == 192);
				if(ClassData == null)		return;
				if(ClassData.ClassData.Count == 0)	return;
				All2000Classes = ClassData.ClassData;
			}

			if(All4000Classes == null)
			{
				ClassData = RmzDevice.ClassesInfo.Find(C => C.ClassId == 194);
				if(ClassData == null)		return;
				if(ClassData.ClassData.Count == 0)	return;
				All4000Classes = ClassData.ClassData;
			}

			if(All6000Classes == null)
			{
				ClassData = RmzDevice.ClassesInfo.Find(C => C.ClassId == 224);
				if(ClassData == null)		return;
				if(ClassData.ClassData.Count == 0)	return;
				All6000Classes = ClassData.ClassData;
			}

			if(All4001Classes == null)
			{
				ClassData = RmzDevice.ClassesInfo.Find(C => C.ClassId == 195);
				if(ClassData == null)		return;
				if(ClassData.ClassData.Count == 0)	return;
				All4001Classes = ClassData.ClassData;
			}

			if(All8000Classes == null)
			{
				ClassData = RmzDevice.ClassesInfo.Find(C => C.ClassId == 226);
				if(ClassData == null)		return;
				if(ClassData.ClassData.Count == 0)	return;
				All8000Classes = ClassData.ClassData;
			}

			// With fewer rows than 194 entries, BuildSlots adds rows and queues reads; otherwise
			// the grid is repainted. Exceptions from repainting are discarded, so the poll below
			// still runs.
			if(TreeGrid.Nodes.Count < All4000Classes.Count)	BuildSlots();
			else
			{
				try
				{
					RefreshGrid();
				}
				catch{}
			}

			// Runs on every tick that gets this far, including a tick that just built slots. Such
			// a tick queues BuildSlots's reads and then one more round.
			GetFreshData();
		}

		// Create the grid that displays the limits
		void BuildGrid()
		{
			// The grid points back to this object through Tag.
			TreeGrid = new TreeListView();
			TreeGrid.Tag = this;

			// The item texts must match the case labels in RightClickOptions_ItemClicked exactly.
			var RightClickOptions = new ContextMenuStrip();
			RightClickOptions.Items.Add("Clear This Limit");
			RightClickOptions.Items.Add("Clear All Limits");
			RightClickOptions.ItemClicked += RightClickOptions_ItemClicked;

			TreeGrid.DoubleClick += TreeGrid_DoubleClick;
			TreeGrid.ContextMenuStrip = RightClickOptions;

			TreeGrid.Location = new Point(1, 1);
			TreeGrid.Name = "treeListViewControlLoop";
			TreeGrid.Size = new Size(800, 400);
			TreeGrid.Dock = DockStyle.Fill;
			TreeGrid.TabIndex = 2;
			TreeGrid.Parent = ParentControl;
			TreeGrid.Images = new ImageList();

			TreeListColumn LoopColumn = new TreeListColumn("treeLoop");
			LoopColumn.Width = 75;
			LoopColumn.Caption = "Loop";

			TreeListColumn DevColumn = new TreeListColumn("treeDevice");
			DevColumn.Width = 130;
			DevColumn.Caption = "Device";

			TreeListColumn BusColumn = new TreeListColumn("treeBus");
			BusColumn.Width = 120;
			BusColumn.Caption = "Bus";

			TreeListColumn ZoneColumn = new TreeListColumn("treeZone");
			ZoneColumn.Width = 40;
			ZoneColumn.CellFormat.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			ZoneColumn.Caption = "Zone";


			TreeListColumn InstanceColumn = new TreeListColumn("treeInstance");
			InstanceColumn.Width = 60;
			InstanceColumn.CellFormat.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			InstanceColumn.Caption = "Instance";

			TreeListColumn SenValColumn = new TreeListColumn("treeSensorValue");
			SenValColumn.Width = 65;
			SenValColumn.Caption = "Reading";

			TreeListColumn SenErrColumn = new TreeListColumn("treeSensorError");
			SenErrColumn.Width = 60;
			SenErrColumn.Caption = "Error";

			TreeListColumn LimitStateColumn = new TreeListColumn("treeState");
			LimitStateColumn.Width = 60;
			LimitStateColumn.Caption = "State";

			TreeListColumn CfgLevelColumn = new TreeListColumn("treeSensorType");
			CfgLevelColumn.Width = 100;
			CfgLevelColumn.Caption = "Config Level";

			TreeListColumn OutputColumn = new TreeListColumn("treeLimitOutput");
			OutputColumn.Width = 100;
			OutputColumn.CellFormat.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			OutputColumn.Caption = "PhysicalOutput";

			TreeListColumn LimTypeColumn = new TreeListColumn("treeLimitType");
			LimTypeColumn.Width = 80;
			LimTypeColumn.Caption = "Limit Type";

			TreeListColumn SenTypeColumn = new TreeListColumn("treeSensorType");
			SenTypeColumn.Width = 90;
			SenTypeColumn.Caption = "Sensor Type";

			TreeListColumn TcTypeColumn = new TreeListColumn("treeTCType");
			TcTypeColumn.Width = 65;
			TcTypeColumn.Caption = "TC Type";

			TreeListColumn OverSpColumn = new TreeListColumn("treeOverSp");
			OverSpColumn.Width = 100;
			OverSpColumn.Caption = "Over-Temp SP";

			TreeListColumn UnderSpColumn = new TreeListColumn("treeUnderSP");
			UnderSpColumn.Width = 110;
			UnderSpColumn.Caption = "Under-Temp SP";

			TreeListColumn HysColumn = new TreeListColumn("treeHys");
			HysColumn.Width = 50;
			HysColumn.Caption = "Hys";

			TreeListColumn ScaleHiColumn = new TreeListColumn("treeScaleHigh");
			ScaleHiColumn.Width = 110;
			ScaleHiColumn.Caption = "SP Upper Bound";

			TreeListColumn ScaleLoColumn = new TreeListColumn("treeScaleLow");
			ScaleLoColumn.Width = 110;
			ScaleLoColumn.Caption = "SP Lower Bound";

			// Each index assignment follows its Add, so the number equals the column's position.
			TreeGrid.Columns.Add(LoopColumn);
			LOOP_COL = 0;
			TreeGrid.Columns.Add(DevColumn);
			DEV_COL = 1;
			TreeGrid.Columns.Add(BusColumn);
			BUS_COL = 2;
			TreeGrid.Columns.Add(ZoneColumn);
			ZONE_COL = 3;
			TreeGrid.Columns.Add(InstanceColumn);
			INSTANCE_COL = 4;
			TreeGrid.Columns.Add(SenValColumn);
			VALUE_COL = 5;
			TreeGrid.Columns.Add(SenErrColumn);
			ERROR_COL = 6;
			TreeGrid.Columns.Add(LimitStateColumn);
			LIMIT_STATE_COL = 7;
			TreeGrid.Columns.Add(CfgLevelColumn);
			CONFIG_LEVEL_COL = 8;
			TreeGrid.Columns.Add(OutputColumn);
			OUT_NR_COL = 9;
			TreeGrid.Columns.Add(LimTypeColumn);
			LIMIT_TYPE_COL = 10;
			TreeGrid.Columns.Add(SenTypeColumn);
			SENSOR_TYPE_COL = 11;
			TreeGrid.Columns.Add(TcTypeColumn);
			TC_TYPE_COL = 12;
			TreeGrid.Columns.Add(OverSpColumn);
			OT_SP_COL = 13;
			TreeGrid.Columns.Add(UnderSpColumn);
			UT_SP_COL = 14;
			TreeGrid.Columns.Add(HysColumn);
			HYS_COL = 15;
			TreeGrid.Columns.Add(ScaleHiColumn);
			SP_UPPER_BOUND_COL = 16;
			TreeGrid.Columns.Add(ScaleLoColumn);
			SP_LOWER_BOUND_COL = 17;
		}

		// Produce the limit mapping dialog window when a limit is double-clicked
		void TreeGrid_DoubleClick(object sender, EventArgs e)
		{
			// With no focused row there is no slot to edit.
			if(TreeGrid.FocusedNode == null)	return;
			
			Node		SelectedNode = TreeGrid.FocusedNode;
			// Column 0 holds "Slot N", so piece 1 is N. Text without a space throws here.
			string[]	Pieces		 = SelectedNode[0].ToString().Split(' ');
			int			Instance		= Convert.ToInt32(Pieces[1]);

			RmzLimitMappingForm frm = new RmzLimitMappingForm();
			frm.Devices = this.Devices;
			frm.RmzDevice = RmzDevice;
			frm.NodeList = TreeGrid.NodesSelection;		// apply to all

			// Just read the values from the grid to the form
			frm.labelConfigurationItem.Text		= "Limit Sensor Input";
			frm.labelDevice.Text				= RmzDevice.DeviceInfo.ModelNumber;
			// Fields take the grid's current text, not a fresh device read, so they show values
			// from the last repaint.
			frm.labelSlot.Text					= SelectedNode[LOOP_COL].ToString();
			frm.comboBoxBus.Text				= SelectedNode[BUS_COL].ToString();
			frm.textBoxZone.Text				= SelectedNode[ZONE_COL].ToString();
			frm.textBoxInstance.Text			= SelectedNode[INSTANCE_COL].ToString();
			frm.comboBoxLimitType.Text			= SelectedNode[LIMIT_TYPE_COL].ToString();
			frm.comboBoxLimitSensor.Text		= SelectedNode[SENSOR_TYPE_COL].ToString();
			frm.comboBoxLimitTcType.Text		= SelectedNode[TC_TYPE_COL].ToString();
			frm.comboBoxConfigLevel.Text		= SelectedNode[CONFIG_LEVEL_COL].ToString();
			frm.textBoxLimitOutput.Text			= SelectedNode[OUT_NR_COL].ToString();
			frm.textBoxLimitHys.Text			= SelectedNode[HYS_COL].ToString();
			frm.textBoxOverTemp.Text			= SelectedNode[OT_SP_COL].ToString();
			frm.textBoxUnderTemp.Text			= SelectedNode[UT_SP_COL].ToString();
			frm.textBoxSpUpperBound.Text		= SelectedNode[SP_UPPER_BOUND_COL].ToString();
			frm.textBoxSpLowerBound.Text		= SelectedNode[SP_LOWER_BOUND_COL].ToString();
			frm.SelectedNode					= TreeGrid.FocusedNode;
			frm.NodeList						= TreeGrid.NodesSelection;		// apply to all
			// The four callbacks send form actions back here. They are mapping writes, settings
			// for the focused slot, settings for every selected slot, and mapping followed by
			// settings.
			frm.SaveMapping						= new RmzMappingForm.ChangesCompleteDelegate(ChangeMappingHandler);
			frm.SaveSettings					= new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsHandler);
			frm.SaveSettingsToAll				= new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsToAllHandler);
			frm.SaveEverything					= new RmzMappingForm.ChangesCompleteDelegate(ChangeEverythingHandler);
			frm.BuildBrowser();

			// Show is modeless, so the grid keeps refreshing while the form is open, and more than
			// one form can be open at once.
			frm.Show();
		}

		// Handle right click selections
		void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Dispatches on the clicked item's text, which must equal the strings added in
			// BuildGrid.
			switch(e.ClickedItem.Text)
			{
			case "Clear This Limit":
				{
					if(TreeGrid.FocusedNode != null)
					{
						// Get the slot for the focused node
						Byte				Slot		= Convert.ToByte(TreeGrid.FocusedNode[LOOP_COL].ToString().Split(' ')[1]);
						// Slot comes from the loop column's "Slot N" text, e.g. "Slot 3" gives 3.
						// The value 1 is written as UINT to member 17 of class 0xC1 at that
						// instance.
						var					Param		= RmzDevice.FindParamViaCMI(0xC1, 17, Slot);
						Param.Value.Byte				= 1;
						Param.Value.DataType			= "UINT";
						// ClearSendHandler ignores the reply. The state column changes only
						// through the regular polling and repaint.
						RmzDevice.WriteSingle(Param, ClearSendHandler);
					}
				} break;
			case "Clear All Limits":
				{
					// A focused row is required, but the write always targets class 0xC7 member 4,
					// instance 1, whichever row is focused.
					if(TreeGrid.FocusedNode != null)
					{
						var Param = RmzDevice.FindParamViaCMI(0xC7, 004, 1);
						Param.Value.Byte = 1;
						Param.Value.DataType = "USINT";
						RmzDevice.WriteSingle(Param, ClearSendHandler);
					}
				} break;
			}
		}

		// No data necessary.
		void ClearSendHandler(Transaction Trans)
		{
		}

		// Call this whenever a module is added to empty slot.
		// It adjusts the number of slots on the tree list to match
		// the number of slots in the control
		public void BuildSlots()
		{
			// Lets BuildSlots be called before the grid exists.
			if(TreeGrid == null)		BuildGrid();
			
			if(All4000Classes == null)	return;
			// Rows are only ever added, never removed. Names are one-based: with 2 rows and 4
			// entries this adds "Slot 3" and "Slot 4". Every handler parses the number back out of
			// this text.
			while(TreeGrid.Nodes.Count < All4000Classes.Count)
			{
				Node	Slot = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
			}

			// Queues reads of the dynamic values and all three configuration groups, so new rows
			// fill without waiting for the rotation in GetFreshData.
			RefreshDynamicData();
			Refresh4000();
			Refresh4001();
			Refresh8000();
		}

		// Fill the grid from the cached class data
		public void RefreshGrid()
		{
			try
			{
				if(TreeGrid.Nodes == null)		return;
				Node		SlotNode	= TreeGrid.Nodes.FirstNode;
				if(SlotNode == null)			return;

				// Each list is walked alongside the rows from the first node, so entry k fills row
				// k. The row's slot label is not checked against the entry's instance.
				foreach(ClassDataClass Data in All4000Classes)
				{
					ClassDataClass	Class = Data;
					// Members 27, 28 and 29 feed the bus, zone and instance columns. Member 28 is
					// used both as a byte for the device lookup and as text for the zone cell.
					byte			Bus	 = Class.FindMember(27).Value.Byte;
					SlotNode[DEV_COL]	= FindDeviceAtZone(Bus, Class.FindMember(28).Value.Byte);
					SlotNode[BUS_COL]	= BusToString(Bus);
					SlotNode[ZONE_COL]	= Class.FindMember(28).Value.String;
					SlotNode[INSTANCE_COL]	= Class.FindMember(29).Value.String;
					// Members 68 and 49 may be absent; a missing one gives an empty cell instead
					// of an exception.
					var cfg = Class.FindMember(68);
					if(cfg != null)
						SlotNode[CONFIG_LEVEL_COL]	= ConfigLevelToString(cfg.Value.Byte);
					else
						SlotNode[CONFIG_LEVEL_COL] = "";

					var outMember = Class.FindMember(49);
					SlotNode[OUT_NR_COL]				= outMember != null ? outMember.Value.String : "";

					SlotNode = SlotNode.NextSibling;
				}

				SlotNode			= TreeGrid.Nodes.FirstNode;
				foreach(ClassDataClass	Data in All2000Classes)
				{
					ClassDataClass	Class = Data;
					// Two decimals, e.g. 23.456 shows as "23.46".
					float val = Class.FindMember(20).Value.Float;
					SlotNode[VALUE_COL]		= val.ToString("F2");
					SlotNode[ERROR_COL]		= ErrorToString(Class.FindMember(1).Value.Byte);
					SlotNode = SlotNode.NextSibling;
				}

				SlotNode			= TreeGrid.Nodes.FirstNode;
				foreach(ClassDataClass	Data in All6000Classes)
				{
					ClassDataClass	Class = Data;
					SlotNode[LIMIT_STATE_COL]		= LimitStateToString(Class.FindMember(24).Value.UInt16);
					SlotNode = SlotNode.NextSibling;
				}


				SlotNode			= TreeGrid.Nodes.FirstNode;
				foreach(ClassDataClass	Data in All4001Classes)
				{
					ClassDataClass	Class = Data;
					SlotNode[LIMIT_TYPE_COL]		= LimitTypeToString(Class.FindMember(21).Value.Byte);
					SlotNode[SENSOR_TYPE_COL]		= SensorToString(Class.FindMember(30).Value.Byte);
					SlotNode[TC_TYPE_COL]			= TcTypeToString(Class.FindMember(31).Value.Byte);
					SlotNode[HYS_COL]				= Class.FindMember(22).Value.Float.ToString("F2");
					SlotNode[SP_UPPER_BOUND_COL]	= Class.FindMember(23).Value.String;
					SlotNode[SP_LOWER_BOUND_COL]	= Class.FindMember(24).Value.String;
					SlotNode = SlotNode.NextSibling;
				}

				SlotNode = TreeGrid.Nodes.FirstNode;
				foreach(ClassDataClass	Data in All8000Classes)
				{
					ClassDataClass Class = Data;
					SlotNode[OT_SP_COL]				= Class.FindMember(52).Value.String;
					SlotNode[UT_SP_COL]				= Class.FindMember(53).Value.String;
					SlotNode = SlotNode.NextSibling;
				}
				
			}
			catch (System.Exception)
			{
			}
			
			// Runs even after an interrupted pass, so partial updates still show.
			TreeGrid.Refresh();

			// Focus on a specific node if necessary.
			if(StartAtSlot > 0)
			{
				// StartAtSlot is one-based: 3 focuses the third row, selects it and opens the edit
				// form as a double-click would.
				TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
				TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
				TreeGrid_DoubleClick(TreeGrid, null);
				StartAtSlot = 0;		// If not in range, don't open again.
			}
		}

		// Used when user accepts the changes from the mapping form
		void ChangeMappingHandler(RmzMappingForm EditForm)
		{
			// Get the bus, zone, instance that needs to be changed
			// Save the information to the device via a transaction
			byte	Slot;
			byte	NewBus, NewZone, NewInstance;
			// All three values are parsed before anything is written. A non-numeric or over-255
			// entry is reported and returns without sending, so a mapping is never partly written.
			// Bus text "3 Modbus" gives 3.
			try
			{
				NewBus		 = Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
				NewZone		 = Convert.ToByte(EditForm.textBoxZone.Text);
				NewInstance	 = Convert.ToByte(EditForm.textBoxInstance.Text);
			}
			catch(System.Exception)
			{
				MessageBox.Show("The mapping was not saved. Bus, zone and instance must be whole numbers from 0 to 255.", "Save Mapping", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The slot comes from the selected row's "Slot N" text, not from the form.
			string SlotString	 = EditForm.SelectedNode[0].ToString();
			Slot				 = Convert.ToByte(SlotString.Split(' ')[1]);
			// All three members of class 0xC2 for that slot go in one WriteRandom, each as an
			// unsigned 8-bit value: zone 28, instance 29 and bus 27. These are the members
			// Refresh4000 reads back.
			var Attrs = new List<WatbusAttributes>();
			WatbusAttributes	Attr;
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xC2;
			Attr.Instance			= Slot;
			Attr.Representation		= DataRepresentation.Unsigned8Bit;
			Attr.MemberId			= 28;
			Attr.ValueAsLong		= NewZone;
			Attrs.Add(Attr);
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xC2;
			Attr.Instance			= Slot;
			Attr.Representation		= DataRepresentation.Unsigned8Bit;
			Attr.MemberId			= 29;
			Attr.ValueAsLong		= NewInstance;
			Attrs.Add(Attr);
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xC2;
			Attr.Instance			= Slot;
			Attr.Representation		= DataRepresentation.Unsigned8Bit;
			Attr.MemberId			= 27;
			Attr.ValueAsLong		= NewBus;
			Attrs.Add(Attr);
			// No reply callback is passed. The grid shows the new mapping after Refresh4000 next
			// runs and a repaint follows.
			RmzDevice.WriteRandom(Attrs);
		}

		void ChangeSettingsHandler(RmzMappingForm EditForm)
		{
			// Uses only the focused row's slot, even when several rows are selected.
			byte		Instance = Convert.ToByte(EditForm.SelectedNode[0].ToString().Split(' ')[1]);
			WriteToSlot(Instance, EditForm);
		}

		void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
		{
			try
			{
				// Every selected row receives the same form values. An exception on one row stops
				// the rest of the rows, and the user is told.
				foreach(Node Node in TreeGrid.NodesSelection)
				{
					// Each row's slot is parsed from its own "Slot N" text.
					byte	Instance = Convert.ToByte(Node[0].ToString().Split(' ')[1]);
					WriteToSlot(Instance, EditForm);
				}
			}
			catch(System.Exception ex)
			{
				MessageBox.Show("The settings were not saved to all selected slots: " + ex.Message, "Save Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		void WriteToSlot(byte SlotInstance, RmzMappingForm EditForm)
		{
			// Any empty numeric box makes the call return without writing anything and without a
			// message.
			if(EditForm.textBoxLimitOutput.Text == "")			return;
			if(EditForm.textBoxLimitHys.Text == "")				return;
			if(EditForm.textBoxOverTemp.Text == "")				return;
			if(EditForm.textBoxUnderTemp.Text == "")			return;
			if(EditForm.textBoxSpUpperBound.Text == "")			return;
			if(EditForm.textBoxSpLowerBound.Text == "")			return;

			var Attrs = new List<WatbusAttributes>();
			WatbusAttributes	Attr;
			byte LimSensor, TcType, LimType, ConfigLevel, Output;
			string s;

			// Combo text is parsed from its leading number, the format the ToString helpers
			// produce: "2 Low" gives 2 and "7 ???" gives 7. Non-numeric or out-of-range text
			// throws before any write.
			s = EditForm.comboBoxLimitSensor.Text;
			LimSensor = System.Convert.ToByte(s.Split(' ')[0]);
			s = EditForm.comboBoxLimitTcType.Text;
			TcType = System.Convert.ToByte(s.Split(' ')[0]);
			s = EditForm.comboBoxLimitType.Text;
			LimType = System.Convert.ToByte(s.Split(' ')[0]);
			s = EditForm.comboBoxConfigLevel.Text;
			ConfigLevel = System.Convert.ToByte(s.Split(' ')[0]);
			Output   = System.Convert.ToByte(EditForm.textBoxLimitOutput.Text);
			// Convert.ToSingle follows the current culture, so the decimal separator depends on
			// the user's locale.
			var	Hys		= System.Convert.ToSingle(EditForm.textBoxLimitHys.Text);
			var OT		= System.Convert.ToSingle(EditForm.textBoxOverTemp.Text);
			var UT		= System.Convert.ToSingle(EditForm.textBoxUnderTemp.Text);
			var SpUpper = System.Convert.ToSingle(EditForm.textBoxSpUpperBound.Text);
			var SpLower = System.Convert.ToSingle(EditForm.textBoxSpLowerBound.Text);

			// Config level only if needed.
			if(RmzDevice.FindParamViaCMI(0xC2, 68, 1) != null)
			{
				Attr					= new WatbusAttributes();
				Attr.ClassId			= 0xC2;
				Attr.Instance			= SlotInstance;
				Attr.Representation		= DataRepresentation.Unsigned8Bit;
				Attr.MemberId			= 68;
				Attr.ValueAsLong		= ConfigLevel;
				Attrs.Add(Attr);
				RmzDevice.WriteRandom(Attrs);
				Attrs = new List<WatbusAttributes>();
			}

			// Only send output if the device supports adjusting this.
			if(RmzDevice.FindParamViaCMI(0xC2, 49, 1) != null)
			{
				Attr					= new WatbusAttributes();
				Attr.ClassId			= 0xC2;
				Attr.Instance			= SlotInstance;
				Attr.Representation		= DataRepresentation.Unsigned8Bit;
				Attr.MemberId			= 49;
				Attr.ValueAsLong		= Output;
				Attrs.Add(Attr);
			}

			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xC3;
			Attr.Instance			= SlotInstance;
			Attr.Representation		= DataRepresentation.Unsigned8Bit;
			Attr.MemberId			= 30;
			Attr.ValueAsLong		= LimSensor;
			Attrs.Add(Attr);
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xC3;
			Attr.Instance			= SlotInstance;
			Attr.Representation		= DataRepresentation.Unsigned8Bit;
			Attr.MemberId			= 31;
			Attr.ValueAsLong		= TcType;
			Attrs.Add(Attr);
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xC3;
			Attr.Instance			= SlotInstance;
			Attr.Representation		= DataRepresentation.Unsigned8Bit;
			Attr.MemberId			= 21;
			Attr.ValueAsLong		= LimType;
			Attrs.Add(Attr);

			// Byte-sized members are sent first; the float members follow in a separate request.
			RmzDevice.WriteRandom(Attrs);
			Attrs = new List<WatbusAttributes>();

			// Float batch: hysteresis 22, upper bound 23 and lower bound 24 of class 0xC3, then
			// setpoints 52 and 53 of class 0xE2. RefreshGrid shows these same members in those
			// columns.
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xC3;
			Attr.Instance			= SlotInstance;
			Attr.Representation		= DataRepresentation.FloatingPoint;
			Attr.MemberId			= 22;
			Attr.ValueAsFloat		= Hys;
			Attrs.Add(Attr);
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xC3;
			Attr.Instance			= SlotInstance;
			Attr.Representation		= DataRepresentation.FloatingPoint;
			Attr.MemberId			= 23;
			Attr.ValueAsFloat		= SpUpper;
			Attrs.Add(Attr);
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xC3;
			Attr.Instance			= SlotInstance;
			Attr.Representation		= DataRepresentation.FloatingPoint;
			Attr.MemberId			= 24;
			Attr.ValueAsFloat		= SpLower;
			Attrs.Add(Attr);
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xE2;
			Attr.Instance			= SlotInstance;
			Attr.Representation		= DataRepresentation.FloatingPoint;
			Attr.MemberId			= 52;
			Attr.ValueAsFloat		= OT;
			Attrs.Add(Attr);
			Attr					= new WatbusAttributes();
			Attr.ClassId			= 0xE2;
			Attr.Instance			= SlotInstance;
			Attr.Representation		= DataRepresentation.FloatingPoint;
			Attr.MemberId			= 53;
			Attr.ValueAsFloat		= UT;
			Attrs.Add(Attr);

			RmzDevice.WriteRandom(Attrs);
		}

		void ChangeEverythingHandler(RmzMappingForm EditForm)
		{
			// Mapping is written first, then settings for the focused slot. If mapping parsing
			// fails, its message shows and it returns, but the settings are still written.
			ChangeMappingHandler(EditForm);
			ChangeSettingsHandler(EditForm);
		}

		public string BusToString(byte Bus)
		{
			// Each helper returns the code first and a label after it, so the text survives a
			// Split(' ')[0] parse. An unknown code becomes e.g. "7 ???", which still parses as 7.
			switch(Bus)
			{
			case 0:					return "0 None";
			case 1:					return "1 Backplane";
			case 2:					return "2 Legacy Watbus";
			case 3:					return "3 Modbus";
			case 4:					return "4 Optical Card";
			default:				return Bus.ToString() + " ???";
			}
		}

		public string SensorToString(byte Sensor)
		{
			switch(Sensor)
			{
			case 0:					return "0 TC";
			case 1:					return "1 100Ω RTD";
			case 2:					return "2 1000Ω RTD";
			case 3:					return "3 4-20 mA";
			case 4:					return "4 0-20 mA";
			case 5:					return "5 0-10 V";
			default:				return Sensor.ToString() + " ???";
			}
		}

		public string TcTypeToString(byte TcType)
		{
			switch(TcType)
			{
			case 0:					return "0 K";
			case 1:					return "1 J";
			case 2:					return "2 T";
			case 3:					return "3 E";
			case 4:					return "4 N";
			case 5:					return "5 R";
			case 6:					return "6 S";
			case 7:					return "7 B";
			case 8:					return "8 C";
			case 9:					return "9 D";
			case 10:				return "10 F";
			default:				return TcType.ToString() + " ???";
			}
		}

		public string ErrorToString(byte Error)
		{
			switch(Error)
			{
			case 0:					return "0 None";
			case 1:					return "1 Open";
			default:				return Error.ToString() + " ???";
			}
		}

		public string ConfigLevelToString(byte Level)
		{
			switch(Level)
			{
			case 0:					return "0 Full Config";
			case 1:					return "1 Monitor/Clear";
			case 2:					return "2 Monitor Only";
			default:				return Level.ToString() + " ???";
			}
		}

		public string LimitTypeToString(byte Type)
		{
			switch(Type)
			{
			// Codes 0 and 3 share the label "Both". Each still writes back its own code, because
			// the number comes first.
			case 0:					return "0 Both";
			case 1:					return "1 High";
			case 2:					return "2 Low";
			case 3:					return "3 Both";
			default:				return Type.ToString() + " ???";
			}
		}

		public string LimitStateToString(ushort State)
		{
			// State comes from a 16-bit member and is only displayed, never parsed back.
			switch(State)
			{
			case 0:					return "0 None";
			case 1:					return "1 High";
			case 2:					return "2 Low ";
			case 3:					return "3 Error";
			default:				return State.ToString() + " ???";
			}
		}

		// This function handles the polls. It only reads one class group at a time.
		public void GetFreshData()
		{
			// Dynamic values are read on every call, but only one of the three configuration
			// groups is read per call.
			RefreshDynamicData();

			if(PollIndex == 0)			Refresh4000();
			else if(PollIndex == 1)		Refresh8000();
			else if(PollIndex == 2)		Refresh4001();
			// Cycle to the first again
			else						PollIndex = 0;

			// Next time, poll the next class
			PollIndex++;
			// Worked cycle: 0 reads the 0xC2 group and becomes 1; 1 reads the 0xE2 group and
			// becomes 2; 2 reads the 0xC3 group, becomes 3, then 0. At 500 ms ticks each group is
			// read every 1.5 s. An outside value such as 5 reads nothing, resets to 0, then
			// becomes 1.
			if(PollIndex > 2)		PollIndex = 0;
		}

		// Always refresh
		private void RefreshDynamicData()
		{
			// All4000Classes must be loaded, because its instances drive all three reads. The tick
			// and BuildSlots call this only after it is set.
			if(RmzDevice == null)			return;
			var subList = new List<AttributeId>();
			subList.Add(AttributeId.Value);
			var cmis = new List<Cmi>();
			// One request per member covering all instances, with no chunking: 0xC0 member 20,
			// 0xC0 member 1 and 0xE0 member 24. These are classes 192 and 224, which feed the
			// reading, error and state columns.
			foreach(ClassDataClass Data in All4000Classes)
			{
				ClassDataClass Class = Data;
				var ins = new Cmi();
				ins.ClassId = 0xc0;
				ins.MemberId = 20;
				ins.InstanceId = Class.Instance;
				cmis.Add(ins);
			}
			// Replies go to PollComplete, which does nothing with them.
			RmzDevice.ReadRandom(cmis, subList, PollComplete);
			cmis = new List<Cmi>();
			foreach(ClassDataClass Data in All4000Classes)
			{
				ClassDataClass Class = Data;
				var ins = new Cmi();
				ins.ClassId = 0xc0;
				ins.MemberId = 1;
				ins.InstanceId = Class.Instance;
				cmis.Add(ins);
			}
			RmzDevice.ReadRandom(cmis, subList, PollComplete);
			cmis = new List<Cmi>();
			foreach(ClassDataClass Data in All4000Classes)
			{
				ClassDataClass Class = Data;
				var cmi = new Cmi();
				cmi.ClassId = 0xE0;
				cmi.MemberId = 24;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
			}
			RmzDevice.ReadRandom(cmis, subList, PollComplete);
		}

		private void Refresh4000()
		{
			if(RmzDevice == null)			return;

			var subList = new List<AttributeId>();
			subList.Add(AttributeId.Value);
			var cmis = new List<Cmi>();
			foreach(ClassDataClass Data in All4000Classes)
			{
				ClassDataClass Class = Data;
				var cmi = new Cmi();
				// Reads bus, zone, instance, optional config level and output from class 0xC2 for
				// each entry's instance.
				cmi.ClassId = 0xc2;
				cmi.MemberId = 27;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
				cmi = new Cmi();
				cmi.ClassId = 0xc2;
				cmi.MemberId = 28;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
				cmi = new Cmi();
				cmi.ClassId = 0xc2;
				cmi.MemberId = 29;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
				// Member 68 is requested only for entries whose cached data has it, so each entry
				// adds four or five ids.
				if(Class.FindMember(68) != null)
				{
					cmi = new Cmi();
					cmi.ClassId = 0xc2;
					cmi.MemberId = 68;
					cmi.InstanceId = Class.Instance;
					cmis.Add(cmi);
				}
				cmi = new Cmi();
				cmi.ClassId = 0xc2;
				cmi.MemberId = 49;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);

				// Flushes at 40 or more. With five ids per entry a request goes out after every 8
				// entries; with four, after every 10.
				if(cmis.Count >= 40)
				{
					RmzDevice.ReadRandom(cmis, subList, PollComplete);
					cmis = new List<Cmi>();
				}
			}
			// Sends whatever is left after the last full chunk.
			if(cmis.Count > 0)
				RmzDevice.ReadRandom(cmis, subList, PollComplete);
		}
		private void Refresh4001()
		{
			if(RmzDevice == null)			return;

			var subList = new List<AttributeId>();
			subList.Add(AttributeId.Value);
			var cmis = new List<Cmi>();
			foreach(ClassDataClass Data in All4001Classes)
			{
				ClassDataClass Class = Data;
				var cmi = new Cmi();
				cmi.ClassId = 0xc3;
				cmi.MemberId = 30;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
				cmi = new Cmi();
				cmi.ClassId = 0xc3;
				cmi.MemberId = 31;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
				cmi = new Cmi();
				cmi.ClassId = 0xc3;
				cmi.MemberId = 22;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
				cmi = new Cmi();
				cmi.ClassId = 0xc3;
				cmi.MemberId = 21;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
				cmi = new Cmi();
				cmi.ClassId = 0xc3;
				cmi.MemberId = 23;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
				cmi = new Cmi();
				cmi.ClassId = 0xc3;
				cmi.MemberId = 24;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);

				// Six ids per entry, so a request goes out after 7 entries, holding 42 ids.
				if(cmis.Count >= 40)
				{
					RmzDevice.ReadRandom(cmis, subList, PollComplete);
					cmis = new List<Cmi>();
				}
			}
			if(cmis.Count > 0)
				RmzDevice.ReadRandom(cmis, subList, PollComplete);
		}
		private void Refresh8000()
		{
			if(RmzDevice == null)			return;
			var subList = new List<AttributeId>();
			subList.Add(AttributeId.Value);
			var cmis = new List<Cmi>();
			foreach(ClassDataClass Data in All8000Classes)
			{
				ClassDataClass Class = Data;
				var cmi = new Cmi();
				cmi.ClassId = 0xe2;
				cmi.MemberId = 52;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);
				cmi = new Cmi();
				cmi.ClassId = 0xe2;
				cmi.MemberId = 53;
				cmi.InstanceId = Class.Instance;
				cmis.Add(cmi);

				// The test is strictly above 30, with two ids per entry, so a request goes out
				// after 16 entries, holding 32.
				if(cmis.Count > 30)
				{
					RmzDevice.ReadRandom(cmis, subList, PollComplete);
					cmis = new List<Cmi>();
				}
			}
			if(cmis.Count > 0)
				RmzDevice.ReadRandom(cmis, subList, PollComplete);
		}

		/// <summary>
		/// Shared reply callback for every poll; it does nothing.
		/// </summary>
		private void PollComplete(Transaction Trans)
		{
		}

		// Does not call if Bus 0
		string FindDeviceAtZone(byte Bus, byte Zone)
		{
			DeviceClass		Device;
			// Bus 0 gives an empty device cell without a search.
			if(Bus == 0)		return "";
			// Searches by zone alone across all devices. Past the zero test the bus plays no part,
			// and the first match wins.
			Device				= Devices.Find(D => D.DeviceInfo.Zone == Zone);
			if(Device == null)	return "";
			return Device.DeviceInfo.ModelNumber;
		}
	}
}
