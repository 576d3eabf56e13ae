/*
 * Notice payload naming only the affected slave through a DN_EC_T_SLAVE_PROP.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_EEPROM_CHECKSUM_ERROR_DESC
    {
        public DN_EC_T_SLAVE_PROP SlaveProp;
    }
}
