/*
 * Wraps a received status ADU and exposes its status byte, which sits one position after the
 * function code, as an eBootloaderStatus value.
 */
using System;

namespace Talvevan.Watbus.Frames
{ 
	public class BootloaderStatusResponse : WatbusAduFrame
	{
		public enum eBootloaderStatus : byte
		{
			eBOOTLOADER_STATUS_IDLE															= 0,
			eBOOTLOADER_STATUS_CREATING_BACKUP												= 1,
			eBOOTLOADER_STATUS_ERASING_BACKUP												= 2,
			eBOOTLOADER_STATUS_VERIFYING_BACKUP												= 3,
			eBOOTLOADER_STATUS_ERASING_APPLICATION											= 4,
			eBOOTLOADER_STATUS_ERASING_COMPLETE												= 5,
			eBOOTLOADER_STATUS_PROGRAMMING_APPLICATION										= 6,
			eBOOTLOADER_STATUS_VERIFYING_PROGRAMMED_APPLICATION								= 7,
			eBOOTLOADER_STATUS_COMPLETED_OK													= 8,
			eBOOTLOADER_STATUS_FAILURE														= 9
		}

		public BootloaderStatusResponse(Byte[] Adu) : base(Adu)
		{
			LduFrameType = WatbusLduFrame.eLduFrameType.eLDU_FRAME_TYPE_DATA_NOT_EXPECTING_REPLY;
		}

        
		private Int32 IndexOfAduStatus
		{
			get => IndexOfAduFunctionCode + 1;
		}

		public eBootloaderStatus Status
		{
			// The cast does not check the range, so a byte above 9 yields an unnamed enum value
			// rather than an error.
			get => (eBootloaderStatus)Adu[IndexOfAduStatus];
		}

		public override String ToString()
		{
			return "Watbus Get Status Response ADU Frame";
		}
	}
}
