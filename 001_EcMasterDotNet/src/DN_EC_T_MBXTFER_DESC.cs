/*
 * Holds a maximum data length and a byte buffer the constructor leaves null; nothing here ties the
 * buffer's size to the length.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_MBXTFER_DESC
    {

        public uint dwMaxDataLen;
        public byte[] pbyMbxTferDescData;
        public DN_EC_T_MBXTFER_DESC()
        {
        }
    }
}
