// DeviceSim is a stand-in for a real temperature controller: it answers Watbus request frames
// sent as UDP datagrams to 127.0.0.1, one frame per datagram, with replies computed from its data
// file. Usage: DeviceSim.exe [--port N] [--data PATH]... [--address A] [--modbus PATH]; the
// port falls back to DEVICESIM_PORT, then 44820, and the data file to DeviceSim.txt beside the
// exe. The devices of every data file given are on the one bus. The address falls back to
// 127.0.0.1 (another 127.0.0.x stands for another Ethernet device); with --modbus, the bus also
// answers Modbus TCP by that register map (Modbus.cs); Stream.cs streams to UDP subscribers.
// Datagrams from the serial link stand-in carry the bus address before the frame (Bus.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace DeviceSim
{
    public static class Program
    {
        private const int cDEFAULT_PORT = 44820;

        public static int Main(string[] args)
        {
            string portText = Environment.GetEnvironmentVariable("DEVICESIM_PORT");
            List<string> dataPaths = new List<string>();
            string modbusPath = null;
            IPAddress address = IPAddress.Loopback;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    portText = args[i + 1];
                }
                else if (args[i] == "--data")
                {
                    dataPaths.Add(args[i + 1]);
                }
                else if (args[i] == "--address")
                {
                    address = IPAddress.Parse(args[i + 1]);
                }
                else if (args[i] == "--modbus")
                {
                    modbusPath = args[i + 1];
                }
                else
                {
                    Console.Error.WriteLine("DeviceSim: unknown argument " + args[i]);
                    return 2;
                }
            }
            int port = string.IsNullOrEmpty(portText) ? cDEFAULT_PORT : int.Parse(portText);

            if (dataPaths.Count == 0)
            {
                dataPaths.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceSim.txt"));
            }
            Bus bus = new Bus(dataPaths);
            using (UdpClient udp = new UdpClient(new IPEndPoint(address, port)))
            {
                Console.WriteLine("DeviceSim: listening on " + address + ":" + port + ", data " + string.Join(", ", dataPaths));
                bus.StartModbus(address, modbusPath);
                bus.StartStreaming(udp);
                while (true)
                {
                    IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    byte[] frame;
                    try
                    {
                        frame = udp.Receive(ref sender);
                    }
                    catch (SocketException)
                    {
                        continue; // e.g. a previous reply's sender had gone
                    }
                    byte[] reply;
                    lock (bus)
                    {
                        bus.NoteSubscription(frame, sender);
                        reply = bus.Handle(frame);
                    }
                    if (reply != null)
                    {
                        udp.Send(reply, reply.Length, sender);
                    }
                }
            }
        }
    }
}
