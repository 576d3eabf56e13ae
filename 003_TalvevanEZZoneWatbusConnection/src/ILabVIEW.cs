using System;
using System.Collections.Generic;
using Talvevan.EZZone.Watbus.Connection;
namespace Talvevan.EZZone.Watbus.Connection
{
	/// <summary>
	/// This provides a multiple member, blocking interface for the LabVIEW and similar
	/// systems. It provides blocking operations because these include multi-member operations
	/// which are complex and require blocking for efficiency. Therefore, the socket state,
	/// including the link layer, valid flag, closing operation and exceptional error state
	/// are contained and updated from this class rather than the individual device.
	/// </summary>
	public interface ILabVIEW
	{
		/// <summary>
		/// Maximum number of members requested at a time in a random attribute read
		/// </summary>
		int MaxRandomMembers { get; set; }
		
		/// <summary>
		/// Closes the socket and shutdown the service. Therefore, you must press ok on the VI after
		/// the error to bring this back into a proper state. Normally you ignore errors in the VI
		/// but the VI must change on errors which are subclassed from WatbusException.
		/// </summary>
		void Close();

		/// <summary>
		/// True if the socket was operable the last time it used it or still being attempted
		/// </summary>
		/// <returns>False if there were problems.</returns>
		bool IsOpen();

		/// <summary>
		/// Try to discover multiple devices
		/// </summary>
		/// <param name="Type">Of devices to discover</param>
		/// <param name="ZoneIdBegin">Starting zone number. These devices must be at their cmi zone.</param>
		/// <param name="ZoneIdEnd">Ending zone number. These devices must be at their cmi zone.</param>
		/// <returns>List of devices found, -1 for invalid on serial bus
		/// returns WatbusAttributes, but only the device type, zone/dl, serial number, model number and location are valid.
		/// </returns>
		Dictionary<int, WatbusEventArgs> sDiscoverDevices(DeviceType Type, Int32 ZoneIdBegin, Int32 ZoneIdEnd);

		/// <summary>
		/// Ignore attributes which aren't per class or classes which don't have attributes.
		/// If no classes to return then returns an empty list
		/// </summary>
		/// <param name="Type">Of device</param>
		/// <param name="ZoneId">Of device</param>
		/// <returns>List of classes to access. It includes class ids as well as function block ids for Nikola.</returns>
		Int32[] sDiscoverClasses(DeviceType Type, Int32 ZoneId);

		/// <summary>
		/// List all instances of a given class. This would be ioFunctionBlock, inDestCxn, outOutputType, etc.
		/// </summary>
		/// <param name="Type">Device</param>
		/// <param name="ZoneId">Device</param>
		/// <param name="ClassId">To get instances from. This includes function block ids for Nikola.</param>
		Int32[] sDiscoverInstances(DeviceType Type, Int32 ZoneId, Int32 ClassId);
		/// <summary>
		/// Return all members of a given class and instance. This is inIn1, inIn2, ioHiLimit, ioLoLimit, ioInstanceName, etc.
		/// </summary>
		/// <param name="Type">Of device</param>
		/// <param name="ZoneId">Of device</param>
		/// <param name="ClassId">To get members from. This includes function block ids for Nikola.</param>
		Int32[] sDiscoverMembers(DeviceType Type, Int32 ZoneId, Int32 ClassId);
		/// <summary>
		/// Gets the name of a class for resolving.
		/// </summary>
		/// <param name="Type">Of device</param>
		/// <param name="ZoneId">Of device</param>
		/// <param name="ClassId">Class of value to get.</param>
		/// <returns>ID of the class name. LabVIEW would then look up the string value in NameStringXX VI to display.</returns>
		Int32 sDiscoverName(DeviceType Type, Int32 ZoneId, Int32 ClassId);
		/// <summary>
		/// Blocking read of one member, returned as a WatbusAttributes. The temperature units
		/// choose the scale the value comes back in, and the read type chooses what is read. Like
		/// the other blocking calls here, a failure is expected to surface as an exception, and the
		/// VI then has to react to it as the Close summary describes.
		/// </summary>
		WatbusAttributes sGetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, eTemperatureUnits TemperatureUnits, eReadType ReadType);
		/// <summary>
		/// Set a generic long value where representation is provided.
		/// </summary>
		void sSetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, DataRepresentation Representation, long Value, eTemperatureUnits TemperatureUnits);
		/// <summary>
		/// Set a float value. Representation is taken from class/member provided.
		/// </summary>
		void sSetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, float Value, eTemperatureUnits TemperatureUnits);
		/// <summary>
		/// Set a string value. Representation is taken from class/member provided.
		/// </summary>
		void sSetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, string Value, eTemperatureUnits TemperatureUnits);
		/// <summary>
		/// Set a Cmi value. Representation is taken from class/member provided.
		/// </summary>
		void sSetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, Cmi Value, eTemperatureUnits TemperatureUnits);
		/// <summary>
		/// Set bytestream or format value. Specify which as the representation.
		/// Also set a setup function value. Representation is taken from class/member provided.
		/// </summary>
		void sSetValue(DeviceType Type, Int32 ZoneId, Int32 ClassId, Int32 InstanceId, Int32 MemberId, DataRepresentation Representation, Int32[] Value, eTemperatureUnits TemperatureUnits);
		/// <summary>
		/// Get values from a list of Cmi addresses.
		/// </summary>
		/// <param name="Members">Cmi address of each member</param>
		/// <param name="Attributes">List of which attributes for each member (Description, Length, MaximumVal, MinimumVal, Value)</param>
		WatbusAttributes[] sGetRandomAttributes(DeviceType Type, Int32 ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits);
		/// <summary>
		/// Get values from a list of Class/Instance/Member specifying
		/// description and value or maximum/minimum and value only.
		/// </summary>
		/// <param name="Members">List of Cmi members</param>
		/// <param name="Attributes">Of the attributes you want to read from which member</param>
		WatbusAttributes[] sGetRandomAttributes(DeviceType Type, Int32 ZoneId, Cmi[] Members, AttributeId[] Attributes, eTemperatureUnits TemperatureUnits);
		/// <summary>
		/// Set list of class/instance/member and get back descriptions and value/maximum/minimum
		/// </summary>
		/// <param name="Members"> [class] [instance] [member]</param>
		/// <param name="Attributes">index represents which member [4] and value represents attribute</param>
		WatbusAttributes[] sGetRandomAttributes(DeviceType Type, Int32 ZoneId, Int32[,] Members, AttributeId[] Attributes, eTemperatureUnits TemperatureUnits);
		/// <summary>
		/// List of class/instance/member in which you only get descriptions
		/// </summary>
		WatbusAttributes[] sGetRandomAttributes(DeviceType Type, Int32 ZoneId, Int32[] Members, AttributeId[] Attributes, eTemperatureUnits TemperatureUnits);
	}
}
