// Stand-in for the TFTP client library that 002's Tftp pages call (compiled into 002 beside
// src/Tftp/Net): the transfer a TftpClient hands out, its handler delegates and its mode.
using System.IO;

namespace Tftp.Net
{
    public delegate void TftpEventHandler(ITftpTransfer transfer);
    public delegate void TftpProgressHandler(ITftpTransfer transfer, TftpTransferProgress progress);
    public delegate void TftpErrorHandler(ITftpTransfer transfer, TftpTransferError error);

    /// <summary>
    /// The mode names are sent in the request as they are written.
    /// </summary>
    public enum TftpTransferMode
    {
        netascii,
        octet
    }

    /// <summary>
    /// One file transfer. Its handlers are called from the transfer's own thread.
    /// </summary>
    public interface ITftpTransfer
    {
        event TftpProgressHandler OnProgress;
        event TftpEventHandler OnFinished;
        event TftpErrorHandler OnError;

        TftpTransferMode TransferMode { get; set; }

        /// <summary>
        /// Starts the transfer in the background; the file's bytes are written to data.
        /// </summary>
        void Start(Stream data);

        /// <summary>
        /// Stops the transfer and tells the server why.
        /// </summary>
        void Cancel(TftpErrorPacket reason);
    }
}
