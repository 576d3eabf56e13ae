/*
 * Plain record describing one parameter by bus, zone and byte-sized class, member and instance
 * ids, plus descriptive text.
 */
namespace Talvevan
{
    public class FileDataClass
    {
        public string InterfaceBus;
        public byte Zone;
        public byte ClassId;
        public byte MemberId;
        public byte Instance;
        public string ParameterName;
        public string ClassName;
        public string ModelNumber;
        public string DataType;
        public string LogPoint;
    }
}
