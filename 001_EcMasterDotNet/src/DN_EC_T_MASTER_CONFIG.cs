namespace EcMasterDotNet
{
    /// <summary>
    /// dwBusCycleTimeUsec is a period, not a rate: 500 gives a 2 kHz bus cycle.
    /// </summary>
    public class DN_EC_T_MASTER_CONFIG
    {

        public uint dwValPattern;

        /// <summary>
        /// Signed here, while DN_EC_T_OBJ2020 declares dwSlaveMultiplier as uint.
        /// </summary>
        public int nSlaveMultiplier;

        /// This value defines the maximum amount of time the Master will wait for an EtherCAT command response.
        public uint dwEcatCmdTimeout;

        /// This value defines how often the Master will retry an EtherCAT command if it times out.
        public uint dwEcatCmdMaxRetries;
        public uint dwReserved;

        public uint dwCoeTimeout;

        public uint dwEoeTimeout;

        public uint dwFoeTimeout;

        public uint dwFoeBusyTimeout;

        public uint dwMaxQueuedEthFrames;

        public uint dwMaxSlaveCmdPerFrame;

        public uint dwMaxQueuedCoeSlaves;

        public uint dwMaxQueuedCoeCmds;

        /// Bus cycle in usec (e.g. 1000 for 1 msec)
        public uint dwBusCycleTimeUsec;
        public uint dwStateChangeDebug;

        public uint dwErrorMsgToLinkLayer;

        public uint dwMaxSentQueuedFramesPerCyc;
    }
}
