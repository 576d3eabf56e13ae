/*
 * Builds a fixed unicast request carrying the read-status function code, marked as expecting a
 * reply; ConstructAduFrame maps the matching response to BootloaderStatusResponse.
 */
namespace Talvevan.Watbus.Frames
{
    public class VerifyApplicationRequest : WatbusAduFrame
    {
        #region Construction

        public VerifyApplicationRequest() : base(Adu)
        {
            LduFrameType = eLduFrameType.eLDU_FRAME_TYPE_DATA_EXPECTING_REPLY;
        }
        #endregion


        #region Fields

        /// <summary>
        /// Shared by all instances, since the base constructor stores arrays this long by
        /// reference.
        /// </summary>
        static private byte[] Adu = 
        {
             (byte)eAduFrameType.eADU_FRAME_TYPE_UNICAST_REQUEST,
             (byte)eAduFunctionCode.eADU_FUNCTION_CODE_READ_STATUS,
             0x12, 
             0x34,
             0x56,
             0x78,
        };
        #endregion


        public override string ToString()
        {
            return "Watbus Verify Application Request ADU Frame";
        }
    }
}
