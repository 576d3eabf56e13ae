/*
 * Keeps a flat list of device parameters and moves them between CSV files and memory. Each
 * parameter is found either by its class, member and instance numbers or by its CoE index and
 * subindex. LoadParameterTemplateFromFile clears the list and rebuilds it from a per-model
 * template, turning each template row into one entry per instance. LoadFromFile then merges a
 * saved file into the list: it updates entries that match by class, member and instance, and
 * appends the rest. SaveToFile writes the list back in the layout LoadFromFile reads. Setting
 * ModelNumber also recomputes ActiveLoopCount, and AllEnums supplies the enum dictionaries
 * attached to values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talvevan
{
    public class ParameterSetClass
    {
        /// <summary>
        /// Each entry is identified by Class, Member and Instance. The list is also the lock object
        /// for the template load and FindParamViaCMI.
        /// </summary>
        public List<ParameterClass> Parameters;
        public ObjectsContainer Classes;
        /// <summary>
        /// Source of the enum dictionaries, looked up by class and member, that get attached to
        /// parameter values.
        /// </summary>
        public EnumsClass AllEnums;

        /// <summary>
        /// Set only once a non-blank line has been read, so an empty file leaves it unchanged.
        /// </summary>
        public string LoadedFileName;
        public string TemplateName;
        public string FormatVersion;
        
        /// <summary>
        /// The constructor does not set this, so it stays null until a file with an #IdNumber line
        /// is loaded.
        /// </summary>
        public string IdNumber;

        public string ProductType;
        /// <summary>
        /// Derived from ModelNumber by the property setter below.
        /// </summary>
        public byte ActiveLoopCount;

        /// <summary>
        /// Writing this field directly skips the setter, so ActiveLoopCount is not updated.
        /// </summary>
        public string _ModelNumber;
        public string ModelNumber
        {
            get
            {
                return _ModelNumber;
            }
            set
            {
                // Each assignment builds a new decoder. Its NumberOfLoops is cast to byte, so only
                // the low 8 bits are kept.
                _ModelNumber = value;
                ModelNumberDecoderClass decoder = new ModelNumberDecoderClass();
                decoder.ModelNumber = _ModelNumber;
                ActiveLoopCount = (byte) decoder.NumberOfLoops;
            }
        }
                
        public ParameterSetClass()
        {
            Parameters = new List<ParameterClass>();
            Classes = new ObjectsContainer();
            AllEnums = new EnumsClass();
            LoadedFileName = "";
            TemplateName = "";
            FormatVersion = "";
            // Assigning the property runs the decoder on an empty string. The next line then
            // overwrites ActiveLoopCount, so the default is 1 whatever the decoder returns; keep
            // this order.
            ModelNumber = "";
            ActiveLoopCount = 1;
            ProductType = "";
        }

        /// <summary>
        /// Reads a comma-separated file line by line. Lines starting with '#' are directives, and
        /// the row starting "Name,CoeIndex" maps column names to positions. Every other row fills
        /// one parameter. ReferenceLoad decides whether values go into ReferenceValue or into
        /// Value.
        /// </summary>
        public void LoadFromFile(string FileName, bool ReferenceLoad)
        {
            System.IO.StreamReader file = new System.IO.StreamReader(FileName);
            string line;
            List<string> parts;
            List<string> titleparts = new List<string>();
            // Column positions stay 0 until the header row is seen, so any data row before it
            // reads every field from column 0. IndexOf gives -1 for a missing column; only Offset
            // is checked for that, so every other named column must be present.
            Int32 CsvName = 0,
                  CsvCoeIndex = 0,
                  CsvCoeSubIndex = 0,
                  CsvCoeIndexDistance = 0,
                  CsvClass = 0,
                  CsvMember = 0,
                  CsvMaxInstance = 0,
                  CsvInstance = 0,
                  CsvDataType = 0,
                  CsvAccess = 0,
                  CsvValue = 0,
                  CsvSaveable = 0,
                  CsvOffset = 0;


            ParameterClass param;

            while (!file.EndOfStream)
            {
                UInt16 parameterSubIndex;
                byte classIndex;
                byte memberIndex;
                double tempFloat;

                line = file.ReadLine();
                parts = line.Split(',').ToList();
                // Skips blank lines and rows whose first field is empty or a single space.
                if (line == null || parts.Count == 0 || parts[0] == "" || parts[0] == " ")
                {
                    continue;
                }

                LoadedFileName = FileName;

                // The value is the text after the first comma, e.g. "#Model,RMC..." gives
                // parts[1]. #Model goes through the ModelNumber setter, so ActiveLoopCount is
                // updated as well.
                if (line.StartsWith("#Format"))
                {
                    FormatVersion = parts[1];
                    continue;
                }

                if (line.StartsWith("#Model"))
                {
                    ModelNumber = parts[1];
                    continue;
                }

                if (line.StartsWith("#Template"))
                {
                    TemplateName = parts[1];
                    continue;
                }

                if (line.StartsWith("#IdNumber"))
                {
                    IdNumber = parts[1];
                    continue;
                }

                // Other directives, such as the #DateTime line SaveToFile writes, are ignored.
                if (line.StartsWith("#"))
                {
                    continue;
                }

                // The header must begin with exactly these two names. The header SaveToFile writes
                // has no Offset column, so reloading a saved file leaves CsvOffset at -1 and
                // ArrayOffset unchanged.
                if (line.StartsWith("Name,CoeIndex"))
                {
                    titleparts = line.Split(',').ToList();

                    CsvName = titleparts.IndexOf("Name");
                    CsvCoeIndex = titleparts.IndexOf("CoeIndex");
                    CsvCoeSubIndex = titleparts.IndexOf("CoeSubIndex");
                    CsvCoeIndexDistance = titleparts.IndexOf("CoeIndexDistance");
                    CsvClass = titleparts.IndexOf("Class");
                    CsvMember = titleparts.IndexOf("Member");
                    CsvMaxInstance = titleparts.IndexOf("MaxInstances");
                    CsvInstance = titleparts.IndexOf("Instance");
                    CsvDataType = titleparts.IndexOf("DataType");
                    CsvAccess = titleparts.IndexOf("Access");
                    CsvValue = titleparts.IndexOf("Value");
                    CsvSaveable = titleparts.IndexOf("Saveable");
                    CsvOffset = titleparts.IndexOf("Offset");
                    continue;
                }


                // Convert.ToByte with base 16 accepts an optional "0x" prefix, so the "0x01" text
                // SaveToFile writes reads back as 1. Instance is decimal, from 0 to 255.
                classIndex = Convert.ToByte(parts[CsvClass], 16);
                memberIndex = Convert.ToByte(parts[CsvMember], 16);
                parameterSubIndex = Convert.ToByte(parts[CsvInstance], 10);

                // If the template already created this class/member/instance, that entry is
                // updated in place; otherwise the row is appended. Appended entries are not
                // re-sorted.
                param = FindParamViaCMI(classIndex, memberIndex, (byte)parameterSubIndex);
                if (param == null)
                {
                    param = new ParameterClass();
                    this.Parameters.Add(param);
                }

                param.Name = parts[CsvName];
                param.Class = classIndex;
                param.Member = memberIndex;
                param.Instance = (byte)parameterSubIndex;
                // Upper-casing lets lower-case type names match the switch below.
                param.DataType = parts[CsvDataType].ToUpper();
                // Read as decimal here, while the template loader reads its CoeDistance column as
                // hex: "10" gives 10 here and 16 there.
                param.CoeDistance = Convert.ToUInt16(parts[CsvCoeIndexDistance], 10);
                param.CoeIndex = Convert.ToUInt16(parts[CsvCoeIndex], 16);
                param.CoeSubIndex = Convert.ToByte(parts[CsvCoeSubIndex], 16);
                param.MaxInstance = Convert.ToByte(parts[CsvMaxInstance], 10);
                param.CoeIndex = Convert.ToUInt16(parts[CsvCoeIndex], 16);
                param.Access = parts[CsvAccess];
                // Convert.ToBoolean accepts "True"/"False" in any case, which matches
                // bool.ToString in SaveToFile.
                param.SaveParameter = Convert.ToBoolean(parts[CsvSaveable]);
                if (CsvOffset >= 0)
                    param.ArrayOffset = Convert.ToUInt16(parts[CsvOffset], 10);
                // Both Value and ReferenceValue get the class/member dictionary, whatever the data
                // type.
                param.Value.Enums = this.AllEnums.GetDictionary(param.Class, param.Member);
                param.ReferenceValue.Enums = this.AllEnums.GetDictionary(param.Class, param.Member);

                // An empty Value field leaves the stored value as it is, though the other fields
                // above have already been overwritten.
                if (parts[CsvValue] == "")
                {
                    continue;
                }

                switch (param.DataType)
                {
                    case "STRING":
                        if (ReferenceLoad)
                        {
                            param.ReferenceValue.String = parts[CsvValue];
                        }
                        else
                        {
                            param.Value.String = parts[CsvValue];
                        }
                        break;
                    // Convert.ToSingle parses with the current culture's number format.
                    case "REAL":
                    case "FLOAT":
                        if (ReferenceLoad)
                        {
                            param.ReferenceValue.Float = Convert.ToSingle(parts[CsvValue]);
                        }
                        else
                        {
                            param.Value.Float = Convert.ToSingle(parts[CsvValue]);
                        }
                        break;
                    case "BOOL":
                    case "BYTE":
                    case "INT":
                    case "UINT":
                    case "USINT":
                    case "WORD":
                    case "LONG":
                    case "ENUM":
                        if (parts[CsvValue] == "")
                        {
                            tempFloat = 0;
                        }
                        else
                        {
                            // Integer types are parsed through double, so "12.0" is accepted and
                            // fractions are truncated: "3.7" stores 3.
                            tempFloat = Convert.ToDouble(parts[CsvValue]);
                        }
                        if (ReferenceLoad)
                        {
                            // The cast from double to Int64 to UInt32 runs unchecked, so negatives
                            // wrap: "-1" gives 4294967295.
                            param.ReferenceValue.UInt32 = (UInt32)(Int64)tempFloat;
                        }
                        else
                        {
                            param.Value.UInt32 = (UInt32)(Int64)tempFloat;
                        }
                        break;
                    // Unlisted types must hold decimal integer text. Int32 is reinterpreted as
                    // UInt32, so "-2" gives 4294967294, and fractional or hex text throws
                    // FormatException.
                    default:
                        if (ReferenceLoad)
                        {
                            param.ReferenceValue.UInt32 = (UInt32)Convert.ToInt32(parts[CsvValue]);
                        }
                        else
                        {
                            param.Value.UInt32 = (UInt32)Convert.ToInt32(parts[CsvValue]);
                        }
                        break;
                }
            }

            file.Close();

            // After the whole file is read, the string value of parameter 0x01/0x09 instance 1
            // overrides any #Model line. It reads Value, not ReferenceValue, even on a reference
            // load.
            param = FindParamViaCMI(0x01, 0x09, 0x01);
            if (param != null)
                this.ModelNumber = param.Value.String;
        }

        /// <summary>
        /// Chooses a template by the first three characters of ModelNumber, so it must be at least
        /// three characters long. Unknown prefixes fall back to the RMC file. The relative file
        /// name is resolved against the current working directory.
        /// </summary>
        public void LoadParameterTemplateFromFile(string ModelNumber)
        {
            string line;
            List<string> parts;
            Int32 CsvName, CsvCoeIndex, CsvCoeSubIndex, CsvCoeDistance, CsvClass, CsvMember, CsvMaxInstance, CsvInstance, CsvDataType, CsvAccess, CsvSaveable, CsvOffset;
            System.IO.StreamReader file;
            string pline;
            List<string> pparts;
            ParameterClass param;

            switch (ModelNumber.Substring(0, 3))
            {
                case "RMC":
                    // FileShare.ReadWrite lets the template open even while another process has it
                    // open for writing.
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RMC.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                case "RME":
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RME.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                case "RMF":
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RMF.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                case "RMH":
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RMH.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                case "RMU":
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RMU.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                case "RMS":
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RMS.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                case "RML":
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RML.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                case "RMZ":
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RMZ.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                case "RMG":
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RMG.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                case "RMB":
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RMB.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
                default:
                    file = new System.IO.StreamReader(new System.IO.FileStream("Parameters_RMC.csv", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
                    break;
            }
            // The first line must be the header. Its column names differ from the saved-file
            // layout (CoeDistance, MaxInstance, SaveParameter), and Offset is required here.
            line = file.ReadLine();
            parts = line.Split(',').ToList();
            CsvName = parts.IndexOf("Name");
            CsvCoeIndex = parts.IndexOf("CoeIndex");
            CsvCoeSubIndex = parts.IndexOf("CoeSubIndex");
            CsvCoeDistance = parts.IndexOf("CoeDistance");
            CsvClass = parts.IndexOf("Class");
            CsvMember = parts.IndexOf("Member");
            CsvMaxInstance = parts.IndexOf("MaxInstance");
            CsvInstance = parts.IndexOf("Instance");
            CsvDataType = parts.IndexOf("DataType");
            CsvAccess = parts.IndexOf("Access");
            CsvSaveable = parts.IndexOf("SaveParameter");
            CsvOffset = parts.IndexOf("Offset");

            lock (Parameters)
            {
                // Clearing discards everything loaded before, including values from LoadFromFile.
                Parameters.Clear();
                while (!file.EndOfStream)
                {
                    pline = file.ReadLine();
                    pparts = pline.Split(',').ToList();
                    // Rows with an empty or single-space Class field are skipped; every other
                    // field is parsed without such a check.
                    if (pparts[CsvClass] == "" || pparts[CsvClass] == " ")
                    {
                        continue;
                    }
                    // Each row becomes entries numbered 1 to MaxInstance; a MaxInstance of 0 adds
                    // none.
                    byte maxParam = Convert.ToByte(pparts[CsvMaxInstance], 10);
                    for (byte c = 1; c <= maxParam; c++)
                    {
                        param = new ParameterClass();
                        param.Name = pparts[CsvName];
                        param.Class = Convert.ToByte(pparts[CsvClass], 16);
                        param.Member = Convert.ToByte(pparts[CsvMember], 16);
                        param.CoeDistance = Convert.ToUInt16(pparts[CsvCoeDistance], 16);
                        // Instances are spaced CoeDistance apart from the base index: base 0x2000
                        // and distance 0x10 give 0x2020 for instance 3. The result is truncated to
                        // 16 bits.
                        param.CoeIndex = (UInt16) (Convert.ToUInt16(pparts[CsvCoeIndex], 16) + ((c - 1) * param.CoeDistance));
                        param.CoeSubIndex = Convert.ToByte(pparts[CsvCoeSubIndex], 16);
                        param.Instance = c;
                        param.MaxInstance = maxParam;
                        param.Access = pparts[CsvAccess];
                        // Not upper-cased here, so the "ENUM" test below is case-sensitive.
                        param.DataType = pparts[CsvDataType];
                        param.SaveParameter = Convert.ToBoolean(pparts[CsvSaveable]);
                        param.ArrayOffset = Convert.ToUInt16(pparts[CsvOffset], 10);
                        // Only ENUM entries get the shared dictionary; other types get an empty
                        // one, and ReferenceValue enums are not set here.
                        if (param.DataType == "ENUM")
                        {
                            param.Value.Enums = this.AllEnums.GetDictionary(param.Class, param.Member);
                        }
                        else
                        {
                            param.Value.Enums = new Dictionary<UInt16, string>();
                        }
                        this.Parameters.Add(param);
                    }
                }
                file.Close();
                // Stores the full model string passed in, not just the three-character prefix.
                this.ProductType = ModelNumber;
                // Orders the list by ParameterClass's default comparison.
                this.Parameters.Sort();
            }
        }

        /// <summary>
        /// Writes directives, a header and one row per parameter. Only Value is saved, not
        /// ReferenceValue.
        /// </summary>
        public void SaveToFile(string FileName)
        {
            string line, part;
            System.IO.StreamWriter file = new System.IO.StreamWriter(FileName);

            file.WriteLine("#Format,1");
            file.WriteLine("#Model," + this.ModelNumber);
            file.WriteLine("#Template,Template.csv");
            // Keeps the low 24 bits of the current tick count, so the id is between 0 and
            // 16777215.
            long t = (DateTime.Now.Ticks & 0x00FFFFFF);
            file.WriteLine("#IdNumber," + t);
            file.WriteLine("#DateTime," + System.DateTime.Now.ToString());

            // The column names here are the ones LoadFromFile looks up; there is no Offset column.
            line = "Name,CoeIndex,CoeSubIndex,Class,Member,Instance,DataType,Access,MaxInstances,CoeIndexDistance,Saveable,Value";
            file.WriteLine(line);
            foreach (ParameterClass param in this.Parameters)
            {
                part = param.Name.ToString() + ",";
                // Hex with a "0x" prefix, which the base-16 parsing in LoadFromFile accepts.
                part += "0x" + param.CoeIndex.ToString("X4") + ",";
                part += "0x" + param.CoeSubIndex.ToString("X2") + ",";
                part += "0x" + param.Class.ToString("X2") + ",";
                part += "0x" + param.Member.ToString("X2") + ",";                
                part += param.Instance.ToString() + ",";
                part += param.DataType + ",";
                part += param.Access + ",";
                part += param.MaxInstance + ",";
                part += param.CoeDistance + ",";
                part += param.SaveParameter.ToString() + ",";
                // REAL values are written with four decimals, e.g. 1.5 becomes "1.5000". Every
                // other type, FLOAT included, is written through Value.String.
                if (param.DataType == "REAL")
                    part += param.Value.Float.ToString("F4");
                else
                    part += param.Value.String;
                file.WriteLine(part);
            }
            file.Close();
        }

        /// <summary>
        /// Linear search under the list lock that returns the first match, or null if none matches.
        /// LoadFromFile calls it once per data row.
        /// </summary>
        public ParameterClass FindParamViaCMI(byte Class, byte Member, byte Instance)
        {
            lock (Parameters)
            {
                foreach (ParameterClass param in this.Parameters)
                {
                    if (param.Class == Class && param.Member == Member && param.Instance == Instance)
                    {
                        return param;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search that returns the first entry, in list order, with this CoE index and
        /// subindex. With a CoeDistance of 0 all instances share one index, so only the earliest
        /// entry can be found.
        /// </summary>
        public ParameterClass FindParamViaCoE(UInt16 CoeIndex, byte SubIndex)
        {
            foreach (ParameterClass param in this.Parameters)
            {
                if (param.CoeIndex == CoeIndex && param.CoeSubIndex == SubIndex)
                {
                    return param;
                }
            }
            return null;
        }
    }
}
