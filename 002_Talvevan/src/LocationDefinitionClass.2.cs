/*
 * Plain data holders. LocationDefinitionClass keeps a class byte, several member numbers and their
 * values, a scan range, an object name and a list of OptionColumnClass entries, each giving a
 * column type, a count, a read-only flag and lists of header texts and column indexes.
 */
using System;
using System.Collections.Generic;

namespace Talvevan
{
    class OptionColumnClass
    {
        public string ColumnType;
        public Byte NumberOfColumns;
        public bool ReadOnly;

        public List<String> HeaderText;
        public List<int> ColumnIndex;

        /// <summary>
        /// ReadOnly starts false and both lists start empty; nothing here ties NumberOfColumns to
        /// the lengths of the lists.
        /// </summary>
        public OptionColumnClass()
        {
            HeaderText = new List<String>();
            ColumnIndex = new List<int>();
            ReadOnly = false;
        }
    }

    class LocationDefinitionClass
    {
        public Byte SlotScanRange;
        public Byte Class;
        public Byte BusMember;
        public Byte ZoneMember;
        public Byte InstanceMember;
        public Byte MemberMember;
        public Byte ClassMember;

        public Byte BusValue;
        public Byte ZoneValue;
        public Byte InstanceValue;
        public Byte MemberValue;
        public Byte ClassValue;

        public string ObjectName;
        public List<OptionColumnClass> OptionColumns;

        public LocationDefinitionClass()
        {
            // Only SlotScanRange and Class get non-zero defaults; the other bytes start at 0 and
            // ObjectName starts as null.
            SlotScanRange = 0x30;
            Class = 0xC2;

            OptionColumns = new List<OptionColumnClass>();
        }
    }
}
