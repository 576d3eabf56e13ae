/*
 * Builds firmware files in fresh temp folders and drives them through SRecordProcessor, alone and
 * through Form1's Flash tab, against DeviceSim. Image lays out a 29-byte header and 150
 * application bytes with their own checksum and last address. WriteS19 cuts that image into
 * S-records and WriteBin writes it as raw bytes. Run attaches to the processor's completion and
 * failure events before starting the update, then blocks until one fires. FlashOverSerial wraps
 * Run with a serial link of its own and then waits for the processor to close that link. Hardware
 * id 99 is the id the controller shows, and 98 is the mismatching one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;
using Talvevan.FlashLoader;
using Talvevan.Services;
using Talvevan.SRecord;
using Xunit;

namespace Talvevan.Tests
{
    /// <summary>
    /// Firmware flashing through the bootloader as Form1 joins it, on DeviceSim over the serial
    /// link stand-in (hardware id 99), and the rules it rests on. The firmware files are made here.
    /// </summary>
    [Collection("DeviceSim")]
    public class FlashTests
    {
        /// <summary>
        /// Lets reflection reach non-public instance members, here TreeView.OnNodeMouseClick and
        /// FlashLoadGuiClass.ExamineFile, so the tests can stand in for a mouse click and the file
        /// dialog.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
        /// <summary>
        /// The header record is written at this address, and the same value goes to
        /// ConstructSRecord, where a record at this address comes back as SRecordDeviceInformation
        /// rather than as a data sequence.
        /// </summary>
        const uint MetaData = 0x08038000;

        /// <summary>
        /// An S-record line: type, address, data and the one's complement checksum.
        /// </summary>
        static string Record(char type, uint address, IEnumerable<byte> data)
        {
            // S2 and S8 records use 3 address bytes, S3 and S7 use 4, and every other type, S0 and
            // S1 included, uses 2.
            int addressBytes = "28".Contains(type) ? 3 : "37".Contains(type) ? 4 : 2;
            // The count byte covers the address, the data and the one checksum byte, but not
            // itself. S1 with 3 data bytes gives 2 + 3 + 1 = 6.
            List<byte> bytes = new List<byte> { (byte)(addressBytes + data.Count() + 1) };
            // The address goes out big-endian, most significant byte first, and any bits above the
            // address width are dropped.
            for (int i = addressBytes - 1; i >= 0; i--)
                bytes.Add((byte)(address >> (8 * i)));
            bytes.AddRange(data);
            // The checksum is the complement of the low byte of the sum of count, address and
            // data. For "S1060010AABBCCB8" the sum is 06+00+10+AA+BB+CC = 0x247, the low byte is
            // 0x47, and ~0x47 gives B8.
            return "S" + type + string.Concat(bytes.Select(b => b.ToString("X2"))) + ((byte)~bytes.Sum(b => b)).ToString("X2");
        }

        /// <summary>
        /// A firmware image from the given address: the header (image checksum, last address,
        /// hardware id, versions 6.01.02, software id, branch, model), then application bytes.
        /// </summary>
        static List<byte> Image(byte hardwareId, uint start)
        {
            byte[] model = Encoding.ASCII.GetBytes("PM3C1CA-AAAAAAA\0");
            // The first six zeros hold the places of the checksum and last address until the rest
            // is known. After them come hardware id, version 6.1.2, software id 12, branch 0 and
            // the model length, 16 with the terminating zero.
            List<byte> image = new List<byte> { 0, 0, 0, 0, 0, 0, hardwareId, 6, 1, 2, 12, 0, (byte)model.Length };
            image.AddRange(model);
            for (int i = 0; i < 150; i++)
                image.Add((byte)(i * 7));
            // The placeholders come out first, so the checksum sums only the 173 bytes that follow
            // them.
            image.RemoveRange(0, 6);
            // The 16-bit sum is wrapped to ushort, and both values go in BitConverter's byte
            // order. The last address is start + 173 + 5 = start + 178, the address of the final
            // byte of the 179-byte image.
            image.InsertRange(0, BitConverter.GetBytes((ushort)image.Sum(b => b)).Concat(BitConverter.GetBytes(start + (uint)image.Count + 5)));
            return image;
        }

        static string TempFile(string name)
        {
            // Each call gets its own Guid folder, so the same file name can be written many times
            // in one run without clashing. The folders are not removed afterwards.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// An .s19 file: block header, the header record at the meta data address, 16-byte data
        /// records, end of block; the data record numbered skip is left out.
        /// </summary>
        static string WriteS19(byte hardwareId, int skip = -1)
        {
            List<byte> image = Image(hardwareId, MetaData);
            // The first 29 bytes are the whole header: 6 bytes of checksum and address, 7 id and
            // version bytes, and the 16-byte model.
            List<string> lines = new List<string> { Record('0', 0, Encoding.ASCII.GetBytes("flash")), Record('3', MetaData, image.Take(29)) };
            // The 150 bytes after the header make 9 full records and one of 6 bytes. With skip =
            // 2, the record for offsets 61 to 76 is left out, leaving a gap in the image.
            for (int at = 29, n = 0; at < image.Count; at += 16, n++)
                if (n != skip)
                    lines.Add(Record('3', MetaData + (uint)at, image.Skip(at).Take(16)));
            // The S7 record ends the block with a 4-byte address and no data.
            lines.Add(Record('7', MetaData, new byte[0]));
            string path = TempFile("firmware.s19");
            File.WriteAllLines(path, lines);
            return path;
        }

        static string WriteBin(byte hardwareId)
        {
            string path = TempFile("firmware.bin");
            // Here the header's last address is worked out from 0x0803F000, because the raw file
            // itself carries no addresses.
            File.WriteAllBytes(path, Image(hardwareId, 0x0803F000).ToArray());
            return path;
        }

        /// <summary>
        /// Runs the processor's update and returns the failure it reports, or null when it
        /// completes.
        /// </summary>
        static Exception Run(SRecordProcessor processor, string file)
        {
            Exception failure = null;
            // A ManualResetEvent stays set, so an end event raised before WaitOne is reached still
            // releases the wait.
            ManualResetEvent done = new ManualResetEvent(false);
            processor.FileName = file;
            processor.UpdateComplete += (o, e) => done.Set();
            // Completion leaves failure null. Failure stores the record's ExceptionStatus before
            // releasing the waiter.
            processor.UpdateFailed += (o, e) => { failure = e.ExceptionStatus; done.Set(); };
            processor.UpdateDevice();
            Assert.True(done.WaitOne(60000), "the update never ended");
            return failure;
        }

        static WatbusEventArgs Controller()
        {
            // Hardware id 99 is the one the files from WriteS19(99) and WriteBin(99) carry. Files
            // made with 98 must be refused.
            return new WatbusEventArgs { deviceType = DeviceType.Controller, zone = 1, hardwareId = 99 };
        }

        /// <summary>
        /// Flashes the controller at zone 1 over a serial link of its own; the processor closes
        /// the link when it ends.
        /// </summary>
        static Exception FlashOverSerial(string file)
        {
            // Polls for up to 50 × 100 ms = 5 s until a serial location is available before asking
            // for the link.
            for (int i = 0; i < 50 && WatbusFactory.AvailableLocations(InterfaceType.Serial).Count == 0; i++)
                Thread.Sleep(100);
            WatbusConnection link = (WatbusConnection)WatbusFactory.GetWatbusConnection(InterfaceType.Serial, "0");
            ManualResetEvent closed = new ManualResetEvent(false);
            // The handler is attached before the update starts, so a close that happens during Run
            // is still recorded.
            link.BusClosed += (o, e) => closed.Set();
            SRecordProcessor processor = new SRecordProcessor();
            processor.SelectDevice(Controller());
            processor.SetConnection(link);
            Exception failure = Run(processor, file);
            Assert.True(closed.WaitOne(10000), "the link stayed open");
            return failure;
        }

        static T Find<T>(Form1 form, string name) where T : Control
        {
            // Searches all nested controls. An absent name throws at [0] rather than returning
            // null.
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void FlashTabRefusesAFileForAnotherDeviceAndFlashesOneMadeForTheController()
        {
            string other = WriteS19(98);
            string good = WriteS19(99);
            DashboardCoreTests.WithDashboard(s => s.SerialPort = "COM0", form =>
            {
                DeviceClass device = Assert.Single(form.Devices);
                Find<TabControl>(form, "tabControl1").SelectedTab = Find<TabPage>(form, "tabPageFlash");
                Find<Button>(form, "buttonFlashSetup").PerformClick();
                TreeView tree = Find<TreeView>(form, "treeViewFlash");
                TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Tag == device);
                // Raises the tree's NodeMouseClick the way a left click on the device's row would.
                typeof(TreeView).GetMethod("OnNodeMouseClick", Hidden).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
                Assert.Contains("HW ID:      99", Find<Label>(form, "labelFlashDevice").Text);

                // SelectFile's dialog puts the name in the box and examines the file
                MethodInfo examine = typeof(FlashLoadGuiClass).GetMethod("ExamineFile", Hidden);
                ListBox status = Find<ListBox>(form, "listBoxFlashStatus");
                Find<TextBox>(form, "textBoxFlashFile").Text = other;
                examine.Invoke(form.FlashLoad, new object[] { other });
                Assert.EndsWith("Incompatible File", Find<Label>(form, "labelFlashFile").Text);
                Find<Button>(form, "buttonFlashload").PerformClick();
                Assert.Equal("File incompatible with Device", status.Items.Cast<string>().Last());
                // a file that ends after its header line is invalid
                string headerOnly = Path.GetFullPath("header-only.s19");
                // The checksum is correct (sum 0xE4, complement 0x1B), so the file fails only
                // because nothing follows its header.
                File.WriteAllText(headerOnly, "S00600004844521B\n");
                examine.Invoke(form.FlashLoad, new object[] { headerOnly });
                Assert.Equal("Invalid File", status.Items.Cast<string>().Last());
                File.Delete(headerOnly);

                Find<TextBox>(form, "textBoxFlashFile").Text = good;
                examine.Invoke(form.FlashLoad, new object[] { good });
                Assert.Contains("Revision:   6.1.2", Find<Label>(form, "labelFlashFile").Text);
                // a click on a row without a device leaves none to flash
                typeof(TreeView).GetMethod("OnNodeMouseClick", Hidden).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node.Parent, MouseButtons.Left, 1, 0, 0) });
                Find<Button>(form, "buttonFlashload").PerformClick();
                Assert.Equal("No Device Selected", status.Items.Cast<string>().Last());
                typeof(TreeView).GetMethod("OnNodeMouseClick", Hidden).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
                Find<Button>(form, "buttonFlashload").PerformClick();
                DashboardCoreTests.PumpUntil(() => status.Items.Contains("Program Complete") || status.Items.Contains("Programming FAILED"));
                List<string> lines = status.Items.Cast<string>().Select(l => l.Trim()).ToList();
                Assert.Contains("Program Complete", lines);
                Assert.True(lines.IndexOf("Erase complete.") < lines.IndexOf("Load complete."));
                Assert.True(lines.IndexOf("Load complete.") < lines.IndexOf("Verify complete."));
                ProgressBar progress = Find<ProgressBar>(form, "progressBarFlash");
                // 13 = S0, the header record, 10 data records and S7.
                Assert.Equal(13, progress.Maximum);     // block header, 11 data records, end of block
                Assert.Equal(progress.Maximum, progress.Value);

                // the flash closed the device's link on its way out: nothing left to close
                DashboardCoreTests.PumpUntil(() => !device.MyWatbusConnection.IsOpen());
                device.MyWatbusConnection = null;
            });
        }

        [Fact]
        public void SRecordsOfEachAddressSizeParseAndABadChecksumIsCaught()
        {
            // Clears the running data-record count, so DataCount reflects only the three records
            // built below.
            AbstractSRecord.ResetCount();
            AbstractSRecord s1 = AbstractSRecord.ConstructSRecord("S1060010AABBCCB8", MetaData);
            // The 3-byte address is 010010, and the checksum is ~(06+01+00+10+01+02) = ~0x1A = E5.
            AbstractSRecord s2 = AbstractSRecord.ConstructSRecord("S2060100100102E5", MetaData);
            AbstractSRecord s3 = AbstractSRecord.ConstructSRecord("S30708038010FF015D", MetaData);
            foreach (AbstractSRecord record in new[] { s1, s2, s3 })
            {
                Assert.Null(record.ExceptionStatus);
                Assert.IsType<SRecordDataSequence>(record);
            }
            Assert.Equal(new uint[] { 0x10, 0x10010, 0x08038010 }, new[] { s1.Address, s2.Address, s3.Address });
            Assert.Equal(new byte[] { 0xAA, 0xBB, 0xCC }, s1.Data);
            Assert.Equal(new byte[] { 1, 2 }, s2.Data);
            Assert.Equal(new byte[] { 0xFF, 1 }, s3.Data);
            Assert.Equal(3u, AbstractSRecord.DataCount);

            // Only the last byte differs from the valid s1 line, B9 in place of B8.
            AbstractSRecord bad = AbstractSRecord.ConstructSRecord("S1060010AABBCCB9", MetaData);
            Assert.StartsWith("Invalid checksum", bad.ExceptionStatus.Message);

            // the data record at the meta data address carries the file's hardware id and model
            SRecordDeviceInformation header = Assert.IsType<SRecordDeviceInformation>(AbstractSRecord.ConstructSRecord(Record('3', MetaData, Image(99, MetaData).Take(29)), MetaData));
            Assert.Equal(99, header.HardwareId);
            // The 16 model bytes end in a zero, and the model comes back without it.
            Assert.Equal("PM3C1CA-AAAAAAA", header.DefaultModelNumber);
        }

        [Fact]
        public void TheProcessorRefusesAnSRecordOrBinaryFileForAnotherHardwareId()
        {
            foreach (string file in new[] { WriteS19(98), WriteBin(98) })
            {
                SRecordProcessor processor = new SRecordProcessor();
                processor.SelectDevice(Controller());
                // No link is set on this processor, so the refusal has to come from the file's
                // hardware id alone.
                Assert.Equal("The selected file is not for this device!", Run(processor, file).Message);
            }
        }

        [Fact]
        public void ABinaryFileFlashesAndAnIncompleteImageFailsVerify()
        {
            Assert.Null(FlashOverSerial(WriteBin(99)));
            // Record 2 is skipped, so 16 bytes are never written. The load still ends, and the
            // failure is reported by the bootloader's final status wait.
            Exception failure = FlashOverSerial(WriteS19(99, 2));
            Assert.Equal("Wait failed: eBOOTLOADER_STATUS_COMPLETED_OK", failure.Message);
        }
    }
}
