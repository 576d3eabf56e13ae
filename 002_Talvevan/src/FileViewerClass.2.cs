/*
 * Mirrors the folder tree under a relative ConfigFiles directory into a WinForms TreeView,
 * creating the folder first if it is absent. PopulateTreeView clears the view, builds a root node,
 * lets the recursive GetSubDirectories add one node per folder, and lets BuildFilesInDirectory add
 * the files of each folder, so every folder node ends up holding its subfolders first and its
 * files after them. Folder nodes carry their DirectoryInfo in Tag, while file nodes carry only the
 * full path as tooltip text.
 */
using System.Windows.Forms;
using System.IO;

namespace Talvevan
{
    class FileViewerClass
    {
        /// <summary>
        /// Left null by the parameterless constructor, in which case PopulateTreeView returns
        /// without doing anything until a view is assigned.
        /// </summary>
        public TreeView MyTreeView;
        private string CurrentDirRootName;

        public FileViewerClass(TreeView InitalTreeView)
        {
            MyTreeView = InitalTreeView;
            // A relative path, so it resolves against the process's current directory.
            CurrentDirRootName = "ConfigFiles";
        }

        public FileViewerClass()
        {
            CurrentDirRootName = "ConfigFiles";
        }

        public void PopulateTreeView()
        {
            if (MyTreeView == null)
                return;
            // Clearing first makes each call a full rebuild rather than appending a second copy of
            // the tree.
            MyTreeView.Nodes.Clear();

            if (!Directory.Exists(CurrentDirRootName))
            {
                // Creating the folder means a first run still shows an empty root node instead of
                // nothing.
                Directory.CreateDirectory(CurrentDirRootName);
            }


            TreeNode rootNode;

            DirectoryInfo info = new DirectoryInfo(CurrentDirRootName);
            if (info.Exists)
            {
                rootNode = new TreeNode(info.Name);
                rootNode.Tag = info;
                // Subfolders are attached before the root joins the view and before its own files
                // are added, which fixes the order folders-then-files inside each node.
                GetSubDirectories(info.GetDirectories(), rootNode);
                MyTreeView.Nodes.Add(rootNode);
                BuildFilesInDirectory(rootNode, info);
            }

        }

        public void RefreshTreeView()
        {
            PopulateTreeView();
        }

        /// <summary>
        /// Depth-first recursion: each folder gets image index 0 and is filled with its own
        /// subfolders before it is attached to its parent and given its files.
        /// </summary>
        private void GetSubDirectories(DirectoryInfo[] subDirs, TreeNode nodeToAddTo)
        {
            TreeNode aNode;
            DirectoryInfo[] subSubDirs;
            DirectoryInfo subDir;
            foreach (DirectoryInfo subDir_loopVariable in subDirs)
            {
                subDir = subDir_loopVariable;
                aNode = new TreeNode(subDir.Name, 0, 0);
                aNode.Tag = subDir;
                aNode.ImageKey = "folder";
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
            TreeNode subFileNode;
            FileInfo fileInfo;
            // Returns only the immediate files of this folder; deeper files are added when the
            // recursion reaches their own folder.
            FileInfo[] Files = nodeDirInfo.GetFiles();
            foreach (FileInfo fileInfo_loopVariable in Files)
            {
                fileInfo = fileInfo_loopVariable;
                // Image index 1 marks a file. No Tag is set, so a null Tag separates file nodes
                // from folder nodes.
                subFileNode = new TreeNode(fileInfo.Name, 1, 1);
                subFileNode.ToolTipText = fileInfo.FullName;
                DirectoryNode.Nodes.Add(subFileNode);
            }
        }
    }
}
