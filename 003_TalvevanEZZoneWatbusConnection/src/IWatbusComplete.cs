/*
 * Declares the operations a LabVIEW-style caller drives one step at a time: version and discovery
 * queries, single-member reads and writes, whole-class reads and writes, multi-member reads and
 * writes, list reads, custom defaults and file writes. Every method returns void and hands its
 * outcome to a response delegate passed as an argument, so results never come back as return
 * values. Most operations come as a pair of overloads that differ only by a trailing int UniqueId.
 * The last four methods exist only in the form that takes UniqueId.
 */
using System;
using System.Collections.Generic;

namespace Talvevan.EZZone.Watbus.Connection
{
  /// <summary>
  /// This was added for the Tvi2WatBusDLL and WatBasWatBusDLL for support of 
  /// LabVIEW type interfaces where you have to completely follow the rules for acknowledgement,
  /// error handling and retrying in the LabVIEW script rather than having it handled
  /// for you on the C#/Visual Basic side of things.
  /// </summary>
  /// <remarks>
  /// This should be implemented synchronously.
  /// </remarks>
  public interface IWatbusComplete
  {
    /// <summary>
    /// Version also takes a byte of Options. Its pair differs only by the trailing UniqueId, and
    /// each pair below follows the same pattern.
    /// </summary>
    void Version(DeviceType Type, Int32 ZoneId, byte Options, VersionResponse Response);
    void Version(DeviceType Type, Int32 ZoneId, byte Options, VersionResponse Response, int UniqueId);
    
    /// <summary>
    /// Discovery goes from functions and classes down to the instances and members of one ClassId,
    /// plus a class name lookup. Each result comes back through its own response delegate type.
    /// </summary>
    void DiscoverFunctions(DeviceType Type, Int32 ZoneId, DiscoverFunctionsResponse Response);
    void DiscoverFunctions(DeviceType Type, Int32 ZoneId, DiscoverFunctionsResponse Response, int UniqueId);

    void DiscoverClasses(DeviceType Type, Int32 ZoneId, DeviceClassesResponse Response);
    void DiscoverClasses(DeviceType Type, Int32 ZoneId, DeviceClassesResponse Response, int UniqueId);

    void DiscoverInstances(DeviceType Type, Int32 ZoneId, Int32 ClassId, ClassInstanceResponse Response);
    void DiscoverInstances(DeviceType Type, Int32 ZoneId, Int32 ClassId, ClassInstanceResponse Response, int UniqueId);

    void DiscoverMembers(DeviceType Type, Int32 ZoneId, Int32 ClassId, ClassMembersResponse Response);
    void DiscoverMembers(DeviceType Type, Int32 ZoneId, Int32 ClassId, ClassMembersResponse Response, int UniqueId);

    void DiscoverName(DeviceType Type, Int32 ZoneId, Int32 ClassId, ClassNameResponse Response);
    void DiscoverName(DeviceType Type, Int32 ZoneId, Int32 ClassId, ClassNameResponse Response, int UniqueId);

    /// <summary>
    /// DiscoverAttribute narrows to a single class/instance/member and one AttributeId. The
    /// discovery calls above stop at class level.
    /// </summary>
    void DiscoverAttribute(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, AttributeId Attribute, DiscoverAttributeResponse Response);
    void DiscoverAttribute(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, AttributeId Attribute, DiscoverAttributeResponse Response, int UniqueId);
    
    /// <summary>
    /// The two GetValue pairs have the same leading parameters and differ only in the response
    /// delegate type: GetSetValueResponse here and GetAllAttributesResponse in the next pair.
    /// </summary>
    void GetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    void GetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId);

    void GetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, eTemperatureUnits TemperatureUnits, GetAllAttributesResponse Response);
    void GetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, eTemperatureUnits TemperatureUnits, GetAllAttributesResponse Response, int UniqueId);

    /// <summary>
    /// The SetValue overloads differ by value type. Only the long form and the List&lt;Int32&gt;
    /// form take an explicit DataRepresentation; the float, string and Cmi forms take none. Every
    /// form reports through GetSetValueResponse, the same delegate as the first GetValue pair.
    /// </summary>
    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, DataRepresentation Representation, long Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, DataRepresentation Representation, long Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId);

    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, float Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, float Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId);

    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, string Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, string Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId);

    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, Cmi Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, Cmi Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId);

    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, DataRepresentation Representation, List<Int32> Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    void SetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, DataRepresentation Representation, List<Int32> Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId);

    /// <summary>
    /// GetClass and SetClass address a whole class instance, and both report through
    /// GetAllValueResponse.
    /// </summary>
    void GetClass(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response);
    void GetClass(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response, int UniqueId);

    /// <summary>
    /// SetRandomValues writes a list of WatbusAttributes. Unlike SetClass, it takes no ClassId or
    /// InstanceId to tie the members together.
    /// </summary>
    void SetRandomValues(DeviceType Type, Int32 ZoneId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, SetRandomValuesResponse Response);
    void SetRandomValues(DeviceType Type, Int32 ZoneId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, SetRandomValuesResponse Response, int UniqueId);

    /// <summary>
    /// SetClass takes the members to write as a list of WatbusAttributes under one ClassId and
    /// InstanceId.
    /// </summary>
    void SetClass(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response);
    void SetClass(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response, int UniqueId);

    /// <summary>
    /// GetRandomAttributes takes a list of Cmi addresses and a separate list of AttributeId values
    /// to read. It reports every result through one GetMultipleAttributesResponse.
    /// </summary>
    void GetRandomAttributes(DeviceType Type, Int32 ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits, GetMultipleAttributesResponse Response);
    void GetRandomAttributes(DeviceType Type, Int32 ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits, GetMultipleAttributesResponse Response, int UniqueId);

    /// <summary>
    /// GetList picks what to read by an eListId rather than by class, instance or member.
    /// </summary>
    void GetList(DeviceType Type, Int32 ZoneId, eListId ListId, GetListResponse Response, int UniqueId);

    /// <summary>
    /// Erasing and writing custom defaults both report through WriteFileResponse, the same delegate
    /// WriteFile uses.
    /// </summary>
    void EraseCustomDefaults(DeviceType Type, Int32 ZoneId, WriteFileResponse Response, int UniqueId);
    void WriteCustomDefaults(DeviceType Type, Int32 ZoneId, List<WatbusAttributes> Members, WriteFileResponse Response, int UniqueId);
    /// <summary>
    /// WriteFile addresses a file by FileInstance and BankId and writes Data at a ushort FileOffset
    /// with a ushort FileLength, so neither value can exceed 65535.
    /// </summary>
    void WriteFile(DeviceType Type, Int32 ZoneId, byte FileInstance, byte BankId, ushort FileOffset, ushort FileLength, string FileName, byte[] Data, WriteFileResponse Response, int UniqueId);
  }
}
