using System;

namespace Talvevan.EZZone.Watbus.Connection
{
	/// <summary>
	/// Delegate for handling a device being added to or removed from the bus
	/// </summary>
	/// <param name="deviceAdded">True if a device was added, false if removed</param>
	public delegate void DeviceChanged(bool deviceAdded);

	/// <summary>
	/// Delegate for handling a datagram (command packet) from the bus
	/// </summary>
	/// <param name="deviceType">Device type the data came from, always from zone controller</param>
	/// <param name="sourceZone">Source zone on the DL network, zero means it came from Serial bus, use 255 to reply</param>
	/// <param name="frameType">Frame type to access or zero for all</param>
	/// <param name="packetLength">Length of packet bytes which may include PADS</param>
	/// <param name="packet">Packet of bytes</param>
  public delegate void ReceivedPacket(DeviceType deviceType, Int32 sourceZone, WatbusLinkFrameType frameType, Int32 packetLength, byte[] packet, uint transactionId);

  /// <summary>
  /// The frame type is controlled via flags in the watbus packet
  /// </summary>
  public enum WatbusLinkFrameType
  {
		/// <summary>This is used to make sure a device is legally on the bus</summary>
		PingingDevice,
		/// <summary>Normal request-response packet, destination address becomes source address, source becomes destination. Batons are sent on DL.</summary>
		RequestExpectingReply,
		/// <summary>Sent to a zone controller, it'll reply but the remote device will not (only for zone devices). DL has no baton.</summary>
		RequestNotExpectingReply,
		/// <summary>Device reply normal frame. In a zone, the destination address of the reply will come from the source device and not the original source. DL doesn't use batons.</summary>
		Reply,
		/// <summary>Used usually in RS-232 mode and the device discovery. Each device in a bitmask will send a reply but only the master will receive replies.</summary>
		Broadcast,
		/// <summary>Device forwards a DL error indicating a packet came from a device and eventually timed out which is indicated by nine NAK's and one ACK on the dl.</summary>
		ReplyTimeout,
		/// <summary>Device sends a null response if it doesn't need to reply yet or is busy and won't send any information; on DL, each device is rotated so the major receives and responds first</summary>
		DelayedResponse,
		/// <summary>This is a level 2 that is addressed to 0xDEF which turns into a general call to change the zone from 0 (independent mode unchangeable address) to a zone address.</summary>
		ChangeAddressRequest
  }

	/// <summary>
	/// Handles low level access to the bus
	/// </summary>
	/// <remarks>
	/// This should run in a thread.
	/// </remarks>
	public interface IWatbusLink
	{
	  /// <summary>
	  /// Is the link open and able to send or receive
	  /// </summary>
	  bool IsOpen { get; }

		/// <summary>
		/// Register a function to call when a datagram is received from the device
		/// </summary>
		/// <param name="receivedPacketMethod">Method to call when data is received.</param>
		void RegisterReceivedPacketMethod(ReceivedPacket receivedPacketMethod);

		/// <summary>
		/// Register a function to call when devices are changed
		/// </summary>
		/// <param name="deviceChangedMethod">Method to call when device is added or removed from the zone controller's network</param>
		void RegisterDeviceChangedMethod(DeviceChanged deviceChangedMethod);

		/// <summary>
		/// This function resets the bus. After this the bus is open.
		/// </summary>
		/// <remarks>
		/// Since the implementor of the bus link has no idea how the device is connected, it must handle resetting (opening)
		/// internally for the subtype. If there are errors, they should throw the proper watbus exceptions.
		/// </remarks>
		void Reset();


		/// <summary>
		/// This function clears out any async packets going through the bus for the given destination. Specify zero for destination
		/// to clear all packets going through. This is used during the discovery process to make sure there isn't anything accidental
		/// in the way that isn't supposed to be sent. This might not be supported by Green Bus through WatView - if this is the case,
		/// ignore this function.
		/// </summary>
		/// <param name="destination">Zero means kill everything, otherwise specify the destination.</param>
		/// <remarks>
		/// If the destination address is zero, the communications are reset. A reset packet is sent to the
		/// device VIA the WatBus socket, clearing the Channel 1 transmit buffer of any characters, in the
		/// device.
		/// 
		/// If the destination address is non-zero, the communications is queried and any requests from the
		/// destination device are read and discarded.
		/// 
		/// This clears out the RS485 bus without having to close and reopen it. This is sent to clear out
		/// a slow responding packet on the main watbus port so that when we open the socket we
		/// don't pick the data up by mistake.
		/// </remarks>
		void Flush(Int32 destination);

		/// <summary>
		/// Close the bus while optionally flushing the queue
		/// </summary>
		void Close(bool flush);

		/// <summary>
		/// Sends a data packet to the bus.
		/// </summary>
		/// <param name="deviceType">Device type</param>
		/// <param name="zone">Zone the device is at</param>
		/// <param name="frameType">Is only for ODD/EVEN, DL, broadcast, etc.</param>
		/// <param name="packet">To be sent</param>
		void SendPacket(DeviceType deviceType, Int32 zone, WatbusLinkFrameType frameType, byte[] packet, uint transactionId);

		/// <summary>
		/// Determines if the device will be sending things or not. Used in discovery.
		/// </summary>
		/// <returns>False if sending is enabled</returns>
		bool PauseSending { get; set; }

		/// <summary>
		/// This is called when the received packet buffer is empty and
		/// the data switch is still true (meaning data was set). This is used
		/// for MFCMD since this is suppressed by green bus right now.
		/// </summary>
		event EventHandler ReceivedBufferEmptyWhilePaused;

		/// <summary>
		/// Gets which type of bus is being used such as Serial, Talvevan DL or Automation Direct DL
		/// </summary>
		InterfaceType BusInterfaceType { get; }

		/// <summary>
		/// This is a string describing the location of a bus such as the COM port number or Ethernet address info.
		/// </summary>
		String BusLocation { get; }	// url or COM port number

		/// <summary>
		/// Gets the number of packets waiting to be sent
		/// </summary>
		[Obsolete("Use SendQueueSize property instead", false)]
		Int32 QueueSize
		{
			// The same count as SendQueueSize. It is kept for older callers, and the Obsolete
			// attribute is a warning only, not an error.
			get;
		}

		/// <summary>
		/// Gets the number of packets waiting to be sent
		/// </summary>
		Int32 SendQueueSize
		{
			// Number of packets still queued to go out. With TypicalTimePerQueueItem it gives an
			// estimate of how long the queue takes to drain.
			get;
		}

		/// <summary>
		/// Gets the number of packets waiting to be received
		/// </summary>
		Int32 ReceiveQueueSize {
			// Number of packets received but not yet handed to the ReceivedPacket method.
			get;
		}

		/// <summary>
		/// Gets the number of packets that have been sent using this object
		/// </summary>
		/// <remarks>
		/// Used for diagnostic purposes to calculate throughput
		/// </remarks>
		Int64 TotalSentItems
		{
			// A 64-bit running count. Throughput is the difference between two readings divided by
			// the time between them.
			get;
		}
		/// <summary>
		/// Gets the number of packets that have been successfully received
		/// </summary>
		/// <remarks>
		/// Used for diagnostic purposes to calculate throughput
		/// </remarks>
		Int64 TotalReceivedItems
		{
			// Counts only successful receives. Failures are counted separately below.
			get;
		}

		/// <summary>
		/// Gets the number of packets that failed to be received
		/// </summary>
		/// <remarks>
		/// Used for diagnostic purposes to calculate throughput
		/// </remarks>
		Int64 TotalFailedReceivedItems
		{
			// Failure rate is this count divided by the sum of this count and TotalReceivedItems.
			// For example, 5 failed and 95 received gives 5%.
			get;
		}

		/// <summary>
		/// Gets the typical time to send a packet including response (i.e. 250 ms for serial bus, 50 or 75 for DL bus)
		/// </summary>
		/// <remarks>
		/// Used to calculate how long to wait before timing out
		/// </remarks>
		TimeSpan TypicalTimePerQueueItem
		{
			// Time per queue item for one round trip including the reply. Timeouts follow from it:
			// 4 queued items at 250 ms gives about 1 second before the last one replies.
			get;
		}
	}
}
