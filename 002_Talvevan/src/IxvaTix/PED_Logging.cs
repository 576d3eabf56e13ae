using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;


namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Writes one CSV row per tick of a Windows Forms timer. Ticks are raised through the message
    /// loop of the thread that created this object.
    /// </summary>
    public class PedLoggingClass
    {
        /// <summary>
        /// One event goes into each row, oldest first. A backlog of n events takes n rows, i.e. n ×
        /// UserInterval, to drain.
        /// </summary>
        public Queue<string> EventLogQueue = new Queue<string>(); 
        /// <summary>
        /// Milliseconds between rows after the first. It is copied into the timer on every tick, so
        /// a change takes effect from the next row.
        /// </summary>
        public int UserInterval;
        public string LoggingFileName;
        public DeviceClass Device;
        public MetrologyClass Metrology;
        StreamWriter Writer;
        Timer LoggingTimer;
        Timer DelayTimer;
        DateTime CurrentDate;
        public byte CurrentDeviceZone;
        /// <summary>
        /// Written into every row until it is changed or a tag takes its place.
        /// </summary>
        public string LoggingNotes;
        /// <summary>
        /// One-shot. While it is non-empty it replaces the notes in a single row and is then
        /// cleared.
        /// </summary>
        public string LoggingTag;
        /// <summary>
        /// This is set only by DelayTimer_Tick. A plain StartLogging call reuses whatever value it
        /// last had, false on a new object.
        /// </summary>
        public bool HasPMP;

        public PedLoggingClass()
        {
            LoggingTimer = new Timer();
            LoggingTimer.Enabled = false;
            // The first row comes about 2 s after logging starts. Each tick then switches the
            // interval to UserInterval.
            LoggingTimer.Interval = 2000;
            LoggingTimer.Tick += new EventHandler(LoggingTimer_Tick);

            DelayTimer = new Timer();
            DelayTimer.Enabled = false;
            // Default only; StartLoggingWithDelay always overwrites it.
            DelayTimer.Interval = 10000;
            DelayTimer.Tick += new EventHandler(DelayTimer_Tick);

            UserInterval = 1000;
            CurrentDate = DateTime.Now;

        }

        /// <summary>
        /// Always uses the two-zone layout. Second-zone columns are added only when the device
        /// reports them.
        /// </summary>
        public void StartLogging()
        {
            StartLogging2Zone();            
        }


        /// <summary>
        /// Logging starts after ms milliseconds, so the serial number is read only when the delay
        /// expires. Nothing happens if Device is null. ms must be at least 1, or the Interval
        /// setter throws.
        /// </summary>
        public void StartLoggingWithDelay(int ms)
        {
            if (Device == null)
                return;

            // Cause the device to read its model number
            Device.ReadModelNumber();

             
            DelayTimer.Interval = ms;
            DelayTimer.Enabled = true;
        }

        /// <summary>
        /// One-shot. It sets HasPMP before the header is built, because the header and every row
        /// include PmpMode only when HasPMP is true.
        /// </summary>
        private void DelayTimer_Tick(object sender, EventArgs e)
        {
            // The PMP active indicator is a letter P near the end of the serial number.
            HasPMP = false;
            // Device is not checked here. The only place that enables this timer is
            // StartLoggingWithDelay, after its null check.
            MemberDataClass data = Device.FindParamViaCMI(1, 9, 1);          // .. get serial number
            if (data != null)
            {
                // A length above 8 guarantees that indices 7 and 8 exist. For example, a
                // 9-character serial with 'P' at index 7 or 8 turns on the PMP column.
                if (data.Value.String.Length > 8)  // ... check to see if p is at the end of the serial number
                {
                    string sn = data.Value.String;
                    if (sn[7] == 'P' || sn[8] == 'P')   // model numbers from 14xxxxx   
                        HasPMP = true;                  // ... and 13xxxxx have an extra character in the serial number
                }
            }
            StartLogging2Zone();
            // Disabling it here makes the delay fire once. Another start needs a new
            // StartLoggingWithDelay call.
            DelayTimer.Enabled = false;
        }

        /// <summary>
        /// Start logging for a single zone controller. Rows always use the two-zone layout, so
        /// the two-zone header is written.
        /// </summary>
        public void StartLoggingOneZone()
        {
            StartLogging2Zone();
            return;

            // Any exception leaves the timer off and no new header written.
            try
            {
                // Check directory
                if (!Directory.Exists("PedDataLogs/"))
                {
                    Directory.CreateDirectory("PedDataLogs/");
                }

                CurrentDate = DateTime.Now;

                //
                // Generate file name for logging output
                //
                LoggingFileName = "PedDataLogs/" + DateTime.Now.DayOfWeek.ToString() + "-" +
                    DateTime.Now.Month.ToString() + "-" +
                    DateTime.Now.Day.ToString() + "_" +
                    DateTime.Now.Hour.ToString() + "_" +
                    DateTime.Now.Minute.ToString() + ".csv";

                // 
                // Create labels line
                //
                string linein = "DateTime";

               linein += ",PrintNumber,";                              // A 38   ID 19
               linein += "PrintType,";                                 // B 1a   ID 30
               linein += "FilamentTemp,";                              // C 43   ID 38
               linein += "LoadTemp,";                                  // D 47   ID 42
               linein += "TcRefSensor,";                               // E 44   ID 39
               linein += "ControlSP,";                                 // F 3b   ID 27
               linein += "Rate,";                                      // G 20   ID 17
               linein += "RateSP,";                                    // H 1b   ID 18
               linein += "PidEffort,";                                 // I 29   ID 28
               linein += "P_Term,";                                    // J 2c   ID 23
               linein += "I_Term,";                                    // K 2d   ID 24
               linein += "D_Term,";                                    // L 34   ID 25
               linein += "TerminalVoltage,";                           // M 34   ID 16
               linein += "HeaterVoltage,";                             // N 14   ID 20
               linein += "HtrCurrent,";                                // O 18   ID 24
               linein += "HtrVoltage,";                                // P 29   ID 41
               linein += "HtrResistance,";                             // Q 14   ID 21
               linein += "Wattage,";                                   // R 17   ID 23
               linein += "DeliveredVoltage,";                          // S 17   ID 18
               linein += "LineVoltage,";                               // T 15   ID 16
               linein += "LineFreq,";                                  // U 1a   ID 26
               linein += "FetTemp,";                                   // V 42   ID 36

               if( Device.FindParamViaCMI(133, 90, 1).Valid ) 
                   linein += "MonitorTemp1,";
               if( Device.FindParamViaCMI(133, 91, 1).Valid ) 
                   linein += "MonitorTemp1,";
               if( Device.FindParamViaCMI(133, 92, 1).Valid ) 
                   linein += "MonitorTemp1,";
               if( Device.FindParamViaCMI(133, 93, 1).Valid )
                   linein += "MonitorTemp1,";
   

                // Add the heading for each metrology group
                foreach (GroupClass group in Metrology.Groups)
                {
                    linein += "GrpAve" + group.Instance.ToString() + ",";
                }
                foreach (GroupClass group in Metrology.Groups)
                {
                    foreach (MetrologySensorClass sensor in group.Sensor)
                    {
                        MemberDataClass Source = Device.FindParamViaCMI(0x86, sensor.SourceMemberId, group.Instance);
                        sensor.Source = Source.Value.EnumValue;

                        if (sensor.Source != 61)
                            linein += sensor.Name + ",";
                    }
                }


                linein += "FaultsBits,";                               // ee 134  ID 2
                linein += "Notes,";                                    // manually entered by user
                linein += "EventLog";                                  // event logging
                
               

                // Create file
                Writer = new StreamWriter(LoggingFileName);

                // Add the heading line to the output file
                Writer.WriteLine(linein);

                LoggingTimer.Enabled = true;

            }
            catch
            {
            }
        }


        /// <summary>
        /// Start logging against a 2-zone controller
        /// </summary>
        public void StartLogging2Zone()
        {

            // Any exception leaves logging stopped with no new header, because the timer is
            // enabled only as the last step.
            try
            {
                // Check directory
                if (!Directory.Exists("PedDataLogs/"))
                {
                    // The path is relative, so the folder is created under the process's current
                    // directory.
                    Directory.CreateDirectory("PedDataLogs/");
                }

                // This records the day the file belongs to, and the tick starts a new file once
                // the date differs. The name has no year and no zero padding, e.g.
                // Tuesday-3-5_9_7.csv for 09:07 on 5 March. A second start in the same minute gets
                // the same name, and StreamWriter overwrites that file.
                CurrentDate = DateTime.Now;

                //
                // Generate file name for logging output
                //
                LoggingFileName = "PedDataLogs/" + DateTime.Now.DayOfWeek.ToString() + "-" +
                    DateTime.Now.Month.ToString() + "-" +
                    DateTime.Now.Day.ToString() + "_" +
                    DateTime.Now.Hour.ToString() + "_" +
                    DateTime.Now.Minute.ToString() + ".csv";

                // 
                // Create labels line
                //
                string linein = "DateTime";

                // Column order here must match LoggingTimer_Tick_2Zone field for field. The rows
                // carry no names, so a column added or moved in one place must be mirrored in the
                // other.
                linein += ",Zone,";
                
                linein += "PrintNumber1,";                              // A 38   //id 19
                linein += "PrintType1,";                                // B 1a   //id 30
                linein += "FilamentTemp1,";                             // C 43   //id 38
                linein += "LoadTemp1,";                                 // D 47   //id 42
                linein += "TcRefSensor1,";                              // E 44   //id 39
                linein += "TargetSP1,";                                 // F 3b   //id 27
                linein += "RampingSP1,";                                // F 3b   //id 74
                linein += "Rate1,";                                     // G 20   //id 17
                linein += "RateSP1,";                                   // H 1b   //id 18
                linein += "ActualRateSP1,";                             // H 1b   //id 41
                linein += "PidEffort1,";                                // I 29   //id 28
                linein += "P_Term1,";                                   // J 2c   //id 23
                linein += "I_Term1,";                                   // K 2d   //id 24
                linein += "TerminalVolts1,";                            // M 34   //id 16
                linein += "RequestedHtrVolts1,";                        // m 34   //id 18
                linein += "MeasuredHtrVolts1,";                         // m 34   //id 51
                linein += "HtrCurrent1,";                               // O 18   //id 24
                linein += "HtrResistance1,";                            // Q 14   //id 21
                linein += "Wattage1,";                                  // R 17   //id 23
                linein += "LineVoltage1,";                              // T 15   //id 16
                linein += "BridgeTemp1,";                               // T 15   //id 16
                // The monitor parameters are tested again on every tick. If one's validity changes
                // after this header is written, every later column in the row shifts.
                if (Device.FindParamViaCMI(133, 90, 1).Valid)
                    linein += "MonitorTemp1-1,";
                if (Device.FindParamViaCMI(133, 91, 1).Valid)
                    linein += "MonitorTemp1-2,";
                if (Device.FindParamViaCMI(133, 92, 1).Valid)
                    linein += "MonitorTemp1-3,";
                if (Device.FindParamViaCMI(133, 93, 1).Valid)
                    linein += "MonitorTemp1-4,";

                // check for second zone by checking for existence of the current print type parameter
                if (Device.FindParamViaCMI(129, 19, 2).Valid)
                {
                    linein += "PrintNumber2,";                              // A 38
                    linein += "PrintType2,";                                // B 1a
                    linein += "FilamentTemp2,";                             // C 43
                    linein += "LoadTemp2,";                                 // D 47
                    linein += "TcRefSensor2,";                              // E 44
                    linein += "TargetSP2,";                                 // F 3b
                    linein += "RampingSP2,";                                // F 3b
                    linein += "Rate2,";                                     // G 20
                    linein += "RateSP2,";                                   // H 1b
                    linein += "ActualRateSP2,";                             // H 1b
                    linein += "PidEffort2,";                                // I 29
                    linein += "P_Term2,";                                   // J 2c
                    linein += "I_Term2,";                                   // K 2d
                    linein += "TerminalVolts2,";                            // M 34
                    linein += "RequestedHtrVolts2,";                        // m 34
                    linein += "MeasuresHtrVolts2,";                         // m 34
                    linein += "HtrCurrent2,";                               // O 18
                    linein += "HtrResistance2,";                            // Q 14
                    linein += "Wattage2,";                                  // R 17
                    linein += "LineVoltage2,";                              // T 15
                    linein += "BridgeTemp2,";                               // T 15
                    if (Device.FindParamViaCMI(133, 90, 2).Valid)
                        linein += "MonitorTemp2-1,";
                    if (Device.FindParamViaCMI(133, 91, 2).Valid)
                        linein += "MonitorTemp2-2,";
                    if (Device.FindParamViaCMI(133, 92, 2).Valid)
                        linein += "MonitorTemp2-3,";
                    if (Device.FindParamViaCMI(133, 93, 2).Valid)
                        linein += "MonitorTemp2-4,";

                }

            
               

                // Add the heading for each metrology group
                foreach (GroupClass group in Metrology.Groups)
                {
                    // Two passes are used so every group average comes before any sensor column,
                    // in the same order the row writes them.
                    linein += "GrpAve" + group.Instance.ToString() + ",";
                }
                foreach (GroupClass group in Metrology.Groups)
                {
                    foreach (MetrologySensorClass sensor in group.Sensor)
                    {
                        MemberDataClass Source = Device.FindParamViaCMI(0x86, sensor.SourceMemberId, group.Instance);
                        // Sensor sources are read only while the header is built. The tick filters
                        // on this stored Source, so a source changed on the device takes effect
                        // only at the next start or day change.
                        sensor.Source = Source.Value.EnumValue;
                        sensor.SourceText = SourceToString(sensor.Source);

                        if (sensor.Source != 61)
                            linein += sensor.Name + ",";
                    }
                }


                if (HasPMP)
                    linein += "PmpMode,";                               // 90 132 ID 90 PMP AC Power Module Parameter

                linein += "FaultsBits,";                               // ee 134  ID 2
                linein += "Notes,";                                    // manually entered by user
                // The last column has no trailing comma. Each row ends with the event text, or
                // with nothing when the queue is empty.
                linein += "EventLog";                                  // event logging

                // Create file
                Writer = new StreamWriter(LoggingFileName);

                // Add the heading line to the output file
                Writer.WriteLine(linein);

                // The timer is enabled last, so no tick writes before the writer and header exist.
                LoggingTimer.Enabled = true;

            }
            catch
            {
            }
        }


        public void StopLogging()
        {
            // The timer stops first, so no later tick uses the closed writer. The writer is let
            // go, so a second stop does nothing, and the next start opens a new one.
            LoggingTimer.Enabled = false;
            if (Writer != null)
            {
                Writer.Flush();
                Writer.Close();
                Writer = null;
            }
        }

        /// <summary>
        /// Always writes the two-zone row so it matches the header from StartLogging.
        /// </summary>
        private void LoggingTimer_Tick(object sender, EventArgs e)
        {
                LoggingTimer_Tick_2Zone();   
        }


        /// <summary>
        /// Logging tick for 1 zone controllers
        /// </summary>
        private void LoggingTimer_Tick_1Zone()
        {
            try
            {
                if (CurrentDate.Date != DateTime.Now.Date)
                {
                    StopLogging();
                    StartLogging();
                }

                LoggingTimer.Interval = UserInterval;

                // Grab time stamp
                string timeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF") + ",";
                string linein = timeStamp;

                linein += CurrentDeviceZone + ",";

                linein += Device.FindParamViaCMI(0x81, 19, 1).Value.Byte.ToString() + ",";     // A - Printer Num
                linein += CurrentPrintTypeAsString(Device.FindParamViaCMI(0x81, 30, 1).Value.Byte) + ",";     // B - Print Type

                linein += Device.FindParamViaCMI(0x81, 38, 1).Value.Float.ToString() + ",";   // C - PV 
                linein += Device.FindParamViaCMI(0x81, 42, 1).Value.Float.ToString() + ",";   // D - Leadwire Temp
                linein += Device.FindParamViaCMI(0x81, 39, 1).Value.Float.ToString("F2") + ",";   // E - TC Ref Sensor

                linein += Device.FindParamViaCMI(0x81, 27, 1).Value.Float.ToString("F1") + ",";    // F - Control Target
                linein += Device.FindParamViaCMI(0x81, 17, 1).Value.Float.ToString("F2") + ",";    // G - Control Rate
                linein += Device.FindParamViaCMI(0x81, 18, 1).Value.Float.ToString("F1") + ",";   // H - Control Rate SP
  
                linein += Device.FindParamViaCMI(0x81, 28, 1).Value.Float.ToString("F2") + ",";   // I - O/P
                linein += Device.FindParamViaCMI(0x81, 23, 1).Value.Float.ToString("F2") + ",";   // J - P-term
                linein += Device.FindParamViaCMI(0x81, 24, 1).Value.Float.ToString("F2") + ",";   // K - I-term
                linein += Device.FindParamViaCMI(0x83, 18, 1).Value.Float.ToString("F2") + ",";   // L - D-term

                linein += Device.FindParamViaCMI(0x81, 16, 1).Value.Float.ToString("F2") + ",";   // M - True RMS volts  (measured htr volts)
                
                linein += Device.FindParamViaCMI(0x83, 51, 1).Value.Float.ToString("F3") + ",";  // N - heater amps
                linein += Device.FindParamViaCMI(0x83, 49, 1).Value.Float.ToString("F4") + ",";  // O - heater resistance
                linein += Device.FindParamViaCMI(0x83, 52, 1).Value.Float.ToString("F4") + ",";  // O - wattage

                linein += Device.FindParamViaCMI(0x83, 53, 1).Value.Float.ToString("F1") + ",";  // O - Delivery volts
                linein += Device.FindParamViaCMI(0x83, 16, 1).Value.Float.ToString("F1") + ",";  // O - Line volts

                linein += Device.FindParamViaCMI(0x83, 24, 1).Value.Float.ToString("F1") + ",";  // O - UI FET Temp

                if( Device.FindParamViaCMI(133, 90, 1).Valid )
                    linein += Device.FindParamViaCMI(133, 90, 1).Value.Float.ToString("F1") + ",";
                if( Device.FindParamViaCMI(133, 91, 1).Valid )
                    linein += Device.FindParamViaCMI(133, 91, 1).Value.Float.ToString("F1") + ",";
                if( Device.FindParamViaCMI(133, 92, 1).Valid )
                    linein += Device.FindParamViaCMI(133, 92, 1).Value.Float.ToString("F1") + ",";
                if( Device.FindParamViaCMI(133, 93, 1).Valid )
                    linein += Device.FindParamViaCMI(133, 93, 1).Value.Float.ToString("F1") + ",";




                foreach (GroupClass group in Metrology.Groups)
                {
                    linein += group.Ave.ToString() + ",";
                }
                foreach (GroupClass group in Metrology.Groups)
                {
                    foreach (MetrologySensorClass sensor in group.Sensor)
                    {

                        if (sensor.Source != 61)
                            linein += sensor.Value.ToString() + ",";

                        
                    }
                }

                if (HasPMP)
                    linein += Device.FindParamViaCMI(0x81, 90, 2).Value.UInt16.ToString() + ",";  // PMP mode

 
                ushort alarms = Device.FindParamViaCMI(0x84, 2, 1).Value.UInt16;
                linein += alarms.ToString() + ",";  // fault bits



                string userNotes;
                if (LoggingNotes != null)
                    userNotes = LoggingNotes.Replace(',', '_');
                else
                    userNotes = "";

                string userTag;
                if (LoggingTag != null)
                    userTag = LoggingTag.Replace(',', '_');
                else
                    userTag = "";


                // deal with the logging notes and tagging
                if (userTag != "")
                {
                    // logging tag
                    linein += userTag + ",";
                    LoggingTag = "";
                }
                else
                {
                    // logging notes
                    linein += userNotes + ",";
                }


                // check event logging queue
                if (EventLogQueue.Count > 0)
                    {
                        string logEvent = EventLogQueue.Dequeue();
                        linein += logEvent;
                    }
                    else
                    {
                        linein = linein ?? "";
                    }



                // Add string to file
                Writer.WriteLine(linein);

                // Ensure that each write occurs to the file
                Writer.Flush();
            }
            catch
            {
            }
        }


        /// <summary>
        /// The 2 zone logging is identical except it asks the device for parameters using a non-zero zone number
        /// </summary>
        private void LoggingTimer_Tick_2Zone()
        {
            // Any exception drops only the current row. The next tick tries again while the timer
            // is still enabled.
            try
            {
                // On the first tick of a new day the current file is closed and a new one is
                // opened with a fresh header, and this row goes into the new file. StopLogging
                // disables the timer and StartLogging enables it again.
                if (CurrentDate.Date != DateTime.Now.Date)
                {
                    StopLogging();
                    StartLogging();
                }

                // This is set on every tick, so the 2 s first interval is replaced after the first
                // row. A value below 1 throws here, and the catch drops the row.
                LoggingTimer.Interval = UserInterval;

                // Grab time stamp
                string timeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF") + ",";
                // FFF drops trailing zeros, and the point with them when all are zero. For
                // example, 12:00:00.500 prints as 12:00:00.5 and 12:00:00.000 prints as 12:00:00.
                string linein = timeStamp;

                // The zone value is CurrentDeviceZone at the time of the row, not a value read
                // from the device.
                linein += CurrentDeviceZone + ",";

                linein += Device.FindParamViaCMI(0x81, 19, 1).Value.Byte.ToString() + ",";     // A - Printer Num
                linein += CurrentPrintTypeAsString(Device.FindParamViaCMI(0x81, 30, 1).Value.Byte) + ",";     // B - Print Type

                // There is no format here, so the full float precision is written. The others are
                // rounded, e.g. F1 turns 215.46 into 215.5. Numbers use the current culture, so
                // columns stay aligned only where the decimal separator is not a comma.
                linein += Device.FindParamViaCMI(0x81, 38, 1).Value.Float.ToString() + ",";   // C - PV 
                linein += Device.FindParamViaCMI(0x81, 42, 1).Value.Float.ToString() + ",";   // D - Leadwire Temp
                linein += Device.FindParamViaCMI(0x81, 39, 1).Value.Float.ToString("F2") + ",";   // E - TC Ref Sensor

                linein += Device.FindParamViaCMI(0x81, 27, 1).Value.Float.ToString("F1") + ",";    // F - Control Target
                linein += Device.FindParamViaCMI(0x81, 74, 1).Value.Float.ToString("F1") + ",";   // F - Ramping SP
                linein += Device.FindParamViaCMI(0x81, 17, 1).Value.Float.ToString("F2") + ",";    // G - Control Rate
                linein += Device.FindParamViaCMI(0x81, 18, 1).Value.Float.ToString("F2") + ",";   // H - Control Rate SP
                linein += Device.FindParamViaCMI(0x81, 41, 1).Value.Float.ToString("F2") + ",";   // H - Actual Rate SP

                linein += Device.FindParamViaCMI(0x81, 28, 1).Value.Float.ToString("F2") + ",";   // I - O/P
                linein += Device.FindParamViaCMI(0x81, 23, 1).Value.Float.ToString("F2") + ",";   // J - P-term
                linein += Device.FindParamViaCMI(0x81, 24, 1).Value.Float.ToString("F2") + ",";   // K - I-term
               
                linein += Device.FindParamViaCMI(0x83, 18, 1).Value.Float.ToString("F2") + ",";   // M - Terminal volts
                linein += Device.FindParamViaCMI(0x81, 16, 1).Value.Float.ToString("F2") + ",";   // M - Requested htr volts
                linein += Device.FindParamViaCMI(0x83, 51, 1).Value.Float.ToString("F3") + ",";  // N - heater amps
                linein += Device.FindParamViaCMI(0x83, 49, 1).Value.Float.ToString("F4") + ",";  // O - heater resistance
                linein += Device.FindParamViaCMI(0x83, 52, 1).Value.Float.ToString("F4") + ",";  // O - wattage

                linein += Device.FindParamViaCMI(0x83, 53, 1).Value.Float.ToString("F1") + ",";  // O - Delivery volts
                linein += Device.FindParamViaCMI(0x83, 16, 1).Value.Float.ToString("F1") + ",";  // O - Line volts

                linein += Device.FindParamViaCMI(0x83, 24, 1).Value.Float.ToString("F1") + ",";  // O - UI FET Temp


                if( Device.FindParamViaCMI(133, 90, 1).Valid )
                    linein += Device.FindParamViaCMI(133, 90, 1).Value.Float.ToString("F1") + ",";
                if( Device.FindParamViaCMI(133, 91, 1).Valid )
                    linein += Device.FindParamViaCMI(133, 91, 1).Value.Float.ToString("F1") + ",";
                if( Device.FindParamViaCMI(133, 92, 1).Valid )
                    linein += Device.FindParamViaCMI(133, 92, 1).Value.Float.ToString("F1") + ",";
                if( Device.FindParamViaCMI(133, 93, 1).Valid )
                    linein += Device.FindParamViaCMI(133, 93, 1).Value.Float.ToString("F1") + ",";


                // check for second zone by checking for existence of the current print type parameter
                if (Device.FindParamViaCMI(129, 19, 2).Valid)
                {
                    // This validity is checked again on every tick, while the header decided it
                    // once. If it changes mid-file, a whole zone's worth of fields appears or
                    // disappears and later columns shift.
                    linein += Device.FindParamViaCMI(0x81, 19, 2).Value.Byte.ToString() + ",";     // A - Printer Num
                    linein += CurrentPrintTypeAsString(Device.FindParamViaCMI(0x81, 30, 2).Value.Byte) + ",";     // B - Print Type

                    linein += Device.FindParamViaCMI(0x81, 38, 2).Value.Float.ToString() + ",";   // C - PV 
                    linein += Device.FindParamViaCMI(0x81, 42, 2).Value.Float.ToString() + ",";   // D - Leadwire Temp
                    linein += Device.FindParamViaCMI(0x81, 39, 2).Value.Float.ToString("F2") + ",";   // E - TC Ref Sensor

                    linein += Device.FindParamViaCMI(0x81, 27, 2).Value.Float.ToString("F1") + ",";    // F - Control Target
                    linein += Device.FindParamViaCMI(0x81, 74, 2).Value.Float.ToString("F1") + ",";   // F - Ramping SP
                    linein += Device.FindParamViaCMI(0x81, 17, 2).Value.Float.ToString("F2") + ",";    // G - Control Rate
                    linein += Device.FindParamViaCMI(0x81, 18, 2).Value.Float.ToString("F2") + ",";   // H - Control Rate SP
                    linein += Device.FindParamViaCMI(0x81, 41, 2).Value.Float.ToString("F2") + ",";   // H - Actual Rate SP

                    linein += Device.FindParamViaCMI(0x81, 28, 2).Value.Float.ToString("F2") + ",";   // I - O/P
                    linein += Device.FindParamViaCMI(0x81, 23, 2).Value.Float.ToString("F2") + ",";   // J - P-term
                    linein += Device.FindParamViaCMI(0x81, 24, 2).Value.Float.ToString("F2") + ",";   // K - I-term

                    linein += Device.FindParamViaCMI(0x83, 18, 2).Value.Float.ToString("F2") + ",";   // M - Terminal volts
                    linein += Device.FindParamViaCMI(0x81, 16, 2).Value.Float.ToString("F2") + ",";   // M - Requested htr volts
                    linein += Device.FindParamViaCMI(0x83, 51, 2).Value.Float.ToString("F3") + ",";  // N - heater amps
                    linein += Device.FindParamViaCMI(0x83, 49, 2).Value.Float.ToString("F4") + ",";  // O - heater resistance
                    linein += Device.FindParamViaCMI(0x83, 52, 2).Value.Float.ToString("F4") + ",";  // O - wattage

                    linein += Device.FindParamViaCMI(0x83, 53, 2).Value.Float.ToString("F1") + ",";  // O - Delivery volts
                    linein += Device.FindParamViaCMI(0x83, 16, 2).Value.Float.ToString("F1") + ",";  // O - Line volts

                    linein += Device.FindParamViaCMI(0x83, 24, 2).Value.Float.ToString("F1") + ",";  // O - UI FET Temp

                    if( Device.FindParamViaCMI(133, 90, 2).Valid )
                        linein += Device.FindParamViaCMI(133, 90, 2).Value.Float.ToString("F1") + ",";
                    if( Device.FindParamViaCMI(133, 91, 2).Valid )
                        linein += Device.FindParamViaCMI(133, 91, 2).Value.Float.ToString("F1") + ",";
                    if( Device.FindParamViaCMI(133, 92, 2).Valid )
                        linein += Device.FindParamViaCMI(133, 92, 2).Value.Float.ToString("F1") + ",";
                    if( Device.FindParamViaCMI(133, 93, 2).Valid )
                        linein += Device.FindParamViaCMI(133, 93, 2).Value.Float.ToString("F1") + ",";

                }



                foreach (GroupClass group in Metrology.Groups)
                {
                    linein += group.Ave.ToString() + ",";
                }
                foreach (GroupClass group in Metrology.Groups)
                {
                    foreach (MetrologySensorClass sensor in group.Sensor)
                    {
                        // Every sensor whose Source is not 61 yields exactly one field, either a
                        // value or a text. A sensor error therefore never moves the columns.
                        if (sensor.Source != 61)
                        {
                            // The metrology driver only returns a 32-bit error code; map it to text
                            if (sensor.Error == 0x003d) // '=', EC_RET_VALUE_NORMAL
                                linein += sensor.Value.ToString() + ",";
                            else if (sensor.Error == 0x0041) // 'A', EC_RET_TYPE_MIN_SHUTDOWN
                                linein += "OPEN,";		// EC_RET_TYPE_MIN_SHUTDOWN, a.k.a. PCS_InputOpen
                            else if (sensor.Error == 0x007F) // EC_RET_TYPE_MAX_SHUTDOWN
                                linein += "SHORTED,";	// EC_RET_TYPE_MAX_SHUTDOWN, a.k.a. PCS_InputShortedout1
                            else if (sensor.Error == 0x0651) // 'Q', EC_RET_HOLD_DISCONTINUED_SENSOR
                                linein += "STALE,";		// EC_RET_HOLD_DISCONTINUED_SENSOR, a.k.a. PCS_Processing
                            else if(sensor.Error == 0x0000) // 0 EC_RET_VALUE_UNDEFINED
                                linein += "0,";         // 0 EC_RET_VALUE_UNDEFINED, EditorPro reports as undefined error
                            else
                                linein += "---,";
                        }
                    }
                }

                // HasPMP was fixed before the header was built, so this column matches the header
                // for the whole file.
                if (HasPMP)
                    linein += Device.FindParamViaCMI(0x81, 90, 2).Value.UInt16.ToString() + ",";  // PMP mode




                // Written as a decimal number, e.g. bits 0 and 3 set give 9.
                ushort alarms = Device.FindParamViaCMI(0x84, 2, 1).Value.UInt16;
                linein += alarms.ToString() + ",";  // fault bits



                // Commas become underscores so the text stays in one column.
                string userNotes;
                if (LoggingNotes != null)
                    userNotes = LoggingNotes.Replace(',', '_');
                else
                    userNotes = "";

                // A non-empty tag is written in place of the notes for that row.
                string userTag;
                if (LoggingTag != null)
                    userTag = LoggingTag.Replace(',', '_');
                else
                    userTag = "";


                // deal with the logging notes and tagging
                if (userTag != "")
                {
                    // logging tag
                    linein += userTag + ",";
                    // Cleared after one row so a tag marks a single sample, while notes repeat.
                    LoggingTag = "";
                }
                else
                {
                    // logging notes
                    linein += userNotes + ",";
                }

                // check event logging queue
                if (EventLogQueue.Count > 0)
                {
                    // Only one event is written per row; the rest wait for later ticks.
                    string logEvent = EventLogQueue.Dequeue();
                    linein += logEvent;
                }
                else
                {
                    linein = linein ?? "";
                }
               

             

                // Add string to file
                Writer.WriteLine(linein);

                // Ensure that each write occurs to the file
                Writer.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Codes 0x00 to 0x0D have names. Any other code prints as ???, so it still fills exactly
        /// one column.
        /// </summary>
        public string CurrentPrintTypeAsString(byte CurrentPrintType)
        {
		switch (CurrentPrintType)
            {
			case 0x00: //off
				return "Off";
			case 0x01: //Soft_Start
				return "Soft Start";
			case 0x02: //rate
				return "Rate";
			case 0x03: //PID
				return "PID";
			case 0x04: //manual
				return "Manual";
			case 0x05: //remote power
				return "Remote Power";
			case 0x06: //powering up
				return "Powering Up";
			case 0x07: //ramping
				return "Ramping";
			case 0x08: //varramp
				return "VarRamp";
			case 0x09: //shutting down
				return "Shutting Down";
			case 0x0a: //recovery
				return "Recovery";
            case 0x0b: //probe_ro
                return "Probe Ro";
            case 0x0c: //OptiRamp
                return "OptiRamp";
            case 0x0d: //VarOptiRamp
                return "VarOptiRamp";
            default:
				return "???";
			}
		}

        
        /// <summary>
        /// Gives SourceText for a sensor. Unlisted tokens give "??? (n)", e.g. 99 gives "??? (99)".
        /// </summary>
        private string SourceToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                case 61:    // None
                    return "None (" + SourceToken.ToString() + ")";
                case 142:   // Sensor
                    return "TC Sensor";
                case 240:   // Math
                    return "Math ";
                case 241:   // PV Math
                    return "PV Math";
                case 238:   // Linearization
                    return "Linearization";
                case 242:   // User Closed
                    return "User Closed";
                case 243:   // User Open
                    return "User Open";
                case 126:   // Effort Limit
                    return "Effort Limit";
                case 71:    // Model Pid
                    return "Model Pid";
            }

            return "??? (" + SourceToken.ToString() + ")";
        }


    }


    /// <summary>
    /// Column indexes 0 to 5. They are public static fields, not constants, so any code can
    /// reassign them.
    /// </summary>
    public static class Col
    {
        public static int Item = 0;
        public static int Inner = 1;
        public static int Outer = 2;
        public static int Units = 3;
        public static int NewInner = 4;
        public static int NewOuter = 5;
    }
}
