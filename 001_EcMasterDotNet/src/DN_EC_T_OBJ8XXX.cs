/*
 * Configured slave record: station address, type and name strings, device type, identity numbers,
 * and mailbox out and in sizes. The mailbox sizes are 16-bit here, whereas DN_EC_T_CFG_SLAVE_INFO
 * holds them as uint.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJ8XXX
    {

        public ushort wSubIndex0;

        public ushort wFixedStationAddr;

        public string szType;

        public string szName;

        public uint dwDeviceType;

        public uint dwVendorID;

        public uint dwProductCode;

        public uint dwRevision;

        public uint dwSerial;

        public ushort wMailboxOutSize;

        public ushort wMailboxInSize;
    }
}
