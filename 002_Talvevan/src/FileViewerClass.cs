/*
 * Shows the ConfigFiles folder, resolved against the process working directory, as a tree in a
 * WinForms TreeView. PopulateTreeView clears the view, creates the folder if it is absent, and
 * builds one root node. The root's children are built depth-first, with subfolder nodes ahead of
 * file nodes at each level. Nothing is drawn until a TreeView has been supplied, either through
 * the first constructor or by assigning MyTreeView.
 */
using System.IO;
using System.Windows.Forms;

namespace Talvevan
{
    class FileViewerClass
    {
        public TreeView MyTreeView;

        string CurrentDirRootName;

        public FileViewerClass(TreeView InitalTreeView)
        {
            this.MyTreeView = InitalTreeView;
            CurrentDirRootName = "ConfigFiles";
        }
        /// <summary>
        /// Leaves MyTreeView null, so PopulateTreeView returns at once until the field is assigned
        /// from outside.
        /// </summary>
        public FileViewerClass()
        {
            CurrentDirRootName = "ConfigFiles";
        }
        public void PopulateTreeView()
        {
            if (MyTreeView == null) return;
            TreeNode rootNode;

            MyTreeView.Nodes.Clear();

            if (!Directory.Exists(CurrentDirRootName))
            {
                // Create destination directory if it doesn't exist
                Directory.CreateDirectory(CurrentDirRootName);
            }

            DirectoryInfo info = new DirectoryInfo(CurrentDirRootName);
            if (info.Exists)
            {
                rootNode = new TreeNode(info.Name);
                rootNode.Tag = info;
                GetSubDirectories(info.GetDirectories(), rootNode);
                MyTreeView.Nodes.Add(rootNode);
                BuildFilesInDirectory(rootNode, info);
            }
        }
        public void RefreshTreeView()
        {
            this.PopulateTreeView();
        }

        // Process all files in the directory passed in, recurse on any directories  
        // that are found, and process the files they contain. 
        private void GetSubDirectories(DirectoryInfo[] subDirs, TreeNode nodeToAddTo)
        {
            TreeNode aNode;
            
            // Each folder node carries its DirectoryInfo in Tag and image index 0. Its own
            // subfolders are attached before its files, so folders are listed ahead of files at
            // every depth.
            foreach (DirectoryInfo subDir in subDirs)
            {
                aNode = new TreeNode(subDir.Name, 0, 0);
                aNode.Tag = subDir;
                aNode.ImageKey = "folder";
                DirectoryInfo[] subSubDirs = subDir.GetDirectories();
                if (subSubDirs.Length != 0)
                {
                    GetSubDirectories(subSubDirs, aNode);
                }
                nodeToAddTo.Nodes.Add(aNode);
                BuildFilesInDirectory(aNode, subDir);
            }
        }

        private void BuildFilesInDirectory(TreeNode DirectoryNode ,DirectoryInfo nodeDirInfo)
        {
            TreeNode aFileNode;
            FileInfo[] files = nodeDirInfo.GetFiles();

            foreach (FileInfo file in files)
            {
                // File nodes use image index 1 and keep their full path only as tooltip text; they
                // are given no Tag.
                aFileNode = new TreeNode(file.Name, 1, 1);
                aFileNode.ToolTipText = file.FullName;
                DirectoryNode.Nodes.Add(aFileNode);
            }
        }
    }
}
