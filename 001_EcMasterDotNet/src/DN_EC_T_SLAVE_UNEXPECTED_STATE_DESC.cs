/*
 * Names a slave with its current state and the expected one.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SLAVE_UNEXPECTED_STATE_DESC
    {

        public DN_EC_T_SLAVE_PROP SlaveProp;

        public DN_EC_T_STATE curState;

        public DN_EC_T_STATE expState;
    }
}
