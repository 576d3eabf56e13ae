namespace EcMasterDotNet
{
    public class DN_EC_T_DCM_SYNC_NTFY_DESC
    {
        /// New DCM status
        public uint IsInSync;
        /// Current control error, positive when control frame is earlier than real bus time
        public int nCtlErrorNsecCur;
        /// <summary>
        /// Same unit and sign rule as nCtlErrorNsecCur, signed so negative errors fit.
        /// </summary>
        public int nCtlErrorNsecAvg;
        public int nCtlErrorNsecMax;
    }
}
