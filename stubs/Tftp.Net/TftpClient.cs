// Stand-in for the TFTP client library that 002's Tftp pages call: a small RFC 1350 read
// client. Download asks the server for a file (RRQ), acknowledges each 512-byte DATA block and
// ends at the first shorter block; an ERROR packet from the server ends it in OnError. The
// server port is TFTP_PORT from the environment, else 69.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Tftp.Net.Trace;

namespace Tftp.Net
{
    /// <summary>
    /// Simulates a TFTP read client. Download returns a TftpReadTransfer, whose Start runs the
    /// request, block and acknowledgement exchange on a background thread and reports through
    /// OnProgress, OnFinished or OnError. Unlike the library's TftpClient, this stub has no Upload
    /// and only the host-name constructor. It can also take its port from TFTP_PORT, which the
    /// library does not read: there, a host name alone always means port 69.
    /// </summary>
    public class TftpClient
    {
        private const int cDEFAULT_PORT = 69;
        private readonly string host;

        public TftpClient(string host)
        {
            this.host = host;
        }

        /// <summary>
        /// A transfer that reads filename from the server once it is started.
        /// </summary>
        public ITftpTransfer Download(string filename)
        {
            string portText = Environment.GetEnvironmentVariable("TFTP_PORT");
            int port = string.IsNullOrEmpty(portText) ? cDEFAULT_PORT : int.Parse(portText);
            return new TftpReadTransfer(host, port, filename);
        }
    }

    class TftpReadTransfer : ITftpTransfer
    {
        private const ushort cOP_RRQ = 1;
        private const ushort cOP_DATA = 3;
        private const ushort cOP_ACK = 4;
        private const ushort cOP_ERROR = 5;
        private const int cBLOCK_SIZE = 512;
        private const int cRETRIES = 5;
        private static readonly TimeSpan RetryTimeout = TimeSpan.FromSeconds(1);

        private readonly string host;
        private readonly int port;
        private readonly string filename;
        private UdpClient udp;
        private IPEndPoint remote;
        private volatile bool cancelled;

        public event TftpProgressHandler OnProgress;
        public event TftpEventHandler OnFinished;
        public event TftpErrorHandler OnError;

        public TftpTransferMode TransferMode { get; set; }

        public TftpReadTransfer(string host, int port, string filename)
        {
            this.host = host;
            this.port = port;
            this.filename = filename;
            TransferMode = TftpTransferMode.octet;
        }

        public void Start(Stream data)
        {
            Thread worker = new Thread(() => Run(data));
            worker.Name = "TftpReadTransfer";
            worker.IsBackground = true;
            worker.Start();
        }

        public void Cancel(TftpErrorPacket reason)
        {
            cancelled = true;
            TftpTrace.Trace("Cancelled: " + reason, this);
            try
            {
                if (remote != null)
                {
                    byte[] packet = Packet(cOP_ERROR, reason.ErrorCode, Encoding.ASCII.GetBytes(reason.ErrorMessage + "\0"));
                    udp.Send(packet, packet.Length, remote);
                }
                udp.Close();
            }
            catch (Exception)
            {
                // the socket was already closed
            }
        }

        public override string ToString()
        {
            return "Download " + filename + " from " + host;
        }

        /// <summary>
        /// The last packet sent goes again when nothing comes within the retry timeout; after
        /// cRETRIES such sends the transfer ends with a TimeoutError.
        /// </summary>
        private void Run(Stream data)
        {
            try
            {
                IPAddress address = Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork);
                udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
                udp.Client.ReceiveTimeout = (int)RetryTimeout.TotalMilliseconds;
                IPEndPoint server = new IPEndPoint(address, port);
                byte[] last = Request();
                udp.Send(last, last.Length, server);
                TftpTrace.Trace("Sent RRQ", this);

                ushort expected = 1;
                int transferred = 0;
                int tries = 0;
                while (!cancelled)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] reply;
                    try
                    {
                        // Mono restarts a receive that a signal (its garbage collector's, in a busy
                        // program) interrupts, with the whole ReceiveTimeout again: Poll keeps time
                        if (!udp.Client.Poll((int)RetryTimeout.TotalMilliseconds * 1000, SelectMode.SelectRead))
                            throw new SocketException((int)SocketError.TimedOut);
                        reply = udp.Receive(ref from);
                    }
                    catch (SocketException)
                    {
                        if (cancelled) return;
                        if (++tries >= cRETRIES)
                        {
                            Fail(new TimeoutError(RetryTimeout, cRETRIES));
                            return;
                        }
                        udp.Send(last, last.Length, remote ?? server);
                        continue;
                    }
                    // the server answers from a port of its own (its transfer id)
                    if (remote == null) remote = from;
                    if (!from.Equals(remote) || reply.Length < 4) continue;

                    ushort opcode = Word(reply, 0);
                    ushort block = Word(reply, 2);
                    if (opcode == cOP_ERROR)
                    {
                        string message = Encoding.ASCII.GetString(reply, 4, reply.Length - 4).TrimEnd('\0');
                        Fail(new TftpErrorPacket(block, message));
                        return;
                    }
                    if (opcode != cOP_DATA) continue;
                    if (block == expected)
                    {
                        data.Write(reply, 4, reply.Length - 4);
                        transferred += reply.Length - 4;
                        expected++;
                        tries = 0;
                        if (OnProgress != null) OnProgress(this, new TftpTransferProgress(transferred, 0));
                    }
                    // a block seen before is acknowledged again: our ACK was lost
                    last = Packet(cOP_ACK, block, new byte[0]);
                    udp.Send(last, last.Length, remote);
                    if (block == (ushort)(expected - 1) && reply.Length - 4 < cBLOCK_SIZE)
                    {
                        data.Flush();
                        udp.Close();
                        TftpTrace.Trace("Finished, " + transferred + " bytes", this);
                        if (OnFinished != null) OnFinished(this);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!cancelled) Fail(new NetworkError(ex));
            }
        }

        private void Fail(TftpTransferError error)
        {
            if (udp != null) udp.Close();
            TftpTrace.Trace("Error: " + error, this);
            if (OnError != null) OnError(this, error);
        }

        private byte[] Request()
        {
            byte[] names = Encoding.ASCII.GetBytes(filename + "\0" + TransferMode + "\0");
            byte[] packet = new byte[2 + names.Length];
            packet[1] = (byte)cOP_RRQ;
            names.CopyTo(packet, 2);
            return packet;
        }

        private static byte[] Packet(ushort opcode, ushort number, byte[] rest)
        {
            byte[] packet = new byte[4 + rest.Length];
            packet[0] = (byte)(opcode >> 8);
            packet[1] = (byte)opcode;
            packet[2] = (byte)(number >> 8);
            packet[3] = (byte)number;
            rest.CopyTo(packet, 4);
            return packet;
        }

        private static ushort Word(byte[] packet, int offset)
        {
            return (ushort)((packet[offset] << 8) | packet[offset + 1]);
        }
    }
}
