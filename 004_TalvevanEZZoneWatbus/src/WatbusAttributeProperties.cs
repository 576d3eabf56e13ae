using System;

namespace Talvevan.EZZone.Watbus
{
    /// <summary>
    /// struct to indicate the attribute properties (See also called "Optionals" in Watbus Object Model D-5415)
    /// used in the WatbusAttributes class
    /// </summary>
    public struct WatbusAttributeProperties
    {


        /// <summary>
        /// A boolean that determines weather or not the attribute is dynamic - i.e. does it's value 
        /// change based on another attribute (e.g. a change in one value causes other values to
        /// change)
        /// </summary>
        public bool IsDynamic;
        /// <summary>
        /// This is a string representation of the rule for any dynamic attribute.  It can be a bit more
        /// complicated than a simple string, in that a substitution for dynamic attributes can be
        /// based on attributes from other function blocks (e.g. apply the ambient high temperature
        /// limit for slider setpoint if the limit sensor is set to ambient)
        /// </summary>
        public string DynamicRule;

        /// <summary>
        /// A constructor
        /// </summary>
        public WatbusAttributeProperties(bool myIsDynamic, string myDynamicRule)
        {
            // Holds the dynamic flag and rule text as given; an empty or null rule is not checked
            // against IsDynamic.
            IsDynamic = myIsDynamic;
            DynamicRule = myDynamicRule;
        } // end of constructor
    } // end of class
} // end of namespace
