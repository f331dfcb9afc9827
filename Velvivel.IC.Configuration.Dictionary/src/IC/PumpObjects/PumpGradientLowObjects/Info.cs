/*
 * Holds the VAO, VBO, VCO and Time strings of the Info node under GradientLow, written in Order 1
 * to 4. Its XmlRoot namespace applies only when an instance is serialized on its own as the root
 * element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects.PumpGradientLowObjects
{
    /// <summary>
    /// PumpGradientLow/Info
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRootAttribute(Namespace = "PumpGradientLowInfo")]
    public class Info
    {
        /// <summary>
        /// The four values start empty, so an Info child with missing elements reads back with
        /// empty strings rather than nulls.
        /// </summary>
        public Info()
        {
            this.VAO = string.Empty;
            this.VBO = string.Empty;
            this.VCO = string.Empty;
            this.Time = string.Empty;
        }
        [XmlElement("VAO", Order = 1)]
        public string VAO { get; set; }

        [XmlElement("VBO", Order = 2)]
        public string VBO { get; set; }

        [XmlElement("VCO", Order = 3)]
        public string VCO { get; set; }

        [XmlElement("Time", Order = 4)]
        public string Time { get; set; }

        /// <summary>
        /// Returning an empty string keeps this node's collapsed row blank in a property grid.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
