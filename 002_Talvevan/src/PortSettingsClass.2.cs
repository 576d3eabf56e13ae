/*
 * Holds the connection choices (serial, USB, EtherCAT with an ENI file path, Ethernet), the config
 * and log folder paths, a logging interval, autosave and EnableTftps flags, and a serial timeout,
 * as plain public fields with no behaviour.
 */
using System.Windows.Forms;
using EcMasterDotNet;
using System.Xml.Serialization;

namespace Talvevan
{
    public class PortSettingsClass
    {
        public bool UseSerial;
        public string SerialPort;
        public bool UseUSB;
        public string USBPort;
        public bool UseEtherCAT;
        public string EtherCATPort;
        public string EtherCatEniFile;
        public bool UseEthernet;
        public string EthernetPort;
        public string ConfigFiles;
        public string LogFiles;
        public ushort LoggingInterval;
        public bool ParameterAutosave;
        public bool EnableTftps;
        public ushort SerialTimeout;
    }
}
