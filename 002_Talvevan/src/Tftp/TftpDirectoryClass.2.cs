using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tftp.Net;
using System.IO;
using System.Drawing;
using CommonTools;
namespace Talvevan.Tftp
{
    /// <summary>
    /// One file entry from the device listing. FileNameWithPath is the full device path that is
    /// later passed to the download.
    /// </summary>
    class FileClass
    {
        public string FileName;
        public string FileNameWithPath;
        public uint Size;
    }
    /// <summary>
    /// A directory node. Paths holds its subdirectories, and Files holds the entries directly
    /// inside it.
    /// </summary>
    class PathClass
    {
        public bool IsRoot;
        public string Name;
        public List<PathClass> Paths = new List<PathClass>();
        public List<FileClass> Files = new List<FileClass>();
    }

    /// <summary>
    /// Fetches the device's Directory.csv over TFTP, builds a PathClass tree from it and shows that
    /// tree in DirTree. DirectoryReadStatus moves through Idle, Starting, Reading and Complete,
    /// then back to Idle. Only Idle lets a new read begin.
    /// </summary>
    class TftpDirectoryClass
    {
        /// <summary>
        /// a list of all the root directories
        /// </summary>
        public List<PathClass> RmaFileDirectory = new List<PathClass>();
        /// <summary>
        /// Control handed from main form which allows drawing on the form
        /// </summary>
        public System.Windows.Forms.Panel GuiPanel;
        public MessageQueueClass StatusMessage;
        private StreamWriter Writer;
        private TftpClient Client;
        private String DirectoryReadStatus = "Idle";
        private bool DirectoryAvailable = false;
        public CommonTools.TreeListView DirTree;
        // control that contains the devices list
        public DeviceTreeViewer DevicesTree;
        private Timer UpdateTimer;
        private String IpAddress;
        // the device whose directory is being read
        private DeviceClass ReadDevice;
        /// <summary>
        /// The timer runs from construction onward and polls the read status every 500 ms on the UI
        /// thread.
        /// </summary>
        public TftpDirectoryClass()
        {
            DevicesTree = new DeviceTreeViewer(true);
            UpdateTimer  = new Timer();     
            UpdateTimer.Interval = 500;
            UpdateTimer.Tick     += new EventHandler(UpdateTimer_Tick);
            UpdateTimer.Enabled = true;
        }
        /// <summary>
        /// Sets up the status of the device tree as well as the tftp device tree on the far left of the GUI
        /// </summary>
        public void Setup()
        {
            // make the contained device tree viewer to only show RMA and TFTP devices
            DevicesTree.MasterFilter = true;
            DevicesTree.AddDeviceFilter("RMA");     // show devices with RMA in the device info
            DevicesTree.AddDeviceFilter("PGL");     // show devices with PGL in the device info (CPM4 Programmable Gain amps)
            DevicesTree.AddNetworkFilter("Ethernet");
            DevicesTree.RefreshNeeded = true;
            DevicesTree.Refresh();
 
             // The tree is created only when it is absent, so repeated Setup calls never add a
             // second tree. GuiPanel must be set before this point, because the tree is parented
             // to it.
             if (DirTree == null) MakeDirectoryTree();
        }
        /// <summary>
        /// The transfer callbacks only set the status. Parsing and filling the tree wait for this
        /// tick, so a finished download appears within about half a second.
        /// </summary>
        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            switch (DirectoryReadStatus)
            {
                case "Idle":
                    return;
                case "Starting":
                    return;
                case "Reading":
                    return;
                case "Error":
                    // The two message lines appear as root nodes of the tree.
                    if (DirTree != null)
                    {
                        DirTree.Nodes.Add("Error");
                        DirTree.Nodes.Add("No directory Found");
                    }
                    DirectoryReadStatus = "Idle";
                    return;
                // ParseDirectory finds the local file through the device that GetDirectory stored
                // when the read began.
                case "Complete":
                    try
                    {
                        ParseDirectory();
                        // BuildDirectoryGrid makes sure DirTree exists before DisplayDirectory and the
                        // expand loop use it.
                        BuildDirectoryGrid();
                        // Now show the results in the directory tree
                        DisplayDirectory(DirTree);
                        foreach (CommonTools.Node Node in DirTree.Nodes)
                        {
                            Node.ExpandAll();
                        }
                    }
                    finally
                    {
                        DirectoryReadStatus = "Idle";
                    }
                    break;
                default:
                    return;
            }
        }
        /// <summary>
        /// Displays the contents of the RmaFileDirectory in the nested treelist control
        /// </summary>
        /// <param name="DirTree"></param>
        public void DisplayDirectory(CommonTools.TreeListView DirTree)
        {
            // Clearing first means each call shows only the current RmaFileDirectory, not nodes
            // from earlier reads.
            DirTree.Nodes.Clear();
            foreach(PathClass P in RmaFileDirectory)
            {
                CommonTools.Node D = new CommonTools.Node();
                // Roots go in column 0 (Path); the files below them go in columns 1 and 2.
                D[0] = P.Name;
                DirTree.Nodes.Add(D);
                // Put the subdirectoies and Files into the tree
                DisplayLowerLevels(D, P);
            }
        }
        /// <summary>
        /// initiated a download of the directory form the selected device
        /// </summary>
        /// <param name="IpAddr"></param>
        public void GetDirectory(String IpAddr)
        {
            // Returns silently when nothing is selected or the selection carries no device.
            if (DevicesTree.MyTreeView.SelectedNode == null) return;
            DeviceClass Device = (DeviceClass)DevicesTree.MyTreeView.SelectedNode.Tag;
            if (Device == null) return;
            IpAddress = Device.DeviceInfo.Location;
            // Only the Idle state starts a new read; any other state leaves the running read
            // alone.
            if (DirectoryReadStatus != "Idle") return;
            DirectoryReadStatus = "Starting";
            ReadDevice = Device;
            
            if (DirTree != null) DirTree.Nodes.Clear();
            // This is a path on the device, not on the PC.
            String TftpFileName = "ram:\\Directory.csv";        // this is the file that gets downloaded
            // WorkingFiles\<SerialNumber>_<Location> beside the executable. ParseDirectory and
            // DoUpload build the same path, so all three must stay in step.
            String TestDir = Path.GetDirectoryName(Application.ExecutablePath) + "\\WorkingFiles\\" + Device.DeviceInfo.SerialNumber + "_" + Device.DeviceInfo.Location;
            // create the subdirectory for the particular IP address that we're working with
            if (!Directory.Exists(TestDir))
            {
                Directory.CreateDirectory(TestDir);
            }
            // add the name of the .csv file to the path
            string strLocalFilepath = TestDir + "\\Directory.csv";
            // create a stream to recieve the data downloaded
            Client = new TftpClient(IpAddress);
            var transfer1 = Client.Download(TftpFileName);
            // The handlers are attached before Start so that no event of this transfer is missed.
            transfer1.OnProgress += Directory_OnProgress;
            transfer1.OnFinished += Directory_OnFinished;
            transfer1.OnError += Directory_OnError;
            transfer1.TransferMode = TftpTransferMode.octet;
            // The old copy must be removed, because FileMode.CreateNew throws when the file
            // already exists.
            if (File.Exists(strLocalFilepath))
            {
              File.Delete(strLocalFilepath);
            }
            FileStream OurFileStream = new FileStream(strLocalFilepath, FileMode.CreateNew, FileAccess.Write, FileShare.Write);
            if (OurFileStream.Length < 0)
            {
                DirectoryReadStatus = "Idle";
            }
            else
            {
                // Writer is kept so the finish and error handlers can close it, which also closes
                // the file stream.
                Writer = new StreamWriter(OurFileStream);
                DirectoryReadStatus = "Reading";
                transfer1.Start(Writer.BaseStream);
            }
        }
        /// <summary>
        /// Builds the directory three GUI
        /// </summary>
        public void BuildDirectoryGrid()
        {
            // Does nothing once the tree exists, so calling it after every read builds the tree
            // only once.
            if (DirTree != null) return;
            MakeDirectoryTree();
        }

        /// <summary>
        /// Starts the process of uploading the selected file in the tree
        /// It figures out the root path and sets that as the default
        /// It provides a SaveFileDialog to determin the PC save location
        /// It opens the transfer statement form and sets the file size  
        /// </summary>
        public void DoUpload()
        {
            // Only file nodes carry a Tag, which holds their device path. Directory and root nodes
            // have none, so nothing happens for them.
            if (DirTree.FocusedNode != null)
            {
                if (DirTree.FocusedNode.Tag != null)
                {
                    DeviceClass Device = (DeviceClass)DevicesTree.MyTreeView.SelectedNode.Tag;
                    if (Device == null) return;
                    
                    string SourceFile  = (String)DirTree.FocusedNode.Tag;
                    string SaveFilName = Path.GetFileName(SourceFile);

                    // Make sure the directory WorkingFiles aleready exists
                    if (!Directory.Exists("WorkingFiles/")) Directory.CreateDirectory("WorkingFiles/");
                    // Create a device specific save directory in WorkingFiles, relative path doesn't work
                    SaveFileDialog sfd = new SaveFileDialog();              // Make and initialize the Save File Dialog
                    // The dialog starts in the same per-device folder that holds Directory.csv.
                    sfd.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath) + "\\WorkingFiles\\" + Device.DeviceInfo.SerialNumber + "_" + Device.DeviceInfo.Location;
                    sfd.FileName = SaveFilName;                              // create the default file name
                    DialogResult dr = sfd.ShowDialog();                     // let the user decide where to put it
                    if (dr != DialogResult.OK) return;

                    // Column 2 holds the size that DisplayLowerLevels stored as a uint. IpAddress
                    // is the address saved by the last GetDirectory call.
                    uint size = Convert.ToUInt32(DirTree.FocusedNode[2]);           // get the file size from the file directory
                    // Now we setup the transfer status window and initialize it
                    FileTransferForm TransferStatus = new FileTransferForm(IpAddress, SourceFile, sfd.FileName, size);         // open the file transfer status form
                    TransferStatus.DeviceName = Device.DeviceInfo.ModelNumber;
                    TransferStatus.Show();
                    TransferStatus.StartUpload();  
                }
            }

        }

        private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The case text must match the item text added in MakeDirectoryTree.
            String Command = e.ClickedItem.Text;
            switch (Command)
            {
                case "Upload this file to PC":
                    DoUpload();
                    break;
            }
        }
        /// <summary>
        /// returns the file path of the selected TftpTree node
        /// </summary>
        /// <returns>Full device path to the selected file</returns>
        public string SelectedFile()
        {
            // An empty string means either no node is focused or the focused node is a directory.
            String FileName = "";
            if (DirTree.FocusedNode != null)
            {
                if (DirTree.FocusedNode.Tag != null)
                {
                    FileName = (String)DirTree.FocusedNode.Tag;
                }
            }
            return FileName;
        }

        /// <summary>
        /// Adds the files of one directory level, then recurses into its subdirectories, so at each
        /// level files come before folders.
        /// </summary>
        private void DisplayLowerLevels(CommonTools.Node CurrentTreeLevel, PathClass CurrentDirLevel)
        {
            // show any files
            CommonTools.Node FN;
            foreach (FileClass F in CurrentDirLevel.Files)
            {
                // Entries with an empty name or a size of 0 are hidden. A size that failed to
                // parse was set to 1, so that entry still shows.
                if ((F.FileName != "") && (F.Size != 0))
                {           // get rid of the nulls
                    FN       = new CommonTools.Node();
                    FN[1]    = F.FileName;
                    FN[2]    = F.Size;
                    FN.Tag   = F.FileNameWithPath;
                    CurrentTreeLevel.Nodes.Add(FN);
                }
            }

            foreach (PathClass D in CurrentDirLevel.Paths)
            {
                 FN          = new CommonTools.Node(D.Name);
                CurrentTreeLevel.Nodes.Add(FN);
                DisplayLowerLevels(FN, D);
            }
        }

        /// <summary>
        /// This parses the file Directory from the device.  It reads, it builds the Directory and sorts 
        /// </summary>
        private void ParseDirectory()
        {
            // Returning here happens before the Clear below, so RmaFileDirectory keeps its
            // previous contents.
            if (ReadDevice == null)
            {
                return;  // leave if the device is not set
            }
            DeviceClass Device = ReadDevice;

            // first read the Directory file
            FileStream OurFileStream = new FileStream(Path.GetDirectoryName(Application.ExecutablePath) + "\\WorkingFiles\\" + Device.DeviceInfo.SerialNumber + "_" + Device.DeviceInfo.Location + "\\Directory.csv", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader Reader = new StreamReader(OurFileStream);
            PathClass CurrentPath = null;
                   // make a new copy of directory
            List<FileClass> Files = new List<FileClass>();

            // Cleared before reading, so a new listing replaces the old one instead of adding to
            // it.
            RmaFileDirectory.Clear();

            // now read the header line to figure out which column the fields are in $$Bug on the tftp server
            string HeaderLine = Reader.ReadLine();
            // An empty file leaves the directory empty.
            if (HeaderLine == null)
            {
                Reader.Close();
                return;
            }
            // Columns are found by header name, compared upper-cased and trimmed, so their order
            // in the file may vary. Both NAME and SIZE (BYTES) are expected to be present.
            List<String> Items = HeaderLine.Split(',').ToList();
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i] = Items[i].ToUpper().Trim();
            }
            int IndexOfName = Items.IndexOf("NAME");
            int IndexOfSize = Items.IndexOf("SIZE (BYTES)");
            Files.Clear();

            while (!Reader.EndOfStream)
            {
                var RootString = "";    // used in the sorting
                string Line = Reader.ReadLine();
                if (Line == null)
                {
                    continue;
                }
                if (Line == "") continue;
                if (Line == " ") continue;
                // Only lines containing ':' are taken as entries. The text before the first
                // backslash, such as "ram:", becomes the root.
                if (!Line.Contains(':')) continue;
                
                List<String> Contents = Line.Split(',').ToList();
                // we found a good line in the directory
                
                // Now parse each of the files
                String PathwithName = Contents[IndexOfName];
                // A line with no comma gets size 0 and is later hidden from the tree.
                String SizeText     = "0";
                if (Contents.Count > 1)
                {
                     SizeText = Contents[IndexOfSize];
                 }
                // Example: "ram:\logs\a.txt" gives root "ram:" and the parts ["logs", "a.txt"].
                // "ram:\b.txt" leaves just ["b.txt"], a file directly under the root.
                List<String> PathParts = PathwithName.Split('\\').ToList();
                RootString = PathParts[0];
                PathParts.RemoveAt(0);  // remove the '/'

      

                String FilePath = Path.GetDirectoryName(PathwithName);
                String FileName = Path.GetFileName(PathwithName);
                uint fileSize;
                // An unreadable size becomes 1, so the entry is still displayed.
                if (!uint.TryParse(SizeText, out fileSize)) fileSize = 1;
                FileClass FC     = new FileClass();
                FC.FileName = FileName;
                FC.FileNameWithPath = PathwithName;
                FC.Size = fileSize;
                Files.Add(FC);

                // Roots are matched by exact name, so all entries on the same drive share one
                // root.
                CurrentPath = RmaFileDirectory.Find(D => D.Name == RootString);
                if (CurrentPath == null)
                {   // means there is not another level above what we found form the path
                    CurrentPath = new PathClass();        // make the new one
                    CurrentPath.Name = RootString;
                    RmaFileDirectory.Add(CurrentPath);
                }

                // Two or more parts mean at least one subdirectory. A name with no backslash
                // leaves no parts and adds only the root.
                if (PathParts.Count > 1)
                {
                    // now we're down in the Paths
                    PathParts = AddLayer(CurrentPath, PathParts, fileSize, PathwithName);
                }
                else if (PathParts.Count == 1)
                {
                    // now we're down to the last one in the PathParts
                    FileClass F = new FileClass();
                    // Duplicate lines are not merged; each one adds another file entry.
                    CurrentPath.Files.Add(F);
                    F.FileName = PathParts[0];
                    F.Size = fileSize;
                    F.FileNameWithPath = PathwithName;
                    PathParts.RemoveAt(0);
                }
            }
            Reader.Close();
            // "Name" falls to the default branch, which sorts files by name.
            SortDirectory("Name");
        }

        /// <summary>
        /// Walks down one directory per call, creating missing subdirectories, and stores the file
        /// at the last part. RemainingPath must hold at least two entries on entry; it is consumed
        /// from the front and comes back empty. Example: ["logs", "old", "a.txt"] creates logs\old
        /// and puts a.txt in it.
        /// </summary>
        private List<string> AddLayer(PathClass CurrentLayer,  List<string> RemainingPath, uint Size, string NameWithPath)
        {
            // see if there's a path already
            PathClass P = CurrentLayer.Paths.Find(p => p.Name == RemainingPath[0]);
            // Names match case-sensitively, so "Logs" and "logs" become separate directories.
            if (P == null)
            {
                P = new PathClass();
                P.Name = RemainingPath[0];
                CurrentLayer.Paths.Add(P);
            }
           // we used the first one, remove it now
            RemainingPath.RemoveAt(0);
            if (RemainingPath.Count == 1)
            {
                FileClass F = new FileClass();
                P.Files.Add(F);
                F.FileName = RemainingPath[0];
                F.Size = Size;
                F.FileNameWithPath = NameWithPath;
                RemainingPath.RemoveAt(0);
            }
            else if (RemainingPath.Count > 1)
            {
                RemainingPath = AddLayer(P,RemainingPath,Size,NameWithPath);
            }
            return RemainingPath;
        }


        /// <summary>
        /// Deals with sorting files after the directory has been read and built
        /// <param name="Column">the column to sort on</param>
        /// </summary>
        public void SortDirectory(string Column)
        {
            // Unknown column names sort by name; "Path" leaves the current order unchanged.
            switch (Column)
            {
                case "File":
                    NameSort(RmaFileDirectory);
                    break;
                case "Size":
                    SizeSort(RmaFileDirectory);
                    break;
                case "Path":
                    break;
                default:
                    NameSort(RmaFileDirectory);
                    break;
            }
        }
        /// <summary>
        /// Sorts by the filesize in descending order
        /// </summary>
        /// <param name="Path"></param>
        private void SizeSort(List<PathClass> Path)
        {
            // Only the file lists are reordered. Subdirectories stay in the order they first
            // appeared in the listing.
            foreach (PathClass P in Path)
            {
                
                // OrderByDescending is stable, so files of equal size keep their listing order.
                List<FileClass> SortedList = P.Files.OrderByDescending(s => s.Size).ToList();
                P.Files = SortedList;
                SizeSort(P.Paths);
            }
            
        }
        /// <summary>
        /// Sorts by the file name
        /// </summary>
        /// <param name="Path"></param>
        private void NameSort(List<PathClass> Path)
        {
            foreach (PathClass P in Path)
            {
                // Uses the default, culture-sensitive string comparison.
                List<FileClass> SortedList = P.Files.OrderBy(s => s.FileName).ToList();
                P.Files = SortedList;
                NameSort(P.Paths);
            }
        }

        /// <summary>
        ///Builds the tree viewer GUI and wires up the panels
        /// </summary>
        private void MakeDirectoryTree()
        {
            DirTree           = new CommonTools.TreeListView();
            DirTree.Tag       = this;
            ContextMenuStrip RightClickOptions = new ContextMenuStrip();
            RightClickOptions.Items.Add("Upload this file to PC");
            RightClickOptions.ItemClicked += RightClickOptions_ItemClicked;
            DirTree.ContextMenuStrip = RightClickOptions;
       
            // set location and size
            DirTree.Location        = new Point(1, 1);
            DirTree.Name            = "treeRmaDirectory";
            DirTree.Size            = new System.Drawing.Size(800, 400);
            // With Dock set to Fill, the panel sets the size, so the Location and Size above hold
            // only until layout.
            DirTree.Dock            = System.Windows.Forms.DockStyle.Fill;
            DirTree.TabIndex        = 2;
            // GuiPanel must already be assigned, or the tree has no parent to appear in.
            DirTree.Parent          = GuiPanel;
            DirTree.Images = new ImageList();
            CommonTools.TreeListColumn Pathc = new CommonTools.TreeListColumn("treePath");
            Pathc.Width = 160;
            Pathc.Caption = "Path";
            CommonTools.TreeListColumn filenamec = new CommonTools.TreeListColumn("treeFileName");
            filenamec.Width = 200;
            filenamec.Caption = "FileName";
            CommonTools.TreeListColumn Sizec = new CommonTools.TreeListColumn("treeSize");
            Sizec.Width = 80;
            Sizec.Caption = "Size";
            // The column order fixes the indexes used by the nodes: 0 Path, 1 FileName, 2 Size.
            DirTree.Columns.Add(Pathc);
            DirTree.Columns.Add(filenamec);
            DirTree.Columns.Add(Sizec);

        }
        private void Directory_OnProgress(ITftpTransfer transfer, TftpTransferProgress Progress)
        {
        
        }
        private void Directory_OnError(ITftpTransfer transfer, TftpTransferError error)
        {
            // Cancelling sends the device error code 1 with the text "Not Found".
            TftpErrorPacket errorpacket = new TftpErrorPacket(1, "Not Found");
            transfer.Cancel(errorpacket);
            // Failures while closing the file are ignored.
            try
            {
                if(Writer != null)Writer.Close();
            }
            catch
            {

            }
            // The timer tick shows the message on the UI thread and returns the status to Idle.
            DirectoryReadStatus = "Error";
        }
        private void Directory_OnFinished(ITftpTransfer transfer)
        {
            DirectoryAvailable = true;
            // The timer tick picks this status up and parses the file.
            DirectoryReadStatus = "Complete";
            try
            {
                if (Writer != null) Writer.Close();
            }
            catch
            {

            }
        }

    }
}
