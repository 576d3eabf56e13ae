/*
 * Describes a frame response error: whether the frame is cyclic, the error type, and the set and
 * actual command header index.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_FRAME_RSPERR_DESC
    {

        public bool bIsCyclicFrame;

        public DN_EC_T_FRAME_RSPERR_TYPE EErrorType;

        public byte byEcCmdHeaderIdxSet;

        public byte byEcCmdHeaderIdxAct;
    }
}
