using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using ModbusProtocol;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// The Quad page's connections: Modbus TCP polling on DeviceSim's Modbus end (port 502 of
    /// 127.0.0.1, registers per the shipped ModbusTCP/ModbusTCP.csv).
    /// </summary>
    [Collection("DeviceSim")]
    public class QuadTests
    {
        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 150 && !done(); i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void AThirtyTwoBitRegisterPairReadsHighWordFirst()
        {
            OnLineDictionaryClass dictionary = new OnLineDictionaryClass();
            // Warnings (132/83) of zone 1, instance 1: a 32-bit member
            OnLineElementClass warnings = dictionary.GetEntryFromZCMI(1, 132, 83, 1);
            dictionary.InsertValue(warnings.ModbusRegister, 0x1234, 0x5678);
            Assert.Equal(0x12345678u, dictionary.GetUInt32ValueByRegister(1, warnings.ModbusRegister));
        }

        [Fact]
        public void APollWithAnOddRegisterCountTakesInItsLastRegister()
        {
            ModbusPollingClass polling = new ModbusPollingClass();
            polling.OnLineDictionary = new OnLineDictionaryClass();
            OnLineElementClass setPoint = polling.OnLineDictionary.GetEntryFromZCMI(1, 129, 34, 1);
            OnLineElementClass next = polling.OnLineDictionary.OnLineElements.First(e => e.ModbusRegister == setPoint.ModbusRegister + 2);
            try
            {
                polling.OpenNetwork("127.0.0.1");
                // the Quad page's float write, two registers with the low word first
                QuadClass quad = new QuadClass();
                quad.ModbusPolling = polling;
                quad.WriteFloat(new ModbusTransaction { Address = 1, StartRegister = setPoint.ModbusRegister, Type = "Write" }, 42.5f);
                polling.PollingTable.Clear();
                polling.PollingTable.Add(new ModbusPollingTableClass { UnitAddress = 1, StartingRegister = setPoint.ModbusRegister, NumberOfRegisters = 3, MsInterval = TimeSpan.FromMilliseconds(100), LastTick = DateTime.Now });
                polling.Start();
                WaitFor(() => next.BeenRead);
                WaitFor(() => polling.OnLineDictionary.GetFloatValueByRegister(1, setPoint.ModbusRegister) == 42.5f);
                Assert.Equal(42.5f, polling.OnLineDictionary.GetFloatValueByRegister(1, setPoint.ModbusRegister));
                Assert.True(next.BeenRead);
            }
            finally
            {
                polling.Terminate();
            }
        }

        [Fact]
        public void AWriteWhileModbusIsDisconnectedLeavesThePollingRunning()
        {
            ModbusPollingClass polling = new ModbusPollingClass();
            polling.OnLineDictionary = new OnLineDictionaryClass();
            try
            {
                // nothing answers Modbus TCP at this address
                polling.OpenNetwork("127.0.0.9");
                ModbusTransaction write = new ModbusTransaction { Address = 1, StartRegister = 118, NumberOfRegisters = 1, Type = "Write" };
                write.WriteData.Add(1);
                polling.QueueWrite(write);
                polling.Start();
                WaitFor(() => !polling.AnyWritesPending());
                Thread.Sleep(300);
                Assert.False(polling.AnyWritesPending());
                Thread thread = (Thread)typeof(ModbusPollingClass).GetField("PollingThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(polling);
                Assert.True(thread.IsAlive);
            }
            finally
            {
                polling.Terminate();
            }
        }
    }
}
