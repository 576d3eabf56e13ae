/*
 * Shows the sensor and setpoint sources of each heater on Device in a WinForms grid, lets the user
 * stage new choices in editable columns, and writes the staged choices back as single parameter
 * writes. RefreshGrid lays out one section per heater through AddHeaterToGrid. Each combo cell
 * carries a Tag list of numeric tokens that runs parallel to its Items, and WriteGrid uses that
 * list to turn the chosen text back into the token it sends through WriteModelClassMember.
 * WriteGrid clears staged cells once it has read them, so an edit is not sent again on the next
 * call. Apart from the grid, the class keeps a table of 48 logging sensors, loaded from
 * LoggingSensors.txt or built from defaults. PollLoggingSensors walks that table with a
 * round-robin cursor and queues reads whose replies ReadSingleSensor stores back into the table.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Talvevan.EZZone.Watbus; 


namespace Talvevan.IxvaTix
{
    /// <summary>
    /// The constructor builds only LoggingSensor; Grid, Device, ModelPid, MetrologyRef and
    /// AllDevices are public fields that this class never assigns, so the caller must set them.
    /// </summary>
    public class SourcesClass
    {
        /// <summary>
        /// RefreshGrid fills this grid and WriteGrid reads it back, with columns addressed through
        /// the SourceCol indexes; RefreshGrid returns at once while it is null.
        /// </summary>
        public DataGridView Grid;

        /// <summary>
        /// RefreshGrid reads entries 0 and 1 before its Grid null check, so the list must hold at
        /// least two entries whenever RefreshGrid runs.
        /// </summary>
        public List<ModelPidClass> ModelPid;

        public List<AtsClass> Ats;

        /// <summary>
        /// Every heater row value is read from this device at index 129, with the heater number as
        /// instance, and every WriteGrid change is written to it; AddHeaterToGrid adds nothing
        /// while it is null.
        /// </summary>
        public DeviceClass Device;

        /// <summary>
        /// Optional; when set, it supplies the display name of the wafer TC sensor chosen for a
        /// heater.
        /// </summary>
        public MetrologyClass MetrologyRef;

        /// <summary>
        /// Searched by zone, both to label the remote device column and to choose the device a
        /// logging sensor read is sent to.
        /// </summary>
        public List<DeviceClass> AllDevices;

        /// <summary>
        /// ReadOneSensor overwrites this with the transaction manager of the device it queues on,
        /// so it holds whichever device was queued last.
        /// </summary>
        public TransactionManagerClass TransManagerRef;

        /// <summary>
        /// Indexed by sensor number minus one; ReadSingleSensor stores read values into it and
        /// WriteGrid edits its source, zone and instance.
        /// </summary>
        public List<LoggingSensorClass> LoggingSensor;
        /// <summary>
        /// Round-robin cursor for PollLoggingSensors, wrapping back to 0 after the last entry.
        /// </summary>
        int PollSensorNumber = 0;
        /// <summary>
        /// Marks a zone or instance as not entered. WriteGrid skips any zone or instance equal to
        /// 255, so the value 255 itself cannot be written from the grid.
        /// </summary>
        const byte READ_ONLY = 255;
        const int NumberLoggingSensors = 48;


        /// <summary>
        /// Reads LoggingSensors.txt from the current working directory when the file exists and
        /// otherwise builds a fixed zone layout; either way the table ends with at least 48
        /// entries.
        /// </summary>
        public SourcesClass()
        {
            LoggingSensor = new List<LoggingSensorClass>();
            if (File.Exists("LoggingSensors.txt"))
            {
                StreamReader reader = new StreamReader("LoggingSensors.txt");

                // The first line is a header and is read only to skip past it.
                string description = reader.ReadLine();
                int count = 0;
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();

                    LoggingSensorClass sensor = new LoggingSensorClass();

                    // A data line must hold name, source, zone and instance separated by commas. A
                    // line with fewer fields throws IndexOutOfRangeException, and a non-numeric or
                    // out-of-range field makes Parse throw, which ends construction.
                    string[] strings = line.Split(',');
                    sensor.Name = strings[0];
                    sensor.Source = UInt16.Parse(strings[1]);
                    sensor.Zone = byte.Parse(strings[2]);
                    sensor.Instance = byte.Parse(strings[3]);
                    count++;
                    LoggingSensor.Add(sensor);
                }

                // Pads a short file with TC sensor entries named after their position. For
                // example, a file with 10 sensors gets Sensor11 through Sensor48, each with source
                // 142 and zone and instance 0.
                while (LoggingSensor.Count < NumberLoggingSensors)
                {
                    LoggingSensorClass sensor = new LoggingSensorClass();
                    sensor.Source = 142;
                    sensor.Name = "Sensor" + (LoggingSensor.Count + 1).ToString();
                    LoggingSensor.Add(sensor);
                    sensor.Zone = 0;
                    sensor.Instance = 0;

                }
            }
            else
            {
                // Default layout: i from 0 to 15 map to zone 2, instances 1 to 16; i from 16 to 31
                // map to zone 3, instances 1 to 16; i of 32 maps to zone 4, instance 1; i from 33
                // to 38 map to zone 5, instances 1 to 6; i from 39 to 47 keep the zone and
                // instance that a new LoggingSensorClass starts with.
                for (int i = 0; i < NumberLoggingSensors; i++)
                {
                    LoggingSensorClass sensor = new LoggingSensorClass();
                    sensor.Source = 142;
                    sensor.Name = "Sensor" + (i + 1).ToString();
                    if (i < 16)
                    {
                        sensor.Zone = 2;
                        sensor.Instance = (byte)(i + 1);
                    }
                    else if (i < 32)
                    {
                        sensor.Zone = 3;
                        // For example, i of 16 gives instance 1 and i of 31 gives instance 16.
                        sensor.Instance = (byte)(i - 15);
                    }
                    else if (i < 33)
                    {
                        sensor.Zone = 4;
                        // Only i of 32 reaches this branch, giving instance 1.
                        sensor.Instance = (byte)(i - 31);
                    }
                    else if (i < 39)
                    {
                        sensor.Source = 142;
                        sensor.Zone = 5;
                        // i of 33 gives instance 1 and i of 38 gives instance 6.
                        sensor.Instance = sensor.Instance = (byte)(i - 32);
                    }

                    LoggingSensor.Add(sensor);
                }

            }
        }

        ~SourcesClass()
        {

        }


        /// <summary>
        /// Rebuilds the heater rows from current device values. It makes sure the grid has 9 rows
        /// per zone, attaches the source context menu once, then lays out heater sections one after
        /// another, with each call returning the next free row.
        /// </summary>
        public void RefreshGrid()
        {
            int row = 0;

            Color color = Color.Black;
            DataGridViewRow r;

           Font font = new System.Drawing.Font("Arial", 12);

            ModelPidClass heater1 = ModelPid[0];
            ModelPidClass heater2 = ModelPid[1];

            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            dataGridViewCellStyle3.Font = new Font("Arial", 12);
            dataGridViewCellStyle3.Font = new Font(dataGridViewCellStyle3.Font, FontStyle.Bold);
            DataGridViewTextBoxCell cell;

            if (Grid == null) return;

            // The menu and its handlers are created only when the grid has no menu, so repeated
            // refreshes do not stack duplicate handlers.
            if (Grid.ContextMenuStrip == null)
            {
                Grid.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
                Grid.ContextMenuStrip.Items.Add("Reference Sensor");
                Grid.ContextMenuStrip.Items.Add("Heater Ohms");
                Grid.ContextMenuStrip.Items.Add("Remote SP");
                Grid.ContextMenuStrip.Items.Add("Local SP");
                Grid.ContextMenuStrip.Items.Add("Analog In");
                Grid.ContextMenuStrip.Items.Add("None");
                Grid.ContextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(ContextMenuStrip_ItemClicked);
                Grid.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Opening);
            }   
            while (Grid.Rows.Count < (9 * Services.FeatureSet.Zones)) Grid.Rows.Add();

            // Heaters 1 and 2 are laid out for any zone count. 3 zones add heater 3, and 6 zones
            // add heaters 3 to 6, passing the two ModelPid entries alternately.
            row = AddHeaterToGrid(heater1, 1, row);
            row = AddHeaterToGrid(heater2, 2, row);
            if (Services.FeatureSet.Zones ==3) row = AddHeaterToGrid(heater2, 3, row);
            if (Services.FeatureSet.Zones == 6)
            {
                row = AddHeaterToGrid(heater1, 3, row);
                row = AddHeaterToGrid(heater2, 4, row);
                row = AddHeaterToGrid(heater1, 5, row);
                row = AddHeaterToGrid(heater2, 6, row);
            }
        }

        /// <summary>
        /// Writes one 9-row heater section starting at RowIndex and returns the index after it. The
        /// rows are: header, control sensor, filament temperature, load via filament, pedestal TC,
        /// wafer TC, setpoint source, remote power and a blank separator. With no Device, or when
        /// parameter 35 for this heater is not valid, it writes nothing and returns RowIndex
        /// unchanged, so the next heater takes these rows; for example, with heater 1 invalid,
        /// heater 2 starts at row 0.
        /// </summary>
        private int AddHeaterToGrid(ModelPidClass Heater, byte HtrNumber, int RowIndex)
        {
           
            Color color = Color.Black;
            DataGridViewRow r;
            Font font = new System.Drawing.Font("Arial", 12);

            if (Device == null) return RowIndex;
            if (!Device.FindParamViaCMI(129, 35, HtrNumber).Valid) return RowIndex;

            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            dataGridViewCellStyle3.Font = new Font("Arial", 12);
            dataGridViewCellStyle3.Font = new Font(dataGridViewCellStyle3.Font, FontStyle.Bold);

            color = Color.Black;
            // Header row: no row Tag is set here, so WriteGrid passes it over, and every New
            // column is locked.
            r = Grid.Rows[RowIndex++];
            r.DefaultCellStyle.ForeColor = color;
            r.Cells[0].Tag = "";
            r.Cells[SourceCol.Item].Value = "Heater " + HtrNumber.ToString();
            r.Cells[SourceCol.Item].Style = dataGridViewCellStyle3;
            r.Cells[SourceCol.NewSelection].ReadOnly = true;
            r.Cells[SourceCol.NewSource].ReadOnly = true;
            r.Cells[SourceCol.NewZone].ReadOnly = true;
            r.Cells[SourceCol.NewInstance].ReadOnly = true;

            color = Color.Purple;
            r = Grid.Rows[RowIndex++];
            r.Cells[0].Tag = "WideEnum";
            r.DefaultCellStyle.ForeColor = color;
            // A row Tag marks the row as writable, since WriteGrid skips rows whose Tag is null.
            r.Tag = (byte)34;
            r.Cells[SourceCol.Item].Value = "Control Sensor";
            r.Cells[SourceCol.Location].Value = HtrNumber;           
            // Values are read live from Device on each refresh and shown with one decimal.
            r.Cells[SourceCol.Value].Value = Device.FindParamViaCMI(129, 35, HtrNumber).Value.Float.ToString("F1");            
            r.Cells[SourceCol.Error].Value = ErrorToString(Device.FindParamViaCMI(129, 5, HtrNumber).Value.Byte);            
            r.Cells[SourceCol.Selected].Value = SourceToString(Device.FindParamViaCMI(129, 34, HtrNumber).Value.UInt16);
            r.Cells[SourceCol.Zone].Value = "";
            r.Cells[SourceCol.Instance].Value = "";

            // The combo is built only when the cell is not one already, so a refresh keeps a
            // choice the user has staged. Items and the Tag list run in parallel, and WriteGrid
            // sends the token at the chosen item's index; for example, Pedestal TC at index 1
            // gives 95.
            if (r.Cells[SourceCol.NewSelection] is DataGridViewComboBoxCell)           
            {               
            }
            else
            {
                DataGridViewComboBoxCell cbcell;
                cbcell = new DataGridViewComboBoxCell();
                List<ushort> cbcell_Tag = new List<ushort>();
                cbcell.Items.Add("Load<Filament");
                cbcell_Tag.Add(1458);
                cbcell.Items.Add("Pedestal TC");
                cbcell_Tag.Add(95);
                cbcell.Items.Add("Wafer TC");
                cbcell_Tag.Add(1329);
                cbcell.Items.Add("Filament");
                cbcell_Tag.Add(1183);
                cbcell.Items.Add("Wattage");
                cbcell_Tag.Add(1697);
                // Virtual TC is offered only when the feature set is for ASM, and it is appended
                // last so its token 2252 stays aligned at index 5.
                if (Services.FeatureSet.ForASM)
                {
                    cbcell.Items.Add("Virtual TC");
                    cbcell_Tag.Add(2252);
                }
                cbcell.Tag = cbcell_Tag;

                r.Cells[SourceCol.NewSelection] = cbcell;
                if (Services.FeatureSet.ForASM)
                {
                    // The tooltip lists the token behind each item, so the user can see which
                    // number each choice writes.
                    r.Cells[SourceCol.NewSelection].ToolTipText = "1458 = Load\r\n95 = Pedestal TC\r\n1329 = Wafer TC\r\n1183 = Filaments\r\n1697 = Wattage\r\n2252 = Virtual TC";
                }
                else
                {
                    r.Cells[SourceCol.NewSelection].ToolTipText = "1458 = Load\r\n95 = Pedestal TC\r\n1329 = Wafer TC\r\n1183 = Filaments\r\n1697 = Wattage\r\n";
                }
            }

            // The control sensor row stages only a selection, so its source, zone and instance
            // cells are locked and greyed.
            r.Cells[SourceCol.NewSource].ReadOnly = true;
            r.Cells[SourceCol.NewInstance].ReadOnly = true;
            r.Cells[SourceCol.NewZone].ReadOnly = true;
            r.Cells[SourceCol.NewSource].Style.BackColor = Color.LightGray;
            r.Cells[SourceCol.NewInstance].Style.BackColor = Color.LightGray;
            r.Cells[SourceCol.NewZone].Style.BackColor = Color.LightGray;

            color = Color.Red;
            // Display-only row: every New cell is locked and greyed, the zone is shown as 0 and
            // the instance is the heater number.
            r = Grid.Rows[RowIndex++];
            r.Cells[0].Tag = "WideEnum";
            r.DefaultCellStyle.ForeColor = color;
            r.Tag = (byte)34;
            r.Cells[SourceCol.Item].Value = "Heater Filament Temperature";
            r.Cells[SourceCol.Location].Value = HtrNumber;
            r.Cells[SourceCol.Value].Value = Device.FindParamViaCMI(129, 38, HtrNumber).Value.Float.ToString("F1");
            r.Cells[SourceCol.Error].Value = "None";
            r.Cells[SourceCol.Source].Value = "Ohms->Temp";
            r.Cells[SourceCol.Zone].Value = "0";
            r.Cells[SourceCol.Instance].Value = HtrNumber.ToString();
            // Zone 0 labels the row with the model number of the PGL device, or with This Device
            // when there is none.
            r.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, 0);
            r.Cells[SourceCol.NewSelection].ReadOnly = true;
            r.Cells[SourceCol.NewSource].ReadOnly = true;
            r.Cells[SourceCol.NewInstance].ReadOnly = true;
            r.Cells[SourceCol.NewZone].ReadOnly = true;
            r.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;
            r.Cells[SourceCol.NewSource].Style.BackColor = Color.LightGray;
            r.Cells[SourceCol.NewInstance].Style.BackColor = Color.LightGray;
            r.Cells[SourceCol.NewZone].Style.BackColor = Color.LightGray;

            color = Color.DarkRed;
            // Also display-only, with every New cell locked and greyed.
            r = Grid.Rows[RowIndex++];
            r.Cells[0].Tag = "WideEnum";
            r.DefaultCellStyle.ForeColor = color;
            r.Tag = (byte)34;
            r.Cells[SourceCol.Item].Value = "Load via Filament Temperature";
            r.Cells[SourceCol.Location].Value = HtrNumber;
            r.Cells[SourceCol.Value].Value = Device.FindParamViaCMI(129, 42, HtrNumber).Value.Float.ToString("F1");
            r.Cells[SourceCol.Error].Value = "None";
            r.Cells[SourceCol.Source].Value = "Cal Table";
            r.Cells[SourceCol.Zone].Value = "";
            r.Cells[SourceCol.Instance].Value = "";
            r.Cells[SourceCol.NewSelection].ReadOnly = true;
            r.Cells[SourceCol.NewSource].ReadOnly = true;
            r.Cells[SourceCol.NewInstance].ReadOnly = true;
            r.Cells[SourceCol.NewZone].ReadOnly = true;
            r.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;
            r.Cells[SourceCol.NewSource].Style.BackColor = Color.LightGray;
            r.Cells[SourceCol.NewInstance].Style.BackColor = Color.LightGray;
            r.Cells[SourceCol.NewZone].Style.BackColor = Color.LightGray;

            // The Zone read here comes from member 3 and names the remote device of the pedestal
            // row. The wafer TC row then reads all five values again, taking its zone from member
            // 66 instead.
            ushort Select = Device.FindParamViaCMI(129, 64, HtrNumber).Value.UInt16;
            byte Zone = Device.FindParamViaCMI(129, 3, HtrNumber).Value.Byte;
            byte Instance = Device.FindParamViaCMI(129, 65, HtrNumber).Value.Byte;
            float Setpoint = Device.FindParamViaCMI(129, 67, HtrNumber).Value.Float;
            ushort ErrorType = Device.FindParamViaCMI(129, 68, HtrNumber).Value.UInt16;
            color = Color.Green;
            r = Grid.Rows[RowIndex++];
            r.Cells[0].Tag = "WideEnum";
            r.DefaultCellStyle.ForeColor = color;
            r.Tag = (byte)34;
            r.Cells[SourceCol.Item].Value = "Pedestal TC Sensor";
            r.Cells[SourceCol.Location].Value = HtrNumber;
            r.Cells[SourceCol.Value].Value = Device.FindParamViaCMI(129, 39, HtrNumber).Value.Float.ToString("F1");
            r.Cells[SourceCol.Error].Value = ErrorToString(Device.FindParamViaCMI(129, 5, HtrNumber).Value.UInt16);
            // The pedestal row reads source member 1, zone member 3 and instance member 2, the
            // same members WriteGrid writes for this row.
            r.Cells[SourceCol.Source].Value = SourceToString(Device.FindParamViaCMI(129, 1, HtrNumber).Value.UInt16);
            r.Cells[SourceCol.Zone].Value = Device.FindParamViaCMI(129, 3, HtrNumber).Value.Byte.ToString();
            r.Cells[SourceCol.Instance].Value = Device.FindParamViaCMI(129, 2, HtrNumber).Value.Byte.ToString();
            r.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, Zone); ;
            r.Cells[SourceCol.NewSelection].ReadOnly = true;
            r.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;

            // The pedestal and wafer TC rows offer the same three source tokens, 142, 240 and 241,
            // while their zone and instance stay editable as free text.
            if (r.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell)           
            {               
            }
            else
            {
                DataGridViewComboBoxCell cb99cell;
                cb99cell = new DataGridViewComboBoxCell();
                List<ushort> cb99cell_Tag = new List<ushort>();
                cb99cell.Items.Add("TC Sensor");
                cb99cell_Tag.Add(142);
                cb99cell.Items.Add("Metrology Avg");
                cb99cell_Tag.Add(240);
                cb99cell.Items.Add("Pv Math");
                cb99cell_Tag.Add(241);
                cb99cell.Tag = cb99cell_Tag;

                r.Cells[SourceCol.NewSource] = cb99cell;
                r.Cells[SourceCol.NewSource].ToolTipText = "142 = TC Analog Input (TC,RTD, Optical...)\r\n240 = Metrology\r\n241 = PV Math\r\n";
            }

            color = Color.BlueViolet;
            r = Grid.Rows[RowIndex++];
            r.Cells[0].Tag = "WideEnum";
            r.DefaultCellStyle.ForeColor = color;
            r.Tag = (byte)34;
            Select = Device.FindParamViaCMI(129, 64, HtrNumber).Value.UInt16;
            Zone = Device.FindParamViaCMI(129, 66, HtrNumber).Value.Byte;
            Instance = Device.FindParamViaCMI(129, 65, HtrNumber).Value.Byte;
            Setpoint = Device.FindParamViaCMI(129, 67, HtrNumber).Value.Float;
            ErrorType = Device.FindParamViaCMI(129, 68, HtrNumber).Value.UInt16;
            string sensorName;
            // The Item text is one of three labels. Source 240 with zone 0 gives the metrology
            // group average label. Otherwise a name from MetrologyRef is used when it returns one
            // for this zone, instance and source, and the plain label is the fallback. WriteGrid
            // handles all three forms.
            if (MetrologyRef == null) sensorName = null;
            else sensorName = MetrologyRef.GetSensorName(Zone, Instance, Select);
            if (Select == 240 && Zone == 0) r.Cells[SourceCol.Item].Value = "Wafer TC (Metrology Group Avg)";
            else if (sensorName != null) r.Cells[SourceCol.Item].Value = "Wafer TC: " + sensorName;
            else r.Cells[SourceCol.Item].Value = "Wafer TC Sensor";
            r.Cells[SourceCol.Location].Value = HtrNumber;
            r.Cells[SourceCol.Value].Value = Setpoint.ToString("F1");
            r.Cells[SourceCol.Error].Value = ErrorToString(ErrorType);
            r.Cells[SourceCol.Source].Value = SourceToString(Select);
            r.Cells[SourceCol.Zone].Value = Zone.ToString();
            r.Cells[SourceCol.Instance].Value = Instance.ToString();
            r.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, Zone);
            r.Cells[SourceCol.NewSelection].ReadOnly = true;
            r.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;

            if (r.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell)           
            {               
            }
            else
            {
                DataGridViewComboBoxCell cb99cell;
                cb99cell = new DataGridViewComboBoxCell();
                List<ushort> cb99cell_Tag = new List<ushort>();
                cb99cell.Items.Add("TC Sensor");
                cb99cell_Tag.Add(142);
                cb99cell.Items.Add("Metrology Avg");
                cb99cell_Tag.Add(240);
                cb99cell.Items.Add("Pv Math");
                cb99cell_Tag.Add(241);
                cb99cell.Tag = cb99cell_Tag;

                r.Cells[SourceCol.NewSource] = cb99cell;
                r.Cells[SourceCol.NewSource].ToolTipText = "142 = TC Analog Input (TC,RTD, Optical...)\r\n240 = Metrology\r\n241 = PV Math\r\n";
            }

            // Setpoint source row: member 37 is the selection shown in Selected and member 6 is
            // the source, with zone in member 8, instance in 7, value in 9 and error in 10.
            // WriteGrid writes back 37, 6, 8 and 7.
            ushort Source103 = Device.FindParamViaCMI(129, 6, HtrNumber).Value.UInt16;
            ushort SourceAlt103 = Device.FindParamViaCMI(129, 37, HtrNumber).Value.UInt16;
            string SourceString = SourceToString(Source103);
            byte Zone103 = Device.FindParamViaCMI(129, 8, HtrNumber).Value.Byte;
            byte Instance103 = Device.FindParamViaCMI(129, 7, HtrNumber).Value.Byte;
            float SpValue103 = Device.FindParamViaCMI(129, 9, HtrNumber).Value.Float;
            ushort Error103 = Device.FindParamViaCMI(129, 10, HtrNumber).Value.UInt16;
            // For selection 1329 the text names the remote zone and instance; for example, zone 3
            // with instance 2 gives Zone 3-2.
            string SpSelect103 = SpSourceSelectAsString(SourceAlt103, Zone103, Instance103);
            color = Color.Blue;
            r = Grid.Rows[RowIndex++];
            r.Cells[0].Tag = "WideEnum";
            r.DefaultCellStyle.ForeColor = color;
            r.Tag = (byte)34;
            r.Cells[SourceCol.Item].Value = "Set Point Source";
            r.Cells[SourceCol.Location].Value = HtrNumber;
            r.Cells[SourceCol.Value].Value = SpValue103.ToString();
            r.Cells[SourceCol.Error].Value = ErrorToString(Error103);
            r.Cells[SourceCol.Selected].Value = SpSelect103;
            r.Cells[SourceCol.Source].Value = SourceToString(Source103);
            if (SourceString == "Local SP")
            {
                r.Cells[SourceCol.Source].Style.ForeColor = Color.LightGray;
                r.Cells[SourceCol.Zone].Style.ForeColor = Color.LightGray;
                r.Cells[SourceCol.Instance].Style.ForeColor = Color.LightGray;
            }
            else
            {
                r.Cells[SourceCol.Source].Style.ForeColor = color;
                r.Cells[SourceCol.Zone].Style.ForeColor = color;
                r.Cells[SourceCol.Instance].Style.ForeColor = color;
            }
            r.Cells[SourceCol.Zone].Value = Zone103.ToString();
            r.Cells[SourceCol.Instance].Value = Instance103.ToString();
            r.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, Zone103);

            // This row has both a selection combo (Local SP 2057, Remote SP 1329) and a source
            // combo, so neither New column is locked here.
            if (r.Cells[SourceCol.NewSelection] is DataGridViewComboBoxCell)           
            {               
            }
            else
            {
                DataGridViewComboBoxCell cb103cell;
                cb103cell = new DataGridViewComboBoxCell();
                List<ushort> cb103cell_Tag = new List<ushort>();
                cb103cell.Items.Add("Local SP");
                cb103cell_Tag.Add(2057);
                cb103cell.Items.Add("Remote SP");
                cb103cell_Tag.Add(1329);
                cb103cell.Tag = cb103cell_Tag;
                r.Cells[SourceCol.NewSelection] = cb103cell;
                r.Cells[SourceCol.NewSelection].ToolTipText =  "1329 = Remote SP\r\n2057 = Local SP";

            }

            if (r.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell)           
            {               
            }
            else
            {
               DataGridViewComboBoxCell cb103rcbcell;
               cb103rcbcell = new DataGridViewComboBoxCell();
                List<ushort> cb103rcbcell_Tag = new List<ushort>();
                cb103rcbcell.Items.Add("Closed SP");
                cb103rcbcell_Tag.Add(242);
                cb103rcbcell.Items.Add("Math");
                cb103rcbcell_Tag.Add(240);
                cb103rcbcell.Items.Add("PV Math");
                cb103rcbcell_Tag.Add(241);
                cb103rcbcell.Items.Add("Variable");
                cb103rcbcell_Tag.Add(245);
                cb103rcbcell.Tag = cb103rcbcell_Tag;
                r.Cells[SourceCol.NewSource] = cb103rcbcell;
                r.Cells[SourceCol.NewSource].ToolTipText =  "242 = Closed SP\r\n240 = Math\r\n241 = PV Math\r\n245 = Variable\r\n";
            }

            // The remote power row uses source member 55, instance 56, zone 57, value 58 and error
            // 59, and WriteGrid writes back 55, 57 and 56.
            ushort Source109 = Device.FindParamViaCMI(129, 55, HtrNumber).Value.UInt16;
            string SourceString1 = SourceToString(Source109);
            byte Zone109 = Device.FindParamViaCMI(129, 57, HtrNumber).Value.Byte;
            byte Instance109 = Device.FindParamViaCMI(129, 56, HtrNumber).Value.Byte;
            float Setpoint109 = Device.FindParamViaCMI(129, 58, HtrNumber).Value.Float;
            ushort ErrorType109 = Device.FindParamViaCMI(129, 59, HtrNumber).Value.UInt16;
            color = Color.DarkCyan;
            r = Grid.Rows[RowIndex++];
            r.Cells[0].Tag = "WideEnum";
            r.DefaultCellStyle.ForeColor = color;
            r.Tag = (byte)34;
            r.Cells[SourceCol.Item].Value = "Remote Power";
            r.Cells[SourceCol.Location].Value = HtrNumber;
            r.Cells[SourceCol.Value].Value = Setpoint109.ToString("F1");
            r.Cells[SourceCol.Error].Value = ErrorToString(ErrorType109);
            r.Cells[SourceCol.Source].Value = SourceToString(Source109);
            r.Cells[SourceCol.Zone].Value = Zone109;
            r.Cells[SourceCol.Instance].Value = Instance109;
            r.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, Zone109);

            r.Cells[SourceCol.NewSelection].ReadOnly = true;
            r.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;
            if (r.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell)           
            {               
            }
            else
            {
                DataGridViewComboBoxCell cb109cell;
                cb109cell = new DataGridViewComboBoxCell();
                List<ushort> cb109cell_Tag = new List<ushort>();
               cb109cell.Items.Add("None");
                cb109cell_Tag.Add(61);
                cb109cell.Items.Add("ModelPid");
                cb109cell_Tag.Add(71);
                cb109cell.Items.Add("Power");
                cb109cell_Tag.Add(73);
                cb109cell.Tag = cb109cell_Tag;

                r.Cells[SourceCol.NewSource] = cb109cell;
                r.Cells[SourceCol.NewSource].ToolTipText =  "61 = None\r\n71 = ModelPid\r\n73 = Power\r\n";
            }

            // The blank separator row closes the section; its New cells are locked so nothing can
            // be staged on it.
            r = Grid.Rows[RowIndex++];
            r.Cells[SourceCol.NewSelection].ReadOnly = true;
            r.Cells[SourceCol.NewSource].ReadOnly = true;
            r.Cells[SourceCol.NewZone].ReadOnly = true;
            r.Cells[SourceCol.NewInstance].ReadOnly = true;

            return RowIndex;
        }

        /// <summary>
        /// Labels the device serving a zone. Bus 0 or no device list gives an empty string. Zone 0
        /// gives the model number of the first device of type PGL, or This Device when there is
        /// none. Any other zone gives the model number of the first device with that zone, or Off
        /// Line when none matches.
        /// </summary>
        private string GetModuleName(byte Bus, byte Zone)
        {
            if (Bus == 0) return "";
            if (AllDevices == null) return "";
            if (Zone == 0)
            {
                foreach (DeviceClass d in AllDevices)
                {
                    if (d.Type == "PGL")
                    {
                        return d.DeviceInfo.ModelNumber;
                    }
                }
                return "This Device";
            }
            
            foreach (DeviceClass d in AllDevices)
            {                
                if (d.DeviceInfo.Zone == Zone)
                {
                    return d.DeviceInfo.ModelNumber;
                }
            }
            return "Off Line";
        }

        /// <summary>
        /// Turns a source token into its display name. An unknown token shows its number, so 999
        /// gives ??? (999), and 61 also carries its number as None (61).
        /// </summary>
        private string SourceToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                case 61: return "None (" + SourceToken.ToString() + ")";
                case 142: return "TC Sensor";
                case 240: return "Metrology";
                case 241: return "PV Math";
                case 242: return "User Closed";
                case 243: return "User Open";
                case 126: return "Effort Limit";
                case 71: return "Model Pid";
                case 73: return "Power";

                case 95: return "Pedestal TC";
                case 245: return "Variable";
                case 1458: return "Load<Filament";
                case 1183: return "Filament";
                case 1329: return "Wafer TC";

                case 1697: return "Wattage";
                case 2252: return "Virtual TC";
            }

            return "??? (" + SourceToken.ToString() + ")";
        }

        /// <summary>
        /// Only the two selection tokens offered by the setpoint combo have names; any other value
        /// gives ???.
        /// </summary>
        public string SpSourceSelectAsString(ushort SpSourceSelect, byte SpZone, byte SpInstance)
        {
            switch (SpSourceSelect)
            {
                case 1329: return "Zone " + SpZone.ToString() + "-" + SpInstance.ToString();
                case 2057: return "Local SP";
            }
            return "???";
        }

        /// <summary>
        /// Works like SourceToString but names some tokens differently, such as Heater Ohms for 142
        /// and Math for 240, and puts the number in parentheses after every name.
        /// </summary>
        private string AtsSourceToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                case 61: return "None (" + SourceToken.ToString() + ")";
                case 142: return "Heater Ohms (" + SourceToken.ToString() + ")";
                case 240: return "Math (" + SourceToken.ToString() + ")";
                case 242: return "User Closed (" + SourceToken.ToString() + ")";
                case 243: return "User Open (" + SourceToken.ToString() + ")";
                case 126: return "Effort Limit (" + SourceToken.ToString() + ")";
                case 71: return "Model Pid (" + SourceToken.ToString() + ")";
            }

            return "??? (" + SourceToken.ToString() + ")";
        }

        /// <summary>
        /// Maps an error token to text: 0 gives an empty cell, 61 gives None, and an unknown code
        /// gives ???. A byte passed by a caller is widened to ushort.
        /// </summary>
        private string ErrorToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                case 0: return "";
                case 61: return "None";
                case 65: return "Open";
                case 127: return "Shorted";
                case 1617: return "Stale";
                case 246: return "UnMapped";
                case 32: return "Connect Failed";
                case 140: return "Sensor Error";
              }
            return "???";
        }

        /// <summary>
        /// Puts a fixed token into the selected column of a fixed row. Reference Sensor and Heater
        /// Ohms set row 0 to 1329 and 2057, Remote sets row 3 to 1329, and None and Analog In set
        /// row 7 to 61 and 142. The first three columns are ignored.
        /// </summary>
        private void ContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The column comes from the first selected cell, so this throws when no cell is
            // selected.
            int col = Grid.SelectedCells[0].ColumnIndex;
            if (col < 3) return;

            if (e.ClickedItem.Text == "Reference Sensor") 
            {
                Grid.Rows[0].Cells[col].Value = 1329; 
            }
            else if (e.ClickedItem.Text.Contains("Heater Ohms")) 
            {
                Grid.Rows[0].Cells[col].Value = 2057; 
            }
            else if (e.ClickedItem.Text.Contains("Remote")) 
            {
                Grid.Rows[3].Cells[col].Value = 1329; 
            }
            else if (e.ClickedItem.Text.Contains("Internal")) 
            {
                Grid.Rows[3].Cells[col].Value = 2057; 
            }
            else if (e.ClickedItem.Text.Contains("None")) 
            { 
                Grid.Rows[7].Cells[col].Value = 61; 
            }
            else if (e.ClickedItem.Text.Contains("Analog In")) 
            { 
                Grid.Rows[7].Cells[col].Value = 142; 
            }
        }

        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Sends every change staged in the New columns to the device, or into LoggingSensor for
        /// logging sensor rows, then clears the staged cells. Grid must be set, and RefreshGrid
        /// must already have built the combo cells, because a staged selection or source is cast to
        /// a combo cell and looked up in its Tag list.
        /// </summary>
        public void WriteGrid()
        {
            byte HeaterNumber = 0;
            byte Zone = 255;
            byte Instance = 255;

            string SourceSelectString;
            ushort SourceSelect;

            List<ushort> SourceSelectTag;

            string SourceString;
            ushort Source;
            List<ushort> SourceTag;

            DataGridViewComboBoxCell cell;

            int LoggingSensorNumber;
            bool IsLoggingSensor;

            foreach (DataGridViewRow r in Grid.Rows)
            {
                // Untagged rows and rows with an empty Item are not writable.
                if (r.Tag == null) continue;
                if (r.Cells[SourceCol.Item].Value.ToString() == null) continue;
                if (r.Cells[SourceCol.Item].Value.ToString() == "") continue;
                LoggingSensorNumber = 0;
                IsLoggingSensor = false;
                // A Location containing Sensor marks a logging sensor row: Sensor12 gives index 11
                // into LoggingSensor, and the heater number is set to the sentinel. Any other
                // Location is the heater number, used as the parameter instance.
                if (r.Cells[SourceCol.Location].Value.ToString().Contains("Sensor"))
                {
                    HeaterNumber = READ_ONLY;
                    IsLoggingSensor = true;
                    string SensorNumberText = r.Cells[SourceCol.Location].Value.ToString();
                    SensorNumberText = SensorNumberText.Replace("Sensor", "");
                    LoggingSensorNumber = Int32.Parse(SensorNumberText) - 1;
                }
                else
                {
                    HeaterNumber = Convert.ToByte(r.Cells[SourceCol.Location].Value);
                }
                // Resets the background of the New cells to that of column 2, removing the grey
                // that AddHeaterToGrid applied until the next refresh greys them again.
                r.Cells[SourceCol.NewSelection].Style.BackColor = r.Cells[2].Style.BackColor;
                r.Cells[SourceCol.NewSource].Style.BackColor = r.Cells[2].Style.BackColor;
                r.Cells[SourceCol.NewInstance].Style.BackColor = r.Cells[2].Style.BackColor;
                r.Cells[SourceCol.NewZone].Style.BackColor = r.Cells[2].Style.BackColor;
                // Each row starts with nothing staged: zone and instance at the 255 sentinel, and
                // selection and source empty.
                Zone = READ_ONLY;
                Instance = READ_ONLY;
                SourceSelectString = "";
                SourceSelect = 0;
                if (r.Cells[SourceCol.NewSelection].Value != null)
                {
                    if (r.Cells[SourceCol.NewSelection].Value != "")
                    {
                        cell = (DataGridViewComboBoxCell)r.Cells[SourceCol.NewSelection];
                        SourceSelectString = r.Cells[SourceCol.NewSelection].Value.ToString();
                        SourceSelectTag = (List<ushort>)r.Cells[SourceCol.NewSelection].Tag;
                        // The token is the Tag entry at the index of the chosen text in Items; for
                        // example, Metrology Avg at index 1 of the source combo gives 240.
                        // Clearing the cell afterwards keeps the next WriteGrid from sending it
                        // again.
                        SourceSelect = (ushort)SourceSelectTag[cell.Items.IndexOf(SourceSelectString)];
                        cell.Value = "";
                    }
                }
                SourceString = "";
                Source = 0;
                if (r.Cells[SourceCol.NewSource].Value != null)
                {
                    if (r.Cells[SourceCol.NewSource].Value != "")
                    {
                        cell = (DataGridViewComboBoxCell)r.Cells[SourceCol.NewSource];
                        SourceString = r.Cells[SourceCol.NewSource].Value.ToString();
                        SourceTag = (List<ushort>)r.Cells[SourceCol.NewSource].Tag;
                        Source = (ushort)SourceTag[cell.Items.IndexOf(SourceString)];
                        cell.Value = "";
                    }
                }
                if (r.Cells[SourceCol.NewZone].Value != null)
                {
                    if (r.Cells[SourceCol.NewZone].Value.ToString() != "")
                    {
                        // Text that is not a valid byte makes TryParse set Zone to 0, and that 0
                        // is then written. An entry of 255 equals the sentinel and is not written.
                        byte.TryParse(r.Cells[SourceCol.NewZone].Value.ToString(), out Zone);
                        r.Cells[SourceCol.NewZone].Value = "";
                    }
                }

                if (r.Cells[SourceCol.NewInstance].Value != null)
                {
                    if (r.Cells[SourceCol.NewInstance].Value.ToString() != "")
                    {
                        byte.TryParse(r.Cells[SourceCol.NewInstance].Value.ToString(), out Instance);
                        r.Cells[SourceCol.NewInstance].Value = "";
                    }
                }
                // Logging sensor rows change only the local table; nothing is sent to the device.
                if (IsLoggingSensor)
                {
                    if (SourceString != "") LoggingSensor[LoggingSensorNumber].Source = Source;
                    if (Zone != READ_ONLY) LoggingSensor[LoggingSensorNumber].Zone = Zone;
                    if (Instance != READ_ONLY) LoggingSensor[LoggingSensorNumber].Instance = Instance;

                }
                else switch (r.Cells[SourceCol.Item].Value.ToString().StartsWith("Wafer TC: ") ? "Wafer TC Sensor" : r.Cells[SourceCol.Item].Value.ToString())
                    {
                        // Each case writes the members that AddHeaterToGrid reads for the same
                        // row. A field still empty or at the sentinel is skipped, so a row with
                        // only a new zone sends one write.
                        case "Control Sensor":
                            if (SourceSelectString != "") WriteModelClassMember(34, SourceSelect, "WideEnum", HeaterNumber);
                            break;
                        case "Virtual TC":
                            if (SourceSelectString != "") WriteModelClassMember(82, SourceSelect, "WideEnum", HeaterNumber);
                            break;
                        case "Calibration Sensor":
                            if (SourceSelectString != "") WriteModelClassMember(64, SourceSelect, "WideEnum", HeaterNumber);
                            break;
                        case "Pedestal TC Sensor":
                            if (SourceString != "") WriteModelClassMember(1, Source, "WideEnum", HeaterNumber);
                            if (Zone != READ_ONLY) WriteModelClassMember(3, Zone, "Byte", HeaterNumber);
                            if (Instance != READ_ONLY) WriteModelClassMember(2, Instance, "Byte", HeaterNumber);
                            break;
                        case "Set Point Source":
                            if (SourceSelectString != "") WriteModelClassMember(37, SourceSelect, "WideEnum", HeaterNumber);
                            if (SourceString != "") WriteModelClassMember(6, Source, "WideEnum", HeaterNumber);
                            if (Zone != READ_ONLY) WriteModelClassMember(8, Zone, "Byte", HeaterNumber);
                            if (Instance != READ_ONLY) WriteModelClassMember(7, Instance, "Byte", HeaterNumber);
                            break;
                        case "Wafer TC Sensor":
                        case "Wafer TC (Metrology Group Avg)":
                            if (SourceString != "") WriteModelClassMember(64, Source, "WideEnum", HeaterNumber);
                            if (Zone != READ_ONLY) WriteModelClassMember(66, Zone, "Byte", HeaterNumber);
                            if (Instance != READ_ONLY) WriteModelClassMember(65, Instance, "Byte", HeaterNumber);
                            break;
                        case "Remote Power":
                            if (SourceString != "") WriteModelClassMember(55, Source, "WideEnum", HeaterNumber);
                            if (Zone != READ_ONLY) WriteModelClassMember(57, Zone, "Byte", HeaterNumber);
                            if (Instance != READ_ONLY) WriteModelClassMember(56, Instance, "Byte", HeaterNumber);
                            break;
                    }
            }
        }

        /// <summary>
        /// Finds the index 129 parameter with this member and instance on Device, stores the value
        /// in its Float field (byte and ushort tokens widen to float), and queues a single write
        /// whose reply is not inspected. A missing parameter makes it return without writing.
        /// </summary>
        private void WriteModelClassMember(byte MemberNumber, float Value, string Type, byte Instance)
        {
            MemberDataClass paramD;
            paramD = Device.FindParamViaCMI(129, MemberNumber, Instance);
            if (paramD == null) return;
            paramD.Value.Float = Value;
            Device.WriteSingle(paramD, new Callback(WriteModelPidResponse));
        }

        private void WriteModelPidResponse(Transaction Trans)
        {
        }

        // Logging sensor routines
        private void PollLoggingSensors()
        {
            List<Cmi> ClassList;
            ClassList = new List<Cmi>();
            List<AttributeId> InstList;
            InstList = new List<AttributeId>();

            // Reads only sensors with a nonzero zone and instance. Others are passed over, but the
            // cursor below still advances, wrapping from 47 back to 0.
            byte Zone = 0;
            if (LoggingSensor[PollSensorNumber].Zone > 0 && LoggingSensor[PollSensorNumber].Instance > 0)
            {
                Zone = LoggingSensor[PollSensorNumber].Zone;
                while (LoggingSensor[PollSensorNumber].Zone == Zone && ClassList.Count <= 16)
                {
                    Cmi t_Class;
                    t_Class = new Cmi();
                    t_Class.InstanceId = LoggingSensor[PollSensorNumber].Instance;
                    if (LoggingSensor[PollSensorNumber].Source == 240) t_Class.ClassId = 25;
                    if (LoggingSensor[PollSensorNumber].Source == 241) t_Class.ClassId = 26;
                    if (LoggingSensor[PollSensorNumber].Source == 142) t_Class.ClassId = 4;
                    ClassList.Add(t_Class);
                }
                // The source picks the class to read: 240 reads class 25, 241 reads class 26 and
                // 142 reads class 4. Any other source queues no read.
                if (LoggingSensor[PollSensorNumber].Source == 240) ReadOneSensor(25, LoggingSensor[PollSensorNumber].Zone, LoggingSensor[PollSensorNumber].Instance, PollSensorNumber);
                if (LoggingSensor[PollSensorNumber].Source == 241) ReadOneSensor(26, LoggingSensor[PollSensorNumber].Zone, LoggingSensor[PollSensorNumber].Instance, PollSensorNumber);
                if (LoggingSensor[PollSensorNumber].Source == 142) ReadOneSensor(4, LoggingSensor[PollSensorNumber].Zone, LoggingSensor[PollSensorNumber].Instance, PollSensorNumber);
            }

            PollSensorNumber++;
            if (PollSensorNumber >= NumberLoggingSensors) PollSensorNumber = 0;

        }

        private void ReadRandomResponse(Transaction Trans)
        {

        }

        /// <summary>
        /// Queues a read of member 22 at index 129 for the given class and instance on the device
        /// serving Zone; when no device serves the zone, nothing is queued. The sensor index
        /// travels in the transaction Tag, so ReadSingleSensor can store the reply in the right
        /// table entry.
        /// </summary>
        private void ReadOneSensor(byte Class, byte Zone, byte Instance, int PollingSensorNumber)
        {
            Transaction trans = new Transaction();
            DeviceClass d = FindDevice(Zone);
            if (d == null) return;
            // Replaces the shared TransManagerRef with this device's manager, which then queues
            // the request.
            TransManagerRef = d.TransManagerRef;
            trans.Command = "ReadSingle";
            trans.Instance = Instance;
            trans.Class = Class;
            trans.ReadCallback = new Callback(ReadSingleSensor);
            if (Class == 4) trans.Member = 22;
            else if (Class == 25) trans.Member = 22;
            else trans.Member = 22;
            trans.CoeIndex = 129;

            trans.Device = d;
            // Both Watbus and EtherCAT addressing are filled in, and the EtherCAT fixed address is
            // set only when the device has an EtherCAT device.
            trans.Address = d.DeviceInfo.WatbusAddress;
            trans.EcatDevice = d.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = d.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = d.WatbusDevice;
            trans.Connection = d.MyWatbusConnection;
            trans.Tag = PollingSensorNumber;
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Tag must be the boxed int set by ReadOneSensor. Only class 4, 25 and 26 points with
        /// member 22 update SensorValue; other points leave it as it was.
        /// </summary>
        private void ReadSingleSensor(Transaction Trans)
        {
            // A null transaction or a missing point list leaves every sensor value as it was.
            if (Trans == null) return;
            if (Trans.PointsList == null) return;
            foreach (CmiPoint p in Trans.PointsList)
            {
                // The Tag is unboxed for every point. It must be the sensor index that
                // ReadOneSensor stored, so a Tag of any other type throws here.
                int i = (int)Trans.Tag;
                if (p.Class == 4)
                {
                    switch (p.Member)
                    {
                        case 22: LoggingSensor[i].SensorValue = p.FloatValue; break; // Monitor Input Value
                    }
                }
                if (p.Class == 25 || p.Class == 26)
                {
                    switch (p.Member)
                    {
                        case 22: LoggingSensor[i].SensorValue = p.FloatValue; break; // Metrology Summary: average
                    }
                }

            }
        }
        /// <summary>
        /// Returns the first device in AllDevices whose zone matches, or null when none matches or
        /// the list is not set; GetModuleName matches devices the same way for its labels.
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

    }
}
