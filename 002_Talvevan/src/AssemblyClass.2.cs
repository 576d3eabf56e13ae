/*
 * Holds one entry's description, class, member and instance bytes, data type, value and enum text,
 * bound to a grid row and to the member index given at construction. SetAsUnsued turns it into a
 * placeholder entry.
 */
using System;
using System.Windows.Forms;

namespace Talvevan
{
    class AssemblyClass
    {
        public String Description;
        public Byte Class;
        public Byte Member;
        public Byte Instance;
        public String DataType;
        public String Value;
        public String EnumValue;
        public DataGridViewRow MyRow;
        public Byte MyAssemblyMemberIndex;

        public AssemblyClass(Byte MemberIndex)
        {
            Description = "";
            DataType = "";
            EnumValue = "";
            MyAssemblyMemberIndex = MemberIndex;
        }

        /// <summary>
        /// Instance becomes 1, not 0, and MyRow and MyAssemblyMemberIndex are left as they were, so
        /// the entry stays bound to its row and index.
        /// </summary>
        public void SetAsUnsued()
        {
            Description = "UNUSED";
            Class = 0;
            Member = 0;
            Instance = 1;
            Value = "";
            DataType = "";
            EnumValue = "";
        }
    }
}
