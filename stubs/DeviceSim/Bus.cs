// DeviceSim is a stand-in for a real temperature controller. This file is the simulated bus
// around the devices of its data file. A datagram is either a plain Watbus frame (Watbus over UDP:
// it reaches the first device, whatever its zone) or, from the serial link stand-in and 003's Enet
// link, 0x00, the bus address, then the frame. A controller answers on the bus at address 15 + its
// zone (the controller band of 003's Serial); the zone starts as the data file's zone line gives
// it and moves when ChangeZone writes class 0x11 member 1. A frame for an address where no device is, or
// for a device while it is resetting, gets an empty datagram back when it asks for a reply:
// nothing answered on the bus.
// The reset frame (0xEF with key 22 33 44 55) silences the device for a few seconds and starts
// it again with the data as the data file gives them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceSim
{
    public partial class Bus
    {
        private const byte cADDRESSED = 0x00;
        private const int cCONTROLLER_ADDRESS_BASE = 15;
        private const int cRESET_SILENCE_MS = 3000;
        private static readonly byte[] ResetKey = { 0x22, 0x33, 0x44, 0x55 };

        private List<string> dataPaths;
        private List<DeviceData> devices;
        private List<Responder> responders;
        private List<DateTime> silentUntil;

        public Bus(List<string> dataPaths)
        {
            this.dataPaths = dataPaths;
            devices = Load();
            responders = devices.Select(d => new Responder(d)).ToList();
            silentUntil = devices.Select(d => DateTime.MinValue).ToList();
        }

        private List<DeviceData> Load()
        {
            return dataPaths.SelectMany(p => DeviceData.LoadBus(p)).ToList();
        }

        /// <summary>
        /// Starts the device again with its data as the data file gives them.
        /// </summary>
        private void Start(int index)
        {
            devices[index] = Load()[index];
            responders[index] = new Responder(devices[index]);
        }

        /// <summary>
        /// Handles one datagram and returns the reply datagram, or null when none goes back.
        /// </summary>
        public byte[] Handle(byte[] datagram)
        {
            bool addressed = datagram.Length > 2 && datagram[0] == cADDRESSED;
            byte[] frame = addressed ? datagram.Skip(2).ToArray() : datagram;
            if (frame.Length < 2)
            {
                return null;
            }
            int index = addressed ? devices.FindIndex(d => datagram[1] == cCONTROLLER_ADDRESS_BASE + d.Zone) : 0;
            if (index < 0 || DateTime.Now < silentUntil[index])
            {
                return addressed && frame[0] == 1 ? new byte[0] : null;
            }
            DeviceData data = devices[index];
            if (frame[1] == 0xEF && frame.Skip(2).SequenceEqual(ResetKey))
            {
                Console.WriteLine("DeviceSim: reset, silent for " + cRESET_SILENCE_MS + " ms");
                silentUntil[index] = DateTime.Now.AddMilliseconds(cRESET_SILENCE_MS);
                Start(index);
                return null;
            }
            // ChangeZone: SetValue of class 0x11, member 1, instance 1 with an Unsigned8Bit zone
            if ((frame[1] & 0xEF) == 0x04 && frame.Length == 7 && frame[2] == 0x11 && frame[3] == 1 && frame[4] == 1 && frame[5] == 1)
            {
                if (frame[6] < 1 || cCONTROLLER_ADDRESS_BASE + frame[6] > 0xFF)
                {
                    return frame[0] == 1 ? new byte[] { 2, (byte)(frame[1] | 0x80), SimException.BadRequest } : null;
                }
                Console.WriteLine("DeviceSim: zone " + data.Zone + " -> " + frame[6]);
                data.Zone = frame[6];
                return frame[0] == 1 ? new byte[] { 2, frame[1], 0x11, 1, 1, 1, frame[6] } : null;
            }
            return responders[index].Handle(frame);
        }
    }
}
