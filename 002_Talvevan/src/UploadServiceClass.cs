/*
 * Moves parameter values between DeviceClass objects and a device by queuing Transaction objects
 * on TransManagerRef, over Watbus/WatbusUSB or otherwise EtherCAT. Upload reads every class
 * instance named in the ObjectsContainer found by the device's model number and copies the
 * returned points into matching parameters. Download writes each RW parameter flagged
 * SaveParameter, and verify reads the instances back and compares them. Each run resets the
 * progress values and a pending counter; the response callbacks advance the progress and decrement
 * the counter, setting the matching Complete flag when it reaches zero. ObjectRef and
 * TransManagerRef must be set first, and StartVerify relies on the DownloadDevice stored by
 * StartDownload.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Talvevan.ColdFire.Watbus;

namespace Talvevan
{
    public class UploadServiceClass
    {
        public String FileName;
        /// <summary>
        /// Each progress pair is reset when a run starts. The maximum is set up front and the value
        /// goes up by one per response callback.
        /// </summary>
        public Int32 UploadProgressBarValue;
        public Int32 UploadProgressBarMaximum;
        public Int32 DownloadProgressBarValue;
        public Int32 DownloadProgressBarMaximum;
        public List<DeviceClass> Devices;
        public Boolean TabsNeedRefreshing;
        public Boolean TabsNeedBuilding;

        /// <summary>
        /// These are set by StartUpload and StartDownload. The callbacks resolve parameters through
        /// these fields rather than through Trans.Device, so starting a new run changes which
        /// device later responses update.
        /// </summary>
        DeviceClass UploadDevice;
        DeviceClass DownloadDevice;
        public Boolean UploadComplete;
        public Boolean DownloadComplete;
        public Boolean VerifyComplete;
        public Boolean SaveNvOnCompletion;
        /// <summary>
        /// Each pending counter goes up once per expected response and down once per callback; the
        /// transition to zero sets the matching Complete flag.
        /// </summary>
        public Int32 PendingReadResponses;
        public Int32 PendingWriteResponses;
        public Int32 PendingVerifyResponses;
        /// <summary>
        /// The start methods never reset these fault and skip counters, so they keep growing across
        /// runs.
        /// </summary>
        public Int32 SkippedMembers;
        public Int32 ReadFaults;
        public Int32 WriteFaults;
        public Int32 VerifyFaults;
        public Int32 VerifyCount;
        public Int32 VerifyPositives;
        public Int32 VerifyNegatives;

        public ObjectSet ObjectRef;
        /// <summary>
        /// This is the object table found by model number; its Items give each class and its
        /// FirstInstance..LastInstance range to read.
        /// </summary>
        public ObjectsContainer DeviceSelected;
        public TransactionManagerClass TransManagerRef;

        public ListBox Console;

        delegate void ResponseDelegate();

        public UploadServiceClass()
        {

        }

        public void StartUpload(DeviceClass Device)
        {
            UploadDevice = Device;
            UploadComplete = false;

            // DoUpload iterates DeviceSelected.Items, so the model number must be found in
            // ObjectRef.
            DeviceSelected = ObjectRef.FindByName(Device.DeviceInfo.ModelNumber);

            DoUpload(Device);
        }

        public void StartDownload(DeviceClass Device, ParameterSetClass DownloadParameterSet)
        {
            // The device's parameter set is replaced by the set to download. DoDownload sends
            // these values, and WriteResponse and VerifyResponse look parameters up in it.
            Device.ParameterSet = DownloadParameterSet;
            DownloadDevice = Device;
            DownloadComplete = false;

            DoDownload(Device);
        }

        public void StartVerify()
        {
            VerifyComplete = false;

            // Uses DownloadDevice, so a StartDownload call must come first.
            DeviceSelected = ObjectRef.FindByName(DownloadDevice.DeviceInfo.ModelNumber);

            DoVerify(DownloadDevice);
        }

        public void DiscoverClasses(DeviceClass Device)
        {
            DeviceSelected = ObjectRef.FindByName(Device.DeviceInfo.ModelNumber);

            DoReadSupportedClasses(Device);
        }

        private void DoReadSupportedClasses(DeviceClass Device)
        {
            Transaction Trans = new Transaction();

            // The response is routed to GetClassListResponse, which stores the returned integer
            // list as Device.ClassList.
            Trans.Command = "GetClassList";
            Trans.ReadCallback = new Callback(GetClassListResponse);
            Trans.Device = Device;

            // Watbus transports use bus address 11 and the device's first connection; EtherCAT
            // uses the slave's fixed address, with CoE index and subindex both 0.
            if ((Device.ConnectionType == "Watbus") || (Device.ConnectionType == "WatbusUSB"))
            {
                Trans.Address = 11;
                Trans.WatbusDevice = Device.WatbusDevice;
                Trans.Connection = Device.WatbusConnections[0];
            }
            else
            {
                Trans.EcatDevice = Device.EtherCATDevice;
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
                Trans.CoeIndex = 0;
                Trans.CoeSubIndex = 0;
            }

            TransManagerRef.QueueRequest(Trans);
            // This request shares the counter used by uploads, but GetClassListResponse never
            // decrements it.
            PendingReadResponses++;
        }

        private void GetClassListResponse(Transaction Trans)
        {
            Trans.Device.ClassList = Trans.ListOfIntegers;
        }

        private void DoUpload(DeviceClass Device)
        {
            Transaction Trans;

            // All four progress values are cleared, so a progress display shows only the current
            // run.
            UploadProgressBarMaximum = 0;
            UploadProgressBarValue = 0;
            DownloadProgressBarMaximum = 0;
            DownloadProgressBarValue = 0;

            PendingReadResponses = 0;

            // Compute upload progress bar maximum value
            Byte InstanceIndex;
            // The maximum counts instances per class. For example, FirstInstance 1 and
            // LastInstance 4 add 4.
            foreach (ObjectClass obj in DeviceSelected.Items)
            {
                UploadProgressBarMaximum += ((obj.LastInstance - obj.FirstInstance) + 1);
            }

            // Loop through all classes
            foreach (ObjectClass obj in DeviceSelected.Items)
            {
                // Loop through all instances of a class
                for (InstanceIndex = obj.FirstInstance; InstanceIndex <= obj.LastInstance; InstanceIndex++)
                {
                    Trans = new Transaction();

                    // One ReadClass request is sent per class instance, and each is answered
                    // through ReadResponse.
                    Trans.Command = "ReadClass";
                    Trans.Instance = InstanceIndex;
                    Trans.Class = obj.Class;
                    Trans.ReadCallback = new Callback(ReadResponse);
                    Trans.Object = obj;
                    Trans.Device = UploadDevice;

                    if ((Device.ConnectionType == "Watbus") || (Device.ConnectionType == "WatbusUSB"))
                    {
                        Trans.Address = 11;
                        Trans.WatbusDevice = UploadDevice.WatbusDevice;
                        Trans.Connection = UploadDevice.WatbusConnections[0];
                    }
                    else
                    {
                        Trans.EcatDevice = UploadDevice.EtherCATDevice;
                        Trans.EcatAddress = UploadDevice.EtherCATDevice.FixedAddress;
                        // Each instance sits 16 indices above the previous one. For example, base
                        // CoeIndex 0x2000 with instance 3 gives 0x2000 + 2*16 = 0x2020.
                        Trans.CoeIndex = (UInt16)(obj.CoeIndex + ((InstanceIndex - 1) * 16));
                        Trans.CoeSubIndex = 0;
                    }

                    // Send
                    TransManagerRef.QueueRequest(Trans);
                    PendingReadResponses++;
                }
            }
            // This is set as soon as the requests are queued, before any response has arrived.
            TabsNeedBuilding = true;
        }

        /// <summary>
        /// Each returned point is matched to a parameter of UploadDevice by class, member and
        /// instance, and its value is copied in by GetParamValueFromTransaction. Points with no
        /// matching parameter are counted in SkippedMembers.
        /// </summary>
        private void ReadResponse(Transaction Trans)
        {
            // This early return still takes the progress step and the pending count, so this
            // transaction counts toward UploadComplete.
            if (Trans.PointsList == null)
            {
                Console.Items.Add("UploadService: Null PointsList");
                UploadProgressBarValue++;
                // The short-circuit decrements only a positive counter; the response that brings
                // it to zero marks the upload complete.
                if ((PendingReadResponses > 0) && (--PendingReadResponses == 0))
                    UploadComplete = true;
                return;
            }

            ParameterClass Param;
            DeviceClass Dev = UploadDevice;

            foreach (CmiPoint TransItem in Trans.PointsList)
            {
                Param = Dev.FindParamViaCMI(TransItem.Class, TransItem.Member, TransItem.Instance);

                if (Param != null)
                {
                    GetParamValueFromTransaction(Param, TransItem);
                }
                else
                {
                    SkippedMembers++;
                }
            }

            TabsNeedRefreshing = true;
            UploadProgressBarValue++;

            // The guard keeps the counter from going below zero when more responses arrive than
            // were counted.
            if (PendingReadResponses > 0)
            {
                PendingReadResponses--;
                if (PendingReadResponses == 0)
                    UploadComplete = true;
            }
        }

        private void DoDownload(DeviceClass Device)
        {
            Transaction Trans;
            ParameterClass Param;

            UploadProgressBarMaximum = 0;
            UploadProgressBarValue = 0;
            DownloadProgressBarMaximum = 0;
            DownloadProgressBarValue = 0;

            PendingWriteResponses = 0;

            // Compute download progress bar maximum value
            foreach (ParameterClass XX in DownloadDevice.ParameterSet.Parameters)
            {
                Param = XX;

                Param.Written = "";

                if ((Param.Access == "RW") && (Param.SaveParameter))
                {
                    PendingWriteResponses++;
                    DownloadProgressBarMaximum++;
                }
            }

            foreach (ParameterClass XX in DownloadDevice.ParameterSet.Parameters)
            {
                Param = XX;

                // Detect read only parameter and skip writing it
                if ((Param.Access != "RW") || (Param.SaveParameter == false))
                {
                    continue;
                }

                Trans = new Transaction();

                Trans.Command = "WriteSingle";
                Trans.Address = 11;
                Trans.Class = Param.Class;
                Trans.Member = Param.Member;
                Trans.Instance = Param.Instance;
                Trans.Device = UploadDevice;

                if ((Device.ConnectionType == "Watbus") || (Device.ConnectionType == "WatbusUSB"))
                {
                    Trans.WatbusDevice = DownloadDevice.WatbusDevice;
                    Trans.Connection = DownloadDevice.WatbusConnections[0];
                }
                else
                {
                    Trans.EcatDevice = DownloadDevice.EtherCATDevice;
                    // The EtherCAT address is copied only when the device has an EtherCAT slave
                    // object.
                    if (Trans.EcatDevice != null) Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;
                }

                // The parameter's type name chooses which Transaction value field is filled and
                // the transport DataType string. ENUM sends its 16-bit value as "WideEnum", and
                // unknown types go out as "???" with no value field set.
                switch (Param.DataType)
                {
                    case "FLOAT":
                    case "REAL":
                        Trans.FloatValue = Param.Value.Float;
                        Trans.DataType = "Float";
                        break;

                    case "BYTE":
                    case "BOOL":
                    case "USINT":
                        Trans.ByteValue = Param.Value.Byte;
                        Trans.DataType = "Byte";
                        break;

                    case "WORD":
                    case "UINT":
                    case "INT":
                        Trans.UWordValue = Param.Value.UInt16;
                        Trans.DataType = "Word";
                        break;
 
                    case "ENUM":
                        Trans.UWordValue = Param.Value.UInt16;
                        Trans.DataType = "WideEnum";
                        break;

                    case "STRING":
                        Trans.StringValue = Param.Value.String;
                        Trans.DataType = "String";
                        break;

                    case "LONG":
                        Trans.FloatValue = Param.Value.UInt32;
                        Trans.DataType = "Long";
                        break;

                    default:
                        Trans.DataType = "???";
                        break;
                }

                // Each reply arrives in WriteResponse, which decrements PendingWriteResponses.
                Trans.WriteCallback = new Callback(WriteResponse);
                Trans.PriorityWrite = 1;

                TransManagerRef.QueueRequest(Trans);
            }

            if (SaveNvOnCompletion)
            {
                // The save request is issued right after all writes are queued, not when
                // DownloadComplete becomes true.
                DownloadDevice.SendSaveNonVolatile();
            }

            TabsNeedBuilding = true;
        }

        /// <summary>
        /// Groups parameters by class and instance into "WriteClass" transactions. It uses the same
        /// counting pass as DoDownload, then walks ParameterSet.Parameters by index.
        /// </summary>
        private void DoDownloadByClass()
        {
            Transaction Trans;

            Byte LastClass;
            Byte LastInstance;

            ParameterClass Param;

            String Transport = "Watbus";

            UploadProgressBarMaximum = 0;
            UploadProgressBarValue = 0;
            DownloadProgressBarMaximum = 0;
            DownloadProgressBarValue = 0;

            PendingWriteResponses = 0;

            // Compute download progress bar maximum value
            foreach (ParameterClass param in DownloadDevice.ParameterSet.Parameters)
            {
                param.Written = "";

                if ((param.Access == "RW") && (param.SaveParameter))
                {
                    PendingWriteResponses++;
                    DownloadProgressBarMaximum++;
                }
            }

            // Both start at 0, so the first parameter takes the new-instance branch unless it has
            // class 0 and instance 0.
            LastInstance = 0;
            LastClass = 0;

            Int32 I = 0;

            // The first transaction carries only the first parameter's class and instance, with no
            // member or value, and is queued straight away.
            Param = DownloadDevice.ParameterSet.Parameters[I];
            Trans = new Transaction();
            Trans.Command = "WriteClass";
            Trans.Address = 11;
            Trans.Class = Param.Class;
            Trans.Instance = Param.Instance;
            Trans.EcatDevice = DownloadDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DownloadDevice.WatbusDevice;
            // A Watbus connection is attached only if the device has at least one.
            if (DownloadDevice.WatbusConnections.Count > 0) Trans.Connection = DownloadDevice.WatbusConnections[0];
            Trans.WriteCallback = new Callback(WriteResponse);
            Trans.Device = DownloadDevice;
            
            TransManagerRef.QueueRequest(Trans);

            I++;
            while (I < DownloadDevice.ParameterSet.Parameters.Count)
            {
                Param = DownloadDevice.ParameterSet.Parameters[I];

                // Detect the start of a new instance, send the current one to the device and create a new one.
                if ((Param.Class != LastClass) || (Param.Instance != LastInstance))
                {
                    // This queues the transaction currently held in Trans before a new one is
                    // started.
                    TransManagerRef.QueueRequest(Trans);

                    Trans = new Transaction();
                    Trans.Command = "WriteClass";
                    Trans.Address = 11;
                    Trans.Class = Param.Class;
                    Trans.Instance = Param.Instance;
                    Trans.EcatDevice = DownloadDevice.EtherCATDevice;
                    if (Trans.EcatDevice != null) Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;
                    Trans.WatbusDevice = DownloadDevice.WatbusDevice;
                    if (DownloadDevice.WatbusConnections.Count > 0) Trans.Connection = DownloadDevice.WatbusConnections[0];
                    Trans.Device = DownloadDevice;
                    Trans.WriteCallback = new Callback(WriteResponse);

                    LastClass = Param.Class;
                    LastInstance = Param.Instance;
                }
                else
                {
                    // Only RW parameters flagged SaveParameter copy their member and value into
                    // the current transaction.
                    if (Param.Access == "RW" && (Param.SaveParameter == true))
                    {
                        Trans.Member = Param.Member;
                        switch (Param.DataType)
                        {
                            case "FLOAT":
                            case "REAL":
                                Trans.FloatValue = Param.Value.Float;
                                Trans.DataType = "Float";
                                break;

                            case "BYTE":
                            case "BOOL":
                            case "USINT":
                                Trans.ByteValue = Param.Value.Byte;
                                Trans.DataType = "Byte";
                                break;

                            case "WORD":
                            case "UINT":
                            case "INT":
                                Trans.UWordValue = Param.Value.UInt16;
                                Trans.DataType = "Word";
                                break;

                            case "ENUM":
                                Trans.UWordValue = Param.Value.UInt16;
                                Trans.DataType = "WideEnum";
                                break;

                            case "STRING":
                                Trans.StringValue = Param.Value.String;
                                Trans.DataType = "String";
                                break;

                            case "LONG":
                                Trans.FloatValue = Param.Value.UInt32;
                                Trans.DataType = "Long";
                                break;

                            default:
                                Trans.DataType = "???";
                                break;
                        }
                    }
                    I++;
                }

                // After either branch, a separate WriteClass transaction carrying Param's class,
                // member, instance and value is built and queued, whatever Param's Access and
                // SaveParameter are.
                Trans = new Transaction();
                Trans.Command = "WriteClass";
                Trans.Address = 11;
                Trans.Class = Param.Class;
                Trans.Member = Param.Member;
                Trans.Instance = Param.Instance;
                Trans.EcatDevice = DownloadDevice.EtherCATDevice;
                if (Trans.EcatDevice != null) Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;
                Trans.WatbusDevice = DownloadDevice.WatbusDevice;
                if (DownloadDevice.WatbusConnections.Count > 0) Trans.Connection = DownloadDevice.WatbusConnections[0];
                Trans.Device = DownloadDevice;

                switch (Param.DataType)
                {
                    case "FLOAT":
                    case "REAL":
                        Trans.FloatValue = Param.Value.Float;
                        Trans.DataType = "Float";
                        break;

                    case "BYTE":
                    case "BOOL":
                    case "USINT":
                        Trans.ByteValue = Param.Value.Byte;
                        Trans.DataType = "Byte";
                        break;

                    case "WORD":
                    case "UINT":
                    case "INT":
                        Trans.UWordValue = Param.Value.UInt16;
                        Trans.DataType = "Word";
                        break;

                    case "ENUM":
                        Trans.UWordValue = Param.Value.UInt16;
                        Trans.DataType = "WideEnum";
                        break;

                    case "STRING":
                        Trans.StringValue = Param.Value.String;
                        Trans.DataType = "String";
                        break;

                    case "LONG":
                        Trans.FloatValue = Param.Value.UInt32;
                        Trans.DataType = "Long";
                        break;

                    default:
                        Trans.DataType = "???";
                        break;
                }

                Trans.WriteCallback = new Callback(WriteResponse);
                TransManagerRef.QueueRequest(Trans);
            }

            TabsNeedBuilding = true;
        }

        /// <summary>
        /// The reply is matched back to a parameter of DownloadDevice by the transaction's class,
        /// member and instance. A match with State "Success" marks the parameter Written "Yes";
        /// anything else counts as a write fault.
        /// </summary>
        private void WriteResponse(Transaction Trans)
        {
            ParameterClass Param;
            DeviceClass Dev = DownloadDevice;

            TabsNeedRefreshing = true;

            Param = Dev.FindParamViaCMI(Trans.Class, Trans.Member, Trans.Instance);
            if ((Param == null) || (Trans.State != "Success"))
                WriteFaults++;
            else
                Param.Written = "Yes";

            // A response counts toward completion whatever its State is.

            DownloadProgressBarValue++;

            // This mirrors ReadResponse: the counter is decremented only while positive, and
            // reaching zero sets DownloadComplete.
            if (PendingWriteResponses > 0)
            {
                PendingWriteResponses--;
                if (PendingWriteResponses == 0)
                    DownloadComplete = true;
            }
        }

        /// <summary>
        /// Repeats the class/instance read loop of DoUpload, but sends replies to VerifyResponse
        /// and addresses the transactions through DownloadDevice. Verify progress uses the upload
        /// progress pair.
        /// </summary>
        private void DoVerify(DeviceClass Device)
        {
            Transaction Trans;

            UploadProgressBarMaximum = 0;
            UploadProgressBarValue = 0;
            DownloadProgressBarMaximum = 0;
            DownloadProgressBarValue = 0;

            PendingVerifyResponses = 0;
            // The verify tallies are reset here, unlike VerifyFaults.
            VerifyCount = 0;
            VerifyPositives = 0;
            VerifyNegatives = 0;

            // Compute upload progress bar maximum value
            Byte TableIndex;
            foreach (ObjectClass obj in DeviceSelected.Items)
            {
                UploadProgressBarMaximum += ((obj.LastInstance - obj.FirstInstance) + 1);
            }

            // Loop through all classes
            foreach (ObjectClass obj in DeviceSelected.Items)
            {
                // Loop through all instances of a class
                for (TableIndex = obj.FirstInstance; TableIndex <= obj.LastInstance; TableIndex++)
                {
                    Trans = new Transaction();

                    Trans.Command = "ReadClass";
                    Trans.Address = 11;
                    Trans.Instance = TableIndex;
                    Trans.Class = obj.Class;
                    Trans.ReadCallback = new Callback(VerifyResponse);
                    Trans.Object = obj;
                    Trans.Device = UploadDevice;

                    if ((Device.ConnectionType == "Watbus") || (Device.ConnectionType == "WatbusUSB"))
                    {
                        Trans.WatbusDevice = DownloadDevice.WatbusDevice;
                        Trans.Connection = DownloadDevice.WatbusConnections[0];
                    }
                    else
                    {
                        Trans.EcatDevice = DownloadDevice.EtherCATDevice;
                        if (Trans.EcatDevice != null) Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;
                    }

                    TransManagerRef.QueueRequest(Trans);
                    PendingVerifyResponses++;
                }
            }
            TabsNeedBuilding = true;

            VerifyComplete = false;
        }

        /// <summary>
        /// For each returned point, the parameter's current value is kept in UploadValue, then
        /// overwritten with the device's value. The two are compared with ComplexValue's !=
        /// operator, and each matched point is tallied as OK or FAILED. Afterwards Param.Value
        /// holds the device's value in both cases.
        /// </summary>
        private void VerifyResponse(Transaction Trans)
        {
            // A null PointsList still drops the pending count, so that transaction counts toward
            // VerifyComplete.
            if (Trans.PointsList == null)
            {
                UploadProgressBarValue++;
                // A reply without points still consumes its pending slot and a progress step, as
                // in ReadResponse.
                if ((PendingVerifyResponses > 0) && (--PendingVerifyResponses == 0))
                    VerifyComplete = true;
                return;
            }

            ParameterClass Param;
            DeviceClass Dev = DownloadDevice;

            ComplexValue UploadValue;

            foreach (CmiPoint TransItem in Trans.PointsList)
            {
                Param = Dev.FindParamViaCMI(TransItem.Class, TransItem.Member, TransItem.Instance);

                if (Param != null)
                {
                    VerifyCount++;

                    UploadValue = Param.Value;
                    GetParamValueFromTransaction(Param, TransItem);

                    if (UploadValue != Param.Value)
                    {
                        Param.Verified = "FAILED";
                        VerifyNegatives++;
                    }
                    else
                    {
                        Param.Verified = "OK";
                        VerifyPositives++;
                    }
                }
                else
                {
                    // Points with no matching parameter count as verify faults, not as negatives.
                    VerifyFaults++;
                }
            }

            TabsNeedRefreshing = true;
            UploadProgressBarValue++;

            // Reaching zero here sets VerifyComplete, which is what a caller waits on after
            // StartVerify.
            if (PendingVerifyResponses > 0)
            {
                PendingVerifyResponses--;
                if (PendingVerifyResponses == 0)
                    VerifyComplete = true;
            }
        }

        /// <summary>
        /// Queues a ReadClass request for class 1, instance 1 at the given bus address. It sets no
        /// callback and changes no pending counter or progress value.
        /// </summary>
        private void Ping(Byte Address)
        {
            Transaction Trans = new Transaction();

            Trans.Command = "ReadClass";
            Trans.Address = Address;
            Trans.Instance = 1;
            Trans.Class = 1;
            Trans.EcatDevice = UploadDevice.EtherCATDevice;
            Trans.WatbusDevice = UploadDevice.WatbusDevice;

            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// The point's DataType is cast to DataTypes to choose which ComplexValue field receives
        /// the value. Signed and unsigned forms of a size share a field. Long's Int32 is cast to
        /// UInt32, so -1 becomes 4294967295 under C#'s default unchecked conversion. Enum takes the
        /// byte form and WideEnum the 16-bit form. Any type not listed leaves the parameter
        /// unchanged.
        /// </summary>
        private void GetParamValueFromTransaction(ParameterClass Param, CmiPoint TransItem)
        {
            switch ((DataTypes)TransItem.DataType)
            {
                case DataTypes.Byte:
                    Param.Value.Byte = TransItem.ByteValue;
                    break;
                case DataTypes.UByte:
                    Param.Value.Byte = TransItem.ByteValue;
                    break;
                case DataTypes.UWord:
                    Param.Value.UInt16 = TransItem.UInt16Value;
                    break;
                case DataTypes.Word:
                    Param.Value.UInt16 = TransItem.UInt16Value;
                    break;
                case DataTypes.ULong:
                    Param.Value.UInt32 = TransItem.UInt32Value;
                    break;
                case DataTypes.Long:
                    Param.Value.UInt32 = (UInt32)TransItem.Int32Value;
                    break;
                case DataTypes.Float:
                    Param.Value.Float = TransItem.FloatValue;
                    break;
                case DataTypes.Enum:
                    Param.Value.Enum = TransItem.ByteValue;
                    break;
                case DataTypes.WideEnum:
                    Param.Value.Enum = TransItem.UInt16Value;
                    break;
                case DataTypes.String:
                    Param.Value.String = TransItem.StringValue;
                    break;
            }
        }

    }
}
