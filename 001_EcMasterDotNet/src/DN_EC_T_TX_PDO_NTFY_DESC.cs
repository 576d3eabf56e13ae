/*
 * Carries notified TxPDO data: address, number, length and bytes. wPhysAddr and wLen are declared
 * uint, and pbyData stays null until assigned.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_TX_PDO_NTFY_DESC
    {

        public uint wPhysAddr;

        public uint dwNumber;
        public uint wLen;
        public byte[] pbyData;
        public DN_EC_T_TX_PDO_NTFY_DESC()
        {
        }
    }
}
