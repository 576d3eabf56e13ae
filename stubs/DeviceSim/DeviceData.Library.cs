// DeviceSim is a stand-in for a real temperature controller. This file holds the rest of what
// the simulated controller reports to the link library (003): its zone, its version, its lists,
// its menu tree, its consumer data and the files written to it. DeviceSim.txt describes the data
// file lines that give them.
using System;
using System.Collections.Generic;
using System.Linq;
using Talvevan.EZZone.Watbus;

namespace DeviceSim
{
    public class UiPage
    {
        public int InterfaceSet;
        public int PageId;
        public int NameId;
        public int Security;
    }

    public class UiMenu
    {
        public int InterfaceSet;
        public int PageId;
        public int MenuId;
        public int NameId;
        public int Security;
        // "LOW-HIGH" goes on the wire as a range, anything else as the list of instances
        public bool IsRange;
        public List<long> Instances;
        // class and member of each element; the instance is the menu instance asked for
        public List<Tuple<int, int>> Elements = new List<Tuple<int, int>>();
    }

    public partial class DeviceData
    {
        public int Zone = 1;
        public int[] Version;
        public SortedDictionary<int, Tuple<DataRepresentation, List<long>>> Lists = new SortedDictionary<int, Tuple<DataRepresentation, List<long>>>();
        public List<UiPage> Pages = new List<UiPage>();
        public List<UiMenu> Menus = new List<UiMenu>();
        // function block and instance -> id, source enumeration, source instance and zone of each consumer
        public SortedDictionary<Tuple<int, int>, List<long[]>> Consumers = new SortedDictionary<Tuple<int, int>, List<long[]>>();
        // file instance and bank -> contents; written by WriteFile, kept in memory only
        public Dictionary<Tuple<int, int>, byte[]> Files = new Dictionary<Tuple<int, int>, byte[]>();
        // class and members streamed to a UDP subscriber (Stream.cs), every instance of each
        public List<Tuple<int, List<long>>> Streams = new List<Tuple<int, List<long>>>();

        /// <summary>
        /// Reads a version, list, page, menu, element or consumer line; false for any other kind.
        /// </summary>
        private bool ReadLibraryLine(string kind, string line)
        {
            string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            Func<int, int> number = i => (int)ParseNumber(fields[i]);
            switch (kind)
            {
                case "zone":
                    Zone = number(1);
                    return true;
                case "version":
                    Version = new int[] { number(1), number(2) };
                    return true;
                case "list":
                    DataRepresentation representation = (DataRepresentation)Enum.Parse(typeof(DataRepresentation), fields[2]);
                    Lists.Add(number(1), Tuple.Create(representation, ParseList(fields[3])));
                    return true;
                case "page":
                    Pages.Add(new UiPage { InterfaceSet = number(1), PageId = number(2), NameId = number(3), Security = number(4) });
                    return true;
                case "menu":
                    UiMenu menu = new UiMenu { InterfaceSet = number(1), PageId = number(2), MenuId = number(3), NameId = number(4), Security = number(5) };
                    string[] range = fields[6].Split('-');
                    menu.IsRange = range.Length == 2;
                    menu.Instances = menu.IsRange ? new List<long> { ParseNumber(range[0]), ParseNumber(range[1]) } : ParseList(fields[6]);
                    Menus.Add(menu);
                    return true;
                case "element":
                    Menus.First(m => m.InterfaceSet == number(1) && m.MenuId == number(2)).Elements.Add(Tuple.Create(number(3), number(4)));
                    return true;
                case "consumer":
                    Tuple<int, int> key = Tuple.Create(number(1), number(2));
                    if (!Consumers.ContainsKey(key))
                    {
                        Consumers.Add(key, new List<long[]>());
                    }
                    if (fields.Length > 3)
                    {
                        Consumers[key].Add(fields[3].Split('/').Select(ParseNumber).ToArray());
                    }
                    return true;
                case "stream":
                    Streams.Add(Tuple.Create(number(1), ParseList(fields[2])));
                    return true;
                default:
                    return false;
            }
        }
    }
}
