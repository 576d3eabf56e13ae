/*
 * Loads the feature switches once, from files in the current working directory, the first time any
 * member of this static class is used. Each line of Features.eff is one entry. A flag is true only
 * when some line equals its name exactly. Lines of the form key=value supply the start tab, the
 * excluded class ids and the part number import mask. Lines from ExtraFeatures.eff are only
 * appended to Items and set no flag. Without Features.eff every flag stays false, and StartTab,
 * ExcludeClasses and ImportPartMask stay null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Talvevan.Services
{
    // The Features class 
    internal static class FeatureSet
    {
        public static bool Debug;
        public static bool ProbeCal;
        public static bool LineHeating;
        public static bool ControlLoops;
        public static bool EtherCAT;
        public static bool Setup;
        public static bool LiveWatch;
        public static bool ParameterSets;
        public static bool DataLogging;
        public static bool ChangeModelNumber;
        public static bool FingerPrinting;
        public static bool IxvaTix;
        public static bool LineBrick;
        public static bool RMT;
        public static bool Quad;
        public static bool Dual;
        public static bool FeedForward;
        public static bool ForASM; // ASM label. Should not be used to hide features
        public static bool SpiMetrics;
        public static bool UdpStreaming;
        public static bool AdvancedDebug;
        public static bool AllInstances;
        public static bool FactoryLevel;
        public static bool ExpertLevel;

        public static string StartTab;
        public static string ImportPartMask;

        public static List<byte> ExcludeClasses;

        // The feature list
        public static List<string> Items;

        // Opens the feature file.
        static FeatureSet()
        {
            if (File.Exists("Features.eff"))
            {
                Items = new List<string>();
                StreamReader file = new StreamReader("Features.eff");
                while (!file.EndOfStream)
                {
                    Items.Add(file.ReadLine());
                }

                file.Close();

                // Contains compares whole lines with case, so extra spaces or different case leave
                // a flag false.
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
                FeedForward = Items.Contains("FeedForward");
                // Either spelling turns the flag on.
                ForASM = Items.Contains("ASM") || Items.Contains("ForASM");
                SpiMetrics = Items.Contains("SpiMetrics");
                UdpStreaming = Items.Contains("UdpStreaming");
                AdvancedDebug = Items.Contains("AdvancedDebug");
                AllInstances = Items.Contains("AllInstances");
                // Nothing here makes the two levels exclusive; if both lines appear, both flags
                // are true.
                FactoryLevel = Items.Contains("Level=Factory");
                ExpertLevel = Items.Contains("Level=Expert");

                ExcludeClasses = new List<byte>();
                ImportPartMask = "";

                foreach (string I in Items)
                {
                    // When several StartTab lines appear, the last one wins.
                    if (I.StartsWith("StartTab="))
                        StartTab = I.Replace("StartTab=", "");
                    if (I.StartsWith("ExcludeClasses="))
                    {
                        string E = I.Replace("ExcludeClasses=", "");
                        // Each comma-separated part becomes one byte. A part containing 0x, in
                        // either case, is read as hex, and any other part as decimal, so
                        // ExcludeClasses=0x10,5 adds 16 and 5. A part that is not a number, or is
                        // above 255, throws, and the whole class then fails to initialise.
                        string[] Excludes = E.Split(new char[] { ',' });
                        foreach (string S in Excludes)
                        {
                            byte B;
                            if (S.ToUpper().Contains("0X"))
                                B = Convert.ToByte(S, 16);
                            else
                                B = Convert.ToByte(S);
                            ExcludeClasses.Add(B);
                        }
                    }
                    // The text after PartNumberImportMask= becomes the mask, and a later matching
                    // line replaces an earlier one.
                    if (I.StartsWith("PartNumberImportMask"))
                        ImportPartMask = I.Replace("PartNumberImportMask=", "");
                }
            }
            if (File.Exists("ExtraFeatures.eff"))
            {
                // Items is still null here when Features.eff was missing.
                if (Items == null)
                    Items = new List<string>();
                StreamReader file = new StreamReader("ExtraFeatures.eff");
                while (!file.EndOfStream)
                {
                    Items.Add(file.ReadLine());
                }

                file.Close();
            }
        }
    }
}
