/*
 * Names the slave, the state change and the error type of a failed init command.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_INITCMD_ERR_DESC
    {

        public DN_EC_T_SLAVE_PROP SlaveProp;
        public string achStateChangeName;

        public DN_EC_T_INITCMD_ERR_TYPE EErrorType;
    }
}
