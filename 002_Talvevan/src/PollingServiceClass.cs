/*
 * Runs a highest-priority background thread, started by the constructor, that wakes once a second
 * and does no work per pass until Terminate sets the flag the loop checks.
 */
using System;
using System.Threading;
using Talvevan;


namespace Talvevan
{
    class PollingServiceClass
    {


        Thread PollingThread;
        public Boolean TerminateFlag;

        public TransactionManagerClass TransManagerRef; 


        public PollingServiceClass()
        {

            TerminateFlag = false;
            PollingThread = new Thread(PollingTask);
            PollingThread.Priority = ThreadPriority.Highest; 
            PollingThread.Start();


        }
        private void PollingTask()
        {

            while (!TerminateFlag)
            {

               Thread.Sleep(1000); 

            }


        }
        public void Terminate()
        {

            // The loop sees the flag only after its current one-second sleep ends.
            TerminateFlag = true;


        }
    }
}
