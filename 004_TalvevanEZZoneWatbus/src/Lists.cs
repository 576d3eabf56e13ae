namespace Talvevan.EZZone.Watbus
{
    /// <summary>
    /// A generic list record class
    /// </summary>
    public class ListRecord
    {
        /// <summary>
        /// Each subclass returns a fixed label, so ToString cannot tell apart two records of the
        /// same kind.
        /// </summary>
        public override string ToString()
        {
            return ("Generic record");
        }
    }


    /// <summary>
    /// A list error record class
    /// </summary>
    public class ErrorListRecord : ListRecord
    {
        /// <summary>
        /// Holds only ids; message text is looked up elsewhere.
        /// </summary>
        public int MessageId { get; set; }
        public int InstanceId { get; set; }
        public override string ToString()
        {
            return ("Error record");
        }
    }


    /// <summary>
    /// A list modbus record class
    /// </summary>
    public class ModbusListRecord : ListRecord
    {
        /// <summary>
        /// Base and Size are kept as the raw numbers from the list, with no range checks.
        /// </summary>
        public int ClassId { get; set; }
        public int Base { get; set; }
        public int Size { get; set; }
        public override string ToString()
        {
            return ("Modbus record");
        }
    }


    /// <summary>
    /// A list ControlLogix IP record class
    /// </summary>
    public class CipListRecord : ListRecord
    {
        /// <summary>
        /// Matches eLIST_ID_CIP, the list with id 0x05.
        /// </summary>
        public int ClassId { get; set; }
        public int Instances { get; set; }
        public int Revision { get; set; }
        public override string ToString()
        {
            return ("CIP record");
        }
    }


    /// <summary>
    /// A list canopen record class
    /// </summary>
    public class CanOpenListRecord : ListRecord
    {
        /// <summary>
        /// Matches eLIST_ID_CANOPEN; eLIST_ID_PROFIBUS has no record subclass here.
        /// </summary>
        public int ClassId { get; set; }
        public int Instances { get; set; }
        public int SubIndex { get; set; }
        public override string ToString()
        {
            return ("CANopen record");
        }
    }
}
