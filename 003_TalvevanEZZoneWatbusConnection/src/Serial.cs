/*
 * Drives a Watbus serial link through a native link library: callers queue request frames with
 * SendPacket, the library pulls them one at a time through the TokenObtained callback and reports
 * replies, timeouts and unsolicited frames through UpCall, and a background thread hands those
 * results to the registered handler. The request and response queues are the state shared by
 * caller threads, the library's callbacks and that thread, and each is guarded by its own
 * SyncRoot; where both are taken, the request lock comes first. Only one request is in flight at a
 * time, held in PacketLastSent until a matching reply or final timeout clears it. A static part
 * runs a low-priority thread that scans for serial ports the library can open and raises
 * AvailableLocationsChanged when that set changes. Device type and zone are mapped to one-byte bus
 * addresses and back by fixed ranges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace Talvevan.EZZone.Watbus.Connection
{
    /// <summary>
    /// Each instance owns one COM port, its two queues and its response thread, while the port
    /// scan, the receive pool and UpdatePorts are static and shared by all instances.
    /// </summary>
    public class Serial : IWatbusLink
    {
        //IWatbusLink public methods
        #region IWatbusLink Public Methods

        public Serial(string ComPort)
        {
            // Set the port number for this Serial Interface.
            myPortNumber = Int32.Parse(ComPort);
            // lastRequestTime, typicalRequestTime and packetCounter feed the running per-packet
            // time estimate that TokenObtained updates; starting at zero, the first update yields
            // only 1/11 of the measured average, for example 100 ms measured gives about 9 ms, and
            // the estimate climbs from there.
            lastRequestTime = DateTime.Now;
            typicalRequestTime = TimeSpan.FromMilliseconds(0);
            packetCounter = 0;

            // Set the callback methods for the serial api
            this.tokenObtainedDel = new TokenObtainedDel(TokenObtained);
            // The delegates are kept in fields so they stay reachable as long as this object is; a
            // delegate collected by the garbage collector would leave the native library calling
            // into freed code.
            this.upCallDel = new UpCallDel(UpCall);

            //Initialize the Request and Response Queues
            watbusRequestQueue = new Queue();
            // Non-generic Queue objects; their SyncRoot is the lock that every method below takes
            // before touching them.
            watbusResponseQueue = new Queue();

            //Start the processing thread.
            processResponseThread = new Thread(new ThreadStart(this.ProcessResponseThread));
            processResponseThread.Name = "processResponseThread";
            processResponseThread.IsBackground = true;
            // The response thread starts before the library is initialised, so it is already
            // waiting when the library first calls UpCall.
            processResponseThread.Start();

            //Start sending packets
            PauseSending = false;

            //Try to init the serial link/watbus api
            //Different methods depending on whether this is a 32 or 64 bit processor/OS
            int initStatus;
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, which picks
            // SerialLink64.dll or SerialLink.dll; the same test selects the library in every
            // native call below.
            if (IntPtr.Size == 8)
            {
                try
                {
                    // The value 3 goes to the library's NodeAddress parameter; GetDeviceType and
                    // GetZone would decode address 3 as PC zone 4. The call goes through the
                    // virtual wrapper so a derived class can supply its own driver.
                    initStatus = Link64_Init((byte)myPortNumber,
                                                              3,
                                                              tokenObtainedDel,
                                                              upCallDel);
                }
                catch (Exception e)
                {
                    initStatus = -1;
                    throw new ApplicationException("Error trying to call WatbusLink64_Init", e);
                }
            }
            else
            {
                try
                {
                    initStatus = Link32_Init((byte)myPortNumber,
                                                              3,
                                                              tokenObtainedDel,
                                                              upCallDel);
                }
                catch (Exception e)
                {
                    initStatus = -1;
                    throw new ApplicationException("Error trying to call WatbusLink32_Init", e);
                }
            }
            // Init returns 0 on success; any other value leaves portOpen false, so SendPacket
            // drops every frame, Close returns at once and the finalizer skips cleanup.
            if (initStatus != 0)
            {
                portOpen = false;
            }
            else
            {
                // UpdatePorts wakes the static port scan now instead of after PortScanTimeMs, so
                // the available list is rebuilt with this port open.
                portOpen = true;
                
                //Set autoevent at the end to force an update of all serial port statuses
                UpdatePorts.Set();
            }
        }

        /// <summary>
        /// Runs on the finalizer thread when an instance is collected; it uninitialises the library
        /// only if portOpen is still true, since Close or a failed Init has already left it false.
        /// </summary>
        ~Serial()
        {
            if (portOpen)
                cleanup();
        }

        //Clean up resources when we close down.
        private void cleanup()
        {
            // portOpen is cleared first so SendPacket stops queuing while the library is torn
            // down.
            portOpen = false;

            // Uninit errors are swallowed so the remaining shutdown steps still run.
            try
            {
                if (IntPtr.Size == 8)
                {
                    Link64_UnInit();
                }
                else
                {
                    Link32_UnInit();
                }
            }
            catch
            {
                //Catch exceptions thrown if we haven't already closed the port
            }

            // Clearing the flag and then setting waitForResponse lets ProcessResponseThread leave
            // its loop after its current pass instead of waiting out its 50 ms poll; the thread
            // then closes the event itself. UpdatePorts triggers a rescan now that the port is
            // released.
            processResponseThreadRunning = false;
            waitForResponse.Set();
            UpdatePorts.Set();
            // Anything still queued is discarded without reaching the handler.
            watbusRequestQueue.Clear();
            watbusResponseQueue.Clear();
        }

        public static void Init()
        {
            //used as a way to run static constructor before other methods.
        }

        public InterfaceType BusInterfaceType
        {
            get { return InterfaceType.Serial; }
        }

        public string BusLocation
        {
            // Port number 3 gives "COM3".
            get { return "COM" + myPortNumber.ToString(); }
        }

        public void Reset()
        {
        }

        public void RegisterDeviceChangedMethod(DeviceChanged deviceChangedMethod)
        {
        }

        /// <summary>
        /// Only one handler is kept; a later registration replaces the earlier one, and until one
        /// is set ProcessResponseThread returns results to the pool without delivering them.
        /// </summary>
        public void RegisterReceivedPacketMethod(ReceivedPacket receivedPacketMethod)
        {
            responseHandlerMethod = receivedPacketMethod;
        }

        /// <summary>
        /// While true, TokenObtained dequeues no new request, though an outstanding request can
        /// still be resent. TokenObtained also sets it when an address-change frame goes out, and
        /// apart from the constructor nothing in this class sets it back to false.
        /// </summary>
        public bool PauseSending { get; set; }

        /// <summary>
        /// Raised from ProcessResponseThread, with the response queue lock held, each time it finds
        /// the queue empty while PauseSending is true, which can be as often as every 50 ms;
        /// exceptions from handlers are swallowed.
        /// </summary>
        public event EventHandler ReceivedBufferEmptyWhilePaused;
        #endregion IWatbusLink Public Methods

        //processing received packets to return to the ViewPlugins interface
        #region Response Processing Methods
        private void ProcessResponseThread()
        {
            ReceivePacketInfo rplyPacketInfo = null; //Need to initialize to null to shutup compiler
            processResponseThreadRunning = true;
            while (processResponseThreadRunning)
            {
                // Wakes when UpCall or cleanup sets the event, or after 50 ms at most; the timeout
                // also picks up entries Flush enqueues, since Flush does not set the event.
                waitForResponse.WaitOne(50);
                bool haveMoreItems;
                // Takes one entry per lock hold and calls the handler after releasing the lock, so
                // UpCall can keep enqueuing while a slow handler runs; the inner loop ends when
                // the queue is found empty.
                do
                {
                    //Make sure we have some response
                    bool lockObtained=false;
                    try
                    {
                        Monitor.Enter(watbusResponseQueue.SyncRoot, ref lockObtained);
                        if (watbusResponseQueue.Count > 0 )
                        {
                            rplyPacketInfo = (ReceivePacketInfo)watbusResponseQueue.Dequeue();
                            haveMoreItems = true;
                        }
                        else
                        {
                            haveMoreItems = false;

                            if (PauseSending && ReceivedBufferEmptyWhilePaused != null)
                            {
                                try
                                {
                                    ReceivedBufferEmptyWhilePaused(this, new EventArgs());
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (lockObtained)
                            Monitor.Exit(watbusResponseQueue.SyncRoot);
                    }


                    if (haveMoreItems)
                    {
                        if (responseHandlerMethod != null)
                        {
                            // The handler receives the device type and zone decoded from the
                            // source address rather than the raw address; source 5, for example,
                            // arrives as RUI zone 2.
                            responseHandlerMethod(GetDeviceType((int)rplyPacketInfo.sourceAddress),
                                                  GetZone(rplyPacketInfo.sourceAddress),
                                                  rplyPacketInfo.frameType,
                                                  rplyPacketInfo.packetLength,
                                                  rplyPacketInfo.packet,
                                                  rplyPacketInfo.packetId);
                        }
                        // Each dequeued entry goes back to the shared receivePool after the
                        // handler has run, whether or not a handler is registered.
                        receivePool.Free(rplyPacketInfo);
                    }
                } while (haveMoreItems);
            }
            // The event is closed only after the loop has exited, which cleanup arranges by
            // clearing processResponseThreadRunning before it sets the event.
            waitForResponse.Close();
        }

        private void DisplayErrorMessage(string ErrorMessage)
        {
        }
        #endregion Response Processing Methods

        // Transmitting Related Methods
        #region sending methods

        #region Message Type Classes
        // Request packets to send to device.
        internal class SendPacketInfo
        {
            /// <summary>
            /// Bus address from GetAddress, or 0xFF for broadcasts; UpCall compares it with a
            /// reply's source before accepting the reply.
            /// </summary>
            internal byte targetAddress;
            /// <summary>
            /// 1 asks the library to wait for a reply; with 0, TokenObtained frees the frame
            /// straight after sending it.
            /// </summary>
            internal byte expectingReply;
            /// <summary>
            /// Copy of packet[1]; Close keeps queued frames whose value is 0x04 and discards the
            /// rest.
            /// </summary>
            internal byte functionCode;

            /// <summary>
            /// 3 for RequestExpectingReply and 1 otherwise; UpCall ignores failure reports while
            /// timesSent is below it.
            /// </summary>
            internal int maxTries;

            //Need these two for sending to receive event queue.
            internal int timesSent;
            /// <summary>
            /// The caller's transactionId, copied onto the reply or timeout so the handler can
            /// match it to its request.
            /// </summary>
            internal uint packetId;

            /// <summary>
            /// Set for ChangeAddressRequest frames; sending one sets PauseSending.
            /// </summary>
            internal bool addressChange;

            //Pointers into Unmanaged memory.
            internal ushort aduFrameSize;
            /// <summary>
            /// Unmanaged copy of the frame made with AllocHGlobal; TokenObtained, UpCall, Flush or
            /// Close frees it, depending on how the request ends.
            /// </summary>
            internal IntPtr aduFrame;
        }
        #endregion Message Type Classes

        //send up to max delegate and give us address
        public void SendPacket(DeviceType deviceType, int zone, WatbusLinkFrameType frameType, byte[] packet, uint transactionId)
        {
            // Frames sent while the port is closed are dropped silently, with no timeout reported
            // to the handler.
            if (!portOpen)
                return;

            // packet needs at least two bytes: packet[0] sizes the copy and packet[1] becomes
            // functionCode.
            SendPacketInfo sendPacketInfo = new SendPacketInfo();

            //bufferPointer, put those bytes into that buffer
            int size = Marshal.SizeOf(packet[0]) * packet.Length;
            // Marshal.SizeOf of a byte is 1, so size equals packet.Length.
            sendPacketInfo.aduFrame = Marshal.AllocHGlobal(size);
            Marshal.Copy(packet, 0, sendPacketInfo.aduFrame, size);

            //need address from devicetype and zone
            if (frameType == WatbusLinkFrameType.Broadcast)
            {
                // Broadcasts go to 0xFF whatever deviceType and zone were passed.
                sendPacketInfo.targetAddress = 0xFF;
            }
            else
            {
                // Convert.ToByte throws OverflowException when the mapped address is outside 0 to
                // 255, for example PC with zone 0, which maps to -1.
                sendPacketInfo.targetAddress = Convert.ToByte(GetAddress(deviceType, zone));
            }
            // The length handed to the library, and copied back into the result when the request
            // times out.
            sendPacketInfo.aduFrameSize = (ushort)packet.Length;

            //Set up the sender as this transactionID.
            sendPacketInfo.packetId = transactionId;

            if (frameType == WatbusLinkFrameType.ChangeAddressRequest)
            {
                sendPacketInfo.addressChange = true;
            }
            else
            {
                sendPacketInfo.addressChange = false;
            }

            // Only RequestExpectingReply frames get retries; replies, broadcasts and
            // address-change requests are sent once.
            if (frameType == WatbusLinkFrameType.RequestExpectingReply)
            {
                sendPacketInfo.maxTries = 3;
            }
            else
            {
                sendPacketInfo.maxTries = 1;
            }

            //otherwise the value shall be set to 0, not worry about it.
            if ((frameType == WatbusLinkFrameType.RequestExpectingReply) || (frameType == 0))
            {
                // A frame type whose enum value is 0 also asks for a reply.
                sendPacketInfo.expectingReply = (byte)1;
            }
            else
            {
                sendPacketInfo.expectingReply = (byte)0;
            }

            // timesSent counts sends of this frame; TokenObtained increments it only for frames
            // that expect a reply, and UpCall compares it with maxTries.
            sendPacketInfo.timesSent = 0;
            sendPacketInfo.functionCode = packet[1];

            bool lockObtained = false;
            try
            {
                // The timing window restarts only when the queue is empty and no window is open,
                // so idle time before a new burst is kept out of typicalRequestTime.
                Monitor.Enter(watbusRequestQueue.SyncRoot, ref lockObtained);
                // Signal updated timing if elapsed time before request is a lot longer than requested stream.
                if (watbusRequestQueue.Count == 0)
                {
                    //Get the latest time as of last request time.
                    if (packetCounter == 0)
                        lastRequestTime = DateTime.Now;
                }

                // The frame is only queued here; it goes out when the library next calls
                // TokenObtained.
                watbusRequestQueue.Enqueue(sendPacketInfo);
            }
            finally
            {
                if (lockObtained)
                    Monitor.Exit(watbusRequestQueue.SyncRoot);
            }
        }

        /// <summary>
        /// Called by the native library to offer this node the bus. It returns 1 after sending a
        /// frame and 0 when it sends nothing; while a request expecting a reply is outstanding,
        /// each call resends it instead of dequeuing a new one, which is how retries happen.
        /// </summary>
        private byte TokenObtained()
        {
            if (PacketLastSent == null)
            {
                // After an exchange that needed retries, UpCall sets this flag, and the next call
                // returns 0 once without dequeuing, leaving one token turn unused before the next
                // request.
                if (delaySendingNextPacket)
                {
                    //We don't get notified if there were retries, so we increase the delay between packets
                    //to try to start acquiring aggressively again.
                    delaySendingNextPacket = false;
                    return 0;
                }
                else
                {
                    bool lockObtained = false;
                    try
                    {
                        Monitor.Enter(watbusRequestQueue.SyncRoot, ref lockObtained);
                        // Nothing is dequeued while PauseSending is true; the frames stay queued,
                        // and the else branch still closes an open timing window.
                        if ((watbusRequestQueue.Count > 0) && (!PauseSending))
                        {
                            PacketLastSent = (SendPacketInfo)watbusRequestQueue.Dequeue();
                            // totalSentItems counts requests taken from the queue, not resends.
                            Interlocked.Increment(ref totalSentItems);
                            packetCounter += 1;
                            // compute new estimated time.
                            //Only try this if we've handled at least last few packets, this is to discard
                            //first time rope is stretched delays.
                            if (packetCounter > 10)
                            {
                                DateTime currentTime = DateTime.Now;
                                TimeSpan deltaTime = currentTime.Subtract(lastRequestTime);
                                // Every 11th dequeue folds the window's per-packet average into
                                // the estimate with weight 1/11: 11 packets in 1100 ms average 100
                                // ms, and an estimate of 200 ms becomes (100 + 2000) / 11, about
                                // 191 ms.
                                TimeSpan newAverageTime = new TimeSpan(
                                                                       ((deltaTime.Ticks / packetCounter) +
                                                                       (typicalRequestTime.Ticks)*10
                                                                      )/11);

                                typicalRequestTime = newAverageTime;
                                lastRequestTime = DateTime.Now;
                                packetCounter = 0;    //Start new counter zone.
                            }
                        }
                        else if (packetCounter > 0)
                        {
                            // When the queue runs dry or sending is paused, a partial window
                            // closes with weight 1/21 instead: 3 packets in 300 ms average 100 ms,
                            // so an estimate of 121 ms becomes (100 + 2420) / 21, which is 120 ms.
                            TimeSpan deltaTime = new TimeSpan(DateTime.Now.Subtract(lastRequestTime).Ticks);
                            TimeSpan newAverageTime = new TimeSpan(
                                                                   ((deltaTime.Ticks / packetCounter) +
                                                                   (typicalRequestTime.Ticks*20)
                                                                  )/21);

                            typicalRequestTime = newAverageTime;

                            lastRequestTime = DateTime.Now;
                            packetCounter = 0;    //Start new counter zone.
                        }


                    }
                    finally
                    {
                        if (lockObtained)
                            Monitor.Exit(watbusRequestQueue.SyncRoot);
                    }
                }
            }

            // If we still have a packet to send...
            if (PacketLastSent != null)
            {

                //If we're changing addresses, no one else should talk on this bus!
                bool isExceptionThrown = false;
                // Setting PauseSending before the send stops further dequeues while the address
                // change is on the bus.
                if (PacketLastSent.addressChange)
                {
                    PauseSending=true;
                }

                // A failed send increments timesSent and is rethrown wrapped in
                // ApplicationException, with PacketLastSent still holding the frame and its
                // unmanaged copy.
                try
                {
                    if (IntPtr.Size == 8)
                    {
                        Link64_SendFrame(PacketLastSent.targetAddress,
                                                          PacketLastSent.aduFrame,
                            /*aduFrameBytes*/             PacketLastSent.aduFrameSize,
                            /*ExpectingResponse*/         PacketLastSent.expectingReply);
                    }
                    else
                    {
                        Link32_SendFrame(PacketLastSent.targetAddress,
                                                          PacketLastSent.aduFrame,
                            /*aduFrameBytes*/             PacketLastSent.aduFrameSize,
                            /*ExpectingResponse*/         PacketLastSent.expectingReply);
                    }
                }
                catch (Exception e)
                {
                    PacketLastSent.timesSent += 1;
                    isExceptionThrown = true;
                    throw new ApplicationException("Error trying to call WatbusLink_SendFrame", e);
                }

                if (isExceptionThrown)
                    return 0;

                // Once a packet has been sent..
                if (PacketLastSent.expectingReply == 0)
                {
                    // If it was a broadcast or expectnoreply, free memory and end token.
                    Marshal.FreeHGlobal(PacketLastSent.aduFrame);
                    // Frames that expect no reply are done once handed to the library; clearing
                    // the slot lets the next call dequeue. Frames that expect a reply stay in
                    // PacketLastSent until UpCall clears them.
                    PacketLastSent = null;
                }
                else
                {
                    // If not a broadcast, increment sent counter
                    PacketLastSent.timesSent += 1;
                }

                // Either way, hold onto the token.
                return 1;
            }
            else
            {
                // Nothing outstanding and nothing dequeued, because the queue was empty or sending
                // is paused.
                return 0;
            }
        }
        #endregion sending methods


        #region receive methods
        //send to ProcessResponse Method, Upcall delegate.
        //Level 1
        private void UpCall(IntPtr adu,
                            byte source,
                            ushort size,
                            int frameStatus)
        {
            // The library calls this with a received frame, or with a nonzero frameStatus when an
            // exchange failed. A failure while retries remain is ignored so the next TokenObtained
            // resends: with maxTries 3, failures after the first and second sends return here and
            // only the failure after the third is reported.
            if (frameStatus != 0)
            {
                //If we still have retries left, be quiet.
                if ((PacketLastSent != null) &&
                    (PacketLastSent.timesSent < PacketLastSent.maxTries))
                {
                    return;
                }
            }


            // Entries come from the shared receivePool, and ProcessResponseThread returns them to
            // it after delivery.
            ReceivePacketInfo receivePacketInfo = receivePool.Get();
            // Decoding needs status 0 and more than one byte; shorter frames and failed exchanges
            // both take the timeout branch.
            if ((size > 1) && (frameStatus == 0))
            {
                //Moving data to replyGCHandle.packet byte[].
                Marshal.Copy(adu, receivePacketInfo.packet, 0, size);

                // Only the values 1, 2 and 3 of the first byte are recognised. A reply must start
                // with 2 to be matched below, while an unknown value is handled as a timeout,
                // which also matches and clears the outstanding request.
                switch (receivePacketInfo.packet[0])
                {
                    case 1:
                    {
                        receivePacketInfo.frameType = WatbusLinkFrameType.RequestExpectingReply;
                        break;
                    }
                    case 2:
                    {
                        receivePacketInfo.frameType = WatbusLinkFrameType.Reply;
                        break;
                    }
                    case 3:
                    {
                        receivePacketInfo.frameType = WatbusLinkFrameType.Broadcast;
                        break;
                    }
                default:
                    {
                        //Should never happen, but just in case,
                        //we will post a ReplyTimeout.
                        receivePacketInfo.frameType = WatbusLinkFrameType.ReplyTimeout;
                        break;
                    }
                }
            }
            else
            {
                //We timed out.
                receivePacketInfo.frameType = WatbusLinkFrameType.ReplyTimeout;
                // On a timeout the frame that was sent is copied back, so the handler receives the
                // original request together with ReplyTimeout. A timeout with no request
                // outstanding is dropped and its pool entry returned.
                if (PacketLastSent == null)
                {
                    receivePool.Free(receivePacketInfo);
                    // Clearing the flag lets the next TokenObtained dequeue at once.
                    delaySendingNextPacket = false;
                    return;
                }
                // size becomes the sent frame's length, so packetLength describes the request that
                // is copied back.
                size = PacketLastSent.aduFrameSize;
                Marshal.Copy(PacketLastSent.aduFrame, receivePacketInfo.packet, 0, size);
            }

            // On a timeout source is whatever the library passed, and it must still equal the
            // request's targetAddress for the request to be cleared below.
            receivePacketInfo.sourceAddress = source;
            receivePacketInfo.packetLength = size;

            // Replies and timeouts close the outstanding request; requests and broadcasts from
            // other nodes skip this block and are delivered with packetId 0.
            if ((receivePacketInfo.frameType == WatbusLinkFrameType.Reply) ||
                (receivePacketInfo.frameType == WatbusLinkFrameType.ReplyTimeout))
            {

                // Dealing with last sent packet no out of scope
                if (PacketLastSent != null)
                {
                    //If this was a retry, we want the next request sent with a delay.
                    if (PacketLastSent.timesSent > 1)
                    {
                        // The next TokenObtained call will skip one turn before dequeuing.
                        delaySendingNextPacket = true;
                    }

                    //Make sure what we got, is really what we sent.
                    if (PacketLastSent.targetAddress == source)
                    {
                        // The result inherits the request's packetId, and only now is the sent
                        // copy freed and the slot released for the next request.
                        receivePacketInfo.packetId = PacketLastSent.packetId;
                        Marshal.FreeHGlobal(PacketLastSent.aduFrame);
                        PacketLastSent = null;
                    }
                    else
                    {
                        //Drop packet if not what we expect, probably this is arriving
                        //late after the last device retried this packets.
                        //we should just wait, for inevitable reply timeout.
                        return;
                    }
                }
                else
                {
                    if (PauseSending && (receivePacketInfo.frameType == WatbusLinkFrameType.Broadcast))
                    {
                        receivePool.Free(receivePacketInfo);
                        return;
                    }

                    // A reply or timeout with no request outstanding is not delivered; it only
                    // cancels any pending delay.
                    delaySendingNextPacket = false;
                    return;
                }
            }
            else
            {
                // Incoming requests and broadcasts carry packetId 0 because no local request
                // matches them.
                receivePacketInfo.packetId = 0;
            }

            //Assumes single threaded to emit TokenObtained, 2ndary thread to process time out
            bool lockObtained = false;
            try
            {
                Monitor.Enter(watbusResponseQueue.SyncRoot, ref lockObtained);
                watbusResponseQueue.Enqueue(receivePacketInfo);

                //Iterlocked Increment sum up to total received items
                if (receivePacketInfo.frameType == WatbusLinkFrameType.Reply)
                {
                    // Only Reply frames count as received; timeouts, whether decoded or from a
                    // failed exchange, and incoming requests and broadcasts all count in
                    // totalFailedReceivedItems.
                    Interlocked.Increment(ref totalReceivedItems);
                }
                else
                {
                    Interlocked.Increment(ref totalFailedReceivedItems);
                }

                //Signal main thread to jump and collect this return packet.
                waitForResponse.Set();
            }
            finally
            {
                if (lockObtained)
                    Monitor.Exit(watbusResponseQueue.SyncRoot);
            }
        }
        #endregion receive methods

        //Queuing a list of Serial Class Methods
        #region queuing methods

        public void Flush(int flushAddress)
        {
            //lock for queue prior to flush
            bool lockObtained = false;
            // Every queued request addressed to flushAddress is removed and reported to the
            // handler as a ReplyTimeout with its packetId and no payload; the request already in
            // PacketLastSent is left alone.
            try
            {
                Monitor.Enter(watbusRequestQueue.SyncRoot, ref lockObtained);
                //check if anything to flush
                if (watbusRequestQueue.Count > 0)
                {
                    // The loop dequeues exactly the starting count and re-enqueues survivors, so
                    // one full rotation keeps their order.
                    int sendQueueCount = watbusRequestQueue.Count;
                    for (int i = 0; i < sendQueueCount; i++)
                    {
                        SendPacketInfo flushPacket = (SendPacketInfo) watbusRequestQueue.Dequeue();
                        if (flushPacket.targetAddress != flushAddress)
                        {
                            watbusRequestQueue.Enqueue(flushPacket);
                        }
                        else
                        {
                            //add frame to the received queue as a timeout for the flushed request.
                            ReceivePacketInfo rcvPkt = receivePool.Get();
                            // sourceAddress is set to flushAddress so the handler gets the same
                            // device and zone the request was addressed to.
                            rcvPkt.sourceAddress = (byte) flushAddress;
                            rcvPkt.packetLength = 0;
                            rcvPkt.packetId = flushPacket.packetId;
                            rcvPkt.frameType = WatbusLinkFrameType.ReplyTimeout;
                            bool responseQueueLock = false;
                            try
                            {
                                // The response lock is taken while the request lock is held, the
                                // same order Close uses.
                                Monitor.Enter(watbusResponseQueue.SyncRoot, ref responseQueueLock);
                                // The response thread is not signalled here; its 50 ms poll picks
                                // this entry up.
                                watbusResponseQueue.Enqueue(rcvPkt);
                            }
                            finally
                            {
                                if (responseQueueLock)
                                    Monitor.Exit(watbusResponseQueue.SyncRoot);
                            }
                            // The unmanaged copy is freed because this request will not be sent.
                            Marshal.FreeHGlobal(flushPacket.aduFrame);
                        }
                    }
                }
            }
            finally
            {
                if (lockObtained)
                    Monitor.Exit(watbusRequestQueue.SyncRoot);
            }
        }

        /// <summary>
        /// Lets queued shutdown frames go out and pending responses be delivered, polling every 100
        /// ms until neither queue makes progress, then tears the link down with cleanup.
        /// </summary>
        public void Close(bool flush)
        {
            bool waitProcessingResponses;

            // Both start at Int32.MaxValue so the first nonempty count seen counts as progress.
            int oldResponseCount = Int32.MaxValue;
            int oldRequestCount = Int32.MaxValue;
            int sameCountNumber = 0;      //allow up to sameCountNumber*100 ms
            if (!portOpen)
                return;
            // Cleared up front so SendPacket stops queuing while Close drains; a second Close
            // returns at once.
            portOpen = false;
            
            //Dump any queue stuff we can send
            bool lockObtained = false;
            try
            {
                Monitor.Enter(watbusRequestQueue.SyncRoot, ref lockObtained);
                if (watbusRequestQueue.Count > 0)
                {
                    int sendQueueCount = watbusRequestQueue.Count;
                    for (int i = 0; i < sendQueueCount; i++)
                    {
                        SendPacketInfo cancelSend = (SendPacketInfo)watbusRequestQueue.Dequeue();
                        // Only frames whose second byte is 0x04 stay queued, in their original
                        // order; all others are freed and not reported to the handler.
                        if (cancelSend.functionCode != 0x04)
                        {
                            //Free any messages that aren't shutdown messages
                            Marshal.FreeHGlobal(cancelSend.aduFrame);
                        }
                        else
                        {
                            //always allow talvevan shutdown packet to go out.
                            watbusRequestQueue.Enqueue(cancelSend);
                        }
                    }
                }
            }
            finally
            {
                if (lockObtained)
                    Monitor.Exit(watbusRequestQueue.SyncRoot);
            }

            // Each pass sleeps 100 ms, then keeps waiting while the request queue shrinks. Without
            // progress two more passes are allowed, so about 300 ms with no drop ends the wait
            // even if frames remain.
            do
            {
                System.Threading.Thread.Sleep(100);
                waitProcessingResponses = false;
                bool lockObtained2 = false;

                try
                {
                    Monitor.Enter(watbusRequestQueue.SyncRoot, ref lockObtained2);
                    if (watbusRequestQueue.Count > 0)
                    {
                        if (watbusRequestQueue.Count < oldRequestCount)
                        {
                            //Reset the number of iterations without any progress.
                            waitProcessingResponses = true;
                            oldRequestCount = watbusRequestQueue.Count;
                            sameCountNumber = 0;
                        }
                        else
                        {
                            if (sameCountNumber < 2)
                            {
                                ++sameCountNumber;
                                waitProcessingResponses = true;
                            }
                        }
                    }
                    else if (oldRequestCount != 0)
                    {
                        //we are now done with emptying the queue.
                        waitProcessingResponses = true;
                        // Once the request queue is empty, one more pass runs before responses are
                        // checked, giving the last frame sent time to be answered.
                        oldRequestCount = 0;
                    }
                    else
                    {
                        //Check for received responses that have not been processed yet.
                        bool lockObtained3 = false;
                        try
                        {
                            Monitor.Enter(watbusResponseQueue.SyncRoot, ref lockObtained3);
                            // Responses are waited for only while their queue keeps shrinking
                            // between passes; an empty queue or an unchanged count ends the loop.
                            if ((watbusResponseQueue.Count > 0) && (watbusResponseQueue.Count < oldResponseCount))
                            {
                                waitProcessingResponses = true;
                                oldResponseCount = watbusResponseQueue.Count;
                            }
                        }
                        finally
                        {
                            if (lockObtained3)
                                Monitor.Exit(watbusResponseQueue.SyncRoot);
                        }
                    }
                }
                finally
                {
                    if (lockObtained2)
                        Monitor.Exit(watbusRequestQueue.SyncRoot);
                }

            } while (waitProcessingResponses);

            // cleanup uninitialises the library and discards whatever is still queued.
            cleanup();
        }

        /// <summary>
        /// Same value as SendQueueSize.
        /// </summary>
        public int QueueSize
        {
            get
            {
                return SendQueueSize;
            }
        }

        /// <summary>
        /// Counts queued requests only; the request held in PacketLastSent is not included.
        /// </summary>
        public int SendQueueSize
        {
            get
            {
                int returnValue=0;
                bool lockObtained =false;
                try
                {
                    Monitor.Enter(watbusRequestQueue.SyncRoot, ref lockObtained);
                    returnValue = watbusRequestQueue.Count;
                }
                finally
                {
                    if (lockObtained)
                        Monitor.Exit(watbusRequestQueue.SyncRoot);
                }
                return returnValue;
            }
        }

        public int ReceiveQueueSize
        {
            get
            {
                int returnValue = 0;
                bool lockObtained = false;
                try
                {
                    Monitor.Enter(watbusResponseQueue.SyncRoot, ref lockObtained);
                    returnValue = watbusResponseQueue.Count;
                }
                finally
                {
                    if (lockObtained)
                        Monitor.Exit(watbusResponseQueue.SyncRoot);
                }
                return returnValue;
            }
        }
        
        /// <summary>
        /// Interlocked.Read gives an untorn 64-bit read even in a 32-bit process, matching the
        /// Interlocked.Increment writers.
        /// </summary>
        public long TotalSentItems
        {
            get
            {
                return Interlocked.Read(ref totalSentItems);
            }
        }

        public long TotalReceivedItems
        {
            get
            {
                return Interlocked.Read(ref totalReceivedItems);
            }
        }

        
        public long TotalFailedReceivedItems
        {
            get
            {
                return Interlocked.Read(ref totalFailedReceivedItems);
            }
        }

        /// <summary>
        /// The running estimate kept by TokenObtained; it reads zero until the first timing window
        /// closes.
        /// </summary>
        public TimeSpan TypicalTimePerQueueItem
        {
            get
            {
                return typicalRequestTime;
            }
        }
        #endregion queing methods

        //port finder methods
        #region port finder methods
        static Serial()
        {
            lockObjectCanOpenPort = new object();
            UpdatePorts = new AutoResetEvent(false);
            receivePool = new Pool<ReceivePacketInfo>();
            // Ports are rescanned every 10 s unless UpdatePorts wakes the scan thread sooner.
            portScanTime = 10000;
            availableDevices = new List<WatbusLocation>();
            
            // The scan thread starts only if the library for this process's bitness exists as a
            // file relative to the current directory; otherwise AvailableLocations stays empty.
            if (File.Exists(IntPtr.Size == 8 ? "SerialLink64.dll" : "SerialLink.dll"))
            {
                portFinderThread = new Thread(new ThreadStart(PortFinderThread));
                portFinderThread.Name = "PortFinderThread";
                portFinderThread.IsBackground = true;
                // Being a background thread, the scan does not keep the process alive.
                portFinderThread.Priority = ThreadPriority.Lowest;
                portFinderThread.Start();
            }
        }

        public static int PortScanTimeMs
        {
            get { return portScanTime; }
            set
            {
                // Zero or negative values are ignored and the previous interval stays; a new value
                // takes effect after the current wait ends.
                if (value > 0)
                    portScanTime = value;
            }

        }

        /// <summary>
        /// Scans once after 200 ms, then again whenever UpdatePorts is set or PortScanTimeMs
        /// elapses, for the life of the process.
        /// </summary>
        private static void PortFinderThread()
        {
            //static constructor is called the firstone
            Thread.Sleep(200);

            //before sleeping
            updatePortsStatus();
            while (true)
            {
                UpdatePorts.WaitOne(portScanTime);
                updatePortsStatus();
            }
        }

        private static void updatePortsStatus()
        {
            // The names are sorted as strings, so "COM10" comes before "COM2".
            string[] allPortNames = System.IO.Ports.SerialPort.GetPortNames();
            List<WatbusLocation> newAvailableDevices=new List<WatbusLocation>();

            Array.Sort(allPortNames);
            foreach (string portName in allPortNames)
            {
                int outPortNumber = 0;
                // Only the trailing digits are kept, so "COM12" gives "12"; a name without
                // trailing digits fails TryParse and is skipped.
                string outPort=System.Text.RegularExpressions.Regex.Match(portName, @"\d+$").Value;  // COM3 or /dev/ttyS3
                if ((int.TryParse(outPort,out outPortNumber)))
                {
                    // Only ports the library reports it can open are listed.
                    if (CanOpenPort(outPort))
                    {
                        // The display names are rebuilt as "COM" plus the digits, whatever the
                        // system's own name was.
                        WatbusLocation tempLocation= new WatbusLocation(InterfaceType.Serial,
                                                                        outPort,
                                                                        "COM" + outPort,
                                                                        "COM" + outPort,
                                                                        "");
                        newAvailableDevices.Add(tempLocation);
                    }
                }
            }
            {
                bool invokeRequired;
                lock (availableDevices)
                {
                    invokeRequired = false;
                    // Except compares locations with WatbusLocation's equality, and the shared
                    // list is changed in place under its own lock so readers of AvailableLocations
                    // see a consistent copy.
                    List<WatbusLocation> removeDevices = availableDevices.Except(newAvailableDevices).ToList();
                    List<WatbusLocation> addDevices = newAvailableDevices.Except(availableDevices).ToList();
                    if (addDevices.Count > 0)
                    {
                        foreach (WatbusLocation addDevice in addDevices)
                        {
                            availableDevices.Add(addDevice);
                        }
                        invokeRequired = true;
                    }

                    if (removeDevices.Count > 0)
                    {
                        foreach (WatbusLocation removeDevice in removeDevices)
                        {
                            availableDevices.Remove(removeDevice);
                        }
                        invokeRequired = true;
                    }
                }
                // The event is raised after the lock is released, with a null sender, and only
                // when a location was added or removed.
                if (invokeRequired)
                {
                    if (AvailableLocationsChanged != null)
                    {
                        AvailableLocationsChanged(null, EventArgs.Empty);
                    }
                }
            }
        }

        internal static event System.EventHandler AvailableLocationsChanged;

        internal static List<WatbusLocation> AvailableLocations
        {
            get
            {
                List<WatbusLocation> returnValue;
                lock (availableDevices)
                {
                    // A copy is returned so callers can enumerate it while the scan thread changes
                    // the original.
                    returnValue = new List<WatbusLocation>(availableDevices);
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Calls into the library are serialised by lockObjectCanOpenPort. "COM" is stripped, so
        /// "COM7" and "7" both test port 7; a number above 255 makes Convert.ToByte throw, which
        /// surfaces as ApplicationException.
        /// </summary>
        internal static bool CanOpenPort(string port)
        {
            lock (lockObjectCanOpenPort)
            {

                Int16 result=0;
                int portNum;
                string stringPortNum = port.Replace("COM", "");
                if (!int.TryParse(stringPortNum, out portNum))
                    return false;

                if (IntPtr.Size == 8)
                {
                    try
                    {
                        result = WatbusLink64.WatbusLink_CanOpen(Convert.ToByte(stringPortNum));
                    }
                    catch (Exception e)
                    {
                        throw new ApplicationException("Error trying to call WatbusLink64_CanOpen(portNumber)", e);
                    }
                }
                else
                {
                    try
                    {
                        result = WatbusLink32.WatbusLink_CanOpen(Convert.ToByte(stringPortNum));
                    }
                    catch (Exception e)
                    {
                        throw new ApplicationException("Error trying to call WatbusLink32_CanOpen(portNumber)", e);
                    }
                }
                // Only a result of exactly 1 means the port can be opened.
                return result == 1;
            }
        }
        #endregion port finder methods

        #region instance properties
        /// <summary>
        /// True only between a successful Init and the cleanup run by Close or the finalizer.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return portOpen;
            }
        }
        #endregion instance properties


        #region private internal methods

        //Address Translation methods
        private int GetAddress(DeviceType deviceType, int zone)
        {
            int address = 0;

            // Each device type occupies its own address range. For zone 1: PC gives
            // 0, RUI 4, CommsCard 12, and Controller and any other type 16.
            switch(deviceType)
            {
                // Zones 1 to 4 give 12 to 15, the range GetDeviceType decodes as CommsCard; zone 5
                // gives 16, which comes back as Controller zone 1.
                case DeviceType.CommsCard:
                    address = zone + 11;
                    break;
                case DeviceType.PC:
                    // Zones 1 to 4 give 0 to 3, the range decoded as PC.
                    address = zone - 1;
                    break;
                case DeviceType.RUI:
                    // Zones 1 to 8 give 4 to 11, the range decoded as RUI.
                    address = zone + 3;
                    break;
                default:                //accounts for DeviceType.Controller and others
                    // Zones 1 to 240 give 16 to 255; larger zones exceed a byte and make
                    // SendPacket's Convert.ToByte throw.
                    address = zone + 15;
                    break;
            }
            return address;
        }

        //Address translation methods
        private int GetZone(int address)
        {
            int zone;

            // Reverses GetAddress over the same ranges: address 0 gives zone 1, 4 gives zone 1, 12
            // gives zone 1, and 255, the broadcast address, gives zone 240.
            if (address <= 3)
                zone = address + 1;
            else if (address <= 11)
                zone = address - 3;
            else if (address <= 15)
                zone = address - 11;
            else
                zone = address - 15;

            return zone;
        }

        /// <summary>
        /// This uses the same ranges as GetZone, and any address of 16 or more is reported as
        /// Controller.
        /// </summary>
        private DeviceType GetDeviceType(int address)
        {
            DeviceType deviceType;
            if (address <= 3)
                deviceType = DeviceType.PC;
            else if (address <= 11)
                deviceType = DeviceType.RUI;
            else if (address <= 15)
                deviceType = DeviceType.CommsCard;
            else
                deviceType = DeviceType.Controller;
            return deviceType;
        }
        #endregion private internal methods

        //Port declarations
        #region port declarations

        //General Port Declarations
        private AutoResetEvent waitForResponse = new AutoResetEvent(false);

        // The method called with each received packet
        internal ReceivedPacket responseHandlerMethod;

        //Queue of packets being sent and received
        Queue watbusRequestQueue;
        /// <summary>
        /// Both queues are used by caller threads, the library's callbacks and
        /// ProcessResponseThread, always under their own SyncRoot.
        /// </summary>
        Queue watbusResponseQueue;

        //thread for processing responses
        Thread processResponseThread;
        /// <summary>
        /// Set true by the response thread itself and false by cleanup; it is read without a lock
        /// once per pass.
        /// </summary>
        bool processResponseThreadRunning;

        // Delays in watbus requests should not be requested by more than typicalRequestTime extra
        // for each queue. It is expected that queues should work using several requests.
        DateTime lastRequestTime;
        /// <summary>
        /// typicalRequestTime is the weighted per-packet average; packetCounter counts dequeues
        /// since lastRequestTime, which marks the start of the current timing window.
        /// </summary>
        TimeSpan typicalRequestTime;
        int packetCounter;

        // Port Members
        private int myPortNumber;

        bool portOpen;

        //keeping a memory for re-transmition, we keep retry as a local variable, so we also may try to be smart,
        //and retry less when a line is transmitting constantly, and more, when there are no retries.
        SendPacketInfo PacketLastSent;
        /// <summary>
        /// Set by UpCall when an answered request had been sent more than once; TokenObtained
        /// consumes it by skipping one turn.
        /// </summary>
        private bool delaySendingNextPacket;

        /// <summary>
        /// Static, so CanOpenPort calls from the scan thread and from any other caller are
        /// serialised across all instances.
        /// </summary>
        private static object lockObjectCanOpenPort;
        /// <summary>
        /// Shared by every instance and the scan thread; being auto-reset, several Sets before the
        /// scan next waits cause a single rescan.
        /// </summary>
        static AutoResetEvent UpdatePorts;
        /// <summary>
        /// One pool for all instances; UpCall and Flush take entries and ProcessResponseThread
        /// returns them.
        /// </summary>
        static Pool<ReceivePacketInfo> receivePool;

        // We register the send and rcve methods to the watbus library here
        private TokenObtainedDel tokenObtainedDel;
        private UpCallDel upCallDel;

        /// <summary>
        /// Incremented with Interlocked.Increment from the callbacks and read with
        /// Interlocked.Read.
        /// </summary>
        long totalSentItems;
        long totalReceivedItems;
        long totalFailedReceivedItems;

        static int portScanTime;
        static Thread portFinderThread;
        /// <summary>
        /// Guarded by locking the list itself; only updatePortsStatus changes it.
        /// </summary>
        static List<WatbusLocation> availableDevices;

        #endregion port declarations

        #region internal classes
        /// <summary>
        /// P/Invoke entry points of the 32-bit library, all cdecl; WatbusLink64 declares the same
        /// four against SerialLink64.dll.
        /// </summary>
        private class WatbusLink32
        {

            //Port wrapper function declarations
            [DllImport("SerialLink.dll", CallingConvention = CallingConvention.Cdecl, 
                       EntryPoint = "WatbusLink_Init")]
            public static extern short WatbusLink_Init(byte PortName,
                                                       byte NodeAddress,
                                                       TokenObtainedDel fnTokenObtained,
                                                       UpCallDel fnUpcall);

            [DllImport("SerialLink.dll", CallingConvention = CallingConvention.Cdecl, 
                       EntryPoint = "WatbusLink_SendFrame")]
            public static extern short WatbusLink_SendFrame(byte destination, IntPtr AduFrame, ushort Size,
                                                            byte ExpectingReply);

            [DllImport("SerialLink.dll", CallingConvention = CallingConvention.Cdecl, 
                       EntryPoint = "WatbusLink_UnInit")]
            public static extern short WatbusLink_UnInit();

            /// <summary>
            /// Returns 1 when the port can be opened; CanOpenPort treats any other value as a no.
            /// </summary>
            [DllImport("SerialLink.dll", CallingConvention = CallingConvention.Cdecl, 
                       EntryPoint = "WatbusLink_CanOpen")]
            public static extern short WatbusLink_CanOpen(byte PortName);
        }

        private class WatbusLink64
        {

            //Port wrapper function declarations
            [DllImport("SerialLink64.dll",  CallingConvention = CallingConvention.Cdecl, 
                       EntryPoint = "WatbusLink_Init")]
            public static extern short WatbusLink_Init(byte PortName,
                                                       byte NodeAddress,
                                                       TokenObtainedDel fnTokenObtained,
                                                       UpCallDel fnUpcall);

            [DllImport("SerialLink64.dll", CallingConvention = CallingConvention.Cdecl, 
                       EntryPoint = "WatbusLink_SendFrame")]
            public static extern short WatbusLink_SendFrame(byte destination, IntPtr AduFrame, ushort Size,
                                                            byte ExpectingReply);

            [DllImport("SerialLink64.dll", CallingConvention = CallingConvention.Cdecl, 
                       EntryPoint = "WatbusLink_UnInit")]
            public static extern short WatbusLink_UnInit();

            [DllImport("SerialLink64.dll", CallingConvention = CallingConvention.Cdecl, 
                       EntryPoint = "WatbusLink_CanOpen")]
            public static extern short WatbusLink_CanOpen(byte PortName);
        }

        // The delegates
        // byte TokenObtained()
        internal delegate byte TokenObtainedDel();


        // void Upcall(IntPtr adu, byte source, ushort size, int framestatus)
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void UpCallDel(IntPtr adu, byte source, ushort size, int frameStatus);

        // The driver calls of an open link; Usb gives them to the USB link driver.
        internal virtual short Link64_Init(byte port, byte node, TokenObtainedDel token, UpCallDel upCall) { return WatbusLink64.WatbusLink_Init(port, node, token, upCall); }
        /// <summary>
        /// Every native call made by an instance goes through these virtual wrappers, while the
        /// static CanOpenPort calls the libraries directly.
        /// </summary>
        internal virtual short Link32_Init(byte port, byte node, TokenObtainedDel token, UpCallDel upCall) { return WatbusLink32.WatbusLink_Init(port, node, token, upCall); }
        internal virtual short Link64_SendFrame(byte destination, IntPtr adu, ushort size, byte expectingReply) { return WatbusLink64.WatbusLink_SendFrame(destination, adu, size, expectingReply); }
        internal virtual short Link32_SendFrame(byte destination, IntPtr adu, ushort size, byte expectingReply) { return WatbusLink32.WatbusLink_SendFrame(destination, adu, size, expectingReply); }
        internal virtual short Link64_UnInit() { return WatbusLink64.WatbusLink_UnInit(); }
        internal virtual short Link32_UnInit() { return WatbusLink32.WatbusLink_UnInit(); }

        #endregion internal classes
    }
}
