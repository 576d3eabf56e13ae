using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Talvevan
{
    /// <summary>
    /// A mutable request record with public fields and no locking; after it is queued, the queuing
    /// thread and the thread that takes it share the same object.
    /// </summary>
    public class Transaction
    {
        /// <summary>
        /// The Watbus/Dynalog 'connection' or in other words, the ComPort to be used.
        /// </summary>
        private Talvevan.EZZone.Watbus.Connection.IWatbusComplete connection;

        /// <summary>
        /// The Watbus/Dynalog 'connection' or in other words, the ComPort to be used.
        /// </summary>
        public Talvevan.EZZone.Watbus.Connection.IWatbusComplete Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        /// <summary>
        /// The Watbus device information associated with this transaction.
        /// </summary>
        private Talvevan.EZZone.Watbus.WatbusEventArgs watbusDevice;

        /// <summary>
        /// The Watbus device information associated with this transaction.
        /// </summary>
        public Talvevan.EZZone.Watbus.WatbusEventArgs WatbusDevice
        {
            get { return watbusDevice; }
            set { watbusDevice = value; }
        }

        /// <summary>
        /// The Command to be used in the Watbus Transaction
        /// </summary>
        public string Command;

        /// <summary>
        /// The current state of the transaction in the queue
        /// </summary>
        public string State;

        /// <summary>
        /// The Address to be used in the Watbus transaction
        /// </summary>
        public byte Address;

        /// <summary>
        /// The Class to be used in the Watbus transaction
        /// </summary>
        public byte Class;

        /// <summary>
        /// The Instance to be used in the Watbus transaction
        /// </summary>
        public byte Instance;

        /// <summary>
        /// The Member to be used in the Watbus transaction
        /// </summary>
        public byte Member;

        /// <summary>
        /// The EtherCAT address to be used in the EtherCAT transaction
        /// </summary>
        public ushort EcatAddress;

        /// <summary>
        /// The CoeEntry to be used in the EtherCAT transaction
        /// </summary>
        public ushort CoeIndex;

        /// <summary>
        /// The CoeEntry to be used in the EtherCAT transaction
        /// </summary>
        public byte CoeSubIndex;

        /// <summary>
        /// If ECAT is being used, this is the pointer to the EtherCAT device
        /// </summary>
        public EcatMaster.EtherCATDeviceInfoClass EcatDevice;

        /// <summary>
        /// The device associated with this transaction
        /// </summary>
        public DeviceClass Device;
        /// <summary>
        /// MemberDataObject associated with this transaction
        /// </summary>
        public MemberDataClass MemberDataObject;

        /// <summary>
        /// The ReadCallback to be used in the Watbus transaction
        /// </summary>
        public Callback ReadCallback;

        /// <summary>
        /// The WriteCallback to be used in the Watbus transaction
        /// </summary>
        public Callback WriteCallback;

        /// <summary>
        /// The SystemCallback to be used in the Watbus transaction
        /// </summary>
        public Callback SystemCallback;

        /// <summary>
        /// The UserCallback to be used in the Watbus transaction
        /// </summary>
        public Callback UserCallback;

        /// <summary>
        /// The ReadRandomRequestList to be used in the Watbus transaction
        /// </summary>
        public List<Talvevan.EZZone.Watbus.Cmi> ReadRandomRequestList;

        /// <summary>
        /// The ReadRandomAttributesList to be used in the Watbus transaction
        /// </summary>
        public List<Talvevan.EZZone.Watbus.AttributeId> ReadRandomAttributesList;

        /// <summary>
        /// The WriteRandomItemsList to be used in the Watbus transaction
        /// </summary>
        public List<Talvevan.EZZone.Watbus.WatbusAttributes> WriteRandomItemsList;

        /// <summary>
        /// The PointsList to be used in the Watbus transaction
        /// </summary>
        public List<CmiPoint> PointsList;

        /// <summary>
        /// The DataType to be used in the Watbus transaction
        /// </summary>
        public string DataType;

        /// <summary>
        /// The FloatValue to be written in the Watbus transaction
        /// </summary>
        public float FloatValue;

        /// <summary>
        /// The LongValue to be written in the Watbus transaction
        /// </summary>
        public int LongValue;

        /// <summary>
        /// The ULongValue to be written in the Watbus transaction
        /// </summary>
        public uint ULongValue;

        /// <summary>
        /// The UWordValue to be written in the Watbus transaction
        /// </summary>
        public ushort UWordValue;

        /// <summary>
        /// The ByteValue to be written in the Watbus transaction
        /// </summary>
        public byte ByteValue;

        /// <summary>
        /// The StringValue to be written in the Watbus transaction
        /// </summary>
        public string StringValue;

        /// <summary>
        /// The CmiValue to be used in the Watbus transaction
        /// </summary>
        public Talvevan.EZZone.Watbus.Cmi CmiValue;

        /// <summary>
        /// Records the timestamp of the transaction additions to the queue
        /// </summary>
        public DateTime ActivityTime;

        /// <summary>
        /// The timeout time to wait for a response.
        /// </summary>
        public TimeSpan TimeoutTime;

        /// <summary>
        /// Records the number of retries made so far.
        /// </summary>
        public byte RetryNumber;

        /// <summary>
        /// Maximum retries to count.
        /// </summary>
        public byte MaxRetries;

        /// <summary>
        /// A number, non-zero is higher priority.
        /// </summary>
        public int PriorityWrite;


        /// <summary>
        /// Records the timestamp of when in the queue
        /// </summary>
        public DateTime PutInQueueTime;

        /// <summary>
        /// Records the timestamp of when transaction command sent
        /// </summary>
        public DateTime SentTime;

        /// <summary>
        /// Records the timestamp when the response was received or no response
        /// </summary>
        public DateTime RxTime;

        /// <summary>
        /// Time that the transaction took from start to finish
        /// </summary>
        public TimeSpan TotalTime;

        /// <summary>
        /// Time that the transaction took to get from the queue to being acted upon
        /// </summary>
        public TimeSpan TimeInQueue;

        /// <summary>
        /// Time that the transaction took getting to and from the watbus port
        /// </summary>
        public TimeSpan TimeOnWire;

        /// <summary>
        /// Unique identifier so that a thread can wait for a specific return request
        /// </summary>
        public int UniqueId;

        /// <summary>
        /// Any Tag object that a calling thread may need to recover;
        /// </summary>
        public object Tag;

        private List<int> listOfIntegers;

        public List<int> ListOfIntegers
        {
            get { return listOfIntegers; }
            set { listOfIntegers = value; }
        }


        /// <summary>
        /// Only the fields set here have defaults; the request lists, callbacks, devices and
        /// ListOfIntegers stay null until set.
        /// </summary>
        public Transaction()
        {
            // With MaxRetries 2 and RetryNumber starting at 0, two retries are allowed before the
            // request is treated as failed.
            MaxRetries = 2;
            RetryNumber = 0;
            // The arguments are days, hours, minutes, seconds and milliseconds, so the reply
            // timeout defaults to 300 ms.
            TimeoutTime = new TimeSpan(0, 0, 0, 0, 300);
            State = "New";
            Address = 0;
            Command = "None";
            // DataType starts as an empty string rather than null, so string comparisons on it do
            // not need a null check.
            DataType = "";
            Class = 0;
            Member = 0;
            Instance = 0;
            // CmiValue is created here so it is never null on a new transaction.
            CmiValue = new EZZone.Watbus.Cmi();
            Tag = null;
            PriorityWrite = 0;
        }


    }  //End of Transaction Class

    /// <summary>
    /// Holds the normal and priority send queues and the receive queue; ConcurrentQueue lets
    /// producers and consumers run on different threads without extra locks.
    /// </summary>
    public class WatbusClientClass
    {
        public ConcurrentQueue<Transaction> TxQueue;
        public ConcurrentQueue<Transaction> PriorityTxQueue;
        public ConcurrentQueue<Transaction> RxQueue;


        public WatbusClientClass()  //Constructor
        {
            TxQueue = new ConcurrentQueue<Transaction>();
            PriorityTxQueue = new ConcurrentQueue<Transaction>();
            RxQueue = new ConcurrentQueue<Transaction>();

        }  //End Of Constructor

        /// <summary>
        /// Empties both send queues when the client is finalized; RxQueue is not drained here.
        /// </summary>
        ~WatbusClientClass()
        {
            Transaction T1;
            while (TxQueue.Count > 0) TxQueue.TryDequeue(out T1);
            while (PriorityTxQueue.Count > 0) PriorityTxQueue.TryDequeue(out T1);
        }


        public void AddToTxQueue(Transaction Trans)
        {
            if (Trans == null) return;
            // The timestamp and state are set before the enqueue because once the item is in the
            // queue another thread may dequeue it and read them at any time.
            Trans.PutInQueueTime = DateTime.Now;
            Trans.State = "InQueue";
            // A null transaction is dropped without any signal to the caller, so callers cannot
            // tell it was not queued.
            TxQueue.Enqueue(Trans);
        }

        /// <summary>
        /// Despite the name, this appends to the end of PriorityTxQueue and does not change the
        /// order of TxQueue, so priority items keep first-in, first-out order among themselves.
        /// </summary>
        public void AddToTxQueueFront(Transaction Trans)
        {
            if (Trans == null) return;
            Trans.PutInQueueTime = DateTime.Now;
            Trans.State = "InQueue";
            PriorityTxQueue.Enqueue(Trans);
        }

        /// <summary>
        /// Returns the oldest reply, or null when none is waiting; the caller must check for null.
        /// </summary>
        public Transaction GetNextResponse()
        {
            // The Count check is only a shortcut for the empty case; another thread may still take
            // the item first, so TryDequeue can still fail and yield null.
            if (RxQueue.Count == 0) return null;
            try
            {
                Transaction ToReturn;
                if (RxQueue.TryDequeue(out ToReturn)) return ToReturn; else return null;
            }
            catch
            {
                return null;
            }
        }
    } //End of WatbusClientClass
}
