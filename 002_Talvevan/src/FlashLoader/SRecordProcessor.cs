/*
 * Drives a firmware update of one device on a Watbus network, from discovering and choosing the
 * device to erasing, loading, verifying and switching it to its bootloader. A caller first gets a
 * connection through DiscoverNetwork or SetConnection, then picks a target with one of the
 * SelectDevice overloads, sets FileName, and calls UpdateDevice, which starts a worker thread. The
 * worker reads either an S-record text file into a linked list of records or a ".bin" file into
 * 64-byte blocks, checks that the file's hardware ID matches the target, and then sends the data
 * one request at a time through SendFrame. SendFrame blocks on a semaphore that the
 * GenericResponse callback releases, so each reply is stored in a shared field before the next
 * request is built. Progress and results are reported only through the public events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Diagnostics;

using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Talvevan.SRecord;
using Talvevan.Watbus.Frames;

namespace Talvevan.FlashLoader
{
    public class SRecordProcessor
    {
        public delegate void DeviceJoinedBusEventHandler(object sender, WatbusEventArgs e);
        public delegate void LoadCompleteEventHandler(object sender, LoadCompleteEventArgs e);
        public delegate void LoadRecordEventHandler(object sender, RecordEventArgs e);
        public delegate void RecordSentEventHandler(object sender, RecordEventArgs e);
        public delegate void StatusEventHandler(object sender, StatusEventArgs e);
        public delegate void UpdateCompleteEventHandler(object sender, EventArgs e);
        public delegate void UpdateFailedEventHandler(object sender, UpdateFailedEventArgs e);

        /// <summary>
        /// SendFrame waits this long for each reply-expecting frame, then throws "No response".
        /// </summary>
        private const int cWAIT_FOR_RESPONSE_TIMEOUT_MS = 5000;
        /// <summary>
        /// Used only by LoadRecords; LoadBinaryFile opens its own local reader with the same name.
        /// </summary>
        private StreamReader Reader;
        private WatbusConnection Connection;
        private Thread UpdateThread;
        /// <summary>
        /// The count starts at 0 and cannot exceed 1, so WaitOne in SendFrame blocks until
        /// GenericResponse releases it once.
        /// </summary>
        private Semaphore SemSynchronousSend;
        /// <summary>
        /// Written by GenericResponse and read back by SendFrame after the semaphore wait;
        /// SendFrame clears it before each send.
        /// </summary>
        private WatbusAduFrame Response;
        /// <summary>
        /// Holds only the devices that Connection_DeviceJoinedBus accepted, in arrival order, so
        /// SelectDevice(Int32) indexes into this order.
        /// </summary>
        private List<WatbusEventArgs> DeviceList;
        /// <summary>
        /// Must be set by SelectDevice before UpdateDevice, because UpdateDevice and SendFrame
        /// dereference it.
        /// </summary>
        private WatbusEventArgs TargetDevice;
        /// <summary>
        /// Passed to AbstractSRecord.ConstructSRecord for every line of an S-record file;
        /// SelectDevice sets it from the target's hardware ID.
        /// </summary>
        private uint StartOfMetaData;
        private SRecordDeviceInformation DeviceInformation;
        /// <summary>
        /// Size of each chunk read from a ".bin" file, and the step by which BinaryTask advances
        /// the flash address after each chunk.
        /// </summary>
        private const int cBLOCK_SIZE_BYTES = 64;
        /// <summary>
        /// Filled by LoadBinaryFile and consumed in order by BinaryTask.
        /// </summary>
        private List<Byte[]> ListOfBinaryRecords;
        /// <summary>
        /// Members without an explicit value take the previous value plus one, so RDI is 0x77 and
        /// CC is 0x78, and the run after 0x96 continues 0x97, 0x98 and so on.
        /// </summary>
        private enum eHardwareId
        {
            eHARDWARE_ID_ETHERNET_CARD = 0x15,
            eHARDWARE_ID_RMA = 0x76,
            eHARDWARE_ID_RDI,
            eHARDWARE_ID_CC,            
            eHARDWARE_ID_RMZ_407 = 0x7B,
            eHARDWARE_ID_PERCIVAL = 0x7D,
            eHARDWARE_ID_RMF = 0x80,
            eHARDWARE_ID_RMGL = 0x83,
            eHARDWARE_ID_RMUH,
            eHARDWARE_ID_RMZ_427,
            eHARDWARE_ID_RMPL,
            eHARDWARE_ID_PEDESTAL_CONTROL = 0x88,
            eHARDWARE_ID_BRICK_INTERFACE,
            eHARDWARE_ID_IXVATIX,
            eHARDWARE_ID_IXVATIX_ECAT,
            eHARDWARE_ID_IXVATIX_DNET = 0x8e,
            eHARDWARE_ID_IXVATIX_JR,
            eHARDWARE_ID_IXVATIX_MASTER = 0x93,
            eHARDWARE_ID_IXVATIX_MASTER_ISO = 0x96,
            eHARDWARE_ID_IXVATIX_INTC,
            eHARDWARE_ID_RME_PLUS,
            eHARDWARE_ID_ASPYRE_AT,
            eHARDWARE_ID_THING_1,
            eHARDWARE_ID_POWER_NODE,
            eHARDWARE_ID_IXVATIX_MASTER_ISO_3Z,
            eHARDWARE_ID_THING_2,
            eHARDWARE_ID_THING_3,
            eHARDWARE_ID_THING_4,
            eHARDWARE_ID_THING_5,
            eHARDWARE_ID_THING_6
        }

        /// <summary>
        /// No device is selected here, so StartOfMetaData keeps 0x08038000 until SelectDevice
        /// changes it.
        /// </summary>
        public SRecordProcessor()
        {
            Reader = null;
            Connection = null;
            FileName = null;
            UpdateThread = null;            
            SemSynchronousSend = new Semaphore(0, 1);
            Response = null;
            DeviceList = new List<WatbusEventArgs>();
            StartOfMetaData = 0x08038000;
            DeviceInformation = null;
        }

        //
        //  Properties
        //
        public String FileName { get; set; }
        public WatbusLocation Location { get; set; }

        //
        //  Public methods
        //
        public void UpdateDevice()
        {
            CallbackWriteLine(String.Format("File: {0}", FileName));
            // TargetDevice and FileName must both be set before this call; a null in either throws
            // here on the calling thread, before any worker starts.
            CallbackWriteLine(String.Format("Target Device: {0}{1}", TargetDevice.name, Environment.NewLine));
            CallbackWriteLine("Device Information:");
            CallbackWriteLine(String.Format("  Model Number: {0}", TargetDevice.partNumber));
            // Each minor part is padded to two digits: release 3, prototype 5 and build 12 print
            // as "3.05.12".
            CallbackWriteLine(String.Format("  Firmware Revision: {0}.{1:d2}.{2:d2}", TargetDevice.releaseVersion, TargetDevice.prototypeVersion, TargetDevice.buildNumber));
            CallbackWriteLine(String.Format("  Serial Number: {0}", TargetDevice.serialNumber));
            CallbackWriteLine(String.Format("  Date Code: {0}", TargetDevice.dateCode));
            CallbackWriteLine(String.Format("  Hardware ID: {0} (0x{1})", TargetDevice.hardwareId, TargetDevice.hardwareId.ToString("X2")));
            CallbackWriteLine(String.Format("  Software ID: {0}{1}", TargetDevice.firmwareId, Environment.NewLine));

            // The suffix test is case-sensitive: "image.bin" takes the binary path, while
            // "image.BIN" is parsed as S-record text.
            if (FileName.EndsWith(".bin"))
                UpdateThread = new Thread(new ThreadStart(BinaryTask));
                else UpdateThread = new Thread(new ThreadStart(this.Task));
            UpdateThread.Name = "SRecordProcessor.Task";
            UpdateThread.Priority = ThreadPriority.Normal;
            // Returns at once; the result arrives later through UpdateComplete or UpdateFailed,
            // raised on this worker thread.
            UpdateThread.Start();
        }

        public void Terminate()
        {
            // Does nothing if no update was started or the worker has already finished.
            if (UpdateThread != null && UpdateThread.IsAlive)
            {
                // Join waits for the worker to finish unwinding after the abort before Terminate
                // returns.
                UpdateThread.Abort();
                UpdateThread.Join();
            }
        }

        //
        //  Private methods
        //
        private void Task()
        {
            try
            {
                AbstractSRecord Head = null;
                AbstractSRecord Tail = null;

                // Resets the static counters that LoadRecords reports through LoadComplete, so a
                // second run does not add to the first run's totals.
                AbstractSRecord.ResetCount();
                DeviceInformation = null;
                LoadRecords(ref Head, ref Tail);
                // LoadRecords sets this only when the file contains a device information record.
                if (DeviceInformation == null)
                    throw new Exception("The selected file has no device information!");

                CallbackWriteLine("File Information:");
                CallbackWriteLine(String.Format("  Default Model Number: {0}", DeviceInformation.DefaultModelNumber));
                CallbackWriteLine(String.Format("  File Version: {0}.{1}.{2}.{3}", DeviceInformation.ReleaseVersion, 
                                                                                   DeviceInformation.PrototypeVersion.ToString("00"),
                                                                                   DeviceInformation.BuildVersion.ToString("00"),
                                                                                   DeviceInformation.BranchVersion.ToString("00")));
                CallbackWriteLine(String.Format("  Application Image Checksum: 0x{0}", DeviceInformation.ApplicationImageChecksum.ToString("X4")));
                CallbackWriteLine(String.Format("  Application End Address: 0x{0}", DeviceInformation.EndAddress.ToString("X8")));
                CallbackWriteLine(String.Format("  Hardware ID: {0} (0x{1})", DeviceInformation.HardwareId, DeviceInformation.HardwareId.ToString("X2")));
                CallbackWriteLine(String.Format("  Software ID: {0}{1}", DeviceInformation.SoftwareId, Environment.NewLine));

                //
                //  Make sure this file is for the selected device
                //
                if (DeviceInformation.HardwareId != TargetDevice.hardwareId)
                    throw new Exception("The selected file is not for this device!");

                // Runs only after the hardware ID check passed, so a file for another device never
                // reaches the erase step.
                ProgramDevice(ref Head, ref Tail);
                // The event arguments are null rather than EventArgs.Empty.
                if (UpdateComplete != null)
                    UpdateComplete(this, null);
            }
            catch (Exception e)
            {
                // Any exception from loading, the ID check or programming ends here and is handed
                // to subscribers rather than thrown off the worker thread.
                if (UpdateFailed != null)
                    UpdateFailed(this, new UpdateFailedEventArgs(e));
            }
            finally
            {
            }
        }

        private void BinaryTask()
        {
            try
            {
                Byte HardwareId;

                // Reads the header and fills ListOfBinaryRecords; the hardware ID comes from the
                // header's seventh byte.
                LoadBinaryFile(out HardwareId);
                
                //
                //  Make sure this file is for the selected device
                //
                if (HardwareId != TargetDevice.hardwareId)
                    throw new Exception("The selected file is not for this device!");
                
                // The inner handler closes the port on any failure during programming and
                // rethrows, so the outer handler can still raise UpdateFailed.
                try
                {
                    CallbackWriteLine("Erasing application image ...");
                    EraseApplication();
                    WaitForBootloader(BootloaderStatusResponse.eBootloaderStatus.eBOOTLOADER_STATUS_ERASING_COMPLETE);
                    CallbackWriteLine("Erase complete." + Environment.NewLine);

                    //
                    //  Send the records to the device
                    //
                    CallbackWriteLine("Loading records ...");
                    UInt32 Address;    
                    DateTime Start = DateTime.Now;
                    
                    // Blocks go out at consecutive addresses starting here, whatever the selected
                    // device.
                    Address = 0x0803F000;
                    foreach (Byte[] Block in ListOfBinaryRecords)
                    {
                        // No S-record exists for a binary block, so subscribers receive a
                        // RecordEventArgs holding null.
                        if(RecordSent != null)
                            RecordSent(this, new RecordEventArgs(null)); 
                        SendRecord(Address, Block);
                        // With a 200-byte file the blocks are 64, 64, 64 and 8 bytes, sent to
                        // 0x0803F000, 0x0803F040, 0x0803F080 and 0x0803F0C0.
                        Address += cBLOCK_SIZE_BYTES;
                    }
                    
                    CallbackWriteLine("Load complete.");
                    // The elapsed time covers only the block sends, not the erase or the verify.
                    CallbackWriteLine(String.Format("Load time: {0}{1}", new TimeSpan(DateTime.Now.Ticks - Start.Ticks).ToString(), Environment.NewLine));
                    
                    CallbackWriteLine("Verifying application image ...");
                    VerifyApplication();
                    WaitForBootloader(BootloaderStatusResponse.eBootloaderStatus.eBOOTLOADER_STATUS_COMPLETED_OK);
                    CallbackWriteLine("Verify complete." + Environment.NewLine);
                    
                    CallbackWriteLine("Switching to bootloader ...");
                    SwitchToBoot();                    

                    Connection.Close();
                    CallbackWriteLine("Port closed.");
                }
                catch(Exception e)
                {
                    Connection.Close();
                    CallbackWriteLine("Port closed.");
                    // Rethrowing sends the exception to the outer catch, which reports it through
                    // UpdateFailed.
                    throw e;
                }

                if (UpdateComplete != null)
                    UpdateComplete(this, null);

            }
            catch (Exception e)
            {
                if (UpdateFailed != null)
                    UpdateFailed(this, new UpdateFailedEventArgs(e));
            }
            finally
            {
            }
        }

        private void LoadBinaryFile(out Byte HardwareId)
        {
            // Header layout: a 2-byte checksum, a 4-byte end address, six single bytes (hardware
            // ID, release, prototype, build, software ID, branch), then a length byte and that
            // many bytes of model number.
            BinaryReader Reader = new BinaryReader(File.OpenRead(FileName));
            Byte[] Data;
            // BinaryReader reads multi-byte values little-endian, so bytes 34 12 give checksum
            // 0x1234.
            UInt16 Checksum = Reader.ReadUInt16();
            UInt32 EndAddress = Reader.ReadUInt32();
            HardwareId = Reader.ReadByte();
            Byte Release = Reader.ReadByte();
            Byte Prototype = Reader.ReadByte();
            Byte Build = Reader.ReadByte();
            Byte SoftwareId = Reader.ReadByte();
            Byte Branch = Reader.ReadByte();
            // A single byte, so the model number is at most 255 bytes long.
            Byte DefPartNumberLen = Reader.ReadByte();
            Byte[] chars = Reader.ReadBytes(DefPartNumberLen);
            String DefaultModelNumber = Encoding.UTF8.GetString(chars);
            // Trailing NUL padding in the fixed-length field is dropped before display.
            DefaultModelNumber = DefaultModelNumber.TrimEnd('\0');

            CallbackWriteLine("File Information:");
            CallbackWriteLine(String.Format("  Size: {0} bytes", Reader.BaseStream.Length));
            CallbackWriteLine(String.Format("  Default Model Number: {0}", DefaultModelNumber));
            CallbackWriteLine(String.Format("  File Version: {0}.{1}.{2}.{3}", Release,
                                                                               Prototype.ToString("00"),
                                                                               Build.ToString("00"),
                                                                               Branch.ToString("00")));
            CallbackWriteLine(String.Format("  Application Image Checksum: 0x{0}", Checksum.ToString("X4")));
            CallbackWriteLine(String.Format("  Application End Address: 0x{0}", EndAddress.ToString("X8")));
            CallbackWriteLine(String.Format("  Hardware ID: {0} (0x{1})", HardwareId, HardwareId.ToString("X2")));
            CallbackWriteLine(String.Format("  Software ID: {0}{1}", SoftwareId, Environment.NewLine));

            // Rewinds to the start, so the header itself is included in the blocks and is written
            // to flash with the rest of the file.
            Reader.BaseStream.Position = 0;
            ListOfBinaryRecords = new List<Byte[]>();
            while (Reader.BaseStream.Position < Reader.BaseStream.Length)
            {
                // The last block holds whatever remains and can be shorter than 64 bytes; an empty
                // file yields no blocks.
                Data = Reader.ReadBytes(cBLOCK_SIZE_BYTES);
                ListOfBinaryRecords.Add(Data);
            }

            // A binary file has no separate data count, so the block count is passed for both
            // values.
            if (LoadComplete != null)
                LoadComplete(this, new LoadCompleteEventArgs((UInt32)ListOfBinaryRecords.Count, (UInt32)ListOfBinaryRecords.Count));

            Reader.Close();
        }

        private void LoadRecords(ref AbstractSRecord Head, ref AbstractSRecord Tail)
        {
            AbstractSRecord Current;
            String Key;
           
            //
            //  Load all the records in the file.
            //
            Reader = new StreamReader(FileName);
            try
            {
                // Reads one line per record; each line becomes one node, whatever record type
                // ConstructSRecord returns.
                while ((Key = Reader.ReadLine()) != null)
                {
                    // The record's interpretation depends on StartOfMetaData, so SelectDevice must
                    // run before UpdateDevice.
                    Current = AbstractSRecord.ConstructSRecord(Key, StartOfMetaData);
                    // Builds a singly linked list through Next: Head stays on the first record and
                    // Tail moves to each new one.
                    if (Head == null)
                    {
                        Head = Current;
                        Tail = Head;
                    }
                    else
                    {
                        Tail.Next = Current;
                        Tail = Current;
                    }

                    // If the file holds more than one device information record, the last one read
                    // is kept.
                    if (Current is SRecordDeviceInformation)
                        DeviceInformation = (SRecordDeviceInformation)Current;

                    if (LoadRecord != null)
                        LoadRecord(this, new RecordEventArgs(Current));
                }

                // Raised only after the whole file parsed; a parse exception skips it and goes to
                // the catch below.
                if (LoadComplete != null)
                    LoadComplete(this, new LoadCompleteEventArgs(AbstractSRecord.RecordCount, AbstractSRecord.DataCount));

                Reader.Close();
            }
            catch (Exception e)
            {
                Reader.Close();
                throw e;
            }
        }

        /// <summary>
        /// Discovery runs only when no connection exists yet, so a connection supplied through
        /// SetConnection is used without scanning. Devices are reported later and asynchronously
        /// through Connection_DeviceJoinedBus.
        /// </summary>
        public void DiscoverNetwork()
        {
            //
            //  The connection has not be set?  Create a connection for the user to discover
            //  the device to update.
            //
            if (Connection == null)
            {
                DeviceList.Clear();
                // The "as" cast gives null if the factory returns some other connection type.
                Connection = WatbusFactory.GetWatbusConnection(Location) as WatbusConnection;
                // Every device that answers the scans below arrives through this handler.
                Connection.DeviceJoinedBus += new WatbusEventHandler(this.Connection_DeviceJoinedBus);

                //
                //  Discover the devices attached to the bus.
                // 
                switch (Location.Interface)
                {
                    case InterfaceType.Usb:
                        // Arguments are device type, then the first and last zone of the range
                        // to scan.
                        Connection.DiscoverDevices(DeviceType.Controller, 1, 17);
                        break;

                    // A serial link scans three device types in turn: RUI zones 1 to 8, comms
                    // cards 1 to 4 and controllers 1 to 17.
                    case InterfaceType.Serial:
                        Connection.DiscoverDevices(DeviceType.RUI, 1, 8);
                        Connection.DiscoverDevices(DeviceType.CommsCard, 1, 4);
                        Connection.DiscoverDevices(DeviceType.Controller, 1, 17);
                        break;

                    default:
                        Connection.DiscoverDevices(DeviceType.Controller, 1, 17);
                        break;
                }
            }

            // Also runs when a connection already existed; on failure the field is cleared, so the
            // next call creates and scans again.
            if (!Connection.IsOpen())
            {
                CallbackWriteLine("Failed to open connection.");
                Connection = null;
            }
        }

        /// <summary>
        /// Erase, load and verify must run as one uninterrupted sequence; if any step throws, the
        /// port is closed and the whole update has to restart from the erase.
        /// </summary>
        private void ProgramDevice(ref AbstractSRecord Head, ref AbstractSRecord Tail)
        {
            try
            {
                CallbackWriteLine("Erasing application image ...");
                EraseApplication();
                WaitForBootloader(BootloaderStatusResponse.eBootloaderStatus.eBOOTLOADER_STATUS_ERASING_COMPLETE);
                CallbackWriteLine("Erase complete." + Environment.NewLine);

                //
                //  Send the records to the device
                //
                CallbackWriteLine("Loading records ...");
                DateTime Start = DateTime.Now;
                // Head is passed by reference, so advancing it here also moves the caller's
                // variable; it is null when the loop ends.
                while (Head != null)
                {
                    // Raised for every record in the list, including those that are not sent.
                    if(RecordSent != null)
                        RecordSent(this, new RecordEventArgs(Head)); 
                    // Only data sequence records are written to flash; header, device information
                    // and other records are skipped.
                    if (Head is SRecordDataSequence)
                        SendRecord(Head);
                    Head = Head.Next;
                }
                CallbackWriteLine("Load complete.");
                CallbackWriteLine(String.Format("Load time: {0}{1}", new TimeSpan(DateTime.Now.Ticks - Start.Ticks).ToString(),Environment.NewLine));

                CallbackWriteLine("Verifying application image ...");
                // The reply to the verify request is only logged; pass or fail is decided by the
                // status poll that follows.
                VerifyApplication();
                WaitForBootloader(BootloaderStatusResponse.eBootloaderStatus.eBOOTLOADER_STATUS_COMPLETED_OK);
                CallbackWriteLine("Verify complete." + Environment.NewLine);

                CallbackWriteLine("Switching to bootloader ...");
                SwitchToBoot();

                Connection.Close();
                CallbackWriteLine("Port closed.");
            }
            catch(Exception e)
            {
                Connection.Close();
                CallbackWriteLine("Port closed.");
                throw e;
            }
        }

        /// <summary>
        /// Any device that announces itself on the bus during discovery is accepted or rejected
        /// here.
        /// </summary>
        private void Connection_DeviceJoinedBus(Object o, WatbusEventArgs e)
        {
            // Shown each time a device joins while no supported device has yet been added,
            // including when that device is unsupported.
            if (DeviceList.Count == 0)
                CallbackWriteLine("Select a device ...");
            
            CallbackWriteLine(String.Format("{0}: {1} {2} joined the bus!", e.zone, e.deviceType, e.name));

            //
            //  Make sure this device is supported by this application
            //
            switch ((eHardwareId)e.hardwareId)
            {
                // The hardware IDs accepted for update; any other value, including THING_1 and IDs
                // outside the enum, falls to the default branch.
                case eHardwareId.eHARDWARE_ID_ETHERNET_CARD:
                case eHardwareId.eHARDWARE_ID_RMA:
                case eHardwareId.eHARDWARE_ID_RDI:
                case eHardwareId.eHARDWARE_ID_CC:
                case eHardwareId.eHARDWARE_ID_RMZ_407:
                case eHardwareId.eHARDWARE_ID_PERCIVAL:
                case eHardwareId.eHARDWARE_ID_RMF:
                case eHardwareId.eHARDWARE_ID_RMGL:
                case eHardwareId.eHARDWARE_ID_RMUH:
                case eHardwareId.eHARDWARE_ID_RMZ_427:
                case eHardwareId.eHARDWARE_ID_RMPL:
                case eHardwareId.eHARDWARE_ID_PEDESTAL_CONTROL:
                case eHardwareId.eHARDWARE_ID_BRICK_INTERFACE:
                case eHardwareId.eHARDWARE_ID_IXVATIX:
                case eHardwareId.eHARDWARE_ID_IXVATIX_ECAT:
                case eHardwareId.eHARDWARE_ID_IXVATIX_DNET:
                case eHardwareId.eHARDWARE_ID_IXVATIX_JR:
                case eHardwareId.eHARDWARE_ID_IXVATIX_MASTER:
                case eHardwareId.eHARDWARE_ID_IXVATIX_MASTER_ISO:
                case eHardwareId.eHARDWARE_ID_IXVATIX_INTC:
                case eHardwareId.eHARDWARE_ID_RME_PLUS:
                case eHardwareId.eHARDWARE_ID_ASPYRE_AT:
                case eHardwareId.eHARDWARE_ID_POWER_NODE:
                case eHardwareId.eHARDWARE_ID_IXVATIX_MASTER_ISO_3Z:
                case eHardwareId.eHARDWARE_ID_THING_2:
                case eHardwareId.eHARDWARE_ID_THING_3:
                case eHardwareId.eHARDWARE_ID_THING_4:
                case eHardwareId.eHARDWARE_ID_THING_5:
                case eHardwareId.eHARDWARE_ID_THING_6:
                    // Only accepted devices are added and passed on to subscribers, with the
                    // original sender kept.
                    DeviceList.Add(e);
                    if (DeviceJoinedBus != null)
                        DeviceJoinedBus(o, e);
                    break;

                default:
                    CallbackWriteLine(String.Format("{0} is not supported by this application!", e.partNumber));
                    break;
            }          
        }

        /// <summary>
        /// Accepts a connection opened elsewhere; the "as" cast leaves the field null if the object
        /// is not a WatbusConnection.
        /// </summary>
        public void SetConnection(IWatbusComplete Connection)
        {
            this.Connection = Connection as WatbusConnection;
        }

        /// <summary>
        /// Sets the target from event arguments directly, without checking that DeviceList contains
        /// it.
        /// </summary>
        public void SelectDevice(WatbusEventArgs TargetDevice)
        {
            this.TargetDevice = TargetDevice;
            // The listed IDs use 0x0803F000 for StartOfMetaData; RDI and CC are accepted at
            // discovery but not listed here, so they, like any other ID, get 0x08038000.
            switch ((eHardwareId)TargetDevice.hardwareId)
            {
                case eHardwareId.eHARDWARE_ID_ETHERNET_CARD:
                case eHardwareId.eHARDWARE_ID_RMA:
                case eHardwareId.eHARDWARE_ID_RMZ_407:
                case eHardwareId.eHARDWARE_ID_PERCIVAL:
                case eHardwareId.eHARDWARE_ID_RMF:
                case eHardwareId.eHARDWARE_ID_RMGL:
                case eHardwareId.eHARDWARE_ID_RMUH:
                case eHardwareId.eHARDWARE_ID_RMZ_427:
                case eHardwareId.eHARDWARE_ID_RMPL:
                case eHardwareId.eHARDWARE_ID_PEDESTAL_CONTROL:
                case eHardwareId.eHARDWARE_ID_BRICK_INTERFACE:
                case eHardwareId.eHARDWARE_ID_IXVATIX:
                case eHardwareId.eHARDWARE_ID_IXVATIX_ECAT:
                case eHardwareId.eHARDWARE_ID_IXVATIX_DNET:
                case eHardwareId.eHARDWARE_ID_IXVATIX_JR:
                case eHardwareId.eHARDWARE_ID_IXVATIX_MASTER:
                case eHardwareId.eHARDWARE_ID_IXVATIX_MASTER_ISO:
                case eHardwareId.eHARDWARE_ID_IXVATIX_INTC:
                case eHardwareId.eHARDWARE_ID_RME_PLUS:
                case eHardwareId.eHARDWARE_ID_ASPYRE_AT:
                case eHardwareId.eHARDWARE_ID_POWER_NODE:
                case eHardwareId.eHARDWARE_ID_IXVATIX_MASTER_ISO_3Z:
                case eHardwareId.eHARDWARE_ID_THING_2:
                case eHardwareId.eHARDWARE_ID_THING_3:
                case eHardwareId.eHARDWARE_ID_THING_4:
                case eHardwareId.eHARDWARE_ID_THING_5:
                case eHardwareId.eHARDWARE_ID_THING_6:
                    StartOfMetaData = 0x0803F000;
                    break;

                default:
                    StartOfMetaData = 0x08038000;
                    break;
            }
        }

        /// <summary>
        /// Picks by position in DeviceList; an index outside the list throws
        /// ArgumentOutOfRangeException. The ID-to-address choice matches the other overload.
        /// </summary>
        public void SelectDevice(Int32 Index)
        {
            TargetDevice = DeviceList[Index];
            switch ((eHardwareId)TargetDevice.hardwareId)
            {
                case eHardwareId.eHARDWARE_ID_ETHERNET_CARD:
                case eHardwareId.eHARDWARE_ID_RMA:
                case eHardwareId.eHARDWARE_ID_RMZ_407:
                case eHardwareId.eHARDWARE_ID_PERCIVAL:
                case eHardwareId.eHARDWARE_ID_RMF:
                case eHardwareId.eHARDWARE_ID_RMGL:
                case eHardwareId.eHARDWARE_ID_RMUH:
                case eHardwareId.eHARDWARE_ID_RMZ_427:
                case eHardwareId.eHARDWARE_ID_RMPL:
                case eHardwareId.eHARDWARE_ID_PEDESTAL_CONTROL:
                case eHardwareId.eHARDWARE_ID_BRICK_INTERFACE:
                case eHardwareId.eHARDWARE_ID_IXVATIX:
                case eHardwareId.eHARDWARE_ID_IXVATIX_ECAT:
                case eHardwareId.eHARDWARE_ID_IXVATIX_DNET:
                case eHardwareId.eHARDWARE_ID_IXVATIX_JR:
                case eHardwareId.eHARDWARE_ID_IXVATIX_MASTER:
                case eHardwareId.eHARDWARE_ID_IXVATIX_MASTER_ISO:
                case eHardwareId.eHARDWARE_ID_IXVATIX_INTC:
                case eHardwareId.eHARDWARE_ID_RME_PLUS:
                case eHardwareId.eHARDWARE_ID_ASPYRE_AT:
                case eHardwareId.eHARDWARE_ID_POWER_NODE:
                case eHardwareId.eHARDWARE_ID_IXVATIX_MASTER_ISO_3Z:
                case eHardwareId.eHARDWARE_ID_THING_2:
                case eHardwareId.eHARDWARE_ID_THING_3:
                case eHardwareId.eHARDWARE_ID_THING_4:
                case eHardwareId.eHARDWARE_ID_THING_5:
                case eHardwareId.eHARDWARE_ID_THING_6:
                    StartOfMetaData = 0x0803F000;
                    break;

                default:
                    StartOfMetaData = 0x08038000;
                    break;
            }
        }

        //
        //  Events
        //
        public event DeviceJoinedBusEventHandler DeviceJoinedBus;
        /// <summary>
        /// Raised through CallbackWriteLine for every progress line, on the worker thread during an
        /// update.
        /// </summary>
        public event StatusEventHandler Status;
        public event LoadRecordEventHandler LoadRecord;
        public event LoadCompleteEventHandler LoadComplete;
        public event RecordSentEventHandler RecordSent;
        /// <summary>
        /// Raised after the device was switched to its bootloader and the port was closed.
        /// </summary>
        public event UpdateCompleteEventHandler UpdateComplete;
        public event UpdateFailedEventHandler UpdateFailed;

        //
        //  Methods for communicating with the device.  
        //
        private WatbusAduFrame SendFrame(WatbusAduFrame Request)
        {
            // Cleared first so that a reply that never fills it leaves null for the caller.
            Response = null;
            WatbusLinkFrameType FrameType;

            // A frame typed as not expecting a reply is sent that way on the link; every other
            // type is sent as expecting one.
            if (Request.LduFrameType == WatbusLduFrame.eLduFrameType.eLDU_FRAME_TYPE_DATA_NOT_EXPECTING_REPLY)
                FrameType = WatbusLinkFrameType.RequestNotExpectingReply;
            else FrameType = WatbusLinkFrameType.RequestExpectingReply; 
            
            //
            //  Send the request.
            //
            Connection.SendFrame(TargetDevice.deviceType, (Byte)TargetDevice.zone, FrameType, Request.Adu, new GenericResponse(GenericResponse));


            //
            //  Did the application expect a response ie WatbusLduFrame.cLDU_FRAME_TYPE_NO_RESPONSE_PRIMITIVE.
            //
            if (Request.LduFrameType == WatbusLduFrame.eLduFrameType.eLDU_FRAME_TYPE_DATA_EXPECTING_REPLY)
            {
                //
                //  Will GenericResponse receive a response from the network device, if
                //  the wait times out the Response member will be null.
                //
                if (!SemSynchronousSend.WaitOne(cWAIT_FOR_RESPONSE_TIMEOUT_MS))
                    throw new Exception("No response");
            }

            // For a frame sent without waiting, this is whatever the field holds when the method
            // returns, normally the null set above.
            return Response;
        }

        //
        //  Completion callback for the previous send frame
        //
        void GenericResponse(Byte[] Adu, CallbackStatusInfo statusInfo)
        {
            // Runs on the connection's callback thread once the exchange ends, whatever its
            // outcome.
            if (statusInfo.Status == CallbackStatus.CompletedSuccessfully) 
            {
                Response = WatbusAduFrame.ConstructAduFrame(Adu);
            }
            else if (statusInfo.Status == CallbackStatus.Timeout)
            {
            }
            else
            {
                // On a Timeout status neither branch writes the field, so it keeps the null
                // SendFrame set before sending.
                Response = null;
                Debug.WriteLine("Null response");
            }
            //
            //  This was a response, release the semaphore in order to
            //  allow the request to continue.
            //
            SemSynchronousSend.Release();
        }

        //
        //  Erase application flash
        //
        private void EraseApplication()
        {
            // The device must receive this once before any flash data; WaitForBootloader then
            // polls until the erase has finished.
            EraseApplicationRequest Request = new EraseApplicationRequest();
            // The explicit cast throws InvalidCastException if the reply is another frame type; a
            // null reply passes through and is only logged.
            EraseApplicationResponse Response = (EraseApplicationResponse)SendFrame(Request);
            Debug.WriteLine(Response);
        }

        
        /// <summary>
        /// Polls the bootloader status every second until it equals the wanted status, and throws
        /// if the device reports failure.
        /// </summary>
        private void WaitForBootloader(BootloaderStatusResponse.eBootloaderStatus Status)
        {
            BootloaderStatusRequest Request = new BootloaderStatusRequest();
            BootloaderStatusResponse Response;
            do {
                // A null reply means the callback released without a frame; a missed 5-second wait
                // throws from SendFrame instead.
                Response = (BootloaderStatusResponse) SendFrame(Request);
                if(Response == null)
                    Thread.Sleep(1000);  //arbitrarily sleep 1 seconds
            } while(Response == null);

            Debug.WriteLine(Response.Status);
            // Any other status, such as one still in progress, falls through to the one-second
            // wait and the repeated poll.
            if(Response.Status == Status)
                return;
            else if(Response.Status == BootloaderStatusResponse.eBootloaderStatus.eBOOTLOADER_STATUS_FAILURE)
                throw new Exception(String.Format("Wait failed: {0}", Status));
            
            //
            //  Wait one second
            //
            Thread.Sleep(1000);
            // Each further poll is a new nested call that starts over with a fresh status request.
            WaitForBootloader(Status);
        }
        /// <summary>
        /// Wraps a data sequence record in a flash data request.
        /// </summary>
        private void SendRecord(AbstractSRecord Record)
        {
            SendRecord(new FlashDataRequest(Record));
        }

        /// <summary>
        /// Wraps a raw block and its target address in a flash data request.
        /// </summary>
        private void SendRecord(UInt32 Address, Byte[] Data)
        {
            SendRecord(new FlashDataRequest(Address, Data));
        }

        /// <summary>
        /// Resends the same request until the device echoes its address in a flash data reply; the
        /// loop ends only on that match or when SendFrame throws.
        /// </summary>
        private void SendRecord(FlashDataRequest Request)
        {
            while (true)
            {
                //
                //  Send the flash data request. 
                //
                WatbusAduFrame Response = SendFrame(Request);

                //
                //  Make sure the send was successful because sequences must arrive at ascending 
                //  addresses 64 bytes apart.
                //
                if ((Response is FlashDataResponse)
                    && ((FlashDataResponse)Response).Address == Request.Address)
                    return;

                //
                //  Ojj, Houston we have a problem, try again. 
                //
                Debug.WriteLine("do over");
            }
        }

        //
        //  Verify application.
        //
        //  If this method returns an exception be carefull not to close the port in which the
        //  sequence of records is being sent.  The device must have a single erase flash followed
        //  by a sequence of flash records followed by verification.  Any interuption will cause
        //  the device to remaintained erased applicaiton flash which will cause the device to remain
        //  in a unestable state.  Download process must be restarted from erasing the application flash
        //  until successful verification is obtained.
        //
        //  Use the status connect/failed to keep track of the recently downloaded image.
        //
        private void VerifyApplication()
        {
            // Starts verification on the device; the result is read afterwards by
            // WaitForBootloader.
            VerifyApplicationRequest Request = new VerifyApplicationRequest();
            // A reply of another frame type makes this cast throw InvalidCastException.
            BootloaderStatusResponse Response = (BootloaderStatusResponse)SendFrame(Request);
            if (Response != null)
                Debug.WriteLine(Response.Status);
        }

        //
        //  Switch the processor to boot
        //
        private void SwitchToBoot()
        {
            // Pauses 100 ms after sending, so the caller's Close follows at least that delay.
            SwitchToBootRequest Request = new SwitchToBootRequest();
            SendFrame(Request);
            Thread.Sleep(100);
        }

        //
        //  Software reset
        //
        private void SoftwareReset()
        {
            // Sends the reset request and pauses 100 ms afterwards, as SwitchToBoot does.
            SoftwareResetRequest Request = new SoftwareResetRequest();
            SendFrame(Request);
            Thread.Sleep(100);
        }

        /// <summary>
        /// Every progress message goes through here to the Status event.
        /// </summary>
        private void CallbackWriteLine(string Message)
        {
            // Exceptions thrown by Status handlers are swallowed, so a failing subscriber cannot
            // stop an update partway through.
            try
            {
                if (Status != null)
                    Status(this, new StatusEventArgs(Message));
            }
            catch {}
        }
    }
}
