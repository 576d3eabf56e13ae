/*
 * Wraps a received flash-data response ADU, marks it as not expecting a reply, and decodes a
 * target address from its bytes.
 */
using System;
using Talvevan.Utility;

namespace Talvevan.Watbus.Frames
{
    public class FlashDataResponse : WatbusAduFrame
    {

        #region Construction

        public FlashDataResponse(byte[] Adu)
            : base(Adu)
        {
            LduFrameType = eLduFrameType.eLDU_FRAME_TYPE_DATA_NOT_EXPECTING_REPLY;
        }


        #endregion



        #region Public Properties

        public uint Address

        {
            get
            {
                byte[] ba = new byte[4];

                // Bytes 2 to 5 hold the address in big-endian order; an ADU shorter than six bytes
                // makes this copy throw.
                Array.Copy(Adu, 2, ba, 0, ba.Length);
                uint value;
                ByteOrder.BigEndianToNative(ba, out value);
                return value;
            }

        }
        #endregion



        public override string ToString()
        {
            return "Watbus Flash Data ADU Response";
        }
    }
}
