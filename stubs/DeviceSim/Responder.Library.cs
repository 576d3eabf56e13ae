// DeviceSim is a stand-in for a real temperature controller. This file answers the frames of
// the link library's (003) other calls: Version (0x01), the UI menu tree (0x0D), lists (0x0F),
// file writes (0x10) and consumer data (0x17), laid out the way WatbusConnection parses them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Talvevan.EZZone.Watbus;

namespace DeviceSim
{
    public partial class Responder
    {
        private void HandleLibraryFrame(byte[] frame, List<byte> reply)
        {
            switch (frame[1])
            {
                case 0x01:
                    // options in the request; reply: major, minor, options
                    if (data.Version == null)
                    {
                        throw new SimException(SimException.UnknownFunction, "no version in the data file");
                    }
                    reply.AddRange(new byte[] { (byte)data.Version[0], (byte)data.Version[1], frame[2] });
                    break;
                case 0x0D:
                    UiFrame(frame, reply);
                    break;
                case 0x0F:
                    // list id; reply: list id, FlexList, count of values, then each value
                    Tuple<DataRepresentation, List<long>> list;
                    if (!data.Lists.TryGetValue(frame[2], out list))
                    {
                        throw new SimException(SimException.UnknownAddress, "no list " + frame[2]);
                    }
                    reply.AddRange(new byte[] { frame[2], (byte)DataRepresentation.FlexList, (byte)list.Item2.Count });
                    foreach (long value in list.Item2)
                    {
                        Encode(reply, list.Item1, value);
                    }
                    break;
                case 0x10:
                    WriteFile(frame, reply);
                    break;
                case 0x17:
                    ConsumerData(frame, reply);
                    break;
            }
        }

        /// <summary>
        /// Sub-function 3. Request: file instance, bank, 16-bit offset and length, the file name
        /// as a string value, then the bytes. The bytes are kept at their offset; the reply echoes
        /// everything up to the end of the name.
        /// </summary>
        private void WriteFile(byte[] frame, List<byte> reply)
        {
            if (frame[2] != 3)
            {
                throw new SimException(SimException.UnknownFunction, "file sub-function " + frame[2]);
            }
            int position = 5;
            int offset = (int)ReadBigEndian(frame, ref position, 2);
            int length = (int)ReadBigEndian(frame, ref position, 2);
            DataRepresentation representation;
            string name = (string)DecodeValue(frame, ref position, out representation);
            if (representation != DataRepresentation.NullTerminatedString || position + length > frame.Length)
            {
                throw new SimException(SimException.BadRequest, "bad file write");
            }
            Tuple<int, int> key = Tuple.Create((int)frame[3], (int)frame[4]);
            byte[] file;
            data.Files.TryGetValue(key, out file);
            file = file ?? new byte[0];
            if (file.Length < offset + length)
            {
                Array.Resize(ref file, offset + length);
            }
            Array.Copy(frame, position, file, offset, length);
            data.Files[key] = file;
            Console.WriteLine("DeviceSim: file " + name + " (instance " + key.Item1 + ", bank " + key.Item2 + ") now " + file.Length + " bytes");
            reply.AddRange(frame.Skip(2).Take(position - 2));
        }

        /// <summary>
        /// Sub-function 8: the pages of an interface set; 9: the menus of a page; 6: the elements
        /// of one instance of a menu, as parameter references.
        /// </summary>
        private void UiFrame(byte[] frame, List<byte> reply)
        {
            int set = frame[3];
            switch (frame[2])
            {
                case 0x08:
                    List<UiPage> pages = data.Pages.Where(p => p.InterfaceSet == set).ToList();
                    reply.AddRange(new byte[] { 0x08, (byte)set, (byte)pages.Count });
                    foreach (UiPage page in pages)
                    {
                        reply.Add((byte)page.PageId);
                        AddBigEndian(reply, page.NameId, 2);
                        reply.Add((byte)page.Security);
                    }
                    break;
                case 0x09:
                    List<UiMenu> menus = data.Menus.Where(m => m.InterfaceSet == set && m.PageId == frame[4]).ToList();
                    reply.AddRange(new byte[] { 0x09, (byte)set, frame[4], (byte)menus.Count });
                    foreach (UiMenu menu in menus)
                    {
                        reply.Add((byte)menu.MenuId);
                        AddBigEndian(reply, menu.NameId, 2);
                        reply.Add((byte)menu.Security);
                        reply.Add(menu.IsRange ? (byte)0xFF : (byte)menu.Instances.Count);
                        reply.AddRange(menu.Instances.Select(i => (byte)i));
                    }
                    break;
                case 0x06:
                    UiMenu shown = data.Menus.FirstOrDefault(m => m.InterfaceSet == set && m.MenuId == frame[4]);
                    int instance = frame[5];
                    if (shown == null || !(shown.IsRange ? instance >= shown.Instances[0] && instance <= shown.Instances[1] : shown.Instances.Contains(instance)))
                    {
                        throw new SimException(SimException.UnknownAddress, "no menu " + frame[4] + " instance " + instance);
                    }
                    reply.AddRange(frame.Skip(2).Take(4));
                    reply.Add((byte)shown.Elements.Count);
                    foreach (Tuple<int, int> element in shown.Elements)
                    {
                        reply.AddRange(new byte[] { (byte)DataRepresentation.ParameterReference, (byte)element.Item1, (byte)element.Item2, (byte)instance });
                    }
                    break;
                default:
                    throw new SimException(SimException.UnknownFunction, "UI sub-function " + frame[2]);
            }
        }

        /// <summary>
        /// Request: sub-function 1, function block, starting instance. Reply: the block, the count
        /// of its instances from there on, then per instance its number, the count of consumers
        /// and each consumer's id, 16-bit source enumeration, source instance and source zone.
        /// </summary>
        private void ConsumerData(byte[] frame, List<byte> reply)
        {
            if (frame[2] != 1)
            {
                throw new SimException(SimException.UnknownFunction, "consumer sub-function " + frame[2]);
            }
            List<KeyValuePair<Tuple<int, int>, List<long[]>>> instances = data.Consumers.Where(c => c.Key.Item1 == frame[3] && c.Key.Item2 >= frame[4]).ToList();
            reply.AddRange(new byte[] { 1, frame[3], (byte)instances.Count });
            foreach (KeyValuePair<Tuple<int, int>, List<long[]>> instance in instances)
            {
                reply.Add((byte)instance.Key.Item2);
                reply.Add((byte)instance.Value.Count);
                foreach (long[] consumer in instance.Value)
                {
                    reply.Add((byte)consumer[0]);
                    AddBigEndian(reply, consumer[1], 2);
                    reply.Add((byte)consumer[2]);
                    reply.Add((byte)consumer[3]);
                }
            }
        }
    }
}
