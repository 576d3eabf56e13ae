/*
 * Names only the slave that a PDI watchdog notice refers to.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_PDIWATCHDOG_DESC
    {
        public DN_EC_T_SLAVE_PROP SlaveProp;
    }
}
