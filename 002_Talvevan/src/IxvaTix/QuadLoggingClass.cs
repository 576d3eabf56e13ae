/*
 * Records device readings to a CSV file at a fixed interval while logging is on. StartLogging
 * checks the first device's model number for the PMP option. It then opens a file under
 * QuadDataLogs or DualDataLogs, named by the start time, and writes a header row. The header's
 * columns depend on FeatureSet.Zones, FeatureSet.LogMetSensors and, per zone, on which parameters
 * Quad reports. A Windows Forms timer then calls LoggingTimer_Tick_2Zone, which reads the same
 * values through Quad in the same order, appends one row and flushes it. The header builders and
 * the row builders share one column order, so a column added to one must be added to the other; on
 * a change of calendar day the tick closes the file and starts a new one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Talvevan.Services;

namespace Talvevan.IxvaTix
{
    public class QuadLoggingClass
    {
        /// <summary>
        /// Milliseconds between rows. It is copied into the timer on every tick, so a change takes
        /// effect after the next row. The constructor sets it to 1000.
        /// </summary>
        public int UserInterval;
        public String LoggingFileName;
        /// <summary>
        /// Source of every logged value and of the device list. It must be set before StartLogging,
        /// which reads AllDevices from it.
        /// </summary>
        public QuadClass Quad;
        public List<AtsClass> Ats;
        public List<ProtectionClass> Protection;
        public MetrologyClass Metrology;

        // devices with the PMP Low Flow option installed
        public bool HasPMP = false;



        // file writing stream and timer for logging data in CSV-file ---------------------------------
        private StreamWriter Writer;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so each row is built and written
        /// there, between other UI events.
        /// </summary>
        private Timer LoggingTimer;
        /// <summary>
        /// Day on which the current file was opened. Each tick compares its date part with today's
        /// to decide when to start a new file.
        /// </summary>
        private DateTime CurrentDate;
        // user notes in the log file
        public String LoggingNotes;

        /// <summary>
        /// The timer starts disabled with a 2000 ms interval, so the first row comes about two
        /// seconds after logging starts. The first tick then switches the interval to UserInterval.
        /// </summary>
        public QuadLoggingClass()
        {
            LoggingTimer = new Timer();
            LoggingTimer.Enabled = false;
            LoggingTimer.Interval = 2000;
            LoggingTimer.Tick += LoggingTimer_Tick;
            UserInterval = 1000;
            CurrentDate = DateTime.Now;
        }

        /// <summary>
        /// Must run before any row is written. HasPMP decides whether the PmpMode column appears in
        /// both the header and each row, so it is set here before the header is built. With an
        /// empty device list it returns before opening a file and leaves the timer as it was.
        /// </summary>
        public void StartLogging()
        {
            /*
             * Decode the Model Number, (e.g. DV34-1322P-0303-000)
             * to see if the 8th digit is 'P' which indicates the
             * device has the PMP Low Flow Option.
             */
            HasPMP = false;
            if (Quad.AllDevices.Count == 0)
                return;

            // Only the first device is checked. Index 8 is the ninth character, so only a string
            // of nine or more characters can set HasPMP; shorter ones leave it false.
            String ModelNumber = Quad.AllDevices[0].DeviceInfo.ModelNumber;
            if (ModelNumber.Length > 8)
                if (ModelNumber[8] == 'P')
                    HasPMP = true;


            // Quad mode logs four pedestals and dual mode two. The tick tests the same flag to
            // decide how many pedestals to read, so the header and the rows agree.
            if (FeatureSet.Quad)
                StartQuadLogging();
            else
                StartDualLogging();
        }

        /// <summary>
        /// Builds the four-pedestal header and opens the file. Any exception is swallowed, and
        /// because the timer is enabled as the last step, a failure before that leaves logging off
        /// with no message.
        /// </summary>
        public void StartQuadLogging()
        {
            try
            {
                // ensure the data-logging folder exists
                if (!Directory.Exists("QuadDataLogs/"))
                {
                    Directory.CreateDirectory("QuadDataLogs/");
                }
                // Reset here so the tick's day-change check compares against the day this file was
                // opened. The name that follows has no zero padding, so minute 5 appears as "5".
                // Two starts in the same minute produce the same name, and the StreamWriter opened
                // below replaces that file.
                CurrentDate = DateTime.Now;
                // name the log file by the day and time when you started to log data
                LoggingFileName = "QuadDataLogs/" + DateTime.Now.DayOfWeek.ToString() + "-"
                    + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_"
                    + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";

                String Headers = "DateTime,";
                // Each MakeHeader call adds one zone's columns, tagged with its section label. The
                // order 1A, 1B, (1C), 2A and onward must match the LogZone calls in the tick.
                Headers += MakeHeader("1A", 1, 1);
                Headers += MakeHeader("1B", 1, 2);
                if (FeatureSet.Zones == 3)               
                    Headers += MakeHeader("1C", 1, 3);
                Headers += MakeHeader("2A", 2, 1);
                Headers += MakeHeader("2B", 2, 2);
                if (FeatureSet.Zones == 3)           
                    Headers += MakeHeader("2C", 2, 3);
                Headers += MakeHeader("3A", 3, 1);
                Headers += MakeHeader("3B", 3, 2);
                if (FeatureSet.Zones == 3)           
                    Headers += MakeHeader("3C", 3, 3);
                Headers += MakeHeader("4A", 4, 1);
                Headers += MakeHeader("4B", 4, 2);
                if (FeatureSet.Zones == 3)               
                    Headers += MakeHeader("4C", 4, 3);
                // With three zones, GrpAve3 comes from the first check. Without metrology logging,
                // the inner check adds GrpAve3 for two zones, so all six averages appear either
                // way. With metrology logging, only GrpAve1-2 are kept, or 1-3 for three zones.
                // The tick reads the same indices in the same pattern.
                Headers += "Ped1_GrpAve1,";
                Headers += "Ped1_GrpAve2,";
                if (FeatureSet.Zones == 3)
                    Headers += "Ped1_GrpAve3,";
                if (!FeatureSet.LogMetSensors)
                {
                    if (FeatureSet.Zones != 3)
                        Headers += "Ped1_GrpAve3,";
                    Headers += "Ped1_GrpAve4,";
                    Headers += "Ped1_GrpAve5,";
                    Headers += "Ped1_GrpAve6,";
                }

                Headers += "Ped2_GrpAve1,";
                Headers += "Ped2_GrpAve2,";
                if (FeatureSet.Zones == 3)
                    Headers += "Ped2_GrpAve3,";
                if (!FeatureSet.LogMetSensors)
                {
                    if (FeatureSet.Zones != 3)
                        Headers += "Ped2_GrpAve3,";
                    Headers += "Ped2_GrpAve4,";
                    Headers += "Ped2_GrpAve5,";
                    Headers += "Ped2_GrpAve6,";
                }

                Headers += "Ped3_GrpAve1,";
                Headers += "Ped3_GrpAve2,";
                if (FeatureSet.Zones == 3)
                    Headers += "Ped3_GrpAve3,";
                if (!FeatureSet.LogMetSensors)
                {
                    if (FeatureSet.Zones != 3)
                        Headers += "Ped3_GrpAve3,";
                    Headers += "Ped3_GrpAve4,";
                    Headers += "Ped3_GrpAve5,";
                    Headers += "Ped3_GrpAve6,";
                }

                Headers += "Ped4_GrpAve1,";
                Headers += "Ped4_GrpAve2,";
                if (FeatureSet.Zones == 3)
                    Headers += "Ped4_GrpAve3,";
                if (!FeatureSet.LogMetSensors)
                {
                    if (FeatureSet.Zones != 3)
                        Headers += "Ped4_GrpAve3,";
                    Headers += "Ped4_GrpAve4,";
                    Headers += "Ped4_GrpAve5,";
                    Headers += "Ped4_GrpAve6,";
                }

                // Zone instances per pedestal for the metrology columns: 3 when FeatureSet.Zones
                // is 3, otherwise 2.
                byte ZoneInstances;
                if (FeatureSet.Zones == 3)
                    ZoneInstances = 3;
                else
                    ZoneInstances = 2;
                // Metrology Sensors
                if (FeatureSet.LogMetSensors)
                {
                    // Pedestals run up to QuadClass.NumberOfZones, which gives NumberOfZones ×
                    // ZoneInstances × 17 sensor columns. With NumberOfZones of 4 and three zones
                    // that is 204 columns, named P1_TC1-1 through P4_TC3-17.
                    for (byte Pedestal = 1; Pedestal <= QuadClass.NumberOfZones; Pedestal++)
                    {
                        for (byte Zone = 1; Zone <= ZoneInstances; Zone++)
                        {
                            // Seventeen sensor columns per zone instance, numbered from 1. The
                            // tick reads the same seventeen sensors in the same order.
                            for (int i = 1; i <= 17; i++)
                                Headers += String.Format("P{0}_TC{1}-{2},", Pedestal, Zone, i);
                        }
                    }
                }

                // notes at the end
                Headers += "Notes";

                // A StreamWriter built from a path alone creates or overwrites the file. The
                // writer stays open until StopLogging.
                Writer = new StreamWriter(LoggingFileName);
                Writer.WriteLine(Headers);

                // start interval timer
                LoggingTimer.Enabled = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as StartQuadLogging but covers pedestals 1 and 2 only and writes under
        /// DualDataLogs. The group-average and metrology rules are the same.
        /// </summary>
        public void StartDualLogging()
        {
            try
            {
                // ensure the data-logging folder exists
                if (!Directory.Exists("DualDataLogs/"))
                {
                    Directory.CreateDirectory("DualDataLogs/");
                }
                CurrentDate = DateTime.Now;
                // name the log file by the day and time when you started to log data
                LoggingFileName = "DualDataLogs/" + DateTime.Now.DayOfWeek.ToString() + "-"
                    + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_"
                    + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";

                String Headers = "DateTime,";
                Headers += MakeHeader("1A", 1, 1);
                Headers += MakeHeader("1B", 1, 2);
                if (FeatureSet.Zones == 3)
                    Headers += MakeHeader("1C", 1, 3);
                Headers += MakeHeader("2A", 2, 1);
                Headers += MakeHeader("2B", 2, 2);
                if (FeatureSet.Zones == 3)
                    Headers += MakeHeader("2C", 2, 3);
                Headers += "Ped1_GrpAve1,";
                Headers += "Ped1_GrpAve2,";
                if (FeatureSet.Zones == 3)
                    Headers += "Ped1_GrpAve3,";
                if (!FeatureSet.LogMetSensors)
                {
                    if (FeatureSet.Zones != 3)
                        Headers += "Ped1_GrpAve3,";
                    Headers += "Ped1_GrpAve4,";
                    Headers += "Ped1_GrpAve5,";
                    Headers += "Ped1_GrpAve6,";
                }

                Headers += "Ped2_GrpAve1,";
                Headers += "Ped2_GrpAve2,";
                if (FeatureSet.Zones == 3)
                    Headers += "Ped2_GrpAve3,";
                if (!FeatureSet.LogMetSensors)
                {
                    if (FeatureSet.Zones != 3)
                        Headers += "Ped2_GrpAve3,";
                    Headers += "Ped2_GrpAve4,";
                    Headers += "Ped2_GrpAve5,";
                    Headers += "Ped2_GrpAve6,";
                }

                byte ZoneInstances;
                if (FeatureSet.Zones == 3)
                    ZoneInstances = 3;
                else
                    ZoneInstances = 2;
                // Metrology Sensors
                if (FeatureSet.LogMetSensors)
                {
                    // This loop also runs to QuadClass.NumberOfZones, so dual files get as many
                    // sensor columns as quad files.
                    for (byte Pedestal = 1; Pedestal <= QuadClass.NumberOfZones; Pedestal++)
                    {
                        for (byte Zone = 1; Zone <= ZoneInstances; Zone++)
                        {
                            for (int i = 1; i <= 17; i++)
                                Headers += String.Format("P{0}_TC{1}-{2},", Pedestal, Zone, i);
                        }
                    }
                }

                // notes at the end
                Headers += "Notes";

                Writer = new StreamWriter(LoggingFileName);
                Writer.WriteLine(Headers);

                // start interval timer
                LoggingTimer.Enabled = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns one zone's header cells, each ending in a comma, in the exact order LogZone
        /// writes values. The &lt;#&gt; placeholders are replaced by Section at the end, so Section
        /// "2B" turns PrintNumber&lt;#&gt; into PrintNumber2B.
        /// </summary>
        private string MakeHeader(string Section, byte Zone, byte Instance)
        {
            // Columns common to every zone, in the same order as the reads in LogZone.
            string Headers = "PrintNumber<#>,";
            Headers += "PrintType<#>,";
            Headers += "FilamentTemp<#>,";
            Headers += "TcRefSensor<#>,";
            Headers += "TargetSp<#>,";
            Headers += "RampingSp<#>,";
            Headers += "Rate<#>,";
            Headers += "RateSp<#>,";
            Headers += "ActualRateSp<#>,";
            Headers += "PidEffort<#>,";
            Headers += "P_Term<#>,";
            Headers += "I_Term<#>,";
            Headers += "ReqHtrVolts<#>,";
            Headers += "TermVoltage<#>,";
            Headers += "MeasuredHtrVolts<#>,";
            Headers += "HtrCurrent<#>,";
            Headers += "HtrResist<#>,";
            Headers += "Wattage<#>,";
            Headers += "LineVoltage<#>,";

            Headers += "BridgeTemp<#>,";
            Headers += "MonitorTemp1_<#>,";
            Headers += "MonitorTemp2_<#>,";
            Headers += "MonitorTemp3_<#>,";
            Headers += "MonitorTemp4_<#>,";

            // PmpMode is a column only for instance 2 of a PMP device, mirroring the same test in
            // LogZone.
            if (Instance == 2)
            {
                if (HasPMP)
                    Headers += "PmpMode<#>,";
            }

            // zone zero-only parameters
            if (Instance == 1)
            {
                // Fault bits appear once per pedestal, on instance 1. They are labelled with the
                // Zone number rather than the section, e.g. FaultBits3 for section 3A.
                Headers += String.Format("FaultBits{0},", Zone);
            }

            Headers += "WarningBits<#>,";
       

            // Asks Quad whether this zone reports the parameter. LogZone repeats the same check,
            // so the column appears in both the header and the row or in neither.
            if (Quad.ParamExists(Zone, 133, 94, Instance))
            {
                Headers += "PPStatus<#>,";
            }

            string ReplaceString = Headers.Replace("<#>", Section);
            return ReplaceString;
        }


        /// <summary>
        /// Disables the timer first so no tick writes while the file closes, then flushes and
        /// closes the writer. The tick also calls this on a new day, followed by StartLogging.
        /// </summary>
        public void StopLogging()
        {
            LoggingTimer.Enabled = false;

            if (Writer != null)
            {
                Writer.Flush();
                Writer.Close();
            }
        }

        // Called every Interval
        void LoggingTimer_Tick(object sender, EventArgs e)
        {
            // Forwards each tick to the row builder below.
            LoggingTimer_Tick_2Zone();
        }
        /// <summary>
        /// Builds and writes one CSV row. Any exception is swallowed, including a null Writer after
        /// a failed start. A failing tick therefore leaves no row, and the next tick tries again.
        /// </summary>
        void LoggingTimer_Tick_2Zone()
        {
            try
            {
                // Date changed? Close this file and create a new file.
                if (CurrentDate.Date != DateTime.Now.Date)
                {
                    // Day changed: StopLogging closes the current file, and StartLogging opens a
                    // new one named for the current time and resets CurrentDate. The row below
                    // then goes into the new file.
                    StopLogging();
                    StartLogging();
                }
                // Applied on every tick, so the 2000 ms start interval lasts only until the first
                // row.
                LoggingTimer.Interval = UserInterval;
                // FFF drops trailing zeros from the fraction, so the timestamp's width can vary
                // from row to row.
                String Output = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF") + ",";

                // Zone order must match the MakeHeader order in the start methods.
                Output += LogZone(1, 1);
                Output += LogZone(1, 2);
                if (FeatureSet.Zones == 3)
                    Output += LogZone(1, 3);

                Output += LogZone(2, 1);
                Output += LogZone(2, 2);
                if (FeatureSet.Zones == 3)
                    Output += LogZone(2, 3);

                // Pedestals 3 and 4 are read only in quad mode, matching the start method that
                // built the header.
                if (FeatureSet.Quad)
                {
                    Output += LogZone(3, 1);
                    Output += LogZone(3, 2);
                    if (FeatureSet.Zones == 3)
                        Output += LogZone(3, 3);

                    Output += LogZone(4, 1);
                    Output += LogZone(4, 2);
                    if (FeatureSet.Zones == 3)
                        Output += LogZone(4, 3);
                }

                // Group averages per pedestal, with two decimals. They follow the same pattern as
                // the header: six values without metrology logging, otherwise two or three.
                Output += Quad.GetValueString(1, 134, 131, 1, "F2") + ",";
                Output += Quad.GetValueString(1, 134, 131, 2, "F2") + ",";
                if (FeatureSet.Zones == 3)
                    Output += Quad.GetValueString(1, 134, 131, 3, "F2") + ",";
                if (!FeatureSet.LogMetSensors)
                {
                    if (FeatureSet.Zones != 3)
                        Output += Quad.GetValueString(1, 134, 131, 3, "F2") + ",";
                    Output += Quad.GetValueString(1, 134, 131, 4, "F2") + ",";
                    Output += Quad.GetValueString(1, 134, 131, 5, "F2") + ",";
                    Output += Quad.GetValueString(1, 134, 131, 6, "F2") + ",";
                }

                Output += Quad.GetValueString(2, 134, 131, 1, "F2") + ",";
                Output += Quad.GetValueString(2, 134, 131, 2, "F2") + ",";
                if (FeatureSet.Zones == 3)
                    Output += Quad.GetValueString(2, 134, 131, 3, "F2") + ",";
                if (!FeatureSet.LogMetSensors)
                {
                    if (FeatureSet.Zones != 3)
                        Output += Quad.GetValueString(2, 134, 131, 3, "F2") + ",";
                    Output += Quad.GetValueString(2, 134, 131, 4, "F2") + ",";
                    Output += Quad.GetValueString(2, 134, 131, 5, "F2") + ",";
                    Output += Quad.GetValueString(2, 134, 131, 6, "F2") + ",";
                }

                if (FeatureSet.Quad)
                {
                    Output += Quad.GetValueString(3, 134, 131, 1, "F2") + ",";
                    Output += Quad.GetValueString(3, 134, 131, 2, "F2") + ",";
                    if (FeatureSet.Zones == 3)
                        Output += Quad.GetValueString(3, 134, 131, 3, "F2") + ",";
                    if (!FeatureSet.LogMetSensors)
                    {
                        if (FeatureSet.Zones != 3)
                            Output += Quad.GetValueString(3, 134, 131, 3, "F2") + ",";
                        Output += Quad.GetValueString(3, 134, 131, 4, "F2") + ",";
                        Output += Quad.GetValueString(3, 134, 131, 5, "F2") + ",";
                        Output += Quad.GetValueString(3, 134, 131, 6, "F2") + ",";
                    }

                    Output += Quad.GetValueString(4, 134, 131, 1, "F2") + ",";
                    Output += Quad.GetValueString(4, 134, 131, 2, "F2") + ",";
                    if (FeatureSet.Zones == 3)
                        Output += Quad.GetValueString(4, 134, 131, 3, "F2") + ",";
                    if (!FeatureSet.LogMetSensors)
                    {
                        if (FeatureSet.Zones != 3)
                            Output += Quad.GetValueString(4, 134, 131, 3, "F2") + ",";
                        Output += Quad.GetValueString(4, 134, 131, 4, "F2") + ",";
                        Output += Quad.GetValueString(4, 134, 131, 5, "F2") + ",";
                        Output += Quad.GetValueString(4, 134, 131, 6, "F2") + ",";
                    }
                }

                byte ZoneInstances;
                if (FeatureSet.Zones == 3)
                    ZoneInstances = 3;
                else
                    ZoneInstances = 2;

                // Metrology Sensors
                if (FeatureSet.LogMetSensors)
                {
                    // Each sensor's values sit five parameter indices apart: status at 1, 6, 11
                    // and on, reading at 4, 9, 14 and on, and calibration status at 5, 10, 15 and
                    // on. The seventeenth sensor uses 81, 84 and 85.
                    for (byte Pedestal = 1; Pedestal <= QuadClass.NumberOfZones; Pedestal++)
                    {
                        for (byte Zone = 1; Zone <= ZoneInstances; Zone++)
                        {
                            // The indices restart for each zone instance, so every pedestal and
                            // zone reads the same 17 index triples.
                            byte TempStatusIndex = 1;
                            byte TempVTIndex = 4;
                            byte TempCalIndex = 5;
                            for (int i = 0; i < 17; i++)
                            {
                                UInt16 TempStatus = Quad.GetValueUInt16(Pedestal, 134, TempStatusIndex, Zone);
                                // A status of 0 writes "---". A status of 61 writes nothing and
                                // leaves an empty cell. Any other status reads the calibration
                                // status and the reading.
                                if (TempStatus == 0)
                                    Output += "---";
                                else if (TempStatus != 61)
                                {
                                    UInt16 TempCalStatus = Quad.GetValueUInt16(Pedestal, 134, (byte)(TempCalIndex), Zone);
                                    float TempVt = Quad.GetValueFloat(Pedestal, 134, TempVTIndex, Zone);
                                    // The calibration status picks the cell: 61 writes the
                                    // reading, the listed codes write a label, and 246 leaves the
                                    // cell empty. An unlisted code writes E. and its number, e.g.
                                    // E.12.
                                    switch (TempCalStatus)
                                    {
                                        case 0:
                                            Output += "---";
                                            break;
                                        case 61:
                                            Output += TempVt.ToString();
                                            break;
                                        case 65:
                                            Output += "OPEN";
                                            break;
                                        case 127:
                                            Output += "SHORTED";
                                            break;
                                        case 140:
                                            Output += "MEASUREMENT ERROR";
                                            break;
                                        case 9:
                                            Output += "AMBIENT ERROR";
                                            break;
                                        case 1423:
                                            Output += "MATH ERROR";
                                            break;
                                        case 246:
                                            Output += "";   // Not Available
                                            break;
                                        case 1617:
                                            Output += "STALE";
                                            break;
                                        default:
                                            Output += String.Format("E.{0}", TempCalStatus);
                                            break;
                                    }
                                }
                                // The separator is added whatever the status, so each sensor
                                // always fills exactly one column.
                                Output += ",";

                                TempStatusIndex += 5;
                                TempVTIndex += 5;
                                TempCalIndex += 5;
                            }
                        }
                    }
                }

                // Commas in the notes would split them into extra columns, so they become
                // underscores. Null notes give an empty last column.
                string Notes;
                if (LoggingNotes != null)
                    Notes = LoggingNotes.Replace(',', '_');
                else
                    Notes = "";
                Output += Notes;
                Writer.WriteLine(Output);
                // Flushing after each row puts it in the file now, rather than only when the
                // writer closes.
                Writer.Flush();
            }
            catch
            { }
        }

        // called by LoggingTimer_Tick
        private string LogZone(byte Zone, byte Instance)
        {
            // Returns one zone's cells in MakeHeader's order, each followed by a comma. If a read
            // throws, only the cells added before it are returned, so that zone can have fewer
            // cells in the row than in the header.
            string Output = "";
            try
            {

                Output = Quad.GetValueString(Zone, 129, 19, Instance, "") + ",";        // Print Number
                // The print type is read as a byte and turned into text by Quad.
                Output += Quad.CurrentPrintTypeAsString(Quad.GetValueByte(Zone, 129, 30, Instance)) + ",";     // Print Type
                Output += Quad.GetValueString(Zone, 129, 38, Instance, "F3") + ",";     // Filament Temp
                Output += Quad.GetValueString(Zone, 129, 39, Instance, "F3") + ",";     // TC-Sense
                Output += Quad.GetValueString(Zone, 129, 27, Instance, "F1") + ",";     // Target SP
                Output += Quad.GetValueString(Zone, 129, 74, Instance, "F2") + ",";     // Ramping SP
                Output += Quad.GetValueString(Zone, 129, 17, Instance, "F2") + ",";     // Rate-Sense
                Output += Quad.GetValueString(Zone, 129, 18, Instance, "F2") + ",";     // Rate-SP
                Output += Quad.GetValueString(Zone, 129, 41, Instance, "F2") + ",";     // Rate ActualSP
                Output += Quad.GetValueString(Zone, 129, 28, Instance, "F2") + ",";     // PID Effort
                Output += Quad.GetValueString(Zone, 129, 23, Instance, "F2") + ",";     // P-Term
                Output += Quad.GetValueString(Zone, 129, 24, Instance, "F2") + ",";     // I-Term
                Output += Quad.GetValueString(Zone, 129, 16, Instance, "F3") + ",";     // Requested Voltage
                Output += Quad.GetValueString(Zone, 133, 50, Instance, "F2") + ",";     // Term Voltage
                Output += Quad.GetValueString(Zone, 133, 51, Instance, "F3") + ",";     // Measured Heater Voltage
                Output += Quad.GetValueString(Zone, 133, 49, Instance, "F3") + ",";     // Measured Heater Current
                Output += Quad.GetValueString(Zone, 133, 52, Instance, "F4") + ",";     // Measured Heater Resistance
                Output += Quad.GetValueString(Zone, 133, 53, Instance, "F1") + ",";     // Wattage (Load Power)
                Output += Quad.GetValueString(Zone, 133, 48, Instance, "F1") + ",";     // Line Voltage
                Output += Quad.GetValueString(Zone, 133, 24, Instance, "F1") + ",";     // Temp Haetsink (BridgeTemp)
                Output += Quad.GetValueString(Zone, 133, 90, Instance, "F1") + ",";     // Monitor Temp 1
                Output += Quad.GetValueString(Zone, 133, 91, Instance, "F1") + ",";     // Monitor Temp 2
                Output += Quad.GetValueString(Zone, 133, 92, Instance, "F1") + ",";     // Monitor Temp 3
                Output += Quad.GetValueString(Zone, 133, 93, Instance, "F1") + ",";     // Monitor Temp 4

                // PmpMode is written for instance 2 on PMP devices, then fault bits for instance 1
                // as four hex digits (0x0001 when only bit 0 is set). Both tests match MakeHeader.
                if (Instance == 2)
                {
                    if (HasPMP)
                        Output += Quad.GetValueUInt16(Zone, 129, 90, Instance).ToString() + ",";        // PMP Mode
                }

                // zone zero-only parameters
                if (Instance == 1)
                    Output += String.Format("0x{0:X4},", Quad.GetValueUInt16(Zone, 132, 2, 1));                   // Fault Bits

                // Warning bits are written as eight hex digits, e.g. a value of 5 becomes
                // 0x00000005.
                UInt32 DeviceWarnings = Quad.GetValueUInt32(Zone, 132, 83, Instance);
                Output += "0x" + DeviceWarnings.ToString("X8") + ",";             // Warning Bits

                // Same existence check as in MakeHeader, so this column is in the row exactly when
                // it is in the header.
                if (Quad.ParamExists(Zone, 133, 94, Instance))
                {
                    UInt32 TunerStatus = Quad.GetValueUInt32(Zone, 133, 94, Instance);
                    Output += "0x" + TunerStatus.ToString("X8") + ",";              // Tuner-Status
                }
            }
            catch { }
            return Output;
        }

        /// <summary>
        /// Turns a 16-bit fault word into space-separated names for bits 0 to 9. Zero returns "Ok".
        /// For 5, bits 0 and 2 give "ZoneZone ZoneTC ". A value with none of bits 0-9 set returns
        /// its decimal value and a space, e.g. 1024 gives "1024 ". The names for bits 8 and 9 are
        /// added without a trailing space.
        /// </summary>
        public string FaultBitsDecoded(UInt16 StatusBits)
        {
            String FaultString = "";
            if (StatusBits == 0)
                return "Ok";

            // Each test masks one bit. The shift binds tighter than &, so this line checks bit 0.
            if ((StatusBits & 1 << 0) == 1 << 0)                FaultString += "ZoneZone ";
            if ((StatusBits & 1 << 1) == 1 << 1)                FaultString += "HWOC ";
            if ((StatusBits & 1 << 2) == 1 << 2)                FaultString += "ZoneTC ";
            if ((StatusBits & 1 << 3) == 1 << 3)                FaultString += "LineVolts ";
            if ((StatusBits & 1 << 4) == 1 << 4)                FaultString += "MaxRate ";
            if ((StatusBits & 1 << 5) == 1 << 5)                FaultString += "OverTemp ";
            if ((StatusBits & 1 << 6) == 1 << 6)                FaultString += "HotHeatsink ";
            if ((StatusBits & 1 << 7) == 1 << 7)                FaultString += "OverCurrent ";
            if ((StatusBits & 1 << 8) == 1 << 8)                FaultString += "LoadVolts(FET)";
            if ((StatusBits & 1 << 9) == 1 << 9)                FaultString += "TC Rate";

            if (FaultString == "")
                FaultString = FaultString + StatusBits.ToString() + " ";

            return FaultString;
        }
    }
}
