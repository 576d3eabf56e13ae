/*
 * Loads a table of Modbus registers from ModbusTCP/ModbusTCP.csv, relative to the working
 * directory, and keeps the latest value of each register decoded by its data type. Each row ties a
 * register to a zone, class, member and instance, and the data type comes from WatbusDictionary by
 * class and member. InsertValue stores two raw words for a register and decodes them. The getters
 * look entries up by zone and register or by zone, class, member and instance, and return 0 or
 * null when nothing matches.
 */
using System;
using System.Collections.Generic;
using Talvevan;
using Wb;
using System.IO;
using System.Linq;

namespace ModbusProtocol
{
    public class OnLineElementClass
    {
        public String Name;
        public UInt32 DeviceRef;
        public byte Zone;               // Not the actual zone, from the dictionary
        public UInt16 ModbusRegister;
        public byte Class;
        public byte Member;
        public byte Instance;

        public DateTime LastUpdate;
        public MemberDataClass MemberData;
        public String DataType;
        public ComplexValue Value;

        /// <summary>
        /// The two words last given to InsertValue; 16-bit and byte types use only RawData1.
        /// </summary>
        public UInt16 RawData1;
        public UInt16 RawData2;

        /// <summary>
        /// Only InsertValue sets this, so false means Value has never been decoded.
        /// </summary>
        public Boolean BeenRead = false;

        public OnLineElementClass()
        {
        }
    }

    public class OnLineDictionaryClass
    {
        public List<OnLineElementClass> OnLineElements = new List<OnLineElementClass>();

        public WatbusDictionaryClass WatbusDictionary = new WatbusDictionaryClass();

        /// <summary>
        /// With no file the list stays empty and every lookup returns 0 or null. Columns are found
        /// by name in the first line, so their order is free, but a missing name gives index -1 and
        /// using it on a row throws. Rows with an empty Register field are skipped. A non-numeric
        /// Register, Instance, Class, Member or Zone field makes Convert throw, and construction
        /// fails.
        /// </summary>
        public OnLineDictionaryClass()
        {
            // Function to load the ModbusTCP.csv dictionary file and initialize the OnLineElement list
            if (File.Exists("ModbusTCP/ModbusTCP.csv") == true)
            {

                String line, fields, localDataType;
                FileStream fs;

                fs = new FileStream("ModbusTCP/ModbusTCP.csv", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader sr = new StreamReader(fs); 
                    line = sr.ReadLine();

                List<String> FieldNameList = new List<string>();

                String[] fnl1 = line.Split(',');

                FieldNameList = fnl1.ToList();

                Int16 NameIndex;
                Int16 RegisterIndex;
                Int16 InstanceIndex;
                Int16 DataTypeIndex;
                Int16 ClassIndex;
                Int16 MemberIndex;
                Int16 ZoneIndex;
                Int16 RefreshIndex;

                NameIndex = (Int16)FieldNameList.IndexOf("Name");
                RegisterIndex = (Int16)FieldNameList.IndexOf("Register");
                InstanceIndex = (Int16)FieldNameList.IndexOf("Instance");
                DataTypeIndex = (Int16)FieldNameList.IndexOf("DataType");
                ClassIndex = (Int16)FieldNameList.IndexOf("Class");
                MemberIndex = (Int16)FieldNameList.IndexOf("Member");
                ZoneIndex = (Int16)FieldNameList.IndexOf("Zone");
                RefreshIndex = (Int16)FieldNameList.IndexOf("Refresh Count");

                localDataType = "Float";

                while (sr.EndOfStream == false)
                {
                    fields = sr.ReadLine();

                    // The split is on plain commas, so a quoted field that contains a comma shifts
                    // every column after it.
                    String[] fa = fields.Split(',');
                    if (fa[RegisterIndex] != "")
                    {
                        OnLineElementClass DDE = new OnLineElementClass();

                        DDE.Name = fa[NameIndex];
                        DDE.ModbusRegister = (UInt16)Convert.ToUInt16(fa[RegisterIndex]);
                        DDE.Instance = (Byte)Convert.ToByte(fa[InstanceIndex]);
                        DDE.Class = (Byte)Convert.ToByte(fa[ClassIndex]);
                        DDE.Member = (Byte)Convert.ToByte(fa[MemberIndex]);
                        DDE.Zone = (Byte)Convert.ToByte(fa[ZoneIndex]);
                        DDE.DataType = WatbusDictionary.GetMemberDataType(DDE.Class, DDE.Member);

                        DDE.Value = new ComplexValue();
                        OnLineElements.Add(DDE);
                    }
                }
            }
        }

        /// <summary>
        /// Matches on register alone, so when the same register appears in several zones only the
        /// first loaded entry is updated. A register not in the table is ignored.
        /// </summary>
        public void InsertValue(UInt16 Register, UInt16 Value1, UInt16 Value2)
        {
            OnLineElementClass Element;

            Element = OnLineElements.Find(X => X.ModbusRegister == Register);
            if (Element != null)
            {
                Element.RawData1 = Value1;
                Element.RawData2 = Value2;
                Element.LastUpdate = DateTime.Now;
                Element.BeenRead = true;
                Element.Value.DataType = Element.DataType;

                // BYTE keeps the low 8 bits, so RawData1 0x0123 is stored as 0x23. Signed 32-bit
                // types and any unlisted type are decoded by ReconstructLong as unsigned.
                switch (Element.DataType.ToUpper())
                {
                    case "FLOAT":
                    case "REAL":
                        Element.Value.Float = ReconstructFloat(Element.RawData1, Element.RawData2);
                        break;
                    case "USINT":
                    case "UINT":
                    case "WORD":
                        Element.Value.UInt16 = Element.RawData1;
                        break;
                    case "BYTE":
                        Element.Value.Byte = (byte)Element.RawData1;
                        break;
                    case "ENUM":
                    case "WIDEENUM":
                        Element.Value.WatbusDictionaryRef = WatbusDictionary;
                        Element.Value.EnumValue = Element.RawData1;
                        break;
                    case "UDINT":
                    case "ULONG":
                    case "DINT":
                    case "LONG":
                    default:   // If data type was missing from the Data Dictionary, set an unsigned 32 bit int
                        Element.Value.UInt32 = ReconstructLong(Element.RawData1, Element.RawData2);
                        break;
                }
            }
        }

        /// <summary>
        /// Matches on zone and register and returns 0 when nothing matches, which looks the same as
        /// a stored 0. Value.Float is set only for FLOAT and REAL entries.
        /// </summary>
        public float GetFloatValueByRegister(byte Zone, UInt16 Register)
        {
            OnLineElementClass Element;

            Element = OnLineElements.Find(X => X.Zone == Zone && X.ModbusRegister == Register);
            if (Element != null)
            {
                return (Element.Value.Float);
            }
            else
            {
                return (0);
            }
        }

        public UInt32 GetUInt32ValueByRegister(byte Zone, UInt16 Register)
        {
            OnLineElementClass Element;

            Element = OnLineElements.Find(X => X.Zone == Zone && X.ModbusRegister == Register);
            if (Element != null)
            {
                return (Element.Value.UInt32);
            }
            else
            {
                return (0);
            }
        }
        /// <summary>
        /// Reinterprets the stored 32 bits as signed: 0xFFFFFFFF gives -1 in the default unchecked
        /// context.
        /// </summary>
        public Int32 GetInt32ValueByRegister(byte Zone, UInt16 Register)
        {
            OnLineElementClass Element;

            Element = OnLineElements.Find(X => X.Zone == Zone && X.ModbusRegister == Register);
            if (Element != null)
            {
                return ((Int32)(Element.Value.UInt32));
            }
            else
            {
                return (0);
            }
        }
            
        /// <summary>
        /// Lays the bytes of Word1 and then Word2 into one float. On a little-endian machine Word1
        /// becomes the low 16 bits and Word2 the high 16, so Word1 0x0000 with Word2 0x3F80 gives
        /// 0x3F800000, which is 1.0.
        /// </summary>
        private float ReconstructFloat(UInt16 Word1, UInt16 Word2)
        {
            byte[] WordH = BitConverter.GetBytes(Word1);
            byte[] WordL = BitConverter.GetBytes(Word2);

            float value = System.BitConverter.ToSingle(new byte[4] { WordH[0], WordH[1], WordL[0], WordL[1] }, 0);

            return (value);
        }

        // Overloaded type used for manipulating long 
        private UInt32 ReconstructLong(UInt16 Word1, UInt16 Word2)
        {
            OverLoaded Temp = new OverLoaded();

            Temp.UpperInt = Word1;
            Temp.LowerInt = Word2;

            return ((UInt32)Temp.LongType);
        }


        /// <summary>
        /// Returns 0 when nothing matches, the same as a real register 0; GetEntryFromZCMI returns
        /// null instead, which tells the two cases apart.
        /// </summary>
        public UInt16 GetRegisterFromZCMI(byte Zone, byte Class, byte Member, byte Instance)
        {
            OnLineElementClass Element;

            Element = OnLineElements.Find(X => X.Zone == Zone && X.Class == Class && X.Member == Member && X.Instance == Instance);
            if (Element != null)
            {
                return ((UInt16)(Element.ModbusRegister));
            }
            else
            {
                return (0);
            }
        }

        public OnLineElementClass GetEntryFromZCMI(byte Zone, byte Class, byte Member, byte Instance)
        {
            OnLineElementClass Element;

            Element = OnLineElements.Find(X => X.Zone == Zone && X.Class == Class && X.Member == Member && X.Instance == Instance);
            if (Element != null)
            {
                return (Element);
            }
            else
            {
                return (null);
            }
        }
    }
}
