/*
 * Writes a CSV log of readings taken from Quad, one row per Windows Forms timer tick. StartLogging
 * checks the first device's model number to set HasPMP. It then opens a time-named file in a quad
 * or dual folder and writes a header built by MakeHeader. Each tick appends a row built by LogZone
 * and the per-ped averages, in the header's column order. StopLogging halts the timer and closes
 * the writer, and a tick on a new calendar day calls StopLogging then StartLogging to roll over to
 * a new file.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Windows.Forms;
namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Quad must be assigned before StartLogging, since StartLogging, MakeHeader and every tick
    /// read through it without null checks.
    /// </summary>
    public class QuadLoggingClass
    {
        /// <summary>
        /// Milliseconds between rows after the first; it is copied into the timer on every tick, so
        /// a change takes effect from the next interval.
        /// </summary>
        public int UserInterval;
        public string LoggingFileName;
        public QuadClass Quad;
        public List<AtsClass> Ats = null;
        public List<ProtectionClass> Protection = null;
        public MetrologyClass Metrology = null;

        public bool HasPMP = false;
        /// <summary>
        /// Opened by StartQuadLogging or StartDualLogging and closed by StopLogging; each tick
        /// writes one line to it.
        /// </summary>
        StreamWriter Writer = null;
        Timer LoggingTimer = null;
        /// <summary>
        /// Date and time at which the current file was started; the tick compares only its Date
        /// part to decide when to roll over to a new file.
        /// </summary>
        DateTime CurrentDate;
        /// <summary>
        /// Free text appended as the final Notes column of every row until it is changed.
        /// </summary>
        public string LoggingNotes="";
        public QuadLoggingClass()
        {
            this.LoggingTimer = new Timer();
            this.LoggingTimer.Enabled = false;
            // The first tick fires 2000 ms after enabling; each tick then sets Interval to
            // UserInterval, so with the defaults later rows follow about 1 s apart.
            this.LoggingTimer.Interval = 2000;
            this.LoggingTimer.Tick += new EventHandler(LoggingTimer_Tick);
            this.UserInterval = 1000;
            this.CurrentDate = DateTime.Now;
        }//End of method

        public void StartLogging()
        {
            HasPMP = false;

            // With no devices it returns before opening a file, so the timer stays off and nothing
            // is logged.
            if (this.Quad.AllDevices.Count == 0) return;

            string s = this.Quad.AllDevices[0].DeviceInfo.ModelNumber;
            
            // At least nine characters are required before index 7 is read; e.g. a nine-character
            // model number whose eighth character is 'P' sets HasPMP, while an eight-character one
            // never does. HasPMP is reset above, so each start evaluates it again.
            if(s.Length >8)
            {
                if(s[7]=='P') HasPMP=true;
            }

            // HasPMP must be set before the header is built, because MakeHeader uses it to decide
            // whether the PmpMode column exists.
            if (Services.FeatureSet.Quad) StartQuadLogging();
            else StartDualLogging();
        }//End of method

        public void StartQuadLogging()
        {

            // If any step throws, the catch below discards the error and the timer is not enabled,
            // so no rows are written.
            try
            {
                // The path is relative, so the folder is created under the process's current
                // working directory.
                if (Directory.Exists("QuadDataLogs/") == false)
                {
                    Directory.CreateDirectory("QuadDataLogs/");
                }
                CurrentDate = DateTime.Now;
                // Fields are not zero-padded; e.g. a Tuesday, 5 March at 14:07 gives
                // "QuadDataLogs/Tuesday-3-5_14_7.csv". Two starts within the same minute produce
                // the same name, and the StreamWriter below then overwrites that file.
                LoggingFileName = "QuadDataLogs/" + DateTime.Now.DayOfWeek.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";

                // The column order here must match the order in which the tick appends values:
                // eight zone sections, then four groups of six averages, then Notes.
                string s = "DateTime,";
                s += MakeHeader("1A", 1, 1);
                s += MakeHeader("1B", 1, 2);
                s += MakeHeader("2A", 2, 1);
                s += MakeHeader("2B", 2, 2);
                s += MakeHeader("3A", 3, 1);
                s += MakeHeader("3B", 3, 2);
                s += MakeHeader("4A", 4, 1);
                s += MakeHeader("4B", 4, 2);

                s += "Ped1_GrpAve1,";
                s += "Ped1_GrpAve2,";
                s += "Ped1_GrpAve3,";
                s += "Ped1_GrpAve4,";
                s += "Ped1_GrpAve5,";
                s += "Ped1_GrpAve6,";

                s += "Ped2_GrpAve1,";
                s += "Ped2_GrpAve2,";
                s += "Ped2_GrpAve3,";
                s += "Ped2_GrpAve4,";
                s += "Ped2_GrpAve5,";
                s += "Ped2_GrpAve6,";

                s += "Ped3_GrpAve1,";
                s += "Ped3_GrpAve2,";
                s += "Ped3_GrpAve3,";
                s += "Ped3_GrpAve4,";
                s += "Ped3_GrpAve5,";
                s += "Ped3_GrpAve6,";

                s += "Ped4_GrpAve1,";
                s += "Ped4_GrpAve2,";
                s += "Ped4_GrpAve3,";
                s += "Ped4_GrpAve4,";
                s += "Ped4_GrpAve5,";
                s += "Ped4_GrpAve6,";
                
                // Notes is last and has no trailing comma, matching the row, which ends with the
                // notes text.
                s += "Notes";

                Writer = new StreamWriter(LoggingFileName);
                Writer.WriteLine(s);

                // The timer is enabled only after the header is written, so the first tick finds
                // an open writer with the header already in place.
                this.LoggingTimer.Enabled = true;

            }
            catch
            {
            }
        }//End of method

        /// <summary>
        /// Same steps as StartQuadLogging, but with a DualDataLogs folder, only zones 1 and 2 and
        /// the first two groups of averages, matching the tick when FeatureSet.Quad is false.
        /// </summary>
        public void StartDualLogging()
        {

            try
            {
                if (Directory.Exists("DualDataLogs/") == false)
                {
                    Directory.CreateDirectory("DualDataLogs/");
                }
                CurrentDate = DateTime.Now;
                LoggingFileName = "DualDataLogs/" + DateTime.Now.DayOfWeek.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";

                string s = "DateTime,";
                s += MakeHeader("1A", 1, 1);
                s += MakeHeader("1B", 1, 2);
                s += MakeHeader("2A", 2, 1);
                s += MakeHeader("2B", 2, 2);

                s += "Ped1_GrpAve1,";
                s += "Ped1_GrpAve2,";
                s += "Ped1_GrpAve3,";
                s += "Ped1_GrpAve4,";
                s += "Ped1_GrpAve5,";
                s += "Ped1_GrpAve6,";

                s += "Ped2_GrpAve1,";
                s += "Ped2_GrpAve2,";
                s += "Ped2_GrpAve3,";
                s += "Ped2_GrpAve4,";
                s += "Ped2_GrpAve5,";
                s += "Ped2_GrpAve6,";

                s += "Notes";

                Writer = new StreamWriter(LoggingFileName);
                Writer.WriteLine(s);

                this.LoggingTimer.Enabled = true;

            }
            catch
            {
            }
        }//End of method

        /// <summary>
        /// Returns one comma-terminated column name for each value LogZone emits for the same Zone
        /// and Instance, with "&lt;#&gt;" replaced by Section; e.g. Section "2B" gives
        /// "PrintNumber2B,". There are 29 names, plus PmpMode when Instance is 2 and HasPMP is set,
        /// plus PwmBits when ParamExists reports the parameter, so 29 to 31 in all.
        /// </summary>
        private string MakeHeader(string Section, byte Zone, byte Instance)
        {
            string s = "PrintNumber<#>,";
            s += "PrintType<#>,";
            s += "FilamentTemp<#>,";
            s += "TcRefSensor<#>,";
            s += "TargetSp<#>,";
            s += "RampingSp<#>,";
            s += "Rate<#>,";
            s += "RateSp<#>,";
            s += "ActualRateSp<#>,";
            s += "PidEffort<#>,";
            s += "P_Term<#>,";
            s += "I_Term<#>,";
            s += "ReqHtrVolts<#>,";
            s += "TermVoltage<#>,";
            s += "MeasuredHtrVolts<#>,";
            s += "HtrCurrent<#>,";
            s += "TermVoltsPeak<#>,";
            s += "SenseVoltagePeak<#>,";
            s += "CurrentPeak<#>,";
            s += "HtrResist<#>,";
            s += "Wattage<#>,";
            s += "LineVolts<#>,";
            s += "BridgeTemp<#>,";
            s += "MonTemp1_<#>,";
            s += "MonTemp2_<#>,";
            s += "MonTemp3_<#>,";
            s += "MonTemp4_<#>,";
            // Uses the same condition LogZone applies to the PmpMode value; the two must change
            // together, or later columns shift under the wrong headings.
            if (Instance == 2)
            {
                if(this.HasPMP) s += "PmpMode<#>,";
            }
            s += "Faults<#>,";
            s += "Warnings<#>,";

            // Checked once per file here but on every tick in LogZone, so the header matches the
            // rows only while the answer stays the same.
            if(this.Quad.ParamExists(Zone,133,94,Instance))
            {
                s += "PwmBits<#>,";
            }
            string ss = s.Replace("<#>", Section);
            return ss;
        }

        public void StopLogging()
        {
            // Disabling the timer first stops further ticks from writing while the writer is being
            // closed.
            this.LoggingTimer.Enabled = false;
            if (this.Writer != null)
            {
                // Writer is not set to null after closing; the next start replaces it.
                this.Writer.Flush();
                this.Writer.Close();
            }
        }//End of method
        void LoggingTimer_Tick(object sender, EventArgs e)
        {
            LoggingTimer_Tick_2Zone();
        }//End of method
        void LoggingTimer_Tick_2Zone()
        {
            // Any exception while building or writing the row is discarded, so that tick writes
            // nothing, and later ticks continue while the timer is enabled.
            try
            {
                // Only the calendar date is compared, so the first tick after midnight rolls over.
                // StartLogging opens a new file and re-enables the timer; if it returns early
                // because no devices are present, the timer stays disabled by StopLogging, the
                // write below throws into the catch and logging ends.
                if (this.CurrentDate.Date != DateTime.Now.Date)
                {   //Time to start a new Logging file
                    StopLogging();
                    StartLogging();
                }
                // Setting UserInterval on every tick means the 2000 ms start-up interval applies
                // to the first tick only.
                this.LoggingTimer.Interval = UserInterval;
                // FFF drops trailing zeros from the milliseconds, e.g. 14:07:03.500 is written as
                // 14:07:03.5, so the width of the fraction varies.
                string t = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF") + ",";

                t += LogZone(1, 1);
                t += LogZone(1, 2);
                t += LogZone(2, 1);
                t += LogZone(2, 2);
                // This must follow the same FeatureSet.Quad choice that picked the header at
                // start, so rows and header have the same number of zone sections.
                if (Talvevan.Services.FeatureSet.Quad)
                {
                    t += LogZone(3, 1);
                    t += LogZone(3, 2);
                    t += LogZone(4, 1);
                    t += LogZone(4, 2);
                }

                // Six values per group, each formatted to two decimals and followed by a comma,
                // filling the group-average columns written at start.
                t += Quad.GetValueString(1, 134, 131, 1, "F2") + ",";
                t += Quad.GetValueString(1, 134, 131, 2, "F2") + ",";
                t += Quad.GetValueString(1, 134, 131, 3, "F2") + ",";
                t += Quad.GetValueString(1, 134, 131, 4, "F2") + ",";
                t += Quad.GetValueString(1, 134, 131, 5, "F2") + ",";
                t += Quad.GetValueString(1, 134, 131, 6, "F2") + ",";

                t += Quad.GetValueString(2, 134, 131, 1, "F2") + ",";
                t += Quad.GetValueString(2, 134, 131, 2, "F2") + ",";
                t += Quad.GetValueString(2, 134, 131, 3, "F2") + ",";
                t += Quad.GetValueString(2, 134, 131, 4, "F2") + ",";
                t += Quad.GetValueString(2, 134, 131, 5, "F2") + ",";
                t += Quad.GetValueString(2, 134, 131, 6, "F2") + ",";

                if (Talvevan.Services.FeatureSet.Quad)
                {
                    t += Quad.GetValueString(3, 134, 131, 1, "F2") + ",";
                    t += Quad.GetValueString(3, 134, 131, 2, "F2") + ",";
                    t += Quad.GetValueString(3, 134, 131, 3, "F2") + ",";
                    t += Quad.GetValueString(3, 134, 131, 4, "F2") + ",";
                    t += Quad.GetValueString(3, 134, 131, 5, "F2") + ",";
                    t += Quad.GetValueString(3, 134, 131, 6, "F2") + ",";

                    t += Quad.GetValueString(4, 134, 131, 1, "F2") + ",";
                    t += Quad.GetValueString(4, 134, 131, 2, "F2") + ",";
                    t += Quad.GetValueString(4, 134, 131, 3, "F2") + ",";
                    t += Quad.GetValueString(4, 134, 131, 4, "F2") + ",";
                    t += Quad.GetValueString(4, 134, 131, 5, "F2") + ",";
                    t += Quad.GetValueString(4, 134, 131, 6, "F2") + ",";
                }

                // Commas are replaced with underscores so the notes stay in the single last
                // column; null gives an empty column.
                string notes = LoggingNotes==null ? "" : LoggingNotes.Replace(',', '_');

                t += notes;

                Writer.WriteLine(t);
                // Flushing every row keeps the file on disk current even if the program ends
                // without calling StopLogging.
                Writer.Flush();

            }
            catch
            {
            }
        }//End of method string
        /// <summary>
        /// Returns one zone's values, each followed by a comma, in MakeHeader's order. If a read
        /// throws, the text gathered so far is returned, so that zone contributes fewer columns on
        /// that row.
        /// </summary>
        string LogZone(byte Zone, byte Instance)
        {
            string s = "";
            try
            {

                s = Quad.GetValueString(Zone, 129, 19, Instance, "") + ",";                 //PrintNumber
                // The raw byte is turned into text by Quad rather than written as a number.
                s += Quad.CurrentPrintTypeAsString(Quad.GetValueByte(Zone, 129, 30, Instance)) + ",";           //PrintType
                s += Quad.GetValueString(Zone, 129, 38, Instance, "F3") + ",";              //Filament Temp
                s += Quad.GetValueString(Zone, 129, 39, Instance, "F3") + ",";              //TcRef
                s += Quad.GetValueString(Zone, 129, 27, Instance, "F1") + ",";              //Target Sp
                s += Quad.GetValueString(Zone, 129, 74, Instance, "F2") + ",";              //Ramping Sp
                s += Quad.GetValueString(Zone, 129, 17, Instance, "F2") + ",";              //Rate
                s += Quad.GetValueString(Zone, 129, 18, Instance, "F2") + ",";              //Rate Sp
                s += Quad.GetValueString(Zone, 129, 41, Instance, "F2") + ",";              //Actual Rate Sp
                s += Quad.GetValueString(Zone, 129, 28, Instance, "F2") + ",";              //Pid Effort
                s += Quad.GetValueString(Zone, 129, 23, Instance, "F2") + ",";              //Pterm
                s += Quad.GetValueString(Zone, 129, 24, Instance, "F2") + ",";              //Iterm
                s += Quad.GetValueString(Zone, 129, 16, Instance, "F3") + ",";              //Req Htr Volts

                s += Quad.GetValueString(Zone, 133, 50, Instance, "F2") + ",";              //Terminal Volts
                s += Quad.GetValueString(Zone, 133, 51, Instance, "F3") + ",";              //Measured Htr Volts
                s += Quad.GetValueString(Zone, 133, 49, Instance, "F3") + ",";              //Htr Current
                s += Quad.GetValueString(Zone, 133, 27, Instance, "F2") + ",";              //Terminal Volts Peak
                s += Quad.GetValueString(Zone, 133, 28, Instance, "F2") + ",";              //Sense Peak
                s += Quad.GetValueString(Zone, 133, 26, Instance, "F3") + ",";              //Current Peak
                s += Quad.GetValueString(Zone, 133, 52, Instance, "F4") + ",";              //Htr Resistance
                s += Quad.GetValueString(Zone, 133, 53, Instance, "F1") + ",";              //Wattage
                s += Quad.GetValueString(Zone, 133, 16, Instance, "F1") + ",";              //Line Volts
                s += Quad.GetValueString(Zone, 133, 24, Instance, "F1") + ",";              //Bridge Temp
                s += Quad.GetValueString(Zone, 133, 90, Instance, "F1") + ",";              //MonTemp1
                s += Quad.GetValueString(Zone, 133, 91, Instance, "F1") + ",";              //MonTemp2
                s += Quad.GetValueString(Zone, 133, 92, Instance, "F1") + ",";              //MonTemp3
                s += Quad.GetValueString(Zone, 133, 93, Instance, "F1") + ",";              //MonTemp4

                if (Instance == 2)
                {
                    if (this.HasPMP)                                                        //PmpMode
                        s += Quad.GetValueUInt16(Zone, 129, 90, Instance).ToString() + ",";

                }

                // Fault bits are written as names rather than as a number; see FaultBitsDecoded.
                s += FaultBitsDecoded(Quad.GetValueUInt16(Zone, 132, 2, Instance)) + ",";         //Faults

                uint u = Quad.GetValueUInt32(Zone, 132, 83, Instance);                       //Warnings
				// Always "0x" followed by eight uppercase hex digits; e.g. 18 becomes 0x00000012.
				s += "0x"+u.ToString("X8") + ",";

                //PwmBits - for PMP mode
                //The PWM bits may not be available in Backware, so we need to check for the parameter first.
                if(this.Quad.ParamExists(Zone,133,94,Instance))
                {
                    u = Quad.GetValueUInt32(Zone, 133, 94, Instance);                       //PwmBits
				    s += "0x" + u.ToString("X8") + ",";
                }
            }
            catch
            {
            }
            return s;
        }//End of method

        /// <summary>
        /// Returns "Ok" for zero; otherwise it returns the names of the set bits among bits 0 to 9,
        /// in bit order, each followed by a space except "TC Rate". E.g. 0x0005 gives "ZoneZone
        /// ZoneTC ". No name contains a comma, so the result stays in one CSV column.
        /// </summary>
        public string FaultBitsDecoded(ushort StatusBits)
        {
            string s = "";

            if (StatusBits == 0)
                return "Ok";
            else
            {
                if ((StatusBits & 0x0001) == 0x0001) s += "ZoneZone ";
                if ((StatusBits & 0x0002) == 0x0002) s += "HWOC ";
                if ((StatusBits & 0x0004) == 0x0004) s += "ZoneTC ";
                if ((StatusBits & 0x0008) == 0x0008) s += "LineVolts ";
                if ((StatusBits & 0x0010) == 0x0010) s += "MaxRate ";
                if ((StatusBits & 0x0020) == 0x0020) s += "OverTemp ";
                if ((StatusBits & 0x0040) == 0x0040) s += "HotHeatsink ";
                if ((StatusBits & 0x0080) == 0x0080) s += "OverCurrent ";
                if ((StatusBits & 0x0100) == 0x0100) s += "LoadVolts(FET) ";
                if ((StatusBits & 0x0200) == 0x0200) s += "TC Rate";

            }
            // The string is empty here only when none of the low ten bits is set; e.g. 0x0400
            // gives "1024 ". High bits that are set alongside a named bit, as in 0x0401, are left
            // out.
            if (s == "") s = s + StatusBits.ToString() + " ";
            return s;
        }//End of method
    }//End of class QuadLoggingClass
}//End of namespace Talvevan.IxvaTix
