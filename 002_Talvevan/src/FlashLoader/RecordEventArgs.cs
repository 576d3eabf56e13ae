/*
 * Hands one S-record to event handlers; the record is set once in the constructor and exposed
 * read-only.
 */
using System;
using Talvevan.SRecord;

namespace Talvevan.FlashLoader
{
    public class RecordEventArgs : EventArgs
    {

        AbstractSRecord record;
        public RecordEventArgs(AbstractSRecord Record)
		{
            this.record = Record;
		}

        public AbstractSRecord Record { get { return this.record; } }
        /// <summary>
        /// Returns a fixed label, not anything taken from the record.
        /// </summary>
        public override string ToString()
        {
 	         return "RecordEventArgs.ToString";
        }
    }
}
