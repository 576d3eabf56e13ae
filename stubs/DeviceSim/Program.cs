// DeviceSim is a stand-in for a real temperature controller: it answers Watbus request frames
// sent as UDP datagrams to 127.0.0.1, one frame per datagram, with replies computed from its data
// file. Usage: DeviceSim.exe [--port N] [--data PATH] [--address A]; the port falls back to
// DEVICESIM_PORT, then 44820, the data file to DeviceSim.txt beside the exe, and the address to
// 127.0.0.1 (another loopback address, such as 127.0.0.2, stands for a second bus).
using System;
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
            string dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceSim.txt");
            IPAddress address = IPAddress.Loopback;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    portText = args[i + 1];
                }
                else if (args[i] == "--data")
                {
                    dataPath = args[i + 1];
                }
                else if (args[i] == "--address")
                {
                    address = IPAddress.Parse(args[i + 1]);
                }
                else
                {
                    Console.Error.WriteLine("DeviceSim: unknown argument " + args[i]);
                    return 2;
                }
            }
            int port = string.IsNullOrEmpty(portText) ? cDEFAULT_PORT : int.Parse(portText);

            Responder responder = new Responder(DeviceData.Load(dataPath));
            using (UdpClient udp = new UdpClient(new IPEndPoint(address, port)))
            {
                Console.WriteLine("DeviceSim: listening on " + address + ":" + port + ", data " + dataPath);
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
                    byte[] reply = responder.Handle(frame);
                    if (reply != null)
                    {
                        udp.Send(reply, reply.Length, sender);
                    }
                }
            }
        }
    }
}
