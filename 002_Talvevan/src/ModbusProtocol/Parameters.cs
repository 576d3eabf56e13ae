/*
 * Builds a table of online parameters from ModbusTCP/ModbusTCP.csv, one element for each row with
 * a register number. Each element is tied to a zone, class, member and instance and gets a data
 * type looked up in a WatbusDictionaryClass. InsertValue stores the two raw words read for a
 * register and decodes them by that data type into the element's ComplexValue. The lookup methods
 * then find elements by zone and register, or by zone, class, member and instance, giving 0 or
 * null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using Talvevan;

namespace ModbusProtocol
{
    public class OnLineElementClass
    {
        /// <summary>
        /// Set to true by InsertValue; nothing here sets it back to false.
        /// </summary>
        public bool BeenRead = false;
        public string Name;
        public uint DeviceRef;
        public byte Zone;
        public ushort ModbusRegister;
        public byte Class;
        public byte Member;
        public byte Instance;
        public DateTime LastUpdate;
        public MemberDataClass MemberData;
        public string DataType;
        public Talvevan.ComplexValue Value;

        /// <summary>
        /// The two words last passed to InsertValue. The float and 32-bit types use both, while the
        /// 16-bit, byte and enum types use only RawData1.
        /// </summary>
        public ushort RawData1;
        public ushort RawData2;

        
    }

    public class OnLineDictionaryClass
    {
        public List<OnLineElementClass> OnLineElements = new List<OnLineElementClass>();
        public WatbusDictionaryClass WatbusDictionary = new WatbusDictionaryClass();

        /// <summary>
        /// The path is relative to the current working directory; if the file is missing, the table
        /// stays empty.
        /// </summary>
        public OnLineDictionaryClass()
        {
            if (!File.Exists("ModbusTCP/ModbusTCP.csv")) return;

            FileStream InputFileStream = new FileStream("ModbusTCP/ModbusTCP.csv", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader InputFile = new StreamReader(InputFileStream);


            // Read and parse the field title line
            // and determine the column numbers of the fields we need

            string StringIn = InputFile.ReadLine();
            string[] HeadingSplitIn;
            List<string> HeadingFieldsIn = new List<string>();
            // This is a plain comma split with no quote handling, so a field containing a comma
            // shifts every column after it.
            HeadingSplitIn = StringIn.Split(',');
            HeadingFieldsIn = HeadingSplitIn.ToList();


            // IndexOf returns -1 for a missing heading, and indexing a row with -1 throws. The
            // Name, Register, Instance, Class, Member and Zone headings must therefore all be
            // present.
            int ColNameIndex = HeadingFieldsIn.IndexOf("Name");
            int ColAddressIndex = HeadingFieldsIn.IndexOf("Register");
            int ColInstanceIndex = HeadingFieldsIn.IndexOf("Instance");
            int ColDataTypeIndex = HeadingFieldsIn.IndexOf("DataType");
            int ColClassIndex = HeadingFieldsIn.IndexOf("Class");
            int ColMemberIndex = HeadingFieldsIn.IndexOf("Member");
            int ColZoneIndex = HeadingFieldsIn.IndexOf("Zone");
            int ColRefreshIndex = HeadingFieldsIn.IndexOf("Refresh Count");

            string DataType = "Float";

            while (!InputFile.EndOfStream)
            {
                string StringIn2;
                StringIn2 = InputFile.ReadLine();
                string[] SplitIn;
                SplitIn = StringIn2.Split(',');
                {
                    // Rows with an empty Register are skipped. In any other row, Convert throws on
                    // a value that is not a number or is out of range, such as a Zone of 300.
                    if (SplitIn[ColAddressIndex] != "")
                    {
                        OnLineElementClass NewElement = new OnLineElementClass();

                        NewElement.Name = SplitIn[ColNameIndex];
                        NewElement.ModbusRegister = Convert.ToUInt16(SplitIn[ColAddressIndex]);
                        NewElement.Instance = Convert.ToByte(SplitIn[ColInstanceIndex]);
                        NewElement.Class = Convert.ToByte(SplitIn[ColClassIndex]);
                        NewElement.Member = Convert.ToByte(SplitIn[ColMemberIndex]);
                        NewElement.Zone = Convert.ToByte(SplitIn[ColZoneIndex]);
                        // The type comes from the dictionary by class and member, not from the
                        // CSV's DataType column.
                        NewElement.DataType = WatbusDictionary.GetMemberDataType(NewElement.Class, NewElement.Member);
                        NewElement.Value = new ComplexValue();

                        // Store the new element into the lists
                        OnLineElements.Add(NewElement);

                    }
                }
            }
        }

        /// <summary>
        /// Updates the first element with this register whatever its zone, so when zones share a
        /// register only the first in file order changes. Unknown registers are ignored.
        /// </summary>
        public void InsertValue(ushort Register, ushort Value1, ushort Value2)
        {
            OnLineElementClass ItemBeingWritten = OnLineElements.Find(X => X.ModbusRegister == Register);
            if (ItemBeingWritten != null)
            {
                ItemBeingWritten.RawData1 = Value1;
                ItemBeingWritten.RawData2 = Value2;
                ItemBeingWritten.LastUpdate = DateTime.Now;
                ItemBeingWritten.BeenRead = true;
                ItemBeingWritten.Value.DataType = ItemBeingWritten.DataType;

                // The match is case-insensitive through ToUpper, so "Float" and "FLOAT" both
                // match. Any type not listed goes through the default 32-bit path.
                switch (ItemBeingWritten.DataType.ToUpper())
                    {
                        case "FLOAT":
                        case "REAL":
                            ItemBeingWritten.Value.Float = ReconstructFloat(ItemBeingWritten.RawData1, ItemBeingWritten.RawData2);
                            break;

                        case "USINT":
                        case "UINT":
                        case "WORD":
                            // Only RawData1 is used here, and BYTE keeps just its low 8 bits.
                            ItemBeingWritten.Value.UInt16 = ItemBeingWritten.RawData1;
                            break;
                        case "BYTE":
                            ItemBeingWritten.Value.Byte = (byte)ItemBeingWritten.RawData1;
                            break;

                        case "ENUM":
                        case "WIDE_ENUM":
                            ItemBeingWritten.Value.WatbusDictionaryRef = WatbusDictionary;
                            ItemBeingWritten.Value.EnumValue = ItemBeingWritten.RawData1;
                            break;                    
                            
                        case "UDINT":
                        case "ULONG":
                        case "DINT":
                        case "LONG":
                        default:
                            ItemBeingWritten.Value.UInt32 = ReconstructLong(ItemBeingWritten.RawData1, ItemBeingWritten.RawData2);
                        break;
                }


                

            }
        }

        /// <summary>
        /// Matches on zone and register together and returns 0 when nothing matches, which cannot
        /// be told apart from a stored 0.
        /// </summary>
        public float GetFloatValueByRegister(byte Zone, ushort Register)
        {

            OnLineElementClass ItemBeingWritten = OnLineElements.Find(X => (X.Zone == Zone) && (X.ModbusRegister == Register));
            if (ItemBeingWritten != null)
            {
                return ItemBeingWritten.Value.Float;
            }
            return 0;
        }
        public uint GetUInt32ValueByRegister(byte Zone, ushort Register)
        {

            OnLineElementClass ItemBeingWritten = OnLineElements.Find(X => (X.Zone == Zone) && (X.ModbusRegister == Register));
            if (ItemBeingWritten != null)
            {
                return ItemBeingWritten.Value.UInt32;
            }
            return 0;
        }

        public Int32 GetInt32ValueByRegister(byte Zone, ushort Register)
        {

            OnLineElementClass ItemBeingWritten = OnLineElements.Find(X => (X.Zone == Zone) && (X.ModbusRegister == Register));
            if (ItemBeingWritten != null)
            {
                // The cast reinterprets the stored bits, so 0xFFFFFFFF gives -1.
                return (Int32 )ItemBeingWritten.Value.UInt32;
            }
            return 0;
        }


        /// <summary>
        /// Lays out Word1's bytes and then Word2's in the machine's byte order and reads them as a
        /// float. On a little-endian machine Word1 is the low half: Word1 0x0000 and Word2 0x3F80
        /// give bytes 00 00 80 3F, which is 1.0f.
        /// </summary>
        private float ReconstructFloat(ushort Word1, ushort Word2)
        {
            byte[] ByteBuff1 = BitConverter.GetBytes(Word1);
            byte[] ByteBuff2 = BitConverter.GetBytes(Word2);

            byte[] FloatBuff = new byte[4];
            FloatBuff[0] = ByteBuff1[0];
            FloatBuff[1] = ByteBuff1[1];
            FloatBuff[2] = ByteBuff2[0];
            FloatBuff[3] = ByteBuff2[1];

            float ReturnValue = BitConverter.ToSingle(FloatBuff, 0);
            
            return ReturnValue;
        }

        /// <summary>
        /// Unlike ReconstructFloat, this hands Word1 over as the upper word; the OverLoaded type's
        /// layout decides how the two combine.
        /// </summary>
        private UInt32 ReconstructLong(ushort Word1, ushort Word2)
        {
            OverLoaded ReturnValue = new OverLoaded();
            ReturnValue.UpperInt = Word1;
            ReturnValue.LowerInt = Word2;


            return (UInt32)ReturnValue.LongType;
        }

        /// <summary>
        /// Returns 0 when nothing matches, the same value as a real register 0; GetEntryFromZCMI
        /// returns null instead.
        /// </summary>
        public ushort GetRegisterFromZCMI(byte Zone, byte Class, byte Member, byte Instance)
        {
            OnLineElementClass FoundElement = OnLineElements.Find(X => (X.Zone == Zone)& ( X.Class == Class) && ( X.Member == Member) && ( X.Instance == Instance));

            if (FoundElement != null)
            {
                return FoundElement.ModbusRegister;                
            }

            return 0;
        }
        public OnLineElementClass GetEntryFromZCMI(byte Zone, byte Class, byte Member, byte Instance)
        {
            OnLineElementClass FoundElement = OnLineElements.Find(X => (X.Zone == Zone) & (X.Class == Class) && (X.Member == Member) && (X.Instance == Instance));

            if (FoundElement != null)
            {
                return FoundElement;
            }

            return null;
        }


    }
}
