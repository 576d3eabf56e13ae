/*
 * Drives a firmware-loading panel. The device tree and the file dialog each supply a hardware id,
 * CheckCompatibility compares the two, and DoFlashload hands the chosen .bin or .s19 file to a new
 * SRecordProcessor bound to the selected device's connection. Processor events only set the State
 * string, count Progress or queue log lines. The 500 ms GUI timer reads these and writes to the
 * list box and progress bar, moving State through LoadComplete, Erasing, ProgramStarted and
 * Programming, then ProgramComplete or ProgramFailed, and back to Idle. The public controls must
 * be assigned before Setup, which writes to the labels and subscribes to tree clicks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;


using Talvevan.Utility;
using Talvevan.FlashLoader;
using Talvevan;
using CommonTools;


namespace Talvevan.Services
{
    class FlashLoadGuiClass
    {
        public DeviceTreeViewer DevicesTree;
        /// <summary>
        /// Fires only once, 3 s after construction, because its tick handler disables it.
        /// </summary>
        private Timer TreeUpdater;
        private Timer GuiUpdater;
        DeviceClass SelectedDevice;
        public Label DeviceLabel;
        public Label FileLabel;
        public TextBox FileNameBox;
        public ListBox ListBoxStatus;
        public ProgressBar ProgressBar;

        /// <summary>
        /// Only the S-record branch of ExamineFile uses this field; the .bin branch reads through a
        /// local BinaryReader.
        /// </summary>
        StreamReader Reader;
        String FileVersion;
        /// <summary>
        /// Here 0 means unknown: no device chosen, or a file that failed to parse. DoFlashload
        /// refuses to start while either id is 0.
        /// </summary>
        int DeviceHardwareId = 0;
        int FileHardwareId = 0;
        string Model;
        Boolean Incompatible = false;
        /// <summary>
        /// ProgressMax holds the record count from LoadComplete and Progress counts RecordSent
        /// events; the GUI timer copies both into the progress bar while State is Programming.
        /// </summary>
        private int ProgressMax;
        private int Progress;


        /// <summary>
        /// Holds one of Idle, Starting, LoadComplete, Erasing, ProgramStarted, Programming,
        /// ProgramComplete or ProgramFailed; set by DoFlashload and the processor events, and moved
        /// on by GuiUpdater_Tick.
        /// </summary>
        private String State;
        /// <summary>
        /// The processor's detailed log, queued on its thread and written out by the GUI timer.
        /// </summary>
        private Queue<String> StatusLines = new Queue<String>();

        public FlashLoadGuiClass()
        {
            DevicesTree = new DeviceTreeViewer(true);
            TreeUpdater = new Timer();
            TreeUpdater.Interval = 3000;
            TreeUpdater.Tick +=new EventHandler(Updater_Tick);
            TreeUpdater.Enabled = true; ;

            GuiUpdater = new Timer();
            GuiUpdater.Interval = 500;
            GuiUpdater.Tick += new EventHandler(GuiUpdater_Tick);
            GuiUpdater.Enabled = true;

            State = "Idle";

        }

        /// <summary>
        /// Call after DeviceLabel and FileLabel are assigned. Both labels show empty Device and
        /// Revision fields until a device is clicked or a file is examined.
        /// </summary>
        public void Setup()
        {
            DevicesTree.MyTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(MyTreeView_NodeMouseClick);

            DevicesTree.RefreshNeeded = true;
            DevicesTree.Refresh();
            DeviceLabel.Text = "Device:      " + "\r\n" +
                               "Revision:   ";
            FileLabel.Text = "Device:      " + "\r\n" +
                               "Revision:   ";
        }

        public void SelectFile()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "All Supported (*.bin;*.s19)|*.bin;*.s19";
            fileDialog.Filter += "|Binary Files (*.bin)|*.bin";
            fileDialog.Filter += "|SREC Files (*.s19)|*.s19";
            fileDialog.Multiselect = false;
            // Cancelling the dialog leaves the file box, the file hardware id and the labels
            // unchanged.
            if ( fileDialog.ShowDialog() == DialogResult.OK)
            {
                FileNameBox.Text = fileDialog.FileName;
                ExamineFile(FileNameBox.Text);
            }
        }

        void Updater_Tick(object sender, EventArgs e)
        {
            DevicesTree.RefreshNeeded = true;
            DevicesTree.Refresh();
            // Disabling the timer here makes this a one-shot refresh; any later refresh has to go
            // through RefreshTree.
            TreeUpdater.Enabled = false;
        }
        public void RefreshTree()
        {
            DevicesTree.RefreshNeeded = true;
            DevicesTree.Refresh();
        }
        void MyTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A node whose Tag is null clears the device hardware id, so compatibility is then
            // judged against the file alone.
            SelectedDevice = (DeviceClass)e.Node.Tag;
            if (SelectedDevice != null)
            {
                DeviceHardwareId = SelectedDevice.WatbusDevice.hardwareId;
                CheckCompatibility();
                RefreshLabels();
            }
            else
            {
                // The labels are not refreshed on this path, so the device label keeps its last
                // text.
                DeviceHardwareId = 0;
                CheckCompatibility();
            }
        }

        public void DoFlashload()
        {
            // A device whose own hardwareId is 0 is reported as not selected, because the click
            // handler copies that id unchanged.
            if (DeviceHardwareId == 0)
            {
                ListBoxStatus.Items.Add("No Device Selected");
                return;
            }

            if (FileHardwareId == 0)
            {
                ListBoxStatus.Items.Add("No File Selected");
                return;
            }

            if (Incompatible)
            {
                ListBoxStatus.Items.Add("File incompatible with Device");
                return;
            }
            // Starting has no case in GuiUpdater_Tick, so nothing appears in the panel until
            // LoadComplete arrives. Each run builds a new processor and attaches all five handlers
            // before UpdateDevice is called.
            State = "Starting";
            Progress = 0;
            SRecordProcessor Processor = new SRecordProcessor();
            Processor.FileName = FileNameBox.Text;
            Processor.SelectDevice(SelectedDevice.WatbusDevice);
            Processor.SetConnection(SelectedDevice.MyWatbusConnection);
            Processor.Status += new SRecordProcessor.StatusEventHandler(Processor_Status);
            Processor.LoadComplete += new SRecordProcessor.LoadCompleteEventHandler(Processor_LoadComplete);
            Processor.RecordSent += new SRecordProcessor.RecordSentEventHandler(Processor_RecordSent);
            Processor.UpdateComplete += new SRecordProcessor.UpdateCompleteEventHandler(Processor_UpdateComplete);
            Processor.UpdateFailed += new SRecordProcessor.UpdateFailedEventHandler(Processor_UpdateFailed);
            Processor.UpdateDevice();
        }

        private void CheckCompatibility()
        {
            // Only two known and different ids count as incompatible. For example, file 5 with
            // device 7 is incompatible, while file 0 with device 7, or file 5 with device 5, is
            // not.
            if ( FileHardwareId == DeviceHardwareId) Incompatible = false;
            else if ( FileHardwareId == 0 || DeviceHardwareId == 0) Incompatible = false;
            else Incompatible = true;
        }
        private void ExamineFile(String FileName)
        {
            // The ".bin" match is case-sensitive; any other name, including .s19, takes the
            // S-record branch.
            if (FileName.EndsWith(".bin"))
            {
                BinaryReader Reader = new BinaryReader(File.OpenRead(FileName));

                // The header is little-endian: a 2-byte marker, a 4-byte size, the hardware id at
                // byte 6, six version bytes, a model length at byte 13 and the model bytes from
                // byte 14.
                var Header = Reader.ReadUInt16();
                var FileSize = Reader.ReadUInt32();
                FileHardwareId = Reader.ReadByte();
                var VersionMajor = Reader.ReadByte();
                var VersionMinor = Reader.ReadByte();
                var VersionBugFix = Reader.ReadByte();
                var VersionBuild = Reader.ReadByte();
                var VersionRelease = Reader.ReadByte();
                var ModelNameLength = Reader.ReadByte();
                var ModelBytes = Reader.ReadBytes(ModelNameLength);
                String ModelLong = Encoding.UTF8.GetString(ModelBytes);
                // Trailing NUL characters are removed from the decoded model text.
                ModelLong = ModelLong.TrimEnd('\0');
                FileVersion = String.Format("{0}.{1}.{2}.{3}", VersionMajor,VersionMinor.ToString("00"), VersionBugFix.ToString("00"), VersionRelease.ToString("00"));
                this.Model = ModelLong;
                Reader.Close();
                CheckCompatibility();
                RefreshLabels();
            }
            else
            {
                Reader = new StreamReader(FileName);
                String Line;

                try
                {
                    // Skip the header line
                    Line = Reader.ReadLine();

                    // Next line is the model, first line of data
                    Line = Reader.ReadLine();

                     // Offsets count characters in the second line. The hardware id is at 24 and
                     // three version bytes are at 26, 28 and 30, shown in decimal; hex 01 0A 03
                     // gives "1.10.3".
                     FileHardwareId = Byte.Parse(Line.Substring(24, 2), System.Globalization.NumberStyles.HexNumber);
                    FileVersion = Byte.Parse(Line.Substring(26, 2), System.Globalization.NumberStyles.HexNumber).ToString() + "." +
                                Byte.Parse(Line.Substring(28, 2), System.Globalization.NumberStyles.HexNumber).ToString() + "." +
                                Byte.Parse(Line.Substring(30, 2), System.Globalization.NumberStyles.HexNumber).ToString();


                    // The model takes NameLength*2-2 hex digits from offset 38, which is
                    // NameLength-1 characters. A length byte of 05 reads 8 digits, giving 4
                    // characters. A length of 0 gives a negative Substring length and lands in the
                    // catch.
                    Int32 NameLength = Byte.Parse(Line.Substring(36, 2), System.Globalization.NumberStyles.HexNumber);

                    Model = ConvertHex(Line.Substring(38, NameLength * 2 - 2));
                }
                catch (Exception)
                {
                    // Any parse failure, such as a missing second line or a line too short for
                    // these offsets, marks the file as unknown so DoFlashload refuses it. Model
                    // and FileVersion are not cleared.
                    FileHardwareId = 0;
                    ListBoxStatus.Items.Add("Invalid File");
                }
                finally
                {
                    // The reader is closed on success and on failure alike.
                    Reader.Close();
                }
                CheckCompatibility();
                RefreshLabels();
            }
        }

        private void RefreshLabels()
        {
            if (SelectedDevice != null)
            {
                DeviceLabel.Text = "Device:      " + SelectedDevice.DeviceInfo.ModelNumber + "\r\n" +
                                  "Revision:   " + SelectedDevice.DeviceInfo.FirmwareVersion + "\r\n" +
                                  "HW ID:      " + SelectedDevice.WatbusDevice.hardwareId.ToString();
            }
            FileLabel.Text = "Device:      " + Model + "\r\n" +
                              "Revision:   " + FileVersion + "\r\n" +
                              "HW ID:      " + FileHardwareId.ToString();

            // This flag reflects the CheckCompatibility call made just before each RefreshLabels
            // call.
            if (Incompatible) FileLabel.Text += "\r\nIncompatible File";
        }

        /// <summary>
        /// Turns each pair of hex digits into one character, so "414243" gives "ABC". An odd length
        /// or a non-hex pair throws inside the loop, and then the partial result is dropped and an
        /// empty string is returned.
        /// </summary>
        private String ConvertHex(String hexString)
        {
            try
            {
                string asciiString = string.Empty;
                for (int i = 0; i < hexString.Length; i += 2)
                {
                    String hs = string.Empty;
                    hs = hexString.Substring(i, 2);
                    UInt32 decval = System.Convert.ToUInt32(hs, 16);
                    char character = System.Convert.ToChar(decval);
                    asciiString += character;

                }

                return asciiString;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return string.Empty;
        }




        /// <summary>
        /// The record count becomes the progress bar maximum once programming begins.
        /// </summary>
        void Processor_LoadComplete(object sender, LoadCompleteEventArgs e)
        {
            ProgressMax = (int)e.RecordCount;
            State = "LoadComplete";
        }


        void GuiUpdater_Tick(object sender, EventArgs e)
        {
            // Queued lines are drained first, under the same lock that Processor_Status takes, so
            // they appear before this tick's state message.
            lock (StatusLines)
            {
                while (StatusLines.Count > 0) ListBoxStatus.Items.Add(StatusLines.Dequeue());
            }
            // Each tick handles at most one transition. Erasing just waits until the first
            // RecordSent sets ProgramStarted.
            if (State == "LoadComplete")
            {
                ListBoxStatus.Items.Add("File Loaded");
                ListBoxStatus.Items.Add("Erasing Flash");
                State = "Erasing";
            }
            else if (State == "Erasing")
            {
                return;
            }
            else if (State == "ProgramStarted")
            {
                ListBoxStatus.Items.Add("Programming...");
                State = "Programming";
            }

            else if (State == "Programming")
            {
                // Maximum is set before Value on every tick while programming.
                ProgressBar.Maximum = ProgressMax;
                ProgressBar.Value = Progress;
            }
            else if (State == "ProgramComplete")
            {
                ListBoxStatus.Items.Add("Program Complete");
                ListBoxStatus.Items.Add("Device is rebooting to new version...");
                State = "Idle";
            }
            else if (State == "ProgramFailed")
            {
                ListBoxStatus.Items.Add("Programming FAILED");
                State = "Idle";
            }
        }

        void Processor_RecordSent(object sender, RecordEventArgs e)
        {
            Progress++;
            // The first record after erasing moves State to ProgramStarted. Once the tick has
            // switched to Programming, later records leave it alone, so the transition is not
            // undone.
            if ( State != "Programming") State = "ProgramStarted";
        }

        void Processor_UpdateComplete(object sender, EventArgs e)
        {
            State = "ProgramComplete";

        }

        void Processor_Status(object sender, StatusEventArgs e)
        {
            lock (StatusLines) StatusLines.Enqueue(e.Message);
        }

        void Processor_UpdateFailed(object sender, UpdateFailedEventArgs e)
        {
            State = "ProgramFailed";
        }

      
    }
}
