/*
 * Writes the values of a set of chart items to a dated CSV file on a WinForms timer. StartLogging
 * names the file, writes a header row and starts the timer; each tick then appends one row of
 * current values, and when the day changes it closes the file and starts a new one. StopLogging
 * halts the timer and closes the writer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Talvevan
{
    public class LoggingServiceClass
    {
        public int UserInterval;
        public String LoggingFileName;

        System.Windows.Forms.Timer LoggingTimer;
        StreamWriter Writer;
        DateTime CurrentDate;
        public List<ChartItemClass> ChartItems;
        //-------------------------------------------------------------------------------------------
        public LoggingServiceClass()
        {
            LoggingTimer = new System.Windows.Forms.Timer();
            LoggingTimer.Enabled = false;
            // Only the first row waits 3000 ms; each tick then switches the interval to
            // UserInterval.
            LoggingTimer.Interval = 3000;   // msec
            LoggingTimer.Tick += LoggingTimer_Tick;
            UserInterval = 1000;

            CurrentDate = DateTime.Now;
        }
        public LoggingServiceClass(List<ChartItemClass> Items) : this()
        {
            ChartItems = Items;
        }
        public void StartLogging()
        {
            try
            {
                // With no chart items nothing is written and the timer stays off.
                if (ChartItems == null) return;

                CurrentDate = DateTime.Now;
                // Numbers are not zero-padded: Monday 5 March at 14:07 gives
                // DataLogs/Monday-3-5_14_7.csv.
                LoggingFileName = "DataLogs/" + DateTime.Now.DayOfWeek.ToString() + "-" + DateTime.Now.Month.ToString() + "-"
                    + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";

                //---[Headers]------------------------------------------------------------------------------
                string Line = "DateTime";
                // Header columns follow ChartItems order, so each data row matches them column by
                // column.
                foreach (ChartItemClass IC in ChartItems)
                {
                    Line += "," + IC.MemberData.Name + " " + IC.MemberData.Instance.ToString();
                }

                // ensure the data-logging folder exists
                if (!Directory.Exists("DataLogs/"))
                {
                    Directory.CreateDirectory("DataLogs/");
                }
                Writer = new StreamWriter(LoggingFileName);

                Writer.WriteLine(Line);
                //------------------------------------------------------------------------------------------
                LoggingTimer.Enabled = true;
            }
            catch
            {

            }
        }
        public void StopLogging()
        {
            LoggingTimer.Enabled = false;
            if (Writer != null) Writer.Close();
        }
        private void LoggingTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // At the first tick after midnight the current file is closed and a new one is
                // opened under the new day's name.
                if (CurrentDate.Date != DateTime.Now.Date)
                {
                    StopLogging();
                    StartLogging();
                }
                LoggingTimer.Interval = UserInterval;
                string Line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                foreach (ChartItemClass IC in ChartItems)
                {
                    Line += "," + IC.MemberData.Value.String;
                }
                Writer.WriteLine(Line);
            }
            catch 
            { 
            }
        }
    }
}
