/*
 * Holds a device's identity, location and communication counters. The empty constructor leaves
 * them to be filled in later. The second copies a Watbus event's fields, derives the bus address
 * and firmware string, and resets the counters.
 */
using System;
using Talvevan.EZZone.Watbus;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// This class is the same as WatbusEventArgs (1.6.0.0)
    /// but is adapted be easier to use in this application.
    /// Various pieces are needed for routing
    /// as well as Transactioning information.
    /// </summary>
    public class DeviceInfoClass
    {
        public string ModelNumber = "";
        public string SerialNumber = "";
        public string Mode;
        public byte Zone;
        public byte WatbusAddress;
        public byte Loops;
        public byte OpticalInputs;
        public string CommPort;
        public string Name;
        public string FirmwareVersion;
        public string EtherCATAddress;
        public string EthLocation = "";
        public string USBLocation = "";
        public string Location;
        public string HardwareIdString;
        public int HardwareId;
        //Statistics
        public int IPRetryCount;
        public int SentMetric;
        public int ResponseMetric;
        public int LastResponseMetric;
        public int PingCount;
        public int LastPingCount;

        public DeviceInfoClass() { }

        public DeviceInfoClass(WatbusEventArgs WatbusDevice)
        {
            // The bus address is the zone plus an offset that depends on the device's role: zone 2
            // gives 17 for a master and 5 for a slave. Any other type throws before a field is
            // set.
            switch (WatbusDevice.deviceType)
            {
                case DeviceType.Master:
                    WatbusAddress = (byte)(WatbusDevice.zone + 15);
                    break;
                case DeviceType.Slave:
                    WatbusAddress = (byte)(WatbusDevice.zone + 3);
                    break;
                default:
                    throw new NotImplementedException(String.Format("Device type {0} not implemented", WatbusDevice.deviceType));
            }


            ModelNumber = WatbusDevice.partNumber;
            SerialNumber = WatbusDevice.serialNumber.ToString();
            Name = WatbusDevice.name;
            // Joins the three version numbers with dots, so release 1, prototype 2 and build 30
            // give 1.2.30.
            FirmwareVersion = String.Format("{0}.{1}.{2}",
                WatbusDevice.releaseVersion,
                WatbusDevice.prototypeVersion,
                WatbusDevice.buildNumber);

            //Read the Location
            Zone = (byte)(WatbusDevice.zone);
            HardwareId = WatbusDevice.hardwareId;
            HardwareIdString = HardwareId.ToString();
            // Mode is set to OnLine only by this constructor; the empty one leaves it null.
            Mode = "OnLine";

            //Socket and Status Initializations
            USBLocation = "";
            EthLocation = "";
            IPRetryCount = 0;
            SentMetric = 0;
            ResponseMetric = 0;
            LastResponseMetric = 0;
            PingCount = 0;
            // LastPingCount starts at 999, unlike the other counters, which start at 0.
            LastPingCount = 999;
        }
    }
}
