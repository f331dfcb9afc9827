/*
 * Holds four status strings of the CO2 suppressor, Monitor, State, Vakkuum and Rate, as ordered
 * XML elements.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.Co2SuppressorObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Info
    {
        public Info()
        {
            this.Monitor = string.Empty;
            this.State = string.Empty;
            // XML element names must match exactly, so input must spell this element Vakkuum for
            // the value to be read.
            this.Vakkuum = string.Empty;
            this.Rate = string.Empty;
        }
        
        [XmlElement("Monitor", Order = 1)]
        public string Monitor { get; set; }

        [XmlElement("State", Order = 2)]
        public string State { get; set; }

        [XmlElement("Vakkuum", Order = 3)]
        public string Vakkuum { get; set; }

        [XmlElement("Rate", Order = 4)]
        public string Rate { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
