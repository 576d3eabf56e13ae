/*
 * Runs a background thread that takes transactions from a client's priority and normal transmit
 * queues and issues each one as an asynchronous Watbus call, then matches the replies back to
 * their requests. Requests are grouped per device, keyed by name, bus location and zone, in two
 * parallel lists: one of request queues and one of queue descriptions, where an index into one is
 * the index into the other. Before a call is made, the request is enqueued in its device's queue
 * and stamped with that queue's id. Each reply callback uses the id it gets back to find the queue
 * and dequeues the oldest request there. Successful results go into the transaction, which is
 * placed on the client's receive queue, while public counters and a status string record the
 * traffic.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading;
using System.Collections;
using Talvevan.EZZone.Watbus.Connection;
using Talvevan.EZZone.Watbus;

namespace Talvevan
{
    public class WatbusPollingEngine
    {
        /// <summary>
        /// Per-device cap on requests awaiting a reply; a new request for a device whose queue
        /// already holds 800 entries is not sent.
        /// </summary>
        const int cSENT_QUEUE_MAX = 800;
        /// <summary>
        /// One FIFO of outstanding requests per device. Entry i belongs to the description at index
        /// i of SentQueueInfoList, because CreateNewSentQueue appends to both lists together under
        /// m_SentLock.
        /// </summary>
        public List<Queue<Transaction>> SentQueueList;
        /// <summary>
        /// Stays null until the first device queue is created. Its UniqueId values are what the bus
        /// calls hand back to the callbacks so they can locate a queue.
        /// </summary>
        public List<RequestInfo> SentQueueInfoList;
        /// <summary>
        /// Counts loop passes in which a transmit queue reported items, whether or not a
        /// transaction was then dequeued and sent.
        /// </summary>
        public int SentMetric = 0;
        /// <summary>
        /// Counts transactions refused because their device queue was full; each refusal also costs
        /// a 20 ms pause.
        /// </summary>
        public int NoRoomMetric = 0;
        /// <summary>
        /// Counts 20 ms idle waits when both transmit queues are empty; it also appears in
        /// LostCommsString.
        /// </summary>
        public int IdleMetric = 0;
        /// <summary>
        /// Raised by exceptions in SendRequest, by failed replies (except in
        /// GetFunctionsListResponse) and by class-mismatched discovery replies.
        /// </summary>
        public int BadResponses = 0;
        public int Responses;
        /// <summary>
        /// Raised by GetClassResponse and GetMultipleResponse for every matched reply, including
        /// failed ones.
        /// </summary>
        public int Metrics_ClassReadResponses;
        /// <summary>
        /// Raised for failed class reads, failed discovery replies and a null dequeued request in
        /// GetMultipleResponse.
        /// </summary>
        public int Metrics_BadClassReadResponses;
        /// <summary>
        /// Last status line written by the polling loop: either the counters of the device just
        /// handled or the idle count.
        /// </summary>
        public string LostCommsString = "None";
        /// <summary>
        /// Set true only when the polling loop ends because Running became false.
        /// </summary>
        public bool ThreadExitedMetric = false;

        /// <summary>
        /// Description of one device queue: the three key fields used to match transactions, the
        /// part number, and the id passed to the bus calls. Because it is a struct, foreach yields
        /// copies, so the list entries are only read through RI.
        /// </summary>
        public struct RequestInfo
        {
            public int UniqueId;
            public string DeviceName;
            public string ModelNumber;
            public string DeviceLocation;
            public int DeviceZone;
        };

        /// <summary>
        /// Cleared by Stop, Terminate and the finalizer. The loop tests it once per pass, so the
        /// thread ends after the pass in progress.
        /// </summary>
        bool m_Running;
        /// <summary>
        /// Must be set after construction; the polling thread waits for it and reads its transmit
        /// and receive queues.
        /// </summary>
        WatbusClientClass m_Client;
        /// <summary>
        /// Guards both lists and the queue contents, which the polling thread and the reply
        /// callbacks share.
        /// </summary>
        readonly object m_SentLock = new object();
        /// <summary>
        /// Starts at 0, so the first queue gets id 1 and later queues get 2, 3 and so on.
        /// </summary>
        int m_LastUniqueId;

        /// <summary>
        /// Starts the polling thread at once, at above-normal priority. SentQueueInfoList is left
        /// null and created on first use, and the thread polls every 50 ms until Client is
        /// assigned.
        /// </summary>
        public WatbusPollingEngine()
        {
            SentQueueList = new List<Queue<Transaction>>();

            Running = true;

            Thread PollingThread = new Thread(Polling_Thread);
            PollingThread.Priority = ThreadPriority.AboveNormal;
            PollingThread.Start();
        }

        /// <summary>
        /// Clearing Running lets the polling loop end after its current pass; the sent queues are
        /// emptied but not their descriptions.
        /// </summary>
        ~WatbusPollingEngine()
        {
            Running = false;
            SentQueueList.Clear();
        }

        public bool Running
        {
            get { return m_Running; }
            private set { m_Running = value; }
        }

        public WatbusClientClass Client
        {
            get { return m_Client; }
            set { m_Client = value; }
        }

        /// <summary>
        /// Stop and Terminate both only clear Running. Neither waits for the thread to exit nor
        /// empties any queue; ThreadExitedMetric shows when the thread has finished.
        /// </summary>
        public void Stop()
        {
            Running = false;
        }


        public void Terminate()
        {
            Running = false;
        }


        /// <summary>
        /// Handles at most one transaction per pass and checks the priority queue first, so the
        /// normal queue is served only while the priority queue is empty.
        /// </summary>
        private void Polling_Thread()
        {
            ThreadExitedMetric = false;

            // Nothing can be polled until a client exists, so the thread sleeps in 50 ms steps
            // until Client is set.
            while (Client == null)
                System.Threading.Thread.Sleep(50);

            while (Running)
            {
                Transaction Command;

                // Count is checked before TryDequeue. If the queue empties in between, TryDequeue
                // fails and the pass ends with only SentMetric raised.
                if (Client.PriorityTxQueue.Count > 0)
                {
                    SentMetric++;

                    if (Client.PriorityTxQueue.TryDequeue(out Command))
                    {
                        if (Command != null)
                        {
                            // Resolves the device's queue index. For a device not seen before,
                            // this creates its queue and stamps the transaction with the new id.
                            int T = FindRequestQueue(Command);

                            // When the device already has 800 outstanding requests, the priority
                            // transaction is dropped: it is neither sent nor put back, and the
                            // loop pauses 20 ms.
                            if (T != 999 && SentQueueList[T].Count < cSENT_QUEUE_MAX)
                            {
                                SendRequest(Command);
                            }
                            else
                            {
                                NoRoomMetric++;
                                System.Threading.Thread.Sleep(20);
                            }

                            // The device's sent counter rises even when the request was refused
                            // for lack of room.
                            if (Command.Device != null)
                            {
                                Command.Device.DeviceInfo.SentMetric++;

                                // For example, serial A1 of type X with 5 sent, 3 responses and an
                                // idle count of 12 gives "A1 X S: 5 R: 3 I: 12".
                                LostCommsString = Command.Device.DeviceInfo.SerialNumber + " " + Command.Device.Type + " S: " + Command.Device.DeviceInfo.SentMetric.ToString() + " R: " + Command.Device.DeviceInfo.ResponseMetric.ToString() + " I: " + IdleMetric.ToString();
                            }
                        }
                    }
                }
                else if (Client.TxQueue.Count > 0)
                {
                    // Same handling as the priority path, reached only when the priority queue is
                    // empty.
                    SentMetric++;

                    if (Client.TxQueue.TryDequeue(out Command))
                    {
                        if (Command != null)
                        {
                            int k = FindRequestQueue(Command);

                            if (k != 999 && SentQueueList[k].Count < cSENT_QUEUE_MAX)
                            {
                                SendRequest(Command);
                            }
                            else
                            {
                                // On a full queue the normal path also empties that device's sent
                                // queue, discarding every request still awaiting a reply, and this
                                // transaction is dropped unsent.
                                NoRoomMetric++;
                                lock (m_SentLock)
                                    SentQueueList[k].Clear();
                                System.Threading.Thread.Sleep(20);
                            }

                            if (Command.Device != null)
                            {
                                Command.Device.DeviceInfo.SentMetric++;

                                LostCommsString = Command.Device.DeviceInfo.SerialNumber + " " + Command.Device.Type + " S: " + Command.Device.DeviceInfo.SentMetric.ToString() + " R: " + Command.Device.DeviceInfo.ResponseMetric.ToString() + " I: " + IdleMetric.ToString();
                            }
                        }
                    }
                }
                else
                {
                    // Both queues empty: wait 20 ms before polling again and report the idle count
                    // as the status.
                    System.Threading.Thread.Sleep(20);
                    IdleMetric++;
                    LostCommsString = " Idle: " + IdleMetric.ToString();                    
                }
            }

            ThreadExitedMetric = true;
        }


        /// <summary>
        /// Searches the descriptions in order for the same name, bus location and zone and returns
        /// the first match's index. For example, with entries for devices A and B, a transaction
        /// for B returns 1. An unknown device gets a new queue appended, and the last index is
        /// returned.
        /// </summary>
        int FindRequestQueue(Transaction T)
        {
            int k = 0;
            // With no descriptions yet, the search is skipped and a queue is created straight
            // away.
            if (SentQueueInfoList != null)
            {
                foreach (RequestInfo RI in SentQueueInfoList)
                {
                    if (RI.DeviceName == T.WatbusDevice.name && RI.DeviceLocation == T.WatbusDevice.busLocation && RI.DeviceZone == T.WatbusDevice.zone)
                        return k;

                    k++;
                }
            }
            // Not found, add it and return the last one
            T.UniqueId = CreateNewSentQueue(T);
            return SentQueueList.Count - 1;
        }


        /// <summary>
        /// Maps a reply's id to a queue index, or to 999 when no description carries it. For
        /// example, with ids 1, 2 and 3 stored, 3 maps to index 2. Every callback calls it while
        /// holding m_SentLock.
        /// </summary>
        int FindExistingSentQueue(int compareValue)
        {
            int k = 0;
            try
            {
                foreach (RequestInfo RI in SentQueueInfoList)
                {
                    if (RI.UniqueId == compareValue)
                        return k;

                    k++;
                }
            }
            finally
            { }

            return 999;
        }


        /// <summary>
        /// Copies the device key from the transaction, appends the description and an empty queue
        /// in one locked step so their indexes stay aligned, and returns the new id.
        /// </summary>
        int CreateNewSentQueue(Transaction T)
        {
            RequestInfo Rinfo = new RequestInfo();
            Rinfo.DeviceName = T.WatbusDevice.name;
            Rinfo.ModelNumber = T.WatbusDevice.partNumber;
            Rinfo.DeviceLocation = T.WatbusDevice.busLocation;
            Rinfo.DeviceZone = T.WatbusDevice.zone;
            // Each new queue takes the next number, so no two queues share an id.
            Rinfo.UniqueId = ++m_LastUniqueId;

            // The description list is created lazily on the first queue.
            if (SentQueueInfoList == null)
            {
                SentQueueInfoList = new List<RequestInfo>();
            }

            Queue<Transaction> Q = new Queue<Transaction>();
            lock (m_SentLock)
            {
                SentQueueInfoList.Add(Rinfo);
                SentQueueList.Add(Q);
            }

            return Rinfo.UniqueId;
        }


        /// <summary>
        /// Rebuilds the queue at index k without T, keeping the other entries in order. Matching by
        /// reference means other transactions with the same field values stay queued.
        /// </summary>
        void RemoveSent(int k, Transaction T)
        {
            lock (m_SentLock)
                SentQueueList[k] = new Queue<Transaction>(SentQueueList[k].Where(x => !ReferenceEquals(x, T)));
        }


        /// <summary>
        /// Records the request in its device's sent queue and then issues the matching asynchronous
        /// bus call. The enqueue must come before the call, because each reply callback takes its
        /// request from that queue and drops the reply when the queue is empty. Exceptions from the
        /// call are swallowed and the request is taken back out of its queue.
        /// </summary>
        void SendRequest(Transaction T)
        {
            // Ends up as the index of the queue holding T. Every failure path passes it to
            // RemoveSent.
            int k = 0;
            bool FoundMatch = false;

            // Add the request to the appropriate sent queue
            if (SentQueueInfoList != null && SentQueueInfoList.Count > 0)
            {
                // Matches on the same three keys as FindRequestQueue, so a transaction seen there
                // first lands in the queue created for it.
                foreach (RequestInfo RI in SentQueueInfoList)
                {
                    if (RI.DeviceLocation == T.WatbusDevice.busLocation && RI.DeviceName == T.WatbusDevice.name && RI.DeviceZone == T.WatbusDevice.zone)
                    {
                        lock (m_SentLock)
                            SentQueueList[k].Enqueue(T);
                        FoundMatch = true;
                        // The id is the queue's, not the request's. All requests for one device
                        // share it, so a reply is tied to a request only by FIFO order.
                        T.UniqueId = RI.UniqueId;
                        break;
                    }

                    k++;
                }
            }
            // No queue matched: create one, which becomes the last entry in both lists, and
            // enqueue T there.
            if (!FoundMatch)
            {
                T.UniqueId = this.CreateNewSentQueue(T);
                k = SentQueueList.Count - 1;
                lock (m_SentLock)
                    SentQueueList[k].Enqueue(T);
            }

            System.Threading.Thread.Sleep(2);
            
            // Start sending now
            T.State = "Sent";
            IWatbusComplete CurrentConnection;
            WatbusEventArgs CurrentDevice;
            CurrentConnection = T.Connection;
            CurrentDevice = T.WatbusDevice;
            try
            {
                DataRepresentation DR = new DataRepresentation();

                // Maps the type name to a data representation for the SetValue overloads that take
                // one. Names not listed, such as "Float", "REAL" and "UWORD", fall to UINT; for
                // example, "Word" maps to INT.
                switch (T.DataType)
                {
                    case "USINT":
                    case "UByte":
                    case "Byte":
                        DR = DataRepresentation.USINT;
                        break;
                    case "SINT":
                    case "_Byte":
                        DR = DataRepresentation.SINT;
                        break;
                    case "UINT":
                    case "UWord":
                        DR = DataRepresentation.UINT;
                        break;
                    case "INT":
                    case "Word":
                        DR = DataRepresentation.INT;
                        break;
                    case "UDINT":
                    case "ULong":
                        DR = DataRepresentation.UDINT;
                        break;
                    case "DINT":
                    case "Long":
                        DR = DataRepresentation.DINT;
                        break;
                    case "Enum":
                        DR = DataRepresentation.Enum;
                        break;
                    case "WideEnum":
                    case "WIDE_ENUM":
                        DR = DataRepresentation.WIDE_ENUM;
                        break;
                    case "CMI":
                        DR = DataRepresentation.CMI;
                        break;
                    case "String":
                    case "STRING":
                        DR = DataRepresentation.String;
                        break;
                    default:
                        DR = DataRepresentation.UINT;
                        break;
                };

                // Each command calls the matching asynchronous method with a callback and
                // T.UniqueId. The bus returns the id in statusInfo.UniqueId, and temperatures are
                // always requested in Fahrenheit.
                switch (T.Command)
                {
                    case "DiscoverInstances":
                        // Same bus call as GetClassInstances, but its callback does not compare
                        // the reply's class with the request's.
                        CurrentConnection.DiscoverInstances(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, ClassInstanceResponse, T.UniqueId);
                        break;

                    case "ReadSingle":
                        // Single-member read; the reply is decoded by ParseValue in
                        // GetValueResponse.
                        CurrentConnection.GetValue(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, T.Member, eTemperatureUnits.eFahrenheit, GetValueResponse, T.UniqueId);
                        break;

                    case "ReadClass":
                        CurrentConnection.GetClass(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, eTemperatureUnits.eFahrenheit, GetClassResponse, T.UniqueId);
                        break;

                    case "ReadRandom":
                        // Reads an arbitrary set of attributes; GetMultipleResponse decodes them
                        // with its own switch.
                        CurrentConnection.GetRandomAttributes(CurrentDevice.deviceType, CurrentDevice.zone, T.ReadRandomRequestList, T.ReadRandomAttributesList, eTemperatureUnits.eFahrenheit, GetMultipleResponse, T.UniqueId);
                        break;

                    case "WriteRandom":
                        CurrentConnection.SetRandomValues(CurrentDevice.deviceType, CurrentDevice.zone, T.WriteRandomItemsList, eTemperatureUnits.eFahrenheit, WriteMultipleResponse, T.UniqueId);
                        break;

                    case "GetClassList":
                        CurrentConnection.DiscoverClasses(CurrentDevice.deviceType, CurrentDevice.zone, GetClassListResponse, T.UniqueId);
                        break;

                    case "GetFunctionList":
                    case "GetFunctionsList":
                        CurrentConnection.DiscoverFunctions(CurrentDevice.deviceType, CurrentDevice.zone, GetFunctionsListResponse, T.UniqueId);
                        break;

                    case "GetClassInstances":
                        CurrentConnection.DiscoverInstances(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, GetClassInstanceResponse, T.UniqueId);
                        break;

                    case "GetMemberList":
                        CurrentConnection.DiscoverMembers(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, GetMemberListResponse, T.UniqueId);
                        break;

                    case "GetEnumList":
                        // Asks for the enum attribute of one member; the reply's enumeration list
                        // becomes ListOfIntegers.
                        CurrentConnection.DiscoverAttribute(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, T.Member, AttributeId.Enum, GetEnumListResponse, T.UniqueId);
                        break;

                    case "WriteSingle":

                        // The value field depends on the type name. 8-bit types and Enum send
                        // ByteValue, 16-bit unsigned and wide enums send UWordValue, and 32-bit
                        // unsigned types send ULongValue. Word, INT, DINT and Long send LongValue.
                        // Float, String and CMI use their own SetValue overloads without DR, and
                        // any other name sends nothing.
                        switch (T.DataType)
                        {
                            case "UByte":
                            case "Byte":
                            case "USINT":
                            case "SINT":
                            case "_Byte":
                            case "Enum":
                                // Each integer field is widened to long before the call, so a
                                // ByteValue of 200 is sent as 200 with the representation chosen
                                // above.
                                CurrentConnection.SetValue(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, T.Member, DR, (long)T.ByteValue, eTemperatureUnits.eFahrenheit, SetValueResponse, T.UniqueId);
                                break;

                            case "UWord":
                            case "UINT":
                            case "UWORD":
                            case "WideEnum":
                            case "WIDE_ENUM":
                                CurrentConnection.SetValue(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, T.Member, DR, (long)T.UWordValue, eTemperatureUnits.eFahrenheit, SetValueResponse, T.UniqueId);
                                break;

                            case "ULong":
                            case "UDINT":
                                CurrentConnection.SetValue(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, T.Member, DR, (long)T.ULongValue, eTemperatureUnits.eFahrenheit, SetValueResponse, T.UniqueId);
                                break;

                            case "Word":
                            case "INT":
                            case "DINT":
                            case "Long":
                                CurrentConnection.SetValue(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, T.Member, DR, (long)T.LongValue, eTemperatureUnits.eFahrenheit, SetValueResponse, T.UniqueId);
                                break;

                            case "REAL":
                            case "Float":
                                // Float, String and CMI values go through overloads that take no
                                // representation, so their DR value is unused.
                                CurrentConnection.SetValue(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, T.Member, T.FloatValue, eTemperatureUnits.eFahrenheit, SetValueResponse, T.UniqueId);
                                break;

                            case "STRING":
                            case "String":
                                CurrentConnection.SetValue(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, T.Member, T.StringValue, eTemperatureUnits.eFahrenheit, SetValueResponse, T.UniqueId);
                                break;

                            case "CMI":
                                CurrentConnection.SetValue(CurrentDevice.deviceType, CurrentDevice.zone, T.Class, T.Instance, T.Member, T.CmiValue, eTemperatureUnits.eFahrenheit, SetValueResponse, T.UniqueId);
                                break;

                            // Unrecognized type names make no call: the request is taken back out
                            // of its queue, so no reply is expected for it, and no counter
                            // changes.
                            case "???":
                            default:
                                RemoveSent(k, T);
                                break;
                        }

                        break;

                    default:
                        // Unknown commands are withdrawn in the same way, without a call and
                        // without raising BadResponses.
                        RemoveSent(k, T);
                        break;
                };
            }
            catch (Exception)
            {
                // Any exception from the mapping or the call withdraws the request, so its queue
                // holds no entry that will never get a reply, and marks it "Exception".
                RemoveSent(k, T);
                T.State = "Exception";
                BadResponses++;
            }
        }

        /// <summary>
        /// Handles replies to DiscoverInstances. Like every callback here, it finds the queue by id
        /// and dequeues the oldest request. A matched failed reply is not forwarded, and the
        /// request keeps state "Sent".
        /// </summary>
        void ClassInstanceResponse(int classId, List<int> instanceList, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;
            // Lookup and dequeue happen under one lock, so two replies for the same device cannot
            // take the same request.
            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                // A reply with an unknown id or an empty queue is discarded without touching any
                // counter.
                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                // Find the correct request in the sent queue list and remove it
                Tx = SentQueueList[Queue].Dequeue();
            }
            Responses++;

            // On failure the request is dropped here: only BadResponses rises, and nothing reaches
            // the receive queue.
            if (statusInfo.Status != CallbackStatus.Success)
            {
                BadResponses++;
            }
            else
            {
                if (Tx.Device != null)
                {
                    Tx.Device.DeviceInfo.ResponseMetric++;
                }

                // The instance list is passed on as is, without checking the reply's class.
                Tx.ListOfIntegers = instanceList;

                Responses++;
                Tx.State = "Success";
                // And put the response in the receive queue
                Client.RxQueue.Enqueue(Tx);
            }   
        }


        /// <summary>
        /// Turns a single-member reply into one point, decoded by ParseValue, and forwards it.
        /// </summary>
        void GetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;
            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            if (statusInfo.Status != CallbackStatus.Success)
            {
                BadResponses++;
            }
            else
            {
                if (Tx.Device != null)
                {
                    Tx.Device.DeviceInfo.ResponseMetric++;
                }

                Tx.PointsList = new List<CmiPoint>();

                CmiPoint Point = new CmiPoint();
                // Class, instance and member are narrowed to byte, which keeps the low 8 bits, so
                // 300 would become 44.
                Point.Class = (byte)memberAttributes.ClassId;
                Point.Instance = (byte)memberAttributes.Instance;
                Point.Member = (byte)memberAttributes.MemberId;
                ParseValue(memberAttributes, Point);

                Tx.PointsList.Add(Point);

                Responses++;
                Tx.State = "Success";

                // And put the response in the receive queue
                Client.RxQueue.Enqueue(Tx);
            }   
        }


        /// <summary>
        /// Turns a whole-class reply into one point per member, decoded by ParseValue, and forwards
        /// the transaction.
        /// </summary>
        void GetClassResponse(DeviceType deviceType, int zone, Dictionary<int, WatbusAttributes> memberCollection, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;
            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            // Counted before the status check, so failed class reads are included.
            Metrics_ClassReadResponses++;

            if (statusInfo.Status != CallbackStatus.Success)
            {
                Metrics_BadClassReadResponses++;
                BadResponses++;
            }
            else
            {
                if (Tx.Device != null)
                {
                    Tx.Device.DeviceInfo.ResponseMetric++;
                }

                Tx.PointsList = new List<CmiPoint>();

                foreach (KeyValuePair<int, WatbusAttributes> kvp in memberCollection)
                {
                    CmiPoint Point = new CmiPoint();
                    Point.Class = (byte)kvp.Value.ClassId;
                    Point.Instance = (byte)kvp.Value.Instance;
                    // The member number comes from the dictionary key, not from the attribute's
                    // MemberId.
                    Point.Member = (byte)kvp.Key;
                    ParseValue(kvp.Value, Point);

                    Tx.PointsList.Add(Point);
                }

                Tx.State = "Success";
                Responses++;

                // And put the response in the receive queue
                Client.RxQueue.Enqueue(Tx);
            }
        }


        /// <summary>
        /// Decodes the attributes with its own switch instead of ParseValue. SINT goes to ByteValue
        /// and Enum to UInt16Value here, and any enumeration list is copied. Representations not
        /// listed leave the new point's value and DataType at their defaults.
        /// </summary>
        void GetMultipleResponse(List<WatbusAttributes> memberAttributes, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;
            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            // A null queue entry counts as a bad class read and is otherwise ignored.
            if (Tx == null)
                { Metrics_BadClassReadResponses++; return; }

            Metrics_ClassReadResponses++;

            if (statusInfo.Status != CallbackStatus.Success)
            {
                // A failed reply leaves the request with an empty point list, but it is not
                // forwarded.
                Tx.PointsList = new List<CmiPoint>();
                Metrics_BadClassReadResponses++;
                BadResponses++;
            }
            else
            {
                if (Tx.Device != null)
                {
                    Tx.Device.DeviceInfo.ResponseMetric++;
                }

                Tx.PointsList = new List<CmiPoint>();

                foreach( WatbusAttributes Wattribute in memberAttributes)
                {
                    CmiPoint Point = new CmiPoint();
                    Point.Class = (byte)Wattribute.ClassId;
                    Point.Instance = (byte)Wattribute.Instance;
                    Point.Member = (byte)Wattribute.MemberId;

                    switch (Wattribute.Representation)
                    {
                        case DataRepresentation.UINT:
                            { Point.UInt16Value = (ushort)Wattribute.ValueAsLong; Point.DataType = (int)DataRepresentation.UINT; } break;
                        case DataRepresentation.INT:
                            { Point.Int16Value = (short)Wattribute.ValueAsLong; Point.DataType = (int)DataRepresentation.INT; } break;
                        case DataRepresentation.UDINT:
                            { Point.UInt32Value = (uint)Wattribute.ValueAsLong; Point.DataType = (int)DataRepresentation.UDINT; } break;
                        case DataRepresentation.DINT:
                            { Point.Int32Value = (int)Wattribute.ValueAsLong; Point.DataType = (int)DataRepresentation.DINT; } break;
                        // This case matches by numeric value rather than by name; the value is
                        // stored in CmiValue and tagged as CMI.
                        case (DataRepresentation)10:
                            { Point.CmiValue = Wattribute.ValueAsCmi; Point.DataType = (int)DataRepresentation.CMI; } break;

                        case DataRepresentation.Float:
                            { Point.FloatValue = Wattribute.ValueAsFloat; Point.DataType = (int)DataRepresentation.Float; } break;

                        case DataRepresentation.USINT:
                            { Point.ByteValue = (byte)Wattribute.ValueAsLong; Point.DataType = (int)DataRepresentation.USINT; } break;
                        case DataRepresentation.SINT:
                            { Point.ByteValue = (byte)Wattribute.ValueAsLong; Point.DataType = (int)DataRepresentation.SINT; } break;

                        case DataRepresentation.WIDE_ENUM:
                            { Point.UInt16Value = (ushort)Wattribute.ValueAsLong; Point.DataType = (int)DataRepresentation.WIDE_ENUM; } break;
                        case DataRepresentation.Enum:
                            { Point.UInt16Value = (ushort)Wattribute.ValueAsLong; Point.DataType = (int)DataRepresentation.Enum; } break;

                        case DataRepresentation.String:
                            { Point.StringValue = Wattribute.ValueAsString; Point.DataType = (int)DataRepresentation.String; } break;
                    }

                    // The enumeration list is attached whatever the representation, whenever the
                    // reply supplies one.
                    if (Wattribute.EnumerationList != null)
                        Point.EnumList = Wattribute.EnumerationList;

                    Tx.PointsList.Add(Point);
                }

                Responses++;
                Tx.State = "Success";

                // And put the response in the receive queue
                Client.RxQueue.Enqueue(Tx);
            }
        }


        /// <summary>
        /// Handles replies to WriteRandom. The request is forwarded on success and on failure, with
        /// State telling the two apart; the error list is not read.
        /// </summary>
        void WriteMultipleResponse(List<Cmi> ListOfErrors, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;

            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            if (statusInfo.Status != CallbackStatus.Success)
            {
                BadResponses++;
                Tx.State = "Exception";
            }
            else
            {
                if (Tx.Device != null)
                {
                    Tx.Device.DeviceInfo.ResponseMetric++;
                }
                Responses++;
                Tx.State = "Success";
            }

            // And put the response in the receive queue
            Client.RxQueue.Enqueue(Tx);
        }


        /// <summary>
        /// Same pattern as WriteMultipleResponse for single writes: the request is always
        /// forwarded, marked "Success" or "Exception".
        /// </summary>
        void SetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;
            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            if (statusInfo.Status != CallbackStatus.Success)
            {
                BadResponses++;
                Tx.State = "Exception";
            }
            else
            {
                if (Tx.Device != null)
                {
                    Tx.Device.DeviceInfo.ResponseMetric++;
                }
                Responses++;
                Tx.State = "Success";
            }

            // And put the response in the receive queue
            Client.RxQueue.Enqueue(Tx);
        }


        /// <summary>
        /// Sets the point's DataType and exactly one value field from the attribute's
        /// representation. For example, an INT with ValueAsLong 65535 stores Int16Value -1, and any
        /// representation not listed stores DataType 0 with the value in IntValue.
        /// </summary>
        void ParseValue(WatbusAttributes Value, CmiPoint Point)
        {
            switch (Value.Representation)
            {
                case DataRepresentation.USINT:
                    Point.DataType = (byte)DataRepresentation.USINT;
                    Point.ByteValue = (byte)Value.ValueAsLong; break;
                // SINT is kept in IntValue here, which preserves its sign, unlike the byte field
                // used in GetMultipleResponse.
                case DataRepresentation.SINT:
                    Point.DataType = (byte)DataRepresentation.SINT;
                    Point.IntValue = (int)Value.ValueAsLong; break;
                case DataRepresentation.UINT:
                    Point.DataType = (byte)DataRepresentation.UINT;
                    Point.UInt16Value = (ushort)Value.ValueAsLong; break;
                case DataRepresentation.INT:
                    Point.DataType = (byte)DataRepresentation.INT;
                    Point.Int16Value = (short)Value.ValueAsLong; break;
                case DataRepresentation.UDINT:
                    Point.DataType = (byte)DataRepresentation.UDINT;
                    Point.UInt32Value = (uint)Value.ValueAsLong; break;
                case DataRepresentation.DINT:
                    Point.DataType = (byte)DataRepresentation.DINT;
                    Point.Int32Value = (int)Value.ValueAsLong; break;

                case DataRepresentation.Float:
                    Point.DataType = (byte)DataRepresentation.Float;
                    Point.FloatValue = (float)Value.ValueAsFloat; break;

                case DataRepresentation.String:
                    Point.DataType = (byte)DataRepresentation.String;
                    Point.StringValue = Value.ValueAsString; break;

                // Enum is stored in the byte field here, while WIDE_ENUM uses the 16-bit field.
                case DataRepresentation.Enum:
                    Point.DataType = (byte)DataRepresentation.Enum;
                    Point.ByteValue = (byte)Value.ValueAsLong; break;
                case DataRepresentation.WIDE_ENUM:
                    Point.DataType = (byte)DataRepresentation.WIDE_ENUM;
                    Point.UInt16Value = (ushort)Value.ValueAsLong; break;

                // The CMI value is copied field by field into the point's existing CmiValue.
                case DataRepresentation.CMI:
                    Point.DataType = (byte)DataRepresentation.CMI;
                    Point.CmiValue.ClassId = Value.ValueAsCmi.ClassId;
                    Point.CmiValue.MemberId = Value.ValueAsCmi.MemberId;
                    Point.CmiValue.InstanceId = Value.ValueAsCmi.InstanceId;
                    break;

                default:
                    Point.DataType = (byte)0;
                    Point.IntValue = (int)Value.ValueAsLong;
                    break;
            }
        }

        /// <summary>
        /// Handles DiscoverClasses replies by forwarding the class list in ListOfIntegers. Failed
        /// replies are counted in BadResponses and dropped.
        /// </summary>
        void GetClassListResponse(List<int> classList, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;
            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            if (Tx == null)
                return;

            if (statusInfo.Status != CallbackStatus.Success)
            {
                BadResponses++;
            }
            else
            {
                if (Tx.Device != null)
                {
                    Tx.Device.DeviceInfo.ResponseMetric++;
                }
                Tx.ListOfIntegers = classList;
                Tx.State = "Success";
                Responses++;

                // And put the response in the receive queue
                Client.RxQueue.Enqueue(Tx);
            }   
        }

        /// <summary>
        /// Handles DiscoverFunctions replies. Failures raise only Metrics_BadClassReadResponses,
        /// and success forwards the list without raising Responses or the device's ResponseMetric.
        /// </summary>
        void GetFunctionsListResponse(List<int> functionList, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;
            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            if (Tx == null)
                return;

            if (statusInfo.Status != CallbackStatus.Success)
            {
                Metrics_BadClassReadResponses++;
            }
            else
            {
                Tx.ListOfIntegers = functionList;
                Tx.State = "Success";

                // And put the response in the receive queue
                Client.RxQueue.Enqueue(Tx);
            }
        }


        /// <summary>
        /// Handles replies to GetClassInstances. A reply for a class other than the request's marks
        /// the request "Misaligned" and drops it before the status is examined.
        /// </summary>
        void GetClassInstanceResponse(int classId, List<int> InstanceList, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;
            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            if (Tx == null)
                return;

            if (classId != Tx.Class)
            {
                Tx.State = "Misaligned";
                BadResponses++;
                return;
            }

            // Reached for matching replies whether or not they succeeded, so the device's response
            // count includes failures.
            if (Tx.Device != null)
            {
                Tx.Device.DeviceInfo.ResponseMetric++;
            }

            if (statusInfo.Status != CallbackStatus.Success)
            {
                Metrics_BadClassReadResponses++;
                BadResponses++;
            }
            else
            {
                Tx.ListOfIntegers = InstanceList;
                Tx.State = "Success";
                Responses++;
                
                // And put the response in the receive queue
                Client.RxQueue.Enqueue(Tx);
            }
        }


        /// <summary>
        /// Like GetClassInstanceResponse, but the device's response count rises only for successful
        /// replies.
        /// </summary>
        void GetMemberListResponse(int classId, List<int> MemberList, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;
            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            if (Tx == null)
                return;

            // A reply whose class differs from the request's still consumes the oldest request,
            // which is then dropped as "Misaligned".
            if (classId != Tx.Class)
                { Tx.State = "Misaligned"; BadResponses++; return; }

            if (statusInfo.Status != CallbackStatus.Success)
            {
                Metrics_BadClassReadResponses++;
                BadResponses++;
            }
            else
            {

                if (Tx.Device != null)
                {
                    Tx.Device.DeviceInfo.ResponseMetric++;
                }
                Tx.ListOfIntegers = MemberList;
                Tx.State = "Success";
                Responses++;

                // And put the response in the receive queue
                Client.RxQueue.Enqueue(Tx);
            }
        }

        /// <summary>
        /// Handles DiscoverAttribute replies for enum lists. The dequeue comes before the attribute
        /// check, so a reply for another attribute still removes the oldest request, which is then
        /// dropped.
        /// </summary>
        void GetEnumListResponse(AttributeId Attribute, WatbusAttributes Value, CallbackStatusInfo statusInfo)
        {
            // Find the request in the Sent queue
            Transaction Tx;

            lock (m_SentLock)
            {
                int Queue = FindExistingSentQueue(statusInfo.UniqueId);

                if (Queue == 999 || SentQueueList[Queue].Count < 1)
                    return;

                Tx = SentQueueList[Queue].Dequeue();
            }

            if (Attribute != AttributeId.Enum)
                return;

            if (statusInfo.Status != CallbackStatus.Success)
            {
                BadResponses++;
                return;
            }

            if (Tx.Device != null)
            {
                Tx.Device.DeviceInfo.ResponseMetric++;
            }

            // The enumeration list is returned in ListOfIntegers, the same field the discovery
            // replies use.
            Tx.ListOfIntegers = Value.EnumerationList;
            Tx.State = "Success";
            Responses++;

            // And put the response in the receive queue
            Client.RxQueue.Enqueue(Tx);
        }
    }
}
