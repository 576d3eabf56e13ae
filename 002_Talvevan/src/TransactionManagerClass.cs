/*
 * Queues Transactions from callers and feeds them to the Watbus and EtherCAT clients from one
 * background thread that loops about every 10 ms. QueueRequest routes each request by its device.
 * Each pass of TransManagerTask moves at most one priority and one normal Watbus request to the
 * Watbus client and handles at most one Watbus reply, then does the same for EtherCAT when
 * EtherCATClient is set. Reply callbacks run on that thread in the order System, Read, Write,
 * User, so their data arrives off the UI thread. A separate ResponseQueue is drained one item per
 * PullResponse call on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Talvevan;


namespace Talvevan
{
    public class TransactionManagerClass
    {


        Thread TransManagerThread;
        Boolean Terminated;
        /// <summary>
        /// The normal and priority Watbus queues are each locked on themselves; QueueRequest takes
        /// the normal lock and then the priority lock, while the worker takes them one at a time.
        /// </summary>
        public Queue <Transaction> WatbusRequestQueue;
        public Queue<Transaction> WatbusPriorityRequestQueue;
        public Queue<Transaction> WatbusSentQueue;
        public Queue<Transaction> EtherCatRequestQueue; 
        public Queue <Transaction> ResponseQueue; 



        public WatbusClientClass WatbusClient;
        public EtherCatClientClass EtherCATClient;

        /// <summary>
        /// MetricsSent counts Watbus requests handed to the client and MetricsResponses counts
        /// Watbus replies; EtherCAT traffic is not counted.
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

            TransManagerThread = new Thread(TransManagerTask);
            TransManagerThread.Priority = ThreadPriority.AboveNormal; 
            TransManagerThread.Start();

        }
        /// <summary>
        /// Stops the worker loop at its next check and drops queued requests that were never sent.
        /// </summary>
        ~TransactionManagerClass()
        {
            WatbusRequestQueue.Clear();
            WatbusPriorityRequestQueue.Clear();
            EtherCatRequestQueue.Clear();
            Terminated = true;
        }
        private void TransManagerTask()
        {


            while (!Terminated)
            {

                Transaction Trans;

                //Handle Watbus Requests
                lock (WatbusPriorityRequestQueue)
                {
                    // Priority requests go to the front of the client's transmit queue, so they
                    // overtake normal ones already waiting there.
                    if (WatbusPriorityRequestQueue.Count > 0)
                    {
                        MetricsSent++;
                        Transaction T = WatbusPriorityRequestQueue.Dequeue();
                        WatbusClient.AddToTxQueueFront(T);
                    }
                }
                lock (WatbusRequestQueue) {
                    
                    if (WatbusRequestQueue.Count > 0) {
                        MetricsSent++; 
                        Transaction T = WatbusRequestQueue.Dequeue();
                        WatbusClient.AddToTxQueue(T);
                    }

                }
                
                
                // At most one reply is handled per pass, so a burst of replies drains at roughly
                // one per 10 ms.
                Trans = WatbusClient.GetNextResponse();

                if (Trans != null)
                {
                    MetricsResponses++;

                    //Handle Response
                    if (Trans.SystemCallback != null)
                    {
                        Trans.SystemCallback(Trans);
                    }
                    if (Trans.ReadCallback != null)
                    {

                        Trans.ReadCallback(Trans);

                    }
                    if (Trans.WriteCallback != null)
                    {

                        Trans.WriteCallback(Trans);

                    }
                    if (Trans.UserCallback != null)
                    {

                        Trans.UserCallback(Trans);

                    }
                }

                // Until EtherCATClient is assigned, EtherCAT requests accumulate in their queue.
                if (EtherCATClient != null)
                {
                    lock (EtherCatRequestQueue)
                    {
                        if (EtherCatRequestQueue.Count > 0)
                        {
                            Transaction T = EtherCatRequestQueue.Dequeue();
                            EtherCATClient.HandleTransaction(T);
                        }
                    }
                    Transaction Et = EtherCATClient.GetNextResponse();

                    if (Et != null)
                    {

                        //Handle Response
                        if (Et.SystemCallback != null)
                        {
                            Et.SystemCallback(Et);
                        }
                        if (Et.ReadCallback != null)
                        {

                            Et.ReadCallback(Et);

                        }
                        if (Et.WriteCallback != null)
                        {

                            Et.WriteCallback(Et);

                        }
                        if (Et.UserCallback != null)
                        {

                            Et.UserCallback(Et);

                        }

                    }
                }
                Thread.Sleep(10);   //This value shouldn't be below 10 for performance reasons. 

            }




        }
        /// <summary>
        /// The loop exits after finishing its current pass.
        /// </summary>
        public void Terminate()
        {

            Terminated = true;


        }
        /// <summary>
        /// Routes by device: a WatbusDevice wins over an EcatDevice, and a request with neither is
        /// dropped. A Watbus "Discover" is rewritten into a class 1, instance 1 ReadClass with an
        /// 80 ms timeout and one retry. Other Watbus requests with PriorityWrite above 0 go to the
        /// priority queue.
        /// </summary>
        public void QueueRequest(Transaction Trans)
        {


            if (Trans.WatbusDevice != null)
            { 
                lock(WatbusRequestQueue)
                { 
                if (Trans.Command == "Discover")
                {
                    Trans.Command = "ReadClass";
                    Trans.Class = 1;
                    Trans.Instance = 1;
                    Trans.TimeoutTime = TimeSpan.FromMilliseconds(80);
                    Trans.RetryNumber = 1;

                    WatbusRequestQueue.Enqueue(Trans);
                }
                else
                {
                        if (Trans.PriorityWrite > 0) { lock (WatbusPriorityRequestQueue) { WatbusPriorityRequestQueue.Enqueue(Trans); } }
                        else WatbusRequestQueue.Enqueue(Trans);
                }

                }



            }
            else if (Trans.EcatDevice != null)
            {
                lock (EtherCatRequestQueue)
                { 
                EtherCatRequestQueue.Enqueue(Trans);
                }

            }


        }
        public int GetWatbusRequestQueueSize()
        {


            return WatbusRequestQueue.Count;

        }
        public int GetWatbusPriorityRequestQueueSize()
        {


            return WatbusPriorityRequestQueue.Count;

        }
        public void QueueResponse(Transaction Trans)
        {

            lock (ResponseQueue)
            { 
            
            ResponseQueue.Enqueue(Trans);
            }
            
        }
        /// <summary>
        /// Handles one queued response per call, invoking the System, Read and User callbacks but
        /// not WriteCallback, all while holding the ResponseQueue lock, so QueueResponse callers on
        /// other threads wait until the callbacks return.
        /// </summary>
        public void PullResponse()
        {
            lock (ResponseQueue)
            { 
            if (ResponseQueue.Count > 0)
            {

                Transaction Trans = ResponseQueue.Dequeue(); 
                        
                
                        //Handle Response
                        if (Trans.SystemCallback != null)
                            {
                                Trans.SystemCallback(Trans);
                            }
                            if (Trans.ReadCallback != null)
                            {

                                Trans.ReadCallback(Trans);

                            }
                            if (Trans.UserCallback != null)
                            {

                                Trans.UserCallback(Trans);

                            }
                        }
                }


        }


       
    }
}
