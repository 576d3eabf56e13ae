/*
 * Records one consumer connection: its id, plus the enum, instance and zone of its source, as
 * FunctionBlockConsumerData lists them.
 */
namespace Talvevan.EZZone.Watbus
{
    public class ConsumerData
    {
        public int ConsumerId;
        public int SourceEnum;
        public int SourceInstance;
        public int SourceZone;

        public ConsumerData(int myId, int myEnum, int myInstance, int myZone)
        {
            ConsumerId = myId;
            SourceEnum = myEnum;
            SourceInstance = myInstance;
            SourceZone = myZone;
        }
    }
}
