/*
 * Wraps an exception raised during a transfer as a transfer error whose text is that exception's
 * full ToString output.
 */
using System;

namespace Tftp.Net
{
    public class NetworkError : TftpTransferError
    {
        public Exception Exception { get; private set; }

        public NetworkError(Exception exception)
        {
            Exception = exception;
        }

        public override string ToString()
        {
            return Exception.ToString();
        }
        
    }
}
