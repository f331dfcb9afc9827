/*
 * Holds six GLP strings for a column, Monitoring, Beep, Action, LastTest, NextTest and Intervall,
 * as XML elements in that order.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class GLP
    {
        public GLP()
        {
            this.Monitoring = string.Empty;
            this.Beep = string.Empty;
            this.Action = string.Empty;
            // LastTest and NextTest are plain strings, so no date parsing and no check that one
            // precedes the other happens in this class.
            this.LastTest = string.Empty;
            this.NextTest = string.Empty;
            this.Intervall = string.Empty;
        }
        
        [XmlElement("Monitoring", Order = 1)]
        public string Monitoring { get; set; }

        [XmlElement("Beep", Order = 2)]
        public string Beep { get; set; }

        [XmlElement("Action", Order = 3)]
        public string Action { get; set; }

        [XmlElement("LastTest", Order = 4)]
        public string LastTest { get; set; }

        [XmlElement("NextTest", Order = 5)]
        public string NextTest { get; set; }

        [XmlElement("Intervall", Order = 6)]
        public string Intervall { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
