/*
 * Holds Port and Pos strings as two ordered XML elements, and the CO2 suppressor Ident nests one
 * as its Msb element.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.Co2SuppressorObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Msb
    {
        public Msb()
        {
            // Both start empty rather than null.
            this.Port = string.Empty;
            this.Pos = string.Empty;
        }

        [XmlElement("Port", Order = 1)]
        public string Port { get; set; }

        [XmlElement("Pos", Order = 2)]
        public string Pos { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
