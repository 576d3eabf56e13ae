/*
 * Shows and edits the digital-output mapping of the first device whose model number contains
 * "RMZ", as a six-column TreeListView that fills the given panel. A 500 ms timer drives the work:
 * it finds that device, caches its class data for class IDs 194, 225 and 226, adds one "Slot N"
 * row per class-194 instance, then refreshes the rows and queues reads every tick. Double-clicking
 * a row opens an edit form whose save callbacks write members back with WriteRandom. Slot numbers
 * come from parsing each row's "Slot N" text, so that text format links the grid to every write.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using CommonTools;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Design;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
	class DoutMappingClass
	{
		/// <summary>
		/// Picks which extra read set GetFreshData sends: 0 for class 194, 1 for class 226.
		/// </summary>
		public int PollIndex = 0;
		public Control ParentControl;
        public TreeListView TreeGrid;
		public List<DeviceClass> Devices;
		public DeviceClass RmzDevice;
		public List<ClassDataClass> All4000Classes;
		public List<ClassDataClass> All7000Classes;
		public List<ClassDataClass> All8000Classes;

		public Timer Refresher;

        /// <summary>
        /// Column indexes set in BuildGrid to match the order the columns are added; column 0 holds
        /// each row's "Slot N" text.
        /// </summary>
        private int LOOP_COL;
        private int DEV_COL;
        private int BUS_COL;
        private int ZONE_COL;
        private int INSTANCE_COL;
        private int OUTPUT_COL;

		/// <summary>
		/// One-based slot to focus and open in the editor on the next grid refresh; 0 means none.
		/// </summary>
		public int StartAtSlot = 0;
		
		/// <summary>
		/// The timer starts at once, but each tick returns early until Devices is set, which only
		/// the two-argument constructor does here.
		/// </summary>
		public DoutMappingClass(Panel Parent)
		{
			Refresher = new Timer();
			Refresher.Interval = 500;
			Refresher.Tick += new EventHandler(Refresher_Tick);
			Refresher.Enabled = true;
			// ParentControl must be set before BuildGrid, which attaches the grid to it.
			ParentControl = Parent;
			BuildGrid();
		}

		public DoutMappingClass(Panel Parent, List<DeviceClass>DevicesList) : this(Parent)
		{			
			Devices = DevicesList;
		}

		/// <summary>
		/// Each step returns early until its data exists, so setup spreads over several ticks. The
		/// tick that first finds the RMZ device does nothing else; caching, row building and
		/// polling start on the next tick.
		/// </summary>
		private void Refresher_Tick(object sender, EventArgs e)
		{
			// Make sure the zone lists are up-to-date
			if (TreeGrid.Visible == false) return;

			if(Devices == null) return;
			if(RmzDevice == null)
			{
				RmzDevice = Devices.Find(delegate (DeviceClass D) { return D.DeviceInfo.ModelNumber.Contains("RMZ"); });
			}
			else
			{
				if(RmzDevice == null) return;
				ClassInfoClass Info;
                // Each list is cached only once and only if its class has data; if class 194 is
                // cached but 225 is still empty, later ticks retry just the missing lists.
                if (All4000Classes == null)
				{
					Info = RmzDevice.ClassesInfo.Find(delegate (ClassInfoClass C) { return C.ClassId == 194; });
					if(Info == null) return;
					if(Info.ClassData.Count == 0) return;
					All4000Classes = Info.ClassData;
				}

				if (All7000Classes == null)
				{
					Info = RmzDevice.ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == 225; });
					if (Info == null) return;
					if (Info.ClassData.Count == 0) return;
					All7000Classes = Info.ClassData;
				}
				if (All8000Classes == null)
				{
					Info = RmzDevice.ClassesInfo.Find(delegate(ClassInfoClass C) { return C.ClassId == 226; });
					if (Info == null) return;
					if (Info.ClassData.Count == 0) return;
					All8000Classes = Info.ClassData;
				}

				// Rows are added while the grid has fewer rows than class-194 instances;
				// refreshing starts once the counts match.
				if(TreeGrid.Nodes.Count < All4000Classes.Count)
					BuildSlots();
				else
				{
					// Any exception from RefreshGrid is swallowed, so a failed refresh just waits
					// for the next tick.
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

		}

		/// <summary>
		/// Sets the column index fields as the columns are added, so each index matches its
		/// column's position.
		/// </summary>
		private void BuildGrid()
		{
			TreeGrid = new TreeListView();
            TreeGrid.Tag = this;

            ContextMenuStrip TreeMenu = new ContextMenuStrip();
            TreeMenu.Items.Add("Do This Thing");

            TreeGrid.DoubleClick += new EventHandler(TreeGrid_DoubleClick);
            TreeGrid.Location = new System.Drawing.Point(1, 1);
            TreeGrid.Name = "treeListViewHeatDig";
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
            treeZone.Caption = "Zone";
            TreeListColumn treeInstance = new TreeListColumn("treeInstance");
            treeInstance.Width = 60;
            treeInstance.Caption = "Instance";
            TreeListColumn treeOutput = new TreeListColumn("treeOutputValue");
            treeOutput.Width = 70;
            treeOutput.Caption = "Output";

            TreeGrid.Columns.Add(treeLoop);
            LOOP_COL = 0;
            TreeGrid.Columns.Add(treeDevice);
            DEV_COL = 1;
            TreeGrid.Columns.Add(treeBus);
            BUS_COL = 2;
            TreeGrid.Columns.Add(treeZone);
            ZONE_COL = 3;
            TreeGrid.Columns.Add(treeInstance);
            INSTANCE_COL = 4;
            TreeGrid.Columns.Add(treeOutput);
            OUTPUT_COL = 5;

		}

		/// <summary>
		/// Opens the editor only for a row whose first cell reads like "Slot 7": splitting on the
		/// space gives "7", which parses to 7. Any other text, or a missing number, returns without
		/// opening.
		/// </summary>
		void TreeGrid_DoubleClick(object sender, EventArgs e)
		{
            String s = "";
            int slot = 0;
            if (TreeGrid.FocusedNode == null)
                return;
            Node node = TreeGrid.FocusedNode;
            try
            {
                s = node[0].ToString().Split(' ')[1];
                slot = int.Parse(s);
            }
            catch
            {
                return;
            }


			RmzDoutMappingForm EditForm = new RmzDoutMappingForm();
			EditForm.Devices = Devices;
			EditForm.RmzDevice = RmzDevice;
                        EditForm.NodeList = TreeGrid.NodesSelection;
            EditForm.labelConfigurationItem.Text = "Digital Outputs";
            EditForm.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
            EditForm.labelSlot.Text = node[LOOP_COL].ToString();
            EditForm.comboBoxBus.Text = node[BUS_COL].ToString();
            EditForm.textBoxZone.Text = node[ZONE_COL].ToString();
            EditForm.textBoxInstance.Text = node[INSTANCE_COL].ToString();
			EditForm.SelectedNode = TreeGrid.FocusedNode;
			EditForm.NodeList = TreeGrid.NodesSelection;
			EditForm.SaveMapping = ChangeMappingHandler;
			EditForm.SaveSettings = ChangeSettingsHandler;
			EditForm.SaveSettingsToAll = ChangeSettingsToAllHandler;
			EditForm.SaveEverything = ChangeEverythingHandler;
            EditForm.BuildBrowser();
			EditForm.Show();

		}

		/// <summary>
		/// Adds rows named "Slot 1", "Slot 2", and so on, numbered from the current row count,
		/// until there is one row per class-194 instance. It then reads all three data sets at
		/// once, instead of the alternating reads in GetFreshData.
		/// </summary>
		public void BuildSlots()
		{
            if (TreeGrid == null)
                BuildGrid();

            if (All4000Classes == null)
				return;

            while (TreeGrid.Nodes.Count < All4000Classes.Count)
            {
                Node node = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
            }

			RefreshDynamicData();
			Refresh4000();
			Refresh8000();
		}

		/// <summary>
		/// Walks the rows alongside each cached list, starting from the first row each time. Row N
		/// therefore shows entry N of every list, so list order must match slot order.
		/// </summary>
		public void RefreshGrid()
		{


            #region 4000 section
            Node node4000 = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass Class4000 in All4000Classes)
            {
                // Members 56, 57 and 58 of class 194 fill the Bus, Zone and Instance columns; bus
                // and zone also pick the device name.
                byte Bus = Class4000.FindMember(56).Value.Byte;
                byte Zone = Class4000.FindMember(57).Value.Byte;

                string dev = FindDeviceAtZone(Bus, Zone);
                node4000[DEV_COL] = dev;

                node4000[BUS_COL] = BusToString(Bus);
                node4000[ZONE_COL] = Class4000.FindMember(57).Value.String;
                node4000[INSTANCE_COL] = Class4000.FindMember(58).Value.String;
                
                node4000 = node4000.NextSibling;
            }
            #endregion


            #region 7000 section

            Node node7000 = TreeGrid.Nodes.FirstNode;
            foreach (ClassDataClass Class7000 in All7000Classes)
            {
                ushort Input = Class7000.FindMember(20).Value.UInt16;
	            // Shows Input as a base-2 number padded to four places, so
	            // 5 shows as "0101".
	            node7000[OUTPUT_COL] = Convert.ToString(Input, 2).PadLeft(4, '0');
                
                node7000 = node7000.NextSibling;
            }

            #endregion


            #region Now do the 8000 section
            Node node8000 = TreeGrid.Nodes.FirstNode;

            foreach (ClassDataClass Class8000 in All8000Classes)
            {
                node8000 = node8000.NextSibling;
            }
            #endregion

            TreeGrid.Refresh();

			// Runs only after the rows have been filled, so the editor opens with current values.
			// Setting StartAtSlot back to 0 keeps later ticks from reopening it; for example, 3
			// focuses Nodes[2] once.
			if(StartAtSlot > 0)
			{
				TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
                TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
				TreeGrid_DoubleClick(TreeGrid, null);
				StartAtSlot = 0;
			}

		}

		/// <summary>
		/// Reads the bus number from the text before the first space, so "3 Modbus" gives 3.
		/// Non-numeric or out-of-byte-range input ends the method without writing. Zone (57),
		/// instance (58) and bus (56) are sent as one WriteRandom to class 194 at the row's slot
		/// number.
		/// </summary>
		private void ChangeMappingHandler(RmzMappingForm EditForm)
		{
			byte Slot, Bus, Zone, Instance;
			try
			{
                string busString = EditForm.comboBoxBus.Text;
                Bus = Convert.ToByte(busString.Split(' ')[0]);
				Zone = Convert.ToByte(EditForm.textBoxZone.Text);
				Instance = Convert.ToByte(EditForm.textBoxInstance.Text);
			}
			catch (Exception)
			{
				return;
			}

            string slotString = EditForm.SelectedNode[0].ToString();
            Slot = Convert.ToByte(slotString.Split(' ')[1]);

			List<WatbusAttributes>ListToWrite = new List<WatbusAttributes>();
			WatbusAttributes Att;

			Att = new WatbusAttributes();
			Att.ClassId = 194;
			Att.Instance = Slot;
			Att.Representation = DataRepresentation.Unsigned8Bit;
			Att.MemberId = 57;
			Att.ValueAsLong = Zone;
			ListToWrite.Add(Att);

			Att = new WatbusAttributes();
			Att.ClassId = 194;
			Att.Instance = Slot;
			Att.Representation = DataRepresentation.Unsigned8Bit;
			Att.MemberId = 58;
			Att.ValueAsLong = Instance;
			ListToWrite.Add(Att);

			Att = new WatbusAttributes();
			Att.ClassId = 194;
			Att.Instance = Slot;
			Att.Representation = DataRepresentation.Unsigned8Bit;
			Att.MemberId = 56;
			Att.ValueAsLong = Bus;
			ListToWrite.Add(Att);

			RmzDevice.WriteRandom(ListToWrite);
		}

		/// <summary>
		/// Only the cycle time comes from the form; both scale values are fixed at zero. Bad
		/// cycle-time text returns without writing.
		/// </summary>
		private void ChangeSettingsHandler(RmzMappingForm EditForm)
		{
			byte Instance;
			float CycleTime, ScaleLow, ScaleHigh;

			try
			{
				CycleTime = Convert.ToSingle(EditForm.textBoxCycleTime.Text);
				ScaleHigh = 0;
				ScaleLow = 0;
			}
			catch (Exception)
			{
				return;
			}

			string slotString = EditForm.SelectedNode[0].ToString();
			Instance = Convert.ToByte(slotString.Split(' ')[1]);

			WriteToSlot(Instance, CycleTime, ScaleLow, ScaleHigh);
		}

		/// <summary>
		/// Writes the same cycle time to every selected row. An exception ends the loop quietly;
		/// rows before the failing one have already been written.
		/// </summary>
		private void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
		{
			try
			{
				float CycleTime = Convert.ToSingle(EditForm.textBoxCycleTime.Text);
				float ScaleLow = 0;
				float ScaleHigh = 0;
				
				foreach(Node node in TreeGrid.NodesSelection)
				{
                    byte Instance = Convert.ToByte(((string)node[0].ToString()).Split(' ')[1]);

                    WriteToSlot(Instance, CycleTime, ScaleLow, ScaleHigh);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Sends one floating-point write of member 26 of class 226 for the given instance; the
		/// scale arguments are not included in the write.
		/// </summary>
		private void WriteToSlot(byte SlotInstance, float CycleTime, float ScaleHigh, float ScaleLow)
		{
			WatbusAttributes Att;
			List<WatbusAttributes>ListToWrite = new List<WatbusAttributes>();

			Att = new WatbusAttributes();
			Att.ClassId = 226;
			Att.Instance = SlotInstance;
			Att.Representation = DataRepresentation.FloatingPoint;
			Att.MemberId = 26;
			Att.ValueAsFloat = CycleTime;
			ListToWrite.Add(Att);

			RmzDevice.WriteRandom(ListToWrite);
		}

		/// <summary>
		/// Runs the mapping save before the settings save. If the mapping input is invalid, only
		/// the mapping part returns, and the settings are still written.
		/// </summary>
		private void ChangeEverythingHandler(RmzMappingForm EditForm)
		{
			ChangeMappingHandler(EditForm);
			ChangeSettingsHandler(EditForm);
		}

        #region class names

        /// <summary>
        /// The number comes first so ChangeMappingHandler can parse it back from the combo text; an
        /// unlisted value such as 7 becomes "7 ???".
        /// </summary>
        public String BusToString(byte Bus)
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

        #endregion


		/// <summary>
		/// Reads class 225 on every call and alternates the other reads between calls. Tracing from
		/// 0: class 194 is read and the index becomes 1; next call class 226 is read and the index
		/// wraps back to 0. Any other value resets to 0, then becomes 1, with no extra read that
		/// call.
		/// </summary>
		public void GetFreshData()
		{
			RefreshDynamicData();

			if(PollIndex == 0)
				Refresh4000();
			else if(PollIndex == 1)
				Refresh8000();
			else  // 2 for now
				PollIndex = 0;

			PollIndex++;
			if(PollIndex == 2)
				PollIndex = 0;
			 
		}

		/// <summary>
		/// Queues one read of class 225 member 20 for each class-194 instance number, all in a
		/// single request, without batching.
		/// </summary>
		private void RefreshDynamicData()
		{
            if (RmzDevice == null)
                return;

			List<AttributeId> Attributes = new List<AttributeId>();
			Attributes.Add(AttributeId.Value);

			List<Cmi> ListOfCmis = new List<Cmi>();

			Cmi Cmi7000;
            foreach (ClassDataClass Class4000 in All4000Classes)
            {
                Cmi7000 = new Cmi();
                Cmi7000.ClassId = 225;
                Cmi7000.MemberId = 20;
                Cmi7000.InstanceId = Class4000.Instance;
                ListOfCmis.Add(Cmi7000);
            }

            RmzDevice.ReadRandom(ListOfCmis, Attributes, new Callback(PollComplete));
		}

		/// <summary>
		/// Three reads per instance are sent in batches once the list passes 30 items, which
		/// happens after 11 instances (33 items). With 12 instances, the first 33 are sent in the
		/// loop and the last 3 after it.
		/// </summary>
		private void Refresh4000()
		{
            if (RmzDevice == null)
                return;

            Cmi cmi;
			List<AttributeId> AttributeList = new List<AttributeId>();
			AttributeList.Add(AttributeId.Value);

			List<Cmi> ListOfCmis = new List<Cmi>();

			foreach (ClassDataClass Class4000 in All4000Classes)
			{
				cmi = new Cmi();
				cmi.ClassId = 194;
				cmi.MemberId = 56;
				cmi.InstanceId = Class4000.Instance;
				ListOfCmis.Add(cmi);

				cmi = new Cmi();
				cmi.ClassId = 194;
				cmi.MemberId = 57;
				cmi.InstanceId = Class4000.Instance;
				ListOfCmis.Add(cmi);

				cmi = new Cmi();
				cmi.ClassId = 194;
				cmi.MemberId = 58;
				cmi.InstanceId = Class4000.Instance;
				ListOfCmis.Add(cmi);

				if (ListOfCmis.Count > 30)
				{
					RmzDevice.ReadRandom(ListOfCmis, AttributeList, new Callback(PollComplete));
					ListOfCmis = new List<Cmi>();
				}
			}

			if (ListOfCmis.Count > 0)
			{
				RmzDevice.ReadRandom(ListOfCmis, AttributeList, new Callback(PollComplete));
			}


		}

		/// <summary>
		/// Uses the same batching as Refresh4000, for members 26, 24 and 25 of each class-226
		/// instance.
		/// </summary>
		private void Refresh8000()
		{
            if (RmzDevice == null)
                return;

            Cmi cmi;
			List<AttributeId> AttributeList = new List<AttributeId>();
			AttributeList.Add(AttributeId.Value);

			List<Cmi> ListOfCmis = new List<Cmi>();

			foreach (ClassDataClass Class8000 in All8000Classes)
			{
				cmi = new Cmi();
				cmi.ClassId = 226;
				cmi.MemberId = 26;
				cmi.InstanceId = Class8000.Instance;
				ListOfCmis.Add(cmi);

				cmi = new Cmi();
				cmi.ClassId = 226;
				cmi.MemberId = 24;
				cmi.InstanceId = Class8000.Instance;
				ListOfCmis.Add(cmi);

				cmi = new Cmi();
				cmi.ClassId = 226;
				cmi.MemberId = 25;
				cmi.InstanceId = Class8000.Instance;
				ListOfCmis.Add(cmi);

				if (ListOfCmis.Count > 30)
				{
					RmzDevice.ReadRandom(ListOfCmis, AttributeList, new Callback(PollComplete));
					ListOfCmis = new List<Cmi>();
				}
			}

			if (ListOfCmis.Count > 0)
			{
				RmzDevice.ReadRandom(ListOfCmis, AttributeList, new Callback(PollComplete));
			}

		}

		/// <summary>
		/// Read results get no handling here; RefreshGrid reads from the cached class data lists.
		/// </summary>
		private void PollComplete(Transaction Trans)
		{
		}

        /// <summary>
        /// Bus 0 gives an empty name, matching "0 None". For any other bus, the first device whose
        /// zone matches is used, without comparing the bus, and its model number is returned.
        /// </summary>
        private String FindDeviceAtZone(byte Bus, byte Zone)
        {
			if(Bus == 0)
				return "";

            DeviceClass Dev = Devices.Find(delegate(DeviceClass D) { return D.DeviceInfo.Zone == Zone; });
            if (Dev != null)
                return Dev.DeviceInfo.ModelNumber;
            else
                return "";
        }

	}
}
