/*
 * Keeps callers working when no device connection exists, without doing any bus traffic. Discovery
 * reports every requested zone as absent through DeviceNotOnBus. Close raises BusClosing and then
 * BusClosed, both marked with the Unconnected interface type. The capability checks and status
 * members report false or zero. Nearly every device request throws ApplicationException at once.
 * Events are raised synchronously on the caller's thread, and the only state kept is the Location
 * property.
 */
#region ***** Using *****

using System.Collections.Generic;
using Talvevan.EZZone.Watbus;

#endregion

namespace Talvevan.EZZone.Watbus.Connection
{
    /// <summary>
    ///     Represents a unconnected Watbus connection object.
    ///     This is created to assist in debugging connection issues without too much hassle.
    ///     Basically, it is put in place whenever there was a problem trying to connect with a device
    ///     to avoid application crashing.  The intent is to allow the user to see some debugging
    ///     information to determine if they are using the wrong port.
    /// </summary>
    internal class Unconnected_Connection : IWatbusData
    {
        #region ***** Event Handler Declarations *****

        public event WatbusEventHandler DeviceJoinedBus;
        public event WatbusEventHandler DeviceLeftBus;
        /// <summary>
        /// The only discovery result this class reports; a subscriber here is how a UI learns that
        /// the requested zones have no device.
        /// </summary>
        public event WatbusEventHandler DeviceNotOnBus;
        public event WatbusEventHandler DiscoveryComplete;
        public event WatbusEventHandler BusClosed;
        public event WatbusEventHandler BusClosing;

        #endregion

        #region ***** Properties *****

        /// <summary>
        /// Plain auto-property with no validation: whatever is assigned, null included, is returned
        /// unchanged.
        /// </summary>
        public WatbusLocation Location { get; set; }

        #endregion

        #region ***** Device discovery functions *****

        //  Return what you discover by raising the events.
        public void DiscoverDevices(DeviceType deviceType, int startingZone, int endingZone)
        {
            //  Tell the UI that the specified devices are not on the bus
            if( DeviceNotOnBus != null )
            {
                // Both bounds are inclusive, so startingZone 1 and endingZone 3 raise three
                // events, for zones 1, 2 and 3. If startingZone is greater than endingZone, no
                // event is raised and the method simply returns.
                for( int i = startingZone; i <= endingZone; ++i )
                {
                    // A fresh args object per zone means a handler that keeps its argument still
                    // sees its own zone later, rather than the last zone in the loop.
                    WatbusEventArgs args = new WatbusEventArgs();
                    args.deviceType = deviceType;
                    args.zone = i;
                    DeviceNotOnBus( this, args );
                }
            }
        }

        /// <summary>
        /// Returns without doing anything and without invoking callback. Code waiting on that
        /// callback gets no reply. This differs from the two-argument ResetDevice further down,
        /// which throws.
        /// </summary>
        public void ResetDevice( DeviceType deviceType, int zone, DeviceResetCallback callback )
        {
        }
        #endregion

        #region ***** Functional Watbus Commands *****

        //  These are the functional requests which cannot be completed because
        //  they are not connected, which results in eventually failing, when
        //  the "Attempting to access IWatbusLink that is unconnected" exception
        //  is encountered.
        public void GetDeviceClasses(DeviceType deviceType, int zone, DeviceClassesResponse deviceClassesResponseCallback )
        {
            // Thrown synchronously before the callback could run, so the callback is never called.
            // Callers must catch ApplicationException at the call site rather than expect an error
            // through the callback.
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        public void GetClassInstances( DeviceType deviceType, int zone, int classId, ClassInstanceResponse classInstanceResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        public void GetClassMembers( DeviceType deviceType, int zone, int classId, ClassMembersResponse classMembersResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        public void GetClassNameId( DeviceType deviceType, int zone, int classId, ClassNameResponse classNameResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        public void GetAllAttributes( DeviceType deviceType, int zone, int classId, int instance, int member, GetAllAttributesResponse getAllAttributesResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        public void GetValue( DeviceType deviceType, int zone, int classId, int instance, int member, GetSetValueResponse getValueResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        /// <summary>
        /// The five SetValue overloads differ only in the type of value (long, float, string, Cmi,
        /// List&lt;int&gt;), and each throws the same exception without looking at its arguments.
        /// </summary>
        public void SetValue( DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, long value, GetSetValueResponse setValueResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }
        public void SetValue( DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, float value, GetSetValueResponse setValueResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }
        public void SetValue( DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, string value, GetSetValueResponse setValueResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }
        public void SetValue( DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, Cmi value, GetSetValueResponse setValueResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }
        public void SetValue( DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, List<int> value, GetSetValueResponse setValueResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }
        
        public void GetUiPageInfo( DeviceType deviceType, int zone, int interfaceSet, UiPageInfoResponse uiPageInfoResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        public void GetUiMenuInfo( DeviceType deviceType, int zone, int interfaceSet, int pageId, UiMenuInfoResponse uiMenuInfoResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        public void GetMenuElements( DeviceType deviceType, int zone, int interfaceSet, int menuId, int menuInstance, MenuElementsResponse menuElementsResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        /// <summary>
        /// Returning false lets a caller that checks support first skip GetConsumerData entirely,
        /// since calling it here throws.
        /// </summary>
        public bool GetConsumerDataSupported( DeviceType deviceType, int zone )
        {
            return false;
        }
        public void GetConsumerData( DeviceType deviceType, int zone, int functionBlock, int startingInstance, ConsumerDataResponse consumerDataResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }
        /// <summary>
        /// As with consumer data, false steers a checking caller away from
        /// GetMultipleMembersAttributes, which throws on this connection.
        /// </summary>
        public bool GetMultipleSupported( DeviceType deviceType, int zone )
        {
            return false;
        }
        public void GetMultipleMembersAttributes( DeviceType deviceType, int zone, List<Cmi> members, List<AttributeId> attributes, GetMultipleAttributesResponse getMultipleAttributesResponseCallback )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }

        /// <summary>
        /// Unlike the callback overload of ResetDevice, this overload throws.
        /// </summary>
        public void ResetDevice( DeviceType deviceType, int zone )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }
        public void ChangeZone( DeviceType deviceType, int currentZoneNumber, int newZoneNumber )
        {
            throw new System.ApplicationException( "Attempting to access IWatbusLink that is unconnected" );
        }
        #endregion

        #region ***** Lower level Watbus commands *****

        public void Close()
        {
            // One args object is shared by both events, with only busInterfaceType set, so
            // handlers of both see the same instance.
            WatbusEventArgs args = new WatbusEventArgs();
            args.busInterfaceType = InterfaceType.Unconnected;
            // BusClosing is raised before BusClosed, matching the order a handler would expect
            // when a real bus shuts down. Nothing is released in between, and repeated Close calls
            // raise both events again each time.
            if( BusClosing != null ) BusClosing( this, args );
            if( BusClosed != null ) BusClosed( this, args );
        }

        //  Is the bus open?
        public bool IsOpen()
        {
            // IsOpen returns false whether or not Close has been called, so a caller polling it
            // never sees this connection as open.
            return false;
        }

        /// <summary>
        /// No request is ever queued here, because the request methods throw at once, so the
        /// pending count stays at zero.
        /// </summary>
        public int TotalPendingRequests { get { return 0; } }

        //  Returns a number representing the typical
        //  response time of a request, for this connection
        public int TypicalRequestTimeInMilliseconds { get { return 0; } }
        #endregion
    }
}
