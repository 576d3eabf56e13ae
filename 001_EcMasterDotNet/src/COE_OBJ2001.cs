using System;
using System.Windows.Forms;
using EcMasterDotNet;



namespace EcMasterDotNet
{
	/// <summary>
	/// EtherCAT status object at index 0x2001
	/// </summary>
   public class COE_OBJ2001
   {
	  public static readonly uint s_MASK_MasterOk              = 0x0001;
      public static readonly uint s_MASK_MasterStateINIT        = 0x0010;
      public static readonly uint s_MASK_MasterStatePreOP       = 0x0020;
      public static readonly uint s_MASK_MasterStateSafeOP      = 0x0040;
      public static readonly uint s_MASK_MasterStateOP          = 0x0080;
      public static readonly uint s_MASK_SlaveInReqState        = 0x0100;
      public static readonly uint s_MASK_MasterInReqState       = 0x0200;
      public static readonly uint s_MASK_BusScanMatch           = 0x0400;
      /// <summary>
      /// 0x0800 is not decoded; bits 0x1000 to 0x4000 belong to distributed clocks.
      /// </summary>
      public static readonly uint s_MASK_DCEnabled              = 0x1000;
      public static readonly uint s_MASK_DCinSync               = 0x2000;
      public static readonly uint s_MASK_DCBusy                 = 0x4000;
      /// <summary>
      /// Link-up sits above the low 16 bits, so the status word must be read as 32 bits.
      /// </summary>
      public static readonly uint s_MASK_LinkUp                 = 0x10000;

   /// <summary>
   ///  The EtherCAT status.
   /// </summary>
      public bool bMasterOk;
      /// <summary>
      /// current master state
      /// </summary>
      public DN_EC_T_STATE masterState;
      /// <summary>
      /// if not 0 at least one slave has inconsistent current and requested state,
      /// after changing state. execute UTStatusCheck for getting specific status.
      /// </summary>
      public bool bSlaveInReqState;
      /// <summary>
      /// if not 0 at least one slave master has inconsistent current and requested state, after changing state.
      /// </summary>
      public bool bMasterInReqState;
      public bool bBusScanMatch;
      public bool bDCEnabled;
      public bool bDCInSync;
      public bool bDCBusy;
      public bool bLinkUp;
	
	  /// <summary>
	  /// Constructor
	  /// </summary>
	  /// <param name="abyData"></param>
      public COE_OBJ2001(byte[] abyData)
      {
		 // Needs at least 4 bytes; a shorter array throws from BitConverter.
		 uint dwStatWord = BitConverter.ToUInt32(abyData, 0);
		 bMasterOk = (dwStatWord & s_MASK_MasterOk) == s_MASK_MasterOk ? true : false;
		 bBusScanMatch = (dwStatWord & s_MASK_BusScanMatch) == s_MASK_BusScanMatch ? true : false;
		 bDCBusy = (dwStatWord & s_MASK_DCBusy) == s_MASK_DCBusy  ? true : false;
		 bDCEnabled = (dwStatWord & s_MASK_DCEnabled)  == s_MASK_DCEnabled ? true : false;
		 bDCInSync = (dwStatWord & s_MASK_DCinSync) == s_MASK_DCinSync ? true : false;
		 bLinkUp = (dwStatWord & s_MASK_LinkUp) == s_MASK_LinkUp ? true : false;
		 bSlaveInReqState = (dwStatWord & s_MASK_SlaveInReqState) == s_MASK_SlaveInReqState ? true : false;
		 bMasterInReqState = (dwStatWord & s_MASK_MasterInReqState) == s_MASK_MasterInReqState  ? true : false;

		 // Only one state bit is expected; if several are set the lowest state wins, e.g. 0x0030
		 // reads as INIT, and no state bit gives UNKNOWN.
		 if (  (dwStatWord & s_MASK_MasterStateINIT)   ==  s_MASK_MasterStateINIT )
			 masterState	= DN_EC_T_STATE.INIT;
		 else if(  (dwStatWord & s_MASK_MasterStatePreOP)  ==  s_MASK_MasterStatePreOP  )
			 masterState	= DN_EC_T_STATE.PREOP;
		 else if(  (dwStatWord & s_MASK_MasterStateSafeOP) ==  s_MASK_MasterStateSafeOP  )
			 masterState	= DN_EC_T_STATE.SAFEOP;
		 else if(  (dwStatWord & s_MASK_MasterStateOP)     ==  s_MASK_MasterStateOP  )
			 masterState	= DN_EC_T_STATE.OP;
		 else
			 masterState	= DN_EC_T_STATE.UNKNOWN;
      }

	  /// <summary>
	  /// encapsulate sizeof(COE_OBJ2001)
	  /// </summary>
	  /// <returns></returns>
      public static uint SizeOf()
      {
         return 4;
      }

   }
}
