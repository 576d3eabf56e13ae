/*
 * Pairs one Watbus interface with a list of locations; both fields start null.
 */
using System.Collections.Generic;
using Talvevan.EZZone.Watbus.Connection;

namespace Talvevan
{
    public class NetworkClass
    {
        public WatbusInterface Interface;
        public List<WatbusLocation> Locations;

    }
}
