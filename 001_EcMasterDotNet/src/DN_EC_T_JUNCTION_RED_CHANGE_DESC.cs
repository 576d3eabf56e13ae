/*
 * Names a slave and whether a line break is flagged.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_JUNCTION_RED_CHANGE_DESC
    {

        public DN_EC_T_SLAVE_PROP SlaveProp;

        public bool bLineBreak;
    }
}
