/*
 * Unpacks master diagnosis counters from a raw byte buffer into public fields: a 16-bit subindex
 * count, then thirteen 32-bit values read with BitConverter in the machine's byte order. SizeOf
 * gives the buffer length these offsets need.
 */
using System;
using System.Windows.Forms;
using EcMasterDotNet;

namespace EcMasterDotNet
{
	/// <summary>
	/// master diagnosis data (index 0x2002)
	/// </summary>
   public class COE_OBJ2002
   {
		public UInt16 wSubIndex0;
		public UInt32 dwCRC32ConfigCheckSum;
		public UInt32 dwNumSlavesFound;
		public UInt32 dwNumDCSlavesFound;
		public UInt32 dwNumCfgSlaves;
		public UInt32 dwNumMbxSlaves;
		public UInt32 dwTXFrames;
		public UInt32 dwRXFrames;
		public UInt32 dwLostFrames;
		public UInt32 dwCyclicFrames;
		public UInt32 dwCyclicDatagrams;
		public UInt32 dwAcyclicFrames;
		public UInt32 dwAcyclicDatagrams;
		public UInt32 dwClearCounters;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="abyData"></param>
		public COE_OBJ2002(byte[] abyData)
		{
			// copy data from buffer to member variable
			// index 0 - 3
			wSubIndex0 	     = BitConverter.ToUInt16(abyData, 0);
			// Offset 4, not 2: bytes 2 and 3 after the subindex count are skipped, so each later
			// field sits on a 4-byte boundary. A buffer shorter than 56 bytes makes BitConverter
			// throw partway through.
			dwCRC32ConfigCheckSum = BitConverter.ToUInt32(abyData, 4);
			dwNumSlavesFound    = BitConverter.ToUInt32(abyData, 8);
			dwNumDCSlavesFound  = BitConverter.ToUInt32(abyData, 12);
			dwNumCfgSlaves      = BitConverter.ToUInt32(abyData, 16);
			dwNumMbxSlaves 		 = BitConverter.ToUInt32(abyData, 20);
			dwTXFrames 		 	 = BitConverter.ToUInt32(abyData, 24);
			dwRXFrames 		     = BitConverter.ToUInt32(abyData, 28);
			dwLostFrames        = BitConverter.ToUInt32(abyData, 32);
			dwCyclicFrames      = BitConverter.ToUInt32(abyData, 36);
			dwCyclicDatagrams       = BitConverter.ToUInt32(abyData, 40);
			dwAcyclicFrames     = BitConverter.ToUInt32(abyData, 44);
			dwAcyclicDatagrams      = BitConverter.ToUInt32(abyData, 48);
			dwClearCounters 		= BitConverter.ToUInt32(abyData, 52);
		}

		/// <summary>
		/// getsize
		/// </summary>
		/// <returns></returns>
		public static uint SizeOf()
		{
			// 4 bytes for the subindex block plus 13 fields of 4 bytes gives 4 + 52 = 56, where
			// the read at offset 52 ends.
			return 56;
		}
   }

}
