/*
 * Groups chart items by device so that each device's parameters can be polled together. AddPoint
 * puts an item's member data into a group for its device that still has room, and opens a new
 * group when none has. PrepareList then rebuilds each group's request list from its member data,
 * one class, member and instance triple per entry, skipping null entries. Points added after
 * PrepareList has run are not requested until it runs again.
 */
using System;
using System.Collections.Generic;
using Talvevan.EZZone.Watbus;

namespace Talvevan
{
    // Keep out the list of parameters to be polled, orgnized by device

    public class PollingGroupClass
    {
        public DeviceClass Device;
        public List<MemberDataClass> MemberDataList = new List<MemberDataClass>();
        public List<Cmi> RequestList = new List<Cmi>();
    }

    public class PollingClass
    {
        public List<PollingGroupClass> PollingGroupList = new List<PollingGroupClass>();

        // find the device in the list, null is there is none
        private PollingGroupClass FindDevice(DeviceClass Dev)
        {
            // Devices are matched by reference, not by Equals, and only groups below MaxGroupSize
            // qualify, so a busy device is split: 85 points give groups of 40, 40 and 5.
            return PollingGroupList.Find(C => ((object)C.Device == (object)Dev) && (C.MemberDataList.Count < MaxGroupSize));
        }

        // Add a new device to the list
        private PollingGroupClass AddPollingGroup(DeviceClass Dev)
        {
            PollingGroupClass Device = new PollingGroupClass();
            Device.Device = Dev;
            PollingGroupList.Add(Device);
            return Device;
        }

        // Add a chart line to the proper device
        public void AddPoint(ChartItemClass Item)
        {
            PollingGroupClass DeviceForPoint = FindDevice(Item.Device);
            if (DeviceForPoint == null)
            {
                DeviceForPoint = AddPollingGroup(Item.Device);
            }
            DeviceForPoint.MemberDataList.Add(Item.MemberData);
        }

        int MaxGroupSize = 40;

        public void PrepareList()
        {
            foreach (PollingGroupClass Group in PollingGroupList)
            {
                // Cleared first so that repeated calls rebuild the list instead of appending
                // duplicates.
                Group.RequestList.Clear();
                foreach (MemberDataClass MemberData in Group.MemberDataList)
                {
                    if (MemberData == null)
                        continue;
                    Cmi Cmi = new Cmi();
                    Cmi.ClassId = MemberData.ClassId;
                    Cmi.MemberId = MemberData.MemberId;
                    Cmi.InstanceId = MemberData.Instance;
                    Group.RequestList.Add(Cmi);
                }
            }
        }

    }
}
