/*
 * Builds the fixed two-byte request ADU, a unicast frame type followed by the read-status function
 * code, and marks its LDU frame type as data expecting a reply; BootloaderStatusResponse carries
 * the answer.
 */
using System;

namespace Talvevan.Watbus.Frames
{
    public class BootloaderStatusRequest : WatbusAduFrame
    {
        private static byte[] Adu = new byte[]
        {
            (byte)eAduFrameType.eADU_FRAME_TYPE_UNICAST_REQUEST,
            (byte)eAduFunctionCode.eADU_FUNCTION_CODE_READ_STATUS     // THIS IS A BOOTLOADER COMMAND ONLY
        };

        //Request
        public BootloaderStatusRequest() : base(Adu)
        {
            LduFrameType = WatbusLduFrame.eLduFrameType.eLDU_FRAME_TYPE_DATA_EXPECTING_REPLY;
        }

        public override String ToString()
        {
            return "Watbus Get Status Request ADU Frame";
        }
    }
}
