/*
 * Carries one Modbus request and, once the comms code has handled it, its outcome: what to send
 * (Type, unit Address, registers, write or flash data) and what came back (ReadData, RxBinary,
 * State). Every constructor initialises the three lists, so callers can add to them directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;

namespace ModbusProtocol
{
	public class ModbusTransaction
	{
        /// <summary>
        /// Sent as the application set byte in flash erase and flash verify requests.
        /// </summary>
        public enum eApplicationSet : byte
        {
            eAPPLICATION_SET_PRIMARY = 0,

        }

        public ModbusTransaction()
        {
            ReadData = new List<ushort>();
            WriteData = new List<ushort>();
            RxBinary = new List<byte>();
            ApplicationSet = eApplicationSet.eAPPLICATION_SET_PRIMARY;
        }

        public ModbusTransaction(eApplicationSet ApplicationSet) :this()
        {
            this.ApplicationSet = ApplicationSet;
            
        }

        // Constructor to support Flash Data transactions
        public ModbusTransaction(uint Address, byte[] Data):this()
        {
            // This is the flash address, not the Modbus unit Address field. The array reference is
            // stored as given.
            FlashAddress = Address;
            FlashData = Data;
        }

        public eApplicationSet ApplicationSet { get; private set; }
        public uint FlashAddress { get; private set; }
        public byte[] FlashData { get; private set; }

        /// <summary>
        /// Gives 0 for null data. Longer arrays wrap in the ushort cast, e.g. 65536 bytes gives 0.
        /// </summary>
        public ushort FlashDataSizeBytes 
        {
            get
            {
                if (FlashData == null) return 0;
                return (ushort)FlashData.Length;
            }
        }

        public string MessageString()
        {
            return Description;
        }

        /// <summary>
        /// DoSend matches Type against these strings, while plain reads and writes use the literals
        /// "Read" and "Write".
        /// </summary>
        public const string cTYPE_FLASH_ERASE = "Flash Erase";
        public const string cTYPE_FLASH_DATA = "Flash Data";
        public const string cTYPE_FLASH_STATUS = "Flash Status";
        public const string cTYPE_FLASH_VERIFY = "Flash Verify";
        public const string cTYPE_SWITCH_TO_BOOT = "Switch To Boot";
        public const string cTYPE_SOFTWARE_RESET = "Software Reset";

        public int Handle;
        public string Type;
        /// <summary>
        /// The comms code sets this to "ReadOk", "Exception" or "Timeout".
        /// </summary>
        public string State;
        public byte Address;
        public ushort StartRegister;
        public ushort NumberOfRegisters;
        public List<ushort> ReadData;
        public List<ushort> WriteData;
        public List<byte> RxBinary;
        public string Item;
        /// <summary>
        /// A timeout appends " Timeout" to it.
        /// </summary>
        public string Description;
        public object Tag;

    }
}
