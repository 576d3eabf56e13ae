/*
 * Reports group detection results: result code, group count, present groups and a mask, plus a
 * mask array whose length is not set here.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_HC_DETECTALLGROUP_NTFY_DESC
    {
        public uint dwResultCode;

        public uint dwGroupCount;
        public uint dwGroupsPresent;
        public uint dwGroupMask;

        public uint[] adwGroupMask;
    }
}
