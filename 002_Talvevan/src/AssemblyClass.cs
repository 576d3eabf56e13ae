/*
 * Holds one assembly slot: the class, member and instance triple it points to, its description,
 * data type, value and enum texts, and the grid row showing it. SetAsUnsued resets an entry to
 * class 0, member 0, instance 1 and "UNUSED".
 */
using System;
using System.Windows.Forms;

namespace Talvevan
    {
    internal class AssemblyClass
        {
        public String Description;
        public Byte Class;
        public Byte Member;
        public Byte Instance;
        public String DataType;
        public String Value;
        public String EnumValue;
        public DataGridViewRow MyRow;
        /// <summary>
        /// 1-based slot number, set once from the constructor argument.
        /// </summary>
        public Byte MyAssemblyMemberIndex;

        public AssemblyClass(Byte MemberIndex)
            {
            Description = "";
            DataType = "";
            EnumValue = "";
            MyAssemblyMemberIndex = MemberIndex;
            }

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
