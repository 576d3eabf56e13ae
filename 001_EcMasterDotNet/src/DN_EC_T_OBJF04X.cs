/*
 * Same shape as DN_EC_T_OBJF02X: a count and a station address array, null until assigned.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJF04X
    {
        public ushort wSubIndex0;
        public ushort[] wStationAddr;

        public DN_EC_T_OBJF04X()
        {
        } 
    }
}
