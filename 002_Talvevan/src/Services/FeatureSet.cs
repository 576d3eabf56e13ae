/*
 * Feature switches and settings read once, in the static constructor, from Features.eff in the
 * working directory, one token per line. A flag is true when some line equals its token exactly,
 * with case and surrounding spaces counting. Keyed lines set Zones, StartTab, the excluded class
 * bytes and the import mask, and lines mentioning PgAdd are collected. If the file is absent,
 * every flag is false, Zones is 0, and the lists and strings stay null.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Talvevan.Services
{
    static class FeatureSet
    {
        public static bool   Debug;
        public static bool   ProbeCal;
        public static bool   LineHeating;
        public static bool   ControlLoops;
        public static bool   EtherCAT;
        public static bool   Setup;
        public static bool   LiveWatch;
        public static bool   ParameterSets;
        public static bool   DataLogging;
        public static bool   ChangeModelNumber;
        public static bool   FingerPrinting;
        public static bool   IxvaTix;
        public static bool   LineBrick;
        public static bool   RMT;
        public static bool   Quad;
        public static bool   Dual;
        public static bool   LogMetSensors;
        public static bool   FeedForward;
        public static bool   ForASM;
        public static bool   SpiMetrics;
        public static bool   UdpStreaming;
        public static bool   AdvancedDebug;
        public static bool   AllInstances;
        public static bool   FactoryLevel;
        public static bool   ExpertLevel;
        public static bool   ShowPeakInfo;
        public static bool   PipeServerEnable;
        public static bool   AllowMultipleInstances;
        /// <summary>
        /// 0 without a Zones= line, and 2 when the value after it can't be parsed.
        /// </summary>
        public static int    Zones;
        public static string StartTab;
        public static string ImportPartMask;

        /// <summary>
        /// Holds whole lines that contain "PgAdd" anywhere, stored unparsed.
        /// </summary>
        public static List<string>      PgAdd;
        public static List<byte>        ExcludeClasses;
        /// <summary>
        /// Every line of the file in order, blank lines included.
        /// </summary>
        public static List<string>      Items;


        /// <summary>
        /// Runs once, before the first use of any member; an exception that escapes it leaves the
        /// type unusable for the rest of the process.
        /// </summary>
        static FeatureSet()
        {
            StreamReader ReadFile ;
            if (File.Exists("Features.eff"))
            {
                Items = new List<string>();
                PgAdd = new List<string>();
                ReadFile = new StreamReader("Features.eff");

                while (!ReadFile.EndOfStream)
                {
                    Items.Add(ReadFile.ReadLine());
                }
                ReadFile.Close();

                // Contains compares whole lines, so "Debug " with a trailing space or "debug"
                // leaves Debug false.
                Debug = Items.Contains("Debug");
                ProbeCal = Items.Contains("ProbeCal");
                ControlLoops = Items.Contains("ControlLoops");
                LineHeating = Items.Contains("LineHeating");
                LiveWatch = Items.Contains("LiveWatch");
                ParameterSets = Items.Contains("ParameterSets");
                DataLogging = Items.Contains("DataLogging");
                Setup = Items.Contains("Setup");
                ChangeModelNumber = Items.Contains("ChangeModelNumber");
                IxvaTix = Items.Contains("IxvaTix");
                RMT = Items.Contains("RMT");
                FingerPrinting = Items.Contains("FingerPrinting");
                LineBrick = Items.Contains("LineBrick");
                Quad = Items.Contains("Quad");
                Dual = Items.Contains("Dual");
                LogMetSensors = Items.Contains("LogMetSensors");
                FeedForward = Items.Contains("FeedForward");
                // Either spelling turns ForASM on.
                ForASM = Items.Contains("ASM") || Items.Contains("ForASM");
                SpiMetrics = Items.Contains("SpiMetrics");
                UdpStreaming = Items.Contains("UdpStreaming");
                AdvancedDebug = Items.Contains("AdvancedDebug");
                AllInstances = Items.Contains("AllInstances");
                FactoryLevel = Items.Contains("Level=Factory");
                ExpertLevel = Items.Contains("Level=Expert");
                ShowPeakInfo = Items.Contains("ShowPeakInfo");
                PipeServerEnable = Items.Contains("PipeServer");
                AllowMultipleInstances = Items.Contains("AllowMultipleInstances");

                ExcludeClasses = new List<byte>();
                ImportPartMask = "";
                // For Zones, StartTab and the import mask a later line overrides an earlier one,
                // while ExcludeClasses lines accumulate.
                foreach (string ii in Items)
                {
                    if (ii.StartsWith("Zones="))
                    {
                        // "Zones=4" gives 4; "Zones=x", or a value outside the Int16 range, throws
                        // inside the try and leaves the default 2.
                        Zones = 2;
                        // Replace removes every occurrence of the text, not only the leading one.
                        string s1 = ii.Replace("Zones=", "");
                        try
                        {
                            Zones = Convert.ToInt16(s1);

                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (ii.StartsWith("StartTab="))
                    {
                        StartTab = ii.Replace("StartTab=", "");
                    }

                    if (ii.StartsWith("ExcludeClasses="))
                    {
                        string s2 = ii.Replace("ExcludeClasses=", "");
                        string[] sa = s2.Split(',');
                        foreach (string s3 in sa)
                        {
                            byte c;
                            // "0x1A" is read as base 16 and gives 26; "12" gives 12. A value over
                            // 255 or a non-number throws with no catch here, out of the static
                            // constructor.
                            if (s3.ToUpper().Contains("0X"))
                                c = Convert.ToByte(s3, 16);
                            else
                                c = Convert.ToByte(s3);

                            ExcludeClasses.Add(c);
                        }
                    }

                    // The test omits "=", but only the "PartNumberImportMask=" text is stripped
                    // from the stored value.
                    if (ii.StartsWith("PartNumberImportMask"))
                    {
                        ImportPartMask = ii.Replace("PartNumberImportMask=", "");
                    }

                    // Matches anywhere in the line, not only at the start.
                    if (ii.Contains("PgAdd"))
                    {
                        PgAdd.Add(ii);
                    }
                }
            }

            // The file is opened and closed without being read.
            if (File.Exists("ExtraFeatures.eff"))
            {
                ReadFile = new StreamReader("ExtraFeatures.eff");
                ReadFile.Close();
            }
        
        }
    }
}
