/*
 * Builds a broadcast software-reset ADU from a fixed six-byte array and marks it as a frame not
 * expecting a reply.
 */
namespace Talvevan.Watbus.Frames
{
    public class SoftwareResetRequest : WatbusAduFrame
    {
        #region Construction

        public SoftwareResetRequest() : base(Adu)
        {
            LduFrameType = eLduFrameType.eLDU_FRAME_TYPE_DATA_NOT_EXPECTING_REPLY;
        }
        #endregion


        #region Fields

        /// <summary>
        /// The base constructor keeps arrays of three or more bytes without copying, so every
        /// instance shares this one array.
        /// </summary>
        static private byte[] Adu = 
        {
             (byte)eAduFrameType.eADU_FRAME_TYPE_BROADCAST,
             (byte)eAduFunctionCode.eADU_FUNCTION_CODE_SOFTWARE_RESET,
             0x22, 
             0x33,
             0x44,
             0x55
        };
        #endregion


        public override string ToString()
        {
            return "Watbus Software Reset Request ADU Frame";
        }
    }
}
