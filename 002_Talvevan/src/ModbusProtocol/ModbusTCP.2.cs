/*
 * Talks Modbus over TCP to one slave at SlaveIPAddress, port 502, from a high-priority thread that
 * the constructor starts. OpenPort arms that thread by setting the state. The thread then pings
 * the slave, connects a fresh TcpClient and runs a small state machine: take the next transaction
 * off the inherited TxQueue, build and write its frame, wait up to 300 ms for a reply, parse the
 * reply into the transaction and put the transaction on RxQueue. PostTransBlocking does the same
 * send-and-wait on the caller's thread without the queue, sharing CurrentTrans, LastCharTime,
 * TxBuffer and RxBuffer with the comms thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace ModbusProtocol
{
    public class ModbusTCP : ModbusBase
    {
        /// <summary>
        /// Transaction identifier, written big-endian into the first two bytes of each Read and
        /// Write frame. Every send method increments it, flash frames included, and as a ushort it
        /// wraps from 65535 to 0.
        /// </summary>
        public ushort SequenceID = 1;
        /// <summary>
        /// NONE means no port is open, so the comms thread neither connects nor sends.
        /// READY_TO_SEND takes the next queued transaction, WAIT_FOR_RESPONSE polls the socket for
        /// the reply, and TIMEOUT reports the current transaction as timed out.
        /// </summary>
        private const ushort MODBUS_STATE_NONE = 0;
        private const ushort MODBUS_STATE_READY_TO_SEND = 1;
        private const ushort MODBUS_STATE_WAIT_FOR_RESPONSE = 2;
        private const ushort MODBUS_STATE_TIMEOUT = 3;
        /// <summary>
        /// Longest wait, counted from LastCharTime, before a transaction with no reply is given up.
        /// </summary>
        private const long TimeoutMilliseconds = 300;

        public string SlaveIPAddress;

        TcpClient ModbusSocket;

        ModbusTransaction CurrentTrans;

        private Thread CommsThread;

        /// <summary>
        /// Set on each send and on each received block; both the state machine and
        /// PostTransBlocking measure the timeout from it.
        /// </summary>
        public DateTime LastCharTime;
        private ushort ModbusState;

        public ModbusTCP()
        {
            ModbusSocket = new TcpClient(); // Create instance of TCP Client
            ModbusSocket.ReceiveBufferSize = 2048;
            ModbusSocket.SendBufferSize = 2048;
            ModbusSocket.SendTimeout = 100;

            // Running is the loop flag of the comms thread; once it is cleared, CommsThreadTask
            // ends after its current pass.
            Running = true;

            // Create and run communications thread
            CommsThread = new Thread(new ThreadStart(CommsThreadTask));
            CommsThread.Priority = ThreadPriority.Highest;
            CommsThread.Start();

            Metrics = new MetricsClass();
        }

        /// <summary>
        /// While connected, each pass advances the transaction state machine. Otherwise, once a
        /// port has been opened, it pings the slave with a 500 ms limit and connects on port 502
        /// only when the ping succeeds. A failed ping or connect is swallowed and retried after a
        /// pause, so an unreachable slave leaves queued transactions waiting in TxQueue.
        /// </summary>
        private void CommsThreadTask()
        {
            Ping PingRequest;

            PingRequest = new Ping();

            while (Running)
            {
                if (ModbusSocket.Connected == true)
                {
                    DoModbusTransactions();
                }
                else
                {
                    try
                    {
                        if (ModbusState != MODBUS_STATE_NONE)
                        {
                            PingReply PingResult = PingRequest.Send(SlaveIPAddress, 500);
                            if (PingResult.Status == IPStatus.Success)
                            {
                                // Connect to slave. A client that was connected once cannot connect
                                // again, so a fresh one is made.
                                ModbusSocket.Close();
                                ModbusSocket = new TcpClient();
                                ModbusSocket.ReceiveBufferSize = 2048;
                                ModbusSocket.SendBufferSize = 2048;
                                ModbusSocket.SendTimeout = 100;
                                ModbusSocket.Connect(SlaveIPAddress, 502);
                            }
                        }
                        else
                        {
                            Thread.Sleep(100);
                        }
                    }
                    catch (Exception)
                    {
                        // Socket not available
                        Thread.Sleep(100);
                    }
                }

                // Be a good neighbour
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Makes one step of the state machine per pass of the comms thread loop. A send, its reply
        /// and a timeout report are each handled in a separate pass, and the passes are at least 20
        /// ms apart.
        /// </summary>
        private void DoModbusTransactions()
        {
            Byte[] InBuffer;
            NetworkStream ReadStream;
            int NumBytesRead;
            int Index;
            bool LockTaken = false;
            bool QueueLockTaken = false;
            TimeSpan t;

            switch (ModbusState)
            {
                case MODBUS_STATE_READY_TO_SEND:
                    // Count is read here without the lock; SendNext takes the lock for the
                    // dequeue.
                    if (TxQueue.Count > 0)
                    {
                        // De Queue and send message
                        SendNext();
                        // The state moves to waiting even when the frame could not be written,
                        // because SocketSend drops errors; such a transaction ends as a timeout.
                        ModbusState = MODBUS_STATE_WAIT_FOR_RESPONSE;
                        LastCharTime = DateTime.Now;
                    }
                    break;
                case MODBUS_STATE_WAIT_FOR_RESPONSE:
                    if (ModbusSocket.Connected == true)
                    {
                        ReadStream = ModbusSocket.GetStream();

                        InBuffer = new byte[500];

                        // An exception from reading or parsing leaves the state at waiting, so the
                        // same transaction is later reported through the timeout path.
                        try
                        {
                            if (ReadStream.DataAvailable == true)
                            {
                                // Read all available bytes
                                NumBytesRead = ReadStream.Read(InBuffer, 0, 500);
                                try
                                {
                                    Monitor.Enter(RxBuffer, ref LockTaken);
                                    RxBuffer.Clear();
                                    // Bytes 0 to 5 are the MBAP header (identifier, protocol,
                                    // length) and are dropped. RxBuffer therefore starts at the
                                    // unit id, and ParseResponse finds the function code at index
                                    // 1. Whatever a single Read returned is taken as the whole
                                    // reply.
                                    for (Index = 6; Index < NumBytesRead; Index++)
                                        RxBuffer.Add(InBuffer[Index]);

                                    // Here we will have a complete message
                                    ParseResponse(RxBuffer, CurrentTrans);

                                    try
                                    {
                                        Monitor.Enter(RxQueue, ref QueueLockTaken);
                                        RxQueue.Enqueue(CurrentTrans);
                                    }
                                    finally
                                    {
                                        if (QueueLockTaken) Monitor.Exit(RxQueue);
                                    }

                                    // Wake is signalled only after the enqueue, so anything woken
                                    // by it already finds the transaction on RxQueue.
                                    Wake.Set();
                                    Thread.Sleep(10);
                                    ModbusState = MODBUS_STATE_READY_TO_SEND;

                                }
                                finally
                                {
                                    if (LockTaken) Monitor.Exit(RxBuffer);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Check for incomplete message and Timeout, unless the reply came in above
                    t = DateTime.Now - LastCharTime;
                    // Example: a frame sent at t=0 gets no data, and a pass at t=320 ms finds 320
                    // > 300 and moves to TIMEOUT. The next pass then reports the timeout.
                    if (ModbusState == MODBUS_STATE_WAIT_FOR_RESPONSE && t.TotalMilliseconds > TimeoutMilliseconds)
                    {
                        ModbusState = MODBUS_STATE_TIMEOUT;
                    }
                    break;

                case MODBUS_STATE_TIMEOUT:
                    // Timer timed out - no completely received message
                    LastCharTime = DateTime.Now;
                    Metrics.Timeouts++;

                    Thread.Sleep(50);
                    RxBuffer.Clear();

                    if (CurrentTrans != null)
                    {
                        CurrentTrans.State = "Timeout";
                        // A null Description becomes " Timeout"; otherwise " Timeout" is appended,
                        // and that is the text MessageString returns.
                        CurrentTrans.Description += " " + CurrentTrans.State;

                        // lock takes the same monitor as the Monitor.Enter calls on RxQueue, so
                        // every enqueue path excludes the others.
                        lock (RxQueue) RxQueue.Enqueue(CurrentTrans);
                    }
                    ModbusState = MODBUS_STATE_READY_TO_SEND;
                    break;
            }
        }

        /// <summary>
        /// Sends Trans at once on the caller's thread, bypassing TxQueue and the state machine,
        /// then polls every 10 ms until a reply arrives or 300 ms pass in silence. In either case
        /// the transaction goes onto RxQueue; nothing is returned. The comms thread can run at the
        /// same time and uses the same socket, buffers and CurrentTrans.
        /// </summary>
        public void PostTransBlocking(ModbusTransaction Trans)
        {
            Byte[] InBuffer = new Byte[500];
            NetworkStream ReadStream;
            bool Completed = false;
            bool LockTaken = false;
            bool QueueLockTaken = false;
            int BytesRead = 0;
            int x;
            TimeSpan t;

            DoSend(Trans);
            // DoSend has already set LastCharTime, so the 300 ms count starts at the send.
            CurrentTrans = Trans;
            Thread.Sleep(10);

            try
            {
                // GetStream throws when the socket is not connected; the transaction is then
                // dropped like any other error here, and the caller's thread goes on.
                ReadStream = ModbusSocket.GetStream();
                while (Completed == false)
                {
                    if (ReadStream.DataAvailable == true)
                    {
                        // Read all available bytes
                        BytesRead = ReadStream.Read(InBuffer, 0, 500);
                        LastCharTime = DateTime.Now;
                        try
                        {
                            Monitor.Enter(RxBuffer, ref LockTaken);
                            RxBuffer.Clear();
                            // The 6-byte header is dropped, as in DoModbusTransactions.
                            for (x = 6; x < BytesRead; x++)
                                RxBuffer.Add(InBuffer[x]);

                            // Here we will have a complete message
                            ParseResponse(RxBuffer, CurrentTrans);

                            try
                            {
                                Monitor.Enter(RxQueue, ref QueueLockTaken);
                                RxQueue.Enqueue(CurrentTrans);
                            }
                            finally
                            {
                                if (QueueLockTaken)
                                    Monitor.Exit(RxQueue);
                            }

                            Completed = true;
                        }
                        finally
                        {
                            if (LockTaken)
                                Monitor.Exit(RxBuffer);
                        }
                    }
                    else
                    {
                        t = DateTime.Now - LastCharTime;
                        if (t.TotalMilliseconds > TimeoutMilliseconds)
                        {

                            // This applies the same marking as the TIMEOUT case of the state
                            // machine, but Metrics.Timeouts is not counted here.
                            CurrentTrans.State = "Timeout";
                            CurrentTrans.Description += " " + CurrentTrans.State;

                            LastCharTime = DateTime.Now;
                            lock (RxQueue) RxQueue.Enqueue(CurrentTrans);

                            Completed = true;
                        }
                        else
                        {
                            // Be a good neighbour
                            Thread.Sleep(10);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public override string PortName
        {
            // SlaveIPAddress is null until OpenPort sets it, and this then gives "ModbusTCP ".
            get { return "ModbusTCP " + SlaveIPAddress; }
        }

        /// <summary>
        /// Does not connect. It stores the address and sets READY_TO_SEND, which lets the next pass
        /// of the comms thread ping and connect. Transactions queued before the connection succeeds
        /// stay in TxQueue until then.
        /// </summary>
        public override void OpenPort(string IpAddress)
        {

            try
            {
                SlaveIPAddress = IpAddress;
                ModbusState = MODBUS_STATE_READY_TO_SEND;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The comms thread idles until OpenPort arms it again, then connects a fresh client.
        /// </summary>
        public override void ClosePort()
        {
            ModbusState = MODBUS_STATE_NONE;
            ModbusSocket.Close();
            ModbusSocket = new TcpClient();
        }

        public Boolean IsPortOpen()
        {
            // TcpClient.Connected reflects the socket as of its last operation, so a slave that
            // has gone away can still read as connected until a send or read fails.
            return ModbusSocket.Connected;
        }

        public override int ItemsOnTxQueue()
        {
            return TxQueue.Count;
        }

        /// <summary>
        /// Dequeues under the TxQueue lock, makes the transaction CurrentTrans and sends it. With
        /// an empty queue, CurrentTrans is left unchanged.
        /// </summary>
        private void SendNext()
        {
            bool LockTaken = false;

            if (TxQueue.Count < 1)
                return;

            try
            {
                Monitor.Enter(TxQueue, ref LockTaken);
                CurrentTrans = TxQueue.Dequeue();
            }
            finally
            {
                if (LockTaken)
                    Monitor.Exit(TxQueue);
            }
            DoSend(CurrentTrans);
        }

        /// <summary>
        /// Picks the frame builder by Type. Metrics.Tx and LastCharTime are updated before the
        /// switch, so a Type that matches no case counts as sent, writes nothing and ends as a
        /// timeout.
        /// </summary>
        private void DoSend(ModbusTransaction CurrentTrans)
        {
            if (CurrentTrans == null)
                return;

            Metrics.Tx++;
            LastCharTime = DateTime.Now;

            switch (CurrentTrans.Type)
            {
                case "Read":
                    SendRead(CurrentTrans);
                    break;
                case "Write":
                    SendWrite(CurrentTrans);
                    break;
                case ModbusTransaction.cTYPE_FLASH_ERASE:
                    SendFlashErase(CurrentTrans);
                    break;
                case ModbusTransaction.cTYPE_FLASH_DATA:
                    SendFlashData(CurrentTrans);
                    break;
                case ModbusTransaction.cTYPE_FLASH_STATUS:
                    SendFlashStatus(CurrentTrans);
                    break;
                case ModbusTransaction.cTYPE_FLASH_VERIFY:
                    SendFlashVerify(CurrentTrans);
                    break;
                case ModbusTransaction.cTYPE_SWITCH_TO_BOOT:
                    SwitchToBoot(CurrentTrans);
                    break;
                case ModbusTransaction.cTYPE_SOFTWARE_RESET:
                    SoftwareReset(CurrentTrans);
                    break;
            }
        }

        /// <summary>
        /// Builds a read-holding-registers request: an MBAP header of identifier, protocol 0 and
        /// length 6 (unit id, function code, two start bytes, two count bytes), then the request
        /// itself, all big-endian. Example: SequenceID 1, Address 1, StartRegister 16 and
        /// NumberOfRegisters 2 give 00 01 00 00 00 06, then 01, the function code, 00 10 00 02.
        /// </summary>
        private void SendRead(ModbusTransaction Trans)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            UInt16 MessageLength = (6);

            TxBuffer.Add((byte)((SequenceID >> 8) & 0xff));
            TxBuffer.Add((byte)((SequenceID & 0xff)));
            TxBuffer.Add((byte)((0)));
            TxBuffer.Add((byte)((0)));
            TxBuffer.Add((byte)((MessageLength >> 8) & 0xff));
            TxBuffer.Add((byte)((MessageLength & 0xff)));

            TxBuffer.Add((Trans.Address));
            TxBuffer.Add((byte)ModbusCodes.READ_HOLDING_REGISTERS);
            TxBuffer.Add((byte)((Trans.StartRegister >> 8) & 0xff));
            TxBuffer.Add((byte)((Trans.StartRegister & 0xff)));
            TxBuffer.Add((byte)((Trans.NumberOfRegisters >> 8) & 0xff));
            TxBuffer.Add((byte)((Trans.NumberOfRegisters & 0xff)));

            SequenceID++;
            try
            {
                SocketSend(TxBuffer.ToArray());
            }
            catch
            {
                // Error sending
            }
        }

        /// <summary>
        /// Length 7 covers the unit id, function code, start (2), count (2) and byte-count byte,
        /// plus two bytes per data word, so 3 words give 13. The byte-count byte is taken from
        /// NumberOfRegisters while the data comes from WriteData, so the two are expected to agree.
        /// The (byte) cast keeps only the low 8 bits: 130 registers give 260, which is sent as 4.
        /// </summary>
        private void SendWrite(ModbusTransaction Trans)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            int Location;
            UInt16 MessageLength = (UInt16)(7 + Trans.WriteData.Count * 2);

            TxBuffer.Add((byte)((SequenceID >> 8) & 0xff));
            TxBuffer.Add((byte)((SequenceID & 0xff)));
            TxBuffer.Add((byte)((0)));
            TxBuffer.Add((byte)((0)));
            TxBuffer.Add((byte)((MessageLength >> 8) & 0xff));
            TxBuffer.Add((byte)((MessageLength & 0xff)));

            TxBuffer.Add((Trans.Address));
            TxBuffer.Add((byte)ModbusCodes.WRITE_MULTIPLE_REGISTERS);
            TxBuffer.Add((byte)((Trans.StartRegister >> 8) & 0xff));
            TxBuffer.Add((byte)((Trans.StartRegister & 0xff)));
            TxBuffer.Add((byte)((Trans.NumberOfRegisters >> 8) & 0xff));
            TxBuffer.Add((byte)((Trans.NumberOfRegisters & 0xff)));

            TxBuffer.Add((byte)(Trans.NumberOfRegisters * 2));

            SequenceID++;

            for (Location = 0; Location < Trans.WriteData.Count; Location++)
            {
                // Each word goes out low byte first, so 0x1234 is sent as 34 12; the header and
                // register fields above are big-endian.
                TxBuffer.Add((byte)((Trans.WriteData[Location]) & 0xff));
                TxBuffer.Add((byte)((Trans.WriteData[Location] >> 8) & 0xff));
            }
            try
            {
                SocketSend(TxBuffer.ToArray());
            }
            catch
            {
                // Error sending
            }
        }

        /// <summary>
        /// Flash frames carry no MBAP header, only the unit id, the function code and here the
        /// application set byte. Their replies are read like any other, with the first 6 bytes
        /// dropped.
        /// </summary>
        private void SendFlashErase(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)ModbusCodes.FLASH_ERASE);
            TxBuffer.Add((byte)Transaction.ApplicationSet);

            SequenceID++;
            try
            {
                SocketSend(TxBuffer.ToArray());
            }
            catch
            {
                // Error sending
            }
        }

        /// <summary>
        /// The frame is the unit id and function code, then FlashAddress and the data length as
        /// converted by NativeToBigEndian, then the data bytes. The length is FlashDataSizeBytes.
        /// </summary>
        private void SendFlashData(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((Byte)ModbusCodes.FLASH_DATA);
            Byte[] addr = Talvevan.Utility.ByteOrder.NativeToBigEndian(Transaction.FlashAddress);
            TxBuffer.AddRange(addr);
            Byte[] size = Talvevan.Utility.ByteOrder.NativeToBigEndian(Transaction.FlashDataSizeBytes);
            TxBuffer.AddRange(size);
            TxBuffer.AddRange(Transaction.FlashData);

            SequenceID++;
            try
            {
                SocketSend(TxBuffer.ToArray());
            }
            catch
            {
                // Error sending
            }
        }

        private void SendFlashStatus(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)ModbusCodes.FLASH_STATUS);

            SequenceID++;
            // No try block is needed around this call, since SocketSend already swallows write
            // errors.
            SocketSend(TxBuffer.ToArray());
        }

        private void SendFlashVerify(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)ModbusCodes.FLASH_VERIFY);
            TxBuffer.Add((byte)Transaction.ApplicationSet);

            SequenceID++;
            SocketSend(TxBuffer.ToArray());
        }

        private void SwitchToBoot(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)ModbusCodes.SWITCH_TO_BOOT);

            SequenceID++;
            SocketSend(TxBuffer.ToArray());
        }

        private void SoftwareReset(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)ModbusCodes.SOFTWARE_RESET);

            SequenceID++;
            SocketSend(TxBuffer.ToArray());
        }

        private void SocketSend(byte[] Buffer)
        {
            // When the socket is down, or drops during the write, nothing is sent and no error is
            // raised; the transaction then times out.
            if (ModbusSocket.Connected == true)
            {
                try
                {
                    var stream = ModbusSocket.GetStream();
                    stream.Write(Buffer, 0, Buffer.Length);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Fills CurrentTrans from a reply whose header is already removed: index 0 is the unit id,
        /// 1 the function code. For a register read, index 2 is the byte count and each register is
        /// two big-endian bytes from index 3. For example, byte count 4 with bytes 00 0A 01 00 adds
        /// 10 and 256 to ReadData and the four bytes to RxBinary. Both lists are appended to, never
        /// cleared here.
        /// </summary>
        private void ParseResponse(List<byte> Buffer, ModbusTransaction CurrentTrans)
        {
            int NumDatabytes, i;
            UInt16 value;

            Metrics.Rx++;
            ModbusCodes ReceivedModbusCode;

            ReceivedModbusCode = (ModbusCodes)Buffer[1];
            switch (ReceivedModbusCode)
            {
                case ModbusCodes.READ_HOLDING_REGISTERS:
                    // An odd byte count loses its last byte: 5 gives 2 registers.
                    NumDatabytes = Buffer[2] / 2;
                    for (i = 0; i < NumDatabytes; i++)
                    {
                        value = (UInt16)((Buffer[3 + i * 2] * 256) + Buffer[4 + i * 2]);
                        CurrentTrans.ReadData.Add(value);
                        CurrentTrans.RxBinary.Add(Buffer[3 + i * 2]);
                        CurrentTrans.RxBinary.Add(Buffer[4 + i * 2]);
                    }
                    break;

                case ModbusCodes.WRITE_MULTIPLE_REGISTERS:
                    break;

                case ModbusCodes.FLASH_ERASE:
                case ModbusCodes.FLASH_DATA:
                case ModbusCodes.FLASH_STATUS:
                case ModbusCodes.FLASH_VERIFY:
                case ModbusCodes.SWITCH_TO_BOOT:
                case ModbusCodes.SOFTWARE_RESET:
                    // Flash replies are copied whole, unit id and function code included.
                    CurrentTrans.RxBinary.AddRange(Buffer);
                    break;
            }
            // State becomes "ReadOk" for every function code, listed or not, writes included, and
            // "Exception" for an exception reply, whose function code has its top bit set.
            CurrentTrans.State = ((byte)ReceivedModbusCode & 0x80) == 0 ? "ReadOk" : "Exception";
            // Both callers hold the RxBuffer lock while this runs.
            RxBuffer.Clear();
        }
    }

}
