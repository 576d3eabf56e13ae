/*
 * Calls the Watbus link library's requests that the dashboard does not use: version, lists, custom
 * defaults, menu pages, consumer data, zone change, reset and the blocking ILabVIEW forms. Most
 * tests use the With and Call helpers imported statically from WatbusLinkTests, with the first
 * running a test on a connection and the second turning a callback into a returned value. The last
 * two tests replace DeviceSim with a local UDP responder that gives short or exception replies,
 * and check the status each call ends with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Xunit;
using static Talvevan.Tests.WatbusLinkTests;

namespace Talvevan.Tests
{
    /// <summary>
    /// The link library's calls that Dashboard does not use, on DeviceSim.
    /// </summary>
    [Collection("DeviceSim")]
    public class WatbusLibraryTests
    {
        const DeviceType Controller = DeviceType.Controller;
        const eTemperatureUnits Celsius = eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS;
        const CallbackStatus Success = CallbackStatus.CompletedSuccessfully;

        [Fact]
        public void VersionReportsTheDevicesVersionAndTheOptionsAsked()
        {
            With(InterfaceType.Serial, wc =>
            {
                // The third argument asks for options 7. The reply echoes it next to the version
                // 6.2.
                var version = Call<Tuple<byte, byte, byte, CallbackStatusInfo>>(done => wc.Version(Controller, 1, 7, (major, minor, options, s) => done(Tuple.Create(major, minor, options, s))));
                Assert.Equal(Success, version.Item4.Status);
                Assert.Equal(Tuple.Create((byte)6, (byte)2, (byte)7), Tuple.Create(version.Item1, version.Item2, version.Item3));
            });
        }

        /// <summary>
        /// Wraps GetList for zone 1. The call must succeed and the callback must report the same
        /// list id that was asked for, and then the records are returned.
        /// </summary>
        static List<ListRecord> GetList(WatbusConnection wc, eListId id)
        {
            var list = Call<Tuple<eListId, List<ListRecord>, CallbackStatusInfo>>(done => wc.GetList(Controller, 1, id, (l, records, s) => done(Tuple.Create(l, records, s)), 0));
            Assert.Equal(Success, list.Item3.Status);
            Assert.Equal(id, list.Item1);
            return list.Item2;
        }

        [Fact]
        public void ListsArriveAsTheirRecords()
        {
            With(InterfaceType.Ethernet, wc =>
            {
                List<ErrorListRecord> errors = GetList(wc, eListId.eLIST_ID_ERRORS).Cast<ErrorListRecord>().ToList();
                Assert.Equal(new[] { "1002/1", "1010/2" }, errors.Select(e => e.MessageId + "/" + e.InstanceId));
                // Index 1 is the second Modbus record, whose class, base and size are checked.
                ModbusListRecord modbus = (ModbusListRecord)GetList(wc, eListId.eLIST_ID_MODBUS)[1];
                Assert.Equal("131/400/8", modbus.ClassId + "/" + modbus.Base + "/" + modbus.Size);
                // Assert.Single fails unless the CIP list has exactly one record, and it returns
                // that record.
                CipListRecord cip = (CipListRecord)Assert.Single(GetList(wc, eListId.eLIST_ID_CIP));
                Assert.Equal("129/2/1", cip.ClassId + "/" + cip.Instances + "/" + cip.Revision);
                CanOpenListRecord canOpen = (CanOpenListRecord)Assert.Single(GetList(wc, eListId.eLIST_ID_CANOPEN));
                Assert.Equal(4, canOpen.SubIndex);
            });
        }

        [Fact]
        public void CustomDefaultsAreWrittenAsAFileAndTheReplyEchoesIt()
        {
            With(InterfaceType.Serial, wc =>
            {
                // A single set point is sent: class 0x81, member 0x2D, instance 1, as a float of
                // 60.
                WatbusAttributes setPoint = new WatbusAttributes { ClassId = 0x81, MemberId = 0x2D, Instance = 1, Representation = DataRepresentation.FloatingPoint, ValueAsFloat = 60f };
                var written = Call<Tuple<string, CallbackStatusInfo>>(done => wc.WriteCustomDefaults(Controller, 1, new List<WatbusAttributes> { setPoint },
                    (instance, bank, offset, length, name, s) => done(Tuple.Create(instance + "/" + bank + "/" + offset + "/" + length + "/" + name, s)), 0));
                Assert.Equal(Success, written.Item2.Status);
                // size, count, one member (class, member, instance, representation, 4 bytes), checksum
                Assert.Equal("1/9/0/14/CustDflt", written.Item1);

                // Erasing the defaults also reports a file. Its length is 6.
                var erased = Call<Tuple<int, CallbackStatusInfo>>(done => wc.EraseCustomDefaults(Controller, 1, (instance, bank, offset, length, name, s) => done(Tuple.Create((int)length, s)), 0));
                Assert.Equal(Success, erased.Item2.Status);
                Assert.Equal(6, erased.Item1);
            });
        }

        [Fact]
        public void TheMenuTreeIsReadPageByPage()
        {
            With(InterfaceType.Ethernet, wc =>
            {
                List<PageStructure> pages = Call<List<PageStructure>>(done => wc.GetUiPageInfo(Controller, 1, 0, (set, p, s) => done(p)));
                Assert.Equal(new[] { "1/2561/0", "2/2562/1" }, pages.Select(p => p.PageId + "/" + p.NameId + "/" + p.Security));

                // The arguments after the zone are 0 and 1; the callback reports page 1's menus,
                // and each menu lists its instances.
                List<MenuStructure> menus = Call<List<MenuStructure>>(done => wc.GetUiMenuInfo(Controller, 1, 0, 1, (set, page, m, s) => done(m)));
                Assert.Equal(new[] { 1, 2 }, menus.Select(m => m.MenuId));
                Assert.Equal(new[] { 1, 2 }, menus[0].Instances);
                Assert.Equal(new[] { 1 }, menus[1].Instances);

                // The three elements returned all belong to instance 2 of class 129.
                var elements = Call<Tuple<List<Cmi>, CallbackStatusInfo>>(done => wc.GetMenuElements(Controller, 1, 0, 1, 2, (set, menu, instance, e, s) => done(Tuple.Create(e, s))));
                Assert.Equal(Success, elements.Item2.Status);
                Assert.Equal(new[] { "129/35/2", "129/45/2", "129/36/2" }, elements.Item1.Select(c => c.ClassId + "/" + c.MemberId + "/" + c.InstanceId));
            });
        }

        [Fact]
        public void ConsumerDataIsReadFromADeviceThatListsIt()
        {
            With(InterfaceType.Ethernet, wc =>
            {
                // Consumer data support reads false before discovery and true afterwards, so
                // discovery is what sets it.
                Assert.False(wc.GetConsumerDataSupported(Controller, 1));
                Call<object>(done =>
                {
                    // The handler is added before discovery starts so that the completion event
                    // cannot be missed.
                    wc.DiscoveryComplete += (o, e) => done(null);
                    wc.DiscoverDevices(Controller, 1, 1);
                });
                Assert.True(wc.GetConsumerDataSupported(Controller, 1));

                // The callback reports a count of 2 blocks. The first block lists two consumers,
                // and the second block is instance 2.
                var data = Call<Tuple<int, List<FunctionBlockConsumerData>>>(done => wc.GetConsumerData(Controller, 1, 0x81, 1, (block, count, d, s) => done(Tuple.Create(count, d))));
                Assert.Equal(2, data.Item1);
                Assert.Equal(new[] { "1/140/1/1", "2/141/2/1" }, data.Item2[0].Consumers.Select(c => c.ConsumerId + "/" + c.SourceEnum + "/" + c.SourceInstance + "/" + c.SourceZone));
                Assert.Equal(2, data.Item2[1].InstanceId);
            });
        }

        [Fact]
        public void AChangedZoneIsWhereTheControllerAnswers()
        {
            With(InterfaceType.Serial, wc =>
            {
                ManualResetEvent atTwo = new ManualResetEvent(false);
                ManualResetEvent backAtOne = new ManualResetEvent(false);
                // Added before ChangeZone so both join events are caught: zone 2 sets atTwo and
                // any other zone sets backAtOne.
                wc.DeviceJoinedBus += (o, e) => (e.zone == 2 ? atTwo : backAtOne).Set();
                try
                {
                    wc.ChangeZone(Controller, 1, 2);
                    Assert.True(atTwo.WaitOne(10000));
                    // The old zone no longer answers, so a read there times out. The cast chooses
                    // the GetValue overload that reports attributes and status.
                    CallbackStatusInfo old = Call<CallbackStatusInfo>(done => wc.GetValue(Controller, 1, 1, 1, 1, Celsius, (GetSetValueResponse)((a, s) => done(s))));
                    Assert.Equal(CallbackStatus.Timeout, old.Status);
                }
                finally
                {
                    // The finally block moves the controller back to zone 1 even if an assert
                    // fails, because later tests in the shared DeviceSim collection address zone
                    // 1.
                    wc.ChangeZone(Controller, 2, 1);
                }
                Assert.True(backAtOne.WaitOne(10000));
            });
        }

        [Fact]
        public void AResetDeviceComesBackWithItsStartingData()
        {
            With(InterfaceType.Serial, wc =>
            {
                // Member 11 of class 1, instance 1 is changed first, so reading "DeviceSim" after
                // the reset shows that the reset restored it.
                Call<CallbackStatusInfo>(done => wc.SetValue(Controller, 1, 1, 1, 11, "Reset me", Celsius, (a, s) => done(s)));
                CallbackStatusInfo reset = Call<CallbackStatusInfo>(done => wc.ResetDevice(Controller, 1, (zone, s) => done(s)));
                Assert.Equal(Success, reset.Status);
                WatbusAttributes name = Call<WatbusAttributes>(done => wc.GetValue(Controller, 1, 1, 1, 11, Celsius, (GetSetValueResponse)((a, s) => done(a))));
                Assert.Equal("DeviceSim", name.ValueAsString);
            });
        }

        [Fact]
        public void AResetDeviceThatDoesNotComeBackEndsTheWait()
        {
            With(InterfaceType.Serial, wc =>
            {
                CallbackStatusInfo reset = default(CallbackStatusInfo);
                ManualResetEvent done = new ManualResetEvent(false);
                // No device answers at zone 3. The callback still arrives within 40 seconds with a
                // Timeout status.
                wc.ResetDevice(Controller, 3, (zone, s) => { reset = s; done.Set(); });
                Assert.True(done.WaitOne(40000));
                Assert.Equal(CallbackStatus.Timeout, reset.Status);
            });
        }

        [Fact]
        public void TheBlockingCallsReturnWhatTheCallbacksGive()
        {
            With(InterfaceType.Ethernet, wc =>
            {
                // ILabVIEW's s-prefixed methods block and return the callback's result directly.
                ILabVIEW lv = wc;
                // Discovery covers zones 1 to 2 and finds one device, whose serial number is
                // checked.
                Dictionary<int, WatbusEventArgs> devices = lv.sDiscoverDevices(Controller, 1, 2);
                Assert.Equal(1234567, Assert.Single(devices).Value.serialNumber);
                // a later call lists only the devices in the zones it asks for
                Assert.Empty(lv.sDiscoverDevices(Controller, 2, 3));

                lv.sSetValue(Controller, 1, 0x81, 2, 0x2D, 81.5f, Celsius);
                Assert.Equal(81.5f, lv.sGetValue(Controller, 1, 0x81, 2, 0x2D, Celsius, eReadType.eREAD_TYPE_VALUE_ONLY).ValueAsFloat);
                lv.sSetValue(Controller, 1, 0x83, 1, 3, DataRepresentation.ListOfBytes, new[] { 5, 6 }, Celsius);
                // Each group of three is class, member, instance, while sSetValue takes class,
                // instance, member. So 0x83/3/1 reads the list of bytes written just before, and
                // 0x81/0x2D/2 reads the float.
                WatbusAttributes[] read = lv.sGetRandomAttributes(Controller, 1, new[] { 0x83, 3, 1, 0x81, 0x2D, 2 }, new[] { AttributeId.Value }, Celsius);
                Assert.Equal(new[] { 5, 6 }, read[0].ValueAsListOfNumbers);
                Assert.Equal(81.5f, read[1].ValueAsFloat);
                // Sets the member back to 1, 2, 3, 4 rather than leaving 5, 6 for the tests that
                // follow on the same DeviceSim.
                lv.sSetValue(Controller, 1, 0x83, 1, 3, DataRepresentation.ListOfBytes, new[] { 1, 2, 3, 4 }, Celsius);

                // an exception reply makes the blocking form throw
                Assert.Throws<ApplicationException>(() => lv.sGetValue(Controller, 1, 0x81, 1, 0x99, Celsius, eReadType.eREAD_TYPE_VALUE_ONLY));
            });
        }

        /// <summary>
        /// Answers each request at 127.0.0.3 as a faulty device would: a list request with an
        /// exception reply, anything else with only the frame type and function code.
        /// </summary>
        static void WithFaultyDevice(Action<WatbusConnection> check)
        {
            using (UdpClient device = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.3"), 44820)))
            {
                Thread answer = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            IPEndPoint from = null;
                            byte[] request = device.Receive(ref from);
                            // the frame follows the bus address (0x00, 15 + zone)
                            byte[] reply = request[3] == 0x0F ? new byte[] { 2, 0x8F, 2 } : new byte[] { 2, request[3] };
                            device.Send(reply, reply.Length, from);
                        }
                    }
                    catch (Exception)
                    {
                        // closed
                    }
                });
                // As a background thread, a Receive that is still blocked cannot keep the test
                // process alive.
                answer.IsBackground = true;
                answer.Start();
                WatbusConnection wc = (WatbusConnection)WatbusFactory.GetWatbusConnection(InterfaceType.Ethernet, "127.0.0.3");
                try
                {
                    check(wc);
                }
                finally
                {
                    // The connection is closed before the using block disposes the socket it talks
                    // to.
                    Close(wc);
                }
            }
        }

        [Fact]
        public void AnExceptionReplyToAListRequestEndsTheCall()
        {
            WithFaultyDevice(wc =>
            {
                var list = Call<Tuple<eListId, List<ListRecord>, CallbackStatusInfo>>(done => wc.GetList(Controller, 1, eListId.eLIST_ID_CIP, (l, records, s) => done(Tuple.Create(l, records, s)), 0));
                // The exception reply completes the call with CompletedException, keeps the list
                // id and gives an empty list rather than null.
                Assert.Equal(CallbackStatus.CompletedException, list.Item3.Status);
                Assert.Equal(eListId.eLIST_ID_CIP, list.Item1);
                Assert.Empty(list.Item2);
            });
        }

        [Fact]
        public void ATooShortReplyEndsTheCallInTheErrorStatus()
        {
            WithFaultyDevice(wc =>
            {
                // A version reply that holds only the frame type and function code is too short,
                // so the call ends in CompletedException. The same happens when erasing the
                // defaults file.
                CallbackStatusInfo version = Call<CallbackStatusInfo>(done => wc.Version(Controller, 1, 0, (major, minor, options, s) => done(s)));
                Assert.Equal(CallbackStatus.CompletedException, version.Status);
                CallbackStatusInfo file = Call<CallbackStatusInfo>(done => wc.EraseCustomDefaults(Controller, 1, (instance, bank, offset, length, name, s) => done(s), 0));
                Assert.Equal(CallbackStatus.CompletedException, file.Status);
                // a generic reply needs no more than its function code
                CallbackStatusInfo generic = Call<CallbackStatusInfo>(done => wc.SendFrame(Controller, 1, WatbusLinkFrameType.RequestExpectingReply, new byte[] { 1, 0xEE, 0 }, (adu, s) => done(s)));
                // SendFrame accepts the same two-byte reply as a success.
                Assert.Equal(Success, generic.Status);
            });
        }
    }
}
