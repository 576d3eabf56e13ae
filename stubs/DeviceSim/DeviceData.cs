// DeviceSim is a stand-in for a real temperature controller. This file holds what the simulated
// controller knows: its classes, members and values, loaded from the data file (DeviceSim.txt,
// whose top comment describes the line format).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Talvevan.EZZone.Watbus;

namespace DeviceSim
{
    /// <summary>
    /// A request the controller refuses; Code goes into the exception reply.
    /// </summary>
    public class SimException : Exception
    {
        public const byte UnknownFunction = 1;
        public const byte UnknownAddress = 2;
        public const byte BadRequest = 3;
        public const byte ReadOnly = 4;

        public byte Code;

        public SimException(byte code, string message)
            : base(message)
        {
            Code = code;
        }
    }

    /// <summary>
    /// One member of a class. Values hold one value per instance (index 0 is instance 1): a long
    /// for every integer and enumeration representation, a float, a string, a Cmi, or a List of
    /// long for the list representations.
    /// </summary>
    public class Member
    {
        public int ClassId;
        public int MemberId;
        public int NameId;
        public string Name;
        public DataRepresentation Representation;
        public double Min;
        public double Max;
        public bool Writable;
        public List<long> Choices = new List<long>();
        public object[] Values;

        public bool IsEnumeration
        {
            get { return Representation == DataRepresentation.EnumeratedList || Representation == DataRepresentation.WideEnumerationList; }
        }

        /// <summary>
        /// True if the value is within the limits of this member.
        /// </summary>
        public bool Accepts(object value)
        {
            switch (Representation)
            {
                case DataRepresentation.FloatingPoint:
                    return (float)value >= Min && (float)value <= Max;
                case DataRepresentation.NullTerminatedString:
                    return ((string)value).Length >= Min && ((string)value).Length <= Max && ((string)value).Length < 255;
                case DataRepresentation.ParameterReference:
                    return true;
                case DataRepresentation.ListOfBytes:
                case DataRepresentation.ListOfInts:
                case DataRepresentation.Enumeration16List:
                    List<long> items = (List<long>)value;
                    return items.Count <= 255 && items.All(x => x >= Min && x <= Max);
                case DataRepresentation.EnumeratedList:
                case DataRepresentation.WideEnumerationList:
                    return Choices.Contains((long)value) && (long)value >= Min && (long)value <= Max;
                default:
                    return (long)value >= Min && (long)value <= Max;
            }
        }
    }

    public class SimClass
    {
        public int ClassId;
        public int Instances;
        public int NameId;
        public string Name;
        public SortedDictionary<int, Member> Members = new SortedDictionary<int, Member>();
    }

    public class DeviceData
    {
        public SortedDictionary<int, SimClass> Classes = new SortedDictionary<int, SimClass>();

        public SimClass GetClass(int classId)
        {
            SimClass simClass;
            if (!Classes.TryGetValue(classId, out simClass))
            {
                throw new SimException(SimException.UnknownAddress, "no class " + classId);
            }
            return simClass;
        }

        /// <summary>
        /// The member at class/member/instance, or exception 2 if the controller lacks it.
        /// </summary>
        public Member GetMember(int classId, int memberId, int instance)
        {
            SimClass simClass = GetClass(classId);
            Member member;
            if (!simClass.Members.TryGetValue(memberId, out member) || instance < 1 || instance > simClass.Instances)
            {
                throw new SimException(SimException.UnknownAddress, "no member " + classId + "/" + memberId + "/" + instance);
            }
            return member;
        }

        public static DeviceData Load(string path)
        {
            return Load(path, 1);
        }

        /// <summary>
        /// The zones the file holds a controller for: zone 1 (the lines before any "zone" line)
        /// and each zone a "zone N" line starts.
        /// </summary>
        public static List<int> Zones(string path)
        {
            List<int> zones = new List<int> { 1 };
            foreach (string rawLine in File.ReadAllLines(path))
            {
                if (rawLine.Trim().StartsWith("zone "))
                {
                    zones.Add((int)ParseNumber(rawLine.Trim().Substring(5).Trim()));
                }
            }
            return zones;
        }

        /// <summary>
        /// The controller at the given zone: the lines before any "zone" line are zone 1's, and a
        /// line "zone N" starts the lines of the controller at zone N.
        /// </summary>
        public static DeviceData Load(string path, int zone)
        {
            DeviceData data = new DeviceData();
            int lineNumber = 0;
            int lineZone = 1;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                lineNumber++;
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("zone "))
                {
                    lineZone = (int)ParseNumber(line.Substring(5).Trim());
                    continue;
                }
                if (lineZone != zone)
                {
                    continue;
                }
                try
                {
                    string[] fields = line.Split(new char[] { ' ', '\t' }, 10, StringSplitOptions.RemoveEmptyEntries);
                    if (fields[0] == "class" && fields.Length == 5)
                    {
                        SimClass simClass = new SimClass();
                        simClass.ClassId = (int)ParseNumber(fields[1]);
                        simClass.Instances = (int)ParseNumber(fields[2]);
                        simClass.NameId = (int)ParseNumber(fields[3]);
                        simClass.Name = fields[4];
                        data.Classes.Add(simClass.ClassId, simClass);
                    }
                    else if (fields[0] == "member" && fields.Length == 10)
                    {
                        Member member = new Member();
                        member.ClassId = (int)ParseNumber(fields[1]);
                        member.MemberId = (int)ParseNumber(fields[2]);
                        member.NameId = (int)ParseNumber(fields[3]);
                        member.Name = fields[4];
                        member.Representation = (DataRepresentation)Enum.Parse(typeof(DataRepresentation), fields[5]);
                        member.Min = double.Parse(fields[6], CultureInfo.InvariantCulture);
                        member.Max = double.Parse(fields[7], CultureInfo.InvariantCulture);
                        if (fields[8] != "R" && fields[8] != "RW")
                        {
                            throw new FormatException("access must be R or RW");
                        }
                        member.Writable = fields[8] == "RW";
                        object value = ParseValue(member, fields[9].Trim());
                        if (!member.Accepts(value))
                        {
                            throw new FormatException("value outside its limits");
                        }
                        SimClass simClass = data.Classes[member.ClassId];
                        member.Values = new object[simClass.Instances];
                        for (int i = 0; i < simClass.Instances; i++)
                        {
                            member.Values[i] = value;
                        }
                        simClass.Members.Add(member.MemberId, member);
                    }
                    else if (fields[0] == "value" && fields.Length >= 5)
                    {
                        fields = line.Split(new char[] { ' ', '\t' }, 5, StringSplitOptions.RemoveEmptyEntries);
                        int instance = (int)ParseNumber(fields[3]);
                        Member member = data.GetMember((int)ParseNumber(fields[1]), (int)ParseNumber(fields[2]), instance);
                        object value = ParseValue(member, fields[4].Trim());
                        if (!member.Accepts(value))
                        {
                            throw new FormatException("value outside its limits");
                        }
                        member.Values[instance - 1] = value;
                    }
                    else
                    {
                        throw new FormatException("not a class, member or value line with all its fields");
                    }
                }
                catch (Exception ex)
                {
                    throw new FormatException(path + " line " + lineNumber + ": " + ex.Message, ex);
                }
            }
            return data;
        }

        private static long ParseNumber(string text)
        {
            if (text.StartsWith("0x") || text.StartsWith("0X"))
            {
                return Convert.ToInt64(text.Substring(2), 16);
            }
            return long.Parse(text, CultureInfo.InvariantCulture);
        }

        private static List<long> ParseList(string text)
        {
            if (text == "-")
            {
                return new List<long>();
            }
            return text.Split(',').Select(x => ParseNumber(x.Trim())).ToList();
        }

        /// <summary>
        /// Reads the VALUE field for the member's representation (enumerations also set Choices).
        /// </summary>
        private static object ParseValue(Member member, string text)
        {
            switch (member.Representation)
            {
                case DataRepresentation.FloatingPoint:
                    return float.Parse(text, CultureInfo.InvariantCulture);
                case DataRepresentation.NullTerminatedString:
                    return text;
                case DataRepresentation.ParameterReference:
                    List<long> parts = text.Split('/').Select(x => ParseNumber(x.Trim())).ToList();
                    return new Cmi((int)parts[0], (int)parts[1], (int)parts[2]);
                case DataRepresentation.ListOfBytes:
                case DataRepresentation.ListOfInts:
                case DataRepresentation.Enumeration16List:
                    return ParseList(text);
                case DataRepresentation.EnumeratedList:
                case DataRepresentation.WideEnumerationList:
                    string[] halves = text.Split(new string[] { " of " }, StringSplitOptions.None);
                    member.Choices = ParseList(halves[1].Trim());
                    return ParseNumber(halves[0].Trim());
                case DataRepresentation.Unsigned8Bit:
                case DataRepresentation.Signed8Bit:
                case DataRepresentation.Unsigned16Bit:
                case DataRepresentation.Signed16Bit:
                case DataRepresentation.Unsigned32Bit:
                case DataRepresentation.Signed32Bit:
                case DataRepresentation.Deprecated_NAMEID:
                case DataRepresentation.NonVolatileReference:
                    return ParseNumber(text);
                default:
                    throw new FormatException("representation " + member.Representation + " is not simulated");
            }
        }
    }
}
