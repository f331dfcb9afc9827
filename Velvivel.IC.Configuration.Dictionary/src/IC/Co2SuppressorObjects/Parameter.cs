/*
 * Holds a single Rate string for the CO2 suppressor, written as one XML element and shown
 * expandable in a property grid.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.Co2SuppressorObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Parameter
    {
        public Parameter()
        {
            this.Rate = string.Empty;
        }

        [XmlElement("Rate", Order = 1)]
        public string Rate { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
