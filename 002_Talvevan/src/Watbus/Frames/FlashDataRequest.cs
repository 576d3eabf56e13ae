using System;

using Talvevan.Utility;

namespace Talvevan.Watbus.Frames
{
    /// <summary>
    /// A class representing a single data point of a S19 file.
    /// </summary>
    public class FlashDataRequest : WatbusAduFrame
    {
        public uint Address;
        public ushort DataSizeBytes;


        #region Construction

        /// <summary>
        /// Constructs the request based upon a S29 data record()
        /// </summary>
        /// <param name="Record"></param>
        public FlashDataRequest(SRecord.AbstractSRecord Record)
        {
            LduFrameType = eLduFrameType.eLDU_FRAME_TYPE_DATA_EXPECTING_REPLY;

            // ADU layout: byte 0 frame type, byte 1 function code, bytes 2-5 big-endian address,
            // bytes 6-7 big-endian data length, data from byte 8. A 16-byte record gives a 24-byte
            // ADU.
            int AduSize = 8 + Record.Data.Length;
            // Allocate before setting AduFrameType and AduFunctionCode, because those setters
            // write into this array.
            Adu = new byte[AduSize];

            AduFrameType = eAduFrameType.eADU_FRAME_TYPE_UNICAST_REQUEST;
            AduFunctionCode = eAduFunctionCode.eADU_FUNCTION_CODE_FLASH_DATA;

            Address = Record.Address;
            byte[] ba = ByteOrder.NativeToBigEndian(Address);
            Array.Copy(ba, 0, Adu, 2, ba.Length);

            DataSizeBytes = (ushort)Record.Data.Length;
            ba = ByteOrder.NativeToBigEndian(DataSizeBytes);
            Array.Copy(ba, 0, Adu, 6, ba.Length);

            Array.Copy(Record.Data, 0, Adu, 8, Record.Data.Length);

        }


        /// <summary>
        /// Constructs the request based upon the data provided in the S29 file.
        /// </summary>
        /// <param name="Address"></param>
        /// <param name="Data"></param>
        public FlashDataRequest( uint Address, byte[] Data )
        {
            LduFrameType = eLduFrameType.eLDU_FRAME_TYPE_DATA_EXPECTING_REPLY;

            // Same layout as the record constructor: 8 header bytes followed by the data.
            int AduSize = 8 + Data.Length;
            Adu = new byte[AduSize];

            AduFrameType = eAduFrameType.eADU_FRAME_TYPE_UNICAST_REQUEST;
            AduFunctionCode = eAduFunctionCode.eADU_FUNCTION_CODE_FLASH_DATA;

            this.Address = Address;
            byte[] ba = ByteOrder.NativeToBigEndian(Address);
            Array.Copy( ba, 0, Adu, 2, ba.Length );

            DataSizeBytes = (ushort)Data.Length;
            ba = ByteOrder.NativeToBigEndian(DataSizeBytes);
            Array.Copy(ba, 0, Adu, 6, ba.Length);

            // The whole Data array is copied, so the frame grows with the input.
            Array.Copy(Data, 0, Adu, 8, Data.Length);
        }
        #endregion
    }
}
