/*
 * Routes device transactions to two buses and runs their callbacks. QueueRequest sorts each Watbus
 * request into a normal or priority queue and each EtherCAT request into its own queue. A loop on
 * a thread started by the constructor wakes about every 10 ms. On each pass it moves at most one
 * priority and one normal Watbus request to WatbusClient and takes at most one response. Then,
 * while EtherCATClient is set, it does the same for EtherCAT. ResponseQueue is a separate path:
 * QueueResponse fills it and each PullResponse call handles one entry.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CommonTools;

namespace Talvevan
{
    public class TransactionManagerClass
    {
        private Thread TransManagerThread;
        private bool Terminated;
        public Queue<Transaction> WatbusRequestQueue;
        public Queue<Transaction> WatbusPriorityRequestQueue;
        public Queue<Transaction> WatbusSentQueue;
        public Queue<Transaction> EtherCatRequestQueue;
        public Queue<Transaction> ResponseQueue;

        /// <summary>
        /// The constructor creates WatbusClient but leaves EtherCATClient null. The EtherCAT queue
        /// is not serviced until a caller assigns it.
        /// </summary>
        public WatbusClientClass WatbusClient;
        public EtherCatClientClass EtherCATClient;

        /// <summary>
        /// These count Watbus requests handed to the client and Watbus responses taken back;
        /// EtherCAT traffic is not counted.
        /// </summary>
        public long MetricsSent;
        public long MetricsResponses;

        public TransactionManagerClass()
        {
            Terminated = false;
            MetricsResponses = 0;
            MetricsSent = 0;
            WatbusRequestQueue = new Queue<Transaction>();
            WatbusPriorityRequestQueue = new Queue<Transaction>();
            WatbusSentQueue = new Queue<Transaction>();
            EtherCatRequestQueue = new Queue<Transaction>();
            ResponseQueue = new Queue<Transaction>();

            WatbusClient = new WatbusClientClass();

            // The thread starts at once, so it is already running before callers set fields such
            // as EtherCATClient.
            TransManagerThread = new Thread(new ThreadStart(TransManagerTask));
            TransManagerThread.Priority = ThreadPriority.AboveNormal;
            TransManagerThread.Start();
        }

        /// <summary>
        /// Clears pending requests and sets the flag that ends the loop after its current pass.
        /// </summary>
        ~TransactionManagerClass()
        {
            // Clear all requests.
            WatbusRequestQueue.Clear();
            WatbusPriorityRequestQueue.Clear();
            EtherCatRequestQueue.Clear();

            Terminated = true;
        }



        private void TransManagerTask()
        {
            Transaction CurTrans;
            Transaction CurEcatTrans;
            bool PriorityLockTaken;
            bool RequestLockTaken;
            bool EcatLockTaken;

            while (!Terminated)
            {
                PriorityLockTaken = false;
                try
                {
                    // Enter with a lock-taken flag lets the finally block release the lock only
                    // when it was actually acquired.
                    Monitor.Enter(WatbusPriorityRequestQueue, ref PriorityLockTaken);
                    if (WatbusPriorityRequestQueue.Count > 0)
                    {
                        MetricsSent++;
                        CurTrans = WatbusPriorityRequestQueue.Dequeue();
                        // Priority requests go to the front of the client's transmit queue, ahead
                        // of normal ones already waiting there.
                        WatbusClient.AddToTxQueueFront(CurTrans);
                    }
                }
                finally
                {
                    if (PriorityLockTaken) Monitor.Exit(WatbusPriorityRequestQueue);
                } 

                RequestLockTaken = false;
                try
                {
                    Monitor.Enter(WatbusRequestQueue, ref RequestLockTaken);
                    if (WatbusRequestQueue.Count > 0)
                    {
                        MetricsSent++;
                        CurTrans = WatbusRequestQueue.Dequeue();
                        WatbusClient.AddToTxQueue(CurTrans);
                    }
                }
                finally
                {
                    if (RequestLockTaken) Monitor.Exit(WatbusRequestQueue);
                }

                // Takes at most one response per pass, so a burst of responses drains at roughly
                // one per 10 ms pass.
                CurTrans = WatbusClient.GetNextResponse();
                if (CurTrans != null)
                {
                    MetricsResponses++;
                    // Callbacks run in the order System, Read, Write, User, all on this thread.
                    // The loop does not move on until each returns.
                    if (CurTrans.SystemCallback != null)
                    {
                        CurTrans.SystemCallback(CurTrans);
                    }

                    if (CurTrans.ReadCallback != null)
                    {
                        CurTrans.ReadCallback(CurTrans);
                    }
                    if (CurTrans.WriteCallback != null)
                    {
                        CurTrans.WriteCallback(CurTrans);
                    }
                    if (CurTrans.UserCallback != null)
                    {
                        CurTrans.UserCallback(CurTrans);
                    }
                }

                //EtherCAT
                if (EtherCATClient != null)
                {
                    EcatLockTaken = false;
                    try
                    {
                        Monitor.Enter(EtherCatRequestQueue, ref EcatLockTaken);
                        if (EtherCatRequestQueue.Count > 0)
                        {
                            CurEcatTrans = EtherCatRequestQueue.Dequeue();
                            EtherCATClient.HandleTransaction(CurEcatTrans);
                        }
                    }
                    finally
                    {
                        if (EcatLockTaken) Monitor.Exit(EtherCatRequestQueue);
                    } 

                    CurEcatTrans = EtherCATClient.GetNextResponse();
                    if (CurEcatTrans != null)
                    {
                        if (CurEcatTrans.SystemCallback != null)
                        {
                            CurEcatTrans.SystemCallback(CurEcatTrans);
                        }

                        if (CurEcatTrans.ReadCallback != null)
                        {
                            CurEcatTrans.ReadCallback(CurEcatTrans);
                        }
                        if (CurEcatTrans.WriteCallback != null)
                        {
                            CurEcatTrans.WriteCallback(CurEcatTrans);
                        }
                        if (CurEcatTrans.UserCallback != null)
                        {
                            CurEcatTrans.UserCallback(CurEcatTrans);
                        }
                    }

                }


                // With at most one request from each Watbus queue per pass, this pause limits
                // throughput to roughly 100 normal and 100 priority requests a second.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The loop exits after finishing its current pass; pending queue entries are left in
        /// place.
        /// </summary>
        public void Terminate()
        {
            Terminated = true;
        }



        /// <summary>
        /// A transaction with both devices set goes only to Watbus. One with neither device is not
        /// queued, and none of its callbacks will run.
        /// </summary>
        public void QueueRequest(Transaction Trans)
        {
            bool RequestLockTaken;
            bool EcatLockTaken;

            //Watbus
            if (Trans.WatbusDevice != null)
            {
                RequestLockTaken = false;
                try
                {
                    Monitor.Enter(WatbusRequestQueue, ref RequestLockTaken);
                    // Discover is turned into a read of class 1, instance 1, with an 80 ms timeout
                    // and one retry. It always goes to the normal queue, even when PriorityWrite
                    // is set.
                    if (Trans.Command == "Discover")
                    {
                        Trans.Command = "ReadClass";
                        Trans.Class = 1;    //hi class
                        Trans.Instance = 1; //1st hi instance
                        Trans.TimeoutTime = TimeSpan.FromMilliseconds(80); //modify default 30 ms to 80 ms timeout for exp 7
                        Trans.RetryNumber = 1; //exp 7 breaks if retry is two or more in the device discovery mode
                        WatbusRequestQueue.Enqueue(Trans); //queue as a background task (not priority)
                    }
                    else
                    {
                        // This takes the priority lock while the normal lock is held. The manager
                        // thread takes these two locks one after the other and never both at once,
                        // so the two paths cannot block each other.
                        if (Trans.PriorityWrite > 0) { lock (WatbusPriorityRequestQueue) { WatbusPriorityRequestQueue.Enqueue(Trans); } }
                        else WatbusRequestQueue.Enqueue(Trans);
                    }
                }
                finally
                {
                    if (RequestLockTaken) Monitor.Exit(WatbusRequestQueue);
                }
            }

            //Ether Cat
            else if (Trans.EcatDevice != null)
            {
                EcatLockTaken = false;
                try
                {
                    Monitor.Enter(EtherCatRequestQueue, ref EcatLockTaken);
                    EtherCatRequestQueue.Enqueue(Trans);
                }
                finally
                {
                    if (EcatLockTaken) Monitor.Exit(EtherCatRequestQueue);
                }
            }
        }

        /// <summary>
        /// Count read for display or throttling; it may change right after it is returned.
        /// </summary>
        public int GetWatbusRequestQueueSize()
        {
            return WatbusRequestQueue.Count;
        }

        public int GetWatbusPriorityRequestQueueSize()
        {
            return WatbusPriorityRequestQueue.Count;
        }





        /// <summary>
        /// Called from any thread; the lock keeps concurrent enqueues from corrupting the queue.
        /// </summary>
        public void QueueResponse(Transaction Trans)
        {
            bool LockTaken = false;
            try
            {
                Monitor.Enter(ResponseQueue, ref LockTaken);
                ResponseQueue.Enqueue(Trans);
            }
            finally
            {
                if (LockTaken) Monitor.Exit(ResponseQueue);
            }
        }

        /// <summary>
        /// Handles at most one queued response per call, on the caller's thread. It runs the
        /// System, Read and User callbacks, not WriteCallback.
        /// </summary>
        public void PullResponse()
        {
            Transaction CurTrans;
            bool LockTaken = false;
            try
            {
                Monitor.Enter(ResponseQueue, ref LockTaken);
                if (ResponseQueue.Count > 0)
                {
                    CurTrans = ResponseQueue.Dequeue();
                    // These callbacks run while the ResponseQueue lock is held, so other threads
                    // calling QueueResponse wait until they return.
                    if (CurTrans.SystemCallback != null)
                    {
                        CurTrans.SystemCallback(CurTrans);
                    }

                    if (CurTrans.ReadCallback != null)
                    {
                        CurTrans.ReadCallback(CurTrans);
                    }

                    if (CurTrans.UserCallback != null)
                    {
                        CurTrans.UserCallback(CurTrans);
                    }
                }
            }
            finally
            {
                if (LockTaken) Monitor.Exit(ResponseQueue);
            }
        }
    }
}
