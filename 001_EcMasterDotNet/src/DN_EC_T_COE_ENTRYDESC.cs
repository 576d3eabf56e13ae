/*
 * Describes one CoE object entry by 16-bit index and 8-bit subindex, with data type, bit length,
 * access byte, mapping and usage flags, unit type and name. Flags default to false and the name to
 * null.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_COE_ENTRYDESC
    {

        public ushort wObIndex;
        public byte byObSubIndex;

        public byte byValueInfo;

        public ushort wDataType;

        public ushort wBitLen;

        public byte byObAccess;

        public bool bRxPdoMapping;

        public bool bTxPdoMapping;

        public bool bObCanBeUsedForBackup;

        public bool bObCanBeUsedForSettings;

        public uint dwUnitType;

        public string szObName;
    }
}
