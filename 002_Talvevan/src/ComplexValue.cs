/*
 * Holds one parameter value in several views at once, so the same value can be read as float,
 * byte, 16- or 32-bit unsigned, signed 32-bit, enum number or string. Each property setter writes
 * its own field and refreshes the others it can derive, zeroing those the value doesn't fit.
 * Values come in either from a CmiPoint, whose DataType code picks the setter, or from text plus
 * class and member ids, whose type is looked up in the WatbusDictionaryClass reference.
 * WatbusDataType must be set by one of those loaders before CheckTypeCompatibility means anything,
 * and enum texts need the dictionary reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;

namespace Talvevan
{
    public class ComplexValue : IComparable
    {
        private float _Float;
        private byte _Byte;
        /// <summary>
        /// Enum number; the Byte, UInt16, UInt32 and EnumValue setters all write it.
        /// </summary>
        private UInt16 _Enum;
        private UInt16 _UInt16;
        private UInt32 _UInt32;
        /// <summary>
        /// Holds every signed type; only the Int32 setter, Construct and CopyTo write it, so no
        /// other setter clears it.
        /// </summary>
        private Int32 _Int32;
        private string _String;
        /// <summary>
        /// Text for the enum number, filled only by the EnumValue setter through the dictionary, by
        /// the EnumString setter or by CopyTo.
        /// </summary>
        private string _EnumString;
        /// <summary>
        /// Address for ParameterReference values; its text form "class|member|instance" is also
        /// kept in _String.
        /// </summary>
        private SimpleCmiPoint _CMI;
        /// <summary>
        /// Maps enum number to its text; both LoadEnumList methods add to it without clearing it
        /// first.
        /// </summary>
        public Dictionary<UInt16, string> EnumList;
        /// <summary>
        /// The same list as "number|text&amp;number|text", e.g. "0|Off&amp;1|On".
        /// </summary>
        public string EnumListAsString;
        /// <summary>
        /// Text name of WatbusDataType from WatbusDataTypeToString, e.g. "REAL".
        /// </summary>
        public string DataType;
        /// <summary>
        /// May be null; then LoadViaTextValue returns null, LoadEnumListFromWatbus does nothing and
        /// EnumValue leaves the enum text empty.
        /// </summary>
        public WatbusDictionaryClass WatbusDictionaryRef;
        /// <summary>
        /// Type code compared against DataRepresentation values; stays at its default until a
        /// LoadVia method sets it.
        /// </summary>
        public byte WatbusDataType;

        #region Setup_Functions
        /// <summary>
        /// Without a dictionary reference only LoadViaCmiPoint and the direct setters are useful;
        /// LoadViaTextValue will return null.
        /// </summary>
        public ComplexValue()
        {
            Construct();
            WatbusDictionaryRef = null;
        }

        public ComplexValue(WatbusDictionaryClass WatbusDict)
        {
            Construct();
            WatbusDictionaryRef = WatbusDict;
        }

        /// <summary>
        /// Reset shared by both constructors; _CMI and EnumList are created here so neither is null
        /// after construction.
        /// </summary>
        private void Construct()
        {
            _Float = 0;
            _Byte = 0;
            _UInt16 = 0;
            _UInt32 = 0;
            _Int32 = 0;
            _Enum = 0;
            _String = "";
            _EnumString = "";
            _CMI = new SimpleCmiPoint();
            EnumList = new Dictionary<UInt16, string>();
            EnumListAsString = "";
        }

        /// <summary>
        /// Copies every value field, and the address byte by byte into the target's own CMI object,
        /// so the two objects don't share it. EnumList, DataType, WatbusDataType and the dictionary
        /// reference are not copied.
        /// </summary>
        public void CopyTo(ComplexValue CopyIntoThis)
        {
            CopyIntoThis._Byte = this._Byte;
            CopyIntoThis._Float = this._Float;
            CopyIntoThis._UInt16 = this._UInt16;
            CopyIntoThis._UInt32 = this._UInt32;
            CopyIntoThis._Int32 = this._Int32;
            CopyIntoThis._Enum = this._Enum;
            CopyIntoThis._String = this._String;
            CopyIntoThis._EnumString = this._EnumString;
            CopyIntoThis.CMI.Class = this._CMI.Class;
            CopyIntoThis.CMI.Instance = this._CMI.Instance;
            CopyIntoThis.CMI.Member = this._CMI.Member;

            // The enum list string goes only into a target that has none yet, so a target's own
            // list string is kept.
            if (CopyIntoThis.EnumListAsString == "")
            {
                CopyIntoThis.EnumListAsString = this.EnumListAsString;
            }
        }

        /// <summary>
        /// Records the point's type code and name, then stores the value through the matching
        /// setter so the derived views update too. Signed 8-, 16- and 32-bit values all land in
        /// Int32. A code outside the cases leaves every value unchanged.
        /// </summary>
        public ComplexValue LoadViaCmiPoint(CmiPoint Point)
        {
            WatbusDataType = Point.DataType;
            DataType = WatbusDataTypeToString(WatbusDataType);

            switch (Point.DataType)           //make sure we are using most accurate type
            {
                case (byte)DataRepresentation.Unsigned8Bit: Byte = Point.ByteValue; break;
                case (byte)DataRepresentation.Signed8Bit: Int32 = Point.IntValue; break;

                case (byte)DataRepresentation.Unsigned16Bit: UInt16 = Point.UInt16Value; break;
                case (byte)DataRepresentation.Signed16Bit: Int32 = Point.Int16Value; break;

                case (byte)DataRepresentation.Unsigned32Bit: UInt32 = Point.UInt32Value; break;
                case (byte)DataRepresentation.Signed32Bit: Int32 = Point.Int32Value; break;

                case (byte)DataRepresentation.NullTerminatedString: String = Point.StringValue; break;

                case (byte)DataRepresentation.WideEnumerationList: EnumValue = Point.UInt16Value; break;
                // Enum values may arrive in either width: when UInt16Value is 0 but ByteValue
                // isn't, the byte is used, e.g. UInt16Value 0 and ByteValue 3 give enum 3;
                // otherwise UInt16Value wins.
                case (byte)DataRepresentation.EnumeratedList: EnumValue = ((Point.UInt16Value == 0) && (Point.ByteValue != 0)) ?Point.ByteValue : Point.UInt16Value; break;

                case (byte)DataRepresentation.FloatingPoint: Float = Point.FloatValue; break;

                // Fields are written directly, bypassing the String setter, so the numeric views
                // keep their previous values; the "class|member|instance" string is the form
                // LoadViaTextValue parses back.
                case (byte)DataRepresentation.ParameterReference:
                    _CMI.Class = (byte)Point.CmiValue.ClassId;
                    _CMI.Member = (byte)Point.CmiValue.MemberId;
                    _CMI.Instance = (byte)Point.CmiValue.InstanceId;
                    _String = _CMI.Class.ToString() + "|" + _CMI.Member.ToString() + "|" + _CMI.Instance.ToString();
                    break;
            }

            return this;            //just so we can derive in the same statement that calls this function
        }

        /// <summary>
        /// Parses text into the type the dictionary lists for this class and member, through the
        /// same setters as LoadViaCmiPoint.
        /// </summary>
        public ComplexValue LoadViaTextValue(byte Class, byte Member, string Value)
        {
            if (WatbusDictionaryRef == null) return null;

            try
            {
                // The type is set before the empty check, so an empty Value still leaves
                // WatbusDataType and DataType usable.
                WatbusDataType = WatbusDictionaryRef.GetMemberWatbusDataType(Class, Member);
                DataType = WatbusDataTypeToString(WatbusDataType);

                if ((Value == null) || (Value == "")) return this;

                // Any conversion failure, such as bad format or overflow, is swallowed by the
                // catch below and the object is still returned; e.g. "300" for an Unsigned8Bit
                // member throws in Convert.ToByte and leaves the values as they were.
                switch (WatbusDataType)           
                {
                    case (byte)DataRepresentation.Unsigned8Bit: Byte = Convert.ToByte(Value); break;
                    case (byte)DataRepresentation.Signed8Bit: Int32 = Convert.ToSByte(Value); break;

                    case (byte)DataRepresentation.Unsigned16Bit: UInt16 = Convert.ToUInt16(Value); break;
                    case (byte)DataRepresentation.Signed16Bit: Int32 = Convert.ToInt16(Value); break;

                    case (byte)DataRepresentation.Unsigned32Bit: UInt32 = Convert.ToUInt32(Value); break;
                    case (byte)DataRepresentation.Signed32Bit: Int32 = Convert.ToInt32(Value); break;

                    case (byte)DataRepresentation.NullTerminatedString: String = Value; break;

                    case (byte)DataRepresentation.WideEnumerationList: EnumValue = Convert.ToUInt16(Value); break;
                    case (byte)DataRepresentation.EnumeratedList: EnumValue = Convert.ToUInt16(Value); break;

                    case (byte)DataRepresentation.FloatingPoint: Float = Convert.ToSingle(Value); break;

                    case (byte)DataRepresentation.ParameterReference:
                        // Expects decimal "class|member|instance", e.g. "3|1|2"; with fewer than
                        // three parts the missing index throws and is caught after the earlier
                        // parts have already been stored.
                        string[] Points = Value.Split('|');
                        _CMI.Class = Convert.ToByte(Points[0]);
                        _CMI.Member = Convert.ToByte(Points[1]);
                        _CMI.Instance = Convert.ToByte(Points[2]);
                        _String = Value; 
                        break;
                }
            }
            catch { }

            return this;            //just so we can derive in the same statement that calls this function
        }

        /// <summary>
        /// Each name returned here is one that CheckTypeCompatibility accepts for the same code;
        /// codes without a case give "???".
        /// </summary>
        public string WatbusDataTypeToString(byte DataType)
        {
            switch (DataType)
            {
                case (byte)DataRepresentation.Unsupported: return "NONE";
                case (byte)DataRepresentation.FloatingPoint: return "REAL";
                case (byte)DataRepresentation.Unsigned8Bit: return "USINT";
                case (byte)DataRepresentation.Signed8Bit: return "SINT";
                case (byte)DataRepresentation.Signed16Bit: return "INT";
                case (byte)DataRepresentation.Unsigned16Bit: return "UINT";
                case (byte)DataRepresentation.Unsigned32Bit: return "UDINT";
                case (byte)DataRepresentation.Signed32Bit: return "DINT";
                case (byte)DataRepresentation.NullTerminatedString: return "STRING";
                case (byte)DataRepresentation.EnumeratedList: return "ENUM";
                case (byte)DataRepresentation.WideEnumerationList: return "WIDE_ENUM";
                case (byte)DataRepresentation.ParameterReference: return "CMI";
                default: return "???";
            }

        }
        #endregion

        #region External_Functions

        /// <summary>
        /// Fill the combo box with the texts of the enum list
        /// </summary>
        /// <param name="EnumCombo"></param>

        public void FillComboBoxWithEnums(ComboBox EnumCombo)
        {
            // Clearing first keeps repeated calls from stacking items. Items are texts only, so a
            // selected index is a position in EnumList's enumeration, not the enum number.
            EnumCombo.Items.Clear();
            foreach (KeyValuePair<UInt16, string> Entry in EnumList)
            {
                EnumCombo.Items.Add(Entry.Value);
            }
        }

        /// <summary>
        /// Enum List string format: "0|Off&1|On&..."
        /// </summary>
        /// <param name="EnumListString"></param>
        public void LoadEnumListFromString(string EnumListString)
        {
            // An empty string changes nothing and keeps any list already loaded.
            if(EnumListString == "")
            {
                return;
            }
            EnumListAsString = EnumListString;

            // Each "&"-separated entry is split at "|", so "0|Off&1|On" adds 0→"Off" and 1→"On".
            // An entry whose number doesn't parse, that has no "|" part, or whose number is
            // already present throws inside Convert or Add and is skipped, while EnumListAsString
            // still keeps the whole input.
            List<string> Entries = EnumListAsString.Split('&').ToList();
            foreach (string Entry in Entries)
            {
                try
                {
                    string[] EnumParts = Entry.Split('|');
                    UInt16 EnumNumber = Convert.ToUInt16(EnumParts[0]);
                    string Text = EnumParts[1].Trim();
                    EnumList.Add(EnumNumber, Text);
                }
                catch (Exception) { }
            }
        }


        /// <summary>
        /// Builds EnumList from enum numbers by looking up each text in the dictionary, and
        /// rebuilds EnumListAsString in the same "number|text&amp;" form.
        /// </summary>
        public void LoadEnumListFromWatbus(List<int> ListOfEnums)
        {
            if (ListOfEnums == null) return;
            if (ListOfEnums.Count < 1) return;
            if (WatbusDictionaryRef == null) return;

            EnumListAsString = "";
            foreach (int EnumNum in ListOfEnums)                  //get enum text, add to complex value
            {
                // The int is cast to UInt16 without a check, so values above 65535 wrap, e.g.
                // 65536 becomes 0.
                UInt16 EnumNumber = (UInt16)EnumNum;
                try
                {
                    // GetEnumText gives "???" for numbers missing from the text table rather than
                    // throwing; a repeated number throws in Add before the string is appended, so
                    // it appears only once.
                    string Text = WatbusDictionaryRef.GetEnumText(EnumNumber);
                    EnumList.Add(EnumNumber, Text);
                    EnumListAsString += EnumNumber.ToString() + "|" + Text + "&";
                }
                catch (Exception) { }
            }
            // Drops the single trailing "&", so [0, 1] gives "0|Off&1|On" when those are their
            // texts.
            if (EnumListAsString != "") if (EnumListAsString.LastIndexOf('&') == EnumListAsString.Length - 1) EnumListAsString = EnumListAsString.Remove(EnumListAsString.LastIndexOf('&'), 1);
        }

        /// <summary>
        /// Check the passed in Data Type is the same type as what the watbus dictionary has
        /// </summary>
        /// <param name="ExternalDataType"></param>
        /// <returns></returns>
        public bool CheckTypeCompatibility(string ExternalDataType)
        {
            // Matches are exact and case-sensitive, and several aliases map to one type, e.g.
            // "UBYTE" and "BOOL" pass for Unsigned8Bit. Codes without a case and names not listed
            // fall through to false.
            switch (WatbusDataType)           
            {
                //Incase something is wrong or goes unsupported - we want to just allow 
                case (byte)DataRepresentation.Unsupported: 
                    return true;

                case (byte)DataRepresentation.FloatingPoint:
                    switch (ExternalDataType)
                    {
                        case "REAL": return true;
                        case "FLOAT": return true;
                        case "EXP": return true;
                    }
                    break;
                
                case (byte)DataRepresentation.Unsigned8Bit:
                    switch (ExternalDataType)
                    {
                        case "USINT": return true;
                        case "UBYTE": return true;
                        case "BOOL": return true;
                    }

                    break;
                case (byte)DataRepresentation.Signed8Bit:
                    switch (ExternalDataType)
                    {
                        case "SINT": return true;
                        case "BYTE": return true;
                        case "BOOL": return true;
                    }
                    break;
                    
                case (byte)DataRepresentation.Signed16Bit: 
                    switch (ExternalDataType)
                    {
                        case "WORD": return true;
                        case "INT": return true;
                    }
                    break;

                case (byte)DataRepresentation.Unsigned16Bit:
                    
                    switch (ExternalDataType)
                    {
                        case "UWORD": return true;
                        case "UINT": return true;
                    }
                    break;
                    
                case (byte)DataRepresentation.Unsigned32Bit: 
                    switch (ExternalDataType)
                    {
                        case "ULONG": return true;
                        case "UDINT": return true;
                    }
                    break;
                case (byte)DataRepresentation.Signed32Bit: 
                    switch (ExternalDataType)
                    {
                        case "LONG": return true;
                        case "DINT": return true;
                    }
                    break;
               
                case (byte)DataRepresentation.NullTerminatedString: 
                    switch (ExternalDataType)
                    {
                        case "STRING": return true;
                    }
                    break;

                // The narrow enum type also accepts the wide-enum names, while the wide type
                // doesn't accept "ENUM8".
                case (byte)DataRepresentation.EnumeratedList:
                    
                    switch (ExternalDataType)
                    {
                        case "ENUM8": return true;
                        case "ENUM": return true;
                        case "WIDE-ENUM": return true;
                        case "WIDE_ENUM": return true;
                        case "WIDE ENUM": return true;
                    }
                    break;
                
                case (byte)DataRepresentation.WideEnumerationList:
                    switch (ExternalDataType)
                    {
                        case "ENUM": return true;
                        case "WIDE-ENUM": return true;
                        case "WIDE_ENUM": return true;
                        case "WIDE ENUM": return true;
                    }
                    break;

                case (byte)DataRepresentation.ParameterReference:
                    switch (ExternalDataType)
                    {
                        case "CMI": return true;
                    }
                    break;
            }

            return false;
        }

        #endregion

        #region Properties
        public float Float
        {
            get { return _Float; }
            // Derives the unsigned views by truncation and zeroes any the value reaches or passes,
            // e.g. 300.7 gives byte 0, UInt16 300 and UInt32 300; _Int32 and the enum number keep
            // their old values.
            set
            {
                _Float = value;
                if (value < 255) _Byte = (byte)value; else _Byte = 0;
                if (value < 65535) _UInt16 = (UInt16)value; else _UInt16 = 0;
                if (value < 4294967295) _UInt32 = (UInt32)value; else _UInt32 = 0;

                // With "." as the decimal separator, default text containing "." is kept and other
                // text is given one decimal, so 3 becomes "3.0".
                string ValueAsString = value.ToString();
                if(ValueAsString.Contains("E")) _String = ValueAsString;
                if(ValueAsString.Contains(".")) _String = ValueAsString; 
                else _String = value.ToString("F1");
            }
        }

        public byte Byte
        {
            get { return _Byte; }
            // A byte fits every unsigned view and the enum number, so all take it unchanged;
            // _Int32 and the enum text are not touched.
            set
            {
                _Byte = value;
                _Float = value;
                _UInt16 = value;
                _UInt32 = value;
                _Enum = value;
                _String = value.ToString();
            }
        }

        public UInt16 UInt16
        {
            get { return _UInt16; }
            // The byte view is kept only below 255, e.g. 300 gives byte 0 while UInt16, UInt32,
            // Float and the enum number get 300.
            set
            {
                if (value < 255) _Byte = (byte)value; else _Byte = 0;
                _UInt16 = value;
                _UInt32 = value;
                _Float = value;
                _Enum = value;
                _String = value.ToString();
            }
        }

        public UInt32 UInt32
        {
            get { return _UInt32; }
            // Views narrower than the value are zeroed, e.g. 70000 gives byte 0, UInt16 0 and enum
            // 0, with UInt32 and Float at 70000.
            set
            {
                if (value < 255) _Byte = (byte)value; else _Byte = 0;

                if (value < 65535)
                {
                    _UInt16 = (UInt16)value;
                    _Enum = (UInt16)value;
                }
                else
                {
                    _UInt16 = 0;
                    _Enum = 0;
                }

                _UInt32 = value;
                _Float = value;
                _String = value.ToString();
            }
        }

        public Int32 Int32
        {
            get { return _Int32; }
            // Signed values update only _Int32 and the string; the unsigned views and Float keep
            // whatever they held before.
            set
            {
                _Int32 = value;
                _String = value.ToString();
            }
        }

        public UInt16 EnumValue
        {
            get { return _Enum; }
            // Besides the numeric views, looks up the enum's text through the dictionary when one
            // is set; the string holds the number, not the text, e.g. 2 gives "2".
            set 
            {
                if (value < 255) _Byte = (byte)value; else _Byte = 0;

                if (value < 65535)
                {
                    _UInt16 = value;
                    _Enum = value;
                }
                else
                {
                    _UInt16 = 0;
                    _Enum = 0;
                }

                _UInt32 = value;
                _Float = value;
                if (WatbusDictionaryRef != null) _EnumString = WatbusDictionaryRef.GetEnumText(value);
                else _EnumString = "";
                _String = _Enum.ToString();
            }
        }

        public SimpleCmiPoint CMI
        {
            get { return _CMI; }
            // Must not be set to null, since CopyTo and the ParameterReference branches
            // dereference it.
            set { _CMI = value; }
        }

        public string EnumString
        {
            get { return _EnumString; }
            // Sets the text and the string together and zeroes Byte, UInt16, UInt32 and Float; the
            // enum number and _Int32 are left as they were.
            set
            {
                _Byte = 0;
                _UInt16 = 0;
                _UInt32 = _UInt16;
                _Float = _UInt16;
                _EnumString = value;
                _String = value;
            }
        }

        public string String
        {
            get { return _String; }
            // Each numeric view is parsed on its own and zeroed when the text doesn't fit its
            // type, e.g. "300" gives Float, UInt16 and UInt32 300 but byte 0, while "-5" gives
            // Float -5 and zeros elsewhere. The enum number and _Int32 are not changed.
            set 
            {
                _String = value;

                if (!IsFloat(_String))     _Float = 0;
                else                       _Float = Convert.ToSingle(value.Replace("\n", "").Trim());

                if (!IsByte(_String))      _Byte = 0;
                else                       _Byte = Convert.ToByte(value.Replace("\n", "").Trim(), 10);          //base 10 number

                if (!IsUInt16(_String))    _UInt16 = 0;
                else                       _UInt16 = Convert.ToUInt16(value.Replace("\n", "").Trim(), 10);

                if (!IsUInt32(_String))    _UInt32 = 0;
                else                       _UInt32 = Convert.ToUInt32(value.Replace("\n", "").Trim(), 10);
            }
        }
        #endregion

        /// <summary>
        /// These TryParse checks let the String setter call Convert only on text that already
        /// parsed.
        /// </summary>
        private bool IsFloat(string s)
        {
            float MyFloat;
            return float.TryParse(s, out MyFloat);
        }

        private bool IsByte(string s)
        {
            byte MyValue;
            return byte.TryParse(s, out MyValue);
        }

        private bool IsUInt16(string s)
        {
            UInt16 MyValue;
            return UInt16.TryParse(s, out MyValue);
        }

        private bool IsUInt32(string s)
        {
            UInt32 MyValue;
            return UInt32.TryParse(s, out MyValue);
        }

        #region IComparable
        /// <summary>
        /// Orders by Float alone, comparing the argument's value against this one, so a plain
        /// ascending sort puts the largest Float first. Null ranks below any value; an object of
        /// another type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            ComplexValue ObjAsVarient = (ComplexValue)obj;

            return ObjAsVarient.Float.CompareTo(this._Float);
        }
        #endregion

    }
}
