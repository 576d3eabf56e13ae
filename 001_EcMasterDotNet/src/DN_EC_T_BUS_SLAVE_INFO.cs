/*
 * Describes one slave as found on the bus: identity numbers, station, alias and auto-increment
 * addresses, controller type and build, status words, DC support and the ids of neighbouring
 * slaves. All fields are public and mutable, and the empty constructor sets nothing, so both
 * arrays start null and every number starts at zero.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_BUS_SLAVE_INFO
    {

        public uint dwSlaveId;
        /// <summary>
        /// No length is fixed here, so readers must check the array's length before indexing.
        /// </summary>
        public uint[] adwPortSlaveIds;

        public ushort wPortState;

        public ushort wAutoIncAddress;

        public bool bDcSupport;

        public bool bDc64Support;

        public uint dwVendorId;

        public uint dwProductCode;

        public uint dwRevisionNumber;

        public uint dwSerialNumber;

        public byte byESCType;

        public byte byESCRevision;

        public ushort wESCBuild;

        public byte byPortDescriptor;
        public byte byReserved;

        public ushort wFeaturesSupported;

        public ushort wStationAddress;

        public ushort wAliasAddress;

        public ushort wAlStatus;

        public ushort wAlStatusCode;

        public uint dwSystemTimeDifference;
        /// supported protocols - @see EC_MBXTFER_PROTOCOL_SUPPORT
        public ushort wMbxSupportedProtocols;

        public ushort wDlStatus;
        /// <summary>
        /// Also null after construction, with its length left to whoever fills it.
        /// </summary>
        public uint[] adwReserved;
        public DN_EC_T_BUS_SLAVE_INFO()
        {
        }
    }
}
