/*
 * Listens on the named pipe "DashboardCmdPipe" for text commands and turns them into items on a
 * shared ConcurrentQueue. StartPipe never returns, so it blocks whatever thread calls it. Each
 * received line is split on ';' into commands and each command on ',' into fields, and the first
 * field is matched without regard to case. One client is served at a time, and when that client
 * closes, the server is disposed and a new one waits.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.IO.Pipes;
using System.Collections.Concurrent;

namespace Talvevan.Services
{
    class PipeServerClass
    {
        /// <summary>
        /// Every recognised command except CLEAR enqueues two items, its keyword and then a value.
        /// For example, "ymax,150;YMIN,20" queues YMAX, 150, YMIN, 20, so a consumer must read the
        /// value after each keyword other than CLEAR.
        /// </summary>
        public void StartPipe(ConcurrentQueue<string> inputQueue)
        {
            NamedPipeServerStream pipeServer = new NamedPipeServerStream("DashboardCmdPipe");
            while (true) // Loop to ensure constant connection
            {
                // A server that isn't connected, including the one disposed after the last client,
                // is replaced by a fresh instance before waiting.
                if (!pipeServer.IsConnected)
                {

                    if (pipeServer != null)
                    {
                        pipeServer.Dispose();
                    }
                    pipeServer = new NamedPipeServerStream("DashboardCmdPipe");
                }
                try
                {
                    // Blocks until a client connects.
                    pipeServer.WaitForConnection(); // Wait for a client to attempt connection
                }
                catch (ObjectDisposedException) // Error thrown when attempting to close
                {
                    if (pipeServer.IsConnected)
                    {
                        pipeServer.Disconnect();
                    }
                    continue; // Loop again for final iteration so we dont occur a close exception and can re-dispose appropriately
                }


                StreamReader sr = new StreamReader(pipeServer);
                string line = "";
                // ReadLine returns null once the client closes its end, which ends this client's
                // session.
                while ((line = sr.ReadLine()) != null)
                {
                    string[] commands = null;
                    string[] fields = null;
                    try
                    {
                        // An empty line yields one empty command, which matches no keyword.
                        commands = line.ToString().Trim().Split(';');
                    }
                    catch
                    {
                        commands[0] = line.ToString().ToUpper().Trim();
                    }

                    foreach (string s in commands)
                    {
                        try
                        {
                            fields = s.ToString().Trim().Split(',');
                        }
                        catch
                        {
                            fields[0] = s.ToString().ToUpper().Trim();
                        }

                        int yMaxVal = 0;
                        int yMinVal = 0;
                        string xaVal = "";

                        // Unknown keywords are skipped without enqueuing anything.
                        switch (fields[0].ToString().ToUpper())
                        {
                            case "CLEAR":
                                inputQueue.Enqueue("CLEAR");
                                break;
                            case "YMAX":
                                {
                                    try
                                    {
                                        // A missing value, or one that isn't an integer such as
                                        // "12.5" or "abc", is sent as 0.
                                        if (fields.Count() > 1)
                                        {
                                            if (!Int32.TryParse(fields[1], out yMaxVal))
                                                yMaxVal = 0;
                                        }
                                    } catch
                                    {
                                        yMaxVal = 0;
                                    }
                                    inputQueue.Enqueue("YMAX");
                                    inputQueue.Enqueue(yMaxVal.ToString());
                                }
                                break;
                            case "YMIN":
                                {
                                    try
                                    {
                                        if (fields.Count() > 1)
                                        {
                                            if (!Int32.TryParse(fields[1], out yMinVal))
                                                yMinVal = 0;
                                        }
                                    }
                                    catch
                                    {
                                        yMinVal = 0;
                                    }
                                    inputQueue.Enqueue("YMIN");
                                    inputQueue.Enqueue(yMinVal.ToString());
                                }
                                break;
                            case "STARTLIVEWATCH":
                                inputQueue.Enqueue("STARTLIVEWATCH");
                                // The "0" keeps the keyword-then-value pairing for commands that
                                // take no argument.
                                inputQueue.Enqueue("0");
                                break;
                            case "STOPLIVEWATCH":
                                inputQueue.Enqueue("STOPLIVEWATCH");
                                inputQueue.Enqueue("0");
                                break;
                        }   
                    }
                }

                // The session ends by disconnecting, then disposing the pipe and the reader,
                // before the loop creates a new server.
                if (pipeServer.IsConnected)
                {
                    pipeServer.Disconnect();
                }
                pipeServer.Dispose(); // Dispose stream and start again for next client
                sr.Close();
                sr.Dispose();
            }
        }
        
    }
}
