/*
 * Identifies a slave by station address, auto-increment address and name; many notice records here
 * embed it.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_SLAVE_PROP
    {

        public ushort wStationAddress;

        public ushort wAutoIncAddr;

        public string achName;
    }
}
