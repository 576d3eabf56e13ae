using System;
using System.Windows.Forms;
using EcMasterDotNet;

namespace EcMasterDotNet
{
	/// <summary>
	/// sercifall info object (index 0x8000-0x8fff)
	/// </summary>
   public class OBJ8XXX
   {
		public UInt16 wSubIndex0;
		public UInt16 wFixedStationAddr;
		public String szType;
		public String szName;
		public UInt32 dwDeviceType;
		public UInt32 dwVendorID;
		public UInt32 dwProductCode;
		public UInt32 dwRevision;
		public UInt32 dwSerial;
		public UInt16 wMailboxOutSize;
		public UInt16 wMailboxInSize;

		/// <summary>
		/// the size of the object
		/// </summary>
		/// <returns></returns>
		public static uint SizeOf()
		{
			// No decoding constructor is present; the size covers the two strings whose lengths
			// are not fixed by these fields.
			return 156;
		}
   }

	/// <summary>
	/// object for configured alias address (index 0x9000+)
	/// </summary>
    public class OBJ9XXX
    {
		public UInt16 wSubIndex0;
		public UInt16 wFixedStationAddr;
		public UInt32 dwVendorID;
		public UInt32 dwProductCode;
		public UInt32 dwRevision;
		public UInt32 dwSerial;
		public UInt16 wDLStatus;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="abyData"></param>
		public OBJ9XXX(byte[] abyData)
		{
			// Two 16-bit values come first, so the 32-bit fields start at offset 4 with no gap.
			wSubIndex0         = BitConverter.ToUInt16(abyData, 0);
			wFixedStationAddr  = BitConverter.ToUInt16(abyData, 2);
			dwVendorID         = BitConverter.ToUInt32(abyData, 4);
			dwProductCode      = BitConverter.ToUInt32(abyData, 8);
			dwRevision         = BitConverter.ToUInt32(abyData, 12);
			dwSerial           = BitConverter.ToUInt32(abyData, 16);
			wDLStatus          = BitConverter.ToUInt16(abyData, 20);
		}

		/// <summary>
		/// size of the objects variables
		/// </summary>
		/// <returns></returns>
		public static uint SizeOf()
		{
			// Packed size: 2 + 2 + 4 * 4 + 2 = 22 bytes.
			return 22;
		}
	}

}
