/*
 * Mirrors six metrology groups of sensors held by a connected device into WinForms grids and a
 * trend chart, and sends user edits back to the device. The constructor builds the groups, gives
 * each sensor its block of five member ids, and loads sensor names and X/Y positions from
 * MetrologySensors.csv. The finalizer writes names, source, zone, instance and positions back to
 * that file. Callers then assign Device, AllDevices, Chart, MetricsGrid and the Grid entries.
 * PollData and PollGroups read from the device, RefreshGrids copies the read values into the grids
 * and chart, and WriteChanges, WriteMetricsChanges and ClearErrors push values the other way.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// The constructor sets only Grid and Groups, and SensorPollingList has an initializer.
    /// MetricsGrid, Chart, ModelPid, Ats, Device and AllDevices stay null until the owner assigns
    /// them. Group instances are 1-based wherever the device is addressed, while lists and arrays
    /// are indexed from 0.
    /// </summary>
    public class MetrologyClass
    {
        private const byte READ_ONLY = 255;
        /// <summary>
        /// Sets the group count used by the constructor, the finalizer, the polling loops and the
        /// PollGroups wrap. RefreshGrids and RefreshMetricsGrid address six groups and six grid
        /// columns directly, so changing this value alone does not change them.
        /// </summary>
        private const int NumberMetrologyGroups = 6;

        /// <summary>
        /// One grid per group, where index k shows Groups[k]. The constructor fills the list with
        /// nulls. A null entry is skipped by RefreshGroupGrid, but each entry must be assigned
        /// before WriteChanges walks the list.
        /// </summary>
        public List<DataGridView> Grid;
        /// <summary>
        /// Summary grid with one column per group: column 0 holds the row label and columns 1 to 6
        /// hold group instances 1 to 6.
        /// </summary>
        public DataGridView MetricsGrid;
        /// <summary>
        /// Trend chart with one series per group, where series k plots Groups[k].Ave. Its first
        /// chart area is the one the zoom and time-shift methods change.
        /// </summary>
        public Chart Chart;

        /// <summary>
        /// RefreshGrids reads the first two entries, so this list must hold at least two before
        /// that method is called.
        /// </summary>
        public List<ModelPidClass> ModelPid;
        public AtsClass Ats;
        /// <summary>
        /// Every read and write goes through this device. RefreshGroupGrid, PollData, PollGroups
        /// and GetSetupValue return early while it is null; the write methods have no such check.
        /// </summary>
        public DeviceClass Device;
        /// <summary>
        /// GetModuleName and FindDevice search this list by zone to find the device model shown
        /// beside each sensor.
        /// </summary>
        public List<DeviceClass> AllDevices;

        /// <summary>
        /// Value members read on each PollData. The list is rebuilt from scratch every time, so a
        /// sensor whose source becomes ZoneError.NotPresent drops out of the next poll.
        /// </summary>
        public List<MemberDataClass> SensorPollingList = new List<MemberDataClass>();
        /// <summary>
        /// Six groups created in the constructor with Instance 1 to 6, so Groups[k].Instance is k +
        /// 1. The chart code relies on this when it picks series Instance - 1.
        /// </summary>
        public List<GroupClass> Groups;
        /// <summary>
        /// Counts down once per group on every RefreshMetricsGrid call, and chart points are added
        /// only once it reaches 0. With six groups it is 4 after six calls. In the seventh call it
        /// hits 0 at the fourth group, so groups 4 to 6 get their first point then, and every group
        /// plots from the eighth call on.
        /// </summary>
        private int GotDataHoldOff = 40;

        /// <summary>
        /// Set once the CellValueChanged handler is attached to MetricsGrid, so repeated refreshes
        /// do not attach it again and run it several times per edit.
        /// </summary>
        private bool MaxHandlerAssigned = false;
        /// <summary>
        /// Next group instance that PollGroups reads, cycling from 1 to NumberMetrologyGroups.
        /// </summary>
        private byte PollingInstance = 1;

        public MetrologyClass()
        {
            // Grid gets one null slot per group, so Grid[k] lines up with Groups[k] before the
            // caller assigns the real grids.
            Grid = new List<DataGridView>();
            Groups = new List<GroupClass>();

            for (byte i = 0; i < NumberMetrologyGroups; i++)
            {
                GroupClass Group = new GroupClass();
                // Instances are 1-based, so i = 0 gives group 1.
                Group.Instance = (byte)(i + 1);
                Groups.Add(Group);
                Grid.Add(null);
            }
            // Member ids are set before any device lookup can use them. The CSV load below does
            // not touch them.
            PopulateGroupsIdentifiers();

            // The file supplies only each sensor's name and X/Y position. Its Source, Zone and
            // Instance columns are skipped on load; those values come from the device at refresh
            // and poll time.
            if (File.Exists("MetrologySensors.csv"))
            {
                // Nothing in the constructor catches a read or parse failure, so a file that
                // cannot be opened or parsed makes construction throw.
                StreamReader file = new StreamReader("MetrologySensors.csv");
                // The first line is the header. Only its column count is checked, so either header
                // text (this one or the finalizer's) is accepted; an empty file (a finalizer cut
                // short at exit) is rebuilt like a short header.
                string line = file.ReadLine() ?? "";
                string[] vals = line.Split(',');

                // Fewer than eight header columns means the file is replaced with defaults. It is
                // then reopened and its new header read, so the loop below starts at the first
                // data row.
                if (vals.Length < 8)
                {
                    file.Close();
                    // The groups already exist at this point, and MakeNewSensorFile needs them for
                    // the sensor count.
                    MakeNewSensorFile();
                    file = new StreamReader("MetrologySensors.csv");
                    line = file.ReadLine();
                }

                // Reads data rows to the end of the file. A blank line is padded to
                // ",0,0,0,0,0,0,0", but its first field stays empty, so int.Parse throws on it.
                while (!file.EndOfStream)
                {
                    line = file.ReadLine();
                    vals = line.Split(',');
                    // Short rows are padded with ",0" until they hold eight fields, so a missing X
                    // or Y parses as 0. For example, "2,5,Left" gets five ",0" appended and loads
                    // X = 0, Y = 0.
                    while (vals.Length < 8)
                    {
                        line += ",0";
                        vals = line.Split(',');
                    }
                    // Both instances are 1-based, so the row "3,2,..." fills Groups[2].Sensor[1].
                    // A non-numeric field, or an instance outside the group or sensor range,
                    // throws here.
                    int groupinstance = int.Parse(vals[0]);
                    int sensorinstance = int.Parse(vals[1]);
                    GroupClass group = Groups[groupinstance - 1];
                    MetrologySensorClass sensor = Groups[groupinstance - 1].Sensor[sensorinstance - 1];

                    sensor.Name = vals[2];
                    // float.Parse uses the current culture, as does the ToString the finalizer
                    // writes with, so the positions round-trip on the same machine settings.
                    sensor.X = float.Parse(vals[6]);
                    sensor.Y = float.Parse(vals[7]);
                }
                file.Close();
            }
            else
                MakeNewSensorFile();
        }

        /// <summary>
        /// Saves the sensor table to MetrologySensors.csv when the object is finalized, clearing a
        /// read-only attribute first so the writer can open the file. Any failure is swallowed, so
        /// in that case nothing is saved and no error is raised.
        /// </summary>
        ~MetrologyClass()
        {
            try
            {
                // GetAttributes throws when the file is missing, which lands in the catch and
                // skips the save.
                FileAttributes fileAttributes = File.GetAttributes("MetrologySensors.csv");
                if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileAttributes = RemoveAttribute(fileAttributes, FileAttributes.ReadOnly);
                    File.SetAttributes("MetrologySensors.csv", fileAttributes);
                }

                // StreamWriter opened on a path replaces the existing contents, so the whole table
                // is rewritten.
                StreamWriter file = new StreamWriter("MetrologySensors.csv");
                // Column order matches what the constructor reads: the two instances, then name,
                // source, zone, instance, X and Y.
                file.WriteLine("Group, GroupInstance, SensorName,Source,Zone,Instance,X,Y");

                // Unlike MakeNewSensorFile, this loop takes the sensor count from each group
                // itself.
                for (int i = 0; i < NumberMetrologyGroups; i++)
                    for (int j = 0; j < Groups[i].NumberMetrologySensors; j++)
                    {
                        GroupClass group = Groups[i];
                        MetrologySensorClass sensor = Groups[i].Sensor[j];
                        // Sensor numbers are written 1-based (j + 1) to match the constructor's
                        // Sensor[sensorinstance - 1] lookup. Source is the token
                        // BuildSensorPollingTable last stored on the sensor.
                        file.WriteLine(group.Instance.ToString() + "," + (j + 1).ToString() + "," + sensor.Name + "," + sensor.Source.ToString() + "," + sensor.Zone.ToString() + "," + sensor.Instance.ToString() + "," + sensor.X.ToString() + "," + sensor.Y.ToString());
                    }
                file.Close();
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Gives each sensor k (0-based) a block of five consecutive member ids: source 5k+1,
        /// instance 5k+2, zone 5k+3, value 5k+4 and error 5k+5. Sensor 2, for example, gets 11, 12,
        /// 13, 14 and 15. Every group gets the same ids; each lookup tells groups apart by passing
        /// Group.Instance. Seventeen sensors are set, so each group's Sensor array must hold at
        /// least 17 entries.
        /// </summary>
        private void PopulateGroupsIdentifiers()
        {
            for (int i = 0; i < NumberMetrologyGroups; i++)
            {
                // Zone ids, 3 + 5k.
                Groups[i].Sensor[0].ZoneSourceMemberId = 3;
                Groups[i].Sensor[1].ZoneSourceMemberId = 8;
                Groups[i].Sensor[2].ZoneSourceMemberId = 13;
                Groups[i].Sensor[3].ZoneSourceMemberId = 18;
                Groups[i].Sensor[4].ZoneSourceMemberId = 23;
                Groups[i].Sensor[5].ZoneSourceMemberId = 28;
                Groups[i].Sensor[6].ZoneSourceMemberId = 33;
                Groups[i].Sensor[7].ZoneSourceMemberId = 38;
                Groups[i].Sensor[8].ZoneSourceMemberId = 43;
                Groups[i].Sensor[9].ZoneSourceMemberId = 48;
                Groups[i].Sensor[10].ZoneSourceMemberId = 53;
                Groups[i].Sensor[11].ZoneSourceMemberId = 58;
                Groups[i].Sensor[12].ZoneSourceMemberId = 63;
                Groups[i].Sensor[13].ZoneSourceMemberId = 68;
                Groups[i].Sensor[14].ZoneSourceMemberId = 73;
                Groups[i].Sensor[15].ZoneSourceMemberId = 78;
                Groups[i].Sensor[16].ZoneSourceMemberId = 83;

                // Instance ids, 2 + 5k.
                Groups[i].Sensor[0].InstanceSourceMemberId = 2;
                Groups[i].Sensor[1].InstanceSourceMemberId = 7;
                Groups[i].Sensor[2].InstanceSourceMemberId = 12;
                Groups[i].Sensor[3].InstanceSourceMemberId = 17;
                Groups[i].Sensor[4].InstanceSourceMemberId = 22;
                Groups[i].Sensor[5].InstanceSourceMemberId = 27;
                Groups[i].Sensor[6].InstanceSourceMemberId = 32;
                Groups[i].Sensor[7].InstanceSourceMemberId = 37;
                Groups[i].Sensor[8].InstanceSourceMemberId = 42;
                Groups[i].Sensor[9].InstanceSourceMemberId = 47;
                Groups[i].Sensor[10].InstanceSourceMemberId = 52;
                Groups[i].Sensor[11].InstanceSourceMemberId = 57;
                Groups[i].Sensor[12].InstanceSourceMemberId = 62;
                Groups[i].Sensor[13].InstanceSourceMemberId = 67;
                Groups[i].Sensor[14].InstanceSourceMemberId = 72;
                Groups[i].Sensor[15].InstanceSourceMemberId = 77;
                Groups[i].Sensor[16].InstanceSourceMemberId = 82;

                // Source ids, 1 + 5k.
                Groups[i].Sensor[0].SourceMemberId = 1;
                Groups[i].Sensor[1].SourceMemberId = 6;
                Groups[i].Sensor[2].SourceMemberId = 11;
                Groups[i].Sensor[3].SourceMemberId = 16;
                Groups[i].Sensor[4].SourceMemberId = 21;
                Groups[i].Sensor[5].SourceMemberId = 26;
                Groups[i].Sensor[6].SourceMemberId = 31;
                Groups[i].Sensor[7].SourceMemberId = 36;
                Groups[i].Sensor[8].SourceMemberId = 41;
                Groups[i].Sensor[9].SourceMemberId = 46;
                Groups[i].Sensor[10].SourceMemberId = 51;
                Groups[i].Sensor[11].SourceMemberId = 56;
                Groups[i].Sensor[12].SourceMemberId = 61;
                Groups[i].Sensor[13].SourceMemberId = 66;
                Groups[i].Sensor[14].SourceMemberId = 71;
                Groups[i].Sensor[15].SourceMemberId = 76;
                Groups[i].Sensor[16].SourceMemberId = 81;

                // Value ids, 4 + 5k.
                Groups[i].Sensor[0].ValueMemberId = 4;
                Groups[i].Sensor[1].ValueMemberId = 9;
                Groups[i].Sensor[2].ValueMemberId = 14;
                Groups[i].Sensor[3].ValueMemberId = 19;
                Groups[i].Sensor[4].ValueMemberId = 24;
                Groups[i].Sensor[5].ValueMemberId = 29;
                Groups[i].Sensor[6].ValueMemberId = 34;
                Groups[i].Sensor[7].ValueMemberId = 39;
                Groups[i].Sensor[8].ValueMemberId = 44;
                Groups[i].Sensor[9].ValueMemberId = 49;
                Groups[i].Sensor[10].ValueMemberId = 54;
                Groups[i].Sensor[11].ValueMemberId = 59;
                Groups[i].Sensor[12].ValueMemberId = 64;
                Groups[i].Sensor[13].ValueMemberId = 69;
                Groups[i].Sensor[14].ValueMemberId = 74;
                Groups[i].Sensor[15].ValueMemberId = 79;
                Groups[i].Sensor[16].ValueMemberId = 84;

                // Error ids, 5 + 5k.
                Groups[i].Sensor[0].ErrorMemberId = 5;
                Groups[i].Sensor[1].ErrorMemberId = 10;
                Groups[i].Sensor[2].ErrorMemberId = 15;
                Groups[i].Sensor[3].ErrorMemberId = 20;
                Groups[i].Sensor[4].ErrorMemberId = 25;
                Groups[i].Sensor[5].ErrorMemberId = 30;
                Groups[i].Sensor[6].ErrorMemberId = 35;
                Groups[i].Sensor[7].ErrorMemberId = 40;
                Groups[i].Sensor[8].ErrorMemberId = 45;
                Groups[i].Sensor[9].ErrorMemberId = 50;
                Groups[i].Sensor[10].ErrorMemberId = 55;
                Groups[i].Sensor[11].ErrorMemberId = 60;
                Groups[i].Sensor[12].ErrorMemberId = 65;
                Groups[i].Sensor[13].ErrorMemberId = 70;
                Groups[i].Sensor[14].ErrorMemberId = 75;
                Groups[i].Sensor[15].ErrorMemberId = 80;
                Groups[i].Sensor[16].ErrorMemberId = 85;
            };
        }

        /// <summary>
        /// Writes a default sensor table with one row per group and sensor, named
        /// TC&lt;group&gt;-&lt;sensor&gt;. The source, zone and instance columns are fixed, and X/Y
        /// are the 0-based group and sensor indexes. Group 2, sensor 3 becomes
        /// "2,3,TC2-3,61,0,1,1,2". An existing file is overwritten after its read-only attribute is
        /// cleared.
        /// </summary>
        public void MakeNewSensorFile()
        {
            if (File.Exists("MetrologySensors.csv"))
            {
                FileAttributes fileAttributes = File.GetAttributes("MetrologySensors.csv");
                if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileAttributes = RemoveAttribute(fileAttributes, FileAttributes.ReadOnly);
                    File.SetAttributes("MetrologySensors.csv", fileAttributes);
                }
            }

            StreamWriter file = new StreamWriter("MetrologySensors.csv");
            file.WriteLine("GroupInstance, SensorInstance, SensorName,Source,Zone,Instance,X,Y");

            for (int i = 0; i < NumberMetrologyGroups; i++)
                for (int j = 0; j < Groups[0].NumberMetrologySensors; j++)
                    file.WriteLine((i+1).ToString() + "," + (j+1).ToString() + ",TC" + (i + 1).ToString() + "-" + (j + 1).ToString() + ",61,0,1," + i.ToString() + "," + j.ToString());
            file.Close();
        }

        /// <summary>
        /// Clears the given flags with a bitwise AND NOT. ReadOnly | Archive with ReadOnly removed
        /// leaves Archive.
        /// </summary>
        FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }

        /// <summary>
        /// Refreshes all six group grids and then the summary grid, in that order. ModelPid[0] and
        /// ModelPid[1] are read first, so ModelPid must be set with at least two entries or the
        /// call throws before any grid is drawn.
        /// </summary>
        public void RefreshGrids()
        {
            ModelPidClass pid = ModelPid[0];
            ModelPidClass pid2 = ModelPid[1];

            // Grid[k] is paired with Groups[k]; a null grid is skipped inside RefreshGroupGrid.
            RefreshGroupGrid(Groups[0], Grid[0]);
            RefreshGroupGrid(Groups[1], Grid[1]);
            RefreshGroupGrid(Groups[2], Grid[2]);
            RefreshGroupGrid(Groups[3], Grid[3]);
            RefreshGroupGrid(Groups[4], Grid[4]);
            RefreshGroupGrid(Groups[5], Grid[5]);
            RefreshMetricsGrid();
        }

        /// <summary>
        /// Fills one group's grid from the device, one row per sensor. Each row shows number, name,
        /// error, value, source, zone, instance, remote device model and position, plus a NewSource
        /// combo for edits. The method also tags the grid with its group and copies edited names
        /// back into the sensors, which WriteChanges and the finalizer depend on. An exception ends
        /// the refresh at the row where it occurs; earlier rows keep their new values.
        /// </summary>
        public void RefreshGroupGrid(GroupClass Group, DataGridView Grid)
        {
            int i = 0;
            Color Dirty = Color.Black;
           
            // Without a device nothing is drawn and the grid's Tag is not set to the group.
            if (Device == null)
                return;
            if (Grid == null)
                return ;

            try
            {
                // WriteChanges reads the group back from here, so this grid must be refreshed once
                // before its edits can be written.
                Grid.Tag = Group;

                // Row count follows group 0, matching the default file; this method only adds
                // rows.
                while (Grid.Rows.Count < Groups[0].NumberMetrologySensors)
                    Grid.Rows.Add();

                Dirty = Color.Black;
                DataGridViewRow row;
                for (int j = 0; j < Group.NumberMetrologySensors; j++)
                {
                    MetrologySensorClass s = Group.Sensor[j];
                    // The zone is read from the device on each pass. Bus 1 is passed, so
                    // GetModuleName always searches AllDevices for that zone. Sensors 0 to 16 all
                    // have a nonzero zone id.
                    if (s.ZoneSourceMemberId != 0)
                    {
                        s.Zone = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, s.ZoneSourceMemberId, Group.Instance).Value.Byte;
                        s.DeviceModel = GetModuleName(1, s.Zone);
                    }
                    // i advances in step with j, so row j shows Sensor[j].
                    row = Grid.Rows[i++];
                    row.Cells[0].Tag = "Float";
                    row.DefaultCellStyle.ForeColor = Dirty;
                    row.Tag = 0;

                    row.Cells[MetrologyCol.SensorNumber].Value = (j+1).ToString();
                    // The sensor name goes into the grid only while the cell is empty. After that
                    // the cell wins and its text is copied into the sensor, so a name typed in the
                    // grid survives refreshes and is saved by the finalizer.
                    if (row.Cells[MetrologyCol.SensorName].Value == null)
                        row.Cells[MetrologyCol.SensorName].Value = s.Name;
                    else
                        s.Name = row.Cells[MetrologyCol.SensorName].Value.ToString();

                    // Error and value are read only for sensors with an error member id, which
                    // PopulateGroupsIdentifiers sets for sensors 0 to 16.
                    if (s.ErrorMemberId != 0)
                    {
                        s.Error = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, s.ErrorMemberId, Group.Instance).Value.EnumValue;
                        row.Cells[MetrologyCol.Error].Value = ErrorToString(s.Error);

                        s.Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, s.ValueMemberId, Group.Instance).Value.Float;
                        // The value text is the same either way; only its colour differs. It is
                        // black when the error token equals ZoneError.NotPresent and gray for any
                        // other token.
                        if (s.Error == (byte)ZoneError.NotPresent)
                        {
                            row.Cells[MetrologyCol.Value].Value = s.Value.ToString("F2");
                            row.Cells[MetrologyCol.Value].Style.ForeColor = Color.Black;
                        }
                        else
                        {
                            row.Cells[MetrologyCol.Value].Value = s.Value.ToString("F2");
                            row.Cells[MetrologyCol.Value].Style.ForeColor = Color.Gray;
                        }
                    }

                    // GetSetupValue returns text, so the string overload of SourceToString maps
                    // the device's enum name to the grid label, turning "Analog Input" into "TC
                    // Sensor".
                    row.Cells[MetrologyCol.Source].Value = SourceToString(GetSetupValue(s.SourceMemberId, Group.Instance));
                    row.Cells[MetrologyCol.Zone].Value = GetSetupValue(s.ZoneSourceMemberId, Group.Instance);
                    row.Cells[MetrologyCol.Instance].Value = GetSetupValue(s.InstanceSourceMemberId, Group.Instance);
                    row.Cells[MetrologyCol.RemoteDevice].Value = s.DeviceModel;
                    row.Cells[MetrologyCol.X].Value = s.X.ToString();
                    row.Cells[MetrologyCol.Y].Value = s.Y.ToString();

                    // Make the new source combo
                    if (row.Cells[MetrologyCol.NewSource] is DataGridViewComboBoxCell)
                        continue;

                    // Reached only when the cell is not yet a combo, so each row's combo is built
                    // once, and a selection the user has made is not replaced by later refreshes.
                    DataGridViewComboBoxCell combocell = new DataGridViewComboBoxCell();
                    List<ushort> values = new List<ushort>();
                    
                    // Labels and tokens are added in the same order, so label k corresponds to
                    // values[k]. When the edit is written, ChangeSourceValue maps the same labels,
                    // upper-cased, back to these tokens.
                    combocell.Items.Add("TC Sensor");
                    values.Add((ushort)ADC_Router.ANALOG_INPUT);
                    combocell.Items.Add("Math");
                    values.Add((ushort)Power_Conversion.MATH);
                    combocell.Items.Add("Pv Math");
                    values.Add((ushort)Power_Conversion.PV_MATH);
                    combocell.Items.Add("Linearization");
                    values.Add((ushort)Power_Conversion.LINEARIZATION);
                    combocell.Items.Add("None");
                    values.Add((ushort)ZoneError.NotPresent);
                    
                    combocell.Tag = values;
                    row.Cells[MetrologyCol.NewSource] = combocell;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a member's display text: "" with no device, "??" when the member is not found,
        /// the enum name for ENUM members and the plain string otherwise.
        /// </summary>
        private string GetSetupValue(byte MemberId, byte Instance)
        {
            if (Device == null)
                return "";
            MemberDataClass param = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, MemberId, Instance);
            if (param == null)
                return "??";

            if (param.DataType == "ENUM")
                return param.Value.EnumString;
	        return param.Value.String;
        }

        /// <summary>
        /// Fills the 17-row summary grid, one column per group, from the device's group statistics,
        /// then appends each group's average to the trend chart. The grid part and the chart part
        /// sit in separate try blocks, so a failed read still lets the chart update with the
        /// averages last stored. The Max Bad Sensors, Max Deviation and Latching cells can be
        /// edited, and edited cells are left alone here until written.
        /// </summary>
        public void RefreshMetricsGrid()
        {
            int i = 0;
            Color Dirty = Color.Black;
            DataGridViewRow row;
            DataGridViewCellStyle BoldStyle;
            Series series;

            try
            {
                // These returns leave the whole method, so with no groups or no MetricsGrid the
                // chart is not updated either.
                if (Groups.Count < 1)
                    return;
                if (MetricsGrid == null)
                    return;
                // The handler turns edited cells red, which is the pending-edit flag checked
                // further down and in WriteMetricsChanges.
                if (!MaxHandlerAssigned)
                {
                    MetricsGrid.CellValueChanged += new DataGridViewCellEventHandler(MetricsGrid_CellValueChanged);
                    MaxHandlerAssigned = true;
                }

                BoldStyle = new DataGridViewCellStyle();
                BoldStyle.Font = new Font("Arial", 12);
                BoldStyle.Font = new Font(BoldStyle.Font, FontStyle.Bold);

                // Seventeen rows, one per statistic below.
                while (MetricsGrid.Rows.Count < 17)
                    MetricsGrid.Rows.Add();

                // At most one series is added per call, so a chart that starts empty needs six
                // calls before every group has a series. The hold-off in GotDataHoldOff keeps the
                // chart loop from indexing missing series during those calls.
                if (Chart.Series.Count < Groups.Count)
                {
                    series = new Series();
                    series.ChartType = SeriesChartType.FastLine;
                    Chart.Series.Add(series);
                }

                // i walks down the rows in the fixed order the labels are written.
                // WriteMetricsChanges finds the editable rows by label, not by position.
                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Average";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                // The average is also kept in Groups[k].Ave because the chart plots it below; the
                // other statistics are only displayed. Column c always shows group instance c.
                Groups[0].Ave = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_TEMP, 1).Value.Float;
                row.Cells[1].Value = Groups[0].Ave.ToString("F2");
                Groups[1].Ave = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_TEMP, 2).Value.Float;
                row.Cells[2].Value = Groups[1].Ave.ToString("F2");
                Groups[2].Ave = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_TEMP, 3).Value.Float;
                row.Cells[3].Value = Groups[2].Ave.ToString("F2");
                Groups[3].Ave = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_TEMP, 4).Value.Float;
                row.Cells[4].Value = Groups[3].Ave.ToString("F2");
                Groups[4].Ave = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_TEMP, 5).Value.Float;
                row.Cells[5].Value = Groups[4].Ave.ToString("F2");
                Groups[5].Ave = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_TEMP, 6).Value.Float;
                row.Cells[6].Value = Groups[5].Ave.ToString("F2");

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Median";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_TEMP, 1).Value.Float.ToString("F2");
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_TEMP, 2).Value.Float.ToString("F2");
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_TEMP, 3).Value.Float.ToString("F2");
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_TEMP, 4).Value.Float.ToString("F2");
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_TEMP, 5).Value.Float.ToString("F2");
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_TEMP, 6).Value.Float.ToString("F2");

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "StdDev";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.STANDARD_DEVIATION, 1).Value.Float.ToString("F2");
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.STANDARD_DEVIATION, 2).Value.Float.ToString("F2");
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.STANDARD_DEVIATION, 3).Value.Float.ToString("F2");
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.STANDARD_DEVIATION, 4).Value.Float.ToString("F2");
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.STANDARD_DEVIATION, 5).Value.Float.ToString("F2");
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.STANDARD_DEVIATION, 6).Value.Float.ToString("F2");

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Variance";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.VARIANCE, 1).Value.Float.ToString("F2");
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.VARIANCE, 2).Value.Float.ToString("F2");
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.VARIANCE, 3).Value.Float.ToString("F2");
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.VARIANCE, 4).Value.Float.ToString("F2");
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.VARIANCE, 5).Value.Float.ToString("F2");
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.VARIANCE, 6).Value.Float.ToString("F2");

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "3 Sigma";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.THREE_SIGMA, 1).Value.Float.ToString("F2");
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.THREE_SIGMA, 2).Value.Float.ToString("F2");
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.THREE_SIGMA, 3).Value.Float.ToString("F2");
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.THREE_SIGMA, 4).Value.Float.ToString("F2");
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.THREE_SIGMA, 5).Value.Float.ToString("F2");
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.THREE_SIGMA, 6).Value.Float.ToString("F2");

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Range";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_SENSOR_RANGE, 1).Value.Float.ToString("F2");
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_SENSOR_RANGE, 2).Value.Float.ToString("F2");
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_SENSOR_RANGE, 3).Value.Float.ToString("F2");
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_SENSOR_RANGE, 4).Value.Float.ToString("F2");
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_SENSOR_RANGE, 5).Value.Float.ToString("F2");
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.AVERAGE_SENSOR_RANGE, 6).Value.Float.ToString("F2");

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Max";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_TEMP, 1).Value.Float.ToString("F2");
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_TEMP, 2).Value.Float.ToString("F2");
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_TEMP, 3).Value.Float.ToString("F2");
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_TEMP, 4).Value.Float.ToString("F2");
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_TEMP, 5).Value.Float.ToString("F2");
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_TEMP, 6).Value.Float.ToString("F2");

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Min";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_TEMP, 1).Value.Float.ToString("F2");
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_TEMP, 2).Value.Float.ToString("F2");
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_TEMP, 3).Value.Float.ToString("F2");
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_TEMP, 4).Value.Float.ToString("F2");
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_TEMP, 5).Value.Float.ToString("F2");
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_TEMP, 6).Value.Float.ToString("F2");

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Median Sensor";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                // The sensor rows show the member's String text rather than a formatted float.
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_SENSOR, 1).Value.String;
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_SENSOR, 2).Value.String;
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_SENSOR, 3).Value.String;
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_SENSOR, 4).Value.String;
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_SENSOR, 5).Value.String;
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MEDIAN_SENSOR, 6).Value.String;

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Max Sensor";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_SENSOR, 1).Value.String;
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_SENSOR, 2).Value.String;
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_SENSOR, 3).Value.String;
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_SENSOR, 4).Value.String;
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_SENSOR, 5).Value.String;
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_SENSOR, 6).Value.String;

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Min Sensor";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_SENSOR, 1).Value.String;
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_SENSOR, 2).Value.String;
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_SENSOR, 3).Value.String;
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_SENSOR, 4).Value.String;
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_SENSOR, 5).Value.String;
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MIN_SENSOR, 6).Value.String;

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Valid Sensors";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_VALID_SENSORS, 1).Value.String;
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_VALID_SENSORS, 2).Value.String;
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_VALID_SENSORS, 3).Value.String;
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_VALID_SENSORS, 4).Value.String;
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_VALID_SENSORS, 5).Value.String;
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_VALID_SENSORS, 6).Value.String;

                row = MetricsGrid.Rows[i++];
                row.ReadOnly = true;
                row.Cells[0].Value = "Bad Sensors";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_INVALID_SENSORS, 1).Value.String;
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_INVALID_SENSORS, 2).Value.String;
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_INVALID_SENSORS, 3).Value.String;
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_INVALID_SENSORS, 4).Value.String;
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_INVALID_SENSORS, 5).Value.String;
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.NUMBER_INVALID_SENSORS, 6).Value.String;

                // From here on rows are not read-only. A red cell holds a user edit not yet
                // written, so the device value is not copied over it.
                row = MetricsGrid.Rows[i++];
                row.Cells[0].Value = "Max Bad Sensors";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                if (row.Cells[1].Style.ForeColor != Color.Red)
                    row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 1).Value.String;
                if (row.Cells[2].Style.ForeColor != Color.Red)
                    row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 2).Value.String;
                if (row.Cells[3].Style.ForeColor != Color.Red)
                    row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 3).Value.String;
                if (row.Cells[4].Style.ForeColor != Color.Red)
                    row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 4).Value.String;
                if (row.Cells[5].Style.ForeColor != Color.Red)
                    row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 5).Value.String;
                if (row.Cells[6].Style.ForeColor != Color.Red)
                    row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 6).Value.String;

                row = MetricsGrid.Rows[i++];
                row.Cells[0].Value = "Max Deviation";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                if (row.Cells[1].Style.ForeColor != Color.Red)
                    row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_DEVIATION, 1).Value.Float.ToString("F2");
                if (row.Cells[2].Style.ForeColor != Color.Red)
                    row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_DEVIATION, 2).Value.Float.ToString("F2");
                if (row.Cells[3].Style.ForeColor != Color.Red)
                    row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_DEVIATION, 3).Value.Float.ToString("F2");
                if (row.Cells[4].Style.ForeColor != Color.Red)
                    row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_DEVIATION, 4).Value.Float.ToString("F2");
                if (row.Cells[5].Style.ForeColor != Color.Red)
                    row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_DEVIATION, 5).Value.Float.ToString("F2");
                if (row.Cells[6].Style.ForeColor != Color.Red)
                    row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.MAX_DEVIATION, 6).Value.Float.ToString("F2");

                row = MetricsGrid.Rows[i++];
                row.Cells[0].Value = "Latching";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                if (row.Cells[1].Style.ForeColor != Color.Red)
                    row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.LATCHING_ON_OFF, 1).Value.EnumString;
                if (row.Cells[2].Style.ForeColor != Color.Red)
                    row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.LATCHING_ON_OFF, 2).Value.EnumString;
                if (row.Cells[3].Style.ForeColor != Color.Red)
                    row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.LATCHING_ON_OFF, 3).Value.EnumString;
                if (row.Cells[4].Style.ForeColor != Color.Red)
                    row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.LATCHING_ON_OFF, 4).Value.EnumString;
                if (row.Cells[5].Style.ForeColor != Color.Red)
                    row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.LATCHING_ON_OFF, 5).Value.EnumString;
                if (row.Cells[6].Style.ForeColor != Color.Red)
                    row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.LATCHING_ON_OFF, 6).Value.EnumString;

                // Not read-only, but refreshed unconditionally, so anything typed here is replaced
                // on the next call.
                row = MetricsGrid.Rows[i++];
                row.Cells[0].Value = "Group Error";
                row.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                row.Cells[1].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.GROUP_ERROR_SYSTEM, 1).Value.EnumString;
                row.Cells[2].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.GROUP_ERROR_SYSTEM, 2).Value.EnumString;
                row.Cells[3].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.GROUP_ERROR_SYSTEM, 3).Value.EnumString;
                row.Cells[4].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.GROUP_ERROR_SYSTEM, 4).Value.EnumString;
                row.Cells[5].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.GROUP_ERROR_SYSTEM, 5).Value.EnumString;
                row.Cells[6].Value = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, (byte)METROLOGY_TID.GROUP_ERROR_SYSTEM, 6).Value.EnumString;


            }
            catch
            {
            }

            string Time;
            try
            {
                // Each group steps the hold-off countdown, so GotDataHoldOff drops by up to six
                // per call.
                foreach (GroupClass Group in Groups)
                {
                    Time = DateTime.Now.ToString("HH:mm:ss");
                    if (GotDataHoldOff > 0)
                        GotDataHoldOff--;
                    if (GotDataHoldOff == 0)
                    {
                        // Each series holds at most 7201 points: once it has more than 7200, the
                        // oldest is dropped before the new one is added.
                        if (Chart.Series[Group.Instance - 1].Points.Count > 7200)
                            Chart.Series[Group.Instance - 1].Points.RemoveAt(0);
                        // Series index is Instance - 1, so group instance 3 plots on series 2.
                        Chart.Series[Group.Instance - 1].LegendText = "Group" + Group.Instance.ToString();
                        // X is the wall-clock time as HH:mm:ss text, and Y is the average read in
                        // the grid part above.
                        Chart.Series[Group.Instance - 1].Points.AddXY(Time, Group.Ave);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns a group error token into a short label. Two different tokens both map to "Fault",
        /// and any unlisted token shows "???".
        /// </summary>
        private string GroupErrorToString(int Value)
        {
            switch (Value)
            {
                case 61:
                    return "OK";
                case 1617:
                    return "Fault";
                case 140:
                    return "Fault";
                case 246:
                    return "Unused";
                default:
                    return "???";
            }
        }

        /// <summary>
        /// Marks the current cell red only while the user is editing it; values written by code
        /// while no cell is in edit mode do not mark it. Red makes RefreshMetricsGrid skip the cell
        /// and WriteMetricsChanges send it.
        /// </summary>
        private void MetricsGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (MetricsGrid.CurrentCell != null)
            {
                if (MetricsGrid.CurrentCell.IsInEditMode)
                    MetricsGrid.CurrentCell.Style.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Reads the current value of every active sensor. The polling list is rebuilt first so it
        /// follows each sensor's current source, then the whole list is handed to the device in one
        /// call. Any failure is swallowed and leaves the values as last read.
        /// </summary>
        public void PollData()
        {
            try
            {
                if (Device == null)
                    return;

                BuildSensorPollingTable();
                PollTable();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Whatever BuildSensorPollingTable left in the list is read, including a partial list from
        /// a build that failed part way.
        /// </summary>
        private void PollTable()
        {
            try
            {
                if (Device == null)
                    return;
                Device.ReadListOfMembers(SensorPollingList);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Collects the value member of every sensor whose source is not ZoneError.NotPresent,
        /// storing the source on the sensor as it goes. The list is cleared first, so a throw part
        /// way through, such as a member that is not found, leaves only the sensors before it.
        /// </summary>
        private void BuildSensorPollingTable()
        {
            try
            {
                SensorPollingList.Clear();
                MemberDataClass member, member2;
                MetrologySensorClass Sensor;

                for (byte group = 0; group < NumberMetrologyGroups; group++)
                    for (int i = 0; i < Groups[group].NumberMetrologySensors; i++)
                    {
                        Sensor = Groups[group].Sensor[i];
                        member2 = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, Sensor.SourceMemberId, Groups[group].Instance);
                        // Sensor.Source is also what the finalizer writes to the CSV Source
                        // column.
                        Sensor.Source = member2.Value.EnumValue;
                        if (Sensor.Source != (ushort)ZoneError.NotPresent)
                        {
                            member = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, Sensor.ValueMemberId, Groups[group].Instance);
                            SensorPollingList.Add(member);
                        }
                    }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the whole metrology class for one group instance per call, in turn: 1, 2, ... 6,
        /// then back to 1. The post-increment passes the current instance and advances before the
        /// read runs, so a read that throws still moves on to the next group next time.
        /// </summary>
        public void PollGroups()
        {
            try
            {
                if (Device == null)
                    return;

                Device.ReadClassOptimally(METROLOGY_TID.CLASS_ID, METROLOGY_TID.TID_ATTRIBUTE, PollingInstance++);
                // After instance 6 the counter holds 7 and is reset to 1 here.
                if (PollingInstance > NumberMetrologyGroups)
                    PollingInstance = 1;
            }
            catch
            {
            }
        }

        void ReadRandomResponse(Transaction Trans)
        {
        }

        public string GetSensorName(byte Zone, byte Instance, ushort Item)
        {
            byte ClassId;
            if (Item == (ushort)ADC_Router.ANALOG_INPUT)
                ClassId = (byte)ADC_Router.CLASS_ID;
            else
                ClassId = (byte)ADC_Router.CLASS_ID;

            // Scans groups and their sensors in order and returns the name of the first sensor
            // whose Zone, ClassId and Instance all match. Returns null when none does.
            foreach (GroupClass Group in Groups)
                foreach (MetrologySensorClass Sensor in Group.Sensor)
                {
                    if (Sensor.Zone == Zone &&
                        Sensor.ClassId == ClassId &&
                        Sensor.Instance == Instance)
                        return Sensor.Name;
                }
            return null;
        }

        private MetrologySensorClass FindSensor(byte Zone, byte ClassId, byte MemberId, byte Instance)
        {
            return null;
        }

        /// <summary>
        /// Sends the zone, instance and source edits typed into every group grid to the device,
        /// sensor by sensor, and blanks each cell once written. The row index is the sensor index
        /// and the group comes from the grid's Tag, so every Grid entry must be non-null and
        /// already refreshed. There is no catch, so a failure stops the walk and reaches the
        /// caller.
        /// </summary>
        public void WriteChanges()
        {
            GroupClass Group;

            foreach (DataGridView datagrid in Grid)
            {
                foreach (DataGridViewRow row in datagrid.Rows)
                {
                    // Read once per row; it is the same for every row of this grid.
                    Group = (GroupClass)datagrid.Tag;

                    // Null and empty both mean no edit. Anything else is sent as text, and the
                    // cell is cleared so it is not sent again.
                    if (row.Cells[MetrologyCol.NewZone].Value != null)
                        if (row.Cells[MetrologyCol.NewZone].Value.ToString() != "")
                        {
                            ChangeValue(Group.Sensor[row.Index].ZoneSourceMemberId, Group.Instance, row.Cells[MetrologyCol.NewZone].Value.ToString());
                            row.Cells[MetrologyCol.NewZone].Value = "";
                        }

                    if (row.Cells[MetrologyCol.NewInstance].Value != null)
                        if (row.Cells[MetrologyCol.NewInstance].Value.ToString() != "")
                        {
                            ChangeValue(Group.Sensor[row.Index].InstanceSourceMemberId, Group.Instance, row.Cells[MetrologyCol.NewInstance].Value.ToString());
                            row.Cells[MetrologyCol.NewInstance].Value = "";
                        }

                    if (row.Cells[MetrologyCol.NewSource].Value != null)
                        if (row.Cells[MetrologyCol.NewSource].Value.ToString() != "")
                        {
                            // The combo's selected label is sent, and ChangeSourceValue turns it
                            // into the source token.
                            ChangeSourceValue(Group.Sensor[row.Index].SourceMemberId, Group.Instance, row.Cells[MetrologyCol.NewSource].Value.ToString());
                            row.Cells[MetrologyCol.NewSource].Value = "";
                        }

                }
            }
        }

        /// <summary>
        /// Writes the same enum token to the same member of each of the six group instances. Each
        /// write goes through ChangeEnum, so it is followed by a read-back.
        /// </summary>
        public void ClearErrors()
        {
            ChangeEnum(151, 1, 129);
            ChangeEnum(151, 2, 129);
            ChangeEnum(151, 3, 129);
            ChangeEnum(151, 4, 129);
            ChangeEnum(151, 5, 129);
            ChangeEnum(151, 6, 129);
        }

        /// <summary>
        /// Sends the summary-grid edits to the device. In the Max Bad Sensors, Max Deviation and
        /// Latching rows, each red cell in columns 1 to 6 is written to group instance 1 to 6 and
        /// turned black. This lets the next RefreshMetricsGrid show the device value again. Rows
        /// are matched on their upper-cased label, so their position in the grid does not matter.
        /// </summary>
        public void WriteMetricsChanges()
        {
            foreach (DataGridViewRow row in MetricsGrid.Rows)
            {
                // Rows with no label are skipped.
                if (row.Cells[0].Value != null)
                {
                    if (row.Cells[0].Value.ToString().ToUpper() == "MAX BAD SENSORS")
                    {
                        if (row.Cells[1].Style.ForeColor == Color.Red)
                        {
                            // The column number equals the group instance, so column 4 writes
                            // instance 4.
                            ChangeValue((byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 1, row.Cells[1].Value.ToString());
                            row.Cells[1].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[2].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 2, row.Cells[2].Value.ToString());
                            row.Cells[2].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[3].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 3, row.Cells[3].Value.ToString());
                            row.Cells[3].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[4].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 4, row.Cells[4].Value.ToString());
                            row.Cells[4].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[5].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 5, row.Cells[5].Value.ToString());
                            row.Cells[5].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[6].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_NUMBER_OF_BAD_SENSORS, 6, row.Cells[6].Value.ToString());
                            row.Cells[6].Style.ForeColor = Color.Black;
                        }
                    }

                    if (row.Cells[0].Value.ToString().ToUpper() == "MAX DEVIATION")
                    {
                        if (row.Cells[1].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_DEVIATION, 1, row.Cells[1].Value.ToString());
                            row.Cells[1].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[2].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_DEVIATION, 2, row.Cells[2].Value.ToString());
                            row.Cells[2].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[3].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_DEVIATION, 3, row.Cells[3].Value.ToString());
                            row.Cells[3].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[4].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_DEVIATION, 4, row.Cells[4].Value.ToString());
                            row.Cells[4].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[5].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_DEVIATION, 5, row.Cells[5].Value.ToString());
                            row.Cells[5].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[6].Style.ForeColor == Color.Red)
                        {
                            ChangeValue((byte)METROLOGY_TID.MAX_DEVIATION, 6, row.Cells[6].Value.ToString());
                            row.Cells[6].Style.ForeColor = Color.Black;
                        }
                    }

                    // Latching text is interpreted as yes or no rather than loaded as text.
                    if (row.Cells[0].Value.ToString().ToUpper() == "LATCHING")
                    {
                        if (row.Cells[1].Style.ForeColor == Color.Red)
                        {
                            ChangeValueYesNo((byte)METROLOGY_TID.LATCHING_ON_OFF, 1, row.Cells[1].Value.ToString());
                            row.Cells[1].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[2].Style.ForeColor == Color.Red)
                        {
                            ChangeValueYesNo((byte)METROLOGY_TID.LATCHING_ON_OFF, 2, row.Cells[2].Value.ToString());
                            row.Cells[2].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[3].Style.ForeColor == Color.Red)
                        {
                            ChangeValueYesNo((byte)METROLOGY_TID.LATCHING_ON_OFF, 3, row.Cells[3].Value.ToString());
                            row.Cells[3].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[4].Style.ForeColor == Color.Red)
                        {
                            ChangeValueYesNo((byte)METROLOGY_TID.LATCHING_ON_OFF, 4, row.Cells[4].Value.ToString());
                            row.Cells[4].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[5].Style.ForeColor == Color.Red)
                        {
                            ChangeValueYesNo((byte)METROLOGY_TID.LATCHING_ON_OFF, 5, row.Cells[5].Value.ToString());
                            row.Cells[5].Style.ForeColor = Color.Black;
                        }
                        if (row.Cells[6].Style.ForeColor == Color.Red)
                        {
                            ChangeValueYesNo((byte)METROLOGY_TID.LATCHING_ON_OFF, 6, row.Cells[6].Value.ToString());
                            row.Cells[6].Style.ForeColor = Color.Black;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the text into the member, writes it, then reads it back so the member holds what
        /// the device returns. There is no catch or null check here, so failures reach the caller.
        /// </summary>
        private void ChangeValue(byte MemberId, byte Instance, string Value)
        {
            MemberDataClass member = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, MemberId, Instance);

            member.LoadViaTextValue(Value);
            Device.WriteSingle(member, null);
            Device.ReadSingle(member, null);
        }
        
        /// <summary>
        /// Sets an enum token directly without text parsing, then writes and reads back as
        /// ChangeValue does.
        /// </summary>
        private void ChangeEnum(byte MemberId, byte Instance, ushort Value)
        {
            MemberDataClass member = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, MemberId, Instance);
            member.Value.EnumValue = Value;
            Device.WriteSingle(member, null);
            Device.ReadSingle(member, null);
        }

        /// <summary>
        /// Maps yes/no text to the latching enum, ignoring case. YES, Y, 1 or T select
        /// ZoneDependency.Latching; NO, N, 0 or F select ZoneDependency.Auto. The words are trimmed
        /// before comparison but 1 and 0 are not, so " 1 " writes nothing. Any other text leaves
        /// the device unchanged, and unlike ChangeValue nothing is read back.
        /// </summary>
        private void ChangeValueYesNo(byte MemberId, byte Instance, string Value)
        {
            MemberDataClass member = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, MemberId, Instance);

            if (Value.ToUpper().Trim() == "YES" || Value.ToUpper().Trim() == "Y" || Value.ToUpper() == "1" || Value.ToUpper().Trim() == "T")
            {
                member.Value.EnumValue = (ushort)(ZoneDependency.Latching); // 106;
                Device.WriteSingle(member, null);
            }

            if (Value.ToUpper().Trim() == "NO" || Value.ToUpper().Trim() == "N" || Value.ToUpper() == "0" || Value.ToUpper().Trim() == "F")
            {
                member.Value.EnumValue = (ushort)(ZoneDependency.Auto); // 59;
                Device.WriteSingle(member, null);
            }
        }

        /// <summary>
        /// Maps a source label, as offered by the NewSource combo, to its token and writes it.
        /// Matching is on the upper-cased label, so "Pv Math" selects PV_MATH, and "ANALOG INPUT"
        /// is accepted as a second name for TC Sensor.
        /// </summary>
        private void ChangeSourceValue(byte MemberId, byte Instance, string Value)
        {
            MemberDataClass member = Device.FindParamViaCMI(METROLOGY_TID.CLASS_ID, MemberId, Instance);

            switch (Value.ToUpper())
            {
                case "TC SENSOR":
                case "ANALOG INPUT":
                    member.Value.EnumValue = (ushort)ADC_Router.ANALOG_INPUT; // 142;
                    break;
                case "MATH":
                    member.Value.EnumValue = (ushort)Power_Conversion.MATH; // 240;
                    break;
                case "PV MATH":
                    member.Value.EnumValue = (ushort)Power_Conversion.PV_MATH; // 241;
                    break;
                case "LINEARIZATION":
                    member.Value.EnumValue = (ushort)Power_Conversion.LINEARIZATION; // 238;
                    break;
                case "NONE":
                    member.Value.EnumValue = (ushort)ZoneError.NotPresent; // 61;
                    break;
            }
            // An unlisted label sets no token, so the member is written with the value it already
            // held.
            Device.WriteSingle(member, null);
        }

        /// <summary>
        /// Returns the model number of the first device whose zone matches, "Off Line" when none
        /// does, and "" for bus 0 or when AllDevices is unset.
        /// </summary>
        private string GetModuleName(byte Bus, byte Zone)
        {
            if (Bus == 0)
                return "";

            if (AllDevices == null)
                return "";

            foreach (DeviceClass dev in AllDevices)
            {
                if (dev.DeviceInfo.Zone == Zone)
                {
                    return dev.DeviceInfo.ModelNumber;
                }
            }
            return "Off Line";
        }

        /// <summary>
        /// Turns a numeric source token into the grid's source label. NotPresent and unlisted
        /// tokens keep the number in brackets, so an unlisted 500 gives "??? (500)".
        /// </summary>
        private string SourceToString(ushort SourceToken)
        {
            switch ((int)SourceToken)
            {
                case (ushort)ZoneError.NotPresent:
                    return "None (" + SourceToken.ToString() + ")";
                case (ushort)ADC_Router.ANALOG_INPUT:
                    return "TC Sensor";
                case (ushort)Power_Conversion.MATH:
                    return "Math ";
                case (ushort)Power_Conversion.PV_MATH:
                    return "PV Math";
                case (ushort)Power_Conversion.LINEARIZATION:
                    return "Linearization";
                case 242:
                    return "User Closed";
                case 243:
                    return "User Open";
                case 126:
                    return "Effort Limit";
                case 71:
                    return "Model Pid";
                default:
                    return "??? (" + SourceToken.ToString() + ")";
            }
        }

        /// <summary>
        /// Gives the same labels from the device's enum name instead of its number, compared
        /// upper-case. "61" is accepted beside "NONE", and an unknown name comes back as "? " plus
        /// the name as given, such as "? Ramp".
        /// </summary>
        private string SourceToString(string SourceEnum)
        {
            switch (SourceEnum.ToUpper())
            {
                case "NONE":
                case "61":
                    return "None";
                case "ANALOG INPUT":
                    return "TC Sensor";
                case "MATH":
                    return "Math ";
                case "PROCESS VALUE":
                    return "PV Math";
                case "LINEARIZATION":
                    return "Linearization";
                case "USER CLOSED SET POINT":
                    return "User Closed";
                case "USER OPEN":
                    return "User Open";
                case "EFFORT LIMIT":
                    return "Effort Limit";
                case "PID":
                    return "Model Pid";
                default:
                    return "? " + SourceEnum;
            }
        }

        /// <summary>
        /// Labels a sensor error token for the Error column: 0 gives an empty cell and unlisted
        /// tokens give "???".
        /// </summary>
        private string ErrorToString(ushort SourceToken)
        {
            switch ((int)SourceToken)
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
                case 1423:
                    return "Math Error";
                default:
                    return "???";
            }
        }

        /// <summary>
        /// Labels a latching token: 0 gives an empty string and unlisted tokens give "???".
        /// </summary>
        private string LatchingToString(int Value)
        {
            switch (Value)
            {
                case 0:
                    return "";
                case 106:
                    return "Yes";
                case 59:
                    return "No";
                default:
                    return "???";
            }
        }

        /// <summary>
        /// Uses the same zone search as GetModuleName but returns the device itself, or null.
        /// </summary>
        private DeviceClass FindDevice(byte Zone)
        {
            if (AllDevices == null)
                return null;

            foreach (DeviceClass dev in AllDevices)
            {
                if (dev.DeviceInfo.Zone == Zone)
                {
                    return dev;
                }
            }
            return null;

        }

        /// <summary>
        /// Raises the Y-axis maximum by a step chosen from the current span: over 1000 steps 100,
        /// over 500 steps 50, over 100 steps 20, over 20 steps 5, over 10 steps 2, otherwise 1.
        /// With an axis of 0 to 250 the span is 250, so the maximum becomes 270.
        /// </summary>
        public double ChartIncMax()
        {
            double Diff, Diff2;
            Diff = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
            if (Diff > 1000)
                Diff2 = 100;
            else if(Diff > 500)
                Diff2 = 50;
            else if (Diff > 100)
                Diff2 = 20;
            else if (Diff > 20)
                Diff2 = 5;
            else if (Diff > 10)
                Diff2 = 2;
            else
                Diff2 = 1;
            double Max = Chart.ChartAreas[0].AxisY.Maximum + Diff2;

            // The new maximum is rounded to one decimal before it is compared and applied.
            Max = Math.Round(Max, (int)1);
            // The guard keeps the maximum above the minimum; a step that fails it is dropped, and
            // the maximum already in effect is returned.
            if (Max > Chart.ChartAreas[0].AxisY.Minimum)
                Chart.ChartAreas[0].AxisY.Maximum = Max;
            return Chart.ChartAreas[0].AxisY.Maximum;
        }

        /// <summary>
        /// Uses one more tier than ChartIncMax (over 3000 steps 1000) and a step of 0 for a span of
        /// 1 or less, so a span that small is left alone. With 0 to 15 the step is 2 and the
        /// maximum drops to 13. A drop that would reach the minimum is refused.
        /// </summary>
        public double ChartDecMax()
        {
            double Diff, Diff2;
            Diff = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
            if (Diff > 3000)
                Diff2 = 1000;
            else if (Diff > 1000)
                Diff2 = 100;
            else if (Diff > 500)
                Diff2 = 50;
            else if (Diff > 100)
                Diff2 = 20;
            else if (Diff > 20)
                Diff2 = 5;
            else if (Diff > 10)
                Diff2 = 2;
            else if (Diff > 1)
                Diff2 = 1;
            else
                Diff2 = 0;
            double Max = Chart.ChartAreas[0].AxisY.Maximum - Diff2;

            Max = Math.Round(Max, (int)1);
            if (Max > Chart.ChartAreas[0].AxisY.Minimum)
                Chart.ChartAreas[0].AxisY.Maximum = Max;
            return Chart.ChartAreas[0].AxisY.Maximum;
        }

        /// <summary>
        /// Raises the Y-axis minimum using the same step tiers as ChartDecMax, applied only while
        /// the result stays below the maximum; 0 to 600 steps 50, to a minimum of 50. Exceptions
        /// are swallowed and the minimum in effect is returned.
        /// </summary>
        public double ChartIncMin()
        {
            try
            {
                double Diff, Diff2;

                Diff = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
                if (Diff > 3000)
                    Diff2 = 1000;
                else if (Diff > 1000)
                    Diff2 = 100;
                else if (Diff > 500)
                    Diff2 = 50;
                else if (Diff > 100)
                    Diff2 = 20;
                else if (Diff > 20)
                    Diff2 = 5;
                else if (Diff > 10)
                    Diff2 = 2;
                else if (Diff > 1)
                    Diff2 = 1;
                else
                    Diff2 = 0;

                double Min = Chart.ChartAreas[0].AxisY.Minimum + Diff2;

                Min = Math.Round(Min, (int)1);
                if (Min < Chart.ChartAreas[0].AxisY.Maximum)
                    Chart.ChartAreas[0].AxisY.Minimum = Min;
            }
            catch
            {
            }
            return Chart.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Lowers the Y-axis minimum using ChartIncMax's tiers, with a step of 1 for a span of 10
        /// or less. The only check is that it stays below the maximum, so it can go negative: an
        /// axis of 0 to 8 gives -1.
        /// </summary>
        public double ChartDecMin()
        {
            try
            {
                double Diff, Diff2;

                Diff = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
                if (Diff > 3000)
                    Diff2 = 1000;
                else if (Diff > 1000)
                    Diff2 = 100;
                else if (Diff > 500)
                    Diff2 = 50;
                else if (Diff > 100)
                    Diff2 = 20;
                else if (Diff > 20)
                    Diff2 = 5;
                else if (Diff > 10)
                    Diff2 = 2;
                else
                    Diff2 = 1;
                double Min = Chart.ChartAreas[0].AxisY.Minimum - Diff2;

                Min = Math.Round(Min, (int)1);
                if (Min < Chart.ChartAreas[0].AxisY.Maximum)
                    Chart.ChartAreas[0].AxisY.Minimum = Min;
            }
            catch
            {
            }
            return Chart.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Moves the X-axis minimum right by a step from the same tiers as ChartDecMax. With 0 to
        /// 600 the step is 50 and the minimum becomes 50.
        /// </summary>
        public double ChartIncTime()
        {
            double Diff, Diff2;

            Diff = Chart.ChartAreas[0].AxisX.Maximum - Chart.ChartAreas[0].AxisX.Minimum;
            if (Diff > 3000)
                Diff2 = 1000;
            else if (Diff > 1000)
                Diff2 = 100;
            else if (Diff > 500)
                Diff2 = 50;
            else if (Diff > 100)
                Diff2 = 20;
            else if (Diff > 20)
                Diff2 = 5;
            else if (Diff > 10)
                Diff2 = 2;
            else if (Diff > 1)
                Diff2 = 1;
            else
                Diff2 = 0;

            // The moved minimum is then rounded to a whole axis unit.
            Chart.ChartAreas[0].AxisX.Minimum += Diff2;
            Chart.ChartAreas[0].AxisX.Minimum = Math.Round(Chart.ChartAreas[0].AxisX.Minimum, (int)0);
            return Chart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Moves the X-axis minimum left by the same step tiers and rounds it to a whole unit.
        /// Nothing stops it going below zero; ChartZeroTime puts it back at 0.
        /// </summary>
        public double ChartDecTime()
        {
            double Diff, Diff2;

            Diff = Chart.ChartAreas[0].AxisX.Maximum - Chart.ChartAreas[0].AxisX.Minimum;
            if (Diff > 3000)
                Diff2 = 1000;
            else if (Diff > 1000)
                Diff2 = 100;
            else if (Diff > 500)
                Diff2 = 50;
            else if (Diff > 100)
                Diff2 = 20;
            else if (Diff > 20)
                Diff2 = 5;
            else if (Diff > 10)
                Diff2 = 2;
            else if (Diff > 1)
                Diff2 = 1;
            else
                Diff2 = 0;
            Chart.ChartAreas[0].AxisX.Minimum -= Diff2;
            Chart.ChartAreas[0].AxisX.Minimum = Math.Round(Chart.ChartAreas[0].AxisX.Minimum, (int)0);
            return Chart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Resets the start of the time axis to 0 and returns it.
        /// </summary>
        public double ChartZeroTime()
        {
            Chart.ChartAreas[0].AxisX.Minimum = 0;
            return Chart.ChartAreas[0].AxisX.Minimum;
        }

    }
}
