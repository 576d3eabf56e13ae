/*
 * Sends an S19 file to a device picked from a device tree, after checking that the file's hardware
 * id matches the device's. Clicking a device node stores the device's hardware id, and SelectFile
 * reads the file's id, version and model from the file's second line. Both paths then rerun
 * CheckCompatibility and refresh the labels. DoFlashload starts an SRecordProcessor whose events
 * only update the State string and the counters; the 500 ms GuiUpdater timer reads those fields
 * and writes the status list and progress bar. Setup needs the public controls assigned, since it
 * writes both labels and hooks the tree.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Talvevan.FlashLoader;

namespace Talvevan.Services {
    /// <summary>
    /// Class to manage the send of a S19 (FlashLoad) file to a Watbus Device
    /// </summary>
    class FlashLoadGuiClass {
        public DeviceTreeViewer DevicesTree;
        public Label DeviceLabel;
        public Label FileLabel;
        public TextBox FileNameBox;        
        public ListBox ListBoxStatus;   // Status and prompting information
        public ProgressBar ProgressBar;

        /// <summary>
        /// Fires once, 3 s after construction, to refresh the tree a single time, and then disables
        /// itself.
        /// </summary>
        private System.Windows.Forms.Timer TreeUpdater;
        /// <summary>
        /// Runs for the life of the object; all status text and progress display happen on its
        /// ticks.
        /// </summary>
        private System.Windows.Forms.Timer GuiUpdater;

        private DeviceClass SelectedDevice;
        private StreamReader Reader;

        private string FileVersion;
        private string Model;
        /// <summary>
        /// Zero means unknown: no device selected yet, or no file read successfully.
        /// </summary>
        private int DeviceHardwareId = 0;
        private int FileHardwareId = 0;
        /// <summary>
        /// Recomputed by CheckCompatibility whenever either hardware id changes.
        /// </summary>
        private bool Incompatible = false;

        /// <summary>
        /// Record count reported by LoadComplete; Progress counts RecordSent events and is reset by
        /// DoFlashload.
        /// </summary>
        private int ProgressMax;
        private int Progress;

        /// <summary>
        /// Set to "Idle", "Starting", "LoadComplete", "Erasing...", "ProgramStarted",
        /// "Programming", "ProgramComplete" or "ProgramFailed", by the processor events and by
        /// GuiUpdater_Tick.
        /// </summary>
        private string State;


        public FlashLoadGuiClass() {
            DevicesTree = new DeviceTreeViewer(true);
            
            //------------------Tree update timer ---------------------------------------
            TreeUpdater = new System.Windows.Forms.Timer();
            TreeUpdater.Interval = 3000;
            TreeUpdater.Tick += new EventHandler(Updater_Tick);
            TreeUpdater.Enabled = true;

            //------------------GUI Status update timer ---------------------------------
            GuiUpdater = new System.Windows.Forms.Timer();
            GuiUpdater.Interval = 500;
            GuiUpdater.Tick += new EventHandler(GuiUpdater_Tick);
            GuiUpdater.Enabled = true;

            State = "Idle";            
        }
            

        public void Setup() {
            // Hooks node clicks and forces one immediate tree refresh; both labels start with
            // empty Device and Revision lines.
            DevicesTree.MyTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(MyTreeView_NodeMouseClick);

            DevicesTree.RefreshNeeded = true;
            DevicesTree.Refresh();

            DeviceLabel.Text = "Device:      " + "\r\n" + "Revision:   ";
            FileLabel.Text = "Device:      " + "\r\n" + "Revision:   ";
        }


        //---------------------------------------------------------------
        public void SelectFile() {
            OpenFileDialog OpenDialog = new OpenFileDialog();

            OpenDialog.Filter = "S19|*.S19|All Files|*.*";
            OpenDialog.Multiselect = false;

            if (OpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                FileNameBox.Text = OpenDialog.FileName;
                // A cancelled dialog leaves the earlier file and its parsed ids unchanged.
                ExamineFile(FileNameBox.Text);
            }
        }
        //---------------------------------------------------------------

        //---------------------------------------------------------------
        void Updater_Tick(object sender, EventArgs e) {
            DevicesTree.RefreshNeeded = true;
            DevicesTree.Refresh();
            // Disabled after the first tick, so later refreshes come only from RefreshTree.
            TreeUpdater.Enabled = false;
        }
       
        public void RefreshTree() {
            DevicesTree.RefreshNeeded = true;
            DevicesTree.Refresh();            
        }
        //---------------------------------------------------------------

        
        //---------------------------------------------------------------
        void MyTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e) {
            // Nodes without a Tag are ignored; tagged nodes are cast to DeviceClass, so a Tag of
            // any other type throws here.
            if (e.Node.Tag == null) return;
            SelectedDevice = (DeviceClass)e.Node.Tag;

            if (SelectedDevice != null) {
                // Stores the device id before CheckCompatibility runs, so the check sees the new
                // device.
                DeviceHardwareId = SelectedDevice.WatbusDevice.hardwareId;
                CheckCompatibility();
                RefreshLabels();
            }
        }
        //---------------------------------------------------------------


        //---------------------------------------------------------------
        public void DoFlashload() { 

            // The checks run in this order and only the first failing one is reported; nothing is
            // sent unless both ids are known and compatible.
            if (DeviceHardwareId == 0) {
                ListBoxStatus.Items.Add("No Device Selected");
            }
            else if (FileHardwareId == 0) {
                ListBoxStatus.Items.Add("No File Selected");
            }
            else if (Incompatible) {
                ListBoxStatus.Items.Add("File incompatible with Device");
            } 
            else {
                // Leaving Idle lets GuiUpdater_Tick act on later states; "Starting" itself matches
                // no branch there.
                State = "Starting";
                Progress = 0;
                // A new processor is made for each run, and its four handlers are attached before
                // UpdateDevice is called.
                SRecordProcessor Processor = new SRecordProcessor();
                Processor.FileName = FileNameBox.Text;
                Processor.SelectDevice(SelectedDevice.WatbusDevice);
                Processor.SetConnection(SelectedDevice.MyWatbusConnection);
                Processor.LoadComplete += new SRecordProcessor.LoadCompleteEventHandler(Processor_LoadComplete);
                Processor.RecordSent += new SRecordProcessor.RecordSentEventHandler(Processor_RecordSent);
                Processor.UpdateComplete += new SRecordProcessor.UpdateCompleteEventHandler(Processor_UpdateComplete);
                Processor.UpdateFailed += new SRecordProcessor.UpdateFailedEventHandler(Processor_UpdateFailed);
                Processor.UpdateDevice();
            }        
        }
        //---------------------------------------------------------------
      
        //---------------------------------------------------------------
        private void CheckCompatibility() {
            // Equal ids are compatible, and so is any pair that includes an unknown (zero) id;
            // only two known, differing ids are incompatible. A file id of 3 with a device id of 3
            // or 0 gives false, and with a device id of 4 gives true.
            if (FileHardwareId == DeviceHardwareId) Incompatible = false;
            else if (FileHardwareId == 0 || DeviceHardwareId == 0) Incompatible = false;
            else Incompatible = true;
        }
        //---------------------------------------------------------------

        private void ExamineFile(string FileName) { 
            // The reader is opened outside the try, so a file that cannot be opened throws out of
            // this method rather than showing "Invalid File".
            Reader = new StreamReader(FileName);
            try {
                // The first line is read only to skip it; the header fields sit in the second
                // line.
                string Line1 = Reader.ReadLine();
                string Line2 = Reader.ReadLine();

                // Reads fixed character offsets in the second line: positions 24–25 hold the
                // hardware id as one hex byte, and 26–31 hold three version bytes written out in
                // decimal, so "01020A" becomes "1.2.10".
                FileHardwareId = Byte.Parse(Line2.Substring(24, 2), System.Globalization.NumberStyles.HexNumber);
                FileVersion = Byte.Parse(Line2.Substring(26, 2), System.Globalization.NumberStyles.HexNumber) + "." +
                              Byte.Parse(Line2.Substring(28, 2), System.Globalization.NumberStyles.HexNumber) + "." +
                              Byte.Parse(Line2.Substring(30, 2), System.Globalization.NumberStyles.HexNumber);

                // The byte at 36–37 is a length N; the model text is the N-1 bytes (2N-2 hex
                // digits) starting at position 38, so N = 5 takes 8 digits and gives 4 characters.
                int NameLength = Byte.Parse(Line2.Substring(36, 2), System.Globalization.NumberStyles.HexNumber);
                Model = ConvertHex(Line2.Substring(38, (NameLength * 2) - 2));
            } catch (Exception ex) {
                // Any parse failure, including a file with fewer than two lines or a line too
                // short for these offsets, marks the file as unknown, so DoFlashload refuses it.
                FileHardwareId = 0;
                ListBoxStatus.Items.Add("Invalid File");
                Console.WriteLine(ex.Message);
            } finally {
                Reader.Close();
            }
            // Runs whether or not parsing succeeded, so Incompatible and the labels reflect the
            // new FileHardwareId.
            CheckCompatibility();

            RefreshLabels();
        }


        private void RefreshLabels() {
            // The device part is written only once a device is chosen; the file part is always
            // rewritten, showing the last parsed Model and FileVersion.
            if (SelectedDevice != null) {
                DeviceLabel.Text = "Device:      " + SelectedDevice.DeviceInfo.ModelNumber + "\r\n" +
                                   "Revision:   " + SelectedDevice.DeviceInfo.FirmwareVersion + "\r\n" +
                                   "HW ID:      " + SelectedDevice.WatbusDevice.hardwareId;
            }

            FileLabel.Text = "Device:      " + Model + "\r\n" +
                             "Revision:   " + FileVersion + "\r\n" +
                             "HW ID:      " + FileHardwareId;

            if (Incompatible) FileLabel.Text += "\r\n" + "Incompatible File";
        }


        /// <summary>
        /// Turns each pair of hex digits into one character with that code; any failure, such as an
        /// odd length or a non-hex pair, discards the partial text and returns an empty string.
        /// </summary>
        private string ConvertHex(string hexString) {
            string strValue;

            try {
                strValue = string.Empty;
                for (int i = 0; i < hexString.Length; i += 2) {
                    string hs = string.Empty;
                    hs = hexString.Substring(i, 2);

                    uint decval = System.Convert.ToUInt32(hs, 16);
                    char character = System.Convert.ToChar(decval);
                    strValue += character;
                }

                return strValue;
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }

            return string.Empty;
        }


        #region EVENTS --------------------------------------------
        //---------------------------------------------------------------
        void Processor_LoadComplete(object sender, LoadCompleteEventArgs e) {
            // RecordCount is cast to int for use as the progress bar maximum.
            ProgressMax = (int)e.RecordCount;
            State = "LoadComplete";
        }

        //---------------------------------------------------------------
        void GuiUpdater_Tick(object sender, EventArgs e) {
            // Runs on the UI thread every 500 ms and turns State into status lines; each message
            // is added only once, because the state is advanced right after it.
            if (State == "Idle") {
                return;
            }        
            if (State == "LoadComplete") {
                ListBoxStatus.Items.Add("File Loaded");
                ListBoxStatus.Items.Add("Erasing Flash");
                // No branch below matches "Erasing...", so later ticks do nothing until the first
                // RecordSent sets ProgramStarted.
                State = "Erasing...";            
            }
            if (State == "Erasing") {
                return;            
            }
            // The else stops the bar from updating on the tick that switches to Programming; the
            // bar starts moving on the next tick.
            if (State == "ProgramStarted") {
                ListBoxStatus.Items.Add("Programming...");
                State = "Programming";
            }
            else if (State == "Programming") {
                ProgressBar.Maximum = ProgressMax;
                ProgressBar.Value = Progress;
            }
            // Both end states return to Idle, so later ticks return at once until the next
            // DoFlashload.
            if (State == "ProgramComplete") {
                ListBoxStatus.Items.Add("Program Complete");
                ListBoxStatus.Items.Add("Device is rebooting to new version...");
                State = "Idle";
            }
            if (State == "ProgramFailed") {
                ListBoxStatus.Items.Add("Programming FAILED");
                State = "Idle";
            }
        }

        //---------------------------------------------------------------
        void Processor_RecordSent(object sender, RecordEventArgs e) {
            // Called once per record; after a tick has set Programming, this only counts, so
            // "Programming..." is shown once.
            Progress++;
            if(State != "Programming") State = "ProgramStarted";
        }

        //---------------------------------------------------------------
        void Processor_UpdateComplete(object sender, EventArgs e) {
            State = "ProgramComplete";
        }

        //---------------------------------------------------------------
        void Processor_UpdateFailed(object sender, UpdateFailedEventArgs e) {
            State = "ProgramFailed";
        }

        #endregion


    }
}
