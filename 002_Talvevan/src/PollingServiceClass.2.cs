/*
 * Runs a background thread, started by the constructor at highest priority, that wakes once a
 * second and ends once Terminate sets the shared flag.
 */
using System.Threading;

namespace Talvevan
{
    class PollingServiceClass
    {
        private Thread PollingThread;
        public bool TerminateFlag;

        public TransactionManagerClass TransManagerRef;

        public PollingServiceClass()
        {
            TerminateFlag = false;
            PollingThread = new Thread(new ThreadStart(PollingTask));
            PollingThread.Priority = ThreadPriority.Highest;
            PollingThread.Start();
        }

        private void PollingTask()
        {
            while (!TerminateFlag)
            {
                // Because of this sleep, the thread can take up to about a second to notice
                // Terminate.
                Thread.Sleep(1000);
            }
        }

        public void Terminate()
        {
            TerminateFlag = true;
        }
    }
}
