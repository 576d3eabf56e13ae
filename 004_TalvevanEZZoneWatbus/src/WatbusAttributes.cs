/*
 * Holds what is read about one member of one class instance: its identity, its representation, its
 * value in several typed forms, and its limit, access, security, presentation and enumeration
 * attributes. Each of those limit and setting attributes is paired with a
 * WatbusAttributeProperties value that tells whether it is dynamic and by what rule.
 */
using System;
using System.Collections.Generic;

namespace Talvevan.EZZone.Watbus
{
   /// <summary>
   /// A Watbus instance value object
   /// </summary>
   public class WatbusAttributes
   {
      /// <summary>
      /// The bus a mapped RMZ slot reaches its point over, as the slot's bus byte holds it.
      /// </summary>
      public enum SlotBusValue : byte
      {
         /// <summary>
         /// NOT_PRESENT is zero, so a newly created field of this type reads as having no slot bus.
         /// </summary>
         NOT_PRESENT = 0,
         BACKPLANE = 1,
         WATBUS_EXP = 2,
         MODBUS = 3,
         OPTICAL_CARD = 4
      }

      public int ClassId { get; set; }
      public int Instance { get; set; }
      public int MemberId { get; set; }
      public int NameID { get; set; }
      public DataRepresentation Representation { get; set; }
      public WatbusAttributeProperties RepresentationProperties { get; set; }

      /// <summary>
      /// The value has one property per form; nothing in this class keeps them consistent with
      /// Representation, and any that are never set keep their defaults.
      /// </summary>
      public long ValueAsLong { get; set; }
      public float ValueAsFloat { get; set; }
      public string ValueAsString { get; set; }
      public Cmi ValueAsCmi { get; set; }
      public List<int> ValueAsListOfNumbers { get; set; }
      /// <summary>
      /// Limits are kept in float and long form side by side, like the value.
      /// </summary>
      public float MaxFloatValue { get; set; }
      public long MaxLongValue { get; set; }
      public WatbusAttributeProperties MaxValueProperties { get; set; }
      public float MinFloatValue { get; set; }
      public long MinLongValue { get; set; }
      public WatbusAttributeProperties MinValueProperties { get; set; }
      public int Active { get; set; }
      public WatbusAttributeProperties ActiveProperties { get; set; }
      public Int32 Access { get; set; }
      public WatbusAttributeProperties AccessProperties { get; set; }
      public int Security { get; set; }
      public WatbusAttributeProperties SecurityProperties { get; set; }
      public int Presentation { get; set; }
      public WatbusAttributeProperties PresentationProperties { get; set; }
      public List<int> EnumerationList { get; set; }
      public WatbusAttributeProperties EnumerationListProperties { get; set; }

      /// <summary>
      /// Default constructor
      /// </summary>
      public WatbusAttributes()
      {
      } // end of constructor
   } // end of class
}
