/*
 * Generic link device settings: validation pattern, version, driver name, link mode, a send-frame
 * flag and driver-specific parameters typed as object. The constructor sets nothing, so
 * pDrvSpecificParam starts null, and readers must cast it to the type its driver expects.
 */
namespace EcMasterDotNet
{
    public class LINK_DEV_PARAM
    {

        public uint dwValidationPattern;

        public uint dwDevParamVersion;

        public string szDriverIdent;

        public ELinkMode eLinkMode;

        public bool bForceAllocSendFrame;
        public object pDrvSpecificParam;

        public LINK_DEV_PARAM()
        {
        }
    }
}
