/*
 * Describes one CoE object: index, data type, object code and category, highest subindex, and a
 * name kept apart from its length field.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_COE_OBDESC
    {

        public ushort wObIndex;

        public ushort wDataType;

        public byte byObjCode;

        public byte byObjCategory;

        public byte byMaxNumSubIndex;

        public ushort wObNameLen;

        public string pchObName;
    }
}
