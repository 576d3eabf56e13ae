/*
 * Reports a scan result code as a plain uint with the slave count; SB_STATUS_NTFY_DESC holds the
 * same data with an ECScanBus result.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SB_STATUS_NTFY_DESC
    {
        public uint dwResultCode;
        public uint dwSlaveCount;
    }
}
