/*
 * Holds the State, Flow, FlowTime and Busy strings of a pump gradient's Info node, written in that
 * order. Each value is plain text that can be edited in a property grid.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpBaseObjects.PumpGradientObjects
{
    /// <summary>
    /// Pump PumpGradient/Info
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Info 
    {
        /// <summary>
        /// All four values default to empty strings. This lets the object be serialized right after
        /// construction, and any element missing on read stays empty rather than null.
        /// </summary>
        public Info()
        {
            this.State = string.Empty;
            this.Flow = string.Empty;
            this.FlowTime = string.Empty;
            this.Busy = string.Empty;
        }

        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        [XmlElement("Flow", Order = 2)]
        public string Flow { get; set; }

        [XmlElement("FlowTime", Order = 3)]
        public string FlowTime { get; set; }

        [XmlElement("Busy", Order = 4)]
        public string Busy { get; set; }

        /// <summary>
        /// Returns an empty string, so the collapsed row of this object in a property grid shows no
        /// text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
