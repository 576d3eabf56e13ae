/*
 * Holds the settings that SetupPageMgr reads from and writes to Settings.txt and edits through its
 * grid; the class only stores values.
 */
using System;
using System.Collections.Generic;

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
        public UInt16 LoggingInterval;
        public bool ParameterAutosave;

        public bool EnableTftps;

        public UInt16 SerialTimeout;
        public string PedDataLogs;
        public string Location;
        public List<string> ListOfLocations;


        /// <summary>
        /// Location and ListOfLocations start non-null so callers can read Location.Length and
        /// append to the list; the other strings stay null until loaded.
        /// </summary>
        public PortSettingsClass()
        {
            Location = string.Empty;
            ListOfLocations = new List<string>();
        }
    }
}
