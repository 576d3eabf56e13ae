/*
 * Performs one read or write transaction against an EtherCAT device through the EcatMaster library
 * and hands the finished transaction back through a concurrent queue. HandleTransaction dispatches
 * on the command text, turns read replies into CmiPoint entries that also load each matching
 * member's ComplexValue, stamps the result "Success" or "Failed" and enqueues it. GetNextResponse
 * is the consumer side, taking results one at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using EcatMaster;

namespace Talvevan
{
    public class EtherCatClientClass
    {
        public EcatMaster.WatloweCatMasterClass EcatMaster;
        public ConcurrentQueue<Transaction> RxQueue;                        //queue where we drop responses

        public EtherCatClientClass()
        {
            EcatMaster = new EcatMaster.WatloweCatMasterClass();     //EcatMaster is a class that is NOT multi-thread safe, so only use it in the data access thread
            RxQueue = new ConcurrentQueue<Transaction>();
        }

        /// <summary>
        /// A transaction without an EcatDevice returns at once and is never enqueued. PointsList is
        /// replaced before dispatch, so earlier results on a reused transaction are dropped. An
        /// unknown command leaves Ok false and reports "Failed".
        /// </summary>
        public void HandleTransaction(Transaction Trans)
        {
            EcatMaster.WatloweCatMasterClass.eCatMasterRC RetVal;
            EcatMaster.EtherCATDeviceInfoClass EcDeviceInfo;

            byte[] Buffer = new byte[400];
            bool Ok = false;

            if (Trans.EcatDevice == null) return;
            EcDeviceInfo = Trans.EcatDevice;

            Trans.PointsList = new List<CmiPoint>();

            switch (Trans.Command)
            {
                case "ReadClass":
                    RetVal = EcatMaster.ReadCompleteObject(EcDeviceInfo, Trans.CoeIndex, ref Buffer);
                    Ok = RetVal == global::EcatMaster.WatloweCatMasterClass.eCatMasterRC.EC_NOERROR;
                    if (Ok)
                    {
                        ParseClassResponse(Buffer, Trans);
                    }

                    // This second read reuses Buffer after parsing and its return code isn't
                    // checked, so the reported state reflects only the complete-object read.
                    RetVal = EcatMaster.ReadSingle(EcDeviceInfo, 0x2000, 0x15, ref Buffer);
                    break;

                case "ReadSingle":
                    RetVal = EcatMaster.ReadSingle(EcDeviceInfo, Trans.CoeIndex, Trans.Member, ref Buffer);
                    Ok = RetVal == global::EcatMaster.WatloweCatMasterClass.eCatMasterRC.EC_NOERROR;
                    if (Ok)
                    {
                        ParseSingleResponse(Buffer, Trans);
                    }
                    break;

                case "WriteClass":
                    // A WriteClass transaction carries one member's value, as UploadServiceClass
                    // builds it, so that entry is written and the object's others stay.
                    BuildWriteSingle(ref Buffer, Trans);
                    RetVal = EcatMaster.WriteSingle(EcDeviceInfo, Trans.CoeIndex, Trans.Member, Buffer);
                    Ok = RetVal == global::EcatMaster.WatloweCatMasterClass.eCatMasterRC.EC_NOERROR;
                    break;

                case "WriteSingle":
                    BuildWriteSingle(ref Buffer, Trans);
                    RetVal = EcatMaster.WriteSingle(EcDeviceInfo, Trans.CoeIndex, Trans.Member, Buffer);
                    Ok = RetVal == global::EcatMaster.WatloweCatMasterClass.eCatMasterRC.EC_NOERROR;
                    break;
            }

            Trans.State = Ok ? "Success" : "Failed";
            RxQueue.Enqueue(Trans);
        }

        /// <summary>
        /// Looks up the member by the transaction's CoE index and subindex and records a point for
        /// it; a subindex with no matching member adds nothing.
        /// </summary>
        public void ParseSingleResponse(byte[] Buffer, Transaction Trans)
        {
            DeviceClass TargetDevice;
            MemberDataClass MemberData;
            CmiPoint NewPoint;
            ushort BaseCoeIndex;
            byte Instance;

            byte NumberOfMembers = Buffer[0];
            TargetDevice = Trans.Device;
            BaseCoeIndex = Trans.CoeIndex;

            MemberData = TargetDevice.FindParamViaCoE(BaseCoeIndex, Trans.CoeSubIndex);
            if (MemberData != null)
            {
                NewPoint = new CmiPoint();
                NewPoint.Class = Trans.Class;
                NewPoint.Member = Trans.CoeSubIndex;
                // The instance comes from the middle bits of the CoE index: 0x2035 & 0xFF0 is
                // 0x030, shifted right by 4 gives 3, plus 1 is instance 4.
                BaseCoeIndex = (ushort)(BaseCoeIndex & 0xFF0);
                NewPoint.Instance = (byte)((BaseCoeIndex >> 4) + 1);
                MemberData.Value.LoadViaCmiPoint(NewPoint);
                Trans.PointsList.Add(NewPoint);
            }
        }

        public void ParseClassResponse(byte[] Buffer, Transaction Trans)
        {
            DeviceClass TargetDevice;
            MemberDataClass MemberData;
            CmiPoint NewPoint;
            ushort BaseCoeIndex;

            // The reply's first byte is taken as the member count, and members 1 through that
            // count are looked up at the same base index; members the device doesn't describe are
            // skipped.
            byte NumberOfMembers = Buffer[0];
            TargetDevice = Trans.Device;
            BaseCoeIndex = Trans.CoeIndex;

            for (byte i = 1; i <= NumberOfMembers; i++)
            {
                MemberData = TargetDevice.FindParamViaCoE(BaseCoeIndex, i);
                if (MemberData != null)
                {
                    NewPoint = new CmiPoint();
                    NewPoint.Class = Trans.Class;
                    NewPoint.Member = i;
                    ushort InstanceIndex = (ushort)(BaseCoeIndex & 0xFF0);
                    NewPoint.Instance = (byte)((InstanceIndex >> 4) + 1);
                    MemberData.Value.LoadViaCmiPoint(NewPoint);
                    Trans.PointsList.Add(NewPoint);
                }
            }
        }

        /// <summary>
        /// Replaces Buffer with a new array sized to the value: 4 bytes for "Float", 2 for "USINT"
        /// or "UByte" with the byte widened to Int16, and UWordValue's size otherwise. BitConverter
        /// uses machine byte order, so ByteValue 5 gives {0x05, 0x00} on a little-endian host. Type
        /// names match case-sensitively.
        /// </summary>
        private void BuildWriteSingle(ref byte[] Buffer, Transaction Trans)
        {
            switch (Trans.DataType)
            {
                case "Float":       
                    Buffer = BitConverter.GetBytes(Trans.FloatValue);
                    break;
                case "USINT":
                case "UByte":
                    Buffer = BitConverter.GetBytes((Int16)Trans.ByteValue);
                    break;
                default:            //16bit value
                    Buffer = BitConverter.GetBytes(Trans.UWordValue);
                    break;
            }
        }

        public Transaction GetNextResponse()
        {
            // Returns null when nothing is waiting, or when another consumer empties the queue
            // between this check and TryDequeue.
            if (RxQueue.Count == 0) return null;
            else
            {
                try
                {
                    Transaction Trans;
                    if (RxQueue.TryDequeue(out Trans)) return Trans;
                    return null;
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
