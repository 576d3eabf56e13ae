/*
 * Holds a scan-bus status and the four identity numbers of one slave, set by the caller or copied
 * from the native slave info struct.
 */
namespace EcMasterDotNet
{
    public class SB_SLAVEINFO_DESC
    {
        public ECScanBus eScanBusStatus;
        public uint dwVendorId;
        public uint dwProductCode;
        public uint dwRevisionNumber;
        public uint dwSerialNumber;
        public SB_SLAVEINFO_DESC()
        {
        }
        /// <summary>
        /// Copies field by field from the native struct; parm must point at a valid struct, since
        /// it is dereferenced without a null check.
        /// </summary>
        internal unsafe SB_SLAVEINFO_DESC(_EC_T_SB_SLAVEINFO_DESC* parm)
        {
            // The enum cast does no range check, so a native value with no named ECScanBus member
            // is stored as is.
            eScanBusStatus = (ECScanBus)parm->eScanBusStatus;
            dwProductCode = parm->dwProductCode;
            dwRevisionNumber = parm->dwRevisionNumber;
            dwSerialNumber = parm->dwSerialNumber;
            dwVendorId = parm->dwVendorId;
        }
    }
}
