/*
 * Moves Watbus request transactions from a client's transmit queues to the device API and routes
 * replies back to the client's receive queue. A thread started by the constructor waits for
 * Client, then takes from PriorityTxQueue before TxQueue and hands each transaction to
 * SendRequest. That method parks the transaction in a per-device sent queue, keyed by device name,
 * bus location and zone, and calls the API with a callback and that queue's UniqueId. Each
 * callback takes the oldest transaction from that queue, fills in the result and State, and on
 * success enqueues it on Client.RxQueue. SentQueueList and SentQueueInfoList stay index-aligned
 * under sentQueueLock.
 */
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections.Concurrent;

namespace Talvevan
{
	/// <summary>
	/// Client must be assigned after construction, because the polling thread does nothing until it
	/// is non-null.
	/// </summary>
	public class WatbusPollingEngine
    {
        /// <summary>
        /// Cleared by Stop, Terminate or the finalizer. The polling loop checks it once per pass,
        /// so the transaction in hand is finished before the thread exits.
        /// </summary>
        public bool Running { get; private set; }

        /// <summary>
        /// Supplies the two transmit queues read by the polling thread and the RxQueue that the
        /// callbacks fill.
        /// </summary>
        public WatbusClientClass Client { get; set; }

        /// <summary>
        /// List of submitted requests for client
        /// </summary>
        public List<Queue<Transaction>> SentQueueList;

        /// <summary>
        /// List of allocations to SentQueueList for the position of the response
        /// </summary>
        public List<RequestInfo> SentQueueInfoList;

        /// <summary>
        /// Limit on transactions awaiting a reply in one device queue. Once a queue holds 800, a
        /// new transaction for that device is not sent; see Polling_Thread.
        /// </summary>
        private const int cSENT_QUEUE_MAX = 800;

        /// <summary>
        /// Held while the sent queues are added, filled, emptied or read from the reply callbacks.
        /// </summary>
        private readonly object sentQueueLock = new object();

        #region Metrics
        /// <summary>
        /// Counts every pass that found a non-empty transmit queue, whether or not a transaction
        /// was then dequeued and sent.
        /// </summary>
        public int SentMetric;
        /// <summary>
        /// Counts transactions that were not sent because their device's sent queue was full.
        /// </summary>
        public int NoRoomMetric;
        /// <summary>
        /// Counts idle passes, and each is followed by a 20 ms sleep. A value of 150 therefore
        /// means at least 3 seconds spent idle.
        /// </summary>
        public int IdleMetric;

        /// <summary>
        /// Counts replies that matched a transaction but carried a failed status or a mismatched
        /// class id.
        /// </summary>
        public int BadResponses;
        public int Responses;

        /// <summary>
        /// Counts each matched ReadClass or ReadRandom reply, successful or not.
        /// Metrics_BadClassReadResponses also counts failures of several discovery replies.
        /// </summary>
        public int Metrics_ClassReadResponses;
        public int Metrics_BadClassReadResponses;

        /// <summary>
        /// Set to false when the polling thread starts and to true once its loop has ended after
        /// Running was cleared.
        /// </summary>
        public bool ThreadExitedMetric;
        #endregion Metrics


        #region Debug
        /// <summary>
        /// Overwritten on every pass with the last device's serial number, type and sent/received
        /// counts, or with the idle count. For example, a device with 12 sends and 11 replies after
        /// 40 idle passes ends with S: 12 R: 11 I: 40.
        /// </summary>
        public string LostCommsString = "None";
        #endregion Debug

        /// <summary>
        /// SentQueueInfoList is left null here and is created by the first CreateNewSentQueue call.
        /// </summary>
        public WatbusPollingEngine()
        {
            SentQueueList = new List<Queue<Transaction>>();

            Running = true;

            // The thread starts at once, at above-normal priority, before any Client exists, so
            // its first job is to wait for one.
            Thread pollingThread = new Thread(Polling_Thread);
            pollingThread.Priority = ThreadPriority.AboveNormal;
            pollingThread.Start();
        }

        /// <summary>
        /// The running thread's delegate refers to this object, so the finalizer runs only after
        /// the loop has ended. This means Stop or Terminate is what actually ends polling.
        /// </summary>
        ~WatbusPollingEngine()
        {
            Running = false;
            SentQueueList.Clear();
        }


        /// <summary>
        /// Both methods only clear Running and return at once without waiting for the thread. Read
        /// ThreadExitedMetric to learn when the thread has finished.
        /// </summary>
        public void Stop() { Running = false; }
        public void Terminate() { Running = false; }


        /// <summary>
        /// Reads the client's priority and normal transmit queues and sends the requests. 
        /// It sleeps the thread for 20 milliseconds when there is no data to process.
        /// </summary>
        private void Polling_Thread()
        {
            ThreadExitedMetric = false;

            // Checks every 50 ms until a client is assigned. If none ever is, the main loop is
            // never reached and Running is never checked.
            while (Client == null)
                Thread.Sleep(50);

            while (Running)
            {
                Transaction tx;

                // The priority queue is checked first on every pass, so TxQueue is served only
                // when PriorityTxQueue is empty at the moment of the check.
                if (Client.PriorityTxQueue.Count > 0)
                {
                    SentMetric++;
                    // TryDequeue can still fail after a non-zero Count. The pass then ends without
                    // sending anything.
                    if (Client.PriorityTxQueue.TryDequeue(out tx))
                    {
                        if (tx == null) continue;
                        // FindRequestQueue creates a sent queue for a device not seen before, so
                        // the returned index points at an existing queue.
                        int SentQueueIndex = FindRequestQueue(tx);
                        if ((SentQueueIndex != 999) && (SentQueueList[SentQueueIndex].Count < cSENT_QUEUE_MAX))
                        {
                            SendRequest(tx);
                        }
                        else
                        {
                            // When the device already has 800 transactions awaiting replies, this
                            // priority transaction is dropped rather than requeued, and the thread
                            // pauses for 20 ms.
                            NoRoomMetric++;
                            Thread.Sleep(20);
                        }
                        if (tx.Device != null)
                        {
                            // The device's SentMetric is increased even when the transaction was
                            // dropped above.
                            tx.Device.DeviceInfo.SentMetric++;
                            LostCommsString = tx.Device.DeviceInfo.SerialNumber + " " + tx.Device.Type +  " S: " + tx.Device.DeviceInfo.SentMetric.ToString() + " R: " + tx.Device.DeviceInfo.ResponseMetric.ToString() + " I: " + IdleMetric.ToString();
                        }
                    }
                }
                else if (Client.TxQueue.Count > 0)
                {
                    SentMetric++;
                    if (Client.TxQueue.TryDequeue(out tx))
                    {
                        if (tx == null) continue;
                        int SentQueueIndex = FindRequestQueue(tx);
                        if ( (SentQueueIndex != 999) && (SentQueueList[SentQueueIndex].Count < cSENT_QUEUE_MAX))
                        {
                            SendRequest(tx);
                        }
                        else
                        {
                            // On this path a full sent queue is emptied as well. Its waiting
                            // transactions are discarded without ever reaching RxQueue, and the
                            // current transaction is dropped too.
                            NoRoomMetric++;
                            lock (sentQueueLock)
                            {
                                SentQueueList[SentQueueIndex].Clear();
                            }
                            Thread.Sleep(20);
                        }
                        if (tx.Device != null)
                        {
                            tx.Device.DeviceInfo.SentMetric++;
                            LostCommsString = tx.Device.DeviceInfo.SerialNumber + " " + tx.Device.Type + " S: " + tx.Device.DeviceInfo.SentMetric.ToString() + " R: " + tx.Device.DeviceInfo.ResponseMetric.ToString() + " I: " + IdleMetric.ToString();
                        }
                    }
                }
                else
                {
                    // Neither queue has work, so the thread sleeps 20 ms instead of spinning and
                    // records the idle pass.
                    Thread.Sleep(20);
                    IdleMetric++;
                    LostCommsString = " Idle: " + IdleMetric.ToString();
                }
            }
            ThreadExitedMetric = true;
        }

        /// <summary>
        /// Returns the position of the sent queue whose RequestInfo has the same device name, bus
        /// location and zone as T's WatbusDevice. With no match, or before any queue exists, it
        /// creates a queue, stores its new UniqueId in T and returns the last index. For example,
        /// with queues for zones 1 and 2 of one device, a request for zone 3 creates a third queue
        /// and returns 2.
        /// </summary>
        private int FindRequestQueue (Transaction T)
        {
            int index = 0;
            if (SentQueueInfoList != null)
            {
                foreach (RequestInfo ri in SentQueueInfoList)
                {
                    if ((ri.DeviceName == T.WatbusDevice.name) && (ri.DeviceLocation == T.WatbusDevice.busLocation) && (ri.DeviceZone == T.WatbusDevice.zone))
                    {
                        return index;
                    }
                    index++;
                }
            }
            T.UniqueId = CreateNewSentQueue (T);
            return SentQueueList.Count - 1;
        } // FindRequestQueue() ...



        /// <summary>
        /// Linear search that returns the index of the RequestInfo with this UniqueId, or 999 when
        /// none matches; callers treat 999 as not found. It takes no lock itself, but TakeSent
        /// calls it while holding sentQueueLock.
        /// </summary>
        private int FindExistingSentQueue (int compareValue)
        {
            int index = 0;
            try
            {
                foreach (RequestInfo ri in SentQueueInfoList)
                {
                    if (ri.UniqueId == compareValue)
                    {
                        return index;
                    }
                    index++;
                }
            }
            finally
            {

            }
            return 999;
        } // FindExistingSentQueue() ...

        /// <summary>
        /// Registers a new device key and its empty sent queue, and returns the new UniqueId that
        /// callbacks later use to find the queue. Both lists are appended in one locked step, so
        /// entry i of SentQueueInfoList describes SentQueueList[i].
        /// </summary>
        private int CreateNewSentQueue (Transaction T)
        {
            RequestInfo newRequestInfo = new RequestInfo();
            newRequestInfo.DeviceName = T.WatbusDevice.name;
            newRequestInfo.ModelNumber = T.WatbusDevice.partNumber;
            newRequestInfo.DeviceLocation = T.WatbusDevice.busLocation;
            newRequestInfo.DeviceZone = T.WatbusDevice.zone;
            // Casting Ticks to int keeps only the low 32 bits, so the result can be any int,
            // including a negative one. For example, ticks of 0x1_0000_0005 give 5. The value is
            // only a starting point, made unique below.
            newRequestInfo.UniqueId = (int)DateTime.Now.Ticks;

            if (SentQueueInfoList == null)
            {
                SentQueueInfoList = new List<RequestInfo>();
            }
            // Steps the id up by one until no existing entry uses it. For example, if 5 and 6 are
            // taken, a candidate of 5 becomes 7.
            while (FindExistingSentQueue(newRequestInfo.UniqueId) != 999)
            {
                newRequestInfo.UniqueId++;
            }
            lock (sentQueueLock)
            {
                SentQueueInfoList.Add(newRequestInfo);

                Queue<Transaction> newQueue = new Queue<Transaction>();

                SentQueueList.Add(newQueue);
            }

            return newRequestInfo.UniqueId;
        } // CreateNewSentQueue() ...

        /// <summary>
        /// Takes the oldest transaction from the queue whose UniqueId matches, or returns null when
        /// there is no such queue or it is empty.
        /// </summary>
        private Transaction TakeSent(int uniqueId)
        {
            // The lookup and the dequeue happen under one lock, so the index cannot shift between
            // them. A reply takes whichever transaction was queued earliest for its device, so the
            // match is correct only when a device answers in the order its requests were sent.
            lock (sentQueueLock)
            {
                int SentQueueIndex = FindExistingSentQueue(uniqueId);
                if ((SentQueueIndex != 999) && (SentQueueList[SentQueueIndex].Count >= 1))
                    return SentQueueList[SentQueueIndex].Dequeue();
                return null;
            }
        }


        /// <summary>
        /// Breaks the transaction down into Talvevan EZZone API calls along with callback functions.
        /// </summary>
        private void SendRequest(Transaction T)
        {
            // Parks T in its device's sent queue, marks it Sent, maps T.DataType to a
            // DataRepresentation and issues the API call named by T.Command. The call gets the
            // matching callback and T.UniqueId, so the reply can find the queue. Any exception,
            // including an unsupported command or data type, removes T from the sent queue again
            // with State Exception and keeps it off RxQueue.
            WatbusEventArgs watbusArgs;
            DataRepresentation representation;
            IWatbusComplete watbus;

            int SentQueueIndex = 0;
            bool existingFound = false;

            // Repeats the device-key search of FindRequestQueue. The polling thread calls that
            // method first, so a matching entry normally exists here and SentQueueIndex ends at
            // its position. T.UniqueId is then taken from that entry.
            if (SentQueueInfoList != null)
            {
                if (SentQueueInfoList.Count > 0)
                {
                    foreach (RequestInfo ri in SentQueueInfoList)
                    {
                        if ((ri.DeviceLocation == T.WatbusDevice.busLocation) && (ri.DeviceName == T.WatbusDevice.name) && (ri.DeviceZone == T.WatbusDevice.zone))
                        {
                            lock (sentQueueLock)
                            {
                                SentQueueList[SentQueueIndex].Enqueue(T);
                            }
                            existingFound = true;
                            T.UniqueId = ri.UniqueId;
                            break;
                        }
                        SentQueueIndex++;
                    }
                }
            }
            // A queue is created only when no entry matched, for example when SentQueueInfoList
            // was still null. The new queue is the last one, so its index is Count - 1.
            if (!existingFound)
            {
                T.UniqueId = CreateNewSentQueue(T);
                SentQueueIndex = SentQueueList.Count - 1;
                lock (sentQueueLock)
                {
                    SentQueueList[SentQueueIndex].Enqueue(T);
                }
            }

            // Adds a short pause before every request goes out, which also limits how fast the
            // polling loop can send.
            Thread.Sleep(2);

            // State stays "Sent" until a callback, or a failed send below, replaces it with
            // "Success", "Exception" or "Misaligned".
            T.State = "Sent";
            

            // T was queued before the API call, so a callback that runs before the call returns
            // can still find it.
            watbus = T.Connection;
            watbusArgs = T.WatbusDevice;

            try
            {
                // Representation is used only by the integer and enum branches of WriteSingle. Any
                // type not listed, such as Float or UWORD, falls back to Unsigned16Bit. For UWORD
                // that matches the UWordValue it writes, and Float and String use SetValue
                // overloads that take no representation.
                switch (T.DataType)
                {
                    case "USINT":
                    case "UByte":
                        representation = DataRepresentation.Unsigned8Bit;
                        break;
                    case "SINT":
                    case "Byte":
                        representation = DataRepresentation.Signed8Bit;
                        break;
                    case "UINT":
                    case "UWord":
                        representation = DataRepresentation.Unsigned16Bit;
                        break;
                    case "INT":
                    case "Word":
                        representation = DataRepresentation.Signed16Bit;
                        break;
                    case "UDINT":
                    case "ULong":
                        representation = DataRepresentation.Unsigned32Bit;
                        break;
                    case "DINT":
                    case "Long":
                        representation = DataRepresentation.Signed32Bit;
                        break;
                    case "Enum":
                    case "ENUM":
                        representation = DataRepresentation.EnumeratedList;
                        break;
                    case "WideEnum":
                    case "WIDE_ENUM":
                        representation = DataRepresentation.WideEnumerationList;
                        break;
                    case "CMI":
                        representation = DataRepresentation.ParameterReference;
                        break;
                    case "STRING":
                        representation = DataRepresentation.NullTerminatedString;
                        break;
                    default:
                        representation = DataRepresentation.Unsigned16Bit;
                        break;
                }

                switch (T.Command)
                {
                    // DiscoverInstances is issued by two commands that differ only in their
                    // callback. GetClassInstanceResponse checks the returned class id and
                    // ClassInstanceResponse does not.
                    case "DiscoverInstances":
                        watbus.DiscoverInstances(watbusArgs.deviceType, watbusArgs.zone, T.Class, ClassInstanceResponse, T.UniqueId);
                        break;
                    case "ReadSingle":
                        // Every read and write asks for temperature values in Celsius.
                        watbus.GetValue(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, T.Member, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, (GetSetValueResponse)GetValueResponse, T.UniqueId);
                        break;
                    case "ReadClass":
                        watbus.GetClass(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, GetClassResponse, T.UniqueId);
                        break;
                    case "ReadRandom":
                        watbus.GetRandomAttributes(watbusArgs.deviceType, watbusArgs.zone, T.ReadRandomRequestList, T.ReadRandomAttributesList, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, GetMultipleResponse, T.UniqueId);
                        break;
                    case "WriteRandom":
                        watbus.SetRandomValues(watbusArgs.deviceType, watbusArgs.zone, T.WriteRandomItemsList, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, WriteMultipleResponse, T.UniqueId);
                        break;
                    case "GetClassList":
                        watbus.DiscoverClasses(watbusArgs.deviceType, watbusArgs.zone, GetClassListResponse, T.UniqueId);
                        break;
                    // Both spellings issue the same call.
                    case "GetFunctionList":
                    case "GetFunctionsList":
                        watbus.DiscoverFunctions(watbusArgs.deviceType, watbusArgs.zone, GetFunctionsListResponse, T.UniqueId);
                        break;
                    case "GetClassInstances":
                        watbus.DiscoverInstances(watbusArgs.deviceType, watbusArgs.zone, T.Class, GetClassInstanceResponse, T.UniqueId);
                        break;
                    case "GetMemberList":
                        watbus.DiscoverMembers(watbusArgs.deviceType, watbusArgs.zone, T.Class, GetMemberListResponse, T.UniqueId);
                        break;
                    case "GetEnumList":
                        watbus.DiscoverAttribute(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, T.Member, AttributeId.EnumerationList, GetEnumListResponse, T.UniqueId);
                        break;
                    case "WriteSingle":
                        // Chooses which typed field of T carries the value. 8-bit unsigned and
                        // Enum use ByteValue, 16-bit unsigned and WideEnum use UWordValue, 32-bit
                        // unsigned uses ULongValue, and every signed width uses LongValue. For
                        // example, a WriteSingle with DataType INT sends T.LongValue with
                        // representation Signed16Bit.
                        switch (T.DataType)
                        {
                            case "UByte":
                            case "USINT":
                            case "Enum":
                            case "ENUM":
                                watbus.SetValue(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, T.Member, representation, T.ByteValue, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, SetValueResponse, T.UniqueId);
                                break;
                            case "UWord":
                            case "UINT":
                            case "UWORD":
                            case "WideEnum":
                            case "WIDE_ENUM":
                                watbus.SetValue(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, T.Member, representation, T.UWordValue, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, SetValueResponse, T.UniqueId);
                                break;
                            case "ULong":
                            case "UDINT":
                                watbus.SetValue(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, T.Member, representation, T.ULongValue, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, SetValueResponse, T.UniqueId);
                                break;
                            case "Byte":
                            case "SINT":
                            case "Word":
                            case "INT":
                            case "Long":
                            case "DINT":
                                watbus.SetValue(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, T.Member, representation, T.LongValue, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, SetValueResponse, T.UniqueId);
                                break;
                            case "Float":
                            case "REAL":
                                watbus.SetValue(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, T.Member, T.FloatValue, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, SetValueResponse, T.UniqueId);
                                break;
                            case "String":
                            case "STRING":
                                watbus.SetValue(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, T.Member, T.StringValue, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, SetValueResponse, T.UniqueId);
                                break;
                            case "CMI":
                                watbus.SetValue(watbusArgs.deviceType, watbusArgs.zone, T.Class, T.Instance, T.Member, T.CmiValue, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, SetValueResponse, T.UniqueId);
                                break;

                            case "???":
                            default:
                                // The exception is caught by the catch below. Nothing is sent,
                                // and T is taken out of its sent queue with State "Exception".
                                throw new NotImplementedException(string.Format("Data type {0} not implemented", T.DataType));
                        }
                        break;
                    default:
                        // An unknown command also ends in the catch below, so T leaves the sent
                        // queue with State Exception.
                        throw new NotImplementedException(string.Format("Command {0} not implemented", T.Command));
                }
            }
            catch
            {
                // The request was not sent, so T is taken back out of its sent queue and the
                // order of the remaining transactions is kept.
                T.State = "Exception";
                // Items are compared by reference, so only this exact transaction is removed. With
                // A, T, B queued, count is 3: A is re-enqueued, T is dropped and B is re-enqueued,
                // leaving A, B.
                lock (sentQueueLock)
                {
                    Queue<Transaction> sentQueue = SentQueueList[SentQueueIndex];
                    int count = sentQueue.Count;
                    for (int i = 0; i < count; i++)
                    {
                        Transaction queued = sentQueue.Dequeue();
                        if (queued != T)
                            sentQueue.Enqueue(queued);
                    }
                }
            } // ... try catch

        } // SendRequest() ...







        #region Callbacks

        /// <summary>
        /// Reply for DiscoverInstances. On success the instance ids go into T.ListOfIntegers and T
        /// is returned on RxQueue. On failure T has already left its sent queue and is dropped, and
        /// only BadResponses records it.
        /// </summary>
        private void ClassInstanceResponse(int classId, List<int> instanceList, CallbackStatusInfo statusInfo)
        {
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {

                Responses++;
                switch (statusInfo.Status)
                {
                    case CallbackStatus.CompletedSuccessfully:
                        {
                            if (T.Device != null)
                            {
                                T.Device.DeviceInfo.ResponseMetric++;
                            }
                            T.ListOfIntegers = instanceList;
                            Responses++;
                            T.State = "Success";
                            Client.RxQueue.Enqueue(T);
                        }

                        break;
                    default:
                        {
                            BadResponses++;
                        }

                        break;
                }
            }
        }

        private void GetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
        {
            // Reply for ReadSingle, which builds a one-point PointsList through ParseValue. Class,
            // instance and member ids are cast to byte, so an id of 256 would be stored as 0.
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {

                switch (statusInfo.Status)
                {
                    case CallbackStatus.CompletedSuccessfully:
                        {
                            if (T.Device != null)
                            {
                                T.Device.DeviceInfo.ResponseMetric++;
                            }
                            T.PointsList = new List<CmiPoint>();
                            CmiPoint point = new CmiPoint();

                            point.Class = (byte)memberAttributes.ClassId;
                            point.Instance = (byte)memberAttributes.Instance;
                            point.Member = (byte)memberAttributes.MemberId;

                            ParseValue(memberAttributes, point);

                            T.PointsList.Add(point);
                            Responses++;
                            T.State = "Success";
                            Client.RxQueue.Enqueue(T);
                        }

                        break;
                    default:
                        {
                            BadResponses++;
                        }

                        break;
                }
            }
        }

        // GetClass based on a class, instance, all members of that instance
        private void GetClassResponse(DeviceType deviceType, int zone, Dictionary<int, WatbusAttributes> memberCollection, CallbackStatusInfo statusInfo)
        {
            // Reply for ReadClass, with one point per entry of memberCollection. The member id
            // comes from the dictionary key rather than from the attributes. On failure T is
            // dropped after being taken from its queue.
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {
                Metrics_ClassReadResponses++;
                switch (statusInfo.Status)
                {
                    case CallbackStatus.CompletedSuccessfully:
                        {
                            if (T.Device != null)
                            {
                                T.Device.DeviceInfo.ResponseMetric++;
                            }
                            T.PointsList = new List<CmiPoint>();
                            foreach (KeyValuePair<int, WatbusAttributes> Value in memberCollection)
                            {
                                CmiPoint point = new CmiPoint();

                                point.Class = (byte)Value.Value.ClassId;
                                point.Instance = (byte)Value.Value.Instance;
                                point.Member = (byte)Value.Key;

                                ParseValue(Value.Value, point);

                                T.PointsList.Add(point);
                            }

                            T.State = "Success";
                            Responses++;
                            Client.RxQueue.Enqueue(T);
                        }
                        break;
                    default:
                        {
                            Metrics_BadClassReadResponses++;
                            BadResponses++;
                    }
                        break;
                }
            }
        }

        private void GetMultipleResponse(List<WatbusAttributes> memberAttributes, CallbackStatusInfo statusInfo)
        {
            // Reply for ReadRandom. Unlike ParseValue, this mapping copies Access and any
            // EnumerationList, stores EnumeratedList values in UInt16Value rather than ByteValue,
            // and stores a WideEnum value as a Cmi marked ParameterReference. A representation not
            // listed leaves the point's value and DataType unset.
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {
                Metrics_ClassReadResponses++;
                switch (statusInfo.Status)
                {
                    case CallbackStatus.CompletedSuccessfully:
                        {
                            if (T.Device != null)
                            {
                                T.Device.DeviceInfo.ResponseMetric++;
                            }
                            T.PointsList = new List<CmiPoint>();
                            foreach (WatbusAttributes Value in memberAttributes)
                            {
                                CmiPoint point = new CmiPoint();

                                point.Class = (byte)Value.ClassId;
                                point.Instance = (byte)Value.Instance;
                                point.Member = (byte)Value.MemberId;
                                point.Access = (byte)Value.Access;

                                switch (Value.Representation)
                                {
                                    case DataRepresentation.Unsigned8Bit:
                                        point.ByteValue = (byte)Value.ValueAsLong;
                                        point.DataType = (int)DataRepresentation.Unsigned8Bit;
                                        break;
                                    case DataRepresentation.Signed8Bit:
                                        // Casting through sbyte sign-extends, so a raw 255 becomes
                                        // -1 in IntValue.
                                        point.IntValue = (sbyte)Value.ValueAsLong;
                                        point.DataType = (int)DataRepresentation.Signed8Bit;
                                        break;
                                    case DataRepresentation.Unsigned16Bit:
                                        point.UInt16Value = (ushort)Value.ValueAsLong;
                                        point.DataType = (int)DataRepresentation.Unsigned16Bit;
                                        break;
                                    case DataRepresentation.Signed16Bit:
                                        point.Int16Value = (short)Value.ValueAsLong;
                                        point.DataType = (int)DataRepresentation.Signed16Bit;
                                        break;
                                    case DataRepresentation.Unsigned32Bit:
                                        point.UInt32Value = (uint)Value.ValueAsLong;
                                        point.DataType = (int)DataRepresentation.Unsigned32Bit;
                                        break;
                                    case DataRepresentation.Signed32Bit:
                                        point.Int32Value = (int)Value.ValueAsLong;
                                        point.DataType = (int)DataRepresentation.Signed32Bit;
                                        break;
                                    case DataRepresentation.ParameterReference:
                                        point.CmiValue = Value.ValueAsCmi;
                                        point.DataType = (int)DataRepresentation.ParameterReference;
                                        break;
                                    case DataRepresentation.FloatingPoint:
                                        point.FloatValue = Value.ValueAsFloat;
                                        point.DataType = (int)DataRepresentation.FloatingPoint;
                                        break;
                                    case DataRepresentation.NullTerminatedString:
                                        point.StringValue = Value.ValueAsString;
                                        point.DataType = (int)DataRepresentation.NullTerminatedString;
                                        break;
                                    case DataRepresentation.WideEnumerationList:
                                        point.UInt16Value = (ushort)Value.ValueAsLong;
                                        point.DataType = (int)DataRepresentation.WideEnumerationList;
                                        break;
                                    case DataRepresentation.EnumeratedList:
                                        point.UInt16Value = (ushort)Value.ValueAsLong;
                                        point.DataType = (int)DataRepresentation.EnumeratedList;
                                        break;
                                    case DataRepresentation.WideEnum:
                                        point.CmiValue = Value.ValueAsCmi;
                                        point.DataType = (int)DataRepresentation.ParameterReference;
                                        break;
                                }

                                if (Value.EnumerationList != null)
                                    point.EnumList = Value.EnumerationList;
                                T.PointsList.Add(point);
                            }
                            Responses++;
                            T.State = "Success";
                            Client.RxQueue.Enqueue(T);
                        }
                        break;
                    default:
                        {
                            // T is not returned on RxQueue, so the empty PointsList is not seen
                            // through the receive queue; only the counters record the failure.
                            T.PointsList = new List<CmiPoint>();
                            Metrics_BadClassReadResponses++;
                            BadResponses++;
                        }
                        break;
                }
            }
        }

        private void WriteMultipleResponse(List<Cmi> ListOfErrors, CallbackStatusInfo statusInfo)
        {
            // Reply for WriteRandom. Unlike read replies, a failed write still returns T on
            // RxQueue with State Exception, so the caller learns the outcome. ListOfErrors is not
            // used.
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {

                switch (statusInfo.Status)
                {
                    case CallbackStatus.CompletedSuccessfully:
                        {
                            if (T.Device != null)
                            {
                                T.Device.DeviceInfo.ResponseMetric++;
                            }
                            Responses++;
                            T.State = "Success";
                            Client.RxQueue.Enqueue(T);
                        }

                        break;
                    default:
                        {
                            BadResponses++;
                            T.State = "Exception";
                            Client.RxQueue.Enqueue(T);
                        }

                        break;
                }
            }
        }

        private void SetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
        {
            // Reply for WriteSingle, with the same success and failure handling as
            // WriteMultipleResponse. The returned attributes are not used.
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {

                switch (statusInfo.Status)
                {
                    case CallbackStatus.CompletedSuccessfully:
                        {
                            if (T.Device != null)
                            {
                                T.Device.DeviceInfo.ResponseMetric++;
                            }
                            Responses++;
                            T.State = "Success";
                            Client.RxQueue.Enqueue(T);
                        }

                        break;
                    default:
                        {
                            BadResponses++;
                            T.State = "Exception";
                            Client.RxQueue.Enqueue(T);
                        }

                        break;
                }
            }
        }



        /// <summary>
        /// Copies the received value into the point with the matching data type.
        /// </summary>
        private void ParseValue(WatbusAttributes Value, CmiPoint Point)
        {
            // Each case stores the representation's numeric value in DataType, so readers know
            // which field holds the value. Integer casts keep only the low bits, so an
            // Unsigned8Bit value of 0x1FF would be stored as 0xFF.
            switch (Value.Representation)
            {
                case DataRepresentation.Unsigned8Bit:
                    Point.DataType = (int)DataRepresentation.Unsigned8Bit;
                    Point.ByteValue = (byte)Value.ValueAsLong;
                    break;
                case DataRepresentation.Signed8Bit:
                    Point.DataType = (int)DataRepresentation.Signed8Bit;
                    Point.IntValue = (int)Value.ValueAsLong;
                    break;
                case DataRepresentation.Unsigned16Bit:
                    Point.DataType = (int)DataRepresentation.Unsigned16Bit;
                    Point.UInt16Value = (ushort)Value.ValueAsLong;
                    break;
                case DataRepresentation.Signed16Bit:
                    Point.DataType = (int)DataRepresentation.Signed16Bit;
                    Point.Int16Value = (short)Value.ValueAsLong;
                    break;
                case DataRepresentation.Unsigned32Bit:
                    Point.DataType = (int)DataRepresentation.Unsigned32Bit;
                    Point.UInt32Value = (uint)Value.ValueAsLong;
                    break;
                case DataRepresentation.Signed32Bit:
                    Point.DataType = (int)DataRepresentation.Signed32Bit;
                    Point.Int32Value = (int)Value.ValueAsLong;
                    break;
                case DataRepresentation.FloatingPoint:
                    Point.DataType = (int)DataRepresentation.FloatingPoint;
                    Point.FloatValue = Value.ValueAsFloat;
                    break;
                case DataRepresentation.NullTerminatedString:
                    Point.DataType = (int)DataRepresentation.NullTerminatedString;
                    Point.StringValue = Value.ValueAsString;
                    break;
                case DataRepresentation.EnumeratedList:
                    Point.DataType = (int)DataRepresentation.EnumeratedList;
                    Point.ByteValue = (byte)Value.ValueAsLong;
                    break;
                case DataRepresentation.WideEnumerationList:
                    Point.DataType = (int)DataRepresentation.WideEnumerationList;
                    Point.UInt16Value = (ushort)Value.ValueAsLong;
                    break;
                case DataRepresentation.ParameterReference:
                    Point.DataType = (int)DataRepresentation.ParameterReference;
                    // Copies the three ids into the point's existing CmiValue instead of replacing
                    // it.
                    Point.CmiValue.ClassId = Value.ValueAsCmi.ClassId;
                    Point.CmiValue.MemberId = Value.ValueAsCmi.MemberId;
                    Point.CmiValue.InstanceId = Value.ValueAsCmi.InstanceId;
                    break;
                default:
                    // Any other representation is stored with DataType 0 and the value in
                    // IntValue.
                    Point.DataType = 0;
                    Point.IntValue = (int)Value.ValueAsLong;
                    break;
            }
        }

        private void GetClassListResponse(List<int> classList, CallbackStatusInfo statusInfo)
		{
            // Reply for GetClassList. The class ids go into ListOfIntegers, and a failed reply is
            // counted and dropped.
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {
                switch (statusInfo.Status)
                {
                    case CallbackStatus.CompletedSuccessfully:
                        {
                            if (T.Device != null)
                            {
                                T.Device.DeviceInfo.ResponseMetric++;
                            }
                            T.ListOfIntegers = classList;
                            T.State = "Success";
                            Responses++;
                            Client.RxQueue.Enqueue(T);
                        }
                        break;
                    default:
                        {
                            BadResponses++;
                        }

                        break;
                }
            }
        }

        private void GetFunctionsListResponse(List<int> functionList, CallbackStatusInfo statusInfo)
        {
            // Reply for GetFunctionList. Unlike the other discovery replies, it updates neither
            // Responses, BadResponses nor the device's ResponseMetric, and a failure only raises
            // Metrics_BadClassReadResponses.
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {
                switch (statusInfo.Status)
                {
                    case CallbackStatus.CompletedSuccessfully:
                        {
                            T.ListOfIntegers = functionList;
                            T.State = "Success";
                            Client.RxQueue.Enqueue(T);
                        }

                        break;
                    default:
                        {
                            Metrics_BadClassReadResponses++;
                        }

                        break;
                }
            }
        }

        private void GetClassInstanceResponse(int classId, List<int> InstanceList, CallbackStatusInfo statusInfo)
        {
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {
                // A class id other than T.Class means the oldest waiting request was not the one
                // answered. T is marked Misaligned and dropped without reaching RxQueue.
                if (classId != T.Class)
                {
                    T.State = "Misaligned";
                    BadResponses++;
                    return;
                }

                // ResponseMetric is counted here before the status check, so failed replies also
                // count for the device.
                if (T.Device != null)
                {
                    T.Device.DeviceInfo.ResponseMetric++;
                }

                switch (statusInfo.Status)
                {

                    case CallbackStatus.CompletedSuccessfully:
                        {
                            T.ListOfIntegers = InstanceList;
                            T.State = "Success";
                            Responses++;
                            Client.RxQueue.Enqueue(T);
                        }

                        break;
                    default:
                        {
                            Metrics_BadClassReadResponses++;
                            BadResponses++;
                        }

                        break;
                }
            }
        }

        private void GetMemberListResponse(int classId, List<int> MemberList, CallbackStatusInfo statusInfo)
        {
            // Reply for GetMemberList, with the same class check as GetClassInstanceResponse. Here
            // ResponseMetric is counted only on success.
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {
                if (classId != T.Class)
                {
                    T.State = "Misaligned";
                    BadResponses++;
                    return;
                }
                switch (statusInfo.Status)
                {
                    case CallbackStatus.CompletedSuccessfully:
                        {
                            if (T.Device != null)
                            {
                                T.Device.DeviceInfo.ResponseMetric++;
                            }
                            T.ListOfIntegers = MemberList;
                            T.State = "Success";
                            Responses++;
                            Client.RxQueue.Enqueue(T);
                        }

                        break;
                    default:
                        {
                            Metrics_BadClassReadResponses++;
                            BadResponses++;
                        }

                        break;
                }
            }
        }

        private void GetEnumListResponse(AttributeId Attribute, WatbusAttributes Value, CallbackStatusInfo statusInfo)
        {
            // Reply for GetEnumList. A failed status is counted and T is dropped. A successful
            // reply for any attribute other than EnumerationList is also dropped, without any
            // counter.
            Transaction T = TakeSent(statusInfo.UniqueId);
            if (T != null)
            {
                if (statusInfo.Status != CallbackStatus.CompletedSuccessfully)
                {
                    Metrics_BadClassReadResponses++;
                    BadResponses++;
                    return;
                }

                if (Attribute != AttributeId.EnumerationList)
                    return;

                if (T.Device != null)
                {
                    T.Device.DeviceInfo.ResponseMetric++;
                }
                T.ListOfIntegers = Value.EnumerationList;
                T.State = "Success";
                Responses++;
                Client.RxQueue.Enqueue(T);
            }
        }


        #endregion Callbacks

        /// <summary>
        /// Key and id of one per-device sent queue. Entries are matched on DeviceName,
        /// DeviceLocation and DeviceZone, and ModelNumber is only recorded. Because this is a
        /// struct, the foreach loops read copies, so changing a field there would not update the
        /// list.
        /// </summary>
        public struct RequestInfo
        {
            /// <summary>
            /// Passed with every API call and returned in CallbackStatusInfo, which links a reply
            /// to this queue. CreateNewSentQueue keeps it distinct among the entries.
            /// </summary>
            public int UniqueId;

            public string DeviceName;
            public string ModelNumber;
            public string DeviceLocation;
            public int DeviceZone;
        }

    } // Class ...



} // Namespace ...
