/*
 * Holds an SoE notification: header word, IDN, payload bytes left null by the constructor, and
 * station address.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SOE_NOTIFICATION
    {

        public ushort wHeader;

        public ushort wIdn;

        public byte[] abyData;
        public ushort wStationAddress;
        public DN_EC_T_SOE_NOTIFICATION()
        {
        }
    }
}
