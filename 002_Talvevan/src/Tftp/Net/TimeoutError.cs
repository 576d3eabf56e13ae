/*
 * Describes a transfer that gave up after repeated timeouts, keeping the per-try timeout and retry
 * count only to build its message.
 */
using System;

namespace Tftp.Net
{
    public class TimeoutError : TftpTransferError
    {
        private readonly TimeSpan RetryTimeout;
        private readonly int RetryCount;

        public TimeoutError(TimeSpan retryTimeout, int retryCount)
        {
            RetryTimeout = retryTimeout;
            RetryCount = retryCount;
        }

        public override string ToString()
        {
            return "Timeout error. RetryTimeout (" + RetryTimeout + ") violated more than " + RetryCount + " times in a row";
        }
    }
}
