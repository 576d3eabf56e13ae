/*
 * Settings for bus-shift control: signed set value, gains and a maximum valid value, a logging
 * flag, and an in-sync limit and settle time.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_DCM_BUSSHIFT_CONFIG
    {

        public int nCtlSetVal;

        public int nCtlGain;

        public int nCtlDriftErrorGain;

        public int nMaxValidVal;

        public bool bLogEnabled;

        public uint dwInSyncLimit;
        public uint dwInSyncSettleTime;
        /// <summary>
        /// Null after construction; its length is set by whoever fills it.
        /// </summary>
        public uint[] dwReserved;
        public DN_EC_T_DCM_BUSSHIFT_CONFIG()
        {
        }
    }
}
