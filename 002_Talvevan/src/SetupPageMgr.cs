/*
 * Loads connection and file settings from Settings.txt in the working directory into a
 * PortSettingsClass, shows them as label/value rows in a DataGridView, and writes them back on
 * request. The constructor loads at once, creating a default file first if none exists.
 * RefreshSetupTab then rebuilds the grid in fixed sections from PortSettings and from the port
 * lists supplied by DiscoveryRef. Edits flow back through the CellValueChanged handler, which
 * finds the setting by the label text in column 0 and updates PortSettings in memory only; nothing
 * reaches disk until SaveSettings is called. The BuildingGrid flag keeps the rebuild's own cell
 * writes from being taken as edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Talvevan.EZZone.Watbus.Connection;
using System.Net.NetworkInformation;
using Talvevan.Services;

namespace Talvevan
{
    /// <summary>
    /// Add Settings Here:
    /// </summary>

    class SetupPageMgr
    {
        /// <summary>
        /// Shared by the row label built in MakeFilesSection and the case in
        /// MyGrid_CellValueChanged, so the two stay matched. Every other setting is matched by a
        /// literal label string that must equal its row text exactly.
        /// </summary>
        private const string cITEM_LOCATION = "Location Filter";

        /// <summary>
        /// MyGrid and DiscoveryRef must both be assigned before RefreshSetupTab does anything.
        /// DiscoveryRef supplies the lists offered in the port combo boxes.
        /// </summary>
        public DataGridView MyGrid = null;
        public DiscoveryServiceClass DiscoveryRef = null;
        public PortSettingsClass PortSettings;

        /// <summary>
        /// Ensures the grid event handlers are attached only once, however often the tab is
        /// refreshed; attaching twice would run each edit handler twice.
        /// </summary>
        private bool HandlersConnected = false;
        /// <summary>
        /// True while rows are being built, so values written by the Make methods are not fed back
        /// into PortSettings. It starts true, so changes before the first refresh are ignored as
        /// well.
        /// </summary>
        private bool BuildingGrid = true;

        private int HeaderFontSize = 13;
        private Color SectionColor = Color.LightBlue;       


        public SetupPageMgr()
        {
            PortSettings = new PortSettingsClass();
            LoadSavedSettings();
        }

        public void LoadSavedSettings()
        {
            PortSettings.SerialTimeout = 5000;      // match the initial default that is used, in the event some setup process is faster than the serial discovery

            try
            {
                // With no file, defaults are set and written first, so the reader below always
                // opens a file and reads those same defaults back.
                if (!File.Exists("Settings.txt"))
                {
                    CreateDefaultSettingsFile();
                }

                StreamReader sr = new StreamReader("Settings.txt");
                string s;
                string s1;
                string s2;
                string[] strSplit;
                char[] delimiterChars = { '=', '\t' };

                while (sr.EndOfStream != true)
                {
                    s = sr.ReadLine();
                    strSplit = s.Split(delimiterChars);
                    s1 = strSplit[0];
                    // A line with no delimiter has no second part, so this index throws. Any
                    // exception here, including a bool or number that fails to parse, ends loading
                    // in the empty catch with the fields read so far kept.
                    s2 = strSplit[1];

                    switch (s1)
                    {
                        case "UseSerial": PortSettings.UseSerial = bool.Parse(s2); break;
                        case "SerialPort": PortSettings.SerialPort = s2; break;

                        case "UseUSB": PortSettings.UseUSB = bool.Parse(s2); break;
                        case "USBPort": PortSettings.USBPort = s2; break;

                        case "UseEtherCAT": PortSettings.UseEtherCAT = bool.Parse(s2); break;
                        case "EtherCATPort": PortSettings.EtherCATPort = s2; break;
                        case "EtherCATEniFile": PortSettings.EtherCatEniFile = s2; break;

                        case "UseEthernet": PortSettings.UseEthernet = bool.Parse(s2); break;
                        case "EthernetPort": PortSettings.EthernetPort = s2; break;

                        case "ConfigFiles": PortSettings.ConfigFiles = s2; break;
                        case "LogFiles": PortSettings.LogFiles = s2; break;
                        // UInt16.Parse accepts 0 to 65535; a larger value such as 70000 throws and
                        // stops loading as described above.
                        case "LoggingInterval": PortSettings.LoggingInterval = UInt16.Parse(s2); break;
                        case "ParameterAutosave": PortSettings.ParameterAutosave = bool.Parse(s2); break;
                        case "EnableTftps": PortSettings.EnableTftps = bool.Parse(s2); break;
                        case "SerialTimeout": PortSettings.SerialTimeout = UInt16.Parse(s2); break;

                        case "PedDataLogs": PortSettings.PedDataLogs = s2; break;


                        // Keeps the raw text and also appends its comma-separated parts to
                        // ListOfLocations, dropping empty entries: "SN1,,SN2" adds "SN1" and
                        // "SN2". The list is appended to here, not cleared.
                        case "Location":
                            PortSettings.Location = s2;
                            string[] locationList = s2.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            PortSettings.ListOfLocations.AddRange(locationList);
                            break;
                    }
                }
                sr.Close();

                // Fallback for a file that has no PedDataLogs line.
                if (PortSettings.PedDataLogs == null)
                    PortSettings.PedDataLogs = "PedDataLogs";
            }
            catch
            {
            }
        }
        /// <summary>
        /// Rebuilds every row from PortSettings, adding sections in the fixed order serial,
        /// EtherCAT, Ethernet, USB, files. A section whose discovery details are missing may stop
        /// early without stopping the sections after it.
        /// </summary>
        public void RefreshSetupTab()
        {
            if (MyGrid == null) return;
            if (DiscoveryRef == null) return;
            if (!HandlersConnected)
            {
                this.MyGrid.CellValueChanged += new DataGridViewCellEventHandler(MyGrid_CellValueChanged);
                this.MyGrid.CurrentCellDirtyStateChanged += new EventHandler
                    (MyGrid_CurrentCellDirtyStateChanged);
                HandlersConnected = true;
            }

            // Set before Rows.Clear and the Make calls because each cell write during the build
            // raises CellValueChanged.
            BuildingGrid = true;
            MyGrid.Rows.Clear();
            MyGrid.EditMode = DataGridViewEditMode.EditOnEnter;

            // Sizing is compromised a bit because there are 3 zones and most of that display is useless.
            // So this fixes the widths in most cases, and sets the setup columns with a usable size.
            if (Services.FeatureSet.Zones == 3)
            {
                this.MyGrid.AllowUserToResizeColumns = false;
                foreach (DataGridViewColumn column in this.MyGrid.Columns)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.MinimumWidth = column.Width;
                }
            }

            MakeSerialPortSection();
            MakeEtherCATSection();
            MakeEthernetSection();
            MakeUSBSection();
            MakeFilesSection();

            BuildingGrid = false;
        }

        /// <summary>
        /// Clears the given flag bits and keeps the rest: ReadOnly|Archive with ReadOnly removed
        /// gives Archive.
        /// </summary>
        FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }

        /// <summary>
        /// Overwrites Settings.txt with one key=value line per setting, using the keys
        /// LoadSavedSettings reads. Bools are written as "True" or "False", which bool.Parse reads
        /// back. Only edits already copied into PortSettings are saved.
        /// </summary>
        public void SaveSettings()
        {
            if (File.Exists("Settings.txt"))
            {
                FileAttributes attrs = File.GetAttributes("Settings.txt");

                // A read-only flag would make opening the file for writing fail, so it is cleared
                // first.
                if ((attrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    attrs = RemoveAttribute(attrs, FileAttributes.ReadOnly);
                    File.SetAttributes("Settings.txt", attrs);
                }
            }

            StreamWriter sw = new StreamWriter("Settings.txt");
            sw.WriteLine("UseSerial=" + PortSettings.UseSerial.ToString());
            sw.WriteLine("SerialPort=" + PortSettings.SerialPort);

            sw.WriteLine("UseUSB=" + PortSettings.UseUSB.ToString());
            sw.WriteLine("USBPort=" + PortSettings.USBPort);

            sw.WriteLine("UseEtherCAT=" + PortSettings.UseEtherCAT.ToString());
            sw.WriteLine("EtherCATPort=" + PortSettings.EtherCATPort);
            sw.WriteLine("EtherCATEniFile=" + PortSettings.EtherCatEniFile);

            sw.WriteLine("UseEthernet=" + PortSettings.UseEthernet.ToString());
            sw.WriteLine("EthernetPort=" + PortSettings.EthernetPort);
            sw.WriteLine("ConfigFiles=" + PortSettings.ConfigFiles);
            sw.WriteLine("LogFiles=" + PortSettings.LogFiles);
            sw.WriteLine("LoggingInterval=" + PortSettings.LoggingInterval.ToString());
            sw.WriteLine("ParameterAutosave=" + PortSettings.ParameterAutosave.ToString());
            sw.WriteLine("EnableTftps=" + PortSettings.EnableTftps.ToString());
            sw.WriteLine("SerialTimeout=" + PortSettings.SerialTimeout.ToString());
            sw.WriteLine("PedDataLogs=" + PortSettings.PedDataLogs);
            // An empty Location writes no line; loading then leaves Location at the empty string
            // set by the PortSettingsClass constructor.
            if (PortSettings.Location.Length > 0)
                sw.WriteLine("Location=" + PortSettings.Location);
            sw.Close();
        }

        /// <summary>
        /// Sets every default except Location, which stays empty, then saves so that
        /// LoadSavedSettings can read the new file straight away.
        /// </summary>
        private void CreateDefaultSettingsFile()
        {
            PortSettings.UseSerial = true;
            PortSettings.SerialPort = "COM4";

            PortSettings.UseUSB = false;
            PortSettings.USBPort = "USB2";

            PortSettings.UseEtherCAT = false;
            PortSettings.EtherCATPort = "1001";
            PortSettings.EtherCatEniFile = "RMZ_ENI.xml";

            PortSettings.UseEthernet = false;
            PortSettings.EthernetPort = "10.0.0.1";

            PortSettings.ConfigFiles = "ConfigFiles";
            PortSettings.LogFiles = "LogFiles";
            PortSettings.LoggingInterval = 500;
            PortSettings.ParameterAutosave = true;
            PortSettings.EnableTftps = false;
            PortSettings.SerialTimeout = 5000;
            PortSettings.PedDataLogs = "PedDataLogs";

            SaveSettings();
        }

        /// <summary>
        /// Commits the edit as soon as the cell becomes dirty, so a combo-box pick raises
        /// CellValueChanged at once instead of when the cell loses focus.
        /// </summary>
        void MyGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (MyGrid.IsCurrentCellDirty)
            {
                MyGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Copies an edited value from column 1 into PortSettings in memory. The setting is found
        /// by the label text in column 0 of the same row.
        /// </summary>
        void MyGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (BuildingGrid)
                return;

            // Row 0 is the serial section header and column 0 holds labels, so neither counts as
            // an edit.
            if (e.ColumnIndex < 1 || e.RowIndex < 1)
                return;

            string selection = MyGrid.Rows[e.RowIndex].Cells[0].Value.ToString();
            string NewValue;
            // A cleared cell only means something for the location filter, where it becomes an
            // empty filter; for any other row the setting is left unchanged.
            if (MyGrid.Rows[e.RowIndex].Cells[1].Value == null)
            {
                switch (selection)
                {
                    case cITEM_LOCATION:
                        NewValue = string.Empty;
                        break;
                    default:
                        return;
                }
            }
            else
            {
                NewValue = MyGrid.Rows[e.RowIndex].Cells[1].Value.ToString();
            }

            switch (selection)
            {
                // The True/False combo boxes hand back their item text, which bool.Parse reads.
                case "Use Serial":
                    PortSettings.UseSerial = bool.Parse(NewValue);
                    break;
                case "Use EtherCAT":
                    PortSettings.UseEtherCAT = bool.Parse(NewValue);
                    break;
                case "Use Ethernet":
                    PortSettings.UseEthernet = bool.Parse(NewValue);
                    break;
                case "Use USB":
                    PortSettings.UseUSB = bool.Parse(NewValue);
                    break;
                case "Serial Port":
                    PortSettings.SerialPort = NewValue;
                    break;
                case "EtherCAT Port":
                    PortSettings.EtherCATPort = NewValue;
                    break;
                case "EtherCAT ENI File":
                    PortSettings.EtherCatEniFile = NewValue;
                    break;
                case "Ethernet Port":
                    PortSettings.EthernetPort = NewValue;
                    break;
                case "USB Port":
                    PortSettings.USBPort = NewValue;
                    break;
                case "Config":
                    PortSettings.ConfigFiles = NewValue;
                    break;
                case "Logging":
                    PortSettings.LogFiles = NewValue;
                    break;
                // A non-number or a value outside 0 to 65535, such as "70000", puts the current
                // interval back in the cell. That write raises this handler again, which then
                // parses and keeps the same value.
                case "Logging Interval":
                    UInt16 InputInterval;
                    if (UInt16.TryParse(NewValue, out InputInterval))
                    {
                        PortSettings.LoggingInterval = InputInterval;
                    }
                    else
                    {
                        MyGrid.Rows[e.RowIndex].Cells[1].Value = PortSettings.LoggingInterval;
                    }
                    break;
                case "Parameter Auto-Save":
                    PortSettings.ParameterAutosave = bool.Parse(NewValue);
                    break;
                case "Enable TFTPs":
                    PortSettings.EnableTftps = bool.Parse(NewValue);
                    break;
                case cITEM_LOCATION:
                    PortSettings.Location = NewValue;
                    break;
                // Follows the same parse-or-restore rule as the logging interval.
                case "Serial Timeout (ms)":
                    UInt16 input;
                    if (UInt16.TryParse(NewValue, out input))
                    {
                        PortSettings.SerialTimeout = input;
                    }
                    else
                    {
                        MyGrid.Rows[e.RowIndex].Cells[1].Value = PortSettings.SerialTimeout;
                    }
                    break;
                case "PedDataLogs":
                    PortSettings.PedDataLogs = NewValue;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a header row followed by the Use Serial, Serial Port and Serial Timeout rows. If
        /// discovery returns no serial details, the method returns after the Serial Port label,
        /// leaving that row with a plain cell and adding no timeout row.
        /// </summary>
        private void MakeSerialPortSection()
        {
            // Each section starts with a header row whose two cells are shaded with SectionColor
            // and whose label uses a larger Arial font; it has no value.
            int rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[0].Value = "Serial Coms";
            MyGrid.Rows[rowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);

            //Make Use Serial entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Use Serial";
            DataGridViewComboBoxCell useSerial = new DataGridViewComboBoxCell();
            useSerial.Items.Add("True");
            useSerial.Items.Add("False");
            // bool.ToString gives "True" or "False", matching the two items, so the combo shows
            // the stored value.
            useSerial.Value = PortSettings.UseSerial.ToString();
            MyGrid.Rows[rowIndex].Cells[1] = useSerial;

            //Make Serial Port text entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Serial Port";
            DataGridViewComboBoxCell serialPort = new DataGridViewComboBoxCell();

            NetworkClass serialDetails = DiscoveryRef.GetSerialDetails();
            if (serialDetails == null) return;

            // List all COM ports, allow selection
            foreach (var location in serialDetails.Locations)
            {
                serialPort.Items.Add(location.Description);
            }

            //Handle non-matching entries, We don't want to match on Active/Missing part
            if(!serialPort.Items.Contains(PortSettings.SerialPort.ToString()))
            {
                // A saved port not found among the discovered descriptions is added with a "
                // (Missing)" suffix and selected, so the saved name still shows. For example, a
                // saved "COM4" that is not found appears as "COM4 (Missing)".
                string actualPortName = PortSettings.SerialPort.ToString() + " (Missing)";
                serialPort.Items.Add(actualPortName);
                serialPort.Value = actualPortName;
            }
            else
            {
                serialPort.Value = PortSettings.SerialPort.ToString();
            }
            
            MyGrid.Rows[rowIndex].Cells[1] = serialPort;

            //New Serial timeout setup feature
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Serial Timeout (ms)";
            // Stored as a UInt16; the handler turns it back into text and parses it when it is
            // edited.
            MyGrid.Rows[rowIndex].Cells[1].Value = PortSettings.SerialTimeout;
        }

        /// <summary>
        /// Adds a header, the Use EtherCAT combo, the ENI file text row and the EtherCAT Port
        /// combo, in that order.
        /// </summary>
        private void MakeEtherCATSection()
        {
            //Make EtherCAT Section
            int rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[0].Value = "EtherCAT";
            MyGrid.Rows[rowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);

            //Make Use EtherCAT entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Use EtherCAT";
            DataGridViewComboBoxCell useEtherCAT = new DataGridViewComboBoxCell();
            useEtherCAT.Items.Add("True");
            useEtherCAT.Items.Add("False");
            useEtherCAT.Value = PortSettings.UseEtherCAT.ToString();
            MyGrid.Rows[rowIndex].Cells[1] = useEtherCAT;

            //Make EtherCAT ENI File text entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "EtherCAT ENI File";
            MyGrid.Rows[rowIndex].Cells[1].Value = PortSettings.EtherCatEniFile;

            //Make EtherCAT Port text entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "EtherCAT Port";
            DataGridViewComboBoxCell EtherCATPort = new DataGridViewComboBoxCell();

            // The EtherCAT list holds the description of every adapter in
            // DiscoveryRef.NetworkAdapterList, so the saved EtherCATPort matches only when it
            // equals an adapter description exactly.
            foreach (NetworkInterface ni in DiscoveryRef.NetworkAdapterList)
            {
                EtherCATPort.Items.Add(ni.Description);
            }
            
            //Handle non-matching entries
            if (!EtherCATPort.Items.Contains(PortSettings.EtherCATPort.ToString()))
            {
                string actualPortName = PortSettings.EtherCATPort.ToString() + " (Missing)";
                EtherCATPort.Items.Add(actualPortName);
                EtherCATPort.Value = actualPortName;
            }
            else
            {
                EtherCATPort.Value = PortSettings.EtherCATPort.ToString();
            }


            MyGrid.Rows[rowIndex].Cells[1] = EtherCATPort;
        }

        private void MakeEthernetSection()
        {
            //Make Ethernet Section
            int rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[0].Value = "Ethernet";
            MyGrid.Rows[rowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);

            //Make Use Ethernet entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Use Ethernet";
            DataGridViewComboBoxCell useEthernet = new DataGridViewComboBoxCell();
            useEthernet.Items.Add("True");
            useEthernet.Items.Add("False");
            useEthernet.Value = PortSettings.UseEthernet.ToString();
            MyGrid.Rows[rowIndex].Cells[1] = useEthernet;

            //Make Ethernet Port entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Ethernet Port";
            DataGridViewComboBoxCell ethernetPort = new DataGridViewComboBoxCell();
            
            // Unlike the serial section, null details do not end the method. The list stays empty,
            // and the saved Ethernet port is then always shown with the (Missing) suffix.
            NetworkClass ethernetDetails = DiscoveryRef.GetEthernetDetails();
            if(ethernetDetails != null)
            {
                // list all active and missing ports, allow selection
                foreach (var location in ethernetDetails.Locations)
                {                    
                    ethernetPort.Items.Add(location.Description);
                }
            }

            //Handle non-matching entries, We don't want to match on Active/Missing part
            if (!ethernetPort.Items.Contains(PortSettings.EthernetPort.ToString()))
            {
                string actualPortName = PortSettings.EthernetPort.ToString() + " (Missing)";
                ethernetPort.Items.Add(actualPortName);
                ethernetPort.Value = actualPortName;
            }
            else
            {
                ethernetPort.Value = PortSettings.EthernetPort.ToString();
            }

            MyGrid.Rows[rowIndex].Cells[1] = ethernetPort;
        }

        private void MakeUSBSection()
        {
            int rowIndex;

            NetworkClass usbDetails = DiscoveryRef.GetUSBDetails();

            //Make USB Section
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[0].Value = "USB";
            MyGrid.Rows[rowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);

            // The USB header is added before this check, so with no USB details the section shows
            // its header and no rows.
            if (usbDetails == null) return;

            //Make Use USB entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Use USB";
            DataGridViewComboBoxCell useUSB = new DataGridViewComboBoxCell();
            useUSB.Items.Add("True");
            useUSB.Items.Add("False");
            useUSB.Value = PortSettings.UseUSB.ToString();
            MyGrid.Rows[rowIndex].Cells[1] = useUSB;

            //Make USB Port entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "USB Port";
            DataGridViewComboBoxCell USBPort = new DataGridViewComboBoxCell();

            // list all active and missing ports, allow selection
            foreach (var location in usbDetails.Locations)
            {
                USBPort.Items.Add(location.Description);                            
            }

            //Handle non-matching entries, We don't want to match on Active/Missing part
            if (!USBPort.Items.Contains(PortSettings.USBPort.ToString()))
            {
                string actualPortName = PortSettings.USBPort.ToString() + " (Missing)";
                USBPort.Items.Add(actualPortName);
                USBPort.Value = actualPortName;
            }
            else
            {
                USBPort.Value = PortSettings.USBPort.ToString();
            }

            MyGrid.Rows[rowIndex].Cells[1] = USBPort;
        }


        /// <summary>
        /// Files section: folder paths as text cells, the logging interval as a number checked on
        /// edit, two True/False combos, and the location filter.
        /// </summary>
        private void MakeFilesSection()
        {
            //Make Files Section
            int rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[rowIndex].Cells[0].Value = "Files";
            MyGrid.Rows[rowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);

            //Make Config text entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Config";
            MyGrid.Rows[rowIndex].Cells[1].Value = PortSettings.ConfigFiles;

            //Make Logging text entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Logging";
            MyGrid.Rows[rowIndex].Cells[1].Value = PortSettings.LogFiles;

            //Make PedDataLogs Folder text entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "PedDataLogs";
            MyGrid.Rows[rowIndex].Cells[1].Value = PortSettings.PedDataLogs;

            //Make Logging Interval entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Logging Interval";
            MyGrid.Rows[rowIndex].Cells[1].Value = PortSettings.LoggingInterval;

            //Make Parameter Auto-Save entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Parameter Auto-Save";
            DataGridViewComboBoxCell AutoSave = new DataGridViewComboBoxCell();
            AutoSave.Items.Add("True");
            AutoSave.Items.Add("False");
            AutoSave.Value = PortSettings.ParameterAutosave.ToString();
            MyGrid.Rows[rowIndex].Cells[1] = AutoSave;

            //Make Enable TFTPs entry
            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = "Enable TFTPs";
            DataGridViewComboBoxCell EnableTftps = new DataGridViewComboBoxCell();
            EnableTftps.Items.Add("True");
            EnableTftps.Items.Add("False");
            EnableTftps.Value = PortSettings.EnableTftps.ToString();
            MyGrid.Rows[rowIndex].Cells[1] = EnableTftps;


            rowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[rowIndex].Cells[0].Value = cITEM_LOCATION;
            // The tooltip explains the comma-separated form that LoadSavedSettings splits into
            // ListOfLocations.
            MyGrid.Rows[rowIndex].Cells[0].ToolTipText = "Discovery location filter" + Environment.NewLine +
                "Comma delimited string of locations (i.e. SNs, IPAs, device names, etc.)";
            MyGrid.Rows[rowIndex].Cells[1].Value = PortSettings.Location;

        }
    }
}
