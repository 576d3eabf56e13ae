/*
 * Describes a working counter error: slave, command byte, address, and set and actual working
 * counter. The reserved byte array is null after construction.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_WKCERR_DESC
    {

        public DN_EC_T_SLAVE_PROP SlaveProp;

        public byte byCmd;
        public byte[] byRsvd;

        public uint dwAddr;

        public ushort wWkcSet;

        public ushort wWkcAct;
        public DN_EC_T_WKCERR_DESC()
        {
        }
    }
}
