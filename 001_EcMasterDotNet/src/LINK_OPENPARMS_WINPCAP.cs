/*
 * WinPcap link settings: IP address bytes, link mode and adapter id string, all left unset by the
 * constructor.
 */
namespace EcMasterDotNet
{
    public class LINK_OPENPARMS_WINPCAP
    {

        public byte[] abyIpAddr;
        public ELinkMode eLinkMode;
        public string szAdapterId;
        public LINK_OPENPARMS_WINPCAP()
        {
        }
    }
}
