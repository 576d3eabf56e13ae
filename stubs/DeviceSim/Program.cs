// DeviceSim is a stand-in for a real temperature controller: it answers Watbus request frames
// sent as UDP datagrams to 127.0.0.1, one frame per datagram, with replies computed from its data
// file, one controller per zone the file holds (zone N on port + N - 1). Usage: DeviceSim.exe
// [--port N] [--data PATH]; the port falls back to DEVICESIM_PORT, then 44820, and the data file
// to DeviceSim.txt beside the exe.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceSim
{
    public static class Program
    {
        private const int cDEFAULT_PORT = 44820;

        public static int Main(string[] args)
        {
            string portText = Environment.GetEnvironmentVariable("DEVICESIM_PORT");
            string dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceSim.txt");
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
                else
                {
                    Console.Error.WriteLine("DeviceSim: unknown argument " + args[i]);
                    return 2;
                }
            }
            int port = string.IsNullOrEmpty(portText) ? cDEFAULT_PORT : int.Parse(portText);

            // one controller per zone of the data file: zone N answers on port + N - 1
            foreach (int zone in DeviceData.Zones(dataPath))
            {
                if (zone == 1)
                {
                    continue;
                }
                Responder zoneResponder = new Responder(DeviceData.Load(dataPath, zone));
                UdpClient zoneUdp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port + zone - 1));
                Thread zoneThread = new Thread(() => Serve(zoneUdp, zoneResponder));
                zoneThread.IsBackground = true;
                zoneThread.Start();
            }
            Responder responder = new Responder(DeviceData.Load(dataPath));
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)))
            {
                Console.WriteLine("DeviceSim: listening on 127.0.0.1:" + port + ", data " + dataPath);
                Serve(udp, responder);
            }
            return 0;
        }

        private static void Serve(UdpClient udp, Responder responder)
        {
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
