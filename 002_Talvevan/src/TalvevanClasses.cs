/*
 * Holds one device value in several views at once (float, byte, 16-bit, 32-bit, enum number, enum
 * text, string and a class/member/instance triple), and each property setter rewrites the other
 * views from the value it is given. A ComplexValue is filled either from a CmiPoint, whose
 * DataType code picks the field to read, or from text, where the code is looked up in the
 * WatbusDictionaryClass by class and member. The same type code gives a display name and decides
 * which external type names CheckTypeCompatibility accepts. Enum choices are kept as a
 * number-to-text dictionary plus a "number|text&number|text" string, built from either form.
 * DeviceAnalyzer maps a model-number prefix to a loop count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace Talvevan
{
    //###########################################################################
    //###########################################################################
    public class ComplexValue : IComparable
    {
         /// <summary>
         /// Enum number to description; Dictionary.Add throws on a repeated number, and both
         /// loaders catch that, so the first text for a number is kept.
         /// </summary>
         public Dictionary<UInt16,string> EnumList;
        /// <summary>
        /// Same entries as text, "number|text" pairs joined by '&amp;', e.g. "1|Off&amp;2|On".
        /// </summary>
        public string                        EnumListAsString;
        /// <summary>
        /// Null when built with the parameterless constructor; then LoadViaTextValue returns null,
        /// LoadEnumListFromWatbus does nothing and EnumValue leaves EnumString empty.
        /// </summary>
        public WatbusDictionaryClass         WatbusDictionaryRef;
        /// <summary>
        /// Type code set by both load methods; it selects the branch in CheckTypeCompatibility.
        /// </summary>
        public byte                          WatbusDataType;

        public string                        DataType;


        public ComplexValue()
        {
            Construct();
            WatbusDictionaryRef = null;
        }

        public ComplexValue( WatbusDictionaryClass WatbusDict)
        {
            Construct();
            WatbusDictionaryRef = WatbusDict;
        }


        /// <summary>
        /// Shared by both constructors, so every instance starts with a non-null CMI and EnumList,
        /// which CopyTo and the enum loaders rely on.
        /// </summary>
        private void Construct()
        {
            _Float      = 0;
            _Byte       = 0;
            _UInt16     = 0;
            _UInt32     = 0;
            _Enum       = 0;
            _String     = "";
            _EnumString = "";
            _CMI        = new SimpleCmiPoint();

             EnumList       = new Dictionary<UInt16, string>();
            EnumListAsString = "";
        }


        /// <summary>
        /// Writes the target's backing fields directly, so no setter runs and no enum text lookup
        /// happens. CMI is copied field by field into the target's own object, so the two instances
        /// do not share it. EnumList, the type code, DataType and the dictionary reference are not
        /// copied.
        /// </summary>
        public void CopyTo( ComplexValue CopyIntoThis)
        {
            CopyIntoThis._Byte      = _Byte;
            CopyIntoThis._Float     = _Float;
            CopyIntoThis._UInt16    = _UInt16;
            CopyIntoThis._UInt32    = _UInt32;
            CopyIntoThis._Enum      = _Enum;
            CopyIntoThis._String    = _String;
            CopyIntoThis._EnumString= _EnumString;
            CopyIntoThis.CMI.Class  = _CMI.Class;
            CopyIntoThis.CMI.Instance=_CMI.Instance;
            CopyIntoThis.CMI.Member = _CMI.Member;

            // Only an empty enum string is filled; the target's EnumList dictionary is not rebuilt
            // from it.
            if( CopyIntoThis.EnumListAsString == "")
                CopyIntoThis.EnumListAsString = EnumListAsString;
        }


        //######################################################################################
        //######################################################################################
        public ComplexValue LoadViaCmiPoint( CmiPoint Point)
        {
            WatbusDataType = Point.DataType;

            DataType  = WatbusDataTypeToString( WatbusDataType);

            // A type code with no case here, such as 0, 10 or 13, leaves every value view as it
            // was while DataType still changes.
            switch ( Point.DataType)
            {
                case 1:     Byte     = Point.ByteValue;       break;
                case 2:     Byte     = Point.ByteValue;       break;

                case 3:     UInt16   = Point.UInt16Value;     break;
                // The cast keeps the bits, so -1 is stored as 65535, and the UInt16 setter then
                // sets the byte view to 0.
                case 4:     UInt16   = (UInt16)Point.Int16Value; break;

                case 5:     UInt32   = Point.UInt32Value;     break;
                case 6:     UInt32   = (UInt32)Point.Int32Value;   break;

                case 9:     String  = Point.StringValue;      break;

                case 15:    EnumValue= Point.UInt16Value;     break;
                // Reads the 16-bit field and falls back to the byte field when it is 0; e.g.
                // UInt16Value 0 with ByteValue 3 gives 3.
                case 7:     EnumValue = Point.UInt16Value==0 ? Point.ByteValue : Point.UInt16Value;      break;

                case 8:     Float   = Point.FloatValue;       break;

                case 12:
                        // Fields are set directly, so the numeric views keep their old values; the
                        // string "class|member|instance" is the same layout that LoadViaTextValue
                        // splits for type 12.
                        _CMI.Class  = (byte)Point.CmiValue.ClassId;
                        _CMI.Member = (byte)Point.CmiValue.MemberId;
                        _CMI.Instance=(byte)Point.CmiValue.InstanceId;
                        _String     = _CMI.Class.ToString() + "|" + _CMI.Member.ToString() + "|" +  _CMI.Instance.ToString();
                        break;
            }

            // Returns the same instance so a call can be chained onto construction.
            return this;
        }


        //######################################################################################
        //######################################################################################
        public ComplexValue LoadViaTextValue( Byte Class, Byte Member, string Value)
        {
            // Returns null rather than this, so callers must check before using the result.
            if ( WatbusDictionaryRef == null)
                return null;

            // A conversion that fails is dropped silently. WatbusDataType and DataType are already
            // updated, but the value keeps what it held before. A negative number for type 2, 4 or 6
            // is stored by its bits, as in LoadViaCmiPoint.
            try
            {
                WatbusDataType = WatbusDictionaryRef.GetMemberWatbusDataType( Class, Member);

                DataType = WatbusDataTypeToString( WatbusDataType);

                // Empty or null text keeps the previous value, but the type code and name are
                // already updated.
                if( (Value == null) || (Value == ""))
                    return this;

                switch ( WatbusDataType)
                {
                    case 1:     this.Byte     = Convert.ToByte ( Value);       break;
                    case 2:     Byte     = Value.Trim().StartsWith("-") ? (Byte)Convert.ToSByte(Value) : Convert.ToByte ( Value);       break;

                    case 3:     UInt16   = Convert.ToUInt16(Value);     break;
                    case 4:     UInt16   = Value.Trim().StartsWith("-") ? (UInt16)Convert.ToInt16(Value) : Convert.ToUInt16(Value); break;

                    case 5:     UInt32   = Convert.ToUInt32(Value);     break;
                    case 6:     UInt32   = Value.Trim().StartsWith("-") ? (UInt32)Convert.ToInt32(Value) : Convert.ToUInt32(Value);   break;

                    case 9:     this.String  = Value;      break;

                    case 15:    EnumValue= Convert.ToUInt16(Value);     break;
                    case 7:     EnumValue= Convert.ToUInt16(Value);      break;

                    // Convert.ToSingle parses with the current culture, so the decimal separator
                    // follows the machine's settings.
                    case 8:     Float   = Convert.ToSingle(Value);       break;

                    case 12:
                        // Text with fewer than three parts throws after some parts are stored;
                        // e.g. "5|2" sets Class 5 and Member 2, then the missing third part
                        // throws, and _String is not updated.
                        string[] xxx = Value.Split('|');
                        _CMI.Class = Convert.ToByte(xxx[0]);
                        _CMI.Member= Convert.ToByte(xxx[1]);
                        _CMI.Instance=Convert.ToByte(xxx[2]);
                        this._String = Value;
                        break;
                }
            }
            catch
            {
            }

            return this;
        }


        //################################################################################
        //################################################################################
        //################################################################################
        public string WatbusDataTypeToString( byte DataType )
        {
            // The parameter hides the DataType field; codes with no case, such as 10, 11, 13 or
            // 14, give "???".
            switch( DataType)
            {
            case 0:     return "NONE";
            case 8:     return "REAL";
            case 1:     return "USINT";
            case 2:     return "SINT";
            case 4:     return "INT";
            case 3:     return "UINT" ;
            case 5:     return "UDINT";
            case 6:     return "DINT" ;
            case 9:     return "STRING";
            case 7:     return "ENUM";
            case 15:    return "WIDE_ENUM";
            case 12:    return "CMI";

            default:
                        return "???";
            }
        }


        //################################################################################
        //################################################################################
        //################################################################################
        public void FillComboBoxWithEnums( ComboBox EnumCombo)
        {
            // Only the descriptions are added, in the dictionary's enumeration order; the enum
            // numbers are not put in the combo box.
            EnumCombo.Items.Clear();

            foreach ( KeyValuePair<UInt16,string> EachEnum in EnumList)
            {
                EnumCombo.Items.Add( EachEnum.Value);
            }
        }


        //###################################################################################
        //###################################################################################
        public void LoadEnumListFromString( string EnumListString)
        {
             // Existing EnumList entries are not cleared, so repeated calls add to the dictionary,
             // and numbers already present throw and are skipped.
             if( EnumListString == "")
                return;

            EnumListAsString = EnumListString;

            string listAsStriung = EnumListAsString;

            List<string> FromListAsString = listAsStriung.Split('&').ToList();

            // Each item is parsed on its own; e.g. "1|Off&2|On" adds 1→"Off" and 2→"On", while an
            // item without '|' or with a non-numeric key throws and is skipped.
            foreach ( var EachItem in FromListAsString)
            {
                try
                {
                    var EnumVal  = EachItem;

                    var keyValue = EnumVal.Split('|');
                    UInt16 _Number = Convert.ToUInt16(keyValue[0]);
                    string _Description = keyValue[1].Trim();

                    EnumList.Add( _Number, _Description);
                }
                catch (Exception)
                {
                }
            }
        }




        //############################################################################
        //############################################################################
        public void LoadEnumListFromWatbus( List<int> ListOfEnums)
        {
            // Each early return leaves EnumListAsString and EnumList untouched.
            if( ListOfEnums == null)
                return;

            if( ListOfEnums.Count < 1)
                return;

            if( WatbusDictionaryRef == null)
                return;

            // Only the string is reset; EnumList keeps its earlier entries.
            EnumListAsString = "";

            string enumText;
            UInt16 enumIndex;


             foreach ( int Index in ListOfEnums)
            {

                enumIndex = (UInt16)Index;

                try
                {
                    // If the lookup or Add throws, the append below is skipped too, so the string
                    // gets no entry the dictionary did not get.
                    enumText = WatbusDictionaryRef.GetEnumText(enumIndex);
                    EnumList.Add( enumIndex, enumText);     // Add to list

                    EnumListAsString += enumIndex.ToString() + "|" + enumText + "&";
                }
                catch ( Exception)
                {
                }
            }

            // Drops the trailing '&'; e.g. "1|Off&2|On&" becomes "1|Off&2|On", the form
            // LoadEnumListFromString reads back.
            if( EnumListAsString != "")
                if( EnumListAsString.LastIndexOf( '&') == (EnumListAsString.Length-1))
                    EnumListAsString = EnumListAsString.Remove( EnumListAsString.LastIndexOf( '&' ), 1);
        }






        //####################################################################################
        //####################################################################################
        public bool CheckTypeCompatibility( string ExternalDataType)
        {
            // Code 0 accepts any name; otherwise the name must match exactly, case included. Code
            // 7 also accepts "ENUM8", which code 15 does not, and unknown codes fall through to
            // false.
            switch (WatbusDataType)
            {

            case 0:     return true;


            case 8:     switch( ExternalDataType)
                        {
                        case "REAL":        return true;
                        case "FLOAT":       return true;
                        case "EXP":         return true;
                        }
                        return false;

            case 1:     switch( ExternalDataType)
                        {
                        case "USINT":       return true;
                        case "UBYTE":       return true;
                        case "BOOL":        return true;
                        }
                        return false;

            case 2:     switch( ExternalDataType)
                        {
                        case "SINT":        return true;
                        case "BYTE":        return true;
                        case "BOOL":        return true;
                        }
                        return false;

            case 4:    switch( ExternalDataType)
                        {
                        case "WORD":        return true;
                        case "INT":        return true;
                        }
                        return false;

            case 3:    switch( ExternalDataType)
                        {
                        case "UWORD":        return true;
                        case "UINT":        return true;
                        }
                                return false;
            case 5:    switch( ExternalDataType)
                        {
                        case "ULONG":        return true;
                        case "UDINT":        return true;
                        }
                        return false;

            case 6:    switch( ExternalDataType)
                        {
                        case "LONG":        return true;
                        case "DINT":        return true;
                        }
                        return false;
            case 9:     switch( ExternalDataType)
                        {
                        case "STRING":      return true;
                        }
                        return false;
            case 7:     switch( ExternalDataType)
                        {
                        case "ENUM8":       return true;
                        case "ENUM":        return true;
                        case "WIDE-ENUM":   return true;
                        case "WIDE_ENUM":   return true;
                        case "WIDE ENUM":   return true;
                        }
                        return false;
            case 15:    switch( ExternalDataType)
                        {
                        case "ENUM":        return true;
                        case "WIDE-ENUM":   return true;
                        case "WIDE_ENUM":   return true;
                        case "WIDE ENUM":   return true;
                        }
                        return false;
            case 12:    switch( ExternalDataType )
                        {
                        case "CMI":         return true;
                        }
                        return false;

            }   // end switch( datatype)

            return false;

        } // end method

        //##################################################################################
        //################################################################################## Float
        float _Float;
        /// <summary>
        /// Integer views are set only below each limit and otherwise become 0; e.g. 300.7 gives
        /// byte 0, UInt16 300 and UInt32 300, as the cast drops the fraction. The enum view is not
        /// changed.
        /// </summary>
        public float Float
        {
            get { return _Float;}
            set
                {
                _Float = value;

                if ( value < 255)       _Byte    = (byte)value;      else    _Byte = 0;
                if ( value < 65535)     _UInt16  = (UInt16)value;    else    _UInt16 = 0;
                if ( value < 4294967295)_UInt32  = (UInt32)value;    else    _UInt32 = 0;

                // The else belongs only to the '.' test, so the plain ToString text is kept when
                // it contains '.', and the "F1" form is used otherwise; with '.' as the decimal
                // separator, 2.5 gives "2.5" and 2 gives "2.0".
                string perTest = value.ToString();

                if( perTest.Contains( "E"))   _String = perTest;
                if( perTest.Contains( "."))   _String = perTest;
                else              _String = value.ToString( "F1");
                }
        }



        byte _Byte;
        /// <summary>
        /// Every numeric view and the enum number follow the byte; EnumString keeps its old text.
        /// </summary>
        public byte Byte
        {
            get { return _Byte;}
            set {
                _Byte   = value;
                _Float  = value;
                _UInt16 = value;
                _UInt32 = value;
                _Enum   = value;
                _String = value.ToString();
                }
        }

        UInt16 _UInt16;
        public UInt16 UInt16
        {
            get { return _UInt16;}
            set {
                // The test is strictly below 255, so 255 itself gives a byte view of 0.
                if( value < 255)      _Byte = (byte)value;  else   _Byte = 0;
                _UInt16 = value;
                _UInt32 = value;
                _Float  = value;
                _Enum   = value;
                _String = value.ToString();
                }
        }

        UInt32 _UInt32;
        public UInt32 UInt32
        {
            get { return _UInt32;}
            set {
                // The limits are strict, so 255 gives byte 0 and 65535 gives UInt16 and enum 0;
                // e.g. 70000 leaves only the UInt32, float and string views non-zero.
                if( value < 255)    _Byte = (byte)value;  else   _Byte = 0;

                if( value < 65535)
                {
                    _UInt16 = (UInt16)value;
                    _Enum   = (UInt16)value;
                }
                else
                {
                    _UInt16 = 0;
                    _Enum   = 0;
                }

                _UInt32 = value;
                _Float  = value;
                _String = value.ToString();
                }
        }

        UInt16 _Enum;
        public UInt16 EnumValue
        {
            get { return _Enum;}
            set {
                if( value < 255)    _Byte = (byte)value; else   _Byte = 0;

                // For a UInt16 argument the else branch is reached only by 65535.
                if( value < 65535)
                {
                    _UInt16 = value;
                    _Enum   = value;
                }
                else
                {
                    _UInt16 = 0;
                    _Enum   = 0;
                }

                _UInt32 = value;
                _Float  = value;

                // Enum text comes from the dictionary by the full value, before the 65535 case is
                // reduced to 0 above.
                if( WatbusDictionaryRef != null)    _EnumString = WatbusDictionaryRef.GetEnumText( value);
                else                               _EnumString = "";

                // The string view is the number, not its description.
                _String = _Enum.ToString();
                }
        }


        SimpleCmiPoint _CMI;
        /// <summary>
        /// The setter replaces the reference itself, so CopyTo and the load methods then write into
        /// the new object.
        /// </summary>
        public SimpleCmiPoint CMI
        {
            get { return _CMI;}
            set { _CMI = value;}
        }

        string _EnumString;
        public string EnumString
        {
            get { return _EnumString;}
            // Clears byte, UInt16, UInt32 and float, but the enum number keeps its value; the text
            // goes into both the enum text and the string view.
            set {
                _Byte =0;
                _UInt16 =0;
                _UInt32 = _UInt16;
                _Float  = _UInt16;
                _EnumString = value;
                _String = value;
                }
        }

        string _String;
        public string String
        {
            get { return _String;}
            set
            {
                // Each numeric view is parsed separately from the text; e.g. "300" gives float
                // 300, byte 0 (out of range), UInt16 300 and UInt32 300, and "12.5" gives float
                // 12.5 with the integer views 0. The enum number and enum text are not changed.
                _String = value;

                if( ! IsFloat( _String))
                    _Float = 0;
                else
                {
                    _Float = Convert.ToSingle(value.Replace("\n", "").Trim());
                }

                if( ! IsByte( _String))
                    _Byte = 0;
                else
                {
                    _Byte= Convert.ToByte( value.Replace("\n","").Trim(), 10);
                }

                if( ! IsUInt16( _String))
                    _UInt16 = 0;
                else
                {
                    _UInt16= Convert.ToUInt16( value.Replace("\n","").Trim(), 10);
                }


                if( ! IsUInt32( _String))
                    _UInt32 = 0;
                else
                {
                    _UInt32= Convert.ToUInt32( value.Replace("\n","").Trim(), 10);
                }


            }
        }

        private bool IsFloat( string s)
        {
            float result;

            return float.TryParse( s, out result);
        }
        private bool IsByte( string s)
        {
            byte result;

            return Byte.TryParse( s, out result);
        }
        private bool IsUInt16( string s)
        {
            UInt16 result;

            return UInt16.TryParse( s, out result);
        }
        private bool IsUInt32( string s)
        {
            UInt32 result;

            return UInt32.TryParse( s, out result);
        }

        #region IComparableMembers

        /// <summary>
        /// Compares the other value's Float to this one's, which reverses the usual order, so
        /// sorting a list puts larger Float values first. Any non-null argument that is not a
        /// ComplexValue makes the cast throw.
        /// </summary>
        public int CompareTo( object obj)
        {
            if (obj == null) return 1;

            ComplexValue otherComplexValue = (ComplexValue)obj;
            return otherComplexValue.Float.CompareTo( _Float);

        }

        #endregion
    }



    /// <summary>
    /// The first three characters pick the family. Null or empty gives 0, and a prefix not listed
    /// also gives 0. A string shorter than three characters makes Substring throw, and the families
    /// that index position 5 need at least six characters.
    /// </summary>
    public static class DeviceAnalyzer
    {
        public static byte ModelNumberToLoops( string ModelNumber)
        {
            if (ModelNumber == null) return 0;
            if (ModelNumber == "") return 0;

            string Start3 = ModelNumber.Substring(0, 3);

            switch (Start3)
            {
                case "RMZ":
                    // Characters 5 and 6 are read as a two-digit count, e.g. "08" gives 8, and
                    // "AA" gives 16. Any other non-digit pair throws FormatException, which is not
                    // caught here.
                    string Z5Z6 = ModelNumber[5].ToString() + ModelNumber[6].ToString();
                    if (Z5Z6 == "AA") return 16;
                    return Convert.ToByte(Z5Z6);

                case "RMF":
                    // One character at position 5 is the count; "A" gives 0.
                    string Z5 = ModelNumber[5].ToString();

                    if (Z5 == "A") return 0;
                    return Convert.ToByte(Z5);

                case "RMU":
                case "RMH":
                case "RMS":
                    // These families always give 16, but index 5 is still read, so a shorter model
                    // number throws.
                    string A6 = ModelNumber[5].ToString();
                    return 16;

                case "RMC":
                case "RME":
                case "RMG":
                    string B6 = ModelNumber[5].ToString();
                    return 4;

                case "RMB":
                    string C6 = ModelNumber[5].ToString();
                    return 0;


                case "RMA":

                    return 0;

                // The remaining prefixes map to fixed counts, matched case-sensitively, so "PMx"
                // and "STx" need a literal lowercase x.
                case "PED":
                    return 1;

                case "PGL":
                    return 2;

                case "BRK":
                case "RMT":
                    return 6;

                case "PMx":
                    return 1;

                case "STx":
                    return 1;

                default:
                    break;
            }

            return 0;
        }
    }


    //#######################################################################
    //#######################################################################
    //#######################################################################
    public class SimpleCmiPoint
    {
        /// <summary>
        /// Plain triple; ComplexValue keeps one as its CMI view and copies it field by field.
        /// </summary>
        public byte Class;
        public byte Member;
        public byte Instance;
    }


    //#######################################################################
    //#######################################################################
    //#######################################################################
    public class CmiPoint
    {
        public byte Class;
        public byte Member;  
        public byte Instance;  
        /// <summary>
        /// Type code; LoadViaCmiPoint uses it to choose which of the value fields below to read.
        /// </summary>
        public byte DataType;

        public float FloatValue;
        public byte ByteValue;
        public int IntValue;
        public UInt16 UInt16Value;
        public Int16 Int16Value;
        public UInt32 UInt32Value;
        public Int32 Int32Value;
        public string StringValue;
        public Talvevan.EZZone.Watbus.Cmi CmiValue;

        /// <summary>
        /// Same list type that LoadEnumListFromWatbus takes.
        /// </summary>
        public List<int> EnumList;

        public CmiPoint()
	    {
            // Every constructor creates the list, so EnumList is never null after construction.
            EnumList = new List<int>();
		}

        public CmiPoint( byte c, byte m, byte i)
	    {
            EnumList = new List<int>();

            Class = c;
            Member = m;
            Instance = i;

		}

        /// <summary>
        /// DataType stays 0 here, so passing this point to LoadViaCmiPoint sets DataType to "NONE"
        /// and leaves the stored value unchanged, without reading FloatValue.
        /// </summary>
        public CmiPoint( byte c, byte m, byte i, float v)
        {
            EnumList = new List<int>();

            Class = c;
            Member = m;
            Instance = i;
            FloatValue = v;

        }
    }
}
