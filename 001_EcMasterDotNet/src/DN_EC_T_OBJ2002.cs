/*
 * Record of master counters: configuration checksum; numbers of slaves found, with DC, configured
 * and with mailbox; sent, received and lost frames; cyclic and acyclic frame and datagram counts;
 * and a clear-counters field. All are unsigned 32-bit values.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJ2002
    {

        public ushort wSubIndex0;

        public ushort wReserved;

        public uint dwCRC32ConfigCheckSum;

        public uint dwNumSlavesFound;

        public uint dwNumDCSlavesFound;

        public uint dwNumCfgSlaves;

        public uint dwNumMbxSlaves;

        public uint dwTXFrames;

        public uint dwRXFrames;

        public uint dwLostFrames;

        public uint dwCyclicFrames;

        public uint dwCyclicDatagrams;

        public uint dwAcyclicFrames;

        public uint dwAcyclicDatagrams;

        public uint dwClearCounters;
    }
}
