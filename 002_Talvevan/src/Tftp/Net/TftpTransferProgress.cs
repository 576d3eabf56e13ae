/*
 * Records transferred and total bytes and formats them as text.
 */
namespace Tftp.Net
{
    public class TftpTransferProgress
    {
        public int TransferredBytes { get; private set; }
        public int TotalBytes { get; private set; }

        public TftpTransferProgress(int transferred, int total)
        {
            TransferredBytes = transferred;
            TotalBytes = total;
        }

        public override string ToString()
        {
            // A total of zero or less means unknown, which also avoids dividing by zero; 512 of
            // 2048 bytes shows 25%.
            if (TotalBytes > 0)
                return (TransferredBytes*100/TotalBytes) + "% completed";

            return TransferredBytes + " bytes transferred";
        }
    }
}
