/*
 * Gives a read-only view of one S-record: its whole text, a numeric identifier and its separate
 * fields.
 */
using System;

namespace Talvevan.SRecord
{
    public interface ISRecord
    {
        UInt32 Identifier { get; }
        String Record { get; }
        Char StartCode { get; }
        String RecordTypeString { get; }
        /// <summary>
        /// The byte count is read as a number, while start code, type, address, data and checksum
        /// are read as text.
        /// </summary>
        Byte ByteCount { get; }
        String AddressString { get; }
        String DataString { get; }
        String ChecksumString { get; }
    }//interface ISRecord
}
