// DeviceSim is a stand-in for a real temperature controller. This file is its bootloader: it
// answers the firmware frames that the Dashboard's flash loader sends (erase 0xEC, flash data
// 0xED, status and verify 0xEE, switch to boot 0xEA), keeps the written image in memory and checks
// it at verify.
//
// The image starts at the lowest address written since the erase; its first six bytes are the
// image checksum (16 bits) and the image's last address (32 bits), both little-endian, as in the
// header of the flash loader's files. Verify passes when every byte from the start to that last
// address was written and the 16-bit sum of the bytes after those six equals the checksum.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceSim
{
    public static class Bootloader
    {
        private const byte cIDLE = 0;
        private const byte cERASING_APPLICATION = 4;
        private const byte cERASING_COMPLETE = 5;
        private const byte cPROGRAMMING_APPLICATION = 6;
        private const byte cVERIFYING = 7;
        private const byte cCOMPLETED_OK = 8;
        private const byte cFAILURE = 9;

        /// <summary>
        /// How long an erase and a verify take, so status polls see them running.
        /// </summary>
        private static readonly TimeSpan Duration = TimeSpan.FromMilliseconds(300);
        private static readonly byte[] VerifyKey = { 0x12, 0x34, 0x56, 0x78 };

        private static SortedDictionary<uint, byte> image = new SortedDictionary<uint, byte>();
        private static byte status = cIDLE;
        private static byte result;
        private static DateTime busyUntil;

        /// <summary>
        /// Adds the reply to a bootloader frame and returns true, or returns false for other
        /// function codes.
        /// </summary>
        public static bool Handle(byte[] frame, List<byte> reply)
        {
            switch (frame[1])
            {
                case 0xEA:
                    status = result = cIDLE; // the device restarts into its bootloader; no reply
                    return true;
                case 0xEC:
                    image.Clear();
                    Start(cERASING_APPLICATION, cERASING_COMPLETE);
                    break;
                case 0xED:
                    Write(frame, reply);
                    return true;
                case 0xEE:
                    if (frame.Length >= 6 && frame.Skip(2).Take(4).SequenceEqual(VerifyKey))
                    {
                        Start(cVERIFYING, Verify());
                    }
                    break;
                default:
                    return false;
            }
            if (status != result && DateTime.Now >= busyUntil)
            {
                status = result;
            }
            reply.Add(status);
            return true;
        }

        private static void Start(byte running, byte outcome)
        {
            status = running;
            result = outcome;
            busyUntil = DateTime.Now + Duration;
        }

        /// <summary>
        /// Request: address (32 bits) and length (16 bits), big-endian, then the data. Reply: the
        /// address.
        /// </summary>
        private static void Write(byte[] frame, List<byte> reply)
        {
            uint address = (uint)(frame[2] << 24 | frame[3] << 16 | frame[4] << 8 | frame[5]);
            int length = frame[6] << 8 | frame[7];
            if (frame.Length != 8 + length)
            {
                throw new SimException(SimException.BadRequest, "flash data length " + length);
            }
            for (int i = 0; i < length; i++)
            {
                image[address + (uint)i] = frame[8 + i];
            }
            status = result = cPROGRAMMING_APPLICATION;
            reply.AddRange(frame.Skip(2).Take(4));
        }

        private static byte Verify()
        {
            if (image.Count < 6)
            {
                return cFAILURE;
            }
            uint start = image.Keys.First();
            int checksum = image[start] | image[start + 1] << 8;
            uint end = image[start + 2] | (uint)image[start + 3] << 8 | (uint)image[start + 4] << 16 | (uint)image[start + 5] << 24;
            int sum = 0;
            for (uint address = start; address <= end; address++)
            {
                byte value;
                if (!image.TryGetValue(address, out value))
                {
                    return cFAILURE; // incomplete image
                }
                if (address >= start + 6)
                {
                    sum += value;
                }
            }
            return (ushort)sum == checksum ? cCOMPLETED_OK : cFAILURE;
        }
    }
}
