/*
 * Holds one 32-bit flag constant that sets only the lowest bit.
 */
using System;

namespace Talvevan.IxvaTix
{
    public static class WarningBit
    {
        public const UInt32 ZoneToZone = 0x0001;
    }
}
