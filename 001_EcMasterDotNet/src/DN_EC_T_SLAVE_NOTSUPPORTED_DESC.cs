/*
 * Names only the slave that the not-supported notice refers to.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SLAVE_NOTSUPPORTED_DESC
    {
        public DN_EC_T_SLAVE_PROP SlaveProp;
    }
}
