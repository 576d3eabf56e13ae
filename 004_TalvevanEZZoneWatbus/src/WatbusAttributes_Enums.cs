namespace Talvevan.EZZone.Watbus
{
    /// <summary>
    /// Representation of this member - i.e. how do we interpret the value
    /// </summary>
    public enum DataRepresentation
    {
        /// <summary>
        /// No representation known, or one that is not supported
        /// </summary>
        Unsupported = 0,
        /// <summary>
        /// A value from 0 - 255
        /// </summary>
        Unsigned8Bit = 1,
        /// <summary>
        /// A value from -128 to 127
        /// </summary>
        Signed8Bit = 2,
        /// <summary>
        /// A value from 0 - 65,535
        /// </summary>
        Unsigned16Bit = 3,
        /// <summary>
        /// A value from -32,768 to 32,767
        /// </summary>
        Signed16Bit = 4,
        /// <summary>
        /// Always 4 bytes
        /// </summary>
        Unsigned32Bit = 5,
        /// <summary>
        /// Always 4 bytes
        /// </summary>
        Signed32Bit = 6,
        /// <summary>
        /// A value encoded as a number and presented as a text string
        /// </summary>
        EnumeratedList = 7,
        /// <summary>
        /// Always 4 bytes
		/// </summary>
		FloatingPoint = 8,
        /// <summary>
		/// This is an ASCII string terminated with a byte of zero
        /// </summary>
        NullTerminatedString = 9,
        /// <summary>
        /// The representation is a list of bytes
        /// </summary>
        ListOfBytes = 10,
        /// <summary>
        /// A numeric value, but intended to be an event notification
        /// </summary>
        Event = 11,
        /// <summary>
        /// An int32 composed of one byte class and two bytes instance
        /// </summary>
        ParameterReference = 12,
        /// <summary>
        /// AKA an "invoke"; value is an int8
        /// </summary>
        Action = 13,
        /// <summary>
        /// A sequential list of numbers (e.g. 1,2,3,4)
        /// </summary>
        IndicatorList = 14,
        /// <summary>
        /// like enumerated list - but encoded differently
        /// </summary>
        WideEnumerationList = 15,
        /// <summary>
        /// The names below carry no comments here, so their encoding is left to the code that
        /// parses them.
        /// </summary>
        FlexList = 16,
        /// <summary>
        /// Used for files and internal debug - it's the same as printable ASCII but 
        /// allows 0xD, 0xA, FF and HT characters.
        /// </summary>
        Raw = 17,
        RawShort = 18,
        NullTerminatedUTF16String = 19,
        ListOfInts = 20,
        /// <summary>
        /// A name id: two bytes, like Unsigned16Bit
        /// </summary>
        Deprecated_NAMEID = 21,
        /// <summary>
        /// A reference into non-volatile memory: four bytes, like Unsigned32Bit
        /// </summary>
        NonVolatileReference = 22,
        /// <summary>
        /// A list of four-byte values after a one-byte count
        /// </summary>
        Enumeration16List = 23,
        /// <summary>
        /// A wide enumeration whose value is kept as a class, member and instance
        /// </summary>
        WideEnum = 24,
    }

    /// <summary>
    /// Name starts at 1 and the rest follow one by one, so Value is 10; inserting a member would
    /// shift every later number.
    /// </summary>
    public enum AttributeId
    {
        Name = 1,
        Representation,
        MaxValue,
        MinValue,
        Active,
        Access,
        EnumerationList,
        Presentation,
        Security,
        Value
    }
}
