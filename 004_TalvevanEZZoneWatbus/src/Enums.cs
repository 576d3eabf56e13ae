/*
 * Byte-sized and plain enumerations that calls, callbacks and event arguments in this namespace
 * use to pick read types, report status, and tell lists, units and devices apart.
 */
using Talvevan.EZZone;

namespace Talvevan.EZZone.Watbus
{
   public enum eReadType : byte
   {
	   eREAD_TYPE_VALUE_ONLY = 0x01,
      eREAD_TYPE_VALUE_AND_ATTRIBUTES = 0x02
   }

   public enum CallbackStatus
   {
      CompletedSuccessfully = 0,
      CompletedException = 1,
      /// <summary>
      /// A pending call starts with this status in CallbackStatusInfo's connection constructor.
      /// </summary>
      Incomplete = 2,
      /// <summary>
      /// No reply came, after the link's retries.
      /// </summary>
      Timeout = 3
   }

    public enum eListId : byte
    {
        eLIST_ID_ERRORS = 0x00,
        eLIST_ID_MODBUS = 0x04,
        eLIST_ID_CIP = 0x05,
        eLIST_ID_CANOPEN = 0x06,
        eLIST_ID_PROFIBUS = 0x07
    };

    public enum eTemperatureUnits : byte
    {
        eTEMPERATURE_UNITS_FAHRENHEIT = 0x00,
        eTEMPERATURE_UNITS_CELSIUS = 0x01,
        eTEMPERATURE_UNITS_KELVIN = 0x02,
        /// <summary>
        /// NATIVE shares 0x00 with FAHRENHEIT, so both names stand for the same value and compare
        /// equal.
        /// </summary>
        eTEMPERATURE_UNITS_NATIVE = 0x00
    };

    public enum InterfaceType
   { 
        Usb,
        Serial,
        Ethernet,
        Unconnected,
        SIM,
        EtherCAT
   }

    public enum DeviceType 
    {
        Controller,
        RUI,
        PC,
        CommsCard,
    };
}
