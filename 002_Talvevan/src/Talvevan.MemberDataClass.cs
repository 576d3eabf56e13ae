/*
 * Holds one member of a class instance: its ids, name, access, type, current value, enum text, and
 * links to its tree node, parent instance and device. EnumPairClass pairs a number with its text.
 */
using System.Collections.Generic;
using CommonTools;

namespace Talvevan
{
    public class MemberDataClass
    {
        public byte ClassId;
        public byte MemberId;
        public byte Instance;
        public string Name;
        public string NameWithInstance;
        public string Access;
        public string DataType;
        public ComplexValue Value = new ComplexValue();
        public string ClassName;
        public Dictionary<ushort, string> EnumList;
        public string EnumListString;
        public bool Saveable;
        public int DisplayLevel;
        public string StatusString;

        public Node TreeNode;
        public ClassDataClass ParentClassInstance;
        public DeviceClass Device;

        public bool Valid;

        public MemberDataClass()
        {
            EnumList = new Dictionary<ushort, string>();
            Valid = true;
        }
        public void LoadViaTextValue(string NewValue)
        {
            // The value parses the text using this member's ClassId and MemberId, so both must
            // already hold this member's ids.
            Value.LoadViaTextValue(ClassId, MemberId, NewValue);
        }
    }
    public class EnumPairClass
    {
        public int Value;
        public string Text;

        public EnumPairClass()
        {
        }
    }
}
