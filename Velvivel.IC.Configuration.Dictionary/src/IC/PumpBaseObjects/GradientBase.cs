/*
 * Holds three string settings that XmlSerializer writes in the order Diff1, Diff2, TimeIncrMin.
 * The class is marked for expansion in a property grid, with a blank summary row.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpBaseObjects
{
    /// <summary>
    /// Pump PumpGradient
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GradientBase 
    {
        /// <summary>
        /// Each value starts as an empty string rather than null. XmlSerializer therefore writes
        /// every element, for example as an empty Diff1 element, instead of leaving the element
        /// out.
        /// </summary>
        public GradientBase()
        {
            this.Diff1 = string.Empty;
            this.Diff2 = string.Empty;
            this.TimeIncrMin = string.Empty;
        }

        [XmlElement("Diff1", Order = 1)]
        public string Diff1 { get; set; }

        [XmlElement("Diff2", Order = 2)]
        public string Diff2 { get; set; }

        [XmlElement("TimeIncrMin", Order = 3)]
        public string TimeIncrMin { get; set; }

        /// <summary>
        /// Returning an empty string keeps the collapsed grid row blank.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
