/*
 * Names a slave and the state it has moved to.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SLAVE_STATECHANGED_NTFY_DESC
    {

        public DN_EC_T_SLAVE_PROP SlaveProp;

        public DN_EC_T_STATE newState;
    }
}
