/*
 * Builds the fixed two-byte request ADU, made of the unicast frame type and the erase-application
 * function code, marked as expecting a reply; it takes no parameters, so every instance starts
 * from the same two bytes.
 */
using System;

namespace Talvevan.Watbus.Frames
{
    public class EraseApplicationRequest : WatbusAduFrame
    {
        private static byte[] Adu = new byte[]
        {
                (byte)eAduFrameType.eADU_FRAME_TYPE_UNICAST_REQUEST,
                (byte)eAduFunctionCode.eADU_FUNCTION_CODE_ERASE_APPLICATION     // THIS IS A BOOTLOADER COMMAND ONLY
        };

        //Request
        public EraseApplicationRequest() : base(Adu)
        {
            LduFrameType = WatbusLduFrame.eLduFrameType.eLDU_FRAME_TYPE_DATA_EXPECTING_REPLY;
        }

        public override String ToString()
        {
            return "Watbus Erase Application Request ADU Frame";
        }
    }
}
