using System;
using System.Runtime.InteropServices;

namespace ModbusProtocol
{
    /// <summary>
    /// One 32-bit value seen as a whole (LongType) or as its two 16-bit words: UpperInt is the
    /// high word and LowerInt the low word, so UpperInt 0x1234 and LowerInt 0x5678 give
    /// 0x12345678. The words overlay the long in the host's (little-endian) byte order.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct OverLoaded
    {
        [FieldOffset(0)]
        public Int32 LongType;
        [FieldOffset(0)]
        public UInt16 LowerInt;
        [FieldOffset(2)]
        public UInt16 UpperInt;
    }
}
