/*
 * Checks CMyApp's process-image helpers against unmanaged memory, where byte offsets are plain but
 * word and double-word indexes are scaled by the item size. It also checks that COE_OBJ1018 takes
 * its fields from fixed byte offsets.
 */
using System;
using System.Runtime.InteropServices;
using EcMasterDotNet;
using Xunit;

namespace Talvevan.Tests
{
    public class EcMasterTests
    {
        [Fact]
        public void ProcessImageHelpersSetAndGetBytesWordsAndDoubleWords()
        {
            IntPtr image = Marshal.AllocHGlobal(16);
            try
            {
                // AllocHGlobal leaves the block uninitialized, so all 16 bytes are zeroed first;
                // that makes the untouched bytes in the expected array predictable.
                byte[] zero = new byte[16];
                CMyApp.SetPdByte(image, 0, ref zero);
                byte[] data = { 0x11, 0x22 };
                CMyApp.SetPdByte(image, 1, ref data);
                CMyApp.SetPdWord(image, 2, 0xBEEF);        // words count in 2 bytes: bytes 4 and 5
                CMyApp.SetPdDWord(image, 2, 0x01020304);   // double words in 4: bytes 8 to 11

                byte[] read;
                CMyApp.GetPdByte(image, 0, 12, out read);
                Assert.Equal(new byte[] { 0, 0x11, 0x22, 0, 0xEF, 0xBE, 0, 0, 4, 3, 2, 1 }, read);
                Assert.Equal(0xBEEF, CMyApp.GetPdWord(image, 2));
                Assert.Equal(0x01020304u, CMyApp.GetPdDWord(image, 2));
            }
            finally
            {
                Marshal.FreeHGlobal(image);
            }
        }

        [Fact]
        public void IdentityObjectReadsPackedOffsetsAndIgnoresShortBuffers()
        {
            byte[] bytes = new byte[COE_OBJ1018.SizeOf()];
            BitConverter.GetBytes(0x11223344u).CopyTo(bytes, 2);
            BitConverter.GetBytes(0xCAFEF00Du).CopyTo(bytes, 14);
            COE_OBJ1018 identity = new COE_OBJ1018(bytes);
            Assert.Equal(0x11223344u, identity.dwVendorID);
            Assert.Equal(0xCAFEF00Du, identity.dwSerialnumber);
            // With only 17 bytes, the serial number's four bytes at 14 to 17 do not all fit, and
            // the field stays 0.
            Assert.Equal(0u, new COE_OBJ1018(new byte[17]).dwSerialnumber);
        }
    }
}
