/*
 * Holds parameter addresses as class, member and instance bytes, in a bare form and in a form that
 * also carries a data-type code, one field per possible value type, an enum list and an access
 * byte. ComplexValue.LoadViaCmiPoint reads values from these points, and EtherCatClientClass
 * builds them from CoE replies.
 */
using System;
using System.Collections.Generic;

namespace Talvevan
{
    public class SimpleCmiPoint
    {
        public byte Class;
        public byte Member;
        public byte Instance;

        public SimpleCmiPoint()
        {
        }
    }

    public class CmiPoint
    {
        public byte Class;
        public byte Member;
        public byte Instance;
        /// <summary>
        /// Selects which of the value fields below is meaningful; LoadViaCmiPoint reads only that
        /// one.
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
        public List<int> EnumList;
        public byte Access;

        /// <summary>
        /// EnumList is created by every constructor, so it is never null after construction.
        /// </summary>
        public CmiPoint()
        {
            EnumList = new List<int>();
        }

        public CmiPoint(byte c, byte m, byte i)
        {
            EnumList = new List<int>();
            Class = c;
            Member = m;
            Instance = i;
        }

        public CmiPoint(byte c, byte m, byte i, float v)
        {
            EnumList = new List<int>();            
            Class = c;
            Member = m;
            Instance = i;
            FloatValue = v;
        }
    }

}
