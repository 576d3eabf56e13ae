using System;
using System.Windows.Forms;
using EcMasterDotNet;


namespace EcMasterDotNet
{
	/// <summary>
	/// Configured module list object (index 0xf000)
	/// </summary>
  public class OBJF000
   {
		/// <summary>
		/// number of subindices
		/// </summary>
		public UInt16 wSubIndex0;

		/// <summary>
		/// index distance of module list entries
		/// </summary>
		public UInt16 wIndexDistance;

		/// <summary>
		/// configured number maximum subindices
		/// </summary>
		public UInt16 wMaxModuleCnt;

		/// <summary>
		/// general configuration of module
		/// </summary>
		public UInt32 dwGeneralCfg;

		/// <summary>
		/// general information
		/// </summary>
		public UInt32 dwGeneralInfo;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="abyData"></param>
		public OBJF000(byte[] abyData)
		{
			// copy data from buffer to member variable
			// index 0
			wSubIndex0    = BitConverter.ToUInt16(abyData, 0);
			wIndexDistance   = BitConverter.ToUInt16(abyData, 2);
			wMaxModuleCnt    = BitConverter.ToUInt16(abyData, 4);
			// The 32-bit values start at offset 6 right after three 16-bit values, with no
			// alignment padding.
			dwGeneralCfg   = BitConverter.ToUInt32(abyData, 6);
			dwGeneralInfo     = BitConverter.ToUInt32(abyData, 10);
		}

		/// <summary>
		/// getsize
		/// </summary>
		/// <returns></returns>
		public static uint SizeOf()
		{
         // Packed size: 3 * 2 + 2 * 4 = 14 bytes; a shorter array throws from BitConverter.
         return 14;
		}
	}

}
