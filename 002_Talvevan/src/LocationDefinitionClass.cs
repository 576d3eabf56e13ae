/*
 * Holds one location definition: a class number, a slot scan range, member numbers and values for
 * bus, zone, instance, member and class, an object name and option column sets. The constructor
 * sets SlotScanRange to 48 and Class to 194, while all other bytes start at zero.
 */
using System;
using System.Collections.Generic;


namespace Talvevan
{
    internal class LocationDefinitionClass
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
        public String ObjectName;
        public List<OptionColumnClass> OptionColumns;
        public LocationDefinitionClass()
            {
            SlotScanRange = 48;
            Class = 194;
            OptionColumns = new List<OptionColumnClass>();
            }
        }
    }
