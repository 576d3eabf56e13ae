    /*
     * Implements one bus connection on top of an IWatbusLink. Most request methods build a byte
     * frame, register their callback under a fresh transaction number in pendingResponses, and
     * hand the frame to the link. ReceivedPacket later takes that entry back out and routes the
     * reply, by the stored function and subfunction codes, to a Process* decoder that calls the
     * callback with a CallbackStatusInfo. Device discovery chains such requests per zone (a class
     * read, the function list, the class list and, for Ethernet locations, an IP address check),
     * keeps the results in busPopulation keyed by DeviceHash, and raises DeviceJoinedBus, which
     * the constructor's own handlers turn into ListOfDevices and a DiscoveryComplete count. The
     * static DiscoverLocations opens several locations in turn, waits for each to finish discovery
     * and drops devices seen through more than one location, while the s-prefixed methods turn the
     * callback API into blocking calls and ResetDevice follows a device reset with a polling task.
     */
    #region using
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Linq;
    #endregion

    #region namespace
    namespace Talvevan.EZZone.Watbus.Connection
    {
    #endregion

        //--------------------------------------------------------------------------
        public class WatbusConnection : IWatbusData, IWatbusComplete, ILabVIEW
        {
            #region Locals
            /// <summary>
            /// Hardware identifiers compared with a gateway device's hardwareId in
            /// RemoveCommonDevice to rank gateways when one device is reachable through several
            /// locations. The hardwareId itself comes from member 1 of the class read made during
            /// discovery.
            /// </summary>
            private const int cHARDWARE_ID_RMA_PLUS = 118;
            private const int cHARDWARE_ID_IXVATIX_ISO_MASTER = 150;
            private const int cHARDWARE_ID_IXVATIX_INTC = 151;

            /// <summary>
            /// Number of one-second passes ResetCheck makes before it reports a timeout. The
            /// constructor also copies this value into MaxRandomMembers, so both start at 20.
            /// </summary>
            private const int RESET_MAX_CHECKS = 20;
            /// <summary>
            /// Taken by the ResetCompleted setter. Both DeviceChanged and the ResetCheck task write
            /// that flag, and they can run on different threads.
            /// </summary>
            private object resetCompletedLock = new object();
            /// <summary>
            /// Serializes changes to packetNumber in RegisterCallback. It is always taken before
            /// lockObjectPendingResponses, the only nesting of these two locks in the class.
            /// </summary>
            private object lockObjectPacketNumber = new object();
            /// <summary>
            /// Guards pendingResponses between RegisterCallback on the calling thread and
            /// ReceivedPacket on the link's receive path. Each transaction entry is added under it
            /// and removed under it.
            /// </summary>
            private object lockObjectPendingResponses = new object();
            /// <summary>
            /// Largest number of members sGetRandomAttributes puts in one request. A longer list is
            /// split into consecutive requests of at most this many members.
            /// </summary>
            public int MaxRandomMembers { get; set; }

            // Generic index's used by all Functions.
            private const int cINDEX_OF_ADU_FRAME_TYPE = 0;
            /// <summary>
            /// Position of the function code in an ADU. SendFrame registers a passthrough frame
            /// with the byte found here, and every Process* method compares the reply's byte here
            /// with the function stored for the request.
            /// </summary>
            private const int cINDEX_OF_ADU_FUNCTION_CODE = 1;
            /// <summary>
            /// Position of the subcode byte. GetValue places the read type here, and several
            /// replies carry a count or a class id at this position instead.
            /// </summary>
            private const int cINDEX_OF_ADU_SUBCODE = 2;

            /// <summary>
            /// SendFrame rejects any ADU shorter than this: frame type, function and subcode. The
            /// list decoders also add it to 1 to reach the first item after a count byte at
            /// position 3.
            /// </summary>
            private const int cMIN_ADU_SIZE_BYTES = 3;

            /// <summary>
            /// Field positions in a function 0x10 write-file reply read by
            /// ProcessWriteFileResponse: instance at 3, bank at 4, a 2-byte offset at 5, a 2-byte
            /// length at 7, the name length byte at 10 and the name from 11. Other decoders reuse
            /// these constants only for their values 3, 4 and 5.
            /// </summary>
            private const int cINDEX_OF_ADU_FC10_FILE_INSTANCE = 3;
            private const int cINDEX_OF_ADU_FC10_BANK_ID = 4;
            private const int cINDEX_OF_ADU_FC10_FILE_OFFSET = 5;
            private const int cINDEX_OF_ADU_FC10_FILE_LENGTH = 7;
            private const int cINDEX_OF_ADU_FC10_FILE_NAME_LENGTH = 10;
            private const int cINDEX_OF_ADU_FC10_FILE_NAME = 11;

            /// <summary>
            /// Discover_DeviceClassesResponse asks an Ethernet location's device for instances of
            /// this class when its class list holds it. The member constant below is read from each
            /// instance, and its string value is compared with Location.Location to decide whether
            /// the device is the location's root.
            /// </summary>
            private const byte cWATBUS_CID_ENT = 0x46;
            private const byte cWATBUS_MID_ENT_ACTUAL_IP_ADDRESS_STRING = 0x24;
            /// <summary>
            /// Each private s*Response callback sets this once it has stored its results. The
            /// waiting s* method wakes on it, and because it is an auto-reset event it is already
            /// clear for the next request.
            /// </summary>
            private AutoResetEvent SemResponse;

            /// <summary>
            /// Result of sDiscoverDevices keyed by zone. It is seeded from busPopulation and then
            /// changed by the temporary join and leave handlers.
            /// </summary>
            private Dictionary<int, WatbusEventArgs> sListOfDevices;
            /// <summary>
            /// Result slots written by the s*Response callbacks and read by the waiting s* method.
            /// SemSync keeps them in use by one call at a time.
            /// </summary>
            private List<WatbusAttributes> sListOfAttributes;
            private List<int> sListOfInts;

            /// <summary>
            /// Status delivered by the last s*Response callback. Each s* method checks it before
            /// reading the result slots.
            /// </summary>
            private CallbackStatusInfo SyncStatus;

            /// <summary>
            /// Recreated by every sDiscoverDevices call. Its count tracks zones that have answered
            /// so that the call can wait once per zone.
            /// </summary>
            private Semaphore SemDiscovery;
            /// <summary>
            /// Binary semaphore that admits one s* method at a time. Those methods share
            /// SemResponse and the result slots, so a second call must wait until the first has
            /// copied its result.
            /// </summary>
            private Semaphore SemSync;
            #endregion Locals

            #region Locals - Location Discovery

            /// <summary>
            /// Static discovery state shared by every instance. DiscoverLocations recreates all
            /// three at the start of each call, so one location discovery can run at a time.
            /// </summary>
            private static Semaphore SemLocationDiscovery;
            /// <summary>
            /// Connections still taking part in location discovery. Timeouts and
            /// CloseEmptyConnections remove entries, and the remaining list is handed to
            /// LocationDiscoveryComplete.
            /// </summary>
            private static List<IWatbusData> ListOfConnections;
            /// <summary>
            /// Number of connections whose DiscoveryComplete has fired. TryDiscoveryComplete
            /// compares it with ListOfConnections.Count.
            /// </summary>
            private static int LocationsComplete;

            #endregion Locals - Location Discovery

            #region Locals - Backing Fields
            /// <summary>
            /// Link that carries every frame and calls ReceivedPacket and DeviceChanged back. The
            /// finalizer closes it and sets it to null.
            /// </summary>
            private IWatbusLink connection;
            /// <summary>
            /// Last transaction number handed out. RegisterCallback skips 0 and any number still in
            /// pendingResponses.
            /// </summary>
            private uint packetNumber;
            /// <summary>
            /// Set by the first Close so that later calls return at once. Nothing in this class
            /// clears it again.
            /// </summary>
            private bool IsClosing;
            #endregion Locals - Backing Fields

            #region Connections to callbacks
            /// <summary>
            /// Maps a transaction number to the request's function, subfunction, callback and
            /// UniqueId. ReceivedPacket removes the entry on the reply or the timeout, so each
            /// entry is answered once.
            /// </summary>
            private Dictionary<uint, ResponseData> pendingResponses;
            /// <summary>
            /// Devices known on this bus, keyed by DeviceHash(type, zone). Several methods lock on
            /// this dictionary object itself, not on a separate lock object.
            /// </summary>
            private Dictionary<int, DeviceData> busPopulation;

            #region Reset Locals
            /// <summary>
            /// True from ResetDevice until the reset ends. While it is true, VerifyDeviceExistence
            /// records a successful probe and a device removal does not close the port.
            /// </summary>
            private bool resetting;
            /// <summary>
            /// Backing field for ResetCompleted, which does the locked write.
            /// </summary>
            private bool resetCompleted;
            /// <summary>
            /// Set by VerifyDeviceExistence when a probe to the device being reset succeeds.
            /// ResetCheck reads it once a second.
            /// </summary>
            private bool resetDeviceOnline;

            /// <summary>
            /// Target of the reset probes, plus the callback that receives the outcome. ResetDevice
            /// sets all three, and DeviceChanged and ResetCheck clear resetCallback when the reset
            /// ends.
            /// </summary>
            private DeviceType resettingDeviceType;
            private int resettingZone;
            private DeviceResetCallback resetCallback;
            #endregion Reset Locals

            #endregion Connections to callbacks

            #region Locals - special for open/close
            /// <summary>
            /// Filled by This_DeviceJoinedBus, with a root device (IsRoot) inserted at the front
            /// and others appended. FilterDevices and CloseEmptyConnections trim it across
            /// locations.
            /// </summary>
            public List<WatbusEventArgs> ListOfDevices;    // used for fast access to building a wire connectivity diagram

            /// <summary>
            /// Zones requested over one or more DiscoverDevices calls, and zones that have answered
            /// so far. This_EventCommon raises DiscoveryComplete when the actual count reaches the
            /// expected one.
            /// </summary>
            private int ZoneCountExpected;
            private int ZoneCountActual;

            /// <summary>
            /// Closes the link for Close or for a removal reported by the link. This keeps the
            /// caller or the link's callback from waiting on the close.
            /// </summary>
            private Thread busClosingThread;
            /// <summary>
            /// Set when the link reports the device removed outside a reset. It makes IsOpen report
            /// false whatever the link says.
            /// </summary>
            private bool portClosed;
            #endregion Locals - special for open/close

            #region ILabView
            /// <summary>
            /// Creates the objects the s* methods share. The public constructor calls it, so they
            /// exist before any s* call; SemDiscovery is instead created per sDiscoverDevices call.
            /// </summary>
            private void LabVIEWConnection()
            {
                SemResponse = new AutoResetEvent(false);

                // Initial count 1 and maximum 1, so the first s* call enters at once and later
                // ones block until it releases.
                SemSync = new Semaphore(1, 1);

                sListOfAttributes = new List<WatbusAttributes>();
                sListOfInts = new List<int>();

                MaxRandomMembers = RESET_MAX_CHECKS;
            }
            /// <summary>
            /// Blocking device discovery over a zone range. It temporarily swaps the three device
            /// events for handlers that fill sListOfDevices and release SemDiscovery. It then
            /// returns once every zone in the range has been accounted for, either by being known
            /// already or by a join or not-on-bus report.
            /// </summary>
            public Dictionary<int, WatbusEventArgs> sDiscoverDevices(DeviceType Type, int ZoneIdBegin, int ZoneIdEnd)
            {
                // The current event delegates are saved here and put back after the wait, because
                // the assignments below replace them.
                WatbusEventHandler _DeviceJoinedBus;
                WatbusEventHandler _DeviceLeftBus;
                WatbusEventHandler _DeviceNotOnBus;

                sListOfDevices = new Dictionary<int, WatbusEventArgs>();
                // Number of zones to wait for. For example, zones 1 to 17 give 17.
                int _DiscoverCount = (ZoneIdEnd - ZoneIdBegin) + 1;

                _DeviceJoinedBus = DeviceJoinedBus;
                _DeviceLeftBus = DeviceLeftBus;
                _DeviceNotOnBus = DeviceNotOnBus;

                // Devices already in busPopulation of the requested type and inside the range go
                // straight into the result. DiscoverDevices will not send a discovery request for
                // them.
                foreach (int key in busPopulation.Keys)
                {
                    DeviceData pop = busPopulation[key];
                    if ((pop.DeviceParameters.deviceType == Type) && (pop.DeviceParameters.zone >= ZoneIdBegin) && (pop.DeviceParameters.zone <= ZoneIdEnd))
                        sListOfDevices.Add(pop.DeviceParameters.zone, pop.DeviceParameters);
                }
                // The initial count equals the devices already known, and the maximum equals the
                // range size. For zones 1 to 5 with two known devices, the count starts at 2, the
                // loop below waits 5 times, and so three more releases from the temporary handlers
                // are needed.
                SemDiscovery = new Semaphore(sListOfDevices.Count, _DiscoverCount);
                // Assigning rather than adding drops every subscriber, including the constructor's
                // This_ handlers. ListOfDevices and ZoneCountActual are therefore not updated by
                // this run until the saved delegates are restored.
                DeviceJoinedBus = new WatbusEventHandler(LabVIEWConnection_DeviceJoinedBus);
                DeviceLeftBus = new WatbusEventHandler(LabVIEWConnection_DeviceLeftBus);
                DeviceNotOnBus = new WatbusEventHandler(LabVIEWConnection_DeviceNotOnBus);

                // Unknown zones get a class read, whose reply leads to a join or not-on-bus event.
                // Known zones get an existence probe only.
                DiscoverDevices(Type, ZoneIdBegin, ZoneIdEnd);

                // One wait per zone in the range. The call blocks until that many releases have
                // happened, including the initial count.
                for (int i = 0; i < _DiscoverCount; i++)
                {
                    SemDiscovery.WaitOne();
                }
                // Restores the subscribers saved above, so later discovery goes back to the normal
                // handlers.
                DeviceJoinedBus = _DeviceJoinedBus;
                DeviceLeftBus = _DeviceLeftBus;
                DeviceNotOnBus = _DeviceNotOnBus;

                return sListOfDevices;
            }
            /// <summary>
            /// Adds the device under its zone and counts the zone as answered for sDiscoverDevices.
            /// </summary>
            void LabVIEWConnection_DeviceJoinedBus(object o, WatbusEventArgs e)
            {
                sListOfDevices.Add(e.zone, e);
                SemDiscovery.Release();
            }
            /// <summary>
            /// Drops a device reported as gone. It does not release the semaphore, so a departure
            /// does not count as an answer.
            /// </summary>
            void LabVIEWConnection_DeviceLeftBus(object o, WatbusEventArgs e)
            {
                sListOfDevices.Remove(e.zone);
            }
            /// <summary>
            /// A zone with no device still counts as answered, so the wait loop can finish.
            /// </summary>
            void LabVIEWConnection_DeviceNotOnBus(object o, WatbusEventArgs e)
            {
                SemDiscovery.Release();
            }
            /// <summary>
            /// Blocking form of DiscoverClasses. Under SemSync it sends the request with a private
            /// callback, waits on SemResponse, throws ApplicationException with the callback's
            /// message unless the status is CompletedSuccessfully, and copies the result. The other
            /// s* methods follow the same pattern.
            /// </summary>
            public int[] sDiscoverClasses(DeviceType Type, int ZoneId)
            {
                int[] Ret;
                // Held until the result has been copied, because the callback writes shared
                // fields.
                SemSync.WaitOne();

                try
                {
                    // The request is only queued here. sDiscoverClassesResponse runs later from
                    // ReceivedPacket, on a reply or on a ReplyTimeout frame.
                    DiscoverClasses(Type, ZoneId, sDiscoverClassesResponse);
                    // No timeout here. The wait ends when the callback sets the event, which
                    // happens for a failed or timed-out request too.
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    // Copied into a new array so the caller's result is unaffected when a later
                    // callback replaces sListOfInts.
                    Ret = sListOfInts.ToArray();
                    SemSync.Release();
                }
                catch
                {
                    // Releases SemSync on every failure, whether a range check threw before
                    // sending or the status check threw after the reply, and then rethrows.
                    SemSync.Release();
                    throw;
                }
                return Ret;
            }
            /// <summary>
            /// Stores the list and the status before Set, so the waiting thread reads both only
            /// after they are written.
            /// </summary>
            private void sDiscoverClassesResponse(List<int> classList, CallbackStatusInfo statusInfo)
            {
                sListOfInts = classList;
                SyncStatus = statusInfo;
                SemResponse.Set();
            }

            /// <summary>
            /// Blocking form of DiscoverInstances. The class id echoed by the reply is not passed
            /// back to the caller.
            /// </summary>
            public int[] sDiscoverInstances(DeviceType Type, int ZoneId, int ClassId)
            {
                int[] Ret;
                SemSync.WaitOne();

                try
                {
                    DiscoverInstances(Type, ZoneId, ClassId, sDiscoverInstancesResponse);
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    Ret = sListOfInts.ToArray();
                    SemSync.Release();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
                return Ret;
            }
            /// <summary>
            /// The classId argument is ignored; only the instance list and the status are stored.
            /// </summary>
            private void sDiscoverInstancesResponse(int classId, List<int> instanceList, CallbackStatusInfo statusInfo)
            {
                sListOfInts = instanceList;
                SyncStatus = statusInfo;
                SemResponse.Set();
            }

            /// <summary>
            /// Blocking form of DiscoverMembers, built the same way as sDiscoverClasses.
            /// </summary>
            public int[] sDiscoverMembers(DeviceType Type, int ZoneId, int ClassId)
            {
                int[] Ret;
                SemSync.WaitOne();

                try
                {
                    DiscoverMembers(Type, ZoneId, ClassId, sDiscoverMembersResponse);
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    Ret = sListOfInts.ToArray();
                    SemSync.Release();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
                return Ret;
            }
            /// <summary>
            /// The member list replaces sListOfInts by reference.
            /// </summary>
            private void sDiscoverMembersResponse(int classId, List<int> membersList, CallbackStatusInfo statusInfo)
            {
                sListOfInts = membersList;
                SyncStatus = statusInfo;
                SemResponse.Set();
            }

            /// <summary>
            /// Blocking form of DiscoverName that returns the class's name id.
            /// </summary>
            public int sDiscoverName(DeviceType Type, int ZoneId, int ClassId)
            {
                int Ret;
                SemSync.WaitOne();

                try
                {
                    DiscoverName(Type, ZoneId, ClassId, sDiscoverNameResponse);
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    // The callback leaves the name id as the only element of sListOfInts.
                    Ret = sListOfInts[0];
                    SemSync.Release();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
                return Ret;
            }
            /// <summary>
            /// Clears and refills the list that sListOfInts currently refers to, which may be a
            /// list an earlier callback delivered.
            /// </summary>
            private void sDiscoverNameResponse(int classId, int nameId, CallbackStatusInfo statusInfo)
            {
                sListOfInts.Clear();
                sListOfInts.Add(nameId);

                SyncStatus = statusInfo;
                SemResponse.Set();
            }

            /// <summary>
            /// Blocking read of one member. ReadType selects a value-only or a
            /// value-with-attributes request, and the decoded WatbusAttributes is returned.
            /// </summary>
            public WatbusAttributes sGetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits
                , eReadType ReadType)
            {
                WatbusAttributes Ret;
                SemSync.WaitOne();

                try
                {
                    // GetValue accepts any Delegate, and the decoder later casts it to the type it
                    // expects: ProcessGetValueResponse to GetSetValueResponse and
                    // ProcessGetAllAttributesResponse to GetAllAttributesResponse.
                    // sGetValueResponse fits both signatures, so it is wrapped in the delegate
                    // type matching the read.
                    if (ReadType == eReadType.eREAD_TYPE_VALUE_ONLY)
                    {
                        GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, ReadType, TemperatureUnits, new GetSetValueResponse(sGetValueResponse));
                    }
                    else
                    {
                        GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, ReadType, TemperatureUnits, new GetAllAttributesResponse(sGetValueResponse));
                    }
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    // The callback stores exactly one WatbusAttributes.
                    Ret = sListOfAttributes[0];
                    SemSync.Release();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
                return Ret;
            }
            /// <summary>
            /// Shared by sGetValue and every sSetValue overload. It keeps the decoded member as the
            /// single element of sListOfAttributes.
            /// </summary>
            private void sGetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
            {
                sListOfAttributes.Clear();
                sListOfAttributes.Add(memberAttributes);
                SyncStatus = statusInfo;
                SemResponse.Set();
            }

            /// <summary>
            /// Blocking set of an integer value. The device's echo is stored by the callback but
            /// discarded here; only the status decides between returning and throwing.
            /// </summary>
            public void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, long Value, eTemperatureUnits TemperatureUnits)
            {
                SemSync.WaitOne();

                try
                {
                    SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Representation, Value, TemperatureUnits, sGetValueResponse);
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    SemSync.Release();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
                return;
            }
            /// <summary>
            /// Blocking set of a floating-point value, using the same pattern as the integer
            /// overload.
            /// </summary>
            public void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, float Value, eTemperatureUnits TemperatureUnits)
            {
                SemSync.WaitOne();

                try
                {
                    SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, sGetValueResponse);
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    SemSync.Release();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
                return;
            }
            /// <summary>
            /// Blocking set of a string value. A null string throws ArgumentNullException before
            /// anything is sent.
            /// </summary>
            public void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, string Value, eTemperatureUnits TemperatureUnits)
            {
                SemSync.WaitOne();

                try
                {
                    SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, sGetValueResponse);
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    SemSync.Release();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
                return;
            }
            /// <summary>
            /// Blocking set of a parameter reference (class, member, instance) as the member's
            /// value.
            /// </summary>
            public void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, Cmi Value, eTemperatureUnits TemperatureUnits)
            {
                SemSync.WaitOne();

                try
                {
                    SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, sGetValueResponse);
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    SemSync.Release();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
                return;
            }
            /// <summary>
            /// Blocking set of a list of bytes or 16-bit numbers, chosen by Representation.
            /// </summary>
            public void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, int[] Value, eTemperatureUnits TemperatureUnits)
            {
                SemSync.WaitOne();

                try
                {
                    // The array is copied into a new list for the callback-based overload.
                    SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Representation, new List<int>(Value), TemperatureUnits, sGetValueResponse);
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                    {
                        throw new ApplicationException(SyncStatus.Message);
                    }
                    SemSync.Release();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
                return;
            }

            /// <summary>
            /// Blocking multi-member read that splits Members into batches of MaxRandomMembers and
            /// concatenates the decoded results in request order. It empties the caller's Members
            /// list as it goes.
            /// </summary>
            public WatbusAttributes[] sGetRandomAttributes(DeviceType Type, int ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits)
            {
                SemSync.WaitOne();

                try
                {
                    // Capacity matches the member count, though a batch can return fewer entries
                    // than it asked for.
                    List<WatbusAttributes> Ret = new List<WatbusAttributes>(Members.Count);

                    while (Members.Count > 0)
                    {
                        // With 45 members and MaxRandomMembers at 20, the batches are 20, 20 and
                        // 5, so three requests and three waits.
                        int _Count = Math.Min(Members.Count, this.MaxRandomMembers);
                        List<Cmi> _Cmi = Members.GetRange(0, _Count);
                        Members.RemoveRange(0, _Count);

                        // Every batch asks for the same attribute list. A failed batch throws, and
                        // results from earlier batches are then discarded.
                        GetRandomAttributes(Type, ZoneId, _Cmi, Attributes, TemperatureUnits, sGetRandomAttributesResponse);
                        SemResponse.WaitOne();
                        if (SyncStatus.Status != CallbackStatus.CompletedSuccessfully)
                        {
                            throw new ApplicationException(SyncStatus.Message);
                        }
                        // sListOfAttributes is the list the callback received for this batch.
                        Ret.AddRange(sListOfAttributes);
                    }
                    // Released before returning on success; the catch below releases on failure.
                    SemSync.Release();
                    return Ret.ToArray();
                }
                catch
                {
                    SemSync.Release();
                    throw;
                }
            }
            /// <summary>
            /// Array form that copies both arrays into lists. The caller's arrays stay untouched
            /// even though the list overload consumes its Members list.
            /// </summary>
            public WatbusAttributes[] sGetRandomAttributes(DeviceType Type, int ZoneId, Cmi[] Members, AttributeId[] Attributes, eTemperatureUnits TemperatureUnits)
            {
                List<Cmi> _Members = new List<Cmi>(Members);
                List<AttributeId> _Attributes = new List<AttributeId>(Attributes);
                return sGetRandomAttributes(Type, ZoneId, _Members, _Attributes, TemperatureUnits);
            }
            /// <summary>
            /// Two-dimensional form in which each row is one member, read as columns class, member,
            /// instance.
            /// </summary>
            public WatbusAttributes[] sGetRandomAttributes(DeviceType Type, int ZoneId, int[,] Members, AttributeId[] Attributes, eTemperatureUnits TemperatureUnits)
            {
                int _Rows = Members.GetLength(0);
                int _Cols = Members.GetLength(1);

                // Any column count other than 3 is rejected before anything is sent.
                if (_Cols != 3)
                {
                    throw new ApplicationException(string.Format("Expected 3 columns, got {0}", _Cols));
                }
                List<Cmi> _Members = new List<Cmi>(_Rows);
                for (int row = 0; row < _Rows; row++)
                {
                    int _ClassId;
                    int _MemberId;
                    int _InstanceId;

                    // Column 1 is the member id and column 2 the instance id, in the order the Cmi
                    // constructor is called below.
                    _ClassId = Members[row, 0];
                    _MemberId = Members[row, 1];
                    _InstanceId = Members[row, 2];

                    _Members.Add(new Cmi(_ClassId, _MemberId, _InstanceId));
                }
                List<AttributeId> _Attributes = new List<AttributeId>(Attributes);
                return sGetRandomAttributes(Type, ZoneId, _Members, _Attributes, TemperatureUnits);
            }
            /// <summary>
            /// Flat form in which consecutive triples are class, member, instance.
            /// </summary>
            public WatbusAttributes[] sGetRandomAttributes(DeviceType Type, int ZoneId, int[] Members, AttributeId[] Attributes, eTemperatureUnits TemperatureUnits)
            {
                int _Rows = Members.Length / 3;
                // The length must be a multiple of 3. A 7-element array throws; a 6-element array
                // gives two members.
                if ((Members.Length % 3) != 0)
                {
                    throw new ApplicationException("Insufficient elements");
                }

                List<Cmi> _Members = new List<Cmi>(_Rows);
                int i = 0;
                while (i < Members.Length)
                {
                    int _ClassId;
                    int _MemberId;
                    int _InstanceId;

                    // Each pass consumes exactly three elements, so the loop ends on the array's
                    // end.
                    _ClassId = Members[i++];
                    _MemberId = Members[i++];
                    _InstanceId = Members[i++];

                    _Members.Add(new Cmi(_ClassId, _MemberId, _InstanceId));
                }
                List<AttributeId> _Attributes = new List<AttributeId>(Attributes);
                return sGetRandomAttributes(Type, ZoneId, _Members, _Attributes, TemperatureUnits);
            }
            /// <summary>
            /// Replaces the result slot with the callback's list by reference.
            /// </summary>
            private void sGetRandomAttributesResponse(List<WatbusAttributes> memberAttributes, CallbackStatusInfo statusInfo)
            {
                sListOfAttributes = memberAttributes;
                SyncStatus = statusInfo;
                SemResponse.Set();
            }

            // Maximum time to wait for each location during location discovery.
            public static int SerialTimeoutMs { get; set; }
            /// <summary>
            /// The USB and Ethernet limits work like the serial one: DiscoverLocations picks the
            /// limit by the location's interface. The static constructor starts all three at 5000
            /// ms.
            /// </summary>
            public static int UsbTimeoutMs { get; set; }
            public static int EthernetTimeoutMs { get; set; }

            #endregion ILabView
            #region Location Discovery
            /// <summary>
            /// Raised once a DiscoverLocations run has every remaining connection complete, with
            /// those connections as the argument. It can fire on a discovery callback thread or
            /// synchronously inside DiscoverLocations.
            /// </summary>
            public static event LocationDiscoveryEventHandler LocationDiscoveryComplete;

            /// <summary>
            /// Runs before any static member is used, so the three timeouts have defaults even if
            /// they are never set.
            /// </summary>
            static WatbusConnection()
            {
                SerialTimeoutMs = 5000;
                UsbTimeoutMs = 5000;
                EthernetTimeoutMs = 5000;
            }

            /// <summary>
            /// Discover a list of Watbus Locations
            /// </summary>
            /// <param name="ListOfLocations">A List of Watbus locations to open</param>
            public static void DiscoverLocations(List<WatbusLocation> ListOfLocations)
            {
                // Starts empty with a maximum of 1. Each connection's DiscoveryComplete releases
                // it once, and DiscoverLocations takes one release per connection it waits on.
                SemLocationDiscovery = new Semaphore(0, 1);

                // A new list and count for this run; connections from an earlier run are not
                // carried over.
                ListOfConnections = new List<IWatbusData>();
                LocationsComplete = 0;

                #region Open, connect, query
                foreach (WatbusLocation Location in ListOfLocations)
                {
                    // SIM locations are skipped, and a connection that does not report open is
                    // neither added nor subscribed.
                    if (Location.Interface != InterfaceType.SIM)
                    {
                        IWatbusData wc = WatbusFactory.GetWatbusConnection(Location);

                        if (wc.IsOpen())
                        {
                            // Static_DiscoveryComplete tells DiscoverLocations and
                            // TryDiscoveryComplete that this connection has finished.
                            wc.DiscoveryComplete += new WatbusEventHandler(Static_DiscoveryComplete);
                            ListOfConnections.Add(wc);
                        }
                    }
                }
                // With no open connection, TryDiscoveryComplete sees 0 complete against 0
                // connections and raises the event with an empty list.
                if (ListOfConnections.Count == 0)
                {
                    TryDiscoveryComplete();
                    return;
                }

                // Connections are handled one after another: each is fully waited on before the
                // next starts, so the worst case is the sum of their timeouts.
                for (int i = 0; i < ListOfConnections.Count; i++)
                {
                    // The factory's result is cast to this class to reach Location,
                    // pendingResponses and DiscoverDevices.
                    WatbusConnection _WatbusConnection = (WatbusConnection)ListOfConnections[i];
                    int _MaximumWaitTimeMs;

                    // Ethernet and USB query controllers in zones 1 to 17. Serial queries three
                    // device types, and since the calls follow each other, their 8, 4 and 17 zones
                    // add up to 29 expected answers as long as earlier zones have not all answered
                    // in between.
                    switch (_WatbusConnection.Location.Interface)
                    {
                        case InterfaceType.Ethernet:
                            _MaximumWaitTimeMs = EthernetTimeoutMs;
                            _WatbusConnection.DiscoverDevices(DeviceType.Controller, 1, 17);
                            break;
                        case InterfaceType.Usb:
                            _MaximumWaitTimeMs = UsbTimeoutMs;
                            _WatbusConnection.DiscoverDevices(DeviceType.Controller, 1, 17);
                            break;
                        case InterfaceType.Serial:
                            _MaximumWaitTimeMs = SerialTimeoutMs;
                            _WatbusConnection.DiscoverDevices(DeviceType.RUI, 1, 8);
                            _WatbusConnection.DiscoverDevices(DeviceType.CommsCard, 1, 4);
                            _WatbusConnection.DiscoverDevices(DeviceType.Controller, 1, 17);
                            break;
                        // Any other interface gets no discovery request and no wait, and the loop
                        // moves on.
                        default:
                            continue;
                    }

                    // Polls every 50 ms until the link's queue and the pending replies are both
                    // empty, so the timeout below counts only from when all requests have been
                    // answered.
                    while(_WatbusConnection.TotalPendingRequests > 0 || _WatbusConnection.pendingResponses.Count > 0)
                    {
                        Thread.Sleep(50);
                    }

                    // Waits for this connection's DiscoveryComplete release, or up to the
                    // interface's limit.
                    bool _Signaled = SemLocationDiscovery.WaitOne(_MaximumWaitTimeMs);
                    if (_Signaled == false)
                    {
                        // A connection that did not finish in time is dropped and closed.
                        // TryDiscoveryComplete then checks whether the remaining ones are already
                        // complete, and i-- makes the next pass read the entry that moved into
                        // this index.
                        ListOfConnections.Remove(_WatbusConnection);
                        _WatbusConnection.Close();
                        TryDiscoveryComplete();
                        i--;
                    }
                }
                #endregion
            }
            /// <summary>
            /// Handler for every participating connection's DiscoveryComplete. It wakes
            /// DiscoverLocations and counts the finished location.
            /// </summary>
            static void Static_DiscoveryComplete(object o, WatbusEventArgs e)
            {
                WatbusConnection wc = (WatbusConnection)o;
                // Events from connections no longer in the list, such as one dropped after a
                // timeout, are ignored.
                if (!(o is WatbusConnection) || ListOfConnections.Contains(wc) == false)
                {
                    return;
                }
                // Wakes the wait in DiscoverLocations before the completion count is updated.
                SemLocationDiscovery.Release();
                LocationsComplete++;
                TryDiscoveryComplete();
            }
            /// <summary>
            /// Finishes location discovery once every remaining connection has reported complete:
            /// devices are filtered, empty connections closed, and LocationDiscoveryComplete
            /// raised.
            /// </summary>
            private static void TryDiscoveryComplete()
            {
                // With 3 connections of which one has finished and one has been dropped after a
                // timeout, the count is 1 against 2 and the method returns. When the last one
                // finishes, 2 against 2 goes on.
                if (LocationsComplete < ListOfConnections.Count)
                {
                    return;
                }

                // Filtering comes first, so a connection left with no devices after duplicates are
                // removed is closed in the next step.
                FilterDevices();
                CloseEmptyConnections();

                if (LocationDiscoveryComplete != null)
                {
                    LocationDiscoveryComplete(ListOfConnections);
                }
                return;
            }
            /// <summary>
            /// Filters the devices discovered in separate locations.
            /// A gateway device is kept only in the location that connects to it, and a device
            /// discovered in more than one location is kept only in the location of the most preferred gateway,
            /// or in all of them when none of them has a gateway.
            /// </summary>
            private static void FilterDevices()
            {
                // First pass: each location that has a root device removes that device's copies
                // from the other locations, as PullRoot decides.
                foreach (WatbusConnection IterateConnection in ListOfConnections)
                {
                    WatbusEventArgs RootDevice = IterateConnection.ListOfDevices.Find(x => x.IsRoot == true);

                    if (RootDevice != null)
                    {
                        PullRoot(IterateConnection, RootDevice);
                    }
                }
                // Second pass gathers every device from every location, duplicates included.
                List<WatbusEventArgs> _AllDevices = new List<WatbusEventArgs>();
                foreach ( WatbusConnection IterateConnection in ListOfConnections )
                {
                    _AllDevices.AddRange(IterateConnection.ListOfDevices);
                }

                // Root devices take no part in duplicate removal; PullRoot has already handled
                // them.
                List<WatbusEventArgs> _SearchDevices = _AllDevices.FindAll(x => x.IsRoot == false);

                /************************************************
                 * Identify devices duplicated among multiple locations and remove the dups
                 ************************************************/
                while (_SearchDevices.Count > 0)
                {
                    // Takes the first remaining device, collects every equal copy by
                    // WatbusEventArgs.Equals and removes them all from the search list. Each
                    // distinct device is therefore examined once and the loop ends.
                    WatbusEventArgs Device = _SearchDevices[0];
                    List<WatbusEventArgs> _CommonDevices = _SearchDevices.FindAll(x => x.Equals(Device));

                    _SearchDevices.RemoveAll(x => x.Equals(Device));

                    // Only a device seen in more than one location needs a decision.
                    if (_CommonDevices.Count > 1)
                    {
                        RemoveCommonDevice(_CommonDevices[0]);
                    }
                }
            }
            /// <summary>
            /// Removes a root device's copies from other locations. An Ethernet root is removed
            /// wherever it appears; a USB root is removed only where that location also marks its
            /// copy as root; other interfaces are left alone.
            /// </summary>
            private static void PullRoot(WatbusConnection RootCnxn, WatbusEventArgs RootDevice)
            {
                // Only a device flagged as root is pulled.
                if (RootDevice.IsRoot == false)
                {
                    return;
                }
                foreach (WatbusConnection IterateConnection in ListOfConnections)
                {
                    if (IterateConnection.Equals(RootCnxn))
                    {
                        continue;
                    }
                    foreach (WatbusEventArgs IterateDevice in IterateConnection.ListOfDevices)
                    {
                        if (IterateDevice.Equals(RootDevice))
                        {
                            // For a USB root both copies must be roots, because each USB location
                            // may see the same gateway as its own root.
                            if ((RootDevice.busInterfaceType == InterfaceType.Ethernet) || ((RootDevice.busInterfaceType == InterfaceType.Usb) && (IterateDevice.IsRoot == true)))
                            {
                                // Removing from the list inside the foreach is possible only
                                // because the break below leaves the loop before the enumerator
                                // advances again.
                                IterateConnection.ListOfDevices.Remove(IterateDevice);
                            }
                            break;  // off-diagonal, only one instance will match
                        }
                    }
                }
            }
            /// <summary>
            /// Decides which locations keep a device seen through several of them. It picks the
            /// most preferred gateway among those locations' root devices and removes the device
            /// from every location that does not contain that gateway.
            /// </summary>
            private static void RemoveCommonDevice(WatbusEventArgs Device)
            {
                /********
                 * Find the gateway device of every location the device exists in
                 *******/
                WatbusEventArgs GatewayDevice = null;

                // Only locations that contain this device take part in choosing the gateway.
                foreach (WatbusConnection IterateConnection in ListOfConnections)
                {
                    if (IterateConnection.ListOfDevices.Exists(x => x.Equals(Device)))
                    {
                        WatbusEventArgs _GatewayDeviceTemp = IterateConnection.ListOfDevices.Find(x => x.IsRoot == true);
                        if (_GatewayDeviceTemp != null)
                        {
                            // A candidate replaces the current choice when it is the first found,
                            // when it is Ethernet and the current one is not, when it is an
                            // Ethernet RMA+ gateway, or when it is an Ethernet INTC gateway and
                            // the current one is not RMA+. For an Ethernet RMA+ and a USB gateway,
                            // the RMA+ wins in either order.
                            if ((GatewayDevice == null) ||  //First gateway device found
                                ((_GatewayDeviceTemp.busInterfaceType == InterfaceType.Ethernet) && (GatewayDevice.busInterfaceType != InterfaceType.Ethernet)) || //Give more weight to an Ethernet location
                                ((_GatewayDeviceTemp.busInterfaceType == InterfaceType.Ethernet) && (_GatewayDeviceTemp.hardwareId == cHARDWARE_ID_RMA_PLUS)) || //RMA+ is the best choice if the gateway is connected via Ethernet
                                ((_GatewayDeviceTemp.busInterfaceType == InterfaceType.Ethernet) && (_GatewayDeviceTemp.hardwareId == cHARDWARE_ID_IXVATIX_INTC) && (GatewayDevice.hardwareId != cHARDWARE_ID_RMA_PLUS))) 
                            {
                                GatewayDevice = _GatewayDeviceTemp;
                            }
                        }
                    }
                }
                // With no root in any of those locations, every copy stays.
                if (GatewayDevice == null)
                {
                    return;
                }
                // A location keeps the device only if its list contains the chosen gateway. With
                // the device in Ethernet location A, whose gateway is chosen, and USB location B,
                // B's copy is removed.
                foreach (WatbusConnection IterateConnection in ListOfConnections)
                {
                    if (IterateConnection.ListOfDevices.Exists(x => x.Equals(GatewayDevice)) == false)
                    {
                        IterateConnection.ListOfDevices.RemoveAll(x => x.Equals(Device));
                    }
                }
            }
            /// <summary>
            /// Closes and drops every connection left with no devices. a-- makes the next pass read
            /// the entry that moved into the freed index.
            /// </summary>
            static void CloseEmptyConnections()
            {
                for (int a = 0; a < ListOfConnections.Count; a++)
                {
                    WatbusConnection ConnectionToTest = (WatbusConnection)ListOfConnections[a];
                    if (ConnectionToTest.ListOfDevices.Count == 0)
                    {
                        ListOfConnections.Remove(ConnectionToTest);
                        ConnectionToTest.Close();
                        a--;
                    }
                }
            }
            
            #endregion Location Discovery

            #region Connection

            /// <summary>
            ///  Called after the connection has been closed.
            /// </summary>
            public event WatbusEventHandler BusClosed;

            /// <summary>
            ///  Called just before a connection is closed if the user wants to cancel the close command.
            /// </summary>
            public event WatbusEventHandler BusClosing;

            /// <summary>
            /// False once the link has reported the device removed, even if the link object still
            /// reports open.
            /// </summary>
            public bool IsOpen()
            {
                if (portClosed)
                {
                    return false;
                }
                return connection.IsOpen;
            }

            /// <summary>
            ///  Get the current number of pending requests.  To be used with DiscoveryComplete.
            /// </summary>
            public int TotalPendingRequests
            {
                get
                {
                    // Counts requests waiting in the link's queue, not entries in
                    // pendingResponses; DiscoverLocations checks both before it starts waiting.
                    return connection.QueueSize;
                }
            }

            /// <summary>
            /// Get the typical amount of time per queued request (in milliseconds).
            /// </summary>
            public int TypicalRequestTimeInMilliseconds
            {
                get
                {
                    // Casting to int drops the fractional milliseconds, so 12.9 ms reads as 12.
                    return (int)connection.TypicalTimePerQueueItem.TotalMilliseconds;
                }
            }
            /// <summary>
            ///  The location of the connection: interface (serial/USB/ethernet), type and address.
            /// </summary>
            public WatbusLocation Location { get; set; }

            #endregion Connection

            #region Discover
            /// <summary>
            /// Called after all devices have been discovered.
            /// </summary>
            public event WatbusEventHandler DiscoveryComplete;
            /// <summary>
            /// The constructor subscribes This_DeviceJoinedBus. The event is raised from the
            /// discovery chain while busPopulation is locked, or from DiscoverDevices for a device
            /// already known, at most once per DeviceData thanks to CalledDeviceJoinedBusEvent.
            /// </summary>
            public event WatbusEventHandler DeviceJoinedBus;
            /// <summary>
            /// Raised when a reply times out for a known device, when a zone answers with a
            /// different part or serial number, and for every known device when the bus is closed.
            /// </summary>
            public event WatbusEventHandler DeviceLeftBus;
            /// <summary>
            /// Raised when the class read of a zone fails or times out. The constructor subscribes
            /// This_DeviceNotOnBus so that empty zones count toward DiscoveryComplete.
            /// </summary>
            public event WatbusEventHandler DeviceNotOnBus;

            /// <summary>
            /// Start a discovery of devices on the bus.  To be used for Plug and Play runtime discovery.  Called for you for Location Discovery.
            /// </summary>
            /// <param name="deviceType">Controller or Comms Card.</param>
            /// <param name="startingZone">The starting address for a range of Zones.</param>
            /// <param name="endingZone">The ending address for a range of Zones.</param>
            public void DiscoverDevices(DeviceType deviceType, int startingZone, int endingZone)
            {
                // When the earlier round has finished, or nothing was ever requested (0 >= 0),
                // counts and the known population are cleared. Every device is then rediscovered
                // from scratch.
                if (ZoneCountActual >= ZoneCountExpected)
                {
                    ZoneCountExpected = 0;
                    ZoneCountActual = 0;
                    busPopulation.Clear();
                    ListOfDevices.Clear();
                }
                // Adds this range to the expected answers. Zones 1 to 17 add 17; a second call
                // before those answer adds to the total instead of resetting it.
                ZoneCountExpected += (endingZone - startingZone) + 1;

                for (int zone = startingZone; zone <= endingZone; zone++)
                {
                    // An unknown zone gets a class read. Its reply goes to
                    // DiscoverDeviceResponseHandler, which raises either a join (through the
                    // discovery chain) or DeviceNotOnBus.
                    if (!busPopulation.ContainsKey(DeviceHash(deviceType, zone)))
                    {
                        DiscoverDevice(deviceType, zone, DiscoverDeviceResponseHandler);
                    }
                    else
                    {
                        // A known device is reported as joined only if this DeviceData has not
                        // been reported yet. A handler that throws leaves the flag false, so the
                        // event is tried again next time.
                        if ((DeviceJoinedBus != null) && (busPopulation[DeviceHash(deviceType, zone)].CalledDeviceJoinedBusEvent == false))
                        {
                            try
                            {
                                DeviceJoinedBus(this, busPopulation[(DeviceHash(deviceType, zone))].DeviceParameters);
                                busPopulation[DeviceHash(deviceType, zone)].CalledDeviceJoinedBusEvent = true;
                            }
                            catch (System.Exception ex)
                            {
                                DebugException(ex);
                            }
                        }
                        // Probes a known device. The reply matters only during a reset; otherwise
                        // VerifyDeviceExistence ignores it.
                        GetValue(deviceType, zone, 0x01, 0x01, 0x01, VerifyDeviceExistence);
                    }
                }
                return;
            }
            /// <summary>
            /// Callback for existence probes. It marks the device online only while a reset runs,
            /// for ResetCheck to notice.
            /// </summary>
            private void VerifyDeviceExistence(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
            {
                if(statusInfo.Status == CallbackStatus.CompletedSuccessfully && resetting == true)
                {
                    resetDeviceOnline = true;
                }
            }
            /// <summary>
            /// Gives every type and zone pair its own key. For a type whose enum value is 1 and
            /// zone 5, (1 + 1) * 256 + 5 = 517. Zones are kept within 1 to 255, so the key decodes
            /// back as 517 / 256 - 1 = 1 and 517 % 256 = 5.
            /// </summary>
            private int DeviceHash(DeviceType deviceType, int zone)
            {
                return (((int)deviceType + 1) * 256) + zone;
            }
            /// <summary>
            /// Reply to the class 1, instance 1 read made by DiscoverDevice. It fills a
            /// WatbusEventArgs from the members, then adds a new device, replaces a changed one, or
            /// reports the zone empty, and starts the function-code request that continues
            /// discovery.
            /// </summary>
            private void DiscoverDeviceResponseHandler(DeviceType deviceType, int zone, Dictionary<int, WatbusAttributes> memberCollection, CallbackStatusInfo statusInfo)
            {
                // Interface and location come from the link, so every device of this connection
                // carries the same bus identity.
                WatbusEventArgs thisDevice = new WatbusEventArgs();
                thisDevice.busInterfaceType = connection.BusInterfaceType;
                thisDevice.busLocation = connection.BusLocation;
                thisDevice.deviceType = deviceType;
                thisDevice.zone = zone;

                if (statusInfo.Status == CallbackStatus.CompletedSuccessfully)
                {
                    // Each property comes from a fixed member id of the class read.
                    thisDevice.hardwareId = (int)memberCollection[1].ValueAsLong;
                    thisDevice.partNumber = memberCollection[9].ValueAsString;
                    thisDevice.prototypeVersion = (int)memberCollection[4].ValueAsLong;
                    thisDevice.releaseVersion = (int)memberCollection[3].ValueAsLong;
                    thisDevice.revision = (string)memberCollection[17].ValueAsString;
                    thisDevice.serialNumber = (int)memberCollection[7].ValueAsLong;
                    thisDevice.buildNumber = (int)memberCollection[5].ValueAsLong;
                    thisDevice.dateCode = (int)memberCollection[8].ValueAsLong;
                    // The device counts as OK only when member 16 holds this single value; any
                    // other value gives false.
                    if (memberCollection[16].ValueAsLong == 0x8A)
                    {
                        thisDevice.deviceOK = true;
                    }
                    else
                    {
                        thisDevice.deviceOK = false;
                    }
                    thisDevice.firmwareId = (int)memberCollection[2].ValueAsLong;
                    thisDevice.name = (string)memberCollection[11].ValueAsString;
                    // A new device is stored with DiscoverState at the functions stage, and its
                    // function codes are requested next.
                    if (!busPopulation.ContainsKey(DeviceHash(deviceType, zone)))
                    {
                        busPopulation.Add(DeviceHash(deviceType, zone), new DeviceData(thisDevice));
                        GetDeviceFunctionCodes(deviceType, zone);
                    }
                    else
                    {
                        // A device whose part number or serial number differs from the stored one
                        // is treated as a replacement: the old entry is reported as left and
                        // removed, and the new one is added and queried again.
                        if ((thisDevice.partNumber != (string)busPopulation[DeviceHash(deviceType, zone)].DeviceParameters.partNumber) || (thisDevice.serialNumber != busPopulation[DeviceHash(deviceType, zone)].DeviceParameters.serialNumber))
                        {
                            if (DeviceLeftBus != null)
                            {
                                try
                                {
                                    DeviceLeftBus(this, busPopulation[(DeviceHash(deviceType, zone))].DeviceParameters);
                                }
                                catch (System.Exception ex)
                                {
                                    DebugException(ex);
                                }
                            }
                            // Only the removal is inside the lock; the Add after it is not.
                            lock (busPopulation)
                            {
                                busPopulation.Remove(DeviceHash(deviceType, zone));
                            }
                            busPopulation.Add(DeviceHash(deviceType, zone), new DeviceData(thisDevice));
                            GetDeviceFunctionCodes(deviceType, zone);
                        }
                    }
                }
                else
                {
                    // A failed read, timeouts included, reports the zone as having no device;
                    // thisDevice then carries only the bus, type and zone.
                    if (DeviceNotOnBus != null)
                    {
                        try
                        {
                            DeviceNotOnBus(this, thisDevice);
                        }
                        catch (System.Exception ex)
                        {
                            DebugException(ex);
                        }
                    }
                }
            }
            /// <summary>
            /// Own subscriber to DeviceJoinedBus. It puts a root device at the front of
            /// ListOfDevices, so FilterDevices' Find returns it first, and counts the zone as
            /// answered.
            /// </summary>
            private void This_DeviceJoinedBus(object o, WatbusEventArgs e)
            {
                if (e.IsRoot == true)
                {
                    ListOfDevices.Insert(0, e);
                }
                else
                {
                    ListOfDevices.Add(e);
                }
                This_EventCommon();
            }
            /// <summary>
            /// An empty zone counts as answered as well, so DiscoveryComplete can fire when some
            /// zones hold no device.
            /// </summary>
            private void This_DeviceNotOnBus(object o, WatbusEventArgs e)
            {
                This_EventCommon();
            }
            /// <summary>
            /// Counts one answer and raises DiscoveryComplete, with null arguments, whenever the
            /// answers reach or pass the expected number. Each further answer without a new
            /// DiscoverDevices call raises it again.
            /// </summary>
            private void This_EventCommon()
            {
                ZoneCountActual++;
                if (ZoneCountActual >= ZoneCountExpected)
                {
                    if (DiscoveryComplete != null)
                    {
                        DiscoveryComplete(this, null);
                    }
                }
            }
            #endregion Discover

            #region Constructor/Deconstructor
            /// <summary>
            /// Sets up counts, ListOfDevices and the own event handlers. It runs before the public
            /// constructor's body, which creates the dictionaries.
            /// </summary>
            private WatbusConnection()
            {
                ZoneCountExpected = 0;
                ZoneCountActual = 0;
                ListOfDevices = new List<WatbusEventArgs>();

                DeviceJoinedBus += new WatbusEventHandler(This_DeviceJoinedBus);
                DeviceNotOnBus += new WatbusEventHandler(This_DeviceNotOnBus);
            }
            /// <summary>
            /// Binds this connection to a link. It creates the pending-reply and population tables,
            /// registers the receive and device-change callbacks with the link, and prepares the
            /// objects the s* methods use.
            /// </summary>
            public WatbusConnection(IWatbusLink myLinkLayer)
                : this()
            {
                // A null link throws before anything is registered.
                if (myLinkLayer == null)
                {
                    throw new ArgumentNullException("myLinkLayer", "Watbus Link cannot be null when instantiating a WatbusConnection.");
                }

                connection = myLinkLayer;
                pendingResponses = new Dictionary<uint, ResponseData>();
                busPopulation = new Dictionary<int, DeviceData>();

                // From here on the link can call ReceivedPacket and DeviceChanged, possibly on its
                // own thread.
                connection.RegisterReceivedPacketMethod(ReceivedPacket);
                connection.RegisterDeviceChangedMethod(this.DeviceChanged);
                // Location stays null until something sets it. Discover_DeviceClassesResponse and
                // Discover_GetMultipleAttributesResponse read Location, so it must be set before
                // discovery replies arrive.
                Location = null;
                LabVIEWConnection();    // special for labview
            }
            /// <summary>
            /// Closes the link when the object is collected. Errors are dropped because a finalizer
            /// has nobody to report them to.
            /// </summary>
            ~WatbusConnection()
            {
                if (connection != null)
                {
                    try
                    {
                        connection.Close(true);
                    }
                    catch (System.Exception ex)
                    {
                        DebugException(ex);
                    }
                    finally
                    {
                        connection = null;
                    }
                }
            }
            #endregion Constructor

            #region Close

            /// <summary>
            /// Empty body: exceptions passed here, mostly from user event handlers and callbacks,
            /// are discarded.
            /// </summary>
            private void DebugException(System.Exception ex)
            {
            }
            /// <summary>
            /// Starts closing. BusClosing handlers may cancel through busArgs.Cancel; otherwise the
            /// link is closed on busClosingThread, known devices are reported as left, and
            /// BusClosed is raised.
            /// </summary>
            public void Close()
            {
                // Clearing resetCallback first means a reset in progress has no callback left to
                // report to. This happens even when a Close is already under way.
                resetCallback = null;
                if (IsClosing == true)
                {
                    return;
                }
                // Set before the handlers run, so a second Close from inside a BusClosing handler
                // returns at once.
                IsClosing = true;
                WatbusEventArgs busArgs = new WatbusEventArgs();
                busArgs.busInterfaceType = connection.BusInterfaceType;
                busArgs.busLocation = connection.BusLocation;

                if (BusClosing != null)
                {
                    try
                    {
                        BusClosing(this, busArgs);
                    }
                    catch (System.Exception ex)
                    {
                        // A handler's exception is wrapped and rethrown. IsClosing stays true, so
                        // later Close calls return without closing.
                        throw new System.ApplicationException("Error attempting to call BusClosing event in Close() in WatbusConnection", ex);
                    }
                }
                // Cancel is read after every handler has had a chance to set it.
                if (!busArgs.Cancel)
                {
                    // Closing runs on its own thread, so Close returns before the link is closed
                    // and before BusClosed fires.
                    busClosingThread = new Thread(new ThreadStart(closeBus));
                    busClosingThread.Name = "busClosingThread";
                    busClosingThread.Start();
                }
            }
            /// <summary>
            /// Body of busClosingThread. It closes the link, reports each known device as left,
            /// then raises BusClosed.
            /// </summary>
            private void closeBus()
            {
                try
                {
                    // Link errors are discarded so that the device events and BusClosed still
                    // fire.
                    connection.Close(true);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
                // Devices are reported and busPopulation cleared only when DeviceLeftBus has
                // subscribers.
                if (DeviceLeftBus != null)
                {
                    // A snapshot of the keys is enumerated instead of the dictionary itself.
                    List<int> thisDeviceKey = new List<int>(busPopulation.Keys);
                    foreach (int key in thisDeviceKey)
                    {
                        DeviceLeftBus(this, busPopulation[key].DeviceParameters);
                    }
                    busPopulation.Clear();
                }

                // The interface and location are read from the link after it has been closed.
                if (BusClosed != null)
                {
                    WatbusEventArgs busArgs = new WatbusEventArgs();
                    busArgs.busInterfaceType = connection.BusInterfaceType;
                    busArgs.busLocation = connection.BusLocation;
                    try
                    {
                        BusClosed(this, busArgs);
                    }
                    catch (System.Exception ex)
                    {
                        DebugException(ex);
                    }
                }
            }
            #endregion Close

            #region Get and Set Methods
            /// <summary>
            /// Requires zone, class, instance and member each to lie in 1 to 255, since each is
            /// sent as one byte. Callers with no class, instance or member pass 1 to pass the
            /// check.
            /// </summary>
            private void performRangeChecks(string methodName, int zone, int classId, int instance, int member)
            {
                if (zone < 1 || zone > 0xff)
                {
                    throw new ArgumentOutOfRangeException("zone", "zone value of " + zone + " passed into " + methodName + ", valid range of 1 to 255");
                }
                if (classId < 1 || classId > 0xff)
                {
                    throw new ArgumentOutOfRangeException("classId", "classId value of " + classId + " passed into " + methodName + ", valid range of 1 to 255");
                }
                if (instance < 1 || instance > 0xff)
                {
                    throw new ArgumentOutOfRangeException("instance", "instance value of " + instance + " passed into " + methodName + ", valid range of 1 to 255");
                }
                if (member < 1 || member > 0xff)
                {
                    throw new ArgumentOutOfRangeException("member", "member value of " + member + " passed into " + methodName + ", valid range of 1 to 255");
                }
            }

            /// <summary>
            /// Version request with UniqueId 0.
            /// </summary>
            public void Version(DeviceType Type, int ZoneId, byte Options, VersionResponse Response)
            {
                Version(Type, ZoneId, Options, Response, 0);
            }
            public void Version(DeviceType Type, int ZoneId, byte Options, VersionResponse Response, int UniqueId)
            {
                byte FunctionCode = 0x01;
                byte SubFunctionCode = 0x01;
                // Both code bytes are 0x01, followed by Options.
                byte[] msg = { FunctionCode, SubFunctionCode, Options };
                // Registered as function 0x01, which ReceivedPacket routes to
                // ProcessVersionResponse whatever the subfunction.
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(SubFunctionCode, 0, Response, UniqueId));
            }

            /// <summary>
            /// Discovery-internal function-code request. It registers a null callback, which
            /// ProcessGetDeviceFunctionsResponse checks before calling, and that decoder then
            /// continues discovery with the class list.
            /// </summary>
            private void GetDeviceFunctionCodes(DeviceType deviceType, int zone)
            {
                performRangeChecks("GetDeviceFunctionCodes", zone, 0x01, 0x01, 0x01);
                byte FunctionCode = 0x02;
                byte SubFunctionCode = 0x01;
                // Unicast frame: function 0x02, subfunction 0x01, no arguments.
                byte[] msg = { 1, FunctionCode, SubFunctionCode };
                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, null));
            }
            /// <summary>
            /// Public function-code request whose reply carries the supported function codes.
            /// </summary>
            public void DiscoverFunctions(DeviceType Type, int ZoneId, DiscoverFunctionsResponse Response)
            {
                DiscoverFunctions(Type, ZoneId, Response, 0);
            }
            /// <summary>
            /// Same frame as GetDeviceFunctionCodes, but with the caller's callback and UniqueId.
            /// The reply also updates busPopulation and can restart class discovery for a device
            /// not yet complete.
            /// </summary>
            public void DiscoverFunctions(DeviceType Type, int ZoneId, DiscoverFunctionsResponse Response, int UniqueId)
            {
                byte Unicast = 1;
                byte FunctionCode = 0x02;
                byte SubFunctionCode = 0x01;
                byte[] msg = { Unicast, FunctionCode, SubFunctionCode };
                // The check runs after the frame is built but before it is sent, so an invalid
                // zone throws without anything going out.
                performRangeChecks("DiscoverFunctions", ZoneId, 0x01, 0x01, 0x01);
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, Response, UniqueId));
            }

            /// <summary>
            /// Class-list request with UniqueId 0.
            /// </summary>
            public void GetDeviceClasses(DeviceType deviceType, int zone, DeviceClassesResponse myDeviceClassesResponse)
            {
                GetDeviceClasses(deviceType, zone, myDeviceClassesResponse, 0);
            }
            /// <summary>
            /// Function 0x02, subfunction 0x02. The reply reaches ProcessGetClassesResponse, which
            /// passes the class ids to the callback.
            /// </summary>
            private void GetDeviceClasses(DeviceType deviceType, int zone, DeviceClassesResponse myDeviceClassesResponse, int UniqueId)
            {
                performRangeChecks("GetDeviceClasses", zone, 0x01, 0x01, 0x01);
                byte FunctionCode = 0x02;
                byte SubFunctionCode = 0x02;
                byte[] msg = { 1, FunctionCode, SubFunctionCode };
                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, myDeviceClassesResponse, UniqueId));
            }
            /// <summary>
            /// Get the array of classes supported by the device.
            /// </summary>
            /// <param name="Type">The type of the device.</param>
            /// <param name="ZoneId">The zone address of the device.</param>
            /// <param name="Response">The method used to callback to upon the response.</param>
            public void DiscoverClasses(DeviceType Type, int ZoneId, DeviceClassesResponse Response)
            {
                // Public name for GetDeviceClasses with UniqueId 0.
                GetDeviceClasses(Type, ZoneId, Response);
            }
            /// <summary>
            /// The UniqueId comes back in the callback's CallbackStatusInfo. Discovery uses it to
            /// carry the zone.
            /// </summary>
            public void DiscoverClasses(DeviceType Type, int ZoneId, DeviceClassesResponse Response, int UniqueId)
            {
                GetDeviceClasses(Type, ZoneId, Response, UniqueId);
            }

            /// <summary>
            /// Instance-list request for one class, with UniqueId 0.
            /// </summary>
            public void GetClassInstances(DeviceType deviceType, int zone, int classId, ClassInstanceResponse myClassInstanceResponse)
            {
                GetClassInstances(deviceType, zone, classId, myClassInstanceResponse, 0);
            }
            /// <summary>
            /// Function 0x02, subfunction 0x03, followed by the class id.
            /// </summary>
            private void GetClassInstances(DeviceType deviceType, int zone, int classId, ClassInstanceResponse myClassInstanceResponse, int UniqueId)
            {
                performRangeChecks("GetClassInstances", zone, classId, 0x01, 0x01);
                byte FunctionCode = 0x02;
                byte SubFunctionCode = 0x03;
                byte[] msg = { 1, FunctionCode, SubFunctionCode, (byte)classId };

                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, myClassInstanceResponse, UniqueId));
            }
            /// <summary>
            /// Public name for GetClassInstances.
            /// </summary>
            public void DiscoverInstances(DeviceType Type, int ZoneId, int ClassId, ClassInstanceResponse Response)
            {
                GetClassInstances(Type, ZoneId, ClassId, Response);
            }
            public void DiscoverInstances(DeviceType Type, int ZoneId, int ClassId, ClassInstanceResponse Response, int UniqueId)
            {
                GetClassInstances(Type, ZoneId, ClassId, Response, UniqueId);
            }

            /// <summary>
            /// Member-list request for one class, with UniqueId 0.
            /// </summary>
            public void GetClassMembers(DeviceType deviceType, int zone, int classId, ClassMembersResponse myClassMembersResponse)
            {
                GetClassMembers(deviceType, zone, classId, myClassMembersResponse, 0);
            }
            /// <summary>
            /// Function 0x02, subfunction 0x04, followed by the class id; the reply is decoded by
            /// ProcessGetClassMembersResponse.
            /// </summary>
            private void GetClassMembers(DeviceType deviceType, int zone, int classId, ClassMembersResponse myClassMembersResponse, int UniqueId)
            {
                performRangeChecks("GetClassMembers", zone, classId, 0x01, 0x01);
                byte FunctionCode = 0x02;
                byte SubFunctionCode = 0x04;
                byte[] msg = { 1, FunctionCode, SubFunctionCode, (byte)classId };

                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, myClassMembersResponse, UniqueId));
            }
            public void DiscoverMembers(DeviceType Type, int ZoneId, int ClassId, ClassMembersResponse Response)
            {
                GetClassMembers(Type, ZoneId, ClassId, Response);
            }
            public void DiscoverMembers(DeviceType Type, int ZoneId, int ClassId, ClassMembersResponse Response, int UniqueId)
            {
                GetClassMembers(Type, ZoneId, ClassId, Response, UniqueId);
            }

            /// <summary>
            /// Class name-id request, with UniqueId 0.
            /// </summary>
            public void GetClassNameId(DeviceType deviceType, int zone, int classId, ClassNameResponse classNameResponseCallback)
            {
                GetClassNameId(deviceType, zone, classId, classNameResponseCallback, 0);
            }
            /// <summary>
            /// Function 0x02, subfunction 0x05, followed by the class id. The reply must be exactly
            /// 6 bytes.
            /// </summary>
            private void GetClassNameId(DeviceType deviceType, int zone, int classId, ClassNameResponse classNameResponseCallback, int UniqueId)
            {
                performRangeChecks("GetClassNameId", zone, classId, 0x01, 0x01);
                byte FunctionCode = 0x02;
                byte SubFunctionCode = 0x05;
                byte[] msg = { 1, FunctionCode, SubFunctionCode, (byte)classId };

                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, classNameResponseCallback, UniqueId));
            }
            /// <summary>
            /// Public name for GetClassNameId.
            /// </summary>
            public void DiscoverName(DeviceType Type, int ZoneId, int ClassId, ClassNameResponse Response)
            {
                GetClassNameId(Type, ZoneId, ClassId, Response);
            }
            public void DiscoverName(DeviceType Type, int ZoneId, int ClassId, ClassNameResponse Response, int UniqueId)
            {
                GetClassNameId(Type, ZoneId, ClassId, Response, UniqueId);
            }

            /// <summary>
            /// Single-attribute request with UniqueId 0.
            /// </summary>
            public void DiscoverAttribute(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, AttributeId Attribute, DiscoverAttributeResponse Response)
            {
                DiscoverAttribute(Type, ZoneId, ClassId, InstanceId, MemberId, Attribute, Response, 0);
            }
            /// <summary>
            /// Asks one attribute of one member. The reply is parsed by ParseAttribute according to
            /// the attribute requested.
            /// </summary>
            public void DiscoverAttribute(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, AttributeId Attribute, DiscoverAttributeResponse Response, int UniqueId)
            {
                byte Unicast = 0x01;
                byte FunctionCode = 0x02;
                byte SubFunctionCode = 0x06;

                // Layout: unicast, 0x02, 0x06, attribute, class, member, instance. Member comes
                // before instance, as in the other member requests.
                byte[] msg = { Unicast, FunctionCode, SubFunctionCode, (byte)Attribute, (byte)ClassId, (byte)MemberId, (byte)InstanceId };
                performRangeChecks("DiscoverAttribute", ZoneId, ClassId, InstanceId, MemberId);

                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, Response, UniqueId));
            }

            /// <summary>
            /// Value-only read in Celsius.
            /// </summary>
            public void GetValue(DeviceType deviceType, int zone, int classId, int instance, int member, GetSetValueResponse myGetValueResponse)
            {
                GetValue(deviceType, zone, classId, instance, member, eReadType.eREAD_TYPE_VALUE_ONLY, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, myGetValueResponse);
            }
            /// <summary>
            /// Value-and-attributes read in Celsius. It shares the GetValue frame and differs only
            /// in the read-type byte.
            /// </summary>
            public void GetAllAttributes(DeviceType deviceType, int zone, int classId, int instance, int member, GetAllAttributesResponse myGetAllAttributesResponse)
            {
                GetValue(deviceType, zone, classId, instance, member, eReadType.eREAD_TYPE_VALUE_AND_ATTRIBUTES, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, myGetAllAttributesResponse);
            }

            /// <summary>
            /// Value-only read in the units given, with UniqueId 0.
            /// </summary>
            public void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
            {
                GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, eReadType.eREAD_TYPE_VALUE_ONLY, TemperatureUnits, Response);
            }
            public void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
            {
                GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, eReadType.eREAD_TYPE_VALUE_ONLY, TemperatureUnits, Response, UniqueId);
            }
            /// <summary>
            /// Value-and-attributes read in the units given, with UniqueId 0.
            /// </summary>
            public void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, GetAllAttributesResponse Response)
            {
                GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, eReadType.eREAD_TYPE_VALUE_AND_ATTRIBUTES, TemperatureUnits, Response);
            }
            public void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, GetAllAttributesResponse Response, int UniqueId)
            {
                GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, eReadType.eREAD_TYPE_VALUE_AND_ATTRIBUTES, TemperatureUnits, Response, UniqueId);
            }
            /// <summary>
            /// Core GetValue with UniqueId 0. Response must be the delegate type matching ReadType,
            /// because the decoder casts it.
            /// </summary>
            private void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eReadType ReadType, eTemperatureUnits TemperatureUnits, Delegate Response)
            {
                GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, ReadType, TemperatureUnits, Response, 0);
            }

            /// <summary>
            /// Builds a member read. The temperature units pick the function code, and ReadType
            /// goes into byte 2 and is also stored as the subfunction.
            /// </summary>
            private void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eReadType ReadType, eTemperatureUnits TemperatureUnits, Delegate Response, int UniqueId)
            {
                performRangeChecks("GetValue", ZoneId, ClassId, InstanceId, MemberId);
                byte Unicast = 0x01;
                byte FunctionCode;
                byte[] msg;

                // Celsius uses 0x03 and Fahrenheit 0x13. The Fahrenheit codes used in this class
                // sit 0x10 above the Celsius ones, except for multi-member reads (0x1d and 0x1e).
                switch (TemperatureUnits)
                {
                    case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                        FunctionCode = 0x03;
                        break;
                    case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                        FunctionCode = 0x13;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                }
                // Layout: unicast, function, read type, class, member, instance.
                msg = new byte[] { Unicast, FunctionCode, (byte)ReadType, (byte)ClassId, (byte)MemberId, (byte)InstanceId };

                // Registering ReadType as the subfunction lets ReceivedPacket send subfunction
                // 0x01 to ProcessGetValueResponse and 0x02 to ProcessGetAllAttributesResponse.
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, (byte)ReadType, Response, UniqueId));
            }

            /// <summary>
            /// Discovery's first request to a zone: a read of class 1, instance 1. Its reply lists
            /// the members DiscoverDeviceResponseHandler turns into device properties.
            /// </summary>
            private void DiscoverDevice(DeviceType deviceType, int zone, GetAllValueResponse myDiscoverDeviceResponse)
            {
                // The read is requested in Fahrenheit units, code 0x15.
                GetClass(deviceType, zone, 1, 1, eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT, myDiscoverDeviceResponse);
            }
            /// <summary>
            /// Whole-instance read with UniqueId 0.
            /// </summary>
            public void GetClass(DeviceType Type, int ZoneId, int ClassId, int InstanceId, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response)
            {
                GetClass(Type, ZoneId, ClassId, InstanceId, TemperatureUnits, Response, 0);
            }
            /// <summary>
            /// Reads every member of one class instance. There is no range check here, so class and
            /// instance are only cast to bytes.
            /// </summary>
            public void GetClass(DeviceType Type, int ZoneId, int ClassId, int InstanceId, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response, int UniqueId)
            {
                byte Unicast = 0x01;
                byte FunctionCode;
                byte[] msg;
                switch (TemperatureUnits)
                {
                    case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                        FunctionCode = 0x05;
                        break;
                    case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                        FunctionCode = 0x15;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                }
                // Layout: unicast, function, class, instance.
                msg = new byte[] { Unicast, FunctionCode, (byte)ClassId, (byte)InstanceId };

                // Subfunction 0. ReceivedPacket sends 0x05 and 0x15 replies to
                // ProcessGetAllValueResponse whatever their subfunction.
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, 0x00, Response, UniqueId));
            }
            /// <summary>
            /// True only when the device is in busPopulation and its discovered function list
            /// contains 0x1d, the Celsius multi-member read. Until the function list has arrived,
            /// the answer is false.
            /// </summary>
            public bool GetMultipleSupported(DeviceType deviceType, int zone)
            {
                performRangeChecks("GetMultipleSupported", zone, 1, 1, 1);
                // Locked because the discovery callbacks write SupportedFunctionCodes under the
                // same lock.
                lock (busPopulation)
                {
                    if (busPopulation.ContainsKey(DeviceHash(deviceType, zone)) == true)
                    {
                        if (busPopulation[DeviceHash(deviceType, zone)].SupportedFunctionCodes != null)
                        {
                            if (busPopulation[DeviceHash(deviceType, zone)].SupportedFunctionCodes.Contains(0x1d))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// Multi-member attribute read in Celsius.
            /// </summary>
            public void GetMultipleMembersAttributes(DeviceType deviceType, int zone, List<Cmi> members, List<AttributeId> attributes, GetMultipleAttributesResponse getMultipleAttributesResponseCallback)
            {
                GetRandomAttributes(deviceType, zone, members, attributes, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, getMultipleAttributesResponseCallback);
            }

            /// <summary>
            /// Multi-member attribute read with UniqueId 0.
            /// </summary>
            public void GetRandomAttributes(DeviceType Type, int ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits, GetMultipleAttributesResponse Response)
            {
                GetRandomAttributes(Type, ZoneId, Members, Attributes, TemperatureUnits, Response, 0);
            }
            /// <summary>
            /// Builds one multi-member read: a list of attribute ids followed by a list of (class,
            /// member, instance) triples, each list preceded by its count.
            /// </summary>
            public void GetRandomAttributes(DeviceType Type, int ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits, GetMultipleAttributesResponse Response, int UniqueId)
            {
                performRangeChecks("GetRandomAttributes", ZoneId, 1, 1, 1);
                // Empty or null lists throw before anything is sent. Member and attribute ids are
                // not range-checked.
                if ((Members == null) || (Members.Count == 0))
                {
                    throw new ArgumentOutOfRangeException("Members", "List needs at least one element passed into GetMultipleMembersAttributes");
                }
                if ((Attributes == null) || (Attributes.Count == 0))
                {
                    throw new ArgumentOutOfRangeException("Attributes", "List needs at least one element passed into GetMultipleMembersAttributes");
                }

                // Exactly the bytes written below. For 2 attributes and 2 members: 4 + 6 + 2 = 12,
                // with the header at 0 to 2, attributes at 3 and 4, the member count at 5 and the
                // triples at 6 to 11.
                int msgEstimatedSize = (4 + (Members.Count * 3) + Attributes.Count);
                byte Unicast = 0x01;
                byte FunctionCode;
                byte[] msg = new byte[msgEstimatedSize];
                // Starts after unicast, function and attribute count. As a byte, the position can
                // only address the first 256 entries.
                byte pos = 3;
                byte temp;

                // Celsius uses 0x1d and Fahrenheit 0x1e; ReceivedPacket routes both to
                // ProcessGetMultipleMembersAttributesResponse.
                switch (TemperatureUnits)
                {
                    case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                        FunctionCode = 0x1d;
                        break;
                    case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                        FunctionCode = 0x1e;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                }

                msg[cINDEX_OF_ADU_FRAME_TYPE] = Unicast;
                msg[cINDEX_OF_ADU_FUNCTION_CODE] = FunctionCode;

                // Byte 2 holds the attribute count, which the reply echoes at the same position.
                msg[2] = (byte)Attributes.Count;
                foreach (AttributeId attribute in Attributes)
                {
                    temp = (byte)attribute;
                    msg[pos++] = temp;
                }

                // The member count follows the last attribute id.
                msg[pos++] = (byte)Members.Count;
                foreach (Cmi cmi in Members)
                {
                    msg[pos++] = (byte)cmi.ClassId;
                    msg[pos++] = (byte)cmi.MemberId;
                    msg[pos++] = (byte)cmi.InstanceId;
                }
                // Registered with subfunction 0; the reply is matched on the function code only.
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, 0x00, Response, UniqueId));
                return;
            }

            /// <summary>
            /// Celsius forms of the typed setters. For the float, string and parameter-reference
            /// overloads, dataType is not used, since each of those sets its own representation.
            /// </summary>
            public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, long value, GetSetValueResponse mySetValueResponse)
            {
                SetValue(deviceType, zone, classId, instance, member, dataType, value, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, mySetValueResponse);
            }
            public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, float value, GetSetValueResponse mySetValueResponse)
            {
                SetValue(deviceType, zone, classId, instance, member, value, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, mySetValueResponse);
            }
            public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, string value, GetSetValueResponse mySetValueResponse)
            {
                SetValue(deviceType, zone, classId, instance, member, value, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, mySetValueResponse);
            }
            public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, Cmi value, GetSetValueResponse mySetValueResponse)
            {
                SetValue(deviceType, zone, classId, instance, member, value, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, mySetValueResponse);
            }
            public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, List<int> value, GetSetValueResponse mySetValueResponse)
            {
                SetValue(deviceType, zone, classId, instance, member, dataType, value, eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS, mySetValueResponse);
            }

            /// <summary>
            /// Integer set with UniqueId 0.
            /// </summary>
            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, long Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
            {
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Representation, Value, TemperatureUnits, Response, 0);
            }
            /// <summary>
            /// Sets an integer-like member. The representation fixes the allowed range, the frame
            /// length and the byte count of the value, and the value is written most significant
            /// byte first.
            /// </summary>
            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, long Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
            {
                performRangeChecks("SetValue(long)", ZoneId, ClassId, InstanceId, MemberId);

                // Total frame length, set by the representation below.
                int adduSize = 0;
                long minValue = 0;
                long maxValue = 0;
                byte Unicast = 0x01;
                byte FunctionCode;
                byte subCode = 0x00;
                byte[] msg;
                byte[] valueBytes;

                switch (TemperatureUnits)
                {
                    case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                        FunctionCode = 0x04;
                        break;
                    case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                        FunctionCode = 0x14;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                }

                // Each case fixes the value's range and the frame size: 6 header bytes plus the
                // value, plus one count byte for the enumerated forms. Unsigned8Bit gives 7 and
                // Signed32Bit 10.
                switch (Representation)
                {
                    case DataRepresentation.Unsigned8Bit:
                        maxValue = 0xff;
                        minValue = 0;
                        adduSize = 7;
                        break;
                    case DataRepresentation.Signed8Bit:
                        maxValue = 127;
                        minValue = -128;
                        adduSize = 7;
                        break;
                    // The enumerated list sends a count byte of 1 before its single value, hence 8
                    // bytes.
                    case DataRepresentation.EnumeratedList:
                        maxValue = 0xff;
                        minValue = 0;
                        adduSize = 8;
                        break;
                    case DataRepresentation.Unsigned16Bit:
                    case DataRepresentation.Deprecated_NAMEID:
                        maxValue = 0xffff;
                        minValue = 0;
                        adduSize = 8;
                        break;
                    case DataRepresentation.Signed16Bit:
                        maxValue = 32767;
                        minValue = -32768;
                        adduSize = 8;
                        break;
                    // The wide enumerated list is a count byte plus a 16-bit value, hence 9 bytes.
                    // Its range is the signed 16-bit one.
                    case DataRepresentation.WideEnumerationList:
                        maxValue = 32767;
                        minValue = -32768;
                        adduSize = 9;
                        break;
                    case DataRepresentation.Unsigned32Bit:
                    case DataRepresentation.NonVolatileReference:
                        maxValue = 0xffffffff;
                        minValue = 0;
                        adduSize = 10;
                        break;
                    case DataRepresentation.Signed32Bit:
                        maxValue = 2147483647;
                        minValue = -2147483648;
                        adduSize = 10;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Representation", "DataRepresentation used in SetValue( ... int Value ...) invalid");
                }
                // Values outside the range throw before anything is built. For Signed8Bit, -129
                // and 128 throw, while -128 and 127 pass.
                if ((Value < minValue) || (Value > maxValue))
                {
                    throw new ArgumentOutOfRangeException("Representation", "Value out of range for given DataRepresentation in SetValue( ... int Value ...)");
                }

                // Layout: unicast, function, class, member, instance, representation, value bytes.
                msg = new byte[adduSize];
                // Bytes of the 64-bit value, least significant first on a little-endian host. The
                // switch below picks the low bytes in reverse order.
                valueBytes = BitConverter.GetBytes(Value);
                msg[0] = Unicast;
                msg[1] = FunctionCode;
                msg[2] = (byte)ClassId;
                msg[3] = (byte)MemberId;
                msg[4] = (byte)InstanceId;
                msg[5] = (byte)Representation;
                // Writes the low bytes most significant first. Unsigned16Bit 0x1234 becomes 0x12
                // then 0x34; Signed16Bit -2 becomes 0xFF then 0xFE, since the low bytes of the
                // 64-bit form hold its two's complement.
                switch (Representation)
                {
                    case DataRepresentation.Unsigned8Bit:
                    case DataRepresentation.Signed8Bit:
                        msg[6] = valueBytes[0];
                        break;
                    // Count byte 1, then the single value byte.
                    case DataRepresentation.EnumeratedList:
                        msg[6] = 0x01;
                        msg[7] = valueBytes[0];
                        break;
                    // Two bytes, high byte first.
                    case DataRepresentation.Unsigned16Bit:
                    case DataRepresentation.Signed16Bit:
                    case DataRepresentation.Deprecated_NAMEID:
                        msg[6] = valueBytes[1];
                        msg[7] = valueBytes[0];
                        break;
                    case DataRepresentation.WideEnumerationList:
                        msg[6] = 0x01;
                        msg[7] = valueBytes[1];
                        msg[8] = valueBytes[0];
                        break;
                    // Four bytes, high byte first; 0x01020304 goes out as 01 02 03 04.
                    case DataRepresentation.Unsigned32Bit:
                    case DataRepresentation.Signed32Bit:
                    case DataRepresentation.NonVolatileReference:
                        msg[6] = valueBytes[3];
                        msg[7] = valueBytes[2];
                        msg[8] = valueBytes[1];
                        msg[9] = valueBytes[0];
                        break;
                }

                // The callback is registered before the frame is sent, so a reply cannot arrive
                // before its pendingResponses entry exists.
                uint myTransactionID = RegisterCallback(FunctionCode, subCode, Response, UniqueId);
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, msg, myTransactionID);
                return;
            }

            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, float Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
            {
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, Response, 0);
            }
            /// <summary>
            /// Sets a floating-point member in a fixed 10-byte frame. The value is written as its
            /// four single-precision bytes in reverse of BitConverter's order.
            /// </summary>
            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, float Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
            {
                performRangeChecks("SetValue(float)", ZoneId, ClassId, InstanceId, MemberId);
                int adduSize = 10;
                byte Unicast = 0x01;
                byte FunctionCode;
                byte subCode = 0x00;
                byte[] adduMessage = new byte[adduSize];
                // Bytes of the float, least significant first on a little-endian host. The 1.0f
                // pattern 0x3F800000 goes out as 3F 80 00 00.
                byte[] valueBytes = BitConverter.GetBytes(Value);

                switch (TemperatureUnits)
                {
                    case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                        FunctionCode = 0x04;
                        break;
                    case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                        FunctionCode = 0x14;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                }

                adduMessage[0] = Unicast;
                adduMessage[1] = FunctionCode;
                adduMessage[cINDEX_OF_ADU_SUBCODE] = (byte)ClassId;
                adduMessage[3] = (byte)MemberId;
                adduMessage[4] = (byte)InstanceId;
                // The representation is always FloatingPoint, whatever the member is declared as.
                adduMessage[5] = (byte)DataRepresentation.FloatingPoint;
                adduMessage[6] = valueBytes[3];
                adduMessage[7] = valueBytes[2];
                adduMessage[8] = valueBytes[1];
                adduMessage[9] = valueBytes[0];
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adduMessage, RegisterCallback(FunctionCode, subCode, Response, UniqueId));
                return;
            }

            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, string Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
            {
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, Response, 0);
            }
            /// <summary>
            /// Sets a string member. The UTF-8 bytes are preceded by a length byte counting the
            /// terminator, and a zero byte ends the frame.
            /// </summary>
            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, string Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
            {
                // A null string throws before the range check.
                if (Value == null)
                {
                    throw new ArgumentNullException("Value", "The string Value cannot be null when calling SetValue() with a string parameter.");
                }
                performRangeChecks("SetValue", ZoneId, ClassId, InstanceId, MemberId);
                System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();
                // Length in UTF-8 bytes, not characters; a two-byte character counts twice.
                int stringLength = UTF8.GetByteCount(Value);
                // Six header bytes, one length byte, the text and one terminator. For "abc" that
                // is 3 + 8 = 11 bytes.
                int adduSize = stringLength + 8;
                byte Unicast = 0x01;
                byte FunctionCode;
                byte subCode = 0x00;
                byte[] UTF8Value = new byte[stringLength];
                byte[] adduMessage = new byte[adduSize];
                int i;

                switch (TemperatureUnits)
                {
                    case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                        FunctionCode = 0x04;
                        break;
                    case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                        FunctionCode = 0x14;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                }
                adduMessage[0] = Unicast;
                adduMessage[1] = FunctionCode;
                adduMessage[cINDEX_OF_ADU_SUBCODE] = (byte)ClassId;
                adduMessage[3] = (byte)MemberId;
                adduMessage[4] = (byte)InstanceId;
                adduMessage[5] = (byte)DataRepresentation.NullTerminatedString;
                // Length including the terminator, so "abc" gives 4. As a byte, it wraps for text
                // of 255 bytes or more.
                adduMessage[6] = (byte)(stringLength + 1);
                UTF8Value = UTF8.GetBytes(Value);
                for (i = 0; i < UTF8Value.Length; i++)
                {
                    adduMessage[i + 7] = UTF8Value[i];
                }
                // The last byte is the terminator, directly after the copied text.
                adduMessage[adduSize - 1] = 0x00;
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adduMessage, RegisterCallback(FunctionCode, subCode, Response, UniqueId));
                return;
            }

            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, Cmi Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
            {
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, Response, 0);
            }
            /// <summary>
            /// Sets a member to a parameter reference. The value is the referenced class, member
            /// and instance in a fixed 9-byte frame.
            /// </summary>
            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, Cmi Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
            {
                performRangeChecks("SetValue", ZoneId, ClassId, InstanceId, MemberId);
                byte FunctionCode;
                byte subCode = 0x00;
                // Six header bytes plus the three bytes of the reference.
                byte[] msg = new byte[9];

                switch (TemperatureUnits)
                {
                    case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                        FunctionCode = 0x04;
                        break;
                    case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                        FunctionCode = 0x14;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                }
                msg[0] = 0x01; // unicast
                msg[1] = FunctionCode;
                msg[2] = (byte)ClassId;
                msg[3] = (byte)MemberId;
                msg[4] = (byte)InstanceId;
                // The representation is always ParameterReference for this overload.
                msg[5] = (byte)DataRepresentation.ParameterReference;
                msg[6] = (byte)Value.ClassId;
                msg[7] = (byte)Value.MemberId;
                msg[8] = (byte)Value.InstanceId;

                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, subCode, Response, UniqueId));
                return;
            }

            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, List<int> Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
            {
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Representation, Value, TemperatureUnits, Response, 0);
            }
            /// <summary>
            /// Sets a list member. Only ListOfBytes and ListOfInts are accepted; any other
            /// representation falls through to the throw at the end.
            /// </summary>
            public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, List<int> Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
            {
                // Only the two list representations enter the block; every other value reaches the
                // final throw.
                switch (Representation)
                {
                    case DataRepresentation.ListOfBytes:
                    case DataRepresentation.ListOfInts:
                        performRangeChecks("GetMultipleSupported", ZoneId, ClassId, InstanceId, MemberId);
                        // The count is sent in one byte, so at most 255 entries.
                        if (Value.Count > 255)
                        {
                            throw new ArgumentOutOfRangeException("Value", "List size exceeds 255.");
                        }
                        byte FunctionCode;
                        byte subCode = 0x00;

                        int msgSize;
                        byte[] msg;
                        int i;
                        int j;
                        byte[] valueBytes;

                        switch (TemperatureUnits)
                        {
                            case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                                FunctionCode = 0x04;
                                break;
                            case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                                FunctionCode = 0x14;
                                break;
                            default:
                                {
                                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                                }
                        }
                        // Seven header bytes including the count, plus one byte per entry for
                        // ListOfBytes or two for ListOfInts. Three ints give 13 bytes.
                        if (Representation == DataRepresentation.ListOfBytes)
                        {
                            msgSize = Value.Count + 7;
                        }
                        else
                        {
                            msgSize = (Value.Count * 2) + 7;
                        }
                        msg = new byte[msgSize];
                        msg[0] = 0x01; // Unicast
                        msg[1] = FunctionCode;

                        msg[2] = (byte)ClassId;
                        msg[3] = (byte)MemberId;
                        msg[4] = (byte)InstanceId;
                        msg[5] = (byte)Representation;
                        msg[6] = (byte)Value.Count;

                        // ListOfBytes keeps only the low byte of each entry, so 300 goes out as
                        // 44.
                        if (Representation == DataRepresentation.ListOfBytes)
                        {
                            for (i = 0; i < Value.Count; i++)
                            {
                                msg[i + 7] = (byte)Value[i];
                            }
                        }
                        else
                        {
                            j = 7;
                            for (i = 0; i < Value.Count; i++)
                            {
                                // Each int becomes its low 16 bits, high byte first: 0x1234
                                // becomes 12 34 and 70000 becomes 11 70.
                                valueBytes = BitConverter.GetBytes(Value[i]);
                                msg[j++] = valueBytes[1];
                                msg[j++] = valueBytes[0];
                            }
                        }
                        connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, subCode, Response, UniqueId));
                        return;
                }
                // Reached for every representation other than the two list forms.
                throw new ArgumentOutOfRangeException("Representation", "DataRepresentation must be a list of numbers to use SetValue() with a Value type of list<int>");
            }

            public void SetRandomValues(DeviceType Type, int ZoneId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, SetRandomValuesResponse Response)
            {
                SetRandomValues(Type, ZoneId, Members, TemperatureUnits, Response, 0);
            }
            /// <summary>
            /// Sets several members of possibly different classes in one frame. Each member is
            /// encoded as class, member, instance, representation and value, with the same value
            /// layouts as the single setters.
            /// </summary>
            public void SetRandomValues(DeviceType Type, int ZoneId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, SetRandomValuesResponse Response, int UniqueId)
            {
                byte Unicast = 0x01;
                byte FunctionCode;
                byte[] ADU;
                int ADU_Size;
                byte[] valueByteArray;
                System.Text.UTF8Encoding UTF8Conv;

                // Celsius uses 9 and Fahrenheit 0x19, both routed to
                // ProcessSetRandomValuesResponse.
                switch (TemperatureUnits)
                {
                    case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                        FunctionCode = 9;
                        break;
                    case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                        FunctionCode = 0x19;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                }

                // Works in a 512-byte buffer that is trimmed to its used length before sending.
                // Members whose encoding exceeds it throw IndexOutOfRangeException.
                ADU = new byte[512];
                ADU_Size = 0;

                ADU[ADU_Size++] = Unicast;
                ADU[ADU_Size++] = FunctionCode;
                // Member count in one byte.
                ADU[ADU_Size++] = (byte)Members.Count;
                foreach (WatbusAttributes watbusAttribute in Members)
                {
                    ADU[ADU_Size++] = (byte)watbusAttribute.ClassId;
                    ADU[ADU_Size++] = (byte)watbusAttribute.MemberId;
                    ADU[ADU_Size++] = (byte)watbusAttribute.Instance;
                    // The representation comes from each WatbusAttributes, and so does the choice
                    // of ValueAsLong, ValueAsFloat, ValueAsString or ValueAsCmi below.
                    ADU[ADU_Size++] = (byte)watbusAttribute.Representation;

                    // First step: get the raw value bytes. The integer forms take the 64-bit
                    // value, the float its four bytes and strings their UTF-8 bytes; anything else
                    // gets no bytes.
                    switch (watbusAttribute.Representation)
                    {
                        case DataRepresentation.Unsigned8Bit:
                        case DataRepresentation.Signed8Bit:
                        case DataRepresentation.Unsigned16Bit:
                        case DataRepresentation.Signed16Bit:
                        case DataRepresentation.Unsigned32Bit:
                        case DataRepresentation.Signed32Bit:
                        case DataRepresentation.EnumeratedList:
                        case DataRepresentation.WideEnumerationList:
                        case DataRepresentation.Deprecated_NAMEID:
                        case DataRepresentation.NonVolatileReference:
                            valueByteArray = BitConverter.GetBytes(watbusAttribute.ValueAsLong);
                            break;
                        case DataRepresentation.FloatingPoint:
                            valueByteArray = BitConverter.GetBytes(watbusAttribute.ValueAsFloat);
                            break;
                        case DataRepresentation.NullTerminatedString:
                            UTF8Conv = new System.Text.UTF8Encoding();
                            valueByteArray = UTF8Conv.GetBytes(watbusAttribute.ValueAsString);
                            break;
                        // ParameterReference also lands here with no bytes; its value is taken
                        // from ValueAsCmi in the second switch.
                        default:
                            valueByteArray = new byte[0];
                            break;
                    }
                    // Second step: write the bytes most significant first, in the same layouts as
                    // SetValue. An enumerated list again gets a count byte of 1 first.
                    switch (watbusAttribute.Representation)
                    {
                        case DataRepresentation.Unsigned8Bit:
                        case DataRepresentation.Signed8Bit:
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        case DataRepresentation.Unsigned16Bit:
                        case DataRepresentation.Signed16Bit:
                        case DataRepresentation.Deprecated_NAMEID:
                            ADU[ADU_Size++] = valueByteArray[1];
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        case DataRepresentation.Unsigned32Bit:
                        case DataRepresentation.Signed32Bit:
                        case DataRepresentation.FloatingPoint:
                        case DataRepresentation.NonVolatileReference:
                            ADU[ADU_Size++] = valueByteArray[3];
                            ADU[ADU_Size++] = valueByteArray[2];
                            ADU[ADU_Size++] = valueByteArray[1];
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        // Count byte 1 and one value byte, as in SetValue(long).
                        case DataRepresentation.EnumeratedList:
                            ADU[ADU_Size++] = 1;
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        case DataRepresentation.WideEnumerationList:
                            ADU[ADU_Size++] = 1;
                            ADU[ADU_Size++] = valueByteArray[1];
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        // The three ids are written directly from the Cmi.
                        case DataRepresentation.ParameterReference:
                            ADU[ADU_Size++] = (byte)watbusAttribute.ValueAsCmi.ClassId;
                            ADU[ADU_Size++] = (byte)watbusAttribute.ValueAsCmi.MemberId;
                            ADU[ADU_Size++] = (byte)watbusAttribute.ValueAsCmi.InstanceId;
                            break;
                        case DataRepresentation.NullTerminatedString:
                            // Length byte including the terminator, then the text, then a zero.
                            ADU[ADU_Size++] = (byte)(valueByteArray.Length + 1);
                            Array.Copy(valueByteArray, 0, ADU, ADU_Size, valueByteArray.Length);
                            ADU_Size += valueByteArray.Length;
                            ADU[ADU_Size++] = 0;
                            break;
                        default:
                            throw new NotImplementedException(string.Format("Representation {0} not implemented", watbusAttribute.Representation));
                    }
                }
                // Trims the buffer so only the encoded bytes are sent.
                Array.Resize<byte>(ref ADU, ADU_Size);
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, ADU, RegisterCallback(FunctionCode, 0x00, Response, UniqueId));
            }

            public void SetClass(DeviceType Type, int ZoneId, int ClassId, int InstanceId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response)
            {
                SetClass(Type, ZoneId, ClassId, InstanceId, Members, TemperatureUnits, Response, 0);
            }
            /// <summary>
            /// Sets several members of one class instance. Class and instance appear once in the
            /// header, and each member then carries only its member id, representation and value.
            /// </summary>
            public void SetClass(DeviceType Type, int ZoneId, int ClassId, int InstanceId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response, int UniqueId)
            {
                byte Unicast = 0x01;
                byte FunctionCode;
                byte[] ADU;
                int ADU_Size;
                byte[] valueByteArray;
                System.Text.UTF8Encoding UTF8Conv;

                switch (TemperatureUnits)
                {
                    case eTemperatureUnits.eTEMPERATURE_UNITS_CELSIUS:
                        FunctionCode = 0x0A;
                        break;
                    case eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT:
                        FunctionCode = 0x1A;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
                }

                // Same 512-byte working buffer as SetRandomValues, trimmed before sending.
                ADU = new byte[512];
                ADU_Size = 0;
                ADU[ADU_Size++] = Unicast;
                ADU[ADU_Size++] = FunctionCode;
                // Class and instance appear once for all members; a member's own ClassId and
                // Instance are not sent.
                ADU[ADU_Size++] = (byte)ClassId;
                ADU[ADU_Size++] = (byte)InstanceId;
                // Member count in one byte.
                ADU[ADU_Size++] = (byte)Members.Count;
                foreach (WatbusAttributes watbusAttribute in Members)
                {
                    // Per member: member id, representation, value.
                    ADU[ADU_Size++] = (byte)watbusAttribute.MemberId;
                    ADU[ADU_Size++] = (byte)watbusAttribute.Representation;
                    switch (watbusAttribute.Representation)
                    {
                        case DataRepresentation.Unsigned8Bit:
                        case DataRepresentation.Signed8Bit:
                        case DataRepresentation.Unsigned16Bit:
                        case DataRepresentation.Signed16Bit:
                        case DataRepresentation.Unsigned32Bit:
                        case DataRepresentation.Signed32Bit:
                        case DataRepresentation.EnumeratedList:
                        case DataRepresentation.WideEnumerationList:
                        case DataRepresentation.Deprecated_NAMEID:
                        case DataRepresentation.NonVolatileReference:
                            valueByteArray = BitConverter.GetBytes(watbusAttribute.ValueAsLong);
                            break;
                        case DataRepresentation.FloatingPoint:
                            valueByteArray = BitConverter.GetBytes(watbusAttribute.ValueAsFloat);
                            break;
                        case DataRepresentation.NullTerminatedString:
                            UTF8Conv = new System.Text.UTF8Encoding();
                            valueByteArray = UTF8Conv.GetBytes(watbusAttribute.ValueAsString);
                            break;
                        default:
                            valueByteArray = new byte[0];
                            break;
                    }
                    switch (watbusAttribute.Representation)
                    {
                        case DataRepresentation.Unsigned8Bit:
                        case DataRepresentation.Signed8Bit:
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        case DataRepresentation.Unsigned16Bit:
                        case DataRepresentation.Signed16Bit:
                        case DataRepresentation.Deprecated_NAMEID:
                            ADU[ADU_Size++] = valueByteArray[1];
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        case DataRepresentation.Unsigned32Bit:
                        case DataRepresentation.Signed32Bit:
                        case DataRepresentation.FloatingPoint:
                        case DataRepresentation.NonVolatileReference:
                            ADU[ADU_Size++] = valueByteArray[3];
                            ADU[ADU_Size++] = valueByteArray[2];
                            ADU[ADU_Size++] = valueByteArray[1];
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        case DataRepresentation.EnumeratedList:
                            ADU[ADU_Size++] = 1;
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        case DataRepresentation.WideEnumerationList:
                            ADU[ADU_Size++] = 1;
                            ADU[ADU_Size++] = valueByteArray[1];
                            ADU[ADU_Size++] = valueByteArray[0];
                            break;
                        case DataRepresentation.ParameterReference:
                            ADU[ADU_Size++] = (byte)watbusAttribute.ValueAsCmi.ClassId;
                            ADU[ADU_Size++] = (byte)watbusAttribute.ValueAsCmi.MemberId;
                            ADU[ADU_Size++] = (byte)watbusAttribute.ValueAsCmi.InstanceId;
                            break;
                        case DataRepresentation.NullTerminatedString:
                            ADU[ADU_Size++] = (byte)(valueByteArray.Length + 1);
                            Array.Copy(valueByteArray, 0, ADU, ADU_Size, valueByteArray.Length);
                            ADU_Size += valueByteArray.Length;
                            ADU[ADU_Size++] = 0;
                            break;
                        default:
                            throw new NotImplementedException(string.Format("Representation {0} not implemented", watbusAttribute.Representation));
                    }
                }
                // Trims the buffer; the reply goes to ProcessGetAllValueResponse, like a
                // whole-instance read.
                Array.Resize<byte>(ref ADU, ADU_Size);
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, ADU, RegisterCallback(FunctionCode, 0x00, Response, UniqueId));
            }

            /// <summary>
            /// Requests one of four lists with a three-byte frame: unicast, 0x0f, list id.
            /// </summary>
            public void GetList(DeviceType Type, int ZoneId, eListId ListId, GetListResponse Response, int UniqueId)
            {
                byte[] ADU;
                // Only these four list ids are sent; any other throws NotImplementedException
                // before sending.
                switch (ListId)
                {
                    case eListId.eLIST_ID_ERRORS:
                    case eListId.eLIST_ID_MODBUS:
                    case eListId.eLIST_ID_CIP:
                    case eListId.eLIST_ID_CANOPEN:
                        ADU = new byte[3];
                        ADU[0] = 1;
                        ADU[1] = 0xf;
                        ADU[2] = (byte)ListId;
                        // The list id doubles as the subfunction, which ReceivedPacket and
                        // ProcessGetListResponse use to choose the record parser.
                        connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, ADU, RegisterCallback(ADU[1], ADU[2], Response, UniqueId));
                        return;
                    default:
                        throw new NotImplementedException(string.Format("List ID {0} not implemented", ListId));
                }
            }
            /// <summary>
            /// Writes a custom-defaults file with no records. The result is the six-byte file
            /// traced in WriteCustomDefaults.
            /// </summary>
            public void EraseCustomDefaults(DeviceType Type, int ZoneId, WriteFileResponse Response, int UniqueId)
            {
                List<WatbusAttributes> Members = new List<WatbusAttributes>();
                WriteCustomDefaults(Type, ZoneId, Members, Response, UniqueId);
            }
            /// <summary>
            /// Builds the custom-defaults file and writes it through WriteFile. The file holds a
            /// 2-byte total size, a 2-byte record count and the records, followed by the two
            /// checksum bytes from CalculateChecksum.
            /// </summary>
            public void WriteCustomDefaults(DeviceType Type, int ZoneId, List<WatbusAttributes> Members, WriteFileResponse Response, int UniqueId)
            {
                // 480-byte working buffer, trimmed later. Records whose encoding exceeds it throw
                // IndexOutOfRangeException.
                byte[] File = new byte[480];
                // Bytes 0 and 1 are left for the file size, which is known only after the records
                // are written.
                int Offset = 2;
                byte[] Temp;
                const byte cFILE_INSTANCE = 0x01;
                const byte cFILE_ID = 0x09;
                const ushort cBASE_FILE_OFFSET = 0x0000;
                ushort FileSize;

                // Record count as 16 bits, reversed on little-endian hosts so the high byte comes
                // first.
                Temp = BitConverter.GetBytes((ushort)Members.Count);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(Temp);
                }
                Array.Copy(Temp, 0, File, Offset, Temp.Length);
                Offset += 2;
                // Each record has the same layout as a SetRandomValues member: class, member,
                // instance, representation, value.
                foreach (WatbusAttributes temp in Members)
                {
                    File[Offset++] = (byte)temp.ClassId;
                    File[Offset++] = (byte)temp.MemberId;
                    File[Offset++] = (byte)temp.Instance;
                    File[Offset++] = (byte)temp.Representation;
                    switch (temp.Representation)
                    {
                        case DataRepresentation.Unsigned8Bit:
                        case DataRepresentation.Signed8Bit:
                        case DataRepresentation.Unsigned16Bit:
                        case DataRepresentation.Signed16Bit:
                        case DataRepresentation.Unsigned32Bit:
                        case DataRepresentation.Signed32Bit:
                        case DataRepresentation.EnumeratedList:
                        case DataRepresentation.WideEnumerationList:
                        case DataRepresentation.Deprecated_NAMEID:
                        case DataRepresentation.NonVolatileReference:
                            Temp = BitConverter.GetBytes(temp.ValueAsLong);
                            break;
                        case DataRepresentation.FloatingPoint:
                            Temp = BitConverter.GetBytes(temp.ValueAsFloat);
                            break;
                        case DataRepresentation.NullTerminatedString:
                            {
                                System.Text.UTF8Encoding UTF8Conv = new System.Text.UTF8Encoding();
                                Temp = UTF8Conv.GetBytes(temp.ValueAsString);
                                break;
                            }
                        default:
                            Temp = new byte[0];
                            break;
                    }
                    switch (temp.Representation)
                    {
                        case DataRepresentation.Unsigned8Bit:
                        case DataRepresentation.Signed8Bit:
                            File[Offset++] = Temp[0];
                            break;
                        case DataRepresentation.Unsigned16Bit:
                        case DataRepresentation.Signed16Bit:
                        case DataRepresentation.Deprecated_NAMEID:
                            File[Offset++] = Temp[1];
                            File[Offset++] = Temp[0];
                            break;
                        case DataRepresentation.Unsigned32Bit:
                        case DataRepresentation.Signed32Bit:
                        case DataRepresentation.FloatingPoint:
                        case DataRepresentation.NonVolatileReference:
                            File[Offset++] = Temp[3];
                            File[Offset++] = Temp[2];
                            File[Offset++] = Temp[1];
                            File[Offset++] = Temp[0];
                            break;
                        case DataRepresentation.EnumeratedList:
                            File[Offset++] = 1;
                            File[Offset++] = Temp[0];
                            break;
                        case DataRepresentation.WideEnumerationList:
                            File[Offset++] = 1;
                            File[Offset++] = Temp[1];
                            File[Offset++] = Temp[0];
                            break;
                        case DataRepresentation.ParameterReference:
                            File[Offset++] = (byte)temp.ValueAsCmi.ClassId;
                            File[Offset++] = (byte)temp.ValueAsCmi.MemberId;
                            File[Offset++] = (byte)temp.ValueAsCmi.InstanceId;
                            break;
                        case DataRepresentation.NullTerminatedString:
                            File[Offset++] = (byte)(Temp.Length + 1);
                            Array.Copy(Temp, 0, File, Offset, Temp.Length);
                            Offset += Temp.Length;
                            File[Offset++] = 0;
                            break;
                        default:
                            throw new NotImplementedException(string.Format("Representation {0} not implemented", temp.Representation));
                    }
                }
                // Trims the buffer to the header and records.
                Array.Resize<byte>(ref File, Offset);
                // The size counts the two checksum bytes appended later. With no records the file
                // is 4 bytes, so the size is 6.
                FileSize = (ushort)(File.Length + 2);
                Temp = BitConverter.GetBytes(FileSize);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(Temp);
                }
                // The size goes into the two reserved bytes, high byte first.
                Array.Copy(Temp, 0, File, 0, Temp.Length);
                // Appends the checksum. For the empty file 00 06 00 00 the result is 00 06 00 00
                // 06 12 (hex).
                CalculateChecksum(ref File);
                // Written in full from offset 0 under the fixed name; FileLength is the length
                // including the checksum.
                WriteFile(Type, ZoneId, cFILE_INSTANCE, cFILE_ID, cBASE_FILE_OFFSET, (ushort)File.Length, "CustDflt", File, Response, UniqueId);
                return;
            }
            /// <summary>
            /// Appends two running byte sums that wrap at 256: the first adds each byte, the second
            /// adds the first after every byte. Data is replaced by a longer array.
            /// </summary>
            private void CalculateChecksum(ref byte[] Data)
            {
                byte Checksum1 = 0;
                byte Checksum2 = 0;
                int AddCheck;
                // For the bytes 01 02: after 01 the sums are 1 and 1, after 02 they are 3 and 4,
                // so 03 04 is appended.
                foreach (byte temp in Data)
                {
                    Checksum1 += temp;
                    Checksum2 += Checksum1;
                }
                // Old length, where the first checksum byte goes.
                AddCheck = Data.Length;
                Array.Resize<byte>(ref Data, Data.Length + 2);
                Data[AddCheck++] = Checksum1;
                Data[AddCheck++] = Checksum2;
                return;
            }
            /// <summary>
            /// Sends one write-file frame that carries FileLength bytes of Data starting at
            /// FileOffset, together with the file's instance, bank, offset, length and name.
            /// </summary>
            public void WriteFile(DeviceType Type, int ZoneId, byte FileInstance, byte BankId, ushort FileOffset, ushort FileLength, string FileName, byte[] Data, WriteFileResponse Response, int UniqueId)
            {
                System.Text.UTF8Encoding UTF8encoding = new System.Text.UTF8Encoding();
                byte[] valueByteArray;
                // Name length in UTF-8 bytes.
                int FileNameLength = UTF8encoding.GetByteCount(FileName);
                // Eleven fixed bytes, the name, its terminator and the data. With "CustDflt" (8
                // bytes) and 6 data bytes: 11 + 8 + 1 + 6 = 26.
                int AddUsize = 11 + FileNameLength + 1 + FileLength;
                byte[] ADU = new byte[AddUsize];
                int ADU_Size = 0;

                // Header: unicast, function 0x10, subfunction 3; the reply echoes the layout that
                // ProcessWriteFileResponse reads.
                ADU[ADU_Size++] = 0x01;
                ADU[ADU_Size++] = 0x10;
                ADU[ADU_Size++] = 3;
                ADU[ADU_Size++] = FileInstance;
                ADU[ADU_Size++] = BankId;
                // Offset as 16 bits, high byte first.
                valueByteArray = BitConverter.GetBytes(FileOffset);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(valueByteArray);
                }
                Array.Copy(valueByteArray, 0, ADU, ADU_Size, valueByteArray.Length);
                ADU_Size += valueByteArray.Length;

                // Length as 16 bits, high byte first.
                valueByteArray = BitConverter.GetBytes(FileLength);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(valueByteArray);
                }
                Array.Copy(valueByteArray, 0, ADU, ADU_Size, valueByteArray.Length);
                ADU_Size += valueByteArray.Length;

                valueByteArray = UTF8encoding.GetBytes(FileName);
                // A fixed byte 9 at position 9, then the name's length including its terminator at
                // position 10, the position the reply decoder reads.
                ADU[ADU_Size++] = 9;
                ADU[ADU_Size++] = (byte)(valueByteArray.Length + 1);
                Array.Copy(valueByteArray, 0, ADU, ADU_Size, valueByteArray.Length);
                ADU_Size += valueByteArray.Length;

                // Terminator after the name.
                ADU[ADU_Size++] = 0;

                // Copies FileLength bytes starting at FileOffset in Data; Data must hold at least
                // FileOffset + FileLength bytes.
                Array.Copy(Data, FileOffset, ADU, ADU_Size, FileLength);
                ADU_Size += FileLength;

                // Registered under function 0x10 and subfunction 3, which ReceivedPacket sends to
                // ProcessWriteFileResponse.
                connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, ADU, RegisterCallback(ADU[1], ADU[2], Response, UniqueId));
                return;
            }

            /// <summary>
            /// Page-list request for one interface set: unicast, 0x0d, 0x08, interface set. The
            /// callback is registered with UniqueId 0.
            /// </summary>
            public void GetUiPageInfo(DeviceType deviceType, int zone, int interfaceSet, UiPageInfoResponse uiPageInfoResponseCallback)
            {
                performRangeChecks("GetUiPageInfo", zone, 1, 1, 1);

                // The interface set may be 0, unlike zone, class, instance and member.
                if (interfaceSet < 0 || interfaceSet > 0xff)
                {
                    throw new ArgumentOutOfRangeException("interfaceSet", "interfaceSet value of " + interfaceSet + " passed into " + "GetUiPageInfo" + ", valid range of 0 to 255");
                }

                byte FunctionCode = 0x0d;
                byte SubFunctionCode = 0x08;
                byte[] msg = { 1, FunctionCode, SubFunctionCode, (byte)interfaceSet };

                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, uiPageInfoResponseCallback));
            }
            /// <summary>
            /// Menu-list request for one page of an interface set: unicast, 0x0d, 0x09, interface
            /// set, page.
            /// </summary>
            public void GetUiMenuInfo(DeviceType deviceType, int zone, int interfaceSet, int pageId, UiMenuInfoResponse uiMenuInfoResponseCallback)
            {
                performRangeChecks("GetUiMenuInfo", zone, 1, 1, 1);

                if (interfaceSet < 0 || interfaceSet > 0xff)
                {
                    throw new ArgumentOutOfRangeException("interfaceSet", "interfaceSet value of " + interfaceSet + " passed into " + "GetUiMenuInfo" + ", valid range of 0 to 255");
                }
                if (pageId < 0 || pageId > 0xff)
                {
                    throw new ArgumentOutOfRangeException("pageId", "pageId value of " + pageId + " passed into " + "GetUiMenuInfo" + ", valid range of 0 to 255");
                }
                byte FunctionCode = 0x0d;
                byte SubFunctionCode = 0x09;
                byte[] msg = { 1, FunctionCode, SubFunctionCode, (byte)interfaceSet, (byte)pageId };

                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, uiMenuInfoResponseCallback));
            }
            /// <summary>
            /// Request for the parameter references on one menu instance: unicast, 0x0d, 0x06,
            /// interface set, menu, instance.
            /// </summary>
            public void GetMenuElements(DeviceType deviceType, int zone, int interfaceSet, int menuId, int menuInstance, MenuElementsResponse menuElementsResponseCallback)
            {
                performRangeChecks("GetMenuElements", zone, 1, 1, 1);
                if (interfaceSet < 0 || interfaceSet > 0xff)
                {
                    throw new ArgumentOutOfRangeException("interfaceSet", "interfaceSet value of " + interfaceSet + " passed into " + "GetMenuElements" + ", valid range of 0 to 255");
                }
                if (menuId < 0 || menuId > 0xff)
                {
                    throw new ArgumentOutOfRangeException("menuId", "menuId value of " + menuId + " passed into " + "GetMenuElements" + ", valid range of 0 to 255");
                }
                if (menuInstance < 0 || menuInstance > 0xff)
                {
                    throw new ArgumentOutOfRangeException("menuInstance", "menuInstance value of " + menuInstance + " passed into " + "GetMenuElements" + ", valid range of 0 to 255");
                }
                byte FunctionCode = 0x0d;
                byte subCode = 0x06;
                byte[] msg = { 1, FunctionCode, subCode, (byte)interfaceSet, (byte)menuId, (byte)menuInstance };

                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, subCode, menuElementsResponseCallback));
            }

            /// <summary>
            /// True only when the device is known and its discovered function list contains 0x17,
            /// the consumer-data function.
            /// </summary>
            public bool GetConsumerDataSupported(DeviceType deviceType, int zone)
            {
                // The zone is checked here without performRangeChecks; the message names
                // GetMultipleSupported.
                if (zone < 1 || zone > 0xff)
                {
                    throw new ArgumentOutOfRangeException("zone", "zone value of " + zone + " passed into " + "GetMultipleSupported" + ", valid range of 1 to 255");
                }
                lock (busPopulation)
                {
                    if (busPopulation.ContainsKey(DeviceHash(deviceType, zone)) == true)
                    {
                        if (busPopulation[DeviceHash(deviceType, zone)].SupportedFunctionCodes != null)
                        {
                            if (busPopulation[DeviceHash(deviceType, zone)].SupportedFunctionCodes.Contains(0x17))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// Consumer-data request for one function block from a starting instance: unicast,
            /// 0x17, 0x01, block, instance.
            /// </summary>
            public void GetConsumerData(DeviceType deviceType, int zone, int functionBlock, int startingInstance, ConsumerDataResponse consumerDataResponseCallback)
            {
                performRangeChecks("GetConsumerData", zone, 1, 1, 1);
                if (functionBlock < 1 || functionBlock > 255)
                {
                    throw new ArgumentOutOfRangeException("functionBlock", "functionBlock value of " + functionBlock + " passed into GetConsumerData, valid range of 1 to 255");
                }

                if (startingInstance < 1 || startingInstance > 255)
                {
                    throw new ArgumentOutOfRangeException("startingInstance", "startingInstance value of " + startingInstance + " passed into GetConsumerData, valid range of 1 to 255");
                }

                byte FunctionCode = 0x17;
                byte SubFunctionCode = 0x01;
                byte[] msg = { 1, FunctionCode, SubFunctionCode, (byte)functionBlock, (byte)startingInstance };

                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, msg, RegisterCallback(FunctionCode, SubFunctionCode, consumerDataResponseCallback));
            }
            #endregion Get and Set Methods

            #region Reset
            /// <summary>
            /// Called by the link when the device behind it is removed or added. Outside a reset, a
            /// removal marks the port closed and closes the link; during a reset, an arrival ends
            /// the reset successfully. ResetCheck calls it with true as well.
            /// </summary>
            public void DeviceChanged(bool deviceAdded)
            {
                if (deviceAdded == false)
                {
                    // During a reset the device is expected to disappear for a while, so a removal
                    // then is ignored.
                    if (resetting == false)
                    {
                        // IsOpen reports false from here on, before the link itself is closed.
                        portClosed = true;
                        // BusClosed is raised first, then the link is closed, both on a new thread
                        // so the link's callback returns at once.
                        busClosingThread = new Thread(new ThreadStart(delegate()
                            {
                                if (BusClosed != null)
                                {
                                    BusClosed(this, new WatbusEventArgs());
                                }
                                connection.Close(false);
                            }
                            ));
                        busClosingThread.Name = "busClosingThread";
                        busClosingThread.Start();
                    }
                }
                else
                {
                    // An arrival outside a reset is ignored.
                    if (resetting == true)
                    {
                        // Completion is reported once even if both the link and ResetCheck report
                        // the arrival.
                        if (ResetCompleted == false)
                        {
                            ResetCompleted = true;
                            // The link is reset before the callback runs, so the callback's own
                            // requests use the reset link.
                            connection.Reset();
                            // Reports success with the zone being reset.
                            resetCallback(resettingZone, new CallbackStatusInfo(CallbackStatus.CompletedSuccessfully, null, string.Empty));
                        }
                        // Leaves reset mode and drops the callback whether or not this call was
                        // the one that reported.
                        resetting = false;
                        resetCallback = null;
                    }
                }
            }
            /// <summary>
            /// Sends the reset frame to one device, then starts ResetCheck on a task. The outcome
            /// is reported through callback, either by DeviceChanged on success or by ResetCheck on
            /// timeout.
            /// </summary>
            public void ResetDevice(DeviceType deviceType, int zone, DeviceResetCallback callback)
            {
                performRangeChecks("ResetDevice", zone, 1, 1, 1);
                // Blocks the calling thread for three seconds before anything is sent.
                Thread.Sleep(TimeSpan.FromSeconds(3));

                byte FunctionCode = 0xef;
                // A fixed six-byte frame with function 0xef, sent as is.
                byte[] msg = { 3, FunctionCode, 0x22, 0x33, 0x44, 0x55 };
                // Reset state is set before sending, so a removal the link reports right after is
                // already seen as part of the reset.
                resetting = true;
                resettingDeviceType = deviceType;
                resettingZone = zone;
                resetCallback = callback;

                // No reply is expected: transaction 0 and no pendingResponses entry.
                connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestNotExpectingReply, msg, 0);

                // Cleared after the send and before the task starts, so ResetCheck begins with the
                // device not yet seen and the reset not yet complete.
                resetDeviceOnline = false;
                ResetCompleted = false;

                // The check loop runs on a thread-pool task, and ResetDevice returns at once.
                Task.Factory.StartNew(delegate() { ResetCheck(); });
            }
            /// <summary>
            /// Writes go through resetCompletedLock; reads return the field directly.
            /// </summary>
            private bool ResetCompleted
            {
                get
                {
                    return resetCompleted;
                }
                set
                {
                    lock (resetCompletedLock)
                    {
                        resetCompleted = value;
                    }
                }
            }
            /// <summary>
            /// Polls once a second for up to RESET_MAX_CHECKS passes. It stops when the reset has
            /// completed, calls DeviceChanged(true) once a probe has found the device, probes it
            /// otherwise, and reports a timeout on the last pass.
            /// </summary>
            private void ResetCheck()
            {
                int counter;
                for (counter = 0; counter < RESET_MAX_CHECKS; counter++)
                {
                    // Completion from DeviceChanged, by the link or by an earlier pass, ends the
                    // loop.
                    if (ResetCompleted == true)
                    {
                        return;
                    }
                    // A successful probe reported by VerifyDeviceExistence completes the reset as
                    // if the link had reported the device added.
                    if (resetDeviceOnline == true)
                    {
                        DeviceChanged(true);
                    }
                    else if (counter < RESET_MAX_CHECKS - 1)
                    {
                        // Passes 0 to 18 send a probe whose reply sets resetDeviceOnline through
                        // VerifyDeviceExistence. Pass 19, about 19 seconds in, reports the timeout
                        // instead.
                        GetValue(resettingDeviceType, resettingZone, 0x01, 0x01, 0x01, VerifyDeviceExistence);
                    }
                    else
                    {
                        // The timeout goes to the callback with the zone being reset, and reset
                        // mode ends.
                        resetCallback(resettingZone, new CallbackStatusInfo(CallbackStatus.Timeout, null, "Device did not come back after the reset"));
                        resetting = false;
                        resetCallback = null;
                        return;
                    }
                    // One-second spacing between passes, counted after each probe is queued.
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }
            }
            #endregion Reset
            #region IxvaTix/Passthru
            /// <summary>
            /// Sends a caller-built ADU as is and routes the reply by its function and subcode
            /// bytes. Replies reach ProcessGenericResponse only for function codes 0xea to 0xef;
            /// other codes follow the same routing as the typed requests.
            /// </summary>
            public void SendFrame(DeviceType deviceType, byte ZoneId, WatbusLinkFrameType LduFrameType, byte[] Adu, GenericResponse Callback)
            {
                // Zone 0 is rejected; the byte type already caps the zone at 255.
                if (ZoneId == (byte)0)
                {
                    throw new ArgumentOutOfRangeException("ZoneId", string.Format("ZoneId is {0} in SendFrame, valid range of 1 to 255", ZoneId));
                }
                if (Adu == null)
                {
                    throw new ArgumentOutOfRangeException("Adu", "Adu is null");
                }
                // At least frame type, function and subcode, since bytes 1 and 2 are read for
                // registration.
                if (Adu.Length < cMIN_ADU_SIZE_BYTES)
                {
                    throw new ArgumentOutOfRangeException("Adu", string.Format("Adu.Length is {0}, must be >= {1}", Adu.Length, cMIN_ADU_SIZE_BYTES));
                }

                // Registered with UniqueId 0.
                uint transactionID = RegisterCallback(Adu[cINDEX_OF_ADU_FUNCTION_CODE], Adu[cINDEX_OF_ADU_SUBCODE], Callback);
                connection.SendPacket(deviceType, ZoneId, LduFrameType, Adu, transactionID);
            }

            /// <summary>
            /// Changes a device's zone address. It sends a fixed set frame to the current zone
            /// without expecting a reply, probes the old zone, and discovers the new zone.
            /// </summary>
            public void ChangeZone(DeviceType deviceType, int currentZoneNumber, int newZoneNumber)
            {
                if (currentZoneNumber < 1 || currentZoneNumber > 0xff)
                {
                    throw new ArgumentOutOfRangeException("currentZoneNumber", "zone value of " + currentZoneNumber + " passed into ChangeZone, valid range of 1 to 255");
                }
                if (newZoneNumber < 1 || newZoneNumber > 0xff)
                {
                    throw new ArgumentOutOfRangeException("newZoneNumber", "zone value of " + newZoneNumber + " passed into ChangeZone, valid range of 1 to 255");
                }

                byte FunctionCode = 0x04;
                // Follows the byte order of the SetValue frames, with the new zone's low byte
                // last. Since the zone is at most 255, that byte is the whole number.
                byte[] msg = { 1, FunctionCode, 0x11, 0x01, 0x01, 0x01, (byte)(BitConverter.GetBytes((int)newZoneNumber))[0] };

                // Transaction 0: the device is not expected to answer at its old address.
                connection.SendPacket(deviceType, currentZoneNumber, WatbusLinkFrameType.RequestNotExpectingReply, msg, 0);

                // If this probe comes back as a ReplyTimeout frame, ReceivedPacket removes the old
                // zone's entry and raises DeviceLeftBus.
                GetValue(deviceType, currentZoneNumber, 0x01, 0x01, 0x01, VerifyDeviceExistence);

                // Adds one expected answer and reads the device at its new address.
                DiscoverDevices(deviceType, newZoneNumber, newZoneNumber);
            }
            #endregion IxvaTix/Passthru

            #region Registration for Callbacks
            /// <summary>
            /// Registration with UniqueId 0.
            /// </summary>
            private uint RegisterCallback(byte function, byte subFunction, Delegate callbackFunction)
            {
                return RegisterCallback(function, subFunction, callbackFunction, 0);
            }
            /// <summary>
            /// Stores the request's function, subfunction, callback and UniqueId under a fresh
            /// transaction number and returns that number for SendPacket.
            /// </summary>
            private uint RegisterCallback(byte function, byte subFunction, Delegate callbackFunction, int UniqueId)
            {
                ResponseData responseDataTemp;
                // Both locks are taken in this order here, while ReceivedPacket takes only the
                // inner one.
                lock (lockObjectPacketNumber)
                {
                    // Unchecked uint arithmetic: after uint.MaxValue the number wraps to 0.
                    packetNumber++;
                    // The pending table is locked so the in-use check and the Add see the same
                    // state as ReceivedPacket's removal.
                    lock (lockObjectPendingResponses)
                    {
                        // Skips 0, the number used for frames that expect no reply, and any number
                        // still pending. After wrapping, 0 becomes 1, and if 1 is still pending
                        // the number goes on to 2.
                        while (pendingResponses.ContainsKey(packetNumber) || packetNumber == 0)
                        {
                            packetNumber++;
                        }
                        responseDataTemp = new ResponseData(function, subFunction, callbackFunction, UniqueId);
                        pendingResponses.Add(packetNumber, responseDataTemp);
                    }
                    // Returned while the outer lock is still held, so no other registration can
                    // change packetNumber before this value is read.
                    return packetNumber;
                }
            }

            #endregion Registration for Callbacks

            #region Receive Packets

            /// <summary>
            /// Entry point for every frame the link delivers. It takes the matching pending
            /// request, handles replies, timeouts and broadcasts differently, and then dispatches a
            /// reply or timeout to the decoder chosen by the request's function and subfunction.
            /// </summary>
            private void ReceivedPacket(DeviceType deviceType, int sourceZone, WatbusLinkFrameType frameType, int packetLength, byte[] packet, uint transactionId)
            {
                ResponseData originalRequest;

                // The entry is removed as it is read, so a late reply or a timeout after a reply
                // finds nothing and is dropped.
                lock (lockObjectPendingResponses)
                {
                    // Unknown transaction numbers, including 0, leave originalRequest null.
                    if (pendingResponses.ContainsKey(transactionId))
                    {
                        originalRequest = pendingResponses[transactionId];
                        pendingResponses.Remove(transactionId);
                    }
                    else
                    {
                        originalRequest = null;
                    }
                }

                bool timeout;
                int watbusFunction;
                int watbusSubFunction;

                // A reply needs its request; an unmatched reply is dropped.
                if (frameType == WatbusLinkFrameType.Reply)
                {
                    timeout = false;
                    // Replies with no pending entry, such as a second reply to one request, end
                    // here.
                    if (originalRequest == null)
                    {
                        return;
                    }
                    // A reply too short to hold a function code is reported as CompletedException
                    // through the callback's own signature, with empty or zero arguments. Callback
                    // types not listed throw ArgumentException.
                    if (packetLength < 2)
                    {
                        CallbackStatusInfo errorStatus = new CallbackStatusInfo();
                        errorStatus.Status = CallbackStatus.CompletedException;
                        errorStatus.Message = "Incorrect packet size was received in ReceivedPacket, got:" + packetLength + ", need at least a size of 2.";

                        // Type patterns choose the argument list each delegate type needs.
                        switch (originalRequest.ResponseHandler)
                        {
                            case DeviceResetCallback callback:
                                callback(0, errorStatus);
                                return;
                            case DeviceClassesResponse callback:
                                callback(null, errorStatus);
                                return;
                            case ClassInstanceResponse callback:
                                callback(0, null, errorStatus);
                                return;
                            case ClassMembersResponse callback:
                                callback(0, null, errorStatus);
                                return;
                            case ClassNameResponse callback:
                                callback(0, 0, errorStatus);
                                return;
                            case GetAllAttributesResponse callback:
                                callback(null, errorStatus);
                                return;
                            case GetSetValueResponse callback:
                                callback(null, errorStatus);
                                return;
                            case GetMultipleAttributesResponse callback:
                                callback(null, errorStatus);
                                return;
                            case UiPageInfoResponse callback:
                                callback(0, null, errorStatus);
                                return;
                            case UiMenuInfoResponse callback:
                                callback(0, 0, null, errorStatus);
                                return;
                            case MenuElementsResponse callback:
                                callback(0, 0, 0, null, errorStatus);
                                return;
                            case ConsumerDataResponse callback:
                                callback(0, 0, null, errorStatus);
                                return;

                            // Reached for callback types without a case here, such as
                            // VersionResponse and GenericResponse.
                            default:
                                throw new ArgumentException("The response handler that was received is not valid.");
                        }
                    }
                    // A null buffer or a length larger than the buffer throws out of
                    // ReceivedPacket instead of being reported to the callback.
                    if (packet == null)
                    {
                        throw new ArgumentNullException("packet", "Received packet was null.");
                    }
                    if (packetLength > packet.Length)
                    {
                        throw new ArgumentOutOfRangeException("packetLength", "Incorrect packetLength of " + packetLength + ", the actual packet only has a length of " + packet.Length);
                    }
                }
                else if (frameType == WatbusLinkFrameType.ReplyTimeout)
                {
                    // The link reports that a request got no reply in time. The device is then
                    // treated as gone, and the request's callback still receives a Timeout status
                    // below.
                    timeout = true;
                    Dictionary<int, DeviceData> tempDevice = null;
                    bool lockTaken = false;

                    try
                    {
                        // The ref overload sets lockTaken only once the lock is held, so the
                        // finally exits only a lock this call owns.
                        Monitor.Enter(tempDevice = busPopulation, ref lockTaken);

                        // Only a device already in busPopulation is reported and removed.
                        if (busPopulation.ContainsKey(DeviceHash(deviceType, sourceZone)))
                        {
                            if (DeviceLeftBus != null)
                            {
                                try
                                {
                                    DeviceLeftBus(this, busPopulation[DeviceHash(deviceType, sourceZone)].DeviceParameters);
                                }
                                catch (System.Exception ex)
                                {
                                    throw new System.ApplicationException("Error attempting to call DeviceLeftBus event in ReceivedPacket in WatbusConnection", ex);
                                }
                            }
                            // The link's queue for that zone is flushed before the entry is
                            // removed.
                            connection.Flush(sourceZone);
                            // The zone is forgotten, so a later DiscoverDevices for it sends a new
                            // class read.
                            busPopulation.Remove(DeviceHash(deviceType, sourceZone));
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(tempDevice);
                        }
                    }
                    // A timeout with no pending entry still removes the device but calls no
                    // callback.
                    if (originalRequest == null)
                    {
                        return;
                    }
                }
                else if (frameType == WatbusLinkFrameType.Broadcast)
                {
                    // identify if this device should be added to the busPopulation
                    if (busPopulation.ContainsKey(DeviceHash(deviceType, sourceZone)) == false)
                    {
                        // An unknown device heard in a broadcast is discovered when
                        // DeviceJoinedBus has subscribers, which by default include the
                        // constructor's This_DeviceJoinedBus.
                        if (DeviceJoinedBus != null)
                        {
                            // A single-zone DiscoverDevices raises ZoneCountExpected by one, or
                            // starts a new round if the last one had finished.
                            DiscoverDevices(deviceType, sourceZone, sourceZone);  // aggregate the increment into the ZoneCountExpected
                        }
                    }
                    // Broadcasts never reach a callback.
                    return;
                }
                else
                {
                    // Frames of any other type are ignored.
                    return;
                }

                // Routing uses the codes stored at request time, not the reply's bytes. A timeout
                // has no reply bytes, and each decoder compares the reply's codes itself.
                watbusFunction = originalRequest.WatbusFunction;
                watbusSubFunction = originalRequest.WatbusSubFunction;

                // Function codes with no case fall to the default and call no callback, so their
                // caller hears nothing.
                switch (watbusFunction)
                {
                    case 0x01:
                        ProcessVersionResponse(packetLength, packet, originalRequest, timeout);
                        break;
                    // Function 0x02 covers the discovery queries, told apart by subfunction.
                    // Subfunctions without a case call nothing.
                    case 0x02:
                        switch (watbusSubFunction)
                        {
                            case 0x01:
                                ProcessGetDeviceFunctionsResponse(deviceType, sourceZone, packetLength, packet, originalRequest, timeout);
                                break;
                            case 0x02:
                                ProcessGetClassesResponse(packetLength, packet, originalRequest, timeout);
                                break;
                            case 0x03:
                                ProcessGetClassInstancesResponse(packetLength, packet, originalRequest, timeout);
                                break;
                            case 0x04:
                                ProcessGetClassMembersResponse(packetLength, packet, originalRequest, timeout);
                                break;
                            case 0x05:
                                ProcessGetClassNameResponse(packetLength, packet, originalRequest, timeout);
                                break;
                            case 0x06:
                                ProcessDiscoverAttributeResponse(packetLength, packet, originalRequest, timeout);
                                break;
                        }
                        break;
                    // Celsius and Fahrenheit reads share decoders; the stored read type picks
                    // value-only or value-with-attributes.
                    case 0x03:
                    case 0x13:
                        switch (watbusSubFunction)
                        {
                            case 0x01:
                                ProcessGetValueResponse(packetLength, packet, originalRequest, timeout);
                                break;
                            case 0x02:
                                ProcessGetAllAttributesResponse(packetLength, packet, originalRequest, timeout);
                                break;
                        }
                        break;
                    // Replies to every typed SetValue overload.
                    case 0x04:
                    case 0x14:
                        ProcessSetValueResponse(packetLength, packet, originalRequest, timeout, transactionId);
                        break;
                    // Whole-instance reads and SetClass replies share one decoder, which returns
                    // every member in the reply.
                    case 0x05:
                    case 0x0A:
                    case 0x15:
                    case 0x1A:
                        ProcessGetAllValueResponse(deviceType, sourceZone, packetLength, packet, originalRequest, timeout);
                        break;
                    case 0x0d:
                        switch (watbusSubFunction)
                        {
                            case 0x06:
                                ProcessGetMenuElementsResponse(packetLength, packet, originalRequest, timeout);
                                break;
                            case 0x08:
                                ProcessGetUiPageInfoResponse(packetLength, packet, originalRequest, timeout);
                                break;
                            case 0x09:
                                ProcessGetUiMenuInfoResponse(packetLength, packet, originalRequest, timeout);
                                break;
                        }
                        break;
                    case 0x17:
                        switch (watbusSubFunction)
                        {
                            case 0x01:
                                ProcessGetConsumerDataResponse(packetLength, packet, originalRequest, timeout);
                                break;
                        }
                        break;
                    case 0x1d:
                    case 0x1e:
                        ProcessGetMultipleMembersAttributesResponse(packetLength, packet, originalRequest, timeout);
                        break;
                    // Replies to SetRandomValues, in both units.
                    case 0x09:
                    case 0x19:
                        ProcessSetRandomValuesResponse(packetLength, packet, originalRequest, timeout);
                        break;
                    // The stored subfunction is the list id from GetList.
                    case 0x0f:
                        switch ((eListId)watbusSubFunction)
                        {
                            case eListId.eLIST_ID_ERRORS:
                            case eListId.eLIST_ID_MODBUS:
                            case eListId.eLIST_ID_CIP:
                            case eListId.eLIST_ID_CANOPEN:
                                ProcessGetListResponse(packetLength, packet, originalRequest, timeout);
                                break;
                        }
                        break;
                    // Write-file replies; only subfunction 3, the one WriteFile sends, is handled.
                    case 0x10:
                        switch (watbusSubFunction)
                        {
                            case 0x03:
                                ProcessWriteFileResponse(packetLength, packet, originalRequest, timeout);
                                break;
                        }
                        break;
                    // Passthrough function codes from SendFrame whose reply goes back raw.
                    case 0xea:
                    case 0xeb:
                    case 0xec:
                    case 0xed:
                    case 0xee:
                    case 0xef:
                        ProcessGenericResponse(packetLength, packet, originalRequest, timeout);
                        break;
                    default:
                        break;
                }

            }

            /// <summary>
            /// Returns the raw reply to a SendFrame callback, with a status that says whether the
            /// reply's function code matches the request.
            /// </summary>
            private void ProcessGenericResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                // The UniqueId registered with the request comes back to the callback inside the
                // status.
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                if (timeout == false)
                {
                    // A function code of 0x80 or more is reported as an exception response; any
                    // other mismatch as an unexpected code.
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    if (adu_Function == originalRequest.WatbusFunction)
                    {
                        statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessGetValueResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    // On timeout no reply bytes are examined.
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }

                byte[] adu;
                GenericResponse myResponseHandler;
                // The stored delegate must be a GenericResponse; SendFrame registers only that
                // type.
                myResponseHandler = (GenericResponse)originalRequest.ResponseHandler;
                try
                {
                    // Only packetLength bytes are copied, so the callback does not see unused
                    // bytes beyond the reply in the link's buffer.
                    adu = new byte[packetLength];
                    Array.Copy(packet, adu, packetLength);
                    myResponseHandler(adu, statusInfo);
                }
                catch
                {
                    // Don't fail if the user has not supplied a receiver
                }
            }

            /// <summary>
            /// Decodes a version reply into three bytes. The callback gets 0, 0, 0 on any failure.
            /// </summary>
            private void ProcessVersionResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                // Stays all zero unless a valid reply is copied in.
                byte[] version = new byte[3];
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    // A reply needs at least 5 bytes, since the three version bytes sit at
                    // positions 2 to 4.
                    if (adu_Function == originalRequest.WatbusFunction && packetLength >= 5)
                    {
                        statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                        // Version bytes from positions 2, 3 and 4, in that order.
                        Array.Copy(packet, 2, version, 0, version.Length);
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessGetValueResponse, code: " + adu_Function;
                        }
                        else if (adu_Function == originalRequest.WatbusFunction)
                        {
                            statusInfo.Message = "Incorrect packet size in ProcessVersionResponse, got " + packetLength + " bytes";
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }
                VersionResponse myResponseHandler;
                // The stored delegate must be a VersionResponse; Version registers only that type.
                myResponseHandler = (VersionResponse)originalRequest.ResponseHandler;
                try
                {
                    myResponseHandler(version[0], version[1], version[2], statusInfo);
                }
                catch
                {
                    // Don't fail if the user has not supplied a recevier
                }
            }

            /// <summary>
            /// Decodes a single-attribute reply. It echoes the attribute id and the class, member
            /// and instance, followed by the attribute's value in the form ParseAttribute expects
            /// for that id.
            /// </summary>
            private void ProcessDiscoverAttributeResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                CallbackStatusInfo statusInfo;
                // Default reported to the callback when the reply is not decoded.
                AttributeId attribute = AttributeId.Name;
                WatbusAttributes memberAttributes = new WatbusAttributes();

                statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    // Both function and subfunction must match the request.
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        statusInfo.Status = CallbackStatus.CompletedSuccessfully;

                        try
                        {
                            // Position 3 holds the attribute id, followed by class, member and
                            // instance, as in the request.
                            int position = 3;
                            attribute = (AttributeId)packet[position++];
                            memberAttributes.ClassId = packet[position++];
                            memberAttributes.MemberId = packet[position++];
                            memberAttributes.Instance = packet[position++];
                            // Reads the attribute's bytes into memberAttributes according to the
                            // attribute id.
                            ParseAttribute(packet, ref position, attribute, ref memberAttributes);
                        }
                        catch (System.Exception ex) when (ex is IndexOutOfRangeException || ex is ArgumentException)
                        {
                            // Running past the end of the packet, or an empty enumerated list,
                            // throws one of these types and is reported as a size error. Other
                            // exception types, such as NotImplementedException from ParseValue,
                            // are not caught here.
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in ProcessDiscoverAttributeResponse, got " + packetLength + " bytes";
                        }
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessDiscoverAttributeResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }

                DiscoverAttributeResponse myResponseHandler;
                // The stored delegate must be a DiscoverAttributeResponse.
                myResponseHandler = (DiscoverAttributeResponse)originalRequest.ResponseHandler;
                try
                {
                    myResponseHandler(attribute, memberAttributes, statusInfo);
                }
                catch
                {
                    // Don't fail if the user has not supplied a recevier
                }
            }

            /// <summary>
            /// Reads one attribute's encoding at Index and moves Index past it. Name is two bytes,
            /// high first; the flag attributes are one byte each; the value-like attributes are
            /// self-describing values read by ParseValue.
            /// </summary>
            private void ParseAttribute(byte[] Adu, ref int Index, AttributeId Attribute, ref WatbusAttributes Value)
            {
                byte[] valueByteArray;
                DataRepresentation representation;
                switch (Attribute)
                {
                    // Name id as 16 bits, high byte first: bytes 12 34 give 4660.
                    case AttributeId.Name:
                        valueByteArray = new byte[2];
                        Array.Copy(Adu, Index, valueByteArray, 0, valueByteArray.Length);
                        if (BitConverter.IsLittleEndian)
                        {
                            Array.Reverse(valueByteArray);
                        }
                        Value.NameID = BitConverter.ToUInt16(valueByteArray, 0);
                        Index = Index + valueByteArray.Length;
                        break;
                    // Only the representation byte is stored; no value follows it.
                    case AttributeId.Representation:
                        Value.Representation = (DataRepresentation)Adu[Index++];
                        break;
                    // Min and max are decoded into the same fields as a value, so ParseValue
                    // leaves them in ValueAsLong or ValueAsFloat.
                    case AttributeId.MinValue:
                        ParseValue(Adu, ref Index, ref Value);
                        break;
                    case AttributeId.MaxValue:
                        ParseValue(Adu, ref Index, ref Value);
                        break;
                    case AttributeId.Active:
                        Value.Active = Adu[Index++];
                        break;
                    case AttributeId.Access:
                        Value.Access = Adu[Index++];
                        break;
                    // An enumerated member carries its list after a representation byte; any other
                    // member sends only that byte.
                    case AttributeId.EnumerationList:
                        // Peeks at the representation without consuming it, because ParseValue
                        // reads it again.
                        representation = (DataRepresentation)Adu[Index];
                        if (representation == DataRepresentation.EnumeratedList || representation == DataRepresentation.WideEnumerationList)
                        {
                            ParseValue(Adu, ref Index, ref Value);
                        }
                        else
                        {
                            // Skips the single representation byte of a member without a list.
                            Index = Index + 1;
                        }
                        break;
                    case AttributeId.Presentation:
                        Value.Presentation = Adu[Index++];
                        break;
                    case AttributeId.Security:
                        Value.Security = Adu[Index++];
                        break;
                    // Attribute ids without a case leave Index unchanged and read nothing.
                    case AttributeId.Value:
                        ParseValue(Adu, ref Index, ref Value);
                        break;
                }
                return;
            }

            /// <summary>
            /// Reads one self-describing value at Index: a representation byte, then the value in
            /// that representation's layout, with multi-byte numbers high byte first. Index ends
            /// just past the value.
            /// </summary>
            private void ParseValue(byte[] Adu, ref int Index, ref WatbusAttributes Value)
            {
                // The representation byte is consumed and stored before anything else, even for
                // layouts that throw later.
                Value.Representation = (DataRepresentation)Adu[Index++];
                byte[] valueByteArray;
                // Fixed-width numbers are copied in one step; variable forms get an empty copy
                // here and read their own bytes in the second switch.
                switch (Value.Representation)
                {
                    case DataRepresentation.Unsigned8Bit:
                    case DataRepresentation.Signed8Bit:
                        valueByteArray = new byte[1];
                        break;
                    case DataRepresentation.Deprecated_NAMEID:
                    case DataRepresentation.Unsigned16Bit:
                    case DataRepresentation.Signed16Bit:
                        valueByteArray = new byte[2];
                        break;
                    case DataRepresentation.Unsigned32Bit:
                    case DataRepresentation.Signed32Bit:
                    case DataRepresentation.FloatingPoint:
                    case DataRepresentation.NonVolatileReference:
                        valueByteArray = new byte[4];
                        break;
                    // Strings, references and lists read their own bytes below.
                    default:
                        valueByteArray = new byte[0];
                        break;
                }
                // Copies the number's bytes as sent, high byte first.
                Array.Copy(Adu, Index, valueByteArray, 0, valueByteArray.Length);
                Index = Index + valueByteArray.Length;
                // Reversed so that BitConverter on a little-endian host reads them as a number: 12
                // 34 becomes 34 12, which ToUInt16 reads as 0x1234.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(valueByteArray);
                }
                byte length;
                int i;
                Cmi tempCmi;
                // Second switch turns the bytes into the stored value.
                switch (Value.Representation)
                {
                    case DataRepresentation.Unsigned8Bit:
                        Value.ValueAsLong = (long)valueByteArray[0];
                        break;
                    case DataRepresentation.Signed8Bit:
                        // The cast keeps the sign: 0xFE becomes -2.
                        Value.ValueAsLong = (sbyte)valueByteArray[0];
                        break;
                    case DataRepresentation.Unsigned16Bit:
                        Value.ValueAsLong = (long)BitConverter.ToUInt16(valueByteArray, 0);
                        break;
                    case DataRepresentation.Signed16Bit:
                    // Deprecated_NAMEID is read as signed 16 bits here.
                    case DataRepresentation.Deprecated_NAMEID:
                        Value.ValueAsLong = BitConverter.ToInt16(valueByteArray, 0);
                        break;
                    case DataRepresentation.Unsigned32Bit:
                        Value.ValueAsLong = BitConverter.ToUInt32(valueByteArray, 0);
                        break;
                    case DataRepresentation.Signed32Bit:
                    // NonVolatileReference is read as signed 32 bits here.
                    case DataRepresentation.NonVolatileReference:
                        Value.ValueAsLong = BitConverter.ToInt32(valueByteArray, 0);
                        break;
                    case DataRepresentation.FloatingPoint:
                        Value.ValueAsFloat = BitConverter.ToSingle(valueByteArray, 0);
                        break;
                    // Length byte including the terminator, then the text.
                    case DataRepresentation.NullTerminatedString:
                        // Bytes 04 61 62 63 00 give "abc", and Index ends past the terminator.
                        length = Adu[Index++];
                        // Decodes length - 1 bytes as UTF-8, leaving out the terminator.
                        Value.ValueAsString = System.Text.Encoding.UTF8.GetString(Adu, Index, (length - 1));
                        Index = Index + length;
                        break;
                    // Three bytes: class, member, instance.
                    case DataRepresentation.ParameterReference:
                        tempCmi = new Cmi();
                        tempCmi.ClassId = Adu[Index++];
                        tempCmi.MemberId = Adu[Index++];
                        tempCmi.InstanceId = Adu[Index++];
                        Value.ValueAsCmi = tempCmi;
                        break;
                    // A count byte followed by one byte per entry. The value is the first entry.
                    case DataRepresentation.EnumeratedList:
                        Value.EnumerationList = new List<int>();
                        length = Adu[Index++];
                        for (i = 0; i < length; i++)
                        {
                            Value.EnumerationList.Add(Adu[Index]);
                            Index = Index + 1;
                        }
                        // An empty list throws ArgumentOutOfRangeException here.
                        Value.ValueAsLong = Value.EnumerationList[0];
                        break;
                    // A count byte followed by 16-bit entries, high byte first. The value is the
                    // first entry, so an empty list throws here as well.
                    case DataRepresentation.WideEnumerationList:
                        Value.EnumerationList = new List<int>();
                        length = Adu[Index++];
                        valueByteArray = new byte[2];
                        for (i = 0; i < length; i++)
                        {
                            Array.Copy(Adu, Index, valueByteArray, 0, valueByteArray.Length);
                            if (BitConverter.IsLittleEndian)
                            {
                                Array.Reverse(valueByteArray);
                            }
                            Value.EnumerationList.Add(BitConverter.ToUInt16(valueByteArray, 0));
                            Index = Index + valueByteArray.Length;
                        }
                        Value.ValueAsLong = Value.EnumerationList[0];
                        break;
                    // A count byte followed by one byte per entry; there is no single value.
                    case DataRepresentation.ListOfBytes:
                        Value.ValueAsListOfNumbers = new List<int>();
                        length = Adu[Index++];
                        for (i = 0; i < length; i++)
                        {
                            Value.ValueAsListOfNumbers.Add(Adu[Index]);
                            Index = Index + 1;
                        }
                        break;
                    // A count byte followed by 16-bit entries, high byte first.
                    case DataRepresentation.ListOfInts:
                        Value.ValueAsListOfNumbers = new List<int>();
                        length = Adu[Index++];
                        valueByteArray = new byte[2];
                        for (i = 0; i < length; i++)
                        {
                            Array.Copy(Adu, Index, valueByteArray, 0, valueByteArray.Length);
                            if (BitConverter.IsLittleEndian)
                            {
                                Array.Reverse(valueByteArray);
                            }
                            Value.ValueAsListOfNumbers.Add(BitConverter.ToUInt16(valueByteArray, 0));
                            Index = Index + valueByteArray.Length;
                        }
                        break;
                    // Representations without a case throw NotImplementedException, after the
                    // representation byte has been consumed.
                    default:
                        throw new NotImplementedException(string.Format("ParseValue() representation {0} not implemented", Value.Representation));
                }
            }

            /// <summary>
            /// Decodes a SetRandomValues reply, which carries a count at position 2 and then that
            /// many (class, member, instance) triples, and passes those triples to the callback.
            /// </summary>
            private void ProcessSetRandomValuesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                byte Members;
                List<Cmi> listCmi = new List<Cmi>();
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    // Only the function code is compared; the reply has no subfunction byte.
                    if (adu_Function == originalRequest.WatbusFunction)
                    {
                        statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                        // Count of triples in the reply.
                        Members = packet[2];
                        // Triples start right after the count: 2 triples fill positions 3 to 8.
                        int position = 3;
                        for (int i = 0; i < Members; i++)
                        {
                            Cmi cmi = new Cmi
                            {
                                ClassId = packet[position++],
                                MemberId = packet[position++],
                                InstanceId = packet[position++]
                            };
                            listCmi.Add(cmi);
                        }
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessSetRandomValuesResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }

                SetRandomValuesResponse myResponseHandler;
                // The stored delegate must be a SetRandomValuesResponse.
                myResponseHandler = (SetRandomValuesResponse)originalRequest.ResponseHandler;
                try
                {
                    myResponseHandler(listCmi, statusInfo);
                }
                catch
                {
                    // Don't fail if the user has not supplied a recevier
                }
            }

            /// <summary>
            /// Decodes a list reply into ListRecord objects of the type that matches the list id
            /// the request carried.
            /// </summary>
            private void ProcessGetListResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                CallbackStatusInfo callbackStatus = new CallbackStatusInfo(this, originalRequest.UniqueId);
                List<ListRecord> ret;
                // The list id was stored as the subfunction by GetList.
                eListId list = (eListId)originalRequest.WatbusSubFunction;
                ret = new List<ListRecord>();
                // the list is parsed from the bytes received only (a serial link's buffer is longer)
                Array.Resize(ref packet, packetLength);

                // A reply of three bytes or fewer has no subfunction to compare and is a size
                // error.
                if (timeout == false && packetLength <= cINDEX_OF_ADU_SUBCODE)
                {
                    callbackStatus.Status = CallbackStatus.CompletedException;
                    callbackStatus.Message = "Incorrect packet size in ProcessGetListResponse, got " + packetLength + " bytes";
                }
                else if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    // Both codes must match; the subfunction is the list id.
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        callbackStatus.Status = CallbackStatus.CompletedSuccessfully;
                        // The record parsers run off the end of the trimmed packet on short data
                        // and throw, which the filter below turns into a size error.
                        try
                        {
                            switch (list)
                            {
                                case eListId.eLIST_ID_ERRORS:
                                    ret = ProcessListResponseErrors(packet);
                                    break;
                                case eListId.eLIST_ID_MODBUS:
                                    ret = ProcessListResponseModbus(packet);
                                    break;
                                case eListId.eLIST_ID_CIP:
                                    ret = ProcessListResponseCip(packet);
                                    break;
                                case eListId.eLIST_ID_CANOPEN:
                                    ret = ProcessListResponseCanOpen(packet);
                                    break;
                                default:
                                    ret = new List<ListRecord>();
                                    break;
                            }
                        }
                        catch (System.Exception ex) when (ex is IndexOutOfRangeException || ex is ArgumentException)
                        {
                            // Records parsed before the error are discarded; the callback receives
                            // an empty list.
                            ret = new List<ListRecord>();
                            callbackStatus.Status = CallbackStatus.CompletedException;
                            callbackStatus.Message = "Incorrect packet size in ProcessGetListResponse, got " + packetLength + " bytes";
                        }
                    }
                    else
                    {
                        callbackStatus.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            callbackStatus.Message = "Exception response in ProcessGetListResponse, code: " + adu_Function;
                        }
                        else
                        {
                            callbackStatus.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    callbackStatus.Status = CallbackStatus.Timeout;
                    callbackStatus.Message = "Time out";
                }

                // The stored delegate must be a GetListResponse.
                GetListResponse getListReponse = (GetListResponse)originalRequest.ResponseHandler;
                try
                {
                    getListReponse(list, ret, callbackStatus);
                }
                catch
                {
                    // Don't fail if the user has not supplied a recevier
                }
            }

            /// <summary>
            /// Parses an error-list reply into records of two self-describing values each: a
            /// message id, then an instance id.
            /// </summary>
            private List<ListRecord> ProcessListResponseErrors(byte[] Adu)
            {
                List<ListRecord> Ret = new List<ListRecord>();
                ErrorListRecord Record;
                WatbusAttributes Attribut;
                // Byte 4 counts values, not records.
                int Length = Adu[4];
                // Two values per record: a count of 6 gives 3 records. An odd count leaves the
                // last value unread.
                int Size = Length / 2;
                // Values start right after the count byte.
                int Index = 5;
                for (int i = 0; i < Size; i++)
                {
                    Record = new ErrorListRecord();
                    Attribut = new WatbusAttributes();
                    // Each ParseValue reads a representation byte and its value, so records need
                    // not have equal sizes.
                    ParseValue(Adu, ref Index, ref Attribut);
                    Record.MessageId = (int)Attribut.ValueAsLong;
                    Attribut = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attribut);
                    Record.InstanceId = (int)Attribut.ValueAsLong;
                    Ret.Add(Record);
                }
                return Ret;
            }
            /// <summary>
            /// Parses a list reply into records of three values: class id, base, size. Byte 4
            /// counts values, so a count of 9 gives 3 records.
            /// </summary>
            private List<ListRecord> ProcessListResponseModbus(byte[] Adu)
            {
                List<ListRecord> Ret = new List<ListRecord>();
                ModbusListRecord Record;
                WatbusAttributes Attribut;
                // A count that is not a multiple of 3 leaves the last one or two values unread.
                int Length = Adu[4];
                int Size = Length / 3;
                int Index = 5;
                for (int i = 0; i < Size; i++)
                {
                    Record = new ModbusListRecord();
                    Attribut = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attribut);
                    Record.ClassId = (int)Attribut.ValueAsLong;
                    Attribut = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attribut);
                    Record.Base = (int)Attribut.ValueAsLong;
                    Attribut = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attribut);
                    Record.Size = (int)Attribut.ValueAsLong;
                    Ret.Add(Record);
                }
                return Ret;
            }
            /// <summary>
            /// Parses a list reply into records of three values: class id, instance count,
            /// revision. The counting is the same as for the Modbus list.
            /// </summary>
            private List<ListRecord> ProcessListResponseCip(byte[] Adu)
            {
                List<ListRecord> Ret = new List<ListRecord>();
                WatbusAttributes Attributet;
                CipListRecord Record;
                int Length = Adu[4];
                int Size = Length / 3;
                int Index = 5;
                for (int i = 0; i < Size; i++)
                {
                    Record = new CipListRecord();
                    Attributet = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attributet);
                    Record.ClassId = (int)Attributet.ValueAsLong;
                    Attributet = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attributet);
                    Record.Instances = (int)Attributet.ValueAsLong;
                    Attributet = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attributet);
                    Record.Revision = (int)Attributet.ValueAsLong;
                    Ret.Add(Record);
                }
                return Ret;
            }
            /// <summary>
            /// Parses a list reply into records of three values: class id, instance count,
            /// sub-index.
            /// </summary>
            private List<ListRecord> ProcessListResponseCanOpen(byte[] Adu)
            {
                List<ListRecord> Ret = new List<ListRecord>();
                CanOpenListRecord Record;
                WatbusAttributes Attributet;
                int Length = Adu[4];
                int Size = Length / 3;
                int Index = 5;
                for (int i = 0; i < Size; i++)
                {
                    Record = new CanOpenListRecord();
                    Attributet = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attributet);
                    Record.ClassId = (int)Attributet.ValueAsLong;
                    Attributet = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attributet);
                    Record.Instances = (int)Attributet.ValueAsLong;
                    Attributet = new WatbusAttributes();
                    ParseValue(Adu, ref Index, ref Attributet);
                    Record.SubIndex = (int)Attributet.ValueAsLong;
                    Ret.Add(Record);
                }
                return Ret;
            }

            /// <summary>
            /// Decodes a write-file reply, which echoes the instance, bank, offset, length and file
            /// name of the write, and passes those fields to the callback.
            /// </summary>
            private void ProcessWriteFileResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                CallbackStatusInfo callbackStatus = new CallbackStatusInfo(this, originalRequest.UniqueId);
                UTF8Encoding UTF8 = new UTF8Encoding();
                byte[] temp = new byte[2];
                byte FileInstance = 0x00;
                byte BankID = 0x00;
                UInt16 UiFileOffset = 0x00;
                UInt16 UiFileLength = 0x00;
                byte FileNameLenth;
                string FileName = string.Empty;

                // A reply of three bytes or fewer is a size error before any code is compared.
                if (timeout == false && packetLength <= cINDEX_OF_ADU_SUBCODE)
                {
                    callbackStatus.Status = CallbackStatus.CompletedException;
                    callbackStatus.Message = "Incorrect packet size in ProcessWriteFileResponse, got:" + packetLength;
                }
                else if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];   //Function Code
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];   //Sub Function Code
                    // Both codes must match what WriteFile sent.
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        // The name length byte must exist and be at least 1, and the name's length
                        // - 1 bytes starting at 11 must lie within the packet. A length byte of 9
                        // needs a packet of at least 19 bytes and reads bytes 11 to 18.
                        if ((packetLength > cINDEX_OF_ADU_FC10_FILE_NAME_LENGTH) &&
                            (packet[cINDEX_OF_ADU_FC10_FILE_NAME_LENGTH] >= 1) &&
                            (cINDEX_OF_ADU_FC10_FILE_NAME + packet[cINDEX_OF_ADU_FC10_FILE_NAME_LENGTH] - 1 <= packetLength))
                        {
                            callbackStatus.Status = CallbackStatus.CompletedSuccessfully;
                            FileInstance = packet[cINDEX_OF_ADU_FC10_FILE_INSTANCE];
                            BankID = packet[cINDEX_OF_ADU_FC10_BANK_ID];
                            // Offset and length are 16 bits, high byte first.
                            Array.Copy(packet, cINDEX_OF_ADU_FC10_FILE_OFFSET, temp, 0, temp.Length);
                            if (BitConverter.IsLittleEndian)
                            {
                                Array.Reverse(temp);
                            }
                            UiFileOffset = BitConverter.ToUInt16(temp, 0);
                            Array.Copy(packet, cINDEX_OF_ADU_FC10_FILE_LENGTH, temp, 0, temp.Length);
                            if (BitConverter.IsLittleEndian)
                            {
                                Array.Reverse(temp);
                            }
                            UiFileLength = BitConverter.ToUInt16(temp, 0);
                            // The length byte counts the terminator, which is not part of the
                            // name.
                            FileNameLenth = (byte)(packet[cINDEX_OF_ADU_FC10_FILE_NAME_LENGTH] - 1);
                            FileName = UTF8.GetString(packet, cINDEX_OF_ADU_FC10_FILE_NAME, FileNameLenth);
                        }
                        else
                        {
                            callbackStatus.Status = CallbackStatus.CompletedException;
                            callbackStatus.Message = "Incorrect packet size in ProcessWriteFileResponse, got:" + packetLength;
                        }
                    }
                    else
                    {
                        callbackStatus.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            callbackStatus.Message = "Exception response in ProcessWriteFileResponse, code: " + adu_Function;
                        }
                        else
                        {
                            callbackStatus.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    callbackStatus.Status = CallbackStatus.Timeout;
                    callbackStatus.Message = "Time out";
                }

                WriteFileResponse writeFileResponse = (WriteFileResponse)originalRequest.ResponseHandler;
                try
                {
                    writeFileResponse(FileInstance, BankID, UiFileOffset, UiFileLength, FileName, callbackStatus);
                }
                catch
                {
                    // Don't fail if the user has not supplied a recevier
                }
            }

            /// <summary>
            /// Decodes the list of supported function codes, stores it on the device and, for a
            /// device whose discovery is not complete, requests its class list to continue
            /// discovery. The caller's callback, which is null for discovery's own request, gets
            /// the function list.
            /// </summary>
            private void ProcessGetDeviceFunctionsResponse(DeviceType deviceType, int source, int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                CallbackStatusInfo callbackStatus = new CallbackStatusInfo(this, originalRequest.UniqueId);
                List<int> functionList = new List<int>();
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        int ExpectedPacketSize;
                        // Success is set before the length checks, so a malformed reply is
                        // reported as success with an empty list.
                        callbackStatus.Status = CallbackStatus.CompletedSuccessfully;
                        // Layout: header, a count at position 3, then one byte per function code;
                        // 5 codes make 9 bytes.
                        if (packetLength >= 4)
                        {
                            // Position 3 holds the count, and the constant used in the loop below
                            // has the same value 3.
                            ExpectedPacketSize = packet[3] + cMIN_ADU_SIZE_BYTES + 1;
                            if (packetLength == ExpectedPacketSize)
                            {
                                // Codes start at position 4.
                                for (int i = 0; i < packet[cINDEX_OF_ADU_FC10_FILE_INSTANCE]; i++)
                                {
                                    functionList.Add(packet[i + cMIN_ADU_SIZE_BYTES + 1]);
                                }

                                // busPopulation is locked for the update and for sending the class
                                // request.
                                bool lockTaken = false;

                                try
                                {
                                    // The ref overload sets lockTaken only once the lock is held,
                                    // so the finally exits only a lock this call owns.
                                    Monitor.Enter(busPopulation, ref lockTaken);
                                    if (busPopulation.ContainsKey(DeviceHash(deviceType, source)))
                                    {
                                        // One list object is shared by
                                        // DeviceParameters.ListOfFunctions and
                                        // SupportedFunctionCodes, the list GetMultipleSupported
                                        // reads.
                                        busPopulation[DeviceHash(deviceType, source)].DeviceParameters.ListOfFunctions = functionList;
                                        busPopulation[DeviceHash(deviceType, source)].SupportedFunctionCodes = functionList;
                                        // A completed device only gets its function list
                                        // refreshed; any other device moves to the classes stage.
                                        if (busPopulation[DeviceHash(deviceType, source)].DiscoverState != DeviceData.eDiscoverState.eDISCOVER_STATE_COMPLETE)
                                        {
                                            busPopulation[DeviceHash(deviceType, source)].DiscoverState = DeviceData.eDiscoverState.eDISCOVER_STATE_CLASSES;
                                            DeviceClassesResponse classesResponse;
                                            // The callback is chosen per device type because the
                                            // class-list callback has no type parameter; each one
                                            // passes its own type to
                                            // Discover_DeviceClassesResponse.
                                            switch (deviceType)
                                            {
                                                case DeviceType.Controller:
                                                    classesResponse = Controller_DeviceClassesResponse;
                                                    break;
                                                case DeviceType.CommsCard:
                                                    classesResponse = CommsCard_DeviceClassesResponse;
                                                    break;
                                                case DeviceType.RUI:
                                                    classesResponse = RUI_DeviceClassesResponse;
                                                    break;
                                                default:
                                                    classesResponse = null;
                                                    break;
                                            }
                                            // The zone travels as the UniqueId and comes back in
                                            // statusInfo.UniqueId, where the type-specific
                                            // callbacks read it.
                                            DiscoverClasses(deviceType, source, classesResponse, source);
                                        }
                                    }
                                }
                                finally
                                {
                                    if (lockTaken)
                                    {
                                        Monitor.Exit(busPopulation);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        callbackStatus.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            callbackStatus.Message = "Exception response in ProcessGetDeviceFunctionsResponse, code: " + adu_Function;
                        }
                        else
                        {
                            callbackStatus.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    callbackStatus.Status = CallbackStatus.Timeout;
                    callbackStatus.Message = "Time out";
                }

                // GetDeviceFunctionCodes registers null, and DiscoverFunctions registers the
                // caller's callback.
                DiscoverFunctionsResponse discoverFunctionsResponseCallback = (DiscoverFunctionsResponse)originalRequest.ResponseHandler;
                try
                {
                    // A null callback is skipped, so discovery's own request ends here.
                    if (discoverFunctionsResponseCallback != null)
                    {
                        discoverFunctionsResponseCallback(functionList, callbackStatus);
                    }
                }
                catch
                {
                    // Don't fail if the user has not supplied a recevier
                }
            }
            /// <summary>
            /// Class-list callback for controllers. The zone was sent as the UniqueId.
            /// </summary>
            private void Controller_DeviceClassesResponse(List<int> classList, CallbackStatusInfo statusInfo)
            {
                DeviceType Type = DeviceType.Controller;
                // The type comes from which callback was chosen, and the zone from the UniqueId.
                int ZoneId = statusInfo.UniqueId;
                Discover_DeviceClassesResponse(Type, ZoneId, classList, statusInfo);
            }
            private void CommsCard_DeviceClassesResponse(List<int> classList, CallbackStatusInfo statusInfo)
            {
                DeviceType Type = DeviceType.CommsCard;
                int ZoneId = statusInfo.UniqueId;
                Discover_DeviceClassesResponse(Type, ZoneId, classList, statusInfo);
            }
            private void RUI_DeviceClassesResponse(List<int> classList, CallbackStatusInfo statusInfo)
            {
                DeviceType Type = DeviceType.RUI;
                int ZoneId = statusInfo.UniqueId;
                Discover_DeviceClassesResponse(Type, ZoneId, classList, statusInfo);
            }
            /// <summary>
            /// Stores the device's classes and decides whether it is the location's root device.
            /// Either the device is finished and reported through DeviceJoinedBus, or, for an
            /// Ethernet location listing cWATBUS_CID_ENT, its IP addresses are requested first. The
            /// status of the class request is not checked.
            /// </summary>
            private void Discover_DeviceClassesResponse(DeviceType Type, int ZoneId, List<int> classList, CallbackStatusInfo statusInfo)
            {
                bool lockTaken = false;

                try
                {
                    // Handlers of DeviceJoinedBus run while this lock is held.
                    Monitor.Enter(busPopulation, ref lockTaken);
                    if (busPopulation.ContainsKey(DeviceHash(Type, ZoneId)))
                    {
                        busPopulation[DeviceHash(Type, ZoneId)].DeviceParameters.ListOfClasses = classList;
                        // A device whose serial number appears as text within the location's
                        // UniqueID is the root. This is a substring test, so serial 12 also
                        // matches an id containing 123.
                        if (Location.UniqueID.Contains(busPopulation[DeviceHash(Type, ZoneId)].DeviceParameters.serialNumber.ToString()))
                        {
                            busPopulation[DeviceHash(Type, ZoneId)].DeviceParameters.IsRoot = true;
                        }
                        else
                        {
                            // On Ethernet, a device with the ENT class may be the gateway being
                            // addressed; that is settled by comparing its IP address strings.
                            if ((Location.Interface == InterfaceType.Ethernet) && (classList.Contains(cWATBUS_CID_ENT) == true))
                            {
                                // Discovery pauses at this stage until
                                // Discover_ClassInstanceResponse runs.
                                busPopulation[DeviceHash(Type, ZoneId)].DiscoverState = DeviceData.eDiscoverState.eDISCOVER_STATE_ENT_INSTANCES;
                                // The UniqueId carries DeviceHash so the callback can recover both
                                // type and zone.
                                DiscoverInstances(Type, ZoneId, cWATBUS_CID_ENT, Discover_ClassInstanceResponse, DeviceHash(Type, ZoneId));
                                return;
                            }
                            // Devices that are neither matched by serial nor gateway candidates
                            // are not roots.
                            busPopulation[DeviceHash(Type, ZoneId)].DeviceParameters.IsRoot = false;
                        }
                        // Marked complete before DeviceJoinedBus fires, so later function-code
                        // replies do not restart class discovery.
                        busPopulation[DeviceHash(Type, ZoneId)].DiscoverState = DeviceData.eDiscoverState.eDISCOVER_STATE_COMPLETE;

                        // The flag is set only when the handlers return normally.
                        if (DeviceJoinedBus != null)
                        {
                            try
                            {
                                DeviceJoinedBus(this, busPopulation[(DeviceHash(Type, ZoneId))].DeviceParameters);
                                busPopulation[DeviceHash(Type, ZoneId)].CalledDeviceJoinedBusEvent = true;
                            }
                            catch (System.Exception ex)
                            {
                                DebugException(ex);
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(busPopulation);
                    }
                }
            }
            /// <summary>
            /// Receives the instances of cWATBUS_CID_ENT. With at least one instance, the device's
            /// actual IP address strings are requested; with none, the device is finished as a
            /// non-root and reported joined.
            /// </summary>
            private void Discover_ClassInstanceResponse(int classId, List<int> instanceList, CallbackStatusInfo statusInfo)
            {
                // UniqueId is the device's DeviceHash
                DeviceType Type = (DeviceType)(statusInfo.UniqueId / 256 - 1);
                // Inverse of DeviceHash: 517 gives type 1 and zone 5.
                int ZoneId = statusInfo.UniqueId % 256;
                List<Cmi> Members;
                List<AttributeId> Attributes;

                bool lockTaken = false;

                try
                {
                    Monitor.Enter(busPopulation, ref lockTaken);
                    if (busPopulation.ContainsKey(DeviceHash(Type, ZoneId)))
                    {
                        // A list built by ProcessGetClassInstancesResponse has capacity 0 until
                        // its first Add, so this branch runs only when the reply listed an
                        // instance.
                        if (instanceList.Capacity > 0)
                        {
                            // Discovery waits at this stage for
                            // Discover_GetMultipleAttributesResponse.
                            busPopulation[DeviceHash(Type, ZoneId)].DiscoverState = DeviceData.eDiscoverState.eDISCOVER_STATE_ENT_ACTUAL_IP;
                            Members = new List<Cmi>();
                            Attributes = new List<AttributeId>();
                            Attributes.Add(AttributeId.Value);
                            // One member per instance: the actual IP address string of that
                            // instance.
                            foreach (int instance in instanceList)
                            {
                                Members.Add(new Cmi(cWATBUS_CID_ENT, cWATBUS_MID_ENT_ACTUAL_IP_ADDRESS_STRING, instance));
                            }
                            // Requested in Fahrenheit units, with the same DeviceHash as UniqueId.
                            GetRandomAttributes(Type, ZoneId, Members, Attributes, eTemperatureUnits.eTEMPERATURE_UNITS_FAHRENHEIT, Discover_GetMultipleAttributesResponse, statusInfo.UniqueId);
                        }
                        else
                        {
                            // No instances means the device has no address to compare, so it is
                            // not the root.
                            busPopulation[DeviceHash(Type, ZoneId)].DeviceParameters.IsRoot = false;
                            busPopulation[DeviceHash(Type, ZoneId)].DiscoverState = DeviceData.eDiscoverState.eDISCOVER_STATE_COMPLETE;

                            if (DeviceJoinedBus != null)
                            {
                                try
                                {
                                    DeviceJoinedBus(this, busPopulation[(DeviceHash(Type, ZoneId))].DeviceParameters);
                                    busPopulation[DeviceHash(Type, ZoneId)].CalledDeviceJoinedBusEvent = true;
                                }
                                catch (System.Exception ex)
                                {
                                    DebugException(ex);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(busPopulation);
                    }
                }
            }
            /// <summary>
            /// Compares each returned IP address string with the location's address. A match makes
            /// the device the root, and the device is then marked complete and reported joined.
            /// </summary>
            private void Discover_GetMultipleAttributesResponse(List<WatbusAttributes> memberAttributes, CallbackStatusInfo statusInfo)
            {
                // UniqueId is the device's DeviceHash
                DeviceType Type = (DeviceType)(statusInfo.UniqueId / 256 - 1);
                // The same decoding of DeviceHash as in Discover_ClassInstanceResponse.
                int ZoneId = statusInfo.UniqueId % 256;

                bool lockTaken = false;

                try
                {
                    Monitor.Enter(busPopulation, ref lockTaken);
                    if (busPopulation.ContainsKey(DeviceHash(Type, ZoneId)))
                    {
                        // Completed whatever the result, so the device is reported once.
                        busPopulation[DeviceHash(Type, ZoneId)].DiscoverState = DeviceData.eDiscoverState.eDISCOVER_STATE_COMPLETE;
                        // IsRoot ends true only if some string matches; with an empty list it
                        // keeps its earlier value.
                        foreach (WatbusAttributes ipAddress in memberAttributes)
                        {
                            // Exact string match with Location.Location.
                            if (ipAddress.ValueAsString.Equals(Location.Location))
                            {
                                busPopulation[DeviceHash(Type, ZoneId)].DeviceParameters.IsRoot = true;
                                break;
                            }
                            // Reset for each non-matching address until a match stops the loop.
                            busPopulation[DeviceHash(Type, ZoneId)].DeviceParameters.IsRoot = false;
                        }

                        // Reported joined after the root decision, so This_DeviceJoinedBus sees
                        // the final IsRoot.
                        if (DeviceJoinedBus != null)
                        {
                            try
                            {
                                DeviceJoinedBus(this, busPopulation[(DeviceHash(Type, ZoneId))].DeviceParameters);
                                busPopulation[DeviceHash(Type, ZoneId)].CalledDeviceJoinedBusEvent = true;
                            }
                            catch (System.Exception ex)
                            {
                                DebugException(ex);
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(busPopulation);
                    }
                }
            }
            /// <summary>
            /// Decodes a class-list reply: a count at position 3 followed by one class id per byte.
            /// </summary>
            private void ProcessGetClassesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                List<int> classList = new List<int>();
                CallbackStatusInfo callbackStatus = new CallbackStatusInfo(this, originalRequest.UniqueId);
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        int ExpectedPacketSize;
                        // Reply size is the count plus 4: 3 classes give 7 bytes.
                        if (packetLength >= 4)
                        {
                            // The FC10 instance constant is used only for its value 3, the count's
                            // position.
                            ExpectedPacketSize = packet[cINDEX_OF_ADU_FC10_FILE_INSTANCE] + cMIN_ADU_SIZE_BYTES + 1;
                            if (packetLength == ExpectedPacketSize)
                            {
                                // Ids start at position 4.
                                for (int i = 0; i < packet[cINDEX_OF_ADU_FC10_FILE_INSTANCE]; i++)
                                {
                                    classList.Add(packet[i + cMIN_ADU_SIZE_BYTES + 1]);
                                }
                                callbackStatus.Status = CallbackStatus.CompletedSuccessfully;
                            }
                            else
                            {
                                callbackStatus.Status = CallbackStatus.CompletedException;
                                callbackStatus.Message = "Incorrect packet size in GetClassesResponse, got:" + packetLength +
                                    ", expected:" + ExpectedPacketSize;
                            }
                        }
                        else
                        {
                            callbackStatus.Status = CallbackStatus.CompletedException;
                            callbackStatus.Message = "Incorrect packet size in GetClassesResponse, got:" + packetLength +
                                ", need at least 4";
                        }
                    }
                    else
                    {
                        callbackStatus.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            callbackStatus.Message = "Exception response in GetClassesResponse, code: " + adu_Function;
                        }
                        else
                        {
                            callbackStatus.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    callbackStatus.Status = CallbackStatus.Timeout;
                    callbackStatus.Message = "Time out";
                }

                DeviceClassesResponse deviceClassesResponseCallback;
                // The stored delegate must be a DeviceClassesResponse, as registered by
                // GetDeviceClasses.
                deviceClassesResponseCallback = (DeviceClassesResponse)originalRequest.ResponseHandler;
                try
                {
                    // Exceptions thrown by the callback, including discovery's own handlers, are
                    // swallowed by DebugException.
                    deviceClassesResponseCallback(classList, callbackStatus);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes an instance-list reply: the class id at 3, a count at 4, then one instance
            /// per byte.
            /// </summary>
            private void ProcessGetClassInstancesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                List<int> instanceList = new List<int>();
                CallbackStatusInfo callbackStatus = new CallbackStatusInfo(this, originalRequest.UniqueId);
                int classId = 0;
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        int ExpectedPacketSize;
                        // At least the class id and the count must be present.
                        if (packetLength >= 5)
                        {
                            // Class id echoed by the device; it stays 0 on failure.
                            classId = packet[3];
                            // Reply size is the count plus 5: 2 instances give 7 bytes.
                            ExpectedPacketSize = packet[4] + cMIN_ADU_SIZE_BYTES + 1 + 1;
                            if (packetLength == ExpectedPacketSize)
                            {
                                for (int i = 0; i < packet[4]; i++)
                                {
                                    // Instances start at position 5.
                                    instanceList.Add(packet[i + cMIN_ADU_SIZE_BYTES + 1 + 1]);
                                }
                                callbackStatus.Status = CallbackStatus.CompletedSuccessfully;

                            }
                            else
                            {
                                callbackStatus.Status = CallbackStatus.CompletedException;
                                callbackStatus.Message = "Incorrect packet size in GetClassInstancesResponse, got:" + packetLength +
                                    ", expected:" + ExpectedPacketSize;
                            }
                        }
                        else
                        {
                            callbackStatus.Status = CallbackStatus.CompletedException;
                            callbackStatus.Message = "Incorrect packet size in GetClassInstancesResponse, got:" + packetLength +
                               ", need at least 5";
                        }
                    }
                    else
                    {
                        callbackStatus.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            callbackStatus.Message = "Exception response in GetClassInstancesResponse, code: " + adu_Function;
                        }
                        else
                        {
                            callbackStatus.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    callbackStatus.Status = CallbackStatus.Timeout;
                    callbackStatus.Message = "Time out";
                }
                ClassInstanceResponse classInstanceResponseResponse;
                classInstanceResponseResponse = (ClassInstanceResponse)originalRequest.ResponseHandler;
                try
                {
                    classInstanceResponseResponse(classId, instanceList, callbackStatus);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes a member-list reply in the same layout as the instance list: class id at 3,
            /// count at 4, one member per byte from 5.
            /// </summary>
            private void ProcessGetClassMembersResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                List<int> membersList = new List<int>();
                CallbackStatusInfo callbackStatus = new CallbackStatusInfo(this, originalRequest.UniqueId);
                int classId = 0;
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        int ExpectedPacketSize;
                        // At least 5 bytes; the size must then equal the count plus 5.
                        if (packetLength >= 5)
                        {
                            classId = packet[3];
                            ExpectedPacketSize = packet[4] + cMIN_ADU_SIZE_BYTES + 1 + 1;
                            if (packetLength == ExpectedPacketSize)
                            {
                                for (int i = 0; i < packet[4]; i++)
                                {
                                    membersList.Add(packet[i + cMIN_ADU_SIZE_BYTES + 1 + 1]);
                                }
                                callbackStatus.Status = CallbackStatus.CompletedSuccessfully;

                            }
                            else
                            {
                                callbackStatus.Status = CallbackStatus.CompletedException;
                                callbackStatus.Message = "Incorrect packet size in GetClassMembersResponse, got:" + packetLength +
                                    ", expected:" + ExpectedPacketSize;
                            }
                        }
                        else
                        {
                            callbackStatus.Status = CallbackStatus.CompletedException;
                            callbackStatus.Message = "Incorrect packet size in GetClassMembersResponse, got:" + packetLength +
                               ", need at least 5";
                        }
                    }
                    else
                    {
                        callbackStatus.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            callbackStatus.Message = "Exception response in GetClassMembersResponse, code: " + adu_Function;
                        }
                        else
                        {
                            callbackStatus.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    callbackStatus.Status = CallbackStatus.Timeout;
                    callbackStatus.Message = "Time out";
                }
                ClassMembersResponse classMembersResponseCallback;
                classMembersResponseCallback = (ClassMembersResponse)originalRequest.ResponseHandler;
                try
                {
                    classMembersResponseCallback(classId, membersList, callbackStatus);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes a class name-id reply, which must be exactly six bytes: header, class id,
            /// and the name id high byte then low byte.
            /// </summary>
            private void ProcessGetClassNameResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                CallbackStatusInfo callbackStatus = new CallbackStatusInfo(this, originalRequest.UniqueId);
                int classId = 0;
                int nameId = 0;
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {

                        // Any size other than 6 is an error.
                        if (packetLength == 0x06)
                        {
                            classId = packet[3];
                            // Bytes 0x12 and 0x34 give 4660.
                            nameId = (packet[4] * 256) + packet[5];
                            callbackStatus.Status = CallbackStatus.CompletedSuccessfully;
                        }
                        else
                        {
                            callbackStatus.Status = CallbackStatus.CompletedException;
                            callbackStatus.Message = "Incorrect packet size in GetClassNameResponse, got:" + packetLength + ", need 6";
                        }
                    }
                    else
                    {
                        callbackStatus.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            callbackStatus.Message = "Exception response in GetClassNameResponse, code: " + adu_Function;
                        }
                        else
                        {
                            callbackStatus.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    callbackStatus.Status = CallbackStatus.Timeout;
                    callbackStatus.Message = "Time out";
                }
                ClassNameResponse classNameResponseCallback;
                classNameResponseCallback = (ClassNameResponse)originalRequest.ResponseHandler;
                try
                {
                    classNameResponseCallback(classId, nameId, callbackStatus);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes a value-only read reply, which echoes the read type at position 2, then
            /// class, member, instance, and the self-describing value from position 6.
            /// </summary>
            private void ProcessGetValueResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                WatbusAttributes memberAttributes = new WatbusAttributes();
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        // Six header bytes plus at least a representation byte.
                        if (packetLength >= 7)    //Need at least 7 bytes
                        {
                            statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                            // Class, member and instance are echoed in the order they were sent.
                            memberAttributes.ClassId = packet[3];
                            memberAttributes.MemberId = packet[4];
                            memberAttributes.Instance = packet[5];
                            int nextPosition = 6;
                            // DecodeMemberValue stores the representation and value and reports
                            // problems; a representation byte of 0xff means the device could not
                            // read the member.
                            DecodeError errStatus = DecodeMemberValue(packet, ref nextPosition, ref memberAttributes);
                            // The status starts as success, and each decode error below overrides
                            // it.
                            if (errStatus == DecodeError.UnhandledRepresentation)
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Unhandled data representation in ProcessGetValueResponse, got:" + packet[6] +
                                    " for C:" + memberAttributes.ClassId + ", M:" + memberAttributes.MemberId + ", I" + memberAttributes.Instance;
                            }
                            else if (errStatus == DecodeError.InvalidPacket)
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Incorrect packet size in ProcessGetValueResponse, got " +
                                    packetLength + " bytes for C:" + memberAttributes.ClassId + ", M:" + memberAttributes.MemberId + ", I" + memberAttributes.Instance;
                            }
                            else if (errStatus == DecodeError.MemberReadError)
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Member Read Error in ProcessGetValueResponse for C:" + memberAttributes.ClassId +
                                    ", M:" + memberAttributes.MemberId + ", I" + memberAttributes.Instance;
                            }
                        }
                        else
                        {
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in ProcessGetValueResponse, got:" + packetLength + ", need at least 7";
                        }
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessGetValueResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }

                GetSetValueResponse myResponseHandler;
                myResponseHandler = (GetSetValueResponse)originalRequest.ResponseHandler;

                try
                {
                    myResponseHandler(memberAttributes, statusInfo);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes a whole-instance reply: class, instance and a member count, then per member
            /// its id and a self-describing value. The decoded members go to the callback keyed by
            /// member id.
            /// </summary>
            private void ProcessGetAllValueResponse(DeviceType deviceType, int source, int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                Dictionary<int, WatbusAttributes> memberCollection = new Dictionary<int, WatbusAttributes>();
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    if (adu_Function == originalRequest.WatbusFunction)
                    {
                        // At least the class, instance and count bytes.
                        if (packetLength >= 5)
                        {
                            statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                            // There is no subfunction in this reply; byte 2 is the class.
                            int classId = packet[cINDEX_OF_ADU_SUBCODE];
                            int instanceId = packet[3];
                            // Number of members that follow.
                            int count = packet[4];
                            int index = 5;
                            DecodeError errStatus;
                            // Decoding stops at the first unhandled or malformed value, and
                            // members decoded before it are still passed on.
                            for (int i = 0; i < count; i++)
                            {
                                WatbusAttributes attributes = new WatbusAttributes();
                                attributes.ClassId = classId;
                                attributes.Instance = instanceId;
                                attributes.MemberId = packet[index++];
                                // Moves index past the member's representation and value.
                                errStatus = DecodeMemberValue(packet, ref index, ref attributes);
                                // A duplicate member id throws from Dictionary.Add, and that
                                // exception leaves this method.
                                if (errStatus == DecodeError.None)
                                {
                                    memberCollection.Add(attributes.MemberId, attributes);
                                }
                                else if (errStatus == DecodeError.UnhandledRepresentation)
                                {
                                    statusInfo.Status = CallbackStatus.CompletedException;
                                    statusInfo.Message = "Unhandled data representation in ProcessGetAllValueResponse, got:" + packet[6] +
                                        " for C:" + attributes.ClassId + ", M:" + attributes.MemberId + ", I" + attributes.Instance;
                                    break;
                                }
                                else if (errStatus == DecodeError.InvalidPacket)
                                {
                                    statusInfo.Status = CallbackStatus.CompletedException;
                                    statusInfo.Message = "Incorrect packet size in ProcessGetAllValueResponse, got " +
                                        packetLength + " bytes for C:" + attributes.ClassId + ", I" + attributes.Instance;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in ProcessGetAllValueResponse, got:" + packetLength + ", need at least 5";
                        }
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessGetAllValueResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }

                GetAllValueResponse myResponseHandler;
                myResponseHandler = (GetAllValueResponse)originalRequest.ResponseHandler;

                try
                {
                    myResponseHandler(deviceType, source, memberCollection, statusInfo);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes a value-and-attributes reply: fixed attribute bytes, then three
            /// self-describing values (max, min, value), then for enumerated members the list of
            /// allowed entries.
            /// </summary>
            private void ProcessGetAllAttributesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                WatbusAttributes memberAttributes = new WatbusAttributes();
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        // Thirteen fixed bytes plus three values of at least two bytes each: 13 +
                        // 2 + 2 + 2 = 19.
                        if (packetLength >= 19) //Need at least 19 bytes
                        {
                            statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                            memberAttributes.ClassId = packet[3];
                            memberAttributes.MemberId = packet[4];
                            memberAttributes.Instance = packet[5];
                            // Name id is 16 bits, high byte first.
                            memberAttributes.NameID = packet[6] * 256 + packet[7];

                            // Representation declared for the member's value, checked against the
                            // third value below.
                            DataRepresentation rep = (DataRepresentation)packet[8];
                            memberAttributes.Access = packet[9];
                            memberAttributes.Security = packet[10];
                            memberAttributes.Active = packet[11];
                            memberAttributes.Presentation = packet[12];
                            // Attribute bytes occupy 3 to 12, and the values start at 13.
                            int nextPosition = 13;
                            // First value: the maximum.
                            DecodeError errStatus = DecodeMemberValue(packet, ref nextPosition, ref memberAttributes);
                            // Max and min are accepted only with integer or floating-point
                            // representations; anything else marks the reply unhandled.
                            switch (memberAttributes.Representation)
                            {
                                case DataRepresentation.Unsigned8Bit:
                                case DataRepresentation.Signed8Bit:
                                case DataRepresentation.Unsigned16Bit:
                                case DataRepresentation.Signed16Bit:
                                case DataRepresentation.Unsigned32Bit:
                                case DataRepresentation.Signed32Bit:
                                    memberAttributes.MaxLongValue = memberAttributes.ValueAsLong;
                                    break;
                                case DataRepresentation.FloatingPoint:
                                    memberAttributes.MaxFloatValue = memberAttributes.ValueAsFloat;
                                    break;
                                default:
                                    errStatus = DecodeError.UnhandledRepresentation;
                                    break;
                            }
                            // Second value: the minimum, decoded only if the maximum was accepted.
                            if (errStatus == DecodeError.None)
                            {
                                errStatus = DecodeMemberValue(packet, ref nextPosition, ref memberAttributes);
                                switch (memberAttributes.Representation)
                                {
                                    case DataRepresentation.Unsigned8Bit:
                                    case DataRepresentation.Signed8Bit:
                                    case DataRepresentation.Unsigned16Bit:
                                    case DataRepresentation.Signed16Bit:
                                    case DataRepresentation.Unsigned32Bit:
                                    case DataRepresentation.Signed32Bit:
                                        memberAttributes.MinLongValue = memberAttributes.ValueAsLong;
                                        break;
                                    case DataRepresentation.FloatingPoint:
                                        memberAttributes.MinFloatValue = memberAttributes.ValueAsFloat;
                                        break;
                                    default:
                                        errStatus = DecodeError.UnhandledRepresentation;
                                        break;
                                }
                            }
                            // Third value: the member's current value, which overwrites the
                            // ValueAs fields used as scratch above.
                            if (errStatus == DecodeError.None)
                            {
                                errStatus = DecodeMemberValue(packet, ref nextPosition, ref memberAttributes);
                                // The value's own representation must equal the declared one at
                                // position 8.
                                if (memberAttributes.Representation != rep)
                                {
                                    errStatus = DecodeError.InvalidPacket;
                                }
                            }
                            // Enumerated members carry a list after the value: the representation
                            // byte again, a count, then the entries.
                            if (errStatus == DecodeError.None)
                            {
                                // One byte per entry.
                                if (rep == DataRepresentation.EnumeratedList)
                                {
                                    // These size checks throw instead of setting a decode error,
                                    // so the exception leaves this method.
                                    if (nextPosition + 1 >= packet.Length)
                                    {
                                        throw new ArgumentOutOfRangeException("nextPosition", "Received packet does not contain enough data to be a full EnumeratedList.");
                                    }
                                    // The byte before the list must repeat the declared
                                    // representation.
                                    if ((int)rep != packet[nextPosition])
                                    {
                                        errStatus = DecodeError.InvalidPacket;
                                    }
                                    else
                                    {
                                        List<int> members = new List<int>();
                                        nextPosition = nextPosition + 1;
                                        // Entry count; the entries follow directly.
                                        byte size = packet[nextPosition++];
                                        if (nextPosition + size > packet.Length)
                                        {
                                            throw new ArgumentOutOfRangeException("size", "Incorrect Enumerated List Size of " + size + ", the actual Enumerated List Size is " + (packet.Length - nextPosition));
                                        }
                                        for (int i = 0; i < size; i++)
                                        {
                                            members.Add(packet[nextPosition++]);
                                        }
                                        memberAttributes.EnumerationList = members;
                                    }
                                }
                                else if (rep == DataRepresentation.WideEnumerationList)
                                {
                                    // Two bytes per entry, high byte first.
                                    if (nextPosition + 1 >= packet.Length)
                                    {
                                        throw new ArgumentOutOfRangeException("nextPosition", "Received packet does not contain enough data to be a full WideEnumerationList.");
                                    }
                                    if ((int)rep != packet[nextPosition])
                                    {
                                        errStatus = DecodeError.InvalidPacket;
                                    }
                                    else
                                    {
                                        List<int> members = new List<int>();
                                        nextPosition = nextPosition + 1;
                                        byte size = packet[nextPosition++];
                                        // A count of 3 needs 6 bytes after the count byte.
                                        if (nextPosition + (size * 2) > packet.Length)
                                        {
                                            throw new ArgumentOutOfRangeException("size", "Incorrect Wide Enumeration List Size of " + (size * 2) + ", the actual Wide Enumeration List Size is " + (packet.Length - nextPosition));
                                        }
                                        for (int i = 0; i < size; i++)
                                        {
                                            // Bytes 0x01 and 0x02 give 258.
                                            members.Add((packet[nextPosition] * 256) + (packet[nextPosition + 1]));
                                            nextPosition = nextPosition + 2;
                                        }
                                        memberAttributes.EnumerationList = members;
                                    }
                                }
                            }
                            // Only the first error found is reported. Byte 6, quoted in the
                            // message, is the name id's high byte.
                            if (errStatus == DecodeError.UnhandledRepresentation)
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Unhandled data representation in ProcessGetAllAttributesResponse, got:" + packet[6] +
                                    " for C:" + memberAttributes.ClassId + ", M:" + memberAttributes.MemberId + ", I" + memberAttributes.Instance;
                            }
                            else if (errStatus == DecodeError.InvalidPacket)
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Invalid packet in ProcessGetAllAttributesResponse, got " +
                                    packetLength + " bytes for C:" + memberAttributes.ClassId + ", M:" + memberAttributes.MemberId + ", I" + memberAttributes.Instance;
                            }
                            else if (errStatus == DecodeError.MemberReadError)
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Member Read Error in ProcessGetAllAttributesResponse for C:" + memberAttributes.ClassId +
                                    ", M:" + memberAttributes.MemberId + ", I" + memberAttributes.Instance;
                            }
                        }
                        else
                        {
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in ProcessGetAllAttributesResponse, got:" + packetLength + ", need at least 19";
                        }
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessGetAllAttributesResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }

                GetAllAttributesResponse myResponseHandler;
                myResponseHandler = (GetAllAttributesResponse)originalRequest.ResponseHandler;

                try
                {
                    myResponseHandler(memberAttributes, statusInfo);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes a multi-member read reply: the attribute list echoed from the request, a
            /// member count, and for each member its class, member and instance followed by one
            /// field per requested attribute in request order.
            /// </summary>
            private void ProcessGetMultipleMembersAttributesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                #region Local Variables

                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                // The status starts as success and is changed only by the errors below.
                statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                List<WatbusAttributes> wattributes = new List<WatbusAttributes>();
                byte FunctionCode;
                byte SubFunctionCode;
                byte endCount;
                byte[] attributesList;

                int minMsg_SubFunctionCodes;
                int nextPosition;
                DecodeError errStatus;
                int attributeCount;
                WatbusAttributes watbusAttribute;
                byte attributeCounter;
                AttributeId currentAttribute;

                #endregion Local Variables

                // A reply shorter than 3 bytes falls to the else branch and is reported with
                // Timeout status.
                if (timeout == false && packetLength >= 3)
                {
                    FunctionCode = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    SubFunctionCode = packet[cINDEX_OF_ADU_SUBCODE];
                    // Byte 2 is the attribute count, although the variable is named as a
                    // subfunction.
                    attributesList = new byte[SubFunctionCode];
                    // Header, the attribute ids and the member count: 2 attributes need at least 6
                    // bytes.
                    minMsg_SubFunctionCodes = 3 + SubFunctionCode + 1;
                    errStatus = DecodeError.None;

                    if (FunctionCode == originalRequest.WatbusFunction)
                    {
                        #region Decode packet
                        // Each member's data is then read field by field, and a read past the end
                        // throws and is caught below.
                        if (packetLength >= minMsg_SubFunctionCodes)
                        {
                            // Attribute ids start at position 3.
                            nextPosition = 3;
                            for (attributeCount = 0; attributeCount < SubFunctionCode; attributeCount++)
                            {
                                attributesList[attributeCount] = packet[nextPosition++];
                            }

                            // Member count, right after the attribute ids.
                            endCount = packet[nextPosition++];

                            // One scratch object shared by all members. Max and min are decoded
                            // into it so that they do not overwrite the member's own
                            // representation and value.
                            watbusAttribute = new WatbusAttributes();
                            for (attributeCount = 0; attributeCount < endCount; attributeCount++)
                            {
                                // A fresh result per member, added only when all its fields
                                // decode.
                                WatbusAttributes memberAttributes = new WatbusAttributes();
                                try
                                {
                                    memberAttributes.ClassId = packet[nextPosition++];
                                    memberAttributes.MemberId = packet[nextPosition++];
                                    memberAttributes.Instance = packet[nextPosition++];
                                    // Fields follow in the order of the echoed attribute ids. With
                                    // ids (Name, Value) each member reads two name bytes, then a
                                    // representation and value.
                                    for (attributeCounter = 0; attributeCounter < SubFunctionCode; attributeCounter++)
                                    {
                                        currentAttribute = ((AttributeId)attributesList[attributeCounter]);
                                        switch (currentAttribute)
                                        {
                                            case AttributeId.Access:
                                                memberAttributes.Access = packet[nextPosition++];
                                                break;
                                            case AttributeId.Active:
                                                memberAttributes.Active = packet[nextPosition++];
                                                break;
                                            case AttributeId.Presentation:
                                                memberAttributes.Presentation = packet[nextPosition++];
                                                break;
                                            case AttributeId.Security:
                                                memberAttributes.Security = packet[nextPosition++];
                                                break;
                                            case AttributeId.Name:
                                                {
                                                    // Name id, high byte first.
                                                    int nameId = packet[nextPosition] * 256 + packet[nextPosition + 1];
                                                    nextPosition = nextPosition + 2;
                                                    memberAttributes.NameID = nameId;
                                                    break;
                                                }
                                            case AttributeId.Representation:
                                                memberAttributes.Representation = (DataRepresentation)(packet[nextPosition++]);
                                                break;
                                            case AttributeId.MaxValue:
                                                // A self-describing value into the scratch object.
                                                // Only integer and float maxima are kept.
                                                errStatus = DecodeMemberValue(packet, ref nextPosition, ref watbusAttribute);
                                                switch (watbusAttribute.Representation)
                                                {
                                                    case DataRepresentation.Unsigned8Bit:
                                                    case DataRepresentation.Signed8Bit:
                                                    case DataRepresentation.Unsigned16Bit:
                                                    case DataRepresentation.Signed16Bit:
                                                    case DataRepresentation.Unsigned32Bit:
                                                    case DataRepresentation.Signed32Bit:
                                                        memberAttributes.MaxLongValue = watbusAttribute.ValueAsLong;
                                                        break;
                                                    case DataRepresentation.FloatingPoint:
                                                        memberAttributes.MaxFloatValue = watbusAttribute.ValueAsFloat;
                                                        break;
                                                    default:
                                                        errStatus = DecodeError.UnhandledRepresentation;
                                                        break;
                                                }
                                                break;
                                            case AttributeId.MinValue:
                                                errStatus = DecodeMemberValue(packet, ref nextPosition, ref watbusAttribute);
                                                switch (watbusAttribute.Representation)
                                                {
                                                    case DataRepresentation.Unsigned8Bit:
                                                    case DataRepresentation.Signed8Bit:
                                                    case DataRepresentation.Unsigned16Bit:
                                                    case DataRepresentation.Signed16Bit:
                                                    case DataRepresentation.Unsigned32Bit:
                                                    case DataRepresentation.Signed32Bit:
                                                        memberAttributes.MinLongValue = watbusAttribute.ValueAsLong;
                                                        break;
                                                    case DataRepresentation.FloatingPoint:
                                                        memberAttributes.MinFloatValue = watbusAttribute.ValueAsFloat;
                                                        break;
                                                    default:
                                                        errStatus = DecodeError.UnhandledRepresentation;
                                                        break;
                                                }
                                                break;
                                            case AttributeId.Value:
                                                {
                                                    // The member's value is decoded into the result
                                                    // itself, which also sets its representation.
                                                    errStatus = DecodeMemberValue(packet, ref nextPosition, ref memberAttributes);
                                                    break;
                                                }
                                            case AttributeId.EnumerationList:
                                                {
                                                    // The list form is chosen by its representation
                                                    // byte: one-byte entries, two-byte entries, 0 for no
                                                    // list, anything else unhandled.
                                                    if (packet[nextPosition] == (byte)DataRepresentation.EnumeratedList)
                                                    {
                                                        List<int> members = new List<int>();
                                                        nextPosition++;
                                                        byte loopCount = packet[nextPosition++];
                                                        for (int i = 0; i < loopCount; i++)
                                                        {
                                                            members.Add(packet[nextPosition++]);
                                                        }
                                                        memberAttributes.EnumerationList = members;
                                                    }
                                                    else if (packet[nextPosition] == (byte)DataRepresentation.WideEnumerationList)
                                                    {
                                                        List<int> members = new List<int>();
                                                        nextPosition++;
                                                        byte loopCount = packet[nextPosition++];
                                                        for (int i = 0; i < loopCount; i++)
                                                        {
                                                            members.Add((packet[nextPosition] * 256) + packet[nextPosition + 1]);
                                                            nextPosition = nextPosition + 2;
                                                        }
                                                        memberAttributes.EnumerationList = members;
                                                    }
                                                    else if (packet[nextPosition] == 0)
                                                    {//No enumerated list, just step over the representation
                                                        nextPosition++;
                                                    }
                                                    else
                                                    {//Its an unhandled representation and we have an issue.
                                                        errStatus = DecodeError.UnhandledRepresentation;
                                                        break;
                                                    }
                                                }
                                                break;
                                        }
                                        // Stops reading this member's attributes at the first
                                        // error.
                                        if (errStatus != DecodeError.None)
                                        {
                                            break;
                                        }
                                    }

                                    // Only members without errors are added.
                                    if (errStatus == DecodeError.None)
                                    {
                                        wattributes.Add(memberAttributes);
                                    }
                                }
                                catch
                                {
                                    //the packet was too small for the data it claims to hold, report invalid packet.
                                    errStatus = DecodeError.InvalidPacket;
                                }

                                // Unhandled representations and malformed data end decoding of the
                                // whole reply; members decoded before stay in the list.
                                if (errStatus != DecodeError.None)
                                {
                                    if (errStatus == DecodeError.UnhandledRepresentation)
                                    {
                                        statusInfo.Status = CallbackStatus.CompletedException;
                                        statusInfo.Message = "Unhandled data representation in ProcessGetMultipleMembersAttributesResponse, got:" + packet[6] +
                                            " for C:" + memberAttributes.ClassId + ", M:" + memberAttributes.MemberId + ", I" + memberAttributes.Instance;
                                        break;
                                    }
                                    else if (errStatus == DecodeError.InvalidPacket)
                                    {
                                        statusInfo.Status = CallbackStatus.CompletedException;
                                        statusInfo.Message = "Incorrect packet size in ProcessGetMultipleMembersAttributesResponse, got " + packetLength + " bytes";
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in ProcessGetMultipleMembersAttributesResponse, got:" + packetLength + ", need at least " + minMsg_SubFunctionCodes;
                        }
                        #endregion Decode packet
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (FunctionCode >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessGetMultipleMembersAttributesResponse, code: " + FunctionCode;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + FunctionCode + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    // Timeouts and replies under 3 bytes both end here.
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }

                GetMultipleAttributesResponse myResponseHandler;
                // The stored delegate must be a GetMultipleAttributesResponse.
                myResponseHandler = (GetMultipleAttributesResponse)originalRequest.ResponseHandler;

                try
                {
                    myResponseHandler(wattributes, statusInfo);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            #region Decoding and Encoding Methods
            /// <summary>
            /// Decodes one self-describing value starting at nextPosition into memberAttributes and
            /// moves nextPosition past it. It returns an error code for malformed or unsupported
            /// data, except that a missing representation byte throws.
            /// </summary>
            private DecodeError DecodeMemberValue(byte[] packet, ref int nextPosition, ref WatbusAttributes memberAttributes)
            {
                DecodeError errStatus = DecodeError.None;

                // No byte is left for the representation, which throws instead of returning
                // InvalidPacket.
                if (nextPosition >= packet.Length)
                {
                    throw new ArgumentOutOfRangeException("nextPosition", "Received packet does not contain enough data to Decode a Value from.");
                }
                // The representation is stored before any check, so the caller sees it even on
                // error.
                byte memberTypeId = packet[nextPosition++];
                DataRepresentation memberType = (DataRepresentation)memberTypeId;
                memberAttributes.Representation = memberType;

                // A representation byte of 0xff marks a member the device could not read; no value
                // follows.
                if (memberTypeId == 0xff)
                {
                    return DecodeError.MemberReadError;
                }

                // Four bytes, so the 16-bit cases can fill the low two and still call the 16 and
                // 32-bit converters.
                byte[] valueByteArray = new byte[4];

                // Fixed-width numbers are read high byte first into the low end of the buffer: 12
                // 34 for Unsigned16Bit becomes 0x1234.
                switch (memberType)
                {
                    case DataRepresentation.EnumeratedList:
                    case DataRepresentation.Unsigned8Bit:
                        // An enumerated list here has a count byte before the value. It is skipped
                        // and only the first entry is read, so 01 07 gives 7.
                        if (memberType == DataRepresentation.EnumeratedList)
                        {
                            nextPosition = nextPosition + 1;
                        }
                        // InvalidPacket is returned when the value's bytes would run past the
                        // packet.
                        if (nextPosition + 1 <= packet.Length)
                        {
                            memberAttributes.ValueAsLong = packet[nextPosition++];
                        }
                        else
                        {
                            errStatus = DecodeError.InvalidPacket;
                        }
                        break;
                    case DataRepresentation.Signed8Bit:
                        if (nextPosition + 1 <= packet.Length)
                        {
                            memberAttributes.ValueAsLong = (sbyte)packet[nextPosition++];
                        }
                        else
                        {
                            errStatus = DecodeError.InvalidPacket;
                        }
                        break;
                    case DataRepresentation.WideEnumerationList:
                    case DataRepresentation.Deprecated_NAMEID:
                    case DataRepresentation.Unsigned16Bit:
                        // The same skip of the count byte for the wide list, then a 16-bit value.
                        if (memberType == DataRepresentation.WideEnumerationList)
                        {
                            nextPosition = nextPosition + 1;
                        }
                        // Two bytes must remain.
                        if (nextPosition + 2 <= packet.Length)
                        {
                            // Stored into positions 1 and 0 so the value reads correctly on a
                            // little-endian host.
                            valueByteArray[1] = packet[nextPosition++];
                            valueByteArray[0] = packet[nextPosition++];
                            memberAttributes.ValueAsLong = BitConverter.ToUInt16(valueByteArray, 0);
                        }
                        else
                        {
                            errStatus = DecodeError.InvalidPacket;
                        }
                        break;
                    case DataRepresentation.Signed16Bit:
                        if (nextPosition + 2 <= packet.Length)
                        {
                            valueByteArray[1] = packet[nextPosition++];
                            valueByteArray[0] = packet[nextPosition++];
                            memberAttributes.ValueAsLong = BitConverter.ToInt16(valueByteArray, 0);
                        }
                        else
                        {
                            errStatus = DecodeError.InvalidPacket;
                        }
                        break;
                    // NonVolatileReference is decoded as unsigned 32 bits here.
                    case DataRepresentation.Unsigned32Bit:
                    case DataRepresentation.NonVolatileReference:
                        if (nextPosition + 4 <= packet.Length)
                        {
                            valueByteArray[3] = packet[nextPosition++];
                            valueByteArray[2] = packet[nextPosition++];
                            valueByteArray[1] = packet[nextPosition++];
                            valueByteArray[0] = packet[nextPosition++];
                            memberAttributes.ValueAsLong = BitConverter.ToUInt32(valueByteArray, 0);
                        }
                        else
                        {
                            errStatus = DecodeError.InvalidPacket;
                        }
                        break;
                    case DataRepresentation.Signed32Bit:
                        if (nextPosition + 4 <= packet.Length)
                        {
                            valueByteArray[3] = packet[nextPosition++];
                            valueByteArray[2] = packet[nextPosition++];
                            valueByteArray[1] = packet[nextPosition++];
                            valueByteArray[0] = packet[nextPosition++];
                            memberAttributes.ValueAsLong = BitConverter.ToInt32(valueByteArray, 0);
                        }
                        else
                        {
                            errStatus = DecodeError.InvalidPacket;
                        }
                        break;
                    case DataRepresentation.FloatingPoint:
                        if (nextPosition + 4 <= packet.Length)
                        {
                            valueByteArray[3] = packet[nextPosition++];
                            valueByteArray[2] = packet[nextPosition++];
                            valueByteArray[1] = packet[nextPosition++];
                            valueByteArray[0] = packet[nextPosition++];
                            memberAttributes.ValueAsFloat = BitConverter.ToSingle(valueByteArray, 0);
                        }
                        else
                        {
                            errStatus = DecodeError.InvalidPacket;
                        }
                        break;
                    case DataRepresentation.ParameterReference:
                        if (nextPosition + 3 <= packet.Length)
                        {
                            Cmi valueAsCmi = new Cmi();
                            valueAsCmi.ClassId = packet[nextPosition++];
                            valueAsCmi.MemberId = packet[nextPosition++];
                            valueAsCmi.InstanceId = packet[nextPosition++];
                            memberAttributes.ValueAsCmi = valueAsCmi;
                        }
                        else
                        {
                            errStatus = DecodeError.InvalidPacket;
                        }
                        break;
                    case DataRepresentation.NullTerminatedString:
                        {
                            // A length byte must be present.
                            if (nextPosition >= packet.Length)
                            {
                                return DecodeError.InvalidPacket;
                            }
                            // Length including the terminator.
                            int size = packet[nextPosition++];
                            // The string's length byte and its text must fit in the packet.
                            if ((nextPosition + size) <= packet.Length)
                            {
                                StringBuilder builder = new StringBuilder();
                                for (int i = 0; i < size; i++)
                                {
                                    // The last byte counted by the length is the terminator and is
                                    // skipped.
                                    if (i < size - 1)
                                    {
                                        // Each byte becomes one char of the same code, so
                                        // multi-byte UTF-8 sequences are not combined.
                                        builder.Append(Convert.ToChar(packet[nextPosition]));
                                    }
                                    nextPosition = nextPosition + 1;
                                }
                                memberAttributes.ValueAsString = builder.ToString();
                            }
                            else
                            {
                                errStatus = DecodeError.InvalidPacket;
                            }
                        }
                        break;
                    // list of 4-byte values with an 8 bit length, skipped
                    case DataRepresentation.Enumeration16List:
                        {
                            if (nextPosition >= packet.Length)
                            {
                                return DecodeError.InvalidPacket;
                            }
                            int size = packet[nextPosition++];
                            if ((size * 4) + nextPosition > packet.Length)
                            {
                                return DecodeError.InvalidPacket;
                            }
                            for (int i = 0; i < size; i++)
                            {
                                nextPosition = nextPosition + 4;
                            }
                        }
                        break;
                    // A count byte followed by one byte per entry.
                    case DataRepresentation.ListOfBytes:
                        {
                            if (nextPosition >= packet.Length)
                            {
                                return DecodeError.InvalidPacket;
                            }
                            int size = packet[nextPosition++];
                            List<int> listValues;
                            listValues = new List<int>();
                            if (size + nextPosition > packet.Length)
                            {
                                return DecodeError.InvalidPacket;
                            }
                            for (int i = 0; i < size; i++)
                            {
                                listValues.Add(packet[nextPosition++]);
                            }
                            memberAttributes.ValueAsListOfNumbers = listValues;
                        }
                        break;
                    // A count byte followed by 16-bit entries, high byte first.
                    case DataRepresentation.ListOfInts:
                        {
                            if (nextPosition >= packet.Length)
                            {
                                return DecodeError.InvalidPacket;
                            }
                            int size = packet[nextPosition++];
                            List<int> listValues;
                            listValues = new List<int>();
                            // Upper bytes are cleared so only the two entry bytes form each value.
                            valueByteArray[3] = 0;
                            valueByteArray[2] = 0;
                            if ((size * 2) + nextPosition > packet.Length)
                            {
                                return DecodeError.InvalidPacket;
                            }
                            for (int i = 0; i < size; i++)
                            {
                                valueByteArray[1] = packet[nextPosition++];
                                valueByteArray[0] = packet[nextPosition++];
                                listValues.Add(BitConverter.ToUInt16(valueByteArray, 0));
                            }
                            memberAttributes.ValueAsListOfNumbers = listValues;
                        }
                        break;
                    // Unknown representations return UnhandledRepresentation; nextPosition is then
                    // just past the representation byte.
                    default:
                        errStatus = DecodeError.UnhandledRepresentation;
                        break;
                }
                return errStatus;
            }
            #endregion Decoding and Encoding methods

            #region Process Set ResponseHandler.
            /// <summary>
            /// Decodes the echo a device sends after a set: class, member and instance, then the
            /// self-describing value it now holds. The echo goes to the setter's callback.
            /// </summary>
            private void ProcessSetValueResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout, uint transactionID)
            {
                WatbusAttributes memberAttributes = new WatbusAttributes();
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];   //Function Code
                    // Only the function code is compared; set replies have no subfunction byte.
                    if (adu_Function == originalRequest.WatbusFunction)
                    {
                        // Five header bytes, a representation and at least one value byte.
                        if (packetLength >= 0x07)
                        {
                            statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                            // Unlike read replies, the class starts at position 2.
                            memberAttributes.ClassId = packet[2];
                            memberAttributes.MemberId = packet[3];
                            memberAttributes.Instance = packet[4];
                            // The value starts at 5 with its representation byte.
                            int nextPosition = 5;
                            DecodeError errStatus = DecodeMemberValue(packet, ref nextPosition, ref memberAttributes);
                            if (errStatus == DecodeError.UnhandledRepresentation)
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Unhandled data representation in ProcessSetValueResponse, got:" + packet[6] +
                                    " for C:" + memberAttributes.ClassId + ", M:" + memberAttributes.MemberId + ", I" + memberAttributes.Instance;
                            }
                            else if (errStatus == DecodeError.InvalidPacket)
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Incorrect packet size in ProcessSetValueResponse, got " +
                                    packetLength + " bytes for C:" + memberAttributes.ClassId + ", M:" + memberAttributes.MemberId + ", I" + memberAttributes.Instance;
                            }
                        }
                        else
                        {
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in ProcessSetValueResponse, got:" + packetLength + ", need at least 7";
                        }
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in SetClassesResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }

                GetSetValueResponse myResponseHandler;
                myResponseHandler = (GetSetValueResponse)originalRequest.ResponseHandler;
                try
                {
                    myResponseHandler(memberAttributes, statusInfo);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }
            #endregion Process Set ResponseHandler.

            /// <summary>
            /// Decodes a menu-elements reply: page, menu and instance, a count, then per element a
            /// representation byte followed by class, member and instance. Only parameter
            /// references are accepted.
            /// </summary>
            private void ProcessGetMenuElementsResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                List<Cmi> memberCmi;
                int pageId;
                int menuId;
                int menuInstance;
                CallbackStatusInfo statusInfo;
                byte FunctionCode;
                byte SubFunctionCode;
                int ExpectedPacketSize;

                memberCmi = new List<Cmi>();
                pageId = 0;
                menuId = 0;
                menuInstance = 0;
                statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);

                if (timeout == false)
                {
                    FunctionCode = packet[cINDEX_OF_ADU_FUNCTION_CODE];   //Function Code
                    SubFunctionCode = packet[cINDEX_OF_ADU_SUBCODE];
                    if (FunctionCode == originalRequest.WatbusFunction && SubFunctionCode == originalRequest.WatbusSubFunction)
                    {
                        // Seven header bytes, up to and including the count.
                        if (packetLength >= 7)
                        {
                            pageId = packet[3];
                            menuId = packet[4];
                            menuInstance = packet[5];
                            // Four bytes per element: a count of 2 needs exactly 15 bytes.
                            ExpectedPacketSize = packet[6] * 4 + 7;
                            if (packetLength == ExpectedPacketSize)
                            {
                                Cmi tempPacket;
                                // Number of elements, read from position 6.
                                int endByte = packet[6];
                                int position = 7;
                                for (int i = 0; i < endByte; i++)
                                {
                                    statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                                    // Each element must start with the ParameterReference
                                    // representation; the first one that does not stops decoding,
                                    // keeping those before it.
                                    if (packet[position++] == (byte)DataRepresentation.ParameterReference)
                                    {
                                        tempPacket = new Cmi();
                                        tempPacket.ClassId = packet[position++];
                                        tempPacket.MemberId = packet[position++];
                                        tempPacket.InstanceId = packet[position++];
                                        memberCmi.Add(tempPacket);

                                        continue;
                                    }
                                    else
                                    {
                                        statusInfo.Status = CallbackStatus.CompletedException;
                                        statusInfo.Message = "Unknown data representation in ProcessGetMenuElementsResponse, got:" + packet[position - 1];
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Incorrect packet size in ProcessGetMenuElementsResponse, got:" + packetLength +
                                    ", expected:" + ExpectedPacketSize;
                            }
                        }
                        else
                        {
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in ProcessGetMenuElementsResponse, got:" + packetLength + ", need at least 7";
                        }
                    }
                    else
                    {

                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (FunctionCode >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessGetMenuElementsResponse, code: " + FunctionCode;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + FunctionCode + ", expected: " + originalRequest.WatbusFunction;
                        }

                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }
                MenuElementsResponse myResponseHandler;
                myResponseHandler = (MenuElementsResponse)originalRequest.ResponseHandler;

                try
                {
                    myResponseHandler(pageId, menuId, menuInstance, memberCmi, statusInfo);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes a page-list reply: the interface set at 3, a count at 4, then four bytes per
            /// page holding page id, name id high and low, and security.
            /// </summary>
            private void ProcessGetUiPageInfoResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                List<PageStructure> pageList = new List<PageStructure>();
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                int interfaceSet = 0;
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        int ExpectedPacketSize;
                        // The interface set and the count must be present.
                        if (packetLength >= 5)
                        {
                            interfaceSet = packet[cINDEX_OF_ADU_FC10_FILE_INSTANCE];
                            // Five header bytes plus four per page: 3 pages need exactly 17 bytes.
                            ExpectedPacketSize = (packet[cINDEX_OF_ADU_FC10_BANK_ID] * 4) + cMIN_ADU_SIZE_BYTES + 2;
                            if (packetLength == ExpectedPacketSize)
                            {
                                // One PageStructure object is created before the loop and added
                                // once per page.
                                PageStructure Page = new PageStructure();
                                for (int i = 0; i < packet[cINDEX_OF_ADU_FC10_BANK_ID]; i++)
                                {
                                    // Page i starts at 4 * (i + 1) + 1, that is 5, 9, 13 and so
                                    // on.
                                    int index = ((i + 1) * 4) + 1;
                                    Page.PageId = packet[index];
                                    // Name id, high byte first.
                                    Page.NameId = packet[index + 1] * 256 + packet[index + 2];
                                    Page.Security = packet[index + 3];
                                    pageList.Add(Page);
                                }
                                statusInfo.Status = CallbackStatus.CompletedSuccessfully;

                            }
                            else
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Incorrect packet size in GetClassMembersResponse, got:" + packetLength +
                                    ", expected:" + ExpectedPacketSize;
                            }
                        }
                        else
                        {
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in GetClassMembersResponse, got:" + packetLength +
                                ", need at least 5";
                        }
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in GetClassMembersResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }
                UiPageInfoResponse myResponseHandler;
                myResponseHandler = (UiPageInfoResponse)originalRequest.ResponseHandler;

                try
                {
                    myResponseHandler(interfaceSet, pageList, statusInfo);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes a menu-list reply: the interface set at 3, the page at 4, a count at 5, then
            /// per menu its id, name id, security and instance list. The instance list is either a
            /// count with that many bytes, or 0xff followed by a low and a high instance.
            /// </summary>
            private void ProcessGetUiMenuInfoResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                List<MenuStructure> menuList = new List<MenuStructure>();
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                int interfaceSet = 0;
                int pageId = 0;
                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        int packetOffset;
                        // Header and count must be present; each menu is then checked as it is
                        // read.
                        if (packetLength >= 6)
                        {
                            interfaceSet = packet[cINDEX_OF_ADU_FC10_FILE_INSTANCE];
                            pageId = packet[cINDEX_OF_ADU_FC10_BANK_ID];
                            MenuStructure menu;
                            int menuIndex;
                            int lowIndex;
                            int highIndex;
                            // Menus start after the count at position 5.
                            packetOffset = 6;
                            // The count at position 5 is read again on each pass.
                            for (int i = 0; i < packet[cINDEX_OF_ADU_FC10_FILE_OFFSET]; i++)
                            {
                                // These checks throw rather than report an error status, so the
                                // exception leaves this method.
                                if (packetOffset + 4 >= packet.Length)
                                {
                                    throw new ArgumentOutOfRangeException("packetOffset", "Received packet does not contain enough data for all of the menu info. " +
                                        "Need " + (packetOffset + 4) + " bytes, yet the packet only contains " + packet.Length + " bytes.");
                                }

                                menu = new MenuStructure();
                                menu.MenuId = packet[packetOffset++];
                                // Name id, high byte first.
                                menu.NameId = packet[packetOffset++] * 256 + packet[packetOffset++];
                                menu.Security = packet[packetOffset++];
                                menu.Instances = new List<int>();
                                byte loopCount;
                                loopCount = packet[packetOffset++];
                                // A count of 0xff means a range: bytes 0xff, 2, 5 give instances
                                // 2, 3, 4 and 5.
                                if (loopCount == 0xff)
                                {
                                    if (packetOffset + 1 >= packet.Length)
                                    {
                                        throw new ArgumentOutOfRangeException("packetOffset", "Received packet does not contain enough data for all of the menu info. " +
                                             "Need " + (packetOffset + 1) + " bytes, yet the packet only contains " + packet.Length + " bytes.");
                                    }
                                    lowIndex = packet[packetOffset++];
                                    highIndex = packet[packetOffset++];
                                    // Inclusive range; a low above the high gives no instances.
                                    for (menuIndex = lowIndex; menuIndex <= highIndex; menuIndex++)
                                    {
                                        menu.Instances.Add(menuIndex);
                                    }
                                }
                                else
                                {
                                    // Otherwise the count says how many instance bytes follow.
                                    if (packetOffset + loopCount - 1 >= packet.Length)
                                    {
                                        throw new ArgumentOutOfRangeException("packetOffset", "Received packet does not contain enough data for all of the menu info. " +
                                             "Need " + (packetOffset + loopCount - 1) + " bytes, yet the packet only contains " + packet.Length + " bytes.");
                                    }
                                    for (int j = 0; j < loopCount; j++)
                                    {
                                        menu.Instances.Add(packet[packetOffset++]);
                                    }
                                }
                                menuList.Add(menu);
                            }
                            statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                        }
                        else
                        {
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in ProcessGetUiMenuInfoResponse, got:" + packetLength +
                                ", need at least 6";
                        }
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessGetUiMenuInfoResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }
                UiMenuInfoResponse myResponseHandler;
                myResponseHandler = (UiMenuInfoResponse)originalRequest.ResponseHandler;

                try
                {
                    myResponseHandler(interfaceSet, pageId, menuList, statusInfo);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }

            /// <summary>
            /// Decodes a consumer-data reply: the function block at 3, an instance count at 4, then
            /// per instance its number, a consumer count and five bytes per consumer.
            /// </summary>
            private void ProcessGetConsumerDataResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
            {
                List<FunctionBlockConsumerData> consumers = new List<FunctionBlockConsumerData>();
                CallbackStatusInfo statusInfo = new CallbackStatusInfo(this, originalRequest.UniqueId);
                int functionBlock = 0;
                int numberOfInstances = 0;
                int numberOfConsumers = 0;
                int currentInstance = 0;
                int currentConsumer = 0;
                int packetIndex = 0;
                bool insufficientPacketSize = false;

                if (timeout == false)
                {
                    byte adu_Function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                    byte adu_SubFunction = packet[cINDEX_OF_ADU_SUBCODE];
                    if (adu_Function == originalRequest.WatbusFunction && adu_SubFunction == originalRequest.WatbusSubFunction)
                    {
                        // Block and instance count must be present.
                        if (packetLength >= 5)
                        {
                            functionBlock = packet[cINDEX_OF_ADU_FC10_FILE_INSTANCE];
                            numberOfInstances = packet[cINDEX_OF_ADU_FC10_BANK_ID];
                            // Instances start at position 5.
                            packetIndex = 5;
                            // Stops at the first instance or consumer that does not fit; what was
                            // decoded before is still passed on.
                            for (currentInstance = 0; currentInstance < numberOfInstances; currentInstance++)
                            {
                                // Each instance needs at least its number and its consumer count.
                                if (packetLength >= packetIndex + 2)
                                {
                                    // Built from the block and the instance number, which is read
                                    // here.
                                    FunctionBlockConsumerData consumerData = new FunctionBlockConsumerData(functionBlock, packet[packetIndex++]);
                                    consumerData.Consumers = new List<ConsumerData>();
                                    // Number of consumers for this instance.
                                    numberOfConsumers = packet[packetIndex++];
                                    for (currentConsumer = 0; currentConsumer < numberOfConsumers; currentConsumer++)
                                    {
                                        //Need at least 5 bytes per instance consumer data.
                                        if (packetLength >= packetIndex + 5)
                                        {
                                            int ftnBlock;
                                            int instance;
                                            int member;
                                            int element;
                                            ftnBlock = packet[packetIndex++];
                                            // Operands evaluate left to right, so the first byte
                                            // is the high one: 01 02 give 258.
                                            instance = packet[packetIndex++] << 8 | packet[packetIndex++];
                                            member = packet[packetIndex++];
                                            element = packet[packetIndex++];
                                            consumerData.Consumers.Add(new ConsumerData(ftnBlock, instance, member, element));
                                        }
                                        else
                                        {
                                            insufficientPacketSize = true;
                                            break;
                                        }
                                    }
                                    consumers.Add(consumerData);
                                }
                                else
                                {
                                    insufficientPacketSize = true;
                                    break;
                                }
                            }
                            // The message reports how far decoding got before it stopped.
                            if (insufficientPacketSize == true)
                            {
                                statusInfo.Status = CallbackStatus.CompletedException;
                                statusInfo.Message = "Incorrect packet size in ProcessGetConsumerDataResponse, got:" + packetLength +
                                    ", processed " + currentInstance + " of " + numberOfInstances + " instances and " + currentConsumer + " of " + numberOfConsumers + " consumers";
                            }
                            else
                            {
                                statusInfo.Status = CallbackStatus.CompletedSuccessfully;
                            }
                        }
                        else
                        {
                            statusInfo.Status = CallbackStatus.CompletedException;
                            statusInfo.Message = "Incorrect packet size in ProcessGetConsumerDataResponse, got:" + packetLength +
                                ", need at least 5";
                        }
                    }
                    else
                    {
                        statusInfo.Status = CallbackStatus.CompletedException;
                        if (adu_Function >= 0x80)
                        {
                            statusInfo.Message = "Exception response in ProcessGetConsumerDataResponse, code: " + adu_Function;
                        }
                        else
                        {
                            statusInfo.Message = "Unexpected Function code: got: " + adu_Function + ", expected: " + originalRequest.WatbusFunction;
                        }
                    }
                }
                else
                {
                    statusInfo.Status = CallbackStatus.Timeout;
                    statusInfo.Message = "Time out";
                }
                ConsumerDataResponse myResponseHandler;
                myResponseHandler = (ConsumerDataResponse)originalRequest.ResponseHandler;

                try
                {
                    myResponseHandler(functionBlock, numberOfInstances, consumers, statusInfo);
                }
                catch (System.Exception ex)
                {
                    DebugException(ex);
                }
            }
            #endregion Receive Packets

            #region Nested Types
            /// <summary>
            /// What RegisterCallback remembers about one request until its reply or timeout: the
            /// codes used for routing, the callback, and the caller's UniqueId, which goes back
            /// inside CallbackStatusInfo.
            /// </summary>
            private class ResponseData
            {
                /// <summary>
                /// Function and subfunction the request was sent with. ReceivedPacket routes on
                /// these instead of on the reply's bytes.
                /// </summary>
                public byte WatbusFunction;
                public byte WatbusSubFunction;
                /// <summary>
                /// Stored as a plain Delegate; each decoder casts it to the delegate type its
                /// request registered.
                /// </summary>
                public Delegate ResponseHandler;
                /// <summary>
                /// 0 unless the caller passed one. Discovery uses it to carry a zone or a
                /// DeviceHash.
                /// </summary>
                public int UniqueId;

                /// <summary>
                /// Leaves UniqueId at 0.
                /// </summary>
                public ResponseData(byte function, byte subFunction, Delegate handler)
                {
                    WatbusFunction = function;
                    WatbusSubFunction = subFunction;
                    ResponseHandler = handler;
                }
                /// <summary>
                /// Adds the caller's UniqueId on top of the three-argument constructor.
                /// </summary>
                public ResponseData(byte function, byte subFunction, Delegate handler, int UniqueId)
                    : this(function, subFunction, handler)
                {
                    this.UniqueId = UniqueId;
                }
            }

            /// <summary>
            /// busPopulation's entry for one device: its reported parameters, its function codes,
            /// whether it has been announced, and how far discovery has got.
            /// </summary>
            private class DeviceData
            {
                /// <summary>
                /// The WatbusEventArgs handed to the device events; discovery sets IsRoot and the
                /// function and class lists on it.
                /// </summary>
                public WatbusEventArgs DeviceParameters;
                /// <summary>
                /// Null until the function-code reply arrives, so GetMultipleSupported and
                /// GetConsumerDataSupported report false before then.
                /// </summary>
                public List<int> SupportedFunctionCodes;
                /// <summary>
                /// Keeps DiscoverDevices from announcing a known device again.
                /// </summary>
                public bool CalledDeviceJoinedBusEvent;
                /// <summary>
                /// Stage of the discovery chain. Only the COMPLETE stage is tested, to stop a later
                /// function-code reply from restarting class discovery.
                /// </summary>
                public eDiscoverState DiscoverState;

                public DeviceData()
                {
                }
                /// <summary>
                /// A device starts at the functions stage, since its class read has just succeeded.
                /// </summary>
                public DeviceData(WatbusEventArgs data)
                {
                    DeviceParameters = data;
                    // The next request sent for a new device is the function-code request.
                    DiscoverState = eDiscoverState.eDISCOVER_STATE_FUNCTIONS;
                }

                /// <summary>
                /// Stages of per-device discovery in the order the chain passes them; ENT_INSTANCES
                /// and ENT_ACTUAL_IP are used only for Ethernet locations whose device lists
                /// cWATBUS_CID_ENT.
                /// </summary>
                public enum eDiscoverState : byte
                {
                    eDISCOVER_STATE_DEVICE = 0,
                    eDISCOVER_STATE_FUNCTIONS = 1,
                    eDISCOVER_STATE_CLASSES = 2,
                    eDISCOVER_STATE_ENT_INSTANCES = 3,
                    eDISCOVER_STATE_ENT_ACTUAL_IP = 4,
                    eDISCOVER_STATE_COMPLETE = 5,
                    eDISCOVER_STATE_NUMBER_OF = 6,
                }
            }

            /// <summary>
            /// Result of DecodeMemberValue. MemberReadError corresponds to a representation byte of
            /// 0xff.
            /// </summary>
            private enum DecodeError : int
            {
                None = 0,
                UnhandledRepresentation = 1,
                InvalidPacket = 2,
                MemberReadError = 3,
            }

            /// <summary>
            /// Signature of LocationDiscoveryComplete. It receives the connections left after
            /// filtering and closing.
            /// </summary>
            public delegate void LocationDiscoveryEventHandler(List<IWatbusData> ListOfConnections);
            #endregion Nested Types
        }
}
