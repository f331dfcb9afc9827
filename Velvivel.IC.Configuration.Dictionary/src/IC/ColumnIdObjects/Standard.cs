/*
 * Holds five strings, Flow, InjectVol, Eluent, Temperature and StartupTime, written as XML
 * elements in that order.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Standard
    {

        public Standard()
        {
            // All values start empty and stay text, so units and number formats come from the XML
            // as written and are not checked here.
            this.Flow = string.Empty;
            this.InjectVol = string.Empty;
            this.Eluent = string.Empty;
            this.Temperature = string.Empty;
            this.StartupTime = string.Empty;
        }

        [XmlElement("Flow", Order = 1)]
        public string Flow { get; set; }

        [XmlElement("InjectVol", Order = 2)]
        public string InjectVol { get; set; }

        [XmlElement("Eluent", Order = 3)]
        public string Eluent { get; set; }

        [XmlElement("Temperature", Order = 4)]
        public string Temperature { get; set; }

        [XmlElement("StartupTime", Order = 5)]
        public string StartupTime { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
