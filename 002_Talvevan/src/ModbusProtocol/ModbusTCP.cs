/*
 * Talks Modbus TCP to one slave on port 502 from a dedicated highest-priority thread that runs a
 * small state machine. OpenPort stores the address and arms the machine. While it is armed and the
 * socket is down, the thread pings the slave and then connects a fresh TcpClient. While connected,
 * the ready state dequeues one transaction from TxQueue, builds and writes its frame, and then
 * polls for a reply. The parsed transaction, or one marked "Timeout", goes onto RxQueue.
 * PostTransBlocking sends a transaction directly and polls on the caller's thread instead, sharing
 * CurrentTrans, RxBuffer and LastCharTime with the comms thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace ModbusProtocol
{
    public class ModbusTCP : ModbusBase
    {
        /// <summary>
        /// States of the comms thread. NONE idles without reconnecting. READY_TO_SEND takes the
        /// next queued request. WAIT_FOR_RESPONSE polls the socket. TIMEOUT reports the pending
        /// request as failed and returns to READY_TO_SEND.
        /// </summary>
        private const ushort MODBUS_STATE_NONE = 0;
        private const ushort MODBUS_STATE_READY_TO_SEND = 1;
        private const ushort MODBUS_STATE_WAIT_FOR_RESPONSE = 2;
        private const ushort MODBUS_STATE_TIMEOUT = 3;
        /// <summary>
        /// Reply wait limit, used by both the queued path and the blocking path.
        /// </summary>
        private const long TimeoutMilliseconds = 300;

        public string SlaveIPAddress;
        private TcpClient ModbusSocket;
        private ModbusTransaction CurrentTrans;
        private Thread CommsThread;
        /// <summary>
        /// Stamped by DoSend and again after a reply or timeout is handled; the reply timeout is
        /// measured from it.
        /// </summary>
        public DateTime LastCharTime;
        /// <summary>
        /// Starts at NONE through the zero default, so the thread does not try to connect until
        /// OpenPort sets READY_TO_SEND.
        /// </summary>
        private ushort ModbusState;
        /// <summary>
        /// Transaction identifier written into each MBAP header. It is advanced after every frame
        /// is built, the header-less flash frames included, and wraps from 65535 to 0.
        /// </summary>
        public ushort SequenceID = 1;

        /// <summary>
        /// ModbusTCP constructor
        /// </summary>
        public ModbusTCP()
        {
            // setup the connection and register the char rx event handler
            ModbusSocket = new TcpClient();
            // These are the same settings the reconnect path in CommsThreadTask applies to its new
            // client, so the two places must be kept in step.
            ModbusSocket.ReceiveBufferSize = 2048;
            ModbusSocket.SendBufferSize = 2048;
            ModbusSocket.SendTimeout = 100;

            // podnimaem flag v true  pered zapuskom svoego potoka
            Running = true;
            CommsThread = new Thread(CommsThreadTask);
            // The thread loops until Running is cleared and sleeps 20 ms at the end of every pass.
            CommsThread.Priority = ThreadPriority.Highest;
            CommsThread.Start();

            Metrics = new MetricsClass();

        }


        /// <summary>
        /// Comms thread start point
        /// </summary>
        private void CommsThreadTask()
        {
            // One Ping object is reused for every reconnect attempt.
            Ping ping = new Ping();

            while (Running)
            {
                if (ModbusSocket.Connected)
                {
                    try
                    {
                        DoModbusTransactions();
                    }
                    catch (System.IO.IOException)
                    {
                        // The request already taken off TxQueue is reported through the timeout path.
                        ModbusState = MODBUS_STATE_TIMEOUT;
                    }
                }
                else
                {
                    try
                    {
                        // Reconnects only after OpenPort has armed the state; after ClosePort the
                        // loop just sleeps.
                        if (ModbusState != MODBUS_STATE_NONE)
                        {
                            // try to connect
                            PingReply reply = ping.Send(SlaveIPAddress, 500);
                            // The slave must answer a ping within 500 ms before a TCP connect is
                            // tried; otherwise the loop goes round again after its 20 ms sleep.
                            if (reply.Status == IPStatus.Success)
                            {
                                // A TcpClient cannot be connected again once closed or failed, so
                                // the old one is closed and a new one built with the same buffer
                                // and send timeout settings.
                                ModbusSocket.Close();
                                ModbusSocket = new TcpClient();
                                ModbusSocket.ReceiveBufferSize = 2048;
                                ModbusSocket.SendBufferSize = 2048;
                                ModbusSocket.SendTimeout = 100;
                                // Connect blocks. An exception here, such as a refused connection,
                                // is caught below, and the thread sleeps 100 ms before the next
                                // try.
                                ModbusSocket.Connect(SlaveIPAddress, 502);
                            }
                        }
                        else
                        {
                            Thread.Sleep(100);
                        }
                    }
                    catch (Exception Ex)
                    {
                        Thread.Sleep(100);
                    }
                }
                Thread.Sleep(20);
            }
        }


        /// <summary>
        /// Runs one step of the state machine per call. CommsThreadTask calls it on every pass
        /// while connected, so a request takes at least two passes: one to send it and one or more
        /// to collect the reply or time out.
        /// </summary>
        private void DoModbusTransactions()
        {
            TimeSpan TransactionElapsedTime;

            switch (ModbusState)
            {
                case MODBUS_STATE_READY_TO_SEND:

                    // With an empty queue the state stays READY_TO_SEND and the thread simply
                    // polls again on its next pass.
                    if (TxQueue.Count > 0)
                    {
                        SendNext();
                        ModbusState = MODBUS_STATE_WAIT_FOR_RESPONSE;
                        // Restarts the timeout clock after the frame has been written.
                        LastCharTime = DateTime.Now;
                    }

                    break;
                case MODBUS_STATE_WAIT_FOR_RESPONSE:

                    // wait for response or timeout
                    if (ModbusSocket.Connected == true)
                    {
                        byte[] buff;

                        NetworkStream stream = ModbusSocket.GetStream();
                        buff = new byte[500];
                        try
                        {
                            if (stream.DataAvailable)
                            {
                                // A single Read of up to 500 bytes is taken as the whole reply.
                                int BytesReturned = stream.Read(buff, 0, 500);

                                // pass raw data, without the MBAP header, to the receive queue
                                lock (RxBuffer)
                                {
                                    RxBuffer.Clear();
                                    // The first 6 bytes are the MBAP header (transaction id,
                                    // protocol id, length). Copying from index 6 leaves the unit
                                    // id at RxBuffer[0] and the function code at RxBuffer[1],
                                    // which is the layout ParseResponse reads.
                                    for (int i = 6; i < BytesReturned; i++) RxBuffer.Add(buff[i]);
                                    ParseResponse(RxBuffer, CurrentTrans);

                                    lock (RxQueue)
                                    {
                                        RxQueue.Enqueue(CurrentTrans);
                                    }

                                    // Signals the Wake event, then pauses 10 ms before the state
                                    // allows the next request to be sent.
                                    Wake.Set();
                                    Thread.Sleep(10);
                                    ModbusState = MODBUS_STATE_READY_TO_SEND;
                                }
                            }

                        }

                        catch
                        {
                        }

                    }

                    // handle any timeouts, unless the reply came in above
                    TransactionElapsedTime = DateTime.Now - LastCharTime;
                    // This fires only when no reply was handled earlier in this pass, because a
                    // handled reply has already moved the state back to READY_TO_SEND.
                    if (ModbusState == MODBUS_STATE_WAIT_FOR_RESPONSE && TransactionElapsedTime.Milliseconds > TimeoutMilliseconds)
                    {
                        ModbusState = MODBUS_STATE_TIMEOUT;
                    }

                    break;
                case MODBUS_STATE_TIMEOUT:

                    // Restarts the clock so the next request is timed from this point.
                    LastCharTime = DateTime.Now;
                    Metrics.Timeouts++;

                    Thread.Sleep(50);
                    RxBuffer.Clear();

                    // Before any transaction has been sent, CurrentTrans is null and the timeout
                    // only shows in Metrics.Timeouts.
                    if (CurrentTrans != null)
                    {
                        CurrentTrans.State = "Timeout";
                        // Appends the state to Description so MessageString shows the outcome,
                        // e.g. "Read zone 1" becomes "Read zone 1 Timeout".
                        CurrentTrans.Description += " " + CurrentTrans.State;
                        lock (RxQueue)
                        {
                            RxQueue.Enqueue(CurrentTrans);
                        }
                    }
                    ModbusState = MODBUS_STATE_READY_TO_SEND;
                    break;
            }
        }
        /// <summary>
        /// Sends one transaction at once, bypassing TxQueue, and polls every 10 ms on the caller's
        /// thread until a reply is parsed or the timeout passes; either way the transaction goes
        /// onto RxQueue. The socket must be connected, because GetStream runs before the try block
        /// and throws otherwise. It also replaces CurrentTrans, the same field the comms thread
        /// uses.
        /// </summary>
        public void PostTransBlocking(ModbusTransaction Trans)
        {
            byte[] buff = new byte[500];
            NetworkStream stream = ModbusSocket.GetStream();
            bool Complete = false;

            DoSend(Trans);
            CurrentTrans = Trans;
            Thread.Sleep(10);
            // An exception while polling ends the call without putting the transaction on RxQueue.
            try
            {
                while (!Complete)
                {
                    if (stream.DataAvailable)
                    {
                        int BytesReturned = stream.Read(buff, 0, 500);
                        LastCharTime = DateTime.Now;


                        // pass raw data, without the MBAP header, to the receive queue
                        lock (RxBuffer)
                        {
                            RxBuffer.Clear();
                            // As on the queued path, skipping the 6-byte MBAP header puts the unit
                            // id and function code first.
                            for (int i = 6; i < BytesReturned; i++)
                            {
                                RxBuffer.Add(buff[i]);
                            };
                            ParseResponse(RxBuffer, CurrentTrans);
                            lock (RxQueue)
                            {
                                RxQueue.Enqueue(CurrentTrans);
                            }
                            Complete = true;
                        }
                    }
                    else
                    {
                        // DoSend stamped LastCharTime when the request went out, so this measures
                        // the wait since sending.
                        if ((DateTime.Now - LastCharTime).Milliseconds > TimeoutMilliseconds)
                        {
                            CurrentTrans.State = "Timeout";
                            CurrentTrans.Description += " " + CurrentTrans.State;
                            LastCharTime = DateTime.Now;
                            lock (RxQueue) RxQueue.Enqueue(CurrentTrans);
                            Complete = true;
                        }
                        else
                        {
                            Thread.Sleep(10);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
            }
        }

        public override string PortName
        {
            get
            {
                return "ModbusTCP " + SlaveIPAddress;
            }
        }

        /// <summary>
        /// Does not connect by itself: it stores the address and arms the state machine, and the
        /// comms thread connects on a later pass once the slave answers a ping.
        /// </summary>
        public override void OpenPort(string IpAddress)
        {
            try
            {
                SlaveIPAddress = IpAddress;
                ModbusState = MODBUS_STATE_READY_TO_SEND;
            }
            catch
            {
            }


        }


        /// <summary>
        /// The comms thread idles until OpenPort arms it again, then connects a fresh client.
        /// </summary>
        public override void ClosePort()
        {
            // NONE is set first so the comms thread stops reconnecting; the replacement client
            // reports Connected as false.
            ModbusState = MODBUS_STATE_NONE;
            ModbusSocket.Close();
            ModbusSocket = new TcpClient();
        }

        /// <summary>
        /// TcpClient.Connected reflects the socket as of its last operation, so a dropped link can
        /// still read true until a read or write fails.
        /// </summary>
        public bool IsPortOpen()
        {
            return ModbusSocket.Connected;
        }

        public override int ItemsOnTxQueue()
        {
            return TxQueue.Count;
        }

        /// <summary>
        /// Takes the oldest queued transaction under the TxQueue lock and makes it CurrentTrans,
        /// which the reply or timeout is later attached to.
        /// </summary>
        private void SendNext()
        {
            if (TxQueue.Count < 1) return;
            lock (TxQueue)
            {
                CurrentTrans = TxQueue.Dequeue();
            }
            DoSend(CurrentTrans);
        }
        /// <summary>
        /// Counts the send in Metrics.Tx and starts the timeout clock before any frame is built.
        /// Type is matched as a plain string: "Read" and "Write" literally, and the rest through
        /// the cTYPE_ constants. Any other value sends nothing, yet the caller still waits and then
        /// reports a timeout.
        /// </summary>
        private void DoSend(ModbusTransaction CurrentTrans)
        {
            if (CurrentTrans == null) return;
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
        /// Builds a read-holding-registers request as a 6-byte MBAP header followed by the PDU, all
        /// big-endian. Example: SequenceID 0x0102, Address 1, StartRegister 0x0010 and 2 registers
        /// give 01 02 00 00 00 06 01 fc 00 10 00 02, where fc is READ_HOLDING_REGISTERS.
        /// </summary>
        private void SendRead(ModbusTransaction Trans)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            // Length counts the bytes after it: unit id, function code, two start-register bytes
            // and two count bytes.
            ushort Length = 6;
            TxBuffer.Add((byte)((SequenceID >> 8) & 0x00FF));
            TxBuffer.Add((byte)(SequenceID & 0x00FF));
            // Protocol identifier 0, the value Modbus TCP uses.
            TxBuffer.Add((byte)0x00);
            TxBuffer.Add((byte)0x00);
            TxBuffer.Add((byte)((Length >> 8) & 0x00FF));
            TxBuffer.Add((byte)(Length & 0x00FF));

            TxBuffer.Add(Trans.Address);
            TxBuffer.Add((byte)READ_HOLDING_REGISTERS);
            TxBuffer.Add((byte)((Trans.StartRegister >> 8) & 0x00FF));
            TxBuffer.Add((byte)(Trans.StartRegister & 0x00FF));
            TxBuffer.Add((byte)((Trans.NumberOfRegisters >> 8) & 0x00FF));
            TxBuffer.Add((byte)(Trans.NumberOfRegisters & 0x00FF));
            SequenceID++;
            try
            {
                SocketSend(TxBuffer.ToArray());
            }
            catch
            {
                // just catch any unhandled exception and silently carry on.
                // At the moment, a connection lost doesn't throw an expected
                // exception, but does throw an unhandled one. We'll log comms health
                // stats, so don't break the control flow.
            }
        }


        /// <summary>
        /// Builds a write-multiple-registers request with the same MBAP header. The header length
        /// follows WriteData.Count, while the register count and byte count fields follow
        /// NumberOfRegisters, so the two must match for a consistent frame.
        /// </summary>
        private void SendWrite(ModbusTransaction Trans)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            // The 7 covers unit id, function code, start register (2), register count (2) and byte
            // count; with 3 values the length is 13.
            ushort Length = (ushort)(7 + Trans.WriteData.Count * 2);
            TxBuffer.Add((byte)((SequenceID >> 8) & 0x00FF));
            TxBuffer.Add((byte)(SequenceID & 0x00FF));
            TxBuffer.Add((byte)0x00);
            TxBuffer.Add((byte)0x00);
            TxBuffer.Add((byte)((Length >> 8) & 0x00FF));
            TxBuffer.Add((byte)(Length & 0x00FF));

            TxBuffer.Add(Trans.Address);
            TxBuffer.Add((byte)WRITE_MULTIPLE_REGISTERS);
            TxBuffer.Add((byte)((Trans.StartRegister >> 8) & 0x00FF));
            TxBuffer.Add((byte)(Trans.StartRegister & 0x00FF));
            TxBuffer.Add((byte)((Trans.NumberOfRegisters >> 8) & 0x00FF));
            TxBuffer.Add((byte)(Trans.NumberOfRegisters & 0x00FF));
            // The byte count is cast to one byte, so 128 registers would give 0.
            TxBuffer.Add((byte)(Trans.NumberOfRegisters * 2));
            SequenceID++;

            for (int i = 0; i < Trans.WriteData.Count; i++)
            {
                // Each value is sent low byte first, so 0x1234 goes out as 34 12.
                TxBuffer.Add((byte)(Trans.WriteData[i] & 0x00FF));
                TxBuffer.Add((byte)((Trans.WriteData[i] >> 8) & 0x00FF));
            }
            try
            {
                SocketSend(TxBuffer.ToArray());
            }
            catch
            {
                // just catch any unhandled exception and silently carry on.
                // At the moment, a connection lost doesn't throw an expected
                // exception, but does throw an unhandled one. We'll log comms health
                // stats, so don't break the control flow.
            }
        }


        /// <summary>
        /// Flash erase request: unit address, USER_FLASH_ERASE and the application set byte, with
        /// no MBAP header in front. SequenceID still advances.
        /// </summary>
        private void SendFlashErase(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)USER_FLASH_ERASE);
            TxBuffer.Add((byte)Transaction.ApplicationSet);
            SequenceID++;
            try
            {
                SocketSend(TxBuffer.ToArray());
            }
            catch
            {
                // just catch any unhandled exception and silently carry on.
                // At the moment, a connection lost doesn't throw an expected
                // exception, but does throw an unhandled one. We'll log comms health
                // stats, so don't break the control flow.
            }
        }


        /// <summary>
        /// Flash data request: unit address and function code, then the flash address and data
        /// length, each converted by NativeToBigEndian, then the raw data bytes. The length comes
        /// from FlashDataSizeBytes, which is the array length as a ushort.
        /// </summary>
        private void SendFlashData(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)USER_FLASH_DATA);

            byte[] AddressBuff = Talvevan.Utility.ByteOrder.NativeToBigEndian(Transaction.FlashAddress);
            TxBuffer.AddRange(AddressBuff);

            byte[] SizeBuff = Talvevan.Utility.ByteOrder.NativeToBigEndian(Transaction.FlashDataSizeBytes);
            TxBuffer.AddRange(SizeBuff);

            TxBuffer.AddRange(Transaction.FlashData);
            SequenceID++;
            try
            {
                SocketSend(TxBuffer.ToArray());
            }
            catch
            {
                // just catch any unhandled exception and silently carry on.
                // At the moment, a connection lost doesn't throw an expected
                // exception, but does throw an unhandled one. We'll log comms health
                // stats, so don't break the control flow.
            }
        }


        /// <summary>
        /// The status, verify, boot and reset senders have no try block of their own because
        /// SocketSend already catches write errors. Like the other flash frames, they carry no MBAP
        /// header.
        /// </summary>
        private void SendFlashStatus(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)USER_FLASH_STATUS);
            SequenceID++;
            SocketSend(TxBuffer.ToArray());
        }


        /// <summary>
        /// Like the erase request, the verify request carries the application set as its third
        /// byte.
        /// </summary>
        private void SendFlashVerify(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)USER_FLASH_VERIFY);
            TxBuffer.Add((byte)Transaction.ApplicationSet);
            SequenceID++;
            SocketSend(TxBuffer.ToArray());
        }


        private void SwitchToBoot(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)SWITCH_TO_BOOT);
            SequenceID++;
            SocketSend(TxBuffer.ToArray());
        }


        /// <summary>
        /// Only the unit address and function code are sent; ParseResponse copies the whole reply
        /// into RxBinary.
        /// </summary>
        private void SoftwareReset(ModbusTransaction Transaction)
        {
            TxBuffer.Clear();
            RxBuffer.Clear();

            TxBuffer.Add(Transaction.Address);
            TxBuffer.Add((byte)SOFTWARE_RESET);
            SequenceID++;
            SocketSend(TxBuffer.ToArray());
        }


        private void SocketSend(byte[] Buffer)
        {
            // When not connected, or the connection drops during the write, the frame is dropped
            // without an error, and the caller still waits for a reply until the timeout.
            if (ModbusSocket.Connected)
            {
                try
                {
                    NetworkStream stream = ModbusSocket.GetStream();
                    stream.Write(Buffer, 0, Buffer.Length);
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// Decodes a reply laid out as unit id, function code, then data, with the MBAP header
        /// already removed, into CurrentTrans. Every call counts in Metrics.Rx, even for a reply
        /// too short to use, and such a reply leaves State unchanged.
        /// </summary>
        private void ParseResponse(List<byte> Buffer, ModbusTransaction CurrentTrans)
        {
            Metrics.Rx++;

            // A reply of fewer than 2 bytes has no function code to read.
            if (Buffer.Count < 2)
            {
                RxBuffer.Clear();
                return;
            }

            ModbusCodes FunctionCode = (ModbusCodes)Buffer[1];

            switch (FunctionCode)
            {
                case ModbusCodes.READ_HOLDING_REGISTERS:
                    // The register count is the smaller of the byte-count field halved and the
                    // number of data pairs actually received. Example: u f 04 12 34 56 78 (7
                    // bytes) gives min(2, 2) = 2; if only u f 04 12 34 56 arrived, it gives min(2,
                    // 1) = 1.
                    int NumRegisters = Buffer.Count > 2 ? Math.Min(Buffer[2] / 2, (Buffer.Count - 3) / 2) : 0;
                    for (int i = 0; i < NumRegisters; i++)
                    {
                        // Big-endian: bytes 12 34 give 0x1234. Values are appended, so anything
                        // already in ReadData or RxBinary is kept.
                        ushort RegisterValue = (ushort)(Buffer[3 + i * 2] * 0x100 + Buffer[4 + i * 2]);
                        CurrentTrans.ReadData.Add(RegisterValue);
                        CurrentTrans.RxBinary.Add(Buffer[3 + i * 2]) ;
                        CurrentTrans.RxBinary.Add(Buffer[4 + i * 2]) ;
                    }
                    break;

                case ModbusCodes.WRITE_MULTIPLE_REGISTERS:
                    break;

                case ModbusCodes.USER_FLASH_ERASE:
                case ModbusCodes.USER_FLASH_DATA:
                case ModbusCodes.USER_FLASH_VERIFY:
                case ModbusCodes.USER_FLASH_STATUS:
                case ModbusCodes.SWITCH_TO_BOOT:
                case ModbusCodes.SOFTWARE_RESET:
                    // The whole reply, unit id and function code included, goes into RxBinary for
                    // the caller to interpret.
                    CurrentTrans.RxBinary.AddRange(Buffer);
                    break;
            }
            // Set for every reply that reaches this point; an exception response, whose function
            // code has its top bit set and matches no case above, gets "Exception".
            CurrentTrans.State = ((byte)FunctionCode & 0x80) == 0 ? "ReadOk" : "Exception";

            // Both callers pass RxBuffer itself, so this empties the data just parsed; from here
            // it lives only in CurrentTrans.
            RxBuffer.Clear();
        }



    }
}
