/*
 * Moves controller parameter values between the program and its devices over two transports.
 * EtherCatClientClass takes one Transaction at a time and runs its command as CoE object reads and
 * writes through the EtherCAT master. It decodes each 32-bit entry into a CmiPoint and loads it
 * into the matching device parameter, sets the state to Success or Exception, and queues the
 * transaction for GetNextResponse to hand back. WatbusUDPClass runs one receive thread for each of
 * up to four enrolled devices. Each thread subscribes over UDP, parses every datagram into points
 * that are stored on the device, and sends read requests in rotation; CloseSocket stops them. The
 * last types hold dictionary details of classes and members, and a list of enum texts read from a
 * CSV file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using CommonTools;
using System.IO;
using Talvevan.Comms;
using Talvevan;
using System.Windows.Forms.DataVisualization.Charting;

using System.Collections.Concurrent;
using EcatMaster;
using Talvevan.EZZone.Watbus;


namespace Talvevan
{
    /// <summary>
    /// Runs one Transaction against the EtherCAT master and parks the finished transaction in
    /// RxQueue. HandleTransaction fills the queue and GetNextResponse drains it.
    /// </summary>
    public class EtherCatClientClass
    {
        /// <summary>
        /// The master that every command goes through. It is created once in the constructor and
        /// reused for every transaction.
        /// </summary>
        public WatloweCatMasterClass EcatMaster;
        /// <summary>
        /// Holds finished transactions in the order they were handled, whatever their state. It is
        /// a ConcurrentQueue, so enqueueing and dequeueing may happen on different threads.
        /// </summary>
        public ConcurrentQueue<Transaction> RxQueue;

        public EtherCatClientClass()
        {
            EcatMaster = new WatloweCatMasterClass();
            RxQueue = new ConcurrentQueue<Transaction>();
        }

        /// <summary>
        /// Dispatches on Trans.Command. Reads fill Trans.PointsList and load the device's
        /// parameters, writes send values, and the two list commands fill Trans.ListOfIntegers. Rc
        /// starts at EC_NOERROR and only the calls that assign it can change it. So ReadRandom,
        /// GetClassInstances, GetMemberList and any unknown command are queued as Success.
        /// </summary>
        public void HandleTransaction(Transaction Trans)
        {
            WatloweCatMasterClass.eCatMasterRC Rc = WatloweCatMasterClass.eCatMasterRC.EC_NOERROR;
            EtherCATDeviceInfoClass EcatDevInfo;
            // This is the 400-byte buffer the master reads into. In the write cases,
            // BuildWriteSingle replaces it through ref with a 4-byte array.
            Byte[] BufferArray = new Byte[400];

            // A transaction without an EtherCAT device returns here before it is queued, so
            // GetNextResponse never hands it back.
            if (Trans.EcatDevice == null) return;
            EcatDevInfo = Trans.EcatDevice;

            // A new list is made on every call, so points never carry over when the same
            // Transaction object is handled again.
            Trans.PointsList = new List<CmiPoint>();

            switch (Trans.Command)
            {
                case "ReadClass":
                    // Reads every entry of the object at CoeIndex. The buffer is decoded only when
                    // the read succeeds, so a failed read gives no points and the state Exception.
                    Rc = EcatMaster.ReadCompleteObject(EcatDevInfo, Trans.CoeIndex, ref BufferArray);
                    if (Rc == WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                    {
                        ParseClassResponse(BufferArray, Trans);
                    }

                    // A further read of subindex 0x15 at index 0x2000. Its return code is not
                    // kept, so it never changes the state. It overwrites BufferArray only after
                    // parsing has finished.
                    EcatMaster.ReadSingle(EcatDevInfo, 0x2000, 0x15, ref BufferArray);
                    break;

                case "ReadSingle":
                    // Reads the one entry at subindex Member of the object at CoeIndex.
                    Rc = EcatMaster.ReadSingle(EcatDevInfo, Trans.CoeIndex, Trans.Member, ref BufferArray);
                    if (Rc == WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                    {
                        ParseSingleResponse(BufferArray, Trans);
                    }
                    break;

                case "WriteClass":
                    // A WriteClass transaction carries one member's value, as UploadServiceClass
                    // builds it, so that entry is written and the object's others stay.
                    BuildWriteSingle(ref BufferArray, Trans);
                    Rc = EcatMaster.WriteSingle(EcatDevInfo, Trans.CoeIndex, Trans.Member, BufferArray);
                    break;

                case "WriteSingle":
                    // BufferArray becomes the 4 bytes that Trans.DataType selects; the read buffer
                    // is not used for the write.
                    BuildWriteSingle(ref BufferArray, Trans);
                    Rc = EcatMaster.WriteSingle(EcatDevInfo, Trans.CoeIndex, Trans.Member, BufferArray);
                    break;

                case "WriteRandom":
                    // Each item's class instance is one object: it is read whole, the item's
                    // 32-bit entry is put in, and it is written back whole. Items of a class
                    // instance or an entry the slave lacks are left out.
                    foreach (WatbusAttributes Item in Trans.WriteRandomItemsList)
                    {
                        ClassDataClass Instance = Trans.Device.FindClassInstance((byte)Item.ClassId, (byte)Item.Instance);
                        // BufferArray[0] is the entry count from the read. Asking for member 3 on
                        // an object that holds 2 is skipped, and Rc then keeps its earlier value.
                        if (Instance == null || EcatMaster.ReadCompleteObject(EcatDevInfo, Instance.CoeIndex, ref BufferArray) != WatloweCatMasterClass.eCatMasterRC.EC_NOERROR || Item.MemberId > BufferArray[0])
                            continue;
                        // Float items are sent as their float bytes. All other items are sent as a
                        // 32-bit integer cast from ValueAsLong.
                        byte[] Entry = Item.Representation == DataRepresentation.FloatingPoint ? BitConverter.GetBytes(Item.ValueAsFloat) : BitConverter.GetBytes((Int32)Item.ValueAsLong);
                        // Member n starts at 2 + (n - 1) * 4, so member 3 overwrites bytes 10 to
                        // 13.
                        Entry.CopyTo(BufferArray, 2 + (Item.MemberId - 1) * 4);
                        // The object written back is cut to the header plus the counted entries. A
                        // count of 5 gives 2 + 5 * 4 = 22 bytes.
                        Byte[] ObjectArray = new Byte[2 + BufferArray[0] * 4];
                        Array.Copy(BufferArray, ObjectArray, ObjectArray.Length);
                        // Rc holds only the code of the last item written, so the state reflects
                        // that one write.
                        Rc = EcatMaster.WriteCompleteObject(EcatDevInfo, Instance.CoeIndex, ObjectArray);
                    }
                    break;

                case "ReadRandom":
                    // Each item is its class instance's entry at the member id, read and decoded
                    // as a ReadSingle is. Items of a class instance or an entry the slave lacks
                    // are left out.
                    foreach (Cmi Item in Trans.ReadRandomRequestList)
                    {
                        ClassDataClass Instance = Trans.Device.FindClassInstance((byte)Item.ClassId, (byte)Item.InstanceId);
                        // Rc is not assigned here, so a ReadRandom is queued as Success even when
                        // no item could be read.
                        if (Instance == null || EcatMaster.ReadSingle(EcatDevInfo, Instance.CoeIndex, (byte)Item.MemberId, ref BufferArray) != WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                            continue;
                        // ParseSingleResponse reads Class, Member and CoeIndex from Trans, so they
                        // are set for each item. After the loop they hold the values of the last
                        // item that answered.
                        Trans.Class = (byte)Item.ClassId;
                        Trans.Member = (byte)Item.MemberId;
                        Trans.CoeIndex = Instance.CoeIndex;
                        ParseSingleResponse(BufferArray, Trans);
                    }
                    break;

                case "GetClassInstances":
                    // The instances are the objects that answer, CoeOffset apart from the class's
                    // base index; a class without an offset has one.
                    ClassInfoClass Info = Trans.Device.FindClass(Trans.Class);
                    // Starts empty. Its Count is both the step multiplier for the next probe and
                    // the next instance number.
                    Trans.ListOfIntegers = new List<int>();
                    // Probes subindex 0 of base + n * offset. With a base of 0x3000 and an offset
                    // of 0x10, it reads 0x3000, 0x3010, 0x3020 and so on until a read fails. The
                    // nth answer adds instance n + 1. The loop's result never reaches Rc.
                    while (EcatMaster.ReadSingle(EcatDevInfo, (ushort)(Info.CoeBaseIndex + Trans.ListOfIntegers.Count * Info.CoeOffset), 0, ref BufferArray) == WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                    {
                        Trans.ListOfIntegers.Add(Trans.ListOfIntegers.Count + 1);
                        // With an offset of 0, every probe would read the same index, so the loop
                        // stops after the first answer.
                        if (Info.CoeOffset == 0)
                            break;
                    }
                    break;

                case "GetMemberList":
                    // The members are the ones the dictionary lists for the class; a member's
                    // subindex is its member id.
                    Trans.ListOfIntegers = Trans.Device.WatbusDictionary.GetClassDetails(Trans.Class).Members.ConvertAll(M => (int)M.MemberId);
                    break;
            }
            // The state depends only on Rc, so commands that never assign Rc always come back as
            // Success.
            if (Rc == WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                Trans.State = "Success";
            else
                Trans.State = "Exception";
            // Every transaction that got past the device check is queued here, successful or not.
            RxQueue.Enqueue(Trans);

        }
        //##########################################################################


        public void ParseSingleResponse(Byte[] Buffer, Transaction Trans)
        {
            // Decodes the reply to a single-entry read into at most one point.
            DeviceClass Dev;
            MemberDataClass Param;
            CmiPoint Point;
            UInt16 CoeIndex;
            byte NumElements = Buffer[0];
            Dev = Trans.Device;
            CoeIndex = Trans.CoeIndex;
            // The subindex read is the member id.
            Param = Dev.FindParamViaCoE(CoeIndex, Trans.Member);

            // If the device has no parameter for this index and member, no point is made and
            // PointsList stays empty.
            if (Param != null)
            {
                Point = new CmiPoint();
                Point.Class = Trans.Class;
                Point.Member = Trans.Member;
                // The instance is bits 4 to 11 of the index plus one. For example, 0x2030 masks to
                // 0x0030, shifts to 3 and gives instance 4.
                UInt16 InstanceTemp = (UInt16)(Trans.CoeIndex & 0x0FF0);
                Point.Instance = (Byte)((InstanceTemp >> 4) + 1);
                // The value is decoded from offset 0, whereas ParseClassResponse starts member 1
                // at offset 2.
                DecodeEntry(Buffer, 0, Dev, Point);
                // Each point updates the device parameter's value and is also returned to the
                // caller in PointsList.
                Param.Value.LoadViaCmiPoint(Point);
                Trans.PointsList.Add(Point);
            }
        }
        //##########################################################################


        public void ParseClassResponse(Byte[] Buffer, Transaction Trans)
        {
            // Decodes a whole-object read into one point for each member the device knows.
            DeviceClass Dev;
            MemberDataClass Param;
            CmiPoint Point;
            UInt16 CoeIndex;

            byte NumElements = Buffer[0];
            Dev = Trans.Device;
            CoeIndex = Trans.CoeIndex;

            // Buffer[0] is the member count and members are numbered from 1, so a count of 0
            // yields no points. Members with no matching parameter on the device are skipped. The
            // entries follow a padding byte, 4 bytes each, so member n starts at 2 + (n - 1) * 4.
            for (byte memberIndex = 1; memberIndex <= NumElements; memberIndex++)
            {
                Param = Dev.FindParamViaCoE(CoeIndex, memberIndex);

                if (Param != null)
                {
                    Point = new CmiPoint();
                    Point.Class = Trans.Class;
                    Point.Member = memberIndex;
                    // The instance is taken from the object's index in the same way as in
                    // ParseSingleResponse; index 0x2010 gives instance 2.
                    UInt16 InstanceTemp = (UInt16)(CoeIndex & 0x0FF0);
                    Point.Instance = (Byte)((InstanceTemp >> 4) + 1);
                    // For member 2 this decodes bytes 6 to 9 of the buffer.
                    DecodeEntry(Buffer, 2 + (memberIndex - 1) * 4, Dev, Point);
                    Param.Value.LoadViaCmiPoint(Point);
                    Trans.PointsList.Add(Point);
                }
            }
        }




        /// <summary>
        /// Every parameter entry of a slave is 32 bits in host byte order; the member's type in
        /// the dictionary says how to read them. Each value field of the point gets them, and
        /// DataType picks the one LoadViaCmiPoint takes.
        /// </summary>
        private void DecodeEntry(Byte[] Buffer, int Offset, DeviceClass Dev, CmiPoint Point)
        {
            // Raw is the 4 bytes at Offset read as a signed 32-bit value, and every integer field
            // below is a cast of it. On a little-endian host, bytes F4 01 00 00 give 500, while
            // ByteValue keeps only the low byte, 0xF4.
            Int32 Raw = BitConverter.ToInt32(Buffer, Offset);

            // The type comes from the dictionary, looked up by class and member, not from the
            // slave's reply.
            Point.DataType = Dev.WatbusDictionary.GetMemberWatbusDataType(Point.Class, Point.Member);
            // The same 4 bytes are reinterpreted as a float rather than converted from Raw, so 500
            // as an integer is not 500.0 here.
            Point.FloatValue = BitConverter.ToSingle(Buffer, Offset);
            Point.ByteValue = (Byte)Raw;
            Point.IntValue = Raw;
            Point.Int16Value = (Int16)Raw;
            Point.UInt16Value = (UInt16)Raw;
            Point.Int32Value = Raw;
            Point.UInt32Value = (UInt32)Raw;
        }


        //##########################################################################
        //##########################################################################
        private void BuildWriteSingle(ref Byte[] Buffer, Transaction Trans)
        {
            // Buffer is replaced by the 4 bytes WriteSingle sends, in host byte order: byte types
            // widened through Int32, Float (REAL) as its float bytes, and any other type the
            // UWordValue widened. A ByteValue of 5 becomes {0x05, 0x00, 0x00, 0x00}.
            switch (Trans.DataType)
            {
                case "USINT":
                    Buffer = BitConverter.GetBytes((Int32)Trans.ByteValue);
                    break;
                case "UByte":
                    Buffer = BitConverter.GetBytes((Int32)Trans.ByteValue);
                    break;

                case "Float":
                case "REAL":
                    Buffer = BitConverter.GetBytes(Trans.FloatValue);
                    break;

                default: //UInt
                    Buffer = BitConverter.GetBytes((UInt32)Trans.UWordValue);
                    break;
            }
        }

        /// <summary>
        /// Returns the oldest finished transaction. It returns null when the queue is empty, when
        /// TryDequeue finds nothing, or when the dequeue throws.
        /// </summary>
        public Transaction GetNextResponse()
        {
            // The Count check is only a shortcut; TryDequeue still decides whether a transaction
            // is taken.
            if (RxQueue.Count == 0) return null;
            try
            {
                Transaction Trans;

                if (RxQueue.TryDequeue(out Trans))
                {
                    return Trans;
                }
                else return null;
            }
            catch
            {
                return null;
            }
        }
    }
}
namespace Talvevan.Comms
{
    /// <summary>
    /// Datagrams received per device slot of WatbusUDPClass.
    /// </summary>
    public class UdpMetrics
    {
        /// <summary>
        /// Each counter is raised by its Task loop once per datagram, before parsing. Nothing in
        /// this class resets them.
        /// </summary>
        public uint CountDev1;
        public uint CountDev2;
        public uint CountDev3;
        public uint CountDev4;
    }

    /// <summary>
    /// Serves up to four devices, in the order EnrollDevice added them. Slot n of DeviceList goes
    /// with socket, endpoint, thread and counter n + 1, and each thread owns its socket.
    /// </summary>
    public class WatbusUDPClass
    {
        /// <summary>
        /// Raises ClosePort so that each Task loop leaves once its current receive returns, then
        /// waits 50 ms.
        /// </summary>
        ~WatbusUDPClass()
        {
            ClosePort = true;
            Thread.Sleep(50);
        }

        /// <summary>
        /// One socket per slot. Each is made by its Task, and a reference is also stored on the
        /// device.
        /// </summary>
        UdpClient UdpWatbusClient1;
        UdpClient UdpWatbusClient2;
        UdpClient UdpWatbusClient3;
        UdpClient UdpWatbusClient4;

        IPEndPoint EndPoint1;
        IPEndPoint EndPoint2;
        IPEndPoint EndPoint3;
        IPEndPoint EndPoint4;

        Thread ThreadDev1;
        Thread ThreadDev2;
        Thread ThreadDev3;
        Thread ThreadDev4;

        /// <summary>
        /// Every device is reached on this single UDP port, at the address held in its
        /// DeviceInfo.Location.
        /// </summary>
        int WatbusUdpPort = 44820;
        public UdpMetrics Metrics = new UdpMetrics();
        public WatbusDictionaryClass WatbusDictionary = new WatbusDictionaryClass();

        /// <summary>
        /// Each loop checks this flag at the top of every cycle. CloseSocket and the finalizer set
        /// it.
        /// </summary>
        bool ClosePort = false;
        /// <summary>
        /// Slots are positional: index 0 is served by Task1, up to index 3, which is served by
        /// Task4.
        /// </summary>
        List<DeviceClass> DeviceList = new List<DeviceClass>();


        /// <summary>
        /// Fixed datagrams, sent byte for byte. When a loop starts it sends Unsubscribe and then
        /// Subscribe. It sends Subscribe again every 40002 received datagrams and sends the three
        /// read requests in rotation. Unsubscribe is sent again on shutdown.
        /// </summary>
        byte[] Subscribe = { 0x01, 0x02, 0x00, 0x00, 0x00, 0x97, 0x20, 0x50, 0x43, 0x20, 0x00, 0x36, 0xEE, 0x80, 0x00, 0x00 };
        byte[] Unsubscribe = { 0x01, 0x03 };
        byte[] ExtraReads = { 0x01, 0x06, 0x01, 0x00, 0x0E, 0x81, 0x01, 0x22, 0x81, 0x01, 0x1D, 0x81, 0x01, 0x04, 0x81, 0x01, 0x12, 0x81, 0x01, 0x14, 0x81, 0x01, 0x15, 0x81, 0x01, 0x16, 0x81, 0x02, 0x22, 0x81, 0x02, 0x1D, 0x81, 0x02, 0x04, 0x81, 0x02, 0x12, 0x81, 0x02, 0x14, 0x81, 0x02, 0x15, 0x81, 0x02, 0x16 };
        byte[] ReadsAts = { 0x01, 0x06, 0x01, 0x00, 0x16, 0x85, 0x01, 0x5E, 0x85, 0x01, 0x10, 0x85, 0x01, 0x1B, 0x85, 0x01, 0x1C, 0x85, 0x01, 0x1A, 0x85, 0x01, 0x32, 0x85, 0x01, 0x18, 0x85, 0x01, 0x5A, 0x85, 0x01, 0x5B, 0x85, 0x01, 0x5C, 0x85, 0x01, 0x5D, 0x85, 0x02, 0x5E, 0x85, 0x02, 0x10, 0x85, 0x02, 0x1B, 0x85, 0x02, 0x1C, 0x85, 0x02, 0x1A, 0x85, 0x02, 0x32, 0x85, 0x02, 0x18, 0x85, 0x02, 0x5A, 0x85, 0x02, 0x5B, 0x85, 0x02, 0x5C, 0x85, 0x02, 0x5D };
        byte[] ReadMetrology = { 0x01, 0x06, 0x01, 0x00, 0x06, 0x86, 0x01, 0x83, 0x86, 0x02, 0x83, 0x86, 0x03, 0x83, 0x86, 0x04, 0x83, 0x86, 0x05, 0x83, 0x86, 0x06, 0x83 };

        /// <summary>
        /// Appends the device; its position in the list decides which Task serves it.
        /// </summary>
        public void EnrollDevice(DeviceClass Dev)
        {
            DeviceList.Add(Dev);
        }

        /// <summary>
        /// Starts a thread for each of the first four slots that is not null. DeviceList must hold
        /// at least four entries, with null for an unused slot, because indexing past the end
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void StartTaskMethod()
        {
            if (DeviceList[0] != null)
            {
                ThreadDev1 = new Thread(new ThreadStart(Task1));
                ThreadDev1.Priority = ThreadPriority.Normal;
                ThreadDev1.Start();
            }
            if (DeviceList[1] != null)
            {
                ThreadDev2 = new Thread(new ThreadStart(Task2));
                ThreadDev2.Priority = ThreadPriority.Normal;
                ThreadDev2.Start();
            }
            if (DeviceList[2] != null)
            {
                ThreadDev3 = new Thread(new ThreadStart(Task3));
                ThreadDev3.Priority = ThreadPriority.Normal;
                ThreadDev3.Start();
            }
            if (DeviceList[3] != null)
            {
                ThreadDev4 = new Thread(new ThreadStart(Task4));
                ThreadDev4.Priority = ThreadPriority.Normal;
                ThreadDev4.Start();
            }
        }

        //##################################################################################
        void Task1()
        {
            // count is the number of datagrams since the last Subscribe. cycleReadCount picks the
            // request sent after each datagram.
            uint count = 0;
            int cycleReadCount = 0;
            try
            {
                // Only WatbusEthernet devices get a socket. For any other device the thread ends
                // here, and because no client exists, the finally does nothing.
                if (DeviceList[0].ConnectionType != "WatbusEthernet") return;
                UdpWatbusClient1 = new UdpClient();
                // Location must be an IP address string. If it is not, IPAddress.Parse throws, the
                // empty catch swallows the exception and the thread ends.
                EndPoint1 = new IPEndPoint(IPAddress.Parse(DeviceList[0].DeviceInfo.Location), WatbusUdpPort);

                // Connect sets the default remote host, so the Send calls need no endpoint.
                UdpWatbusClient1.Connect(EndPoint1);
                UdpWatbusClient1.Send(Unsubscribe, Unsubscribe.Length);
                UdpWatbusClient1.Send(Subscribe, Subscribe.Length);

                DeviceList[0].UdpClient = UdpWatbusClient1;
                DeviceList[0].UdpEndPoint = EndPoint1;

                while (ClosePort == false)
                {
                    // Blocks until a datagram arrives, so ClosePort is only seen between
                    // datagrams. Closing the socket makes Receive throw, and the catch then ends
                    // the loop.
                    Byte[] rxData = UdpWatbusClient1.Receive(ref EndPoint1);
                    Metrics.CountDev1++;
                    // PingCount goes up once for every datagram received, whatever it contains.
                    DeviceList[0].DeviceInfo.PingCount++;
                    ParseIncoming(DeviceList[0], rxData);

                    // The old value of count is compared before the increment, so the test passes
                    // when count was 40001. That is the 40002nd datagram since the last reset, and
                    // that datagram skips the read rotation.
                    if (count++ > 40000)
                    {
                        UdpWatbusClient1.Send(Subscribe, Subscribe.Length);
                        count = 0;
                    }
                    else
                    {
                        // The old value picks the request: 0 sends nothing, 1 sends ExtraReads, 2
                        // sends ReadMetrology and 3 sends ReadsAts. At 4 the counter resets to 0
                        // and nothing is sent, so one cycle spans five datagrams, three of which
                        // carry a request.
                        switch (cycleReadCount++)
                        {
                            case 0:
                                break;
                            case 1:
                                UdpWatbusClient1.Send(ExtraReads, ExtraReads.Length);
                                break;
                            case 2:
                                UdpWatbusClient1.Send(ReadMetrology, ReadMetrology.Length);
                                break;
                            case 3:
                                UdpWatbusClient1.Send(ReadsAts, ReadsAts.Length);
                                break;
                            default:
                                cycleReadCount = 0;
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on a normal exit and on any exception: unsubscribe, wait 50 ms, close. If
                // CloseSocket has already closed the socket, the send fails inside SendUnsubscribe
                // and the failure is ignored.
                if (UdpWatbusClient1 != null)
                {
                    SendUnsubscribe(UdpWatbusClient1);
                    Thread.Sleep(50);
                    UdpWatbusClient1.Close();
                }
            }
        }
        //##################################################################################
        void Task2()
        {
            // Same loop as Task1, for DeviceList[1], using client, endpoint, thread and counter 2.
            uint count = 0;
            int cycleReadCount = 0;
            try
            {
                // DeviceList[1] must exist, because the indexing would throw; a non-Ethernet
                // device ends the thread here.
                if (DeviceList[1].ConnectionType != "WatbusEthernet") return;
                UdpWatbusClient2 = new UdpClient();
                EndPoint2 = new IPEndPoint(IPAddress.Parse(DeviceList[1].DeviceInfo.Location), WatbusUdpPort);

                UdpWatbusClient2.Connect(EndPoint2);
                UdpWatbusClient2.Send(Unsubscribe, Unsubscribe.Length);
                UdpWatbusClient2.Send(Subscribe, Subscribe.Length);
                DeviceList[1].UdpClient = UdpWatbusClient2;
                DeviceList[1].UdpEndPoint = EndPoint2;




                while (ClosePort == false)
                {
                    Byte[] rxData = UdpWatbusClient2.Receive(ref EndPoint2);
                    Metrics.CountDev2++;
                    DeviceList[1].DeviceInfo.PingCount++;
                    ParseIncoming(DeviceList[1], rxData);

                    if (count++ > 40000)
                    {
                        UdpWatbusClient2.Send(Subscribe, Subscribe.Length);
                        count = 0;
                    }
                    else
                    {
                        switch (cycleReadCount++)
                        {
                            case 0:
                                break;
                            case 1:
                                UdpWatbusClient2.Send(ExtraReads, ExtraReads.Length);
                                break;
                            case 2:
                                UdpWatbusClient2.Send(ReadMetrology, ReadMetrology.Length);
                                break;
                            case 3:
                                UdpWatbusClient2.Send(ReadsAts, ReadsAts.Length);
                                break;
                            default:
                                cycleReadCount = 0;
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (UdpWatbusClient2 != null)
                {
                    SendUnsubscribe(UdpWatbusClient2);
                    Thread.Sleep(50);
                    UdpWatbusClient2.Close();
                }
            }
        }
        //##################################################################################
        void Task3()
        {
            // Same loop as Task1, for DeviceList[2], using client, endpoint, thread and counter 3.
            uint count = 0;
            int cycleReadCount = 0;
            try
            {
                if (DeviceList[2].ConnectionType != "WatbusEthernet") return;
                UdpWatbusClient3 = new UdpClient();
                EndPoint3 = new IPEndPoint(IPAddress.Parse(DeviceList[2].DeviceInfo.Location), WatbusUdpPort);

                UdpWatbusClient3.Connect(EndPoint3);
                UdpWatbusClient3.Send(Unsubscribe, Unsubscribe.Length);
                UdpWatbusClient3.Send(Subscribe, Subscribe.Length);
                DeviceList[2].UdpClient = UdpWatbusClient3;
                DeviceList[2].UdpEndPoint = EndPoint3;

                while (ClosePort == false)
                {
                    // Blocks until the next datagram from slot 2's device, exactly as in Task1.
                    Byte[] rxData = UdpWatbusClient3.Receive(ref EndPoint3);
                    Metrics.CountDev3++;
                    DeviceList[2].DeviceInfo.PingCount++;
                    ParseIncoming(DeviceList[2], rxData);

                    if (count++ > 40000)
                    {
                        UdpWatbusClient3.Send(Subscribe, Subscribe.Length);
                        count = 0;
                    }
                    else
                    {
                        switch (cycleReadCount++)
                        {
                            case 0:
                                break;
                            case 1:
                                UdpWatbusClient3.Send(ExtraReads, ExtraReads.Length);
                                break;
                            case 2:
                                UdpWatbusClient3.Send(ReadMetrology, ReadMetrology.Length);
                                break;
                            case 3:
                                UdpWatbusClient3.Send(ReadsAts, ReadsAts.Length);
                                break;
                            default:
                                cycleReadCount = 0;
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (UdpWatbusClient3 != null)
                {
                    SendUnsubscribe(UdpWatbusClient3);
                    Thread.Sleep(50);
                    UdpWatbusClient3.Close();
                }
            }
        }
        //##################################################################################
        void Task4()
        {
            // Same loop as Task1, for DeviceList[3], using client, endpoint, thread and counter 4.
            uint count = 0;
            int cycleReadCount = 0;
            try
            {
                if (DeviceList[3].ConnectionType != "WatbusEthernet") return;
                UdpWatbusClient4 = new UdpClient();
                EndPoint4 = new IPEndPoint(IPAddress.Parse(DeviceList[3].DeviceInfo.Location), WatbusUdpPort);

                UdpWatbusClient4.Connect(EndPoint4);
                UdpWatbusClient4.Send(Unsubscribe, Unsubscribe.Length);
                UdpWatbusClient4.Send(Subscribe, Subscribe.Length);
                DeviceList[3].UdpClient = UdpWatbusClient4;
                DeviceList[3].UdpEndPoint = EndPoint4;

                while (ClosePort == false)
                {
                    Byte[] rxData = UdpWatbusClient4.Receive(ref EndPoint4);
                    Metrics.CountDev4++;
                    DeviceList[3].DeviceInfo.PingCount++;
                    ParseIncoming(DeviceList[3], rxData);

                    // Subscribe is resent on the 40002nd datagram since the last reset, as in
                    // Task1.
                    if (count++ > 40000)
                    {
                        UdpWatbusClient4.Send(Subscribe, Subscribe.Length);
                        count = 0;
                    }
                    else
                    {
                        switch (cycleReadCount++)
                        {
                            case 0:
                                break;
                            case 1:
                                UdpWatbusClient4.Send(ExtraReads, ExtraReads.Length);
                                break;
                            case 2:
                                UdpWatbusClient4.Send(ReadMetrology, ReadMetrology.Length);
                                break;
                            case 3:
                                UdpWatbusClient4.Send(ReadsAts, ReadsAts.Length);
                                break;
                            default:
                                cycleReadCount = 0;
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (UdpWatbusClient4 != null)
                {
                    SendUnsubscribe(UdpWatbusClient4);
                    Thread.Sleep(50);
                    UdpWatbusClient4.Close();
                }
            }
        }


        //##################################################################################
        void ParseIncoming(DeviceClass Dev, byte[] RxData)
        {
            bool done = false;
            int myCount = 0;
            int RxIndex = 0;
            UInt16 NumPts = 0;
            byte[] scratch = new byte[2];
            byte[] scratchResult = new byte[4];

            // A datagram shorter than two bytes has no complete header and is ignored.
            if (RxData == null || RxData.Length < 2) return;

            byte IoId = RxData[RxIndex++];
            Byte ServiceType = RxData[RxIndex++];

            // Service 0x04 carries a 4-byte session id and a 2-byte point count. Service 0x06
            // carries an item number byte and a 2-byte count. Any other service goes straight to
            // the points after the two header bytes, with NumPts left at 0.
            switch (ServiceType)
            {
                case 0x04:
                    if (RxData.Length - RxIndex < 6) return;
                    // Header fields are read in host byte order through BitConverter, while the
                    // point values below are reordered from most significant byte first.
                    UInt32 SessionId = BitConverter.ToUInt32(RxData, RxIndex);
                    RxIndex += 4;
                    NumPts = BitConverter.ToUInt16(RxData, RxIndex);
                    RxIndex += 2;
                    break;

                case 0x06:
                    if (RxData.Length - RxIndex < 3) return;
                    Byte ItemNum = RxData[RxIndex++];
                    NumPts = BitConverter.ToUInt16(RxData, RxIndex);
                    RxIndex += 2;

                    break;
            }

            // Each point is a class byte, an instance byte, a member byte and a type byte,
            // followed by a value whose length depends on the type.
            while (!done)
            {
                CmiPoint Point = new CmiPoint();
                bool pointComplete = false;

                if (RxIndex >= RxData.Length)
                    break;

                // Running past the end of RxData throws IndexOutOfRangeException. The catch leaves
                // pointComplete false, so parsing stops and the partial point is dropped.
                try
                {
                    Point.Class = RxData[RxIndex++];
                    Point.Instance = RxData[RxIndex++];
                    Point.Member = RxData[RxIndex++];
                    Point.DataType = RxData[RxIndex++];

                    // A type not listed here reads no value bytes, so the next point is taken to
                    // start right after the type byte.
                    switch (Point.DataType)
                    {
                        case 0x01:  //CMI_SIGNED_CHAR
                            Point.ByteValue = RxData[RxIndex++];

                            break;

                        case 0x02:  //CMI_UNSIGNED_CHAR
                            Point.ByteValue = RxData[RxIndex++];

                            break;

                        case 0x03:  //CMI_UWORD_T
                            // Values arrive most significant byte first, and writing them into
                            // scratch in reverse gives the value on a little-endian host. Bytes 01
                            // F4 give 500.
                            scratch[1] = RxData[RxIndex++];
                            scratch[0] = RxData[RxIndex++];
                            Point.UInt16Value = BitConverter.ToUInt16(scratch, 0);
                            break;

                        case 0x04:  //CMI_SWORD_T
                            scratch[1] = RxData[RxIndex++];
                            scratch[0] = RxData[RxIndex++];
                            Point.Int16Value = BitConverter.ToInt16(scratch, 0);
                            break;

                        case 0x05:  //CMI_UINT32_T
                            // The same reversal over 4 bytes: 00 00 01 F4 gives 500.
                            scratchResult[3] = RxData[RxIndex++];
                            scratchResult[2] = RxData[RxIndex++];
                            scratchResult[1] = RxData[RxIndex++];
                            scratchResult[0] = RxData[RxIndex++];
                            Point.UInt32Value = BitConverter.ToUInt32(scratchResult, 0);
                            break;

                        case 0x06:  //CMI_INT32_T
                            scratchResult[3] = RxData[RxIndex++];
                            scratchResult[2] = RxData[RxIndex++];
                            scratchResult[1] = RxData[RxIndex++];
                            scratchResult[0] = RxData[RxIndex++];
                            Point.Int32Value = BitConverter.ToInt32(scratchResult, 0);
                            break;

                        case 0x09:  //CMI_STRING_T
                            int nCharsString = RxData[RxIndex++];
                            // The bytes are decoded as ASCII characters, so bytes 0x41 0x42
                            // become "AB". A length byte larger than what remains throws and
                            // ends parsing.
                            Point.StringValue = Encoding.ASCII.GetString(RxData, RxIndex, nCharsString);
                            RxIndex += nCharsString;
                            break;

                        case 0x0F:  //CMI_BYTEBIT_ARRAY
                            // A length byte is read, then 2 bytes in most-significant-first order
                            // become UInt16Value. The cursor always moves 3 bytes, whatever that
                            // length byte says.
                            int nCharsBit = RxData[RxIndex++];
                            scratch[1] = RxData[RxIndex++];
                            scratch[0] = RxData[RxIndex++];
                            Point.UInt16Value = BitConverter.ToUInt16(scratch, 0);
                            break;

                        case 0x07:  //CMI_WORDBIT_ARRAY
                            int nCharsWordBit = RxData[RxIndex++];
                            scratch[1] = RxData[RxIndex++];
                            scratch[0] = RxData[RxIndex++];
                            Point.UInt16Value = BitConverter.ToUInt16(scratch, 0);
                            break;

                        case 0x08: //ITEM_TYPE_FLOAT_MSB
                            // Float bytes arrive most significant first: 42 C8 00 00 gives 100.0.
                            scratchResult[3] = RxData[RxIndex++];
                            scratchResult[2] = RxData[RxIndex++];
                            scratchResult[1] = RxData[RxIndex++];
                            scratchResult[0] = RxData[RxIndex++];
                            Point.FloatValue = BitConverter.ToSingle(scratchResult, 0);
                            break;

                        case 0x0C: //CMI_ITEM_REF_TYPE
                            // On the wire, a reference value is ordered class, member, instance.
                            Point.CmiValue.ClassId = RxData[RxIndex++];
                            Point.CmiValue.MemberId = RxData[RxIndex++];
                            Point.CmiValue.InstanceId = RxData[RxIndex++];
                            break;
                    }
                    pointComplete = true;
                }
                catch
                {
                }

                if (!pointComplete)
                    break;

                // Failures while loading or storing the point are swallowed, so one bad point is
                // not stored but the rest of the datagram is still parsed.
                try
                {
                    ComplexValue CompVal = new ComplexValue();
                    CompVal.WatbusDictionaryRef = WatbusDictionary;
                    CompVal.LoadViaCmiPoint(Point);


                    // Only points of classes 0x81, 0x85 and 0x84 are stored on the device; other
                    // parsed points are discarded.
                    if (Point.Class == 0x81 || Point.Class == 0x85 || Point.Class == 0x84)
                    {
                        Dev.AddReceivedDataToDevice(Point.Class, Point.Member, Point.Instance, CompVal);
                    }
                }
                catch
                {
                }

                // myCount stays 0, so this test stops the loop after the first point only when
                // NumPts is 0 (any service other than 0x04 or 0x06, or a count of 0). Otherwise,
                // reaching the end of RxData ends the loop.
                if (myCount >= NumPts)
                    done = true;

                if (RxIndex >= RxData.Length)
                    done = true;
            }
        }

            
        //##################################################################################
        void SendBackgroundItem(DeviceClass Dev, string Item)
        {
        }
        //##################################################################################
        public void CloseSocket()
        {
            // Raises the flag, then unsubscribes and closes each socket, which also ends a
            // receive that is still waiting for a datagram.
            ClosePort = true;
            StopClient(UdpWatbusClient1);
            StopClient(UdpWatbusClient2);
            StopClient(UdpWatbusClient3);
            StopClient(UdpWatbusClient4);
            Thread.Sleep(50);

        }

        /// <summary>
        /// A slot whose Task never created a socket has nothing to close and is skipped.
        /// </summary>
        private void StopClient(UdpClient Client)
        {
            if (Client == null) return;
            SendUnsubscribe(Client);
            Client.Close();
        }

        /// <summary>
        /// Send errors, such as on a socket that is already closed, are ignored so that shutdown
        /// carries on.
        /// </summary>
        private void SendUnsubscribe(UdpClient Client)
        {
            try
            {
                Client.Send(Unsubscribe, Unsubscribe.Length);
            }
            catch (Exception)
            {
            }
        }

        //##################################################################################
        //##################################################################################
    }
}
namespace Talvevan
{
    /// <summary>
    /// One member of a class as the dictionary lists it; GetMemberList takes MemberId from entries
    /// like this.
    /// </summary>
    public class MemberDetailsClass
    {
        public String Name;
        public Byte MemberId;
        public String Access;
        public String DataType;
        public int DisplayLevel;
        public Boolean Saveable;
    }

    /// <summary>
    /// One class in the dictionary, with its members kept in the order they are listed.
    /// </summary>
    public class ClassDetailsClass
    {
        public String ClassName;
        public Byte ClassId;
        public UInt16 CoeIndex;
        public byte CoeOffset;
        public int DisplayLevel;
        public List<MemberDetailsClass> Members = new List<MemberDetailsClass>();
    }

    /// <summary>
    /// One row of the enum text table: a number and the text for it.
    /// </summary>
    public class EnumListClass
    {
        public ushort EnumNumber;
        public String Text;
    }

    /// <summary>
    /// Reads the table in its constructor, so each new instance reads the CSV file again.
    /// </summary>
    public class WatbusTextClass
    {
        public List<EnumListClass> EnumList = new List<EnumListClass>();
        public WatbusTextClass()
        {
            LoadTextFromFile();
        }


        void LoadTextFromFile()
        {
            // A relative path, so it is resolved against the process's current working directory.
            string fileName = "DeviceData/WatbusText.csv";
            if (!File.Exists(fileName))
            {
                // When the file is missing, a message box is shown and EnumList stays empty.
                MessageBox.Show("Couldn't find file: " + fileName);
            }
            else
            {

                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader Reader = new StreamReader(fs);

                // The first line is read and discarded; rows start on the second line.
                if (!Reader.EndOfStream)
                {
                    string line = Reader.ReadLine();
                }

                while (!Reader.EndOfStream)
                {

                    string line = Reader.ReadLine();
                    // Splits on every comma, so only the part of the text before a comma is kept.
                    // A line with no comma throws IndexOutOfRangeException at Fields[1], and the
                    // exception leaves the constructor.
                    string[] Fields = line.Split(',');

                    // Convert.ToUInt16 throws FormatException for text that is not a number and
                    // OverflowException for a value above 65535. Either exception leaves the
                    // constructor with the rows read so far.
                    ushort Num = Convert.ToUInt16(Fields[0]);
                    string TextValue = Fields[1];

                    EnumListClass NewEnum = new EnumListClass();
                    NewEnum.EnumNumber = Num;
                    NewEnum.Text = TextValue;

                    EnumList.Add(NewEnum);

                }
                // Closing the reader also closes fs.
                Reader.Close();
            }
        }

    }
}
