/*
 * Parameters for distributed-clock configuration: client id, timeout, limit, settle time and burst
 * length and bulk, plus a reserved array the constructor leaves null.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_DC_CONFIGURE
    {

        public uint dwClntId;

        public uint dwTimeout;

        public uint dwDevLimit;

        public uint dwSettleTime;

        public uint dwTotalBurstLength;

        public uint dwBurstBulk;
        public uint[] dwReserved;
        public DN_EC_T_DC_CONFIGURE()
        {
        }
    }
}
