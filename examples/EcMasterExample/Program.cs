// Example of the EtherCAT master wrapper (001): starts the master on the bus, and for each slave
// reads its identity object (0x1018) into COE_OBJ1018 and its first parameter object (0x2000)
// into a process image, read back with the CMyApp process-image helpers, printing what it reads.
// Usage: EcMasterExample.exe ENIFILE (the bus configuration file; the simulated master only
// checks that it exists).
using System;
using System.IO;
using System.Runtime.InteropServices;
using EcMasterDotNet;

namespace EcMasterExample
{
    public static class Program
    {
        /// <summary>
        /// Timeout in milliseconds for each state change and each SDO upload.
        /// </summary>
        const uint cTIMEOUT_MS = 5000;

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: EcMasterExample.exe ENIFILE");
                // Exit codes: 2 for wrong usage, 1 when the master does not reach PREOP, and 0
                // otherwise.
                return 2;
            }
            CEcMasterDotNet master = new CEcMasterDotNet();
            DN_EC_T_INITMASTERPARMS init = new DN_EC_T_INITMASTERPARMS();
            // The validation patterns and versions are taken from the wrapper's own constants, so
            // the structures carry the values it expects.
            init.dwValPattern = CEcMasterDotNet.s_ATECAT_VALIDATION_PATTERN;
            init.dwVersion = CEcMasterDotNet.s_ATECAT_VERSION;
            init.MasterConfig = new DN_EC_T_MASTER_CONFIG();
            init.MasterConfig.dwValPattern = CEcMasterDotNet.s_ATECAT_VALIDATION_PATTERN;
            // 20000 µs gives a 20 ms bus cycle, with room for up to 512 slaves.
            init.MasterConfig.dwBusCycleTimeUsec = 20000;
            init.wMaxBusSlaves = 512;
            init.oLinkParms = new LINK_DEV_PARAM();
            init.oLinkParms.dwValidationPattern = CEcMasterDotNet.s_LINK_LAYER_DEV_PARAM_PATTERN;
            init.oLinkParms.dwDevParamVersion = CEcMasterDotNet.s_LINK_LAYER_DEV_PARAM_VERSION;
            init.oLinkParms.szDriverIdent = "Pcap";

            REGISTERRESULTS client;
            // Each step runs only if every step before it succeeded, so result holds the first
            // error. The line printed after shows the state and slave count whichever step failed.
            ECError result = master.InitMaster(0, init, null, false);
            if (result == ECError.EC_NOERROR)
                result = master.ConfigureMaster(new FileInfo(args[0]));
            if (result == ECError.EC_NOERROR)
                result = master.RegisterClient(out client);
            if (result == ECError.EC_NOERROR)
                result = master.SetMasterState(cTIMEOUT_MS, DN_EC_T_STATE.PREOP);
            Console.WriteLine("master: " + result + ", state " + master.GetMasterState() + ", " + master.GetNumConnectedSlaves() + " slaves");
            if (result != ECError.EC_NOERROR)
            {
                return 1;
            }

            for (ushort position = 0; position < master.GetNumConnectedSlaves(); position++)
            {
                // auto-increment addresses count down from 0: 0, 0xFFFF, 0xFFFE, ...
                uint slave = master.GetSlaveIdAtPosition((ushort)(0 - position));
                ushort fixedAddress;
                master.GetSlaveFixedAddr(slave, out fixedAddress);

                byte[] data = new byte[256];
                uint length;
                // Subindex 0 with SDO_COMPLETE asks for the whole object in one upload. length
                // receives the number of bytes actually received, at most the buffer's 256.
                result = master.CoeSdoUpload(slave, 0x1018, 0, data, (uint)data.Length, out length, cTIMEOUT_MS, (uint)EMailBoxFlags.SDO_COMPLETE);
                // The identity line is printed even when this upload failed, and its status is
                // printed beside the fields so a failure shows.
                COE_OBJ1018 identity = new COE_OBJ1018(data);
                Console.WriteLine(string.Format("slave {0} (address {1}): identity {2}, vendor 0x{3:X8}, product 0x{4:X8}, revision 0x{5:X8}, serial {6}",
                    slave, fixedAddress, result, identity.dwVendorID, identity.dwProductcode, identity.dwRevision, identity.dwSerialnumber));

                // the loop parameters, one 32-bit entry per member from subindex 1, as an image
                result = master.CoeSdoUpload(slave, 0x2000, 1, data, (uint)data.Length, out length, cTIMEOUT_MS, (uint)EMailBoxFlags.SDO_COMPLETE);
                if (result != ECError.EC_NOERROR)
                {
                    Console.WriteLine("slave " + slave + ": parameters " + result);
                    continue;
                }
                // The image is unmanaged memory sized to the uploaded bytes. The finally block
                // frees it even if a read throws.
                IntPtr image = Marshal.AllocHGlobal((int)length);
                try
                {
                    // Copies only the received bytes, so SetPdByte is given exactly length bytes
                    // to place at offset 0.
                    byte[] entries = new byte[length];
                    Array.Copy(data, entries, length);
                    CMyApp.SetPdByte(image, 0, ref entries);
                    byte[] outputPercent;
                    // (0x1A - 1) * 4 = 100, the first byte of the 26th 32-bit entry when entries
                    // count from subindex 1. One byte is read from there.
                    CMyApp.GetPdByte(image, (0x1A - 1) * 4, 1, out outputPercent);
                    // GetBytes followed by ToSingle reinterprets each returned 32-bit word's bits
                    // as a float, without converting the number. The arguments 0x2D - 1 = 44 and
                    // 0x23 - 1 = 34 are passed as they stand.
                    Console.WriteLine(string.Format("slave {0}: parameters, {1} bytes: output percent {2}, set point {3}, process value {4}",
                        slave, length, outputPercent[0],
                        BitConverter.ToSingle(BitConverter.GetBytes(CMyApp.GetPdDWord(image, 0x2D - 1)), 0),
                        BitConverter.ToSingle(BitConverter.GetBytes(CMyApp.GetPdDWord(image, 0x23 - 1)), 0)));
                }
                finally
                {
                    Marshal.FreeHGlobal(image);
                }
            }
            // Takes the master back to INIT before leaving.
            master.SetMasterState(cTIMEOUT_MS, DN_EC_T_STATE.INIT);
            return 0;
        }
    }
}
