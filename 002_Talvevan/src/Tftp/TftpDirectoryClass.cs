/*
 * Fetches a device's file listing over TFTP and shows it as a tree. GetDirectory downloads
 * ram:\Directory.csv from the device selected in DevicesTree into a WorkingFiles folder beside the
 * executable, and the TFTP callbacks only set DirectoryReadStatus. A 500 ms timer polls that
 * status. On Complete it parses the CSV into the RmaFileDirectory tree of PathClass and FileClass,
 * sorts it and fills DirTree. File nodes carry their device path in Tag, which DoUpload and
 * SelectedFile read. GuiPanel must be set before Setup or BuildDirectoryGrid creates DirTree,
 * because it becomes the tree's parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tftp.Net;
using System.Windows.Forms;
using System.IO;
using CommonTools;


namespace Talvevan.Tftp
{
    class TftpDirectoryClass
    {
        public Panel GuiPanel;
        public MessageQueueClass StatusMessage;
        StreamWriter Writer;
        TftpClient Client;
        public TreeListView DirTree;
        public DeviceTreeViewer DevicesTree;

        /// <summary>
        /// Holds one entry per root, such as ram:, each with its nested Paths and Files; every
        /// ParseDirectory call rebuilds it.
        /// </summary>
        public List<PathClass> RmaFileDirectory = new List<PathClass>();

        /// <summary>
        /// Takes the values Idle, Starting, Reading, Complete and Error. GetDirectory only starts a
        /// read from Idle, and the timer returns Complete and Error to Idle.
        /// </summary>
        private String DirectoryReadStatus = "Idle";
        bool DirectoryAvailable = false;

        Timer UpdateTimer;
        /// <summary>
        /// Set from the selected device's Location on each GetDirectory call and reused by DoUpload
        /// for the file transfer.
        /// </summary>
        string IpAddress;
        // the device whose directory is being read
        DeviceClass ReadDevice;

        public TftpDirectoryClass()
        {
            DevicesTree = new DeviceTreeViewer(true);
            UpdateTimer = new Timer();
            UpdateTimer.Interval = 500;
            UpdateTimer.Tick += new EventHandler(UpdateTimer_Tick);
            UpdateTimer.Enabled = true;

        }

        /// <summary>
        /// Configure the tree view used to select a device
        /// </summary>
        public void Setup()
        {
            DevicesTree.MasterFilter = true;
            DevicesTree.AddDeviceFilter("RMA");
            DevicesTree.AddDeviceFilter("PGL");
            DevicesTree.AddDeviceFilter("INTC");
            DevicesTree.AddNetworkFilter("Ethernet");
            DevicesTree.RefreshNeeded = true;
            DevicesTree.Refresh();
            // DirTree is created only once, and GuiPanel must already be assigned by this point.
            if (DirTree == null) MakeDirectoryTree();
        }

        void UpdateTimer_Tick(object sender, EventArgs e)
        {
            // Only Error and Complete do any work; the other states wait for a TFTP callback to
            // change the status.
            switch (DirectoryReadStatus)
            {
                case "Idle":
                    break;

                case "Starting":
                    break;

                case "Reading":
                    break;

                case "Error":
                    if (DirTree != null)
                    {
                        DirTree.Nodes.Add("Error");
                        DirTree.Nodes.Add("No directory Found");
                    }
                    DirectoryReadStatus = "Idle";
                    break;

                case "Complete":
                    try
                    {
                        // The finally block returns the status to Idle even if parsing throws, so
                        // a later GetDirectory can start; the exception still leaves this handler.
                        ParseDirectory();
                        BuildDirectoryGrid();
                        DisplayDirectory(DirTree);
                        // Every branch is expanded, so the whole listing is visible without
                        // clicking.
                        foreach (Node n in DirTree.Nodes) n.ExpandAll();
                    }
                    finally
                    {
                        DirectoryReadStatus = "Idle";
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears and refills the given tree. Each root becomes a top node with its name in column
        /// 0, and DisplayLowerLevels adds everything below it.
        /// </summary>
        public void DisplayDirectory(TreeListView DirTree)
        {
            DirTree.Nodes.Clear();
            Node NewNode;

            foreach (PathClass D in RmaFileDirectory)
            {

                NewNode = new Node();
                NewNode[0] = D.Name;
                DirTree.Nodes.Add(NewNode);
                DisplayLowerLevels(NewNode, D);
            }


        }

        public void GetDirectory(string IpAddr)
        {
            // A device must be selected in DevicesTree; a node without a DeviceClass tag also
            // aborts.
            if (DevicesTree.MyTreeView.SelectedNode == null) return;
            DeviceClass TargetDevice = (DeviceClass)DevicesTree.MyTreeView.SelectedNode.Tag;
            if (TargetDevice == null) return;
            IpAddress = TargetDevice.DeviceInfo.Location;
            // A read already in progress is left alone, but IpAddress has still been updated
            // above.
            if (DirectoryReadStatus != "Idle") return;

            DirectoryReadStatus = "Starting";
            // ReadDevice fixes which device's folder ParseDirectory opens, even if the selection
            // changes while the download runs.
            ReadDevice = TargetDevice;
            if (DirTree != null) DirTree.Nodes.Clear();


            String sourceFile = "ram:\\Directory.csv";
            // For serial S1 and location L1, the local copy goes to WorkingFiles\S1_L1 beside the
            // executable, and the folder is created when missing.
            String DestPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WorkingFiles", TargetDevice.DeviceInfo.SerialNumber + "_" + TargetDevice.DeviceInfo.Location);

            if (!Directory.Exists(DestPath)) Directory.CreateDirectory(DestPath);

            String destFile = Path.Combine(DestPath, "Directory.csv");

            this.Client = new TftpClient(IpAddress);
            ITftpTransfer transfer = this.Client.Download(sourceFile);
            transfer.OnProgress += Directory_OnProgress;
            transfer.OnFinished += Directory_OnFinished;
            transfer.OnError += Directory_OnError;
            transfer.TransferMode = TftpTransferMode.octet;

            // Any earlier copy is deleted so that FileMode.CreateNew below does not fail.
            if (File.Exists(destFile))
            {
                File.Delete(destFile);
            }
            var fileStream = new FileStream(destFile, FileMode.CreateNew, FileAccess.Write, FileShare.Write);

            if (fileStream.Length < 0)
            {
                DirectoryReadStatus = "Idle";
            }
            else
            {
                Writer = new StreamWriter(fileStream);
                DirectoryReadStatus = "Reading";
                // Downloaded bytes go straight into the file stream. OnFinished or OnError closes
                // the writer, which closes the file with it.
                transfer.Start(Writer.BaseStream);
            }

        }


        /// <summary>
        /// Creates the tree control only when none exists; it does not fill it.
        /// </summary>
        public void BuildDirectoryGrid()
        {
            if (DirTree != null) return;
            MakeDirectoryTree();
        }

        /// <summary>
        /// Only nodes with a Tag start an upload, and DisplayLowerLevels gives a Tag only to files,
        /// so directory nodes are ignored. The device comes from DevicesTree's current selection,
        /// and the save dialog opens in the folder that GetDirectory uses for it.
        /// </summary>
        public void DoUpload()
        {
            String FileNameWithPath;
            if (DirTree.FocusedNode != null)
            {
                if (DirTree.FocusedNode.Tag != null)
                {
                    DeviceClass TargetDevice = (DeviceClass)DevicesTree.MyTreeView.SelectedNode.Tag;
                    if (TargetDevice == null) return;

                    // A path without a backslash gives LastIndexOf -1, so the whole string becomes
                    // the file name.
                    FileNameWithPath = (string)DirTree.FocusedNode.Tag;
                    // Device paths such as "ram:\Logs\a.txt" always use backslashes.
                    String FileName = FileNameWithPath.Substring(FileNameWithPath.LastIndexOf('\\') + 1);
                    if (!Directory.Exists("WorkingFiles/")) Directory.CreateDirectory("WorkingFiles/");
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                    saveFileDialog1.InitialDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WorkingFiles", TargetDevice.DeviceInfo.SerialNumber + "_" + TargetDevice.DeviceInfo.Location);
                    saveFileDialog1.FileName = FileName;
                    DialogResult result = saveFileDialog1.ShowDialog();
                    if (result != DialogResult.OK) return;
                    // Column 2 holds the size that DisplayLowerLevels stored; it goes to the
                    // transfer form along with the device path and the chosen local name.
                    UInt32 FileSize = Convert.ToUInt32(DirTree.FocusedNode[2]);
                    FileTransferForm form = new FileTransferForm(IpAddress, FileNameWithPath, saveFileDialog1.FileName, FileSize);
                    form.DeviceName = TargetDevice.DeviceInfo.ModelNumber;
                    form.Show();
                    form.StartUpload();
                }
            }
        }

        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            String s = e.ClickedItem.Text;

            // Dispatches on the menu text, which must match the item text added in
            // MakeDirectoryTree.
            switch (s)
            {
                case "Upload this file to PC":
                    DoUpload();
                    break;
            }

        }
        /// <summary>
        /// Returns the focused file's device path, or an empty string when nothing is focused or
        /// the node is a directory.
        /// </summary>
        public String SelectedFile()
        {
            String Result = "";

            if (DirTree.FocusedNode != null)
            {
                if (DirTree.FocusedNode.Tag != null)
                {
                    Result = (string)DirTree.FocusedNode.Tag;
                }
            }
            return Result;
        }
        /// <summary>
        /// Files are added first, shown in columns 1 and 2 with their full device path in Tag;
        /// entries with an empty name or a size of 0 are skipped. Subdirectories follow as untagged
        /// nodes and are filled recursively. ParseDirectory stores an unparseable size as 1, so
        /// such files still appear.
        /// </summary>
        private void DisplayLowerLevels(Node CurrentTreeLevel, PathClass CurrentDirLevel)
        {

            foreach (FileClass F in CurrentDirLevel.Files)
            {
                if (F.FileName == "" || F.Size == 0) continue;

                Node n = new Node();
                n[1] = F.FileName;
                n[2] = F.Size;
                n.Tag = F.FileNameWithPath;
                CurrentTreeLevel.Nodes.Add(n);
            }

            foreach (PathClass D in CurrentDirLevel.Paths)
            {
                Node NewTreeLevel = new Node(D.Name);
                CurrentTreeLevel.Nodes.Add(NewTreeLevel);
                DisplayLowerLevels(NewTreeLevel, D);
            }
        }



        /// <summary>
        /// Reads the CSV saved for ReadDevice, maps its NAME and SIZE (BYTES) columns by header
        /// position, and builds RmaFileDirectory by splitting each name on backslashes into a root,
        /// directories and a file. An empty file leaves the directory empty.
        /// </summary>
        private void ParseDirectory()
        {
            if (ReadDevice == null) return;
            DeviceClass TargetDevice = ReadDevice;

            var fileStream = new FileStream(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WorkingFiles", TargetDevice.DeviceInfo.SerialNumber + "_" + TargetDevice.DeviceInfo.Location, "Directory.csv"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            StreamReader Reader = new StreamReader(fileStream);
            PathClass FoundRoot = null;
            List<FileClass> ContentsList = new List<FileClass>();


            RmaFileDirectory.Clear();
            String Temp = Reader.ReadLine();   // Process header
            if (Temp == null)
            {
                Reader.Close();
                return;
            }

            // Header names are upper-cased and trimmed, so " Name" and "NAME" both match. The
            // header must contain NAME, or indexing with -1 below throws.
            List<String> a = Temp.Split(new Char[] { ',' }).ToList();
            for (int i = 0; i < a.Count; i++)
            {
                a[i] = a[i].ToUpper().Trim();
            }
            int NameIndex = a.IndexOf("NAME");
            int SizeIndex = a.IndexOf("SIZE (BYTES)");

            ContentsList.Clear();
            while (!Reader.EndOfStream)
            {
                String RootString;
                Temp = Reader.ReadLine();
                if (Temp == null) continue;
                if (Temp == "") continue;
                if (Temp == " ") continue;
                // Only lines containing ':' are treated as entries, since every name starts with a
                // device root such as ram:.
                if (!Temp.Contains(':')) continue;

                List<String> ContentLine = Temp.Split(new Char[] { ',' }).ToList();
                String FileNameWithPathString = ContentLine[NameIndex];

                String SizeString = "0";
                // A single-field line keeps the size "0", so DisplayLowerLevels later hides it.
                if (ContentLine.Count > 1)
                {
                    SizeString = ContentLine[SizeIndex];
                }
                // Pull the mame element apart into the Path
                List<String> PathElements = FileNameWithPathString.Split(new Char[] { '\\' }).ToList();
                // For example, ram:\Logs\a.txt gives root ram: and leaves Logs, a.txt for
                // AddLayer, while ram:\a.txt leaves only a.txt, which is stored directly in the
                // root.
                RootString = PathElements[0];           // first element should be the root directory
                PathElements.RemoveAt(0);

                String PathString = Path.GetDirectoryName(FileNameWithPathString);
                String NameString = Path.GetFileName(FileNameWithPathString);
                uint SizeUint;
                // A size that is not a whole number is stored as 1 rather than 0, so the file is
                // not hidden.
                if (!UInt32.TryParse(SizeString, out SizeUint)) SizeUint = 1;

                // This list keeps track of all of the files received from the GW.
                FileClass FC1 = new FileClass();
                FC1.FileName = NameString;
                FC1.FileNameWithPath = FileNameWithPathString;
                FC1.Size = SizeUint;
                ContentsList.Add(FC1);

                // Roots are matched by exact name, so entries sharing a root land under a single
                // top node.
                FoundRoot = RmaFileDirectory.Find(D => D.Name == RootString);
                if (FoundRoot == null)
                {
                    FoundRoot = new PathClass();
                    FoundRoot.Name = RootString;
                    RmaFileDirectory.Add(FoundRoot);

                }

                if (PathElements.Count > 1)
                {
                    PathElements = AddLayer(FoundRoot, PathElements, SizeUint, FileNameWithPathString);
                }
                else if (PathElements.Count == 1)
                {
                    FileClass Last = new FileClass();
                    FoundRoot.Files.Add(Last);
                    Last.FileName = PathElements[0];
                    Last.Size = SizeUint;
                    Last.FileNameWithPath = FileNameWithPathString;
                    // There should only be one length remaining
                    PathElements.RemoveAt(0);
                }

            }
            Reader.Close();

            // "Name" is not a case in SortDirectory, so the default NameSort applies.
            SortDirectory("Name");
        }


        /// <summary>
        /// Finds or creates the child directory named by the first remaining element and removes
        /// that element. It then either stores the last element as a file or recurses. For Logs,
        /// Sub, a.txt it creates Logs, then Sub, and puts a.txt in Sub. The list is consumed in
        /// place and comes back empty. A trailing backslash leaves an empty last element, which
        /// gives a nameless file that the display skips.
        /// </summary>
        List<String> AddLayer(PathClass CurrentLayer, List<String> RemainingPath, UInt32 Size, String NameWithPath)
        {
            PathClass FoundNextLayer = CurrentLayer.Paths.Find(P => P.Name == RemainingPath[0]);
            if (FoundNextLayer == null)
            {
                FoundNextLayer = new PathClass();
                FoundNextLayer.Name = RemainingPath[0];
                CurrentLayer.Paths.Add(FoundNextLayer);
            }
            RemainingPath.RemoveAt(0);  // recurse
            if (RemainingPath.Count == 1)
            {   // end of the path; this is the file
                FileClass FC = new FileClass();
                FoundNextLayer.Files.Add(FC);
                FC.FileName = RemainingPath[0];
                FC.Size = Size;
                FC.FileNameWithPath = NameWithPath;
                RemainingPath.RemoveAt(0);
            }
            else if (RemainingPath.Count > 1)
            {
                RemainingPath = AddLayer(FoundNextLayer, RemainingPath, Size, NameWithPath);
            }
            return RemainingPath;
        }


        /// <summary>
        /// "Size" sorts files largest first, "Path" leaves the order unchanged, and anything else
        /// sorts by file name. Only files are reordered; subdirectories keep the order in which
        /// they were first seen.
        /// </summary>
        public void SortDirectory(string Column)
        {
            switch (Column)
            {
                case "Size":
                    SizeSort(RmaFileDirectory);
                    break;

                case "Path":
                    break;

                default:
                case "File":
                    NameSort(RmaFileDirectory);
                    break;
            }
        }

        /// <summary>
        /// Recurses through every level, replacing each Files list with a new sorted list.
        /// </summary>
        void SizeSort(List<PathClass> Path)
        {
            List<FileClass> NewList;

            foreach (PathClass P in Path)
            {
                NewList = P.Files.OrderByDescending(s => s.Size).ToList();
                P.Files = NewList;

                SizeSort(P.Paths);

            }
        }
        void NameSort(List<PathClass> Path)
        {
            List<FileClass> NewList;

            foreach (PathClass P in Path)
            {
                NewList = P.Files.OrderBy(s => s.FileName).ToList();
                P.Files = NewList;


                NameSort(P.Paths);
            }
        }

        /// <summary>
        /// Column 0 holds directory names, 1 file names and 2 sizes, matching the indexes used by
        /// DisplayDirectory, DisplayLowerLevels and DoUpload.
        /// </summary>
        private void MakeDirectoryTree()
        {
            DirTree = new TreeListView();
            DirTree.Tag = this;

            ContextMenuStrip RightClickOptions = new ContextMenuStrip();
            RightClickOptions.Items.Add("Upload this file to PC");
            RightClickOptions.ItemClicked += RightClickOptions_ItemClicked;
            DirTree.ContextMenuStrip = RightClickOptions;

            DirTree.Location = new System.Drawing.Point(1, 1);
            DirTree.Name = "treeRmaDirectory";
            DirTree.Size = new System.Drawing.Size(800, 400);
            DirTree.Dock = DockStyle.Fill;
            DirTree.TabIndex = 2;
            // The tree is placed in GuiPanel and docked to fill it.
            DirTree.Parent = GuiPanel;

            DirTree.Images = new ImageList();
            TreeListColumn treePath = new TreeListColumn("treePath");
            treePath.Width = 160;
            treePath.Caption = "Path";
            TreeListColumn treeFileName = new TreeListColumn("treeFileName");
            treeFileName.Width = 200;
            treeFileName.Caption = "FileName";
            TreeListColumn treeSize = new TreeListColumn("treeSize");
            treeSize.Width = 80;
            treeSize.Caption = "Size";

            DirTree.Columns.Add(treePath);
            DirTree.Columns.Add(treeFileName);
            DirTree.Columns.Add(treeSize);

        }

        #region TFTP CLIENT
        void Directory_OnProgress(global::Tftp.Net.ITftpTransfer transfer, global::Tftp.Net.TftpTransferProgress Progress)
        {
        }

        /// <summary>
        /// On any transfer error the transfer is cancelled and the status set to Error; the next
        /// timer tick shows two error lines in the tree and returns the status to Idle. Errors from
        /// closing the writer are ignored.
        /// </summary>
        void Directory_OnError(global::Tftp.Net.ITftpTransfer transfer, global::Tftp.Net.TftpTransferError error)
        {
            TftpErrorPacket packet = new TftpErrorPacket(1, "Not Found");
            transfer.Cancel(packet);
            try
            {
                if (Writer != null) Writer.Close();
            }
            catch { }
            DirectoryReadStatus = "Error";
        }

        /// <summary>
        /// Only records the outcome; the next timer tick does the parsing and display.
        /// </summary>
        void Directory_OnFinished(global::Tftp.Net.ITftpTransfer transfer)
        {
            DirectoryAvailable = true;
            DirectoryReadStatus = "Complete";

            try
            {
                if (Writer != null) Writer.Close();
            }
            catch { }

        }
        #endregion

    }


}
