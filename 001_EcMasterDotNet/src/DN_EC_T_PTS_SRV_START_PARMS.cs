/*
 * Start settings for a server: IP address bytes, null after construction, a thread priority and a
 * port.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_PTS_SRV_START_PARMS
    {

        public byte[] oIpAddr;

        public uint dwPtsThreadPriority;

        public ushort wPort;

        public ushort wReserved;
        public DN_EC_T_PTS_SRV_START_PARMS()
        {
        }
    }
}
