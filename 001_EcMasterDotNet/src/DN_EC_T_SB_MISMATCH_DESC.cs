/*
 * Describes a scan mismatch by setting what was found on the bus beside what the configuration
 * holds: the previous slave's address, port and auto-increment address, then bus and configured
 * addresses and identity numbers. A validation flag and command header, data and mask values
 * describe a failed identity check.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SB_MISMATCH_DESC
    {

        public ushort wPrevFixedAddress;

        public ushort wPrevPort;

        public ushort wPrevAIncAddress;

        public ushort wBusAIncAddress;

        /// <summary>
        /// The dwBus identity fields line up one to one with the dwCfg fields below, so a mismatch
        /// shows up by comparing each pair.
        /// </summary>
        public uint dwBusVendorId;

        public uint dwBusProdCode;

        public uint dwBusRevisionNo;

        public uint dwBusSerialNo;

        public ushort wBusFixedAddress;

        public ushort wBusAliasAddress;

        public ushort wCfgFixedAddress;

        public ushort wCfgAIncAddress;

        public uint dwCfgVendorId;

        public uint dwCfgProdCode;

        public uint dwCfgRevisionNo;

        public uint dwCfgSerialNo;

        public bool bIdentValidationError;
        /// Description of wrong command header, if validation failed
        public ushort[] oIdentCmdHdr;

        public uint dwCmdData;

        public uint dwCmdVMask;

        public uint dwCmdVData;
    }
}
