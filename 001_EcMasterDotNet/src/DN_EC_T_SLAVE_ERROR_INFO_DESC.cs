/*
 * Names a slave along with a 16-bit status word and status code.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SLAVE_ERROR_INFO_DESC
    {

        public DN_EC_T_SLAVE_PROP SlaveProp;

        public ushort wStatus;

        public ushort wStatusCode;
    }
}
