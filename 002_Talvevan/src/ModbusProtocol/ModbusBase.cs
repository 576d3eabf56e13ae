/*
 * Queues Modbus transactions for sending and hands back their responses, as a base for
 * port-specific classes that override the port members. PostTrans stamps each transaction with a
 * rising handle and a description, then adds it to TxQueue, at the front when Priority is set.
 * PullResponse and ResponsesAvailable read from RxQueue. The base class never takes items off
 * TxQueue or puts them on RxQueue, and its port members do nothing or return placeholders. Each
 * queue is locked on itself while items are added or removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using CommonTools;
using System.IO.Ports;

namespace ModbusProtocol
{
    public class MetricsClass
    {
        public UInt32 Tx = 0;
        public UInt32 Rx = 0;
        public UInt32 Timeouts = 0;
        public UInt32 CRC = 0;
    }

    public class ModbusBase
    {

        /// <summary>
        /// Values 0x01 to 0x2B are Modbus function codes, and 100 to 105 are extra codes for
        /// flashing and resetting a device.
        /// </summary>
        public enum ModbusCodes
        {
            READ_COILS = 0x01,
            READ_DISCRETE_INPUTS = 0x02,
            READ_HOLDING_REGISTERS = 0x03,
            READ_INPUT_REGISTERS = 0x04,
            WRITE_SINGLE_COIL = 0x05,
            WRITE_SINGLE_REGISTER = 0x06,
            READ_EXCEPTION_STATUS = 0x07,
            DIAGNOSTIC = 0x08,
            GET_COM_EVENT_COUNTER = 0x0B,
            GET_COM_EVENT_LOG = 0x0C,
            WRITE_MULTIPLE_COILS = 0x0F,
            WRITE_MULTIPLE_REGISTERS = 0x10,
            REPORT_SLAVE_ID = 0x11,
            READ_FILE_RECORD = 0x14,
            WRITE_FILE_RECORD = 0x15,
            MASK_WRITE_REGISTER = 0x16,
            READ_WRITE_MULTIPLE_REGISTERS = 0x17,
            READ_FIFO_QUEUE = 0x18,
            READ_DEVICE_IDENTIFICATION = 0x2B,
            FLASH_ERASE = 100,
            FLASH_DATA = 101,
            FLASH_STATUS = 102,
            FLASH_VERIFY = 103,
            SWITCH_TO_BOOT = 104,
            SOFTWARE_RESET = 105
        }

        public AutoResetEvent Wake;

        /// <summary>
        /// PostTrans drops every transaction while this is false, so it must be set before anything
        /// is queued.
        /// </summary>
        public bool Running;

        public MetricsClass Metrics;

        protected Queue<ModbusTransaction> TxQueue;
        protected Queue<ModbusTransaction> RxQueue;
        /// <summary>
        /// Handles come from this counter, which starts at 0 and grows by one for each posted
        /// transaction.
        /// </summary>
        protected int LatestHandle = 0;
        protected List<byte> RxBuffer;
        protected List<byte> TxBuffer;

        public ModbusBase()
        {
            RxBuffer = new List<byte>();
            TxBuffer = new List<byte>();
            TxQueue = new Queue<ModbusTransaction>();
            RxQueue = new Queue<ModbusTransaction>();
            TxQueue.Clear();
            RxQueue.Clear();
        }

        public virtual void ClosePort()
        {
        }

        public virtual int ItemsOnTxQueue()
        {
            return (0);
        }

        public virtual string PortName
        {
            get { return ("???"); }
        }

        public virtual void OpenPort(string Name)
        {
        }

        public void PostTrans(ModbusTransaction Trans, bool Priority)
        {
            Queue<ModbusTransaction> Q;
            // A transaction posted while stopped is discarded without notice and gets no handle.
            if (Running == false)
                return;
            Trans.Handle = LatestHandle++;
            Trans.Description = Trans.Type + " " + Trans.Handle + " " + Trans.StartRegister + " " + Trans.NumberOfRegisters;
            // With Priority set, the queue is drained into a temporary one, Trans is enqueued, and
            // the rest go back behind it. For example, queued A, B plus priority T become T, A, B.
            if (Priority == true)
            {
                Q = new Queue<ModbusTransaction>();
                lock (TxQueue)
                {
                    while (TxQueue.Count > 0)
                        Q.Enqueue(TxQueue.Dequeue());
                    TxQueue.Enqueue(Trans);
                    while (Q.Count > 0)
                        TxQueue.Enqueue(Q.Dequeue());
                }
            }
            else
            {
                lock (TxQueue)
                {
                    TxQueue.Enqueue(Trans);
                }
            }
        }

        public ModbusTransaction PullResponse()
        {
            ModbusTransaction Trans;

            lock (RxQueue)
            {
                // Returns null rather than blocking when nothing has arrived.
                if (RxQueue.Count == 0)
                    return (null);
                Trans = RxQueue.Dequeue();
            }
            return (Trans);
        }

        public int ResponsesAvailable()
        {
            return (RxQueue.Count);
        }
    }
}
