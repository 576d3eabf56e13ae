using System;
using System.Windows.Forms;
using EcMasterDotNet;

namespace EcMasterDotNet
{
	/// <summary>
	/// get master traffic object (index 0x2200)
	/// </summary>
   public class COE_OBJ2200
   {
		/// <summary> number of subindexes </summary>
		public UInt16 wSubIndex0;
		/// <summary>actual amount of time marshalling the cyclic frames uses per second </summary>
		public UInt32 m_dwBytesPerSecondAct;
		/// <summary> minimum amount of time marshalling the cyclic frames uses per second. Reset through UTClearCounters? </summary>
		public UInt32 m_dwBytesPerSecondMin;
		/// <summary> maximum amount of time marshalling the cyclic frames uses per second. Reset through UTClearCounters? </summary>
		public UInt32 m_dwBytesPerSecondMax;

		/// <summary> actual amount of time marshalling the cyclic frames uses per millisecond. FreeRun: 10ms </summary>
		public UInt32 m_dwBytesPerCycleAct;
		/// <summary> minimum amount of time marshalling the cyclic frames uses per millisecond. Reset: UTClearCounters? </summary>
		public UInt32 m_dwBytesPerCycleMin;
		/// <summary> maximum amount of time marshalling the cyclic frames uses per millisecond. Reset: UTClearCounters? </summary>
		public UInt32 m_dwBytesPerCycleMax;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="abyData"></param>
		public COE_OBJ2200(byte[] abyData)
		{
			// copy data from buffer to member variable
			// index 0 - 3
			wSubIndex0 	     = BitConverter.ToUInt16(abyData, 0);
			// Values follow the 2-byte subindex with no padding, so 32-bit fields start at offsets
			// 2, 6, 10 and so on.
			m_dwBytesPerSecondAct = BitConverter.ToUInt32(abyData, 2);
			m_dwBytesPerSecondMin    = BitConverter.ToUInt32(abyData, 6);
			m_dwBytesPerSecondMax  = BitConverter.ToUInt32(abyData, 10);

			m_dwBytesPerCycleAct      = BitConverter.ToUInt32(abyData, 14);
			m_dwBytesPerCycleMin 		 = BitConverter.ToUInt32(abyData, 18);
			m_dwBytesPerCycleMax 		 = BitConverter.ToUInt32(abyData, 22);
		}

		/// <summary>
		/// Get the object size from the interface object
		/// </summary>
		/// <returns></returns>
		public static uint SizeOf()
		{
			// Packed size: 2 + 6 * 4 = 26 bytes, matching the last read at offset 22.
			return 26;
		}
   }
}
