/*
 * Holds a subindex count and four byte arrays for hardware, redundant hardware, configuration
 * source and destination, all null after construction.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJ2005
    {

        public ushort wSubIndex0;
        public byte[] abyHardware;
        public byte[] abyRedHardware;
        public byte[] abyCfgSource;
        public byte[] abyCfgDestination;
        public DN_EC_T_OBJ2005()
        {
        }
    }
}
