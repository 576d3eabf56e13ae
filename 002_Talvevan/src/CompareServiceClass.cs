using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using Talvevan.EZZone;
using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.Connection;

namespace Talvevan
{
    /// <summary>
    /// Holds the two file trees and the result grid, loads two configuration files as offline
    /// devices, and lists the members whose values differ. Dev1 is the reference side and Dev2 the
    /// new side.
    /// </summary>
    class CompareServiceClass
    {
        public TreeView NewFileTree;
        public TreeView ReferenceFileTree;
        public DataGridView Grid;
        /// <summary>
        /// This is a relative path, so it resolves against the current working directory.
        /// </summary>
        string CurrentDirRootName;
        /// <summary>
        /// Compare loads Dev1 from the file picked in ReferenceFileTree and Dev2 from the file
        /// picked in NewFileTree.
        /// </summary>
        public DeviceClass Dev1;
        public DeviceClass Dev2;
        /// <summary>
        /// Holds Dev1 members only, in the order FindDifferences found them. Every later step looks
        /// up the Dev2 counterpart again by class, member and instance.
        /// </summary>
        public List<MemberDataClass> DeltaList;

        //*************************************
        //*            Constant               *
        //*************************************
        const int LOOP_COL_INDEX = 0;
        const int NAME_COL_INDEX = 1;
        const int COE_COL_INDEX = 2;
        const int SI_COL_INDEX = 3;
        const int CLASS_COL_INDEX = 4;
        const int CLASS_NAME_COL_INDEX = 5;
        const int MEMBER_COL_INDEX = 6;
        const int INSTANCE_COL_INDEX = 7;
        /// <summary>
        /// Only the VALUE and REFERENCE indices are read by name. DisplayDifferences and
        /// CreateDocumention use the same positions as literal numbers, so moving a column means
        /// changing all three places.
        /// </summary>
        const int VALUE_COL_INDEX = 8;
        const int REFERENCE_COL_INDEX = 9;

        //************************************************************
        //*                                                          *
        //*            Publics (Intentation Level One)               *
        //*                                                          *
        //************************************************************

        //*****************************************************************************************
        //*                                     Constructor                                       *
        //*****************************************************************************************
        public CompareServiceClass()
        {
            //*** Init some strings. ***
            CurrentDirRootName = "ConfigFiles";

            //*** Create the holding space for the two files (Device classes) as well as room for the Delta data. ***
            Dev1 = new DeviceClass("Offline");
            // Empty devices and an empty list keep these fields non-null until the first Compare
            // replaces the devices.
            Dev2 = new DeviceClass("Offline");
            DeltaList = new List<MemberDataClass>();
        }

        //  *** Build Files and Directory nodes and populate the tree control. ***
        public void LoadNewFileTree()
        {
            if (NewFileTree == null) return;
            PopulateTreeView(NewFileTree);
        }

        //  *** Build Files and Directory nodes and populate the tree control. ***
        public void LoadReferenceFileTree()
        {
            if (ReferenceFileTree == null) return;
            PopulateTreeView(ReferenceFileTree);
        }

        //*** Rebuild the new files tree. ***
        public void RefreshFile1Tree()
        {
            // Rebuilding discards the existing nodes, including the one that was selected.
            PopulateTreeView(NewFileTree);
            // Nodes[0] is the root that PopulateTreeView always adds, because it creates the
            // folder when it is missing.
            NewFileTree.Nodes[0].Expand();
        }

        //*** Rebuild the reference files tree. ***
        public void RefreshFile2Tree()
        {
            PopulateTreeView(ReferenceFileTree);
            ReferenceFileTree.Nodes[0].Expand();
        }

        //**************************************
        //*                                    *
        //*          All intiatial setups      *
        //*                                    *
        //**************************************
        public void Setup()
        {
            //*** Make sure we handle the trees. ***
            NewFileTree.BeforeSelect += new TreeViewCancelEventHandler(NewFileTree_BeforeSelect);
            // Both trees must already be assigned and populated, since Nodes[0] is expanded. Each
            // further call subscribes the handlers again.
            NewFileTree.AfterSelect += new TreeViewEventHandler(NewFileTree_AfterSelect);
            NewFileTree.Nodes[0].Expand();

            ReferenceFileTree.BeforeSelect += new TreeViewCancelEventHandler(ReferenceFileTree_BeforeSelect);
            ReferenceFileTree.AfterSelect += new TreeViewEventHandler(ReferenceFileTree_AfterSelect);
            ReferenceFileTree.Nodes[0].Expand();
        }

        //************************************
        //*                                  *
        //*          Compare                 *
        //*                                  *
        //************************************
        public void Compare(bool CompareReadOnlys)
        {
            //*** Make sure both sides are selected. ***
            if (NewFileTree.SelectedNode == null || ReferenceFileTree.SelectedNode == null) return;

            //*** Grab the paths from the selected sides. ***
            string FilePath1 = NewFileTree.SelectedNode.ToolTipText;
            // Only file nodes carry a path in ToolTipText. Folder nodes keep their DirectoryInfo
            // in Tag instead.
            string FilePath2 = ReferenceFileTree.SelectedNode.ToolTipText;

            //*** Make a dummy tab control to hand into the device classe's load command. ***
            TabControl TabOne = new TabControl();

            //*** Make two device class, but set the name of the driver to "Offline". (No driver). ***
            Dev1 = new DeviceClass("Offline");
            // Fresh devices discard any values changed in memory by an earlier SwapVal1andVal2.
            Dev2 = new DeviceClass("Offline");

            //*** Load each device class from a .CSV file. ***
            Dev1.LoadFromFile("Refrence Configuration", FilePath2, TabOne);
            // The reference selection (FilePath2) goes into Dev1 and the new selection (FilePath1)
            // into Dev2. FindDifferences walks Dev1.
            Dev2.LoadFromFile("New Configuration", FilePath1, TabOne);

            //*** Compare and make a list of differences. ***
            DeltaList.Clear();
            // FindDifferences only appends, so the list has to be emptied first, as it is just
            // above.
            FindDifferences(CompareReadOnlys);

            //*** Display the items in the list. ***
            DisplayDifferences();

            // The grid has already been cleared and redrawn by this point, so an empty grid and
            // this message always appear together.
            if (DeltaList.Count == 0)
            {
                MessageBox.Show("No differences found.");
            }
        }

        //***************************
        //*                         *
        //*   FindDifferences       *
        //*                         *
        //***************************
        void FindDifferences(bool CompareReadOnlys)
        {
            //*** For each class... ***
            foreach (ClassInfoClass ClassInfo in Dev1.ClassesInfo)
            {
                //*** For each class data (per device decice). ***
                foreach (ClassDataClass ClassData in ClassInfo.ClassData)
                {
                    //*** For each member. ***
                    foreach (MemberDataClass Member in ClassData.MemberData)
                    {
                        //*** Skip the ones that are read only, unless the user is looking for them. ***
                        if (CompareReadOnlys == false)
                        {
                            // Only an Access of exactly "R" is skipped. Any other access string is
                            // compared.
                            if (Member.Access == "R") continue;
                        }

                        //*** Find the differnte device's version of the same member. Use the class, member, and instance for the match ***
                        MemberDataClass Member2 = Dev2.FindParamViaCMI(Member.ClassId, Member.MemberId, Member.Instance);

                        //*** If the mathc wasn't found, put it in the delta list. ***
                        if (!Member2.Valid)
                        {
                            // A Dev1 member with no Dev2 match is listed. Members that exist only
                            // in Dev2 are never visited, because only Dev1 is walked.
                            DeltaList.Add(Member);
                            continue;
                        }

                        //compare the two for the assigned value member ***
                        if (Member.Value.CompareTo(Member2.Value) != 0)
                        {
                            // Any nonzero CompareTo result counts as a difference.
                            DeltaList.Add(Member);
                        }
                    }
                }
            }
        }

        //*****************************
        //*                           *
        //*      DisplayDifferences   *
        //*                           *
        //*****************************
        void DisplayDifferences()
        {
            //*** Clear the grid. ***
            Grid.Rows.Clear();
            // Rows are rebuilt entirely from DeltaList. The loop cell holds text, so the final
            // sort uses string order, e.g. "10" sorts before "2".
            int rowIndex;
            foreach (MemberDataClass Member in DeltaList)
            {
                //*** Add a new row to the grid. ***
                rowIndex = Grid.Rows.Add();
                Grid.Rows[rowIndex].Tag = Member;

                //*** Fil in the fields; ***
                Grid.Rows[rowIndex].Cells[0].Value = Member.Instance.ToString();            // loop
                Grid.Rows[rowIndex].Cells[1].Value = Member.Name;                           // parameter
                // CoE index is padded to four hex digits, e.g. 0x1A2 becomes "0x01A2".
                Grid.Rows[rowIndex].Cells[2].Value = "0x" + Member.ParentClassInstance.CoeIndex.ToString("X4"); // Coe
                // SubIndex shows the member id in two hex digits, e.g. 10 becomes "0x0A". Column 6
                // shows the same id in decimal.
                Grid.Rows[rowIndex].Cells[3].Value = "0x" + Member.MemberId.ToString("X2"); // Si
                Grid.Rows[rowIndex].Cells[4].Value = "0x" + Member.ClassId.ToString("X2"); // class
                Grid.Rows[rowIndex].Cells[5].Value = Member.ClassName;                      // class name
                Grid.Rows[rowIndex].Cells[6].Value = Member.MemberId.ToString();            // member
                Grid.Rows[rowIndex].Cells[7].Value = Member.Instance.ToString();            // instance

                // Column 9 gets the Dev1 (reference file) value. Column 8 gets the Dev2 value
                // below.
                Grid.Rows[rowIndex].Cells[9].Value = Member.Value.String; // Send this guys value to the "From" value.

                //*** Find the “To” param so that we cano write  the value in the to column. ***
                MemberDataClass ToParam = Dev2.FindParamViaCMI(Member.ClassId, Member.MemberId, Member.Instance);
                // A Dev2 miss here is the same case FindDifferences lists when no match was found.
                if(!ToParam.Valid) Grid.Rows[rowIndex].Cells[8].Value = "Missing";
                else Grid.Rows[rowIndex].Cells[8].Value = ToParam.Value.String;
            }

            //*** Sort the grid by loop ***
            Grid.Sort(Grid.Columns[0], ListSortDirection.Ascending);
        }

        //*******************************
        //*                             *
        //*      CreateDocumention      *
        //*                             *
        //*******************************
        public void CreateDocumention()
        {
            //*** Create the Documentation directory if it does not exist. ***
            if (!Directory.Exists("Documentation"))
            {
                // This relative path resolves against the working directory, while the dialog
                // opens in the startup folder's Documentation.
                Directory.CreateDirectory("Documentation");
            }

            //*** Give the customer a chance to change the name and/or location of the output file. ***
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Select Documentation File (*.HTML)";
            dialog.InitialDirectory = Application.StartupPath + "\\Documentation";
            dialog.Filter = "HTML|*.html";
            // Cancelling returns before any file is opened, so nothing is written.
            if (dialog.ShowDialog() == DialogResult.Cancel) return;

            string Stuff;
            // An existing file of the chosen name is overwritten.
            StreamWriter stream = new StreamWriter(dialog.FileName);

            //*** Write the begining HTML tags ***
            stream.WriteLine("<html>");
            stream.WriteLine("<body>");
            stream.WriteLine("<font face=\"arial\">");

            //*** Write the tag for the grid/table. ***
            stream.WriteLine("<table border=\"1\">");

            //*** Write the grints tile bar. ***
            Stuff = "<tr>";
            // The header order must match the order of the cells written for each row below.
            Stuff += "<th>Loop</th>";
            Stuff += "<th>Parameter</th>";
            Stuff += "<th>CoE Index</th>";
            Stuff += "<th>SubIndex</th>";
            Stuff += "<th>Class</th>";
            Stuff += "<th>ClassName</th>";
            Stuff += "<th>Member</th>";
            Stuff += "<th>Instance</th>";
            Stuff += "<th>New Value</th>";
            Stuff += "<th>Reference Value</th>";
            Stuff += "</tr>";
            Stuff += "</font>";
            stream.WriteLine(Stuff);

            //*** For each row of our grid... ***
            foreach (DataGridViewRow Row in Grid.Rows)
            {
                //*** Start the row and put a start for each cell. ***
                Stuff = "<tr>";
                // Rows are written in the grid's current, sorted order. DisplayDifferences fills
                // all ten cells of every row it adds, and these ToString calls rely on that.
                Stuff += "<td>" + Row.Cells[0].Value.ToString() + "</td>";
                Stuff += "<td>" + Row.Cells[1].Value.ToString() + "</td>";
                Stuff += "<td>" + Row.Cells[2].Value.ToString() + "</td>";
                Stuff += "<td>" + Row.Cells[3].Value.ToString() + "</td>";
                Stuff += "<td>" + Row.Cells[4].Value.ToString() + "</td>";
                Stuff += "<td>" + Row.Cells[5].Value.ToString() + "</td>";
                Stuff += "<td>" + Row.Cells[6].Value.ToString() + "</td>";
                Stuff += "<td>" + Row.Cells[7].Value.ToString() + "</td>";
                Stuff += "<td>" + Row.Cells[8].Value.ToString() + "</td>";
                Stuff += "<td>" + Row.Cells[9].Value.ToString() + "</td>";
                Stuff += "</tr>";

                stream.WriteLine(Stuff);
            }

            stream.WriteLine("</table>");

            //*** Write the closing HTML tags. ***
            stream.WriteLine("</body>");
            stream.WriteLine("</html>");

            stream.Close();
        }

        //**************************************
        //*                                    *
        //*    SaveDeltaAsNewCsv               *
        //*                                    *
        //**************************************
        public void SaveDeltaAsNewCsv(bool AddHeader)
        {
            string Stuff = "";

            //*** Create the ConfigFiles directory if it does not exist. ***
            if (!Directory.Exists("ConfigFiles"))
            {
                // This is the same relative folder the file trees show, so a saved delta file
                // appears in them after a refresh.
                Directory.CreateDirectory("ConfigFiles");
            }

            //*** Give the customer a chance to change the name and/or location of the output file. ***
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Select Difference File (*.CSV)";
            dialog.InitialDirectory = Application.StartupPath + "\\ConfigFiles";
            dialog.Filter = "CSV|*.csv";

            // Cancelling returns before the file is opened.
            if (dialog.ShowDialog() == DialogResult.Cancel) return;

            //*** Open the csv file. ***
            StreamWriter stream = new StreamWriter(dialog.FileName);

            #region *** COECSVHEADERDATA ***
            // Header lines start with "#". The model comes from Dev1. IdNumber is a random value
            // from 0 to 899999, not taken from either file. DateTime is local time in the current
            // culture's format.
            if (AddHeader)
            {
                //*** If the user wants the header data, add it here. ***
                Random rand = new Random();
                stream.WriteLine("#Format,2");
                stream.WriteLine("#Model," + Dev1.DeviceInfo.ModelNumber);
                stream.WriteLine("#IdNumber," + rand.Next(900000).ToString());
                stream.WriteLine("#DateTime," + System.DateTime.Now.ToString());
                stream.WriteLine("#CompareOutput");
            }

            #endregion

            #region *** COECSV ACTUALDATA ***
            //*** Put the column tag ***
            Stuff = "Name,Value,Enum,Class,ClassName,Member,Instance,DataType,Access,CoeIndex,CoeSubIndex,Saveable,EnumList";
            // This names thirteen columns. Each data row ends with a comma, so it holds one more
            // empty field than this header. Field 2 takes the Dev2 value, while the enum and every
            // other field come from the Dev1 member.
            stream.WriteLine(Stuff);

            //*** Save the delta (difference) list. ***
            foreach (MemberDataClass Member in DeltaList)
            {
                //*** Find the member fromm the TO tree/list. ***
                MemberDataClass Member2 = Dev2.FindParamViaCMI(Member.ClassId, Member.MemberId, Member.Instance);
                // A member that only the reference file has has no new value to save.
                if (!Member2.Valid) continue;

                //*** Build up the csv list. ***
                //*** FIELD #1 - Name ***
                Stuff = Member.Name + ",";

                //*** FIELD #2 - Value. ****
                Stuff = Stuff + Member2.Value.String + ",";

                //*** FIELD #3 - Enum. ***
                Stuff = Stuff + Member.Value.EnumString + ",";

                //*** FIELD #4 - Class Hex, else it would be decimal. ***
                Stuff = Stuff + "0x" + Member.ClassId.ToString("X2") + ",";

                //*** FIELD #5 - Class Name ***
                Stuff = Stuff + Member.ClassName + ",";

                //*** FIELD #6 - Member Id in Hex. ***
                Stuff = Stuff + "0x" + Member.MemberId.ToString("X2") + ",";

                //*** FIELD #7 - Instance ***
                Stuff = Stuff + Member.Instance.ToString() + ",";

                //*** FIELD #8 - Datatype ***
                Stuff = Stuff + Member.DataType + ",";

                //*** FIELD #9 - Access ***
                Stuff = Stuff + Member.Access + ",";

                //*** FIELD #10 - COE Index HEX!!! ***
                Stuff = Stuff + "0x" + Member.ParentClassInstance.CoeIndex.ToString("X4") + ",";

                //*** FIELD #11 - Sub Index (member, but in Hex). ***
                Stuff = Stuff + "0x" + Member.MemberId.ToString("X2") + ",";

                //*** FIELD #12 - saveable ***
                Stuff = Stuff + Member.Saveable.ToString() + ",";

                //*** FIELD #13 - enum list! ***
                Stuff = Stuff + Member.EnumListString + ",";

                //*** Have the file writer put the lne into the file in row style. ***
                stream.WriteLine(Stuff);
            }

            #endregion

            //*** Close the "save as" stream. ***
            stream.Close();
        }

        /// <summary>
        /// This always exports with the header lines.
        /// </summary>
        public void SaveShortCsvWithHeader()
        {
            //*** Save it as a new CSV with the header (short in this case) ***
            SaveDeltaAsNewCsv(true);
        }

        //***************************
        //*                         *
        //*    SwapVal1andVal2      *
        //*                         *
        //***************************
        public void SwapVal1andVal2()
        {
            ComplexValue Val1, Val2, SwapVal;

            //*** For each row of the grid, which carries its member of the list (the grid is sorted, the list is not). ***
            foreach (DataGridViewRow Row in Grid.Rows)
            {
                MemberDataClass Member = (MemberDataClass)Row.Tag;

                //*** Find the member in the " To" table (which is outside our list). ***
                MemberDataClass Member2 = Dev2.FindParamViaCMI(Member.ClassId, Member.MemberId, Member.Instance);
                // A member that only the reference file has has nothing to swap with.
                if (!Member2.Valid) continue;

                //*** Save the two values. ***
                Val1 = Member.Value;
                // DeltaList holds only Dev1 members, so the Dev2 side comes from the lookup above.
                Val2 = Member2.Value;

                //*** Swap them. ***
                SwapVal = Val2;
                Val2 = Val1;
                Val1 = SwapVal;

                //*** Write the new values back to the list. ***
                Member.Value = Val1;
                // After the swap, Dev1 holds the old Dev2 value and Dev2 the old Dev1 value. This
                // is in memory only: a later CSV export writes the swapped values, and the next
                // Compare reloads both files.
                Member2.Value = Val2;

                //*** And back into the grid. ***
                Row.Cells[REFERENCE_COL_INDEX].Value = Val1.String;
                // This keeps the DisplayDifferences layout, with Dev1 in column 9 and Dev2 in
                // column 8.
                Row.Cells[VALUE_COL_INDEX].Value = Val2.String;
            }
        }

        //************************************************************
        //*                                                          *
        //*          Internals  (Indentation Level Two)              *
        //*                                                          *
        //************************************************************

        //************************************************************************************
        //*                                                                                  *
        //*                                Event Handlers                                    *
        //*                                                                                  *
        //************************************************************************************
        #region *** TREE VIEW EVENTS ***
        void NewFileTree_AfterSelect(object sender, EventArgs e)
        {
            // Colours set on the node stay when the tree loses focus, so each tree keeps its
            // picked file marked.
            NewFileTree.SelectedNode.BackColor = SystemColors.Highlight;
            NewFileTree.SelectedNode.ForeColor = SystemColors.HighlightText;
        }

        void NewFileTree_BeforeSelect(object sender, EventArgs e)
        {
            if (NewFileTree.SelectedNode != null)
            {
                // BeforeSelect runs while SelectedNode is still the old node, so this restores its
                // colours before the highlight moves.
                NewFileTree.SelectedNode.BackColor = Color.White;
                NewFileTree.SelectedNode.ForeColor = SystemColors.WindowText;
            }
        }

        void ReferenceFileTree_AfterSelect(object sender, EventArgs e)
        {
            ReferenceFileTree.SelectedNode.BackColor = SystemColors.Highlight;
            ReferenceFileTree.SelectedNode.ForeColor = SystemColors.HighlightText;
        }

        void ReferenceFileTree_BeforeSelect(object sender, EventArgs e)
        {
            if (ReferenceFileTree.SelectedNode != null)
            {
                ReferenceFileTree.SelectedNode.BackColor = Color.White;
                ReferenceFileTree.SelectedNode.ForeColor = SystemColors.WindowText;
            }
        }



        #endregion
        /// <summary>
        /// PopulateTreeView
        /// </summary>
        /// <param name="treeViewControlToPopulate">The treeview control.</param>
        private void PopulateTreeView(TreeView treeViewControlToPopulate)
        {
            if (treeViewControlToPopulate == null) return;
            //Dummy node to remember the current root dir.
            TreeNode rootNode;

            // Clearing first keeps a rebuild from adding a second root.
            treeViewControlToPopulate.Nodes.Clear();

            // Create the directory if it doesn't exist!
            if (!Directory.Exists(CurrentDirRootName))
            {
                // Creating the folder makes info.Exists true, so the root node is always added.
                Directory.CreateDirectory(CurrentDirRootName);
            }

            DirectoryInfo info = new DirectoryInfo(CurrentDirRootName);
            if (info.Exists)
            {
                rootNode = new TreeNode(info.Name);
                rootNode.Tag = info;
                GetSubDirectories(info.GetDirectories(), rootNode);
                // Subfolders are added before files, so at each level folders list above files.
                treeViewControlToPopulate.Nodes.Add(rootNode);
                BuildFilesInDirectory(rootNode, info);
            }
        }
        /// <summary>
        /// GetSubDirectories()
        /// </summary>
        /// <param name="subDirs">Array of Directories</param>
        /// <param name="nodeToAddTo">The node to add too.</param>
        private void GetSubDirectories(DirectoryInfo[] subDirs, TreeNode nodeToAddTo)
        {
            TreeNode aNode;
            DirectoryInfo[] subSubDirs;

            foreach (DirectoryInfo subDir in subDirs)
            {
                // Image index 0 marks folders and 1 marks files.
                aNode = new TreeNode(subDir.Name, 0, 0);
                aNode.Tag = subDir;
                aNode.ImageKey = "folder";
                // The whole folder tree is read up front, recursing once per level of depth.
                subSubDirs = subDir.GetDirectories();
                if (subSubDirs.Length != 0)
                {
                    GetSubDirectories(subSubDirs, aNode);
                }
                nodeToAddTo.Nodes.Add(aNode);
                BuildFilesInDirectory(aNode, subDir);
            }
        }

        private void BuildFilesInDirectory(TreeNode DirectoryNode, DirectoryInfo nodeDirInfo)
        {
            TreeNode aFileNode;
            foreach (FileInfo file in nodeDirInfo.GetFiles())
            {
                aFileNode = new TreeNode(file.Name, 1, 1);
                // Compare loads the file from this full path.
                aFileNode.ToolTipText = file.FullName;
                DirectoryNode.Nodes.Add(aFileNode);
            }
        }

    }
}
