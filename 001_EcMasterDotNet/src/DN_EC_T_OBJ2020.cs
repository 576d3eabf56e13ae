/*
 * Snapshot of master settings: application and master versions, slave multiplier, command timeout
 * and retries, bus cycle time, EoE and FoE busy timeouts, queue and per-frame limits, state-change
 * debug, driver name and two mode flags. Most numeric fields share names with
 * DN_EC_T_MASTER_CONFIG, but dwSlaveMultiplier here is unsigned while nSlaveMultiplier there is a
 * signed int.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJ2020
    {

        public ushort wSubIndex0;

        public uint dwApplicationVersion;

        public uint dwMasterVersion;

        public uint dwSlaveMultiplier;

        public uint dwEcatCmdTimeout;

        public uint dwEcatCmdMaxRetries;

        public uint dwBusCycleTimeUsec;

        public uint dwEoeTimeout;

        public uint dwFoeBusyTimeout;

        public uint dwMaxQueuedEthFrames;

        /// Max number of slave addressed commands per EtherCAT frame (driver specific)
        public uint dwMaxSlaveCmdPerFrame;
        public uint dwReserved1;
        public uint dwReserved2;

        public uint dwStateChangeDebug;

        public string szDriverIdent;

        public bool bPollingModeActive;

        public bool bAllocSendFrameActive;
    }
}
