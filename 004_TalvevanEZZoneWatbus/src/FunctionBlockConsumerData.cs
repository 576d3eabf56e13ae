/*
 * Groups one function block instance's consumer connections; the constructor leaves Consumers
 * null, so callers must create the list before adding.
 */
using System.Collections.Generic;

namespace Talvevan.EZZone.Watbus
{
    public class FunctionBlockConsumerData
    {
        public int FunctionBlock;
        public int InstanceId;
        public List<ConsumerData> Consumers;

        public FunctionBlockConsumerData(int myFunctionBlock, int myInstance)
        {
            FunctionBlock = myFunctionBlock;
            InstanceId = myInstance;
        }
    }
}
