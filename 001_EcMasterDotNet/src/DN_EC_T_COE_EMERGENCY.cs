/*
 * Holds one CoE emergency message: error code, error register, payload bytes, which stay null
 * after construction, and the station address.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_COE_EMERGENCY
    {

        public ushort wErrorCode;

        public byte byErrorRegister;
        public byte[] abyData;
        public ushort wStationAddress;
        public DN_EC_T_COE_EMERGENCY()
        {
        }
    }
}
