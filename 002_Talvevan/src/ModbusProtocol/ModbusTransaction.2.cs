/*
 * Carries the fields for one Modbus request and what comes back from it: registers and write data
 * for Read and Write, an application set for flash erase and verify, and a flash address with data
 * for flash data frames. The three constructors cover these cases.
 */
using System;
using System.Collections.Generic;

namespace ModbusProtocol
{
    /// <summary>
    /// One request and its result. DoSend picks the frame from Type ("Read", "Write" or a cTYPE_
    /// constant), and State ends as "ReadOk", "Exception" or "Timeout".
    /// </summary>
    public class ModbusTransaction
    {
        public const String cTYPE_FLASH_ERASE = "Flash Erase";
        public const String cTYPE_FLASH_DATA = "Flash Data";
        public const String cTYPE_FLASH_STATUS = "Flash Status";
        public const String cTYPE_FLASH_VERIFY = "Flash Verify";
        public const String cTYPE_SWITCH_TO_BOOT = "Switch To Boot";
        public const String cTYPE_SOFTWARE_RESET = "Software Reset";

        public Int32 Handle;
        public String Type;
        public String State;

        public Byte Address;
        public UInt16 StartRegister;
        public UInt16 NumberOfRegisters;

        /// <summary>
        /// ReadData gets one value per register read and RxBinary the raw reply bytes. Both start
        /// empty and ParseResponse only appends to them.
        /// </summary>
        public List<UInt16> ReadData;
        public List<UInt16> WriteData;
        public List<Byte> RxBinary;

        public String Item;
        public String Description;
        public Object Tag;

        public enum eApplicationSet : byte
        {
            eAPPLICATION_SET_PRIMARY    = 0,            // Should always be the case or an error has occurred
        }

        eApplicationSet mApplicationSet;
        public eApplicationSet ApplicationSet 
        { 
            get { return mApplicationSet; } 
            private set { mApplicationSet = value; } 
        }

        uint mFlashAddress;
        public uint FlashAddress 
        { 
            get { return mFlashAddress; } 
            private set { mFlashAddress = value; } 
        }

        byte[] mFlashData;
        public  byte[] FlashData
        { 
            get { return mFlashData; } 
            private set { mFlashData = value; } 
        }

        /// <summary>
        /// The cast keeps only the low 16 bits, so a 70000-byte FlashData reports 4464. This value
        /// is sent as the length in flash data frames.
        /// </summary>
        public UInt16 FlashDataSizeBytes
        {
            get
            {
                if (FlashData == null)
                { return 0; }
                else
                { return (UInt16)FlashData.Length; }
            }
        }

        public ModbusTransaction()
        {
            ReadData = new List<ushort>();
            WriteData = new List<ushort>();
            RxBinary = new List<byte>();
            ApplicationSet = eApplicationSet.eAPPLICATION_SET_PRIMARY;  // Default value
        }

        public ModbusTransaction( eApplicationSet ApplicationSet ) : this()
        {
            this.ApplicationSet = ApplicationSet;
        }

        /// <summary>
        /// Address here is the flash address; the unit Address field stays 0 unless the caller sets
        /// it.
        /// </summary>
        public ModbusTransaction(uint Address, byte[] Data) : this()
        {
            FlashAddress = Address;
            FlashData = Data;
        }

        /// <summary>
        /// A timeout appends " Timeout" to Description, so that text shows up here.
        /// </summary>
        public String MessageString()
        {
            return Description;
        }
    } 

}
