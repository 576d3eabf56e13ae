/*
 * Notice payload holding only the properties of the slave that changed.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_HC_SLAVE_CHANGE_DESC
    {
        public DN_EC_T_SLAVE_PROP SlaveProp;
    }
}
