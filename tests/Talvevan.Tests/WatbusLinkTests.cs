/*
 * Integration tests run the Watbus connection library against a simulated controller process and
 * check discovery, model browsing, value reads and writes, the polling engine, and error statuses.
 * DeviceSimFixture starts the simulator once for the "DeviceSim" collection, blocks until it
 * answers a UDP probe, and registers its loopback location with the factory. Each test opens a
 * link through With, turns the library's callback APIs into blocking calls with Call, and closes
 * the link by waiting for BusClosed. The tests share one simulator, so a value one test writes
 * stays visible to later tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// Starts DeviceSim (the simulated controller) from the test folder for the tests that talk
    /// to it; the serial link stand-in answers for port 0 and the controller at zone 1.
    /// </summary>
    public class DeviceSimFixture : IDisposable
    {
        /// <summary>
        /// Process handle kept so Dispose can end the simulator when the collection finishes.
        /// </summary>
        Process sim;

        public DeviceSimFixture()
        {
            // StartSim blocks until the simulator replies or the probe gives up, so the location
            // is registered only after that wait.
            sim = StartSim("127.0.0.1", 44820, "--data DeviceSim.txt");
            WatbusFactory.AddLocation("127.0.0.1", "DeviceSim");
        }

        /// <summary>
        /// Starts a DeviceSim at the address and port with the data files given, once it answers.
        /// </summary>
        internal static Process StartSim(string address, int port, string data)
        {
            // The working directory is the test assembly's folder, so the relative paths
            // DeviceSim.exe and the data file resolve there.
            Process sim = Process.Start(new ProcessStartInfo("mono", "DeviceSim.exe --address " + address + " --port " + port + " " + data)
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(typeof(DeviceSimFixture).Assembly.Location)
            });
            // WaitForDeviceSim does not throw when it gives up, so this returns the process even
            // if the simulator never answered.
            WaitForDeviceSim(IPAddress.Parse(address), port);
            return sim;
        }

        /// <summary>
        /// Waits until the DeviceSim on the given address answers a frame.
        /// </summary>
        static void WaitForDeviceSim(IPAddress address, int port)
        {
            using (UdpClient probe = new UdpClient())
            {
                // Without this timeout Receive would block forever on a silent port; with it, each
                // failed try throws SocketException and costs about 200 ms plus the 200 ms sleep,
                // so 100 tries wait about 40 seconds at most.
                probe.Client.ReceiveTimeout = 200;
                // Connecting the UDP socket fixes the remote endpoint, so Send needs no address
                // and Receive only takes datagrams from that endpoint.
                probe.Connect(address, port);
                for (int i = 0; i < 100; i++)
                {
                    try
                    {
                        // Any reply ends the wait; its content is not checked.
                        probe.Send(new byte[] { 1, 3, 1, 1, 1, 1 }, 6);
                        IPEndPoint from = null;
                        probe.Receive(ref from);
                        break;
                    }
                    catch (SocketException)
                    {
                        // A refused or timed-out probe lands here, and the loop tries again after
                        // a short pause.
                        Thread.Sleep(200);
                    }
                }
            }
        }

        public void Dispose()
        {
            sim.Kill();
        }
    }

    /// <summary>
    /// xUnit creates one DeviceSimFixture for every test class in the "DeviceSim" collection and
    /// disposes it after the last one, and tests in one collection do not run in parallel.
    /// </summary>
    [CollectionDefinition("DeviceSim")]
    public class DeviceSimCollection : ICollectionFixture<DeviceSimFixture>
    {
    }

    /// <summary>
    /// Joining the collection makes the fixture start the simulator before these tests, although
    /// the class never takes the fixture as a parameter.
    /// </summary>
    [Collection("DeviceSim")]
    public class WatbusLinkTests
    {
        const DeviceType Controller = DeviceType.Controller;
        const eTemperatureUnits Celsius = eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS;

        /// <summary>
        /// Starts a call and waits for the response that its callback hands to done.
        /// </summary>
        internal static T Call<T>(Action<Action<T>> start)
        {
            // The callback stores the result and sets the event; a callback invoked synchronously
            // inside start still works, because a ManualResetEvent stays set. For example,
            // Call<int>(done => done(5)) returns 5 at once; a callback that never runs fails the
            // test after 20 seconds with "no response".
            T result = default(T);
            ManualResetEvent done = new ManualResetEvent(false);
            start(r => { result = r; done.Set(); });
            Assert.True(done.WaitOne(20000), "no response");
            return result;
        }

        /// <summary>
        /// Opens a link of the given kind, runs the check and closes the link again.
        /// </summary>
        internal static void With(InterfaceType link, Action<WatbusConnection> check)
        {
            // With waits for the serial port list even for Ethernet links, so no test runs before
            // the serial finder has listed its port.
            WaitForSerialLocation();
            // First throws InvalidOperationException when no location of that kind is listed, and
            // With then takes whichever location comes first.
            WatbusLocation location = WatbusFactory.AvailableLocations(link).First();
            WatbusConnection wc = (WatbusConnection)WatbusFactory.GetWatbusConnection(location);
            Assert.True(wc.IsOpen());
            try
            {
                check(wc);
            }
            finally
            {
                // Closing in finally keeps an assertion failure inside check from leaving the link
                // open for the next test.
                Close(wc);
            }
        }

        // the serial link's port finder lists its ports shortly after the factory starts
        static void WaitForSerialLocation()
        {
            // Polls up to 50 times, 100 ms apart, so it waits about 5 seconds; if nothing appears
            // it ends silently, and the caller's First then throws.
            for (int i = 0; i < 50 && WatbusFactory.AvailableLocations(InterfaceType.Serial).Count == 0; i++)
                Thread.Sleep(100);
        }

        internal static void Close(WatbusConnection wc)
        {
            ManualResetEvent closed = new ManualResetEvent(false);
            // The handler is attached before Close, so a BusClosed raised during Close is not
            // missed.
            wc.BusClosed += (o, e) => closed.Set();
            wc.Close();
            // The wait result is ignored, so a link that never reports closing holds the test up
            // for 10 seconds but does not fail it.
            closed.WaitOne(10000);
        }

        static CallbackStatusInfo SetAndCheck(WatbusConnection wc, Action<GetSetValueResponse> set)
        {
            // The attributes handed to the callback are dropped and only the status comes back,
            // unasserted; callers check it themselves.
            return Call<CallbackStatusInfo>(done => set((a, s) => done(s)));
        }

        static WatbusAttributes Get(WatbusConnection wc, int classId, int instance, int member)
        {
            // The explicit cast fixes which callback delegate type the lambda becomes, and the
            // tuple carries both callback arguments out of Call.
            var r = Call<Tuple<WatbusAttributes, CallbackStatusInfo>>(done =>
                wc.GetValue(Controller, 1, classId, instance, member, Celsius, (GetSetValueResponse)((a, s) => done(Tuple.Create(a, s)))));
            // Get fails the test unless the read succeeded, so its callers can assert the value
            // directly.
            Assert.Equal(CallbackStatus.CompletedSuccessfully, r.Item2.Status);
            return r.Item1;
        }

        [Fact]
        public void FactoryListsInterfacesAndLocationsAndOpensALink()
        {
            List<WatbusInterface> interfaces = WatbusFactory.AvailableInterfaces();
            Assert.Contains(interfaces, i => i.Interface == InterfaceType.Ethernet);
            // The loopback location comes from the fixture's AddLocation call.
            Assert.Contains(WatbusFactory.AllAvailableLocations, l => l.Interface == InterfaceType.Ethernet && l.Location == "127.0.0.1");

            With(InterfaceType.Ethernet, wc => { });
            // A serial location the simulator does not serve yields a connection that reports not
            // open instead of throwing.
            Assert.False(WatbusFactory.GetWatbusConnection(InterfaceType.Serial, "7").IsOpen());
        }

        [Theory]
        [InlineData(InterfaceType.Serial)]
        [InlineData(InterfaceType.Ethernet)]
        public void DiscoverDevicesFindsTheControllerAndReportsEmptyZones(InterfaceType link)
        {
            With(link, wc =>
            {
                ManualResetEvent zoneTwoMissing = new ManualResetEvent(false);
                // Reports for other zones are ignored, so only zone 2 sets the event.
                wc.DeviceNotOnBus += (o, e) => { if (e.zone == 2) zoneTwoMissing.Set(); };
                // Call is used only to wait for DiscoveryComplete; the handler is attached before
                // DiscoverDevices starts so completion cannot be missed.
                Call<object>(done =>
                {
                    wc.DiscoveryComplete += (o, e) => done(null);
                    wc.DiscoverDevices(Controller, 1, 2);
                });
                // The zone 2 report is awaited on its own, because it need not arrive before
                // DiscoveryComplete.
                Assert.True(zoneTwoMissing.WaitOne(5000));

                // Assert.Single fails on an empty list or one with several devices; the expected
                // serial and part numbers come from the simulator's data file.
                WatbusEventArgs device = Assert.Single(wc.ListOfDevices);
                Assert.Equal(1, device.zone);
                Assert.Equal(1234567, device.serialNumber);
                Assert.Equal("PM3C1CA-AAAAAAA", device.partNumber);
                Assert.True(device.deviceOK);
            });
        }

        [Fact]
        public void DiscoverLocationsKeepsTheLocationsWithDevices()
        {
            WaitForSerialLocation();
            WatbusLocation serial = WatbusFactory.AvailableLocations(InterfaceType.Serial).First();
            WatbusLocation nobody = new WatbusLocation(InterfaceType.Ethernet, "127.0.0.2", "no device", "127.0.0.2", "");
            Func<List<WatbusLocation>, List<IWatbusData>> discover = locations => Call<List<IWatbusData>>(done =>
            {
                WatbusConnection.LocationDiscoveryEventHandler handler = null;
                // LocationDiscoveryComplete is a static event, so the handler removes itself on
                // first use; a leftover handler would also fire for the second discovery after its
                // Call had already returned.
                handler = list => { WatbusConnection.LocationDiscoveryComplete -= handler; done(list); };
                WatbusConnection.LocationDiscoveryComplete += handler;
                WatbusConnection.DiscoverLocations(locations);
            });
            // Only the location with a device comes back, as an open connection.
            List<IWatbusData> found = discover(new List<WatbusLocation> { serial, nobody });
            WatbusConnection kept = (WatbusConnection)Assert.Single(found);
            Assert.Equal(InterfaceType.Serial, kept.Location.Interface);
            Assert.Equal(1234567, Assert.Single(kept.ListOfDevices).serialNumber);
            // Closing the kept connection frees the serial location for the second discovery.
            Close(kept);

            // the controller answers on both locations, and neither has a gateway to prefer
            WatbusLocation ethernet = WatbusFactory.AvailableLocations(InterfaceType.Ethernet).First(l => l.Location == "127.0.0.1");
            found = discover(new List<WatbusLocation> { serial, ethernet });
            Assert.Equal(2, found.Count);
            // Each returned connection must hold the same controller and is closed, so no link
            // stays open for later tests.
            foreach (WatbusConnection both in found.ToList())
            {
                Assert.Equal(1234567, Assert.Single(both.ListOfDevices).serialNumber);
                Close(both);
            }
        }

        [Fact]
        public void BrowsesTheDeviceModel()
        {
            With(InterfaceType.Ethernet, wc =>
            {

                List<int> functions = Call<List<int>>(done => wc.DiscoverFunctions(Controller, 1, (f, s) => done(f)));
                Assert.Contains(0x03, functions);
                List<int> classes = Call<List<int>>(done => wc.DiscoverClasses(Controller, 1, (c, s) => done(c)));
                // Classes are sorted before comparing, so their returned order does not matter;
                // instances and members below are compared in returned order.
                Assert.Equal(new[] { 1, 4, 0x0F, 0x12, 19, 20, 0x3D, 0x66, 0x81, 0x83, 0xD2, 0xD3, 0xE2 }, classes.OrderBy(c => c));
                List<int> instances = Call<List<int>>(done => wc.DiscoverInstances(Controller, 1, 0x81, (c, i, s) => done(i)));
                Assert.Equal(new[] { 1, 2 }, instances);
                List<int> members = Call<List<int>>(done => wc.DiscoverMembers(Controller, 1, 0x83, (c, m, s) => done(m)));
                Assert.Equal(Enumerable.Range(1, 7), members);
                int nameId = Call<int>(done => wc.DiscoverName(Controller, 1, 0x81, (c, n, s) => done(n)));
                Assert.Equal(0x8100, nameId);
                WatbusAttributes max = Call<WatbusAttributes>(done => wc.DiscoverAttribute(Controller, 1, 0x81, 1, 0x2D, AttributeId.MaxValue, (a, v, s) => done(v)));
                Assert.Equal(1000f, max.ValueAsFloat);
            });
        }

        [Fact]
        public void ReadsAndWritesAValueOfEachRepresentation()
        {
            With(InterfaceType.Serial, wc =>
            {
                // Each read exercises a different value representation, and the expected numbers
                // come from the simulator's data file.
                Assert.Equal(-250, Get(wc, 0x83, 1, 1).ValueAsLong);
                Assert.Equal(250, Get(wc, 0x81, 1, 0x30).ValueAsLong);
                Assert.Equal(25, Get(wc, 0x81, 1, 0x1A).ValueAsLong);
                Assert.Equal(0x00010200, Get(wc, 0x83, 1, 6).ValueAsLong);
                Assert.Equal(1234, Get(wc, 0x83, 1, 5).ValueAsLong);
                Assert.Equal(new[] { 1, 2, 3, 4 }, Get(wc, 0x83, 1, 3).ValueAsListOfNumbers);
                Assert.Equal(0x23, Get(wc, 0x83, 1, 2).ValueAsCmi.MemberId);

                // Every write is followed by a read-back, so the test checks that the simulator
                // stored the value, not just that it acknowledged the write.
                Assert.Equal(CallbackStatus.CompletedSuccessfully, SetAndCheck(wc, r => wc.SetValue(Controller, 1, 0x81, 2, 0x2D, 80.5f, Celsius, r)).Status);
                Assert.Equal(80.5f, Get(wc, 0x81, 2, 0x2D).ValueAsFloat);
                Assert.Equal(CallbackStatus.CompletedSuccessfully, SetAndCheck(wc, r => wc.SetValue(Controller, 1, 0x81, 2, 0x24, DataRepresentation.EnumeratedList, 63, Celsius, r)).Status);
                Assert.Equal(63, Get(wc, 0x81, 2, 0x24).ValueAsLong);
                Assert.Equal(CallbackStatus.CompletedSuccessfully, SetAndCheck(wc, r => wc.SetValue(Controller, 1, 0x81, 2, 0x25, DataRepresentation.WideEnumerationList, 1502, Celsius, r)).Status);
                Assert.Equal(1502, Get(wc, 0x81, 2, 0x25).ValueAsLong);
                Assert.Equal(CallbackStatus.CompletedSuccessfully, SetAndCheck(wc, r => wc.SetValue(Controller, 1, 1, 1, 11, "Oven 2", Celsius, r)).Status);
                Assert.Equal("Oven 2", Get(wc, 1, 1, 11).ValueAsString);
                Assert.Equal(CallbackStatus.CompletedSuccessfully, SetAndCheck(wc, r => wc.SetValue(Controller, 1, 0x83, 1, 4, DataRepresentation.ListOfInts, new List<int> { 7, 8 }, Celsius, r)).Status);
                Assert.Equal(new[] { 7, 8 }, Get(wc, 0x83, 1, 4).ValueAsListOfNumbers);
            });
        }

        [Fact]
        public void ReadsAndWritesWholeClassesAndRandomMembers()
        {
            With(InterfaceType.Ethernet, wc =>
            {
                // Only the member dictionary and the status are kept from the four callback
                // arguments; the dictionary is keyed by member id.
                var cls = Call<Tuple<Dictionary<int, WatbusAttributes>, CallbackStatusInfo>>(done =>
                    wc.GetClass(Controller, 1, 0x81, 1, Celsius, (d, z, m, s) => done(Tuple.Create(m, s))));
                Assert.Equal(CallbackStatus.CompletedSuccessfully, cls.Item2.Status);
                Assert.Equal(72.5f, cls.Item1[0x23].ValueAsFloat);

                // The representation tells SetClass how to encode the value.
                WatbusAttributes setPoint = new WatbusAttributes { ClassId = 0x81, Instance = 1, MemberId = 0x2D, Representation = DataRepresentation.FloatingPoint, ValueAsFloat = 90f };
                var set = Call<CallbackStatusInfo>(done =>
                    wc.SetClass(Controller, 1, 0x81, 1, new List<WatbusAttributes> { setPoint }, Celsius, (d, z, m, s) => done(s)));
                Assert.Equal(CallbackStatus.CompletedSuccessfully, set.Status);
                Assert.Equal(90f, Get(wc, 0x81, 1, 0x2D).ValueAsFloat);

                WatbusAttributes calibration = new WatbusAttributes { ClassId = 0x83, Instance = 1, MemberId = 1, Representation = DataRepresentation.Signed32Bit, ValueAsLong = -7 };
                // The callback lists the members that failed, so an empty list means every value
                // was written.
                var errors = Call<Tuple<List<Cmi>, CallbackStatusInfo>>(done =>
                    wc.SetRandomValues(Controller, 1, new List<WatbusAttributes> { calibration }, Celsius, (l, s) => done(Tuple.Create(l, s))));
                Assert.Equal(CallbackStatus.CompletedSuccessfully, errors.Item2.Status);
                Assert.Empty(errors.Item1);

                var attributes = Call<List<WatbusAttributes>>(done =>
                    wc.GetRandomAttributes(Controller, 1, new List<Cmi> { new Cmi(0x83, 1, 1), new Cmi(0x81, 0x30, 2) },
                        new List<AttributeId> { AttributeId.Value, AttributeId.MinValue }, Celsius, (l, s) => done(l)));
                // Results come back in the order of the requested members; the first one reflects
                // the -7 just written.
                Assert.Equal(-7, attributes[0].ValueAsLong);
                Assert.Equal(-100000, attributes[0].MinLongValue);
                Assert.Equal(-1000, attributes[1].MinLongValue);
            });
        }

        [Fact]
        public void ThePollingEnginePairsEachReplyWithItsRequestAfterAWriteItCannotSend()
        {
            With(InterfaceType.Serial, wc =>
            {
                Talvevan.WatbusClientClass client = new Talvevan.WatbusClientClass();
                // The engine takes transactions from the client's TxQueue and hands finished ones
                // back on RxQueue, which this test reads.
                Talvevan.WatbusPollingEngine engine = new Talvevan.WatbusPollingEngine { Client = client };
                try
                {
                    WatbusEventArgs device = new WatbusEventArgs { deviceType = Controller, zone = 1, name = "C", busLocation = "L" };
                    // a slot of a type the assembly builder names "???" is queued, but cannot be sent
                    Talvevan.Transaction unsent = new Talvevan.Transaction { Command = "WriteSingle", DataType = "???", Class = 0x81, Instance = 1, Member = 0x2D, WatbusDevice = device, Connection = wc };
                    Talvevan.Transaction read = new Talvevan.Transaction { Command = "ReadSingle", Class = 0x83, Instance = 1, Member = 5, WatbusDevice = device, Connection = wc };
                    // The write is queued ahead of the read, so the read's reply must not be
                    // paired with the write slot.
                    client.TxQueue.Enqueue(unsent);
                    client.TxQueue.Enqueue(read);
                    Talvevan.Transaction reply = null;
                    // Polls up to 200 times, 50 ms apart, about 10 seconds in all.
                    for (int i = 0; i < 200 && !client.RxQueue.TryDequeue(out reply); i++)
                        Thread.Sleep(50);
                    // Assert.Same checks reference identity: the first transaction out must be the
                    // read object itself.
                    Assert.Same(read, reply);
                }
                finally
                {
                    // The engine stops in this finally, which runs before With closes the
                    // connection.
                    engine.Terminate();
                }
            });
        }

        [Fact]
        public void ExceptionRepliesAndSilentControllersEndTheCall()
        {
            With(InterfaceType.Serial, wc =>
            {
                // The simulator answers this read with an exception, and the call reports
                // CompletedException instead of success.
                CallbackStatusInfo missing = Call<CallbackStatusInfo>(done => wc.GetValue(Controller, 1, 0x81, 1, 0x99, Celsius, (GetSetValueResponse)((a, s) => done(s))));
                Assert.Equal(CallbackStatus.CompletedException, missing.Status);
                // Writing member 0x23 is also refused by the simulator with an exception reply.
                CallbackStatusInfo readOnly = SetAndCheck(wc, r => wc.SetValue(Controller, 1, 0x81, 1, 0x23, 1f, Celsius, r));
                Assert.Equal(CallbackStatus.CompletedException, readOnly.Status);

                // No device answers at zone 3, so the call must end with Timeout status, and it
                // must do so within Call's 20-second limit.
                CallbackStatusInfo silent = Call<CallbackStatusInfo>(done => wc.GetValue(Controller, 3, 0x81, 1, 0x2D, Celsius, (GetSetValueResponse)((a, s) => done(s))));
                Assert.Equal(CallbackStatus.Timeout, silent.Status);
            });
        }
    }
}
