// Example of the Watbus link library (003): opens a link at the location given (a serial port
// number such as 0 or COM0, or an Ethernet address), discovers the controllers on it and, for the
// first one, reads its version, its error list and a value, writes a value, reads a UI menu and
// changes its zone (and back), printing what comes back.
// Usage: WatbusLinkExample.exe LOCATION, run from its output folder (the serial link driver sits
// beside it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;

namespace WatbusLinkExample
{
    public static class Program
    {
        /// <summary>
        /// The device type and temperature unit that every call below uses.
        /// </summary>
        const DeviceType Controller = DeviceType.Controller;
        const eTemperatureUnits Celsius = eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS;

        /// <summary>
        /// Starts a call and waits for what its callback hands to done.
        /// </summary>
        static T Wait<T>(Action<Action<T>> start)
        {
            T result = default(T);
            ManualResetEvent done = new ManualResetEvent(false);
            // The callback may run on the link's thread. result is stored before the event is set,
            // so it is filled when WaitOne returns.
            start(r => { result = r; done.Set(); });
            // A call with no answer within 30 s ends the program's run with TimeoutException.
            if (!done.WaitOne(30000))
            {
                throw new TimeoutException("no answer");
            }
            return result;
        }

        static string Status(CallbackStatusInfo status)
        {
            // Only CompletedSuccessfully prints as ok. Any other status prints with its message.
            return status.Status == CallbackStatus.CompletedSuccessfully ? "ok" : status.Status + " (" + status.Message + ")";
        }

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: WatbusLinkExample.exe LOCATION (a serial port such as 0 or COM0, or an Ethernet address)");
                return 2;
            }
            IPAddress address;
            WatbusLocation location;
            // Text that parses as an IP address is added through AddLocation. Anything else is
            // taken as a serial port with "COM" stripped, so "COM0" and "0" both give port 0.
            if (IPAddress.TryParse(args[0], out address))
            {
                location = WatbusFactory.AddLocation(args[0], "example");
            }
            else
            {
                location = new WatbusLocation(InterfaceType.Serial, args[0].Replace("COM", ""), args[0], args[0], "");
            }
            // as gives null when the factory returns some other link type, and the next check
            // treats that as a link that did not open.
            WatbusConnection wc = WatbusFactory.GetWatbusConnection(location) as WatbusConnection;
            if (wc == null || !wc.IsOpen())
            {
                Console.WriteLine(args[0] + ": the link does not open");
                return 1;
            }
            try
            {
                return Run(wc, args[0]);
            }
            finally
            {
                // BusClosed is subscribed before Close, so a close that completes at once is not
                // missed. The wait is at most 10 s, and then the program exits anyway.
                ManualResetEvent closed = new ManualResetEvent(false);
                wc.BusClosed += (o, e) => closed.Set();
                wc.Close();
                closed.WaitOne(10000);
            }
        }

        static int Run(WatbusConnection wc, string location)
        {
            wc.DeviceNotOnBus += (o, e) => Console.WriteLine("zone " + e.zone + ": not on bus");
            Wait<object>(done =>
            {
                // The handler is added before DiscoverDevices starts, so a discovery that
                // completes immediately still releases Wait.
                wc.DiscoveryComplete += (o, e) => done(null);
                wc.DiscoverDevices(Controller, 1, 4);
            });
            if (wc.ListOfDevices.Count == 0)
            {
                Console.WriteLine(location + ": no device on the bus");
                return 1;
            }
            foreach (WatbusEventArgs device in wc.ListOfDevices)
            {
                Console.WriteLine("zone " + device.zone + ": " + device.name + ", model " + device.partNumber + ", serial " + device.serialNumber);
            }
            // The first discovered device is the one the rest of Run talks to.
            int zone = wc.ListOfDevices[0].zone;

            // Each callback packs its results into a tuple, so Wait can return them as one value.
            // options is dropped.
            var version = Wait<Tuple<byte, byte, CallbackStatusInfo>>(done => wc.Version(Controller, zone, 0, (major, minor, options, s) => done(Tuple.Create(major, minor, s))));
            Console.WriteLine("version: " + version.Item1 + "." + version.Item2 + ", " + Status(version.Item3));

            var errors = Wait<Tuple<List<ListRecord>, CallbackStatusInfo>>(done => wc.GetList(Controller, zone, eListId.eLIST_ID_ERRORS, (id, records, s) => done(Tuple.Create(records, s)), 0));
            // Cast throws InvalidCastException if any record in the error list is not an
            // ErrorListRecord.
            Console.WriteLine("error list: " + string.Join(", ", errors.Item1.Cast<ErrorListRecord>().Select(r => "message " + r.MessageId + " on instance " + r.InstanceId)) + ", " + Status(errors.Item2));

            // Reads class 0x81, instance 1, member 0x23 in Celsius. The cast selects the GetValue
            // overload that takes a GetSetValueResponse.
            var value = Wait<Tuple<WatbusAttributes, CallbackStatusInfo>>(done => wc.GetValue(Controller, zone, 0x81, 1, 0x23, Celsius, (GetSetValueResponse)((a, s) => done(Tuple.Create(a, s)))));
            Console.WriteLine("loop 1 process value: " + value.Item1.ValueAsFloat + ", " + Status(value.Item2));
            // Writes 80.5 to member 0x2D of the same class and instance, and prints the attributes
            // that the callback hands back.
            var written = Wait<Tuple<WatbusAttributes, CallbackStatusInfo>>(done => wc.SetValue(Controller, zone, 0x81, 1, 0x2D, 80.5f, Celsius, (a, s) => done(Tuple.Create(a, s))));
            Console.WriteLine("loop 1 set point written: " + written.Item1.ValueAsFloat + ", " + Status(written.Item2));

            var pages = Wait<Tuple<List<PageStructure>, CallbackStatusInfo>>(done => wc.GetUiPageInfo(Controller, zone, 0, (set, p, s) => done(Tuple.Create(p, s))));
            Console.WriteLine("UI pages: " + string.Join(", ", pages.Item1.Select(p => p.PageId + " (name " + p.NameId + ")")) + ", " + Status(pages.Item2));
            // Menus are read only when there is a page, and elements only when the first page has
            // a menu. menu.Instances[0] requires the menu to list at least one instance.
            if (pages.Item1.Count > 0)
            {
                var menus = Wait<Tuple<List<MenuStructure>, CallbackStatusInfo>>(done => wc.GetUiMenuInfo(Controller, zone, 0, pages.Item1[0].PageId, (set, page, m, s) => done(Tuple.Create(m, s))));
                Console.WriteLine("menus of page " + pages.Item1[0].PageId + ": " + string.Join(", ", menus.Item1.Select(m => m.MenuId + " (instances " + string.Join(",", m.Instances) + ")")) + ", " + Status(menus.Item2));
                if (menus.Item1.Count > 0)
                {
                    MenuStructure menu = menus.Item1[0];
                    var elements = Wait<Tuple<List<Cmi>, CallbackStatusInfo>>(done => wc.GetMenuElements(Controller, zone, 0, menu.MenuId, menu.Instances[0], (set, m, i, e, s) => done(Tuple.Create(e, s))));
                    Console.WriteLine("menu " + menu.MenuId + " instance " + menu.Instances[0] + " shows: " + string.Join(", ", elements.Item1.Select(c => c.ClassId + "/" + c.MemberId + "/" + c.InstanceId)) + ", " + Status(elements.Item2));
                }
            }

            // Moves the device to the next zone and then back, so it ends at its starting zone
            // when both changes succeed.
            ChangeZone(wc, zone, zone + 1);
            ChangeZone(wc, zone + 1, zone);
            return 0;
        }

        /// <summary>
        /// Changes the zone and prints whether the device joined the bus at the new one.
        /// </summary>
        static void ChangeZone(WatbusConnection wc, int from, int to)
        {
            // Both handlers are attached before ChangeZone is sent, and each answers only for the
            // target zone, so events for other zones are ignored. Whichever event comes first
            // supplies the text in seen.
            string seen = Wait<string>(done =>
            {
                WatbusEventHandler joined = null;
                WatbusEventHandler notOnBus = null;
                joined = (o, e) => { if (e.zone == to) done("joined the bus at zone " + to); };
                notOnBus = (o, e) => { if (e.zone == to) done("not on bus at zone " + to); };
                wc.DeviceJoinedBus += joined;
                wc.DeviceNotOnBus += notOnBus;
                wc.ChangeZone(Controller, from, to);
            });
            Console.WriteLine("zone " + from + " -> " + to + ": " + seen);
        }
    }
}
