/*
 * Wraps the native USB link driver as a Watbus link. Usb takes Serial's link behaviour as it is
 * and changes only the driver entry points: the Link64_/Link32_ overrides hand Serial the USB
 * driver's calls in place of its own. The static port finder asks the driver about ports 1 to 16
 * and stores the ports it can open in one shared list, guarded by a lock. It raises
 * AvailableLocationsChanged when it found any, and AvailableLocations hands out copies of that
 * list. The list starts empty, so it shows nothing until Init has run.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Talvevan.EZZone.Watbus.Connection
{
    /// <summary>
    /// Watbus link over the native USB link driver (UsbLink64.dll, or UsbLink.dll in a 32-bit
    /// process). The driver has the serial link driver's calls, so the link works as Serial does;
    /// its ports are the port numbers the driver can open.
    /// </summary>
    public class Usb : Serial, IWatbusLink
    {
        public Usb(string UsbPort)
            : base(UsbPort)
        {
            // UsbPort must be plain digits, such as "3", because Int32.Parse throws on "USB3".
            // CanOpenPort accepts both forms. The base constructor has already run with the same
            // string by this point.
            myPortNumber = Int32.Parse(UsbPort);
        }

        /// <summary>
        /// new hides Serial's property, so a reference typed as Serial still gets Serial's value. A
        /// Usb reference gets this one, and so does IWatbusLink, which Usb lists again, if that
        /// interface declares the property.
        /// </summary>
        public new InterfaceType BusInterfaceType
        {
            get { return InterfaceType.Usb; }
        }

        public new string BusLocation
        {
            // Port 3 gives "USB3", the same text the port finder uses for the location's names.
            get { return "USB" + myPortNumber.ToString(); }
        }

        /// <summary>
        /// Each hook forwards to the export of the same name in UsbLink64.dll or UsbLink.dll. Which
        /// variant of a pair runs is chosen by the caller.
        /// </summary>
        internal override short Link64_Init(byte port, byte node, TokenObtainedDel token, UpCallDel upCall) { return UsbLink64.WatbusLink_Init(port, node, token, upCall); }
        internal override short Link32_Init(byte port, byte node, TokenObtainedDel token, UpCallDel upCall) { return UsbLink32.WatbusLink_Init(port, node, token, upCall); }
        internal override short Link64_SendFrame(byte destination, IntPtr adu, ushort size, byte expectingReply) { return UsbLink64.WatbusLink_SendFrame(destination, adu, size, expectingReply); }
        internal override short Link32_SendFrame(byte destination, IntPtr adu, ushort size, byte expectingReply) { return UsbLink32.WatbusLink_SendFrame(destination, adu, size, expectingReply); }
        internal override short Link64_UnInit() { return UsbLink64.WatbusLink_UnInit(); }
        internal override short Link32_UnInit() { return UsbLink32.WatbusLink_UnInit(); }

        #region port finder methods

        /// <summary>
        /// Asks the driver once which ports it can open; each is a location.
        /// </summary>
        public new static void Init()
        {
            // The probes collect into a local list first, so the lock below is held only for the
            // swap and never during the driver calls.
            List<WatbusLocation> found = new List<WatbusLocation>();
            // Probes ports 1 to 16 (maxPort). Port 0 is never probed.
            for (int port = 1; port <= maxPort; port++)
            {
                if (CanOpenPort(port.ToString()))
                {
                    found.Add(new WatbusLocation(InterfaceType.Usb, port.ToString(), "USB" + port, "USB" + port, ""));
                }
            }
            lock (availableDevices)
            {
                // The scan replaces the list rather than merging into it, so a port that no longer
                // opens drops out.
                availableDevices.Clear();
                availableDevices.AddRange(found);
            }
            // Listeners are told only when at least one port was found. The sender is null because
            // the event is static.
            if (found.Count > 0 && AvailableLocationsChanged != null)
            {
                AvailableLocationsChanged(null, EventArgs.Empty);
            }
        }

        public new static int PortScanTimeMs { get; set; }

        internal new static event EventHandler AvailableLocationsChanged;

        internal new static List<WatbusLocation> AvailableLocations
        {
            get
            {
                lock (availableDevices)
                {
                    // Returns a copy taken under the lock, so callers can enumerate it while Init
                    // replaces the contents.
                    return new List<WatbusLocation>(availableDevices);
                }
            }
        }

        internal new static bool CanOpenPort(string port)
        {
            int portNum;
            // Accepts "3" or "USB3", because Replace strips every "USB". Numbers above 255 are
            // refused because the driver takes the port as a byte.
            if (!int.TryParse(port.Replace("USB", ""), out portNum) || portNum > 255)
                return false;
            // IntPtr.Size is 8 only in a 64-bit process, which can load only the 64-bit library.
            // Only an answer of 1 counts as a port that can be opened.
            if (IntPtr.Size == 8)
                return UsbLink64.WatbusLink_CanOpen((byte)portNum) == 1;
            else
                return UsbLink32.WatbusLink_CanOpen((byte)portNum) == 1;
        }

        #endregion port finder methods

        private const int maxPort = 16;
        private static List<WatbusLocation> availableDevices = new List<WatbusLocation>();
        private int myPortNumber;

        /// <summary>
        /// These are the 32-bit driver's exports, so the names and the Cdecl convention must match
        /// them. The delegates passed to Init become native function pointers, so they must stay
        /// referenced for as long as the driver may call them.
        /// </summary>
        private class UsbLink32
        {
            [DllImport("UsbLink.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern short WatbusLink_Init(byte PortName, byte NodeAddress, TokenObtainedDel fnTokenObtained, UpCallDel fnUpcall);

            [DllImport("UsbLink.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern short WatbusLink_SendFrame(byte destination, IntPtr AduFrame, ushort Size, byte ExpectingReply);

            [DllImport("UsbLink.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern short WatbusLink_UnInit();

            [DllImport("UsbLink.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern short WatbusLink_CanOpen(byte PortName);
        }

        /// <summary>
        /// The same exports from the 64-bit library, used in a process where IntPtr.Size is 8.
        /// </summary>
        private class UsbLink64
        {
            [DllImport("UsbLink64.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern short WatbusLink_Init(byte PortName, byte NodeAddress, TokenObtainedDel fnTokenObtained, UpCallDel fnUpcall);

            [DllImport("UsbLink64.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern short WatbusLink_SendFrame(byte destination, IntPtr AduFrame, ushort Size, byte ExpectingReply);

            [DllImport("UsbLink64.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern short WatbusLink_UnInit();

            [DllImport("UsbLink64.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern short WatbusLink_CanOpen(byte PortName);
        }
    }
}
