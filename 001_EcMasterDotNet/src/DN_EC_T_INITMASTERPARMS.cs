/*
 * Bundles master start-up parameters: validation pattern and version, link settings for the main
 * and redundant link, OS and config pointers, VLAN setting, bus slave limit and the master
 * configuration.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_INITMASTERPARMS
    {

        public uint dwValPattern;

        public uint dwVersion;

        /// <summary>
        /// Raw unmanaged pointers, usable only in an unsafe context; nothing in this class keeps
        /// the memory they point at alive.
        /// </summary>
        public unsafe void* pvConfigParms;

        public LINK_DEV_PARAM oLinkParms;

        public unsafe _EC_T_OS_INIT_DESC* pOsParms;
        public uint dwReserved2;

        public bool bUseRedundancy;

        public LINK_DEV_PARAM oLinkParmsRed;

        public uint dwVlanConfig;
        public ushort wMaxBusSlaves;

        public ushort wReserved;

        public DN_EC_T_MASTER_CONFIG MasterConfig;
    }
}
