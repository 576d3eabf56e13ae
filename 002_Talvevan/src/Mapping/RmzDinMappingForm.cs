/*
 * Builds and runs a mapping window that lists member 8 of each class 61 or 6 instance on the
 * listed devices. For each such point it shows the direction, the input state and whether class
 * 194 on RmzDevice already points at the point's zone and instance. BuildBrowser does the setup:
 * it hides settings that do not apply, wires the buttons and grid events, labels the slots from
 * NodeList, builds the device, class and point tree, and starts a first poll. PollLiveData sends
 * batched ReadRandom requests per device for each point and its related members. RefreshGrid
 * redraws every row from the MemberDataClass held in the node's Tag. Double-clicking a point fills
 * the mapping fields, the save buttons pass through to the base form's handlers, and the context
 * menu unenrolls the selected points.
 */
using CommonTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Mapping
{
    public class RmzDinMappingForm : RmzMappingForm
    {
        /// <summary>
        /// Sets up the whole view and ends with one poll of the listed points. Each call adds the
        /// click handlers again with +=, so a second call would make every button run its handler
        /// twice.
        /// </summary>
        public void BuildBrowser()
        {
            // Moves the digital-output panel into the settings panel and hides the limit, sensor,
            // analog-output and CT panels, so only that panel is left in the settings area.
            panelDigitalOutputs.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();

            // These wrappers call the base form's save handlers and also reset the yellow
            // highlight that a double-click leaves on the mapping fields.
            this.buttonSaveMapping.Click += new System.EventHandler(this.RmzDinMappingForm_SaveMapping_Click);
            this.buttonSaveSettings.Click += new System.EventHandler(this.RmzDinMappingForm_SaveSettings_Click);
            this.buttonSaveSettingsToAll.Click += new System.EventHandler(this.RmzDinMappingForm_SaveAllSettings_Click);
            this.buttonSaveEverything.Click += new System.EventHandler(this.RmzDinMappingForm_SaveEverything_Click);

            // Cycle time, power scale and the Save Settings button are hidden in this form,
            // although Save Everything still runs the base settings handler.
            this.textBoxCycleTime.Visible = false;
            this.textBoxPowerScaleHigh.Visible = false;
            this.textBoxPowerScaleLow.Visible = false;
            this.labelCycleTime.Visible = false;
            this.labelPowerScaleHigh.Visible = false;
            this.labelPowerScaleLow.Visible = false;
            this.labelDoutSettings.Visible = false;
            this.buttonSaveSettings.Visible = false;

            //RightClick Menu
            ContextMenuStrip RightClickOptions = new ContextMenuStrip();
            // The item text is also the switch key in RightClickOptions_ItemClicked, so both
            // strings must be changed together.
            RightClickOptions.Items.Add("Unenroll Output from RMZ");

            RightClickOptions.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);

            BrowserGrid.Click += new EventHandler(BrowserGrid_Click);
            BrowserGrid.DoubleClick += new EventHandler(BrowserGrid_DoubleClick);

            this.BrowserGrid.Location = new Point(1, 1);
            this.BrowserGrid.Name = "treeListViewBrowser";
            this.BrowserGrid.Size = new Size(800, 400);
            this.BrowserGrid.Dock = DockStyle.Fill;
            this.BrowserGrid.TabIndex = 2;
            this.BrowserGrid.ContextMenuStrip = RightClickOptions;

            // The first column of each NodeList entry must read as a word, a space and a number.
            // For example, "Slot 3" gives 3. Text with fewer than two words throws
            // IndexOutOfRangeException, and a second word that is not a number throws
            // FormatException.
            List<int> SlotNumbers = new List<int>();

            foreach (Node NodeListEntry in NodeList)
            {
                string word = NodeListEntry[0].ToString();
                string[] parts = word.Split(' ');
                string part2 = parts[1];
                int Slot = Convert.ToInt16(part2);
                SlotNumbers.Add(Slot);
            }

            // Two entries with slots 1 and 3 give "Slots 1,3", one entry with slot 2 gives "Slot
            // 2", and an empty NodeList leaves just "Slot ".
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";

            labelSlot.Text += String.Join(",", SlotNumbers.ToArray());

            // RefreshGrid writes cells by index in this order: 0 point name, 1 direction, 2 input
            // state, 3 mapping status. Adding or reordering columns shifts those indexes.
            TreeListColumn columnTreePoint = new TreeListColumn("treePoint");
            columnTreePoint.Width = 170;
            columnTreePoint.Caption = "Device | Point";

            TreeListColumn columnTreeDirection = new TreeListColumn("treeDirection");
            columnTreeDirection.Width = 100;
            columnTreeDirection.Caption = "Direction";

            TreeListColumn columnTreeValue = new TreeListColumn("treeValue");
            columnTreeValue.Width = 80;
            columnTreeValue.Caption = "Input State";

            TreeListColumn columnTreeStatus = new TreeListColumn("treeStatus");
            columnTreeStatus.Width = 160;
            columnTreeStatus.Caption = "Mapping Status";

            BrowserGrid.Columns.Add(columnTreePoint);
            BrowserGrid.Columns.Add(columnTreeDirection);
            BrowserGrid.Columns.Add(columnTreeValue);
            BrowserGrid.Columns.Add(columnTreeStatus);

            // Walks every member of every class instance of every device and keeps only member 8
            // of classes 61 and 6. ListedDevices and ListedClasses give each device and each class
            // info a single node. DevNode and ClassNode keep the most recently created nodes, so
            // later points of the same class attach under them.
            foreach (DeviceClass dev in Devices)
            {
                foreach (ClassInfoClass ClassInfo in dev.ClassesInfo)
                {
                    foreach (ClassDataClass cdc in ClassInfo.ClassData)
                    {
                        foreach (MemberDataClass mdc in cdc.MemberData)
                        {

                            //Find something useful to display
                            if ((cdc.ClassId == 61 && mdc.MemberId == 8) ||
                                (cdc.ClassId == 6 && mdc.MemberId == 8))
                            {
                                if (ListedDevices.Contains(dev) == false)
                                {
                                    ListedDevices.Add(dev);
                                    //Build Device Node
                                    DevNode = BrowserGrid.Nodes.Add(dev.DeviceInfo.ModelNumber + "    Zone " + dev.DeviceInfo.Zone.ToString());
                                    DevNode.Tag = dev;
                                }

                                if (ListedClasses.Contains(ClassInfo) == false)
                                {
                                    ListedClasses.Add(ClassInfo);
                                    //Build Class Node
                                    ClassNode = DevNode.Nodes.Add(ClassInfo.Name);
                                    ClassNode.Tag = ClassInfo;
                                }

                                //Add Member to browser
                                Node MemberNode = ClassNode.Nodes.Add(mdc.ParentClassInstance.Name);
                                // The Tag holds the point's MemberDataClass, which the poll, the
                                // refresh, the double-click handler and the unenroll command all
                                // read back. Column 1 starts with the value to two decimals, e.g.
                                // 12.5 as "12.50", until RefreshGrid writes member 1's text there
                                // for an instance that has member 1.
                                MemberNode[1] = mdc.Value.Float.ToString("F2");
                                MemberNode.Tag = mdc;
                            }


                        }
                    }
                }
            }

            foreach (Node Device in BrowserGrid.Nodes)
            {
                // Expands each device node and everything under it, so all points are visible
                // without clicking.
                Device.ExpandAll();
            }

            HighlightSelected();
            PollLiveData();
        }

        /// <summary>
        /// Only the unenroll item is handled, and it acts on every selected node, not just the
        /// focused one.
        /// </summary>
        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string ContextMenuSrtipOptions = e.ClickedItem.Text;
            switch (ContextMenuSrtipOptions)
            {
                case "Unenroll Output from RMZ":
                    UnenrollOutput(BrowserGrid.NodesSelection);
                    break;
            }
        }

        /// <summary>
        /// Copies the focused point's bus, instance and zone into the mapping fields. Device and
        /// class nodes carry DeviceClass or ClassInfoClass tags and fail the MemberDataClass cast,
        /// so double-clicking them does nothing.
        /// </summary>
        private void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView SelectedView = sender as TreeListView;
            Node SelectedNode = SelectedView.FocusedNode;

            if (SelectedNode == null || SelectedNode.Tag == null)
                return;//exit if no data.

            MemberDataClass SelectedMember = SelectedNode.Tag as MemberDataClass;

            if (SelectedMember == null)
                return;


            // Only a field whose text actually changes turns LightYellow. The save handlers in
            // this form set these fields back to White.
            if (comboBoxBus.Text != "1 Backplane")
            {
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = Color.LightYellow;
            }

            if (textBoxInstance.Text != SelectedMember.Instance.ToString())
            {
                textBoxInstance.Text = SelectedMember.Instance.ToString();//Instance
                textBoxInstance.BackColor = Color.LightYellow;
            }

            if (textBoxZone.Text != SelectedMember.Device.DeviceInfo.Zone.ToString())
            {
                textBoxZone.Text = SelectedMember.Device.DeviceInfo.Zone.ToString();//Zone
                textBoxZone.BackColor = Color.LightYellow;
            }
        }

        /// <summary>
        /// Builds one id list per device node. Each list holds the displayed member plus members 11
        /// and 1 of the same instance when that instance has them, and every id asks for the Value
        /// attribute.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass Dev = null;
            Cmi CommIds;
            List<AttributeId> Attributes = new List<AttributeId>();
            Attributes.Add(AttributeId.Value);

            List<Cmi> Ids = new List<Cmi>();


            foreach (Node Device in BrowserGrid.Nodes)
            {
                Dev = Device.Tag as DeviceClass;

                foreach (Node Class in Device.Nodes)
                {
                    foreach (Node Member in Class.Nodes)
                    {
                        MemberDataClass DataMember = Member.Tag as MemberDataClass;

                        //Setup list...
                        CommIds = new Cmi();
                        CommIds.ClassId = DataMember.ClassId;
                        CommIds.MemberId = DataMember.MemberId;
                        CommIds.InstanceId = DataMember.Instance;
                        Ids.Add(CommIds);


                        //Get a few things for mapping status
                        if (DataMember.ParentClassInstance.FindMember(11) != null)
                        {
                            // Members 11 and 1 are the ones RefreshGrid shows in the Input State
                            // and Direction columns, so they are read together with the point.
                            CommIds = new Cmi();
                            CommIds.ClassId = DataMember.ClassId;
                            CommIds.MemberId = 11;
                            CommIds.InstanceId = DataMember.Instance;
                            Ids.Add(CommIds);
                        }

                        if (DataMember.ParentClassInstance.FindMember(1) != null)
                        {
                            CommIds = new Cmi();
                            CommIds.ClassId = DataMember.ClassId;
                            CommIds.MemberId = 1;
                            CommIds.InstanceId = DataMember.Instance;
                            Ids.Add(CommIds);
                        }

                        if (Ids.Count > 30)
                        {
                            // Sends the list once it passes 30 ids. A point adds at most three
                            // ids, so a batch holds at most 33: a list at 30 grows to 33 before
                            // this check sends it.
                            Dev.ReadRandom(Ids, Attributes, new Callback(ResponseHandler));
                            Ids = new List<Cmi>();//Reset the list
                        }

                    }
                }

                //Make sure we finish off the cycle.
                if (Ids.Count > 0)
                {
                    // Sends whatever is left before moving to the next device node, so no batch
                    // mixes ids that belong to two devices.
                    Dev.ReadRandom(Ids, Attributes, new Callback(ResponseHandler));
                    Ids = new List<Cmi>();//Reset the list
                }

            }
        }

        private void ResponseHandler(Transaction Trans)
        {
            //Do nothing... we don't care about the response as we're going to update all values when we poll the live data.
        }

        /// <summary>
        /// RefreshGrid calls this with the point's device zone and member instance. It scans
        /// RmzDevice's class 194 on every call, so the result follows the member values that object
        /// holds at refresh time.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            string Mapped = "";
            // Each instance of class 194 on RmzDevice is reported under its own instance number as
            // the slot. Every instance must carry members 53, 54 and 55.
            ClassInfoClass ClassInfo = RmzDevice.FindClass(194);

            foreach (ClassDataClass ClassData in ClassInfo.ClassData)
            {
                byte ConfigVal = ClassData.FindMember(53).Value.Byte;
                byte MappedZone = ClassData.FindMember(54).Value.Byte;
                byte MappedInstance = ClassData.FindMember(55).Value.Byte;

                // A slot counts only when member 53 is nonzero and members 54 and 55 equal the
                // point's zone and instance. Two matches give "Slot2 Slot5 " with a trailing
                // space. No match returns the empty string, which RefreshGrid shows as
                // "Available".
                if (ConfigVal > 0)
                {
                    if ((MappedZone == Zone) &&
                        (MappedInstance == Instance))
                        Mapped += "Slot" + ClassData.Instance.ToString() + " ";
                }
            }
            return Mapped;
        }

        /// <summary>
        /// Rewrites every point row from its MemberDataClass: the name in column 0, member 1's enum
        /// text in column 1, member 11's in column 2, and the mapping status in column 3. A column
        /// is left as it was when the instance lacks that member.
        /// </summary>
        protected override void RefreshGrid()
        {
            MemberDataClass member;

            foreach (Node Device in BrowserGrid.Nodes)
            {
                foreach (Node Class in Device.Nodes)
                {
                    foreach (Node Member in Class.Nodes)
                    {
                        MemberDataClass DataMember = Member.Tag as MemberDataClass;

                        Member[0] = DataMember.ParentClassInstance.Name;

                        //Find the 
                        //  Point Direction (IN/OUT)
                        //  Point Value
                        //  Status wheather it's already been mapped or not 
                        //    ie have it's zone and instance enrolled in RMZ.

                        member = DataMember.ParentClassInstance.FindMember(1);
                        if (member != null)
                        {
                            Member[1] = member.Value.EnumString;
                        }

                        member = DataMember.ParentClassInstance.FindMember(11);
                        if (member != null)
                        {
                            Member[2] = member.Value.EnumString;
                        }

                        string strMapped = FindMappedSlots(DataMember.Device.DeviceInfo.Zone, DataMember.Instance);

                        ////Is it already mapped?
                        if (strMapped != "")
                        {
                            // A result such as "Slot2 " is shown as "Mapped Slot2 ".
                            Member[3] = "Mapped " + strMapped;
                        }
                        else
                        {
                            Member[3] = "Available";
                        }
                    }
                }
            }
            BrowserGrid.Refresh();
        }


        /// <summary>
        /// For each selected point, sends one WriteRandom to that point's own device on the point's
        /// class and instance. It sets member 5 to 62 as floating point, member 12 to 0 and member
        /// 6 to 1. Nodes without a MemberDataClass tag are skipped.
        /// </summary>
        private void UnenrollOutput(NodesSelection Nodes)
        {
            foreach (Node SelectedNode in Nodes)
            {
                WatbusAttributes Att;
                // A new list for each node means each WriteRandom carries only that node's three
                // writes.
                List<WatbusAttributes> Atts = new List<WatbusAttributes>();
                MemberDataClass DataMember = SelectedNode.Tag as MemberDataClass;
                if (DataMember == null)
                    continue;
                DeviceClass Dev = DataMember.Device;

                Att = new WatbusAttributes();
                Att.ClassId = DataMember.ClassId;
                Att.Instance = DataMember.Instance;
                Att.Representation = DataRepresentation.FloatingPoint;
                Att.MemberId = 5;
                Att.ValueAsLong = 62;
                Atts.Add(Att);


                Att = new WatbusAttributes();
                Att.ClassId = DataMember.ClassId;
                Att.Instance = DataMember.Instance;
                Att.Representation = DataRepresentation.Unsigned8Bit;
                Att.MemberId = 12;
                Att.ValueAsLong = 0;
                Atts.Add(Att);

                Att = new WatbusAttributes();
                Att.ClassId = DataMember.ClassId;
                Att.Instance = DataMember.Instance;
                Att.Representation = DataRepresentation.Unsigned8Bit;
                Att.MemberId = 6;
                Att.ValueAsLong = 1;
                Atts.Add(Att);

                //Send Command
                Dev.WriteRandom(Atts);
            }
        }

        private void BrowserGrid_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves the mapping through the base handler and clears the yellow highlights set by a
        /// double-click.
        /// </summary>
        private void RmzDinMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }

        private void RmzDinMappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);
        }

        private void RmzDinMappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);
        }
        private void RmzDinMappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            // Saves the mapping and then the settings, clears the highlights and closes the form.
            // The settings save runs here even though its button is hidden in this form.
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
            this.Close();
        }
    }
}
