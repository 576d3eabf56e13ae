/*
 * Global on/off tracing of transfer events, off by default, writing through
 * System.Diagnostics.Trace with the transfer's text as the category.
 */
using System.Diagnostics;

namespace Tftp.Net.Trace
{
    public static class TftpTrace
    {
        public static bool Enabled { get; set; }

        static TftpTrace()
        {
            Enabled = false;
        }

        internal static void Trace(string message, ITftpTransfer transfer)
        {
            if (!Enabled)
                return;

            System.Diagnostics.Trace.WriteLine(message, transfer.ToString());
        }
    }
}
