/*
 * Keeps the program's port and file settings in a PortSettingsClass, loads them from Settings.txt,
 * writes them back, and shows them in a two-column grid for editing. The constructor loads the
 * settings, and if the file does not exist it first writes a file of default values.
 * RefreshSetupTab works only after MyGrid and DiscoveryRef are assigned. It rebuilds the grid
 * section by section, with combo lists filled from discovery results. Grid edits are committed at
 * once and copied into PortSettings by matching the label in column 0. Edits reach the file only
 * when SaveSettings is called.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using EcMasterDotNet;

namespace Talvevan
{
    class SetupPageMgr
    {
        /// <summary>
        /// Grid assigned from outside: column 0 holds the label, column 1 the value, and the
        /// value-changed handler finds the setting by that label text.
        /// </summary>
        public DataGridView MyGrid;
        /// <summary>
        /// Lets RefreshSetupTab attach the grid handlers only once across repeated refreshes;
        /// subscribing again on each refresh would run every edit through the handler several
        /// times.
        /// </summary>
        bool HandlersConnected = false;
        /// <summary>
        /// Starts true so the value-changed handler ignores everything until the first build
        /// finishes; filling cells during a build raises CellValueChanged, which must not be
        /// written back into PortSettings.
        /// </summary>
        bool BuildingGrid = true;
        int HeaderFontSize = 13;
        Color SectionColor = Color.LightBlue;

        /// <summary>
        /// Supplies the serial, Ethernet and USB location lists and the network adapter list used
        /// to fill the port combo boxes; it must be assigned before RefreshSetupTab does anything.
        /// </summary>
        public DiscoveryServiceClass DiscoveryRef;
        public PortSettingsClass PortSettings;
        public SetupPageMgr()
        {
            PortSettings = new PortSettingsClass();
            LoadSavedSettings();
        }

        /// <summary>
        /// Reads Settings.txt one line at a time and splits each line on '=' or a tab. The first
        /// piece is the key and the second the value, so "LoggingInterval=500" sets LoggingInterval
        /// to 500. Any text after a further '=' or tab is dropped, lines with fewer than two pieces
        /// are skipped, and unknown keys are ignored. Keys are matched case-sensitively.
        /// </summary>
        public void LoadSavedSettings()
        {
            // Set before reading so the timeout stays 5000 when the file has no SerialTimeout line
            // or reading fails part way.
            PortSettings.SerialTimeout = 5000; //default in ms if Settings.txt cannot be read
            // Any exception aborts reading the rest of the file, for example a bool that is not
            // "True" or "False" or a number above 65535. Properties read before the failing line
            // keep their new values and the rest keep what they had.
            try
            {
                if (!File.Exists("Settings.txt"))
                {
                    // Fills PortSettings with defaults and writes them to disk, so the read below
                    // finds the file and loads the same values again.
                    CreateDefaultSettingsFile();
                }
                StreamReader myReader = new StreamReader("Settings.txt");
                string sFileLine, prop, value;
                string[] values;
                while (!myReader.EndOfStream)
                {
                    sFileLine = myReader.ReadLine();
                    values = sFileLine.Split(new Char[] { '=', '\t' }); //the = sign and the tab character
                    if (values.Length < 2) continue;
                    prop = values[0];
                    value = values[1];
                    switch (prop)
                    {
                        case "UseSerial":
                            PortSettings.UseSerial = (bool.Parse(value));
                            break;
                        case "SerialPort":
                            PortSettings.SerialPort = value;
                            break;
                        case "UseUSB":
                            PortSettings.UseUSB = bool.Parse(value);
                            break;
                        case "USBPort":
                            PortSettings.USBPort = value;
                            break;
                        case "UseEtherCAT":
                            PortSettings.UseEtherCAT = bool.Parse(value);
                            break;
                        case "EtherCATPort":
                            PortSettings.EtherCATPort = value;
                            break;
                        case "EtherCATEniFile":
                            PortSettings.EtherCatEniFile = value;
                            break;
                        case "UseEthernet":
                            PortSettings.UseEthernet = bool.Parse(value);
                            break;
                        case "EthernetPort":
                            PortSettings.EthernetPort = value;
                            break;
                        case "ConfigFiles":
                            PortSettings.ConfigFiles = value;
                            break;
                        case "LogFiles":
                            PortSettings.LogFiles = value;
                            break;
                        case "LoggingInterval":
                            // UInt16.Parse throws on text that is not a number or is above 65535,
                            // which ends reading through the catch below.
                            PortSettings.LoggingInterval = UInt16.Parse(value);
                            break;
                        case "ParameterAutosave":
                            PortSettings.ParameterAutosave = bool.Parse(value);
                            break;
                        case "EnableTftps":
                            PortSettings.EnableTftps = bool.Parse(value);
                            break;
                        case "SerialTimeout":
                            PortSettings.SerialTimeout = UInt16.Parse(value);
                            break;

                    }
                }
                myReader.Close();
            }
            catch
            {
                //we hit a fatal error, so just go with sensible defaults
            }

        }

        /// <summary>
        /// Rebuilds the whole grid from PortSettings and the discovery results. It returns without
        /// doing anything if either the grid or DiscoveryRef is null.
        /// </summary>
        public void RefreshSetupTab()
        {
            if (MyGrid == null) return;
            if (DiscoveryRef == null) return;

            if (!HandlersConnected)
            {
                MyGrid.CellValueChanged += new DataGridViewCellEventHandler(MyGrid_CellValueChanged);
                MyGrid.CurrentCellDirtyStateChanged += new EventHandler(MyGrid_CurrentCellDirtyStateChanged);
                HandlersConnected = true;
            }

            // Raised before rows are cleared and re-added so that filling cells does not overwrite
            // PortSettings; it is lowered only after the last section is built.
            BuildingGrid = true;

            // Sections are appended in the order below, so row 0 is always the "Serial Coms"
            // header, which the value-changed handler skips by index.
            MyGrid.Rows.Clear();
            // Entering a cell starts editing at once, so a combo box opens without an extra click.
            MyGrid.EditMode = DataGridViewEditMode.EditOnEnter;

            MakeSerialPortSection();
            MakeEtherCATSection();
            MakeEthernetSection();
            MakeUSBSection();
            MakeFilesSection();
            BuildingGrid = false;
        }
        /// <summary>
        /// Clears the given flags with a bitwise mask; ReadOnly|Archive with ReadOnly removed gives
        /// Archive.
        /// </summary>
        FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }
        /// <summary>
        /// Writes every setting as key=value using the same keys LoadSavedSettings reads. Booleans
        /// are written through ToString as "True" or "False", which bool.Parse reads back.
        /// </summary>
        public void SaveSettings()
        {
            // A read-only attribute would make the StreamWriter below fail, so it is cleared first
            // and the other attributes are kept.
            if (File.Exists("Settings.txt"))
            {
                FileAttributes attributes = File.GetAttributes("Settings.txt");
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    attributes = RemoveAttribute(attributes, FileAttributes.ReadOnly);
                    File.SetAttributes("Settings.txt", attributes);
                }
            }

            // Opening the path this way replaces the file's old contents rather than appending to
            // them.
            StreamWriter myWriter = new StreamWriter("Settings.txt");
            myWriter.WriteLine("UseSerial=" + PortSettings.UseSerial);
            myWriter.WriteLine("SerialPort=" + PortSettings.SerialPort);
            myWriter.WriteLine("UseUSB=" + PortSettings.UseUSB);
            myWriter.WriteLine("USBPort=" + PortSettings.USBPort);
            myWriter.WriteLine("UseEtherCAT=" + PortSettings.UseEtherCAT);
            myWriter.WriteLine("EtherCATPort=" + PortSettings.EtherCATPort);
            myWriter.WriteLine("EtherCATEniFile=" + PortSettings.EtherCatEniFile);
            myWriter.WriteLine("UseEthernet=" + PortSettings.UseEthernet);
            myWriter.WriteLine("EthernetPort=" + PortSettings.EthernetPort);
            myWriter.WriteLine("ConfigFiles=" + PortSettings.ConfigFiles);
            myWriter.WriteLine("LogFiles=" + PortSettings.LogFiles);
            myWriter.WriteLine("LoggingInterval=" + PortSettings.LoggingInterval);
            myWriter.WriteLine("ParameterAutosave=" + PortSettings.ParameterAutosave);
            myWriter.WriteLine("EnableTftps=" + PortSettings.EnableTftps);
            myWriter.WriteLine("SerialTimeout=" + PortSettings.SerialTimeout);
            myWriter.Close();
        }
        /// <summary>
        /// Default values used when Settings.txt does not exist. SaveSettings at the end writes
        /// them out, so the next start finds the file.
        /// </summary>
        void CreateDefaultSettingsFile()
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
            SaveSettings();
        }

        /// <summary>
        /// A combo box choice would otherwise reach the cell only when the user leaves it.
        /// Committing on the dirty flag applies the choice immediately.
        /// </summary>
        void MyGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (MyGrid.IsCurrentCellDirty)
            {
                // This fires the cell value changed handler below
                MyGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Copies an edited value into PortSettings, choosing the setting by the label in column 0
        /// of the same row. Edits during a rebuild, in column 0 or in row 0 are ignored. Header
        /// rows return early because their column 1 value is null.
        /// </summary>
        void MyGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (BuildingGrid) return;
            if (e.ColumnIndex < 1 || e.RowIndex < 1) return;
            if (MyGrid.Rows[e.RowIndex].Cells[1].Value == null) return;

            // Combo cells hold the strings "True" and "False", which the bool.Parse cases below
            // accept. Text cells arrive as their displayed string.
            string val = MyGrid.Rows[e.RowIndex].Cells[1].Value.ToString();
            switch (MyGrid.Rows[e.RowIndex].Cells[0].Value.ToString())
            {
                case "Use Serial":
                    PortSettings.UseSerial = bool.Parse(val);;
                    break;
                case "Use EtherCAT":
                    PortSettings.UseEtherCAT = bool.Parse(val);
                    break;
                case "Use Ethernet":
                    PortSettings.UseEthernet = bool.Parse(val);
                    break;
                case "Use USB":
                    PortSettings.UseUSB = bool.Parse(val);;
                    break;

                case "Serial Port":
                    PortSettings.SerialPort = val;
                    break;
                case "EtherCAT Port":
                    PortSettings.EtherCATPort = val;
                    break;
                case "EtherCAT ENI File":
                    PortSettings.EtherCatEniFile = val;
                    break;
                case "Ethernet Port":
                    PortSettings.EthernetPort = val;
                    break;
                case "USB Port":
                    PortSettings.USBPort = val;
                    break;

                case "Config":
                    PortSettings.ConfigFiles = val;
                    break;
                case "Logging":
                    PortSettings.LogFiles = val;
                    break;
                case "Logging Interval":
                    // Text that is not a valid UInt16, such as "70000" or "abc", fails TryParse,
                    // so the cell is put back to the stored interval. That assignment raises this
                    // handler again, which parses the restored number and stores the same value.
                    UInt16 loggingInterval;
                    if (UInt16.TryParse(val, out loggingInterval))
                        PortSettings.LoggingInterval = loggingInterval;
                    else
                        MyGrid.Rows[e.RowIndex].Cells[1].Value = PortSettings.LoggingInterval;
                    break;
                case "Parameter Auto-Save":
                    PortSettings.ParameterAutosave = bool.Parse(val);
                    break;
                case "Enable TFTPs":
                    PortSettings.EnableTftps = bool.Parse(val);
                    break;
                case "Serial Timeout (ms)":
                    // Same validation as the logging interval: invalid text restores the cell to
                    // the stored timeout instead of changing the setting.
                    UInt16 serialTimeout; 
                    if (UInt16.TryParse(val, out serialTimeout))
                        PortSettings.SerialTimeout = serialTimeout;
                    else
                        MyGrid.Rows[e.RowIndex].Cells[1].Value = PortSettings.SerialTimeout;
                    break;

            }
        }

        /// <summary>
        /// Adds the serial header, a True/False "Use Serial" combo, a "Serial Port" combo of
        /// discovered locations and a text row for the timeout. If GetSerialDetails returns null,
        /// the method stops after adding the "Serial Port" row, leaving that row's default cell in
        /// place and no timeout row.
        /// </summary>
        void MakeSerialPortSection()
        {
            int RowIndex;
            DataGridViewComboBoxCell cb;

            //Serial Port Section
            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[0].Value = "Serial Coms";
            MyGrid.Rows[RowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Use Serial";
            cb = new DataGridViewComboBoxCell();
            cb.Items.Add("True");
            cb.Items.Add("False");
            cb.Value = PortSettings.UseSerial.ToString();
            MyGrid.Rows[RowIndex].Cells[1] = cb;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Serial Port";
            cb = new DataGridViewComboBoxCell();
            NetworkClass serialNet = DiscoveryRef.GetSerialDetails();
            if (serialNet == null) return;
            foreach (Talvevan.EZZone.Watbus.Connection.WatbusLocation loc in serialNet.Locations)
            {
                cb.Items.Add(loc.Description);
            }
            // A saved port that is not among the discovered descriptions is added with "
            // (Missing)" and selected, so the saved value still shows and the cell's value is one
            // of its items. For example, a saved "COM4" that is not found becomes "COM4
            // (Missing)".
            if (!cb.Items.Contains(PortSettings.SerialPort.ToString()))
            {
                string indicateMissing = PortSettings.SerialPort.ToString() + " (Missing)";
                cb.Items.Add(indicateMissing);
                cb.Value = indicateMissing;
            }
            else
            {
                cb.Value = PortSettings.SerialPort.ToString();
            }
            // Replacing the row's default text cell with the combo cell turns column 1 of this row
            // into a drop-down.
            MyGrid.Rows[RowIndex].Cells[1] = cb;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Serial Timeout (ms)";
            // Stored as a number in a plain text cell, so any text can be typed; the value-changed
            // handler validates it.
            MyGrid.Rows[RowIndex].Cells[1].Value = PortSettings.SerialTimeout;

        }
        /// <summary>
        /// Builds the EtherCAT header, a True/False "Use EtherCAT" combo, the ENI file name as a
        /// plain text row, and a port combo.
        /// </summary>
        void MakeEtherCATSection()
        {
            int RowIndex;
            DataGridViewComboBoxCell cb;

            //EtherCAT Port Section
            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[0].Value = "EtherCAT";
            MyGrid.Rows[RowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Use EtherCAT";
            cb = new DataGridViewComboBoxCell();
            cb.Items.Add("True");
            cb.Items.Add("False");
            cb.Value = PortSettings.UseEtherCAT.ToString();
            MyGrid.Rows[RowIndex].Cells[1] = cb;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "EtherCAT ENI File";
            MyGrid.Rows[RowIndex].Cells[1].Value = PortSettings.EtherCatEniFile;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "EtherCAT Port";
            cb = new DataGridViewComboBoxCell();
            // The port list holds adapter descriptions, so the saved EtherCATPort must equal a
            // description to be matched; otherwise it appears with " (Missing)".
            foreach (NetworkInterface ni in DiscoveryRef.NetworkAdapterList)
            {
                cb.Items.Add(ni.Description); //GUID = ni.Id
            }
            if (!cb.Items.Contains(PortSettings.EtherCATPort.ToString()))
            {
                string indicateMissing = PortSettings.EtherCATPort.ToString() + " (Missing)";
                cb.Items.Add(indicateMissing);
                cb.Value = indicateMissing;
            }
            else
            {
                cb.Value = PortSettings.EtherCATPort.ToString();
            }
            MyGrid.Rows[RowIndex].Cells[1] = cb;
        }
        /// <summary>
        /// Builds the Ethernet header, a "Use Ethernet" combo and a port combo. A null discovery
        /// result leaves the port list empty, so the saved port is the only item and is marked "
        /// (Missing)".
        /// </summary>
        void MakeEthernetSection()
        {
            int RowIndex;
            DataGridViewComboBoxCell cb;

            //Ethernet Port Section
            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[0].Value = "Ethernet";
            MyGrid.Rows[RowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Use Ethernet";
            cb = new DataGridViewComboBoxCell();
            cb.Items.Add("True");
            cb.Items.Add("False");
            cb.Value = PortSettings.UseEthernet.ToString();
            MyGrid.Rows[RowIndex].Cells[1] = cb;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Ethernet Port";
            cb = new DataGridViewComboBoxCell();
            NetworkClass ethernetNet = DiscoveryRef.GetEthernetDetails();
            if (ethernetNet != null)
            {
                foreach (Talvevan.EZZone.Watbus.Connection.WatbusLocation loc in ethernetNet.Locations)
                {
                    cb.Items.Add(loc.Description);
                }
            }
            if (!cb.Items.Contains(PortSettings.EthernetPort.ToString()))
            {
                string indicateMissing = PortSettings.EthernetPort.ToString() + " (Missing)";
                cb.Items.Add(indicateMissing);
                cb.Value = indicateMissing;
            }
            else
            {
                cb.Value = PortSettings.EthernetPort.ToString();
            }
            MyGrid.Rows[RowIndex].Cells[1] = cb;
        }
        /// <summary>
        /// Discovery is queried before any row is added. If it returns null, only the USB header
        /// row is added, with no "Use USB" or "USB Port" rows.
        /// </summary>
        void MakeUSBSection()
        {
            int RowIndex;
            DataGridViewComboBoxCell cb;
            NetworkClass usbNet = DiscoveryRef.GetUSBDetails();

            //USB Port Section
            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[0].Value = "USB";
            MyGrid.Rows[RowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);
            if (usbNet == null) return;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Use USB";
            cb = new DataGridViewComboBoxCell();
            cb.Items.Add("True");
            cb.Items.Add("False");
            cb.Value = PortSettings.UseUSB.ToString();
            MyGrid.Rows[RowIndex].Cells[1] = cb;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "USB Port";
            cb = new DataGridViewComboBoxCell();
            foreach (Talvevan.EZZone.Watbus.Connection.WatbusLocation loc in usbNet.Locations)
            {
                cb.Items.Add(loc.Description);
            }
            // Same missing-port handling as the serial section: an unmatched saved port is added
            // with " (Missing)" and selected.
            if (!cb.Items.Contains(PortSettings.USBPort.ToString()))
            {
                string indicateMissing = PortSettings.USBPort.ToString() + " (Missing)";
                cb.Items.Add(indicateMissing);
                cb.Value = indicateMissing;
            }
            else
            {
                cb.Value = PortSettings.USBPort.ToString();
            }
            MyGrid.Rows[RowIndex].Cells[1] = cb;
        }
        /// <summary>
        /// Builds the files header, plain text rows for the config folder, log folder and logging
        /// interval, and True/False combos for parameter auto-save and TFTPs.
        /// </summary>
        void MakeFilesSection()
        {
            int RowIndex;
            DataGridViewComboBoxCell cb;

            //File Section
            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[1].Style.BackColor = SectionColor;
            MyGrid.Rows[RowIndex].Cells[0].Value = "Files";
            MyGrid.Rows[RowIndex].Cells[0].Style.Font = new Font("Arial", HeaderFontSize);

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Config";
            MyGrid.Rows[RowIndex].Cells[1].Value = PortSettings.ConfigFiles;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Logging";
            MyGrid.Rows[RowIndex].Cells[1].Value = PortSettings.LogFiles;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Logging Interval";
            // The interval is shown in a text cell, so bad input is caught by TryParse in the
            // value-changed handler rather than by the grid.
            MyGrid.Rows[RowIndex].Cells[1].Value = PortSettings.LoggingInterval;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Parameter Auto-Save";
            cb = new DataGridViewComboBoxCell();
            cb.Items.Add("True");
            cb.Items.Add("False");
            cb.Value = PortSettings.ParameterAutosave.ToString();
            MyGrid.Rows[RowIndex].Cells[1] = cb;

            RowIndex = MyGrid.Rows.Add();
            MyGrid.Rows[RowIndex].Cells[0].Value = "Enable TFTPs";
            cb = new DataGridViewComboBoxCell();
            cb.Items.Add("True");
            cb.Items.Add("False");
            cb.Value = PortSettings.EnableTftps.ToString();
            MyGrid.Rows[RowIndex].Cells[1] = cb;
        }

    }
}
