using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Talvevan.EZZone.Watbus.Connection
{
    /// <summary>
    /// Watbus link over Ethernet: each request frame goes as one UDP datagram to the location's
    /// host on the Watbus UDP port, and the reply datagram is the reply frame. A location reaches
    /// the controllers at their zones: a frame for a controller goes with its bus address before
    /// it (0x00, 15 + zone), as the serial link puts it on the bus; a request for another device
    /// type has nothing to reach and is answered at once as timed out.
    /// </summary>
    public class Enet : IWatbusLink
    {
        #region IWatbusLink Public Methods

        public Enet(string Location)
        {
            myLocation = Location;
            try
            {
                udpClient = new UdpClient();
                udpClient.Client.ReceiveTimeout = replyTimeoutMs;
                udpClient.Connect(Location, WatbusUdpPort);
                portOpen = true;
            }
            catch (Exception)
            {
                portOpen = false;
                return;
            }

            sendThread = new Thread(new ThreadStart(SendThread));
            sendThread.Name = "EnetSendThread";
            sendThread.IsBackground = true;
            sendThread.Start();
        }

        public bool IsOpen
        {
            get { return portOpen; }
        }

        public InterfaceType BusInterfaceType
        {
            get { return InterfaceType.Ethernet; }
        }

        public string BusLocation
        {
            get { return myLocation; }
        }

        public void Reset()
        {
        }

        public void RegisterDeviceChangedMethod(DeviceChanged deviceChangedMethod)
        {
        }

        public void RegisterReceivedPacketMethod(ReceivedPacket receivedPacketMethod)
        {
            responseHandlerMethod = receivedPacketMethod;
        }

        public bool PauseSending { get; set; }

        public event EventHandler ReceivedBufferEmptyWhilePaused;

        public void SendPacket(DeviceType deviceType, int zone, WatbusLinkFrameType frameType, byte[] packet, uint transactionId)
        {
            if (!portOpen)
                return;

            SendPacketInfo sendPacketInfo = new SendPacketInfo();
            sendPacketInfo.deviceType = deviceType;
            sendPacketInfo.zone = zone;
            sendPacketInfo.frameType = frameType;
            sendPacketInfo.packet = (byte[])packet.Clone();
            sendPacketInfo.packetId = transactionId;
            // Only a request expecting a reply is sent again when no reply comes.
            sendPacketInfo.maxTries = (frameType == WatbusLinkFrameType.RequestExpectingReply) ? 3 : 1;

            lock (requestQueue)
            {
                requestQueue.Enqueue(sendPacketInfo);
            }
            requestWaiting.Set();
        }

        /// <summary>
        /// Drops the queued requests for the destination zone; each is answered as timed out.
        /// </summary>
        public void Flush(int destination)
        {
            List<SendPacketInfo> flushed;
            lock (requestQueue)
            {
                flushed = requestQueue.Where(p => p.zone == destination).ToList();
                Queue<SendPacketInfo> kept = new Queue<SendPacketInfo>(requestQueue.Where(p => p.zone != destination));
                requestQueue.Clear();
                foreach (SendPacketInfo p in kept)
                    requestQueue.Enqueue(p);
            }
            foreach (SendPacketInfo p in flushed)
            {
                Deliver(p, WatbusLinkFrameType.ReplyTimeout, new byte[0]);
            }
        }

        /// <summary>
        /// With flush set, the requests still queued are sent before the link closes.
        /// </summary>
        public void Close(bool flush)
        {
            if (!portOpen)
                return;

            if (flush)
            {
                for (int i = 0; i < 50 && SendQueueSize > 0; i++)
                    Thread.Sleep(100);
            }
            portOpen = false;
            requestWaiting.Set();
            udpClient.Close();
        }

        public int QueueSize
        {
            get { return SendQueueSize; }
        }

        public int SendQueueSize
        {
            get
            {
                lock (requestQueue)
                {
                    return requestQueue.Count;
                }
            }
        }

        /// <summary>
        /// Replies are handed on as they arrive, so nothing waits in a receive queue.
        /// </summary>
        public int ReceiveQueueSize
        {
            get { return 0; }
        }

        public long TotalSentItems
        {
            get { return Interlocked.Read(ref totalSentItems); }
        }

        public long TotalReceivedItems
        {
            get { return Interlocked.Read(ref totalReceivedItems); }
        }

        public long TotalFailedReceivedItems
        {
            get { return Interlocked.Read(ref totalFailedReceivedItems); }
        }

        public TimeSpan TypicalTimePerQueueItem
        {
            get { return typicalRequestTime; }
        }

        #endregion IWatbusLink Public Methods

        #region sending methods

        private class SendPacketInfo
        {
            internal DeviceType deviceType;
            internal int zone;
            internal WatbusLinkFrameType frameType;
            internal byte[] packet;
            internal uint packetId;
            internal int maxTries;
        }

        private void SendThread()
        {
            while (portOpen)
            {
                requestWaiting.WaitOne(50);
                if (PauseSending)
                {
                    if (ReceivedBufferEmptyWhilePaused != null)
                        ReceivedBufferEmptyWhilePaused(this, new EventArgs());
                    continue;
                }

                SendPacketInfo request = null;
                lock (requestQueue)
                {
                    if (requestQueue.Count > 0)
                        request = requestQueue.Dequeue();
                }
                if (request == null)
                    continue;

                try
                {
                    Transfer(request);
                }
                catch (ObjectDisposedException)
                {
                    // the link was closed while the request was on its way
                }
                if (SendQueueSize > 0)
                    requestWaiting.Set();
            }
        }

        private void Transfer(SendPacketInfo request)
        {
            bool expectingReply = request.frameType == WatbusLinkFrameType.RequestExpectingReply;
            if (expectingReply && request.deviceType != DeviceType.Controller)
            {
                Deliver(request, WatbusLinkFrameType.ReplyTimeout, request.packet);
                return;
            }

            byte[] datagram = request.packet;
            if (request.deviceType == DeviceType.Controller)
                datagram = new byte[] { 0x00, (byte)(ControllerAddressBase + request.zone) }.Concat(request.packet).ToArray();

            DateTime start = DateTime.Now;
            for (int tries = 0; tries < request.maxTries; tries++)
            {
                // a reply that came too late for an earlier request is dropped
                while (udpClient.Available > 0)
                {
                    IPEndPoint ignored = null;
                    udpClient.Receive(ref ignored);
                }

                udpClient.Send(datagram, datagram.Length);
                Interlocked.Increment(ref totalSentItems);
                if (!expectingReply)
                    return;

                try
                {
                    IPEndPoint from = null;
                    byte[] reply = udpClient.Receive(ref from);
                    typicalRequestTime = DateTime.Now.Subtract(start);
                    // an empty reply: no controller at that address answered
                    Deliver(request, FrameTypeOf(reply), reply.Length > 0 ? reply : request.packet);
                    return;
                }
                catch (SocketException)
                {
                    // no reply within the timeout: try again
                }
            }
            Deliver(request, WatbusLinkFrameType.ReplyTimeout, request.packet);
        }

        /// <summary>
        /// The first byte of a frame gives its type, as on the serial link.
        /// </summary>
        private static WatbusLinkFrameType FrameTypeOf(byte[] frame)
        {
            switch (frame.Length > 1 ? frame[0] : 0)
            {
                case 1:
                    return WatbusLinkFrameType.RequestExpectingReply;
                case 2:
                    return WatbusLinkFrameType.Reply;
                case 3:
                    return WatbusLinkFrameType.Broadcast;
                default:
                    return WatbusLinkFrameType.ReplyTimeout;
            }
        }

        private void Deliver(SendPacketInfo request, WatbusLinkFrameType frameType, byte[] packet)
        {
            if (frameType == WatbusLinkFrameType.Reply)
                Interlocked.Increment(ref totalReceivedItems);
            else
                Interlocked.Increment(ref totalFailedReceivedItems);

            if (responseHandlerMethod != null)
            {
                responseHandlerMethod(request.deviceType, request.zone, frameType, packet.Length, packet, request.packetId);
            }
        }

        #endregion sending methods

        #region location methods

        public static void Init()
        {
        }

        public static int PortScanTimeMs
        {
            get { return portScanTime; }
            set
            {
                if (value > 0)
                    portScanTime = value;
            }
        }

        /// <summary>
        /// A location can be opened when its host name or address resolves.
        /// </summary>
        internal static bool CanOpenPort(string location)
        {
            try
            {
                return Dns.GetHostAddresses(location).Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static event EventHandler AvailableLocationsChanged;

        internal static List<WatbusLocation> AvailableLocations
        {
            get
            {
                lock (availableLocations)
                {
                    return new List<WatbusLocation>(availableLocations);
                }
            }
        }

        /// <summary>
        /// The host is the location and its unique id, so a host is listed once.
        /// </summary>
        internal static WatbusLocation AddLocation(string HostNameOrAddress, string Description)
        {
            WatbusLocation location = new WatbusLocation(InterfaceType.Ethernet, HostNameOrAddress, Description, HostNameOrAddress, HostNameOrAddress);
            AddLocation(location);
            return location;
        }

        internal static void AddLocation(WatbusLocation Location)
        {
            lock (availableLocations)
            {
                if (availableLocations.Contains(Location))
                    return;
                availableLocations.Add(Location);
            }
            if (AvailableLocationsChanged != null)
                AvailableLocationsChanged(null, EventArgs.Empty);
        }

        internal static void RemoveLocation(WatbusLocation Location)
        {
            bool removed;
            lock (availableLocations)
            {
                removed = availableLocations.Remove(Location);
            }
            if (removed && AvailableLocationsChanged != null)
                AvailableLocationsChanged(null, EventArgs.Empty);
        }

        #endregion location methods

        #region declarations

        /// <summary>
        /// The Watbus-over-UDP port, as the program's own UDP class uses it.
        /// </summary>
        private const int WatbusUdpPort = 44820;
        private const int replyTimeoutMs = 300;
        private const int ControllerAddressBase = 15;

        private static List<WatbusLocation> availableLocations = new List<WatbusLocation>();
        private static int portScanTime = 10000;

        private string myLocation;
        private UdpClient udpClient;
        private Thread sendThread;
        private volatile bool portOpen;
        private Queue<SendPacketInfo> requestQueue = new Queue<SendPacketInfo>();
        private AutoResetEvent requestWaiting = new AutoResetEvent(false);
        private ReceivedPacket responseHandlerMethod;
        private long totalSentItems;
        private long totalReceivedItems;
        private long totalFailedReceivedItems;
        private TimeSpan typicalRequestTime = TimeSpan.FromMilliseconds(0);

        #endregion declarations
    }
}
