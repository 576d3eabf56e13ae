using System;

namespace Talvevan.EZZone.Watbus.Connection
{
	/// <summary>
	/// Internal data structure for a Packet
	/// </summary>
	internal class ReceivePacketInfo
	{
		internal byte sourceAddress;
		internal WatbusLinkFrameType frameType;
		internal int packetLength;
		internal byte[] packet;
		internal UInt32 packetId;

		public ReceivePacketInfo()
		{
			// Every packet has a fixed 512-byte buffer; packetLength gives how many bytes are
			// valid.
			packet = new byte[512];
		}
	}
}
