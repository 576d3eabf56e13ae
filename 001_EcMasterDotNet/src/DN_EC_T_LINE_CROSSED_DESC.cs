/*
 * Names a slave and the input port involved in a crossed line.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_LINE_CROSSED_DESC
    {

        public DN_EC_T_SLAVE_PROP SlaveProp;

        public ushort wInputPort;
    }
}
