// Stand-in for the TFTP client library that 002's Tftp pages call: an ERROR packet (RFC 1350
// opcode 5), as sent by a server that refuses a request and as sent to cancel a transfer.
namespace Tftp.Net
{
    public class TftpErrorPacket : TftpTransferError
    {
        public ushort ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }

        public TftpErrorPacket(ushort errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public override string ToString()
        {
            return ErrorCode + " - " + ErrorMessage;
        }
    }
}
