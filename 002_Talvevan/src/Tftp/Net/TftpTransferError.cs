/*
 * Base for transfer errors; subclasses must override ToString to describe the failure.
 */
namespace Tftp.Net
{
    public abstract class TftpTransferError
    {
        public abstract override string ToString();
    }
}
