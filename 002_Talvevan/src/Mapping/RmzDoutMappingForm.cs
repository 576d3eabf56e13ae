/*
 * Builds and runs a mapping window that lists member 8 of each class 61, 62, 63, 64 or 6 instance
 * on the listed devices. For each such point it shows the value, direction, algorithm, output
 * function, output type and mapping status. BuildBrowser does the setup and starts a first poll.
 * PollLiveData reads each point with members 5, 2, 1 and 20 in batched ReadRandom requests per
 * device. RefreshGrid redraws every row from the MemberDataClass held in the node's Tag. The
 * mapping status comes from four member triples on class 194 of RmzDevice, and a point matched
 * more than once is flagged as over-mapped. Double-clicking fills the mapping fields, the save
 * buttons pass through to the base form, and the context menu unenrolls the selected points.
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
    public class RmzDoutMappingForm : RmzMappingForm
    {
        /// <summary>
        /// Unlike the input form, this one keeps the cycle-time, power-scale and Save Settings
        /// controls visible and adds algorithm, output function and output type columns. Each call
        /// adds the click handlers again with +=, so calling it twice would double every save.
        /// </summary>
        public void BuildBrowser()
        {
            // Moves the digital-output panel into the settings panel and hides the limit, sensor,
            // analog-output and CT panels.
            panelDigitalOutputs.Parent = panelSettings;
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;

            RefreshSelectedDeviceName();

            // These wrappers call the base form's save handlers and also reset the yellow
            // highlight left on the mapping fields by a double-click.
            this.buttonSaveMapping.Click += new System.EventHandler(this.RmzHeatDigMappingForm_SaveMapping_Click);
            this.buttonSaveSettings.Click += new System.EventHandler(this.RmzHeatDigMappingForm_SaveSettings_Click);
            this.buttonSaveSettingsToAll.Click += new System.EventHandler(this.RmzHeatDigMappingForm_SaveAllSettings_Click);
            this.buttonSaveEverything.Click += new System.EventHandler(this.RmzHeatDigMappingForm_SaveEverything_Click);

            //RightClick Menu
            ContextMenuStrip RightClickOptions = new ContextMenuStrip();
            // The item text doubles as the switch key in RightClickOptions_ItemClicked, so both
            // strings must match.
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

            // The first column of each NodeList entry must be a word, a space and a number, e.g.
            // "Slot 4" gives 4. A single word throws IndexOutOfRangeException, and a second word
            // that is not a number throws FormatException.
            List<int> SlotNumbers = new List<int>();

            foreach (Node NodeListEntry in NodeList)
            {
                string word = NodeListEntry[0].ToString();
                string[] parts = word.Split(' ');
                string part2 = parts[1];
                int Slot = Convert.ToInt16(part2);
                SlotNumbers.Add(Slot);
            }

            // Slots 2 and 5 give "Slots 2,5", a single slot 4 gives "Slot 4", and an empty
            // NodeList leaves "Slot ".
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";

            labelSlot.Text += String.Join(",", SlotNumbers.ToArray());

            // RefreshGrid fills cells by index in the order these columns are added: 0 point, 1 %
            // output, 2 direction, 3 algorithm, 4 output function, 5 output type, 6 mapping
            // status. Reordering them shifts every index.
            TreeListColumn columnTreePoint = new TreeListColumn("treePoint");
            columnTreePoint.Width = 170;
            columnTreePoint.Caption = "Device | Point";

            TreeListColumn columnTreeValue = new TreeListColumn("treeValue");
            columnTreeValue.Width = 50;
            columnTreeValue.Caption = "% Output";
            
            TreeListColumn columnTreeDirection = new TreeListColumn("treeDirection");
            columnTreeDirection.Width = 90;
            columnTreeDirection.Caption = "Direction";

            TreeListColumn columnTreeAlgo = new TreeListColumn("treeAlgo");
            columnTreeAlgo.Width = 100;
            columnTreeAlgo.Caption = "Algorithm";

            TreeListColumn columnTreeFunction = new TreeListColumn("treeFunction");
            columnTreeFunction.Width = 140;
            columnTreeFunction.Caption = "Output Function";

            TreeListColumn columnTreeType = new TreeListColumn("treeType");
            columnTreeType.Width = 105;
            columnTreeType.Caption = "Output Type";

            TreeListColumn columnTreeStatus = new TreeListColumn("treeStatus");
            columnTreeStatus.Width = 160;
            columnTreeStatus.Caption = "Mapping Status";

            BrowserGrid.Columns.Add(columnTreePoint);
            BrowserGrid.Columns.Add(columnTreeValue);
            BrowserGrid.Columns.Add(columnTreeDirection);
            BrowserGrid.Columns.Add(columnTreeAlgo);
            BrowserGrid.Columns.Add(columnTreeFunction);
            BrowserGrid.Columns.Add(columnTreeType);
            BrowserGrid.Columns.Add(columnTreeStatus);

            // Keeps only member 8 of classes 61, 62, 64, 63 and 6. ListedDevices and ListedClasses
            // give each device and class info one node. DevNode and ClassNode hold the latest
            // created nodes, so the following points of that class attach under them.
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
                                (cdc.ClassId == 62 && mdc.MemberId == 8) ||
                                (cdc.ClassId == 64 && mdc.MemberId == 8) ||
                                (cdc.ClassId == 63 && mdc.MemberId == 8) ||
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
                                // Column 1 shows the value to two decimals, e.g. 40 as "40.00",
                                // and RefreshGrid rewrites it on every refresh. The Tag keeps the
                                // MemberDataClass that every later handler reads.
                                MemberNode[1] = mdc.Value.Float.ToString("F2");
                                MemberNode.Tag = mdc;
                            }


                        }
                    }
                }
            }

            foreach (Node Device in BrowserGrid.Nodes)
            {
                // Expands each device node and everything under it, so all points show at once.
                Device.ExpandAll();
            }

            HighlightSelected();
            PollLiveData();
        }

        /// <summary>
        /// Only the unenroll item is handled, and it acts on every selected node.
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
        /// Fills the mapping fields from the focused point. Device and class nodes fail the
        /// MemberDataClass cast and are ignored.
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

            // Only fields whose text changes turn LightYellow. The save handlers here set them
            // back to White.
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
        /// Builds one id list per device node and asks for the AsString attribute of each id. The
        /// list holds the displayed member plus members 5, 2, 1 and 20 of the same instance when
        /// present.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass Dev = null;
            Cmi CommIds;
            List<AttributeId> Attributes = new List<AttributeId>();
            Attributes.Add(AttributeId.AsString);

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
                        if (DataMember.ParentClassInstance.FindMember(5) != null)
                        {
                            // Members 5, 2, 1 and 20 feed the Output Function, Algorithm,
                            // Direction and Output Type columns in RefreshGrid.
                            CommIds = new Cmi();
                            CommIds.ClassId = DataMember.ClassId;
                            CommIds.MemberId = 5;
                            CommIds.InstanceId = DataMember.Instance;
                            Ids.Add(CommIds);
                        }

                        if (DataMember.ParentClassInstance.FindMember(2) != null)
                        {
                            CommIds = new Cmi();
                            CommIds.ClassId = DataMember.ClassId;
                            CommIds.MemberId = 2;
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

                        if (DataMember.ParentClassInstance.FindMember(20) != null)
                        {
                            CommIds = new Cmi();
                            CommIds.ClassId = DataMember.ClassId;
                            CommIds.MemberId = 20;
                            CommIds.InstanceId = DataMember.Instance;
                            Ids.Add(CommIds);
                        }


                        if (Ids.Count > 30)
                        {
                            // Sends the list once it passes 30 ids. A point adds at most five ids,
                            // so a batch holds at most 35: a list at 30 grows to 35 before this
                            // check sends it.
                            Dev.ReadRandom(Ids, Attributes, new Callback(ResponseHandler));
                            Ids = new List<Cmi>();//Reset the list
                        }

                    }
                }

                //Make sure we finish off the cycle.
                if (Ids.Count > 0)
                {
                    // Sends the remainder before the next device node, so each ReadRandom goes to
                    // the device that owns every id in it.
                    Dev.ReadRandom(Ids, Attributes, new Callback(ResponseHandler));
                    Ids = new List<Cmi>();//Reset the list
                }

            }
        }

        private void ResponseHandler(EZZone.Watbus.Transaction Trans)
        {
            //Do nothing... we don't care about the response as we're going to update all values when we poll the live data.
        }

        /// <summary>
        /// Makes four passes over every instance of class 194 on RmzDevice, each with its own
        /// member triple. A triple's first member must be nonzero, and its second and third must
        /// equal the point's zone and instance. Each instance of class 194 is read for all twelve
        /// of these members. The passes run in a fixed order, so the text lists matches by pass,
        /// not by slot number.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            string Mapped = "";
            int MappedCount = 0;
            ClassInfoClass ClassInfo = RmzDevice.FindClass(194);

            // First pass uses members 56, 57 and 58. A match adds "SlotN " with a trailing space.
            foreach (ClassDataClass ClassData in ClassInfo.ClassData)
            {
                byte ConfigVal = ClassData.FindMember(56).Value.Byte;
                byte MappedZone = ClassData.FindMember(57).Value.Byte;
                byte MappedInstance = ClassData.FindMember(58).Value.Byte;

                if (ConfigVal > 0)
                {
                    if ((MappedZone == Zone) &&
                        (MappedInstance == Instance))
                    {
                        Mapped += "Slot" + ClassData.Instance.ToString() + " ";
                        MappedCount++;
                    }
                }
            }

            // Second pass uses members 21, 22 and 23. A match adds "SlotN (Heat DO)" with no
            // trailing space.
            foreach (ClassDataClass ClassData in ClassInfo.ClassData)
            {
                byte ConfigVal = ClassData.FindMember(21).Value.Byte;
                byte MappedZone = ClassData.FindMember(22).Value.Byte;
                byte MappedInstance = ClassData.FindMember(23).Value.Byte;

                if (ConfigVal > 0)
                {
                    if ((MappedZone == Zone) &&
                        (MappedInstance == Instance))
                    {
                        Mapped += "Slot" + ClassData.Instance.ToString() + " (Heat DO)";
                        MappedCount++;
                    }
                }
            }

            // Third pass uses members 43, 44 and 45 and labels a match "(Alarm1)".
            foreach (ClassDataClass ClassData in ClassInfo.ClassData)
            {
                byte ConfigVal = ClassData.FindMember(43).Value.Byte;
                byte MappedZone = ClassData.FindMember(44).Value.Byte;
                byte MappedInstance = ClassData.FindMember(45).Value.Byte;

                if (ConfigVal > 0)
                {
                    if ((MappedZone == Zone) &&
                        (MappedInstance == Instance))
                    {
                        Mapped += "Slot" + ClassData.Instance.ToString() + " (Alarm1)";
                        MappedCount++;
                    }
                }
            }

            // Fourth pass uses members 46, 47 and 48 and labels a match "(Alarm2)".
            foreach (ClassDataClass ClassData in ClassInfo.ClassData)
            {
                byte ConfigVal = ClassData.FindMember(46).Value.Byte;
                byte MappedZone = ClassData.FindMember(47).Value.Byte;
                byte MappedInstance = ClassData.FindMember(48).Value.Byte;

                if (ConfigVal > 0)
                {
                    if ((MappedZone == Zone) &&
                        (MappedInstance == Instance))
                    {
                        Mapped += "Slot" + ClassData.Instance.ToString() + " (Alarm2)";
                        MappedCount++;
                    }
                }
            }

            // MappedCount counts matches across all four passes. Example: slot 2 matching in the
            // first pass and slot 5 in the third give "Slot2 Slot5 (Alarm1)" with a count of 2, so
            // the method returns "!Slot2 Slot5 (Alarm1)". A single match is returned without the
            // prefix.
            if (MappedCount > 1)
                Mapped = "!" + Mapped;

            return Mapped;
        }

        /// <summary>
        /// Rewrites every point row from its MemberDataClass. The name, current value and mapping
        /// status are always written. Columns 2 to 5 are written only when the instance has members
        /// 1, 2, 5 and 20.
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
                        // The value is written on every refresh, so this column tracks the latest
                        // value the member object holds.
                        Member[1] = DataMember.Value.Float.ToString("F2");

                        member = DataMember.ParentClassInstance.FindMember(1);
                        if (member != null)
                        {
                            Member[2] = member.Value.EnumString;
                        }

                        member = DataMember.ParentClassInstance.FindMember(2);
                        if (member != null)
                        {
                            Member[3] = member.Value.EnumString;
                        }

                        member = DataMember.ParentClassInstance.FindMember(5);
                        if (member != null)
                        {
                            Member[4] = member.Value.EnumString;
                        }

                        member = DataMember.ParentClassInstance.FindMember(20);
                        if (member != null)
                        {
                            Member[5] = member.Value.EnumString;
                        }

                        string strMapped = FindMappedSlots(DataMember.Device.DeviceInfo.Zone, DataMember.Instance);

                        ////Is it already mapped?
                        if (strMapped != "")
                        {
                            // The "!" comes only from FindMappedSlots' prefix for two or more
                            // matches. Such a point shows, e.g., "OverMapped !Slot2 Slot5
                            // (Alarm1)", while a single match shows "Mapped Slot2 ".
                            if(strMapped.Contains("!"))
                            {
                                Member[6] = "OverMapped " + strMapped;
                            }
                            else
                                Member[6] = "Mapped " + strMapped;
                        }
                        else
                        {
                            Member[6] = "Available";
                        }
                    }
                }
            }
            BrowserGrid.Refresh();
        }


        /// <summary>
        /// For each selected point, sends one WriteRandom to the point's own device on its class
        /// and instance. It sets member 5 to 62 as Float, member 12 to 0 as Byte and member 6 to 1
        /// as Byte. Nodes without a MemberDataClass tag are skipped.
        /// </summary>
        private void UnenrollOutput(NodesSelection Nodes)
        {
            foreach (Node SelectedNode in Nodes)
            {
                WatbusAttributes Att;
                // A new list for each node keeps each WriteRandom limited to that node's three
                // writes.
                List<WatbusAttributes> Atts = new List<WatbusAttributes>();
                MemberDataClass DataMember = SelectedNode.Tag as MemberDataClass;
                if (DataMember == null)
                    continue;
                DeviceClass Dev = DataMember.Device;

                Att = new WatbusAttributes();
                Att.ClassId = DataMember.ClassId;
                Att.Instance = DataMember.Instance;
                Att.Representation = DataRepresentation.Float;
                Att.MemberId = 5;
                Att.ValueAsLong = 62;
                Atts.Add(Att);


                Att = new WatbusAttributes();
                Att.ClassId = DataMember.ClassId;
                Att.Instance = DataMember.Instance;
                Att.Representation = DataRepresentation.Byte;
                Att.MemberId = 12;
                Att.ValueAsLong = 0;
                Atts.Add(Att);

                Att = new WatbusAttributes();
                Att.ClassId = DataMember.ClassId;
                Att.Instance = DataMember.Instance;
                Att.Representation = DataRepresentation.Byte;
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
        /// Saves the mapping through the base handler and clears the double-click highlights.
        /// </summary>
        private void RmzHeatDigMappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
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
            // Saves the mapping and then the settings, clears the highlights and closes the form.
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
            this.Close();
        }
    }
}
