// DeviceSim is a stand-in for a real temperature controller. This file is its Modbus TCP end:
// function codes 3 (read holding registers) and 16 (write multiple registers) on port 502 of its
// address, its registers mapped onto the members of the bus's devices by the register map
// ModbusTCP.csv (columns Register, Zone, Class, Member, Instance; the file the Dashboard ships in
// ModbusTCP/). Each mapped member takes two registers from its own: a FloatingPoint member its
// low word first, a 32-bit integer its high word first, any other member its value in the first
// register and 0 in the second. A register no member maps, or a member the device at that zone
// lacks, reads 0; a read or write that reaches no member at all gets exception 2, a value a
// member refuses exception 3, a write to a read-only member exception 4.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Talvevan.EZZone.Watbus;

namespace DeviceSim
{
    public partial class Bus
    {
        private const int cMODBUS_PORT = 502;

        // register -> zone, class, member, instance
        private Dictionary<int, int[]> registerMap = new Dictionary<int, int[]>();

        /// <summary>
        /// Reads the register map and answers Modbus TCP on port 502 of the address; without the
        /// map, or when the port cannot be had, only the Watbus end runs.
        /// </summary>
        public void StartModbus(IPAddress address, string mapPath)
        {
            if (!File.Exists(mapPath))
            {
                return;
            }
            string[] lines = File.ReadAllLines(mapPath);
            List<string> heading = lines[0].Split(',').Select(x => x.Trim()).ToList();
            int[] columns = new[] { "Register", "Zone", "Class", "Member", "Instance" }.Select(x => heading.IndexOf(x)).ToArray();
            foreach (string line in lines.Skip(1).Where(l => l.Trim().Length > 0))
            {
                string[] fields = line.Split(',');
                int[] values = columns.Select(c => (int)DeviceData.ParseNumber(fields[c].Trim())).ToArray();
                registerMap[values[0]] = values.Skip(1).ToArray();
            }
            TcpListener listener = new TcpListener(address, cMODBUS_PORT);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                Console.WriteLine("DeviceSim: no Modbus TCP on " + address + ":" + cMODBUS_PORT + " (" + ex.Message + ")");
                return;
            }
            Console.WriteLine("DeviceSim: Modbus TCP on " + address + ":" + cMODBUS_PORT + ", " + registerMap.Count + " members mapped");
            Thread accept = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Thread serve = new Thread(() => ServeModbus(client));
                    serve.IsBackground = true;
                    serve.Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();
        }

        private void ServeModbus(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte[] header = new byte[7];
                while (ReadFully(stream, header, 7))
                {
                    // transaction id, protocol id, length (unit id and PDU), unit id
                    byte[] pdu = new byte[Math.Max(0, (header[4] << 8) + header[5] - 1)];
                    if (!ReadFully(stream, pdu, pdu.Length))
                    {
                        return;
                    }
                    List<byte> reply;
                    lock (this)
                    {
                        reply = ModbusReply(pdu);
                    }
                    List<byte> frame = header.Take(4).ToList();
                    frame.Add((byte)((reply.Count + 1) >> 8));
                    frame.Add((byte)(reply.Count + 1));
                    frame.Add(header[6]);
                    frame.AddRange(reply);
                    stream.Write(frame.ToArray(), 0, frame.Count);
                }
            }
        }

        private static bool ReadFully(NetworkStream stream, byte[] buffer, int count)
        {
            try
            {
                for (int done = 0; done < count; )
                {
                    int read = stream.Read(buffer, done, count - done);
                    if (read == 0)
                    {
                        return false;
                    }
                    done += read;
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// The reply PDU (function code and data) to one request PDU.
        /// </summary>
        private List<byte> ModbusReply(byte[] pdu)
        {
            byte function = pdu.Length > 0 ? pdu[0] : (byte)0;
            try
            {
                if (pdu.Length < 5 || (function != 3 && function != 16))
                {
                    throw new SimException(SimException.UnknownFunction, "Modbus function " + function);
                }
                int start = (pdu[1] << 8) + pdu[2];
                int count = (pdu[3] << 8) + pdu[4];
                if (count < 1 || count > (function == 3 ? 125 : 123) || (function == 16 && pdu.Length < 6 + 2 * count))
                {
                    throw new SimException(SimException.BadRequest, "register count " + count);
                }
                if (!Enumerable.Range(start - 1, count + 1).Any(r => registerMap.ContainsKey(r)))
                {
                    throw new SimException(SimException.UnknownAddress, "no member at registers " + start + "+" + count);
                }
                List<byte> reply = new List<byte> { function };
                if (function == 3)
                {
                    reply.Add((byte)(2 * count));
                    for (int register = start; register < start + count; register++)
                    {
                        int word = ReadRegister(register);
                        reply.Add((byte)(word >> 8));
                        reply.Add((byte)word);
                    }
                }
                else
                {
                    ushort[] words = Enumerable.Range(0, count).Select(i => (ushort)((pdu[6 + 2 * i] << 8) + pdu[7 + 2 * i])).ToArray();
                    WriteRegisters(start, words);
                    reply.AddRange(pdu.Skip(1).Take(4));
                }
                return reply;
            }
            catch (SimException ex)
            {
                return new List<byte> { (byte)(function | 0x80), ex.Code };
            }
        }

        /// <summary>
        /// The member a register maps onto, on the device at its zone, or null.
        /// </summary>
        private Member MappedMember(int register, out int instance)
        {
            int[] zcmi;
            instance = 0;
            if (!registerMap.TryGetValue(register, out zcmi))
            {
                return null;
            }
            DeviceData device = devices.FirstOrDefault(d => d.Zone == zcmi[0]);
            try
            {
                instance = zcmi[3];
                return device == null ? null : device.GetMember(zcmi[1], zcmi[2], zcmi[3]);
            }
            catch (SimException)
            {
                return null;
            }
        }

        private int ReadRegister(int register)
        {
            int instance;
            Member member = MappedMember(register, out instance);
            if (member != null)
            {
                return ModbusWords(member, member.Values[instance - 1])[0];
            }
            member = MappedMember(register - 1, out instance);
            return member == null ? 0 : ModbusWords(member, member.Values[instance - 1])[1];
        }

        private static int[] ModbusWords(Member member, object value)
        {
            switch (member.Representation)
            {
                case DataRepresentation.FloatingPoint:
                    int bits = BitConverter.ToInt32(BitConverter.GetBytes((float)value), 0);
                    return new[] { bits & 0xFFFF, (bits >> 16) & 0xFFFF };
                case DataRepresentation.Unsigned32Bit:
                case DataRepresentation.Signed32Bit:
                    return new[] { (int)(((long)value >> 16) & 0xFFFF), (int)((long)value & 0xFFFF) };
                default:
                    return value is long ? new[] { (int)((long)value & 0xFFFF), 0 } : new[] { 0, 0 };
            }
        }

        /// <summary>
        /// Writes each member whose first register the write holds; a member given only its first
        /// register takes it as its whole value (a float needs both).
        /// </summary>
        private void WriteRegisters(int start, ushort[] words)
        {
            bool written = false;
            for (int register = start; register < start + words.Length; register++)
            {
                int instance;
                Member member = MappedMember(register, out instance);
                if (member == null)
                {
                    continue;
                }
                bool pair = register + 1 < start + words.Length;
                ushort first = words[register - start];
                ushort second = pair ? words[register - start + 1] : (ushort)0;
                object value;
                switch (member.Representation)
                {
                    case DataRepresentation.FloatingPoint:
                        if (!pair)
                        {
                            throw new SimException(SimException.BadRequest, "a float takes two registers");
                        }
                        value = BitConverter.ToSingle(BitConverter.GetBytes(first | (second << 16)), 0);
                        break;
                    case DataRepresentation.Unsigned32Bit:
                        value = pair ? ((long)first << 16) | second : (long)first;
                        break;
                    case DataRepresentation.Signed32Bit:
                        value = pair ? (long)(int)(((uint)first << 16) | second) : (long)first;
                        break;
                    case DataRepresentation.Signed8Bit:
                    case DataRepresentation.Signed16Bit:
                        value = (long)(short)first;
                        break;
                    case DataRepresentation.NullTerminatedString:
                    case DataRepresentation.ParameterReference:
                    case DataRepresentation.ListOfBytes:
                    case DataRepresentation.ListOfInts:
                    case DataRepresentation.Enumeration16List:
                        throw new SimException(SimException.BadRequest, member.Name + " is not held in registers");
                    default:
                        value = (long)first;
                        break;
                }
                if (!member.Writable)
                {
                    throw new SimException(SimException.ReadOnly, member.Name + " is read-only");
                }
                if (!member.Accepts(value))
                {
                    throw new SimException(SimException.BadRequest, member.Name + " refuses " + value);
                }
                member.Values[instance - 1] = value;
                written = true;
            }
            if (!written)
            {
                throw new SimException(SimException.UnknownAddress, "no member starts at registers " + start + "+" + words.Length);
            }
        }
    }
}
