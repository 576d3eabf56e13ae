/*
 * Per-slave diagnostic record: validity flag, identity, device name, four addresses, port state,
 * DC, mailbox and sync flags, requested and current state, error flags and codes, sync periods,
 * error and lost-link counters, controller resource counts, and optional, present and hot-connect
 * group data. Counters numbered 0 to 3 are separate fields, while DN_EC_T_SLVSTATISTICS_DESC holds
 * similar counters in arrays.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJ3XXX
    {

        public ushort wSubIndex0;

        public bool bEntryValid;

        public uint dwVendorID;

        public uint dwProductCode;

        public uint dwRevisionNo;

        public uint dwSerialNo;

        public string szDeviceName;

        public ushort wAutoIncAddr;

        public ushort wPhysAddr;

        public ushort wConfigPhysAddr;

        public ushort wAliasAddr;

        public ushort wPortState;

        public bool bDCSupport;

        public bool bDC64Support;

        public bool bMailboxSupport;

        /// <summary>
        /// Both states are plain uint here, not the DN_EC_T_STATE type used by the state notice
        /// records.
        /// </summary>
        public uint dwReqState;

        public uint dwCurState;

        public bool bErrFlagSet;

        public bool bEnableLinkMsgs;

        public uint dwErrorCode;

        public bool bSyncPulseActive;

        public uint dwDCSync0Period;

        public uint dwDCSync1Period;

        public uint dwSBErrorCode;

        /// <summary>
        /// These four receive counters are 16-bit, while the forwarded and lost-link counters
        /// further down are bytes and top out at 255.
        /// </summary>
        public ushort wRxErrorCounter0;

        public ushort wRxErrorCounter1;

        public ushort wRxErrorCounter2;

        public ushort wRxErrorCounter3;

        public byte byFwdRxErrorCounter0;

        public byte byFwdRxErrorCounter1;

        public byte byFwdRxErrorCounter2;

        public byte byFwdRxErrorCounter3;

        public byte byEcatProcUnitErrorCounter;

        public byte byPDIErrorCounter;

        public ushort wMbxSupportedProtocols;

        public byte byLostLinkCounter0;

        public byte byLostLinkCounter1;

        public byte byLostLinkCounter2;

        public byte byLostLinkCounter3;

        public byte byFmmusSupported;

        public byte bySyncManagersSupported;

        public byte byRamSizeKb;

        public byte byPortDescriptor;

        public byte byESCType;

        public bool bSlaveIsOptional;

        public bool bSlaveIsPresent;

        public uint dwHotConnectGroupId;

        public uint dwSystemTimeDifference;
    }
}
