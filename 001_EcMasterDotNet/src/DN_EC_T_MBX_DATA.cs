/*
 * Holds one field per mailbox response kind (CoE, SoE and AoE records) plus a FoE byte count.
 * Every reference starts null, so readers must check a field before using it.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_MBX_DATA
    {

        public DN_EC_T_COE_ODLIST CoE_ODList;

        public DN_EC_T_COE_OBDESC CoE_ObDesc;

        public DN_EC_T_COE_ENTRYDESC CoE_EntryDesc;

        public DN_EC_T_COE_EMERGENCY CoE_Emergency;

        public DN_EC_T_SOE_NOTIFICATION SoE_Notification;

        public DN_EC_T_SOE_EMERGENCY SoE_Emergency;

        public DN_EC_T_AOE_CMD_RESPONSE AoE_Response;

        public uint dwFoETransferredBytes;
    }
}
