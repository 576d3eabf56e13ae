/*
 * Lists the digital output points of the connected devices in a tree grid, polls their live values
 * in batched reads, shows which slots of the RMZ device point at each output, and lets the user
 * unenroll outputs or copy one output's zone and instance into the mapping fields. BuildBrowser
 * builds the columns and a three-level tree of device, class and class instance, and tags each
 * leaf with its MemberDataClass. PollLiveData, RefreshGrid and UnenrollOutput all rely on that
 * three-level shape and on those leaf tags. BuildBrowser therefore has to run before any polling
 * or refresh. The save buttons call the handlers inherited from RmzMappingForm and then clear the
 * yellow edit highlights.
 */
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using System.Drawing;
using System;
using System.Collections.Generic;
using CommonTools;

namespace Talvevan.Mapping
{
    public class RmzAlarm2MappingForm : RmzMappingForm
    {
        /// <summary>
        /// Sets up the panels, event handlers, columns and tree, then starts the first poll. Each
        /// call subscribes the button and grid handlers again, so a second call would run every
        /// save twice per click.
        /// </summary>
        public void BuildBrowser()
        {

            // Moves the digital output panel into the settings area and hides the limit, sensor,
            // analog output and CT panels, so only digital output settings are shown.
            panelDigitalOutputs.Parent = this.panelSettings;
            panelLimitSettings.Visible = false;
            panelSensorSettings.Visible = false;
            panelAnalogOutputs.Visible = false;
            panelCtSettings.Visible = false;
            RefreshSelectedDeviceName();

            buttonSaveMapping.Click += new EventHandler(RmzAlarm2MappingForm_SaveMapping_Click);
            buttonSaveSettings.Click += new EventHandler(RmzAlarm2MappingForm_SaveSettings_Click);
            buttonSaveSettingsToAll.Click += new EventHandler(RmzAlarm2MappingForm_SaveAllSettings_Click);
            buttonSaveEverything.Click += new EventHandler(RmzAlarm2MappingForm_SaveEverything_Click);

            // The menu has a single item, and RightClickOptions_ItemClicked matches it by its
            // text, so this string must stay equal to the case label there.
            ContextMenuStrip RightClickOptions = new ContextMenuStrip();
            RightClickOptions.Items.Add("Unenroll Output from RMZ");
            RightClickOptions.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);
            BrowserGrid.Click += new System.EventHandler(this.BrowserGrid_Click);
            BrowserGrid.DoubleClick += new System.EventHandler(this.BrowserGrid_DoubleClick);

            // treeListViewBrowser
            this.BrowserGrid.Location = new System.Drawing.Point(1, 1);
            this.BrowserGrid.Name = "treeListViewBrowser";
            this.BrowserGrid.Size = new System.Drawing.Size(800, 400);
            this.BrowserGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BrowserGrid.TabIndex = 2;
            this.BrowserGrid.ContextMenuStrip = RightClickOptions;

            List<int> Slots = new List<int>();
            foreach (Node IONode in NodeList)
            {
                // Takes the second space-separated word of each node's first cell as the slot
                // number; a name like "X 3" gives "3" and slot 3. A name without a space or with a
                // non-numeric second word makes the split or Convert.ToInt16 throw.
                string NodeName = IONode[0].ToString();
                string Slot = NodeName.Split(new char[] { ' ' })[1];

                int SlotNum = Convert.ToInt16(Slot);
                Slots.Add(SlotNum);
            }
            // The label is plural only when more than one node is listed.
            if (NodeList.Count > 1)
                labelSlot.Text = "Slots ";
            else
                labelSlot.Text = "Slot ";

            // With slots 2 and 5 this gives "Slots 2,5".
            labelSlot.Text += String.Join<int>(",", Slots.ToArray());


            // The order in which these columns are added fixes the cell indexes used by
            // RefreshGrid: 0 point name, 1 value, 2 member 1, 3 member 2, 4 member 5, 5 member 20,
            // 6 mapping status.
            TreeListColumn Device = new TreeListColumn("treePoint");
            Device.Width = 170;
            Device.Caption = "Device | Point";

            TreeListColumn Output = new TreeListColumn("treeValue");
            Output.Width = 50;
            Output.Caption = "% Output";

            TreeListColumn Deviation = new TreeListColumn("treeDirection");
            Deviation.Width = 90;
            Deviation.Caption = "Direction";

            TreeListColumn Algorithm = new TreeListColumn("treeAlgo");
            Algorithm.Width = 100;
            Algorithm.Caption = "Algorithm";

            TreeListColumn OutputFunction = new TreeListColumn("treeFunction");
            OutputFunction.Width = 110;
            OutputFunction.Caption = "Output Function";

            TreeListColumn Type = new TreeListColumn("treeType");
            Type.Width = 75;
            Type.Caption = "Output Type";

            TreeListColumn Mapped = new TreeListColumn("treeStatus");
            Mapped.Width = 160;
            Mapped.Caption = "Mapping Status";

            this.BrowserGrid.Columns.Add(Device);
            this.BrowserGrid.Columns.Add(Output);
            this.BrowserGrid.Columns.Add(Deviation);
            this.BrowserGrid.Columns.Add(Algorithm);
            this.BrowserGrid.Columns.Add(OutputFunction);
            this.BrowserGrid.Columns.Add(Type);
            this.BrowserGrid.Columns.Add(Mapped);

            // Walks device, class, class instance and member, and keeps only member 8 of the
            // listed class ids as a digital output point.
            foreach (DeviceClass Device1 in Devices)
            {
                foreach (ClassInfoClass ClassInfo in Device1.ClassesInfo)
                {
                    foreach (ClassDataClass ClassData in ClassInfo.ClassData)
                    {
                        foreach (MemberDataClass MData in ClassData.MemberData)
                        {

                            if (((ClassData.ClassId == 61) && (MData.MemberId == 8)) ||      // Digital Outputs are in different classes depending on the hardware version
                                ((ClassData.ClassId == 62) && (MData.MemberId == 8)) ||      // Digital Outputs are in different classes depending on the hardware version
                                ((ClassData.ClassId == 64) && (MData.MemberId == 8)) ||      // Digital Outputs are in different classes depending on the hardware version
                                ((ClassData.ClassId == 63) && (MData.MemberId == 8)) ||      // Digital Outputs are in different classes depending on the hardware version
                                ((ClassData.ClassId == 6) && (MData.MemberId == 8)))        // Digital Outputs are in different classes depending on the hardware version
                            {
                                // DevNode and ClassNode are fields that keep their value across
                                // iterations. A device or class node is created only the first
                                // time it matches, and later matches of the same device or class
                                // are appended under the node created last. This works because the
                                // loops visit each device's classes together.
                                if (ListedDevices.Contains(Device1) == false)
                                {
                                    ListedDevices.Add(Device1);
                                    DevNode = BrowserGrid.Nodes.Add(Device1.DeviceInfo.ModelNumber + "    Zone " + Device1.DeviceInfo.Zone);
                                    DevNode.Tag = Device1;
                                }

                                if (ListedClasses.Contains(ClassInfo) == false)
                                {
                                    ListedClasses.Add(ClassInfo);
                                    ClassNode = DevNode.Nodes.Add(ClassInfo.Name);
                                    ClassNode.Tag = ClassInfo;
                                }

                                // Each leaf is named after its class instance and shows the member
                                // value with two decimals, so 12.5 shows as "12.50". Its
                                // MemberDataClass tag is what the double-click, poll, refresh and
                                // unenroll code read back.
                                Node Node = ClassNode.Nodes.Add(MData.ParentClassInstance.Name);
                                Node[1] = MData.Value.Float.ToString("F2");
                                Node.Tag = MData;

                            }
                        }
                    }
                }
            }
            foreach (Node N in BrowserGrid.Nodes)
            {
                N.ExpandAll();
            }
            // Highlights the selection and issues the first live read once the tree is complete.
            HighlightSelected();
            PollLiveData();

        }

        void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "Unenroll Output from RMZ":
                    // Passes the whole current selection. UnenrollOutput skips nodes that are not
                    // output leaves.
                    UnenrollOutput(BrowserGrid.NodesSelection);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Copies the double-clicked output's instance and its device's zone into the mapping
        /// fields and sets the bus to "1 Backplane". Only fields whose text changes turn light
        /// yellow, and the save handlers set them back to white.
        /// </summary>
        void BrowserGrid_DoubleClick(object sender, EventArgs e)
        {
            TreeListView Browser = sender as TreeListView;
            Node N = Browser.FocusedNode;

            if (N == null || N.Tag == null)
                return;

            MemberDataClass MData = N.Tag as MemberDataClass;

            if (MData == null)
                return;

            if (comboBoxBus.Text != "1 Backplane")
            {
                comboBoxBus.Text = "1 Backplane";
                comboBoxBus.BackColor = Color.LightYellow;
            }
            if (textBoxInstance.Text != MData.Instance.ToString())
            {
                textBoxInstance.Text = MData.Instance.ToString();
                textBoxInstance.BackColor = Color.LightYellow;
            }

            if (textBoxZone.Text != MData.Device.DeviceInfo.Zone.ToString())
            {
                textBoxZone.Text = MData.Device.DeviceInfo.Zone.ToString();
                textBoxZone.BackColor = Color.LightYellow;
            }
        }

        /// <summary>
        /// Walks the three-level tree and, for every output leaf, queues a read of the leaf member
        /// plus members 5, 2, 1 and 20 of the same instance where they exist. Only the member value
        /// attribute is requested. Batches go through the device taken from the top-level node's
        /// tag.
        /// </summary>
        protected override void PollLiveData()
        {
            DeviceClass Dev = null;
            Cmi TempCmi;
            List<AttributeId> MyPropertyID = new List<AttributeId>();
            MyPropertyID.Add(AttributeId.MemberValue);
            List<Cmi> MyCmiMethod = new List<Cmi>();

            foreach (Node N in BrowserGrid.Nodes)
            {
                // Dev comes from the top-level node's tag, so every read in this device's batch
                // goes to that device.
                Dev = N.Tag as DeviceClass;

                foreach (Node NC in N.Nodes)
                {
                    foreach (Node NNC in NC.Nodes)
                    {
                        // Every third-level node must carry a MemberDataClass tag, because MData
                        // is used without a null check.
                        MemberDataClass MData = NNC.Tag as MemberDataClass;

                        TempCmi = new Cmi();
                        TempCmi.ClassId = MData.ClassId;
                        TempCmi.MemberId = MData.MemberId;
                        TempCmi.InstanceId = MData.Instance;
                        MyCmiMethod.Add(TempCmi);


                        if (MData.ParentClassInstance.FindMember(5) != null)
                        {
                            TempCmi = new Cmi();
                            TempCmi.ClassId = MData.ClassId;
                            TempCmi.MemberId = 5;
                            TempCmi.InstanceId = MData.Instance;
                            MyCmiMethod.Add(TempCmi);
                        }

                        if (MData.ParentClassInstance.FindMember(2) != null)
                        {
                            TempCmi = new Cmi();
                            TempCmi.ClassId = MData.ClassId;
                            TempCmi.MemberId = 2;
                            TempCmi.InstanceId = MData.Instance;
                            MyCmiMethod.Add(TempCmi);
                        }

                        if (MData.ParentClassInstance.FindMember(1) != null)
                        {
                            TempCmi = new Cmi();
                            TempCmi.ClassId = MData.ClassId;
                            TempCmi.MemberId = 1;
                            TempCmi.InstanceId = MData.Instance;
                            MyCmiMethod.Add(TempCmi);
                        }

                        if (MData.ParentClassInstance.FindMember(20) != null)
                        {
                            TempCmi = new Cmi();
                            TempCmi.ClassId = MData.ClassId;
                            TempCmi.MemberId = 20;
                            TempCmi.InstanceId = MData.Instance;
                            MyCmiMethod.Add(TempCmi);
                        }

                        // A leaf adds at most five entries, so a batch is sent once it passes 30
                        // and holds at most 35 entries.
                        if (MyCmiMethod.Count > 30) //Using these masks to do batch reads allow for any number of attributes to be read at once
                        {
                            Dev.ReadRandom(MyCmiMethod, MyPropertyID, ResponseHandler);
                            MyCmiMethod = new List<Cmi>();
                        }
                    }
                }

                // Sends whatever is left for this device before moving to the next one, so one
                // batch never mixes devices.
                if (MyCmiMethod.Count > 0) //Using these masks to do batch reads allow for any number of attributes to be read at once
                {
                    Dev.ReadRandom(MyCmiMethod, MyPropertyID, ResponseHandler);
                    MyCmiMethod = new List<Cmi>();
                }
            }
        }

        /// <summary>
        /// Takes no action on completed poll transactions.
        /// </summary>
        void ResponseHandler(Transaction Trans)
        {
        }

        /// <summary>
        /// Builds a text list of every slot of the RMZ device whose output routing points at the
        /// given zone and instance. It checks four member triples of function, zone and instance in
        /// each class 194 instance: 56-58, 21-23, 43-45 and 46-48. Every instance must have all
        /// twelve members, because the FindMember results are used without null checks.
        /// </summary>
        private string FindMappedSlots(byte Zone, byte Instance)
        {
            string Mappings = "";
            int Found = 0;

            ClassInfoClass DigitalOutputs = RmzDevice.FindClass(194); // at the moment only digtial outputs supported

            foreach (ClassDataClass DO in DigitalOutputs.ClassData)
            {
                ClassDataClass ClassInstance = DO;

                byte FunctionType = ClassInstance.FindMember(56).Value.Byte;
                byte OutZone = ClassInstance.FindMember(57).Value.Byte;
                byte OutInstance = ClassInstance.FindMember(58).Value.Byte;

                // An instance whose function byte is zero is skipped whatever its zone and
                // instance hold.
                if (FunctionType != 0)
                {
                    if ((OutZone == Zone) && (OutInstance == Instance))
                    {
                        // Only this first group adds a trailing space. The labels from the other
                        // groups are appended directly after it.
                        Mappings += "Slot" + ClassInstance.Instance.ToString() + " ";
                        Found++;
                    }
                }
            }

            // The second pass reads the triple that is labelled as a heat digital output.
            foreach (ClassDataClass AO in DigitalOutputs.ClassData)
            {
                ClassDataClass ClassInstance = AO;

                byte FunctionType = ClassInstance.FindMember(21).Value.Byte;
                byte OutZone = ClassInstance.FindMember(22).Value.Byte;
                byte OutInstance = ClassInstance.FindMember(23).Value.Byte;

                if (FunctionType != 0)
                {
                    if ((OutZone == Zone) && (OutInstance == Instance))
                    {
                        Mappings += "Slot" + ClassInstance.Instance.ToString() + " (Heat DO)";
                        Found++;
                    }
                }
            }

            // The third and fourth passes read the triples labelled Alarm1 and Alarm2.
            foreach (ClassDataClass AO in DigitalOutputs.ClassData)
            {
                ClassDataClass ClassInstance = AO;

                byte FunctionType = ClassInstance.FindMember(43).Value.Byte;
                byte OutZone = ClassInstance.FindMember(44).Value.Byte;
                byte OutInstance = ClassInstance.FindMember(45).Value.Byte;

                if (FunctionType != 0)
                {
                    if ((OutZone == Zone) && (OutInstance == Instance))
                    {
                        Mappings += "Slot" + ClassInstance.Instance.ToString() + " (Alarm1)";
                        Found++;
                    }
                }
            }

            foreach (ClassDataClass AO in DigitalOutputs.ClassData)
            {
                ClassDataClass ClassInstance = AO;

                byte FunctionType = ClassInstance.FindMember(46).Value.Byte;
                byte OutZone = ClassInstance.FindMember(47).Value.Byte;
                byte OutInstance = ClassInstance.FindMember(48).Value.Byte;

                if (FunctionType != 0)
                {
                    if ((OutZone == Zone) && (OutInstance == Instance))
                    {
                        Mappings += "Slot" + ClassInstance.Instance.ToString() + " (Alarm2)";
                        Found++;
                    }
                }
            }
            // If instance 2 matches on members 56-58 and instance 4 on 43-45, the text is "Slot2
            // Slot4 (Alarm1)". Found is 2, so the result becomes "!Slot2 Slot4 (Alarm1)". No match
            // returns an empty string.
            if (Found > 1)
                Mappings = "!" + Mappings;

            return Mappings;
        }

        /// <summary>
        /// Rewrites every leaf's cells from its member objects and recomputes its mapping status.
        /// FindMappedSlots rescans class 194 for each leaf.
        /// </summary>
        protected override void RefreshGrid()
        {

            MemberDataClass MData;
            MemberDataClass Member;

            foreach (Node N in BrowserGrid.Nodes)
            {
                foreach (Node NC in N.Nodes)
                {
                    foreach (Node NNC in NC.Nodes)
                    {
                        MData = NNC.Tag as MemberDataClass;

                        NNC[0] = MData.ParentClassInstance.Name;
                        NNC[1] = MData.Value.Float.ToString("F2");

                        // If an optional member is missing, its cell keeps whatever text it held
                        // before.
                        Member = MData.ParentClassInstance.FindMember(1);
                        if (Member != null)
                            NNC[2] = Member.Value.EnumString;

                        Member = MData.ParentClassInstance.FindMember(2);
                        if (Member != null)
                            NNC[3] = Member.Value.EnumString;

                        Member = MData.ParentClassInstance.FindMember(5);
                        if (Member != null)
                            NNC[4] = Member.Value.EnumString;

                        Member = MData.ParentClassInstance.FindMember(20);
                        if (Member != null)
                            NNC[5] = Member.Value.EnumString;

                        string Mapped = "";
                        Mapped = FindMappedSlots(MData.Device.DeviceInfo.Zone, MData.Instance);

                        if (Mapped != "")
                        {
                            // The "!" only appears as the prefix FindMappedSlots adds for more
                            // than one match, so this tells an output with several slots apart
                            // from one with a single slot.
                            if (Mapped.Contains("!"))
                                NNC[6] = "OverMapped " + Mapped;
                            else
                                NNC[6] = "Mapped " + Mapped;
                        }
                        else
                            NNC[6] = "Available";

                    }
                }
            }

            // Repaints the grid so the changed cell texts are shown.
            this.BrowserGrid.Refresh();

        }



        /// <summary>
        /// For each selected output leaf, sends one WriteRandom to that leaf's own device with
        /// three writes to its class and instance: a mailbox action of 62 on member 5, byte 0 on
        /// member 12 and byte 1 on member 6. Device and class nodes are skipped because their tags
        /// are not MemberDataClass.
        /// </summary>
        private void UnenrollOutput(NodesSelection Nodes)
        {
            foreach (Node N in Nodes)
            {
                // A new list is built for each node, so each output gets its own write request.
                List<WatbusAttributes> MyPropertyID = new List<WatbusAttributes>();

                MemberDataClass MData = N.Tag as MemberDataClass;
                if (MData == null)
                    continue;
                DeviceClass Dev = MData.Device;

                WatbusAttributes S = new WatbusAttributes();
                S.ClassId = (int)MData.ClassId;
                S.Instance = (int)MData.Instance;
                S.Representation = DataRepresentation.MailboxAction;
                S.MemberId = 5;
                S.ValueAsLong = 62;
                MyPropertyID.Add(S);

                S = new WatbusAttributes();
                S.ClassId = (int)MData.ClassId;
                S.Instance = (int)MData.Instance;
                S.Representation = DataRepresentation.TalvevanU8;
                S.MemberId = 12;
                S.ValueAsLong = 0;
                MyPropertyID.Add(S);


                S = new WatbusAttributes();
                S.ClassId = (int)MData.ClassId;
                S.Instance = (int)MData.Instance;
                S.Representation = DataRepresentation.TalvevanU8;
                S.MemberId = 6;
                S.ValueAsLong = 1;
                MyPropertyID.Add(S);

                Dev.WriteRandom(MyPropertyID);

            }

        }

        void BrowserGrid_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Saves the mapping through the inherited handler, then clears the yellow highlights that
        /// the double-click handler set.
        /// </summary>
        void RmzAlarm2MappingForm_SaveMapping_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
        }
        /// <summary>
        /// Only forwards to the inherited handler and leaves the highlight colours as they are.
        /// </summary>
        void RmzAlarm2MappingForm_SaveSettings_Click(object sender, EventArgs e)
        {
            buttonSaveSettings_Click(sender, e);

        }
        void RmzAlarm2MappingForm_SaveAllSettings_Click(object sender, EventArgs e)
        {
            buttonSaveAllSettings_Click(sender, e);

        }

        /// <summary>
        /// Saves the mapping and then the settings, in that order, resets the highlights and closes
        /// the form. It does not call the save-to-all handler.
        /// </summary>
        void RmzAlarm2MappingForm_SaveEverything_Click(object sender, EventArgs e)
        {
            buttonSaveMapping_Click(sender, e);
            buttonSaveSettings_Click(sender, e);
            comboBoxBus.BackColor = Color.White;
            textBoxInstance.BackColor = Color.White;
            textBoxZone.BackColor = Color.White;
            this.Close();
        }
    }
}
