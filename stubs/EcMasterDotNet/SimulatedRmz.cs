// Stand-in for the native EtherCAT master library and the bus behind it: the hardware is
// simulated. This part of SimulatedSlave gives the simulated RMZ4 its slot objects: one record per
// slot for each RMZ class of the Dashboard's DeviceData catalogue (Objects.csv), at the class's
// CoE index plus 0x10 per slot. The subindex is the member id and every entry is 32 bits (a REAL
// as its float bits); entries no member names stay 0. Reads return what the slave holds and
// downloads change it.
using System;

namespace EcMasterDotNet
{
    internal partial class SimulatedSlave
    {
        /// <summary>
        /// number of slots (loops): the Dashboard takes an RMZ with firmware 1.x to have 48
        /// </summary>
        public const int RmzSlots = 48;

        /// <summary>base indexes of the RMZ classes 0xC0, 0xC1, 0xC2, 0xC3, 0xE0, 0xE1, 0xE2 and 0xC7</summary>
        public const ushort SlotInputsIndex = 0x2800;
        public const ushort SlotOutputsIndex = 0x3000;
        public const ushort SlotMappingIndex = 0x4000;
        public const ushort SlotSettingsIndex = 0x4800;
        public const ushort SlotStatusIndex = 0x6000;
        public const ushort SlotDigitalOutputsIndex = 0x7000;
        public const ushort LoopControlIndex = 0x8000;
        public const ushort RmzCommandsIndex = 0x5000;

        private static uint Real(float fValue)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(fValue), 0);
        }

        /// <summary>
        /// Slots 1 and 2 take their control input and heat output from points 1 and 2 of the
        /// controller at zone 1 over the backplane (bus 1); slot 1 also has its limit, current
        /// transformer and digital output mapped to point 1 there, and its digital input to point
        /// 2. The other slots are unmapped (bus 0).
        /// </summary>
        private void AddRmzSlots()
        {
            for (int n = 1; n <= RmzSlots; n++)
            {
                ushort wStep = (ushort)((n - 1) * ParamIndexStep);

                uint[] adwMapping = new uint[0x49];
                if (n <= 2)
                {
                    SetSlotMap(adwMapping, 0x12, 1, 1, (uint)n);    // control input
                    SetSlotMap(adwMapping, 0x15, 1, 1, (uint)n);    // heat digital output
                    adwMapping[0x49 - 1] = 1;                       // input source: analog in
                }
                if (n == 1)
                {
                    SetSlotMap(adwMapping, 0x1B, 1, 1, 1);          // limit input
                    SetSlotMap(adwMapping, 0x1E, 1, 1, 1);          // current transformer
                    SetSlotMap(adwMapping, 0x35, 1, 1, 2);          // digital input 2
                    SetSlotMap(adwMapping, 0x38, 1, 1, 1);          // digital output
                    adwMapping[0x31 - 1] = 1;                       // limit output
                }
                AddRecord((ushort)(SlotMappingIndex + wStep), true, adwMapping);

                uint[] adwInputs = new uint[0x44];
                adwInputs[0x14 - 1] = Real(70.0f + n);              // limit input
                adwInputs[0x16 - 1] = Real(20.0f + n);              // aux sensor input
                adwInputs[0x18 - 1] = Real(2.5f);                   // CT current
                adwInputs[0x44 - 1] = 1;                            // CT present
                AddRecord((ushort)(SlotInputsIndex + wStep), true, adwInputs);

                uint[] adwOutputs = new uint[0x14];
                AddRecord((ushort)(SlotOutputsIndex + wStep), true, adwOutputs);

                uint[] adwSettings = new uint[0x35];
                adwSettings[0x16 - 1] = Real(3.0f);                 // limit hysteresis
                adwSettings[0x17 - 1] = Real(500.0f);               // set point upper bound
                adwSettings[0x19 - 1] = 3;                          // heater function: high and low
                adwSettings[0x1A - 1] = Real(10.0f);                // high current trip
                adwSettings[0x1B - 1] = Real(0.5f);                 // low current trip
                adwSettings[0x1C - 1] = Real(50.0f);                // CT scale high
                adwSettings[0x1F - 1] = 1;                          // limit TC type: J
                adwSettings[0x23 - 1] = Real(20.0f);                // heat electrical high
                adwSettings[0x24 - 1] = Real(4.0f);                 // heat electrical low
                adwSettings[0x29 - 1] = Real(100.0f);               // aux analog scale high
                adwSettings[0x2B - 1] = Real(10.0f);                // aux electrical high
                adwSettings[0x33 - 1] = 1;                          // aux TC type: J
                adwSettings[0x34 - 1] = Real(100.0f);               // aux sensor scale high
                AddRecord((ushort)(SlotSettingsIndex + wStep), true, adwSettings);

                uint[] adwStatus = new uint[0x19];
                adwStatus[0x11 - 1] = Real(72.5f + n);              // control input
                adwStatus[0x13 - 1] = Real(25.0f);                  // heat output
                adwStatus[0x15 - 1] = Real(2.5f);                   // CT reading
                adwStatus[0x19 - 1] = 5;                            // digital inputs 0101
                AddRecord((ushort)(SlotStatusIndex + wStep), true, adwStatus);

                uint[] adwDigitalOutputs = new uint[0x14];
                adwDigitalOutputs[0x14 - 1] = 1;                    // output states
                AddRecord((ushort)(SlotDigitalOutputsIndex + wStep), true, adwDigitalOutputs);

                uint[] adwLoopControl = new uint[0x35];
                adwLoopControl[0x12 - 1] = 1;                       // control TC type: J
                adwLoopControl[0x18 - 1] = Real(1000.0f);           // scale high
                adwLoopControl[0x1A - 1] = Real(1.0f);              // cycle time
                adwLoopControl[0x34 - 1] = Real(500.0f);            // over temperature set point
                AddRecord((ushort)(LoopControlIndex + wStep), true, adwLoopControl);
            }
            AddRecord(RmzCommandsIndex, true, new uint[0x04]);
        }

        /// <summary>a slot's bus, zone and instance, three entries from the member id of its bus</summary>
        private static void SetSlotMap(uint[] adwMapping, int nBusMember, uint dwBus, uint dwZone, uint dwInstance)
        {
            adwMapping[nBusMember - 1] = dwBus;
            adwMapping[nBusMember] = dwZone;
            adwMapping[nBusMember + 1] = dwInstance;
        }
    }
}
