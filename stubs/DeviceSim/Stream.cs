// DeviceSim is a stand-in for a real temperature controller. This file is its UDP streaming
// service, for the Dashboard's UDP client: a subscribe frame (function 0x02, sub-function 0x00)
// makes the first device of the bus send that client, every cSTREAM_PERIOD_MS, one datagram of
// service 0x04 with the points its data file's stream lines name; the unsubscribe frame (0x03
// alone) stops it. Datagram: IO id 1, 0x04, a 32-bit session id and a 16-bit point count (both
// low byte first), then class, instance, member and the value as the Watbus replies encode it,
// per point.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceSim
{
    public partial class Bus
    {
        private const int cSTREAM_PERIOD_MS = 200;

        // subscriber -> session id
        private Dictionary<IPEndPoint, uint> subscribers = new Dictionary<IPEndPoint, uint>();
        private uint lastSession;

        /// <summary>
        /// Notes a subscribe or unsubscribe frame (plain, so for the first device) from the sender.
        /// </summary>
        public void NoteSubscription(byte[] datagram, IPEndPoint sender)
        {
            if (datagram.Length >= 3 && datagram[0] == 1 && datagram[1] == 0x02 && datagram[2] == 0x00)
            {
                subscribers[sender] = ++lastSession;
            }
            else if (datagram.Length == 2 && datagram[1] == 0x03)
            {
                subscribers.Remove(sender);
            }
        }

        /// <summary>
        /// Sends the stream datagrams to the subscribers, on a thread of its own.
        /// </summary>
        public void StartStreaming(UdpClient udp)
        {
            Thread streaming = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(cSTREAM_PERIOD_MS);
                    List<Tuple<IPEndPoint, byte[]>> datagrams = new List<Tuple<IPEndPoint, byte[]>>();
                    lock (this)
                    {
                        if (subscribers.Count == 0 || DateTime.Now < silentUntil[0])
                        {
                            continue;
                        }
                        List<byte> points = new List<byte>();
                        int count = responders[0].EncodeStreamPoints(points);
                        foreach (KeyValuePair<IPEndPoint, uint> subscriber in subscribers)
                        {
                            List<byte> datagram = new List<byte> { 1, 0x04 };
                            datagram.AddRange(BitConverter.GetBytes(subscriber.Value).Take(4));
                            datagram.Add((byte)count);
                            datagram.Add((byte)(count >> 8));
                            datagram.AddRange(points);
                            datagrams.Add(Tuple.Create(subscriber.Key, datagram.ToArray()));
                        }
                    }
                    foreach (Tuple<IPEndPoint, byte[]> datagram in datagrams)
                    {
                        try
                        {
                            udp.Send(datagram.Item2, datagram.Item2.Length, datagram.Item1);
                        }
                        catch (SocketException)
                        {
                        }
                    }
                }
            });
            streaming.IsBackground = true;
            streaming.Start();
        }
    }

    public partial class Responder
    {
        /// <summary>
        /// Adds class, instance, member and value of every instance of each streamed member;
        /// returns the number of points.
        /// </summary>
        public int EncodeStreamPoints(List<byte> output)
        {
            int count = 0;
            foreach (Tuple<int, List<long>> stream in data.Streams)
            {
                SimClass simClass = data.GetClass(stream.Item1);
                for (int instance = 1; instance <= simClass.Instances; instance++)
                {
                    foreach (long memberId in stream.Item2.Where(m => simClass.Members.ContainsKey((int)m)))
                    {
                        Member member = simClass.Members[(int)memberId];
                        output.AddRange(new byte[] { (byte)simClass.ClassId, (byte)instance, (byte)memberId });
                        Encode(output, member.Representation, member.Values[instance - 1]);
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
