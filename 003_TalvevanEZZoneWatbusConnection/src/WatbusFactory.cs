/*
 * Builds and hands out bus connections over Ethernet, USB or serial links, and keeps one merged
 * list of the places a connection can be made. The static constructor decides which interfaces
 * exist: Ethernet always, USB and serial only when their native link library file is found. It
 * then hooks each interface's location-changed event into one handler. That handler rebuilds the
 * shared location list under a lock and raises AllAvailableLocationsChanged. GetWatbusConnection
 * checks that a port can be opened, wraps the new link in a WatbusConnection, and falls back to an
 * unconnected object otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Reflection;

namespace Talvevan.EZZone.Watbus.Connection
{
	/// <summary>
	/// Factory class.
	/// </summary>
	public static class WatbusFactory
	{
		#region static constructor
		/// <summary>
		/// One lock shared by all three interface cases in GetWatbusConnection, so the CanOpenPort
		/// check and the link construction happen together.
		/// </summary>
		static string lockVariable = "Lock";
		static string assemblyVersion = String.Empty;
		public static string Version { get { return assemblyVersion; } }
		/// <summary>
		/// Set only by the static constructor, from the presence of the native link library files;
		/// every USB or serial call in this class is gated on these flags.
		/// </summary>
		static bool serialExists = false;
		static bool usbExists = false;

		/// <summary>
		/// Merged copy of every enabled interface's locations; read and written only under
		/// lockAllAvailableLocations.
		/// </summary>
		static List<WatbusLocation> myAvailableLocations = new List<WatbusLocation>();
		/// <summary>
		/// Returns a new list under the lock, so callers can enumerate it while the handler below
		/// rebuilds the original.
		/// </summary>
		public static List<WatbusLocation> AllAvailableLocations
		{
			get
			{
				lock (lockAllAvailableLocations)
				{
					return new List<WatbusLocation>(myAvailableLocations);
				}
			}
		}

		public static event EventHandler AllAvailableLocationsChanged;
		/// <summary>
		/// Rebuilds the list from scratch on any interface's change, with Ethernet first, then USB,
		/// then serial. A change on one interface therefore also re-reads the others.
		/// </summary>
		private static void AvailableLocations_CollectionChanged(object sender, EventArgs e)
		{
			lock (lockAllAvailableLocations)
			{
				myAvailableLocations.Clear();
				myAvailableLocations.AddRange(Enet.AvailableLocations);
				if (usbExists) myAvailableLocations.AddRange(Usb.AvailableLocations);
				if (serialExists) myAvailableLocations.AddRange(Serial.AvailableLocations);
			}
			// Raised after the lock is released, with a null sender, so subscribers may read
			// AllAvailableLocations without blocking on this lock.
			if (AllAvailableLocationsChanged != null) AllAvailableLocationsChanged.Invoke(null, EventArgs.Empty);
		}
		/// <summary>
		/// Static field initializers run before the static constructor body, so this lock exists
		/// before any handler is subscribed.
		/// </summary>
		static object lockAllAvailableLocations = new object();
		/// <summary>
		/// Initializes the <see cref="WatbusFactory"/> class.
		/// </summary>
		static WatbusFactory()
		{
			// get the assembly version
			if (Assembly.GetEntryAssembly() != null)
			{
				Assembly assembly = Assembly.GetEntryAssembly();
				assemblyVersion = assembly.GetName().Version.Major.ToString() + "." +
					assembly.GetName().Version.Minor.ToString() + "." +
					assembly.GetName().Version.Build.ToString();
			}

			// Handlers are attached before the Init calls below, so locations reported during
			// initialization already reach the merged list.
			Enet.AvailableLocationsChanged += new EventHandler(AvailableLocations_CollectionChanged);

			// The relative file name is resolved against the current directory, and the 64-bit
			// library name is used when pointers are 8 bytes.
			if (File.Exists(IntPtr.Size == 8 ? "UsbLink64.dll" : "UsbLink.dll"))
			{
				usbExists = true;
				Connection.Usb.AvailableLocationsChanged += new EventHandler(AvailableLocations_CollectionChanged);
			}
			if (File.Exists(IntPtr.Size == 8 ? "SerialLink64.dll" : "SerialLink.dll"))
			{
				serialExists = true;
				Connection.Serial.AvailableLocationsChanged += new EventHandler(AvailableLocations_CollectionChanged);
			}

			Enet.Init();
			if (usbExists)
			{
				Usb.Init();
			}
			if (serialExists) Serial.Init();
		}
		#endregion
		#region Init
		/// <summary>
		/// Inits this instance.
		/// </summary>
		public static void Init()
		{
		}
		#endregion // Init

		/// <summary>
		/// Sets the scan port time.
		/// </summary>
		/// <param name="myInterface">My interface.</param>
		/// <param name="milliseconds">The milliseconds.</param>
		public static void SetScanPortTime(InterfaceType myInterface, int milliseconds)
		{
			// Writes the interface's scan time without checking whether USB or serial was enabled;
			// any other value is silently ignored.
			switch (myInterface)
			{
				case InterfaceType.Serial:
					Connection.Serial.PortScanTimeMs = milliseconds;
					break;
				case InterfaceType.Usb:
					Connection.Usb.PortScanTimeMs = milliseconds;
					break;
				case InterfaceType.Ethernet:
					Connection.Enet.PortScanTimeMs = milliseconds;
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Gets the scan port time.
		/// </summary>
		/// <param name="myInterface">My interface.</param>
		public static int GetScanPortTime(InterfaceType myInterface)
		{
			switch (myInterface)
			{
				case InterfaceType.Serial:
					return Connection.Serial.PortScanTimeMs;
				case InterfaceType.Usb:
					return Connection.Usb.PortScanTimeMs;
				case InterfaceType.Ethernet:
					return Connection.Enet.PortScanTimeMs;
			}
			// Unlike the setter, an unknown interface value is an error here.
			throw new ArgumentException("Not supported InterfaceType");
		}

		/// <summary>
		/// Gets a WatbusConnection object from the given location.
		/// </summary>
		/// <param name="myLocation">My location.</param>
		/// <returns>A IWatbusData object.</returns>
		public static IWatbusData GetWatbusConnection(WatbusLocation myLocation)
		{
			// Fallback returned whenever no link can be made: the interface is disabled,
			// CanOpenPort is false, or the Ethernet link did not open.
			IWatbusData myWatbusData = new Unconnected_Connection();
			IWatbusLink watbusLink = null;
			switch (myLocation.Interface)
			{
				case InterfaceType.Serial:
					if (serialExists)
					{
						lock (lockVariable)
						{
							if (Serial.CanOpenPort(myLocation.Location))
							{
								watbusLink = new Serial(myLocation.Location);
								myWatbusData = new WatbusConnection(watbusLink);
							}
						}
					}
					break;
				case InterfaceType.Usb:
					if (usbExists)
					{
						lock (lockVariable)
						{
							if (Usb.CanOpenPort(myLocation.Location))
							{
								watbusLink = new Usb(myLocation.Location);
								myWatbusData = new WatbusConnection(watbusLink);
							}
						}
					}
					break;
				case InterfaceType.Ethernet:
					{
						lock (lockVariable)
						{
							if (Enet.CanOpenPort(myLocation.Location))
							{
								// An Ethernet link can be constructed yet not open, so IsOpen is
								// checked before wrapping it; the Serial and Usb cases wrap the
								// link without that check.
								watbusLink = new Enet(myLocation.Location);
								// see if we got an open link
								if (watbusLink.IsOpen)
								{
									myWatbusData = new WatbusConnection(watbusLink);
								}
								else
								{
									watbusLink = null;
								}
							}
						}
						break;
					}
				default:
					break;
			}
			// The caller's location is stored on both real and fallback results, so a failed
			// attempt still reports where it tried.
			myWatbusData.Location = myLocation;
			return myWatbusData;
		}

		/// <summary>
		/// Gets a WatbusConnection object from the given interface type and location.
		/// </summary>
		/// <param name="connectionInterface">The connection interface.</param>
		/// <param name="connectionLocation">The connection location.</param>
		/// <returns>A IWatbusData object.</returns>
		public static IWatbusData GetWatbusConnection(InterfaceType connectionInterface, string connectionLocation)
		{
			// Description, unique ID and discovery string are left empty. Equality of
			// WatbusLocation uses UniqueID, so such locations compare equal to each other.
			return GetWatbusConnection(new WatbusLocation(connectionInterface, connectionLocation, "", "", ""));
		}

		/// <summary>
		/// Available Locations
		/// </summary>
		public static List<WatbusLocation> AvailableLocations(InterfaceType desiredInterface)
		{
			// Returns whatever the interface's own AvailableLocations property gives, not a copy
			// made here, or a fresh empty list when the interface is disabled.
			switch (desiredInterface)
			{
				case InterfaceType.Serial:
					if (serialExists)
					{
						return Talvevan.EZZone.Watbus.Connection.Serial.AvailableLocations;
					}
					else
					{
						return new List<WatbusLocation>();
					}
				case InterfaceType.Usb:
					if (usbExists)
					{
						return Talvevan.EZZone.Watbus.Connection.Usb.AvailableLocations;
					}
					else
					{
						return new List<WatbusLocation>();
					}
				case InterfaceType.Ethernet:
					return Talvevan.EZZone.Watbus.Connection.Enet.AvailableLocations;
				default:
					return new List<WatbusLocation>();
			}
		}

		/// <summary>
		/// Available interfaces
		/// </summary>
		public static List<WatbusInterface> AvailableInterfaces()
		{
			// create desired result
			List<WatbusInterface> myResult = new List<WatbusInterface>();

			// serial first
			if (WatbusFactory.serialExists && Serial.AvailableLocations.Count > 0)
			{
				myResult.Add(new WatbusInterface(InterfaceType.Serial, "Serial"));
			}

			// USB second
			if (WatbusFactory.usbExists && Usb.AvailableLocations.Count > 0)
			{
				myResult.Add(new WatbusInterface(InterfaceType.Usb, "USB"));
			}

			// An interface appears only when it currently has at least one location, so the result
			// can be empty even though Ethernet is always enabled.
			if (Enet.AvailableLocations.Count > 0)
			{
				myResult.Add(new WatbusInterface(InterfaceType.Ethernet, "Ethernet"));
			}

			return myResult;
		}

		/// <summary>
		/// Adds the location.
		/// </summary>
		/// <param name="Location">The location.</param>
		public static void AddLocation(WatbusLocation Location)
		{
			// Only Ethernet locations can be added; other interface types fall through with no
			// effect.
			switch (Location.Interface)
			{
				case InterfaceType.Ethernet:
					Enet.AddLocation(Location);
					break;
			}
		}
		/// <summary>
		/// Adds the location.
		/// </summary>
		/// <param name="HostNameOrAddress">The host name or address.</param>
		/// <param name="Description">The description.</param>
		public static WatbusLocation AddLocation(string HostNameOrAddress, string Description)
		{
			return Enet.AddLocation(HostNameOrAddress, Description);
		}
		/// <summary>
		/// Removes the location.
		/// </summary>
		/// <param name="Location">The location.</param>
		public static void RemoveLocation(WatbusLocation Location)
		{
			// As with AddLocation, removal applies only to Ethernet locations.
			switch (Location.Interface)
			{
				case InterfaceType.Ethernet:
					Enet.RemoveLocation(Location);
					break;
			}
		}
	}
}
