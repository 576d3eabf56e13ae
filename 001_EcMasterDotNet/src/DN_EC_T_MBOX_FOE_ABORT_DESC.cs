/*
 * Names the slave, error code and error text of an aborted FoE transfer.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_MBOX_FOE_ABORT_DESC
    {

        public DN_EC_T_SLAVE_PROP SlaveProp;

        public uint dwErrorCode;
        public string achErrorString;
    }
}
