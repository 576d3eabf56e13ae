/*
 * Holds three unsigned 32-bit values for an AoE command: an error code, a command result and a
 * reserved word.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_AOE_CMD_RESPONSE
    {

        public uint dwErrorCode;

        public uint dwCmdResult;
        public uint dwRsvd;
    }
}
