/*
 * Directory tree nodes: each PathClass lists child paths and files, and FileClass holds one file's
 * name, full path and size.
 */
using System;
using System.Collections.Generic;

namespace Talvevan.Tftp
{
    class PathClass
    {
        public bool IsRoot;
        public string Name;
        public List<PathClass> Paths = new List<PathClass>();
        public List<FileClass> Files = new List<FileClass>();
    }

    class FileClass
    {
        public string FileName;
        public string FileNameWithPath;
        public UInt32 Size;
    }
}
