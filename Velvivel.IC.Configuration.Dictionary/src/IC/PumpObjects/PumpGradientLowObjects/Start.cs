/*
 * Holds the VAO, VBO and VCO strings of the Start node under GradientLow, written in that order.
 * Start mirrors End and sits before it, with Order 3 within GradientLow.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects.PumpGradientLowObjects
{
    /// <summary>
    /// PumpGradientLow/Start
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Start
    {
        /// <summary>
        /// Each value starts empty, so a Start element with missing children still gives non-null
        /// text.
        /// </summary>
        public Start()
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
