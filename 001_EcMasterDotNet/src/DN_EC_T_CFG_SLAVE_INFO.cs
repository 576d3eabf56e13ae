/*
 * Describes one slave as set in the configuration: identity, station and auto-increment addresses,
 * presence flags, mailbox sizes and up to four input and output process-data offset and size
 * pairs. It is a plain mutable record, and the constructor sets nothing, so the two reserved
 * arrays stay null and every number starts at zero.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_CFG_SLAVE_INFO
    {

        public uint dwSlaveId;

        /// <summary>
        /// Held as a string, null until assigned.
        /// </summary>
        public string abyDeviceName;

        public uint dwHCGroupIdx;

        public bool bIsPresent;

        public bool bIsHCGroupPresent;

        public uint dwVendorId;

        public uint dwProductCode;

        public uint dwRevisionNumber;

        public uint dwSerialNumber;

        public ushort wStationAddress;

        public ushort wAutoIncAddress;

        /// <summary>
        /// The four groups of offset and size fields (no suffix, then 2, 3 and 4) are independent
        /// pairs; nothing here ties them together or checks that the sizes fit.
        /// </summary>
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

        public uint dwMbxSupportedProtocols;

        public uint dwMbxOutSize;

        public uint dwMbxInSize;

        public uint dwMbxOutSize2;

        public uint dwMbxInSize2;

        public bool bDcSupport;

        public ushort wNumProcessVarsInp;

        public ushort wNumProcessVarsOutp;

        public ushort wPrevStationAddress;

        public ushort wPrevPort;

        public ushort wIdentifyAdo;

        public ushort wIdentifyData;

        public byte byPortDescriptor;
        /// <summary>
        /// Neither reserved array gets a length here; both stay null after construction.
        /// </summary>
        public byte[] abyReserved;
        public uint[] adwReserved;
        public DN_EC_T_CFG_SLAVE_INFO()
        {
        }
    }
}
