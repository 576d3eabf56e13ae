/*
 * Writes chart values to CSV files on a UI timer. StartLogging names a file from the current time,
 * writes a header of the chart items and enables the timer. Each tick appends one timestamped row
 * of the items' value strings, and StopLogging disables the timer and closes the writer. When the
 * calendar day changes, a tick closes the file and starts a new one, and errors while starting or
 * ticking are swallowed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Talvevan
{
    public class LoggingServiceClass
    {
        public int UserInterval;
        public string LoggingFileName;
        StreamWriter Writer;
        public List<ChartItemClass> ChartItems = null;
        Timer LoggingTimer;
        DateTime CurrentDate;

        public LoggingServiceClass()
        {
            LoggingTimer = new Timer();
            LoggingTimer.Enabled = false;
            // The first tick comes 3000 ms after StartLogging; each tick then sets the interval to
            // UserInterval, so later rows follow every UserInterval ms.
            LoggingTimer.Interval = 3000;
            LoggingTimer.Tick += new EventHandler(LoggingTimer_Tick);
            UserInterval = 1000;

            CurrentDate = DateTime.Now;
        }
        public LoggingServiceClass(List<ChartItemClass> Items) :this()
        {
            ChartItems = Items;
        }

        public void StartLogging()
        {
            try
            {
                // Without chart items nothing is opened and the timer stays off.
                if (ChartItems == null) return;
                CurrentDate = DateTime.Now;
                // Example: Tuesday March 5 at 14:07 gives DataLogs/Tuesday-3-5_14_7.csv. There is
                // no year and no padding, and a second start within the same minute overwrites
                // that file.
                LoggingFileName = @"DataLogs/" +
                                    DateTime.Now.DayOfWeek + "-" +
                                    DateTime.Now.Month + "-" + 
                                    DateTime.Now.Day + "_" +
                                    DateTime.Now.Hour + "_" +
                                    DateTime.Now.Minute + ".csv";

                string Headers = "DateTime";
                foreach (ChartItemClass Item in ChartItems)
                {
                    Headers = Headers + "," + Item.MemberData.Name + " " + Item.MemberData.Instance;
                }

                // The directory is created before the writer opens the file; if either throws, the
                // empty catch leaves the timer disabled.
                Directory.CreateDirectory("DataLogs/");
                Writer = new StreamWriter(LoggingFileName);
                Writer.WriteLine(Headers);

                LoggingTimer.Enabled = true;
            }
            catch { }
        }
        public void StopLogging()
        {
            LoggingTimer.Enabled = false;
            if (Writer != null) Writer.Close();
        }

        void LoggingTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                //Testing to See if we need to start a new file
                if (CurrentDate.Date != DateTime.Now.Date)
                {
                    StopLogging();
                    StartLogging();
                }
                LoggingTimer.Interval = UserInterval;

                string ValueString = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                foreach (ChartItemClass Item in ChartItems)
                {
                    ValueString = ValueString + "," + Item.MemberData.Value.String;
                }
                Writer.WriteLine(ValueString);
            }
            catch { }
        }

    }
}
