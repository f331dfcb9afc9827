/*
 * Holds six plain string settings (User, LastAdjustment, StampCode, State, PressureOffset and
 * Slope) that XmlSerializer writes in that order. The class can be expanded in a property grid.
 * Numeric-looking entries such as Slope are still stored as text, so any parsing falls to the
 * caller.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Adjustment
    {
        /// <summary>
        /// The parameterless constructor is what XmlSerializer calls before it fills in the
        /// elements it finds. Starting every value at an empty string means an absent element reads
        /// back as an empty string.
        /// </summary>
        public Adjustment()
        {
            this.User = string.Empty;
            this.LastAdjustment = string.Empty;
            this.StampCode = string.Empty;
            this.State = string.Empty;
            this.PressureOffset = string.Empty;
            this.Slope = string.Empty;
        }
        /// <summary>
        /// Order values run from 1 to 6 with no gaps. They fix the sequence of the child elements
        /// in the XML that is written.
        /// </summary>
        [XmlElement("User", Order = 1)]
        public string User { get; set; }

        [XmlElement("LastAdjustment", Order = 2)]
        public string LastAdjustment { get; set; }

        [XmlElement("StampCode", Order = 3)]
        public string StampCode { get; set; }

        [XmlElement("State", Order = 4)]
        public string State { get; set; }

        [XmlElement("PressureOffset", Order = 5)]
        public string PressureOffset { get; set; }

        [XmlElement("Slope", Order = 6)]
        public string Slope { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
