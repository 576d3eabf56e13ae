// DeviceSim is a stand-in for a real temperature controller. This file turns one Watbus request
// frame into its reply frame, encoding values the way WatbusConnection (003) decodes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Talvevan.EZZone.Watbus;

namespace DeviceSim
{
    public partial class Responder
    {
        private const byte cFRAME_REQUEST_EXPECTING_REPLY = 1;
        private const byte cFRAME_REPLY = 2;

        /// <summary>
        /// The function codes answered, as listed by DiscoverFunctions (0x1x are the Fahrenheit
        /// variants; this controller holds no temperatures in other units, so both give the same).
        /// </summary>
        private static readonly byte[] SupportedFunctions = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x09, 0x0A, 0x0D, 0x0F, 0x10, 0x13, 0x14, 0x15, 0x17, 0x19, 0x1A, 0x1D, 0x1E };

        private DeviceData data;

        public Responder(DeviceData data)
        {
            this.data = data;
        }

        /// <summary>
        /// Handles one frame and returns the reply, or null when byte 0 asks for no reply.
        /// </summary>
        public byte[] Handle(byte[] frame)
        {
            if (frame.Length < 2)
            {
                return null;
            }
            byte function = frame[1];
            List<byte> reply = new List<byte> { cFRAME_REPLY, function };
            try
            {
                // class 20 is answered from the references of class 19 (Assemblies.cs)
                if (!HandleAssembly(function, frame, reply))
                switch (function)
                {
                    case 0x02:
                        Discover(frame, reply);
                        break;
                    case 0x03:
                    case 0x13:
                        if (frame.Length == 2)
                        {
                            break; // unsubscribe: a plain reply
                        }
                        GetValue(frame, reply);
                        break;
                    case 0x04:
                    case 0x14:
                        SetValue(frame, reply);
                        break;
                    case 0x05:
                    case 0x15:
                        GetClass(frame, reply);
                        break;
                    case 0x06:
                        ReadPoints(frame, reply);
                        break;
                    case 0x09:
                    case 0x19:
                        SetRandomValues(frame, reply);
                        break;
                    case 0x0A:
                    case 0x1A:
                        SetClass(frame, reply);
                        break;
                    case 0x1D:
                    case 0x1E:
                        GetRandomAttributes(frame, reply);
                        break;
                    case 0x01:
                    case 0x0D:
                    case 0x0F:
                    case 0x10:
                    case 0x17:
                        HandleLibraryFrame(frame, reply);
                        break;
                    default:
                        if (Bootloader.Handle(frame, reply)) break;
                        throw new SimException(SimException.UnknownFunction, "function " + function + " not supported");
                }
            }
            catch (SimException ex)
            {
                reply = ExceptionReply(function, ex.Code);
            }
            catch (Exception ex) when (ex is IndexOutOfRangeException || ex is ArgumentException || ex is InvalidCastException)
            {
                reply = ExceptionReply(function, SimException.BadRequest);
            }
            return frame[0] == cFRAME_REQUEST_EXPECTING_REPLY ? reply.ToArray() : null;
        }

        /// <summary>
        /// The exception reply: the function code with its top bit set, then the exception code.
        /// </summary>
        private static List<byte> ExceptionReply(byte function, byte code)
        {
            return new List<byte> { cFRAME_REPLY, (byte)(function | 0x80), code };
        }

        private void Discover(byte[] frame, List<byte> reply)
        {
            byte subFunction = frame[2];
            reply.Add(subFunction);
            switch (subFunction)
            {
                case 0x00:
                    break; // subscribe: a plain reply
                case 0x01:
                    reply.Add((byte)SupportedFunctions.Length);
                    reply.AddRange(SupportedFunctions);
                    break;
                case 0x02:
                    reply.Add((byte)data.Classes.Count);
                    reply.AddRange(data.Classes.Keys.Select(x => (byte)x));
                    break;
                case 0x03:
                    SimClass instancesOf = data.GetClass(frame[3]);
                    reply.Add(frame[3]);
                    reply.Add((byte)instancesOf.Instances);
                    for (int i = 1; i <= instancesOf.Instances; i++)
                    {
                        reply.Add((byte)i);
                    }
                    break;
                case 0x04:
                    SimClass membersOf = data.GetClass(frame[3]);
                    reply.Add(frame[3]);
                    reply.Add((byte)membersOf.Members.Count);
                    reply.AddRange(membersOf.Members.Keys.Select(x => (byte)x));
                    break;
                case 0x05:
                    SimClass nameOf = data.GetClass(frame[3]);
                    reply.Add(frame[3]);
                    AddBigEndian(reply, nameOf.NameId, 2);
                    break;
                case 0x06:
                    // attribute, class, member, instance
                    Member member = data.GetMember(frame[4], frame[5], frame[6]);
                    List<byte> attribute = new List<byte>();
                    EncodeAttribute(attribute, member, frame[6], (AttributeId)frame[3]);
                    reply.AddRange(frame.Skip(3).Take(4));
                    reply.AddRange(attribute);
                    break;
                default:
                    throw new SimException(SimException.UnknownFunction, "discover sub-function " + subFunction + " not supported");
            }
        }

        /// <summary>
        /// Request: read type, class, member, instance. Read type 1 gives the value, 2 gives the
        /// name, representation, access, security, active, presentation, max, min, value and, for
        /// enumerations, the list of choices.
        /// </summary>
        private void GetValue(byte[] frame, List<byte> reply)
        {
            eReadType readType = (eReadType)frame[2];
            Member member = data.GetMember(frame[3], frame[4], frame[5]);
            object value = member.Values[frame[5] - 1];
            reply.AddRange(frame.Skip(2).Take(4));
            if (readType == eReadType.eREAD_TYPE_VALUE_ONLY)
            {
                Encode(reply, member.Representation, value);
            }
            else if (readType == eReadType.eREAD_TYPE_VALUE_AND_ATTRIBUTES)
            {
                AddBigEndian(reply, member.NameId, 2);
                reply.Add((byte)member.Representation);
                reply.Add(AccessByte(member));
                reply.Add(0); // security
                reply.Add(1); // active
                reply.Add(0); // presentation
                EncodeAttribute(reply, member, frame[5], AttributeId.MaxValue);
                EncodeAttribute(reply, member, frame[5], AttributeId.MinValue);
                Encode(reply, member.Representation, value);
                if (member.IsEnumeration)
                {
                    EncodeAttribute(reply, member, frame[5], AttributeId.EnumerationList);
                }
            }
            else
            {
                throw new SimException(SimException.BadRequest, "read type " + frame[2]);
            }
        }

        /// <summary>
        /// Request: class, member, instance, value. Reply: class, member, instance, new value.
        /// </summary>
        private void SetValue(byte[] frame, List<byte> reply)
        {
            int position = 5;
            Member member = data.GetMember(frame[2], frame[3], frame[4]);
            DataRepresentation representation;
            object value = DecodeValue(frame, ref position, out representation);
            CheckWrite(member, representation, value);
            member.Values[frame[4] - 1] = value;
            reply.AddRange(frame.Skip(2).Take(3));
            Encode(reply, member.Representation, value);
        }

        /// <summary>
        /// Request: class, instance. Reply: class, instance, count, then member id and value of
        /// every member of the class.
        /// </summary>
        private void GetClass(byte[] frame, List<byte> reply)
        {
            SimClass simClass = data.GetClass(frame[2]);
            int instance = frame[3];
            if (instance < 1 || instance > simClass.Instances)
            {
                throw new SimException(SimException.UnknownAddress, "no instance " + instance);
            }
            reply.Add(frame[2]);
            reply.Add(frame[3]);
            reply.Add((byte)simClass.Members.Count);
            foreach (Member member in simClass.Members.Values)
            {
                reply.Add((byte)member.MemberId);
                Encode(reply, member.Representation, member.Values[instance - 1]);
            }
        }

        /// <summary>
        /// The point reads of the Dashboard's UDP client. Request: item, 16-bit count, then
        /// class, instance, member per point. Reply: the same header, then class, instance,
        /// member and value per point; a point the controller lacks gets representation 0xFF and
        /// no value bytes.
        /// </summary>
        private void ReadPoints(byte[] frame, List<byte> reply)
        {
            int points = Math.Max(0, (frame.Length - 5) / 3);
            reply.Add(frame[2]);
            AddBigEndian(reply, points, 2);
            for (int position = 5; position + 3 <= frame.Length; position += 3)
            {
                int classId = frame[position];
                int instance = frame[position + 1];
                int memberId = frame[position + 2];
                reply.AddRange(frame.Skip(position).Take(3));
                try
                {
                    Member member = data.GetMember(classId, memberId, instance);
                    Encode(reply, member.Representation, member.Values[instance - 1]);
                }
                catch (SimException)
                {
                    reply.Add(0xFF);
                }
            }
        }

        /// <summary>
        /// Request: count, then class, member, instance and value per member. Each member that
        /// takes its value is written. Reply: the count of members not written (the list of
        /// errors), then class, member, instance of each.
        /// </summary>
        private void SetRandomValues(byte[] frame, List<byte> reply)
        {
            int count = frame[2];
            int position = 3;
            List<byte> errors = new List<byte>();
            for (int i = 0; i < count; i++)
            {
                int classId = frame[position];
                int memberId = frame[position + 1];
                int instance = frame[position + 2];
                position += 3;
                DataRepresentation representation;
                object value = DecodeValue(frame, ref position, out representation);
                try
                {
                    Member member = data.GetMember(classId, memberId, instance);
                    CheckWrite(member, representation, value);
                    member.Values[instance - 1] = value;
                }
                catch (SimException)
                {
                    errors.AddRange(new byte[] { (byte)classId, (byte)memberId, (byte)instance });
                }
            }
            reply.Add((byte)(errors.Count / 3));
            reply.AddRange(errors);
        }

        /// <summary>
        /// Request: class, instance, count, then member id and value per member. All are checked
        /// before any is written. Reply: class, instance, count, then member id and new value
        /// per member written (the GetClass layout).
        /// </summary>
        private void SetClass(byte[] frame, List<byte> reply)
        {
            int classId = frame[2];
            int instance = frame[3];
            int count = frame[4];
            int position = 5;
            List<Tuple<Member, object>> writes = new List<Tuple<Member, object>>();
            for (int i = 0; i < count; i++)
            {
                Member member = data.GetMember(classId, frame[position++], instance);
                DataRepresentation representation;
                object value = DecodeValue(frame, ref position, out representation);
                CheckWrite(member, representation, value);
                writes.Add(Tuple.Create(member, value));
            }
            reply.AddRange(frame.Skip(2).Take(3));
            foreach (Tuple<Member, object> write in writes)
            {
                write.Item1.Values[instance - 1] = write.Item2;
                reply.Add((byte)write.Item1.MemberId);
                Encode(reply, write.Item1.Representation, write.Item2);
            }
        }

        /// <summary>
        /// Request: attribute count, attribute ids, member count, then class, member, instance per
        /// member. Reply: the same lists, each member followed by its attributes in the order
        /// asked. A member the controller lacks fails the whole request.
        /// </summary>
        private void GetRandomAttributes(byte[] frame, List<byte> reply)
        {
            int attributeCount = frame[2];
            int position = 3 + attributeCount;
            int memberCount = frame[position++];
            reply.AddRange(frame.Skip(2).Take(attributeCount + 2));
            for (int i = 0; i < memberCount; i++, position += 3)
            {
                Member member = data.GetMember(frame[position], frame[position + 1], frame[position + 2]);
                reply.AddRange(frame.Skip(position).Take(3));
                for (int a = 0; a < attributeCount; a++)
                {
                    EncodeAttribute(reply, member, frame[position + 2], (AttributeId)frame[3 + a]);
                }
            }
        }

        private static byte AccessByte(Member member)
        {
            return (byte)(member.Writable ? 1 : 2);
        }

        /// <summary>
        /// Limits go out in the member's representation when it is a plain number, else as
        /// Unsigned32Bit, since 003 reads max/min only as plain numbers.
        /// </summary>
        private static void EncodeLimit(List<byte> output, Member member, double limit)
        {
            switch (member.Representation)
            {
                case DataRepresentation.FloatingPoint:
                    Encode(output, DataRepresentation.FloatingPoint, (float)limit);
                    break;
                case DataRepresentation.Unsigned8Bit:
                case DataRepresentation.Signed8Bit:
                case DataRepresentation.Unsigned16Bit:
                case DataRepresentation.Signed16Bit:
                case DataRepresentation.Unsigned32Bit:
                case DataRepresentation.Signed32Bit:
                    Encode(output, member.Representation, (long)limit);
                    break;
                default:
                    Encode(output, DataRepresentation.Unsigned32Bit, (long)limit);
                    break;
            }
        }

        private static void EncodeAttribute(List<byte> output, Member member, int instance, AttributeId attribute)
        {
            switch (attribute)
            {
                case AttributeId.Name:
                    AddBigEndian(output, member.NameId, 2);
                    break;
                case AttributeId.Representation:
                    output.Add((byte)member.Representation);
                    break;
                case AttributeId.MaxValue:
                    EncodeLimit(output, member, member.Max);
                    break;
                case AttributeId.MinValue:
                    EncodeLimit(output, member, member.Min);
                    break;
                case AttributeId.Active:
                    output.Add(1);
                    break;
                case AttributeId.Access:
                    output.Add(AccessByte(member));
                    break;
                case AttributeId.EnumerationList:
                    if (!member.IsEnumeration)
                    {
                        output.Add(0); // no list
                        break;
                    }
                    output.Add((byte)member.Representation);
                    output.Add((byte)member.Choices.Count);
                    foreach (long choice in member.Choices)
                    {
                        AddBigEndian(output, choice, member.Representation == DataRepresentation.EnumeratedList ? 1 : 2);
                    }
                    break;
                case AttributeId.Presentation:
                case AttributeId.Security:
                    output.Add(0);
                    break;
                case AttributeId.Value:
                    Encode(output, member.Representation, member.Values[instance - 1]);
                    break;
                default:
                    throw new SimException(SimException.BadRequest, "attribute " + (int)attribute);
            }
        }

        private static void AddBigEndian(List<byte> output, long value, int size)
        {
            for (int shift = (size - 1) * 8; shift >= 0; shift -= 8)
            {
                output.Add((byte)(value >> shift));
            }
        }

        private static long ReadBigEndian(byte[] frame, ref int position, int size)
        {
            long value = 0;
            for (int i = 0; i < size; i++)
            {
                value = (value << 8) | frame[position++];
            }
            return value;
        }

        /// <summary>
        /// Writes the representation byte, then the value as 003's DecodeMemberValue reads it.
        /// </summary>
        private static void Encode(List<byte> output, DataRepresentation representation, object value)
        {
            output.Add((byte)representation);
            switch (representation)
            {
                case DataRepresentation.Unsigned8Bit:
                case DataRepresentation.Signed8Bit:
                    AddBigEndian(output, (long)value, 1);
                    break;
                case DataRepresentation.Unsigned16Bit:
                case DataRepresentation.Signed16Bit:
                case DataRepresentation.Deprecated_NAMEID:
                    AddBigEndian(output, (long)value, 2);
                    break;
                case DataRepresentation.Unsigned32Bit:
                case DataRepresentation.Signed32Bit:
                case DataRepresentation.NonVolatileReference:
                    AddBigEndian(output, (long)value, 4);
                    break;
                case DataRepresentation.FloatingPoint:
                    AddBigEndian(output, BitConverter.ToInt32(BitConverter.GetBytes((float)value), 0), 4);
                    break;
                case DataRepresentation.EnumeratedList:
                    output.Add(1);
                    AddBigEndian(output, (long)value, 1);
                    break;
                case DataRepresentation.WideEnumerationList:
                    output.Add(1);
                    AddBigEndian(output, (long)value, 2);
                    break;
                case DataRepresentation.NullTerminatedString:
                    byte[] text = Encoding.ASCII.GetBytes((string)value);
                    output.Add((byte)(text.Length + 1));
                    output.AddRange(text);
                    output.Add(0);
                    break;
                case DataRepresentation.ParameterReference:
                    Cmi cmi = (Cmi)value;
                    output.Add((byte)cmi.ClassId);
                    output.Add((byte)cmi.MemberId);
                    output.Add((byte)cmi.InstanceId);
                    break;
                case DataRepresentation.ListOfBytes:
                case DataRepresentation.ListOfInts:
                case DataRepresentation.Enumeration16List:
                    List<long> items = (List<long>)value;
                    int size = representation == DataRepresentation.ListOfBytes ? 1 : representation == DataRepresentation.ListOfInts ? 2 : 4;
                    output.Add((byte)items.Count);
                    foreach (long item in items)
                    {
                        AddBigEndian(output, item, size);
                    }
                    break;
                default:
                    throw new SimException(SimException.BadRequest, "representation " + representation);
            }
        }

        /// <summary>
        /// Reads a representation byte and value as 003's SetValue/SetRandomValues/SetClass write
        /// them.
        /// </summary>
        private static object DecodeValue(byte[] frame, ref int position, out DataRepresentation representation)
        {
            representation = (DataRepresentation)frame[position++];
            object value;
            switch (representation)
            {
                case DataRepresentation.Unsigned8Bit:
                    value = ReadBigEndian(frame, ref position, 1);
                    break;
                case DataRepresentation.Signed8Bit:
                    value = (long)(sbyte)ReadBigEndian(frame, ref position, 1);
                    break;
                case DataRepresentation.Unsigned16Bit:
                case DataRepresentation.Deprecated_NAMEID:
                    value = ReadBigEndian(frame, ref position, 2);
                    break;
                case DataRepresentation.Signed16Bit:
                    value = (long)(short)ReadBigEndian(frame, ref position, 2);
                    break;
                case DataRepresentation.Unsigned32Bit:
                case DataRepresentation.NonVolatileReference:
                    value = ReadBigEndian(frame, ref position, 4);
                    break;
                case DataRepresentation.Signed32Bit:
                    value = (long)(int)ReadBigEndian(frame, ref position, 4);
                    break;
                case DataRepresentation.FloatingPoint:
                    value = BitConverter.ToSingle(BitConverter.GetBytes((int)ReadBigEndian(frame, ref position, 4)), 0);
                    break;
                case DataRepresentation.EnumeratedList:
                case DataRepresentation.WideEnumerationList:
                    int choices = frame[position++];
                    int width = representation == DataRepresentation.EnumeratedList ? 1 : 2;
                    if (choices < 1)
                    {
                        throw new SimException(SimException.BadRequest, "enumeration without a value");
                    }
                    value = ReadBigEndian(frame, ref position, width);
                    position += (choices - 1) * width;
                    break;
                case DataRepresentation.NullTerminatedString:
                    int length = frame[position++];
                    if (length < 1 || frame[position + length - 1] != 0)
                    {
                        throw new SimException(SimException.BadRequest, "string not terminated");
                    }
                    value = Encoding.ASCII.GetString(frame, position, length - 1);
                    position += length;
                    break;
                case DataRepresentation.ParameterReference:
                    value = new Cmi(frame[position], frame[position + 1], frame[position + 2]);
                    position += 3;
                    break;
                case DataRepresentation.ListOfBytes:
                case DataRepresentation.ListOfInts:
                case DataRepresentation.Enumeration16List:
                    int count = frame[position++];
                    int itemSize = representation == DataRepresentation.ListOfBytes ? 1 : representation == DataRepresentation.ListOfInts ? 2 : 4;
                    List<long> items = new List<long>();
                    for (int i = 0; i < count; i++)
                    {
                        items.Add(ReadBigEndian(frame, ref position, itemSize));
                    }
                    value = items;
                    break;
                default:
                    throw new SimException(SimException.BadRequest, "representation " + representation);
            }
            if (position > frame.Length)
            {
                throw new IndexOutOfRangeException("frame too short");
            }
            return value;
        }

        /// <summary>
        /// Exception 4 if the member is read-only, 3 if it does not take this value.
        /// </summary>
        private static void CheckWrite(Member member, DataRepresentation representation, object value)
        {
            if (!member.Writable)
            {
                throw new SimException(SimException.ReadOnly, member.Name + " is read-only");
            }
            if (representation != member.Representation || !member.Accepts(value))
            {
                throw new SimException(SimException.BadRequest, "value not accepted by " + member.Name);
            }
        }
    }
}
