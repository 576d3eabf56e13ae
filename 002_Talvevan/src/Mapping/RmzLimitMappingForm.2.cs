/*
 * Shows limit-related points of RML and RMU devices in a tree grid, lets the user pick an input or
 * a limit output for the mapping fields, polls live values and marks each point as mapped or
 * available. BuildBrowser wires the save buttons, writes the slot label, adds six columns and then
 * one device node, one class node and one point node per matching member, with each point's Tag
 * holding its MemberDataClass. PollLiveData and RefreshGrid walk that same three-level tree and
 * cast every point Tag, so BuildBrowser must run first. ListedDevices, ListedClasses, DevNode and
 * ClassNode are shared state that stop duplicate device and class nodes while the tree is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using CommonTools;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
	public class RmzLimitMappingForm : RmzMappingForm
	{
		#region Events
		/// <summary>
		/// Sets up the whole form from NodeList and Devices, then highlights the selection and
		/// starts polling, so it is meant to be called once after construction.
		/// </summary>
		public void BuildBrowser()
		{
			// Moves the limit panel into the shared settings panel and hides the sensor, output
			// and CT panels that this form does not use.
			panelLimitSettings.Parent = panelSettings;

			panelSensorSettings.Visible = false;
			panelDigitalOutputs.Visible = false;
			panelCtSettings.Visible = false;
			panelAnalogOutputs.Visible = false;

			buttonSaveMapping.Click += new EventHandler(RmzLimitMappingForm_SaveMapping_Click);
			buttonSaveSettings.Click += new EventHandler(RmzLimitMappingForm_SaveSettings_Click);
			buttonSaveSettingsToAll.Click += new EventHandler(RmzLimitMappingForm_SaveAllSettings_Click);
			buttonSaveEverything.Click += new EventHandler(RmzLimitMappingForm_SaveEverything_Click);

			BrowserGrid.Click += new System.EventHandler(this.BrowserGrid_Click);
			BrowserGrid.DoubleClick += new System.EventHandler(this.BrowserGrid_DoubleClick);
			BrowserGrid.Location = new System.Drawing.Point(1, 1);
			BrowserGrid.Name = "treeListViewBrowser";
			BrowserGrid.Size = new System.Drawing.Size(800, 400);
			BrowserGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			BrowserGrid.TabIndex = 2;

			// Each NodeList entry's first cell is split on spaces and its second word is parsed as
			// the slot number, so "Slot 3" gives 3; text without a space throws
			// IndexOutOfRangeException and a non-numeric word throws FormatException.
			List<int> slots = new List<int>();

			foreach (Node node in NodeList)
			{
				string name = node[0].ToString();
				string[] spaces = name.Split(' ');

				string slot = spaces[1];

				int val = Convert.ToInt16(slot);

				slots.Add(val);
			}
			
			// With slots 2 and 5 the label reads "Slots 2,5"; with one node it reads "Slot 2".
			if( NodeList.Count > 1 )
				labelSlot.Text = "Slots ";
			else
				labelSlot.Text = "Slot ";

			labelSlot.Text += string.Join(",", slots.ToArray());

			// Add cols to device list
			TreeListColumn c1 = new TreeListColumn("treePoint");
			c1.Width = 200;
			c1.Caption = "Device | Point";

			TreeListColumn c2 = new TreeListColumn("treeValue");
			c2.Width = 120;
			c2.Caption = "Value";

			TreeListColumn c3 = new TreeListColumn("treeError");
			c3.Width = 90;
			c3.Caption = "Status";

			TreeListColumn c4 = new TreeListColumn("treeSensor");
			c4.Width = 80;
			c4.Caption = "Sensor Type";

			TreeListColumn c5 = new TreeListColumn("treeType");
			c5.Width = 55;
			c5.Caption = "TC Type";

			TreeListColumn c6 = new TreeListColumn("treeStatus");
			c6.Width = 160;
			c6.Caption = "Mapping Status";

			BrowserGrid.Columns.Add(c1);
			BrowserGrid.Columns.Add(c2);
			BrowserGrid.Columns.Add(c3);
			BrowserGrid.Columns.Add(c4);
			BrowserGrid.Columns.Add(c5);
			BrowserGrid.Columns.Add(c6);

			// Add rows to browser
			foreach (DeviceClass device in Devices)
			{
				// Only RML and RMU devices are listed; every other device type adds no rows.
				if (device.Type != "RML" && device.Type != "RMU") continue;

				foreach (ClassInfoClass classInfo in device.ClassesInfo)
				{
					// Create device, class, and member row entries
					if (classInfo.ClassId == (short)ClassIdClass.ProcessInput ||
						classInfo.ClassId == (short)ClassIdClass.DeviationInput ||
					    classInfo.ClassId == (short)ClassIdClass.PowerInput)
					{
						foreach (ClassDataClass classData in classInfo.ClassData) // For each instance of this class
						{
							ClassDataClass data = classData;
							
							foreach (MemberDataClass memberData in data.MemberData) // For each member of this instance
							{
								MemberDataClass member = memberData;
								
								// Keeps just one member per input instance: the Value member of
								// process inputs and the alias pointer value of deviation and
								// power inputs.
								if (((data.ClassId == (short)ClassIdClass.ProcessInput && member.MemberId == (byte)ProcessValueAttributesIdClass.Value)) ||
									((data.ClassId == (short)ClassIdClass.DeviationInput && member.MemberId == (byte)DeviationMonitorPointAttributesIdClass.PointAliasPointerValue)) ||
									((data.ClassId == (short)ClassIdClass.PowerInput && member.MemberId == (byte)PowerMonitorPointAttributesIdClass.PointAliasPointerValue))
								   )
								{
									// Only process these points
									if (!ListedDevices.Contains(device))
									{
										// A device node is created at its first matching point;
										// later classes of the same device reuse DevNode, which is
										// why DevNode stays set across class iterations.
										ListedDevices.Add(device);
										
										// Input devices are labelled with model number and zone,
										// but the output branch labels by model number alone, so
										// the label depends on which branch first reaches the
										// device.
										DevNode = BrowserGrid.Nodes.Add(device.DeviceInfo.ModelNumber + "    Zone " + device.DeviceInfo.Zone);
										DevNode.Tag = device;
									}
									
									if (!ListedClasses.Contains(classInfo))
									{
										// One class node per ClassInfoClass; each later instance
										// of that class adds its points under the same ClassNode.
										ListedClasses.Add(classInfo);

										ClassNode = DevNode.Nodes.Add(classInfo.Name);
										ClassNode.Tag = classInfo;
									}

									// The point row shows the member's float value with two
									// decimals, e.g. 21.456 shows as "21.46".
									Node PointNode = ClassNode.Nodes.Add(member.NameWithInstance);
									PointNode[1] = member.Value.Float.ToString("F2"); ;
									if (data.ClassId == (short)ClassIdClass.SensorSetup) PointNode[2] = ErrorToString(data.FindMember((byte)SensorSetupAttributesIdClass.Status).Value.Byte);
									// The status cell is taken from the Status member of the same
									// class instance, converted by ErrorToString.
									if (data.ClassId == (short)ClassIdClass.ProcessInput) PointNode[2] = ErrorToString(data.FindMember((byte)ProcessValueAttributesIdClass.Status).Value.Byte);
									if (data.ClassId == (short)ClassIdClass.DeviationInput) PointNode[2] = ErrorToString(data.FindMember((byte)DeviationMonitorPointAttributesIdClass.Status).Value.Byte);
									if (data.ClassId == (short)ClassIdClass.PowerInput) PointNode[2] = ErrorToString(data.FindMember((byte)PowerMonitorPointAttributesIdClass.Status).Value.Byte);
									// PollLiveData and RefreshGrid cast this Tag back to
									// MemberDataClass, so every point node needs a member here.
									PointNode.Tag = member;
								}
							} // memberData
						} // data
					}
					else if (classInfo.ClassId == (short)ClassIdClass.LimitFunction || classInfo.ClassId == (short)ClassIdClass.OutputSetup) // limit controller and outputs
					{
						foreach (ClassDataClass classData in classInfo.ClassData) // For each instance of this class
						{
							ClassDataClass data = classData;
							
							foreach (MemberDataClass memberData in data.MemberData) // For each member of this instance
							{
								MemberDataClass member = memberData;
								
								// Both limit functions and output setups are matched with the same
								// LimitControllerAttributesIdClass.ProcessValue member id.
								if ((data.ClassId == (short)ClassIdClass.LimitFunction && member.MemberId == (byte)LimitControllerAttributesIdClass.ProcessValue) ||
									(data.ClassId == (short)ClassIdClass.OutputSetup && member.MemberId == (byte)LimitControllerAttributesIdClass.ProcessValue)
								   )
								{
									// Only process these points
									if (!ListedDevices.Contains(device))
									{
										ListedDevices.Add(device);
										
										DevNode = BrowserGrid.Nodes.Add(device.DeviceInfo.ModelNumber);
										DevNode.Tag = device;
									}
									
									if (!ListedClasses.Contains(classInfo))
									{
										ListedClasses.Add(classInfo);

										ClassNode = DevNode.Nodes.Add(classInfo.Name);
										ClassNode.Tag = classInfo;
									}

									Node PointNode = ClassNode.Nodes.Add(member.NameWithInstance);

									// For these points the status cell shows the instance's
									// ModeOfLimit as its enum text instead of an error string.
									if( data.ClassId == (short)ClassIdClass.LimitFunction || data.ClassId == (short)ClassIdClass.OutputSetup ) PointNode[2] = data.FindMember((byte)LimitControllerAttributesIdClass.ModeOfLimit).Value.EnumString;

									PointNode.Tag = member;
								}
							} // memberData
						} // data
					}
				}
			}

			// Expand all nodes
			foreach (Node node in BrowserGrid.Nodes)
			{
				// Expands every device node with all its children so each point row is visible at
				// once.
				node.ExpandAll();
			}

			// Select and hightlight
			HighlightSelected();

			// Start read timer
			PollLiveData();
		}
		/// <summary>
		/// Copies the focused point into the mapping fields: an output or limit point fills the
		/// limit output box, any other point fills bus, instance and zone.
		/// </summary>
		void BrowserGrid_DoubleClick(object sender, System.EventArgs e)
		{
			// Double click on an item
			TreeListView tree = sender as TreeListView;

			// What device is in focus?
			Node DevNode = tree.FocusedNode;
			// Returns when nothing is focused; device and class nodes carry non-member Tags and
			// return at the next check.
			if (DevNode == null || DevNode.Tag == null) return;

			MemberDataClass member = DevNode.Tag as MemberDataClass;
			if (member == null) return;

			if (member.ClassId == (short)ClassIdClass.OutputSetup || member.ClassId == (short)ClassIdClass.LimitFunction)
			{
				// Select as an output, leave the method
				textBoxLimitOutput.Text = member.Instance.ToString();
				textBoxLimitOutput.BackColor = Color.LightYellow;

				return;
			}
			else
			{
				// Only fields whose text changes turn light yellow, so a field already holding the
				// right value keeps its colour.
				if (comboBoxBus.Text != "1 Backplane")
				{
					comboBoxBus.Text = "1 Backplane";
					comboBoxBus.BackColor = Color.LightYellow;
				}
				if (textBoxInstance.Text != member.Instance.ToString())
				{
					textBoxInstance.Text = member.Instance.ToString();
					textBoxInstance.BackColor = Color.LightYellow;
				}
				if (textBoxZone.Text != member.Device.DeviceInfo.Zone.ToString())
				{
					textBoxZone.Text = member.Device.DeviceInfo.Zone.ToString();
					textBoxZone.BackColor = Color.LightYellow;
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Queues read requests per point and sends them to the point's device in batches through
		/// ReadRandom, with ResponseHandler as the callback for each batch.
		/// </summary>
		protected override void PollLiveData()
		{
			DeviceClass device = null;
			List<AttributeId> attributes = new List<AttributeId>();
			attributes.Add(AttributeId.Value);
			List<Cmi> Cmis = new List<Cmi>();

			foreach (Node DevNode in BrowserGrid.Nodes)
			{
				// Each device node's Tag gives the device every batch in this pass is sent to; the
				// flush after the class loop keeps batches from mixing devices.
				device = DevNode.Tag as DeviceClass;

				foreach (Node ClassNode in DevNode.Nodes)
				{
					foreach (Node PointNode in ClassNode.Nodes)
					{
						MemberDataClass member = PointNode.Tag as MemberDataClass;

						//Add input attibutes to get value
						Cmi cmi = new Cmi();
						cmi.ClassId = member.ClassId;
						cmi.MemberId = member.MemberId;
						cmi.InstanceId = member.Instance;
						Cmis.Add(cmi);

						//Add Error attributes to cmis
						cmi = new Cmi();
						cmi.ClassId = member.ClassId;
						// Only the four input and sensor classes set a Status member id here; for
						// output and limit points none of these lines assign MemberId.
						if (member.ClassId == (short)ClassIdClass.ProcessInput) cmi.MemberId = (byte)ProcessValueAttributesIdClass.Status;
						if (member.ClassId == (short)ClassIdClass.DeviationInput) cmi.MemberId = (byte)DeviationMonitorPointAttributesIdClass.Status;
						if (member.ClassId == (short)ClassIdClass.PowerInput) cmi.MemberId = (byte)PowerMonitorPointAttributesIdClass.Status;
						if (member.ClassId == (short)ClassIdClass.SensorSetup) cmi.MemberId = (byte)SensorSetupAttributesIdClass.Status;
						cmi.InstanceId = member.Instance;
						Cmis.Add(cmi);

						//Add Polarity attributes to cmis
						cmi = new Cmi();
						cmi.ClassId = member.ClassId;
						if (member.ClassId == (short)ClassIdClass.ProcessInput) cmi.MemberId = (byte)ProcessValueAttributesIdClass.Polarity;
						if (member.ClassId == (short)ClassIdClass.DeviationInput) cmi.MemberId = (byte)DeviationMonitorPointAttributesIdClass.Polarity;
						if (member.ClassId == (short)ClassIdClass.PowerInput) cmi.MemberId = (byte)PowerMonitorPointAttributesIdClass.Polarity;
						if (member.ClassId == (short)ClassIdClass.SensorSetup) cmi.MemberId = (byte)SensorSetupAttributesIdClass.Polarity;
						cmi.InstanceId = member.Instance;
						Cmis.Add(cmi);

						cmi = new Cmi();
						cmi.ClassId = member.ClassId;
						// The Type member id from the sensor setup attributes is requested for
						// every class.
						cmi.MemberId = (byte)SensorSetupAttributesIdClass.Type;
						if (member.ClassId == (short)ClassIdClass.ProcessInput || member.ClassId == (short)ClassIdClass.DeviationInput) cmi.MemberId = (byte)SensorSetupAttributesIdClass.Type;
						cmi.InstanceId = member.Instance;
						Cmis.Add(cmi);

						//Get mapping
						if (member.ClassId == (short)ClassIdClass.OutputSetup)
						{
							cmi = new Cmi();
							cmi.ClassId = member.ClassId;
							cmi.MemberId = (byte)OutputSetupAttributesIdClass.OutputType;
							cmi.InstanceId = member.Instance;
							Cmis.Add(cmi);
						}
						if (member.ClassId == (short)ClassIdClass.LimitFunction)
						{
							cmi = new Cmi();
							cmi.ClassId = member.ClassId;
							cmi.MemberId = (byte)LimitControllerAttributesIdClass.LimitOutput;
							cmi.InstanceId = member.Instance;
							Cmis.Add(cmi);
						}

						// A batch is sent once it holds more than 30 requests, then a new list
						// starts; for limit points at 5 requests each that happens on the 7th
						// point, at 35.
						if (Cmis.Count > 30)
						{
							device.ReadRandom(Cmis, attributes, new Callback(ResponseHandler));
							Cmis = new List<Cmi>();
						}
					}
				}

				// Sends what is left for this device, so a device with few points still gets one
				// batch.
				if (Cmis.Count > 0)
				{
					device.ReadRandom(Cmis, attributes, new Callback(ResponseHandler));
					Cmis = new List<Cmi>();
				}
			}
		}
		/// <summary>
		/// Receives each batch sent by PollLiveData; its body only compares State with "Success".
		/// </summary>
		private void ResponseHandler(Transaction Trans)
		{
			if (Trans.State != "Success")
			{
			}
		}
		/// <summary>
		/// Scans every SystemUserMemory instance of RmzDevice and, for each with a nonzero
		/// last-mapping type whose last zone and instance match, appends "Slot" plus that instance
		/// and a space; matches in instances 2 and 5 give "Slot2 Slot5 ", no match gives "".
		/// </summary>
		private string FindMappedSlots(byte Zone, byte Instance)
		{
			string slots = "";

			ClassInfoClass classInfo = RmzDevice.FindClass((short)ClassIdClass.SystemUserMemory);

			foreach (ClassDataClass classData in classInfo.ClassData)
			{
				int intType	  = classData.FindMember((byte)SystemUserMemoryAttributesIdClass.TypeOfLastMapping).Value.Byte;
				int intZone	  = classData.FindMember((byte)SystemUserMemoryAttributesIdClass.LastZoneNumber).Value.Byte;
				int intInst	  = classData.FindMember((byte)SystemUserMemoryAttributesIdClass.LastInstanceNumber).Value.Byte;

				if (intType > 0)
				{
					if (intZone == Zone && intInst == Instance)
						slots += "Slot" + classData.Instance + " ";
				}
			}

			return slots;
		}

		/// <summary>
		/// Rewrites the grid cells from the member data held in the point Tags; it does not read
		/// the device itself.
		/// </summary>
		protected override void RefreshGrid()
		{
			foreach (Node DevNode in BrowserGrid.Nodes)
			{
				foreach (Node ClassNode in DevNode.Nodes)
				{
					foreach (Node PointNode in ClassNode.Nodes)
					{
						MemberDataClass member = PointNode.Tag as MemberDataClass;

						// Value cell for input and sensor points, formatted with two decimals as
						// when the row was built.
						if (member.ClassId == (short)ClassIdClass.ProcessInput || member.ClassId == (short)ClassIdClass.DeviationInput ||
							member.ClassId == (short)ClassIdClass.PowerInput || member.ClassId == (short)ClassIdClass.SensorSetup)
						{
							PointNode[1] = member.Value.Float.ToString("F2"); ;
						}

						if (member.ClassId == (short)ClassIdClass.SensorSetup)
						{
							PointNode[2] = ErrorToString(member.ParentClassInstance.FindMember((byte)SensorSetupAttributesIdClass.Status).Value.Byte);
							PointNode[3] = member.ParentClassInstance.FindMember((byte)SensorSetupAttributesIdClass.Polarity).Value.EnumString;
							PointNode[4] = member.ParentClassInstance.FindMember((byte)SensorSetupAttributesIdClass.Type).Value.EnumString;

						}
						else if (member.ClassId == (short)ClassIdClass.ProcessInput)
						{
							PointNode[2] = ErrorToString(member.ParentClassInstance.FindMember((byte)ProcessValueAttributesIdClass.Status).Value.Byte);
							PointNode[3] = member.ParentClassInstance.FindMember((byte)ProcessValueAttributesIdClass.Polarity).Value.EnumString;
							PointNode[4] = member.ParentClassInstance.FindMember((byte)ProcessValueAttributesIdClass.Type).Value.EnumString;
						}
						else if (member.ClassId == (short)ClassIdClass.DeviationInput)
						{
							PointNode[2] = ErrorToString(member.ParentClassInstance.FindMember((byte)DeviationMonitorPointAttributesIdClass.Status).Value.Byte);
							PointNode[3] = member.ParentClassInstance.FindMember((byte)DeviationMonitorPointAttributesIdClass.Polarity).Value.EnumString;
							PointNode[4] = member.ParentClassInstance.FindMember((byte)SensorSetupAttributesIdClass.Type).Value.EnumString;
						}
						else if (member.ClassId == (short)ClassIdClass.PowerInput)
						{
							PointNode[2] = ErrorToString(member.ParentClassInstance.FindMember((byte)PowerMonitorPointAttributesIdClass.Status).Value.Byte);
							PointNode[3] = member.ParentClassInstance.FindMember((byte)PowerMonitorPointAttributesIdClass.Polarity).Value.EnumString;
							// Power inputs have no type, so the TC type cell is cleared.
							PointNode[4] = "";
						}

						// For output and limit points the value cell shows the member as enum text
						// and the status cell shows the instance's OutputType, replacing what was
						// set above.
						if (member.ClassId == (short)ClassIdClass.OutputSetup || member.ClassId == (short)ClassIdClass.LimitFunction)
						{
							PointNode[1] = member.Value.EnumString;
							PointNode[2] = member.ParentClassInstance.FindMember((byte)OutputSetupAttributesIdClass.OutputType).Value.EnumString;
						}

						// Mapping status uses the member's device zone and instance; an empty
						// result from FindMappedSlots means the point shows "Available".
						string mappedSlots = FindMappedSlots(member.Device.DeviceInfo.Zone, member.Instance);

						if (mappedSlots != "") PointNode[5] = "Mapped " + mappedSlots;
						else PointNode[5] = "Available";
					}
				}
			}

			BrowserGrid.Refresh();
		}

		void BrowserGrid_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// After the inherited mapping save, resets the yellow marking from BrowserGrid_DoubleClick
		/// on bus, instance and zone; the limit output box keeps its colour.
		/// </summary>
		private void RmzLimitMappingForm_SaveMapping_Click(object sender, EventArgs e)
		{
			buttonSaveMapping_Click(sender, e);

			comboBoxBus.BackColor = Color.White;
			textBoxInstance.BackColor = Color.White;
			textBoxZone.BackColor = Color.White;
		}
		private void RmzLimitMappingForm_SaveSettings_Click(object sender, EventArgs e)
		{
			buttonSaveSettings_Click(sender, e);
		}
		private void RmzLimitMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
		{
			buttonSaveAllSettings_Click(sender, e);

		}
		/// <summary>
		/// Saves mapping and then settings, then closes the form; this path skips the colour reset
		/// of the mapping save handler.
		/// </summary>
		private void RmzLimitMappingForm_SaveEverything_Click(object sender, EventArgs e)
		{
			buttonSaveMapping_Click(sender, e);
			buttonSaveSettings_Click(sender, e);

			Close();
		}
		/// <summary>
		/// Returns the number with a fixed suffix, so 3 gives "3 ???".
		/// </summary>
		private string OutputTypeToString(byte OutputType)
		{
			return OutputType + " ???";
		}
		#endregion

		/// <summary>
		/// The constructor does no setup; BuildBrowser has to be called before the grid has any
		/// columns or rows.
		/// </summary>
		public RmzLimitMappingForm()
		{
		}
	}
}
