// Stand-in for the native EtherCAT master library and the bus behind it: the hardware is
// simulated. A SimulatedSlave is one slave device on the simulated bus, with its EtherCAT state
// and its CoE object dictionary. Values are little-endian, as on the bus.
using System;
using System.Collections.Generic;
using System.Text;

namespace EcMasterDotNet
{
    /// <summary>
    /// One subindex of an object: its bytes and whether an SDO download may change them.
    /// </summary>
    internal class SimEntry
    {
        public byte[] Data;
        public bool Writable;

        public SimEntry(byte[] abyData, bool bWritable)
        {
            Data = abyData;
            Writable = bWritable;
        }
    }

    /// <summary>
    /// A VAR object keeps its one value at subindex 0. A record (or array) answers subindex 0
    /// with its number of entries, as one byte, and keeps its entries at subindexes 1 to N.
    /// </summary>
    internal class SimObject
    {
        public bool IsRecord;
        public SortedDictionary<byte, SimEntry> Entries = new SortedDictionary<byte, SimEntry>();
    }

    internal partial class SimulatedSlave
    {
        /// <summary>parameter objects (the loops): base index, index step per instance, instances, entries</summary>
        public const ushort ParamBaseIndex = 0x2000;
        public const ushort ParamIndexStep = 0x10;
        public const int ParamInstances = 2;
        public const int ParamMembers = 0x2D;

        /// <summary>store-to-non-volatile command object; sub 1 takes the 4 signature bytes</summary>
        public const ushort SaveNvIndex = 0xFBF2;
        public static readonly byte[] SaveNvSignature = { 0x65, 0x76, 0x61, 0x73 };

        public ushort FixedAddress;
        public DN_EC_T_STATE State = DN_EC_T_STATE.INIT;
        public string DeviceName;

        /// <summary>number of accepted store commands (object 0xFBF2:1)</summary>
        public int NvStoreCount;

        private readonly Dictionary<ushort, SimObject> m_oDictionary = new Dictionary<ushort, SimObject>();

        public SimulatedSlave(ushort wFixedAddress, string szDeviceName, string szFirmware,
            uint dwVendorId, uint dwProductCode, uint dwRevision, uint dwSerialNumber)
        {
            FixedAddress = wFixedAddress;
            DeviceName = szDeviceName;

            AddVar(0x1008, Encoding.ASCII.GetBytes(szDeviceName), false);
            AddVar(0x100A, Encoding.ASCII.GetBytes(szFirmware), false);
            AddRecord(0x1018, false, dwVendorId, dwProductCode, dwRevision, dwSerialNumber);

            // Parameter objects of loop n (1-based) sit at 0x2000 + (n - 1) * 0x10, as the
            // Dashboard's DeviceData/Objects.csv maps its Loop class: the subindex is the member id
            // of DeviceData/Loop.csv and every entry is a 32-bit value (a REAL as its float bits).
            // Entries no member names stay 0.
            for (int n = 1; n <= ParamInstances; n++)
            {
                uint[] adwValues = new uint[ParamMembers];
                adwValues[0x1A - 1] = 25;                                                   // Output Percent
                adwValues[0x2D - 1] = BitConverter.ToUInt32(BitConverter.GetBytes(75.0f), 0); // Set Point
                adwValues[0x23 - 1] = BitConverter.ToUInt32(BitConverter.GetBytes(72.5f), 0); // Process Value
                adwValues[0x24 - 1] = 62;                                                   // Loop Mode: Off
                adwValues[0x25 - 1] = 1500;                                                 // Tune State: Idle
                AddRecord((ushort)(ParamBaseIndex + (n - 1) * ParamIndexStep), true, adwValues);
            }

            AddRecord(SaveNvIndex, true, 0u);
            if (szDeviceName.StartsWith("RMZ"))
            {
                AddRmzSlots();
            }
        }

        public uint ReadIdentity(byte bySubIndex)
        {
            return BitConverter.ToUInt32(m_oDictionary[0x1018].Entries[bySubIndex].Data, 0);
        }

        private void AddVar(ushort wIndex, byte[] abyData, bool bWritable)
        {
            SimObject oObj = new SimObject();
            oObj.Entries[0] = new SimEntry(abyData, bWritable);
            m_oDictionary[wIndex] = oObj;
        }

        private void AddRecord(ushort wIndex, bool bWritable, params uint[] adwValues)
        {
            SimObject oObj = new SimObject();
            oObj.IsRecord = true;
            for (int i = 0; i < adwValues.Length; i++)
            {
                oObj.Entries[(byte)(i + 1)] = new SimEntry(BitConverter.GetBytes(adwValues[i]), bWritable);
            }
            m_oDictionary[wIndex] = oObj;
        }

        /// <summary>
        /// SDO upload. Complete access reads a record from subindex 0 (count byte, one padding
        /// byte, then the entries packed) or from subindex 1 (the entries only).
        /// </summary>
        public ECError Upload(ushort wIndex, byte bySubIndex, bool bComplete, out byte[] abyData)
        {
            abyData = null;
            SimObject oObj;
            if (!m_oDictionary.TryGetValue(wIndex, out oObj))
            {
                return ECError.EC_SDO_ABORTCODE_INDEX;
            }

            if (bComplete)
            {
                if (!oObj.IsRecord || bySubIndex > 1)
                {
                    return ECError.EC_SDO_ABORTCODE_ACCESS;
                }
                List<byte> oBytes = new List<byte>();
                if (bySubIndex == 0)
                {
                    oBytes.Add((byte)oObj.Entries.Count);
                    oBytes.Add(0);
                }
                foreach (SimEntry oEntry in oObj.Entries.Values)
                {
                    oBytes.AddRange(oEntry.Data);
                }
                abyData = oBytes.ToArray();
                return ECError.EC_NOERROR;
            }

            if (oObj.IsRecord && bySubIndex == 0)
            {
                abyData = new byte[] { (byte)oObj.Entries.Count };
                return ECError.EC_NOERROR;
            }
            SimEntry oFound;
            if (!oObj.Entries.TryGetValue(bySubIndex, out oFound))
            {
                return ECError.EC_SDO_ABORTCODE_OFFSET;
            }
            abyData = (byte[])oFound.Data.Clone();
            return ECError.EC_NOERROR;
        }

        /// <summary>
        /// SDO download. The length must match the entry's size (for complete access, the whole
        /// record laid out as Upload returns it), and a later upload returns the bytes written.
        /// </summary>
        public ECError Download(ushort wIndex, byte bySubIndex, bool bComplete, byte[] abyData)
        {
            SimObject oObj;
            if (!m_oDictionary.TryGetValue(wIndex, out oObj))
            {
                return ECError.EC_SDO_ABORTCODE_INDEX;
            }

            if (bComplete)
            {
                if (!oObj.IsRecord || bySubIndex > 1)
                {
                    return ECError.EC_SDO_ABORTCODE_ACCESS;
                }
                int nOffset = bySubIndex == 0 ? 2 : 0;
                int nSize = nOffset;
                foreach (SimEntry oEntry in oObj.Entries.Values)
                {
                    if (!oEntry.Writable)
                    {
                        return ECError.EC_SDO_ABORTCODE_READONLY;
                    }
                    nSize += oEntry.Data.Length;
                }
                ECError eSize = CheckSize(abyData.Length, nSize);
                if (eSize != ECError.EC_NOERROR)
                {
                    return eSize;
                }
                if (bySubIndex == 0 && abyData[0] != oObj.Entries.Count)
                {
                    return ECError.EC_SDO_ABORTCODE_DATA_RANGE;
                }
                foreach (SimEntry oEntry in oObj.Entries.Values)
                {
                    Array.Copy(abyData, nOffset, oEntry.Data, 0, oEntry.Data.Length);
                    nOffset += oEntry.Data.Length;
                }
                return ECError.EC_NOERROR;
            }

            if (oObj.IsRecord && bySubIndex == 0)
            {
                return ECError.EC_SDO_ABORTCODE_READONLY;
            }
            SimEntry oFound;
            if (!oObj.Entries.TryGetValue(bySubIndex, out oFound))
            {
                return ECError.EC_SDO_ABORTCODE_OFFSET;
            }
            if (!oFound.Writable)
            {
                return ECError.EC_SDO_ABORTCODE_READONLY;
            }
            ECError eRes = CheckSize(abyData.Length, oFound.Data.Length);
            if (eRes != ECError.EC_NOERROR)
            {
                return eRes;
            }
            if (wIndex == SaveNvIndex && bySubIndex == 1)
            {
                for (int i = 0; i < SaveNvSignature.Length; i++)
                {
                    if (abyData[i] != SaveNvSignature[i])
                    {
                        return ECError.EC_SDO_ABORTCODE_TRANSFER;
                    }
                }
                NvStoreCount++;
            }
            Array.Copy(abyData, oFound.Data, abyData.Length);
            return ECError.EC_NOERROR;
        }

        private static ECError CheckSize(int nGiven, int nExpected)
        {
            if (nGiven > nExpected)
            {
                return ECError.EC_SDO_ABORTCODE_DATA_SIZE1;
            }
            if (nGiven < nExpected)
            {
                return ECError.EC_SDO_ABORTCODE_DATA_SIZE2;
            }
            return ECError.EC_NOERROR;
        }
    }
}
