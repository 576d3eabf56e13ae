using System;
using System.Windows.Forms;
using EcMasterDotNet;

namespace EcMasterDotNet
{
	/// <summary>
	/// specific salve object from the indexes 0x3000-0x3fff
	/// </summary>
   public class COE_OBJ3XXX
   {
		public UInt16 wSubIndex0;
		/// <summary>TRUE if entry is valid, FALSE on empty entry</summary>
		public bool bEntryValid;
		public UInt32 dwVendorID;
		public UInt32 dwProductCode;
		public UInt32 dwRevisionNo;
		public UInt32 dwSerialNo;
		public String szDeviceName;
		public UInt16 wPhysAddr;
		public UInt16 wConfigPhysAddr;
		public UInt16 wAliasAddr;
		public UInt16 wAutoIncAddr;
		/// <summary>Upper 4 bit:   Very unused
		///		Lower 12 bit:  bit0-3: port A-D state. 2: link established and open.</summary>
		public UInt16 wPortState;
		public bool bDCSupport;
		public bool bDC64Support;
		public bool bMailboxSupport;
		/// <summary>current state</summary>
		public EcDeviceState eCurState;
		/// <summary>requested state</summary>
		public EcDeviceState eReqState;
		/// <summary>Error flag. Slave found but config doesn't match found EEPROM registers</summary>
		public bool bErrFlagSet;
		public bool bEnableLinkMsgs;
		/// <summary>last error code (according to bErrFlagSet?)</summary>
		public ECError eErrorCode;
		public bool bSyncPulseActive;
		/// <summary>Time between synchronization signal. Available after UTConvertStates with state = OP</summary>
		public UInt32 dwDCSync0Period;
		/// <summary>Time between synchronization signal. Available after UTConvertStates with state = OP</summary>
		public UInt32 dwDCSync1Period;
		/// <summary>Slave to Slave communication error. A slaves reports an error if it could not read the data which was passed to it from the previous slave. Available after UTConvertStates with state = SafeOp</summary>
		public UInt32 dwSBErrorCode;
		/// <summary>Per port link error counter</summary>
		public byte[] abyRxErrCntr;
		/// <summary>Per port number of RX Events in closed or nonexisting port. Available after UTConvertStates with state = SafeOp</summary>
		public byte[] abyFwdRxErrCntr;
		/// <summary>Number of lost links (Physically removed cable, broken fiber optical cable, ...). Available after UTConvertStates with state = SafeOp</summary>
		public byte[] abyLostLinkCntr;
		/// <summary>Number of FMMUs this slave supports. 0 if unavailable</summary>
		public byte byFmmusSupported;
		/// <summary>Number of SyncManager this slave supports. 0 if unavailable</summary>
		public byte bySyncManagersSupported;
		/// <summary>Dual Port Memory of the slave. 0 if unavailable</summary>
		public byte byRamSizeKb;
		/// <summary>CRC error transmitting cyclic frames</summary>
		public byte byEcatProcUnitErrorCounter;
		/// <summary>Number of protocol errors at the PDI Interface. Available after UTConvertStates with state = SafeOp</summary>
		public byte byPDIErrorCounter;
		public UInt16 wMbxSupportedProtocols;
		public EcPorts[] aPortDesc;
		/// <summary>Does the Slave behind this handle support a bus coupler with multiple slaves?</summary>
		public bool bIsCoupler;
		/// <summary>eEscType_ELEMENT = 0x01, eEscType_IP = 0x02, eEscType_UNKNOWN = 0x03</summary>
		public byte byESCType;
		/// <summary>Are EtherCAT cyclic data missing if this slave is missing?</summary>
		public bool bSlaveIsOptional;
		/// <summary>Is this slave currently present?</summary>
		public bool bSlaveIsPresent;
		/// <summary>Id to group the slaves in a common file buffer location. Only valid in Hot Connect Mode</summary>
		public UInt32 dwHotConnectGroupId;

		/// <summary>
		/// returns the size of the struct containing this member variables
		/// </summary>
		/// <returns></returns>
		public static uint SizeOf()
		{
			// No constructor decodes this object here; the size is used to size the buffer the
			// data is read into.
			return 201;
		}
   }
}
