/*
 * Wraps a single byte array, which the empty constructor leaves null, so callers must allocate it
 * before use.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_AOE_NETID
    {
        public byte[] aby;
        public DN_EC_T_AOE_NETID()
        {
        }
    }
}
