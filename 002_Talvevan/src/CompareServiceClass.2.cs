/*
 * Compares two configuration files, each picked from its own folder tree, and lists the parameters
 * whose values differ. PopulateTreeView builds each tree from the ConfigFiles folder, and every
 * file node carries its full path in its tooltip. Setup must run after the trees are built,
 * because it expands Nodes[0] and hooks the selection handlers. Compare loads the reference
 * selection into Dev1 and the new selection into Dev2, fills DeltaList from Dev1's members and
 * shows the list in Grid. CreateDocumention exports the Grid rows as HTML and SaveDeltaAsNewCsv
 * exports DeltaList as CSV, so both reflect the most recent Compare.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;



namespace Talvevan {
    class CompareServiceClass {
        public TreeView NewFileTree;
        public TreeView ReferenceFileTree;
        public DataGridView Grid;

        /// <summary>
        /// Holds the file chosen in ReferenceFileTree after Compare; FindDifferences walks its
        /// members.
        /// </summary>
        public DeviceClass Dev1;
        /// <summary>
        /// Holds the file chosen in NewFileTree after Compare; it is only searched by class, member
        /// and instance, never walked.
        /// </summary>
        public DeviceClass Dev2;
        /// <summary>
        /// Members of Dev1 that have no valid match in Dev2 or whose value differs; refilled by
        /// each Compare and read by both export methods.
        /// </summary>
        public List<MemberDataClass> DeltaList;

        /// <summary>
        /// Folder that both trees mirror, resolved against the current working directory; set once
        /// in the constructor.
        /// </summary>
        private string CurrentDirRootName;

        /// <summary>
        /// Column positions of the difference grid, in the same order as the HTML headers that
        /// CreateDocumention writes.
        /// </summary>
        const int LOOP_COL_INDEX = 0;
        const int NAME_COL_INDEX = 1;
        const int COE_COL_INDEX = 2;
        const int SI_COL_INDEX = 3;
        const int CLASS_COL_INDEX = 4;
        const int CLASS_NAME_COL_INDEX = 5;
        const int MEMBER_COL_INDEX = 6;
        const int INSTANCE_COL_INDEX = 7;        
        const int VALUE_COL_INDEX = 8;
        const int REFERENCE_COL_INDEX = 9;


        /// <summary>
        /// Both devices and the list exist from the start, so the export methods can run before any
        /// Compare; Compare replaces the devices.
        /// </summary>
        public CompareServiceClass() {
            CurrentDirRootName = "ConfigFiles";
            Dev1 = new DeviceClass("Offline");
            Dev2 = new DeviceClass("Offline");
            DeltaList = new List<MemberDataClass>();
        }


        /// <summary>
        /// Does nothing until the form has assigned NewFileTree.
        /// </summary>
        public void LoadNewFileTree() {
            if (NewFileTree == null) return;
            PopulateTreeView(NewFileTree);
        }


        public void LoadReferenceFileTree() {
            if (ReferenceFileTree == null) return;
            PopulateTreeView(ReferenceFileTree);
        }


        /// <summary>
        /// Rebuilds the tree from disk and reopens its root; PopulateTreeView creates the folder if
        /// it is missing, so there is a root node to expand.
        /// </summary>
        public void RefreshFile1Tree() {
            PopulateTreeView(NewFileTree);
            NewFileTree.Nodes[0].Expand();
        }


        public void RefreshFile2Tree() {
            PopulateTreeView(ReferenceFileTree);
            ReferenceFileTree.Nodes[0].Expand();            
        }





        /// <summary>
        /// Needs both trees already populated, because Nodes[0] throws on an empty tree; each call
        /// attaches the handlers again.
        /// </summary>
        public void Setup() {
            NewFileTree.BeforeSelect += new TreeViewCancelEventHandler(NewFileTree_BeforeSelect);
            NewFileTree.AfterSelect += new TreeViewEventHandler(NewFileTree_AfterSelect);
            NewFileTree.Nodes[0].Expand();

            ReferenceFileTree.BeforeSelect += new TreeViewCancelEventHandler(ReferenceFileTree_BeforeSelect);
            ReferenceFileTree.AfterSelect += new TreeViewEventHandler(ReferenceFileTree_AfterSelect);
            ReferenceFileTree.Nodes[0].Expand();
            
        }


        //-------------------------------------------------------------------------------------------
        public void Compare(bool CompareReadOnlys) {

            // Both trees need a selection; otherwise nothing is loaded and the grid keeps its
            // earlier rows.
            if (NewFileTree.SelectedNode == null || ReferenceFileTree.SelectedNode == null) return;

            // File nodes carry their full path in ToolTipText (see BuildFilesInDirectory);
            // directory nodes leave it unset.
            string FileName1 = NewFileTree.SelectedNode.ToolTipText;
            string FileName2 = ReferenceFileTree.SelectedNode.ToolTipText;
            // A TabControl that is never placed on a form, passed to LoadFromFile for both loads.
            TabControl DummyTab = new TabControl();

            // New devices, so no data from an earlier comparison can remain in either one.
            Dev1 = new DeviceClass("Offline");
            Dev2 = new DeviceClass("Offline");


            // The reference file (second tree) goes into Dev1 and the new file into Dev2;
            // FindDifferences and DisplayDifferences depend on that split.
            Dev1.LoadFromFile("Refrence Configuration", FileName2, DummyTab);
            Dev2.LoadFromFile("New Configuration", FileName1, DummyTab);


            // FindDifferences only appends, so the list is emptied first.
            DeltaList.Clear();
            FindDifferences(CompareReadOnlys);
            DisplayDifferences();

            // The message appears after the grid is redrawn, so the empty grid and the message
            // show together.
            if (DeltaList.Count == 0) {
                MessageBox.Show("No differences found.");
            }

        }

        /// <summary>
        /// Walks every member of every class instance in Dev1 and looks up the same class id,
        /// member id and instance in Dev2. A member is recorded when Dev2 has no valid match or
        /// when the two values compare unequal. Members found only in Dev2 are never reported,
        /// because Dev2 is not walked.
        /// </summary>
        private void FindDifferences(bool CompareReadOnlys) {
            MemberDataClass o;
            foreach (ClassInfoClass ClassesInfo in Dev1.ClassesInfo) {
                foreach (ClassDataClass ClassInstance in ClassesInfo.ClassData) {
                    foreach (MemberDataClass m in ClassInstance.MemberData) {

                        // With CompareReadOnlys false, members whose Access is exactly "R" are
                        // left out, even when Dev2 lacks them.
                        if (!CompareReadOnlys && m.Access == "R") continue;

                        o = Dev2.FindParamViaCMI(m.ClassId, m.MemberId, m.Instance);
                        if (!o.Valid) {
                            DeltaList.Add(m);
                        }
                        else if (m.Value.CompareTo(o.Value) != 0) {
                            // Parameter values are different
                            DeltaList.Add(m);
                        }
                    }
                }
            }
        }        



        /// <summary>
        /// Rebuilds the grid from DeltaList, one row per entry; the reference value comes from the
        /// DeltaList member itself and the new value is looked up again in Dev2.
        /// </summary>
        private void DisplayDifferences() {
            Grid.Rows.Clear();

            MemberDataClass b;
            int Row;
            foreach (MemberDataClass p in DeltaList) {
                Row = Grid.Rows.Add();
                // Column 0 (Loop) and column 7 (Instance) both show the instance number; columns 3
                // and 6 both show the member id, in hex and in decimal, so member 10 gives "0x0A"
                // and "10".
                Grid.Rows[Row].Cells[0].Value = p.Instance.ToString();
                Grid.Rows[Row].Cells[1].Value = p.Name;
                Grid.Rows[Row].Cells[2].Value = "0x" + p.ParentClassInstance.CoeIndex.ToString("X4");
                Grid.Rows[Row].Cells[3].Value = "0x" + p.MemberId.ToString("X2");
                Grid.Rows[Row].Cells[4].Value = "0x" + p.ClassId.ToString("X2");
                Grid.Rows[Row].Cells[5].Value = p.ClassName;
                Grid.Rows[Row].Cells[6].Value = p.MemberId.ToString();
                Grid.Rows[Row].Cells[7].Value = p.Instance.ToString();
                // Column 9 is the reference value because DeltaList members come from Dev1.
                Grid.Rows[Row].Cells[9].Value = p.Value.String;

                b = Dev2.FindParamViaCMI(p.ClassId, p.MemberId, p.Instance);
                // Repeats the lookup that FindDifferences made; an invalid result means the new
                // file has no such member.
                if (!b.Valid) Grid.Rows[Row].Cells[8].Value = "Missing";
                else Grid.Rows[Row].Cells[8].Value = b.Value.String;                

            }
            // The cells hold strings, so the sort is textual: instance "10" sorts before "2".
            Grid.Sort(Grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }
        //-------------------------------------------------------------------------------------------


        //----------------------------------------------------------------------------------
        public void CreateDocumention() {

            // Writes the grid as an HTML table in its displayed order, so the rows follow the sort
            // that DisplayDifferences applied; every cell must hold a value, since each is read
            // with ToString.
            StreamWriter Stream;
            string strLine;
            string strTemp;
            SaveFileDialog FileDialog = new SaveFileDialog();

            if (!Directory.Exists("Documentation")) {
                Directory.CreateDirectory("Documentation");
            }

            FileDialog.Title = "Select Documentation File (*.HTML)";
            FileDialog.InitialDirectory = Application.StartupPath + "\\Documentation";
            FileDialog.Filter = "HTML|*.html";

            if (FileDialog.ShowDialog() == DialogResult.Cancel) return;

            // An existing file at the chosen path is overwritten.
            Stream = new StreamWriter(FileDialog.FileName);

            Stream.WriteLine("<html>");
            Stream.WriteLine("<body>");
            Stream.WriteLine("<font face=\"arial\">");

            Stream.WriteLine("<table border=\"1\">");
            // The header order matches the ten cell positions written for each row below.
            strTemp = "<tr>";
            strTemp += "<th>Loop</th>";
            strTemp += "<th>Parameter</th>";
            strTemp += "<th>CoE Index</th>";
            strTemp += "<th>SubIndex</th>";
            strTemp += "<th>Class</th>";
            strTemp += "<th>ClassName</th>";
            strTemp += "<th>Member</th>";
            strTemp += "<th>Instance</th>";
            strTemp += "<th>New Value</th>";
            strTemp += "<th>Reference Value</th>";
            strTemp += "</tr>";
            strTemp += "</font>";
            Stream.WriteLine(strTemp);

            foreach (DataGridViewRow r in Grid.Rows) {

                strLine = "<tr>";
                strLine = strLine + "<td>" + r.Cells[0].Value.ToString() + "</td>";
                strLine = strLine + "<td>" + r.Cells[1].Value.ToString() + "</td>";
                strLine = strLine + "<td>" + r.Cells[2].Value.ToString() + "</td>";
                strLine = strLine + "<td>" + r.Cells[3].Value.ToString() + "</td>";
                strLine = strLine + "<td>" + r.Cells[4].Value.ToString() + "</td>";
                strLine = strLine + "<td>" + r.Cells[5].Value.ToString() + "</td>";
                strLine = strLine + "<td>" + r.Cells[6].Value.ToString() + "</td>";
                strLine = strLine + "<td>" + r.Cells[7].Value.ToString() + "</td>";
                strLine = strLine + "<td>" + r.Cells[8].Value.ToString() + "</td>";
                strLine = strLine + "<td>" + r.Cells[9].Value.ToString() + "</td>";
                strLine = strLine + "</tr>";
                Stream.WriteLine(strLine);
            }
            Stream.WriteLine("</table>");

            Stream.WriteLine("</body>");
            Stream.WriteLine("</html>");

            Stream.Close();            
        }
        //----------------------------------------------------------------------------------


        //----------------------------------------------------------------------------------
        public void SaveDeltaAsNewCsv() {

            // Writes DeltaList as CSV in the column layout given by strTitle, with the new file's
            // value in the Value column, so the output lists the changed parameters with their new
            // values.
            string strLine;
            string strTitle;
            StreamWriter Stream;
            SaveFileDialog FileDialog = new SaveFileDialog();
            Talvevan.MemberDataClass TempMember;

            strTitle = "Name,Value,Enum,Class,ClassName,Member,Instance,DataType,Access,CoeIndex,CoeSubIndex,Saveable,EnumList";

            if (!Directory.Exists("ConfigFiles")) {
                Directory.CreateDirectory("ConfigFiles");
            }
            FileDialog.Title = "Select Difference File (*.CSV)";
            FileDialog.InitialDirectory = Application.StartupPath + "\\ConfigFiles";
            FileDialog.Filter = "CSV|*.csv";

            if (FileDialog.ShowDialog() == DialogResult.Cancel) return;

            Stream = new StreamWriter(FileDialog.FileName);

            Stream.WriteLine(strTitle);


            foreach (Talvevan.MemberDataClass Param in DeltaList) {

                // Looked up again in Dev2 to get the new value, because DeltaList holds the
                // reference members.
                TempMember = Dev2.FindParamViaCMI(Param.ClassId, Param.MemberId, Param.Instance);

                strLine = Param.Name + ","; 
                // The Value column holds the new file's value, or "Missing" when the new file
                // lacks the member; the Enum column that follows still comes from the reference
                // member.
                strLine = strLine + (!TempMember.Valid ? "Missing" : TempMember.Value.String) + ",";
                strLine = strLine + Param.Value.EnumString + ",";
                // Hex ids are zero-padded: class 5 becomes "0x05", and a CoE index of 6656 becomes
                // "0x1A00".
                strLine = strLine + "0x" + Param.ClassId.ToString("X2") + ",";
                strLine = strLine + Param.ClassName + ",";
                strLine = strLine + "0x" + Param.MemberId.ToString("X2") + ",";
                strLine = strLine + Param.Instance.ToString() + ",";
                strLine = strLine + Param.DataType + ",";
                strLine = strLine + Param.Access + ",";
                strLine = strLine + "0x" + Param.ParentClassInstance.CoeIndex.ToString("X4") + ",";
                // CoeSubIndex repeats the member id, as the grid's SubIndex column does.
                strLine = strLine + "0x" + Param.MemberId.ToString("X2") + ",";
                strLine = strLine + Param.Saveable.ToString() + ",";
                // The trailing comma makes each data line one field longer than the 13-name
                // header, with an empty last field.
                strLine = strLine + Param.EnumListString + ",";
                Stream.WriteLine(strLine);

            }

            Stream.Close();
        }
        //----------------------------------------------------------------------------------


        private void NewFileTree_AfterSelect(object sender, EventArgs e) {
            // Paints the new selection on the node itself, so the colors stay when the tree loses
            // focus.
            NewFileTree.SelectedNode.BackColor = SystemColors.Highlight;
            NewFileTree.SelectedNode.ForeColor = SystemColors.HighlightText;
        }


        private void NewFileTree_BeforeSelect(object sender, EventArgs e) {
            if (NewFileTree.SelectedNode != null) {
                // Runs before the selection moves, so this clears the colors of the node about to
                // be deselected; SelectedNode is null on the first selection.
                NewFileTree.SelectedNode.BackColor = Color.White;
                NewFileTree.SelectedNode.ForeColor = SystemColors.WindowText;
            }
        }


        private void ReferenceFileTree_AfterSelect(object sender, EventArgs e) {
            ReferenceFileTree.SelectedNode.BackColor = SystemColors.Highlight;
            ReferenceFileTree.SelectedNode.ForeColor = SystemColors.HighlightText;
        }


        private void ReferenceFileTree_BeforeSelect(object sender, EventArgs e) {
            if (ReferenceFileTree.SelectedNode != null) {
                ReferenceFileTree.SelectedNode.BackColor = Color.White;
                ReferenceFileTree.SelectedNode.ForeColor = SystemColors.WindowText;
            }
        }




        //-------------------------------------------------------------------------------------------
        private void PopulateTreeView(TreeView Tree) {
            // Clears and rebuilds the whole tree from disk on each call, and ignores a null tree.
            // The root node is named after the folder and holds its DirectoryInfo in Tag.
            TreeNode rootNode;
            if (Tree == null) return;

            Tree.Nodes.Clear();

            // Creating the folder first means the Exists check below passes, so a root node is
            // added for the later Nodes[0] calls.
            if (!Directory.Exists(CurrentDirRootName)) {
                Directory.CreateDirectory(CurrentDirRootName);
            }

            DirectoryInfo info = new DirectoryInfo(CurrentDirRootName);
            if (info.Exists) {
                rootNode = new TreeNode(info.Name);
                rootNode.Tag = info;
                // Subdirectory nodes are attached before the root's files, so folders are listed
                // above files at every level.
                GetSubDirectories(info.GetDirectories(), rootNode);
                Tree.Nodes.Add(rootNode);
                BuildFilesInDirectory(rootNode, info);
            }
        }
        //-------------------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------------------
        private void GetSubDirectories(DirectoryInfo[] subDirs, TreeNode nodeToAddTo) {
            // Recurses depth first: each subdirectory node gets its own subfolders, is then
            // attached to the parent, and then receives its files.
            TreeNode aNode;
            DirectoryInfo[] subSubDirs;

            foreach (DirectoryInfo subDir in subDirs) {
                // Image index 0 is used for folders; file nodes use index 1.
                aNode = new TreeNode(subDir.Name, 0, 0);
                aNode.Tag = subDir;
                aNode.ImageKey = "folder";
                subSubDirs = subDir.GetDirectories();
                if (subSubDirs.Length != 0) {
                    GetSubDirectories(subSubDirs, aNode);
                }
                nodeToAddTo.Nodes.Add(aNode);
                BuildFilesInDirectory(aNode, subDir);
            }

        }
        //-------------------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------------------
        private void BuildFilesInDirectory(TreeNode DirectoryNode, DirectoryInfo nodeDirInfo) {
            // Adds one leaf for each file in this folder only, with no filter on extension; the
            // full path goes into ToolTipText, which Compare reads as the file to load.
            TreeNode Node;
            foreach (System.IO.FileInfo fileInfo in nodeDirInfo.GetFiles()) {
                Node = new TreeNode(fileInfo.Name, 1, 1);
                Node.ToolTipText = fileInfo.FullName;
                DirectoryNode.Nodes.Add(Node);
            }
        }
        //-------------------------------------------------------------------------------------------

    }
}
