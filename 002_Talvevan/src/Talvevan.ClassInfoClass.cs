/*
 * Describes one class of a device, with its instance and member id lists, request flags and the
 * class instances built for it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CommonTools;

namespace Talvevan
{
    public class ClassInfoClass
    {
        public byte ClassId;
        public string Name;
        public int DisplayLevel;

        public ushort CoeBaseIndex;
        public byte CoeOffset;

        public bool InstancesRequested;
        public bool MembersRequested;
        public CheckState FilterShow;

        public List<byte> InstanceList;
        public List<byte> MemberList;
        public List<ClassDataClass> ClassData;
        public Node TreeNode;

        public ClassInfoClass()
        {
            InstancesRequested = false;
            MembersRequested = false;
            FilterShow = CheckState.Checked;
            // InstanceList and MemberList stay null here; GetMemberDetails requests them only
            // while InstanceList is null and InstancesRequested is false.
            ClassData = new List<ClassDataClass>();
        }
    }//ClassInfoClass
}
