using System.Collections.Generic;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// This little thing manages the access to the FaultLog device file.
    /// Create a new instance if you want to launch a read to get a new file contents.
    /// </summary>
    class FaultLogClass
    {
        private FileExtractionClass Extract;
        private DeviceClass Device;
        Queue<string> ResultsQueue = new Queue<string>();

        public FaultLogClass(DeviceClass DeviceRef)
        {
            Device = DeviceRef;
            Extract = new FileExtractionClass("NOR_FLASH", "FaultLog", Device);
            Extract.ReadCompleteCallback = GotFile;
            Extract.DoExtract(); // start the read
        }
        /// <summary>
        /// Runs on the extraction thread, not the thread that created this instance.
        /// </summary>
        private void GotFile(string Contents)
        {
            ResultsQueue.Enqueue(Contents);
        }
        public bool GotResults()
        {
            return ResultsQueue.Count > 0;
        }
        /// <summary>
        /// Call only after GotResults returns true, because Dequeue on an empty queue throws
        /// InvalidOperationException.
        /// </summary>
        public string PullResults()
        {
            return ResultsQueue.Dequeue();
        }
    }
}
