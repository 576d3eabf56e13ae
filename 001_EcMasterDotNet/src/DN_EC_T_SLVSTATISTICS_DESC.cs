/*
 * Slave error counters held in three arrays, plus single processing-unit and PDI counters and the
 * AL status code. The constructor leaves all three arrays null and sets no length.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SLVSTATISTICS_DESC
    {

        public ushort[] wRxErrorCounter;

        public byte[] byFwdRxErrorCounter;

        public byte byEcatProcUnitErrorCounter;

        public byte byPDIErrorCounter;

        public ushort wAlStatusCode;

        public byte[] byLostLinkCounter;
        public DN_EC_T_SLVSTATISTICS_DESC()
        {
        }
    }
}
