/*
 * Carries the record count and data count reported when a load completes; both are set once in the
 * constructor and only read afterwards.
 */
using System;

namespace Talvevan.FlashLoader
{
    public class LoadCompleteEventArgs : EventArgs
    {
        private uint recordCount;
        private uint dataCount;

        public LoadCompleteEventArgs(UInt32 RecordCount, UInt32 DataCount)
        {
            this.recordCount = RecordCount;
            this.dataCount = DataCount;
        }

        public UInt32 RecordCount { get { return this.recordCount; } }
        public UInt32 DataCount { get { return this.dataCount; } }
    }
}
