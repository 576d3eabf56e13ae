/*
 * Holds an SoE emergency: header word, payload bytes, which stay null after construction, and
 * station address.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SOE_EMERGENCY
    {

        public ushort wHeader;

        public byte[] abyData;
        public ushort wStationAddress;
        public DN_EC_T_SOE_EMERGENCY()
        {
        }
    }
}
