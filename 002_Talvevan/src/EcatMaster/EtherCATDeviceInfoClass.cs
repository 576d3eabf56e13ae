/*
 * Holds one EtherCAT slave's fixed and auto-increment addresses, identity, revision, name, and
 * master object.
 */
using System;
using EcMasterDotNet;

namespace EcatMaster
{
    public class EtherCATDeviceInfoClass
    {
       
        public UInt16 FixedAddress;
        public UInt16 AutoIncAddress;
        public UInt32 SlaveId;
        public UInt32 EsiRevision;    
        public string DeviceName;
        public WatloweCatMasterClass MyEtherCatMaster; 
    }
}
