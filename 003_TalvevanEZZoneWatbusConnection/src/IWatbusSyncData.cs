using System;
using System.Collections.Generic;

namespace Talvevan.EZZone.Watbus.Connection
{
  /// <summary>
  /// Synchronous interface to the Watbus
  /// </summary>
  public interface IWatbusSyncData
  {
    // same as async
    /// <summary>
    /// Triggered when the software has detected a new device joined the bus
    /// </summary>
    event WatbusEventHandler DeviceJoinedBus;

    /// <summary>
    /// Triggered when the software has detected a device leaving the bus
    /// </summary>
    event WatbusEventHandler DeviceLeftBus;

    /// <summary>
    /// Unused (same as timeout)
    /// </summary>
    /// <remarks>
    /// this should actually return failure rather than time out.
    /// </remarks>
    event WatbusEventHandler DeviceNotOnBus;		// deprecated - this should actually return failure rather than time out.
      
    // same as async
    /// <summary>
    /// Attempt to discover multiple devices on a bus
    /// </summary>
    void DiscoverDevices(DeviceType deviceType, Int32 startingZone, Int32 endingZone);
		/// <summary>
		/// Close the bus
		/// </summary>
    void Close();														
		/// <summary>Is the bus open</summary>
		bool IsOpen();													

		/// <summary>
		/// Get the list of classes to access this implementer. includes the STANDARD DEVICE CLASS.
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Zone or DL address or device</param>
		/// <returns>List of classes to access</returns>
		List<Int32> GetDeviceClasses(DeviceType deviceType, Int32 zone);

		/// <summary>
		/// Gets instances accessible of a given class
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Zone or address of device on bus</param>
		/// <param name="classId">Class id of device and class</param>
		/// <returns>All instances of a given class</returns>
		List<Int32> GetClassInstances(DeviceType deviceType, Int32 zone, Int32 classId);
		/// <summary>
		/// Get each member in a given class
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Zone or address of device on bus</param>
		/// <param name="classId">Class id of device and class</param>
		/// <returns>Returns each member in a given class</returns>
		List<Int32> GetClassMembers(DeviceType deviceType, Int32 zone, Int32 classId);
		/// <summary>
		/// Gets the name of a class for resolving.
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Zone or address of device on bus</param>
		/// <param name="classId">Class id of device and class</param>
		/// <remarks>Description and format id are no longer returned by the method call and need to be looked up
		/// later by the resolving data.</remarks>
		Int32 GetClassNameId(DeviceType deviceType, Int32 zone, Int32 classId);

		/// <summary>
		/// This was added in case you wish to discover descriptions, formats and Cmi addresses during the full discovery
		/// after the class instances and class members are found rather than when reading the classes later
		/// </summary> 
		/// <param name="deviceType">Type of device to ask</param>
		/// <param name="zone">Zone of device to ask about</param>
		/// <param name="classId">Class id to ask about</param>
		/// <param name="instance">Instance to ask about</param>
		/// <param name="member">Member to ask about</param>
		WatbusAttributes GetAllAttributes(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member);
		
		/// <summary>
		/// Get a value with known attributes you have already discovered and are cached
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Of device on bus</param>
		/// <param name="classId">Of device and class</param>
		/// <param name="instance">Of device, class and member</param>
		/// <param name="member">Of the class and instance of the device</param>
		/// <returns>Value from memory location/device</returns>
		WatbusAttributes GetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member);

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
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, long value);
		/// <summary>
		/// Sets a float value
		/// </summary>
		/// <param name="deviceType">Type of device</param>
		/// <param name="zone">Of device on bus</param>
		/// <param name="classId">Of device and class</param>
		/// <param name="instance">Of device, class and member</param>
		/// <param name="member">Of the class and instance of the device</param>
		/// <param name="dataType">The data type to represent the value in first</param>
		/// <param name="value">The value to set</param>
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, float value);
		/// <summary>
		/// The blocking string write. Errors are raised as exceptions, not passed to a callback.
		/// </summary>
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, string value);
		/// <summary>
		/// A blocking write of a Cmi address value.
		/// </summary>
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, Cmi value);
		/// <summary>
		/// A blocking write of a list value, where dataType selects bytestream or format.
		/// </summary>
		void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, List<Int32> value);

		/// <summary>
		/// Resets a device on the bus. This isn't efficient, the device receives
		/// a packet addressed to 0x00 and changes to 0x00, so the controller must
		/// issue a kill packet on 254 and then a change zone command on 00 to
		/// set the device to the desired zone address.
		/// </summary>
		/// <param name="deviceType">The device type to change</param>
		/// <param name="zone">The device zone/dl address to change</param>
		void ResetDevice(DeviceType deviceType, Int32 zone);

		/// <summary>
		/// This may be used to manually implement the change zone command.
		/// This is not efficient since it requires a kill and ignore to
		/// happen if the partner cannot do it first. Avoid changing zone on
		/// HMI devices because this is a synchronous method and doesn't
		/// properly prevent/manage generation of a call from happening
		/// during the zone change.
		/// </summary>
		void ChangeZone(DeviceType deviceType, Int32 currentZoneNumber, Int32 newZoneNumber);
  }
}
