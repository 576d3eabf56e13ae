namespace EcMasterDotNet
{
    public class DN_EC_T_MBXTFER
    {
        public uint dwClntId;

        /// Transfer description, depends on the mailbox transfer protocol
        public DN_EC_T_MBXTFER_DESC MbxTferDesc;

        public DN_EC_T_MBXTFER_TYPE eMbxTferType;

        /// number of valid bytes in pbyMbxTferData (EL6601:4Bytes, COE: max. 8Bytes)
        public uint dwDataLen;

        /// <summary>
        /// Only the first dwDataLen bytes count; the array's Length is not tied to it here.
        /// </summary>
        public byte[] pbyMbxTferData;

        public DN_EC_T_MBXTFER_STATUS eTferStatus;

        public uint dwErrorCode;

        public uint dwTferId;

        public DN_EC_T_MBX_DATA MbxData;
    }
}
