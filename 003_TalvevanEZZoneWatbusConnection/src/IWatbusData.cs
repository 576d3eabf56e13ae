using System;
using System.Collections.Generic;

namespace Talvevan.EZZone.Watbus.Connection
{
	/// <summary>
	/// This interface hides the lower level structures of WatbusLink
	/// </summary>
	/// <remarks>
	/// Use the Observer Pattern for displaying and updating user information with delegates.
	/// </remarks>
	public interface IWatbusData
	{
		/// <summary>
		/// Triggered when the software has detected a new device joined the bus
		/// </summary>
		event WatbusEventHandler DeviceJoinedBus;

		/// <summary>
		/// Triggered when the software has detected a device leaving the bus
		/// </summary>
		event WatbusEventHandler DeviceLeftBus;

		// deprecated - this should actually return failure rather than time out.
		event WatbusEventHandler DeviceNotOnBus;

		/// <summary>
		/// Called when discovering multiple devices has completed
		/// </summary>
		event WatbusEventHandler DiscoveryComplete;

		/// <summary>
		/// Called after this class has closed itself down
		/// </summary>
		event WatbusEventHandler BusClosed;

		/// <summary>
		/// Triggered when the software is closing this interface down
		/// </summary>
		event WatbusEventHandler BusClosing;

		/// <summary>
		/// Allows setting/getting the location a device should be found at instead
		/// of using the default for zone controllers. When this is specified explicitly
		/// it should be cleared when performing discoveries.
		/// </summary>
		WatbusLocation Location { get; set; }

		/// <summary>
		/// Attempt to discover multiple devices on a bus
		/// </summary>
		/// <param name="deviceType">The type of device to discover</param>
		/// <param name="startingZone">Starting zone number, 1 if the zone is to start with zone 1</param>
		/// <param name="endingZone">Ending zone number, 8 if the zone is to end with zone 8</param>
		void DiscoverDevices(DeviceType deviceType, Int32 startingZone, Int32 endingZone);

		/// <summary>
		/// Shut down the bus
		/// </summary>
		void Close();

		/// <summary>
		/// Checks if the bus is open
		/// </summary>
		/// <returns>true is open, false if closed</returns>
		bool IsOpen();

		/// <summary>
		/// Total number of pending requests
		/// </summary>
		/// <remarks>
		/// This is the sum of the number of pending requests for each device.
		/// 1 means the system is idle (the caller who asked for this is pending).
		/// This is zero if not initialized yet.
		/// </remarks>
		Int32 TotalPendingRequests { get; }
		
		/// <summary>
		/// Typical request time in milliseconds, typically this is 250 but can be 200 on fast variants of the protocol.
		/// This can be as much as 10 seconds on laggy zone/8 buses and 30+ seconds on a satellite. The higher
		/// the baud rate, the lower the latency per packet.
		/// </summary>
		Int32 TypicalRequestTimeInMilliseconds { get; }

		/// <summary>
		/// Get the list of classes to access this implementer. includes the STANDARD DEVICE CLASS.
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Zone or DL address of device</param>
		/// <param name="deviceClassesResponseCallback">Method to call when class list is complete</param>
		void GetDeviceClasses(DeviceType deviceType, Int32 zone, DeviceClassesResponse deviceClassesResponseCallback);

		/// <summary>
		/// Gets instances accessible of a given class
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Zone or DL address of device</param>
		/// <param name="classId">Class id to get instances of</param>
		/// <param name="classInstanceResponseCallback">Method to call when done</param>
		void GetClassInstances(DeviceType deviceType, Int32 zone, Int32 classId, ClassInstanceResponse classInstanceResponseCallback);

		/// <summary>
		/// Gets members of a given class
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Zone or DL address of device</param>
		/// <param name="classId">Class id to get members of</param>
		/// <param name="classMembersResponseCallback">Method to call when done</param>
		void GetClassMembers(DeviceType deviceType, Int32 zone, Int32 classId, ClassMembersResponse classMembersResponseCallback);

		/// <summary>
		/// Get the name of a class as a string to display to the user in case this
		/// string is language dependent as in Chinese. (This is only in newer protocol 12.38
		/// or higher.)
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Zone or DL address of device</param>
		/// <param name="classId">Class id to get the name of</param>
		/// <param name="classNameResponseCallback">Method to call when done</param>
		void GetClassNameId(DeviceType deviceType, Int32 zone, Int32 classId, ClassNameResponse classNameResponseCallback);

		/// <summary>
		/// This was added in case you wish to discover descriptions, formats and Cmi addresses during the full discovery
		/// after the class instances and class members are found rather than when reading the classes later
		/// </summary>
		/// <param name="deviceType">Type of device to ask</param>
		/// <param name="zone">Zone of device to ask about</param>
		/// <param name="classId">Class id to ask about</param>
		/// <param name="instance">Instance to ask about</param>
		/// <param name="member">Member to ask about</param>
		/// <param name="getAllAttributesResponseCallback">Method to call when done</param>
		void GetAllAttributes(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, GetAllAttributesResponse getAllAttributesResponseCallback);

		/// <summary>
		/// Get a value with known attributes you have already discovered and are cached
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Of device on bus</param>
		/// <param name="classId">Of device and class</param>
		/// <param name="instance">Of device, class and member</param>
		/// <param name="member">Of the class and instance of the device</param>
		/// <param name="getValueResponseCallback">Callback interface to call with the response</param>
		void GetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, GetSetValueResponse getValueResponseCallback);

		/// <summary>
		/// Set a value on a device
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Of device on bus</param>
		/// <param name="classId">Of device and class</param>
		/// <param name="instance">Of device, class and member</param>
		/// <param name="member">Of the class and instance of the device</param>
		/// <param name="dataType">The data type to represent the value in first</param>
		/// <param name="value">The value to set</param>
		/// <param name="setValueResponseCallback">Callback interface to call with the response</param>
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, long value, GetSetValueResponse setValueResponseCallback);
		/// <summary>
		/// The float, string, Cmi and list forms of SetValue all take dataType, which tells the
		/// device how to encode the value. The list form is for bytestream or format data.
		/// </summary>
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, float value, GetSetValueResponse setValueResponseCallback);
		/// <summary>
		/// A string write. dataType still chooses the representation on the wire.
		/// </summary>
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, string value, GetSetValueResponse setValueResponseCallback);
		/// <summary>
		/// Writes a Cmi address as the value.
		/// </summary>
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, Cmi value, GetSetValueResponse setValueResponseCallback);
		/// <summary>
		/// Writes a list of Int32, for bytestream or format representations.
		/// </summary>
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, List<Int32> value, GetSetValueResponse setValueResponseCallback);

		/// <summary>
		/// Check this before calling GetMultipleMembersAttributes. That call is documented as not
		/// supported on Nikola devices.
		/// </summary>
		bool GetMultipleSupported(DeviceType deviceType, Int32 zone);

		/// <summary>
		/// This reads multiple member attributes both names and values all in a single packet.
		/// Members and attributes are lists so duplicates can be specified. This is the fastest
		/// way to get any generic data but isn't supported by Nikola. Similar functions
		/// should be supported by other protocols.
		/// </summary>
		/// <param name="deviceType">Type of device thought to be</param>
		/// <param name="zone">Zone or device to access</param>
		/// <param name="members">List of class/instance/member Cmis you already know a
		/// description and value for</param>
		/// <param name="attributes">Attributes from WatbusAttributes you would like to read
		/// from each class/instance/member. Zero means you don't want to read that attribute.</param>
		/// <param name="getMultipleAttributesResponseCallback">Method to call when complete
		/// that is passed the complete list of all attributes for all members.</param>
		void GetMultipleMembersAttributes(DeviceType deviceType, Int32 zone, List<Cmi> members, List<AttributeId> attributes, GetMultipleAttributesResponse getMultipleAttributesResponseCallback);

		/// <summary>
		/// Gets the about layout information so you know which pages are defined for a given
		/// device, zone and interface set. This requires users to specify the interface set
		/// and doesn't support pester/instrument paging information to figure out which
		/// interface page should be displayed. Each page specifies a method to call
		/// that can be used to read the menu layout for a given page.
		/// </summary>
		/// <param name="deviceType">of device</param>
		/// <param name="zone">of device</param>
		/// <param name="interfaceSet">to get the descriptions for. This doesn't
		/// use the current device interface set but will let you query to read
		/// any intractive page description for any interface set.</param>
		/// <param name="uiPageInfoResponseCallback">Method to call when complete
		/// including the information about how to access the pages</param>
		void GetUiPageInfo(DeviceType deviceType, Int32 zone, Int32 interfaceSet, UiPageInfoResponse uiPageInfoResponseCallback);

		/// <summary>
		/// Get the specific information to describe the menu page details
		/// so you know how to access the menus
		/// </summary>
		/// <param name="deviceType">Of device</param>
		/// <param name="zone">Of device</param>
		/// <param name="interfaceSet">Set to query for</param>
		/// <param name="pageId">From the page information</param>
		/// <param name="uiMenuInfoResponseCallback">Method to call when done</param>
		void GetUiMenuInfo(DeviceType deviceType, Int32 zone, Int32 interfaceSet, Int32 pageId, UiMenuInfoResponse uiMenuInfoResponseCallback);

		/// <summary>
		/// Gets the elements of a given menu for a known device, zone, interface set, menu id, and menu instance
		/// </summary>
		/// <param name="deviceType">Of device</param>
		/// <param name="zone">Of device</param>
		/// <param name="interfaceSet">The interface set to access for a specific menu to get elements of</param>
		/// <param name="menuId">The menu id number to get</param>
		/// <param name="menuInstance">The instance of the menu, if the menu is an alarm, these are the specific alarm groupings</param>
		/// <param name="menuElementsResponseCallback">Method to call when the menu is gathered</param>
		void GetMenuElements(DeviceType deviceType, Int32 zone, Int32 interfaceSet, Int32 menuId, Int32 menuInstance, MenuElementsResponse menuElementsResponseCallback);

		/// <summary>
		/// Check this before GetConsumerData. Devices that do not support it reply with an error.
		/// </summary>
		bool GetConsumerDataSupported(DeviceType deviceType, Int32 zone);

		/// <summary>
		/// Gets the 3 standardized consumer variables on zone controllers which are used to update consumer set points.
		/// This isn't optimized for green bus or consumer devices (batch profiler, for example) which have non-standard
		/// access methods. If a device does not support this function, an error will come back when
		/// requesting.
		/// </summary>
		/// <param name="deviceType">Of device to get this of can't be a consumer device</param>
		/// <param name="zone">Of device to get this of</param>
		/// <param name="functionBlock">Which function block to get the information
		/// from only for Nikola devices. Any number otherwise.</param>
		/// <param name="startingInstance">Surpresssed, always zero</param>
		/// <param name="consumerDataResponseCallback"> from variables to call when done</param>
		void GetConsumerData(DeviceType deviceType, Int32 zone, Int32 functionBlock, Int32 startingInstance, ConsumerDataResponse consumerDataResponseCallback);

		/// <summary>
		/// This should not be used to reset devices and instead you should
		/// use ForceReset on a per device basis as this permanently changes the address.
		/// For testing reset only, this is available to clear out the device address.
		/// </summary>
		/// <param name="zone">Zone or DL address</param>
		void ResetDevice(DeviceType deviceType, Int32 zone, DeviceResetCallback callback);

		/// <summary>
		/// This should not be used to reset devices and instead you should
		/// use ForceReset on a per device basis as this permanently changes the address.
		/// For testing reset only, this is available to clear out the device address.
		/// </summary>
		/// <param name="deviceType">Device to change zone of</param>
		/// <param name="currentZoneNumber">Current zone or dl address</param>
		/// <param name="newZoneNumber">Address to set to</param>
		void ChangeZone(DeviceType deviceType, Int32 currentZoneNumber, Int32 newZoneNumber);
	}
}
