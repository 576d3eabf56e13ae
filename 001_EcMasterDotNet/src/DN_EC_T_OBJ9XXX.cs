/*
 * Per-slave record of station address, identity numbers and a 16-bit DL status word.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJ9XXX
    {

        public ushort wSubIndex0;

        public ushort wFixedStationAddr;

        public uint dwVendorID;

        public uint dwProductCode;

        public uint dwRevision;

        public uint dwSerial;

        public ushort wDLStatus;
    }
}
