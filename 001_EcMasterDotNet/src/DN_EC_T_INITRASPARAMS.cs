/*
 * Holds an IP address as a byte array, null until assigned, and a 16-bit port.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_INITRASPARAMS
    {
        public byte[] abyIpAddr;
        public ushort wPort;
        public DN_EC_T_INITRASPARAMS()
        {
        }
    }
}
