/*
 * Names the slave, error code, and object index and subindex of an aborted SDO transfer.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_MBOX_SDO_ABORT_DESC
    {

        public DN_EC_T_SLAVE_PROP SlaveProp;

        public uint dwErrorCode;

        public ushort wObjIndex;

        public byte bySubIndex;
    }
}
