/*
 * Reports the reply to a raw command: invoke id, result, working counter, command index, address,
 * length and data.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_RAWCMDRESPONSE_NTFY_DESC
    {

        public uint dwInvokeId;

        public uint dwResult;

        public uint dwWkc;

        public uint dwCmdIdx;

        public uint dwAddr;

        /// <summary>
        /// dwLength and pbyData are set separately and nothing here keeps them equal, so check the
        /// array's own length before reading.
        /// </summary>
        public uint dwLength;
        public byte[] pbyData;
        public DN_EC_T_RAWCMDRESPONSE_NTFY_DESC()
        {
        }
    }
}
