/*
 * Names only the slave whose received mailbox data were invalid.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_MBXRCV_INVALID_DATA_DESC
    {
        public DN_EC_T_SLAVE_PROP SlaveProp;
    }
}
