/*
 * Reports sync state as uint flags; the unsigned deviation comes with a separate IsNegative flag
 * and the slave's properties.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_DC_SYNC_NTFY_DESC
    {

        public uint IsInSync;

        public uint IsNegative;

        public uint dwDeviation;

        public DN_EC_T_SLAVE_PROP SlaveProp;
    }
}
