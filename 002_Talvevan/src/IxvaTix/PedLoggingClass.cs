/*
 * Logs a device's readings to CSV files on a Windows Forms timer, one header when logging starts
 * and one row per tick. StartLogging2Zone creates the file and builds the header. It includes zone
 * 2 and zone 3 blocks, monitor-temperature cells, metrology sensors, the optional PmpMode cell and
 * configured add-on members only when the matching checks pass at start. LoggingTimer_Tick_2Zone
 * then appends rows in exactly the same column order, repeating the same device checks, so header
 * and rows must be edited together. StartLoggingWithDelay sets HasPMP from the device before the
 * header is built. On each tick, a change of calendar day closes the file and starts a new one.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using Talvevan.Services;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Owns one open StreamWriter and two timers. Device and Metrology must be assigned before
    /// logging starts, because the header and every row read from them without a null check, and
    /// any exception inside the try blocks is swallowed.
    /// </summary>
    public class PedLoggingClass
    {
        /// <summary>
        /// Milliseconds between rows. Each tick copies it into LoggingTimer.Interval, so a change
        /// takes effect from the next tick, and the first row after a start still waits for the
        /// constructor's 2000 ms.
        /// </summary>
        public int UserInterval = 1000;
        /// <summary>
        /// Directory for the CSV files. It is joined with a backslash, so a relative value resolves
        /// against the process's current directory, and it is created on start if missing.
        /// </summary>
        public string FilePath = "PedDataLogs";
        /// <summary>
        /// Full path of the file being written, rebuilt on every start including the midnight
        /// restart.
        /// </summary>
        public string LoggingFileName;

        public DeviceClass Device;
        public MetrologyClass Metrology;

        /// <summary>
        /// Null until a start succeeds and again after StopLogging. Every row write goes through
        /// it.
        /// </summary>
        StreamWriter Writer;
        /// <summary>
        /// Both are Windows Forms timers, so their Tick handlers run on the UI message loop one at
        /// a time and never overlap each other.
        /// </summary>
        Timer LoggingTimer, DelayTimer;
        /// <summary>
        /// Written as is into the Zone cell of every row. Nothing here sets it, so callers keep it
        /// current.
        /// </summary>
        public byte CurrentDeviceZone;
        /// <summary>
        /// Repeated in the Notes cell of every row until changed, with commas turned into
        /// underscores so the cell count stays fixed.
        /// </summary>
        public string LoggingNotes;
        /// <summary>
        /// One-shot note. When non-empty it replaces the Notes cell for a single row and is then
        /// cleared.
        /// </summary>
        public string LoggingTag;
        /// <summary>
        /// Decides whether a PmpMode column exists. The header and each row test it, so it must not
        /// change while a file is open; it is set only in DelayTimer_Tick.
        /// </summary>
        public bool HasPMP;
        /// <summary>
        /// Each row takes at most one entry from here as its last cell. A backlog of n entries
        /// needs n ticks to drain.
        /// </summary>
        public Queue<string> EventLogQueue = new Queue<string>();

        /// <summary>
        /// Filled by BuildPgAddOns on every start. Its order sets both the header names and the row
        /// values.
        /// </summary>
        List<MemberDataClass> AddOnMembers = new List<MemberDataClass>();
        /// <summary>
        /// Date on which the current file was started. The tick compares its Date part with today
        /// to detect midnight.
        /// </summary>
        DateTime CurrentDate;

        public PedLoggingClass()
        {
            LoggingTimer = new Timer();
            LoggingTimer.Enabled = false;
            // The first row after a start comes after this interval. Later rows use UserInterval,
            // which each tick copies in.
            LoggingTimer.Interval = 2000;  // default is every two seconds
            LoggingTimer.Tick += new EventHandler(LoggingTimer_Tick);

            DelayTimer = new Timer();
            DelayTimer.Enabled = false;
            // Overwritten by StartLoggingWithDelay before the timer is enabled.
            DelayTimer.Interval = 10000; // default is 10 seconds
            DelayTimer.Tick += new EventHandler(DelayTimer_Tick);

            UserInterval = 1000; // This can be overwritten by a user
            FilePath = "PedDataLogs"; // This can be overwritten by a user
            CurrentDate = System.DateTime.Now;
        }

        /// <summary>
        /// Public entry point. It always takes the two-zone path, which is also what the midnight
        /// restart calls.
        /// </summary>
        public void StartLogging()
        {
            StartLogging2Zone();
        }

        /// <summary>
        /// Does nothing when no Device is attached. Otherwise it reads the model number now and
        /// starts logging after ms milliseconds, so the PMP check in DelayTimer_Tick sees a
        /// populated parameter. A Windows Forms timer rejects an Interval below 1, so ms must be at
        /// least 1.
        /// </summary>
        public void StartLoggingWithDelay(int ms)
        {
            if (Device == null) return;
            Device.ReadModelNumber();
            DelayTimer.Interval = ms;
            DelayTimer.Enabled = true;
        }

        /// <summary>
        /// Runs once per StartLoggingWithDelay. It first decides HasPMP and only then builds the
        /// header, because the header's PmpMode column depends on that flag.
        /// </summary>
        void DelayTimer_Tick(object sender, EventArgs e)
        {
            // Cleared first, so a missing parameter or a short string leaves PMP off.
            HasPMP = false;
            MemberDataClass md = Device.FindParamViaCMI(1, 9, 1);
            if (md != null)
            {
                // The string needs at least nine characters before index 8 can be read. For
                // example, a ten-character value with 'P' in ninth place sets the flag, while an
                // eight-character value is skipped.
                if (md.Value.String.Length > 8)
                {
                    string s = md.Value.String;
                    if (s[8] == 'P') HasPMP = true; // Is this the PMP unit
                }
            }
            // StartLogging2Zone catches its own exceptions, so the timer is disabled below even
            // when the file could not be opened.
            StartLogging2Zone();

            // Disabling the timer makes this a one-shot start; otherwise a new file would be
            // opened every interval.
            DelayTimer.Enabled = false;
        }

        /// <summary>
        /// Rows always use the two-zone layout, so the two-zone header is written.
        /// </summary>
        public void StartLoggingOneZone()
        {
            StartLogging2Zone();
            return;
            try
            {
                if (!System.IO.Directory.Exists(FilePath))
                {
                    System.IO.Directory.CreateDirectory(FilePath);
                }

                CurrentDate = System.DateTime.Now;
                LoggingFileName = FilePath + "\\" + System.DateTime.Now.DayOfWeek.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "_" + System.DateTime.Now.Minute.ToString() + ".csv";

                string HeaderStr = "DateTime";
                HeaderStr = HeaderStr + ",PrintNumber,";// Print Number
                HeaderStr = HeaderStr + "PrintType,";   //  Current Print Type
                HeaderStr = HeaderStr + "FilamentTemp,";    // ProcessValue t38
                HeaderStr = HeaderStr + "LoadTemp,";        // ProcessValue t39
                HeaderStr = HeaderStr + "TcRefSensor,";     // Tc Ref Sensor  t40
                HeaderStr = HeaderStr + "ControlSP,";       // Control SP t42
                HeaderStr = HeaderStr + "Rate,";             //  Current Rate  t27
                HeaderStr = HeaderStr + "RateSP,";           // Rate SP     t17
                HeaderStr = HeaderStr + "PidEffort,";        //  Model Pid Effort t18
                HeaderStr = HeaderStr + "P_Term,";          //  Model PID  P Term  t28
                HeaderStr = HeaderStr + "I_Term,";          //  Model PID  I Term  t23
                HeaderStr = HeaderStr + "D_Term,";          //  Model PID  D Term  t24
                HeaderStr = HeaderStr + "TerminalVoltage,";  // Terminal Volts  t18
                HeaderStr = HeaderStr + "HeaterVoltage,";    // Heater Volts   t51   heater10  FetTc2
                HeaderStr = HeaderStr + "HtrCurrent,";       // Heater Current  t49   heater 11  FetTc1
                HeaderStr = HeaderStr + "HtrVoltage,";       // Heater voltage   t52  heater12   Zone Internal Temp
                HeaderStr = HeaderStr + "HtrResistance,";   // Heater Resistance   t53  heater13  aux1
                HeaderStr = HeaderStr + "Wattage,";          // Wattage t16
                HeaderStr = HeaderStr + "DeliveredVoltage,"; // Internal Temp t23   aux2  DeliveredVoltage  tRMom when AtsMethod = RawAtsMethod
                HeaderStr = HeaderStr + "LineVoltage,";      // Line Volts  t24
                HeaderStr = HeaderStr + "LineFreq,";     // Line Frequency  t26
                HeaderStr = HeaderStr + "FetTemp,";      // Fet Temp   t25
                if (Device.FindParamViaCMI(133, 90, 1).Valid) HeaderStr = HeaderStr + "MonitorTemp1,";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 91, 1).Valid) HeaderStr = HeaderStr + "MonitorTemp1,";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 92, 1).Valid) HeaderStr = HeaderStr + "MonitorTemp1,";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 93, 1).Valid) HeaderStr = HeaderStr + "MonitorTemp1,";    // MonitorTemp

                foreach (GroupClass groups in Metrology.Groups)
                {
                    HeaderStr = HeaderStr + "GrpAve" + groups.Instance.ToString() + ",";
                }
                foreach (GroupClass groups in Metrology.Groups)
                {
                    foreach (MetrologySensorClass sensor in groups.Sensor)
                    {
                        MemberDataClass md = Device.FindParamViaCMI(134, sensor.SourceMemberId, groups.Instance);
                        sensor.Source = md.Value.EnumValue;
                        if (sensor.Source != (ushort)ZoneError.NotPresent) HeaderStr = HeaderStr + sensor.Name + ",";
                    }
                }
                foreach (MemberDataClass md in AddOnMembers)
                {
                    HeaderStr = HeaderStr + md.NameWithInstance + ",";
                }


                HeaderStr = HeaderStr + "FaultsBits,";
                HeaderStr = HeaderStr + "Notes,";
                HeaderStr = HeaderStr + "EventLog";

                Writer = new StreamWriter(LoggingFileName);
                Writer.WriteLine(HeaderStr);
                LoggingTimer.Enabled = true;
            }
            catch { }
        }

        /// <summary>
        /// Opens a new CSV file and writes its header, then enables the row timer. The header cells
        /// must stay in the same order as the cells appended by LoggingTimer_Tick_2Zone. Any
        /// exception, from the directory, the device reads, add-on parsing or the file open, is
        /// swallowed, and the timer is then left off.
        /// </summary>
        public void StartLogging2Zone()
        {
            try
            {
                // Creates the directory only when missing. A path that cannot be created throws
                // into the catch, and logging does not start.
                if (!System.IO.Directory.Exists(FilePath))
                {
                    System.IO.Directory.CreateDirectory(FilePath);
                }

                // Recorded before anything else so the midnight check on later ticks compares
                // against the day this file belongs to.
                CurrentDate = System.DateTime.Now;
                // Must run before the header is built, because the add-on column names come from
                // the list it fills.
                BuildPgAddOns();

                // The name has no year and no zero padding. For example, Tuesday 5 March at 14:07
                // gives FilePath\Tuesday-3-5_14_7.csv. A second start within the same minute gets
                // the same name, and this StreamWriter constructor overwrites an existing file.
                LoggingFileName = FilePath + "\\" + System.DateTime.Now.DayOfWeek.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "_" + System.DateTime.Now.Minute.ToString() + ".csv";

                // Zone 1 columns come first and are always present. Each "1" suffix marks zone 1,
                // and the next lines must match the zone 1 appends in the tick one for one.
                string HeaderStr = "DateTime";
                HeaderStr = HeaderStr + ",Zone,"; // Zone
                HeaderStr = HeaderStr + "PrintNumber1,";// Print Number
                HeaderStr = HeaderStr + "PrintType1,";   //  Current Print Type
                HeaderStr = HeaderStr + "FilamentTemp1,";    // ProcessValue t38   -- Z1
                HeaderStr = HeaderStr + "LoadTemp1,";        // ProcessValue t39    -- Z2
                HeaderStr = HeaderStr + "TcRefSensor1,";     // Tc Ref Sensor  t40  -- Z3
                HeaderStr = HeaderStr + "TargetSP1,";        // Targe SP t42 -- Z4
                HeaderStr = HeaderStr + "RampingSP1,";        // Ramping SP t43 -- Z4
                HeaderStr = HeaderStr + "Rate1,";             //  Current Rate  t27 --Z6
                HeaderStr = HeaderStr + "RateSP1,";           // Rate SP     t17   -- Z7
                HeaderStr = HeaderStr + "ActualRateSP1,";           // Rate SP     t66   -- Z8
                HeaderStr = HeaderStr + "PidEffort1,";        //  PidEffort t18   -- Z9
                HeaderStr = HeaderStr + "P_Term1,";          //  Model PID  P Term  t28 -- Z10
                HeaderStr = HeaderStr + "I_Term1,";          //  Model PID  I Term  t23  -- Z11
                HeaderStr = HeaderStr + "TerminalVolts1,";  // Terminal Volts  t18  -- Z12
                HeaderStr = HeaderStr + "RequestedHtrVolts1,";   // Requested Heater Volts   t41  -- Z13
                HeaderStr = HeaderStr + "MeasuredHtrVolts1,";    // Measured Heater Volts   t51   heater10  FetTc2  -- Z14
                HeaderStr = HeaderStr + "HtrCurrent1,";       // Heater Current  t49   heater 11  FetTc1  -- Z15
                HeaderStr = HeaderStr + "HtrResistance1,";   // Heater Resistance   t53  heater13  aux1 -- Z16
                HeaderStr = HeaderStr + "Wattage1,";          // Wattage t16 -- Z17
                HeaderStr = HeaderStr + "LineVoltage1,";     // Line Voltage    t24 Z18
                HeaderStr = HeaderStr + "BridgeTemp1,";     // Bridge Temp    t25 Z19
                // Each monitor-temperature column exists only if its parameter reports Valid now.
                // The tick repeats the same four checks, so columns stay aligned only while those
                // answers do not change.
                if (Device.FindParamViaCMI(133, 90, 1).Valid) HeaderStr = HeaderStr + "MonitorTemp1-1,";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 91, 1).Valid) HeaderStr = HeaderStr + "MonitorTemp1-2,";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 92, 1).Valid) HeaderStr = HeaderStr + "MonitorTemp1-3,";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 93, 1).Valid) HeaderStr = HeaderStr + "MonitorTemp1-4,";    // MonitorTemp
                // These four columns are unconditional and pair with the two hex values and two
                // byte values the tick writes after the monitor temperatures.
                HeaderStr = HeaderStr + "WarningBits1,";
                HeaderStr = HeaderStr + "PPStatus1,";
                HeaderStr = HeaderStr + "VGain1,";
                HeaderStr = HeaderStr + "IGain1,";


                // The zone 2 block is added when the zone 2 parameter is Valid. The tick tests the
                // same parameter, so both sides add or omit the whole block together.
                if (Device.FindParamViaCMI(129, 19, 2).Valid)
                {
                    HeaderStr = HeaderStr + "PrintNumber2,";// Print Number
                    HeaderStr = HeaderStr + "PrintType2,";   //  Current Print Type
                    HeaderStr = HeaderStr + "FilamentTemp2,";    // ProcessValue t38   -- Z1
                    HeaderStr = HeaderStr + "LoadTemp2,";        // ProcessValue t39    -- Z2
                    HeaderStr = HeaderStr + "TcRefSensor2,";     // Tc Ref Sensor  t40  -- Z3
                    HeaderStr = HeaderStr + "TargetSP2,";        // Targe SP t42 -- Z4
                    HeaderStr = HeaderStr + "RampingSP2,";        // Ramping SP t43 -- Z4
                    HeaderStr = HeaderStr + "Rate2,";             //  Current Rate  t27 --Z6
                    HeaderStr = HeaderStr + "RateSP2,";           // Rate SP     t17   -- Z7
                    HeaderStr = HeaderStr + "ActualRateSP2,";           // Rate SP     t66   -- Z8
                    HeaderStr = HeaderStr + "PidEffort2,";        //  PidEffort t18   -- Z9
                    HeaderStr = HeaderStr + "P_Term2,";          //  Model PID  P Term  t28 -- Z10
                    HeaderStr = HeaderStr + "I_Term2,";          //  Model PID  I Term  t23  -- Z11
                    HeaderStr = HeaderStr + "TerminalVolts2,";  // Terminal Volts  t18  -- Z12
                    HeaderStr = HeaderStr + "RequestedHtrVolts2,";   // Requested Heater Volts   t41  -- Z13
                    HeaderStr = HeaderStr + "MeasuresHtrVolts2,";    // Measures Heater Volts   t51   heater10  FetTc2  -- Z14
                    HeaderStr = HeaderStr + "HtrCurrent2,";       // Heater Current  t49   heater 11  FetTc1  -- Z15
                    HeaderStr = HeaderStr + "HtrResistance2,";   // Heater Resistance   t53  heater13  aux1 -- Z16
                    HeaderStr = HeaderStr + "Wattage2,";          // Wattage t16 -- Z17
                    HeaderStr = HeaderStr + "LineVoltage2,";     // Line Voltage    t24 Z18
                    HeaderStr = HeaderStr + "BridgeTemp2,";     // Bridge Temp    t25 Z19
                    if (Device.FindParamViaCMI(133, 90, 2).Valid) HeaderStr = HeaderStr + "MonitorTemp2-1,";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 91, 2).Valid) HeaderStr = HeaderStr + "MonitorTemp2-2,";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 92, 2).Valid) HeaderStr = HeaderStr + "MonitorTemp2-3,";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 93, 2).Valid) HeaderStr = HeaderStr + "MonitorTemp2-4,";    // MonitorTemp
                    HeaderStr = HeaderStr + "WarningBits2,";
                    HeaderStr = HeaderStr + "PPStatus2,";
                    HeaderStr = HeaderStr + "VGain2,";
                    HeaderStr = HeaderStr + "IGain2,";
                }


                // Zone 3 needs both the feature setting of three zones and a Valid zone 3
                // parameter. The tick uses the identical condition.
                if (FeatureSet.Zones == 3 && Device.FindParamViaCMI(129, 19, 3).Valid)
                {
                    HeaderStr = HeaderStr + "PrintNumber3,";// Print Number
                    HeaderStr = HeaderStr + "PrintType3,";   //  Current Print Type
                    HeaderStr = HeaderStr + "FilamentTemp3,";    // ProcessValue t38   -- Z1
                    HeaderStr = HeaderStr + "LoadTemp3,";        // ProcessValue t39    -- Z2
                    HeaderStr = HeaderStr + "TcRefSensor3,";     // Tc Ref Sensor  t40  -- Z3
                    HeaderStr = HeaderStr + "TargetSP3,";        // Targe SP t42 -- Z4
                    HeaderStr = HeaderStr + "RampingSP3,";        // Ramping SP t43 -- Z4
                    HeaderStr = HeaderStr + "Rate3,";             //  Current Rate  t27 --Z6
                    HeaderStr = HeaderStr + "RateSP3,";           // Rate SP     t17   -- Z7
                    HeaderStr = HeaderStr + "ActualRateSP3,";           // Rate SP     t66   -- Z8
                    HeaderStr = HeaderStr + "PidEffort3,";        //  PidEffort t18   -- Z9
                    HeaderStr = HeaderStr + "P_Term3,";          //  Model PID  P Term  t28 -- Z10
                    HeaderStr = HeaderStr + "I_Term3,";          //  Model PID  I Term  t23  -- Z11
                    HeaderStr = HeaderStr + "TerminalVolts3,";  // Terminal Volts  t18  -- Z12
                    HeaderStr = HeaderStr + "RequestedHtrVolts3,";   // Requested Heater Volts   t41  -- Z13
                    HeaderStr = HeaderStr + "MeasuresHtrVolts3,";    // Measures Heater Volts   t51   heater10  FetTc2  -- Z14
                    HeaderStr = HeaderStr + "HtrCurrent3,";       // Heater Current  t49   heater 11  FetTc1  -- Z15
                    HeaderStr = HeaderStr + "HtrResistance3,";   // Heater Resistance   t53  heater13  aux1 -- Z16
                    HeaderStr = HeaderStr + "Wattage3,";          // Wattage t16 -- Z17
                    HeaderStr = HeaderStr + "LineVoltage3,";     // Line Voltage    t24 Z18
                    HeaderStr = HeaderStr + "BridgeTemp3,";     // Bridge Temp    t25 Z19
                    if (Device.FindParamViaCMI(133, 90, 3).Valid) HeaderStr = HeaderStr + "MonitorTemp3-1,";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 91, 3).Valid) HeaderStr = HeaderStr + "MonitorTemp3-2,";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 92, 3).Valid) HeaderStr = HeaderStr + "MonitorTemp3-3,";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 93, 3).Valid) HeaderStr = HeaderStr + "MonitorTemp3-4,";    // MonitorTemp
                    HeaderStr = HeaderStr + "WarningBits3,";
                    HeaderStr = HeaderStr + "PPStatus3,";
                    HeaderStr = HeaderStr + "VGain3,";
                    HeaderStr = HeaderStr + "IGain3,";
                }

                // One average column per metrology group, in group order, and then the individual
                // sensor columns. The tick writes its values in this same order.
                foreach (GroupClass groups in Metrology.Groups)
                {
                    HeaderStr = HeaderStr + "GrpAve" + groups.Instance.ToString() + ",";
                }
                foreach (GroupClass groups in Metrology.Groups)
                {
                    foreach (MetrologySensorClass sensor in groups.Sensor)
                    {
                        MemberDataClass md = Device.FindParamViaCMI(134, sensor.SourceMemberId, groups.Instance);
                        // Source is read from the device once here and cached on the sensor. The
                        // tick reuses this cached value to decide which sensor cells to write.
                        sensor.Source = md.Value.EnumValue;
                        // Only the cached label is stored. Nothing in this file writes SourceText
                        // to the CSV.
                        sensor.SourceText = SourceToString(sensor.Source);
                        if (sensor.Source != (ushort)ZoneError.NotPresent) HeaderStr = HeaderStr + sensor.Name + ",";
                    }
                }
                // Appears only when DelayTimer_Tick found the PMP marker before this start.
                if (HasPMP) HeaderStr = HeaderStr + "PmpMode,";
                foreach (MemberDataClass md in AddOnMembers)
                {
                    HeaderStr = HeaderStr + md.NameWithInstance + ",";
                }

                // The last header cell has no trailing comma, matching the row, whose event text
                // is appended last with no comma after it.
                HeaderStr = HeaderStr + "FaultsBits,";
                HeaderStr = HeaderStr + "Notes,";
                HeaderStr = HeaderStr + "EventLog";

                // Enabling the timer only after the header is written ensures no row lands in a
                // file before its header.
                Writer = new StreamWriter(LoggingFileName);
                Writer.WriteLine(HeaderStr);
                LoggingTimer.Enabled = true;
            }
            catch { }
        }

        /// <summary>
        /// Turns each FeatureSet.PgAdd entry into device members to log. Each entry is a set of
        /// tokens separated by ';' or spaces: C= and M= give byte numbers, I= gives an instance or
        /// the word Zone, and a token containing Log turns the entry on. Only members that report
        /// Valid are kept.
        /// </summary>
        void BuildPgAddOns()
        {
            // Cleared first so a restart, including the midnight one, does not repeat columns.
            AddOnMembers.Clear();
            foreach (string s in FeatureSet.PgAdd)
            {

                string cstr = "0";
                string mstr = "0";
                string istr = "1";
                string fstr = "";
                byte c = 0;
                byte m = 0;
                byte i = 1;
                string f = "";
                bool isLogged = false;

                // Splitting on both separators lets "C=5;M=7;I=2;Log" and "C=5 M=7 I=2 Log" parse
                // the same. Repeated separators give empty tokens, which match nothing below.
                string[] splitstring = s.Split(new char[] { ';', ' ' });

                foreach (string str in splitstring)
                {
                    // Convert.ToByte throws on text that is not a whole number from 0 to 255, such
                    // as C=300. The exception leaves this method and ends the start in
                    // StartLogging2Zone's catch.
                    if (str.Contains("C="))
                    {
                        cstr = str.Replace("C=", "");
                        c = Convert.ToByte(cstr);
                    }
                    if (str.Contains("M="))
                    {
                        mstr = str.Replace("M=", "");
                        m = Convert.ToByte(mstr);
                    }
                    // This test must come before the plain I= test, because "I=Zone" also contains
                    // "I=", and Convert.ToByte("Zone") would throw.
                    if (str.Contains("I=Zone"))
                    {
                        istr = "I=Zone";
                        i = 1;
                    }
                    else if (str.Contains("I="))
                    {
                        istr = str.Replace("I=", "");
                        i = Convert.ToByte(istr);
                    }
                    if (str.Contains("F"))
                    {
                        fstr = str;
                    }
                    // A substring test, so any token containing Log marks the entry. Entries
                    // without it are parsed but add nothing.
                    if (str.Contains("Log"))
                    {
                        isLogged = true;
                    }
                }
                if (isLogged)
                {
                    // A Zone entry expands to instances 1 and 2. For example, "C=5;M=7;I=Zone;Log"
                    // adds (5,7,1) and (5,7,2), each only if Valid.
                    if (istr.Contains("I=Zone"))
                    {
                        MemberDataClass md = Device.FindParamViaCMI(c, m, 1);
                        if (md.Valid) AddOnMembers.Add(md);
                        md = Device.FindParamViaCMI(c, m, 2);
                        if (md.Valid) AddOnMembers.Add(md);
                    }
                    else
                    {
                        // Values not given keep their defaults of C=0, M=0 and I=1.
                        MemberDataClass md = Device.FindParamViaCMI(c, m, i);
                        if (md.Valid) AddOnMembers.Add(md);
                    }
                }
            }

        }

        /// <summary>
        /// Works when no file was ever opened or it was closed already, because Writer is checked
        /// for null.
        /// </summary>
        public void StopLogging()
        {
            // The timer is stopped before the writer is closed, so no tick can write into a closed
            // stream.
            LoggingTimer.Enabled = false;
            if (Writer != null)
            {
                Writer.Flush();
                Writer.Close();
                Writer = null;
            }
        }

        /// <summary>
        /// Every tick takes the two-zone layout, matching the header written by StartLogging2Zone.
        /// </summary>
        void LoggingTimer_Tick(object sender, EventArgs e)
        {
            LoggingTimer_Tick_2Zone();
        }

        void LoggingTimer_Tick_1Zone()
        {
            try
            {
                // Same midnight restart as the two-zone tick. The restart opens a new file before
                // this row is built.
                if (CurrentDate.Date != System.DateTime.Now.Date)
                {
                    StopLogging();
                    StartLogging();
                }
                LoggingTimer.Interval = UserInterval;
                string logstr = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF") + ",";
                logstr = logstr + CurrentDeviceZone.ToString() + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 19, 1).Value.Byte.ToString() + ",";
                logstr = logstr + CurrentPrintTypeAsString(Device.FindParamViaCMI(129, 30, 1).Value.Byte) + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 38, 1).Value.Float.ToString() + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 42, 1).Value.Float.ToString() + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 39, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 27, 1).Value.Float.ToString("F1") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 17, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 18, 1).Value.Float.ToString("F1") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 28, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 23, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 24, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 18, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 16, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 51, 1).Value.Float.ToString("F3") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 49, 1).Value.Float.ToString("F4") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 52, 1).Value.Float.ToString("F4") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 53, 1).Value.Float.ToString("F1") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 16, 1).Value.Float.ToString("F1") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 24, 1).Value.Float.ToString("F1") + ",";
                if (Device.FindParamViaCMI(133, 90, 1).Valid) logstr = logstr + Device.FindParamViaCMI(133, 90, 1).Value.Float.ToString("F1") + ",";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 91, 1).Valid) logstr = logstr + Device.FindParamViaCMI(133, 91, 1).Value.Float.ToString("F1") + ",";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 92, 1).Valid) logstr = logstr + Device.FindParamViaCMI(133, 92, 1).Value.Float.ToString("F1") + ",";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 93, 1).Valid) logstr = logstr + Device.FindParamViaCMI(133, 93, 1).Value.Float.ToString("F1") + ",";    // MonitorTemp

                foreach (GroupClass group in Metrology.Groups)
                {
                    logstr = logstr + group.Ave.ToString() + ",";
                }
                foreach (GroupClass group in Metrology.Groups)
                {
                    foreach (MetrologySensorClass sensor in group.Sensor)
                    {
                        if (sensor.Source != (ushort)ZoneError.NotPresent) logstr = logstr + sensor.Value.ToString() + ",";
                    }
                }

                if (HasPMP) logstr = logstr + Device.FindParamViaCMI(129, 90, 2).Value.UInt16.ToString() + ",";

                foreach (MemberDataClass md in AddOnMembers)
                {
                    if (md.DataType == "ENUM")
                        logstr = logstr + md.Value.EnumString + ",";
                    else
                        logstr = logstr + md.Value.String + ",";
                }

                UInt16 faults = Device.FindParamViaCMI(132, 2, 1).Value.UInt16;
                logstr = logstr + faults.ToString() + ",";

                // The null-conditional and coalesce turn a null note or tag into an empty cell.
                string cnotes = LoggingNotes?.Replace(',', '_') ?? "";
                string ctags = LoggingTag?.Replace(',', '_') ?? "";

                if (ctags != "")
                {
                    logstr = logstr + ctags + ",";
                    LoggingTag = "";
                }
                else
                {
                    logstr = logstr + cnotes + ",";
                }

                string eventlog = "";

                if (EventLogQueue.Count > 0)
                {
                    string eventstr = EventLogQueue.Dequeue();
                    logstr = logstr + eventstr;
                }
                else
                {
                    logstr = logstr + eventlog ?? "";
                }

                Writer.WriteLine(logstr);
                Writer.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Builds and writes one CSV row in the column order of StartLogging2Zone's header. Any
        /// exception drops just this row. The timer keeps its current state, so the next tick tries
        /// again.
        /// </summary>
        void LoggingTimer_Tick_2Zone()
        {
            try
            {
                // When the day has changed since the file was started, the current file is closed
                // and a new one opened before this row is written. For example, a file started at
                // 23:59 on the 4th is closed on the first tick after midnight, and that row goes
                // into a new file named for the 5th at 0_0. If the restart fails before the timer
                // is re-enabled, the timer stays off.
                if (CurrentDate.Date != System.DateTime.Now.Date)
                {
                    StopLogging();
                    StartLogging();
                }
                // Re-applied on every tick so a change to UserInterval is picked up without
                // restarting.
                LoggingTimer.Interval = UserInterval;
                // FFF drops trailing zeros of the milliseconds, so 12:00:00.500 prints as
                // 12:00:00.5.
                string logstr = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF") + ",";
                logstr = logstr + CurrentDeviceZone.ToString() + ",";
                // The zone 1 cells follow, one append per header column and in the same order. The
                // format strings only fix the decimals shown, for example F2 prints 3.14159 as
                // 3.14.
                logstr = logstr + Device.FindParamViaCMI(129, 19, 1).Value.Byte.ToString() + ",";
                logstr = logstr + CurrentPrintTypeAsString(Device.FindParamViaCMI(129, 30, 1).Value.Byte) + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 38, 1).Value.Float.ToString() + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 42, 1).Value.Float.ToString() + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 39, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 27, 1).Value.Float.ToString("F1") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 74, 1).Value.Float.ToString("F1") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 17, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 18, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 41, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 28, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 23, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 24, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 18, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(129, 16, 1).Value.Float.ToString("F2") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 51, 1).Value.Float.ToString("F3") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 49, 1).Value.Float.ToString("F4") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 52, 1).Value.Float.ToString("F4") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 53, 1).Value.Float.ToString("F1") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 16, 1).Value.Float.ToString("F1") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 24, 1).Value.Float.ToString("F1") + ",";
                if (Device.FindParamViaCMI(133, 90, 1).Valid) logstr = logstr + Device.FindParamViaCMI(133, 90, 1).Value.Float.ToString("F1") + ",";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 91, 1).Valid) logstr = logstr + Device.FindParamViaCMI(133, 91, 1).Value.Float.ToString("F1") + ",";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 92, 1).Valid) logstr = logstr + Device.FindParamViaCMI(133, 92, 1).Value.Float.ToString("F1") + ",";    // MonitorTemp
                if (Device.FindParamViaCMI(133, 93, 1).Valid) logstr = logstr + Device.FindParamViaCMI(133, 93, 1).Value.Float.ToString("F1") + ",";    // MonitorTemp
                // X8 pads to eight hex digits, so 255 is written as 0x000000FF.
                logstr = logstr + "0x" + Device.FindParamViaCMI(132, 83, 1).Value.UInt32.ToString("X8") + ",";
                logstr = logstr + "0x" + Device.FindParamViaCMI(133, 94, 1).Value.UInt32.ToString("X8") + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 98, 1).Value.Byte.ToString() + ",";
                logstr = logstr + Device.FindParamViaCMI(133, 99, 1).Value.Byte.ToString() + ",";
                // Zone 2 cells are written only when this parameter is Valid, the same test that
                // decided whether the header has zone 2 columns.
                if (Device.FindParamViaCMI(129, 19, 2).Valid)
                {
                    logstr = logstr + Device.FindParamViaCMI(129, 19, 2).Value.Byte.ToString() + ",";
                    logstr = logstr + CurrentPrintTypeAsString(Device.FindParamViaCMI(129, 30, 2).Value.Byte) + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 38, 2).Value.Float.ToString() + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 42, 2).Value.Float.ToString() + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 39, 2).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 27, 2).Value.Float.ToString("F1") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 74, 2).Value.Float.ToString("F1") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 17, 2).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 18, 2).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 41, 2).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 28, 2).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 23, 2).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 24, 2).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 18, 2).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 16, 2).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 51, 2).Value.Float.ToString("F3") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 49, 2).Value.Float.ToString("F4") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 52, 2).Value.Float.ToString("F4") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 53, 2).Value.Float.ToString("F1") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 16, 2).Value.Float.ToString("F1") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 24, 2).Value.Float.ToString("F1") + ",";
                    if (Device.FindParamViaCMI(133, 90, 2).Valid) logstr = logstr + Device.FindParamViaCMI(133, 90, 2).Value.Float.ToString("F1") + ",";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 91, 2).Valid) logstr = logstr + Device.FindParamViaCMI(133, 91, 2).Value.Float.ToString("F1") + ",";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 92, 2).Valid) logstr = logstr + Device.FindParamViaCMI(133, 92, 2).Value.Float.ToString("F1") + ",";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 93, 2).Valid) logstr = logstr + Device.FindParamViaCMI(133, 93, 2).Value.Float.ToString("F1") + ",";    // MonitorTemp
                    logstr = logstr + "0x" + Device.FindParamViaCMI(132, 83, 2).Value.UInt32.ToString("X8") + ",";
                    logstr = logstr + "0x" + Device.FindParamViaCMI(133, 94, 2).Value.UInt32.ToString("X8") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 98, 2).Value.Byte.ToString() + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 99, 2).Value.Byte.ToString() + ",";
                }

                // Mirrors the header's zone 3 condition exactly, so this block and the zone 3
                // header columns appear together or not at all.
                if (FeatureSet.Zones == 3 && Device.FindParamViaCMI(129, 19, 3).Valid)
                {
                    logstr = logstr + Device.FindParamViaCMI(129, 19, 3).Value.Byte.ToString() + ",";
                    logstr = logstr + CurrentPrintTypeAsString(Device.FindParamViaCMI(129, 30, 3).Value.Byte) + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 38, 3).Value.Float.ToString() + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 42, 3).Value.Float.ToString() + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 39, 3).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 27, 3).Value.Float.ToString("F1") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 74, 3).Value.Float.ToString("F1") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 17, 3).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 18, 3).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 41, 3).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 28, 3).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 23, 3).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 24, 3).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 18, 3).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(129, 16, 3).Value.Float.ToString("F2") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 51, 3).Value.Float.ToString("F3") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 49, 3).Value.Float.ToString("F4") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 52, 3).Value.Float.ToString("F4") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 53, 3).Value.Float.ToString("F1") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 16, 3).Value.Float.ToString("F1") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 24, 3).Value.Float.ToString("F1") + ",";
                    if (Device.FindParamViaCMI(133, 90, 3).Valid) logstr = logstr + Device.FindParamViaCMI(133, 90, 3).Value.Float.ToString("F1") + ",";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 91, 3).Valid) logstr = logstr + Device.FindParamViaCMI(133, 91, 3).Value.Float.ToString("F1") + ",";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 92, 3).Valid) logstr = logstr + Device.FindParamViaCMI(133, 92, 3).Value.Float.ToString("F1") + ",";    // MonitorTemp
                    if (Device.FindParamViaCMI(133, 93, 3).Valid) logstr = logstr + Device.FindParamViaCMI(133, 93, 3).Value.Float.ToString("F1") + ",";    // MonitorTemp
                    logstr = logstr + "0x" + Device.FindParamViaCMI(132, 83, 3).Value.UInt32.ToString("X8") + ",";
                    logstr = logstr + "0x" + Device.FindParamViaCMI(133, 94, 3).Value.UInt32.ToString("X8") + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 98, 3).Value.Byte.ToString() + ",";
                    logstr = logstr + Device.FindParamViaCMI(133, 99, 3).Value.Byte.ToString() + ",";
                }

                // Group averages first, then sensor cells, in the same group and sensor order as
                // the header.
                foreach (GroupClass group in Metrology.Groups)
                {
                    logstr = logstr + group.Ave.ToString() + ",";
                }
                foreach (GroupClass group in Metrology.Groups)
                {
                    foreach (MetrologySensorClass sensor in group.Sensor)
                    {
                        // Only sensors whose Source was captured as other than ZoneError.NotPresent
                        // at start get a cell. Because Source is not reread here, the column set
                        // stays fixed for the life of the file even if the device source changes.
                        if (sensor.Source != (ushort)ZoneError.NotPresent)
                        {
                            // The sensor's Error value picks the cell text: 61 writes the reading,
                            // 65, 127 and 1617 write OPEN, SHORTED and STALE, 0 writes 0, and
                            // anything else writes ---. Every sensor that has a header column
                            // therefore still gets exactly one cell.
                            if (sensor.Error == 61) logstr = logstr + sensor.Value.ToString() + ",";
                            else if (sensor.Error == 65) logstr = logstr + "OPEN,";
                            else if (sensor.Error == 127) logstr = logstr + "SHORTED,";
                            else if (sensor.Error == 1617) logstr = logstr + "STALE,";
                            else if (sensor.Error == 0) logstr = logstr + "0,";
                            else logstr = logstr + "---,";
                         }
                    }
                }

                // Written only when HasPMP is set, matching the PmpMode header column.
                if (HasPMP) logstr = logstr + Device.FindParamViaCMI(129, 90, 2).Value.UInt16.ToString() + ",";


                // ENUM members are written as their EnumString text, and all others as their
                // String value, one cell each, in the same order as the add-on header names.
                foreach (MemberDataClass md in AddOnMembers)
                {
                    if (md.DataType == "ENUM")
                        logstr = logstr + md.Value.EnumString + ",";
                    else
                        logstr = logstr + md.Value.String + ",";
                }

                // X4 gives four hex digits, so a value of 10 is written as 0x000A.
                UInt16 faults = Device.FindParamViaCMI(132, 2, 1).Value.UInt16;
                logstr = logstr + "0x" + faults.ToString("X4") + ",";

                // Commas become underscores so user text cannot split a cell and shift every later
                // column.
                string cnotes = (LoggingNotes != null) ? LoggingNotes.Replace(',', '_') : "";
                string ctags = (LoggingTag != null) ? LoggingTag.Replace(',', '_') : "";

                // A pending tag takes the Notes cell for this one row and is then cleared, so the
                // next row goes back to showing LoggingNotes.
                if (ctags != "")
                {
                    logstr = logstr + ctags + ",";
                    LoggingTag = "";
                }
                else
                {
                    logstr = logstr + cnotes + ",";
                }

                string eventlog = "";
                // At most one queued event goes into each row. When the queue is empty the
                // EventLog cell is left empty.
                if (EventLogQueue.Count > 0)
                {
                    string eventstr = EventLogQueue.Dequeue();
                    logstr = logstr + eventstr;
                }
                else
                {
                    logstr = logstr + eventlog ?? "";
                }

                // Flushing after every row pushes each row to the file as it is written, not only
                // when StopLogging closes the writer.
                Writer.WriteLine(logstr);
                Writer.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Turns a zone's print-type byte into the text written in the PrintType cells. For
        /// example, 3 gives "PID".
        /// </summary>
        public string CurrentPrintTypeAsString(byte CurrentPrintType)
        {
            switch (CurrentPrintType)
            {
                case 0:
                    return "Off";
                case 1:
                    return "Soft Start";
                case 2:
                    return "Rate";
                case 3:
                    return "PID";
                case 4:
                    return "Manual";
                case 5:
                    return "Remote Power";
                case 6:
                    return "Powering Up";
                case 7:
                    return "Ramping";
                case 8:
                    return "VarRamp";
                case 9:
                    return "Shutting Down";
                case 10:
                    return "Recovery";
                case 11:
                    return "Probe Ro";
                case 12:
                    return "OptiRamp";
                case 13:
                    return "VarOptiRamp";
                case 14:
                    return "Drop";
                // Any value above 14 is written as ??? rather than throwing, so an unexpected
                // value never drops a row.
                default:
                    return "???";
            }

        }

        /// <summary>
        /// Produces the label cached in each sensor's SourceText when the header is built. An
        /// unknown value keeps its number, so 300 gives "??? (300)".
        /// </summary>
        string SourceToString(ushort SourceToken)
        {
            // C# requires distinct case constants, so none of the named enum values used here may
            // equal 242, 243, 126 or 71, or another case, or the switch will not compile.
            switch (SourceToken)
            {
                case (ushort)ZoneError.NotPresent: // Can be odd since it should not allow None, but it does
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
            }
            return "??? (" + SourceToken.ToString() + ")";
        }

    }


    /// <summary>
    /// Column index values 0 through 9. They are static fields, not constants, so any code can
    /// reassign them at run time.
    /// </summary>
    public static class Col
    {
        public static int Item = 0;
        public static int Inner = 1;
        public static int Outer = 2;
        public static int Zone3 = 3;
        public static int Zone4 = 4;
        public static int Zone5 = 5;
        public static int Zone6 = 6;
        public static int Units = 7;
        public static int NewInner = 8;
        public static int NewOuter = 9;
    }

    /// <summary>
    /// A plain data holder with public fields and no behaviour. The numbers start at zero, the flag
    /// at false, and ModelPid and Ats at null until assigned elsewhere.
    /// </summary>
    public class DeliveryChannelClass
    {
        public float InputEffort;
        public float OutputEffort;
        public float RefTemp;
        public float TempLow;
        public float TempHigh;
        public float SlewLow;
        public float SlewHigh;
        public float MaxAllowedSlew;
        public float ActualSlew;
        public float MaxAmpsAllowed;

        public float LimitVariableValue;
        public float LimitVarHigh;
        public float LimitVarLow;
        public float Hysteresis;
        public float _MinimumPower;
        public float _MaxVoltageAllowed;
        public float _ExpectedLineVoltage;
        public UInt16 _PowerMapping;

        public int State;
        public bool IsLimited;
        public ModelPidClass ModelPid;
        public AtsClass Ats;
    }

}
