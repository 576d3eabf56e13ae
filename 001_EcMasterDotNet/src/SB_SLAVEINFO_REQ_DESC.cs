/*
 * Requests one info entry for the slave at a signed 16-bit auto-increment address, which holds
 * -32768 to 32767.
 */
namespace EcMasterDotNet
{
    public class SB_SLAVEINFO_REQ_DESC
    {
        public INFOENTRY eInfoEntry;
        public short wAutoIncAddress;
    }
}
