/*
 * Wraps a received erase-application reply ADU, marked as not expecting a reply, with no fields
 * decoded beyond the base frame.
 */
using System;

namespace Talvevan.Watbus.Frames
{ 
	public class EraseApplicationResponse : WatbusAduFrame
	{

		public EraseApplicationResponse(Byte[] Adu) : base(Adu)
		{
			LduFrameType = WatbusLduFrame.eLduFrameType.eLDU_FRAME_TYPE_DATA_NOT_EXPECTING_REPLY;
		}

		public override String ToString()
		{
			return "Watbus Erase Application Response ADU Frame";
		}
	}
}
