namespace Talvevan.Watbus.Frames
{
    /// <summary>
    /// This class is constructed to the defined Watbus frame which causes the target atlas node to switch to its boot loader.
    /// </summary>
    public class SwitchToBootRequest : WatbusAduFrame
    {
        #region Construction

        /// <summary>
        /// Creates the frame and populates all of the fields.
        /// </summary>
        public SwitchToBootRequest() : base(Adu)
        {
            // This is a broadcast frame, so the target sends no reply.
            LduFrameType = eLduFrameType.eLDU_FRAME_TYPE_DATA_NOT_EXPECTING_REPLY;
        }


        #endregion


        #region Fields

        /// <summary>
        /// The base stores this array by reference, so all instances share these bytes and a change
        /// through one frame's Adu affects every later frame. Bytes 2-5 are sent as written.
        /// </summary>
        static private byte[] Adu =
        {
            (byte)eAduFrameType.eADU_FRAME_TYPE_BROADCAST,
            (byte)eAduFunctionCode.eADU_FUNCTION_CODE_SWITCH_TO_BOOT,
            0x99,
            0x88,
            0x77,
            0x66
        };
        #endregion


        public override string ToString()
        {
            return "Watbus Switch To Boot Request ADU Frame";
        }
    }
}
