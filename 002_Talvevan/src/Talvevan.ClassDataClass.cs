/*
 * Holds one instance of a device class: its ids, names, an object index, its members, and links to
 * its class description and tree node.
 */
using System.Collections.Generic;
using CommonTools;

namespace Talvevan
{
    public class ClassDataClass
    {
        public byte ClassId;
        public byte Instance;
        public string Name;
        public string NameWithoutInstance;
        public ushort CoeIndex;

        public List<MemberDataClass> MemberData;

        public ClassInfoClass MyInfo;

        public Node TreeNode;

        public ClassInfoClass ParentClass;

        public ClassDataClass()
        {
            MemberData = new List<MemberDataClass>();
        }

        /// <summary>
        /// Find the member by MemberId and return the instance of
        /// MemberDataClass.
        /// </summary>
        /// <param name="MemberId"></param>
        public MemberDataClass FindMember(byte MemberId)
        {
            // List.Find returns the first member with this id, or null when none matches.
            MemberDataClass Data = MemberData.Find(delegate(MemberDataClass M) { return M.MemberId == MemberId; });

            return Data;
        }//FindMember
    }//ClassDataClass
}
