/*
 * Keeps six GLP values for the cell (Monitoring, Beep, Action, LastTest, NextTest and Intervall),
 * all as text that is stored and shown without parsing.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GLP
    {
        /// <summary>
        /// Each value starts empty so all six elements are emitted. Renaming an XmlElement breaks
        /// reading files written with the old name, because elements are matched by exact name.
        /// </summary>
        public GLP()
        {
            Monitoring = string.Empty;
            Beep = string.Empty;
            Action = string.Empty;
            LastTest = string.Empty;
            NextTest = string.Empty;
            Intervall = string.Empty;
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
