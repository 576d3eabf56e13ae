/*
 * Builds and maintains a three-level grid of devices, classes and output points, and shows whether
 * each point is mapped to an RMZ slot. BuildBrowser sets up the panel and columns and lists every
 * instance of classes 6, 61, 62, 63 and 64 that has member 8. It then calls PollLiveData, which
 * sends batched read requests per device. RefreshGrid rewrites each point row from the in-memory
 * member data and asks FindMappedSlots, which scans class 194 on RmzDevice, for the mapping
 * status. Double-click copies a point's instance and zone into the mapping fields, and the
 * right-click menu sends unenroll writes for the selected rows.
 */
using System;
using CommonTools;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Reuses the base form's grid, panels, device lists and save logic, and overrides PollLiveData
    /// and RefreshGrid to fill this form's seven columns.
    /// </summary>
    public class RmzHeatDigMappingForm : RmzMappingForm
    {
        //Browse to all available'
        public void BuildBrowser()
        {
            //Parent the new panels
            panelDigitalOutputs.Parent = panelSettings;
            // Only the digital output panel is placed in the settings area; the limit, sensor,
            // analog and CT panels are hidden.
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;
          
            RefreshSelectedDeviceName(); 
            //Register tab events
            buttonSaveMapping.Click += RmzHeatDigMappingForm_SaveMapping_Click;
            // Handlers are attached with +=, so a second BuildBrowser call would make each save
            // button run its handler twice per click.
            buttonSaveSettings.Click += RmzHeatDigMappingForm_SaveSettings_Click;
            buttonSaveSettingsToAll.Click += RmzHeatDigMappingForm_SaveAllSettings_Click;
            buttonSaveEverything.Click += RmzHeatDigMappingForm_SaveEverything_Click;

            //Add new services
            ContextMenuStrip RightClickMenu = new ContextMenuStrip();
            // ItemClicked matches on this exact text, so renaming the item also requires changing
            // the case label in RightClickOptions_ItemClicked.
            RightClickMenu.Items.Add("Unenroll Output from RMZ");
            RightClickMenu.ItemClicked += RightClickOptions_ItemClicked;

            //When the node is click
            BrowserGrid.Click += BrowserGrid_Click;
            //When the node is Double Clicked event
            BrowserGrid.DoubleClick += BrowserGrid_DoubleClick;

            BrowserGrid.Location = new System.Drawing.Point(1, 1);
            BrowserGrid.Name = "treeListViewBrowser";
            BrowserGrid.Size = new System.Drawing.Size(800, 400); 
            // Dock Fill sizes the grid to its parent at layout time, so the location and size set
            // above only hold until then.
            BrowserGrid.Dock = DockStyle.Fill;
            BrowserGrid.TabIndex = 2;
            BrowserGrid.ContextMenuStrip = RightClickMenu;

            //Create a list of slots
            List<int> Slots = new List<int>();

            //Loop through all the Nodes
            foreach (CommonTools.Node CurrentNode in NodeList)
            {
                //Description of Slot for RMZ
                string Description = CurrentNode[0] + "";
                //Assume the description is Slot 3
                string SlotInText = Description.Split(' ')[1];
                //Convert '3' into a number
                int SlotNumeric = Convert.ToInt16(SlotInText);
                //Add into a list
                Slots.Add(SlotNumeric);
            }

            //Format the text
            if (NodeList.Count > 1) labelSlot.Text = "Slots ";
            else labelSlot.Text = "Slot ";
            // Example: nodes whose first cells are "Slot 3" and "Slot 5" give "Slots 3,5". Each
            // first cell must have a number as its second space-separated word, or Split(' ')[1]
            // or ToInt16 throws before the label is set.
            labelSlot.Text += string.Join(",", Slots.ToArray());

            //Create columns
            TreeListColumn ColPoint = new TreeListColumn("treePoint");
            ColPoint.Width = 170; ColPoint.Caption = "Device | Point";
            TreeListColumn ColValue = new TreeListColumn("treeValue");
            ColValue.Width = 50; ColValue.Caption = "% Output";
            TreeListColumn ColDirection = new TreeListColumn("treeDirection");
            ColDirection.Width = 90; ColDirection.Caption = "Direction";
            TreeListColumn ColType = new TreeListColumn("treeType");
            ColType.Width = 90; ColType.Caption = "Output Type";
            TreeListColumn ColAlgo = new TreeListColumn("treeAlgo");
            ColAlgo.Width = 100; ColAlgo.Caption = "Algorithm";
            TreeListColumn ColFunction = new TreeListColumn("treeFuntion");
            ColFunction.Width = 140; ColFunction.Caption = "Output Function";
            TreeListColumn ColStatus = new TreeListColumn("treeStatus");
            ColStatus.Width = 160; ColStatus.Caption = "Mapping Status";

            // Columns are added in a different order from the one they were created in, so the
            // cell indices are 0 point, 1 % output, 2 Direction, 3 Algorithm, 4 Output Function, 5
            // Output Type, 6 Mapping Status; RefreshGrid writes by these indices.
            BrowserGrid.Columns.Add(ColPoint);
            BrowserGrid.Columns.Add(ColValue);
            BrowserGrid.Columns.Add(ColDirection);
            BrowserGrid.Columns.Add(ColAlgo);
            BrowserGrid.Columns.Add(ColFunction);
            BrowserGrid.Columns.Add(ColType);
            BrowserGrid.Columns.Add(ColStatus);

            //Go through all Devices
            foreach (DeviceClass CurrentDevice in Devices)
            {
                //Go through all Class Info
                foreach (ClassInfoClass CurrentClass in CurrentDevice.ClassesInfo)
                {
                    //Go through all instances
                    foreach (ClassDataClass CurrentInstance in CurrentClass.ClassData)
                    {
                        //Go through all memberss
                        foreach (MemberDataClass CurrentMember in CurrentInstance.MemberData)
                        {
                            //Add only if % Output is present
                            if (CurrentInstance.ClassId == 61 && CurrentMember.MemberId == 8 || 
                                CurrentInstance.ClassId == 62 && CurrentMember.MemberId == 8 || 
                                CurrentInstance.ClassId == 64 && CurrentMember.MemberId == 8 || 
                                CurrentInstance.ClassId == 63 && CurrentMember.MemberId == 8 || 
                                CurrentInstance.ClassId == 6 && CurrentMember.MemberId == 8)
                            {
                                //If device not listed, list it
                                if (!ListedDevices.Contains(CurrentDevice))
                                {
                                    //Append to list
                                    ListedDevices.Add(CurrentDevice);
                                    //Add to view
                                    DevNode = BrowserGrid.Nodes.Add(CurrentDevice.DeviceInfo.ModelNumber + "    Zone " + CurrentDevice.DeviceInfo.Zone);
                                    // ListedDevices, DevNode and ClassNode come from the base
                                    // form. A device gets one row the first time any of its
                                    // instances qualifies, labelled with its model number, four
                                    // spaces and its zone.
                                    DevNode.Tag = CurrentDevice;
                                }
                                //If class not listed, list it
                                if (!ListedClasses.Contains(CurrentClass))
                                {
                                    //Append to list
                                    ListedClasses.Add(CurrentClass);
                                    //Add to view
                                    ClassNode = DevNode.Nodes.Add(CurrentClass.Name);
                                    // ClassNode is only reassigned when a new class is met. All
                                    // instances of one class are walked before the next class, so
                                    // every point lands under its own class row.
                                    ClassNode.Tag = CurrentClass;
                                }
                                //Add input to view
                                Node PointNode = ClassNode.Nodes.Add(CurrentMember.ParentClassInstance.Name);
                                // Cell 1 shows the instance's member 8 as a float with two
                                // decimals, so 42.5 becomes "42.50". The tag keeps the member so
                                // that later handlers can reach its class, instance and device.
                                PointNode[1] = CurrentInstance.FindMember(8).Value.Float.ToString("F2");
                                PointNode.Tag = CurrentMember;
                            }
                        }
                    }
                }
            }
            foreach (CommonTools.Node ParentNode in BrowserGrid.Nodes)
            {
                // The tree is fully built and expanded before polling, because PollLiveData walks
                // these rows to decide what to read.
                ParentNode.ExpandAll();
            }
            HighlightSelected();
            PollLiveData();
        }

        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            //Get string
            string ClickedText = e.ClickedItem.Text;

            //Go through options
            switch (ClickedText)
            {
                // Whatever rows are selected are passed on; UnenrollOutput skips any row that does
                // not carry a member.
                case "Unenroll Output from RMZ":
                    //Unenroll the output from the RMZ
                    UnenrollOutput(BrowserGrid.NodesSelection);
                    break;
            }

        }

        /// <summary>
        /// Copies a point row's instance and device zone into the mapping fields and forces the bus
        /// selection to the backplane entry.
        /// </summary>
        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            // Get node Info
            TreeListView BrowserView;
            BrowserView = sender as TreeListView;
            Node SelectedNode;
            SelectedNode = BrowserView.FocusedNode;
            // Device and class rows fail the MemberDataClass cast and return.
            if (SelectedNode == null || SelectedNode.Tag == null) return;
            MemberDataClass CurrentMember = SelectedNode.Tag as MemberDataClass;
            if (CurrentMember == null) return;
      
            //Select Backplane to make it visible if applicable
            if (comboBoxBus.Text != "1 Backplane") { comboBoxBus.Text = "1 Backplane"; comboBoxBus.BackColor = Color.LightYellow; }
            //Fill in the selected instance
            if (textBoxInstance.Text != CurrentMember.Instance + "")
            {
                // A field is rewritten and turned yellow only when its value differs. The mapping
                // save handlers turn these highlights back to white.
                textBoxInstance.Text = CurrentMember.Instance + "";
                textBoxInstance.BackColor = Color.LightYellow;
            }
            if (textBoxZone.Text != CurrentMember.Device.DeviceInfo.Zone + "")
            {
                //Fill in the selected zone
                textBoxZone.Text = CurrentMember.Device.DeviceInfo.Zone + "";
                textBoxZone.BackColor = Color.LightYellow;
            }

        }
        /// <summary>
        /// Sends live-value reads for every point row, device by device, asking only for the Value
        /// attribute. For each point it always requests the point's own member, and it adds members
        /// 5, 2, 1 and 20 only where the local instance holds them. The tree must have device rows
        /// tagged with DeviceClass, then class rows, then point rows tagged with MemberDataClass.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass DeviceInstance = null;
            Cmi ReadElem;
            List<AttributeId> Headers = new List<AttributeId>();
            Headers.Add(AttributeId.Value);
            List<Cmi> Random = new List<Cmi>();
            //Go through all Nodes
            foreach (CommonTools.Node ParentNode in BrowserGrid.Nodes)
            {
                // The device row's tag decides which device receives every read queued for this
                // branch.
                DeviceInstance = ParentNode.Tag as DeviceClass;
                foreach (CommonTools.Node ChildNode in ParentNode.Nodes)
                {
                    foreach (CommonTools.Node SubChildNode in ChildNode.Nodes)
                    {
                        MemberDataClass Member = SubChildNode.Tag as MemberDataClass;

                        //Poll Value
                        ReadElem = new Cmi();
                        ReadElem.ClassId = Member.ClassId;
                        ReadElem.MemberId = Member.MemberId;
                        ReadElem.InstanceId = Member.Instance;
                        Random.Add(ReadElem);

                        //Poll additional members if they exist
                        if (Member.ParentClassInstance.FindMember(5) != null)
                        {
                            ReadElem = new Cmi();
                            ReadElem.ClassId = Member.ClassId;
                            ReadElem.MemberId = 5; // Input Type
                            ReadElem.InstanceId = Member.Instance;
                            Random.Add(ReadElem);
                        }

                        if (Member.ParentClassInstance.FindMember(2) != null)
                        {
                            ReadElem = new Cmi();
                            ReadElem.ClassId = Member.ClassId;
                            ReadElem.MemberId = 2; // Error
                            ReadElem.InstanceId = Member.Instance;
                            Random.Add(ReadElem);
                        }

                        if (Member.ParentClassInstance.FindMember(1) != null)
                        {
                            ReadElem = new Cmi();
                            ReadElem.ClassId = Member.ClassId;
                            ReadElem.MemberId = 1; // Direction
                            ReadElem.InstanceId = Member.Instance;
                            Random.Add(ReadElem);
                        }

                        if (Member.ParentClassInstance.FindMember(20) != null)
                        {
                            ReadElem = new Cmi();
                            ReadElem.ClassId = Member.ClassId;
                            ReadElem.MemberId = 20; // Function
                            ReadElem.InstanceId = Member.Instance;
                            Random.Add(ReadElem);
                        }

                        //Perform a read now
                        if (Random.Count > 30)
                        {
                            // A batch is sent once it passes 30 entries; one point adds at most
                            // five, so a batch holds at most 35. A new list is created instead of
                            // clearing the old one, which leaves the list already handed to
                            // ReadRandom unchanged.
                            DeviceInstance.ReadRandom(Random, Headers, ResponseHandler);
                            Random = new List<Cmi>();
                        }
                    }
                }
                // Leftover reads are flushed at the end of each device row, so no batch mixes
                // points from two devices.
                if (Random.Count > 0)
                {
                    DeviceInstance.ReadRandom(Random, Headers, ResponseHandler);
                    Random = new List<Cmi>();
                }
            }
        }
        private void ResponseHandler(Transaction Trans)
        {
        }
        /// <summary>
        /// Lists the RMZ slots whose mapping refers to this zone and instance. For each class 194
        /// instance on RmzDevice, a member 21 value above zero marks the slot as mapped, and
        /// members 22 and 23 hold the zone and instance it points to. Example: slots 2 and 5 mapped
        /// to zone 3, instance 1 give "Slot2 Slot5 " with a trailing space; with no match the
        /// result is the empty string.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            string Result = "";

            //Locate RMZ
            ClassInfoClass RmzClass = RmzDevice.FindClass(194);
            //Go through all instances
            foreach (ClassDataClass Instances in RmzClass.ClassData)
            {
                byte Data = Instances.FindMember(21).Value.Byte;
                byte DataZone = Instances.FindMember(22).Value.Byte;
                byte DataInst = Instances.FindMember(23).Value.Byte;

                //Found Mapped
                if (Data > 0)
                {
                    //See if here is it
                    if (DataZone == Zone && DataInst == Instance)
                        Result += "Slot" + Instances.Instance + " ";
                }
            }
            return Result;
        }

        /// <summary>
        /// Rewrites every point row from the member data held in memory, without sending reads, and
        /// then redraws. Members 1, 2, 5 and 20 fill cells 2 to 5 only when the instance has them,
        /// so an absent member leaves its cell as it was.
        /// </summary>
        protected override void RefreshGrid()
        {
            //For every profile found in the list
            foreach (CommonTools.Node ProfileNode in BrowserGrid.Nodes)
            {
                foreach (CommonTools.Node ClassNode in ProfileNode.Nodes)
                {
                    //Loop through inputs found in the list
                    foreach (CommonTools.Node PointNode in ClassNode.Nodes)
                    {
                        MemberDataClass Member = PointNode.Tag as MemberDataClass;

                        MemberDataClass Name;
                        PointNode[0] = Member.ParentClassInstance.Name;
                        PointNode[1] = Member.Value.Float.ToString("F2");
                        Name = Member.ParentClassInstance.FindMember(1);
                        if (Name != null) PointNode[2] = Name.Value.EnumString;
                        Name = Member.ParentClassInstance.FindMember(2);
                        if (Name != null) PointNode[3] = Name.Value.EnumString;
                        Name = Member.ParentClassInstance.FindMember(5);
                        if (Name != null) PointNode[4] = Name.Value.EnumString;
                        Name = Member.ParentClassInstance.FindMember(20);
                        if (Name != null) PointNode[5] = Name.Value.EnumString;

                        string MapStatus = FindMappedSlots(Member.Device.DeviceInfo.Zone, Member.Instance);
                        // Any non-empty slot list counts as mapped, for example "Mapped Slot2
                        // Slot5 "; otherwise the row reads "Available".
                        if (MapStatus != "") PointNode[6] = "Mapped " + MapStatus;
                        else PointNode[6] = "Available";

                    }
                }
            }
            //Redraw grid
            BrowserGrid.Refresh();
        }
        /// <summary>
        /// Each selected node gets one WriteRandom holding three writes in this order: member 5 =
        /// 62 (U16), member 12 = 0 (U8), member 6 = 1 (U8). Device and class rows are skipped.
        /// </summary>
        private void UnenrollOutput(NodesSelection Nodes)
        {
            //Go through all nodes
            foreach (Node SelectedNode in Nodes)
            {
                //Get information from the node
                List<WatbusAttributes> WriteInformation = new List<WatbusAttributes>();
                MemberDataClass AppliedParameter = SelectedNode.Tag as MemberDataClass;
                if (AppliedParameter == null)
                    continue;
                // The writes go to the device that owns the output, not to RmzDevice.
                DeviceClass AppliedDevice = AppliedParameter.Device;

                //Unlock Network
                //-> Set communications lockout
                WatbusAttributes CommLockout = new WatbusAttributes();
                CommLockout.ClassId = (int)AppliedParameter.ClassId;
                CommLockout.Instance = (int)AppliedParameter.Instance;
                // Member 5 is sent as unsigned 16-bit, while the two writes after it use unsigned
                // 8-bit.
                CommLockout.Representation = DataRepresentation.Unsigned16Bit;
                CommLockout.MemberId = 5;
                CommLockout.ValueAsLong = 62; // COMM
                WriteInformation.Add(CommLockout);

                //-> Set instance number to zero
                CommLockout = new WatbusAttributes();
                CommLockout.ClassId = (int)AppliedParameter.ClassId;
                CommLockout.Instance = (int)AppliedParameter.Instance;
                CommLockout.Representation = DataRepresentation.Unsigned8Bit;
                CommLockout.MemberId = 12;
                CommLockout.ValueAsLong = 0; // LOCK_ID
                WriteInformation.Add(CommLockout);

                //-> Unlock network
                CommLockout = new WatbusAttributes();
                CommLockout.ClassId = (int)AppliedParameter.ClassId;
                CommLockout.Instance = (int)AppliedParameter.Instance;
                CommLockout.Representation = DataRepresentation.Unsigned8Bit;
                CommLockout.MemberId = 6;
                CommLockout.ValueAsLong = 1; // COMM
                WriteInformation.Add(CommLockout);

                //Perform a write now
                AppliedDevice.WriteRandom(WriteInformation);

            }
        }

        private void BrowserGrid_Click(object sender, EventArgs e)
        {

        }

        private void RmzHeatDigMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            // The base save runs first; the yellow highlights left by a double-click are cleared
            // only after it returns.
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        private void RmzHeatDigMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }



        private void RmzHeatDigMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }


        private void RmzHeatDigMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            // The mapping is saved before the settings. If either base handler throws, Close is
            // never reached and the form stays open.
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
            Close();
        }
    }
}
