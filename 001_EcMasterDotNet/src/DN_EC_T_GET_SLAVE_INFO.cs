/*
 * Collects everything reported about one slave in a single mutable record: scan-bus status,
 * identity, port state, DC support, alias, physical and configured addresses, four input and
 * output process-data offset and size pairs, mailbox sizes, error codes, AL status, optional and
 * present flags, process-variable counts and neighbouring slave ids. Its constructor does nothing,
 * so the arrays and the device name start null and numeric fields start at zero.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_GET_SLAVE_INFO
    {

        public uint dwScanBusStatus;

        public uint dwVendorId;

        public uint dwProductCode;

        public uint dwRevisionNumber;

        public uint dwSerialNumber;

        /// Current Port State (including Port LoopClosed Information)
        public ushort wPortState;
        public ushort wReserved;

        public bool bDcSupport;

        public bool bDc64Support;

        public ushort wAliasAddress;

        public ushort wPhysAddress;

        public uint dwPdOffsIn;

        public uint dwPdSizeIn;

        public uint dwPdOffsOut;

        public uint dwPdSizeOut;

        public uint dwPdOffsIn2;

        public uint dwPdSizeIn2;

        public uint dwPdOffsOut2;

        public uint dwPdSizeOut2;

        public uint dwPdOffsIn3;

        public uint dwPdSizeIn3;

        public uint dwPdOffsOut3;

        public uint dwPdSizeOut3;

        public uint dwPdOffsIn4;

        public uint dwPdSizeIn4;

        public uint dwPdOffsOut4;

        public uint dwPdSizeOut4;

        public ushort wCfgPhyAddress;
        public ushort wReserved2;

        /// <summary>
        /// Held as a string, as the same field is in DN_EC_T_CFG_SLAVE_INFO.
        /// </summary>
        public string abyDeviceName;

        public bool bIsMailboxSlave;

        public uint dwMbxOutSize;

        public uint dwMbxInSize;

        public uint dwMbxOutSize2;

        public uint dwMbxInSize2;

        public uint dwErrorCode;

        public uint dwSBErrorCode;

        public byte byPortDescriptor;

        public byte byESCType;

        public ushort wSupportedMbxProtocols;

        public ushort wAlStatusValue;

        public ushort wAlStatusCode;

        public bool bIsOptional;

        public bool bIsPresent;

        public ushort wNumProcessVarsInp;

        public ushort wNumProcessVarsOutp;

        public uint dwSlaveId;

        public bool bIsHCGroupPresent;
        /// <summary>
        /// Its length is not fixed here, so check it before indexing; the matching field in
        /// DN_EC_T_BUS_SLAVE_INFO is named adwPortSlaveIds.
        /// </summary>
        public uint[] aPortSlaveIds;

        public uint dwSystemTimeDifference;
        public uint[] adwReserved;
        public DN_EC_T_GET_SLAVE_INFO()
        {
        }
    }
}
