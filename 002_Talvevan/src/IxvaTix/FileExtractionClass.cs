/*
 * Mounts a named drive on a device from a background thread and reports the outcome through
 * ReadCompleteCallback. The constructor prepares the thread and DoExtract starts it. The thread
 * queues a WriteSingle carrying the drive name, then polls two volatile flags that MountResponse
 * sets from the transaction's callback. If the transaction ends in state "Exception", the callback
 * gets an error text; otherwise the read and eject steps run.
 */
using System;
using System.Threading;

namespace Talvevan.IxvaTix
{
    class FileExtractionClass
    {
        Thread FileTransationThread;
        /// <summary>
        /// Written by MountResponse and read by the polling loop on another thread; volatile keeps
        /// the loop seeing the updates.
        /// </summary>
        volatile bool DriveMounted;
        volatile bool ExceptionHappened;
        public string Drive;
        public string File;
        public DeviceClass Device;
        public CompleteCallback ReadCompleteCallback;


        public FileExtractionClass(string DriveName, string FileName, DeviceClass DeviceRef)
        {
            Drive = DriveName;
            File = FileName;
            Device = DeviceRef;
            ExceptionHappened = false;
            FileTransationThread = new Thread(FileAccessTask);
        }
        ~FileExtractionClass()
        {
            Drive = "";
        }
        /// <summary>
        /// Thread.Start throws ThreadStateException on a second call, so each instance can extract
        /// only once.
        /// </summary>
        public void DoExtract()
        {
            FileTransationThread.Start();
        }
        private void FileAccessTask()
        {
            // With no device the thread ends without calling back, so the caller never gets a
            // result.
            if (Device == null)
                return;
            MountDrive();
            if (ExceptionHappened)
            {
                if (ReadCompleteCallback != null)
                    ReadCompleteCallback("Exception in File Connection");
            }
            else
            {
                ReadFile();
                EjectDrive();
            }
        }
        private void MountDrive()
        {
            DriveMounted = false;
            SendMountCommand();
            // Polls every 100 ms and keeps waiting as long as neither flag is set.
            while ((!DriveMounted) && (!ExceptionHappened))
            {
                Thread.Sleep(100);
            }
        }
        private void EjectDrive()
        {

        }
        private void ReadFile()
        {
            if (ReadCompleteCallback != null)
                ReadCompleteCallback("Here is the file!");
        }
        private void SendMountCommand()
        {
            Transaction Trans = new Transaction();

            Trans.Device = Device;
            Trans.Command = "WriteSingle";				//Command Action
            Trans.Instance = 1;										//Instance Number
            Trans.Class = 1;											//Class Number 
            Trans.ReadCallback = MountResponse;				//Call Back function 
            Trans.Member = 50;										//Member Number
            Trans.CoeIndex = 132;									//Write Mounted Drive Name
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = "String";	//Type of Written Value
            Trans.StringValue = Drive;											//Value
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;
            Device.TransManagerRef.QueueRequest(Trans);
        }
        private void MountResponse(Transaction Trans)
        {
            if (Trans.State == "Exception")
            {
                ExceptionHappened = true;
            }
            else
            {
                DriveMounted = true;
            }
        }
    }
}
