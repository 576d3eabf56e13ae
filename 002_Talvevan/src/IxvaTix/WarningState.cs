/*
 * Names five byte codes from 0 to 4 for warning states, with None as 0.
 */
using System;

namespace Talvevan.IxvaTix
{
    public static class WarningState
    {
        public const Byte None = 0;
        public const Byte RecentlyHigh = 1;
        public const Byte RecentlyLow = 2;
        public const Byte High = 3;
        public const Byte Low = 4;
    }
}//namespace IxvaTix
