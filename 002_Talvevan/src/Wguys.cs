using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Collections.Generic;

using Talvevan.EZZone.Watbus.Connection;


namespace Talvevan {
    /// <summary>
    /// Pairs one Watbus interface with its list of locations.
    /// </summary>
    public class NetworkClass {
        public WatbusInterface Interface;
        public List<WatbusLocation> Locations;

    }


    //-------------------------------------------------
    //---Class to hold Watbus Ethernet Gateway Data----
    public class WatbusEtherNode {
        public string Address;
        public string Name;    // a Description set on DeviceView page for user
    }

}
