/*
 * Holds the VAO, VBO and VCO strings of the End node under GradientLow, written in that order. Its
 * shape matches Start, but it is a separate type with its own element name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects.PumpGradientLowObjects
{
    /// <summary>
    /// PumpGradientLow/End
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class End 
    {
        /// <summary>
        /// All three values default to empty strings, so an End element with missing children still
        /// yields non-null text.
        /// </summary>
        public End()
        {
            this.VAO = string.Empty;
            this.VBO = string.Empty;
            this.VCO = string.Empty;
        }

        [XmlElement("VAO", Order = 1)]
        public string VAO { get; set; }

        [XmlElement("VBO", Order = 2)]
        public string VBO { get; set; }

        [XmlElement("VCO", Order = 3)]
        public string VCO { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
