/*
 * Holds the flat gradient settings for pumps that have no low-pressure gradient mixing, according
 * to the type's own summary. Seven strings are written in Order 1 to 7 and can be edited in a
 * property grid. Unlike GradientLow, this type has no nested objects, and its FlowKorr is a plain
 * string, not the FlowKorr class from Assembly.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects
{
    /// <summary>
    /// Pump PumpGradient für Pumpen ohne niederdruck-gradientenmischung.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GradientHigh 
    {
        /// <summary>
        /// All seven values start as empty strings, so an element that is absent on read stays
        /// empty rather than null.
        /// </summary>
        public GradientHigh()
        {
            this.Type = string.Empty;
            this.Vt = string.Empty;
            this.RealVt = string.Empty;
            this.FlowPercent = string.Empty;
            this.Time = string.Empty;
            this.k = string.Empty;
            this.FlowKorr = string.Empty;
        }

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("Vt", Order = 2)]
        public string Vt { get; set; }

        [XmlElement("RealVt", Order = 3)]
        public string RealVt { get; set; }

        [XmlElement("FlowPercent", Order = 4)]
        public string FlowPercent { get; set; }

        [XmlElement("Time", Order = 5)]
        public string Time { get; set; }

        /// <summary>
        /// The element name k matches the lowercase property name. XML names are case-sensitive, so
        /// an input element named K would not bind to this property.
        /// </summary>
        [XmlElement("k", Order = 6)]
        public string k { get; set; }

        [XmlElement("FlowKorr", Order = 7)]
        public string FlowKorr { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
