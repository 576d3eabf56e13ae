/*
 * Orders devices by ascending DeviceInfo.Zone, for any API that takes an IComparer of DeviceClass,
 * such as list sorting.
 */
using System.Collections.Generic;

namespace Talvevan
{
    class ZoneComparer : IComparer<DeviceClass>
    {
        public int Compare(DeviceClass Dev1, DeviceClass Dev2)
        {
            // A null on either side counts as equal instead of throwing.
            if (Dev1 == null || Dev2 == null)
            {
                return 0;
            }
            // Zone 3 against Zone 1 returns 1, so the first device sorts after the second.
            if (Dev1.DeviceInfo.Zone > Dev2.DeviceInfo.Zone)
            {
                return 1;
            }
            if (Dev1.DeviceInfo.Zone < Dev2.DeviceInfo.Zone)
            {
                return -1;
            }
            return 0;
        }

    }
}
