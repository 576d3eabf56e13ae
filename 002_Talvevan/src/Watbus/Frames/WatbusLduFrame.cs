/*
 * Base for bus frames that tracks only the link-layer frame type; subclass constructors overwrite
 * it after this constructor applies the data-expecting-reply default.
 */
namespace Talvevan.Watbus.Frames
{
    public abstract class WatbusLduFrame 
    {
        public enum eLduFrameType : byte
        {
            eLDU_FRAME_TYPE_TOKEN_PASS = 0,
            eLDU_FRAME_TYPE_POLL_FOR_MASTER_REQUEST,
            eLDU_FRAME_TYPE_POLL_FOR_MASTER_RESPONSE,
            /// <summary>
            /// Values 3 and 4 are skipped, so the next two members are 6 and 7.
            /// </summary>
            eLDU_FRAME_TYPE_DATA_EXPECTING_REPLY = 5,
            eLDU_FRAME_TYPE_DATA_NOT_EXPECTING_REPLY,
            eLDU_FRAME_TYPE_REPLY_POSTPONED
        }
        #region Construction

        public WatbusLduFrame()
        {
            LduFrameType = eLduFrameType.eLDU_FRAME_TYPE_DATA_EXPECTING_REPLY;
        }
        #endregion

        #region Properties

        public eLduFrameType LduFrameType
        {
            get;
            protected set;
        }

        #endregion
    }
}
