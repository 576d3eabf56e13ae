/*
 * Holds an application-layer payload as a raw byte array: byte 0 is the frame type, byte 1 the
 * function code, and later bytes are laid out by subclasses. Requests either fill the array after
 * the protected constructor or pass a fixed array to the public one. Received bytes go through
 * ConstructAduFrame, which picks a response class by function code. The typed properties read and
 * write the array in place.
 */
using System;
using Talvevan.Utility;

namespace Talvevan.Watbus.Frames
{
    /// <summary>
    /// This class is used to decode LDU frames that are ADU frames.
    /// </summary>
    public abstract class WatbusAduFrame : WatbusLduFrame
    {
        public enum eAduFrameType : byte
        {
            eADU_FRAME_TYPE_UNICAST_REQUEST = 0x01,
            eADU_FRAME_TYPE_UNICAST_RESPONSE = 0x02,
            eADU_FRAME_TYPE_BROADCAST = 0x03,
        }
        public enum eAduFunctionCode : byte
        {
            eADU_FUNCTION_CODE_SWITCH_TO_BOOT = 0xEA,
            eADU_FUNCTION_CODE_GET_DEVICE_INFO = 0xEB,
            eADU_FUNCTION_CODE_ERASE_APPLICATION = 0xEC,
            eADU_FUNCTION_CODE_FLASH_DATA = 0xED,
            eADU_FUNCTION_CODE_READ_STATUS = 0xEE,
            eADU_FUNCTION_CODE_SOFTWARE_RESET = 0xEF,
        }

        /// <summary>
        /// Lets the public constructor guarantee that indexes 0 and 1 exist.
        /// </summary>
        private const int cMIN_ADU_SIZE_BYTES = 3;

        #region Construction

        protected WatbusAduFrame()
        {
            // Subclasses using this constructor must assign a sized Adu before setting
            // AduFrameType or AduFunctionCode, or those setters index an empty array and throw.
            Adu = new byte[0];
        }


        public WatbusAduFrame( byte[] Adu )
        {
            // Short input is copied into a zero-filled three-byte array, so {0x02, 0xED} becomes
            // {0x02, 0xED, 0x00}; longer input is kept by reference.
            if (Adu.Length < cMIN_ADU_SIZE_BYTES)
            {
                this.Adu = new byte[cMIN_ADU_SIZE_BYTES];
                Array.Copy(Adu, this.Adu, Adu.Length );
            }
            else
            {
                this.Adu = Adu;
            }
        }

        static public WatbusAduFrame ConstructAduFrame( byte[] Adu )
        {
            // Example: {0x02, 0xED, ...} passes this check and becomes a FlashDataResponse; an
            // empty array throws IndexOutOfRangeException here.
            if (Adu[IndexOfAduFrameType] != (byte)WatbusAduFrame.eAduFrameType.eADU_FRAME_TYPE_UNICAST_RESPONSE) throw new Exception("Not a response ADU");

            // The second byte is the function code
            switch ((eAduFunctionCode)Adu[WatbusAduFrame.IndexOfAduFunctionCode])
            {
                case eAduFunctionCode.eADU_FUNCTION_CODE_ERASE_APPLICATION:
                    return new EraseApplicationResponse(Adu);
                case eAduFunctionCode.eADU_FUNCTION_CODE_FLASH_DATA:
                    return new FlashDataResponse(Adu);
                case eAduFunctionCode.eADU_FUNCTION_CODE_READ_STATUS:
                    return new BootloaderStatusResponse(Adu);
            }

            // Reached for any response function code not listed above, such as switch-to-boot or
            // device-info.
            throw new Exception("Unknown response frame");
        }
        #endregion

        #region Private Properties

        static protected int IndexOfAduFrameType
        {
            get{ return 0;}
        }

        static protected int IndexOfAduFunctionCode
        {
            get{ return 1; }
        }
        #endregion


        #region Protected Properties

        public byte[] Adu
        {
            get;
            protected set;
        }


        public eAduFrameType AduFrameType
        {
            get { return (eAduFrameType)Adu[IndexOfAduFrameType]; }
            protected set { Adu[IndexOfAduFrameType] = (byte)value; }
        }

        public eAduFunctionCode AduFunctionCode
        {
            get { return (eAduFunctionCode)Adu[IndexOfAduFunctionCode]; }
            protected set { Adu[IndexOfAduFunctionCode] = (byte)value; }
        }


        #endregion

    }
}
