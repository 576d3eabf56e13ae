/*
 * Holds a count and a station address array that the constructor leaves null.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJF02X
    {
        public ushort wSubIndex0;
        public ushort[] wStationAddr;
        public DN_EC_T_OBJF02X()
        {
        } 
    }
}
