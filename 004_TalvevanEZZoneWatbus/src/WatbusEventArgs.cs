/*
 * Event data for a Watbus device seen on a bus: how and where it is connected, its type and zone,
 * its version and identity numbers, and descriptive text. Because the class extends
 * CancelEventArgs, a handler can set Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Talvevan.EZZone.Watbus
{
    /// <summary>
    /// Encapsulates information for new Watbus members.
    /// </summary>
    public class WatbusEventArgs : CancelEventArgs
    {
        public InterfaceType busInterfaceType { get; set; }
        public string busLocation { get; set; }
        public DeviceType deviceType { get; set; }
        public int zone { get; set; }
        public int releaseVersion { get; set; }
        public int prototypeVersion { get; set; }
        public int buildNumber { get; set; }
        public int hardwareId { get; set; }
        public int firmwareId { get; set; }
        public int serialNumber { get; set; }
        public int dateCode { get; set; }
        public bool deviceOK { get; set; }

        public string partNumber { get; set; }
        public string revision { get; set; }
        public string name { get; set; }
        public string message { get; set; }
        public bool IsRoot { get; set; }

        public List<int> ListOfFunctions;
        public List<int> ListOfClasses;

        public override bool Equals(object obj)
        { 
            WatbusEventArgs temp = obj as WatbusEventArgs;
            if(temp != null)
            {
                // Two records describe the same device when their hardware id and serial number
                // match, even if other fields differ.
                if (temp.hardwareId == this.hardwareId &&
                    temp.serialNumber == this.serialNumber)
                {
                    return true;
                }
            }
            // Otherwise equality falls back to the base comparison, which for these bases is
            // reference equality.
            return base.Equals(obj);
        }

        public override string ToString()
        {
            // For example, zone 2 with part number P1 and revision B gives "2: P1 (B)".
            return string.Format("{0}: {1} ({2})", zone, partNumber, revision);
        }
    }
}
