/*
 * Holds what discovery learns about a device, its classes, their instances and their members.
 * ClassInfoClass describes a class and whether its instance and member lists have been requested,
 * ClassDataClass is one instance of a class with its members, and MemberDataClass holds one
 * member's value and metadata. These objects are linked to each other and to tree nodes through
 * reference fields.
 */
using CommonTools;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Talvevan.EZZone.Watbus;

namespace Talvevan
{
    public class DeviceInfoClass
    {
        public string Mode;
        public byte Zone;
        public String ModelNumber = "";
        public String SerialNumber = "";
        public byte WatbusAddress;
        public byte Loops;
        public byte OpticalInputs;
        public string CommPort;
        public string Name;
        public string FirmwareVersion;
        public string EtherCATAddress;
        public String EthLocation = "";
        public String USBLocation = "";
        public String Location;
        public string HardwareIdString;
        public int HardwareId;

        //--[Performance Analysis]-------------------------------------------------
        public int IPRetryCount;
        public int SentMetric;
        public int ResponseMetric;
        public int LastResponseMetric;
        public int PingCount;
        public int LastPingCount;

        public DeviceInfoClass()
        {
        }
        /// <summary>
        /// Only Controller and RUI devices are supported; any other type throws
        /// NotImplementedException.
        /// </summary>
        public DeviceInfoClass(WatbusEventArgs WatbusDevice)
        {

            // Set watpus address from type and zone
            switch (WatbusDevice.deviceType)
            {
                case EZZone.Watbus.DeviceType.Controller:
                    // A controller's address is its zone plus 15, so zone 1 gives 16; the byte
                    // cast wraps any result above 255.
                    WatbusAddress = (byte)((byte)WatbusDevice.zone + 0xf);
                    break;
                case EZZone.Watbus.DeviceType.RUI:
                    // An RUI uses zone plus 3, so zone 1 gives 4.
                    WatbusAddress = (byte)((byte)WatbusDevice.zone + 0x3);
                    break;
                default:
                    throw new NotImplementedException(
                        String.Format("Device type {0} not implemented",
                        WatbusDevice.deviceType));
            }

            ModelNumber = WatbusDevice.partNumber;
            SerialNumber = WatbusDevice.serialNumber.ToString();
            Name = WatbusDevice.name;

            FirmwareVersion = string.Format("{0}.{1}.{2}", WatbusDevice.releaseVersion, WatbusDevice.prototypeVersion, WatbusDevice.buildNumber);
            Zone = (byte)WatbusDevice.zone;
            HardwareId = WatbusDevice.hardwareId;
            HardwareIdString = HardwareId.ToString();

            // The response and ping counters start at zero, but LastPingCount starts at 999.
            Mode = "OnLine";
            USBLocation = "";
            EthLocation = "";

            IPRetryCount = 0;
            SentMetric = 0;
            ResponseMetric = 0;
            LastResponseMetric = 0;
            PingCount = 0;
            LastPingCount = 999;
        }
    }
    public class ClassInfoClass
    {
        public byte ClassId;
        public String Name;
        public int DisplayLevel;
        
        //--[Ether CAT]-----------------
        public UInt16 CoeBaseIndex;
        public byte CoeOffset;
        //--[End EtherCAT]--------

        public Boolean InstancesRequested;
        public Boolean MembersRequested;
        public CheckState FilterShow;
        /// <summary>
        /// Stays null until instances are requested; GetMemberDetails sends requests only for
        /// classes whose list is null and that are not yet marked requested.
        /// </summary>
        public List<byte> InstanceList;
        public List<byte> MemberList;
        public List<ClassDataClass> ClassData;
        public Node TreeNode;

        public ClassInfoClass()
        {
            InstancesRequested = false;
            MembersRequested = false;
            // New classes start checked, so they are shown by default.
            FilterShow = CheckState.Checked;
            ClassData = new List<ClassDataClass>();
        }
    }
    public class ClassDataClass
    {
        public byte ClassId;
        public byte Instance;
        public String Name;
        public String NameWithoutInstance;
        public UInt16 CoeIndex;
        public List<MemberDataClass> MemberData;
        public ClassInfoClass MyInfo;
        public Node TreeNode;
        public ClassInfoClass ParentClass;

        public ClassDataClass()
        {
            MemberData = new List<MemberDataClass>();
        }
        /// <summary>
        /// Returns the first member with this id, or null when there is none.
        /// </summary>
        public MemberDataClass FindMember(byte MemberId)
        {
            MemberDataClass Member = MemberData.Find(M => M.MemberId == MemberId);
            return Member;
        }
    }
    public class EnumPairClass
    {
        public int Value;
        public string Text;
        public EnumPairClass()
        { }
    }
    public class MemberDataClass
    {
        public ComplexValue Value = new ComplexValue();
        public byte ClassId;
        public byte MemberId;
        public byte Instance;
        public String Name;
        public String NameWithInstance;
        public String Access;
        public string DataType;
        public String ClassName;
        public Dictionary<UInt16, String> EnumList;
        public String EnumListString;
        public Boolean Saveable;
        public int DisplayLevel;
        public String StatusString;
        public Node TreeNode;
        public ClassDataClass ParentClassInstance;
        public DeviceClass Device;
        public bool Valid;

        public MemberDataClass()
        {
            EnumList = new Dictionary<UInt16, string>();
            // Members start valid, so a member needs an explicit change to be treated as invalid.
            Valid = true;
        }
        /// <summary>
        /// Text is converted through ComplexValue together with this member's class and member ids,
        /// since the conversion depends on which member is being set.
        /// </summary>
        public void LoadViaTextValue(String NewValue)
        {
            Value.LoadViaTextValue(ClassId, MemberId, NewValue);
        }
    }
}
