/*
 * Converts between the host's byte order and big-endian byte arrays for the integer, float and
 * double types. Bytes are reversed only when BitConverter reports a little-endian host, so on a
 * big-endian host each method passes the bytes through BitConverter unchanged. NativeToBigEndian
 * returns a new array. The BigEndianToNative overloads reverse the bytes in place inside the
 * caller's buffer before reading them, and the Index overloads return the number of bytes consumed
 * so a parser can step through a frame.
 */
using System;
using System.Linq;
using System.Text;

namespace Talvevan.Utility
{
    static class ByteOrder
    {
        /// <summary>
        /// One-byte values need no reordering; the sbyte keeps its bit pattern, so -1 becomes 0xFF.
        /// </summary>
        public static byte[] NativeToBigEndian(sbyte Value)
        {
            byte[] ByteArray = new byte[sizeof(sbyte)];

            ByteArray[0] = (byte)Value;

            return ByteArray;
        }

        public static byte[] NativeToBigEndian(byte Value)
        {
            byte[] ByteArray = new byte[sizeof(byte)];

            ByteArray[0] = Value;

            return ByteArray;
        }

        /// <summary>
        /// Two-byte values come out high byte first, so 0x1234 becomes {12, 34}.
        /// </summary>
        public static byte[] NativeToBigEndian(Int16 Value)
        {
            byte[] ByteArray = BitConverter.GetBytes(Value);
            ReverseOrder(ByteArray);
            return ByteArray;
        }

        public static byte[] NativeToBigEndian(UInt16 Value)
        {
            byte[] ByteArray = BitConverter.GetBytes(Value);
            ReverseOrder(ByteArray);
            return ByteArray;
        }

        /// <summary>
        /// On a little-endian host, 0x01020304 gives GetBytes {04, 03, 02, 01}, which is reversed
        /// to {01, 02, 03, 04}.
        /// </summary>
        public static byte[] NativeToBigEndian(Int32 Value)
        {
            byte[] ByteArray = BitConverter.GetBytes(Value);
            ReverseOrder(ByteArray);
            return ByteArray;
        }

        public static byte[] NativeToBigEndian(UInt32 Value)
        {
            byte[] ByteArray = BitConverter.GetBytes(Value);
            ReverseOrder(ByteArray);
            return ByteArray;
        }

        public static byte[] NativeToBigEndian(Int64 Value)
        {
            byte[] ByteArray = BitConverter.GetBytes(Value);
            ReverseOrder(ByteArray);
            return ByteArray;
        }

        public static byte[] NativeToBigEndian(UInt64 Value)
        {
            byte[] ByteArray = BitConverter.GetBytes(Value);
            ReverseOrder(ByteArray);
            return ByteArray;
        }

        /// <summary>
        /// Floats are reordered as their raw IEEE 754 bytes, the same way as the integers.
        /// </summary>
        public static byte[] NativeToBigEndian(Single Value)
        {
            byte[] ByteArray = BitConverter.GetBytes(Value);
            ReverseOrder(ByteArray);
            return ByteArray;
        }

        public static byte[] NativeToBigEndian(Double Value)
        {
            byte[] ByteArray = BitConverter.GetBytes(Value);
            ReverseOrder(ByteArray);
            return ByteArray;
        }

        /// <summary>
        /// Reversing one byte changes nothing; the call keeps the same shape as the wider
        /// overloads.
        /// </summary>
        public static int BigEndianToNative(byte[] Buffer, int Index, out sbyte Value)
        {
            ReverseOrder(Buffer, Index, sizeof(sbyte));
            Value = (sbyte)Buffer[Index];
            return sizeof(sbyte);
        }

        public static void BigEndianToNative(byte[] Buffer, out sbyte Value)
        {
            BigEndianToNative(Buffer, 0, out Value);
        }

        public static int BigEndianToNative(byte[] Buffer, int Index, out byte Value)
        {
            ReverseOrder(Buffer, Index, sizeof(byte));
            Value = Buffer[Index];
            return sizeof(byte);
        }

        public static void BigEndianToNative(byte[] Buffer, out byte Value)
        {
            BigEndianToNative(Buffer, 0, out Value);
        }

        /// <summary>
        /// The buffer range is left reversed after the call, so reading the same bytes a second
        /// time gives a different value.
        /// </summary>
        public static int BigEndianToNative(byte[] Buffer, int Index, out Int16 Value)
        {
            ReverseOrder(Buffer, Index, sizeof(Int16));
            Value = BitConverter.ToInt16(Buffer, Index);                                //CONVERT TO NATIVE ORDER
            return sizeof(Int16);
        }

        /// <summary>
        /// The index-less overloads read from the start of Buffer and discard the byte count.
        /// </summary>
        public static void BigEndianToNative(byte[] Buffer, out Int16 Value)
        {
            BigEndianToNative(Buffer, 0, out Value);
        }

        public static int BigEndianToNative(byte[] Buffer, int Index, out UInt16 Value)
        {
            ReverseOrder(Buffer, Index, sizeof(UInt16));
            Value = BitConverter.ToUInt16(Buffer, Index);                               //CONVERT TO NATIVE ORDER
            return sizeof(UInt16);
        }

        public static void BigEndianToNative(byte[] Buffer, out UInt16 Value)
        {
            BigEndianToNative(Buffer, 0, out Value);
        }

        /// <summary>
        /// Buffer must hold at least Index + 4 bytes or an exception is thrown. The returned 4 lets
        /// a parser advance: starting at pos 0, pos += BigEndianToNative(buf, pos, out int v)
        /// leaves pos at 4 for the next field.
        /// </summary>
        public static int BigEndianToNative(byte[] Buffer, int Index, out Int32 Value)
        {
            ReverseOrder(Buffer, Index, sizeof(Int32));
            Value = BitConverter.ToInt32(Buffer, Index);                               //CONVERT TO NATIVE ORDER
            return sizeof(Int32);
        }

        public static void BigEndianToNative(byte[] Buffer, out Int32 Value)
        {
            BigEndianToNative(Buffer, 0, out Value);
        }

        public static int BigEndianToNative(byte[] Buffer, int Index, out UInt32 Value)
        {
            ReverseOrder(Buffer, Index, sizeof(UInt32));
            Value = BitConverter.ToUInt32(Buffer, Index);                               //CONVERT TO NATIVE ORDER
            return sizeof(UInt32);
        }

        public static void BigEndianToNative(byte[] Buffer, out UInt32 Value)
        {
            BigEndianToNative(Buffer, 0, out Value);
        }

        public static int BigEndianToNative(byte[] Buffer, int Index, out Int64 Value)
        {
            ReverseOrder(Buffer, Index, sizeof(Int64));
            Value = BitConverter.ToInt64(Buffer, Index);                               //CONVERT TO NATIVE ORDER
            return sizeof(Int64);
        }

        public static void BigEndianToNative(byte[] Buffer, out Int64 Value)
        {
            BigEndianToNative(Buffer, 0, out Value);
        }

        public static int BigEndianToNative(byte[] Buffer, int Index, out UInt64 Value)
        {
            ReverseOrder(Buffer, Index, sizeof(UInt64));
            Value = BitConverter.ToUInt64(Buffer, Index);                                //CONVERT TO NATIVE ORDER
            return sizeof(UInt64);
        }

        public static void BigEndianToNative(byte[] Buffer, out UInt64 Value)
        {
            BigEndianToNative(Buffer, 0, out Value);
        }

        public static int BigEndianToNative(byte[] Buffer, int Index, out Single Value)
        {
            ReverseOrder(Buffer, Index, sizeof(Single));

            Value = BitConverter.ToSingle(Buffer, Index);                               //CONVERT TO NATIVE ORDER
            return sizeof(Single);
        }

        public static void BigEndianToNative(byte[] Buffer, out Single Value)
        {
            BigEndianToNative(Buffer, 0, out Value);
        }

        public static int BigEndianToNative(byte[] Buffer, int Index, out Double Value)
        {
            ReverseOrder(Buffer, Index, sizeof(Double));                                //CONVERT TO NATIVE ORDER
            Value = BitConverter.ToDouble(Buffer, Index);
            return sizeof(Double);
        }

        /// <summary>
        /// Unlike the other index-less overloads, this reverses the whole buffer rather than just
        /// the first eight bytes and then reads from index 0, so it expects a buffer of exactly
        /// eight bytes.
        /// </summary>
        public static void BigEndianToNative(byte[] Buffer, out Double Value)
        {
            ReverseOrder(Buffer);
            Value = BitConverter.ToDouble(Buffer, 0);
        }

        /// <summary>
        /// Whole-array reversal, used by NativeToBigEndian on the fresh GetBytes array.
        /// </summary>
        private static void ReverseOrder(byte[] Buffer)
        {
            if (BitConverter.IsLittleEndian)
                Array.Reverse(Buffer);
        }

        /// <summary>
        /// Reverses only Length bytes starting at Index, leaving the rest of the frame untouched.
        /// </summary>
        private static void ReverseOrder(byte[] Buffer, int Index, int Length)
        {
            if (BitConverter.IsLittleEndian)
                Array.Reverse(Buffer, Index, Length);
        }
    }

}
