/*
 * Shows and edits how each heater picks its sensor sources, and keeps a set of logging sensors
 * that are polled one at a time. RefreshGrid lays out one block of rows per heater in Grid,
 * filling each row from Device parameters read with FindParamViaCMI(129, member, heater).
 * WriteGrid goes the other way: it reads the pending choices in the combo and text cells, maps
 * each combo text to a numeric token through the list stored in the cell's Tag, and writes the
 * token back with WriteModelClassMember. The round trip depends on two things. The Item column
 * label chooses the WriteGrid case, and the Location column holds the heater number used as the
 * parameter instance. The constructor loads LoggingSensor from LoggingSensors.txt or builds
 * defaults. PollLoggingSensors then queues one read per call through ReadOneSensor, and
 * ReadSingleSensor stores each reply into the sensor picked by the transaction Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Talvevan;
using Talvevan.Controls;
using Talvevan.Services;
using Talvevan.EZZone.Watbus;


namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Holds no device connection of its own. Grid, Device, ModelPid, MetrologyRef and AllDevices
    /// are set from outside, and the methods return early or throw when the ones they need are null
    /// or short.
    /// </summary>
    public class SourcesClass
    {
        private const byte READ_ONLY = 0xFF;

        public DataGridView Grid;                          // Excel Like View that displays all the ModelPid details.
        public List<ModelPidClass> ModelPid;               // Up to Two Zones Worth of ModwlPid Class Members 
        public List<AtsClass> Ats;                         // Zone 2 and 3 Power Match Monitoring Class Members

        public DeviceClass Device;                         // Pointer to External PGL3 instance in memory PGL Model View is focused on, Display Local Device.
        public MetrologyClass MetrologyRef;                // Pointer to External Metrology Class pointed by PGL Model View

        public List<DeviceClass> AllDevices;               // Pointer to External List of ALL Active Devices in memory currently "Online"
        public TransactionManagerClass TransManagerRef;    // Pointer to External EC-Master Transaction Manager in memory currently active.

        /// <summary>
        /// Sets the length of LoggingSensor: the constructor pads the list up to this count, and
        /// PollLoggingSensors wraps its index back to 0 when it reaches it.
        /// </summary>
        private const int NumberLoggingSensors = 48;       // Number of Logging Sensors to maintain
        public List<LoggingSensorClass> LoggingSensor;     // Collection of Logging Sensors as defined by same File Format as Metrology Sensors
        /// <summary>
        /// Starts at 0 as a field default and runs 0 to NumberLoggingSensors-1, so each call to
        /// PollLoggingSensors looks at the next entry in turn.
        /// </summary>
        private int PollSensorNumber;                      // Next Logging Sensor to back poll.

        // Constructor
        #region Constructor
        public SourcesClass()
        {
            // Fills LoggingSensor before anything else can poll or edit it. The list index is the
            // sensor number minus one: WriteGrid turns "Sensor12" into index 11, and
            // ReadSingleSensor uses the same index from the transaction Tag.
            LoggingSensor = new List<LoggingSensorClass>();     // List of our member fields for Logging
            string Junk;

            // Read in existing file
            if (File.Exists(@"LoggingSensors.txt"))
            {
                // Reads comma-separated lines of Name,Source,Zone,Instance, resolved against the
                // working directory, after one header line. A file with more data lines than
                // NumberLoggingSensors yields a longer list, because nothing trims it.
                StreamReader In = new StreamReader(@"LoggingSensors.txt");
                Junk = In.ReadLine();                       // Skip the Header
                int Ndx=0;

                // Collect all the sensor data.
                while (!In.EndOfStream)
                {
                    string l = In.ReadLine();

                    // Needs at least four fields per line. A shorter line makes w[3] throw, and a
                    // field that is not a number makes Parse throw, which ends construction.
                    string[] w = l.Split(',');
                    LoggingSensorClass Member = new LoggingSensorClass();

                    Member.Name = w[0];
                    // Source is the same token set used elsewhere: 142, 240 or 241 select the
                    // class that PollLoggingSensors reads, and any other value is kept but never
                    // polled.
                    Member.Source = UInt16.Parse(w[1]);
                    Member.Zone = Byte.Parse(w[2]);
                    Member.Instance = Byte.Parse(w[3]);
                    Ndx++;
                    LoggingSensor.Add(Member);
                }
                // Expand up to the full number of sensors
                while (LoggingSensor.Count < SourcesClass.NumberLoggingSensors)
                {
                    // Padding entries get zone 0 and instance 0. PollLoggingSensors skips any
                    // sensor whose zone or instance is 0, so these stay idle until WriteGrid gives
                    // them a zone and instance.
                    LoggingSensorClass Sensor = new LoggingSensorClass();
                    Sensor.Source = 142;
                    Sensor.Name = "Sensor" + (LoggingSensor.Count + 1);
                    LoggingSensor.Add(Sensor);
                    Sensor.Zone = 0;
                    Sensor.Instance = 0;
                }
            }
            else
            {
                // Initialize Aux Sensors
                for (int i=0; i<NumberLoggingSensors;i++)
                {
                    // With no file, builds NumberLoggingSensors entries, all with Source 142 and
                    // names "Sensor1" to "Sensor48", and spreads the first 39 across zones 2 to 5.
                    LoggingSensorClass Sensor = new LoggingSensorClass();
                    Sensor.Source = 142;
                    Sensor.Name = "Sensor" + (i+1);

                    // Indices 0 to 15 become zone 2, instances 1 to 16; for example i=5 gives
                    // instance 6.
                    if (i< 16 )
                    {
                        Sensor.Zone = 2;
                        Sensor.Instance = (Byte)(i+1);
                    }
                    else if (i < 32)
                    {
                        Sensor.Zone = 3;
                        // For zone 3, i - 15 restarts the numbering at 1: i=16 gives instance 1
                        // and i=31 gives instance 16.
                        Sensor.Instance = (Byte)(i - 15);
                    }

                    else if (i < 33)
                    {
                        Sensor.Zone = 4;
                        // Only i=32 lands here, so zone 4 gets a single sensor with instance 1.
                        Sensor.Instance = (Byte)(i - 31);
                    }
                    else if (i < 39)
                    {
                        Sensor.Source = 142;
                        Sensor.Zone = 5;
                        // Indices 33 to 38 become zone 5, instances 1 to 6; for example i=33 gives
                        // instance 1.
                        Sensor.Instance = Sensor.Instance = (Byte)(i - 32);
                    }
                    // Indices 39 to 47 match none of the branches, so they are added with only
                    // Source and Name set, and Zone and Instance keep whatever LoggingSensorClass
                    // starts them at.
                    LoggingSensor.Add(Sensor);
                }
            }
        }
        #endregion

        // Destructor
        #region Destructor
        ~SourcesClass()
        {
        }
        #endregion

        // Display In Excel Like View
        #region RefreshGrid
        public void RefreshGrid()
		{
            // Refreshes the heater rows for heaters 1 and 2 from the device and first makes sure
            // Grid has at least 72 rows. Each heater that AddHeaterToGrid finds present takes nine
            // rows, so both heaters fill rows 0 to 17.
            int RowIndex = 0;
            Color textcolor =Color.Black;
            DataGridViewRow row;
            Font font = new Font("Arial", 12);

            // ModelPid must hold at least two entries before this call, because both are read
            // before the Grid null check. The two entries are passed along, but only the heater
            // numbers 1 and 2 decide which device parameters are shown.
            ModelPidClass Zone1ModelPid = ModelPid[0];
            ModelPidClass Zone2ModelPid = ModelPid[1];

            DataGridViewCellStyle HeaderStyle = new DataGridViewCellStyle();
            HeaderStyle.Font = new Font("Arial", 12);
            HeaderStyle.Font = new Font(HeaderStyle.Font, FontStyle.Bold);

            // With no grid there is nothing to draw into, so the refresh does nothing, including
            // the row padding.
            if (Grid == null) return;

            // Setup some contextMenu Strips once!
            if (Grid.ContextMenuStrip == null)
            {
                // Built only when the grid has no menu yet. Repeated refreshes therefore reuse one
                // menu and attach the ItemClicked and Opening handlers a single time, rather than
                // adding another handler on every refresh.
                Grid.ContextMenuStrip = new ContextMenuStrip();
                Grid.ContextMenuStrip.Items.Add("Reference Sensor");
                Grid.ContextMenuStrip.Items.Add("Heater Ohms");
                Grid.ContextMenuStrip.Items.Add("Remote SP");
                Grid.ContextMenuStrip.Items.Add("Local SP");
                Grid.ContextMenuStrip.Items.Add("Analog In");
                Grid.ContextMenuStrip.Items.Add("None");
                Grid.ContextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(ContextMenuStrip_ItemClicked);
                Grid.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Opening);

            }

            // Make sure we have our expected rows
            while (Grid.Rows.Count < 72) Grid.Rows.Add();

            // Zone 1
            #region Zone 1

            RowIndex = AddHeaterToGrid(Zone1ModelPid, 1, RowIndex);

            // Zone 2 
            RowIndex = AddHeaterToGrid(Zone2ModelPid, 2, RowIndex);

            #endregion
        }
        #endregion

        // Helper to Display Heater Area
        #region AddHeaterToGrid
        private int AddHeaterToGrid(ModelPidClass Heater, byte HtrNumber, int RowIndex)
        {
            // Writes one heater block starting at RowIndex and returns the index after it. The
            // block is a header, Control Sensor, Heater Filament Temperature, Load via Filament
            // Temperature, Pedestal TC Sensor, Wafer TC, Set Point Source, Remote Power and one
            // blank row, so a present heater advances RowIndex by 9 (0 becomes 9).
            Color textcolor = Color.Black ;
            DataGridViewRow row;
            Font font = new Font("Arial", 12);


            // A missing device, or a heater whose member 35 reads back as not valid, returns
            // RowIndex unchanged. In that case the next heater starts in the rows this one would
            // have used; for example, with heater 1 absent, heater 2 starts at row 0.
            if (Device == null) return RowIndex;

            // Do only if this heater is present
            if (Device.FindParamViaCMI(129, 35, HtrNumber).Valid == false)
                return RowIndex;


            DataGridViewCellStyle HeaderStyle = new DataGridViewCellStyle();
            HeaderStyle.Font = new Font("Arial", 12);
            HeaderStyle.Font = new Font(HeaderStyle.Font, FontStyle.Bold);

            textcolor = Color.Black;
            // The header row gets no row Tag here, so WriteGrid skips it; the data rows below each
            // get Tag 34, which is the marker WriteGrid tests for.
            row = Grid.Rows[RowIndex++];
            row.DefaultCellStyle.ForeColor = textcolor;
            row.Cells[0].Tag = "";
            row.Cells[SourceCol.Item].Value = "Heater " + HtrNumber;
            row.Cells[SourceCol.Item].Style = HeaderStyle;

            // Control Sensor (ModelPidClass)
            textcolor = Color.Purple;
            // Location gets the heater number on every data row, and WriteGrid converts it back to
            // the byte instance passed to WriteModelClassMember.
            row = Grid.Rows[RowIndex++];
            row.Cells[0].Tag = "WideEnum";
            row.DefaultCellStyle.ForeColor = textcolor;
            row.Tag = (Byte)34;
            row.Cells[SourceCol.Item].Value = "Control Sensor";
            row.Cells[SourceCol.Location].Value = HtrNumber;
   
            // Value comes from member 35, Error from member 5 and Selected from member 34; member
            // 34 is also the member WriteGrid writes for this row.
            row.Cells[SourceCol.Value].Value = Device.FindParamViaCMI(129, 35, HtrNumber).Value.Float.ToString("F1");
            row.Cells[SourceCol.Error].Value = ErrorToString(Device.FindParamViaCMI(129, 5, HtrNumber).Value.Byte);
            // SourceToString turns the token into a label, and unknown tokens come back as "???
            // (n)".
            row.Cells[SourceCol.Selected].Value = SourceToString(Device.FindParamViaCMI(129, 34, HtrNumber).Value.UInt16);

            row.Cells[SourceCol.Zone].Value = "";
            row.Cells[SourceCol.Instance].Value = "";


            // Setup Options (68)
            if (!(row.Cells[SourceCol.NewSelection] is DataGridViewComboBoxCell))
            {
                // Created only when the cell is not yet a combo, so later refreshes keep the
                // user's pending choice and the item list. For the same reason, a change in
                // FeatureSet.ZaldeZa after the first refresh does not change the list.
                DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
                List<ushort> Sources = new List<ushort>();

                comboBox.Items.Add("Load<Filament");
                Sources.Add(1458);

                comboBox.Items.Add("Pedestal TC");
                Sources.Add(95);

                comboBox.Items.Add("Wafer TC");
                Sources.Add(1329);

                comboBox.Items.Add("Filament");
                Sources.Add(1183);

                comboBox.Items.Add("Wattage");
                Sources.Add(1697);


                // Optional Virtual TC
                if (FeatureSet.ZaldeZa)
                {
                    comboBox.Items.Add("Virtual TC");
                    Sources.Add(2252);
                }

                // Tag holds the tokens in the same order as Items, and WriteGrid maps a choice
                // through it. For example, "Wafer TC" is item 2, so it is written as Sources[2] =
                // 1329.
                comboBox.Tag = Sources;
                row.Cells[SourceCol.NewSelection] = comboBox;

                // The tooltip lists the same token for each entry as the Sources list, with the
                // Virtual TC line added only when that item is in the list.
                if (FeatureSet.ZaldeZa)
                    row.Cells[SourceCol.NewSelection].ToolTipText = "1458 = Load\r\n95 = Pedestal TC\r\n1329 = Wafer TC\r\n1183 = Filaments\r\n1697 = Wattage\r\n2252 = Virtual TC";
                else
                    row.Cells[SourceCol.NewSelection].ToolTipText = "1458 = Load\r\n95 = Pedestal TC\r\n1329 = Wafer TC\r\n1183 = Filaments\r\n1697 = Wattage\r\n";
            }

            // On this row only the selection combo is editable; the source, instance and zone
            // cells are locked and grayed.
            row.Cells[SourceCol.NewSource].ReadOnly = true;
            row.Cells[SourceCol.NewInstance].ReadOnly = true;
            row.Cells[SourceCol.NewZone].ReadOnly = true;
            row.Cells[SourceCol.NewSource].Style.BackColor = System.Drawing.Color.LightGray;
            row.Cells[SourceCol.NewInstance].Style.BackColor = System.Drawing.Color.LightGray;
            row.Cells[SourceCol.NewZone].Style.BackColor = System.Drawing.Color.LightGray;

            // Heater Ohms (ModelPidClass)
            textcolor = Color.Red;
            // This row is display only: all four edit cells are locked, and WriteGrid has no case
            // for its label, so nothing on it is written back.
            row = Grid.Rows[RowIndex++];
            row.Cells[0].Tag = "WideEnum";
            row.DefaultCellStyle.ForeColor = textcolor;
            row.Tag = (Byte)34;
            row.Cells[SourceCol.Item].Value = "Heater Filament Temperature";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Device.FindParamViaCMI(129, 38, HtrNumber).Value.Float.ToString("F1");
            row.Cells[SourceCol.Error].Value = "None";
            row.Cells[SourceCol.Source].Value = "Ohms->Temp";
            row.Cells[SourceCol.Zone].Value = "0";
            row.Cells[SourceCol.Instance].Value = HtrNumber.ToString();

            // Zone 0 makes GetModuleName return the model number of the first "PGL" device in
            // AllDevices, or "This Device" if there is none.
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, 0);

            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSource].ReadOnly = true;
            row.Cells[SourceCol.NewInstance].ReadOnly = true;
            row.Cells[SourceCol.NewZone].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = System.Drawing.Color.LightGray;
            row.Cells[SourceCol.NewSource].Style.BackColor = System.Drawing.Color.LightGray;
            row.Cells[SourceCol.NewInstance].Style.BackColor = System.Drawing.Color.LightGray;
            row.Cells[SourceCol.NewZone].Style.BackColor = System.Drawing.Color.LightGray;


            // Load via Filament Temp (ModelPidClass)
            textcolor = Color.DarkRed;

            // Also display only. Value comes from member 42, and the other cells are fixed text.
            row = Grid.Rows[RowIndex++];
            row.Cells[0].Tag = "WideEnum";
            row.DefaultCellStyle.ForeColor = textcolor;
            row.Tag = (Byte)34;
            row.Cells[SourceCol.Item].Value = "Load via Filament Temperature";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Device.FindParamViaCMI(129, 42, HtrNumber).Value.Float.ToString("F1");
            row.Cells[SourceCol.Error].Value = "None";
            row.Cells[SourceCol.Source].Value = "Cal Table";
            row.Cells[SourceCol.Zone].Value = "";
            row.Cells[SourceCol.Instance].Value = "";

            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSource].ReadOnly = true;
            row.Cells[SourceCol.NewInstance].ReadOnly = true;
            row.Cells[SourceCol.NewZone].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = System.Drawing.Color.LightGray;
            row.Cells[SourceCol.NewSource].Style.BackColor = System.Drawing.Color.LightGray;
            row.Cells[SourceCol.NewInstance].Style.BackColor = System.Drawing.Color.LightGray;
            row.Cells[SourceCol.NewZone].Style.BackColor = System.Drawing.Color.LightGray;



            // Phase 2 Sensor From (Pedestal TC) PGL2-PGL3

            // Get the source and Zone!
            ushort Source = Device.FindParamViaCMI(129, 64, HtrNumber).Value.UInt16;
            // Of these five reads, only the member 3 value (TalvevanSourceInstance) is used by the
            // Pedestal TC row, to look up the remote module name. The Wafer TC row re-reads all
            // five values before using them.
            byte TalvevanSourceInstance = Device.FindParamViaCMI(129, 3, HtrNumber).Value.Byte;
            byte TalvevanSourceZone = Device.FindParamViaCMI(129, 65, HtrNumber).Value.Byte;
            float Actual = Device.FindParamViaCMI(129, 67, HtrNumber).Value.Float;
            ushort Error = Device.FindParamViaCMI(129, 68, HtrNumber).Value.UInt16;

            textcolor = Color.Green;
            // Value comes from member 39. Source, Zone and Instance come from members 1, 3 and 2,
            // which are the same members WriteGrid writes when this row is edited.
            row = Grid.Rows[RowIndex++];
            row.Cells[0].Tag = "WideEnum";
            row.DefaultCellStyle.ForeColor = textcolor;
            row.Tag = (Byte)34;
            row.Cells[SourceCol.Item].Value = "Pedestal TC Sensor";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Device.FindParamViaCMI(129, 39, HtrNumber).Value.Float.ToString("F1");
            row.Cells[SourceCol.Error].Value = ErrorToString(Device.FindParamViaCMI(129, 5, HtrNumber).Value.UInt16);
            row.Cells[SourceCol.Source].Value = SourceToString(Device.FindParamViaCMI(129, 1, HtrNumber).Value.UInt16);
            // The Zone column shows member 3 read as a byte, and GetModuleName below looks up the
            // device by that same value.
            row.Cells[SourceCol.Zone].Value = Device.FindParamViaCMI(129, 3, HtrNumber).Value.Byte.ToString();
            row.Cells[SourceCol.Instance].Value = Device.FindParamViaCMI(129, 2, HtrNumber).Value.Byte.ToString();
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1,TalvevanSourceInstance);

            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = System.Drawing.Color.LightGray;
            // Source choices map TC Sensor, Metrology Avg and Pv Math to 142, 240 and 241 through
            // the Tag list, in the same way as the control sensor combo.
            if (!(row.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell))
            {
                DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
                List<ushort> Sources = new List<ushort>();
                comboBox.Items.Add("TC Sensor");
                Sources.Add(142);  // 142 = TC/RTD, 62 = Optical, 40 = Thermistor
                comboBox.Items.Add("Metrology Avg");
                Sources.Add(240);
                comboBox.Items.Add("Pv Math");
                Sources.Add(241);
                comboBox.Tag = Sources;
                row.Cells[SourceCol.NewSource] = comboBox;
                row.Cells[SourceCol.NewSource].ToolTipText = "142 = TC Analog Input (TC,RTD, Optical...)\r\n240 = Metrology\r\n241 = PV Math\r\n";
            }

            // Field Service Wafer TC Tuning   Value Display Scroll PGL3 Sample Rate 1 second

            textcolor = Color.BlueViolet;
            // Holds the Wafer TC row. Its label depends on the source that is read: it can name a
            // metrology sensor or the group average, and WriteGrid sends every variant to one
            // case.
            row = Grid.Rows[RowIndex++];
            row.Cells[0].Tag = "WideEnum";
            row.DefaultCellStyle.ForeColor = textcolor;
            row.Tag = (Byte)34;

            // Wafer TC from Source
            Source = Device.FindParamViaCMI(129, 64, HtrNumber).Value.UInt16;
            TalvevanSourceInstance = Device.FindParamViaCMI(129, 66, HtrNumber).Value.Byte;
            TalvevanSourceZone = Device.FindParamViaCMI(129, 65, HtrNumber).Value.Byte;
            Actual = Device.FindParamViaCMI(129, 67, HtrNumber).Value.Float;
            Error = Device.FindParamViaCMI(129, 68, HtrNumber).Value.UInt16;
            string SensorName;
            // Without MetrologyRef the name stays null, so the row falls back to the "Wafer TC
            // Sensor" label unless the group-average case applies.
            if (MetrologyRef == null) SensorName = null; else SensorName = MetrologyRef.GetSensorName(TalvevanSourceInstance, TalvevanSourceZone, Source);

            // The label chosen here is also the key WriteGrid switches on. Only "Wafer TC Sensor"
            // and "Wafer TC (Metrology Group Avg)" have a case there, so a row labelled "Wafer TC:
            // <name>" is written as "Wafer TC Sensor". Source 240 with instance 0 is shown as the
            // metrology group average.
            if (Source == 240 && TalvevanSourceInstance == 0)
                row.Cells[SourceCol.Item].Value = "Wafer TC (Metrology Group Avg)";
            else if (SensorName != null)
                row.Cells[SourceCol.Item].Value = "Wafer TC: " + SensorName;
            else
                row.Cells[SourceCol.Item].Value = "Wafer TC Sensor";

            // The Zone column shows member 66 and the Instance column shows member 65. WriteGrid
            // writes a new Zone entry to member 66 and a new Instance entry to member 65, so each
            // column reads and writes the same member.
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Actual.ToString("F1");
            row.Cells[SourceCol.Error].Value = ErrorToString(Error);
            row.Cells[SourceCol.Source].Value = SourceToString(Source);
            // TalvevanSourceInstance holds member 66 here because it was re-read above, not the
            // member 3 value used for the Pedestal row.
            row.Cells[SourceCol.Zone].Value = TalvevanSourceInstance.ToString();
            row.Cells[SourceCol.Instance].Value = TalvevanSourceZone.ToString();

            // ZoneRef Device
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, TalvevanSourceInstance);

            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = System.Drawing.Color.LightGray;
            if (!(row.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell))
            {
                DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
                List<ushort> Sources = new List<ushort>();
                comboBox.Items.Add("TC Sensor");
                Sources.Add(142);  // 142 = TC/RTD, 62 = Optical, 40 = Thermistor
                comboBox.Items.Add("Metrology Avg");
                Sources.Add(240);
                comboBox.Items.Add("Pv Math");
                Sources.Add(241);
                comboBox.Tag = Sources;
                row.Cells[SourceCol.NewSource] = comboBox;
                row.Cells[SourceCol.NewSource].ToolTipText = "142 = TC Analog Input (TC,RTD, Optical...)\r\n240 = Metrology\r\n241 = PV Math\r\n";
            }


            // Field Service SetPoint Tuning   Value Display Scroll PGL3 Sample Rate 1 second
            ushort SourceOptionToken = Device.FindParamViaCMI(129, 6, HtrNumber).Value.UInt16;
            // Member 37 holds the selection between local and remote set point, and member 6 holds
            // the source type. Members 8, 7, 9 and 10 give zone, instance, value and error, and
            // WriteGrid writes back to 37, 6, 8 and 7.
            ushort SourceSelectToken = Device.FindParamViaCMI(129, 37, HtrNumber).Value.UInt16;
            string TheSelectedSourceString = SourceToString(SourceOptionToken);
            byte TempZone = Device.FindParamViaCMI(129, 8, HtrNumber).Value.Byte;
            byte TempInstance = Device.FindParamViaCMI(129, 7, HtrNumber).Value.Byte;
            float TempActual = Device.FindParamViaCMI(129, 9, HtrNumber).Value.Float;
            ushort TempError = Device.FindParamViaCMI(129, 10, HtrNumber).Value.UInt16;
            // SpSourceSelectAsString shows 1329 as "Zone z-i" from members 8 and 7, and 2057 as
            // "Local SP".
            string AdvancedSourceString = SpSourceSelectAsString(SourceSelectToken, TempZone, TempInstance);

            textcolor = Color.Blue;
            row = Grid.Rows[RowIndex++];
            row.Cells[0].Tag = "WideEnum";
            row.DefaultCellStyle.ForeColor = textcolor;
            row.Tag = (Byte)34;
            row.Cells[SourceCol.Item].Value = "Set Point Source";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = TempActual.ToString();
            row.Cells[SourceCol.Error].Value = ErrorToString(TempError);
            row.Cells[SourceCol.Selected].Value = AdvancedSourceString;
            row.Cells[SourceCol.Source].Value = SourceToString(SourceOptionToken);

            if (TheSelectedSourceString == "Local SP")
            {
                row.Cells[SourceCol.Source].Style.ForeColor = System.Drawing.Color.LightGray;
                row.Cells[SourceCol.Zone].Style.ForeColor = System.Drawing.Color.LightGray;
                row.Cells[SourceCol.Instance].Style.ForeColor = System.Drawing.Color.LightGray;
            }
            else
            {
                row.Cells[SourceCol.Source].Style.ForeColor = textcolor;
                row.Cells[SourceCol.Zone].Style.ForeColor = textcolor;
                row.Cells[SourceCol.Instance].Style.ForeColor = textcolor;
            }

            // Module lookup for this row uses the zone from member 8.
            row.Cells[SourceCol.Zone].Value = TempZone.ToString();
            row.Cells[SourceCol.Instance].Value = TempInstance.ToString();
            // ZoneRef Device
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, TempZone);


            // This row has two combos: the selection combo maps Local SP to 2057 and Remote SP to
            // 1329, and the source combo maps to 242, 240, 241 or 245.
            if (!(row.Cells[SourceCol.NewSelection] is DataGridViewComboBoxCell))
            {
                DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
                List<ushort> Sources = new List<ushort>();
                comboBox.Items.Add("Local SP");
                Sources.Add(2057);
                comboBox.Items.Add("Remote SP");
                Sources.Add(1329);
                comboBox.Tag = Sources;
                row.Cells[SourceCol.NewSelection] = comboBox;
                row.Cells[SourceCol.NewSelection].ToolTipText = "1329 = Remote SP\r\n2057 = Local SP";

            }

            // 03-16-2012
            if (!(row.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell))
            {
                DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
                List<ushort> Sources = new List<ushort>();
                comboBox.Items.Add("Closed SP");
                Sources.Add(242);
                comboBox.Items.Add("Math");
                Sources.Add(240);
                comboBox.Items.Add("PV Math");
                Sources.Add(241);
                comboBox.Items.Add("Variable");
                Sources.Add(245);
                comboBox.Tag = Sources;
                row.Cells[SourceCol.NewSource] = comboBox;
                row.Cells[SourceCol.NewSource].ToolTipText = "242 = Closed SP\r\n240 = Math\r\n241 = PV Math\r\n245 = Variable\r\n";

            }


            // Field Service Remote Power Tuning   Value Display Scroll PGL3 Sample Rate 1 second
            Source = Device.FindParamViaCMI(129, 55, HtrNumber).Value.UInt16;
            string RemotePowerSourceString = SourceToString(Source);
            // Member 57 is shown in the Zone column and member 56 in the Instance column, matching
            // the members WriteGrid writes for Remote Power zone and instance.
            TalvevanSourceInstance = Device.FindParamViaCMI(129, 57, HtrNumber).Value.Byte;
            TalvevanSourceZone = Device.FindParamViaCMI(129, 56, HtrNumber).Value.Byte;
            Actual = Device.FindParamViaCMI(129, 58, HtrNumber).Value.Float;
            Error = Device.FindParamViaCMI(129, 59, HtrNumber).Value.UInt16;

            textcolor = Color.DarkCyan;
            row = Grid.Rows[RowIndex++];
            row.Cells[0].Tag = "WideEnum";
            row.DefaultCellStyle.ForeColor = textcolor;
            row.Tag = (Byte)34;
            row.Cells[SourceCol.Item].Value = "Remote Power";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Actual.ToString("F1");
            row.Cells[SourceCol.Error].Value = ErrorToString(Error);
            row.Cells[SourceCol.Source].Value = SourceToString(Source);
            // These are stored as raw bytes, not strings as on the other rows; the grid formats
            // them for display.
            row.Cells[SourceCol.Zone].Value = TalvevanSourceInstance;
            row.Cells[SourceCol.Instance].Value = TalvevanSourceZone;

            // ZoneRef Device
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, TalvevanSourceInstance);

            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = System.Drawing.Color.LightGray;

            // Source for Remote Power
            if (!(row.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell))
            {
                // Remote power source choices are None 61, ModelPid 71 and Power 73, mapped by
                // position through the Tag list.
                DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
                List<ushort> Sources = new List<ushort>();
                comboBox.Items.Add("None");
                Sources.Add(61);
                comboBox.Items.Add("ModelPid");
                Sources.Add(71);
                comboBox.Items.Add("Power");
                Sources.Add(73);
                comboBox.Tag = Sources;
                row.Cells[SourceCol.NewSource] = comboBox;
                row.Cells[SourceCol.NewSource].ToolTipText = "61 = None\r\n71 = ModelPid\r\n73 = Power\r\n";
            }

            // Leave a blank row after each heater
            RowIndex++;

            // Includes the blank separator row, so the next heater block starts one row below this
            // block's last data row.
            return RowIndex;
        }
        #endregion

        // find name of Factory Module from zone number
        #region GetModuleName
        private string GetModuleName(byte Bus, byte Zone)
        {
            // Factory Module
            if (Bus == 0) return "";
            // Every call in this class passes bus 1, so the empty result for bus 0 is not reached
            // here. A null AllDevices also gives an empty name.
            if (AllDevices == null) return "";

            // Talvevan Power Systems or Service Tool
            if (Zone == 0)
            {
                // Zone 0 stands for the local side: the first device whose Type is exactly "PGL"
                // supplies the model number, and if none is found the text is "This Device".
                foreach (DeviceClass d in AllDevices)
                {
                    if (d.Type == "PGL")
                    {
                        return d.DeviceInfo.ModelNumber;
                    }
                }
                return "This Device";
            }
            // Otherwise returns the model number of the first device with a matching zone. When no
            // online device has that zone, the cell shows "Off Line".
            foreach (DeviceClass d in AllDevices)
            {
                if (d.DeviceInfo.Zone == Zone)
                {
                    return d.DeviceInfo.ModelNumber;
                }
            }
            return "Off Line";
        }
        #endregion

        // convert a wattbus int16 to an easy to comprehend string
        #region SourceToString
        private string SourceToString(UInt16 SourceToken)
		{
			// Gives a readable label for a source token. Only 61 and unknown tokens keep the
			// number in the text; for example 61 gives "None (61)" and 500 gives "??? (500)".
			switch(SourceToken)
			{
				case 61:
					return "None (" + SourceToken + ")";

				case 142:
					return "TC Sensor";

                case 126:
                    return "Effort Limit";

				case 71:
					return "Model Pid";

                case 73:
                    return "Power";

                case 95:
                    return "Pedestal TC";

                case 240:
                    return "Metrology";

                case 241:
                    return "PV Math";


				case 242:
					return "User Closed";
					
					
				case 243:
					return "User Open";

                case 245:
                    return "Variable";
					
								
				case 1458:
                    return "Load<Filament";

                case 1183:
                    return "Filament";

                case 1329:
                    return "Wafer TC";

				case 1697:
					return "Wattage";

                case 2252:
                    return "Virtual TC";

                default:
					return "??? (" + SourceToken + ")";
		    }
		}
        #endregion

        // convert a set point source selection to an easy to comprehend string
        #region SpSourceSelectAsString
        public string SpSourceSelectAsString(UInt16 SpSourceSelect, byte SpZone, byte SpInstance)
        {
            // Only 1329 and 2057 are recognised. For example, token 1329 with zone 3 and instance
            // 2 gives "Zone 3-2", and any other token gives "???".
            switch (SpSourceSelect)
            {
                case 1329:
                    return "Zone " + SpZone + "-" + SpInstance;

                case 2057:
                    return "Local SP";

                default:
                    return "???";
            }
        }
        #endregion

        #region AtsSourceToString
        /// <summary>
        /// Same idea as SourceToString but with different names for some tokens (142 is "Heater
        /// Ohms" here), and the token is always appended in parentheses.
        /// </summary>
        private string AtsSourceToString(UInt16 SourceToken)
        {
            switch (SourceToken)
            {
                case 61:
                    return "None (" + SourceToken + ")";

               case 142:
                    return "Heater Ohms (" + SourceToken + ")";

                case 240:
                    return "Math (" + SourceToken + ")";

                case 242:
                    return "User Closed (" + SourceToken + ")";


                case 243:
                    return "User Open (" + SourceToken + ")";


                case 126:
                    return "Effort Limit (" + SourceToken + ")";

                case 71:
                    return "Model Pid (" + SourceToken + ")";

                default:
                    return "??? (" + SourceToken + ")";
            }
        }
        #endregion


        // convert a Wattbus int16 to an easy to comprehend string
        #region ErrorToString
        private string ErrorToString(UInt16 SourceToken)
        {
            // Maps an error token to text. Token 0 gives an empty cell, so a row with no error
            // looks blank rather than "None", and unknown tokens give "???".
            switch (SourceToken)
            {
                case 0:
                    return "";

                case 61:
                    return "None";

                case 65:
                    return "Open";

                case 127:
                    return "Shorted";

                case 1617:
                   return "Stale";

                case 246:
                    return "UnMapped";

                case 32:
                    return "Connect Failed";

                case 140:
                    return "Sensor Error";


                default:
                    return "???";
            }
        }
        #endregion


        #region ContextMenuStrip_ItemClicked
        /// <summary>
        /// Puts a fixed token into a fixed row of the column that holds the first selected cell,
        /// depending on the menu item's text.
        /// </summary>
        private void ContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Convert selected value
            int SelectedColumn = Grid.SelectedCells[0].ColumnIndex;
            // Columns 0 to 2 are ignored, so the menu cannot overwrite the leading label columns.
            if (SelectedColumn < 3) return;

            // "Reference Sensor" is matched exactly, and the later items are matched with
            // Contains, so the first branch whose text test passes is the only one that runs.
            if (e.ClickedItem.Text == "Reference Sensor")
            {
                Grid.Rows[0].Cells[SelectedColumn].Value = 1329;
            }
            else if (e.ClickedItem.Text.Contains("Heater Ohms"))
            {
                Grid.Rows[0].Cells[SelectedColumn].Value = 2057;
            }
            else if (e.ClickedItem.Text.Contains("Remote"))
            {
                Grid.Rows[3].Cells[SelectedColumn].Value = 1329;
            }
            else if (e.ClickedItem.Text.Contains("Internal"))
            {
                Grid.Rows[3].Cells[SelectedColumn].Value = 2057;
            }

            else if (e.ClickedItem.Text.Contains("None"))
            {
                Grid.Rows[7].Cells[SelectedColumn].Value = 61;
            }
            else if (e.ClickedItem.Text.Contains("Analog In"))
            {
                Grid.Rows[7].Cells[SelectedColumn].Value = 142;
            }
        }
        #endregion

        #region ContextMenuStrip_Opening
        private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        #endregion

        #region WriteGrid
        /// <summary>
        /// Writes back every pending edit in the grid and clears each consumed edit cell, so
        /// running it a second time without new input writes nothing.
        /// </summary>
        public void WriteGrid()
        {
            byte TalvevanZone;
            
            foreach (DataGridViewRow Row in Grid.Rows)
            {
                // Rows without a Tag, such as heater headers, blank rows and rows added only as
                // padding, are skipped, as are rows with an empty Item label.
                if (Row.Tag == null) continue;
                if (Row.Cells[SourceCol.Item].Value.ToString() == null) continue;
                if (Row.Cells[SourceCol.Item].Value.ToString() == "") continue;

                int SensorNumber=0;

                bool IsLoggingSensor=false;
                // A Location text containing "Sensor" marks a logging sensor row. For example,
                // "Sensor12" becomes index 11 and only updates LoggingSensor; all other rows
                // convert Location to the heater number.
                if (Row.Cells[SourceCol.Location].Value.ToString().Contains("Sensor"))
                {
                    TalvevanZone = 0xFF;
                    IsLoggingSensor=true;
                    string s = Row.Cells[SourceCol.Location].Value.ToString();
                    s = s.Replace("Sensor", "");
                    SensorNumber = Int32.Parse(s) -1;
                }

                else
                    TalvevanZone = Convert.ToByte(Row.Cells[SourceCol.Location].Value);


                // Reset Colors
                Row.Cells[SourceCol.NewSelection].Style.BackColor = Row.Cells[2].Style.BackColor;
                Row.Cells[SourceCol.NewSource].Style.BackColor = Row.Cells[2].Style.BackColor;
                Row.Cells[SourceCol.NewInstance].Style.BackColor = Row.Cells[2].Style.BackColor;
                Row.Cells[SourceCol.NewZone].Style.BackColor = Row.Cells[2].Style.BackColor;

                // 0xFF marks "no zone or instance entered", so a value of 255 can never be written
                // from these cells.
                byte NewInstance = 0xFF, NewZone = 0xFF;
                string NewString = "";
                UInt16 NewSelectionToken = 0;
                if (Row.Cells[SourceCol.NewSelection].Value != null && Row.Cells[SourceCol.NewSelection].Value != "")
                {
                    // Assumes the NewSelection cell is a combo whose Tag is the token list that
                    // AddHeaterToGrid set. The chosen text is mapped by its position in Items; for
                    // example, "Remote SP" at index 1 gives 1329.
                    DataGridViewComboBoxCell comboBox = (DataGridViewComboBoxCell)Row.Cells[SourceCol.NewSelection];
                    NewString = Row.Cells[SourceCol.NewSelection].Value.ToString();
                    List<ushort> X = (List<ushort>)Row.Cells[SourceCol.NewSelection].Tag;
                    NewSelectionToken = X[comboBox.Items.IndexOf(NewString)];
                    // Clearing the combo after reading it means the choice is written once and not
                    // again on the next WriteGrid.
                    comboBox.Value = "";
                }

                string NewSource = "";
                UInt16 NewSourceToken = 0;
                if (Row.Cells[SourceCol.NewSource].Value != null && Row.Cells[SourceCol.NewSource].Value != "")
                {
                    DataGridViewComboBoxCell comboBox = (DataGridViewComboBoxCell)Row.Cells[SourceCol.NewSource];
                    NewSource = Row.Cells[SourceCol.NewSource].Value.ToString();
                    List<ushort> X = (List<ushort>)Row.Cells[SourceCol.NewSource].Tag;
                    NewSourceToken = X[comboBox.Items.IndexOf(NewSource)];
                    comboBox.Value = "";
                }

                // Instance and Zone

                if (Row.Cells[SourceCol.NewZone].Value != null && Row.Cells[SourceCol.NewZone].Value.ToString() != "")
                {
                    // Byte.TryParse sets the out value to 0 when the text is not a byte. Such text
                    // is therefore carried forward as 0 rather than as the 0xFF "no entry" value,
                    // and the cell is cleared either way.
                    Byte.TryParse(Row.Cells[SourceCol.NewZone].Value.ToString(), out NewZone);
                    Row.Cells[SourceCol.NewZone].Value = "";
                }
                if (Row.Cells[SourceCol.NewInstance].Value != null && Row.Cells[SourceCol.NewInstance].Value.ToString() != "")
                {
                    Byte.TryParse(Row.Cells[SourceCol.NewInstance].Value.ToString(), out NewInstance);
                    Row.Cells[SourceCol.NewInstance].Value = "";
                }
               
               

                // Logging sensor rows only change the in-memory list and never write to the
                // device; the new source, zone and instance take effect on the next poll of that
                // sensor.
                if (IsLoggingSensor)
                {
                    if (NewSource != "") LoggingSensor[SensorNumber].Source = NewSourceToken;
                    if (NewZone != 0xFF) LoggingSensor[SensorNumber].Zone = NewZone;
                    if (NewInstance != 0xFF) LoggingSensor[SensorNumber].Instance = NewInstance;
                    continue;
                }

                // Zone 1
                // Control Sensor
                switch (Row.Cells[SourceCol.Item].Value.ToString().StartsWith("Wafer TC: ") ? "Wafer TC Sensor" : Row.Cells[SourceCol.Item].Value.ToString())
                {
                    case "Control Sensor":
                        if (NewString != "") WriteModelClassMember(34, NewSelectionToken, "WideEnum", TalvevanZone);
                        break;

                    // Maucal Regulation Control
                    case "Virtual TC":
                        if (NewString != "") WriteModelClassMember(82, NewSelectionToken, "WideEnum", TalvevanZone);
                        break;

                    // Calibration Source
                    case "Calibration Sensor":
                        if (NewString != "") WriteModelClassMember(64, NewSelectionToken, "WideEnum", TalvevanZone);
                        break;


                    // Pedestal TC via Control (Zone 1 or 2)
                    case "Pedestal TC Sensor":
                        if (NewSource != "") WriteModelClassMember(1,NewSourceToken, "WideEnum", TalvevanZone);
                        // Zone and Instance
                        if (NewZone != 0xFF) WriteModelClassMember(3, NewZone, "Byte", TalvevanZone);
                        if (NewInstance != 0xFF) WriteModelClassMember(2, NewInstance, "Byte", TalvevanZone);
                        break;

                    // Remote Setpoint Source, Display Only Mode is external here
                    case "Set Point Source":
                        if (NewString != "") WriteModelClassMember(37, NewSelectionToken, "WideEnum", TalvevanZone);
                        if (NewSource != "") WriteModelClassMember(6, NewSourceToken, "WideEnum", TalvevanZone);

                        // Zone and Instance
                        if (NewZone != 0xFF) WriteModelClassMember(8, NewZone, "Byte", TalvevanZone);
                        if (NewInstance != 0xFF) WriteModelClassMember(7, NewInstance, "Byte", TalvevanZone);
                    break;

                    // Wafer TC via Metrology
                    case "Wafer TC Sensor":
                    case  "Wafer TC (Metrology Group Avg)":
                        if (NewSource != "") WriteModelClassMember(64, NewSourceToken, "WideEnum", TalvevanZone);
                        if (NewZone != 0xFF) WriteModelClassMember(66, NewZone, "Byte", TalvevanZone);
                        if (NewInstance != 0xFF) WriteModelClassMember(65, NewInstance, "Byte", TalvevanZone);
                        break;

                    // Remote Power Source, Display Only Mode is external here
                    case "Remote Power":                        
                        if (NewSource != "") WriteModelClassMember(55, NewSourceToken, "WideEnum", TalvevanZone);

                        // Zone and Instance
                        if (NewZone != 0xFF) WriteModelClassMember(57, NewZone, "Byte", TalvevanZone);
                        if (NewInstance != 0xFF) WriteModelClassMember(56, NewInstance, "Byte", TalvevanZone);

                        break;

                    default:
                        break;


                }

            }            
        }
        #endregion        



        #region WriteModelClassMember (Float Only)
        /// <summary>
        /// Looks up member MemberNumber of index 129 for the given heater instance, stores the
        /// value as a float and queues a single write on Device. Byte and ushort tokens widen to
        /// float; for example, token 1329 is sent as 1329.0.
        /// </summary>
        private void WriteModelClassMember(byte MemberNumber, float Value, string Type, byte Instance)
        {
            // 12-19-2012 need instance number
            MemberDataClass param = Device.FindParamViaCMI(129, MemberNumber, Instance);
            // A missing parameter makes this a silent no-op, so an edit to a heater the device
            // does not have is dropped.
            if (param == null) return;

            // The parameter object is updated before the write is sent, so the local copy shows
            // the new value even before the device replies.
            param.Value.Float = Value;  
            
            // Write out to Wattbus
            Device.WriteSingle(param, new Callback(WriteModelPidResponse));
        }
        #endregion

        #region WriteModelPidResponse
        private void WriteModelPidResponse(Transaction Trans)
        {
            // Entirely Optional as in any error is expected to be sorted 
            // by the master polling the device to update the user interface.
        }
        #endregion

        #region PollLoggingSensors
        /// <summary>
        /// Handles one logging sensor per call, the one at PollSensorNumber. A sensor is read only
        /// when both its zone and instance are above zero, and then only if its source is 142, 240
        /// or 241.
        /// </summary>
        private void PollLoggingSensors()
        {
            List<Cmi> Messages = new List<Cmi>();
            List<AttributeId> Members = new List<AttributeId>();
            byte PlcZone=0;

            //////////////// Fill in point List /////////////////
            if (LoggingSensor[PollSensorNumber].Zone>0 && LoggingSensor[PollSensorNumber].Instance>0)
            {
                PlcZone = LoggingSensor[PollSensorNumber].Zone;

                while (LoggingSensor[PollSensorNumber].Zone == PlcZone && Messages.Count <= 16)
                {
                    // Construct the message.
                    Cmi cmi= new Cmi();
                    cmi.InstanceId = LoggingSensor[PollSensorNumber].Instance;

	                // Source of Goodness
                    if (LoggingSensor[PollSensorNumber].Source == 240) cmi.ClassId = 25; // Metrology
                    if (LoggingSensor[PollSensorNumber].Source == 241) cmi.ClassId = 26; // PV Math
                    if (LoggingSensor[PollSensorNumber].Source == 142) cmi.ClassId = 4;  // Sensor
                    Messages.Add(cmi);		
                }
                // Source picks the class to read: 240 reads class 25, 241 reads class 26 and 142
                // reads class 4. The sensor's zone chooses the device and its own index is passed
                // along for the reply.
                if (LoggingSensor[PollSensorNumber].Source == 240) ReadOneSensor(25, LoggingSensor[PollSensorNumber].Zone, LoggingSensor[PollSensorNumber].Instance, PollSensorNumber);
                if (LoggingSensor[PollSensorNumber].Source == 241) ReadOneSensor(26, LoggingSensor[PollSensorNumber].Zone, LoggingSensor[PollSensorNumber].Instance, PollSensorNumber);
                if (LoggingSensor[PollSensorNumber].Source == 142) ReadOneSensor(4,  LoggingSensor[PollSensorNumber].Zone, LoggingSensor[PollSensorNumber].Instance, PollSensorNumber);
            }

            // Advances even when nothing was read. For example, index 47 becomes 48, which wraps
            // to 0, so all 48 entries are visited every 48 calls.
            PollSensorNumber++;
            if (PollSensorNumber >= NumberLoggingSensors) PollSensorNumber = 0;
        }
        #endregion

        // Sensor Read
        #region ReadRandomResponse  (SensorMain Instance 2)
        private void ReadRandomResponse(Transaction Trans)
        {
            // This function should never be called.
        }
        #endregion

        #region ReadOneSensor
        /// <summary>
        /// Builds a ReadSingle transaction for member 22 of index 129 at the given class and
        /// instance, on the device whose zone matches, and queues it on that device's transaction
        /// manager.
        /// </summary>
        private void ReadOneSensor(byte Class, byte Zone, byte Instance, int PollingSensorNumber)
        {
            Transaction trans = new Transaction();
            // The local Device hides the field of the same name, so the read goes to the device
            // that owns the sensor's zone, not the one the grid shows. With no such device online
            // the read is skipped.
            DeviceClass Device = FindDevice(Zone); // Zone is local zone here
            if (Device == null) return;    // This Module is Not Active.  skip

            // Overwrites the shared TransManagerRef field with the target device's manager each
            // time, so after a poll the field refers to the manager of the last device read.
            TransManagerRef = Device.TransManagerRef;
            trans.Command = "ReadSingle";
            trans.Instance = Instance;
            trans.Class = Class;
            trans.ReadCallback = new Callback(ReadSingleSensor);
            // All three branches choose member 22, so the class alone decides what is read.
            if (Class == 4) trans.Member = 22;
            else if (Class == 25) trans.Member = 22;
            else trans.Member = 22;
            trans.CoeIndex = 129;
            trans.Device = Device;
            trans.Address = Device.DeviceInfo.WatbusAddress;
            trans.EcatDevice = Device.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = Device.WatbusDevice;
            trans.Connection = Device.MyWatbusConnection;
            // Tag carries the LoggingSensor index through the transaction manager;
            // ReadSingleSensor casts it back to int to know which entry to update.
            trans.Tag = PollingSensorNumber;    // Back Pointer of what sensor 

            TransManagerRef.QueueRequest(trans);
        }
        #endregion

        #region ReadSingleSensor
        /// <summary>
        /// Only points of class 4, 25 or 26 with member 22 update SensorValue; all other points are
        /// ignored.
        /// </summary>
        private void ReadSingleSensor(Transaction Trans)
        {
            // A null transaction or a reply without points leaves every sensor value unchanged.
            if (Trans == null) return;
            if (Trans.PointsList == null) return;
            
            foreach (CmiPoint cmipoint in Trans.PointsList)
            {
                // trans.Tag from back pointer
                int Ndx = (int)(Trans.Tag);

                // Every point in the reply is written to the same sensor index, so a reply with
                // more than one matching point leaves the last point's value.
                if (cmipoint.Class == 4)
                {
                    switch (cmipoint.Member)
                    {
	                    case 22:	
                        { LoggingSensor[Ndx].SensorValue = cmipoint.FloatValue; break; }

                        default:
                            break;
                    }

                }
                if (cmipoint.Class == 25 || cmipoint.Class == 26)
                {
                    switch (cmipoint.Member)
                    {
	                    case 22:
                        { LoggingSensor[Ndx].SensorValue = cmipoint.FloatValue; break; }

                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        #region FindDevice (private)
        /// <summary>
        /// Returns the first device in AllDevices whose zone matches, or null when there is none or
        /// the list is null. ReadOneSensor treats null as an offline module.
        /// </summary>
        private DeviceClass FindDevice(byte Zone)
        {
            if (AllDevices == null) return null;

            foreach (DeviceClass d in AllDevices)
            {
                if (d.DeviceInfo.Zone == Zone)
                {
                    return d;
                }
            }
            return null;
        }
        #endregion
    }
}
