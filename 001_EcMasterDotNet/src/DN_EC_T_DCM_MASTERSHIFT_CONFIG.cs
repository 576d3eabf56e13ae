/*
 * Holds only a reserved array, which the empty constructor leaves null.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_DCM_MASTERSHIFT_CONFIG
    {
        public uint[] dwReserved;
        public DN_EC_T_DCM_MASTERSHIFT_CONFIG()
        {
        }
    }
}
