// Stand-in for the native EtherCAT master library and the bus behind it: the hardware is
// simulated. CEcMasterDotNet is the master; its bus holds two SimulatedSlave devices. Only the
// members the application calls are provided. All calls take one lock, because the application
// runs the cyclic jobs on its own thread while other threads make SDO transfers.
using System;
using System.Collections.Generic;
using System.IO;

namespace EcMasterDotNet
{
    public class CEcMasterDotNet
    {
        public static readonly uint s_ATECAT_VALIDATION_PATTERN = 0xEC0DA7A1;
        public static readonly uint s_ATECAT_VERSION = 0x02010000;
        public static readonly uint s_LINK_LAYER_DEV_PARAM_PATTERN = 0xEC0D11CC;
        public static readonly uint s_LINK_LAYER_DEV_PARAM_VERSION = 0x00010000;

        /// <summary>slave id lookups answer this when no slave matches</summary>
        private const uint INVALID_SLAVE_ID = 0xFFFF;

        private readonly object m_oLock = new object();

        /// <summary>the slaves wired to the adapter, in bus order</summary>
        private readonly List<SimulatedSlave> m_oBus = new List<SimulatedSlave>();
        /// <summary>the slaves found by the last bus scan; the slave id is the position here</summary>
        private readonly List<SimulatedSlave> m_oFound = new List<SimulatedSlave>();

        private bool m_bInitialized;
        private bool m_bConfigured;
        private ushort m_wMaxBusSlaves;
        private string m_szEniFile;
        private uint m_dwLastClientId;
        private bool m_bClientRegistered;
        private DN_EC_T_STATE m_eMasterState = DN_EC_T_STATE.UNKNOWN;
        private bool m_bCycFramesSent;
        private ulong m_qwTimerTicks;

        public CEcMasterDotNet()
        {
            m_oBus.Add(new SimulatedSlave(1001, "RMZ4-1A00-0000", "1.05", 0x00000E01, 0x00005A01, 0x00010003, 10001));
            m_oBus.Add(new SimulatedSlave(1002, "RMC1-1A00-0000", "2.01", 0x00000E01, 0x00005C01, 0x00010002, 10002));
        }

        /// <summary>
        /// Checks the validation patterns and versions, opens the (simulated) link and puts the
        /// master in INIT.
        /// </summary>
        public ECError InitMaster(uint dwInstanceId, DN_EC_T_INITMASTERPARMS oInitParms, DN_EC_T_INITRASPARAMS oRasParms, bool bRasClient)
        {
            lock (m_oLock)
            {
                if (m_bInitialized)
                {
                    return ECError.EC_INVALIDSTATE;
                }
                if (oInitParms == null || oInitParms.MasterConfig == null || oInitParms.oLinkParms == null)
                {
                    return ECError.EC_INVALIDPARM;
                }
                if (oInitParms.dwValPattern != s_ATECAT_VALIDATION_PATTERN
                    || oInitParms.MasterConfig.dwValPattern != s_ATECAT_VALIDATION_PATTERN
                    || oInitParms.oLinkParms.dwValidationPattern != s_LINK_LAYER_DEV_PARAM_PATTERN)
                {
                    return ECError.EC_INVALIDPARM;
                }
                if (oInitParms.dwVersion != s_ATECAT_VERSION
                    || oInitParms.oLinkParms.dwDevParamVersion != s_LINK_LAYER_DEV_PARAM_VERSION)
                {
                    return ECError.EC_WRONG_FORMAT;
                }
                if (string.IsNullOrEmpty(oInitParms.oLinkParms.szDriverIdent))
                {
                    return ECError.EC_OPENFAILED;
                }
                if (bRasClient && oRasParms == null)
                {
                    return ECError.EC_INVALIDPARM;
                }
                m_wMaxBusSlaves = oInitParms.wMaxBusSlaves;
                m_bInitialized = true;
                m_eMasterState = DN_EC_T_STATE.INIT;
                return ECError.EC_NOERROR;
            }
        }

        /// <summary>
        /// Takes the ENI file (its content is not read) and scans the bus.
        /// </summary>
        public ECError ConfigureMaster(FileInfo oEniFile)
        {
            lock (m_oLock)
            {
                if (!m_bInitialized)
                {
                    return ECError.EC_INVALIDSTATE;
                }
                if (oEniFile == null)
                {
                    return ECError.EC_INVALIDPARM;
                }
                if (!oEniFile.Exists)
                {
                    return ECError.EC_CFGFILENOTFOUND;
                }
                m_szEniFile = oEniFile.FullName;
                ECError eRes = ScanBus();
                m_bConfigured = eRes == ECError.EC_NOERROR;
                return eRes;
            }
        }

        private ECError ScanBus()
        {
            m_oFound.Clear();
            if (m_wMaxBusSlaves != 0 && m_oBus.Count > m_wMaxBusSlaves)
            {
                return ECError.EC_MAX_BUS_SLAVES_EXCEEDED;
            }
            foreach (SimulatedSlave oSlave in m_oBus)
            {
                oSlave.State = DN_EC_T_STATE.INIT;
                m_oFound.Add(oSlave);
            }
            m_eMasterState = DN_EC_T_STATE.INIT;
            return ECError.EC_NOERROR;
        }

        /// <summary>
        /// The simulated slaves map no process data, so the images are empty.
        /// </summary>
        public ECError RegisterClient(out REGISTERRESULTS oResults)
        {
            lock (m_oLock)
            {
                oResults = new REGISTERRESULTS();
                if (!m_bConfigured)
                {
                    return ECError.EC_INVALIDSTATE;
                }
                oResults.dwClntId = ++m_dwLastClientId;
                oResults.pbyPDIn = IntPtr.Zero;
                oResults.pbyPDOut = IntPtr.Zero;
                m_bClientRegistered = true;
                return ECError.EC_NOERROR;
            }
        }

        /// <summary>
        /// Moves every slave found and then the master to the requested state: up one step at a
        /// time (INIT, PREOP, SAFEOP, OP), down directly. SAFEOP and OP need a registered client.
        /// The transition completes at once, so the timeout is not used.
        /// </summary>
        public ECError SetMasterState(uint dwTimeout, DN_EC_T_STATE eReqState)
        {
            lock (m_oLock)
            {
                if (!m_bConfigured)
                {
                    return ECError.EC_INVALIDSTATE;
                }
                if (eReqState == DN_EC_T_STATE.BOOTSTRAP)
                {
                    return ECError.EC_NOTSUPPORTED;
                }
                int nTarget = StateRank(eReqState);
                if (nTarget < 0)
                {
                    return ECError.EC_INVALIDPARM;
                }
                if (nTarget >= StateRank(DN_EC_T_STATE.SAFEOP) && !m_bClientRegistered)
                {
                    return ECError.EC_INVALIDSTATE;
                }
                foreach (SimulatedSlave oSlave in m_oFound)
                {
                    while (StateRank(oSlave.State) < nTarget)
                    {
                        oSlave.State = s_aeStateOrder[StateRank(oSlave.State) + 1];
                    }
                    if (StateRank(oSlave.State) > nTarget)
                    {
                        oSlave.State = eReqState;
                    }
                }
                m_eMasterState = eReqState;
                return ECError.EC_NOERROR;
            }
        }

        private static readonly DN_EC_T_STATE[] s_aeStateOrder =
        {
            DN_EC_T_STATE.INIT, DN_EC_T_STATE.PREOP, DN_EC_T_STATE.SAFEOP, DN_EC_T_STATE.OP
        };

        private static int StateRank(DN_EC_T_STATE eState)
        {
            return Array.IndexOf(s_aeStateOrder, eState);
        }

        public DN_EC_T_STATE GetMasterState()
        {
            lock (m_oLock)
            {
                return m_eMasterState;
            }
        }

        public uint GetNumConnectedSlaves()
        {
            lock (m_oLock)
            {
                return (uint)m_oFound.Count;
            }
        }

        /// <summary>
        /// Slave id of the slave with this fixed (station) address, or 0xFFFF.
        /// </summary>
        public uint GetSlaveId(ushort wStationAddress)
        {
            lock (m_oLock)
            {
                int nPos = m_oFound.FindIndex(s => s.FixedAddress == wStationAddress);
                return nPos < 0 ? INVALID_SLAVE_ID : (uint)nPos;
            }
        }

        /// <summary>
        /// Slave id of the slave at this auto-increment address (0 for the first slave, 0xFFFF
        /// for the second, and so on), or 0xFFFF.
        /// </summary>
        public uint GetSlaveIdAtPosition(ushort wAutoIncAddress)
        {
            lock (m_oLock)
            {
                int nPos = (ushort)(0 - wAutoIncAddress);
                return nPos < m_oFound.Count ? (uint)nPos : INVALID_SLAVE_ID;
            }
        }

        public ECError GetSlaveFixedAddr(uint dwSlaveId, out ushort wFixedAddress)
        {
            lock (m_oLock)
            {
                wFixedAddress = 0;
                SimulatedSlave oSlave = SlaveById(dwSlaveId);
                if (oSlave == null)
                {
                    return ECError.EC_NOTFOUND;
                }
                wFixedAddress = oSlave.FixedAddress;
                return ECError.EC_NOERROR;
            }
        }

        /// <summary>
        /// Looks the slave up by fixed address, or by auto-increment address when bFixedAddress
        /// is false, and reports what the scan saw of it.
        /// </summary>
        public ECError GetSlaveInfo(bool bFixedAddress, ushort wSlaveAddress, out DN_EC_T_GET_SLAVE_INFO oInfo)
        {
            lock (m_oLock)
            {
                oInfo = new DN_EC_T_GET_SLAVE_INFO();
                int nPos = bFixedAddress
                    ? m_oFound.FindIndex(s => s.FixedAddress == wSlaveAddress)
                    : (ushort)(0 - wSlaveAddress);
                if (nPos < 0 || nPos >= m_oFound.Count)
                {
                    oInfo.dwSlaveId = INVALID_SLAVE_ID;
                    return ECError.EC_NOTFOUND;
                }
                SimulatedSlave oSlave = m_oFound[nPos];
                oInfo.dwSlaveId = (uint)nPos;
                oInfo.dwScanBusStatus = (uint)ECScanBus.SUCCESS;
                oInfo.dwVendorId = oSlave.ReadIdentity(1);
                oInfo.dwProductCode = oSlave.ReadIdentity(2);
                oInfo.dwRevisionNumber = oSlave.ReadIdentity(3);
                oInfo.dwSerialNumber = oSlave.ReadIdentity(4);
                oInfo.wPhysAddress = oSlave.FixedAddress;
                oInfo.wCfgPhyAddress = oSlave.FixedAddress;
                oInfo.abyDeviceName = oSlave.DeviceName;
                oInfo.bIsMailboxSlave = true;
                oInfo.dwMbxOutSize = 128;
                oInfo.dwMbxInSize = 128;
                oInfo.wSupportedMbxProtocols = (ushort)EMbxProtocol.COE;
                oInfo.wAlStatusValue = (ushort)oSlave.State;
                oInfo.bIsPresent = true;
                return ECError.EC_NOERROR;
            }
        }

        /// <summary>
        /// Reads an object entry (or a whole record with EMailBoxFlags.SDO_COMPLETE in dwFlags)
        /// into pbyData. The slave must be in PREOP or above, and the data must fit in dwDataLen.
        /// </summary>
        public ECError CoeSdoUpload(uint dwSlaveId, ushort wObIndex, byte byObSubIndex, byte[] pbyData, uint dwDataLen, out uint dwOutDataLen, uint dwTimeout, uint dwFlags)
        {
            lock (m_oLock)
            {
                dwOutDataLen = 0;
                SimulatedSlave oSlave;
                ECError eRes = CheckSdo(dwSlaveId, pbyData, dwDataLen, out oSlave);
                if (eRes != ECError.EC_NOERROR)
                {
                    return eRes;
                }
                byte[] abyValue;
                eRes = oSlave.Upload(wObIndex, byObSubIndex, IsCompleteAccess(dwFlags), out abyValue);
                if (eRes != ECError.EC_NOERROR)
                {
                    return eRes;
                }
                if (abyValue.Length > dwDataLen)
                {
                    return ECError.EC_INVALIDSIZE;
                }
                Array.Copy(abyValue, pbyData, abyValue.Length);
                dwOutDataLen = (uint)abyValue.Length;
                return ECError.EC_NOERROR;
            }
        }

        /// <summary>
        /// Writes the first dwDataLen bytes of pbyData to an object entry (or a whole record with
        /// EMailBoxFlags.SDO_COMPLETE in dwFlags). The slave must be in PREOP or above.
        /// </summary>
        public ECError CoeSdoDownload(uint dwSlaveId, ushort wObIndex, byte byObSubIndex, byte[] pbyData, uint dwDataLen, uint dwTimeout, uint dwFlags)
        {
            lock (m_oLock)
            {
                SimulatedSlave oSlave;
                ECError eRes = CheckSdo(dwSlaveId, pbyData, dwDataLen, out oSlave);
                if (eRes != ECError.EC_NOERROR)
                {
                    return eRes;
                }
                byte[] abyValue = new byte[dwDataLen];
                Array.Copy(pbyData, abyValue, (int)dwDataLen);
                return oSlave.Download(wObIndex, byObSubIndex, IsCompleteAccess(dwFlags), abyValue);
            }
        }

        private static bool IsCompleteAccess(uint dwFlags)
        {
            return (dwFlags & (uint)EMailBoxFlags.SDO_COMPLETE) != 0;
        }

        private ECError CheckSdo(uint dwSlaveId, byte[] pbyData, uint dwDataLen, out SimulatedSlave oSlave)
        {
            oSlave = null;
            if (!m_bInitialized)
            {
                return ECError.EC_INVALIDSTATE;
            }
            if (pbyData == null || dwDataLen > pbyData.Length)
            {
                return ECError.EC_INVALIDPARM;
            }
            oSlave = SlaveById(dwSlaveId);
            if (oSlave == null)
            {
                return ECError.EC_NOTFOUND;
            }
            if (oSlave.State == DN_EC_T_STATE.INIT)
            {
                // no mailbox in INIT
                return ECError.EC_INVALID_SLAVE_STATE;
            }
            return ECError.EC_NOERROR;
        }

        private SimulatedSlave SlaveById(uint dwSlaveId)
        {
            return dwSlaveId < (uint)m_oFound.Count ? m_oFound[(int)dwSlaveId] : null;
        }

        /// <summary>
        /// Processes the frames received since the last call. bPrevCycProcessed tells whether
        /// cyclic frames had been sent and have now come back.
        /// </summary>
        public ECError ExecJobProcessAllRxFrames(out bool bPrevCycProcessed)
        {
            lock (m_oLock)
            {
                bPrevCycProcessed = false;
                if (!m_bInitialized)
                {
                    return ECError.EC_INVALIDSTATE;
                }
                bPrevCycProcessed = m_bCycFramesSent;
                m_bCycFramesSent = false;
                return ECError.EC_NOERROR;
            }
        }

        /// <summary>
        /// SDO transfers complete at once in the simulation, so acyclic sends, flushing and the
        /// master state machine find nothing queued.
        /// </summary>
        public ECError ExecJob(ECUserJob eJob)
        {
            lock (m_oLock)
            {
                if (!m_bInitialized)
                {
                    return ECError.EC_INVALIDSTATE;
                }
                switch (eJob)
                {
                    case ECUserJob.ProcessAllRxFrames:
                        m_bCycFramesSent = false;
                        return ECError.EC_NOERROR;
                    case ECUserJob.SendAllCycFrames:
                    case ECUserJob.SendCycFramesByTaskId:
                        m_bCycFramesSent = true;
                        return ECError.EC_NOERROR;
                    case ECUserJob.MasterTimer:
                        m_qwTimerTicks++;
                        return ECError.EC_NOERROR;
                    case ECUserJob.RunMcSm:
                    case ECUserJob.FlushQueuedCmds:
                    case ECUserJob.SendAcycFrames:
                        return ECError.EC_NOERROR;
                    default:
                        return ECError.EC_INVALIDPARM;
                }
            }
        }

        /// <summary>
        /// The same jobs under their other enum, plus MasterTimerMinimal (a timer tick).
        /// </summary>
        public ECError ExecJob(DN_EC_T_USER_JOB eJob)
        {
            if (eJob == DN_EC_T_USER_JOB.MasterTimerMinimal)
            {
                return ExecJob(ECUserJob.MasterTimer);
            }
            if (Enum.IsDefined(typeof(ECUserJob), (int)eJob))
            {
                return ExecJob((ECUserJob)(int)eJob);
            }
            return ECError.EC_NOTSUPPORTED;
        }

        /// <summary>
        /// No auxiliary clock is configured in the simulation.
        /// </summary>
        public bool IsAuxClockEnabled()
        {
            return false;
        }

        /// <summary>
        /// The pass-through server is never started in the simulation.
        /// </summary>
        public DN_EC_PTS_STATE PassThroughSrvGetStatus()
        {
            lock (m_oLock)
            {
                return m_bInitialized ? DN_EC_PTS_STATE.ePtsStateNotRunning : DN_EC_PTS_STATE.ePtsStateNone;
            }
        }
    }
}
