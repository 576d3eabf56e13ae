/*
 * Holds an index distance, a maximum module count, and general configuration and info words.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJF000
    {

        public ushort wSubIndex0;

        public ushort wIndexDistance;

        public ushort wMaxModuleCnt;

        public uint dwGeneralCfg;

        public uint dwGeneralInfo;
    }
}
