/*
 * Holds the identity data for one EtherCAT slave: its fixed and auto-increment addresses, the
 * slave id and ESI revision from the device description, a device name, and a reference to a
 * WatloweCatMasterClass instance. The class has no behaviour of its own.
 */
using System.Linq;
using System.Windows.Forms;
using EcMasterDotNet;
using Talvevan;
using Talvevan.Utility;
using TalvevanCommsAdvisor.EcatSharedResource;

namespace EcatMaster

{
    public class EtherCATDeviceInfoClass
    {
        public ushort FixedAddress;             //ETHERCAT_FixedAddress
        public ushort AutoIncAddress;           //ETHERCAT_AutoIncrementAddress

        // From DeviceEmulation Descriptiom 
        public uint SlaveId;                    //ETHERCAT_SLAVE_ID
        public uint EsiRevision;                //ETHERCAT_ESI_REVISION

        // Data from PHY
        public string DeviceName; 

        public WatloweCatMasterClass MyEtherCatMaster;
    }



    
}
