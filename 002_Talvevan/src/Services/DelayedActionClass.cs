/*
 * Bundles an action string, a ClassDataClass reference and two UInt32 values; Action starts empty,
 * not null.
 */
using System;

namespace Talvevan.Services
{
    class DelayedActionClass
    {
        public String Action;
        public ClassDataClass ClassInstance;
        public UInt32 Data;
        public UInt32 Count;

        public DelayedActionClass()
        {
            Action = "";
        }

    }
};
