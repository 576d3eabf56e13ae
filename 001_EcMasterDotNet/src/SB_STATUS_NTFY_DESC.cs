/*
 * Scan result record that uses the ECScanBus enum for the result code, plus the slave count.
 */
namespace EcMasterDotNet
{
    public class SB_STATUS_NTFY_DESC
    {
        public ECScanBus eResultCode;
        public uint dwSlaveCount;
        public SB_STATUS_NTFY_DESC()
        {
        }
    }
}
