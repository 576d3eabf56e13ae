// Stand-in: the native structs of the EtherCAT master library that 001 names but does not
// define. The native library is not part of this repository; each struct holds only the
// fields that 001 reads.
using System;
using System.Runtime.InteropServices;

namespace EcMasterDotNet
{
    /// <summary>notification parameters handed to the native callbacks (no field is read)</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _EC_T_NOTIFYPARMS
    {
    }

    /// <summary>operating system parameters of the master's init (no field is read)</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _EC_T_OS_INIT_DESC
    {
    }

    /// <summary>identity object 0x1018, packed: 2 + 4 * 4 bytes</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _EC_T_OBJ1018
    {
        public ushort wSubIndex0;
        public uint dwVendorID;
        public uint dwProductcode;
        public uint dwRevision;
        public uint dwSerialnumber;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct _EC_T_REGISTERRESULTS
    {
        public uint dwClntId;
        public byte* pbyPDIn;
        public uint dwPDInSize;
        public byte* pbyPDOut;
        public uint dwPDOutSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _EC_T_SB_SLAVEINFO_DESC
    {
        public int eScanBusStatus;
        public uint dwVendorId;
        public uint dwProductCode;
        public uint dwRevisionNumber;
        public uint dwSerialNumber;
    }
}
