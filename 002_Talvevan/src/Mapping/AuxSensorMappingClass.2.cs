using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using CommonTools;

namespace Talvevan.Mapping
{
   class AuxSensorMappingClass
   {
      // External objects
      public Control ParentControl;
      public TreeListView TreeGrid;
      public List<DeviceClass> Devices;
      public DeviceClass RmzDevice;
      public List<ClassDataClass> All4000Classes;
      public List<ClassDataClass> All2000Classes;
      public List<ClassDataClass> All4001Classes;

      // Local objects
      public int PollIndex = 0;
      public int StartAtSlot = 0;
      public Timer Refresher;

      // Contructors
      public AuxSensorMappingClass( Panel Parent)
      {
         // A Windows Forms timer ticks on the UI thread and cannot fire before the message loop
         // runs, so the grid built below exists by the first tick. Ticks do nothing while the grid
         // is hidden or Devices is unset.
         Refresher = new Timer();
         Refresher.Interval = 500;
         Refresher.Tick += new EventHandler(Refresher_Tick);
         Refresher.Enabled = true;

         ParentControl = Parent;
         BuildGrid();        
      }

      public AuxSensorMappingClass( Panel Parent, List<DeviceClass> DevicesList) : this( Parent )
      {
         Devices = DevicesList;
      }

      // Methods
      void Refresher_Tick(object sender, EventArgs e)
      {
         // If this form isn't currently being viewed, then stop
         if( TreeGrid.Visible == false ) return;

         // Get the list of devices, and stop if we don't have one
         if( Devices == null ) return;
         
         // Find the RMZ device in the device list, since we only edit RMZ's
         if( RmzDevice == null ) RmzDevice = Devices.Find( D => D.DeviceInfo.ModelNumber.Contains("RMZ") );
         else if( RmzDevice == null ) return;
         else
         {
            // Find the master lists of slots in this list of devices, and stop if we don't have them.
            ClassInfoClass C4000Info;
            // This block runs only on ticks after the one that found RmzDevice. Each list is
            // looked up once and kept. A missing or empty class ends the tick, and the lookups
            // still pending are retried on the next tick.
            if( All4000Classes == null )
            {
               C4000Info = RmzDevice.ClassesInfo.Find( C => C.ClassId == 0xC2 );
               if( C4000Info == null || C4000Info.ClassData.Count == 0 ) return;
               All4000Classes = C4000Info.ClassData;
            }

            ClassInfoClass C4001Info;
            if( All4001Classes == null )
            {
               C4001Info = RmzDevice.ClassesInfo.Find( C => C.ClassId == 0xC3 );
               if( C4001Info == null || C4001Info.ClassData.Count == 0 ) return;
               All4001Classes = C4001Info.ClassData;
            }

            ClassInfoClass C2000Info;
            if( All2000Classes == null )
            {
               C2000Info = RmzDevice.ClassesInfo.Find( C => C.ClassId == 0xC0 );
               if( C2000Info == null || C2000Info.ClassData.Count == 0 ) return;
               All2000Classes = C2000Info.ClassData;
            }

            // If our devices has changed since we last built the list, then we need to change the slot count.
            if( TreeGrid.Nodes.Count < All4000Classes.Count ) BuildSlots();
            else
            {
               // First refresh the grid in case the data has changed
               try { RefreshGrid(); }
               catch { }
            }

            // Get fresh data for the main groups of settings
            GetFreshData();
         }
      }

      void BuildGrid()
      {
         // Create the contextmenu for the tree
         TreeGrid = new TreeListView();
         TreeGrid.Tag = this;

         ContextMenuStrip MyMenu = new ContextMenuStrip();
         MyMenu.Items.Add("Do This Thing");

         TreeGrid.DoubleClick += TreeGrid_DoubleClick;
         TreeGrid.Location = new System.Drawing.Point(1, 1);
         TreeGrid.Name = "treeListViewAuxSensorLoop";
         TreeGrid.Size = new System.Drawing.Size(800, 400);
         TreeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         TreeGrid.TabIndex = 2;
         TreeGrid.Parent = ParentControl;

         // Set up the image list for the tree view and add images.
         TreeGrid.Images = new ImageList();

         // Set up the columns
         TreeListColumn L = new TreeListColumn("treeLoop") { Width = 75, Caption = "Loop" };
         TreeListColumn D = new TreeListColumn("treeDevice") { Width = 130, Caption = "Device" };
         TreeListColumn B = new TreeListColumn("treeBus") { Width = 120, Caption = "Bus" };
         TreeListColumn Z = new TreeListColumn("treeZone") { Width = 40, Caption = "Zone", CellFormat = { TextAlignment = ContentAlignment.MiddleCenter } };
         TreeListColumn I = new TreeListColumn("treeInstance") { Width = 60, Caption = "Instance", CellFormat = { TextAlignment = ContentAlignment.MiddleCenter } };
         TreeListColumn S = new TreeListColumn("treeSensorValue") { Width = 70, Caption = "Reading" };
         TreeListColumn SC = new TreeListColumn("treeSensorType") { Width = 90, Caption = "Sensor Type" };
         TreeListColumn TCT = new TreeListColumn("treeTCType") { Width = 70, Caption = "TC Type" };
         TreeListColumn SH = new TreeListColumn("treeScaleHigh") { Width = 80, Caption = "Scale High" };
         TreeListColumn SL = new TreeListColumn("treeScaleLow") { Width = 80, Caption = "Scale Low" };
         
         // The order of these adds fixes the cell indexes used elsewhere: 0 slot label, 1 device,
         // 2 bus, 3 zone, 4 instance, 5 reading, 6 sensor type, 7 TC type, 8 scale high, 9 scale
         // low.
         TreeGrid.Columns.Add(L);
         TreeGrid.Columns.Add(D);
         TreeGrid.Columns.Add(B);
         TreeGrid.Columns.Add(Z);
         TreeGrid.Columns.Add(I);
         TreeGrid.Columns.Add(S);
         TreeGrid.Columns.Add(SC);
         TreeGrid.Columns.Add(TCT);
         TreeGrid.Columns.Add(SH);
         TreeGrid.Columns.Add(SL);
      }

      void TreeGrid_DoubleClick(object sender, EventArgs e)
      {
         if (TreeGrid.FocusedNode == null) return;
         
         Node N = TreeGrid.FocusedNode;

         // Get instance from slot string
         string s = N[0].ToString().Split(' ')[1];
         // The slot number comes from the label built in BuildSlots. A label without a number
         // after the first space throws here.
         int instance = Int32.Parse(s);

         // Show the edit window
         RmzAuxSensorMappingForm EditForm = new RmzAuxSensorMappingForm();
         EditForm.Devices = Devices;
         EditForm.RmzDevice = RmzDevice;
         EditForm.NodeList = TreeGrid.NodesSelection;

         EditForm.labelConfigurationItem.Text = "Aux Sensor Input";
         EditForm.labelDevice.Text = RmzDevice.DeviceInfo.ModelNumber;
         EditForm.labelSlot.Text = N[0].ToString();
         EditForm.comboBoxBus.Text = N[2].ToString();
         EditForm.textBoxZone.Text = N[3].ToString();
         EditForm.textBoxInstance.Text = N[4].ToString();
         EditForm.comboBoxSensor.Text = N[6].ToString();
         EditForm.comboBoxTcType.Text = N[7].ToString();
         EditForm.textBoxScaleHigh.Text = N[8].ToString();
         EditForm.textBoxScaleLow.Text = N[9].ToString();

         // SelectedNode is the row whose slot number the single-row save handlers write to.
         EditForm.SelectedNode = TreeGrid.FocusedNode;
         EditForm.NodeList = TreeGrid.NodesSelection;
         EditForm.SaveMapping = new RmzMappingForm.ChangesCompleteDelegate(ChangeMappingHandler);
         EditForm.SaveSettings = new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsHandler);
         EditForm.SaveSettingsToAll = new RmzMappingForm.ChangesCompleteDelegate(ChangeSettingsToAllHandler);
         EditForm.SaveEverything = new RmzMappingForm.ChangesCompleteDelegate(ChangeEverythingHandler);
         EditForm.BuildBrowser();

         EditForm.Show();
      }
      
      /// <summary>
      /// Rows are only ever added until the node count matches the 4000 list; none are removed. On
      /// the tick that builds slots, RefreshGrid is not called, so the new rows get values on a
      /// later tick.
      /// </summary>
      public void BuildSlots()
      {
         // Create the grid if it isn't already created
         if( TreeGrid == null ) BuildGrid();

         // Stop if we don't have any data
         if (All4000Classes == null) return;

         // Create the right amount of rows.  
         while (TreeGrid.Nodes.Count < All4000Classes.Count)
         {
            // The label must stay "Slot " plus a number. The double-click and save handlers split
            // it on the space and use the number as the device instance, so "Slot 1" writes to
            // instance 1. Numbering starts at 1 because it is the node count before the add, plus
            // one.
            Node n = TreeGrid.Nodes.Add("Slot " + (TreeGrid.Nodes.Count + 1).ToString());
         }

         // Refresh the values in those rows
         Refresh2000();
         Refresh4000();
         Refresh4001();
      }

      public void RefreshGrid()
      {
         Node n = TreeGrid.Nodes.FirstNode;

         // Node i is paired with the i-th entry of each class list by walking siblings in step.
         // The grid must therefore hold at least as many nodes as each list has entries.
         // BuildSlots sizes the grid from the 4000 list only.
         foreach( ClassDataClass C in All4000Classes )
         {
            byte bus = C.FindMember(59).Value.Byte;

            n[1] = FindDeviceAtZone(bus, C.FindMember(60).Value.Byte);
            n[2] = BusToString(bus);
            n[3] = C.FindMember(60).Value.String;
            n[4] = C.FindMember(61).Value.String;

            n = n.NextSibling;
         }

         n = TreeGrid.Nodes.FirstNode;
         foreach (ClassDataClass C in All2000Classes)
         {
            // The reading is shown with two decimals, so 23.456 becomes "23.46".
            n[5] = C.FindMember(22).Value.Float.ToString("F2");

            n = n.NextSibling;
         }
         n = TreeGrid.Nodes.FirstNode;
         
         foreach (ClassDataClass C in All4001Classes)
         {
            n[6] = SensorToString(C.FindMember(50).Value.Byte);
            n[7] = TcTypeToString(C.FindMember(51).Value.Byte);
            n[8] = C.FindMember(52).Value.String;
            n[9] = C.FindMember(53).Value.String;

            n = n.NextSibling;
         }

         TreeGrid.Refresh();

         // If we were called to start at a certain slot, then do it after we refresh the grid  
         if (StartAtSlot > 0)
         {
            // StartAtSlot is 1-based. The edit window opens once, after a grid refresh so its
            // fields hold current values. Clearing StartAtSlot keeps it from reopening on every
            // tick.
            TreeGrid.FocusedNode = TreeGrid.Nodes[StartAtSlot - 1];
            TreeGrid.NodesSelection.Add(TreeGrid.FocusedNode);
            TreeGrid_DoubleClick(TreeGrid, null);
            StartAtSlot = 0;
         }
      }

      void ChangeMappingHandler(RmzMappingForm EditForm)
      {
         // Get the values from the dialog
         byte NewBus;
         byte NewZone;
         byte NewInstance;
         try
         {
            // The bus text has the "number name" form that BusToString produces, so only the
            // leading number is parsed: "3 Modbus" gives 3. Any parse failure, or a value above
            // 255, returns without writing anything.
            NewBus = Convert.ToByte(EditForm.comboBoxBus.Text.Split(' ')[0]);
            NewZone = Convert.ToByte(EditForm.textBoxZone.Text);
            NewInstance = Convert.ToByte(EditForm.textBoxInstance.Text);
         }
         catch (Exception)
         {
            return;
         }

         // Get the instance of the selected aux sensor
         String s = EditForm.SelectedNode[0].ToString();
         byte AuxSensorInstance = Convert.ToByte(s.Split(' ')[1]);

         // Send the changes
         WatbusAttributes A;
         List<WatbusAttributes> Attributes = new List<WatbusAttributes>();

         A = new WatbusAttributes();
         A.ClassId = 0xC2;
         A.Instance = AuxSensorInstance;
         A.Representation = DataRepresentation.BYTE;
         A.MemberId = 60;
         A.ValueAsLong = NewZone;
         Attributes.Add(A);

         A = new WatbusAttributes();
         A.ClassId = 0xC2;
         A.Instance = AuxSensorInstance;
         A.Representation = DataRepresentation.BYTE;
         A.MemberId = 61;
         A.ValueAsLong = NewInstance;
         Attributes.Add(A);

         A = new WatbusAttributes();
         A.ClassId = 0xC2;
         A.Instance = AuxSensorInstance;
         A.Representation = DataRepresentation.BYTE;
         A.MemberId = 59;
         A.ValueAsLong = NewBus;
         Attributes.Add(A);

         // Zone, instance and bus go out in one request. They use the same member ids that
         // Refresh4000 reads and RefreshGrid shows: 59 bus, 60 zone, 61 instance.
         RmzDevice.WriteRandom( Attributes );
      }

      void ChangeSettingsHandler(RmzMappingForm EditForm)
      {
         // Get the values from the dialog
         byte NewSensor;
         byte NewIType;
         float NewHigh;
         float NewLow;
         try
         {
            // The sensor and TC type texts follow the "number name" form of SensorToString and
            // TcTypeToString, so "1 100Ω RTD" gives 1. Scale values parse with the current
            // culture's number format.
            NewSensor = Convert.ToByte(EditForm.comboBoxSensor.Text.Split(' ')[0]);
            NewIType = Convert.ToByte(EditForm.comboBoxTcType.Text.Split(' ')[0]);
            NewHigh = Convert.ToSingle(EditForm.textBoxScaleHigh.Text);
            NewLow = Convert.ToSingle(EditForm.textBoxScaleLow.Text);
         }
         catch (Exception)
         {
            return;
         }

         // Get the instance of the selected aux sensor
         String s = EditForm.SelectedNode[0].ToString();
         byte AuxSensorInstance = Convert.ToByte(s.Split(' ')[1]);

         // Send the changes
         WriteToSlot(AuxSensorInstance, NewSensor, NewIType, NewHigh, NewLow);
      }

      /// <summary>
      /// Values are parsed once and written to every selected row. A failure part way stops the
      /// loop, but writes already sent for earlier rows stay sent.
      /// </summary>
      void ChangeSettingsToAllHandler(RmzMappingForm EditForm)
      {
         try
         {
            // Get the values from the dialog
            byte NewSensor = Convert.ToByte(EditForm.comboBoxSensor.Text.Split(' ')[0]);
            byte NewIType = Convert.ToByte(EditForm.comboBoxTcType.Text.Split(' ')[0]);
            float NewHigh = Convert.ToSingle(EditForm.textBoxScaleHigh.Text);
            float NewLow = Convert.ToSingle(EditForm.textBoxScaleLow.Text);

            // Get all the selected nodes
            foreach (Node n in TreeGrid.NodesSelection)
            {
               // Get the instance of the selected aux sensor
               String s = n[0].ToString();
               byte AuxSensorInstance = Convert.ToByte(s.Split(' ')[1]);

               // Send the changes
               WriteToSlot(AuxSensorInstance, NewSensor, NewIType, NewHigh, NewLow);
            }
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Both type fields go as bytes and both scale limits as floats. They go in one request, on
      /// the same members 50 to 53 that Refresh4001 reads.
      /// </summary>
      void WriteToSlot(byte SlotInstance, byte SensorType, byte TcType, float ScaleHigh, float ScaleLow)
      {
         // Send the changes
         WatbusAttributes A;
         List<WatbusAttributes> Attributes = new List<WatbusAttributes>();
         
         A = new WatbusAttributes();
         A.ClassId = 0xC3;
         A.Instance = SlotInstance;
         A.Representation = DataRepresentation.BYTE;
         A.MemberId = 50;
         A.ValueAsLong = SensorType;
         Attributes.Add(A);

         A = new WatbusAttributes();
         A.ClassId = 0xC3;
         A.Instance = SlotInstance;
         A.Representation = DataRepresentation.BYTE;
         A.MemberId = 51;
         A.ValueAsLong = TcType;
         Attributes.Add(A);

         A = new WatbusAttributes();
         A.ClassId = 0xC3;
         A.Instance = SlotInstance;
         A.Representation = DataRepresentation.FLOAT;
         A.MemberId = 52;
         A.ValueAsFloat = ScaleHigh;
         Attributes.Add(A);

         A = new WatbusAttributes();
         A.ClassId = 0xC3;
         A.Instance = SlotInstance;
         A.Representation = DataRepresentation.FLOAT;
         A.MemberId = 53;
         A.ValueAsFloat = ScaleLow;
         Attributes.Add(A);

         RmzDevice.WriteRandom( Attributes );
      }

      /// <summary>
      /// Each handler parses its own fields, so settings are still written when the mapping fields
      /// fail to parse, and the other way round. Mapping and settings go out as two separate
      /// requests.
      /// </summary>
      void ChangeEverythingHandler(RmzMappingForm EditForm)
      {
         ChangeMappingHandler(EditForm);
         ChangeSettingsHandler(EditForm);
      }

      /// <summary>
      /// Each name keeps its number first, so text taken from the grid can be parsed back with
      /// Split(' ')[0]. An unknown code such as 7 shows as "7 ???" and still parses.
      /// </summary>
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

      public string ErrorToString(byte Error)
      {
         switch (Error)
         {
         case 0: return "0 None";
         case 1: return "1 Open";
         default: return Error.ToString() + " ???";
         }
      }

      /// <summary>
      /// This is called on every 500 ms tick. The 2000 list is read every tick, while the 4000 and
      /// 4001 lists take turns through PollIndex, so each is read about once a second. Any other
      /// PollIndex value skips both reads this tick and leaves PollIndex at 1.
      /// </summary>
      public void GetFreshData()
      {
         // These can all be in the combopackage
         Refresh2000();

         // These have to be broken up on the 954
         if (PollIndex == 0) Refresh4000();
         else if (PollIndex == 1) Refresh4001();
         else PollIndex = 0;

         PollIndex++;
         if (PollIndex == 2) PollIndex = 0;
      }

      void Refresh2000()
      {
         if (RmzDevice == null) return;

         // Add in my attributes i want
         List<AttributeId> MyAttributes = new List<AttributeId>();

         // Add in the attributes we want from this class
         MyAttributes.Add(AttributeId.MEMBER_DATA);

         // Create a list of CMIs to read at this slot
         List<Cmi> MyCmis = new List<Cmi>();
         Cmi CmiItem;

         foreach (ClassDataClass C in All2000Classes)
         {
            CmiItem = new Cmi
            {
               ClassId = 0xC0,
               MemberId = 22,
               InstanceId = C.Instance
            };
            MyCmis.Add(CmiItem);
         }

         RmzDevice.ReadRandom(MyCmis, MyAttributes, PollComplete);
      }

      void Refresh4000()
      {
         if (RmzDevice == null) return;
         Cmi CmiItem;

         // Add in my attributes i want
         List<AttributeId> MyAttributes = new List<AttributeId>();

         // Add in the attributes we want from this class
         MyAttributes.Add(AttributeId.MEMBER_DATA);

         // Create a list of CMIs to read at this slot
         List<Cmi> MyCmis = new List<Cmi>();

         foreach (ClassDataClass C in All4000Classes)
         {
            // CMI for bus
            CmiItem = new Cmi
            {
               ClassId = 0xC2,
               MemberId = 59,
               InstanceId = C.Instance
            };
            MyCmis.Add(CmiItem);

            // CMI for zone
            CmiItem = new Cmi
            {
               ClassId = 0xC2,
               MemberId = 60,
               InstanceId = C.Instance
            };
            MyCmis.Add(CmiItem);

            // CMI for instance
            CmiItem = new Cmi
            {
               ClassId = 0xC2,
               MemberId = 61,
               InstanceId = C.Instance
            };
            MyCmis.Add(CmiItem);
         
            // If I have more than 30 CMIs, send them and start over
            if (MyCmis.Count > 30)
            {
               // Each slot adds three CMIs before this check, so a request goes out at 33 CMIs,
               // which covers 11 slots. Any leftover is sent after the loop.
               RmzDevice.ReadRandom(MyCmis, MyAttributes, PollComplete);
               MyCmis = new List<Cmi>();
            }
         }

         // Do the rest, if anything
         if (MyCmis.Count > 0) RmzDevice.ReadRandom(MyCmis, MyAttributes, PollComplete);
      }

      void Refresh4001()
      {
         if (RmzDevice == null) return;
         Cmi CmiItem;

         // Add in my attributes i want
         List<AttributeId> MyAttributes = new List<AttributeId>();

         // Add in the attributes we want from this class
         MyAttributes.Add(AttributeId.MEMBER_DATA);

         // Create a list of CMIs to read at this slot
         List<Cmi> MyCmis = new List<Cmi>();
         foreach (ClassDataClass C in All4001Classes)
         {
            // CMI for Sensor Type
            CmiItem = new Cmi
            {
               ClassId = 0xC3,
               MemberId = 50,
               InstanceId = C.Instance
            };
            MyCmis.Add(CmiItem);

            // CMI for IType
            CmiItem = new Cmi
            {
               ClassId = 0xC3,
               MemberId = 51,
               InstanceId = C.Instance
            };
            MyCmis.Add(CmiItem);

            // CMI for Scale High
            CmiItem = new Cmi
            {
               ClassId = 0xC3,
               MemberId = 52,
               InstanceId = C.Instance
            };
            MyCmis.Add(CmiItem);

            // CMI for Scale Low
            CmiItem = new Cmi
            {
               ClassId = 0xC3,
               MemberId = 53,
               InstanceId = C.Instance
            };
            MyCmis.Add(CmiItem);
            
            // If I have more than 30 CMIs, send them and start over
            if (MyCmis.Count > 30)
            {
               // Each slot adds four CMIs, so a request goes out at 32 CMIs, which covers 8 slots.
               RmzDevice.ReadRandom(MyCmis, MyAttributes, PollComplete);
               MyCmis = new List<Cmi>();
            }
         }

         // Do the rest, if anything
         if (MyCmis.Count > 0) RmzDevice.ReadRandom(MyCmis, MyAttributes, PollComplete);
      }


      void PollComplete( Transaction Trans )
      {
      }

      string FindDeviceAtZone(byte Bus, byte Zone)
      {
         // Outputs don't have a bus/zone
         if( Bus == 0 ) return "";

         // Only the zone is matched, not the bus. The first device with that zone is shown, and an
         // empty string when no device has it.
         DeviceClass D = Devices.Find( Dev => Dev.DeviceInfo.Zone == Zone);
         
         if( D == null ) return "";
         else return D.DeviceInfo.ModelNumber;
      }

   }
}
