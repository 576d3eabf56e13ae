/*
 * Builds an in-memory dictionary of object classes and their members from CSV files, then answers
 * lookups by class id and member id. The constructor reads DeviceData/Objects.csv, finds its
 * columns by header name, and loads each class's members from the member file named on that row.
 * Every lookup is a linear List.Find that takes the first match, so with duplicate ids the earlier
 * row wins. A miss returns a placeholder ("???", 0, false or null) instead of throwing. Enum text
 * comes from the separate WatbusText object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using EcMasterDotNet;
using System.Windows.Forms;


namespace Talvevan
{
    public class WatbusDictionaryClass
    {
        public List<ClassDetailsClass> Classes = new List<ClassDetailsClass>();
        public WatbusTextClass WatbusText = new WatbusTextClass();

        public WatbusDictionaryClass()
        {
            // These positional defaults are overwritten by header lookups whenever the file has a
            // first line; a header name missing from that line gives -1, and indexing a row with
            // -1 throws.
            int ClassNameIndex = 0;
            int ClassIdIndex = 1;
            int CoeIndexIndex = 2;
            int CoeOffsetIndex = 3;
            int MemberFileIndex = 4;
            int DisplayLevelIndex = 5;            

            // Relative path, so it resolves against the process's current working directory.
            string FileName = "DeviceData/Objects.csv";
            if (File.Exists(FileName) == false)
            {
                // Returning here leaves Classes empty, so every later lookup falls through to its
                // placeholder value.
                MessageBox.Show("Couldn't find file: " + FileName);
                return;
            }

            // FileShare.ReadWrite lets the file open even while another process holds it open for
            // writing.
            FileStream InfoStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader ReadInfoStream = new StreamReader(InfoStream);

            if (!ReadInfoStream.EndOfStream)
            {
                List<string> HeadersList = new List<string>(); 
                string Headers;
                Headers = ReadInfoStream.ReadLine();
                // Headers are split on commas without trimming, and IndexOf compares exactly, so "
                // ClassId" or "classid" would not be found.
                HeadersList = Headers.Split(',').ToList();

                ClassIdIndex = HeadersList.IndexOf("ClassId");
                ClassNameIndex = HeadersList.IndexOf("Name");
                CoeIndexIndex = HeadersList.IndexOf("CoeIndex");
                CoeOffsetIndex = HeadersList.IndexOf("CoeOffset");
                MemberFileIndex = HeadersList.IndexOf("MemberFile");
                DisplayLevelIndex = HeadersList.IndexOf("DisplayLevel");
            }

           while (!ReadInfoStream.EndOfStream)
           {
               String Line = ReadInfoStream.ReadLine();
               // Plain comma split with no quote handling; a field that contains a comma shifts
               // every later column.
               String[] Values = Line.Split(',');
               string ClassName = Values[ClassNameIndex];
               // ClassId, CoeIndex and CoeOffset are parsed as hex: "1A" gives 26 and "2000" gives
               // 8192, while DisplayLevel below is decimal. A value that does not fit the target
               // type throws OverflowException out of the constructor.
               byte ClassId = Convert.ToByte(Values[ClassIdIndex],16);
               UInt16 CoeBaseIndex = Convert.ToUInt16(Values[CoeIndexIndex],16);
               byte CoeOffset = Convert.ToByte(Values[CoeOffsetIndex],16);
               string MemberFileName = "DeviceData/" + Values[MemberFileIndex];
               byte DisplayLevel = Convert.ToByte(Values[DisplayLevelIndex]);


               // Rows whose member file is missing are skipped silently, so their ClassId is
               // unknown to every lookup.
               if (File.Exists(MemberFileName))
               {
                   ClassDetailsClass NewClass = new ClassDetailsClass();
                   NewClass.ClassName = ClassName;
                   NewClass.CoeIndex = CoeBaseIndex;
                   NewClass.CoeOffset = CoeOffset;
                   NewClass.ClassId = ClassId;
                   NewClass.DisplayLevel = DisplayLevel;
                   LoadObjectFromFile(NewClass, MemberFileName);
                   Classes.Add(NewClass);
               }
               
            }
            ReadInfoStream.Close();
        }
        
        /// <summary>
        /// Member columns are fixed by position: name, hex member id, data type, access and decimal
        /// display level. The header is read only to check for a sixth "Saveable" column.
        /// </summary>
        void LoadObjectFromFile(ClassDetailsClass NewClass, string FileName)
        {
            FileStream InfoStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader ReadInfoStream = new StreamReader(InfoStream);

            string Headers;
            if (!ReadInfoStream.EndOfStream)
            {
                Headers = ReadInfoStream.ReadLine();
            }
            else
            {
                // Five empty fields keep HeadersArray.Length at 5, so the Saveable check would
                // take the Access-based branch.
                Headers = ",,,,";
            }
            
            string[] HeadersArray = Headers.Split(',');

           while (!ReadInfoStream.EndOfStream)
           {
               String Line = ReadInfoStream.ReadLine();
               String[] Values = Line.Split(',');

               MemberDetailsClass NewMember = new MemberDetailsClass();
               // The first five values are trimmed before use, but Values[5] is not, so " TRUE"
               // with a leading space would be read as false.
               NewMember.Name = Values[0].Trim();
               NewMember.MemberId = Convert.ToByte(Values[1].Trim(),16);
               NewMember.DataType = Values[2].Trim();
               NewMember.Access = Values[3].Trim();
               NewMember.DisplayLevel = Convert.ToByte(Values[4].Trim());
               if (HeadersArray.Length > 5 && HeadersArray[5] == "Saveable")
               {
                   // ToUpper makes "true" and "True" match as well; when the header names this
                   // column, every row must have a sixth field or indexing throws.
                   if (Values[5].ToUpper() == "TRUE") NewMember.Saveable = true;
                   else NewMember.Saveable = false;
               }
               else // compatibility with existing files
               {
                   // "RW" is compared case-sensitively, so access "rw" or "R" makes the member not
                   // saveable.
                   if(NewMember.Access == "RW") NewMember.Saveable = true;
                   else NewMember.Saveable = false;
               }

               NewClass.Members.Add(NewMember);

           }
            ReadInfoStream.Close();
        }
        /// <summary>
        /// Unlike the other class getters, this returns null for an unknown class, so callers must
        /// check for it.
        /// </summary>
        public ClassDetailsClass GetClassDetails(byte ClassId)
        {
            ClassDetailsClass ReturnVal;

            ReturnVal = Classes.Find(C => C.ClassId == ClassId);

            return ReturnVal;
        }

        public string GetClassName(byte ClassId)
        {
            ClassDetailsClass ReturnVal;

            ReturnVal = Classes.Find(C => C.ClassId == ClassId);

            if (ReturnVal == null) return ("???");

            return ReturnVal.ClassName;
        }

        public UInt16 GetCoeBaseIndex(byte ClassId)
        {
            ClassDetailsClass ReturnVal;

            ReturnVal = Classes.Find(C => C.ClassId == ClassId);

            // A miss returns 0, which cannot be told apart from a class whose CoE base index
            // really is 0.
            if (ReturnVal == null) return (0);

            return ReturnVal.CoeIndex;
        }

        public byte GetCoeOffset(byte ClassId)
        {
            ClassDetailsClass ReturnVal;

            ReturnVal = Classes.Find(C => C.ClassId == ClassId);

            if (ReturnVal == null) return (0);

            return ReturnVal.CoeOffset;
        }


        /// <summary>
        /// Two-step lookup: a null result means either the class or the member id was not found.
        /// The member getters below all build on it.
        /// </summary>
        public MemberDetailsClass GetMemberDetails(byte ClassId, byte MemberId)
        {
            ClassDetailsClass ClassVal;
            MemberDetailsClass MemberVal;

            ClassVal = Classes.Find(C => C.ClassId == ClassId);

            if (ClassVal == null) return (null);

            MemberVal = ClassVal.Members.Find(M => M.MemberId == MemberId);

            return MemberVal;
        }
         

        public string GetMemberName(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberVal = GetMemberDetails(ClassId, MemberId);
            if (MemberVal == null ) return ("???");

            return MemberVal.Name;
        }

        public bool GetMemberSaveable(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberVal = GetMemberDetails(ClassId, MemberId);
            // Unknown members report false, the same as members loaded as not saveable.
            if (MemberVal == null) return (false);

            return MemberVal.Saveable;
        }

        public string GetMemberDataType(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberVal = GetMemberDetails(ClassId, MemberId);
            if (MemberVal == null) return ("???");

            return MemberVal.DataType;
        }

        public string GetMemberAccess(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberVal = GetMemberDetails(ClassId, MemberId);
            if (MemberVal == null) return ("???");

            return MemberVal.Access;
        }

        /// <summary>
        /// Maps type names, case-insensitive, to DataRepresentation codes. Aliases share a code. An
        /// unknown name returns 0, the same as an unknown member.
        /// </summary>
        public byte GetMemberWatbusDataType(byte ClassId, byte MemberId)
        {
            MemberDetailsClass MemberVal = GetMemberDetails(ClassId, MemberId);
            if (MemberVal == null) return (0);

            // For example, a member typed "Dint" uppercases to "DINT" and returns 0x06.
            switch (MemberVal.DataType.ToUpper())
            {
                case "REAL":
                    return 0x08;
      
                case "FLOAT":
                    return 0x08;

                case "USINT":
                    return 0x01;

                case "UBYTE":
                    return 0x01;

                case "BOOL":
                    return 0x01;

                case "BYTE":
                    return 0x02;

                case "SINT":
                    return 0x02;

                case "UINT":
                    return 0x03;

                case "UWORD":
                    return 0x03;

                case "WORD":
                    return 0x04;

                case "INT":
                    return 0x04;

                case "ULONG":
                    return 0x05;

                case "UDINT":
                    return 0x05;

                case "LONG":
                    return 0x06;

                case "DINT":
                    return 0x06;

                case "STRING":
                    return 0x09;

                case "ENUM":
                    return 0x07;

                case "WIDE_ENUM":
                    return 0x0F;

                case "WIDEENUM":
                    return 0x0F;

                case "PARAMETER":
                    return 0x0C;

                case "CMI":
                    return 0x0C;
            }
            return 0;
        }

        /// <summary>
        /// Searches WatbusText.EnumList for the first entry with this number and returns "???" when
        /// none matches.
        /// </summary>
        public string GetEnumText(UInt16 EnumNumber) 
        {
            EnumListClass EnumEntry;
            EnumEntry = WatbusText.EnumList.Find(E => E.EnumNumber == EnumNumber);

            if (EnumEntry == null) return ("???");

            return EnumEntry.Text;
        }
    }
 }
