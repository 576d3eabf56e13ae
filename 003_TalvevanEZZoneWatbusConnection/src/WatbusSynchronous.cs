using System;
using System.Collections.Generic;
using System.Threading;

namespace Talvevan.EZZone.Watbus.Connection
{
	/// <summary>
	/// This class is used to perform synchronous (blocking) operations 
	/// on top of the already existing WatbusConnection class.
	/// </summary>
	internal class WatbusSynchronous : IWatbusSyncData
	{
		/// <summary>
		/// The my async connection
		/// </summary>
		private IWatbusData myAsyncConnection;

		/// <summary>
		/// The wait for completion object.
		/// </summary>
		readonly AutoResetEvent waitForCompletion = new AutoResetEvent(false);

		/// <summary>
		/// The list of ints.
		/// </summary>
		List<int> listOfInts;

		/// <summary>
		/// Results for the results of a get multiple values
		/// </summary>
		WatbusAttributes watbusAttributes;

		/// <summary>
		/// This stores the Name ID of a class.
		/// </summary>
		int myNameId;

		/// <summary>
		/// Everything passes back status.
		/// </summary>
		CallbackStatusInfo callbackStatus;

		#region constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="T:WatbusSynchronous"/> class.
		/// </summary>
		/// <param name="asyncConnection">The async connection.</param>
		public WatbusSynchronous(IWatbusData asyncConnection)
		{
			// Every blocking call below shares one event and one set of result fields, so only one
			// call at a time may run on an instance; overlapping calls would take each other's
			// results.
			myAsyncConnection = asyncConnection;
			// The device events are passed on unchanged; the handlers are never removed, so the
			// async connection keeps this object alive.
			myAsyncConnection.DeviceLeftBus += deviceLeftBus;
			myAsyncConnection.DeviceJoinedBus += deviceJoinedBus;
			myAsyncConnection.DeviceNotOnBus += deviceNotOnBus;
		}
		#endregion
		#region Discovery announcements

		/// <summary>
		/// Occurs when [device joined bus].
		/// </summary>
		public event WatbusEventHandler DeviceJoinedBus;

		/// <summary>
		/// Devices the joined bus.
		/// </summary>
		/// <param name="o">The o.</param>
		/// <param name="e">The <see cref="Talvevan.EZZone.Watbus.Connection.WatbusEventArgs"/> instance containing the event data.</param>
		private void deviceJoinedBus(object o, WatbusEventArgs e)
		{
			if (DeviceJoinedBus != null)
			{
				DeviceJoinedBus(o, e);
			}
		}

		/// <summary>
		/// Occurs when [device left bus].
		/// </summary>
		public event WatbusEventHandler DeviceLeftBus;

		/// <summary>
		/// Devices the left bus.
		/// </summary>
		/// <param name="o">The o.</param>
		/// <param name="e">The <see cref="Talvevan.EZZone.Watbus.Connection.WatbusEventArgs"/> instance containing the event data.</param>
		private void deviceLeftBus(object o, WatbusEventArgs e)
		{
			if (DeviceLeftBus != null)
			{
				DeviceLeftBus(o, e);
			}
		}

		/// <summary>
		/// Occurs when [device not on bus].
		/// </summary>
		public event WatbusEventHandler DeviceNotOnBus;

		/// <summary>
		/// Devices the not on bus.
		/// </summary>
		/// <param name="o">The o.</param>
		/// <param name="e">The <see cref="Talvevan.EZZone.Watbus.Connection.WatbusEventArgs"/> instance containing the event data.</param>
		private void deviceNotOnBus(object o, WatbusEventArgs e)
		{
			if (DeviceNotOnBus != null)
			{
				DeviceNotOnBus(o, e);
			}
		}
		#endregion

		#region discovery methods
		/// <summary>
		/// Discovers the devices.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="startingZone">The starting zone.</param>
		/// <param name="endingZone">The ending zone.</param>
		public void DiscoverDevices(DeviceType deviceType, int startingZone, int endingZone)
		{
			// Discovery is not offered through the blocking wrapper; use the async connection.
			throw (new NotSupportedException());
		}

		#endregion
		/// <summary>
		/// Closes the connection.
		/// </summary>
		public void Close()
		{
			// Throws rather than closing, so the owner must close the async connection directly.
			throw (new NotSupportedException());
		}
		/// <summary>
		/// Determines whether connection is Open
		/// </summary>
		/// <returns></returns>
		public bool IsOpen()
		{
			return myAsyncConnection.IsOpen();
		}

		/// <summary>
		/// Gets the list of classes supported by a zone.
		/// </summary>
		/// <param name="deviceType">Class Id</param>
		/// <param name="zone">Zone number to be queried</param>
		/// <returns>List of Classes</returns>
		public List<int> GetDeviceClasses(DeviceType deviceType, int zone)
		{
			//
			// make the calls
			//
			try
			{
				// The callback may fire on another thread; it stores its results in fields before
				// it sets the event.
				myAsyncConnection.GetDeviceClasses(deviceType, zone, deviceClassesResponseHandler);
			}
			catch
			{
				throw;
			}

			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			// WaitOne has no timeout, so if the callback never fires this thread blocks forever.
			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return listOfInts;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Deviceses the class response_handler.
		/// </summary>
		/// <param name="classList">The class list.</param>
		/// <param name="statusInfo">The status info.</param>
		void deviceClassesResponseHandler(List<int> classList, CallbackStatusInfo statusInfo)
		{
			callbackStatus = statusInfo;
			listOfInts = classList;
			// The event is set last so the waiting thread reads the fields only after they are
			// written.
			waitForCompletion.Set();
		}
		/// <summary>
		/// Gets the class instances.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <returns></returns>
		public List<int> GetClassInstances(DeviceType deviceType, int zone, int classId)
		{
			//
			// make the calls
			//
			try
			{
				myAsyncConnection.GetClassInstances(deviceType, zone, classId, classInstanceResponseHandler);
			}
			catch
			{
				throw;
			}

			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			// listOfInts is shared with the other list queries; it is read right after the wait,
			// before another call can replace it.
			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return listOfInts;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Classes the instance response handler.
		/// </summary>
		/// <param name="classId">The class id.</param>
		/// <param name="instanceList">The instance list.</param>
		/// <param name="statusInfo">The status info.</param>
		void classInstanceResponseHandler(int classId, List<int> instanceList, CallbackStatusInfo statusInfo)
		{
			callbackStatus = statusInfo;
			listOfInts = instanceList;
			waitForCompletion.Set();
		}

		/// <summary>
		/// Gets the class members.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <returns></returns>
		public List<int> GetClassMembers(DeviceType deviceType, int zone, int classId)
		{
			//
			// make the calls
			//
			try
			{
				myAsyncConnection.GetClassMembers(deviceType, zone, classId, classMembersResponseHandler);
			}
			catch
			{
				throw;
			}

			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			// Blocks without a timeout like the other queries; a non-zero status becomes an
			// ApplicationException carrying the device message.
			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return listOfInts;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Classes the members response handler.
		/// </summary>
		/// <param name="classId">The class id.</param>
		/// <param name="membersList">The members list.</param>
		/// <param name="statusInfo">The status info.</param>
		void classMembersResponseHandler(int classId, List<int> membersList, CallbackStatusInfo statusInfo)
		{
			callbackStatus = statusInfo;
			listOfInts = membersList;
			waitForCompletion.Set();
		}

		/// <summary>
		/// Gets the class name id.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <returns></returns>
		public int GetClassNameId(DeviceType deviceType, int zone, int classId)
		{
			//
			// make the calls
			//
			try
			{
				myAsyncConnection.GetClassNameId(deviceType, zone, classId, classNameResponseHandler);
			}
			catch
			{
				throw;
			}

			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			// myNameId is valid only when the status is NoError; otherwise the
			// ApplicationException carries the device message.
			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return myNameId;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Classes the name response handler.
		/// </summary>
		/// <param name="classId">The class id.</param>
		/// <param name="nameId">The name id.</param>
		/// <param name="statusInfo">The status info.</param>
		void classNameResponseHandler(int classId, int nameId, CallbackStatusInfo statusInfo)
		{
			callbackStatus = statusInfo;
			myNameId = nameId;
			waitForCompletion.Set();
		}

		/// <summary>
		/// Gets the attributes.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="member">The member.</param>
		/// <returns></returns>
		public WatbusAttributes GetAllAttributes(DeviceType deviceType, int zone, int classId, int instance, int member)
		{
			//
			// make the calls
			//
			try
			{
				myAsyncConnection.GetAllAttributes(deviceType, zone, classId, instance, member, getAllAttributesResponseHandler);
			}
			catch
			{
				throw;
			}
			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			// Holds the result from the last callback; the same field is also written by value
			// reads and writes.
			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return watbusAttributes;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Gets the attributes response handler.
		/// </summary>
		/// <param name="memberAttributes">The member attributes.</param>
		/// <param name="statusInfo">The status info.</param>
		void getAllAttributesResponseHandler(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
		{
			callbackStatus = statusInfo;
			watbusAttributes = memberAttributes;
			waitForCompletion.Set();
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="member">The member.</param>
		/// <returns></returns>
		public WatbusAttributes GetValue(DeviceType deviceType, int zone, int classId, int instance, int member)
		{
			//
			// make the calls
			//
			try
			{
				// Shares its handler with SetValue, so a read and a write both fill
				// watbusAttributes.
				myAsyncConnection.GetValue(deviceType, zone, classId, instance, member, getSetValueResponseHandler);
			}
			catch
			{
				throw;
			}
			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			// On failure the device message is carried in an ApplicationException.
			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return watbusAttributes;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Gets the set value response handler.
		/// </summary>
		/// <param name="memberAttributes">The member attributes.</param>
		/// <param name="statusInfo">The status info.</param>
		void getSetValueResponseHandler(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
		{
			callbackStatus = statusInfo;
			watbusAttributes = memberAttributes;
			waitForCompletion.Set();
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="member">The member.</param>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="value">The value.</param>
		public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, long value)
		{
			//
			// make the calls
			//
			try
			{
				// The handler's attributes are ignored here; only the status decides success.
				myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, getSetValueResponseHandler);
			}
			catch
			{
				throw;
			}
			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			if (callbackStatus.Status != CallbackStatus.CompletedSuccessfully)
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="member">The member.</param>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="value">The value.</param>
		public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, float value)
		{
			//
			// make the calls
			//
			try
			{
				// Same flow as the long overload: block until the callback, then throw on any
				// error status.
				myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, getSetValueResponseHandler);
			}
			catch
			{
				throw;
			}
			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="member">The member.</param>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="value">The value.</param>
		public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, string value)
		{
			//
			// make the calls
			//
			try
			{
				myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, getSetValueResponseHandler);
			}
			catch
			{
				throw;
			}
			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="member">The member.</param>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="value">The value.</param>
		public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, Cmi value)
		{
			//
			// make the calls
			//
			try
			{
				myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, getSetValueResponseHandler);
			}
			catch
			{
				throw;
			}
			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="zone">The zone.</param>
		/// <param name="classId">The class id.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="member">The member.</param>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="value">The value.</param>
		public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, List<int> value)
		{
			//
			// make the calls
			//
			try
			{
				// The list is passed as given; its layout must match dataType.
				myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, getSetValueResponseHandler);
			}
			catch
			{
				throw;
			}
			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// Sends a reset to the device
		/// </summary>
		/// <param name="zone">Zone Number</param>
		public void ResetDevice(DeviceType deviceType, int zone)
		{
			//
			// make the calls
			//
			try
			{
				// The callback reports only a status, so the wait just confirms the reset was
				// acknowledged.
				myAsyncConnection.ResetDevice(deviceType, zone, deviceResetCallbackHandler);
			}
			catch
			{
				throw;
			}
			//
			// wait for the results
			//			
			waitForCompletion.WaitOne();

			if (callbackStatus.Status == CallbackStatus.CompletedSuccessfully)
				return;
			else
				throw new ApplicationException(callbackStatus.Message);
		}

		/// <summary>
		/// This method is used to change the zone number of a device.
		/// </summary>
		/// <param name="currentZoneNumber">Current Zone Number</param>
		/// <param name="newZoneNumber">New Zone Number</param>
		public void ChangeZone(DeviceType deviceType, int currentZoneNumber, int newZoneNumber)
		{
			//
			// make the calls
			//
			try
			{
				// Passed through without a callback or a wait, so this returns before the device
				// confirms the change, and errors appear only as exceptions from the call itself.
				myAsyncConnection.ChangeZone(deviceType, currentZoneNumber, newZoneNumber);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// This method is used to handle the device reset callback.
		/// </summary>
		/// <param name="zone">The zone of the reset device.</param>
		/// <param name="statusInfo">The status info.</param>
		void deviceResetCallbackHandler(int zone, CallbackStatusInfo statusInfo)
		{
			// The zone from the callback is ignored; only the status reaches the waiting caller.
			this.callbackStatus = statusInfo;
			waitForCompletion.Set();
		}
	}
}
