/*
 * Received mailbox result: transfer type and status, error code, and a payload typed only as
 * object, which readers must cast.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_MBOXRCV
    {
        public DN_EC_T_MBXTFER_TYPE eMbxTferType;

        public DN_EC_T_MBXTFER_STATUS eTferStatus;

        public uint dwErrorCode;
        public object MbxData;
    }
}
