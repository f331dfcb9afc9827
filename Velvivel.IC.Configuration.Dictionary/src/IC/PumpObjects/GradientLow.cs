/*
 * Holds gradient settings for pumps with low-pressure mixing: Type and k strings, followed by the
 * Start, End and Info nodes, written in that order. The nested node types come from
 * PumpGradientLowObjects.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Velvivel.IC.Configuration.Dictionary.IC.PumpObjects.PumpGradientLowObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects
{
    /// <summary>
    /// Pump PumpGradient für Pumpen mit niederdruck-gradientenmischung
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GradientLow 
    {
        public GradientLow()
        {
            this.Type = string.Empty;
            this.k = string.Empty;
            this.Start = new Start();
            this.End = new End();
            // The name is qualified because, inside the PumpObjects namespace, a plain Info
            // resolves to PumpObjects.Info before any using directive is consulted. Without the
            // prefix, this property would get the wrong type.
            this.Info = new PumpGradientLowObjects.Info();
        }

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("k", Order = 2)]
        public string k { get; set; }

        [XmlElement("Start", Order = 3)]
        public Start Start { get; set; }

        [XmlElement("End", Order = 4)]
        public End End { get; set; }

        /// <summary>
        /// The Info element uses the PumpGradientLowObjects type. Its XmlRoot namespace only comes
        /// into effect when that type is serialized as a root, not here as a child element.
        /// </summary>
        [XmlElement("Info", Order = 5)]
        public PumpGradientLowObjects.Info Info { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
