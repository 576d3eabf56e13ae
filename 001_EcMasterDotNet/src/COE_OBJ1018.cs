using System;
using System.Windows.Forms;
using EcMasterDotNet;

namespace EcMasterDotNet
{
	/// <summary>
	/// identity object at index 0x1018
	/// </summary>
   public class COE_OBJ1018
   {
		public UInt16 wSubIndex0;
		public UInt32 dwVendorID;
		public UInt32 dwProductcode;
		public UInt32 dwRevision;
		public UInt32 dwSerialnumber;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="arByte"></param>
		public COE_OBJ1018(byte[] arByte)
		{
			// Shorter buffers leave all fields at zero instead of throwing; 18 bytes is a 2-byte
			// subindex plus four 4-byte values.
			if(arByte.Length>=18 )
			{
				// copy data from buffer to member variable
				// index 0 - 3
				wSubIndex0 = BitConverter.ToUInt16(arByte, 0);
				dwVendorID     = BitConverter.ToUInt32(arByte, 2);
				dwProductcode = BitConverter.ToUInt32(arByte, 6);
				dwRevision = BitConverter.ToUInt32(arByte, 10);
				dwSerialnumber = BitConverter.ToUInt32(arByte, 14);
			}
		}

		public COE_OBJ1018()
		{
		}

		
		/// <summary>
		/// constructor for passing unmanaged structure
		/// </summary>
		/// <param name="pObj"></param>
		internal unsafe COE_OBJ1018(_EC_T_OBJ1018 * pObj)
		{
			// Fields are read at the same packed offsets as the byte-array constructor (0, 2, 6,
			// 10, 14), with no alignment padding.
			wSubIndex0 		= *(UInt16 *)pObj;
			dwVendorID      = (UInt32)(*(Int32 *)(((byte *)pObj)+2));
			dwProductcode 	= (UInt32)(*(Int32 *)(((byte *)pObj)+6));
			dwRevision      = (UInt32)(*(Int32 *)(((byte *)pObj)+10));
			dwSerialnumber  = (UInt32)(*(Int32 *)(((byte *)pObj)+14));
		}
		/// <summary>
		/// Size of member variables -> has to be converted to unmanaged sizeof operator for interop
		/// struct sizeof has to respect alignment!!!
		/// </summary>
		/// <returns></returns>
		public static uint SizeOf()
		{
			// Packed size: 2 + 4 * 4 = 18 bytes, matching the offsets read above.
			return 18;
		}
   }

}
