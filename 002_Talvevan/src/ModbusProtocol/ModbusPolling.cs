/*
 * Polls ranges of Modbus registers over a TCP connection on a background thread and copies the
 * answers into OnLineDictionary. OpenNetwork must run first: it opens the connection, fills
 * PollingTable from a CSV file and starts the thread, which idles until Start sets Running. On
 * each pass the thread posts at most one due read, drains the responses into the dictionary, then
 * posts at most one queued write, so reads and writes take turns on one connection. Stop pauses
 * the loop and Terminate ends it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using CommonTools;

namespace ModbusProtocol
{
    /// <summary>
    /// Describes one poll: read NumberOfRegisters registers from StartingRegister on UnitAddress
    /// whenever more than MsInterval has passed since LastTick.
    /// </summary>
    public class ModbusPollingTableClass
    {
        public byte UnitAddress;
        public ushort StartingRegister;
        public ushort NumberOfRegisters;
        public TimeSpan MsInterval;
        public DateTime LastTick;

    }

    public class ModbusPollingClass
    {

        public List<ModbusPollingTableClass> PollingTable = new List<ModbusPollingTableClass> ();

        public OnLineDictionaryClass OnLineDictionary;

        private ModbusTCP ModbusSocket = new ModbusTCP ();

        private bool Running = false;

        public bool TerminateThread = false;

        /// <summary>
        /// Round-robin position in PollingTable, kept between DoNextPoll calls so that each due
        /// entry gets its turn before the scan starts over.
        /// </summary>
        private int PollingIndex = 0;

        private Thread PollingThread;

        private Queue<ModbusTransaction> WriteQueue = new Queue<ModbusTransaction> ();

        public uint TimeoutCounter = 0;
        public uint GoodCounter = 0;

        // ****************************************************

        public void OpenNetwork(string IpAddress)
        {
            ModbusSocket.OpenPort(IpAddress);

            // Make the parameter polling table
            LoadPollingTable ();

            // Start the thread that handles polls and write queuing
            PollingThread = new Thread(ThreadExecute);
            PollingThread.Start ();

            ViewDatabase ();
        }
        //******************************************************************************

        private void ThreadExecute ()
        {
            // Checked once per pass, so Terminate takes effect only after the current pass or
            // sleep ends, which can take up to a second while stopped.
            while (TerminateThread == false)
            {
                if (Running == false)
                {
                    Thread.Sleep (1000);
                    continue;
                }
                
                // Poll for any needed parameters
                DoNextPoll();

                // Read each response and update the OnLineDictionary
                GetResponse();

                // give Modbus a chance to do stuff
                Thread.Sleep(10);

                // Process the write queue
                if (AnyWritesPending() == true)
                {
                    DoPendingWrites();
                    Thread.Sleep(10);
                }

            }
        }
        // ****************************************************

        public void Start()
        {
            Running = true;
        }
        // ***********************************************
        public void Stop()
        {
            Running = false;
        }
        // ************************************************
        public void Terminate()
        {
            ModbusSocket.Running = false;
            TerminateThread = true;
        }

        // ******************************************************
        private void LoadPollingTable ()
        {
            // Without the CSV file the table comes from MakeDefaultTable, which adds no rows, so
            // nothing is polled.
            if (File.Exists("ModbusTCP/ModbusPolling.csv") == false)
            {
                MakeDefaultTable();
                return;
            }

            ModbusPollingTableClass Row;
            string Line;
            FileStream fs = new FileStream("ModbusTCP/ModbusPolling.csv", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader sr = new StreamReader(fs);

            // Get header line
            Line = sr.ReadLine();
            List<string> fields = new List<string>();
            fields = Line.Split(',').ToList();

            int s = fields.IndexOf("StartingRegister");
            int n = fields.IndexOf("NumberOfRegisters");
            int u = fields.IndexOf("UnitAddress");
            int i = fields.IndexOf("Interval");
            int o = fields.IndexOf("Offset");

            while (sr.EndOfStream == false)
            {
                Line = sr.ReadLine();

                string[] words = Line.Split(',');
                // Rows with an empty StartingRegister field are skipped.
                if (words[s] == "")
                    continue;
                ushort startreg = Convert.ToUInt16(words[s]);
                ushort numregs = Convert.ToUInt16(words[n]);
                byte unit = Convert.ToByte(words[u]);
                // Interval and Offset are milliseconds parsed as Int16, so values above 32767
                // throw OverflowException.
                int answer = Convert.ToInt16(words[i]);
                int off = Convert.ToInt16(words[o]);

                Row = new ModbusPollingTableClass();
                Row.StartingRegister = startreg;
                Row.NumberOfRegisters = numregs;
                Row.UnitAddress = unit;
                Row.MsInterval = new TimeSpan(0, 0, 0, 0, answer);
                // Offset pushes LastTick into the future to stagger the first polls. For example,
                // Interval 500 and Offset 200 make the first read due just after 700 ms.
                Row.LastTick = DateTime.Now + new TimeSpan(0, 0, 0, 0, off);
                PollingTable.Add(Row);
            }

            PollingIndex = 0;

        }
        // **********************************************
        private void MakeDefaultTable()
        {
        }

        // *********************************************
        private string GetResponse()
        {
            try
            {
                // Returns None, Timeout or Ok, and the thread loop ignores the result.
                if (ModbusSocket.ResponsesAvailable() == 0)
                    return ("None");
                while (ModbusSocket.ResponsesAvailable() > 0)
                {
                    ModbusTransaction Trans;

                    Trans = ModbusSocket.PullResponse();

                    if (Trans != null)
                    {
                        // Responses with fewer than two registers are discarded without being
                        // counted.
                        if (Trans.ReadData.Count < 2)
                            continue;
                        // A timeout is counted and ends this drain, which leaves any later
                        // responses queued for the next pass.
                        if (Trans.State != "Timeout")
                        {
                            GoodCounter++;
                            // Registers are taken in pairs, each pair stored under StartRegister
                            // plus its offset. For example, start 100 with 4 registers gives keys
                            // 100 and 102. A last register without its pair (an odd count) goes
                            // in alone, as the single-word types need only their first word.
                            for (ushort i = 0; i < Trans.ReadData.Count; i += 2)
                            {
                                OnLineDictionary.InsertValue((ushort)(Trans.StartRegister + i), Trans.ReadData[i], i + 1 < Trans.ReadData.Count ? Trans.ReadData[i + 1] : (ushort)0);
                            }
                        }
                        else
                        {
                            TimeoutCounter++;
                            return ("Timeout");
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            return ("Ok");
        }

        // ***************************************************
        private void DoNextPoll ()
        {
            // Any exception ends the scan without notice and leaves PollingIndex where it was.
            try
            {
                // Scans from PollingIndex for the first entry whose interval has passed, posts one
                // read for it, and returns with the index past that entry. If the scan reaches the
                // end with no due entry, the index resets to 0 and nothing is posted this pass.
                // For example, with three entries where only entry 1 is due, one call posts entry
                // 1 and the next checks entry 2, wraps to 0 and posts nothing.
                while(PollingIndex < PollingTable.Count)
                {
                    ModbusPollingTableClass PollingInfo;
                    ModbusTransaction Trans;
                    PollingInfo = PollingTable[PollingIndex];
                    if ((DateTime.Now - PollingInfo.LastTick) > PollingInfo.MsInterval)
                    {
                        Trans = new ModbusTransaction();
                        Trans.Address = PollingInfo.UnitAddress;
                        Trans.StartRegister = PollingInfo.StartingRegister;
                        Trans.NumberOfRegisters = PollingInfo.NumberOfRegisters;
                        Trans.Item = "TimedPoll";
                        Trans.Type = "Read";
                        ModbusSocket.PostTransBlocking(Trans);
                        // LastTick is set after PostTransBlocking returns, so the next interval
                        // counts from then.
                        PollingInfo.LastTick = DateTime.Now;
                        PollingIndex++;
                        return;
                    }
                    PollingIndex++;
                }
                PollingIndex = 0;
           }
            catch (Exception)
            {
            }
        }
        //***************************************************
        public void ViewDatabase()
        {
        }
        // ******************************************************
        public void QueueWrite(ModbusTransaction Trans)
        {
            // Null transactions are ignored. Others wait for the polling thread, which sends one
            // per pass after its poll and response steps.
            if (Trans == null)
                return;
            lock (WriteQueue) WriteQueue.Enqueue(Trans);
        }
        // *****************************************
        public bool AnyWritesPending()
        {
            if (WriteQueue.Count > 0)
                return (true);
            return (false);
        }
        // *******************************************
        public void DoPendingWrites()
        {
            // Sends only one queued write per call, and the thread loop calls again on its next
            // pass.
            if (WriteQueue.Count < 1)
                return;
            ModbusTransaction Trans;
            lock (WriteQueue) Trans = WriteQueue.Dequeue();
            ModbusSocket.PostTransBlocking(Trans);
        }
    }
}
