/*
 * Returns an info entry with a length and a byte buffer that stays null after construction.
 */
namespace EcMasterDotNet
{
    public class SB_SLAVEINFO_RES_DESC
    {
        public INFOENTRY eInfoEntry;
        public uint dwInfoLength;
        public byte[] pbyInfo;
        public SB_SLAVEINFO_RES_DESC()
        {
        }
    }
}
