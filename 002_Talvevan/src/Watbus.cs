/*
 * Loads the parameter dictionary from CSV files under DeviceData, relative to the working
 * directory: an enum-text table, an object list, and one member file per object.
 * WatbusDictionaryClass builds its WatbusTextClass first through a field initializer, then reads
 * the object list and, for each object whose member file exists, that file's members. Later
 * lookups are linear searches returning the first match, with "???", 0, false or null when a class
 * or member is missing. GetMemberWatbusDataType and GetEnumText feed ComplexValue's type handling
 * and enum texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// One row of a member file; DataType and Access hold the raw trimmed text and MemberId is
    /// parsed from hex.
    /// </summary>
    public class MemberDetailsClass
    {
        public string Name;
        public byte MemberId;
        public string Access;
        public string DataType;
        public int DisplayLevel;
        public bool Saveable;
    }

    /// <summary>
    /// One row of the object list plus its members; ClassId, CoeIndex and CoeOffset are parsed from
    /// hex.
    /// </summary>
    public class ClassDetailsClass
    {
        public string ClassName;
        public byte ClassId;
        public ushort CoeIndex;
        public byte CoeOffset;
        public int DisplayLevel;
        public List<MemberDetailsClass> Members = new List<MemberDetailsClass>();
    }

    public class EnumListClass
    {
        public ushort EnumNumber;
        public string Text;
    }

    public class WatbusTextClass
    {
        public List<EnumListClass> EnumList = new List<EnumListClass>();

        public WatbusTextClass()
        {
            LoadTextFromFile();
        }

        /// <summary>
        /// A missing file shows a message box and leaves EnumList empty, so every GetEnumText
        /// lookup then gives "???".
        /// </summary>
        private void LoadTextFromFile()
        {
            string Filename = "DeviceData/WatbusText.csv";

            if (File.Exists(Filename) == false)
            {
                MessageBox.Show("Couldn't find file: " + Filename);
                return;
            }

            FileStream FileStr = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader ReadStr = new StreamReader(FileStr);

            if (!ReadStr.EndOfStream)
            {
                string Junk = ReadStr.ReadLine();       //skip first line
            }

            while (!ReadStr.EndOfStream)
            {
                string textLine = ReadStr.ReadLine();
                // Only the first two comma-separated fields are used, a decimal number and the
                // text, so text with a comma is cut at it; a row with a non-number or a single
                // field throws out of the constructor.
                string[] words = textLine.Split(',');

                ushort EnumNumber = Convert.ToUInt16(words[0]);
                string Text = words[1];
          
                EnumListClass NewEnumText = new EnumListClass();

                NewEnumText.EnumNumber = EnumNumber;
                NewEnumText.Text = Text;
                EnumList.Add(NewEnumText);
            }
            ReadStr.Close();
        }
    }

    public class WatbusDictionaryClass
    {
        public List<ClassDetailsClass> Classes = new List<ClassDetailsClass>();
        public WatbusTextClass WatbusText = new WatbusTextClass();

        public WatbusDictionaryClass()
        {
            // These positions are replaced by header positions whenever the file has a line, so
            // the header must name ClassId, Name, CoeIndex, CoeOffset, MemberFile and
            // DisplayLevel; a missing name gives index -1 and the first data row throws.
            int NameInd = 0;
            int ClassIdInd = 1;
            int CoeIndexInd = 2;
            int CoeOffsetInd = 3;
            int FileNameInd = 4;
            int DisplayLevelInd = 5;

            string Filename = "DeviceData/Objects.csv";

            if (File.Exists(Filename) == false)
            {
                MessageBox.Show("Couldn't find file: " + Filename);
                return;
            }

            FileStream FileStr = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader ReadStr = new StreamReader(FileStr);

            if (!ReadStr.EndOfStream)
            {
                List<string> WordsList = new List<string>();

                string textLine = ReadStr.ReadLine();
                WordsList = textLine.Split(',').ToList();

                ClassIdInd = WordsList.IndexOf("ClassId");
                NameInd = WordsList.IndexOf("Name");
                CoeIndexInd = WordsList.IndexOf("CoeIndex");
                CoeOffsetInd = WordsList.IndexOf("CoeOffset");
                FileNameInd = WordsList.IndexOf("MemberFile");
                DisplayLevelInd = WordsList.IndexOf("DisplayLevel");
            }

            while (!ReadStr.EndOfStream)
            {
                string textLine = ReadStr.ReadLine();
                string[] words = textLine.Split(',');

                string Name = words[NameInd];
                byte ClassId = Convert.ToByte(words[ClassIdInd], 16);                    //convert from hex
                ushort CoeIndex = Convert.ToUInt16(words[CoeIndexInd], 16);              //convert from hex
                byte CoeOffset = Convert.ToByte(words[CoeOffsetInd], 16);                //convert from hex
                string ClassFilename = "DeviceData/" + words[FileNameInd];
                // DisplayLevel alone is decimal and must fit a byte, 0 to 255.
                byte DisplayLevel = Convert.ToByte(words[DisplayLevelInd]);

                // Objects whose member file is missing are dropped without notice, so lookups for
                // that class id later return the not-found fallbacks.
                if (File.Exists(ClassFilename) == true)
                {
                    ClassDetailsClass NewClass = new ClassDetailsClass();
                    NewClass.ClassName = Name;
                    NewClass.CoeIndex = CoeIndex;
                    NewClass.CoeOffset = CoeOffset;
                    NewClass.ClassId = ClassId;
                    NewClass.DisplayLevel = DisplayLevel;
                    LoadObjectFromFile(NewClass, ClassFilename);

                    Classes.Add(NewClass);
                }
            }
            ReadStr.Close();
        }

        /// <summary>
        /// Member columns are fixed by position: name, hex id, data type, access, display level and
        /// an optional sixth; the header is checked only for whether its sixth name is "Saveable".
        /// </summary>
        private void LoadObjectFromFile(ClassDetailsClass NewClass, string FileName)
        {
            string textLine;
            string[] headerStrings;

            FileStream FileStr = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader ReadStr = new StreamReader(FileStr);

            if (!ReadStr.EndOfStream)
            {
                textLine = ReadStr.ReadLine();       //read the header
            }
            else
            {
                // An empty file gets a five-field header, so the Saveable column is never looked
                // for, and the loop below reads no rows.
                textLine = ",,,,";
            }

            headerStrings = textLine.Split(',');

            while (!ReadStr.EndOfStream)
            {
                textLine = ReadStr.ReadLine();
                string[] words = textLine.Split(',');

                MemberDetailsClass MemberInfo = new MemberDetailsClass();
                MemberInfo.Name = words[0].Trim();                                      //get rid of any spaces before and end of strings.
                MemberInfo.MemberId = Convert.ToByte(words[1].Trim(), 16);              //convert from hex
                MemberInfo.DataType = words[2].Trim();
                MemberInfo.Access = words[3].Trim();
                MemberInfo.DisplayLevel = Convert.ToByte(words[4].Trim());
                // With a "Saveable" header only "TRUE" in any case counts as saveable, and every
                // row then needs a sixth field; without it, Saveable follows access and is true
                // only for exactly "RW".
                if ((headerStrings.Length > 5) && (headerStrings[5] == "Saveable"))
                {
                    if (words[5].ToUpper() == "TRUE")
                        MemberInfo.Saveable = true;
                    else
                        MemberInfo.Saveable = false;
                }
                else
                {
                    if (MemberInfo.Access == "RW")
                        MemberInfo.Saveable = true;
                    else
                        MemberInfo.Saveable = false;
                }

                NewClass.Members.Add(MemberInfo);
            }
            ReadStr.Close();
        }

        /// <summary>
        /// Returns null for an unknown class id, unlike the other getters' fallbacks; if ids
        /// repeat, the first loaded object wins.
        /// </summary>
        public ClassDetailsClass GetClassDetails(byte ClassId)
        {
            ClassDetailsClass ClassInfo = Classes.Find(C => C.ClassId == ClassId);
            return ClassInfo;
        }

        public string GetClassName(byte ClassId)
        {
            ClassDetailsClass ClassInfo = Classes.Find(C => C.ClassId == ClassId);
            if (ClassInfo == null) return "???";
            else return ClassInfo.ClassName;
        }

        public ushort GetCoeBaseIndex(byte ClassId)
        {
            ClassDetailsClass ClassInfo = Classes.Find(C => C.ClassId == ClassId);
            // An unknown class gives 0, the same as a stored index of 0.
            if (ClassInfo == null) return 0;
            else return ClassInfo.CoeIndex;
        }

        public byte GetCoeOffset(byte ClassId)
        {
            ClassDetailsClass ClassInfo = Classes.Find(C => C.ClassId == ClassId);
            if (ClassInfo == null) return 0;
            else return ClassInfo.CoeOffset;
        }

        /// <summary>
        /// Null when either the class or the member is unknown; the member getters below turn that
        /// into their own fallback.
        /// </summary>
        public MemberDetailsClass GetMemberDetails(byte ClassId, byte MemberId)
        {
            ClassDetailsClass ClassInfo = Classes.Find(C => C.ClassId == ClassId);
            if (ClassInfo == null)
            {
                return null;
            }

            MemberDetailsClass MemberInfo = ClassInfo.Members.Find(M => M.MemberId == MemberId);
            return MemberInfo;

        }

        public string GetMemberName(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberInfo = GetMemberDetails(ClassId, MemberId);
            if (MemberInfo == null) return "???";
            else return MemberInfo.Name;
        }

        public bool GetMemberSaveable(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberInfo = GetMemberDetails(ClassId, MemberId);
            // False both for an unknown member and for one that isn't saveable.
            if (MemberInfo == null) return false;
            else return MemberInfo.Saveable;
        }

        public string GetMemberDataType(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberInfo = GetMemberDetails(ClassId, MemberId);
            if (MemberInfo == null) return "???";
            else return MemberInfo.DataType;
        }

        public string GetMemberAccess(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberInfo = GetMemberDetails(ClassId, MemberId);
            if (MemberInfo == null) return "???";
            else return MemberInfo.Access;
        }

        /// <summary>
        /// Maps the member's type text, case-insensitively, to the numeric code
        /// ComplexValue.LoadViaTextValue switches on; several names share a code, e.g. "UBYTE" and
        /// "BOOL" with "USINT". Unknown members and unlisted type names give 0.
        /// </summary>
        public byte GetMemberWatbusDataType(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberInfo = GetMemberDetails(ClassId, MemberId);
            if (MemberInfo == null) return 0;
            else
            {
                switch (MemberInfo.DataType.ToUpper())
                {
                    case "REAL": return 8;
                    case "FLOAT": return 8;

                    case "USINT": return 1;
                    case "UBYTE": return 1;
                    case "BOOL": return 1;

                    case "SINT": return 2;
                    case "BYTE": return 2;

                    case "UINT": return 3;
                    case "UWORD": return 3;

                    case "WORD": return 4;
                    case "INT": return 4;

                    case "ULONG": return 5;
                    case "UDINT": return 5;

                    case "LONG": return 6;
                    case "DINT": return 6;

                    case "STRING": return 9;

                    case "ENUM": return 15;
                    case "WIDE_ENUM": return 15;
                    case "WIDEENUM": return 15;

                    case "PARAMETER": return 12;
                    case "CMI": return 12;

                }
                return 0;
            }
            
        }

        /// <summary>
        /// Gives "???" for a number not in the text table instead of throwing, so callers always
        /// get some text.
        /// </summary>
        public string GetEnumText(ushort EnumNumber)
        {
            EnumListClass EnumInfo = WatbusText.EnumList.Find(E => E.EnumNumber == EnumNumber);
            if (EnumInfo == null) return "???";   
            else return EnumInfo.Text;
        }
    }
}
